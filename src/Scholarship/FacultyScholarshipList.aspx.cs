/*
 * Lists jxj_yxjxj award records joined to student, college and major data, filtered by college,
 * grade, student type, award level and award year. BindDrop fills the filter lists, then restores
 * the last selections from the yxjxjgl cookie. SaveSelCookie writes that cookie on a query and
 * before leaving to edit a record, so the list reopens with the same filters. BindData builds the
 * query and applies the page index and sort expression kept in session under yxjxjglpage and
 * yxjxjglsort. Add and edit send the user to FacultyScholarshipEdit.aspx, while delete runs
 * directly here.
 */
namespace Gmis.Scholarship
{
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using LogicLayer;
using GmisData;
using System.Data.SqlClient;

/// <summary>
///	FacultyScholarshipList 的摘要说明。
/// </summary>
public class FacultyScholarshipList : PageBase
{
	protected System.Web.UI.WebControls.DropDownList dronj;
	protected System.Web.UI.WebControls.DropDownList StudentTypeList;
	protected System.Web.UI.WebControls.Label lblNum;
	protected System.Web.UI.WebControls.LinkButton cmdRefresh;
	protected System.Web.UI.WebControls.HyperLink lnkExit;
	protected System.Web.UI.WebControls.DataGrid dgData;
	protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
	protected System.Web.UI.WebControls.LinkButton cmdAdd;
	protected System.Web.UI.WebControls.DropDownList AwardLevelList;
	protected System.Web.UI.WebControls.DropDownList YearList;
	protected SearchYx SearchYx1;

