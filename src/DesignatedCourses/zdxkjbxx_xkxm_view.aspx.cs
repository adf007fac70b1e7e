/*
 * Shows, read-only, every project of the discipline whose code arrives as the id query value,
 * using the same column query as the list page. BindData runs once on first load; there is no
 * paging state, editing or deleting here, and rows only gain a hover highlight.
 */
using System;
using System.Data; 
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;  
using GmisData;
using Wuqi.Webdiyer;
namespace Gmis.DesignatedCourses
{
	/// <summary>
	/// 重点学科项目查看
	/// </summary>
	public class zdxkjbxx_xkxm_view : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected AspNetPager pager;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
				BindData();
		}
		private void BindData()
		{
			DataView dv;
			string strSql=BuildSQL();
			// The query value named id is used as the discipline code xkdm, not as a project id,
			// and the page expects it to be present.
			dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql,new SqlParameter("@xkdm",Request.QueryString["id"].ToString())).Tables[0].DefaultView;
			this.lblNum.Text="(共:"+dv.Table.Rows.Count+"条记录)";

			dgData.DataSource = dv;	
		    try{
			  	dgData.DataBind();
			}catch{
				// If binding throws for an out-of-range page, the grid retries at PageCount minus
				// one.
				dgData.CurrentPageIndex =this.dgData.PageCount -1;
				dgData.DataBind();
			}		
 		}

		public string BuildSQL()
		{
			string strSql="select id,xmpzh,xmmc,xmfzr,fzrszdw,qsn,";
			// Only sfjt = '1' shows as 是; every other value, NULL included, shows 否.
			strSql+="qsy,zzn,zzy,xmzjf,case when sfjt='1' then '是' else '否' end sfjt,"; 
			strSql+="jtn,jty,xmdkqk,xmzcy from xk_xkxx_xkxm where 1=1";
			strSql=strSql+" and xkdm=@xkdm";
			strSql+=" order by id";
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);			
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// ItemIndex is -1 for header and footer items, so only data rows get the highlight;
			// mouse-out always resets the row to white.
			if (e.Item.ItemIndex >= 0)
			{
				//栏目表格中的行在鼠标移动时发生颜色变化
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}			
		}
	}
}
