/*
 * Lists the rows returned by stored procedure p_dkxshzb_proc in a pageable, sortable DataGrid,
 * filtered by three drop-down lists, and hands the same filters to zxdkhzprint.aspx for printing.
 * The page index and sort expression live in Session["zxdkhz"] and Session["zxdkhzsort"]. Every
 * BindData call, whether from paging, sorting or the search image, therefore reapplies them, and
 * they carry over when the page is opened again in the same session.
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
namespace Gmis.StudentLoan
{
	public class zxdkhz : PageBase
	{
		#region 自动生成成员变式 窗体设计器生成的代码
		//自动生成的代码		
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.WebControls.DropDownList drpnd;
        protected System.Web.UI.WebControls.DropDownList drpnj;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
		#endregion


		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!this.Page.IsPostBack)
			{
				// The lists are filled first because BindData reads their selected values; on
				// first load each sits on its inserted first item, whose value is "".
				BindDrop();
				BindData();
			}
		}

		private void BindData()
		{
			SqlParameter[] parameters = new SqlParameter[]{
				new SqlParameter("@yxsh",SqlDbType.VarChar),
				new SqlParameter("@nd",SqlDbType.VarChar),
				new SqlParameter("@nj",SqlDbType.VarChar)};
				
			// An empty selection sends '%' to the procedure instead of a value.
			if (drpyx.SelectedValue != "")
			{
				parameters[0].Value = drpyx.SelectedValue;
			}
			else
			{
				parameters[0].Value = "%";
			}
			if (drpnd.SelectedValue != "")
			{
				parameters[1].Value = drpnd.SelectedValue;
			}
			else
			{
				parameters[1].Value = "%";
			}
            if (drpnj.SelectedValue != "")
            {
                parameters[2].Value = drpnj.SelectedValue;
            }
            else
            {
                parameters[2].Value = "%";
            }
			DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_dkxshzb_proc",parameters).Tables[0].DefaultView;
			dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["zxdkhz"],"0").ToString());
			dv.Sort = ts.IsNull(Session["zxdkhzsort"],"").ToString();
			dgData.DataSource = dv;
			// If the saved page index is past the end of the new result, e.g. page 5 saved before
			// a filter cut the rows to two pages, DataBind throws and the grid rebinds on its last
			// page. The session keeps the old index.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}
		}

		private void BindDrop()
		{
			drpyx.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select xsbh,xsmc from py_xs order by xsbh").Tables[0];
			drpyx.DataTextField="xsmc";
			drpyx.DataValueField="xsbh";
			drpyx.DataBind();
			drpyx.Items.Insert(0, new ListItem("-全部--", ""));
			drpnd.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct year(tgsj) nd from dk_xsxx").Tables[0];
			drpnd.DataTextField="nd";
			drpnd.DataValueField="nd";
			drpnd.DataBind();
            drpnd.Items.Insert(0, new ListItem("--全部--", ""));
            // nj is compared with '2005' as text, so only values that sort after it are offered.
            drpnj.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select distinct nj from xj where nj>'2005'").Tables[0];
            drpnj.DataValueField = "nj";
            drpnj.DataValueField = "nj";
            drpnj.DataBind();
            drpnj.Items.Insert(0, new ListItem("--全部--", ""));
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(System.EventArgs e)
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
			this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
			this.dgData.ItemCreated += new DataGridItemEventHandler(dgData_ItemCreated);
			this.dgData.PageIndexChanged +=new DataGridPageChangedEventHandler(dgData_PageIndexChanged);
			this.dgData.SortCommand += new DataGridSortCommandEventHandler(dgData_SortCommand);
			this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// ItemIndex is -1 for header, footer and pager rows, so only data rows get the hover
			// colours.
			if(e.Item.ItemIndex>=0)
			{
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C6D7E7';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#F0F0E8';"); 
			}
		}

		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// The index is stored before rebinding because BindData reads it from the session, not
			// from the event.
			Session["zxdkhz"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			// Clicking the column already in effect appends " desc". A third click finds "col
			// desc", which no longer equals "col", and goes back to ascending.
			if (ts.IsNull(Session["zxdkhzsort"],"").ToString()== e.SortExpression)
			{
				Session["zxdkhzsort"]=e.SortExpression+" desc";
			}
			else
			{
				Session["zxdkhzsort"]=e.SortExpression;
			}
			BindData();
		}

		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void linkPrint_Click(object sender, System.EventArgs e)
		{
			// The filters travel through session keys yxsh, nd and nj, which zxdkhzprint.aspx
			// reads and then removes.
			Session["yxsh"] = drpyx.SelectedValue;
			Session["nd"] = drpnd.SelectedValue;
			Session["nj"] = drpnj.SelectedValue;
			Page.RegisterStartupScript("1","<script language=javascript>window.open('zxdkhzprint.aspx')</script>");

		}
	}
}
