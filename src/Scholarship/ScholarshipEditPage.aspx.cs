/*
 * Edits one jxj_zxjxj record or creates a new one. On first load, an id in the query string
 * selects an existing row, whose joined xj, py_xs and v_zy values fill the text boxes and lock
 * txtxh; without an id, txtxh stays editable. Changing txtxh looks up xj to fill txtxm, txtyxmc
 * and txtzymc. cmdAdd then checks the fields, runs an update when the id is present or an insert
 * otherwise, and returns to ScholarshipListPage.aspx.
 */
namespace Gmis.Scholarship
{

	using System;
	using System.Data;

	public class ScholarshipEditPage : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink HyperLink1;
		protected System.Web.UI.WebControls.TextBox txtxh;
		protected System.Web.UI.WebControls.TextBox txtxm;
		protected System.Web.UI.WebControls.TextBox txtjlje;
		protected System.Web.UI.WebControls.TextBox txtbz;
		protected System.Web.UI.WebControls.ValidationSummary valSum;
		protected System.Web.UI.WebControls.TextBox txtyxmc;
		protected System.Web.UI.WebControls.TextBox txtjlsj;
		protected System.Web.UI.WebControls.TextBox txtjlmc;
		protected System.Web.UI.WebControls.TextBox txtjldj;
		protected System.Web.UI.WebControls.TextBox txtzymc;

