/*
 * Adds or edits one course in py_kc, along with the student-type rows linked to it in py_kc_xslb.
 * On the first request the page fills the lookup dropdowns. If an id is given in the query string,
 * it then loads that course through CourseRepository and copies each field into a control. Saving
 * reads the controls back into the details object and calls Add when there is no id or Update when
 * there is one. It then replaces the course's student-type rows inside a separate SQL transaction.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using System.Data;
using System.Data.SqlClient;
using LogicLayer;
using GmisData;
namespace Gmis.Scheduling
{
	public class kcedit : PageBase
	{
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.RequiredFieldValidator ReqName;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
		protected System.Web.UI.WebControls.TextBox EnglishNameBox;
		protected System.Web.UI.WebControls.TextBox CreditBox;
		protected System.Web.UI.WebControls.TextBox Textbox2;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator5;
		protected System.Web.UI.WebControls.TextBox Textbox3;
		protected System.Web.UI.WebControls.DropDownList Dropdownlist5;
		protected System.Web.UI.WebControls.TextBox Textbox5;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator10;
		protected System.Web.UI.WebControls.TextBox Textbox7;
		protected System.Web.UI.WebControls.TextBox Textbox8;
		protected System.Web.UI.WebControls.TextBox Textbox9;
		protected System.Web.UI.WebControls.TextBox Textbox10;
		protected System.Web.UI.WebControls.TextBox Textbox6;
		protected System.Web.UI.WebControls.TextBox Textbox11;
		protected System.Web.UI.WebControls.TextBox CourseCodeBox;
		protected System.Web.UI.WebControls.TextBox CourseNameBox;
		protected System.Web.UI.WebControls.DropDownList txtYXSH;
		protected System.Web.UI.WebControls.TextBox CourseEnglishNameBox;
		protected System.Web.UI.WebControls.CheckBoxList StudentTypeList;
		protected System.Web.UI.WebControls.DropDownList CourseCategoryDropDown;
		protected System.Web.UI.WebControls.TextBox MajorBox;
		protected System.Web.UI.WebControls.DropDownList CourseLevelDropDown;
		protected System.Web.UI.WebControls.CheckBox CheckBox1;
		protected System.Web.UI.WebControls.ValidationSummary valSum;
		protected System.Web.UI.WebControls.TextBox CourseCreditBox;
		protected System.Web.UI.WebControls.TextBox TeacherNameBox;
		protected System.Web.UI.WebControls.DropDownList OpeningSemesterDropDown;
		protected System.Web.UI.WebControls.DropDownList OpenedDropDown;
		protected System.Web.UI.WebControls.TextBox CourseIntroBox;
		protected System.Web.UI.WebControls.TextBox CourseRequirementBox;
		protected System.Web.UI.WebControls.TextBox ElectiveBox;
		protected System.Web.UI.WebControls.TextBox ReferenceBox;
		protected System.Web.UI.WebControls.TextBox NoteBox;
		protected System.Web.UI.WebControls.TextBox CourseHoursBox;
		protected System.Web.UI.WebControls.TextBox TeachingPlanBox;
		protected System.Web.UI.WebControls.DropDownList OpeningModeDropDown;
		protected System.Web.UI.WebControls.CheckBox PracticalCheckBox;
		protected System.Web.UI.WebControls.TextBox TeacherCodeBox;
		protected System.Web.UI.WebControls.DropDownList RecordCountDropDown;
		protected System.Web.UI.WebControls.DropDownList TeacherTypeDropDown;
		protected System.Web.UI.WebControls.CheckBox Checkbox2;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;
		protected System.Web.UI.WebControls.TextBox SyllabusBox;
		protected System.Web.UI.WebControls.TextBox TextbookBox;
		protected System.Web.UI.WebControls.TextBox TeachingLanguageBox;
		protected System.Web.UI.WebControls.LinkButton LinkButton2;
		protected System.Web.UI.WebControls.LinkButton linkPrv;  
		protected System.Web.UI.WebControls.TextBox DegreeScoreBox;
		protected System.Web.UI.WebControls.TextBox NonDegreeScoreBox;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator1;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator3;

		/// <summary>
		/// Repository used both to load the course in Page_Load and to Add or Update it in
		/// cmdAdd_Click.
		/// </summary>
		LogicLayer.CourseRepository _py_kc=new LogicLayer.CourseRepository();

		/// <summary>
		/// All loading happens on the first request only, so on postback the controls keep the
		/// user's edits and these are what cmdAdd_Click reads.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{				
				// The dropdowns and the checkbox list must be filled before the record is loaded,
				// because the SetDrpValue calls and the student-type selection can only pick items
				// that already exist.
				BindDrop();
								
				// A non-empty id selects edit mode; without one the form stays blank for a new
				// course, and the course code box stays enabled.
				if(ts.IsNull(Request.QueryString["id"],"")+""!="")
				{	
					//主键不可修改
					CourseCodeBox.Enabled =false;							

					PageCtrl.EnterCtrl(this,ts.IsNull(Request.QueryString["Action"],"")+"");

					PY_KCDetails py_kc=_py_kc.GetDetails(ts.IsNull(Request.QueryString["id"],"")+"");
					Session["Next"]=0;

					//为上下记录准备
					DataTable kcTabel=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select kcbh from py_kc").Tables[0];
					Session["KcTabel"]=kcTabel;							
					
					//为页面赋值
					CourseCodeBox.Text=py_kc.KCBH;
					CourseNameBox.Text=py_kc.KCMC;
					CourseEnglishNameBox.Text=py_kc.KCYWMC;
					PageCtrl.SetDrpValue(txtYXSH,py_kc.YXSH);
					PageCtrl.SetDrpValue(CourseLevelDropDown,py_kc.KCJBM);
					PageCtrl.SetDrpValue(CourseCategoryDropDown,py_kc.KCLBM);
					CourseCreditBox.Text=py_kc.KCXF;
					CourseHoursBox.Text=py_kc.KCZXS;
					TeacherCodeBox.Text=py_kc.JSBH;
					// The display text is built in SQL as teacher code, name and professional
					// title joined with spaces. The inner join on the title code means a teacher
					// whose zcbm has no match in dm_zyjszw yields no row.
					TeacherNameBox.Text=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select a.jsbh +' '+a.jsxm+' '+ b.zyjszw from py_rkjs a ,dm_zyjszw b where a.zcbm=b.zyjszwm and a.jsbh=@jsbh",new SqlParameter("@jsbh",py_kc.JSBH+"")),"")+"";
					TeachingPlanBox.Text=py_kc.JSML;
					PageCtrl.SetDrpValue(OpeningModeDropDown,py_kc.KKFS);
					PageCtrl.SetDrpValue(OpeningSemesterDropDown,py_kc.KKJJ);
					PageCtrl.SetDrpValue(RecordCountDropDown,py_kc.JLCS);
					PageCtrl.SetDrpValue(OpenedDropDown,py_kc.PYBJ);
					CourseIntroBox.Text=py_kc.KCJJ;
					CourseRequirementBox.Text=py_kc.KCYQ;
					ElectiveBox.Text=py_kc.QXKC;
					PageCtrl.SetDrpValue(TeacherTypeDropDown,py_kc.JSLXBM);
					ReferenceBox.Text=py_kc.ckwx;
					NoteBox.Text=py_kc.BZ;

					SyllabusBox.Text=py_kc.syzxs;
					TeachingLanguageBox.Text=py_kc.skyy;
					TextbookBox.Text=py_kc.kjdz;
					// Only the stored value "1" checks the box; any other value leaves it
					// unchecked, and saving writes back "1" or "0".
					PracticalCheckBox.Checked=(py_kc.sj=="1");
					DegreeScoreBox.Text=py_kc.xwkjgcj;
					NonDegreeScoreBox.Text=py_kc.fxwkjgcj;

					//系所类别
					DataSet dsxslb=SqlData.ExecuteDataset(DbConfig.GetSetting(),System.Data.CommandType.Text,"Select * from py_kc_xslb where kcbh=@kcbh",new SqlParameter("@kcbh",py_kc.KCBH+""));
					// Each list item is compared with every linked row and selected on a match, so
					// an item with no row in py_kc_xslb keeps its unselected state from binding.
					for(int i=0;i<StudentTypeList.Items.Count;i++)
					{
					
						foreach(DataRow dr in dsxslb.Tables[0].Rows)
						{
							if(StudentTypeList.Items[i].Value==dr["xslb"].ToString() )
								StudentTypeList.Items[i].Selected=true; 
						}
					}

				}
			}
		}

		#region 绑定下拉列表

		private void BindDrop()
		{
			// The department list has no placeholder item, so for a new course the first
			// department by xsbh is preselected.
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs order by xsbh ").Tables[0].DefaultView;
			txtYXSH.DataSource = dv;
			txtYXSH.DataTextField ="xsmc";
			txtYXSH.DataValueField = "xsbh";
			txtYXSH.DataBind();

			dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_kcjb order by kcjbm ").Tables[0].DefaultView;
			CourseLevelDropDown.DataSource = dv;
			CourseLevelDropDown.DataTextField ="kcjb";
			CourseLevelDropDown.DataValueField = "kcjbm";
			CourseLevelDropDown.DataBind();
			// The "--请选择--" entry with an empty value is inserted after DataBind because binding
			// replaces the item list. The course level is the only list that can be saved blank.
			CourseLevelDropDown.Items.Insert(0,new ListItem("--请选择--",""));

			dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_kclb order by kclbm ").Tables[0].DefaultView;
			CourseCategoryDropDown.DataSource = dv;
			CourseCategoryDropDown.DataTextField ="kclb";
			CourseCategoryDropDown.DataValueField = "kclbm";
			CourseCategoryDropDown.DataBind();

			dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_skfs order by skfsm ").Tables[0].DefaultView;
			OpeningModeDropDown.DataSource = dv;
			OpeningModeDropDown.DataTextField ="skfs";
			OpeningModeDropDown.DataValueField = "skfsm";
			OpeningModeDropDown.DataBind();

			dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_jslx order by jslxbm ").Tables[0].DefaultView;
			TeacherTypeDropDown.DataSource = dv;
			TeacherTypeDropDown.DataTextField ="jslxmc";
			TeacherTypeDropDown.DataValueField = "jslxbm";
			TeacherTypeDropDown.DataBind();

			dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_xslb order by xslbm ").Tables[0].DefaultView;
			// Values are the xslbm codes, which is what Page_Load compares with, and cmdAdd_Click
			// stores, in py_kc_xslb.xslb.
			StudentTypeList.DataSource = dv;
			StudentTypeList.DataTextField = "xslb";
			StudentTypeList.DataValueField = "xslbm";
			StudentTypeList.DataBind();

		}


		#endregion


		#region 新增
		/// <summary>
		/// Handles both creating and saving a course; the query-string id decides which.
		/// </summary>
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			// Details are loaded first even for a new course, and then every field shown on the
			// form is overwritten. On update, any fields the form does not show keep their stored
			// values.
			PY_KCDetails py_kc = new CourseRepository().GetDetails(ts.IsNull( Request.QueryString["id"],"")+"");

			py_kc.KCBH = CourseCodeBox.Text;
			py_kc.KCMC = CourseNameBox.Text;
			py_kc.KCYWMC = CourseEnglishNameBox.Text;
			py_kc.YXSH=txtYXSH.SelectedValue;
			py_kc.KCJBM=CourseLevelDropDown.SelectedValue;
			py_kc.KCLBM=CourseCategoryDropDown.SelectedValue;
			py_kc.KCXF=CourseCreditBox.Text;
			py_kc.KCZXS=CourseHoursBox.Text;
			py_kc.JSBH=TeacherCodeBox.Text;
			py_kc.JSML=TeachingPlanBox.Text;
			py_kc.KKFS=OpeningModeDropDown.SelectedValue;
			py_kc.KKJJ=OpeningSemesterDropDown.SelectedValue;
			py_kc.JLCS=RecordCountDropDown.SelectedValue;
			py_kc.PYBJ=OpenedDropDown.SelectedValue;
			py_kc.KCJJ=CourseIntroBox.Text;
			py_kc.KCYQ=CourseRequirementBox.Text;
			py_kc.QXKC=ElectiveBox.Text;
			py_kc.JSLXBM=TeacherTypeDropDown.SelectedValue;
			py_kc.ckwx=ReferenceBox.Text;
			py_kc.BZ=NoteBox.Text;
			py_kc.syzxs=SyllabusBox.Text;
			py_kc.skyy=TeachingLanguageBox.Text;
			py_kc.kjdz=TextbookBox.Text;
			py_kc.sj=PracticalCheckBox.Checked?"1":"0";
			py_kc.xwkjgcj=DegreeScoreBox.Text;
			py_kc.fxwkjgcj=NonDegreeScoreBox.Text;

			try
			{

				// Only the Add/Update call depends on this test; the transaction code after it
				// runs in both cases.
				if(ts.IsNull( Request.QueryString["id"],"")+""	=="")	
					_py_kc.Add(py_kc);
				else
					_py_kc.Update(py_kc);
                    
					// The transaction covers only the student-type rows. The course row has
					// already been written by Add or Update, so a rollback here leaves the course
					// saved with its old student types.
					SqlConnection objConnection = new SqlConnection( DbConfig.GetSetting() );
					objConnection.Open();
					SqlTransaction objTrans = (SqlTransaction)objConnection.BeginTransaction();
                    
				try
				{
					// Delete-then-insert replaces the whole set. For example, old types {1,2} and
					// selected {2,3} end as rows 2 and 3.
					SqlData.ExecuteNonQuery(objTrans,CommandType.Text,"delete py_kc_xslb where kcbh=@kcbh",new SqlParameter("@kcbh",py_kc.KCBH+""));

					for(int i=0;i<StudentTypeList.Items.Count;i++)
						if(StudentTypeList.Items[i].Selected)
							SqlData.ExecuteNonQuery(objTrans,CommandType.Text,"insert into py_kc_xslb(xslb,kcbh) values(@xslb,@kcbh)",new SqlParameter("@xslb",StudentTypeList.Items[i].Value),new SqlParameter("@kcbh",py_kc.KCBH+""));

					objTrans.Commit();
				}
				catch
				{
					// If any insert fails, the old student-type rows come back and the exception
					// is passed on, so the error message is shown instead of the success alert.
					objTrans.Rollback();
					throw;
				}
				finally
				{
					// Runs after both commit and rollback, so the connection is closed on success
					// and on the rethrown error.
					objConnection.Close();
				}

				
				// Reached only after the commit, so the success alert means both the course and
				// its student types were saved.
				Response.Write("<script>alert('保存成功！');</script>");
			}
			catch(Exception ex)
			{
				// Catches failures from Add or Update and the exception rethrown after a rollback,
				// and shows them with the error prefix.
				PageCtrl.ShowMessage(this,"保存出错!" + ex.Message);
			}
		}

		/// <summary>
		/// Sets every student-type item to the state of Checkbox2, acting as select-all or
		/// clear-all.
		/// </summary>
		private void Checkbox2_CheckedChanged(object sender, System.EventArgs e)
		{
			for(int i=0;i<StudentTypeList.Items.Count;i++)
				StudentTypeList.Items[i].Selected=Checkbox2.Checked;
		}
	    #endregion
		
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// The handlers are wired in InitializeComponent before base.OnInit, so Page_Load is
			// attached before the page's Load event is raised.
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.Checkbox2.CheckedChanged += new System.EventHandler(this.Checkbox2_CheckedChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}

	}
}
