// Stand-in for Microsoft SQL Server, used because SQL Server can't be had on this machine: TDS in front of PostgreSQL.
// This file: the T-SQL to PostgreSQL translator: tokens, statement splitting (batches without semicolons), and the
// rewrites (identifiers, TOP, CONVERT/CAST types, COUNT, APPLY, DDL types, IDENTITY, ROWVERSION, @@ROWCOUNT, SCOPE_IDENTITY).
using System.Globalization;
using System.Text;

namespace SqlServerStandIn;

enum TK { Ident, QIdent, Str, Num, Param, Var, Op, Group, Comma }
sealed class Tok
{
    public TK K; public string V; public List<Tok> Kids;
    public string U => K == TK.Ident ? V.ToUpperInvariant() : null;
    public bool Is(string kw) => K == TK.Ident && string.Equals(V, kw, StringComparison.OrdinalIgnoreCase);
    public bool IsName => K == TK.Ident || K == TK.QIdent;
    public override string ToString() => K == TK.Group ? "(" + string.Join(" ", Kids) + ")" : V;
}

enum StmtKind { Sql, Noop, Begin, Commit, Rollback }
sealed class Statement { public List<Tok> Toks; public StmtKind Kind; public string Original => string.Join(" ", Toks); }
sealed class TranslateContext { public decimal? ScopeIdentity; public long RowCount; public Func<string, string> IdentityOf; }
sealed class Translation
{
    public string Sql; public List<string> Params = new(); public Dictionary<string, string> Names = new();
    public bool ReturnsIdentity; public string Verb; public List<string> After = new();
}

