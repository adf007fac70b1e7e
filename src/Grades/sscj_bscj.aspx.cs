/*
 * Checks two student numbers typed on the page and then hands both to the stored procedure
 * p_sbldssdrbs_proc, whose success message reports a score transfer. Each number must exist in xj,
 * and each student's zydm must be three characters long and end in '2'. The first failed check
 * shows a message and stops. Page_Load does nothing, so all work happens in the search button
 * handler.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using LogicLayer;
using GmisData;
using System.Data.SqlClient;
namespace Gmis.Grades
{
	/// <summary>
	/// sscj_bscj 的摘要说明。
	/// </summary>
	public class sscj_bscj : PageBase
	{
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.TextBox txtssxh;
		protected System.Web.UI.WebControls.TextBox txtbsxh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region Web Form 设计器生成的代码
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
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Both lookups always run. Each returns the number itself when it exists in xj, and
			// the checks below treat an empty string as not found.
			string ssxh = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xh from xj where xh=@xh",new SqlParameter[]{new SqlParameter("@xh",txtssxh.Text)}),"").ToString();
			string bsxh = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xh from xj where xh=@xh",new SqlParameter[]{new SqlParameter("@xh",txtbsxh.Text)}),"").ToString();

			if(ssxh=="")
				PageCtrl.ShowMessage(this,"请输入正确的硕士生学号！");
			else if(bsxh=="")
				PageCtrl.ShowMessage(this,"请输入正确的博士生学号！");
			else if(ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select count(*) from xj where len(zydm)=3 and right(zydm,1)='2' and xh=@xh",new SqlParameter[]{new SqlParameter("@xh",ssxh)}),"").ToString()=="0")
				PageCtrl.ShowMessage(this,"学号为"+ssxh+"的硕士学生不是硕博连读生");
			else if(ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select count(*) from xj where len(zydm)=3 and right(zydm,1)='2' and xh=@xh",new SqlParameter[]{new SqlParameter("@xh",bsxh)}),"").ToString()=="0")
				PageCtrl.ShowMessage(this,"学号为"+bsxh+"的博士学生不是硕博连读生");
			else
			{
                SqlParameter[] parm1 = new SqlParameter[2];
                parm1[0]= new SqlParameter("@ssxh",SqlDbType.VarChar);
                parm1[1]= new SqlParameter("@bsxh",SqlDbType.VarChar);
                // The procedure receives the text box values as typed, not the looked-up ones.
                parm1[0].Value = txtssxh.Text;
                parm1[1].Value = txtbsxh.Text;
                SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_sbldssdrbs_proc",parm1);
                // No exception is caught here, so the success message appears only if the
                // procedure call returns normally.
                PageCtrl.ShowMessage(this,"成绩转入成功！");
			}
			
		}

	}
}
