/*
 * Lists the rows of xj_jxsjbxx in a paged, sortable grid, filtered by the drpyx and drpzy
 * dropdowns and by four SeachSeljxs search selectors. On the first request BindDrop fills the
 * dropdowns, scoped by the session value GMIS_LoginUserYx, and restores the selectors from
 * cookies; BindData then runs the query that BuildSQL assembles. The page number and sort
 * expression are kept in the session keys jxslistpage and jxslistsort, so they survive postbacks
 * and rebinds. BuildSQL writes the selector state back to cookies each time it runs, and the grid,
 * pager and button handlers update the session state and then call BindData again.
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
using GmisData;

namespace Gmis.Publication
{
	/// <summary>
	/// jxslist 的摘要说明。
	/// </summary>
	public class jxslist : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected SeachSeljxs SeachSel1;
		protected SeachSeljxs SeachSel2;
		protected SeachSeljxs SeachSel3;
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.WebControls.DropDownList drpzy;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected Gmis.SeachSeljxs SeachSel4;
	
		/// <summary>
		/// Binding happens only on the first request; on postbacks the controls come from view
		/// state and the event handlers rebind as needed.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面

			if(!this.Page.IsPostBack)
			{
				// BindDrop must run before BindData, because BuildSQL reads the dropdown
				// selections and the selectors restored from cookies.
				this.BindDrop();
				this.BindData();
			}
		}
		/// <summary>
		/// ========绑定列表功能菜单=====
		/// </summary>
		private void BindDrop()
		{
		
			// TableName is set on all four selectors before SeachSelIni calls BindField on them.
			SeachSel1.TableName="jxs";
			SeachSel2.TableName="jxs";
			SeachSel3.TableName="jxs";
			SeachSel4.TableName="jxs";
			this.SeachSelIni();
			// Looks up the xwhbh of the py_xs row whose xsbh equals the session value, or gives an
			// empty string if there is no such row; Session["GMIS_LoginUserYx"] must be set,
			// though it may be empty.
			string yxtmp=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xwhbh from py_xs where xsbh='"+Session["GMIS_LoginUserYx"].ToString().Replace("'","''")+"'"),"").ToString();
			// Three cases: an empty session value lists every py_xs row except xsbh '990'; a value
			// that differs from its own xwhbh lists only rows whose xsbh matches it by LIKE; a
			// value equal to its own xwhbh, for example "01" with xwhbh "01", lists every row
			// whose xwhbh is "01" except '990'.
			if(this.Session["GMIS_LoginUserYx"].ToString()!="")
				if(this.Session["GMIS_LoginUserYx"].ToString()!=yxtmp)
				{
					this.drpyx.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs where xsbh like '"+this.Session["GMIS_LoginUserYx"].ToString().Replace("'","''")+"' order by xsbh").Tables[0].DefaultView;
					this.drpyx.DataTextField="xsmc";
					this.drpyx.DataValueField="xsbh";
					this.drpyx.DataBind();

				}
				else
				{
					this.drpyx.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs where xsbh in (select xsbh from py_xs where xwhbh='"+this.Session["GMIS_LoginUserYx"].ToString().Replace("'","''")+"' and xsbh<>'990')").Tables[0].DefaultView;
					this.drpyx.DataTextField="xsmc";
					this.drpyx.DataValueField="xsbh";
					this.drpyx.DataBind();

				}
			else
			{
				this.drpyx.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs where xsbh<>'990' order by xsbh").Tables[0].DefaultView;
				this.drpyx.DataTextField="xsmc";
				this.drpyx.DataValueField="xsbh";
				this.drpyx.DataBind();
			}

			// The blank prompt is added only for users with an empty session value, so scoped
			// users normally start with a concrete drpyx value that BuildSQL filters on.
			if(this.Session["GMIS_LoginUserYx"].ToString()=="")
				this.drpyx.Items.Insert(0,new ListItem("--请选择--",""));
			// drpzy is filled for whatever drpyx has selected after binding; with the prompt
			// selected, the value is "" and the query matches ssyx = ''.
			this.drpzy.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select zydm,zymc zymc from jxs_zyxx where ssyx='"+this.drpyx.SelectedValue.Replace("'","''")+"'");
			this.drpzy.DataTextField="zymc";
			this.drpzy.DataValueField="zydm";
			this.drpzy.DataBind();
			// The prompt's empty value tells BuildSQL to skip the drpzy filter.
			this.drpzy.Items.Insert(0,new ListItem("--请选择--",""));
		}
		
		private void BindData()
		{
			// Every matching row is loaded; the pager and grid only choose which slice is shown.
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,this.BuildSQL()).Tables[0].DefaultView;
			this.lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"人)";
			this.pager.PageSize=14;
			this.pager.RecordCount=dv.Count;
			// jxslistpage is 1-based and defaults to 1; the grid index below is the same value
			// minus one.
			this.pager.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["jxslistpage"],"1").ToString());
			pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString()
				+ "</b></font> 总页数：<font color='blue'><b>" + pager.PageCount.ToString()
				+ "</b></font> 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString()
				+ "</b></font> 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录";
			this.dgData.CurrentPageIndex = int.Parse(ts.IsNull(this.Session["jxslistpage"],"1").ToString())-1;

			// The sort is, for example, "xh" or "xh desc"; an empty string leaves the rows in
			// query order.
			dv.Sort=ts.IsNull(this.Session["jxslistsort"],"").ToString();

			this.dgData.DataSource=dv;
			// If the stored page is past the grid's last page, for example page 3 after a delete
			// leaves two pages, DataBind throws and the catch rebinds at the last page, here index
			// 1.
			try
			{
				this.dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				this.dgData.DataBind();
			}
		}

		/// <summary>
		/// Also saves the selector cookies as a side effect, so every bind keeps the current search
		/// state.
		/// </summary>
		public string BuildSQL()
		{	
			this.SaveSelCookie();
			// xm is returned as an HTML link that opens jxsinfo.aspx in view mode for that row's
			// xh; the name is escaped for &, < and > inside SQL before it is put in the markup.
			string sql=" select bjbh,bjmc=(select bjmc from jxs_bjxx where  bjbh=xj_jxsjbxx.bjbh),xh,xb,'<a href=# onclick=javascript:window.open(''"+UrlBase+"/Publication/jxsinfo.aspx?xh='+xh+'&Action=view'','''',''toolbar=yes,scrollbar=yes;status=yes,resizable=yes'') >'+replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm, ";
			// bjmc, xsmc and zymc come from correlated subqueries on their code tables; zymc
			// matches on both zydm and the yxsh of the row.
			sql=sql+"xb,jg,xsmc=(select xsmc from py_xs where xsbh=yxsh),zymc=(select zymc from jxs_zyxx where zydm=xj_jxsjbxx.zydm and ssyx=xj_jxsjbxx.yxsh),";
			// Style 120 truncated to ten characters turns the dates into yyyy-mm-dd.
			sql=sql+"convert(varchar(10),csrq,120) csrq,convert(varchar(10),rxrq,120) rxrq,gzdw from xj_jxsjbxx ";
			// "1=1" lets every later condition be appended with a leading " and".
			sql=sql+" where   1=1";
			if(this.drpyx.SelectedValue!="")
				sql=sql+" and xj_jxsjbxx.yxsh='"+this.drpyx.SelectedValue.Replace("'","''")+"'";
			if(this.drpzy.SelectedValue!="")
				sql=sql+" and xj_jxsjbxx.zydm='"+this.drpzy.SelectedValue.Replace("'","''")+"'";
			
			// Selector conditions are appended in the order 3, 4, 1, 2. Because they are
			// concatenated straight onto the WHERE clause, each QuerySql has to be empty or begin
			// with its own connective.
			sql=sql+this.SeachSel3.QuerySql+this.SeachSel4.QuerySql+this.SeachSel1.QuerySql+this.SeachSel2.QuerySql;			
			return sql;
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so the Load handler and the control events
		/// are wired before they can fire.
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
			this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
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
			// Rebinds with the current filters and the stored page and sort.
			this.BindData();
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			// Opens jxsinfo.aspx with no query string, unlike the grid links, which pass xh and
			// Action=view.
			Response.Redirect("jxsinfo.aspx");
		}
		/// <summary>
		/// 跳页
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.Session["jxslistpage"]=e.NewPageIndex+1;
			this.BindData();
		}
		/// <summary>
		/// 鼠标移动
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colours.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			// Returning false from the confirm cancels the delete postback.
			LinkButton delBT=(LinkButton)e.Item.FindControl("LinkButton1"); 
			if(delBT!=null)
				delBT.Attributes.Add("onclick","return confirm('如果删除该学生，系统将该删除该学生的所有信息！确定要删除该记录吗?')");

		}
		/// <summary>
		/// 定义排序规则
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Choosing the same expression again adds " desc"; anything else, including the desc
			// form, sets ascending. For example, "" becomes "xh", then "xh desc", then "xh" again.
			if(ts.IsNull(this.Session["jxslistsort"],"").ToString()==e.SortExpression)
				this.Session["jxslistsort"]=e.SortExpression+" desc";
			else
				this.Session["jxslistsort"]=e.SortExpression;
			this.BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.BindData();
		}

		#region 查询条件
		/// <summary>
		/// 初始化查询条件
		/// </summary>
		private void SeachSelIni()
		{
			// BindField runs before the cookies are applied, so the restored CodeIndex and
			// ValueIndex refer to the bound lists.
			SeachSel3.BindField(false);
			SeachSel4.BindField(false);
			SeachSel1.BindField(false);
			SeachSel2.BindField(false);

			HttpCookie seachSel3Cookie=Request.Cookies["SeachSel3"];
			if(seachSel3Cookie!=null)
			{
				SeachSel3.Field=seachSel3Cookie.Values["field"];
				// int.Parse requires numeric codeindex and valueindex values in the cookie.
				SeachSel3.CodeIndex=int.Parse(seachSel3Cookie.Values["codeindex"]);
				SeachSel3.ValueIndex=int.Parse(seachSel3Cookie.Values["valueindex"]);
				SeachSel3.ValueText=seachSel3Cookie.Values["valuetext"];
				SeachSel3.ValueFDate=seachSel3Cookie.Values["valuefdate"];
				SeachSel3.ValueTDate=seachSel3Cookie.Values["valuetdate"];
			}

			HttpCookie seachSel4Cookie=Request.Cookies["SeachSel4"];
			if(seachSel4Cookie!=null)
			{
				SeachSel4.Field=seachSel4Cookie.Values["field"];
				SeachSel4.CodeIndex=int.Parse(seachSel4Cookie.Values["codeindex"]);
				SeachSel4.ValueIndex=int.Parse(seachSel4Cookie.Values["valueindex"]);
				SeachSel4.ValueText=seachSel4Cookie.Values["valuetext"];
				SeachSel4.ValueFDate=seachSel4Cookie.Values["valuefdate"];
				SeachSel4.ValueTDate=seachSel4Cookie.Values["valuetdate"];
			}

			HttpCookie seachSel1Cookie=Request.Cookies["SeachSel1"];
			if(seachSel1Cookie!=null)
			{
				SeachSel1.Field=seachSel1Cookie.Values["field"];
				SeachSel1.CodeIndex=int.Parse(seachSel1Cookie.Values["codeindex"]);
				SeachSel1.ValueIndex=int.Parse(seachSel1Cookie.Values["valueindex"]);
				SeachSel1.ValueText=seachSel1Cookie.Values["valuetext"];
				SeachSel1.ValueFDate=seachSel1Cookie.Values["valuefdate"];
				SeachSel1.ValueTDate=seachSel1Cookie.Values["valuetdate"];
			}

			HttpCookie seachSel2Cookie=Request.Cookies["SeachSel2"];
			if(seachSel2Cookie!=null)
			{
				SeachSel2.Field=seachSel2Cookie.Values["field"];
				SeachSel2.CodeIndex=int.Parse(seachSel2Cookie.Values["codeindex"]);
				SeachSel2.ValueIndex=int.Parse(seachSel2Cookie.Values["valueindex"]);
				SeachSel2.ValueText=seachSel2Cookie.Values["valuetext"];
				SeachSel2.ValueFDate=seachSel2Cookie.Values["valuefdate"];
				SeachSel2.ValueTDate=seachSel2Cookie.Values["valuetdate"];
			}

		}
		/// <summary>
		/// 保存查询条件
		/// </summary>
		private void SaveSelCookie()
		{
			// No Expires is set, so these are browser-session cookies that are replaced on every
			// BuildSQL call.
			HttpCookie  SeachSel3Cookie =new HttpCookie("SeachSel3");
			SeachSel3Cookie.Values.Add("field",SeachSel3.Field);
			SeachSel3Cookie.Values.Add("codeindex",SeachSel3.CodeIndex.ToString());
			SeachSel3Cookie.Values.Add("valueindex",SeachSel3.ValueIndex.ToString());
			SeachSel3Cookie.Values.Add("valuetext",SeachSel3.ValueText);
			SeachSel3Cookie.Values.Add("valuefdate",SeachSel3.ValueFDate);
			SeachSel3Cookie.Values.Add("valuetdate",SeachSel3.ValueTDate);
			Response.AppendCookie(SeachSel3Cookie);
			
			HttpCookie  SeachSel4Cookie =new HttpCookie("SeachSel4");
			SeachSel4Cookie.Values.Add("field",SeachSel4.Field);
			SeachSel4Cookie.Values.Add("codeindex",SeachSel4.CodeIndex.ToString());
			SeachSel4Cookie.Values.Add("valueindex",SeachSel4.ValueIndex.ToString());
			SeachSel4Cookie.Values.Add("valuetext",SeachSel4.ValueText);
			SeachSel4Cookie.Values.Add("valuefdate",SeachSel4.ValueFDate);
			SeachSel4Cookie.Values.Add("valuetdate",SeachSel4.ValueTDate);
			Response.AppendCookie(SeachSel4Cookie);
			
			HttpCookie  SeachSel1Cookie =new HttpCookie("SeachSel1");
			SeachSel1Cookie.Values.Add("field",SeachSel1.Field);
			SeachSel1Cookie.Values.Add("codeindex",SeachSel1.CodeIndex.ToString());
			SeachSel1Cookie.Values.Add("valueindex",SeachSel1.ValueIndex.ToString());
			SeachSel1Cookie.Values.Add("valuetext",SeachSel1.ValueText);
			SeachSel1Cookie.Values.Add("valuefdate",SeachSel1.ValueFDate);
			SeachSel1Cookie.Values.Add("valuetdate",SeachSel1.ValueTDate);
			Response.AppendCookie(SeachSel1Cookie);
			
			HttpCookie  SeachSel2Cookie =new HttpCookie("SeachSel2");
			SeachSel2Cookie.Values.Add("field",SeachSel2.Field);
			SeachSel2Cookie.Values.Add("codeindex",SeachSel2.CodeIndex.ToString());
			SeachSel2Cookie.Values.Add("valueindex",SeachSel2.ValueIndex.ToString());
			SeachSel2Cookie.Values.Add("valuetext",SeachSel2.ValueText);
			SeachSel2Cookie.Values.Add("valuefdate",SeachSel2.ValueFDate);
			SeachSel2Cookie.Values.Add("valuetdate",SeachSel2.ValueTDate);
			Response.AppendCookie(SeachSel2Cookie);

		}
		#endregion

		/// <summary>
		/// 删除dg事件
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Deletes by the text of cell 2, so the grid's third column must show xh. After the
			// rebind, BindData's catch handles a page that has become empty.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"delete from xj_jxsjbxx where xh='"+e.Item.Cells[2].Text.Replace("'","''")+"'");
			this.BindData();
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			
			// Only refreshes drpzy for the new drpyx value; the grid stays as it is until a query,
			// refresh or other rebind.
			this.drpzy.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select zydm,zymc zymc from jxs_zyxx where ssyx='"+this.drpyx.SelectedValue.Replace("'","''")+"'");
			this.drpzy.DataTextField="zymc";
			this.drpzy.DataValueField="zydm";
			this.drpzy.DataBind();
			this.drpzy.Items.Insert(0,new ListItem("--请选择--",""));
		}

		private void pager_PageChanged(object src,Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager's NewPageIndex is already 1-based, so it is stored as is, while
			// dgData_PageIndexChanged adds 1.
			this.Session["jxslistpage"]=e.NewPageIndex;
			this.BindData();
		}
	}
}
