// Stand-in for Microsoft SQL Server, used because SQL Server can't be had on this machine: TDS in front of PostgreSQL.
// This file: the PostgreSQL side: one database per SQL Server database (lower-case name), the helpers each database gets
// (T-SQL functions, bit = int and string + operators, int-returning SUM, rowversion sequence and trigger), and the
// mapping of parameter and result types between TDS and PostgreSQL.
using Npgsql;
using NpgsqlTypes;

namespace SqlServerStandIn;

static class PgDatabases
{
    static readonly object gate = new();

    public static NpgsqlConnection Open(string sqlServerName)
    {
        string name = sqlServerName.ToLowerInvariant();
        uint oid;
        lock (gate)
        {
            using (var admin = new NpgsqlConnection(Program.PgBase + ";Database=postgres;Application Name=standin-admin"))
            {
                admin.Open();
                oid = FindDb(admin, name);
                // A database that does not exist yet is created on first use, so an unknown
                // database name never fails the login here, where SQL Server refuses it with error
                // 4060.
                if (oid == 0)
                {
                    try { using var c = new NpgsqlCommand($"CREATE DATABASE \"{name}\"", admin); c.ExecuteNonQuery(); }
                    catch (PostgresException e) when (e.SqlState == "42P04") { }
                    oid = FindDb(admin, name);
                }
            }
            using (var setup = new NpgsqlConnection(Program.PgBase + $";Database={name};Application Name=standin-setup;Pooling=false"))
            {
                setup.Open();
                using var chk = new NpgsqlCommand("SELECT to_regproc('public.__standin_v1') IS NULL", setup);
                if ((bool)chk.ExecuteScalar()!) { using var c = new NpgsqlCommand(SetupSql, setup); c.ExecuteNonQuery(); }
            }
        }
        // the database's oid in the application name: a recreated database gets a fresh Npgsql type cache (citext's oid changes)
        var conn = new NpgsqlConnection(Program.PgBase + $";Database={name};Search Path=public,pg_catalog;Application Name=standin-{oid}");
        conn.Open();
        return conn;
    }

    static uint FindDb(NpgsqlConnection admin, string name)
    {
        using var c = new NpgsqlCommand("SELECT oid FROM pg_database WHERE datname = $1", admin);
        c.Parameters.Add(new NpgsqlParameter { Value = name });
        var r = c.ExecuteScalar();
        return r == null ? 0 : (uint)r;
    }

    /// <summary>The identity column of a table (quoted PG name), or null.</summary>
    public static string IdentityColumn(NpgsqlConnection pg, string db, string table)
    {
        using var c = new NpgsqlCommand("SELECT attname FROM pg_attribute WHERE attrelid = to_regclass($1) AND attidentity <> '' AND attnum > 0 AND NOT attisdropped", pg);
        c.Parameters.Add(new NpgsqlParameter { Value = table });
        return c.ExecuteScalar() as string;
    }

