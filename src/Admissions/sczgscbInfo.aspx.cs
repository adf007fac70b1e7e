/*
 * Shows records from ZS_SCBG.GetList("2") in a paged, sortable DataGrid, with delete and a link to
 * the add page. The page index and sort expression live in session under "page" and
 * "sczgscInfosort". Every rebind (first load, refresh, sort, delete) goes through BindData, so
 * each one picks up those stored values.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using LogicLayer;
using NsoftReport;
using Nsoft.Common;
using Infragistics.WebUI.WebDataInput;
using Infragistics.WebUI.UltraWebGrid;
using Microsoft.Web.UI.WebControls;

namespace Gmis.Admissions
{
	/// <summary>
	/// sczgscbInfo 的摘要说明。
	/// </summary>
	public class sczgscbInfo : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblRightID;
		Nsoft.Common.Tools ts=new Nsoft.Common.Tools();
		LogicLayer.ZS_SCBG scbgInfo=new LogicLayer.ZS_SCBG();
		protected System.Web.UI.WebControls.LinkButton btnBruch;
		protected System.Web.UI.WebControls.LinkButton btnAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;


		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack)
				BindData();
		}

		#region 数据绑定
		//绑定数据列表
		private void BindData()
		{
			DataView dv; 
			
			// The "2" here is the same value the add page writes into LX.
			dv=scbgInfo.GetList("2").Tables[0].DefaultView;

			// If the session has no "page" entry, "0" is used, so a fresh session starts on the
			// first page.
			dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["page"],"0").ToString());
			dv.Sort=ts.IsNull(Session["sczgscInfosort"],"").ToString();

			dgData.DataSource=dv;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// Binding throws when the stored page index is past the data, such as after
				// deleting the only row on the final page. The grid then moves to its last page
				// and binds again.
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}
		}
		#endregion

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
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
			this.btnBruch.Click += new System.EventHandler(this.btnBruch_Click);
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated_1);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand_1);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand_1);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("sczgscbinfoadd.aspx");
		}

		private void btnBruch_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_SortCommand_1(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// The first click on a column stores "MC" and a second click stores "MC desc". A third
			// click compares "MC desc" with "MC", finds no match and goes back to ascending.
			if (ts.IsNull(Session["sczgscInfosort"],"").ToString() == e.SortExpression)
				Session["sczgscInfosort"] = e.SortExpression + " desc";
			else
				Session["sczgscInfosort"] = e.SortExpression;
			BindData();
		}

		private void dgData_ItemCreated_1(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have index -1, so only data rows get hover colours.
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}

			System.Web.UI.WebControls.LinkButton lnkDelete = (System.Web.UI.WebControls.LinkButton)e.Item.FindControl("LinkButton1");
			// Items without the delete link, such as the header, return null here.
			if (lnkDelete != null)
				lnkDelete.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}

		private void dgData_DeleteCommand_1(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The row's ItemIndex is its position in the current page, which is also how DataKeys
			// is indexed.
			string sID=this.dgData.DataKeys[e.Item.ItemIndex].ToString();
			scbgInfo.Delete(sID);
			BindData();
		}
	}
}
