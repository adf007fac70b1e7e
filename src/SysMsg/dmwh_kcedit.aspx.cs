/*
 * Edits one course record and its set of student categories. On first load the dropdowns and the
 * checkbox list are filled from lookup tables. When an id is in the query string, the existing
 * course fills the fields and the code box is locked. Saving rebuilds the course object from the
 * form, adds it when no id was given or updates it otherwise, and then replaces the course's
 * category rows inside a transaction. A separate checkbox selects or clears every category at
 * once.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using Nsoft.Common;
using LogicLayer;
using GmisData;
namespace Gmis.SysMsg
{
	public class dmwh_kcedit : PageBase
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.RequiredFieldValidator ReqName;
        protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
		protected System.Web.UI.WebControls.TextBox txtywmc;
		protected System.Web.UI.WebControls.TextBox txtxwxf;
		protected System.Web.UI.WebControls.TextBox Textbox2;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator5;
		protected System.Web.UI.WebControls.TextBox Textbox3;
		protected System.Web.UI.WebControls.DropDownList Dropdownlist5;
		protected System.Web.UI.WebControls.TextBox Textbox5;
        protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator10;
		protected System.Web.UI.WebControls.TextBox Textbox7;
		protected System.Web.UI.WebControls.TextBox Textbox8;
		protected System.Web.UI.WebControls.TextBox Textbox9;
		protected System.Web.UI.WebControls.TextBox Textbox10;
		protected System.Web.UI.WebControls.TextBox Textbox6;
		protected System.Web.UI.WebControls.TextBox Textbox11;
		protected System.Web.UI.WebControls.TextBox txtKCBH;
		protected System.Web.UI.WebControls.TextBox txtKCMC;
		protected System.Web.UI.WebControls.DropDownList txtYXSH;
		protected System.Web.UI.WebControls.TextBox txtKCYWMC;
		protected System.Web.UI.WebControls.CheckBoxList chkxslb;
		protected System.Web.UI.WebControls.DropDownList txtKCLBM;
		protected System.Web.UI.WebControls.TextBox txtzy;
		protected System.Web.UI.WebControls.DropDownList txtKCJBM;
		protected System.Web.UI.WebControls.CheckBox CheckBox1;
		protected System.Web.UI.WebControls.ValidationSummary valSum;
		protected System.Web.UI.WebControls.TextBox txtKCXF;
		protected System.Web.UI.WebControls.TextBox txtJSXM;
		protected System.Web.UI.WebControls.DropDownList txtKKJJ;
		protected System.Web.UI.WebControls.DropDownList txtSFKK;
		protected System.Web.UI.WebControls.TextBox txtKCJJ;
		protected System.Web.UI.WebControls.TextBox txtKCYQ;
		protected System.Web.UI.WebControls.TextBox txtQXKC;
		protected System.Web.UI.WebControls.TextBox txtckwx;
		protected System.Web.UI.WebControls.TextBox txtBZ;
		protected System.Web.UI.WebControls.TextBox txtKCZXS;
		protected System.Web.UI.WebControls.TextBox txtJSML;
		protected System.Web.UI.WebControls.DropDownList txtKKFS;
		protected System.Web.UI.WebControls.CheckBox txtsj;
		protected System.Web.UI.WebControls.TextBox txtJSBH;
		protected System.Web.UI.WebControls.DropDownList txtJLCS;
		protected System.Web.UI.WebControls.DropDownList txtJSLXBM;
		protected System.Web.UI.WebControls.CheckBox Checkbox2;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;
        /// <summary>
        /// Repository that loads, adds and updates the course record.
        /// </summary>
        private CourseRepository _py_kc = new CourseRepository();
        protected System.Web.UI.WebControls.TextBox txtjs;
        protected System.Web.UI.WebControls.TextBox txtkjdz;
        protected System.Web.UI.WebControls.TextBox txtskyy;
        protected System.Web.UI.WebControls.LinkButton LinkButton2;
        protected System.Web.UI.WebControls.LinkButton linkPrv;
        protected System.Web.UI.WebControls.TextBox txtxwkcj;
        protected System.Web.UI.WebControls.TextBox txtfxwkcj;
        protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator1;
        protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator3;
        protected System.Web.UI.WebControls.LinkButton cmdAdd;

		/// <summary>
		/// Doubles single quotes so a value can be embedded in a quoted SQL literal, e.g. a'b
		/// becomes a''b; null passes through unchanged.
		/// </summary>
		private static string EscapeSql(string value)
		{
			return value == null ? value : value.Replace("'", "''");
		}

		private void Page_Load(object sender, EventArgs e)
		{
			if( !Page.IsPostBack)
			{
				// Lists must be bound before the record is loaded, because SetDrpValue and the
				// category loop below can only select items that already exist.
				this.BindDrop();
                if (ts.IsNull(Request.QueryString["id"],"").ToString() != "")
				{					  
                    // The course code identifies the record, so it is locked while editing;
                    // whether to add or update is decided from the query string, not from this
                    // box.
                    this.txtKCBH.Enabled = false;
                    // The Action query value, or an empty string when it is absent, is passed to
                    // PageCtrl.EnterCtrl.
                    PageCtrl.EnterCtrl(this, ts.IsNull(Request.QueryString["Action"],"").ToString());
                    PY_KCDetails kc = _py_kc.GetDetails(ts.IsNull(Request.QueryString["id"],"").ToString());
                    // Puts a zero counter and a table of every course code into session.
                    Session["Next"] = 0;
                    DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select kcbh from py_kc").Tables[0];
                    Session["KcTabel"] = dt;
                    txtKCBH.Text = kc.KCBH;
                    txtKCMC.Text = kc.KCMC;
                    txtKCYWMC.Text = kc.KCYWMC;
                    PageCtrl.SetDrpValue(txtYXSH, kc.YXSH);
                    PageCtrl.SetDrpValue(txtKCJBM, kc.KCJBM);
                    PageCtrl.SetDrpValue(txtKCLBM, kc.KCLBM);
                    txtKCXF.Text = kc.KCXF;
                    txtKCZXS.Text = kc.KCZXS;
                    txtJSBH.Text = kc.JSBH;
                    // Shows the teacher's number, name and title joined by spaces. Because the
                    // query is an inner join with dm_zyjszw, a teacher without a matching title
                    // row yields no result, and the box is left empty.
                    txtJSXM.Text = ts.IsNull(
                        (SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select a.jsbh +' '+a.jsxm+' '+ b.zyjszw from py_rkjs a ,dm_zyjszw b where a.zcbm=b.zyjszwm and a.jsbh='" + EscapeSql(kc.JSBH) + "'")), "").ToString();
                    txtJSML.Text = kc.JSML;
                    PageCtrl.SetDrpValue(txtKKFS, kc.KKFS);
                    PageCtrl.SetDrpValue(txtKKJJ, kc.KKJJ);
                    PageCtrl.SetDrpValue(txtJLCS, kc.JLCS);
                    PageCtrl.SetDrpValue(txtSFKK, kc.PYBJ);
                    txtKCJJ.Text = kc.KCJJ;
                    txtKCYQ.Text = kc.KCYQ;
                    txtQXKC.Text = kc.QXKC;
                    PageCtrl.SetDrpValue(txtJSLXBM, kc.JSLXBM);
                    txtckwx.Text = kc.ckwx;
                    txtBZ.Text = kc.BZ;
                    txtjs.Text = kc.syzxs;
                    txtskyy.Text = kc.skyy;
                    txtkjdz.Text = kc.kjdz;
                    // A stored "1" checks the box; any other stored value leaves it unchecked.
                    txtsj.Checked = kc.sj == "1";
                    txtxwkcj.Text = kc.xwkjgcj;
                    txtfxwkcj.Text = kc.fxwkjgcj;
                    DataSet ds = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "Select * from py_kc_xslb where kcbh='" + EscapeSql(kc.KCBH) + "'");
                    // Every list item is compared with every stored category row, and items whose
                    // value appears in py_kc_xslb become selected. With 5 items and 2 stored rows
                    // that is 10 comparisons; duplicate rows just set the same item to selected
                    // again.
                    for (int i = 0; i < chkxslb.Items.Count; i++)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            if (chkxslb.Items[i].Value == dr["xslb"].ToString())
                                chkxslb.Items[i].Selected = true;
                        }
                    }

				}
			}
		}
		//绑定下拉列表
		private void BindDrop()
		{
            string sqlText;
            DataView dvBMC;
            // Departments use name as text and number as value, in number order.
            sqlText = "select * from py_xs " +
				"order by xsbh ";
			dvBMC = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sqlText).Tables[0].DefaultView;
			txtYXSH.DataSource = dvBMC;
			txtYXSH.DataTextField = "xsmc";
			txtYXSH.DataValueField = "xsbh";
			txtYXSH.DataBind();
            sqlText = "select * from dm_kcjb " +
                "order by kcjbm ";
            dvBMC = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sqlText).Tables[0].DefaultView;
            txtKCJBM.DataSource = dvBMC;
            txtKCJBM.DataTextField = "kcjb";
            txtKCJBM.DataValueField = "kcjbm";
            txtKCJBM.DataBind();
            // The blank placeholder is inserted after DataBind because binding would otherwise
            // clear it. It is the only list here with an empty choice, so the other lists default
            // to their first row.
            this.txtKCJBM.Items.Insert(0, new ListItem("--请选择--", ""));


            sqlText = "select * from dm_kclb " +
                "order by kclbm ";
            dvBMC = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sqlText).Tables[0].DefaultView;
            txtKCLBM.DataSource = dvBMC;
            txtKCLBM.DataTextField = "kclb";
            txtKCLBM.DataValueField = "kclbm";
            txtKCLBM.DataBind();
            sqlText = "select * from dm_skfs " +
                "order by skfsm ";
            dvBMC = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sqlText).Tables[0].DefaultView;
            txtKKFS.DataSource = dvBMC;
            txtKKFS.DataTextField = "skfs";
            txtKKFS.DataValueField = "skfsm";
            txtKKFS.DataBind();

             sqlText = "select * from dm_jslx " +
                "order by jslxbm ";
            dvBMC = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sqlText).Tables[0].DefaultView;
            this.txtJSLXBM.DataSource = dvBMC;
            txtJSLXBM.DataTextField = "jslxmc";
            txtJSLXBM.DataValueField = "jslxbm";
            txtJSLXBM.DataBind();
            sqlText = "select * from dm_xslb " +
                "order by xslbm ";
            dvBMC = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sqlText).Tables[0].DefaultView;
            // The xslbm values bound here are what gets stored in py_kc_xslb.xslb on save and
            // matched against when loading.
            this.chkxslb.DataSource = dvBMC;
            chkxslb.DataTextField = "xslb";
            chkxslb.DataValueField = "xslbm";
            chkxslb.DataBind();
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
            this.Checkbox2.CheckedChanged += new System.EventHandler(this.Checkbox2_CheckedChanged);
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

        private void cmdAdd_Click(object sender, System.EventArgs e)
        {
            // Loading by the query-string id first keeps any property the form does not set; each
            // field assigned below is then overwritten from the controls.
            PY_KCDetails kc = new CourseRepository().GetDetails(ts.IsNull(Request.QueryString["id"], "").ToString());
            kc.KCBH = txtKCBH.Text;
            kc.KCMC = txtKCMC.Text;
            kc.KCYWMC = txtKCYWMC.Text;
            kc.YXSH = txtYXSH.SelectedValue;
            kc.KCJBM = txtKCJBM.SelectedValue;
            kc.KCLBM = txtKCLBM.SelectedValue;
            kc.KCXF = txtKCXF.Text;
            kc.KCZXS = txtKCZXS.Text;
            kc.JSBH = txtJSBH.Text;
            kc.JSML = txtJSML.Text;
            kc.KKFS = txtKKFS.SelectedValue;
            kc.KKJJ = txtKKJJ.SelectedValue;
            kc.JLCS = txtJLCS.SelectedValue;
            kc.PYBJ  = txtSFKK.SelectedValue;
            kc.KCJJ = txtKCJJ.Text;
            kc.KCYQ = txtKCYQ.Text;
            kc.QXKC = txtQXKC.Text;
            kc.JSLXBM = txtJSLXBM.SelectedValue;
            kc.ckwx = txtckwx.Text;
            kc.BZ = txtBZ.Text;
            kc.syzxs = txtjs.Text;
            kc.skyy = txtskyy.Text;
            kc.kjdz = txtkjdz.Text;
            // Stores "1" or "0", matching the check made on load.
            kc.sj = txtsj.Checked?"1":"0";
            kc.xwkjgcj = txtxwkcj.Text;
            kc.fxwkjgcj = txtfxwkcj.Text;
            
            

            try
            {
                // A missing or empty id means a new course; otherwise the loaded record is
                // updated, keyed by the code from the locked box.
                if (ts.IsNull(Request.QueryString["id"], "").ToString() == "")
                    _py_kc.Add(kc);
                else
                    _py_kc.Update(kc);

                // The course row is written before this connection opens. If the category step
                // fails, the course stays saved while its categories roll back to their previous
                // rows.
                SqlConnection conn = new SqlConnection(DbConfig.GetSetting());
                conn.Open();
                SqlTransaction trans = conn.BeginTransaction();
                try
                {
                    // Deleting and then inserting makes the stored categories exactly the checked
                    // items; with none checked, the course ends up with no category rows.
                    SqlData.ExecuteNonQuery(trans, CommandType.Text, "delete py_kc_xslb where kcbh='" + EscapeSql(kc.KCBH) + "'");
                    for (int i = 0; i < chkxslb.Items.Count; i++)
                    {
                        if (chkxslb.Items[i].Selected)
                            SqlData.ExecuteNonQuery(trans, CommandType.Text, "insert into py_kc_xslb(xslb,kcbh) values('" + EscapeSql(chkxslb.Items[i].Value) + "','" + EscapeSql(kc.KCBH) + "')");
                    }
                    trans.Commit();
                }
                catch
                {
                    // Rolling back undoes the partial delete and inserts. Rethrowing passes the
                    // error to the outer catch, which shows it, while finally closes the
                    // connection either way.
                    trans.Rollback();
                    throw;
                }
                finally
                {
                    conn.Close();
                }

                // Success is reported by a script alert written into the response, and the form
                // stays on screen.
                Response.Write("<script>alert('保存成功！');</script>");
            }
            catch (Exception err)
            {
                // Any error from Add, Update or the category transaction is shown with its message
                // instead of the success alert.
                PageCtrl.ShowMessage(this, "保存出错!" + err.Message);
            }
        }

		private void Checkbox2_CheckedChanged(object sender, System.EventArgs e)
		{
			// Copies the master checkbox state to every category item, so checking selects all and
			// unchecking clears all, discarding individual choices.
			for(int i=0;i<chkxslb.Items.Count;i++)
			{
                chkxslb.Items[i].Selected = Checkbox2.Checked;
			}
		}
	}
}
