/*
 * Shows one class's graded students for review and lets the user mark the whole class approved or
 * revert that. Dropdowns cascade from department to term, course and class. Each level's Bind
 * method filters by the choices above it and rebinds the levels below, and the change handlers
 * then rebind the grid. BuildSQL returns the grid query and also writes the current department,
 * course and class into the xls_cjlr_kc cookie, which the department and course binders read back
 * on a first visit. Grades under a per-course pass mark are coloured red, both while rows bind and
 * again after binding.
 */
namespace Gmis.Grades
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Nsoft.Common;
	using LogicLayer;
	using GmisData;

	/// <summary>
	///		cjlrsh 的摘要说明。
	/// </summary>
	public class cjlrsh_xls : PageBase
	{
		#region 变量定义

		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.Label lblcj;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.TextBox txtkcmc;
		protected System.Web.UI.WebControls.TextBox txtkcbh;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.WebControls.DropDownList drpkc;
		protected System.Web.UI.WebControls.DropDownList drpbj;
		protected System.Web.UI.WebControls.DropDownList droxq;
		protected System.Web.UI.WebControls.LinkButton Linkbutton4;
		protected System.Web.UI.WebControls.LinkButton Linkbutton3;
		py_cjDetails details=new py_cjDetails();
		Grade cj= new Grade();
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The confirm prompts and list binding happen only on the first request; after that,
			// the event handlers rebind.
			if(!Page.IsPostBack)
			{
				// Returning the confirm result from onclick stops the postback when the user
				// cancels.
				Linkbutton3.Attributes.Add("onclick","return confirm('确定审核通过？')");
				Linkbutton4.Attributes.Add("onclick","return confirm('确定撤消审核？')");
				BindDropYx();
				BindData();		
			}
		}

		#region 绑定数据
		private void BindDropYx()
		{
			// Lists the departments whose xsbh starts with the user's Gmis_LoginUserYx session
			// value, so "01" matches both "01" and "0105".
			drpyx.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs where xsbh like @yx + '%' order by xsbh",new SqlParameter("@yx",Session["Gmis_LoginUserYx"].ToString())).Tables[0].DefaultView;
			drpyx.DataTextField="xsmc";
			drpyx.DataValueField="xsbh";
			drpyx.DataBind();
		
			HttpCookie cookie=base.Request.Cookies["xls_cjlr_kc"];
			if(cookie!=null)
				PageCtrl.SetDrpValue(drpyx,cookie.Values["yx"]); 
			// BindDropXq already goes on to BindDropKc and BindDropBj, so the two calls after it
			// bind those lists again with the same selections.
			BindDropXq();
			BindDropKc();
			BindDropBj();
		}

		/// <summary>
		///绑定课程信息下拉列表
		/// </summary>
		private void BindDropKc()
		{

			// Lists the courses offered in the selected term and department, shown as number and
			// name joined by a space.
			drpkc.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct kcbh,kcbh+' '+kcmc as kcmc from  py_kkbj where termcode=@termcode and yx=@yx",new SqlParameter("@termcode",droxq.SelectedValue),new SqlParameter("@yx",drpyx.SelectedValue)).Tables[0].DefaultView;
			drpkc.DataTextField="kcmc";
			drpkc.DataValueField="kcbh";
			drpkc.DataBind();
			HttpCookie cookie=base.Request.Cookies["xls_cjlr_kc"];
			if(cookie!=null)
				PageCtrl.SetDrpValue(drpkc,cookie.Values["kc"]); 
			BindDropBj();
		}
		private void BindDropBj()
		{		
			drpbj.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select id,bjmc from py_kkbj where termcode=@termcode and kcbh=@kcbh and yx=@yx",new SqlParameter("@termcode",droxq.SelectedValue),new SqlParameter("@kcbh",drpkc.SelectedValue),new SqlParameter("@yx",drpyx.SelectedValue)).Tables[0].DefaultView;
			drpbj.DataTextField="bjmc";
			drpbj.DataValueField="id";
			drpbj.DataBind();

		}
		private void BindDropXq()
		{		
			// Lists only the terms in which the department has classes, latest termcode first.
			droxq.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select termcode,termname from py_tabterm where termcode in(select termcode from py_kkbj where yx=@yx) order by termcode desc ",new SqlParameter("@yx",drpyx.SelectedValue)).Tables[0].DefaultView;
			droxq.DataTextField="termname";
			droxq.DataValueField="termcode";
			droxq.DataBind();
			BindDropKc();

		}
		/// <summary>
		/// 绑定学生成绩列表
		/// </summary>
		private void BindData()
		{	

			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL(),new SqlParameter("@bjid",drpbj.SelectedValue)).Tables[0].DefaultView;
			lblNum.Text="(共:"+ dv.Table.Rows.Count .ToString() +"人)";
		
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString());

			dgData.PageSize=int.Parse(sPageSize); 
			
			
			dgData.DataSource=dv;
			try
			{
				// If binding fails, for instance because the page index from the session is past
				// the data, it is retried on the last page. With index 3 and two pages, it retries
				// with index 1.
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}  
			string xscjxwkjgcj="";
			string xh="";
			for(int i=0;i<dgData.Items.Count;i++)
			{
				TextBox txtCj=(TextBox)dgData.Items[i].FindControl("txtCJ") ;
				xh=dgData.Items[i].Cells[2].Text;
				// The pass mark depends on the student's xklx in py_pyjh. A value of "1" uses the
				// course's xwkjgcj and anything else its fxwkjgcj, each defaulting to 60 when
				// null.
				if(ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xklx from py_pyjh where xh=@xh and kcbh=@kcbh",new SqlParameter("@xh",xh),new SqlParameter("@kcbh",drpkc.SelectedValue)),"").ToString()=="1")
					xscjxwkjgcj=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xwkjgcj from py_kc where kcbh=@kcbh",new SqlParameter("@kcbh",drpkc.SelectedValue)),"60").ToString();
				else
					xscjxwkjgcj=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select fxwkjgcj from py_kc where kcbh=@kcbh",new SqlParameter("@kcbh",drpkc.SelectedValue)),"60").ToString();
				if(txtCj!=null&&txtCj.Text!="")
				{	
					
					// Only a grade above zero and below the mark turns red. With a mark of 60, 55
					// is red while 0 and 60 stay white, and a zero grade is labelled 旷考 in cell 4.
					if(decimal.Parse(txtCj.Text)<decimal.Parse(xscjxwkjgcj)&& decimal.Parse(txtCj.Text)>0)
						txtCj.BackColor=Color.Red;
					else
						txtCj.BackColor=Color.White;

					if(txtCj.Text=="0"||txtCj.Text=="")
					{
						dgData.Items[i].Cells[4].ForeColor=Color.Red;
						dgData.Items[i].Cells[4].Text="旷考";
					}
				}
			}

			string kksj=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select sj from py_kc where kcbh=@kcbh",new SqlParameter("@kcbh",drpkc.SelectedValue)),"").ToString(); 

			// When py_kc.sj is "1", column 6 is shown instead of column 5. Any other value,
			// including no row for the course, shows column 5.
			if(kksj.ToString()=="1")
			{
				dgData.Columns[5].Visible=false;
				dgData.Columns[6].Visible=true;
			}
			else
			{
				dgData.Columns[5].Visible=true;
				dgData.Columns[6].Visible=false;
			}
			


		}
		/// <summary>
		/// 生成SQL Server语句
		/// </summary>
		/// <returns>SQL Server语句</returns>
		public string BuildSQL()
		{
			// Every query build also refreshes the selection cookie, so each grid binding records
			// the current choices.
			SaveSelCookie();			

			string sql="";

			// The grade is rounded to a whole number. shzt reads 已审核 when xklx is "1" and 未审核
			// otherwise.
			sql="select a.id,a.xh,b.xm,xsmc=(select xsmc from py_xs where xsbh=b.yxsh),zymc=(select zymc from v_zy where id=left(b.xsfl,1)+b.zydm),a.lb,a.bjid,convert(int,round(c.cj,0)) as cj,d.cjsx," +
				"case when isnull(xklx,'0')='1' then '已审核' else '未审核' end shzt from py_kkbj_xkjg a ";
			sql+=" join xj b on a.xh=b.xh ";
			sql+=" left outer join py_cj c on a.bjid=c.bjid and a.xh=c.xh ";
			sql+=" left outer join dm_cjsx d on c.kslx=d.cjsxm";

			// With no class selected, "1=2" returns no rows while keeping the following "and"
			// clause valid.
			if(drpbj.SelectedValue!="")			
				sql+=" where  a.bjid=@bjid";
			else
				sql+=" where 1=2 ";

			// Because c.xwbj is tested in WHERE, only students with a py_cj row whose xwbj is '1'
			// appear. Only xsfl values beginning with 1 or 4 pass.
			sql+=" and c.xwbj='1'  and (b.xsfl like '1%' or b.xsfl like '4%')"; 
		
			return(sql + " order by a.xh");

		}
		#endregion

		#region 事件
		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// Header and footer items have ItemIndex -1, so only data rows get the hover colours.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");			
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");			
			}
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}
		/// <summary>
		/// Reports whether s parses as a decimal, not just an integer: "85.5" gives true, while ""
		/// or "abc" gives false.
		/// </summary>
		public bool CtypeInt(string s)
		{
			decimal num=0;
			try
			{
				num=decimal.Parse(s);
				return true;
			}
			catch
			{
				return false;
			}
		}

		#endregion

		#region Web 窗体设计器生成的代码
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
			this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.droxq.SelectedIndexChanged += new System.EventHandler(this.droxq_SelectedIndexChanged);
			this.drpkc.SelectedIndexChanged += new System.EventHandler(this.drpkc_SelectedIndexChanged);
			this.drpbj.SelectedIndexChanged += new System.EventHandler(this.drpbj_SelectedIndexChanged);

			this.Linkbutton3.Click += new System.EventHandler(this.Linkbutton3_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);

			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Linkbutton4.Click += new System.EventHandler(this.Linkbutton4_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion		

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Runs once per grid item, so the pass-mark lookup below costs two queries for every
			// row bound.
			TextBox _txtcj=(TextBox)e.Item.FindControl("txtcj");
			DropDownList _drpCJ=(DropDownList)e.Item.FindControl("drpCJ");

			string keyValue = e.Item.Cells[2].Text;
			string xscjxwkjgcj="";
			if(ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xklx from py_pyjh where xh=@xh and kcbh=@kcbh",new SqlParameter("@xh",keyValue),new SqlParameter("@kcbh",drpkc.SelectedValue)),"").ToString()=="1")
				xscjxwkjgcj=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xwkjgcj from py_kc where kcbh=@kcbh",new SqlParameter("@kcbh",drpkc.SelectedValue)),"60").ToString();
			else
				xscjxwkjgcj=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select fxwkjgcj from py_kc where kcbh=@kcbh",new SqlParameter("@kcbh",drpkc.SelectedValue)),"60").ToString();			
			if(_txtcj!=null)
			{
				// Rewrites the Enter key code 13 as the Tab code 9 on the client, so that Enter
				// moves on to the next field instead of submitting.
				_txtcj.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");
				//设置成绩背景颜色
				try
				{
					// A grade that is not numeric makes Parse throw, and the catch then skips both
					// the colouring and the cell 6 check for that row.
					if(decimal.Parse(_txtcj.Text)<decimal.Parse(xscjxwkjgcj)&& decimal.Parse(_txtcj.Text)!=0)

						_txtcj.BackColor=Color.Red;

					if(e.Item.Cells[6].Text=="3")
					{
						e.Item.Cells[4].ForeColor=Color.Red;
					}
				}
				catch
				{}
			}
			if(_drpCJ!=null)
			{
				// The choice list is read from cjlrfs once per grid row, and the option whose lrcj
				// equals cell 8 is then selected.
				_drpCJ.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select mc,lrcj from cjlrfs");
				_drpCJ.DataTextField="mc";
				_drpCJ.DataValueField="lrcj";
				_drpCJ.DataBind();
			}
			try
			{
				for(int i=0;i<_drpCJ.Items.Count;i++)
				{
					if(_drpCJ.Items[i].Value==e.Item.Cells[8].Text)
						_drpCJ.Items[i].Selected =true;
				}
			}
			catch
			{}
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Rebinding the terms cascades to courses and classes before the grid is rebuilt.
			BindDropXq();
			BindData();
		}

		private void drpkc_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindDropBj();
			BindData();
		}
		//保存下拉列表Cookie
		private void SaveSelCookie()
		{
			// No expiry is set, so the browser keeps the cookie only for its session. yx, kc and
			// bj are stored as subkeys.
			HttpCookie cookie=new HttpCookie("xls_cjlr_kc");
			cookie.Values.Add("yx",drpyx.SelectedValue);
			cookie.Values.Add("kc",drpkc.SelectedValue);
			cookie.Values.Add("bj",drpbj.SelectedValue);
			base.Response.AppendCookie(cookie);
		}

		private void droxq_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A new term rebinds the courses and, through them, the classes.
			BindDropKc();
			BindData();
		}

		private void drpbj_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void Linkbutton3_Click(object sender, System.EventArgs e)
		{
			string sql="";
			try
			{
				sql=sql + "update py_cj set xklx='1' where bjid=@bjid";
				// Approves every py_cj row of the selected class at once by setting xklx to "1".
				// Any exception ends the handler with no message or rebind.
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,sql,new SqlParameter("@bjid",drpbj.SelectedValue));
				PageCtrl.ShowMessage(this,"审核通过！");
				BindData();
			}
			catch
			{}
		}

		private void Linkbutton4_Click(object sender, System.EventArgs e)
		{
			string sql="";
			try
			{
				// Sets xklx back to "0" for the whole class, which BuildSQL then shows as 未审核.
				sql=sql + "update py_cj set xklx='0' where bjid=@bjid";
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,sql,new SqlParameter("@bjid",drpbj.SelectedValue));
				PageCtrl.ShowMessage(this,"撤消审核！");
				BindData();
			}
			catch
			{}
		}
	}
}
