/*
 * Shows the result table of the p_zjzgtj_proc stored procedure in a grid, filled on first load and
 * again on each search click.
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
using Belbedor.Common;

namespace Gmis.Faculty
{
	public class zgtj : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.DropDownList drpxq;
		protected System.Web.UI.WebControls.DropDownList drpgwlx;
		protected System.Web.UI.WebControls.DropDownList drpzy;
		protected System.Web.UI.WebControls.TextBox txtnd;
		protected System.Web.UI.WebControls.DropDownList drpyx;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				BindData();
			}
		}

		private void BindData()
		{
			// @lb is always "3" and @nd is whatever txtnd holds, so on first load the box's
			// initial text, possibly empty, is passed.
			SqlParameter[] prams = new SqlParameter[2];
			prams[0]= new SqlParameter("@lb"		,SqlDbType.NVarChar);
			prams[1]= new SqlParameter("@nd"		,SqlDbType.NVarChar);
			prams[0].Value = "3";
			prams[1].Value = txtnd.Text;
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_zjzgtj_proc",prams).Tables[0].DefaultView;
			dgData.DataSource=dv;

			// The grid keeps its page index across postbacks; if a new search returns fewer pages
			// than that index needs, DataBind throws and the catch rebinds on the last page.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}

		}

		/// <summary>
		/// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
		/// colour.
		/// </summary>
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		#region Web 窗体设计器生成的代码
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
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Reruns the procedure with the current txtnd text.
		/// </summary>
		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}
	}
}
