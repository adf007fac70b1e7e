/*
 * Lists students whose xsfl starts with 1 or 3, filtered by school and major, grade, student
 * category and a student number range, and sends a chosen set to the print page. On first load
 * BindDrop fills the filter controls, restoring the category from the byzshXslb cookie, and
 * BindData shows the list. Paging and sorting store their state in Session["page"] and
 * Session["byzshsort"] and then rebind. linkPrint_Click puts the checked IDs in
 * Session["xlslxtzdprintid"] and opens xlslxtzdprint1.aspx, which reads that key.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using GmisData;
using Belbedor.Common;


namespace Gmis.Graduation
{
	public class GraduationNoticePrintPage : Belbedor.Common.PageBase
	{
		protected System.Web.UI.WebControls.TextBox BeginStudentNoBox;
		protected System.Web.UI.WebControls.TextBox txtexh;
		protected System.Web.UI.WebControls.DropDownList StudentTypeList;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected SearchNj SearchNj1;
		protected SearchYxZy SearchYxZy1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (! IsPostBack)
			{
				BindDrop();				
				BindData();
			}	
		}	
		

		private void BindDrop()
		{
			this.SearchYxZy1.BindDrop(true);
			SearchNj1.BindDrop(true);
			BindDropXslb(true);
		}	

		/// <summary>
		/// Only categories whose xsfl starts with 1 or 3 are offered, matching the base filter in
		/// BuildSQL; the leading item has value "", which BuildSQL treats as no category filter.
		/// </summary>
		private void BindDropXslb(bool bAutoIni){
			string sqlstr = "select xslbm,xslb from dm_xslb where left(xsfl,1) in ('1','3')";
			DataView dv = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, sqlstr).Tables[0].DefaultView;
			StudentTypeList.DataSource = dv;
			StudentTypeList.DataTextField = "xslb";
			StudentTypeList.DataValueField = "xslbm";
			StudentTypeList.DataBind();
			StudentTypeList.Items.Insert(0,new ListItem("--请选择--",""));
			if(bAutoIni)AutoIni();
			// The byzshAuto cookie records the bAutoIni flag as "True" or "False" on every call.
			SaveAutoCookie(bAutoIni);
		}

		private void AutoIni(){
			HttpCookie co;
			co=Request.Cookies["byzshXslb"];
			// A byzshXslb cookie without an xslbid value makes ToString throw here.
			if(co!=null) PageCtrl.SetDrpValue(StudentTypeList,co.Values["xslbid"].ToString());						
		}

		private void SaveSelCookie(){
			HttpCookie co;
			co=new HttpCookie("byzshXslb");
			co.Values.Add("xslbid",StudentTypeList.SelectedValue);						
			Response.AppendCookie(co);						
		}		
			
		private void SaveAutoCookie(bool bAutoIni){
			HttpCookie co;
			co=new HttpCookie("byzshAuto");
			co.Values.Add("auto",bAutoIni.ToString());						
			Response.AppendCookie(co);						
		}		
			
		private bool GetAutoCookie(){
			HttpCookie co;
			co=Request.Cookies["byzshAuto"];
			if(co!=null) return bool.Parse(co.Values["auto"].ToString());						
			else return false;
		}	

		private static string SqlText(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}

		public string BuildSQL()
		{	
			string strsql="select xj.xh as xh,xj.xm as xm,py_xs.xsmc as xsmc,py_zy.mc as zymc,xk_dsxx.dsxm,convert(varchar(10),xj.rxrq,120) as rxrq,";
			strsql=strsql+"convert(varchar(10),xj.bysj,120) as bysj,xj.byzh as byzh ";
			strsql=strsql+"from xj  left join py_xs on xj.yxsh=py_xs.xsbh left join py_zy on xj.zydm=py_zy.zydm left join ";
            strsql = strsql + "xk_dsxx on xj.dsbh=xk_dsxx.dsbh where left(xj.xsfl,1) in ('1','3')";
			
			if (SearchYxZy1.yxValue!="")
			{
				strsql=strsql+" and xj.yxsh='"+SqlText(SearchYxZy1.yxValue)+"'";
			}
			if (SearchYxZy1.zyValue!="")
			{
				strsql=strsql+" and xj.zydm='"+SqlText(SearchYxZy1.zyValue)+"'";
			}
			if (SearchNj1.njValue!="")
			{
				strsql=strsql+" and xj.nj='"+SqlText(SearchNj1.njValue)+"'";
			}
			if (StudentTypeList.SelectedValue!="")
			{
				strsql=strsql+" and xj.xslb='"+SqlText(StudentTypeList.SelectedValue)+"'";
			}			
			// When both ends are filled, the range is inclusive and compared as text, so "9"
			// counts as above "10"; with only one end filled, that number must match exactly; with
			// both blank, no condition is added.
			if (!BeginStudentNoBox.Text.Trim().Equals("") && !txtexh.Text.Trim().Equals(""))
			{
				strsql=strsql+" and xj.xh>='"+SqlText(BeginStudentNoBox.Text)+"' and xj.xh<='"+SqlText(txtexh.Text)+"'";
			}
			if (!BeginStudentNoBox.Text.Trim().Equals("") && txtexh.Text.Trim().Equals(""))
			{
				strsql=strsql+" and xj.xh='"+SqlText(BeginStudentNoBox.Text)+"'";
			}
			if (BeginStudentNoBox.Text.Trim().Equals("") && !txtexh.Text.Trim().Equals(""))
			{
				strsql=strsql+" and xj.xh='"+SqlText(txtexh.Text)+"'";
			}
			return strsql;
		}

		private void BindData()
		{
			DataTable dt;
			DataView myDataView;
			dt = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, BuildSQL()).Tables[0];
			myDataView = dt.DefaultView;
			
			lblNum.Text="(共:" + myDataView.Table.Rows.Count.ToString() + "人)";
			
			// Session["page"] defaults to 0 here, the first page; if the stored index is past the
			// last page, DataBind throws and the catch rebinds on page PageCount - 1.
			dgData.CurrentPageIndex = int.Parse(PageBase.ts.IsNull(Session["page"], "0").ToString()) ;
			myDataView.Sort=PageBase.ts.IsNull(Session["byzshsort"],"").ToString() ;
			
			dgData.PageSize  = int.Parse(Belbedor.Common.PageBase.sPageSize);
			dgData.DataSource = myDataView;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex = dgData.PageCount - 1;
				dgData.DataBind();
			}
		}
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Sends the browser to the page's own path with a plain GET, so the next request is
			// not a postback and the filters and list are rebuilt as on first load; any query
			// string is dropped.
			Response.Write("<script>location.href='" + Request.CurrentExecutionFilePath + "'</script>");
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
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
			this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void linkPrint_Click(object sender, System.EventArgs e)
		{
			string sID = "";
			// An empty ID string is treated as nothing checked; otherwise the detail page splits
			// this value on commas.
			sID = PageCtrl.GetChkID(dgData);
			if(sID=="") PageCtrl.ShowMessage(this,"请选择要打印的学生!");
			else
			{
				Session["xlslxtzdprintid"] = sID;
				this.RegisterStartupScript("1", "<script language=javascript>window.open('xlslxtzdprint1.aspx')</script>");
			}
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// ItemIndex is -1 for header, footer and pager rows, so only data rows get the hover
			// colours.
			if(e.Item.ItemIndex  >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["page"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice stores "expr desc"; a third click no longer matches
			// "expr" and switches back to ascending, and a new column always starts ascending.
			if (PageBase.ts.IsNull(Session["byzshsort"],"").ToString() ==e.SortExpression)
			{
				Session["byzshsort"] = e.SortExpression + " desc";
			}
			else
			{
				Session["byzshsort"] = e.SortExpression;
			}
			
			BindData();
		}
	}
}
