/*
 * Edits one xw_fwhxx record chosen by the "id" query value, matched against column xh. On first
 * load BindDrop fills DegreeTypeList and, when an id is given, the record is read together with
 * xwhmc from xk_xwh and copied into the text boxes and lists; an unknown id redirects to
 * fwhtlxxxg.aspx with status=0. Saving needs all validators to pass and enforces a two-thirds
 * agreement rule, then hands the form to DegreeAwardManager.Update and, depending on
 * DegreeGrantDropDown2, updates xj_dblwxxb before redirecting to fwhtlxxxg.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using LogicLayer;


namespace EAS.Degree
{
	public class DegreeAwardEditPage: Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.TextBox PublishUnitBox;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator4;
		protected System.Web.UI.WebControls.TextBox AttachmentBox;
		protected System.Web.UI.WebControls.HyperLink AttachmentLink;
		protected System.Web.UI.WebControls.TextBox PublishDateBox;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
		protected System.Web.UI.WebControls.ValidationSummary valSum;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.TextBox StudentIdBox;
		protected System.Web.UI.WebControls.TextBox StudentNameBox;
		protected System.Web.UI.WebControls.TextBox ReviewerCountBox;
		protected System.Web.UI.WebControls.TextBox UnitCountBox;
		protected System.Web.UI.WebControls.TextBox OtherCountBox;
		protected System.Web.UI.WebControls.TextBox ExpertCountBox;
		protected System.Web.UI.WebControls.TextBox OtherVotesBox;
		protected System.Web.UI.WebControls.TextBox ThesisTitleBox;
		protected System.Web.UI.WebControls.TextBox VoterCountBox;
		protected System.Web.UI.WebControls.TextBox ThesisReviewStatusBox;
		protected System.Web.UI.WebControls.DropDownList ThesisDefenseScoreList;
		protected System.Web.UI.WebControls.TextBox DefenseResultBox;
		protected System.Web.UI.WebControls.DropDownList DegreeGrantDropDown;
		protected System.Web.UI.WebControls.TextBox CompletionStatusBox;
		/// <summary>
		/// Attendance count, the denominator of the two-thirds check in cmdAdd_Click.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox AttendCountBox;
		protected System.Web.UI.WebControls.TextBox ValidVoteBox;
		/// <summary>
		/// Agreement count, the numerator of that check; saved as tyrs.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txttyrs;
		protected System.Web.UI.WebControls.TextBox ValidVoteBox2;
		protected System.Web.UI.WebControls.TextBox DisagreeCountBox;
		protected System.Web.UI.WebControls.TextBox MaxScoreBox;
		protected System.Web.UI.WebControls.TextBox AbsentCountBox;
		protected System.Web.UI.WebControls.TextBox MinScoreBox;
		protected System.Web.UI.WebControls.TextBox txtsynd;
		protected System.Web.UI.WebControls.TextBox AverageScoreBox;
		protected System.Web.UI.WebControls.TextBox RemarkBox;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator3;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator4;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator5;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator6;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator7;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator8;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator9;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator10;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator12;
		protected System.Web.UI.WebControls.DropDownList DegreeTypeList;
	
		protected System.Web.UI.WebControls.CompareValidator CompareValidator1;
		protected System.Web.UI.WebControls.CompareValidator CompareValidator2;
		protected System.Web.UI.WebControls.CompareValidator CompareValidator3;
		/// <summary>
		/// Its value decides the extra xj_dblwxxb update made after saving.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList DegreeGrantDropDown2;
		protected System.Web.UI.WebControls.DropDownList dropc;
		protected System.Web.UI.WebControls.TextBox DegreeTypeValueBox;
		protected System.Web.UI.WebControls.TextBox DegreeTypeTextBox;
		protected System.Web.UI.WebControls.TextBox MajorCodeBox;
		protected System.Web.UI.WebControls.TextBox MajorNameBox;
		protected System.Web.UI.WebControls.TextBox SupervisorCodeBox;
		protected System.Web.UI.WebControls.TextBox txtdstext;
		protected System.Web.UI.HtmlControls.HtmlInputFile filefj;

		/// <summary>
		/// Doubles single quotes for use inside a quoted SQL literal; null stays null.
		/// </summary>
		private static string SqlEscape(string value)
		{
			return value==null ? null : value.Replace("'","''");
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{
				// Binding first matters: the loop that selects the record's xwhdm needs the list
				// items to exist.
				BindDrop();
				// Without an id the page shows an empty form with only the lists filled.
				if(ts.IsNull(Request.QueryString["id"],"").ToString()!="")
				{
					string estr="select a.xh,a.xm,a.xwhdm,b.xwhmc,a.xwlxm,a.xwlx,a.dsbh,a.dsxm,a.zydm,a.zymc,a.lwtm,a.wjccqk,a.sxwyytkcj,a.wkjsjdjzs,";
					estr = estr + "a.yxxf,a.yxxf1,a.zgf,a.zdf,a.pjf,a.jsrs,a.bdrs,a.fjsrs,a.yjyrs,a.qtrs,a.cjtprs,a.lwdbcj,a.xwsyyf,a.xwsyyf1,";
					estr = estr + "a.cxrs,a.tyrs,a.btyrs,a.qqrs,a.synd,a.pc,a.bz from";
					// The left join keeps the record even when its xwhdm has no match in xk_xwh;
					// xwhmc is then null.
					estr = estr + " xw_fwhxx a left join xk_xwh b on a.xwhdm=b.xwhbh where a.xh='" +SqlEscape(ts.IsNull(Request.QueryString["id"],"").ToString())+ "'";
					DataTable dt = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,estr).Tables[0];
					// Only the first row is used; if none matches, the user is sent back to
					// fwhtlxxxg.aspx with status=0.
					if(dt.Rows.Count==0)
					{
						Response.Redirect("../../Degree/fwhtlxxxg.aspx?status=0");
					}
					else
					{
						// Marks the item whose value equals the stored xwhdm; when nothing
						// matches, the list keeps its default selection.
						for(int i=0;i<DegreeTypeList.Items.Count;i++)
						{
							if(DegreeTypeList.Items[i].Value==ts.IsNull(dt.Rows[0]["xwhdm"],"").ToString()) DegreeTypeList.Items[i].Selected=true;
						}
						StudentIdBox.Text=ts.IsNull(dt.Rows[0]["xh"],"").ToString();
						StudentNameBox.Text=ts.IsNull(dt.Rows[0]["xm"],"").ToString();
						DegreeTypeTextBox.Text=ts.IsNull(dt.Rows[0]["xwlx"],"").ToString();
						DegreeTypeValueBox.Text=ts.IsNull(dt.Rows[0]["xwlxm"],"").ToString();
						MajorNameBox.Text=ts.IsNull(dt.Rows[0]["zymc"],"").ToString();
						MajorCodeBox.Text=ts.IsNull(dt.Rows[0]["zydm"],"").ToString();
						txtdstext.Text=ts.IsNull(dt.Rows[0]["dsxm"],"").ToString();
						SupervisorCodeBox.Text=ts.IsNull(dt.Rows[0]["dsbh"],"").ToString();
						ThesisTitleBox.Text=ts.IsNull(dt.Rows[0]["lwtm"],"").ToString();
						ThesisReviewStatusBox.Text=ts.IsNull(dt.Rows[0]["wjccqk"],"").ToString();
						DefenseResultBox.Text =ts.IsNull(dt.Rows[0]["sxwyytkcj"],"").ToString();
						CompletionStatusBox.Text=ts.IsNull(dt.Rows[0]["wkjsjdjzs"],"").ToString();
						ValidVoteBox.Text =ts.IsNull(dt.Rows[0]["yxxf"],"").ToString();
						ValidVoteBox2.Text =ts.IsNull(dt.Rows[0]["yxxf1"],"").ToString();
						MaxScoreBox.Text =ts.IsNull(dt.Rows[0]["zgf"],"").ToString();
						MinScoreBox.Text =ts.IsNull(dt.Rows[0]["zdf"],"").ToString();
						AverageScoreBox.Text =ts.IsNull(dt.Rows[0]["pjf"],"").ToString();
						ReviewerCountBox.Text =ts.IsNull(dt.Rows[0]["jsrs"],"").ToString();
						UnitCountBox.Text =ts.IsNull(dt.Rows[0]["bdrs"],"").ToString();
						OtherCountBox.Text =ts.IsNull(dt.Rows[0]["fjsrs"],"").ToString();
						ExpertCountBox.Text =ts.IsNull(dt.Rows[0]["yjyrs"],"").ToString();
						OtherVotesBox.Text =ts.IsNull(dt.Rows[0]["qtrs"],"").ToString();
						VoterCountBox.Text =ts.IsNull(dt.Rows[0]["cjtprs"],"").ToString();
						// Same matching pattern for the score list and the two grant lists, by
						// lwdbcj, xwsyyf and xwsyyf1.
						for(int i=0;i<ThesisDefenseScoreList.Items.Count;i++)
						{
							if(ThesisDefenseScoreList.Items[i].Value==ts.IsNull(dt.Rows[0]["lwdbcj"],"").ToString()) ThesisDefenseScoreList.Items[i].Selected=true;
						}
						for(int i=0;i<DegreeGrantDropDown.Items.Count;i++)
						{
							if(DegreeGrantDropDown.Items[i].Value==ts.IsNull(dt.Rows[0]["xwsyyf"],"").ToString()) DegreeGrantDropDown.Items[i].Selected=true;
						}
						for(int i=0;i<DegreeGrantDropDown2.Items.Count;i++)
						{
							if(DegreeGrantDropDown2.Items[i].Value==ts.IsNull(dt.Rows[0]["xwsyyf1"],"").ToString()) DegreeGrantDropDown2.Items[i].Selected=true;
						}
						AttendCountBox.Text =ts.IsNull(dt.Rows[0]["cxrs"],"").ToString();
						txttyrs.Text =ts.IsNull(dt.Rows[0]["tyrs"],"").ToString();
						DisagreeCountBox.Text =ts.IsNull(dt.Rows[0]["btyrs"],"").ToString();
						AbsentCountBox.Text =ts.IsNull(dt.Rows[0]["qqrs"],"").ToString();
						txtsynd.Text =ts.IsNull(dt.Rows[0]["synd"],"").ToString();
						// Clears any preselected item first so the one matching pc is the only
						// selected entry; if none matches, nothing is marked.
						dropc.ClearSelection();
						for(int i=0;i<dropc.Items.Count;i++)
						{
							if(dropc.Items[i].Value==ts.IsNull(dt.Rows[0]["pc"],"").ToString()) dropc.Items[i].Selected=true;
						}
						RemarkBox.Text =ts.IsNull(dt.Rows[0]["bz"],"").ToString();
					}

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
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
				
		private void BindDrop()
		{
			// Value is xwhbh and text xwhmc, the same pair the edit query joins on through xwhdm.
			DegreeTypeList.DataSource= GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from xk_xwh ");
			DegreeTypeList.DataValueField="xwhbh";
			DegreeTypeList.DataTextField="xwhmc";
			DegreeTypeList.DataBind();

		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			// Stops when any validator on the page failed, so no parsing or saving happens.
			if(!Page.IsValid) return;
			// A blank agreement or attendance count is taken as 0; otherwise the text is parsed as
			// a decimal.
			decimal mtyrs=txttyrs.Text.Trim()==""?0:decimal.Parse(txttyrs.Text.Trim());
			decimal mcxrs=AttendCountBox.Text.Trim()==""?0:decimal.Parse(AttendCountBox.Text.Trim());
			decimal zbzs=0;
			// With zero attendance the ratio stays 0, which avoids dividing by zero and means a 建议
			// choice below is always refused.
			if(mcxrs>0)
			{
				zbzs=mtyrs/mcxrs;
			}
			// zbzs*3<2 means fewer than two thirds agreed: 7 of 10 gives 2.1 and passes, 6 of 10
			// gives 1.8 and is refused when either grant list holds 建议.
			if(zbzs*3<2 && DegreeGrantDropDown.SelectedValue=="建议")
			{
				// The alert is written into the response and the page renders again with the
				// entered values; nothing is saved.
				Response.Write("<script language=javascript>alert('只有当同意人数占出席人数三分之二以上时,您才能选择建议授予学位!');</script>");			
			}	
			else if(zbzs*3<2 && DegreeGrantDropDown2.SelectedValue=="建议")
			{
				Response.Write("<script language=javascript>alert('只有当同意人数占出席人数三分之二以上时,您才能选择建议授予学位!');</script>");			
			}	
			else
			{
				// Copies the form into the details object; text boxes go in as typed, lists by
				// selected value.
				LogicLayer.xw_fwhxxDetails details = new xw_fwhxxDetails();
				details.xh = StudentIdBox.Text;
				details.xm = StudentNameBox.Text;
				details.xwhdm = DegreeTypeList.SelectedValue;
				details.xwlxm = DegreeTypeValueBox.Text;
				details.xwlx = DegreeTypeTextBox.Text;
				details.dsbh = SupervisorCodeBox.Text ;
				details.dsxm= txtdstext.Text ;
				details.zydm = MajorCodeBox.Text;
				details.zymc = MajorNameBox.Text;
				details.lwtm = ThesisTitleBox.Text ;
				details.wjccqk=ThesisReviewStatusBox.Text;
				details.sxwyytkcj=DefenseResultBox.Text;
				details.wkjsjdjzs =CompletionStatusBox.Text ;
				details.yxxf =ValidVoteBox.Text;
				details.yxxf1=ValidVoteBox2.Text;
				details.zgf =MaxScoreBox.Text;
				details.zdf=MinScoreBox.Text;
				details.pjf=AverageScoreBox.Text;
				details.jsrs=ReviewerCountBox.Text;
				details.bdrs=UnitCountBox.Text;
				details.fjsrs=OtherCountBox.Text;
				details.yjyrs=ExpertCountBox.Text;
				details.qtrs=OtherVotesBox.Text;
				details.cjtprs=VoterCountBox.Text;
				details.lwdbcj=ThesisDefenseScoreList.SelectedValue;
				details.xwsyyf=DegreeGrantDropDown.SelectedValue ;
				details.cxrs=AttendCountBox.Text;
				details.tyrs=txttyrs.Text;
				details.btyrs=DisagreeCountBox.Text;
				details.qqrs=AbsentCountBox.Text;
				details.synd =txtsynd.Text;
				details.pc =dropc.SelectedValue ;
				details.bz =RemarkBox.Text;
				try
				{
					// The record update runs first; the xj_dblwxxb statements below run only if it
					// did not throw.
					new LogicLayer.DegreeAwardManager().Update(details);
					// Value "1" sets xwtltg to '1' and status to '4', which also removes the row
					// from the approval list that shows only status up to '2'; "0" sets only
					// xwtltg; any other value leaves xj_dblwxxb unchanged.
					if(DegreeGrantDropDown2.SelectedValue=="1")
					{
						GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"update xj_dblwxxb set xwtltg='1',status='4' where xh='" +SqlEscape(StudentIdBox.Text)+ "'");
					}
					if(DegreeGrantDropDown2.SelectedValue=="0")
					{
						GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"update xj_dblwxxb set xwtltg='0' where xh='" +SqlEscape(StudentIdBox.Text)+ "'");
					}
					Response.Redirect("../../Degree/fwhtlxxxg.aspx");

				}
				catch(Exception ff)
				{
					// The exception message is shown in a script alert.
					Response.Write("<script language=javascript>alert('保存出错!"+ts.StringToAlert(ff.Message)+"');</script>");
				}



			}



		}
}
}
