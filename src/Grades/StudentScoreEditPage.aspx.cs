/*
 * Adds one score for a student and course and records the course in that student's plan. First
 * load fills the course from Session keys "xscjxgkcbh" and "xscjxgkcmc", binds the lists, picks
 * the score input from py_kc.sj, takes the student number from a Session key chosen by the "exit"
 * query value and looks up the name. cmdAdd_Click writes a py_cj row and replaces the py_pyjh row
 * for the student and course in one transaction, then clears the two course keys and returns to
 * the page that "exit" names. Changing the score type presets the score box, and changing the
 * course code reloads the course's name, credit and input mode.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using LogicLayer;
using GmisData;
using System.Data.SqlClient;




/******************************
 * 页面提交方式：非Ajax
 * 功能：学生成绩添加
 ************************************/

namespace Gmis.Grades
{
    public class StudentScoreEditPage : Nsoft.Common.PageBase
    {
        protected System.Web.UI.WebControls.LinkButton cmdAdd;
        protected System.Web.UI.WebControls.TextBox txtStudentId;
        protected System.Web.UI.WebControls.TextBox txtStudentName;
        protected System.Web.UI.WebControls.TextBox txtycj;
        protected System.Web.UI.WebControls.TextBox txtxgr;
        protected System.Web.UI.WebControls.TextBox txtxgrq;
        protected System.Web.UI.WebControls.TextBox txtCourseName;
        protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator1;
        protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
        protected System.Web.UI.WebControls.ValidationSummary valSum;
        /// <summary>
        /// Picks the pass mark column and supplies the '1' or '0' stored as xwk in py_cj and as
        /// xklx in py_pyjh.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox chkIsDegreeCourse;
        protected System.Web.UI.WebControls.TextBox txtCourseCredit;
        protected System.Web.UI.WebControls.DropDownList ddlScoreType;
        protected System.Web.UI.WebControls.DropDownList ddlTerm;
        protected System.Web.UI.WebControls.TextBox txtRemark;
        protected System.Web.UI.WebControls.DropDownList ddlStudyTerm;
        protected System.Web.UI.WebControls.TextBox txtPublicElectiveScore;
        protected System.Web.UI.WebControls.CheckBox chkIsDegree;
        protected System.Web.UI.WebControls.LinkButton LinkExit;
        protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator3;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        /// <summary>
        /// Used instead of txtScore when the course's sj is not "0"; its selected value is stored
        /// as the score.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList ddlScoreEntry;
        protected System.Web.UI.WebControls.TextBox txtScore;
        protected System.Web.UI.WebControls.TextBox txtCourseCode;

        #region 页面加载事件
        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                //编辑课程
                txtCourseCode.Text = Nsoft.Common.PageBase.ts.IsNull(Session["xscjxgkcbh"],"").ToString();
                txtCourseName.Text = Nsoft.Common.PageBase.ts.IsNull(Session["xscjxgkcmc"], "").ToString();
                // BindDrop reads txtCourseCode to fill the credit, so the code has to be set
                // first.
                BindDrop();
                // A course with no sj value counts as "0" and gets the free text score box; any
                // other value shows the score entry list.
                string cjfs = Nsoft.Common.PageBase.ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select sj from py_kc where kcbh=@kcbh", new SqlParameter("@kcbh", txtCourseCode.Text.Trim())), "0").ToString();
                if (cjfs == "0")
                {
                    txtScore.Visible = true;
                    ddlScoreEntry.Visible = false;
                }
                else
                {
                    txtScore.Visible = false;
                    ddlScoreEntry.Visible = true;
                }

                // Each exit value names the Session key holding the student number; for any other
                // value the number stays blank.
                if (Request.QueryString["exit"] == "xls")
                {
                    txtStudentId.Text = Nsoft.Common.PageBase.ts.IsNull(Session["xscjxg_xh"], "").ToString();
                }
                if (Request.QueryString["exit"] == "zyxws")
                {
                    txtStudentId.Text = Nsoft.Common.PageBase.ts.IsNull(Session["zyxwscjxg_xh"], "").ToString();
                }
                if (Request.QueryString["exit"] == "jxs")
                {
                    txtStudentId.Text = Nsoft.Common.PageBase.ts.IsNull(Session["jxscj_xh"], "").ToString();
                }

