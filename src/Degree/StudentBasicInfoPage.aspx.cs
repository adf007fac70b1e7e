/*
 * Shows one student's record, chosen by the xh query-string value, in a form of text boxes and
 * drop-down lists. On the first request BindDrop fills the lookup lists. Page_Load then reads the
 * xj row and selects the matching list items, rebinding the major and supervisor lists once the
 * student's department is known. Two optional rows, from xj_tkxxb and xj_dblwxxb, fill the exam
 * and thesis boxes. Nothing in this page writes back to the database; lnkExit only sends a script
 * that closes the browser window.
 */
namespace Gmis.Degree
{
    using System;
    using System.Web.UI.WebControls;
    using System.Data;
    using System.Data.SqlClient;
    using Nsoft.Common;
    using GmisData;
    public class StudentBasicInfoPage :PageBase
    {
        /// <summary>
        /// These fields are tied by id to server controls in the page markup; most ids echo the
        /// column they show, so txtxh holds xh and drpyx holds yxsh.
        /// </summary>
        protected System.Web.UI.WebControls.Label lbltitle;
        protected System.Web.UI.WebControls.LinkButton cmdAdd;
        protected System.Web.UI.WebControls.TextBox txtxm;
        protected System.Web.UI.WebControls.DropDownList drpyx;
        protected System.Web.UI.WebControls.DropDownList drpzy;
        protected System.Web.UI.WebControls.DropDownList drpxb;
        protected System.Web.UI.WebControls.TextBox txtcsrq;
        protected System.Web.UI.WebControls.TextBox txtsfzh;
        protected System.Web.UI.WebControls.TextBox txtjg;
        protected System.Web.UI.WebControls.DropDownList drpzzmm;
        protected System.Web.UI.WebControls.DropDownList drpmz;
        protected System.Web.UI.WebControls.TextBox txtjtdz;
        protected System.Web.UI.WebControls.TextBox txtyzbm;
        protected System.Web.UI.WebControls.DropDownList drpwhcd;
        protected System.Web.UI.WebControls.TextBox txtgzdw;
        protected System.Web.UI.WebControls.TextBox txtybyyx;
        protected System.Web.UI.WebControls.TextBox txtybyrq;
        protected System.Web.UI.WebControls.TextBox txthxszy;
        protected System.Web.UI.WebControls.TextBox txttkwyyz;
        protected System.Web.UI.WebControls.TextBox txtxh;
        protected System.Web.UI.WebControls.TextBox txtcj;
        protected System.Web.UI.WebControls.DropDownList drpds;
        protected System.Web.UI.WebControls.TextBox txttkwysj;
        protected System.Web.UI.WebControls.TextBox txttkzshm;
        protected System.Web.UI.WebControls.TextBox txtzhksmc;
        protected System.Web.UI.WebControls.TextBox txtzhkscj;
        protected System.Web.UI.WebControls.TextBox txtzhkssj;
        protected System.Web.UI.WebControls.TextBox txtzhzshm;
        protected System.Web.UI.WebControls.TextBox txtbz1;
        protected System.Web.UI.WebControls.DropDownList drphdxw;
        protected System.Web.UI.WebControls.TextBox txtlwtm;
        protected System.Web.UI.WebControls.TextBox txtlwztc;
        protected System.Web.UI.WebControls.TextBox ksrq;
        protected System.Web.UI.WebControls.TextBox jzrq;
        protected System.Web.UI.WebControls.TextBox dbrq;
        protected System.Web.UI.WebControls.TextBox txtlwzy;
        protected System.Web.UI.WebControls.LinkButton lnkExit;
        protected System.Web.UI.WebControls.ValidationSummary valSum;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // The lookup lists are filled only on the first request; on postbacks they are
            // restored from view state, and rebinding them would replace the selections made
            // below.
            if (!Page.IsPostBack)
            {
                this.BindDrop();
            }
            // An empty xh box means the record has not been loaded yet; after the first load the
            // posted form keeps txtxh filled, so postbacks skip these queries. A missing xh query
            // value becomes "", and an xh with no xj row makes dt.Rows[0] throw.
            if (txtxh.Text == "")
            {
                // convert with style 120, cut to 10 characters, yields yyyy-mm-dd text, so csrq
                // and ybyrq arrive as date strings without a time part; jtdqm is read under the
                // alias yb.
                DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select xh,xm,sfzh,jg,jtdz,yxsh,zydm,dsbh,xb,convert(varchar(10),csrq,120) csrq,zzmmm,mzm,jtdqm yb,whcdm,gzdw,ybyyx,convert(varchar(10),ybyrq,120) ybyrq,hxszy,rxqxwm,bz from xj where xh=@xh", new SqlParameter("@xh", ts.IsNull(Request.QueryString["xh"], "").ToString())).Tables[0];
                txtxh.Text = dt.Rows[0]["xh"].ToString();
                txtxm.Text = dt.Rows[0]["xm"].ToString();
                int ilen = 0;
                // Each list follows the same pattern: clear the selection, then mark every item
                // whose Value equals the column text. ts.IsNull turns a null yxsh into "", which
                // matches the blank item BindDrop inserted at index 0.
                PageCtrl.ClearDrpSelect(drpyx);
                for (; ilen < drpyx.Items.Count; ilen++)
                {
                    if (drpyx.Items[ilen].Value == ts.IsNull(dt.Rows[0]["yxsh"], "").ToString())
                    {
                        drpyx.Items[ilen].Selected = true;
                    }
                }
                // The major and supervisor lists are rebound here because BindDrop filled them
                // before any student was loaded. drpyx.SelectedValue is now the student's yxsh, so
                // both lists show only that department's entries. These rebinds add no blank first
                // item.
                drpzy.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select zydm,mc zymc from py_zy where zydm in(select zydm from py_xs_zy where xsbh=@xsbh)", new SqlParameter("@xsbh", drpyx.SelectedValue));
                drpzy.DataTextField = "zymc";
                drpzy.DataValueField = "zydm";
                drpzy.DataBind();
                drpds.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select dsbh,dsxm from xk_dsxx where yxsh=@yxsh order by dsxm", new SqlParameter("@yxsh", drpyx.SelectedValue));
                drpds.DataTextField = "dsxm";
                drpds.DataValueField = "dsbh";
                drpds.DataBind();
                ilen = 0;
                PageCtrl.ClearDrpSelect(drpzy);
                for (; ilen < drpzy.Items.Count; ilen++)
                {
                    if (drpzy.Items[ilen].Value == ts.IsNull(dt.Rows[0]["zydm"], "").ToString())
                    {
                        drpzy.Items[ilen].Selected = true;
                    }
                }
                // drpxb needs at least two items. When xb equals the first item's value that item
                // is chosen; any other value, null included, selects the second.
                PageCtrl.ClearDrpSelect(drpxb);
                if (drpxb.Items[0].Value == ts.IsNull(dt.Rows[0]["xb"], "").ToString())
                {
                    drpxb.Items[0].Selected = true;
                }
                else
                {
                    drpxb.Items[1].Selected = true;
                }
                txtcsrq.Text = dt.Rows[0]["csrq"].ToString();
                txtsfzh.Text = dt.Rows[0]["sfzh"].ToString();
                txtjg.Text = dt.Rows[0]["jg"].ToString();
                ilen = 0;
                PageCtrl.ClearDrpSelect(drpzzmm);
                for (; ilen < drpzzmm.Items.Count; ilen++)
                {
                    if (drpzzmm.Items[ilen].Value == dt.Rows[0]["zzmmm"].ToString())
                    {
                        drpzzmm.Items[ilen].Selected = true;
                    }
                }
                ilen = 0;
                PageCtrl.ClearDrpSelect(drpmz);
                for (; ilen < drpmz.Items.Count; ilen++)
                {
                    if (drpmz.Items[ilen].Value == dt.Rows[0]["mzm"].ToString())
                    {
                        drpmz.Items[ilen].Selected = true;
                    }
                }
                // drpds was rebound above for the student's department, so a dsbh stored under
                // another department finds no item to select.
                ilen = 0;
                PageCtrl.ClearDrpSelect(drpds);
                for (; ilen < drpds.Items.Count; ilen++)
                {
                    if (drpds.Items[ilen].Value == dt.Rows[0]["dsbh"].ToString())
                    {
                        drpds.Items[ilen].Selected = true;
                    }
                }
                txtgzdw.Text = dt.Rows[0]["gzdw"].ToString();
                txtjtdz.Text = dt.Rows[0]["jtdz"].ToString();
                txtyzbm.Text = dt.Rows[0]["yb"].ToString();
                txtybyyx.Text = dt.Rows[0]["ybyyx"].ToString();
                txtybyrq.Text = dt.Rows[0]["ybyrq"].ToString();
                txthxszy.Text = dt.Rows[0]["hxszy"].ToString();
                ilen = 0;
                PageCtrl.ClearDrpSelect(drpwhcd);
                for (; ilen < drpwhcd.Items.Count; ilen++)
                {
                    if (drpwhcd.Items[ilen].Value == dt.Rows[0]["whcdm"].ToString())
                    {
                        drpwhcd.Items[ilen].Selected = true;
                    }
                }
                ilen = 0;
                PageCtrl.ClearDrpSelect(drphdxw);
                for (; ilen < drphdxw.Items.Count; ilen++)
                {
                    if (drphdxw.Items[ilen].Value == dt.Rows[0]["rxqxwm"].ToString())
                    {
                        drphdxw.Items[ilen].Selected = true;
                    }
                }
                // Only the first xj_tkxxb row for the student is read. When there is none, these
                // boxes keep their current text.
                DataTable dt1 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from xj_tkxxb where xh=@xh", new SqlParameter("@xh", ts.IsNull(Request.QueryString["xh"], "").ToString())).Tables[0];
                if (dt1.Rows.Count > 0)
                {
                    txttkwyyz.Text = dt1.Rows[0]["tkwymc"].ToString();
                    txtcj.Text = dt1.Rows[0]["tkwycj"].ToString();
                    // An empty date stays empty. Any other value is parsed with DateTime.Parse
                    // under the server culture and shown as yyyy-MM-dd, which drops any time part.
                    txttkwysj.Text = dt1.Rows[0]["tkwyrq"].ToString() == "" ? "" : System.DateTime.Parse(dt1.Rows[0]["tkwyrq"].ToString()).ToString("yyyy-MM-dd");
                    txttkzshm.Text = dt1.Rows[0]["tkwyzh"].ToString();
                    txtzhksmc.Text = dt1.Rows[0]["zhksmc"].ToString();
                    txtzhkscj.Text = dt1.Rows[0]["zhkscj"].ToString();
                    txtzhkssj.Text = dt1.Rows[0]["zhksrq"].ToString() == "" ? "" : System.DateTime.Parse(dt1.Rows[0]["zhksrq"].ToString()).ToString("yyyy-MM-dd");
                    txtzhzshm.Text = dt1.Rows[0]["zhkshgzh"].ToString();
                    txtbz1.Text = dt1.Rows[0]["bz"].ToString();
                }
                // The thesis query is built from two strings that join right after the comma.
                // Start, end and defence dates come back as yyyy-mm-dd text, the same as the xj
                // dates.
                string sql1 = "select lwtm,lwztc,convert(varchar(10),lwksrq,120) lwksrq,convert(varchar(10),lwjsrq,120) lwjsrq,";
                sql1 = sql1 + "convert(varchar(10),lwdbrq,120) lwdbrq,lwzy from xj_dblwxxb where xh=@xh";
                DataTable dt2 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql1, new SqlParameter("@xh", ts.IsNull(Request.QueryString["xh"], "").ToString())).Tables[0];
                if (dt2.Rows.Count > 0)
                {
                    txtlwtm.Text = dt2.Rows[0]["lwtm"].ToString();
                    txtlwztc.Text = dt2.Rows[0]["lwztc"].ToString();
                    ksrq.Text = dt2.Rows[0]["lwksrq"].ToString();
                    jzrq.Text = dt2.Rows[0]["lwjsrq"].ToString();
                    dbrq.Text = dt2.Rows[0]["lwdbrq"].ToString();
                    txtlwzy.Text = dt2.Rows[0]["lwzy"].ToString();
                }

            }

        }
        /// <summary>
        /// Fills every lookup list and inserts an empty item at index 0 of each, so an unset value
        /// has an item to match. drpzy and drpds are filtered by drpyx.SelectedValue as it stands
        /// just after drpyx is bound, before any student is loaded. Page_Load rebinds both once the
        /// student's department is selected.
        /// </summary>
        private void BindDrop()
        {
            drpyx.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select xsbh,xsmc from py_xs");
            drpyx.DataTextField = "xsmc";
            drpyx.DataValueField = "xsbh";
            drpyx.DataBind();
            drpyx.Items.Insert(0, new ListItem("",""));
            drpzy.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select zydm,mc zymc from py_zy where zydm in(select zydm from py_xs_zy where xsbh=@xsbh)", new SqlParameter("@xsbh", drpyx.SelectedValue));
            drpzy.DataTextField = "zymc";
            drpzy.DataValueField = "zydm";
            drpzy.DataBind();
            drpzy.Items.Insert(0, new ListItem("",""));
            // Some lists bind a whole DataSet and others the first table's DefaultView; in both
            // cases the rows come from the query's first table.
            drpzzmm.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from dm_zzmm order by zzmmm").Tables[0].DefaultView;
            drpzzmm.DataTextField = "zzmm";
            drpzzmm.DataValueField = "zzmmm";
            drpzzmm.DataBind();
            drpzzmm.Items.Insert(0, new ListItem("",""));
            drpmz.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from dm_mz order by mzm").Tables[0].DefaultView;
            drpmz.DataTextField = "mz";
            drpmz.DataValueField = "mzm";
            drpmz.DataBind();
            drpmz.Items.Insert(0, new ListItem("",""));
            drpwhcd.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select whcd,whcdm from dm_whcd");
            drpwhcd.DataTextField = "whcd";
            drpwhcd.DataValueField = "whcdm";
            drpwhcd.DataBind();
            drpwhcd.Items.Insert(0, new ListItem("",""));
            drpds.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select dsbh,dsxm from xk_dsxx where yxsh=@yxsh order by dsxm", new SqlParameter("@yxsh", drpyx.SelectedValue));
            drpds.DataTextField = "dsxm";
            drpds.DataValueField = "dsbh";
            drpds.DataBind();
            drpds.Items.Insert(0, new ListItem("",""));
            drphdxw.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from dm_zgxw").Tables[0].DefaultView;
            drphdxw.DataTextField = "xw";
            drphdxw.DataValueField = "xwm";
            drphdxw.DataBind();
            drphdxw.Items.Insert(0, new ListItem("",""));
            // Index 3 is counted after the inserted blank item, so it selects the third dm_zgxw
            // row. Setting it throws ArgumentOutOfRangeException when that table has fewer than
            // three rows.
            drphdxw.SelectedIndex = 3;



        }

        #region Web Form Designer generated code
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
            this.lnkExit.Click += new System.EventHandler(this.lnkExit_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        private void lnkExit_Click(object sender, System.EventArgs e)
        {
            // The window is closed in the browser: the server only writes this script into the
            // response and keeps no record of it.
            Response.Write("<script>window.close();</script>");//关闭当前窗口
        }
    }
}
