// Stand-in for Microsoft SQL Server: TDS data types. Reads RPC parameters as the client sends them
// and writes result columns, rows and return values for SqlType. Not the real server.
using System;
using System.Globalization;
using System.IO;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn
{
	/// <summary>Reads little-endian TDS values from a received message.</summary>
	sealed class TdsReader
	{
		readonly byte[] d;
		public int Pos;
		public TdsReader(byte[] data, int pos) { d = data; Pos = pos; }
		public bool More => Pos < d.Length;
		public byte Peek => d[Pos];
		public byte U8() => d[Pos++];
		public ushort U16() { Pos += 2; return BitConverter.ToUInt16(d, Pos - 2); }
		public int I32() { Pos += 4; return BitConverter.ToInt32(d, Pos - 4); }
		public long I64() { Pos += 8; return BitConverter.ToInt64(d, Pos - 8); }
		public byte[] Bytes(int n) { var b = new byte[n]; Buffer.BlockCopy(d, Pos, b, 0, n); Pos += n; return b; }
		public string Chars(int n) { Pos += 2 * n; return Encoding.Unicode.GetString(d, Pos - 2 * n, 2 * n); }
		public string BVarChar() => Chars(U8());

		/// <summary>TYPE_INFO then value of an RPC parameter; meta gets the SQL type, length, precision and scale.</summary>
		public object Param(Column meta)
		{
			byte t = U8();
			int len = 0; Encoding enc = null; bool plp = false, lob = false;
			// Parameter types not listed here, such as date, time, datetime2, datetimeoffset, xml
			// or table-valued ones, are refused by this stub, whereas SQL Server accepts them.
			switch (t)
			{
				case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24: len = U8(); break; // INTN BITN FLTN MONEYN DATETIMN GUID
				case 0x6A: case 0x6C: len = U8(); meta.Precision = U8(); meta.Scale = U8(); break;   // DECIMALN NUMERICN
				case 0xA5: case 0xAD: len = U16(); plp = len == 0xFFFF; break;                   // BIGVARBINARY BIGBINARY
				case 0xA7: case 0xAF: case 0xE7: case 0xEF:                                         // BIGVARCHAR BIGCHAR NVARCHAR NCHAR
					len = U16(); plp = len == 0xFFFF; enc = Collation(t); break;
				case 0x22: case 0x23: case 0x63: I32(); lob = true; if (t != 0x22) enc = Collation(t); break; // IMAGE TEXT NTEXT
				default: throw new TSqlException("The stand-in does not take parameters of TDS type 0x" + t.ToString("X2") + ".");
			}
			bool uni = t == 0xE7 || t == 0xEF || t == 0x63;
			meta.Type = t switch
			{
				0x26 => len == 1 ? SqlType.TinyInt : len == 2 ? SqlType.SmallInt : len == 4 ? SqlType.Int : SqlType.BigInt,
				0x68 => SqlType.Bit, 0x6D => len == 4 ? SqlType.Real : SqlType.Float, 0x6E => SqlType.Money,
				0x6F => SqlType.DateTime, 0x24 => SqlType.UniqueIdentifier, 0x6A or 0x6C => SqlType.Decimal,
				0xA5 or 0xAD => SqlType.VarBinary, 0xA7 => SqlType.VarChar, 0xAF => SqlType.Char,
				0xE7 => SqlType.NVarChar, 0xEF => SqlType.NChar, 0x22 => SqlType.Image, 0x23 => SqlType.Text, _ => SqlType.NText
			};
			meta.Length = plp || lob ? 0 : uni ? len / 2 : len;
			byte[] v;
			if (plp) v = Plp();
			else if (lob) { int n = I32(); v = n < 0 ? null : Bytes(n); }
			else if (t >= 0xA5) { int n = U16(); v = n == 0xFFFF ? null : Bytes(n); }
			else { int n = U8(); v = n == 0 ? null : Bytes(n); }
			if (v == null) return DBNull.Value;
			if (enc != null) return enc.GetString(v);
			switch (meta.Type)
			{
				case SqlType.TinyInt: return v[0];
				case SqlType.SmallInt: return BitConverter.ToInt16(v, 0);
				case SqlType.Int: return BitConverter.ToInt32(v, 0);
				case SqlType.BigInt: return BitConverter.ToInt64(v, 0);
				case SqlType.Bit: return v[0] != 0;
				case SqlType.Real: return BitConverter.ToSingle(v, 0);
				case SqlType.Float: return BitConverter.ToDouble(v, 0);
				case SqlType.Money:
					return v.Length == 4 ? BitConverter.ToInt32(v, 0) / 10000m
						: (((long)BitConverter.ToInt32(v, 0) << 32) | BitConverter.ToUInt32(v, 4)) / 10000m;
				case SqlType.DateTime:
					if (v.Length == 4) return Base.AddDays(BitConverter.ToUInt16(v, 0)).AddMinutes(BitConverter.ToUInt16(v, 2));
					return Base.AddDays(BitConverter.ToInt32(v, 0)).AddTicks((long)Math.Round(BitConverter.ToUInt32(v, 4) * (TimeSpan.TicksPerSecond / 300.0)));
				case SqlType.UniqueIdentifier: return new Guid(v);
				case SqlType.Decimal:
					Array.Resize(ref v, 17);
					return new decimal(BitConverter.ToInt32(v, 1), BitConverter.ToInt32(v, 5), BitConverter.ToInt32(v, 9), v[0] == 0, meta.Scale);
				default: return v;
			}
		}

		byte[] Plp()
		{
			long total = I64();
			if (total == -1) return null;
			var ms = new MemoryStream();
			for (int n; (n = I32()) != 0; ) ms.Write(Bytes(n));
			return ms.ToArray();
		}

		// Collation: LCID in the low 20 bits, then a sort id; SQL_* (sort id set) and unknown LCIDs are code page 1252.
		Encoding Collation(byte t)
		{
			int lcid = I32() & 0xFFFFF; byte sortId = U8();
			if (t == 0xE7 || t == 0xEF || t == 0x63) return Encoding.Unicode;
			// SQL Server maps every LCID and every SQL sort id to its own code page, while this
			// stub knows only the few LCIDs listed here.
			int cp = sortId != 0 ? 1252 : lcid switch { 0x0804 or 0x1004 => 936, 0x0404 or 0x0C04 or 0x1404 => 950, 0x0411 => 932, 0x0412 => 949, _ => 1252 };
			return Encoding.GetEncoding(cp);
		}

		internal static readonly DateTime Base = new DateTime(1900, 1, 1);
	}

	/// <summary>Writes TYPE_INFO and values for SqlType; all strings go out as nvarchar (n), or nvarchar(max) when long or unsized.</summary>
	static class TdsTypes
	{
		// Chinese_PRC_CI_AS: LCID 0x0804, ignore case/kana/width, sort id 0 (code page 936 for varchar parameters).
		public static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 };

		static bool IsText(SqlType t) => t is SqlType.NVarChar or SqlType.VarChar or SqlType.NChar or SqlType.Char or SqlType.NText or SqlType.Text;
		static bool IsBinary(SqlType t) => t is SqlType.VarBinary or SqlType.Image;
		static bool IsMax(Column c) => c.Type is SqlType.NText or SqlType.Text or SqlType.Image || c.Length <= 0 || c.Length > (IsText(c.Type) ? 4000 : 8000);

		public static void TypeInfo(BinaryWriter w, Column c)
		{
			switch (c.Type)
			{
				case SqlType.Int: w.Write((byte)0x26); w.Write((byte)4); break;
				case SqlType.BigInt: w.Write((byte)0x26); w.Write((byte)8); break;
				case SqlType.SmallInt: w.Write((byte)0x26); w.Write((byte)2); break;
				case SqlType.TinyInt: w.Write((byte)0x26); w.Write((byte)1); break;
				case SqlType.Bit: w.Write((byte)0x68); w.Write((byte)1); break;
				// The length is always 17 here, whereas SQL Server sends 5, 9, 13 or 17 bytes
				// depending on the precision.
				case SqlType.Decimal: w.Write((byte)0x6A); w.Write((byte)17); w.Write(c.Precision); w.Write(c.Scale); break;
				case SqlType.Float: w.Write((byte)0x6D); w.Write((byte)8); break;
				case SqlType.Real: w.Write((byte)0x6D); w.Write((byte)4); break;
				case SqlType.Money: w.Write((byte)0x6E); w.Write((byte)8); break;
				case SqlType.DateTime: w.Write((byte)0x6F); w.Write((byte)8); break;
				case SqlType.UniqueIdentifier: w.Write((byte)0x24); w.Write((byte)16); break;
				default:
					bool text = IsText(c.Type);
					w.Write((byte)(text ? 0xE7 : 0xA5));
					// Text, ntext and image columns go out here as nvarchar(max) or
					// varbinary(max), whereas SQL Server sends them in their own legacy types with
					// a text pointer.
					w.Write((ushort)(IsMax(c) ? 0xFFFF : text ? c.Length * 2 : c.Length));
					if (text) w.Write(Collation);
					break;
			}
		}

		public static void Value(BinaryWriter w, Column c, object v)
		{
			var inv = CultureInfo.InvariantCulture;
			bool isNull = v == null || v is DBNull;
			if (IsText(c.Type) || IsBinary(c.Type))
			{
				byte[] b = isNull ? null : IsBinary(c.Type) ? v as byte[] ?? (v is Guid g ? g.ToByteArray() : Encoding.UTF8.GetBytes(Convert.ToString(v, inv)))
					: Encoding.Unicode.GetBytes(v is DateTime dt ? dt.ToString("yyyy-MM-dd HH:mm:ss.fff", inv) : Convert.ToString(v, inv));
				if (IsMax(c))
				{
					if (b == null) { w.Write(ulong.MaxValue); return; }
					w.Write((ulong)b.Length);
					if (b.Length > 0) { w.Write(b.Length); w.Write(b); }
					w.Write(0);
				}
				else if (b == null) w.Write((ushort)0xFFFF);
				else { int n = Math.Min(b.Length, 65534); w.Write((ushort)n); w.Write(b, 0, n); } // longer than declared goes out whole
				return;
			}
			if (isNull) { w.Write((byte)0); return; }
			switch (c.Type)
			{
				case SqlType.Int: w.Write((byte)4); w.Write(Convert.ToInt32(v, inv)); break;
				case SqlType.BigInt: w.Write((byte)8); w.Write(Convert.ToInt64(v, inv)); break;
				case SqlType.SmallInt: w.Write((byte)2); w.Write(Convert.ToInt16(v, inv)); break;
				case SqlType.TinyInt: w.Write((byte)1); w.Write(Convert.ToByte(v, inv)); break;
				case SqlType.Bit: w.Write((byte)1); w.Write((byte)(v is string s ? (s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase) ? 1 : 0) : Convert.ToBoolean(v, inv) ? 1 : 0)); break;
				case SqlType.Float: w.Write((byte)8); w.Write(Convert.ToDouble(v, inv)); break;
				case SqlType.Real: w.Write((byte)4); w.Write(Convert.ToSingle(v, inv)); break;
				case SqlType.Money:
					long m = (long)Math.Round(Convert.ToDecimal(v, inv) * 10000m);
					w.Write((byte)8); w.Write((int)(m >> 32)); w.Write((int)m); break;
				case SqlType.DateTime:
					DateTime d = Convert.ToDateTime(v, inv);
					long ticks = (long)Math.Round((d.TimeOfDay.Ticks) * 300.0 / TimeSpan.TicksPerSecond);
					int days = (int)(d.Date - TdsReader.Base).TotalDays;
					if (ticks >= 300L * 86400) { days++; ticks = 0; }
					w.Write((byte)8); w.Write(days); w.Write((uint)ticks); break;
				case SqlType.UniqueIdentifier:
					w.Write((byte)16); w.Write((v is Guid gg ? gg : new Guid(Convert.ToString(v, inv))).ToByteArray()); break;
				case SqlType.Decimal:
					decimal x = Math.Round(Convert.ToDecimal(v, inv), Math.Min((int)c.Scale, 28), MidpointRounding.AwayFromZero);
					int[] bits = decimal.GetBits(x);
					int sc = (bits[3] >> 16) & 0xFF;
					var mag = (new BigInteger((uint)bits[2]) << 64 | new BigInteger((uint)bits[1]) << 32 | (uint)bits[0]) * BigInteger.Pow(10, c.Scale - sc);
					var mb = new byte[16];
					mag.TryWriteBytes(mb, out _, isUnsigned: true);
					w.Write((byte)17); w.Write((byte)(x < 0 ? 0 : 1)); w.Write(mb); break;
				default: throw new InvalidOperationException("type " + c.Type);
			}
		}

		/// <summary>The scale (digits after the point) a decimal value carries.</summary>
		public static byte ScaleOf(object v) => v == null || v is DBNull ? (byte)0 : (byte)((decimal.GetBits(Convert.ToDecimal(v, CultureInfo.InvariantCulture))[3] >> 16) & 0xFF);
	}
}
