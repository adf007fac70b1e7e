/*
 * Binds the top menu DataList. Page_Load reads the current term name and then queries the
 * top-level modules granted to the logged-in user's groups. It appends two built-in rows: an exit
 * link to login.aspx for the top frame under code 998, and the term name in red under code 999.
 * The combined result is then bound.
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
    /// topmenu 的摘要说明。
    /// </summary>
    public class topmenu : PageBaseWebControl
    {
        protected System.Web.UI.WebControls.DataList DataList1;

        private void Page_Load(object sender, System.EventArgs e)
        {
            string curyear="";
            DataTable dt = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select * from py_tabterm where currentxq='1'").Tables[0];
            // Without a current term row curyear stays empty and row 999 shows no text.
            if (dt.Rows.Count>0)
            {
                curyear = dt.Rows[0]["termName"].ToString();
            }

            // Granted codes cut to two characters map each grant to its top-level module, for
            // example 0102 to 01.
            string sql = "select * from t_comm_module where modulecode in (select distinct(left(modulecode,2)) from t_comm_groupmodule ";
            sql = sql + "  where groupcode in (select groupcode from t_comm_useringroup where userid='" + ts.IsNull(Session["Gmis_LoginUserId"], "").ToString().Replace("'", "''") + "')) ";
            // Each union row must list the same columns, in the same order, as t_comm_module,
            // because the first part uses select *.
            sql += " union select '998' modulecode, '<a href=login.aspx Target=_top><font size=2 color=Black>退出系统</font></a>' moduledesc,";
            sql += "'' [filename],''imagename,'' target,'1' levelid,'' toplevelid,'1' visible,'0' state ";
            sql = sql + " union select '999' modulecode, '<a href=# ><font size=2 color=red>" + curyear.ToString().Replace("'", "''") + "</font></a>' moduledesc,";
            // String ordering puts 998 and 999 after numeric two-character codes such as 01 or 99.
            sql += "'' [filename],''imagename,'' target,'1' levelid,'' toplevelid,'1' visible,'0' state order by modulecode";
            DataSet ds = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, sql);                                 
            DataList1.DataSource = ds.Tables[0].DefaultView;
            DataList1.DataBind();            
        }

        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            InitializeComponent();
            base.OnInit(e);
        }


        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }


        #endregion
    }
}
