// Stand-in for Microsoft SQL Server: one TDS client connection (PRELOGIN, LOGIN7, SQL batch, RPC,
// transaction manager requests, attention), handing the work to an ISession. Not the real server.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;

namespace SqlServerStandIn
{
	sealed class TdsConnection : IResultSink
	{
		readonly TcpClient client;
		readonly Stream net;
		readonly IEngine engine;
		readonly int spid;
		readonly MemoryStream ms = new MemoryStream();
		readonly BinaryWriter w;
		ISession session;
		string database = "master";
		int packetSize = 4096;
		byte packetId;
		long txDesc;
		bool inTx;
		// While an RPC runs: statement results end with DONEINPROC; its return status and output values.
		byte doneToken = 0xFD;
		int? returnStatus;
		string procName = "";
		readonly List<SqlParam> outputs = new List<SqlParam>();

		public TdsConnection(TcpClient client, IEngine engine, int spid)
		{
			this.client = client; this.engine = engine; this.spid = spid;
			net = client.GetStream();
			w = new BinaryWriter(ms, Encoding.Unicode);
		}

		public void Run()
		{
			try
			{
				while (ReadMessage(out byte type, out byte status, out byte[] data))
				{
					// With only the skip-transaction bit set and a transaction open, the session
					// is kept whole, whereas SQL Server resets it and keeps just the transaction.
					if ((status & 0x18) != 0 && session != null && ((status & 0x08) != 0 || !session.InTransaction))
					{ // sp_reset_connection from the client's pool: a fresh session
						session.Dispose(); session = null; inTx = false;
						session = engine.OpenSession(database);
					}
					switch (type)
					{
						case 0x12: PreLogin(); break;
						case 0x10: if (!Login(data)) { Send(true); return; } break;
						case 0x01: Batch(data); break;
						case 0x03: Rpc(data); break;
						case 0x0E: TransactionRequest(data); break;
						case 0x06: Done(0xFD, 0x20, 0, 0); break; // attention: the request has already been answered
						// Other types, such as bulk load (7) or SSPI (0x11), close the connection
						// here, while SQL Server handles them.
						default: throw new IOException("unexpected TDS packet type " + type);
					}
					Send(true);
				}
			}
			catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException) { }
			catch (Exception e) { Console.Error.WriteLine("connection " + spid + ": " + e); }
			finally
			{
				try { session?.Dispose(); } catch (Exception e) { Console.Error.WriteLine("connection " + spid + ": " + e.Message); }
				client.Close();
			}
		}

		// A message is one or more packets; the last has the EOM bit (1) in its status.
		bool ReadMessage(out byte type, out byte status, out byte[] data)
		{
			var buf = new MemoryStream(); type = status = 0; data = null;
			var h = new byte[8];
			for (bool first = true; ; first = false)
			{
				if (!ReadFull(h, 8)) return false;
				var p = new byte[((h[2] << 8) | h[3]) - 8];
				if (!ReadFull(p, p.Length)) return false;
				if (first) { type = h[0]; status = h[1]; }
				buf.Write(p, 0, p.Length);
				if ((h[1] & 1) != 0) break;
			}
			data = buf.ToArray();
			return true;
		}

		bool ReadFull(byte[] b, int n)
		{
			for (int got = 0, r; got < n; got += r)
				if ((r = net.Read(b, got, n - got)) <= 0) return false;
			return true;
		}

		void PreLogin()
		{ // VERSION, ENCRYPTION = not supported, INSTOPT = ok, MARS = off
			var opts = new (byte, byte[])[] { (0, new byte[] { 11, 0, 0x08, 0x34, 0, 0 }), (1, new byte[] { 2 }), (2, new byte[] { 0 }), (4, new byte[] { 0 }) };
			int off = opts.Length * 5 + 1;
			foreach (var (t, v) in opts)
			{
				w.Write(t); w.Write((byte)(off >> 8)); w.Write((byte)off); w.Write((byte)0); w.Write((byte)v.Length);
				off += v.Length;
			}
			w.Write((byte)0xFF);
			foreach (var (_, v) in opts) w.Write(v);
		}

