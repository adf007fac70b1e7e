/*
 * Edits the degree committee record for one student, whose number arrives in the query string
 * "id". On the first request the page fills the committee list and then either loads the saved
 * xw_fwhxx row (status "1") or assembles a new record from student, defense, score and session
 * data. Saving checks the head counts, applies the two-thirds rule to option "1", writes through
 * DegreeAwardManager and then updates xj_dblwxxb. For option "0" it also moves the saved row into
 * xw_fwhxx_wtg. The same "status" value decides both how the form is filled and whether saving
 * calls Update or Add.
 */
namespace Gmis.Degree
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;
	using Infragistics.WebUI.UltraWebGrid;
	using LogicLayer;
	using Nsoft.Common;
	using GmisData;

	/// <summary>
	/// Code-behind page whose controls carry every column of the record; the text boxes are copied
	/// one by one into xw_fwhxxDetails when saving.
	/// </summary>
	public class SubcommitteeRecordEditor : PageBase
	{
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.TextBox txtfbdw;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator4;
		protected System.Web.UI.WebControls.TextBox txtfj;
		protected System.Web.UI.WebControls.HyperLink linkfj;
		protected System.Web.UI.WebControls.TextBox txtfbrq;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
		protected System.Web.UI.WebControls.ValidationSummary valSum;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.TextBox StudentIdBox;
		protected System.Web.UI.WebControls.TextBox StudentNameBox;
		protected System.Web.UI.WebControls.TextBox txtjsrs;
		protected System.Web.UI.WebControls.TextBox txtbdrs;
		protected System.Web.UI.WebControls.TextBox txtfjsrs;
		protected System.Web.UI.WebControls.TextBox txtyjyrs;
		protected System.Web.UI.WebControls.TextBox ThesisTitleBox;
		protected System.Web.UI.WebControls.TextBox txtcjtprs;
		protected System.Web.UI.WebControls.TextBox txtwjccqk;
		protected System.Web.UI.WebControls.TextBox txtsxwyytkcj;
		protected System.Web.UI.WebControls.DropDownList DegreeReasonDropDown;
		protected System.Web.UI.WebControls.TextBox txtwkjsjdjzs;
		protected System.Web.UI.WebControls.TextBox txtcxrs;
		protected System.Web.UI.WebControls.TextBox EffectiveCreditBox;
		protected System.Web.UI.WebControls.TextBox txttyrs;
		protected System.Web.UI.WebControls.TextBox txtyxxf1;
		protected System.Web.UI.WebControls.TextBox txtbtyrs;
		protected System.Web.UI.WebControls.TextBox txtzgf;
		protected System.Web.UI.WebControls.TextBox txtqqrs;
		protected System.Web.UI.WebControls.TextBox txtzdf;
		protected System.Web.UI.WebControls.TextBox txtpjf;
		protected System.Web.UI.WebControls.TextBox RemarkBox;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator3;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator4;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator6;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator7;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator8;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator9;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator10;
		protected System.Web.UI.WebControls.DropDownList DisciplineDropDown;
		protected System.Web.UI.WebControls.CompareValidator CompareValidator1;
		protected System.Web.UI.WebControls.CompareValidator CompareValidator2;
		protected System.Web.UI.WebControls.CompareValidator CompareValidator3;
		protected System.Web.UI.WebControls.DropDownList DegreeApprovalDropDown;
		protected System.Web.UI.WebControls.DropDownList dropc; 
		/// <summary>
		/// The text and value boxes come in pairs: each pair is filled from a name column and its
		/// code column, and both are saved back unchanged.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtxwlxtext;
		protected System.Web.UI.WebControls.TextBox txtxwlxvalue;
		protected System.Web.UI.WebControls.TextBox txtzytext;
		protected System.Web.UI.WebControls.TextBox txtzyvalue;
		protected System.Web.UI.WebControls.TextBox txtdstext;
		protected System.Web.UI.WebControls.TextBox txtdsvalue;
		/// <summary>
		/// Filled from xk_xwh.zrs for the selected committee, and parsed as an integer when saving,
		/// so an empty value makes the count check fail.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblydrs;

		protected System.Web.UI.WebControls.TextBox txtfds;
		protected System.Web.UI.WebControls.TextBox txtqqs;
		protected System.Web.UI.WebControls.TextBox txttyrs1;
		protected System.Web.UI.WebControls.LinkButton search;
		protected System.Web.UI.WebControls.TextBox txtqt;
		protected System.Web.UI.WebControls.DropDownList DefenseGradeDropDown;
		protected System.Web.UI.WebControls.TextBox txtsynd;
		protected System.Web.UI.HtmlControls.HtmlInputFile filefj;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Everything below runs only on the first request, so a postback does not overwrite
			// what the user has typed.
			if (!Page.IsPostBack) 
			{  
				// Must run before any DisciplineDropDown item is selected below, because the items
				// only exist after binding.
				BindDrop();
				//信息
				if(ts.IsNull(Request.QueryString["id"],"").ToString()!="")
				{					
					// Any status other than "1", including a missing one, falls through to the add
					// branch.
					if(ts.IsNull(Request.QueryString["status"],"").ToString()=="1") //修改
					{
						//论文信息
						string sql="select a.xh,a.xm,a.xwhdm,b.xwhmc,a.xwlxm,a.xwlx,a.dsbh,a.dsxm,a.zydm,a.zymc,a.lwtm,a.wjccqk,a.sxwyytkcj,a.wkjsjdjzs,";
						sql=sql+"a.yxxf,a.yxxf1,a.zgf,a.zdf,a.pjf,a.jsrs,a.bdrs,a.fjsrs,a.yjyrs,a.qtrs,a.cjtprs,a.lwdbcj,a.xwsyyf,a.xwsyyf1,";
						sql=sql+"a.cxrs,a.tyrs,a.btyrs,a.qqrs,a.synd,a.pc,a.bz from";
						sql=sql+" xw_fwhxx a left join xk_xwh b on a.xwhdm=b.xwhbh where a.xh=@xh";
						DataTable dtb=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql,XhParm(ts.IsNull(Request.QueryString["id"],"").ToString())).Tables[0];
						// A student with no saved record is sent back to the list page instead of
						// getting an empty form.
						if(dtb.Rows.Count==0)
						{
							Response.Redirect("fwhlrxx.aspx?status=0");
						}
						else
						{
							// Matching by value rather than by index lets the saved committee code
							// select the right item whatever order xk_xwh returns.
							for(int i=0;i<DisciplineDropDown.Items.Count;i++)
							{
								if(DisciplineDropDown.Items[i].Value==ts.IsNull(dtb.Rows[0]["xwhdm"],"").ToString())
									DisciplineDropDown.Items[i].Selected=true;
							}
							StudentIdBox.Text=ts.IsNull(dtb.Rows[0]["xh"],"").ToString();
							StudentNameBox.Text=ts.IsNull(dtb.Rows[0]["xm"],"").ToString();
							txtxwlxtext.Text=ts.IsNull(dtb.Rows[0]["xwlx"],"").ToString();
							txtxwlxvalue.Text=ts.IsNull(dtb.Rows[0]["xwlxm"],"").ToString();
							txtzytext.Text=ts.IsNull(dtb.Rows[0]["zymc"],"").ToString();
							txtzyvalue.Text=ts.IsNull(dtb.Rows[0]["zydm"],"").ToString();
							txtdstext.Text=ts.IsNull(dtb.Rows[0]["dsxm"],"").ToString();
							txtdsvalue.Text=ts.IsNull(dtb.Rows[0]["dsbh"],"").ToString();
							ThesisTitleBox.Text=ts.IsNull(dtb.Rows[0]["lwtm"],"").ToString();
							txtwjccqk.Text=ts.IsNull(dtb.Rows[0]["wjccqk"],"").ToString();
							// The rounding only runs when the column has a value. decimal.Round
							// with no mode rounds half to even, so a stored 84.5 shows as 84 and
							// 85.5 shows as 86.
							if(ts.IsNull(dtb.Rows[0]["sxwyytkcj"],"").ToString()!="")
							{
								decimal kcxf =decimal.Parse(dtb.Rows[0]["sxwyytkcj"].ToString());
								txtsxwyytkcj.Text =decimal.Round(kcxf,0).ToString() ;
							}
							txtwkjsjdjzs.Text=ts.IsNull(dtb.Rows[0]["wkjsjdjzs"],"").ToString();
							EffectiveCreditBox.Text=ts.IsNull(dtb.Rows[0]["yxxf"],"").ToString();
							// The credit figure is recalculated from the stored procedure on every
							// load rather than read from the saved row.
							txtyxxf1.Text=GetXf(ts.IsNull(Request.QueryString["id"],"").ToString());
							// These three boxes pass "0" instead of "" as the fallback, unlike the
							// neighbouring boxes.
							txtzgf.Text=ts.IsNull(dtb.Rows[0]["zgf"],"0").ToString();
							txtzdf.Text=ts.IsNull(dtb.Rows[0]["zdf"],"0").ToString();
							txtpjf.Text=ts.IsNull(dtb.Rows[0]["pjf"],"0").ToString();
							txtjsrs.Text=ts.IsNull(dtb.Rows[0]["jsrs"],"").ToString();
							txtbdrs.Text=ts.IsNull(dtb.Rows[0]["bdrs"],"").ToString();
							txtfjsrs.Text=ts.IsNull(dtb.Rows[0]["fjsrs"],"").ToString();
							txtyjyrs.Text=ts.IsNull(dtb.Rows[0]["yjyrs"],"").ToString();
							txtcjtprs.Text=ts.IsNull(dtb.Rows[0]["cjtprs"],"").ToString();
							txtqt.Text=ts.IsNull(dtb.Rows[0]["qtrs"],"").ToString();
							// The defense counts and grade come from xw_lwdbxx rather than from
							// the saved committee row.
							DataTable dtb1=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from xw_lwdbxx where xh=@xh",XhParm(ts.IsNull(Request.QueryString["id"],"").ToString())).Tables[0];
							if(dtb1.Rows.Count >0)
							{
								txttyrs1.Text = ts.IsNull(dtb1.Rows[0]["tys"],"").ToString();
								txtfds.Text = ts.IsNull(dtb1.Rows[0]["fds"],"").ToString();
								txtqqs.Text = ts.IsNull(dtb1.Rows[0]["qqs"],"").ToString();
							}
							// The row-count test sits in the loop condition, so an empty xw_lwdbxx
							// result skips the loop instead of indexing a missing row.
							for(int i=0;dtb1.Rows.Count >0 && i<DefenseGradeDropDown.Items.Count;i++)
							{
								if(DefenseGradeDropDown.Items[i].Value==ts.IsNull(dtb1.Rows[0]["dbcj"],"").ToString())
									DefenseGradeDropDown.Items[i].Selected= true;
							}
						
							for(int i=0;i<DegreeReasonDropDown.Items.Count;i++)
							{
								if(DegreeReasonDropDown.Items[i].Value==ts.IsNull(dtb.Rows[0]["xwsyyf"],"").ToString())
									DegreeReasonDropDown.Items[i].Selected= true;
							}
							for(int i=0;i<DegreeApprovalDropDown.Items.Count;i++)
							{
								if(DegreeApprovalDropDown.Items[i].Value==ts.IsNull(dtb.Rows[0]["xwsyyf1"],"").ToString())
									DegreeApprovalDropDown.Items[i].Selected= true;
							}
							txtcxrs.Text=ts.IsNull(dtb.Rows[0]["cxrs"],"").ToString();
							txttyrs.Text=ts.IsNull(dtb.Rows[0]["tyrs"],"").ToString();
							txtbtyrs.Text=ts.IsNull(dtb.Rows[0]["btyrs"],"").ToString();
							txtqqrs.Text=ts.IsNull(dtb.Rows[0]["qqrs"],"").ToString();
							txtsynd.Text=ts.IsNull(dtb.Rows[0]["synd"],"").ToString();
							for(int i=0;i<dropc.Items.Count;i++)
							{
								if(dropc.Items[i].Value==ts.IsNull(dtb.Rows[0]["pc"],"").ToString())
									dropc.Items[i].Selected= true;
							}
							RemarkBox.Text=ts.IsNull(dtb.Rows[0]["bz"],"").ToString(); 
							// Runs after the committee item is selected so the expected count
							// matches it. If no item matched, DropDownList falls back to its first
							// item and that committee's count is shown.
							lblydrs.Text=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select zrs from xk_xwh where xwhbh=@xwhbh",new SqlParameter[]{new SqlParameter("@xwhbh",DisciplineDropDown.SelectedValue)}),"").ToString();
					
						}
					}
					else  //添加
					{
                        // Builds the new record from the student table xj, the degree-type lookups
                        // through dm_xslb and dm_xwlx, the thesis table and the major view, plus
                        // the committee found through xw_fwh_tlmdscb.
                        string sql2 = "select a.xh,a.xm,xwlxm=(select xwlx from dm_xslb where xslbm=a.xslb),xwlx=(select xwlx from dm_xwlx where xwlxm=(select xwlx from dm_xslb where xslbm=a.xslb)),";
                        sql2 = sql2 + "d.zydm,d.zymc,a.dsbh,b.lwtm,xwh=(select xwhbh from xk_xwh where xwhbh=(select fwhbh from xw_fwh_tlmdscb where xh=@xh))";
						// The major is joined on the first character of xsfl followed by zydm,
						// matched against v_zy.id.
						sql2=sql2+" from xj a  left join xj_dblwxxb b on a.xh=b.xh left join v_zy d on left(a.xsfl,1)+a.zydm=d.id where a.xh=@xh"; 
						DataTable dtb2=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql2,XhParm(ts.IsNull(Request.QueryString["id"],"").ToString())).Tables[0];	
						for(int i=0;i<DisciplineDropDown.Items.Count;i++)
						{
							if(DisciplineDropDown.Items[i].Value==ts.IsNull(dtb2.Rows[0]["xwh"],"").ToString())
							{
								DisciplineDropDown.Items[i].Selected=true;
							}
						}

						// The year and batch are taken from xw_fwh_tlmdscb when the student has a
						// row there; otherwise those two fields stay blank.
						DataTable dtb3=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select nd,pc from xw_fwh_tlmdscb where xh=@xh",XhParm(ts.IsNull(Request.QueryString["id"],"").ToString())).Tables[0];
						if(dtb3.Rows.Count >0)
						{
							txtsynd.Text=ts.IsNull(dtb3.Rows[0]["nd"],"").ToString();
							for(int i=0;i<dropc.Items.Count;i++)
							{
								if(dropc.Items[i].Value==ts.IsNull(dtb3.Rows[0]["pc"],"").ToString())
									dropc.Items[i].Selected= true;
							}
						}
						StudentIdBox.Text=ts.IsNull(dtb2.Rows[0]["xh"],"").ToString();
						StudentNameBox.Text=ts.IsNull(dtb2.Rows[0]["xm"],"").ToString();
						ThesisTitleBox.Text=ts.IsNull(dtb2.Rows[0]["lwtm"],"").ToString();
						txtxwlxvalue.Text=ts.IsNull(dtb2.Rows[0]["xwlxm"],"").ToString();
						txtxwlxtext.Text=ts.IsNull(dtb2.Rows[0]["xwlx"],"").ToString();
						txtzyvalue.Text=ts.IsNull(dtb2.Rows[0]["zydm"],"").ToString();
						txtzytext.Text=ts.IsNull(dtb2.Rows[0]["zymc"],"").ToString();
						txtdsvalue.Text=ts.IsNull(dtb2.Rows[0]["dsbh"],"").ToString();
						// The supervisor name is looked up only when a supervisor number exists.
						if(txtdsvalue.Text.Trim()!="")
							txtdstext.Text=(string)SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select dsxm from xk_dsxx where dsbh=@dsbh",new SqlParameter[]{new SqlParameter("@dsbh",txtdsvalue.Text)});
						txtwjccqk.Text=(string)SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select case when count(*)>'0' then '有' when count(*)='0' then '无' end cfxx from xj_cfxx where xh=@xh",XhParm(ts.IsNull(Request.QueryString["id"],"").ToString()));
						txtsxwyytkcj.Text="0";
						// The credit total comes from py_pyfa_m, matched on the key
						// zydm+xsfl+nd+yxsh against the student's zydm+xsfl+nj+yxsh. ExecuteScalar
						// returns the first matching row's value.
						EffectiveCreditBox.Text=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select zxf from py_pyfa_m where zydm+xsfl+nd+yxsh in(select zydm+xsfl+nj+yxsh from xj where xh=@xh)",XhParm(ts.IsNull(Request.QueryString["id"],"").ToString())),"0").ToString();
						txtyxxf1.Text=GetXf(ts.IsNull(Request.QueryString["id"],"").ToString());							
						// Highest, lowest and average score use only py_cj rows with cjsx '0',
						// each rounded to a whole number, with isnull giving 0 when there are
						// none. For scores 78.4 and 91.6 this yields 92, 78 and 85.
						txtzgf.Text=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select isnull(convert(int,round(max(cj),0)),0)  kcxf from py_cj where xh=@xh and cjsx='0'",XhParm(ts.IsNull(Request.QueryString["id"],"").ToString())),"0").ToString();
						txtzdf.Text=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select isnull(convert(int,round(min(cj),0)),0) kcxf from py_cj where xh=@xh and cjsx='0'",XhParm(ts.IsNull(Request.QueryString["id"],"").ToString())),"0").ToString();
						txtpjf.Text=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select isnull(convert(int,round(avg(cj),0)),0) kcxf from py_cj where xh=@xh and cjsx='0'",XhParm(ts.IsNull(Request.QueryString["id"],"").ToString())),"0").ToString();
						// As in the edit branch, this must follow the committee selection above.
						lblydrs.Text=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select zrs from xk_xwh where xwhbh=@xwhbh",new SqlParameter[]{new SqlParameter("@xwhbh",DisciplineDropDown.SelectedValue)}),"").ToString();
						
						DataTable dtbls=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from xw_lwdbxx where xh=@xh",XhParm(ts.IsNull(Request.QueryString["id"],"").ToString())).Tables[0];
						// The defense figures, grade and recommendation are prefilled only when
						// the student has an xw_lwdbxx row.
						if(dtbls.Rows.Count >0)
						{
							txtjsrs.Text=ts.IsNull(dtbls.Rows[0]["dbjss"],"").ToString();
							txtbdrs.Text=ts.IsNull(dtbls.Rows[0]["dbbds"],"").ToString();
							txtfjsrs.Text=ts.IsNull(dtbls.Rows[0]["dbfjss"],"").ToString();
							txtyjyrs.Text=ts.IsNull(dtbls.Rows[0]["dbggs"],"").ToString();
							txtcjtprs.Text=ts.IsNull(dtbls.Rows[0]["cjbjs"],"").ToString();
							txtfds.Text = ts.IsNull(dtbls.Rows[0]["fds"],"").ToString();
							txtqqs.Text = ts.IsNull(dtbls.Rows[0]["qqs"],"").ToString();
							txtqt.Text = ts.IsNull(dtbls.Rows[0]["dbqts"],"").ToString();
							for(int i=0;i<DefenseGradeDropDown.Items.Count;i++)
							{
								if(DefenseGradeDropDown.Items[i].Value==ts.IsNull(dtbls.Rows[0]["dbcj"],"").ToString())
									DefenseGradeDropDown.Items[i].Selected= true;
							}
							txttyrs1.Text = ts.IsNull(dtbls.Rows[0]["tys"],"").ToString();											
							for(int i=0;i<DegreeReasonDropDown.Items.Count;i++)
							{
								if(DegreeReasonDropDown.Items[i].Value==ts.IsNull(dtbls.Rows[0]["dbjl"],"").ToString())
									DegreeReasonDropDown.Items[i].Selected= true;
							}							
							// The attendee and approval counts can be carried over in session
							// values set elsewhere; an empty session value leaves the box as it
							// is.
							if(ts.IsNull(this.Session["fwhcxrs"],"").ToString()!="")
							{
								txtcxrs.Text=this.Session["fwhcxrs"].ToString();
							}
							if(ts.IsNull(this.Session["fwhtyrs"],"").ToString()!="")
							{
								txttyrs.Text=this.Session["fwhtyrs"].ToString();
							}
							// A new record starts with zero for these two counts, so the count
							// checks in cmdAdd_Click can parse them.
							txtbtyrs.Text="0";
							txtqqrs.Text="0";
						}
					}
				}
			}
		
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Handlers are wired before base.OnInit so that Page_Load is attached before the Load
		/// event is raised.
		/// </summary>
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
			this.search.Click += new System.EventHandler(this.search_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Builds a new array on every call, because ADO.NET does not let one SqlParameter belong
		/// to two commands' parameter collections at the same time.
		/// </summary>
		private static SqlParameter[] XhParm(string xh)
		{
			return new SqlParameter[]{new SqlParameter("@xh",xh)};
		}

		/// <summary>
		/// Binds every committee in xk_xwh, with the number as the value and the name as the text.
		/// </summary>
		private void BindDrop()
		{
			//委员会编号
			DisciplineDropDown.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from xk_xwh ");
			DisciplineDropDown.DataValueField="xwhbh";
			DisciplineDropDown.DataTextField="xwhmc";
			DisciplineDropDown.DataBind();
		}

		/// <summary>
		/// Validates the counts, applies the two-thirds rule, saves the record and then updates or
		/// moves rows depending on the approval option.
		/// </summary>
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			// The blank checks come first so that an empty box gets its own message instead of the
			// generic parse error.
			if(txttyrs.Text.Trim()=="")
			{
				Response.Write("<script>alert('同意人数不能为空!');</script>");
				return;
			}
			if(txtbtyrs.Text.Trim()=="")
			{
				Response.Write("<script>alert('不同意人数不能为空!');</script>");
				return;
			}
			int count1,count2,count3,count4,count5;
			try
			{
				// count1 is the expected count shown in lblydrs. Any value that is not an integer,
				// including a blank label or blank attendee box, goes to the catch below.
				count1=int.Parse(this.lblydrs.Text);
				count2=int.Parse(this.txtcxrs.Text);
				count3=int.Parse(this.txttyrs.Text);
				count4=int.Parse(this.txtbtyrs.Text);
				count5=int.Parse(this.txtqqrs.Text);

				if(count2>count1)
				{
					Response.Write("<script>alert('出席人数不能大于应到人数!');</script>");
					return;
				}
				// The three counts together may not exceed the attendees. With 8 attendees, 6, 1
				// and 1 pass, but 6, 1 and 2 make 9 and are rejected.
				if(count2<(count3+count4+count5))
				{
					Response.Write("<script>alert('总人数不能大于出席人数');</script>");
					return;
				}
			}
			catch
			{
				Response.Write("<script languate=javascript>alert('请输入正确数值！');</script>");
				return;
			}
			decimal a=decimal.Parse(txttyrs.Text.Trim());
			decimal b=decimal.Parse(txtcxrs.Text.Trim());
			// c stays 0 when there are no attendees, so option "1" is then always refused.
			decimal c=0;
			if(b>0)
			c=a/b;
			// The approval option "1" is accepted only when approvals divided by attendees reach
			// two thirds. For example, 6 of 9 gives 0.6667, which passes, while 5 of 8 gives
			// 0.625, which is rejected. The threshold is 2/3 computed as a decimal, the same
			// precision as the quotient.
			if(c<2m/3m && DegreeApprovalDropDown.SelectedValue=="1")
			{
				Response.Write("<script language=javascript>alert('只有当同意人数占出席人数三分之二以上时,您才能选择建议授予学位!');</script>");
			}
			else
			{
				//属性赋值
			xw_fwhxxDetails xw_fwh=new xw_fwhxxDetails();
			xw_fwh.xh =StudentIdBox.Text;
			xw_fwh.xm =StudentNameBox.Text;
			xw_fwh.xwhdm=DisciplineDropDown.SelectedValue;
			xw_fwh.xwlxm =txtxwlxvalue.Text;
			xw_fwh.xwlx =txtxwlxtext.Text;
			xw_fwh.dsbh =txtdsvalue.Text;
			xw_fwh.dsxm =txtdstext.Text ;
			xw_fwh.zydm =txtzyvalue.Text;
			xw_fwh.zymc =txtzytext.Text;
			xw_fwh.lwtm =ThesisTitleBox.Text;
			xw_fwh.wjccqk =txtwjccqk.Text;
			xw_fwh.sxwyytkcj =txtsxwyytkcj.Text.Trim();
			xw_fwh.wkjsjdjzs =txtwkjsjdjzs.Text;
			xw_fwh.yxxf =EffectiveCreditBox.Text;
			xw_fwh.yxxf1 =txtyxxf1.Text;
			xw_fwh.zgf =txtzgf.Text.Trim();
			xw_fwh.zdf =txtzdf.Text.Trim();
			xw_fwh.pjf =txtpjf.Text.Trim();
			xw_fwh.jsrs =txtjsrs.Text;
			xw_fwh.bdrs =txtbdrs.Text;
			xw_fwh.fjsrs =txtfjsrs.Text;
			xw_fwh.yjyrs =txtyjyrs.Text;
			xw_fwh.cjtprs =txtcjtprs.Text;
			xw_fwh.xwsyyf =DegreeReasonDropDown.SelectedValue;
			xw_fwh.xwsyyf1=DegreeApprovalDropDown.SelectedValue; 
			xw_fwh.cxrs =txtcxrs.Text;
			xw_fwh.tyrs =txttyrs.Text;
			xw_fwh.btyrs =txtbtyrs.Text;
			xw_fwh.qqrs =txtqqrs.Text;
			
			xw_fwh.synd =txtsynd.Text;
			xw_fwh.pc =dropc.SelectedValue;

			xw_fwh.qtrs =txtqt.Text;
			xw_fwh.lwdbcj =DefenseGradeDropDown.SelectedValue;
			// Every save sets shjg to "1", whatever the form shows.
			xw_fwh.shjg ="1";
			xw_fwh.bz =RemarkBox.Text;
			try
			{
				if(ts.IsNull(Request.QueryString["status"],"").ToString()=="1") //修改
				{
					new DegreeAwardManager().Update(xw_fwh);
				}
				else //添加
					new DegreeAwardManager().Add(xw_fwh);
				// Option "1" marks the thesis row in xj_dblwxxb with xwtltg '1' and status '4'.
				// Any option other than "0" or "1" leaves xj_dblwxxb untouched.
				if(DegreeApprovalDropDown.SelectedValue=="1")
					SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"update xj_dblwxxb set xwtltg='1',status='4' where xh=@xh",XhParm(this.StudentIdBox.Text));
				if(DegreeApprovalDropDown.SelectedValue=="0")
				{
					SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"update xj_dblwxxb set xwtltg='0',status='3' where xh=@xh",XhParm(this.StudentIdBox.Text));
					// The batch first removes any earlier copy for this committee, year, batch and
					// student from xw_fwhxx_wtg, then copies the student's xw_fwhxx rows into it.
					// Only after that does it delete the student from xw_fwhxx and xw_fwh_tlmdscb.
					// The copy has to run before the delete, or nothing would be left to copy.
					string s=" delete from xw_fwhxx_wtg where xwhdm=@xwhdm and synd=@synd and pc=@pc"+
						" and xh=@xh  "+
						"  insert into xw_fwhxx_wtg select * from xw_fwhxx where xh=@xh";
					s=s+"  delete from xw_fwhxx where xh=@xh delete from xw_fwh_tlmdscb where xh=@xh";
					SqlParameter[] parms=new SqlParameter[4];
					parms[0]=new SqlParameter("@xwhdm",this.DisciplineDropDown.SelectedValue);
					parms[1]=new SqlParameter("@synd",this.txtsynd.Text);
					parms[2]=new SqlParameter("@pc",this.dropc.SelectedValue);
					parms[3]=new SqlParameter("@xh",this.StudentIdBox.Text);
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,s,parms);
				}

				// The redirect is reached only when the save and any follow-up statements succeed;
				// an exception shows its message in an alert instead.
				Response.Redirect("fwhlrxx.aspx");
			}
			catch(Exception ex)
			{
				Response.Write("<script language=javascript>alert('保存出错!"+ts.StringToAlert(ex.Message)+"');</script>");
			}
			}
		}

		/// <summary>
		/// Runs p_xscjcx_proc for the student and reads yxzxf from the first row of its third
		/// result set, so it depends on the procedure returning at least three result sets.
		/// </summary>
		private string GetXf(string xh)
		{
			SqlParameter[] parm=new SqlParameter[1];
			parm[0]=new SqlParameter("@xh",SqlDbType.VarChar);
			parm[0].Value=xh;
			DataSet ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_xscjcx_proc",parm);

			return ds.Tables[2].Rows[0]["yxzxf"].ToString();
		}

		private void search_Click(object sender, System.EventArgs e)
		{
			// The student number is URL-encoded for the query string and then escaped for the
			// single-quoted JavaScript literal. The three window.open arguments are the URL, an
			// empty window name and the window features.
			string script ="'"+PageBase.UrlBase+"/Degree/fwhcltj_xslwcgSearch.aspx?studentid="+HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(this.StudentIdBox.Text))+"&Action=view',"+
				"'','toolbar=yes,scrollbar=yes;status=yes,resizable=yes,width=1000,height=500'";
			Response.Write("<script>window.open("+script+");</script>");
		}
	}
}
