/*
 * Lists students filtered by a student-number range, college and major, and category, with paging
 * and click-to-toggle sorting kept in the session. BuildSQL assembles the query text from the
 * filter controls, and BindData runs it and binds the grid. The print link stores the checked
 * rows' IDs, plus the category text when one is chosen, in the session. It then opens
 * MasterTranscriptPrintPage.aspx in a new window, which reads them from there.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;

namespace Gmis.Grades
{
	public class MajorDegreePrint : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.TextBox StudentIdFromBox;
		protected System.Web.UI.WebControls.TextBox txtexh;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected System.Web.UI.WebControls.DropDownList DegreeTypeDropDown;

		protected SearchYxZy1 SearchYxZy1;
		protected SearchZyxwsXslb SearchZyxwsXslb1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!this.Page.IsPostBack)
			{
				BindDrop();
			}
		}

		private void BindDrop()
		{
			this.SearchYxZy1.BindDrop(true);
			this.SearchZyxwsXslb1.BindDrop(true);
		}

		private void BindData()
		{
			// BuildSQL(false) makes the name column an HTML link that opens the student
			// information page.
			DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, this.BuildSQL(false)).Tables[0].DefaultView;
			
			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"人)";
						
			dgData.CurrentPageIndex = int.Parse(ts.IsNull(this.Session["page"],"0").ToString());      
			// The sort string is kept by dgData_SortCommand, and an empty string leaves the rows
			// in query order.
			dv.Sort = ts.IsNull(this.Session["yxzyxwscjdprintsort"],"").ToString();    
			dgData.PageSize = int.Parse(sPageSize);  
			
			dgData.DataSource = dv;
			try
			{
				dgData.DataBind();

			}
			catch
			{
				// When the stored page index is out of range, binding is retried on the last page.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}

		/// <summary>
		/// Doubles single quotes so that a value stays inside a SQL string literal. For example,
		/// O'Neil becomes O''Neil, and null becomes "".
		/// </summary>
		private static string SqlQuote(string value)
		{
			return value==null ? "" : value.Replace("'","''");
		}

		/// <summary>
		/// 创建SQL语句
		/// </summary>
		public string BuildSQL(bool status)
		{
			string sSQL;
			// status true gives a plain name column. Otherwise the name is wrapped in an anchor
			// built in SQL, and the quotes in that anchor are doubled for the SQL literal.
			if(status)
				sSQL="select a.xh,xm,";
			else
				sSQL="select a.xh,'<a href=# onclick=javascript:window.open(''"+UrlBase+"/xjgl/student_info1.aspx?studentid='+a.xh+'&Action=view'','''',''toolbar=yes,scrollbar=yes;status=yes,resizable=yes'') >'+xm+'</a>' xm,"; 
			// xf sums kcxf over all of the student's py_cj rows, and xf1 sums only the rows with
			// xwk='1'. Either sum is NULL when no row qualifies.
			sSQL = sSQL +"convert(varchar(10),a.rxrq,120) rxrq,xf=(select sum(kcxf) from py_cj where py_cj.xh=a.xh),xf1=(select sum(kcxf) from py_cj where";
			sSQL = sSQL +" py_cj.xh=a.xh and xwk='1'),b.xsmc from xj a left join py_xs b on a.yxsh=b.xsbh where a.xsfl='20'";
			// With only a start number, the match is exact. With an end number too, the range is
			// inclusive and compared as text, for example '2020001' to '2020050'.
			if(this.StudentIdFromBox.Text != "")
					if(this.txtexh.Text.Trim() == "")
	
						sSQL = sSQL + " and a.xh='"+SqlQuote(this.StudentIdFromBox.Text.Trim())+"'";			
					else
						sSQL = sSQL +" and a.xh >='"+SqlQuote(this.StudentIdFromBox.Text.Trim())+"' and a.xh<='"+SqlQuote(this.txtexh.Text.Trim())+"'";
					
			// Each filter control with a non-empty value adds one AND condition.
			if(this.SearchYxZy1.yxValue != "")
				sSQL = sSQL + " and a.yxsh='"+SqlQuote(this.SearchYxZy1.yxValue)+"'";
			
			if(this.SearchYxZy1.zyValue != "")
				sSQL = sSQL + " and a.zydm='"+SqlQuote(this.SearchYxZy1.zyValue)+"'";
			
			if(this.SearchZyxwsXslb1.xslbValue != "")
				sSQL = sSQL + " and a.xslb='"+SqlQuote(this.SearchZyxwsXslb1.xslbValue)+"'";	

			return sSQL;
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
			this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.cmdQuery.ServerClick+=new ImageClickEventHandler(cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The new index is saved before rebinding, because BindData reads the page index only
			// from the session.
			this.Session["page"]=e.NewPageIndex;
			BindData();
		}


		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
		}

		/// <summary>
		/// The first click on a column stores "col", and a second click stores "col desc". A third
		/// click compares "col desc" with "col", finds no match, and goes back to ascending.
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			if(ts.IsNull(this.Session["yxzyxwscjdprintsort"],"").ToString()==e.SortExpression)
				this.Session["yxzyxwscjdprintsort"]=e.SortExpression+" desc";
			else
				this.Session["yxzyxwscjdprintsort"]=e.SortExpression;
			BindData();
		}

		private void cmdQuery_ServerClick(object sender, ImageClickEventArgs e)
		{
			BindData();
		}

		private void linkPrint_Click(object sender, System.EventArgs e)
		{
			string sysids="";
			sysids=PageCtrl.GetChkID(dgData);
			// An empty ID string means no rows are checked, so nothing is stored and no window
			// opens.
			if(sysids=="")
			{
				PageCtrl.ShowMessage(this,"请选择要打印的学生!");
				return;
			}
			this.Session["yx_zyxwscjdprintid"]=sysids;
			if(this.SearchZyxwsXslb1.xslbValue!="")
				this.Session["yx_zyxwsxwlx"]=this.SearchZyxwsXslb1.xslbText;
			// The startup script opens the print page in a new browser window once this response
			// loads.
			this.Page.RegisterStartupScript("1","<script language=javascript>window.open('MasterTranscriptPrintPage.aspx')</script>");
		}
		

	}
}
