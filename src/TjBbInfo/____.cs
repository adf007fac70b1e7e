using System;

namespace Gmis.TjBbInfo
{
public class GraduateSupervisorStats : Nsoft.Common.PageBase
{
	protected System.Web.UI.WebControls.HyperLink lnkExit;
	protected System.Web.UI.WebControls.DataGrid dgData;
	protected System.Web.UI.WebControls.LinkButton Linkbutton1;
	protected System.Web.UI.WebControls.LinkButton lnkToExcel;
	private void Page_Load(object sender,System.EventArgs e) 
	{
	  // This runs on every request, postbacks included. The page-change handler runs after Load
	  // and binds a second time with the new index.
	  BindData ();
	}

	private void BindData()
	{
	  System.Data.DataTable dt=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),
							   System.Data.CommandType.StoredProcedure,
							   "p_tjbb_yjsdsqttj_proc").Tables[0];
	  // The session key "page" is the same on every report page here, so a page index chosen on
	  // one report is used as the starting page on another. A missing value means page 0.
	  this.dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["page"],"0").ToString());
	  this.dgData.DataSource=dt.DefaultView;
	  try
		{
		  this.dgData.DataBind ();
		}
	  catch
		{
		  // DataBind throws when the stored index is past the last page, for example when another
		  // report with more pages stored it. The grid then moves to its last page and binds
		  // again.
		  this.dgData.CurrentPageIndex=this.dgData.PageCount-1;
		  this.dgData.DataBind ();
		}
	}
	
	#region Web Form Designer generated code
	protected override void OnInit(EventArgs e)
	{
	  // InitializeComponent runs before base.OnInit so the Load handler is attached before Load is
	  // raised.
	  InitializeComponent();
	  base.OnInit (e);
	}
		
	/// <summary>
	///设计器支持所需的方法 - 不要使用代码编辑器修改
	///此方法的内容。
	/// </summary>
	private void InitializeComponent()
	{    
	  this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
	  this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
	  this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
	  this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
	  this.Load += new System.EventHandler(this.Page_Load);

	}
	#endregion

	private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
	{
	  // Store the new index before rebinding, because BindData reads the page only from the
	  // session.
	  this.Session["page"]=e.NewPageIndex;
	  BindData();
	}
	private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
	{
	  // A negative ItemIndex means a header, footer or pager row, so only data rows get the hover
	  // colours.
	  if(e.Item.ItemIndex>=0)
		{
		  e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
		  e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
		}
	}	
  
	private void Button1_Click(object sender, System.EventArgs e)
	{
	  BindData();
	}
	private void Linkbutton1_Click(object sender, System.EventArgs e)
	{
	  
	}
	private void lnkToExcel_Click(object sender, System.EventArgs e)
	{
	  BindData();
	  // Bind first so the grid holds current rows, then export columns 0 through Columns.Count-1,
	  // which is every column.
	  Response.Write(Gmis.PageCtrl.ExportDvToCsvFile(this,this.dgData,0,this.dgData.Columns.Count-1,"研究生指导教师情况"));
	}
}
}
namespace Gmis.TjBbInfo
{
public class CampusStudentOtherStats : Nsoft.Common.PageBase
{
	protected System.Web.UI.WebControls.HyperLink lnkExit;
	protected System.Web.UI.WebControls.DataGrid dgData;
	protected System.Web.UI.WebControls.LinkButton Linkbutton1;
	protected System.Web.UI.WebControls.LinkButton lnkToExcel;
	private void Page_Load(object sender,System.EventArgs e) 
	{
	  BindData ();
	}
	private void BindData()
	{
	  System.Data.DataTable dt=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),
							   System.Data.CommandType.StoredProcedure,
							   "p_tjbb_zxsqtqktj_proc").Tables[0];
	  // This uses the same shared "page" key as the other report pages.
	  this.dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["page"],"0").ToString());
	  this.dgData.DataSource=dt.DefaultView;
	  try
		{
		  this.dgData.DataBind ();
		}
	  catch
		{
		  // This is the fallback when the stored page is beyond this report's page count.
		  this.dgData.CurrentPageIndex=this.dgData.PageCount-1;
		  this.dgData.DataBind ();
		}
	}
	
	#region Web Form Designer generated code
	protected override void OnInit(EventArgs e)
	{
	  InitializeComponent();
	  base.OnInit (e);
	}
		
	/// <summary>
	///设计器支持所需的方法 - 不要使用代码编辑器修改
	///此方法的内容。
	/// </summary>
	private void InitializeComponent()
	{    
	  this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
	  this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
	  this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
	  this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
	  this.Load += new System.EventHandler(this.Page_Load);

	}
	#endregion

	private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
	{
	  this.Session["page"]=e.NewPageIndex;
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
  
	private void Button1_Click(object sender, System.EventArgs e)
	{
	  BindData();
	}
	private void Linkbutton1_Click(object sender, System.EventArgs e)
	{
	  
	}
	private void lnkToExcel_Click(object sender, System.EventArgs e)
	{
	  BindData();
	  Response.Write(Gmis.PageCtrl.ExportDvToCsvFile(this,this.dgData,0,this.dgData.Columns.Count-1,"在校学生中其他情况统计"));
	}
}
}
namespace Gmis.TjBbInfo
{
public class StudentSourceStats : Nsoft.Common.PageBase
{
	protected System.Web.UI.WebControls.HyperLink lnkExit;
	protected System.Web.UI.WebControls.DataGrid dgData;

