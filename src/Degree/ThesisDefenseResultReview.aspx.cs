/*
 * Lists thesis defence records for one review status, filtered by the search controls, in a paged
 * DataGrid. On the first request Page_Load fills the filter lists, binds the grid and sets column
 * visibility. BindData runs the query from BuildSQL, updates the count label and the pager, and
 * restores the page number and sort order kept in Session. The paging and status handlers write
 * their state to Session or to the grid and then call BindData, so each rebind reads the current
 * filters and the stored state.
 */
namespace Gmis.Degree
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using GmisData;
	using Nsoft.Common;

	public class ThesisDefenseResultReview : PageBase
	{

		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;

		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.TextBox NameInput;
		protected System.Web.UI.WebControls.DropDownList drpCode2;
		protected System.Web.UI.WebControls.TextBox txtxhValue;
		protected System.Web.UI.WebControls.DropDownList drpCode1;
		protected SearchYxZy SearchYxZy1;
		protected System.Web.UI.WebControls.RadioButtonList drostatus;
		protected System.Web.UI.WebControls.DropDownList StudentCategoryList;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected SearchNj SearchNj1;
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.drostatus.SelectedIndexChanged += new System.EventHandler(this.drostatus_SelectedIndexChanged);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				// Runs before the first bind so the status value is stored even if the user never
				// changes the radio list.
				this.Session["Status"]=this.drostatus.SelectedValue;
				BindDrop();
				BindData();
				// Status "1" shows column 11 and hides column 10, and any other value does the
				// reverse; drostatus_SelectedIndexChanged repeats this switch on every change.
				if(this.drostatus.SelectedValue=="1")
				{
					dgData.Columns[11].Visible=true;
					dgData.Columns[10].Visible=false;
				}
				else
				{
					dgData.Columns[11].Visible=false;
					dgData.Columns[10].Visible=true;
				}
			}
		}

		private void BindDrop()
		{
			// Only student categories whose xsfl starts with 3 are offered, the same restriction
			// BuildSQL puts on b.xsfl.
			string sql= "select * from DM_XSLB where xsfl like '3%'";

			this.StudentCategoryList.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql).Tables[0].DefaultView;
			this.StudentCategoryList.DataTextField="XSLB";
			this.StudentCategoryList.DataValueField="XSLBM";
			this.StudentCategoryList.DataBind();
			this.SearchYxZy1.BindDrop(true);
			this.SearchNj1.BindDrop(true);
		}

		private void BindData()
		{
			DataTable dtData=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, BuildSQL()).Tables[0];

			// The count is of all matching rows, not just the rows on the current page.
			this.lblNum.Text="(共有"+dtData.Rows.Count.ToString()+"人)";

			pager.PageSize=5;
			pager.RecordCount=dtData.Rows.Count;

			// The session value is a 1-based page number; the pager uses it directly and the
			// DataGrid below uses it minus one, so a stored 3 shows pager page 3 and grid index 2.
			this.pager.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["tdxls_dbtljgshpage"],"1").ToString());
			this.pager.CustomInfoText="记录总数："+"<font color='blue'><b>"+this.pager.RecordCount.ToString()+"</b></font>";
			this.pager.CustomInfoText+=" 总页数："+"<font color='blue'><b>"+this.pager.PageCount.ToString()+"</b></font>";
			this.pager.CustomInfoText+=" 当前页："+"<font color='red'><b>"+this.pager.CurrentPageIndex.ToString()+"</b></font>";
			this.pager.CustomInfoText+=" 每页："+"<font color='blue'><b>"+this.pager.PageSize.ToString()+"</b></font>条记录";

			dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["tdxls_dbtljgshpage"],"1").ToString())-1;
			// An empty sort string leaves the view in query order.
			dtData.DefaultView.Sort=ts.IsNull(this.Session["tdxlsdbtljgshsort"],"").ToString();

			dgData.DataSource=dtData.DefaultView;			
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// If binding fails, for example when the stored page is past the end after the
				// filters shrink the result, the grid falls back to its last page and binds again.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}		

		}

		private static string SqlText(string value)
		{
			// Doubling each single quote keeps a typed value inside its SQL string literal, so
			// O'Neil becomes O''Neil; null becomes empty.
			return value==null?"":value.Replace("'","''");
		}

		/// <summary>
		/// 构造SQL语句
		/// </summary>
		/// <returns></returns>
		public string BuildSQL()
		{   
			string sql="";
			// Style 111 formats the defence date as yyyy/mm/dd, and jl turns dbwyhbh '1' and '0'
			// into two status labels and any other value into an empty string.
			sql="select c.xslb,a.id,a.xh,Convert(varchar,a.dbrq,111)";
			sql+="dbrq,a.lwlb,a.dbjss,a.dbbds,a.dbfjss,a.dbggs,a.cjbjs,";
			sql+="a.tys,a.qqs,a.fds,b.xm,b.nj,d.lwtm,jl=case when dbwyhbh='1'";
			sql+="then '己审核' when dbwyhbh='0' then '未审核' else'' end,isnull(xs.xsmc,'') yx,isnull(zy.mc,'')";
			sql+="zy from xw_lwdbxx a  join xj b on a.xh=b.xh join py_zy zy on zy.zydm=b.zydm join py_xs xs";
			sql+=" on xs.xsbh=b.yxsh join dm_xslb c on b.xslb=c.xslbm join xj_dblwxxb d on a.xh=d.xh where b.status='1'";
			sql+=" and b.xsfl like '3%'";
			// A comparison operator that contains "like" wraps the value in percent signs, so
			// operator "like" with text 2019 adds " and a.xh like '%2019%'"; other operators only
			// quote the value.
			if(this.txtxhValue.Text!="")
				sql+=" and a.xh "+this.drpCode1.SelectedValue+(this.drpCode1.SelectedValue.ToString().IndexOf("like")>=0?" '%":" '")+SqlText(this.txtxhValue.Text)+(this.drpCode1.SelectedValue.ToString().IndexOf("like")>=0?"%'":" '");

			if(this.NameInput.Text!="")
				sql+=" and b.xm "+this.drpCode2.SelectedValue+(this.drpCode2.SelectedValue.ToString().IndexOf("like")>=0?" '%":" '")+SqlText(this.NameInput.Text)+(this.drpCode2.SelectedValue.ToString().IndexOf("like")>=0?"%'":" '");

			if(this.StudentCategoryList.SelectedValue!="")
				sql+=" and b.xslb ='"+SqlText(this.StudentCategoryList.SelectedValue)+"'";
			if(this.SearchYxZy1.yxValue!="")
				sql+=" and b.yxsh='"+SqlText(this.SearchYxZy1.yxValue)+"'";
			if(this.SearchYxZy1.zyValue!="")
				sql+=" and b.zydm='"+SqlText(this.SearchYxZy1.zyValue)+"'";						
			if(this.SearchNj1.njValue!="")
				sql+=" and b.nj ='"+SqlText(this.SearchNj1.njValue)+"'";
			// The review status filter is always added, so the grid never mixes statuses.
			sql+=" and a.dbwyhbh='"+SqlText(this.drostatus.SelectedValue)+"'";
			return sql;
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The DataGrid gives a 0-based index, so one is added to match the 1-based number
			// BindData reads.
			this.Session["tdxls_dbtljgshpage"]=e.NewPageIndex+1;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Negative item indexes mark header and footer rows, which get no hover colour.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
			LinkButton lb=(LinkButton)e.Item.FindControl("LinkButton1");
			if(lb!=null)
				lb.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Choosing the same column twice switches to descending; a third choice compares
			// against "x desc", fails, and goes back to ascending.
			if(ts.IsNull(this.Session["tdxlsdbtljgshsort"],"").ToString()==e.SortExpression)
				this.Session["tdxlsdbtljgshsort"]=e.SortExpression+" desc";
			else
				this.Session["tdxlsdbtljgshsort"]=e.SortExpression;
			BindData();
		}
		
		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void droStatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.Session["Status"]=this.drostatus.SelectedValue;
			BindData();
		}

		private void drostatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(this.drostatus.SelectedValue=="1")
			{
				dgData.Columns[11].Visible=true;
				dgData.Columns[10].Visible=false;
			}
			else
			{
				dgData.Columns[11].Visible=false;
				dgData.Columns[10].Visible=true;
			}
			BindData();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager's new index is stored without adjustment, because BindData treats the
			// stored value as 1-based.
			this.Session["tdxls_dbtljgshpage"]=e.NewPageIndex;
			BindData();
		}
	}
}
