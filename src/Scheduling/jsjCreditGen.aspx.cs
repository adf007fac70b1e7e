/*
 * Lists py_jsjmxmd records with each student's name, college and major, filtered by grade, college
 * and student number. The user can sort, page and delete them, and run p_jsjmxxfsc_proc for a
 * grade. BindSQL builds the query from the filters, and BindData binds it using the sort kept in
 * Session["jsjList"] and the page kept in Session["page"]. The search, sort, page, grade-change
 * and delete handlers update those keys or the table and then call BindData again.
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
    /// <summary>
    /// This page derives directly from System.Web.UI.Page, while the other two pages here use
    /// PageBase.
    /// </summary>
    public class jsjCreditGen : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.DropDownList GradeDropDown;
        protected System.Web.UI.WebControls.TextBox StudentIdBox;
        protected System.Web.UI.WebControls.ImageButton btnSearch;
        protected System.Web.UI.WebControls.Button button1;
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected SearchYx SearchYx1;

        #region 页面加载
        private void Page_Load(object sender, System.EventArgs e)
        {
            if(!this.Page.IsPostBack)
            {
                // BindData runs after BindDrop because BindSQL reads GradeDropDown. The grades are
                // listed highest nj first with no empty entry, so the first load already filters
                // to the top grade.
                BindDrop();
                BindData();
            }
        }
        #endregion
        #region 绑定下拉框
        private void BindDrop() 
        {
            GradeDropDown.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, "SELECT DISTINCT  nj FROM xj order by nj desc");
            GradeDropDown.DataTextField = "nj";
            GradeDropDown.DataValueField = "nj";
            GradeDropDown.DataBind();
            SearchYx1.BindDrop(true);
        }
        #endregion

        #region 绑定数据
        private void BindData()
        {
            DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BindSQL()).Tables[0].DefaultView;
            // The count covers the whole result, not only the rows on the current page.
            lblNum.Text="记录数共有：(" + dv.Count + ")条";
            dv.Sort = LogicLayer.DataQueryClass.IsNull(Session["jsjList"],"").ToString();
            // Session["page"] is the same key the score entry page reads, so a page index set here
            // carries over there.
            dgData.CurrentPageIndex =int.Parse(LogicLayer.DataQueryClass.IsNull(Session["page"],"0").ToString()) ;
            dgData.DataSource=dv;
            try
            {
                dgData.DataBind();
            }
            catch
            {
                // When the stored page index is out of range, the grid goes back to the first
                // page.
                dgData.CurrentPageIndex=0;
                dgData.DataBind();
            }
        }

        #endregion

        private static string EscapeSql(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        #region 构造SQL语句
        private string BindSQL()
        {
            string strSQL="select a.xh,d.xm,b.xsmc,c.zymc from py_jsjmxmd a  ";
            strSQL=strSQL + " join py_xs b on (select yxsh from xj where xh=a.xh)=b.xsbh";
            strSQL=strSQL + " left outer join v_zy c on (select left(xsfl,1)+zydm from xj where xh=a.xh)=c.id ";
            // The condition 1=1 lets each optional filter below begin with " and".
            strSQL=strSQL + " left outer join xj d on a.xh=d.xh where 1=1 ";
            if(GradeDropDown.SelectedValue!="")
            {
                // The d.nj and d.yxsh tests sit in the WHERE clause, so whenever either filter is
                // set, rows with no matching xj row are dropped despite the outer join.
                strSQL=strSQL + " and d.nj='" + EscapeSql(GradeDropDown.SelectedValue)  + "'";
            }
            if(this.SearchYx1.yxValue!="")
            {
                strSQL=strSQL + " and d.yxsh='" + EscapeSql(this.SearchYx1.yxValue) + "'";
            }
            if(StudentIdBox.Text.Trim()!="")
            {
                strSQL=strSQL + " and a.xh='" + EscapeSql(StudentIdBox.Text) + "'";
            }
            strSQL=strSQL + " order by a.xh";
            return strSQL;
        }
        #endregion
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
            this.GradeDropDown.SelectedIndexChanged += new System.EventHandler(this.GradeDropDown_SelectedIndexChanged);
            this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
            this.button1.Click += new System.EventHandler(this.button1_Click);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindData();
        }

        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            // Clicking the same column again toggles the direction. "xh" becomes "xh desc". On a
            // third click, "xh desc" differs from "xh", so the sort goes back to "xh".
            if(LogicLayer.DataQueryClass.IsNull(Session["jsjList"],"").ToString()==e.SortExpression)
                Session["jsjList"]=e.SortExpression + " desc";
            else
                Session["jsjList"]=e.SortExpression;
            BindData();
        }

        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            Session["page"]=e.NewPageIndex;
            BindData();
        }

        private void button1_Click(object sender, System.EventArgs e)
        {
            SqlParameter[] parms = new SqlParameter[1];
            parms[0] = new SqlParameter("@nj",SqlDbType.VarChar);
            parms[0].Value = GradeDropDown.SelectedValue;
            // The grid is not rebound after the procedure runs, so any rows it creates appear only
            // after the next search, sort or page change.
            SqlData.ExecuteNonQuery( DbConfig.GetSetting(),CommandType.StoredProcedure, "p_jsjmxxfsc_proc", parms);
            PageCtrl.ShowMessage(this,"计算机免修学分生成完毕！");
        
        }

        private void GradeDropDown_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            Label lbl=(Label)e.Item.FindControl("lbluserid");
            SqlParameter[] parms = new SqlParameter[1];
            // Every py_jsjmxmd row whose xh equals the trimmed text of the item's lbluserid label
            // is deleted before the grid is rebound.
            parms[0] = new SqlParameter("@xh", lbl.Text.Trim());
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text, "delete from py_jsjmxmd where xh=@xh", parms);
            BindData();
        }
    }
}
