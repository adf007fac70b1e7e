/*
 * Adds or edits one jxj_yxjxj award record, and a non-empty id in the query string selects edit
 * mode for that record. On first load the award-level list is bound before the record is read, so
 * the record's jldj can be selected in it, and the student number box is locked in edit mode.
 * Changing the student number looks up the student's name, college and major. Saving checks the
 * fields, builds an update or an insert, and redirects to FacultyScholarshipList.aspx.
 */
namespace Gmis.Scholarship
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Nsoft.Common;

	/// <summary>
	///	FacultyScholarshipEdit 的摘要说明。
	/// </summary>
	public class FacultyScholarshipEdit : PageBase
	{
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink HyperLink1;
		protected System.Web.UI.WebControls.TextBox StudentIdBox;
		protected System.Web.UI.WebControls.TextBox StudentNameBox;
		protected System.Web.UI.WebControls.DropDownList AwardLevelList;
		protected System.Web.UI.WebControls.TextBox AmountBox;
		protected System.Web.UI.WebControls.TextBox RemarkBox;
		protected System.Web.UI.WebControls.ValidationSummary valSum;
		protected System.Web.UI.WebControls.TextBox CollegeNameBox;
		protected System.Web.UI.WebControls.TextBox AwardDateBox;
		protected System.Web.UI.WebControls.TextBox MajorNameBox;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				BindDrop();
				//显示要修改的记录
				if(ts.IsNull(Request.QueryString["id"],"").ToString()!="")
				{
					string strSQL="select a.xh,a.xm,c.xsmc,d.zymc,b.jldj,b.jlmc,b.jlje,convert(varchar(10),jlsj,120) jlsj,b.djr,b.bz ";
					// Left joins keep the award row even when the student, college or major lookup
					// finds no match, and ts.IsNull turns those missing fields into empty text.
					strSQL+="from jxj_yxjxj b left join xj a on a.xh=b.xh left join py_xs c on a.yxsh=c.xsbh left join v_zy d on left(a.xsfl,1)+a.zydm=d.id where b.id='"+SqlEscape(ts.IsNull(Request.QueryString["id"],"").ToString())+"' ";
					DataTable dt=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,strSQL).Tables[0];
					// An id with no matching row leaves the boxes empty, but the student number
					// box is still disabled below.
					if (dt.Rows.Count>0)
					{
						DataRow dr = dt.Rows[0];
						StudentIdBox.Text=ts.IsNull(dr["xh"],"").ToString();
						StudentNameBox.Text=ts.IsNull(dr["xm"],"").ToString();
						CollegeNameBox.Text=ts.IsNull(dr["xsmc"],"").ToString();
						MajorNameBox.Text=ts.IsNull(dr["zymc"],"").ToString();

						PageCtrl.SetDrpValue(AwardLevelList,ts.IsNull(dr["jldj"],"").ToString());
						AmountBox.Text=ts.IsNull(dr["jlje"],"").ToString();
						AwardDateBox.Text=ts.IsNull(dr["jlsj"],"").ToString();
						RemarkBox.Text=ts.IsNull(dr["bz"],"").ToString();	
					}
					// Locking the student number keeps the record tied to its student, since the
					// update statement in cmdAdd_Click never writes xh.
					StudentIdBox.Enabled=false;
				}
				else
					StudentIdBox.Enabled=true;
			}
		}
		/// <summary>
		/// Doubles single quotes before values are placed in quoted SQL literals; null becomes an
		/// empty string.
		/// </summary>
		private static string SqlEscape(string value)
		{
			return value==null ? "" : value.Replace("'","''");
		}
		private void BindDrop()
		{
			//绑定奖励等级
			AwardLevelList.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select jldm,jlmc from dm_yxjxj order by jldm").Tables[0];
			AwardLevelList.DataTextField="jlmc";
			AwardLevelList.DataValueField="jldm";
			AwardLevelList.DataBind();
			// The placeholder is inserted after DataBind, because binding replaces the items; its
			// value is an empty string.
			AwardLevelList.Items.Insert(0,new ListItem("--请选择--",""));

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
			this.StudentIdBox.TextChanged += new System.EventHandler(this.StudentIdBox_TextChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Runs on a postback when the posted student number differs from its previous value, and
		/// looks the number up exactly as typed.
		/// </summary>
		private void StudentIdBox_TextChanged(object sender, System.EventArgs e)
		{
			//根据学号查询学生基本信息(学生基本信息表)
			string strSQL="select a.xm,a.yxsh,b.xsmc,a.zydm,c.zymc,a.nj from xj a left join py_xs b on a.yxsh=b.xsbh left join v_zy c";
			strSQL+=" on left(a.xsfl,1)+a.zydm=c.id where a.xh='"+SqlEscape(ts.IsNull(StudentIdBox.Text,"").ToString())+"'";
			DataSet myDs=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,strSQL);
			if(myDs.Tables[0].Rows.Count>0)
			{
				//显示基本信息
				StudentNameBox.Text=ts.IsNull(myDs.Tables[0].Rows[0]["xm"],"").ToString();
				CollegeNameBox.Text=ts.IsNull(myDs.Tables[0].Rows[0]["xsmc"],"").ToString();
				MajorNameBox.Text=ts.IsNull(myDs.Tables[0].Rows[0]["zymc"],"").ToString();
			}
			else
			{
				// Clearing the name box here also makes cmdAdd_Click refuse to save until a
				// student is found.
				StudentNameBox.Text="";
				CollegeNameBox.Text="";
				MajorNameBox.Text="";
				PageCtrl.ShowMessage(this,"没有该学生的记录！");
			}
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			// Saving requires a student name, which only a successful lookup or a loaded record
			// fills in, plus an amount and a date.
			string strSQL="";
			//判断页面数据的完整性
			if(StudentNameBox.Text.Trim()=="")
				PageCtrl.ShowMessage(this,"请正确填写学生信息！");
			else if(AmountBox.Text=="" || AwardDateBox.Text=="")
				PageCtrl.ShowMessage(this,"请填写获奖金额及获奖时间！");
			else
			{
				if(ts.IsNull(Request.QueryString["id"],"").ToString()!="")
				{
					//修改(更新jxj_yxjxj表记录)
					strSQL="update jxj_yxjxj set jldj='"+SqlEscape(this.AwardLevelList.SelectedValue)+"',jlmc='"+SqlEscape(this.AwardLevelList.SelectedItem.Text)+"',jlje='"+SqlEscape(AmountBox.Text)+"',jlsj='"+SqlEscape(AwardDateBox.Text)+"',bz='"+SqlEscape(RemarkBox.Text)+"',djr='"+SqlEscape(Convert.ToString(Session["Gmis_LoginUserId"]))+","+SqlEscape(Convert.ToString(Session["Gmis_LoginUserName"]))+"' ";
					strSQL+="where id='"+SqlEscape(ts.IsNull(Request.QueryString["id"],"").ToString())+"'";
					GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text,strSQL);
					// Response.Redirect ends the current response, so nothing after it runs once
					// the save succeeds.
					Response.Redirect("FacultyScholarshipList.aspx");
				}
				else
				{
					//新增(向jxj_yxjxj表插入记录)
					strSQL="insert into jxj_yxjxj(xh,jldj,jlmc,jlje,jlsj,bz,djr) select '"+SqlEscape(StudentIdBox.Text)+"','"+SqlEscape(this.AwardLevelList.SelectedValue)+"','"+SqlEscape(this.AwardLevelList.SelectedItem.Text)+"','"+SqlEscape(AmountBox.Text)+"','"+SqlEscape(AwardDateBox.Text)+"','"+SqlEscape(RemarkBox.Text)+"','"+SqlEscape(Convert.ToString(Session["Gmis_LoginUserId"]))+","+SqlEscape(Convert.ToString(Session["Gmis_LoginUserName"]))+"'";
					// INSERT ... SELECT with literal values adds exactly one row, using the
					// student number from StudentIdBox.
					GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text,strSQL);
					Response.Redirect("FacultyScholarshipList.aspx");
				}
			}
		}
	}
}
