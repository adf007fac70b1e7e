/*
 * Shows the distinct nd values of py_pyfa in a dropdown, newest first. On the button click it runs
 * p_bsyycj_proc for the chosen value inside a transaction and reports success or failure in a
 * message.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
namespace Gmis.Grades
{
	/// <summary>
	/// bsyycjjs 的摘要说明。
	/// </summary>
	public class bsyycjjs : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.HtmlControls.HtmlTable tbl1;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DropDownList drpnj;
		protected System.Web.UI.WebControls.LinkButton btnjs;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Binding only on the first request keeps the user's selection, which a rebind on
			// postback would reset.
			if(!Page.IsPostBack)
				BindDrop();
		}
		private void BindDrop()
		{
			drpnj.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select distinct nd from py_pyfa order by nd desc").Tables[0].DefaultView;
			drpnj.DataTextField="nd";
			drpnj.DataValueField="nd";
			drpnj.DataBind();
		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit( e );
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnjs.Click += new System.EventHandler(this.btnjs_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void btnjs_Click(object sender, System.EventArgs e)
		{
			SqlConnection conn = new SqlConnection(GmisData.DbConfig.GetSetting());
			conn.Open();  
			SqlTransaction tran = conn.BeginTransaction();
			
			SqlParameter[] IValues=new SqlParameter[1];
			IValues[0]=new SqlParameter("@nj", SqlDbType.NVarChar);
			IValues[0].Value = drpnj.SelectedValue;
			try
			{
				// The procedure runs on the transaction's connection, so the commit or rollback
				// covers all of its work.
				GmisData.SqlData.ExecuteNonQuery(tran,CommandType.StoredProcedure,"p_bsyycj_proc",IValues);

				tran.Commit(); 

			}
			catch
			{
				// On any exception the work is rolled back, and the early return skips the success
				// message. The finally block still closes the connection.
				tran.Rollback();  
				PageCtrl.ShowMessage(this, "计算失败!");
				return;
			}	
			finally
			{
				conn.Close();
			}

			PageCtrl.ShowMessage(this, "计算成功!");
		}
	}
}
