// Stand-in for Microsoft SQL Server, used because SQL Server can't be had on this machine: TDS in front of PostgreSQL.
// This file: TDS 7.x packet framing, reading of client values (RPC parameters) and writing of response tokens.
using System.Buffers.Binary;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn;

/// <summary>Reads and writes TDS packets (8-byte header: type, status, length, spid, packet id, window).</summary>
sealed class TdsStream
{
    /// <summary>
    /// Frames TDS messages on a stream, splitting outgoing payloads into packets of PacketSize
    /// bytes and joining incoming packets until the end-of-message status bit. TdsReader decodes
    /// client RPC parameters into SqlValue objects. TdsWriter builds response token streams, such
    /// as login acknowledgement, messages, column metadata and rows, from ResultColumn
    /// descriptions.
    /// </summary>
    readonly Stream s;
    public int PacketSize = 4096;
    public TdsStream(Stream s) { this.s = s; }

    /// <summary>Reads one whole message (all packets up to end-of-message). Returns null at end of stream.</summary>
    public (byte type, byte status, byte[] data)? ReadMessage()
    {
        var ms = new MemoryStream(); var hdr = new byte[8]; byte type = 0, first = 0; bool start = true;
        while (true)
        {
            if (!ReadExact(hdr, 8)) return null;
            int len = BinaryPrimitives.ReadUInt16BigEndian(hdr.AsSpan(2));
            var body = new byte[len - 8];
            if (!ReadExact(body, body.Length)) return null;
            if (start) { type = hdr[0]; first = hdr[1]; start = false; }
            ms.Write(body);
            if ((hdr[1] & 1) != 0) return (type, first, ms.ToArray());
        }
    }

    bool ReadExact(byte[] b, int n)
    {
        int o = 0;
        while (o < n) { int r = s.Read(b, o, n - o); if (r <= 0) return false; o += r; }
        return true;
    }

    public void WriteMessage(byte type, byte[] data)
    {
        int max = PacketSize - 8, off = 0; byte id = 1;
        do
        {
            int n = Math.Min(max, data.Length - off);
            var p = new byte[n + 8];
            p[0] = type; p[1] = (byte)(off + n >= data.Length ? 1 : 0);
            BinaryPrimitives.WriteUInt16BigEndian(p.AsSpan(2), (ushort)(n + 8));
            p[6] = id++;
            Array.Copy(data, off, p, 8, n);
            s.Write(p); off += n;
        } while (off < data.Length);
        s.Flush();
    }
}

/// <summary>Little-endian reader over a request payload.</summary>
sealed class TdsReader
{
    public readonly byte[] B; public int Pos;
    public TdsReader(byte[] b, int pos = 0) { B = b; Pos = pos; }
    public bool Eof => Pos >= B.Length;
    public byte U8() => B[Pos++];
    public ushort U16() { var v = BinaryPrimitives.ReadUInt16LittleEndian(B.AsSpan(Pos)); Pos += 2; return v; }
    public int I32() { var v = BinaryPrimitives.ReadInt32LittleEndian(B.AsSpan(Pos)); Pos += 4; return v; }
    public uint U32() => (uint)I32();
    public long I64() { var v = BinaryPrimitives.ReadInt64LittleEndian(B.AsSpan(Pos)); Pos += 8; return v; }
    public byte[] Bytes(int n) { var r = B.AsSpan(Pos, n).ToArray(); Pos += n; return r; }
    public string UStr(int chars) { var r = Encoding.Unicode.GetString(B, Pos, chars * 2); Pos += chars * 2; return r; }
    public string BVarChar() => UStr(U8());

    /// <summary>Skips ALL_HEADERS (total length includes itself).</summary>
    public void SkipAllHeaders() { int total = BinaryPrimitives.ReadInt32LittleEndian(B.AsSpan(Pos)); Pos += total; }