    /// <summary>
    /// These helpers differ from SQL Server in several ways. datalength counts two bytes per
    /// character even for varchar. charindex ignores case whatever the collation. datepart weekday
    /// and week always start the week on Sunday, ignoring SET DATEFIRST. dateadd and datediff treat
    /// any datepart not named in their CASE as days, where SQL Server rejects an unknown datepart.
    /// </summary>
    const string SetupSql = """
CREATE EXTENSION IF NOT EXISTS citext;
CREATE SEQUENCE IF NOT EXISTS __rowversion;
UPDATE pg_cast SET castcontext = 'a' WHERE castsource = 'int4'::regtype AND casttarget = 'bool'::regtype;
CREATE OR REPLACE FUNCTION __rowversion_trg() RETURNS trigger LANGUAGE plpgsql AS $$
BEGIN NEW := jsonb_populate_record(NEW, jsonb_build_object(TG_ARGV[0], int8send(nextval('__rowversion')))); RETURN NEW; END $$;
CREATE FUNCTION __b_eq_i(boolean, integer) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT $1 = ($2 <> 0)';
CREATE FUNCTION __b_ne_i(boolean, integer) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT $1 <> ($2 <> 0)';
CREATE FUNCTION __i_eq_b(integer, boolean) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT ($1 <> 0) = $2';
CREATE FUNCTION __i_ne_b(integer, boolean) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT ($1 <> 0) <> $2';
CREATE OPERATOR = (LEFTARG = boolean, RIGHTARG = integer, FUNCTION = __b_eq_i);
CREATE OPERATOR <> (LEFTARG = boolean, RIGHTARG = integer, FUNCTION = __b_ne_i);
CREATE OPERATOR = (LEFTARG = integer, RIGHTARG = boolean, FUNCTION = __i_eq_b);
CREATE OPERATOR <> (LEFTARG = integer, RIGHTARG = boolean, FUNCTION = __i_ne_b);
CREATE FUNCTION __cat(text, text) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT $1 || $2';
CREATE FUNCTION __cat(citext, citext) RETURNS citext LANGUAGE sql IMMUTABLE AS 'SELECT ($1::text || $2::text)::citext';
CREATE FUNCTION __cat(citext, text) RETURNS citext LANGUAGE sql IMMUTABLE AS 'SELECT ($1::text || $2)::citext';
CREATE FUNCTION __cat(text, citext) RETURNS citext LANGUAGE sql IMMUTABLE AS 'SELECT ($1 || $2::text)::citext';
CREATE OPERATOR + (LEFTARG = text, RIGHTARG = text, FUNCTION = __cat);
CREATE OPERATOR + (LEFTARG = citext, RIGHTARG = citext, FUNCTION = __cat);
CREATE OPERATOR + (LEFTARG = citext, RIGHTARG = text, FUNCTION = __cat);
CREATE OPERATOR + (LEFTARG = text, RIGHTARG = citext, FUNCTION = __cat);
CREATE AGGREGATE sum(integer) (SFUNC = int4pl, STYPE = integer);
CREATE FUNCTION __sum2(integer, smallint) RETURNS integer LANGUAGE sql IMMUTABLE AS 'SELECT CASE WHEN $2 IS NULL THEN $1 ELSE COALESCE($1, 0) + $2 END';
CREATE AGGREGATE sum(smallint) (SFUNC = __sum2, STYPE = integer);
CREATE AGGREGATE sum(bigint) (SFUNC = int8pl, STYPE = bigint);
CREATE FUNCTION len(text) RETURNS integer LANGUAGE sql IMMUTABLE AS $$SELECT length(rtrim($1, ' '))$$;
CREATE FUNCTION datalength(text) RETURNS integer LANGUAGE sql IMMUTABLE AS 'SELECT 2 * length($1)';
CREATE FUNCTION datalength(bytea) RETURNS integer LANGUAGE sql IMMUTABLE AS 'SELECT length($1)';
CREATE FUNCTION charindex(text, text) RETURNS integer LANGUAGE sql IMMUTABLE AS 'SELECT strpos(lower($2), lower($1))';
CREATE FUNCTION charindex(text, text, integer) RETURNS integer LANGUAGE sql IMMUTABLE AS
 'SELECT CASE WHEN $3 <= 1 THEN strpos(lower($2), lower($1)) WHEN strpos(lower(substr($2, $3)), lower($1)) = 0 THEN 0 ELSE strpos(lower(substr($2, $3)), lower($1)) + $3 - 1 END';
CREATE FUNCTION getdate() RETURNS timestamp LANGUAGE sql STABLE AS 'SELECT localtimestamp';
CREATE FUNCTION sysdatetime() RETURNS timestamp LANGUAGE sql STABLE AS 'SELECT localtimestamp';
CREATE FUNCTION getutcdate() RETURNS timestamp LANGUAGE sql STABLE AS $$SELECT now() AT TIME ZONE 'utc'$$;
CREATE FUNCTION newid() RETURNS uuid LANGUAGE sql VOLATILE AS 'SELECT gen_random_uuid()';
CREATE FUNCTION space(integer) RETURNS text LANGUAGE sql IMMUTABLE AS $$SELECT repeat(' ', $1)$$;
CREATE FUNCTION replicate(text, integer) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT repeat($1, $2)';
CREATE FUNCTION round(double precision, integer) RETURNS double precision LANGUAGE sql IMMUTABLE AS 'SELECT round($1::numeric, $2)::double precision';
CREATE FUNCTION square(double precision) RETURNS double precision LANGUAGE sql IMMUTABLE AS 'SELECT $1 * $1';
CREATE FUNCTION log(double precision) RETURNS double precision LANGUAGE sql IMMUTABLE AS 'SELECT ln($1)';
CREATE FUNCTION dateadd(p text, n double precision, d timestamp) RETURNS timestamp LANGUAGE sql IMMUTABLE AS $$
SELECT d + trunc(n) * CASE p WHEN 'year' THEN interval '1 year' WHEN 'quarter' THEN interval '3 months' WHEN 'month' THEN interval '1 month'
 WHEN 'week' THEN interval '7 days' WHEN 'hour' THEN interval '1 hour' WHEN 'minute' THEN interval '1 minute' WHEN 'second' THEN interval '1 second'
 WHEN 'millisecond' THEN interval '1 millisecond' ELSE interval '1 day' END $$;
CREATE FUNCTION datepart(p text, d timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS $$
SELECT CASE p WHEN 'weekday' THEN date_part('dow', d)::int + 1 WHEN 'dayofyear' THEN date_part('doy', d)::int
 WHEN 'millisecond' THEN floor(date_part('milliseconds', d))::int % 1000
 WHEN 'week' THEN (date_part('doy', d)::int + date_part('dow', date_trunc('year', d))::int - 1) / 7 + 1
 ELSE floor(date_part(p, d))::int END $$;
CREATE FUNCTION datediff(p text, a timestamp, b timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS $$
SELECT (CASE p
 WHEN 'year' THEN date_part('year', b) - date_part('year', a)
 WHEN 'quarter' THEN date_part('year', b) * 4 + date_part('quarter', b) - date_part('year', a) * 4 - date_part('quarter', a)
 WHEN 'month' THEN date_part('year', b) * 12 + date_part('month', b) - date_part('year', a) * 12 - date_part('month', a)
 WHEN 'week' THEN ((b::date - date_part('dow', b)::int) - (a::date - date_part('dow', a)::int)) / 7
 WHEN 'hour' THEN date_part('epoch', date_trunc('hour', b) - date_trunc('hour', a)) / 3600
 WHEN 'minute' THEN date_part('epoch', date_trunc('minute', b) - date_trunc('minute', a)) / 60
 WHEN 'second' THEN date_part('epoch', date_trunc('second', b) - date_trunc('second', a))
 WHEN 'millisecond' THEN round(date_part('epoch', date_trunc('milliseconds', b) - date_trunc('milliseconds', a)) * 1000)
 ELSE b::date - a::date END)::int $$;
CREATE FUNCTION __standin_v1() RETURNS integer LANGUAGE sql AS 'SELECT 1';
""";
}

