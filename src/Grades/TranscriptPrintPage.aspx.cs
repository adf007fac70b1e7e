/*
 * Lists students filtered by student type, the department and major selector, grade and a serial
 * range in a paged, sortable grid, then prints transcripts or exports course grades for the
 * checked rows. BindData does all querying and reads the page index and sort expression from
 * session, so the paging and sorting handlers write session first and then rebind. Printing checks
 * the selected students, stores their numbers and the report type in session, and opens a print
 * page chosen by the syspara code and CheckBox1.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Infragistics.WebUI;
using Infragistics.WebUI.WebDataInput;
using Infragistics.WebUI.UltraWebGrid;
using System.Data;
using System.Data.SqlClient;
using Nsoft.Common;
using Wuqi.Webdiyer;
using GmisData;

namespace Gmis.Grades
{
	public class TranscriptPrintPage : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.HyperLink lnkExit;		
		
		protected System.Web.UI.WebControls.DataGrid dgData;
		
		protected System.Web.UI.WebControls.TextBox StartSerialTextBox;
		protected System.Web.UI.WebControls.TextBox txtexh;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;

		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected System.Web.UI.WebControls.DropDownList ReportTypeDropDown;
		
		protected AspNetPager pager;
		protected System.Web.UI.WebControls.DropDownList GradeDropDown;


		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		
		protected System.Web.UI.WebControls.CheckBox CheckBox1;
		
		protected System.Web.UI.WebControls.DropDownList StudentTypeDropDown;
		
		protected SearchYxZy SearchYxZy1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!this.Page.IsPostBack)
			{
				// Filling the grade list only on the first request keeps the user's selection
				// across postbacks.
				BindDrop();
			}
		}

		private void BindDrop()
		{
			SearchYxZy1.BindDrop(false);

			//年级
			GradeDropDown.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct nj from xj order by nj desc").Tables[0].DefaultView;
			// Grade text and value are both the distinct nj values from xj, newest first.
			GradeDropDown.DataTextField="nj";
			GradeDropDown.DataValueField="nj";
			GradeDropDown.DataBind();

		}

		private void BindData()
		{
			SqlParameter[] parms = new SqlParameter[6];
			parms[0] = new SqlParameter("@fl",SqlDbType.VarChar);
			parms[1] = new SqlParameter("@yx",SqlDbType.VarChar);
			parms[2] = new SqlParameter("@zy",SqlDbType.VarChar);
			parms[3] = new SqlParameter("@nj",SqlDbType.VarChar);
			parms[4] = new SqlParameter("@qsxh",SqlDbType.VarChar);
			parms[5] = new SqlParameter("@jzxh",SqlDbType.VarChar);			

			parms[0].Value=StudentTypeDropDown.SelectedValue.ToString();
			// An empty department or major is sent as '%' instead of an empty string.
			if (SearchYxZy1.yxValue!="")
				parms[1].Value=SearchYxZy1.yxValue;
			else
				parms[1].Value="%";

			if (SearchYxZy1.zyValue!="")
				parms[2].Value=SearchYxZy1.zyValue;
			else
				parms[2].Value="%";

			parms[3].Value=GradeDropDown.SelectedValue;
			// A blank serial box leaves its parameter without a value rather than sending an empty
			// string.
			if (StartSerialTextBox.Text.Trim()!="")	parms[4].Value=StartSerialTextBox.Text;
			if (txtexh.Text.Trim()!="")	parms[5].Value=txtexh.Text;

			DataView dv=new DataView();

			// A xxdm() result of "10488" selects a different stored procedure and, further down,
			// shows grid columns 10 and 11.
			if (xxdm()=="10488")
				dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_xszcjcxdy_proc_whkj",parms).Tables[0].DefaultView;
			else
				dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_xszcjcxdy_proc",parms).Tables[0].DefaultView;

			lblNum.Text = "(共:"+dv.Table.Rows.Count+"人)";

			pager.PageSize=10;
			pager.RecordCount = dv.Count;
			// The session value is taken as the pager's 1-based page and defaults to 1 when unset;
			// session 3 gives pager page 3 and grid index 2.
			pager.CurrentPageIndex = int.Parse(ts.IsNull(this.Session["ssscjdprintpage"],"1").ToString());
			pager.CustomInfoText = "记录总数：<font color='blue'><b>"+pager.RecordCount+"</b></font>";
			pager.CustomInfoText += " 总页数：<font color='blue'><b>"+pager.PageCount+"</b></font>";
			pager.CustomInfoText += " 当前页：<font color='red'><b>"+pager.CurrentPageIndex+"</b></font>";
			pager.CustomInfoText += " 每页：<font color='blue'><b>"+pager.PageSize+"</b></font>条记录";
			dgData.CurrentPageIndex = int.Parse(ts.IsNull(this.Session["ssscjdprintpage"],"1").ToString()) - 1;	
			// An unset sort becomes an empty string, which leaves the view unsorted.
			dv.Sort=ts.IsNull(this.Session["ssscjdprintsort"],"").ToString();
			dgData.DataSource=dv;
			try
			{
				// A stored page beyond the new result makes DataBind throw, and the catch moves to
				// the last page. For example, stored page 5 with a result of 2 pages fails at
				// index 4 and rebinds at index 1.
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}

			// Visibility is set on every bind in both branches, so columns 10 and 11 never keep a
			// setting from an earlier postback.
			if (xxdm() == "10488")
			{
				dgData.Columns[10].Visible = true;
				dgData.Columns[11].Visible = true;
			}
			else
			{
				dgData.Columns[10].Visible = false;
				dgData.Columns[11].Visible = false;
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
			this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
			this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
			this.dgData.ItemCreated+=new DataGridItemEventHandler(dgData_ItemCreated);
			this.dgData.PageIndexChanged += new DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand +=new DataGridSortCommandEventHandler(dgData_SortCommand);
			this.dgData.ItemDataBound+=new DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.pager.PageChanged+=new PageChangedEventHandler(pager_PageChanged);
			this.cmdQuery.ServerClick +=new ImageClickEventHandler(cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			this.BindData();
		}
	
		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// The index goes into session before rebinding because BindData reads the page only
			// from there.
			this.Session["ssscjdprintpage"] = e.NewPageIndex;
			BindData();
		}

		private void dgData_ItemCreated(object sender,DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex >= 0)
			{
				// ItemIndex is -1 for header, footer and pager rows, so only data rows get the
				// hover colour.
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			//switch排序规则 - 升序 | 降序
			if (ts.IsNull(this.Session["ssscjdprintsort"],"").ToString()==e.SortExpression)this.Session["ssscjdprintsort"]=e.SortExpression+" desc";
			else this.Session["ssscjdprintsort"]=e.SortExpression;
			this.BindData();
		}

		private void cmdQuery_ServerClick(object sender,ImageClickEventArgs e)
		{
			this.BindData();
		}


		private void linkPrint_Click(object sender, System.EventArgs e)
		{
			string ChkID="";
			ChkID=PageCtrl.GetChkID(dgData);

			//传学号参数
			string[] sChkId;
			string sOption="";
			sOption=ChkID.ToString();
			// Selected numbers arrive as one comma-separated string and are checked one at a time.
			sChkId=sOption.Split(',');
			for (int i=0;i<sChkId.Length;i++)
			{
				if (ReportTypeDropDown.SelectedValue=="答辩")			
				{
					//判断是否为盲审通过
					string strMsjg=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select isnull(msjg,'2') msjg FROM db_msxsxx where xh=@xh",new SqlParameter[]{new SqlParameter("@xh",sChkId[i])}),"").ToString();
					// For the defense report, msjg "0" blocks printing as failed blind review.
					// "2", which also replaces a null msjg, blocks it as not yet returned. The
					// first blocked student stops the whole print.
					if (strMsjg=="0")
					{
						PageCtrl.ShowMessage(this,"学号："+sChkId[i].ToString()+"盲审结果未通过，答辩成绩单不能打印");
						return;
					}
					if(strMsjg=="2")
					{
						PageCtrl.ShowMessage(this,"学号："+sChkId[i].ToString()+"盲审结果未返回，答辩成绩单不能打印");
						return;
					}
				}
			}

			// When syspara cjxz is 0, a checked row whose cell 9 is "0" blocks the defense report;
			// ItemDataBound paints those rows red.
			if (PageCtrl.ExecuteScalar(" select isnull(cjxz,0) from syspara ")=="0" && ReportTypeDropDown.SelectedValue=="答辩")
			{
				for (int i=0;i<dgData.Items.Count;i++)
				{
					CheckBox chkSel;
					chkSel=(CheckBox)dgData.Items[i].FindControl("chkSel");
					if (dgData.Items[i].Cells[9].Text=="0" && chkSel.Checked)
					{
						PageCtrl.ShowMessage(this,"学号："+dgData.Items[i].Cells[0].Text+"的学生己修学分不够或未开题，成绩单不能打印");
						return;
					}
				}
			}

			if(ChkID=="")
				PageCtrl.ShowMessage(this,"请选择要打印的学生!");
			else
			{
				// Selected numbers and report type are placed in session before the startup script
				// opens the print window.
				this.Session["ssscjdprintid"]=ChkID;
				this.Session["ssscjddylb"]=ReportTypeDropDown.SelectedValue;
				//按学校代码选择不同的打印格式

                if (SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, " select isnull(xxdm,0) xxdm from syspara ").ToString() == "10759")
					this.Page.RegisterStartupScript("1","<script language=javascript>window.open('ssscjdprintshz.aspx')</script>");
                else if (SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, " select isnull(xxdm,0) xxdm from syspara ").ToString() ==  "10316")
					this.Page.RegisterStartupScript("1","<script language=javascript>window.open('ssscjdprint1_zgyk.aspx')</script>");
				else if(CheckBox1.Checked)
					this.Page.RegisterStartupScript("1","<script language=javascript>window.open('ssscjdprint1_qrz.aspx')</script>");
				else					
					this.Page.RegisterStartupScript("1","<script language=javascript>window.open('ssscjdprint1.aspx')</script>");
			}
		}



		private void dgData_ItemDataBound(object sender,DataGridItemEventArgs e)
		{
			// Cell 9 of "0" marks the same rows that the defense-print check rejects.
			if (e.Item.Cells[9].Text=="0")
				e.Item.ForeColor=System.Drawing.Color.Red;
		}
		
		private void pager_PageChanged(object src, PageChangedEventArgs e)
		{
			// As with the grid's own paging, the index is saved to session before BindData reads
			// it.
			this.Session["ssscjdprintpage"]=e.NewPageIndex;
			BindData();
		}

		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
			string ChkID="";
			ChkID=PageCtrl.GetChkIDnew(dgData,0);//勾选学生

			if(ChkID=="")
				PageCtrl.ShowMessage(this,"请选择要导出的学生!");
			else
			{
				// The grade column shows '免修' for kslx 3 on courses with sj 0, and the cjlrfs name
				// for sj 1. For sj 0 with any other kslx it shows the grade rounded to an integer.
				string sql="  select a.xh,xm=(select xm from xj where xh=a.xh),a.kcbh,b.kcmc,b.kczxs,a.xxxq,case when a.kslx='3' and (select sj from py_kc where kcbh=a.kcbh)='0' then '免修' "; 
				sql +=" when (select sj from py_kc where kcbh=a.kcbh)='1' then (select mc from cjlrfs where lrcj=a.cj) when (select sj from py_kc where kcbh=a.kcbh)='0' and kslx<>'3' then convert(varchar,convert(int,round(a.cj,0))) end cj,   ";
				// Credits are 0 when the course has jlcs 2 and this record's term is the student's
				// earliest term passing any jlcs 2 course. The pass mark is xwkjgcj for xwk '1',
				// otherwise fxwkjgcj, with '60' when null.
				sql +=" case when (a.kcbh in(select kcbh from py_kc where jlcs=2) and a.xxxq=(select min(xxxq) from py_cj where xh=a.xh and cj>=(case when a.xwk='1' then (select isnull(xwkjgcj,'60') from py_kc where kcbh=a.kcbh) else (select isnull(fxwkjgcj,'60') from py_kc where kcbh=a.kcbh) end)";
				sql +="  and kcbh in(select kcbh from py_kc where jlcs=2) )) then 0  ";
				// For jlcs 3, a student with fewer than three records gets 0. With exactly three,
				// only the latest term's record keeps kcxf. Every other case keeps kcxf.
				sql +=" when isnull(b.jlcs,0)=3  and (select count(*) from py_cj where xh=a.xh and kcbh=a.kcbh)<3  then 0 ";
				sql +=" when isnull(b.jlcs,0)=3  and (select count(*) from py_cj where xh=a.xh and kcbh=a.kcbh)=3  and a.xxxq=(select max(xxxq) from py_cj where xh=a.xh and kcbh=a.kcbh) then a.kcxf ";
				sql +=" when isnull(b.jlcs,0)=3  and (select count(*) from py_cj where xh=a.xh and kcbh=a.kcbh)=3  and a.xxxq !=(select max(xxxq) from py_cj where xh=a.xh and kcbh=a.kcbh) then 0 else a.kcxf end kcxf,   ";
				// The checked numbers from GetChkIDnew are placed directly in the IN list.
				sql +=" isnull(xwk,'0') xwk ,cjsx=(select cjsx from dm_cjsx where cjsxm=a.kslx)   from py_cj a,py_kc b where a.kcbh=b.kcbh and  a.xh in (" + ChkID + ")  ";

							
				// The assembled query and the name "xscjxxb" are handed to DbFileMapDataSet for
				// the export.
				PageCtrl.DbFileMapDataSet(this.Page,sql,"xscjxxb");
			}
		}


	}
}
