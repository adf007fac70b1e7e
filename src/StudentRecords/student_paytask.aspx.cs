/*
 * Lists students for a payment task, filtered by SearchYx1, a student number and the qf drop-down.
 * A row button switches a student's qfbj flag in table xj between '1' and '0'. BindData drives
 * both an AspNetPager and the DataGrid from two Session values: a sort string and a one-based page
 * number, which the grid receives reduced by one. Filters are saved to a page-named cookie on
 * every bind and restored by AutoIni on the first visit, before the first bind. A new search
 * clears the sort and the page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;
using LogicLayer;
using Wuqi.Webdiyer;

namespace Gmis.StudentRecords
{
	public class student_paytask : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.TextBox txtxh;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.Label lblRightID;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DropDownList dlistqf;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected Gmis.SearchYx SearchYx1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!this.Page.IsPostBack)
			{
				BindYX();
				AutoIni();
				BindData();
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
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void BindYX()
		{
			SearchYx1.BindDrop(true);
		}
		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Session["studentpaytasksort"]=null;
			Session["paytaskpage"]=null;
			
			BindData();
		}

		private void BindData()
		{
			SaveCookie();
			DataView dDataView=DataQueryClass.GetaStudentForPayTask("",SearchYx1.yxValue, this.txtxh.Text,dlistqf.SelectedValue);
			lblRightID.Text="记录数共有：("+dDataView.Count+")条";
			// The pager shows 18 rows per page, and RecordCount is the size of the whole filtered
			// view.
			this.pager.PageSize=18;
			this.pager.RecordCount=dDataView.Count;
			// The pager index is one-based and defaults to 1 when no page is stored.
			this.pager.CurrentPageIndex=int.Parse(ts.IsNull(Session["paytaskpage"],"1").ToString());
			// Builds the HTML summary the pager shows: total records, page count, current page and
			// page size.
			this.pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			this.pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			this.pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			this.pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";


			dDataView.Sort = DataQueryClass.IsNull(Session["studentpaytasksort"],"").ToString();
			// The grid index is zero-based, so stored page 3 becomes grid index 2 and the default
			// 1 becomes 0.
			dgData.CurrentPageIndex=int.Parse(DataQueryClass.IsNull(Session["paytaskpage"],"1").ToString())-1;
			dgData.DataSource=dDataView;

			try //绑定数据
			{
				dgData.DataBind();
			}
			catch
			{
				// If the stored page is past the end of the results, DataBind throws and the grid
				// falls back to its last page, PageCount-1.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}
		
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Uses the same toggle as the list page: a repeated click on a column adds " desc",
			// and the next click removes it.
			if (DataQueryClass.IsNull(Session["studentpaytasksort"],"").ToString() == e.SortExpression)
				Session["studentpaytasksort"] = e.SortExpression + " desc";
			else 
				Session["studentpaytasksort"] = e.SortExpression;

			BindData();
		}
		
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["paytaskpage"]=e.NewPageIndex;
			BindData();
		}
		
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Both controls are looked up in the clicked row. The button's current text decides
			// the new flag value.
			LinkButton statusButton=(LinkButton)e.Item.FindControl("LinkButton1");
			Label studentLabel=(Label)e.Item.FindControl("lbluserid");

			string qfbj=statusButton.Text;
			string xh=studentLabel.Text;
			try
			{
				string cmdText="";
				// The text "转欠费" sets qfbj to '1'; any other text sets it to '0'.
				if(qfbj=="转欠费")	cmdText="update xj set qfbj='1' where xh='"+SqlText(xh)+"'";
				else cmdText="update xj set qfbj='0' where xh='"+SqlText(xh)+"'";
				
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,cmdText);
			}
			catch(Exception ex)
			{
				// A failed update shows the exception message in an alert and skips the rebind.
				Response.Write("<script language=javascript>alert('"+ex.Message+"');</script>");
				return;
			}
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// ItemIndex is -1 for header, footer and pager rows, so only data rows get the hover
			// colours.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add( "onMouseOver","javascript:this.bgColor='#C7F8AE';"); 
				e.Item.Attributes.Add( "onMouseOut","javascript:this.bgColor='#ffffff';");
			}

			LinkButton statusButton=(LinkButton)e.Item.FindControl("LinkButton1");
			// Returning false from confirm cancels the click, so the update runs only after the
			// user agrees.
			if(statusButton!=null) statusButton.Attributes.Add("onclick","return confirm('确定执行该操作吗?')");
		}
		
		private void AutoIni()		//自动直接相关的页面控件
		{
			//检查是否cookie保存有查询条件
			string weburl=Request.RawUrl;
			string[] weburlsplit=weburl.Split(new char[]{'/'});
			string objpage=weburlsplit[weburlsplit.Length-1];
			string[] objpagesplit=objpage.Split(new char[]{'.'});
			string vPageName=objpagesplit[0];
			HttpCookie SearchCookieName=Request.Cookies[vPageName+"SearchValue"];
			
			if (SearchCookieName!=null)
			{
				// Uses the same cookie name as SaveCookie: the last URL segment before its first
				// dot, plus "SearchValue".
				PageCtrl.SetDrpValue(dlistqf,SearchCookieName.Values["qf"]);
				this.txtxh.Text=SearchCookieName.Values["xh"];
			}

		}
		private void SaveCookie()
		{
			string weburl=Request.RawUrl;
			string[] weburlsplit=weburl.Split(new char[]{'/'});
			string objpage=weburlsplit[weburlsplit.Length-1];
			string[] objpagesplit=objpage.Split(new char[]{'.'});
			string vPageName=objpagesplit[0];

			HttpCookie SearchCookieName=new HttpCookie(vPageName+"SearchValue");
			SearchCookieName.Values.Add("qf",dlistqf.SelectedValue);
			SearchCookieName.Values.Add("xh",this.txtxh.Text);
			
			Response.AppendCookie(SearchCookieName);			
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{			
			
			// Stores the pager's page number for BindData to read.
			Session["paytaskpage"]=e.NewPageIndex;
			BindData();
		}

		private static string SqlText(string value)
		{
			if (value==null) return "";
			return value.Replace("'","''");
		}
		

	}
}
