/*
 * Loads and saves one student's record in dt_xsdtxx, keyed by the "id" query-string value. On the
 * first request, Page_Load fills the three drop-downs through BindDrop. When an id is present, it
 * then copies basic fields from xj and the stored dt_xsdtxx row into the controls. drpjg and
 * drpjg1 form a two-level pick: choosing a drpjg entry re-binds drpjg1 to the codes that share its
 * first two characters. cmdAdd_Click replaces the record by deleting and re-inserting it inside
 * one transaction, then returns to xsdtxxlrlist.aspx.
 */
namespace Gmis.GroupManagement
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Web.UI;
    using Nsoft.Common;
    using GmisData;
	using NsoftReport;
	using Infragistics.WebUI.WebDataInput;
	///<summary>
	///页面功能描述：学生入党信息录入修改
	///</summary>
	public class xsdtxxlredit : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.CheckBoxList chkxslb;
        protected System.Web.UI.WebControls.TextBox txtsshy;
        protected System.Web.UI.WebControls.TextBox txtdwsx;
        protected System.Web.UI.WebControls.DropDownList drpzzdw;
        protected System.Web.UI.WebControls.TextBox txtxm;
        protected System.Web.UI.WebControls.TextBox txtxb;
        protected System.Web.UI.WebControls.TextBox txtcsrq;
        protected System.Web.UI.WebControls.TextBox txtmz;
        protected System.Web.UI.WebControls.TextBox txtxl;
        protected System.Web.UI.WebControls.TextBox txtzzmm;
        protected System.Web.UI.WebControls.TextBox txtpyr;
		/// <summary>
		/// These date editors are loaded with yyyy-mm-dd strings produced by convert style 120 in
		/// the queries, and their Text is written back into the INSERT as quoted literals.
		/// </summary>
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtgzsj;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtsqsj;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtjhfzsj;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtrdsj;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtpysj;
		protected System.Web.UI.WebControls.TextBox txtbz1;
		protected System.Web.UI.WebControls.TextBox txtbz2;
        protected System.Web.UI.WebControls.TextBox txtbz3;
        protected System.Web.UI.WebControls.DropDownList drpjg;
        protected System.Web.UI.WebControls.DropDownList drpjg1;
        protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtzzsj;
	
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlText(string value)
        {
            // Doubles every single quote so the value can sit inside a quoted SQL literal, for
            // example a'b becomes a''b; null becomes the empty string.
            return value == null ? "" : value.Replace("'", "''");
        }
	
		private void Page_Load(object sender, System.EventArgs e)
		{
            // Controls are filled only on the first request, so on the save postback cmdAdd_Click
            // reads the user's edits instead of freshly reloaded values.
            if (!this.IsPostBack) 
            {
                // This must run before the SetDrpValue calls below, because those select among
                // items that BindDrop binds.
                BindDrop();
                // With no id, every text box stays empty and the drop-downs keep their default
                // selection.
                if (ts.IsNull(Request.QueryString["id"], "").ToString() != "")
                {
                    //加载绑定数据到各个控件
                    PageCtrl.EnterCtrl(this, ts.IsNull(Request.QueryString["Action"], "").ToString());

                    //学生基本信息
                    string sql = "select xm,xb,convert(varchar(10),csrq,120) csrq,mz=(select mz from dm_mz where mzm=xj.mzm),";
                    // The codes mzm, whcdm and zzmmm are turned into display text by subqueries,
                    // and csrq is formatted with style 120 as yyyy-mm-dd.
                    sql += "xl=(select whcd from dm_whcd where whcdm=xj.whcdm),zzmm=(select zzmm from dm_zzmm where zzmmm=xj.zzmmm) from xj where xh='" + SqlText(ts.IsNull(Request.QueryString["id"], "").ToString()) + "'";
                    DataTable dt4 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql).Tables[0];
                    // If xj has no row for this xh, the basic fields stay blank and the zbdm
                    // preselection is skipped.
                    if (dt4.Rows.Count > 0)
                    {
                        txtxm.Text = dt4.Rows[0]["xm"].ToString();
                        txtxb.Text = dt4.Rows[0]["xb"].ToString();
                        txtcsrq.Text = dt4.Rows[0]["csrq"].ToString();
                        txtmz.Text = dt4.Rows[0]["mz"].ToString();
                        txtxl.Text = dt4.Rows[0]["xl"].ToString();
                        txtzzmm.Text = dt4.Rows[0]["zzmm"].ToString();
                        // This is only a first guess from the zbdm query value; the stored zbdm
                        // below takes over when a dt_xsdtxx row exists.
                        PageCtrl.SetDrpValue(drpzzdw, ts.IsNull(Request.QueryString["zbdm"], "").ToString());
                    }

                    //学生入党信息
                    string sql1 = "select zbdm,jgdm,convert(varchar(10),gzsj,120) gzsj,convert(varchar(10),sqsj,120) sqsj,pyr,convert(varchar(10),pysj,120) pysj,";
                    sql1 += "convert(varchar(10),jhfzsj,120) jhfzsj,convert(varchar(10),rdsj,120) rdsj,convert(varchar(10),zzsj,120) zzsj,";
                    sql1 += "bz1,bz2,bz3 from dt_xsdtxx where xh='" + SqlText(ts.IsNull(Request.QueryString["id"], "").ToString()) + "'";
                    DataTable dt5 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql1).Tables[0];
                    // No row means the student has no saved record yet, so the dates and remarks
                    // stay blank and saving creates the record.
                    if (dt5.Rows.Count > 0)
                    {
                        PageCtrl.SetDrpValue(drpzzdw, dt5.Rows[0]["zbdm"].ToString());
                        txtgzsj.Text = dt5.Rows[0]["gzsj"].ToString();
                        txtsqsj.Text = dt5.Rows[0]["sqsj"].ToString();
                        txtpyr.Text = dt5.Rows[0]["pyr"].ToString();
                        // An empty jgdm skips both selections and leaves both lists on their
                        // prompt item.
                        if (dt5.Rows[0]["jgdm"].ToString() != "")
                        {
                            // Parent codes end in 0000, so the parent is found by keeping the
                            // first two characters: 110105 gives 110000. drpjg1 still holds its
                            // full unfiltered list here, so the child code can be selected
                            // directly.
                            PageCtrl.SetDrpValue(drpjg, dt5.Rows[0]["jgdm"].ToString().Substring(0, 2) + "0000");
                            PageCtrl.SetDrpValue(drpjg1, dt5.Rows[0]["jgdm"].ToString());
                        }
                        txtpysj.Text = dt5.Rows[0]["pysj"].ToString();
                        txtjhfzsj.Text = dt5.Rows[0]["jhfzsj"].ToString();
                        txtrdsj.Text = dt5.Rows[0]["rdsj"].ToString();
                        txtzzsj.Text = dt5.Rows[0]["zzsj"].ToString();
                        txtbz1.Text = dt5.Rows[0]["bz1"].ToString();
                        txtbz2.Text = dt5.Rows[0]["bz2"].ToString();
                        txtbz3.Text= dt5.Rows[0]["bz3"].ToString();
                    }
                }
            }
            
		}

        /// <summary>
        /// 绑定下拉控件
        /// </summary>
        private void BindDrop()
        {
            //绑定支部组织
            if (SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select count(*) from t_comm_useringroup where groupcode='dzb' and userid='" + ts.IsNull(this.Session["Gmis_LoginUserId"], "").ToString() + "'").ToString() != "0")
            {
                // Users in group dzb see only the branches whose zbsjid equals their login id.
                // Everyone else sees every branch, ordered by zbmc.
                drpzzdw.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select zbmc,zbdm from dt_dzbxx where zbsjid='" + ts.IsNull(this.Session["Gmis_LoginUserId"], "").ToString() + "'").Tables[0];
                drpzzdw.DataTextField = "zbmc";
                drpzzdw.DataValueField = "zbdm";
                drpzzdw.DataBind();
            }
            else
            {
                drpzzdw.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select zbmc,zbdm from dt_dzbxx order by zbmc").Tables[0];
                drpzzdw.DataTextField = "zbmc";
                drpzzdw.DataValueField = "zbdm";
                drpzzdw.DataBind();
            }

            // The parent list holds only codes whose last four characters are 0000.
            drpjg.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select dm,dmmc from dm_jg where right(dm,4)='0000'");
            drpjg.DataTextField = "dmmc";
            drpjg.DataValueField = "dm";
            drpjg.DataBind();
            // The prompt item is inserted after DataBind, so binding cannot remove it and it stays
            // at index 0 with an empty value.
            drpjg.Items.Insert(0, new ListItem("--请选择--", ""));

            // drpjg1 starts with every dm_jg code and is narrowed only when
            // drpjg_SelectedIndexChanged runs.
            drpjg1.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select dm,dmmc from dm_jg");
            drpjg1.DataValueField = "dm";
            drpjg1.DataTextField = "dmmc";
            drpjg1.DataBind();
            drpjg1.Items.Insert(0, new ListItem("--请选择--", ""));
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
            this.drpjg.SelectedIndexChanged += new System.EventHandler(this.drpjg_SelectedIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);

        }
		#endregion

        /// <summary>
        /// Builds one batch: a DELETE, then an INSERT...SELECT of literals with no column list, so
        /// the order of values here must match the column order of dt_xsdtxx.
        /// </summary>
        private void cmdAdd_Click(object sender, System.EventArgs e)
        {
            string sql = "";
            string nj = "";

            // nj is "1" when rdsj has text and "0" otherwise. It is written as the value that
            // follows zzsj.
            if (txtrdsj.Text != "")
                nj = "1";
            else
                nj = "0";

            try
            {
                sql = "DELETE FROM dt_xsdtxx where xh='" + SqlText(ts.IsNull(Request.QueryString["id"], "").ToString()) + "'";
                // Deleting any existing row for this xh first lets the same INSERT serve both for
                // adding and for editing a record.
                sql = sql + "INSERT INTO dt_xsdtxx select '" + SqlText(drpzzdw.SelectedValue) + "','" + SqlText(ts.IsNull(Request.QueryString["id"], "").ToString()) + "',";
                
                sql = sql + "'" + SqlText(drpjg1.SelectedValue) + "',";
                // An empty date box is written as SQL null, not as an empty string.
                if (txtgzsj.Text.Trim() != "")
                    sql = sql + "'" + SqlText(txtgzsj.Text) + "',";
                else
                    sql += "null,";
                if (txtsqsj.Text.Trim() != "")
                    sql = sql + "'" + SqlText(txtsqsj.Text) + "',";
                else
                    sql += "null,";
                sql = sql + "'" + SqlText(txtpyr.Text) + "',";
                if (txtpysj.Text.Trim() != "")
                    sql = sql + "'" + SqlText(txtpysj.Text) + "',";
                else
                    sql += "null,";
                if (txtjhfzsj.Text.Trim() != "")
                    sql = sql + "'" + SqlText(txtjhfzsj.Text) + "',";
                else
                    sql += "null,";
                if (txtrdsj.Text.Trim() != "")
                    sql = sql + "'" + SqlText(txtrdsj.Text) + "',";
                else
                    sql += "null,";
                if (txtzzsj.Text.Trim() != "")
                    sql = sql + "'" + SqlText(txtzzsj.Text) + "',";
                else
                    sql += "null,";
                sql = sql + "'" + nj + "','" + SqlText(txtbz1.Text) + "','" + SqlText(txtbz2.Text) + "','" + SqlText(txtbz3.Text) + "'";
                
                // The DELETE and INSERT run in one transaction, so if the INSERT fails the
                // rollback also undoes the DELETE and the old row survives.
                System.Data.SqlClient.SqlConnection Conn = new System.Data.SqlClient.SqlConnection(DbConfig.GetSetting());
                Conn.Open();
                System.Data.SqlClient.SqlTransaction sqlTran = Conn.BeginTransaction();
                try
                {
                    SqlData.ExecuteNonQuery(sqlTran, CommandType.Text, sql);
                    sqlTran.Commit();
                }
                catch
                {
                    sqlTran.Rollback();
                    // Rethrowing sends the error to the outer catch, which shows it in an alert
                    // and skips the redirect.
                    throw;
                }
                finally
                {
                    // The connection is closed in finally, whether the commit succeeded or the
                    // rollback ran.
                    Conn.Close();
                }

                Response.Redirect("xsdtxxlrlist.aspx");
            }
            catch (Exception ex) { Response.Write("<script language=javascript>alert('保存出错!" + ts.StringToAlert(ex.Message) + "');</script>"); }
        }

        /// <summary>
        /// Re-binds drpjg1 to codes whose first two characters match the chosen parent. For
        /// example, 110000 yields every dm starting with 11, including 110000 itself.
        /// </summary>
        private void drpjg_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Choosing the prompt item leaves drpjg1 with whatever list it already had.
            if (drpjg.SelectedValue != "")
            {
                drpjg1.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select dm,dmmc from dm_jg where left(dm,2)='" + SqlText(drpjg.SelectedValue.Substring(0, 2)) + "'");
                drpjg1.DataValueField = "dm";
                drpjg1.DataTextField = "dmmc";
                drpjg1.DataBind();
                drpjg1.Items.Insert(0, new ListItem("--请选择--", ""));
            }
        }

	}
}
