/*
 * Edits an existing user group or adds a new one. On first load it makes Enter act as Tab in the
 * single-line text boxes of Form1 and fills both boxes from the group named by query-string id.
 * Saving updates that group when id is present and adds a new group otherwise. It then redirects
 * to usergrouplist.aspx, and on an error writes an alert script instead.
 */
namespace Gmis.SysMsg
{
	using System; 
	using System.Web; 
	using System.Web.SessionState; 
	using System.Web.UI; 
	using System.Web.UI.WebControls; 
	using System.Web.UI.HtmlControls; 
	using System.Data.SqlClient;
	using LogicLayer;

	public class usergroupedit : Belbedor.Common.PageBase
	{ 
		#region 控件； 
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.RequiredFieldValidator	RequiredFieldValidator1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;

		protected System.Web.UI.WebControls.TextBox txtgroupcode;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator1;
		protected System.Web.UI.WebControls.TextBox txtgroupdesc;

		protected System.Web.UI.WebControls.ValidationSummary valSum;
		#endregion; 

		#region 定义对象 
		t_comm_usergroup t_comm_usergroup1 = new t_comm_usergroup();
		#endregion 

		#region WebForm1 类的构造函数。 
		
		#endregion 

		#region 启动代码；
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				// Only the direct children of Form1 are checked, and the type is compared by its
				// full name, so nested boxes and TextBox subclasses get no handler.
				foreach ( object C in Page.FindControl("Form1").Controls)
				{
					if (C.GetType().ToString()=="System.Web.UI.WebControls.TextBox")
					{
						TextBox t = (TextBox)C;
						if (t.TextMode.ToString() != "MultiLine")
							t.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");
					}
				}
				
				t_comm_usergroupDetails t_comm_usergroupDetails1 = t_comm_usergroup1.GetDetails(ts.IsNull(Request.QueryString["id"],"0").ToString());
				txtgroupdesc.Text = t_comm_usergroupDetails1.groupdesc;
				txtgroupcode.Text = t_comm_usergroupDetails1.groupcode;
			}
		}

		#region Web 窗体设计器生成的代码； 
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
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		} 
		#endregion 
		#endregion 

		#region 保存操作；
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			t_comm_usergroupDetails t_comm_usergroupDetails1 = new t_comm_usergroupDetails();
			t_comm_usergroupDetails1.groupcode=txtgroupcode.Text;
			t_comm_usergroupDetails1.groupdesc=txtgroupdesc.Text;
			try
			{
				// A non-empty id means edit; the key comes from the query string, so a changed
				// txtgroupcode does not change which group is updated.
				if (ts.IsNull(Request.QueryString["id"],"").ToString() != "")
				{
					t_comm_usergroupDetails1.groupcode=Request.QueryString["id"];
					t_comm_usergroup1.Update(t_comm_usergroupDetails1);
				}
				else
					t_comm_usergroup1.Add(t_comm_usergroupDetails1);
				Response.Redirect("usergrouplist.aspx");
			}
			catch(Exception err)
			{
				Response.Write("<script language=javascript>alert('保存出错!"+ts.StringToAlert(err.Message)+"');</script>");
			}
		}
		#endregion 
	}
}
