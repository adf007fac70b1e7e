/*
 * Lists xj records in a paged grid and sends the edit action for a row to one of several edit
 * pages. Rows are filtered by the choices in SearchYxZy1 and by the condition text that SeachSel1
 * supplies. On the first request BindDrop prepares both search controls and restores SeachSel1's
 * last choice from the xwsbcook1 cookie, and then BindData runs the query. The query button and
 * the pager both call BindData again. The pager first stores its new index in Session["page"],
 * which BindData reads back, so the page position carries across requests.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;


namespace Gmis.Degree
{
	/// <summary>
	/// ASP.NET fills the protected control fields below from the server controls in the page markup
	/// that have the same IDs.
	/// </summary>
	public class xwsbinfolist : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected SeachSel SeachSel1;
        protected System.Web.UI.WebControls.LinkButton cmdQuery;
        protected SearchYxZy SearchYxZy1;

	

		/// <summary>
		/// The search controls and the grid are bound only on the first request. Binding them again
		/// on a postback would replace the choices the user posted before the handlers read them.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
            if (!Page.IsPostBack)
            {
                BindDrop();
                BindData();
            }
		}

        private void BindDrop()
        {
             
            // This is set ahead of BindField in SeachSelIni. BindData queries the same xj table
            // and appends SeachSel1.QuerySql to that query.
            SeachSel1.TableName = "xj";
  
            SeachSelIni();		
            // BindData reads the yxValue and zyValue of this control, and an empty value drops
            // that filter.
            this.SearchYxZy1.BindDrop(true);
            

        }

        /// <summary>
        /// The cookie is read only after BindField has run, so the restored Field and indexes refer
        /// to a list that is already filled.
        /// </summary>
        private void SeachSelIni()
        {
            SeachSel1.BindField(false);
          
            HttpCookie cook = Request.Cookies["xwsbcook1"];
            if (cook != null)
            {
                SeachSel1.Field = cook.Values["field"];
                // When the cookie exists, its codeindex and valueindex sub-keys must hold
                // integers, because int.Parse throws on a missing or non-numeric value.
                SeachSel1.CodeIndex = int.Parse(cook.Values["codeindex"]);
                SeachSel1.ValueIndex = int.Parse(cook.Values["valueindex"]);
                SeachSel1.ValueText = cook.Values["valuetext"];
                SeachSel1.ValueFDate = cook.Values["valuefdate"];
                SeachSel1.ValueTDate = cook.Values["valuetdate"];

            }
         
        }
        /// <summary>
        /// Writes the current SeachSel1 choices into a cookie, one sub-key per property, using the
        /// same sub-key names that SeachSelIni reads.
        /// </summary>
        private void SaveSelCookie()
        {
            HttpCookie cook = new HttpCookie("xlslistSeachSel1");
            cook.Values.Add("field", SeachSel1.Field);
            cook.Values.Add("codeindex", SeachSel1.CodeIndex.ToString());
            cook.Values.Add("valueindex", SeachSel1.ValueIndex.ToString());
            cook.Values.Add("valuetext", SeachSel1.ValueText);
            cook.Values.Add("valuefdate", SeachSel1.ValueFDate);
            cook.Values.Add("valuetdate", SeachSel1.ValueTDate);
            Response.AppendCookie(cook);
           
      
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal: a'b becomes
        /// a''b, and the literal still ends at the intended closing quote. Null stays null, and
        /// string concatenation then treats it as empty text.
        /// </summary>
        private static string SqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        
            #region Web 窗体设计器生成的代码
            /// <summary>
            /// InitializeComponent attaches the grid, button and Load handlers before base.OnInit,
            /// so they are in place before Load and the postback events fire.
            /// </summary>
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
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.cmdQuery.Click += new System.EventHandler(this.cmdQuery_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// The index goes into the session instead of onto the grid because BindData sets
		/// CurrentPageIndex from Session["page"] on every bind.
		/// </summary>
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["page"] = e.NewPageIndex;
			BindData();
		}
        /// <summary>
        /// Builds one select over xj that fetches display text for several code columns through
        /// correlated subqueries, runs it, and binds the result to the paged grid. Optional filters
        /// come after "where 1=1", so each one can begin with "and".
        /// </summary>
        private void BindData()
        {
            string sql;

            // Style 112 of convert turns the date columns into eight-character yyyymmdd text.
            sql = "select xh,xm,xb,convert(varchar(8),csrq,112) as csrq,mz=(select mz from dm_mz where mzm=xj.mzm),";
            sql += "jg=(select dmmc from dm_jg where dm=xj.xzqh),zzmm=(select zzmm from dm_zzmm where zzmmm=xj.zzmmm),";
            sql += "convert(varchar(8),rxrq,112) rxrq,lqlb=(select lqlb from dm_lqlb where lqlbm=xj.pylbm),";
            sql += "dsxm=(select dsxm from xk_dsxx where dsbh=xj.dsbh) from xj where 1=1";
            if (this.SearchYxZy1.yxValue != "")
                sql = sql + " and xj.yxsh='" + SqlValue(this.SearchYxZy1.yxValue) + "'";
            if (this.SearchYxZy1.zyValue != "")
                sql = sql + " and xj.zydm='" + SqlValue(this.SearchYxZy1.zyValue) + "'";
            // The SeachSel1 condition text is appended as it is, so it has to continue the where
            // clause by itself.
            sql += SeachSel1.QuerySql;
            DataTable dt = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, sql).Tables[0];
            // The count comes from the whole result before paging, so it reports every matching
            // row and not only the visible page.
            lblNum.Text = "共" + dt.Rows.Count + "条信息";
            // The stored index is applied again on each bind, so a new query keeps the page number
            // the user was on.
            dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["page"], "0").ToString());
            dgData.DataSource = dt.DefaultView;
            try
            {
                dgData.DataBind();
            }
            catch
            {
                // DataBind throws when CurrentPageIndex lies beyond the pages of the new data. For
                // example, a stored index of 5 after a narrower query that leaves 3 pages moves to
                // the last page, index 2, and the grid is bound again.
                dgData.CurrentPageIndex = dgData.PageCount - 1;
                dgData.DataBind();
            }

          
        }
        /// <summary>
        /// Session["page"] is not reset here; the fallback in BindData handles a page index that no
        /// longer exists.
        /// </summary>
        private void cmdQuery_Click(object sender, System.EventArgs e)
        {
            BindData();
        }

		/// <summary>
		/// Serves as the edit action, with the first cell of the clicked row holding the xh key.
		/// The xsfl value of that record picks the target edit page. An xsfl that matches no case
		/// causes no redirect, and the list renders again. ExecuteScalar returns null when no xj
		/// row has that xh, and ToString on it then throws.
		/// </summary>
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
            string sql, xslb,xsfl;
          
            sql = "select xsfl from xj where xh='" + SqlValue(e.Item.Cells[0].Text) + "'";
            xsfl = GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, sql).ToString();
                    
            switch (xsfl)
            {
                   
                case "10":                                                     
                         // Response.Redirect ends the response, so the break after each redirect
                         // is not reached.
                         Response.Redirect("xwsb_xlssEdit.aspx?xh=" + e.Item.Cells[0].Text); 
                         break; 
                      
                case "11":
                        Response.Redirect("xwsb_xlbsEdit.aspx?xh=" + e.Item.Cells[0].Text); 
                     break;
                     
                case "20":
            
                        //查询学士生学历类别
                        sql = "select xslb from xj where xh='" + SqlValue(e.Item.Cells[0].Text) + "'";
                        xslb = GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, sql).ToString();
                        // For xsfl 20 the page also depends on xslb. A value of 6 or 60 goes to
                        // xwsb_tdxlssEdit.aspx, the same page as xsfl 30; any other xslb goes to
                        // xwsb_zyxwEdit.aspx.
                        if (xslb == "6" || xslb == "60")
                            Response.Redirect("xwsb_tdxlssEdit.aspx?xh=" + e.Item.Cells[0].Text);
                        else                         
                           Response.Redirect("xwsb_zyxwEdit.aspx?xh=" + e.Item.Cells[0].Text);
                        break;

                case "30":
                           Response.Redirect("xwsb_tdxlssEdit.aspx?xh=" + e.Item.Cells[0].Text); 
                           break;
                
                case "31":
                           Response.Redirect("xwsb_tdxlbsEdit.aspx?xh=" + e.Item.Cells[0].Text);
                           break;   
            }
        }
    }
}
