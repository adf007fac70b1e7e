/*
 * Edits one student's degree-report record in table xj, which is keyed by the xh query-string
 * value. On the first request, Page_Load calls BindDrop to fill the lookup lists from their code
 * tables, then calls BindData to read the record and show or select each stored value. Postbacks
 * skip both calls, so view state keeps the user's choices for cmdAdd_Click. That handler writes a
 * subset of the controls back in one UPDATE built from quoted literals, then goes to
 * xwsbinfolist.aspx; linkExit_Click goes there without saving. The lbl* labels and most text boxes
 * are displayed but never written back.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

/// <summary>
///		xlss 的摘要说明。
/// </summary>
namespace Gmis.Degree
{
	/// <summary>
	/// Code-behind for the degree-report edit form, derived from Belbedor.Common.PageBase; the
	/// fields below are bound to the controls declared in the page markup.
	/// </summary>
	public class xwsb_xlssEdit:Belbedor.Common.PageBase{
		#region 成员变量
		/// <summary>
		/// Returns to xwsbinfolist.aspx without saving anything.
		/// </summary>
		protected System.Web.UI.WebControls.LinkButton linkExit;
          
		#endregion
		#region 控件变量
		/// <summary>
		/// Labels filled by BindData from syspara and from the student's py_zy row; cmdAdd_Click
		/// never reads them, so they stay display-only.
		/// </summary>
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
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtrxrq;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtcsrq;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtxwrq;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtbyrq;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txthxxwrq;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtlwksrq;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtlwdbrq;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.TextBox txtxmpy;
		protected System.Web.UI.WebControls.DropDownList drpzjlx;
		protected System.Web.UI.WebControls.DropDownList drphkszssm;
		protected System.Web.UI.WebControls.DropDownList drpqx;
		protected System.Web.UI.WebControls.DropDownList drpjydwss;
		protected System.Web.UI.WebControls.DropDownList drpgzxz;
		protected System.Web.UI.WebControls.TextBox txtbz;
		protected System.Web.UI.WebControls.ValidationSummary valSum;
		#endregion
		
	
		/// <summary>
		/// Runs on every request but loads data only on the first one; on a postback the controls
		/// already hold the values posted by the user.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				// BindDrop must run before BindData, because BindData can only select values among
				// list items that already exist; rebinding on postback would rebuild the lists and
				// lose the user's selections.
				BindDrop();
				BindData();
			}
		}

		/// <summary>
		/// Doubles each single quote so that the value stays inside the quoted SQL literal it is
		/// pasted into, e.g. O'Neil becomes O''Neil; null becomes an empty string.
		/// </summary>
		private static string SqlText(string value)
		{
			return value==null?"":value.Replace("'","''");
		}

		/// <summary>
		/// Fills each lookup list from its code table with the same pattern: query, set the display
		/// column and the code column, DataBind, then usually insert a blank prompt item at index
		/// 0.
		/// </summary>
		private void BindDrop()
		{
			//学生类别类
			drpxslb.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from dm_xslb").Tables[0].DefaultView;
			// drpxslb gets no blank prompt item, unlike the lists below.
			drpxslb.DataTextField="xslb";
			drpxslb.DataValueField="xslbm";
			drpxslb.DataBind();

			//导师信息
			drpdsxm.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select dsxm,dsbh from xk_dsxx").Tables[0].DefaultView;
			drpdsxm.DataTextField="dsxm";
			drpdsxm.DataValueField="dsbh";
			drpdsxm.DataBind();
			// The prompt is inserted after DataBind because DataBind replaces the whole Items
			// collection; its empty value means that saving with the prompt selected writes an
			// empty string.
			drpdsxm.Items.Insert(0,new ListItem("--请选择--",""));
		
			//专业技术职务信息
			drpjszc.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select zyjszw,zyjszwm from dm_zyjszw").Tables[0].DefaultView;
			drpjszc.DataTextField="zyjszw";
			drpjszc.DataValueField="zyjszwm";
			drpjszc.DataBind();
			drpjszc.Items.Insert(0,new ListItem("--请选择--",""));
		
			//单位类别
			drpjydwxzm.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select dwlb,dwlbm from dm_dwlb").Tables[0].DefaultView;
			drpjydwxzm.DataTextField="dwlb";
			drpjydwxzm.DataValueField="dwlbm";
			drpjydwxzm.DataBind();
			drpjydwxzm.Items.Insert(0,new ListItem("--请选择--",""));
			
			 //学士学位专业	    
			drphxzydm.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select zymc,zydm from dm_xsxwzy").Tables[0].DefaultView;
			drphxzydm.DataTextField="zymc";
			drphxzydm.DataValueField="zydm";
			drphxzydm.DataBind();
			drphxzydm.Items.Insert(0,new ListItem("--请选择--",""));
		
			//国别码
			drpgbm.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select gb,gbm from dm_gb").Tables[0].DefaultView;
			drpgbm.DataTextField="gb";
			drpgbm.DataValueField="gbm";
			drpgbm.DataBind();
			drpgbm.Items.Insert(0,new ListItem("--请选择--",""));
		
			//民族
			drpmzm.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select mz,mzm from dm_mz").Tables[0].DefaultView;
			drpmzm.DataTextField="mz";
			drpmzm.DataValueField="mzm";
			drpmzm.DataBind();
			drpmzm.Items.Insert(0,new ListItem("--请选择--",""));
		
			//政治面貌
			drpzzmmm.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select zzmm,zzmmm from dm_zzmm").Tables[0].DefaultView;
			drpzzmmm.DataTextField="zzmm";
			drpzzmmm.DataValueField="zzmmm";
			drpzzmmm.DataBind();
			drpzzmmm.Items.Insert(0,new ListItem("--请选择--",""));
		
			//录取类别
			drplqlb.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select lqlb,lqlbm from dm_lqlb").Tables[0].DefaultView;
			drplqlb.DataTextField="lqlb";
			drplqlb.DataValueField="lqlbm";
			drplqlb.DataBind();
			drplqlb.Items.Insert(0,new ListItem("--请选择--",""));
		
			//学习形式
			drpxxfs.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select xxfs,xxfsm from dm_xxfs").Tables[0].DefaultView;
			drpxxfs.DataTextField="xxfs";
			drpxxfs.DataValueField="xxfsm";
			drpxxfs.DataBind();
			drpxxfs.Items.Insert(0,new ListItem("--请选择--",""));
		
		    //学历码
			drpzhxl.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select whcd,whcdm from dm_whcd").Tables[0].DefaultView;
			drpzhxl.DataTextField="whcd";
			drpzhxl.DataValueField="whcdm";
			drpzhxl.DataBind();
			drpzhxl.Items.Insert(0,new ListItem("--请选择--",""));
			
			//毕业(结业)学习所学学科级别 
			drphxmlm.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select mlmc,mldm from xk_ml").Tables[0].DefaultView;
			drphxmlm.DataTextField="mlmc";
			drphxmlm.DataValueField="mldm";
			drphxmlm.DataBind();
			drphxmlm.Items.Insert(0,new ListItem("--请选择--",""));
			
			//授学士学位学校
			drpxsxwxx.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select yxdm+' '+yxmc as yxmc,yxdm from dm_gdyxdw order by yxmc").Tables[0].DefaultView;
			// The display text is the school code, a space, then the school name, sorted by name,
			// while the stored value is the bare code.
			drpxsxwxx.DataTextField="yxmc";
			drpxsxwxx.DataValueField="yxdm";
			drpxsxwxx.DataBind();
			drpxsxwxx.Items.Insert(0,new ListItem("--请选择--",""));
			
		    //论文选题来源
			drplwxtly.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select lwxtlym dm,lwxtly mc from dm_lwxtly order by lwxtlym").Tables[0].DefaultView;
			// The query renames its columns to dm and mc, so the field names here differ from the
			// table's own column names.
			drplwxtly.DataTextField="mc";
			drplwxtly.DataValueField="dm";
			drplwxtly.DataBind();
			drplwxtly.Items.Insert(0,new ListItem("--请选择--",""));
			
		    //学位论文类型
			drplwlx.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select lwlx,lwlxm from dm_lwlx").Tables[0].DefaultView;
			drplwlx.DataTextField="lwlx";
			drplwlx.DataValueField="lwlxm";
			drplwlx.DataBind();
			drplwlx.Items.Insert(0,new ListItem("--请选择--",""));
					
			//本科毕业学校
			drpbkbyxx.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select yxdm+' '+yxmc as yxmc,yxdm from dm_gdyxdw order by yxmc").Tables[0].DefaultView;
			drpbkbyxx.DataTextField="yxmc";
			drpbkbyxx.DataValueField="yxdm";
			drpbkbyxx.DataBind();
			drpbkbyxx.Items.Insert(0,new ListItem("--请选择--",""));
			
			//获学士学位校（院）名称
			drpxsxwxx.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select yxdm+' '+yxmc yxmc,yxdm from dm_gdyxdw order by yxmc");
			drpxsxwxx.DataTextField="yxmc";
			drpxsxwxx.DataValueField="yxdm";
			drpxsxwxx.DataBind();
			drpxsxwxx.Items.Insert(0,new ListItem("--请选择--",""));
			
			//学科门类码-----授学士学位学科门类名称
			drphxmlm.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select mlmc,mldm from xk_ml").Tables[0].DefaultView;
			drphxmlm.DataTextField="mlmc";
			drphxmlm.DataValueField="mldm";
			drphxmlm.DataBind();
			drphxmlm.Items.Insert(0,new ListItem("--请选择--",""));
			
			//生源所在地名称
			drphkszssm.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select left(xzqh,2) xzqh,dqmc from dm_xzqh where right(xzqh,4)='0000'").Tables[0].DefaultView;
			// Keeps only region codes whose last four characters are 0000 and uses their first two
			// characters as the value, e.g. a code 120000 is listed under the value 12.
			drphkszssm.DataTextField="dqmc";
			drphkszssm.DataValueField="xzqh";
			drphkszssm.DataBind();
			drphkszssm.Items.Insert(0,new ListItem("--请选择--",""));
			
             //证件类型----新增
			drpzjlx.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select zjlxm,zjlx from dm_zjlxm").Tables[0].DefaultView;
			drpzjlx.DataTextField="zjlx";
			drpzjlx.DataValueField="zjlxm";
			drpzjlx.DataBind();
		drpzjlx.Items.Insert(0,new ListItem("--请选择--",""));
			
			//gxbyqxm----新增
			drpqx.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select gxbyqxm,gxbyqx from dm_gxbyqx").Tables[0].DefaultView;
			drpqx.DataTextField="gxbyqx";
			drpqx.DataValueField="gxbyqxm";
			drpqx.DataBind();
			drpqx.Items.Insert(0,new ListItem("--请选择--",""));
			
		    //档案接收单位（市）----新增	
			drpjydwss.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select left(xzqh,2) xzqh,dqmc from dm_xzqh where right(xzqh,4)='0000'").Tables[0].DefaultView;
			// Uses the same two-character region codes as drphkszssm.
			drpjydwss.DataTextField="dqmc";
			drpjydwss.DataValueField="xzqh";
			drpjydwss.DataBind();
			drpjydwss.Items.Insert(0,new ListItem("--请选择--",""));

 			//工作性质----新增
			drpgzxz.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select gzxzm,gzxz from dm_gzxz").Tables[0].DefaultView;
			drpgzxz.DataTextField="gzxz";
			drpgzxz.DataValueField="gzxzm";
			drpgzxz.DataBind();
			drpgzxz.Items.Insert(0,new ListItem("--请选择--",""));
			
		}
		
		private void BindData()
		{
			// Builds the whole record in one row. xwm is '3' followed by the first two characters
			// of the student's py_zy.jwzydm, and the next three columns take its first two, first
			// four and all characters. For jwzydm 081203 this gives 308, 08, 0812 and 081203.
			// zzszzymc is empty when the last two characters compare below '20' as strings (03
			// here) and is otherwise the py_zy name. Each scalar subquery expects at most one
			// matching row.
			string sql="select xxdm=(select xxdm from syspara),pydwm=(select xxdm from syspara),'3'+(select left(jwzydm,2) from py_zy where zydm=xj.zydm) as xwm,"
				+"hsxwxkmlm=(select left(jwzydm,2) from py_zy where zydm=xj.zydm),yjxkm=(select left(jwzydm,4) from py_zy where zydm=xj.zydm),ejxkdm=(select jwzydm from py_zy where zydm=xj.zydm),"
				+"case when (select right(jwzydm,2) from py_zy where zydm=xj.zydm)<'20' then '' else (select mc from py_zy where zydm=xj.zydm) end zzszzymc,"
				+"xm,xmpy,case when xb='男' then '1' when xb='女' then '2' end xbm,mzm,gbm,jgm,zzmmm,convert(varchar(10),csrq,120) csrq,sfzh,"
				+"xh,convert(varchar(10),rxrq,120) rxrq,convert(varchar(10),bysj,120) byrq,'11',pylbm lqlbm,isnull(xxfsm,'1'),"
				+"dsxm=(select dsxm from xk_dsxx where dsbh=xj.dsbh),dsbh,xslb,xzqh,dszcm=(select jszcm from xk_dsxx where dsbh=xj.dsbh),"
				+"byzh,xwzh xwzsh,convert(varchar(10),sxwrq,120) hxwrq,'否' sfyjsy,xxfsm,"
				+"whcdm zhxlm,ybyyxm bkbyxxdm,sxsxwdwm xsxwxxdm,hxsxkmlm hxmlm,hxzydm,convert(varchar(10),hxssj,120) hxssj,"
				+"lwtm=(select lwtm from xj_dblwxxb where xh=xj.xh),lwztc=(select lwztc from xj_dblwxxb where xh=xj.xh),"
				+"lwlxm=(select lwlx from xj_dblwxxb where xh=xj.xh),"
				+"lwxtlylm=(select lwxtly from xj_dblwxxb where xh=xj.xh),lwzs=(select left(lwzs,3) from xj_dblwxxb where xh=xj.xh),"
				+"lwksrq=(select convert(varchar(10),lwksrq,120) from xj_dblwxxb where xh=xj.xh),"
				+"lwdbrq=(select convert(varchar(10),lwdbrq,120) from xj_dblwxxb where xh=xj.xh),"
				+"fpdwlb jydwxzm,bz,zjlx,hkszssm,qxm,jydwss,gzxzm from xj where xh='"+SqlText(Belbedor.Common.PageBase.ts.IsNull(Request.QueryString["xh"],"").ToString())+"'";
			// The xh filter reuses the same query-string value that cmdAdd_Click later uses in its
			// WHERE clause.
			DataSet ds=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,sql);
			LogicLayer.xjDetails gr=new LogicLayer.Student2().GetDetails(Belbedor.Common.PageBase.ts.IsNull(Request.QueryString["xh"],"").ToString());
		
			// When no xj row matches, the controls keep the values set by BindDrop; only the first
			// row is read.
			if(ds.Tables[0].Rows.Count>0)
			{
				lblxxdm.Text=ds.Tables[0].Rows[0]["xxdm"].ToString();
				lblpydwm.Text=ds.Tables[0].Rows[0]["pydwm"].ToString();
				lblxwm.Text=ds.Tables[0].Rows[0]["xwm"].ToString();
				lblxkmlm.Text=ds.Tables[0].Rows[0]["hsxwxkmlm"].ToString();
				lblyjxkm.Text=ds.Tables[0].Rows[0]["yjxkm"].ToString();
				lblejxkm.Text=ds.Tables[0].Rows[0]["ejxkdm"].ToString();
				lblzzszzymc.Text=ds.Tables[0].Rows[0]["zzszzymc"].ToString();
				txtxm.Text=ds.Tables[0].Rows[0]["xm"].ToString();
				// xbm was produced by the query from the xb text, giving '1' or '2', or NULL for
				// any other value, and NULL turns into an empty string here.
				PageCtrl.SetDrpValue(drpxbm,ds.Tables[0].Rows[0]["xbm"].ToString());
				PageCtrl.SetDrpValue(drpmzm,ds.Tables[0].Rows[0]["mzm"].ToString());
				PageCtrl.SetDrpValue(drpgbm,ds.Tables[0].Rows[0]["gbm"].ToString());
				PageCtrl.SetDrpValue(drphkszssm,ds.Tables[0].Rows[0]["hkszssm"].ToString());
				PageCtrl.SetDrpValue(drpzzmmm,ds.Tables[0].Rows[0]["zzmmm"].ToString());
				txtzjhm.Text=ds.Tables[0].Rows[0]["sfzh"].ToString();
				// Dates come from the query as the first ten characters of CONVERT style 120, i.e.
				// yyyy-mm-dd, and are set as text on the date editors.
				txtcsrq.Text=ds.Tables[0].Rows[0]["csrq"].ToString();
				txtxmpy.Text=ds.Tables[0].Rows[0]["xmpy"].ToString();
			    PageCtrl.SetDrpValue(drpzjlx,ds.Tables[0].Rows[0]["zjlx"].ToString());
			    PageCtrl.SetDrpValue(drpqx,ds.Tables[0].Rows[0]["qxm"].ToString());
			    PageCtrl.SetDrpValue(drpjydwss,ds.Tables[0].Rows[0]["jydwss"].ToString());
			    PageCtrl.SetDrpValue(drpgzxz,ds.Tables[0].Rows[0]["gzxzm"].ToString());
				txtxh.Text=ds.Tables[0].Rows[0]["xh"].ToString();
				txtrxrq.Text=ds.Tables[0].Rows[0]["rxrq"].ToString();
				PageCtrl.SetDrpValue(drpxslb,ds.Tables[0].Rows[0]["xslb"].ToString());
				PageCtrl.SetDrpValue(drplqlb,ds.Tables[0].Rows[0]["lqlbm"].ToString());
				PageCtrl.SetDrpValue(drpxxfs,ds.Tables[0].Rows[0]["xxfsm"].ToString());
				PageCtrl.SetDrpValue(drpdsxm,ds.Tables[0].Rows[0]["dsbh"].ToString());
				PageCtrl.SetDrpValue(drpjszc,ds.Tables[0].Rows[0]["dszcm"].ToString());
				txtbyzh.Text=ds.Tables[0].Rows[0]["byzh"].ToString();
				txtxwzsh.Text=ds.Tables[0].Rows[0]["xwzsh"].ToString();
				txtxwrq.Text=ds.Tables[0].Rows[0]["hxwrq"].ToString();
				txtbyrq.Text=ds.Tables[0].Rows[0]["byrq"].ToString();
				// The query always returns the constant '否' for sfyjsy, so this selection does not
				// depend on the stored record.
				PageCtrl.SetDrpValue(drpsfyjsy,ds.Tables[0].Rows[0]["sfyjsy"].ToString());
				PageCtrl.SetDrpValue(drpzhxl,ds.Tables[0].Rows[0]["zhxlm"].ToString());
				PageCtrl.SetDrpValue(drpbkbyxx,ds.Tables[0].Rows[0]["bkbyxxdm"].ToString());
				PageCtrl.SetDrpValue(drpxsxwxx,ds.Tables[0].Rows[0]["xsxwxxdm"].ToString());
				PageCtrl.SetDrpValue(drphxmlm,ds.Tables[0].Rows[0]["hxmlm"].ToString());
				PageCtrl.SetDrpValue(drphxzydm,ds.Tables[0].Rows[0]["hxzydm"].ToString());
				txthxxwrq.Text=ds.Tables[0].Rows[0]["hxssj"].ToString();
				txtxwlwtm.Text=ds.Tables[0].Rows[0]["lwtm"].ToString();
				txtlwztc.Text=ds.Tables[0].Rows[0]["lwztc"].ToString();
				PageCtrl.SetDrpValue(drplwlx,ds.Tables[0].Rows[0]["lwlxm"].ToString());
				PageCtrl.SetDrpValue(drplwxtly,ds.Tables[0].Rows[0]["lwxtlylm"].ToString());
				PageCtrl.SetDrpValue(drpjydwxzm,ds.Tables[0].Rows[0]["jydwxzm"].ToString());
			    txtbz.Text=ds.Tables[0].Rows[0]["bz"].ToString();
			}
		}

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent attaches the Click and Load handlers before base.OnInit, so they are
        /// in place before the page's Load event is raised.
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
	/// Saves the edited fields of the student named by the xh query-string value, then leaves the
	/// page.
	/// </summary>
	private void cmdAdd_Click(object sender, System.EventArgs e)
	{
			// Each control writes to the column that BindData read it from, so the names must stay
			// paired: drpzhxl goes to whcdm, drpbkbyxx to ybyyxm, drpxsxwxx to sxsxwdwm, drphxmlm
			// to hxsxkmlm and drpjydwxzm to fpdwlb. Every value passes through SqlText before
			// being placed between quotes.
			string sql="update xj set mzm='"+SqlText(drpmzm.SelectedValue)+"',gbm='"+SqlText(drpgbm.SelectedValue)+"',xmpy='"+SqlText(txtxmpy.Text)+"',";
			sql+="hkszssm='"+SqlText(drphkszssm.SelectedValue)+"',zzmmm='"+SqlText(drpzzmmm.SelectedValue)+"',whcdm='"+SqlText(drpzhxl.SelectedValue)+"',";
			sql+="ybyyxm='"+SqlText(drpbkbyxx.SelectedValue)+"',sxsxwdwm='"+SqlText(drpxsxwxx.SelectedValue)+"',hxsxkmlm='"+SqlText(drphxmlm.SelectedValue)+"',";
			// hxssj receives the raw text of the date editor as a string literal, so the database
			// has to convert that text to its date type.
			sql+="hxzydm='"+SqlText(drphxzydm.SelectedValue)+"',hxssj='"+SqlText(txthxxwrq.Text)+"',fpdwlb='"+SqlText(drpjydwxzm.SelectedValue)+"',"
				+"bz='"+SqlText(txtbz.Text)+"'"
				+",zjlx='"+SqlText(drpzjlx.SelectedValue)
				+"',qxm='"+SqlText(drpqx.SelectedValue)
				+"',jydwss='"+SqlText(drpjydwss.SelectedValue)
				+"',gzxzm='"+SqlText(drpgzxz.SelectedValue)
				+"' where xh='"+SqlText(Belbedor.Common.PageBase.ts.IsNull(Request.QueryString["xh"],"").ToString())+"'";
			// Only the columns listed above are updated; the name, the ID fields, the thesis
			// fields and the other dates shown on the form are left unchanged.
			GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text,sql);
			// Response.Redirect with a single argument ends the current response, so no code after
			// this call runs.
			Response.Redirect("xwsbinfolist.aspx");
	}

	private void linkExit_Click(object sender, System.EventArgs e)
	{
			// Leaves without saving; any changes made on the form are discarded.
			Response.Redirect("xwsbinfolist.aspx");
	}

	}
}
