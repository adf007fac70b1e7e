/*
 * Shows tab 7 of a student's record: the courses in the student's plan with their credits and
 * hours, plus a header line of totals. One batch of two SELECT statements, both filtered by the
 * studentid query value, returns the course rows as the first table and the totals as the second.
 * The exit button behaves as on the other tabs, returning to a vetted returnPage or closing the
 * window.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using LogicLayer;
using GmisData;
namespace Gmis.Student
{
	/// <summary>
	/// student_info7 的摘要说明。
	/// </summary>
	public class student_info7:PageBase
	{
		protected DataGrid dgData;
		protected System.Web.UI.WebControls.ImageButton cmdExit;
        protected System.Web.UI.WebControls.Label lbltitle;
        protected System.Web.UI.WebControls.Label lblNum;
        protected student_infotab student_infotab1;

        private void Page_Load(object sender, System.EventArgs e)
        {
            student_infotab1.SetHotTab(7);
			PageCtrl.EnterCtrl(this,ts.IsNull(Request.QueryString["Action"],"").ToString());
            
            string sql = "";
            // Plan rows with xklx '1' are labelled 学位课 and every other value 非学位课. Hours missing
            // in py_kc show as 0.
            sql = sql + " select case a.xklx when '1' then  '学位课' else '非学位课' end xklx,a.kcbh,b.kcmc,b.kcxf,";
            sql = sql + " isnull(b.kczxs,0) kcxs,a.xxxq,a.bz from py_pyjh a left join py_kc b on a.kcbh=b.kcbh where";
            sql = sql + " xh=@xh order by xklx desc";

            // The two statements need no separator, and the batch returns two result sets, read
            // below as Tables[0] and Tables[1].
            sql = sql + " select ";
            // Counts and credits are split by xklx 1 and 0, while zxf sums every row, so a row
            // with any other xklx value adds only to the total. An aggregate without GROUP BY
            // always returns one row, so Rows[0] exists. With no plan rows its sums are NULL and
            // show as empty text.
            sql = sql + " sum(case when xklx=1 then 1 else 0 end) xwknum,";
            sql = sql + " sum(case when xklx=1 then kcxf else 0 end) xwkxf,";
            sql = sql + " sum(case when xklx=0 then 1 else 0 end) fxwknum,";
            sql = sql + " sum(case when xklx=0 then kcxf else 0 end) fxwkxf,";
            sql = sql + " sum(kcxf) zxf";
            sql = sql + " from py_pyjh where xh=@xh";
            DataSet ds = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql, new SqlParameter[]{ new SqlParameter("@xh", ts.IsNull(Request.QueryString["studentid"], "").ToString()) });
            DataTable dt_header = ds.Tables[1];
            DataView dv = ds.Tables[0].DefaultView;

            dgData.DataSource = dv;
            // If binding fails, for example because CurrentPageIndex points past the pages of the
            // new data, the grid moves to its last page and binds again.
            try
            {   dgData.DataBind();   }
            catch
            {
                dgData.CurrentPageIndex = dgData.PageCount - 1;
                dgData.DataBind();
            }
            // Counts all course rows, not only those on the current grid page; 12 rows gives
            // (共:12门).
            lblNum.Text = "(共:" + dv.Table.Rows.Count.ToString() + "门)";
            lbltitle.Text = "总学分:" + dt_header.Rows[0]["zxf"].ToString();
            lbltitle.Text += " 学位课:" + dt_header.Rows[0]["xwknum"].ToString() + "门," + dt_header.Rows[0]["xwkxf"].ToString() + "学分";
            lbltitle.Text += " 非学位课:" + dt_header.Rows[0]["fxwknum"].ToString() + "门," + dt_header.Rows[0]["fxwkxf"].ToString() + "学分";
        }

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.cmdExit.Click += new System.Web.UI.ImageClickEventHandler(this.cmdExit_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

 
        private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Redirects only to a returnPage that passes IsLocalUrl. Any other value, or no value,
            // closes the window instead.
            if (Request.QueryString["returnPage"] != null && IsLocalUrl(Request.QueryString["returnPage"].ToString()))
            {
                string returnPage = Request.QueryString["returnPage"].ToString();
                Response.Redirect(returnPage, true);
            }
            else
            {
                Response.Write("<script language=javascript>window.close();</script>");
            }
        }

        /// <summary>
        /// Rejects empty input, control characters, and values starting with "//", "/\" or "\"
        /// after trimming. It then accepts only what Uri.TryCreate parses as a relative URI.
        /// </summary>
        private static bool IsLocalUrl(string url)
        {
            if (string.IsNullOrEmpty(url))
                return false;
            foreach (char c in url)
                if (c < ' ')
                    return false;
            string u = url.Trim();
            if (u.StartsWith("//") || u.StartsWith("/\\") || u.StartsWith("\\"))
                return false;
            Uri parsed;
            return Uri.TryCreate(u, UriKind.Relative, out parsed);
        }
	}
}
