/*
 * Generates the client-side cWeb script that prints one master's transcript per student ID passed
 * in the session. For each ID, Page_Load loads the student record and runs p_xscjcx_proc with @lb
 * "0". It always opens yx_cjd_ss.cll. It then fills header cells, two side-by-side course columns
 * and the totals area, and ends with a print preview. Compared with the doctoral sheet, it takes
 * study length from py_zy.xz, adds an sjkcj total at (3,37), and writes yxzxf to row 40. The
 * session key is removed once the loop completes.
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
	public class yx_ssscjdprint1 : PageBase
	{
		/// <summary>
		/// Replaced for each student: Tables[0] and Tables[1] hold the two course columns, and row
		/// 0 of Tables[2] holds the totals.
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
		/// Accumulates the script for all students in ID order after one Login call.
		/// </summary>
		protected StringBuilder stmp=new StringBuilder();

		/// <summary>
		/// A null value becomes an empty string, and quotes and backslashes are escaped so the text
		/// fits inside single-quoted script literals.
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

			

			// The selection page stores these comma-separated IDs; if the key is missing, for
			// example when this page is opened directly or reloaded, the page stays empty.
			if(Session["yx_ssscjdprintid"]==null) return;
			string xh_str=Session["yx_ssscjdprintid"].ToString();
			
			// Each element, including an empty one from a trailing comma, is treated as a student
			// ID.
			string[] xhs=xh_str.Split(',');

	        stmp.Append("  cWeb.Login( '东软通用报表系统','','YOUR_USER_ID','YOUR_SERIAL_NUMBER');");
			for(int k=0;k<xhs.Length;k++)
			{
				xj=xjMgr.GetDetails(xhs[k]);
				zy=zyMgr.GetDetails(xj.zydm);
				// Title joins the application title, the college name looked up by xj.yxsh, and
				// the master's transcript suffix.
				string sheetTitle=ApplicationTitle.ToString()+SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xsmc from py_xs where xsbh=@xsbh",new SqlParameter[]{new SqlParameter("@xsbh",(object)xj.yxsh??"")}).ToString()+"硕士生学习成绩单";
				string collegeFullName=ApplicationTitle.ToString()+SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xsmc from py_xs where xsbh=@xsbh",new SqlParameter[]{new SqlParameter("@xsbh",(object)xj.yxsh??"")}).ToString()+" ";
				
				
				
							
				SqlParameter[] param=new SqlParameter[2];
				param[0]=new SqlParameter("@xh",SqlDbType.VarChar);
				param[1]=new SqlParameter("@lb",SqlDbType.VarChar);
				
				param[0].Value = xhs[k].ToString();
				param[1].Value = "0";
																			
				
				dsXsInfo=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_xscjcx_proc",param);
	        
				stmp.Append("cWeb.OpenFile('"+PageBase.UrlBase+"/celltemplate/yx_cjd_ss.cll','');");
				
	        
				stmp.Append(" cWeb.SetCellString(2,3,0,'学号："+EncodeJs(xj.xh)+"    姓名："+EncodeJs(xj.xm)+"'); ");
		
				// Study length is read from the xz column; null becomes empty, leaving only the
				// year suffix in the cell.
				string xz=PageBase.ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xz from py_zy where zydm=@zydm",new SqlParameter[]{new SqlParameter("@zydm",(object)xj.zydm??"")}),"").ToString();
				stmp.Append(" cWeb.SetCellString(9,3,0,'"+EncodeJs(xj.xb)+"'); ");
				stmp.Append(" cWeb.SetCellString(6,3,0,'"+EncodeJs(CommonData.GetYx(xj.yxsh))+"'); ");
				stmp.Append(" cWeb.SetCellString(6,4,0,'"+EncodeJs(CommonData.GetZy(xj.zydm))+"'); ");
				stmp.Append(" cWeb.SetCellString(9,4,0,'"+EncodeJs(xz)+"年'); ");
				// An unparseable or missing entry date leaves just that cell empty; processing
				// continues.
				try
				{
					stmp.Append(" cWeb.SetCellString(2,4,0,'入学年月："+DateTime.Parse(xj.rxrq).ToString("yyyy年MM月")+"'); ");
				}
				catch
				{				
				}
				int cnt=0;
				// Left-column courses start at row 7: the third row is written to row 9.
				foreach(DataRow row in dsXsInfo.Tables[0].Rows)
				{
					j=cnt+7;
					stmp.Append(" cWeb.SetCellString(2,"+j.ToString()+",0,'"+EncodeJs(row["kcmc"].ToString())+"'); ");
					if(row["kcxf"].ToString()!="")
						stmp.Append(" cWeb.SetCellDouble(3,"+j.ToString()+",0,"+row["kcxf"].ToString()+"); ");
					stmp.Append(" cWeb.SetCellString(4,"+j.ToString()+",0,'"+EncodeJs(row["xxxq"].ToString())+"'); ");
					stmp.Append(" cWeb.SetCellString(5,"+j.ToString()+",0,'"+EncodeJs(row["cj"].ToString())+"'); ");
					cnt=cnt+1;
				}
			
				int cnt1=0;
				// Right-column courses use columns 6–9 and also start at row 7.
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
				
				// For example, 12 left rows and 4 right rows give j = 19, so the call is
				// SetRowHidden(19,36); the totals at rows 37–40 are written after it.
				j=(cnt1>=cnt?cnt1:cnt)+7;
			    stmp.Append(" cWeb.SetRowHidden("+j.ToString()+",36);");
				// Every total comes from row 0 of the third result set; if that set is empty, the
				// page load stops with an exception.
				stmp.Append(" cWeb.SetCellString(3,37,0,'"+EncodeJs(dsXsInfo.Tables[2].Rows[0]["sjkcj"].ToString())+"'); ");
				stmp.Append(" cWeb.SetCellString(3,38,0,'"+EncodeJs(dsXsInfo.Tables[2].Rows[0]["yxxwxf"].ToString())+"'); ");
				stmp.Append(" cWeb.SetCellString(7,37,0,'"+EncodeJs(dsXsInfo.Tables[2].Rows[0]["yxfxwxf"].ToString())+"'); ");
				stmp.Append(" cWeb.SetCellString(3,39,0,'"+EncodeJs(dsXsInfo.Tables[2].Rows[0]["zxf"].ToString())+"'); ");
				stmp.Append(" cWeb.SetCellString(2,2,0,'"+EncodeJs(sheetTitle)+"'); ");
				stmp.Append(" cWeb.SetCellString(6,38,0,'"+EncodeJs(collegeFullName)+"'); ");
				stmp.Append(" cWeb.SetCellString(3,40,0,'"+EncodeJs(dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString())+"'); ");
				// Each student's sheet ends with its own preview before the next template is
				// opened.
				stmp.Append("cWeb.PrintPreview(0,0);");

			}
			// Skipped if any student throws earlier, in which case the ID list stays in the
			// session.
			Session.Remove("yx_ssscjdprintid");
		}
	}
}
