/*
 * Loads one student's employment registration into an edit form and writes the editable part back.
 * On the first request, Page_Load fills every dropdown from its code table. BindData then reads
 * the student given by the xh query value from xj joined with jy_jyxxb, and copies the columns
 * into textboxes, dropdowns and checkboxes. On postback nothing is rebound, so the posted values
 * survive for cmdAdd_Click, which updates the jy_jyxxb row for that xh with a parameterized
 * UPDATE. Fields that come from xj are shown but never saved, and checkbox states travel as 是 and
 * 否 in both directions.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;


namespace Gmis.Graduation2
{
    /// <summary>
    /// Each protected control field below is matched by its name to a control ID in the page
    /// markup, so renaming a field needs the same change in the .aspx.
    /// </summary>
    public class jyxxdjEdit : Nsoft.Common.PageBase
    {


        protected System.Web.UI.WebControls.LinkButton cmdAdd;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        /// <summary>
        /// Mirrors the sfsflchjy column: it is checked only when the stored text is exactly 是, and
        /// it is saved back as 是 or 否.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox chksfsflchyjy;
        protected System.Web.UI.WebControls.TextBox txtjxszlbdm;
        /// <summary>
        /// Filled from xj for display only; the update takes its key from the xh query value, not
        /// from this box, so editing it changes nothing.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtxh;
        protected System.Web.UI.WebControls.TextBox txtjsdw;
        protected System.Web.UI.WebControls.TextBox txtlqdwmc;
        protected System.Web.UI.WebControls.TextBox txtzzcydwmc;
        protected System.Web.UI.WebControls.DropDownList drpjsdwszd;
        /// <summary>
        /// Shows and saves the gsdjzhhtbh column; the control name and the column name differ.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtgsdjzbh;
        protected System.Web.UI.WebControls.DropDownList drpjsdwxz;
        protected System.Web.UI.WebControls.TextBox txtdwlxdh;
        protected System.Web.UI.WebControls.TextBox txtbyslxdh;
        /// <summary>
        /// Bound to the dwsbqzh column in both BindData and cmdAdd_Click.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtdwsbjzh;
        /// <summary>
        /// Bound to the lxhgzszghdw column.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtlxhgzszgj;
        protected System.Web.UI.WebControls.TextBox txtzy;
        /// <summary>
        /// Bound to the xysh column.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtxyzsh;
        protected System.Web.UI.WebControls.TextBox txtxzjydwmc;
        /// <summary>
        /// Mirrors the sfwpdxgp column as 是 or 否.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox chksfdxgp;
        protected System.Web.UI.WebControls.TextBox txtdajyh;
        protected System.Web.UI.WebControls.TextBox txtsfzh;
        protected System.Web.UI.WebControls.TextBox txtxz;
        /// <summary>
        /// Bound to the dafwdw column.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtdnfwdw;
        protected System.Web.UI.WebControls.TextBox txtcsrq;
        protected System.Web.UI.WebControls.DropDownList drpbyqx;
        /// <summary>
        /// Bound to the sddwyb column.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtdadwyb;
        protected System.Web.UI.WebControls.TextBox txtrxnf;
        protected System.Web.UI.WebControls.TextBox txtsddwdz;
        protected System.Web.UI.WebControls.TextBox txtbysj;
        protected System.Web.UI.WebControls.CheckBox chkdasffc;
        protected System.Web.UI.WebControls.TextBox txtwpdxdw;
        protected System.Web.UI.WebControls.TextBox txtbz;
        protected System.Web.UI.WebControls.DropDownList drpwyyz;
        protected System.Web.UI.WebControls.CheckBox chksfcsjy;
        protected System.Web.UI.WebControls.TextBox txtxb;
        protected System.Web.UI.WebControls.TextBox txtmz;
        protected System.Web.UI.WebControls.TextBox txtzzmm;
        protected System.Web.UI.WebControls.TextBox txtzkzh;
        protected System.Web.UI.WebControls.DropDownList drppyfs;
        protected System.Web.UI.WebControls.DropDownList drpsyszd;
        protected System.Web.UI.WebControls.DropDownList drpwpdxdwszd;
        /// <summary>
        /// Selects the jsdwlsbmdm code, with items loaded from dm_dwlsbm.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList drpjsbmlsbm;
        protected System.Web.UI.WebControls.DropDownList drpgzdwdz;
        /// <summary>
        /// Mirrors the sf1cjy column as 是 or 否.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox chksfycjy;
        protected System.Web.UI.WebControls.TextBox txtxm;
        protected System.Web.UI.WebControls.TextBox txtxl;
        protected System.Web.UI.WebControls.TextBox txtbyzh;

        /// <summary>
        /// Binding happens only on the first GET, because rebinding on postback would overwrite
        /// what the user typed before cmdAdd_Click reads it.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            if (!this.Page.IsPostBack)
            {
                // BindDrop must run before BindData so that the lists already hold their items
                // when BindData passes the stored codes to PageCtrl.SetDrpValue.
                this.BindDrop();
                this.BindData();
                // An absent returnvalue becomes an empty string, and an empty string passes
                // IsLocalUrl, so the exit link then has an empty target.
                string returnUrl = ts.IsNull(Request.QueryString["returnvalue"], "").ToString().Trim();
                // Any value that IsLocalUrl rejects is replaced by an empty URL rather than copied
                // into the link.
                this.lnkExit.NavigateUrl = IsLocalUrl(returnUrl) ? returnUrl : "";
            }
        }

        private static bool IsLocalUrl(string url)
        {
            int colon = url.IndexOf(':');
            int end = url.IndexOfAny(new char[] { '/', '\\', '?', '#' });
            // A colon before the first path, query or fragment character marks a scheme such as
            // "http:" or "javascript:". A colon with no such character after it is also treated as
            // a scheme.
            if (colon >= 0 && (end < 0 || colon < end))
                return false;
            // Two leading slashes, in any mix of '/' and '\', name another host while keeping the
            // current scheme.
            if (url.Length > 1 && (url[0] == '/' || url[0] == '\\') && (url[1] == '/' || url[1] == '\\'))
                return false;
            return true;
        }

        /// <summary>
        /// Every list gets its text and value columns from a code table. A "--请选择--" item with an
        /// empty value is then inserted at index 0, after DataBind, so that binding does not remove
        /// it. An unchosen list posts "" as its SelectedValue, and cmdAdd_Click saves that as the
        /// code.
        /// </summary>
        private void BindDrop()
        {
            //培养方式字典表
            drppyfs.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from dm_jylsfs").Tables[0].DefaultView;
            drppyfs.DataTextField = "jylsfs";
            drppyfs.DataValueField = "jylsfsm";
            this.drppyfs.DataBind();
            this.drppyfs.Items.Insert(0, new ListItem("--请选择--", ""));

            //生源省字典表
            drpsyszd.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, "select * from dm_xzqh").Tables[0].DefaultView;
            drpsyszd.DataTextField = "dqmc";
            drpsyszd.DataValueField = "xzqh";
            drpsyszd.DataBind();
            this.drpsyszd.Items.Insert(0, new ListItem("--请选择--", ""));
        
            //高校毕业去向字典表
            drpbyqx.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select gxbyqx,gxbyqxm from dm_gxbyqx").Tables[0].DefaultView;
            drpbyqx.DataTextField = "gxbyqx";
            drpbyqx.DataValueField = "gxbyqxm";
            this.drpbyqx.DataBind();
            this.drpbyqx.Items.Insert(0, new ListItem("--请选择--", ""));

            //委培单位省字典表
            drpwpdxdwszd.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from dm_xzqh").Tables[0].DefaultView;
            drpwpdxdwszd.DataTextField = "dqmc";
            drpwpdxdwszd.DataValueField = "xzqh";
            drpwpdxdwszd.DataBind();
            this.drpwpdxdwszd.Items.Insert(0, new ListItem("--请选择--", ""));
        
            //外语语种字典表
            drpwyyz.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from dm_wyyzm").Tables[0].DefaultView;
            drpwyyz.DataTextField = "dmmc";
            drpwyyz.DataValueField = "dm";
            drpwyyz.DataBind();
            this.drpwyyz.Items.Insert(0, new ListItem("--请选择--", ""));
        
            //接收单位隶属部门字典表
            drpjsbmlsbm.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select dmmc,dm from dm_dwlsbm").Tables[0].DefaultView;
            drpjsbmlsbm.DataTextField = "dmmc";
            drpjsbmlsbm.DataValueField = "dm";
            drpjsbmlsbm.DataBind();
            this.drpjsbmlsbm.Items.Insert(0, new ListItem("--请选择--", ""));
        
            //接收单位省字典表
            drpjsdwszd.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from dm_xzqh").Tables[0].DefaultView;
            drpjsdwszd.DataTextField = "dqmc";
            drpjsdwszd.DataValueField = "xzqh";
            drpjsdwszd.DataBind();
            this.drpjsdwszd.Items.Insert(0, new ListItem("--请选择--", ""));
        
            //接收单位性质字典表
            drpjsdwxz.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select dwlb,dwlbm from dm_dwlb").Tables[0].DefaultView;
            drpjsdwxz.DataTextField = "dwlb";
            drpjsdwxz.DataValueField = "dwlbm";
            drpjsdwxz.DataBind();
            this.drpjsdwxz.Items.Insert(0, new ListItem("--请选择--", ""));
        
            //工作单位地址字典表
            drpgzdwdz.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, "select * from dm_xzqh").Tables[0].DefaultView;
            drpgzdwdz.DataTextField = "dqmc";
            drpgzdwdz.DataValueField = "xzqh";
            drpgzdwdz.DataBind();
            this.drpgzdwdz.Items.Insert(0, new ListItem("--请选择--", ""));
        }

        /// <summary>
        /// If the join returns no row (no student with that xh, or no jy_jyxxb record for them),
        /// every control keeps its markup default. Only the first returned row is used.
        /// </summary>
        private void BindData()
        {
            #region 绑定数据
            // A missing xh becomes an empty string, which matches no student and leaves the form
            // blank.
            string xh = ts.IsNull(Request.QueryString["xh"], "").ToString();
            string sql = @" select a.zkzh,a.xh,a.xm,a.xb,mz=(select mz from dm_mz where mzm=a.mzm),";
            // xl is 硕士 only when xsfl is '10'; every other value, NULL included, falls through to
            // 博士.
            sql += "zzmm=(select zzmm from dm_zzmm where zzmmm=a.zzmmm),case when a.xsfl='10' then '硕士' else '博士' end xl,";
            // mz, zzmm and zy are looked up by code in scalar subqueries; a code with no match
            // gives NULL, which shows as an empty box.
            sql += "zy=(select mc from py_zy where zydm=a.zydm),b.pyfsm,b.syszdm,a.xz,b.byqxdm,b.rxnf,b.bysj,b.wpdxdw,";
            sql += "b.wpdxdwszdm,b.wyyzdm,b.sfsflchjy,b.jsdw,b.jsdwlsbmdm,b.jsdwszddm,b.jsdwxzdm,b.gzdwdzdm,b.dwsbqzh,b.xysh,a.byzh,";
            sql += "b.dajyh,b.dafwdw,b.sddwyb,b.sddwdz,b.dasffc,b.bz,b.sf1cjy,b.sfcsjy,b.jxszlbdm,b.lqdwmc,b.zzcydwmc,";
            sql += "b.gsdjzhhtbh,b.dwlxdh,b.byslxdh,b.lxhgzszghdw,b.xzjydwmc,b.sfwpdxgp,a.sfzh,convert(varchar(10),";
            // Style 120 cut to varchar(10) keeps the yyyy-mm-dd date part. The xh value is spliced
            // into the SQL text with each single quote doubled, so O'Neil becomes O''Neil inside
            // the literal. The inner join needs a row in both xj and jy_jyxxb.
            sql = sql + "a.csrq,120) csrq from xj a,jy_jyxxb b where a.xh=b.xh and a.xh='" + xh.Replace("'", "''") + "'";
            DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                this.txtzkzh.Text = dt.Rows[0]["zkzh"].ToString();
                this.txtxh.Text = dt.Rows[0]["xh"].ToString();
                this.txtxm.Text = dt.Rows[0]["xm"].ToString();
                this.txtxb.Text = dt.Rows[0]["xb"].ToString();
                this.txtmz.Text = dt.Rows[0]["mz"].ToString();
                this.txtzzmm.Text = dt.Rows[0]["zzmm"].ToString();
                this.txtxl.Text = dt.Rows[0]["xl"].ToString();
                this.txtzy.Text = dt.Rows[0]["zy"].ToString();
                // The lists were filled by BindDrop, so these calls receive the stored codes after
                // their items exist.
                PageCtrl.SetDrpValue(this.drppyfs, dt.Rows[0]["pyfsm"].ToString());
                PageCtrl.SetDrpValue(this.drpsyszd, dt.Rows[0]["syszdm"].ToString());
                this.txtxz.Text = dt.Rows[0]["xz"].ToString();
                PageCtrl.SetDrpValue(this.drpbyqx, dt.Rows[0]["byqxdm"].ToString());
                this.txtrxnf.Text = dt.Rows[0]["rxnf"].ToString();
                this.txtbysj.Text = dt.Rows[0]["bysj"].ToString();
                this.txtwpdxdw.Text = dt.Rows[0]["wpdxdw"].ToString();
                PageCtrl.SetDrpValue(this.drpwpdxdwszd, dt.Rows[0]["wpdxdwszdm"].ToString());
                PageCtrl.SetDrpValue(this.drpwyyz, dt.Rows[0]["wyyzdm"].ToString());
                // Only the exact text 是 checks the box; NULL, 否 or any other text leaves it
                // unchecked. The same rule applies to the four checkboxes below.
                if (dt.Rows[0]["sfsflchjy"].ToString() == "是")
                    this.chksfsflchyjy.Checked = true;
                else
                    this.chksfsflchyjy.Checked = false;
                this.txtjsdw.Text = dt.Rows[0]["jsdw"].ToString();
                PageCtrl.SetDrpValue(this.drpjsbmlsbm, dt.Rows[0]["jsdwlsbmdm"].ToString());
                PageCtrl.SetDrpValue(this.drpjsdwszd, dt.Rows[0]["jsdwszddm"].ToString());
                PageCtrl.SetDrpValue(this.drpjsdwxz, dt.Rows[0]["jsdwxzdm"].ToString());
                PageCtrl.SetDrpValue(this.drpgzdwdz, dt.Rows[0]["gzdwdzdm"].ToString());
                this.txtdwsbjzh.Text = dt.Rows[0]["dwsbqzh"].ToString();
                this.txtxyzsh.Text = dt.Rows[0]["xysh"].ToString();
                this.txtbyzh.Text = dt.Rows[0]["byzh"].ToString();
                this.txtdajyh.Text = dt.Rows[0]["dajyh"].ToString();
                this.txtdnfwdw.Text = dt.Rows[0]["dafwdw"].ToString();
                this.txtdadwyb.Text = dt.Rows[0]["sddwyb"].ToString();
                this.txtsddwdz.Text = dt.Rows[0]["sddwdz"].ToString();
                if (dt.Rows[0]["dasffc"].ToString() == "是")
                    this.chkdasffc.Checked = true;
                else
                    this.chkdasffc.Checked = false;
                this.txtbz.Text = dt.Rows[0]["bz"].ToString();
                if (dt.Rows[0]["sf1cjy"].ToString() == "是")
                    this.chksfycjy.Checked = true;
                else
                    this.chksfycjy.Checked = false;
                if (dt.Rows[0]["sfcsjy"].ToString() == "是")
                    this.chksfcsjy.Checked = true;
                else
                    this.chksfcsjy.Checked = false;
                this.txtjxszlbdm.Text = dt.Rows[0]["jxszlbdm"].ToString();
                this.txtlqdwmc.Text = dt.Rows[0]["lqdwmc"].ToString();
                this.txtzzcydwmc.Text = dt.Rows[0]["zzcydwmc"].ToString();
                this.txtgsdjzbh.Text = dt.Rows[0]["gsdjzhhtbh"].ToString();
                this.txtdwlxdh.Text = dt.Rows[0]["dwlxdh"].ToString();
                this.txtbyslxdh.Text = dt.Rows[0]["byslxdh"].ToString();
                this.txtlxhgzszgj.Text = dt.Rows[0]["lxhgzszghdw"].ToString();
                this.txtxzjydwmc.Text = dt.Rows[0]["xzjydwmc"].ToString();
                if (dt.Rows[0]["sfwpdxgp"].ToString() == "是")
                    this.chksfdxgp.Checked = true;
                else
                    this.chksfdxgp.Checked = false;
                this.txtsfzh.Text = dt.Rows[0]["sfzh"].ToString();
                this.txtcsrq.Text = dt.Rows[0]["csrq"].ToString();

            }
            #endregion
        }

        #region Web 窗体设计器生成的代码{
        /// <summary>
        /// InitializeComponent runs before base.OnInit raises Init, so the Load handler and the
        /// button's click handler are attached before the page reaches those stages.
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
        ///		设计器支持所需的方法 - 不要使用代码编辑器修改
        ///		此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        /// <summary>
        /// Without an xh query value the click does nothing and shows no message. Otherwise it
        /// builds a single UPDATE of jy_jyxxb whose placeholders must stay one-to-one with the
        /// AddWithValue calls below.
        /// </summary>
        private void cmdAdd_Click(object sender, System.EventArgs e)
        {
            #region 修改一条就业信息记录
            // The same xh query value is read again at 337 to pick the row. The posted txtxh text
            // is ignored.
            if (ts.IsNull(Request.QueryString["xh"], "").ToString() != "")
            {
                string sfsflchjy = "";
                string sf1cjy = "";
                string sfcsjy = "";
                string sfwpdxgp = "";
                string dasffc = "";
                string strSql = "Update jy_jyxxb";
                strSql = strSql + " Set pyfsm=@pyfsm,syszdm=@syszdm,";
                strSql = strSql + "byqxdm=@byqxdm,rxnf=@rxnf,bysj=@bysj,";
                strSql = strSql + "wpdxdw=@wpdxdw,wpdxdwszdm=@wpdxdwszdm,wyyzdm=@wyyzdm,";
                // Each checkbox is turned into 是 or 否 before the parameters are added, matching
                // the text that BindData compares against.
                if (chksfsflchyjy.Checked)
                    sfsflchjy = "是";
                else
                    sfsflchjy = "否";
                strSql = strSql + "sfsflchjy=@sfsflchjy,jsdw=@jsdw,jsdwlsbmdm=@jsdwlsbmdm,";
                strSql = strSql + "jsdwszddm=@jsdwszddm,jsdwxzdm=@jsdwxzdm,gzdwdzdm=@gzdwdzdm,";
                strSql = strSql + "dwsbqzh=@dwsbqzh,xysh=@xysh,dajyh=@dajyh,dafwdw=@dafwdw,";
                strSql = strSql + "sddwyb=@sddwyb,sddwdz=@sddwdz,";
                if (this.chkdasffc.Checked)
                    dasffc = "是";
                else
                    dasffc = "否";

                if (this.chksfycjy.Checked)
                    sf1cjy = "是";
                else
                    sf1cjy = "否";
                if (this.chksfcsjy.Checked)
                    sfcsjy = "是";
                else
                    sfcsjy = "否";
                strSql = strSql + "dasffc=@dasffc,bz=@bz,sf1cjy=@sf1cjy,sfcsjy=@sfcsjy,";
                strSql = strSql + "jxszlbdm=@jxszlbdm,lqdwmc=@lqdwmc,";
                strSql = strSql + "zzcydwmc=@zzcydwmc,gsdjzhhtbh=@gsdjzhhtbh,";
                strSql = strSql + "dwlxdh=@dwlxdh,byslxdh=@byslxdh,";
                strSql = strSql + "lxhgzszghdw=@lxhgzszghdw,xzjydwmc=@xzjydwmc,";
                if (this.chksfdxgp.Checked)
                    sfwpdxgp = "是";
                else
                    sfwpdxgp = "否";
                // The WHERE clause limits the update to rows with this xh. If jy_jyxxb has no such
                // row, nothing changes.
                strSql = strSql + "sfwpdxgp=@sfwpdxgp where xh=@xh";
                using (SqlConnection conn = new SqlConnection(DbConfig.GetSetting()))
                using (SqlCommand cmd = new SqlCommand(strSql, conn))
                {
                    cmd.CommandType = CommandType.Text;
                    // An unselected dropdown passes the placeholder's empty string, which
                    // overwrites the stored code with "".
                    cmd.Parameters.AddWithValue("@pyfsm", this.drppyfs.SelectedValue);
                    cmd.Parameters.AddWithValue("@syszdm", this.drpsyszd.SelectedValue);
                    cmd.Parameters.AddWithValue("@byqxdm", this.drpbyqx.SelectedValue);
                    // rxnf and bysj are only trimmed. wpdxdw at 309 is passed exactly as typed,
                    // while most other text fields go through ts.StringToAlert first.
                    cmd.Parameters.AddWithValue("@rxnf", this.txtrxnf.Text.Trim());
                    cmd.Parameters.AddWithValue("@bysj", this.txtbysj.Text.Trim());
                    cmd.Parameters.AddWithValue("@wpdxdw", this.txtwpdxdw.Text);
                    cmd.Parameters.AddWithValue("@wpdxdwszdm", this.drpwpdxdwszd.SelectedValue);
                    cmd.Parameters.AddWithValue("@wyyzdm", this.drpwyyz.SelectedValue);
                    cmd.Parameters.AddWithValue("@sfsflchjy", sfsflchjy);
                    // ts.StringToAlert is applied to free-text fields, so what is stored is its
                    // output and not the raw text.
                    cmd.Parameters.AddWithValue("@jsdw", ts.StringToAlert(txtjsdw.Text));
                    cmd.Parameters.AddWithValue("@jsdwlsbmdm", drpjsbmlsbm.SelectedValue);
                    cmd.Parameters.AddWithValue("@jsdwszddm", this.drpjsdwszd.SelectedValue);
                    cmd.Parameters.AddWithValue("@jsdwxzdm", this.drpjsdwxz.SelectedValue);
                    cmd.Parameters.AddWithValue("@gzdwdzdm", this.drpgzdwdz.SelectedValue);
                    cmd.Parameters.AddWithValue("@dwsbqzh", ts.StringToAlert(txtdwsbjzh.Text));
                    cmd.Parameters.AddWithValue("@xysh", ts.StringToAlert(txtxyzsh.Text));
                    cmd.Parameters.AddWithValue("@dajyh", ts.StringToAlert(txtdajyh.Text));
                    cmd.Parameters.AddWithValue("@dafwdw", ts.StringToAlert(txtdnfwdw.Text));
                    cmd.Parameters.AddWithValue("@sddwyb", ts.StringToAlert(txtdadwyb.Text));
                    cmd.Parameters.AddWithValue("@sddwdz", ts.StringToAlert(txtsddwdz.Text));
                    cmd.Parameters.AddWithValue("@dasffc", dasffc);
                    cmd.Parameters.AddWithValue("@bz", ts.StringToAlert(txtbz.Text));
                    cmd.Parameters.AddWithValue("@sf1cjy", sf1cjy);
                    cmd.Parameters.AddWithValue("@sfcsjy", sfcsjy);
                    cmd.Parameters.AddWithValue("@jxszlbdm", ts.StringToAlert(this.txtjxszlbdm.Text.Trim()));
                    cmd.Parameters.AddWithValue("@lqdwmc", ts.StringToAlert(this.txtlqdwmc.Text));
                    cmd.Parameters.AddWithValue("@zzcydwmc", ts.StringToAlert(this.txtzzcydwmc.Text));
                    cmd.Parameters.AddWithValue("@gsdjzhhtbh", ts.StringToAlert(this.txtgsdjzbh.Text));
                    cmd.Parameters.AddWithValue("@dwlxdh", ts.StringToAlert(this.txtdwlxdh.Text));
                    cmd.Parameters.AddWithValue("@byslxdh", ts.StringToAlert(this.txtbyslxdh.Text));
                    cmd.Parameters.AddWithValue("@lxhgzszghdw", ts.StringToAlert(this.txtlxhgzszgj.Text));
                    cmd.Parameters.AddWithValue("@xzjydwmc", ts.StringToAlert(this.txtxzjydwmc.Text));
                    cmd.Parameters.AddWithValue("@sfwpdxgp", sfwpdxgp);
                    // The key comes from the query string, so the row that is saved is the one
                    // that was loaded, whatever is typed in txtxh.
                    cmd.Parameters.AddWithValue("@xh", ts.IsNull(Request.QueryString["xh"], "").ToString());
                    // The using blocks close the connection even if ExecuteNonQuery throws. An
                    // exception skips the success message at 341.
                    conn.Open();
                    // The affected-row count is not read.
                    cmd.ExecuteNonQuery();
                }
                // Reached after any run of the UPDATE that does not throw, including one that
                // matched zero rows. The form is not rebound, so it keeps showing the posted
                // values.
                PageCtrl.ShowMessage(this, "保存成功！");

            }
            #endregion
        }
    }
}