		bool Login(byte[] d)
		{
			uint version = Math.Min(BitConverter.ToUInt32(d, 4), 0x74000004u);
			int size = BitConverter.ToInt32(d, 8) is int asked && asked != 0 ? Math.Clamp(asked, 512, 32767) : 4096;
			string db = Encoding.Unicode.GetString(d, BitConverter.ToUInt16(d, 68), 2 * BitConverter.ToUInt16(d, 70));
			if (db != "") database = db;
			// The user name and password in LOGIN7 are never read, so every login that can open a
			// session succeeds, unlike SQL Server, which authenticates it.
			try { session = engine.OpenSession(database); }
			catch (Exception e) { ErrorToken(e is TSqlException ? e : new TSqlException(e.Message, 4060, 11)); Done(0xFD, 2, 0, 0); return false; }
			Token(0xE3, b => { b.Write((byte)1); BVarChar(b, database); BVarChar(b, "master"); });
			Info(5701, "Changed database context to '" + database + "'.");
			// One collation is reported for every database, whereas SQL Server reports the
			// collation of the database in use.
			Token(0xE3, b => { b.Write((byte)7); b.Write((byte)5); b.Write(TdsTypes.Collation); b.Write((byte)0); });
			Token(0xE3, b => { b.Write((byte)2); BVarChar(b, "us_english"); BVarChar(b, ""); });
			Token(0xAD, b =>
			{
				b.Write((byte)1); // T-SQL
				b.Write((byte)(version >> 24)); b.Write((byte)(version >> 16)); b.Write((byte)(version >> 8)); b.Write((byte)version);
				BVarChar(b, "Microsoft SQL Server");
				b.Write(new byte[] { 11, 0, 0x08, 0x34 });
			});
			Token(0xE3, b => { b.Write((byte)4); BVarChar(b, size.ToString()); BVarChar(b, packetSize.ToString()); });
			Done(0xFD, 0, 0, 0);
			Send(true);
			packetSize = size;
			return true;
		}

		void Batch(byte[] d)
		{
			int headers = BitConverter.ToInt32(d, 0); // ALL_HEADERS (transaction descriptor): the session knows its transaction
			string sql = Encoding.Unicode.GetString(d, headers, d.Length - headers);
			bool ok = Exec(() => session.ExecuteBatch(sql, new List<SqlParam>(), this));
			TransactionChange(ok ? (byte)9 : (byte)10);
			Done(0xFD, ok ? 0 : 2, 0, 0);
		}

