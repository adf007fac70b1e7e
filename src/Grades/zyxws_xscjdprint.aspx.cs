/*
 * Selects students whose xsfl starts with '2' or '4' by student-number range, yx, zy and xslb. The
 * checked rows can be sent to a print window or passed to PageCtrl.DbFileMapDataSet. Nothing is
 * listed until the query button is pressed with at least one criterion filled. Page and sort are
 * kept in session keys prefixed zyxws_xscjdprint, and every handler rebinds through BindData.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;

namespace Gmis.Grades
{
	/// <summary>
	/// zyxws_xscjdprint 的摘要说明。
	/// </summary>
	public class zyxws_xscjdprint : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.TextBox txtbxh;
		protected System.Web.UI.WebControls.TextBox txtexh;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected Gmis.SearchYxZy1 SearchYxZy1;
		protected System.Web.UI.WebControls.DropDownList drpcjdlb;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected Gmis.SearchZyxwsXslb SearchZyxwsXslb1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack) 
			{
				BindDrop();
			}
		}
		private void BindDrop()
		{
			this.SearchYxZy1.BindDrop(true);
			SearchZyxwsXslb1.BindDrop(true);
		}

		private void BindData()
		{
			DataView objds;
			objds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL(false)).Tables[0].DefaultView;
			lblNum.Text="(共:"+objds.Table.Rows.Count.ToString()+"人)";
			pager.PageSize=14;
			pager.RecordCount=objds.Count;
			pager.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["zyxws_xscjdprintpage"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			// The pager uses the stored one-based number and the grid uses one less, so a stored 2
			// shows grid index 1.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["zyxws_xscjdprintpage"],"1").ToString())-1;
			objds.Sort=ts.IsNull(this.Session["zyxws_xscjdprintsort"],"").ToString();
			// The grid's page size comes from sPageSize, while the pager's page size is set to 14
			// above.
			dgData.PageSize=int.Parse(sPageSize);
			dgData.DataSource=objds;
			// If the stored page is out of range for the new result, the bind throws and is
			// retried once at the grid's last page.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}

		public string BuildSQL(bool status)
		{
			string strSql;
			// When status is true the name stays plain. When it is false, xm is wrapped in a link
			// that opens student_info1.aspx for that xh, and its quotes are doubled because the
			// markup is built inside an SQL literal.
			if(status)
				strSql="select a.xh,xm,";
			else
				strSql="select a.xh,'<a href=# onclick=javascript:window.open(''"+UrlBase+"/xjgl/student_info1.aspx?studentid='+a.xh+'&Action=view'','''',''toolbar=yes,scrollbar=yes;status=yes,resizable=yes'') >'+xm+'</a>' xm,";
			// xf sums kcxf over all of the student's py_cj rows, while xf1 sums only the rows with
			// xwk '1'. Style 120 cut to ten characters gives rxrq as yyyy-mm-dd.
			strSql+="convert(varchar(10),a.rxrq,120) rxrq,xf=(select sum(kcxf) from py_cj where py_cj.xh=a.xh),xf1=(select sum(kcxf) from py_cj where";
			strSql+=" py_cj.xh=a.xh and xwk='1'),b.xsmc from xj a left join py_xs b on a.yxsh=b.xsbh where left(a.xsfl,1) in('2','4')";
			// A start number alone matches exactly, and an end number without a start is ignored.
			// Start and end together form an inclusive range compared as text, so with start
			// '2005001' and end '2005009' the number '20050010' also falls inside.
			if(txtbxh.Text!="")
			{
				if(txtexh.Text.Trim()=="")
					strSql+=" and a.xh='"+txtbxh.Text.Trim().Replace("'","''")+"'";
				else
					strSql=strSql+" and a.xh >='"+txtbxh.Text.Trim().Replace("'","''")+"' and a.xh<='"+txtexh.Text.Trim().Replace("'","''")+"'";
			}
			if(this.SearchYxZy1.yxValue!="")
				strSql+=" and a.yxsh='"+this.SearchYxZy1.yxValue.Replace("'","''") + "'";
			if(this.SearchYxZy1.zyValue!="")
				strSql+=" and a.zydm='"+this.SearchYxZy1.zyValue.Replace("'","''") + "'";
			if(SearchZyxwsXslb1.xslbValue!="")
				strSql+=" and a.xslb='"+SearchZyxwsXslb1.xslbValue.Replace("'","''")+"'";
			return strSql;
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
			this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
			this.Load += new System.EventHandler(this.Page_Load);
        }
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.Session["zyxws_xscjdprintpage"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");			
			}
		}
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			if(ts.IsNull(this.Session["zyxws_xscjdprintsort"],"").ToString()==e.SortExpression)
				this.Session["zyxws_xscjdprintsort"]=e.SortExpression+" desc";
			else
				this.Session["zyxws_xscjdprintsort"]=e.SortExpression;
			BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{ 
			// At least one filter must be filled; the number boxes are tested after trimming.
			if(txtbxh.Text.Trim()==""&&txtexh.Text.Trim()==""&&this.SearchYxZy1.yxValue==""&&this.SearchYxZy1.zyValue==""&&SearchZyxwsXslb1.xslbValue=="")
				PageCtrl.ShowMessage(this,"请输入查询条件!");
			else
				BindData();
		}

		private void linkPrint_Click(object sender, System.EventArgs e)
		{
			string strReceiveID="";
			strReceiveID=PageCtrl.GetChkID(dgData);
			string[] ReceiveArray=strReceiveID.Split(',');
			// For the report type compared below, each selected id is looked up in db_msxsxx, and
			// a NULL msjg counts as '2'. A result of '0' or '2' stops the whole print, with
			// nothing stored in session. The message takes the student number from the grid row at
			// the same position i as the id.
			for(int i=0;i<ReceiveArray.Length;i++)
			{	
				if(drpcjdlb.SelectedValue=="答辩")
				{
					string stat=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select isnull(msjg,'2') msjg FROM db_msxsxx where xh='"+ReceiveArray[i].Replace("'","''")+"'"),"").ToString();
					if(stat=="0")
					{
						PageCtrl.ShowMessage(this,"学号："+dgData.Items[i].Cells[0].Text+"盲审结果未通过，答辩成绩单不能打印");
						return;
					}
					if(stat=="2")
					{
						PageCtrl.ShowMessage(this,"学号："+dgData.Items[i].Cells[0].Text+"盲审结果未返回，答辩成绩单不能打印");
						return;
					}
				}
			}
            if(strReceiveID=="")
				PageCtrl.ShowMessage(this,"请选择要打印的学生!");
			else
			{
				// The session entries are written in this request, before the startup script opens
				// GradeReportPrint.aspx, so they exist by the time that page is requested.
				this.Session["zyxwsxscjdprintid"]=strReceiveID;
				this.Session["zyxwscjddylb"]=drpcjdlb.SelectedValue;
				// zyxwsxwlx holds the picked xslb display text, or an empty string when no xslb is
				// picked.
				if(SearchZyxwsXslb1.xslbValue!="")
					this.Session["zyxwsxwlx"]=SearchZyxwsXslb1.xslbText;
				else
					this.Session["zyxwsxwlx"]="";
				this.Page.RegisterStartupScript("1","<script language=javascript>window.open('GradeReportPrint.aspx')</script>");
			}
		}
		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			this.Session["zyxws_xscjdprintpage"]=e.NewPageIndex;
			BindData();
		}
		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
			string strReceiveID;
			// The returned string is placed unchanged inside IN (...), so it must already be a
			// valid SQL list.
			strReceiveID=PageCtrl.GetChkIDnew(dgData,0);
			if(strReceiveID=="")
				PageCtrl.ShowMessage(this,"请选择要导出的学生!");
			else
			{
				// Returns one row per course with cj of 60 or more and kcbh other than '1000'. cj
				// is rounded to a whole number, except when kslx is '3', which shows a fixed text.
				// Rows are ordered by course, then by xwk descending.
				string sql="select a.xh,xm=(select xm from xj where xh=a.xh),a.kcbh,b.kcmc,xxxq,case when kslx='3' then '免修' else  convert(varchar,convert(int,round(cj,0))) end cj,a.kcxf,cjsx=(select cjsx from dm_cjsx where cjsxm=a.kslx),xwk from py_cj a join py_kc b on a.kcbh=b.kcbh where xh in ("+strReceiveID+")   and cj>=60 and a.kcbh<>'1000' order by  a.kcbh,a.xwk desc  ";
				PageCtrl.DbFileMapDataSet(this.Page,sql,"xscjxxb");
			}
		}
	}
}
