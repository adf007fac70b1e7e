/*
 * Holds shared query helpers for student records, in three forms. Single-student lookups go
 * through Row and return one row as a case-insensitive Hashtable. Filtered lists return the
 * DefaultView of the first result table. One method calls a stored procedure. In each list method,
 * an empty filter adds no condition, but every parameter is still bound, so the SQL text alone
 * decides which parameters are used. The two IsNull overloads turn null or DBNull into a caller's
 * default.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlClient;
using GmisData;

namespace LogicLayer
{
	/// <summary>
	/// 查询公用方法
	/// </summary>
	public class DataQueryClass
	{
		/// <summary>
		/// 值为 null 或 DBNull 时返回缺省值
		/// </summary>
		public static object IsNull(object value, object defaultValue)
		{
			// Overload choice depends on the default's static type. IsNull(v, "") picks the string
			// overload, while IsNull(v, (object)0) picks this one and returns the value itself,
			// not its text.
			return (value == null || value == DBNull.Value) ? defaultValue : value;
		}

		/// <summary>
		/// 值为 null 或 DBNull 时返回缺省值, 否则返回其文本
		/// </summary>
		public static string IsNull(object value, string defaultValue)
		{
			return (value == null || value == DBNull.Value) ? defaultValue : value.ToString();
		}

		/// <summary>
		/// 学生的学籍信息(xj 的各列, 列名为键, 不分大小写; ZY 为 "[专业代码 专业名称]"); 没有该学生时为空表
		/// </summary>
		public static Hashtable GetaStudentForAll(string xh)
		{
			// The v_zy key is the first character of xs fl followed by zydm: for example, xsfl
			// "2…" with zydm "0812" looks up "20812". If v_zy has no match, the concatenated ZY is
			// null under SQL Server's default null concatenation.
			return Row("select *,ZY='['+xj.zydm+' '+(select zymc from v_zy where id=left(xj.xsfl,1)+xj.zydm)+']' from xj where xh=@p", xh);
		}

		/// <summary>
		/// 学生的入学考类信息, 三个字符: 加强班标记(xj.jqbbj, '0' 加强班)、招生科类(xj.rxqsfm, dm_rxqsf)、入学考类(xj.rxklm, dm_rxkl); 空值为空格
		/// </summary>
		public static string GetaStudentRxkl(string xh)
		{
			// Each isnull keeps one position, so jqbbj null, rxqsfm "2" and rxklm "5" give " 25".
			// An absent student gives a null scalar, and the result becomes the three-space
			// default.
			return IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text,
				"select isnull(jqbbj,' ')+isnull(rxqsfm,' ')+isnull(rxklm,' ') from xj where xh=@xh", new SqlParameter("@xh", xh)), "   ");
		}

		/// <summary>
		/// 异动记录(xj_xjyd.id)所属学生的学籍信息
		/// </summary>
		public static Hashtable GetaStudentForYD(string id)
		{
			// If no xj_xjyd row has this id, the subquery is null, no xj row matches, and the
			// Hashtable comes back empty.
			return Row("select * from xj where xh=(select xh from xj_xjyd where id=@p)", id);
		}

		/// <summary>
		/// 处分记录(xj_cfxx.id)所属学生的学籍信息
		/// </summary>
		public static Hashtable GetaStudentForCF(string id)
		{
			return Row("select * from xj where xh=(select xh from xj_cfxx where id=@p)", id);
		}

		/// <summary>
		/// 学籍异动记录: 异动日期从 rq1 到 rq2, 院系、异动类别、学号(包含)、年限(bz), 审核状态 zt('0' 未审核, '1' 已审核), 空值不作条件
		/// </summary>
		public static DataView GetStudent_YDXX(string rq1, string rq2, string yx, string yd, string xh, string nx, string zt = null)
		{
			// Code columns are turned into names by correlated subqueries. Convert style 120 cut
			// to 10 characters gives dates as yyyy-mm-dd text.
			string sql = "select a.id,a.xh,b.xm,yxmc=(select xsmc from py_xs where xsbh=b.yxsh),zymc=(select zymc from v_zy where id=left(b.xsfl,1)+b.zydm),"
				+ "ydlb=(select ydlb from dm_xjyd where ydlbm=a.ydm),ydrq=convert(varchar(10),a.ydrq,120),a.ydyy,a.ydwh,tfrq=convert(varchar(10),a.tfrq,120),a.bz,a.shnr"
				+ " from xj_xjyd a,xj b where a.xh=b.xh";
			// Both date bounds are inclusive. An empty string means no condition on that field.
			if (rq1 != "") sql += " and a.ydrq>=@rq1";
			if (rq2 != "") sql += " and a.ydrq<=@rq2";
			if (yx != "") sql += " and b.yxsh=@yx";
			if (yd != "") sql += " and a.ydm=@yd";
			// The student number matches as a substring, so "12" finds any xh containing "12".
			if (xh != "") sql += " and a.xh like '%'+@xh+'%'";
			// Only nx treats both null and "" as no filter. zt skips only on null, so zt "" still
			// filters. A null status counts as "0".
			if (nx != "" && nx != null) sql += " and a.bz=@nx";
			if (zt != null) sql += " and isnull(a.status,'0')=@zt";
			// All seven parameters are bound even when the SQL does not use them. Null nx and zt
			// are sent as "" so that each parameter carries a value.
			return SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql + " order by a.ydrq desc",
				new SqlParameter("@rq1", rq1), new SqlParameter("@rq2", rq2), new SqlParameter("@yx", yx), new SqlParameter("@yd", yd),
				new SqlParameter("@xh", xh), new SqlParameter("@nx", nx == null ? "" : nx), new SqlParameter("@zt", zt == null ? "" : zt)).Tables[0].DefaultView;
		}

		/// <summary>
		/// 学生处分记录: 处分日期从 rq1 到 rq2, 院系、处分码、学号(包含), 空值不作条件
		/// </summary>
		public static DataView GetStudent_CFXX(string rq1, string rq2, string yx, string cf, string xh)
		{
			// zfmc shows a fixed label only when zfbz is "1"; otherwise it is empty.
			string sql = "select a.id,a.xh,b.xm,yxmc=(select xsmc from py_xs where xsbh=b.yxsh),cf=(select cf from dm_cf where cfm=a.cfm),"
				+ "cfrq=convert(varchar(10),a.cfrq,120),a.cfyy,a.cfwh,zfmc=case when a.zfbz='1' then '已撤消' else '' end,"
				+ "cxrq=convert(varchar(10),a.cxrq,120),a.cxwh from xj_cfxx a,xj b where a.xh=b.xh";
			if (rq1 != "") sql += " and a.cfrq>=@rq1";
			if (rq2 != "") sql += " and a.cfrq<=@rq2";
			if (yx != "") sql += " and b.yxsh=@yx";
			if (cf != "") sql += " and a.cfm=@cf";
			// Matches as a substring, like the status-change list.
			if (xh != "") sql += " and a.xh like '%'+@xh+'%'";
			return SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql + " order by a.cfrq desc",
				new SqlParameter("@rq1", rq1), new SqlParameter("@rq2", rq2), new SqlParameter("@yx", yx),
				new SqlParameter("@cf", cf), new SqlParameter("@xh", xh)).Tables[0].DefaultView;
		}

		/// <summary>
		/// 贷款记录(xj_dkxxb.id)所属学生的学籍信息
		/// </summary>
		public static Hashtable GetaStudentForDK(string id)
		{
			return Row("select * from xj where xh=(select xh from xj_dkxxb where id=@p)", id);
		}

		/// <summary>
		/// 学生贷款记录: 贷款开始日期从 rq1 到 rq2, 院系、贷款类型、学号, 空值不作条件
		/// </summary>
		public static DataView GetStudent_DKXX(string rq1, string rq2, string yx, string dklx, string xh)
		{
			string sql = "select a.id,a.xh,b.xm,yxmc=(select xsmc from py_xs where xsbh=b.yxsh),a.dklx,a.dkje,a.dkyy,"
				+ "dkksrq=convert(varchar(10),a.dkksrq,120),dkjzrq=convert(varchar(10),a.dkjzrq,120),a.bz from xj_dkxxb a,xj b where a.xh=b.xh";
			if (rq1 != "") sql += " and a.dkksrq>=@rq1";
			if (rq2 != "") sql += " and a.dkksrq<=@rq2";
			if (yx != "") sql += " and b.yxsh=@yx";
			if (dklx != "") sql += " and a.dklx=@dklx";
			// Unlike the other lists, the loan list matches xh exactly.
			if (xh != "") sql += " and a.xh=@xh";
			return SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql + " order by a.xh",
				new SqlParameter("@rq1", rq1), new SqlParameter("@rq2", rq2), new SqlParameter("@yx", yx),
				new SqlParameter("@dklx", dklx), new SqlParameter("@xh", xh)).Tables[0].DefaultView;
		}

		/// <summary>
		/// 在籍学生的欠费标记(qfbj '1' 欠费): 年级 nj、院系、学号(包含)、欠费标记, 空值不作条件;
		/// czmc 为可做的操作(转欠费/转正常)
		/// </summary>
		public static DataView GetaStudentForPayTask(string nj, string yx, string xh, string qf)
		{
			string sql = "select xh,xm,yxmc=(select xsmc from py_xs where xsbh=xj.yxsh),nj,"
				+ "qfmc=case when qfbj='1' then '欠费' else '正常' end,czmc=case when qfbj='1' then '转正常' else '转欠费' end"
				+ " from xj where isnull(status,'1')='1'";
			if (nj != "") sql += " and nj=@nj";
			if (yx != "") sql += " and yxsh=@yx";
			if (xh != "") sql += " and xh like '%'+@xh+'%'";
			// A null qfbj counts as "0", so filtering on "0" also returns students with no mark.
			if (qf != "") sql += " and isnull(qfbj,'0')=@qf";
			return SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql + " order by xh",
				new SqlParameter("@nj", nj), new SqlParameter("@yx", yx), new SqlParameter("@xh", xh), new SqlParameter("@qf", qf)).Tables[0].DefaultView;
		}

		/// <summary>
		/// 学位英语分班名单: 年级 nj(学号前两位为入学年份)的入学英语成绩(py_ssrxyycj)落在班级类别 bjlbm(py_yyfbsz)分数段的学生, 院系为空不作条件
		/// </summary>
		public static DataView GetaStudentForEnglishList(string nj, string yx, string bjlbm)
		{
			// cj is cast to decimal(5,1) for both display and comparison, and both range ends are
			// inclusive.
			string sql = "select a.xh,b.xm,yxmc=(select xsmc from py_xs where xsbh=b.yxsh),cj=cast(a.cj as decimal(5,1)),c.bjlb"
				+ " from py_ssrxyycj a join xj b on a.xh=b.xh, py_yyfbsz c"
				+ " where c.bjlbm=@bjlbm and cast(a.cj as decimal(5,1))>=c.zdf and cast(a.cj as decimal(5,1))<=c.zgf"
				+ " and LEFT(CONVERT(VARCHAR(8),CONVERT(DATETIME,LEFT(a.XH,2)+'-01-01'),112),4)=@nj";
			if (yx != "") sql += " and b.yxsh=@yx";
			return SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql + " order by a.xh",
				new SqlParameter("@nj", nj), new SqlParameter("@yx", yx), new SqlParameter("@bjlbm", bjlbm)).Tables[0].DefaultView;
		}

		/// <summary>
		/// 学位英语考试报名与成绩(yytk_bxcj): 考期 kqbh、院系、学号(包含), 空值不作条件
		/// </summary>
		public static DataView GetEnglishMarkQuery(string kqbh, string yx, string xh)
		{
			string sql = "select a.kqbh,a.xh,a.xm,a.sfzh,a.zkzh,yxmc=(select xsmc from py_xs where xsbh=b.yxsh),zymc=(select zymc from v_zy where id=left(b.xsfl,1)+b.zydm),"
				+ "a.cs,a.kscj,a.ptcj,a.cxcj,a.dwpm,a.qspm,a.bz from yytk_bxcj a join xj b on a.xh=b.xh where 1=1";
			if (kqbh != "") sql += " and a.kqbh=@kqbh";
			if (yx != "") sql += " and b.yxsh=@yx";
			if (xh != "") sql += " and a.xh like '%'+@xh+'%'";
			return SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql + " order by a.kqbh,a.xh",
				new SqlParameter("@kqbh", kqbh), new SqlParameter("@yx", yx), new SqlParameter("@xh", xh)).Tables[0].DefaultView;
		}

		/// <summary>
		/// 英语档案成绩生成: 考期 kqbh 的考试成绩存为档案成绩(过程 p_yydacjsc_proc)
		/// </summary>
		public static void RunStroeProcessForEnglishMarkArc(string kqbh)
		{
			// Runs the procedure with the exam period number as its only parameter.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.StoredProcedure, "p_yydacjsc_proc", new SqlParameter("@kqbh", kqbh));
		}

		private static Hashtable Row(string sql, string value)
		{
			// Case-insensitive keys let callers read ht["XH"] or ht["xh"] alike.
			Hashtable ht = CollectionsUtil.CreateCaseInsensitiveHashtable();
			DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql, new SqlParameter("@p", value)).Tables[0];
			// With no matching row, the table stays empty. With several rows, only the first is
			// copied, and DBNull values are stored as they are.
			if (dt.Rows.Count > 0)
				foreach (DataColumn c in dt.Columns)
					ht[c.ColumnName] = dt.Rows[0][c];
			return ht;
		}
	}
}
