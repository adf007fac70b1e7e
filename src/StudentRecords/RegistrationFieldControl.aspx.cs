/*
 * Shows every xxlr_zdkz row with two radio lists and writes the chosen values back to sfyx and
 * sfbt when cmdAdd is clicked. The grid is filled only on the first request. On the save postback
 * the rows and selections therefore come from view state, and cmdAdd_Click reads what the user
 * picked.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
namespace Gmis.StudentRecords
{
	public class RegistrationFieldControl : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.DataGrid dgData;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)BindData();
		}
		private static string SqlText(string value)
		{
			if(value==null)return "";
			return value.Replace("'","''");
		}
		private void BindData()
		{
			string sql="select * from xxlr_zdkz order by xh";
			DataView dv=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,sql).Tables[0].DefaultView;
			dgData.DataSource=dv;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// If the current page index exceeds the page count, this falls back to the last
				// page and binds again.
				dgData.CurrentPageIndex = dgData.PageCount -1;
				dgData.DataBind();
			}
			// In each row, selects the rdozt and rdozt1 items whose Value equals the lblzt and
			// lblzt1 text; when nothing matches, the list is left with no selection.
			for(int i=0;i<dgData.Items.Count;i++)
			{
				RadioButtonList rdo=(RadioButtonList)dgData.Items[i].FindControl("rdozt");
				RadioButtonList rdo1=(RadioButtonList)dgData.Items[i].FindControl("rdozt1");
				Label lblzt=(Label)dgData.Items[i].FindControl("lblzt");
				Label lblzt1=(Label)dgData.Items[i].FindControl("lblzt1");
				for (int j=0;j<rdo.Items.Count;j++)
				{
					if(rdo.Items[j].Value==lblzt.Text)rdo.Items[j].Selected=true;
				}
				for (int j=0;j<rdo1.Items.Count;j++)
				{
					if(rdo1.Items[j].Value==lblzt1.Text)rdo1.Items[j].Selected=true;
				}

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

		/// <summary>
		/// Issues one UPDATE per grid row, keyed by lblxh. A list with nothing selected writes an
		/// empty string, since its SelectedValue is then empty, and a failure part-way leaves the
		/// earlier rows already saved.
		/// </summary>
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			for(int i=0;i<dgData.Items.Count;i++)
			{
				RadioButtonList rdo=(RadioButtonList)dgData.Items[i].FindControl("rdozt");
				RadioButtonList rdo1=(RadioButtonList)dgData.Items[i].FindControl("rdozt1");
				Label lblxh=(Label)dgData.Items[i].FindControl("lblxh");
			
				string sql;
				sql="update xxlr_zdkz set sfyx='"+SqlText(rdo.SelectedValue)+"' ,sfbt='"+SqlText(rdo1.SelectedValue)+"' where xh='"+SqlText(lblxh.Text)+"'";
				GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text,sql);
			}
			PageCtrl.ShowMessage(this,"保存成功！");
		}
	}
}
