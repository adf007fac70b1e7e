/*
 * Builds client-side script that, for each doctoral student ID handed over through the session,
 * drives a report control called cWeb to produce one printable transcript sheet. Page_Load splits
 * the session value into IDs and loads each student's record. It runs p_xscjcx_proc, which returns
 * course rows in two result sets and totals in a third. It then appends template-open, cell-fill,
 * row-hide and print-preview calls to the shared stmp buffer. A single login call comes first. The
 * session key is removed after the loop, so the ID list is consumed by one successful load.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using GmisData;
using Nsoft.Common;
using LogicLayer;
using System.Text;

namespace Gmis.Grades
{
	public class yx_bsscjdprint1 : PageBase
	{
		/// <summary>
		/// Reassigned for every student; Tables[0] fills the left course column, Tables[1] the
		/// right one, and row 0 of Tables[2] the totals.
		/// </summary>
		protected System.Data.DataSet dsXsInfo;

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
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

		/// <summary>
		/// One buffer for the whole request, so the script for every student is concatenated in ID
		/// order after the single Login call.
		/// </summary>
		protected StringBuilder stmp=new StringBuilder();

		/// <summary>
		/// Convert.ToString turns null into an empty string, and JavaScriptStringEncode escapes
		/// quotes and backslashes so a value can sit inside the single-quoted literals of the
		/// generated calls.
		/// </summary>
		private static string EncodeJs(object value)
		{
			return HttpUtility.JavaScriptStringEncode(Convert.ToString(value));
		}
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			int i,j;
			LogicLayer.xjDetails xj=new LogicLayer.xjDetails();
	        LogicLayer.Student2 xjMgr=new LogicLayer.Student2();
			
	        LogicLayer.PY_ZYDetails zy=new LogicLayer.PY_ZYDetails();
	        LogicLayer.CultivationMajor zyMgr=new LogicLayer.CultivationMajor();
			
			// Holds the comma-separated student IDs put in the session by the selection page; if
			// the key is absent (direct visit or a reload after removal) the page stays empty.
			if(Session["yx_bsscjdprintid"]==null) return;
			string xh_str=Session["yx_bsscjdprintid"].ToString();
			
			// Every element is processed as a student ID in order, including an empty one produced
			// by a trailing comma.
			string[] xhs=xh_str.Split(',');

	        stmp.Append("  cWeb.Login( '东软通用报表系统','','YOUR_USER_ID','YOUR_SERIAL_NUMBER');");
			for(int k=0;k<xhs.Length;k++)
			{
				xj=xjMgr.GetDetails(xhs[k]);
				zy=zyMgr.GetDetails(xj.zydm);
				// Sheet title is the application title, then the college name looked up by
				// xj.yxsh, then the doctoral transcript suffix.
				string sheetTitle=ApplicationTitle.ToString()+SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xsmc from py_xs where xsbh=@xsbh",new SqlParameter[]{new SqlParameter("@xsbh",(object)xj.yxsh??"")}).ToString()+"博士生学习成绩单";
				// Same college lookup without the suffix, written to cell (6,38) near the totals.
				string collegeFullName=PageBase.ApplicationTitle.ToString()+SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xsmc from py_xs where xsbh=@xsbh",new SqlParameter[]{new SqlParameter("@xsbh",(object)xj.yxsh??"")}).ToString()+"";
				
				
				SqlParameter[] param=new SqlParameter[2];
				param[0]=new SqlParameter("@xh",SqlDbType.VarChar);
				param[1]=new SqlParameter("@lb",SqlDbType.VarChar);
				
				param[0].Value = xhs[k].ToString();
				param[1].Value = "0";
																			
				
				dsXsInfo=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_xscjcx_proc",param);
				// The special template is chosen only for a three-character major code ending in
				// '2': "012" picks cjd_sbld.cll, while "0102" and "013" get yx_cjd_bs.cll.
				if(xj.zydm.ToString().Substring(xj.zydm.ToString().Length-1,1)=="2"&&xj.zydm.ToString().Length==3)
					stmp.Append("cWeb.OpenFile('"+PageBase.UrlBase+"/celltemplate/cjd_sbld.cll','');");
				else
					stmp.Append("cWeb.OpenFile('"+PageBase.UrlBase+"/celltemplate/yx_cjd_bs.cll','');");

				stmp.Append(" cWeb.SetCellString(2,3,0,'学号："+EncodeJs(xj.xh)+"    姓名："+EncodeJs(xj.xm)+"'); ");
		
				// Study length comes from the xzb column of py_zy; a null result becomes an empty
				// string, so the cell then shows only the year suffix.
				string xz=PageBase.ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xzb from py_zy where zydm=@zydm",new SqlParameter[]{new SqlParameter("@zydm",(object)xj.zydm??"")}),"").ToString();
				stmp.Append(" cWeb.SetCellString(9,3,0,'"+EncodeJs(xj.xb)+"'); ");
				stmp.Append(" cWeb.SetCellString(6,3,0,'"+EncodeJs(CommonData.GetYx(xj.yxsh))+"'); ");
				stmp.Append(" cWeb.SetCellString(6,4,0,'"+EncodeJs(CommonData.GetZy(xj.zydm))+"'); ");
				stmp.Append(" cWeb.SetCellString(9,4,0,'"+EncodeJs(xz)+"年'); ");
				// If rxrq is missing or unparseable, the exception is swallowed and only the
				// entry-date cell stays empty; the rest of the sheet is still written.
				try
				{
				    stmp.Append(" cWeb.SetCellString(2,4,0,'入学年月："+System.DateTime.Parse(xj.rxrq).ToString("yyyy年MM月")+"'); ");
				}
				catch
				{				
				}
				stmp.Append(" cWeb.SetCellString(2,2,0,'"+EncodeJs(sheetTitle)+"'); ");
				stmp.Append(" cWeb.SetCellString(6,38,0,'"+EncodeJs(collegeFullName)+"'); ");
				int cnt=0;
				// Course rows start at row 7, so the first row goes to row 7 and the tenth to row
				// 16.
				foreach(DataRow row in dsXsInfo.Tables[0].Rows)
				{
					j=cnt+7;
					stmp.Append(" cWeb.SetCellString(2,"+j.ToString()+",0,'"+EncodeJs(row["kcmc"].ToString())+"'); ");
					// Credits go through SetCellDouble as an unquoted number, and only when the
					// value is non-empty; an empty value leaves that cell blank.
					if(row["kcxf"].ToString()!="")
						stmp.Append(" cWeb.SetCellDouble(3,"+j.ToString()+",0,"+row["kcxf"].ToString()+"); ");
					stmp.Append(" cWeb.SetCellString(4,"+j.ToString()+",0,'"+EncodeJs(row["xxxq"].ToString())+"'); ");
					stmp.Append(" cWeb.SetCellString(5,"+j.ToString()+",0,'"+EncodeJs(row["cj"].ToString())+"'); ");
					cnt=cnt+1;
				}
			
				int cnt1=0;
				// The second result set fills a parallel column group (6–9) starting at the same
				// row 7, so both lists run side by side.
				foreach(DataRow row in dsXsInfo.Tables[1].Rows)
				{
					j=cnt1+7;
					stmp.Append(" cWeb.SetCellString(6,"+j.ToString()+",0,'"+EncodeJs(row["kcmc"].ToString())+"'); ");
					if(row["kcxf"].ToString()!="")
						stmp.Append(" cWeb.SetCellDouble(7,"+j.ToString()+",0,"+row["kcxf"].ToString()+"); ");
					stmp.Append(" cWeb.SetCellString(8,"+j.ToString()+",0,'"+EncodeJs(row["xxxq"].ToString())+"'); ");
					stmp.Append(" cWeb.SetCellString(9,"+j.ToString()+",0,'"+EncodeJs(row["cj"].ToString())+"'); ");
					cnt1=cnt1+1;
				}
				// Starts one row past the longer list: with 5 left rows and 8 right rows, j = 15
				// and the call is SetRowHidden(15,36), which stops before totals rows 37–39.
				j=(cnt1>=cnt?cnt1:cnt)+7;
                stmp.Append(" cWeb.SetRowHidden("+j.ToString()+",36);");
				// Row 0 of the third table is required; an empty totals result throws here and
				// ends the whole page load.
				stmp.Append(" cWeb.SetCellString(3,37,0,'"+EncodeJs(dsXsInfo.Tables[2].Rows[0]["yxxwxf"].ToString())+"'); ");
				stmp.Append(" cWeb.SetCellString(7,37,0,'"+EncodeJs(dsXsInfo.Tables[2].Rows[0]["yxfxwxf"].ToString())+"'); ");
				stmp.Append(" cWeb.SetCellString(3,38,0,'"+EncodeJs(dsXsInfo.Tables[2].Rows[0]["zxf"].ToString())+"'); ");
				stmp.Append(" cWeb.SetCellString(3,39,0,'"+EncodeJs(dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString())+"'); ");
	        
				// One preview per student, issued after that student's template is fully filled.
				stmp.Append("cWeb.PrintPreview(0,0);");

			}
			// Reached only when every student is processed; an exception earlier leaves the key in
			// the session.
			Session.Remove("yx_bsscjdprintid");
		}
	}
}
