/*
 * Lists xwdxx_jbxx records in a DataGrid paged by an AspNetPager, optionally filtered by the major
 * chosen in drpzy. The pager and the grid share one 1-based page number in Session["xwdjbxx_page"]
 * and a sort expression in Session["xwdjbxx_sort"]. Each handler updates these values or the
 * filter and then calls BindData, which queries through BuildSQL. Adding and editing take place on
 * xwdjbxx_edit.aspx, reached by redirect, while deletes run on this page.
 */
namespace Gmis.DesignatedCourses
{
    using System;
	using System.Data;
	using System.Web.UI.WebControls;
	using Nsoft.Common;
	using GmisData;
	using Wuqi.Webdiyer;

	public class DegreePointInfoPage : Nsoft.Common.PageBase
	{	
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.DropDownList drpzy;
		protected AspNetPager pager;
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.IsPostBack)
			{
				// The dropdown is bound before the data, so BuildSQL sees the placeholder's empty
				// value and loads all rows.
				this.BindDrop();
				this.BindData();

				// The add button and grid column index 13 are hidden only when syspara's xxdm
				// equals this constant and the logged-in user is in group js. In every other case
				// both stay visible.
				if (ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xxdm from syspara"),"").ToString()=="10340")
				{
					//该校教师不允许添加
					if (SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select count(*) from t_comm_useringroup where groupcode='js' and userid='"+SqlText(ts.IsNull(Session["Gmis_LoginUserId"],"").ToString())+"'").ToString() !="0")
					{
						//添加按钮
						this.cmdAdd.Visible=false;
						//删除按钮列中的删除图标列
						dgData.Columns[13].Visible=false;//剔除该列
					}	
				}
			}
		}
		#region 绑定下拉框
		private void BindDrop()
		{
			this.BindZy();
		}
		#endregion
		#region 绑定专业
		private void BindZy()
		{
			drpzy.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select zydm,zydm+' '+mc as mc from py_zy order by zydm");
			drpzy.DataTextField="mc";
			drpzy.DataValueField="zydm";
			drpzy.DataBind();
			// The placeholder is inserted after DataBind because binding replaces the item list.
			// Its empty value means no filter.
			drpzy.Items.Insert(0,new ListItem("--请选择--",""));
		}
		#endregion
		#region 绑定列表
		private void BindData()
		{
			string sql=this.BuildSQL();
			DataView objDV=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql).Tables[0].DefaultView;
			this.lblNum.Text="(共:"+objDV.Table.Rows.Count.ToString()+"条记录)";
			pager.PageSize=15;
			pager.RecordCount=objDV.Count;
			// The session value is 1-based for the pager and defaults to 1. The grid takes the
			// same value minus one, so a stored 3 shows pager page 3 and grid index 2.
			pager.CurrentPageIndex=int.Parse(ts.IsNull(Session["xwdjbxx_page"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["xwdjbxx_page"],"1").ToString())-1;
			// An empty sort string leaves the rows in the query's id order.
			objDV.Sort=ts.IsNull(Session["xwdjbxx_sort"],"").ToString();	
			dgData.DataSource=objDV;
			// If the stored page is out of range, for example after a filter shrinks the result,
			// binding fails and the retry shows the last page.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				this.dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}
		#endregion
	
		#region 构建SQL
		public string BuildSQL()
		{
			//专业名称 学科门类名称 学位类别名称  隶属院(系)名称
			string sql="select id,zydm,zymc,xkml=(select mlmc from xk_ml where mldm=xwdxx_jbxx.xkml),";			
			// Style 120 cut to varchar(10) keeps only the yyyy-mm-dd part of pzsj.
			sql+="lb=(select dmmc from dm_xwdlb where dm=xwdxx_jbxx.lb),convert(varchar(10),pzsj,120) as pzsj,";
			// The clause 1=1 lets each optional filter be appended with " and ".
			sql+="yjfx,yx=(select xsmc from py_xs where xsbh=xwdxx_jbxx.yxsh),lxr,lxdh,email,bz from xwdxx_jbxx where 1=1";
			if(drpzy.SelectedValue!="")
			{ 
				sql+=" and zydm='"+SqlText(drpzy.SelectedValue)+"'";
			}
			sql+=" order by id";
			return sql;
		}
		#endregion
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
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.pager.PageChanged+=new PageChangedEventHandler(pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		#region 刷新
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			this.BindData();
		}
		#endregion
		#region 添加	
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("xwdjbxx_edit.aspx");
		}
		#endregion
		#region 翻页
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid reports a 0-based index, so one is added to match the pager's 1-based value
			// stored under the same key.
			Session["xwdjbxx_page"]=e.NewPageIndex+1;
			BindData();
		}
		#endregion
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			//为鼠标指向上色，为其属性赋值
			if (e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
			LinkButton lbt=(LinkButton)e.Item.FindControl("LinkButton1");
			if (lbt!=null)
				lbt.Attributes.Add("onclick","return confirm('确定要删除该信息吗?')");
		}
		#region 删除
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string id=dgData.DataKeys[e.Item.ItemIndex].ToString();
			// Deletes the row whose id is the text of the first cell, then rebinds.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"delete from xwdxx_jbxx where id='"+SqlText(e.Item.Cells[0].Text)+"'");	
			BindData();
		}
		#endregion
		#region 排序
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice appends " desc". A third click finds "zymc desc"
			// unequal to "zymc" and returns to ascending order.
			if(ts.IsNull(Session["xwdjbxx_sort"],"").ToString()==e.SortExpression)
			{
				Session["xwdjbxx_sort"]=e.SortExpression+" desc"; 
			}
			else
			{
				Session["xwdjbxx_sort"]=e.SortExpression;
			}
			BindData();
		}
		#endregion
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.BindData();
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.BindData();
		}
		#region 编辑
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Opens the edit page for the id in the first cell. Nothing is written here.
			Response.Redirect("xwdjbxx_edit.aspx?id="+e.Item.Cells[0].Text);
		}
		#endregion
		#region 分页
		private void pager_PageChanged(object src, PageChangedEventArgs e)
		{
			// The pager already supplies a 1-based index, so it is stored unchanged.
			Session["xwdjbxx_page"]=e.NewPageIndex;
			BindData();
		}
		#endregion

		private static string SqlText(string value)
		{
			return value==null?"":value.Replace("'","''");
		}
	}
}