    /// <summary>Reads a TYPE_INFO and the value following it, as a client sends an RPC parameter.</summary>
    public SqlValue TypedValue()
    {
        byte t = U8(); var v = new SqlValue { TdsType = t };
        switch (t)
        {
            case 0x30: v.Kind = "tinyint"; v.Value = (short)U8(); break;
            case 0x34: v.Kind = "smallint"; v.Value = (short)U16(); break;
            case 0x38: v.Kind = "int"; v.Value = I32(); break;
            case 0x7F: v.Kind = "bigint"; v.Value = I64(); break;
            case 0x32: v.Kind = "bit"; v.Value = U8() != 0; break;
            case 0x3E: v.Kind = "float"; v.Value = BitConverter.Int64BitsToDouble(I64()); break;
            case 0x3B: v.Kind = "real"; v.Value = BitConverter.Int32BitsToSingle(I32()); break;
            case 0x3D: v.Kind = "datetime"; v.Value = DateTimeOf(I32(), U32()); break;
            case 0x3C: v.Kind = "money"; v.Value = Money(8); break;
            case 0x7A: v.Kind = "money"; v.Value = Money(4); break;
            case 0x26: // INTN
                { U8(); int n = U8(); v.Kind = n switch { 1 => "tinyint", 2 => "smallint", 4 => "int", _ => "bigint" };
                  v.Value = n switch { 0 => null, 1 => (short)U8(), 2 => (short)U16(), 4 => I32(), _ => (object)I64() }; break; }
            case 0x68: { U8(); int n = U8(); v.Kind = "bit"; v.Value = n == 0 ? null : U8() != 0; break; }
            case 0x6D: { U8(); int n = U8(); v.Kind = "float"; v.Value = n switch { 0 => null, 4 => BitConverter.Int32BitsToSingle(I32()), _ => (object)BitConverter.Int64BitsToDouble(I64()) }; if (n == 4) v.Kind = "real"; break; }
            case 0x6E: { U8(); int n = U8(); v.Kind = "money"; v.Value = n == 0 ? null : Money(n); break; }
            case 0x6F: { U8(); int n = U8(); v.Kind = "datetime"; v.Value = n == 0 ? null : n == 4 ? new DateTime(1900, 1, 1).AddDays(U16()).AddMinutes(U16()) : DateTimeOf(I32(), U32()); break; }
            case 0x6A: case 0x6C:
                {
                    U8(); U8(); int scale = U8(); int n = U8(); v.Kind = "decimal";
                    if (n == 0) break;
                    bool pos = U8() == 1; var mag = new BigInteger(Bytes(n - 1), isUnsigned: true);
                    decimal d = (decimal)mag; for (int i = 0; i < scale; i++) d /= 10m;
                    v.Value = pos ? d : -d; break;
                }
            case 0x24: { U8(); int n = U8(); v.Kind = "uniqueidentifier"; v.Value = n == 0 ? null : new Guid(Bytes(16)); break; }
            case 0x28: { int n = U8(); v.Kind = "date"; v.Value = n == 0 ? null : DateTime.MinValue.AddDays(U24()); break; }
            case 0x29: { int sc = U8(); int n = U8(); v.Kind = "time"; v.Value = n == 0 ? null : TimeOf(sc, n); break; }
            case 0x2A: { int sc = U8(); int n = U8(); v.Kind = "datetime"; if (n == 0) break; var tm = TimeOf(sc, n - 3); v.Value = DateTime.MinValue.AddDays(U24()).Add(tm); break; }
            case 0x2B: { int sc = U8(); int n = U8(); v.Kind = "datetime"; if (n == 0) break; var tm = TimeOf(sc, n - 5); var d = DateTime.MinValue.AddDays(U24()).Add(tm); int off = (short)U16(); v.Value = d.AddMinutes(off); break; }
            case 0xE7: case 0xEF: case 0xA7: case 0xAF:
                {
                    int max = U16(); Pos += 5; v.Kind = "nvarchar";
                    byte[] raw = max == 0xFFFF ? Plp() : ShortBytes();
                    // In this stub, varchar, char and text parameters skip the sent collation and
                    // are always decoded as Latin-1, whereas SQL Server decodes them with the code
                    // page of that collation.
                    if (raw != null) v.Value = (t == 0xE7 || t == 0xEF) ? Encoding.Unicode.GetString(raw) : Encoding.Latin1.GetString(raw);
                    break;
                }
            case 0xA5: case 0xAD:
                { int max = U16(); v.Kind = "varbinary"; v.Value = max == 0xFFFF ? Plp() : ShortBytes(); break; }
            case 0x63: case 0x23: case 0x22: // ntext, text, image: LONGLEN max (+collation), then LONGLEN value
                {
                    I32(); if (t != 0x22) Pos += 5;
                    int n = I32(); byte[] raw = n == -1 ? null : Bytes(n);
                    v.Kind = t == 0x22 ? "varbinary" : "nvarchar";
                    v.Value = raw == null ? null : t == 0x22 ? raw : t == 0x63 ? Encoding.Unicode.GetString(raw) : Encoding.Latin1.GetString(raw);
                    break;
                }
            // Parameter types not listed, such as xml or table-valued parameters, throw
            // NotSupportedException in this stub, whereas SQL Server accepts them.
            default: throw new NotSupportedException($"TDS parameter type 0x{t:X2} is not supported by the stand-in");
        }
        return v;
    }

