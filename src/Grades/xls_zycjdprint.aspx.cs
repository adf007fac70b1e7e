/*
 * Lists the grades of one course, filtered by term, student category, college, major and grade
 * year, with sorting on the grid. BuildSQL joins py_cj with student, college, major, status and
 * course tables. BindData binds the result using a sort kept in session. The export link stores
 * the same query result and a title in session and opens xls_zycjddy.aspx in a new window to print
 * them.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using GmisData;
using LogicLayer;
namespace Gmis.Grades
{
	/// <summary>
	///WEB：学生成绩单
	/// </summary>
	public class xls_zycjdprint : Nsoft.Common.PageBase
	{

		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected Gmis.SearchYxZy SearchYxZy1;
		protected Gmis.SearchStudentCategory SearchXlsXslb1;
		protected System.Web.UI.WebControls.TextBox txtkcbh;
		protected Gmis.searchterm Searchterm1;
		protected Gmis.SearchNj SearchNj1;
	
		///  <summary>
		/// 数据打印
		///  </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Only the first load fills the pickers; postbacks keep their selections.
			if (this.Page.IsPostBack ==false)
				BindDrop();
		}

		private void BindDrop()
		{
			Searchterm1.BindDrop(true);
			SearchXlsXslb1.BindDrop(true);
			this.SearchYxZy1.BindDrop(true);
			SearchNj1.BindDrop(true);
		}

		private static string EscapeSql(string s)
		{
			return s==null ? "" : s.Replace("'","''");
		}
		
		private void BindData()
		{
			DataView dv=SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0].DefaultView;
			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"人)";
			// The sort expression is read from Session["zycjdsort"], which dgData_SortCommand
			// sets; empty keeps the query order.
			dv.Sort=ts.IsNull(this.Session["zycjdsort"],"").ToString();
			dgData.DataSource=dv;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// An out-of-range page index makes DataBind throw; the retry binds the last page.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}

		public string BuildSQL()
		{
			string sql="select a.xh,a.termcode,a.kcbh,";
			// For a course with sj='1', the grade text is looked up in cjlrfs by its stored value;
			// otherwise it is rounded to an integer, e.g. 84.6 gives '85'.
			sql=sql+"case when f.sj='1' then (select mc from cjlrfs where lrcj=a.cj) else convert(varchar,convert(int,round(a.cj,0)))  end cj,";
			// cjsx falls back to '正常' when the status code has no dm_cjsx match.
			sql=sql+" b.xm,c.xsmc,d.mc,isnull(e.cjsx,'正常') cjsx from py_cj a ";
			sql=sql+"left join xj b on a.xh=b.xh ";
			sql=sql+"left join py_xs c on b.yxsh=c.xsbh ";
			sql=sql+"left join py_zy d on b.zydm=d.zydm ";
			sql=sql+"left join dm_cjsx e on a.cjsx=e.cjsxm ";
			sql=sql+"left join py_kc f on a.kcbh=f.kcbh ";
			// The course filter is applied in every case; an empty box gives kcbh=''.
			sql = sql+"where  a.kcbh='"+ EscapeSql(txtkcbh.Text)+"'  ";
			if(this.SearchYxZy1.yxValue!="" )
				sql=sql+" and b.yxsh='"+this.SearchYxZy1.yxValue+"'";
			if(this.SearchYxZy1.zyValue!="" )
				sql=sql+" and b.zydm='"+this.SearchYxZy1.zyValue+"' ";                                 
			if(SearchXlsXslb1.xslbValue!="" )
				sql=sql+" and b.xslb='"+SearchXlsXslb1.xslbValue+"'";
			if(SearchNj1.njValue!="" )
				sql=sql+" and b.nj='"+SearchNj1.njValue+"' ";
			if(Searchterm1.termValue!="" )
				sql=sql+" and a.termcode='"+Searchterm1.termValue+"' ";
			sql +=" order by a.termcode,a.xh";
			return sql;
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}
/// <summary>
/// ItemIndex is -1 for header, footer and pager items, so only data rows get the hover colours.
/// </summary>
private void dgData_ItemCreated(object sender,System.Web.UI.WebControls.DataGridItemEventArgs e)
{
	if (e.Item.ItemIndex >=0)
	{
		e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
		e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
	}
}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice turns "xh" into "xh desc"; clicking another column
			// resets to ascending on that column.
			if (ts.IsNull(this.Session["zycjdsort"],"").ToString()==e.SortExpression)
				this.Session["zycjdsort"]=e.SortExpression+" desc";
			else
				this.Session["zycjdsort"]=e.SortExpression;
			BindData();
		}

		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Conditions only shows a message for the first failing check and returns nothing;
			// BindData runs after it either way.
			Conditions();
			BindData();
		}
		//验空，等检查
		private void Conditions()
		{
			if  (this.txtkcbh.Text.Trim()=="")
				PageCtrl.ShowMessage(this,"请输入课程编号！");
			else if  (this.Searchterm1.termValue=="")
				PageCtrl.ShowMessage(this,"学期不可为空！");
			else if (PageCtrl.Existence("select count(*) from py_kc where kcbh='"+EscapeSql(txtkcbh.Text.Trim())+"' ").ToString()=="0")
				PageCtrl.ShowMessage(this,"输入的课程编号不存在，请查实！");
		}

private void lnkToExcel_Click(object sender, System.EventArgs e)
{
	Conditions();
	DataTable dt=SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0];
	// xls_zycjddy.aspx reads this table and reads its xsmc, mc, xh, xm, cj and cjsx columns, all
	// of which BuildSQL returns.
	Session["zycjddydt"]=dt;
	// The print title is the term's display text, two spaces, then the course name found for the
	// entered code.
	Session["zycjddybt"]=this.Searchterm1.termText+"  "+PageCtrl.Existence("select kcmc from py_kc where kcbh='"+EscapeSql(txtkcbh.Text.Trim())+"' ");
	// The print page opens in a new browser window and takes its data from the two session entries
	// set above.
	Response.Write("<script language=javascript>window.open('xls_zycjddy.aspx')</script>");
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
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
