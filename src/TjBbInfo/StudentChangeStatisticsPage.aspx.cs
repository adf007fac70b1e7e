/*
 * Shows statistics of student changes from the stored procedure p_tjbb_xsbdqktj_proc for the year
 * in YearTextBox, with paging and CSV export. Page_Load binds on every request, postbacks
 * included, so each click binds once at load and again in its handler. BindData reads the
 * zero-based page index from Session["page"].
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Nsoft;
using Nsoft.Common;
using GmisData;

namespace Gmis.TjBbInfo
{
	public class StudentChangeStatisticsPage :PageBase
	{

		protected System.Web.UI.WebControls.HyperLink lnkExit;

		
		protected System.Web.UI.WebControls.DataGrid dgData; 
		protected System.Web.UI.WebControls.LinkButton Linkbutton1; 
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery; 
		protected System.Web.UI.WebControls.TextBox YearTextBox;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel; 

		private void Page_Load(object sender, System.EventArgs e)
		{
			// With no IsPostBack check, the grid is rebound with the year as typed before any
			// event handler runs.
			BindData();
		}
		private void BindData()
		{
			SqlParameter[] myParam= new SqlParameter[1];
			
			myParam[0]=new SqlParameter("@nd",SqlDbType.VarChar);
			myParam[0].Value=YearTextBox.Text.Trim();
			
			DataTable dv ;
			dv=GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_tjbb_xsbdqktj_proc",myParam).Tables[0];
			// A stored index past the end of the result makes DataBind throw, and the catch falls
			// back to the last page.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["page"],"0").ToString());
			dgData.DataSource=dv.DefaultView ;
			try
			{
				dgData.DataBind() ;
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind() ;
			}			  


		}
		protected override void OnInit(System.EventArgs e)
		{
			
			InitializeComponent();
			base.OnInit(e);

		}
		
		#region Web 窗体设计器生成的代码
		private void InitializeComponent()
		{    
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated) ; 
			this.dgData.PageIndexChanged+=new DataGridPageChangedEventHandler(dgData_PageIndexChanged);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
	
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["page"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex >=0)
			{
				//设置鼠标经过时的样式
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';" );
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';" );
			}
		}


		private void Button1_Click(object sender, System.EventArgs e)
		{
			
			BindData();
		}

		
		

		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			BindData();
			// Rebinds first so the export reflects the typed year, then writes every grid column
			// under the given title.
			Response.Write(PageCtrl.ExportDvToCsvFile(this,dgData,0,dgData.Columns.Count-1,"学生变动情况统计"));

		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			try
			{
				// If the year parses, the grid binds here and again below. If it does not, a
				// message is shown and the bind below still runs with the unparsed text.
				int mm=int.Parse(YearTextBox.Text.Trim());
				
				BindData();
			}
			catch
			{
				PageCtrl.ShowMessage(this,"请输入正确的年度格式 如：2005");
			}
			BindData();
		}

		
		
		
	}
}