static class Translator
{
    // ---------- tokens ----------
    static List<Tok> Tokenize(string s)
    {
        var r = new List<Tok>(); int i = 0, n = s.Length;
        while (i < n)
        {
            char c = s[i];
            if (char.IsWhiteSpace(c)) { i++; continue; }
            if (c == '-' && i + 1 < n && s[i + 1] == '-') { while (i < n && s[i] != '\n') i++; continue; }
            if (c == '/' && i + 1 < n && s[i + 1] == '*') { int e = s.IndexOf("*/", i + 2); i = e < 0 ? n : e + 2; continue; }
            int st = i;
            if (c == '[' || c == '"')
            {
                char close = c == '[' ? ']' : '"'; var sb = new StringBuilder(); i++;
                while (i < n) { if (s[i] == close) { if (i + 1 < n && s[i + 1] == close) { sb.Append(close); i += 2; continue; } i++; break; } sb.Append(s[i++]); }
                r.Add(new Tok { K = TK.QIdent, V = sb.ToString() }); continue;
            }
            if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < n && s[i + 1] == '\''))
            {
                if (c != '\'') i++;
                var sb = new StringBuilder("'"); i++;
                while (i < n) { if (s[i] == '\'') { if (i + 1 < n && s[i + 1] == '\'') { sb.Append("''"); i += 2; continue; } i++; break; } sb.Append(s[i++]); }
                r.Add(new Tok { K = TK.Str, V = sb.Append('\'').ToString() }); continue;
            }
            if (c == '0' && i + 1 < n && (s[i + 1] == 'x' || s[i + 1] == 'X'))
            {
                i += 2; while (i < n && Uri.IsHexDigit(s[i])) i++;
                r.Add(new Tok { K = TK.Str, V = "'\\x" + s[(st + 2)..i] + "'::bytea" }); continue;
            }
            if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(s[i + 1])))
            {
                while (i < n && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                if (i < n && (s[i] == 'e' || s[i] == 'E')) { i++; if (i < n && (s[i] == '+' || s[i] == '-')) i++; while (i < n && char.IsDigit(s[i])) i++; }
                r.Add(new Tok { K = TK.Num, V = s[st..i] }); continue;
            }
            if (c == '@')
            {
                bool v = i + 1 < n && s[i + 1] == '@'; i += v ? 2 : 1;
                while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '#' || s[i] == '$' || s[i] == '@')) i++;
                r.Add(new Tok { K = v ? TK.Var : TK.Param, V = s[(st + (v ? 2 : 1))..i] }); continue;
            }
            if (char.IsLetter(c) || c == '_' || c == '#')
            {
                while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '#' || s[i] == '$' || s[i] == '@')) i++;
                r.Add(new Tok { K = TK.Ident, V = s[st..i] }); continue;
            }
            string two = i + 1 < n ? s.Substring(i, 2) : "";
            if (two is "<>" or ">=" or "<=" or "!=" or "!<" or "!>" or "||" or "::") { r.Add(new Tok { K = TK.Op, V = two == "!<" ? ">=" : two == "!>" ? "<=" : two }); i += 2; continue; }
            r.Add(new Tok { K = c == ',' ? TK.Comma : TK.Op, V = c.ToString() }); i++;
        }
        return r;
    }

    /// <summary>Nests parenthesised parts into Group tokens.</summary>
    static List<Tok> Nest(List<Tok> flat, ref int i, bool inner)
    {
        var r = new List<Tok>();
        while (i < flat.Count)
        {
            var t = flat[i++];
            if (t.K == TK.Op && t.V == "(") { r.Add(new Tok { K = TK.Group, V = "()", Kids = Nest(flat, ref i, true) }); continue; }
            if (t.K == TK.Op && t.V == ")") { if (inner) return r; throw new SqlError(102, "Incorrect syntax near ')'."); }
            r.Add(t);
        }
        if (inner) throw new SqlError(102, "Incorrect syntax: missing ')'.");
        return r;
    }

    // ---------- statements ----------
    static readonly HashSet<string> Starters = new() { "SELECT", "INSERT", "UPDATE", "DELETE", "CREATE", "ALTER", "DROP", "DECLARE", "SET", "IF", "BEGIN", "COMMIT", "ROLLBACK", "EXEC", "EXECUTE", "PRINT", "TRUNCATE", "USE", "GO", "WITH", "SAVE", "MERGE" };
    static readonly HashSet<string> SetOps = new() { "UNION", "ALL", "EXCEPT", "INTERSECT" };

    public static List<Statement> Split(string sql)
    {
        int i = 0; var toks = Nest(Tokenize(sql), ref i, false);
        var stmts = new List<List<Tok>>(); List<Tok> cur = null; bool sawValues = false, sawSelect = false;
        for (int k = 0; k < toks.Count; k++)
        {
            var t = toks[k];
            if (t.K == TK.Op && t.V == ";") { cur = null; continue; }
            if (cur != null && t.K == TK.Ident && Starters.Contains(t.U))
            {
                string first = cur[0].U, u = t.U; var prev = cur[^1]; string pu = prev.U;
                bool split = u switch
                {
                    "SELECT" => first == "INSERT" ? (sawValues || sawSelect) : first == "CREATE" ? pu != "AS" && !(pu != null && SetOps.Contains(pu)) : !(pu != null && SetOps.Contains(pu)) && first != "WITH" && !(first == "DECLARE"),
                    "INSERT" => pu != "FOR" && pu != "OF" && first != "WITH",
                    "UPDATE" or "DELETE" => pu != "ON" && pu != "FOR" && pu != "OF" && first != "WITH",
                    "SET" => first != "UPDATE" && pu != "DELETE" && pu != "UPDATE",
                    "ALTER" or "DROP" => first != "ALTER",
                    "IF" => !(pu is "TABLE" or "VIEW" or "INDEX" or "PROCEDURE" or "FUNCTION" or "TRIGGER" or "SCHEMA" or "DATABASE" or "SEQUENCE"),
                    "WITH" => first != "ALTER" && k + 1 < toks.Count && toks[k + 1].IsName && !toks[k + 1].Is("CHECK") && !toks[k + 1].Is("NOCHECK") && !toks[k + 1].Is("TIES"),
                    _ => true
                };
                if (split) cur = null;
            }
            if (cur == null) { cur = new List<Tok>(); stmts.Add(cur); sawValues = sawSelect = false; }
            if (t.Is("VALUES") || (t.Is("DEFAULT") && k + 1 < toks.Count && toks[k + 1].Is("VALUES"))) sawValues = true;
            if (t.Is("SELECT")) sawSelect = true;
            cur.Add(t);
        }
        var r = new List<Statement>();
        foreach (var s in stmts)
        {
            string f = s[0].U, second = s.Count > 1 ? s[1].U : null;
            var kind = StmtKind.Sql;
            if (f == "BEGIN" && (second == "TRAN" || second == "TRANSACTION")) kind = StmtKind.Begin;
            else if (f == "COMMIT") kind = StmtKind.Commit;
            else if (f == "ROLLBACK") kind = StmtKind.Rollback;
            else if (f == "GO" || f == "USE" || f == "PRINT" || (f == "SET" && s.Count > 1 && s[1].K == TK.Ident) || (f == "ALTER" && s.Any(x => x.Is("CHECK") || x.Is("NOCHECK")) && s.Any(x => x.Is("CONSTRAINT")) && !s.Any(x => x.Is("ADD"))))
                kind = StmtKind.Noop;
            r.Add(new Statement { Toks = s, Kind = kind });
        }
        return r;
    }

    // ---------- translation ----------
    sealed class Ctx { public Translation T; public TranslateContext C; public bool Ddl; }

    public static Translation Translate(Statement st, TranslateContext c)
    {
        var tr = new Translation(); var ctx = new Ctx { T = tr, C = c };
        var toks = st.Toks; string verb = toks[0].U; tr.Verb = verb;
        if (verb == "INSERT") return Insert(toks, ctx);
        int from = toks.Count > 2 ? toks.FindIndex(2, x => x.Is("FROM")) : -1;
        if (verb == "DELETE" && toks.Count > 2 && toks[1].IsName && !toks[1].Is("FROM") && from > 1)
        {   // T-SQL "DELETE t FROM t JOIN ...": delete the rows of t that the join selects
            string target = QuoteName(toks[1].V);
            tr.Sql = $"DELETE FROM {target} WHERE ctid IN (SELECT {target}.ctid FROM " + TranslateTokens(toks.Skip(from + 1).ToList(), ctx) + ")";
            return tr;
        }
        if (verb == "DELETE" && toks.Count > 1 && !toks[1].Is("FROM")) toks = toks.Take(1).Append(new Tok { K = TK.Ident, V = "FROM" }).Concat(toks.Skip(1)).ToList();
        if (verb == "CREATE" || verb == "ALTER" || verb == "DROP" || verb == "TRUNCATE") { ctx.Ddl = true; tr.Sql = Ddl(toks, ctx); return tr; }
        if (verb is "EXEC" or "EXECUTE" or "IF" or "DECLARE" or "MERGE" or "SAVE" or "BEGIN")
            throw new SqlError(50000, $"The SQL Server stand-in does not support {verb} statements.");
        tr.Sql = TranslateTokens(toks, ctx);
        return tr;
    }

    static Translation Insert(List<Tok> toks, Ctx ctx)
    {
        var tr = ctx.T; int i = 1;
        if (i < toks.Count && toks[i].Is("INTO")) i++;
        string table = Name(toks, ref i);
        string idcol = ctx.C.IdentityOf?.Invoke(table);
        var body = toks.Skip(i).ToList();
        tr.Sql = "INSERT INTO " + table + " " + TranslateTokens(body, ctx);
        if (idcol != null)
        {
            tr.Sql += " RETURNING \"" + idcol + "\""; tr.ReturnsIdentity = true;
            if (body.Count > 0 && body[0].K == TK.Group && body[0].Kids.Any(k => k.IsName && k.V.Equals(idcol, StringComparison.OrdinalIgnoreCase)))
                tr.After.Add($"SELECT setval(pg_get_serial_sequence('{table.Replace("'", "''")}', '{idcol}'), GREATEST(COALESCE((SELECT max(\"{idcol}\") FROM {table}), 0), 1))");
        }
        return tr;
    }

    /// <summary>Reads a possibly qualified object name (dropping database and schema parts) and returns it quoted.</summary>
    static string Name(List<Tok> toks, ref int i)
    {
        string last = null;
        static bool Dot(Tok t) => t.K == TK.Op && t.V == ".";
        while (i < toks.Count && toks[i].IsName)
        {
            last = toks[i++].V;
            if (i < toks.Count && Dot(toks[i])) { while (i < toks.Count && Dot(toks[i])) i++; } else break;
        }
        if (last == null) throw new SqlError(102, "Incorrect syntax: object name expected.");
        return QuoteName(last);
    }

    static string QuoteName(string name) => "\"" + name.ToLowerInvariant().Replace("\"", "\"\"") + "\"";

    /// <summary>Translates a token sequence (one nesting level).</summary>
    static string TranslateTokens(List<Tok> t, Ctx ctx, bool keyList = false)
    {
        var o = new Out(); string limit = null;
        for (int i = 0; i < t.Count; i++)
        {
            var k = t[i]; string u = k.U; var next = i + 1 < t.Count ? t[i + 1] : null;
            if (k.IsName && i > 0 && t[i - 1].Is("CONSTRAINT")) { o.Add("\"" + k.V.Replace("\"", "\"\"") + "\""); continue; } // named as written, as SQL Server reports it
            switch (k.K)
            {
                case TK.QIdent:
                    if (next != null && next.K == TK.Op && next.V == "." && IsSchema(t, i)) { i++; continue; }
                    ctx.T.Names[k.V.ToLowerInvariant()] = k.V; o.Add(QuoteName(k.V)); continue;
                case TK.Str: case TK.Num: case TK.Comma: o.Add(k.V); continue;
                case TK.Param:
                    {
                        int idx = ctx.T.Params.FindIndex(p => p.Equals(k.V, StringComparison.OrdinalIgnoreCase));
                        if (idx < 0) { ctx.T.Params.Add(k.V); idx = ctx.T.Params.Count - 1; }
                        o.Add("$" + (idx + 1)); continue;
                    }
                case TK.Var:
                    switch (k.V.ToUpperInvariant())
                    {
                        case "ROWCOUNT": o.Add(ctx.C.RowCount.ToString()); break;
                        case "IDENTITY": o.Add(Ident(ctx)); break;
                        // @@VERSION gives this fixed string in the stub rather than the server's
                        // real version text.
                        case "VERSION": o.Add("'Microsoft SQL Server 2012 (stand-in on PostgreSQL)'"); break;
                        case "SPID": o.Add("pg_backend_pid()"); break;
                        // Any other @@ name becomes NULL here, so @@ERROR, @@TRANCOUNT or
                        // @@FETCH_STATUS read as NULL. SQL Server returns their numbers and
                        // rejects an undeclared @@ name.
                        default: o.Add("NULL"); break;
                    }
                    continue;
                case TK.Group:
                    {
                        bool keys = i > 0 && (t[i - 1].Is("KEY") || t[i - 1].Is("UNIQUE") || t[i - 1].Is("CLUSTERED") || t[i - 1].Is("NONCLUSTERED"));
                        o.Add("(" + TranslateTokens(k.Kids, ctx, keys) + ")"); continue;
                    }
                case TK.Op: o.Add(k.V); continue;
            }
            // identifiers and keywords
            if (next != null && next.K == TK.Op && next.V == "." && IsSchema(t, i)) { i++; continue; }
            var g = next?.K == TK.Group ? next : null;
            switch (u)
            {
                case "TOP":
                    if (next != null) { limit = next.K == TK.Group ? TranslateTokens(next.Kids, ctx) : next.V; i++; }
                    // TOP n PERCENT drops the limit entirely, so every row comes back, where SQL
                    // Server returns only that percentage of the rows.
                    if (i + 1 < t.Count && t[i + 1].Is("PERCENT")) { limit = null; i++; }
                    continue;
                case "ISNULL": o.Add("COALESCE"); continue;
                case "COUNT" when g != null: o.Add("CAST(COUNT(" + TranslateTokens(g.Kids, ctx) + ") AS integer)"); i++; continue;
                case "COUNT_BIG" when g != null: o.Add("COUNT(" + TranslateTokens(g.Kids, ctx) + ")"); i++; continue;
                case "SCOPE_IDENTITY" when g != null: o.Add(Ident(ctx)); i++; continue;
                case "CONVERT" when g != null: o.Add(Convert(g.Kids, ctx)); i++; continue;
                // TRY_CONVERT is translated exactly like CONVERT, so a value that cannot be
                // converted makes PostgreSQL raise an error instead of yielding NULL as SQL Server
                // does.
                case "TRY_CONVERT" when g != null: o.Add(Convert(g.Kids, ctx)); i++; continue;
                case "CAST" when g != null:
                    {
                        int as_ = g.Kids.FindLastIndex(x => x.Is("AS"));
                        o.Add("CAST(" + TranslateTokens(g.Kids.Take(as_).ToList(), ctx) + " AS " + MapType(g.Kids, as_ + 1, out _) + ")"); i++; continue;
                    }
                case "DATEADD" or "DATEPART" or "DATEDIFF" or "DATENAME" when g != null && g.Kids.Count > 0:
                    {
                        var rest = g.Kids.Skip(1).ToList();
                        // DATENAME becomes PostgreSQL datepart, so it returns a number (12 for a
                        // December date) rather than the name SQL Server returns ("December").
                        string fn = u == "DATENAME" ? "datepart" : u.ToLowerInvariant();
                        o.Add(fn + "('" + DatePart(g.Kids[0].V) + "'" + TranslateTokens(rest, ctx) + ")"); i++; continue;
                    }
                case "IIF" when g != null:
                    {
                        var a = Args(g.Kids);
                        o.Add("(CASE WHEN " + TranslateTokens(a[0], ctx) + " THEN " + TranslateTokens(a[1], ctx) + " ELSE " + TranslateTokens(a[2], ctx) + " END)"); i++; continue;
                    }
                case "CHAR" or "NCHAR" when g != null && !ctx.Ddl: o.Add("chr"); continue;
                case "CEILING": o.Add("ceil"); continue;
                case "SUBSTRING": o.Add("substr"); continue;
                case "CROSS" when next != null && next.Is("APPLY"): o.Add("CROSS JOIN LATERAL"); i++; continue;
                case "OUTER" when next != null && next.Is("APPLY"):
                    {
                        o.Add("LEFT JOIN LATERAL"); i += 2;
                        if (i < t.Count) o.Add(t[i].K == TK.Group ? "(" + TranslateTokens(t[i].Kids, ctx) + ")" : QuoteName(t[i].V));
                        if (i + 1 < t.Count && t[i + 1].Is("AS")) { o.Add("AS"); i++; }
                        if (i + 1 < t.Count && t[i + 1].IsName && t[i + 1].K == TK.QIdent) { o.Add(QuoteName(t[i + 1].V)); i++; }
                        o.Add("ON TRUE"); continue;
                    }
                // Table hints and index options written as WITH (...) are dropped, so locking
                // hints such as NOLOCK or UPDLOCK have no effect here, unlike in SQL Server.
                case "WITH" when g != null: i++; continue; // table hints, index options
                case "WITH" when next != null && (next.Is("CHECK") || next.Is("NOCHECK")): i++; continue;
                case "CLUSTERED" or "NONCLUSTERED" or "ROWGUIDCOL": continue;
                case "UNIQUE" when ctx.Ddl && g != null: o.Add("UNIQUE NULLS NOT DISTINCT"); continue; // SQL Server: one NULL per unique key
                case "ASC" or "DESC" when keyList: continue;
                // COLLATE and its collation name are dropped, so comparisons keep the column's own
                // behaviour (case-insensitive citext for text types) instead of the collation SQL
                // Server would apply.
                case "COLLATE": i++; continue;
                case "TEXTIMAGE_ON": i++; continue;
                case "OPTION" when g != null: i++; continue;
                case "ON" when next != null && next.K == TK.QIdent && next.V.Equals("PRIMARY", StringComparison.OrdinalIgnoreCase): i++; continue;
                case "ON" when next != null && next.Is("PRIMARY") && (i + 2 >= t.Count || !t[i + 2].Is("KEY")): i++; continue;
                case "ORDER" when next != null && next.Is("BY"):
                    {
                        o.Add("ORDER BY"); i += 2; int end = i;
                        while (end < t.Count && !(t[end].K == TK.Ident && t[end].U is "OFFSET" or "FETCH" or "FOR" or "OPTION" or "UNION" or "EXCEPT" or "INTERSECT")) end++;
                        var items = Args(t.GetRange(i, end - i));
                        o.Add(string.Join(", ", items.Select(it => TranslateTokens(it, ctx) + (it.Count > 0 && it[^1].Is("DESC") ? " NULLS LAST" : " NULLS FIRST"))));
                        i = end - 1; continue;
                    }
            }
            ctx.T.Names.TryAdd(k.V.ToLowerInvariant(), k.V);
            o.Add(k.V);
        }
        if (limit != null) o.Add("LIMIT " + limit);
        return o.ToString();
    }

    /// <summary>True when the name at i is followed by "." and another name part (database or schema prefix to drop).</summary>
    static bool IsSchema(List<Tok> t, int i)
    {
        if (!(i + 2 < t.Count && (t[i + 2].IsName || (t[i + 2].K == TK.Op && t[i + 2].V == ".")))) return false;
        // only drop database/schema prefixes: [dbo].x, db.dbo.x, db..x
        string v = t[i].V.ToLowerInvariant();
        return v == "dbo" || (t[i + 2].K == TK.Op && t[i + 2].V == ".") || (t[i + 2].IsName && t[i + 2].V.Equals("dbo", StringComparison.OrdinalIgnoreCase));
    }

    static string Ident(Ctx ctx) => ctx.C.ScopeIdentity is decimal d ? "(" + d.ToString(CultureInfo.InvariantCulture) + ")::numeric" : "NULL::numeric";

    static List<List<Tok>> Args(List<Tok> kids)
    {
        var r = new List<List<Tok>> { new() };
        foreach (var k in kids) { if (k.K == TK.Comma) r.Add(new()); else r[^1].Add(k); }
        return r;
    }

    static string Convert(List<Tok> kids, Ctx ctx)
    {
        var a = Args(kids);
        string type = MapType(a[0], 0, out string baseType);
        string expr = TranslateTokens(a[1], ctx);
        if (a.Count > 2 && int.TryParse(a[2].FirstOrDefault()?.V, out int style) && DateStyles.TryGetValue(style % 100, out var fmt) && style != 0)
        {
            if (type == "citext") return $"CAST(to_char({expr}, '{fmt}') AS citext)";
            if (type is "timestamp" or "date") return $"CAST(to_timestamp(CAST({expr} AS text), '{fmt}') AS {type})";
        }
        return $"CAST({expr} AS {type})";
    }

    static readonly Dictionary<int, string> DateStyles = new()
    {
        [1] = "MM/DD/YY", [3] = "DD/MM/YY", [4] = "DD.MM.YY", [5] = "DD-MM-YY", [8] = "HH24:MI:SS", [10] = "MM-DD-YY", [11] = "YY/MM/DD", [12] = "YYMMDD",
        [20] = "YYYY-MM-DD HH24:MI:SS", [21] = "YYYY-MM-DD HH24:MI:SS.MS", [23] = "YYYY-MM-DD", [26] = "YYYY-MM-DD\"T\"HH24:MI:SS.MS", [27] = "YYYY-MM-DD\"T\"HH24:MI:SS.MS",
    };

    static string DatePart(string p) => p.ToLowerInvariant() switch
    {
        "yy" or "yyyy" or "year" => "year", "qq" or "q" or "quarter" => "quarter", "mm" or "m" or "month" => "month",
        "dy" or "y" or "dayofyear" => "dayofyear", "dd" or "d" or "day" => "day", "wk" or "ww" or "week" => "week",
        "dw" or "w" or "weekday" => "weekday", "hh" or "hour" => "hour", "mi" or "n" or "minute" => "minute",
        "ss" or "s" or "second" => "second", "ms" or "millisecond" => "millisecond", var x => x
    };

    /// <summary>Maps a SQL Server type name (with its arguments group) at t[i] to a PostgreSQL type.</summary>
    static string MapType(List<Tok> t, int i, out string baseName)
    {
        baseName = i < t.Count ? t[i].V.ToLowerInvariant() : "";
        var args = i + 1 < t.Count && t[i + 1].K == TK.Group ? t[i + 1].Kids.Where(k => k.K == TK.Num).Select(k => k.V).ToList() : new List<string>();
        // Several types are wider here than in SQL Server. tinyint becomes smallint, so values
        // outside 0 to 255 are stored instead of failing. Lengths of char and varchar are
        // discarded in favour of citext, so over-long strings are not rejected as truncated and
        // char(n) is not space-padded. smalldatetime keeps its seconds where SQL Server rounds to
        // the minute.
        return baseName switch
        {
            "int" or "integer" => "integer", "bigint" => "bigint", "smallint" or "tinyint" => "smallint", "bit" => "boolean",
            "decimal" or "numeric" or "dec" => args.Count == 0 ? "numeric(18,0)" : args.Count == 1 ? $"numeric({args[0]},0)" : $"numeric({args[0]},{args[1]})",
            "money" => "numeric(19,4)", "smallmoney" => "numeric(10,4)",
            "float" => args.Count == 1 && int.Parse(args[0]) <= 24 ? "real" : "double precision", "real" => "real",
            "datetime" or "datetime2" or "smalldatetime" => "timestamp", "datetimeoffset" => "timestamptz", "date" => "date", "time" => "time",
            "char" or "nchar" or "varchar" or "nvarchar" or "text" or "ntext" or "xml" or "sysname" => "citext",
            "binary" or "varbinary" or "image" or "rowversion" or "timestamp" => "bytea",
            "uniqueidentifier" => "uuid", "sql_variant" => "text",
            _ => throw new SqlError(2715, $"Column, parameter, or variable: Cannot find data type {baseName}.")
        };
    }

    // ---------- DDL ----------
    static readonly HashSet<string> TableItems = new() { "CONSTRAINT", "PRIMARY", "UNIQUE", "FOREIGN", "CHECK", "INDEX" };

    static string Ddl(List<Tok> t, Ctx ctx)
    {
        string v = t[0].U, what = t.Count > 1 ? t[1].U : "";
        int i = 2;
        if (v == "CREATE" && what == "TABLE")
        {
            string table = Name(t, ref i);
            if (i >= t.Count || t[i].K != TK.Group) throw new SqlError(102, "Incorrect syntax near CREATE TABLE.");
            var items = Args(t[i].Kids).Select(it => Item(it, table, ctx));
            return $"CREATE TABLE {table} (" + string.Join(", ", items) + ")" + TranslateTokens(t.Skip(i + 1).ToList(), ctx);
        }
        if (v == "CREATE" && (what == "INDEX" || what == "UNIQUE" || what == "NONCLUSTERED" || what == "CLUSTERED"))
        {
            int at = t.FindIndex(x => x.Is("INDEX")); int on = t.FindIndex(x => x.Is("ON"));
            int j = on + 1; string table = Name(t, ref j);
            string ix = QuoteName(table.Trim('"') + "_" + t[at + 1].V);
            return "CREATE " + (t.Any(x => x.Is("UNIQUE")) ? "UNIQUE " : "") + "INDEX " + ix + " ON " + table + " " + TranslateTokens(t.Skip(j).ToList(), ctx);
        }
        if (v == "DROP" && what == "INDEX" && t.Any(x => x.Is("ON")))
        {
            int on = t.FindIndex(x => x.Is("ON")); int j = on + 1; string table = Name(t, ref j);
            return "DROP INDEX IF EXISTS " + QuoteName(table.Trim('"') + "_" + t[on - 1].V);
        }
        if (v == "TRUNCATE") return TranslateTokens(t, ctx) + " RESTART IDENTITY";
        if (v == "ALTER" && what == "TABLE")
        {
            string table = Name(t, ref i);
            var rest = t.Skip(i).ToList();
            if (rest.Count > 0 && rest[0].Is("ADD") && !(rest.Count > 1 && TableItems.Contains(rest[1].U ?? "")))
                return $"ALTER TABLE {table} " + string.Join(", ", Args(rest.Skip(1).ToList()).Select(it => "ADD " + Item(it, table, ctx, true)));
            if (rest.Count > 4 && rest[0].Is("ADD") && rest[1].Is("CONSTRAINT") && rest[3].Is("DEFAULT"))
            {
                int f = rest.FindIndex(x => x.Is("FOR"));
                return $"ALTER TABLE {table} ALTER COLUMN {QuoteName(rest[f + 1].V)} SET DEFAULT " + TranslateTokens(rest.GetRange(4, f - 4), ctx);
            }
            if (rest.Count > 3 && rest[0].Is("ALTER") && rest[1].Is("COLUMN"))
            {
                string col = QuoteName(rest[2].V), type = MapType(rest, 3, out _);
                string sql = $"ALTER TABLE {table} ALTER COLUMN {col} TYPE {type} USING {col}::{type}";
                if (rest.Any(x => x.Is("NOT"))) sql += $", ALTER COLUMN {col} SET NOT NULL";
                else if (rest.Any(x => x.Is("NULL"))) sql += $", ALTER COLUMN {col} DROP NOT NULL";
                return sql;
            }
            if (rest.Count > 0 && rest[0].Is("DROP") && rest.Count > 1 && rest[1].IsName && !rest[1].Is("COLUMN") && !rest[1].Is("CONSTRAINT"))
                rest.Insert(1, new Tok { K = TK.Ident, V = "COLUMN" });
            return $"ALTER TABLE {table} " + TranslateTokens(rest, ctx);
        }
        if (v == "DROP" && (what == "TABLE" || what == "VIEW"))
            return TranslateTokens(t, ctx);
        return TranslateTokens(t, ctx);
    }

    /// <summary>One item of a CREATE TABLE list (or ALTER TABLE ADD): a column definition or a table constraint.</summary>
    static string Item(List<Tok> it, string table, Ctx ctx, bool alter = false)
    {
        if (it.Count == 0 || (it[0].K == TK.Ident && TableItems.Contains(it[0].U))) return TranslateTokens(it, ctx);
        string col = QuoteName(it[0].V);
        // A computed column (name AS expression) raises error 50000 in this stub, while SQL Server
        // creates it.
        if (it.Count > 1 && it[1].Is("AS")) throw new SqlError(50000, "Computed columns are not supported by the SQL Server stand-in.");
        string type = MapType(it, 1, out string baseName);
        int i = 2; if (i < it.Count && it[i].K == TK.Group) i++;
        var sb = new StringBuilder(col + " " + type);
        var rest = it.Skip(i).ToList();
        int id = rest.FindIndex(x => x.Is("IDENTITY"));
        if (id >= 0)
        {
            string gen = " GENERATED BY DEFAULT AS IDENTITY";
            if (id + 1 < rest.Count && rest[id + 1].K == TK.Group)
            {
                var a = Args(rest[id + 1].Kids);
                if (a.Count == 2) gen += $" (START WITH {TranslateTokens(a[0], ctx)} INCREMENT BY {TranslateTokens(a[1], ctx)})";
                rest.RemoveAt(id + 1);
            }
            rest.RemoveAt(id); sb.Append(gen);
        }
        if (baseName is "rowversion" or "timestamp")
        {
            rest.RemoveAll(x => x.Is("NOT") || x.Is("NULL"));
            sb.Append(" NOT NULL DEFAULT int8send(nextval('__rowversion'))");
            string trg = QuoteName("__rv_" + table.Trim('"'));
            ctx.T.After.Add($"CREATE OR REPLACE TRIGGER {trg} BEFORE INSERT OR UPDATE ON {table} FOR EACH ROW EXECUTE FUNCTION __rowversion_trg('{it[0].V.ToLowerInvariant()}')");
        }
        if (rest.Count > 0) sb.Append(' ').Append(TranslateTokens(rest, ctx));
        return sb.ToString();
    }

    sealed class Out
    {
        readonly StringBuilder sb = new(); string last = "";
        public void Add(string s)
        {
            if (sb.Length > 0 && s != "." && last != "." && s != "," ) sb.Append(' ');
            sb.Append(s); last = s;
        }
        public override string ToString() => sb.ToString();
    }
}
