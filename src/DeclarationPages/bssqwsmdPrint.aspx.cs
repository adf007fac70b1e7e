/*
 * Lists applicants who have rows in xw_bsdswsjlb, filtered by unit and application year, and shows
 * up to three unit names per applicant. The grid stays empty on first load, because BindData runs
 * only on query or year change. The print link stores the current query text in
 * Session["bssqwsmdsql"] and opens bssqwsmdPrint1.aspx, which runs that same text, so both views
 * list the same rows.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using GmisData;
using Nsoft.Common;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Gmis.DeclarationPages
{
	public class bssqwsmdPrint : PageBase
	{ 
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected Gmis.SearchYxZy SearchYxZy1;
		protected System.Web.UI.WebControls.TextBox txtxh;
		protected System.Web.UI.WebControls.Label lblcjv;
		protected System.Web.UI.WebControls.Label lblcj;
		protected Gmis.SearchYx SearchYx1;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.DropDownList drpnd;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected Gmis.SearchNj SearchNj1;
 

		private void Page_Load(object sender, System.EventArgs e)
		{ 
			if(!Page.IsPostBack)
			{
				BindDrop();
			}
		}

		private void BindDrop()
		{
			SearchYx1.BindDrop(true);
			drpnd.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct convert(varchar(4),sqrq,120) sqrq from xk_bsdssqb_jbxx order by sqrq desc");
			drpnd.DataTextField="sqrq";
			drpnd.DataValueField="sqrq";
			drpnd.DataBind();
		}
		private void BindData()
		{   
			DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0].DefaultView;
			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"人)";
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"] ,"0").ToString());
			// Page size comes from sPageSize, and int.Parse throws if that value is not a number.
			dgData.PageSize=int.Parse(sPageSize);
			dgData.DataSource=dv;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}

			//设定y序号
			int j=0;
			// Numbers the shown rows from 1 in column 0, overwriting that cell. Numbering restarts
			// at 1 on every page because Items holds only the current page.
			for(int i=0;i<dgData.Items.Count;i++)
			{
				
				j=i;
				j=j+1;
				dgData.Items[i].Cells[0].Text=j.ToString();
			}

		}
		public string BuildSQL()
		{
			string sSql;
			sSql="select userid,xm,sqxkzymc from xk_bsdssqb_jbxx where userid in(select sqid from xw_bsdswsjlb)";
			
			// Each filter is added only when its value is non-empty, so an empty unit or year
			// lists every match for the other filter.
			if(SearchYx1.yxValue !="") 
				sSql=sSql+" and dw='"+(SearchYx1.yxValue+"").Replace("'","''")+"'";
			if(drpnd.SelectedValue!="") 
				sSql=sSql+" and convert(varchar(4),sqrq,120)='"+drpnd.SelectedValue.Replace("'","''")+"'";
		
			sSql=sSql+" order by dw,sqxkzydm";
			return sSql;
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
			this.drpnd.SelectedIndexChanged+=new EventHandler(drpnd_SelectedIndexChanged);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated +=new DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.ItemDataBound +=new DataGridItemEventHandler(dgData_ItemDataBound);
			this.cmdQuery.ServerClick+=new ImageClickEventHandler(cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
 
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// The SQL is built from the current selections and saved before the popup script is
			// written, because the popup page reads it from Session on its first load.
			Session["bssqwsmdsql"]=BuildSQL();
			Response.Write("<script language=javascript>window.open('bssqwsmdPrint1.aspx');</script>");

		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex >=0 )
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}
 
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
		{

			// Only items whose template holds all three labels run the lookup; the others skip it.
			Label lblwsdw1=(Label)e.Item.FindControl("lblwsdw1");
			Label lblwsdw2=(Label)e.Item.FindControl("lblwsdw2");
			Label lblwsdw3=(Label)e.Item.FindControl("lblwsdw3");
			if(lblwsdw1 !=null && lblwsdw2 !=null && lblwsdw3 !=null)
			{  
				// The text of Cells[1] is used as the sqid. Each bound row costs one query,
				// ordered by dwmc.
				DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select dwmc,dwdm from xk_wsdwjbxx where dwdm in(select wsdwdm from xw_bsdswsjlb where sqid='"+e.Item.Cells[1].Text+"') and dwbz='1' order by dwmc").Tables[0];
				// Names fill the labels in order. With four or more rows no case matches, so no
				// label is set.
				switch(dt.Rows.Count) 
				{
					case 0:
						break;
					case 1:
						lblwsdw1.Text =dt.Rows[0]["dwmc"].ToString() ;
						break;
					case 2:
						lblwsdw1.Text =dt.Rows[0]["dwmc"].ToString();
						lblwsdw2.Text =dt.Rows[1]["dwmc"].ToString();
						break;
					case 3:
						lblwsdw1.Text =dt.Rows[0]["dwmc"].ToString();
						lblwsdw2.Text =dt.Rows[1]["dwmc"].ToString();
						lblwsdw3.Text =dt.Rows[2]["dwmc"].ToString();
						break;
				}
			}
		}

		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}
	}
}
