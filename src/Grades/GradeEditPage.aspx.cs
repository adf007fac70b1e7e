/*
 * Records one equivalent score for a student and course. On first load the page fills the
 * grade-type and term lists from the database. Postbacks from the student number and course code
 * boxes look up the student name and the course name and credit, and a grade-type change presets
 * or clears the score box. The add command inserts one py_cj row inside a transaction and then
 * returns to EquivalentScoreEntry.aspx; the exit link goes there without saving.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;
using LogicLayer;
using System.Data.SqlClient;

namespace Gmis.Grades
{
	/// <summary>
	/// GradeEditPage 的摘要说明。
	/// </summary>
	public class GradeEditPage : PageBase
	{
	

		#region " 自动生成控件声明 "
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.TextBox StudentIdBox;
		protected System.Web.UI.WebControls.TextBox StudentNameBox;
		protected System.Web.UI.WebControls.TextBox OriginalScoreBox;
		protected System.Web.UI.WebControls.TextBox ScoreBox;
		protected System.Web.UI.WebControls.TextBox ModifierBox;
		protected System.Web.UI.WebControls.TextBox ModifiedDateBox;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.TextBox CourseCodeBox;
		protected System.Web.UI.WebControls.TextBox CourseNameBox;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator1;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.ValidationSummary valSum;
		#endregion

		//创建数据层学籍对象
		LogicLayer.Student2 xj=new LogicLayer.Student2();

		#region " Web 窗体设计器生成的代码 "
		protected System.Web.UI.WebControls.CheckBox DegreeCourseCheckBox;
		protected System.Web.UI.WebControls.TextBox CourseCreditBox;
		protected System.Web.UI.WebControls.DropDownList GradeTypeList;
		protected System.Web.UI.WebControls.DropDownList TermList;
		protected System.Web.UI.WebControls.TextBox RemarkBox;
		protected System.Web.UI.WebControls.DropDownList StudyTermList;
		protected System.Web.UI.WebControls.TextBox CoreScoreBox;
		protected System.Web.UI.WebControls.CheckBox DegreeCheckBox;
		protected System.Web.UI.WebControls.LinkButton LinkExit;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator3;

		//该调用是 Web 窗体设计器所必需的。
		//
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e); 
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.LinkExit.Click += new System.EventHandler(this.LinkExit_Click);
			this.StudentIdBox.TextChanged += new System.EventHandler(this.StudentIdBox_TextChanged);
			this.CourseCodeBox.TextChanged += new System.EventHandler(this.CourseCodeBox_TextChanged);
			this.GradeTypeList.SelectedIndexChanged += new System.EventHandler(this.GradeTypeList_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Binding only on the first request matters: rebinding on a postback would reset both
		/// lists and lose the grade type and term that cmdAdd_Click later reads from SelectedValue.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			//初始化页面
			if (!Page.IsPostBack) 
				BindDrop();
		}
		//绑定下拉列表
		private void BindDrop()
		{
			GradeTypeList.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_cjsx").Tables[0].DefaultView; 
			GradeTypeList.DataTextField ="cjsx";
			GradeTypeList.DataValueField ="cjsxm";
			GradeTypeList.DataBind();

			// The descending termcode order puts the newest term first, and a freshly bound list
			// selects its first item, so the latest term is the default.
			TermList.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select termCode,termName from py_tabterm order by termcode desc").Tables[0].DefaultView; 
			TermList.DataTextField ="termName";
			TermList.DataValueField ="termCode";
			TermList.DataBind();
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			string cjsx="";
			string sfxwk="";
			string cksfxw1="";
			// Both checkboxes become the strings "1" or "0", stored in xwk and xwbj; the
			// transcript page splits its course lists on xwk='1'.
			if(DegreeCourseCheckBox.Checked) 
			  sfxwk="1";
			else
			  sfxwk="0";
			if(DegreeCheckBox.Checked) 
				cksfxw1="1";
			else
				cksfxw1="0";
			SqlConnection conn = new SqlConnection(DbConfig.GetSetting());
			conn.Open();
			SqlTransaction tr = conn.BeginTransaction();
			try
			{
				cjsx=GradeTypeList.SelectedValue;
				string cjlb="";
				// Course code 1000 gives cjlb "1" and every other code gives "0".
				if(CourseCodeBox.Text.ToUpper()=="1000")
					cjlb="1";
				else
					cjlb="0";
				
				// The values list is positional, so @cjlb lands in the cjsx column and the
				// selected grade type @cjsx lands in kslx. The transcript reads them that way: the
				// cjsx='1' row feeds its overall grade line, and kslx='3' prints as 免修. bjid and
				// xklx are always written as empty strings.
				string str1 = " insert into py_cj(xh,termcode,xxxq,kcbh,bjid,cj,kcxf,cjsx,kslx,xklx,gghcj,xwbj,bz,xwk) values ";
				str1=str1+" (@xh,@termcode,@xxxq,";
				// A score of 60 or above keeps the course credits; below 60 stores credit '0'.
				// Decimal.Parse throws on an empty or non-numeric score, which the catch below
				// reports as a save error.
				if (Decimal.Parse(ScoreBox.Text) >= 60)
				{
					str1=str1+"@kcbh,'',@cj,@kcxf,@cjlb,";
				}
				else
				{
					// The transcript credit sums filter on cj>=60 as well.
					str1=str1+"@kcbh,'',@cj,'0',@cjlb,";
				}
				str1=str1+"@cjsx,'',@gghcj,@xwbj,@bz,@xwk)";
				// The insert is the only command in the transaction, so the commit or the rollback
				// alone decides whether the row exists. Every user value goes in as a parameter,
				// and the score is sent as text.
				SqlData.ExecuteNonQuery(tr,CommandType.Text,str1,
					new SqlParameter("@xh",StudentIdBox.Text),
					new SqlParameter("@termcode",TermList.SelectedValue),
					new SqlParameter("@xxxq",StudyTermList.SelectedValue),
					new SqlParameter("@kcbh",CourseCodeBox.Text),
					new SqlParameter("@cj",ScoreBox.Text),
					new SqlParameter("@kcxf",CourseCreditBox.Text),
					new SqlParameter("@cjlb",cjlb),
					new SqlParameter("@cjsx",cjsx),
					new SqlParameter("@gghcj",ts.IsNull(CoreScoreBox.Text,0)),
					new SqlParameter("@xwbj",cksfxw1),
					new SqlParameter("@bz",RemarkBox.Text),
					new SqlParameter("@xwk",sfxwk));
				tr.Commit();
				// The redirect does not end the response inside this try, so the committed
				// transaction is not rolled back by the catch; the finally closes the connection.
				Response.Redirect("EquivalentScoreEntry.aspx", false);
			}
			catch(Exception se)
			{
				// After a failed insert nothing is stored; the message shows the exception text,
				// and the posted form keeps its entered values for another try.
				tr.Rollback();
				PageCtrl.ShowMessage(this,"保存出错!错误信息:"+se.Message);
			}
			finally
			{
				conn.Close();
			}
		}

		/// <summary>
		/// A blank code only writes an alert script. Otherwise the name and the credit come from
		/// two separate py_kc lookups on the same code. The credit box is overwritten whatever the
		/// lookup returns, while the name box changes only when a name is found.
		/// </summary>
		private void CourseCodeBox_TextChanged(object sender, System.EventArgs e)
		{
			if (CourseCodeBox.Text.Trim()=="")
				Response.Write("<script>alert('课程编号不可为空!');</script>");
			else
			{
				string kcmc=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select kcmc from py_kc where kcbh=@kcbh",new SqlParameter("@kcbh",CourseCodeBox.Text)),"").ToString();
				CourseCreditBox.Text=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select kcxf from py_kc where kcbh=@kcbh",new SqlParameter("@kcbh",CourseCodeBox.Text)),"").ToString();
				if(kcmc=="")
					Response.Write("<script>alert('没有该课程信息，请确定后重新输入!');</script>");
				else
					CourseNameBox.Text=kcmc;
			}
		}

		private void LinkExit_Click(object sender, System.EventArgs e)
		{
			// Leaves without saving; unlike the redirect after a save, this call ends the
			// response.
			Response.Redirect("EquivalentScoreEntry.aspx");
		}
		//绑定成绩属性变化
		private void GradeTypeList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Value 3 fixes the score at 90. Values 2 and 4 fix it at 0, which stores zero credit
			// on save. Values 1, 5, 6 and 7 clear and unlock the box, and any other value leaves
			// it as it was.
			if(GradeTypeList.SelectedValue=="3")
			{
				ScoreBox.Text="90";
				ScoreBox.Enabled=false;
			}
			if(GradeTypeList.SelectedValue=="2" || GradeTypeList.SelectedValue=="4")
			{
				ScoreBox.Text="0";
				ScoreBox.Enabled=false;
			}
			if(GradeTypeList.SelectedValue=="1" || GradeTypeList.SelectedValue=="5" || GradeTypeList.SelectedValue=="6" || GradeTypeList.SelectedValue=="7")
			{
				ScoreBox.Text="";
				ScoreBox.Enabled=true;
			}
		}

		private void StudentIdBox_TextChanged(object sender, System.EventArgs e)
		{
			// Only the displayed name is set here; cmdAdd_Click saves the text of StudentIdBox
			// itself.
			StudentNameBox.Text=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xm from xj where xh=@xh",new SqlParameter("@xh",StudentIdBox.Text)),"").ToString();
		}
	}
}
