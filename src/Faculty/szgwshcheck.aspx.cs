/*
 * Shows one student's post application, picked by the xh and termcode query values, and lets a
 * reviewer save two opinion texts and mark the application as reviewed. On the first request,
 * Page_Load looks up the applied post's gwlx. When that is "1" it shows tdHtml and fills the
 * course labels; otherwise it hides tdHtml. BindData then fills the student and post details.
 * cmdAdd_Click writes both text boxes back with status '1' and redirects to szgwsh.aspx. BindData
 * and cmdAdd_Click call ToString on the xh and termcode query values directly, so each request
 * needs both.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Nsoft.Common;


namespace Gmis.Faculty
{
	public class szgwshcheck : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		
		protected System.Web.UI.WebControls.Label lblxh;
		protected System.Web.UI.WebControls.Label lblxm;
		protected System.Web.UI.WebControls.Label lblzy;
		protected System.Web.UI.WebControls.Label lblqzny;
		protected System.Web.UI.WebControls.Label lblgwxx;
		protected System.Web.UI.WebControls.Label lblsqgwly;
		protected System.Web.UI.WebControls.TextBox txtyjsbyj;
		protected System.Web.UI.WebControls.TextBox txtsgbmyj;
        protected System.Web.UI.HtmlControls.HtmlTableCell tdHtml;
        protected System.Web.UI.WebControls.Label lblkcmc;
        protected System.Web.UI.WebControls.Label lblzjjs;
        protected System.Web.UI.WebControls.Label lblkkxnjxq;
        protected System.Web.UI.WebControls.Label lblkkyx;
        protected System.Web.UI.WebControls.Label lblkclx;
        protected System.Web.UI.WebControls.Label lblzxs;
        protected System.Web.UI.WebControls.Label lblxs;
        protected System.Web.UI.WebControls.Label lblxf;
        protected System.Web.UI.WebControls.Label lblxkrs;
        protected System.Web.UI.WebControls.Label lblbz;
        protected System.Web.UI.WebControls.Label lbldsxm;

		/// <summary>
		/// Doubles every single quote so the value can sit inside a quoted SQL literal, and turns
		/// null into an empty string, e.g. O'Neil becomes O''Neil.
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Data loads only on the first request, so a postback does not overwrite the typed
			// opinions with stored values before cmdAdd_Click reads them.
			if (! this.Page.IsPostBack)
			{
				// A status of "2" shows a message and writes a script that sends the browser back
				// one page; the rest of this block still runs on the same request.
				if (Nsoft.Common.PageBase.ts.IsNull(Request.QueryString["status"],"").ToString() =="2")
				{
		
					PageCtrl.ShowMessage1(this,"该学生己聘用，无需审核!");
					Response.Write("<script language=javascript>history.back();</script>");

				}

					// Finds the gwlx of the post the student applied for in the given term; a
					// missing xh or termcode becomes an empty string through IsNull.
					string strsql;
					strsql="select gwlx from sz_bmgwsbb";
					strsql=strsql+" where gwid in";
					strsql=strsql+"(select gwid from sz_xsgwsqb where xh='"+SqlText(Nsoft.Common.PageBase.ts.IsNull(Request.QueryString["xh"],"").ToString())+"'";
					strsql=strsql+" and termcode='"+SqlText(Nsoft.Common.PageBase.ts.IsNull(Request.QueryString["termcode"],"").ToString())+"')";

                    // Fetches the course detail row for the same application's post from
                    // sz_bmgwsbb_zj.
                    string strsql1 = "select gwid,kcmc,zjjs,kkxnjxq,kkyx,kclx,weekxs,zxs,xf,xkrs,bz";
                    strsql1 +=" from sz_bmgwsbb_zj where gwid=(select gwid from sz_xsgwsqb where xh='" + SqlText(Nsoft.Common.PageBase.ts.IsNull(Request.QueryString["xh"], "").ToString()) + "'";
                    strsql1+=" and termcode='" + SqlText(Nsoft.Common.PageBase.ts.IsNull(Request.QueryString["termcode"], "").ToString()) + "')";
                    DataTable dt= SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strsql1).Tables[0];

					// ExecuteScalar gives the first column of the first row; no row gives null,
					// which IsNull turns into "" and so hides tdHtml.
					if (Nsoft.Common.PageBase.ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, strsql),"").ToString()=="1")
					{
                        tdHtml.Visible = true;

                        // Only the first detail row is shown; weekxs goes into lblzxs and zxs into
                        // lblxs.
                        if (dt.Rows.Count > 0)
                        {
                            lblkcmc.Text = dt.Rows[0]["kcmc"].ToString();
                            lblzjjs.Text = dt.Rows[0]["zjjs"].ToString();
                            lblkkxnjxq.Text = dt.Rows[0]["kkxnjxq"].ToString();
                            lblkkyx.Text = dt.Rows[0]["kkyx"].ToString();
                            lblkclx.Text = dt.Rows[0]["kclx"].ToString();
                            lblzxs.Text = dt.Rows[0]["weekxs"].ToString();
                            lblxs.Text = dt.Rows[0]["zxs"].ToString();
                            lblxf.Text = dt.Rows[0]["xf"].ToString();
                            lblxkrs.Text = dt.Rows[0]["xkrs"].ToString();
                            lblbz.Text = dt.Rows[0]["bz"].ToString();
                        }
					}
					else
						tdHtml.Visible = false;

				BindData();
			}
			
		}

		private void BindData()
		{

			string strSql;
			// Subselects in the column list resolve names for gwlx, yxsh, the major and dsbh; the
			// major key is the first character of xsfl followed by zydm, e.g. xsfl "1" and zydm
			// "0812" give "10812".
			strSql="select a.xh,a.gwid,a.sqgwly,a.sgbmyj,a.yjsbyj,b.xm,gwlb=(select szlb from dm_szlb where szlbm=c.gwlx),";
			strSql=strSql+"yx=(select xsmc from py_xs where xsbh=b.yxsh),c.gwxx,convert(varchar(10),sqrq,120) sqrq,";
			strSql=strSql+"zy=(select zymc from v_zy where id=left(b.xsfl,1)+b.zydm),";
			strSql=strSql+"dsxm=(select dsxm from xk_dsxx where dsbh=b.dsbh),";
			strSql=strSql+"convert(varchar(10),c.gwksrq,120) gwksrq,convert(varchar(10),c.gwjzrq,120) gwjzrq";
			strSql=strSql+" from sz_xsgwsqb a";
			// The left joins keep the application row when xj or sz_bmgwsbb has no match, leaving
			// those columns null and their labels empty.
			strSql=strSql+" left join xj b on a.xh=b.xh left join sz_bmgwsbb c on a.gwid=c.gwid where a.xh='"+SqlText(Request.QueryString["xh"].ToString())+"' and a.termcode=@termcode";

			DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,strSql,new System.Data.SqlClient.SqlParameter("@termcode",Request.QueryString["termcode"].ToString())).Tables[0];
			if(dt.Rows.Count>0)
			{
				lblxh.Text=dt.Rows[0]["xh"].ToString();
				lblxm.Text=dt.Rows[0]["xm"].ToString();
				lblzy.Text=dt.Rows[0]["zy"].ToString();
				lbldsxm.Text=dt.Rows[0]["dsxm"].ToString();
				// Style 120 with varchar(10) gives yyyy-mm-dd, and the start and end dates are
				// joined with 至.
				lblqzny.Text=dt.Rows[0]["gwksrq"].ToString()+"至"+dt.Rows[0]["gwjzrq"].ToString();
				lblgwxx.Text=dt.Rows[0]["gwxx"].ToString();
				lblsqgwly.Text=dt.Rows[0]["sqgwly"].ToString();
				// Stored opinions prefill the text boxes, so a save rewrites both fields with
				// whatever is then shown.
				txtsgbmyj.Text=dt.Rows[0]["sgbmyj"].ToString();
				txtyjsbyj.Text=dt.Rows[0]["yjsbyj"].ToString();
			}
		}


		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit, so Page_Load is attached before the
			// Load event fires.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
		

			string strSql;

			// Sets both opinions and status '1' on every row matching termcode and xh.
			strSql="Update sz_xsgwsqb set sgbmyj='"+ SqlText(txtsgbmyj.Text)+"',yjsbyj='"+ SqlText(txtyjsbyj.Text)+"',status='1' where" +
				" termcode='" + SqlText(Request.QueryString["termcode"].ToString()) 
				+ "' and xh='" + SqlText(Request.QueryString["xh"].ToString()) + "'";

			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,strSql);

 
				// After saving, the browser returns to szgwsh.aspx.
				Response.Redirect("szgwsh.aspx");
		}

		private void linkSearch_Click(object sender, EventArgs e)
		{
			// Writes a script that opens szgwshview.aspx in a new browser window.
			Response.Write("<script language=javascript>window.open('szgwshview.aspx')</script>");
		}

}
}
