/*
 * Shows one student's post assessment record, chosen by the xh, termcode and optional gwid
 * query-string values, and saves the reviewer's results back to it. BindDrop fills the grade list
 * before BindData, so the stored grade can be selected. Both run only on the first request, so on
 * the save postback the entered values remain in the controls for cmdAdd_Click. cmdAdd_Click
 * updates the same row with status '1' and returns to PostAssessmentPage, whose list filters rows
 * by that status.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Web.UI.WebControls;
using GmisData;
using Nsoft.Common;

namespace Gmis.Faculty
{
	/// <summary>
	/// PostAssessmentEditPage 岗位考核评定
	/// </summary>
	public class PostAssessmentEditPage : PageBase
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.Label lblStudentId;
		protected System.Web.UI.WebControls.Label lblStudentName;
		protected System.Web.UI.WebControls.Label lblMajor;
		protected System.Web.UI.WebControls.Label lblPeriod;
		protected System.Web.UI.WebControls.Label lblPostType;
		protected System.Web.UI.WebControls.Label lblDuties;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.DropDownList drpGrade;
		protected System.Web.UI.WebControls.DropDownList drpAnnualStatus;
		protected System.Web.UI.WebControls.TextBox txtOtherComments;
		protected System.Web.UI.WebControls.TextBox txtRemark;
		protected System.Web.UI.WebControls.TextBox txtTotalScore;

		#region Page_Load
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}
		#endregion 

		#region BindDrop
		//绑定字典对象
		private void BindDrop()
		{
		
			// Grade items display dmmc and carry dm, the code that is saved into pjdj.
			drpGrade.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
				"select * from dm_szkhdj order by dm");
			drpGrade.DataTextField="dmmc";
			drpGrade.DataValueField="dm";
			drpGrade.DataBind();

		}
		#endregion 

		#region BindData
		/// <summary>
		/// 绑定数据列表
		/// </summary>
		private void BindData()
		{
			//建立SQL语句
			string strSql="select a.xh,a.gwid,a.zhpj,a.pjdj,a.nfsr,a.qtjy,a.bz,b.xm,gwlb=(select szlb from dm_szlb where szlbm=c.gwlx),";
			strSql +="yx=(select xsmc from py_xs where xsbh=b.yxsh),c.gwzgnr,";
			strSql +="zy=(select zymc from v_zy where id=left(b.xsfl,1)+b.zydm),";
			strSql+="convert(varchar,zhpj),";
			strSql+="convert(varchar(10),c.gwksrq,120) gwksrq,convert(varchar(10),c.gwjzrq,120) gwjzrq";
			strSql +=" from sz_xsgwkhb a";
			// Student number and term are embedded as escaped literals, while gwid goes through
			// the @gwid parameter.
			strSql=strSql+" left join xj b on a.xh=b.xh left join sz_bmgwsbb c on a.gwid=c.gwid where a.xh='"+SqlEscape((ts.IsNull(Request.QueryString["xh"],"")).ToString())+"'";
			strSql=strSql+" and a.termcode='"+SqlEscape((ts.IsNull(Request.QueryString["termcode"],"")).ToString())+"'";
			// Without gwid the condition is left out and the parameter passed below is not
			// referenced, so several posts of that student and term can match; only the first row
			// is shown.
			if((ts.IsNull(Request.QueryString["gwid"],"")).ToString()!="")
				strSql=strSql+" and a.gwid=@gwid";

	
			//执行查询
			DataSet ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql,new System.Data.SqlClient.SqlParameter("@gwid",(ts.IsNull(Request.QueryString["gwid"],"")).ToString()));
			DataTable dt=ds.Tables[0];
			// When no row matches, the labels and inputs keep their markup values, and saving
			// still runs the update with the same keys.
			if(dt.Rows.Count>0)
			{
			lblStudentId.Text=dt.Rows[0]["xh"].ToString();
			lblStudentName.Text=dt.Rows[0]["xm"].ToString();
			lblMajor.Text=dt.Rows[0]["zy"].ToString();
			lblPostType.Text=dt.Rows[0]["gwlb"].ToString();
			// The period reads start date, "至", end date, each in yyyy-mm-dd form from convert
			// style 120.
			lblPeriod.Text=dt.Rows[0]["gwksrq"].ToString()+"至"+dt.Rows[0]["gwjzrq"].ToString();
			lblDuties.Text=dt.Rows[0]["gwzgnr"].ToString();
			txtTotalScore.Text=dt.Rows[0]["zhpj"].ToString();
			PageCtrl.SetDrpValue(drpGrade,dt.Rows[0]["pjdj"].ToString());
			PageCtrl.SetDrpValue(drpAnnualStatus,dt.Rows[0]["nfsr"].ToString());
			txtOtherComments.Text=dt.Rows[0]["qtjy"].ToString();
			txtRemark.Text=dt.Rows[0]["bz"].ToString();
			}

		}
		#endregion 

		#region SqlEscape
		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		private static string SqlEscape(string value)
		{
			return value==null?"":value.Replace("'","''");
		}
		#endregion 

		#region 事件

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			//保存考核结果
			string strGwid=(ts.IsNull(Request.QueryString["gwid"],"")).ToString();
			// Every entered value is escaped and quoted, so the score is written as the text box
			// holds it, e.g. 85.5 as '85.5'.
			string strSql="update sz_xsgwkhb set zhpj='"+SqlEscape(txtTotalScore.Text)+"',";
			strSql=strSql+"pjdj='"+SqlEscape(drpGrade.SelectedValue)+"',nfsr='"+SqlEscape(drpAnnualStatus.SelectedValue)+"',";
			strSql=strSql+"qtjy='"+SqlEscape(txtOtherComments.Text)+"',bz='"+SqlEscape(txtRemark.Text)+"',status='1'";
			// The where clause uses the same query-string keys as BindData, so it targets the
			// displayed row, or every row of that student and term when gwid is empty.
			strSql=strSql+"where xh='"+SqlEscape((ts.IsNull(Request.QueryString["xh"],"")).ToString())+"'";
			strSql=strSql+" and termcode='"+SqlEscape((ts.IsNull(Request.QueryString["termcode"],"")).ToString())+"'";
			if(strGwid!="")
				strSql=strSql+" and gwid=@gwid";
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strSql,new System.Data.SqlClient.SqlParameter("@gwid",strGwid));
			// PostAssessmentPage restores its term and post type selections from the Session
			// values it saved before redirecting here.
			Response.Redirect("PostAssessmentPage.aspx");
		}

		#endregion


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
	}
}
