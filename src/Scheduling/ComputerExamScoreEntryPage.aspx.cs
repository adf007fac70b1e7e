/*
 * Lets a user look up students and record a pass value (sftg) and a certificate name (zsmc) for
 * each one in py_wkjsjdjks. BuildSQL turns the college, grade and student-number filters into one
 * query. BindData runs that query into the paged grid and copies each row's stored sftg into the
 * row's drop-down. Saving walks the grid rows inside one transaction, replaces each row's
 * py_wkjsjdjks record with a delete followed by an insert, then rebinds. The grid's page index is
 * read from Session["page"], the key that jsjCreditGen writes when its grid changes page.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using Nsoft;
using GmisData;
using LogicLayer;

namespace Gmis.Scheduling
{
    public class ComputerExamScoreEntryPage : PageBase
    {
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.LinkButton Linkbutton2;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.WebControls.Label ScoreValueLabel;
        protected System.Web.UI.WebControls.Label ScoreLabel;
        protected System.Web.UI.WebControls.TextBox StudentIdStart;
        protected System.Web.UI.WebControls.TextBox StudentIdEnd;
        protected SearchNj SearchNj1;
        protected SearchYx SearchYx1;
        #region 页面加载
        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                BindDrop();
                // The condition 1=2 returns no rows, so the first render shows the grid with its
                // six column names and no data until a query is run.
                string sql="select '' yxmc,'' zymc,'' xh,'' xm,'' sftg,'' zsmc from xj where 1=2";
                dgData.DataSource=SqlData.ExecuteDataset( DbConfig.GetSetting(),CommandType.Text,sql);
                dgData.DataBind();
            }
        }
        #endregion

        #region 绑定下拉框
        private void BindDrop() 
        {            
            SearchYx1.BindDrop(true);
            SearchNj1.BindDrop(true);
        }
        #endregion

        #region 读取数据
        private void BindData()
        {
            DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0].DefaultView;
            this.lblNum.Text = "(共:" + dv.Table.Rows.Count.ToString() + "人)";
            // A page index stored earlier in the session is reused here. If it lies past the end
            // of the new result, DataBind throws and the catch below moves to the last page.
            dgData.CurrentPageIndex =int.Parse(ts.IsNull(Session["page"],"0").ToString());
            dgData.PageSize=int.Parse(sPageSize);
            dgData.DataSource=dv;
            try
            {
                dgData.DataBind();
            }
            catch
            {
                // Example: 25 rows with a page size of 10 give a PageCount of 3, so a stored index
                // of 5 falls back to index 2.
                dgData.CurrentPageIndex=dgData.PageCount - 1;
                dgData.DataBind();
            }

            // The drop-down in each row is not data-bound. Each row carries its stored sftg in the
            // lblsftg label, and the option with the same value is selected.
            foreach(DataGridItem dgr in dgData.Items)
            {
                try
                {
                    DropDownList drosftg=(DropDownList)dgr.FindControl("drosftg");
                    Label lblsftg=(Label)dgr.FindControl("lblsftg");
                    if(drosftg !=null && lblsftg !=null)
                    {
                        // If no option matches, for example when the student has no sftg yet, the
                        // row keeps the drop-down's default selection.
                        for(int i=0;i<drosftg.Items.Count;i++)
                            if(drosftg.Items[i].Value==lblsftg.Text)
                                drosftg.Items[i].Selected=true;
                    }
                }
                catch(Exception err)
                {
                    PageCtrl.ShowMessage(this,"出错，请与管理员联系" + err.Message);
                }
            }
        }
        #endregion

        /// <summary>
        /// Doubles each single quote so the value stays inside a quoted SQL literal, so O'Neil
        /// becomes O''Neil. A null value becomes an empty string.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        #region  构造SQL语句
        public string BuildSQL()
        {
            string strSQL="select yxmc=(select xsmc from py_xs where xsbh=a.yxsh),zymc=(select zymc from v_zy where id=left(a.xsfl,1)+a.zydm),";
            // The *= join keeps every xj row even when py_wkjsjdjks has no record for it. In that
            // case sftg and zsmc come back null.
            strSQL=strSQL + " a.xh,xm,b.sftg,b.zsmc from xj a,py_wkjsjdjks b where a.xh*=b.xh"; 
            
            if(this.SearchYx1.yxValue!="")
            { 
                strSQL=strSQL + " and yxsh='" + EscapeSql(this.SearchYx1.yxValue) + "'";
            }
            if(SearchNj1.njValue!="")
            {
                // Choosing a grade also limits the results to students that have a py_pyjh row
                // with kcbh 's00046'.
                strSQL = strSQL + " and nj='" + EscapeSql(SearchNj1.njValue) + "' and  a.xh in(select xh from py_pyjh where kcbh='s00046')";
            }

            if(StudentIdStart.Text.Trim()!="")
            { 
                // With only a start number the match is exact, and with both numbers the range
                // includes both ends. An end number without a start number is ignored.
                if(StudentIdEnd.Text.Trim()=="")
                    strSQL=strSQL + " and a.xh='" + EscapeSql(StudentIdStart.Text) + "'";
                else
                    strSQL=strSQL + " and a.xh>='" + EscapeSql(StudentIdStart.Text) + "' and a.xh<='" + EscapeSql(StudentIdEnd.Text) + "'";
            }
            strSQL=strSQL + " order by a.zymc,a.xh";
            return strSQL;
        }
        #endregion

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs before base.OnInit so that the handlers, Page_Load among them,
        /// are attached before the Load event fires.
        /// </summary>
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
            this.Linkbutton2.Click += new System.EventHandler(this.Linkbutton2_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
        #region 刷新数据
        private void cmdRefresh_Click(object sender, System.EventArgs e)
        {
            BindData();
        }
        #endregion
        #region DataGrid Item鼠标事件
        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Header, footer and pager items have an ItemIndex of -1, so only data rows get the
            // hover colour.
            if(e.Item.ItemIndex>=0)
            {
                e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
            }
        }
        #endregion

        #region 查询
        private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindData();
        }
        #endregion
		
        #region 保存成绩
        private void Linkbutton2_Click(object sender, System.EventArgs e)
        {
            int i=0;
            SqlConnection myConnection = new SqlConnection(DbConfig.GetSetting());
            myConnection.Open();
            // Every row's delete and insert share this transaction, so an exception on any row
            // rolls back all the rows written before it.
            SqlTransaction myTrans = myConnection.BeginTransaction();

            try
            {
                for(i=0;i<dgData.Items.Count ;i++)
                {
                    System.Web.UI.WebControls.DropDownList drosftg=(System.Web.UI.WebControls.DropDownList)(dgData.Items[i].FindControl("drosftg"));
                    System.Web.UI.WebControls.TextBox txtzsmc=(System.Web.UI.WebControls.TextBox)(dgData.Items[i].FindControl("txtZSMC"));
                    if(drosftg !=null && txtzsmc !=null && drosftg.SelectedValue=="1")
                    {
                        // A row marked "1" with an empty certificate name stops the save. The
                        // return skips Commit, so rows already written in this loop stay
                        // uncommitted when the finally block closes the connection.
                        if(txtzsmc.Text.Trim()=="")
                        {
                            PageCtrl.ShowMessage(this,dgData.Items[i].Cells[3].Text + " 通过,请输入证书名称");
                            return;
                        }
                    }
                    // The delete and insert go to the server as one batch and replace whatever
                    // record the student had. Cell 2 of the grid item supplies the key, and the
                    // insert gives three values in the table's column order.
                    string sql="delete from py_wkjsjdjks where xh='"+ EscapeSql(dgData.Items[i].Cells[2].Text) +"'"
                        + "  insert into py_wkjsjdjks values('" 
                        + EscapeSql(dgData.Items[i].Cells[2].Text) + "','" + EscapeSql(drosftg.SelectedValue) +"','" + EscapeSql(txtzsmc.Text) + "')";

                    SqlData.ExecuteNonQuery(myTrans, CommandType.Text, sql);

                }	

                myTrans.Commit();
                PageCtrl.ShowMessage(this,"保存成功");
                // Rebinding after the commit shows the values as they are now stored.
                BindData();
            }
            catch (Exception ex)
            {
                myTrans.Rollback();
                // The message includes the exception text, and the finally block still closes the
                // connection.
                PageCtrl.ShowMessage(this,"保存出错!错误信息:" + ex.Message);
            }
            finally
            {
                myConnection.Close();
            }
        }

        #endregion
    }
}
