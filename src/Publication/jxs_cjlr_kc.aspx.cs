/*
 * Enters scores from 0 to 100 for the students of the class chosen in drpbj. The lists bind in the
 * order drpyx, droxq, drpkc, drpbj, because each query filters on the selections above it;
 * changing one list rebinds those below it and then the grid. BuildSQL saves the selection to the
 * jxs_cjlr_kc cookie, which BindDropYx and BindDropKc read back on a first load. CheckCj validates
 * the score boxes and shows the average; Linkbutton2_Click runs it first and then replaces the
 * class's grade rows in one transaction.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;
namespace Gmis.Publication
{
    /// <summary>
    /// jxs_cjlr_kc 的摘要说明。
    /// </summary>
    public class jxs_cjlr_kc : PageBase
    {
        //课程成绩录入
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.Label lblcj;
        protected System.Web.UI.WebControls.LinkButton Linkbutton2;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.WebControls.TextBox txtkcmc;
        protected System.Web.UI.WebControls.TextBox txtkcbh;
        protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
        protected System.Web.UI.WebControls.DropDownList drpyx;
        protected System.Web.UI.WebControls.DropDownList drpkc;
        protected System.Web.UI.WebControls.DropDownList drpbj;
        protected System.Web.UI.WebControls.DropDownList droxq;
        protected System.Web.UI.WebControls.LinkButton Linkbutton1;
        private LogicLayer.py_cjDetails details = new LogicLayer.py_cjDetails();
        private LogicLayer.Grade cj = new LogicLayer.Grade();

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            if (!IsPostBack)
            {
                BindDropYx();
                BindData();
            }
        }

        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        private void BindDropYx()
        {
            // Lists only rows whose xsbh starts with the session's Gmis_LoginUserYx value; that
            // session entry must be set, since ToString on a null entry throws.
            drpyx.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs where xsbh like '" + SqlText(Session["Gmis_LoginUserYx"].ToString()) + "%' order by xsbh").Tables[0].DefaultView;
            drpyx.DataTextField = "xsmc";
            drpyx.DataValueField = "xsbh";
            drpyx.DataBind();
            HttpCookie c = Request.Cookies["jxs_cjlr_kc"];
            // The cookie carries the selection of an earlier request; it is applied before
            // BindDropXq because the term query filters on drpyx.
            if (c != null)
                PageCtrl.SetDrpValue(drpyx, c.Values["yx"]);
            // BindDropXq already rebinds the course and class lists; the two calls after it bind
            // them again against the same selections.
            BindDropXq();
            BindDropKc();
            BindDropBj();
        }
        private void BindDropKc()
        {
            drpkc.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, @"select distinct kcbh,kcbh+' '+kcmc as kcmc from  py_kkbj where termcode='" + SqlText(droxq.SelectedValue) + "' and yx='" + SqlText(drpyx.SelectedValue) + "'").Tables[0].DefaultView;
            drpkc.DataTextField = "kcmc";
            drpkc.DataValueField = "kcbh";
            drpkc.DataBind();
            HttpCookie c = Request.Cookies["jxs_cjlr_kc"];
            if (c != null)
                PageCtrl.SetDrpValue(drpkc, c.Values["kc"]);
            BindDropBj();
        }
        private void BindDropBj()
        {
            drpbj.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, @"select id,bjmc from py_kkbj where termcode='" + SqlText(droxq.SelectedValue) + "' and kcbh='" + SqlText(drpkc.SelectedValue) + "' and yx='" + SqlText(drpyx.SelectedValue) + "'").Tables[0].DefaultView;
            drpbj.DataTextField = "bjmc";
            drpbj.DataValueField = "id";
            drpbj.DataBind();
        }
        private void BindDropXq()
        {
            // Only terms with at least one py_kkbj row for the selected drpyx appear, newest
            // termcode first.
            droxq.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, @"select termcode,termname from py_tabterm where termcode in(select termcode from py_kkbj where yx='" + SqlText(drpyx.SelectedValue) + "') order by termcode desc ").Tables[0].DefaultView;
            droxq.DataTextField = "termname";
            droxq.DataValueField = "termcode";
            droxq.DataBind();
            BindDropKc();
        }
        private void BindData()
        {
            DataView dvdata = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, BuildSQL()).Tables[0].DefaultView;
            this.lblNum.Text = "(共:" + dvdata.Table.Rows.Count.ToString() + "人)";
            // Session["page"] is not reset when a list changes; the catch below moves to the last
            // page when the stored index no longer fits.
            dgData.CurrentPageIndex = int.Parse(PageBase.ts.IsNull(Session["page"], "0").ToString());
            // sPageSize must be numeric text, since int.Parse throws otherwise.
            dgData.PageSize = int.Parse(sPageSize);
            dgData.DataSource = dvdata;
            try
            {
                dgData.DataBind();
            }
            catch
            {
                dgData.CurrentPageIndex = dgData.PageCount - 1;
                dgData.DataBind();
            }
            // Coloring runs after binding over the rendered items: a score above 0 and below 60
            // turns its box red, any other white, and a score of exactly "0" writes 旷考 in red into
            // cell 5. Example: 45 red, 75 white, 0 white with 旷考.
            for (int i = 0; i < dgData.Items.Count; i++)
            {
                System.Web.UI.WebControls.TextBox textBox = ((System.Web.UI.WebControls.TextBox)(dgData.Items[i].FindControl("txtCJ")));
                System.Web.UI.WebControls.DropDownList drp = ((System.Web.UI.WebControls.DropDownList)(dgData.Items[i].FindControl("drpxq")));
                System.Web.UI.WebControls.Label lbl = ((System.Web.UI.WebControls.Label)(dgData.Items[i].FindControl("lblxxxq")));
                if (textBox != null && textBox.Text != "")
                {
                    if (decimal.Parse(textBox.Text) < 60 && decimal.Parse(textBox.Text) > 0)
                        textBox.BackColor = System.Drawing.Color.Red;
                    else
                        textBox.BackColor = System.Drawing.Color.White;

                    if (textBox.Text == "0" || textBox.Text == "")
                    {
                        dgData.Items[i].Cells[5].ForeColor = System.Drawing.Color.Red;
                        dgData.Items[i].Cells[5].Text = "旷考";
                    }
                }

                if (drp != null && lbl != null)
                {
                    // The row's stored xxxq value, shown in lblxxxq, preselects that row's drpxq
                    // list.
                    PageCtrl.SetDrpValue(drp, lbl.Text);
                }
            }

        }

        public string BuildSQL()
        {
            // Every query saves the current selection, so the next first load restores drpyx and
            // drpkc.
            SaveSelCookie();

            string strSQL = "select a.id,a.xh,b.xm,xsmc=(select xsmc from py_xs where xsbh=b.yxsh),";
            strSQL += "zymc=(select mc from py_zy where zydm=b.zydm),a.lb,a.bjid,c.cj,c.xxxq,d.cjsx from py_kkbj_xkjg a ";
            strSQL += " join xj_jxsjbxx b on a.xh=b.xh ";
            // The inner join keeps only enrolments with a matching xj_jxsjbxx student; the left
            // joins keep students without a grade row, whose cj is null.
            strSQL += " left outer join py_cj c on a.bjid=c.bjid and a.xh=c.xh ";
            strSQL += " left outer join dm_cjsx d on c.kslx=d.cjsxm";
            // With no class selected, 1=2 returns no rows but the same columns, so the grid still
            // binds and the and-clause below stays valid.
            if (drpbj.SelectedValue != "")
                strSQL += @" where  a.bjid='" + SqlText(drpbj.SelectedValue) + "'";
            else
                strSQL += " where 1=2 ";
            strSQL += " and a.xh in(select xh from xj_jxsjbxx)";
            strSQL += " order by a.xh";

            return strSQL;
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
            this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
            this.droxq.SelectedIndexChanged += new System.EventHandler(this.droxq_SelectedIndexChanged);
            this.drpkc.SelectedIndexChanged += new System.EventHandler(this.drpkc_SelectedIndexChanged);
            this.drpbj.SelectedIndexChanged += new System.EventHandler(this.drpbj_SelectedIndexChanged);
            this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
            this.Linkbutton2.Click += new System.EventHandler(this.Linkbutton2_Click);
            this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
        }

        private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindData();
        }

        private void Linkbutton2_Click(object sender, System.EventArgs e)
        {
            int i = 0;
            string cjsx = "";
            // Stops on an empty grid or any invalid score; CheckCj has also turned empty boxes
            // into "0", so every decimal.Parse below receives a number.
            if (!CheckCj())
                return;

            LogicLayer.py_kkbjDetails pyDetails = new LogicLayer.py_kkbjDetails();
            LogicLayer.ClassOfferingLogic py = new LogicLayer.ClassOfferingLogic();
            LogicLayer.py_kkbj_xkjgDetails xkDetails;
            LogicLayer.ClassEnrollmentLogic xkjg = new LogicLayer.ClassEnrollmentLogic();
            SqlConnection con = new SqlConnection(DbConfig.GetSetting());
            con.Open();
            SqlTransaction tran = con.BeginTransaction();
            try
            {
                //先根据班级删除该班级下面的成绩
                SqlData.ExecuteNonQuery(tran, CommandType.Text, "delete py_cj where bjid='" + SqlText(drpbj.SelectedValue) + "' and xh in(select xh from xj_jxsjbxx)");
                //将成绩信息插入成绩表中
                for (; i < dgData.Items.Count; i++)
                {
                    System.Web.UI.WebControls.TextBox txt = ((System.Web.UI.WebControls.TextBox)(dgData.Items[i].FindControl("txtCJ")));
                    System.Web.UI.WebControls.DropDownList drp = ((System.Web.UI.WebControls.DropDownList)(dgData.Items[i].FindControl("drpxq")));
                    cjsx = decimal.Parse(txt.Text) == 0 ? "2" : "1";

                    // Cell 8 holds the enrolment id; its bjid yields the class offering, which
                    // supplies kcbh and kcxf.
                    xkDetails = xkjg.GetDetails(dgData.Items[i].Cells[8].Text);
                    pyDetails = py.GetDetails(xkDetails.bjid);
                    //检查培养计划的选课类型，用于完成情况部门检查
                    //如果选了备选课程当备选
                    DataTable dtpyjh = SqlData.ExecuteDataset(tran, CommandType.Text, "select * from py_pyjh where xh='" + SqlText(xkDetails.xh) + "' and kcbh='" + SqlText(pyDetails.kcbh) + "'").Tables[0];


                    // Values are positional: cjsx is written as '0', the 1/2 flag goes to kslx, lb
                    // to xklx, kcxf holds the credit only when the score is at least 60, xwbj is
                    // "1" when credit exceeds zero, and xwk takes xklx from py_pyjh or "0" without
                    // a plan row. Example: score 58 with kcxf 2 gives kcxf 0, xwbj 1, kslx 1.
                    string sqlInsert = " insert into py_cj(xh,termcode,xxxq,kcbh,bjid,cj,kcxf,cjsx,kslx,xklx,xwbj,xwk) values ";
                    sqlInsert += " ('" + SqlText(dgData.Items[i].Cells[2].Text) + "'," + droxq.SelectedValue + ",'" + SqlText(drp.SelectedValue != "" ? drp.SelectedValue : "") + "',";
                    sqlInsert += "'" + SqlText(pyDetails.kcbh) + "'," + xkDetails.bjid + "," + txt.Text + "," + (decimal.Parse(txt.Text) >= 60 ? pyDetails.kcxf : "0") + ",'0','";
                    sqlInsert += cjsx + "','" + SqlText(xkDetails.lb) + "','" + ((decimal.Parse(pyDetails.kcxf) > 0) ? "1" : "0") + "','" + (dtpyjh.Rows.Count > 0 ? SqlText(dtpyjh.Rows[0]["xklx"].ToString()) : "0") + "'";
                    sqlInsert += ")";


                    SqlData.ExecuteNonQuery(tran, CommandType.Text, sqlInsert);
                }
                // The delete and all inserts commit together; a failure before this rolls every
                // row back, keeping the old grades.
                tran.Commit();
                PageCtrl.ShowMessage(this, "保存成功");
                //更新成绩的考试类型
                string sql = "update py_cj set kslx='5' where bjid='" + SqlText(drpbj.SelectedValue) + "' and  xh+kcbh+convert(varchar,termcode) in(select xh+kcbh+convert(varchar,xqbh) from py_cxxsjl where bz='5') ";
                sql += " update py_cj set kslx='6' where bjid='" + SqlText(drpbj.SelectedValue) + "' and  xh+kcbh+convert(varchar,termcode) in(select xh+kcbh+convert(varchar,xqbh) from py_cxxsjl where bz='6') ";
                SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql);
            }
            catch (Exception ex)
            {
                tran.Rollback();
                PageCtrl.ShowMessage(this, "保存出错!错误信息:" + ex.Message);
            }
            finally
            {
                con.Close();
            }
            // Rebinds whether or not the save succeeded, so the grid shows what the database now
            // holds.
            BindData();


        }

        /// <summary>
        /// Returns whether decimal.Parse accepts the text under the current culture: "85.5" gives
        /// true, "abc" or "" false.
        /// </summary>
        public bool CtypeInt(string s)
        {
            decimal t = 0;
            try
            {
                t = decimal.Parse(s);
                return true;
            }
            catch
            {
                return false;
            }
        }

        private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            System.Web.UI.WebControls.TextBox txt = ((System.Web.UI.WebControls.TextBox)(e.Item.FindControl("txtcj")));
            if (txt != null)
            {
                // Rewrites Enter (key code 13) to Tab (9) in the browser, so Enter moves to the
                // next box instead of submitting.
                txt.Attributes.Add("Onkeydown", "if(event.keyCode==13){ event.keyCode=9}");
                // Text that fails to parse lands in the empty catch and leaves the row uncolored;
                // negative scores also turn red here.
                try
                {
                    if (decimal.Parse(txt.Text) < 60 && decimal.Parse(txt.Text) != 0)
                        txt.BackColor = System.Drawing.Color.Red;
                    if (e.Item.Cells[6].Text == "3")
                        e.Item.Cells[5].ForeColor = System.Drawing.Color.Red;
                }
                catch { }
            }
        }

        private void Linkbutton1_Click(object sender, System.EventArgs e)
        {
            // Only validates and shows the average; nothing is saved.
            CheckCj();
        }

        private bool CheckCj()
        {
            // An empty grid returns false, which also stops a save.
            if (dgData.Items.Count <= 0) return false;
            decimal ccj = 0;
            decimal aa = 0;
            int nn = 0;
            for (int i = 0; i < dgData.Items.Count; i++)
            {
                System.Web.UI.WebControls.TextBox txt = ((System.Web.UI.WebControls.TextBox)(dgData.Items[i].FindControl("txtCJ")));

                //如果成绩为空，则填写0
                txt.Text = (txt.Text == "" ? "0" : txt.Text);
                // Unparsable text adds 0 here and then fails the range check below.
                ccj += CtypeInt(txt.Text) ? decimal.Parse(txt.Text) : 0;
                System.Web.UI.WebControls.TextBox txtcj = ((System.Web.UI.WebControls.TextBox)(dgData.Items[i].FindControl("txtCJ")));
                // The first score that is not a number or lies outside 0 to 100 is marked and ends
                // the check at once; earlier rows are already recolored and the average label
                // keeps its old text.
                if (!CtypeInt(txtcj.Text) || decimal.Parse(txtcj.Text) < 0 || decimal.Parse(txtcj.Text) > 100)
                {
                    txtcj.BackColor = System.Drawing.Color.YellowGreen;
                    PageCtrl.ShowMessage(this, "考核成绩出现非法数据(绿色标记部分)，请修正!");
                    return false;
                }
                if (decimal.Parse(txtcj.Text) < 60 && decimal.Parse(txtcj.Text) > 0)
                    txtcj.BackColor = System.Drawing.Color.Red;
                else
                    txtcj.BackColor = System.Drawing.Color.White;

                if (txtcj.Text == "0" || txtcj.Text == "")
                {
                    dgData.Items[i].Cells[5].ForeColor = System.Drawing.Color.Red;
                    dgData.Items[i].Cells[5].Text = "旷考";
                }
                // nn counts zero scores by exact text, so "0.0" counts as an entry although it
                // adds nothing to the sum.
                if (txt.Text == "" || txt.Text == "0")
                    nn++;
            }
            // The average skips zero entries: 80, 0 and 70 give 150 / 2 = 75; when every score is
            // 0, aa stays 0.
            if (dgData.Items.Count - nn > 0)
                aa = Math.Round(ccj / (dgData.Items.Count - nn), 2);
            this.lblcj.Text = "    平均成绩:" + aa.ToString() + "分";

            return true;
        }

        private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // BindDropXq cascades to the course and class lists before the grid is rebound.
            BindDropXq();
            BindData();
        }

        private void drpkc_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindDropBj();
            BindData();
        }

        //作用，保存页面的查询条件：便于入库后，页面状态保持功能
        private void SaveSelCookie()
        {
            HttpCookie c = new HttpCookie("jxs_cjlr_kc");
            c.Values.Add("yx", drpyx.SelectedValue);
            c.Values.Add("kc", drpkc.SelectedValue);
            c.Values.Add("bj", drpbj.SelectedValue);
            // With no Expires set, the cookie lasts only for the browser session; a list with no
            // selection stores an empty string.
            Response.AppendCookie(c);
        }

        private void droxq_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // BindDropKc also rebinds the class list.
            BindDropKc();
            BindData();
        }

        private void drpbj_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindData();
        }


    }
}
