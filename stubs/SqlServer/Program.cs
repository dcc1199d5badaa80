// Stand-in for Microsoft SQL Server, used because SQL Server can't be had on this machine: TDS in front of PostgreSQL.
// This file: the TCP listener and one session per client connection (pre-login, login, batches, RPC, transactions).
// Usage: SqlServerStandIn [port] ; PostgreSQL is reached with env PG_CONN (Npgsql connection string without Database),
// default "Host=127.0.0.1;Username=postgres;Password=tds-standin;Include Error Detail=true".
using System.Net;
using System.Net.Sockets;
using System.Text;
using Npgsql;

namespace SqlServerStandIn;

static class Program
{
    public static string PgBase = Environment.GetEnvironmentVariable("PG_CONN") ?? "Host=127.0.0.1;Username=postgres;Password=tds-standin;Include Error Detail=true";
    public static bool Verbose = Environment.GetEnvironmentVariable("TDS_VERBOSE") == "1";

    static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 14330;
        var l = new TcpListener(IPAddress.Loopback, port);
        l.Start();
        Console.WriteLine($"SQL Server stand-in listening on 127.0.0.1:{port}");
        while (true)
        {
            var c = l.AcceptTcpClient(); c.NoDelay = true;
            new Thread(() => { try { new Session(c).Run(); } catch (Exception e) { if (Verbose) Console.WriteLine(e); } finally { c.Close(); } }) { IsBackground = true }.Start();
        }
    }

    public static void Log(string s) { if (Verbose) Console.WriteLine(s); }
}

sealed class Session
{
    readonly TdsStream io;
    NpgsqlConnection pg;
    string dbName;
    long tranId;           // 0: no open transaction
    long nextTranId = 1;
    decimal? scopeIdentity;
    long lastRowCount;
    bool resetAck;

    public Session(TcpClient c) { io = new TdsStream(c.GetStream()); }

    public void Run()
    {
        while (true)
        {
            var m = io.ReadMessage();
            if (m == null) break;
            var (type, status, data) = m.Value;
            if ((status & 0x18) != 0) ResetConnection((status & 0x08) != 0);
            switch (type)
            {
                case 0x12: PreLogin(); break;
                case 0x10: Login(data); break;
                case 0x01: SqlBatch(data); break;
                case 0x03: Rpc(data); break;
                case 0x0E: TransactionManager(data); break;
                case 0x06: { var w = new TdsWriter(); w.Done(0xFD, 0x20, 0, 0); io.WriteMessage(4, w.ToArray()); break; }
                default: { var w = new TdsWriter(); w.Error(50000, 1, 16, $"Unsupported TDS message type {type}"); w.Done(0xFD, 2, 0, 0); io.WriteMessage(4, w.ToArray()); break; }
            }
        }
        pg?.Dispose();
    }

    void ResetConnection(bool rollback)
    {
        // A reset clears only the open transaction (when a rollback is asked for) and the scope
        // identity. SQL Server's reset also restores session settings and drops the session's
        // temporary tables.
        if (rollback && tranId != 0) { try { Exec("ROLLBACK"); } catch { } tranId = 0; }
        scopeIdentity = null; resetAck = true;
    }

    TdsWriter NewResponse()
    {
        var w = new TdsWriter();
        if (resetAck) { w.EnvChangeBin(18, Array.Empty<byte>(), Array.Empty<byte>()); resetAck = false; }
        return w;
    }

    // ---------- pre-login and login ----------
    void PreLogin()
    {
        // options: VERSION(0) 6 bytes, ENCRYPTION(1) 1 byte = NOT_SUP, INSTOPT(2) 1 byte = 0, THREADID(3) 4 bytes, MARS(4) 1 byte = 0
        var opts = new (byte id, byte[] val)[] { (0, new byte[] { 11, 0, 0x0B, 0xB8, 0, 0 }), (1, new byte[] { 2 }), (2, new byte[] { 0 }), (3, new byte[4]), (4, new byte[] { 0 }) };
        // Encryption is answered as not supported, so a client that requires TLS cannot connect,
        // unlike SQL Server, which offers it.
        var w = new TdsWriter(); int off = opts.Length * 5 + 1;
        foreach (var (id, val) in opts) { w.U8(id); w.U8(off >> 8); w.U8(off & 0xFF); w.U8(0); w.U8(val.Length); off += val.Length; }
        w.U8(0xFF);
        foreach (var (_, val) in opts) w.Bytes(val);
        io.WriteMessage(4, w.ToArray());
    }

