/*
 * Lists rows from a query that joins several tables, shown in a paged, sortable grid with a total
 * count label. Rows are filtered by the two values from SearchYxZy1 and by an inclusive range of
 * xh values typed into two text boxes. The page index and sort expression are kept in Session, so
 * every rebind through BindData reapplies them. The paging and sort handlers update Session first
 * and then rebind.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using LogicLayer;
using GmisData;

namespace Gmis.Grades
{
	public class ArchiveScoreQuery : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.TextBox StartIdBox;
		protected System.Web.UI.WebControls.TextBox txtexh;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected SearchYxZy SearchYxZy1;
	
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
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{

			if(!Page.IsPostBack)
			{
				// The dropdowns are bound before the data, because BuildSQL reads the selector
				// values while BindData runs.
				BindDrop();
				BindData();
			}
		}
		
		/// <summary>
		/// 绑定数据列表
		/// </summary>
		private void BindData()
		{
			DataSet ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL());
			DataView dv=ds.Tables[0].DefaultView;
			// The count covers every row the query returns, not just the rows on the current page.
			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"人)";

			// Session["page"] defaults to 0. A stored index can point past the last page once a
			// narrower filter shrinks the result; the catch below handles that case.
			dgData.CurrentPageIndex=Int32.Parse(ts.IsNull(Session["page"],"0").ToString());
			// An empty sort string leaves rows in the order the query returned them.
			dv.Sort=ts.IsNull(Session["xlsyydacjsort"],"").ToString();
			dgData.PageSize=Int32.Parse(PageBase.sPageSize);
			
			dgData.DataSource=dv;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// If the bind throws, it retries on the last page. With a PageCount of 3, the
				// index becomes 2.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}

		/// <summary>
		///绑定下拉框
		/// </summary>
		private void BindDrop()
		{
			SearchYxZy1.BindDrop(true);
		}

		/// <summary>
		/// 鼠标经过时高亮显示行
		/// </summary>
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have a negative ItemIndex, so only data rows get the
			// hover colour handlers.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		/// <summary>
		/// 翻页事件
		/// </summary>
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The new index is stored before rebinding, because BindData reads the page index from
			// Session.
			Session["page"]=e.NewPageIndex;
			BindData();
		}

		/// <summary>
		/// 排序
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice gives "xh" and then "xh desc". A third click compares
			// "xh desc" with "xh", finds them different, and goes back to ascending.
			if( ts.IsNull(Session["xlsyydacjsort"],"").ToString()==e.SortExpression)
				Session["xlsyydacjsort"]=e.SortExpression+" desc";
			else
				Session["xlsyydacjsort"]=e.SortExpression;
			BindData();
		}

		/// <summary>
		/// 查询
		/// </summary>
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// If all four inputs are empty, an alert is shown and the page's own path is reloaded
			// by client script; otherwise the grid is rebound with the filters.
			if(SearchYxZy1.yxValue.Equals("") && SearchYxZy1.zyValue.Equals("") && this.StartIdBox.Text.Equals("") && this.txtexh.Text.Equals(""))
			{
				Response.Write("<script>alert('请输入一样搜索条件')</script>");
				Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
			}
			else
				BindData();	
		}

		public string BuildSQL()
		{
			string strReturn ="select a.xh as xh,a.xm as xm,c.xsmc as xsmc,d.mc as zymc,e.rxqsf as rxqsf,g.termName as termName,";
				// xncj is a per-row subquery that reads cj from py_cj for the same xh and a fixed
				// kcbh.
				strReturn +="a.cxcj as cxcj ,a.cs as cs,xncj=(select cj from py_cj where py_cj.xh=a.xh and py_cj.kcbh='S00021') ";
				strReturn +="from yytk_bxcj as a left join xj as b on a.xh=b.xh left join py_xs as c on c.xsbh=b.yxsh left join ";
				strReturn +="py_zy as d on d.zydm=b.zydm  left join dm_rxqsf as e on e.rxqsfm=a.rxfs left join py_tabterm as g ";
				// "1=1" lets every optional filter below start with " and".
				strReturn +="on g.termCode=a.kqbh where 1=1";
			if(!SearchYxZy1.yxValue.Equals(""))
			{
				strReturn=strReturn+" and b.yxsh='"+SearchYxZy1.yxValue.Replace("'","''")+"'";
				// The zy filter is nested, so it applies only when a yx value is also chosen.
				if(!SearchYxZy1.zyValue.Equals(""))
					strReturn=strReturn+" and b.zydm='"+SearchYxZy1.zyValue.Replace("'","''")+"'";
			}
			// Both range bounds are inclusive and compared as strings; a start of 2010 and an end
			// of 2012 add a.xh>='2010' and a.xh<='2012'.
			if(!this.StartIdBox.Text.Equals(""))
				strReturn=strReturn+" and a.xh>='"+StartIdBox.Text.Replace("'","''")+"'";
			if(!this.txtexh.Text.Equals(""))
				strReturn=strReturn+" and a.xh<='"+txtexh.Text.Replace("'","''")+"'";
			return strReturn;
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Reloads the page's own path; the page and sort values in Session survive the reload.
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		}
	}
}
