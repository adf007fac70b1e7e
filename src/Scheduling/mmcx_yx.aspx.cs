/*
 * Works like the mmcx page, with two differences. It joins xj to py_xs with an inner join and
 * matches the session unit as a substring. Its search click first checks for a matching row and
 * shows a message when there is none. A successful search runs the query twice: once to check and
 * once inside BindData.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Nsoft.Common;
namespace Gmis.Scheduling
{
	public class mmcx_yx : PageBase
	{







		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.TextBox txtxh;
		protected System.Web.UI.WebControls.DataGrid dgData;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				BindData();
			}
			
		}



		private void BindData()
		{
			DataView dv= SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,this.BuildSQL()).Tables[0].DefaultView;
			// If the stored page index is out of range, DataBind throws, and the catch rebinds on
			// the last page.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString());
			dv.Sort=ts.IsNull(Session["kckkxzsort"],"").ToString();
			dgData.PageSize=int.Parse(sPageSize);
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
		}
		public string BuildSQL()
		{
			string xwhbh=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xwhbh from py_xs where xsbh='"+Session["Gmis_LoginUserYx"].ToString()+"'"),"").ToString();
			// The inner join drops xj rows whose yxsh has no py_xs row.
			string sql="select a.xh,a.xm,a.passwd,b.xsmc from xj a,py_xs b where a.yxsh=b.xsbh";
			sql=sql+" and a.xh='"+this.txtxh.Text.Replace("'","''")+"'";
			// An empty session unit adds no unit filter at all.
			if (Session["Gmis_LoginUserYx"].ToString()!="")
				if(Session["Gmis_LoginUserYx"].ToString()!=xwhbh)
					sql=sql+" and a.yxsh in(select xsbh from py_xs where xsbh like '%"+Session["Gmis_LoginUserYx"].ToString()+"%')";
				else 
					sql=sql+" and a.yxsh in(select xsbh from py_xs where xsbh in (select xsbh from py_xs where xwhbh='"+Session["Gmis_LoginUserYx"].ToString()+"'))";
			return sql;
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
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}


		#endregion


		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			DataView dv= SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,this.BuildSQL()).Tables[0].DefaultView;
			// No row means the number does not exist or lies outside the allowed units; the grid
			// then keeps its previous contents.
			if (dv.Table.Rows.Count==0)
				PageCtrl.ShowMessage(this,"输入的学号不正确或该学生不在本院系");
			else
			BindData();
		}
	}
}
