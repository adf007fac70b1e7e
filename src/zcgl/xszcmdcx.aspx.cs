/*
 * Lists active xj records (status '1') with their xsmc and mc names and ten columns zcxq1 to
 * zcxq10, each showing a mark taken from xj_xszcxx for that student. The list can be filtered by
 * the SearchYx control, drpnj, drpxslb and an xh range. The current page and sort expression live
 * in Session under xszcmdcxpage and xszcmdcxsort, so each handler stores its change there and then
 * calls BindData, which rebuilds the query and rebinds both pager and grid. BindDrop has to run
 * before the first BindData, because BuildSQL reads the drop-down selections.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Belbedor.Common;
using GmisData;
using Wuqi.Webdiyer;
namespace Gmis.zcgl {
    /// <summary>
    /// xszcmdcx 的摘要说明。
    /// </summary>
    public class xszcmdcx : PageBase 
	{
		protected System.Web.UI.WebControls.DropDownList drpxslb;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.TextBox txtjsxh;
		protected System.Web.UI.WebControls.TextBox txtksxh;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected AspNetPager pager;
		protected System.Web.UI.WebControls.DropDownList drpnj;
		protected SearchYx SearchYx1;
		#region 页面加载

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}

		private void BindDrop()
		{
			SearchYx1.BindDrop(true);
			DataTable dt;
			// Fills drpnj with every non-empty nj, newest first, so the first year is selected on
			// first load.
			dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct nj from xj where isnull(nj,'')<>'' order by nj desc").Tables[0];
			drpnj.DataSource =dt;
			drpnj.DataTextField="nj";
			drpnj.DataValueField="nj";
			drpnj.DataBind();
		}

		#endregion
		
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN：该调用是 ASP.NET Web 窗体设计器所必需的。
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
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new PageChangedEventHandler(this.pager_PageChanged);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion


		#region 绑定数据

		private void BindData()
		{
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0].DefaultView;
			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"人)";
			// The pager's page count in the info text is derived from this fixed size; for
			// example, 30 records give 3 pages.
			pager.PageSize=14;
			pager.RecordCount=dv.Count;
			// The pager index is 1-based and defaults to "1" when Session holds nothing.
			pager.CurrentPageIndex=Int32.Parse(ts.IsNull(Session["xszcmdcxpage"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString() +"</b></font>";		
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString() +"</b></font>";		
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString() +"</b></font>";		
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString() +"</b></font>条记录";		
			// The DataGrid index is 0-based, so the stored 1-based page is reduced by one; a
			// stored 3 becomes grid page 2.
			dgData.CurrentPageIndex=Int32.Parse(ts.IsNull(Session["xszcmdcxpage"],"1").ToString())-1;
			// An empty sort leaves the SQL order by a.xh in effect.
			dv.Sort=ts.IsNull(Session["xszcmdcxsort"],"").ToString();
			dgData.PageSize=Int32.Parse(PageBase.sPageSize);
			dgData.DataSource=dv;
			// If the stored page is past the last page, for example after a narrower filter,
			// DataBind throws and the grid falls back to its last page.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount -1;
				dgData.DataBind();
			}
		}

		public string BuildSQL()
		{
			string sql;
			
			// Builds xm as an HTML link that opens student_zcinfo.aspx for that xh, with &, < and
			// > in xm turned into entities; doubled quotes in the C# text become single quotes in
			// the SQL.
			sql="select  a.xh,'<a href=# onclick=javascript:window.open(''"+UrlBase+"/StudentRecords/student_zcinfo.aspx?xh='+a.xh+'&Action=view'','''',''toolbar=yes,scrollbar=yes;status=yes,resizable=yes'')>'+replace(replace(replace(a.xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm,";
			// Each zcxqN subquery gives ★ when that student's xj_xszcxx row for zcxq N has zclx
			// '1', ● for any other zclx, and NULL when no such row exists.
			sql +="b.xsmc,c.mc,zcxq1=(select top 1 case when zcxq='1' then case when zclx='1' then  '★' else '●' end  end  from xj_xszcxx where xh=a.xh and zcxq='1'),zcxq2=(select top 1 case when zcxq='2' then case when zclx='1' then  '★' else '●' end  end from xj_xszcxx where xh=a.xh and zcxq='2'),";
			sql +="zcxq3=(select top 1 case when zcxq='3' then case when zclx='1' then  '★' else '●' end  end from xj_xszcxx where xh=a.xh and zcxq='3'),zcxq4=(select top 1 case when zcxq='4' then case when zclx='1' then  '★' else '●' end  end from xj_xszcxx where xh=a.xh and zcxq='4'),";
			sql +="zcxq5=(select top 1 case when zcxq='5' then case when zclx='1' then  '★' else '●' end  end from xj_xszcxx where xh=a.xh and zcxq='5'),zcxq6=(select top 1 case when zcxq='6' then case when zclx='1' then  '★' else '●' end  end from xj_xszcxx where xh=a.xh and zcxq='6'), ";
			sql +="zcxq7=(select top 1 case when zcxq='7' then case when zclx='1' then  '★' else '●' end  end from xj_xszcxx where xh=a.xh and zcxq='7'),zcxq8=(select top 1 case when zcxq='8' then case when zclx='1' then  '★' else '●' end  end from xj_xszcxx where xh=a.xh and zcxq='8'), ";
			sql +="zcxq9=(select top 1 case when zcxq='9' then case when zclx='1' then  '★' else '●' end  end from xj_xszcxx where xh=a.xh and zcxq='9'),zcxq10=(select top 1 case when zcxq='10' then case when zclx='1' then  '★' else '●' end  end from xj_xszcxx where xh=a.xh and zcxq='10') ";

			sql += " from xj a left join py_xs b on a.yxsh=b.xsbh";
	        sql +=" left join py_zy c on a.zydm=c.zydm  where 1=1 and  a.status='1'";		

			if(SearchYx1.yxValue!="")
				sql+=" and a.yxsh='"+SearchYx1.yxValue+"'";

			if(drpnj.SelectedValue!="")
				sql+=" and a.nj='"+drpnj.SelectedValue+"'";

			if(drpxslb.SelectedValue!="")
				sql+=" and left(a.xsfl,1)+'0' ='"+drpxslb.SelectedValue+"'";

			// When only one bound is filled, that value is used as an exact xh match.
			if(txtksxh.Text.Trim()!="" && txtjsxh.Text.Trim()=="")
				sql+=" and a.xh='"+txtksxh.Text.Trim().Replace("'","''")+"'";
			
			if(txtksxh.Text.Trim()=="" && txtjsxh.Text.Trim()!="")
				sql+=" and a.xh='"+txtjsxh.Text.Trim().Replace("'","''")+"'";
			
			if(txtksxh.Text.Trim()!="" && txtjsxh.Text.Trim()!="")
			{
				long ksxh,jsxh;
				// The order check only runs when both bounds parse as long; for 2005 and 2001 the
				// message is shown and the text built so far is returned without the range or the
				// order by clause.
				if(long.TryParse(txtksxh.Text.Trim(),out ksxh) && long.TryParse(txtjsxh.Text.Trim(),out jsxh) && ksxh>jsxh)
				{
					PageCtrl.ShowMessage(this,"开始学号大于结束学号,请查实!");
					return sql;
				}
				// The range is compared as strings on xh, so non-numeric bounds are also accepted.
				sql+=" and a.xh>='"+txtksxh.Text.Trim().Replace("'","''")+"' and a.xh<='"+txtjsxh.Text.Trim().Replace("'","''")+"'";
			}

			sql+=" order by a.xh";
			return sql;
		}
		#endregion


		#region 页面事件
        
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            BindData();
		}
  
		/// <summary>
		/// 页面直接转换
		/// </summary>
		/// <param name="src"></param>
		/// <param name="e"></param>

		private void pager_PageChanged(Object src,PageChangedEventArgs e)
		{
			// The pager's NewPageIndex is already 1-based and is stored as it is.
			this.Session["xszcmdcxpage"]=e.NewPageIndex;
			BindData();
		}
		
		/// <summary>
		/// 页面控制
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>

        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
			// The grid's index is 0-based, so one is added to keep the stored value 1-based.
			this.Session["xszcmdcxpage"]=e.NewPageIndex+1;
			BindData();
        }

		/// <summary>
		/// 排序
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
            // Clicking the same column again stores "expr desc"; a third click no longer equals
            // expr, so the sort goes back to ascending.
            if(ts.IsNull(Session["xszcmdcxsort"],"").ToString()==e.SortExpression)
				Session["xszcmdcxsort"]=e.SortExpression +" desc";
			else
				Session["xszcmdcxsort"]=e.SortExpression;
			BindData();
		}
		

		#endregion

    }
}
