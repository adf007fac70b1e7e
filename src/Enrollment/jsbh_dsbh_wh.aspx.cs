/*
 * Links each teacher number in py_rkjs to an instructor number from xk_dsxx, one department at a
 * time. On first load, BindDrop fills the department list from py_xs and BindData shows the
 * teachers. BindData runs BuildSQL, applies the page index and sort kept in session, and binds.
 * Refresh, query, paging and sorting all end in BindData, so the dropdown and search box drive
 * every listing. The update command checks the typed number against xk_dsxx, then replaces the
 * teacher's row in jsbh_dsbh.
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
	public class jsbh_dsbh_wh: PageBase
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
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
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

		/// <summary>
		/// No blank item is added, so the first department becomes the default selection.
		/// </summary>
		private void BindDrop()
		{
			drpyx.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select xsbh,xsmc from py_xs").Tables[0].DefaultView;
			drpyx.DataTextField ="xsmc";
			drpyx.DataValueField ="xsbh";
			drpyx.DataBind();
		}



		private void BindData()
		{
			
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0].DefaultView;
			lblNum.Text ="(共:"+dv.Table.Rows.Count.ToString()+"人)";
			// Session "page" is the same key rkjs uses, so a page index set there carries over
			// here; an index past the end is caught below.
			dgData.CurrentPageIndex =int.Parse(ts.IsNull(Session["page"],"0").ToString());
			// Session holds a column name or "column desc", written by dgData_SortCommand; an
			// empty string keeps the SQL order.
			dv.Sort =ts.IsNull(Session["jszdssort"],"").ToString(); //应用排序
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
			// The *= join is SQL Server's older left outer join form. Teachers without a row in
			// jsbh_dsbh still appear, with null dsbh and dsxm.
			string strCon=" select a.jsbh,jsxm,dsbh,dsxm=(select dsxm from xk_dsxx where dsbh=b.dsbh) from py_rkjs a,jsbh_dsbh b where a.jsbh*=b.jsbh";
			
			strCon=strCon+ " and yxsh='" +drpyx.SelectedValue.Replace("'","''") + "'";
			// An empty search box gives like '%%', which keeps every row whose jsbh or jsxm is not
			// null.
			strCon=strCon+ " and (a.jsbh like '%" +txtSearch.Text.Replace("'","''")+ "%' or jsxm like '%" +txtSearch.Text.Replace("'","''")+ "%')";
			strCon = strCon +" order by a.jsbh";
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
		/// <summary>
		/// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
		/// colors.
		/// </summary>
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex >= 0)
			{
				//移动时变色
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");	
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");	
			}
		}
		#endregion

		#region 排序
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Toggle example: the first click on jsbh stores "jsbh" and the second stores "jsbh
			// desc". A third click finds that "jsbh desc" differs from "jsbh" and stores ascending
			// again.
			if (ts.IsNull(Session["jszdssort"],"").ToString()==e.SortExpression)
			{
				Session["jszdssort"] = e.SortExpression +" desc";
			}
			else
			{
			
				Session["jszdssort"] = e.SortExpression;			//修改：页面属性
			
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

		#region 保存教师对应的导师编号
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{	
			//取输入框
			TextBox txtdsbh=new TextBox();
			txtdsbh=(TextBox)e.Item.FindControl("txtdsbh");
			if(txtdsbh.Text !=null)
			{
				// Two checks run before anything is written. The typed number must exist in
				// xk_dsxx, and its dsxm must equal the trimmed text of cell 1, the teacher name
				// shown in the row. Either failure shows a message and returns without rebinding.
				if(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select count(dsbh) from xk_dsxx where dsbh='"+txtdsbh.Text.Trim().Replace("'","''")+"'").ToString()=="0")
				{PageCtrl.ShowMessage(this, "请输入正确的导师编号!"); return;}

				//判断导师编号和姓名是否对应
				if(ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select dsxm from xk_dsxx where dsbh='"+txtdsbh.Text.Trim().Replace("'","''")+"'"),"").ToString() !=e.Item.Cells[1].Text.Trim())
				{PageCtrl.ShowMessage(this, "编号为'"+e.Item.Cells[0].Text+"'的教师姓名与您输入的编号为'"+txtdsbh.Text+"'的导师姓名不同，您的输入有误，请输入正确的导师编号!");return;}

				// Deleting this teacher's jsbh_dsbh rows before the insert leaves one pairing: the
				// teacher number from cell 0 and the typed number.
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"delete from jsbh_dsbh where jsbh='"+e.Item.Cells[0].Text.Replace("'","''")+"' insert into jsbh_dsbh select '"+e.Item.Cells[0].Text.Replace("'","''") +"','"+txtdsbh.Text.Replace("'","''") +"'");
						PageCtrl.ShowMessage(this, "保存成功!");
			}
			// Rebinding shows the newly linked instructor name through the dsxm subselect in
			// BuildSQL.
			BindData();
		}
	

	
		

		#endregion
	}
}
