/*
 * Lists teachers from py_rkjs with their department, position and title names. The list is
 * filtered by a department chosen between xsbh 990 and 998 and by search text on number or name.
 * BindData runs BuildSQL and applies the page index and sort kept in session, falling back to the
 * last page when the index is out of range. Paging, sorting, refresh, query, delete and export all
 * rebind through BindData; the add button redirects to rkjsedit.aspx. Deletes go through
 * InstructorLogic using the row's data key.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI.WebControls;
using Nsoft.Common;
using GmisData;
using LogicLayer;
using System.Data.SqlClient;

namespace Gmis.Enrollment
{
	public class rkjs : PageBase
	{
		#region 窗体控件声明

		#region 窗体控件声明 html web

		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.LinkButton cmdAdd; 
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.TextBox txtSearch;		
		protected System.Web.UI.WebControls.DropDownList drpyx;		

		#endregion
		#endregion
		

		/// <summary>
		/// Used on this page only by dgData_DeleteCommand.
		/// </summary>
		private InstructorLogic rkjsobj=new InstructorLogic();
	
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
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region 页面载入事件 BindData()
		private void Page_Load(object sender, System.EventArgs e)
		{		
			if (!Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}

		private void BindDrop()
		{
			// No blank item is added, so one of the two departments is selected after binding.
			drpyx.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select xsbh,xsmc from py_xs where xsbh='990' or xsbh='998'").Tables[0].DefaultView;
			drpyx.DataTextField ="xsmc";
			drpyx.DataValueField ="xsbh";
			drpyx.DataBind();
		}



		private void BindData()
		{
			
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0].DefaultView;
			lblNum.Text ="(共:"+dv.Table.Rows.Count.ToString()+"人)";
			// Session "page" is shared with jsbh_dsbh_wh; a value past the last page is corrected
			// by the catch below.
			dgData.CurrentPageIndex =int.Parse(ts.IsNull(Session["page"],"0").ToString());
			// Holds a column name, with " desc" appended on a second click, as written by
			// dgData_SortCommand.
			dv.Sort =ts.IsNull(Session["rkjstsort"],"").ToString(); //应用排序
			dgData.DataSource =dv;
			
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex =dgData.PageCount-1;   //修改用户页数
				dgData.DataBind();
			}	
		}
		
		#endregion

		#region 连接SQL USER
		public string BuildSQL()
		{
			string strCon="select a.jsbh,a.jsxm,a.xbm,convert(varchar,a.csrq,111) csrq,a.yxsh,b.xsmc,c.gbzw,d.zyjszw,a.email ";
			// Left joins keep teachers whose department, position or title code has no matching
			// name row; those columns come back null.
			strCon=strCon+ " from py_rkjs a left join py_xs b on a.yxsh=b.xsbh left join dm_gbzwmc c on a.zwbm=c.gbzwm left join dm_zyjszw d on a.zcbm=d.zyjszwm where 1=1";
				
			// An empty SelectedValue, which happens only when the list has no items, adds no
			// department filter.
			if(drpyx.SelectedValue !="")
			     strCon=strCon+ " and a.yxsh='" +drpyx.SelectedValue.Replace("'","''") + "'";
			
			// Blank or whitespace-only input adds no filter; otherwise the text is matched as
			// typed against number and name.
			if(txtSearch.Text.Trim() !="")
			strCon=strCon+ " and (a.jsbh like '%" +txtSearch.Text.Replace("'","''")+ "%' or a.jsxm like '%" +txtSearch.Text.Replace("'","''")+ "%') ";
			return strCon;		
		}
		#endregion

		#region 刷新记录、添加新导师
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
		
			BindData();
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
		
				Response.Redirect ("rkjsedit.aspx");
			
		}
		#endregion

		#region 翻页
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["page"] = e.NewPageIndex;			
			BindData();
		}
		#endregion

		#region 当鼠标移动到行上变色
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// ItemIndex -1 marks header, footer and pager items, which get no hover colors.
			if (e.Item.ItemIndex >= 0)
			{
				//移动时变色
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");	
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");	
			}
			//绑定删除
			LinkButton LinkButton1=(LinkButton)e.Item.FindControl("LinkButton1");
			// Items without LinkButton1, such as the header, return null. Cancelling the confirm
			// returns false, which stops the postback and so the delete.
			if(LinkButton1!=null)
				LinkButton1.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}
		#endregion

		#region 当点击删除按钮时执行的删除操作
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// DataKeys is indexed by the item's position on the current page, which gives the key
			// value of the clicked row.
			string stjsbh = dgData.DataKeys[e.Item.ItemIndex].ToString();			
			rkjsobj.Delete(stjsbh);
			BindData();
		}
		#endregion

		#region 排序
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Same toggle as in jsbh_dsbh_wh, under this page's own session key. Clicking the
			// stored expression again adds " desc"; since "x desc" differs from "x", the next
			// click returns to ascending.
			if (ts.IsNull(Session["rkjstsort"],"").ToString()==e.SortExpression)
			{
				Session["rkjstsort"] = e.SortExpression +" desc";
			}
			else
			{
			
				Session["rkjstsort"] = e.SortExpression;			//修改：页面属性
			
			}

			BindData();
		}
		#endregion

		#region 按查询框内容刷新
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}
		#endregion

		#region 用导出类输出Excel
		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			//为了显示出要导出的数据，必须先绑定Datagrid
			BindData();
			// Exports from dgData right after the rebind, so the file follows the current
			// department, search text and sort.
			Response.Write(PageCtrl.ExportDvToCsvFile(this, dgData, 0, dgData.Columns.Count - 3, "教师信息表"));
		}
		#endregion
	}
}
