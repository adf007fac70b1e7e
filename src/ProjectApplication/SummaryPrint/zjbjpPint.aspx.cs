/*
 * Lists one year's applications from xk_ssdssqb_jbxx, using the same pzzt and status filters as
 * the vote entry page, with the fwhbjty count. It sends the query to zjbjpPint1.aspx through
 * Session["sdzjbjpPrint"] for printing. First load fills the year list and binds the newest year.
 * Changing the year or pressing the query button rebinds through BindData, which takes the page
 * index and sort from session.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Nsoft.Common;

namespace Gmis.ProjectApplication.SummaryPrint
{
	/// <summary>
	/// zjbjpPint 的摘要说明。
	/// </summary>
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
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{							
				BindDrop();
				BindData();
				
			}
		}

		private void BindDrop()
		{
			// The years are bound newest first, so the default selection on first load is the
			// latest year.
			drpnd.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select distinct convert(varchar(4),sqrq,120) nd from xk_ssdssqb_jbxx order by nd desc").Tables[0].DefaultView;
			drpnd.DataTextField="nd";
			drpnd.DataValueField="nd";
			drpnd.DataBind();					
		}

		private void BindData()
		{
			DataView dv ;
			dv =GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0].DefaultView;
			this.lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"人)";
			// The page index and sort are read from session before binding; a page index that is
			// out of range is moved to the last page by the catch.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString());		
			dv.Sort=ts.IsNull(Session["bdzjpjpsort"],"").ToString();
			dgData.DataSource = dv;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex = dgData.PageCount-1;dgData.DataBind();
			}	
										
		}

		public string BuildSQL()
		{
			string tsql="SELECT a.fwhbjty,a.fwhbjbty,a.fwhbjqq,a.userid,a.xm,a.sqxkzymc";
			tsql =tsql+" from xk_ssdssqb_jbxx a";

			// With no year selected the comparison is against an empty string and no rows match.
			tsql =tsql +" where isnull(a.pzzt,'0')<>'1' and isnull(status,'0')>='1' and convert(varchar(4),sqrq,120)='"+drpnd.SelectedValue+"' order by a.dw,a.sqxkzydm ";
			return tsql;
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs  e)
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
       	
			this.drpnd.SelectedIndexChanged += new System.EventHandler(this.drpdslb_SelectedIndexChanged);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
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
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Repeating the same sort expression switches it to descending; any other expression,
			// or the descending one, switches back to ascending.
			if(ts.IsNull(Session["bdzjpjpsort"],"").ToString()==e.SortExpression)
				Session["bdzjpjpsort"]=e.SortExpression+" desc";
			else
				Session["bdzjpjpsort"]=e.SortExpression;
			BindData();
		}
				
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();		
		}

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if ((e.Item.ItemType == ListItemType.AlternatingItem) || (e.Item.ItemType == ListItemType.Item))
			{
				TextBox txtbq;
				txtbq=(TextBox)e.Item.FindControl("TextBox1");
				if(txtbq!=null)
				{
					// TextBox1 is filled from fwhbjty while the row's DataItem is available during
					// binding.
					txtbq.Text =((System.Data.DataRowView) e.Item.DataItem)["fwhbjty"].ToString();
					txtbq.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");
					txtbq.Attributes.Add("OnkeyPress","ItemNumKeyPress()");
				}
			}		
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Stores only the SQL, with no title; the print page removes the key once it has read
			// it.
			Session["sdzjbjpPrint"]=BuildSQL();
			Response.Write("<script language=javascript>window.open('zjbjpPint1.aspx');</script>");
		}

		private void drpdslb_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}
	}
}
