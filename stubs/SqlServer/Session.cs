// Stand-in for Microsoft SQL Server, used because SQL Server cannot be had here.
// This file: one client connection - login, SQL batches, RPC calls - handed on to MariaDB.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using MySqlConnector;

namespace SqlServerStandIn
{
    sealed class Session
    {
        readonly TcpClient client;
        readonly string connStr;
        TdsStream tds;
        MySqlConnection db;
        static readonly bool Verbose = Environment.GetEnvironmentVariable("SQLSTANDIN_LOG") == "1";

        // procedure name (lower case) -> its real name and parameters in declared order
        static readonly ConcurrentDictionary<string, Proc> Procs = new ConcurrentDictionary<string, Proc>();
        sealed class Proc { public string Name; public List<(string Name, string Mode)> Params = new List<(string, string)>(); }

        public Session(TcpClient c, string mariaDb) { client = c; connStr = mariaDb; }

        public void Run()
        {
            try
            {
                using (client)
                {
                    tds = new TdsStream(client.GetStream());
                    while (true)
                    {
                        byte[] msg = tds.Read(out byte type, out byte status);
                        if (msg == null) break;
                        var w = new TdsWriter();
                        // Only the reset acknowledgement is sent: the MariaDB connection keeps its
                        // session state, such as user variables and temporary tables, unlike SQL
                        // Server, which resets the session when a pooled connection is reused.
                        if ((status & 0x18) != 0 && type != TdsStream.Attention) w.EnvResetAck(); // pooled connection reused
                        switch (type)
                        {
                            case TdsStream.PreLogin: PreLogin(w); break;
                            case TdsStream.Login7: if (!Login(msg, w)) { Send(w); return; } break;
                            case TdsStream.SqlBatch: Batch(msg, w); break;
                            case TdsStream.Rpc: Rpc(msg, w); break;
                            // Requests are answered one at a time, so an attention arrives after
                            // its request was already answered; nothing is cancelled here, unlike
                            // SQL Server, which stops the running request.
                            case TdsStream.Attention: w.Done(TdsWriter.DoneAttn, 0, 0); break;
                            default:
                                w.Message(true, 40000, 16, "request type " + type + " is not supported by the SQL Server stand-in");
                                w.Done(TdsWriter.DoneError, 0, 0);
                                break;
                        }
                        if (w.Buf.Length > 0) Send(w);
                    }
                }
            }
            catch (Exception e) when (e is System.IO.IOException || e is SocketException || e is ObjectDisposedException) { }
            catch (Exception e) { Console.Error.WriteLine("session: " + e); }
            finally { db?.Dispose(); }
        }

        void Send(TdsWriter w) => tds.Write(TdsStream.Reply, w.Buf.GetBuffer(), (int)w.Buf.Length);

