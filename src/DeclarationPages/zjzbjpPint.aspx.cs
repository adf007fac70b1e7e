/*
 * Lists applicants for the chosen year whose status is 1 or 2 and whose pzzt is not '1', with an
 * editable agree count taken from fwhbjty on each row. The year dropdown is bound before BindData
 * because BuildSQL reads its selection. Page and sort state live in Session: "page" is shared with
 * bsdssqbzjzsh, and sort uses "dshzbjpsort". The print link saves BuildSQL's text in
 * Session["bdzjbjpPrint"] and opens zjbjpPint1.aspx, which runs it and removes it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using GmisData;
using Nsoft.Common;

 

namespace Gmis.DeclarationPages
{
	public class zjbjpPint : PageBase
	{
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.DropDownList drpnd;
		protected System.Web.UI.WebControls.DataGrid dgData;
	 

		private void Page_Load(object sender, System.EventArgs e)
		{ 
			if(!Page.IsPostBack)
			{  
				BindDrop();
				this.BindData();

			}
		}
		private void BindDrop()
		{
			drpnd.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct convert(varchar(4),sqrq,120) nd from xk_bsdssqb_jbxx order by nd desc").Tables[0].DefaultView;
			drpnd.DataTextField="nd";
			drpnd.DataValueField="nd";
			drpnd.DataBind();
		}

		private void BindData()
		{   
			DataView dv =SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0].DefaultView;
			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"人)";
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"] ,"0").ToString());
			// The Session sort affects only this grid; the SQL handed to the print page keeps its
			// order by dw, sqxkzydm.
			dv.Sort =ts.IsNull(Session["dshzbjpsort"] ,"").ToString();
			dgData.DataSource=dv;
			
			// Falls back to the last page when the saved index is past the end, e.g. after
			// switching to a year with fewer rows.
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
		public string BuildSQL()
		{
			string sSql;
		
			sSql="SELECT a.fwhbjty,a.fwhbjbty,a.fwhbjqq,a.userid,a.xm,a.sqxkzymc";
			sSql=sSql+" from xk_bsdssqb_jbxx a";
			// isnull makes a NULL pzzt count as '0', so those rows are included. The year filter
			// is always applied.
			sSql=sSql+" where isnull(a.pzzt,'0')<>'1' and status in('1','2') and convert(varchar(4),sqrq,120)='"+drpnd.SelectedValue.Replace("'","''")+"'"; 

			sSql=sSql+" order by a.dw,a.sqxkzydm";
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
			this.drpnd.SelectedIndexChanged += new EventHandler(drpdslb_SelectedIndexChanged);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{ 
			Session["page"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex >=0 )
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			if(Session["dshzbjpsort"] ==null)
			{
				Session["dshzbjpsort"]="";
			}
			// Uses the same toggle as bsdssqbzjzsh: a second click on a column sorts descending,
			// and the next click sorts ascending again.
			if (Session["dshzbjpsort"].ToString() == e.SortExpression) 
				Session["dshzbjpsort"] = e.SortExpression + " desc";
			else 
				Session["dshzbjpsort"] = e.SortExpression;
			BindData();

		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			if(e.Item.ItemType==ListItemType.Item || e.Item.ItemType==ListItemType.AlternatingItem)
			{
				TextBox txtty;
				txtty=(TextBox)e.Item.FindControl("TextBox1");	
				if(txtty !=null)
				{
					// The textbox is refilled from the bound row on each bind, which replaces any
					// typed value.
					txtty.Text=((DataRowView)e.Item.DataItem)["fwhbjty"].ToString();	
					txtty.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}"); 
					txtty.Attributes.Add("OnkeyPress","ItemNumKeyPress()");
				}
			}
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Stores the SQL for the current year only, so the printout does not depend on the
			// grid's page or sort.
			Session["bdzjbjpPrint"]=BuildSQL();
			Response.Write("<script language=javascript>window.open('zjbjpPint1.aspx');</script>");
		}

		private void drpdslb_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}
	}
}
