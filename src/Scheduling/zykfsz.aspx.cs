/*
 * Keeps the zt state of each entry in py_zykfsz. On first load, every dm_yzdmb code not yet in the
 * table is added with zt '1', and then all rows are shown. Each row's radio list is not bound
 * directly; BindData selects the item that matches the row's lblzt text. cmdAdd writes each row's
 * selected value back by xh and then runs p_zykfsz_proc.
 */
namespace Gmis.Scheduling
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;

	/// <summary>
	/// zykfsz 的摘要说明。
	/// </summary>
	public class zykfsz : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.DataGrid dgData;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!this.Page.IsPostBack)
			{
				string strSql;
				// The NOT IN check makes reloading harmless: only new codes are inserted, and they
				// start with zt '1'.
				strSql= " insert into py_zykfsz(xh,gndm,gnmc,zt) select dm,dm,dmmc,'1' from dm_yzdmb where dm not in (select xh from py_zykfsz) ";
				GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text,strSql);
				BindData();
			}
		}
		private void BindData()
		{
			string strSql;
			strSql="select * from py_zykfsz";
			DataView dv;
			dv=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,strSql).Tables[0].DefaultView;

			dgData.DataSource=dv;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}

			// Each row's radio list is set from its hidden label. If no item matches, none is
			// selected.
			for(int i=0;i<dgData.Items.Count;i++)	
			{
				//获取状态
				RadioButtonList rdozt=(RadioButtonList)dgData.Items[i].FindControl("rdozt");
				Label lblzt=(Label)dgData.Items[i].FindControl("lblzt");
				for(int j=0;j<rdozt.Items.Count;j++)
					if(rdozt.Items[j].Value==lblzt.Text)
						rdozt.Items[j].Selected=true;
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
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		

		

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			// Each row is updated in a separate statement. A row with no selection gets an empty
			// zt, because SelectedValue is then "".
			for(int i=0;i<dgData.Items.Count;i++)	
			{
				RadioButtonList rdozt=(RadioButtonList)dgData.Items[i].FindControl("rdozt");
				Label lblxh=(Label)dgData.Items[i].FindControl("lblxh");
				
				string strSql;
				strSql="update py_zykfsz set zt='" + rdozt.SelectedValue.Replace("'","''") + "' where xh='" + lblxh.Text.Replace("'","''") +"'";
				GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text,strSql);
			}

			// The procedure runs only after every row's zt has been written.
			GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.StoredProcedure,"p_zykfsz_proc");
			PageCtrl.ShowMessage(this,"保存成功！");


		}




	}
}