static class PgTypes
{
    public static NpgsqlParameter Param(SqlValue v)
    {
        var p = new NpgsqlParameter { Value = v.Value ?? DBNull.Value };
        switch (v.Kind)
        {
            case "tinyint": case "smallint": p.NpgsqlDbType = NpgsqlDbType.Smallint; break;
            case "int": p.NpgsqlDbType = NpgsqlDbType.Integer; break;
            case "bigint": p.NpgsqlDbType = NpgsqlDbType.Bigint; break;
            case "bit": p.NpgsqlDbType = NpgsqlDbType.Boolean; break;
            case "float": p.NpgsqlDbType = NpgsqlDbType.Double; break;
            case "real": p.NpgsqlDbType = NpgsqlDbType.Real; break;
            case "decimal": case "money": p.NpgsqlDbType = NpgsqlDbType.Numeric; break;
            case "datetime":
                p.NpgsqlDbType = NpgsqlDbType.Timestamp;
                if (v.Value is DateTime d) p.Value = DateTime.SpecifyKind(d, DateTimeKind.Unspecified);
                break;
            case "date": p.NpgsqlDbType = NpgsqlDbType.Date; break;
            case "time": p.NpgsqlDbType = NpgsqlDbType.Time; break;
            case "nvarchar": if (v.Value != null) p.DataTypeName = "citext"; break;
            case "varbinary": p.NpgsqlDbType = NpgsqlDbType.Bytea; break;
            case "uniqueidentifier": p.NpgsqlDbType = NpgsqlDbType.Uuid; break;
        }
        return p;
    }

