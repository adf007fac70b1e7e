/*
 * Shows a read-only list of the funding rows in xk_xkxx_xkjf whose xkdm equals the id in the query
 * string. The list is bound once on the first request, with the row count shown above the grid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Web.UI.WebControls;
using GmisData;
using Nsoft.Common;

namespace Gmis.DesignatedCourses
{
	public class zdxkjbxx_xkjf_view : PageBase
	{
		#region 页面初始化
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.DataGrid dgData;
		#endregion
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用于初始化页面的用户代码
			if (!Page.IsPostBack)
			{
				BindData();
			}
		}
		private void BindData()
		{	
			DataView tdata =SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0].DefaultView;
			lblNum.Text ="(共:"+tdata.Table.Rows.Count.ToString()+"条记录)";			
			dgData.DataSource=tdata;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.DataBind();	
			}
		}
		public string BuildSQL()//生成SQL语句，根据查询条件
		{
			string tbcond= "select * from xk_xkxx_xkjf where 1=1";
			// Here the query-string id is a discipline id compared with xkdm, not a row id. Its
			// quotes are doubled to keep it inside the literal.
			tbcond=tbcond+" and xkdm='"+Request.QueryString["id"].ToString().Replace("'","''")+"'";
			tbcond+=" order by id";
			return tbcond; 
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
			this.dgData.ItemCreated+=new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.Load += new System.EventHandler(this.Page_Load);		
		}
		#endregion
		

		#region DataGrid Events
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Only data rows (ItemIndex 0 or more) get the hover colours; header and footer items
			// have -1.
			if (e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}
		#endregion

	}
}
