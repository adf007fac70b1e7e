/*
 * Lists test score records from xj_tkxxb for students whose xsfl is '3', joined to the student,
 * supervisor, department and major tables, in a paged, sortable grid. Filters come from the
 * department/major picker plus two SeachSel field-search controls whose SQL fragments are appended
 * to the query. BindData, BuildSQL and the grid handlers keep the page index in Session under
 * "page" and the sort under "tdxltkcjlistsort".
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using NsoftReport;
using Nsoft.Common;  
using GmisData;

namespace Gmis.StudentRecords
{
	/// <summary>
	/// StudentTestScoreList 的摘要说明。
	/// </summary>
	public class StudentTestScoreList : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected HtmlInputImage cmdQuery;
		/// <summary>
		/// Each search control is pointed at table xj in BindDrop and contributes its QuerySql to
		/// BuildSQL.
		/// </summary>
		protected SeachSel SeachSel1;
		protected SeachSel SeachSel2;
    protected SearchYxZy SearchYxZy1;

	
		#region Web 窗体设计器生成的代码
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
      this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
      this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
      this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
      this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
      this.Load += new System.EventHandler(this.Page_Load);
    }
		#endregion
		#endregion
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
      SeachSel1.TableName = "xj";
      SeachSel2.TableName = "xj";
      SeachSel1.BindField(false);
      SeachSel2.BindField(false);
      this.SearchYxZy1.BindDrop(false);
    }


		private void BindData()
		{
      
      DataView view = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,BuildSQL()).Tables[0].DefaultView;
      lblNum.Text = "(共:"+view.Table.Rows.Count.ToString()+"人)";
			// A missing Session value means page 0.
			dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["page"],"0").ToString());
      view.Sort = ts.IsNull(Session["tdxltkcjlistsort"],"").ToString();
			dgData.PageSize = int.Parse(PageBase.sPageSize);
			dgData.DataSource = view;
			// If the stored page is beyond the result, DataBind throws and the catch binds the
			// last page, PageCount-1.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				//当前页无数据,执行模拟点击末页代码
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}	
		}

    public string BuildSQL()
    {
      string strWhere1="";
      string strWhere2="";
      string strSql = "select xj_tkxxb.tkwymc,xj_tkxxb.tkwycj,tkwyrq=convert(varchar,xj_tkxxb.tkwyrq,111),xj_tkxxb.tkwyzh,";
          strSql += "xj_tkxxb.zhksmc,zhksrq=convert(varchar,xj_tkxxb.zhksrq,111),xj_tkxxb.zhkscj,xj_tkxxb.zhkshgzh,xj_tkxxb.bz,";
          // Names are HTML-escaped inside the SQL before being wrapped in link markup. & is
          // replaced first so the &lt; and &gt; added afterwards are not escaped again; for
          // example, "A<B" becomes "A&lt;B".
          strSql += "xj.xh,'<a href=student_info1.aspx?studentid='+xj.xh+'&Action=view target=_blank>'+replace(replace(replace(xj.xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm,xk_dsxx.dsbh,";
          strSql +="'<a href=../xkjsb/ssdsjbxx/ssdsjbxx.aspx?id='+xk_dsxx.dsbh+'&Action=view target=_blank>'+replace(replace(replace(xk_dsxx.dsxm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' dsxm,";
          strSql +="py_xs.xsmc,py_zy.mc zymc from xj_tkxxb left join xj on xj_tkxxb.xh=xj.xh left join xk_dsxx on xj.dsbh=xk_dsxx.dsbh ";
          strSql +="left join py_xs on xj.yxsh=py_xs.xsbh left join py_zy on xj.zydm=py_zy.zydm where xsfl='3'";
          
      if (SearchYxZy1.yxValue!="")
          strSql = strSql + " and xj.yxsh='" + SearchYxZy1.yxValue.Replace("'", "''") + "'";
      if (SearchYxZy1.zyValue!="")
          strSql = strSql + " and xj.zydm='" + SearchYxZy1.zyValue.Replace("'", "''") + "'";
      // QuerySql is appended as is, with no connector added, so each fragment must begin with its
      // own " and ..." condition; an empty fragment adds nothing.
      if (SeachSel1.QuerySql != "")
        strWhere1 = SeachSel1.QuerySql;
      if (SeachSel2.QuerySql != "" )
        strWhere2 = SeachSel2.QuerySql;
      strSql = strSql + strWhere1.ToString() + strWhere2.ToString();
      return strSql;
    }
	
	
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Stored before rebinding because BindData reads the page from Session.
			Session["page"]=e.NewPageIndex;
      BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Only data rows, whose ItemIndex is 0 or more, get the hover colour.
			if(e.Item.ItemIndex>=0)
			{
        e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
        e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
      // The same column clicked twice gives "column desc"; a third click finds the stored value
      // unequal and goes back to ascending.
      if(ts.IsNull(Session["tdxltkcjlistsort"],"").ToString()==e.SortExpression)
				Session["tdxltkcjlistsort"]=e.SortExpression+" desc";
			else
        Session["tdxltkcjlistsort"]=e.SortExpression;
      BindData();
		}

    private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
    {
      // Keeps the stored page and sort; only the filters take new values.
      BindData();
    }
	}
  
}
