/*
 * Lists student loan records in a DataGrid, filtered by a date range, the SearchYx1 selection and
 * the dklx drop-down. The grid's sort order and page index are kept in Session. Every rebind goes
 * through BindData, which first writes the current filters to a cookie named after the page.
 * AutoIni reads that cookie back on the first visit, so the filters carry over between visits.
 * Grid events change the Session keys and then rebind, while a new query clears them. Adding goes
 * to student_lendtaskAction.aspx in insert mode, and deleting runs a SQL delete by the row's data
 * key.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using GmisData;
using Nsoft.Common;
using LogicLayer;
using Infragistics.WebUI.WebDataInput;
namespace Gmis.StudentRecords
{
	public class student_lendmoney : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
	
		protected System.Web.UI.WebControls.DropDownList dlistdklx;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtRq1;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtRq2;
		protected Gmis.SearchYx SearchYx1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!this.Page.IsPostBack) 
			{
				// AutoIni must run before BindData. BindData saves the controls to the cookie, so
				// binding first would overwrite the stored filters with the blank defaults.
				BindDrop();
				AutoIni();
				BindData();
			}
		}
		
		private void BindDrop()
		{
			SearchYx1.BindDrop(true);
		}
	
	
		private void BindData()
		{
			SaveCookie();
			DataView dDataView=DataQueryClass.GetStudent_DKXX(this.txtRq1.Text, this.txtRq2.Text, this.SearchYx1.yxValue,dlistdklx.SelectedValue.Trim(),"");
			// The count is of the whole filtered view, not of the visible page.
			lblNum.Text="记录数："+dDataView.Count.ToString();
			dDataView.Sort = DataQueryClass.IsNull(Session["studentlendtasksort"],"").ToString();
			// The stored index is zero-based and defaults to 0. It is set by
			// dgData_PageIndexChanged and cleared by a new query.
			dgData.CurrentPageIndex=int.Parse(DataQueryClass.IsNull(Session["studentlendtaskpage"],"0").ToString());
			dgData.DataSource=dDataView;
			try //绑定数据
			{
				dgData.DataBind();
			}
			catch
			{
				// A stored index beyond the current results makes DataBind throw. For example,
				// index 4 saved from 5 pages fails when the new filter leaves 2 pages, so the grid
				// moves to index 1, the last page, and binds again.
				dgData.CurrentPageIndex=dgData.PageCount-1;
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
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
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
			Session["studentlendtaskpage"]=e.NewPageIndex;
			BindData();
		}
		
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The grid's DataKeys entry for the clicked row is used as the record id.
			string vID=dgData.DataKeys[e.Item.ItemIndex].ToString();
					
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"delete xj_dkxxb where id='"+SqlText(vID)+"'");
			BindData();
		}
		
		
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add( "onMouseOver","javascript:this.bgColor='#C7F8AE';"); 
				e.Item.Attributes.Add( "onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}
		
		
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			
			// Clicking the same column toggles direction. The first click on xh stores "xh" and
			// the second stores "xh desc". A third click finds "xh desc" unequal to "xh", so it
			// stores "xh" again.
			if (DataQueryClass.IsNull(Session["studentlendtasksort"],"").ToString() == e.SortExpression)
				Session["studentlendtasksort"] = e.SortExpression + " desc";
			else 
				Session["studentlendtasksort"] = e.SortExpression;

			BindData();
		}
	
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Clearing both keys makes a new search start unsorted on the first page.
			Session["studentlendtasksort"]=null;
			Session["studentlendtaskpage"]=null;
			BindData();
		}
	
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			// Action=0 opens the edit page in insert mode with cleared fields.
			Response.Redirect("student_lendtaskAction.aspx?Action=0");
		}

        private void AutoIni()		//自动直接相关的页面控件
		{
			//检查是否cookie保存有查询条件
			string weburl=Request.RawUrl;
			string[] weburlsplit=weburl.Split(new char[]{'/'});
			// The cookie name comes from the last URL segment up to its first dot. For example,
			// ".../student_lendmoney.aspx?x=1" gives "student_lendmoney" and the cookie
			// "student_lendmoneySearchValue". SaveCookie derives the name the same way, so the two
			// must stay in step.
			string objpage=weburlsplit[weburlsplit.Length-1];
			string[] objpagesplit=objpage.Split(new char[]{'.'});
			string vPageName=objpagesplit[0];
			HttpCookie SearchCookieName=Request.Cookies[vPageName+"SearchValue"];

			
			if (SearchCookieName!=null)
			{
				PageCtrl.SetDrpValue(dlistdklx,SearchCookieName.Values["dklx"]);
				this.txtRq1.Text=SearchCookieName.Values["rq1"];
				this.txtRq2.Text=SearchCookieName.Values["rq2"];
			}
		}

		private void SaveCookie()
		{
			string weburl=Request.RawUrl;
			string[] weburlsplit=weburl.Split(new char[]{'/'});
			string objpage=weburlsplit[weburlsplit.Length-1];
			string[] objpagesplit=objpage.Split(new char[]{'.'});
			string vPageName=objpagesplit[0];

			// No Expires is set, so the browser keeps this cookie only for its session.
			HttpCookie SearchCookieName=new HttpCookie(vPageName+"SearchValue");
			SearchCookieName.Values.Add("dklx",dlistdklx.SelectedValue);
			SearchCookieName.Values.Add("rq1",this.txtRq1.Text);
			SearchCookieName.Values.Add("rq2",this.txtRq2.Text);
			Response.AppendCookie(SearchCookieName);

		}

		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. O'Neil
		/// becomes O''Neil; null becomes an empty string.
		/// </summary>
		private static string SqlText(string value)
		{
			if (value==null) return "";
			return value.Replace("'","''");
		}
	
	}
}
