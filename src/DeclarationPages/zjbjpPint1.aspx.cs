/*
 * Runs the SQL that zjbjpPint saved in Session["bdzjbjpPrint"], keeps the result in the ds field,
 * and stamps today's date on lblprinttime.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using GmisData;
using Nsoft.Common;
using System.Web;

namespace Gmis.DeclarationPages
{
	public class zjbjpPint1 : PageBase
	{
		protected DataSet ds =new DataSet();
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label lblprinttime;
		protected System.Web.UI.WebControls.Label Label3;
		 

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				if(ts.IsNull(Session["bdzjbjpPrint"],"").ToString()!="")
				{
					ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,Session["bdzjbjpPrint"].ToString());
					// The key is removed right after use. A refresh therefore finds no SQL, leaves
					// ds empty and leaves the date label unset.
					Session.Remove("bdzjbjpPrint");
					lblprinttime.Text=System.DateTime.Now.ToString("yyyy-MM-dd");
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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
 
	}
}
