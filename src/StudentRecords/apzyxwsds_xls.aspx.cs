/*
 * Shows rows of table xj whose xsfl starts with '1' and whose status is NULL, '1' or empty in a
 * paged DataGrid that can be sorted by column, and reassigns dsbh for the rows the user checks.
 * After the first-request bind in Page_Load, the paging, sorting, query and update handlers adjust
 * Session or the database and then call BindData, which runs BuildSQL afresh. The page number
 * (1-based) and the sort expression are kept under the Session keys apzyxwsdspage and
 * apzyxwsdssort. This lets them persist across postbacks and be shared with any page that reads
 * the same keys.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using GmisData;
using Nsoft.Common;
using System.Data.SqlClient;


namespace Gmis.StudentRecords
{
    public class apzyxwsds_xls : Nsoft.Common.PageBase
    {
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected SeachSel SeachSel1;
        protected SeachSel SeachSel2;
        protected SeachSel SeachSel3;
        protected SeachSel SeachSel4;
        protected System.Web.UI.WebControls.ImageButton ImageButton1;
        protected System.Web.UI.WebControls.TextBox txtdsxm;
        /// <summary>
        /// Holds the dsbh given to each checked row on update; if it is empty, no row is changed.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtdsbh;
        protected System.Web.UI.WebControls.TextBox TextBox1;
        protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
        protected Wuqi.Webdiyer.AspNetPager pager;
        protected SearchYxZy SearchYxZy1;

        private void Page_Load(object sender, System.EventArgs e)
        {
            
            if (!this.Page.IsPostBack)
            {
                BindDrop();
                BindData();
            }        
        }
        private void BindDrop()
        {
            SeachSel1.TableName="xj";
            SeachSel2.TableName="xj";
            SeachSel3.TableName="xj";
            SeachSel4.TableName="xj";
            SeachSelIni();

            SearchYxZy1.BindDrop(true);
        }
        private void BindData()
        {
            
            // Every bind reruns the full query with the current filters and pages the resulting
            // DataView in memory.
            DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, BuildSQL()).Tables[0].DefaultView;
            lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"人)";
            
            pager.PageSize=10;
            pager.RecordCount=dv.Count;
            pager.CurrentPageIndex =int.Parse(ts.IsNull(Session["apzyxwsdspage"],"1").ToString());
            pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
            pager.CustomInfoText += " 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录";
            // Converts the 1-based Session page to the grid's 0-based index: 4 becomes 3, and no
            // stored value gives 1 and index 0.
            dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["apzyxwsdspage"],"1").ToString())-1;
            dv.Sort=ts.IsNull(Session["apzyxwsdssort"],"").ToString();
            dgData.PageSize=int.Parse(PageBase.sPageSmallSize);
            dgData.DataSource=dv;
            // If the stored page is past the end, DataBind throws. For example, 12 rows at 5 per
            // page make 3 pages, so a stored page 6 fails and the retry binds index 2, the last
            // page.
            try
            {
                dgData.DataBind();
            }
            catch
            {
                dgData.CurrentPageIndex=this.dgData.PageCount-1;
                dgData.DataBind();
            }
       }
        public string BuildSQL()
        {
            // Builds each xm as a link to student_info1.aspx for its xh; the SQL escapes xh for
            // the URL and xm for HTML, and the paired quotes yield the quotes of the window.open
            // call.
            string sql = " select xh,xb,'<a href=# onclick=javascript:window.open(''"+PageBase.UrlBase+"/Student/student_info1.aspx?studentid='+" + SqlUrlText("xh") + "+'&Action=view'','''',''toolbar=yes,scrollbar=yes;status=yes,resizable=yes'') >'+" + SqlHtmlText("xm") + "+'</a>' xm, ";
            sql+=" gzdw as rxqgzdw,csrq=convert(varchar,csrq,111),xslb,pylb=(select lqlb from dm_lqlb where lqlbm=xj.pylbm),sfzh,jg,dsbh,dsxm=(select '<a href=# onclick=javascript:window.open(''"+PageBase.UrlBase+"/DisciplineBuild/TutorInfo/ssdsjbxx.aspx?id='+" + SqlUrlText("dsbh") + "+'&Action=view'','''',''toolbar=yes,scrollbar=yes;status=yes,resizable=yes'') >'+" + SqlHtmlText("dsxm") + "+'</a>' from xk_dsxx where dsbh=xj.dsbh), ";
            sql +=" yxmc=(select xsmc from py_xs where py_xs.xsbh=xj.yxsh),zymc=(select zymc from v_zy where id =left(xj.xsfl,1)+xj.zydm) ";
            
            sql+=" from xj"; 
            // NULL, '1' and empty status values all pass this condition.
            sql +=" where (isnull(status,'1')='1' or status='')";
            // The selected value has its quotes doubled before it goes into the literal; an empty
            // selection skips the condition.
            if (this.SearchYxZy1.yxValue != "") sql += " and xj.yxsh='" + SearchYxZy1.yxValue.Replace("'", "''") + "'";
            if (this.SearchYxZy1.zyValue != "") sql += " and xj.zydm='" + SearchYxZy1.zyValue.Replace("'", "''") + "'";
            // Only rows whose xsfl begins with '1' are listed.
            sql+=" and left(xsfl,1)='1'";
            sql += SeachSel3.QuerySql + SeachSel4.QuerySql + SeachSel1.QuerySql + SeachSel2.QuerySql;
            return sql;

        }
        private static string SqlHtmlText(string column)
        {
            // Escaping '&' before '<' and '>' stops '&lt;' from turning into '&amp;lt;'; 'x>y'
            // becomes 'x&gt;y'.
            return "replace(replace(replace(" + column + ",'&','&amp;'),'<','&lt;'),'>','&gt;')";
        }
        private static string SqlUrlText(string column)
        {
            string[] chars = { "' '", "''''", "'\"'", "'<'", "'>'", "'&'", "'#'", "'+'", "'\\'", "'`'", "char(9)", "char(10)", "char(13)" };
            string[] codes = { "%20", "%27", "%22", "%3C", "%3E", "%26", "%23", "%2B", "%5C", "%60", "%09", "%0A", "%0D" };
            // Percent signs are encoded before anything else, so the codes added afterwards keep
            // their single '%'.
            string expr = "replace(" + column + ",'%','%25')";
            // Nests one replace per index, pairing chars[i] with codes[i], so both arrays need the
            // same length; 'a#b' becomes 'a%23b'.
            for (int i = 0; i < chars.Length; i++)
                expr = "replace(" + expr + "," + chars[i] + ",'" + codes[i] + "')";
            return expr;
        }

        private void cmdRefresh_Click(object sender, System.EventArgs e)
        {
            BindData();
        }
        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // The grid gives a 0-based index; storing it plus 1 keeps the Session page 1-based.
            Session["apzyxwsdspage"]= e.NewPageIndex + 1;
            BindData();
        }

        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Only data rows have ItemIndex of 0 or more, so header, footer and pager rows get no
            // hover colour.
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
        }

        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            // Repeating the stored expression flips it to 'col desc'; clicking again compares 'col
            // desc' with 'col', fails, and sorts ascending.
            if (ts.IsNull(Session["apzyxwsdssort"],"").ToString()==e.SortExpression)
                Session["apzyxwsdssort"]=e.SortExpression+" desc";
            else
                Session["apzyxwsdssort"]=e.SortExpression;
            BindData();
        }


        private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Clearing both keys makes the new query show page 1 with no sort.
            Session["apzyxwsdssort"]=null;
            Session["apzyxwsdspage"]=null;
            BindData();
        }
        private void SeachSelIni()
        {
            SeachSel3.BindField(false);
            SeachSel4.BindField(false);
            SeachSel1.BindField(false);
            SeachSel2.BindField(false);
        }
        private string GetChkID()
        {
            int i = 0;
            string vID = "";
            // Only rows of the visible grid page are in Items, so checks made on other pages are
            // not collected.
            for (i = 0; i < this.dgData.Items.Count; i++)
            {
                DataGridItem item = this.dgData.Items[i];
                CheckBox cb = (CheckBox)item.FindControl("chkSel");
                if (cb.Checked)
                    vID += item.Cells[0].Text + ",";
            }
            // Removes the last comma, so 'X,Y,' becomes 'X,Y'; no checked rows leaves an empty
            // string.
            if (vID != "") vID = vID.Substring(0, vID.Length - 1);
            return vID;
        }
        private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (txtdsbh.Text == "")
            {
                PageCtrl.ShowMessage(this, "请选择导师!");
            }
            else
            {
                string str="";
                str=GetChkID();
                string[] aryID = str.Split(',');
                if (str == "")
                    PageCtrl.ShowMessage(this, "请选择要更改导师的学生信息!");
                else
                {
                    SqlConnection conn = new SqlConnection(DbConfig.GetSetting());
                    conn.Open();
                    // One transaction covers every update, so the new dsbh is applied to all
                    // checked rows or to none.
                    SqlTransaction tran = conn.BeginTransaction();
                    try
                    {


                        for (int i = 0; i < aryID.Length; i++)
                        {
                            SqlData.ExecuteNonQuery(tran, CommandType.Text, "update xj set dsbh=@dsbh where xh=@xh", new SqlParameter("@dsbh", txtdsbh.Text), new SqlParameter("@xh", aryID[i].ToString()));

                        }
                        tran.Commit();
                        TextBox1.Text = "";
                        txtdsbh.Text = "";
                        txtdsxm.Text = "";
                        BindData();
                    }
                    catch (Exception err)
                    {
                        // A failure on any row undoes all earlier updates in the batch and reports
                        // the error text.
                        tran.Rollback();
                        PageCtrl.ShowMessage(this, err.Message);

                    }
                    finally
                    {
                        conn.Close();
                    }
                }

            }
            
        }

        private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            // The pager's page number is saved as is and read by BindData as 1-based.
            Session["apzyxwsdspage"]= e.NewPageIndex;
            BindData();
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
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
            this.ImageButton1.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click);
            this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);

        }
		#endregion
    }
}
