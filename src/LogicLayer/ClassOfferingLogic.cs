using System;
using System.Data;
using System.Data.SqlClient;
using GmisData;

namespace LogicLayer
{
	/// <summary>
	/// 开课班级表 py_kkbj
	/// </summary>
	public class ClassOfferingLogic
	{
		/// <summary>
		/// 按编号取开课班级; 不存在时各字段为 null
		/// </summary>
		public py_kkbjDetails GetDetails(string id)
		{
			py_kkbjDetails d = new py_kkbjDetails();
			DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,
				"select * from py_kkbj where id=@id", new SqlParameter("@id", id)).Tables[0];
			if (dt.Rows.Count > 0)
			{
				DataRow r = dt.Rows[0];
				d.id = r["id"].ToString();
				d.kcbh = r["kcbh"].ToString();
				d.kcxf = r["kcxf"].ToString();
				d.termcode = r["termcode"].ToString();
				d.bjmc = r["bjmc"].ToString();
				d.yx = r["yx"].ToString();
				d.kcmc = r["kcmc"].ToString();
				d.kccs = r["kccs"].ToString();
				d.kczxs = r["kczxs"].ToString();
				d.zjjsbh = r["zjjsbh"].ToString();
				d.fjjs = r["fjjs"].ToString();
				d.jsbh = r["jsbh"].ToString();
				d.kkfs = r["kkfs"].ToString();
				d.rnrs = r["rnrs"].ToString();
				d.rnbxrs = r["rnbxrs"].ToString();
				d.rnxxrs = r["rnxxrs"].ToString();
				d.xkrs = r["xkrs"].ToString();
				d.sksj = r["sksj"].ToString();
				d.bz = r["bz"].ToString();
			}
			return d;
		}

		/// <summary>
		/// 在事务中新增开课班级, 返回其编号
		/// </summary>
		public string Add(py_kkbjDetails d, SqlTransaction trans)
		{
			DataSet ds = SqlData.ExecuteDataset(trans, CommandType.Text,
				"insert into py_kkbj (termcode,bjmc,kcbh,yx,kcmc,kccs,kcxf,kczxs,zjjsbh,fjjs,jsbh,kkfs,rnrs,rnbxrs,rnxxrs,xkrs,sksj,bz) values (@termcode,@bjmc,@kcbh,@yx,@kcmc,@kccs,@kcxf,@kczxs,@zjjsbh,@fjjs,@jsbh,@kkfs,@rnrs,@rnbxrs,@rnxxrs,@xkrs,@sksj,@bz) select @@identity id",
				P("@termcode", d.termcode), P("@bjmc", d.bjmc), P("@kcbh", d.kcbh), P("@yx", d.yx), P("@kcmc", d.kcmc), P("@kccs", d.kccs),
				P("@kcxf", d.kcxf), P("@kczxs", d.kczxs), P("@zjjsbh", d.zjjsbh), P("@fjjs", d.fjjs), P("@jsbh", d.jsbh), P("@kkfs", d.kkfs),
				P("@rnrs", d.rnrs), P("@rnbxrs", d.rnbxrs), P("@rnxxrs", d.rnxxrs), P("@xkrs", d.xkrs), P("@sksj", d.sksj), P("@bz", d.bz));
			return ds.Tables[0].Rows[0][0].ToString();
		}

		/// <summary>
		/// 按编号(d.id)保存开课班级
		/// </summary>
		public void Update(py_kkbjDetails d)
		{
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"update py_kkbj set termcode=@termcode,bjmc=@bjmc,kcbh=@kcbh,yx=@yx,kcmc=@kcmc,kccs=@kccs,kcxf=@kcxf,kczxs=@kczxs,zjjsbh=@zjjsbh,fjjs=@fjjs,jsbh=@jsbh,kkfs=@kkfs,rnrs=@rnrs,rnbxrs=@rnbxrs,rnxxrs=@rnxxrs,xkrs=@xkrs,sksj=@sksj,bz=@bz where id=@id",
				P("@termcode", d.termcode), P("@bjmc", d.bjmc), P("@kcbh", d.kcbh), P("@yx", d.yx), P("@kcmc", d.kcmc), P("@kccs", d.kccs),
				P("@kcxf", d.kcxf), P("@kczxs", d.kczxs), P("@zjjsbh", d.zjjsbh), P("@fjjs", d.fjjs), P("@jsbh", d.jsbh), P("@kkfs", d.kkfs),
				P("@rnrs", d.rnrs), P("@rnbxrs", d.rnbxrs), P("@rnxxrs", d.rnxxrs), P("@xkrs", d.xkrs), P("@sksj", d.sksj), P("@bz", d.bz), P("@id", d.id));
		}

		// 空文本存为 null(数值列不收空串)
		private static SqlParameter P(string name, string value)
		{
			return new SqlParameter(name, value == null || value == "" ? (object)DBNull.Value : value);
		}

		/// <summary>
		/// 按编号删除开课班级
		/// </summary>
		public void Delete(string id)
		{
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"delete from py_kkbj where id=@id", new SqlParameter("@id", id));
		}
	}
}
