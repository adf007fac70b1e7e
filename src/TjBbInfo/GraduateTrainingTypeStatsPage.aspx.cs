/*
 * Shows statistics by training type from the stored procedure p_zxyjspylbtj_proc for one grade,
 * with paging and CSV export. On the first request BindDrop fills GradeList, and BindData then
 * binds the grid for the grade selected at that point. Changing the grade, querying, paging and
 * exporting all rebind through BindData, which takes the zero-based page index from
 * Session["page"].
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
	public class GraduateTrainingTypeStatsPage :PageBase
	{

		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData; 

		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery; 
		protected System.Web.UI.WebControls.DropDownList GradeList;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel; 

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (this.Page.IsPostBack==false)
			{
				// BindDrop must run first so that GradeList has a selected value to pass to
				// BindData.
				BindDrop();				
				BindData();
			}
		}

		private void BindData()
		{
			SqlParameter[] myParam= new SqlParameter[1];
			
			myParam[0]=new SqlParameter("@nd",SqlDbType.VarChar);
			// The selected grade is passed as @nd; because GradeList has no blank entry, a grade
			// is always sent.
			myParam[0].Value=GradeList.SelectedValue;
			
			DataTable dv;
			dv=GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_zxyjspylbtj_proc",myParam).Tables[0];
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["page"],"0").ToString());
			dgData.DataSource=dv.DefaultView ;
			try
			{
				dgData.DataBind() ;
			}
			catch
			{
				// A stored page index beyond the result makes binding fail, and the last page is
				// shown instead.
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
			this.GradeList.SelectedIndexChanged += new System.EventHandler(this.GradeList_SelectedIndexChanged);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated) ; 
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
	
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void BindDrop()
		{			
			
			
			// Grades are listed newest first, so the first request shows the latest grade.
			GradeList.DataSource=GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct nj from xj order by nj desc");
			GradeList.DataTextField="nj";
			GradeList.DataValueField="nj";
			GradeList.DataBind();	
	      
		}
		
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
			// Rebinds first so the file matches the selected grade, then exports every grid column
			// under the given title.
			Response.Write(PageCtrl.ExportDvToCsvFile(this,dgData,0,dgData.Columns.Count-1,"研究生分培养类别统计"));

		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
		
			BindData();
		}

		private void GradeList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		
		
		
	}
}
