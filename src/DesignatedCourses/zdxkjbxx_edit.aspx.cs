/*
 * Creates or edits one row of xk_xkxx, including three attached files, from an ASP.NET Web Forms
 * page. On first load it fills the two drop-down lists and, when the query string carries an id,
 * copies that row into the form. Each file slot pairs an input, a text box holding the stored
 * name, and upload and delete buttons. Saving writes any chosen files under zdxk\UpLoadFiles with
 * an A, B or C prefix. It then runs an insert or an update, chosen by whether the id is present,
 * and redirects to zdxkjbxxSearch.aspx. On some installations, members of the js group get a
 * read-only form.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.UI.WebControls;
using Nsoft.Common;
using GmisData;
using System.Web.UI.HtmlControls;

namespace Gmis.DesignatedCourses
{
	/// <summary>
	/// The handlers share state only through the page controls and the id query value, which
	/// Page_Load and cmdAdd_Click both read to tell editing from creating.
	/// </summary>
	public class ZdxkBasicInfoEdit : PageBase
	{
        protected System.Web.UI.WebControls.LinkButton cmdAdd;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.RequiredFieldValidator ReqName;
        protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
        protected System.Web.UI.WebControls.TextBox txtywmc;
        protected System.Web.UI.WebControls.TextBox txtxwxf;
        protected System.Web.UI.WebControls.TextBox Textbox2;
        protected System.Web.UI.WebControls.TextBox Textbox3;
        protected System.Web.UI.WebControls.DropDownList Dropdownlist5;
        protected System.Web.UI.WebControls.TextBox Textbox5;
        protected System.Web.UI.WebControls.TextBox Textbox7;
        protected System.Web.UI.WebControls.TextBox Textbox8;
        protected System.Web.UI.WebControls.TextBox Textbox9;
        protected System.Web.UI.WebControls.TextBox Textbox10;
        protected System.Web.UI.WebControls.TextBox Textbox6;
        protected System.Web.UI.WebControls.TextBox Textbox11;
        protected System.Web.UI.WebControls.DropDownList txtYXSH;
        protected System.Web.UI.WebControls.CheckBox CheckBox1;

        protected System.Web.UI.WebControls.ValidationSummary valSum;
        protected System.Web.UI.WebControls.LinkButton LinkButton2;
        protected System.Web.UI.WebControls.LinkButton linkPrv;

        protected System.Web.UI.WebControls.TextBox txtxkmc;
        protected System.Web.UI.WebControls.TextBox txtxkdm;
        protected System.Web.UI.WebControls.TextBox txtfwh;
        protected System.Web.UI.WebControls.TextBox txtyjfx;

        protected System.Web.UI.WebControls.DropDownList drpxklb;
        protected System.Web.UI.WebControls.TextBox txtpc;

        protected System.Web.UI.WebControls.TextBox txtjszq;
        /// <summary>
        /// file1, File2 and File3 are the slots for sqs, zqjcbg and qmjcbg, saved with the prefixes
        /// A, B and C.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputFile file1;
        protected System.Web.UI.WebControls.TextBox txtgoUrlName2;
        protected System.Web.UI.WebControls.TextBox txtgoUrlName1;
        protected System.Web.UI.WebControls.LinkButton delfj1;
        protected System.Web.UI.WebControls.LinkButton btnUp1;
        protected System.Web.UI.WebControls.TextBox txtkhysqk;
        protected System.Web.UI.WebControls.TextBox txtxkfzr;

        protected System.Web.UI.WebControls.LinkButton delfj2;
        protected System.Web.UI.WebControls.LinkButton btnUp2;
        protected System.Web.UI.WebControls.TextBox txtgoUrlName3;
        protected System.Web.UI.WebControls.LinkButton delfj3;
    
        protected System.Web.UI.WebControls.TextBox txtxgyjxkmc;
        protected System.Web.UI.HtmlControls.HtmlInputFile File2;
        protected System.Web.UI.HtmlControls.HtmlInputFile File3;
        protected System.Web.UI.WebControls.Label lblName1;
        protected System.Web.UI.WebControls.Label lblName2;
        protected System.Web.UI.WebControls.Label lblName3;

        /// <summary>
        /// These text boxes hold the stored file name, prefix included. That value is written to
        /// the database, so the slot keeps its old file unless a new one is uploaded or the name is
        /// cleared.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txturl1;
        protected System.Web.UI.WebControls.TextBox txturl2;
        protected System.Web.UI.WebControls.TextBox txturl3;
        protected System.Web.UI.WebControls.LinkButton btnUp3;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Runs only on the first request, so values the user typed survive postbacks and are
			// not reloaded from the database.
			if (!Page.IsPostBack) 
			{
                // The lists must be bound before SetDrpValue below, or there would be no items to
                // select.
                BindDrop();			
				if (ts.IsNull(Request.QueryString["id"],"").ToString() != "")
				{				   
                    PageCtrl.EnterCtrl(this, ts.IsNull(Request.QueryString["Action"], "").ToString());
                    // SqlText doubles quotes in the id so it cannot end the string literal early.
                    string SqlStr = "select * from xk_xkxx where id='" + SqlText(Request.QueryString["id"]) + "'";

                    DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, SqlStr).Tables[0];
                    // If no row matches, the form stays blank, yet saving still takes the update
                    // path with that id.
                    if (dt.Rows.Count > 0)
                    {
                        txtxkmc.Text = dt.Rows[0]["xkmc"].ToString();
                        txtxkdm.Text = dt.Rows[0]["xkdm"].ToString();
                        txtxgyjxkmc.Text=dt.Rows[0]["Xgyjxkmc"].ToString();
                        PageCtrl.SetDrpValue(txtYXSH, dt.Rows[0]["yxsh"].ToString());
                        PageCtrl.SetDrpValue(drpxklb, dt.Rows[0]["xklb"].ToString());
                        txtpc.Text = dt.Rows[0]["pc"].ToString();
                        txtfwh.Text = dt.Rows[0]["fwh"].ToString();
                        txtjszq.Text = dt.Rows[0]["jszq"].ToString();
                        txtxkfzr.Text = dt.Rows[0]["xkfzr"].ToString();
                        txtyjfx.Text = dt.Rows[0]["yjfx"].ToString();
                        txtkhysqk.Text = dt.Rows[0]["khysqk"].ToString();

                        // These columns hold the names that UpFile returned, such as "Aplan.doc",
                        // not full paths.
                        txturl1.Text = dt.Rows[0]["sqs"].ToString();
                        txturl2.Text = dt.Rows[0]["zqjcbg"].ToString();
                        txturl3.Text = dt.Rows[0]["qmjcbg"].ToString();

                        // 隐藏
                        
                        file1.Visible = false;
                        File2.Visible = false;
                        File3.Visible = false;
                        lblName1.Visible = false;
                        lblName2.Visible = false;
                        lblName3.Visible = false;
                        // An existing record starts each slot in display mode, showing the name
                        // with upload and delete buttons. btnUp1 to btnUp3 switch a slot to
                        // file-input mode.
                        btnUp1.Visible = true;
                        delfj1.Visible = true;
                        btnUp2.Visible = true;
                        delfj2.Visible = true;
                        btnUp3.Visible = true;
                        delfj3.Visible = true;
                    }

				}//if (ts.IsNull(Request.QueryString["id"],"").ToString() != "")

                // Both queries run on every first load, whether the record is new or existing.
                // Restriction applies only when the syspara value equals "10340" and the logged-in
                // user's count in group js is not zero. A missing session id becomes "", which
                // matches no user.
                if (ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select xxdm from syspara"), "").ToString() == "10340"
                    && (SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select count(*) from t_comm_useringroup where groupcode='js' and userid='" + SqlText(ts.IsNull(Session["Gmis_LoginUserId"], "")) + "'")).ToString() != "0")
                {
                    //经济所教授，不能新增 修改专业技术学科
                   
                    cmdAdd.Visible = false;
                    // Hiding cmdAdd removes the only save path, and disabling the fields and
                    // buttons leaves the form read-only.
                    txtxkmc.Enabled = false;
                    txtxkdm.Enabled = false;
                    txtxgyjxkmc.Enabled = false;
                    txtYXSH.Enabled = false;
                    drpxklb.Enabled = false;
                    txtpc.Enabled = false;
                    txtfwh.Enabled = false;
                    txtjszq.Enabled = false;
                    txtxkfzr.Enabled = false;
                    txtyjfx.Enabled = false;
                    txtkhysqk.Enabled = false;
                    file1.Visible = false;
                    File2.Visible = false;
                    File3.Visible = false;
                    btnUp1.Enabled = false;
                    delfj1.Enabled = false;
                    btnUp2.Enabled = false;
                    delfj2.Enabled = false;
                    btnUp3.Enabled = false;
                    delfj3.Enabled = false;
                }
            }//if(!Page.IsPostBack)
		}

        private static string SqlText(object value)
        {
            // Null becomes "", and each single quote is doubled, so a'b becomes a''b inside a
            // quoted SQL literal.
            return value == null ? "" : value.ToString().Replace("'", "''");
        }

        private void BindDrop()
        {
            System.Data.DataView dv;
            // Departments are listed by xsbh with no placeholder, so a new record defaults to the
            // first department.
            dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs order by xsbh ").Tables[0].DefaultView;
            this.txtYXSH.DataSource = dv;
            this.txtYXSH.DataTextField = "xsmc";
            this.txtYXSH.DataValueField = "xsbh";
            this.txtYXSH.DataBind();

            dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from dm_xklb order by dm").Tables[0].DefaultView;
            this.drpxklb.DataSource = dv;
            this.drpxklb.DataTextField = "dmmc";
            this.drpxklb.DataValueField = "dm";
            this.drpxklb.DataBind();
            // The placeholder is inserted after DataBind because binding replaces the item list.
            // Its empty value is what gets saved if no category is chosen.
            this.drpxklb.Items.Insert(0, new ListItem("--请选择--", ""));
        }
        #region Onit
        protected override void OnInit(EventArgs e)
        {
            // Handlers must be attached before base.OnInit, and Page_Load is hooked to Load only
            // here.
            InitializeComponent();
            base.OnInit(e);
        }
        
        private void InitializeComponent()
        {    
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            this.btnUp1.Click += new System.EventHandler(this.btnUp1_Click);
            this.delfj1.Click += new EventHandler(this.delfj1_Click);
            this.btnUp2.Click += new System.EventHandler(this.btnUp2_Click);
            this.delfj2.Click += new System.EventHandler(this.delfj2_Click);
            this.btnUp3.Click += new System.EventHandler(this.btnUp3_Click);
            this.delfj3.Click += new System.EventHandler(this.delfj3_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
		#endregion

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			string SqlStr="";
      
            // Uploads run before the SQL is built, so a new stored name replaces the text box
            // value that gets saved. Any exception, including UpFile's rejection of a file type,
            // is caught, and the text box then keeps its earlier name.
            try
            {
                if (file1.PostedFile != null && file1.PostedFile.ContentLength > 0) //判断是否选择了上传文件
                    txturl1.Text = UpFile(file1, "1");
                if (File2.PostedFile != null && File2.PostedFile.ContentLength > 0) //判断是否选择了上传文件
                    txturl2.Text = UpFile(File2, "2");
                if (File3.PostedFile != null && File3.PostedFile.ContentLength > 0) //判断是否选择了上传文件
                    txturl3.Text = UpFile(File3, "3");
            }
            catch { }

           
			// A missing or empty id means a new record, and any other value means an update.
			if (ts.IsNull(Request.QueryString["id"],"").ToString()== "")
			{
				// The insert has no column list, so these 14 values go to the table's columns in
				// declared order.
				SqlStr=SqlStr + " insert into xk_xkxx select '" + SqlText(txtxkmc.Text) + "','" + SqlText(txtxkdm.Text) + "','"+SqlText(txtxgyjxkmc.Text)+"',";
                SqlStr=SqlStr+ "'" + SqlText(txtYXSH.SelectedValue) + "','" + SqlText(drpxklb.SelectedValue) + "','" + SqlText(txtpc.Text) + "','" + SqlText(txtfwh.Text) + "',";

                SqlStr = SqlStr + "'" + SqlText(txtjszq.Text) + "','" + SqlText(txtxkfzr.Text) + "','" + SqlText(txtyjfx.Text) + "','" + SqlText(txtkhysqk.Text) + "','" + SqlText(txturl1.Text) + "',";
                SqlStr = SqlStr + "'" + SqlText(txturl2.Text) + "','" + SqlText(txturl3.Text) + "'";

			}
			else
			{
                
				// The update rewrites all 14 columns, including the three file names, for the row
				// whose id matches.
				SqlStr=SqlStr + "update xk_xkxx set xkmc='" + SqlText(txtxkmc.Text) + "',xkdm='"+SqlText(txtxkdm.Text) +"',xgyjxkmc='"+SqlText(txtxgyjxkmc.Text)+"',";
				SqlStr=SqlStr+ "yxsh='" + SqlText(txtYXSH.SelectedValue) + "',xklb='"+ SqlText(drpxklb.SelectedValue) + "',pc='"+ SqlText(txtpc.Text) + "',fwh='"+ SqlText(txtfwh.Text) + "',";
                
                SqlStr = SqlStr + "jszq='" + SqlText(txtjszq.Text) + "',xkfzr='" + SqlText(txtxkfzr.Text) + "',yjfx='" + SqlText(txtyjfx.Text) + "',khysqk='" + SqlText(txtkhysqk.Text) + "',";
                SqlStr = SqlStr + "sqs='" + SqlText(txturl1.Text) + "',zqjcbg='" + SqlText(txturl2.Text) + "',qmjcbg='" + SqlText(txturl3.Text) + "' where id='" + SqlText(Request.QueryString["id"]) + "'";
			}

			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,SqlStr);
			// Redirect happens only after the statement ran. If the database call throws, no
			// redirect is reached.
			Response.Redirect("zdxkjbxxSearch.aspx");
		}

        /// <summary>
        /// 上传文件函数
        /// </summary>
        /// <param name="file">被上传的文件控件名</param>
        /// <param name="str">要求;1、2、3 生成相应的名称前缀</param>
        /// <returns>返回上传文件名</returns>
        private string UpFile(System.Web.UI.HtmlControls.HtmlInputFile file, string str)
        {
            string name;
            string UpName = "";
            // The callers already check the length, so the else branch returning "" is reached
            // only by other callers.
            if (file.PostedFile.ContentLength > 0) //判断是否选择了上传文件
            {
                name = file.PostedFile.FileName;  //取得导入的文件名
                int fileLength = file.PostedFile.ContentLength;
                string contentType = file.PostedFile.ContentType;
                name = DbConfig.FormatString(name); //去掉含有Ｆ：之类的符号
                // Keeps only the last path segment, so a client-sent C:\docs\plan.doc becomes
                // plan.doc.
                name = Path.GetFileName(name); //只保留文件名部分
                // Trailing dots and spaces are trimmed and the extension lowercased before lookup,
                // so "x.ASPX. " is seen as ".aspx" and rejected.
                if (Array.IndexOf(new string[] { ".aspx", ".asp", ".asa", ".ashx", ".asmx", ".ascx", ".asax", ".axd", ".config", ".cshtml", ".vbhtml", ".svc", ".rem", ".soap", ".cer", ".cdx", ".shtml", ".shtm", ".stm", ".php", ".jsp" }, Path.GetExtension(name.TrimEnd('.', ' ')).ToLower()) >= 0)
                    throw new ArgumentException("Invalid file type.");
                // The check uses the same prefix as the save. If Bplan.doc exists, the name
                // becomes 32 hex digits, an underscore and plan.doc, which is then saved with the
                // B prefix.
                if (File.Exists(Request.PhysicalApplicationPath + "zdxk\\UpLoadFiles\\" + (str == "1" ? "A" : str == "2" ? "B" : "C") + name))
                    name = Guid.NewGuid().ToString("N") + "_" + name;
                // A str other than "1", "2" or "3" matches no branch, so nothing is saved and ""
                // is returned.
                if (str == "1")
                {
                    UpName = "A" + name; //生成的后台名称
                    file.PostedFile.SaveAs(Request.PhysicalApplicationPath + "zdxk\\UpLoadFiles\\A" + name);//保存文件
                }
                if (str == "2")
                {
                    UpName = "B" + name; //生成的后台名称
                    file.PostedFile.SaveAs(Request.PhysicalApplicationPath + "zdxk\\UpLoadFiles\\B" + name);//保存文件
                }
                if (str == "3")
                {
                    UpName = "C" + name; //生成的后台名称
                    file.PostedFile.SaveAs(Request.PhysicalApplicationPath + "zdxk\\UpLoadFiles\\C" + name);//保存文件
                }
                // The returned name carries the prefix, so it matches the file on disk and can be
                // stored directly.
                return UpName;
            }
            else 
                return "";
        }
        private void Checkbox2_CheckedChanged(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Hiding txturl1 keeps its Text, so saving without choosing a file writes the old name
        /// back.
        /// </summary>
        private void btnUp1_Click(object sender, System.EventArgs e)
        {
            lblName1.Visible = true;
            file1.Visible = true;
            txturl1.Visible = false;
            btnUp1.Visible = false;
            delfj1.Visible = false;
        }

        private void delfj1_Click(object sender, System.EventArgs e)
        {
            // Only the stored name is cleared, and nothing is deleted from disk. The record
            // changes only when cmdAdd saves the empty name.
            txturl1.Text = "";
        }




        /// <summary>
        /// Same switch to upload mode as btnUp1_Click, applied to the zqjcbg slot.
        /// </summary>
        private void btnUp2_Click(object sender, System.EventArgs e)
        {
            lblName2.Visible = true;
            File2.Visible = true;
            txturl2.Visible = false;
            btnUp2.Visible = false;
            delfj2.Visible = false;
        }

        private void delfj2_Click(object sender, System.EventArgs e)
        {
            txturl2.Text = "";
        }

        /// <summary>
        /// Same switch to upload mode, applied to the qmjcbg slot.
        /// </summary>
        private void btnUp3_Click(object sender, System.EventArgs e)
        {
            lblName3.Visible = true;
            File3.Visible = true;
            txturl3.Visible = false;
            btnUp3.Visible = false;
            delfj3.Visible = false;
        }

        private void delfj3_Click(object sender, System.EventArgs e)
        {
            txturl3.Text = "";
        }

    }//end class

		
}//end namespace
