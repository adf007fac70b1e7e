/*
 * Lists xj rows whose status is empty, null or '1' and whose xsfl starts with '2'. They are
 * filtered by yxValue and zyValue from SearchYxZy1 and by four SeachSel controls. SaveSelCookie
 * writes the SeachSel settings to cookies on every BuildSQL call, and SeachSelIni reads them back
 * on first load, so the last filters return on the next visit. The page number is kept one-based
 * in Session "pagezyxwslist" and shared by the AspNetPager and dgData; the sort is kept in
 * "zyxwslistsort". Deleting a row calls the stored procedure p_del_xh and then rebinds.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using LogicLayer;
using System.Data.SqlClient;

namespace Gmis.StudentRecords
{
	public class StudentList : Nsoft.Common.PageBase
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
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected SearchYxZy1 SearchYxZy1;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{	
				BindDrop();
				BindData();
			}
		}

		private void BindDrop()
		{
			// TableName is set on every filter first; only then does SeachSelIni bind fields and
			// restore the cookie values.
			SeachSel1.TableName="xj";
			SeachSel2.TableName="xj";
			SeachSel3.TableName="xj";
			SeachSel4.TableName="xj";
			SeachSelIni();
			SearchYxZy1.BindDrop(true);
		}
		private void BindData()
		{
			string sSQL=this.BuildSQL();
			DataView ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0].DefaultView;
			lblNum.Text="(共:"+ds.Table.Rows.Count.ToString()+"人)";

			// The pager counts 14 rows per page, while dgData takes its page size from sPageSize.
			pager.PageSize=14;
			pager.RecordCount=ds.Count;
			// The session value is one-based and defaults to "1", matching what pager_PageChanged
			// and dgData_PageIndexChanged store.
			pager.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["pagezyxwslist"],"1").ToString());
			pager.CustomInfoText = "记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>"+
				" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>"+
				" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>"+
				" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			// Converts the shared one-based page to the grid's zero-based index, e.g. a stored 3
			// becomes grid index 2.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["pagezyxwslist"],"1").ToString())-1;
			ds.Sort=ts.IsNull(this.Session["zyxwslistsort"],"").ToString();
			dgData.PageSize=int.Parse(Nsoft.Common.PageBase.sPageSize);
			dgData.DataSource=ds;
			// A stored page past the end, for example after a narrower query, makes DataBind
			// throw; the catch then rebinds on the last page.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				this.dgData.CurrentPageIndex = this.dgData.PageCount-1;
				this.dgData.DataBind();
			}
		}


		public string BuildSQL()
		{
			// Every call rewrites the filter cookies, and BindData calls BuildSQL twice, so each
			// bind appends them again. No expiry is set, so the browser keeps them only for its
			// session.
			SaveSelCookie();

			// xm is returned as an HTML link. The innermost replace handles & first so the
			// entities added for < and > are not escaped again, e.g. A&B< becomes A&amp;B&lt;.
			string sSQL=" select xh,xb,'<a href=student_info1.aspx?studentid='+xh+'&Action=view target=_blank>'+replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm,";
			// Inside the SQL literal each '' becomes one quote, giving the window.open call its
			// quoted URL, name and feature arguments. rxrq and csrq use style 111, which gives
			// yyyy/mm/dd.
			sSQL=sSQL+" rxrq=convert(varchar,rxrq,111),csrq=convert(varchar,csrq,111),xslb,xslbmc=(select xslb from dm_xslb where xslbm=xj.xslb),sfzh,jg,dsbh,dsxm=(select '<a href=# onclick=javascript:window.open(''"+UrlBase+"/xkjsb/ssdsjbxx/ssdsjbxx.aspx?id='+dsbh+'&Action=view'','''',''scrollbars=yes,toolbar=no,resizable=yes,status=yes'') >'+replace(replace(replace(dsxm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' from xk_dsxx where dsbh=xj.dsbh), ";
			// The v_zy key is built from the first character of xsfl plus zydm; for example, xsfl
			// '20' with zydm '0101' looks up '20101'.
			sSQL=sSQL+" yxmc=(select xsmc from py_xs where py_xs.xsbh=xj.yxsh),zymc=(select zymc from v_zy where id =left(xj.xsfl,1)+xj.zydm) ";
			sSQL=sSQL+" from xj";
			sSQL=sSQL+" where (isnull(status,'1')='1' or status='')and left(xsfl,1)='2' ";

			string sSQLbm="";
			// Each condition is added only when its selection is non-empty, so an empty choice
			// does not filter.
			if (this.SearchYxZy1.yxValue!="")
				sSQLbm=sSQLbm+" and xj.yxsh='"+EscapeSql(this.SearchYxZy1.yxValue)+"'";

			if (this.SearchYxZy1.zyValue!="")
				sSQLbm=sSQLbm+" and xj.zydm='"+EscapeSql(this.SearchYxZy1.zyValue)+"'";

			// The four filter fragments are appended in the order 3, 4, 1, 2, the same order used
			// when binding, saving and restoring them.
			sSQL=sSQL+sSQLbm+SeachSel3.QuerySql+SeachSel4.QuerySql+SeachSel1.QuerySql+SeachSel2.QuerySql;


			// The database returns rows ordered by nj descending; a non-empty sort stored in the
			// session re-sorts the DataView afterwards.
			sSQL=sSQL+"order by nj desc";
			return sSQL;
		}

		private static string EscapeSql(string value)
		{
			return value==null ? "" : value.Replace("'","''");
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
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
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
			Response.Redirect("student_info1.aspx?returnPage=StudentList.aspx&xsfl=20");
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid's zero-based index is stored one-based to share the slot with the pager,
			// e.g. NewPageIndex 0 is stored as 1.
			Session["pagezyxwslist"]=e.NewPageIndex+1;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Only data rows, with ItemIndex 0 or higher, get the hover colours.
			if (e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");  
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';"); 
			}
			LinkButton lcdel = (LinkButton)e.Item.FindControl("LinkButton1");  
			if (lcdel!=null)
			{
				// If the user cancels the confirm dialog, the delete postback does not happen.
				lcdel.Attributes.Add("onclick","return confirm('如果删除该学生，系统将该删除该学生的所有信息！确定要删除该记录吗?')");
			}
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// A repeated click on the same column switches to descending; any other state starts
			// ascending on the clicked column.
			if (ts.IsNull(Session["zyxwslistsort"],"").ToString()==e.SortExpression)
				Session["zyxwslistsort"]=e.SortExpression +" desc";
			else	
				Session["zyxwslistsort"]=e.SortExpression;
			BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// A new query clears the sort but keeps the stored page; BindData's catch handles a
			// page that no longer exists.
			Session["zyxwslistsort"]=null;
			BindData();	
		}


		/// <summary>
		/// Restores each filter only when its cookie exists. codeindex and valueindex must hold
		/// integers, as SaveSelCookie writes them, because int.Parse throws on any other text.
		/// </summary>
		private void SeachSelIni()
		{
			SeachSel3.BindField(false);
			SeachSel4.BindField(false);
			SeachSel1.BindField(false);
			SeachSel2.BindField(false);


			HttpCookie Mycookies = Request.Cookies["ZyxwslistSeachSel3"];
			if(Mycookies!=null)
			{
				SeachSel3.Field=Mycookies.Values["field"];
				SeachSel3.CodeIndex=int.Parse(Mycookies.Values["codeindex"]);
				SeachSel3.ValueIndex=int.Parse(Mycookies.Values["valueindex"]);
				SeachSel3.ValueText=Mycookies.Values["valuetext"];
				SeachSel3.ValueFDate=Mycookies.Values["valuefdate"];
				SeachSel3.ValueTDate=Mycookies.Values["valuetdate"];
			}
			Mycookies = Request.Cookies["ZyxwslistSeachSel4"];
			if(Mycookies!=null)
			{
				SeachSel4.Field=Mycookies.Values["field"];
				SeachSel4.CodeIndex=int.Parse(Mycookies.Values["codeindex"]);
				SeachSel4.ValueIndex=int.Parse(Mycookies.Values["valueindex"]);
				SeachSel4.ValueText=Mycookies.Values["valuetext"];
				SeachSel4.ValueFDate=Mycookies.Values["valuefdate"];
				SeachSel4.ValueTDate=Mycookies.Values["valuetdate"];
			}
			Mycookies = Request.Cookies["ZyxwslistSeachSel1"];
			if(Mycookies!=null)
			{
				SeachSel1.Field=Mycookies.Values["field"];
				SeachSel1.CodeIndex=int.Parse(Mycookies.Values["codeindex"]);
				SeachSel1.ValueIndex=int.Parse(Mycookies.Values["valueindex"]);
				SeachSel1.ValueText=Mycookies.Values["valuetext"];
				SeachSel1.ValueFDate=Mycookies.Values["valuefdate"];
				SeachSel1.ValueTDate=Mycookies.Values["valuetdate"];
			}
			Mycookies = Request.Cookies["ZyxwslistSeachSel2"];
			if(Mycookies!=null)
			{
				SeachSel2.Field=Mycookies.Values["field"];
				SeachSel2.CodeIndex=int.Parse(Mycookies.Values["codeindex"]);
				SeachSel2.ValueIndex=int.Parse(Mycookies.Values["valueindex"]);
				SeachSel2.ValueText=Mycookies.Values["valuetext"];
				SeachSel2.ValueFDate=Mycookies.Values["valuefdate"];
				SeachSel2.ValueTDate=Mycookies.Values["valuetdate"];
			}

		}

		/// <summary>
		/// Writes one cookie per filter with the same six keys SeachSelIni reads back; the indexes
		/// are stored as decimal text.
		/// </summary>
		private void SaveSelCookie()
		{
			HttpCookie Mycookies = new HttpCookie("ZyxwslistSeachSel3");
			Mycookies.Values.Add("field",SeachSel3.Field);
			Mycookies.Values.Add("codeindex",SeachSel3.CodeIndex.ToString());
			Mycookies.Values.Add("valueindex",SeachSel3.ValueIndex.ToString());
			Mycookies.Values.Add("valuetext",SeachSel3.ValueText);
			Mycookies.Values.Add("valuefdate",SeachSel3.ValueFDate);
			Mycookies.Values.Add("valuetdate",SeachSel3.ValueTDate);
			this.Response.AppendCookie(Mycookies);

			Mycookies = new HttpCookie("ZyxwslistSeachSel4");
			Mycookies.Values.Add("field",SeachSel4.Field);
			Mycookies.Values.Add("codeindex",SeachSel4.CodeIndex.ToString());
			Mycookies.Values.Add("valueindex",SeachSel4.ValueIndex.ToString());
			Mycookies.Values.Add("valuetext",SeachSel4.ValueText);
			Mycookies.Values.Add("valuefdate",SeachSel4.ValueFDate);
			Mycookies.Values.Add("valuetdate",SeachSel4.ValueTDate);
			this.Response.AppendCookie(Mycookies);

			Mycookies = new HttpCookie("ZyxwslistSeachSel1");
			Mycookies.Values.Add("field",SeachSel1.Field);
			Mycookies.Values.Add("codeindex",SeachSel1.CodeIndex.ToString());
			Mycookies.Values.Add("valueindex",SeachSel1.ValueIndex.ToString());
			Mycookies.Values.Add("valuetext",SeachSel1.ValueText);
			Mycookies.Values.Add("valuefdate",SeachSel1.ValueFDate);
			Mycookies.Values.Add("valuetdate",SeachSel1.ValueTDate);
			this.Response.AppendCookie(Mycookies);

			Mycookies = new HttpCookie("ZyxwslistSeachSel2");
			Mycookies.Values.Add("field",SeachSel2.Field);
			Mycookies.Values.Add("codeindex",SeachSel2.CodeIndex.ToString());
			Mycookies.Values.Add("valueindex",SeachSel2.ValueIndex.ToString());
			Mycookies.Values.Add("valuetext",SeachSel2.ValueText);
			Mycookies.Values.Add("valuefdate",SeachSel2.ValueFDate);
			Mycookies.Values.Add("valuetdate",SeachSel2.ValueTDate);
			this.Response.AppendCookie(Mycookies);
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The key comes from the row's position on the current page and is passed to p_del_xh
			// as a typed parameter.
			string sxh=dgData.DataKeys[e.Item.ItemIndex].ToString();
			SqlParameter[] p1=
				{
					new SqlParameter("@xh",SqlDbType.VarChar)
				};
			p1[0].Value=sxh;
			
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_del_xh",p1);
			// Rebinds before the message, so the grid and the count already leave out the deleted
			// row.
			BindData();
			PageCtrl.ShowMessage(this,"删除成功！");

		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager's new index is stored as it is, on the same one-based scale as the value
			// written by dgData_PageIndexChanged.
			Session["pagezyxwslist"]=e.NewPageIndex;
			BindData();
		}


	}
}
