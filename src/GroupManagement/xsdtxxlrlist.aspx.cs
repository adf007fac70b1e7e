/*
 * Lists the students of one branch from xj in dgData, filtered by drpdzb, drpnj and an optional
 * xh. The filter values, page index and sort expression are kept in session, so returning to the
 * page restores them before BindData queries. The edit command opens xsdtxxlredit.aspx with the xh
 * and branch code. The delete command removes the xh's rows from dt_dzb_xh and dt_xsdtxx, then
 * re-binds the grid.
 */
namespace Gmis.GroupManagement
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Web.UI;
    using Nsoft.Common;
    using GmisData;  
	using NsoftReport;
	///<summary>
	///页面功能描述：学生入党信息录入
	///</summary>
	public class xsdtxxlrlist : Nsoft.Common.PageBase
	{
        protected System.Web.UI.WebControls.Label lblRightID;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.DropDownList drpdzb;
        protected System.Web.UI.WebControls.TextBox txtxh;
        protected System.Web.UI.WebControls.DropDownList drpnj;
        protected System.Web.UI.WebControls.ImageButton btnSearch;

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{
                BindDrop();
                // The filters saved by btnSearch_Click are restored into the controls before
                // BindData, because BuildSQL reads its conditions from the controls.
                if (ts.IsNull(Session["DzbValue"], "").ToString() != "")
                    PageCtrl.SetDrpValue(drpdzb, Session["DzbValue"].ToString());
                if (ts.IsNull(Session["DzbNj"], "").ToString() != "")
                    PageCtrl.SetDrpValue(drpnj, Session["DzbNj"].ToString());
                if (ts.IsNull(Session["DzbXh"], "").ToString() != "")
                    txtxh.Text = Session["DzbXh"].ToString();
                BindData();
			}
		}

        private void BindDrop()
        {
            //绑定支部组织
            if (SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select count(*) from t_comm_useringroup where groupcode='dzb' and userid='" + ts.IsNull(this.Session["Gmis_LoginUserId"], "").ToString() + "'").ToString() != "0")
            {
                // Same rule as the edit page: dzb group members see only the branches whose zbsjid
                // is their own login id.
                drpdzb.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select zbmc,zbdm from dt_dzbxx where zbsjid='" + ts.IsNull(this.Session["Gmis_LoginUserId"], "").ToString() + "'").Tables[0];
                drpdzb.DataTextField = "zbmc";
                drpdzb.DataValueField = "zbdm";
                drpdzb.DataBind();
            }
            else
            {
                drpdzb.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select zbmc,zbdm from dt_dzbxx order by zbmc").Tables[0];
                drpdzb.DataTextField = "zbmc";
                drpdzb.DataValueField = "zbdm";
                drpdzb.DataBind();
            }
            //年级
            drpnj.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select distinct nj from xj order by nj desc");
            drpnj.DataTextField = "nj";
            drpnj.DataValueField = "nj";
            drpnj.DataBind();
        }

        private void BindData()
        {
            //获得数据绑定在DataGrid上
            DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, BuildSQL()).Tables[0].DefaultView;
            // The count covers every matching row, not just the rows on the current page.
            lblNum.Text = "(共:" + dv.Table.Rows.Count.ToString() + "条记录)";
            // Restores the last viewed page from session, defaulting to 0.
            dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["page"], "0").ToString());  //记录上次浏览位置
            // An empty sort keeps the query's order by a.xh. Otherwise the value is a column name,
            // optionally followed by desc.
            dv.Sort = ts.IsNull(Session["dzbxhsort"], "").ToString();    //排序
            dgData.DataSource = dv;
            // If the saved page no longer exists, for example page 5 after the filters leave 3
            // pages, DataBind throws and the last page (index 2) is bound instead.
            try
            { dgData.DataBind(); }
            catch
            {
                dgData.CurrentPageIndex = dgData.PageCount - 1;
                dgData.DataBind();
            }
        }

        ///<summary>
        ///返回sql语句 
        ///</summary>
        public string BuildSQL()
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            // xm is returned as an HTML link that opens the student view in a new window. Its &, <
            // and > are replaced with entities in SQL, so the name shows as text, and each doubled
            // quote yields a single quote in the output.
            strSql.Append("select a.xh,'<a href=# onclick=javascript:window.open(''" + UrlBase + "/xjgl/student_info1.aspx?studentid='+a.xh+'&Action=view'','''',''toolbar=yes,scrollbar=yes;status=yes,resizable=yes'') >'+replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm,a.nj, ");
            // where 1=1 lets every later condition begin with " and".
            strSql.Append(" a.yxsh,a.zydm,zymc=(select zymc from v_zy where id =left(a.xsfl,1)+a.zydm),xb,zzmm=(select zzmm from dm_zzmm where zzmmm=a.zzmmm) from xj a where 1=1");
           
            if (drpnj.SelectedValue != "")
                strSql.Append(" and a.nj='" + SqlText(drpnj.SelectedValue) + "'");
            // The branch condition is always added. An empty drpdzb value matches only dt_dzb_xh
            // rows whose zbdm is empty.
            strSql.Append(" and a.xh in(select xh from dt_dzb_xh where zbdm='" + SqlText(drpdzb.SelectedValue) + "')");
            // A non-blank xh box narrows the list to that exact student number.
            if (txtxh.Text.Trim() != "")
                strSql.Append(" and a.xh='" + SqlText(txtxh.Text) + "'");
            strSql.Append("  order by a.xh ");
            return strSql.ToString();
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
            this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

        private void cmdRefresh_Click(object sender, System.EventArgs e)
        {
            BindData();
        }
		
         private void cmdAdd_Click(object sender, System.EventArgs e)
         {
            Response.Redirect("dzbadd.aspx");
        }
        
		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{   
            //记录当前浏览位置
            Session["page"] = e.NewPageIndex;
			BindData();
		}

		//设置DataGrid行颜色
		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colours.
			if(e.Item.ItemIndex >=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
            // A row with a LinkButton1 gets a confirm prompt, and answering cancel returns false,
            // which stops the delete postback.
            LinkButton lnkb = (LinkButton)e.Item.FindControl("LinkButton1");
            if (lnkb != null)
                lnkb.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");    
		}

        //DataGrid 纪录排序
        private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            // Clicking the same column again toggles the order: "xh" becomes "xh desc", and a
            // third click sees "xh desc" differ from "xh" and goes back to ascending.
            if (ts.IsNull(Session["dzbxhsort"], "").ToString() == e.SortExpression)
                Session["dzbxhsort"] = e.SortExpression + " desc";
            else
                Session["dzbxhsort"] = e.SortExpression;
            BindData();
        }

        //检索事件
        private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindData();
        }

        //检索事件
        private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Saving the filters lets them survive a trip to the edit page and back, since
            // Page_Load restores them.
            Session["DzbValue"] = drpdzb.SelectedValue;
            Session["DzbNj"] = drpnj.SelectedValue;
            Session["DzbXh"] = txtxh.Text.Trim();
            BindData();
        }

        private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
        {
            // This relies on the third cell of the row holding the xh value. The branch code is
            // passed so the edit page can preselect it.
            Response.Redirect("xsdtxxlredit.aspx?id=" + e.Item.Cells[2].Text + "&zbdm=" + drpdzb.SelectedValue);
        }

        private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
        {
            // The key comes from dgData.DataKeys for the clicked row, and its quotes are escaped
            // once for use in both statements.
            string studentid = SqlText(this.dgData.DataKeys[e.Item.ItemIndex].ToString());
            
            // Both DELETEs go in one batch without a transaction, removing the branch membership
            // and the stored record for this xh.
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "Delete from dt_dzb_xh where xh='"+studentid+"' Delete from dt_xsdtxx where xh='" +studentid+"'");  
                       
            BindData();
        }

	}
}
