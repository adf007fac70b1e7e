// Part of the SQL Server stand-in: turns ScriptDom T-SQL fragments into SQLite SQL, typing each expression
// with its T-SQL type name so that result columns go out typed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn
{
	sealed class OutCol { public string Name, Type, Var; public long Pk; }
	sealed class Src { public string Alias, Table; public List<OutCol> Cols; public string Ref => Alias ?? Table; }

	sealed class Gen
	{
		readonly Session session;
		readonly Frame frame;
		public readonly Dictionary<string, object> Binds = new Dictionary<string, object>();
		readonly List<List<Src>> scopes = new List<List<Src>>();
		readonly Dictionary<string, List<OutCol>> ctes = new Dictionary<string, List<OutCol>>(StringComparer.OrdinalIgnoreCase);
		public string[] ItemTypes; // target column types for the items of the next select (insert ... select)
		public Dictionary<TSqlFragment, object> ColVals; // column references bound to the values of one row
		public bool KeyOrder;      // the next select, a statement's own, lists a lone table in key order as SQL Server's clustered scan does

		public Gen(Session s, Frame f) { session = s; frame = f; }
		public Gen WithBind(string n, object v) { Binds[n] = v; return this; }

		public static string Q(string id) => "[" + id + "]";
		public static string Lit(string s) => "'" + s.Replace("'", "''") + "'";
		static bool Eq(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
		public static string Name(SchemaObjectName n) => n.BaseIdentifier.Value;

		public void Push(params Src[] s) => scopes.Add(s.ToList());
		public void Pop() => scopes.RemoveAt(scopes.Count - 1);
		public Src Table(string name, string alias) => new Src { Table = name, Alias = alias, Cols = ctes.TryGetValue(name, out var c) ? c : session.Cols(name) };

		// ---------- queries ----------
		public string With(WithCtesAndXmlNamespaces w)
		{
			if (w == null) return "";
			var parts = new List<string>();
			foreach (var c in w.CommonTableExpressions)
			{
				var o = new List<OutCol>();
				string q = Query(c.QueryExpression, o);
				for (int i = 0; i < c.Columns.Count && i < o.Count; i++) o[i].Name = c.Columns[i].Value;
				ctes[c.ExpressionName.Value] = o;
				parts.Add(Q(c.ExpressionName.Value) + (c.Columns.Count > 0 ? " (" + string.Join(", ", c.Columns.Select(x => Q(x.Value))) + ")" : "") + " AS (" + q + ")");
			}
			return "WITH " + string.Join(", ", parts) + " ";
		}

		public string Query(QueryExpression q, List<OutCol> outs)
		{
			switch (q)
			{
				case QuerySpecification qs: return Spec(qs, outs);
				case QueryParenthesisExpression p:
					return q.OrderByClause == null ? Query(p.QueryExpression, outs) : "SELECT * FROM (" + Query(p.QueryExpression, outs) + ")" + OrderBy(q.OrderByClause);
				case BinaryQueryExpression b:
					var o2 = new List<OutCol>();
					ItemTypes = null; KeyOrder = false;
					string sql = Member(b.FirstQueryExpression, outs) + (b.BinaryQueryExpressionType == BinaryQueryExpressionType.Union ? " UNION " : b.BinaryQueryExpressionType == BinaryQueryExpressionType.Except ? " EXCEPT " : " INTERSECT ")
						+ (b.All ? "ALL " : "") + Member(b.SecondQueryExpression, o2);
					for (int i = 0; i < outs.Count && i < o2.Count; i++)
						if (outs[i] != null && o2[i] != null) outs[i].Type = Merge(outs[i].Type, o2[i].Type);
					return sql + OrderBy(b.OrderByClause);
			}
			throw new TSqlException("Unsupported query: " + q.GetType().Name);
		}
		string Member(QueryExpression q, List<OutCol> outs)
		{
			string s = Query(q, outs);
			return q.OrderByClause != null || (q as QuerySpecification)?.TopRowFilter != null || (q as QuerySpecification)?.UniqueRowFilter == UniqueRowFilter.Distinct ? "SELECT * FROM (" + s + ")" : s;
		}
		string OrderBy(OrderByClause o) => o == null ? "" : " ORDER BY " + string.Join(", ", o.OrderByElements.Select(e => X(e.Expression) + (e.SortOrder == SortOrder.Descending ? " DESC" : "")));

		string Spec(QuerySpecification s, List<OutCol> outs)
		{
			var itemTypes = ItemTypes; ItemTypes = null;
			bool keyOrder = KeyOrder; KeyOrder = false;
			scopes.Add(new List<Src>());
			try
			{
				var where = new List<BooleanExpression>();
				string from = s.FromClause == null ? null : From(s.FromClause.TableReferences, s.WhereClause?.SearchCondition, where);
				if (s.FromClause == null && s.WhereClause != null) where.Add(s.WhereClause.SearchCondition);
				var items = new List<string>();
				foreach (var e in s.SelectElements)
				{
					switch (e)
					{
						case SelectScalarExpression x:
							string sql = X(x.Expression, out var t);
							if (itemTypes != null && items.Count < itemTypes.Length) { sql = Val(x.Expression, sql, t, itemTypes[items.Count]); }
							string name = x.ColumnName?.Value ?? (x.Expression is ColumnReferenceExpression c && c.ColumnType == ColumnType.Regular ? c.MultiPartIdentifier.Identifiers.Last().Value : null);
							items.Add(name != null ? sql + " AS " + Q(name) : sql);
							outs.Add(new OutCol { Name = name ?? "", Type = t });
							break;
						case SelectStarExpression st:
							string qual = st.Qualifier?.Identifiers.Last().Value;
							foreach (var src in scopes.Last().Where(z => qual == null || Eq(z.Ref, qual) || Eq(z.Table, qual)))
							{
								if (src.Cols == null) { items.Add(Q(src.Ref) + ".*"); outs.Add(null); continue; }
								foreach (var col in src.Cols) { items.Add(Q(src.Ref) + "." + Q(col.Name) + " AS " + Q(col.Name)); outs.Add(new OutCol { Name = col.Name, Type = col.Type }); }
							}
							break;
						case SelectSetVariable v:
							items.Add(X(v.Expression, out var vt));
							outs.Add(new OutCol { Var = v.Variable.Name, Type = vt, Name = "" });
							break;
					}
				}
				var sb = new StringBuilder("SELECT ");
				if (s.UniqueRowFilter == UniqueRowFilter.Distinct) sb.Append("DISTINCT ");
				sb.Append(string.Join(", ", items));
				if (from != null) sb.Append(" FROM ").Append(from);
				if (where.Count > 0) sb.Append(" WHERE ").Append(string.Join(" AND ", where.Select(w => "(" + B(w) + ")")));
				if (s.GroupByClause != null) sb.Append(" GROUP BY ").Append(string.Join(", ", s.GroupByClause.GroupingSpecifications.Select(g => g is ExpressionGroupingSpecification eg ? X(eg.Expression) : throw new TSqlException("Unsupported GROUP BY"))));
				if (s.HavingClause != null) sb.Append(" HAVING ").Append(B(s.HavingClause.SearchCondition));
				string body = sb.ToString();
				if (s.OrderByClause != null) sb.Append(OrderBy(s.OrderByClause));
				else if (s.UniqueRowFilter == UniqueRowFilter.Distinct && outs.All(o => o != null)) sb.Append(" ORDER BY " + string.Join(", ", Enumerable.Range(1, items.Count)));
				else if (keyOrder && s.GroupByClause == null && s.FromClause?.TableReferences.Count == 1 && s.FromClause.TableReferences[0] is NamedTableReference && scopes.Last()[0].Cols?.Any(c => c.Pk > 0) == true)
					sb.Append(" ORDER BY " + string.Join(", ", scopes.Last()[0].Cols.Where(c => c.Pk > 0).OrderBy(c => c.Pk).Select(c => Q(scopes.Last()[0].Ref) + "." + Q(c.Name)))); // clustered key order
				var top = s.TopRowFilter;
				if (top != null)
				{
					string n = X(top.Expression);
					if (!top.Percent) sb.Append(" LIMIT " + n);
					else if (n.Trim('(', ')') != "100") sb.Append(" LIMIT (SELECT (count(*) * " + n + " + 99) / 100 FROM (" + body + "))");
				}
				return sb.ToString();
			}
			finally { scopes.RemoveAt(scopes.Count - 1); }
		}

		/// <summary>The FROM list (old *= / =* outer joins become LEFT JOINs); the WHERE conjuncts left go to where.</summary>
		public string From(IList<TableReference> refs, BooleanExpression w, List<BooleanExpression> where)
		{
			var conj = new List<BooleanExpression>();
			Flatten(w, conj);
			var oj = conj.OfType<BooleanComparisonExpression>().Where(b => b.ComparisonType == BooleanComparisonType.LeftOuterJoin || b.ComparisonType == BooleanComparisonType.RightOuterJoin).ToList();
			if (oj.Count == 0) { where.AddRange(conj); return string.Join(", ", refs.Select(T)); }
			string RefName(TableReference t) => t is NamedTableReference n ? (n.Alias?.Value ?? Name(n.SchemaObject)) : (t as TableReferenceWithAlias)?.Alias?.Value;
			var inner = new Dictionary<TableReference, List<BooleanExpression>>();
			foreach (var b in oj)
			{
				var side = b.ComparisonType == BooleanComparisonType.LeftOuterJoin ? b.SecondExpression : b.FirstExpression;
				string q = Quals(side).FirstOrDefault();
				var r = refs.FirstOrDefault(t => Eq(RefName(t), q)) ?? throw new TSqlException("Outer join column must be qualified with its table.");
				if (!inner.TryGetValue(r, out var l)) inner[r] = l = new List<BooleanExpression>();
				l.Add(b); conj.Remove(b);
			}
			foreach (var c in conj.ToList())
			{
				var cv = new ColVisitor(); c.Accept(cv);
				var qs = cv.Quals.Select((x, i) => x ?? Owner(cv.Names[i], refs, RefName)).ToList();	// an unqualified column belongs to the one table that has it
				var r = inner.Keys.FirstOrDefault(t => qs.Count > 0 && qs.All(x => x != null && Eq(x, RefName(t))));
				if (r != null) { inner[r].Add(c); conj.Remove(c); }
			}
			where.AddRange(conj);
			string sql = string.Join(", ", refs.Where(r => !inner.ContainsKey(r)).Select(T));
			foreach (var kv in inner) sql += " LEFT JOIN " + T(kv.Key) + " ON " + string.Join(" AND ", kv.Value.Select(b => "(" + B(b) + ")"));
			return sql;
		}
		static void Flatten(BooleanExpression b, List<BooleanExpression> l)
		{
			if (b == null) return;
			if (b is BooleanBinaryExpression bb && bb.BinaryExpressionType == BooleanBinaryExpressionType.And) { Flatten(bb.FirstExpression, l); Flatten(bb.SecondExpression, l); }
			else if (b is BooleanParenthesisExpression p && p.Expression is BooleanBinaryExpression pb && pb.BinaryExpressionType == BooleanBinaryExpressionType.And) Flatten(p.Expression, l);
			else l.Add(b);
		}
		sealed class ColVisitor : TSqlFragmentVisitor
		{
			public readonly List<string> Quals = new List<string>(), Names = new List<string>();
			public override void Visit(ColumnReferenceExpression c)
			{
				var ids = c.MultiPartIdentifier?.Identifiers;
				if (ids != null) { Quals.Add(ids.Count > 1 ? ids[ids.Count - 2].Value : null); Names.Add(ids[ids.Count - 1].Value); }
			}
		}
		string Owner(string col, IList<TableReference> refs, Func<TableReference, string> refName)
		{
			var has = refs.OfType<NamedTableReference>().Where(n => { string t = Name(n.SchemaObject); return (ctes.TryGetValue(t, out var c) ? c : session.Cols(t))?.Any(x => Eq(x.Name, col)) == true; }).ToList();
			return has.Count == 1 ? refName(has[0]) : null;
		}
		static List<string> Quals(TSqlFragment f) { var v = new ColVisitor(); f.Accept(v); return v.Quals; }
		sealed class RefVisitor<T> : TSqlFragmentVisitor where T : TSqlFragment
		{
			public readonly List<T> Found = new List<T>();
			public override void Visit(TSqlFragment f) { if (f is T t) Found.Add(t); }
			public override void ExplicitVisit(ScalarSubquery q) { if (typeof(T) != typeof(ColumnReferenceExpression)) base.ExplicitVisit(q); }
		}
		/// <summary>The fragments of type T in f (column references not inside subqueries).</summary>
		public static List<T> Refs<T>(TSqlFragment f) where T : TSqlFragment { var v = new RefVisitor<T>(); f.Accept(v); return v.Found; }

		string T(TableReference t)
		{
			var scope = scopes.Last();
			switch (t)
			{
				case NamedTableReference n:
					{
						string name = Name(n.SchemaObject), alias = n.Alias?.Value;
						scope.Add(Table(name, alias));
						return Q(name) + (alias != null ? " AS " + Q(alias) : "");
					}
				case VariableTableReference v:
					{
						string name = frame.Table(v.Variable.Name), alias = v.Alias?.Value;
						scope.Add(Table(name, alias));
						return Q(name) + (alias != null ? " AS " + Q(alias) : "");
					}
				case QueryDerivedTable d:
					{
						var o = new List<OutCol>();
						string sql = Query(d.QueryExpression, o);
						for (int i = 0; i < d.Columns.Count && i < o.Count; i++) if (o[i] != null) o[i].Name = d.Columns[i].Value;
						scope.Add(new Src { Alias = d.Alias.Value, Cols = o.Any(x => x == null) ? null : o });
						return "(" + sql + ") AS " + Q(d.Alias.Value);
					}
				case QualifiedJoin j:
					{
						string a = T(j.FirstTableReference), b = T(j.SecondTableReference);
						string k = j.QualifiedJoinType == QualifiedJoinType.LeftOuter ? " LEFT JOIN " : j.QualifiedJoinType == QualifiedJoinType.RightOuter ? " RIGHT JOIN " : j.QualifiedJoinType == QualifiedJoinType.FullOuter ? " FULL JOIN " : " JOIN ";
						return a + k + b + " ON " + B(j.SearchCondition);
					}
				case UnqualifiedJoin u when u.UnqualifiedJoinType == UnqualifiedJoinType.CrossJoin:
					return T(u.FirstTableReference) + " CROSS JOIN " + T(u.SecondTableReference);
				case JoinParenthesisTableReference p: return "(" + T(p.Join) + ")";
			}
			throw new TSqlException("Unsupported table reference: " + t.GetType().Name);
		}

		string Resolve(string qual, string col)
		{
			for (int i = scopes.Count - 1; i >= 0; i--)
				foreach (var s in scopes[i])
				{
					if (qual != null && !Eq(s.Ref, qual) && !Eq(s.Table, qual)) continue;
					var c = s.Cols?.FirstOrDefault(x => Eq(x.Name, col));
					if (c != null) return c.Type;
					if (qual != null) return null;
				}
			return null;
		}

		// ---------- scalar expressions ----------
		public string X(ScalarExpression e) => X(e, out _);

		/// <summary>sql for a value going into a column of type target (dates normalised, strings converted to numbers).</summary>
		public string Val(ScalarExpression e, string sql, string t, string target)
		{
			if (target == null || e is NullLiteral) return sql;
			if (TFn.IsDate(target) && !TFn.IsDate(t)) return DtWrap(e, sql);
			int pt = TFn.Prec(target), ps = TFn.Prec(t);
			if (pt > 0 && (ps == 0 || pt == 1 || pt == 7 || pt == 8 || (pt < 7 && ps > 5))) return "t_convert(" + Lit(target) + ", " + sql + ", NULL, NULL)"; // rounded as SQL Server stores it
			return sql;
		}
		public string Val(ScalarExpression e, string target) => Val(e, X(e, out var t), t, target);
		string DtWrap(ScalarExpression e, string sql) =>
			e is StringLiteral s && TFn.TryDate(s.Value) is DateTime d ? Lit(TFn.DtStr(d)) : "t_dt(" + sql + ")";

		public string X(ScalarExpression e, out string t)
		{
			t = null;
			switch (e)
			{
				case ColumnReferenceExpression c:
					{
						if (c.ColumnType == ColumnType.Wildcard) return "*";
						if (ColVals != null && ColVals.TryGetValue(c, out var cv)) { string p = "@v" + Binds.Count; Binds[p] = cv; return p; }
						var ids = c.MultiPartIdentifier.Identifiers;
						string col = ids[ids.Count - 1].Value, q = ids.Count > 1 ? ids[ids.Count - 2].Value : null;
						t = Resolve(q, col);
						return q != null ? Q(q) + "." + Q(col) : Q(col);
					}
				case IntegerLiteral i: t = long.TryParse(i.Value, out var iv) && (iv > int.MaxValue) ? "bigint" : "int"; return i.Value;
				case NumericLiteral n:
					{
						string v = n.Value; int dot = v.IndexOf('.');
						t = "decimal(" + Math.Max(1, v.Replace(".", "").Length) + "," + (dot < 0 ? 0 : v.Length - dot - 1) + ")";
						return v.StartsWith(".") ? "0" + v : v;
					}
				case RealLiteral r: t = "float"; return r.Value;
				case MoneyLiteral m: t = "money"; return m.Value.TrimStart('$');
				case StringLiteral s: t = (s.IsNational ? "nvarchar(" : "varchar(") + Math.Max(1, s.Value.Length) + ")"; return Lit(s.Value);
				case NullLiteral _: return "NULL";
				case DefaultLiteral _: return "NULL";
				case BinaryLiteral b: t = "varbinary"; return "X'" + (b.Value.StartsWith("0x", StringComparison.OrdinalIgnoreCase) ? b.Value.Substring(2) : b.Value) + "'";
				case VariableReference v:
					{
						var x = frame.Get(v.Name);
						t = x.Type;
						string p = "@v" + Binds.Count;
						Binds[p] = x.Value;
						return p;
					}
				case GlobalVariableExpression g:
					switch (g.Name.ToLowerInvariant())
					{
						case "@@identity": t = "numeric(38,0)"; return session.Identity?.ToString() ?? "NULL";
						case "@@rowcount": t = "int"; return session.RowCountVar.ToString();
						case "@@error": t = "int"; return session.Error.ToString();
						case "@@trancount": t = "int"; return session.TranCount.ToString();
						case "@@fetch_status": t = "int"; return session.FetchStatus.ToString();
						// @@spid is fixed at 51, and every global variable not listed yields one
						// constant nvarchar string, whereas SQL Server gives each of them its own
						// live value.
						case "@@spid": t = "int"; return "51";
					}
					t = "nvarchar(128)"; return "'GMIS'";
				case ParenthesisExpression p: return "(" + X(p.Expression, out t) + ")";
				case UnaryExpression u:
					{
						string a = X(u.Expression, out t);
						return u.UnaryExpressionType == UnaryExpressionType.Negative ? "(-" + a + ")" : u.UnaryExpressionType == UnaryExpressionType.BitwiseNot ? "(~" + a + ")" : a;
					}
				case BinaryExpression b: return Bin(b, out t);
				case FunctionCall f: return Func(f, out t);
				case LeftFunctionCall l: { string a = X(l.Parameters[0], out var ta); t = StrOf(ta); return "t_left(" + a + ", " + X(l.Parameters[1]) + ")"; }
				case RightFunctionCall r: { string a = X(r.Parameters[0], out var ta); t = StrOf(ta); return "t_right(" + a + ", " + X(r.Parameters[1]) + ")"; }
				case ConvertCall cv: return Conv(cv.DataType, cv.Parameter, cv.Style, out t);
				case CastCall cc: return Conv(cc.DataType, cc.Parameter, null, out t);
				case TryConvertCall tc: return Conv(tc.DataType, tc.Parameter, tc.Style, out t);
				case TryCastCall tcc: return Conv(tcc.DataType, tcc.Parameter, null, out t);
				case SearchedCaseExpression sc:
					{
						var sb = new StringBuilder("CASE");
						var ts = new List<string>();
						foreach (var w in sc.WhenClauses) { sb.Append(" WHEN ").Append(B(w.WhenExpression)).Append(" THEN ").Append(X(w.ThenExpression, out var tt)); ts.Add(tt); }
						if (sc.ElseExpression != null) { sb.Append(" ELSE ").Append(X(sc.ElseExpression, out var te)); ts.Add(te); }
						t = Widest(ts); return sb.Append(" END").ToString();
					}
				case SimpleCaseExpression sc:
					{
						string inp = X(sc.InputExpression, out var ti);
						var sb = new StringBuilder("CASE (" + inp + ")" + (TFn.IsNum(ti) ? "" : " COLLATE TCI"));
						var ts = new List<string>();
						foreach (var w in sc.WhenClauses) { string wx = X(w.WhenExpression, out var tw); sb.Append(" WHEN ").Append(TFn.IsNum(ti) && TFn.IsStr(tw) ? "CAST(" + wx + " AS NUMERIC)" : wx).Append(" THEN ").Append(X(w.ThenExpression, out var tt)); ts.Add(tt); }
						if (sc.ElseExpression != null) { sb.Append(" ELSE ").Append(X(sc.ElseExpression, out var te)); ts.Add(te); }
						t = Widest(ts); return sb.Append(" END").ToString();
					}
				case CoalesceExpression co:
					{
						var ts = new List<string>();
						string s = "coalesce(" + string.Join(", ", co.Expressions.Select(x => { var r = X(x, out var tt); ts.Add(tt); return r; })) + ")";
						t = Widest(ts); return s;
					}
				case NullIfExpression ni: return "nullif(" + X(ni.FirstExpression, out t) + ", " + X(ni.SecondExpression) + ")";
				case IIfCall ii:
					{
						string s = "CASE WHEN " + B(ii.Predicate) + " THEN " + X(ii.ThenExpression, out var a) + " ELSE " + X(ii.ElseExpression, out var b) + " END";
						t = Widest(new List<string> { a, b }); return s;
					}
				case ScalarSubquery sq:
					{
						var o = new List<OutCol>();
						string s = Query(sq.QueryExpression, o);
						t = o.Count > 0 ? o[0]?.Type : null;
						return "(" + s + ")";
					}
				case ParameterlessCall pc:
					if (pc.ParameterlessCallType == ParameterlessCallType.CurrentTimestamp) { t = "datetime"; return "t_getdate()"; }
					t = "nvarchar(128)"; return "'dbo'";
			}
			throw new TSqlException("Unsupported expression: " + e.GetType().Name);
		}

		static string StrOf(string t) => t != null && TFn.BaseName(t).StartsWith("n") ? "nvarchar" : "varchar";
		static string Widest(List<string> ts) => ts.Aggregate((string)null, Merge);
		/// <summary>The type of values of types a and b together (CASE branches, UNION members): SQL Server's precedence, strings as long as the longest.</summary>
		public static string Merge(string a, string b)
		{
			if (a == null || b == null) return a ?? b;
			if (TFn.IsStr(a) && TFn.IsStr(b))
			{
				string ba = TFn.BaseName(a), bb = TFn.BaseName(b);
				if (ba.Contains("text") || bb.Contains("text")) return ba.StartsWith("n") || bb.StartsWith("n") ? "ntext" : "text";
				int la = Len(a), lb = Len(b);
				return StrOf(ba.StartsWith("n") ? a : b) + (la > 0 && lb > 0 ? "(" + Math.Max(la, lb) + ")" : "");
			}
			if (TFn.IsDate(a) || TFn.IsDate(b)) return TFn.IsDate(a) ? a : b;
			return TFn.Prec(b) > TFn.Prec(a) ? b : a;
		}
		static int Len(string t) => t.Contains("(") && int.TryParse(t.Substring(t.IndexOf('(') + 1).TrimEnd(')'), out var n) ? n : 0;
		static string NumT(string a, string b, char op = '+')
		{
			if (a == null || b == null) return a ?? b;
			string w = TFn.Prec(b) > TFn.Prec(a) ? b : a;
			if (TFn.Prec(w) != 8) return w;
			(int p, int s) D(string t)
			{
				switch (TFn.BaseName(t)) { case "bigint": return (19, 0); case "int": case "integer": return (10, 0); case "smallint": return (5, 0); case "tinyint": return (3, 0); case "bit": return (1, 0); case "money": case "smallmoney": return (19, 4); }
				var a2 = t.Contains("(") ? t.Substring(t.IndexOf('(') + 1).TrimEnd(')').Split(',') : new string[0];
				return (a2.Length > 0 && int.TryParse(a2[0], out var pp) ? pp : 18, a2.Length > 1 && int.TryParse(a2[1], out var ss) ? ss : 0);
			}
			var (p1, s1) = D(a); var (p2, s2) = D(b);
			int sc, pr;
			if (op == '*') { pr = p1 + p2 + 1; sc = s1 + s2; }
			else if (op == '/') { sc = Math.Max(6, s1 + p2 + 1); pr = p1 - s1 + s2 + sc; }
			else { sc = Math.Max(s1, s2); pr = Math.Max(p1 - s1, p2 - s2) + sc + 1; }
			pr = Math.Min(38, pr); sc = Math.Min(sc, pr);
			return "decimal(" + pr + "," + sc + ")";
		}

		string Bin(BinaryExpression b, out string t)
		{
			string x = X(b.FirstExpression, out var ta), y = X(b.SecondExpression, out var tb);
			switch (b.BinaryExpressionType)
			{
				case BinaryExpressionType.Add:
					if (TFn.IsDate(ta) && TFn.IsNum(tb)) { t = ta; return "t_dateadd('dd', " + y + ", " + x + ")"; }
					if (TFn.IsNum(ta) && TFn.IsNum(tb)) { t = NumT(ta, tb); return "(" + x + " + " + y + ")"; }
					if (TFn.IsStr(ta) && TFn.IsStr(tb)) { t = StrOf(TFn.BaseName(ta).StartsWith("n") ? ta : tb); return "(" + x + " || " + y + ")"; }
					t = TFn.IsNum(ta) || TFn.IsNum(tb) ? NumT(TFn.IsNum(ta) ? ta : null, TFn.IsNum(tb) ? tb : null) : ta != null && tb != null ? StrOf(ta) : null;
					return "t_add(" + x + ", " + y + ")";
				case BinaryExpressionType.Subtract:
					if (TFn.IsDate(ta) && TFn.IsNum(tb)) { t = ta; return "t_dateadd('dd', -(" + y + "), " + x + ")"; }
					t = NumT(ta, tb); return "(" + x + " - " + y + ")";
				case BinaryExpressionType.Multiply: t = NumT(ta, tb, '*'); return "(" + x + " * " + y + ")";
				case BinaryExpressionType.Divide:
					// Decimal and money quotients are computed in floating point here, so their
					// last digits can differ from SQL Server's exact decimal division.
					t = NumT(ta, tb, '/');
					// decimal, float and money divide exactly; only integers divide as integers (whole decimals are stored as SQLite integers)
					return TFn.Prec(t) > 5 ? "(CAST(" + x + " AS REAL) / " + y + ")" : "(" + x + " / " + y + ")";
				case BinaryExpressionType.Modulo: t = NumT(ta, tb); return "(" + x + " % " + y + ")";
				case BinaryExpressionType.BitwiseAnd: t = NumT(ta, tb); return "(" + x + " & " + y + ")";
				case BinaryExpressionType.BitwiseOr: t = NumT(ta, tb); return "(" + x + " | " + y + ")";
				default: t = NumT(ta, tb); return "((" + x + " | " + y + ") - (" + x + " & " + y + "))";
			}
		}

		string Conv(DataTypeReference dt, ScalarExpression p, ScalarExpression style, out string t)
		{
			t = session.TypeName(dt, true);
			string a = X(p, out var ts);
			return "t_convert(" + Lit(t) + ", " + a + ", " + (style != null ? X(style) : "NULL") + ", " + (ts != null ? Lit(ts) : "NULL") + ")";
		}

		static string PartName(ScalarExpression e) =>
			e is ColumnReferenceExpression c ? c.MultiPartIdentifier.Identifiers[0].Value : e is IdentifierLiteral il ? il.Value : e is StringLiteral s ? s.Value : throw new TSqlException("Invalid datepart.");

		string Func(FunctionCall f, out string t)
		{
			string n = f.FunctionName.Value.ToLowerInvariant();
			var ps = f.Parameters;
			var ts = new string[ps.Count];
			string[] A(int from = 0) => ps.Skip(from).Select((p, i) => X(p, out ts[i + from])).ToArray();
			string Call(string name, string[] a) => name + "(" + string.Join(", ", a) + ")";
			string over = f.OverClause == null ? "" : " OVER (" + (f.OverClause.Partitions.Count > 0 ? "PARTITION BY " + string.Join(", ", f.OverClause.Partitions.Select(X)) : "") + OrderBy(f.OverClause.OrderByClause) + ")";
			string distinct = f.UniqueRowFilter == UniqueRowFilter.Distinct ? "DISTINCT " : "";
			string[] a0;
			t = null;
			switch (n)
			{
				// GETUTCDATE maps to the same local-time t_getdate as GETDATE, unlike SQL Server,
				// where it returns UTC; SYSDATETIME is also typed datetime here rather than
				// datetime2.
				case "getdate": case "getutcdate": case "sysdatetime": case "current_timestamp": t = "datetime"; return "t_getdate()";
				case "isnull": a0 = A(); t = ts[0] ?? ts[1]; return Call("ifnull", new[] { a0[0], TFn.IsStr(ts[0]) && TFn.IsNum(ts[1]) ? "cast(" + a0[1] + " as text)" : Val(ps[1], a0[1], ts[1], ts[0]) }); // isnull(char, 0) is a string, as SQL Server types it
				case "len": t = "int"; return Call("t_len", A());
				// DATALENGTH becomes SQLite's length, which counts the characters of text, whereas
				// SQL Server counts bytes, two per character for nvarchar.
				case "datalength": t = "int"; return Call("length", A());
				case "substring": a0 = A(); t = StrOf(ts[0]); return Call("substr", a0);
				case "charindex": case "patindex": t = "int"; return Call("t_" + n, A());
				case "replace": case "stuff": case "replicate": case "reverse": a0 = A(); t = StrOf(ts[0]); return Call("t_" + n, a0);
				case "left": case "right": a0 = A(); t = StrOf(ts[0]); return Call("t_" + n, a0);
				case "ltrim": case "rtrim": case "upper": case "lower": a0 = A(); t = StrOf(ts[0]); return Call(n, a0);
				case "space": t = "varchar"; return Call("t_space", A());
				case "str": t = "varchar"; return Call("t_str", A());
				case "newid": t = "uniqueidentifier"; return "t_newid()";
				case "datediff": t = "int"; return Call("t_datediff", new[] { Lit(PartName(ps[0])) }.Concat(A(1)).ToArray());
				case "dateadd": t = "datetime"; return Call("t_dateadd", new[] { Lit(PartName(ps[0])) }.Concat(A(1)).ToArray());
				case "datepart": t = "int"; return Call("t_datepart", new[] { Lit(PartName(ps[0])) }.Concat(A(1)).ToArray());
				case "year": case "month": case "day": t = "int"; return Call("t_datepart", new[] { Lit(n) }.Concat(A()).ToArray());
				case "abs": a0 = A(); t = ts[0]; return Call("abs", a0);
				case "round": case "floor": case "ceiling": case "sign": a0 = A(); t = ts[0]; return Call("t_" + n, a0);
				case "power": case "sqrt": t = "float"; return Call("t_" + n, A());
				case "isnumeric": t = "int"; return Call("t_isnumeric", A());
				case "ascii": case "unicode": t = "int"; return Call("unicode", A());
				case "char": case "nchar": t = n + "(1)"; return Call("char", A());
				case "count": case "count_big": t = n == "count" ? "int" : "bigint"; return "count(" + distinct + string.Join(", ", A()) + ")" + over;
				case "sum": case "avg": case "min": case "max":
					a0 = A();
					t = ts[0];
					if (n == "sum" && (TFn.BaseName(t) == "decimal" || TFn.BaseName(t) == "numeric")) t = "decimal(38," + (t.Contains(",") ? t.Split(',')[1].TrimEnd(')') : "0") + ")";
					if (n != "min" && n != "max" && (TFn.BaseName(t) == "tinyint" || TFn.BaseName(t) == "smallint" || TFn.BaseName(t) == "bit")) t = "int";
					return n + "(" + distinct + string.Join(", ", a0) + ")" + over;
				case "row_number": case "rank": case "dense_rank": t = "bigint"; return n + "()" + over;
				case "scope_identity": t = "numeric(38,0)"; return session.Identity?.ToString() ?? "NULL";
				case "ident_current":
					{
						t = "numeric(38,0)";
						string tb = (ps[0] as StringLiteral)?.Value;
						var id = tb == null ? null : session.Ident(tb);
						// IDENT_CURRENT is taken as the largest value now in the identity column,
						// whereas SQL Server returns the last identity generated for the table,
						// which can be higher once the top rows have been deleted.
						return id == null ? "NULL" : "(SELECT max(" + Q(id.Col) + ") FROM " + Q(tb) + ")";
					}
				case "object_id":
					{
						t = "int";
						string on = (ps[0] as StringLiteral)?.Value ?? "";
						on = on.Substring(on.LastIndexOf('.') + 1).Trim('[', ']');
						// A temp-table name gives 1 when the table exists, not a real object id as
						// in SQL Server.
						return on.StartsWith("#") ? (session.Exists(on) ? "1" : "NULL") : "(SELECT id FROM sysobjects WHERE name = " + Lit(on) + " COLLATE NOCASE)";
					}
				// OBJECTPROPERTY gives 1 for any object and property, unlike SQL Server, which
				// evaluates the property.
				case "objectproperty": t = "int"; return "1";
				case "error_message": t = "nvarchar(2048)"; return Lit(session.LastError ?? "");
				case "error_number": t = "int"; return session.Error.ToString();
				case "db_name": t = "nvarchar(128)"; return "'gmis'";
				// The database, user, host and application names are fixed literals here, unlike
				// SQL Server, which reports the values of the live connection.
				case "user_name": case "suser_sname": case "suser_name": case "host_name": case "app_name": t = "nvarchar(128)"; return "'dbo'";
			}
			a0 = A();
			t = ts.FirstOrDefault();
			return n + "(" + distinct + string.Join(", ", a0) + ")" + over;
		}

		// ---------- predicates ----------
		public string B(BooleanExpression b)
		{
			switch (b)
			{
				case BooleanComparisonExpression c:
					{
						string x = X(c.FirstExpression, out var ta), y = X(c.SecondExpression, out var tb);
						if (TFn.IsDate(ta) && !TFn.IsDate(tb)) y = DtWrap(c.SecondExpression, y);
						else if (TFn.IsDate(tb) && !TFn.IsDate(ta)) x = DtWrap(c.FirstExpression, x);
						else if (TFn.IsNum(ta) && TFn.IsStr(tb)) y = "CAST(" + y + " AS NUMERIC)";	// the string side converts to the number (len(x)='3')
						else if (TFn.IsNum(tb) && TFn.IsStr(ta)) x = "CAST(" + x + " AS NUMERIC)";
						string op;
						switch (c.ComparisonType)
						{
							case BooleanComparisonType.GreaterThan: op = ">"; break;
							case BooleanComparisonType.LessThan: op = "<"; break;
							case BooleanComparisonType.GreaterThanOrEqualTo: case BooleanComparisonType.NotLessThan: op = ">="; break;
							case BooleanComparisonType.LessThanOrEqualTo: case BooleanComparisonType.NotGreaterThan: op = "<="; break;
							case BooleanComparisonType.NotEqualToBrackets: case BooleanComparisonType.NotEqualToExclamation: op = "<>"; break;
							default: op = "="; break;
						}
						bool str = !(TFn.IsNum(ta) || TFn.IsNum(tb) || TFn.IsDate(ta) || TFn.IsDate(tb));
						return x + " " + op + " " + (str ? "(" + y + ") COLLATE TCI" : y);
					}
				case BooleanBinaryExpression bb: return "(" + B(bb.FirstExpression) + (bb.BinaryExpressionType == BooleanBinaryExpressionType.And ? " AND " : " OR ") + B(bb.SecondExpression) + ")";
				case BooleanNotExpression nt: return "NOT (" + B(nt.Expression) + ")";
				case BooleanParenthesisExpression p: return "(" + B(p.Expression) + ")";
				case BooleanIsNullExpression i: return X(i.Expression) + (i.IsNot ? " IS NOT NULL" : " IS NULL");
				case InPredicate ip:
					{
						string x = X(ip.Expression, out var ta);
						string body = ip.Subquery != null ? Query(ip.Subquery.QueryExpression, new List<OutCol>()) : string.Join(", ", ip.Values.Select(v => TFn.IsDate(ta) ? Val(v, ta) : X(v)));
						return (TFn.IsNum(ta) || TFn.IsDate(ta) ? x : "(" + x + ") COLLATE TCI") + (ip.NotDefined ? " NOT IN (" : " IN (") + body + ")";
					}
				case LikePredicate lp:
					return (lp.NotDefined ? "NOT " : "") + "t_like(" + X(lp.FirstExpression) + ", " + X(lp.SecondExpression) + (lp.EscapeExpression != null ? ", " + X(lp.EscapeExpression) : "") + ")";
				case ExistsPredicate ep: return "EXISTS (" + Query(ep.Subquery.QueryExpression, new List<OutCol>()) + ")";
				case BooleanTernaryExpression bt:
					{
						string x = X(bt.FirstExpression, out var ta);
						string lo = TFn.IsDate(ta) ? Val(bt.SecondExpression, ta) : X(bt.SecondExpression), hi = TFn.IsDate(ta) ? Val(bt.ThirdExpression, ta) : X(bt.ThirdExpression);
						return (TFn.IsNum(ta) || TFn.IsDate(ta) ? x : "(" + x + ") COLLATE TCI") + (bt.TernaryExpressionType == BooleanTernaryExpressionType.NotBetween ? " NOT BETWEEN " : " BETWEEN ") + lo + " AND " + hi;
					}
				case SubqueryComparisonPredicate sp when sp.ComparisonType == BooleanComparisonType.Equals && sp.SubqueryComparisonPredicateType != SubqueryComparisonPredicateType.All:
					// Only = ANY/SOME is translated, as IN; other subquery comparisons, which SQL
					// Server supports, fall through to the unsupported-condition error.
					return "(" + X(sp.Expression) + ") COLLATE TCI IN (" + Query(sp.Subquery.QueryExpression, new List<OutCol>()) + ")";
			}
			throw new TSqlException("Unsupported condition: " + b.GetType().Name);
		}
	}
}
