/*
 * Lists students tied to the logged-in user's advisor numbers and lets the user mark their plans
 * as reviewed or undo that. The rdoys and rdows radio buttons pick the reviewed set (students with
 * a row in py_pyjh_dssh) or the pending set. BuildSQL builds the query from that choice, the major
 * and grade pickers and two cookie-backed search boxes, and BindData runs it, pages it and sorts
 * it. Page number, sort expression and radio state live in session, so they survive postbacks. The
 * update and delete commands insert or remove the student's py_pyjh_dssh row and rebind.
 */
namespace Gmis.Scheduling
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Nsoft.Common;
	using Wuqi.Webdiyer;
	
	using System.Data.SqlClient;
	using GmisData;



	/// <summary>
	///		审核代审核培养计划
	/// </summary>
	public class PendingReviewPage : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected Gmis.SearchZy SearchZy1;
		protected Gmis.SeachSel SeachSel1;
		protected Gmis.SeachSel SeachSel2;
		protected System.Web.UI.WebControls.RadioButton rdoys;
		protected System.Web.UI.WebControls.RadioButton rdows;
		protected AspNetPager pager;
		protected Gmis.SearchNj SearchNj1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
				BindDrop();

                // Restores the choice saved by the radio handlers: "1" checks rdoys and any other
                // stored value checks rdows; with nothing stored the markup's initial state
                // stands.
                if (ts.IsNull(Session["status_dssh"], "").ToString() != "")
                {
                    if (ts.IsNull(Session["status_dssh"], "").ToString() == "1")
                        rdoys.Checked = true;
                    else
                        rdows.Checked = true;
                }
				BindData();
			}
		}
		
		#region 绑定数据列表
		private void BindDrop()
		{
			// Both search boxes use the xj table before SeachSelIni applies their saved cookie
			// values.
			SeachSel1.TableName = "xj";
			SeachSel2.TableName = "xj";
			SeachSelIni();

			SearchZy1.BindDrop(true);
			SearchNj1.BindDrop(true);
		}
		private void BindData()
		{
            // Columns 10 and 11 show only for the pending set and column 12 only for the reviewed
            // set; the radio handlers set the same visibility.
            if (rdoys.Checked)
            {
                dgData.Columns[10].Visible = false;
                dgData.Columns[11].Visible = false;
                dgData.Columns[12].Visible = true;
            }
            else
            {
                dgData.Columns[10].Visible = true;
                dgData.Columns[11].Visible = true;
                dgData.Columns[12].Visible = false;
            }

			DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0].DefaultView;

            // Counts every matching row, not just the visible page.
            lblNum.Text = "(共:" + dv.Table.Rows.Count.ToString() + "人)";

            //设置分页控件
            pager.PageSize = 14;
            pager.RecordCount = dv.Count;
            // Session holds a 1-based page number, defaulting to 1, and the grid below takes it
            // minus one: moving the pager to page 3 stores 3, so the grid shows index 2.
            pager.CurrentPageIndex = int.Parse(ts.IsNull(Session["py_pyjh_dsshpage"], "1").ToString());
            pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
            pager.CustomInfoText += " 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录";

            //设置数据列表
			dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["py_pyjh_dsshpage"],"1").ToString())-1;
            dv.Sort = ts.IsNull(Session["py_pyjh_dsshsort"], "").ToString();
			dgData.DataSource = dv;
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
		public string BuildSQL()
		{
			SaveSelCookie();

			// Names become HTML links that open popups for the student and advisor detail pages,
			// so xm and dsxm carry markup rather than plain text; doubled quotes are SQL escapes
			// inside the literals.
			string sql=
				" select xh,xb,'<a href=# onclick=javascript:window.open(''"+UrlBase+"/xjgl/student_info1.aspx?studentid='+xh+'&Action=view'',''''"
				+",''toolbar=yes,scrollbar=yes;status=yes,resizable=yes'') >'+xm+'</a>' xm, "
                +" rxrq=convert(varchar,rxrq,111),csrq=convert(varchar,csrq,111),xslb,xslbmc=(select xslb from dm_xslb where xslbm=xj.xslb),sfzh,jg,dsbh,dsxm=(select '<a href=# onclick=javascript:window.open(''" + UrlBase + "/xkjsb/ssdsjbxx/ssdsjbxx.aspx?id='+dsbh+'&Action=view'',''''" + ",''toolbar=yes,scrollbar=yes;status=yes,resizable=yes'') >'+dsxm+'</a>' from xk_dsxx where dsbh=xj.dsbh), "
                +" yxmc=(select xsmc from py_xs where py_xs.xsbh=xj.yxsh),zymc=(select zymc from v_zy where id =left(xj.xsfl,1)+xj.zydm) ";

			// "where 1=1" lets every filter below start with "and".
			sql += " from xj where 1=1";

			if (SearchZy1.zyValue != "") sql += " and xj.zydm='" + SqlText(SearchZy1.zyValue) + "'";
			if (SearchNj1.njValue != "") sql += " and xj.nj='" + SqlText(SearchNj1.njValue) + "'";

			// Limits rows to advisors mapped to the logged-in user id in jsbh_dsbh.
			sql += " and xj.dsbh in(select dsbh from jsbh_dsbh where jsbh='"+SqlText(ts.IsNull(Session["Gmis_LoginUserId"],""))+"')";

			// Reviewed means the student number has a row in py_pyjh_dssh; pending means it has
			// none.
			if (rdoys.Checked)
                sql += " and xj.xh in(select xh from py_pyjh_dssh)";
			else 
				sql += " and xj.xh not in(select xh from py_pyjh_dssh)";

			sql += SeachSel1.QuerySql + SeachSel2.QuerySql;

			return sql;
		}

		/// <summary>
		/// Doubles single quotes so a value can sit inside a quoted SQL literal; null becomes an
		/// empty string through Convert.ToString.
		/// </summary>
		private static string SqlText(object value)
		{
			return Convert.ToString(value).Replace("'", "''");
		}

		#endregion
	
		#region Web 窗体设计器生成的代码

		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{   
			this.rdoys.CheckedChanged += new System.EventHandler(this.rdoys_CheckedChanged);
			this.rdows.CheckedChanged += new System.EventHandler(this.rdows_CheckedChanged);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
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
			Response.Redirect("student_info1.aspx?returnPage=xlslist.aspx");
		}

		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// The DataGrid page index is 0-based, so one is added to keep the session's 1-based
			// page number.
			Session["py_pyjh_dsshpage"] = e.NewPageIndex + 1;
			BindData();
		}

		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{

			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}

			// The review and undo links get confirm prompts; answering cancel returns false and
			// stops the postback.
			LinkButton linkSH=(LinkButton)e.Item.FindControl("linkSH");
			LinkButton linkCX=(LinkButton)e.Item.FindControl("linkCx");
			if (linkSH!=null)
				linkSH.Attributes.Add("onclick","return confirm('确定审核通过吗?')");
			if (linkCX!=null)
				linkCX.Attributes.Add("onclick","return confirm('确定撤消审核吗?')");

		}

		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice switches to descending: "xh" becomes "xh desc", and a
			// third click sees "xh desc" differ and goes back to "xh".
			if(ts.IsNull(Session["py_pyjh_dsshsort"],"").ToString() == e.SortExpression)
				Session["py_pyjh_dsshsort"] = e.SortExpression + " desc";
			else
				Session["py_pyjh_dsshsort"] = e.SortExpression;

			BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}


		private void SeachSelIni()
		{
			// The cookies read below come from SaveSelCookie, which writes all six keys; codeindex
			// and valueindex are parsed as integers.
			SeachSel1.BindField(false);
			SeachSel2.BindField(false);

			//查询框架1的Cookie
			HttpCookie cookie=Request.Cookies["SeachSel1"];

			if (cookie != null)
			{
				SeachSel1.Field=cookie.Values["field"];
				SeachSel1.CodeIndex=int.Parse(cookie.Values["codeindex"]);
				SeachSel1.ValueIndex=int.Parse(cookie.Values["valueindex"]);
				SeachSel1.ValueText=cookie.Values["valuetext"];
				SeachSel1.ValueFDate=cookie.Values["valuefdate"];
				SeachSel1.ValueTDate=cookie.Values["valuetdate"];
			}

			//查询框架2的Cookie
			cookie=Request.Cookies["SeachSel2"];
			if (cookie != null)
			{
				SeachSel2.Field=cookie.Values["field"];
				SeachSel2.CodeIndex=int.Parse(cookie.Values["codeindex"]);
				SeachSel2.ValueIndex=int.Parse(cookie.Values["valueindex"]);
				SeachSel2.ValueText=cookie.Values["valuetext"];
				SeachSel2.ValueFDate=cookie.Values["valuefdate"];
				SeachSel2.ValueTDate=cookie.Values["valuetdate"];
			}

		}

		/// <summary>
		/// BuildSQL calls this, so each query saves both search boxes' settings; no Expires is set,
		/// so the cookies last only for the browser session.
		/// </summary>
		private void SaveSelCookie()
		{
			//添加查询框架1的Cookie
			HttpCookie cookie=new HttpCookie("SeachSel1");

			cookie.Values.Add("field",SeachSel1.Field);
			cookie.Values.Add("codeindex",SeachSel1.CodeIndex.ToString());
			cookie.Values.Add("valueindex",SeachSel1.ValueIndex.ToString());
			cookie.Values.Add("valuetext",SeachSel1.ValueText);
			cookie.Values.Add("valuefdate",SeachSel1.ValueFDate);
			cookie.Values.Add("valuetdate",SeachSel1.ValueTDate);

			Response.AppendCookie(cookie);

			//添加查询框架2的Cookie
			cookie=new HttpCookie("SeachSel2");

			cookie.Values.Add("field",SeachSel2.Field);
			cookie.Values.Add("codeindex",SeachSel2.CodeIndex.ToString());
			cookie.Values.Add("valueindex",SeachSel2.ValueIndex.ToString());
			cookie.Values.Add("valuetext",SeachSel2.ValueText);
			cookie.Values.Add("valuefdate",SeachSel2.ValueFDate);
			cookie.Values.Add("valuetdate",SeachSel2.ValueTDate);

			Response.AppendCookie(cookie);
		}

		private void rdoys_CheckedChanged(object sender, System.EventArgs e)
		{
			dgData.Columns[10].Visible = false;
            dgData.Columns[11].Visible = false;
            dgData.Columns[12].Visible = true;
			// Stored as "1" for reviewed and "0" for pending, and read back in Page_Load.
			Session["status_dssh"] = "1";
			BindData();
		}

		private void rdows_CheckedChanged(object sender, System.EventArgs e)
		{
            dgData.Columns[10].Visible = true;
            dgData.Columns[11].Visible = true;
            dgData.Columns[12].Visible = false;
			Session["status_dssh"] = "0";
			BindData();
		}

		private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
		{
			SqlParameter[] parameters = new SqlParameter[] { 
				new SqlParameter("@xh", ((TableRow)e.Item).Cells[0].Text)
			};
			// Marks the student in the row's first cell as reviewed with the current server time;
			// after rebinding, that student leaves the pending list.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"insert into py_pyjh_dssh select @xh,getDate()",parameters);

			BindData();
		}

		private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
		{
			SqlParameter[] parameters = new SqlParameter[] { 
				new SqlParameter("@xh", ((TableRow)e.Item).Cells[0].Text)
			};
			// Removes every review row for that student, which returns them to the pending list.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"delete from py_pyjh_dssh where xh= @xh",parameters);

			BindData();
		}

		private void pager_PageChanged(object src, PageChangedEventArgs e)
		{
			// AspNetPager's index is already 1-based, so it is stored as it is.
			Session["py_pyjh_dsshpage"] = e.NewPageIndex;
			BindData();
		}
	}
}
