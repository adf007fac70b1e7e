/*
 * Lists xk_xwh rows in a paged, sortable grid, filtered by the first two characters of the head
 * record chosen in degreeUnitDropDown. The page index and sort expression live in Session under
 * "page" and "xkpdwyhInfosort", and BindData reads both on every call. Because of this, each
 * handler first updates Session or the controls and then calls BindData. The add action computes
 * the next free code for the chosen prefix and passes it to DegreeCommitteeAdd.aspx as MaxBH,
 * while Button1 opens DegreeCommitteeCreate.aspx in a pop-up window.
 */
namespace Gmis.Degree
{
	using System;
	using System.Data; 
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using GmisData;
	using LogicLayer;
	using Nsoft.Common;

	public class DegreeCommitteeInfo : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox txtFDate;
		protected System.Web.UI.WebControls.TextBox txtTDate;
		protected System.Web.UI.WebControls.DropDownList dropKeyword;
		protected System.Web.UI.WebControls.TextBox txtKeyword;
		protected System.Web.UI.WebControls.Label lblRightID;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.DropDownList degreeUnitDropDown;
		protected System.Web.UI.WebControls.Button Button1;

		Tools ts = new Tools();

		#region 窗口加载
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}
		#endregion

		private void BindDrop()
		{
			// Only codes ending in "00" are offered, highest first by string order. A bound
			// DropDownList selects its first item, so the highest prefix is the default filter.
			DataTable droxkpdwyhlist = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,"select xwhmc,xwhbh from xk_xwh where right(xwhbh,2)='00' order by xwhbh desc").Tables[0];
			degreeUnitDropDown.DataSource = droxkpdwyhlist.DefaultView;
			degreeUnitDropDown.DataTextField="xwhmc";    
			degreeUnitDropDown.DataValueField = "xwhbh";  
			degreeUnitDropDown.DataBind();
		}
		#region 加载数据
		private void BindData()
		{
			// With no selection the prefix is an empty string, and BuildSQL then adds no filter.
			string prefix = degreeUnitDropDown.SelectedValue!="" ? degreeUnitDropDown.SelectedValue.Substring(0,2) : "";
			DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, BuildSQL(), new SqlParameter("@prefix",prefix)).Tables[0].DefaultView; 
			dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["page"],"0").ToString());
			dv.Sort=ts.IsNull(Session["xkpdwyhInfosort"],"").ToString();
			dgData.DataSource = dv;
			try
			{
				// DataBind throws when the stored page index is past the last page, for example
				// after deletes shrink the list. The catch moves to the last page and binds again.
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex = dgData.PageCount - 1;
				dgData.DataBind();	
			}
		}
		#endregion
			
		#region 生成SQL语句
		public string BuildSQL()
		{
			string strSQL;
			strSQL = "select * from xk_xwh ";
			if(degreeUnitDropDown.SelectedValue!="")
				strSQL= strSQL +" where left(xwhbh,2)=@prefix";
			strSQL= strSQL +" order by XWHBH";
			return strSQL;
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
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region 事件代码
		//刷新事件
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		//新增事件
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			string maxcode="";
			// With no head record chosen, the suffix is "00" and the prefix is empty. Otherwise
			// the query puts '1' before each two-digit suffix so the string max matches the
			// numeric one, adds 1 and keeps the last two digits. For example, suffixes "00", "01",
			// "02" give "102", then 103, then "03", which yields a new code such as "0503".
			if(ts.IsNull(degreeUnitDropDown.SelectedValue,"").ToString()=="")
				maxcode="00";
			else
				maxcode= ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select convert(varchar(4),right(max('1'+right(xwhbh,2))+1,2)) from xk_xwh where left(xwhbh,2)=@prefix", new SqlParameter("@prefix",degreeUnitDropDown.SelectedValue.Substring(0,2))),"0").ToString();

			string newcode=(degreeUnitDropDown.SelectedValue!="" ? degreeUnitDropDown.SelectedValue.Substring(0,2) : "")+maxcode.ToString();
			Response.Redirect("DegreeCommitteeAdd.aspx?MaxBH=" + newcode.ToString());
		}
	
		//列表控件翻页
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Stored in Session because BindData reads the index from there, here and on every
			// later rebind.
			Session["page"]=e.NewPageIndex;
			BindData();
		}

		//列表控件项目被创建
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so the hover colours apply to data
			// rows only.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			LinkButton lbt=(LinkButton)e.Item.FindControl("LinkButton1"); 
			if(lbt!=null)
			{
				// Cancelling the confirm returns false, which stops the delete postback.
				lbt.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
			}
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The row's data key is used as the code; one batch deletes the xk_xwh row and its
			// xw_fwh_yx links.
			string ID= dgData.DataKeys[e.Item.ItemIndex].ToString();			
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "delete xk_xwh where xwhbh=@id"+
			" delete from xw_fwh_yx where fwhbh=@id", new SqlParameter("@id",ID.ToString())); 
			BindData();
		}

		//列表控件排序
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column again toggles the order: "XWHBH" becomes "XWHBH desc". That
			// value no longer equals "XWHBH", so a third click returns to ascending.
			if(ts.IsNull(Session["xkpdwyhInfosort"],"").ToString()==e.SortExpression)
				Session["xkpdwyhInfosort"]=e.SortExpression + " desc";
			else 
				Session["xkpdwyhInfosort"]=e.SortExpression;
			BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		//新界
		private void Button1_Click(object sender, System.EventArgs e)
		{
			Response.Write("<script language=javascript>window.open('../SysMsg/DegreeCommitteeCreate.aspx','','toolbar=no,status=no,resizable=no,scrollbars= no,width=485,height=200');</script>");
		}
		#endregion
	}
}
