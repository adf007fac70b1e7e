/*
 * Loads one student's record, chosen by the xh query-string value, into an edit form and writes
 * part of it back to the xj table. On the first request, Page_Load fills the code-table drop-downs
 * through BindDrop. BindData then runs one SQL query that sets the selections and fills labels
 * with degree and discipline codes it derives. On postback, cmdAdd_Click builds an UPDATE from the
 * current selections and redirects to xwsbinfolist.aspx; linkExit_Click redirects there without
 * saving. Every text value placed in the SQL passes through SqlText.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using GmisData;
using LogicLayer;
using Nsoft.Common;

namespace Gmis.Degree
{
	/// <summary>
	/// The protected fields are bound by name to server controls declared in the page markup, so
	/// renaming one needs the same change there.
	/// </summary>
	public class xwsb_gdxxjsEdit :PageBase
	{
		protected System.Web.UI.WebControls.LinkButton linkExit;
		/// <summary>
		/// These labels and lblgxzzxwlbm show codes that BindData derives in its query;
		/// cmdAdd_Click never writes them back.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblxxdm;
		protected System.Web.UI.WebControls.Label lblxwm;
		protected System.Web.UI.WebControls.Label lblxkmlm;
		protected System.Web.UI.WebControls.Label lblyjxkm;
		protected System.Web.UI.WebControls.Label lblejxkm;
		protected System.Web.UI.WebControls.Label lblzzszzymc;
		/// <summary>
		/// Of the editable inputs, cmdAdd_Click saves only drpmzm, drpgbm, drpjgm, drpzzmmm,
		/// drpzhxl, drpbkbyxx, drpxsxwxx, drphxmlm, drphxzydm, txthxxwrq, drpjydwxzm and txtbz.
		/// Changes to the others, such as txtxm or the thesis fields, are shown but not stored.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtxm;
		protected System.Web.UI.WebControls.DropDownList drpxbm;
		protected System.Web.UI.WebControls.DropDownList drpmzm;
		protected System.Web.UI.WebControls.DropDownList drpgbm;
		protected System.Web.UI.WebControls.DropDownList drpjgm;
		protected System.Web.UI.WebControls.DropDownList drpzzmmm;
		protected System.Web.UI.WebControls.TextBox txtzjhm;
		protected System.Web.UI.WebControls.TextBox txtxh;
		protected System.Web.UI.WebControls.DropDownList drpxslb;
		protected System.Web.UI.WebControls.DropDownList drplqlb;
		protected System.Web.UI.WebControls.DropDownList drpxxfs;
		protected System.Web.UI.WebControls.DropDownList drpdsxm;
		protected System.Web.UI.WebControls.DropDownList drpjszc;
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
		protected System.Web.UI.WebControls.TextBox txtlwzs;
		protected System.Web.UI.WebControls.DropDownList drpjydwxzm;
		protected System.Web.UI.WebControls.TextBox txtbz;
		/// <summary>
		/// These date edits receive yyyy-mm-dd strings, because BindData converts its dates with
		/// style 120 cut to ten characters.
		/// </summary>
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtrxrq;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtcsrq;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtxwrq;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txthxxwrq;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtlwksrq;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtlwdbrq;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.Label lblgxzzxwlbm;
		protected System.Web.UI.WebControls.ValidationSummary valSum;
	
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches the Load and Click handlers before base.OnInit, so they are
		/// wired before the page raises those events.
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
		/// Binding only when IsPostBack is false lets view state carry the user's selections into
		/// cmdAdd_Click; rebinding on a postback would reset every list before the click handler
		/// reads it. BindDrop must run before BindData, because BindData selects values that exist
		/// only once the lists are filled.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{
				this.BindDrop();
				this.BindData();
			}
	
		}

		/// <summary>
		/// Doubles each apostrophe so the value can sit inside a single-quoted SQL literal; for
		/// example a'b becomes a''b. A null value becomes an empty string, which yields the literal
		/// ''.
		/// </summary>
		private static string SqlText(string value)
		{
			return value==null ? "" : value.Replace("'","''");
		}
		
		/// <summary>
		/// Fills each drop-down from its code table, showing the name column and storing the code
		/// column as the item value. Each query is a separate database call on the connection from
		/// DbConfig.GetSetting().
		/// </summary>
		private void BindDrop()
		{
			//绑定籍贯
			this.drpjgm.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
				"select dm,dmmc from dm_jg").Tables[0].DefaultView;
			this.drpjgm.DataTextField="dmmc";
			this.drpjgm.DataValueField="dm";
			this.drpjgm.DataBind();
			// The placeholder goes in after DataBind, because DataBind replaces the list's items
			// and would drop an item added before it. Its value "" is what cmdAdd_Click stores
			// when the user makes no choice.
			this.drpjgm.Items.Insert(0,new ListItem("--请选择--",""));

			//绑定学生类别
			this.drpxslb.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
				"select * from dm_xslb").Tables[0].DefaultView;
			// This list gets no placeholder, so it starts on its first category unless BindData
			// selects another.
			this.drpxslb.DataTextField="xslb";
			this.drpxslb.DataValueField="xslbm";
			this.drpxslb.DataBind();

			//绑定导师
			this.drpdsxm.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
				"select dsxm,dsbh from xk_dsxx").Tables[0].DefaultView;
			// Every row of xk_dsxx is listed. The value is dsbh, which BindData matches against
			// the student's dsbh, so two supervisors with the same name stay distinct.
			this.drpdsxm.DataTextField="dsxm";
			this.drpdsxm.DataValueField="dsbh";
			this.drpdsxm.DataBind();
			this.drpdsxm.Items.Insert(0,new ListItem("--请选择--",""));

			//绑定技术职称
			this.drpjszc.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
				"select zyjszw,zyjszwm from dm_zyjszw").Tables[0].DefaultView;
			this.drpjszc.DataTextField="zyjszw";
			this.drpjszc.DataValueField="zyjszwm";
			this.drpjszc.DataBind();
			this.drpjszc.Items.Insert(0,new ListItem("--请选择--",""));

			//绑定接收单位性质
			this.drpjydwxzm.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
				"select dwlb,dwlbm from dm_dwlb").Tables[0].DefaultView;
			this.drpjydwxzm.DataTextField="dwlb";
			this.drpjydwxzm.DataValueField="dwlbm";
			this.drpjydwxzm.DataBind();
			this.drpjydwxzm.Items.Insert(0,new ListItem("--请选择--",""));

			//绑定获学专业
			this.drphxzydm.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
				"select zymc,zydm from dm_xsxwzy").Tables[0].DefaultView;
			this.drphxzydm.DataTextField="zymc";
			this.drphxzydm.DataValueField="zydm";
			this.drphxzydm.DataBind();
			this.drphxzydm.Items.Insert(0,new ListItem("--请选择--",""));

			//绑定国别
			this.drpgbm.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
				"select gb,gbm from dm_gb").Tables[0].DefaultView;
			this.drpgbm.DataTextField="gb";
			this.drpgbm.DataValueField="gbm";
			this.drpgbm.DataBind();
			this.drpgbm.Items.Insert(0,new ListItem("--请选择--",""));

			//绑定民族
			this.drpmzm.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
				"select mz,mzm from dm_mz").Tables[0].DefaultView;
			this.drpmzm.DataTextField="mz";
			this.drpmzm.DataValueField="mzm";
			this.drpmzm.DataBind();
			this.drpmzm.Items.Insert(0,new ListItem("--请选择--",""));

			//绑定政治面貌
			this.drpzzmmm.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
				"select zzmm,zzmmm from dm_zzmm").Tables[0].DefaultView;
			this.drpzzmmm.DataTextField="zzmm";
			this.drpzzmmm.DataValueField="zzmmm";
			this.drpzzmmm.DataBind();
			this.drpzzmmm.Items.Insert(0,new ListItem("--请选择--",""));

			//绑定录取类别
			this.drplqlb.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
				"select lqlb,lqlbm from dm_lqlb").Tables[0].DefaultView;
			this.drplqlb.DataTextField="lqlb";
			this.drplqlb.DataValueField="lqlbm";
			this.drplqlb.DataBind();
			this.drplqlb.Items.Insert(0,new ListItem("--请选择--",""));

			//绑定学习方式
			this.drpxxfs.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
				"select xxfs,xxfsm from dm_xxfs").Tables[0].DefaultView;
			this.drpxxfs.DataTextField="xxfs";
			this.drpxxfs.DataValueField="xxfsm";
			this.drpxxfs.DataBind();
			this.drpxxfs.Items.Insert(0,new ListItem("--请选择--",""));

			//绑定最后学历
			this.drpzhxl.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
				"select whcd,whcdm from dm_whcd").Tables[0].DefaultView;
			this.drpzhxl.DataTextField="whcd";
			this.drpzhxl.DataValueField="whcdm";
			this.drpzhxl.DataBind();
			this.drpzhxl.Items.Insert(0,new ListItem("--请选择--",""));
		
			//绑定获学门类
			this.drphxmlm.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
				"select mlmc,mldm from xk_ml").Tables[0].DefaultView;
			this.drphxmlm.DataTextField="mlmc";
			this.drphxmlm.DataValueField="mldm";
			this.drphxmlm.DataBind();
			this.drphxmlm.Items.Insert(0,new ListItem("--请选择--",""));

			//绑定授学士学位学校
			this.drpxsxwxx.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
				"select yxmc,yxdm from dm_gdyxdw order by yxmc").Tables[0].DefaultView;
			// dm_gdyxdw is sorted by yxmc, so schools appear alphabetically by name; drpbkbyxx
			// uses the same query.
			this.drpxsxwxx.DataTextField="yxmc";
			this.drpxsxwxx.DataValueField="yxdm";
			this.drpxsxwxx.DataBind();
			this.drpxsxwxx.Items.Insert(0,new ListItem("--请选择--",""));

			//绑定论文选题来源
			this.drplwxtly.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
				"select lwxtlym dm,lwxtly mc from dm_lwxtly order by lwxtlym").Tables[0].DefaultView;
			// The query aliases lwxtlym as dm and lwxtly as mc, so these field names refer to the
			// aliases.
			this.drplwxtly.DataTextField="mc";
			this.drplwxtly.DataValueField="dm";
			this.drplwxtly.DataBind();
			this.drplwxtly.Items.Insert(0,new ListItem("--请选择--",""));

			//绑定论文类型
			this.drplwlx.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
				"select lwlx,lwlxm from dm_lwlx").Tables[0].DefaultView;
			this.drplwlx.DataTextField="lwlx";
			this.drplwlx.DataValueField="lwlxm";
			this.drplwlx.DataBind();
			this.drplwlx.Items.Insert(0,new ListItem("--请选择--",""));

			//绑定本科毕业学校
			this.drpbkbyxx.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
				"select yxmc,yxdm from dm_gdyxdw order by yxmc").Tables[0].DefaultView;
			this.drpbkbyxx.DataTextField="yxmc";
			this.drpbkbyxx.DataValueField="yxdm";
			this.drpbkbyxx.DataBind();
			this.drpbkbyxx.Items.Insert(0,new ListItem("--请选择--",""));

			//绑定授学士学位学校
			this.drpxsxwxx.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
				"select yxmc,yxdm from dm_gdyxdw order by yxmc");
			this.drpxsxwxx.DataTextField="yxmc";
			this.drpxsxwxx.DataValueField="yxdm";
			this.drpxsxwxx.DataBind();
			this.drpxsxwxx.Items.Insert(0,new ListItem("--请选择--",""));

			//绑定获学门类
			this.drphxmlm.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
				"select mlmc,mldm from xk_ml").Tables[0].DefaultView;
			this.drphxmlm.DataTextField="mlmc";
			this.drphxmlm.DataValueField="mldm";
			this.drphxmlm.DataBind();
			this.drphxmlm.Items.Insert(0,new ListItem("--请选择--",""));

			
		}

		/// <summary>
		/// Runs one SELECT for the xh query-string value and copies the first row into labels, text
		/// boxes and drop-down selections. If no row matches, the form keeps the lists as BindDrop
		/// left them. Each correlated subquery must return at most one row, or SQL Server raises an
		/// error and the page fails.
		/// </summary>
		private void BindData()
		{
			// gxzzxwlbm is '9201' when xslb is '60', '9101' when it is '65', and null otherwise.
			// The major's jwzydm drives the discipline codes. For jwzydm '081202', hsxwxkmlm is
			// '08', yjxkm is '0812', ejxkdm is '081202', and xwm is '3' plus '08', giving '308'.
			string strsql="select case when xslb='60' then '9201' when xslb='65' then '9101' end gxzzxwlbm,"
				+"xxdm=(select xxdm from syspara),pydwm=(select xxdm from syspara),"
				+"'3'+(select left(jwzydm,2) from py_zy where zydm=xj.zydm) as xwm,"
				+"hsxwxkmlm=(select left(jwzydm,2) from py_zy where zydm=xj.zydm),"
				+"yjxkm=(select left(jwzydm,4) from py_zy where zydm=xj.zydm),"
				+"ejxkdm=(select jwzydm from py_zy where zydm=xj.zydm),"
     			+"case when (select right(jwzydm,2) from py_zy where zydm=xj.zydm)<'20' then '' "
				+"else (select mc from py_zy where zydm=xj.zydm) end zzszzymc,"
				+"xm,case when xb='男' then '1' when xb='女' then '2' end xbm,mzm,gbm,jgm,zzmmm,"
				+"convert(varchar(10),csrq,120) csrq,sfzh,"
				+"xh,convert(varchar(10),rxrq,120) rxrq,convert(varchar(10),bysj,120) byrq,'11',"
				+"pylbm lqlbm,isnull(xxfsm,'1'),"
				+"dsxm=(select dsxm from xk_dsxx where dsbh=xj.dsbh),dsbh,xslb,xzqh,"
				+"dszcm=(select jszcm from xk_dsxx where dsbh=xj.dsbh),"
				+"byzh,xwzh xwzsh,convert(varchar(10),sxwrq,120) hxwrq,'否' sfyjsy,xxfsm,"
				+"whcdm zhxlm,ybyyxm bkbyxxdm,sxsxwdwm xsxwxxdm,hxsxkmlm hxmlm,hxzydm,convert(varchar(10),hxssj,120) hxssj,"
				+"lwtm=(select lwtm from xj_dblwxxb where xh=xj.xh),"
				+"lwztc=(select left(lwztc,30) from xj_dblwxxb where xh=xj.xh),"
				+"lwlxm=(select lwlx from xj_dblwxxb where xh=xj.xh),"
				+"lwxtlylm=(select lwxtly from xj_dblwxxb where xh=xj.xh),"
				+"lwzs=(select left(lwzs,3) from xj_dblwxxb where xh=xj.xh),"
				+"lwksrq=(select convert(varchar(10),lwksrq,120) from xj_dblwxxb where xh=xj.xh),"
				+"lwdbrq=(select convert(varchar(10),lwdbrq,120) from xj_dblwxxb where xh=xj.xh),"
				+"fpdwlb jydwxzm,bz from xj where xh='"+SqlText(ts.IsNull(Request.QueryString["xh"],"").ToString())+"'";
			// zzszzymc compares the last two characters of jwzydm as strings. For '081202', the
			// suffix '02' sorts below '20', so the name is empty; for '081221', '21' does not, so
			// the major's mc is used. The CASE on xb maps '男' to '1' and '女' to '2'.
			DataSet ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strsql);

			xjDetails myInfo = new Student2().GetDetails(ts.IsNull(Request.QueryString["xh"],"").ToString());

			// Only row 0 is read. A DBNull column turns into an empty string through ToString, so
			// missing data shows as a blank field.
			if(ds.Tables[0].Rows.Count>0)
			{
				this.lblgxzzxwlbm.Text=ds.Tables[0].Rows[0]["gxzzxwlbm"].ToString();
				this.lblxxdm.Text =ds.Tables[0].Rows[0]["xxdm"].ToString();
				this.lblxwm.Text =ds.Tables[0].Rows[0]["xwm"].ToString();
				this.lblxkmlm.Text =ds.Tables[0].Rows[0]["hsxwxkmlm"].ToString();
				this.lblyjxkm.Text =ds.Tables[0].Rows[0]["yjxkm"].ToString();
				this.lblejxkm.Text =ds.Tables[0].Rows[0]["ejxkdm"].ToString();
				this.lblzzszzymc.Text =ds.Tables[0].Rows[0]["zzszzymc"].ToString();
				this.txtxm.Text =ds.Tables[0].Rows[0]["xm"].ToString();	
				PageCtrl.SetDrpValue(this.drpxbm,ds.Tables[0].Rows[0]["xbm"].ToString());
				PageCtrl.SetDrpValue(this.drpmzm,ds.Tables[0].Rows[0]["mzm"].ToString());
				PageCtrl.SetDrpValue(this.drpgbm,ds.Tables[0].Rows[0]["gbm"].ToString());
				PageCtrl.SetDrpValue(this.drpjgm,ds.Tables[0].Rows[0]["jgm"].ToString());
				PageCtrl.SetDrpValue(this.drpzzmmm,ds.Tables[0].Rows[0]["zzmmm"].ToString());
				this.txtzjhm.Text=ds.Tables[0].Rows[0]["sfzh"].ToString();
				this.txtcsrq.Text=ds.Tables[0].Rows[0]["csrq"].ToString();
				this.txtxh.Text =ds.Tables[0].Rows[0]["xh"].ToString();
				this.txtrxrq.Text =ds.Tables[0].Rows[0]["rxrq"].ToString();
				PageCtrl.SetDrpValue(this.drpxslb,ds.Tables[0].Rows[0]["xslb"].ToString());
				PageCtrl.SetDrpValue(this.drplqlb,ds.Tables[0].Rows[0]["lqlbm"].ToString());
				PageCtrl.SetDrpValue(this.drpxxfs,ds.Tables[0].Rows[0]["xxfsm"].ToString());
				// Selects the supervisor by dsbh, the value field bound in BindDrop, rather than
				// by the name.
				PageCtrl.SetDrpValue(this.drpdsxm,ds.Tables[0].Rows[0]["dsbh"].ToString());
				PageCtrl.SetDrpValue(this.drpjszc,ds.Tables[0].Rows[0]["dszcm"].ToString());
				this.txtbyzh.Text=ds.Tables[0].Rows[0]["byzh"].ToString();
				this.txtxwzsh.Text=ds.Tables[0].Rows[0]["xwzsh"].ToString();
				this.txtxwrq.Text=ds.Tables[0].Rows[0]["hxwrq"].ToString();
				// The query returns the constant '否' for sfyjsy, so every student gets the same
				// selection here.
				PageCtrl.SetDrpValue(this.drpsfyjsy,ds.Tables[0].Rows[0]["sfyjsy"].ToString());
				PageCtrl.SetDrpValue(this.drpzhxl,ds.Tables[0].Rows[0]["zhxlm"].ToString());
				PageCtrl.SetDrpValue(this.drpbkbyxx,ds.Tables[0].Rows[0]["bkbyxxdm"].ToString());
				PageCtrl.SetDrpValue(this.drpxsxwxx,ds.Tables[0].Rows[0]["xsxwxxdm"].ToString());
				PageCtrl.SetDrpValue(this.drphxmlm,ds.Tables[0].Rows[0]["hxmlm"].ToString());
				PageCtrl.SetDrpValue(this.drphxzydm,ds.Tables[0].Rows[0]["hxzydm"].ToString());
				this.txthxxwrq.Text=ds.Tables[0].Rows[0]["hxssj"].ToString();
				this.txtxwlwtm.Text =ds.Tables[0].Rows[0]["lwtm"].ToString();
				// lwztc arrives cut to its first 30 characters by LEFT in the query.
				this.txtlwztc.Text =ds.Tables[0].Rows[0]["lwztc"].ToString();
				PageCtrl.SetDrpValue(this.drplwlx,ds.Tables[0].Rows[0]["lwlxm"].ToString());
				PageCtrl.SetDrpValue(this.drplwxtly,ds.Tables[0].Rows[0]["lwxtlylm"].ToString());
				// lwzs arrives as at most its first three characters.
				this.txtlwzs.Text =ds.Tables[0].Rows[0]["lwzs"].ToString();
				PageCtrl.SetDrpValue(this.drpjydwxzm,ds.Tables[0].Rows[0]["jydwxzm"].ToString());
				this.txtlwksrq.Text=ds.Tables[0].Rows[0]["lwksrq"].ToString();
				this.txtlwdbrq.Text=ds.Tables[0].Rows[0]["lwdbrq"].ToString();
				this.txtbz.Text =ds.Tables[0].Rows[0]["bz"].ToString();
			}
		}
	
		/// <summary>
		/// Updates twelve columns of the xj row whose xh matches the query string: mzm, gbm, jgm,
		/// zzmmm, whcdm, ybyyxm, sxsxwdwm, hxsxkmlm, hxzydm, hxssj, fpdwlb and bz. Each value is
		/// quoted after SqlText, so a list left on its placeholder stores an empty string rather
		/// than NULL.
		/// </summary>
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{	
			// Each control writes back the column BindData read it from. drpzhxl goes to whcdm,
			// drpbkbyxx to ybyyxm, drpxsxwxx to sxsxwdwm, drphxmlm to hxsxkmlm, drpjydwxzm to
			// fpdwlb, and txthxxwrq to hxssj as the date edit's text.
			string strsql=	"update xj set mzm='"+SqlText(drpmzm.SelectedValue)+"',gbm='"+SqlText(drpgbm.SelectedValue)+"',"
					+"jgm='"+SqlText(drpjgm.SelectedValue)+"',zzmmm='"+SqlText(drpzzmmm.SelectedValue)+"',whcdm='"+SqlText(drpzhxl.SelectedValue)+"',"
					+"ybyyxm='"+SqlText(drpbkbyxx.SelectedValue)+"',sxsxwdwm='"+SqlText(drpxsxwxx.SelectedValue)+"',hxsxkmlm='"+SqlText(drphxmlm.SelectedValue)+"',"
					+"hxzydm='"+SqlText(drphxzydm.SelectedValue)+"',hxssj='"+SqlText(txthxxwrq.Text)+"',fpdwlb='"+SqlText(drpjydwxzm.SelectedValue)+"',"
					+"bz='"+SqlText(txtbz.Text)+"' "
					+"where xh='"+SqlText(ts.IsNull(Request.QueryString["xh"],"").ToString())+"'";			
			// The affected row count is not checked, so the redirect follows whether or not a row
			// was updated.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strsql);

			// Response.Redirect ends the current response, so nothing after it runs.
			Response.Redirect("xwsbinfolist.aspx");
		}

		/// <summary>
		/// Leaves without saving. As a postback, it skips the binding in Page_Load.
		/// </summary>
		private void linkExit_Click(object sender, System.EventArgs e)
		{
			//返回
			Response.Redirect("xwsbinfolist.aspx");
		}

	}
}
