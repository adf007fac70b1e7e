/*
 * Shows one student's degree-committee review record, chosen by the "id" query string, in an
 * ASP.NET Web Forms page. On first load it binds the committee list and then fills the form from
 * one of two sources. When "fwhlrxxstatus" is 1, it reads a saved row from xw_fwhxx and redirects
 * to fwhlrxx.aspx if there is none. Otherwise it builds the values from student-status, grade and
 * defense tables plus aggregate queries. Both paths read the defense row in xw_lwdbxx and the
 * stored-procedure credit total from GetXf. Postbacks skip all loading, and the two link buttons
 * open a search popup or leave.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data .SqlClient ;
using Gmis;
using Belbedor.Common; 

namespace Gmis.Degree{
	/// <summary>
	/// Read-only detail form; nothing here writes data back, and the only server events handled are
	/// Load, the search link and the exit link.
	/// </summary>
	public class ThesisDetailPage : Belbedor.Common.PageBase
	{
		/// <summary>
		/// Controls are matched by ID to the page markup; only search and lnkExit get handlers in
		/// InitializeComponent, so every other control is filled only by Page_Load.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox PublishUnit;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator4;
		protected System.Web.UI.WebControls.TextBox Attachment;
		protected System.Web.UI.WebControls.HyperLink AttachmentLink;
		protected System.Web.UI.WebControls.TextBox PublishDate;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
		protected System.Web.UI.WebControls.TextBox StudentId;
		protected System.Web.UI.WebControls.TextBox StudentName;
		protected System.Web.UI.WebControls.TextBox JudgeCount;
		protected System.Web.UI.WebControls.TextBox DefenseCount;
		protected System.Web.UI.WebControls.TextBox FjCount;
		protected System.Web.UI.WebControls.TextBox ExpertCount;
		protected System.Web.UI.WebControls.TextBox ThesisTitle;
		protected System.Web.UI.WebControls.TextBox CjtpCount;
		protected System.Web.UI.WebControls.TextBox DisciplineStatus;
		protected System.Web.UI.WebControls.TextBox EnglishExamScore;
		protected System.Web.UI.WebControls.DropDownList DropUsageFee;
		protected System.Web.UI.WebControls.TextBox CreditsPending;
		protected System.Web.UI.WebControls.TextBox RetakeCount;
		protected System.Web.UI.WebControls.TextBox CreditsEarned;
		protected System.Web.UI.WebControls.TextBox txttyrs;
		protected System.Web.UI.WebControls.TextBox CreditsEarnedAlt;
		protected System.Web.UI.WebControls.TextBox MakeupExamCount;
		protected System.Web.UI.WebControls.TextBox MaxScore;
		protected System.Web.UI.WebControls.TextBox QqCount;
		protected System.Web.UI.WebControls.TextBox MinScore;
		protected System.Web.UI.WebControls.TextBox txtsynd;
		protected System.Web.UI.WebControls.TextBox AverageScore;
		protected System.Web.UI.WebControls.TextBox Remarks;
		protected System.Web.UI.WebControls.DropDownList DropDegreeCommittee;
		protected System.Web.UI.WebControls.DropDownList DropUsageFee2;
		protected System.Web.UI.WebControls.DropDownList dropc;
		protected System.Web.UI.WebControls.TextBox DegreeTypeText;
		protected System.Web.UI.WebControls.TextBox DegreeTypeValue;
		protected System.Web.UI.WebControls.TextBox MajorText;
		protected System.Web.UI.WebControls.TextBox MajorValue;
		protected System.Web.UI.WebControls.TextBox txtdstext;
		protected System.Web.UI.WebControls.TextBox TutorValue;
		protected System.Web.UI.WebControls.Label lblydrs;
		protected System.Web.UI.WebControls.TextBox FdsCount;
		protected System.Web.UI.WebControls.TextBox QqsCount;
		protected System.Web.UI.WebControls.TextBox txttyrs1;
		protected System.Web.UI.WebControls.LinkButton search;
		protected System.Web.UI.WebControls.TextBox OtherCount;
		protected System.Web.UI.WebControls.DropDownList DropDefenseGrade;
		protected System.Web.UI.WebControls.LinkButton lnkExit;
		protected System.Web.UI.HtmlControls.HtmlInputFile filefj;
	
		/// <summary>
		/// Runs its loading only on the first request; with an empty "id" it stops after BindDrop,
		/// leaving every field blank.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
 
			if (!Page.IsPostBack )
			{
				// Must run before the selection loops below, which look for matching values among
				// the bound committee items.
				BindDrop();
				if(ts.IsNull(Request.QueryString["id"],"").ToString()!="")
				{
			 
					if(ts.IsNull(Request.QueryString["fwhlrxxstatus"],"").ToString()=="1")
					{
										// Reads the saved review row, with the committee name
										// joined in from xk_xwh by committee code.
										string strsql_xw="select a.xh,a.xm,a.xwhdm,b.xwhmc,a.xwlxm,a.xwlx,a.dsbh,a.dsxm,a.zydm,a.zymc,a.lwtm,a.wjccqk,a.sxwyytkcj,a.wkjsjdjzs,";
										strsql_xw=strsql_xw+"a.yxxf,a.yxxf1,a.zgf,a.zdf,a.pjf,a.jsrs,a.bdrs,a.fjsrs,a.yjyrs,a.qtrs,a.cjtprs,a.lwdbcj,a.xwsyyf,a.xwsyyf1,";
										strsql_xw=strsql_xw+"a.cxrs,a.tyrs,a.btyrs,a.qqrs,a.synd,a.pc,a.bz from";
										strsql_xw=strsql_xw+" xw_fwhxx a left join xk_xwh b on a.xwhdm=b.xwhbh where a.xh=@xh";
										DataTable dt=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,strsql_xw,Parms("@xh",ts.IsNull(Request.QueryString["id"],"").ToString())).Tables[0];
						
										// With no saved row the user is sent back to the entry
										// list, which ends this request.
										if(dt.Rows.Count==0)
											Response.Redirect("fwhlrxx.aspx?status=0");	
										else
										{
											// Marks the item whose value equals the stored
											// committee code; if none matches, the list keeps its
											// default first item.
											for(int i=0;i<DropDegreeCommittee.Items.Count ;i++)
												if(DropDegreeCommittee.Items[i].Value==ts.IsNull(dt.Rows[0]["xwhdm"],"").ToString())
													DropDegreeCommittee.Items[i].Selected=true;
			
											StudentId.Text=ts.IsNull(dt.Rows[0]["xh"],"").ToString();
											StudentName.Text=ts.IsNull(dt.Rows[0]["xm"],"").ToString();
											DegreeTypeText.Text=ts.IsNull(dt.Rows[0]["xwlx"],"").ToString();
											DegreeTypeValue.Text=ts.IsNull(dt.Rows[0]["xwlxm"],"").ToString();
											MajorText.Text=ts.IsNull(dt.Rows[0]["zymc"],"").ToString();
											MajorValue.Text=ts.IsNull(dt.Rows[0]["zydm"],"").ToString();
											txtdstext.Text=ts.IsNull(dt.Rows[0]["dsxm"],"").ToString();
											TutorValue.Text=ts.IsNull(dt.Rows[0]["dsbh"],"").ToString();
											ThesisTitle.Text=ts.IsNull(dt.Rows[0]["lwtm"],"").ToString();
											DisciplineStatus.Text=ts.IsNull(dt.Rows[0]["wjccqk"],"").ToString();
									    // The score is rounded to a whole number with
									    // decimal.Round, which rounds halves to even: 72.5 shows
									    // as 72 and 73.5 as 74; a null or empty score leaves the
									    // box blank.
									    if(ts.IsNull(dt.Rows[0]["sxwyytkcj"],"").ToString()!="")
									    { 
									      decimal s=decimal.Parse(dt.Rows[0]["sxwyytkcj"].ToString());
										    EnglishExamScore.Text=decimal.Round(s,0).ToString();
        				    }
											 CreditsPending.Text=ts.IsNull(dt.Rows[0]["wkjsjdjzs"],"").ToString();
											 CreditsEarned.Text=ts.IsNull(dt.Rows[0]["yxxf"],"").ToString();
											 // Unlike the other fields here, this credit figure is
											 // not read from the saved row; it is always
											 // recomputed through the stored procedure.
											 CreditsEarnedAlt.Text =GetXf(ts.IsNull(Request.QueryString["id"],"").ToString());
											 MaxScore.Text=ts.IsNull(dt.Rows[0]["zgf"],"").ToString();
											 MinScore.Text=ts.IsNull(dt.Rows[0]["zdf"],"").ToString();
											 AverageScore.Text=ts.IsNull(dt.Rows[0]["pjf"],"").ToString();
											 JudgeCount.Text=ts.IsNull(dt.Rows[0]["jsrs"],"").ToString();
											 DefenseCount.Text=ts.IsNull(dt.Rows[0]["bdrs"],"").ToString();
											 FjCount.Text=ts.IsNull(dt.Rows[0]["fjsrs"],"").ToString();
											 ExpertCount.Text=ts.IsNull(dt.Rows[0]["yjyrs"],"").ToString();
											 CjtpCount.Text=ts.IsNull(dt.Rows[0]["cjtprs"],"").ToString();
											 OtherCount.Text=ts.IsNull(dt.Rows[0]["qtrs"],"").ToString();

											// The defense record supplies the tys, fds and qqs
											// counts; when no defense row exists those boxes stay
											// empty.
											DataTable dt1=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from xw_lwdbxx where xh=@xh",Parms("@xh",ts.IsNull(Request.QueryString["id"],"").ToString())).Tables[0];
											if(dt1.Rows.Count>0)
											{
												txttyrs1.Text=ts.IsNull(dt1.Rows[0]["tys"],"").ToString();  
												FdsCount.Text=ts.IsNull(dt1.Rows[0]["fds"],"").ToString();  
												QqsCount.Text=ts.IsNull(dt1.Rows[0]["qqs"],"").ToString();  
											}

											// The defense grade can only be preselected when a
											// defense row was found.
											if(dt1.Rows.Count>0)
											for(int i=0;i<DropDefenseGrade.Items.Count ;i++)
												if(DropDefenseGrade.Items[i].Value==ts.IsNull(dt1.Rows[0]["dbcj"],"").ToString())
													DropDefenseGrade.Items[i].Selected=true;

											// In this saved-record branch both usage dropdowns
											// come from the review row (xwsyyf and xwsyyf1); the
											// other branch takes DropUsageFee from the defense row
											// instead.
											for(int i=0;i<DropUsageFee.Items.Count ;i++)
												if(DropUsageFee.Items[i].Value==ts.IsNull(dt.Rows[0]["xwsyyf"],"").ToString())
													DropUsageFee.Items[i].Selected=true;

											for(int i=0;i<DropUsageFee2.Items.Count ;i++)
												if(DropUsageFee2.Items[i].Value==ts.IsNull(dt.Rows[0]["xwsyyf1"],"").ToString()) 
							                       DropUsageFee2.Items[i].Selected=true;

											 RetakeCount.Text=ts.IsNull(dt.Rows[0]["cxrs"],"").ToString();
											 txttyrs.Text=ts.IsNull(dt.Rows[0]["tyrs"],"").ToString();
											 MakeupExamCount.Text=ts.IsNull(dt.Rows[0]["btyrs"],"").ToString();
											 QqCount.Text=ts.IsNull(dt.Rows[0]["qqrs"],"").ToString();
											 txtsynd.Text=ts.IsNull(dt.Rows[0]["synd"],"").ToString();

									                      // Preselects the batch stored in pc.
									                      for(int i=0;i<dropc.Items.Count ;i++)
												if(dropc.Items[i].Value==ts.IsNull(dt.Rows[0]["pc"],"").ToString())
													dropc.Items[i].Selected=true;

											 Remarks.Text=ts.IsNull(dt.Rows[0]["bz"],"").ToString();

											
											 // Reads the committee's zrs for whatever committee is
											 // selected after the loop above; if no item matched,
											 // that is the first committee in the list.
											 lblydrs.Text=ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select zrs from xk_xwh where xwhbh=@xwhbh",Parms("@xwhbh",DropDegreeCommittee.SelectedValue)),"").ToString();

	
										}
									}
										
									else
									{
										// Builds a fresh view from student status: the degree type
										// code comes through dm_xslb by student category, its name
										// through dm_xwlx, and the committee from xw_fwh_tlmdscb.
										// The major is joined from v_zy on the first character of
										// xsfl followed by zydm.
										string strsql_xj="select a.xh,a.xm,xwlxm=(select xwlx from dm_xslb where xslbm=a.xslb),xwlx=(select xwlx from dm_xwlx where xwlxm=(select xwlx from dm_xslb where xslbm=a.xslb)),";
										strsql_xj=strsql_xj+"d.zydm,d.zymc,a.dsbh,b.lwtm,xwh=(select xwhbh from xk_xwh where xwhbh=(select fwhbh from xw_fwh_tlmdscb where xh=@xh))";
										strsql_xj=strsql_xj+" from xj a  left join xj_dblwxxb b on a.xh=b.xh left join v_zy d on left(a.xsfl,1)+a.zydm=d.id where a.xh=@xh";
										
										// Every field below is read from the first row of this
										// result.
										DataTable dt=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,strsql_xj,Parms("@xh",ts.IsNull(Request.QueryString["id"],"").ToString())).Tables[0];
									for(int i=0;i<DropDegreeCommittee.Items.Count ;i++)
										if(DropDegreeCommittee.Items[i].Value==ts.IsNull(dt.Rows[0]["xwh"],"").ToString())
											DropDegreeCommittee.Items[i].Selected=true;
										
										// Year and batch come from the committee discussion list;
										// with no row, txtsynd stays blank and dropc keeps its
										// default item.
										DataTable dt2=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select nd,pc from xw_fwh_tlmdscb where xh=@xh",Parms("@xh",ts.IsNull(Request.QueryString["id"],"").ToString())).Tables[0];
										if(dt2.Rows.Count>0)
										{
											txtsynd.Text=ts.IsNull(dt2.Rows[0]["nd"],"").ToString();

											for(int i=0;i<dropc.Items.Count ;i++)
												if(dropc.Items[i].Value==ts.IsNull(dt2.Rows[0]["pc"],"").ToString())
													dropc.Items[i].Selected=true;
										}

										

									    StudentId.Text=ts.IsNull(dt.Rows[0]["xh"],"").ToString();
		           						StudentName.Text=ts.IsNull(dt.Rows[0]["xm"],"").ToString();
										ThesisTitle.Text=ts.IsNull(dt.Rows[0]["lwtm"],"").ToString();
										DegreeTypeValue.Text=ts.IsNull(dt.Rows[0]["xwlxm"],"").ToString();
										DegreeTypeText.Text=ts.IsNull(dt.Rows[0]["xwlx"],"").ToString();
								
										MajorValue.Text=ts.IsNull(dt.Rows[0]["zydm"],"").ToString();
										// The major name is looked up separately by code, and only
										// when a code is present.
										if(MajorValue.Text.Trim()!="")
											MajorText.Text=(string)GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select zymc from v_zy where zydm=@zydm",Parms("@zydm",MajorValue.Text));
										TutorValue.Text=ts.IsNull(dt.Rows[0]["dsbh"],"").ToString();
										// The tutor name is looked up from xk_dsxx by tutor
										// number, and only when that number is not blank.
										if(TutorValue.Text.Trim()!="")
											txtdstext.Text=(string)GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select dsxm from xk_dsxx where dsbh=@dsbh",Parms("@dsbh",TutorValue.Text));

										// Counts disciplinary records and returns '有' when there
										// is at least one, '无' when there are none.
										DisciplineStatus.Text=(string)GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select case when count(*)>'0' then '有' when count(*)='0' then '无' end cfxx from xj_cfxx where xh=@xh",Parms("@xh",ts.IsNull(Request.QueryString["id"],"").ToString()));
										// Takes the student's highest cxcj; isnull makes it 0 when
										// there are no rows, so this box shows 0 rather than
										// blank.
										EnglishExamScore.Text=ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select isnull(max(cxcj),0) cxcj from yytk_bxcj where xh=@xh",Parms("@xh",ts.IsNull(Request.QueryString["id"],"").ToString())),"0").ToString();
										// Matches the training plan by comparing the concatenated
										// key zydm+xsfl+nd+yxsh with the student's
										// zydm+xsfl+nj+yxsh, so the plan year nd lines up with the
										// student's nj.
										CreditsEarned.Text=ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select zxf from py_pyfa_m where zydm+xsfl+nd+yxsh in(select zydm+xsfl+nj+yxsh from xj where xh=@xh)",Parms("@xh",ts.IsNull(Request.QueryString["id"],"").ToString())),"").ToString();
										CreditsEarnedAlt.Text =GetXf(ts.IsNull(Request.QueryString["id"],"").ToString());
										// Max, min and average use only grades with cjsx='0',
										// rounded to an integer in SQL; a top grade of 89.5 shows
										// as 90, and no matching grades yields NULL, shown as
										// blank.
										MaxScore.Text=ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select convert(int,round(max(cj),0))  kcxf from py_cj where xh=@xh and cjsx='0'",Parms("@xh",ts.IsNull(Request.QueryString["id"],"").ToString())),"").ToString();
										MinScore.Text=ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select convert(int,round(min(cj),0)) kcxf from py_cj where xh=@xh and cjsx='0'",Parms("@xh",ts.IsNull(Request.QueryString["id"],"").ToString())),"").ToString();
										AverageScore.Text=ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select convert(int,round(avg(cj),0)) kcxf from py_cj where xh=@xh and cjsx='0'",Parms("@xh",ts.IsNull(Request.QueryString["id"],"").ToString())),"").ToString();

										// Has to come after the committee selection above, because
										// it reads DropDegreeCommittee.SelectedValue.
										lblydrs.Text=ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select zrs from xk_xwh where xwhbh=@xwhbh",Parms("@xwhbh",DropDegreeCommittee.SelectedValue)),"").ToString();
										
								  		// In this branch the judge, defense, expert, vote and
								  		// other counts come from the defense table's db* columns
								  		// rather than from a saved review row.
								  		DataTable dt1=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from xw_lwdbxx where xh=@xh",Parms("@xh",ts.IsNull(Request.QueryString["id"],"").ToString())).Tables[0];
									if(dt1.Rows.Count>0)
									{
										JudgeCount.Text=ts.IsNull(dt1.Rows[0]["dbjss"],"").ToString();
										DefenseCount.Text=ts.IsNull(dt1.Rows[0]["dbbds"],"").ToString();
										FjCount.Text=ts.IsNull(dt1.Rows[0]["dbfjss"],"").ToString();
										ExpertCount.Text=ts.IsNull(dt1.Rows[0]["dbggs"],"").ToString();
										CjtpCount.Text=ts.IsNull(dt1.Rows[0]["cjbjs"],"").ToString();
										FdsCount.Text=ts.IsNull(dt1.Rows[0]["fds"],"").ToString();  
										QqsCount.Text=ts.IsNull(dt1.Rows[0]["qqs"],"").ToString();  
										OtherCount.Text=ts.IsNull(dt1.Rows[0]["dbqts"],"").ToString();  
										for(int i=0;i<DropDefenseGrade.Items.Count ;i++)
											if(DropDefenseGrade.Items[i].Value==ts.IsNull(dt1.Rows[0]["dbcj"],"").ToString())
												DropDefenseGrade.Items[i].Selected=true;
										txttyrs1.Text=ts.IsNull(dt1.Rows[0]["tys"],"").ToString();  

										// Here the usage dropdown is preselected from the defense
										// conclusion dbjl.
										for(int i=0;i<DropUsageFee.Items.Count ;i++)
											if(DropUsageFee.Items[i].Value==ts.IsNull(dt1.Rows[0]["dbjl"],"").ToString())
												DropUsageFee.Items[i].Selected=true;
									}
									}
				}
			}		
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so the Load and click handlers are attached
		/// before those events fire.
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
			this.lnkExit.Click += new System.EventHandler(this.lnkExit_Click);
			this.search.Click += new System.EventHandler(this.search_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
 
		/// <summary>
		/// Fills the committee list from every xk_xwh row, with xwhbh as the value and xwhmc as the
		/// shown text; it is called only on the first load.
		/// </summary>
		private void BindDrop()
		{
			//绑定学位授予单位下拉列表
			DropDegreeCommittee.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select * from xk_xwh ");
			DropDegreeCommittee . DataValueField ="xwhbh";  
			DropDegreeCommittee .DataTextField ="xwhmc";  
	 		DropDegreeCommittee .DataBind();  
		}

		/// <summary>
		/// Opens the student's achievement search in a 1000×500 popup. The student number is
		/// URL-encoded and then JavaScript-string-encoded, because it sits inside a quoted script
		/// argument.
		/// </summary>
		private void search_Click(object sender, System.EventArgs e)
		{
			string  pagepath="'"+UrlBase+"/Degree/fwhcltj_xslwcgSearch.aspx?studentid="+HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(StudentId.Text))+"&Action=view"+"','','toolbar=yes,scrollbar=yes;status=yes,resizable=yes,width=1000,height=500'";
			// Response.Write puts the script ahead of the page markup, so the popup opens when the
			// postback response loads.
			Response.Write("<script>window.open("+pagepath+");</script>");

		}
		/// <summary>
		/// Returns the yxzxf value from the first row of the third result set of p_xscjcx_proc for
		/// the given student number.
		/// </summary>
		private string GetXf(string xh)
		{
			string xf;
			SqlParameter [] parms ={new SqlParameter("@xh",SqlDbType.VarChar)};
			parms [0].Value =xh;

			DataSet ds=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.StoredProcedure, "p_xscjcx_proc", parms);

			// Relies on the procedure returning at least three tables, with one or more rows in
			// the third.
			xf=ds.Tables[2].Rows[0]["yxzxf"].ToString();
			return xf;

		}
		/// <summary>
		/// Wraps one name and value as a single VarChar parameter, which every ad-hoc query in this
		/// page uses.
		/// </summary>
		private SqlParameter[] Parms(string name,string value)
		{
			SqlParameter [] parms ={new SqlParameter(name,SqlDbType.VarChar)};
			parms [0].Value =value;
			return parms;
		}
		/// <summary>
		/// Chooses the return page from the "status" query string, compared case-sensitively:
		/// "dyxwsb" goes to the declaration page and "tljkb" to fwhtlxwjkhzb.aspx. Any other value,
		/// or none, returns to fwhcltj.aspx.
		/// </summary>
		private void lnkExit_Click(object sender, System.EventArgs e)
		{
			if (Request.QueryString["status"] == "dyxwsb")
				Response.Redirect("DegreeDeclarationPage.aspx");
			else if (Request.QueryString["status"] == "tljkb")
				Response.Redirect("fwhtlxwjkhzb.aspx");
			else 
				Response.Redirect("fwhcltj.aspx");
            
		}
		

	}
}
