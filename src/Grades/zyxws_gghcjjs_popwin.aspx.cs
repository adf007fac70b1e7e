/*
 * Runs the stored procedure p_py_gghxfjs for the term whose code arrives in the ctermcode query
 * string. First it writes a progress panel to the response, then it executes the procedure inside
 * a transaction. The outcome is recorded in returnvalue rather than shown as a message.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using GmisData;
using Nsoft;
using Nsoft.Common;

namespace Gmis.Grades
{
	/// <summary>
	/// zyxws_gghcjjs_popwin 的摘要说明。
	/// </summary>
	public class zyxws_gghcjjs_popwin : PageBase
	{
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.Image Image2;
		#region "服务器控件"
		protected System.Web.UI.HtmlControls.HtmlTable ProgressTable;
		#endregion

		#region "自定控件"
		#endregion
		/// <summary>
		/// Set to "1" when the procedure commits and "0" when it fails; it stays empty when the
		/// term code cannot be parsed.
		/// </summary>
		protected string returnvalue="";

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			int termcode;
			try
			{
				// A missing or non-integer ctermcode makes int.Parse throw; the page then shows a
				// message and returns before any database work.
				termcode=int.Parse(ts.IsNull(Request.QueryString["ctermcode"],"").ToString());
			}
			catch
			{
				PageCtrl.ShowMessage(this,"当前学期设置错误,请与管理员联系解决这个问题!");
				return;
			}

			// This local string is named Response and hides the page's Response property, which is
			// why the write below goes through this.Response.
			string Response="<TABLE id='tbl1' cellSpacing='0' cellPadding='0' width='264' align='center' border='0'";
			Response+="\tstyle='WIDTH: 264px; HEIGHT: 208px'>";
			Response+="\t<TR>";
			Response+="\t\t<TD vAlign='middle' align='center'>正在重新计算学生规格化成绩......<br>";
			Response+="\t\t\t<img id='Image1' border='0' src='../Images/logo2.jpg'><br>";
			Response+="\t\t\t<img id='Image2' border='0' src='../Images/ProgressSmall.gif'>";
			Response+="\t\t</TD>";
			Response+="\t</TR>";
			Response+="</TABLE>";
			this.Response.Write(Response);
			
			SqlConnection conn = new SqlConnection(DbConfig.GetSetting());
			conn.Open();
			SqlTransaction myTrans = conn.BeginTransaction(); 			

			SqlParameter[] paras=new SqlParameter[1];
			//学期编号
			paras[0]=new SqlParameter("@termcode",SqlDbType.Int);
			paras[0].Value=termcode;

			try
			{
				// Any exception from the procedure rolls the transaction back and is reported only
				// by setting returnvalue to "0".
				SqlData.ExecuteNonQuery(myTrans, CommandType.StoredProcedure,"p_py_gghxfjs",paras);
				myTrans.Commit();
				returnvalue="1";
			}
			catch
			{
				myTrans.Rollback();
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
