/*
 * Lists xj rows whose xsfl starts with '2' and whose status is '1', paged only by the DataGrid
 * itself. On first load BindDrop binds the field lists of the four SeachSel filters and the
 * college/major picker, and BindData runs BuildSQL. The page index is kept in Session under
 * zyxwscdsearchpage and the sort under zyxwscdsearchsort. Filter values are not saved in cookies
 * here.
 */
namespace Gmis.StudentRecords
{
	#region	引用
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using GmisData;
	using Nsoft.Common;
	#endregion 

	public class StudentSearchPage : PageBase
	{
	
		#region	Controls定义区
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected SeachSel SeachSel1;
		protected SeachSel SeachSel2;
		protected SeachSel SeachSel3;
		protected SeachSel SeachSel4;
		protected SearchYxZy1 SearchYxZy1;
		#endregion
		#region  页面生命周期事件处理

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}

		#endregion
		#region  操作方法
		/// <summary>
		/// Table names are set before BindField so that each filter lists fields of xj. No saved
		/// values are restored.
		/// </summary>
		private void BindDrop()		//绑定查询下拉框
		{
			SeachSel1.TableName="xj";
			SeachSel2.TableName="xj";
			SeachSel3.TableName="xj";
			SeachSel4.TableName="xj";

			SeachSel3.BindField(false);
			SeachSel4.BindField(false);
			SeachSel1.BindField(false);
			SeachSel2.BindField(false);
			//学院专业下拉列表绑定
			this.SearchYxZy1.BindDrop(false);

		}
		/// <summary>
		/// The stored page here is 0-based, with "0" as the default, and goes straight to the grid.
		/// If it is past the end, DataBind throws and the catch rebinds on the last page, so a
		/// query that returns fewer rows still shows a page.
		/// </summary>
		private void BindData( )
		{
			String sqlstr = BuildSQL();
			DataSet DS = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL());
			DataView DV= DS.Tables[0].DefaultView;
			lblNum.Text = "(共:"+DV.Table.Rows.Count.ToString()+"人)";
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["zyxwscdsearchpage"],"0").ToString());
			DV.Sort=ts.IsNull(Session["zyxwscdsearchsort"],"").ToString();
			dgData.PageSize=int.Parse(sPageSize);
			dgData.DataSource = DV;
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
		/// <summary>
		/// Builds the same columns as the list page. The fixed differences are status '1' and the
		/// popup's window features.
		/// </summary>
		public string BuildSQL()
		{
			string strSql = " select xh,xb,'<a href=student_info1.aspx?studentid='+xh+'&Action=view target=_blank>'+replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm,";
			strSql = strSql + " rxrq=convert(varchar,rxrq,111),csrq=convert(varchar,csrq,111),xslb,xslbmc=(select xslb from dm_xslb where xslbm=xj.xslb),sfzh,jg,dsbh,dsxm=(select '<a href=# onclick=javascript:window.open(''"+PageBase.UrlBase+"/xkjsb/ssdsjbxx/ssdsjbxx.aspx?id='+dsbh+'&Action=view'','''',''toolbar=yes,scrollbar=yes;status=yes,resizable=yes'') >'+replace(replace(replace(dsxm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' from xk_dsxx where dsbh=xj.dsbh), ";
			strSql += " yxmc=(select xsmc from py_xs where py_xs.xsbh=xj.yxsh),zymc=(select zymc from v_zy where id =left(xj.xsfl,1)+xj.zydm) ";
			strSql +=" from xj";
			strSql +=" where left(xsfl,1)='2' and status='1'" ;

			// strValue gathers the college and major filters, with quotes doubled, before the four
			// QuerySql fragments are appended in the order 3, 4, 1, 2.
			string strValue="";
			if(this.SearchYxZy1.yxValue!="")
				strValue=strValue+" and xj.yxsh='"+(this.SearchYxZy1.yxValue+"").Replace("'","''")+"'";
			if(this.SearchYxZy1.zyValue!="")
				strValue=strValue+" and xj.zydm='"+(this.SearchYxZy1.zyValue+"").Replace("'","''")+"'";
			
			strSql+=strValue+SeachSel3.QuerySql+SeachSel4.QuerySql+SeachSel1.QuerySql+SeachSel2.QuerySql;
		
			return strSql;
		}
		#endregion
		#region 自动声称代码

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
        
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["zyxwscdsearchpage"] = e.NewPageIndex;
			BindData();
		}
		
		/// <summary>
		/// Only data rows, with ItemIndex 0 or more, get the hover colours.
		/// </summary>
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}
		/// <summary>
		/// A second click on a column stores "&lt;column&gt; desc", and a third click goes back to
		/// ascending.
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			if (ts.IsNull(Session["zyxwscdsearchsort"],"").ToString() == e.SortExpression)		//已在排序列上排过序
				Session["zyxwscdsearchsort"] = e.SortExpression+" desc";
			else
				Session["zyxwscdsearchsort"] = e.SortExpression;

			BindData();
		}

		/// <summary>
		/// Only the sort is cleared and the page index is kept. If the new result is shorter,
		/// BindData's catch moves to the last page.
		/// </summary>
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Session["zyxwscdsearchsort"] = null;
			BindData();
		}
	
	}
}
