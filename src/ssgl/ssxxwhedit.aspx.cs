/*
 * Edits a single room record of xg_ssgl_ssxx, in insert or update mode chosen only by whether the
 * query string carries an id. On the first request it fills the building and category drop-downs
 * and, in update mode, loads the row into the controls. cmdAdd_Click then builds an INSERT or an
 * UPDATE from all the controls, runs it and redirects to the list page ssxxwh.aspx. The drop-downs
 * must be bound before stored values are selected in them, which is why BindDrop runs first.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using  Nsoft.Common;
using Infragistics.WebUI.WebDataInput;
using GmisData;
namespace Gmis.ssgl
{
    /// <summary>
    /// rkjsedit 的摘要说明。
    /// </summary>
    public class rkjsedit : PageBase
    {
        /// <summary>
        /// Save button for both insert and update.
        /// </summary>
        protected System.Web.UI.WebControls.LinkButton cmdAdd;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.RequiredFieldValidator ReqName;
        protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
        protected System.Web.UI.WebControls.ValidationSummary valSum;
        protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtcsrq;
        protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtbysj;
        protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtsxwsj;
        protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txthzcsj;
        protected System.Web.UI.WebControls.TextBox txtssbh;
        protected System.Web.UI.WebControls.TextBox txtssdz;
        protected System.Web.UI.WebControls.TextBox txtssdj;
        protected System.Web.UI.WebControls.DropDownList drpsslb;
        protected System.Web.UI.WebControls.DropDownList drpsfqy;
        protected System.Web.UI.WebControls.TextBox txtfybz;
        protected System.Web.UI.WebControls.TextBox txtrnrs;
        protected System.Web.UI.WebControls.DropDownList drpssl;
        protected System.Web.UI.WebControls.TextBox txtssdh;
        protected System.Web.UI.WebControls.TextBox txtnj;
        protected System.Web.UI.WebControls.TextBox txtbz;
        /// <summary>
        /// On postback nothing is reloaded, so the controls keep the user's edits for cmdAdd_Click.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            if(!Page.IsPostBack)
            {	
                //绑定下拉菜单
                BindDrop();
                //如果是修改表示
                //判断
                if(ts.IsNull(Request.QueryString["id"],"").ToString()!="")
                {
                    // Runs only when an id is present, passing the Action value from the query
                    // string.
                    PageCtrl.EnterCtrl(this,ts.IsNull(Request.QueryString["Action"],"").ToString());
                    //查询出数据	
                    DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from xg_ssgl_ssxx where id='"+ts.IsNull(Request.QueryString["id"],"").ToString().Replace("'","''")+"'").Tables[0];
                    //赋值
                    this.txtssbh.Text=dt.Rows[0]["ssbh"].ToString();
                    // Every field reads Rows[0], so an id with no matching row throws at the first
                    // read.
                    this.txtssdz.Text=dt.Rows[0]["ssdz"].ToString();
                    this.txtfybz.Text=dt.Rows[0]["fybz"].ToString();
                    this.txtrnrs.Text=dt.Rows[0]["rnrs"].ToString();
                    this.txtssdj.Text=dt.Rows[0]["ssdj"].ToString();
                    // Building and category are selected by stored code, which works only because
                    // BindDrop has already filled these lists.
                    PageCtrl.SetDrpValue(drpssl,dt.Rows[0]["sslbh"].ToString());
                    this.txtssdh.Text=dt.Rows[0]["ssdh"].ToString();
                    PageCtrl.SetDrpValue(drpsslb,dt.Rows[0]["sslb"].ToString());
                    this.txtnj.Text=dt.Rows[0]["nj"].ToString();
                    this.txtbz.Text=dt.Rows[0]["bz"].ToString();
                    // qybj selects in drpsfqy, whose items are not filled by BindDrop.
                    PageCtrl.SetDrpValue(drpsfqy,dt.Rows[0]["qybj"].ToString());
                }
            }

        }
        /// <summary>
        /// Fills the two database-backed lists, each showing names and storing codes.
        /// </summary>
        private void BindDrop()
        {
            //sslbh,sslmc
            DataView dv= SqlData.ExecuteDataset(	DbConfig.GetSetting(), CommandType.Text, "select sslbh,sslmc from xg_ssgl_slw order by sslbh ").Tables[0].DefaultView;
            // Buildings sorted by sslbh, showing sslmc and storing sslbh, the value held in the
            // room row's sslbh column.
            this.drpssl.DataSource=dv;
            this.drpssl.DataTextField="sslmc";
            this.drpssl.DataValueField="sslbh";
            this.drpssl.DataBind();
            //宿舍类别
            this.drpsslb.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,"select sslb,sslbmc from xg_ssgl_sslb");
            // The list is bound to a whole DataSet, and DataBind takes its first table; the query
            // gives no order.
            this.drpsslb.DataTextField="sslbmc";
            this.drpsslb.DataValueField="sslb";
            this.drpsslb.DataBind();
        }
        #region Web 窗体设计器生成的代码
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
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        /// <summary>
        /// The mode is worked out again from the query string, which a postback to the same URL
        /// keeps, so an edit stays an update.
        /// </summary>
        private void cmdAdd_Click(object sender, System.EventArgs e)
        {
            string sql="";

            try
            {

                //判断页面是要修改还是插入
                if(ts.IsNull(Request.QueryString["id"],"").ToString()=="")
                {
                    // INSERT with SELECT of literals adds one row without supplying id. Every
                    // value, including fybz and rnrs, is sent as a quoted string with single
                    // quotes doubled, so typing O'B stores O'B.
                    sql="insert into xg_ssgl_ssxx(ssbh,ssdz,fybz,rnrs,ssdj,sslbh,ssdh,sslb,nj,bz,qybj) select "
                        +"'"+this.txtssbh.Text.Replace("'","''")+"',"
                        +"'"+this.txtssdz.Text.Replace("'","''")+"',"
                        +"'"+this.txtfybz.Text.Replace("'","''")+"',"
                        +"'"+this.txtrnrs.Text.Replace("'","''")+"',";
                    // Values must stay in the column list's order: ssdj, sslbh, ssdh, sslb, nj,
                    // bz, qybj.
                    sql+="'"+this.txtssdj.Text.Replace("'","''")+"',"
                        +"'"+this.drpssl.SelectedValue.Replace("'","''")+"',"
                        +"'"+this.txtssdh.Text.Replace("'","''")+"',"
                        +"'"+this.drpsslb.SelectedValue.Replace("'","''")+"',"
                        +"'"+this.txtnj.Text.Replace("'","''")+"',"
                        +"'"+this.txtbz.Text.Replace("'","''")+"',"
                        +"'"+this.drpsfqy.SelectedValue.Replace("'","''")+"'" ;
                }
                else
                {
                    // The update sets the same eleven columns as the insert.
                    sql="update xg_ssgl_ssxx set "
                        +"ssbh='"+this.txtssbh.Text.Replace("'","''")+"',"
                        +"ssdz='"+this.txtssdz.Text.Replace("'","''")+"',"
                        +"fybz='"+this.txtfybz.Text.Replace("'","''")+"',"
                        +"rnrs='"+this.txtrnrs.Text.Replace("'","''")+"',"
                        +"ssdj='"+this.txtssdj.Text.Replace("'","''")+"',";
                    sql+="sslbh='"+this.drpssl.SelectedValue.Replace("'","''")+"',"
                        +"ssdh='"+this.txtssdh.Text.Replace("'","''")+"',"
                        +"sslb='"+this.drpsslb.SelectedValue.Replace("'","''")+"',"
                        +"nj='"+this.txtnj.Text.Replace("'","''")+"',"
                        +"bz='"+this.txtbz.Text.Replace("'","''")+"',"
                        +"qybj='"+this.drpsfqy.SelectedValue.Replace("'","''")+"' ";
                    // Targets the row by the query-string id, the same one loaded on the first
                    // request.
                    sql+="where id='"+ts.IsNull(Request.QueryString["id"],"").ToString().Replace("'","''")+"'";

                }
                // The redirect to the list is reached only if the statement ran without error.
                SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql);
                Response.Redirect("ssxxwh.aspx");
            }
            catch(Exception se)
            {	
                // A failed save writes an alert with the error text and returns, leaving the form
                // filled for another try.
                Response.Write("<script language=javascript>alert('保存出错!"+ts.StringToAlert(se.Message)+"');</script>");
                return;
            }	
            PageCtrl.ShowMessage(this,"保存成功!");
        }

    }
}