    int U24() { int v = B[Pos] | B[Pos + 1] << 8 | B[Pos + 2] << 16; Pos += 3; return v; }
    TimeSpan TimeOf(int scale, int n)
    {
        ulong x = 0; for (int i = 0; i < n; i++) x |= (ulong)B[Pos + i] << (8 * i); Pos += n;
        for (int i = scale; i < 7; i++) x *= 10;
        return TimeSpan.FromTicks((long)x);
    }
    decimal Money(int n) => n == 4 ? I32() / 10000m : (((long)I32() << 32) | U32()) / 10000m;
    byte[] ShortBytes() { int n = U16(); return n == 0xFFFF ? null : Bytes(n); }
    byte[] Plp()
    {
        ulong total = (ulong)I64(); if (total == ulong.MaxValue) return null;
        var ms = new MemoryStream();
        while (true) { int n = I32(); if (n == 0) break; ms.Write(B, Pos, n); Pos += n; }
        return ms.ToArray();
    }
    public static DateTime DateTimeOf(int days, uint ticks300) =>
        new DateTime(1900, 1, 1).AddDays(days).AddTicks((long)Math.Round(ticks300 * 10_000_000.0 / 300));
}

/// <summary>A parameter value received from the client, with its SQL Server type.</summary>
sealed class SqlValue { public byte TdsType; public string Kind; public object Value; public string Name; }

/// <summary>Builds a response payload out of tokens.</summary>
sealed class TdsWriter
{
    readonly MemoryStream ms = new();
    public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // SQL_Latin1_General_CP1_CI_AS
    public int Length => (int)ms.Length;
    public byte[] ToArray() => ms.ToArray();
    public void U8(int v) => ms.WriteByte((byte)v);
    public void U16(int v) { Span<byte> b = stackalloc byte[2]; BinaryPrimitives.WriteUInt16LittleEndian(b, (ushort)v); ms.Write(b); }
    public void I32(int v) { Span<byte> b = stackalloc byte[4]; BinaryPrimitives.WriteInt32LittleEndian(b, v); ms.Write(b); }
    public void I64(long v) { Span<byte> b = stackalloc byte[8]; BinaryPrimitives.WriteInt64LittleEndian(b, v); ms.Write(b); }
    public void Bytes(byte[] b) => ms.Write(b);
    public void UStr(string s) => ms.Write(Encoding.Unicode.GetBytes(s));
    public void BVarChar(string s) { U8(s.Length); UStr(s); }
    public void UsVarChar(string s) { U16(s.Length); UStr(s); }

    /// <summary>Writes a token with a USHORT length prefix filled by the body.</summary>
    void Sized(byte token, Action<TdsWriter> body) { var w = new TdsWriter(); body(w); U8(token); U16(w.Length); Bytes(w.ToArray()); }

