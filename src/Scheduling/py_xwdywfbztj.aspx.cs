/*
 * Lists per-code statistics for a year the user types in, and offers export and printing from that
 * list. The query button first checks that the year parses as an integer; BindData then runs the
 * stored procedure with a wildcard code. Export runs the same call into a DBF file. Print stores
 * the year and the ticked codes in session and opens py_xwdbztjdy.aspx, which reads and removes
 * them.
 */
namespace Gmis.Scheduling
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Nsoft.Common;
	using System.Data.SqlClient;
	using LogicLayer;
	using GmisData;

	/// <summary>
	///		报表管理 - 学位点按专业统计
	/// </summary>
	public class DegreeReportQueryPage : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.TextBox txtnd;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;

		
	
		/// <summary>
		/// Left empty: the grid is filled only after a query click.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
        }

		#region 绑定数据列表
		/// <summary>
		/// Rebinds the grid with every code for the year by passing "%" as the code parameter, and
		/// shows the row count in lblNum.
		/// </summary>
		private void BindData()
		{			
			SqlParameter[] parameters = new SqlParameter[2] {					
															   new SqlParameter("@nd",SqlDbType.VarChar)	
															   ,new SqlParameter("@zydm",SqlDbType.VarChar)
															};
			parameters[0].Value=txtnd.Text.Trim();
			parameters[1].Value="%";
			DataSet ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_zyywftj_proc",parameters);
			DataTable dt=ds.Tables[0];			   

            lblNum.Text = "信息列表（共：" + dt.Rows.Count.ToString() + "条记录）";
			dgData.DataSource = dt.DefaultView;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// If binding fails, as when the current page index is past the page count of a
				// smaller result, the grid falls back to its last page and binds again.
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}
		}

		#endregion

		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{	

			// Index -1 marks header and footer items, so only data rows get the hover colour.
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}	

        private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			// A fresh 32-hex-digit folder per export keeps separate exports from writing the same
			// pyywf.dbf.
			string exportDir = Guid.NewGuid().ToString("N");
			System.IO.Directory.CreateDirectory(Server.MapPath("../out/" + exportDir + "/"));
			DbFileMapDataSet dt=new DbFileMapDataSet(Server.MapPath("../out/" + exportDir + "/"),"pyywf",DbFileMapDataSet.TableType.DBF);

			SqlParameter[] parameters = new SqlParameter[2] {					
																new SqlParameter("@nd",SqlDbType.VarChar)	
                                                                ,new SqlParameter("@zydm",SqlDbType.VarChar)
															};
			parameters[0].Value=txtnd.Text.Trim();
			parameters[1].Value="%";
			DataSet ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_zyywftj_proc",parameters);						
			string filename="";
			// Only a successful conversion opens the file's URL in a new window; otherwise the
			// user sees a failure message.
			if(dt.Convert(ds))
			{
				filename=PageBase.UrlBase+"/out/" + exportDir + "/pyywf.dbf";
				Response.Write("<script language=javascript>window.open('"+filename+"')</script>" );
			}
			else
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");

		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			try
			{
				// The only check is that the text parses as an integer, so values such as 2005 or
				// 12 both pass.
				int iYear=int.Parse(txtnd.Text.Trim());
			}
			catch
			{
				PageCtrl.ShowMessage(this,"请输入正确的年度格式 如：2005");
				return;
			}			

			BindData();
		}	


		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void linkPrint_Click(object sender, System.EventArgs e)
		{
			Session["nd_xwd"]=txtnd.Text.Trim();
			string returnID="";
			
			// The print page later splits this text on commas; an empty result stops here with a
			// message.
			returnID = PageCtrl.GetChkID(dgData);
			
			if (returnID == "") 
			{
				PageCtrl.ShowMessage(this,"请选择要打印的专业代码!");
			}
			else
			{
				Session["xwdywf"]=returnID;
				
				// The print page reads nd_xwd and xwdywf on load and removes both.
				Page.RegisterStartupScript("1","<script language=javascript>window.open('py_xwdbztjdy.aspx')</script>");				
			}
		}			
	}
}
