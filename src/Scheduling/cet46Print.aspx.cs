/*
 * Builds script text for a printing control: it logs in, opens a sheet template, makes one sheet
 * per 23 result rows, fills header and row cells, and asks for a print preview. The query and
 * header values come from session keys. Each key is removed at the end of every load, so a reload
 * finds no query and emits only the login call.
 */
using System;
using LogicLayer;
using GmisData;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Text;


namespace Gmis.Scheduling
{
	/// <summary>
	/// cet46print 的摘要说明。
	/// </summary>
	public class cet46print : Nsoft.Common.PageBase
	{ 
		/// <summary>
		/// Holds all the generated calls as one string, built during Page_Load.
		/// </summary>
		protected StringBuilder ScriptBuilder=new StringBuilder();

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			Int32 i=0,j,k,l;
            ScriptBuilder.Append("  cWeb.Login( '示例单位报表','','LICENSE_SERIAL','LICENSE_KEY');");
			if(ts.IsNull(Session["cet46sql"],"").ToString()!="")
			{
				DataTable adt = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,Session["cet46sql"].ToString()).Tables[0];

				//open template
				ScriptBuilder.Append("cWeb.OpenFile('" + Nsoft.Common.PageBase.UrlBase + "/celltemplate/cet46.cll','');");
				// k counts full 23-row sheets and l the leftover rows. For 50 rows, k=2 and l=4,
				// so the script inserts 2 sheets and copies sheet 0 into sheets 1 and 2, giving
				// three sheets. For 46 rows, l=0, so k drops to 1 and a single copy gives two
				// sheets. For 0 rows, no sheet is added.
				k=adt.Rows.Count/23;
				l=adt.Rows.Count%23;
				if(l>0)
				{
					if(k>0)
						ScriptBuilder.Append("cWeb.InsertSheet(1,"+k+");");
					for(i=1;i<adt.Rows.Count/23+1;i++)
						ScriptBuilder.Append("cWeb.CopySheet("+i+",0);");
				}
				else
				{
					if(k>0)
					{
						k=k-1;//插入少一个表，所以要-1
						ScriptBuilder.Append("cWeb.InsertSheet(1,"+k+");");
					}
                    
					for(i=1;i<adt.Rows.Count/23;i++)
						ScriptBuilder.Append("cWeb.CopySheet("+i+",0);");
				}

				// Row i goes to sheet i/23. For example, row 47 goes to sheet 2.
				for(i=0;i<adt.Rows.Count;i++)
				{
					j=i/23;
						ScriptBuilder.Append("cWeb.SetCurSheet("+j+");");
					// The header cells are filled once per sheet, on the first row that lands on
					// it. The placeholder text is stripped from two of them.
					if(i%23==0)
					{
						ScriptBuilder.Append("cWeb.SetCellString(3,3,"+j+",'"+ Session["cet46xq"].ToString() +"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(6,3,"+j+",'"+ Session["cet46yx"].ToString().Replace("--请选择--","") +"'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(3,4,"+j+",'"+ Session["cet46yz"].ToString().Replace("--请选择--","")+"'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(6,4,"+j+",'"+ Session["cet46jb"].ToString() +"'); ");
                        l = 6;
					}
					l = 6+i%23;
					// JsEscape keeps quotes and backslashes in the data from ending the quoted
					// script argument.
					ScriptBuilder.Append("cWeb.SetCellString(2,"+l+","+j+",'"+JsEscape(adt.Rows[i]["xh"])+"'); ");
					ScriptBuilder.Append("cWeb.SetCellString(3,"+l+","+j+",'"+JsEscape(adt.Rows[i]["xm"])+"'); ");
					ScriptBuilder.Append("cWeb.SetCellString(4,"+l+","+j+",'"+JsEscape(adt.Rows[i]["zymc"])+"'); ");
					ScriptBuilder.Append("cWeb.SetCellString(6,"+l+","+j+",'"+JsEscape(adt.Rows[i]["yxmc"])+"'); ");
					ScriptBuilder.Append("cWeb.SetCellString(8,"+l+","+j+",'"+JsEscape(adt.Rows[i]["yzjb"])+"'); ");					
				}	
				
				ScriptBuilder.Append("cWeb.PrintSetSheetOpt(3);");
				ScriptBuilder.Append("cWeb.PrintPreview(0,0);");
			}

			Session.Remove("cet46sql");
			Session.Remove("cet46xq");
			Session.Remove("cet46yx");
			Session.Remove("cet46yz");
			Session.Remove("cet46jb");
		}

		private static string JsEscape(object v)
		{
			// Convert.ToString turns a database null or null into an empty string before it is
			// encoded.
			return System.Web.HttpUtility.JavaScriptStringEncode(Convert.ToString(v));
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
