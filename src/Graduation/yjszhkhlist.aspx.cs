/*
 * Lists students with their assessment grades and leads to the edit page for one student. BindSQL
 * builds the query from the department and year pickers and a student-number range. BindData binds
 * the result to a paged, sortable grid. The page index and sort expression live in Session, so
 * they carry across postbacks and across the trip to yjszhkh.aspx and back. The number range is
 * also saved to Session before the edit page opens, and Page_Load restores it on return. Printing
 * places the checked IDs in Session and opens the print page in a new window.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Gmis.Graduation;
using Nsoft.Common;
using GmisData;

namespace Gmis.Graduation
{
	public class StudentAssessmentList : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.TextBox txtbxh;
		protected System.Web.UI.WebControls.TextBox txtexh;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected SearchYx SearchYx1;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected SearchNj SearchNj1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
				// Restores the range that dgData_UpdateCommand saved, so coming back from the edit
				// page reapplies the same filter.
				if (ts.IsNull(Session["zhkhbxh"],"").ToString() != "")
					this.txtbxh.Text = Session["zhkhbxh"].ToString();
				if (ts.IsNull(Session["zhkhexh"],"").ToString() != "")
					this.txtexh.Text = Session["zhkhexh"].ToString();
				BindDrop();
				BindData();
			}
		}

		private void BindDrop()
		{
			SearchYx1.BindDrop(true);
			SearchNj1.BindDrop(true);
		}

		private void BindData()
		{
			DataView dv;
			dv = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BindSQL()).Tables[0].DefaultView;
			// The count covers every matching row, not just the current page.
			lblNum.Text = "(共:" + dv.Table.Rows.Count.ToString() + "人)";
			dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["page"],"0").ToString());
			dv.Sort = ts.IsNull(Session["yjszhkhsort"],"").ToString();
			dgData.PageSize = int.Parse(sPageSize);
			dgData.DataSource = dv;
			// A stored page index past the new result throws here. For example, index 4 is saved
			// but the filter now yields 2 pages. The catch then moves to the last page, index 1,
			// and binds again.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}
		}

		private string BindSQL()
		{
			string sSQL = "select a.xh,a.xm,xsmc=(select xsmc from py_xs where xsbh=a.yxsh),b.sxzzkhdj,";
			// *= is the old SQL Server left outer join. Every matching xj student is listed, and
			// the grade columns are null for students with no assessment row.
			sSQL = sSQL + "b.xxcjkhdj,b.kynlkhdj,b.zhkhdj from xj a,py_xszqkhjlb b where a.xh*=b.xh ";
			if(this.SearchYx1.yxValue!="")
				sSQL = sSQL + " and a.yxsh='" + SqlText(SearchYx1.yxValue) + "'";
			if(this.SearchNj1.njValue!="")
				sSQL = sSQL + " and a.nj='" + SqlText(SearchNj1.njValue) + "'";
			// With only a start number the match is exact. With both numbers the filter is an
			// inclusive range compared as text. An end number on its own is ignored.
			if (this.txtbxh.Text.Trim() != "")
			{
				if(this.txtexh.Text=="")
					sSQL = sSQL + " and a.xh='" + SqlText(this.txtbxh.Text) + "'";
				else
					sSQL = sSQL + " and a.xh>='" + SqlText(this.txtbxh.Text) + "' and a.xh<='" + SqlText(this.txtexh.Text) + "'";
			}
			return sSQL;
							
		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex >=0 )
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
		}

		/// <summary>
		/// Clicking the same column again switches it to descending. A third click compares "xh
		/// desc" with "xh", finds no match, and returns to ascending.
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			if (ts.IsNull(Session["yjszhkhsort"],"").ToString() == e.SortExpression )
				Session["yjszhkhsort"] = e.SortExpression + " desc";
			else
				Session["yjszhkhsort"] = e.SortExpression;
			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["page"] = e.NewPageIndex;
			BindData();
		}

		/// <summary>
		/// The student number is taken from the text of the first cell, so the grid's first column
		/// must show xh.
		/// </summary>
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			Session["zhkhbxh"] = this.txtbxh.Text;
			Session["zhkhexh"] = this.txtexh.Text;

			string sID = e.Item.Cells[0].Text;
			Response.Redirect("yjszhkh.aspx?xh=" + sID );
		}

		private void rdosh1_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// An empty selection shows a message. Otherwise the IDs are placed in Session["yjszhkhid"]
		/// for the print page, which a startup script opens in a new window.
		/// </summary>
		private void linkPrint_Click(object sender, System.EventArgs e)
		{
			string sID = "";
			sID = PageCtrl.GetChkID(dgData);
			if(sID=="")
				PageCtrl.ShowMessage (this,"请选择要打印的学生!");
			else
			{
				Session["yjszhkhid"]= sID;
				Page.RegisterStartupScript("1","<script language=javascript>window.open('yjszhkhprint.aspx')</script>");
			}
		}

		private static string SqlText(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}
	}
}
