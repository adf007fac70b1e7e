/*
 * Lists xk_dsxx records for maintenance as a paged, sortable, filterable grid with add, delete and
 * export. Page_Load fills the filters once, then BindData runs BuildSQL and binds all rows to
 * dgData and the pager. The query, sort, page and delete handlers all end in BindData. The page
 * number (1-based) and the sort expression are kept in session under yjsdsxxwhpage and
 * yjsdsxxwhsort. The export builds its own query from the same filters through ToDBFSQL.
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
	public class yjsdsxxwh : PageBase
	{
		/// <summary>
		/// The delete handler uses this to remove a record by its key.
		/// </summary>
		private RecordDao _xkdsxx =new RecordDao();
		protected System.Web.UI.WebControls.Label lblRightID;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		//关键字数据
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected SeachSel SeachSel1;

		protected System.Web.UI.WebControls.RadioButtonList RadioButtonList1;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.DropDownList drpzzxx;
		protected System.Web.UI.WebControls.DropDownList Drpsxzy;
		protected System.Web.UI.WebControls.DropDownList drpdslb;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected SearchYx SearchYx1;
		#region 自定义方法
		private void  Page_Load(object sender , System.EventArgs e)
		{
			// The filters are filled only on the first request, so postbacks keep the selections
			// that BuildSQL reads.
			if(!IsPostBack)
			{
				this.SeachSel1.TableName="xk_dsxx";
				this.SeachSel1.BindField(true);
				SearchYx1.BindDrop(true);
				BindDrop();
				BindData();
			}
		}

		private void BindData()
		{
			DataTable dtbl = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, this.BuildSQL()).Tables[0];
			this.lblRightID.Text = " 导师信息共：(" + dtbl.Rows.Count  +"条)";
			// At 14 rows per page, 29 rows give 3 pages.
			pager.PageSize = 14;
			// No RowFilter is set, so the view count equals the row count.
			pager.RecordCount = dtbl.DefaultView.Count;
			pager.CurrentPageIndex=int.Parse(PageBase.ts.IsNull( Session["yjsdsxxwhpage"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
 

			// The stored page is 1-based and the grid index is 0-based, so page 2 becomes index 1.
			this.dgData.CurrentPageIndex = int.Parse(PageBase.ts.IsNull(Session["yjsdsxxwhpage"],"1").ToString())-1;
			dtbl.DefaultView.Sort = PageBase.ts.IsNull( Session["yjsdsxxwhsort"],"").ToString();
			this.dgData.DataSource = dtbl;
			// If the stored index is past the last page, for example after a delete empties the
			// final page, binding throws and the catch shows the last page instead.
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

		private void BindDrop()
		{
			DataView tempview=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct zydm,zydm+mc mc from PY_zy order by zydm desc").Tables[0].DefaultView;
			Drpsxzy.DataSource=tempview;
			Drpsxzy.DataTextField="mc";
			Drpsxzy.DataValueField="zydm";
			Drpsxzy.DataBind();
			// The item is inserted after DataBind because binding replaces the items; its empty
			// value means no specialty filter.
			Drpsxzy.Items.Insert(0,new ListItem("--请选择--",""));
		}

		private static string SqlText(string value)
		{
			// Doubles single quotes for use inside a quoted literal; null gives "".
			return value == null ? "" : value.Replace("'", "''");
		}

		/// <summary>
		/// Each non-empty filter adds an " and" clause after "where 1=1"; a chosen specialty
		/// matches any of cszym, cszym1 or cszym2.
		/// </summary>
		public string BuildSQL()
		{
			string vsql = "select a.dsbh,";
			// Escaping & before < and > keeps the entities added afterwards from being encoded
			// twice.
			vsql += "  " + "'<a href = ./dskyInfo/dsInfo.aspx?returnUrl=../yjsdsxxwh.aspx&dsbh='+a.dsbh+'&Action=view target=_blank >'+replace(replace(replace(a.dsxm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>'" + "    dsxm,";
			vsql += " case xbm when '1' then '男' else '女' end xbm,xsmc=(select xsmc from py_xs where xsbh=a.yxsh),zgxw=(select xw from dm_zgxw where xwm=a.xwm),";
			vsql += " case when zgxx='1' then '在岗' when zgxx='2' then '退休' when zgxx='3' then '调离' when zgxx='4' then '出国' when zgxx='5' then '过世' when zgxx='6' then '其他' end sfzg,dslb=(select dslb from dm_dslb where dslbm=a.dslbm),";
			vsql += "pzbdny,pzsdny,cszym=(select mc from py_zy where zydm=a.cszym),cszym1=(select mc from py_zy where zydm=a.cszym1),cszym2=(select mc from py_zy where zydm=a.cszym2),jszc=(select zyjszw from dm_zyjszw where zyjszwm=a.jszcm),sgzny,sxzy from xk_dsxx a where 1=1";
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
			// Rewrites every "xj." prefix, including those from SeachSel1, to the alias "a.".
			vsql=vsql.Replace("xj.","a.");
			return vsql + " order by a.dsbh";
		}
		/// <summary>
		/// Scans a freshly bound DM_DSLB list for the trimmed code and returns the text of the last
		/// match, or "" when the code is empty or not found. Each call makes one database query.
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
			// The handlers are wired before base.OnInit raises Init, and Load follows later.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.lnkToExcel.Click += new EventHandler(this.lnkToExcel_Click);
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.dgData.ItemCreated +=new DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand +=new DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.DeleteCommand +=new DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.cmdQuery.ServerClick += new ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.pager.PageChanged +=new PageChangedEventHandler(this.pager_PageChanged);//点击 ImageButton 控件以提交页时触发的事件。
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{ 
			// The returnUrl brings the user back to this list afterwards.
			Response.Redirect("../DisciplineBuild/TutorInfo/ssdsjbxx.aspx?returnUrl=yjsdsxxwh.aspx");
		}
		/// <summary>
		/// 当单击“页索引”按钮时进行处理
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void dgData_PageIndexChanged(object source , System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid's 0-based index is stored 1-based for BindData.
			this.Session["yjsdsxxwhpage"] = e.NewPageIndex + 1;
			this.BindData();
		}
		
		//DataGrid里添加的事件
		//----------------------------------------------------------------
		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex>=0)
			{
				//加鼠标滑动效果
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}


			// FindControl returns null on rows without the button, such as the header; confirm
			// returns false on cancel, which stops the postback.
			LinkButton Linkde =(LinkButton)e.Item.FindControl("LinkButton1");
			if(Linkde != null)			
				Linkde.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");

		}

		private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
		{
			// DataKeys is indexed by the row's position within the current page, which matches
			// ItemIndex.
			string vdsbh = this.dgData.DataKeys[e.Item.ItemIndex].ToString(); 
			_xkdsxx.Delete(vdsbh);
			BindData();
		}

		//指向不同的排序字段
		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			// Clicking the same column again appends " desc"; a third click finds "x desc" unequal
			// to "x" and returns to ascending.
			if(PageBase.ts.IsNull( Session["yjsdsxxwhsort"],"").ToString() == e.SortExpression)
				this.Session["yjsdsxxwhsort"] = e.SortExpression+" desc";
			else
				this.Session["yjsdsxxwhsort"] = e.SortExpression;
			BindData();
		}

		private void cmdQuery_ServerClick(object sender, ImageClickEventArgs e)
		{
			BindData();
		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			// A new 32-character hex folder gives each export its own directory.
			string exportDir = Guid.NewGuid().ToString("N");
			System.IO.Directory.CreateDirectory(Server.MapPath("../out/" + exportDir + "/"));
			// Writes the data set as a dBASE IV table named DsInfo in that folder; the link below
			// expects the file DsInfo.dbf.
			DbFileMapDataSet dbTable=new DbFileMapDataSet(Server.MapPath("../out/" + exportDir + "/"),"DsInfo",DbFileMapDataSet.TableType.dBASEIV);
			DataSet tbDataSet = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,this.ToDBFSQL());
			string fileName = "";
			if (dbTable.Convert(tbDataSet))	
			{
				fileName = UrlBase+"/out/" + exportDir + "/DsInfo.dbf";
				// Client script opens the file in a new window; it is not streamed in this
				// response.
				Response.Write("<script language=javascript>window.open('"+fileName+"')</script>"); 
			}  
			else		
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!"); 
		}
		private string ToDBFSQL()
		{
			// Applies the same filters as BuildSQL but returns plain columns, with no link markup,
			// no alias rewrite and no ordering.
			string vsql = "select a.dsbh,a.dsxm,a.cszym,a.cszym1,a.sgzny,a.sxzy,";
			vsql += "a.yxsh,xsmc=(select xsmc from py_xs where xsbh=a.yxsh) ";
			vsql += " from xk_dsxx a where 1=1";
			if(this.SearchYx1.yxValue != "")
				vsql = vsql + " and a.yxsh='"+SqlText(this.SearchYx1.yxValue)+"'";
			if(drpzzxx.SelectedValue != "")
				vsql+=" and zgxx='"+SqlText(drpzzxx.SelectedValue)+"'";
			if(drpdslb.SelectedValue != "")
				vsql+=" and dslbm='"+SqlText(drpdslb.SelectedValue)+"'";
			if(Drpsxzy.SelectedValue != "")
				vsql+=" and (cszym1='"+SqlText(Drpsxzy.SelectedValue)+"' or cszym='"+SqlText(Drpsxzy.SelectedValue)+"'  or cszym2='"+SqlText(Drpsxzy.SelectedValue)+"' )";
			vsql+=SeachSel1.QuerySql;

			return vsql;
		}

		#region pager事件
		private void pager_PageChanged(object src, PageChangedEventArgs e) 
		{
			// AspNetPager's index is already 1-based, so it is stored unchanged.
			this.Session["yjsdsxxwhpage"] = e.NewPageIndex; 
			this.BindData();
		} 
		#endregion
	}
}
