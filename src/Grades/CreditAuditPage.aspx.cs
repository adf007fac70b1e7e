/*
 * Shows one student's credit and assessment record and saves an assessment grade with two opinion
 * texts. The student is chosen by the xh query-string value. On the first request, Page_Load joins
 * xj with zqsxdjb and fills labels and text boxes. It then reads three scores from py_sjhjxshdxf,
 * calls p_xscjcx_proc for earned credits, and subtracts those from the py_pyfa_m plan to get
 * missing credits. cmdAdd_Click writes back only the grade and the two opinions, and both buttons
 * go to zqsxsh_yjsy.aspx.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;
using LogicLayer;
using NsoftReport;

namespace Gmis.Grades
{
	/// <summary>
	/// Page code-behind whose controls are bound to the page markup by field name.
	/// </summary>
	public class CreditAuditPage : PageBase
	{
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TxtElectiveCredit;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.Label Label12;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.TextBox TextBox4;
		protected System.Web.UI.WebControls.TextBox TextBox5;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.TextBox TextBox6;
		protected System.Web.UI.WebControls.TextBox TextBox7;
		protected System.Web.UI.WebControls.TextBox TextBox8;
		protected System.Web.UI.WebControls.Label StudentIdLabel;
		protected System.Web.UI.WebControls.Label StudentNameLabel;
		protected System.Web.UI.WebControls.Label TutorLabel;
		protected System.Web.UI.WebControls.Label MajorLabel;
		protected System.Web.UI.WebControls.Label ResearchDirectionLabel;
		protected System.Web.UI.WebControls.TextBox TxtRewardPenalty;
		protected System.Web.UI.WebControls.Label RequiredDegreeCreditsLabel;
		protected System.Web.UI.WebControls.Label ElectiveCreditsLabel;
		protected System.Web.UI.WebControls.Label MissingDegreeCreditsLabel;
		protected System.Web.UI.WebControls.Label MissingTotalCreditsLabel;
		protected System.Web.UI.WebControls.TextBox TxtTeachingScore;
		protected System.Web.UI.WebControls.TextBox TxtReviewScore;
		protected System.Web.UI.WebControls.TextBox TxtActivityScore;
		protected System.Web.UI.WebControls.TextBox TxtRequiredCourseScore;
		protected System.Web.UI.WebControls.TextBox TxtResearchAchievement;
		protected System.Web.UI.WebControls.TextBox TxtTutorOpinion;
		protected System.Web.UI.WebControls.TextBox TxtSupervisorOpinion;
		protected System.Web.UI.WebControls.TextBox TxtThesisScore;
		protected System.Web.UI.WebControls.LinkButton LinkExit;
		protected System.Web.UI.WebControls.TextBox TxtRemark;
		protected System.Web.UI.WebControls.DropDownList AssessmentGradeDropDown;

		/// <summary>
		/// Runs only on the first request, so text that the user edits survives postbacks and is
		/// not reloaded over the top of their input.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				string xh=ts.IsNull(Request.QueryString["xh"],"").ToString();
				string sql="select xj.xh,xj.xm,dsxm=(select dsxm from xk_dsxx where dsbh=xj.dsbh),"+
                    "zy=(select zymc from v_zy where id=left(xj.xsfl,1)+xj.zydm),xj.yjfx,zqsxdjb.jlcf,"+
                    "zqsxdjb.zzsxbx,zqsxdjb.jxsj,zqsxdjb.shsj,zqsxdjb.xshd,zqsxdjb.bxkccj,zqsxdjb.dsyj,zqsxdjb.ywkhzp,zqsxdjb.khdj,zqsxdjb.bz,zqsxdjb.lwjkyxx,zqsxdjb.xwlwktcj";
				// The T-SQL `*=` operator is an old-style left outer join, so a student with no
				// zqsxdjb row still returns one row. In that case every zqsxdjb column is DBNull,
				// and each such text box is set to an empty string.
				sql=sql+" from xj,zqsxdjb where xj.xh*=zqsxdjb.xh and xj.xh=@xh";
				DataTable dtbl=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql,new SqlParameter[]{new SqlParameter("@xh",xh)}).Tables[0];
				// isnull gives each null score column the same placeholder text that the else
				// branch uses when no row exists. Either way, all three boxes always show
				// something.
				DataTable tableshsj=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text," select isnull(shsjcj,'未审核') shsjcj,isnull(jxsjcj,'未审核') jxsjcj,isnull(xsbgcj,'未审核') xsbgcj from py_sjhjxshdxf where xh=@xh",new SqlParameter[]{new SqlParameter("@xh",xh)}).Tables[0];
				if(tableshsj.Rows.Count>0)
				{
					TxtTeachingScore.Text=tableshsj.Rows[0]["jxsjcj"].ToString();
					TxtReviewScore.Text=tableshsj.Rows[0]["shsjcj"].ToString();
					TxtActivityScore.Text=tableshsj.Rows[0]["xsbgcj"].ToString();
				}
				else
				{
					TxtTeachingScore.Text="未审核";
					TxtReviewScore.Text="未审核";
					TxtActivityScore.Text="未审核";
				}
				// If no xj row matches, nothing below runs and every control keeps its markup
				// default.
				if(dtbl.Rows.Count>0)
				{
					StudentIdLabel.Text=dtbl.Rows[0]["xh"].ToString();
					StudentNameLabel.Text=dtbl.Rows[0]["xm"].ToString();
					TutorLabel.Text=dtbl.Rows[0]["dsxm"].ToString();
					MajorLabel.Text=dtbl.Rows[0]["zy"].ToString();
					ResearchDirectionLabel.Text=dtbl.Rows[0]["yjfx"].ToString();  
					TxtRewardPenalty.Text=dtbl.Rows[0]["jlcf"].ToString();
					TxtElectiveCredit.Text=dtbl.Rows[0]["zzsxbx"].ToString();
					TxtRequiredCourseScore.Text=dtbl.Rows[0]["bxkccj"].ToString();
					TxtTutorOpinion.Text=dtbl.Rows[0]["dsyj"].ToString();
					TxtSupervisorOpinion.Text=dtbl.Rows[0]["ywkhzp"].ToString();
					TxtResearchAchievement.Text=dtbl.Rows[0]["lwjkyxx"].ToString();
					TxtThesisScore.Text=dtbl.Rows[0]["xwlwktcj"].ToString();
					TxtRemark.Text=dtbl.Rows[0]["bz"].ToString();

					// The stored procedure takes @lb fixed at "0". The code reads its third result
					// set (Tables[2]) and expects the columns yxxwxf and yxzxf in it.
					SqlParameter[] parms = new SqlParameter[2];
					parms[0] = new SqlParameter("@xh",SqlDbType.VarChar);
					parms[1] = new SqlParameter("@lb",SqlDbType.VarChar);
					parms[0].Value = xh;
					parms[1].Value = "0";
					DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_xscjcx_proc",parms).Tables[2];
                
					string str2,str4;
					string zydm="";
					string xsfl="";
					string nd="";
					string yxsh="";

  	
					// Reads the four keys that pick the plan row in py_pyfa_m. If no xj row is
					// found, all four stay empty strings and the plan lookup below finds nothing.
					SqlDataReader dr= SqlData.ExecuteReader(DbConfig.GetSetting(),CommandType.Text,"select zydm,xsfl,nj,yxsh from xj where xh=@xh",new SqlParameter[]{new SqlParameter("@xh",Request.QueryString["xh"].ToString())});
					if(dr.Read())
					{
						zydm = dr[0].ToString();
						xsfl = dr[1].ToString();
						nd = dr[2].ToString();
						yxsh = dr[3].ToString();
					}
					dr.Close();

					// The credit labels are filled only when the procedure returned earned credits
					// and a plan row matched. Otherwise they keep their markup text.
					if(dt.Rows.Count>0)
					{
						SqlParameter[] pyfaParms = new SqlParameter[4];
						pyfaParms[0] = new SqlParameter("@zydm",zydm);
						pyfaParms[1] = new SqlParameter("@xsfl",xsfl);
						pyfaParms[2] = new SqlParameter("@nd",nd);
						pyfaParms[3] = new SqlParameter("@yxsh",yxsh);
						DataTable dtpyfa=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select xwxf,zxf from py_pyfa_m where zydm=@zydm and xsfl=@xsfl and nd=@nd and yxsh=@yxsh",pyfaParms).Tables[0];
						if(dtpyfa.Rows.Count>0)
						{
							str2 = dtpyfa.Rows[0]["zxf"].ToString();
							str4 =  dtpyfa.Rows[0]["xwxf"].ToString();


							RequiredDegreeCreditsLabel.Text = dt.Rows[0]["yxxwxf"].ToString();
							ElectiveCreditsLabel.Text = dt.Rows[0]["yxzxf"].ToString();
							// Missing credits are the plan's required amount minus the earned
							// amount. For example, xwxf 30 and yxxwxf 24.5 give 5.5. The result
							// goes negative when earned credits exceed the plan. decimal.Parse
							// throws FormatException if any of these values is empty or not
							// numeric.
							decimal s4 = decimal.Parse(str4) - decimal.Parse(RequiredDegreeCreditsLabel.Text);
							decimal s2 = decimal.Parse(str2) - decimal.Parse(ElectiveCreditsLabel.Text);
							MissingTotalCreditsLabel.Text = s2.ToString();
							MissingDegreeCreditsLabel.Text = s4.ToString();
						}
					}
					// Runs even when the outer join found no zqsxdjb row, in which case an empty
					// string is passed for khdj.
					PageCtrl.SetDrpValue(AssessmentGradeDropDown,dtbl.Rows[0]["khdj"].ToString());
				}
			}
		}

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent must run here, because it is what attaches Page_Load to the Load
        /// event. Without it the page would render with no data and the buttons would do nothing.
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
            this.LinkExit.Click += new System.EventHandler(this.LinkExit_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
		#endregion

		/// <summary>
		/// Saves only the grade and the tutor and supervisor opinions, and sets status to '1'. All
		/// other text boxes are display-only as far as this method goes.
		/// </summary>
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			// This is an UPDATE with no insert. If the student has no zqsxdjb row, it changes zero
			// rows and the redirect still happens.
			string str = "UPDATE zqsxdjb set khdj=@khdj,status='1',dsyj=@dsyj,ywkhzp=@ywkhzp where xh=@xh";
			SqlParameter[] parms = new SqlParameter[4];
			parms[0] = new SqlParameter("@khdj",AssessmentGradeDropDown.SelectedValue);
			parms[1] = new SqlParameter("@dsyj",TxtTutorOpinion.Text);
			parms[2] = new SqlParameter("@ywkhzp",TxtSupervisorOpinion.Text);
			parms[3] = new SqlParameter("@xh",ts.IsNull(Request.QueryString["xh"],"").ToString());
		 	SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,str,parms);
			Response.Redirect("zqsxsh_yjsy.aspx");
		}

		/// <summary>
		/// Leaves the page without saving.
		/// </summary>
		private void LinkExit_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("zqsxsh_yjsy.aspx");
		}
	}
}