	protected System.Web.UI.WebControls.LinkButton Linkbutton1;
	protected System.Web.UI.WebControls.LinkButton lnkToExcel;
	private void Page_Load(object sender,System.EventArgs e) 
	{
	  BindData ();
	}
	private void BindData()
	{
	  System.Data.DataTable dt=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),
							   System.Data.CommandType.StoredProcedure,
							   "p_tjbb_zxslyqktj_proc").Tables[0];
	  // This uses the same shared "page" key as the other report pages.
	  this.dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["page"],"0").ToString());
	  this.dgData.DataSource=dt.DefaultView;
	  try
		{
		  this.dgData.DataBind ();
		}
	  catch
		{
		  // This is the fallback when the stored page is beyond this report's page count.
		  this.dgData.CurrentPageIndex=this.dgData.PageCount-1;
		  this.dgData.DataBind ();
		}
	}
	
	#region Web Form Designer generated code
	protected override void OnInit(EventArgs e)
	{
	  InitializeComponent();
	  base.OnInit (e);
	}
		
	/// <summary>
	///设计器支持所需的方法 - 不要使用代码编辑器修改
	///此方法的内容。
	/// </summary>
	private void InitializeComponent()
	{    
	  this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
	  this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
	  this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
	  this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
	  this.Load += new System.EventHandler(this.Page_Load);

	}
	#endregion

	private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
	{
	  this.Session["page"]=e.NewPageIndex;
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
  
	private void Button1_Click(object sender, System.EventArgs e)
	{
	  BindData();
	}
	private void Linkbutton1_Click(object sender, System.EventArgs e)
	{
	  
	}
	private void lnkToExcel_Click(object sender, System.EventArgs e)
	{
	  BindData();
	  Response.Write(Gmis.PageCtrl.ExportDvToCsvFile(this,this.dgData,0,this.dgData.Columns.Count-1,"在校学生来源情况统计"));
	}
}
}
namespace Gmis.TjBbInfo
{
public class StudentAgeStats : Nsoft.Common.PageBase
{
	protected System.Web.UI.WebControls.HyperLink lnkExit;
	protected System.Web.UI.WebControls.DataGrid dgData;
	protected System.Web.UI.WebControls.LinkButton Linkbutton1;
	protected System.Web.UI.WebControls.LinkButton lnkToExcel;
	private void Page_Load(object sender,System.EventArgs e) 
	{
	  BindData ();
	}

	private void BindData()
	{
	  System.Data.DataTable dt=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),
							   System.Data.CommandType.StoredProcedure,
							   "p_tjbb_zxsnltj_proc").Tables[0];
	  // This uses the same shared "page" key as the other report pages.
	  this.dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["page"],"0").ToString());
	  this.dgData.DataSource=dt.DefaultView;
	  try
		{
		  this.dgData.DataBind ();
		}
	  catch
		{
		  // This is the fallback when the stored page is beyond this report's page count.
		  this.dgData.CurrentPageIndex=this.dgData.PageCount-1;
		  this.dgData.DataBind ();
		}
	}
	
	#region Web Form Designer generated code
	protected override void OnInit(EventArgs e)
	{
	  InitializeComponent();
	  base.OnInit (e);
	}
		
	/// <summary>
	///设计器支持所需的方法 - 不要使用代码编辑器修改
	///此方法的内容。
	/// </summary>
	private void InitializeComponent()
	{    
	  this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
	  this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
	  this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
	  this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
	  this.Load += new System.EventHandler(this.Page_Load);

	}
	#endregion

	private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
	{
	  this.Session["page"]=e.NewPageIndex;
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
  
	private void Button1_Click(object sender, System.EventArgs e)
	{
	  BindData();
	}
	private void Linkbutton1_Click(object sender, System.EventArgs e)
	{
	  
	}
	private void lnkToExcel_Click(object sender, System.EventArgs e)
	{
	  BindData();
	  Response.Write(Gmis.PageCtrl.ExportDvToCsvFile(this,this.dgData,0,this.dgData.Columns.Count-1,"在校学生年龄情况"));
	}
}
}
namespace Gmis.TjBbInfo
{
public class InServiceDegreeStats : Nsoft.Common.PageBase
{
	protected System.Web.UI.WebControls.HyperLink lnkExit;
	protected System.Web.UI.WebControls.DataGrid dgData;
	protected System.Web.UI.WebControls.LinkButton Linkbutton1;
	protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
	protected System.Web.UI.WebControls.TextBox YearInput;
	protected System.Web.UI.WebControls.LinkButton lnkToExcel;
	private void Page_Load(object sender,System.EventArgs e) 
	{
	  // This also runs on the query postback, before cmdQuery_ServerClick. The year box is read
	  // each time, so the grid always reflects the text currently entered.
	  BindData ();
	}

