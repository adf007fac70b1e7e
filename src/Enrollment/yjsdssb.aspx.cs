/*
 * Declares a tutor into xk_dsxxsb. On first load the gender list, and the college and major lists,
 * are bound from RecordDao lookups. The college and major lists both get a leading blank item.
 * Saving needs passing validators and a chosen tutor category, and it rejects a tutor number
 * already present in xk_dsxxsb. It then inserts one row and returns to yjsdssbwh.aspx. The exit
 * button returns there without saving.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Nsoft.Common;

namespace Gmis.Enrollment
{
	/// <summary>
	/// 导师信息申报(xk_dsxxsb)
	/// </summary>
	public class yjsdssb : PageBase
	{
		#region 服务器控件声明
		protected System.Web.UI.WebControls.TextBox TutorNumber;
		protected System.Web.UI.WebControls.RequiredFieldValidator txtDSBHErr;
		protected System.Web.UI.WebControls.TextBox TutorName;
		protected System.Web.UI.WebControls.RequiredFieldValidator txtDSXMErr;
		protected System.Web.UI.WebControls.DropDownList GenderCode;
		protected System.Web.UI.WebControls.DropDownList txtYXSH;
		protected System.Web.UI.WebControls.DropDownList MajorName;
		protected System.Web.UI.WebControls.DropDownList TutorCategoryCode;
		protected System.Web.UI.WebControls.ImageButton cmdSaveExi;
		protected System.Web.UI.WebControls.ImageButton cmdExit;
		protected System.Web.UI.WebControls.ValidationSummary valSum;
		#endregion
		/// <summary>
		/// One RecordDao per page instance. It is used only for the lookup lists bound in
		/// Page_Load.
		/// </summary>
		private  LogicLayer.RecordDao _xkdsxx=new LogicLayer.RecordDao();

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				//性别代码表
				GenderCode.DataSource=_xkdsxx.GetXbList().Tables[0].DefaultView;
				GenderCode.DataTextField = "lb";
				GenderCode.DataValueField ="lbm";
				GenderCode.DataBind();

				//院系、所学专业: py_zy 代码
				DataView dvzy=_xkdsxx.GetCszyList().Tables[0].DefaultView;
				// The college and major lists share one DataView, so both offer the same items
				// while the user picks each value separately.
				txtYXSH.DataSource=dvzy;
				txtYXSH.DataTextField = "lb";
				txtYXSH.DataValueField ="lbm";
				txtYXSH.DataBind();
				txtYXSH.Items.Insert(0,new ListItem("--请选择--",""));
				MajorName.DataSource=dvzy;
				MajorName.DataTextField = "lb";
				MajorName.DataValueField ="lbm";
				MajorName.DataBind();
				MajorName.Items.Insert(0,new ListItem("--请选择--",""));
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
			this.cmdSaveExi.Click += new System.Web.UI.ImageClickEventHandler(this.cmdSaveExi_Click);
			this.cmdExit.Click += new System.Web.UI.ImageClickEventHandler(this.cmdExit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region  保存记录
		private void cmdSaveExi_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Stops when any validator on the page failed. The summary control then lists their
			// messages and nothing is written.
			if (!Page.IsValid)
				return;
			// An empty value means no tutor category was chosen.
			if (TutorCategoryCode.SelectedValue == "")
				PageCtrl.ShowMessage(this,"请选择导师类别!");
			else if (SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select count(*) from xk_dsxxsb where dsbh=@dsbh", new SqlParameter("@dsbh", TutorNumber.Text.Trim())).ToString() != "0")
				PageCtrl.ShowMessage(this,"该导师编号已申报!");
			else
			{
				// dsbh is trimmed here as in the count check, so the duplicate test and the stored
				// value agree. The name and the list values are stored as given.
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "insert into xk_dsxxsb (dsbh,dsxm,xbm,yxsh,sxm,dslbm) values (@dsbh,@dsxm,@xbm,@yxsh,@sxm,@dslbm)",
					new SqlParameter("@dsbh", TutorNumber.Text.Trim()),
					new SqlParameter("@dsxm", TutorName.Text),
					new SqlParameter("@xbm", GenderCode.SelectedValue),
					new SqlParameter("@yxsh", txtYXSH.SelectedValue),
					new SqlParameter("@sxm", MajorName.SelectedValue),
					new SqlParameter("@dslbm", TutorCategoryCode.SelectedValue));
				// Only the successful insert leaves the page. Both message branches keep the user
				// here with the inputs intact.
				Response.Redirect("yjsdssbwh.aspx");
			}
		}
		#endregion

		#region 退出
		private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Leaves without saving anything entered.
			Response.Redirect("yjsdssbwh.aspx");
		}
		#endregion
	}
}
