/*
 * Shows the students enrolled in one course class that the logged-in user teaches, filtered by
 * term and class. BindDrop fills the department, term and class lists, and BindData runs the query
 * from BuildSQL into two grids: the paged dgData and dgData1, which is used for export. The page
 * number and sort order are kept in Session, so each paging, sort or filter event only updates
 * Session or a list and then calls BindData again. Changing the term or department reloads the
 * class list. Each bound dgData row runs its own lookup to decide whether to colour the row red.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;

using Nsoft.Common;

namespace Gmis.Scheduling
{
	/// <summary>
	/// skmd 的摘要说明。
	/// </summary>
	public class skmdsearch : PageBase
	{
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		
		protected System.Web.UI.WebControls.DropDownList TermDrop;
		protected System.Web.UI.WebControls.DataGrid dgData;
		
		protected System.Web.UI.WebControls.DropDownList drobj;
		protected System.Web.UI.WebControls.DropDownList DepartmentDrop;
		protected System.Web.UI.WebControls.Label CourseNameLabel;
		/// <summary>
		/// Bound to the same view as dgData; lnkToExcel exports this grid's columns.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgData1;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;

		private void Page_Load(object sender, System.EventArgs e)
		{	

			// On postbacks the lists keep their view-state selections, and the event handlers
			// rebind. BindDrop must run first because BindData reads the selected term and class.
			if(!IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}
		//转义SQL字符串中的单引号
		private static string SqlText(object value)
		{
			// Doubles single quotes so a value can sit inside a quoted SQL literal, e.g. a'b
			// becomes a''b.
			return ts.IsNull(value,"").ToString().Replace("'","''");
		}
		//显示下拉列表框
		private void BindDrop()
		{
			///选择允许查看的院系
			DepartmentDrop.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs where xsbh in (select distinct yx from py_kkbj where zjjsbh='"+SqlText(Session["Gmis_LoginUserId"])+"')   order by xsbh").Tables[0].DefaultView;
			DepartmentDrop.DataTextField ="xsmc";
			DepartmentDrop.DataValueField="xsbh";
			DepartmentDrop.DataBind();
			// The blank prompt item is added only when this session value is an empty string;
			// otherwise the first department is preselected.
			if(Session["Gmis_LoginUserYx"].ToString()=="")
				DepartmentDrop.Items.Insert(0,new ListItem("--请选择--",""));
			///学期
			TermDrop.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct py_kkbj.termcode,termName from py_kkbj,py_tabterm b where py_kkbj.termcode=b.termcode order by py_kkbj.termcode desc");
            TermDrop.DataTextField="termName";
            TermDrop.DataValueField="termCode";
			TermDrop.DataBind();
			//课程班
			drobj.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select id,bjmc from py_kkbj where termcode='"+SqlText(TermDrop.SelectedValue)+"' and zjjsbh='"+SqlText(Session["Gmis_LoginUserId"])+"' order by bjmc");
			drobj.DataTextField="bjmc";
			drobj.DataValueField="id";
			drobj.DataBind();
		}
		//重新进行数据绑定
		private void BindData()
		{
			// Any failure of the course-name lookup is swallowed, for example when no class is
			// selected, and the label keeps its earlier text.
			try
			{
				//绑定课程名称
				CourseNameLabel.Text=SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select kcmc from py_kkbj where id='"+SqlText(drobj.SelectedValue)+"' ").ToString();
			}
			catch
			{}
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0].DefaultView;
			// Counts every row of the result, not just the rows on the current page.
			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"条记录)";
			// The page index stored by dgData_PageIndexChanged is restored here, defaulting to 0.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString());
			// Applies the expression stored by dgData_SortCommand, e.g. "xh desc"; an empty value
			// leaves the query order.
			dv.Sort=ts.IsNull(Session["skmdsort"],"").ToString();
			dgData.PageSize=int.Parse(sPageSize);
			dgData.DataSource=dv;
            this.dgData1.DataSource = dv;
			try
			{
				dgData.DataBind();
                dgData1.DataBind();
			}
			catch
			{
				// Falls back to the last page when the stored index is out of range, for example
				// after the filter has shrunk the result. dgData1 is rebound here as well.
				dgData.CurrentPageIndex = dgData.PageCount - 1;
				dgData.DataBind();
				dgData1.DataBind();
			}
		}
		///绑定datagrid控件的SQL语句

		public string BuildSQL()
		{
			// Two selects joined by union. The first takes students whose xh is not in xj_jxsjbxx
			// and reads their details from xj. The second takes students whose xh is in xj_jxsjbxx
			// and reads their details from that table. Union also removes duplicate rows.
			string sql="select  case when isnull(xklx,'0')='1' then '是' else '否' end xklx  ,a.xh,b.xm,convert(varchar,a.xksj,111)xksj,b.xm,c.xsmc,b.yxsh,case when a.xksj=''then '' else ''" +
				" end kb,term=(select termname from py_tabterm where termcode=d.termcode )"+
				",d.bjmc,rtrim(d.kcmc) as kcmc, ";

            // bz matches py_cxxsjl on concatenated keys, e.g. xh A1, kcbh K2, term 3 gives A1K23.
            // Code '5' maps to 重修, '6' to 缓考, and anything else to an empty string. Each subquery
            // must return at most one row for the comparison to run.
            sql += " case when (select isnull(bz,'') from py_cxxsjl where xh+kcbh+convert(varchar,xqbh)=a.xh+d.kcbh+convert(varchar,d.termcode))='5' then '重修'  "; 
            sql += " when (select isnull(bz,'') from py_cxxsjl where xh+kcbh+convert(varchar,xqbh)=a.xh+d.kcbh+convert(varchar,d.termcode))='6' then '缓考' else '' end bz";

			sql+=" from py_kkbj_xkjg a left join xj b on a.xh=b.xh left join"+ 
				" py_xs c on b.yxsh=c.xsbh left join py_kkbj d on a.bjid=d.id left join py_pyjh e on a.xh=e.xh and d.kcbh=e.kcbh where 1=1";

            // Both the term and the class id must match, so a class id from another term yields no
            // rows.
            sql += " and d.termCode='" + SqlText(TermDrop.SelectedValue) + "' and d.id='" + SqlText(drobj.SelectedValue) + "'";
			
			// Rows are limited to classes whose zjjsbh is the logged-in user.
			sql+=" and d.zjjsbh='"+SqlText(Session["Gmis_LoginUserId"])+"' and a.xh not in(select xh from xj_jxsjbxx)"+
				" union "+
				"select  case when isnull(xklx,'0')='1' then '是' else '否' end xklx  ,a.xh,b.xm,convert(varchar,a.xksj,111)xksj,b.xm,c.xsmc,b.yxsh,case when a.xksj=''then '' else ''"+
				" end kb,term=(select termname from py_tabterm where termcode=d.termcode )"+
				",d.bjmc,rtrim(d.kcmc) as kcmc,";

            sql += " case when (select isnull(bz,'') from py_cxxsjl where xh+kcbh+convert(varchar,xqbh)=a.xh+d.kcbh+convert(varchar,d.termcode))='5' then '重修'  "; 
            sql += " when (select isnull(bz,'') from py_cxxsjl where xh+kcbh+convert(varchar,xqbh)=a.xh+d.kcbh+convert(varchar,d.termcode))='6' then '缓考' else '' end bz";

			// The second half repeats the same columns but joins xj_jxsjbxx in place of xj.
			sql+=" from py_kkbj_xkjg a left join xj_jxsjbxx b on a.xh=b.xh left join"+ 
				" py_xs c on b.yxsh=c.xsbh left join py_kkbj d on a.bjid=d.id left join py_pyjh e on a.xh=e.xh and d.kcbh=e.kcbh where 1=1";
            sql += " and d.termCode='" + SqlText(TermDrop.SelectedValue) + "' and d.id='" + SqlText(drobj.SelectedValue) + "'";

			// This order by sorts the whole union result.
			sql+=" and d.zjjsbh='"+SqlText(Session["Gmis_LoginUserId"])+"' and a.xh in(select xh from xj_jxsjbxx) order by a.xh";
			return sql;
		}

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
			this.DepartmentDrop.SelectedIndexChanged += new System.EventHandler(this.droyx_SelectedIndexChanged);
			this.TermDrop.SelectedIndexChanged += new System.EventHandler(this.droxq_SelectedIndexChanged);
			this.drobj.SelectedIndexChanged += new System.EventHandler(this.drobj_SelectedIndexChanged);
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);

            this.Linkbutton1.Click += new EventHandler(Linkbutton1_Click);
			this.dgData.ItemCreated += new DataGridItemEventHandler(dgData_ItemCreated);
			this.dgData.PageIndexChanged += new DataGridPageChangedEventHandler(dgData_PageIndexChanged);
			this.dgData.SortCommand += new DataGridSortCommandEventHandler(dgData_SortCommand);
            this.dgData.ItemDataBound += new DataGridItemEventHandler(dgData_ItemDataBound);
            this.lnkToExcel.Click += new EventHandler(lnkToExcel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#region 按钮事件
		/// <summary>
		/// 刷新按钮绑定
		/// </summary>
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}
		#endregion

		#region 以下是DataGrid事件部分
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Only the index is stored here; BindData reads it back from Session.
			Session["page"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colours.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}

		}

		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice changes "xh" to "xh desc". A third click compares "xh
			// desc" with "xh", finds no match, and goes back to ascending.
			if(ts.IsNull(Session["skmdsort"],"").ToString()==e.SortExpression)
				Session["skmdsort"]=e.SortExpression+" desc";
			else
				Session["skmdsort"]=e.SortExpression;
			BindData();
		}
		#endregion
		
		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

        private void Linkbutton1_Click(object sender, EventArgs e)
        {
            // Passes the selected class id to the print page, which is opened in a new window by
            // script written into the response.
            string url = "skmdsearchprint.aspx?bj=" + drobj.SelectedValue.ToString();
            Response.Write("<script language=javascript>window.open('" + url + "')</script>");
        }

		//改变学期
		private void droxq_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Reloads the classes for the new term and the current user, then rebinds the grid for
			// the first class in the new list.
			string sql="select bjmc,id from py_kkbj where termcode='"+SqlText(TermDrop.SelectedValue)+"' and zjjsbh='"+SqlText(Session["Gmis_LoginUserId"])+"' order by bjmc";
			drobj.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql);
			drobj.DataTextField="bjmc";
			drobj.DataValueField="id";
			drobj.DataBind();
			///绑定该课程班内容信息
			BindData();
		}
		//改变院系
		private void droyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Filters classes by department only, and does not call BindData, so the grid keeps
			// its old rows until the class changes or a search runs.
			string strSql="select bjmc,id from py_kkbj where yx='"+SqlText(DepartmentDrop.SelectedValue)+"' order by bjmc";
			drobj.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql);
			drobj.DataTextField="bjmc";
			drobj.DataValueField="id";
			drobj.DataBind();
		}

		private void drobj_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			///绑定该课程班内容信息
			BindData();
        }

        /// <summary>
        /// 导出Excel用于底层打印
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lnkToExcel_Click(object sender, System.EventArgs e)
        {
            // Rebinds first so dgData1 holds the current result before export.
            BindData();
            // Exports columns 0 through the last column of dgData1 under the given title, writing
            // the result to the response.
            Response.Write(PageCtrl.ExportDvToCsvFile(this, dgData1, 0, dgData1.Columns.Count - 1, "选修名单统计"));

        }

        /// <summary>
        /// qfbj标记为1的学生以红色显示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            // Runs one query per bound item, taking the first cell's text as xh. A row turns red
            // when that student's qfbj is '1'.
            if (ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select qfbj from xj where xh='" + SqlText(e.Item.Cells[0].Text) + "'"), "").ToString() == "1")
                e.Item.ForeColor = Color.Red;
        }
	}
}
