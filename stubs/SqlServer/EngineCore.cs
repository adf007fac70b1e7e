// Part of the SQL Server stand-in: the T-SQL engine. Parses batches with ScriptDom and runs them on SQLite,
// one SqliteConnection per session; variables, control flow and procedures are interpreted here.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn
{
	/// <summary>
	/// Engine's constructor creates the catalog tables __ident, __viewcols and __procs. It loads
	/// the first two into dictionaries that all sessions share, and fills a new data file from the
	/// schema scripts. Procedures are parsed on first use and then cached. Each Session builds
	/// SQLite SQL through Gen and runs it, and keeps its own transaction depth, identity and column
	/// caches, cursors, and last error number and message. A Frame holds the variables and table
	/// variables of one batch or one procedure call.
	/// </summary>
	sealed class Ident { public string Col; public long Seed, Inc; }
	sealed class Var { public string Type; public object Value; public bool Out; }
	sealed class Frame
	{
		public readonly Dictionary<string, Var> Vars = new Dictionary<string, Var>(StringComparer.OrdinalIgnoreCase);
		public readonly Dictionary<string, string> Tables = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase); // table variable -> its temp table
		public readonly List<string> Temps = new List<string>(); // #tables a procedure made: dropped when it ends
		static int seq;
		public string Table(string v) => Tables.TryGetValue(v, out var t) ? t : throw new TSqlException("Must declare the table variable \"" + v + "\".", 1087, 15);
		public string NewTable(string v) => Tables[v] = v + "_" + System.Threading.Interlocked.Increment(ref seq);
		public Var Get(string name) => Vars.TryGetValue(name, out var v) ? v : throw new TSqlException("Must declare the scalar variable \"" + name + "\".", 137, 15);
	}

	public sealed class Engine : IEngine
	{
		internal readonly string Cs;
		internal readonly ConcurrentDictionary<string, Ident> Idents = new ConcurrentDictionary<string, Ident>(StringComparer.OrdinalIgnoreCase);
		internal readonly ConcurrentDictionary<string, Dictionary<string, string>> ViewCols = new ConcurrentDictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
		internal readonly ConcurrentDictionary<string, ProcedureStatementBody> Procs = new ConcurrentDictionary<string, ProcedureStatementBody>(StringComparer.OrdinalIgnoreCase);

		public Engine(string dataFile, string schemaDir)
		{
			bool fresh = !File.Exists(dataFile);
			Cs = new SqliteConnectionStringBuilder { DataSource = dataFile, Mode = SqliteOpenMode.ReadWriteCreate, DefaultTimeout = 10, Pooling = false }.ToString();
			using (var s = new Session(this))
			{
				s.Raw("PRAGMA journal_mode=WAL");
				s.Raw("CREATE TABLE IF NOT EXISTS __ident(tbl TEXT COLLATE NOCASE PRIMARY KEY, col TEXT, seed INTEGER, inc INTEGER)");
				s.Raw("CREATE TABLE IF NOT EXISTS __viewcols(vw TEXT COLLATE NOCASE, col TEXT COLLATE NOCASE, type TEXT, PRIMARY KEY(vw, col))");
				s.Raw("CREATE TABLE IF NOT EXISTS __procs(name TEXT COLLATE NOCASE PRIMARY KEY, src TEXT)");
				s.Raw("CREATE VIEW IF NOT EXISTS sysobjects AS SELECT name, rowid AS id, CASE type WHEN 'table' THEN 'U' ELSE 'V' END AS xtype, CASE type WHEN 'table' THEN 'U' ELSE 'V' END AS type FROM sqlite_master WHERE type IN ('table', 'view') "
					+ "UNION ALL SELECT name, -rowid, 'P', 'P' FROM __procs");
				foreach (var r in s.Rows("SELECT tbl, col, seed, inc FROM __ident")) Idents[(string)r[0]] = new Ident { Col = (string)r[1], Seed = (long)r[2], Inc = (long)r[3] };
				foreach (var r in s.Rows("SELECT vw, col, type FROM __viewcols")) ViewCols.GetOrAdd((string)r[0], _ => new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase))[(string)r[1]] = (string)r[2];
				if (fresh && schemaDir != null && Directory.Exists(schemaDir)) Load(s, schemaDir);
			}
		}

		/// <summary>
		/// The database name is ignored, so every session opens the same data file, whereas SQL
		/// Server connects to the named database.
		/// </summary>
		public ISession OpenSession(string database) => new Session(this);

		static IEnumerable<string> Files(string dir) => Directory.Exists(dir) ? Directory.GetFiles(dir, "*.sql").OrderBy(f => f, StringComparer.Ordinal) : Enumerable.Empty<string>();

		void Load(Session s, string dir)
		{
			var files = Files(Path.Combine(dir, "tables")).Concat(Files(Path.Combine(dir, "views"))).Concat(Files(Path.Combine(dir, "procedures")))
				.Concat(new[] { Path.Combine(dir, "seed.sql") }.Where(File.Exists)).Concat(Files(Path.Combine(dir, "menu")));
			var failed = new List<(string file, string sql, Exception err)>();
			s.BeginTransaction();
			foreach (var f in files)
				foreach (var b in Regex.Split(File.ReadAllText(f), @"^\s*GO\s*;?\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
					if (b.Trim().Length > 0)
						try { s.ExecuteBatch(b, null, NullSink.It); }
						catch (Exception e) { failed.Add((f, b, e)); }
			for (int pass = 0; pass < 3 && failed.Count > 0; pass++) // views over views defined later: again what lacked an object
			{
				var again = new List<(string, string, Exception)>();
				foreach (var (f, b, e0) in failed)
					if ((e0 as TSqlException)?.Number != 208) again.Add((f, b, e0));
					else try { s.ExecuteBatch(b, null, NullSink.It); } catch (Exception e) { again.Add((f, b, e)); }
				failed = again;
			}
			s.CommitTransaction();
			foreach (var (f, _, e) in failed) Console.Error.WriteLine("schema: " + Path.GetFileName(f) + ": " + e.Message);
		}
	}

	sealed class NullSink : IResultSink
	{
		public static readonly NullSink It = new NullSink();
		public void ResultSet(Column[] columns, IEnumerable<object[]> rows) { }
		public void RowCount(long count) { }
		public void Message(string text) { }
		public void ReturnStatus(int status) { }
		public void OutputParam(SqlParam param) { }
	}

	sealed class Session : ISession
	{
		sealed class Signal : Exception { public int Kind; public int Value; public Signal(int k, int v = 0) { Kind = k; Value = v; } } // 0 break, 1 continue, 2 return

		readonly Engine engine;
		readonly SqliteConnection connection;
		readonly Dictionary<string, Ident> tempIdents = new Dictionary<string, Ident>(StringComparer.OrdinalIgnoreCase);
		readonly Dictionary<string, List<OutCol>> colCache = new Dictionary<string, List<OutCol>>(StringComparer.OrdinalIgnoreCase);
		int tran;
		bool begun;	// SQLite's transaction opens at the transaction's first statement: as in SQL Server, a transaction that did nothing holds no lock
		bool nocount;
		TSqlException pending;
		internal long? Identity;
		internal long RowCountVar;
		internal int Error;
		internal string LastError;
		internal int FetchStatus = -1;
		readonly Dictionary<string, (SelectStatement q, List<object[]> rows, int pos)> cursors = new Dictionary<string, (SelectStatement, List<object[]>, int)>(StringComparer.OrdinalIgnoreCase);
		internal int TranCount => tran;

		public Session(Engine e)
		{
			engine = e;
			connection = new SqliteConnection(e.Cs);
			connection.Open();
			TFn.Register(connection);
			Raw("PRAGMA busy_timeout=10000");
		}
		public void Dispose() { if (begun) try { Raw("ROLLBACK"); } catch { } connection.Dispose(); }

		// ---------- SQLite helpers ----------
		internal void Raw(string sql, Gen g = null) { using (var c = Cmd(sql, g)) c.ExecuteNonQuery(); }
		SqliteCommand Cmd(string sql, Gen g)
		{
			if (tran > 0 && !begun) { begun = true; Raw("BEGIN IMMEDIATE"); }
			var c = connection.CreateCommand();
			c.CommandText = sql;
			if (g != null) foreach (var kv in g.Binds) c.Parameters.AddWithValue(kv.Key, kv.Value ?? DBNull.Value);
			return c;
		}
		internal List<object[]> Rows(string sql, Gen g = null)
		{
			var l = new List<object[]>();
			using (var c = Cmd(sql, g))
			using (var r = c.ExecuteReader())
				while (r.Read()) { var row = new object[r.FieldCount]; for (int i = 0; i < row.Length; i++) row[i] = r.IsDBNull(i) ? null : r.GetValue(i); l.Add(row); }
			return l;
		}
		long NonQuery(string sql, Gen g) { using (var c = Cmd(sql, g)) return c.ExecuteNonQuery(); }

		internal List<OutCol> Cols(string table)
		{
			if (colCache.TryGetValue(table, out var l)) return l;
			try
			{
				engine.ViewCols.TryGetValue(table, out var vc);
				l = Rows("PRAGMA table_info(" + Gen.Q(table) + ")").Select(r => new OutCol
				{
					Name = (string)r[1],
					Pk = (long)r[5],
					Type = string.IsNullOrEmpty((string)r[2]) ? (vc != null && vc.TryGetValue((string)r[1], out var vt) ? vt : null) : ((string)r[2]).ToLowerInvariant()
				}).ToList();
			}
			catch (SqliteException) { l = null; }
			if (l != null && l.Count == 0) l = null;
			return colCache[table] = l;
		}
		internal Ident Ident(string t) => (t.StartsWith("#") || t.StartsWith("@") ? tempIdents.TryGetValue(t, out var i) ? i : null : engine.Idents.TryGetValue(t, out i) ? i : null);
		internal bool Exists(string name)
		{
			name = name.Substring(name.LastIndexOf('.') + 1).Trim('[', ']');
			return Rows("SELECT 1 FROM sqlite_master WHERE name = $n COLLATE NOCASE UNION ALL SELECT 1 FROM sqlite_temp_master WHERE name = $n COLLATE NOCASE UNION ALL SELECT 1 FROM __procs WHERE name = $n",
				new Gen(this, null).WithBind("$n", name)).Count > 0;
		}

		internal string TypeName(DataTypeReference d, bool conv)
		{
			if (d is SqlDataTypeReference s)
			{
				string n = s.SqlDataTypeOption.ToString().ToLowerInvariant();
				var a = s.Parameters.Select(p => p is MaxLiteral ? "max" : p.Value).ToList();
				if (a.Count == 0 && (n == "varchar" || n == "nvarchar" || n == "char" || n == "nchar" || n == "varbinary" || n == "binary")) a.Add(conv ? "30" : "1");
				return a.Count > 0 ? n + "(" + string.Join(",", a) + ")" : n;
			}
			string u = Gen.Name(((UserDataTypeReference)d).Name).ToLowerInvariant();
			return u == "sysname" ? "nvarchar(128)" : u;
		}

		static TSqlScript Parse(string sql)
		{
			var f = new TSql160Parser(true).Parse(new StringReader(sql), out var errs);
			if (errs.Count == 0) return (TSqlScript)f;
			var f2 = new TSql80Parser(true).Parse(new StringReader(sql), out var errs2);
			if (errs2.Count == 0) return (TSqlScript)f2;
			// Every parse error is reported as number 102 with the first message of the newer
			// parser, while SQL Server also uses other numbers, such as 156.
			throw new TSqlException(errs[0].Message, 102, 15);
		}

		static TSqlException Map(SqliteException e)
		{
			string m = Regex.Replace(e.Message, "^SQLite Error \\d+: '(.*)'\\.?$", "$1", RegexOptions.Singleline);
			var x = Regex.Match(m, "no such table: ([^\\s']+)");
			if (x.Success) return new TSqlException("Invalid object name '" + x.Groups[1].Value.Replace("main.", "").Replace("temp.", "") + "'.", 208);
			x = Regex.Match(m, "no such column: ([^\\s']+)");
			if (x.Success) return new TSqlException("Invalid column name '" + x.Groups[1].Value.Split('.').Last() + "'.", 207);
			x = Regex.Match(m, "ambiguous column name: (\\S+)");
			if (x.Success) return new TSqlException("Ambiguous column name '" + x.Groups[1].Value.Split('.').Last() + "'.", 209);
			if (Regex.IsMatch(m, "\\d+ values for \\d+ columns|has no column named")) return new TSqlException("Column name or number of supplied values does not match table definition. (" + m + ")", 213);
			if (m.Contains("UNIQUE constraint")) return new TSqlException("Violation of PRIMARY KEY constraint. Cannot insert duplicate key. (" + m + ")", 2627, 14);
			if (m.Contains("NOT NULL constraint")) return new TSqlException("Cannot insert the value NULL into column. (" + m + ")", 515);
			return new TSqlException(m, 50000);
		}

		// ---------- ISession ----------
		public void ExecuteBatch(string sql, IList<SqlParam> parameters, IResultSink sink)
		{
			var f = new Frame();
			if (parameters != null)
				foreach (var p in parameters)
				{
					string t = p.Type == SqlType.Decimal ? "decimal(38,10)" : p.Type.ToString().ToLowerInvariant();
					f.Vars[p.Name.StartsWith("@") ? p.Name : "@" + p.Name] = new Var { Type = t, Value = TFn.Coerce(t, TFn.FromClr(p.Value)), Out = p.IsOutput };
				}
			pending = null;
			var script = Parse(sql);
			try { foreach (var b in script.Batches) Run(b.Statements, f, sink, sql); }
			catch (Signal) { }
			finally { DropTables(f); }
			if (parameters != null)
				foreach (var p in parameters.Where(p => p.IsOutput))
				{
					var v = f.Vars[p.Name.StartsWith("@") ? p.Name : "@" + p.Name];
					sink.OutputParam(new SqlParam { Name = p.Name, Type = p.Type, IsOutput = true, Value = TFn.ToClr(p.Type, v.Value, 4) });
				}
			Throw();
		}

		public void ExecuteProcedure(string name, IList<SqlParam> parameters, IResultSink sink)
		{
			pending = null;
			if (Regex.IsMatch(name, @"(^|[.\[])sp_procedure_params(_100)?_managed\]?$", RegexOptions.IgnoreCase)) { ProcParams(parameters, sink); return; }
			var args = (parameters ?? new SqlParam[0]).Select(p => new SqlParam { Name = p.Name, IsOutput = p.IsOutput, Type = p.Type, Value = TFn.FromClr(p.Value) }).ToList();
			var (f, st, decl) = Call(name, args, sink);
			sink.ReturnStatus(st);
			foreach (var p in args.Where(a => a.IsOutput))
			{
				var d = decl.FirstOrDefault(x => string.Equals(x.VariableName.Value, p.Name.StartsWith("@") ? p.Name : "@" + p.Name, StringComparison.OrdinalIgnoreCase));
				if (d == null) continue;
				var v = f.Vars[d.VariableName.Value];
				var col = TFn.Col(p.Name, v.Type);
				sink.OutputParam(new SqlParam { Name = p.Name, Type = col.Type, IsOutput = true, Value = TFn.ToClr(col.Type, v.Value, col.Scale) });
			}
			Throw();
		}
		void Throw() { var p = pending; pending = null; if (p != null) throw p; }

		public void BeginTransaction() { tran++; }
		/// <summary>
		/// A COMMIT with no open transaction does nothing here, and so does a ROLLBACK with none on
		/// the next line; SQL Server raises an error for both.
		/// </summary>
		public void CommitTransaction() { if (tran > 0 && --tran == 0 && begun) { begun = false; Raw("COMMIT"); } }
		public void RollbackTransaction() { if (tran > 0) { tran = 0; if (begun) { begun = false; Raw("ROLLBACK"); } } }
		public bool InTransaction => tran > 0;

		// ---------- procedures ----------
		ProcedureStatementBody Proc(string name, bool need = true)
		{
			name = name.Substring(name.LastIndexOf('.') + 1).Trim('[', ']');
			if (engine.Procs.TryGetValue(name, out var p)) return p;
			var r = Rows("SELECT src FROM __procs WHERE name = $n", new Gen(this, null).WithBind("$n", name));
			if (r.Count == 0) return need ? throw new TSqlException("Could not find stored procedure '" + name + "'.", 2812) : null;
			return engine.Procs[name] = Parse((string)r[0][0]).Batches[0].Statements.OfType<ProcedureStatementBody>().First();
		}

		// sys.sp_procedure_params_100_managed (what SqlCommandBuilder.DeriveParameters calls): @RETURN_VALUE, then each parameter
		// with its direction (1 input, 2 input/output, 4 return value), SqlDbType number, length in characters (-1 for max), precision and scale of decimals.
		void ProcParams(IList<SqlParam> ps, IResultSink sink)
		{
			string Arg(string n) => TFn.N(ps.FirstOrDefault(x => string.Equals(x.Name, n, StringComparison.OrdinalIgnoreCase))?.Value) as string;
			string pn = Arg("@procedure_name") ?? "", only = Arg("@parameter_name");
			var p = Proc(pn, false);
			var rows = new List<object[]>();
			object[] Row(int ord, string name, int dir, string t)
			{
				var c = TFn.Col(name, t);
				string b = TFn.BaseName(t);
				int m = Array.IndexOf("bigint binary bit char datetime decimal float image int money nchar ntext nvarchar real uniqueidentifier smalldatetime smallint smallmoney text timestamp tinyint varbinary varchar sql_variant - xml - - - udt structured date time datetime2 datetimeoffset".Split(' '), b);
				if (m < 0) m = b == "numeric" ? 5 : b == "rowversion" ? 19 : 12;
				object len = TFn.IsStr(t) || b == "varbinary" || b == "binary" || b == "image" ? (object)(c.Length > 0 ? c.Length : -1) : null;
				bool dec = c.Type == SqlType.Decimal;
				return new object[] { null, "dbo", pn, name, ord, dir, m, len, dec ? (object)(int)c.Precision : null, dec ? (object)(int)c.Scale : null, null, null, b, null, null, null, null };
			}
			if (p != null)
			{
				rows.Add(Row(0, "@RETURN_VALUE", 4, "int"));
				for (int i = 0; i < p.Parameters.Count; i++)
				{
					var d = p.Parameters[i];
					rows.Add(Row(i + 1, d.VariableName.Value, d.Modifier == ParameterModifier.Output ? 2 : 1, TypeName(d.DataType, false)));
				}
			}
			Column C(string n, SqlType t) => new Column { Name = n, Type = t, Length = t == SqlType.NVarChar ? 128 : 0 };
			var cols = "PROCEDURE_CATALOG PROCEDURE_SCHEMA PROCEDURE_NAME PARAMETER_NAME ORDINAL_POSITION PARAMETER_TYPE MANAGED_DATA_TYPE CHARACTER_MAXIMUM_LENGTH NUMERIC_PRECISION NUMERIC_SCALE TYPE_CATALOG_NAME TYPE_SCHEMA_NAME TYPE_NAME XML_CATALOGNAME XML_SCHEMANAME XML_SCHEMACOLLECTIONNAME SS_DATETIME_PRECISION"
				.Split(' ').Select((n, i) => C(n, i < 4 || i > 9 && i < 16 ? SqlType.NVarChar : i == 7 ? SqlType.Int : SqlType.SmallInt)).ToArray();
			sink.ResultSet(cols, rows.Where(r => only == null || string.Equals((string)r[3], only, StringComparison.OrdinalIgnoreCase)).ToList());
			sink.ReturnStatus(0);
		}

		(Frame, int, IList<ProcedureParameter>) Call(string name, IList<SqlParam> args, IResultSink sink)
		{
			var p = Proc(name);
			var f = new Frame();
			for (int i = 0; i < p.Parameters.Count; i++)
			{
				var d = p.Parameters[i];
				string pn = d.VariableName.Value, ty = TypeName(d.DataType, false);
				var a = args.FirstOrDefault(x => !string.IsNullOrEmpty(x.Name) && string.Equals(x.Name.StartsWith("@") ? x.Name : "@" + x.Name, pn, StringComparison.OrdinalIgnoreCase))
					?? (i < args.Count && string.IsNullOrEmpty(args[i].Name) ? args[i] : null);
				// A parameter that has neither an argument nor a default gets NULL here, whereas
				// SQL Server refuses the call because the parameter was not supplied.
				object v = a != null ? a.Value : d.Value != null ? Eval(d.Value, f) : null;
				f.Vars[pn] = new Var { Type = ty, Value = TFn.Coerce(ty, v), Out = d.Modifier == ParameterModifier.Output };
			}
			int status = 0;
			bool nc = nocount;
			try { Run(p.StatementList.Statements, f, sink, null); }
			catch (Signal s) when (s.Kind == 2) { status = s.Value; }
			finally { DropTables(f); foreach (var t in f.Temps) try { Raw("DROP TABLE IF EXISTS temp." + Gen.Q(t)); colCache.Remove(t); } catch { } nocount = nc; }
			return (f, status, p.Parameters);
		}

		void DropTables(Frame f) { foreach (var t in f.Tables.Values) try { Raw("DROP TABLE IF EXISTS temp." + Gen.Q(t)); tempIdents.Remove(t); colCache.Remove(t); } catch { } }

		// ---------- statements ----------
		object Eval(ScalarExpression e, Frame f)
		{
			var g = new Gen(this, f);
			var r = Rows("SELECT " + g.X(e), g);
			return r.Count > 0 ? r[0][0] : null;
		}
		bool Test(BooleanExpression b, Frame f)
		{
			var g = new Gen(this, f);
			return Rows("SELECT CASE WHEN " + g.B(b) + " THEN 1 ELSE 0 END", g)[0][0] is long l && l == 1;
		}
		void Assign(Var v, object value) => v.Value = TFn.Coerce(v.Type, value);
		void Count(long n, IResultSink sink) { RowCountVar = n; if (!nocount) sink.RowCount(n); }

		void Run(IList<TSqlStatement> list, Frame f, IResultSink sink, string text)
		{
			foreach (var s in list)
				try { Run(s, f, sink, text); Error = 0; }
				catch (Exception e) when (!(e is Signal))
				{
					// Any failing statement ends the batch or call here, because the error is
					// rethrown up to ExecuteBatch or the nearest TRY. SQL Server goes on after
					// many statement-level errors, such as a constraint violation, unless
					// XACT_ABORT is on.
					var t = e as TSqlException ?? (e is SqliteException q ? Map(q) : new TSqlException(e.Message));
					Error = t.Number; LastError = t.Message;
					if (t == e) throw; else throw t;
				}
		}

		void Run(TSqlStatement s, Frame f, IResultSink sink, string text)
		{
			switch (s)
			{
				case SelectStatement st: Select(st, f, sink); return;
				case InsertStatement ins: Insert(ins, f, sink); return;
				case UpdateStatement up: Update(up.UpdateSpecification, f, sink); return;
				case DeleteStatement del: Delete(del.DeleteSpecification, f, sink); return;
				case DeclareVariableStatement dv:
					foreach (var d in dv.Declarations)
					{
						// Declaring a scalar variable again replaces it here, while SQL Server
						// rejects a second DECLARE of the same name in one batch.
						var v = f.Vars[d.VariableName.Value] = new Var { Type = TypeName(d.DataType, false) };
						if (d.Value != null) Assign(v, Eval(d.Value, f));
					}
					return;
				case DeclareTableVariableStatement dt:
					// A second declaration of the same table variable is skipped and keeps the
					// existing table, where SQL Server raises an error.
					if (!f.Tables.ContainsKey(dt.Body.VariableName.Value)) CreateTable(f.NewTable(dt.Body.VariableName.Value), dt.Body.Definition, f);
					return;
				case SetVariableStatement sv:
					{
						var v = f.Get(sv.Variable.Name);
						object x = Eval(sv.Expression, f);
						if (sv.AssignmentKind == AssignmentKind.AddEquals) x = Rows("SELECT t_add(@a, @b)", new Gen(this, f).WithBind("@a", v.Value).WithBind("@b", x))[0][0];
						Assign(v, x);
						return;
					}
				case IfStatement i:
					if (Test(i.Predicate, f)) Run(new[] { i.ThenStatement }, f, sink, text);
					else if (i.ElseStatement != null) Run(new[] { i.ElseStatement }, f, sink, text);
					return;
				case WhileStatement w:
					while (Test(w.Predicate, f))
						try { Run(new[] { w.Statement }, f, sink, text); }
						catch (Signal sg) when (sg.Kind < 2) { if (sg.Kind == 0) break; }
					return;
				case BeginEndBlockStatement be: Run(be.StatementList.Statements, f, sink, text); return;
				case BreakStatement _: throw new Signal(0);
				case ContinueStatement _: throw new Signal(1);
				case ReturnStatement r: throw new Signal(2, r.Expression == null ? 0 : (int)TFn.ToLong(Eval(r.Expression, f)));
				case PrintStatement p: sink.Message(TFn.ToStr(Eval(p.Expression, f)) ?? ""); return;
				case RaiseErrorStatement re:
					{
						object m = Eval(re.FirstParameter, f);
						var args = re.OptionalParameters.Select(x => TFn.ToStr(Eval(x, f))).ToList();
						int k = 0;
						// A numeric message id gives the text "Error n" here, whereas SQL Server
						// looks the message up by its number in sys.messages.
						string msg = m is long ? "Error " + m : Regex.Replace(TFn.ToStr(m) ?? "", "%[-+ 0#]*\\d*(?:\\.\\d+)?(?:h|l)?[sdiux]", _ => k < args.Count ? args[k++] : "(null)");
						int sev = (int)TFn.ToLong(Eval(re.SecondParameter, f));
						if (sev <= 10) sink.Message(msg);
						else { var e = new TSqlException(msg, m is long l ? (int)l : 50000, (byte)Math.Min(sev, 25)); Error = e.Number; if (pending == null) pending = e; }
						return;
					}
				case ExecuteStatement ex: Exec(ex.ExecuteSpecification, f, sink); return;
				case BeginTransactionStatement _: BeginTransaction(); return;
				case CommitTransactionStatement _: CommitTransaction(); return;
				case RollbackTransactionStatement _: RollbackTransaction(); return;
				// SAVE TRANSACTION sets no savepoint, so a ROLLBACK that names one rolls back the
				// whole transaction here instead of only back to the savepoint.
				case SaveTransactionStatement _: return;
				case PredicateSetStatement ps: if ((ps.Options & SetOptions.NoCount) != 0) nocount = ps.IsOn; return;
				case TryCatchStatement tc:
					try { Run(tc.TryStatements.Statements, f, sink, text); }
					catch (TSqlException) { Run(tc.CatchStatements.Statements, f, sink, text); }
					return;
				case CreateTableStatement ct: CreateTable(Gen.Name(ct.SchemaObjectName), ct.Definition, f); return;
				case DropTableStatement d:
					foreach (var o in d.Objects)
					{
						string n = Gen.Name(o);
						Raw("DROP TABLE " + (d.IsIfExists ? "IF EXISTS " : "") + Gen.Q(n));
						if (!n.StartsWith("#") && engine.Idents.TryRemove(n, out _)) Rows("DELETE FROM __ident WHERE tbl = $n", new Gen(this, f).WithBind("$n", n));
						tempIdents.Remove(n); colCache.Clear();
					}
					return;
				case ViewStatementBody cv: CreateView(cv, f); return;
				case DropViewStatement dv2:
					foreach (var o in dv2.Objects)
					{
						Raw("DROP VIEW " + (dv2.IsIfExists ? "IF EXISTS " : "") + Gen.Q(Gen.Name(o)));
						Rows("DELETE FROM __viewcols WHERE vw = $n", new Gen(this, f).WithBind("$n", Gen.Name(o)));
						engine.ViewCols.TryRemove(Gen.Name(o), out _); colCache.Clear();
					}
					return;
				case ProcedureStatementBody pb:
					{
						string n = Gen.Name(pb.ProcedureReference.Name);
						if (text == null) throw new TSqlException("CREATE PROCEDURE must be the only statement in the batch.", 111);
						Rows("INSERT OR REPLACE INTO __procs(name, src) VALUES ($n, $s)", new Gen(this, f).WithBind("$n", n).WithBind("$s", text.Substring(pb.StartOffset, pb.FragmentLength)));
						engine.Procs[n] = pb;
						return;
					}
				case DropProcedureStatement dp:
					foreach (var o in dp.Objects) { Rows("DELETE FROM __procs WHERE name = $n", new Gen(this, f).WithBind("$n", Gen.Name(o))); engine.Procs.TryRemove(Gen.Name(o), out _); }
					return;
				case TruncateTableStatement tt:
					{
						string n = Gen.Name(tt.TableName);
						Raw("DELETE FROM " + Gen.Q(n));
						try { Raw("DELETE FROM sqlite_sequence WHERE name = " + Gen.Lit(n)); } catch (SqliteException) { }
						return;
					}
				case AlterTableAddTableElementStatement at:
					{
						string n = Gen.Name(at.SchemaObjectName);
						foreach (var c in at.Definition.ColumnDefinitions) Raw("ALTER TABLE " + Gen.Q(n) + " ADD COLUMN " + ColumnSql(c, new Gen(this, f)));
						colCache.Clear();
						return;
					}
				case DeclareCursorStatement dc: cursors[dc.Name.Value] = (dc.CursorDefinition.Select, null, 0); return;
				case OpenCursorStatement oc:
					{
						var c = cursors[oc.Cursor.Name.Value];
						var g = new Gen(this, f);
						string q = g.With(c.q.WithCtesAndXmlNamespaces) + g.Query(c.q.QueryExpression, new List<OutCol>());
						cursors[oc.Cursor.Name.Value] = (c.q, Rows(q, g), 0);
						return;
					}
				case FetchCursorStatement fc:
					{
						var c = cursors[fc.Cursor.Name.Value];
						// Every FETCH takes the next row whatever orientation it names, while SQL
						// Server also honours FIRST, PRIOR, ABSOLUTE and RELATIVE.
						FetchStatus = c.rows != null && c.pos < c.rows.Count ? 0 : -1;
						if (FetchStatus == 0)
						{
							for (int i = 0; i < fc.IntoVariables.Count; i++) Assign(f.Get(fc.IntoVariables[i].Name), c.rows[c.pos][i]);
							cursors[fc.Cursor.Name.Value] = (c.q, c.rows, c.pos + 1);
						}
						return;
					}
				// CLOSE does nothing, so a FETCH after it still returns rows, where SQL Server
				// reports that the cursor is not open.
				case CloseCursorStatement _: return;
				case DeallocateCursorStatement dc2: cursors.Remove(dc2.Cursor.Name.Value); return;
				// These statements are accepted and ignored. No index is built, SET ROWCOUNT does
				// not limit any rows, and IDENTITY_INSERT is not needed, because an explicit
				// identity value is stored as given.
				case UseStatement _: case CreateIndexStatement _: case SetRowCountStatement _: case SetIdentityInsertStatement _: return;
			}
			// Any other SET statement is ignored, whatever option it sets.
			if (s.GetType().Name.StartsWith("Set")) return;
			throw new TSqlException("Statement not supported by the stand-in: " + s.GetType().Name, 40000);
		}

		void Exec(ExecuteSpecification spec, Frame f, IResultSink sink)
		{
			if (spec.ExecutableEntity is ExecutableStringList sl)
			{
				string sql = string.Concat(sl.Strings.Select(x => TFn.ToStr(Eval(x, f))));
				var inner = new Frame();
				try { foreach (var b in Parse(sql).Batches) Run(b.Statements, inner, sink, sql); } finally { DropTables(inner); }
				return;
			}
			var pr = (ExecutableProcedureReference)spec.ExecutableEntity;
			string name = pr.ProcedureReference.ProcedureReference != null ? Gen.Name(pr.ProcedureReference.ProcedureReference.Name) : TFn.ToStr(f.Get(pr.ProcedureReference.ProcedureVariable.Name).Value);
			var args = new List<SqlParam>();
			foreach (var p in pr.Parameters)
			{
				if (p.ParameterValue is DefaultLiteral) continue;
				object v = p.ParameterValue is ColumnReferenceExpression c ? c.MultiPartIdentifier.Identifiers.Last().Value : Eval(p.ParameterValue, f);
				args.Add(new SqlParam { Name = p.Variable?.Name, Value = v, IsOutput = p.IsOutput });
			}
			var (pf, st, decl) = Call(name, args, sink);
			for (int i = 0; i < pr.Parameters.Count; i++)
			{
				var p = pr.Parameters[i];
				if (!p.IsOutput || !(p.ParameterValue is VariableReference vr)) continue;
				var d = p.Variable != null ? decl.FirstOrDefault(x => string.Equals(x.VariableName.Value, p.Variable.Name, StringComparison.OrdinalIgnoreCase)) : i < decl.Count ? decl[i] : null;
				if (d != null) Assign(f.Get(vr.Name), pf.Vars[d.VariableName.Value].Value);
			}
			if (spec.Variable != null) Assign(f.Get(spec.Variable.Name), (long)st);
		}

		// ---------- DDL ----------
		string ColumnSql(ColumnDefinition c, Gen g)
		{
			string cn = Gen.Q(c.ColumnIdentifier.Value);
			if (c.ComputedColumnExpression != null) return cn + " AS (" + g.X(c.ComputedColumnExpression) + ")";
			string ty = TypeName(c.DataType, false);
			bool pk = c.Constraints.OfType<UniqueConstraintDefinition>().Any(u => u.IsPrimaryKey);
			bool uq = c.Constraints.OfType<UniqueConstraintDefinition>().Any(u => !u.IsPrimaryKey);
			bool nn = pk || c.Constraints.OfType<NullableConstraintDefinition>().Any(n => !n.Nullable);
			string sql = cn + " " + ty + (TFn.IsStr(ty) ? " COLLATE TCI" : "") + (nn && c.IdentityOptions == null ? " NOT NULL" : "") + (pk ? " PRIMARY KEY" : "") + (uq ? " UNIQUE" : "");
			if (c.DefaultConstraint != null) sql += " DEFAULT (" + g.X(c.DefaultConstraint.Expression) + ")";
			return sql;
		}

		void CreateTable(string name, TableDefinition def, Frame f)
		{
			var g = new Gen(this, f);
			bool temp = name.StartsWith("#") || name.StartsWith("@");
			var pkT = def.TableConstraints.OfType<UniqueConstraintDefinition>().FirstOrDefault(u => u.IsPrimaryKey);
			string PkCol(UniqueConstraintDefinition u) => u != null && u.Columns.Count == 1 ? u.Columns[0].Column.MultiPartIdentifier.Identifiers.Last().Value : null;
			var parts = new List<string>();
			Ident id = null;
			bool rowid = false;
			foreach (var c in def.ColumnDefinitions)
			{
				if (c.IdentityOptions != null)
				{
					id = new Ident { Col = c.ColumnIdentifier.Value, Seed = c.IdentityOptions.IdentitySeed == null ? 1 : TFn.ToLong(Eval(c.IdentityOptions.IdentitySeed, f)), Inc = c.IdentityOptions.IdentityIncrement == null ? 1 : TFn.ToLong(Eval(c.IdentityOptions.IdentityIncrement, f)) };
					bool pk = c.Constraints.OfType<UniqueConstraintDefinition>().Any(u => u.IsPrimaryKey) || string.Equals(PkCol(pkT), id.Col, StringComparison.OrdinalIgnoreCase);
					string ty = TypeName(c.DataType, false);
					if (pk && id.Inc == 1 && (ty == "int" || ty == "bigint" || ty == "smallint"))
					{
						rowid = true;
						parts.Add(Gen.Q(id.Col) + " integer PRIMARY KEY AUTOINCREMENT");
						continue;
					}
				}
				parts.Add(ColumnSql(c, g));
			}
			foreach (var u in def.TableConstraints.OfType<UniqueConstraintDefinition>())
				if (!(rowid && u.IsPrimaryKey))
					parts.Add((u.IsPrimaryKey ? "PRIMARY KEY (" : "UNIQUE (") + string.Join(", ", u.Columns.Select(x => Gen.Q(x.Column.MultiPartIdentifier.Identifiers.Last().Value))) + ")");
			Raw("CREATE " + (temp ? "TEMP " : "") + "TABLE " + Gen.Q(name) + " (" + string.Join(", ", parts) + ")", g);
			if (name.StartsWith("#")) f.Temps.Add(name);
			colCache.Remove(name);
			if (id == null) return;
			if (rowid && id.Seed != 1) Raw("INSERT INTO " + (temp ? "temp." : "main.") + "sqlite_sequence(name, seq) VALUES (" + Gen.Lit(name) + ", " + (id.Seed - 1) + ")");
			if (!rowid)
				Raw("CREATE " + (temp ? "TEMP " : "") + "TRIGGER " + Gen.Q("__id_" + name) + " AFTER INSERT ON " + Gen.Q(name) + " WHEN NEW." + Gen.Q(id.Col) + " IS NULL BEGIN UPDATE " + Gen.Q(name) + " SET " + Gen.Q(id.Col) +
					" = (SELECT coalesce(max(" + Gen.Q(id.Col) + "), " + (id.Seed - id.Inc) + ") + " + id.Inc + " FROM " + Gen.Q(name) + ") WHERE rowid = NEW.rowid; END");
			if (temp) tempIdents[name] = id;
			else
			{
				engine.Idents[name] = id;
				Rows("INSERT OR REPLACE INTO __ident VALUES ($t, $c, $s, $i)", new Gen(this, f).WithBind("$t", name).WithBind("$c", id.Col).WithBind("$s", id.Seed).WithBind("$i", id.Inc));
			}
		}

		void CreateView(ViewStatementBody v, Frame f)
		{
			string name = Gen.Name(v.SchemaObjectName);
			var g = new Gen(this, f);
			var outs = new List<OutCol>();
			string q = g.Query(v.SelectStatement.QueryExpression, outs);
			for (int i = 0; i < v.Columns.Count && i < outs.Count; i++) if (outs[i] != null) outs[i].Name = v.Columns[i].Value;
			if (v is AlterViewStatement) Raw("DROP VIEW IF EXISTS " + Gen.Q(name));
			Raw("CREATE VIEW " + Gen.Q(name) + (v.Columns.Count > 0 ? " (" + string.Join(", ", v.Columns.Select(c => Gen.Q(c.Value))) + ")" : "") + " AS " + g.With(v.SelectStatement.WithCtesAndXmlNamespaces) + q, g);
			var d = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			foreach (var o in outs) if (o != null && o.Type != null && o.Name != "") d[o.Name] = o.Type;
			Rows("DELETE FROM __viewcols WHERE vw = $n", new Gen(this, f).WithBind("$n", name));
			foreach (var kv in d) Rows("INSERT OR REPLACE INTO __viewcols VALUES ($v, $c, $t)", new Gen(this, f).WithBind("$v", name).WithBind("$c", kv.Key).WithBind("$t", kv.Value));
			engine.ViewCols[name] = d;
			colCache.Clear();
		}

		// ---------- queries and DML ----------
		void Select(SelectStatement st, Frame f, IResultSink sink)
		{
			var g = new Gen(this, f);
			var outs = new List<OutCol>();
			string with = g.With(st.WithCtesAndXmlNamespaces);
			g.KeyOrder = true;
			string sql = with + g.Query(st.QueryExpression, outs);
			if (st.QueryExpression is QuerySpecification qs && qs.FromClause != null && qs.SelectElements.OfType<SelectSetVariable>().Any(v => Gen.Refs<VariableReference>(v.Expression).Any(r => qs.SelectElements.OfType<SelectSetVariable>().Any(w => string.Equals(w.Variable.Name, r.Name, StringComparison.OrdinalIgnoreCase)))))
			{ // SELECT @s = @s + col FROM ...: row by row, each assignment seeing the ones before
				var sets = qs.SelectElements.OfType<SelectSetVariable>().ToList();
				var refs = sets.SelectMany(v => Gen.Refs<ColumnReferenceExpression>(v.Expression)).ToList();
				var items = qs.SelectElements.ToList();
				qs.SelectElements.Clear();
				foreach (var r in refs) qs.SelectElements.Add(new SelectScalarExpression { Expression = r });
				if (refs.Count == 0) qs.SelectElements.Add(new SelectScalarExpression { Expression = new IntegerLiteral { Value = "1" } });
				g = new Gen(this, f) { KeyOrder = true };
				try { sql = g.Query(qs, new List<OutCol>()); } finally { qs.SelectElements.Clear(); foreach (var x in items) qs.SelectElements.Add(x); }
				var rows = Rows(sql, g);
				foreach (var row in rows)
					foreach (var v in sets)
					{
						var g2 = new Gen(this, f) { ColVals = new Dictionary<TSqlFragment, object>() };
						for (int i = 0; i < refs.Count; i++) g2.ColVals[refs[i]] = row[i];
						Assign(f.Get(v.Variable.Name), Rows("SELECT " + g2.X(v.Expression), g2)[0][0]);
					}
				RowCountVar = rows.Count;
				return;
			}
			if (outs.Any(o => o?.Var != null))
			{
				var rows = Rows(sql, g);
				if (rows.Count > 0)
					for (int i = 0; i < outs.Count; i++) if (outs[i]?.Var != null) Assign(f.Get(outs[i].Var), rows[rows.Count - 1][i]);
				RowCountVar = rows.Count;
				return;
			}
			var (cols, types, data) = Fetch(sql, g, outs);
			if (st.Into != null)
			{
				string n = Gen.Name(st.Into);
				Raw("CREATE " + (n.StartsWith("#") ? "TEMP " : "") + "TABLE " + Gen.Q(n) + " (" + string.Join(", ", cols.Select((c, i) => Gen.Q(c.Name) + " " + types[i] + (TFn.IsStr(types[i]) ? " COLLATE TCI" : ""))) + ")");
				colCache.Remove(n);
				if (n.StartsWith("#")) f.Temps.Add(n);
				Count(NonQuery("INSERT INTO " + Gen.Q(n) + " " + sql, g), sink);
				return;
			}
			RowCountVar = data.Count;
			sink.ResultSet(cols, data);
		}

		(Column[], string[], List<object[]>) Fetch(string sql, Gen g, List<OutCol> outs)
		{
			using (var cmd = Cmd(sql, g))
			using (var r = cmd.ExecuteReader())
			{
				int n = r.FieldCount;
				bool pos = outs.Count == n && outs.All(o => o != null);
				var names = new string[n];
				var types = new string[n];
				for (int i = 0; i < n; i++)
				{
					names[i] = pos ? outs[i].Name : r.GetName(i);
					types[i] = pos ? outs[i].Type : null;
					if (types[i] == null)
					{
						string d = null;
						try { d = r.GetDataTypeName(i); } catch { }
						if (d != null && d != "INTEGER" && d != "REAL" && d != "TEXT" && d != "BLOB") types[i] = d.ToLowerInvariant();
					}
				}
				var rows = new List<object[]>();
				while (r.Read()) { var row = new object[n]; for (int i = 0; i < n; i++) row[i] = r.IsDBNull(i) ? null : r.GetValue(i); rows.Add(row); }
				var cols = new Column[n];
				for (int i = 0; i < n; i++)
				{
					if (types[i] == null) types[i] = TFn.TypeOfValue(rows.Select(x => x[i]).FirstOrDefault(x => x != null));
					if (types[i] == "decimal" || types[i] == "numeric") // decltype without its scale: the scale the values show
						types[i] = "decimal(38," + rows.Select(x => x[i] is double v ? Math.Min(10, (v.ToString("R", System.Globalization.CultureInfo.InvariantCulture).Split('.').Skip(1).FirstOrDefault() ?? "").Length) : 0).DefaultIfEmpty(0).Max() + ")";
					cols[i] = TFn.Col(names[i], types[i]);
					try { foreach (var row in rows) row[i] = TFn.ToClr(cols[i].Type, row[i], cols[i].Scale); if (rows.Any(x => x[i] is string v && v.Length > cols[i].Length)) cols[i].Length = 0; }
					catch (Exception)
					{
						types[i] = "nvarchar"; cols[i] = TFn.Col(names[i], types[i]);
						foreach (var row in rows) row[i] = row[i] == null || row[i] is DBNull ? DBNull.Value : row[i] is DateTime dt ? TFn.DtStr(dt) : Convert.ToString(row[i], System.Globalization.CultureInfo.InvariantCulture);
					}
				}
				return (cols, types, rows);
			}
		}

		static string TargetName(TableReference t, Frame f) => t is NamedTableReference n ? Gen.Name(n.SchemaObject) : t is VariableTableReference v ? f.Table(v.Variable.Name) : throw new TSqlException("Unsupported DML target.");

		void Insert(InsertStatement ins, Frame f, IResultSink sink)
		{
			var sp = ins.InsertSpecification;
			string tn = TargetName(sp.Target, f);
			var g = new Gen(this, f);
			var tcols = Cols(tn) ?? throw new TSqlException("Invalid object name '" + tn + "'.", 208);
			var id = Ident(tn);
			var cols = sp.Columns.Count > 0 ? sp.Columns.Select(c => c.MultiPartIdentifier.Identifiers.Last().Value).ToList()
				: tcols.Where(c => id == null || !string.Equals(c.Name, id.Col, StringComparison.OrdinalIgnoreCase)).Select(c => c.Name).ToList();
			var ctypes = cols.Select(c => tcols.FirstOrDefault(x => string.Equals(x.Name, c, StringComparison.OrdinalIgnoreCase))?.Type).ToArray();
			string src;
			switch (sp.InsertSource)
			{
				case ValuesInsertSource v when v.IsDefaultValues: src = "DEFAULT VALUES"; cols.Clear(); break;
				case ValuesInsertSource v:
					src = "VALUES " + string.Join(", ", v.RowValues.Select(rv => "(" + string.Join(", ", rv.ColumnValues.Select((x, i) => g.Val(x, i < ctypes.Length ? ctypes[i] : null))) + ")"));
					break;
				case SelectInsertSource s:
					g.ItemTypes = ctypes;
					src = g.Query(s.Select, new List<OutCol>());
					break;
				case ExecuteInsertSource e:
					{
						var cap = new Capture();
						Exec(e.Execute, f, cap);
						long total = 0;
						foreach (var row in cap.Rows)
						{
							var g2 = new Gen(this, f);
							for (int i = 0; i < row.Length; i++) g2.WithBind("@p" + i, TFn.FromClr(row[i]));
							total += NonQuery("INSERT INTO " + Gen.Q(tn) + " (" + string.Join(", ", cols.Take(row.Length).Select(Gen.Q)) + ") VALUES (" + string.Join(", ", row.Select((_, i) => "@p" + i)) + ")", g2);
						}
						Count(total, sink);
						return;
					}
				default: throw new TSqlException("Unsupported INSERT source.");
			}
			long n = NonQuery("INSERT INTO " + Gen.Q(tn) + (cols.Count > 0 ? " (" + string.Join(", ", cols.Select(Gen.Q)) + ")" : "") + " " + src, g);
			if (id != null && n > 0) Identity = TFn.ToLong(Rows("SELECT " + Gen.Q(id.Col) + " FROM " + Gen.Q(tn) + " WHERE rowid = last_insert_rowid()")[0][0]);
			Count(n, sink);
		}

		/// <summary>For UPDATE/DELETE ... FROM: the real table and the alias the FROM list gives it.</summary>
		static (string table, string alias) Target(string target, IList<TableReference> refs, bool byTable = false)
		{
			foreach (var r in refs)
			{
				if (r is NamedTableReference n && (byTable ? string.Equals(Gen.Name(n.SchemaObject), target, StringComparison.OrdinalIgnoreCase)
					: string.Equals(n.Alias?.Value ?? Gen.Name(n.SchemaObject), target, StringComparison.OrdinalIgnoreCase)))
					return (Gen.Name(n.SchemaObject), n.Alias?.Value ?? target);
				if (r is JoinTableReference j) { var x = Target(target, new[] { j.FirstTableReference, j.SecondTableReference }, byTable); if (x.table != null) return x; }
				if (r is JoinParenthesisTableReference p) { var x = Target(target, new[] { p.Join }, byTable); if (x.table != null) return x; }
			}
			return byTable ? (null, null) : Target(target, refs, true);
		}

		/// <summary>FROM list of UPDATE/DELETE ... FROM, with the target's table and alias (SQL Server adds the target when the FROM list lacks it).</summary>
		string DmlFrom(Gen g, string tn, FromClause fc, WhereClause wc, out string table, out string alias, out string where)
		{
			(table, alias) = Target(tn, fc.TableReferences);
			var w = new List<BooleanExpression>();
			string extra = "";
			if (table == null) { table = alias = tn; extra = Gen.Q(tn) + ", "; g.Push(g.Table(tn, null)); }
			else g.Push();
			string from = extra + g.From(fc.TableReferences, wc?.SearchCondition, w);
			where = string.Concat(w.Select(x => " AND (" + g.B(x) + ")"));
			return from;
		}

		void Update(UpdateSpecification u, Frame f, IResultSink sink)
		{
			string tn = TargetName(u.Target, f);
			var g = new Gen(this, f);
			var sets = new List<(string col, ScalarExpression e, AssignmentKind k)>();
			foreach (var sc in u.SetClauses)
			{
				if (!(sc is AssignmentSetClause a) || a.Column == null) throw new TSqlException("Unsupported SET clause in UPDATE.");
				sets.Add((a.Column.MultiPartIdentifier.Identifiers.Last().Value, a.NewValue, a.AssignmentKind));
			}
			string SetExpr(string col, ScalarExpression e, AssignmentKind k, List<OutCol> tc, string qual)
			{
				string v = g.Val(e, tc?.FirstOrDefault(x => string.Equals(x.Name, col, StringComparison.OrdinalIgnoreCase))?.Type);
				return k == AssignmentKind.AddEquals ? "t_add(" + qual + Gen.Q(col) + ", " + v + ")" : k == AssignmentKind.SubtractEquals ? "(" + qual + Gen.Q(col) + " - " + v + ")" : v;
			}
			string sql;
			if (u.FromClause == null)
			{
				var src = g.Table(tn, null);
				g.Push(src);
				sql = "UPDATE " + Gen.Q(tn) + " SET " + string.Join(", ", sets.Select(s => Gen.Q(s.col) + " = " + SetExpr(s.col, s.e, s.k, src.Cols, ""))) + (u.WhereClause != null ? " WHERE " + g.B(u.WhereClause.SearchCondition) : "");
				g.Pop();
			}
			else
			{
				string from = DmlFrom(g, tn, u.FromClause, u.WhereClause, out var table, out var alias, out var w);
				var tc = Cols(table);
				sql = "UPDATE " + Gen.Q(table) + " AS [__u] SET " + string.Join(", ", sets.Select(s => Gen.Q(s.col) + " = (SELECT " + SetExpr(s.col, s.e, s.k, tc, Gen.Q(alias) + ".") + " FROM " + from + " WHERE " + Gen.Q(alias) + ".rowid = [__u].rowid" + w + " LIMIT 1)"))
					+ " WHERE [__u].rowid IN (SELECT " + Gen.Q(alias) + ".rowid FROM " + from + " WHERE 1" + w + ")";
				g.Pop();
			}
			Count(NonQuery(sql, g), sink);
		}

		void Delete(DeleteSpecification d, Frame f, IResultSink sink)
		{
			string tn = TargetName(d.Target, f);
			var g = new Gen(this, f);
			string sql;
			if (d.FromClause == null)
			{
				g.Push(g.Table(tn, null));
				sql = "DELETE FROM " + Gen.Q(tn) + (d.WhereClause != null ? " WHERE " + g.B(d.WhereClause.SearchCondition) : "");
			}
			else
			{
				string from = DmlFrom(g, tn, d.FromClause, d.WhereClause, out var table, out var alias, out var w);
				sql = "DELETE FROM " + Gen.Q(table) + " WHERE rowid IN (SELECT " + Gen.Q(alias) + ".rowid FROM " + from + " WHERE 1" + w + ")";
			}
			g.Pop();
			Count(NonQuery(sql, g), sink);
		}

		sealed class Capture : IResultSink
		{
			public readonly List<object[]> Rows = new List<object[]>();
			public void ResultSet(Column[] columns, IEnumerable<object[]> rows) => Rows.AddRange(rows);
			public void RowCount(long count) { }
			public void Message(string text) { }
			public void ReturnStatus(int status) { }
			public void OutputParam(SqlParam param) { }
		}
	}
}
