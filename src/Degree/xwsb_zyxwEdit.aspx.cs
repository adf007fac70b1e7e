/*
 * Loads one row of the xj table, picked by the xh query-string value, into an edit form and writes
 * part of it back. On the first request Page_Load fills the lookup drop-downs from their code
 * tables, then BindData reads the row with a single SELECT of columns and subqueries and copies
 * the values into labels, text boxes, date editors and drop-down selections. On postback,
 * cmdAdd_Click builds an UPDATE from a subset of those controls for the same xh, passing every
 * value through SqlText, and returns to xwsbinfolist.aspx. linkExit_Click returns to that list
 * without writing anything.
 */
namespace Gmis.Degree{
	public class xwsb_zyxwEdit:Belbedor.Common.PageBase{
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Attaches the handlers before base.OnInit runs, so Page_Load and both click handlers are
		/// already subscribed when the page later raises Load and the postback click events.
		/// </summary>
		override protected void OnInit(System.EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		private void InitializeComponent(){
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.linkExit.Click += new System.EventHandler(this.linkExit_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		#region 页面上的控件
		/// <summary>
		/// ASP.NET assigns each protected field the control in the markup whose ID matches the
		/// field name; a field with no matching control stays null.
		/// </summary>
		protected System.Web.UI.WebControls.LinkButton linkExit;
		protected System.Web.UI.WebControls.Label lblxxdm;
		protected System.Web.UI.WebControls.TextBox txtxm;
	    protected System.Web.UI.WebControls.DropDownList drpxbm;
		protected System.Web.UI.WebControls.DropDownList drpmzm;
		protected System.Web.UI.WebControls.DropDownList drpgbm;
		protected System.Web.UI.WebControls.DropDownList drpzzmmm;
		protected System.Web.UI.WebControls.TextBox txtzjhm;
		protected System.Web.UI.WebControls.TextBox txtxh;

		protected System.Web.UI.WebControls.DropDownList drpxslb;
		protected System.Web.UI.WebControls.DropDownList drplqlb;
		protected System.Web.UI.WebControls.DropDownList drpxxfs;
		protected System.Web.UI.WebControls.DropDownList drpdsxm;
		protected System.Web.UI.WebControls.TextBox txtbyzh;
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
		protected System.Web.UI.WebControls.DropDownList drpjydwxzm;
		protected System.Web.UI.WebControls.TextBox txtbz;

		/// <summary>
		/// These date editors are filled through Text with strings that BindData has already cut to
		/// yyyy-mm-dd in SQL, and txthxxwrq.Text is written back unchanged by cmdAdd_Click.
		/// </summary>
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtrxrq;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtcsrq;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtxwrq;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txthxxwrq;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtlwksrq;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtlwdbrq;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		/// <summary>
		/// Both labels are only shown: BindData fills them from subqueries on xk_sbxwzy, and
		/// cmdAdd_Click does not write them.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblzyxwlbm;
		protected System.Web.UI.WebControls.Label lbllydm;
		protected System.Web.UI.WebControls.DropDownList drpjszc;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtbyrq;

		protected System.Web.UI.WebControls.TextBox txtxmpy;
		protected System.Web.UI.WebControls.DropDownList drpzjlx;
		protected System.Web.UI.WebControls.DropDownList drphkszssm;
		protected System.Web.UI.WebControls.DropDownList drpqx;
		protected System.Web.UI.WebControls.DropDownList drpjydwss;
		protected System.Web.UI.WebControls.DropDownList drpgzxz;
		protected System.Web.UI.WebControls.ValidationSummary valSum;

		#endregion
		private void Page_Load(object sender, System.EventArgs e){
			// Binding only on the first request matters: Load runs before the click handlers, so
			// rebinding on a postback would reset every selection before cmdAdd_Click reads
			// SelectedValue.
			if (!this.Page.IsPostBack){
				// BindDrop must run first so the lists already hold their items when BindData
				// picks a value in each one.
				this.BindDrop();
				this.BindData();
			}
		}
		///绑定下拉框控件
		private void BindDrop(){
			//学士类别
			this.drpxslb.DataSource= GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,"select * from dm_xslb").Tables[0].DefaultView;
			// Each block here follows the same steps: run a SELECT, bind the first table's
			// DefaultView, use one column as the shown text and the code column as the value, then
			// call DataBind. This first list gets no placeholder, so its first database row is
			// selected by default.
			this.drpxslb.DataTextField = "xslb";
			this.drpxslb.DataValueField = "xslbm";
			this.drpxslb.DataBind(); 
			//导师姓名
			this.drpdsxm.DataSource= GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,"select dsxm,dsbh from xk_dsxx").Tables[0].DefaultView;
			this.drpdsxm.DataTextField = "dsxm";
			this.drpdsxm.DataValueField = "dsbh";
			this.drpdsxm.DataBind();
			// The insert has to come after DataBind, because DataBind replaces the Items
			// collection. The placeholder's value is an empty string, and that empty string is
			// what cmdAdd_Click writes if the user leaves it selected.
			this.drpdsxm.Items.Insert(0, new System.Web.UI.WebControls.ListItem("--请选择--","")); 
			//专业技术职务
			this.drpjszc.DataSource= GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,"select zyjszw,zyjszwm from dm_zyjszw").Tables[0].DefaultView;
			this.drpjszc.DataTextField = "zyjszw";
			this.drpjszc.DataValueField = "zyjszwm";
			this.drpjszc.DataBind(); 
			this.drpjszc.Items.Insert(0, new System.Web.UI.WebControls.ListItem("--请选择--","")); 
			//"单位所有制类别"
			this.drpjydwxzm.DataSource= GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,"select dwlb,dwlbm from dm_dwlb").Tables[0].DefaultView;
			this.drpjydwxzm.DataTextField = "dwlb";
			this.drpjydwxzm.DataValueField = "dwlbm";
			this.drpjydwxzm.DataBind(); 
			this.drpjydwxzm.Items.Insert(0, new System.Web.UI.WebControls.ListItem("--请选择--","")); 
			//获学士学位专业
			this.drphxzydm.DataSource= GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,"select zymc,zydm from dm_xsxwzy").Tables[0].DefaultView;
			this.drphxzydm.DataTextField = "zymc";
			this.drphxzydm.DataValueField = "zydm";
			this.drphxzydm.DataBind(); 
			this.drphxzydm.Items.Insert(0, new System.Web.UI.WebControls.ListItem("--请选择--","")); 
			//国别
            this.drpgbm.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), System.Data.CommandType.Text, "select gb,gbm from dm_gb").Tables[0].DefaultView;
			this.drpgbm.DataTextField = "gb";
			this.drpgbm.DataValueField = "gbm";
			this.drpgbm.DataBind(); 
			this.drpgbm.Items.Insert(0, new System.Web.UI.WebControls.ListItem("--请选择--","")); 
			//民族
            this.drpmzm.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), System.Data.CommandType.Text, "select mz,mzm from dm_mz").Tables[0].DefaultView;
			this.drpmzm.DataTextField = "mz";
			this.drpmzm.DataValueField = "mzm";
			this.drpmzm.DataBind(); 
			this.drpmzm.Items.Insert(0, new System.Web.UI.WebControls.ListItem("--请选择--","")); 
			//政治面貌码
            this.drpzzmmm.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), System.Data.CommandType.Text, "select zzmm,zzmmm from dm_zzmm").Tables[0].DefaultView;
			this.drpzzmmm.DataTextField = "zzmm";
			this.drpzzmmm.DataValueField = "zzmmm";
			this.drpzzmmm.DataBind(); 
			this.drpzzmmm.Items.Insert(0, new System.Web.UI.WebControls.ListItem("--请选择--","")); 
			//录取类别
            this.drplqlb.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), System.Data.CommandType.Text, "select lqlb,lqlbm from dm_lqlb").Tables[0].DefaultView;
			this.drplqlb.DataTextField = "lqlb";
			this.drplqlb.DataValueField = "lqlbm";
			this.drplqlb.DataBind(); 
			this.drplqlb.Items.Insert(0, new System.Web.UI.WebControls.ListItem("--请选择--","")); 
			
			//学习方式
            this.drpxxfs.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), System.Data.CommandType.Text, "select xxfs,xxfsm from dm_xxfs").Tables[0].DefaultView;
			this.drpxxfs.DataTextField = "xxfs";
			this.drpxxfs.DataValueField = "xxfsm";
			this.drpxxfs.DataBind(); 
			this.drpxxfs.Items.Insert(0, new System.Web.UI.WebControls.ListItem("--请选择--","")); 
			//最后学历
            this.drpzhxl.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), System.Data.CommandType.Text, "select whcd,whcdm from dm_whcd").Tables[0].DefaultView;
			this.drpzhxl.DataTextField = "whcd";
			this.drpzhxl.DataValueField = "whcdm";
			this.drpzhxl.DataBind(); 
			this.drpzhxl.Items.Insert(0, new System.Web.UI.WebControls.ListItem("--请选择--",""));  
			//获学士学位学科门类
			this.drphxmlm.DataSource= GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,"select mlmc,mldm from xk_ml").Tables[0].DefaultView;
			this.drphxmlm.DataTextField = "mlmc";
			this.drphxmlm.DataValueField = "mldm";
			this.drphxmlm.DataBind(); 
			this.drphxmlm.Items.Insert(0, new System.Web.UI.WebControls.ListItem("--请选择--","")); 
			//授予学位学校
			this.drpxsxwxx.DataSource= GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,"select yxdm+' '+yxmc as yxmc,yxdm from dm_gdyxdw order by yxmc").Tables[0].DefaultView;
			// The shown text joins code and name with a space (code 10001 with name X gives "10001
			// X"), while the value stays the bare yxdm, so the stored code still matches.
			this.drpxsxwxx.DataTextField = "yxmc";
			this.drpxsxwxx.DataValueField = "yxdm";
			this.drpxsxwxx.DataBind(); 
			this.drpxsxwxx.Items.Insert(0, new System.Web.UI.WebControls.ListItem("--请选择--","")); 
			//论文选题来源
			this.drplwxtly.DataSource= GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,"select lwxtlym dm,lwxtly mc from dm_lwxtly order by lwxtlym").Tables[0].DefaultView;
			// The SELECT renames the columns to dm and mc, and these field names must use those
			// aliases rather than the table's column names.
			this.drplwxtly.DataTextField = "mc";
			this.drplwxtly.DataValueField = "dm";
			this.drplwxtly.DataBind(); 
			this.drplwxtly.Items.Insert(0, new System.Web.UI.WebControls.ListItem("--请选择--","")); 
			//学位论文类型码
			this.drplwlx.DataSource= GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,"select lwlx,lwlxm from dm_lwlx").Tables[0].DefaultView;
			this.drplwlx.DataTextField = "lwlx";
			this.drplwlx.DataValueField = "lwlxm";
			this.drplwlx.DataBind(); 
			this.drplwlx.Items.Insert(0, new System.Web.UI.WebControls.ListItem("--请选择--","")); 
			//本科毕业院校
			this.drpbkbyxx.DataSource= GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,"select yxdm+' '+yxmc yxmc,yxdm from dm_gdyxdw order by yxmc").Tables[0].DefaultView;
			this.drpbkbyxx.DataTextField = "yxmc";
			this.drpbkbyxx.DataValueField = "yxdm";
			this.drpbkbyxx.DataBind();
			this.drpbkbyxx.Items.Insert(0, new System.Web.UI.WebControls.ListItem("--请选择--","")); 
			//授予学位学校
			this.drpxsxwxx.DataSource= GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,"select yxdm+' '+yxmc as yxmc,yxdm from dm_gdyxdw order by yxmc");
			this.drpxsxwxx.DataTextField = "yxmc";
			this.drpxsxwxx.DataValueField = "yxdm";
			this.drpxsxwxx.DataBind();
			this.drpxsxwxx.Items.Insert(0, new System.Web.UI.WebControls.ListItem("--请选择--","")); 
			//获学士学位学科门类
			this.drphxmlm.DataSource= GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,"select mlmc,mldm from xk_ml").Tables[0].DefaultView;
			this.drphxmlm.DataTextField = "mlmc";
			this.drphxmlm.DataValueField = "mldm";
			this.drphxmlm.DataBind(); 
			this.drphxmlm.Items.Insert(0, new System.Web.UI.WebControls.ListItem("--请选择--","")); 
			
			//户口所在省市
			this.drphkszssm.DataSource= GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,"select left(xzqh,2) xzqh,dqmc from dm_xzqh where right(xzqh,4)='0000'").Tables[0].DefaultView;
			// Only rows whose xzqh ends in "0000" are kept, and the value is the first two
			// characters (for example "320000" becomes "32"). The stored hkszssm code is therefore
			// compared against two-character values.
			this.drphkszssm.DataTextField = "dqmc";
			this.drphkszssm.DataValueField = "xzqh";
			this.drphkszssm.DataBind(); 
			this.drphkszssm.Items.Insert(0, new System.Web.UI.WebControls.ListItem("--请选择--","")); 
			//证件类型
			this.drpzjlx.DataSource= GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,"select zjlxm,zjlx from dm_zjlxm").Tables[0].DefaultView;
			this.drpzjlx.DataTextField = "zjlx";
			this.drpzjlx.DataValueField = "zjlxm";
			this.drpzjlx.DataBind(); 
			this.drpzjlx.Items.Insert(0, new System.Web.UI.WebControls.ListItem("--请选择--","")); 
			//毕业去向
			this.drpqx.DataSource= GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,"select gxbyqxm,gxbyqx from dm_gxbyqx").Tables[0].DefaultView;
			this.drpqx.DataTextField = "gxbyqx";
			this.drpqx.DataValueField = "gxbyqxm";
			this.drpqx.DataBind(); 
			this.drpqx.Items.Insert(0, new System.Web.UI.WebControls.ListItem("--请选择--","")); 
			//单位所在省市
			this.drpjydwss.DataSource= GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,"select left(xzqh,2) xzqh,dqmc from dm_xzqh where right(xzqh,4)='0000'").Tables[0].DefaultView;
			this.drpjydwss.DataTextField = "dqmc";
			this.drpjydwss.DataValueField = "xzqh";
			this.drpjydwss.DataBind(); 
			this.drpjydwss.Items.Insert(0, new System.Web.UI.WebControls.ListItem("--请选择--","")); 
			
			//工作性质名
			this.drpgzxz.DataSource= GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,"select gzxzm,gzxz from dm_gzxz").Tables[0].DefaultView;
			this.drpgzxz.DataTextField = "gzxz";
			this.drpgzxz.DataValueField = "gzxzm";
			this.drpgzxz.DataBind(); 
			this.drpgzxz.Items.Insert(0, new System.Web.UI.WebControls.ListItem("--请选择--","")); 
			
			
			
		}
		/// <summary>
		/// Returns "" for null, otherwise the value's string with every single quote doubled, so
		/// "O'Brien" becomes "O''Brien" and stays inside the single-quoted SQL literal it is
		/// concatenated into.
		/// </summary>
		private static string SqlText(object value){
			return value == null ? "" : value.ToString().Replace("'","''");
		}
		private void BindData(){
			
			// Each name=(select …) term is a scalar subquery that is evaluated per xj row, so each
			// one must match at most one row. With two or more matching rows SQL Server raises an
			// error, and the whole SELECT fails.
			string qry = "select xxdm=(select xxdm from syspara),zyxwlbm=(select lbdm from xk_sbxwzy where xwzydm=xj.zydm),lydm=(select  jwzydm from xk_sbxwzy where xwzydm=xj.zydm),";
			qry+="case when (select right(jwzydm,2) from py_zy where zydm=xj.zydm)<'20' then '' else (select mc from py_zy where zydm=xj.zydm) end zzszzymc,";
			// The CASE turns the two xb values into '1' and '2', and any other value gives NULL.
			// convert style 120 gives "yyyy-mm-dd hh:mi:ss", and varchar(10) keeps only the
			// yyyy-mm-dd part the date editors show.
			qry+="xm,xmpy,case when xb='男' then '1' when xb='女' then '2' end xbm,mzm,gbm,jgm,zzmmm,convert(varchar(10),csrq,120) csrq,sfzh,";
			qry+="xh,convert(varchar(10),rxrq,120) rxrq,convert(varchar(10),bysj,120) byrq,'11',pylbm lqlbm,isnull(xxfsm,'1'),";
			qry+="dsxm=(select dsxm from xk_dsxx where dsbh=xj.dsbh),dsbh,xslb,xzqh,dszcm=(select jszcm from xk_dsxx where dsbh=xj.dsbh),";
			qry+="byzh,xwzh xwzsh,convert(varchar(10),sxwrq,120) hxwrq,'否' sfyjsy,xxfsm,";
			qry+="whcdm zhxlm,ybyyxm bkbyxxdm,sxsxwdwm xsxwxxdm,hxsxkmlm hxmlm,hxzydm,convert(varchar(10),hxssj,120) hxssj,";
			// The thesis title is cut to its first 30 characters in SQL, so txtxwlwtm never shows
			// more than that even when the stored title is longer.
			qry+="lwtm=(select left(lwtm,30) from xj_dblwxxb where xh=xj.xh),lwztc=(select lwztc from xj_dblwxxb where xh=xj.xh),";
			qry+="lwlxm=(select lwlx from xj_dblwxxb where xh=xj.xh),";
			qry+="lwxtlylm=(select lwxtly from xj_dblwxxb where xh=xj.xh),lwzs=(select left(lwzs,3) from xj_dblwxxb where xh=xj.xh),";
			qry+="lwksrq=(select convert(varchar(10),lwksrq,120) from xj_dblwxxb where xh=xj.xh),";
			qry+="lwdbrq=(select convert(varchar(10),lwdbrq,120) from xj_dblwxxb where xh=xj.xh),";
			qry+="left(gzdw,15) gzdw,left(gzdwtxdz,30) gzdwtxdz,left(gzdwym,6) gzdwym,";
			qry+="xzzw=(select left(gbzwjb,10) from dm_gbzwjb where gbzwjbm=xj.gbzwm),zyjszcm,convert(int,left(isnull(gznx,0),2)) gznx,";
			// The xh from the query string is escaped by SqlText and quoted, and the same
			// expression is used in cmdAdd_Click's WHERE clause, so both read and write target the
			// same row.
			qry+="fpdwlb jydwxzm,bz,zjlx,hkszssm,qxm,jydwss,gzxzm from xj where xh='"+SqlText(Belbedor.Common.PageBase.ts.IsNull(Request.QueryString["xh"],""))+"'";
			System.Data.DataSet ds = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,qry);
			
			LogicLayer.xjDetails myDetails = (new LogicLayer.Student2()).GetDetails(Belbedor.Common.PageBase.ts.IsNull(Request.QueryString["xh"],"").ToString());

			// When no row matches, nothing below runs and the controls keep what BindDrop gave
			// them. Only the first row is read.
			if(ds.Tables[0].Rows.Count>0){
				// xxdm comes from syspara, not from the student row, so it shows the same value
				// for every xh.
				this.lblxxdm.Text = ds.Tables[0].Rows[0]["xxdm"].ToString();
				this.lblzyxwlbm.Text = ds.Tables[0].Rows[0]["zyxwlbm"].ToString();
				this.lbllydm.Text = ds.Tables[0].Rows[0]["lydm"].ToString();
				this.txtxm.Text = ds.Tables[0].Rows[0]["xm"].ToString();
				// The strings passed to PageCtrl.SetDrpValue are codes of the same kind as the
				// DataValueField columns bound in BindDrop (mzm against dm_mz.mzm, for example),
				// not display text.
				PageCtrl.SetDrpValue(this.drpxbm, ds.Tables[0].Rows[0]["xbm"].ToString());
				PageCtrl.SetDrpValue(this.drpmzm, ds.Tables[0].Rows[0]["mzm"].ToString());
				PageCtrl.SetDrpValue(this.drpgbm, ds.Tables[0].Rows[0]["gbm"].ToString());
				PageCtrl.SetDrpValue(this.drphkszssm, ds.Tables[0].Rows[0]["hkszssm"].ToString());
				PageCtrl.SetDrpValue(this.drpzzmmm, ds.Tables[0].Rows[0]["zzmmm"].ToString());
				this.txtzjhm.Text = ds.Tables[0].Rows[0]["sfzh"].ToString();
				// The date editors get yyyy-mm-dd strings here; a NULL date column becomes ""
				// through ToString.
				this.txtcsrq.Text = ds.Tables[0].Rows[0]["csrq"].ToString();
				this.txtxmpy.Text = ds.Tables[0].Rows[0]["xmpy"].ToString();
				PageCtrl.SetDrpValue(this.drpzjlx, ds.Tables[0].Rows[0]["zjlx"].ToString());
				PageCtrl.SetDrpValue(this.drpqx, ds.Tables[0].Rows[0]["qxm"].ToString());
				PageCtrl.SetDrpValue(this.drpjydwss, ds.Tables[0].Rows[0]["jydwss"].ToString());
				PageCtrl.SetDrpValue(this.drpgzxz, ds.Tables[0].Rows[0]["gzxzm"].ToString());
				this.txtxh.Text = ds.Tables[0].Rows[0]["xh"].ToString();
				this.txtrxrq.Text = ds.Tables[0].Rows[0]["rxrq"].ToString();
				PageCtrl.SetDrpValue(this.drpxslb, ds.Tables[0].Rows[0]["xslb"].ToString());
				PageCtrl.SetDrpValue(this.drplqlb, ds.Tables[0].Rows[0]["lqlbm"].ToString());
				PageCtrl.SetDrpValue(this.drpxxfs, ds.Tables[0].Rows[0]["xxfsm"].ToString());
				// The tutor list is matched on dsbh, its value field, rather than on the name the
				// list displays.
				PageCtrl.SetDrpValue(this.drpdsxm, ds.Tables[0].Rows[0]["dsbh"].ToString());
				// dszcm is the tutor's jszcm, looked up in xk_dsxx by the student's dsbh inside
				// the query.
				PageCtrl.SetDrpValue(this.drpjszc, ds.Tables[0].Rows[0]["dszcm"].ToString());
				this.txtbyzh.Text = ds.Tables[0].Rows[0]["byzh"].ToString();
				this.txtxwzsh.Text = ds.Tables[0].Rows[0]["xwzsh"].ToString();
				this.txtxwrq.Text = ds.Tables[0].Rows[0]["hxwrq"].ToString();
				// The query returns the literal '否' for sfyjsy, so this selection does not depend
				// on the stored record.
				PageCtrl.SetDrpValue(this.drpsfyjsy, ds.Tables[0].Rows[0]["sfyjsy"].ToString());
				this.txtbyrq.Text = ds.Tables[0].Rows[0]["byrq"].ToString();
				PageCtrl.SetDrpValue(this.drpzhxl, ds.Tables[0].Rows[0]["zhxlm"].ToString());
				PageCtrl.SetDrpValue(this.drpbkbyxx, ds.Tables[0].Rows[0]["bkbyxxdm"].ToString());
				PageCtrl.SetDrpValue(this.drpxsxwxx, ds.Tables[0].Rows[0]["xsxwxxdm"].ToString());
				PageCtrl.SetDrpValue(this.drphxmlm, ds.Tables[0].Rows[0]["hxmlm"].ToString());
				PageCtrl.SetDrpValue(this.drphxzydm, ds.Tables[0].Rows[0]["hxzydm"].ToString());
				this.txthxxwrq.Text = ds.Tables[0].Rows[0]["hxssj"].ToString();
				this.txtxwlwtm.Text = ds.Tables[0].Rows[0]["lwtm"].ToString();
				this.txtlwztc.Text = ds.Tables[0].Rows[0]["lwztc"].ToString();
				PageCtrl.SetDrpValue(this.drplwlx, ds.Tables[0].Rows[0]["lwlxm"].ToString());
				PageCtrl.SetDrpValue(this.drplwxtly, ds.Tables[0].Rows[0]["lwxtlylm"].ToString());
				PageCtrl.SetDrpValue(this.drpjydwxzm, ds.Tables[0].Rows[0]["jydwxzm"].ToString());
				this.txtbz.Text = ds.Tables[0].Rows[0]["bz"].ToString();
			}
		}

		/// <summary>
		/// Runs on postback after Page_Load has skipped rebinding, so every SelectedValue and Text
		/// here holds what the user submitted.
		/// </summary>
		private void cmdAdd_Click(object sender, System.EventArgs e){
			string qry;
			// Only the columns in this SET list are updated, and every other xj column keeps its
			// value. For example, txtxm is shown but never written. Each value is escaped by
			// SqlText and wrapped in quotes, and a list left on its placeholder writes ''.
			qry = "update xj set mzm='"+SqlText(this.drpmzm.SelectedValue)
				+"',gbm='"+SqlText(this.drpgbm.SelectedValue)
				+"',xmpy='"+SqlText(this.txtxmpy.Text)
				+"',"

				+"hkszssm='"+SqlText(this.drphkszssm.SelectedValue)
				+"',zzmmm='"+SqlText(this.drpzzmmm.SelectedValue)
				+"',whcdm='"+SqlText(this.drpzhxl.SelectedValue)
				+"',"

				+"ybyyxm='"+SqlText(this.drpbkbyxx.SelectedValue)
				+"',sxsxwdwm='"+SqlText(this.drpxsxwxx.SelectedValue)
				+"',hxsxkmlm='"+SqlText(this.drphxmlm.SelectedValue)
				+"',"

				+"hxzydm='"+SqlText(this.drphxzydm.SelectedValue)
				+"',hxssj='"+SqlText(this.txthxxwrq.Text)
				+"',fpdwlb='"+SqlText(this.drpjydwxzm.SelectedValue)
				+"',"

				+"bz='"+SqlText(this.txtbz.Text)
				+"',zjlx='"+SqlText(this.drpzjlx.SelectedValue)
				+"',qxm='"+SqlText(this.drpqx.SelectedValue)
				+"',jydwss='"+SqlText(this.drpjydwss.SelectedValue)
				+"',gzxzm='"+SqlText(this.drpgzxz.SelectedValue)
				+"' where xh='"+SqlText(Belbedor.Common.PageBase.ts.IsNull(Request.QueryString["xh"],""))+"'";
            // If no xj row has this xh, the UPDATE affects zero rows without raising an error, and
            // the redirect below still happens.
            GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(), System.Data.CommandType.Text, qry);
			// Goes back to the list page after saving; no confirmation is shown on this page.
			Response.Redirect("xwsbinfolist.aspx");
		}
		private void linkExit_Click(object sender, System.EventArgs e){
			// Leaves without executing any SQL, so unsaved changes on the form are dropped.
			Response.Redirect("xwsbinfolist.aspx");
		}



	}
}
