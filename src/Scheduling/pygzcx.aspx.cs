/*
 * Shows the students enrolled in one course class for a chosen term and college, and exports the
 * same list as a FoxPro table. On the first request BindDrop fills the college, term, class and
 * course lists, and BindData then runs the query from BuildSQL and binds the result to both grids.
 * Later postbacks rebind only through the handlers. List changes narrow the class list, while
 * search, refresh, class change, paging and sorting rebuild the grid. The page index and sort
 * order live in the session keys "page" and "skmdsort", so BindData reads back whatever the last
 * handler stored.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;
using LogicLayer;
using Infragistics.WebUI.UltraWebGrid;

namespace Gmis.Scheduling
{
	/// <summary>
	/// Every handler is wired in InitializeComponent, and the grid paging, sorting, row-creation
	/// and row-binding events are attached to dgData1 rather than dgData.
	/// </summary>
	public class skmdsearch1 : PageBase
	{
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DropDownList TermList;
		protected System.Web.UI.WebControls.DropDownList drobj;
		protected System.Web.UI.WebControls.DropDownList CollegeList;
		protected System.Web.UI.WebControls.Label lblCourseName;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DataGrid dgData1;
		protected System.Web.UI.WebControls.DropDownList CourseList;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;

		/// <summary>
		/// Lists and grid are bound only on the first request; on postbacks the controls keep their
		/// state and the event handlers do any rebinding.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}

		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		private static string SqlEscape(object value)
		{
			// Doubles each single quote so a value can sit inside a quoted SQL literal; for
			// example O'Neil becomes O''Neil, and null becomes an empty string.
			return value==null ? "" : value.ToString().Replace("'","''");
		}

		#region //按从业院系得到班级下拉框
		
		private void BindDrop() 
		{
			// Reads the xwhbh of the college whose xsbh equals the user's session value; when no
			// row matches, ts.IsNull turns the result into "", which differs from any non-empty
			// session value.
			string test = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xwhbh from py_xs where xsbh='"+SqlEscape(Session["Gmis_LoginUserYx"].ToString())+"'"),"").ToString();
			// An empty session value takes the else branch, which lists every college and then
			// adds the placeholder at the top.
			if(Session["Gmis_LoginUserYx"].ToString() != ""){
				// If the value differs from its own row's xwhbh, only the matching college is
				// listed; if it equals it, every college whose xwhbh is that value is listed.
				if(Session["Gmis_LoginUserYx"].ToString() != test)
				{
					// The like pattern adds no wildcard, so it matches only xsbh equal to the
					// value, unless the value itself holds % or _.
					CollegeList.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs where xsbh like '"+SqlEscape(Session["Gmis_LoginUserYx"].ToString())+"' order by xsbh").Tables[0].DefaultView;
					CollegeList.DataTextField="xsmc";
					CollegeList.DataValueField="xsbh";
					CollegeList.DataBind(); 
				}
				else
				{
					CollegeList.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs where xsbh in (select xsbh from py_xs where xwhbh='"+SqlEscape(Session["Gmis_LoginUserYx"].ToString())+"')").Tables[0].DefaultView;
					CollegeList.DataTextField="xsmc";
					CollegeList.DataValueField="xsbh";
					CollegeList.DataBind();
				}
			}
		else
		{
			CollegeList.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs order by xsbh").Tables[0].DefaultView;
			CollegeList.DataTextField="xsmc";
			CollegeList.DataValueField="xsbh";
			CollegeList.DataBind();
		}
			// The placeholder has an empty value and is inserted only for users without a college,
			// so the class query below filters on yx equal to an empty string until a college is
			// chosen.
			if (this.Session["Gmis_LoginUserYx"].ToString() == "")
				CollegeList.Items.Insert(0,new ListItem("--请选择--",""));
			//绑定学期下拉菜单
			 TermList.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct py_kkbj.termcode,termName from py_kkbj,py_tabterm b where py_kkbj.termcode=b.termcode");
			 // The class and course queries below read TermList.SelectedValue right after this
			 // bind, so they use whichever term the list shows first.
			 TermList.DataTextField="termName";
			 TermList.DataValueField="termCode";
			 TermList.DataBind();
			//绑定课程班次下拉菜单
			 drobj .DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select id,bjmc from py_kkbj where termcode='"+ SqlEscape(TermList.SelectedValue) +"' and yx='"+SqlEscape(CollegeList.SelectedValue)+"' order by bjmc");
			 drobj.DataTextField="bjmc";
			 drobj.DataValueField="id";
			 drobj.DataBind();

			// The initial course list is filtered by term only, whereas the list-change handlers
			// also filter it by college.
			PageCtrl.BindDropDown(CourseList,"select kcbh,kcbh+'  '+rtrim(kcmc) kcmc from py_kkbj where termcode='"+SqlEscape(TermList.SelectedValue)+"' order by kcbh ","kcmc","kcbh");
		}
		#endregion
		//绑定数据
		private void BindData() 
		{


			 // Any exception while reading the course name is swallowed, so the label keeps its
			 // previous text and the grid still binds.
			 try
			 {
			 lblCourseName.Text=SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select kcmc from py_kkbj where id='"+SqlEscape(drobj.SelectedValue)+"' ").ToString();
			 }
			 catch
			 {}

			DataView dv	=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0].DefaultView;
			// The count covers every row the query returns, not just the rows on the current page.
			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"条记录)";
			// Restores the page stored by dgData_PageIndexChanged; a missing key gives page 0.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["page"],"0").ToString());
			// The sort expression comes from dgData_SortCommand, such as "xh" or "xh desc"; an
			// empty string keeps the query's own order by a.xh.
			dv.Sort=ts.IsNull(this.Session["skmdsort"],"").ToString();
			dgData.PageSize=int.Parse(PageBase.sPageSize);
			// Both grids share one view, so they show the same rows in the same order; only dgData
			// gets the page index and page size set here.
			dgData.DataSource=dv;
			dgData1.DataSource=dv;
			//去除序号
			if(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xxdm from syspara").ToString()=="10504")
			dgData.Columns[4].Visible=false;
				
			//绑定
			try	{
				// A stored page index past the new page count makes DataBind throw; for example,
				// page 4 fails after the class shrinks to 25 rows with a page size of 10.
				dgData.DataBind();
				dgData1.DataBind();
			}
			catch{
				// Retries at the last page, which is index 2 in that example; only dgData is
				// rebound, and Session["page"] keeps the old value.
				dgData.CurrentPageIndex=dgData.PageCount - 1;
				dgData.DataBind();
			}

		}

		/// <summary>
		/// 构造sql
		/// </summary>
		/// <returns></returns>
		public string BuildSQL() 
		{
			string sql;

			// Two SELECTs with matching columns are joined by UNION. The first takes name and
			// college from xj for students not in xj_jxsjbxx, and the second takes them from
			// xj_jxsjbxx for students in it, so each student comes through one branch.
			sql="select  case when isnull(xklx,'0')='1' then '是' else '否' end xklx  ,a.xh,b.xm,convert(varchar,a.xksj,111)xksj,b.xm,c.xsmc,yxsh=(select xsmc from py_xs where xsbh=b.yxsh),case when a.xksj=''then '' else '' end kb,term=(select termname from py_tabterm where termcode=d.termcode ),d.bjmc,rtrim(d.kcmc) as kcmc,";
			// py_cxxsjl is matched on the concatenation xh+kcbh+xqbh; for example, xh 2020001,
			// kcbh C01 and term 3 give 2020001C013. Code 5 yields 重修, 6 yields 缓考, and anything
			// else an empty string. Each subquery must return at most one row.
			sql=sql+" case when (select isnull(bz,'') from py_cxxsjl where xh+kcbh+convert(varchar,xqbh)=a.xh+d.kcbh+convert(varchar,d.termcode))='5' then '重修'  ";
			sql=sql+" when (select isnull(bz,'') from py_cxxsjl where xh+kcbh+convert(varchar,xqbh)=a.xh+d.kcbh+convert(varchar,d.termcode))='6' then '缓考' else '' end bz ";
			sql=sql+" from py_kkbj_xkjg a left join xj b on a.xh=b.xh left join";
			// The where 1=1 lets every following filter begin with and.
			sql=sql+" py_xs c on b.yxsh=c.xsbh left join py_kkbj d on a.bjid=d.id left join py_pyjh e on a.xh=e.xh and d.kcbh=e.kcbh where 1=1";
			// Both branches filter on the same term and class id, so a class list with no
			// selection gives id '' and no rows.
			sql=sql+" and d.termCode='"+SqlEscape(TermList.SelectedValue)+"' and d.id='"+SqlEscape(ts.IsNull(drobj.SelectedValue,""))+"' and a.xh not in(select xh from xj_jxsjbxx)";
			sql=sql+" UNION ";
			sql=sql+" select  case when isnull(xklx,'0')='1' then '是' else '否' end xklx  ,a.xh,b.xm,convert(varchar,a.xksj,111)xksj,b.xm,c.xsmc,yxsh=(select xsmc from py_xs where xsbh=b.yxsh),case when a.xksj=''then '' else '' end kb, term=(select termname from py_tabterm where termcode=d.termcode ),d.bjmc,rtrim(d.kcmc) as kcmc,";
			sql=sql+" case when (select isnull(bz,'') from py_cxxsjl where xh+kcbh+convert(varchar,xqbh)=a.xh+d.kcbh+convert(varchar,d.termcode))='5' then '重修'  ";
			sql=sql+" when (select isnull(bz,'') from py_cxxsjl where xh+kcbh+convert(varchar,xqbh)=a.xh+d.kcbh+convert(varchar,d.termcode))='6' then '缓考' else '' end bz ";
			sql=sql+" from py_kkbj_xkjg a left join xj_jxsjbxx b on a.xh=b.xh left join";
			sql=sql+" py_xs c on b.yxsh=c.xsbh left join py_kkbj d on a.bjid=d.id left join py_pyjh e on a.xh=e.xh and d.kcbh=e.kcbh where 1=1";
			// UNION drops rows that match in every column, and the final order by sorts the
			// combined result by student number.
			sql=sql+" and d.termCode='"+SqlEscape(TermList.SelectedValue)+"' and d.id='"+SqlEscape(ts.IsNull(drobj.SelectedValue,""))+"' and a.xh in(select xh from xj_jxsjbxx) order by a.xh";
							return sql;
		}
		#region web 窗体设计器生成的代码
		/// <summary>
		/// Attaches every event handler, including Page_Load, before base.OnInit runs; without this
		/// call no button, list or grid event reaches this class.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是ASP.NET Web 窗体设计器所必需的。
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
			this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.dgData1.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData1.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData1.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.CollegeList.SelectedIndexChanged += new System.EventHandler(this.droyx_SelectedIndexChanged);
			this.TermList.SelectedIndexChanged += new System.EventHandler(this.droxq_SelectedIndexChanged);
			this.CourseList.SelectedIndexChanged += new System.EventHandler(this.drpkcmc_SelectedIndexChanged);
			this.drobj.SelectedIndexChanged += new System.EventHandler(this.drobj_SelectedIndexChanged);
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		//刷新
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Rebuilds the grid from the current list selections, keeping the page and sort stored
			// in the session.
			BindData();
		}
		//页码改变
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// BindData reads Session["page"], so storing the new index here is what moves the
			// grid; the value also stays for later binds.
			Session["page"]=e.NewPageIndex;
			BindData();
		}
		//转色
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{	
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// highlight.
			if (e.Item.ItemIndex >=0)
				{
					e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
					e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
				}		
		}
		//排序
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice flips it to descending, "xh" then "xh desc"; a third
			// click finds "xh desc" unequal to "xh" and returns to "xh".
			if (ts.IsNull(this.Session["skmdsort"],"").ToString()==e.SortExpression)
				this.Session["skmdsort"]=e.SortExpression+" desc";
			else
				this.Session["skmdsort"]=e.SortExpression;
			BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();//绑定数据
		}

		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
			// Passes the selected class id to the print page in the query string.
			string url="skmdsearchprint.aspx?bj="+drobj.SelectedValue.ToString();
			// Writes an inline script into the response that opens the print page in a new window.
			Response.Write("<script language=javascript>window.open('"+url+"')</script>"); 
		}

		//绑定开课班级
		private void droxq_SelectedIndexChanged(object sender, System.EventArgs e)
		{
				// The course list is refilled first, so the class query on the next line reads
				// CourseList after its new items are in place.
				PageCtrl.BindDropDown(CourseList,"select kcbh,kcbh+'  '+rtrim(kcmc) kcmc from py_kkbj where termcode='"+SqlEscape(TermList.SelectedValue)+"' and yx='"+SqlEscape(CollegeList.SelectedValue)+"' order by kcbh ","kcmc","kcbh");
				PageCtrl.BindDropDown(drobj,"select bjmc,id from py_kkbj where yx='"+SqlEscape(CollegeList.SelectedValue)+"' and termcode='"+SqlEscape(TermList.SelectedValue)+"' and kcbh='"+SqlEscape(CourseList.SelectedValue)+"'  order by bjmc ","bjmc","id");
		}

		private void droyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
				// Follows the same order as a term change: courses first, then classes for the
				// selected course.
				PageCtrl.BindDropDown(CourseList,"select kcbh,kcbh+'  '+rtrim(kcmc) kcmc from py_kkbj where termcode='"+SqlEscape(TermList.SelectedValue)+"' and yx='"+SqlEscape(CollegeList.SelectedValue)+"' order by kcbh ","kcmc","kcbh");
				PageCtrl.BindDropDown(drobj,"select bjmc,id from py_kkbj where yx='"+SqlEscape(CollegeList.SelectedValue)+"' and termcode='"+SqlEscape(TermList.SelectedValue)+"' and kcbh='"+SqlEscape(CourseList.SelectedValue)+"'  order by bjmc ","bjmc","id");
		}



		/// <summary>
		/// Only choosing a class reloads the grid; term, college and course changes just refill the
		/// lists.
		/// </summary>
		private void drobj_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_ItemDataBound(object sender,DataGridItemEventArgs e)
		{
			
			
			// Takes the first cell's text as the xh and runs one query per bound item; a qfbj of
			// "1" colours the whole row red.
			if(ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select qfbj from xj where xh='"+SqlEscape(e.Item.Cells[0].Text)+"'"),"").ToString() == "1")
			{
				e.Item.ForeColor = Color.Red;
			}
		}

		/// <summary>
		/// 导出到dbf文件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			// Uses the same two-branch union as BuildSQL but selects only xh, xm, xsmc, xwk and
			// bz, which become the columns of the exported table.
			string sql="select a.xh,b.xm,c.xsmc,";
				sql=sql+" case when isnull(xklx,'0')='1' then '是' else '否' end xwk  ,";
				sql=sql+" case when (select isnull(bz,'') from py_cxxsjl where xh+kcbh+convert(varchar,xqbh)=a.xh+d.kcbh+convert(varchar,d.termcode))='5' then '重修'  ";
				sql=sql+" when (select isnull(bz,'') from py_cxxsjl where xh+kcbh+convert(varchar,xqbh)=a.xh+d.kcbh+convert(varchar,d.termcode))='6' then '缓考' else '' end bz ";
				sql=sql+" from py_kkbj_xkjg a left join xj b on a.xh=b.xh left join";
				sql=sql+" py_xs c on b.yxsh=c.xsbh left join py_kkbj d on a.bjid=d.id left join py_pyjh e on a.xh=e.xh and d.kcbh=e.kcbh where 1=1";
				sql=sql+" and d.termCode='"+SqlEscape(TermList.SelectedValue)+"' and d.id='"+SqlEscape(ts.IsNull(drobj.SelectedValue,""))+"' and a.xh not in(select xh from xj_jxsjbxx)";
				sql=sql+" UNION ";
				sql=sql+" select a.xh,b.xm,c.xsmc, case when isnull(xklx,'0')='1' then '是' else '否' end xwk  , ";
				sql=sql+" case when (select isnull(bz,'') from py_cxxsjl where xh+kcbh+convert(varchar,xqbh)=a.xh+d.kcbh+convert(varchar,d.termcode))='5' then '重修'  ";
				sql=sql+" when (select isnull(bz,'') from py_cxxsjl where xh+kcbh+convert(varchar,xqbh)=a.xh+d.kcbh+convert(varchar,d.termcode))='6' then '缓考' else '' end bz ";
				sql=sql+" from py_kkbj_xkjg a left join xj_jxsjbxx b on a.xh=b.xh left join";
				sql=sql+" py_xs c on b.yxsh=c.xsbh left join py_kkbj d on a.bjid=d.id left join py_pyjh e on a.xh=e.xh and d.kcbh=e.kcbh where 1=1";
				sql=sql+" and d.termCode='"+SqlEscape(TermList.SelectedValue)+"' and d.id='"+SqlEscape(ts.IsNull(drobj.SelectedValue,""))+"' and a.xh in(select xh from xj_jxsjbxx) order by a.xh";
			
				// Each export writes xxmdtj.dbf into a new folder of its own under ../out, so exports
				// do not share a file.
				string exportDir=Guid.NewGuid().ToString("N");
				// The folder name is a Guid in "N" format, 32 hex digits. Server.MapPath resolves
				// ../out relative to this page, while the link below uses PageBase.UrlBase plus
				// /out, so both must name the same folder.
				System.IO.Directory.CreateDirectory(Server.MapPath("../out/"+exportDir+"/"));
				LogicLayer.DbFileMapDataSet dbMap = new LogicLayer.DbFileMapDataSet(Server.MapPath("../out/"+exportDir+"/"), "xxmdtj",DbFileMapDataSet.TableType.FoxPro);
				// 加载目标数据
				DataSet TargetDataset = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,sql);
				string rest="";
				// Convert reports success as a bool; only on success is the file opened in a new
				// window, otherwise a message is shown.
				if (dbMap.Convert(TargetDataset))
				{
				rest=PageBase.UrlBase +"/out/"+exportDir+"/xxmdtj.dbf";
				Response.Write("<script language=javascript>window.open('"+rest+"')</script>"); 
				}
				else
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
		}


		private void drpkcmc_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A course change refills only the class list; the grid waits for a class change or a
			// search.
			PageCtrl.BindDropDown(drobj,"select bjmc,id from py_kkbj where yx='"+SqlEscape(CollegeList.SelectedValue)+"' and termcode='"+SqlEscape(TermList.SelectedValue)+"' and kcbh='"+SqlEscape(CourseList.SelectedValue)+"'  order by bjmc ","bjmc","id");
		}
	}
}
