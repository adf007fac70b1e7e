/*
 * Builds client script in stmp that drives a cWeb object. The script opens the zxdkhzb.cll
 * template, writes one line per row of p_dkxshzb_proc at 27 rows per sheet, and ends in print
 * preview. The filters come from session keys set by zxdkhz.aspx and are removed at the end, so a
 * reload or direct visit runs with '%' for all three.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Nsoft.Common;
using GmisData;
namespace Gmis.StudentLoan
{
	public class zxdkhzprint : PageBase
	{
		protected StringBuilder stmp = new StringBuilder();

		private int m;
		private int n;
		private int y;
		private int i = 0;
		private int j = 0;
		private void Page_Load(object sender, System.EventArgs e)
		{		

			SqlParameter[] parameters = new SqlParameter[]{
					 new SqlParameter("@yxsh",SqlDbType.VarChar),
					 new SqlParameter("@nd",SqlDbType.VarChar),
					 new SqlParameter("@nj",SqlDbType.VarChar)};
			if (ts.IsNull(Session["yxsh"],"").ToString() != "")
			{
				parameters[0].Value = Session["yxsh"].ToString();
			}
			else
			{
				parameters[0].Value = "%";
			}
			if (ts.IsNull(Session["nd"],"").ToString() != "")
			{
				parameters[1].Value = Session["nd"].ToString();
			}
			else
			{
				parameters[1].Value = "%";
			}
			if (ts.IsNull(Session["nj"],"").ToString() != "")
			{
				parameters[2].Value = Session["nj"].ToString();
			}
			else
			{
				parameters[2].Value = "%";
			}			
			//打印控件
			stmp.Append("  cWeb.Login( 'Example Cell Reports','','SERIAL_PLACEHOLDER','LICENSE_KEY_PLACEHOLDER');");
			DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_dkxshzb_proc",parameters).Tables[0];
			stmp.Append("cWeb.OpenFile('"+PageBase.UrlBase+"/celltemplate/zxdkhzb.cll','');");
			if (dt.Rows.Count>0) 
			{
				// m counts full 27-row pages and y the remainder. For example, 60 rows give m=2,
				// y=6, so the script emits InsertSheet(1,2), CopySheet(1,0) and CopySheet(2,0),
				// matching sheets 0 to 2 used below.
				m= dt.Rows.Count/27;
				y=dt.Rows.Count%27;
				if (y>0)
				{
					if (m>0)
					{
						stmp.Append("cWeb.InsertSheet(1,"+m+");");
					}
					for (j=1;j< dt.Rows.Count/27+1;j++)
					{
						stmp.Append("cWeb.CopySheet("+j+",0);");
					}
				}
				else
				{
					// With an exact multiple, e.g. 54 rows (m=2, y=0), m drops to 1 and only
					// CopySheet(1,0) follows; 27 rows emit InsertSheet(1,0) and no copy.
					if (m>0)
					{
						m=m-1;
						stmp.Append("cWeb.InsertSheet(1,"+m+");");
					}
					for (j=1;j< dt.Rows.Count/27;j++)
					{
						stmp.Append("cWeb.CopySheet("+j+",0);");
					}
				}
				for(i=0;i<dt.Rows.Count;i++)
				{
					// Row i goes to sheet i/27 at grid row 6+i%27, columns 2 to 5; for example,
					// row 30 lands on sheet 1, grid row 9.
					n= i/27;
					stmp.Append("cWeb.SetCurSheet("+n+");");
					j = 6+i%27;
					stmp.Append("cWeb.SetCellString(2,"+j+","+n+",'"+dt.Rows[i]["yxmc"].ToString()+"'); ");			
					stmp.Append("cWeb.SetCellString(3,"+j+","+n+",'"+dt.Rows[i]["nd"].ToString()+"'); ");			
					stmp.Append("cWeb.SetCellString(4,"+j+","+n+",'"+dt.Rows[i]["nj"].ToString()+"'); ");			
					stmp.Append("cWeb.SetCellString(5,"+j+","+n+",'"+dt.Rows[i]["rs"].ToString()+"'); ");			
				}
			}
			stmp.Append("cWeb.PrintSetSheetOpt(3);");	
			stmp.Append("cWeb.PrintPreview(0,0);");	
			Session.Remove("yxsh");
			Session.Remove("nd");
			Session.Remove("nj");
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(System.EventArgs e)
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
