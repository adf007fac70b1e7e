/*
 * Lists the distinct courses for which the logged-in teacher has schedule rows, optionally limited
 * to the term picked in drpxq. The query and add buttons copy the chosen term into
 * Session["py_kcskjh_xq"], where the edit page reads it. The edit page also shares
 * Session["page"].
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;

namespace Gmis.Scheduling
{
	/// <summary>
	/// py_kcskjhlist 的摘要说明。
	/// </summary>
    public class py_kcskjhlist : PageBase
	{

    protected System.Web.UI.WebControls.Label lblNum;
    protected System.Web.UI.WebControls.LinkButton lnkToExcel;
    protected System.Web.UI.WebControls.LinkButton cmdRefresh;
    protected System.Web.UI.WebControls.LinkButton cmdAdd;
    protected System.Web.UI.WebControls.HyperLink lnkExit;
    protected System.Web.UI.WebControls.DataGrid dgData;
    protected System.Web.UI.WebControls.DropDownList drpxq;
    protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
      {
        BindDrop();
				BindData();
			}
		}
    private void BindDrop()
    {
      // Terms come highest code first and no blank item is added, so after binding the first term
      // is selected and BuildSQL filters on it.
      drpxq.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select termcode,termname from py_tabterm order by termcode desc");

       drpxq.DataTextField = "termname";
       drpxq.DataValueField = "termcode";
       drpxq.DataBind();
    }
    /// <summary>
    /// 形成sql语句
    /// </summary>
    /// <returns></returns>
    public  string BuildSQL()
    {

      // The join condition is appended after the optional term clause. @xq is passed anyway and
      // stays unused when drpxq is empty, which happens only when py_tabterm has no rows.
      string strSql="select distinct b.kcbh,b.kcmc,b.kczxs,b.kcxf,b.kkfs  from py_kcskjh a,py_kc b where a.jsbh=@jsbh  and 1=1 ";
       if(drpxq.SelectedValue!="")
        strSql +=" and a.xq=@xq";
      
      strSql+=" and a.kcbh=b.kcbh";

    	return strSql;
    }

    private void BindData()
    {
      string strSql="";
       strSql =BuildSQL();
      //绑定数据   
     
      DataSet ds=new DataSet();
      ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql,
        new SqlParameter("@jsbh",Convert.ToString(Session["Gmis_LoginUserId"])),
        new SqlParameter("@xq",drpxq.SelectedValue));
     
      DataView myDataView= ds.Tables[0].DefaultView;

      // The count covers every row before paging; 25 rows show (共:25个) even with a page size of
      // 10.
      lblNum.Text ="(共:"+myDataView.Table.Rows.Count.ToString()+"个)";

      // A stored index past the last page makes DataBind throw, and the catch below falls back to
      // the last page.
      dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString());       	//排序
			// An empty sort expression leaves the rows in query order.
			myDataView.Sort=ts.IsNull(this.Session["kcxxwh_jssort"],"").ToString();
      dgData.PageSize=int.Parse(sPageSize);
      dgData.DataSource =myDataView;
 
      try
      {
        dgData.DataBind();
      }
      catch
      {
        dgData.CurrentPageIndex=dgData.PageCount -1;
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
      this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
      this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
      this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
      this.Load += new System.EventHandler(this.Page_Load);

    }
		#endregion

    private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
    {
      // The term is saved here so the edit page can read it when it is opened next.
      this.Session["py_kcskjh_xq"]=drpxq.SelectedValue;
      BindData();
    }


    private void cmdRefresh_Click(object sender, System.EventArgs e)
    {
      BindData();
    }

    private void cmdAdd_Click(object sender, System.EventArgs e)
    {
       // The edit page reads this term on its first load, so it has to be set before the redirect.
       this.Session["py_kcskjh_xq"]=drpxq.SelectedValue;
      Response.Redirect("py_kcskjhedit.aspx");
    }

  
	}
}
