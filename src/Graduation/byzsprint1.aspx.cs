/*
 * Loads the xj rows whose xh is in the list that byzsprint stored in Session["byzsprintsid"], adds
 * zymc and xz from py_zy, and orders them by byzh. The rows go into ReportDataSet, and the mblx
 * query value goes into TemplateType. Both are protected fields for the page to use. The session
 * entry is removed after one read, so a reload gets no rows.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using Gmis;
using GmisData;
using System.Data.SqlClient;
namespace Gmis.Graduation
{
	public class byzsprint1 : Nsoft.Common.PageBase
	{
	
		protected System.Data.DataSet ReportDataSet;
		protected string TemplateType;

		private void Page_Load(object sender, System.EventArgs e)
		{
			TemplateType=Request.QueryString["mblx"];
			string strSql="select *,zymc=(select jc from py_zy where py_zy.zydm=xj.zydm) ";
			//学生类别为2时学制取xz字段，为9时取xzb字段
			strSql+=" , xz=(select case when xj.xslb='2' then xz when xj.xslb='9' then xzb end xz from py_zy where py_zy.zydm=xj.zydm) ";
			strSql+=" from xj ";
			if (Session["byzsprintsid"]==null)
			{
				// "where 1=2" returns an empty result that still has the same columns, so the page
				// gets a table with no rows.
				strSql+=" where 1=2";
			}
			else
			{
				strSql=strSql+" where xh in ("+Session["byzsprintsid"].ToString()+") ";
				Session.Remove("byzsprintsid");
			}
			strSql+=" order by byzh";
			ReportDataSet=SqlData.ExecuteDataset(DbConfig.GetSetting() ,CommandType. Text,strSql);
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
