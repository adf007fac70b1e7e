/*
 * On every request, postbacks included, sets the heading label from syspara's xxmc plus a fixed
 * suffix. It then loads the first table of stored procedure p_dsjs_fxkcx_proc_1, called without
 * parameters, into the protected field dt.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Gmis.Enrollment
{
	/// <summary>
	/// dsxk 的摘要说明。
	/// </summary>
	public class dsxk : System.Web.UI.Page
	{
		protected System.Data.DataTable dt;
		protected System.Data.DataRow row;	
		
		protected System.Web.UI.WebControls.Label lblbt;
		protected string xslb;

		private void Page_Load(object sender, System.EventArgs e)
		{
			
			lblbt.Text=PageCtrl.ExecuteScalar("select xxmc from syspara")+"研究生指导教师列表";
			DataSet mds=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.StoredProcedure,"p_dsjs_fxkcx_proc_1");
			dt=mds.Tables[0];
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
