/*
 * Checks whether the logged-in user may open the current page. It takes the page name from the raw
 * URL and looks for a module in t_comm_module whose target contains that name. If one exists, it
 * repeats the lookup limited to modules granted to the user's groups and redirects to noright.htm
 * when that finds nothing. Pages matching no module are not checked.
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
namespace Gmis.Enrollment.dskyInfo
{
	/// <summary>
	/// dskyTop 的摘要说明。
	/// </summary>
	public class dskyTop : PageBase
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;

		private void Page_Load(object sender, System.EventArgs e)
		{
			string strUrl;
			string[] url;
			string sql,str;
			strUrl=Request.RawUrl;
			url=strUrl.Split('/');
			// For /a/b/dskyInfo1.aspx?id=5 the last segment is dskyInfo1.aspx?id=5, which the next
			// step cuts to dskyInfo1.aspx.
			strUrl=url[url.Length-1];
			if (strUrl.IndexOf("?")>0)
				strUrl=strUrl.Substring(0,strUrl.IndexOf("?"));
		
			sql="";
			sql+="select modulecode from t_comm_module ";
			sql=sql+"  where PATINDEX('%"+strUrl.Replace("'","''")+"%',target)>0  ";
			str=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text ,sql),"").ToString();
			if (str!="")
			{
				// Appends to the same query, so the second lookup keeps the target match and adds
				// the group condition.
				sql=sql+ " and modulecode in (select modulecode from t_comm_groupmodule where groupcode in (select groupcode " ;
				sql=sql+" from t_comm_useringroup where userid='"+ts.IsNull(Session["Gmis_LoginUserId"],"").ToString().Replace("'","''")+"'))";
				str=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text ,sql),"").ToString();
				if (str=="")
					Response.Redirect(UrlBase + "/noright.htm");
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
