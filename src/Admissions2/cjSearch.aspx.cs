/*
 * Lets a candidate view their own exam results. The query value "lb" picks which result kind is
 * searched, and the candidate enters an exam number and an ID number. The row is fetched by exam
 * number through a SQL parameter, and the ID number is then compared in code. On a match, the
 * login panel is swapped for labels filled from that row.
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
using NsoftReport;
namespace Gmis.Admissions2
{
	/// <summary>
	/// cjSearch 的摘要说明。
	/// </summary>
	public class cjSearch : PageBase
	{
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.LinkButton cmdExit;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
		protected System.Web.UI.WebControls.TextBox txtksbh;
		protected System.Web.UI.WebControls.TextBox txtzjhm;
		protected System.Web.UI.WebControls.ImageButton btnLogin;
		protected System.Web.UI.WebControls.Panel PanLogin;
		protected System.Web.UI.WebControls.Panel PanNr;
		protected System.Web.UI.WebControls.Label lblksbh;
		protected System.Web.UI.WebControls.Label lblxm;
		protected System.Web.UI.WebControls.Label lblzy;
		protected System.Web.UI.WebControls.Label lblzzll;
		protected System.Web.UI.WebControls.Label lblwgy;
		protected System.Web.UI.WebControls.Label lblywk1;
		protected System.Web.UI.WebControls.Label lblywk2;
		protected System.Web.UI.WebControls.Label lblzf;
		protected System.Web.UI.WebControls.Label lblbmrs;
		protected System.Web.UI.WebControls.Label lblzypm;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label lblsflq;
		protected System.Web.UI.WebControls.Label lbllqlb;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{   
			this.btnLogin.Click += new System.Web.UI.ImageClickEventHandler(this.btnLogin_Click);
			this.cmdExit.Click += new System.EventHandler(this.cmdExit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack) 
				if (ts.IsNull(Request.QueryString["lb"],"").ToString()!="")
				{
					PanLogin.Visible=true;
					PanNr.Visible=false;
				}
		}

		private void btnLogin_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// An apostrophe found after the first character stops the lookup with a message. The
			// ID number gets the same check next.
			if (txtksbh.Text.IndexOf("'")>0)
				PageCtrl.ShowMessage(this,"考生编号中有非法数据!");
			else

				if (txtzjhm.Text.IndexOf("'")>0)
					PageCtrl.ShowMessage(this,"证件号码中有非法数据!");
				else
				{
					string lb=ts.IsNull(Request.QueryString["lb"],"").ToString();
					string strSql;

					// Course name and admission category come from correlated subqueries on code
					// tables. A code with no match gives null in zy or lqlb.
					strSql="select ksbh,zjhm,xm,zy=(select mc from py_zy where zydm=zs_rxcjjlb.zydm),zzll,";
					strSql+="wgy,ywk1,ywk2,zf,bmrs,zypm,tzjsdz,sflq,lqlb=(select lqlb from dm_lqlb where lqlbm=zs_rxcjjlb.lqlbm)";
					strSql+="  from zs_rxcjjlb where ksbh=@ksbh";

					// The values "sscs", "ssfs" and "sslq" limit rows to cjlb '1', '2' and '3'.
					// Any other lb adds no filter.
					if (lb=="sscs") strSql+=" and cjlb='1'";
					if (lb=="ssfs") strSql+=" and cjlb='2'";
					if (lb=="sslq") strSql+=" and cjlb='3'";

					DataTable dtResult = new DataTable();
					using (SqlConnection conn=new SqlConnection(DbConfig.GetSetting()))
					{
						SqlCommand comm=new SqlCommand(strSql,conn);
						comm.Parameters.Add(new SqlParameter("@ksbh",txtksbh.Text.Trim()));
						new SqlDataAdapter(comm).Fill(dtResult);
					}
					if (dtResult.Rows.Count>0)
					{
						// Only the first returned row is checked, by exact case-sensitive match
						// against the trimmed input.
						if (dtResult.Rows[0]["zjhm"].ToString()==txtzjhm.Text.Trim())
						{
							 PanLogin.Visible=false;
							 PanNr.Visible=true;
							 lblksbh.Text=dtResult.Rows[0]["ksbh"].ToString();
							 lblxm.Text=dtResult.Rows[0]["xm"].ToString();
							 lblzy.Text=dtResult.Rows[0]["zy"].ToString();
							 lblzzll.Text=dtResult.Rows[0]["zzll"].ToString();
							 lblwgy.Text=dtResult.Rows[0]["wgy"].ToString();
							 lblywk1.Text=dtResult.Rows[0]["ywk1"].ToString();
							 lblywk2.Text=dtResult.Rows[0]["ywk2"].ToString();
							 lblzf.Text=dtResult.Rows[0]["zf"].ToString();
							 lblbmrs.Text=dtResult.Rows[0]["bmrs"].ToString();
							 lblzypm.Text=dtResult.Rows[0]["zypm"].ToString();
							 Label1.Text=dtResult.Rows[0]["tzjsdz"].ToString();

							 lblsflq.Text=dtResult.Rows[0]["sflq"].ToString();
							 lbllqlb.Text=dtResult.Rows[0]["lqlb"].ToString();
						}
						else
						{
							 PageCtrl.ShowMessage(this.Page,"证件号码不正确!");
							 // A wrong ID number clears only that box, leaving the exam number for
							 // another try.
							 txtzjhm.Text="";
						}
						
					}
					else
					{
						PageCtrl.ShowMessage(this.Page,"考生编号不存在!");
					}
				}
		}

		private void cmdExit_Click(object sender, System.EventArgs e)
		{
			// The script goes straight into the response, so the window closes when the browser
			// renders it.
			Response.Write("<script>window.close();</script>");
		}
	}
}
