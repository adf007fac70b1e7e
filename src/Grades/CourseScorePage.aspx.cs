/*
 * Shows, edits and saves the scores of students for one course. BindDrop fills the year list and
 * the list of courses whose jsbh matches the logged-in user id. A query checks the course and
 * calls BindData, which runs the SELECT from BuildSQL and binds the grid. For each row,
 * dgData_ItemDataBound picks textbox or dropdown entry and fills the term list, and Zykzgn then
 * locks rows already flagged as submitted. Save and submit both go through SaveKc with tjbj "0" or
 * "1"; it rewrites py_cj rows and rebinds. Course and year persist in the "kcjhcj" cookie, and
 * grid page and sort persist in session keys.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Nsoft.Common;


namespace Gmis.Grades
{

	public class CourseScorePage : PageBase
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.Label lblkcmc;
		protected System.Web.UI.WebControls.LinkButton Linkbutton2;
		protected System.Web.UI.WebControls.DropDownList drpnj;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.Label lblkcm;
		protected System.Web.UI.WebControls.DropDownList drpkc;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Data.DataSet dsXsInfo;
		protected System.Web.UI.WebControls.LinkButton Linkbutton3;
		protected System.Web.UI.WebControls.LinkButton Linkbutton6;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.RadioButton rdo1;
		protected System.Web.UI.WebControls.RadioButton rdo2;
		protected System.Web.UI.WebControls.RadioButton rdo3;
		/// <summary>
		/// Flag handed to SaveKc and written to py_cj.xwbj: "0" from Linkbutton2 (save), "1" from
		/// Linkbutton6 (submit, after which rows lock).
		/// </summary>
		protected string tjbj;


		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{

				// The confirm returns false when cancelled, so the browser never posts back and
				// Linkbutton6_Click does not run.
				Linkbutton6.Attributes.Add("onclick","return confirm('学生成绩提交后不可以修改,确定提交吗？')");
				// Must run before the cookie restore below, because the loops can only select
				// items that already exist in the bound lists.
				BindDrop();
				//获取cookies中的kcbh和nj
				HttpCookie aCookie=Request.Cookies["kcjhcj"];
				if(aCookie!=null) 
				{ 
					// Reselects the course and year that BindData last stored; if no item value
					// matches, the default selection stays.
					for(int i=0;i<drpkc.Items.Count;i++)
                        if(drpkc.Items[i].Value==aCookie.Values["kcbh_akcjh"].ToString())
							drpkc.Items[i].Selected=true;
					for(int i=0;i<drpnj.Items.Count;i++)
						if(drpnj.Items[i].Value==aCookie.Values["nj_akcjh"].ToString())
							drpnj.Items[i].Selected=true;
				}
			}
		}

		/// <summary>
		/// SQL 字符串转义
		/// </summary>
		private static string SqlText(string s)
		{
			// Doubles single quotes so the value fits inside a quoted SQL literal, e.g. O'Neil
			// becomes O''Neil; null becomes an empty string.
			return s==null?"":s.Replace("'","''");
		}

		/// <summary>
		/// 初始化 select
		/// </summary>
		private void BindDrop()
		{
			string strSQL;
			DataTable dt;
			// Distinct years, newest first; NULL and blank years are excluded by the isnull test.
			strSQL="select distinct nj from xj where isnull(nj,'')<>'' order by nj desc";
			dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSQL).Tables[0];
			drpnj.DataSource=dt;
			drpnj.DataTextField="nj";
			drpnj.DataValueField="nj";
			drpnj.DataBind();
			// The placeholder has an empty value, which BuildSQL reads as "no year filter".
			drpnj.Items.Insert(0,new ListItem("--请选择--",""));

			//课程

			strSQL="select kcbh,kcmc from py_kc where jsbh='"+SqlText(ts.IsNull(Session["Gmis_LoginUserId"],"").ToString())+"'";

			// No placeholder is added here, so the first course is selected by default.
			drpkc.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSQL).Tables[0];
			drpkc.DataTextField="kcmc";
			drpkc.DataValueField="kcbh";
			drpkc.DataBind();
		}

		/// <summary>
		/// 绑定数据
		/// </summary>
		private void BindData()
		{
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL(false)).Tables[0].DefaultView;
			if(dv.Count>0)
			{
				lblkcm.Text=dv.Table.Rows[0]["kcmc"].ToString();
			}
			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"条)";
			// Page index comes from session (0 if unset). If it is past the last page, DataBind
			// throws and the catch moves to the last page, e.g. stored 5 with 3 pages gives index
			// 2.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["akcjhlrcj_dspage"],"0").ToString());
			// Sort text comes from dgData_SortCommand, such as "xh" or "xh desc"; an empty string
			// leaves query order.
			dv.Sort=ts.IsNull(Session["akcjhlrcj_dssort"],"").ToString();
			dgData.PageSize=int.Parse(PageBase.sPageSize);
			dgData.DataSource=dv;	
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
			string jlcs;
			// jlcs defaults to 1 when NULL; only "2" or "3" show the term radios and the
			// Linkbutton3 link.
			jlcs=SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select isnull(jlcs,1) from py_kc where kcbh='"+SqlText(drpkc.SelectedValue)+"'").ToString();

			if(jlcs=="2" || jlcs=="3")
			{
				// Keeps Linkbutton3 hidden while rdo1 is checked, matching rdo1_CheckedChanged.
				if(rdo1.Checked==false)
					Linkbutton3.Visible=true;
				if(jlcs=="2")
				{
					Linkbutton3.Text="新增第二学期成绩";
				}
				else
				{
					Linkbutton3.Text="新增第二或第三学期成绩";
				}
				rdo1.Visible=true;
				rdo2.Visible=true;
				rdo3.Visible=true;
			}
			else
			{
				Linkbutton3.Visible=false;
				rdo1.Visible=false;
				rdo2.Visible=false;
				rdo3.Visible=false;
			}
			//将课程编号和年级保留在cookies中
			HttpCookie aCookie=new HttpCookie("kcjhcj");
			// Written on every bind so that the next first-time load of the page restores these
			// selections; no expiry is set, so it lasts for the browser session.
			aCookie.Values.Add("kcbh_akcjh",drpkc.SelectedValue);
			aCookie.Values.Add("nj_akcjh",drpnj.SelectedValue);
			Page.Response.AppendCookie(aCookie);
			// Must follow DataBind, since Zykzgn walks the bound dgData.Items.
			Zykzgn();

		}

		/// <summary>
		/// Each row whose lbltjbj is "1" gets its inputs disabled. When a year is selected, every
		/// row also resets the save and submit buttons, so the last row decides. Example: flags 1,0
		/// leave them enabled; 0,1 leave them disabled. Any exception ends the loop silently.
		/// </summary>
		private void Zykzgn()
		{
			try                
			{
				for(int i=0;i<dgData.Items.Count;i++)
				{
					TextBox Txtcj=(TextBox)dgData.Items[i].FindControl("txtcj");
					DropDownList DrpCJ=(DropDownList)dgData.Items[i].FindControl("drpCJ");
					DropDownList drpxq=(DropDownList)dgData.Items[i].FindControl("drpxq");
					Label xwbj=(Label)dgData.Items[i].FindControl("lbltjbj");
					if (Txtcj!=null && DrpCJ!=null && xwbj!=null)
						if (xwbj.Text =="1")
					   {
						  Txtcj.Enabled=false;
						  DrpCJ.Enabled=false;
						  drpxq.Enabled=false;
						  if (drpnj.SelectedValue != "")
						  {
							  Linkbutton2.Enabled=false;
							  Linkbutton6.Enabled=false;
							  // Clearing attributes removes the confirm prompt set in Page_Load.
							  Linkbutton6.Attributes.Clear();
						  }
					   }
						else
					   {
						   Txtcj.Enabled=true;
						   DrpCJ.Enabled=true;
						   drpxq.Enabled=true;
						   if (drpnj.SelectedValue != "")
						   {
							  Linkbutton2.Enabled=true;
							  Linkbutton6.Enabled=true;
						   }
					   }

				}
			}   
			catch{}

		}
		/// <summary>
		/// 创建查询语句
		/// </summary>
		public string BuildSQL(bool print)
		{
			string strSQL="";
			strSQL=" select a.id,a.xh,c.xm,a.kcbh,b.kcmc,a.kcxf,a.xklx,d.termcode,";
			strSQL+="case a.xklx when '1' then'是' else '否' end xwk,d.xxxq,a.kclx,";
			// tjbj is the py_cj xwbj flag, with 0 when no score row exists; Zykzgn reads it
			// through lbltjbj.
			strSQL+=" d.cj,a.bz,isnull(d.xwbj,0) as tjbj ";
			strSQL+=" from py_pyjh a ";
			strSQL+=" left join py_kc b on a.kcbh=b.kcbh";
			// The outer join keeps students of the plan who have no score row yet; their d columns
			// come back NULL.
			strSQL+=" left outer join py_cj d on a.xh=d.xh and a.kcbh=d.kcbh ";
			strSQL+=" left join xj c on a.xh=c.xh ";

			strSQL+="  where 1=1 ";
			// isnull keeps unscored students (NULL becomes 1) while dropping rows with kslx '3'.
			strSQL=strSQL+" and a.kcbh='"+SqlText(drpkc.SelectedValue)+"' and isnull(d.kslx,1)<>'3' ";
			if(drpnj.SelectedValue!="")
				strSQL=strSQL+" and c.nj='"+SqlText(drpnj.SelectedValue)+"'";

			// These filters test d.xxxq, so with a radio checked, students without a score row in
			// that term drop out.
			if(rdo1.Checked==true)
				strSQL+=" and d.xxxq='1' ";
			if(rdo2.Checked==true)
				strSQL+=" and d.xxxq='2' ";
			if(rdo3.Checked==true)
				strSQL+=" and d.xxxq='3' ";
			strSQL+=" and c.status='1' ";

			// xklx descending puts xklx '1' rows first, then rows are ordered by student number.
			strSQL+=" order by a.xklx desc,a.xh ";
			return strSQL;

		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit so the Load handler is attached before
			// Load fires.
			base.OnInit(e);
		}

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.rdo1.CheckedChanged += new System.EventHandler(this.rdo1_CheckedChanged);
			this.rdo2.CheckedChanged += new System.EventHandler(this.rdo2_CheckedChanged);
			this.rdo3.CheckedChanged += new System.EventHandler(this.rdo3_CheckedChanged);
			this.Linkbutton3.Click += new System.EventHandler(this.Linkbutton3_Click);
			this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
			this.Linkbutton2.Click += new System.EventHandler(this.Linkbutton2_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.Linkbutton6.Click += new System.EventHandler(this.Linkbutton6_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion


		/// <summary>
		/// 查询
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// An empty or unknown course shows a message and returns without rebinding, so the
			// grid keeps its previous contents.
			if(drpkc.SelectedValue!="")
			{
				if(int.Parse(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select count(kcbh) from py_kc where kcbh='"+SqlText(drpkc.SelectedValue)+"'").ToString())>0)
				{
					Session["xscjxg_kcbh"]=drpkc.SelectedValue;
				}
				else
				{
					PageCtrl.ShowMessage(this,"此课程编号不存在！");
					return;
				}
			}
			else
			{
				PageCtrl.ShowMessage(this,"课程编号不能为空！");
				return;
			}
			BindData();
		}

		/// <summary>
		/// 刷新
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Reloads the page by a plain GET, so IsPostBack is false and Page_Load rebuilds the
			// lists and restores them from the cookie.
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");		
		}

		


		//鼠标变色

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colours.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';" );
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
		}

		/// <summary>
		/// 排序
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column again flips direction: "xh" becomes "xh desc", and a third
			// click compares "xh desc" with "xh", so it goes back to "xh".
			if(ts.IsNull(Session["akcjhlrcj_dssort"],"").ToString()==e.SortExpression)
				Session["akcjhlrcj_dssort"]=e.SortExpression+" desc";
			else
				Session["akcjhlrcj_dssort"]=e.SortExpression;
			BindData();
		}

		/// <summary>
		/// Returns true when s parses as a decimal, so fractional values pass as well: "85.5" gives
		/// true, "abc" and "" give false.
		/// </summary>
		public bool CtypeInt(string s)
		{
			decimal n=new decimal();
			try
			{
				n=decimal.Parse(s);
				return true;
			}
			catch
			{
				return false;
			}
		}

		//绑定
		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Runs for every item, including the header, where FindControl returns null. Any
			// exception, such as a non-numeric score, is swallowed and leaves the rest of that row
			// unset.
			try
			{
				string jlcs="";
				string CurrentXq="";
				CurrentXq=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select termCode from py_tabterm  where currentxq='1'"),"").ToString();
				// Reads py_kc.sj; a value of "1" switches score entry from the textbox to a
				// dropdown.
				if(drpkc.SelectedValue!="")
					jlcs=SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select sj from py_kc where kcbh='"+SqlText(drpkc.SelectedValue)+"'").ToString();

				DataGridItem dgi=e.Item;
				{
					DropDownList drpxq=(DropDownList)dgi.FindControl("drpxq");
					Label lblxq=(Label)dgi.FindControl("lblxq");
					DropDownList drp=(DropDownList)dgi.FindControl("drpCJ");
					TextBox txtcj=(TextBox)dgi.FindControl("txtcj");
					if (jlcs=="1")
					{
						//上机课
						if(drp!=null && txtcj!=null)
						{
							// Options come from cjlrfs (text mc, value lrcj). The item matching
							// the stored score is selected, otherwise the first one.
							drp.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select mc,lrcj from cjlrfs");
							drp.DataTextField="mc";
							drp.DataValueField="lrcj";
							drp.DataBind();
							if(txtcj.Text!="")
							{
								for(int i=0;i<drp.Items.Count;i++)
									if(drp.Items[i].Value==txtcj.Text)
										drp.Items[i].Selected=true;
							}
							else
								drp.Items[0].Selected=true;
							txtcj.Visible=false;
							drp.Visible=true;
						}
					}
					else
					{
						//笔试课
						txtcj.Visible=true;
						if(drp!=null)
							drp.Visible=false;
						// Numeric scores below 60 are shown red; e.g. 59.5 is red and 60 is not.
						if(txtcj.Text!="" && decimal.Parse(txtcj.Text)<60)
							txtcj.BackColor=Color.Red;
					}


					//选择学期
					if(drpxq!=null && lblxq!=null)
					{
						drpxq.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select termCode,termName from py_tabterm order by termCode desc");
						drpxq.DataTextField="termName";
						drpxq.DataValueField="termCode";
						drpxq.DataBind();
						// Unscored rows default to the current term from py_tabterm; scored rows
						// keep the term stored in lblxq.
						if(txtcj.Text=="")
						{
							for(int i=0;i<drpxq.Items.Count;i++)
								if(drpxq.Items[i].Value==CurrentXq)
									drpxq.Items[i].Selected=true;
						}
						else
						{
							for(int i=0;i<drpxq.Items.Count;i++)
								if(drpxq.Items[i].Value==lblxq.Text)
									drpxq.Items[i].Selected=true;
						}
					}

				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Writes each grid row to py_cj, with tjcs as the xwbj flag, then rebinds so the new
		/// values and locks show.
		/// </summary>
		private void SaveKc(string tjcs)
		{
			string jlcs="";
			string xlbj="";
			string iscj="";
			string xf="";
			string cjbh="";
			string cj2="";
			string cjlrbj="";
			string sqlstr="";
			bool saveErr=false;
			jlcs=SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select sj from py_kc where kcbh='"+SqlText(drpkc.SelectedValue)+"'").ToString();

			for(int i=0;i<dgData.Items.Count;i++)
			{
               sqlstr="";
				Label xh=(Label)dgData.Items[i].FindControl("lblxh");
				Label xwk1=(Label)dgData.Items[i].FindControl("lblxwk");
				TextBox txtcj=(TextBox)dgData.Items[i].FindControl("txtcj");
				DropDownList drp=(DropDownList)dgData.Items[i].FindControl("drpCJ");
				DropDownList drpxq=(DropDownList)dgData.Items[i].FindControl("drpxq");
				Label lblxq=(Label)dgData.Items[i].FindControl("lblxq");
				// Term ordinal = (months from enrolment rxrq to the term's begindate + 7) / 6 in
				// integer division, or '1' if either date is missing. E.g. 0 months gives 1, 6
				// gives 2, 12 gives 3.
				xlbj=SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"\tselect dqxq=isnull((datediff(month,(select rxrq from xj where xh='"+SqlText(xh.Text)+"'),(select begindate from py_tabterm where termcode='"+SqlText(drpxq.SelectedValue)+"' ))+7)/6,'1')").ToString();


				try
				{
					//已提交的成绩不再修改
					if(int.Parse(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select count(*) from py_cj where xh='"+SqlText(xh.Text)+"' and kcbh='"+SqlText(drpkc.SelectedValue)+"' and termCode='"+SqlText(drpxq.SelectedValue)+"' and xwbj='1'").ToString())>0)
						continue;

					if(jlcs!="1")
					{
						if(txtcj.Text=="")
							txtcj.Text="0";
						// An empty score counts as 0; values outside 0..100 or non-numeric mark
						// the box and return at once. Earlier rows stay written, and the final
						// BindData does not run.
						if(!CtypeInt(txtcj.Text) || decimal.Parse(txtcj.Text)<0 || decimal.Parse(txtcj.Text)>100)
						{
							txtcj.BackColor=Color.YellowGreen;
							PageCtrl.ShowMessage(this,"考核成绩出现非法数据(绿色标记部分)，请修正!");
							return;
						}
						cj2=txtcj.Text.Trim(); //考试成绩
						// kslx is "2" for a zero score and "1" otherwise.
						iscj=cj2=="0"?"2":"1";
					}
					else
					{
						cj2=drp.SelectedValue;
						iscj="1";
					}

					xf=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select  kcxf from py_kc where kcbh='"+SqlText(drpkc.SelectedValue)+"' "),"").ToString();//选课学分
					if(xwk1!=null)
					{
						//学位课

						if(xwk1.Text=="1")
							cjbh=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xwkjgcj from py_kc where kcbh='"+SqlText(drpkc.SelectedValue)+"'"),"60").ToString();
						else
							cjbh=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select fxwkjgcj from py_kc where kcbh='"+SqlText(drpkc.SelectedValue)+"'"),"60").ToString();
						// Pass mark is xwkjgcj for xwk "1" rows, otherwise fxwkjgcj, defaulting to
						// 60. A score below it zeroes the credit: 55 against 60 gives xf "0".
						if(decimal.Parse(cj2)<decimal.Parse(cjbh))
							xf="0"; //学分无效
					}

					//提交标记
					cjlrbj=tjcs;

					// A score of "0" (including a blank box) writes nothing, so any existing row
					// for that term stays unchanged.
					if(cj2.ToString()!="0")
					{
						// Delete then insert in one batch replaces the student's row for this
						// course and term instead of adding a duplicate.
						sqlstr=sqlstr+"delete from py_cj where xh='"+SqlText(xh.Text)+"' and kcbh='"+SqlText(drpkc.SelectedValue)+"' and termCode='"+SqlText(drpxq.SelectedValue)+"'";
						sqlstr=sqlstr+" insert into py_cj(xh,termcode,xxxq,kcbh,bjid,cj,kcxf,xwk,kslx,xwbj,cjsx,xklx)";
						sqlstr=sqlstr+" select '"+SqlText(xh.Text)+"','"+SqlText(drpxq.SelectedValue)+"','"+SqlText(xlbj)+"','"+SqlText(drpkc.SelectedValue)+"','0','"+SqlText(cj2)+"','"+SqlText(xf)+"','"+SqlText(xwk1.Text)+"','"+iscj+"','"+SqlText(cjlrbj)+"','0','1'";
						SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sqlstr);
					}
				}
				catch
				{
					// A failing row shows an error and the loop goes on; saveErr only suppresses
					// the success message.
					PageCtrl.ShowMessage(this,"保存出错！");
					saveErr=true;
				}
			}

			if(!saveErr)
				PageCtrl.ShowMessage(this,"保存成功!");

			BindData();
		}

		private void Linkbutton2_Click(object sender, System.EventArgs e)
		{
			tjbj="0";
			SaveKc(tjbj);
		}

		private void linkPrint_Click(object sender, System.EventArgs e)
		{
			// The print page receives course, year and the same query text through session.
			this.Session["kcbh"]=drpkc.SelectedValue;
			this.Session["nj"]=drpnj.SelectedValue;
			this.Session["sql"]=this.BuildSQL(false);
			// One specific xxdm value in syspara opens a different print page; every other value
			// opens the default one.
			if (ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xxdm from syspara").ToString(),"0").ToString()=="10344")
				this.Page.RegisterStartupScript("1","<script language=javascript>window.open('akcxzcjdprint.aspx')</script>");	
			else
				this.Page.RegisterStartupScript("1","<script language=javascript>window.open('akcjhlrcj_dsprint.aspx')</script>");	
		}

		private void Linkbutton6_Click(object sender, System.EventArgs e)
		{
			tjbj="1";
			SaveKc(tjbj);
			Zykzgn();
		}

		private void Linkbutton3_Click(object sender, System.EventArgs e)
		{
			// Passing true ends the current response right after the redirect.
			Page.Response.Redirect("akcjhlrcj_ds_xq.aspx",true);

		}

		private void rdo1_CheckedChanged(object sender, System.EventArgs e)
		{
			// Linkbutton3 shows only when rdo1 is not checked; the rdo2 and rdo3 handlers below
			// show it when their own radio is checked.
			if(rdo1.Checked==true)
				Linkbutton3.Visible=false;
			else
				Linkbutton3.Visible=true;
						
		}

		private void rdo2_CheckedChanged(object sender, System.EventArgs e)
		{
			if(rdo2.Checked==true)
				Linkbutton3.Visible=true;
			else
				Linkbutton3.Visible=false;
		}

		private void rdo3_CheckedChanged(object sender, System.EventArgs e)
		{
			if(rdo3.Checked==true)
				Linkbutton3.Visible=true;
			else
				Linkbutton3.Visible=false;

		}


	}
}