	private void Page_Load(object sender, System.EventArgs e)
	{
		// 在此处放置用户代码以初始化页面
		if(!Page.IsPostBack)
		{
			BindDrop();
			BindData();
		}
	}
	private static string SqlEscape(string value)
	{
		return value==null ? "" : value.Replace("'","''");
	}
	private void BindDrop()
	{
		SearchYx1.BindDrop(true);	//绑定院系
		//绑定学生类别(学生类型)
		StudentTypeList.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select xslbm,xslb from dm_xslb").Tables[0].DefaultView;
		StudentTypeList.DataTextField="xslb";
		StudentTypeList.DataValueField="xslbm";
		StudentTypeList.DataBind();
		// Each '--全部--' item has an empty value, which BindData reads as no filter on that field.
		StudentTypeList.Items.Insert(0,new ListItem("--全部--",""));
		//绑定年级
		dronj.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select Distinct nj from xj order by nj desc").Tables[0].DefaultView;
		dronj.DataTextField="nj";
		dronj.DataValueField="nj";
		dronj.DataBind();
		dronj.Items.Insert(0,new ListItem("--全部--",""));

		//绑定奖励等级
		AwardLevelList.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select jldm,jlmc from dm_yxjxj order by jldm").Tables[0];
		AwardLevelList.DataTextField="jlmc";
		AwardLevelList.DataValueField="jldm";
		AwardLevelList.DataBind();
		AwardLevelList.Items.Insert(0,new ListItem("--全部--",""));
		//绑定获奖年份
		YearList.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct year(jlsj) nd from jxj_yxjxj order by nd desc").Tables[0].DefaultView;
		YearList.DataTextField="nd";
		YearList.DataValueField="nd";
		YearList.DataBind();
		YearList.Items.Insert(0,new ListItem("--全部--",""));

		//绑定cookie
		System.Web.HttpCookie Cookies=this.Request.Cookies["yxjxjgl"];
		if(Cookies != null)
		{	
			// Cookie values are applied only on first load and after the lists are bound, so a
			// saved value can match an item; the SearchYx1 selection is not stored in the cookie.
			PageCtrl.SetDrpValue(dronj,Cookies.Values["nj"]);
			PageCtrl.SetDrpValue(StudentTypeList,Cookies.Values["xslb"]);
			PageCtrl.SetDrpValue(AwardLevelList,Cookies.Values["jldj"]);
			PageCtrl.SetDrpValue(YearList,Cookies.Values["nd"]);
		}
	}
	private void BindData()
	{
		string strSQL="select b.id,a.xh,a.xm,c.xsmc,d.zymc,b.jlmc,b.jlje,convert(varchar(10),b.jlsj,120) jlsj,b.djr ";
		strSQL+="from jxj_yxjxj b left join xj a on a.xh=b.xh left join py_xs c on a.yxsh=c.xsbh left join v_zy d on left(a.xsfl,1)+a.zydm=d.id where 1=1 ";
							  
		// Each filter adds an AND clause only for a non-empty value, and the leading 1=1 lets
		// every clause start with and.
		if(SearchYx1.yxValue!="")
			strSQL+=" and a.yxsh='"+SqlEscape(SearchYx1.yxValue)+"' ";
		if(dronj.SelectedValue!="")
			strSQL+=" and a.nj='"+SqlEscape(dronj.SelectedValue)+"' ";
		if(StudentTypeList.SelectedValue!="")
			strSQL+=" and a.xslb='"+SqlEscape(StudentTypeList.SelectedValue)+"'";
		if(AwardLevelList.SelectedValue!="")
			strSQL+=" and b.jldj='"+SqlEscape(AwardLevelList.SelectedValue)+"' ";
		if(YearList.SelectedValue!="")
			strSQL+=" and year(b.jlsj)='"+SqlEscape(YearList.SelectedValue)+"'";
		DataView mydata = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSQL).Tables[0].DefaultView;
		// The count covers all matching rows, before paging.
		lblNum.Text="信息列表：共"+mydata.Count+"人";
		// The page index survives postbacks in session and starts at 0 when none is stored.
		dgData.CurrentPageIndex =int.Parse(ts.IsNull(Session["yxjxjglpage"],"0").ToString());
		mydata.Sort=ts.IsNull(Session["yxjxjglsort"],"").ToString();
		dgData.PageSize=int.Parse(PageBase.sPageSize);
		dgData.DataSource =mydata;
		// If the stored page no longer exists, binding throws. For example, page 4 no longer
		// exists after a stricter filter leaves 25 rows at a page size of 10. The grid is then
		// moved to PageCount-1, here index 2, and bound again, while the session value is left as
		// it was.
		try
		{
			dgData.DataBind();
		}
		catch
		{
			dgData.CurrentPageIndex =dgData.PageCount-1;
			dgData.DataBind();
		}
	}
	private void SaveSelCookie()
	{
		// No expiry is set, so the browser keeps this cookie only for its session.
		HttpCookie Cookies=new HttpCookie("yxjxjgl");
		Cookies.Values.Add("nj",dronj.SelectedValue);
		Cookies.Values.Add("xslb",StudentTypeList.SelectedValue);
		Cookies.Values.Add("jldj",AwardLevelList.SelectedValue);
		Cookies.Values.Add("nd",YearList.SelectedValue);
		
		Response.AppendCookie(Cookies);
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
		this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
		this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
		this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
		this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
		this.dgData.SortCommand +=new DataGridSortCommandEventHandler(dgData_SortCommand);
		this.dgData.UpdateCommand +=new DataGridCommandEventHandler(dgData_UpdateCommand);
		this.dgData.DeleteCommand +=new System.Web.UI.WebControls.DataGridCommandEventHandler(dgData_DeleteCommand);
		this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
		this.Load += new System.EventHandler(this.Page_Load);
	}
	#endregion
	private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
	{
		if(e.Item.ItemIndex>=0)
		{
			e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
			e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
		}	
		LinkButton button=(LinkButton)e.Item.FindControl("LinkButton1");
		if(button!=null)
			button.Attributes.Add("onclick","return confirm('确定要删除该记录吗？')");
	}
	private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
	{
		SaveSelCookie();
		BindData();
	}

	private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
	{
		// Storing the new index in session lets later binds, including those after sorting or
		// filtering, keep the page.
		Session["yxjxjglpage"]=e.NewPageIndex;
		BindData();
	}

	private void cmdRefresh_Click(object sender, System.EventArgs e)
	{
		BindData();
	}

	private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
	{
		// Choosing the same column again toggles between ascending and descending. For example, xh
		// becomes xh desc, and a further click compares xh desc with xh, finds them different, and
		// stores xh again.
		if(ts.IsNull(Session["yxjxjglsort"],"").ToString()==e.SortExpression)
			Session["yxjxjglsort"]=e.SortExpression+" desc";
		else
			Session["yxjxjglsort"]=e.SortExpression;
		BindData();
	}

	private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
	{
		// The filters are saved first, so the list restores them when the edit page redirects
		// back.
		SaveSelCookie();
		Response.Redirect("FacultyScholarshipEdit.aspx?id="+dgData.DataKeys[e.Item.ItemIndex].ToString());
	}

	private void cmdAdd_Click(object sender, System.EventArgs e)
	{
		Response.Redirect("FacultyScholarshipEdit.aspx");
	}

	private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
	{
		
		// The row key from DataKeys is quoted as the id, and the grid is rebound afterwards.
		string strSQL="delete from jxj_yxjxj where id='"+SqlEscape(dgData.DataKeys[e.Item.ItemIndex].ToString())+"'";
		SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strSQL);
		BindData();
	}
}
}
