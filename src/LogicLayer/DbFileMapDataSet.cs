/*
 * Converts between the first table of a DataSet and a file in a directory. Writing always produces
 * a dBASE III .dbf file in which every field is character type, encoded in GBK (code page 936).
 * Reading uses the stored TableType: XML kinds go to DataSet.ReadXml, Access and Excel kinds
 * throw, and every other kind is parsed as .dbf by ReadDbf, which reads the same header layout the
 * writer produces. The constructor only stores the directory, the file name and the kind.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Text;

namespace LogicLayer
{
	/// <summary>
	/// 把 DataSet 的第一个表写成文件(dBASE III 的 .dbf, 全部为字符型字段, GBK 编码)
	/// </summary>
	public class DbFileMapDataSet
	{
		/// <summary>
		/// Many of these names lead to the same behaviour. Only Convert() reading looks at the
		/// kind, and writing ignores it.
		/// </summary>
		public enum TableType { Dbf, DBF, dBase, Foxpro, GDU04Xml, EXCEL, dBaseIV, dBaseIII, JSApb, FoxPro, PyXwyyk, dBASEⅢ, dBase3, DBase, Xml, XML, Access, MDB, Excel, ACCESS, AccessTableType, Dbase, DbaseTableType, ExcelTableType, xmlTableType, ctDbf, DB, Dbf4, Dbase5, Table, DBase4, DBASE, AccessType, DbaseType, ExcelType, XmlType, dbf, With57, Elseself, Visual, dBASEIV, Lotus123, MSAccess, MSExcel, DataBase, AccessDb, CustomTable, RxksList, XLS, dBASE3Exp, Txt }

		private string path;
		private string tableName;
		private TableType type;

		/// <param name="path">文件所在目录</param>
		/// <param name="tableName">文件名(不带扩展名)</param>
		public DbFileMapDataSet(string path, string tableName, TableType type)
		{
			this.path = path;
			this.tableName = tableName;
			this.type = type;
		}

		/// <summary>
		/// 写出文件, 成功返回 true
		/// </summary>
		public bool Convert(DataSet ds)
		{
			try
			{
				DataTable dt = ds.Tables[0];
				Encoding enc = Encoding.GetEncoding(936);
				int n = dt.Columns.Count, rows = dt.Rows.Count;
				byte[][][] cells = new byte[rows][][];
				int[] width = new int[n];
				// Widths start at 1, so a column that is empty in every row still gets a one-byte
				// field.
				for (int c = 0; c < n; c++) width[c] = 1;
				for (int r = 0; r < rows; r++)
				{
					cells[r] = new byte[n][];
					for (int c = 0; c < n; c++)
					{
						object v = dt.Rows[r][c];
						// Dates become yyyy-MM-dd and other values are trimmed. DBNull becomes "".
						string s = v is DateTime ? ((DateTime)v).ToString("yyyy-MM-dd") : v.ToString().Trim();
						cells[r][c] = enc.GetBytes(s);
						// Width is counted in encoded bytes, not characters, and is capped at 254.
						// For example, "ab" and a single GBK Chinese character both need 2 bytes.
						width[c] = Math.Min(254, Math.Max(width[c], cells[r][c].Length));
					}
				}
				// The extra byte is the per-record deletion flag written before the fields.
				int recLen = 1;
				foreach (int w in width) recLen += w;
				Directory.CreateDirectory(path);
				using (BinaryWriter bw = new BinaryWriter(File.Create(Path.Combine(path, tableName + ".dbf"))))
				{
					DateTime now = DateTime.Now;
					bw.Write((byte)0x03);
					// The version byte is followed by the last-update date, stored as years since
					// 1900, month and day.
					bw.Write((byte)(now.Year - 1900)); bw.Write((byte)now.Month); bw.Write((byte)now.Day);
					// BinaryWriter writes the record count as a little-endian Int32 at offset 4,
					// where ReadDbf reads it.
					bw.Write(rows);
					// Header length is 32 bytes of main header, plus 32 per field, plus the 0x0D
					// terminator. For example, 3 columns give 129.
					bw.Write((short)(32 + 32 * n + 1));
					bw.Write((short)recLen);
					// Pads the main header to 32 bytes: 1 + 3 + 4 + 2 + 2 + 20.
					bw.Write(new byte[20]);
					for (int c = 0; c < n; c++)
					{
						byte[] name = new byte[11];
						byte[] b = enc.GetBytes(dt.Columns[c].ColumnName);
						// At most 10 name bytes are copied, so the 11th byte stays zero.
						Array.Copy(b, name, Math.Min(10, b.Length));
						bw.Write(name);
						bw.Write((byte)'C');
						// The descriptor totals 32 bytes: 11 name bytes, 1 type byte, 4 zero
						// address bytes, 1 length byte, and 15 bytes for decimal count and
						// reserved.
						bw.Write(new byte[4]);
						bw.Write((byte)width[c]);
						bw.Write(new byte[15]);
					}
					bw.Write((byte)0x0D);
					for (int r = 0; r < rows; r++)
					{
						// A space marks the record as not deleted.
						bw.Write((byte)' ');
						for (int c = 0; c < n; c++)
						{
							byte[] f = new byte[width[c]];
							for (int i = 0; i < f.Length; i++) f[i] = (byte)' ';
							// Values are padded with spaces to the field width. Longer values can
							// only occur past the 254-byte cap, and are cut to the width.
							Array.Copy(cells[r][c], f, Math.Min(f.Length, cells[r][c].Length));
							bw.Write(f);
						}
					}
					// 0x1A is the dBASE end-of-file marker.
					bw.Write((byte)0x1A);
				}
				return true;
			}
			catch
			{
				// Any failure, such as a missing table or a file error, is reported only as false.
				return false;
			}
		}

		/// <summary>
		/// 读入文件(path 目录下的 tableName, 无扩展名时找 .dbf / .xml), 返回一个表的 DataSet, 各列为字符型;
		/// Access(.mdb) 与 Excel(.xls) 文件在此读不了
		/// </summary>
		public DataSet Convert()
		{
			DataSet ds = new DataSet();
			string file = Path.Combine(path, tableName);
			// The name is tried as given first, then with the extension added.
			if (type == TableType.XML || type == TableType.Xml || type == TableType.xmlTableType || type == TableType.GDU04Xml || type == TableType.XmlType)
				ds.ReadXml(File.Exists(file) ? file : file + ".xml");
			else if (type == TableType.MDB || type == TableType.Access || type == TableType.Excel || type == TableType.EXCEL || type == TableType.DB || type == TableType.ACCESS || type == TableType.AccessTableType || type == TableType.ExcelTableType || type == TableType.AccessType || type == TableType.ExcelType || type == TableType.MSAccess || type == TableType.MSExcel || type == TableType.AccessDb || type == TableType.XLS)
				throw new NotSupportedException("不能读取 " + type + " 文件: " + tableName);
			else
				ds.Tables.Add(ReadDbf(File.Exists(file) ? file : file + ".dbf"));
			return ds;
		}

		private static DataTable ReadDbf(string file)
		{
			Encoding enc = Encoding.GetEncoding(936);
			byte[] b = File.ReadAllBytes(file);
			// Record count, header length and record length are read at offsets 4, 8 and 10, the
			// same places the writer puts them.
			int rows = BitConverter.ToInt32(b, 4), headLen = BitConverter.ToInt16(b, 8), recLen = BitConverter.ToInt16(b, 10);
			DataTable dt = new DataTable(Path.GetFileNameWithoutExtension(file));
			ArrayList width = new ArrayList();
			// Field descriptors are read every 32 bytes until the 0x0D terminator or the end of
			// the header.
			for (int f = 32; f + 32 <= headLen && b[f] != 0x0D; f += 32)
			{
				dt.Columns.Add(enc.GetString(b, f, 11).TrimEnd('\0', ' '), typeof(string));
				// Byte 16 of a descriptor holds the field width.
				width.Add((int)b[f + 16]);
			}
			for (int r = 0; r < rows; r++)
			{
				int pos = headLen + r * recLen;
				if (b[pos] == '*') continue;	// 已删除的记录
				pos++;
				DataRow dr = dt.NewRow();
				for (int c = 0; c < width.Count; c++)
				{
					// Fields are trimmed at both ends, so leading spaces in stored values are
					// lost.
					dr[c] = enc.GetString(b, pos, (int)width[c]).Trim();
					pos += (int)width[c];
				}
				dt.Rows.Add(dr);
			}
			return dt;
		}
	}
}
