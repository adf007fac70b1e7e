/*
 * Lists students from table xj whose status is active and whose xsfl starts with '3', with name
 * and dsxm cells rendered as HTML links that open view pages in a new window. The query combines a
 * college/major selector with four SeachSel filter controls. Their settings are written to cookies
 * every time the SQL is built, and read back from those cookies on first load. BindData runs the
 * query, shows the row count and binds a paged DataGrid, using a page index and sort expression
 * kept in session. Paging, sorting, refresh, query and delete all end by calling BindData, and
 * delete first removes the row keyed by xh.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Nsoft.Common;
using LogicLayer;


namespace Gmis.StudentRecords
{
	public class StudentListPage : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected SeachSel SeachSel1;
		protected SeachSel SeachSel2;
		protected SeachSel SeachSel3;
		protected SeachSel SeachSel4;
		protected SearchYxZy SearchYxZy1;

		/// <summary>
		/// Runs only on first load, and binds the filter controls before the data because BuildSQL
		/// reads their values. On later postbacks, only the event handlers rebind the grid.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}

		/// <summary>
		/// Sets all four SeachSel controls to table xj before SeachSelIni binds their field lists
		/// and restores the saved settings.
		/// </summary>
		private void BindDrop()
		{
			this.SeachSel1.TableName="xj";
			this.SeachSel2.TableName="xj";
			this.SeachSel3.TableName="xj";
			this.SeachSel4.TableName="xj";
			SeachSelIni();

			this.SearchYxZy1.BindDrop(true);
		}

		private void BindData()
		{
			// Loads the whole result set. The count label uses the table's row count, so it covers
			// every page, not just the visible one.
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,BuildSQL()).Tables[0].DefaultView;
			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"人)";
			// The session key "page" is also written by StudentLoanPage, so a page index set there
			// can carry over to this grid.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString());
			// An empty sort string leaves the view in query order.
			dv.Sort=ts.IsNull(Session["tdxlslistsort"],"").ToString();
			dgData.PageSize=int.Parse(sPageSize);
			dgData.DataSource=dv;
			// If the stored page index is past the end, for example index 7 after a filter leaves
			// only 3 pages, DataBind throws and the catch rebinds on the last page (index 2).
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}

		/// <summary>
		/// Calls SaveSelCookie first, so every rebind (refresh, sort, page change, query) rewrites
		/// the four filter cookies with the controls' current state.
		/// </summary>
		public string BuildSQL()
		{
			SaveSelCookie();

			// Builds the xm column in SQL as an anchor that opens student_info1.aspx with xh as
			// studentid. Doubled quotes inside the C# string become single quotes in the SQL
			// literal, and HtmlText escapes the name.
			string strSQL=" select xh,xb,'<a href=# onclick=javascript:window.open(''"+UrlBase+"/StudentRecords/student_info1.aspx?studentid='+xh+'&Action=view'','''',''toolbar=yes,scrollbar=yes;status=yes,resizable=yes'') >'+"+HtmlText("xm")+"+'</a>' xm, ";
			// Date style 111 formats rxrq and csrq as text. dsxm becomes a link to ssdsjbxx.aspx,
			// found through dsbh in xk_dsxx.
			strSQL = strSQL + " rxrq=convert(varchar,rxrq,111),csrq=convert(varchar,csrq,111),xslb,xslbmc=(select xslb from dm_xslb where xslbm=xj.xslb),sfzh,jg,dsbh,dsxm=(select '<a href=# onclick=javascript:window.open(''"+UrlBase+"/Enrollment/ssdsjbxx/ssdsjbxx.aspx?id='+dsbh+'&Action=view'','''',''toolbar=yes,scrollbar=yes;status=yes,resizable=yes'') >'+"+HtmlText("dsxm")+"+'</a>' from xk_dsxx where dsbh=xj.dsbh), ";
			// zymc looks up v_zy by the first character of xsfl followed by zydm. For example,
			// xsfl '30' with zydm '0812' gives id '30812'.
			strSQL+=" yxmc=(select xsmc from py_xs where py_xs.xsbh=xj.yxsh),zymc=(select zymc from v_zy where id =left(xj.xsfl,1)+xj.zydm) ";
			strSQL+=" from xj";
			// Counts a null, '1' or empty status as active. Because of the xsfl condition, the
			// zymc lookup id always starts with '3'.
			strSQL+=" where (isnull(status,'1')='1' or status='') and left(xsfl,1)='3'";

			// Adds a condition only for a non-empty selector value, and doubles single quotes so a
			// value stays inside its SQL literal.
			if (SearchYxZy1.yxValue!="") strSQL+=" and xj.yxsh='"+SearchYxZy1.yxValue.Replace("'","''")+"'";
			if (SearchYxZy1.zyValue!="") strSQL+=" and xj.zydm='"+SearchYxZy1.zyValue.Replace("'","''")+"'";
			// Appends the SeachSel fragments as-is in the order 3, 4, 1, 2, the same order used
			// for binding and cookies.
			strSQL=strSQL+SeachSel3.QuerySql+SeachSel4.QuerySql+this.SeachSel1.QuerySql+this.SeachSel2.QuerySql;
			return strSQL;
		}

		/// <summary>
		/// Returns a SQL expression, not escaped text. '&amp;' is replaced first so the ampersands
		/// of later entities are not escaped again; for example, A&lt;B becomes A&amp;lt;B. The
		/// four quotes form a SQL literal holding one single quote.
		/// </summary>
		private static string HtmlText(string column)
		{
			return "replace(replace(replace(replace(replace("+column+",'&','&amp;'),'<','&lt;'),'>','&gt;'),'\"','&quot;'),'''','&#39;')";
		}
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Wires the event handlers before the base class runs its own initialization.
		/// </summary>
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
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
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

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			// Sends xsfl=30 and a returnPage to the add page.
			Response.Redirect("yx_tdxlslist_add.aspx?returnPage=tdxlslist.aspx&xsfl=30");
		}


		/// <summary>
		/// Saves the new index in session so BindData and later requests use it.
		/// </summary>
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["page"]=e.NewPageIndex;
			BindData();
		}

		/// <summary>
		/// Header and footer rows have ItemIndex -1, so only data rows get the hover colours. A
		/// delete button named LinkButton1 gets a confirm prompt, and cancelling it stops the
		/// postback.
		/// </summary>
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex>=0)
			{	
				((System.Web.UI.WebControls.WebControl)e.Item).Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				((System.Web.UI.WebControls.WebControl)e.Item).Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}				
			LinkButton lb=(LinkButton)e.Item.FindControl("LinkButton1");
			if (lb !=null) lb.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}

		/// <summary>
		/// Clicking the same column toggles the sort: "xm" becomes "xm desc". Clicking again
		/// compares "xm desc" with "xm", finds them different, and goes back to ascending.
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			if (ts.IsNull(Session["tdxlslistsort"],"").ToString()==e.SortExpression)
				Session["tdxlslistsort"]=e.SortExpression+" desc";
			else
				Session["tdxlslistsort"]=e.SortExpression;	
			BindData();		
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		

		/// <summary>
		/// Binds each field list before applying cookie values so the saved selections have items
		/// to match. int.Parse throws if a cookie lacks a numeric codeindex or valueindex.
		/// </summary>
		private void SeachSelIni()
		{
			SeachSel3.BindField(false);
			SeachSel4.BindField(false);
			SeachSel1.BindField(false);
			SeachSel2.BindField(false);

			HttpCookie mycook=Request.Cookies["SeachSel3"];
			if (mycook!=null)
			{
				SeachSel3.Field=mycook.Values["field"];
				SeachSel3.CodeIndex=int.Parse(mycook.Values["codeindex"]);
				SeachSel3.ValueIndex=int.Parse(mycook.Values["valueindex"]);
				SeachSel3.ValueText=mycook.Values["valuetext"];
				SeachSel3.ValueFDate=mycook.Values["valuefdate"];
				SeachSel3.ValueTDate=mycook.Values["valuetdate"];
			}

			mycook=Request.Cookies["SeachSel4"];
			if (mycook!=null)
			{
				SeachSel4.Field=mycook.Values["field"];
				SeachSel4.CodeIndex=int.Parse(mycook.Values["codeindex"]);
				SeachSel4.ValueIndex=int.Parse(mycook.Values["valueindex"]);
				SeachSel4.ValueText=mycook.Values["valuetext"];
				SeachSel4.ValueFDate=mycook.Values["valuefdate"];
				SeachSel4.ValueTDate=mycook.Values["valuetdate"];
			}

			mycook=Request.Cookies["SeachSel1"];
			if (mycook!=null)
			{
				SeachSel1.Field=mycook.Values["field"];
				SeachSel1.CodeIndex=int.Parse(mycook.Values["codeindex"]);
				SeachSel1.ValueIndex=int.Parse(mycook.Values["valueindex"]);
				SeachSel1.ValueText=mycook.Values["valuetext"];
				SeachSel1.ValueFDate=mycook.Values["valuefdate"];
				SeachSel1.ValueTDate=mycook.Values["valuetdate"];
			}

			mycook=Request.Cookies["SeachSel2"];
			if (mycook!=null)
			{
				SeachSel2.Field=mycook.Values["field"];
				SeachSel2.CodeIndex=int.Parse(mycook.Values["codeindex"]);
				SeachSel2.ValueIndex=int.Parse(mycook.Values["valueindex"]);
				SeachSel2.ValueText=mycook.Values["valuetext"];
				SeachSel2.ValueFDate=mycook.Values["valuefdate"];
				SeachSel2.ValueTDate=mycook.Values["valuetdate"];
			}
		}

		/// <summary>
		/// The cookies have no expiry set, so the browser keeps them only for its session. Each one
		/// replaces the earlier cookie of the same name.
		/// </summary>
		private void SaveSelCookie()
		{
			HttpCookie  mycook=new HttpCookie("SeachSel3");
			mycook.Values.Add("field",SeachSel3.Field);
			mycook.Values.Add("codeindex",SeachSel3.CodeIndex.ToString());
			mycook.Values.Add("valueindex",SeachSel3.ValueIndex.ToString());
			mycook.Values.Add("valuetext",SeachSel3.ValueText);
			mycook.Values.Add("valuefdate",SeachSel3.ValueFDate);
			mycook.Values.Add("valuetdate",SeachSel3.ValueTDate);

			Response.AppendCookie(mycook);

			mycook=new HttpCookie("SeachSel4");
			mycook.Values.Add("field",SeachSel4.Field);
			mycook.Values.Add("codeindex",SeachSel4.CodeIndex.ToString());
			mycook.Values.Add("valueindex",SeachSel4.ValueIndex.ToString());
			mycook.Values.Add("valuetext",SeachSel4.ValueText);
			mycook.Values.Add("valuefdate",SeachSel4.ValueFDate);
			mycook.Values.Add("valuetdate",SeachSel4.ValueTDate);

			Response.AppendCookie(mycook);

			mycook=new HttpCookie("SeachSel1");
			mycook.Values.Add("field",SeachSel1.Field);
			mycook.Values.Add("codeindex",SeachSel1.CodeIndex.ToString());
			mycook.Values.Add("valueindex",SeachSel1.ValueIndex.ToString());
			mycook.Values.Add("valuetext",SeachSel1.ValueText);
			mycook.Values.Add("valuefdate",SeachSel1.ValueFDate);
			mycook.Values.Add("valuetdate",SeachSel1.ValueTDate);

			Response.AppendCookie(mycook);

			mycook=new HttpCookie("SeachSel2");
			mycook.Values.Add("field",SeachSel2.Field);
			mycook.Values.Add("codeindex",SeachSel2.CodeIndex.ToString());
			mycook.Values.Add("valueindex",SeachSel2.ValueIndex.ToString());
			mycook.Values.Add("valuetext",SeachSel2.ValueText);
			mycook.Values.Add("valuefdate",SeachSel2.ValueFDate);
			mycook.Values.Add("valuetdate",SeachSel2.ValueTDate);

			Response.AppendCookie(mycook);
		}

		

		/// <summary>
		/// Reads the row's data key as xh, deletes it through Student2, then rebinds. If the grid
		/// then has fewer pages, BindData falls back to the last page.
		/// </summary>
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string xh=dgData.DataKeys[e.Item.ItemIndex].ToString();

			LogicLayer.Student2 LXJ=new LogicLayer.Student2();
			LXJ.Delete(xh);
			BindData();
		}
	}
}
