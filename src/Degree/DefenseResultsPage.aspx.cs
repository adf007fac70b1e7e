/*
 * Lists students' defense records for one review state, with search filters, in-memory paging and
 * sorting. BuildSQL turns the search controls and the drostatus choice into one SQL query.
 * BindData runs it, fills the pager and the grid, and takes the page index and sort order from
 * Session. Every event handler changes a Session value or a control, then calls BindData again.
 * BindDrop must fill the search controls before the first BindData, because BuildSQL reads their
 * values.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;

namespace Gmis.Degree
{
	public class DefenseResultsPage : Belbedor.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.TextBox NameTextBox;
		protected System.Web.UI.WebControls.DropDownList drpCode2;
		protected System.Web.UI.WebControls.TextBox txtxhValue;
		protected System.Web.UI.WebControls.DropDownList drpCode1;
		protected SearchStudentCategory StudentCategorySearch;
		protected SearchYxZy SearchYxZy1;
		/// <summary>
		/// Its value filters rows on a.dbwyhbh and decides whether grid column 10 or column 11 is
		/// shown.
		/// </summary>
		protected System.Web.UI.WebControls.RadioButtonList drostatus;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected SearchNj SearchNj1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				this.Session["Status"] = drostatus.SelectedValue;
				// Column visibility is set before the first bind. The same toggle is repeated in
				// drostatus_SelectedIndexChanged, so a change to the column layout must be made in
				// both places.
				if (drostatus.SelectedValue == "1")
				{
					this.dgData.Columns[11].Visible = true;
					this.dgData.Columns[10].Visible = false;
				}
				else
				{
					this.dgData.Columns[11].Visible = false;
					this.dgData.Columns[10].Visible = true;
				}
				BindDrop();
				BindData();
			}
		}
		//绑定下拉框
		private void BindDrop()
		{
			StudentCategorySearch.BindDrop(true);
			this.SearchYxZy1.BindDrop(true);
			SearchNj1.BindDrop(true);
		}
		//绑定数据
		private void BindData()
		{
			// The whole result set is loaded; the grid pages through DefaultView in memory, and
			// the row count comes from the full table.
			DataTable tab=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,BuildSQL()).Tables[0];
			lblNum.Text="(共有"+tab.Rows.Count.ToString()+"人)";
			pager.PageSize=5;//每页显示的行数
			pager.RecordCount=tab.Rows.Count;//显示的总行数
			// The session page is 1-based and defaults to 1, which matches the pager's numbering.
			pager.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["xls_dbtljgshpage"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font> ";
			pager.CustomInfoText+="总页数：<font color='blue'><b>"+pager.PageCount+"</b></font> ";
			pager.CustomInfoText+="当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font> ";
			pager.CustomInfoText+="每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
		
			// The grid counts pages from 0, so a stored page 3 becomes grid index 2.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["xls_dbtljgshpage"],"1").ToString())-1;
            // An empty session value leaves the rows in query order.
            tab.DefaultView.Sort=ts.IsNull(this.Session["xlsdbtljgshsort"],"").ToString();
			dgData.DataSource=tab.DefaultView;
            try
			{
				dgData.DataBind();
			}
			catch
			{
				// DataBind throws when the stored page is past the end, for example after a filter
				// leaves fewer rows. The grid then rebinds on its last page.
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}
		}
		
		//构造sql语句
		public string BuildSQL()
		{
			string strSQL="";
			// The query joins the defense records to student, major, school, category and thesis
			// tables. It keeps students with b.status '1' and an xsfl starting with '1', and maps
			// dbwyhbh '1'/'0' to a display label in jl.
			strSQL="select c.xslb,a.id,a.xh,Convert(varchar,a.dbrq,111)";
			strSQL+="dbrq,a.lwlb,a.dbjss,a.dbbds,a.dbfjss,a.dbggs,a.cjbjs,";
			strSQL+="a.tys,a.qqs,a.fds,b.xm,b.nj,d.lwtm,jl=case when dbwyhbh='1'";
			strSQL+="then '己审核' when dbwyhbh='0' then '未审核' else'' end,isnull(xs.xsmc,'') yx,isnull(zy.mc,'')";
			strSQL+="zy from xw_lwdbxx a  join xj b on a.xh=b.xh join py_zy zy on zy.zydm=b.zydm join py_xs xs";
			strSQL+=" on xs.xsbh=b.yxsh join dm_xslb c on b.xslb=c.xslbm join xj_dblwxxb d on a.xh=d.xh where b.status='1' ";
			strSQL+=" and b.xsfl like '1%'";
			// The operator comes from drpCode1. A "like" operator wraps the text in %, so "like"
			// with 2019 gives "and a.xh like '%2019%'"; any other operator compares directly.
			if(this.txtxhValue.Text!="")
				strSQL+=" and a.xh "+this.drpCode1.SelectedValue+(this.drpCode1.SelectedValue.IndexOf("like")>=0?" '%":" '")+this.txtxhValue.Text.Replace("'","''")+(this.drpCode1.SelectedValue.IndexOf("like")>=0?"%'":" '");
			if(this.NameTextBox.Text!="")
				strSQL+=" and b.xm "+this.drpCode2.SelectedValue+(this.drpCode2.SelectedValue.IndexOf("like")>=0?" '%":" '")+this.NameTextBox.Text.Replace("'","''")+(this.drpCode2.SelectedValue.IndexOf("like")>=0?"%'":" '");
			if(this.StudentCategorySearch.xslbValue!="")
				strSQL+=" and b.xslb ='"+this.StudentCategorySearch.xslbValue+"'";
			if(this.SearchYxZy1.yxValue!="")
				strSQL+=" and b.yxsh='"+this.SearchYxZy1.yxValue+"'";			
			if(this.SearchYxZy1.zyValue!="")
				strSQL+=" and b.zydm='"+this.SearchYxZy1.zyValue+"'";
			if(this.SearchNj1.njValue!="")
				strSQL+=" and b.nj ='"+SearchNj1.njValue+"'";
			// This filter is added whether or not any search box is filled, so one review state is
			// always shown.
			strSQL+=" and a.dbwyhbh='"+this.drostatus.SelectedValue +"'";
			return strSQL;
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
			this.drostatus.SelectedIndexChanged += new System.EventHandler(this.drostatus_SelectedIndexChanged);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid's 0-based index is stored plus one, so the session value stays 1-based like
			// the value the pager stores.
			this.Session["xls_dbtljgshpage"] = e.NewPageIndex + 1;
			BindData();
		}
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header and footer items have ItemIndex -1, so only data rows get the hover
			// colouring.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			LinkButton btn=(LinkButton)e.Item.FindControl("LinkButton1");
			// Rows without a LinkButton1, such as the header, are skipped.
			if(btn!=null)
				btn.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			if(ts.IsNull(this.Session["xlsdbtljgshsort"],"").ToString()==e.SortExpression)
				this.Session["xlsdbtljgshsort"]=e.SortExpression+" desc";
			else 
				this.Session["xlsdbtljgshsort"]=e.SortExpression;				
			BindData();
		}

		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void droStatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.Session["Status"] = drostatus.SelectedValue;
			BindData();
		}

		/// <summary>
		/// For status "1" this shows column 11 and hides column 10, and the reverse otherwise. The
		/// stored page is kept, so the catch in BindData may move the grid to the last page.
		/// </summary>
		private void drostatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (drostatus.SelectedValue == "1")
			{
				this.dgData.Columns[11].Visible = true;
				this.dgData.Columns[10].Visible = false;
			}
			else
			{
				this.dgData.Columns[11].Visible = false;
				this.dgData.Columns[10].Visible = true;
			}
			BindData();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager's NewPageIndex is already 1-based, so it is stored unchanged.
			this.Session["xls_dbtljgshpage"] = e.NewPageIndex;
			BindData();
		}
	}
}