    void Login(byte[] d)
    {
        var r = new TdsReader(d);
        int packetSize = BitConverter.ToInt32(d, 8);
        string Field(int at) { r.Pos = at; int off = r.U16(), len = r.U16(); return Encoding.Unicode.GetString(d, off, len * 2); }
        // The user name and password are never read, so any login succeeds here, where SQL Server
        // checks them.
        dbName = Field(68); if (dbName == "") dbName = "master";
        var w = NewResponse();
        try
        {
            pg = PgDatabases.Open(dbName);
        }
        catch (Exception e)
        {
            w.Error(4060, 1, 11, $"Cannot open database \"{dbName}\" requested by the login. The login failed. ({e.Message})");
            w.Done(0xFD, 2, 0, 0); io.WriteMessage(4, w.ToArray()); return;
        }
        if (packetSize >= 512 && packetSize <= 32767) io.PacketSize = packetSize; else packetSize = io.PacketSize;
        w.EnvChange(1, dbName, "master");
        w.Info(5701, $"Changed database context to '{dbName}'.");
        w.EnvChangeBin(7, TdsWriter.Collation, Array.Empty<byte>());
        w.EnvChange(2, "us_english", "");
        w.LoginAck();
        w.EnvChange(4, packetSize.ToString(), "4096");
        w.Done(0xFD, 0, 0, 0);
        io.WriteMessage(4, w.ToArray());
    }

    // ---------- requests ----------
    void SqlBatch(byte[] d)
    {
        var r = new TdsReader(d); r.SkipAllHeaders();
        string sql = Encoding.Unicode.GetString(d, r.Pos, d.Length - r.Pos);
        var w = NewResponse();
        bool ok = RunBatch(w, sql, new Dictionary<string, SqlValue>(StringComparer.OrdinalIgnoreCase), 0xFD, out var lastCmd, out var lastCount);
        if (ok) w.Done(0xFD, 0x10, lastCmd, lastCount);
        else w.Done(0xFD, 2, 0, 0);
        io.WriteMessage(4, w.ToArray());
    }