                string xm;
                // The name is looked up in xj first and, when empty there, in xj_jxsjbxx. When
                // neither has it an alert script is written into the response and the rest of the
                // page still renders.
                xm = Nsoft.Common.PageBase.ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select xm from  xj where xh=@xh", new SqlParameter("@xh", txtStudentId.Text)), "").ToString();
                if (xm == "")
                {      //判断是否存在于学籍表
                    if (Nsoft.Common.PageBase.ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select xm from xj_jxsjbxx where xh=@xh", new SqlParameter("@xh", txtStudentId.Text)), "").ToString() == "")
                    {
                        Response.Write("<script>alert('没有该学生信息!,请联系管理员!');</script>");
                    }
                    else
                    {       //如果该学生不存在于学籍,则到进校生基本信息注册中查找学生.
                        // Runs the same query as the check above a second time to get the name.
                        txtStudentName.Text = SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select xm from xj_jxsjbxx where xh=@xh", new SqlParameter("@xh", txtStudentId.Text)).ToString();
                    }
                }
                else
                {
                    txtStudentName.Text = xm;
                }
            }
        }
        #endregion

        #region 绑定下拉列表
        private void BindDrop()
        {
            // Score type names are shown; the value, cjsxm, is what the save sends as @cjsx and
            // what drocjsx_SelectedIndexChanged compares.
            ddlScoreType.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from dm_cjsx").Tables[0].DefaultView;//分数性质
            ddlScoreType.DataTextField = "cjsx";
            ddlScoreType.DataValueField = "cjsxm";
            ddlScoreType.DataBind();

            // Newest term code first, so the first item is the latest term.
            ddlTerm.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select termCode,termName from py_tabterm order by termcode desc").Tables[0].DefaultView;
            ddlTerm.DataTextField = "termName";
            ddlTerm.DataValueField = "termCode";
            ddlTerm.DataBind();

            // A whole DataSet is given; with no DataMember set the list binds to its first table.
            ddlScoreEntry.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select mc,lrcj from cjlrfs");//成绩录入方式
            ddlScoreEntry.DataTextField = "mc";
            ddlScoreEntry.DataValueField = "lrcj";
            ddlScoreEntry.DataBind();
            // The credit box is left empty when the course has no credit or is not found.
            txtCourseCredit.Text = Nsoft.Common.PageBase.ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select kcxf from py_kc where kcbh=@kcbh", new SqlParameter("@kcbh", txtCourseCode.Text.Trim())), "").ToString();
        }
        #endregion
        private LogicLayer.Student2 xj = new LogicLayer.Student2();
        #region Web 窗体设计器生成的代码

        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        ///		设计器支持所需的方法 - 不要使用代码编辑器修改
        ///		此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            this.LinkExit.Click += new System.EventHandler(this.LinkExit_Click);
            this.ddlScoreType.SelectedIndexChanged += new System.EventHandler(this.drocjsx_SelectedIndexChanged);
            this.txtCourseCode.TextChanged += new System.EventHandler(this.txtkcbh_TextChanged);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        #region 保存事件
        private void cmdAdd_Click(object sender, System.EventArgs e)
        {
            string strsql = "";
            string cjsx = "";                                         //分数属性
            // sj and kclbm are read on their own connections before the transaction starts; a
            // missing sj counts as "0".
            string sj = Nsoft.Common.PageBase.ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select sj from py_kc where kcbh=@kcbh", new SqlParameter("@kcbh", txtCourseCode.Text.Trim())), "0").ToString();
            string kclbm = SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select kclbm from py_kc where kcbh=@kcbh", new SqlParameter("@kcbh", txtCourseCode.Text.Trim())).ToString();
            string hcj = "";
            // Example: a course with sj "0" saves the typed text, say "85"; any other sj saves the
            // chosen entry's lrcj value.
            if (sj == "0")
            {
                hcj = txtScore.Text;
            }
            else
            {
                hcj = ddlScoreEntry.SelectedValue;
            }

            string xw = "";
            if (chkIsDegreeCourse.Checked == true)
            {
                xw = "1";
            }
            else
            {
                xw = "0";
            }

            //实例化连接库
            SqlConnection objConnection = new SqlConnection(DbConfig.GetSetting());
            // Both writes below run through objTranss, so they are committed or rolled back
            // together, and finally closes the connection on every path, the early return
            // included.
            objConnection.Open();
            SqlTransaction objTranss = objConnection.BeginTransaction();
            try
            {
                cjsx = ddlScoreType.SelectedValue;

                string xwsqyxcj = "0";
                string jgcj = "0";

                // Degree courses use xwkjgcj as pass mark and others fxwkjgcj; a null column
                // becomes 60.
                if (chkIsDegreeCourse.Checked == true)
                {
                    jgcj = Nsoft.Common.PageBase.ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select xwkjgcj from py_kc where kcbh=@kcbh", new SqlParameter("@kcbh", txtCourseCode.Text)), "60").ToString();
                }
                else
                {
                    jgcj = Nsoft.Common.PageBase.ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select fxwkjgcj from py_kc where kcbh=@kcbh", new SqlParameter("@kcbh", txtCourseCode.Text.Trim())), "60").ToString();
                }
                // Reached only when the column holds an empty string, since null has already
                // become 60.
                if (jgcj.ToString() == "")
                {
                    PageCtrl.ShowMessage(this, "该门课程的[学位课程及格成绩]及[非学位课程及格成绩]必须在课程库中维护！");
                    return;
                }

                strsql = " insert into py_cj(xh,termcode,xxxq,kcbh,bjid,cj,kcxf,cjsx,kslx,xklx,gghcj,xwbj,bz,xwk) values ";
                strsql += " (@xh,@termcode,@xxxq,";
                // Example: score 58 against pass mark 60 stores credit '0'; 60 or more stores the
                // credit box value. A score or pass mark that is no number makes decimal.Parse
                // throw, and the catch rolls back and shows the error.
                if (decimal.Parse(hcj) >= decimal.Parse(jgcj))
                {
                    // bjid is stored as an empty string in both branches.
                    strsql += "@kcbh" + ",'',";                    //班级id 
                    strsql += "@cj,@kcxf,'" + xwsqyxcj.Trim() + "',";
                }
                else//不及格
                {
                    strsql += "@kcbh" + ",'',";                    //班级id 
                    strsql += "@cj,'0','" + xwsqyxcj.Trim() + "',";
                }
                // xklx and xwbj are always stored as '1'. xwk is '1' or '0' from the degree-course
                // box.
                strsql += "@cjsx,'1',@gghcj,'1',@bz,'" + xw + "')";

                SqlParameter[] cjParams = new SqlParameter[] {
                    new SqlParameter("@xh", txtStudentId.Text),
                    new SqlParameter("@termcode", ddlTerm.SelectedValue),
                    new SqlParameter("@xxxq", ddlStudyTerm.SelectedValue),
                    new SqlParameter("@kcbh", txtCourseCode.Text.Trim()),
                    new SqlParameter("@cj", hcj),
                    new SqlParameter("@kcxf", txtCourseCredit.Text),
                    new SqlParameter("@cjsx", cjsx),
                    new SqlParameter("@gghcj", Nsoft.Common.PageBase.ts.IsNull(txtPublicElectiveScore.Text, 0)),
                    new SqlParameter("@bz", txtRemark.Text)
                };
                SqlData.ExecuteNonQuery(objTranss, CommandType.Text, strsql, cjParams);

                // Deleting first leaves exactly one py_pyjh row for the student and course after
                // the save, whether or not one existed. The degree flag xw goes into xklx and the
                // course category kclbm into kclx.
                strsql = " delete from py_pyjh where xh=@xh and kcbh=@kcbh ";
                strsql += "insert into py_pyjh (xh,kcbh,xklx,kcxf,xxxq,kclx)";
                strsql += "select @xh,@kcbh,'" + xw + "',@kcxf,@xxxq,@kclx ";

                SqlParameter[] pyjhParams = new SqlParameter[] {
                    new SqlParameter("@xh", txtStudentId.Text),
                    new SqlParameter("@kcbh", txtCourseCode.Text),
                    new SqlParameter("@kcxf", txtCourseCredit.Text),
                    new SqlParameter("@xxxq", ddlStudyTerm.SelectedValue),
                    new SqlParameter("@kclx", kclbm)
                };
                // Same transaction as the py_cj insert; if this fails the score row is rolled back
                // as well.
                SqlData.ExecuteNonQuery(objTranss, CommandType.Text, strsql, pyjhParams);
                //提交处理
                objTranss.Commit();
                // The course keys are cleared only after a successful commit, so a failed save
                // leaves them for another try.
                Session.Remove("xscjxgkcbh");
                Session.Remove("xscjxgkcmc");
                // Redirect with false does not end the response, so no ThreadAbortException
                // reaches the catch, which would otherwise try to roll back the committed
                // transaction.
                if (Request.QueryString["exit"] == "xls")
                {
                    Response.Redirect("xscjxg.aspx", false);
                }
                if (Request.QueryString["exit"] == "zyxws")
                {
                    Response.Redirect("MajorDegreeGradeEditPage.aspx", false);
                }
                if (Request.QueryString["exit"] == "jxs")
                {
                    Response.Redirect("../Publication/jxscjSearch.aspx", false);
                }

            }
            catch (Exception ex)
            {
                //显示出错信息
                objTranss.Rollback();
                // The rollback comes before the message; the exception text is shown to the user.
                PageCtrl.ShowMessage(this, "保存出错!错误信息:" + ex.Message);
            }
            finally
            {
                // Runs after the commit, the rollback and the early return alike.
                objConnection.Close();
            }

        }
        #endregion

