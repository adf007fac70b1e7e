/*
 * Shows one student's degree application record from the xj table in an edit form, keyed by the xh
 * query-string value, and saves part of it back. On the first request Page_Load fills the
 * code-lookup drop-downs from their code tables, each with a blank '--请选择--' first item, and then
 * runs one large single-row query so the record's codes can be selected in lists that already hold
 * them. Clicking cmdAdd writes a fixed subset of the form back with a parameterised UPDATE and
 * returns to xwsbinfolist.aspx, while linkExit returns without saving. Values derived in SQL, such
 * as the discipline codes and the publication counts, are shown on the form but not written back.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Nsoft.Common;
using LogicLayer;


namespace Gmis.Degree
{
	/// <summary>
	/// Code-behind for the edit page; its protected control fields are bound by ID to the server
	/// controls declared in the page's markup, and it inherits Nsoft.Common.PageBase.
	/// </summary>
	public class xwsb_tdxlbsEdit : Nsoft.Common.PageBase
	{
		/// <summary>
		/// These labels show the computed columns xxdm, pydwm, xwm, hsxwxkmlm, yjxkm, ejxkdm and
		/// zzszzymc; they are display only, and cmdAdd_Click writes none of them back.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblxxdm;
		protected System.Web.UI.WebControls.Label lblpydwm;
		protected System.Web.UI.WebControls.Label lblxwm;
		protected System.Web.UI.WebControls.Label lblxkmlm;
		protected System.Web.UI.WebControls.Label lblyjxkm;
		protected System.Web.UI.WebControls.Label lblejxkm;
		protected System.Web.UI.WebControls.Label lblzzszzymc;
		protected System.Web.UI.WebControls.TextBox txtxm;
		/// <summary>
		/// drpxbm receives '1' or '2' from the CASE on xb in BindData, or an empty value when xb
		/// holds anything else.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList drpxbm;
		protected System.Web.UI.WebControls.DropDownList drpmzm;
		protected System.Web.UI.WebControls.DropDownList drpgbm;
		protected System.Web.UI.WebControls.DropDownList drpjgm;
		protected System.Web.UI.WebControls.DropDownList drpzzmmm;
		protected System.Web.UI.WebControls.TextBox txtzjhm;
		protected System.Web.UI.WebControls.TextBox txtxh;
		protected System.Web.UI.WebControls.DropDownList drpdsxm;
		protected System.Web.UI.WebControls.DropDownList drpjszc;
		protected System.Web.UI.WebControls.TextBox txtxwzsh;
		/// <summary>
		/// drpsfyjsy is given the constant '否' from the query on every load, whatever the stored
		/// data is.
		/// </summary>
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
		protected System.Web.UI.WebControls.TextBox txtbz;
		protected System.Web.UI.WebControls.LinkButton linkExit;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		/// <summary>
		/// The date editors are given yyyy-MM-dd strings, made in SQL by convert(varchar(10), ...,
		/// 120), which cuts the style-120 text down to its date part.
		/// </summary>
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtrxrq;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtcsrq;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txthxxwrq;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtlwksrq;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtlwdbrq;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txthxwrq;
		protected System.Web.UI.WebControls.DropDownList drpssbyxxdm;
		protected System.Web.UI.WebControls.DropDownList drpssxwxxdm;
		protected System.Web.UI.WebControls.DropDownList drphsmlm;
		protected System.Web.UI.WebControls.DropDownList drphszydm;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txthsxwrq;
		protected System.Web.UI.WebControls.TextBox txtgnkw;
		protected System.Web.UI.WebControls.TextBox txtgwkw;
		protected System.Web.UI.WebControls.TextBox txtgnhy;
		protected System.Web.UI.WebControls.TextBox txtgjhy;
		protected System.Web.UI.WebControls.TextBox txtzzs;
		protected System.Web.UI.WebControls.TextBox txtsci;
		protected System.Web.UI.WebControls.TextBox txtei;
		protected System.Web.UI.WebControls.TextBox txtistp;
		protected System.Web.UI.WebControls.TextBox txtcscd;
		/// <summary>
		/// txtcj1 to txtcj4 show the gj1 to gj4 counts, and txtsb1 to txtsb3 the sb1 to sb3 counts,
		/// all counted from xw_lwcghjqk per award grade.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtcj1;
		protected System.Web.UI.WebControls.TextBox txtcj2;
		protected System.Web.UI.WebControls.TextBox txtcj3;
		protected System.Web.UI.WebControls.TextBox txtcj4;
		protected System.Web.UI.WebControls.TextBox txtsb1;
		protected System.Web.UI.WebControls.TextBox txtsb2;
		protected System.Web.UI.WebControls.TextBox txtsb3;
		protected System.Web.UI.WebControls.TextBox txtzls;
		protected System.Web.UI.WebControls.TextBox txtssci;
		protected System.Web.UI.WebControls.TextBox txtahci;
		protected System.Web.UI.WebControls.TextBox txtcssci;
		protected System.Web.UI.WebControls.TextBox txtgzdw;
		protected System.Web.UI.WebControls.TextBox txtgzdwtxz;
		protected System.Web.UI.WebControls.TextBox txtgzdwyb;
		protected System.Web.UI.WebControls.TextBox txtxzzw;
		protected System.Web.UI.WebControls.DropDownList drpzyjszcm;
		protected System.Web.UI.WebControls.TextBox txtgznx;
		/// <summary>
		/// The recommender name, unit and title controls are filled from a top 1 row of
		/// xj_tdxlsb_fjxx for the same xh; none of them are saved by cmdAdd_Click.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txttjr1;
		protected System.Web.UI.WebControls.TextBox txttjr1dw;
		protected System.Web.UI.WebControls.DropDownList drptjr1zcm;
		protected System.Web.UI.WebControls.DropDownList drptjr2zcm;
		protected System.Web.UI.WebControls.TextBox txttjr2;
		protected System.Web.UI.WebControls.TextBox txttjr2dw;
		protected System.Web.UI.WebControls.ValidationSummary valSum;
	
		/// <summary>
		/// Binding runs only on the first request. On postbacks view state restores the list items
		/// and the user's choices, and binding again here would overwrite the edits before
		/// cmdAdd_Click reads them.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
				// BindDrop must run before BindData, because a value can only be selected in a
				// drop-down once the item with that value exists.
				this.BindDrop();  //绑定类表
				this.BindData();
			}
		}

		/// <summary>
		/// Each list gets its own ExecuteDataset call, binds a text column and a value column, and
		/// then has the placeholder inserted at index 0. The insert must come after DataBind, which
		/// replaces the list's items, so each list ends with the empty-valued placeholder first.
		/// </summary>
		private void BindDrop()
		{
			#region //基本信息
			//绑定机构
			drpjgm.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
				"select dm,dmmc from dm_jg").Tables[0].DefaultView;
			drpjgm.DataTextField="dmmc";
			drpjgm.DataValueField="dm";
			drpjgm.DataBind();
			drpjgm.Items.Insert(0,new ListItem("--请选择--",""));

				//绑定导师
			drpdsxm.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
				"select dsxm,dsbh from xk_dsxx").Tables[0].DefaultView;
			drpdsxm.DataTextField="dsxm";
			drpdsxm.DataValueField="dsbh";
			drpdsxm.DataBind();
			drpdsxm.Items.Insert(0,new ListItem("--请选择--",""));

			// drpjszc uses the same dm_zyjszw table as drpzyjszcm and both recommender title
			// lists, so all four share one set of title codes.
			drpjszc.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
				"select zyjszw,zyjszwm from dm_zyjszw").Tables[0].DefaultView;
			drpjszc.DataTextField="zyjszw";
			drpjszc.DataValueField="zyjszwm";
			drpjszc.DataBind();
			drpjszc.Items.Insert(0,new ListItem("--请选择--",""));

			//绑定专业
			drphxzydm.DataSource= SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
				"select zymc,zydm from dm_xsxwzy").Tables[0].DefaultView;
			drphxzydm.DataTextField="zymc";
			drphxzydm.DataValueField="zydm";
			drphxzydm.DataBind();
			drphxzydm.Items.Insert(0,new ListItem("--请选择--",""));
		
			//绑定国别
			drpgbm.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
				"select gb,gbm from dm_gb").Tables[0].DefaultView;
			drpgbm.DataTextField="gb";
			drpgbm.DataValueField="gbm";
			drpgbm.DataBind();
			drpgbm.Items.Insert(0,new ListItem("--请选择--",""));

			//绑定民族
			drpmzm.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
				"select mz,mzm from dm_mz").Tables[0].DefaultView;
			drpmzm.DataTextField="mz";
			drpmzm.DataValueField="mzm";
			drpmzm.DataBind();
			drpmzm.Items.Insert(0,new ListItem("--请选择--",""));

			//绑定政治面貌
			drpzzmmm.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
				"select zzmm,zzmmm from dm_zzmm").Tables[0].DefaultView;
			drpzzmmm.DataTextField="zzmm";
			drpzzmmm.DataValueField="zzmmm";
			drpzzmmm.DataBind();
			drpzzmmm.Items.Insert(0,new ListItem("--请选择--",""));
	
			// 绑定最后学历
			drpzhxl.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
				"select whcd,whcdm from dm_whcd").Tables[0].DefaultView;
			drpzhxl.DataTextField="whcd";
			drpzhxl.DataValueField="whcdm";
			drpzhxl.DataBind();
			drpzhxl.Items.Insert(0,new ListItem("--请选择--",""));
			
			//绑定学科门类
			drphxmlm.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
				"select mlmc,mldm from xk_ml").Tables[0].DefaultView;
			drphxmlm.DataTextField="mlmc";
			drphxmlm.DataValueField="mldm";
			drphxmlm.DataBind();
			drphxmlm.Items.Insert(0,new ListItem("--请选择--",""));
		
			// The school lists all bind yxmc as text and yxdm as value from dm_gdyxdw, sorted by
			// name, so a stored yxdm code selects the matching school.
			drpxsxwxx.DataSource= SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
				"select yxmc,yxdm from dm_gdyxdw order by yxmc").Tables[0].DefaultView;
			drpxsxwxx.DataTextField="yxmc";
			drpxsxwxx.DataValueField="yxdm";
			drpxsxwxx.DataBind();
			drpxsxwxx.Items.Insert(0,new ListItem("--请选择--",""));
			//绑定论文选题来源
			drplwxtly.DataSource= SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
				"select lwxtlym dm,lwxtly mc from dm_lwxtly order by lwxtlym").Tables[0].DefaultView;
			drplwxtly.DataTextField="mc";
			drplwxtly.DataValueField="dm";
			drplwxtly.DataBind();
			drplwxtly.Items.Insert(0,new ListItem("--请选择--",""));
			// 绑定论文类型
			drplwlx.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
				"select lwlx,lwlxm from dm_lwlx").Tables[0].DefaultView;
			drplwlx.DataTextField="lwlx";
			drplwlx.DataValueField="lwlxm";
			drplwlx.DataBind();
			drplwlx.Items.Insert(0,new ListItem("--请选择--",""));

			//绑定学位授予学校代码
			drpssbyxxdm.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
				"select yxmc,yxdm from dm_gdyxdw order by yxmc").Tables[0].DefaultView;
			drpssbyxxdm.DataTextField="yxmc";
			drpssbyxxdm.DataValueField="yxdm";
			drpssbyxxdm.DataBind();
			drpssbyxxdm.Items.Insert(0,new ListItem("--请选择--",""));
			//绑定授予学位学校
			drpssxwxxdm.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
				"select yxmc,yxdm from dm_gdyxdw order by yxmc");
			drpssxwxxdm.DataTextField="yxmc";
			drpssxwxxdm.DataValueField="yxdm";
			drpssxwxxdm.DataBind();
			drpssxwxxdm.Items.Insert(0,new ListItem("--请选择--",""));
			//	绑定学科门类
			drphsmlm.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
				"select mlmc,mldm from xk_ml").Tables[0].DefaultView;
			drphsmlm.DataTextField="mlmc";
			drphsmlm.DataValueField="mldm";
			drphsmlm.DataBind();
			drphsmlm.Items.Insert(0,new ListItem("--请选择--",""));

			// 绑定专业类别
			drphszydm.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
				"select jwzydm,jwzydm+jwzymc jwzymc from xk_xwzydm order by jwzydm").Tables[0].DefaultView;
			drphszydm.DataTextField="jwzymc";
			drphszydm.DataValueField="jwzydm";
			drphszydm.DataBind();
			drphszydm.Items.Insert(0,new ListItem("--请选择--",""));

			//绑定学历毕业学校代码
			drpbkbyxx.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
				"select yxmc,yxdm from dm_gdyxdw order by yxmc").Tables[0].DefaultView;
			drpbkbyxx.DataTextField="yxmc";
			drpbkbyxx.DataValueField="yxdm";
			drpbkbyxx.DataBind();
			drpbkbyxx.Items.Insert(0,new ListItem("--请选择--",""));
			//绑定授学校
			drpxsxwxx.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
				"select yxmc,yxdm from dm_gdyxdw order by yxmc");
			drpxsxwxx.DataTextField="yxmc";
			drpxsxwxx.DataValueField="yxdm";
			drpxsxwxx.DataBind();
			drpxsxwxx.Items.Insert(0,new ListItem("--请选择--",""));
			//	绑定学科门类
			drphxmlm.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
				"select mlmc,mldm from xk_ml").Tables[0].DefaultView;
			drphxmlm.DataTextField="mlmc";
			drphxmlm.DataValueField="mldm";
			drphxmlm.DataBind();
			drphxmlm.Items.Insert(0,new ListItem("--请选择--",""));


			//专业技术职称
			drpzyjszcm.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
				"select * from dm_zyjszw");
			drpzyjszcm.DataTextField="zyjszw";
			drpzyjszcm.DataValueField="zyjszwm";
			drpzyjszcm.DataBind();
			drpzyjszcm.Items.Insert(0,new ListItem("--请选择--",""));

			drptjr1zcm.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
				"select * from dm_zyjszw");
			drptjr1zcm.DataTextField="zyjszw";
			drptjr1zcm.DataValueField="zyjszwm";
			drptjr1zcm.DataBind();
			drptjr1zcm.Items.Insert(0,new ListItem("--请选择--",""));	
	
			drptjr2zcm.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
				"select * from dm_zyjszw");
			drptjr2zcm.DataTextField="zyjszw";
			drptjr2zcm.DataValueField="zyjszwm";
			drptjr2zcm.DataBind();
			drptjr2zcm.Items.Insert(0,new ListItem("--请选择--",""));	
	


			#endregion
		}

		/// <summary>
		/// Reads one xj row by xh and copies its columns into the controls. When no row matches,
		/// the labels and text boxes keep their empty state and the drop-downs stay on their
		/// placeholder items.
		/// </summary>
		private void BindData()
		{
			// Every lookup in the query is a correlated scalar subquery keyed on xj.zydm, xj.dsbh,
			// xj.xh or xj.hsszym. SQL Server rejects the whole statement if any of them returns
			// more than one row. One that finds no row gives NULL, which shows as empty text, and
			// the count subqueries give 0 when nothing matches.
			string strSql;
			#region  //显示个人学位申请数据
			// Worked example: if the student's py_zy row has jwzydm '081201', then xwm is '3' +
			// '08' = '308', hsxwxkmlm '08', yjxkm '0812' and ejxkdm '081201'. zzszzymc compares
			// the last two characters as strings: '01' sorts below '20', so it is empty, while for
			// '081220' the '20' is not below '20', so py_zy.mc is shown. For gznx, a stored '123'
			// becomes '12' and then 12; a NULL becomes 0.
			strSql="select xxdm=(select xxdm from syspara),"+
				"pydwm=(select xxdm from syspara),"+
				"'3'+(select left(jwzydm,2) from py_zy where zydm=xj.zydm) as xwm,"+
				"hsxwxkmlm=(select left(jwzydm,2) from py_zy where zydm=xj.zydm),"+
				"yjxkm=(select left(jwzydm,4) from py_zy where zydm=xj.zydm),"+
				"ejxkdm=(select jwzydm from py_zy where zydm=xj.zydm),"+
				"case when (select right(jwzydm,2) from py_zy where zydm=xj.zydm)<'20' then '' else (select mc from py_zy where zydm=xj.zydm) end zzszzymc,"+
				"xm,"+
				"case when xb='男' then '1' when xb='女' then '2' end xbm,"+
				"mzm,"+
				"gbm,"+
				"jgm,"+
				"zzmmm,"+
				"convert(varchar(10),csrq,120) csrq,"+
				"sfzh,"+
				"xh,"+
				"convert(varchar(10),rxrq,120) rxrq,"+
				"convert(varchar(10),bysj,120) byrq,"+
				"'11',"+
				"pylbm lqlbm,"+
				"isnull(xxfsm,'1'),"+
				"dsxm=(select dsxm from xk_dsxx where dsbh=xj.dsbh),"+
				"dsbh,"+
				"xslb,"+
				"xzqh,"+
				"dszcm=(select jszcm from xk_dsxx where dsbh=xj.dsbh),"+
				"byzh,"+
				"xwzh xwzsh,"+
				"convert(varchar(10),sxwrq,120) hxwrq,"+
				"'否' sfyjsy,"+
				"xxfsm,"+
				"hsszym hszydm,"+
				"whcdm zhxlm,"+
				"hssyxm ssbyxxdm,"+
				"hssyxm ssxwxxdm,"+
				"hsmlm=(select left(jwzydm,2) from xk_xwzydm where jwzydm=xj.hsszym),"+
				"ybyyxm bkbyxxdm,"+
				"sxsxwdwm xsxwxxdm,"+
				"hxsxkmlm hxmlm,"+
				"hsszym hszydm,"+
				"hxzydm,"+
				"convert(varchar(10),hssxwrq,120) as  hsxwrq,"+
				"convert(varchar(10),ybyrq,120) ybyrq,"+
				"convert(varchar(10),hxssj,120) hxssj,"+
				"lwtm=(select lwtm from xj_dblwxxb where xh=xj.xh),"+
				"lwztc=(select lwztc from xj_dblwxxb where xh=xj.xh),"+
				"lwlxm=(select lwlx from xj_dblwxxb where xh=xj.xh),"+
				"lwxtlylm=(select lwxtly from xj_dblwxxb where xh=xj.xh),"+
				"lwzs=(select left(lwzs,3) from xj_dblwxxb where xh=xj.xh),"+
				"lwksrq=(select convert(varchar(10),lwksrq,120) from xj_dblwxxb where xh=xj.xh),"+
				"lwdbrq=(select convert(varchar(10),lwdbrq,120) from xj_dblwxxb where xh=xj.xh),"+
				//论文成果情况统计

				"gnkw=(select count(xh) from xw_lwcg where xh=xj.xh and (fbnb='112' or fbnb='111' or fbnb='23')),"+
				"gwkw=(select count(xh) from xw_lwcg where xh=xj.xh and fbnb='12'),"+
				"gnhy=(select count(xh) from xw_lwcg where xh=xj.xh and fbnb='21'),"+
				"gjhy=(select count(xh) from xw_lwcg where xh=xj.xh and fbnb='22'),"+
				"zzs=(select count(xh) from xw_lwcg where xh=xj.xh and fbnb='41'),"+
				"sci=(select count(xh) from xw_lwcg where xh=xj.xh and slqk='SCI'),"+
				"ei=(select count(xh) from xw_lwcg where xh=xj.xh and slqk='ei'),"+
				"ISTP=(select count(xh) from xw_lwcg where xh=xj.xh and slqk='ISTP'),"+
				"SSCI=(select count(xh) from xw_lwcg where xh=xj.xh and slqk='SSCISLS'),"+
				"AHCI=(select count(xh) from xw_lwcg where xh=xj.xh and slqk='AHCISLS'),"+
				"CSSCI=(select count(xh) from xw_lwcg where xh=xj.xh and slqk='CSSCISLS'),"+
				"CSCD=(select count(xh) from xw_lwcg where xh=xj.xh and slqk='CSCDSLS'),"+

				//论文成果获奖情况

				"gj1=(select count(xh) from xw_lwcghjqk where xh=xj.xh and (hjjb='20' or hjjb='50') and hjdc='1'),"+
				"gj2=(select count(xh) from xw_lwcghjqk where xh=xj.xh and (hjjb='20' or hjjb='50') and hjdc='2'),"+
				"gj3=(select count(xh) from xw_lwcghjqk where xh=xj.xh and (hjjb='20' or hjjb='50') and hjdc='3'),"+
				"gj4=(select count(xh) from xw_lwcghjqk where xh=xj.xh and (hjjb='20' or hjjb='50') and hjdc='4'),"+
				"sb1=(select count(xh) from xw_lwcghjqk where xh=xj.xh and (hjjb='30' or hjjb='60') and hjdc='1'),"+
				"sb2=(select count(xh) from xw_lwcghjqk where xh=xj.xh and (hjjb='30' or hjjb='60') and hjdc='2'),"+
				"sb3=(select count(xh) from xw_lwcghjqk where xh=xj.xh and (hjjb='30' or hjjb='60') and hjdc='3'),"+
				"zls=(select count(xh) from xw_lwcghjqk where xh=xj.xh and sfhzl='1'),"+

				"left(gzdw,15) gzdw,"+
				"left(gzdwtxdz,30) gzdwtxdz,"+
				"gzdwym,"+
				"xzzw=(select left(gbzwjb,10) from dm_gbzwjb where gbzwjbm=xj.gbzwm),"+
				"zyjszcm,"+
				"convert(int,left(isnull(gznx,0),2)) gznx,"+
				//推荐人
				"trj1=(select top 1 tjr1 from xj_tdxlsb_fjxx where xh=xj.xh),"+
				"tjr1dw=(select top 1 tjr1dw from xj_tdxlsb_fjxx where xh=xj.xh),"+
				"tjr1zcm=(select top 1 tjr1zw from xj_tdxlsb_fjxx where xh=xj.xh),"+
				"trj2=(select top 1 tjr2 from xj_tdxlsb_fjxx where xh=xj.xh),"+
				"tjr2dw=(select top 1 tjr2dw from xj_tdxlsb_fjxx where xh=xj.xh),"+
				"tjr2zcm=(select top 1 tjr2zw from xj_tdxlsb_fjxx where xh=xj.xh),"+
				"fpdwlb jydwxzm,"+
				"bz "+			

				"from xj where xh=@xh";
			// xh is passed as a SqlParameter, so it reaches the server as a value and not as SQL
			// text. An empty or absent xh simply matches no row.
			DataSet ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql,
				new SqlParameter("@xh",Nsoft.Common.PageBase.ts.IsNull(Request.QueryString["xh"],"").ToString()));
			LogicLayer.xjDetails det=new LogicLayer.Student2().GetDetails(Nsoft.Common.PageBase.ts.IsNull(Request.QueryString["xh"],"").ToString());
			//如果数据表存在记录，则显示该记录中的数据，反之则为空
			if (ds.Tables[0].Rows.Count>0)
			{
				this.lblxxdm.Text = ds.Tables[0].Rows[0]["xxdm"].ToString();
				this.lblpydwm.Text = ds.Tables[0].Rows[0]["pydwm"].ToString();
				this.lblxwm.Text = ds.Tables[0].Rows[0]["xwm"].ToString();
				this.lblxkmlm.Text = ds.Tables[0].Rows[0]["hsxwxkmlm"].ToString();
				this.lblyjxkm.Text = ds.Tables[0].Rows[0]["yjxkm"].ToString();
				this.lblejxkm.Text = ds.Tables[0].Rows[0]["ejxkdm"].ToString();
				this.lblzzszzymc.Text = ds.Tables[0].Rows[0]["zzszzymc"].ToString();
				this.txtxm.Text = ds.Tables[0].Rows[0]["xm"].ToString();
				// PageCtrl.SetDrpValue selects the drop-down item whose value equals the given
				// code, using the lists that BindDrop has just filled.
				PageCtrl.SetDrpValue(drpxbm,ds.Tables[0].Rows[0]["xbm"].ToString());
				PageCtrl.SetDrpValue(drpmzm,ds.Tables[0].Rows[0]["mzm"].ToString());
				PageCtrl.SetDrpValue(drpgbm,ds.Tables[0].Rows[0]["gbm"].ToString());
				PageCtrl.SetDrpValue(drpjgm,ds.Tables[0].Rows[0]["jgm"].ToString());
				PageCtrl.SetDrpValue(drpzzmmm,ds.Tables[0].Rows[0]["zzmmm"].ToString());
				this.txtzjhm.Text = ds.Tables[0].Rows[0]["sfzh"].ToString();
				this.txtcsrq.Text = ds.Tables[0].Rows[0]["csrq"].ToString();
				this.txtxh.Text = ds.Tables[0].Rows[0]["xh"].ToString();
				this.txtrxrq.Text = ds.Tables[0].Rows[0]["rxrq"].ToString();
				// The adviser list's value field is dsbh, so it is selected by dsbh; the query's
				// dsxm column is not used here.
				PageCtrl.SetDrpValue(drpdsxm,ds.Tables[0].Rows[0]["dsbh"].ToString());
				PageCtrl.SetDrpValue(drpjszc,ds.Tables[0].Rows[0]["dszcm"].ToString());
				this.txtxwzsh.Text = ds.Tables[0].Rows[0]["xwzsh"].ToString();
				this.txthxwrq.Text = ds.Tables[0].Rows[0]["hxwrq"].ToString();
				PageCtrl.SetDrpValue(drpsfyjsy,ds.Tables[0].Rows[0]["sfyjsy"].ToString());
				PageCtrl.SetDrpValue(drpzhxl,ds.Tables[0].Rows[0]["zhxlm"].ToString());
				PageCtrl.SetDrpValue(drpssbyxxdm,ds.Tables[0].Rows[0]["ssbyxxdm"].ToString());
				// drpssxwxxdm is filled from the same hssyxm column as drpssbyxxdm, but only
				// drpssbyxxdm is written back to hssyxm.
				PageCtrl.SetDrpValue(drpssxwxxdm,ds.Tables[0].Rows[0]["ssxwxxdm"].ToString());
				PageCtrl.SetDrpValue(drphsmlm,ds.Tables[0].Rows[0]["hsmlm"].ToString());
				PageCtrl.SetDrpValue(drphszydm,ds.Tables[0].Rows[0]["hszydm"].ToString());
				this.txthsxwrq.Text = ds.Tables[0].Rows[0]["hsxwrq"].ToString();
				PageCtrl.SetDrpValue(drpbkbyxx,ds.Tables[0].Rows[0]["bkbyxxdm"].ToString());
				PageCtrl.SetDrpValue(drpxsxwxx,ds.Tables[0].Rows[0]["xsxwxxdm"].ToString());
				PageCtrl.SetDrpValue(drphxmlm,ds.Tables[0].Rows[0]["hxmlm"].ToString());
				PageCtrl.SetDrpValue(drphxzydm,ds.Tables[0].Rows[0]["hxzydm"].ToString());
				// txthxxwrq shows the hxssj column, and cmdAdd_Click writes the same box back to
				// hxssj.
				this.txthxxwrq.Text = ds.Tables[0].Rows[0]["hxssj"].ToString();
				this.txtxwlwtm.Text = ds.Tables[0].Rows[0]["lwtm"].ToString();
				this.txtlwztc.Text = ds.Tables[0].Rows[0]["lwztc"].ToString();
				PageCtrl.SetDrpValue(drplwlx,ds.Tables[0].Rows[0]["lwlxm"].ToString());
				PageCtrl.SetDrpValue(drplwxtly,ds.Tables[0].Rows[0]["lwxtlylm"].ToString());
				this.txtlwzs.Text = ds.Tables[0].Rows[0]["lwzs"].ToString();
				this.txtlwksrq.Text = ds.Tables[0].Rows[0]["lwksrq"].ToString();
				this.txtlwdbrq.Text = ds.Tables[0].Rows[0]["lwdbrq"].ToString();
				this.txtbz.Text = ds.Tables[0].Rows[0]["bz"].ToString();

				txtgnkw.Text = ds.Tables[0].Rows[0]["gnkw"].ToString();
				txtgwkw.Text = ds.Tables[0].Rows[0]["gwkw"].ToString();
				txtgnhy.Text = ds.Tables[0].Rows[0]["gnhy"].ToString();
				txtgjhy.Text = ds.Tables[0].Rows[0]["gjhy"].ToString();
				txtzzs.Text = ds.Tables[0].Rows[0]["zzs"].ToString();
				txtsci.Text = ds.Tables[0].Rows[0]["sci"].ToString();
				txtei.Text = ds.Tables[0].Rows[0]["ei"].ToString();
				// Column names are looked up without regard to case when there is only one match,
				// so "istp", "ssci" and the others find the upper-case aliases ISTP, SSCI, AHCI,
				// CSSCI and CSCD.
				txtistp.Text = ds.Tables[0].Rows[0]["istp"].ToString();
				txtssci.Text = ds.Tables[0].Rows[0]["ssci"].ToString();
				txtahci.Text = ds.Tables[0].Rows[0]["ahci"].ToString();
				txtcssci.Text = ds.Tables[0].Rows[0]["cssci"].ToString();
				txtcscd.Text = ds.Tables[0].Rows[0]["cscd"].ToString();

				// The txtcj boxes take the gj1 to gj4 aliases from the query, not columns named
				// cj.
				txtcj1.Text = ds.Tables[0].Rows[0]["gj1"].ToString();
				txtcj2.Text = ds.Tables[0].Rows[0]["gj2"].ToString();
				txtcj3.Text = ds.Tables[0].Rows[0]["gj3"].ToString();
				txtcj4.Text = ds.Tables[0].Rows[0]["gj4"].ToString();

				txtsb1.Text = ds.Tables[0].Rows[0]["sb1"].ToString();
				txtsb2.Text = ds.Tables[0].Rows[0]["sb2"].ToString();
				txtsb3.Text = ds.Tables[0].Rows[0]["sb3"].ToString();

				txtzls.Text = ds.Tables[0].Rows[0]["zls"].ToString();

				txtgzdw.Text = ds.Tables[0].Rows[0]["gzdw"].ToString();
				txtgzdwtxz.Text = ds.Tables[0].Rows[0]["gzdwtxdz"].ToString();
				txtgzdwyb.Text = ds.Tables[0].Rows[0]["gzdwym"].ToString();
				txtxzzw.Text = ds.Tables[0].Rows[0]["xzzw"].ToString();
				PageCtrl.SetDrpValue(drpzyjszcm,ds.Tables[0].Rows[0]["zyjszcm"].ToString());
				txtgznx.Text = ds.Tables[0].Rows[0]["gznx"].ToString();

				// The query aliases the recommender names as trj1 and trj2, so those are the keys
				// read here.
				txttjr1.Text = ds.Tables[0].Rows[0]["trj1"].ToString();
				txttjr1dw.Text = ds.Tables[0].Rows[0]["tjr1dw"].ToString();
				PageCtrl.SetDrpValue(drptjr1zcm,ds.Tables[0].Rows[0]["tjr1zcm"].ToString());
				txttjr2.Text = ds.Tables[0].Rows[0]["trj2"].ToString();
				txttjr2dw.Text = ds.Tables[0].Rows[0]["tjr2dw"].ToString();
				PageCtrl.SetDrpValue(drptjr2zcm,ds.Tables[0].Rows[0]["tjr2zcm"].ToString());
			}
			#endregion
		}
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so the Click and Load handlers, Page_Load
		/// included, are attached before any of those events fire.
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
		/// Updates fourteen columns of the xj row matched by xh. Anything else edited on the form,
		/// such as the name, thesis fields, counts, work unit and recommenders, is not saved. A
		/// drop-down left on its placeholder sends an empty string, not NULL. If xh matches no row,
		/// nothing is updated and the redirect still happens.
		/// </summary>
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{	
			string sqlStr;
			// The column list pairs each xj column with a parameter whose value comes from a
			// differently named control, for example whcdm from drpzhxl, ybyyxm from drpbkbyxx and
			// sxsxwdwm from drpxsxwxx.
			sqlStr = "update xj set "+
				"mzm=@mzm,"+
				"gbm=@gbm,"+
				"jgm=@jgm,"+
				"zzmmm=@zzmmm,"+
				"whcdm=@whcdm,"+
				"hssyxm=@hssyxm,"+
				"hsszym=@hsszym,"+
				"hssxwrq=@hssxwrq,"+
				"ybyyxm=@ybyyxm,"+
				"sxsxwdwm=@sxsxwdwm,"+
				"hxsxkmlm=@hxsxkmlm,"+
				"hxzydm=@hxzydm,"+
				"hxssj=@hxssj,"+
				"bz=@bz where xh=@xh";

			//执行SQL语句
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sqlStr,
				new SqlParameter("@mzm",drpmzm.SelectedValue),
				new SqlParameter("@gbm",drpgbm.SelectedValue),
				new SqlParameter("@jgm",drpjgm.SelectedValue),
				new SqlParameter("@zzmmm",drpzzmmm.SelectedValue),
				new SqlParameter("@whcdm",drpzhxl.SelectedValue),
				new SqlParameter("@hssyxm",drpssbyxxdm.SelectedValue),
				new SqlParameter("@hsszym",drphszydm.SelectedValue),
				new SqlParameter("@hssxwrq",string.IsNullOrEmpty(txthsxwrq.Text) ? (object)DBNull.Value : txthsxwrq.Text),
				new SqlParameter("@ybyyxm",drpbkbyxx.SelectedValue),
				new SqlParameter("@sxsxwdwm",drpxsxwxx.SelectedValue),
				new SqlParameter("@hxsxkmlm",drphxmlm.SelectedValue),
				new SqlParameter("@hxzydm",drphxzydm.SelectedValue),
				new SqlParameter("@hxssj",string.IsNullOrEmpty(txthxxwrq.Text) ? (object)DBNull.Value : txthxxwrq.Text),
				new SqlParameter("@bz",txtbz.Text ?? ""),
				new SqlParameter("@xh",Nsoft.Common.PageBase.ts.IsNull(Request.QueryString["xh"],"").ToString()));

			// The redirect ends the current response, so it only runs after the update returns; if
			// the update throws, the user stays on the error and is not sent back to the list.
			base.Response.Redirect("xwsbinfolist.aspx");

		}

		/// <summary>
		/// Leaves for the list page without saving, so any changes made in the form are dropped.
		/// </summary>
		private void linkExit_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("xwsbinfolist.aspx");
		}


	}
}
