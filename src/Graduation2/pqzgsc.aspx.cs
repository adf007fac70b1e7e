/*
 * Lists students who have a jy_jyxxb row for a chosen year and category, with paging, sorting, a
 * one-student search and row deletion. After the first load, every filter change, page change,
 * sort, search click and delete ends in BindData, which runs the BuildSQL query and rebinds the
 * grid. The page number and sort order are kept in the session keys "pqzgscpage" and "pqzgscsort",
 * so they carry across postbacks. The add button sends the user to the entry page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;

namespace Gmis.Graduation2
{
	public class GraduateListPage2 : PageBase
	{
    protected System.Web.UI.WebControls.Label lblNum;
    protected System.Web.UI.WebControls.HyperLink lnkExit;
    protected System.Web.UI.WebControls.DataGrid dgData;
    protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
    protected System.Web.UI.WebControls.TextBox txtSearch;
    protected System.Web.UI.WebControls.DropDownList YearDropDown;
    protected System.Web.UI.WebControls.LinkButton cmdAdd;
    protected System.Web.UI.WebControls.RadioButton DoctorRadio;
    protected System.Web.UI.WebControls.RadioButton MasterRadio;
    protected Wuqi.Webdiyer.AspNetPager pager;
    protected SearchStudentCategory DegreeSearchPanel;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}

    private void BindDrop()
    {
      // Years come back newest first and no blank item is added, so the newest year is selected
      // and filters the first list. If there are no rows, the list is empty and BuildSQL applies
      // no year filter.
      YearDropDown.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),
        CommandType.Text, "select distinct nd from jy_jyxxb order by nd desc");
      YearDropDown.DataTextField = "nd";
      YearDropDown.DataValueField = "nd";
      YearDropDown.DataBind();
    }

		/// <summary>
		/// 绑定数据
		/// </summary>
		private void BindData()
		{
			DataSet ds = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, BuildSQL());
			DataTable dt=ds.Tables[0];
      lblNum.Text = "(共有"+dt.Rows.Count.ToString()+"人)";
			pager.PageSize=15;
			pager.RecordCount=dt.Rows.Count;
			// The session keeps a one-based page number and defaults to page 1.
			pager.CurrentPageIndex=Int32.Parse(ts.IsNull(Session["pqzgscpage"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			// The grid counts pages from zero, so a stored 3 becomes grid index 2.
			dgData.CurrentPageIndex = Int32.Parse(ts.IsNull(Session["pqzgscpage"],"1").ToString())-1;//设置默认页为第一页
			// An empty sort string keeps the order given by the SQL ORDER BY.
			dt.DefaultView.Sort = ts.IsNull(Session["pqzgscsort"],"").ToString();
			dgData.DataSource = dt.DefaultView;
			try 
			{
				dgData.DataBind();
			}
			catch
			{
				// DataBind throws when the page index lies past the last page, for example after a
				// delete or a narrower filter shrinks the list. The grid then falls back to its
				// last page and binds again.
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}
		}

		/// <summary>
		/// 获取查询SQL语句
		/// </summary>
		/// <returns>Sql的查询语句</returns>
		public string BuildSQL()
		{
      // rxnf keeps the first four characters of the entry date in style 120 (yyyy-mm-dd), so
      // 2021-09-01 gives "2021".
      string sqlstr="select a.xh,a.xm,a.xb,a.nj,mz=(select mz from dm_mz where mzm=a.mzm),";
          sqlstr+="left(convert(varchar(10),a.rxrq,120),4) as rxnf,zy=(select mc from py_zy where zydm=a.zydm)";
      sqlstr+=",b.xysh from xj a,jy_jyxxb b where a.xh=b.xh";
			if(YearDropDown.SelectedValue!="")
				sqlstr=sqlstr+" and b.nd='"+YearDropDown.SelectedValue.Replace("'","''")+"'";
      // Any state other than the master radio being checked lists category '11'.
      if(MasterRadio.Checked)
        sqlstr+=" and a.xsfl='10'";
      else
        sqlstr+=" and a.xsfl='11'";
			// The search matches one student number exactly; an empty box adds no filter.
			if(txtSearch.Text!="")
				sqlstr=sqlstr+" and b.xh='"+txtSearch.Text.Replace("'","''")+"'";
      sqlstr+=" order by a.pylbm,a.zydm,a.zkzh asc";
      return sqlstr;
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
      this.MasterRadio.CheckedChanged += new System.EventHandler(this.rdoxsfl_CheckedChanged);
      this.DoctorRadio.CheckedChanged += new System.EventHandler(this.rdoxsfl1_CheckedChanged);
      this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
      this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
      this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
      this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
      this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
      this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
      this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
      this.Load += new System.EventHandler(this.Page_Load);

    }
		#endregion

    private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
    {
      // Header, footer and pager items have ItemIndex -1, so only data rows get the hover colours.
      if (e.Item.ItemIndex >= 0)
      {
        e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
        e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
      }
      LinkButton link = (LinkButton)e.Item.FindControl("LinkDel"); 
      // The confirm result is returned, so choosing Cancel stops the delete postback.
      if (link!=null) link.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");
      
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// NewPageIndex is zero-based; adding one keeps the session's one-based page number.
			Session["pqzgscpage"] = e.NewPageIndex + 1;
			BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking a column twice toggles the order: "xm" becomes "xm desc". A third click
			// finds that "xm desc" differs from "xm" and returns to ascending.
			if(ts.IsNull(Session["pqzgscsort"],"").ToString()==e.SortExpression)
				Session["pqzgscsort"]=e.SortExpression+" desc";
			else
				Session["pqzgscsort"]=e.SortExpression;
			BindData();
		}
    private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
    {
      BindData();
    }

    private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
    {
      // The xh is read from the clicked row's first cell, and every jy_jyxxb row for that student
      // is removed, whatever its year.
      SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
        "Delete from jy_jyxxb where xh='" + e.Item.Cells[0].Text.Replace("'", "''") + "'");
      BindData();
      PageCtrl.ShowMessage(this, "删除成功!");
    }

    private void cmdAdd_Click(object sender, System.EventArgs e)
    {
      Response.Redirect("pqzssc_add.aspx");
    }

    private void rdoxsfl_CheckedChanged(object sender, System.EventArgs e)
    {
      BindData();
    }

    private void rdoxsfl1_CheckedChanged(object sender, System.EventArgs e)
    {
      BindData();
    }

    private void pager_PageChanged(object src,Wuqi.Webdiyer.PageChangedEventArgs e) 
    {
      // The value is stored as given, in the form BindData reads back into pager.CurrentPageIndex.
      Session["pqzgscpage"] = e.NewPageIndex;
      BindData();
    }
}
}
