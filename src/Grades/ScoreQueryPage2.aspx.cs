/*
 * Lists students from yytk_bxcj, joined to xj and lookup tables, whose xsfl starts with "2". The
 * list can be narrowed by the college and major in SearchYxZy11 and an inclusive range of student
 * numbers. BuildSQL appends one condition per filled filter, while BuildParams always supplies all
 * four parameters; those the text does not reference go unused. BindData runs the query and
 * reapplies the grid page and sort saved in Session["page"] and Session["zyxwsyydacjsort"], which
 * the grid's paging and sort handlers update before rebinding.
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
using System.Data.SqlClient;

namespace Gmis.Grades
{
	public class ScoreQueryPage2 : PageBase
	{
		protected System.Web.UI.WebControls.TextBox txtStartId;
		protected System.Web.UI.WebControls.TextBox txtexh;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected SearchYxZy1 SearchYxZy11;
	
		#region 页面加载时
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				BindDrop();         //绑定下拉框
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
			SearchYxZy11.BindDrop(true);
			
		}
		
		/// <summary>
		/// 绑定数据方式
		/// </summary>
		private void BindData()
		{
			// BuildSQL and BuildParams read the controls' current values, so the filters come from
			// the last postback.
			DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, BuildSQL(), BuildParams()).Tables[0].DefaultView;

			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"人)";
			// The index is not reset when the filters change, so a shorter result falls back to
			// its last page in the catch below.
			dgData.CurrentPageIndex = Int32.Parse(ts.IsNull(Session["page"],"0").ToString());
			// Holds, for example, "xm" or "xm desc" from dgData_SortCommand; when empty, rows keep
			// the order the query returned.
			dv.Sort = ts.IsNull(Session["zyxwsyydacjsort"],"").ToString();
			dgData.PageSize = Int32.Parse(sPageSize);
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
		{	string sql = "select a.xh as xh,a.xm as xm,c.xsmc as xsmc,d.xwzymc as zymc,e.rxqsf as rxqsf,g.termName as termName,a.cxcj as cxcj ,";
				// The xncj subquery must return at most one row per student for kcbh 'S00021', or
				// SQL Server raises an error for the whole query.
				sql+="a.cs as cs,xncj=(select cj from py_cj where py_cj.xh=a.xh and py_cj.kcbh='S00021') ";
				sql+="from yytk_bxcj as a left join xj as b on a.xh=b.xh left join py_xs as c on c.xsbh=b.yxsh left join ";
				sql+="xk_sbxwzy as d on d.xwzydm=b.zydm  left join dm_rxqsf as e on e.rxqsfm=a.rxfs left join py_tabterm as g ";
				// Because b comes from a left join, this where clause also drops rows with no
				// match in xj.
				sql+="on g.termCode=a.kqbh where b.xsfl like '2%'";
			
			
			// A major is only filtered when a college is also chosen; a major on its own is
			// ignored.
			if (!SearchYxZy11.yxValue.Equals(""))
			{
				sql+=" and b.yxsh=@yxsh";
				
				if (!SearchYxZy11.zyValue.Equals(""))
					sql+=" and b.zydm=@zydm";
			}	
			// Either bound may be given alone, and both are inclusive.
			if (!txtStartId.Text.Equals(""))
				sql+=" and a.xh>=@bxh";
			if (!txtexh.Text.Equals(""))
				sql+=" and a.xh<=@exh";
			
			return sql;
			
			
		}

		/// <summary>
		/// 生成查询参数
		/// </summary>
		private SqlParameter[] BuildParams()
		{
			// The array is built fresh on each call, and names must match the placeholders
			// BuildSQL appends.
			SqlParameter[] sqlParam=new SqlParameter[4];
			sqlParam[0]=new SqlParameter("@yxsh",SearchYxZy11.yxValue);
			sqlParam[1]=new SqlParameter("@zydm",SearchYxZy11.zyValue);
			sqlParam[2]=new SqlParameter("@bxh",txtStartId.Text);
			sqlParam[3]=new SqlParameter("@exh",txtexh.Text);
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
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);

			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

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
			// Clicking the same column twice switches it to descending. A third click compares "xm
			// desc" with "xm", finds no match and goes back to ascending.
			if (ts.IsNull(Session["zyxwsyydacjsort"],"").ToString()==e.SortExpression)
				this.Session["zyxwsyydacjsort"]=e.SortExpression + " desc";
			else
				this.Session["zyxwsyydacjsort"]=e.SortExpression;
			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.Session["page"] = e.NewPageIndex;
			BindData();
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// A client-side redirect to the same path makes a fresh GET, which runs Page_Load's
			// first-load branch; the Session page and sort values are kept.
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			
			// With every filter empty, the query is refused with an alert and the page reloads
			// instead.
			if(SearchYxZy11.yxValue.Equals("") && SearchYxZy11.zyValue.Equals("") && txtStartId.Text.Equals("") & txtexh.Text.Equals(""))
			{
				Response.Write("<script>alert('请输入一样搜索条件')</script>");
				Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");	
			}
			else
				BindData();
		}






	}
}
