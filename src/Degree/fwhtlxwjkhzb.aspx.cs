/*
 * Filters discussion records by year, batch and degree type and shows them in a paged, sortable
 * grid, then hands a report to a print popup. The drop-downs are filled on the first request.
 * After that, every filter change, query click, page change or sort goes through BindData, which
 * calls GetReportTable to run p_xxwhxwtljkb_proc with the current selections. Page index and sort
 * order are kept in the session keys "page" and "fwhtljksort". Linkbutton1_Click puts a title and
 * a result table in session before opening the popup.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;
namespace Gmis.Degree
{
	/// <summary>
	/// DegreeCommitteeReportPage 的摘要说明。
	/// </summary>
	public class DegreeCommitteeReportPage : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DropDownList BatchList;
		protected System.Web.UI.WebControls.DropDownList YearList;
		protected System.Web.UI.WebControls.DropDownList DegreeTypeList;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
  private void Page_Load(object sender, System.EventArgs e)
  {
   // The lists are filled only on the first request so that postbacks keep the user's selections;
   // the grid stays empty until a filter changes or a query runs.
   if (!Page.IsPostBack)
   {
    BindDrop();
   }
  }
  /// <summary>
  /// 绑定不同的下拉框中的内容致页面
  /// </summary>
  private void BindDrop()
  {
   // Years are ordered newest first and blank values are skipped, so the list starts on the latest
   // year.
   YearList.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct synd from xw_fwhxx where synd<>'' order by synd desc");
   YearList.DataValueField="synd";
   YearList.DataTextField="synd";
   this.YearList.DataBind();
   BatchList.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct pc from xw_fwhxx where pc <>'' order by pc");
   BatchList.DataValueField="pc";
   BatchList.DataTextField="pc";
   BatchList.DataBind();
   this.DegreeTypeList.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_xwlx order by xwlxm ").Tables[0].DefaultView;
   this.DegreeTypeList.DataTextField="xwlx";
   this.DegreeTypeList.DataValueField="xwlxm";
   this.DegreeTypeList.DataBind();
   // The empty-valued placeholder is inserted after binding so it sits at index 0; an empty value
   // is what GetReportTable and Linkbutton1_Click read as no degree type.
   this.DegreeTypeList.Items.Insert(0,new ListItem("--选择--",""));
    BatchList.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct pc from xw_fwhxx where pc <>'' order by pc");
    BatchList.DataValueField="pc";
    BatchList.DataTextField="pc";
    BatchList.DataBind();
  }
  /// <summary>
  /// 绑定查询结果到datagrid中
  /// </summary>
  private void BindData()
  {
   
   
   // The page index defaults to 0. The student list page in this document uses the same "page"
   // session key.
   dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString());
   DataTable dt=GetReportTable();
   dt.DefaultView.Sort=ts.IsNull(Session["fwhtljksort"],"").ToString();
    lblNum.Text="共有：("+dt.Rows.Count+"人)";
   dgData.DataSource=dt.DefaultView;
   // A stored page index past the end of a smaller result, such as page 5 when only two pages
   // remain, makes the bind throw; the bind is then retried on the grid's last page.
   try{
    dgData.DataBind();
   }
   catch{
    dgData.CurrentPageIndex=dgData.PageCount-1;
    dgData.DataBind();
   }
  }
  /// <summary>
  /// 执行内部存储过程获取查询结果
  /// </summary>
  /// <returns></returns>
  public DataTable GetReportTable()
  {
   SqlParameter[] param=new SqlParameter[3];
   param[0]=new SqlParameter("@nd",SqlDbType.VarChar);
   param[0].Value=YearList.SelectedValue;
   param[1]=new SqlParameter("@pc",SqlDbType.VarChar);
   param[1].Value=BatchList.SelectedValue;
   param[2]=new SqlParameter("@xwlx",SqlDbType.VarChar);
   // When no degree type is chosen, '%' is sent instead of an empty string; Linkbutton1_Click
   // repeats this rule, so the two must change together.
   if(DegreeTypeList.SelectedValue!="")
    param[2].Value=DegreeTypeList.SelectedValue;  
   else
    param[2].Value="%";  
   return SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_xxwhxwtljkb_proc",param).Tables[0];
  }
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit so the handlers are attached before Load
			// fires.
			base.OnInit(e);
			
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.YearList.SelectedIndexChanged += new System.EventHandler(this.drpnf_SelectedIndexChanged);
			this.BatchList.SelectedIndexChanged += new System.EventHandler(this.drppc_SelectedIndexChanged);
			this.DegreeTypeList.SelectedIndexChanged += new System.EventHandler(this.drpxwlx_SelectedIndexChanged);
			this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

  private void cmdRefresh_Click(object sender, System.EventArgs e)
  {
   BindData();
  }
  private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
  {
   Session["page"] = e.NewPageIndex;
   BindData();
  }
  private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
  {
   // Header, footer and pager items have ItemIndex -1, so only data rows get the hover colours.
   if (e.Item.ItemIndex >=0)
   {
    e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				
    e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
   }
  }
  private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
  {
   // A second click on the same column turns "col" into "col desc". A third click compares "col
   // desc" with "col", finds them different and goes back to ascending.
   if(ts.IsNull(Session["fwhtljksort"],"").ToString()==e.SortExpression)
    Session["fwhtljksort"]=e.SortExpression+" desc";
   else
    Session["fwhtljksort"]=e.SortExpression;
   BindData();
  }
  private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
  {
   BindData();
  }

  private void Linkbutton1_Click(object sender, System.EventArgs e)
  {
   
   //传参数-----------------------------------开始       
   string strTitle;
   // The title uses the degree type's display text rather than its code, and leaves the type out
   // when none is chosen.
   if (DegreeTypeList.SelectedValue !="")
    strTitle=YearList.SelectedValue+"年度"+BatchList.SelectedValue+"校学位评定委员会讨论"+DegreeTypeList.SelectedItem.Text+"学位简况表";
   else
    strTitle=YearList.SelectedValue+"年度"+BatchList.SelectedValue+"校学位评定委员会讨论学位简况表";
       
   Session["fwhlwjkbTitle"]=strTitle;
   
   string chkid;
   SqlParameter[] parms;
   chkid="";
   chkid=GetChkID();
   Session["fwhlwjkb"]="";
   // With no row checked, the whole current result is stored; otherwise the procedure runs again
   // with an extra @whstr argument.
   if (chkid=="")
   {        
    Session["fwhlwjkb"]=GetReportTable();
   }
   else
   {
    parms = new SqlParameter[4];
    parms[0] = new SqlParameter("@nd", SqlDbType.VarChar);
    parms[0].Value = this.YearList.SelectedValue;
    parms[1] = new SqlParameter("@pc", SqlDbType.VarChar);
    parms[1].Value = this.BatchList.SelectedValue;
    parms[2] = new SqlParameter("@xwlx", SqlDbType.VarChar);
    if (DegreeTypeList.SelectedValue !="")
     parms[2].Value = DegreeTypeList.SelectedValue;
    else
     parms[2].Value = "%";
    parms[3] = new SqlParameter("@whstr", SqlDbType.VarChar);
    // Checked IDs are wrapped in parentheses, for example "(A1,B2)", and passed as one text value.
    parms[3].Value ="("+chkid.ToString()+")";
    Session["fwhlwjkb"]=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_xxwhxwtljkb_proc",parms).Tables[0];
   }
   //传参数-----------------------------------结束
   
   Response.Write("<script language=javascript>window.open('xwwyhglxwtljkbprint.aspx');</script>");
  }
  /// <summary>
  /// 获取选中的记录的ID串
  /// </summary>
  /// <returns></returns>
  private string GetChkID()
  {
   int i=0;
     
   string stuName="";
   // Only the rows of the current grid page are visited, and each item is expected to hold a
   // CheckBox with ID chkSel.
   for (i=0;i<dgData.Items.Count;i++)
   {
    DataGridItem dgRow = dgData.Items[i];
    CheckBox chkSel=(CheckBox)dgRow.FindControl("chkSel");
    if (chkSel.Checked)
    {
     // Each checked row adds its first cell's text plus a comma, for example "A1,B2," for two
     // rows.
     stuName=stuName+dgRow.Cells[0].Text+",";
    }
   }
   if(stuName!="")
    //去掉最后一个逗号
    stuName=stuName.Substring(0,stuName.Length-1);
   // When nothing is checked, an empty string is returned, which Linkbutton1_Click treats as use
   // the whole result.
   return stuName;
  }

  private void drpnf_SelectedIndexChanged(object sender, System.EventArgs e)
  {
   SqlParameter[] yearParam=new SqlParameter[1];
   yearParam[0]=new SqlParameter("@synd",SqlDbType.VarChar);
   yearParam[0].Value=this.YearList.SelectedValue;
   // Changing the year narrows the batch list to that year through @synd before the grid is
   // rebound.
   BatchList.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct pc from xw_fwhxx where pc <>'' and synd=@synd order by pc",yearParam);
   BatchList.DataValueField="pc";
   BatchList.DataTextField="pc";
   BatchList.DataBind();
   
   BindData();
   
  }

  private void drpxwlx_SelectedIndexChanged(object sender, System.EventArgs e)
  {
   BindData();
   
  }

  private void drppc_SelectedIndexChanged(object sender, System.EventArgs e)
  {
   BindData();
  }
 }
}
