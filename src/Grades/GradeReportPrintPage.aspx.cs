/*
 * Code-behind for a page that lists students by college, major, year and student-number range, and
 * starts printing or exporting their grade reports. Page_Load fills the filters once, and each
 * query, sort or paging event runs BindData, which calls a stored procedure and binds the result
 * to dgData. Session values keep the current page index and sort expression between postbacks, and
 * BindData reads them on every bind. Printing checks the ticked students, puts their IDs and the
 * report type in session, and opens a print page chosen by the school code.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using Nsoft.Common;
using GmisData;


namespace Gmis.Grades
{
	public class GradeReportPrintPage:PageBase
	{
		protected System.Web.UI.WebControls.TextBox StartStudentIdBox;
		protected System.Web.UI.WebControls.TextBox txtexh;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.DropDownList ReportTypeList;
		protected System.Web.UI.WebControls.DropDownList YearList;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DropDownList CollegeList;

		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected SearchYxZy SearchYxZy1;
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
				this.BindDrop();
			}
		}	
		/// <summary>
		/// Runs only on the first load. The year list is filled with distinct nj values in
		/// descending order, so the newest year is selected by default.
		/// </summary>
		private void BindDrop()
		{
		                SearchYxZy1.BindDrop(false);	
			YearList.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct nj from xj order by nj desc").Tables[0].DefaultView;
			YearList.DataTextField="nj";
			this.YearList.DataValueField="nj";
			this.YearList.DataBind();
			
		}	
	
		/// <summary>
		/// Builds six stored-procedure parameters from the filters, picks the procedure by school
		/// code, and sets up the row count, the pager text and the page index before binding
		/// dgData.
		/// </summary>
		private void BindData()
		{		
			SqlParameter[] param = new SqlParameter[6];
			param[0] = new SqlParameter("@fl",SqlDbType.VarChar);
			param[1] = new SqlParameter("@yx",SqlDbType.VarChar);
			param[2] = new SqlParameter("@zy",SqlDbType.VarChar);
			param[3] = new SqlParameter("@nj",SqlDbType.VarChar);
			param[4] = new SqlParameter("@qsxh",SqlDbType.VarChar);
			param[5] = new SqlParameter("@jzxh",SqlDbType.VarChar);


			param[0].Value = CollegeList.SelectedValue.ToString();
               // An empty college or major value falls back to "%" rather than an empty string.
               if (SearchYxZy1.yxValue != "") param[1].Value = SearchYxZy1.yxValue; else param[1].Value ="%";
              if (SearchYxZy1.zyValue != "") param[2].Value = SearchYxZy1.zyValue; else param[2].Value ="%";

			param[3].Value = YearList.SelectedValue;
			// When a student-number box is blank, its parameter is left without a value.
			if (StartStudentIdBox.Text.Trim()!="")param[4].Value = StartStudentIdBox.Text;
			if (txtexh.Text.Trim()!="")param[5].Value = txtexh.Text;

			DataView dv=new DataView();
			// The same "10488" code also decides whether columns 8 and 9 are shown at the end of
			// this method.
			if (xxdm().ToString()=="10488")
			 dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_xszcjcxdy_proc_whkj",param).Tables[0].DefaultView;
			else 
				dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_xszcjcxdy_proc",param).Tables[0].DefaultView;
				
			
			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"人)";
			
			this.pager.PageSize = 10;
			pager.RecordCount = dv.Count;
			pager.CurrentPageIndex = int.Parse(ts.IsNull(Session["bsscjdprintpage"],"1").ToString());
			pager.CustomInfoText = "记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText += " 总页数：<font color='blue'><b>"+pager.PageCount.ToString() + "</b></font>";
			pager.CustomInfoText += " 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString() + "</b></font>";
			pager.CustomInfoText += " 每页：<font color='blue'><b>"+pager.PageSize.ToString() + "</b></font>条记录";
			
			this.dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["bsscjdprintpage"],"1").ToString())-1;
			dv.Sort=ts.IsNull(this.Session["bsscjdprintsort"],"").ToString();
			dgData.DataSource=dv ;

			// If binding throws, the grid falls back to its last page and binds again.
			try
			{
			dgData.DataBind();
			}
			catch
			{ 
				 dgData.CurrentPageIndex=dgData.PageCount-1;
				this.dgData.DataBind();}
			if (xxdm()=="10488")
			{
				dgData.Columns[8].Visible = true;
				dgData.Columns[9].Visible = true;
			}
			else
			{
				dgData.Columns[8].Visible = false;
				dgData.Columns[9].Visible = false;
			}
		}

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent runs before base.OnInit so the handlers, Load included, are attached
		/// before the events fire.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
			this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

	
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			this.BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Saves the new index in session so the next BindData restores it.
			this.Session["bsscjdprintpage"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// ItemIndex is -1 for header, footer and pager rows, so only data rows get the hover
			// highlight.
			if(e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice switches to descending. For example, "xh" becomes "xh
			// desc", and a third click compares "xh desc" with "xh", finds no match and stores
			// "xh" again.
			if (ts.IsNull(this.Session["bsscjdprintsort"],"").ToString()== e.SortExpression)
				this.Session["bsscjdprintsort"]=e.SortExpression+" desc";
			else this.Session["bsscjdprintsort"]=e.SortExpression;
			BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// Takes the ticked IDs, splits them on commas, and for report type "答辩" runs two checks
		/// that stop at the first student who fails. Only then are the IDs stored in session and a
		/// print page opened.
		/// </summary>
		private void linkPrint_Click(object sender, System.EventArgs e)
		{
			string xh="";
			xh=PageCtrl.GetChkID(dgData);

			string s;
			s=xh.ToString();
			string[] subs = s.Split(',');

			for(int i=0;i<subs.Length;i++)
			{
				if (ReportTypeList.SelectedValue == "答辩")
				{
					SqlParameter xhParam = new SqlParameter("@xh",SqlDbType.VarChar);
					xhParam.Value = subs.GetValue(i);
					// A missing row or a null msjg both come out as "2". That value and "0" each
					// block printing, with separate messages.
					string msjg=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select isnull(msjg,'2') msjg FROM db_msxsxx where xh=@xh",xhParam),"2").ToString();
					if (msjg == "0")
					{
						PageCtrl.ShowMessage(this,"学号："+subs.GetValue(i).ToString()+"盲审结果未通过，答辩成绩单不能打印");
						return;
					}
					if (msjg == "2")
					{
						PageCtrl.ShowMessage(this,"学号："+subs.GetValue(i).ToString()+"盲审结果未返回，答辩成绩单不能打印");
						return;
					}
				}
			}
			
			//开始检测是否修学分是否够，是否已经开题（毕业生打印成绩需要检查）
			if (ReportTypeList.SelectedValue == "答辩")
			{
				for(int i=0;i<dgData.Items.Count;i++)
				{
					CheckBox chkSel;
					chkSel=(CheckBox)dgData.Items[i].FindControl("chkSel");
					// Cell 7 is the same column that ItemDataBound uses to colour a row red, so
					// red rows are the ones this check rejects.
					if (dgData.Items[i].Cells[7].Text=="0" && chkSel.Checked)
					{
						PageCtrl.ShowMessage(this,"学号："+dgData.Items[i].Cells[0].Text+"的学生己修学分不够或未开题，成绩单不能打印");
						return;
					}
				}
			}
			//开始检测是否修学分是否够，是否已经开题（毕业生打印成绩需要检查）
			
			
			if (xh=="")
			{
				PageCtrl.ShowMessage(this,"请选择要打印的学生!");
				return;
			}
			
			// The selected IDs go under a different session key for school code "10759", matching
			// the different print page opened below.
			if (xxdm().ToString()=="10759")
				this.Session["ssscjdprintid"]=xh;
			else
				this.Session["bsscjdprintid"]=xh;
			this.Session["bsscjddylb"]=ReportTypeList.SelectedValue;
			string schoolCode;
			// The school code is read again from syspara; a null xxdm becomes 0 and so matches
			// none of the branches.
			schoolCode=SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text," select isnull(xxdm,0) xxdm from syspara ").ToString();
			if (schoolCode=="10759")
				this.Page.RegisterStartupScript("1","<script language=javascript>window.open('ssscjdprintshz.aspx')</script>");
			else if(schoolCode=="10316")
				this.Page.RegisterStartupScript("1","<script language=javascript>window.open('bsscjdprint1_zgyk.aspx')</script>");
			else
				this.Page.RegisterStartupScript("1","<script language=javascript>window.open('bsscjdprint1.aspx')</script>");
		}

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// A "0" in cell 7 shows the whole row in red.
			if(e.Item.Cells[7].Text=="0")
			{
				e.Item.ForeColor=Color.Red;
			}
			
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			this.Session["bsscjdprintpage"] = e.NewPageIndex;			
			BindData();
		}

		/// <summary>
		/// Exports the course grades of the ticked students through DbFileMapDataSet under the name
		/// "xscjxxb".
		/// </summary>
		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
			string xh="";
			xh=PageCtrl.GetChkIDnew(dgData,0);
			if (xh=="")
			{
				PageCtrl.ShowMessage(this,"请选择要导出的学生!");
				return;
			}

			string sql;
			// For each grade row, cj becomes the literal '免修' for exam type '3' on courses with sj
			// '0', the matching cjlrfs name when sj is '1', and otherwise the score rounded to an
			// integer.
			sql="  select a.xh,xm=(select xm from xj where xh=a.xh),a.kcbh,b.kcmc,b.kczxs,a.xxxq,case when a.kslx='3' and (select sj from py_kc where kcbh=a.kcbh)='0' then '免修' ";
			sql=sql+" when (select sj from py_kc where kcbh=a.kcbh)='1' then (select mc from cjlrfs where lrcj=a.cj) when (select sj from py_kc where kcbh=a.kcbh)='0' and kslx<>'3' then convert(varchar,convert(int,round(a.cj,0))) end cj,   ";
			// kcxf is set by the course's jlcs. For jlcs 2, the row in the earliest term in which
			// the student reached the pass mark gets 0; that pass mark defaults to 60 when the
			// threshold is null. For jlcs 3, credit is kept only on the latest of exactly three
			// attempts, and fewer than three attempts give 0.
			sql=sql+" case when (a.kcbh in(select kcbh from py_kc where jlcs=2) and a.xxxq=(select min(xxxq) from py_cj where xh=a.xh and cj>=(case when a.xwk='1' then (select isnull(xwkjgcj,'60') from py_kc where kcbh=a.kcbh) else (select isnull(fxwkjgcj,'60') from py_kc where kcbh=a.kcbh) end)";
			sql=sql+"  and kcbh in(select kcbh from py_kc where jlcs=2) )) then 0  ";
			sql=sql+" when isnull(b.jlcs,0)=3  and (select count(*) from py_cj where xh=a.xh and kcbh=a.kcbh)<3  then 0 ";
			sql=sql+" when isnull(b.jlcs,0)=3  and (select count(*) from py_cj where xh=a.xh and kcbh=a.kcbh)=3  and a.xxxq=(select max(xxxq) from py_cj where xh=a.xh and kcbh=a.kcbh) then a.kcxf ";
			sql=sql+" when isnull(b.jlcs,0)=3  and (select count(*) from py_cj where xh=a.xh and kcbh=a.kcbh)=3  and a.xxxq !=(select max(xxxq) from py_cj where xh=a.xh and kcbh=a.kcbh) then 0 else a.kcxf end kcxf,   ";
			sql=sql+" isnull(xwk,'0') xwk ,cjsx=(select cjsx from dm_cjsx where cjsxm=a.kslx)   from py_cj a,py_kc b where a.kcbh=b.kcbh and  a.xh in ("+QuoteIdList(xh)+")  ";

			 PageCtrl.DbFileMapDataSet(this.Page,sql,"xscjxxb");

		}

		/// <summary>
		/// Rebuilds the comma-separated ID list as quoted SQL literals. Each item is trimmed, one
		/// pair of surrounding quotes is removed with doubled quotes inside it undone, and the
		/// result is wrapped again with any inner quote doubled. For example, "a, 'b',c'd" becomes
		/// "'a','b','c''d'", and an empty input gives "''".
		/// </summary>
		private static string QuoteIdList(string ids)
		{
			string[] parts = ids.Split(',');
			for (int i = 0; i < parts.Length; i++)
			{
				string id = parts[i].Trim();
				if (id.Length >= 2 && id.StartsWith("'") && id.EndsWith("'"))
					id = id.Substring(1, id.Length - 2).Replace("''", "'");
				parts[i] = "'" + id.Replace("'", "''") + "'";
			}
			return string.Join(",", parts);
		}
	}
}