	private void BindData()
	{
	  System.Data.SqlClient.SqlParameter[] parms=new System.Data.SqlClient.SqlParameter[1];
	  parms[0]=new System.Data.SqlClient.SqlParameter("@nd",System.Data.SqlDbType.VarChar);
	  // The year is passed as trimmed text. An empty box sends an empty string, not DBNull.
	  parms[0].Value=YearInput.Text.Trim();
	  System.Data.DataTable dt=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),
							   System.Data.CommandType.StoredProcedure,
							   "p_tjbb_zyxwsfxktj_proc",
							   parms).Tables[0];
	  this.dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["page"],"0").ToString());
	  this.dgData.DataSource=dt.DefaultView;
	  try
		{
		  this.dgData.DataBind ();
		}
	  catch
		{
		  // This is the fallback when the stored page is beyond this report's page count.
		  this.dgData.CurrentPageIndex=this.dgData.PageCount-1;
		  this.dgData.DataBind ();
		}
	}
	
	#region Web Form Designer generated code
	protected override void OnInit(EventArgs e)
	{
	  InitializeComponent();
	  base.OnInit (e);
	}
		
	/// <summary>
	///设计器支持所需的方法 - 不要使用代码编辑器修改
	///此方法的内容。
	/// </summary>
	private void InitializeComponent()
	{    
	  this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
	  this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
	  this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
	  this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
	  this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
	  this.Load += new System.EventHandler(this.Page_Load);

	}
	#endregion

	private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
	{
	  this.Session["page"]=e.NewPageIndex;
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
  
	private void Button1_Click(object sender, System.EventArgs e)
	{
	  BindData();
	}
	private void Linkbutton1_Click(object sender, System.EventArgs e)
	{
	  
	}
	private void lnkToExcel_Click(object sender, System.EventArgs e)
	{
	  BindData();
	  Response.Write(Gmis.PageCtrl.ExportDvToCsvFile(this,this.dgData,0,this.dgData.Columns.Count-1,"在职人员攻读博士,硕士学位分科学学生数"));
	}


	private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
	{
	  ///验证信息
	  try
		{
		  // Parsing here only checks the format. A value such as "2005" passes, while "abc" or ""
		  // throw and show the message.
		  int nd=int.Parse(YearInput.Text.Trim());
		  BindData();
		}
	  catch
		{
		  PageCtrl.ShowMessage(this,"请输入正确的年度格式 如：2005");
		}
	  // The grid is bound again whether or not the year parsed.
	  BindData();
	}
}
}
namespace Gmis.Notice
{
public class NoticeDeletePage : Nsoft.Common.PageBase
{
	protected System.Web.UI.WebControls.Label lblNum;
	protected System.Web.UI.WebControls.LinkButton lnkToExcel;
	protected System.Web.UI.WebControls.LinkButton cmdRefresh;
	protected System.Web.UI.WebControls.LinkButton cmdAdd;
	protected System.Web.UI.WebControls.HyperLink lnkExit;
	protected System.Web.UI.WebControls.TextBox StartDateBox;
	protected System.Web.UI.WebControls.TextBox EndDateBox;
	protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
	protected System.Web.UI.WebControls.DataGrid dgData;
	protected Wuqi.Webdiyer.AspNetPager pager;
	protected Gmis.SearchYx SearchYx1;

	private void Page_Load(object sender,System.EventArgs e) 
	{
	  // Postbacks skip this block. The grid keeps its ViewState until an event handler calls
	  // BindData.
	  if(!Page.IsPostBack)
		{
		  this.Session["yxvalue"]=this.SearchYx1.yxValue;
		  BindDrop();
		  BindData();
		}
	}

