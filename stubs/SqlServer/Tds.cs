// Stand-in for Microsoft SQL Server: the TDS 7.4 protocol side (pre-login without encryption, login, SQL batches,
// RPC calls, transaction-manager requests, bulk load) that System.Data.SqlClient speaks. The SQL work is in Engine.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace StandIn.SqlServer
{
    /// <summary>Column types the stand-in sends and reads.</summary>
    enum SqlKind { Int, BigInt, SmallInt, TinyInt, Bit, Decimal, Float, DateTime, NVarChar, VarBinary }

    class Column
    {
        public string Name = "";
        public SqlKind Kind = SqlKind.NVarChar;
        public int Length = 4000;          // characters (NVarChar) or bytes (VarBinary); -1 = max
        public byte Precision = 18, Scale = 0;
        public bool Identity;
        public bool Untyped;               // only NULLs and no declared type
    }

    /// <summary>What a batch sends back to the client.</summary>
    interface IOutput
    {
        void Table(List<Column> cols, List<object[]> rows);
        void Done(ushort curCmd, long count, bool inProc);
        void TranChange(int type);   // 8 begin, 9 commit, 10 rollback
        void ReturnValue(string name, object value, Column type);
        void DatabaseChange(string newDb, string oldDb);
        void ReturnStatus(int value);
    }

    class TdsConnection : IOutput
    {
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // Latin1_General_CI_AS
        readonly TcpClient client;
        readonly NetworkStream net;
        readonly Session session;
        MemoryStream outBuf = new MemoryStream();
        BinaryWriter w;
        int packetSize = 4096;
        long tranId;

        public TdsConnection(TcpClient client, string dataDir)
        {
            this.client = client;
            net = client.GetStream();
            session = new Session(dataDir, this);
            w = new BinaryWriter(outBuf, Encoding.Unicode);
        }

        public void Run()
        {
            try
            {
                while (true)
                {
                    byte type;
                    byte[] msg = ReadMessage(out type);
                    if (msg == null) break;
                    outBuf.SetLength(0);
                    switch (type)
                    {
                        case 0x12: PreLogin(); Send(0x04); break;
                        case 0x10: Login(msg); Send(0x04); break;
                        case 0x01: Batch(msg); Send(0x04); break;
                        case 0x03: Rpc(msg); Send(0x04); break;
                        case 0x0E: TransactionRequest(msg); Send(0x04); break;
                        case 0x07: BulkLoad(msg); Send(0x04); break;
                        // An attention is answered at once with a DONE carrying the attention
                        // flag, but every earlier request has already run to completion before
                        // this message is read, so nothing is cancelled, unlike SQL Server, which
                        // stops the running batch.
                        case 0x06: DoneToken(0xFD, 0x20, 0, 0); Send(0x04); break;
                        default: throw new InvalidDataException("TDS message " + type);
                    }
                }
            }
            catch (IOException) { }
            catch (Exception e) { Console.Error.WriteLine(e); }
            finally { session.Close(); client.Close(); }
        }

        #region Packets

        byte[] ReadMessage(out byte type)
        {
            var msg = new MemoryStream();
            var head = new byte[8];
            type = 0;
            while (true)
            {
                if (!ReadFull(head, 8)) return null;
                type = head[0];
                int len = (head[2] << 8) | head[3];
                if ((head[1] & 0x08) != 0 && msg.Length == 0) session.Reset();   // pooled connection taken again
                var body = new byte[len - 8];
                if (!ReadFull(body, body.Length)) return null;
                msg.Write(body, 0, body.Length);
                if ((head[1] & 1) != 0) return msg.ToArray();
            }
        }

        bool ReadFull(byte[] buf, int n)
        {
            int got = 0;
            while (got < n)
            {
                int r = net.Read(buf, got, n - got);
                if (r <= 0) return false;
                got += r;
            }
            return true;
        }

        void Send(byte type)
        {
            w.Flush();
            byte[] data = outBuf.ToArray();
            int max = packetSize - 8, pos = 0, id = 1;
            do
            {
                int n = Math.Min(max, data.Length - pos);
                var head = new byte[] { type, (byte)(pos + n >= data.Length ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, (byte)id++, 0 };
                net.Write(head, 0, 8);
                net.Write(data, pos, n);
                pos += n;
            } while (pos < data.Length);
            net.Flush();
        }

        #endregion

        #region Login

        void PreLogin()
        {
            // VERSION, ENCRYPTION (not supported), INSTOPT, THREADID, MARS, terminator
            byte[][] opts = { new byte[] { 12, 0, 0, 0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[] { 0, 0, 0, 0 }, new byte[] { 0 } };
            int offset = opts.Length * 5 + 1;
            for (int i = 0; i < opts.Length; i++)
            {
                w.Write((byte)i); WriteBE16(offset); WriteBE16(opts[i].Length);
                offset += opts[i].Length;
            }
            w.Write((byte)0xFF);
            foreach (var o in opts) w.Write(o);
        }

        void Login(byte[] msg)
        {
            // The login record's user name and password are never read, so every login succeeds,
            // whereas SQL Server checks the credentials and refuses a login that does not match.
            int requested = BitConverter.ToInt32(msg, 8);
            if (requested >= 512 && requested <= 32767) packetSize = requested;
            int dbOff = BitConverter.ToUInt16(msg, 68), dbLen = BitConverter.ToUInt16(msg, 70);
            string db = Encoding.Unicode.GetString(msg, dbOff, dbLen * 2);
            if (db == "") db = "master";
            session.Use(db);

            EnvChange(1, db, "master");
            var env = new MemoryStream();
            env.WriteByte(7); env.WriteByte(5); env.Write(Collation, 0, 5); env.WriteByte(0);
            w.Write((byte)0xE3); w.Write((ushort)env.Length); w.Write(env.ToArray());
            EnvChange(4, packetSize.ToString(), "4096");

            string prog = "Microsoft SQL Server";
            w.Write((byte)0xAD); w.Write((ushort)(1 + 4 + 1 + prog.Length * 2 + 4));
            // The acknowledgement always names TDS 7.4, whatever version the client asked for,
            // whereas SQL Server answers with the version both sides can speak.
            w.Write((byte)1); w.Write((byte)0x74); w.Write((byte)0); w.Write((byte)0); w.Write((byte)4);
            WriteBVarChar(prog);
            w.Write(new byte[] { 12, 0, 0, 0 });
            DoneToken(0xFD, 0, 0, 0);
        }

        public void EnvChange(byte type, string newValue, string oldValue)
        {
            w.Write((byte)0xE3); w.Write((ushort)(1 + 1 + newValue.Length * 2 + 1 + oldValue.Length * 2));
            w.Write(type); WriteBVarChar(newValue); WriteBVarChar(oldValue);
        }

        #endregion

        #region Requests

        static int SkipAllHeaders(byte[] msg) => BitConverter.ToInt32(msg, 0);

        void Batch(byte[] msg)
        {
            int start = SkipAllHeaders(msg);
            string sql = Encoding.Unicode.GetString(msg, start, msg.Length - start);
            Guard(() => session.ExecuteBatch(sql), false);
        }

        void Rpc(byte[] msg)
        {
            var r = new BinaryReader(new MemoryStream(msg), Encoding.Unicode);
            r.BaseStream.Position = SkipAllHeaders(msg);
            int nameLen = r.ReadUInt16();
            string proc;
            if (nameLen == 0xFFFF)
            {
                int id = r.ReadUInt16();
                proc = id == 10 ? "sp_executesql" : id == 12 ? "sp_prepexec" : "proc" + id;
            }
            else proc = new string(r.ReadChars(nameLen));
            r.ReadUInt16(); // option flags
            var pars = new List<RpcParam>();
            while (r.BaseStream.Position < r.BaseStream.Length)
            {
                var p = new RpcParam();
                p.Name = new string(r.ReadChars(r.ReadByte()));
                p.Output = (r.ReadByte() & 1) != 0;
                var col = ReadTypeInfo(r);
                p.Type = col;
                p.Value = ReadValue(r, col);
                pars.Add(p);
            }
            Guard(() => session.ExecuteRpc(proc, pars), true);
        }


        void TransactionRequest(byte[] msg)
        {
            int pos = SkipAllHeaders(msg);
            int req = BitConverter.ToUInt16(msg, pos);
            Guard(() =>
            {
                // Only begin, commit and rollback change any state; a save-point request and every
                // other request code just get a plain DONE with no effect, whereas SQL Server
                // creates the save point.
                if (req == 5) session.BeginTran();            // TM_BEGIN_XACT
                else if (req == 7) session.CommitTran(true);  // TM_COMMIT_XACT
                else if (req == 8) session.RollbackTran();    // TM_ROLLBACK_XACT
                else if (req == 9) { /* save point */ }
            }, false);
        }

        void BulkLoad(byte[] msg)
        {
            var r = new BinaryReader(new MemoryStream(msg), Encoding.Unicode);
            var cols = new List<Column>();
            var rows = new List<object[]>();
            while (r.BaseStream.Position < r.BaseStream.Length)
            {
                byte token = r.ReadByte();
                if (token == 0x81)
                {
                    int n = r.ReadUInt16();
                    for (int i = 0; i < n; i++)
                    {
                        r.ReadUInt32(); r.ReadUInt16();
                        var c = ReadTypeInfo(r);
                        c.Name = new string(r.ReadChars(r.ReadByte()));
                        cols.Add(c);
                    }
                }
                else if (token == 0xD1)
                {
                    var row = new object[cols.Count];
                    for (int i = 0; i < cols.Count; i++) row[i] = ReadValue(r, cols[i]);
                    rows.Add(row);
                }
                else break; // DONE
            }
            Guard(() => session.BulkInsert(cols, rows), false);
        }

        /// <summary>Runs a request; an exception becomes an ERROR token and the final DONE carries the error flag.</summary>
        void Guard(Action run, bool rpc)
        {
            try
            {
                run();
                DoneToken((byte)(rpc ? 0xFE : 0xFD), 0, 0, 0);
            }
            catch (Exception e)
            {
                string text = e is TSqlException ? e.Message : e.Message.Replace("SQLite error" + Environment.NewLine, "").Replace("\r", "").Replace("\n", " ");
                Console.Error.WriteLine("error: " + text);
                if (session.FailedSql != null) Console.Error.WriteLine("  in: " + session.FailedSql);
                ErrorToken(e is TSqlException te ? te.Number : 50000, text);
                DoneToken((byte)(rpc ? 0xFE : 0xFD), 0x02, 0, 0);
            }
        }

        #endregion

        #region Output tokens

        public void Table(List<Column> cols, List<object[]> rows)
        {
            w.Write((byte)0x81); w.Write((ushort)cols.Count);
            foreach (var c in cols)
            {
                w.Write(0u); w.Write((ushort)(c.Identity ? 0x11 : 0x09));
                WriteTypeInfo(c);
                WriteBVarChar(c.Name);
            }
            foreach (var row in rows)
            {
                w.Write((byte)0xD1);
                for (int i = 0; i < cols.Count; i++) WriteValue(cols[i], row[i]);
            }
        }

        public void Done(ushort curCmd, long count, bool inProc)
        {
            DoneToken((byte)(inProc ? 0xFF : 0xFD), (ushort)(count >= 0 ? 0x11 : 0x01), curCmd, Math.Max(count, 0));
        }

        public void TranChange(int type)
        {
            w.Write((byte)0xE3);
            w.Write((ushort)(1 + 9 + 1));
            w.Write((byte)type);
            if (type == 8) { tranId++; w.Write((byte)8); w.Write(tranId); w.Write((byte)0); }
            else { w.Write((byte)0); w.Write((byte)8); w.Write(tranId); }
        }

        public void DatabaseChange(string newDb, string oldDb) => EnvChange(1, newDb, oldDb);

        public void ReturnStatus(int value) { w.Write((byte)0x79); w.Write(value); }

        public void ReturnValue(string name, object value, Column c)
        {
            w.Write((byte)0xAC); w.Write((ushort)0);
            WriteBVarChar(name.StartsWith("@") ? name : "@" + name);
            w.Write((byte)1); w.Write(0u); w.Write((ushort)0x09);
            WriteTypeInfo(c);
            WriteValue(c, value);
        }

        void DoneToken(byte token, ushort status, ushort curCmd, long count)
        {
            w.Write(token); w.Write(status); w.Write(curCmd); w.Write(count);
        }

        void ErrorToken(int number, string text)
        {
            // The server name in every error is fixed to the loopback address, not the instance
            // name SQL Server reports.
            string server = "127.0.0.1";
            w.Write((byte)0xAA);
            w.Write((ushort)(4 + 1 + 1 + 2 + text.Length * 2 + 1 + server.Length * 2 + 1 + 4));
            // The state is always 1 and the class always 16, whatever the error, whereas SQL
            // Server sets both according to the error raised.
            w.Write(number); w.Write((byte)1); w.Write((byte)16);
            w.Write((ushort)text.Length); w.Write(Encoding.Unicode.GetBytes(text));
            // The procedure name is always empty and the line number always 1, whereas SQL Server
            // reports the procedure and the batch line where the error arose.
            WriteBVarChar(server); WriteBVarChar(""); w.Write(1);
        }

        void WriteBVarChar(string s) { w.Write((byte)s.Length); w.Write(Encoding.Unicode.GetBytes(s)); }
        void WriteBE16(int v) { w.Write((byte)(v >> 8)); w.Write((byte)v); }

        static int DecimalLength(byte precision) => precision <= 9 ? 5 : precision <= 19 ? 9 : precision <= 28 ? 13 : 17;

        void WriteTypeInfo(Column c)
        {
            switch (c.Kind)
            {
                case SqlKind.Int: w.Write((byte)0x26); w.Write((byte)4); break;
                case SqlKind.BigInt: w.Write((byte)0x26); w.Write((byte)8); break;
                case SqlKind.SmallInt: w.Write((byte)0x26); w.Write((byte)2); break;
                case SqlKind.TinyInt: w.Write((byte)0x26); w.Write((byte)1); break;
                case SqlKind.Bit: w.Write((byte)0x68); w.Write((byte)1); break;
                case SqlKind.Float: w.Write((byte)0x6D); w.Write((byte)8); break;
                case SqlKind.DateTime: w.Write((byte)0x6F); w.Write((byte)8); break;
                case SqlKind.Decimal: w.Write((byte)0x6A); w.Write((byte)DecimalLength(c.Precision)); w.Write(c.Precision); w.Write(c.Scale); break;
                case SqlKind.NVarChar:
                    w.Write((byte)0xE7); w.Write((ushort)(c.Length < 0 || c.Length > 4000 ? 0xFFFF : c.Length * 2)); w.Write(Collation); break;
                case SqlKind.VarBinary:
                    w.Write((byte)0xA5); w.Write((ushort)(c.Length < 0 || c.Length > 8000 ? 0xFFFF : c.Length)); break;
            }
        }

        void WriteValue(Column c, object v)
        {
            bool isNull = v == null || v is DBNull;
            switch (c.Kind)
            {
                case SqlKind.Int: case SqlKind.BigInt: case SqlKind.SmallInt: case SqlKind.TinyInt:
                    if (isNull) { w.Write((byte)0); break; }
                    long l = Convert.ToInt64(v);
                    if (c.Kind == SqlKind.BigInt) { w.Write((byte)8); w.Write(l); }
                    else if (c.Kind == SqlKind.Int) { w.Write((byte)4); w.Write((int)l); }
                    else if (c.Kind == SqlKind.SmallInt) { w.Write((byte)2); w.Write((short)l); }
                    else { w.Write((byte)1); w.Write((byte)l); }
                    break;
                case SqlKind.Bit:
                    if (isNull) w.Write((byte)0); else { w.Write((byte)1); w.Write((byte)(Convert.ToBoolean(v) ? 1 : 0)); }
                    break;
                case SqlKind.Float:
                    if (isNull) w.Write((byte)0); else { w.Write((byte)8); w.Write(Convert.ToDouble(v)); }
                    break;
                case SqlKind.DateTime:
                    if (isNull) { w.Write((byte)0); break; }
                    DateTime d = (DateTime)v;
                    w.Write((byte)8);
                    w.Write((int)(d.Date - new DateTime(1900, 1, 1)).TotalDays);
                    w.Write((uint)Math.Round(d.TimeOfDay.Ticks / (TimeSpan.TicksPerMillisecond * 10 / 3.0)));
                    break;
                case SqlKind.Decimal:
                    {
                        int len = DecimalLength(c.Precision);
                        if (isNull) { w.Write((byte)0); break; }
                        decimal m = Convert.ToDecimal(v);
                        var big = new System.Numerics.BigInteger(Math.Round(Math.Abs(m) * Pow10(c.Scale)));
                        byte[] mag = big.ToByteArray();
                        w.Write((byte)len); w.Write((byte)(m < 0 ? 0 : 1));
                        for (int i = 0; i < len - 1; i++) w.Write(i < mag.Length ? mag[i] : (byte)0);
                        break;
                    }
                case SqlKind.NVarChar:
                case SqlKind.VarBinary:
                    {
                        bool plp = c.Kind == SqlKind.NVarChar ? (c.Length < 0 || c.Length > 4000) : (c.Length < 0 || c.Length > 8000);
                        byte[] b = isNull ? null : c.Kind == SqlKind.NVarChar ? Encoding.Unicode.GetBytes(Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture)) : (byte[])v;
                        if (plp)
                        {
                            if (b == null) { w.Write(ulong.MaxValue); break; }
                            w.Write((ulong)b.Length);
                            if (b.Length > 0) { w.Write((uint)b.Length); w.Write(b); }
                            w.Write(0u);
                        }
                        else if (b == null) w.Write((ushort)0xFFFF);
                        else { w.Write((ushort)b.Length); w.Write(b); }
                        break;
                    }
            }
        }

        static decimal Pow10(int n) { decimal p = 1; for (int i = 0; i < n; i++) p *= 10; return p; }

        #endregion

        #region Reading types (RPC parameters, bulk load)

        static Column ReadTypeInfo(BinaryReader r)
        {
            var c = new Column();
            byte t = r.ReadByte();
            c.Precision = t;
            switch (t)
            {
                case 0x26: c.Length = r.ReadByte(); c.Kind = c.Length == 8 ? SqlKind.BigInt : c.Length == 2 ? SqlKind.SmallInt : c.Length == 1 ? SqlKind.TinyInt : SqlKind.Int; break;
                case 0x30: c.Kind = SqlKind.TinyInt; c.Length = 1; break;
                case 0x34: c.Kind = SqlKind.SmallInt; c.Length = 2; break;
                case 0x38: c.Kind = SqlKind.Int; c.Length = 4; break;
                case 0x7F: c.Kind = SqlKind.BigInt; c.Length = 8; break;
                case 0x32: c.Kind = SqlKind.Bit; c.Length = 1; break;
                case 0x68: c.Kind = SqlKind.Bit; c.Length = r.ReadByte(); break;
                case 0x3E: c.Kind = SqlKind.Float; c.Length = 8; break;
                case 0x3B: c.Kind = SqlKind.Float; c.Length = 4; break;
                case 0x6D: c.Kind = SqlKind.Float; c.Length = r.ReadByte(); break;
                case 0x3D: c.Kind = SqlKind.DateTime; c.Length = 8; break;
                case 0x6F: c.Kind = SqlKind.DateTime; c.Length = r.ReadByte(); break;
                case 0x28: c.Kind = SqlKind.DateTime; c.Length = 0x28; break;                       // date
                case 0x2A: c.Kind = SqlKind.DateTime; c.Length = 0x2A; c.Scale = r.ReadByte(); break; // datetime2
                case 0x6E: c.Kind = SqlKind.Decimal; c.Length = -r.ReadByte(); c.Scale = 4; break;   // money
                case 0x6A: case 0x6C: c.Kind = SqlKind.Decimal; c.Length = r.ReadByte(); c.Precision = r.ReadByte(); c.Scale = r.ReadByte(); break;
                case 0xE7: case 0xEF: case 0xA7: case 0xAF:
                    c.Kind = SqlKind.NVarChar; c.Length = r.ReadUInt16(); r.ReadBytes(5);
                    c.Scale = (byte)(t == 0xE7 || t == 0xEF ? 2 : 1);
                    c.Length = c.Length == 0xFFFF ? -1 : c.Length / c.Scale;
                    break;
                case 0xA5: case 0xAD:
                    c.Kind = SqlKind.VarBinary; c.Length = r.ReadUInt16(); if (c.Length == 0xFFFF) c.Length = -1; break;
                case 0x24: c.Kind = SqlKind.NVarChar; c.Length = r.ReadByte(); c.Precision = 0x24; break; // uniqueidentifier
                default: throw new TSqlException("Tipo TDS no soportado por el servidor: 0x" + t.ToString("X2"));
            }
            return c;
        }

        static object ReadValue(BinaryReader r, Column c)
        {
            switch (c.Kind)
            {
                case SqlKind.Int: case SqlKind.BigInt: case SqlKind.SmallInt: case SqlKind.TinyInt: case SqlKind.Bit: case SqlKind.Float:
                    {
                        bool fixedLen = c.Precision == 0x30 || c.Precision == 0x34 || c.Precision == 0x38 || c.Precision == 0x7F || c.Precision == 0x32 || c.Precision == 0x3E || c.Precision == 0x3B;
                        int len = fixedLen ? c.Length : r.ReadByte();
                        if (len == 0) return DBNull.Value;
                        if (c.Kind == SqlKind.Float) return len == 4 ? (double)r.ReadSingle() : r.ReadDouble();
                        if (c.Kind == SqlKind.Bit) return r.ReadByte() != 0;
                        return len == 8 ? r.ReadInt64() : len == 4 ? r.ReadInt32() : len == 2 ? r.ReadInt16() : (long)r.ReadByte();
                    }
                case SqlKind.DateTime:
                    {
                        if (c.Length == 0x28 || c.Length == 0x2A)
                        {
                            int n = r.ReadByte();
                            if (n == 0) return DBNull.Value;
                            byte[] b = r.ReadBytes(n);
                            long ticks = 0;
                            int timeLen = n - 3;
                            if (c.Length == 0x2A)
                            {
                                long units = 0;
                                for (int i = timeLen - 1; i >= 0; i--) units = (units << 8) | b[i];
                                ticks = units * (long)Math.Pow(10, 7 - c.Scale);
                            }
                            int days = b[timeLen] | (b[timeLen + 1] << 8) | (b[timeLen + 2] << 16);
                            return new DateTime(1, 1, 1).AddDays(days).AddTicks(ticks);
                        }
                        int len = c.Precision == 0x3D ? 8 : r.ReadByte();
                        if (len == 0) return DBNull.Value;
                        if (len == 4) { int dd = r.ReadUInt16(); int mm = r.ReadUInt16(); return new DateTime(1900, 1, 1).AddDays(dd).AddMinutes(mm); }
                        int day = r.ReadInt32(); uint t300 = r.ReadUInt32();
                        return new DateTime(1900, 1, 1).AddDays(day).AddMilliseconds(Math.Round(t300 * 10 / 3.0));
                    }
                case SqlKind.Decimal:
                    {
                        int len = r.ReadByte();
                        if (len == 0) return DBNull.Value;
                        if (c.Length < 0) // money
                        {
                            long money = len == 4 ? r.ReadInt32() : ((long)r.ReadInt32() << 32) | r.ReadUInt32();
                            return money / 10000m;
                        }
                        bool positive = r.ReadByte() == 1;
                        byte[] mag = r.ReadBytes(len - 1);
                        var big = new System.Numerics.BigInteger(Concat(mag, new byte[] { 0 }));
                        decimal d = (decimal)big / Pow10(c.Scale);
                        return positive ? d : -d;
                    }
                case SqlKind.NVarChar:
                case SqlKind.VarBinary:
                    {
                        byte[] b;
                        if (c.Precision == 0x24)
                        {
                            int n = r.ReadByte();
                            return n == 0 ? (object)DBNull.Value : new Guid(r.ReadBytes(n)).ToString().ToUpperInvariant();
                        }
                        if (c.Length < 0)
                        {
                            ulong total = r.ReadUInt64();
                            if (total == ulong.MaxValue) return DBNull.Value;
                            var ms = new MemoryStream();
                            for (uint chunk = r.ReadUInt32(); chunk != 0; chunk = r.ReadUInt32()) ms.Write(r.ReadBytes((int)chunk), 0, (int)chunk);
                            b = ms.ToArray();
                        }
                        else
                        {
                            int n = r.ReadUInt16();
                            if (n == 0xFFFF) return DBNull.Value;
                            b = r.ReadBytes(n);
                        }
                        if (c.Kind == SqlKind.VarBinary) return b;
                        return c.Scale == 1 ? Encoding.GetEncoding(1252).GetString(b) : Encoding.Unicode.GetString(b);
                    }
            }
            return DBNull.Value;
        }

        static byte[] Concat(byte[] a, byte[] b) { var r = new byte[a.Length + b.Length]; a.CopyTo(r, 0); b.CopyTo(r, a.Length); return r; }

        #endregion
    }

    class RpcParam
    {
        public string Name;
        public bool Output;
        public Column Type;
        public object Value;
    }

    /// <summary>An error that reaches the client as a SqlException with this message.</summary>
    class TSqlException : Exception
    {
        public int Number;
        public TSqlException(string message, int number = 50000) : base(message) { Number = number; }
    }
}