    public void EnvChange(byte type, string nv, string ov) => Sized(0xE3, w => { w.U8(type); w.BVarChar(nv); w.BVarChar(ov); });
    public void EnvChangeBin(byte type, byte[] nv, byte[] ov) => Sized(0xE3, w => { w.U8(type); w.U8(nv.Length); w.Bytes(nv); w.U8(ov.Length); w.Bytes(ov); });
    public void LoginAck() => Sized(0xAD, w =>
    {
        // This stub acknowledges every login with one fixed TDS version and one fixed server
        // version, whatever the client asked for, whereas SQL Server replies with the TDS version
        // it agreed with that client.
        w.U8(1); w.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 }); w.BVarChar("Microsoft SQL Server");
        w.Bytes(new byte[] { 11, 0, 0x0B, 0xB8 });
    });
    /// <summary>
    /// Info and error tokens in this stub always give the server name "STANDIN", an empty procedure
    /// name and line number 1, whereas SQL Server reports its own server name and the line the
    /// message came from.
    /// </summary>
    public void Info(int number, string msg) => Sized(0xAB, w => { w.I32(number); w.U8(1); w.U8(0); w.UsVarChar(msg); w.BVarChar("STANDIN"); w.BVarChar(""); w.I32(1); });
    public void Error(int number, int state, int cls, string msg) => Sized(0xAA, w => { w.I32(number); w.U8(state); w.U8(cls); w.UsVarChar(msg.Length > 4000 ? msg[..4000] : msg); w.BVarChar("STANDIN"); w.BVarChar(""); w.I32(1); });
    public void Done(byte token, int status, int curCmd, long count) { U8(token); U16(status); U16(curCmd); I64(count); }
    public void ReturnStatus(int v) { U8(0x79); I32(v); }

    // ---- result sets ----
    public void ColMetadata(IList<ResultColumn> cols)
    {
        U8(0x81); U16(cols.Count);
        foreach (var c in cols)
        {
            // Every column is flagged as nullable here, and all but rowversion get user type 0,
            // whatever the source column allows, whereas SQL Server reports each column's real
            // nullability.
            I32(c.Kind == ColKind.RowVersion ? 80 : 0); U16(c.Kind == ColKind.RowVersion ? 0x10 | 0x01 : 0x01 | 0x08); // nullable, updatable unknown
            switch (c.Kind)
            {
                case ColKind.Int: U8(0x26); U8(c.Size); break;
                case ColKind.Bit: U8(0x68); U8(1); break;
                // Decimal columns are always declared with precision 38 here, whereas SQL Server
                // reports the column's declared precision.
                case ColKind.Decimal: U8(0x6A); U8(17); U8(38); U8(c.Scale); break;
                case ColKind.Float: U8(0x6D); U8(c.Size); break;
                case ColKind.DateTime: U8(0x6F); U8(8); break;
                case ColKind.Date: U8(0x28); break;
                case ColKind.Guid: U8(0x24); U8(16); break;
                // String columns are always sent as nvarchar with one fixed collation and a length
                // of 8000 bytes or max, whereas SQL Server reports the column's own type, length
                // and collation.
                case ColKind.String: U8(0xE7); U16(c.Max ? 0xFFFF : 8000); Bytes(Collation); break;
                case ColKind.RowVersion: U8(0xAD); U16(8); break;
                case ColKind.Binary: U8(0xA5); U16(c.Max ? 0xFFFF : 8000); break;
            }
            BVarChar(c.Name);
        }
    }

    public void Row(IList<ResultColumn> cols, object[] vals)
    {
        U8(0xD1);
        for (int i = 0; i < cols.Count; i++)
        {
            var c = cols[i]; var v = vals[i]; bool nul = v == null || v is DBNull;
            switch (c.Kind)
            {
                case ColKind.Int:
                    if (nul) { U8(0); break; }
                    U8(c.Size); long l = Convert.ToInt64(v);
                    if (c.Size == 1) U8((int)l); else if (c.Size == 2) U16((int)l); else if (c.Size == 4) I32((int)l); else I64(l);
                    break;
                case ColKind.Bit: if (nul) U8(0); else { U8(1); U8((bool)v ? 1 : 0); } break;
                case ColKind.Decimal:
                    if (nul) { U8(0); break; }
                    {
                        decimal d = (decimal)v; var bits = decimal.GetBits(d); int sc = (bits[3] >> 16) & 0xFF;
                        var mag = new BigInteger(new decimal(bits[0], bits[1], bits[2], false, 0));
                        for (int k = sc; k < c.Scale; k++) mag *= 10;
                        var mb = mag.ToByteArray(isUnsigned: true); var buf = new byte[16]; Array.Copy(mb, buf, Math.Min(16, mb.Length));
                        U8(17); U8(d < 0 ? 0 : 1); Bytes(buf);
                    }
                    break;
                case ColKind.Float:
                    if (nul) { U8(0); break; }
                    U8(c.Size);
                    if (c.Size == 4) I32(BitConverter.SingleToInt32Bits(Convert.ToSingle(v))); else I64(BitConverter.DoubleToInt64Bits(Convert.ToDouble(v)));
                    break;
                case ColKind.DateTime:
                    if (nul) { U8(0); break; }
                    {
                        var dt = (DateTime)v; var days = (dt.Date - new DateTime(1900, 1, 1)).Days;
                        long t = (long)Math.Round(dt.TimeOfDay.Ticks * 300.0 / 10_000_000);
                        if (t >= 300L * 86400) { days++; t = 0; }
                        U8(8); I32(days); I32((int)t);
                    }
                    break;
                case ColKind.Date:
                    if (nul) { U8(0); break; }
                    { int days = (((DateTime)v).Date - DateTime.MinValue).Days; U8(3); U8(days & 0xFF); U8((days >> 8) & 0xFF); U8((days >> 16) & 0xFF); }
                    break;
                case ColKind.Guid: if (nul) U8(0); else { U8(16); Bytes(((Guid)v).ToByteArray()); } break;
                case ColKind.String:
                    VarBytes(c.Max, nul ? null : Encoding.Unicode.GetBytes(v as string ?? Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture)));
                    break;
                case ColKind.RowVersion: case ColKind.Binary: VarBytes(c.Max, nul ? null : (byte[])v); break;
            }
        }
    }

    void VarBytes(bool plp, byte[] b)
    {
        if (!plp) { if (b == null) U16(0xFFFF); else { U16(b.Length); Bytes(b); } return; }
        if (b == null) { I64(-1); return; }
        I64(b.Length); if (b.Length > 0) { I32(b.Length); Bytes(b); } I32(0);
    }
}

enum ColKind { Int, Bit, Decimal, Float, DateTime, Date, Guid, String, Binary, RowVersion }
sealed class ResultColumn { public string Name; public ColKind Kind; public int Size; public int Scale; public bool Max; }