    public static List<ResultColumn> Columns(NpgsqlDataReader rd, Dictionary<string, string> names)
    {
        var cols = new List<ResultColumn>();
        for (int i = 0; i < rd.FieldCount; i++)
        {
            string n = rd.GetName(i); if (n == "?column?") n = "";
            if (names.TryGetValue(n, out var orig)) n = orig;
            var c = new ResultColumn { Name = n };
            var t = rd.GetFieldType(i); string dn = rd.GetDataTypeName(i);
            if (t == typeof(int)) { c.Kind = ColKind.Int; c.Size = 4; }
            else if (t == typeof(long)) { c.Kind = ColKind.Int; c.Size = 8; }
            else if (t == typeof(short)) { c.Kind = ColKind.Int; c.Size = 2; }
            else if (t == typeof(byte)) { c.Kind = ColKind.Int; c.Size = 1; }
            else if (t == typeof(bool)) c.Kind = ColKind.Bit;
            else if (t == typeof(decimal)) c.Kind = ColKind.Decimal;
            else if (t == typeof(double)) { c.Kind = ColKind.Float; c.Size = 8; }
            else if (t == typeof(float)) { c.Kind = ColKind.Float; c.Size = 4; }
            else if (t == typeof(DateTime) || t == typeof(DateOnly)) c.Kind = dn == "date" ? ColKind.Date : ColKind.DateTime;
            else if (t == typeof(Guid)) c.Kind = ColKind.Guid;
            else if (t == typeof(byte[])) c.Kind = ColKind.Binary;
            else c.Kind = ColKind.String;
            cols.Add(c);
        }
        return cols;
    }

    public static object Read(NpgsqlDataReader rd, int i, ResultColumn c)
    {
        if (rd.IsDBNull(i)) return null;
        switch (c.Kind)
        {
            case ColKind.Date: return rd.GetFieldValue<DateTime>(i);
            case ColKind.DateTime: { var d = rd.GetDateTime(i); return d.Kind == DateTimeKind.Utc ? d.ToLocalTime() : d; }
            case ColKind.String:
                {
                    var v = rd.GetValue(i);
                    return v as string ?? (v is bool b ? (b ? "1" : "0") : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture));
                }
            default: return rd.GetValue(i);
        }
    }

    /// <summary>Settles what depends on the values: decimal scale, MAX strings and binaries.</summary>
    public static void Finish(List<ResultColumn> cols, List<object[]> rows)
    {
        for (int i = 0; i < cols.Count; i++)
        {
            var c = cols[i];
            foreach (var r in rows)
            {
                var v = r[i]; if (v == null) continue;
                // Decimal scale and MAX size are settled from the returned values here. The scale
                // is the largest one seen, and a string over 4000 characters or a binary over 8000
                // bytes makes the column MAX. SQL Server takes these from the declared types
                // instead.
                if (c.Kind == ColKind.Decimal) c.Scale = Math.Max(c.Scale, (decimal.GetBits((decimal)v)[3] >> 16) & 0xFF);
                else if (c.Kind == ColKind.String && ((string)v).Length > 4000) c.Max = true;
                else if (c.Kind == ColKind.Binary && ((byte[])v).Length > 8000) c.Max = true;
            }
        }
    }
}