        #region 退回排课加载页次事件
        private void LinkExit_Click(object sender, System.EventArgs e)
        {
            // Returns to the page named by exit without saving; any other exit value leaves the
            // user on this page.
            if (Request.QueryString["exit"] == "xls")
            {
                Response.Redirect("xscjxg.aspx");
            }
            if (Request.QueryString["exit"] == "zyxws")
            {
                Response.Redirect("MajorDegreeGradeEditPage.aspx");
            }
            if (Request.QueryString["exit"] == "jxs")
            {
                Response.Redirect("../Publication/jxscjSearch.aspx");
            }
        }
        #endregion

        #region 成绩属性改变事件
        private void drocjsx_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Type "3" fixes the score at 90, types "2" and "4" fix it at 0, and "1", "5", "6" and
            // "7" clear the box for typing; any other value leaves the box as it is.
            if (ddlScoreType.SelectedValue == "3")
            {
                txtScore.Text = "90";
                txtScore.Enabled = false;
            }
            if ((ddlScoreType.SelectedValue == "2") || (ddlScoreType.SelectedValue == "4"))
            {
                txtScore.Text = "0";
                txtScore.Enabled = false;
            }
            if ((ddlScoreType.SelectedValue == "1") || (ddlScoreType.SelectedValue == "5") || (ddlScoreType.SelectedValue == "6") || (ddlScoreType.SelectedValue == "7"))
            {
                txtScore.Text = "";
                txtScore.Enabled = true;
            }
        }
        #endregion

        #region 文本框改变相应的内容
        private void txtkcbh_TextChanged(object sender, System.EventArgs e)
        {
            // An unknown code only shows a message; name, credit and input mode keep their
            // previous values.
            if (SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select count(kcbh) from py_kc where kcbh=@kcbh", new SqlParameter("@kcbh", txtCourseCode.Text.Trim())).ToString() == "0")
            {
                PageCtrl.ShowMessage(this, "请输入正确的课程编号！");
            }
            else
            {
                // Name and credit come from py_kc, blank when the column is null.
                txtCourseName.Text = Nsoft.Common.PageBase.ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select kcmc from py_kc where kcbh=@kcbh", new SqlParameter("@kcbh", txtCourseCode.Text.Trim())), "").ToString();
                txtCourseCredit.Text = Nsoft.Common.PageBase.ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select kcxf from py_kc where kcbh=@kcbh", new SqlParameter("@kcbh", txtCourseCode.Text.Trim())), "").ToString();

                // Same rule as Page_Load: sj "0" or null shows the text box, anything else the
                // entry list.
                string cjfs = Nsoft.Common.PageBase.ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select sj from py_kc where kcbh=@kcbh", new SqlParameter("@kcbh", txtCourseCode.Text.Trim())), "0").ToString();
                if (cjfs == "0")
                {
                    txtScore.Visible = true;
                    ddlScoreEntry.Visible = false;
                }
                else
                {
                    txtScore.Visible = false;
                    ddlScoreEntry.Visible = true;
                }
            }
        }
        #endregion
    }
}