        void PreLogin(TdsWriter w)
        {
            // options: VERSION, ENCRYPTION (2 = not supported, so no TLS), INSTOPT, THREADID, MARS
            byte[][] data = { new byte[] { 11, 0, 0x0B, 0xB8, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
            int offset = data.Length * 5 + 1;
            for (int i = 0; i < data.Length; i++)
            {
                w.B((byte)i); w.B((byte)(offset >> 8)); w.B((byte)offset); w.B(0); w.B((byte)data[i].Length);
                offset += data[i].Length;
            }
            w.B(0xFF);
            foreach (var d in data) w.Bytes(d);
        }

        bool Login(byte[] msg, TdsWriter w)
        {
            // Only the packet size and the database are read from LOGIN7: user name and password
            // are ignored and any login succeeds, unlike SQL Server, which checks them; MariaDB is
            // reached with the connection string's credentials.
            int packetSize = BitConverter.ToInt32(msg, 8);
            string Field(int at) { int off = BitConverter.ToUInt16(msg, at), len = BitConverter.ToUInt16(msg, at + 2); return Encoding.Unicode.GetString(msg, off, len * 2); }
            string database = Field(68);
            try
            {
                var b = new MySqlConnectionStringBuilder(connStr);
                if (database.Length > 0) b.Database = database; // Initial Catalog wins over the default
                db = new MySqlConnection(b.ConnectionString);
                db.Open();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("login to database \"" + database + "\": " + e.Message);
                w.Message(true, 4060, 11, "Cannot open database \"" + database + "\" requested by the login: " + e.Message);
                w.Done(TdsWriter.DoneError, 0, 0);
                return false;
            }
            packetSize = Math.Clamp(packetSize == 0 ? 4096 : packetSize, 512, 32767);
            w.EnvChange(1, db.Database, "master");
            w.EnvCollation();
            w.EnvChange(2, "us_english", "");
            w.EnvChange(4, packetSize.ToString(), "4096");
            w.LoginAck();
            w.Done(0, 0, 0);
            Send(w);
            w.Buf.SetLength(0);
            tds.PacketSize = packetSize;
            return true;
        }

        void Batch(byte[] msg, TdsWriter w)
        {
            var r = new TdsReader(msg);
            r.SkipAllHeaders();
            string sql = r.Unicode((msg.Length - r.Pos) / 2);
            var (affected, error) = Execute(sql, null, w, 0xFD);
            ushort status = (ushort)((error ? TdsWriter.DoneError : 0) | (affected >= 0 ? TdsWriter.DoneCount : 0));
            w.Done(status, affected >= 0 ? TdsWriter.CmdInsert : TdsWriter.CmdSelect, Math.Max(affected, 0));
        }

        void Rpc(byte[] msg, TdsWriter w)
        {
            var r = new TdsReader(msg);
            r.SkipAllHeaders();
            int nameLen = r.U16();
            // Of the procedures given by id, only id 10 (sp_executesql) runs; any other id, such
            // as that of sp_prepare or sp_execute, becomes "?" and fails as an unknown procedure.
            string name = nameLen == 0xFFFF ? (r.U16() == 10 ? "sp_executesql" : "?") : r.Unicode(nameLen);
            r.U16(); // option flags
            var ps = new List<RpcParam>();
            bool error = false;
            try
            {
                // Parsing stops at a batch separator (0x80 or 0xFF), so only the first RPC of a
                // batched request runs, where SQL Server runs each one.
                while (!r.AtEnd) { if (msg[r.Pos] == 0x80 || msg[r.Pos] == 0xFF) break; ps.Add(r.Param()); }
            }
            catch (NotSupportedException e) { w.Message(true, 8016, 16, e.Message); error = true; }

            name = name.Replace("[", "").Replace("]", "");
            if (name.StartsWith("dbo.", StringComparison.OrdinalIgnoreCase)) name = name.Substring(4);
            int returnStatus = 0;
            var outputs = new List<(int Ordinal, RpcParam P, object Value)>();
            if (error) { }
            else if (name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                string stmt = ps.Count > 0 ? ps[0].Value as string ?? "" : "";
                var rest = ps.Skip(1).ToList();
                if (rest.Count > 0 && (rest[0].Name == "" || rest[0].Name.Equals("@params", StringComparison.OrdinalIgnoreCase))) rest.RemoveAt(0);
                var (affected, err) = Execute(stmt, rest.Select(p => new MySqlParameter(p.Name, p.Value)).ToList(), w, 0xFF);
                error = err;
                if (affected >= 0) w.Done(0xFF, TdsWriter.DoneMore | TdsWriter.DoneCount, TdsWriter.CmdInsert, affected);
                // Output parameters of sp_executesql go back with the values the client sent, not
                // with values the statement assigned, unlike SQL Server.
                for (int i = 0; i < ps.Count; i++) if (ps[i].Output) outputs.Add((i, ps[i], ps[i].Value));
            }
            else error = !CallProcedure(name, ps, w, outputs, out returnStatus);

            w.B(0x79); w.I32(returnStatus); // RETURNSTATUS: read into the "ReturnValue" parameter
            foreach (var (ordinal, p, value) in outputs) ReturnValue(w, ordinal, p, value);
            w.Done(0xFE, (ushort)(error ? TdsWriter.DoneError : 0), 0, 0);
        }

        /// <summary>CALL name(...) with the client's named parameters put in the procedure's order.</summary>
        bool CallProcedure(string name, List<RpcParam> ps, TdsWriter w, List<(int, RpcParam, object)> outputs, out int returnStatus)
        {
            returnStatus = 0;
            Proc proc;
            try { proc = FindProc(name); }
            catch (MySqlException e) { w.Message(true, e.Number, 16, e.Message, name); return false; }
            if (proc == null) { w.Message(true, 2812, 16, "Could not find stored procedure '" + name + "'.", name); return false; }

            var args = new List<string>();
            var sets = new List<string> { "@ReturnValue = 0" };
            var parms = new List<MySqlParameter>();
            var outVars = new List<(int Ordinal, RpcParam P, string Var)>();
            for (int i = 0; i < proc.Params.Count; i++)
            {
                var (pname, mode) = proc.Params[i];
                // Names match without regard to case and with an optional p_ prefix; a client
                // parameter the procedure lacks is dropped silently, and one the client leaves out
                // becomes NULL, where SQL Server raises an error or uses the declared default.
                int ord = ps.FindIndex(p => Same(p.Name.TrimStart('@'), pname));
                var given = ord >= 0 ? ps[ord] : null;
                if (given != null) parms.Add(new MySqlParameter("@p" + i, given.Value));
                if (mode == "IN") { args.Add(given != null ? "@p" + i : "NULL"); continue; }
                string v = "@__out" + i;
                sets.Add(v + " = " + (given != null ? "@p" + i : "NULL"));
                args.Add(v);
                if (given != null && given.Output) outVars.Add((ord, given, v));
            }
            string sql = "SET " + string.Join(", ", sets) + "; CALL `" + proc.Name + "`(" + string.Join(", ", args) + ")";
            var (affected, error) = Execute(sql, parms, w, 0xFF, translate: false);
            if (error) return false;
            if (affected >= 0) w.Done(0xFF, TdsWriter.DoneMore | TdsWriter.DoneCount, 0xC5, affected);
            try
            {
                using var cmd = new MySqlCommand("SELECT @ReturnValue" + string.Concat(outVars.Select(o => ", " + o.Var)), db);
                using var rd = cmd.ExecuteReader();
                rd.Read();
                returnStatus = rd.IsDBNull(0) ? 0 : Convert.ToInt32(rd.GetValue(0), CultureInfo.InvariantCulture);
                for (int i = 0; i < outVars.Count; i++) outputs.Add((outVars[i].Ordinal, outVars[i].P, rd.GetValue(i + 1)));
                return true;
            }
            catch (Exception e) { w.Message(true, 50000, 16, "reading @ReturnValue and OUT parameters: " + e.Message, name); return false; }
        }

        // A procedure parameter matches the client's @Name as "Name" or "p_Name".
        static bool Same(string client, string proc) =>
            proc.Equals(client, StringComparison.OrdinalIgnoreCase) || proc.Equals("p_" + client, StringComparison.OrdinalIgnoreCase);

        Proc FindProc(string name)
        {
            // Entries live for the whole process and are shared by every session, so a procedure
            // changed after its first call keeps its cached parameter list.
            string key = db.Database.ToLowerInvariant() + "." + name.ToLowerInvariant();
            if (Procs.TryGetValue(key, out var cached)) return cached;
            var proc = new Proc();
            using (var cmd = new MySqlCommand("SELECT ROUTINE_NAME FROM information_schema.ROUTINES WHERE ROUTINE_SCHEMA = DATABASE() AND ROUTINE_TYPE = 'PROCEDURE' AND ROUTINE_NAME = @n", db))
            {
                cmd.Parameters.AddWithValue("@n", name);
                proc.Name = cmd.ExecuteScalar() as string;
                if (proc.Name == null) return null;
            }
            using (var cmd = new MySqlCommand("SELECT PARAMETER_NAME, PARAMETER_MODE FROM information_schema.PARAMETERS WHERE SPECIFIC_SCHEMA = DATABASE() AND SPECIFIC_NAME = @n AND ROUTINE_TYPE = 'PROCEDURE' AND ORDINAL_POSITION > 0 ORDER BY ORDINAL_POSITION", db))
            {
                cmd.Parameters.AddWithValue("@n", proc.Name);
                using var rd = cmd.ExecuteReader();
                while (rd.Read()) proc.Params.Add((rd.GetString(0), rd.GetString(1).ToUpperInvariant()));
            }
            return Procs[key] = proc;
        }

        /// <summary>Runs SQL on MariaDB and writes its result sets; returns rows affected (-1 if none) and whether it failed.</summary>
        (int Affected, bool Error) Execute(string tsql, List<MySqlParameter> parms, TdsWriter w, byte doneToken, bool translate = true)
        {
            string sql = translate ? Translator.Translate(tsql) : tsql;
            if (Verbose) Console.Error.WriteLine("sql: " + sql.Replace("\n", " ") + (parms == null ? "" : " | " + string.Join(", ", parms.Select(p => p.ParameterName + "=" + Show(p.Value)))));
            long mark = w.Buf.Length;
            try
            {
                if (db.State != System.Data.ConnectionState.Open) { db.Close(); db.Open(); } // MariaDB restarted or dropped us
                using var cmd = new MySqlCommand(sql, db) { CommandTimeout = 0 };
                if (parms != null) foreach (var p in parms) cmd.Parameters.Add(p);
                using var rd = cmd.ExecuteReader();
                do
                {
                    if (rd.FieldCount == 0) continue;
                    SendResultSet(rd, w, doneToken);
                    mark = w.Buf.Length;
                } while (rd.NextResult());
                rd.Close();
                return (rd.RecordsAffected, false);
            }
            catch (Exception e)
            {
                w.Buf.SetLength(mark); // drop a result set that was cut short
                // Error numbers are MariaDB's (50000 for other exceptions) with class 16, so a
                // client testing SQL Server numbers, such as 2627 for a duplicate key, does not
                // see them.
                int number = e is MySqlException me ? me.Number : 50000;
                Console.Error.WriteLine("error " + number + ": " + e.Message + "\n  in: " + sql);
                w.Message(true, number, 16, e.Message);
                return (-1, true);
            }
        }

        static string Show(object v) => v is byte[] b ? "byte[" + b.Length + "]" : v is string s && s.Length > 80 ? s.Substring(0, 80) + "..." : Convert.ToString(v);

        /// <summary>COLMETADATA, ROWs and a DONE for one result set. Rows are read first, so that integer
        /// and decimal columns can go out as int when every value fits (the code casts with (int)).</summary>
        static void SendResultSet(MySqlDataReader rd, TdsWriter w, byte doneToken)
        {
            int n = rd.FieldCount;
            var schema = rd.GetColumnSchema();
            var rows = new List<object[]>();
            while (rd.Read()) { var v = new object[n]; rd.GetValues(v); rows.Add(v); }
            var names = new string[n];
            var types = new Col[n];
            var scales = new byte[n];
            for (int i = 0; i < n; i++)
            {
                names[i] = rd.GetName(i);
                Type t = rd.GetFieldType(i);
                var values = rows.Select(r => r[i]).Where(v => !(v is DBNull)).ToList();
                // Types follow the fetched values, so one query can return int on one call and
                // bigint on the next, and an empty set gives int for every integer column; SQL
                // Server reports declared column types.
                if (t == typeof(bool) || (t == typeof(ulong) && rd.GetDataTypeName(i) == "BIT" && schema[i].ColumnSize == 1)) types[i] = Col.Bit;
                else if (t == typeof(sbyte) || t == typeof(byte) || t == typeof(short) || t == typeof(ushort) || t == typeof(int) || t == typeof(uint) || t == typeof(long) || t == typeof(ulong))
                    types[i] = values.All(v => FitsInt(Convert.ToDecimal(v))) ? Col.Int : values.All(v => (decimal)Convert.ToDecimal(v) <= long.MaxValue) ? Col.BigInt : Col.Decimal;
                else if (t == typeof(decimal))
                {
                    scales[i] = (byte)Math.Min(schema[i].NumericScale ?? 0, 38);
                    types[i] = scales[i] == 0 && values.All(v => FitsInt((decimal)v)) ? Col.Int : Col.Decimal;
                }
                else if (t == typeof(double)) types[i] = Col.Float;
                else if (t == typeof(float)) types[i] = Col.Real;
                else if (t == typeof(DateTime)) types[i] = Col.DateTime;
                else if (t == typeof(Guid)) types[i] = Col.Guid;
                else if (t == typeof(byte[])) types[i] = values.All(v => ((byte[])v).Length <= 8000) ? Col.VarBinary : Col.VarBinaryMax;
                else types[i] = values.All(v => Convert.ToString(v, CultureInfo.InvariantCulture).Length <= 4000) ? Col.NVarChar : Col.NVarCharMax;
            }
            w.ColMetadata(names, types, scales);
            foreach (var row in rows)
            {
                w.B(0xD1);
                for (int i = 0; i < n; i++) w.Value(types[i], scales[i], Cast(types[i], row[i]));
            }
            w.Done(doneToken, TdsWriter.DoneMore | TdsWriter.DoneCount, TdsWriter.CmdSelect, rows.Count);
        }

        static bool FitsInt(decimal v) => v >= int.MinValue && v <= int.MaxValue && v == decimal.Truncate(v);

        /// <summary>Brings a MariaDB value to the .NET type that the TDS type carries.</summary>
        static object Cast(Col c, object v)
        {
            if (v == null || v is DBNull) return DBNull.Value;
            var inv = CultureInfo.InvariantCulture;
            if (v is byte[] raw && c != Col.VarBinary && c != Col.VarBinaryMax) v = Encoding.UTF8.GetString(raw);
            switch (c)
            {
                case Col.NVarChar: case Col.NVarCharMax:
                    return v is DateTime d ? d.ToString("yyyy-MM-dd HH:mm:ss", inv) : Convert.ToString(v, inv);
                case Col.DateTime:
                    var dt = v is string s ? DateTime.Parse(s, inv) : Convert.ToDateTime(v, inv);
                    return dt.Year < 1753 ? (object)DBNull.Value : dt;
                case Col.Bit: return v is string b ? b != "0" && b.Length > 0 && !b.Equals("false", StringComparison.OrdinalIgnoreCase) : Convert.ToBoolean(v, inv);
                case Col.Guid: return v is Guid ? v : Guid.Parse(Convert.ToString(v, inv));
                case Col.VarBinary: case Col.VarBinaryMax: return v is byte[] ? v : Encoding.UTF8.GetBytes(Convert.ToString(v, inv));
                case Col.Float: case Col.Real: return Convert.ToDouble(v, inv);
                default: return Convert.ToDecimal(v, inv); // Int, BigInt, TinyInt, SmallInt, Decimal: written via Convert
            }
        }

        /// <summary>RETURNVALUE for an output parameter, in the type the client declared for it.</summary>
        static void ReturnValue(TdsWriter w, int ordinal, RpcParam p, object value)
        {
            byte[] ti = p.TypeInfo;
            Col c; byte scale = 0;
            switch (ti[0])
            {
                case 0x26: c = ti[1] == 8 ? Col.BigInt : ti[1] == 4 ? Col.Int : ti[1] == 2 ? Col.SmallInt : Col.TinyInt; break;
                case 0x68: c = Col.Bit; break;
                case 0x6D: c = ti[1] == 4 ? Col.Real : Col.Float; break;
                // Money comes back as decimal with scale 4, the date and time types below as
                // datetime and character types as nvarchar(max), not in the declared type as SQL
                // Server returns them.
                case 0x6E: c = Col.Decimal; scale = 4; break;
                case 0x6A: case 0x6C: c = Col.Decimal; scale = ti[3]; break;
                case 0x24: c = Col.Guid; break;
                case 0x6F: case 0x28: case 0x29: case 0x2A: case 0x2B: c = Col.DateTime; break;
                case 0xA5: case 0xAD: case 0x22: c = Col.VarBinaryMax; break;
                default: c = Col.NVarCharMax; break;
            }
            w.B(0xAC); w.U16(ordinal); w.BVarChar(p.Name); w.B(1); w.I32(0); w.U16(1);
            w.TypeInfo(c, scale);
            object v;
            try { v = Cast(c, value); } catch (Exception) { v = DBNull.Value; }
            w.Value(c, scale, v);
        }
    }
}
