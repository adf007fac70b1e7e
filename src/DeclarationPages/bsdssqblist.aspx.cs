/*
 * Lists the declaration applications whose pzzt is not '1' for one unit chosen in drpyx,
 * optionally filtered by name, and lets the user open a blank form or delete an application.
 * Page_Load fills drpyx first and then BindData, because BuildSQL reads drpyx.SelectedValue.
 * BindData runs the query from BuildSQL, applies the page number and sort order kept in Session
 * under "bsdssqblistpage" and "bsdssqbInfosort", and binds the grid. The paging, sorting, query
 * and refresh handlers only update that Session state and call BindData again.
 */
namespace Gmis.DeclarationPages
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	using Nsoft.Common;
	using GmisData;

	
	/// <summary>
	/// Summary description for bsdssqblist.
	/// </summary>
	public class bsdssqblist : PageBase
	{
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.TextBox txtxm;
		protected System.Web.UI.WebControls.Label lblnum;
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;

		/// <summary>
		/// Doubles each single quote so the value can be placed inside a quoted SQL literal; null
		/// becomes an empty string.
		/// </summary>
		private static string SqlSafe(string value)
		{
			return value==null ? "" : value.Replace("'","''");
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			if (!Page.IsPostBack)//第一次访问网页
			{
				BindDrop();
				BindData();
			}
		}
		private void BindDrop()
		{
			//--------取学位会编号--权限限制以申报学科为权限------
			if(ts.IsNull(Session["Gmis_LoginUserYx"],"").ToString()!=string.Empty)
			{
				// When the session holds a unit, this takes one xwhbh whose last two characters
				// are not '00' and that is linked to the unit in xw_fwh_yx, then lists the units
				// linked to that number.
				string fwhbh=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xwhbh from xk_xwh where qybz='1' and right(xwhbh,2)!='00' and xwhbh in(select fwhbh from xw_fwh_yx where yxsh='" + SqlSafe(ts.IsNull(Session["Gmis_LoginUserYx"],"").ToString()) + "')"),"").ToString();
			
				drpyx.DataSource   = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select a.yxsh,b.xsmc from xw_fwh_yx a,py_xs b where a.yxsh=b.xsbh and a.fwhbh='" + SqlSafe(fwhbh) + "'"); 
				drpyx.DataValueField="yxsh";
				drpyx.DataTextField ="xsmc";
				drpyx.DataBind();
			}
			else
			{
				// Without a unit in the session, every py_xs row is listed after a placeholder
				// item with an empty value.
				drpyx.DataSource   = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select xsbh,xsmc from py_xs order by xsbh"); 
				drpyx.DataValueField="xsbh";
				drpyx.DataTextField ="xsmc";
				drpyx.DataBind();
				drpyx.Items.Insert(0, new ListItem("--请选择--", "") );
			}
			//--------取学位会编号--权限限制以申报学科为权限------

		}
		
		private void BindData()
		{
			// The whole result set is loaded here, and the pager and DataGrid only choose which 15
			// rows to show.
			DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0].DefaultView ;
			lblnum.Text = "共：" + dv.Count.ToString() + "人";
			pager.PageSize=15;
			pager.RecordCount = dv.Count;
			// The pager counts pages from 1 while the DataGrid counts from 0, so the same Session
			// value is used directly here and minus one below.
			pager.CurrentPageIndex = int.Parse(ts.IsNull(Session["bsdssqblistpage"],"1").ToString());
			// This text is built after RecordCount and CurrentPageIndex are set, so PageCount is
			// derived from them, for example 31 rows at 15 per page give 3 pages.
			pager.CustomInfoText="记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>" +  pager.PageCount.ToString() +"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>" +   pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>" +    pager.PageSize.ToString()+"</b></font>条记录";
			dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["bsdssqblistpage"],"1").ToString()) - 1;

			dv.Sort = ts.IsNull(Session["bsdssqbInfosort"],"").ToString();
			dgData.DataSource = dv;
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

		public string BuildSQL()
		{
			string strsql="select a.userid,a.xm,a.sqxkzymc,case a.xbm when '1' then '男' else '女' end xb,";
			strsql+="xw=(select xw from dm_zgxw where xwm=a.zgxw) from xk_bsdssqb_jbxx a";
			// A null pzzt counts as '0', so only rows with pzzt exactly '1' are left out.
			strsql+=" where isnull(a.pzzt,'0')<>'1'";
			if(txtxm.Text.Trim()!="")
				strsql+= " and xm like '%" + SqlSafe(txtxm.Text) + "%'";
			// The unit filter is always added, so while the placeholder item is selected only rows
			// whose dw is an empty string match.
			strsql+= " and a.dw='" + SqlSafe(drpyx.SelectedValue) + "'"; 
			return strsql;
		}


		#region Web 窗体设计器生成的代码

		protected override void OnInit(EventArgs e)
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
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			// Clears the stored id so the form opened next starts a new application rather than
			// loading one.
			Session["bsdssqbuserid"]="";
			Response.Redirect("bsdssqb1.aspx");
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["bsdssqblistpage"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex >= 0) 
			{ 
				//当鼠标停留时更改背景色
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				// ItemIndex is -1 for header, footer and pager rows, so only data rows get the
				// hover colours.
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			LinkButton otl=(LinkButton)e.Item.FindControl("LinkButton1");
			// The browser dialog returns false on Cancel, which stops the delete postback.
			if(otl!=null)	otl.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");		
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The row's key comes from DataKeys by its position on the current page.
			String userid=SqlSafe(dgData.DataKeys[e.Item.ItemIndex].ToString());
			// A missing or null status reads as '0', which permits the delete.
			string userid_status=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select isnull(status,'0') from xk_bsdssqb_jbxx where userid='" + userid + "'"),"0").ToString();
			// One batch removes the main row and its child rows, the last two tables keyed by
			// sqid; it runs only if the status check below passes.
			string sql="delete from xk_bsdssqb_jbxx where userid='" + userid + "'";
			sql=sql+" delete from xk_bsdssqb_zyxlyjl where userid='" + userid + "'";
			sql=sql+" delete from xk_bsdssqb_zyyjfx where userid='" + userid + "'";
			sql=sql+" delete from xk_bsdssqb_jwnqkhz where userid='" + userid + "'";
			sql=sql+" delete from xk_bsdssqb_dblw where userid='" + userid + "'";
			sql=sql+" delete from xk_bsdssqb_fblwqk where userid='" + userid + "'";
			sql=sql+" delete from xk_bsdssqb_cbzzjcqk where userid='" + userid + "'";
			sql=sql+" delete from xk_bsdssqb_cghjqk where userid='" + userid + "'";
			sql=sql+" delete from xk_bsdssqb_zczdgcqk where userid='" + userid + "'";
			sql=sql+" delete from xk_bsdssqb_mqcdxm where userid='" + userid + "'";
			sql=sql+" delete from xk_bsdssqb_jsnzsssqk where userid='" + userid + "'";
			sql=sql+" delete from xk_bsdssqb_xzzdbsqk where userid='" + userid + "'";
			sql=sql+" delete from xk_bsdssqb_zjkc where userid='" + userid + "'";
			sql=sql+" delete from xk_bsdssqb_xzry where userid='" + userid + "'";
			sql=sql+" delete from xw_dssqfyb where sqid='" + userid + "'";
			sql=sql+" delete from xw_bsdswsjlb where sqid='" + userid + "'";

			//未受理时可以删除，受理后不可以删除
			if(userid_status=="0" || userid_status=="")
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sql);
			else
			{
				// Returns before BindData, so the grid stays as it was.
				PageCtrl.ShowMessage(this,"已经受理不可以删除");
				return;
			}
	
			BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// A second click on the same column changes the order to descending, and a third click
			// restores ascending because "x desc" no longer equals "x".
			if (ts.IsNull(Session["bsdssqbInfosort"],"").ToString() == e.SortExpression) 
				Session["bsdssqbInfosort"] = e.SortExpression + " desc";
			else 
				Session["bsdssqbInfosort"] = e.SortExpression;
			BindData();
		}
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}
		private void pager_PageChanged(Object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager's new index starts at 1, the same base that BindData expects in Session.
			Session["bsdssqblistpage"]=e.NewPageIndex;
			BindData();
		}

	}
}
