/*
 * Shows a statistics grid built by the stored procedure p_zytj_proc for the year typed in
 * YearTextBox. The grid is filled on the first request and again on each search click, and both
 * paths go through BindData. Data rows change colour on the client when the pointer passes over
 * them.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;

using Nsoft;
using Nsoft.Common;
using GmisData;
using LogicLayer;
using Wuqi.Webdiyer;
namespace Gmis.Faculty
{
	public class MajorStatisticsPage :PageBase
	{
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.HyperLink lnkExit;

		protected System.Web.UI.WebControls.DataGrid dgData; 
		protected System.Web.UI.WebControls.LinkButton Linkbutton1; 
		protected System.Web.UI.WebControls.DropDownList TermList; 
		protected System.Web.UI.WebControls.DropDownList PositionTypeList; 
		protected System.Web.UI.WebControls.DropDownList MajorList; 
		protected System.Web.UI.WebControls.TextBox YearTextBox; 
		protected System.Web.UI.WebControls.DropDownList DepartmentList; 
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Only the first request binds here; on a postback the grid is rebound only by the
			// search click.
			if (this.Page.IsPostBack==false)
			{
				BindData();
			}
		}
		private void BindData()
		{
			SqlParameter[] myParam= new SqlParameter[1];
			
			myParam[0]=new SqlParameter("@nd",SqlDbType.VarChar);
			myParam[0].Value=YearTextBox.Text;
			

			DataView dv ;
			
			// The year goes to the procedure as text, and only the first result table is shown.
			dv=GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_zytj_proc",myParam).Tables[0].DefaultView;

			dgData.DataSource=dv ;
			try
			{
				dgData.DataBind() ;
			}
			catch
			{
				// Any binding error, such as a page index past the end after a smaller result, is
				// retried once on the last page.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind() ;
			}			  

		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{   
			// Header, footer and pager items have index -1, so only data rows get the hover
			// colours.
			if (e.Item.ItemIndex >=0)
			{

				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';" );
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';" );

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
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated) ; 
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);

			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
			
		}
	}
}
