/*
 * Server-side page that lists the enrolled rows of one class offering and lets the user enter,
 * check, save, delete and print a score for each row. Four cascading drop-downs (drpyx, droxq,
 * drpkc, drpbj) narrow the selection: the bind methods fill each list from the selections above it
 * and then rebind the lists below. BuildSQL turns the chosen class id into the grid query and
 * stores the selections in a cookie, which BindDropYx and BindDropKc read back on a later first
 * load. BindData shows the rows and colours them against a pass mark looked up for each student,
 * and Linkbutton2_Click validates through CheckCj before writing every row in one transaction.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LogicLayer;
using GmisData;
using Nsoft.Common;

namespace Gmis.Grades
{
	public class xls_cjlr_kc : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.Label lblcj;
		LogicLayer.py_cjDetails details = new py_cjDetails();
		LogicLayer.Grade cj = new Grade();

		protected LinkButton Linkbutton2;
		protected HyperLink lnkExit;
		protected DataGrid dgData;
		protected TextBox txtkcmc;
		protected TextBox txtkcbh;
		protected HtmlInputImage cmdQuery;
		protected DropDownList drpyx;
		protected DropDownList drpkc;
		protected DropDownList drpbj;
		protected DropDownList droxq;
		protected HtmlInputImage Image1;
		protected LinkButton linkPrint;
		protected LinkButton Linkbutton1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.IsPostBack)
			{
				// Returning false from confirm cancels the postback, so Image1_ServerClick runs
				// only when the user accepts the prompt.
				this.Image1.Attributes.Add("onclick","return confirm('确定删除所选学期该课程的班级的学生成绩，请仔细核对？')");
				// The lists must be bound before BindData, because BuildSQL reads
				// drpbj.SelectedValue.
				BindDropYx();
				BindData();
	
			}

		}
		
		private void BindDropYx()
		{
			// Prefix match on the session value: a value of "01" lists xsbh "01" and "0102". If
			// the session key is missing, ToString throws here.
			this.drpyx.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs where xsbh like @yx+'%' order by xsbh",
				new SqlParameter("@yx",this.Session["Gmis_LoginUserYx"].ToString())).Tables[0].DefaultView;
			this.drpyx.DataTextField = "xsmc";
			this.drpyx.DataValueField = "xsbh";
			this.drpyx.DataBind();
			HttpCookie objPageSet = Request.Cookies["xls_cjlr_kc"];
			if (objPageSet != null)
				PageCtrl.SetDrpValue(this.drpyx, objPageSet.Values["yx"]);
			BindDropXq();
			BindDropKc();
			BindDropBj();
		}
		private void BindDropKc()
		{
			// Lists the courses offered in the chosen term and department, limited to those linked
			// in py_kc_xslb to a category whose xsfl starts with '1'. distinct keeps a course with
			// several classes to a single entry, shown as code, a space and the name.
			drpkc.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct kcbh,kcbh+' '+kcmc as kcmc from  py_kkbj where termcode=@termcode and yx=@yx and kcbh in (select kcbh from py_kc_xslb where xslb in (select xslbm from dm_xslb where xsfl like '1%') )  ",
				new SqlParameter("@termcode",this.droxq.SelectedValue),
				new SqlParameter("@yx",this.drpyx.SelectedValue)).Tables[0].DefaultView;
			drpkc.DataTextField="kcmc";
			drpkc.DataValueField="kcbh";
			drpkc.DataBind();
			HttpCookie objPageSet = Request.Cookies["xls_cjlr_kc"];
			if (objPageSet != null)
				PageCtrl.SetDrpValue(this.drpkc, objPageSet.Values["kc"]);
			BindDropBj();
		}
		private void BindDropBj()
		{
			// The value is the offering id, which BuildSQL uses as the bjid filter.
			drpbj.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select id,bjmc from py_kkbj where termcode=@termcode and kcbh=@kcbh and yx=@yx",
				new SqlParameter("@termcode",this.droxq.SelectedValue),
				new SqlParameter("@kcbh",this.drpkc.SelectedValue),
				new SqlParameter("@yx",this.drpyx.SelectedValue)).Tables[0].DefaultView;
			drpbj.DataTextField="bjmc";
			drpbj.DataValueField="id";
			drpbj.DataBind();
		}
		private void BindDropXq()
		{
			// Only terms that have an offering for the department are listed, highest termcode
			// first, so after binding the newest term is selected.
			droxq.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select termcode,termname from py_tabterm where termcode in(select termcode from py_kkbj where yx=@yx) order by termcode desc ",
				new SqlParameter("@yx",this.drpyx.SelectedValue)).Tables[0].DefaultView;
			droxq.DataTextField="termname";
			droxq.DataValueField="termcode";
			droxq.DataBind();
			BindDropKc();
		}

		private void BindData()
		{
			DataView dvData;
		
			dvData=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,this.BuildSQL()).Tables[0].DefaultView;
			// Counts every row the query returns, not just the rows on the visible grid page.
			lblNum.Text = "(共:"+dvData.Table.Rows.Count.ToString()+"人)";
			// A stored page index past the end makes DataBind throw, and the catch moves to the
			// last page instead: index 5 with three pages becomes 2.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["page"],"0").ToString());
			dgData.PageSize=int.Parse(sPageSize);
			dgData.DataSource = dvData;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}
			string m_txt="";
			string xh="";
			for(int i=0;i<dgData.Items.Count;i++)
			{
			    System.Web.UI.WebControls.TextBox txtcj=(System.Web.UI.WebControls.TextBox)this.dgData.Items[i].FindControl("txtCJ");
				// Cells[2] holds the xh used to find this student's plan row.
				xh=this.dgData.Items[i].Cells[2].Text;	

				// The pass mark is py_kc.xwkjgcj when the student's py_pyjh xklx is "1", otherwise
				// fxwkjgcj; either falls back to 60 when missing.
				if(ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xklx from py_pyjh where xh=@xh and kcbh=@kcbh",
					new SqlParameter("@xh",xh),
					new SqlParameter("@kcbh",this.drpkc.SelectedValue)),"").ToString()=="1")
					m_txt=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select isnull(xwkjgcj,'60') from py_kc where kcbh=@kcbh",new SqlParameter("@kcbh",drpkc.SelectedValue)),"60").ToString();
				else
					m_txt=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select isnull(fxwkjgcj,'60') from py_kc where kcbh=@kcbh",new SqlParameter("@kcbh",drpkc.SelectedValue)),"60").ToString();
			   if (txtcj!= null && txtcj.Text!="")
			   {
				   // With a mark of 60, a score of 45 turns red and 0 stays white. A text that is
				   // not a number makes decimal.Parse throw out of BindData.
				   if(decimal.Parse(txtcj.Text)<decimal.Parse(m_txt) && decimal.Parse(txtcj.Text)>0)
					   txtcj.BackColor=System.Drawing.Color.Red;
				   else
					   txtcj.BackColor=System.Drawing.Color.White;

				   // A score of 0 replaces the text of Cells[4] with a fixed red marker.
				   if(txtcj.Text=="0" || txtcj.Text=="")
				   {
					   this.dgData.Items[i].Cells[4].ForeColor=System.Drawing.Color.Red;
					   this.dgData.Items[i].Cells[4].Text="旷考";
				   }

			   }
			}
			string sj=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select sj from py_kc where kcbh=@kcbh",new SqlParameter("@kcbh",drpkc.SelectedValue)),"").ToString();
			// The course flag sj decides the entry column. "1" shows column 6 and hides column 5;
			// any other value does the reverse. Linkbutton2_Click uses the same flag to choose
			// between drpCJ and txtCJ.
			if(sj.ToString()=="1")
			{
				this.dgData.Columns[5].Visible=false;
				this.dgData.Columns[6].Visible=true;
			}
			else
			{
				this.dgData.Columns[5].Visible=true;
				this.dgData.Columns[6].Visible=false;
			}
				
		}
		public string BuildSQL()
		{
			// Every query build also rewrites the selection cookie.
			SaveSelCookie();
			string sqlStr;

			// The cj column is returned raw when the course's sj is '1', and rounded to an integer
			// otherwise. The left joins keep enrolled students who have no score row, with cj
			// null.
			sqlStr= "select a.id,a.xh,b.xm,xsmc=(select xsmc from py_xs where xsbh=b.yxsh),zymc=(select zymc from v_zy where id=left(b.xsfl,1)+b.zydm),a.lb,a.bjid, case when (select isnull(sj,0) from py_kc where kcbh in (select kcbh from py_kkbj where id=a.bjid))='1' then c.cj else convert(int,round(c.cj,0)) end  cj,d.cjsx from py_kkbj_xkjg a ";
			sqlStr=sqlStr+" join xj b on a.xh=b.xh ";
			sqlStr=sqlStr+" left outer join py_cj c on a.bjid=c.bjid and a.xh=c.xh ";
			sqlStr=sqlStr+" left outer join dm_cjsx d on c.kslx=d.cjsxm";
			// Single quotes are doubled before the value is spliced into the literal. With no
			// class selected, "1=2" returns no rows and still lets the following "and" clause
			// parse.
			if(drpbj.SelectedValue!="")
				sqlStr=sqlStr+" where  a.bjid='"+drpbj.SelectedValue.Replace("'","''")+"'";
			else
				sqlStr=sqlStr+" where 1=2 ";
			// Only students whose xsfl starts with '1' or '4' are listed.
			sqlStr+=" and (b.xsfl like '1%' or b.xsfl like '4%')";
			sqlStr=sqlStr+" order by a.xh";
			return sqlStr;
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
			this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.droxq.SelectedIndexChanged += new System.EventHandler(this.droxq_SelectedIndexChanged);
			this.drpkc.SelectedIndexChanged += new System.EventHandler(this.drpkc_SelectedIndexChanged);
			this.drpbj.SelectedIndexChanged += new System.EventHandler(this.drpbj_SelectedIndexChanged);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Image1.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image1_ServerClick);
			this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
			this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
			this.Linkbutton2.Click += new System.EventHandler(this.Linkbutton2_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// Header and footer items have index -1, so only data rows get the hover colours.
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
		
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void Linkbutton2_Click(object sender, System.EventArgs e)
		{
			int i=0;
			string xklx="";
			// CheckCj returns false on an empty grid, so the loop below runs at least once and
			// kkbj_info always holds a loaded offering.
			if(!CheckCj())
				return;
			LogicLayer.py_kkbjDetails kkbj_info=new LogicLayer.py_kkbjDetails();
			LogicLayer.ClassOfferingLogic kkbj=new LogicLayer.ClassOfferingLogic();
			LogicLayer.py_kkbj_xkjgDetails kkbj_xkjg_info;
			LogicLayer.ClassEnrollmentLogic kkbj_xkjg=new LogicLayer.ClassEnrollmentLogic();
			LogicLayer.xjDetails xj_info;
			LogicLayer.Student2 xj=new LogicLayer.Student2();
			System.Data.SqlClient.SqlConnection myConnection=new System.Data.SqlClient.SqlConnection(DbConfig.GetSetting());
			myConnection.Open();
			System.Data.SqlClient.SqlTransaction myTrans=myConnection.BeginTransaction();
		
			string sj=SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select sj from py_kc where kcbh=@kcbh",new SqlParameter("@kcbh",drpkc.SelectedValue)).ToString();
			string cj="";
			try
			{
				for(i=0;i<this.dgData.Items.Count;i++)
				{
					System.Web.UI.WebControls.TextBox txtcj=(System.Web.UI.WebControls.TextBox)this.dgData.Items[i].FindControl("txtCJ");
					System.Web.UI.WebControls.DropDownList drpcj=(DropDownList)this.dgData.Items[i].FindControl("drpCJ");

					// For the drop-down form kslx is always "1". For text entry a score of 0 gives
					// "2" and any other score gives "1".
					if(sj.ToString()=="1")
						{
							
							cj=drpcj.SelectedValue;
							xklx="1";
						}
						else
					{

							cj=txtcj.Text;
							xklx=decimal.Parse(txtcj.Text)==0?"2":"1";								
					}

					// Cells[7] holds the enrollment id that leads to the offering and the student
					// record.
					kkbj_xkjg_info=kkbj_xkjg.GetDetails(this.dgData.Items[i].Cells[7].Text);
					kkbj_info=kkbj.GetDetails(kkbj_xkjg_info.bjid);
					xj_info=xj.GetDetails(kkbj_xkjg_info.xh);

					DataTable dtPyjh=SqlData.ExecuteDataset(myTrans,CommandType.Text,"select * from py_pyjh where xh=@xh and kcbh=@kcbh",
						new SqlParameter("@xh",kkbj_xkjg_info.xh),
						new SqlParameter("@kcbh",kkbj_info.kcbh)).Tables[0];
					// Months from rxrq to the term's begindate, plus 7, divided by 6 in integer
					// arithmetic: 13 months gives (13+7)/6 = 3. It is 1 when either date is
					// missing. This query runs on its own connection, outside the transaction.
					string dqxq=SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"\tselect dqxq=isnull((datediff(month,(select rxrq from xj where xh=@xh),(select begindate from py_tabterm where termcode=@termcode))+7)/6,'1')",
						new SqlParameter("@xh",kkbj_xkjg_info.xh),
						new SqlParameter("@termcode",droxq.SelectedValue)).ToString();
					string jgcj="";
					if(ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xklx from py_pyjh where xh=@xh and kcbh=@kcbh",
						new SqlParameter("@xh",kkbj_xkjg_info.xh),
						new SqlParameter("@kcbh",kkbj_info.kcbh)),"").ToString()=="1")
						jgcj=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select isnull(xwkjgcj,'60')  from py_kc where kcbh=@kcbh",new SqlParameter("@kcbh",kkbj_info.kcbh)),"60").ToString();
					else
						jgcj=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select isnull(fxwkjgcj,'60') from py_kc where kcbh=@kcbh",new SqlParameter("@kcbh",kkbj_info.kcbh)),"60").ToString();

					//写入成绩
					string sqlStr="delete from py_cj where xh=@xh and kcbh=@kcbh and termcode=@termcode";
					// Delete then insert on the same transaction, so each student, course and term
					// ends with exactly one score row.
					sqlStr+=" insert into py_cj(xh,termcode,xxxq,kcbh,bjid,cj,kcxf,cjsx,kslx,xklx,xwbj,xwk) values ";
					sqlStr+=" (@xh,@termcode,@xxxq,@kcbh,@bjid,@cj,@kcxf,'0',@kslx,@xklx,@xwbj,@xwk)";
					SqlData.ExecuteNonQuery(myTrans,CommandType.Text,sqlStr,
						new SqlParameter("@xh",kkbj_xkjg_info.xh),
						new SqlParameter("@termcode",droxq.SelectedValue),
						new SqlParameter("@xxxq",dqxq),
						new SqlParameter("@kcbh",kkbj_info.kcbh),
						new SqlParameter("@bjid",kkbj_xkjg_info.bjid),
						new SqlParameter("@cj",cj),
						new SqlParameter("@kcxf",decimal.Parse(cj)>=decimal.Parse(jgcj)?kkbj_info.kcxf:"0"),
						new SqlParameter("@kslx",xklx),
						new SqlParameter("@xklx",kkbj_xkjg_info.lb),
						new SqlParameter("@xwbj",decimal.Parse(kkbj_info.kcxf)>0?"1":"0"),
						new SqlParameter("@xwk",dtPyjh.Rows.Count>0?dtPyjh.Rows[0]["xklx"].ToString():"0")
						);
						
				}
				SqlParameter[] parms=new SqlParameter[2];
				parms[0]=new SqlParameter("@termcode",SqlDbType.Int);
				parms[0].Value=droxq.SelectedValue;
				parms[1]=new SqlParameter("@kcbh1",SqlDbType.VarChar);
				parms[1].Value=kkbj_info.kcbh;
				// Runs once, after all rows are written, with the course of the last row
				// processed.
				SqlData.ExecuteNonQuery(myTrans,CommandType.StoredProcedure,"p_py_gghxfjs_kc",parms);
				myTrans.Commit();
				PageCtrl.ShowMessage(this,"保存成功");


				//更新程序预设置的考试类型
				string txt_term="";
				// Runs after Commit on a separate connection. It sets kslx to 5 or 6 for rows of
				// this class whose concatenated student, course and term key is listed in
				// py_cxxsjl with the matching bz.
				txt_term="update py_cj set kslx='5' where bjid=@bjid and  xh+kcbh+convert(varchar,termcode) in(select xh+kcbh+convert(varchar,xqbh) from py_cxxsjl where bz='5') ";
				txt_term+=" update py_cj set kslx='6' where bjid=@bjid and  xh+kcbh+convert(varchar,termcode) in(select xh+kcbh+convert(varchar,xqbh) from py_cxxsjl where bz='6') ";
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,txt_term,new SqlParameter("@bjid",drpbj.SelectedValue));
			}
			catch(Exception ee)
			{
				myTrans.Rollback();
				PageCtrl.ShowMessage(this,"保存出错!错误信息:"+ee.Message);
			}
			finally
			{
				myConnection.Close();
			}
			// The grid is rebound after both success and failure, so it always shows what the
			// database holds.
			BindData();
		}

		/// <summary>
		/// Returns true for any decimal text, fractions included: "59.5" gives true and "abc" gives
		/// false.
		/// </summary>
		public bool CtypeInt(string s)
		{
			decimal d=0;
			try
			{
				d=decimal.Parse(s);
				return true;

			}
			catch
			{
				return false;
			}

		}

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
				System.Web.UI.WebControls.TextBox txtcj=(System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtcj");
				System.Web.UI.WebControls.DropDownList drpCJ=(System.Web.UI.WebControls.DropDownList)e.Item.FindControl("drpCJ");
				string xh=e.Item.Cells[2].Text;
				string m_Text="";

				// The same pass-mark choice as in BindData, made again for each bound item.
				if(ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xklx from py_pyjh where xh=@xh and kcbh=@kcbh",
					new SqlParameter("@xh",xh),
					new SqlParameter("@kcbh",drpkc.SelectedValue)),"").ToString()=="1")
					m_Text=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xwkjgcj from py_kc where kcbh=@kcbh",new SqlParameter("@kcbh",drpkc.SelectedValue)),"60").ToString();
				else
					m_Text=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select fxwkjgcj from py_kc where kcbh=@kcbh",new SqlParameter("@kcbh",drpkc.SelectedValue)),"60").ToString();
				if(txtcj!= null)
				{
					// Rewrites the Enter key code (13) as Tab (9).
					txtcj.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");
					try
					{
						// A score below the mark that is not 0 turns red. Any parse failure falls
						// into the empty catch and leaves the colours as they were.
						if(decimal.Parse(txtcj.Text)<decimal.Parse(m_Text) && decimal.Parse(txtcj.Text)!=0)
							txtcj.BackColor=System.Drawing.Color.Red;
						
						
						if(e.Item.Cells[6].Text=="3")
							e.Item.Cells[4].ForeColor=System.Drawing.Color.Red;
					}
					catch
					{
					}
				
				}
						if(drpCJ!=null)
				{
					

						// Fills each row's list from cjlrfs and selects the option whose lrcj
						// equals the text of Cells[8].
						drpCJ.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select mc,lrcj from cjlrfs");
													
						drpCJ.DataTextField="mc";
						drpCJ.DataValueField="lrcj";
						drpCJ.DataBind();
						for(int i=0;i<drpCJ.Items.Count;i++)
								if(drpCJ.Items[i].Value==e.Item.Cells[8].Text)
													drpCJ.Items[i].Selected=true;
						
				}
		}

		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
			// Runs validation only and discards the result; its visible effect is the colouring,
			// the messages and the average label.
			CheckCj();

			
		}

		private bool CheckCj()
		{
			if(this.dgData.Items.Count<=0)
				return false;
			decimal cj=0;
			decimal pjcj=0;
			int btg=0;
			for(int i=0;i<this.dgData.Items.Count;i++)
			{
				System.Web.UI.WebControls.TextBox txtcj=(System.Web.UI.WebControls.TextBox)this.dgData.Items[i].FindControl("txtCJ");
				System.Web.UI.WebControls.DropDownList drpcj=(DropDownList)this.dgData.Items[i].FindControl("drpCJ");
				string sj=SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select sj from py_kc where kcbh=@kcbh",new SqlParameter("@kcbh",drpkc.SelectedValue)).ToString();
				// Rows are checked only when the course flag is "0". For any other value nothing
				// is validated and the method still returns true.
				if(sj=="0")
				{
					// An empty box is written back as "0", so it counts as absent and is later
					// saved as 0.
					txtcj.Text=txtcj.Text==""?"0":txtcj.Text;	
					
					cj+=CtypeInt(txtcj.Text)?decimal.Parse(txtcj.Text):0;
					System.Web.UI.WebControls.TextBox tcj=(System.Web.UI.WebControls.TextBox)this.dgData.Items[i].FindControl("txtCJ");
					// The first value that is not a number or lies outside 0 to 100 is marked and
					// stops the check, which blocks saving.
					if(!CtypeInt(tcj.Text) || decimal.Parse(tcj.Text)<0 || decimal.Parse(tcj.Text)>100)
					{
						tcj.BackColor=System.Drawing.Color.YellowGreen;
						PageCtrl.ShowMessage(this,"考核成绩出现非法数据(绿色标记部分)，请修正!");
						return false;
					}
												
					// This check uses a fixed 60, not the per-student mark that BindData uses.
					if(decimal.Parse(tcj.Text)<60 && decimal.Parse(tcj.Text)>0)
						tcj.BackColor=System.Drawing.Color.Red;
					else
						tcj.BackColor=System.Drawing.Color.White;
												
					if(tcj.Text=="0" || tcj.Text=="")
					{
						this.dgData.Items[i].Cells[4].ForeColor=System.Drawing.Color.Red;
						this.dgData.Items[i].Cells[4].Text="旷考";
					}
					if(txtcj.Text==""|| txtcj.Text=="0")
						btg++;
				}	
			}

			if(btg==this.dgData.Items.Count)
			{
				pjcj=0;
				return true;
			}
			else
			{
				// The average leaves out zero scores: 80, 0 and 70 give 150 / (3 - 1) = 75.00.
				// When every score is zero the label is left unchanged.
				pjcj=Math.Round(cj/(this.dgData.Items.Count-btg),2);
				lblcj.Text="    平均成绩:"+pjcj.ToString()+"分";
				return true;
			}
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A department change rebinds the term list, which cascades to the course and class
			// lists.
			BindDropXq();
			BindData();
		}

		private void drpkc_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindDropBj();
			BindData();
		}
		private void SaveSelCookie() 
		{
			// No expiry is set, so the browser keeps this cookie only for its session.
			HttpCookie objPageSet = new HttpCookie("xls_cjlr_kc");      
			objPageSet.Values.Add("yx", this.drpyx.SelectedValue);
			objPageSet.Values.Add("kc", this.drpkc.SelectedValue);
			objPageSet.Values.Add("bj", this.drpbj.SelectedValue);
			Response.AppendCookie(objPageSet); 		
		}

		private void droxq_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindDropKc();
			BindData();
		
		}

		private void drpbj_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}
		private void Image1_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			try
			{
				string sqlstr="";
				// Rows match on the string concatenation of termcode, bjid and kcbh. The parameter
				// is built in the same order: "3", "57" and "A01" give "357A01".
				sqlstr="delete from py_cj where convert(varchar,termcode)+convert(varchar,bjid)+convert(varchar,kcbh)=@key";
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sqlstr,
					new SqlParameter("@key",droxq.SelectedValue+""+drpbj.SelectedValue+""+drpkc.SelectedValue));
				PageCtrl.ShowMessage(this,"删除成功！");
				BindData();
			}
			catch
			{
				PageCtrl.ShowMessage(this,"删除失败，请于管理员联系！");
			}
		}
		private void linkPrint_Click(object sender, System.EventArgs e)
		{
			string title=SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select kcmc from py_kc where kcbh=@kcbh",new SqlParameter("@kcbh",this.drpkc.SelectedValue)).ToString();
			// The print page reads both session keys; the title joins the term, the department and
			// the course name.
			this.Session["xlscjlr_Title"]=this.droxq.SelectedItem.Text+"  "+this.drpyx.SelectedItem.Text+"  "+title;
			this.Session["xlscjlr_sql"]=BuildSQL();
			Response.Write ("<script language=javascript>window.open('xls_cjlr_kc1.aspx');</script>");
		}

	}
}
