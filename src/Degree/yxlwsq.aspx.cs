/*
 * Shows one student's record and stored thesis text for the student id in the query string, and
 * opens a printable version in a new window. On first load it runs two lookups keyed on that id.
 * One reads the student record, with subqueries turning code columns into names. The other reads
 * the thesis text. Each result fills its controls only when a row comes back, so an unknown id
 * leaves them blank. The print link passes the same id on as the xh parameter.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI; 
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;
namespace Gmis.Degree
{
	public class ThesisApplicationPage : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label NameLabel;
		protected System.Web.UI.WebControls.Label MajorLabel;
		protected System.Web.UI.WebControls.Label ResearchDirectionLabel;
		protected System.Web.UI.WebControls.Label DegreeLevelLabel;
		protected System.Web.UI.WebControls.Label SupervisorLabel;
		protected System.Web.UI.WebControls.Label DepartmentLabel;
		protected System.Web.UI.WebControls.Label StudentIdLabel;
		protected System.Web.UI.WebControls.LinkButton Linkbutton2;
		protected System.Web.UI.WebControls.TextBox ThesisContentTextBox;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Runs only on the first request and only for a non-empty studentid; on postbacks the
			// controls keep their values through view state.
			if(!Page.IsPostBack)
				if(ts.IsNull(Request.QueryString["studentid"],"").ToString()!="")
				{
					// The major name is looked up by the first character of xsfl joined to zydm,
					// e.g. xsfl "2A" and zydm "0101" give id "20101".
					string strSql="select xh,xm,zy=(select zymc from v_zy where id=left(xj.xsfl,1)+xj.zydm),";
					strSql+="xj.yjfx,xwjb=(select xwlx from dm_xwlx where xwlxm=xj.xwlx ),";
					strSql+="dsxm=(select dsxm from xk_dsxx where dsbh=xj.dsbh),";
					strSql+="yxmc=(select xsmc from py_xs where xsbh=xj.yxsh)";
					// Single quotes are doubled so the id stays inside the SQL string literal.
					strSql+=" from xj  where xh='"+ts.IsNull(Request.QueryString["studentid"],"").ToString().Replace("'","''")+"'";
					
					DataTable xj=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSql).Tables[0];
					DataTable lw=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,
						" select lwnr from yxlwsqb  where xh='"+ts.IsNull(Request.QueryString["studentid"],"").ToString().Replace("'","''")+"'").Tables[0];

					if(lw.Rows.Count>0)
						ThesisContentTextBox.Text=lw.Rows[0]["lwnr"].ToString();
					if(xj.Rows.Count>0)
					{
						StudentIdLabel.Text=xj.Rows[0]["xh"].ToString();
						NameLabel.Text=xj.Rows[0]["xm"].ToString();
						SupervisorLabel.Text=xj.Rows[0]["dsxm"].ToString();
						MajorLabel.Text=xj.Rows[0]["zy"].ToString();
						ResearchDirectionLabel.Text=xj.Rows[0]["yjfx"].ToString();
						DepartmentLabel.Text=xj.Rows[0]["yxmc"].ToString();
						DegreeLevelLabel.Text=xj.Rows[0]["xwjb"].ToString();
					}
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
			this.Linkbutton2.Click += new System.EventHandler(this.Linkbutton2_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Linkbutton2_Click(object sender, System.EventArgs e)
		{
			// UrlEncode leaves apostrophes unchanged, so they are turned into %27 because the URL
			// ends up inside a single-quoted script string.
			string url="yxlwsqPrint.aspx?xh="+HttpUtility.UrlEncode(ts.IsNull(Request.QueryString["studentid"],"").ToString()).Replace("'","%27");
			Response.Write("<script language=javascript>window.open('"+url+"')</script>");
		}
	}
}
