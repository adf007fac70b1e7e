/*
 * Edits one record of the xw_fwhxx table for the key passed in the query string, shown here as the
 * xh value. On the first request, Page_Load binds the xk_xwh dropdown and then fills every control
 * from one joined query. cmdAdd_Click checks a vote ratio, copies the controls into an
 * xw_fwhxxDetails object and passes it to DegreeAwardManager.Update. search_Click opens a separate
 * search page in a new browser window for the number currently in txtxh. The controls are fields
 * that the page markup binds by ID, and InitializeComponent wires the two buttons and the Load
 * handler.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using LogicLayer;
using Nsoft.Common;

namespace Gmis.Degree
{
    /// <summary>
    /// fwhtlgjscedit 的摘要说明。
    /// </summary>
    public class fwhtlgjscedit : PageBase
    {
        protected LinkButton cmdAdd;
        protected HyperLink lnkExit;
        protected TextBox txtfbdw;
        protected RequiredFieldValidator Requiredfieldvalidator4;
        protected TextBox txtfj;
        protected HyperLink linkfj;
        protected TextBox txtfbrq;
        protected RequiredFieldValidator Requiredfieldvalidator2;
        protected ValidationSummary valSum;
        protected TextBox txtxh;
        protected TextBox txtxm;
        protected TextBox txtjsrs;
        protected TextBox txtbdrs;
        protected TextBox txtfjsrs;
        protected TextBox txtyjyrs;
        protected TextBox txtqtrs;
        protected TextBox txtlwtm;
        protected TextBox txtcjtprs;
        protected TextBox txtwjccqk;
        protected TextBox txtsxwyytkcj;
        protected DropDownList txtxwsyyf;
        protected TextBox txtwkjsjdjzs;
        protected TextBox txtcxrs;
        protected TextBox txtyxxf;
        protected TextBox txttyrs;
        protected TextBox txtyxxf1;
        protected TextBox txtbtyrs;
        protected TextBox txtzgf;
        protected TextBox txtqqrs;
        protected TextBox txtzdf;
        protected TextBox txtsynd;
        protected TextBox txtpjf;
        protected RegularExpressionValidator RegularExpressionValidator12;
        protected DropDownList txtxwhdm;
        protected DropDownList txtxwsyyf1;
        protected RadioButtonList droSHJG;
        protected DropDownList dropc;
        protected TextBox txtbz;
        protected TextBox txtxwlxvalue;
        protected TextBox txtxwlxtext;
        protected TextBox txtzyvalue;
        protected TextBox txtzytext;
        protected TextBox txtdsvalue;
        protected TextBox txtdstext;
        protected DropDownList txtlwdbcj;
        protected Label lblydrs;
        protected LinkButton search;
        protected HtmlInputFile filefj;

        /// <summary>
        /// Loading happens only on the first GET, so a postback keeps what the user typed. BindDrop
        /// runs before the record is read because the xwhdm selection loop below can only select
        /// among items that are already bound.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            if(!Page.IsPostBack)
            {
                // 在此处放置绑定数据的用户代码
                BindDrop();
								// If the id parameter is missing or empty, no record is loaded and
								// the form stays blank apart from the bound dropdown.
								if(ts.IsNull(Request.QueryString["id"],"").ToString()!="") 
                {
                    SqlParameter[] myparameters=new SqlParameter[]
                    {
                        new SqlParameter("@xh",ts.IsNull(Request.QueryString["id"],"").ToString()),
                    };
										// The left join keeps the xw_fwhxx row even when no xk_xwh
										// row matches, in which case xwhmc is null. lwdbcj comes
										// from a scalar subquery on xw_lwdbxx for the same xh.
										string strSQl="select a.xh,a.xm,a.xwhdm,b.xwhmc,a.xwlxm,a.xwlx,a.dsbh,a.dsxm,a.zydm,a.zymc,a.lwtm,a.wjccqk,a.sxwyytkcj,a.wkjsjdjzs,";
                    strSQl+="a.yxxf,a.yxxf1,a.zgf,a.zdf,a.pjf,a.jsrs,a.bdrs,a.fjsrs,a.yjyrs,a.qtrs,a.cjtprs,lwdbcj=(select dbcj from xw_lwdbxx where xh=a.xh),a.xwsyyf,a.xwsyyf1,";
                    strSQl+="a.cxrs,a.tyrs,a.btyrs,a.qqrs,a.synd,a.pc,a.shjg,a.bz from";
										strSQl+=" xw_fwhxx a left join xk_xwh b on a.xwhdm=b.xwhbh where a.xh=@xh";
										// Only the first result table is used, and only its first
										// row is read below.
										DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSQl,myparameters).Tables[0];
                    if(dt.Rows.Count==0)
                    {
                        // With no matching row, the user goes back to the list page with status=0.
                        // Response.Redirect(url) ends the response, so the filling code below does
                        // not run.
                        Response.Redirect("SubcommitteeReviewPage.aspx?status=0");
                    }
                    else
                    {
                        // Values are compared as strings. If no item matches, the list keeps its
                        // default selection. The same pattern is used for lwdbcj, xwsyyf, xwsyyf1
                        // and pc.
                        for( int i=0;i<txtxwhdm.Items.Count;i++)
                            if(txtxwhdm.Items[i].Value== ts.IsNull(dt.Rows[0]["xwhdm"],"").ToString())
                                txtxwhdm.Items[i].Selected=true;
                        //审核结果 1：通过，0：没有通过
                        if(dt.Rows[0]["shjg"].ToString()=="0")        
                            droSHJG.Items[1].Selected =true;
                        else
                            droSHJG.Items[0].Selected =true;
												// Text fields get the stored values as plain strings
												// with no formatting, so numbers appear exactly as
												// the database returns them.
												txtxh.Text=ts.IsNull(dt.Rows[0]["xh"],"").ToString();
                        txtxm.Text =ts.IsNull(dt.Rows[0]["xm"],"").ToString();
                        txtxwlxtext.Text =ts.IsNull(dt.Rows[0]["xwlx"],"").ToString();
                        txtxwlxvalue.Text =ts.IsNull(dt.Rows[0]["xwlxm"],"").ToString();
                        txtzytext.Text =ts.IsNull(dt.Rows[0]["zymc"],"").ToString();
                        txtzyvalue.Text =ts.IsNull(dt.Rows[0]["zydm"],"").ToString();
                        txtdstext.Text =ts.IsNull(dt.Rows[0]["dsxm"],"").ToString();
                        txtdsvalue.Text =ts.IsNull(dt.Rows[0]["dsbh"],"").ToString();
                       
                        txtlwtm.Text =ts.IsNull(dt.Rows[0]["lwtm"],"").ToString();
                        txtwjccqk.Text =ts.IsNull(dt.Rows[0]["wjccqk"],"").ToString();
                        txtsxwyytkcj.Text =ts.IsNull(dt.Rows[0]["sxwyytkcj"],"").ToString();
                        txtwkjsjdjzs.Text =ts.IsNull(dt.Rows[0]["wkjsjdjzs"],"").ToString();
                        txtyxxf.Text =ts.IsNull(dt.Rows[0]["yxxf"],"").ToString();
                        txtyxxf1.Text =ts.IsNull(dt.Rows[0]["yxxf1"],"").ToString();
                        txtzgf.Text =ts.IsNull(dt.Rows[0]["zgf"],"").ToString();
                        txtzdf.Text =ts.IsNull(dt.Rows[0]["zdf"],"").ToString();
                        txtpjf.Text =ts.IsNull(dt.Rows[0]["pjf"],"").ToString();
                        txtjsrs.Text =ts.IsNull(dt.Rows[0]["jsrs"],"").ToString();
                        txtbdrs.Text =ts.IsNull(dt.Rows[0]["bdrs"],"").ToString();
                        txtfjsrs.Text =ts.IsNull(dt.Rows[0]["fjsrs"],"").ToString();
                        txtyjyrs.Text =ts.IsNull(dt.Rows[0]["yjyrs"],"").ToString();
                        txtqtrs.Text =ts.IsNull(dt.Rows[0]["qtrs"],"").ToString();
                        txtcjtprs.Text =ts.IsNull(dt.Rows[0]["cjtprs"],"").ToString();

                        for( int i=0;i<txtlwdbcj.Items.Count;i++)
                            if(txtlwdbcj.Items[i].Value== ts.IsNull(dt.Rows[0]["lwdbcj"],"").ToString())
                                txtlwdbcj.Items[i].Selected=true;
                        //授予或不授予
                        for( int i=0;i<txtxwsyyf.Items.Count;i++)
                            if(txtxwsyyf.Items[i].Value== ts.IsNull(dt.Rows[0]["xwsyyf"],"").ToString())
                                txtxwsyyf.Items[i].Selected=true;
												//授予或不授予
                        for( int i=0;i<txtxwsyyf1.Items.Count;i++)
                            if(txtxwsyyf1.Items[i].Value== ts.IsNull(dt.Rows[0]["xwsyyf1"],"").ToString())
                                txtxwsyyf1.Items[i].Selected=true;
                       
                        txtcxrs.Text =ts.IsNull(dt.Rows[0]["cxrs"],"").ToString();
                        txttyrs.Text =ts.IsNull(dt.Rows[0]["tyrs"],"").ToString();
                        txtbtyrs.Text =ts.IsNull(dt.Rows[0]["btyrs"],"").ToString();
                        txtqqrs.Text =ts.IsNull(dt.Rows[0]["qqrs"],"").ToString();
                        txtsynd.Text =ts.IsNull(dt.Rows[0]["synd"],"").ToString();

                        for( int i=0;i<dropc.Items.Count;i++)
                            if(dropc.Items[i].Value== ts.IsNull(dt.Rows[0]["pc"],"").ToString())
                                dropc.Items[i].Selected=true;
                        txtbz.Text =ts.IsNull(dt.Rows[0]["bz"],"").ToString();
                        // This runs after the xwhdm selection, so it looks up zrs for the loaded
                        // committee. If nothing matched, it uses the first bound item's value.
                        lblydrs.Text=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),System.Data.CommandType.Text,"select zrs from xk_xwh where xwhbh='"+this.txtxwhdm.SelectedValue+"'"),"").ToString();
                    
                    }
                }
            }
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent must run before base.OnInit so that the Load and Click handlers are
        /// attached before the page raises those events.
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
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            this.search.Click += new EventHandler(search_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
        /// <summary>
        /// Binds every xk_xwh row, with xwhbh as the value and xwhmc as the text. Page_Load relies
        /// on this binding having run before it selects a value.
        /// </summary>
        private void BindDrop()
        {
            string strSql="select * from xk_xwh ";
            this.txtxwhdm.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql);
            this.txtxwhdm.DataValueField="xwhbh";
            this.txtxwhdm.DataTextField="xwhmc";
            this.txtxwhdm.DataBind();
           
        }
        /// <summary>
        /// Saves the form. Of all the fields, only tyrs and cxrs are checked as numbers. The other
        /// text fields go to the update unchanged.
        /// </summary>
        private void cmdAdd_Click(object sender, System.EventArgs e)
        {
            decimal deNum1;
            decimal deNum2;
            try
            {
                // decimal.Parse throws on empty or non-numeric input. The catch shows an alert and
                // stops before anything is saved.
                deNum1 = decimal.Parse(this.txttyrs.Text.Trim());
                deNum2 = decimal.Parse(this.txtcxrs.Text.Trim());
            }
            catch
            {
                Response.Write("<script language=javascript>alert('请输入正确数值!');</script>");
                return;
            }
            // deNum3 stays 0 when cxrs is 0 or negative. In that case, choosing "1" in txtxwsyyf1
            // is always rejected.
            decimal deNum3=0;
            if(deNum2>0)
                deNum3 = deNum1/deNum2;
            // Worked examples with cxrs 9: tyrs 5 gives 0.556, which is below 2/3, so "1" is
            // refused. tyrs 7 gives 0.778, so the save proceeds. Any other value of txtxwsyyf1
            // skips the ratio check entirely, and txtxwsyyf is not checked here.
            if( deNum3 < 2m/3m && this.txtxwsyyf1.SelectedValue == "1" )
            {
                Response.Write("<script language=javascript>alert('只有当同意人数占出席人数三分之二以上时,您才能选择建议授予学位!');</script>");
            }
            else
            {
                // Every column loaded in Page_Load is copied back, including the display texts of
                // xwlx, zy and ds taken from their paired text boxes.
                xw_fwhxxDetails myDetails=new xw_fwhxxDetails();
                myDetails.xh=this.txtxh.Text;
                myDetails.xm=this.txtxm.Text;
                myDetails.xwhdm=this.txtxwhdm.SelectedValue;
                myDetails.xwlxm=this.txtxwlxvalue.Text;
                myDetails.xwlx=this.txtxwlxtext.Text;
                myDetails.dsbh=this.txtdsvalue.Text;
                myDetails.dsxm=this.txtdstext.Text;
                myDetails.zydm=this.txtzyvalue.Text;
                myDetails.zymc=this.txtzytext.Text;
                myDetails.lwtm=this.txtlwtm.Text;
                myDetails.wjccqk=this.txtwjccqk.Text;
                myDetails.sxwyytkcj=this.txtsxwyytkcj.Text;
                myDetails.wkjsjdjzs=this.txtwkjsjdjzs.Text;
                myDetails.yxxf=this.txtyxxf.Text;
                myDetails.yxxf1=this.txtyxxf1.Text;
                myDetails.zgf=this.txtzgf.Text;
                myDetails.zdf=this.txtzdf.Text;
                myDetails.pjf=this.txtpjf.Text;                
                myDetails.jsrs=this.txtjsrs.Text;             
                myDetails.bdrs=this.txtbdrs.Text;
                myDetails.fjsrs=this.txtfjsrs.Text;
                myDetails.yjyrs=this.txtyjyrs.Text;
                myDetails.qtrs=this.txtqtrs.Text;
                myDetails.cjtprs=this.txtcjtprs.Text;
                myDetails.lwdbcj=this.txtlwdbcj.SelectedValue;
                myDetails.xwsyyf=this.txtxwsyyf.SelectedValue;
                myDetails.xwsyyf1=this.txtxwsyyf1.SelectedValue;
                myDetails.cxrs=this.txtcxrs.Text;
                myDetails.tyrs=this.txttyrs.Text;
                myDetails.btyrs=this.txtbtyrs.Text;
                myDetails.qqrs=this.txtqqrs.Text;
                myDetails.synd=this.txtsynd.Text;
                myDetails.pc=this.dropc.SelectedValue;
                myDetails.bz=this.txtbz.Text;
                // shjg is stored as "1" only when the first radio value is "1". Any other
                // selection, or none, stores "0".
                if(this.droSHJG.SelectedValue=="1")
                    myDetails.shjg="1";
                else
                    myDetails.shjg="0";                          
                 try
                {
                    // On success, the user returns to the list page. If Update throws, the catch
                    // below shows the message in an alert, and the page stays with the user's
                    // input intact.
                    new LogicLayer.DegreeAwardManager().Update(myDetails);
                    Response.Redirect("SubcommitteeReviewPage.aspx");
                }
                catch(Exception ex)
                {
                    // The exception message is passed through ts.StringToAlert before it is
                    // embedded in the alert script.
                    Response.Write("<script language=javascript>alert('保存出错!"+ts.StringToAlert(ex.Message)+"');</script>");
                }
            }
            
        }

        private void search_Click(object sender, EventArgs e)
        {
            // The value from txtxh is URL-encoded for the query string and then
            // JavaScript-string-encoded, so it sits safely inside the single-quoted window.open
            // argument. Action=view is passed to the search page, and the window opens at 1000 by
            // 500 with a toolbar, scrollbars and resizing.
            string strUrl1 = "'" + Nsoft.Common.PageBase.UrlBase + "/Degree/fwhcltj_xslwcgSearch.aspx?studentid=" + System.Web.HttpUtility.JavaScriptStringEncode(System.Web.HttpUtility.UrlEncode(this.txtxh.Text)) +"&Action=view','','toolbar=yes,scrollbar=yes;status=yes,resizable=yes,width=1000,height=500'";
            // The script is written into the postback response, so the new window opens when the
            // returned page runs it in the browser.
            Response.Write("<script>window.open(" + strUrl1 + ");</script>");
        }
    }
}
