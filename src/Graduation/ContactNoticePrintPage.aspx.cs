/*
 * Lists students whose xsfl begins with 2 in a paged, sortable grid and sends the checked rows to
 * ContactNoticePrintSheetPage for printing. The filters are college and major, grade, student
 * category and a student-number range. Each filter, page or sort event calls BindData, which
 * reruns BuildSQL against the current control values, so no query result is kept between requests.
 * Page index and sort expression live in the session keys page and zyxwstzdsort, and the category
 * choice is carried in the zyxwsXslb cookie. Printing passes the selected IDs through the session
 * key zyxwslxtzdprintid, which the sheet page reads when it loads.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
namespace Gmis.Graduation
{
	public  class ContactNoticePrintPage : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.TextBox txtbxh;
		protected System.Web.UI.WebControls.TextBox txtexh;
		protected System.Web.UI.WebControls.DropDownList drpxslb;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected SearchNj SearchNj1;
		protected SearchYxZy1 SearchYxZy1;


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
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{								
				// Dropdowns are bound before the grid so that a category restored from the cookie
				// already filters the first query BuildSQL runs.
				this.BindDrop();											
				this.BindData();				
			}
			
		}

		private void BindDrop()
		{			
			SearchYxZy1.BindDrop(true);
			SearchNj1.BindDrop(true);
			this.BindDropXslb(true);
		}

		private void BindDropXslb(bool bAutoIni)
		{
			// Only categories whose xsfl starts with 2 are offered, matching the xsfl like '2%'
			// condition in BuildSQL.
			String sql="select xslbm,xslb from dm_xslb where left(xsfl,1)='2'";
			DataTable dt=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,sql).Tables[0];
			this.drpxslb.DataSource=dt.DefaultView;
			this.drpxslb.DataTextField="xslb";
			this.drpxslb.DataValueField="xslbm";
			this.drpxslb.DataBind();
			// The empty-valued first entry means no category filter, because BuildSQL skips the
			// xslb condition when SelectedValue is empty.
			this.drpxslb.Items.Insert(0,new ListItem("--请选择--",""));
			if(bAutoIni==true)
				this.AutoIni();
			// Records in the zyxwstzdAuto cookie whether the dropdown was auto-initialised, and
			// GetAutoCookie reads that value back.
			this.SaveAutoCookie(bAutoIni);
		}

		private void AutoIni()
		{
			HttpCookie xzCookie = base.Request.Cookies["zyxwsXslb"];
			if (xzCookie != null)
			{
				// Restores the category stored under the xslbid value, the same cookie name and
				// key that SaveSelCookie writes.
				PageCtrl.SetDrpValue(this.drpxslb,xzCookie.Values["xslbid"].ToString());
			}			
		}

		/// <summary>
		/// Writes the current category so that AutoIni can select it again on a later first load.
		/// </summary>
		private void SaveSelCookie()
		{
			HttpCookie xzCookie = new HttpCookie("zyxwsXslb");
			xzCookie.Values.Add("xslbid", this.drpxslb.SelectedValue);			
			Response.AppendCookie(xzCookie);
		}

		private void SaveAutoCookie(bool bAutoIni)
		{
			HttpCookie xzCookie = new HttpCookie("zyxwstzdAuto");
			xzCookie.Values.Add("auto", bAutoIni.ToString());
			Response.AppendCookie(xzCookie);
		}

		/// <summary>
		/// Returns false when the cookie is absent; bool.Parse throws if the stored value is not
		/// True or False.
		/// </summary>
		private bool GetAutoCookie()
		{
			HttpCookie xzCookie = base.Request.Cookies["zyxwstzdAuto"];
			if(xzCookie!=null)
				return bool.Parse(xzCookie.Values["auto"].ToString());
			else return false;
		}

		/// <summary>
		/// Doubles each single quote so a value like O'Neil becomes O''Neil and stays inside the
		/// quoted SQL literal; null passes through unchanged.
		/// </summary>
		private static string SqlText(string s)
		{
			return s==null?s:s.Replace("'","''");
		}

		/// <summary>
		/// 查询SQL
		/// </summary>
		public string BuildSQL()
		{			
			string sql="select xj.xh as xh,xj.xm as xm,py_xs.xsmc as xsmc,xk_sbxwzy.xwzymc as zymc,xk_dsxx.dsxm,convert(varchar(10),xj.rxrq,120) as rxrq";
			sql+=" from xj  left join py_xs on xj.yxsh=py_xs.xsbh left join xk_sbxwzy on xj.zydm=xk_sbxwzy.xwzydm left join ";
			sql+="xk_dsxx on xj.dsbh=xk_dsxx.dsbh where xj.xsfl like '2%'";
			if(this.SearchYxZy1.yxValue!="")
				sql+=" and xj.yxsh='"+SqlText(this.SearchYxZy1.yxValue)+"'";
			if(this.SearchYxZy1.zyValue!="")
				sql+=" and xj.zydm='"+SqlText(this.SearchYxZy1.zyValue)+"'";
			if(this.SearchNj1.njValue!="")
				sql+=" and xj.nj='"+SqlText(this.SearchNj1.njValue)+"'";
			if(this.drpxslb.SelectedValue!="")
				sql+=" and xj.xslb='"+SqlText(this.drpxslb.SelectedValue)+"'";
		// Student numbers are compared as quoted strings. With both boxes filled this gives an
		// inclusive text range, e.g. 2019001 to 2019050, and with only one box filled the query
		// matches that number exactly. Emptiness is tested on the trimmed text.
		if(txtbxh.Text.Trim().Equals("")==false && txtexh.Text.Trim().Equals("")==false)
			sql+=" and xj.xh>='"+SqlText(this.txtbxh.Text)+"' and xj.xh<='"+SqlText(this.txtexh.Text)+"'";
		if(txtbxh.Text.Trim().Equals("")==false && txtexh.Text.Trim().Equals("")==true)
			sql+=" and xj.xh='"+SqlText(this.txtbxh.Text)+"'";
		if(txtbxh.Text.Trim().Equals("")==true && txtexh.Text.Trim().Equals("")==false)
			sql+=" and xj.xh='"+SqlText(this.txtexh.Text)+"'";
			return sql;		
			
		}
		private void BindData()
		{				
			DataTable dt=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,this.BuildSQL()).Tables[0];
			DataView dv=dt.DefaultView;
			// The count covers every matching row, not just the rows on the current page.
			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"人)";
			// The page index comes from the session key page, which ThesisDefenseListPage also
			// reads and writes.
			dgData.CurrentPageIndex=int.Parse(Nsoft.Common.PageBase.ts.IsNull(this.Session["page"],"0").ToString());
			dv.Sort=Nsoft.Common.PageBase.ts.IsNull(this.Session["zyxwstzdsort"],"").ToString();
			dgData.PageSize = int.Parse(Nsoft.Common.PageBase.sPageSize);
			dgData.DataSource=dv;
			
			try
			{
				// DataBind throws when the stored page index is past the last page, e.g. index 5
				// left from an earlier query that now yields 2 pages. The catch moves to the last
				// page, index 1, and binds again.
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				
				dgData.DataBind();
			}
			
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.BindData();
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Sends a script that reloads the page path as a fresh request, so Page_Load rebinds
			// the dropdowns and data from scratch while the session page and sort are kept.
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		}

		private void linkPrint_Click(object sender, System.EventArgs e)
		{
			string s="";
			s=PageCtrl.GetChkID(dgData);
			// An empty string from GetChkID means no row was checked.
			if(s=="")
				PageCtrl.ShowMessage(this,"请选择要打印的学生!");
			else
			{
				this.Session["zyxwslxtzdprintid"]=s;
				// The IDs travel through session rather than the URL, and
				// ContactNoticePrintSheetPage splits them on commas.
				Page.RegisterStartupScript("1", "<script language=javascript>window.open('ContactNoticePrintSheetPage.aspx')</script>");
			}						
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have a negative ItemIndex, so only data rows get the
			// hover colour.
			if(e.Item.ItemIndex >=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");			
			}
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.Session["page"]=e.NewPageIndex;
			this.BindData();

		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice toggles direction: a stored xh plus a click on xh
			// gives xh desc. A further click compares xh desc with xh, finds no match and resets
			// the sort to ascending.
			if (Nsoft.Common.PageBase.ts.IsNull(this.Session["zyxwstzdsort"],"").ToString()==e.SortExpression )  
				this.Session["zyxwstzdsort"]=e.SortExpression+" desc";
			else
				this.Session["zyxwstzdsort"]=e.SortExpression;
			this.BindData();
		}


	}
}
