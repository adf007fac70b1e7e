/*
 * Lists rows of table xj in a paged, sortable grid with per-row delete and a link to add a new
 * record, narrowed by SearchYxZy1 and four SeachSel selectors. On the first request, SeachSelIni
 * binds the four selectors and restores their last state from cookies. After that, every action
 * ends in BindData. BindData calls BuildSQL, which first writes the selectors' current state back
 * into those cookies. The page number and sort order live in the session keys tdxlslistpage and
 * tdxlslistsort, with pages counted from 1. The query button clears both keys. Deleting a row
 * calls a stored procedure and rebinds.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;   
using System.Data.SqlClient;
using Nsoft.Common;

namespace Gmis.StudentRecords
{
	/// <summary>
	/// tdxlslist 的摘要说明。
	/// </summary>
	public class tdxlslist : PageBase
	{
		//变量定义区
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
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected SearchYxZy SearchYxZy1;

		//页面操作区
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack)               //在页面初始化时执行
			{
				// Selectors must be bound and restored before BindData, because BuildSQL reads
				// their QuerySql and saves their state.
				BindDrop();         //绑定下拉列表
				BindData();         //绑定数据
			}
		}
	  
		private void BindDrop()
		{
			SeachSel1.TableName="xj";
			SeachSel2.TableName="xj";
			SeachSel3.TableName="xj";
			SeachSel4.TableName="xj";
			// Binds the four selectors and then overlays any values remembered in cookies.
			SeachSelIni();
            // The argument here is true, while the search page passes false; the effect lies
            // inside SearchYxZy.
            SearchYxZy1.BindDrop(true);
		}

		private void BindData()           //数据网格显示处理函数
		{

			DataView mydataview;
			DataSet ds = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,this.BuildSQL());
			mydataview = ds.Tables[0].DefaultView;
			lblNum.Text = "(共:"+mydataview.Table.Rows.Count.ToString()+"人)";
			pager.PageSize = 14;
			pager.RecordCount = mydataview.Count;
			// The session page counts from 1 and defaults to 1 when empty; a stored 4 shows pager
			// page 4 and, below, grid index 3.
			pager.CurrentPageIndex = int.Parse(ts.IsNull(this.Session["tdxlslistpage"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount+"</b></font>";
			pager.CustomInfoText=pager.CustomInfoText+" 总页数：<font color='blue'><b>"+pager.PageCount+"</b></font>";
			pager.CustomInfoText=pager.CustomInfoText+" 当前页：<font color='red'><b>"+pager.CurrentPageIndex+"</b></font>";
			pager.CustomInfoText=pager.CustomInfoText+" 每页：<font color='blue'><b>"+pager.PageSize+"</b></font>条记录";

			// The DataGrid counts pages from 0, hence the minus one.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["tdxlslistpage"],"1").ToString())-1;
			// An empty sort string keeps the query's own order, nj descending.
			mydataview.Sort=ts.IsNull(Session["tdxlslistsort"],"").ToString();
			dgData.PageSize =14;
			dgData.DataSource = mydataview;
			try
			{    
				dgData.DataBind();
			}
			catch
			{
				// Reached when binding throws, for instance after deleting the only row on the
				// last page, when the stored page no longer exists; the grid falls back to its new
				// last page.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
         
		}
		
		public string BuildSQL()              //创建用于检索数据的SQL语句的函数
		{
			//创建grid刷新数据的SQL语句
			SaveSelCookie();            //此语句实现保存下拉列表选择项的COOKIE值
			
			string mySQL="";
			// The name column is returned as an HTML link to the view page for xh, with &, < and >
			// in the name replaced by entities.
			mySQL = " select xh,xb,'<a href=# onclick=javascript:window.open(''"+UrlBase+"/StudentRecords/tdxlsjbxx.aspx?xh='+xh+'&Action=view'','''','''') >'+replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm, ";
            // Dates use style 111 (yyyy/mm/dd); dsxm is a link built the same way from the
            // matching xk_dsxx row.
            mySQL += " rxrq=convert(varchar,rxrq,111),csrq=convert(varchar,csrq,111),xslb,xslbmc=(select xslb from dm_xslb where xslbm=xj.xslb),sfzh,jg,dsbh,dsxm=(select '<a href=# onclick=javascript:window.open(''" + UrlBase + "/xkjsb/ssdsjbxx/ssdsjbxx.aspx?id='+dsbh+'&Action=view'','''',''scrollbars=yes,toolbar=no,resizable=yes,status=yes'') >'+replace(replace(replace(dsxm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' from xk_dsxx where dsbh=xj.dsbh), ";
			// zymc is looked up in v_zy by an id made of xsfl's first character followed by zydm,
			// e.g. '3' plus '0101' gives '30101'.
			mySQL+=" yxmc=(select xsmc from py_xs where py_xs.xsbh=xj.yxsh),zymc=(select zymc from v_zy where id =left(xj.xsfl,1)+xj.zydm) ";
			mySQL+=" from xj";

			// Unlike the search page, a null or empty status is accepted along with '1'; xsfl must
			// still start with '3'.
			mySQL+=" where (isnull(status,'1')='1' or status='') and left(xsfl,1)='3'";
			// An empty selector value adds no condition; set values are quoted through EscapeSql.
			if (SearchYxZy1.yxValue!="") mySQL=mySQL+" and xj.yxsh='"+EscapeSql(SearchYxZy1.yxValue)+"'";
			if (SearchYxZy1.zyValue!="") mySQL=mySQL+" and xj.zydm='"+EscapeSql(SearchYxZy1.zyValue)+"'";
			// Selector fragments are appended unchanged in the order 3, 4, 1, 2, and the ordering
			// clause comes last.
			mySQL=mySQL+SeachSel3.QuerySql;
			mySQL=mySQL+SeachSel4.QuerySql;
			mySQL=mySQL+SeachSel1.QuerySql;
			mySQL=mySQL+SeachSel2.QuerySql;
			mySQL+="order by nj desc";

			return mySQL;
		}

		private static string EscapeSql(string value)
		{
			// Doubles each single quote so the value stays inside one SQL string literal; null
			// passes through unchanged.
			return value==null ? null : value.Replace("'","''");
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit, so Page_Load and the other handlers are
			// attached before the page's later events fire.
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
			this.pager.PageChanged+=new Wuqi.Webdiyer.PageChangedEventHandler(pager_PageChanged);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		//页面事件响应区
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData(); 
		}
		
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			// Opens the record page with returnPage set to this list.
			Response.Redirect("tdxlsjbxx.aspx?returnPage=tdxlslist.aspx");
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid's 0-based index is shifted by 1 so the session value matches the pager's
			// scale.
			this.Session["tdxlslistpage"]=e.NewPageIndex+1;
			BindData();  
		}

		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// Items with index -1 are the header, footer and pager, so only data rows get the
			// hover colours.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");//当鼠标停留时更改背景色   
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");//当鼠标移开时还原背景色   
			}
			// Only rows with a delete button named LinkButton1 get the prompt; if the user
			// cancels, confirm returns false and the click does not post back.
			LinkButton lbtnDel=(LinkButton)e.Item.FindControl("LinkButton1"); 
			if (lbtnDel!=null)
				lbtnDel.Attributes.Add("onclick","return confirm('如果删除该学生，系统将该删除该学生的所有信息！确定要删除该记录吗?')");
		}

		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			
			// A repeated click on the same column adds " desc"; the next click no longer matches
			// and returns to ascending.
			if(ts.IsNull(this.Session["tdxlslistsort"],"").ToString()==e.SortExpression)
				this.Session["tdxlslistsort"]=e.SortExpression+" desc";
			else
				this.Session["tdxlslistsort"]=e.SortExpression;
                        
			BindData();  
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Clearing both keys makes the new search start on page 1 with no sort.
			this.Session["tdxlslistpage"]=null;
			this.Session["tdxlslistsort"]=null;
			BindData();
		}

		private void SeachSelIni()
		{
			// Each selector is bound first, so the cookie values below are set on freshly bound
			// lists.
			SeachSel3.BindField(false);
			SeachSel4.BindField(false);
			SeachSel1.BindField(false);
			SeachSel2.BindField(false);

			//处理SeachSel对象
			HttpCookie mycookie;
			// Each cookie is named after the page and the selector, so this list's settings are
			// kept apart from other pages.
			mycookie=Request.Cookies["tdxlslistSeachSel3"];
			if (mycookie!=null)
			{
				SeachSel3.Field=mycookie.Values["field"];
				// int.Parse needs codeindex and valueindex to be present and numeric in the
				// cookie.
				SeachSel3.CodeIndex=int.Parse(mycookie.Values["codeindex"]);
				SeachSel3.ValueIndex=int.Parse(mycookie.Values["valueindex"]);
				SeachSel3.ValueText=mycookie.Values["valuetext"];
				SeachSel3.ValueFDate=mycookie.Values["valuefdate"];
				SeachSel3.ValueTDate=mycookie.Values["valuetdate"];
			}
			mycookie=Request.Cookies["tdxlslistSeachSel4"];
			if (mycookie!=null)
			{
				SeachSel4.Field=mycookie.Values["field"];
				SeachSel4.CodeIndex=int.Parse(mycookie.Values["codeindex"]);
				SeachSel4.ValueIndex=int.Parse(mycookie.Values["valueindex"]);
				SeachSel4.ValueText=mycookie.Values["valuetext"];
				SeachSel4.ValueFDate=mycookie.Values["valuefdate"];
				SeachSel4.ValueTDate=mycookie.Values["valuetdate"];
			}
			mycookie=Request.Cookies["tdxlslistSeachSel1"];
			if (mycookie!=null)
			{
				SeachSel1.Field=mycookie.Values["field"];
				SeachSel1.CodeIndex=int.Parse(mycookie.Values["codeindex"]);
				SeachSel1.ValueIndex=int.Parse(mycookie.Values["valueindex"]);
				SeachSel1.ValueText=mycookie.Values["valuetext"];
				SeachSel1.ValueFDate=mycookie.Values["valuefdate"];
				SeachSel1.ValueTDate=mycookie.Values["valuetdate"];
			}
			mycookie=Request.Cookies["tdxlslistSeachSel2"];
			if (mycookie!=null)
			{
				SeachSel2.Field=mycookie.Values["field"];
				SeachSel2.CodeIndex=int.Parse(mycookie.Values["codeindex"]);
				SeachSel2.ValueIndex=int.Parse(mycookie.Values["valueindex"]);
				SeachSel2.ValueText=mycookie.Values["valuetext"];
				SeachSel2.ValueFDate=mycookie.Values["valuefdate"];
				SeachSel2.ValueTDate=mycookie.Values["valuetdate"];
			}
		}

		/// <summary>
		/// Runs at the start of every BuildSQL, so each bind records the selectors as they stand;
		/// SeachSelIni reads these cookies back on the next first load. With no expiry set, the
		/// cookies last only for the browser session.
		/// </summary>
		private void SaveSelCookie()
		{
			HttpCookie mycookie;
			mycookie=new HttpCookie("tdxlslistSeachSel3");
			mycookie.Values.Add("field",SeachSel3.Field);
			mycookie.Values.Add("codeindex",SeachSel3.CodeIndex.ToString());
			mycookie.Values.Add("valueindex",SeachSel3.ValueIndex.ToString());
			mycookie.Values.Add("valuetext",SeachSel3.ValueText);
			mycookie.Values.Add("valuefdate",SeachSel3.ValueFDate);
			mycookie.Values.Add("valuetdate",SeachSel3.ValueTDate);
			// AppendCookie adds the cookie to the response, so the browser replaces any earlier
			// cookie with the same name.
			Response.AppendCookie(mycookie);
			mycookie=new HttpCookie("tdxlslistSeachSel4");
			mycookie.Values.Add("field",SeachSel4.Field);
			mycookie.Values.Add("codeindex",SeachSel4.CodeIndex.ToString());
			mycookie.Values.Add("valueindex",SeachSel4.ValueIndex.ToString());
			mycookie.Values.Add("valuetext",SeachSel4.ValueText);
			mycookie.Values.Add("valuefdate",SeachSel4.ValueFDate);
			mycookie.Values.Add("valuetdate",SeachSel4.ValueTDate);
			Response.AppendCookie(mycookie);
			mycookie=new HttpCookie("tdxlslistSeachSel1");
			mycookie.Values.Add("field",SeachSel1.Field);
			mycookie.Values.Add("codeindex",SeachSel1.CodeIndex.ToString());
			mycookie.Values.Add("valueindex",SeachSel1.ValueIndex.ToString());
			mycookie.Values.Add("valuetext",SeachSel1.ValueText);
			mycookie.Values.Add("valuefdate",SeachSel1.ValueFDate);
			mycookie.Values.Add("valuetdate",SeachSel1.ValueTDate);
			Response.AppendCookie(mycookie);
			mycookie=new HttpCookie("tdxlslistSeachSel2");
			mycookie.Values.Add("field",SeachSel2.Field);
			mycookie.Values.Add("codeindex",SeachSel2.CodeIndex.ToString());
			mycookie.Values.Add("valueindex",SeachSel2.ValueIndex.ToString());
			mycookie.Values.Add("valuetext",SeachSel2.ValueText);
			mycookie.Values.Add("valuefdate",SeachSel2.ValueFDate);
			mycookie.Values.Add("valuetdate",SeachSel2.ValueTDate);
			Response.AppendCookie(mycookie);
		}
        
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The clicked row's key comes from the grid's DataKeys, which follow the rows of the
			// current page, so ItemIndex is the position on that page.
			string pkValue=dgData.DataKeys[e.Item.ItemIndex].ToString();
			SqlParameter[] myParms = new SqlParameter[]{
														  new SqlParameter("@xh",SqlDbType.VarChar)
													  };
			myParms[0].Value=pkValue;
			
			// The key is passed as @xh to p_del_xh, which runs as a stored procedure.
			GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.StoredProcedure,"p_del_xh",myParms);

			// Rebinds so the deleted row disappears; if the page is now empty, BindData moves to
			// the last page.
			BindData();
			PageCtrl.ShowMessage(this,"删除成功！");
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e) 
		{
            // The pager numbers pages from 1, so its index is stored unchanged.
            this.Session["tdxlslistpage"] = e.NewPageIndex;
			BindData();
		}

	}
}
