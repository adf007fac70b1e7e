/*
 * Shows a searchable, paged list of xj rows whose xsfl starts with '1', each xm rendered as a link
 * to a detail page, and hands ticked rows to a print page. BuildSQL assembles the query from a
 * fixed select, the yxValue of SearchYx1 and the QuerySql fragments of the four SeachSel controls;
 * BindData runs it and binds the grid. Page index and sort expression live in Session between
 * requests, and the ticked values travel to StudentInfoPrintPage through Session["xh"].
 */
namespace Gmis.StudentRecords
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data;
	using System.Data.SqlClient;
	using GmisData;
	using Belbedor.Common;

	public class StudentInfoListPage : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected Gmis.SeachSel SeachSel1;
		protected Gmis.SeachSel SeachSel2;
		protected Gmis.SeachSel SeachSel3;
		protected Gmis.SeachSel SeachSel4;
		protected Gmis.SearchYx SearchYx1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
                // The search controls are set up before BindData because BuildSQL reads their
                // QuerySql and yxValue.
                BindDrop();
		        BindData();
			}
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
			this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// 查询条件的指定
		/// </summary>
		private void BindDrop()
		{
			SeachSel1.TableName="xj";
			SeachSel2.TableName="xj";
			SeachSel3.TableName="xj";
			SeachSel4.TableName="xj";
			SeachSelIni();
			SearchYx1.BindDrop(true);
		}

		private void SeachSelIni()
		{
			SeachSel3.BindField(false);
			SeachSel4.BindField(false);
			SeachSel1.BindField(false);
			SeachSel2.BindField(false);
		}
		/// <summary>
		/// 更新学生数据
		/// </summary>
		private void BindData()
		{				
			string strSql=BuildSQL();
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql).Tables[0].DefaultView;
			this.lblNum.Text="(共:"+dv.Table.Rows.Count+"人)";
			// Restores the page index saved in Session by dgData_PageIndexChanged and the sort
			// expression kept under xsxjklistsort.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["xsxjklistpage"],"0").ToString());
	       dv.Sort=ts.IsNull(Session["xsxjklistsort"],"").ToString();
			dgData.DataSource=dv;
			// If the saved page is past the end, e.g. page index 4 saved but a narrower query
			// yields 3 pages, DataBind throws and the grid falls back to the last page, index 2.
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
			// xm has &, <, > and double quotes HTML-escaped in SQL before being wrapped in an
			// anchor opening student_info1.aspx for the row's xh; quotes are doubled because the
			// markup sits in a SQL string literal.
			string strSql=" select xh,xb,'<a href=# onclick=javascript:window.open(''"+UrlBase+"/xjgl/student_info1.aspx?studentid='+xh+'&Action=view'','''',''toolbar=yes,scrollbar=yes;status=yes,resizable=yes'') >'+replace(replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;'),'\"','&quot;')+'</a>' xm, ";
			// Lookup columns are correlated subqueries, each of which must return at most one row
			// or the query fails.
			strSql=strSql+" csrq=convert(varchar,csrq,111),xslb,pylb=(select lqlb from dm_lqlb where lqlbm=xj.pylbm),sfzh,jg,dsxm=(select dsxm from xk_dsxx where dsbh=xj.dsbh), ";
			strSql=strSql+" yxmc=(select xsmc from py_xs where py_xs.xsbh=xj.yxsh) ";
			strSql=strSql+" from xj";
			strSql=strSql+" where left(xsfl,1)='1'";
			string strSql2="";
			if (SearchYx1.yxValue!="")
				strSql2=strSql2+" and xj.yxsh='"+SearchYx1.yxValue.Replace("'","''")+"'";
			strSql=strSql+strSql2+SeachSel3.QuerySql+SeachSel4.QuerySql+SeachSel1.QuerySql+SeachSel2.QuerySql+"order by nj desc";
			return strSql;
		}
        #region 获取选中
        /// <summary>
        /// 获取选中记录ID
        /// </summary>
        /// <returns>ID</returns>
        private string GetChkID()
        {
            int i=0;

            string chkid="";
            for (i=0;i<dgData.Items.Count;i++)
            {
                DataGridItem dgItem=dgData.Items[i];
                CheckBox cboSel=(CheckBox)dgItem.FindControl("chkSel");
                if (cboSel.Checked) 
                    chkid=chkid + dgItem.Cells[0].Text + ",";
            }

            if (chkid!="")
                chkid=chkid.Substring(0,chkid.Length-1);

            return chkid;
        }
        #endregion

        private void linkPrint_Click(object sender, System.EventArgs e)
		{
			
			string pl="";

                                 pl=this.GetChkID();

			if (pl=="")
				Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
			else
			{
				// The values reach the print page through Session, and the startup script opens it
				// in a new window once this response loads.
				Session["xh"]=pl.ToString();
				this.Page.RegisterStartupScript("1","<script language=javascript>window.open('StudentInfoPrintPage.aspx')</script>");
			};
		}
		/// <summary>
		/// 查询
		/// </summary>
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}
		/// <summary>
		/// 查询
		/// </summary>
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}
		/// <summary>
		/// 分页
		/// </summary>
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The index is stored before BindData because BindData reads the page from Session,
			// not from the event.
			Session["xsxjklistpage"]=e.NewPageIndex;
			BindData();
		}
	}
}
