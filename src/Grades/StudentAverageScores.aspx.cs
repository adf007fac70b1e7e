/*
 * Lists, per student, the average, total and count of positive scores from py_cj joined to xj,
 * filtered by the department, drozy, term and student ID controls, with an AspNetPager showing
 * counts above a DataGrid. BindData runs BuildSQL and rebinds the grid, and every query, sort and
 * paging handler ends by calling it. Paging and sorting persist across postbacks in the session
 * keys xspjcjcxpage, which holds a 1-based page number, and xspjcjcxsort. The export link runs
 * BuildSQL again and writes the result to a dBase III file.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;
using LogicLayer;
using System.Data.SqlClient;
namespace Gmis.Grades
{
	public class StudentAverageScores : PageBase
	{
		protected System.Web.UI.WebControls.DropDownList TermDropDown;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.TextBox StudentIdBox;
		protected System.Web.UI.WebControls.DropDownList DepartmentDropDown;
		protected System.Web.UI.WebControls.DropDownList drozy;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		


		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				// BindData runs before drozy is rebound below, so the first query sees empty
				// department and drozy selections and adds no filter for them.
				BindDrop();
				
				BindData();
				drozy.Items.Clear();
				// Replaces the v_zy list from BindDrop with only the rows linked through py_xs_zy
				// to the selected department value with xslb '0'; on first load that value is the
				// inserted empty item.
				drozy.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select zydm,zydm+' '+mc zymc from py_zy where zydm in(select zydm from py_xs_zy where xsbh='"+SqlText(DepartmentDropDown.SelectedValue)+"' and xslb='0')").Tables[0].DefaultView;
					drozy.DataTextField="zymc";
					drozy.DataValueField="zydm";
					drozy.DataBind();
					drozy.Items.Insert(0,new ListItem("--未选择--",""));

			}
		}
		private void BindDrop()
		{
			DepartmentDropDown.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs");
			DepartmentDropDown.DataTextField="xsmc";
			DepartmentDropDown.DataValueField="xsbh";
			DepartmentDropDown.DataBind();
			DepartmentDropDown.Items.Insert(0,new ListItem("--未选择--",""));

			drozy.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select zydm+' '+zymc as zymc,zydm  from v_zy");
			drozy.DataTextField="zymc";
			drozy.DataValueField="zydm";
			drozy.DataBind();
		    drozy.Items.Insert(0,new ListItem("--未选择--",""));

			TermDropDown.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select termCode,termName from py_tabterm order by termcode desc");
			TermDropDown.DataTextField="termName";
			TermDropDown.DataValueField="termCode";
			TermDropDown.DataBind();
			TermDropDown.Items.Insert(0,new ListItem("--未选择--",""));


		}

		private void BindData()
		{
			DataView dataView = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0].DefaultView;
			// Rows.Count covers the whole result, not one page; with no RowFilter set it equals
			// the dataView.Count given to the pager.
			lblNum.Text = "(共:"+dataView.Table.Rows.Count.ToString()+"人)";					
			pager.PageSize = 14; //设定页大小
            pager.RecordCount =dataView.Count;
			// The session value is 1-based and defaults to 1; both paging handlers store it that
			// way.
			pager.CurrentPageIndex=int.Parse(ts.IsNull(Session["xspjcjcxpage"],"1").ToString());
			pager.CustomInfoText = "记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText += " 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText += " 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText += " 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			
			// The grid index is the same session page minus one, e.g. a stored 3 shows grid page
			// index 2.
			dgData.CurrentPageIndex =int.Parse(ts.IsNull(Session["xspjcjcxpage"],"1").ToString())-1;
			dataView.Sort = ts.IsNull(Session["xspjcjcxsort"],"").ToString();
			dgData.PageSize = int.Parse(sPageSize);
			dgData.DataSource=dataView;
			// DataBind throws when CurrentPageIndex is past the last page, as after a stored page
			// 5 meets a result of 2 pages; the catch retries on the grid's last page index.
			try
			{dgData.DataBind();}
			catch
			{dgData.CurrentPageIndex=dgData.PageCount-1;dgData.DataBind();}
			
		}

		/// <summary>
		/// Doubles single quotes before a value is placed between quotes in SQL text, e.g. O'Neil
		/// becomes O''Neil; null becomes an empty string.
		/// </summary>
		private static string SqlText(string value)
		{
			if(value==null)
				return "";
			return value.Replace("'","''");
		}

	    
         public string BuildSQL()
		{
			// Each group is one student: pjcj is the average rounded to 2 places, zf the total
			// converted to decimal with no decimal places, kcs the row count. Scores 80, 91 and 0
			// give pjcj 85.50, zf 171 and kcs 2, because cj>0 drops the 0.
			string strSQL="select a.xh,b.xm,convert(numeric(6,2),round(avg(a.cj),2)) pjcj,";
			strSQL+="convert(decimal,sum(a.cj)) zf,count(a.kcbh) kcs from py_cj a";
			strSQL+="   join xj b on a.xh=b.xh where b.xsfl like '1%' ";

			// Each filter is added only when its control has a non-empty value, so the empty first
			// item of a list means no filter on that column.
			if(DepartmentDropDown.SelectedValue!="")
				strSQL+="and b.yxsh='"+SqlText(DepartmentDropDown.SelectedValue)+"'";
			if(drozy.SelectedValue!="")
				strSQL+="and b.zydm='"+SqlText(drozy.SelectedValue)+"'";	
			if(TermDropDown.SelectedValue!="")
				strSQL+=" and a.termcode='"+SqlText(TermDropDown.SelectedValue)+"'";
			if(StudentIdBox.Text!="")
				strSQL+="and a.xh='"+SqlText(StudentIdBox.Text)+"'";
			strSQL+=" and cj>0";
            strSQL+="  group by a.xh,b.xm";

			return strSQL;
		}
        
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid's index is 0-based, so 1 is added to keep the session value 1-based.
			Session["xspjcjcxpage"]=e.NewPageIndex+1;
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

		/// <summary>
		/// Clicking the same column toggles: xh, then xh desc, then xh again, because xh desc no
		/// longer equals the clicked expression.
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			if(ts.IsNull(Session["xspjcjcxsort"],"").ToString()==e.SortExpression)
				Session["xspjcjcxsort"]=e.SortExpression + " desc";
			else
				Session["xspjcjcxsort"]=e.SortExpression;
			BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// Stored as is, because the same value is read back as the pager's CurrentPageIndex.
			Session["xspjcjcxpage"]=e.NewPageIndex;
			BindData();
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent attaches the handlers before base.OnInit, so Page_Load is wired
			// before the Load event fires.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
            this.DepartmentDropDown.SelectedIndexChanged += new System.EventHandler(this.DepartmentDropDown_SelectedIndexChanged);
            this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);
		}
		/// <summary>
		/// Unlike Page_Load, no empty item is inserted after binding, so the first listed drozy row
		/// becomes the selection and BuildSQL then filters on it.
		/// </summary>
		private void DepartmentDropDown_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			drozy.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select zydm,zydm+' '+mc zymc from py_zy where zydm in(select zydm from py_xs_zy where xsbh='"+SqlText(DepartmentDropDown.SelectedValue)+"' and xslb='0')");
			drozy.DataTextField="zymc";
			drozy.DataValueField="zydm";
			drozy.DataBind();
		}
		#endregion

		/// <summary>
		/// Writes the current query to xspjcj.dbf in a new folder of its own under ../out, then
		/// opens it in a new window.
		/// </summary>
		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			BindData();
			// Format N yields 32 hex digits with no hyphens, giving each export its own folder
			// name that can go straight into the URL.
			string exportDir = Guid.NewGuid().ToString("N");
			System.IO.Directory.CreateDirectory(Server.MapPath("../out/" + exportDir + "/"));
			DbFileMapDataSet file = new DbFileMapDataSet(Server.MapPath("../out/" + exportDir + "/"), "xspjcj", DbFileMapDataSet.TableType.dBaseIII);
			// The query is run again instead of reusing the grid's view, so the file gets every
			// matching row, not one page, and without the session sort.
			DataSet ds= SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()); 
			string url="";
			if (file.Convert(ds))
			{
				url = PageBase.UrlBase + "/out/" + exportDir + "/xspjcj.dbf";
				this.Response.Write("<script language=javascript>window.open('"+url+"')</script>");
			}
			else
			{
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
			}
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}


	}
}