		/// <summary>
		/// Doubles each single quote so the text stays inside a '...' SQL literal, e.g. O'Neil
		/// becomes O''Neil; a null value becomes an empty string through Convert.ToString.
		/// </summary>
		private static string SqlText(object value)
		{
			return Convert.ToString(value).Replace("'", "''");
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Only the first request fills the boxes; on postbacks they keep what the user typed,
			// which cmdAdd_Click then saves.
			if (!this.Page.IsPostBack)
			{
				if (ts.IsNull(Request.QueryString["id"], "").ToString() != "")
				{
					// Style 120 into varchar(10) keeps only the yyyy-mm-dd part of jlsj. v_zy is
					// matched on the first character of xsfl joined to zydm, e.g. 'B' and '0101'
					// give 'B0101'.
					string strSql = "select a.xh,a.xm,c.xsmc,d.zymc,b.jldj,b.jlmc,b.jlje,convert(varchar(10),jlsj,120) jlsj,b.djr,b.bz ";
						strSql += "from jxj_zxjxj b left join xj a on a.xh=b.xh left join py_xs c on a.yxsh=c.xsbh left join v_zy d on left(a.xsfl,1)+a.zydm=d.id where b.id='" + SqlText(ts.IsNull(Request.QueryString["id"], "").ToString()) + "' ";
					DataTable aboutDetail = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, strSql).Tables[0];
					if (aboutDetail.Rows.Count > 0)
					{
						DataRow dr = aboutDetail.Rows[0];
						
                        txtxh.Text = ts.IsNull(dr["xh"], "").ToString();
						txtxm.Text = ts.IsNull(dr["xm"], "").ToString();
						txtyxmc.Text = ts.IsNull(dr["xsmc"], "").ToString();
						txtzymc.Text = ts.IsNull(dr["zymc"], "").ToString();

                        txtjlmc.Text = ts.IsNull(dr["jlmc"], "").ToString();
                        txtjldj.Text = ts.IsNull(dr["jldj"], "").ToString();
                        txtjlje.Text = ts.IsNull(dr["jlje"], "").ToString();
                        txtjlsj.Text = ts.IsNull(dr["jlsj"], "").ToString();
                        txtbz.Text = ts.IsNull(dr["bz"], "").ToString();
					}
					// Locking txtxh keeps an edit from moving the record to another xh; the update
					// statement never writes xh.
					txtxh.Enabled = false;
				}
				else txtxh.Enabled = true;
			}
		}

		#region WebController Designer generated code
		/// <summary>
		/// Handlers are wired here, before base.OnInit, so Load and the control events are attached
		/// before they can fire on the request.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Design 
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Code Wizard support - do not
		///		modify the contents of this method in the code editor!
		/// </summary>
		private void InitializeComponent()
		{    
			cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			txtxh.TextChanged += new System.EventHandler(this.txtxh_TextChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Runs on the postback after txtxh changes, before the click handler of that same
		/// postback, and reads only the first matching xj row.
		/// </summary>
		private void txtxh_TextChanged(object sender, System.EventArgs e)
		{
			string strSql = "select a.xm,a.yxsh,b.xsmc,a.zydm,c.zymc,a.nj from xj a left join py_xs b on a.yxsh=b.xsbh left join v_zy c";
			strSql += " on left(a.xsfl,1)+a.zydm=c.id where a.xh='" + SqlText(ts.IsNull(txtxh.Text, "").ToString()) + "'";
			DataSet dsAbout = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, strSql);
			if (dsAbout.Tables[0].Rows.Count > 0)
			{
				txtxm.Text = ts.IsNull(dsAbout.Tables[0].Rows[0]["xm"], "").ToString();
				txtyxmc.Text = ts.IsNull(dsAbout.Tables[0].Rows[0]["xsmc"], "").ToString();
				txtzymc.Text = ts.IsNull(dsAbout.Tables[0].Rows[0]["zymc"], "").ToString();
			}
			else
			{
				// Clearing the boxes on no match makes cmdAdd_Click refuse to save, because it
				// needs a non-empty txtxm.
				txtxm.Text = "";
				txtyxmc.Text = "";
				txtzymc.Text = "";
				PageCtrl.ShowMessage(this, "没有该学生的记录！");
			}
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			string strSql = "";
            // An empty txtxm means no lookup found the xh, so nothing is saved; the next four
            // fields are required, while txtbz may stay empty.
            if (txtxm.Text.Trim() == "") PageCtrl.ShowMessage(this, "请正确填写学生信息！");
            else if (txtjlje.Text == "" || txtjlsj.Text == "" || txtjlmc.Text == "" || txtjldj.Text == "") PageCtrl.ShowMessage(this, "请填写获奖名称、获奖等级、获奖金额及获奖时间！");
            else if (ts.IsNull(Request.QueryString["id"], "").ToString() != "")
            {
                // djr records the session user as 'id,name', e.g. user 17 named admin gives
                // '17,admin'. jldj and jlmc are trimmed; jlje, jlsj and bz are stored as typed.
                strSql = "update jxj_zxjxj set jldj='" + SqlText(this.txtjldj.Text.Trim()) + "',jlmc='" + SqlText(this.txtjlmc.Text.Trim()) + "',jlje='" + SqlText(this.txtjlje.Text) + "',jlsj='" + SqlText(this.txtjlsj.Text) + "',bz='" + SqlText(this.txtbz.Text) + "',djr='" + SqlText(this.Session["Gmis_LoginUserId"] + "," + this.Session["Gmis_LoginUserName"]) + "' ";
                strSql += "where id='" + SqlText(ts.IsNull(Request.QueryString["id"], "").ToString()) + "'";

                GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(), CommandType.Text, strSql);
                // Redirect ends the request, so the page is not rendered again after a save.
                Response.Redirect("ScholarshipListPage.aspx");
            }
            else
            {
                // The insert ... select of literals adds a single row; no id value is supplied
                // here.
                strSql = "insert into jxj_zxjxj(xh,jldj,jlmc,jlje,jlsj,bz,djr) select '" + SqlText(txtxh.Text) + "','" + SqlText(this.txtjldj.Text.Trim()) + "','" + SqlText(this.txtjlmc.Text.Trim()) + "','" + SqlText(this.txtjlje.Text) + "','" + SqlText(this.txtjlsj.Text) + "','" + SqlText(this.txtbz.Text) + "','" + SqlText(this.Session["Gmis_LoginUserId"] + "," + this.Session["Gmis_LoginUserName"]) + "'";

                GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(), CommandType.Text, strSql);
                Response.Redirect("ScholarshipListPage.aspx");
            }
		}
	}
}