    void Rpc(byte[] d)
    {
        var r = new TdsReader(d); r.SkipAllHeaders();
        var w = NewResponse();
        while (!r.Eof)
        {
            string proc; int nameLen = r.U16();
            proc = nameLen == 0xFFFF ? (r.U16() == 10 ? "sp_executesql" : "?") : r.UStr(nameLen);
            r.U16(); // option flags
            var pars = new List<SqlValue>();
            while (!r.Eof && r.B[r.Pos] != 0x80 && r.B[r.Pos] != 0xFF)
            {
                string name = r.BVarChar(); r.U8();
                var v = r.TypedValue(); v.Name = name; pars.Add(v);
            }
            bool ok;
            // Only sp_executesql with at least one parameter is run. Any other procedure name, and
            // any procedure id other than 10, gets error 2812 here, though SQL Server runs its
            // system procedures.
            if (proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) && pars.Count > 0)
            {
                var map = new Dictionary<string, SqlValue>(StringComparer.OrdinalIgnoreCase);
                foreach (var p in pars.Skip(2)) map[p.Name.TrimStart('@')] = p;
                ok = RunBatch(w, (string)pars[0].Value ?? "", map, 0xFF, out _, out _);
            }
            else { w.Error(2812, 62, 16, $"Could not find stored procedure '{proc}'."); ok = false; }
            w.ReturnStatus(ok ? 0 : -6);
            w.Done(0xFE, ok ? 0 : 2, 0xE0, 0);
            if (!r.Eof) r.U8();
        }
        io.WriteMessage(4, w.ToArray());
    }

    void TransactionManager(byte[] d)
    {
        var r = new TdsReader(d); r.SkipAllHeaders();
        int req = r.U16();
        var w = NewResponse();
        try
        {
            switch (req)
            {
                case 5: BeginTran(w); break;
                case 7: case 8:
                    {
                        string name = r.Eof ? "" : r.BVarChar();
                        if (req == 8 && name != "") { Exec($"ROLLBACK TO SAVEPOINT \"{name.ToLowerInvariant()}\""); break; }
                        EndTran(w, req == 7); break;
                    }
                case 9: { string name = r.BVarChar(); Exec($"SAVEPOINT \"{name.ToLowerInvariant()}\""); break; }
                default: throw new NotSupportedException($"transaction manager request {req}");
            }
            w.Done(0xFD, 0, 0, 0);
        }
        catch (Exception e) { Errors.Write(w, e); w.Done(0xFD, 2, 0, 0); }
        io.WriteMessage(4, w.ToArray());
    }

    void BeginTran(TdsWriter w)
    {
        // Because no count is kept, the first COMMIT already commits all the work, where in SQL
        // Server an inner COMMIT only lowers @@TRANCOUNT.
        if (tranId != 0) return; // nested BEGIN TRAN: SQL Server only counts it
        Exec("BEGIN");
        tranId = nextTranId++;
        w.EnvChangeBin(8, BitConverter.GetBytes(tranId), Array.Empty<byte>());
    }

    void EndTran(TdsWriter w, bool commit)
    {
        if (tranId == 0) { if (!commit) throw new SqlError(3903, "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION."); throw new SqlError(3902, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION."); }
        var old = tranId; tranId = 0;
        Exec(commit ? "COMMIT" : "ROLLBACK");
        w.EnvChangeBin((byte)(commit ? 9 : 10), Array.Empty<byte>(), BitConverter.GetBytes(old));
    }

    void Exec(string sql) { using var c = new NpgsqlCommand(sql, pg); c.ExecuteNonQuery(); }

    /// <summary>A unique or foreign key violation as SQL Server reports it (2627, 547), the constraint named as the script wrote it.</summary>
    SqlError ConstraintError(PostgresException pe, Translation tr)
    {
        string Name(string t) => "dbo." + (tr.Names.TryGetValue(t, out var n) ? n : t);
        if (pe.SqlState == "23505")
        {
            string kind = pe.ConstraintName.EndsWith("_pkey") ? "PRIMARY KEY" : "UNIQUE KEY";
            var value = System.Text.RegularExpressions.Regex.Match(pe.Detail ?? "", @"=\((.*)\) already exists").Groups[1].Value;
            return new SqlError(2627, $"Violation of {kind} constraint '{pe.ConstraintName}'. Cannot insert duplicate key in object '{Name(pe.TableName)}'. The duplicate key value is ({value}).");
        }
        // the referencing table and column (DELETE) or the referenced ones (INSERT, UPDATE)
        bool delete = tr.Verb == "DELETE";
        using var c = new NpgsqlCommand($"SELECT {(delete ? "conrelid" : "confrelid")}::regclass::text, (SELECT string_agg(attname, ', ') FROM pg_attribute " +
            $"WHERE attrelid = {(delete ? "conrelid" : "confrelid")} AND attnum = ANY({(delete ? "conkey" : "confkey")})) FROM pg_constraint WHERE conname = $1", pg);
        c.Parameters.Add(new NpgsqlParameter { Value = pe.ConstraintName });
        string table = pe.TableName, column = "";
        using (var rd = c.ExecuteReader()) if (rd.Read()) { table = rd.GetString(0).Trim('"'); column = rd.IsDBNull(1) ? "" : rd.GetString(1); }
        return new SqlError(547, $"The {tr.Verb} statement conflicted with the {(delete ? "REFERENCE" : "FOREIGN KEY")} constraint \"{pe.ConstraintName}\". " +
            $"The conflict occurred in database \"{dbName}\", table \"{Name(table)}\", column '{(tr.Names.TryGetValue(column, out var col) ? col : column)}'.");
    }

    // ---------- statements ----------
    /// <summary>Runs every statement of a batch; returns false after the first error (already written).</summary>
    bool RunBatch(TdsWriter w, string sql, Dictionary<string, SqlValue> pars, byte doneToken, out int lastCmd, out long lastCount)
    {
        lastCmd = 0; lastCount = 0;
        List<Statement> stmts;
        try { stmts = Translator.Split(sql); }
        catch (Exception e) { Errors.Write(w, e); return false; }
        // The batch stops at the first failing statement, whereas SQL Server goes on after
        // statement-level errors such as a constraint violation.
        foreach (var st in stmts)
        {
            if (Program.Verbose) Program.Log("T-SQL: " + st.Original);
            try
            {
                var (cmd, count) = RunStatement(w, st, pars);
                if (doneToken == 0xFF || st != stmts[^1]) w.Done(doneToken, 0x11, cmd, count);
                lastCmd = cmd; lastCount = count;
            }
            catch (Exception e)
            {
                Program.Log("error: " + e.Message);
                Errors.Write(w, e);
                return false;
            }
        }
        if (doneToken == 0xFD && stmts.Count > 0) { /* final DONE written by caller */ }
        return true;
    }

    (int cmd, long count) RunStatement(TdsWriter w, Statement st, Dictionary<string, SqlValue> pars)
    {
        switch (st.Kind)
        {
            case StmtKind.Noop: return (0, 0);
            case StmtKind.Begin: BeginTran(w); return (0, 0);
            // A COMMIT in a batch with no open transaction is ignored here, while SQL Server
            // raises error 3902, as the transaction manager path above does.
            case StmtKind.Commit: if (tranId != 0) EndTran(w, true); return (0, 0);
            case StmtKind.Rollback: EndTran(w, false); return (0, 0);
        }
        var tr = Translator.Translate(st, new TranslateContext { ScopeIdentity = scopeIdentity, RowCount = lastRowCount, IdentityOf = t => PgDatabases.IdentityColumn(pg, dbName, t) });
        Program.Log("PG: " + tr.Sql);
        bool sp = tranId != 0;
        if (sp) Exec("SAVEPOINT __stmt");
        try
        {
            using var cmd = new NpgsqlCommand(tr.Sql, pg);
            foreach (var name in tr.Params)
            {
                if (!pars.TryGetValue(name, out var v)) throw new SqlError(137, $"Must declare the scalar variable \"@{name}\".");
                cmd.Parameters.Add(PgTypes.Param(v));
            }
            (int, long) result;
            using (var rd = cmd.ExecuteReader())
            {
                if (tr.ReturnsIdentity)
                {
                    long n = 0; object last = null;
                    while (rd.Read()) { n++; last = rd.GetValue(0); }
                    if (last != null) scopeIdentity = Convert.ToDecimal(last);
                    lastRowCount = n; result = (0xC3, n);
                }
                else if (rd.FieldCount > 0)
                {
                    var cols = PgTypes.Columns(rd, tr.Names);
                    var rows = new List<object[]>();
                    while (rd.Read()) { var row = new object[rd.FieldCount]; for (int i = 0; i < row.Length; i++) row[i] = PgTypes.Read(rd, i, cols[i]); rows.Add(row); }
                    PgTypes.Finish(cols, rows);
                    w.ColMetadata(cols);
                    foreach (var row in rows) w.Row(cols, row);
                    lastRowCount = rows.Count; result = (0xC1, rows.Count);
                }
                else
                {
                    long n = Math.Max(0, rd.RecordsAffected);
                    lastRowCount = n;
                    result = (tr.Verb switch { "INSERT" => 0xC3, "UPDATE" => 0xC5, "DELETE" => 0xC4, _ => 0 }, n);
                }
            }
            if (sp) Exec("RELEASE SAVEPOINT __stmt");
            foreach (var after in tr.After) Exec(after);
            return result;
        }
        catch (Exception e)
        {
            if (sp) try { Exec("ROLLBACK TO SAVEPOINT __stmt"); Exec("RELEASE SAVEPOINT __stmt"); } catch { }
            if (e is PostgresException pe && pe.SqlState is "23505" or "23503") throw ConstraintError(pe, tr);
            throw;
        }
    }
}

sealed class SqlError : Exception { public int Number; public SqlError(int n, string m) : base(m) { Number = n; } }

static class Errors
{
    public static void Write(TdsWriter w, Exception e)
    {
        int num = 50000; string msg = e.Message;
        if (e is SqlError se) num = se.Number;
        else if (e is PostgresException pe)
        {
            msg = pe.MessageText + (pe.Detail != null ? " " + pe.Detail : "");
            num = pe.SqlState switch
            {
                "23505" => 2627, "23503" => 547, "23502" => 515, "42P01" => 208, "42703" => 207, "42601" => 102,
                "22003" => 8115, "22012" => 8134, "42P07" => 2714, "42883" => 195, "40P01" => 1205, "22001" => 8152, _ => 50000
            };
            if (num == 2627) msg = $"Violation of PRIMARY KEY or UNIQUE KEY constraint '{pe.ConstraintName}'. Cannot insert duplicate key in object '{pe.TableName}'. {pe.Detail}";
            if (num == 547) msg = $"The statement conflicted with the FOREIGN KEY constraint \"{pe.ConstraintName}\". Table \"{pe.TableName}\". {pe.Detail}";
            if (num == 515) msg = $"Cannot insert the value NULL into column '{pe.ColumnName}', table '{pe.TableName}'; column does not allow nulls. INSERT fails.";
            if (num == 208) msg = "Invalid object name: " + pe.MessageText;
        }
        // Every error is sent with state 1 and severity 16, and a PostgreSQL error not in the
        // table becomes 50000, where SQL Server sends each error's own number and severity.
        w.Error(num, 1, 16, msg);
    }
}
