/*
 * Edits an existing row of xj_xsjfjlb chosen by the "id" query-string value, or creates a new one
 * when no id is given. On first load BindData fills the text boxes. With an id it reads the row
 * through BuildSQL; without one it takes xh from the query string, looks up xm in xj and defaults
 * jfrq to the current time. cmdAdd_Click writes the boxes back as an update or an insert, then
 * redirects to FeePaymentPage.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using System.Data.SqlClient;


namespace Gmis.StudentRecords
{
	public class FeePaymentEdit : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblRightID;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.RequiredFieldValidator ReqName;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator3;
		protected System.Web.UI.WebControls.ValidationSummary valSum;
		protected System.Web.UI.WebControls.TextBox txtxh;
		protected System.Web.UI.WebControls.TextBox txtxm;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtjfrq;
		protected System.Web.UI.WebControls.TextBox txtjfje;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator1;
		protected System.Web.UI.WebControls.TextBox txtbz;

		
		/// <summary>
		/// Binding only on the first request keeps the user's typed values on postback; rebinding
		/// there would overwrite the boxes before cmdAdd_Click reads them.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{	

				BindData();
			}
		}
	
		private void BindData()
		{
			// Looks up xh by id even when id is empty; in that case the else branch below replaces
			// txtxh.Text with the query-string xh.
			txtxh.Text=(string)SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xh from xj_xsjfjlb where id='"+EscapeSql(ts.IsNull(Request.QueryString["id"],"").ToString())+"'");

			if (ts.IsNull(Request.QueryString["id"],"").ToString()!="")
			{
				// The id is expected to match a row, and every field is read from the first row
				// returned.
				DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0];
				this.txtxm.Text=ts.IsNull(dt.Rows[0]["xm"],"").ToString();
				// jfrq arrives as a 10-character yyyy-mm-dd string because BuildSQL converts it
				// with style 120 and cuts off the time part.
				this.txtjfrq.Text=ts.IsNull(dt.Rows[0]["jfrq"],"").ToString();
				this.txtjfje.Text=ts.IsNull(dt.Rows[0]["jfje"],"").ToString();
				this.txtbz.Text=ts.IsNull(dt.Rows[0]["bz"],"").ToString();
			}
			else
			{
				this.txtxh.Text=ts.IsNull(Request.QueryString["xh"],"").ToString();
				this.txtxm.Text=(string)SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xm from xj where xh='"+EscapeSql(ts.IsNull(Request.QueryString["xh"],"").ToString())+"'");
				// A new record defaults to the server's current time, formatted by the request
				// thread's culture.
				this.txtjfrq.Text=System.DateTime.Now.ToString();
			}



		}
		/// <summary>
		/// xm is not a column of xj_xsjfjlb; it is fetched by a correlated subquery on xj matching
		/// the row's xh, giving the columns BindData reads.
		/// </summary>
		public string BuildSQL()
		{
			string sSql="select xh,xm=(select xm from xj where xh=xj_xsjfjlb.xh),convert(varchar(10),jfrq,120) jfrq,";

			sSql=sSql+"jfje,bz from xj_xsjfjlb where id='"+EscapeSql(ts.IsNull(Request.QueryString["id"],"").ToString())+"'";

			return sSql;
		}

		/// <summary>
		/// Doubles every single quote so a value stays inside its quoted SQL literal, e.g. O'Neil
		/// becomes O''Neil; null yields an empty string.
		/// </summary>
		private static string EscapeSql(string value)
		{
			return value==null ? "" : value.Replace("'","''");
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
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}


		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			// With an id only jfrq, jfje and bz are rewritten, and xh stays unchanged; without one
			// a new row is inserted with sfjbx fixed to '1'.
			if (ts.IsNull(Request.QueryString["id"],"").ToString()!="")
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update xj_xsjfjlb set jfrq='"+EscapeSql(txtjfrq.Text)+"',jfje='"+EscapeSql(txtjfje.Text)+"',bz='"+EscapeSql(txtbz.Text)+"' where id='"+EscapeSql(ts.IsNull(Request.QueryString["id"],"").ToString())+"'");

			else
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"insert into xj_xsjfjlb(xh,jfrq,jfje,sfjbx,bz) select '"+EscapeSql(txtxh.Text)+"','"+EscapeSql(txtjfrq.Text)+"','"+EscapeSql(txtjfje.Text)+"','1','"+EscapeSql(txtbz.Text)+"'");
			// Runs after either branch, so the user returns to the list page.
			Response.Redirect("FeePaymentPage.aspx");
		}

		
	}
}
