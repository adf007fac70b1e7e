/*
 * Runs the stored procedure p_py_gghxfjs for the term in the ctermcode query string inside one
 * transaction, after writing a progress table into the response. The outcome is kept in
 * returnvalue: "1" after a commit, "0" after a rollback, and empty when ctermcode is missing or is
 * not an integer.
 */
namespace Gmis.Grades
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	/// <summary>
	/// 对选修课计算规格化学分绩点
	/// </summary>
	public class gghcjjs_popwin : Nsoft.Common.PageBase
	{
		protected string returnvalue="";
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.HtmlControls.HtmlTable ProgressTable;
      
		private void Page_Load(object sender, System.EventArgs e)
		{
			int ctermcode;
			try
			{
				// A missing ctermcode becomes an empty string, which int.Parse rejects just like
				// non-numeric text; both cases show the error message and return before any
				// database work.
				ctermcode=int.Parse(Nsoft.Common.PageBase.ts.IsNull(Request.QueryString["ctermcode"],"").ToString());
			}
			catch
			{
				PageCtrl.ShowMessage(this,"当前学期设置错误,请与管理员联系解决这个问题!");
				return;
			}

			string strwin="<TABLE id='tbl1' cellSpacing='0' cellPadding='0' width='264' align='center' border='0'";
			strwin = strwin + "\tstyle='WIDTH: 264px; HEIGHT: 208px'>";
			strwin = strwin + "\t<TR>";
			strwin = strwin + "\t\t<TD vAlign='middle' align='center'>正在重新计算学生规格化成绩......<br>";
			strwin = strwin + "\t\t\t<img id='Image1' border='0' src='../Images/logo2.jpg'><br>";
			strwin = strwin + "\t\t\t<img id='Image2' border='0' src='../Images/ProgressSmall.gif'>";
			strwin = strwin + "\t\t</TD>";
			strwin = strwin + "\t</TR>";
			strwin = strwin + "</TABLE>";
			Response.Write(strwin);
			SqlConnection conn=new SqlConnection(GmisData.DbConfig.GetSetting());
			conn.Open();
			SqlTransaction sqlt=conn.BeginTransaction();
			SqlParameter[] param=new SqlParameter[1];
			param[0]=new SqlParameter("@termcode",SqlDbType.Int);
			param[0].Value=ctermcode;
			//执行一系列插入更新操作
			try
			{
				GmisData.SqlData.ExecuteNonQuery(sqlt,CommandType.StoredProcedure,"p_py_gghxfjs",param);
				sqlt.Commit();
				returnvalue="1";
			}
			catch
			{
				// Any failure in the procedure rolls back all of its changes, and the finally
				// block closes the connection on both the success and failure paths.
				sqlt.Rollback();
				returnvalue="0";
			}
			finally
			{
				conn.Close();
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
