/*
 * Builds in stmp a sequence of script calls to a client-side cWeb object. The calls open a
 * template, make one sheet per 18 result rows, fill a title and one line per row from
 * p_pyjhrscx1_proc, and end with a print preview. The filters come from Session values that
 * xyskrwscx sets before opening this page. They are removed at the end, so reloading this page
 * makes the ToString calls on them throw. Every database value is passed through JsText before it
 * goes into the script.
 */
namespace Gmis.Scheduling
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Text;
	using Nsoft.Common;
	using GmisData;
	using System.Data.SqlClient;

	/// <summary>
	/// xyskrwscx_print 的摘要说明。
	/// </summary>
	public class xyskrwscx_print : PageBase
	{
		/// <summary>
		/// Collects the generated script calls in the order they must run.
		/// </summary>
		protected StringBuilder stmp=new StringBuilder();

		/// <summary>
		/// 转换为脚本字符串常量中的内容
		/// </summary>
		private static string JsText(object value)
		{
			string s = value == null ? "" : value.ToString();
			StringBuilder sb = new StringBuilder(s.Length);
			foreach(char c in s)
			{
				if(c=='\'' || c=='"' || c=='\\' || c=='<' || c=='>' || c=='&' || c<' ' || c=='\u2028' || c=='\u2029')
					sb.Append("\\u").Append(((int)c).ToString("x4"));
				else
					sb.Append(c);
			}
			return sb.ToString();
		}
  
		private void Page_Load(object sender, System.EventArgs e)
		{
			int k=0;
			int i=0;

			stmp.Append("  cWeb.Login( '示例用户','','00000000','0000-0000-0000-0000');");
			stmp.Append("cWeb.OpenFile('" + PageBase.UrlBase + "/celltemplate/yxskrws.cll','');");//开模板文件

			// All five session values must be present. A missing one throws a
			// NullReferenceException here.
			string yx= this.Session["yx"].ToString();
			string nj= this.Session["nj"].ToString();
			string gl= this.Session["sfgl"].ToString();
			string kcbh= this.Session["kcbh"].ToString();

			string kkjj= this.Session["kkjj"].ToString();

			SqlParameter[] myParam=new SqlParameter[5];
			myParam[0]=new SqlParameter("@yx",SqlDbType.VarChar);
			myParam[1]=new SqlParameter("@nj",SqlDbType.VarChar);
			myParam[2]=new SqlParameter("@gl",SqlDbType.VarChar);
			myParam[3]=new SqlParameter("@kcbh",SqlDbType.VarChar);
			myParam[4]=new SqlParameter("@jj",SqlDbType.VarChar);



			myParam[0].Value=yx;
			myParam[1].Value=nj;
			myParam[2].Value=gl;
			myParam[3].Value=kcbh;
			myParam[4].Value=kkjj;

					
			DataTable dt;
			dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_pyjhrscx1_proc",myParam).Tables[0];

			if(dt.Rows.Count>0)
			{
				// Example with 40 rows: j=2 and n=4, so the code appends InsertSheet(1,2), then
				// CopySheet(1,0) and CopySheet(2,0). With 36 rows, j is reduced to 1, giving
				// InsertSheet(1,1) and CopySheet(1,0). With 10 rows, nothing is inserted or
				// copied.
				int j = dt.Rows.Count/18;
				int n =dt.Rows.Count%18;

				if(n>0)
				{
					if(j>0)
						stmp.Append("cWeb.InsertSheet(1," + j +");");
					for(k=1;k<dt.Rows.Count/18+1;k++)
						stmp.Append("cWeb.CopySheet(" + k + ",0);");//复制简页

				}
				else
				{
					if(j>0)
					{
						j=j-1;
						stmp.Append("cWeb.InsertSheet(1," + j +");");
					}
					for(k=1;k<dt.Rows.Count/18;k++)
						stmp.Append("cWeb.CopySheet(" + k + ",0);");//复制简页
				}
				
				string strTermSql;
				// Only the term flagged currentxq='1' is used. The first 9 characters of its name
				// go into each sheet title.
				strTermSql="select left(termName,9) as term1, * from py_tabterm where currentxq='1'";
				DataTable dtTerm;
				dtTerm=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strTermSql).Tables[0];

				string strXsmc;
				// The department code is matched with LIKE, so "%" matches any row and the first
				// xsmc is returned. The name is written only when yx is not "%".
				strXsmc=SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select top 1 xsmc from py_xs where xsbh like '" + yx.Replace("'","''") +"'").ToString();

				for(i=0;i<dt.Rows.Count;i++)
				{
					// Row i goes on sheet i/18. For example, row 25 goes on sheet 1.
					int page = i/18;
				
					stmp.Append("cWeb.SetCurSheet(" + page +");");
					
					// The title is written once per sheet, on that sheet's first row. kkjj "0",
					// "1" and any other value choose among three title wordings.
					if(i % 18 == 0)
					{
						if(dtTerm.Rows.Count>0)
							if(kkjj=="0")
								stmp.Append("cWeb.SetCellString(2,2,"+ page + ",'示范学院" + JsText(dtTerm.Rows[0]["term1"]) + "学年春学期教学任务通知书'); ") ;
							else if(kkjj=="1")
								stmp.Append("cWeb.SetCellString(2,2,"+ page + ",'示范学院" + JsText(dtTerm.Rows[0]["term1"]) + "学年秋学期教学任务通知书'); ") ;
							else
								stmp.Append("cWeb.SetCellString(2,2,"+ page + ",'示范学院" + JsText(dtTerm.Rows[0]["term1"]) + "学年春秋学期教学任务通知书'); ") ;
						k=4+i;
					}

					// Data lines start at sheet row 4, so row 25 lands on sheet 1 at row 4+7=11.
					k=4+i%18;
					if(yx!="%")
						stmp.Append("cWeb.SetCellString(2,"+ k + ","+ page+ ",'" + JsText(strXsmc) + "'); ");
					else
						stmp.Append("cWeb.SetCellString(2,"+ k + ","+ page+ ",'全部院系'); ");

					stmp.Append("cWeb.SetCellString(3,"+ k + ","+ page+ ",'" + JsText(dt.Rows[i]["kcbh"]) + "'); ");
					stmp.Append("cWeb.SetCellString(4,"+ k + ","+ page+ ",'" + JsText(dt.Rows[i]["kcmc"]) + "'); ");
					stmp.Append("cWeb.SetCellString(5,"+ k + ","+ page+ ",'" + JsText(dt.Rows[i]["kcxz"]) + "'); ");
					stmp.Append("cWeb.SetCellString(6,"+ k + ","+ page+ ",'" + JsText(dt.Rows[i]["kczxs"]) + "'); ");
					stmp.Append("cWeb.SetCellString(7,"+ k + ","+ page+ ",'" + JsText(dt.Rows[i]["kcxf"]) + "'); ");
					if(nj!="%")
						stmp.Append("cWeb.SetCellString(8,"+ k + ","+ page+ ",'" + JsText(nj) + "'); ");
					else
						stmp.Append("cWeb.SetCellString(8,"+ k + ","+ page+ ",'所有年级'); ");
					// Column 9 of the template is not filled. Column 10 gets zrs.
					stmp.Append("cWeb.SetCellString(10,"+ k + ","+ page+ ",'" + JsText(dt.Rows[i]["zrs"]) + "'); ");
				}
			}
			// These calls are appended even when the result is empty, so an empty template is
			// still previewed.
			stmp.Append("cWeb.PrintSetSheetOpt(3);");
			stmp.Append("cWeb.PrintPreview(0,0);");

			this.Session.Remove("yx");
			this.Session.Remove("nj");
			this.Session.Remove("sfgl");
			this.Session.Remove("kcbh");
			this.Session.Remove("kkjj");
					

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
	}
}