		// One or more calls: name or ProcID (10 = sp_executesql), option flags, parameters; calls are separated by 0x80/0xFF.
		void Rpc(byte[] d)
		{
			var r = new TdsReader(d, BitConverter.ToInt32(d, 0));
			while (r.More)
			{
				var ps = new List<SqlParam>();
				var metas = new List<Column>();
				string name;
				bool more;
				try
				{
					int n = r.U16();
					// Only procedure id 10 is taken here, while SQL Server also runs the other
					// ids, such as sp_prepare and sp_execute.
					name = n != 0xFFFF ? r.Chars(n) : r.U16() == 10 ? "sp_executesql" : throw new TSqlException("Only sp_executesql is supported by procedure id.");
					// The option flags are skipped unread, whereas SQL Server honors them, such as
					// a recompile request.
					r.U16();
					while (r.More && r.Peek != 0x80 && r.Peek != 0xFF && r.Peek != 0xFE)
					{
						var p = new SqlParam { Name = r.BVarChar(), IsOutput = (r.U8() & 1) != 0 };
						var m = new Column { Name = p.Name };
						p.Value = r.Param(m);
						p.Type = m.Type;
						ps.Add(p); metas.Add(m);
					}
					more = r.More;
					if (more) r.U8();
				}
				catch (Exception e) when (!(e is IOException))
				{
					ErrorToken(e); Done(0xFE, 2, 0, 0);
					return;
				}
				bool execSql = name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) || name.EndsWith(".sp_executesql", StringComparison.OrdinalIgnoreCase);
				doneToken = 0xFF; returnStatus = null; outputs.Clear(); procName = execSql ? "" : name;
				bool ok = Exec(() =>
				{
					// The second parameter, the @params declaration, is skipped, so the declared
					// types are never checked against the values as SQL Server does.
					if (execSql) session.ExecuteBatch(ps.Count > 0 ? ps[0].Value as string ?? "" : "", ps.Skip(2).ToList(), this);
					else session.ExecuteProcedure(name, ps, this);
				});
				doneToken = 0xFD; procName = "";
				if (ok && !execSql) { w.Write((byte)0x79); w.Write(returnStatus ?? 0); }
				if (ok) ok = Exec(() => { for (int i = 0; i < ps.Count; i++) if (ps[i].IsOutput) ReturnValue(i, ps[i], metas[i]); });
				TransactionChange(ok ? (byte)9 : (byte)10);
				Done(0xFE, (ok ? 0 : 2) | (more ? 1 : 0), 0, 0);
			}
		}

		// RETURNVALUE in the type the client declared, with the value the engine gave (or the one passed in).
		void ReturnValue(int ordinal, SqlParam p, Column meta)
		{
			string bare = p.Name.TrimStart('@');
			var o = outputs.LastOrDefault(x => string.Equals((x.Name ?? "").TrimStart('@'), bare, StringComparison.OrdinalIgnoreCase));
			Safely(() =>
			{
				w.Write((byte)0xAC); w.Write((ushort)ordinal); BVarChar(w, p.Name);
				w.Write((byte)1); w.Write(0); w.Write((ushort)1);
				TdsTypes.TypeInfo(w, meta);
				TdsTypes.Value(w, meta, o != null ? o.Value : p.Value);
			});
		}

		// Transaction manager request: 5 begin, 7 commit, 8 rollback, 9 save; commit/rollback may begin a new one.
		void TransactionRequest(byte[] d)
		{
			var r = new TdsReader(d, BitConverter.ToInt32(d, 0));
			int req = r.U16();
			// A save request (9) does nothing, and a begin request ignores its isolation level and
			// name, whereas SQL Server sets a savepoint and applies both.
			bool ok = Exec(() =>
			{
				if (req == 5) session.BeginTransaction();
				else if (req == 7 || req == 8)
				{
					r.BVarChar();
					if (req == 7) session.CommitTransaction(); else session.RollbackTransaction();
					if (r.More && (r.U8() & 1) != 0) { TransactionChange(req == 7 ? (byte)9 : (byte)10); session.BeginTransaction(); }
				}
				else if (req != 9) throw new TSqlException("Transaction request " + req + " is not supported.");
			});
			TransactionChange(req == 8 || !ok ? (byte)10 : (byte)9);
			Done(0xFD, ok ? 0 : 2, 0, 0);
		}

		// ENVCHANGE 8 (begin, new descriptor) or 9/10 (commit/rollback, old descriptor) when the session's state moved.
		void TransactionChange(byte endType)
		{
			if (session == null || session.InTransaction == inTx) return;
			inTx = !inTx;
			if (inTx) { txDesc++; Token(0xE3, b => { b.Write((byte)8); b.Write((byte)8); b.Write(txDesc); b.Write((byte)0); }); }
			else Token(0xE3, b => { b.Write(endType); b.Write((byte)0); b.Write((byte)8); b.Write(txDesc); });
		}

		bool Exec(Action a)
		{
			try { a(); return true; }
			catch (Exception e) when (!(e is IOException))
			{
				if (!(e is TSqlException)) Console.Error.WriteLine("connection " + spid + ": " + e);
				ErrorToken(e);
				return false;
			}
		}

		void ErrorToken(Exception e)
		{
			var t = e as TSqlException;
			// Severities above 18 go out as 18, so no error here ends the connection, unlike SQL
			// Server, where severity 20 and up is fatal.
			byte severity = Math.Min(t?.Severity ?? (byte)16, (byte)18);
			Token(severity <= 10 ? (byte)0xAB : (byte)0xAA, b =>
			{
				b.Write(t?.Number ?? 50000); b.Write((byte)1); b.Write(severity);
				string m = e.Message.Length > 4000 ? e.Message.Substring(0, 4000) : e.Message;
				b.Write((ushort)m.Length); b.Write(Encoding.Unicode.GetBytes(m));
				BVarChar(b, "GMIS"); BVarChar(b, procName); b.Write(1);
			});
		}

		void Info(int number, string text) => Token(0xAB, b =>
		{
			b.Write(number); b.Write((byte)1); b.Write((byte)0);
			b.Write((ushort)text.Length); b.Write(Encoding.Unicode.GetBytes(text));
			BVarChar(b, "GMIS"); BVarChar(b, ""); b.Write(1);
		});

		// IResultSink: the engine's output as tokens.
		public void ResultSet(Column[] cols, IEnumerable<object[]> rows)
		{
			if (cols == null || cols.Length == 0) return;
			if (cols.Any(c => c.Type == SqlType.Decimal && c.Precision == 0))
			{ // unknown precision: 38, with the largest scale the values carry
				var list = rows.ToList(); rows = list;
				cols = cols.Select((c, i) => c.Type != SqlType.Decimal || c.Precision != 0 ? c : new Column
				{
					Name = c.Name, Type = c.Type, Nullable = c.Nullable, Precision = 38,
					Scale = list.Select(r => TdsTypes.ScaleOf(r[i])).Append(c.Scale).Max()
				}).ToArray();
			}
			w.Write((byte)0x81); w.Write((ushort)cols.Length);
			foreach (var c in cols)
			{
				w.Write(0); w.Write((ushort)(c.Nullable ? 1 : 0));
				TdsTypes.TypeInfo(w, c);
				BVarChar(w, c.Name ?? "");
			}
			long n = 0;
			foreach (var row in rows)
			{
				Safely(() => { w.Write((byte)0xD1); for (int i = 0; i < cols.Length; i++) TdsTypes.Value(w, cols[i], row[i]); });
				n++;
				if (ms.Length > 4 * packetSize) Send(false);
			}
			Done(doneToken, 0x11, 0xC1, n); // MORE | COUNT, SELECT
		}

		public void RowCount(long count) => Done(doneToken, 0x11, 0xC3, count);
		public void Message(string text) => Info(0, text);
		public void ReturnStatus(int status) => returnStatus = status;
		public void OutputParam(SqlParam param) => outputs.Add(param);

		// Writes a token whole or not at all.
		void Safely(Action a)
		{
			long mark = ms.Length;
			try { a(); }
			catch { ms.SetLength(mark); throw; }
		}

		void Done(byte token, int status, int curCmd, long count)
		{
			w.Write(token); w.Write((ushort)status); w.Write((ushort)curCmd); w.Write(count);
		}

		void Token(byte token, Action<BinaryWriter> body)
		{
			w.Write(token);
			long at = ms.Position;
			w.Write((ushort)0);
			body(w);
			long end = ms.Position;
			ms.Position = at; w.Write((ushort)(end - at - 2)); ms.Position = end;
		}

		static void BVarChar(BinaryWriter b, string s)
		{
			if (s.Length > 255) s = s.Substring(0, 255);
			b.Write((byte)s.Length); b.Write(Encoding.Unicode.GetBytes(s));
		}

		// Sends the buffered tokens as packets of the negotiated size; the last one of a reply has EOM.
		void Send(bool eom)
		{
			int len = (int)ms.Length, off = 0, payload = packetSize - 8;
			if (len == 0) return;
			byte[] b = ms.GetBuffer();
			while (len - off > payload) { Packet(b, off, payload, 0); off += payload; }
			if (eom) { Packet(b, off, len - off, 1); off = len; }
			Buffer.BlockCopy(b, off, b, 0, len - off);
			ms.SetLength(len - off);
			ms.Position = len - off;
		}

		void Packet(byte[] b, int off, int n, byte status)
		{
			var p = new byte[n + 8];
			p[0] = 4; p[1] = status; p[2] = (byte)((n + 8) >> 8); p[3] = (byte)(n + 8);
			p[4] = (byte)(spid >> 8); p[5] = (byte)spid; p[6] = ++packetId;
			Buffer.BlockCopy(b, off, p, 8, n);
			net.Write(p, 0, p.Length);
		}
	}
}
