/*
 * Lists notices from tzgg, newest rq first, with optional start date, end date and yx filters, and
 * deletes a row after a browser confirm. BindData rebuilds the query and rebinds both the
 * AspNetPager and the DataGrid after every change. It reads the current page and sort from
 * Session, so they survive postbacks. The page is kept 1-based in Session["tzggdelpage"]; the
 * pager uses it directly and the grid uses it minus one.
 */
using System;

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
	  if(!Page.IsPostBack)
		{
		  // Keeps the initial yx choice in Session; cmdAdd_Click and cmdQuery_ServerClick refresh
		  // it the same way before leaving or rebinding.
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
	  // "where 1=1" lets each filter below be appended as " and ..." whether or not an earlier one
	  // was added.
	  string sql="select * from tzgg where 1=1";
	  System.Collections.Generic.List<System.Data.SqlClient.SqlParameter> parms=new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter>();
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
	  
	  this.lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"条)";
	  this.pager.PageSize=10;
	  this.pager.RecordCount=dv.Count;	

	  // Session holds a 1-based page number; with no value yet, page 1 is shown.
	  this.pager.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["tzggdelpage"],"1").ToString());
	  this.pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
	  this.pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+this.pager.PageCount.ToString()+"</b></font>";
	  this.pager.CustomInfoText+=" 当前页：<font color='red'><b>"+this.pager.CurrentPageIndex.ToString()+"</b></font>";
	  this.pager.CustomInfoText+=" 每页：<font color='blue'><b>"+this.pager.PageSize.ToString()+"</b></font>条记录";
	  
	  // The grid's index is 0-based, so stored page 3 becomes CurrentPageIndex 2.
	  this.dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["tzggdelpage"],"1").ToString())-1;
	  dv.Sort=ts.IsNull(this.Session["tzggdelsort"],"").ToString();
	  this.dgData.DataSource=dv;
	  try
		{
		  this.dgData.DataBind ();
		}
	  catch
		{
		  // DataBind throws when the stored page is past the last one, for example after deleting
		  // the only row on the final page; the grid then falls back to its last page and binds
		  // again.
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
	  // Converts the grid's 0-based NewPageIndex to the 1-based value kept in Session.
	  this.Session["tzggdelpage"]=e.NewPageIndex+1;
	  BindData();
	}
	private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
	{
	  // Clicking the same column twice switches to descending: "tm" becomes "tm desc". A third
	  // click no longer matches "tm" exactly, so it returns to ascending.
	  if(ts.IsNull(this.Session["tzggdelsort"],"").ToString()==e.SortExpression)
		this.Session["tzggdelsort"]=e.SortExpression+" desc";
	  else
		this.Session["tzggdelsort"]=e.SortExpression;
	  BindData();
	}
	private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
	{
	  // Header, footer and pager items have ItemIndex -1, so only data rows get the hover colour.
	  if(e.Item.ItemIndex>=0)
		{
		  e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
		  e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
		}
	  System.Web.UI.WebControls.LinkButton linkDel=(System.Web.UI.WebControls.LinkButton)e.Item.FindControl("linkDel");
	  if (linkDel!=null)
		linkDel.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
	}	

	private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
	{
	  // The key comes from DataKeys at the clicked item's index; the list is then rebound so the
	  // counts and pages reflect the deletion.
	  GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,
			"delete from tzgg where tzid=@tzid",
			new System.Data.SqlClient.SqlParameter[]{new System.Data.SqlClient.SqlParameter("@tzid",this.dgData.DataKeys[e.Item.ItemIndex].ToString())});
	  BindData();
	}
	private void cmdAdd_Click(object sender, System.EventArgs e)
	{
	  this.Session["yxvalue"]=this.SearchYx1.yxValue;
	  this.Response.Redirect("tzggedit.aspx");
	}

	private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
	{
	  this.Session["yxvalue"]=this.SearchYx1.yxValue;
	  BindData();
	}

	private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
	{
	  // The pager's NewPageIndex is stored as is, because it already uses the same 1-based
	  // numbering as Session.
	  this.Session["tzggdelpage"]=e.NewPageIndex;
	  BindData();
	}
}
}
