/*
 * Runs the stored procedure p_pyfainto_pyfa with a year and category chosen from existing plans, a
 * typed year, a mirrored category, and an optional major and department. Changing the category
 * reloads the year list, the departments and the majors, and copies the choice into
 * StudentCategoryMirror. Changing the department reloads only the majors. The session key
 * Gmis_LoginUserYx limits which departments are offered and must be present, because its ToString
 * is called directly.
 */
namespace Gmis.Scheduling
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Web.UI.WebControls;
	using Nsoft.Common;
	using GmisData;

	public class pyfa_intopyfa : PageBase
	{
		protected System.Web.UI.WebControls.DropDownList StudentCategoryList;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.TextBox YearTextBox;
		protected System.Web.UI.WebControls.DropDownList StudentCategoryMirror;
		protected System.Web.UI.WebControls.DropDownList drond;
		protected System.Web.UI.WebControls.DropDownList MajorDropDown;
		protected System.Web.UI.WebControls.DropDownList DepartmentDropDown;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
	
		/// <summary>
		/// Dropdowns are bound only on the first request. After that, the two SelectedIndexChanged
		/// handlers rebind them.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
				BindDropnd();
		}

		protected override void OnInit(EventArgs e)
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
			this.StudentCategoryList.SelectedIndexChanged += new System.EventHandler(this.droxslb_SelectedIndexChanged);
			this.DepartmentDropDown.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		private void droxslb_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindDropnd();
		}
		private void BindYx()
		{
			// A missing row gives null, which ts.IsNull turns into "". This value decides which
			// department query runs below.
			string xwhyx = ts.IsNull(QueryScalar("select xwhbh from py_xs where xsbh=@yx", new SqlParameter("@yx", Session["Gmis_LoginUserYx"].ToString())),"").ToString();
			if(Session["Gmis_LoginUserYx"].ToString()!="")
			{
               
					// If the user's department is not its own xwhbh, the list is filtered with
					// LIKE on the user's value. If it is equal, the list shows every department
					// whose xwhbh is that value.
					if(Session["Gmis_LoginUserYx"].ToString()!=xwhyx)
					{
						DepartmentDropDown.DataSource = QueryDataset("select * from py_xs where xsbh like @yx order by xsbh", new SqlParameter("@yx", Session["Gmis_LoginUserYx"].ToString())).Tables[0].DefaultView;
						DepartmentDropDown.DataTextField="xsmc";
						DepartmentDropDown.DataValueField="xsbh";
						DepartmentDropDown.DataBind();
					}
					else
					{
						DepartmentDropDown.DataSource = QueryDataset("select * from py_xs where xsbh in (select xsbh from py_xs where xwhbh=@yx)", new SqlParameter("@yx", Session["Gmis_LoginUserYx"].ToString())).Tables[0].DefaultView;
						DepartmentDropDown.DataTextField="xsmc";
						DepartmentDropDown.DataValueField="xsbh";
						DepartmentDropDown.DataBind();
					}

			}
			else
			{
				DepartmentDropDown.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs order by xsbh").Tables[0].DefaultView;
				DepartmentDropDown.DataTextField="xsmc";
				DepartmentDropDown.DataValueField="xsbh";
				DepartmentDropDown.DataBind();
			}
			// The blank "--请选择--" entry appears only for an empty session value, so a user with a
			// department always has one selected.
			if(Session["Gmis_LoginUserYx"].ToString()=="")
				DepartmentDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}
		private void BindZy()
		{
			// Categories "10", "30" and "sbld" take majors from py_zy through xslb '0'. Other
			// categories read xk_sbxwzy through xslb '1', with its columns aliased to zydm and mc
			// so the same text and value fields still work.
			if(StudentCategoryList.SelectedValue == "10" || StudentCategoryList.SelectedValue == "30" || StudentCategoryList.SelectedValue == "sbld")
			{
				MajorDropDown.DataSource=QueryDataset("select  zydm, mc from py_zy where zydm in (select zydm from py_xs_zy where xsbh=@xsbh and xslb='0') order by zydm", new SqlParameter("@xsbh", DepartmentDropDown.SelectedValue)).Tables[0].DefaultView;
				MajorDropDown.DataTextField="mc";
				MajorDropDown.DataValueField="zydm";
				MajorDropDown.DataBind();
				MajorDropDown.Items.Insert(0,new ListItem("--请选择--",""));
			}
			else
			{
				MajorDropDown.DataSource=QueryDataset("select xwzydm as zydm,xwzymc as mc from xk_sbxwzy where xwzydm in (select zydm from py_xs_zy where xsbh=@xsbh and xslb='1') order by zydm", new SqlParameter("@xsbh", DepartmentDropDown.SelectedValue)).Tables[0].DefaultView;
				MajorDropDown.DataTextField="mc";
				MajorDropDown.DataValueField="zydm";
				MajorDropDown.DataBind();
				MajorDropDown.Items.Insert(0,new ListItem("--请选择--",""));
			}
		}

		private void BindDropnd()
		{
			string sql="";
			// "sbld" is mapped to the literal xsfl '12'. Any other value is sent as @xsfl, which
			// is passed in both cases.
			if(StudentCategoryList.SelectedValue == "sbld")
				sql = "select DISTINCT nd  from py_pyfa_m where xsfl='12' order by nd desc";			
			else
                sql = "select DISTINCT nd  from py_pyfa_m where xsfl=@xsfl order by nd desc";
		    drond.DataSource=QueryDataset(sql, new SqlParameter("@xsfl", StudentCategoryList.SelectedValue));
			drond.DataTextField="nd";
			drond.DataValueField="nd";
			drond.DataBind();

			// The order matters because BindZy reads DepartmentDropDown.SelectedValue, so
			// departments must be bound before majors.
			BindYx();
			BindZy();

			// Each item is cleared before the matching one is selected, so the mirror never has
			// two selected items. A DropDownList throws when rendering in that state.
			for(int i=0;i<StudentCategoryMirror.Items.Count;i++)
			{
				if(StudentCategoryMirror.Items[i].Selected)
					StudentCategoryMirror.Items[i].Selected = false;
				if(StudentCategoryList.SelectedValue == StudentCategoryMirror.Items[i].Value)
					StudentCategoryMirror.Items[i].Selected = true;
			}

		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Uses the same year checks as the other search: not empty, at least 4 characters, not
			// "....", an integer, and not below 1900.
			if(YearTextBox.Text.Trim()=="")
			{
				Response.Write("<script>alert('年度不可为空!');</script>");
				return;
			}
			else
			{
				if(YearTextBox.Text.Length < 4)
				{
					Response.Write("<script>alert('请输入合法年度!');</script>");
					return;
				}
				else
				{
					int a;
					try
					{
						if(YearTextBox.Text.Equals("...."))
						{
							Response.Write("<script>alert('请输入合法年度!');</script>");
							return;
						}
						a = int.Parse(YearTextBox.Text);
						if(a<1900)
						{
							Response.Write("<script>alert('请输入合法年度!');</script>");
							return;
						}
					}
					catch
					{
						Response.Write("<script>alert('请输入合法年度!');</script>");
						return;
					}
				}
	
			}

			// The arguments are passed in order: source year, category, typed year, mirrored
			// category, major and department. A blank major becomes '%'. If the department is
			// blank as well, both become '%'. The success alert is written whenever the call
			// returns without throwing.
			if(MajorDropDown.SelectedValue !="" && DepartmentDropDown.SelectedValue != "")
			{
	
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),"p_pyfainto_pyfa",drond.SelectedValue,StudentCategoryList.SelectedValue,YearTextBox.Text,StudentCategoryMirror.SelectedValue,MajorDropDown.SelectedValue,DepartmentDropDown.SelectedValue);
				Response.Write("<script>alert('培养方案调入成功！');</script>");
			}
			else if (DepartmentDropDown.SelectedValue != "" && MajorDropDown.SelectedValue == "")
			{
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),"p_pyfainto_pyfa",drond.SelectedValue,StudentCategoryList.SelectedValue,YearTextBox.Text,StudentCategoryMirror.SelectedValue,'%',DepartmentDropDown.SelectedValue);
				Response.Write("<script>alert('培养方案调入成功！');</script>");
			}
			else
			{
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),"p_pyfainto_pyfa",drond.SelectedValue,StudentCategoryList.SelectedValue,YearTextBox.Text,StudentCategoryMirror.SelectedValue,'%','%');
				Response.Write("<script>alert('培养方案调入成功！');</script>");
			}
		}

		/// <summary>
		/// Only the majors depend on the department, so the year and department lists keep their
		/// selections.
		/// </summary>
		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindZy();
		}

		/// <summary>
		/// Fill opens and closes the connection itself. The DataSet is returned disconnected.
		/// </summary>
		private static DataSet QueryDataset(string sql, params SqlParameter[] parms)
		{
			using(SqlConnection conn = new SqlConnection(DbConfig.GetSetting()))
			using(SqlDataAdapter da = new SqlDataAdapter(sql, conn))
			{
				da.SelectCommand.Parameters.AddRange(parms);
				DataSet ds = new DataSet();
				da.Fill(ds);
				return ds;
			}
		}

		/// <summary>
		/// Returns the first column of the first row, or null if there are no rows. The using
		/// blocks close the connection.
		/// </summary>
		private static object QueryScalar(string sql, params SqlParameter[] parms)
		{
			using(SqlConnection conn = new SqlConnection(DbConfig.GetSetting()))
			using(SqlCommand cmd = new SqlCommand(sql, conn))
			{
				cmd.Parameters.AddRange(parms);
				conn.Open();
				return cmd.ExecuteScalar();
			}
		}
	}
}
