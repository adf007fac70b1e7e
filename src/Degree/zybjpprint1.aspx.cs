/*
 * Print view opened by zybjpprint.aspx. It reads the query and title text left in the session,
 * runs the query into ds and then removes the keys. With no stored query, the labels stay unset
 * and ds stays the empty DataSet from its initializer.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Nsoft;


namespace Gmis.Degree
{
	public class zybjpprint1 : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Data.DataSet ds = new DataSet();
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label lblqm;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Nsoft.Common.PageBase.ts.IsNull(this.Session["zybjpPrint"],"").ToString()!="")
			{
				lblTitle.Text=this.Session["zybjpPrit_Title"] .ToString() + "__________表决票";
				lblqm.Text = this.Session["zybjpPrit_Title1"] .ToString() + "主席签名： <br><br>加盖公章";
				ds = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,this.Session["zybjpPrint"].ToString());
                 // Removing the keys makes the query run only once; a reload finds the first key
                 // empty and skips the block.
                 this.Session.Remove("zybjpPrint");
				this.Session.Remove("zybjpPrit_Title");
				this.Session.Remove("zybjpPrit_Title1");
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
