/*
 * Lets a user choose which term is the current one. On first load it fills the drop-down with
 * terms from the one in v_current_term onward, newest first, and shows the name of the term
 * flagged currentxq='1'. The button click then runs four separate commands in order: it clears
 * every current flag, flags the chosen termcode, resets zczt from '1' to '0' in xj, and runs the
 * stored procedure p_xqszgxkckk_proc.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Nsoft.Common;

namespace Gmis.SysMsg
{
	public class setcurrterm : PageBase
	{

		protected DropDownList drpterm;
		#region Web 窗体设计器生成的代码
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.Label lbldqxq;
		protected System.Web.UI.WebControls.ImageButton btnSearch;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if( !Page.IsPostBack)
			{
				// If v_current_term returns no row, isnull turns the lower bound into 0, so terms
				// are listed from termcode 0 upward.
				drpterm.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_tabterm where termcode >= isnull((select termcode from v_current_term),0) order by termcode desc ").Tables[0].DefaultView;
				drpterm.DataTextField = "termname";
				drpterm.DataValueField = "termcode";
				drpterm.DataBind();

				// When the user cancels the browser confirm, it returns false and the postback,
				// and so btnSearch_Click, never runs.
				this.btnSearch.Attributes.Add("onclick","return confirm('如果修改后学生的注册状态,将该为未注册,是否确定')");
				
				DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select termName from py_tabterm where currentxq='1'").Tables[0];
				// Only the first row is shown, so if several terms are flagged, the label names
				// one of them.
				if(dt.Rows.Count>0)
					lbldqxq.Text=dt.Rows[0]["termName"].ToString();
			}
		}

		protected override void OnInit(EventArgs e)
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
			// With no term selected, the method returns before changing anything.
			if( drpterm.SelectedValue=="")
				return;
			SqlConnection _conn = new SqlConnection(DbConfig.GetSetting());
			try
			{
				//将以前的当前学期全部取消
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text," update py_tabterm set currentxq='0' where currentxq='1' ");
				SqlParameter[] parms=new SqlParameter[1];
				parms[0]=new SqlParameter("@termcode",drpterm.SelectedValue);
				// The chosen termcode is sent as a parameter and is not built into the SQL text.
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text," update py_tabterm set currentxq='1' where termcode=@termcode",parms);
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text," update xj set zczt='0' where zczt='1'");
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_xqszgxkckk_proc");
				PageCtrl.ShowMessage(this,"设置成功");
			}
			catch(Exception ex)
			{
				// Any exception from one of the commands stops the rest, and its message is shown
				// to the user.
				PageCtrl.ShowMessage(this,"设置失败! " + ex.Message);
			}
		}

	}
}
