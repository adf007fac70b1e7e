/*
 * Lists every row of py_yyfbsz in an editable grid. The btnfb button runs the stored procedure
 * py_xwyyfb_proc for the year picked in drpnj and shows its result in dgDataTj. Edit, Cancel and
 * Update either change dgData.EditItemIndex or write one row, then rebind through BindData, which
 * rereads the whole table each time. The page index is read from Session["page"], the same key the
 * other pages here write.
 */
namespace Gmis.Scheduling
{
    using GmisData;
    using LogicLayer;
    using Nsoft.Common;
    using System;
    using System.Data;
    using System.Drawing;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Data.SqlClient;


    /// <summary>
    ///englishClassSet 的摘要说明。
    /// </summary>
    public class englishClassSet : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.HyperLink lnkExit;

        protected LinkButton cmdRefresh;
        protected DropDownList drpnj;
        protected Button btnfb;
        protected DataGrid dgDataTj;
        protected Label lblInfo;
        protected System.Web.UI.WebControls.DataGrid dgData;

        #region 页面初始化

        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                BindDrop();
                BindData();
            }
        }

        #endregion

        private void BindDrop()
        {
            //年级下拉
            drpnj.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, "SELECT DISTINCT LEFT(CONVERT(VARCHAR(8),CONVERT(DATETIME,LEFT(XH,2)+'-01-01'),112),4) nj FROM PY_SSRXYYCJ");
            // Same XH-prefix year list as englisClassList.BindTerm.
            drpnj.DataTextField = "nj";
            drpnj.DataValueField = "nj";
            drpnj.DataBind();
        }

        private void BindData()
        {
            DataView dvTerm;

            string strsql = "select * from py_yyfbsz";


            dvTerm = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strsql).Tables[0].DefaultView;

            // The label's count comes from a separate COUNT(*) over the same table.
            lblNum.Text = "记录数 共有：(" + SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text
                , "select count(*) from py_yyfbsz") + ")条";
            #region 绑定数据
            dgData.CurrentPageIndex = int.Parse(DataQueryClass.IsNull(Session["page"], "0").ToString());

            dgData.DataSource = dvTerm;
            try
            {
                dgData.DataBind();
            }
            catch
            {
                dgData.CurrentPageIndex = dgData.PageCount - 1;
                dgData.DataBind();
            }

            #endregion
        }

        #region 排序

        #endregion

        private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // An index of -1 leaves no row in edit mode.
            dgData.EditItemIndex = -1;
            BindData();
        }

        private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // The row only appears in edit mode after the rebind, which renders it with its edit
            // template.
            dgData.EditItemIndex = e.Item.ItemIndex;
            BindData();
        }

        private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            if (dgData.EditItemIndex >= 0)
            {
                // Ignores events from items outside the current page's data rows.
                if (e.Item.ItemIndex < 0 || e.Item.ItemIndex >= dgData.Items.Count)
                    return;
                // These IDs must exist in the edit template; otherwise FindControl returns null
                // and the .Text access fails. The key bjlbm is read from a Label, so it cannot be
                // edited.
                Label txtIndex = (Label)e.Item.FindControl("lblbjlbm1");

                TextBox txtbjlb = (TextBox)e.Item.FindControl("txtbjlb1");

                TextBox txtzgf = (TextBox)e.Item.FindControl("txtzgf1");

                TextBox txtzdf = (TextBox)e.Item.FindControl("txtzdf1");

                TextBox txtbfb = (TextBox)e.Item.FindControl("txtbfb1");

                TextBox txtkcbh = (TextBox)e.Item.FindControl("txtkcbh1");


                // Only the category name is checked. Other fields are sent as the text entered,
                // and a value a column cannot take raises an error that is handled below.
                if (txtbjlb.Text == "")
                {
                    Response.Write("<script language=javascript>alert('班级类别不可为空!');</script>");
                    return;
                }
                try
                {
                    if (this.dgData.EditItemIndex >= 0)
                    {
                        string strsql = "";

                        strsql = "update py_yyfbsz set bjlb=@bjlb,zgf=@zgf,zdf=@zdf,bfb=@bfb,kcbh=@kcbh where bjlbm=@bjlbm";

                        SqlParameter[] param = {
                            new SqlParameter("@bjlb", txtbjlb.Text),
                            new SqlParameter("@zgf", txtzgf.Text),
                            new SqlParameter("@zdf", txtzdf.Text),
                            new SqlParameter("@bfb", txtbfb.Text),
                            new SqlParameter("@kcbh", txtkcbh.Text),
                            new SqlParameter("@bjlbm", txtIndex.Text)
                        };

                        // bjlbm selects the row. If no row matches, nothing changes and no message
                        // is shown.
                        SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, strsql, param);
                    }
                }
                catch (Exception ex)
                {
                    // Escapes the message for a single-quoted JavaScript string. Backslashes are
                    // replaced first so the ones added later stay single, and < and > become \x3c
                    // and \x3e so the text cannot close the script element. Returning here keeps
                    // the row in edit mode.
                    Response.Write("<script language=javascript>alert('" + ex.Message.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\"", "\\\"").Replace("<", "\\x3c").Replace(">", "\\x3e").Replace("\r", "\\r").Replace("\n", "\\n") + "');</script>");
                    return;
                }
            }
            // Reached after a successful update, or when no row was in edit mode. It leaves edit
            // mode and reloads the table.
            dgData.EditItemIndex = -1;
            BindData();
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
            this.btnfb.Click += new System.EventHandler(this.btnfb_Click);
            this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
            this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
            this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        private void btnfb_Click(object sender, System.EventArgs e)
        {
            lblInfo.Visible = true;

            SqlParameter[] param={new SqlParameter("@nj",SqlDbType.VarChar)};

            
            // @nj takes the selected year text from drpnj, such as a four-digit year.
            param[0].Value = drpnj.SelectedValue;


            // The procedure's first result set feeds the summary grid.
            DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.StoredProcedure,"py_xwyyfb_proc", param).Tables[0];

            dgDataTj.DataSource = dt.DefaultView;
            dgDataTj.DataBind();

            #region 绑定数据
            // dgData is reloaded after the procedure call, so it shows py_yyfbsz as it stands at
            // that point.
            BindData();

            #endregion
            // The first summary row, if any, is highlighted.
            if (dgDataTj.Items.Count > 0)
            {
                dgDataTj.Items[0].ForeColor = Color.Red;
                dgDataTj.Items[0].Font.Bold = true;
            }
        }

    }
}
