/*
 * Searches the students of the logged-in user's college by optional college/major, student number
 * and name, showing credit sums, a pass flag and a detail link for each. BindData runs
 * BuildSQL(false), rewrites the link column, then binds the grid with the page index and sort
 * expression kept in session. The query, paging and sort handlers update those session keys before
 * rebinding. Linkbutton1_Click reruns BuildSQL(true), hands the rows and column definitions to the
 * report module through session, and opens the print page.
 */
namespace Gmis.Grades
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;
	using System.Web.Security;
	using Nsoft.Common;
	using GmisData;
	using LogicLayer;

	public class ScoreQueryPage : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.TextBox xh;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.TextBox xm;
		protected SearchYxZy SearchYxZy1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Only the first request binds here; filtering, paging and sorting rebind in their own
			// handlers.
			if(!Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}

		private void BindDrop()
		{
			this.SearchYxZy1.BindDrop(true);
		}


		private void BindData()
		{
			DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL(false)).Tables[0].DefaultView;
			foreach(DataRow r in dv.Table.Rows)
			{
				// Under SQL Server's default null concatenation, the SQL-built link is null when
				// any joined value is null, so those rows keep no link; the other rows get the
				// encoded link from DetailLink.
				if(r["mx"] != DBNull.Value)
					r["mx"] = DetailLink(r);
			}
			lblNum.Text = "(共:"+dv.Table.Rows.Count.ToString()+"人)";
			// This "page" key is shared with other pages, so a stale index past the end is caught
			// below.
			dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["page"],"0").ToString());
			dv.Sort = ts.IsNull(Session["xlscjcxsort"],"").ToString();
			dgData.PageSize = int.Parse(PageBase.sPageSize);
			dgData.DataSource = dv;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// Falls back to the last page when the stored index exceeds the page count; for
				// example, index 5 with 2 pages binds index 1.
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}
		}

		private static string SqlText(string s)
		{
			return s == null ? "" : s.Replace("'", "''");
		}

		/// <summary>
		/// Each value is URL-encoded with the request's encoding and the whole URL is HTML-encoded,
		/// so names containing &amp;, spaces or quotes arrive intact as query parameters.
		/// </summary>
		private string DetailLink(DataRow r)
		{
			System.Text.Encoding enc = Request.ContentEncoding;
			string url = "xls_cjcx_mx.aspx?xh=" + HttpUtility.UrlEncode(r["xh"].ToString(), enc)
				+ "&xsmc=" + HttpUtility.UrlEncode(r["xsmc"].ToString(), enc)
				+ "&zymc=" + HttpUtility.UrlEncode(r["zymc"].ToString(), enc)
				+ "&xm=" + HttpUtility.UrlEncode(r["xm"].ToString(), enc);
			return "<a href=\"" + HttpUtility.HtmlEncode(url) + "\" target=\"_black\">明细</a>";
		}

		//构造查询语句
		public String BuildSQL(bool print)
		{
			// kcxf sums all of the student's py_cj credits, while kcxf1 sums only rows with xwk
			// '1'. sj yields the pass text when any row has cjsx '1' and cj of at least 60, and
			// null otherwise.
			String sql = "select xj.xh as xh,xj.xm as xm,xj.xb as xb,py_xs.xsmc as xsmc,py_zy.mc as zymc,xj.gghcj as gghcj,";
			sql += "py_zy.zxf as zxf,kcxf=(select sum(py_cj.kcxf) from py_cj where py_cj.xh=xj.xh),";
			sql += "kcxf1=(select sum(py_cj.kcxf) from py_cj where py_cj.xh=xj.xh and xwk='1'),sj=(select top 1 '通过' from py_cj where xh=xj.xh and cjsx='1' and cj>=60 )";
			// Report output passes print=true, which leaves out this link column.
			if(!print)
				sql += ",'<a href=''xls_cjcx_mx.aspx?xh='+xh+'&xsmc='+xsmc+'&zymc='+py_zy.mc+'&xm='+xj.xm+''' target=''_black''>明细</a>'as mx";
			// Every search is limited to status '1' and the session's college. A college chosen in
			// SearchYxZy adds a second yxsh condition, so choosing a different college returns no
			// rows.
			sql += " from xj left join py_xs on xj.yxsh=py_xs.xsbh left join py_zy on xj.zydm=py_zy.zydm where xj.status='1' and xj.yxsh='" + SqlText(Session["Gmis_LoginUserYx"].ToString()) + "' ";
			sql += " and left(xj.xsfl,1)<>1 and left(xj.xsfl,1)<>2";
			if(!this.SearchYxZy1.yxValue.Equals(""))
			{
				if(this.SearchYxZy1.zyValue.Equals(""))
					sql += " and xj.yxsh='" + SqlText(this.SearchYxZy1.yxValue) + "' ";
				else
					sql += " and xj.yxsh='" + SqlText(this.SearchYxZy1.yxValue) + "' and xj.zydm='" + SqlText(this.SearchYxZy1.zyValue) + "' ";
			}
			// Number and name match as substrings; for example, "0312" finds any xh containing it.
			if(!this.xh.Text.Equals(""))
				sql += " and xj.xh like '%" + SqlText(this.xh.Text) + "%' ";
			if(!this.xm.Text.Equals(""))
				sql += " and xj.xm like '%" + SqlText(this.xm.Text) + "%' ";
			return sql;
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
			this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// A new search starts again from the first page.
			Session["page"] = 0;
			BindData();
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Reloads the page with a plain GET, so Page_Load sees no postback and rebinds with
			// empty filters; the session page and sort values remain.
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Storing the index keeps later rebinds from other handlers on this page.
			Session["page"] = e.NewPageIndex;
			BindData();
		}

		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
			#region  创建报表到SQL
			NsoftReport.QueryDefBean ief = new NsoftReport.QueryDefBean();
			System.Collections.ArrayList List = new System.Collections.ArrayList();
			System.Collections.ArrayList newList = new System.Collections.ArrayList();
			DataTable mdt = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL(true)).Tables[0];
			List.Add(mdt);
			// Display widths are assigned by column position, and the loop indexes this array, so
			// at most ten columns can be exported.
			int[] dw = new int[]{10,10,5,15,25,20,10,12,14,5};
			// Skips the last grid column. Every other column must be a BoundColumn whose DataField
			// names a column of the query result, or the cast or the column lookup throws.
			for(int i=0;i<dgData.Columns.Count-1;i++)
			{
				NsoftReport.QueryDataItemBean mib = new NsoftReport.QueryDataItemBean();
				BoundColumn bc = (BoundColumn)dgData.Columns[i];
				mib.setItemID(0);
				mib.setItemName ( bc.DataField.ToString() );
				mib.setLabel ( bc.HeaderText.ToString() );
				System.Type dataType = mdt.Columns[bc.DataField.ToString()].DataType;
				// Numeric CLR types map to report type 2 and all others to 12.
				switch (dataType.ToString())
				{
					case "System.Int16":mib.setDataType ( 2 );break;//整型
					case "System.Int32":mib.setDataType ( 2 );break;//整型
					case "System.Int64":mib.setDataType ( 2 );break;//整型
					case "System.Double":mib.setDataType ( 2 );break;//整型
					case "System.Decimal":mib.setDataType ( 2 );break;//整型
					default:mib.setDataType ( 12 );break;//字符型
				}
				mib.setDisplayWidth ( dw[i] );
				mib.setDisplayMask ( "" );
				if(bc.DataField.Equals ("GPICKLIST"))
					mib.setVisible (false);
				else
					mib.setVisible ( true );
				newList.Add ( mib );
			}
			ief.setDataItems ( newList );
			ief.setResultSets ( List );
			NsoftReport.QueryModule im = new NsoftReport.QueryModule ();
			ief = im.dataToArray (ief);
			ief.setQueryName ("学生成绩查询");
			ief.setQueryType (  1);
			ief.setPrintPara ("1,45,true");
			ief.setHeaderCenterText("");
			ief.setFooterLeftText("");
			ief.setFooterCenterText("共&S页 第&P页 打印日期:&D");
			ief.setFooterRightText("");
			ief.setColNumber ( 0 );
			ief.setPageSize ( 0 );
			ief.setBeginText ( "" );
			ief.setEndText ( "" );
			ief.setReportType ( 0 );
			ief.setGroupItems ( "" );
			ief.setRowItems ( "" );
			ief.setColItems ( "" );
			ief.setTempUrl ( "" );
			ief.setTitle ( "学生成绩查询" );
			// The report is stored under the session key that the print page receives as reportID.
			Session["wjxstjReport"] = ief;
			Page.RegisterStartupScript("1","<script language=javascript>window.open('"+UrlBase+"/NsoftReport/doPrint.aspx?reportID=wjxstjReport')</script>");		
			#endregion
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex >= 0)
			{				
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Sorting the same column again toggles direction: "xh" becomes "xh desc", and a third
			// click compares "xh desc" with "xh", finds them different, and returns to ascending.
			if(ts.IsNull(Session["xlscjcxsort"],"").ToString() == e.SortExpression)
				Session["xlscjcxsort"] = e.SortExpression + " desc";
			else
				Session["xlscjcxsort"] = e.SortExpression;
			BindData();
		}
	}
}
