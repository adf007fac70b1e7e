/*
 * Shows a read-only profile of one record from xk_dsxx, selected by the id query-string value, and
 * builds it only on the first request. A single query with scalar subqueries turns stored codes
 * into display text and fills the labels, and a photo is shown when a matching jpg file exists.
 * Five grids are then bound to related rows keyed by userid. Each of those queries reads from one
 * of two table families chosen by the record's dslbm code: the xk_ssdssqb tables for code 2 and
 * the xk_bsdssqb tables for any other value. Nothing is written back, and no postback handlers are
 * wired.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LogicLayer;
using Belbedor.Common;
using System.IO;
using GmisData;

namespace Gmis.Enrollment
{
	public class yjsdsfc : PageBase  
    {
        protected TextBox txtYJXKDM;
        protected Label lbldsxm;
        protected Label lblsxzy;
        protected Label lblbysj;
        protected Label lblhxlyx;
        protected System.Web.UI.WebControls.Image imgPhoto;
        protected Label lbldsxm1;
        protected HtmlTable table8;
        protected ImageButton ImageButton1;
        protected Label lbldsxb;
        protected HtmlTable Table1;
        protected Label lbldslb;
        protected Label lblxl;
        protected Label lblyx;
        protected Label lblzw;
        protected Label lblzc;
        protected Label lblrzny;
        protected Label lblcszy;
        protected Label lblsdny;
        protected Label lblbdny;
        protected Label lblys;
        protected Label lblxw;
        protected Label lblcy;
        protected DataGrid dgData_bslw;
        protected DataGrid dgData_bszz;
        protected DataGrid dgData_bscg;
        protected DataGrid dgData_bsgc;
        protected DataGrid dgData_bsxm;
        protected Label lblyjfx;
        protected Label lbldsbh;
        protected Label lblcszy1;
        protected Label Label5;
        protected Label lbldwdh;
        protected Label lblbyzy;
        protected Label lblbyyx;
        protected Label lblsj;
        protected Label lblcszy2;
        protected Label lblsftz;

        RecordDao _xkdsxx=new RecordDao();

        private void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack==true)
            {
                // Codes become display text here: xbm '1' or null gives 男 and any other value
                // gives 女. sj converts hxlsj with style 120 cut to ten characters, which keeps
                // only the yyyy-mm-dd part. The scalar subqueries fetch names from lookup tables
                // such as dm_zyjszw, py_xs and py_zy for the record's codes.
                string sql="select dsbh,dsxm,case when isnull(xbm,'1')='1' then '男'else '女' end xb,dslbm,email,sj=(convert(varchar(10),hxlsj,120)),";
                sql+="zc=(select zyjszw from dm_zyjszw where zyjszwm=xk_dsxx.jszcm), sxzy,hxlyx,dwdh,pzsdny,pzbdny,";
                sql+="zw=(select gbzw from dm_gbzwmc where gbzwm=xk_dsxx.gzzwm),sgzny,";
                sql+="xsmc=(select xsmc from py_xs where xsbh=xk_dsxx.yxsh) ,";
                sql+=" cszymc=(select  mc  from py_zy where zydm=xk_dsxx.cszym),";
                sql+=" cszymc1=(select  mc  from py_zy where zydm=xk_dsxx.cszym1),";
                sql+=" cszymc2=(select  mc  from py_zy where zydm=xk_dsxx.cszym2),";
                sql+=" dslb=(select dslb from dm_dslb where dslbm=xk_dsxx.dslbm),";
                sql+="xw=(select xw from dm_zgxw where xwm=xk_dsxx.xwm),yjfx,";
                // sftz and sfcy show 是 for '1', while sfys shows 是 for '0'; any other value,
                // including null, gives 否.
                sql+="xl=(select whcd from dm_whcd where whcdm=xk_dsxx.whcdm), case when isnull(sftz,0)='1' then '是'  else '否' end sftz,";
                sql+=" zdssqsny,zdbsqsny ,case when sfys='0' then '是'else '否' end sfys,case when sfcy='1' then '是'else '否' end sfcy ";
                // The id must be present, since ToString is called on it directly. Percent signs
                // are removed and the value is trimmed and passed through
                // CommonData.CheckSqlString before it is quoted into the filter.
                sql+=" from xk_dsxx where dsbh='"+CommonData.CheckSqlString(Request.QueryString["id"].ToString().Replace("%","").Trim())+"'";
                DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,sql).Tables[0];

                // With no matching row, every label and grid keeps what the markup defines.
                if(dt.Rows.Count >0)
                {
                    lbldsbh.Text=dt.Rows[0]["dsbh"].ToString();
                    lbldsxm.Text=dt.Rows[0]["dsxm"].ToString();
                    lbldsxb.Text=dt.Rows[0]["xb"].ToString();
                    lblyx.Text=dt.Rows[0]["xsmc"].ToString();
                    lblzc.Text=dt.Rows[0]["zc"].ToString();
                    lblzw.Text=dt.Rows[0]["zw"].ToString();
                    lblrzny.Text=dt.Rows[0]["sgzny"].ToString();
                    lbldwdh.Text=dt.Rows[0]["dwdh"].ToString();

                    lblcszy.Text=dt.Rows[0]["cszymc"].ToString();
                    lblcszy1.Text=dt.Rows[0]["cszymc1"].ToString();
                    lblcszy2.Text=dt.Rows[0]["cszymc2"].ToString();

                    lbldslb.Text=dt.Rows[0]["dslb"].ToString();

                    lblxl.Text=dt.Rows[0]["xl"].ToString();
                    lblxw.Text=dt.Rows[0]["xw"].ToString();

                    lblsdny.Text=dt.Rows[0]["pzsdny"].ToString();
                    lblbdny.Text=dt.Rows[0]["pzbdny"].ToString();

                    lblys.Text=dt.Rows[0]["sfys"].ToString();
                    lblcy.Text=dt.Rows[0]["sfcy"].ToString();

                    lblbyyx.Text=dt.Rows[0]["hxlyx"].ToString();
                    lblbyzy.Text=dt.Rows[0]["sxzy"].ToString();
                    lblyjfx.Text=dt.Rows[0]["yjfx"].ToString();
                    lblsj.Text=dt.Rows[0]["sj"].ToString();
                    Label5.Text=dt.Rows[0]["email"].ToString();
                    lblsftz.Text=dt.Rows[0]["sftz"].ToString();
                    // The photo is looked up as dsbh.jpg in the dsphoto folder one level up;
                    // without that file the image keeps its markup URL.
                    if(File.Exists(Server.MapPath("../dsphoto/"+lbldsbh.Text+".jpg"))==true)
                        imgPhoto.ImageUrl="../dsphoto/"+lbldsbh.Text+".jpg";

                    sql="select id,userid,lwtm,kwmc,case when isnull(gnw,'0')='0' then '国内' else '国外' end gnw1,";
                    // ei1 joins the index flags into one string: ei '1', sci '0' and istp '1' give
                    // 'EI ISTP'. gnw1 shows 国内 for a null or '0' gnw and 国外 otherwise.
                    sql+="  gnw,ei,case when ei='1' then 'EI' else '' end+case when sci='1' then ' SCI' else '' end+case when istp='1' then ' ISTP' else '' end ei1,";
                    sql+=" sci,istp,jq,pm,field1,field2";
                    // dslbm 2 selects the xk_ssdssqb tables; every other value, including an empty
                    // one, selects xk_bsdssqb. The same test is repeated for each grid's query.
                    if(dt.Rows[0]["dslbm"].ToString()=="2")
                        sql+=" from xk_ssdssqb_fblwqk ";
                    else
                        sql+=" from xk_bsdssqb_fblwqk";
                    // The related tables are matched on userid against the query-string id after
                    // CheckSqlString.
                    sql+=" where userid='"+CommonData.CheckSqlString(ts.IsNull(Request.QueryString["id"],"").ToString())+"'";

                    dgData_bslw.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,sql).Tables[0].DefaultView;
                    dgData_bslw.DataBind();

                    // rq is shown as yyyy-mm-dd; lb 1 shows 专著, lb 2 shows 教材, and any other value
                    // gives null.
                    sql="select id,userid,mc,cbdw,convert(varchar(10),rq,120) as rq, pm,lb,case lb when '1' then '专著' when '2' then '教材' end lb1 ";
                    if(dt.Rows[0]["dslbm"].ToString()=="2")
                        sql+=" from xk_ssdssqb_cbzzjcqk ";
                    else
                        sql+=" from xk_bsdssqb_cbzzjcqk ";
                    sql+=" where userid='"+CommonData.CheckSqlString(ts.IsNull(Request.QueryString["id"],"").ToString())+"'";
                    
                    dgData_bszz.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,sql).Tables[0].DefaultView;
                    dgData_bszz.DataBind();

                    // The dj1 subquery is correlated with the outer table, so the table name is
                    // spliced into it here and again into the FROM clause. Both splices use the
                    // same dslbm test, so they always name the same table. The returned field1
                    // column is a CASE label for codes 1 to 4.
                    sql="select id,userid,cgmc,convert(varchar(10),rq,120) rq,zsh,pm,bjbm,dj,case bjbm when '1' then '国家' when '2' then '省部' when '3' then '校厅' when '4' then '其他' end bjbm1,dj1=(select lwhjdc from dm_lwhjdc where lwhjdcm=";
                    if(dt.Rows[0]["dslbm"].ToString()=="2")
                        sql+="xk_ssdssqb_cghjqk";
                    else
                        sql+="xk_bsdssqb_cghjqk";
                    sql+=".dj),case field1 when '1' then '科技进步奖' when '2' then '自然科学奖' when '3' then '发明奖' when '4' then '其他' end field1 ";
                    if(dt.Rows[0]["dslbm"].ToString()=="2")
                        sql+=" from xk_ssdssqb_cghjqk ";
                    else
                        sql+=" from xk_bsdssqb_cghjqk  ";
                    sql+=" where userid='"+CommonData.CheckSqlString(ts.IsNull(Request.QueryString["id"],"").ToString())+"'";
                    dgData_bscg.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,sql).Tables[0].DefaultView;
                    dgData_bscg.DataBind();

                    // field1 is returned as an empty string, and rwly1 looks up the rwly code's
                    // text in dm_lwxtly from whichever table the FROM clause names.
                    sql="select id,userid,xmmc,wcxs,jdysdw,zyjl,pm,rwly,'' as field1, rwly1=(select lwxtly from dm_lwxtly where lwxtlym=";
                    if(dt.Rows[0]["dslbm"].ToString()=="2")
                        sql+="xk_ssdssqb_zczdgcqk.rwly)  ";
                    else
                        sql+="xk_bsdssqb_zczdgcqk.rwly)  ";
                    if(dt.Rows[0]["dslbm"].ToString()=="2")
                        sql+=" from xk_ssdssqb_zczdgcqk ";
                    else
                        sql+=" from xk_bsdssqb_zczdgcqk  ";
                    sql+=" where userid='"+CommonData.CheckSqlString(ts.IsNull(Request.QueryString["id"],"").ToString())+"'";
                    dgData_bsgc.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,sql).Tables[0].DefaultView;
                    dgData_bsgc.DataBind();
                    // Two correlated lookups, xmly1 from dm_lwxtly and field11 from dm_xmlb, each
                    // need the table name, so this query is built with three separate dslbm tests.
                    sql="select id,userid,xmmc,qzsj,kyjf,brcdrw,xmly,xmly1=(select lwxtly from dm_lwxtly where lwxtlym=";
                    if(dt.Rows[0]["dslbm"].ToString()=="2")
                        sql+=" xk_ssdssqb_mqcdxm.xmly)";
                    else
                        sql+=" xk_bsdssqb_mqcdxm.xmly)";
                    if(dt.Rows[0]["dslbm"].ToString()=="2")
                        sql+=" ,field1,field11=(select dmmc from dm_xmlb where dm=xk_ssdssqb_mqcdxm.field1)   ";
                    else
                        sql+=" ,field1,field11=(select dmmc from dm_xmlb where dm=xk_bsdssqb_mqcdxm.field1)   ";

                    if(dt.Rows[0]["dslbm"].ToString()=="2")
                        sql+=" from xk_ssdssqb_mqcdxm ";
                    else
                        sql+=" from xk_bsdssqb_mqcdxm ";
                    sql+=" where userid='"+CommonData.CheckSqlString(ts.IsNull(Request.QueryString["id"],"").ToString())+"'";
                    dgData_bsxm.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,sql).Tables[0].DefaultView;
                    dgData_bsxm.DataBind();
                }
            }
        }
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent must run before base.OnInit so that Page_Load is attached to Load
        /// before the event fires.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            InitializeComponent();
            base.OnInit(e);
        }
		
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器
        /// 修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {    
            this.Load += new System.EventHandler(this.Page_Load);
        }
		
        #endregion
        
        
    }
}
