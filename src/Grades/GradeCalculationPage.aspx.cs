/*
 * Lets a user pick a term, course and grade year and start server-side calculations through stored
 * procedures, while keeping a working list of chosen classes in the table py_jsggh_xzbj. On first
 * load the page empties that table and fills the grade, term and course dropdowns. It then binds
 * the course and class lists in dependency order, because each query reads the selection of the
 * dropdown bound before it. Adding or removing a class writes to py_jsggh_xzbj and rebinds both
 * list boxes. Each of the three link buttons asks for confirmation in the browser, runs one stored
 * procedure and reports the result in a message.
 */
namespace Gmis.Grades
{
	using System;
	using System.Data;
	using System.Data.SqlClient;

	/// <summary>
	/// 对选修课计算规格化学分绩点
	/// </summary>
	public class GradeCalculationPage : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.WebControls.Label lblCtermname;
		protected System.Web.UI.WebControls.Label lblCtermcode;
		protected System.Web.UI.HtmlControls.HtmlTable ProgressTable;

		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DropDownList TermDropDown;
		protected System.Web.UI.WebControls.DropDownList CourseDropDown;
		protected System.Web.UI.WebControls.Button btnAdd;
		protected System.Web.UI.WebControls.Button btnDel;
		/// <summary>
		/// Holds the classes of the selected term and course that can still be added, with class
		/// name as text and class id as value.
		/// </summary>
		protected System.Web.UI.WebControls.ListBox listbj;
		/// <summary>
		/// Holds every class whose id is currently stored in py_jsggh_xzbj.
		/// </summary>
		protected System.Web.UI.WebControls.ListBox listbj1;

		protected System.Web.UI.WebControls.LinkButton LinkButton1;
		protected System.Web.UI.WebControls.LinkButton LinkButton2;
		protected System.Web.UI.WebControls.DropDownList CourseTermDropDown;
		protected System.Web.UI.WebControls.TextBox CourseCodeBox;
		protected System.Web.UI.WebControls.DropDownList dronj;
		protected System.Web.UI.WebControls.LinkButton LinkButton3;

