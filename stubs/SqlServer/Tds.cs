// Stand-in for Microsoft SQL Server, used because SQL Server cannot be had here.
// This file: the TDS wire format - packets, the tokens the stand-in sends, and the typed values
// that the client sends in RPC parameters.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>Reads and writes whole TDS messages, split into packets of the agreed size.</summary>
    sealed class TdsStream
    {
        public const byte SqlBatch = 1, Rpc = 3, Reply = 4, Attention = 6, TransMgr = 14, Login7 = 16, PreLogin = 18;
        readonly Stream net;
        public int PacketSize = 4096;
        readonly byte[] header = new byte[8];

        public TdsStream(Stream s) { net = s; }

        /// <summary>Reads one message; returns null at end of stream. status holds the first packet's status byte.</summary>
        public byte[] Read(out byte type, out byte status)
        {
            type = 0; status = 0;
            var body = new MemoryStream();
            bool first = true;
            while (true)
            {
                if (!Fill(header, 8)) return null;
                int len = (header[2] << 8) | header[3];
                if (len < 8) throw new IOException("bad TDS packet length");
                if (first) { type = header[0]; status = header[1]; first = false; }
                var data = new byte[len - 8];
                if (!Fill(data, data.Length)) return null;
                body.Write(data, 0, data.Length);
                if ((header[1] & 1) != 0) return body.ToArray();
            }
        }

        bool Fill(byte[] buf, int count)
        {
            int got = 0;
            while (got < count)
            {
                int n = net.Read(buf, got, count - got);
                if (n <= 0) return false;
                got += n;
            }
            return true;
        }

        public void Write(byte type, byte[] data, int length)
        {
            int max = PacketSize - 8, pos = 0;
            byte id = 1;
            do
            {
                int n = Math.Min(max, length - pos);
                var pkt = new byte[n + 8];
                pkt[0] = type;
                pkt[1] = (byte)(pos + n >= length ? 1 : 0);
                pkt[2] = (byte)((n + 8) >> 8); pkt[3] = (byte)(n + 8);
                // Bytes 4-5, where SQL Server puts the session id, and the window byte stay 0.
                pkt[6] = id++;
                Buffer.BlockCopy(data, pos, pkt, 8, n);
                net.Write(pkt, 0, pkt.Length);
                pos += n;
            } while (pos < length);
            net.Flush();
        }
    }

    /// <summary>The column and parameter types the stand-in sends back.</summary>
    enum Col { TinyInt, SmallInt, Int, BigInt, Bit, Float, Real, Decimal, DateTime, NVarChar, NVarCharMax, VarBinary, VarBinaryMax, Guid }

    /// <summary>Builds a reply: a little-endian byte buffer with the TDS tokens.</summary>
    sealed class TdsWriter
    {
        public readonly MemoryStream Buf = new MemoryStream();
        // Chinese_PRC_CI_AS: LCID 0x0804, ignore case/kana/width, sort id 0 -> code page 936.
        public static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 };
        public const ushort DoneMore = 0x1, DoneError = 0x2, DoneCount = 0x10, DoneAttn = 0x20;
        public const ushort CmdSelect = 0xC1, CmdInsert = 0xC3;

        public void B(byte v) => Buf.WriteByte(v);
        public void U16(int v) { B((byte)v); B((byte)(v >> 8)); }
        public void I32(int v) { U16(v); U16(v >> 16); }
        public void I64(long v) { I32((int)v); I32((int)(v >> 32)); }
        public void Bytes(byte[] b) => Buf.Write(b, 0, b.Length);
        public void BVarChar(string s) { s ??= ""; B((byte)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        public void UsVarChar(string s) { s ??= ""; U16(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

        // Writes a length-prefixed token body: the length is patched in afterwards.
        void Token(byte token, Action body)
        {
            B(token);
            long at = Buf.Position; U16(0);
            body();
            long end = Buf.Position;
            Buf.Position = at; U16((int)(end - at - 2)); Buf.Position = end;
        }

        public void EnvChange(byte type, string now, string was) =>
            Token(0xE3, () => { B(type); BVarChar(now); BVarChar(was); });

        public void EnvCollation() =>
            Token(0xE3, () => { B(7); B(5); Bytes(Collation); B(0); });

        public void EnvResetAck() => Token(0xE3, () => { B(18); B(0); B(0); });

        public void LoginAck() => Token(0xAD, () =>
        {
            B(1);                                  // interface: T-SQL
            Bytes(new byte[] { 0x74, 0, 0, 4 });   // TDS 7.4
            BVarChar("Microsoft SQL Server");
            Bytes(new byte[] { 11, 0, 0x0B, 0xB8 }); // 11.0.3000
        });

        public void Message(bool error, int number, byte cls, string text, string proc = "") =>
            Token(error ? (byte)0xAA : (byte)0xAB, () =>
            {
                // Every message names the server SqlServerStandIn, with state 1 and line number 1,
                // where SQL Server gives its own server name and the line that failed.
                I32(number); B(1); B(cls); UsVarChar(text); BVarChar("SqlServerStandIn"); BVarChar(proc); I32(1);
            });

        public void Done(byte token, ushort status, ushort curCmd, long rows)
        {
            B(token); U16(status); U16(curCmd); I64(rows);
        }
        public void Done(ushort status, ushort curCmd, long rows) => Done(0xFD, status, curCmd, rows);

        public void TypeInfo(Col c, byte scale = 0)
        {
            switch (c)
            {
                case Col.TinyInt: B(0x26); B(1); break;
                case Col.SmallInt: B(0x26); B(2); break;
                case Col.Int: B(0x26); B(4); break;
                case Col.BigInt: B(0x26); B(8); break;
                case Col.Bit: B(0x68); B(1); break;
                case Col.Float: B(0x6D); B(8); break;
                case Col.Real: B(0x6D); B(4); break;
                // Decimal columns always claim precision 38, where SQL Server sends the column's
                // declared precision.
                case Col.Decimal: B(0x6A); B(17); B(38); B(scale); break;
                case Col.DateTime: B(0x6F); B(8); break;
                case Col.NVarChar: B(0xE7); U16(8000); Bytes(Collation); break;
                case Col.NVarCharMax: B(0xE7); U16(0xFFFF); Bytes(Collation); break;
                case Col.VarBinary: B(0xA5); U16(8000); break;
                case Col.VarBinaryMax: B(0xA5); U16(0xFFFF); break;
                case Col.Guid: B(0x24); B(16); break;
            }
        }

        public void ColMetadata(IList<string> names, IList<Col> types, IList<byte> scales)
        {
            B(0x81); U16(names.Count);
            for (int i = 0; i < names.Count; i++)
            {
                // Every column is marked nullable, whatever the source column allows.
                I32(0); U16(0x0001 | 0x0008); // user type; flags: nullable, updateable unknown
                TypeInfo(types[i], scales[i]);
                BVarChar(names[i]);
            }
        }

        /// <summary>Writes one value of the given type; null or DBNull writes the type's NULL.</summary>
        public void Value(Col c, byte scale, object v)
        {
            bool isNull = v == null || v is DBNull;
            switch (c)
            {
                case Col.TinyInt: if (isNull) B(0); else { B(1); B(Convert.ToByte(v)); } break;
                case Col.SmallInt: if (isNull) B(0); else { B(2); U16(Convert.ToInt16(v)); } break;
                case Col.Int: if (isNull) B(0); else { B(4); I32(Convert.ToInt32(v)); } break;
                case Col.BigInt: if (isNull) B(0); else { B(8); I64(Convert.ToInt64(v)); } break;
                case Col.Bit: if (isNull) B(0); else { B(1); B((byte)(Convert.ToBoolean(v) ? 1 : 0)); } break;
                case Col.Float: if (isNull) B(0); else { B(8); I64(BitConverter.DoubleToInt64Bits(Convert.ToDouble(v))); } break;
                case Col.Real: if (isNull) B(0); else { B(4); I32(BitConverter.SingleToInt32Bits(Convert.ToSingle(v))); } break;
                case Col.Decimal: if (isNull) B(0); else { B(17); DecimalBody(Convert.ToDecimal(v), scale); } break;
                case Col.DateTime:
                    if (isNull) { B(0); break; }
                    var d = (DateTime)v;
                    B(8);
                    I32((d.Date - new DateTime(1900, 1, 1)).Days);
                    I32((int)Math.Round(d.TimeOfDay.Ticks * 3 / 100000.0, MidpointRounding.AwayFromZero));
                    break;
                case Col.Guid: if (isNull) B(0); else { B(16); Bytes(((Guid)v).ToByteArray()); } break;
                case Col.NVarChar:
                case Col.VarBinary:
                    if (isNull) { U16(0xFFFF); break; }
                    var b = c == Col.NVarChar ? Encoding.Unicode.GetBytes((string)v) : (byte[])v;
                    U16(b.Length); Bytes(b);
                    break;
                case Col.NVarCharMax:
                case Col.VarBinaryMax:
                    if (isNull) { I64(-1); break; }
                    var p = c == Col.NVarCharMax ? Encoding.Unicode.GetBytes((string)v) : (byte[])v;
                    I64(p.Length);
                    if (p.Length > 0) { I32(p.Length); Bytes(p); }
                    I32(0);
                    break;
            }
        }

        /// <summary>Sign byte and a 16-byte little-endian magnitude, scaled to the given scale.</summary>
        void DecimalBody(decimal v, byte scale)
        {
            int[] bits = decimal.GetBits(v);
            var mag = new BigInteger((uint)bits[0]) | (new BigInteger((uint)bits[1]) << 32) | (new BigInteger((uint)bits[2]) << 64);
            int have = (bits[3] >> 16) & 0xFF;
            if (have < scale) mag *= BigInteger.Pow(10, scale - have);
            else if (have > scale)
            {
                var div = BigInteger.Pow(10, have - scale);
                mag = BigInteger.DivRem(mag, div, out var rem);
                if (rem * 2 >= div) mag += 1;
            }
            B((byte)(v < 0 ? 0 : 1));
            var raw = mag.ToByteArray();
            var sixteen = new byte[16];
            Buffer.BlockCopy(raw, 0, sixteen, 0, Math.Min(16, raw.Length));
            Bytes(sixteen);
        }
    }

    /// <summary>One parameter of an RPC request, as the client sent it.</summary>
    sealed class RpcParam
    {
        public string Name;
        public bool Output;
        public byte[] TypeInfo;   // the raw TYPE_INFO, echoed back in RETURNVALUE
        public byte Type;
        public object Value;      // DBNull.Value for NULL
    }

    /// <summary>Reads the request bodies that the client sends.</summary>
    sealed class TdsReader
    {
        readonly byte[] d;
        public int Pos;
        static readonly Encoding Gbk = Encoding.GetEncoding(936);

        public TdsReader(byte[] data, int pos = 0) { d = data; Pos = pos; }
        public bool AtEnd => Pos >= d.Length;
        public byte B() => d[Pos++];
        public int U16() { int v = d[Pos] | (d[Pos + 1] << 8); Pos += 2; return v; }
        public int I32() { int v = BitConverter.ToInt32(d, Pos); Pos += 4; return v; }
        public long I64() { long v = BitConverter.ToInt64(d, Pos); Pos += 8; return v; }
        public byte[] Bytes(int n) { var b = new byte[n]; Buffer.BlockCopy(d, Pos, b, 0, n); Pos += n; return b; }
        public string Unicode(int chars) { var s = Encoding.Unicode.GetString(d, Pos, chars * 2); Pos += chars * 2; return s; }

        /// <summary>Skips the ALL_HEADERS block that starts SQL batch and RPC requests.</summary>
        public void SkipAllHeaders()
        {
            if (d.Length - Pos < 4) return;
            int total = BitConverter.ToInt32(d, Pos);
            if (total >= 4 && total <= d.Length - Pos) Pos += total;
        }

        /// <summary>Reads one RPC parameter: name, status, TYPE_INFO and value.</summary>
        public RpcParam Param()
        {
            var p = new RpcParam();
            p.Name = Unicode(B());
            p.Output = (B() & 1) != 0;
            int start = Pos;
            byte t = p.Type = B();
            int maxLen = 0; byte scale = 0;
            switch (t)
            {
                case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24: maxLen = B(); break;
                case 0x6A: case 0x6C: maxLen = B(); B(); scale = B(); break;
                case 0x28: break;
                case 0x29: case 0x2A: case 0x2B: scale = B(); break;
                // The five collation bytes are skipped: varchar values are always decoded as code
                // page 936, whatever collation the client announced.
                case 0xA7: case 0xAF: case 0xE7: case 0xEF: maxLen = U16(); Pos += 5; break;
                case 0xA5: case 0xAD: maxLen = U16(); break;
                case 0x23: case 0x63: maxLen = I32(); Pos += 5; break;
                case 0x22: maxLen = I32(); break;
                // Types not listed, such as xml, sql_variant or table-valued parameters, which SQL
                // Server accepts, throw here and end the RPC with error 8016.
                default: throw new NotSupportedException("parameter type 0x" + t.ToString("X2") + " is not supported by the stand-in");
            }
            p.TypeInfo = new byte[Pos - start];
            Buffer.BlockCopy(d, start, p.TypeInfo, 0, p.TypeInfo.Length);
            p.Value = ReadValue(t, maxLen, scale);
            return p;
        }

        object ReadValue(byte t, int maxLen, byte scale)
        {
            byte[] raw;
            switch (t)
            {
                case 0xA7: case 0xAF: case 0xE7: case 0xEF: case 0xA5: case 0xAD:
                    if (maxLen == 0xFFFF) raw = Plp();
                    else { int n = U16(); raw = n == 0xFFFF ? null : Bytes(n); }
                    break;
                case 0x23: case 0x63: case 0x22:
                    { int n = I32(); raw = n == -1 ? null : Bytes(n); }
                    break;
                default:
                    { int n = B(); raw = n == 0 ? null : Bytes(n); }
                    break;
            }
            if (raw == null) return DBNull.Value;
            switch (t)
            {
                case 0xA7: case 0xAF: case 0x23: return Gbk.GetString(raw); // varchar travels in the announced code page
                case 0xE7: case 0xEF: case 0x63: return Encoding.Unicode.GetString(raw);
                case 0xA5: case 0xAD: case 0x22: return raw;
                case 0x26:
                    return raw.Length switch { 1 => (object)(int)raw[0], 2 => (int)BitConverter.ToInt16(raw, 0), 4 => BitConverter.ToInt32(raw, 0), _ => BitConverter.ToInt64(raw, 0) };
                case 0x68: return raw[0] != 0;
                case 0x6D: return raw.Length == 4 ? (double)BitConverter.ToSingle(raw, 0) : BitConverter.ToDouble(raw, 0);
                case 0x6E:
                    if (raw.Length == 4) return BitConverter.ToInt32(raw, 0) / 10000m;
                    return (((long)BitConverter.ToInt32(raw, 0) << 32) | BitConverter.ToUInt32(raw, 4)) / 10000m;
                case 0x6F:
                    if (raw.Length == 4)
                        return new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(raw, 0)).AddMinutes(BitConverter.ToUInt16(raw, 2));
                    return new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(raw, 0))
                        .AddTicks((long)Math.Round(BitConverter.ToUInt32(raw, 4) * 100000.0 / 3.0));
                case 0x24: return new Guid(raw).ToString();
                case 0x6A: case 0x6C:
                    {
                        var mag = new BigInteger(raw.AsSpan(1), isUnsigned: true);
                        var m = mag.ToByteArray(isUnsigned: true);
                        var w = new byte[12];
                        // A magnitude wider than 96 bits does not fit a decimal and comes back as
                        // a double, losing digits that SQL Server would keep.
                        if (m.Length > 12) return (raw[0] == 1 ? 1 : -1) * (double)mag / Math.Pow(10, scale);
                        Buffer.BlockCopy(m, 0, w, 0, m.Length);
                        return new decimal(BitConverter.ToInt32(w, 0), BitConverter.ToInt32(w, 4), BitConverter.ToInt32(w, 8), raw[0] == 0, scale);
                    }
                case 0x28: return DateFrom3(raw, 0);
                default: // time, datetime2, datetimeoffset
                    {
                        int tl = scale <= 2 ? 3 : scale <= 4 ? 4 : 5;
                        long units = 0;
                        for (int i = tl - 1; i >= 0; i--) units = (units << 8) | raw[i];
                        long ticks = units * (long)Math.Pow(10, 7 - scale);
                        if (t == 0x29) return new TimeSpan(ticks);
                        var dt = DateFrom3(raw, tl).AddTicks(ticks);
                        // The offset is applied and then dropped, so MariaDB gets a plain DateTime
                        // where SQL Server keeps the datetimeoffset with its offset.
                        if (t == 0x2B) dt = dt.AddMinutes(BitConverter.ToInt16(raw, tl + 3)); // UTC -> local clock time
                        return dt;
                    }
            }
        }

        static DateTime DateFrom3(byte[] r, int at) => new DateTime(1, 1, 1).AddDays(r[at] | (r[at + 1] << 8) | (r[at + 2] << 16));

        byte[] Plp()
        {
            long total = I64();
            if (total == -1) return null;
            var ms = new MemoryStream();
            while (true)
            {
                int n = I32();
                if (n == 0) break;
                ms.Write(d, Pos, n); Pos += n;
            }
            return ms.ToArray();
        }
    }
}
