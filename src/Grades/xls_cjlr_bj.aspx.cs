/*
 * Lets a logged-in teacher pick a term and one of their classes, view the enrolled students in a
 * paged grid, enter grades, save them and finally submit them so they can no longer be edited.
 * Every handler finds the class again from the two drop-downs, matching drobj's combined "kcbh
 * bjmc" string against py_kkbj for TermDropDown's term. BindData must run before CheckCj, because
 * CheckCj reads the grid rows that BindData builds. Saving goes through one transaction per click:
 * each row is deleted and reinserted in py_cj, then p_py_gghxfjs_kc runs, and kslx is patched only
 * after commit. Submitting sets py_cj.xwbj to '1', and BindData then locks the grid and both
 * buttons.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using GmisData;
using LogicLayer;
using Nsoft.Common;

namespace Gmis.Grades
{
	public class GradeEntryPage2 : PageBase
	{
		protected System.Web.UI.WebControls.TextBox GradeTextBox;
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.DropDownList drobj;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.Label AverageLabel;
		protected System.Web.UI.WebControls.LinkButton Linkbutton2;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		py_cjDetails details = new py_cjDetails();
		Grade cj = new Grade();
		protected System.Web.UI.WebControls.Label lblCtermname;
		protected System.Web.UI.WebControls.Label lblCtermcode;
		protected System.Web.UI.HtmlControls.HtmlTable InfoTable;
		protected System.Web.UI.HtmlControls.HtmlTable Table2;
		protected System.Web.UI.WebControls.Label CurrentTermLabel;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected System.Web.UI.WebControls.DropDownList TermDropDown;
		protected System.Web.UI.WebControls.Label CourseTitleLabel;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.CheckBox RatioEnabledCheckBox;
		protected System.Web.UI.WebControls.CheckBox DailyScoreCheckBox;
		protected System.Web.UI.WebControls.TextBox FinalRatioTextBox;
		protected System.Web.UI.WebControls.TextBox DailyRatioTextBox;
		protected System.Web.UI.WebControls.Label DailyScoreLabel;
		protected System.Web.UI.WebControls.Label FinalScoreLabel;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Button BackToHomeButton;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.HyperLink HyperLink1;
	
		/// <summary>
		/// On the first request only, this fills both drop-downs, binds the grid and then sets up
		/// the ratio controls from syspara. BindData runs before the checkboxes below are set, so
		/// on first load its column choice uses RatioEnabledCheckBox's earlier state.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack) 
			{
				string xj="";
				// The browser shows a confirm dialog, and returning false from it cancels the
				// postback, so Linkbutton1_Click only runs after the user confirms.
				Linkbutton1.Attributes.Add("onclick","return confirm('学生成绩提交后不可以修改,确定提交吗？')");
				BindDrop();
				BindData();
				// Finds the py_kkbj id for the selected class and term; xj stays "" when nothing
				// matches, and the py_cj lookup below then finds no rows.
				DataTable dtbj=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select top 1 [id] as id  from py_kkbj where kcbh+' '+bjmc=@bj and termcode=@termcode", SqlParam("@bj", drobj.SelectedValue), SqlParam("@termcode", TermDropDown.SelectedValue)).Tables[0];
				if(dtbj.Rows.Count>0)
					xj=dtbj.Rows[0]["id"].ToString();
				DataTable dtcj=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select bjid from py_cj where bjid=@bjid and termcode=@termcode", SqlParam("@bjid", xj), SqlParam("@termcode", TermDropDown.SelectedValue)).Tables[0];
				// When grades already exist, CheckCj colours the cells and sets the average. If
				// CheckCj fails, the method returns early and the syspara block below is skipped
				// on this load.
				if(dtcj.Rows.Count>0)//已经录入过分数
					if(!CheckCj())
						return;
				DataTable dtGhkssj=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select pscj,qmcj,cjlr from syspara").Tables[0];
				// Only the first syspara row is read. The else below belongs to the inner if, so
				// an empty syspara table leaves every ratio control as it was.
				if(dtGhkssj.Rows.Count>0)
					if(dtGhkssj.Rows[0]["cjlr"].ToString()=="1")
					{
						DailyScoreCheckBox.Visible=true;
						DailyScoreCheckBox.Checked=true;
						RatioEnabledCheckBox.Visible=true;
						RatioEnabledCheckBox.Checked=true;
						DailyScoreLabel.Visible=true;
						DailyRatioTextBox.Visible=true;
						DailyRatioTextBox.Text=dtGhkssj.Rows[0]["pscj"].ToString();//平时成绩比例
						FinalScoreLabel.Visible=true;
						FinalRatioTextBox.Visible=true;
						FinalRatioTextBox.Text=dtGhkssj.Rows[0]["qmcj"].ToString(); //期末成绩比例
						Label4.Visible=true;
						Label5.Visible=true;
					}
					else //不做设置
					{
						DailyScoreCheckBox.Visible=false;
						DailyScoreCheckBox.Checked=false;
						RatioEnabledCheckBox.Visible=false;
						RatioEnabledCheckBox.Checked=false;
						DailyScoreLabel.Visible=false;
						DailyRatioTextBox.Visible=false;
						FinalScoreLabel.Visible=false;
						FinalRatioTextBox.Visible=false;
						Label4.Visible=false;
						Label5.Visible=false;					
					}
			}
		}

		/// <summary>
		/// Terms are listed in descending termcode order, so after DataBind the highest termcode is
		/// selected, and the class list is then filtered by that term and the login user id.
		/// </summary>
		private void BindDrop()
		{
			TermDropDown.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select termcode,termName from py_tabterm order by termcode desc");
			TermDropDown.DataTextField="termName";
			TermDropDown.DataValueField="termcode";
			TermDropDown.DataBind();
			string sql=" select distinct kcbh+' '+bjmc bjmc from py_kkbj where  zjjsbh=@userid and termcode=@termcode";
			drobj.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql, SqlParam("@userid", ts.IsNull(Session["Gmis_LoginUserId"],"").ToString()), SqlParam("@termcode", TermDropDown.SelectedValue)).Tables[0].DefaultView;
			drobj.DataTextField="bjmc";
			// Text and value are both the combined "kcbh bjmc" string, so drobj.SelectedValue and
			// SelectedItem.Text are equal, and the queries elsewhere use them interchangeably.
			drobj.DataValueField="bjmc";
			drobj.DataBind();
			HttpCookie cookie=Request.Cookies["xls_cjlr_bj"];
			// Restores the class last shown, which SaveSelCookie writes on every BindData; the
			// cookie value is passed to PageCtrl.SetDrpValue.
			if(cookie!=null)
				PageCtrl.SetDrpValue(drobj, cookie.Values["bj"]);
		}

		/// <summary>
		/// Rebinds the grid, then sets the edit lock and column visibility from py_cj and py_kc.
		/// Drop-down changes, saving, submitting and the ratio checkbox all call this method, so it
		/// is the single place where the grid state is reapplied.
		/// </summary>
		private void BindData()
		{
			// Written first, so the cookie always names the class that is about to be shown.
			SaveSelCookie();
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, BuildSQL()).Tables[0].DefaultView;
			// The count covers all rows of the result, not only the rows on the current grid page.
			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"人)";
			// Page index and sort expression come from Session, defaulting to page 0 and no sort;
			// sPageSize must parse as an int.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString());
			dv.Sort=ts.IsNull(Session["cjlrbjsort"],"").ToString();
			dgData.PageSize=int.Parse(sPageSize);
			dgData.DataSource=dv;
			// DataGrid.DataBind throws when CurrentPageIndex is past the last page, for example a
			// saved index of 3 when only 2 pages exist. The catch then binds the last page,
			// PageCount - 1.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
			string bjid="";
			string kch="";
			try
			{
				// ToString on a null scalar throws, which the empty catch absorbs, leaving bjid as
				// "".
				bjid=SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select top 1 [id] from py_kkbj where kcbh+' '+bjmc=@bj and termcode=@termcode", SqlParam("@bj", drobj.SelectedValue), SqlParam("@termcode", TermDropDown.SelectedValue)).ToString();
			}
			catch{}
			DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select top 1 id,xwbj from py_cj where bjid=@bjid", SqlParam("@bjid", bjid)).Tables[0];
			// xwbj "1" on the first py_cj row of the class means the grades were submitted. Every
			// editor in every row, the grid and both buttons are then disabled.
			if(dt.Rows.Count>0)
				if(dt.Rows[0]["xwbj"].ToString()=="1")//已经提交
				{
					for(int j=0;j<dgData.Items.Count;j++)
					{
						TextBox txt1=(TextBox)dgData.Items[j].FindControl("txtpscj");
						TextBox txt2=(TextBox)dgData.Items[j].FindControl("txtqmcj");
						TextBox cj1=(TextBox)dgData.Items[j].FindControl("txtCJ");
						DropDownList cj2=(DropDownList)dgData.Items[j].FindControl("drpCJ");
						if(cj1!=null)
							cj1.Enabled=false;
						if(cj2!=null)
							cj2.Enabled=false;
						if(txt1!=null)
							txt1.Enabled=false;
						if(txt2!=null)
							txt2.Enabled=false;
					}
					dgData.Enabled=false;
					Linkbutton1.Enabled=false;
					Linkbutton2.Enabled=false;
				}
				else
				{
					dgData.Enabled=true;
					Linkbutton1.Enabled=true;
					Linkbutton2.Enabled=true;
				}
			else
			{
				dgData.Enabled=true;
				Linkbutton1.Enabled=false;
				Linkbutton2.Enabled=true;
			}
			try
			{
				kch=SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, " select distinct kcbh from py_kkbj where  zjjsbh=@userid and kcbh+' '+bjmc=@bj", SqlParam("@userid", ts.IsNull(Session["Gmis_LoginUserId"],"").ToString()), SqlParam("@bj", drobj.SelectedValue)).ToString();
			}
			catch{}
			string sfxx=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select sj from py_kc where kcbh=@kcbh", SqlParam("@kcbh", ts.IsNull(kch,""))),"").ToString();
			string fssz=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select isnull(cjlr,0) from syspara"),"").ToString();
			// When py_kc.sj is "1", column 9 (the drpCJ drop-down) replaces column 8. Otherwise
			// the ratio mode shows columns 6 and 7 and disables txtCJ, because the total grade is
			// then computed from the two parts when saving. The column indexes depend on the
			// grid's column order.
			if(sfxx=="1")
			{
				dgData.Columns[8].Visible=false;
				dgData.Columns[9].Visible=true;
			}
			else
			{
				if(fssz=="1" && RatioEnabledCheckBox.Checked)
				{
					dgData.Columns[6].Visible=true;
					dgData.Columns[7].Visible=true;
					for(int k=0;k<dgData.Items.Count;k++)
					{
						TextBox txt=(TextBox)dgData.Items[k].FindControl("txtCJ");
						if(txt!=null)
							txt.Enabled=false;
					}
				}
				else
				{
					for(int k=0;k<dgData.Items.Count;k++)
					{
						TextBox txt=(TextBox)dgData.Items[k].FindControl("txtCJ");
						if(txt!=null)
							txt.Enabled=true;
					}
					dgData.Columns[6].Visible=false;
					dgData.Columns[7].Visible=false;
					dgData.Columns[8].Visible=true;
				}
				dgData.Columns[9].Visible=false;
			}
		}

		/// <summary>
		/// Returns the grid query for the selected class and term. It also sets CourseTitleLabel
		/// and CurrentTermLabel as a side effect, so BindData's call to it refreshes those labels
		/// too.
		/// </summary>
		public string BuildSQL()
		{
			string kch="";
			string bjid="";
			string kcbhxq;
			string sql;
			try
			{
				// This course lookup has no term filter and takes the top py_kkbj row whose
				// combined string matches.
				kch=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select top 1 kcbh from py_kkbj where kcbh+' '+bjmc=@bjmc", SqlParam("@bjmc", drobj.SelectedItem.Text)),"").ToString();
				bjid=SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select top 1 [id] from py_kkbj where kcbh+' '+bjmc=@bj and  termcode=@termcode", SqlParam("@bj", drobj.SelectedValue), SqlParam("@termcode", TermDropDown.SelectedValue)).ToString();
				CourseTitleLabel.Text=SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select kcmc from py_kc where kcbh=@kcbh ", SqlParam("@kcbh", kch)).ToString();
				CurrentTermLabel.Text=SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select termName from py_tabterm where termcode =(select termcode from py_kkbj where id=@bjid)", SqlParam("@bjid", bjid)).ToString();
			}
			catch
			{
				CourseTitleLabel.Text="";
				CurrentTermLabel.Text=TermDropDown.SelectedItem.Text;
			}
			// Course code followed by the term code as text; for example kcbh "C01" and termcode
			// 20231 give "C0120231". Each row's key xh + this string is then compared with
			// py_cxxsjl's xh+kcbh+xqbh.
			kcbhxq=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select kcbh+convert(varchar,termcode) from py_kkbj where id=@bjid", SqlParam("@bjid", bjid)),"").ToString();
			// cj is shown as stored when the course's sj is '1', and otherwise rounded to an
			// integer. The bz column turns py_cxxsjl codes '5', '6' and '7' into their labels and
			// gives '' for anything else.
			sql="select a.id,a.xh,b.xm,xsmc=(select xsmc from py_xs where xsbh=b.yxsh),zymc=(select zymc from v_zy where id=left(b.xsfl,1)+b.zydm),a.lb,a.bjid,case when (select isnull(sj,0) from py_kc where kcbh in (select kcbh from py_kkbj where id=a.bjid))='1' then c.cj else convert(int,round(c.cj,0)) end  cj,c.pscj,c.qmcj,d.cjsx,case when (select isnull(bz,'') from py_cxxsjl where xh+kcbh+convert(varchar,xqbh)=a.xh+'"+SqlText(kcbhxq)+"')='5' then '重修' ";
			sql+=" when (select isnull(bz,'') from py_cxxsjl where xh+kcbh+convert(varchar,xqbh)=a.xh+'"+SqlText(kcbhxq)+"')='6' then '缓考' when (select isnull(bz,'') from py_cxxsjl where xh+kcbh+convert(varchar,xqbh)=a.xh+'"+SqlText(kcbhxq)+"')='7' then '补考'else '' end bz ";
			sql+=" from py_kkbj_xkjg a join xj b  ";
			sql+="on a.xh=b.xh ";
			// Left joins keep enrolled students who have no py_cj row yet; their cj, pscj and qmcj
			// come back null.
			sql+=" left outer join py_cj c on a.bjid=c.bjid and a.xh=c.xh ";
			sql+=" left outer join dm_cjsx d on c.kslx=d.cjsxm";
			// bjid is placed inside a quoted literal, so SqlText doubles any single quote in it;
			// an empty bjid matches no rows.
			sql+=" where a.bjid='"+SqlText(bjid)+"'";
			return sql+" order by a.xh";
		}

		#region Web 窗体设计器生成的代码

		/// <summary>
		/// InitializeComponent wires the control event handlers before base.OnInit runs.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// 设计器所必需的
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
			this.TermDropDown.SelectedIndexChanged += new System.EventHandler(this.drpxq_SelectedIndexChanged);
			this.drobj.SelectedIndexChanged += new System.EventHandler(this.drobj_SelectedIndexChanged);
			this.BackToHomeButton.Click += new System.EventHandler(this.btnazdykj_Click);
			this.RatioEnabledCheckBox.CheckedChanged += new System.EventHandler(this.chkqybl_CheckedChanged);
			this.Linkbutton2.Click += new System.EventHandler(this.Linkbutton2_Click);
			this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
			this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}
		/// <summary>
		/// Header, footer and pager items have an ItemIndex of -1, so only data rows get the hover
		/// highlight.
		/// </summary>
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			//加入鼠标动作
			if (e.Item.ItemIndex >=0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}			
		}

		/// <summary>
		/// Rebinds, then calls CheckCj, whose value is not used here; it matters only for its side
		/// effects of colouring cells and setting the average label.
		/// </summary>
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
			if (!CheckCj())
			{
				return;
			}
		}

		/// <summary>
		/// Saves every grid row of the selected class in one transaction, then recalculates through
		/// the stored procedure and patches kslx after commit. kcbh2 holds the py_kkbj id of the
		/// class and term, and it is used only by the post-commit updates.
		/// </summary>
		private void Linkbutton2_Click(object sender, System.EventArgs e)
		{
			int j=0;
			string sql="";
			string sfxx="";
			string termcode="";
			string kcbh=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select top 1 kcbh from py_kkbj where kcbh+' '+bjmc=@bjmc", SqlParam("@bjmc", drobj.SelectedItem.Text)),"").ToString();
			string kcbh2=SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text,"select top 1 [id] from py_kkbj where kcbh+' '+bjmc=@bj and termcode=@termcode", SqlParam("@bj", drobj.SelectedValue), SqlParam("@termcode", TermDropDown.SelectedValue)).ToString();
			termcode=TermDropDown.SelectedValue;
			// Validation runs before any connection is opened. CheckCj also returns false for an
			// empty grid, so the save loop below always has at least one row.
			if (!CheckCj())
				return;
			py_kkbjDetails kkbjdetail=new py_kkbjDetails();
			ClassOfferingLogic kkbj=new ClassOfferingLogic();
			ClassEnrollmentLogic xkjg=new ClassEnrollmentLogic();
			Student2 xj=new Student2();
			// The transaction covers the py_pyjh read, the delete/insert and the stored procedure.
			// The other lookups run on separate connections through DbConfig.GetSetting().
			SqlConnection sqlconn=new SqlConnection(DbConfig.GetSetting());
			sqlconn.Open();
			SqlTransaction sqltran=sqlconn.BeginTransaction();
			string sfxx1 = SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select sj from py_kc where kcbh=@kcbh", SqlParam("@kcbh", ts.IsNull(kcbh, ""))).ToString();
			string ghkssj=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text,"select isnull(cjlr,0) from syspara"),"").ToString();//工会考试设置1是 0否

			string txtpscj="";
			string txtqmcj="";
			string cj="";
			try
			{
				for(;j<dgData.Items.Count;j++)
				{
                    
					TextBox cj1=(TextBox)dgData.Items[j].FindControl("txtCJ");

					DropDownList cj2=(DropDownList)dgData.Items[j].FindControl("drpCJ");


					TextBox txt1=(TextBox)dgData.Items[j].FindControl("txtpscj");
					TextBox txt2=(TextBox)dgData.Items[j].FindControl("txtqmcj");

					// For courses with sj "1", the grade is the drpCJ value, both part scores are
					// "0" and kslx is "1".
					if(sfxx1.ToString()=="1")//选修
					{
						txtpscj="0";
						txtqmcj="0";
						cj=cj2.SelectedValue;
						sfxx="1";
					}
					else
					{
						if(ghkssj=="1" && RatioEnabledCheckBox.Checked==true)//启用工会考试设置
						{


							// In ratio mode a blank part score counts as "0".
							if(txt1.Text.Trim()=="")
								txtpscj="0";
							else
								txtpscj=txt1.Text.Trim();
						
							if(txt2.Text.Trim()=="")
								txtqmcj="0";
							else
								txtqmcj=txt2.Text.Trim();

							if(DailyRatioTextBox.Text=="" || FinalRatioTextBox.Text=="")
							{
								PageCtrl.ShowMessage(this,"输入的计算比例不能为空，请核实！");
								// This return leaves through finally, which closes the connection;
								// nothing written in this transaction is committed.
								return;
							}
							// The percentages are divided by 100 and must lie in 0..1 and add up
							// to exactly 1. For example, 30 and 70 give 0.3 + 0.7 = 1.0 and pass,
							// while 30 and 60 give 0.9 and are rejected.
							decimal d1=decimal.Parse(DailyRatioTextBox.Text.Trim())/(decimal)100.0;
							decimal d2=decimal.Parse(FinalRatioTextBox.Text.Trim())/(decimal)100.0;
							if(d1>(decimal)1.0 || d2>(decimal)1.0 || d1<(decimal)0.0 || d2<(decimal)0.0 || d1+d2 != (decimal)1.0)
							{
								PageCtrl.ShowMessage(this,"输入的计算比例非法，请核实！");
								return;
							}
							// Weighted total: with pscj 80, qmcj 90 and ratios 0.3 and 0.7, the
							// result is 24.0 + 63.0 = "87.0".
							cj=Convert.ToString((decimal.Parse(txtpscj)*d1) + (decimal.Parse(txtqmcj)*d2));
						}
						else//没启用工会考试设置
						{
							txtpscj="0";
							txtqmcj="0";
							cj=cj1.Text;
						}
						// A blank grade is stored as 0, and a zero grade gets kslx "2" instead of
						// "1".
						if(cj=="")
							cj="0";
						if(decimal.Parse(cj)==0)
							sfxx="2";
						else
							sfxx="1";

					}

					// The text of cell 10 is the key passed to ClassEnrollmentLogic.GetDetails,
					// which supplies the row's xh, bjid and lb.
					py_kkbj_xkjgDetails kkbj_xkjgdetail=xkjg.GetDetails(dgData.Items[j].Cells[10].Text);
					kkbjdetail=kkbj.GetDetails(kkbj_xkjgdetail.bjid);
					xjDetails xjdetails=xj.GetDetails(kkbj_xkjgdetail.xh);
					// The student's py_pyjh row for this course, if there is one, gives its xklx
					// as the @xwk value; otherwise @xwk is "0".
					DataTable dt=SqlData.ExecuteDataset(sqltran,CommandType.Text,"select * from py_pyjh where xh=@xh and kcbh=@kcbh", SqlParam("@xh", kkbj_xkjgdetail.xh), SqlParam("@kcbh", kkbjdetail.kcbh)).Tables[0];
		
					string dqxq="",sql_xklx="";
					// Months from xj.rxrq to the term's begindate, plus 7, in integer division by
					// 6, or '1' when null. For example, 12 months gives (12+7)/6 = 3, and 0 months
					// gives 1.
					dqxq=SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"\tselect dqxq=isnull((datediff(month,(select rxrq from xj where xh=@xh),(select begindate from py_tabterm where termcode=@termcode))+7)/6,'1')", SqlParam("@xh", kkbj_xkjgdetail.xh), SqlParam("@termcode", termcode)).ToString();
					// The pass mark is xwkjgcj when py_pyjh.xklx is "1" and fxwkjgcj otherwise,
					// and either one defaults to "60" when null.
					if(ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select xklx from py_pyjh where xh=@xh and kcbh=@kcbh", SqlParam("@xh", kkbj_xkjgdetail.xh), SqlParam("@kcbh", kkbjdetail.kcbh)), "").ToString()=="1")
						sql_xklx = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select xwkjgcj from py_kc where kcbh=@kcbh", SqlParam("@kcbh", kkbjdetail.kcbh)),"60").ToString();
					else
						sql_xklx = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select fxwkjgcj from py_kc where kcbh=@kcbh", SqlParam("@kcbh", kkbjdetail.kcbh)),"60").ToString();
					// The delete followed by the insert replaces the student's row for this course
					// and term, so saving twice leaves one row. xwbj is reset to '0' and cjsx is
					// written as '0'.
					sql="delete from py_cj where xh=@xh and kcbh=@kcbh and termcode=@termcode";
					sql+= " insert into py_cj(xh,termcode,xxxq,kcbh,bjid,cj,kcxf,cjsx,kslx,xklx,xwbj,xwk,pscj,qmcj) values";
					sql += " (@xh,@termcode,@xxxq,@kcbh,@bjid,@cj,@kcxf,'0',@kslx,@xklx,'0',@xwk,@pscj,@qmcj)";
					SqlData.ExecuteNonQuery(sqltran,CommandType.Text,sql,
						SqlParam("@xh", kkbj_xkjgdetail.xh),
						SqlParam("@kcbh", kkbjdetail.kcbh),
						SqlParam("@termcode", termcode),
						SqlParam("@xxxq", dqxq),
						SqlParam("@bjid", kkbj_xkjgdetail.bjid),
						SqlParam("@cj", decimal.Parse(cj)),
						SqlParam("@kcxf", decimal.Parse(cj)>=decimal.Parse(sql_xklx)?kkbjdetail.kcxf:"0"),
						SqlParam("@kslx", sfxx),
						SqlParam("@xklx", kkbj_xkjgdetail.lb),
						SqlParam("@xwk", dt.Rows.Count>0?dt.Rows[0]["xklx"].ToString():"0"),
						SqlParam("@pscj", decimal.Parse(txtpscj)),
						SqlParam("@qmcj", decimal.Parse(txtqmcj)));
					
				
				}
				//*****************************执行修读学分、计算学生成绩
				SqlParameter[] ccc=new SqlParameter[2];
				// kkbjdetail still holds the details from the last loop row, so the procedure
				// receives that row's course code. The term is declared Int but given the
				// drop-down's string value.
				ccc[0] = new SqlParameter("@termcode", SqlDbType.Int);
				ccc[0].Value=termcode;
				ccc[1] = new SqlParameter("@kcbh1",SqlDbType.VarChar);
				ccc[1].Value=kkbjdetail.kcbh;
				SqlData.ExecuteNonQuery(sqltran,CommandType.StoredProcedure,"p_py_gghxfjs_kc",ccc);
				//END**********************************执行修读学分、计算学生成绩
				sqltran.Commit();
				// These run after commit on a new connection and set kslx to 5, 6 or 7 where the
				// row's xh+kcbh+termcode matches a py_cxxsjl entry with that bz. They run in
				// order, so a row matching several codes ends up with the last one, 7 over 6 over
				// 5.
				string cjupdatequery;
				cjupdatequery = "update py_cj set kslx='5' where bjid=@bjid and " +
					" xh+kcbh+convert(varchar,termcode) in(select xh+kcbh+convert(varchar,xqbh) from py_cxxsjl where bz='5') ";
				cjupdatequery += " update py_cj set kslx='6' where bjid=@bjid and " +
					" xh+kcbh+convert(varchar,termcode) in(select xh+kcbh+convert(varchar,xqbh) from py_cxxsjl where bz='6') ";
				cjupdatequery += " update py_cj set kslx='7' where bjid=@bjid and " +
					" xh+kcbh+convert(varchar,termcode) in(select xh+kcbh+convert(varchar,xqbh) from py_cxxsjl where bz='7') ";
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, cjupdatequery, SqlParam("@bjid", kcbh2));

				PageCtrl.ShowMessage(this,"保存成功");
				// Rebinding and checking again reapplies the lock state, the cell colours and the
				// average for the rows just saved.
				BindData();
				if (!CheckCj())
				{
					return;
				}
			}
			catch(Exception ex)
			{
				// A failure in the loop or in the procedure undoes all deletes and inserts, and
				// the exception message is shown to the user.
				sqltran.Rollback();
				PageCtrl.ShowMessage(this,"保存出错!错误信息:"+ex.Message);
            }
            finally
            {
                sqlconn.Close();
            }
            
		}

		/// <summary>
		/// Despite its name, this returns true for any string that decimal.Parse accepts under the
		/// current culture. For example, "85.5" gives true, while "abc" and "" give false.
		/// </summary>
		public bool CtypeInt(string s)
		{
			try
			{
				decimal dd=decimal.Parse(s);
				return true;
			}
			catch
			{
				return false;
			}

		}
		/// <summary>
		/// Runs for each bound item, including the header. It adds Enter-key handling to the
		/// inputs, colours rows from py_cxxsjl and fills the per-row grade drop-down.
		/// </summary>
		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			
			//加入tab键动作
			TextBox txt1=(TextBox)e.Item.FindControl("txtcj");
			TextBox txt2=(TextBox)e.Item.FindControl("txtpscj");
			TextBox txt3=(TextBox)e.Item.FindControl("txtqmcj");
			DropDownList drp=(DropDownList)e.Item.FindControl("drpCJ");

			// The script sets keyCode 13 (Enter) to 9 (Tab) inside the keydown handler, so that
			// Enter is treated as Tab instead of submitting the form.
			if(txt2!=null)
				txt2.Attributes.Add("Onkeydown","if(event.keyCode==13){event.keyCode=9}");
			if(txt3!=null)
				txt3.Attributes.Add("Onkeydown","if(event.keyCode==13){event.keyCode=9}");
			if(txt1!=null)
				txt1.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");
			// The same course and class lookups are repeated for every bound item.
			string kch="",bjid="";
			try
			{
				kch=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select top 1 kcbh from py_kkbj where kcbh+' '+bjmc=@bjmc", SqlParam("@bjmc", drobj.SelectedItem.Text)),"").ToString();
				bjid=SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select top 1 [id] from py_kkbj where kcbh+' '+bjmc=@bj and termcode=@termcode", SqlParam("@bj", drobj.SelectedValue), SqlParam("@termcode", TermDropDown.SelectedValue)).ToString();
			}
			catch{}
			string c_xqh;
			c_xqh= TermDropDown.SelectedValue;

			// The key is cell 2's text, then the course code, then the selected termcode. Codes
			// '5', '6' and '7' give blue, firebrick and orange, and when several match the later
			// check wins.
			if(ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select count(*) from py_cxxsjl where bz='5' and xh+kcbh+convert(varchar,xqbh)=@key", SqlParam("@key", e.Item.Cells[2].Text+kch.ToString()+c_xqh)), "").ToString()!="0")
				e.Item.ForeColor=System.Drawing.Color.Blue;
			if(ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select count(*) from py_cxxsjl where bz='6' and xh+kcbh+convert(varchar,xqbh)=@key", SqlParam("@key", e.Item.Cells[2].Text+kch.ToString()+c_xqh)), "").ToString()!="0")
				e.Item.ForeColor=System.Drawing.Color.Firebrick;
			if(ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select count(*) from py_cxxsjl where bz='7' and xh+kcbh+convert(varchar,xqbh)=@key", SqlParam("@key", e.Item.Cells[2].Text+kch.ToString()+c_xqh)), "").ToString()!="0")
				e.Item.ForeColor=System.Drawing.Color.Orange;
            //成绩录入形式
			if(drp!=null)
			{
				// The options come from cjlrfs; the option whose lrcj value equals cell 11's text
				// is marked selected.
				drp.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select mc,lrcj from cjlrfs");
				drp.DataTextField = "mc";
				drp.DataValueField = "lrcj";
				drp.DataBind();
				for(int k=0;k<drp.Items.Count;k++)
					if(drp.Items[k].Value==e.Item.Cells[11].Text)
						drp.Items[k].Selected=true;
			}
		}

		/// <summary>
		/// Marks every py_cj row of the class and term as submitted by setting xwbj = '1', then
		/// locks the grid the same way BindData does. Errors after the id lookup are swallowed,
		/// without a message.
		/// </summary>
		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
			string sql="";
			string bjid="";
			bjid=SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select top 1 [id] from py_kkbj where kcbh+' '+bjmc=@bj and termcode=@termcode", SqlParam("@bj", drobj.SelectedValue), SqlParam("@termcode", TermDropDown.SelectedValue)).ToString();
			try
			{
				sql="update py_cj set xwbj='1' where bjid=@bjid and termcode=@termcode";
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql, SqlParam("@bjid", bjid), SqlParam("@termcode", TermDropDown.SelectedValue));
				PageCtrl.ShowMessage(this,"提交成功");
				DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select top 1 id,xwbj from py_cj where bjid=@bjid", SqlParam("@bjid", bjid)).Tables[0];//判断是否已经录入分数
				if(dt.Rows.Count>0)//已经录入过分数
					if(dt.Rows[0]["xwbj"].ToString()=="1")//已经提交
					{
						for(int j=0;j<dgData.Items.Count;j++)
						{
							TextBox txt1=(TextBox)dgData.Items[j].FindControl("txtpscj");
							TextBox txt2=(TextBox)dgData.Items[j].FindControl("txtqmcj");
							TextBox cj1=(TextBox)dgData.Items[j].FindControl("txtCJ");
							DropDownList cj2=(DropDownList)dgData.Items[j].FindControl("drpCJ");
							if(cj1!=null)
								cj1.Enabled=false;
							if(cj2!=null)
								cj2.Enabled=false;
							if(txt1!=null)
								txt1.Enabled=false;
							if(txt2!=null)
								txt2.Enabled=false;
						}
						dgData.Enabled=false;
						Linkbutton1.Enabled=false;
						Linkbutton2.Enabled=false;
					}
					else
					{
						dgData.Enabled=true;
						Linkbutton1.Enabled=true;
						Linkbutton2.Enabled=true;
					}
				else
				{
					dgData.Enabled=true;
					Linkbutton1.Enabled=false;
					Linkbutton2.Enabled=true;
				}
				// BindData reads xwbj again and reapplies the same lock, so the result does not
				// rely on the loop above alone.
				BindData();
			}
			catch
			{}
		}
		/// <summary>
		/// Validates the txtCJ values only when py_kc.sj is "0", colouring cells and setting
		/// AverageLabel as it goes. It returns false for an empty grid, when drobj has no classes,
		/// or at the first out-of-range grade.
		/// </summary>
		private bool CheckCj()
		{
			//检查成绩是否合法
			if(dgData.Items.Count<=0)
				return false;
			decimal d_zc=0;
			int i_kcrs=0;
			decimal d_pjfs = 0;
			int l=0;
			if(drobj.Items.Count==0)
				return false;
			string c_kch;
			c_kch=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select top 1 kcbh from py_kkbj where kcbh+' '+bjmc=@bjmc", SqlParam("@bjmc", drobj.SelectedItem.Text)),"").ToString();
			string sfxx1 = SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select sj from py_kc where kcbh=@kcbh", SqlParam("@kcbh", ts.IsNull(c_kch, ""))).ToString();
			for(;l<dgData.Items.Count;l++)
			{
				TextBox cj1=(TextBox)dgData.Items[l].FindControl("txtCJ");
				if(sfxx1.ToString()=="0")//必修课进行检查
				{
					py_kkbjDetails kkbjdetail=new py_kkbjDetails();
					ClassOfferingLogic kkbj=new ClassOfferingLogic();
					ClassEnrollmentLogic xkjg=new ClassEnrollmentLogic();
					Student2 xj=new Student2();
					py_kkbj_xkjgDetails kkbj_xkjgdetail=xkjg.GetDetails(dgData.Items[l].Cells[10].Text);
					kkbjdetail=kkbj.GetDetails(kkbj_xkjgdetail.bjid);
					xjDetails xjdetails=xj.GetDetails(kkbj_xkjgdetail.xh);
					DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_pyjh where xh=@xh and kcbh=@kcbh", SqlParam("@xh", kkbj_xkjgdetail.xh), SqlParam("@kcbh", kkbjdetail.kcbh)).Tables[0];
		
					string xqh="",sql_xklx="";
					if(dt.Rows.Count==0)
						xqh=SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select dqxq from xj where xh=@xh", SqlParam("@xh", kkbj_xkjgdetail.xh)).ToString();
					else
						xqh=dt.Rows[0]["xxxq"].ToString();
					if(ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select xklx from py_pyjh where xh=@xh and kcbh=@kcbh", SqlParam("@xh", kkbj_xkjgdetail.xh), SqlParam("@kcbh", kkbjdetail.kcbh)), "").ToString()=="1")
						sql_xklx = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select xwkjgcj from py_kc where kcbh=@kcbh", SqlParam("@kcbh", kkbjdetail.kcbh)),"60").ToString();
					else
						sql_xklx = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select fxwkjgcj from py_kc where kcbh=@kcbh", SqlParam("@kcbh", kkbjdetail.kcbh)),"60").ToString();
					// The sum includes only numeric entries; blank and non-numeric text add
					// nothing, and non-numeric text is rejected just below.
					if(cj1.Text=="")
						d_zc+=0;
					else if(CtypeInt(cj1.Text))
						d_zc+=decimal.Parse(cj1.Text);
					if(cj1.Text!="")
					{
						// A non-numeric grade or one outside 0..100 is marked YellowGreen and
						// stops the check, so later rows keep their earlier colours.
						if(!CtypeInt(cj1.Text) || decimal.Parse(cj1.Text)<0 || decimal.Parse(cj1.Text)>100)
						{
							cj1.BackColor=System.Drawing.Color.YellowGreen;
							PageCtrl.ShowMessage(this,"考核成绩出现非法数据(绿色标记部分)，请修正!");
							return false;							
						}
						else
						{
						// Grades below the student's pass mark turn red, and all other valid
						// grades turn white.
						if(decimal.Parse(cj1.Text)<decimal.Parse(sql_xklx) && decimal.Parse(cj1.Text)>=0)
							cj1.BackColor=Color.Red;
						else
							cj1.BackColor=Color.White;
						}
					}
					// Blank and literal "0" entries are left out of the average's divisor, but
					// "0.0" is counted.
					if(cj1.Text=="" || cj1.Text=="0")
						i_kcrs=i_kcrs+1;
				}
			}//for l
			try
			{
				// For example, grades 80, 90 and blank give 170 / (3 - 1) = 85. When every row is
				// blank or "0", or when sj is not "0", the divisor or sum changes: the first case
				// divides by zero and the catch keeps the old label text, and the second shows an
				// average of 0.
				d_pjfs=System.Math.Round(d_zc/(dgData.Items.Count-i_kcrs),2);
				AverageLabel.Text="    平均成绩:"+d_pjfs.ToString()+"分";
			}
			catch{}
			return true;
		}
		

		/// <summary>
		/// Sets column visibility for the new class before BindData. BindData runs last and applies
		/// its own column rules, which also check RatioEnabledCheckBox, so wherever both set a
		/// column BindData's choice stands.
		/// </summary>
		private void drobj_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string kch="",bjid="";
			string fssz;
			try
			{
				kch=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select top 1 kcbh from py_kkbj where kcbh+' '+bjmc=@bjmc", SqlParam("@bjmc", drobj.SelectedItem.Text)),"").ToString();
				bjid=SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select top 1 [id] from py_kkbj where kcbh+' '+bjmc=@bj and termcode=@termcode", SqlParam("@bj", drobj.SelectedValue), SqlParam("@termcode", TermDropDown.SelectedValue)).ToString();
			}
			catch{}
			fssz=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select isnull(cjlr,0) from syspara"),"").ToString();
			CurrentTermLabel.Text=SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select termName from py_tabterm where termcode =(select termcode from py_kkbj where id=@bjid)", SqlParam("@bjid", bjid)).ToString();
			if(ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select sj from py_kc where kcbh=@kcbh", SqlParam("@kcbh", kch)), "").ToString()=="1")
			{
				dgData.Columns[8].Visible=false;
				dgData.Columns[9].Visible=true;
			}
			else
			{
				if(fssz=="1") //启用
				{
					dgData.Columns[6].Visible=true;
					dgData.Columns[7].Visible=true;
				}
				else
				{
					dgData.Columns[6].Visible=false;
					dgData.Columns[7].Visible=false;
				}

				dgData.Columns[8].Visible=true;		
				dgData.Columns[9].Visible=false;
			}
			BindData();
		}
		/// <summary>
		/// The cookie has no expiry, so it lasts only for the browser session; BindDrop reads its
		/// "bj" value back.
		/// </summary>
		private void SaveSelCookie()
		{	
			HttpCookie cookie = new HttpCookie("xls_cjlr_bj");
			cookie.Values.Add("bj", drobj.SelectedValue);
			Response.AppendCookie(cookie);
		}

		/// <summary>
		/// Saves whether DailyScoreCheckBox is ticked in Session["sfdypscj"] and opens
		/// cjlr_bj1.aspx in a new window with the class id and course code. Either value is "" if
		/// its lookup failed.
		/// </summary>
		private void linkPrint_Click(object sender, System.EventArgs e)
		{
			string kch="",bjid="";
			try
			{
				kch=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select top 1 kcbh from py_kkbj where kcbh+' '+bjmc=@bjmc", SqlParam("@bjmc", drobj.SelectedItem.Text)),"").ToString();
				bjid=SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select top 1 [id] from py_kkbj where kcbh+' '+bjmc=@bj and termcode=@termcode", SqlParam("@bj", drobj.SelectedValue), SqlParam("@termcode", TermDropDown.SelectedValue)).ToString();
            }
			catch{}

			if(DailyScoreCheckBox.Checked)
				Session["sfdypscj"] = "1";
			else
				Session["sfdypscj"] = "0";
			string sjr;
			sjr = "cjlr_bj1.aspx?bj="+bjid.ToString()+"&kcbh="+kch;
			// The script is written straight into the response so that the browser opens the page
			// in a new window.
			Response.Write("<script language=javascript>window.open('"+sjr+"')</script>");
		}

		/// <summary>
		/// Reloads the class list for the new term. Unlike BindDrop it does not restore the cookie,
		/// so the first class is selected; it then rebinds and runs CheckCj for its side effects.
		/// </summary>
		private void drpxq_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string sql=" select distinct kcbh+' '+bjmc bjmc from py_kkbj where  zjjsbh=@userid and termcode=@termcode";
			drobj.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,sql, SqlParam("@userid", ts.IsNull(Session["Gmis_LoginUserId"],"").ToString()), SqlParam("@termcode", TermDropDown.SelectedValue)).Tables[0].DefaultView;
			drobj.DataTextField="bjmc";
			drobj.DataValueField="bjmc";		
			drobj.DataBind();
			BindData();
			if (!CheckCj())
			{
			}
		}

		/// <summary>
		/// Enabling the ratio turns on both percentage boxes, ticks DailyScoreCheckBox and shows
		/// part-score columns 6 and 7; disabling reverses all of this. BindData then rechecks the
		/// ratio setting together with py_kc.sj.
		/// </summary>
		private void chkqybl_CheckedChanged(object sender, System.EventArgs e)
		{
			if (RatioEnabledCheckBox.Checked == true)
			{
				DailyRatioTextBox.Enabled=true;
				FinalRatioTextBox.Enabled=true;
				DailyScoreCheckBox.Checked=true;
				DailyScoreCheckBox.Enabled=true;
				dgData.Columns[6].Visible=true;
				dgData.Columns[7].Visible=true;
			}
			else
			{
				DailyRatioTextBox.Enabled=false;
				FinalRatioTextBox.Enabled=false;
				DailyScoreCheckBox.Checked=false;
				DailyScoreCheckBox.Enabled=false;
				dgData.Columns[6].Visible=false;
				dgData.Columns[7].Visible=false;
			}
			
			BindData();

			if (!CheckCj())
			{
			}

		}

		private void btnazdykj_Click(object sender, System.EventArgs e)
		{
            Response.Redirect("cWeb_az.aspx");
		}

		/// <summary>
		/// A null value becomes "" so that the parameter always has a value; SqlParameter(string,
		/// object) infers its type from that value.
		/// </summary>
		private static SqlParameter SqlParam(string name, object value)
		{
			return new SqlParameter(name, value == null ? (object)"" : value);
		}

		/// <summary>
		/// Doubles single quotes so the value can sit inside a quoted SQL literal, for example a'b
		/// becomes a''b; null becomes "".
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}
	}
}
