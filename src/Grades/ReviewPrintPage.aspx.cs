/*
 * Builds the client-side script that fills and previews a printed mid-term review form for one
 * student. Page_Load reads the student number from Session["zqsxshxh"] and first queues a login
 * and the opening of the zqkh_ss.cll template. It then appends cWeb.SetCellString calls with
 * values from the student and review row, the proc_xwkpjjdcx grade point, the p_xscjcx_proc and
 * py_pyjh credits and the xw_lwktbgsqb result. All calls collect in ScriptBuffer, ending with
 * PrintPreview, and the session key is removed afterwards.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using System.Data.SqlClient;
using Nsoft.Common;

namespace Gmis.Grades
{
	/// <summary>
	/// ReviewPrintPage 的摘要说明。
	/// </summary>
	public class ReviewPrintPage : Nsoft.Common.PageBase
	{

		/// <summary>
		/// Holds the JavaScript statements in the order they must run: Login and OpenFile first,
		/// the cell writes against the opened template next, and PrintPreview last.
		/// </summary>
		protected System.Text.StringBuilder ScriptBuffer=new System.Text.StringBuilder();

		private SqlParameter[] XhParams(string xh)
		{
			SqlParameter[] prams=new SqlParameter[]{new SqlParameter("@xh",SqlDbType.NVarChar)};
			prams[0].Value=xh;
			return prams;
		}

		/// <summary>
		/// Escapes text for a single-quoted JavaScript string. A backslash goes before backslashes
		/// and quotes, CR and LF become \r and \n, and &lt;, &gt; and &amp; become \x hex escapes
		/// so a value cannot end the script block or form HTML markup. For example, O'Neil&lt;b&gt;
		/// becomes O\'Neil\x3Cb\x3E.
		/// </summary>
		private static string JsText(string s)
		{
			System.Text.StringBuilder sb=new System.Text.StringBuilder(s.Length);
			foreach(char c in s)
			{
				switch(c)
				{
					case '\\': sb.Append("\\\\"); break;
					case '\'': sb.Append("\\'"); break;
					case '"': sb.Append("\\\""); break;
					case '\r': sb.Append("\\r"); break;
					case '\n': sb.Append("\\n"); break;
					case '<': sb.Append("\\x3C"); break;
					case '>': sb.Append("\\x3E"); break;
					case '&': sb.Append("\\x26"); break;
					default: sb.Append(c); break;
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Runs on every request, postbacks included, and rebuilds the whole script each time.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{

			
			string sql;
			ScriptBuffer.Append("  cWeb.Login( 'REPORT_USER_PLACEHOLDER','','SERIAL_PLACEHOLDER','LICENSE_KEY_PLACEHOLDER');");
			ScriptBuffer.Append("cWeb.OpenFile('"+UrlBase+"/celltemplate/zqkh_ss.cll','');");
			
			sql="select xj.xh,xj.xm,dsxm=(select dsxm from xk_dsxx where dsbh=xj.dsbh),xsmc=(select xsmc from py_xs where xsbh=xj.yxsh),";
			sql+="zy=(select zymc from v_zy where id=left(xj.xsfl,1)+xj.zydm),xj.yjfx,zqsxdjb.jlcf,";
			// zzsxbx is converted to varchar(1000) and cut to its first 350 characters; fwhjg and
			// xwkpjjd become '' when no zqsxdjb row exists, which selects the unchecked branches
			// below.
			sql+="left(convert(varchar(1000),zqsxdjb.zzsxbx),350)  as zzsxbx,zqsxdjb.bxkccj,zqsxdjb.dsyj,zqsxdjb.khdj,zqsxdjb.bz,zqsxdjb.lwjkyxx,zqsxdjb.xwlwktcj,isnull(zqsxdjb.fwhjg,'') fwhjg,isnull(zqsxdjb.xwkpjjd,'') xwkpjjd   ";
			// The *= outer join keeps the xj row for @xh even when zqsxdjb has no matching row.
			sql=sql+" from xj,zqsxdjb where xj.xh*=zqsxdjb.xh and xj.xh=@xh";
			DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql,XhParams(ts.IsNull(Session["zqsxshxh"],"").ToString())).Tables[0];
			if(dt.Rows.Count>0)
			{
				ScriptBuffer.Append(" cWeb.SetCellString(3,5,0,'"+JsText(dt.Rows[0]["xh"].ToString())+"'); ");
				ScriptBuffer.Append(" cWeb.SetCellString(7,5,0,'"+JsText(dt.Rows[0]["xm"].ToString())+"'); ");
				
				ScriptBuffer.Append(" cWeb.SetCellString(10,5,0,'"+JsText(dt.Rows[0]["dsxm"].ToString())+"'); ");
				ScriptBuffer.Append(" cWeb.SetCellString(3,6,0,'"+JsText(dt.Rows[0]["xsmc"].ToString())+"'); ");
				ScriptBuffer.Append(" cWeb.SetCellString(7,6,0,'"+JsText(dt.Rows[0]["zy"].ToString())+"'); ");
				ScriptBuffer.Append(" cWeb.SetCellString(10,6,0,'"+JsText(dt.Rows[0]["yjfx"].ToString())+"'); ");
				
				ScriptBuffer.Append(" cWeb.SetCellString(4,8,0,'"+ts.StringToAlert(dt.Rows[0]["zzsxbx"].ToString())+"'); ");
				ScriptBuffer.Append(" cWeb.SetCellString(4,9,0,'"+ts.StringToAlert(dt.Rows[0]["jlcf"].ToString())+"'); ");
				ScriptBuffer.Append(" cWeb.SetCellString(7,12,0,'"+ts.StringToAlert(dt.Rows[0]["bxkccj"].ToString())+"'); ");
				
				ScriptBuffer.Append(" cWeb.SetCellString(2,16,0,'"+ts.StringToAlert(dt.Rows[0]["lwjkyxx"].ToString())+"'); ");
				ScriptBuffer.Append(" cWeb.SetCellString(2,19,0,'"+ts.StringToAlert(dt.Rows[0]["dsyj"].ToString())+"'); ");

				ScriptBuffer.Append(" cWeb.SetCellString(4,28,0,'"+ts.StringToAlert(dt.Rows[0]["bz"].ToString())+"'); ");
				// A √ marks whichever of 优秀, 合格 or 不合格 equals khdj; an empty khdj writes all three
				// unmarked, and any other value writes none of these cells.
				if(dt.Rows[0]["khdj"].ToString()=="")
				{
					ScriptBuffer.Append(" cWeb.SetCellString(7,23,0,'优秀'); ");
					ScriptBuffer.Append(" cWeb.SetCellString(8,23,0,'合格'); ");
					ScriptBuffer.Append(" cWeb.SetCellString(10,23,0,'不合格'); ");
				}
				if(dt.Rows[0]["khdj"].ToString()=="优秀")
				{
					ScriptBuffer.Append(" cWeb.SetCellString(7,23,0,'优秀√'); ");
					ScriptBuffer.Append(" cWeb.SetCellString(8,23,0,'合格'); ");
					ScriptBuffer.Append(" cWeb.SetCellString(10,23,0,'不合格'); ");
				}
				if(dt.Rows[0]["khdj"].ToString()=="合格")
				{
					ScriptBuffer.Append(" cWeb.SetCellString(7,23,0,'优秀'); ");
					ScriptBuffer.Append(" cWeb.SetCellString(8,23,0,'合格√'); ");
					ScriptBuffer.Append(" cWeb.SetCellString(10,23,0,'不合格'); ");
				}
				if(dt.Rows[0]["khdj"].ToString()=="不合格")
				{
					ScriptBuffer.Append(" cWeb.SetCellString(7,23,0,'优秀'); ");
					ScriptBuffer.Append(" cWeb.SetCellString(8,23,0,'合格'); ");
					ScriptBuffer.Append(" cWeb.SetCellString(10,23,0,'不合格√'); ");
				}
				
				
				// xwkpjjd '1' marks 合格 and '0' marks 警告; '' writes both unmarked.
				if(dt.Rows[0]["xwkpjjd"].ToString()=="")
				{
					ScriptBuffer.Append(" cWeb.SetCellString(5,24,0,'合格'); ");
					ScriptBuffer.Append(" cWeb.SetCellString(6,24,0,'警告'); ");
				}
				if(dt.Rows[0]["xwkpjjd"].ToString()=="1")
				{
					ScriptBuffer.Append(" cWeb.SetCellString(5,24,0,'合格√'); ");
					ScriptBuffer.Append(" cWeb.SetCellString(6,24,0,'警告'); ");
				}
				if(dt.Rows[0]["xwkpjjd"].ToString()=="0")
				{
					ScriptBuffer.Append(" cWeb.SetCellString(5,24,0,'合格'); ");
					ScriptBuffer.Append(" cWeb.SetCellString(6,24,0,'警告√'); ");
				}
				// fwhjg '1' marks 同意 and '0' marks 不同意; '' writes both unmarked.
				if(dt.Rows[0]["fwhjg"].ToString()=="")
				{
					ScriptBuffer.Append(" cWeb.SetCellString(2,27,0,'同意'); ");
					ScriptBuffer.Append(" cWeb.SetCellString(4,27,0,'不同意'); ");
				}
				if(dt.Rows[0]["fwhjg"].ToString()=="0")
				{
					ScriptBuffer.Append(" cWeb.SetCellString(2,27,0,'同意'); ");
					ScriptBuffer.Append(" cWeb.SetCellString(4,27,0,'不同意√'); ");
				}
				if(dt.Rows[0]["fwhjg"].ToString()=="1")
				{
					ScriptBuffer.Append(" cWeb.SetCellString(2,27,0,'同意√'); ");
					ScriptBuffer.Append(" cWeb.SetCellString(4,27,0,'不同意'); ");
				}
				
			}

			// '%' fills the first four parameters and only @xh identifies the student; this and
			// the later queries run even when the main query found no row.
			SqlParameter[] param=new SqlParameter[]{
													   new SqlParameter("@nj",SqlDbType.NVarChar),
													   new SqlParameter("@yxsh",SqlDbType.NVarChar),
													   new SqlParameter("@zydm",SqlDbType.NVarChar),
													   new SqlParameter("@xslb",SqlDbType.NVarChar),
													   new SqlParameter("@xh",SqlDbType.NVarChar)};
			param[0].Value="%";
			param[1].Value="%";
			param[2].Value="%";
			param[3].Value="%";
			param[4].Value=ts.IsNull(Session["zqsxshxh"],"").ToString();
			DataTable dt1=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"proc_xwkpjjdcx",param).Tables[0];
			if(dt1.Rows.Count>0)
				ScriptBuffer.Append(" cWeb.SetCellString(4,12,0,'"+JsText(dt1.Rows[0]["jd"].ToString())+"'); ");
			
			
			
			SqlParameter[] prams=new SqlParameter[]{
													   new SqlParameter("@xh",SqlDbType.NVarChar),
													   new SqlParameter("@lb",SqlDbType.NVarChar)};
			prams[0].Value=ts.IsNull(Session["zqsxshxh"],"").ToString();
			prams[1].Value="0";
			// The third result set supplies the earned credits yxxwxf and yxzxf, which are written
			// to the form as returned.
			DataTable dt2=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_xscjcx_proc",prams).Tables[2];
			string zxf,xwxf;
			string sql0="";
			string sql1="";
			string sql2="";
			SqlDataReader dr;
			dr=GmisData.SqlData.ExecuteReader(DbConfig.GetSetting(),CommandType.Text,"select zydm,xsfl,nj from xj where xh=@xh",XhParams(ts.IsNull(Session["zqsxshxh"],"").ToString()));
			sql0=dr.GetName(0);
			sql1=dr.GetName(1);
			sql2=dr.GetName(2);
			dr.Close();
			if(dt2.Rows.Count>0)
			{
				ScriptBuffer.Append(" cWeb.SetCellString(4,11,0,'"+JsText(dt2.Rows[0]["yxxwxf"].ToString())+"'); ");
				ScriptBuffer.Append(" cWeb.SetCellString(6,11,0,'"+JsText(dt2.Rows[0]["yxzxf"].ToString())+"'); ");
				DataTable dt3=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select zxf=(select isnull(sum(kcxf),0)  from  py_pyjh where xh=@xh),xwxf=(select isnull(sum(kcxf),0)  from  py_pyjh where xh=@xh and xklx='1' ) ",XhParams(ts.IsNull(Session["zqsxshxh"],"").ToString())).Tables[0];
				if(dt3.Rows.Count>0)
				{

					zxf=dt3.Rows[0]["zxf"].ToString();
					xwxf=dt3.Rows[0]["xwxf"].ToString();

					// Remaining credits are planned sums minus earned, floored at zero: 18 planned
					// degree credits against 20 earned prints 0. decimal.Parse throws
					// FormatException on an empty or non-numeric string.
					decimal d1 = decimal.Parse(xwxf) - decimal.Parse(dt2.Rows[0]["yxxwxf"].ToString());
					decimal d3 = decimal.Parse(zxf) - decimal.Parse(dt2.Rows[0]["yxzxf"].ToString());
					if(d1<0)
						d1=0;
					if(d3<0)
						d3=0;
					ScriptBuffer.Append(" cWeb.SetCellString(8,11,0,'"+d1+"'); ");
					ScriptBuffer.Append(" cWeb.SetCellString(10,11,0,'"+d3+"'); ");
				}
			}
			DataTable dt4= SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text," select sftg from xw_lwktbgsqb where xh=@xh",XhParams(ts.IsNull(Session["zqsxshxh"],"").ToString())).Tables[0];
			// The else pairs with the inner if: sftg '0' marks 不通过, any other sftg marks 通过, and
			// with no xw_lwktbgsqb row neither cell is written.
			if(dt4.Rows.Count>0)
				if(dt4.Rows[0]["sftg"].ToString()=="0")
				{
					ScriptBuffer.Append(" cWeb.SetCellString(5,21,0,'通过'); ");
					ScriptBuffer.Append(" cWeb.SetCellString(6,21,0,'不通过√'); ");
				}
				else
				{
					ScriptBuffer.Append(" cWeb.SetCellString(5,21,0,'通过√'); ");
					ScriptBuffer.Append(" cWeb.SetCellString(6,21,0,'不通过'); ");
				}
			// PrintPreview is appended after every cell value so the preview shows the filled
			// form.
			ScriptBuffer.Append("cWeb.PrintPreview(0,0);");
			// Removing the key after the script is built means each stored student number serves a
			// single load of this page.
			Session.Remove("zqsxshxh");
		}

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent attaches Page_Load before base.OnInit runs, ahead of the Load event.
		/// </summary>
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
	}
}
