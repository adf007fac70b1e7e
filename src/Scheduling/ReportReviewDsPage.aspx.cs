/*
 * Shows one student's report record, chosen by the xh query value, for review and saves the
 * outcome. On first load BindData fills the labels and text boxes from py_zxsbgdjb. Page_Load then
 * preselects ResultDropDown from the stored xsbgcj in py_sjhjxshdxf. cmdAdd_Click writes both
 * opinions and a status back to py_zxsbgdjb, then inserts or updates the student's result and
 * credit in py_sjhjxshdxf, and returns to xsbglist_dssh.aspx.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Security.Cryptography;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LogicLayer;
using GmisData;
using Nsoft.Common;

namespace Gmis.Scheduling
{
	/// <summary>
	/// ReportReviewDsPage 的摘要说明。
	/// </summary>
    public class ReportReviewDsPage : PageBase
    {

        protected System.Web.UI.WebControls.LinkButton Linkbutton1;
        protected System.Web.UI.WebControls.LinkButton cmdAdd;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.TextBox ReportContentBox;
        protected System.Web.UI.WebControls.TextBox LeaderOpinionBox;
        protected System.Web.UI.WebControls.TextBox DeptOpinionBox;
        protected System.Web.UI.WebControls.ValidationSummary valSum;
        protected System.Web.UI.WebControls.Label TimeLabel;
        protected System.Web.UI.WebControls.Label PlaceLabel;
        protected System.Web.UI.WebControls.Label CreatorLabel;
        protected System.Web.UI.WebControls.Label TitleLabel;
        protected System.Web.UI.WebControls.DropDownList ResultDropDown;
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit TimeInput;


        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            if (!Page.IsPostBack)
            {

                BindData();
                // As in every query on this page, xh has its single quotes doubled before going
                // into the SQL literal.
                DataTable dt_cj = GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,
              "select xsbgcj from py_sjhjxshdxf where xh='" + ts.IsNull(Request.QueryString["xh"], "").ToString().Replace("'", "''") + "'").Tables[0];
                //得到评价成绩
              
                int i = ResultDropDown.Items.Count;
                // i starts at the item count, so when no stored result exists the check below
                // still finds i equal to the count.
                if (dt_cj.Rows.Count > 0)
                {
                    // A match breaks out with i below the count, and no match ends the loop with i
                    // equal to the count. With four items and a value equal to the second item's,
                    // i stops at 1; with no match, i ends at 4.
                    for (i = 0; i < ResultDropDown.Items.Count; i++)
                    {
                        if (ResultDropDown.Items[i].Value == dt_cj.Rows[0]["xsbgcj"].ToString())
                        {
                            ResultDropDown.Items[i].Selected = true;
                            break;
                        }
                    }
                }
                if (i == ResultDropDown.Items.Count)
                {
                    // No stored result or no matching item selects the last item. The list must
                    // hold at least one item, or the index Count - 1 is -1.
                    ResultDropDown.Items[ResultDropDown.Items.Count - 1].Selected = true;
                }
                if (PageBase.xxdm() == "10351")
                {
                    // When PageBase.xxdm() returns 10351 the result is shown but cannot be
                    // changed.
                    ResultDropDown.Enabled = false;
                }
            }
        
        }
        private void BindData ()
        {

            // An empty or missing xh skips loading and leaves the controls as the markup sets
            // them. When several rows match, only the first is shown.
            if (ts.IsNull(Request.QueryString["xh"], "").ToString() != "")
            {
                DataTable dt = GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,
                 "select convert(varchar(10),sj,120) sj,dd,cjry,bgtm,bgnr,zdjsyj,yxyj from py_zxsbgdjb where xh='" +
                 Request.QueryString["xh"].ToString().Replace("'", "''") + "'").Tables[0];
              
                if (dt.Rows.Count > 0)
                {
                   TimeLabel.Text=dt.Rows[0]["sj"].ToString();		
				   PlaceLabel.Text=dt.Rows[0]["dd"].ToString();
				   CreatorLabel.Text=dt.Rows[0]["cjry"].ToString();
				   TitleLabel.Text=dt.Rows[0]["bgtm"].ToString();
				   ReportContentBox.Text=dt.Rows[0]["bgnr"].ToString();
				   LeaderOpinionBox.Text=dt.Rows[0]["zdjsyj"].ToString();
				   DeptOpinionBox.Text=dt.Rows[0]["yxyj"].ToString();
				   
                }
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
         
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        private void cmdAdd_Click(object sender, System.EventArgs e)
        {
            //审核
            string updatezxsbgsh="";

            // Only the value 未审核 writes status 0; every other result, 不合格 included, writes status
            // 1.
            if (ResultDropDown.SelectedValue=="未审核") //不通过
            {
                 updatezxsbgsh = "update py_zxsbgdjb set yxyj='" + this.DeptOpinionBox.Text.Replace("'", "''") + "',zdjsyj='" + this.LeaderOpinionBox.Text.Replace("'", "''") + "',status='0' where xh='" +ts.IsNull(Request.QueryString["xh"],"").ToString().Replace("'", "''") + "'";
            }
            else  //通过
            {
                updatezxsbgsh = "update py_zxsbgdjb set yxyj='" + this.DeptOpinionBox.Text.Replace("'", "''") + "',zdjsyj='" + this.LeaderOpinionBox.Text.Replace("'", "''") + "',status='1' where xh='" + ts.IsNull(Request.QueryString["xh"],"").ToString().Replace("'", "''") + "'";
            }

            GmisData.SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
            updatezxsbgsh);

            //评价成绩
            string xsbgxf = "0";
            //计算总学分
            if (ResultDropDown.SelectedValue != "不合格" && ResultDropDown.SelectedValue != "未审核")
            {
                // Reached for any result other than 不合格 and 未审核, which keep the credit at 0.
                xsbgxf = ts.IsNull(GmisData.SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text,
                    "select zxsbgxf from syspara"), "0").ToString();
            }
            // A count other than 0 means the student already has a row, which is updated;
            // otherwise a new row is inserted.
            if (GmisData.SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text,
                 "select count(*) from py_sjhjxshdxf where xh='" + ts.IsNull(Request.QueryString["xh"], "").ToString().Replace("'", "''") + "'").ToString() != "0")
            {
                GmisData.SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
                    "update py_sjhjxshdxf set xsbgcj='" + ResultDropDown.SelectedValue.Replace("'", "''") + "',xsbgxf='" + xsbgxf + "' where xh='" + ts.IsNull(Request.QueryString["xh"], "").ToString().Replace("'", "''") + "' ");
            }
            else
            {
                // Values are given by position without column names. The table must therefore have
                // ten columns in this order: xh first, result and credit sixth and seventh, the
                // rest NULL.
                GmisData.SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
                    "Insert Into py_sjhjxshdxf select '" + ts.IsNull(Request.QueryString["xh"], "").ToString().Replace("'", "''") + "',null,null,null,null,'" + ResultDropDown.SelectedValue.Replace("'", "''") + "','" + xsbgxf + "',null,null,null");
            }



            Response.Redirect("xsbglist_dssh.aspx");
        }

      
    }
}
