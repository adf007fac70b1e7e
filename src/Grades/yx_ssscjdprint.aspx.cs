/*
 * Lets a user filter students by college and major, grade year and an ID range, then choose some
 * of them for printing master's transcripts. BindData calls p_xszcjcxdy_proc and shows the result
 * in a paged DataGrid. The page index and sort expression are kept in session, so they survive
 * each rebind. linkPrint_Click collects the chosen IDs and passes them through the session key
 * yx_ssscjdprintid. It then opens yx_ssscjdprint1.aspx in a new window, which reads that key and
 * removes it.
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
using LogicLayer;

namespace Gmis.Grades
{
	public class yx_ssscjdprint : PageBase
	{
	
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.TextBox txtbxh;
		protected System.Web.UI.WebControls.TextBox txtexh;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected System.Web.UI.WebControls.DropDownList drpnj;
	
		protected Gmis.SearchYxZy SearchYxZy1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{			
				BindDrop();
			}
		}

		/// <summary>
		/// Runs only on the first load so the chosen year survives postbacks; the year list comes
		/// from distinct xj.nj values, newest first.
		/// </summary>
		private void BindDrop()
		{
			SearchYxZy1.BindDrop(false);
			this.drpnj.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct nj from xj order by nj desc").Tables[0].DefaultView;
			this.drpnj.DataTextField="nj";
			this.drpnj.DataValueField="nj";
			this.drpnj.DataBind();
		}

		private void BindData()
		{
			SqlParameter[] param=new SqlParameter[6];
			param[0]=new SqlParameter("@fl",SqlDbType.VarChar);
			param[1]=new SqlParameter("@yx",SqlDbType.VarChar);
			param[2]=new SqlParameter("@zy",SqlDbType.VarChar);
			param[3]=new SqlParameter("@nj",SqlDbType.VarChar);
			param[4]=new SqlParameter("@qsxh",SqlDbType.VarChar);
			param[5]=new SqlParameter("@jzxh",SqlDbType.VarChar);

			param[0].Value="10"; 
	
			// An empty college or major selection is sent as "%" rather than as an empty string.
			if(this.SearchYxZy1.yxValue!="")
				param[1].Value=this.SearchYxZy1.yxValue;
			else
				param[1].Value="%";
			if(this.SearchYxZy1.zyValue!="")
				param[2].Value=this.SearchYxZy1.zyValue;
			else
				param[2].Value="%";
			param[3].Value=drpnj.SelectedValue; 
			// When an ID box is blank, its parameter is left without a value.
			if(this.txtbxh.Text.Trim()!="")
				param[4].Value = txtbxh.Text;
			if(this.txtexh.Text.Trim()!="")
			  param[5].Value =txtexh.Text;

			DataView dataView=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_xszcjcxdy_proc",param).Tables[0].DefaultView;
			
			// Shows the count of all matching rows, not just those on the current page.
			lblNum.Text="(共:"+dataView.Table.Rows.Count.ToString()+"人)";     
			
			// Page index and sort come from session so paging and sorting survive each rebind;
			// with no stored values they default to page 0 and no sort.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString());
			dataView.Sort=ts.IsNull(Session["yx_ssscjdprintsort"],"").ToString();
			dgData.PageSize=int.Parse(sPageSize);

			dgData.DataSource=dataView;
			// A stored page index can exceed the new result's page count. For example, if page
			// index 4 is stored and the new query yields 2 pages, the first bind throws and the
			// retry shows page index 1.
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
		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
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
			Session["page"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// ItemIndex is negative for header, footer and pager items, so only data rows get the
			// hover highlight.
			if (e.Item.ItemIndex >= 0) 
			{ 
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';"); 
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';"); 
			}		
		}
	
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
		
			// Clicking the same column twice stores "col desc". A third click compares "col desc"
			// with "col", finds no match, and goes back to ascending.
			if(ts.IsNull(Session["yx_ssscjdprintsort"],"").ToString() == e.SortExpression)
				Session["yx_ssscjdprintsort"]=e.SortExpression+" desc";
			else
				Session["yx_ssscjdprintsort"]=e.SortExpression;

			BindData();
		}

		

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void linkPrint_Click(object sender, System.EventArgs e)
		{
			// An empty string means no row was chosen, so nothing is stored and no window opens.
			string str=PageCtrl.GetChkID(dgData); 

			if(str=="")
			{
				PageCtrl.ShowMessage(this,"请选择要打印的学生!");
				return;
			}

			// The ID list is handed to the print page through the session; that page removes the
			// key after building its script.
			Session["yx_ssscjdprintid"]=str;
			Page.RegisterStartupScript("1","<script language=javascript>window.open('yx_ssscjdprint1.aspx')</script>");
		}

	}
}
