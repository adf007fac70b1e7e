/*
 * Shows one student's degree-application record, picked by the xh query-string value, for editing,
 * and writes part of it back to table xj. On the first request Page_Load fills every lookup
 * drop-down from its code table in BindDrop, then BindData runs one wide query against xj and
 * selects the stored codes in those lists, so BindDrop has to run first. View state carries the
 * lists and the user's choices into the postback. There cmdAdd_Click builds an UPDATE from the
 * controls and returns to xwsbinfolist.aspx, while linkExit_Click returns without saving. Each
 * text value spliced into SQL passes through SqlText.
 */
using System;
using System.Data;
using System.Text ;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using LogicLayer;

namespace Gmis.Degree
{
	/// <summary>
	/// Edit page for one xj row; the row key is read from Request.QueryString["xh"] both when
	/// loading and when saving, so the key never comes from a posted control.
	/// </summary>
	public class xwsb_xlbsEdit : PageBase
	{
		protected System.Web.UI.WebControls.LinkButton linkExit;
		/// <summary>
		/// These labels show values derived in BindData's query (school code, degree code, subject
		/// codes and the special-major name); nothing in cmdAdd_Click reads them, so they act as
		/// display only.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblxxdm;
		protected System.Web.UI.WebControls.Label lblpydwm;
		protected System.Web.UI.WebControls.Label lblxwm;
		protected System.Web.UI.WebControls.Label lblxkmlm;
		protected System.Web.UI.WebControls.Label lblyjxkm;
		protected System.Web.UI.WebControls.Label lblejxkm;
		protected System.Web.UI.WebControls.Label lblzzszzymc;
		/// <summary>
		/// Text boxes such as txtxm, txtzjhm and txtxh are filled by BindData, but cmdAdd_Click
		/// does not read them, so edits to them are not stored by this page.
		/// </summary>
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
		protected System.Web.UI.WebControls.DropDownList drpjydwxzm;
		protected System.Web.UI.WebControls.TextBox txtbz;
		/// <summary>
		/// The date editors receive yyyy-mm-dd strings from BindData, and cmdAdd_Click writes their
		/// Text back as quoted strings for the columns it saves.
		/// </summary>
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtrxrq;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtcsrq;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txthxxwrq;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtlwksrq;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtlwdbrq;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtbyrq;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txthxwrq;
		protected System.Web.UI.WebControls.DropDownList drpssbyxxdm;
		protected System.Web.UI.WebControls.DropDownList drpssxwxxdm;
		protected System.Web.UI.WebControls.DropDownList drphsmlm;
		protected System.Web.UI.WebControls.DropDownList drphszydm;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txthsxwrq;
		protected System.Web.UI.WebControls.TextBox txtxmpy;
		protected System.Web.UI.WebControls.DropDownList drpzjlx;
		protected System.Web.UI.WebControls.DropDownList drphkszssm;
		protected System.Web.UI.WebControls.DropDownList drpqx;
		protected System.Web.UI.WebControls.DropDownList drpjydwss;
		protected System.Web.UI.WebControls.DropDownList drpgzxz;
		protected System.Web.UI.WebControls.DropDownList drpgdlx;
		protected System.Web.UI.WebControls.ValidationSummary valSum;
	

