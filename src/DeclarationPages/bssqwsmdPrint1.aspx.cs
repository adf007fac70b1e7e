/*
 * Prints the list whose SQL bssqwsmdPrint saved in Session["bssqwsmdsql"], binding it once and
 * numbering the rows. The Session value is kept, so a reload reruns the same query; with no value
 * the grid stays empty.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using GmisData;
using Nsoft.Common;
using System.Web;
using System.Web.UI.WebControls;

namespace Gmis.DeclarationPages
{
	public class bssqwsmdPrint1 : PageBase
	{
		protected System.Web.UI.WebControls.DataGrid dgData;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{  
				
				if(ts.IsNull(Session["bssqwsmdsql"],"").ToString()!="")
				{
					dgData.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,Session["bssqwsmdsql"].ToString()).Tables[0].DefaultView;
					dgData.DataBind();
			
					//设定y序号
					int j=0;
					// Row numbers start at 1 and overwrite cell 0.
					for(int i=0;i<dgData.Items.Count;i++)
					{
				
						j=i;
						j=j+1;
						dgData.Items[i].Cells[0].Text=j.ToString();
					}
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
			this.dgData.ItemDataBound +=new DataGridItemEventHandler(dgData_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
 

		/// <summary>
		/// Does the same lookup as bssqwsmdPrint: up to three unit names for the applicant id in
		/// cell 1, one query per row. Four or more names set none.
		/// </summary>
		private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
		{

			Label lblwsdw1=(Label)e.Item.FindControl("lblwsdw1");
			Label lblwsdw2=(Label)e.Item.FindControl("lblwsdw2");
			Label lblwsdw3=(Label)e.Item.FindControl("lblwsdw3");
			if(lblwsdw1 !=null && lblwsdw2 !=null && lblwsdw3 !=null)
			{  
				DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select dwmc,dwdm from xk_wsdwjbxx where dwdm in(select wsdwdm from xw_bsdswsjlb where sqid='"+e.Item.Cells[1].Text+"') and dwbz='1' order by dwmc").Tables[0];
				switch(dt.Rows.Count) 
				{
					case 0:
						break;
					case 1:
						lblwsdw1.Text =dt.Rows[0]["dwmc"].ToString() ;
						break;
					case 2:
						lblwsdw1.Text =dt.Rows[0]["dwmc"].ToString();
						lblwsdw2.Text =dt.Rows[1]["dwmc"].ToString();
						break;
					case 3:
						lblwsdw1.Text =dt.Rows[0]["dwmc"].ToString();
						lblwsdw2.Text =dt.Rows[1]["dwmc"].ToString();
						lblwsdw3.Text =dt.Rows[2]["dwmc"].ToString();
						break;
				}
			}
		}
	}
}
