/*
 * Lists records from xk_bsdssqb_jbxx for one year chosen in a drop-down, limited to rows with
 * status '1' and pzzt not '1'. After a browser confirmation, the user can set a row's status to
 * '0', which drops it from the list. BindDrop fills the year list once. BindData reruns BuildSQL
 * on each change of year, page or sort, and on each query click or update. Page and sort choices
 * live in Session and are read back on every bind.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls; 
using System.Data.SqlClient;
using Nsoft.Common;
using GmisData;

namespace Gmis.DeclarationPages
{
	/// <summary>
	/// 申报人员初审
	/// </summary>
	public class ReturnedRecordsPage : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;		

		protected System.Web.UI.WebControls.DataGrid dgData;
		
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;

		protected System.Web.UI.WebControls.DropDownList drpnd;

		protected System.Web.UI.WebControls.Label lblNum;

		#region 页面加载 事件
		private void Page_Load(object sender, System.EventArgs e)
		{ 
			if (!this.Page.IsPostBack)
			{				
				BindDrop() ;
				BindData(); 
			}
		}		
		#endregion 
	  
		private void BindDrop()
		{
			// Style 120 formats dates as yyyy-mm-dd, so the first four characters give the year;
			// newest years come first, making the latest year the initial selection.
			drpnd.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text ,"select distinct convert(varchar(4),sqrq,120) nd from xk_bsdssqb_jbxx order by nd desc").Tables[0].DefaultView;
			drpnd.DataTextField="nd";
			drpnd.DataValueField="nd";
			drpnd.DataBind();
		}

		#region BindData
		private void BindData()			
		{ 		
			DataView dv =  SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,BuildSQL()).Tables[0].DefaultView;
			// The count covers all matching rows, not just the visible page.
			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"人)";
			
			// If the stored page no longer exists (say page index 4 when the chosen year has only
			// 2 pages), DataBind throws and the catch rebinds on the last page, index 1.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString()) ;
			// A non-empty sort overrides the ORDER BY built in BuildSQL.
			dv.Sort = ts.IsNull(Session["bsdssqbxwhscsort"],"").ToString();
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
		#endregion

		#region BuildSQL
		public string BuildSQL()
		{			
			string sql="SELECT a.fwhbjty,a.fwhbjbty,a.fwhbjqq,a.fwhbjrs,a.userid,a.xm,xsmc=(select xsmc from py_xs where xsbh=a.dw) ,convert(varchar(10),sqrq,120) sqrq,a.sqxkzymc,";
				   sql+="case a.xbm when '1' then '男' else '女' end xb,xw=(select xw from dm_zgxw where xwm=a.zgxw)";
			sql+="from xk_bsdssqb_jbxx a ";
			// Single quotes in the selected year are doubled before it is placed in the SQL text.
			sql+=" where isnull(a.pzzt,'0')<>'1' and convert(varchar(4),sqrq,120)='"+drpnd.SelectedValue.Replace("'","''")+"' and status='1' order by a.dw,a.sqxkzydm";
return sql;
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
			this.drpnd.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
			this.dgData.ItemCreated += new DataGridItemEventHandler(dgData_ItemCreated);
			this.dgData.SortCommand += new DataGridSortCommandEventHandler(dgData_SortCommand);
			this.dgData.PageIndexChanged += new DataGridPageChangedEventHandler(dgData_PageIndexChanged);
			this.dgData.UpdateCommand += new DataGridCommandEventHandler(dgData_UpdateCommand);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			this.Session["page"]  = e.NewPageIndex;
			this.BindData();
		}

	
		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colours.
			if (e.Item.ItemIndex >= 0 )
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}	

			LinkButton lbDel=(LinkButton)e.Item.FindControl("LinkButton1");
			if (lbDel != null )
			{
				lbDel.Attributes.Add("onclick","return confirm('确定打回记录吗?')");
			}
		}

		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			
			// Clicking the same column twice switches to descending; a third click compares "x
			// desc" with "x", finds no match and returns to ascending.
			if(ts.IsNull(Session["bsdssqbxwhscsort"],"").ToString()==e.SortExpression)
			{
				this.Session["bsdssqbxwhscsort"]=e.SortExpression + " desc";
			}
			else
			{
				this.Session["bsdssqbxwhscsort"]=e.SortExpression;
			}
			this.BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.BindData();
		}

		
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e) 
		{
			// The row's DataKeys value selects the record. Status '0' no longer matches the
			// status='1' filter, so the rebind removes the row. Any database error is swallowed
			// and the grid is left unchanged.
			String userid =dgData.DataKeys [e.Item.ItemIndex].ToString();
			try
			{
				SqlData.ExecuteNonQuery (DbConfig.GetSetting(),CommandType.Text,"update xk_bsdssqb_jbxx set status='0' where userid='"+userid.Replace("'","''")+"'");
				this.BindData();
			}
			catch
			{}		
		}

		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.BindData();
		}

	}
}
