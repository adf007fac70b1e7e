/*
 * Ranks scores in one course for one term. ddlDepartment lists departments whose xsbh starts with
 * the user's Gmis_LoginUserYx value, drokc lists that department's courses, and searchterm1
 * supplies the term. BindData checks the score-line and top-percent boxes, then BuildSQL counts
 * students at or above the line and turns the percent into a TOP n over a query sorted by score.
 * The one-based page shared by AspNetPager and the grid is kept in Session["zyxws_xskccjpmpage"],
 * and the sort is kept in Session["zyxws_xskccjpmsort"].
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using LogicLayer;
using Nsoft.Common;
using Wuqi.Webdiyer;
using System.Data.SqlClient;

namespace Gmis.Grades
{
	public class StudentCourseScorePage : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.DropDownList ddlDepartment;
		protected System.Web.UI.WebControls.DropDownList drokc;
		protected System.Web.UI.WebControls.TextBox txtTopPercent;
	
		protected System.Web.UI.WebControls.TextBox txtScoreLine;
		protected AspNetPager pager;
		protected searchterm searchterm1;
	
		#region 页面加载时
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				BindDrop();         //绑定院系下拉框
				BindDropKc();       //绑定课程下拉框
				BindData();
			}
		}

		#endregion

		#region 相关过程
		
		/// <summary>
		/// 绑定下拉框方式
		/// </summary>
		private void BindDrop()
		{
			searchterm1.BindDrop(false);						//绑定学年学期
			SqlParameter[] sqlParam=new SqlParameter[1];
			// ToString throws NullReferenceException if the session has no Gmis_LoginUserYx value.
			// The "%" makes this a prefix match on xsbh.
			sqlParam[0]=new SqlParameter("@yx",Session["Gmis_LoginUserYx"].ToString() + "%");
			ddlDepartment.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs where xsbh like @yx order by xsbh",sqlParam).Tables[0].DefaultView;
			ddlDepartment.DataTextField="xsmc";
			ddlDepartment.DataValueField="xsbh";
			ddlDepartment.DataBind();
		}
		/// <summary>
		/// 绑定课程下拉框
		/// </summary>
		private void BindDropKc()
		{
			SqlParameter[] sqlParam=new SqlParameter[1];
			// On first load this is the first department in the list; after that it is whichever
			// department is selected when ddlDepartment changes.
			sqlParam[0]=new SqlParameter("@yx",ddlDepartment.SelectedValue);
			drokc.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select kcbh,kcbh+' '+kcmc kcmc from py_kkbj where yx=@yx  order by kcbh",sqlParam).Tables[0].DefaultView;
			drokc.DataTextField="kcmc";
			drokc.DataValueField="kcbh";
			drokc.DataBind();
		}
		/// <summary>
		/// 绑定数据方式
		/// </summary>
		private void BindData()
		{
			// Page changes, sorting and 刷新 rebind with the boxes as they are: blanks get 查询's
			// defaults here, and text that is no number is reported before BuildSQL parses it.
			if (txtScoreLine.Text.Trim()=="")
				txtScoreLine.Text="0";
			if (txtTopPercent.Text.Trim()=="")
				txtTopPercent.Text="100";
			decimal line,percent;
			if (!decimal.TryParse(txtScoreLine.Text,out line) || !decimal.TryParse(txtTopPercent.Text,out percent))
			{
				PageCtrl.ShowMessage(this,"请输入正确数值!");
				return;
			}
			DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, BuildSQL(), BuildParams()).Tables[0].DefaultView;

			// Counts the rows BuildSQL returned, which is at most n.
			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"人)";

			// For example, 30 rows at 14 per page give a PageCount of 3. The Session default is
			// "1" because the pager counts pages from one.
			pager.PageSize = 14;
			pager.RecordCount = dv.Count;
			pager.CurrentPageIndex = Int32.Parse(ts.IsNull(Session["zyxws_xskccjpmpage"],"1").ToString());
			
			#region 设置AspNetPager控件显示记录

			pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
			pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
			pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
			pager.CustomInfoText += " 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录";
			
			#endregion

			// The DataGrid counts pages from zero, so Session page 1 becomes index 0.
			dgData.CurrentPageIndex = Int32.Parse(ts.IsNull(Session["zyxws_xskccjpmpage"],"1").ToString()) - 1;
			dv.Sort = ts.IsNull(Session["zyxws_xskccjpmsort"],"").ToString();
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

		/// <summary>
		/// 生成查询语句
		/// </summary>
		public string BuildSQL()
		{	
			string sql="";
			// When called from BindData, a blank box has already become "100", so this branch
			// always runs there.
			if (txtTopPercent.Text.Trim() !="")
			{
				// Both texts are parsed; BindData fills blanks with 0 and 100 and stops on a
				// non-numeric entry first.
				decimal cj=decimal.Parse(txtScoreLine.Text);
				decimal rs,bs,n;
				// rs counts the rows the main query lists before TOP: professional students (xsfl
				// 2x) for the term and course at or above the line, with the same parameters.
				rs=decimal.Parse(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text, "select count(*) num from py_cj a left join xj b on a.xh=b.xh where b.xsfl like '2%' and a.termcode=@termcode and a.kcbh=@kcbh and a.cj>=@cj", BuildParams()).ToString());
				// For example, rs = 57 and a percent of 30 give bs = 17.1, so n = 17.
				// decimal.Round rounds midpoints to even, so 25 rows at 10% give 2.5, which rounds
				// to 2.
				bs=rs*(decimal.Parse(txtTopPercent.Text)/100);
				n=decimal.Round(bs,0);
				// n has no decimals here, so the text reads, for example, "top 17". A result of 0
				// returns no rows.
				sql= "select top "+n.ToString()+" a.xh,b.xm,c.xsmc,d.zymc,case a.xwk when '0' then '否' when '1' then '是' end xwk,";
				sql+="convert(numeric,a.cj) khcj from py_cj a left join xj b on a.xh=b.xh left join py_xs c on b.yxsh=c.xsbh";
				sql+=" left join v_zy d on left(b.xsfl,1)+b.zydm=d.id left join py_kc e on a.kcbh=e.kcbh where b.xsfl like '2%'";
				sql+=" and a.termcode=@termcode";
				sql+=" and a.kcbh=@kcbh";
				// BindData sets a blank score line to "0" before a query runs, so this condition
				// always holds.
				if (txtScoreLine.Text.Trim() !="")
					sql+=" and a.cj>=@cj";
			}
			
			

			// TOP keeps the highest n scores because of this order; dv.Sort in BindData only
			// reorders those n rows.
			return sql + " order by khcj desc";
			
			
		}

		/// <summary>
		/// 生成查询参数
		/// </summary>
		private SqlParameter[] BuildParams()
		{
			// A new array is built for each call because BuildSQL's count and BindData's main
			// query each take a set, and one SqlParameter cannot sit in two commands' collections
			// at once.
			SqlParameter[] sqlParam=new SqlParameter[3];
			sqlParam[0]=new SqlParameter("@termcode",searchterm1.termValue+"");
			sqlParam[1]=new SqlParameter("@kcbh",drokc.SelectedValue);
			sqlParam[2]=new SqlParameter("@cj",txtScoreLine.Text);
			return sqlParam;
		}
		#endregion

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
			this.ddlDepartment.SelectedIndexChanged += new System.EventHandler(this.droyx_SelectedIndexChanged);

			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.pager.PageChanged += new PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Rebinds with the boxes and lists as they are now, keeping the saved page and sort.
			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid's zero-based index is stored one-based to match the pager's numbering.
			this.Session["zyxws_xskccjpmpage"] = e.NewPageIndex + 1;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Works the same way as the sort toggle in ScoreQueryPage2: same column flips to "
			// desc", and anything else resets to ascending.
			if (ts.IsNull(Session["zyxws_xskccjpmsort"],"").ToString()==e.SortExpression)
				this.Session["zyxws_xskccjpmsort"]=e.SortExpression + " desc";
			else
				this.Session["zyxws_xskccjpmsort"]=e.SortExpression;
			BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (txtScoreLine.Text.Trim()=="")
				txtScoreLine.Text="0";
			if (txtTopPercent.Text.Trim()=="")
				txtTopPercent.Text="100";
			// The saved page is not reset, so a shorter result lands on its last page through
			// BindData's catch.
			BindData();	
		}

		/// <summary>
		/// Only the course list is rebound; the grid keeps its rows until the next query.
		/// </summary>
		private void droyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//绑定课程号
			BindDropKc();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager's NewPageIndex is already one-based and is stored as is.
			this.Session["zyxws_xskccjpmpage"] = e.NewPageIndex;
			BindData();
		}
	}
}
