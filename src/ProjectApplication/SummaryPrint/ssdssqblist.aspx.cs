/*
 * Lists the xk_Ssdssqb_jbxx records whose pzzt is not '1' in a paged, sortable DataGrid, filtered
 * by the name box and the unit drop-down. The current page and the sort expression are kept in
 * Session under "ssdssqblistpage" and "ssdssqblistsort". Every handler updates the session value
 * and then calls BindData, which reruns BuildSQL and rebinds the grid. BindDrop fills the unit
 * list once, on the first load. Deleting a row clears one userid from ten xk_ssdssqb_ tables, and
 * only while its pzzt is "0".
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;
using ICSharpCode.SharpZipLib.Zip;

namespace Gmis.ProjectApplication.SummaryPrint
{
	public class ssdssqblist : PageBase
	{
		protected System.Web.UI.WebControls.Label lblRightID;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.TextBox txtxm;
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!this.Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}

		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted SQL literal, so O'Neil
		/// becomes O''Neil; null gives an empty string.
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}

		private void BindDrop()
		{
			// A user with a unit in session sees only the units of that unit's group, and the list
			// gets no blank item.
			if ( ts.IsNull(Session["Gmis_LoginUserYx"],"").ToString()!="")
			{
				// Picks the xwhbh of an active group (qybz='1', not ending in "00") that the
				// user's unit belongs to through xw_fwh_yx; ExecuteScalar takes the first column
				// of the first row.
				string fwhbh = ts.IsNull(SqlData.ExecuteScalar( DbConfig.GetSetting(), CommandType.Text, "select xwhbh from xk_xwh where qybz='1' and right(xwhbh,2)!='00' and xwhbh in(select fwhbh from xw_fwh_yx where yxsh='"+SqlText(ts.IsNull(Session["Gmis_LoginUserYx"],"").ToString())+"')"),"").ToString();
				drpyx.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select a.yxsh,b.xsmc from xw_fwh_yx a,py_xs b where a.yxsh=b.xsbh and a.fwhbh='"+SqlText(fwhbh)+"'");
				drpyx.DataValueField = "yxsh";
				drpyx.DataTextField = "xsmc";
				drpyx.DataBind();
			}
			else
			{
				drpyx.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, "select xsbh,xsmc from py_xs order by xsbh");
				drpyx.DataValueField = "xsbh";
				drpyx.DataTextField = "xsmc";
				drpyx.DataBind();

				// The blank value at the top lets BuildSQL skip the unit filter, and only this
				// branch adds it.
				drpyx.Items.Insert(0, new ListItem("--请选择--", ""));
			}
		
		}
		private void BindData()
		{
			// All matching rows are loaded into memory; the pager gets the full count and the grid
			// shows one page of the view.
			DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, BuildSQL()).Tables[0];
			DataView dv = dt.DefaultView ;
			pager.PageSize = 14;
			pager.RecordCount = dv.Count;
			// The session page is read as 1-based for the pager and shifted to the grid's 0-based
			// index below.
			pager.CurrentPageIndex = int.Parse(ts.IsNull(Session["ssdssqblistpage"],"1").ToString());

			pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
			pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
			pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
			pager.CustomInfoText += " 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录";

			dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["ssdssqblistpage"],"1").ToString())-1;
			// The session holds a DataView sort string such as "xm" or "xm desc"; an empty string
			// keeps the query's row order.
			dv.Sort = ts.IsNull(Session["ssdssqblistsort"],"").ToString();			//设置明细表的排序
			dgData.DataSource = dv;
			// If the stored page lies past the end, for example page 3 after a narrower filter
			// leaves two pages, DataBind throws and the grid falls back to its last page.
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

		/// <summary>
		/// Starts from records whose pzzt is not '1', with null counted as '0'. If the name box is
		/// not blank it adds a LIKE on xm, so "Li" gives "xm like '%Li%'". If the drop-down value
		/// is not empty it adds a match on a.dw.
		/// </summary>
		public string BuildSQL()
		{
			// Style 120 cut to varchar(10) gives the date as yyyy-mm-dd; xbm '1' maps to one label
			// and every other value, null included, to the other.
			string strSql = "select a.userid,a.xm,convert(varchar(10),sqrq,120) sqrq,a.sqxkzymc,case a.xbm when '1' then '男' else '女' end xb,";
			strSql +="xw=(select xw from dm_zgxw where xwm=a.zgxw) from xk_Ssdssqb_jbxx a";
			strSql +=" where isnull(a.pzzt,'0')<>'1'";
			if (txtxm.Text.Trim()!="") 
				strSql = strSql +" and xm like '%"+SqlText(txtxm.Text)+"%'";
			if (drpyx.SelectedValue!="") 
				strSql = strSql +" and a.dw='"+SqlText(drpyx.SelectedValue)+"'";
			return strSql;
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
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			Session["ssdssqbuserid"] = "";
			Response.Redirect("SupervisorApplicationPage.aspx");
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}
		//分页
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// BindData reads the page number back from session, so it must be stored first.
			Session["ssdssqblistpage"] = e.NewPageIndex;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager rows have ItemIndex -1, so only data rows get the hover
			// colours.
			if(e.Item.ItemIndex>=0)
			{
				//对DataGrid每行变色
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			LinkButton key;
			key = (LinkButton)e.Item.FindControl("LinkButton1");
			// The delete postback fires only if the user accepts the browser confirm.
			if (key!=null) key.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The grid's DataKeys hold userid, found by the row's ItemIndex.
			string Key = SqlText(dgData.DataKeys[e.Item.ItemIndex].ToString());
			// pzzt is read before anything is deleted; isnull maps a null pzzt to 0.
			String pzzt=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select isnull(pzzt,0) from xk_ssdssqb_jbxx where userid='"+Key+"'"),"").ToString();
			string strsql = "delete from xk_ssdssqb_cbzzjcqk where userid='"+Key+"'";
			strsql = strsql +" delete from xk_ssdssqb_cghjqk where userid='"+Key+"'";
			strsql = strsql +" delete from xk_ssdssqb_fblwqk where userid='"+Key+"'";
			strsql = strsql +" delete from xk_ssdssqb_jbxx where userid='"+Key+"'";
			strsql = strsql +" delete from xk_ssdssqb_jsnqkhz where userid='"+Key+"'";
			strsql = strsql +" delete from xk_ssdssqb_mqcdxm where userid='"+Key+"'";
			strsql = strsql +" delete from xk_ssdssqb_xzry where userid='"+Key+"'";
			strsql = strsql +" delete from xk_ssdssqb_zczdgcqk where userid='"+Key+"'";
			strsql = strsql +" delete from xk_ssdssqb_zjkc where userid='"+Key+"'";
			strsql = strsql +" delete from xk_ssdssqb_zyxlyjl where userid='"+Key+"'";

			// The ten deletes run as one batch only when pzzt is "0"; any other value shows a
			// message and returns without rebinding.
			if (pzzt=="0")
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, strsql);
			else
			{
				PageCtrl.ShowMessage(this, "已经受理不可以删除");
				return;
			}
			BindData();
		}
		//排序
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice switches to descending: "xm" becomes "xm desc". A
			// third click compares "xm desc" with "xm", finds no match, and goes back to
			// ascending.
			if(ts.IsNull(Session["ssdssqblistsort"],"").ToString()==e.SortExpression)
				Session["ssdssqblistsort"]=e.SortExpression+" desc";
			else
				Session["ssdssqblistsort"]=e.SortExpression;
			BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			Session["ssdssqblistpage"] = e.NewPageIndex;
			BindData();
		}
		
	}
}
