/*
 * Edits or creates one row of xk_xkxx_xkddqk, whose id comes from the "id" query string. On first
 * load, Page_Load fills the drpzdxk list from xk_xkxx and, when an id is given, copies the row's
 * columns into the form. cmdAdd_Click sends the same fields back as an insert or an update, then
 * redirects to zdxkjbxx_xkddqk.aspx. When the xxdm value in syspara equals one fixed literal and
 * the session user is in group 'js', Page_Load also limits which fields that user may change.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using GmisData;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;

namespace Gmis.DesignatedCourses
{
	public class zdxkjbxx_xkddqk_edit : PageBase
	{
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.TextBox txtywmc;
		protected System.Web.UI.WebControls.TextBox txtxwxf;
		protected System.Web.UI.WebControls.ValidationSummary valSum;
		protected System.Web.UI.WebControls.LinkButton LinkButton2;
		protected System.Web.UI.WebControls.LinkButton linkPrv;
		protected System.Web.UI.WebControls.TextBox txtgoUrlName2;
		protected System.Web.UI.WebControls.TextBox txtgoUrlName1;
		protected System.Web.UI.WebControls.TextBox txtgoUrlName3;
		protected System.Web.UI.WebControls.TextBox txtbz;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtcsrq;
		protected System.Web.UI.WebControls.TextBox txtxmpzh;
		protected System.Web.UI.WebControls.TextBox txtxmmc;
		protected System.Web.UI.WebControls.TextBox txtfzrszdw;
		protected System.Web.UI.WebControls.TextBox txtzzn;
		protected System.Web.UI.WebControls.DropDownList drpqsy;
		protected System.Web.UI.WebControls.TextBox txtxmzjf;
		protected System.Web.UI.WebControls.DropDownList drpsfjt;
		protected System.Web.UI.WebControls.TextBox txtjtn;
		protected System.Web.UI.WebControls.DropDownList drpjty;
		protected System.Web.UI.WebControls.TextBox txtxmdkqk;
		protected System.Web.UI.WebControls.TextBox txtxm;
		protected System.Web.UI.WebControls.RequiredFieldValidator ReqName;
		protected System.Web.UI.WebControls.TextBox txtxlxw;
		/// <summary>
		/// Bound in Page_Load to xk_xkxx, using its id as the item value. cmdAdd_Click saves that
		/// value as xkdm.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList drpzdxk;
		protected System.Web.UI.WebControls.TextBox txtlxdh;
		protected System.Web.UI.WebControls.TextBox txtemail;
		protected System.Web.UI.WebControls.TextBox txtbd;
		protected System.Web.UI.WebControls.TextBox txtsd;
		protected System.Web.UI.WebControls.TextBox txtys;
		protected System.Web.UI.WebControls.TextBox txtxkfzr;
		protected System.Web.UI.WebControls.TextBox txtyjfx;
		protected System.Web.UI.WebControls.TextBox txtfxfzr;
		protected System.Web.UI.WebControls.TextBox txtxkzjz;
		protected System.Web.UI.WebControls.TextBox txtxmfzr;
		protected System.Web.UI.WebControls.TextBox txtqsn;
		protected System.Web.UI.WebControls.TextBox txtxmzcy;
		protected System.Web.UI.WebControls.TextBox txtzc;
		protected System.Web.UI.WebControls.DropDownList drpzzy;


		private void Page_Load(object sender, System.EventArgs e)
		{
            // All loading and locking happens only on the first request. On postback the controls
            // keep their view state, so cmdAdd_Click reads what the user entered.
            if (!this.Page.IsPostBack)
            {
                //--------添加重点学科学科类别下载-------------------------
                drpzdxk.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select id,xkmc from xk_xkxx order by id");
                drpzdxk.DataTextField = "xkmc";
                drpzdxk.DataValueField = "id";
                drpzdxk.DataBind();
                // The placeholder with an empty value is inserted after DataBind because binding
                // replaces the item list. If nothing is chosen, xkdm is saved as an empty string.
                this.drpzdxk.Items.Insert(0, new ListItem("--请选择--", ""));
                // If the xxdm value read from syspara differs from this literal, the record loads
                // with no field locking. Only when it matches are group membership and name
                // ownership checked.
                if (ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select xxdm from syspara"), "").ToString() != "10340")
                {
                    if (ts.IsNull(Request.QueryString["id"], "").ToString() != "")
                    {
                        // Runs only when id yields a non-empty string, so the unguarded
                        // Request.QueryString["id"].ToString() below has a value.
                        PageCtrl.EnterCtrl(this, ts.IsNull(Request.QueryString["Action"], "").ToString());
                        String strSql = "select * from xk_xkxx_xkddqk where id=@id";
                        DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSql, new SqlParameter("@id", Request.QueryString["id"].ToString())).Tables[0];
                        // An id that matches no row leaves every field blank. A later save then
                        // runs an update that changes zero rows.
                        if (dt.Rows.Count > 0)
                        {
                            this.txtxm.Text = dt.Rows[0]["xm"].ToString();
                            // The raw csny value goes straight into the date editor. A null column
                            // becomes an empty string here, which cmdAdd_Click turns back into a
                            // SQL null.
                            this.txtcsrq.Text = dt.Rows[0]["csny"].ToString();
                            this.txtxlxw.Text = dt.Rows[0]["xlxw"].ToString();
                            PageCtrl.SetDrpValue(this.drpzdxk, dt.Rows[0]["xkdm"].ToString());
                            this.txtzc.Text = dt.Rows[0]["zc"].ToString();
                            this.txtyjfx.Text = dt.Rows[0]["yjfx"].ToString();
                            this.txtlxdh.Text = dt.Rows[0]["lxdh"].ToString();
                            this.txtemail.Text = dt.Rows[0]["email"].ToString();
                            this.txtys.Text = dt.Rows[0]["ys"].ToString();
                            this.txtbd.Text = dt.Rows[0]["bd"].ToString();
                            this.txtsd.Text = dt.Rows[0]["sd"].ToString();
                            this.txtxkfzr.Text = dt.Rows[0]["xkfzr"].ToString();
                            this.txtfxfzr.Text = dt.Rows[0]["fxfzr"].ToString();
                            this.txtxkzjz.Text = dt.Rows[0]["xkzjz"].ToString();
                            this.txtbz.Text = dt.Rows[0]["bz"].ToString();
                        }
                    }
                }
                else if (SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select count(*) from t_comm_useringroup where groupcode='js' and userid=@userid", new SqlParameter("@userid", ts.IsNull(this.Session["Gmis_LoginUserId"], "").ToString())).ToString() == "0")
                {
                    // Reached when xxdm matches the literal but the session's Gmis_LoginUserId has
                    // no row in t_comm_useringroup with groupcode 'js'. The record loads exactly
                    // as in the first branch, with nothing locked.
                    if (ts.IsNull(Request.QueryString["id"], "").ToString() != "")
                    {
                        PageCtrl.EnterCtrl(this, ts.IsNull(Request.QueryString["Action"], "").ToString());
                        String strSql = "select * from xk_xkxx_xkddqk where id=@id";
                        DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSql, new SqlParameter("@id", Request.QueryString["id"].ToString())).Tables[0];
                        if (dt.Rows.Count > 0)
                        {
                            this.txtxm.Text = dt.Rows[0]["xm"].ToString();
                            this.txtcsrq.Text = dt.Rows[0]["csny"].ToString();
                            this.txtxlxw.Text = dt.Rows[0]["xlxw"].ToString();
                            PageCtrl.SetDrpValue(this.drpzdxk, dt.Rows[0]["xkdm"].ToString());
                            this.txtzc.Text = dt.Rows[0]["zc"].ToString();
                            this.txtyjfx.Text = dt.Rows[0]["yjfx"].ToString();
                            this.txtlxdh.Text = dt.Rows[0]["lxdh"].ToString();
                            this.txtemail.Text = dt.Rows[0]["email"].ToString();
                            this.txtys.Text = dt.Rows[0]["ys"].ToString();
                            this.txtbd.Text = dt.Rows[0]["bd"].ToString();
                            this.txtsd.Text = dt.Rows[0]["sd"].ToString();
                            this.txtxkfzr.Text = dt.Rows[0]["xkfzr"].ToString();
                            this.txtfxfzr.Text = dt.Rows[0]["fxfzr"].ToString();
                            this.txtxkzjz.Text = dt.Rows[0]["xkzjz"].ToString();
                            this.txtbz.Text = dt.Rows[0]["bz"].ToString();
                        }
                    }
                }
                else
                {
                    // Members of group 'js' (under the matching xxdm) get ownership checks. This
                    // holds both for an existing record and for a new one.
                    if (ts.IsNull(Request.QueryString["id"], "").ToString() != "")
                    {
                        PageCtrl.EnterCtrl(this, ts.IsNull(Request.QueryString["Action"], "").ToString());
                        String strSql = "select * from xk_xkxx_xkddqk where id=@id";
                        DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSql, new SqlParameter("@id", Request.QueryString["id"].ToString())).Tables[0];
                        if (dt.Rows.Count > 0)
                        {
                            this.txtxm.Text = dt.Rows[0]["xm"].ToString();
                            this.txtcsrq.Text = dt.Rows[0]["csny"].ToString();
                            this.txtxlxw.Text = dt.Rows[0]["xlxw"].ToString();
                            PageCtrl.SetDrpValue(this.drpzdxk, dt.Rows[0]["xkdm"].ToString());
                            this.txtzc.Text = dt.Rows[0]["zc"].ToString();
                            this.txtyjfx.Text = dt.Rows[0]["yjfx"].ToString();
                            this.txtlxdh.Text = dt.Rows[0]["lxdh"].ToString();
                            this.txtemail.Text = dt.Rows[0]["email"].ToString();
                            this.txtys.Text = dt.Rows[0]["ys"].ToString();
                            this.txtbd.Text = dt.Rows[0]["bd"].ToString();
                            this.txtsd.Text = dt.Rows[0]["sd"].ToString();
                            this.txtxkfzr.Text = dt.Rows[0]["xkfzr"].ToString();
                            this.txtfxfzr.Text = dt.Rows[0]["fxfzr"].ToString();
                            this.txtxkzjz.Text = dt.Rows[0]["xkzjz"].ToString();
                            this.txtbz.Text = dt.Rows[0]["bz"].ToString();
                        }
                        // Ownership is decided by comparing the stored xm text with the session's
                        // Gmis_LoginUserName. For example, if the row has xm "A" and the login
                        // name is "B", every input and cmdAdd are disabled, making the page
                        // read-only. If both are "A", only the name box is locked.
                        if (this.txtxm.Text != ts.IsNull(this.Session["Gmis_LoginUserName"], "").ToString())
                        {
                            txtxm.Enabled = false;
                            txtcsrq.Enabled = false;
                            txtxlxw.Enabled = false;
                            this.drpzdxk.Enabled = false;
                            this.txtzc.Enabled = false;
                            this.txtyjfx.Enabled = false;
                            this.txtlxdh.Enabled = false;
                            this.txtemail.Enabled = false;
                            this.txtys.Enabled = false;
                            this.txtbd.Enabled = false;
                            this.txtsd.Enabled = false;
                            this.txtxkfzr.Enabled = false;
                            this.txtfxfzr.Enabled = false;
                            this.txtxkzjz.Enabled = false;
                            this.txtbz.Enabled = false;
                            // Disabling cmdAdd is what stops a non-owner from saving. Disabling
                            // the inputs alone would still leave the button working.
                            cmdAdd.Enabled = false;
                        }
                        else
                            txtxm.Enabled = false;
                    }
                    else
                    {
                        // A new record is stamped with the login name and the box is locked. Later
                        // edits of that row then pass the name comparison above.
                        this.txtxm.Text = ts.IsNull(this.Session["Gmis_LoginUserName"], "").ToString();
                        txtxm.Enabled = false;
                    }
                }
            }

		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit so that the Load and Click handlers are
		/// attached before those events fire.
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
            this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

        /// <summary>
        /// Both the insert and the update use the same parameter array. The id query string picks
        /// which statement runs: an empty id inserts a new row, any other id updates the row with
        /// that id.
        /// </summary>
        private void cmdAdd_Click(object sender, System.EventArgs e)
        {
            String strSql = "";
            SqlParameter[] parms = new SqlParameter[] {
                new SqlParameter("@xm", this.txtxm.Text),
                new SqlParameter("@csny", this.txtcsrq.Text),
                new SqlParameter("@xlxw", this.txtxlxw.Text),
                new SqlParameter("@xkdm", this.drpzdxk.SelectedValue),
                new SqlParameter("@zc", this.txtzc.Text),
                new SqlParameter("@yjfx", this.txtyjfx.Text),
                new SqlParameter("@lxdh", this.txtlxdh.Text),
                new SqlParameter("@email", this.txtemail.Text),
                new SqlParameter("@ys", this.txtys.Text),
                new SqlParameter("@bd", this.txtbd.Text),
                new SqlParameter("@sd", this.txtsd.Text),
                new SqlParameter("@xkfzr", this.txtxkfzr.Text),
                new SqlParameter("@fxfzr", this.txtfxfzr.Text),
                new SqlParameter("@xkzjz", this.txtxkzjz.Text),
                new SqlParameter("@bz", this.txtbz.Text),
                new SqlParameter("@id", ts.IsNull(Request.QueryString["id"], "").ToString())
            };
            // This is the same id test as in Page_Load. A page opened without an id therefore
            // always creates a new row, even after a save.
            if (ts.IsNull(Request.QueryString["id"], "").ToString() == "")
            {
                // The insert lists no columns, so the fifteen selected values must match the
                // table's column order exactly: xm, csny, xlxw, xkdm, zc, yjfx, lxdh, email, ys,
                // bd, sd, xkfzr, fxfzr, xkzjz, bz. Reordering these lines or the table's columns
                // would put data in the wrong place.
                strSql += " insert into xk_xkxx_xkddqk select @xm,";
                // An empty date box writes the SQL literal null instead of passing the empty @csny
                // text. The parameter stays in the array either way.
                if (this.txtcsrq.Text == "")
                    strSql += "null,";
                else
                    strSql += "@csny,";
                strSql += "@xlxw,@xkdm,@zc,@yjfx,@lxdh,";
                strSql += "@email,@ys,@bd,@sd,";
                strSql += "@xkfzr,@fxfzr,@xkzjz,@bz";
            }
            else
            {
                // The update sets the same fifteen columns as the insert. Fields the page leaves
                // disabled are still written, using whatever those controls hold on postback.
                strSql += "update xk_xkxx_xkddqk set xm=@xm,xlxw=@xlxw,";
                if (this.txtcsrq.Text == "")
                    strSql += "csny=null,";
                else
                    strSql += "csny=@csny,";
                strSql += "xkdm=@xkdm,zc=@zc,yjfx=@yjfx,lxdh=@lxdh,email=@email,";
                strSql += "ys=@ys,bd=@bd,sd=@sd,xkfzr=@xkfzr,";
                strSql += "fxfzr=@fxfzr,xkzjz=@xkzjz,bz=@bz where id=@id";
            }
            // The redirect runs only after ExecuteNonQuery returns. If the statement throws, the
            // user stays on this page and the exception propagates.
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, strSql, parms);
            Response.Redirect("zdxkjbxx_xkddqk.aspx");
        }
	}

}
