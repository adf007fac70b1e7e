/*
 * Reads and writes py_kc course rows keyed by kcbh, mapping 28 columns one by one to PY_KCDetails
 * fields. GetDetails selects those columns by name and copies each into its field. Add and Update
 * build the same 28 parameters through Parameters and P, so blank fields reach the database as
 * NULL. A new column has to be added in five places: the select list, the copy block, the insert
 * text, the update text and Parameters.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using GmisData;

namespace LogicLayer
{
	/// <summary>
	/// 课程表 py_kc
	/// </summary>
	public class CourseRepository
	{
		/// <summary>
		/// 按课程编号取课程; 不存在时各字段为 null
		/// </summary>
		public PY_KCDetails GetDetails(string kcbh)
		{
			PY_KCDetails d = new PY_KCDetails();
			DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,
				"select kcbh,kcmc,kcywmc,yxsh,kcjbm,kclbm,kcxf,kczxs,jsbh,jsml,kkfs,kkjj,jlcs,pybj,kcjj,kcyq,qxkc,jslxbm,ckwx,bz,syzxs,skyy,kjdz,sj,xwkjgcj,fxwkjgcj,ssyjxk,zy from py_kc where kcbh=@kcbh",
				new SqlParameter("@kcbh", kcbh)).Tables[0];
			// DBNull columns become empty strings below, so a course that is found has no null
			// fields. Only a missing course leaves them null.
			if (dt.Rows.Count > 0)
			{
				DataRow dr = dt.Rows[0];
				d.KCBH = dr["kcbh"].ToString();
				d.KCMC = dr["kcmc"].ToString();
				d.KCYWMC = dr["kcywmc"].ToString();
				d.YXSH = dr["yxsh"].ToString();
				d.KCJBM = dr["kcjbm"].ToString();
				d.KCLBM = dr["kclbm"].ToString();
				d.KCXF = dr["kcxf"].ToString();
				d.KCZXS = dr["kczxs"].ToString();
				d.JSBH = dr["jsbh"].ToString();
				d.JSML = dr["jsml"].ToString();
				d.KKFS = dr["kkfs"].ToString();
				d.KKJJ = dr["kkjj"].ToString();
				d.JLCS = dr["jlcs"].ToString();
				d.PYBJ = dr["pybj"].ToString();
				d.KCJJ = dr["kcjj"].ToString();
				d.KCYQ = dr["kcyq"].ToString();
				d.QXKC = dr["qxkc"].ToString();
				d.JSLXBM = dr["jslxbm"].ToString();
				d.ckwx = dr["ckwx"].ToString();
				d.BZ = dr["bz"].ToString();
				d.syzxs = dr["syzxs"].ToString();
				d.skyy = dr["skyy"].ToString();
				d.kjdz = dr["kjdz"].ToString();
				d.sj = dr["sj"].ToString();
				d.xwkjgcj = dr["xwkjgcj"].ToString();
				d.fxwkjgcj = dr["fxwkjgcj"].ToString();
				d.ssyjxk = dr["ssyjxk"].ToString();
				d.zy = dr["zy"].ToString();
			}
			return d;
		}

		public void Add(PY_KCDetails d)
		{
			// kcbh comes from the caller and is not generated here. A blank kcbh is sent as NULL
			// by P.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"insert into py_kc (kcbh,kcmc,kcywmc,yxsh,kcjbm,kclbm,kcxf,kczxs,jsbh,jsml,kkfs,kkjj,jlcs,pybj,kcjj,kcyq,qxkc,jslxbm,ckwx,bz,syzxs,skyy,kjdz,sj,xwkjgcj,fxwkjgcj,ssyjxk,zy) values (@kcbh,@kcmc,@kcywmc,@yxsh,@kcjbm,@kclbm,@kcxf,@kczxs,@jsbh,@jsml,@kkfs,@kkjj,@jlcs,@pybj,@kcjj,@kcyq,@qxkc,@jslxbm,@ckwx,@bz,@syzxs,@skyy,@kjdz,@sj,@xwkjgcj,@fxwkjgcj,@ssyjxk,@zy)", Parameters(d));
		}

		public void Update(PY_KCDetails d)
		{
			// The set list leaves out kcbh, which only selects the row. Update therefore cannot
			// change a course's code.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"update py_kc set kcmc=@kcmc,kcywmc=@kcywmc,yxsh=@yxsh,kcjbm=@kcjbm,kclbm=@kclbm,kcxf=@kcxf,kczxs=@kczxs,jsbh=@jsbh,jsml=@jsml,kkfs=@kkfs,kkjj=@kkjj,jlcs=@jlcs,pybj=@pybj,kcjj=@kcjj,kcyq=@kcyq,qxkc=@qxkc,jslxbm=@jslxbm,ckwx=@ckwx,bz=@bz,syzxs=@syzxs,skyy=@skyy,kjdz=@kjdz,sj=@sj,xwkjgcj=@xwkjgcj,fxwkjgcj=@fxwkjgcj,ssyjxk=@ssyjxk,zy=@zy where kcbh=@kcbh", Parameters(d));
		}

		public void Delete(string kcbh)
		{
			// Deletes by code only. No other table is touched here.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"delete from py_kc where kcbh=@kcbh", new SqlParameter("@kcbh", kcbh));
		}

		// 空文本存为 null(学分、学时等数值列不收空串)
		private static SqlParameter P(string name, string value)
		{
			// Example: a KCXF of "" or null gives DBNull, while "2.5" is sent as a string for the
			// server to convert to the column's type.
			return new SqlParameter(name, value == null || value == "" ? (object)DBNull.Value : value);
		}

		private static SqlParameter[] Parameters(PY_KCDetails d)
		{
			// Names and order follow the placeholders of the insert and update texts. The update
			// text uses @kcbh only in its where clause.
			return new SqlParameter[] {
				P("@kcbh", d.KCBH),
				P("@kcmc", d.KCMC),
				P("@kcywmc", d.KCYWMC),
				P("@yxsh", d.YXSH),
				P("@kcjbm", d.KCJBM),
				P("@kclbm", d.KCLBM),
				P("@kcxf", d.KCXF),
				P("@kczxs", d.KCZXS),
				P("@jsbh", d.JSBH),
				P("@jsml", d.JSML),
				P("@kkfs", d.KKFS),
				P("@kkjj", d.KKJJ),
				P("@jlcs", d.JLCS),
				P("@pybj", d.PYBJ),
				P("@kcjj", d.KCJJ),
				P("@kcyq", d.KCYQ),
				P("@qxkc", d.QXKC),
				P("@jslxbm", d.JSLXBM),
				P("@ckwx", d.ckwx),
				P("@bz", d.BZ),
				P("@syzxs", d.syzxs),
				P("@skyy", d.skyy),
				P("@kjdz", d.kjdz),
				P("@sj", d.sj),
				P("@xwkjgcj", d.xwkjgcj),
				P("@fxwkjgcj", d.fxwkjgcj),
				P("@ssyjxk", d.ssyjxk),
				P("@zy", d.zy) };
		}
	}
}
