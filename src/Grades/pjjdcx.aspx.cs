/*
 * Runs the stored procedure proc_xwkpjjdcx with filters for grade, faculty, major, student
 * category and student id, and shows the result in a grid that can be paged and sorted. The same
 * five parameters are built again for the DBF export, so BindData and lnkToExcel_Click must be
 * changed together. Paging and sort state live in session, under pjjdcxpage (one-based) and
 * pjjdcxsort.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using System.Data.SqlClient;
using GmisData;
using LogicLayer;
using Wuqi.Webdiyer;


namespace Gmis.Grades
{
	public class GpaQueryPage : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.TextBox StudentIdTextBox;
		protected AspNetPager pager;
		protected SearchNj SearchNj1;
		protected SearchYxZy SearchYxZy1;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected SearchStudentCategory StudentTypeSearch;


		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			if (!Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}
		#region 绑定各下拉列表
		private void BindDrop()
		{
			SearchNj1.BindDrop(true);
			StudentTypeSearch.BindDrop(true);
			SearchYxZy1.BindDrop(true);

		}
		#endregion
		//绑定
		private void BindData()
		{
			SqlParameter[] pp=new SqlParameter[5];
			pp[0]=new SqlParameter("@nj",SqlDbType.NVarChar);
			pp[1]=new SqlParameter("@yxsh",SqlDbType.NVarChar);
			pp[2]=new SqlParameter("@zydm",SqlDbType.NVarChar);
			pp[3]=new SqlParameter("@xslb",SqlDbType.NVarChar);
			pp[4]=new SqlParameter("@xh",SqlDbType.NVarChar);

			// An empty filter is sent as '%' rather than as an empty string, so the procedure
			// receives a value for every parameter.
			if(SearchNj1.njValue!="") pp[0].Value = SearchNj1.njValue; else pp[0].Value = "%";
			if(SearchYxZy1.yxValue!="") pp[1].Value = SearchYxZy1.yxValue; else pp[1].Value = "%";
			if(SearchYxZy1.zyValue!="") pp[2].Value = SearchYxZy1.zyValue; else pp[2].Value = "%";
			if(StudentTypeSearch.xslbValue!="") pp[3].Value = StudentTypeSearch.xslbValue; else pp[3].Value = "%";
			if(StudentIdTextBox.Text.Trim()!="") pp[4].Value = StudentIdTextBox.Text; else pp[4].Value = "%";

			DataTable tb=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"proc_xwkpjjdcx",pp).Tables[0];
			this.lblNum.Text = "(共有"+tb.Rows.Count.ToString()+"人)";
			this.pager.PageSize = 15;
			this.pager.RecordCount = tb.Rows.Count;
			// The page is one-based and defaults to 1; the grid index set below is this value
			// minus one.
			this.pager.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["pjjdcxpage"],"1").ToString());
			this.pager.CustomInfoText="记录总数：<font color='blue'><b>"+this.pager.RecordCount.ToString()+"</b></font>";
			this.pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+this.pager.PageCount.ToString()+"</b></font>";
			this.pager.CustomInfoText+=" 当前页：<font color='red'><b>"+this.pager.CurrentPageIndex.ToString()+"</b></font>";
			this.pager.CustomInfoText+=" 每页：<font color='blue'><b>"+this.pager.PageSize.ToString()+"</b></font>条记录";			

			//绑定
			this.dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["pjjdcxpage"],"1").ToString())-1;
			// The sort is applied to the table's default view, which is the object the grid binds.
			tb.DefaultView.Sort=ts.IsNull(this.Session["pjjdcxsort"],"").ToString();
			dgData.DataSource = tb.DefaultView;
			try
			{
				dgData.DataBind();
			}
			catch 
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				// If the stored page is past the end, DataBind throws and the grid retries on its
				// last page.
				dgData.DataBind();
			}
		}
		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Adds one to the grid's zero-based index so the session value stays one-based, like
			// the pager's.
			this.Session["pjjdcxpage"]=e.NewPageIndex+1;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Only data rows have ItemIndex of 0 or more, so header and footer items get no hover
			// effect.
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column again turns 'xh' into 'xh desc'; a further click no longer
			// matches and goes back to ascending.
			if (ts.IsNull(this.Session["pjjdcxsort"],"").ToString()==e.SortExpression)
			{
				this.Session["pjjdcxsort"] = e.SortExpression +" desc";
			}
			else
			{
				this.Session["pjjdcxsort"] = e.SortExpression;
			}
			BindData();		
		}

		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager's index is already one-based, so it is stored unchanged.
			this.Session["pjjdcxpage"]=e.NewPageIndex ;
			BindData();
		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			// The export writes xwkcjd.dbf into its own new folder under ../out/ and then opens it through UrlBase.
			string exportDir = Guid.NewGuid().ToString("N");
			System.IO.Directory.CreateDirectory(Server.MapPath("../out/" + exportDir + "/"));
			DbFileMapDataSet filemapdata=new DbFileMapDataSet(Server.MapPath("../out/" + exportDir + "/"),"xwkcjd", DbFileMapDataSet.TableType.DBase4);

			// These parameters repeat BindData's. The export runs the procedure again instead of
			// reusing the grid's data, so paging and sort do not affect the file.
			SqlParameter[] pp=new SqlParameter[5];
			pp[0]=new SqlParameter("@nj",SqlDbType.NVarChar);
			pp[1]=new SqlParameter("@yxsh",SqlDbType.NVarChar);
			pp[2]=new SqlParameter("@zydm",SqlDbType.NVarChar);
			pp[3]=new SqlParameter("@xslb",SqlDbType.NVarChar);
			pp[4]=new SqlParameter("@xh",SqlDbType.NVarChar);

			if(SearchNj1.njValue!="") pp[0].Value = SearchNj1.njValue; else pp[0].Value = "%";
			if(SearchYxZy1.yxValue!="") pp[1].Value = SearchYxZy1.yxValue; else pp[1].Value = "%";
			if(SearchYxZy1.zyValue!="") pp[2].Value = SearchYxZy1.zyValue; else pp[2].Value = "%";
			if(StudentTypeSearch.xslbValue!="") pp[3].Value = StudentTypeSearch.xslbValue; else pp[3].Value = "%";
			if(StudentIdTextBox.Text.Trim()!="") pp[4].Value = StudentIdTextBox.Text; else pp[4].Value = "%";

			DataSet tb=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"proc_xwkpjjdcx",pp);
			string path="";
			// When Convert returns false, an error message is shown instead of opening a link.
			if(filemapdata.Convert(tb))
			{
				// The URL follows the folder created above, built on UrlBase.
				path=UrlBase+"/out/" + exportDir + "/xwkcjd.dbf";
				Response.Write("<script language=javascript>window.open('"+path+"')</script>");
			}
			else
			{
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
			}
		}

	}
}
