// Part of the SQL Server stand-in: T-SQL type names, value conversions and built-in functions
// registered on each SQLite connection (dates are kept as text 'yyyy-MM-dd HH:mm:ss.fff').
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
	/// <summary>
	/// Maps T-SQL type names to precision ranks, SqlType values and Column metadata, and converts
	/// values among the SQLite storage forms (long, double, string, byte[], null), T-SQL types and
	/// CLR types. Date-part arithmetic, a cached LIKE-to-regex translation and formatting helpers
	/// feed Register, which installs the TCI collation and the t_* scalar functions on a
	/// SqliteConnection. F turns DBNull arguments into null before each function runs and turns a
	/// null result back into DBNull. Register has to run on a connection before SQL that calls
	/// these names is executed there.
	/// </summary>
	static class TFn
	{
		static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
		static readonly CultureInfo ZhC = ((Func<CultureInfo>)(() => { try { return CultureInfo.GetCultureInfo("zh-CN"); } catch (CultureNotFoundException) { return CultureInfo.InvariantCulture; } }))();
		static readonly CompareInfo Zh = ZhC.CompareInfo;
		const string DtFmt = "yyyy-MM-dd HH:mm:ss.fff";
		static readonly DateTime Base1900 = new DateTime(1900, 1, 1);

		// ---- T-SQL type names ("varchar(10)", "decimal(10,2)", "int") ----
		public static string BaseName(string t)
		{
			if (t == null) return null;
			int i = t.IndexOf('(');
			return (i < 0 ? t : t.Substring(0, i)).Trim().ToLowerInvariant();
		}
		static int[] Args(string t)
		{
			int i = t == null ? -1 : t.IndexOf('(');
			if (i < 0) return new int[0];
			return t.Substring(i + 1).TrimEnd(')', ' ').Split(',').Select(a => int.TryParse(a.Trim(), out var n) ? n : 0).ToArray();
		}
		public static bool IsStr(string t) { switch (BaseName(t)) { case "varchar": case "nvarchar": case "char": case "nchar": case "text": case "ntext": case "sysname": case "xml": return true; } return false; }
		public static bool IsDate(string t) { switch (BaseName(t)) { case "datetime": case "smalldatetime": case "date": case "datetime2": case "time": return true; } return false; }
		public static bool IsNum(string t) => Prec(t) > 0;
		public static int Prec(string t)
		{
			switch (BaseName(t))
			{
				case "float": return 10; case "real": return 9; case "decimal": case "numeric": return 8; case "money": case "smallmoney": return 7;
				case "bigint": return 5; case "int": case "integer": return 4; case "smallint": return 3; case "tinyint": return 2; case "bit": return 1;
			}
			return 0;
		}
		static bool IsInt(string b) => b == "int" || b == "integer" || b == "bigint" || b == "smallint" || b == "tinyint";

		public static SqlType Sql(string t)
		{
			switch (BaseName(t))
			{
				case "int": case "integer": return SqlType.Int; case "bigint": return SqlType.BigInt; case "smallint": return SqlType.SmallInt;
				case "tinyint": return SqlType.TinyInt; case "bit": return SqlType.Bit; case "decimal": case "numeric": return SqlType.Decimal;
				case "money": case "smallmoney": return SqlType.Money; case "float": return SqlType.Float; case "real": return SqlType.Real;
				case "datetime": case "smalldatetime": case "date": case "datetime2": case "time": return SqlType.DateTime;
				case "varchar": return SqlType.VarChar; case "char": return SqlType.Char; case "nchar": return SqlType.NChar;
				case "text": return SqlType.Text; case "ntext": case "xml": return SqlType.NText;
				case "varbinary": case "binary": case "timestamp": case "rowversion": return SqlType.VarBinary; case "image": return SqlType.Image;
				case "uniqueidentifier": return SqlType.UniqueIdentifier;
			}
			return SqlType.NVarChar;
		}

		public static Column Col(string name, string t)
		{
			var c = new Column { Name = name ?? "", Type = Sql(t) };
			var a = Args(t);
			if (c.Type == SqlType.Decimal) { c.Precision = (byte)(a.Length > 0 ? a[0] : 18); c.Scale = (byte)(a.Length > 1 ? a[1] : 0); }
			else if (c.Type == SqlType.Money) { c.Precision = 19; c.Scale = 4; }
			else if (a.Length > 0) c.Length = a[0];
			if (BaseName(t) == "sysname") c.Length = 128;
			return c;
		}

		public static string TypeOfValue(object v)
		{
			switch (v) { case long l: return l > int.MaxValue || l < int.MinValue ? "bigint" : "int"; case double _: return "float"; case byte[] _: return "varbinary"; }
			return "nvarchar";
		}

		// ---- conversions ----
		public static object N(object v) => v is DBNull ? null : v;

		public static long ToLong(object v)
		{
			switch (v)
			{
				case long l: return l;
				case double d: return (long)Math.Truncate(d);
				case bool b: return b ? 1 : 0;
				case string s:
					s = s.Trim();
					if (s == "") return 0;
					if (long.TryParse(s, NumberStyles.Integer, Inv, out var r)) return r;
					// A string with a fraction, such as '1.5', is truncated to 1 here, whereas SQL
					// Server's conversion of that varchar to int fails with error 245; only text
					// that parses as neither an integer nor a number throws.
					if (double.TryParse(s, NumberStyles.Float, Inv, out var x)) return (long)Math.Truncate(x);
					throw new TSqlException("Conversion failed when converting the varchar value '" + s + "' to data type int.", 245);
			}
			return Convert.ToInt64(v, Inv);
		}
		public static double ToDouble(object v)
		{
			switch (v)
			{
				case long l: return l;
				case double d: return d;
				case string s:
					s = s.Trim();
					if (s == "") return 0;
					if (double.TryParse(s.TrimStart('$'), NumberStyles.Float, Inv, out var x)) return x;
					throw new TSqlException("Error converting data type varchar to numeric.", 8114);
			}
			return Convert.ToDouble(v, Inv);
		}
		static readonly string[] DtFormats = { DtFmt, "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-dd", "yyyyMMdd", "yyyyMMdd HH:mm:ss", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-ddTHH:mm:ss.fff", "yyyy/MM/dd", "yyyy/MM/dd HH:mm:ss", "yyyy.MM.dd" };
		public static DateTime? TryDate(object v)
		{
			switch (v)
			{
				case string s:
					s = s.Trim();
					if (s.Length == 0) return Base1900;
					if (DateTime.TryParseExact(s, DtFormats, Inv, DateTimeStyles.AllowWhiteSpaces, out var d)) return d;
					if (DateTime.TryParse(s, Inv, DateTimeStyles.AllowWhiteSpaces, out d)) return d;
					if (DateTime.TryParse(s, ZhC, DateTimeStyles.AllowWhiteSpaces, out d)) return d;
					return null;
				case long l: return Base1900.AddDays(l);
				case double x: return Base1900.AddDays(x);
			}
			return null;
		}
		public static DateTime ToDate(object v) => TryDate(v) ?? throw new TSqlException("Conversion failed when converting date and/or time from character string.", 241);
		public static string DtStr(DateTime d) => d.ToString(DtFmt, Inv);

		static readonly string[] Mon = { "Jan", "Feb", "Mar", "Apr", "May", "Jun", "Jul", "Aug", "Sep", "Oct", "Nov", "Dec" };
		public static string FmtDate(DateTime d, int style)
		{
			string f;
			switch (style)
			{
				case 1: f = "MM/dd/yy"; break; case 101: f = "MM/dd/yyyy"; break; case 2: f = "yy.MM.dd"; break; case 102: f = "yyyy.MM.dd"; break;
				case 3: f = "dd/MM/yy"; break; case 103: f = "dd/MM/yyyy"; break; case 4: f = "dd.MM.yy"; break; case 104: f = "dd.MM.yyyy"; break;
				case 5: f = "dd-MM-yy"; break; case 105: f = "dd-MM-yyyy"; break; case 8: case 108: f = "HH:mm:ss"; break;
				case 10: f = "MM-dd-yy"; break; case 110: f = "MM-dd-yyyy"; break; case 11: f = "yy/MM/dd"; break; case 111: f = "yyyy/MM/dd"; break;
				case 12: f = "yyMMdd"; break; case 112: f = "yyyyMMdd"; break; case 20: case 120: f = "yyyy-MM-dd HH:mm:ss"; break;
				case 21: case 25: case 121: f = DtFmt; break; case 23: f = "yyyy-MM-dd"; break;
				case 126: f = d.Millisecond == 0 ? "yyyy-MM-ddTHH:mm:ss" : "yyyy-MM-ddTHH:mm:ss.fff"; break;
				// Any style not listed falls back to the 'Mon dd yyyy hh:miAM' form, whereas SQL
				// Server rejects an unknown style number with an error.
				default:
					int h = d.Hour % 12 == 0 ? 12 : d.Hour % 12;
					return Mon[d.Month - 1] + " " + d.Day.ToString(Inv).PadLeft(2) + " " + d.Year + " " + h.ToString(Inv).PadLeft(2) + ":" + d.Minute.ToString("00") + (d.Hour < 12 ? "AM" : "PM");
			}
			return d.ToString(f, Inv);
		}

		public static string ToStr(object v, int style = -1, string src = null)
		{
			switch (v)
			{
				case null: return null;
				case string s:
					if ((IsDate(src) || (style >= 0 && src == null)) && TryDate(s) is DateTime d) return FmtDate(d, style);
					return s;
				case long l: return IsDate(src) ? FmtDate(Base1900.AddDays(l), style) : l.ToString(Inv);
				case double x:
					string b = BaseName(src);
					if (b == "decimal" || b == "numeric") { var a = Args(src); return x.ToString("F" + (a.Length > 1 ? a[1] : 0), Inv); }
					if (b == "money" || b == "smallmoney") return x.ToString("F2", Inv);
					if (b == "float" || b == "real") return x.ToString(Math.Abs(x) >= 1e6 || (x != 0 && Math.Abs(x) < 1e-4) ? "0.#####e+000" : "0.#####", Inv);
					return x.ToString("0.###############", Inv);
				case byte[] y: return Encoding.UTF8.GetString(y);
			}
			return Convert.ToString(v, Inv);
		}

		/// <summary>Converts a storage value (long, double, string, byte[], null) to type t, as SQL Server's CONVERT does.</summary>
		public static object Coerce(string t, object v, int style = -1, string src = null)
		{
			v = N(v);
			if (v == null || t == null) return v;
			string b = BaseName(t);
			if (IsInt(b)) return v is string s0 && IsDate(src) ? (long)(ToDate(s0) - Base1900).TotalDays : ToLong(v);
			switch (b)
			{
				case "bit": return v is string s1 && (s1.Trim().Equals("true", StringComparison.OrdinalIgnoreCase) || s1.Trim().Equals("false", StringComparison.OrdinalIgnoreCase)) ? (s1.Trim().Length == 4 ? 1L : 0L) : ToLong(v) != 0 ? 1L : 0L;
				// Decimals go through double, so values beyond about 15 significant digits lose
				// exactness, unlike SQL Server's exact decimal; an empty string also gives 0 here,
				// where SQL Server fails to convert '' to numeric.
				case "decimal": case "numeric": { var a = Args(t); return Math.Round(ToDouble(v), a.Length > 1 ? a[1] : 0, MidpointRounding.AwayFromZero); }
				case "money": case "smallmoney": return Math.Round(ToDouble(v), 4, MidpointRounding.AwayFromZero);
				case "float": case "real": return ToDouble(v);
				case "datetime": case "smalldatetime": case "datetime2": return DtStr(ToDate(v));
				case "date": return DtStr(ToDate(v).Date);
				case "varbinary": case "binary": case "image": case "timestamp": return v is byte[] ? v : Encoding.UTF8.GetBytes(ToStr(v));
			}
			string r = ToStr(v, style, src);
			var n = Args(t);
			// With no length in t, as in CONVERT(varchar, x), nothing is cut, whereas SQL Server
			// takes a default length of 30 there.
			if (n.Length > 0 && n[0] > 0 && r.Length > n[0]) r = r.Substring(0, n[0]);
			return r;
		}

		/// <summary>A CLR value from a client (or DBNull) to a storage value.</summary>
		public static object FromClr(object v)
		{
			switch (v)
			{
				case null: case DBNull _: return null;
				case string s: return s;
				case bool b: return b ? 1L : 0L;
				case int _: case long _: case short _: case byte _: case sbyte _: case ushort _: case uint _: return Convert.ToInt64(v, Inv);
				case decimal m: return (double)m;
				case double _: case float _: return Convert.ToDouble(v, Inv);
				case DateTime d: return DtStr(d);
				case Guid g: return g.ToString().ToUpperInvariant();
				case byte[] y: return y;
				case char c: return c.ToString();
			}
			return Convert.ToString(v, Inv);
		}

		/// <summary>A storage value to the CLR type that goes out for SqlType t.</summary>
		public static object ToClr(SqlType t, object v, int scale)
		{
			v = N(v);
			if (v == null) return DBNull.Value;
			switch (t)
			{
				case SqlType.Int: return checked((int)ToLong(v));
				case SqlType.BigInt: return ToLong(v);
				case SqlType.SmallInt: return checked((short)ToLong(v));
				case SqlType.TinyInt: return checked((byte)ToLong(v));
				case SqlType.Bit: return (long)Coerce("bit", v) != 0;
				case SqlType.Decimal: case SqlType.Money: return Math.Round(v is string s ? decimal.Parse(s.Trim(), NumberStyles.Float, Inv) : (decimal)ToDouble(v), scale, MidpointRounding.AwayFromZero);
				case SqlType.Float: return ToDouble(v);
				case SqlType.Real: return (float)ToDouble(v);
				case SqlType.DateTime: return ToDate(v);
				case SqlType.VarBinary: case SqlType.Image: return v as byte[] ?? throw new InvalidCastException();
				case SqlType.UniqueIdentifier: return Guid.Parse(ToStr(v));
			}
			return ToStr(v);
		}

		// ---- dates ----
		static string Part(object p)
		{
			switch (ToStr(p).ToLowerInvariant())
			{
				case "year": case "yy": case "yyyy": return "yy"; case "quarter": case "qq": case "q": return "qq";
				case "month": case "mm": case "m": return "mm"; case "dayofyear": case "dy": case "y": return "dy";
				case "day": case "dd": case "d": return "dd"; case "week": case "wk": case "ww": return "wk";
				case "weekday": case "dw": case "w": return "dw"; case "hour": case "hh": return "hh";
				case "minute": case "mi": case "n": return "mi"; case "second": case "ss": case "s": return "ss";
				case "millisecond": case "ms": return "ms";
			}
			throw new TSqlException("'" + p + "' is not a recognized datepart option.", 155);
		}
		static long DateDiff(string p, DateTime a, DateTime b)
		{
			switch (p)
			{
				case "yy": return b.Year - a.Year;
				case "qq": return b.Year * 4 + (b.Month - 1) / 3 - a.Year * 4 - (a.Month - 1) / 3;
				case "mm": return b.Year * 12 + b.Month - a.Year * 12 - a.Month;
				case "wk": return (long)Math.Floor((b.Date - new DateTime(1899, 12, 31)).Days / 7.0) - (long)Math.Floor((a.Date - new DateTime(1899, 12, 31)).Days / 7.0);
				case "hh": return (Trunc(b, TimeSpan.TicksPerHour) - Trunc(a, TimeSpan.TicksPerHour)) / TimeSpan.TicksPerHour;
				case "mi": return (Trunc(b, TimeSpan.TicksPerMinute) - Trunc(a, TimeSpan.TicksPerMinute)) / TimeSpan.TicksPerMinute;
				case "ss": return (Trunc(b, TimeSpan.TicksPerSecond) - Trunc(a, TimeSpan.TicksPerSecond)) / TimeSpan.TicksPerSecond;
				case "ms": return (long)(b - a).TotalMilliseconds;
			}
			return (b.Date - a.Date).Days;
		}
		static long Trunc(DateTime d, long unit) => d.Ticks - d.Ticks % unit;
		static DateTime DateAdd(string p, long n, DateTime d)
		{
			switch (p)
			{
				case "yy": return d.AddYears((int)n); case "qq": return d.AddMonths((int)n * 3); case "mm": return d.AddMonths((int)n);
				case "wk": return d.AddDays(7 * n); case "hh": return d.AddHours(n); case "mi": return d.AddMinutes(n);
				case "ss": return d.AddSeconds(n); case "ms": return d.AddMilliseconds(n);
			}
			return d.AddDays(n);
		}
		static long DatePart(string p, DateTime d)
		{
			switch (p)
			{
				case "yy": return d.Year; case "qq": return (d.Month - 1) / 3 + 1; case "mm": return d.Month; case "dy": return d.DayOfYear;
				case "wk": return (d.DayOfYear - 1 + (int)new DateTime(d.Year, 1, 1).DayOfWeek) / 7 + 1;
				case "dw": return (int)d.DayOfWeek + 1; case "hh": return d.Hour; case "mi": return d.Minute; case "ss": return d.Second; case "ms": return d.Millisecond;
			}
			return d.Day;
		}

		// ---- LIKE patterns ----
		static readonly ConcurrentDictionary<string, Regex> Rx = new ConcurrentDictionary<string, Regex>();
		static Regex LikeRx(string p, string esc, bool anchored) => Rx.GetOrAdd((anchored ? "^" : "~") + esc + "\u0001" + p, _ =>
		{
			var sb = new StringBuilder(anchored ? "^" : "");
			for (int i = 0; i < p.Length; i++)
			{
				char c = p[i];
				if (esc != null && esc.Length > 0 && c == esc[0] && i + 1 < p.Length) { sb.Append(Regex.Escape(p[++i].ToString())); continue; }
				if (c == '%') sb.Append(".*");
				else if (c == '_') sb.Append('.');
				else if (c == '[' && p.IndexOf(']', i + 1) > i)
				{
					int j = p.IndexOf(']', i + 1);
					string set = p.Substring(i + 1, j - i - 1);
					bool neg = set.StartsWith("^");
					sb.Append(neg ? "[^" : "[").Append((neg ? set.Substring(1) : set).Replace("\\", "\\\\").Replace("[", "\\[")).Append(']');
					i = j;
				}
				else sb.Append(Regex.Escape(c.ToString()));
			}
			if (anchored) sb.Append('$');
			return new Regex(sb.ToString(), RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant);
		});
		public static object Like(object s, object p, object esc)
		{
			if (s == null || p == null) return null;
			string v = ToStr(s), pat = ToStr(p);
			if (!pat.EndsWith(" ")) v = v.TrimEnd(' ');
			return LikeRx(pat, ToStr(esc), true).IsMatch(v) ? 1L : 0L;
		}

		// ---- registration ----
		static void F(SqliteConnection c, string name, Func<object[], object> f) =>
			c.CreateFunction<object>(name, a => { for (int i = 0; i < a.Length; i++) a[i] = N(a[i]); return f(a) ?? DBNull.Value; }, false);
		static bool AnyNull(object[] a) => a.Any(x => x == null);

		public static void Register(SqliteConnection c)
		{
			c.CreateCollation("TCI", (a, b) => Zh.Compare(a.TrimEnd(' '), b.TrimEnd(' '), CompareOptions.IgnoreCase | CompareOptions.IgnoreKanaType | CompareOptions.IgnoreWidth)); // Chinese_PRC_CI_AS
			F(c, "t_add", a =>
			{
				object x = a[0], y = a[1];
				if (x == null || y == null) return null;
				if (x is string sx && y is string sy) return sx + sy;
				if (x is long lx && y is long ly) return lx + ly;
				if (x is byte[] bx && y is byte[] by) return bx.Concat(by).ToArray();
				// A non-numeric string plus a number concatenates here, so 'abc' + 1 gives 'abc1',
				// whereas SQL Server converts the string to int and fails.
				if (x is string && !double.TryParse((string)x, NumberStyles.Float, Inv, out _)) return (string)x + ToStr(y);
				if (y is string && !double.TryParse((string)y, NumberStyles.Float, Inv, out _)) return ToStr(x) + (string)y;
				if (x is long || y is long) { if ((x is long || !ToStr(x).Contains('.')) && (y is long || !ToStr(y).Contains('.'))) return ToLong(x) + ToLong(y); }
				return ToDouble(x) + ToDouble(y);
			});
			F(c, "t_getdate", a => DtStr(DateTime.Now));
			F(c, "t_dt", a => a[0] is string s && TryDate(s) is DateTime d ? DtStr(d) : a[0]);
			F(c, "t_convert", a => Coerce(ToStr(a[0]), a[1], a[2] == null ? -1 : (int)ToLong(a[2]), ToStr(a[3])));
			F(c, "t_len", a => a[0] == null ? null : (object)(long)ToStr(a[0]).TrimEnd(' ').Length);
			F(c, "t_left", a => AnyNull(a) ? null : new string(ToStr(a[0]).Take((int)Math.Max(0, ToLong(a[1]))).ToArray()));
			F(c, "t_right", a => { if (AnyNull(a)) return null; var s = ToStr(a[0]); int n = (int)Math.Min(s.Length, Math.Max(0, ToLong(a[1]))); return s.Substring(s.Length - n); });
			F(c, "t_charindex", a =>
			{
				if (a[0] == null || a[1] == null) return null;
				string f = ToStr(a[0]), s = ToStr(a[1]);
				int st = a.Length > 2 && a[2] != null ? (int)Math.Max(1, ToLong(a[2])) - 1 : 0;
				if (f.Length == 0 || st >= s.Length) return 0L;
				return (long)(s.IndexOf(f, st, StringComparison.OrdinalIgnoreCase) + 1);
			});
			F(c, "t_patindex", a =>
			{
				if (AnyNull(a)) return null;
				string p = ToStr(a[0]);
				bool lead = p.StartsWith("%"), trail = p.EndsWith("%");
				var m = LikeRx((lead ? "" : "\u0002") + p.Trim('%'), null, false).Match((lead ? "" : "\u0002") + ToStr(a[1]));
				return m.Success && (trail || m.Index + m.Length == ToStr(a[1]).Length + (lead ? 0 : 1)) ? (long)(lead ? m.Index + 1 : 1) : 0L;
			});
			F(c, "t_replace", a => AnyNull(a) ? null : ToStr(a[1]).Length == 0 ? ToStr(a[0]) : Regex.Replace(ToStr(a[0]), Regex.Escape(ToStr(a[1])), ToStr(a[2]).Replace("$", "$$"), RegexOptions.IgnoreCase));
			F(c, "t_like", a => Like(a[0], a[1], a.Length > 2 ? a[2] : null));
			F(c, "t_datediff", a => a[1] == null || a[2] == null ? null : (object)DateDiff(Part(a[0]), ToDate(a[1]), ToDate(a[2])));
			F(c, "t_dateadd", a => a[1] == null || a[2] == null ? null : DtStr(DateAdd(Part(a[0]), ToLong(a[1]), ToDate(a[2]))));
			F(c, "t_datepart", a => a[1] == null ? null : (object)DatePart(Part(a[0]), ToDate(a[1])));
			F(c, "t_newid", a => Guid.NewGuid().ToString().ToUpperInvariant());
			F(c, "t_round", a =>
			{
				if (a[0] == null) return null;
				int n = a.Length > 1 && a[1] != null ? (int)ToLong(a[1]) : 0;
				bool trunc = a.Length > 2 && a[2] != null && ToLong(a[2]) != 0;
				double f = Math.Pow(10, n), x = ToDouble(a[0]) * f;
				double r = (trunc ? Math.Truncate(x) : Math.Round(x, MidpointRounding.AwayFromZero)) / f;
				return a[0] is long ? (object)(long)r : r;
			});
			F(c, "t_floor", a => a[0] == null ? null : a[0] is long ? a[0] : Math.Floor(ToDouble(a[0])));
			F(c, "t_ceiling", a => a[0] == null ? null : a[0] is long ? a[0] : Math.Ceiling(ToDouble(a[0])));
			F(c, "t_sign", a => a[0] == null ? null : (object)(long)Math.Sign(ToDouble(a[0])));
			F(c, "t_power", a => AnyNull(a) ? null : (object)Math.Pow(ToDouble(a[0]), ToDouble(a[1])));
			F(c, "t_sqrt", a => a[0] == null ? null : (object)Math.Sqrt(ToDouble(a[0])));
			F(c, "t_str", a =>
			{
				if (a[0] == null) return null;
				int len = a.Length > 1 ? (int)ToLong(a[1]) : 10, dec = a.Length > 2 ? (int)ToLong(a[2]) : 0;
				string s = Math.Round(ToDouble(a[0]), dec, MidpointRounding.AwayFromZero).ToString("F" + dec, Inv);
				return s.Length > len ? new string('*', len) : s.PadLeft(len);
			});
			F(c, "t_space", a => a[0] == null ? null : new string(' ', (int)Math.Max(0, ToLong(a[0]))));
			F(c, "t_replicate", a => AnyNull(a) ? null : string.Concat(Enumerable.Repeat(ToStr(a[0]), (int)Math.Max(0, ToLong(a[1])))));
			F(c, "t_reverse", a => a[0] == null ? null : new string(ToStr(a[0]).Reverse().ToArray()));
			F(c, "t_stuff", a =>
			{
				if (a[0] == null || a[1] == null || a[2] == null) return null;
				string s = ToStr(a[0]); int st = (int)ToLong(a[1]) - 1, n = (int)ToLong(a[2]);
				if (st < 0 || st > s.Length || n < 0) return null;
				return s.Substring(0, st) + (ToStr(a[3]) ?? "") + s.Substring(Math.Min(s.Length, st + n));
			});
			// Text counts as numeric only if double.TryParse accepts it, so strings such as '$' or
			// ',' give 0 here, where SQL Server's ISNUMERIC gives 1.
			F(c, "t_isnumeric", a => a[0] is long || a[0] is double || (a[0] is string s && double.TryParse(s.Trim(), NumberStyles.Float, Inv, out _)) ? 1L : 0L);
		}
	}
}