		/// <summary>
		/// Binding only when IsPostBack is false matters: rebinding on a postback would rebuild the
		/// lists and overwrite the selections the user made before clicking save.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				// BindDrop must come before BindData, because BindData selects values in lists
				// that have to hold their items already.
				BindDrop();
				BindData();
			}
			
		}

		/// <summary>
		/// Fills each lookup list with the same steps: query a code table, name the display and
		/// value columns, DataBind, then insert a "--请选择--" item with value "" at index 0. The
		/// insert comes after DataBind because binding rebuilds the item list. An unchosen list
		/// therefore posts "" rather than a code.
		/// </summary>
		private void BindDrop()
		{
			//学生类别
			drpxslb.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),
				CommandType.Text,"select * from dm_xslb").Tables[0].DefaultView;
			// This list gets no placeholder item, so its first row from dm_xslb shows as chosen
			// when BindData matches no stored value.
			drpxslb.DataTextField ="xslb";
			drpxslb.DataValueField ="xslbm";
			drpxslb.DataBind();
			//导师
			drpdsxm.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),
				CommandType.Text,"select dsxm,dsbh from xk_dsxx").Tables[0].DefaultView;
			drpdsxm.DataTextField ="dsxm";
			drpdsxm.DataValueField ="dsbh";
			drpdsxm.DataBind();
			drpdsxm.Items.Insert(0,new ListItem("--请选择--",""));

			//教师职称
			drpjszc.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),
				CommandType.Text,"select zyjszw,zyjszwm from dm_zyjszw").Tables[0].DefaultView;
			drpjszc.DataTextField ="zyjszw";
			drpjszc.DataValueField ="zyjszwm";
			drpjszc.DataBind();
			drpjszc.Items.Insert(0,new ListItem("--请选择--",""));

			//接收单位性质
			drpjydwxzm.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),
				CommandType.Text,"select dwlb,dwlbm from dm_dwlb").Tables[0].DefaultView;
			drpjydwxzm.DataTextField ="dwlb";
			drpjydwxzm.DataValueField ="dwlbm";
			drpjydwxzm.DataBind();
			drpjydwxzm.Items.Insert(0,new ListItem("--请选择--",""));			
			//获学位专业
			drphxzydm.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),
				CommandType.Text,"select zymc,zydm from dm_xsxwzy").Tables[0].DefaultView;
			drphxzydm.DataTextField ="zymc";
			drphxzydm.DataValueField ="zydm";
			drphxzydm.DataBind();
			
			drphxzydm.Items.Insert(0,new ListItem("--请选择--",""));
			//国别
			drpgbm.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),
				CommandType.Text,"select gb,gbm from dm_gb").Tables[0].DefaultView;
			drpgbm.DataTextField ="gb";
			drpgbm.DataValueField ="gbm";
			drpgbm.DataBind();
			
			drpgbm.Items.Insert(0,new ListItem("--请选择--",""));
			//民族
			drpmzm.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),
				CommandType.Text,"select mz,mzm from dm_mz").Tables[0].DefaultView;
			drpmzm.DataTextField ="mz";
			drpmzm.DataValueField ="mzm";
			drpmzm.DataBind();
			drpmzm.Items.Insert(0,new ListItem("--请选择--",""));

			//政治面貌
			drpzzmmm.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),
				CommandType.Text,"select zzmm,zzmmm from dm_zzmm").Tables[0].DefaultView;
			drpzzmmm.DataTextField ="zzmm";
			drpzzmmm.DataValueField ="zzmmm";
			drpzzmmm.DataBind();
			drpzzmmm.Items.Insert(0,new ListItem("--请选择--",""));
			//录取类别
			drplqlb.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),
				CommandType.Text,"select lqlb,lqlbm from dm_lqlb").Tables[0].DefaultView;
			drplqlb.DataTextField ="lqlb";
			drplqlb.DataValueField ="lqlbm";
			drplqlb.DataBind();
			drplqlb.Items.Insert(0,new ListItem("--请选择--",""));
			//学习方式
			drpxxfs.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),
				CommandType.Text,"select xxfs,xxfsm from dm_xxfs").Tables[0].DefaultView;
			drpxxfs.DataTextField ="xxfs";
			drpxxfs.DataValueField ="xxfsm";
			drpxxfs.DataBind();
			drpxxfs.Items.Insert(0,new ListItem("--请选择--",""));			
			//获学位后学历
			drpzhxl.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),
				CommandType.Text,"select whcd,whcdm from dm_whcd").Tables[0].DefaultView;
			drpzhxl.DataTextField ="whcd";
			drpzhxl.DataValueField ="whcdm";
			drpzhxl.DataBind();
			drpzhxl.Items.Insert(0,new ListItem("--请选择--",""));
			//获学位学科门类
			drphxmlm.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),
				CommandType.Text,"select mlmc,mldm from xk_ml").Tables[0].DefaultView;
			drphxmlm.DataTextField ="mlmc";
			drphxmlm.DataValueField ="mldm";
			drphxmlm.DataBind();
			
			drphxmlm.Items.Insert(0,new ListItem("--请选择--",""));
			//授学士学位（专业）学校代码
			drpxsxwxx.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),
				CommandType.Text,"select yxdm+' '+yxmc as yxmc,yxdm from dm_gdyxdw order by yxmc").Tables[0].DefaultView;
			drpxsxwxx.DataTextField ="yxmc";
			drpxsxwxx.DataValueField ="yxdm";
			drpxsxwxx.DataBind();
			drpxsxwxx.Items.Insert(0,new ListItem("--请选择--",""));
			//论文形式及来源
			drplwxtly.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),
				CommandType.Text,"select lwxtlym dm,lwxtly mc from dm_lwxtly order by lwxtlym").Tables[0].DefaultView;
			drplwxtly.DataTextField ="mc";
			drplwxtly.DataValueField ="dm";
			drplwxtly.DataBind();
			drplwxtly.Items.Insert(0,new ListItem("--请选择--",""));	
			//论文类型
			drplwlx.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),
				CommandType.Text,"select lwlx,lwlxm from dm_lwlx").Tables[0].DefaultView;
			drplwlx.DataTextField ="lwlx";
			drplwlx.DataValueField ="lwlxm";
			drplwlx.DataBind();
			drplwlx.Items.Insert(0,new ListItem("--请选择--",""));


			//生源本科学校
			drpssbyxxdm.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),
				CommandType.Text,"select yxdm+' '+yxmc as yxmc,yxdm from dm_gdyxdw order by yxmc").Tables[0].DefaultView;
			drpssbyxxdm.DataTextField ="yxmc";
			drpssbyxxdm.DataValueField ="yxdm";
			drpssbyxxdm.DataBind();
			drpssbyxxdm.Items.Insert(0,new ListItem("--请选择--",""));

			//生源学位授予学校
			drpssxwxxdm.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),
				CommandType.Text,"select yxdm+' '+yxmc as yxmc,yxdm from dm_gdyxdw order by yxmc");
			drpssxwxxdm.DataTextField ="yxmc";
			drpssxwxxdm.DataValueField ="yxdm";
			drpssxwxxdm.DataBind();
			drpssxwxxdm.Items.Insert(0,new ListItem("--请选择--",""));
			//获学士学位学科门类
			drphsmlm.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),
				CommandType.Text,"select mlmc,mldm from xk_ml").Tables[0].DefaultView;
			drphsmlm.DataTextField ="mlmc";
			drphsmlm.DataValueField ="mldm";
			drphsmlm.DataBind();
			drphsmlm.Items.Insert(0,new ListItem("--请选择--",""));
			//获学士学位专业
			drphszydm.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),
				CommandType.Text,"select jwzydm,jwzydm+jwzymc jwzymc from xk_xwzydm order by jwzydm").Tables[0].DefaultView;
			drphszydm.DataTextField ="jwzymc";
			drphszydm.DataValueField ="jwzydm";
			drphszydm.DataBind();
			drphszydm.Items.Insert(0,new ListItem("--请选择--",""));

			//本科毕业学校
			drpbkbyxx.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),
				CommandType.Text,"select yxdm+' '+yxmc as yxmc,yxdm from dm_gdyxdw order by yxmc").Tables[0].DefaultView;
			drpbkbyxx.DataTextField ="yxmc";
			drpbkbyxx.DataValueField ="yxdm";
			drpbkbyxx.DataBind();
			drpbkbyxx.Items.Insert(0,new ListItem("--请选择--",""));	
			//授学士学位(专业)学校
			drpxsxwxx.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),
				CommandType.Text,"select yxdm+' '+yxmc as yxmc,yxdm from dm_gdyxdw order by yxmc");
			drpxsxwxx.DataTextField ="yxmc";
			drpxsxwxx.DataValueField ="yxdm";
			drpxsxwxx.DataBind();
			drpxsxwxx.Items.Insert(0,new ListItem("--请选择--",""));

			//获学位学科门类
			drphxmlm.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),
				CommandType.Text,"select mlmc,mldm from xk_ml").Tables[0].DefaultView;
			drphxmlm.DataTextField ="mlmc";
			drphxmlm.DataValueField ="mldm";
			drphxmlm.DataBind();
			drphxmlm.Items.Insert(0,new ListItem("--请选择--",""));
			//户口所在省市
			drphkszssm.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),
				CommandType.Text,"select left(xzqh,2) xzqh,dqmc from dm_xzqh where right(xzqh,4)='0000'").Tables[0].DefaultView;
			drphkszssm.DataTextField ="dqmc";
			drphkszssm.DataValueField ="xzqh";
			drphkszssm.DataBind();
			drphkszssm.Items.Insert(0,new ListItem("--请选择--",""));
			//证件类型
			drpzjlx.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),
				CommandType.Text,"select zjlxm,zjlx from dm_zjlxm").Tables[0].DefaultView;
			drpzjlx.DataTextField ="zjlx";
			drpzjlx.DataValueField ="zjlxm";
			drpzjlx.DataBind();
			drpzjlx.Items.Insert(0,new ListItem("--请选择--",""));
			//毕业去向
			drpqx.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),
				CommandType.Text,"select gxbyqxm,gxbyqx from dm_gxbyqx").Tables[0].DefaultView;
			drpqx.DataTextField ="gxbyqx";
			drpqx.DataValueField ="gxbyqxm";
			drpqx.DataBind();
			drpqx.Items.Insert(0,new ListItem("--请选择--",""));

			//接收单位所属
			drpjydwss.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),
				CommandType.Text,"select left(xzqh,2) xzqh,dqmc from dm_xzqh where right(xzqh,4)='0000'").Tables[0].DefaultView;
			drpjydwss.DataTextField ="dqmc";
			drpjydwss.DataValueField ="xzqh";
			drpjydwss.DataBind();
			drpjydwss.Items.Insert(0,new ListItem("--请选择--",""));
			//工作性质
			drpgzxz.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),
				CommandType.Text,"select gzxzm,gzxz from dm_gzxz").Tables[0].DefaultView;
			drpgzxz.DataTextField ="gzxz";
			drpgzxz.DataValueField ="gzxzm";
			drpgzxz.DataBind();
			drpgzxz.Items.Insert(0,new ListItem("--请选择--",""));
			//工读类型
			drpgdlx.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),
				CommandType.Text,"select gdlxm,gdlx from dm_gdlx").Tables[0].DefaultView;
			drpgdlx.DataTextField ="gdlx";
			drpgdlx.DataValueField ="gdlxm";
			drpgdlx.DataBind();
			drpgdlx.Items.Insert(0,new ListItem("--请选择--",""));
		}

		/// <summary>
		/// Loads the single xj row for the requested xh with one query and copies its columns into
		/// the controls. Many columns are computed by correlated subqueries against py_zy, xk_dsxx,
		/// xk_xwzydm, xj_dblwxxb, xw_lwcg and xw_lwcghjqk, each keyed by the same xh or by the
		/// row's codes.
		/// </summary>
		private void BindData()
		{
			// xwm is the literal '3' followed by the first two characters of the major's jwzydm in
			// py_zy; with jwzydm 081201 it becomes 308.
			string sql = "select xxdm=(select xxdm from syspara),pydwm=(select xxdm from syspara),'3'+(select left(jwzydm,2) from py_zy where zydm=xj.zydm) as xwm,";
			// The three subject levels are prefixes of the same jwzydm: with 081201 the category
			// is 08, the first-level code 0812 and the second-level code the full 081201.
			sql = sql + "hsxwxkmlm=(select left(jwzydm,2) from py_zy where zydm=xj.zydm),yjxkm=(select left(jwzydm,4) from py_zy where zydm=xj.zydm),ejxkdm=(select jwzydm from py_zy where zydm=xj.zydm),";
			// zzszzymc holds the py_zy name only when the last two characters of jwzydm compare as
			// not less than '20' in string order; with 081201 the suffix 01 sorts below 20, so the
			// label is left empty.
			sql = sql + "case when (select right(jwzydm,2) from py_zy where zydm=xj.zydm)<'20' then '' else (select mc from py_zy where zydm=xj.zydm) end zzszzymc,";
			// Gender text is mapped to codes: 男 gives 1, 女 gives 2, and anything else gives NULL,
			// which ToString turns into an empty string when read.
			sql = sql + "xm,case when xb='男' then '1' when xb='女' then '2' end xbm,mzm,gbm,jgm,zzmmm,convert(varchar(10),csrq,120) csrq,sfzh,";
			sql = sql + "xh,xmpy,convert(varchar(10),rxrq,120) rxrq,convert(varchar(10),bysj,120) byrq,'11',pylbm lqlbm,isnull(xxfsm,'1'),";
			sql = sql + "dsxm=(select dsxm from xk_dsxx where dsbh=xj.dsbh),dsbh,xslb,xzqh,dszcm=(select jszcm from xk_dsxx where dsbh=xj.dsbh),";
			// sfyjsy is always the literal 否 here, so the drop-down for it is always offered that
			// value regardless of stored data.
			sql = sql + "byzh,xwzh xwzsh,convert(varchar(10),sxwrq,120) hxwrq,'否' sfyjsy,xxfsm,";
			sql = sql + "hsszym hszydm,whcdm zhxlm,hssyxm ssbyxxdm,hssyxm ssxwxxdm,hsmlm=(select left(jwzydm,2) from xk_xwzydm where jwzydm=xj.hsszym),";
			sql = sql + "ybyyxm bkbyxxdm,sxsxwdwm xsxwxxdm,hxsxkmlm hxmlm,hsszym hszydm,hxzydm,convert(varchar(10),hssxwrq,120) as  hsxwrq,";
			sql = sql + "convert(varchar(10),ybyrq,120) ybyrq,convert(varchar(10),hxssj,120) hxssj,";
			sql = sql + "lwtm=(select lwtm from xj_dblwxxb where xh=xj.xh),lwztc=(select lwztc from xj_dblwxxb where xh=xj.xh),";
			sql = sql + "lwlxm=(select lwlx from xj_dblwxxb where xh=xj.xh),";
			sql = sql + "lwxtlylm=(select lwxtly from xj_dblwxxb where xh=xj.xh),lwzs=(select left(lwzs,3) from xj_dblwxxb where xh=xj.xh),";
			sql = sql + "lwksrq=(select convert(varchar(10),lwksrq,120) from xj_dblwxxb where xh=xj.xh),";
			sql = sql + "lwdbrq=(select convert(varchar(10),lwdbrq,120) from xj_dblwxxb where xh=xj.xh),";
			// Each count subquery tallies the student's rows in xw_lwcg by fbnb or slqk codes, and
			// in xw_lwcghjqk by hjjb, hjdc and sfhzl; a student with no matching rows gets 0, not
			// NULL.
			sql = sql + "gnkw=(select count(xh) from xw_lwcg where xh=xj.xh and (fbnb='112' or fbnb='111' or fbnb='23')),";
			sql = sql + "gwkw=(select count(xh) from xw_lwcg where xh=xj.xh and fbnb='12'),";
			sql = sql + "gnhy=(select count(xh) from xw_lwcg where xh=xj.xh and fbnb='21'),";
			sql = sql + "gjhy=(select count(xh) from xw_lwcg where xh=xj.xh and fbnb='22'),";
			sql = sql + "zzs=(select count(xh) from xw_lwcg where xh=xj.xh and fbnb='41'),";
			sql = sql + "sci=(select count(xh) from xw_lwcg where xh=xj.xh and slqk='SCI'),";
			sql = sql + "ei=(select count(xh) from xw_lwcg where xh=xj.xh and slqk='ei'),";
			sql = sql + "ISTP=(select count(xh) from xw_lwcg where xh=xj.xh and slqk='ISTP'),";
			sql = sql + "SSCI=(select count(xh) from xw_lwcg where xh=xj.xh and slqk='SSCISLS'),";
			sql = sql + "AHCI=(select count(xh) from xw_lwcg where xh=xj.xh and slqk='AHCISLS'),";
			sql = sql + "CSSCI=(select count(xh) from xw_lwcg where xh=xj.xh and slqk='CSSCISLS'),";
			sql = sql + "CSCD=(select count(xh) from xw_lwcg where xh=xj.xh and slqk='CSCDSLS'),";
			sql = sql + "gj1=(select count(xh) from xw_lwcghjqk where xh=xj.xh and (hjjb='20' or hjjb='50') and hjdc='1'),";
			sql = sql + "gj2=(select count(xh) from xw_lwcghjqk where xh=xj.xh and (hjjb='20' or hjjb='50') and hjdc='2'),";
			sql = sql + "gj3=(select count(xh) from xw_lwcghjqk where xh=xj.xh and (hjjb='20' or hjjb='50') and hjdc='3'),";
			sql = sql + "gj4=(select count(xh) from xw_lwcghjqk where xh=xj.xh and (hjjb='20' or hjjb='50') and hjdc='4'),";
			sql = sql + "sb1=(select count(xh) from xw_lwcghjqk where xh=xj.xh and (hjjb='30' or hjjb='60') and hjdc='1'),";
			sql = sql + "sb2=(select count(xh) from xw_lwcghjqk where xh=xj.xh and (hjjb='30' or hjjb='60') and hjdc='2'),";
			sql = sql + "sb3=(select count(xh) from xw_lwcghjqk where xh=xj.xh and (hjjb='30' or hjjb='60') and hjdc='3'),";
			sql = sql + "zls=(select count(xh) from xw_lwcghjqk where xh=xj.xh and sfhzl='1'),";
			// The xh value is escaped by SqlText before it is placed between quotes; with no xh in
			// the query string the comparison is against an empty string.
			sql = sql + "fpdwlb jydwxzm,bz,zjlx,hkszssm,qxm,jydwss,gzxzm,gdlxm from xj where xh='" + SqlText(ts.IsNull(Request.QueryString["xh"], "").ToString()) + "'";

			// Convert style 120 in the query turns each date into yyyy-mm-dd text, trimmed to ten
			// characters by varchar(10), which is the form the date editors receive.
			DataSet dscx=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,sql);

            //页面信息
            xjDetails xjD = new LogicLayer.Student2().GetDetails(ts.IsNull(Request.QueryString["xh"], "").ToString());


			// When no xj row matches, every control keeps the state BindDrop gave it: lists on
			// their first item and text boxes empty.
			if(dscx.Tables[0].Rows.Count>0)
			{
				// NULL columns come back as DBNull, whose ToString is an empty string, so missing
				// values show as blanks rather than failing.
				lblxxdm.Text=dscx.Tables[0].Rows[0]["xxdm"].ToString();
				lblpydwm.Text=dscx.Tables[0].Rows[0]["pydwm"].ToString();
				lblxwm.Text=dscx.Tables[0].Rows[0]["xwm"].ToString();
				lblxkmlm.Text=dscx.Tables[0].Rows[0]["hsxwxkmlm"].ToString();
				lblyjxkm.Text=dscx.Tables[0].Rows[0]["yjxkm"].ToString();
				lblejxkm.Text=dscx.Tables[0].Rows[0]["ejxkdm"].ToString();
				lblzzszzymc.Text=dscx.Tables[0].Rows[0]["zzszzymc"].ToString();
				
                txtxm.Text=dscx.Tables[0].Rows[0]["xm"].ToString();
				txtxmpy.Text=dscx.Tables[0].Rows[0]["xmpy"].ToString();
				PageCtrl.SetDrpValue(drpxbm,dscx.Tables[0].Rows[0]["xbm"].ToString());
				PageCtrl.SetDrpValue(drpmzm,dscx.Tables[0].Rows[0]["mzm"].ToString());
				PageCtrl.SetDrpValue(drpgbm,dscx.Tables[0].Rows[0]["gbm"].ToString());
				PageCtrl.SetDrpValue(drphkszssm,dscx.Tables[0].Rows[0]["hkszssm"].ToString());
				PageCtrl.SetDrpValue(drpzzmmm,dscx.Tables[0].Rows[0]["zzmmm"].ToString());
				txtzjhm.Text=dscx.Tables[0].Rows[0]["sfzh"].ToString();
				txtcsrq.Text=dscx.Tables[0].Rows[0]["csrq"].ToString();
				PageCtrl.SetDrpValue(drpzjlx,dscx.Tables[0].Rows[0]["zjlx"].ToString());
				PageCtrl.SetDrpValue(drpqx,dscx.Tables[0].Rows[0]["qxm"].ToString());
				PageCtrl.SetDrpValue(drpjydwss,dscx.Tables[0].Rows[0]["jydwss"].ToString());
				PageCtrl.SetDrpValue(drpgzxz,dscx.Tables[0].Rows[0]["gzxzm"].ToString());
				txtxh.Text=dscx.Tables[0].Rows[0]["xh"].ToString();
				txtrxrq.Text=dscx.Tables[0].Rows[0]["rxrq"].ToString();
				PageCtrl.SetDrpValue(drpxslb,dscx.Tables[0].Rows[0]["xslb"].ToString());
				PageCtrl.SetDrpValue(drplqlb,dscx.Tables[0].Rows[0]["lqlbm"].ToString());
				PageCtrl.SetDrpValue(drpxxfs,dscx.Tables[0].Rows[0]["xxfsm"].ToString());
				PageCtrl.SetDrpValue(drpdsxm,dscx.Tables[0].Rows[0]["dsbh"].ToString());
				PageCtrl.SetDrpValue(drpjszc,dscx.Tables[0].Rows[0]["dszcm"].ToString());
				txtbyzh.Text=dscx.Tables[0].Rows[0]["byzh"].ToString();
				txtxwzsh.Text=dscx.Tables[0].Rows[0]["xwzsh"].ToString();
				txtbyrq.Text=dscx.Tables[0].Rows[0]["byrq"].ToString();
				txthxwrq.Text=dscx.Tables[0].Rows[0]["hxwrq"].ToString();
				PageCtrl.SetDrpValue(drpsfyjsy,dscx.Tables[0].Rows[0]["sfyjsy"].ToString());
				PageCtrl.SetDrpValue(drpgdlx,dscx.Tables[0].Rows[0]["gdlxm"].ToString());
				PageCtrl.SetDrpValue(drpzhxl,dscx.Tables[0].Rows[0]["zhxlm"].ToString());
				PageCtrl.SetDrpValue(drpssbyxxdm,dscx.Tables[0].Rows[0]["ssbyxxdm"].ToString());
				// drpssbyxxdm and drpssxwxxdm are both loaded from the same column hssyxm;
				// cmdAdd_Click writes back only drpssbyxxdm into hssyxm.
				PageCtrl.SetDrpValue(drpssxwxxdm,dscx.Tables[0].Rows[0]["ssxwxxdm"].ToString());
				PageCtrl.SetDrpValue(drphsmlm,dscx.Tables[0].Rows[0]["hsmlm"].ToString());
				PageCtrl.SetDrpValue(drphszydm,dscx.Tables[0].Rows[0]["hszydm"].ToString());
				txthsxwrq.Text=dscx.Tables[0].Rows[0]["hsxwrq"].ToString();
				PageCtrl.SetDrpValue(drpbkbyxx,dscx.Tables[0].Rows[0]["bkbyxxdm"].ToString());
				PageCtrl.SetDrpValue(drpxsxwxx,dscx.Tables[0].Rows[0]["xsxwxxdm"].ToString());
				PageCtrl.SetDrpValue(drphxmlm,dscx.Tables[0].Rows[0]["hxmlm"].ToString());
				PageCtrl.SetDrpValue(drphxzydm,dscx.Tables[0].Rows[0]["hxzydm"].ToString());
				// txthxxwrq is loaded from hxssj and saved into hxssj by cmdAdd_Click; renaming
				// either side has to keep this pairing in step, as with every other column saved
				// there.
				txthxxwrq.Text=dscx.Tables[0].Rows[0]["hxssj"].ToString();
				txtxwlwtm.Text=dscx.Tables[0].Rows[0]["lwtm"].ToString();
				txtlwztc.Text=dscx.Tables[0].Rows[0]["lwztc"].ToString();
				PageCtrl.SetDrpValue(drplwlx,dscx.Tables[0].Rows[0]["lwlxm"].ToString());
				PageCtrl.SetDrpValue(drplwxtly,dscx.Tables[0].Rows[0]["lwxtlylm"].ToString());
				PageCtrl.SetDrpValue(drpjydwxzm,dscx.Tables[0].Rows[0]["jydwxzm"].ToString());
				txtbz.Text=dscx.Tables[0].Rows[0]["bz"].ToString();
			}
			
		}
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches the Load and Click handlers before base.OnInit runs, so
		/// Page_Load is already subscribed when the Load event fires.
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
		/// Saves the edited lookups, the school and degree history, the dates and the remark into
		/// xj for the xh in the query string, then leaves the page. Each value is taken as text: an
		/// unchosen list writes an empty string, not NULL.
		/// </summary>
		private void cmdAdd_Click(object sender, EventArgs e)
		{
			StringBuilder strBld = new StringBuilder();
			// Every value spliced into the statement passes through SqlText so a quote in user
			// input cannot close the string literal early.
			strBld.Append("update xj set mzm='" + SqlText(drpmzm.SelectedValue) + "',gbm='" + SqlText(drpgbm.SelectedValue) + "',xmpy='" + SqlText(txtxmpy.Text) + "',");
			strBld.Append("hkszssm='" + SqlText(drphkszssm.SelectedValue) + "',zzmmm='" + SqlText(drpzzmmm.SelectedValue) + "',whcdm='" + SqlText(drpzhxl.SelectedValue) + "',");
			strBld.Append("hssyxm='" + SqlText(drpssbyxxdm.SelectedValue) + "',hsszym='" + SqlText(drphszydm.SelectedValue) + "',hssxwrq='" + SqlText(txthsxwrq.Text) + "',");
            strBld.Append("ybyyxm='" + SqlText(drpbkbyxx.SelectedValue) + "',sxsxwdwm='" + SqlText(drpxsxwxx.SelectedValue) + "',hxsxkmlm='" + SqlText(drphxmlm.SelectedValue) + "',");
			strBld.Append("hxzydm='" + SqlText(drphxzydm.SelectedValue) + "',hxssj='" + SqlText(txthxxwrq.Text) + "',fpdwlb='" + SqlText(drpjydwxzm.SelectedValue) + "',gdlxm='" + SqlText(drpgdlx.SelectedValue) + "',");
			// The trailing space before the closing quote keeps gzxzm='...' separate from the
			// where keyword appended next.
			strBld.Append("bz='" + SqlText(txtbz.Text) + "',zjlx='" + SqlText(drpzjlx.SelectedValue) + "',qxm='" + SqlText(drpqx.SelectedValue) + "',jydwss='" + SqlText(drpjydwss.SelectedValue) + "',gzxzm='" + SqlText(drpgzxz.SelectedValue) + "' ");
			strBld.Append("where xh='");
			// The row to update is named by the query-string xh, not by txtxh, so changes to the
			// student-number box do not change which row is written.
			strBld.Append(SqlText(ts.IsNull(Request.QueryString["xh"], "").ToString()));
			strBld.Append("'");
			// The UPDATE runs with no check of its affected-row count; if no xj row has that xh,
			// nothing changes and the redirect still follows.
			GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(), CommandType.Text, strBld.ToString());
			// Redirect ends the current response, so nothing after it in this handler would run.
			Response.Redirect("xwsbinfolist.aspx");
		}

		/// <summary>
		/// Doubles each single quote so the value can sit inside a SQL string literal, e.g. O'Neil
		/// becomes O''Neil; a null input becomes an empty string.
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}

		/// <summary>
		/// Returns to the list page without saving; posted edits are simply dropped.
		/// </summary>
		private void linkExit_Click(object sender, EventArgs e)
		{
			Response.Redirect("xwsbinfolist.aspx");
		}
	}
}
