/*
 * Emits client script that drives a cWeb object to fill and preview one transcript per student id.
 * The ids come comma-separated from Session. For each id it loads the student and major details,
 * reads a school name and an xz value, and runs p_xscjcx_proc. It then writes cells into a
 * template: the first result table goes to columns 2–5 and the second to columns 6–9, both
 * starting at row 7. Summary values come from the first row of the third table. All output
 * accumulates in the PrintScript field, and the Session keys are cleared afterwards.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Web.UI.WebControls;
using Nsoft.Common;
using GmisData;
using LogicLayer;

namespace Gmis.Grades
{
	public class MasterTranscriptPrintPage : Nsoft.Common.PageBase
	{

		private void Page_Load(object sender, System.EventArgs e)
		{
			// i is the current sheet row, j and k count rows written from the first and second
			// tables, and v indexes the id list.
			int i,j,k,v;
			xjDetails xjd;
			Student2 xju =new Student2();
			LogicLayer.CultivationMajor zy = new LogicLayer.CultivationMajor(); //专业
			// Without an id list nothing is generated; after the keys are removed below, a reload
			// lands here as well.
			if (this.Session["yx_zyxwscjdprintid"] == null) return;
			string sss = this.Session["yx_zyxwscjdprintid"].ToString() ;
			LogicLayer.PY_ZYDetails zyd;

			string[] xhh;
			// Input "a,b" yields two transcripts; empty entries are still looked up.
			xhh=sss.Split(',');
			// The login is emitted once, before every per-student block.
			PrintScript.Append("  cWeb.Login( '示例报表系统','','YOUR_SERIAL_NUMBER','YOUR_LICENSE_KEY');");
			for(v=0;v<xhh.Length;v++)
			{
				xjd=xju.GetDetails(xhh[v]);
				zyd = zy.GetDetails(xjd.zydm);
				string xxmc = PageBase.ApplicationTitle.ToString()+SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xsmc from py_xs where xsbh=@yxsh",new SqlParameter[]{new SqlParameter("@yxsh",xjd.yxsh+"")}).ToString();
				
				string bt = "";
				
				// When a degree type is in Session, it is prefixed to the title text; otherwise
				// only the base title is used.
				if (PageBase.ts.IsNull(Session["yx_zyxwsxwlx"],"").ToString()=="") bt = "硕士生学习成绩单";
				else bt=Session["yx_zyxwsxwlx"].ToString()+"硕士生学习成绩单";

				string zytitle;
				zytitle = xxmc +"";

				SqlParameter[] param = new SqlParameter[2];

				param[0] = new SqlParameter("@xh",SqlDbType.NVarChar);
				param[1] = new SqlParameter("@lb",SqlDbType.NVarChar);
		
				param[0].Value = xhh[v].ToString();
				// The procedure receives lb as "0" for every student.
				param[1].Value = "0";
				dsXsInfo = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure, "p_xscjcx_proc", param);

				PrintScript.Append("cWeb.OpenFile('"+PageBase.UrlBase+"/celltemplate/yx_cjd_zyxw.cll','');");
				PrintScript.Append(" cWeb.SetCellString(2,3,0,'学号："+JsEscape(xjd.xh+"")+"    姓名："+JsEscape(xjd.xm+"")+"'); ");
				// A missing xz row gives an empty string rather than null.
				string yxzyy = PageBase.ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xz from xk_sbxwzy where xwzydm=@xwzydm",new SqlParameter[]{new SqlParameter("@xwzydm",xjd.zydm+"")}),"").ToString();
				PrintScript.Append(" cWeb.SetCellString(9,3,0,'"+JsEscape(xjd.xb+"")+"'); ");
				PrintScript.Append(" cWeb.SetCellString(6,3,0,'"+JsEscape(CommonData.GetYx(xjd.yxsh)+"")+"'); ");
				PrintScript.Append(" cWeb.SetCellString(6,4,0,'"+JsEscape(CommonData.GetSbxwzy(xjd.zydm)+"")+"'); ");
				// xslb "8" only changes the label text placed in cell (3,4).
				if(xjd.xslb=="8"){
					//工程领域
					PrintScript.Append(" cWeb.SetCellString(3,4,0,'工程领域：'); ");
				}else{//专业
					PrintScript.Append(" cWeb.SetCellString(3,4,0,'专业：'); ");
				}
				PrintScript.Append(" cWeb.SetCellString(9,4,0,'"+JsEscape(yxzyy)+"年'); ");
				// If rxrq cannot be parsed, the empty catch skips the enrolment date cell.
				try{
					PrintScript.Append(" cWeb.SetCellString(2,4,0,'入学年月："+DateTime.Parse(xjd.rxrq).ToString("yyyy年MM月")+"'); ");
				}catch{}

				j=0;
				foreach (DataRow dr in dsXsInfo.Tables[0].Rows)
				{
				
					// Rows start at 7, so j values 0, 1, 2 fill rows 7, 8, 9.
					i =j+7;
					PrintScript.Append(" cWeb.SetCellString(2,"+i.ToString()+",0,'"+JsEscape(dr["kcmc"].ToString())+"'); ");
					// Credit is written as a number without quotes, and only when the value is
					// non-empty.
					if(dr["kcxf"].ToString()!="")
						PrintScript.Append(" cWeb.SetCellDouble(3,"+i.ToString()+",0,"+dr["kcxf"].ToString()+"); ");
					PrintScript.Append(" cWeb.SetCellString(4,"+i.ToString()+",0,'"+JsEscape(dr["xxxq"].ToString())+"'); ");
					PrintScript.Append(" cWeb.SetCellString(5,"+i.ToString()+",0,'"+JsEscape(dr["cj"].ToString())+"'); ");
					j=j+1;
				}

				k = 0;
				foreach (DataRow dr in dsXsInfo.Tables[1].Rows)
				{
				
					i =k+7;
					PrintScript.Append(" cWeb.SetCellString(6,"+i.ToString()+",0,'"+JsEscape(dr["kcmc"].ToString())+"'); ");
					if(dr["kcxf"].ToString()!="")
						PrintScript.Append(" cWeb.SetCellDouble(7,"+i.ToString()+",0,"+dr["kcxf"].ToString()+"); ");
					PrintScript.Append(" cWeb.SetCellString(8,"+i.ToString()+",0,'"+JsEscape(dr["xxxq"].ToString())+"'); ");
					PrintScript.Append(" cWeb.SetCellString(9,"+i.ToString()+",0,'"+JsEscape(dr["cj"].ToString())+"'); ");
					k=k+1;
				}
				// Takes the longer of the two course lists: j=5 and k=3 give row 12, which is
				// passed with 36 to SetRowHidden.
				i=(k>=j?k:j)+7;
				PrintScript.Append(" cWeb.SetRowHidden("+i.ToString()+",36);");
				// The third table must have at least one row. Rows 37–40 take its totals.
				PrintScript.Append(" cWeb.SetCellString(3,38,0,'"+dsXsInfo.Tables[2].Rows[0]["sjkcj"].ToString()+"'); ");
				PrintScript.Append(" cWeb.SetCellString(3,37,0,'"+dsXsInfo.Tables[2].Rows[0]["yxxwxf"].ToString()+"'); ");
				PrintScript.Append(" cWeb.SetCellString(7,37,0,'"+dsXsInfo.Tables[2].Rows[0]["yxfxwxf"].ToString()+"'); ");
				PrintScript.Append(" cWeb.SetCellString(3,39,0,'"+dsXsInfo.Tables[2].Rows[0]["zxf"].ToString()+"'); ");
				PrintScript.Append(" cWeb.SetCellString(3,40,0,'"+dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString()+"'); ");
				
				PrintScript.Append(" cWeb.SetCellString(2,1,0,'"+xxmc+"'); ");
				PrintScript.Append(" cWeb.SetCellString(2,2,0,'"+bt+"'); ");
				PrintScript.Append(" cWeb.SetCellString(6,38,0,'"+zytitle+"'); ");

				// Each student gets a full OpenFile … PrintPreview sequence of its own.
				PrintScript.Append("cWeb.PrintPreview(0,0);");
			}
			this.Session.Remove("yx_zyxwscjdprintid");
			this.Session.Remove("yx_zyxwsxwlx");

		}

		private static string JsEscape(string s)
		{
			// Escapes the backslash first so the backslashes added later are not doubled; "<"
			// becomes \x3C so text such as "</script>" cannot close the script block. For example,
			// O'Neil becomes O\'Neil.
			if (s == null) return "";
			return s.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\"", "\\\"")
				.Replace("\r", "\\r").Replace("\n", "\\n").Replace("<", "\\x3C");
		}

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
		/// Reassigned for each student by the stored procedure call.
		/// </summary>
		protected System.Data.DataSet dsXsInfo;
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);

		}
		/// <summary>
		/// Kept across the whole loop, so several students' scripts run in sequence.
		/// </summary>
		protected System.Text.StringBuilder PrintScript = new System.Text.StringBuilder();
		
		#endregion
	}
}
