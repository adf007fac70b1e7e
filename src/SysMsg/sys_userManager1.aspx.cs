/*
 * Lists user accounts from sys_user in a paged DataGrid, filtered by a department list and a
 * user-group list. On first load Bindyx fills both lists, then BindData builds the SQL from their
 * selected values, queries, shows the row count and binds the grid. The current page index lives
 * in Session["page"], which the paging handler writes and BindData reads. Search, paging and
 * delete all end by calling BindData again, while the add button redirects to the edit page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Nsoft.Common;



namespace Gmis.SysMsg
{
	public class sys_userManager1 : Nsoft.Common.PageBase
	{
    protected System.Web.UI.WebControls.DropDownList dlistyx;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
    protected System.Web.UI.WebControls.Label lblNum;
    protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
    protected System.Web.UI.WebControls.LinkButton cmdAdd;
    protected System.Web.UI.WebControls.DropDownList UserGroupList;
    protected System.Web.UI.WebControls.DataGrid dgData;

    private void Page_Load(object sender, System.EventArgs e)
    {
      // 在此处放置用户代码以初始化页面
      if(!Page.IsPostBack)
      {
        Bindyx();
        BindData();
      }

    }
    /// <summary>
    /// Doubles each single quote so the value can sit inside a quoted SQL literal; for example
    /// O'Neil becomes O''Neil, and null becomes an empty string.
    /// </summary>
    private static string SqlText(string value)
    {
      if(value==null)
        return "";
      return value.Replace("'","''");
    }
    /// <summary>
    /// Must run before BindData on first load, since BindData reads the selected values of both
    /// lists filled here.
    /// </summary>
    private void Bindyx()
    {
      dlistyx.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select xsbh,xsmc from py_xs");
      dlistyx.DataTextField = "xsmc";
      dlistyx.DataValueField = "xsbh";
      dlistyx.DataBind();
      // Both items go in at index 0, so "全部" (value XXXX) ends up first and is the default; XXXX
      // tells BindData to skip the ssyx filter, while the empty-value item filters on ssyx = ''.
      dlistyx.Items.Insert(0,new ListItem("研究生处",""));
      dlistyx.Items.Insert(0,new ListItem("全部","XXXX"));
      // No blank item is added, so the first returned group is selected by default and BindData
      // filters by it unless its groupcode is empty.
      UserGroupList.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from t_comm_usergroup where groupcode in('js','yxms_ms','fwhms') or left(groupcode,2)='yx'");
      UserGroupList.DataTextField = "groupdesc";
      UserGroupList.DataValueField = "groupcode";
      UserGroupList.DataBind();
    }
		private void BindData()
    {
       // A status of '1' shows as 无效; any other value, including null, shows as 有效.
       string sqltxt = "select userid,ssyx,username,passwd,case when status='1' then '无效' else '有效' end as status,role,"; 
       // yhz is the description of the user's lowest-ordered group code, or null if the user has
       // no group; "where 1=1" lets each filter append with a leading "and".
       sqltxt += " yhz=(select top 1 groupdesc from t_comm_usergroup where groupcode in(select groupcode from t_comm_useringroup where userid=sys_user.userid) order by groupcode) from  sys_user where 1=1 ";
          if(dlistyx.SelectedValue!="XXXX")
			sqltxt = sqltxt+"and ssyx = '" + SqlText(dlistyx.SelectedValue)+"'";
			if(UserGroupList.SelectedValue!="")
          sqltxt = sqltxt+" and userid in(select userid from t_comm_useringroup where groupcode in(select groupcode from t_comm_usergroup where groupcode='"+SqlText(UserGroupList.SelectedValue)+"'))";
			sqltxt+= " order by userid ";
          DataView dv;
          dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sqltxt).Tables[0].DefaultView;

          // The count covers every matching row, not just the current page.
          lblNum.Text = "记录数共有：("+dv.Count+")条";
          dgData.CurrentPageIndex = int.Parse(PageBase.ts.IsNull(Session["page"],"0").ToString());
          dgData.DataSource = dv;
          // If the stored page no longer exists, for example index 3 when only 3 pages remain
          // after a delete or a narrower filter, DataBind throws and the grid rebinds on the last
          // page, index 2.
          try
          {
             dgData.DataBind();
          }
          catch
          {
             dgData.CurrentPageIndex =  dgData.PageCount-1;
             dgData.DataBind();
          }
                  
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
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
      this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
      this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
       this.dgData.DeleteCommand+=new DataGridCommandEventHandler(dgData_DeleteCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

    /// <summary>
    /// Fills the droSSYX1 and droSSYX lists in an item with the department list, running one query
    /// for each list found.
    /// </summary>
    private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
      DropDownList dropList = (DropDownList)e.Item.FindControl("droSSYX1");
      if (dropList != null)
      {
        dropList.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select xsbh,xsmc from py_xs");
        dropList.DataTextField = "xsmc";
        dropList.DataValueField = "xsbh";
        dropList.DataBind();

      }
      dropList = (DropDownList)e.Item.FindControl("droSSYX");
      if (dropList != null)
      {
        dropList.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select xsbh,xsmc from py_xs");
        dropList.DataTextField = "xsmc";
        dropList.DataValueField = "xsbh";
        dropList.DataBind();

      }

    }
       private void dgData_DeleteCommand(object source,DataGridCommandEventArgs  e)
 
          {
                  // The key comes from the grid's DataKeys at the clicked row's index; one batch
                  // removes the user and then the user's group memberships.
                  string id = SqlText(this.dgData.DataKeys[e.Item.ItemIndex].ToString());
                  string deleteSql= "delete sys_user where userid='" + id + "' " ;
                  deleteSql += "delete from t_comm_useringroup where userid='" + id + "'";
                  SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text, deleteSql);
                  BindData();
             }
    private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
    {
      // Header, footer and pager items have ItemIndex -1, so only data rows get the hover colors.
      if(e.Item.ItemIndex >= 0)
      {
        e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
        e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
      }
      LinkButton lnk = (LinkButton)e.Item.FindControl("LinkButton1");
      if (lnk != null)
        lnk.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");

    }
  
    private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
    {
      // Stored in session so BindData restores this page on later rebinds.
      Session["page"] = e.NewPageIndex;
      BindData();
    }

    private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
      BindData();

    }

    private void cmdAdd_Click(object sender, System.EventArgs e)
    {
      Response.Redirect("sys_useEdit1.aspx");
    }
	}


}
