/*
 * Searchable list of xg_xsstglb rows. The first request fills the year drop-down from the distinct
 * years of clsj and binds the grid. Later, the query button clears the stored sort and rebinds,
 * refresh rebinds unchanged, and paging, sorting and deleting update session state or data and
 * then rebind. BuildSQL adds a condition only for each filter that is set, while BindData always
 * passes all three parameters.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using GmisData;
using Nsoft.Common;

namespace Gmis.xggl
{
	public class AssociationPage : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.TextBox AssociationNameBox;
		protected System.Web.UI.WebControls.DropDownList YearDropDown;
		protected System.Web.UI.WebControls.TextBox SupervisorDeptBox;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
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
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			//点击删除按钮删除一条记录
			//先得到主键值
			string id=dgData.DataKeys[e.Item.ItemIndex].ToString();
			
			// One batch removes the parent row and every xg_xsstglb_mx row whose stid equals the
			// same id, which is why the confirmation prompt below warns about members.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"delete xg_xsstglb where [id]=@id " + 
				"delete xg_xsstglb_mx where stid=@id", new SqlParameter("@id", id.ToString())); 
			//重新绑定列表
			BindData();
		}
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			//刷新列表
			BindData();
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			//添加
			Response.Redirect("xsstglinfo.aspx");
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			//翻页
			Session["page"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			//添加鼠标特效和删除确认
			if(e.Item.ItemIndex > -1)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C6D7E7';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#F0F0E8';");
			}
			LinkButton lnkDel = (LinkButton)e.Item.FindControl("LinkButton1");//删除链接
			if(lnkDel != null)
				lnkDel.Attributes.Add("onclick","return confirm('删除该记录的同时，将删除其成员！确定删除吗？')");
		}

		/// <summary>
		/// Same toggle as on the member pages, stored under its own session key: a second click on
		/// a column appends " desc".
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			//排序
			if(ts.IsNull(Session["xsstgltsort"],"").ToString() == e.SortExpression)//再次点击同一列头
				Session["xsstgltsort"] = e.SortExpression + " desc";//降序排列
			else
				Session["xsstgltsort"] = e.SortExpression;
			BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//点击查询按钮
			Session["xsstgltsort"]=null;//查询清除排序条件
			BindData();
		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack)
			{
				BindDrop();							//绑定下拉列表
				BindData();						//绑定列表
			}
		}

		private void BindDrop()
		{
			//绑定下拉列表
			YearDropDown.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text,"select distinct year(clsj) clnf from xg_xsstglb order by clnf desc").Tables[0];
			YearDropDown.DataTextField="clnf";
			YearDropDown.DataValueField="clnf";
			YearDropDown.DataBind();
			// The item with an empty value goes at the top, and BuildSQL treats an empty value as
			// no year filter.
			YearDropDown.Items.Insert(0,new ListItem("--全部--",""));
		}
		private void BindData()
		{
			//绑定列表
			DataView dvQry = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, BuildSQL(),
				new SqlParameter("@stmc", AssociationNameBox.Text.Trim().ToString()),
				new SqlParameter("@gkyxbm", SupervisorDeptBox.Text.Trim().ToString()),
				new SqlParameter("@clnf", YearDropDown.SelectedValue)).Tables[0].DefaultView;	//构造查询视图
			// The count covers every row the filters match, not only the visible page.
			lblNum.Text = "(共:"+dvQry.Table.Rows.Count.ToString()+"人)";						//显示查询记录
			// Shared session page key; if it is past the last page, the catch below rebinds on the
			// final page, as on the member pages.
			dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["page"],"0").ToString());	
			dvQry.Sort = ts.IsNull(Session["xsstgltsort"],"").ToString();		//排序
			dgData.PageSize = 10;		
			dgData.DataSource = dvQry;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex = dgData.PageCount - 1;
				dgData.DataBind();
			}
		}
		//构造查询SQL
		public string BuildSQL()
		{
			string sqlStr="";
			// "where 1=1" lets every optional filter start with "and". With name "art" and year
			// 2020 the query becomes ... where 1=1 and stmc like '%' + @stmc + '%' and
			// year(clsj)=@clnf.
			sqlStr = sqlStr + "select [id],stmc,fzrxm,gkyxbm,convert(varchar(10),clsj,120) clsj,hyrs from xg_xsstglb where 1=1 ";
			if(AssociationNameBox.Text.Trim().ToString()!="")
				sqlStr=sqlStr+" and stmc like '%' + @stmc + '%' ";
			if (SupervisorDeptBox.Text.Trim().ToString()!="")
				sqlStr=sqlStr+" and gkyxbm like '%' + @gkyxbm + '%'";
			if(YearDropDown.SelectedValue!="")
				sqlStr=sqlStr+" and year(clsj)=@clnf";

			return sqlStr;
		}
	}
}
