/*
 * Lets a user pick a year, lists the application records for that year and opens a printable
 * summary in a new window. BindDrop fills the year list from the distinct years of sqrq. BindData
 * runs BuildSQL and binds a paged, sortable grid with page and sort state in Session.
 * cmdRefresh_Click hands the same SQL and year to jsbjp_xwbPrint1 through Session.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Nsoft.Common;

namespace Gmis.ProjectApplication.SummaryPrint
{
	public class jsbjp_xwbPrint : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.DropDownList drpnd;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面

			if(!this.Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}

		private void BindDrop()
		{
			// Style 120 formats the date as yyyy-mm-dd, so varchar(4) keeps only the year. Newest
			// years come first, and the first entry is the default selection.
			drpnd.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct convert(varchar(4),sqrq,120) nd from xk_ssdssqb_jbxx order by nd desc");
			drpnd.DataTextField="nd";
			drpnd.DataValueField="nd";
			drpnd.DataBind();
		}

		private void BindData()
		{
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0].DefaultView;
			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"人)";
			// Page index comes from Session "page", defaulting to 0.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString());
			dv.Sort=ts.IsNull(Session["dsbjp_xwbsort"],"").ToString();
			dgData.DataSource=dv;
			// When the stored page index no longer fits the result, binding throws, and the grid
			// retries on its last page.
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
			string strsql="SELECT a.bjty,a.bjbty,a.bjqq,a.bjrs,a.userid,a.xm,a.sqxkzymc";
			strsql+=" from xk_Ssdssqb_jbxx a";
			// Null pzzt or status counts as '0'. Rows pass only when pzzt is not '1' and status
			// compares above '1' as a string.
			strsql+=" where isnull(a.pzzt,'0')<>'1' and isnull(status,'0')>'1'";
			// The selected year is quote-doubled before it is placed in the literal; a null
			// selection becomes an empty string and matches no year.
			strsql+=" and convert(varchar(4),sqrq,120)='"+(drpnd.SelectedValue==null?"":drpnd.SelectedValue.Replace("'","''"))+"'";
			
			return strsql;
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
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Repeating the current sort column adds desc, and any other click sorts ascending,
			// stored under this page's own key.
			if(ts.IsNull(Session["dsbjp_xwbsort"],"").ToString()==e.SortExpression)
				Session["dsbjp_xwbsort"]=e.SortExpression+" desc";
			else
				Session["dsbjp_xwbsort"]=e.SortExpression;
			BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// Fills TextBox1 in each data row from the row's fwhbjty column. Pressing Enter is
		/// rewritten to key code 9 so focus moves on as with Tab.
		/// </summary>
		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType==ListItemType.AlternatingItem||e.Item.ItemType==ListItemType.Item)
			{
				TextBox txt=(TextBox)e.Item.FindControl("TextBox1");
				if(txt!=null)
				{
					txt.Text=((DataRowView)e.Item.DataItem)["fwhbjty"].ToString();
					txt.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");
					txt.Attributes.Add("OnkeyPress","ItemNumKeyPress()");
				}
			}
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
            // The SQL and year must be in Session before the popup requests jsbjp_xwbPrint1, which
            // reads them on load.
            Session["dsbjp_xwbPrint"] = this.BuildSQL();
            Session["dsbjp_xwbNd"] = drpnd.SelectedValue;
            // Written into the response so that, after this postback, the browser opens the print
            // page in a new window.
            Response.Write("<script language=javascript>window.open('jsbjp_xwbPrint1.aspx');</script>");
		}



	}
}
