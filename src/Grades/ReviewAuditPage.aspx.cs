/*
 * Shows one student's mid-term review record for audit and saves the auditor's decision. On the
 * first request, Page_Load takes xh from the query string and reads several sources: the student
 * and review row, the practice grades, the topic-report result, the proc_xwkpjjdcx grade point and
 * the p_xscjcx_proc and py_pyjh credit figures. It fills labels, text boxes and drop-down lists
 * from them. cmdAdd_Click writes the chosen grade, opinions and committee result back to zqsxdjb,
 * sets status '1' and redirects to zqsxsh_yjsy.aspx. LinkExit_Click closes the browser window.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Nsoft.Common;
namespace Gmis.Grades
{
	/// <summary>
	/// ReviewAuditPage 的摘要说明。
	/// </summary>
	public class ReviewAuditPage : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox txtzzsxbx;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.Label Label12;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.TextBox TextBox4;
		protected System.Web.UI.WebControls.TextBox TextBox5;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.TextBox TextBox6;
		protected System.Web.UI.WebControls.TextBox TextBox7;
		protected System.Web.UI.WebControls.TextBox TextBox8;
		protected System.Web.UI.WebControls.Label lblxh;
		protected System.Web.UI.WebControls.Label lblxm;
		protected System.Web.UI.WebControls.Label lblds;
		protected System.Web.UI.WebControls.Label lblzy;
		protected System.Web.UI.WebControls.TextBox txtjscf;
		protected System.Web.UI.WebControls.Label lblyxxwxf;
		protected System.Web.UI.WebControls.Label lblyxzxf;
		protected System.Web.UI.WebControls.Label lblwxxwxf;
		protected System.Web.UI.WebControls.Label lblwxxfzs;
		protected System.Web.UI.WebControls.TextBox txtbxkccj;
		protected System.Web.UI.WebControls.TextBox txtkycg;
		protected System.Web.UI.WebControls.TextBox txtdsyj;
		protected System.Web.UI.WebControls.TextBox txtbz;
		protected System.Web.UI.WebControls.LinkButton LinkExit;
		protected System.Web.UI.WebControls.Label lblxwkcjd;
		protected System.Web.UI.WebControls.TextBox txtshsj;
		protected System.Web.UI.WebControls.TextBox txtjxsj;
		protected System.Web.UI.WebControls.TextBox txtjbyj;
		protected System.Web.UI.WebControls.TextBox txtxshd;
		protected System.Web.UI.WebControls.DropDownList drpxwkcjd;
		protected System.Web.UI.WebControls.DropDownList drpfwh;
		protected System.Web.UI.WebControls.DropDownList drpktjg;
		protected System.Web.UI.WebControls.Label lblyjfx;
		protected System.Web.UI.WebControls.Label lblyx;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
        protected System.Web.UI.WebControls.TextBox txtlwktcj;
        protected System.Web.UI.WebControls.DropDownList drpkhdj;

		private SqlParameter[] XhParams(string xh)
		{
			SqlParameter[] prams=new SqlParameter[]{new SqlParameter("@xh",SqlDbType.NVarChar)};
			prams[0].Value=xh;
			return prams;
		}

        /// <summary>
        /// Loads data only on the first request; on postback the posted control values are left
        /// alone, so Page_Load does not overwrite what cmdAdd_Click later reads.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
                string sql = "select xj.xh,xj.xm,dsxm=(select dsxm from xk_dsxx where dsbh=xj.dsbh),xsmc=(select xsmc from py_xs where xsbh=xj.yxsh),";
				sql += "zy=(select zymc from v_zy where id=left(xj.xsfl,1)+xj.zydm),xj.yjfx,zqsxdjb.jlcf,";
                sql += "zqsxdjb.zzsxbx,zqsxdjb.jxsj,zqsxdjb.shsj,zqsxdjb.xshd,zqsxdjb.bxkccj,zqsxdjb.dsyj,zqsxdjb.ywkhzp,zqsxdjb.khdj,zqsxdjb.bz,zqsxdjb.lwjkyxx,zqsxdjb.xwlwktcj,isnull(zqsxdjb.fwhjg,0) fwhjg  ";
				
				
                // The *= operator is SQL Server's older left outer join form: the xj row for @xh
                // comes back even without a zqsxdjb row, with the zqsxdjb columns NULL, which is
                // why fwhjg is wrapped in isnull(...,0).
                sql=sql+" from xj,zqsxdjb where xj.xh*=zqsxdjb.xh and xj.xh=@xh";
				DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql,XhParams(ts.IsNull(Request.QueryString["xh"],"").ToString())).Tables[0];
                // isnull turns missing grades into '未审核', and the else branch below writes the
                // same text when the student has no py_sjhjxshdxf row at all.
                DataTable dt_xj_sjhj = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text," select isnull(shsjcj,'未审核') shsjcj,isnull(jxsjcj,'未审核') jxsjcj,isnull(xsbgcj,'未审核') xsbgcj from py_sjhjxshdxf where xh=@xh",XhParams(ts.IsNull(Request.QueryString["xh"],"").ToString())).Tables[0];
                DataTable dt4= SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text," select sftg from xw_lwktbgsqb where xh=@xh",XhParams(ts.IsNull(Request.QueryString["xh"],"").ToString())).Tables[0];
                if(dt_xj_sjhj.Rows.Count>0)
                {
                    this.txtjxsj.Text=dt_xj_sjhj.Rows[0]["jxsjcj"].ToString();
                    this.txtshsj.Text=dt_xj_sjhj.Rows[0]["shsjcj"].ToString();
                    this.txtxshd.Text=dt_xj_sjhj.Rows[0]["xsbgcj"].ToString();
                }
                else
                {
                    this.txtjxsj.Text="未审核";
                    this.txtshsj.Text="未审核";
                    this.txtxshd.Text="未审核";
                }
                // Only sftg '0' changes drpktjg, by selecting its item valued '0'; any other
                // value, or no xw_lwktbgsqb row, leaves the list at its markup default.
                if(dt4.Rows.Count>0)
                    if(dt4.Rows[0]["sftg"].ToString()=="0")
                    {
                        for(int i=0;i<drpktjg.Items.Count;i++)
                            if(drpktjg.Items[i].Value=="0")
                                drpktjg.Items[i].Selected=true;
                    }
				// Everything below needs the student to exist in xj; with no row the labels and
				// lists stay unfilled.
				if(dt.Rows.Count>0)
				{
					// Label renders its Text without encoding, so database values are HTML-encoded
					// here.
					lblxh.Text=HttpUtility.HtmlEncode(dt.Rows[0]["xh"].ToString());
					lblxm.Text=HttpUtility.HtmlEncode(dt.Rows[0]["xm"].ToString());
					lblds.Text=HttpUtility.HtmlEncode(dt.Rows[0]["dsxm"].ToString());
					lblzy.Text=HttpUtility.HtmlEncode(dt.Rows[0]["zy"].ToString());
					lblyx.Text=HttpUtility.HtmlEncode(dt.Rows[0]["xsmc"].ToString());
					lblyjfx.Text=HttpUtility.HtmlEncode(dt.Rows[0]["yjfx"].ToString());
					txtjscf.Text=dt.Rows[0]["jlcf"].ToString();
					txtzzsxbx.Text=dt.Rows[0]["zzsxbx"].ToString();
					txtbxkccj.Text=dt.Rows[0]["bxkccj"].ToString();
					txtdsyj.Text=dt.Rows[0]["dsyj"].ToString();
					txtjbyj.Text=dt.Rows[0]["ywkhzp"].ToString();
                    txtkycg.Text=dt.Rows[0]["lwjkyxx"].ToString();
					txtlwktcj.Text=dt.Rows[0]["xwlwktcj"].ToString();
					txtbz.Text=dt.Rows[0]["bz"].ToString();
					
					SqlParameter[] param=new SqlParameter[]{
															   new SqlParameter("@nj",SqlDbType.NVarChar),
															   new SqlParameter("@yxsh",SqlDbType.NVarChar),
															   new SqlParameter("@zydm",SqlDbType.NVarChar),
															   new SqlParameter("@xslb",SqlDbType.NVarChar),
															   new SqlParameter("@xh",SqlDbType.NVarChar)};
					// The first four parameters get '%' and only @xh carries the student number;
					// lblxwkcjd is set from the first row's jd column only when the procedure
					// returns a row.
					param[0].Value="%";
					param[1].Value="%";
					param[2].Value="%";
					param[3].Value="%";
					param[4].Value=ts.IsNull(Request.QueryString["xh"],"").ToString();
					DataTable dt1=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"proc_xwkpjjdcx",param).Tables[0];
					if(dt1.Rows.Count>0)
						lblxwkcjd.Text=HttpUtility.HtmlEncode(dt1.Rows[0]["jd"].ToString());
					SqlParameter[] pram=new SqlParameter[]{new SqlParameter("@xh",SqlDbType.NVarChar),
															  new SqlParameter("@lb",SqlDbType.NVarChar)};
					pram[0].Value=ts.IsNull(Request.QueryString["xh"],"").ToString();
					pram[1].Value="0";
					// Only the third result set (index 2) of p_xscjcx_proc is used; its first row
					// supplies the earned credits yxxwxf and yxzxf.
					DataTable dt2=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_xscjcx_proc",pram).Tables[2];
					string zxf,xwxf;
					string sql0="";
					string sql1="";
					string sql2="";
					SqlDataReader dr;
					dr=GmisData.SqlData.ExecuteReader(DbConfig.GetSetting(),CommandType.Text,"select zydm,xsfl,nj from xj where xh=@xh",XhParams(Request.QueryString["xh"].ToString()));
					sql0=dr.GetName(0);
					sql1=dr.GetName(1);
					sql2=dr.GetName(2);
					dr.Close();
					if(dt2.Rows.Count>0)
					{
						// Both subqueries sum kcxf from py_pyjh, over all courses for zxf and over
						// xklx = '1' only for xwxf; isnull(sum,0) makes each 0 when nothing
						// matches, so dt3 always has one row.
						DataTable dt3=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select zxf=(select isnull(sum(kcxf),0) from  py_pyjh where xh=@xh),xwxf=(select isnull(sum(kcxf),0) from  py_pyjh where xh=@xh and xklx='1' ) ",XhParams(ts.IsNull(Request.QueryString["xh"],"").ToString())).Tables[0];
						zxf=dt3.Rows[0]["zxf"].ToString();
						xwxf=dt3.Rows[0]["xwxf"].ToString();
						lblyxxwxf.Text=dt2.Rows[0]["yxxwxf"].ToString();
						lblyxzxf.Text=dt2.Rows[0]["yxzxf"].ToString();
						// Remaining credits are planned minus earned, floored at zero. With xwxf
						// 18 and yxxwxf 20, d1 is -2 and lblwxxwxf shows 0; with zxf 32 and yxzxf
						// 24, d3 is 8. decimal.Parse throws FormatException on an empty or
						// non-numeric string.
						decimal d1 = decimal.Parse(xwxf) - decimal.Parse(lblyxxwxf.Text);
						decimal d3 = decimal.Parse(zxf) - decimal.Parse(lblyxzxf.Text);
						if(d3<0)
							lblwxxfzs.Text="0";
						else
							lblwxxfzs.Text=d3.ToString();
						if(d1<0)
							lblwxxwxf.Text="0";
						else 
							lblwxxwxf.Text=d1.ToString();
					}
					// fwhjg arrives as 0 when there is no review row, because of the isnull in the
					// main query.
					PageCtrl.SetDrpValue(drpkhdj,dt.Rows[0]["khdj"].ToString());
					PageCtrl.SetDrpValue(drpfwh,dt.Rows[0]["fwhjg"].ToString());
				}
			}
		}

		/// <summary>
		/// Changes only an existing zqsxdjb row for the query-string xh; with no such row the
		/// UPDATE affects nothing and nothing is inserted. khdj comes from drpkhdj, dsyj from
		/// txtdsyj, ywkhzp from txtjbyj and fwhjg from drpfwh.
		/// </summary>
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			string sql;
			sql="UPDATE zqsxdjb set khdj=@khdj,status='1',dsyj=@dsyj,ywkhzp=@ywkhzp,fwhjg=@fwhjg  where xh=@xh";
			SqlParameter[] prams=new SqlParameter[]{
													   new SqlParameter("@khdj",SqlDbType.NVarChar),
													   new SqlParameter("@dsyj",SqlDbType.NVarChar),
													   new SqlParameter("@ywkhzp",SqlDbType.NVarChar),
													   new SqlParameter("@fwhjg",SqlDbType.NVarChar),
													   new SqlParameter("@xh",SqlDbType.NVarChar)};
			prams[0].Value=drpkhdj.SelectedValue;
			prams[1].Value=txtdsyj.Text;
			prams[2].Value=txtjbyj.Text;
			prams[3].Value=drpfwh.SelectedValue;
			prams[4].Value=ts.IsNull(Request.QueryString["xh"],"").ToString();
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sql,prams);
			// The redirect follows the update, so an exception from ExecuteNonQuery stops the
			// request before the page is left.
			Response.Redirect("zqsxsh_yjsy.aspx");
		}

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so Page_Load is attached before the Load
		/// event fires.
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
			this.LinkExit.Click += new System.EventHandler(this.LinkExit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void LinkExit_Click(object sender, System.EventArgs e)
		{
			// The script is written into the response ahead of the page's rendered markup and
			// closes the window when the browser runs it.
			Page.Response.Write("<script>window.close();</script>");
		}
	}
}
