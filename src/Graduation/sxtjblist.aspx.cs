/*
 * Lists students from xj, filtered by department, grade and student-number range, and lets the
 * user enter seven evaluation texts. Those texts can be bulk-saved into sxtjbxx for the checked
 * students, or the checked students can be printed. A row's edit command stores the filters and
 * the seven texts in Session and moves to sxtjedit.aspx. On a later first load, Page_Load copies
 * those Session values back before BindDrop and BindData run, so the page reopens as it was left.
 * Paging shares Session["page"] with the other list pages, and the sort uses its own key,
 * Session["ssscjdprintsort"].
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;

namespace Gmis.Graduation
{
	public class sxtjblist : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.TextBox StartStudentNoBox;
		protected System.Web.UI.WebControls.TextBox txtexh;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected System.Web.UI.WebControls.DropDownList GradeCategoryList;
		protected System.Web.UI.WebControls.DropDownList GradeYearList;
		protected System.Web.UI.WebControls.TextBox ForeignLanguage;
		protected System.Web.UI.WebControls.TextBox PracticeLevel;
		protected System.Web.UI.WebControls.TextBox ComputerSkill;
		protected System.Web.UI.WebControls.TextBox HealthStatus;
		protected System.Web.UI.WebControls.TextBox AwardsRecord;
		protected System.Web.UI.WebControls.TextBox StudyComment;
		protected System.Web.UI.WebControls.TextBox SchoolRecommendation;
		protected SearchYx SearchYx;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				// Each value is restored only when its Session entry is non-empty, so missing
				// entries leave the control defaults.
				if(ts.IsNull(Session["yx"],"").ToString()!="")
					SearchYx.yxValue = Session["yx"].ToString();
				if(ts.IsNull(Session["nj"],"").ToString()!="")
					GradeYearList.SelectedValue=Session["nj"].ToString();
				if(ts.IsNull(Session["bxh"],"").ToString()!="")
					StartStudentNoBox.Text=Session["bxh"].ToString();
				if(ts.IsNull(Session["exh"],"").ToString()!="")
					txtexh.Text=Session["exh"].ToString();
                if(ts.IsNull(Session["zdy1"],"").ToString()!="")
					ForeignLanguage.Text=Session["zdy1"].ToString();
                if(ts.IsNull(Session["zdy2"],"").ToString()!="")
					PracticeLevel.Text=Session["zdy2"].ToString();
                if(ts.IsNull(Session["zdy3"],"").ToString()!="")
					ComputerSkill.Text=Session["zdy3"].ToString();
                if(ts.IsNull(Session["zdy4"],"").ToString()!="")
					HealthStatus.Text=Session["zdy4"].ToString();
                if(ts.IsNull(Session["zdy5"],"").ToString()!="")
					AwardsRecord.Text=Session["zdy5"].ToString();
                if(ts.IsNull(Session["zdy6"],"").ToString()!="")
					StudyComment.Text=Session["zdy6"].ToString();
                if(ts.IsNull(Session["zdy7"],"").ToString()!="")
					SchoolRecommendation.Text=Session["zdy7"].ToString();
				
				
				// BindDrop must come before BindData because BindData reads
				// GradeYearList.SelectedValue.
				BindDrop();
				BindData();
				displaytitle();
			}
		}

		private void BindDrop()
		{
			SearchYx.BindDrop(true);

			//年级
			GradeYearList.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,
				"select distinct nj from xj order by nj desc").Tables[0].DefaultView;
			GradeYearList.DataTextField="nj";
			GradeYearList.DataValueField="nj";
			GradeYearList.DataBind();
		}

		private void BindData()
		{
			string strSql="";
			// The subqueries turn the department and major codes into names. Style 120 cut to
			// varchar(10) shows rxrq as yyyy-mm-dd.
			strSql+="select a.xh,a.xm,a.xb,ysmc=(select xsmc from py_xs where xsbh=a.yxsh),zymc=(select mc from py_zy where zydm=a.zydm),";
			strSql+="convert(varchar(10),a.rxrq,120) rxrq,convert(varchar(10),a.bysj) bysj,a.sfzh";
			strSql+=" from xj a where 1=1";
			if(SearchYx.yxValue != "")
                strSql=strSql+" and a.yxsh='"+SearchYx.yxValue.Replace("'","''")+"'";
			if(GradeYearList.SelectedValue!="")
				strSql=strSql+" and a.nj='"+GradeYearList.SelectedValue.Replace("'","''")+"'";
			// The student-number bounds are compared as strings, so the range is lexical and
			// inclusive at both ends.
			if(StartStudentNoBox.Text.Trim()!="")
				strSql=strSql+" and a.xh>='"+StartStudentNoBox.Text.Replace("'","''")+"'";
			if(txtexh.Text.Trim()!="")
				strSql=strSql+" and  a.xh<='"+txtexh.Text.Replace("'","''")+"'";
			DataView dv = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,strSql).Tables[0].DefaultView;
			// The count covers every matching row, not just the 50 on the current page.
			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"人)";
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString());
			dv.Sort = ts.IsNull(Session["ssscjdprintsort"],"").ToString();
			dgData.PageSize=50;
			dgData.DataSource = dv;
			// A stored page index beyond the last page makes DataBind throw, and the catch rebinds
			// on the last page.
			try{dgData.DataBind();} 
			catch
			{
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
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
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Despite the handler name, this bulk-saves the seven evaluation texts for every checked
		/// student.
		/// </summary>
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			int i=0;
			string pxhid="";
			pxhid=PageCtrl.GetChkID(dgData);
			string str=pxhid.ToString();
			string[] s = str.Split(',');

			// Splitting an empty string still yields one empty element, so the empty selection has
			// to be caught before the loop.
			if(pxhid=="")
			{
				PageCtrl.ShowMessage(this,"请选要批量填写评语的学生!");
				return;
			}
			else
			{
				for(i=0;i<s.Length;i++)
				{
					// For each student, the old sxtjbxx row is deleted and a new one is inserted
					// in a single transaction; xact_abort makes an error roll back both steps.
					// Each student is a separate batch, so a failure part-way leaves earlier
					// students saved. Blank text boxes are stored as empty strings.
					GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),CommandType.Text,
						"set xact_abort on;begin tran;delete from sxtjbxx where xh='"+s[i].Replace("'","''")+"';"+
						"insert into sxtjbxx(xh,zwwyzl,slcd,jsjsp,jkzt,jcqk,xxpy,xxtjyj) values('"+
						s[i].Replace("'","''")+"','"+ForeignLanguage.Text.Replace("'","''")+"','"+PracticeLevel.Text.Replace("'","''")+"','"+ComputerSkill.Text.Replace("'","''")+"','"+HealthStatus.Text.Replace("'","''")+"','"+
						AwardsRecord.Text.Replace("'","''")+"','"+StudyComment.Text.Replace("'","''")+"','"+SchoolRecommendation.Text.Replace("'","''")+"');commit tran;set xact_abort off");
				}
				PageCtrl.ShowMessage(this,"已成功填写评语!");
			}
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["page"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex >= 0)
			{	
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C6D7E7';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#F0F0E8';");
			}
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			if (ts.IsNull(Session["ssscjdprintsort"],"").ToString()==e.SortExpression)
				Session["ssscjdprintsort"]=e.SortExpression+" desc";
			else Session["ssscjdprintsort"]=e.SortExpression;
			BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// Every loop pass repeats the same steps with the same script key. A startup script
		/// registered again under an existing key is ignored, so the print window opens once. The
		/// comma-joined id list goes to Session["sxtjbprintid"] for sxtjbprint.aspx to read.
		/// </summary>
		private void linkPrint_Click(object sender, System.EventArgs e)
		{
			int i=0;
			string pxhid="";
			pxhid=PageCtrl.GetChkID(dgData);
			string str=pxhid.ToString();
			string[] s = str.Split(',');

			for(i=0;i<s.Length;i++)
				{
					if(pxhid=="")
					{
						PageCtrl.ShowMessage(this,"请选择要打印的学生!");
						return;
					}
					else
					{
						displaytitle();
						Session["sxtjbprintid"]=pxhid;
						Page.RegisterStartupScript("1","<script language=javascript>window.open('sxtjbprint.aspx')</script>");
					}
				}
		}

		private void displaytitle()
		{
			// Clearing the attributes first keeps the onclick confirm from being added twice when
			// this is called again after a print.
			linkPrint.Attributes.Clear();
			linkPrint.Attributes.Add("onclick","return confirm('学生评语是否已经填好?确定打印吗?')");
		}

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{

		}

		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string zwwylx="";
			string sxcd="";
			string jsjsp="";
			string jkzt="";
			string jcqk="";
			string xxpy="";
			string xxtjyj="";

			// A filter is saved only when non-empty, so a filter cleared on screen keeps its older
			// Session value and comes back on return.
			if(SearchYx.yxValue != "")
				Session["yx"]=SearchYx.yxValue;
			if(GradeYearList.SelectedValue!="")
				Session["nj"]=GradeYearList.SelectedValue;
			if(StartStudentNoBox.Text.Trim()!="")
				Session["bxh"]=StartStudentNoBox.Text;
			if(txtexh.Text.Trim()!="")
				Session["exh"]=txtexh.Text;
			if(this.ForeignLanguage.Text.Trim()!="")
				zwwylx=this.ForeignLanguage.Text;
			if(this.PracticeLevel.Text.Trim()!="")
				sxcd=this.PracticeLevel.Text;
			if(this.ComputerSkill.Text.Trim()!="")
				jsjsp=this.ComputerSkill.Text;
			if(this.HealthStatus.Text.Trim()!="")
				jkzt=this.HealthStatus.Text;
			if(this.AwardsRecord.Text.Trim()!="")
				jcqk=this.AwardsRecord.Text;
			if(this.StudyComment.Text.Trim()!="")
				xxpy=this.StudyComment.Text;
			if(this.SchoolRecommendation.Text.Trim()!="")
				xxtjyj=this.SchoolRecommendation.Text;
			// The seven texts are always written; whitespace-only input becomes "", which
			// Page_Load then skips when restoring.
			this.Session["zdy1"]=zwwylx;
			this.Session["zdy2"]=sxcd;
			this.Session["zdy3"]=jsjsp;
			this.Session["zdy4"]=jkzt;
			this.Session["zdy5"]=jcqk;
			this.Session["zdy6"]=xxpy;
			this.Session["zdy7"]=xxtjyj;
			
		
			// The first grid column must hold the student number, because it becomes the xh query
			// value for the edit page.
			Response.Redirect("sxtjedit.aspx?xh="+e.Item.Cells[0].Text);
		}

	}
}
