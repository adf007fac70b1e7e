/*
 * Builds the data for a side menu. Page_Load first reads the current term name into dqxq, then
 * branches on the ma query value. When ma is present it puts that module's description in Label1,
 * and it loads into ModuleList the visible second-level child modules that the logged-in user's
 * groups grant. When ma is absent it loads the user's recently logged modules into RecentLogs. The
 * DataSets are filled here and kept as protected members for the page to read.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
namespace Gmis.PageTemplate.NsoftPage
{
	/// <summary>
	/// leftmenu 的摘要说明。
	/// </summary>
	public class leftmenu : PageBaseWebControl
	{
		protected System.Web.UI.WebControls.DataList DataList1;
        protected System.Web.UI.WebControls.Label Label1;
        protected int Counter=0;
        protected string dqxq = "";
        protected DataSet ModuleList;
        protected DataSet ExtraData;
        protected DataSet RecentLogs;
		private void Page_Load(object sender, System.EventArgs e) 
		{
            dqxq = ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select termName from v_current_term"), "").ToString();

            // An absent or empty ma selects the recent-log branch.
            if (ts.IsNull(Request.QueryString["ma"], "").ToString() != "")            
            {
                Label1.Text = GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select moduledesc from t_comm_module where modulecode='" + Request.QueryString["ma"].ToString().Replace("'", "''") + "'").ToString();
                string sql = " select * from t_comm_module where ";
                sql += "  levelid=2 and toplevelid='" + Request.QueryString["ma"].ToString().Replace("'", "''") + "' and visible='1' and ";
                // Granted codes are cut to their first four characters, so a grant on a deeper
                // module such as 010203 makes its parent 0102 appear.
                sql += "  modulecode in (select distinct(left(modulecode,4)) ";
                sql += " from t_comm_groupmodule  ";
                // The user id comes from the Gmis_LoginUserId session value set at login.
                sql = sql + " where groupcode in (select groupcode from t_comm_useringroup where userid='" + ts.IsNull(Session["Gmis_LoginUserId"], "").ToString().Replace("'", "''") + "')) ";

                ModuleList = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, sql);
            }
            else
            {
                string sql1 = " select distinct  top 10 logtable,logtarget, target from ";
                // The inner query keeps the user's 100 newest log rows joined to visible modules;
                // the outer query then returns at most 10 distinct table, target and link
                // combinations from them.
                sql1 += "(select   top 100 logtable,logtarget,b.target,ldate   from ssactlog a  left join t_comm_module b on a.logtable = b.modulecode ";
                sql1 = sql1 + "where loginid='" + ts.IsNull(Session["Gmis_LoginUserId"], "").ToString().Replace("'", "''") + "' and b.visible='1' order by ldate desc) a";
                RecentLogs = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, sql1);                
            }
		}

		protected override void OnInit(EventArgs e)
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
            this.Load += new System.EventHandler(this.Page_Load);
		}
	}
}
