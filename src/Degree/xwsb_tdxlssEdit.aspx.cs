/*
 * An ASP.NET Web Forms page that shows one record from table xj, picked by the query-string value
 * "xh", lets the user change some of its fields, and saves them back. OnInit wires the handlers.
 * On the first request Page_Load runs BindDrop and then BindData; the lists must be filled before
 * BindData can select codes in them. On postback nothing is rebound, so view state keeps the
 * user's choices, and cmdAdd_Click reads them into a parameterized UPDATE and then redirects to
 * xwsbinfolist.aspx. Many fields are shown but are not part of that UPDATE.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;
using System.Data.SqlClient;
using Microsoft.Web.UI.WebControls;

namespace Gmis.Degree
{
	/// <summary>
	/// Code-behind for the edit form. The protected fields are the server controls declared in the
	/// page markup, and ASP.NET assigns them by matching ID.
	/// </summary>
	public class xwsb_tdxlssEdit : PageBase
    {
        protected System.Web.UI.WebControls.LinkButton linkExit;
        protected System.Web.UI.WebControls.Label lblxxdm;
        protected System.Web.UI.WebControls.Label lblpydwm;
        protected System.Web.UI.WebControls.Label lblxwm;
        protected System.Web.UI.WebControls.Label lblxkmlm;
        protected System.Web.UI.WebControls.Label lblyjxkm;
        protected System.Web.UI.WebControls.Label lblejxkm;
        protected System.Web.UI.WebControls.Label lblzzszzymc;
        protected System.Web.UI.WebControls.TextBox txtxm;
        protected System.Web.UI.WebControls.DropDownList drpxbm;
        protected System.Web.UI.WebControls.DropDownList drpmzm;
        protected System.Web.UI.WebControls.DropDownList drpgbm;
        protected System.Web.UI.WebControls.DropDownList drpzzmmm;
        protected System.Web.UI.WebControls.TextBox txtzjhm;
        protected System.Web.UI.WebControls.DropDownList drpdsxm;
        protected System.Web.UI.WebControls.DropDownList drpjszc;
        protected System.Web.UI.WebControls.TextBox txtxwzsh;
        protected System.Web.UI.WebControls.DropDownList drpsfyjsy;
        protected System.Web.UI.WebControls.DropDownList drpzhxl;
        protected System.Web.UI.WebControls.DropDownList drpbkbyxx;
        protected System.Web.UI.WebControls.DropDownList drpxsxwxx;
        protected System.Web.UI.WebControls.DropDownList drphxmlm;
        protected System.Web.UI.WebControls.DropDownList drphxzydm;
        protected System.Web.UI.WebControls.TextBox txtxwlwtm;
        protected System.Web.UI.WebControls.TextBox txtlwztc;
        protected System.Web.UI.WebControls.DropDownList drplwlx;
        protected System.Web.UI.WebControls.DropDownList drplwxtly;
        protected System.Web.UI.WebControls.TextBox txtbz;
        protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtcsrq;
        protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txthxxwrq;
        protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtlwksrq;
        protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtlwdbrq;
        protected System.Web.UI.WebControls.LinkButton cmdAdd;
        protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txthxwrq;
        protected System.Web.UI.WebControls.TextBox txtsqh;
        protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtsqrq;
        protected System.Web.UI.WebControls.DropDownList drpzjyszcm;
        protected System.Web.UI.WebControls.TextBox txtxmpy;
        protected System.Web.UI.WebControls.DropDownList drpzjlx;
        protected System.Web.UI.WebControls.TextBox txtxzzw;
        protected System.Web.UI.WebControls.TextBox txtgzdw;
        protected System.Web.UI.WebControls.DropDownList drpjydwxzm;
        protected System.Web.UI.WebControls.ValidationSummary valSum;

		/// <summary>
		/// Binding happens only when the page is not a postback. If it ran on every request, the
		/// save click would read freshly loaded database values instead of the user's edits.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                this.BindDrop();
                this.BindData();
            }
		}

        /// <summary>
        /// Fills each dropdown from a code table, with the display name as the text and the code as
        /// the value. The "--请选择--" placeholder, whose value is empty, is inserted at index 0 after
        /// DataBind, because DataBind replaces the item list. If the user leaves a list on the
        /// placeholder, its SelectedValue is "".
        /// </summary>
        private void BindDrop()
        {
            //导师姓名
            drpdsxm.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select dsxm,dsbh from xk_dsxx").Tables[0].DefaultView;
            drpdsxm.DataTextField = "dsxm";
            drpdsxm.DataValueField = "dsbh";
            drpdsxm.DataBind();
            drpdsxm.Items.Insert(0, new ListItem("--请选择--", ""));
            drpjszc.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select zyjszw,zyjszwm from dm_zyjszw").Tables[0].DefaultView;
            drpjszc.DataTextField = "zyjszw";
            drpjszc.DataValueField = "zyjszwm";
            drpjszc.DataBind();
            drpjszc.Items.Insert(0, new ListItem("--请选择--", ""));
            drphxzydm.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select zymc,zydm from dm_xsxwzy").Tables[0].DefaultView;
            drphxzydm.DataTextField = "zymc";
            drphxzydm.DataValueField = "zydm";
            drphxzydm.DataBind();
            drphxzydm.Items.Insert(0, new ListItem("--请选择--", ""));
            drpgbm.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select gb,gbm from dm_gb").Tables[0].DefaultView;
            drpgbm.DataTextField = "gb";
            drpgbm.DataValueField = "gbm";
            drpgbm.DataBind();
            drpgbm.Items.Insert(0, new ListItem("--请选择--", ""));
            drpmzm.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select mz,mzm from dm_mz").Tables[0].DefaultView;
            drpmzm.DataTextField = "mz";
            drpmzm.DataValueField = "mzm";
            drpmzm.DataBind();
            drpmzm.Items.Insert(0, new ListItem("--请选择--", ""));
            drpzzmmm.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select zzmm,zzmmm from dm_zzmm").Tables[0].DefaultView;
            drpzzmmm.DataTextField = "zzmm";
            drpzzmmm.DataValueField = "zzmmm";
            drpzzmmm.DataBind();
            drpzzmmm.Items.Insert(0, new ListItem("--请选择--", ""));
            drpzhxl.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select whcd,whcdm from dm_whcd").Tables[0].DefaultView;
            drpzhxl.DataTextField = "whcd";
            drpzhxl.DataValueField = "whcdm";
            drpzhxl.DataBind();
            drpzhxl.Items.Insert(0, new ListItem("--请选择--", ""));
            drphxmlm.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select mlmc,mldm from xk_ml").Tables[0].DefaultView;
            drphxmlm.DataTextField = "mlmc";
            drphxmlm.DataValueField = "mldm";
            drphxmlm.DataBind();
            drphxmlm.Items.Insert(0, new ListItem("--请选择--", ""));
            // The item text joins code and name with a space, so code "A1" with name "X" shows as
            // "A1 X". In SQL Server, ORDER BY yxmc resolves to this select-list alias, so the list
            // sorts by the joined string, which means by code first.
            drpxsxwxx.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select yxdm+' '+yxmc as yxmc,yxdm from dm_gdyxdw order by yxmc").Tables[0].DefaultView;
            drpxsxwxx.DataTextField = "yxmc";
            drpxsxwxx.DataValueField = "yxdm";
            drpxsxwxx.DataBind();
            drpxsxwxx.Items.Insert(0, new ListItem("--请选择--", ""));
            // The columns are aliased to dm and mc, and DataTextField and DataValueField must use
            // those aliases rather than the table's column names.
            drplwxtly.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select lwxtlym dm,lwxtly mc from dm_lwxtly order by lwxtlym").Tables[0].DefaultView;
            drplwxtly.DataTextField = "mc";
            drplwxtly.DataValueField = "dm";
            drplwxtly.DataBind();
            drplwxtly.Items.Insert(0, new ListItem("--请选择--", ""));
            drplwlx.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select lwlx,lwlxm from dm_lwlx").Tables[0].DefaultView;
            drplwlx.DataTextField = "lwlx";
            drplwlx.DataValueField = "lwlxm";
            drplwlx.DataBind();
            drplwlx.Items.Insert(0, new ListItem("--请选择--", ""));
            drpbkbyxx.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select yxdm+' '+yxmc as yxmc,yxdm from dm_gdyxdw order by yxmc").Tables[0].DefaultView;
            drpbkbyxx.DataTextField = "yxmc";
            drpbkbyxx.DataValueField = "yxdm";
            drpbkbyxx.DataBind();
            drpbkbyxx.Items.Insert(0, new ListItem("--请选择--", ""));
            // Binds the DataSet itself rather than Tables[0].DefaultView. With no DataMember set,
            // a list control binds to the DataSet's first table, so the resulting items are the
            // same.
            drpxsxwxx.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select yxdm+' '+yxmc as yxmc,yxdm from dm_gdyxdw order by yxmc");
            drpxsxwxx.DataTextField = "yxmc";
            drpxsxwxx.DataValueField = "yxdm";
            drpxsxwxx.DataBind();
            drpxsxwxx.Items.Insert(0, new ListItem("--请选择--", ""));
            drphxmlm.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select mlmc,mldm from xk_ml").Tables[0].DefaultView;
            drphxmlm.DataTextField = "mlmc";
            drphxmlm.DataValueField = "mldm";
            drphxmlm.DataBind();
            drphxmlm.Items.Insert(0, new ListItem("--请选择--", ""));
            // Reads every column of dm_zyjszw. Only zyjszw and zyjszwm are used, and both must
            // exist or DataBind throws.
            drpzjyszcm.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from dm_zyjszw");
            drpzjyszcm.DataTextField = "zyjszw";
            drpzjyszcm.DataValueField = "zyjszwm";
            drpzjyszcm.DataBind();
            drpzjyszcm.Items.Insert(0, new ListItem("--请选择--", ""));
            drpzjlx.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select zjlxm,zjlx from dm_zjlxm").Tables[0].DefaultView;
            drpzjlx.DataTextField = "zjlx";
            drpzjlx.DataValueField = "zjlxm";
            drpzjlx.DataBind();
            drpzjlx.Items.Insert(0, new ListItem("--请选择--", ""));
            drpjydwxzm.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select dwlb,dwlbm from dm_dwlb").Tables[0].DefaultView;
            drpjydwxzm.DataTextField = "dwlb";
            drpjydwxzm.DataValueField = "dwlbm";
            drpjydwxzm.DataBind();
            drpjydwxzm.Items.Insert(0, new ListItem("--请选择--", ""));
        }
        /// <summary>
        /// Loads the record with one SELECT that derives most display values through scalar
        /// subqueries correlated on xj.zydm, xj.dsbh or xj.xh, then copies row 0 into the controls.
        /// If no row matches, the controls keep their defaults and the lists stay on the
        /// placeholder.
        /// </summary>
        private void BindData()
        {
            string sql;
            DataSet ds;
            // xxdm and pydwm both come from syspara.xxdm. Each scalar subquery must return at most
            // one row, or SQL Server raises an error and the page fails. With jwzydm "081203", xwm
            // is "308", hsxwxkmlm "08", yjxkm "0812" and ejxkdm "081203".
            sql = "select xxdm=(select xxdm from syspara),pydwm=(select xxdm from syspara),'3'+(select left(jwzydm,2) from py_zy where zydm=xj.zydm) as xwm,";
            sql += "hsxwxkmlm=(select left(jwzydm,2) from py_zy where zydm=xj.zydm),yjxkm=(select left(jwzydm,4) from py_zy where zydm=xj.zydm),ejxkdm=(select jwzydm from py_zy where zydm=xj.zydm),";
            // The check compares the last two characters of jwzydm as strings. "081203" gives "03"
            // < "20", so the result is empty; "081221" gives "21", so py_zy.mc is used.
            sql += "case when (select right(jwzydm,2) from py_zy where zydm=xj.zydm)<'20' then '' else (select mc from py_zy where zydm=xj.zydm) end zzszzymc,";
            // xb text is mapped to the xbm codes '1' and '2'. Any other value gives NULL, which
            // ToString turns into "". convert(varchar(10), …, 120) keeps only the yyyy-mm-dd part
            // of the datetime.
            sql += "xm,xmpy,case when xb='男' then '1' when xb='女' then '2' end xbm,mzm,gbm,jgm,zzmmm,convert(varchar(10),csrq,120) csrq,sfzh,";
            // rxrq is aliased as sqrq and later shown in txtsqrq. The key xh itself is shown in
            // txtsqh.
            sql += "xh,convert(varchar(10),rxrq,120) sqrq,convert(varchar(10),bysj,120) byrq,'11',pylbm lqlbm,isnull(xxfsm,'1'),";
            sql += "dsxm=(select dsxm from xk_dsxx where dsbh=xj.dsbh),dsbh,xslb,xzqh,dszcm=(select jszcm from xk_dsxx where dsbh=xj.dsbh),";
            sql += "byzh,xwzh xwzsh,convert(varchar(10),sxwrq,120) hxwrq,'否' sfyjsy,xxfsm,";
            sql += "hsszym hszydm,whcdm zhxlm,hssyxm ssbyxxdm,hssyxm ssxwxxdm,hsmlm=(select left(jwzydm,2) from xk_xwzydm where jwzydm=xj.hsszym),";
            sql += "ybyyxm bkbyxxdm,sxsxwdwm xsxwxxdm,hxsxkmlm hxmlm,hsszym hszydm,hxzydm,convert(varchar(10),hssxwrq,120) as  hsxwrq,";
            sql += "convert(varchar(10),ybyrq,120) ybyrq,convert(varchar(10),hxssj,120) hxssj,";
            // Each thesis field is a separate subquery on xj_dblwxxb keyed by xh. More than one
            // row for the same xh would make the whole SELECT fail.
            sql += "lwtm=(select lwtm from xj_dblwxxb where xh=xj.xh),lwztc=(select lwztc from xj_dblwxxb where xh=xj.xh),";
            sql += "lwlxm=(select lwlx from xj_dblwxxb where xh=xj.xh),";
            sql += "lwxtlylm=(select lwxtly from xj_dblwxxb where xh=xj.xh),lwzs=(select left(lwzs,3) from xj_dblwxxb where xh=xj.xh),";
            sql += "lwksrq=(select convert(varchar(10),lwksrq,120) from xj_dblwxxb where xh=xj.xh),";
            sql += "lwdbrq=(select convert(varchar(10),lwdbrq,120) from xj_dblwxxb where xh=xj.xh),";
            sql += "zhksnf=(select top 1 year(zhksrq) from xj_tkxxb where xh=xj.xh),'en' as wyyzm,";
            sql += "wytknf=(select top 1 year(tkwyrq) from xj_tkxxb where xh=xj.xh),gzdwym,";
            sql += "left(gzdw,15) gzdw,left(gzdwtxdz,30) gzdwtxdz,convert(int,left(isnull(gznx,0),2)) gznx,";
            sql += "xzzw=(select left(gbzwjb,10) from dm_gbzwjb where gbzwjbm=xj.gbzwm),zyjszcm,";
            sql += "fpdwlb jydwxzm,bz,zjlx from xj where xh=@xh";
            // The student key travels as the @xh parameter, not as text built into the SQL. A
            // missing "xh" query value is replaced with "" before it is passed.
            ds = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql,
                new SqlParameter("@xh", ts.IsNull(Request.QueryString["xh"], "").ToString()));
            // Only the first row is used. The xh filter is expected to match a single student.
            if (ds.Tables[0].Rows.Count > 0)
            {
                lblxxdm.Text = ds.Tables[0].Rows[0]["xxdm"].ToString() ;
                lblpydwm.Text = ds.Tables[0].Rows[0]["pydwm"].ToString();
                lblxwm.Text = ds.Tables[0].Rows[0]["xwm"].ToString();
                lblxkmlm.Text = ds.Tables[0].Rows[0]["hsxwxkmlm"].ToString();
                lblyjxkm.Text = ds.Tables[0].Rows[0]["yjxkm"].ToString();
                lblejxkm.Text = ds.Tables[0].Rows[0]["ejxkdm"].ToString();
                lblzzszzymc.Text = ds.Tables[0].Rows[0]["zzszzymc"].ToString();
                txtxm.Text = ds.Tables[0].Rows[0]["xm"].ToString();
                // Dropdowns receive code columns such as xbm and mzm, not display names, to match
                // the DataValueField values set in BindDrop.
                PageCtrl.SetDrpValue(drpxbm, ds.Tables[0].Rows[0]["xbm"].ToString());
                PageCtrl.SetDrpValue(drpmzm, ds.Tables[0].Rows[0]["mzm"].ToString());
                PageCtrl.SetDrpValue(drpgbm, ds.Tables[0].Rows[0]["gbm"].ToString());
                PageCtrl.SetDrpValue(drpzzmmm, ds.Tables[0].Rows[0]["zzmmm"].ToString());
                txtzjhm.Text = ds.Tables[0].Rows[0]["sfzh"].ToString();
                txtcsrq.Text = ds.Tables[0].Rows[0]["csrq"].ToString();
                txtxmpy.Text = ds.Tables[0].Rows[0]["xmpy"].ToString();
                PageCtrl.SetDrpValue(drpzjlx, ds.Tables[0].Rows[0]["zjlx"].ToString());
                // txtsqh shows the xh key, but cmdAdd_Click takes the key again from the query
                // string, not from this box.
                txtsqh.Text = ds.Tables[0].Rows[0]["xh"].ToString();
                txtsqrq.Text = ds.Tables[0].Rows[0]["sqrq"].ToString();
                // drpdsxm is set from dsbh, not dsxm, because dsbh is its value field. drpjszc is
                // set from the dszcm subquery on xk_dsxx.
                PageCtrl.SetDrpValue(drpdsxm, ds.Tables[0].Rows[0]["dsbh"].ToString());
                PageCtrl.SetDrpValue(drpjszc, ds.Tables[0].Rows[0]["dszcm"].ToString());
                txtxwzsh.Text = ds.Tables[0].Rows[0]["xwzsh"].ToString();
                txthxwrq.Text = ds.Tables[0].Rows[0]["hxwrq"].ToString();
                PageCtrl.SetDrpValue(drpsfyjsy, ds.Tables[0].Rows[0]["sfyjsy"].ToString());
                PageCtrl.SetDrpValue(drpzhxl, ds.Tables[0].Rows[0]["zhxlm"].ToString());
                PageCtrl.SetDrpValue(drpbkbyxx, ds.Tables[0].Rows[0]["bkbyxxdm"].ToString());
                PageCtrl.SetDrpValue(drpxsxwxx, ds.Tables[0].Rows[0]["xsxwxxdm"].ToString());
                PageCtrl.SetDrpValue(drphxmlm, ds.Tables[0].Rows[0]["hxmlm"].ToString());
                PageCtrl.SetDrpValue(drphxzydm, ds.Tables[0].Rows[0]["hxzydm"].ToString());
                // txthxxwrq is loaded from hxssj. It is one of the fields cmdAdd_Click writes
                // back, and an empty box is stored as NULL.
                txthxxwrq.Text = ds.Tables[0].Rows[0]["hxssj"].ToString();
                txtxwlwtm.Text = ds.Tables[0].Rows[0]["lwtm"].ToString();
                txtlwztc.Text = ds.Tables[0].Rows[0]["lwztc"].ToString();
                PageCtrl.SetDrpValue(drplwlx, ds.Tables[0].Rows[0]["lwlxm"].ToString());
                PageCtrl.SetDrpValue(drplwxtly, ds.Tables[0].Rows[0]["lwxtlylm"].ToString());
                txtbz.Text = ds.Tables[0].Rows[0]["bz"].ToString();
                // gzdw arrives already cut to 15 characters by left(gzdw,15), so the box may show
                // a shortened value.
                txtgzdw.Text = ds.Tables[0].Rows[0]["gzdw"].ToString() ;
                txtxzzw.Text = ds.Tables[0].Rows[0]["xzzw"].ToString() ;
                // zyjszcm uses the same code table (dm_zyjszw) as drpjszc, so both lists share one
                // set of codes.
                PageCtrl.SetDrpValue(drpzjyszcm, ds.Tables[0].Rows[0]["zyjszcm"].ToString());
                PageCtrl.SetDrpValue(drpjydwxzm, ds.Tables[0].Rows[0]["jydwxzm"].ToString());
            }
        }
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so the Load, Click and other handlers are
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
            this.linkExit.Click += new System.EventHandler(this.linkExit_Click);
            this.Load += new System.EventHandler(this.Page_Load);
		}

		#endregion

		/// <summary>
		/// Writes 13 xj columns for the student named by the query-string xh. The column-to-control
		/// pairs mirror BindData's aliases in reverse: whcdm from drpzhxl, ybyyxm from drpbkbyxx,
		/// sxsxwdwm from drpxsxwxx, hxsxkmlm from drphxmlm, fpdwlb from drpjydwxzm. Other visible
		/// fields, such as name, ID number and thesis data, are not saved.
		/// </summary>
		private void cmdAdd_Click(object sender, System.EventArgs e)
        {
            string sql;
            sql = "update xj set mzm=@mzm,gbm=@gbm,xmpy=@xmpy,";
            sql += "zzmmm=@zzmmm,whcdm=@whcdm,";
            sql += "ybyyxm=@ybyyxm,sxsxwdwm=@sxsxwdwm,hxsxkmlm=@hxsxkmlm,";
            sql += "hxzydm=@hxzydm,hxssj=@hxssj,";
            sql += "bz=@bz,zjlx=@zjlx,fpdwlb=@fpdwlb";
            sql += " where xh=@xh";
            // A list left on its placeholder sends "" for its column. Only hxssj turns an empty
            // box into DBNull. If no row matches @xh, nothing changes and the redirect still
            // happens.
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql,
                new SqlParameter("@mzm", drpmzm.SelectedValue),
                new SqlParameter("@gbm", drpgbm.SelectedValue),
                new SqlParameter("@xmpy", txtxmpy.Text),
                new SqlParameter("@zzmmm", drpzzmmm.SelectedValue),
                new SqlParameter("@whcdm", drpzhxl.SelectedValue),
                new SqlParameter("@ybyyxm", drpbkbyxx.SelectedValue),
                new SqlParameter("@sxsxwdwm", drpxsxwxx.SelectedValue),
                new SqlParameter("@hxsxkmlm", drphxmlm.SelectedValue),
                new SqlParameter("@hxzydm", drphxzydm.SelectedValue),
                new SqlParameter("@hxssj", txthxxwrq.Text == "" ? (object)DBNull.Value : txthxxwrq.Text),
                new SqlParameter("@bz", txtbz.Text),
                new SqlParameter("@zjlx", drpzjlx.SelectedValue),
                new SqlParameter("@fpdwlb", this.drpjydwxzm.SelectedValue),
                new SqlParameter("@xh", ts.IsNull(Request.QueryString["xh"], "").ToString()));
            // The redirect is reached only if ExecuteNonQuery returns without throwing.
            Response.Redirect("xwsbinfolist.aspx");
        }

        /// <summary>
        /// Returns to the list page without saving.
        /// </summary>
        private void linkExit_Click(object sender, System.EventArgs e)
        {
            // Redirect ends the current response, so no edits on this postback are written.
            Response.Redirect("xwsbinfolist.aspx");
        }
	}
}
