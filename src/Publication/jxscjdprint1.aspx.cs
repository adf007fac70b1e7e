/*
 * Builds a client script that handles each student number in Session["jxscjdprintid"] in turn. For
 * each one it opens the file under celltemplate through cWeb, fills it with the student's details,
 * passed courses and credit totals, and calls a print preview. All SQL runs on the server during
 * Page_Load, and the results reach the client only as text collected in ScriptBuilder.
 */
namespace Gmis.Publication
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.Security;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Nsoft.Common;
	using GmisData;
	using Microsoft.Web.UI.WebControls;

	public class jxscjdprint1 : PageBase
	{
		protected DataSet ScoreDataSet;
		/// <summary>
		/// Holds the whole script for all students; each student appends its own sequence from
		/// OpenFile to PrintPreview.
		/// </summary>
		protected System.Text.StringBuilder ScriptBuilder=new System.Text.StringBuilder();
		private void Page_Load(object sender, System.EventArgs e)
		{
			string[] teststr;
			// The page stays empty if the session value is absent. Because the value is removed
			// at the end, a reload shows nothing.
			if(Session["jxscjdprintid"]==null) return;
			string strid=Session["jxscjdprintid"].ToString();
			// Each part must be an existing student number, because dt1.Rows[0] is read below
			// without a check.
			teststr=strid.Split(new char[]{','});
			ScriptBuilder.Append("  cWeb.Login( 'Example Licensee','','YOUR_CELL_SERIAL','YOUR_CELL_LICENSE_KEY');");
			
			for (int i=0;i<teststr.Length;i++)
			{
				string strsql="select xh,xm,xb,rxrq,xsmc=(select xsmc from py_xs where xsbh=xj_jxsjbxx.yxsh),zydm,zymc=(select zymc from jxs_zyxx where zydm=xj_jxsjbxx.zydm) from xj_jxsjbxx where xh='"+SqlSafe(teststr[i])+"'";
				DataTable dt1=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strsql).Tables[0];
				// ds1 holds passed courses with xwk '1', except course s00008; ds2 holds passed
				// courses with any other xwk. In both, cj is the rounded whole score as text, or
				// '免修' when kslx is '3'.
				DataSet ds1=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text," select a.kcbh,b.kcmc,xxxq,case when kslx='3' then '免修' else"
				+"  convert(varchar,convert(int,round(cj,0))) end cj,a.kcxf,cjsx,kslx,xklx,convert(int,gghcj) gghcj,xwbj,xwk"
				+" from py_cj_jxs a join py_kc b on a.kcbh=b.kcbh where xh='"+SqlSafe(teststr[i])+"' and xwk='1' and cj>=60 and a.kcbh<>'s00008' ");
				DataSet ds2=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text," select a.kcbh,b.kcmc,xxxq,case when kslx='3' then '免修' else "
				+" convert(varchar,convert(int,round(cj,0))) end cj,a.kcxf,cjsx,kslx,xklx,convert(int,gghcj) gghcj,xwbj,xwk from py_cj_jxs a join py_kc b on a.kcbh=b.kcbh"
				+" where xh='"+SqlSafe(teststr[i])+"' and xwk<>'1'  and cj>=60 ");
				// Three credit sums over passed courses, all leaving out s00008: BXXF for xwk '1',
				// XXXF for xwk '0' with codes not starting with T, and YXZXF for every code not
				// starting with T.
				string strsql1="SELECT (SELECT SUM(KCXF) FROM PY_CJ_JXS WHERE XH='"+SqlSafe(teststr[i])+"' AND KCBH<>'s00008' AND XWK='1' and cj>=60) BXXF,";
				strsql1+="(SELECT SUM(KCXF) FROM PY_CJ_JXS WHERE XH='"+SqlSafe(teststr[i])+"' AND KCBH<>'s00008' AND XWK='0' AND LEFT(KCBH,1)<>'T' and cj>=60) XXXF,";
				strsql1+="(SELECT SUM(KCXF) FROM PY_CJ_JXS WHERE XH='"+SqlSafe(teststr[i])+"' AND KCBH<>'s00008' AND LEFT(KCBH,1)<>'T' and cj>=60) YXZXF";
				DataTable dt2=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strsql1).Tables[0];
				ScriptBuilder.Append("cWeb.OpenFile('"+PageBase.UrlBase+"/celltemplate/cjd_jxs.cll','');");
				ScriptBuilder.Append(" cWeb.SetCellString(2,3,0,'学号："+JsString(teststr[i])+"    姓名："+JsString(dt1.Rows[0]["xm"])+"'); ");
				string zx=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xz from jxs_zyxx where zydm='"+SqlSafe(dt1.Rows[0]["zydm"].ToString())+"'"),"").ToString();
				ScriptBuilder.Append(" cWeb.SetCellString(9,3,0,'"+JsString(dt1.Rows[0]["xb"])+"'); ");
				ScriptBuilder.Append(" cWeb.SetCellString(6,3,0,'"+JsString(dt1.Rows[0]["xsmc"])+"'); ");
				ScriptBuilder.Append(" cWeb.SetCellString(6,4,0,'"+JsString(dt1.Rows[0]["zymc"])+"'); ");
				ScriptBuilder.Append(" cWeb.SetCellString(9,4,0,'"+JsString(zx)+"年'); ");
				// A missing or unparsable entry date skips only this cell; the rest of the
				// transcript is still written.
				try
				{
					ScriptBuilder.Append(" cWeb.SetCellString(2,4,0,'入学年月："+DateTime.Parse(dt1.Rows[0]["rxrq"].ToString()).ToString("yyyy年MM月")+"'); ");
				}
				catch
				{

				}
				int inttemp=0;
				int ijx;
				int j=0;
				foreach (DataRow dr in ds1.Tables[0].Rows)
				{
					// The second argument starts at 7 and grows by one per course. The first
					// argument is 2 to 5 here and 6 to 9 for ds2, so the two lists start at the
					// same position.
					ijx=inttemp+7;
					ScriptBuilder.Append(" cWeb.SetCellString(2,"+ijx+",0,'"+JsString(dr["kcmc"])+"'); ");
					// An empty kcxf sends no credit value for that course.
					if(dr["kcxf"].ToString()!="")
						ScriptBuilder.Append(" cWeb.SetCellDouble(3,"+ijx+",0,"+dr["kcxf"].ToString()+"); ");
					ScriptBuilder.Append(" cWeb.SetCellString(4,"+ijx+",0,'"+JsString(dr["xxxq"])+"'); ");
					ScriptBuilder.Append(" cWeb.SetCellString(5,"+ijx+",0,'"+JsString(dr["cj"])+"'); ");
					inttemp++;
				}
				j=inttemp;
				int j1=0;
				foreach (DataRow dr in ds2.Tables[0].Rows)
				{
					ijx=j1+7;
					ScriptBuilder.Append(" cWeb.SetCellString(6,"+ijx+",0,'"+JsString(dr["kcmc"])+"'); ");
					if(dr["kcxf"].ToString()!="")
						ScriptBuilder.Append(" cWeb.SetCellDouble(7,"+ijx+",0,"+dr["kcxf"].ToString()+"); ");
					ScriptBuilder.Append(" cWeb.SetCellString(8,"+ijx+",0,'"+JsString(dr["xxxq"])+"'); ");
					ScriptBuilder.Append(" cWeb.SetCellString(9,"+ijx+",0,'"+JsString(dr["cj"])+"'); ");
					j1++;
				}

				// Takes the longer of the two lists. With 5 ds1 rows and 8 ds2 rows, ijx is 15,
				// the position after the last course, and SetRowHidden is passed 15 and 36.
				ijx=(j1>=j?j1:j)+7;
				ScriptBuilder.Append(" cWeb.SetRowHidden("+ijx+",36);");
				ScriptBuilder.Append(" cWeb.SetCellString(3,37,0,'"+JsString(dt2.Rows[0]["bxxf"])+"'); ");
				ScriptBuilder.Append(" cWeb.SetCellString(7,37,0,'"+JsString(dt2.Rows[0]["xxxf"])+"'); ");
				string zxf=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select zxf from jxs_zyxx where zydm='"+SqlSafe(dt1.Rows[0]["zydm"].ToString())+"'"),"").ToString();
				ScriptBuilder.Append(" cWeb.SetCellString(3,39,0,'"+JsString(zxf)+"'); ");
				try
				{
					// A null or empty total is left out, and a parse failure is swallowed so the
					// preview still runs.
					if (ts.IsNull(dt2.Rows[0]["yxzxf"],"").ToString()!="")
					{
						decimal d=decimal.Parse(dt2.Rows[0]["yxzxf"].ToString());
						ScriptBuilder.Append(" cWeb.SetCellString(3,40,0,'"+d.ToString()+"'); ");
					}
				}
				catch
				{

				}
				ScriptBuilder.Append("cWeb.PrintPreview(0,0);");
			}
			Session.Remove("jxscjdprintid");
		}
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private static string SqlSafe(string value)
		{
			return value==null ? null : value.Replace("'","''");
		}

		/// <summary>
		/// Escapes text for a single-quoted JavaScript literal inside the page script. Null becomes
		/// "", O'Neil becomes O\'Neil, and &lt; and &gt; become \x3c and \x3e, so text such as
		/// &lt;/script&gt; cannot end the script block.
		/// </summary>
		private static string JsString(object value)
		{
			string s=value==null ? "" : value.ToString();
			System.Text.StringBuilder sb=new System.Text.StringBuilder(s.Length);
			foreach (char c in s)
			{
				switch (c)
				{
					case '\\': sb.Append("\\\\"); break;
					case '\'': sb.Append("\\'"); break;
					case '"': sb.Append("\\\""); break;
					case '\r': sb.Append("\\r"); break;
					case '\n': sb.Append("\\n"); break;
					case '<': sb.Append("\\x3c"); break;
					case '>': sb.Append("\\x3e"); break;
					default: sb.Append(c); break;
				}
			}
			return sb.ToString();
		}
	}
}
