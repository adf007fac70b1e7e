/*
 * Shows one student's post application for a term, named by the xh and termcode query parameters,
 * and records the interview outcome. BindData loads the row into labels and text boxes on first
 * load. cmdAdd_Click writes the decision, interview notes and reason, then returns to szgwms.aspx,
 * which restores its filters from session.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;

namespace Gmis.Faculty
{
	public class szgwmscheck : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.Label lblxh;
		protected System.Web.UI.WebControls.Label lblxm;
		protected System.Web.UI.WebControls.Label lblzy;
		protected System.Web.UI.WebControls.Label lbldsxm;
		protected System.Web.UI.WebControls.Label lblqzny;
		protected System.Web.UI.WebControls.Label lblgwxx;
		protected System.Web.UI.WebControls.Label lblsqgwly;
		protected System.Web.UI.WebControls.TextBox txtsgbmyj;
		protected System.Web.UI.WebControls.TextBox txtmsjl;
		protected System.Web.UI.WebControls.TextBox txtwtgyy;
		protected System.Web.UI.WebControls.RadioButton rdotg;
		protected System.Web.UI.WebControls.RadioButton btntg1;
		protected System.Web.UI.WebControls.TextBox txtyjsbyj;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
				// status comes from the list page's grid; "2" shows a message and writes a script
				// that sends the browser back, while BindData below still runs for this response.
				if(ts.IsNull(Request.QueryString["status"],"").ToString()=="2")
				{
					PageCtrl.ShowMessage1(this,"该学生己聘用!");
					Response.Write("<script language=javascript>history.back();</script>");
				}
				BindData();
			}
		}

		/// <summary>
		/// Doubles single quotes, so a value placed in a quoted SQL literal stays one literal; null
		/// stays null.
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		private void BindData()
		{
			string strWhere = "select a.xh,a.gwid,a.sqgwly,a.sgbmyj,a.yjsbyj,a.msjl,a.wlyyy,b.xm,gwlb=(select szlb from dm_szlb where szlbm=c.gwlx),";
			strWhere += "yx=(select xsmc from py_xs where xsbh=b.yxsh),c.gwxx,convert(varchar(10),sqrq,120) sqrq,";
			strWhere += "zy=(select zymc from v_zy where id=left(b.xsfl,1)+b.zydm),";
			strWhere += "dsxm=(select dsxm from xk_dsxx where dsbh=b.dsbh),";
			// Style 120 with varchar(10) keeps only the yyyy-mm-dd part of the start and end
			// dates.
			strWhere += "convert(varchar(10),c.gwksrq,120) gwksrq,convert(varchar(10),c.gwjzrq,120) gwjzrq";
			strWhere += " from sz_xsgwsqb a";
			// A missing xh or termcode parameter makes ToString throw. xh is written into the text
			// as a literal, while termcode goes in as the @termcode parameter.
			strWhere=strWhere+ " left join xj b on a.xh=b.xh left join sz_bmgwsbb c on a.gwid=c.gwid where a.xh='"+SqlText(Request.QueryString["xh"].ToString())+"' and a.termcode=@termcode";
			System.Data.DataTable dt=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,strWhere,new System.Data.SqlClient.SqlParameter("@termcode",Request.QueryString["termcode"].ToString())).Tables[0];
			// Only the first row is shown; with no rows the controls keep their markup values.
			if(dt.Rows.Count>0)
			{
				this.lblxh.Text=dt.Rows[0]["xh"].ToString();
				this.lblxm.Text=dt.Rows[0]["xm"].ToString();
				this.lblzy.Text=dt.Rows[0]["zy"].ToString();
				this.lbldsxm.Text=dt.Rows[0]["dsxm"].ToString();
				// The period label joins the start and end dates with 至.
				this.lblqzny.Text=dt.Rows[0]["gwksrq"].ToString()+"至"+dt.Rows[0]["gwjzrq"].ToString();
				this.lblgwxx.Text=dt.Rows[0]["gwxx"].ToString();
				this.lblsqgwly.Text=dt.Rows[0]["sqgwly"].ToString();
				this.txtsgbmyj.Text=dt.Rows[0]["sgbmyj"].ToString();
				this.txtyjsbyj.Text=dt.Rows[0]["yjsbyj"].ToString();
				this.txtmsjl.Text=dt.Rows[0]["msjl"].ToString();
				this.txtwtgyy.Text=dt.Rows[0]["wlyyy"].ToString();
			}
		}
		#region Web 窗体设计器生成的代码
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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			string status="";
			string sfpy="";
			// Checking rdotg records status '2' and sfpy '1'. Otherwise it records status '1' and
			// sfpy '0', which keeps the row on szgwms.aspx's default list of status '1'.
			if(rdotg.Checked)
			{
				status="2";
				sfpy="1";
			}
			else
			{
				status="1";
				sfpy="0";
			}
			// pyrq is the server's current date as yyyy-MM-dd. The where clause matches only term
			// and student, so every application of that student in that term gets the same values.
			string strWhere="Update sz_xsgwsqb set status='"+status+"',msjl='"+SqlText(this.txtmsjl.Text)
				+"',"
				+ "pyrq='"+System.DateTime.Now.ToString("yyyy-MM-dd")+"',sfpy='"+sfpy
				+"',wlyyy='"+SqlText(this.txtwtgyy.Text)
				+"' where termcode='"+SqlText(Request.QueryString["termcode"].ToString())+"' and xh='"+SqlText(Request.QueryString["xh"].ToString())+"'";
			GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text,strWhere);
			// The list page restores its term and type from the session values it saved before
			// coming here.
			Response.Redirect("szgwms.aspx");
		}
	}
}
