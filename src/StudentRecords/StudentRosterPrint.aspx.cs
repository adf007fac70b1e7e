/*
 * Shows the students in xj whose status is '1' and whose xsfl starts with '1', in a paged and
 * sortable grid. The results are narrowed by the category picker, the grade picker and the
 * session's yxsh value. Every grid action goes through BindData, which runs the SQL from BuildSQL
 * and binds the result. The sort expression and page index are kept in the session keys
 * "zycjdsort" and "page", so they carry over between postbacks. The Excel link runs the same
 * query, stores the table and a title in session, and opens xlsmddy1.aspx in a new window.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;

namespace Gmis.StudentRecords
{
	public class StudentRosterPrint: Belbedor.Common.PageBase
	{

		#region Web 窗体设计器生成的代码

		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
        /// <summary>
        /// Category picker: xslbValue filters the query and xslbText goes into the title stored for
        /// xlsmddy1.aspx.
        /// </summary>
        protected SearchStudentCategory CategoryFilter;
		protected SearchNj SearchNj1;
        protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
            // Pickers are filled only on the first request so postbacks keep the chosen values;
            // the grid stays empty until refresh, the image button or a sort fills it.
            if(!this.Page.IsPostBack)
               BindDrop();
        }

        private void BindDrop()
        {
            CategoryFilter.BindDrop(true);
            SearchNj1.BindDrop(true);
        }


		private void BindData()
		{
			string strSql=BuildSQL();
            DataView MyView=SqlData.ExecuteDataset(DbConfig.GetSetting(),System.Data.CommandType.Text,strSql).Tables[0].DefaultView;
            // The label counts every row the query returned, not just the rows on the visible
            // page.
            lblNum.Text="(共:"+MyView.Table.Rows.Count.ToString()+"人)";
            // A non-empty session sort replaces the SQL "order by xh" for display; an empty string
            // keeps the SQL order.
            MyView.Sort=ts.IsNull(this.Session["zycjdsort"],"").ToString();

            // The "page" key holds a zero-based DataGrid index and defaults to 0; xlscdsearch
            // writes the same key.
            this.dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["page"],"0").ToString()); 
			this.dgData.DataSource=MyView;		
			try
			{
				this.dgData.DataBind();
			}
			catch
			{
				// If binding throws, the grid moves to its last page and binds again. For example,
				// a stored index of 4 with a new result of only 2 pages gives PageCount - 1 = 1.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				this.dgData.DataBind();
			}
		}
		public string BuildSQL()//查询语句
		{
			string strWhere="";
			string strSql=" select xh,xm,xb,mc=(select mc from py_zy where zydm=xj.zydm),dsxm=(select dsxm from xk_dsxx where dsbh=xj.dsbh),";
			// xslb '2' gives xz '2' and an xxnx range from rxrq to rxrq plus two years; xslb '9'
			// gives xz '3' and a three-year range. A null rxrq falls back to getdate(), and any
			// other xslb leaves both columns null.
			strSql+=" case when xslb='2' then '2' when xslb='9' then '3' end xz, case when xslb='2' then convert(varchar(10),isnull(rxrq,getdate()),120)+'--' +convert(varchar(10),dateadd(year,2,isnull(rxrq,getdate())),120)   when xslb='9' then convert(varchar(10),isnull(rxrq,getdate()),120)+'--' +convert(varchar(10),dateadd(year,3,isnull(rxrq,getdate())),120) end xxnx  ";
			strSql+=" from xj where status='1' and left(xsfl,1)='1'  ";

			if(CategoryFilter.xslbValue!="")
				strWhere=strWhere + " and xslb='"+CategoryFilter.xslbValue.Replace("'","''") + "'";
			if(SearchNj1.njValue!="")
				strWhere=strWhere + " and nj='"+SearchNj1.njValue.Replace("'","''")+"' ";
			// Session["Gmis_LoginUserYx"] must exist because ToString is called on it directly; an
			// empty value skips the yxsh filter.
			if(Session["Gmis_LoginUserYx"].ToString()!="")
				strWhere=strWhere + " and yxsh='"+Session["Gmis_LoginUserYx"].ToString().Replace("'","''")+"' ";

			strSql=strSql+strWhere+" order by  xh";
			return strSql;
		}
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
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
            // Clicking the same column twice turns "xh" into "xh desc". A third click compares "xh
            // desc" with "xh", finds no match and goes back to "xh".
            if(ts.IsNull(this.Session["zycjdsort"],"").ToString()==e.SortExpression)
               this.Session["zycjdsort"]=e.SortExpression+" desc";
             else
               this.Session["zycjdsort"]=e.SortExpression;
			BindData();
		}
		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}
		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			// Export requires both a grade and a category; otherwise a message is shown and
			// nothing is queried.
			if(SearchNj1.njValue=="")
				PageCtrl.ShowMessage(this,"请选择年级!");
			else if(CategoryFilter.xslbValue=="")
				PageCtrl.ShowMessage(this,"请选择学生类别!");
			else
			{
				string strSql=BuildSQL();
				DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql).Tables[0];
				Session["xlsmddydt"]=dt;
				Session["xlsmddybt"]="示范学院"+SearchNj1.njValue+"级"+CategoryFilter.xslbText+"研究生名单";
				// The script is written straight into the response, so the new window opens when
				// the browser runs the returned page.
				Response.Write("<script language=javascript>window.open('xlsmddy1.aspx?xslb="+ CategoryFilter.xslbValue+"&nj="+SearchNj1.njValue+" ')</script>");
			}
		}

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		private void InitializeComponent()
		{ 
			this.lnkToExcel.Click +=new EventHandler(this.lnkToExcel_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged+=new DataGridPageChangedEventHandler(dgData_PageIndexChanged);
			this.dgData.PreRender +=new EventHandler(dgData_PreRender);
			this.dgData.SortCommand+=new DataGridSortCommandEventHandler(dgData_SortCommand);
			this.Image2.ServerClick +=new ImageClickEventHandler(Image2_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		private void dgData_PreRender(object sender, EventArgs e)
		{ 
		}
		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e) 
		{
			Session["page"] = e.NewPageIndex;
			BindData();
		}
	}
}