	private void BindDrop ()
	{
	  this.SearchYx1.BindDrop (true);
	}

	private void BindData()
	{
	  // "1=1" lets each optional filter be appended with " and".
	  string sql="select * from tzgg where 1=1";
	  System.Collections.Generic.List<System.Data.SqlClient.SqlParameter> parms=new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter>();
	  // Each filter is added only when its box is non-empty. With all boxes empty, every notice is
	  // listed, newest first.
	  if(this.StartDateBox.Text!="")
		{
		  sql=sql+" and rq>=@kssj";
		  parms.Add(new System.Data.SqlClient.SqlParameter("@kssj",this.StartDateBox.Text));
		}
	  if(this.EndDateBox.Text!="")
		{
		  sql=sql+" and rq<=@jssj";
		  parms.Add(new System.Data.SqlClient.SqlParameter("@jssj",this.EndDateBox.Text));
		}
	  if(this.SearchYx1.yxValue!="")
		{
		  sql=sql+" and yx=@yx";
		  parms.Add(new System.Data.SqlClient.SqlParameter("@yx",this.SearchYx1.yxValue));
		}
	  sql+=" order by rq desc";
	  System.Data.DataView dv=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,sql,parms.ToArray()).Tables[0].DefaultView;
	  
	  // The view has no row filter, so the table row count equals dv.Count.
	  this.lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"条)";
	  this.pager.PageSize=10;
	  this.pager.RecordCount=dv.Count;	

	  // The pager uses 1-based page numbers. A missing session value means page 1.
	  this.pager.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["tzggdelpage"],"1").ToString());
	  this.pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
	  this.pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+this.pager.PageCount.ToString()+"</b></font>";
	  this.pager.CustomInfoText+=" 当前页：<font color='red'><b>"+this.pager.CurrentPageIndex.ToString()+"</b></font>";
	  this.pager.CustomInfoText+=" 每页：<font color='blue'><b>"+this.pager.PageSize.ToString()+"</b></font>条记录";
	  
	  // The grid is 0-based, so 1 is subtracted. For example, pager page 3 becomes grid page 2.
	  this.dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["tzggdelpage"],"1").ToString())-1;
	  // An empty string leaves the query's "rq desc" order in place.
	  dv.Sort=ts.IsNull(this.Session["tzggdelsort"],"").ToString();
	  this.dgData.DataSource=dv;
	  try
		{
		  this.dgData.DataBind ();
		}
	  catch
		{
		  // Binding throws if the page is past the end, for example after deleting the last row of
		  // the final page. The grid then falls back to its last page.
		  this.dgData.CurrentPageIndex=this.dgData.PageCount-1;
		  this.dgData.DataBind ();
		}
	}

	#region Web Form Designer generated code
	protected override void OnInit(EventArgs e)
	{
	  InitializeComponent();
	  base.OnInit (e);
	}
		
	/// <summary>
	///设计器支持所需的方法 - 不要使用代码编辑器修改
	///此方法的内容。
	/// </summary>
	private void InitializeComponent()
	{    
	  this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
	  this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
	  this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
	  this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
	  this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
	  this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
	  this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
	  this.Load += new System.EventHandler(this.Page_Load);

	}
	#endregion

	private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
	{
	  this.Session["tzggdelpage"]=e.NewPageIndex+1;
	  BindData();
	}
	private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
	{
	  // Clicking the same column twice stores "expr desc". A third click no longer matches the
	  // stored value, so the sort goes back to ascending.
	  if(ts.IsNull(this.Session["tzggdelsort"],"").ToString()==e.SortExpression)
		this.Session["tzggdelsort"]=e.SortExpression+" desc";
	  else
		this.Session["tzggdelsort"]=e.SortExpression;
	  BindData();
	}
	private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
	{
	  if(e.Item.ItemIndex>=0)
		{
		  e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
		  e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
		}
	  // The confirm is added only to items that contain a "linkDel" control. Header and footer
	  // rows return null here.
	  System.Web.UI.WebControls.LinkButton linkDel=(System.Web.UI.WebControls.LinkButton)e.Item.FindControl("linkDel");
	  if (linkDel!=null)
		linkDel.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
	}	

	private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
	{
	  GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,
			"delete from tzgg where tzid=@tzid",
			new System.Data.SqlClient.SqlParameter[]{new System.Data.SqlClient.SqlParameter("@tzid",this.dgData.DataKeys[e.Item.ItemIndex].ToString())});
	  BindData();
	}
	private void cmdAdd_Click(object sender, System.EventArgs e)
	{
	  // The department choice is kept in the session before redirecting to the edit page.
	  this.Session["yxvalue"]=this.SearchYx1.yxValue;
	  this.Response.Redirect("tzggedit.aspx");
	}

	private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
	{
	  // The department is saved before binding, so later pages can reuse the same choice.
	  this.Session["yxvalue"]=this.SearchYx1.yxValue;
	  BindData();
	}

	private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
	{
	  // The index from the pager is stored as the pager numbers it, and BindData subtracts 1 for
	  // the grid.
	  this.Session["tzggdelpage"]=e.NewPageIndex;
	  BindData();
	}
}
}
namespace Gmis.Notice
{
using Nsoft.Common;
using GmisData;

public class NoticeDetailPage : Nsoft.Common.PageBase
{
	protected System.Web.UI.WebControls.Label lbltm;
	protected System.Web.UI.WebControls.Label lbljzsj;
	protected System.Web.UI.WebControls.Label lblfbsj;
	protected System.Web.UI.WebControls.Button Button1;
	protected System.Web.UI.WebControls.Label lblfbyx;
	protected System.Web.UI.HtmlControls.HtmlTableCell td1;

