/*
 * Shows a paged, sortable, read-only grid of xk_dsxx records and the filter controls that narrow
 * it. Page_Load fills the filters once and calls BindData. Later clicks on query, sort headers or
 * pages also end in BindData, which runs the SQL from BuildSQL and binds every row to dgData and
 * the AspNetPager. The page number (1-based) and the sort expression are kept in session under
 * yjsdsxxSearchpage and yjsdsxxcxsort, so they survive postbacks.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LogicLayer;
using GmisData;
using Nsoft.Common;
using Wuqi.Webdiyer;

namespace Gmis.Enrollment
{
	public class yjsdsxxSearch : PageBase
	{
		private RecordDao _xkdsxx =new RecordDao();  
		protected System.Web.UI.WebControls.Label lblRightID;
		protected System.Web.UI.WebControls.HyperLink lnkExit ;
		//关键字数据
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected SeachSel SeachSel1;

		protected System.Web.UI.WebControls.RadioButtonList RadioButtonList1;
		protected System.Web.UI.WebControls.DropDownList drpdslb;
		protected System.Web.UI.WebControls.DropDownList drpzzxx;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DropDownList Drpsxzy;
		protected SearchYx SearchYx1;

		#region 自定义方法
		private void  Page_Load(object sender , System.EventArgs e)
		{
			// The controls are filled only on the first request, so postbacks keep the user's
			// selections for BuildSQL to read.
			if(!IsPostBack)
			{
				this.SeachSel1.TableName="xk_dsxx";
				this.SeachSel1.BindField(true);

				SearchYx1.BindDrop(true);
				
				DataView tempview=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct zydm,zydm+mc mc from PY_zy order by zydm desc").Tables[0].DefaultView;
				Drpsxzy.DataSource=tempview;
				Drpsxzy.DataTextField="mc";
				Drpsxzy.DataValueField="zydm";
				Drpsxzy.DataBind();
				// The item is inserted after DataBind because binding replaces the items; its
				// empty value tells BuildSQL to skip this filter.
				Drpsxzy.Items.Insert(0,new ListItem("--请选择--",""));
 
				BindData();
			}
		}

		private void BindData()
		{
			// The whole result set is loaded, and the DataGrid does the paging in memory.
			DataTable dtbl = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, BuildSQL()).Tables[0];
			this.lblRightID.Text = " 导师信息共：(" + dtbl.Rows.Count  +"条)";
			pager.PageSize = 15;
			// PageCount comes from RecordCount and PageSize; for example, 31 rows at 15 per page
			// give 3 pages.
			pager.RecordCount = dtbl.Rows.Count;
			pager.CurrentPageIndex=int.Parse(PageBase.ts.IsNull( Session["yjsdsxxSearchpage"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";


			// The session page is 1-based and the grid index is 0-based, so stored page 3 becomes
			// index 2; an empty session gives page 1.
			this.dgData.CurrentPageIndex = int.Parse(PageBase.ts.IsNull( Session["yjsdsxxSearchpage"],"1").ToString())-1;
			// When the grid is given a DataTable it binds the table's DefaultView, so this sort
			// applies; an empty value keeps the SQL order by a.dsbh.
			dtbl.DefaultView.Sort =PageBase.ts.IsNull( Session["yjsdsxxcxsort"],"").ToString();
			this.dgData.DataSource = dtbl;
			// Binding throws when the index is at or past the page count, for example when page 5
			// is stored but a narrower filter now yields 2 pages; the catch then shows the last
			// page.
			try
			{
				this.dgData.DataBind();

			}
			catch
			{
				this.dgData.CurrentPageIndex = this.dgData.PageCount-1;
				this.dgData.DataBind();
			}
		}

		/// <summary>
		/// Doubles single quotes so the value fits inside a quoted SQL literal, for example O'Neil
		/// becomes O''Neil; null gives "".
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}

		/// <summary>
		/// Builds the listing query. Starting from "where 1=1" lets every filter be appended as "
		/// and ...". Both branches select the same columns and differ only in how the unit filter
		/// works.
		/// </summary>
		public string BuildSQL()
		{
			string vsql="";


			if (PageBase.xxdm() == "10107") 
			{
				vsql = "select a.dsbh,";
				// The & is replaced first so that the & inside the &lt; and &gt; added afterwards
				// is not encoded again.
				vsql += "  " + "'<a href = ./dskyInfo/dsInfo.aspx?returnUrl=../yjsdsxxwh.aspx&dsbh='+a.dsbh+'&Action=view target=_blank >'+replace(replace(replace(a.dsxm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>'" + "    dsxm,";
				vsql += " case xbm when '1' then '男' else '女' end xbm,xsmc=(select xsmc from py_xs where xsbh=a.yxsh),zgxw=(select xw from dm_zgxw where xwm=a.xwm),";
				vsql += " case when zgxx='1' then '在岗' when zgxx='2' then '退休' when zgxx='3' then '调离' when zgxx='4' then '出国' when zgxx='5' then '过世' when zgxx='6' then '其他' end sfzg,dslb=(select dslb from dm_dslb where dslbm=a.dslbm),";
				vsql += "pzbdny,pzsdny,cszym=(select mc from py_zy where zydm=a.cszym),cszym1=(select mc from py_zy where zydm=a.cszym1),cszym2=(select mc from py_zy where zydm=a.cszym2),jszc=(select zyjszw from dm_zyjszw where zyjszwm=a.jszcm),sgzny,sxzy from xk_dsxx a where 1=1";

				//添加上下级单位
				if( this.SearchYx1.yxValue!="" && Drpsxzy.SelectedValue == "")
				{
					 // With a unit but no specialty chosen, rows are kept whose yxsh matches any
					 // unit that has a record whose cszym, cszym1 or cszym2 is among the chosen
					 // unit's py_xs_zy specialties with xslb '0'.
					 vsql += " and a.yxsh in ( select distinct yxsh from xk_dsxx where   cszym in (select zydm from py_xs_zy where xslb='0' and  xsbh='"+ SqlText(this.SearchYx1.yxValue)   +"') or cszym1 in (select zydm from py_xs_zy where xslb='0' and  xsbh='"+ SqlText(this.SearchYx1.yxValue)   +"')  or cszym2 in (select zydm from py_xs_zy where xslb='0' and  xsbh='"+ SqlText(this.SearchYx1.yxValue)   + "')  )" ;
				}
				// Once a specialty is chosen, this branch does not apply the unit selection; this
				// block and the next add the same condition.
				if(this.SearchYx1.yxValue!="" && Drpsxzy.SelectedValue != "")
				{
					vsql+=" and (cszym1='"+SqlText(Drpsxzy.SelectedValue)+"' or cszym='"+SqlText(Drpsxzy.SelectedValue)+"'  or cszym2='"+SqlText(Drpsxzy.SelectedValue)+"' )";
				}
 
				if(this.SearchYx1.yxValue=="" && Drpsxzy.SelectedValue != "")
				{
					vsql+=" and (cszym1='"+SqlText(Drpsxzy.SelectedValue)+"' or cszym='"+SqlText(Drpsxzy.SelectedValue)+"'  or cszym2='"+SqlText(Drpsxzy.SelectedValue)+"' )";
				}
 
				if(drpzzxx.SelectedValue != "")
					vsql+=" and zgxx='"+SqlText(drpzzxx.SelectedValue)+"'";
				if(drpdslb.SelectedValue != "")
					vsql+=" and dslbm='"+SqlText(drpdslb.SelectedValue)+"'";
 
				// QuerySql is appended as is, then every "xj." in the whole statement becomes the
				// alias "a.".
				vsql+=SeachSel1.QuerySql;
				vsql=vsql.Replace("xj.","a.");
				return vsql+" order by a.dsbh";
			}
			else
			{
				vsql = "select a.dsbh,";
				vsql += "  " + "'<a href = ./dskyInfo/dsInfo.aspx?returnUrl=../yjsdsxxwh.aspx&dsbh='+a.dsbh+'&Action=view target=_blank >'+replace(replace(replace(a.dsxm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>'" + "    dsxm,";
				vsql += " case xbm when '1' then '男' else '女' end xbm,xsmc=(select xsmc from py_xs where xsbh=a.yxsh),zgxw=(select xw from dm_zgxw where xwm=a.xwm),";
				vsql += " case when zgxx='1' then '在岗' when zgxx='2' then '退休' when zgxx='3' then '调离' when zgxx='4' then '出国' when zgxx='5' then '过世' when zgxx='6' then '其他' end sfzg,dslb=(select dslb from dm_dslb where dslbm=a.dslbm),";
				vsql += "pzbdny,pzsdny,cszym=(select mc from py_zy where zydm=a.cszym),cszym1=(select mc from py_zy where zydm=a.cszym1),cszym2=(select mc from py_zy where zydm=a.cszym2),jszc=(select zyjszw from dm_zyjszw where zyjszwm=a.jszcm),sgzny,sxzy from xk_dsxx a where 1=1";
				// Here the unit is a direct match on a.yxsh and combines with the specialty
				// filter.
				if(this.SearchYx1.yxValue!="")
					vsql = vsql + " and a.yxsh='"+SqlText(this.SearchYx1.yxValue)+"'";
				if(drpzzxx.SelectedValue != "")
					vsql+=" and zgxx='"+SqlText(drpzzxx.SelectedValue)+"'";
				if(drpdslb.SelectedValue != "")
					vsql+=" and dslbm='"+SqlText(drpdslb.SelectedValue)+"'";

				if(Drpsxzy.SelectedValue != "")
				{
					vsql+=" and (cszym1='"+SqlText(Drpsxzy.SelectedValue)+"' or cszym='"+SqlText(Drpsxzy.SelectedValue)+"'  or cszym2='"+SqlText(Drpsxzy.SelectedValue)+"' )";
				}

				vsql+=SeachSel1.QuerySql;
				vsql=vsql.Replace("xj.","a.");
				return vsql+" order by a.dsbh";
			}
		}

		/// <summary>
		/// Binds DM_DSLB to a throwaway DropDownList and scans it for the trimmed code. The last
		/// match wins, and "" is returned for an empty code or no match. Each call queries the
		/// database.
		/// </summary>
		public string ReturnValue(string str)
		{
			DropDownList dplt=new DropDownList();
			dplt.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"SELECT * FROM DM_DSLB");
			dplt.DataTextField="DSLB";
			dplt.DataValueField="DSLBM";
			dplt.DataBind();
			
			string shtzmc="";

			if(str!="")
			{
				for(int i=0;i<dplt.Items.Count;i++)
				{
					if(dplt.Items[i].Value==str.Trim())
						shtzmc=dplt.Items[i].Text;
				}
			}

			return shtzmc;

		}

		#endregion
		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs first so the handlers, Page_Load included, are attached
			// before Init and Load fire.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.dgData.ItemCreated +=new DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand +=new DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged +=new PageChangedEventHandler(this.pager_PageChanged);//点击 ImageButton 控件以提交页时触发的事件。
			this.cmdQuery.ServerClick += new ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// 当单击“页索引”按钮时进行处理
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void dgData_PageIndexChanged(object source , System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// NewPageIndex is 0-based; adding 1 stores it in the 1-based form that BindData
			// expects.
			this.Session["yjsdsxxSearchpage"] = e.NewPageIndex + 1;
			this.BindData();
		}
		
		//DataGrid里添加的事件
		//----------------------------------------------------------------
		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colours.
			if(e.Item.ItemIndex>=0)
			{
				//加鼠标滑动效果
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		//指向不同的排序字段
		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			// Clicking the same column a second time sorts descending; a third click compares "x
			// desc" with "x", finds no match and goes back to ascending.
			if(PageBase.ts.IsNull( Session["yjsdsxxcxsort"],"").ToString()==e.SortExpression)
				this.Session["yjsdsxxcxsort"] = e.SortExpression+" desc";
			else
				this.Session["yjsdsxxcxsort"] = e.SortExpression;
			BindData();
		}

		private void cmdQuery_ServerClick(object sender, ImageClickEventArgs e)
		{
			// The SQL is rebuilt from the current filters but the stored page is kept, and
			// BindData's catch handles a page that is now too large.
			BindData();
		}

		#region pager事件
		private void pager_PageChanged(object src, PageChangedEventArgs e) 
		{
			// AspNetPager's NewPageIndex is already 1-based, so it is stored unchanged.
			this.Session["yjsdsxxSearchpage"] = e.NewPageIndex; 
			this.BindData();
		} 
		#endregion
	}
}
