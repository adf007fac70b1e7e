/*
 * Print view of the rows that StudentTechEntry lists for the query-string xh, bound once on the
 * first load. The header shows the HTML-encoded xh and the xm looked up in xj.
 */
namespace Pyxx.Personal
{
    using GmisData;
    using Nsoft.Common;
    using System;
    using System.Data;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class StudentTechEntryPrint : PageBase
    {
        protected DataGrid dgData;
        protected Label lblxm;
        protected Label lblxh;

        private static string SqlText(string value)
        {
            return (value ?? "").Replace("'", "''");
        }

        /// <summary>
        /// Reads the Session "page" index shared with the other pages, so the print grid opens on
        /// whatever page they last stored. The catch drops back to the last page when that index is
        /// too large.
        /// </summary>
        private void BindData()
        {
            DataView defaultView = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, this.BuildSQL()).Tables[0].DefaultView;
            this.dgData.CurrentPageIndex = int.Parse(ts.IsNull(this.Session["page"], "0").ToString());
            this.dgData.PageSize = int.Parse(PageBase.sPageSmallSize);
            this.dgData.DataSource = defaultView;
            try
            {
                this.dgData.DataBind();
            }
            catch
            {
                this.dgData.CurrentPageIndex = this.dgData.PageCount - 1;
                this.dgData.DataBind();
            }
        }

        public string BuildSQL()
        {
            // Same query as the entry page, except that sfhzl values other than 1 print as a blank
            // cell.
            string cmdText = "select id,xh,convert(varchar(10),hjsj,20) hjsj,pm,cgmc,hjjb=(select lwhjjb from dm_lwhjjb where xw_lwcghjqk.hjjb=dm_lwhjjb.lwhjjbm),hjdc=(select lwhjdc from dm_lwhjdc where xw_lwcghjqk.hjdc=dm_lwhjdc.lwhjdcm),case when sfhzl=1 then '是' else '' end sfhzl,bz from xw_lwcghjqk where xh='" + SqlText(ts.IsNull(base.Request.QueryString["xh"], "").ToString()) + "'";
            return cmdText;
        }

        private void InitializeComponent()
        {
            base.Load += new EventHandler(this.Page_Load);
        }

        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        private void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                this.BindData();
                lblxh.Text = this.Server.HtmlEncode(ts.IsNull(base.Request.QueryString["xh"], "").ToString());
                // Convert.ToString turns a null scalar into "", so an xh with no xj row leaves the
                // name label empty.
                lblxm.Text = Convert.ToString(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select xm from xj where xh='" + SqlText(ts.IsNull(base.Request.QueryString["xh"], "").ToString()) + "'"));
            }
        }
    }
}
