/*
 * Shows one course row from py_kc, chosen by the kcbh query string, and lets the logged-in user
 * edit three of its text fields. On first load Page_Load fills the dropdowns through BindDrop.
 * Only when kcbh is present, databind then copies the row into the controls and locks every field
 * except the three editable boxes. cmdAdd_Click writes those three boxes back, matching on both
 * the course code and the session's login id. Both buttons end by redirecting to
 * kcxxwh_jslist.aspx.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using GmisData;
namespace Gmis.Scheduling
{
	public class kcxxwh_jsedit : Belbedor.Common.PageBase
	{
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.LinkButton lnkExit;
		protected System.Web.UI.WebControls.DropDownList DepartmentDropDown;
		protected System.Web.UI.WebControls.DropDownList TeachingMethodDropDown;
		protected System.Web.UI.WebControls.TextBox ObjectiveTextBox;
		protected System.Web.UI.WebControls.TextBox ContentTextBox;
		protected System.Web.UI.WebControls.TextBox CourseCodeTextBox;
		protected System.Web.UI.WebControls.TextBox SemesterTextBox;
		protected System.Web.UI.WebControls.TextBox HoursTextBox;
		protected System.Web.UI.WebControls.TextBox CreditTextBox;
		protected System.Web.UI.WebControls.TextBox CourseNameTextBox;
		protected System.Web.UI.WebControls.TextBox EnglishNameTextBox;
		protected System.Web.UI.WebControls.TextBox ExamMethodTextBox;
		protected System.Web.UI.WebControls.TextBox ReferenceHoursTextBox;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!this.IsPostBack)
			{
				// BindDrop must run before databind, because databind sets
				// DepartmentDropDown.SelectedValue and that needs the department items to exist
				// already; the IsPostBack guard keeps posted edits from being reloaded over.
				BindDrop();
				if(ts.IsNull(Request.QueryString["kcbh"],"").ToString()!="")
					databind();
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
			this.lnkExit.Click += new System.EventHandler(this.lnkExit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void databind()
		{
			// Single quotes in kcbh are doubled before it is placed inside the quoted SQL literal,
			// so a code a'b becomes 'a''b'.
			string strSql="select * from py_kc where kcbh='"+ts.IsNull(Request.QueryString["kcbh"],"").ToString().Replace("'","''")+"'";
			System.Data.DataSet ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql);
			
			CourseCodeTextBox.Text=ts.IsNull(Request.QueryString["kcbh"],"").ToString();
			CourseCodeTextBox.ReadOnly=true;
			// kkjj codes 0, 1 and 2 map to three semester labels; any other value leaves
			// SemesterTextBox empty.
			switch(ds.Tables[0].Rows[0]["kkjj"].ToString())
			{
				case "0":
					SemesterTextBox.Text="春季";
					break;
				case "1":
					SemesterTextBox.Text="秋季";
					break;
				case "2":
					SemesterTextBox.Text="春秋季";
					break;
			}
			SemesterTextBox.ReadOnly=true;
			// Joins the two hour columns with a slash, so syzxs 8 and kczxs 32 display as 8/32.
			HoursTextBox.Text=ds.Tables[0].Rows[0]["syzxs"].ToString()+"/"+ds.Tables[0].Rows[0]["kczxs"].ToString();
			HoursTextBox.ReadOnly=true;
			CreditTextBox.Text=ds.Tables[0].Rows[0]["kcxf"].ToString();
			CreditTextBox.ReadOnly=true;
			CourseNameTextBox.Text=ds.Tables[0].Rows[0]["kcmc"].ToString();
			CourseNameTextBox.ReadOnly=true;
			EnglishNameTextBox.Text=ds.Tables[0].Rows[0]["kcywmc"].ToString();
			EnglishNameTextBox.ReadOnly=true;
			DepartmentDropDown.SelectedValue=ds.Tables[0].Rows[0]["yxsh"].ToString();
			DepartmentDropDown.Enabled=false;
			ObjectiveTextBox.Text=ds.Tables[0].Rows[0]["kcyq"].ToString();
			ContentTextBox.Text=ds.Tables[0].Rows[0]["kcjj"].ToString();
			ReferenceHoursTextBox.Text=ds.Tables[0].Rows[0]["ckwx"].ToString();
		}
		private void BindDrop()
		{
			DepartmentDropDown.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select xsbh,xsmc from py_xs");
			DepartmentDropDown.DataTextField="xsmc";
			DepartmentDropDown.DataValueField="xsbh";
			DepartmentDropDown.DataBind();
			// Inserted after DataBind so this empty-valued entry sits first, ahead of the
			// departments read from py_xs.
			DepartmentDropDown.Items.Insert(0,new System.Web.UI.WebControls.ListItem("研究生处",""));
			TeachingMethodDropDown.Items.Add(new System.Web.UI.WebControls.ListItem("课堂讲授","课堂讲授"));
			TeachingMethodDropDown.Items.Add(new System.Web.UI.WebControls.ListItem("课堂讨论","课堂讨论"));
			TeachingMethodDropDown.Items.Add(new System.Web.UI.WebControls.ListItem("自学","自学"));
		}

		private void lnkExit_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("kcxxwh_jslist.aspx");

		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			string strSql="";
			// Without kcbh nothing is written and the click only redirects. The update also
			// filters on jsbh taken from the session, so when the row's jsbh differs from the
			// login id, zero rows change and the page still redirects without notice.
			if(ts.IsNull(Request.QueryString["kcbh"],"").ToString()!="")
			{
				strSql="update py_kc set kcyq=@kcyq,kcjj=@kcjj,ckwx=@ckwx where kcbh=@kcbh and jsbh=@jsbh";
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strSql,
					new SqlParameter("@kcyq",this.ObjectiveTextBox.Text),
					new SqlParameter("@kcjj",this.ContentTextBox.Text),
					new SqlParameter("@ckwx",this.ReferenceHoursTextBox.Text),
					new SqlParameter("@kcbh",ts.IsNull(Request.QueryString["kcbh"],"").ToString()),
					new SqlParameter("@jsbh",ts.IsNull(this.Session["Gmis_LoginUserId"],"").ToString()));
			}
			Response.Redirect("kcxxwh_jslist.aspx");
		}

	}
}
