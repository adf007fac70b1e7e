/*
 * Edits the periodic assessment record of one student, stored as a single row per student number
 * (xh) in py_xszqkhjlb. On first load the xh from the query string fills the number, the name
 * looked up in xj, and the four dropdowns and four text boxes from the existing row, if there is
 * one. Saving deletes and reinserts that row in one batch and then returns to yjszhkhlist.aspx.
 * SqlText doubles quotes in every value placed in these SQL strings.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Gmis.Graduation;
using Nsoft.Common;
using GmisData;

namespace Gmis.Graduation
{
	public class StudentAssessmentEdit : PageBase
	{
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.TextBox txtxh;
		protected System.Web.UI.WebControls.TextBox txtxm;
		protected System.Web.UI.WebControls.TextBox txtycj;
		protected System.Web.UI.WebControls.TextBox txtxgr;
		protected System.Web.UI.WebControls.TextBox txtxgrq;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator1;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.ValidationSummary valSum;
		protected System.Web.UI.WebControls.TextBox txtbz;
		protected System.Web.UI.WebControls.LinkButton LinkExit;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator3;
		protected System.Web.UI.WebControls.DropDownList drpsxzzkh;
		protected System.Web.UI.WebControls.DropDownList drpxxcjkh;
		protected System.Web.UI.WebControls.DropDownList drpkynlkh;
		protected System.Web.UI.WebControls.DropDownList drpzhkh;
		protected System.Web.UI.WebControls.TextBox txtkhjl;
		protected System.Web.UI.WebControls.TextBox txtyjscyj;
		protected System.Web.UI.WebControls.TextBox txtyxyj;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
				// If the query string has no xh value, nothing is loaded and the form opens empty.
				if (ts.IsNull(Request.QueryString["xh"],"").ToString() != "")
				{
					txtxh.Text = ts.IsNull(Request.QueryString["xh"],"").ToString();
					txtxm.Text = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xm from  xj where xh='" + SqlText(Request.QueryString["xh"].ToString()) + "'"),"").ToString();
					DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xszqkhjlb where xh='" + SqlText(ts.IsNull(Request.QueryString["xh"],"").ToString()) + "'").Tables[0];
					// Fields are read by column position 1 to 8, with column 0 taken as xh. The
					// table's column order must therefore match the value order in cmdAdd_Click.
					// If no row is found, the controls keep their defaults.
					if (dt.Rows.Count>0)
					{
						PageCtrl.SetDrpValue(this.drpsxzzkh,dt.Rows[0][1].ToString());
						PageCtrl.SetDrpValue(this.drpxxcjkh,dt.Rows[0][2].ToString());
						PageCtrl.SetDrpValue(this.drpkynlkh,dt.Rows[0][3].ToString());
						PageCtrl.SetDrpValue(this.drpzhkh,dt.Rows[0][4].ToString());
						this.txtkhjl.Text = dt.Rows[0][5].ToString();
						this.txtyxyj.Text = dt.Rows[0][6].ToString();
						this.txtyjscyj.Text = dt.Rows[0][7].ToString();
						this.txtbz.Text = dt.Rows[0][8].ToString();
					}
				}
			}
		}

		#region Web 窗体设计器生成的代码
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
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.LinkExit.Click += new System.EventHandler(this.LinkExit_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			// Deleting first and then inserting replaces any earlier row, so saving twice still
			// leaves one row for the student. With xact_abort on, an error in the insert rolls
			// back the delete as well, so the old row is not lost. The Insert...Select gives no
			// column list, so values must stay in table column order.
			string sSQL="set xact_abort on begin tran Delete from py_xszqkhjlb where xh='" + SqlText(this.txtxh.Text) + "' " +
				"Insert Into py_xszqkhjlb Select '" + SqlText(this.txtxh.Text) + "','" +
				SqlText(this.drpsxzzkh.SelectedValue) + "'," + 
				"'" + SqlText(this.drpxxcjkh.SelectedValue) + "','" +
				SqlText(this.drpkynlkh.SelectedValue) + "','" +
				SqlText(this.drpzhkh.SelectedValue) + "'," + 
				"'" + SqlText(this.txtkhjl.Text) + "','" +
				SqlText(this.txtyxyj.Text) + "','" +
				SqlText(this.txtyjscyj.Text) + "','" +
				SqlText(this.txtbz.Text) + "' commit tran set xact_abort off";

			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sSQL);
			Response.Redirect("yjszhkhlist.aspx");
		}


		private void LinkExit_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("yjszhkhlist.aspx");
		}

		/// <summary>
		/// Doubles each single quote so the value fits inside a quoted SQL literal. For example,
		/// ab'c becomes ab''c. A null value becomes an empty string.
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}
	}
}
