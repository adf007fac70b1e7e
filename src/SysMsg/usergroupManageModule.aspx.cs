/*
 * Shows and saves the module permissions of one user group. On a non-postback request it loads the
 * group named by query-string id. When form field dowhat is "0", it builds GroupModuleTable, which
 * lists every module with state 0 and an isgranted flag that is 1 when t_comm_groupmodule links
 * the module to the group. Any other dowhat value runs save_click instead, which replaces the
 * group's grants with the codes in form field moduleValueID and redirects to usergrouplist.aspx.
 */
namespace Gmis.SysMsg
{
	using System; 
	using System.Data; 
	using System.Web; 
	using System.Web.SessionState; 
	using System.Web.UI; 
	using System.Web.UI.WebControls; 
	using System.Web.UI.HtmlControls; 
	using LogicLayer;
	using GmisData;

	public class usergroupManageModule : Belbedor.Common.PageBase
	{ 
		#region 控件
		protected System.Web.UI.WebControls.TextBox groupID;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.Label lbgroupcode;
		protected System.Web.UI.WebControls.Label lbgroupdesc;
		#endregion 

		#region 定义对象 
		t_comm_usergroup t_comm_usergroup1 = new t_comm_usergroup();
		protected string GroupCode;
		/// <summary>
		/// Filled only on a display request; on a save request it stays an empty table.
		/// </summary>
		protected System.Data.DataTable GroupModuleTable = new DataTable(); // 模块权限的Table
		#endregion 

		#region WebForm1 类的构造函数
		#endregion 

		#region 启动代码
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack) 
			{
				// 权限组表信息
				t_comm_usergroupDetails t_comm_usergroupDetails1 = t_comm_usergroup1.GetDetails(ts.IsNull(Request.QueryString["id"],"0").ToString());
				lbgroupdesc.Text = t_comm_usergroupDetails1.groupdesc;
				lbgroupcode.Text = t_comm_usergroupDetails1.groupcode;
				groupID.Text = t_comm_usergroupDetails1.groupcode;
				GroupCode = t_comm_usergroupDetails1.groupcode;

				// 权限模块表 for ListModule 创建;
				if (ts.IsNull(Request.Form["dowhat"],"0").ToString() =="0" )
				{
					string strsql = " select distinct  a.modulecode, a.moduledesc, a.levelid ";
					strsql += " ,a.toplevelid, case when b.modulecode is  null then  0 else 1 end  isgranted,a.filename,a.imagename,a.target ";
					strsql += " from T_COMM_MODULE a   left join t_comm_groupmodule b on a.modulecode = b.modulecode ";
					// The left join keeps modules that have no grant, and the CASE clause limits
					// matched grants to @groupcode, so isgranted is 1 only for this group's
					// modules; "order by 1" sorts by modulecode.
					strsql += " and  case when b.groupcode is null then @groupcode else b.groupcode end  = @groupcode  where a.state=0 order by 1 ";                                       
					System.Data.SqlClient.SqlParameter[] sp = {
						new System.Data.SqlClient.SqlParameter("@groupcode",ts.IsStringEmpty(t_comm_usergroupDetails1.groupcode,""))};
					GroupModuleTable =  GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, strsql.ToString(), sp).Tables[0];
				}
				else 
					save_click();
			}
		}

		/// <summary>
		/// Reads the group code from lbgroupcode, which Page_Load filled earlier in the same
		/// request; an empty code only redirects and changes nothing.
		/// </summary>
		private void save_click()
		{
		
			string groupCode = lbgroupcode.Text;
			string moduleValues = ts.IsNull(Request.Form["moduleValueID"],"0").ToString();
			if( groupCode!="")
			{
				string[] modules = moduleValues.Split(',');
				System.Data.SqlClient.SqlParameter[] sp = new System.Data.SqlClient.SqlParameter[modules.Length+1];
				sp[0] = new System.Data.SqlClient.SqlParameter("@groupcode",groupCode);
				string inList = "";
				for(int k=0;k<modules.Length;k++)
				{
					// Each code is trimmed of spaces and single quotes and bound as its own
					// parameter, e.g. "'A01', 'B02'" gives @m0='A01' and @m1='B02' with the list
					// "@m0,@m1".
					sp[k+1] = new System.Data.SqlClient.SqlParameter("@m"+k.ToString(),modules[k].Trim().Trim('\''));
					inList += (k>0 ? "," : "") + "@m"+k.ToString();
				}
				// Delete and insert run as one batch; only codes present in t_comm_module are
				// inserted, so unknown codes are skipped without an error.
				string but = "delete t_comm_groupmodule where groupcode=@groupcode;";
				but += "insert into t_comm_groupmodule (groupcode,modulecode) select @groupcode,modulecode from t_comm_module where modulecode in ("+inList+");";
				try
				{
					GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(), CommandType.Text, but, sp);
					Response.Redirect("usergrouplist.aspx");
				}
				catch(Exception err)
				{
					Response.Write("<script language=javascript>alert('保存出错!"+ts.StringToAlert(err.Message)+"');</script>");
				}
			}
			else
				Response.Redirect("usergrouplist.aspx");

		}
		#endregion 

		#region Web 窗体设计器生成的代码 
		//该调用是 ASP.NET Web 窗体设计器所必需的。 
		// 不要使用代码编辑器修改它。 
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