	private void Page_Load(object sender,System.EventArgs e) 
	{
	  if(!Page.IsPostBack)
		{
		  // The page binds only when a non-empty id is in the query string. Without one, every
		  // label stays blank.
		  if(ts.IsNull(this.Request.QueryString["id"],"").ToString()!="") BindData();
		}
	}

	private void BindData()
	{
	  string sql="select * from tzgg where 1=1";
	  System.Collections.Generic.List<System.Data.SqlClient.SqlParameter> parms=new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter>();
	  if(ts.IsNull(this.Request.QueryString["id"],"").ToString()!="")
		{
		  sql=sql+" and tzid=@tzid";
		  parms.Add(new System.Data.SqlClient.SqlParameter("@tzid",ts.IsNull(this.Request.QueryString["id"],"").ToString()));
		}
	  System.Data.DataSet ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),System.Data.CommandType.Text,sql,parms.ToArray());
	  if(ds.Tables[0].Rows.Count==0) return;
	  // Rows[0] is read directly; an id that matches no notice leaves the labels blank.
	  this.lbltm.Text=ds.Tables[0].Rows[0]["tm"].ToString();
		this.lblfbsj.Text="发布日期:"+ds.Tables[0].Rows[0]["rq"].ToString()+" ";
	  this.lbljzsj.Text="截止日期:"+ds.Tables[0].Rows[0]["jzrq"].ToString();
	  this.td1.InnerHtml=ds.Tables[0].Rows[0]["nr"].ToString();
	  // The attachment link is shown only when a file name is stored. The name is HTML-encoded
	  // both in the link and in its text.
	  if (ds.Tables[0].Rows[0]["yjmc"].ToString()!="")
		this.td1.InnerHtml=this.td1.InnerHtml+"<br>附件:<a href='../../photo/"+Server.HtmlEncode(ds.Tables[0].Rows[0]["yjmc"].ToString())+"' target=_blank >"+Server.HtmlEncode(ds.Tables[0].Rows[0]["yjmc"].ToString())+"</a>";
	  /////发布学校
	  if(ds.Tables[0].Rows[0]["yx"].ToString()!="")
		{
		  // The department name is looked up from py_xs by the notice's yx code, and only when
		  // that code is non-empty.
		  System.Data.DataSet ds1=SqlData.ExecuteDataset(DbConfig.GetSetting(),System.Data.CommandType.Text,
			"select * from py_xs where xsbh=@xsbh",
			new System.Data.SqlClient.SqlParameter[]{new System.Data.SqlClient.SqlParameter("@xsbh",ds.Tables[0].Rows[0]["yx"].ToString())});
	  this.lblfbyx.Text="发布院系:"+ds1.Tables[0].Rows[0]["xsmc"].ToString();
		}
	}
	
	#region Web Form Designer generated code
	protected override void OnInit(EventArgs e)
	{
	  InitializeComponent();
	  base.OnInit (e);
	}
		
	/// <summary>
	///设计器支持所需的方法 - 不要使用代码编辑器修改
	///此方法的内容。
	/// </summary>
	private void InitializeComponent()
	{    
	  this.Button1.Click += new System.EventHandler(this.Button1_Click);
	  this.Load += new System.EventHandler(this.Page_Load);

	}
	#endregion

	private void Button1_Click(object sender, System.EventArgs e)
	{
	  // The response writes a script that closes the browser window.
	  Response.Write("<script>window.close();</script>");
	}
}
}