		protected searchterm searchterm1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!this.Page.IsPostBack)
			{
				// The confirm result is returned from onclick, so cancelling the dialog stops the
				// postback and the calculation only runs after the user agrees.
				LinkButton1.Attributes.Add("onclick","return confirm('是否确定计算!');");
				LinkButton2.Attributes.Add("onclick","return confirm('是否确定计算!');");
				LinkButton3.Attributes.Add("onclick","return confirm('是否确定计算!');");
				// Deletes every row of the selection table, so each fresh visit starts with an
				// empty listbj1; it runs through ExecuteDataset even though the statement returns
				// no rows.
				GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"delete from py_jsggh_xzbj");

				//年级
				dronj.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select distinct nj from xj order by nj desc").Tables[0].DefaultView;
				dronj.DataTextField = "nj";
				dronj.DataValueField = "nj";
				dronj.DataBind();

                //学期－sql2005
                TermDropDown.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select termCode,termName from py_tabterm order by termcode desc").Tables[0].DefaultView;
                TermDropDown.DataTextField="termName";
                TermDropDown.DataValueField="termCode";  
                TermDropDown.DataBind();

                //学期－sql2005
                CourseTermDropDown.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select termCode,termName from py_tabterm order by termcode desc").Tables[0].DefaultView;
                CourseTermDropDown.DataTextField="termName";
                CourseTermDropDown.DataValueField="termCode";  
                CourseTermDropDown.DataBind();
                // BindKc reads TermDropDown.SelectedValue and BindBj reads
                // CourseDropDown.SelectedValue, so both must run after the term dropdown is bound,
                // and in this order; after DataBind a dropdown with items selects its first entry,
                // which here is the highest termcode.
                BindKc();
                BindBj();

                //当前学期                
				DataTable dv = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from v_current_term").Tables[0];
                // Only the first row of the view is used; if the view returns no rows, both labels
                // keep their markup text.
                if(dv.Rows.Count>0)
                {
                    lblCtermcode.Text=dv.Rows[0]["termcode"].ToString();
                    lblCtermname.Text=dv.Rows[0]["termname"].ToString();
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
			this.TermDropDown.SelectedIndexChanged += new System.EventHandler(this.TermDropDown_SelectedIndexChanged);
			this.CourseDropDown.SelectedIndexChanged += new System.EventHandler(this.CourseDropDown_SelectedIndexChanged);
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
			this.LinkButton1.Click += new System.EventHandler(this.LinkButton1_Click);
			this.LinkButton2.Click += new System.EventHandler(this.LinkButton2_Click);
			this.LinkButton3.Click += new System.EventHandler(this.LinkButton3_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// A new term changes the course list, which in turn changes the class list, so both
		/// rebinds are needed in this order.
		/// </summary>
		private void TermDropDown_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindKc();
			BindBj();
		}

		private void CourseDropDown_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindBj();
		}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			// SelectedValue is an empty string when no class is selected, so the click does
			// nothing in that case.
			if(listbj.SelectedValue!="")
			{
				SqlParameter[] param=new SqlParameter[2];
				param[0]=new SqlParameter("@kcbh",CourseDropDown.SelectedValue);
				param[1]=new SqlParameter("@bjid",listbj.SelectedValue);
				// The insert names no columns, so it depends on the table's columns being in the
				// order course code, then class id.
				GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text,"insert into py_jsggh_xzbj values(@kcbh,@bjid)",param);
			    BindList();
			    BindList1();
			}
		}
		private void BindKc()
		{
			SqlParameter[] param=new SqlParameter[1];
			param[0]=new SqlParameter("@termcode",TermDropDown.SelectedValue);
			// Each course is shown as its code, a space and its name, for example code 0101 and
			// name Algebra appear as "0101 Algebra", while the item value stays 0101.
			CourseDropDown.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select kcbh+' '+kcmc kcmc,kcbh from py_kkbj where termcode=@termcode order by kcbh",param).Tables[0].DefaultView;
			CourseDropDown.DataTextField = "kcmc";
			CourseDropDown.DataValueField = "kcbh";
			CourseDropDown.DataBind();
		}
		private void BindBj()
		{
			SqlParameter[] param=new SqlParameter[2];
			param[0]=new SqlParameter("@termcode",TermDropDown.SelectedValue);
			param[1]=new SqlParameter("@kcbh",CourseDropDown.SelectedValue);
			// Lists the classes of the chosen term and course, but the NOT IN filter compares
			// course codes, so once any class of this course is in py_jsggh_xzbj, none of its
			// classes are listed.
			listbj.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select bjmc,[id] from py_kkbj where termcode=@termcode and kcbh=@kcbh and kcbh not in(select kcbh from py_jsggh_xzbj)",param);
			listbj.DataTextField = "bjmc";
			listbj.DataValueField = "id";
			listbj.DataBind();
		}
		private void BindList()
		{
			SqlParameter[] param=new SqlParameter[2];
			param[0]=new SqlParameter("@termcode",TermDropDown.SelectedValue);
			param[1]=new SqlParameter("@kcbh",CourseDropDown.SelectedValue);
			// Runs the same query as BindBj; the add and delete handlers call this method to
			// refresh listbj.
			listbj.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select bjmc,[id] from py_kkbj where termcode=@termcode and kcbh=@kcbh and kcbh not in(select kcbh from py_jsggh_xzbj)",param);
			listbj.DataTextField = "bjmc";
			listbj.DataValueField = "id";
			listbj.DataBind();
		}
		private void BindList1()
		{
			// Takes no parameters, so it lists the selected classes across all terms and courses,
			// not just the current ones.
			listbj1.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select bjmc,[id] from py_kkbj where [id] in(select bjid from py_jsggh_xzbj)");
			listbj1.DataTextField = "bjmc";
			listbj1.DataValueField = "id";
			listbj1.DataBind();
		}

		private void btnDel_Click(object sender, System.EventArgs e)
		{
			if(listbj1.SelectedValue!="")
			{
				SqlParameter[] param=new SqlParameter[1];
				param[0]=new SqlParameter("@bjid",listbj1.SelectedValue);
			    // Removes every row with this class id, including any duplicates that were added
			    // earlier.
			    GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text,"delete from py_jsggh_xzbj where bjid=@bjid",param);
			    BindList();
			    BindList1();
			}
		}

		private void LinkButton1_Click(object sender, System.EventArgs e)
		{
			SqlParameter[] param=new SqlParameter[2];
			param[0]=new SqlParameter("@termcode",SqlDbType.VarChar);
			param[1]=new SqlParameter("@kcbh",SqlDbType.VarChar);
			param[0].Value=TermDropDown.SelectedValue;
			param[1].Value=CourseDropDown.SelectedValue;

			try
			{
				// Runs p_py_gghcjjs_fbj with the chosen term and course; any exception is caught
				// and only the generic failure message is shown, with no error detail.
				GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.StoredProcedure,"p_py_gghcjjs_fbj",param);
				BindList1();
				PageCtrl.ShowMessage(this,"计算成功");
			}
			catch
			{
				PageCtrl.ShowMessage(this,"计算失败！请与管理员联系！");
			}
		}

		private void LinkButton2_Click(object sender, System.EventArgs e)
		{
			// Validation happens in order: an empty or whitespace-only box stops first, then a
			// code with a count of 0 in py_kc stops, and only a known code reaches the procedure.
			if(CourseCodeBox.Text.Trim()=="")
				PageCtrl.ShowMessage(this,"课程编号不可为空!");
			else if(Nsoft.Common.PageBase.ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),CommandType.Text,"select count(kcbh) from py_kc where kcbh=@kcbh",new SqlParameter[]{new SqlParameter("@kcbh",CourseCodeBox.Text.Trim())}),"").ToString()=="0")
				PageCtrl.ShowMessage(this,"课程编号输入不正确!请重新输入!");
			else
			{
				SqlParameter[] param=new SqlParameter[2];
				param[0]=new SqlParameter("@termcode",SqlDbType.VarChar);
				param[1]=new SqlParameter("@kcbh1",SqlDbType.VarChar);
				// Takes the term from CourseTermDropDown, not TermDropDown, and passes the trimmed
				// box text as @kcbh1; for example "  0101 " becomes "0101".
				param[0].Value=CourseTermDropDown.SelectedValue;
				param[1].Value=CourseCodeBox.Text.Trim();

				try
				{
					GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.StoredProcedure,"p_py_gghxfjs_kc",param);
					BindList1();
					PageCtrl.ShowMessage(this,"计算成功");
				}
				catch
				{
					PageCtrl.ShowMessage(this,"计算失败！请与管理员联系！");
				}
			}
		}

		private void LinkButton3_Click(object sender, System.EventArgs e)
		{
			SqlParameter[] param=new SqlParameter[1];
			param[0]=new SqlParameter("@nj",SqlDbType.VarChar);
			// The selected grade year is sent as a varchar @nj to p_py_gghxfjs.
			param[0].Value=dronj.SelectedValue;

			try
			{
				GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.StoredProcedure,"p_py_gghxfjs",param);
				// On success, listbj1 is rebound the same way as in the other two calculation
				// handlers.
				BindList1();
				PageCtrl.ShowMessage(this,"计算成功");
			}
			catch
			{
				PageCtrl.ShowMessage(this,"计算失败！请与管理员联系！");
			}
		}
	}

}
