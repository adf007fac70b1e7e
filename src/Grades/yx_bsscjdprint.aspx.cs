/*
 * Lists students returned by the stored procedure p_xszcjcxdy_proc for the values of SearchYxZy1,
 * the grade list and the start and end ID boxes, then opens yx_bsscjdprint1.aspx after storing the
 * checked rows' IDs in the session. The first load only fills the lists, and the grid stays empty
 * until the query button calls BindData. Sorting is kept in the session key yx_bsscjdprintsort,
 * and the 0-based grid page in the key page, which xsscsearch uses as well.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;
using LogicLayer;
using System.Data.SqlClient;
namespace Gmis.Grades
{
	public class yx_bsscjdprint : PageBase
	{
		protected System.Web.UI.WebControls.TextBox StartIdBox;
		protected System.Web.UI.WebControls.TextBox txtexh;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.DropDownList GradeDropDown;
		protected SearchYxZy SearchYxZy1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				BindDrop();
			}
		}

		private void BindDrop()
		{
			SearchYxZy1.BindDrop(false);
			// No empty item is inserted, so a grade is always selected, by default the first in
			// descending order.
			GradeDropDown.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct nj from xj order by nj desc").Tables[0].DefaultView;
			GradeDropDown.DataTextField="nj";
			GradeDropDown.DataValueField="nj";
			GradeDropDown.DataBind();
		}

		private void BindData()
		{
			SqlParameter[] myParameter=new SqlParameter[6];
			myParameter[0] = new SqlParameter("@fl", SqlDbType.VarChar);
			myParameter[1] = new SqlParameter("@yx", SqlDbType.VarChar);
			myParameter[2] = new SqlParameter("@zy", SqlDbType.VarChar);
			myParameter[3] = new SqlParameter("@nj", SqlDbType.VarChar);
			myParameter[4] = new SqlParameter("@qsxh", SqlDbType.VarChar);
			myParameter[5] = new SqlParameter("@jzxh", SqlDbType.VarChar);

			// @fl is always sent as "11", and an empty yxValue or zyValue is sent as "%".
			myParameter[0].Value="11";
			if(SearchYxZy1.yxValue!="")
				myParameter[1].Value=SearchYxZy1.yxValue;
			else
				myParameter[1].Value="%";
			if(SearchYxZy1.zyValue!="")
				myParameter[2].Value=SearchYxZy1.zyValue;
			else
				myParameter[2].Value="%";
            myParameter[3].Value=GradeDropDown.SelectedValue;
			// Trim is used only for the test: a non-blank box is sent untrimmed, and a blank one
			// leaves that parameter's Value unset.
			if(StartIdBox.Text.Trim()!="")
				myParameter[4].Value=StartIdBox.Text;
			if(txtexh.Text.Trim()!="")
				myParameter[5].Value=txtexh.Text;
			DataView dataView = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_xszcjcxdy_proc",myParameter).Tables[0].DefaultView;
			lblNum.Text = "(共:"+dataView.Table.Rows.Count.ToString()+"人)";					

			// A page index out of range for this result, such as one left by xsscsearch, is
			// handled by the catch below, which rebinds on the last page.
			dgData.CurrentPageIndex =int.Parse(ts.IsNull(Session["page"],"0").ToString());
			dataView.Sort = ts.IsNull(Session["yx_bsscjdprintsort"],"").ToString();
			dgData.PageSize = int.Parse(sPageSize);
			dgData.DataSource=dataView;
			try
			{dgData.DataBind();}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;dgData.DataBind();
			}
			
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
            this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["page"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");	
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");		
			}			
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// A repeat click on a column appends desc, and a third click goes back to ascending
			// because the stored value then ends in desc.
			if(ts.IsNull(Session["yx_bsscjdprintsort"],"").ToString()==e.SortExpression)
				Session["yx_bsscjdprintsort"]=e.SortExpression + " desc";
			else
				Session["yx_bsscjdprintsort"]=e.SortExpression;
			BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void linkPrint_Click(object sender, System.EventArgs e)
		{
			string ids = "";
			
			ids=PageCtrl.GetChkID(dgData);
			// An empty result stops here with a message, and no window is opened.
			if(ids=="")
				PageCtrl.ShowMessage(this,"请选择要打印的学生!");
			else
			{
				// The IDs reach the new window through the session key yx_bsscjdprintid, not the
				// URL; RegisterStartupScript with key "1" emits the open script once at the end of
				// the form.
				Session["yx_bsscjdprintid"]=ids;
				this.Page.RegisterStartupScript("1", "<script language=javascript>window.open('yx_bsscjdprint1.aspx')</script>");
			}

		}
	}
}
