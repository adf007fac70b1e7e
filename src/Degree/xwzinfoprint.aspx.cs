/*
 * Searches students of a selected degree type whose certificate numbers fall in a typed range,
 * shows them in a paged, sortable grid, and sends the checked rows to the print page
 * xwzinfoprint1.aspx. BindData runs BuildSQL, which reads the dropdown and both range boxes, then
 * applies the page number and sort order kept in session so they survive postbacks. The page
 * number is stored 1-based whichever pager raised the change. Printing hands the chosen student
 * numbers over in Session["xwzsprintsid"] and opens the print page in a new window.
 */
namespace Gmis.Degree
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using GmisData;
	using BelbedorReport;
	using Belbedor.Common;
	using Infragistics.WebUI.WebDataInput;
	using LogicLayer;
	/// <summary>
	///		xwzinfoprint 的摘要说明。
	/// </summary>
	public class xwzinfoprint : PageBase
	{
		#region 控件
		protected System.Web.UI.WebControls.DropDownList cboXWLX;
		protected System.Web.UI.WebControls.Label lblRightID;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.TextBox txtxwzh1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.DropDownList drpzsmb;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.TextBox txtxwzh2;

		#endregion

		#region 页面装载
		//页面装载
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				// BindDrop has to run first, since BuildSQL reads cboXWLX.SelectedValue, which is
				// empty until the list is bound.
				BindDrop();
				BindData();
			}
		}
		#endregion

		/*页面基础方法*/
		#region 自定义函数-绑定学位类型

		private void BindDrop()
		{
		
			DataView dvView = 
				SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
				"select * from DM_XWLX").Tables[0].DefaultView;
			// Shows XWLX and posts back XWLXM, the value BuildSQL compares with dm_xslb.xwlx.
			cboXWLX.DataSource = dvView;
			cboXWLX.DataTextField = "XWLX";
			cboXWLX.DataValueField = "XWLXM";
			cboXWLX.DataBind();
		}
		#endregion

		#region 自定义函数-绑定数据
		private void BindData()
		{
			DataTable dtblData;
			dtblData = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, BuildSQL()).Tables[0];
			lblRightID.Text="(共:"+dtblData.Rows.Count.ToString()+"人)";
				
			//绑定
			pager.PageSize=15;
			pager.RecordCount=dtblData.Rows.Count;
			// Session holds a 1-based page number, defaulting to 1; the pager takes it as is,
			// while the DataGrid is 0-based, so page 3 becomes grid index 2.
			pager.CurrentPageIndex=int.Parse(ts.IsNull(Session["xwzinfoprintpage"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["xwzinfoprintpage"],"1").ToString())-1;
			// An empty string leaves the view unsorted; otherwise it holds the column set by
			// dgData_SortCommand, possibly followed by ' desc'.
			dtblData.DefaultView.Sort=ts.IsNull(Session["gxwzsmdsort"],"").ToString();
					
			dgData.DataSource = dtblData.DefaultView; 
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// If the stored page lies past the grid's last page, for instance after a search
				// with fewer rows, DataBind throws and the grid falls back to its last page.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
			
		}
		#endregion

		#region build sql
		private string BuildSQL()
		{
			// Style 111 formats dates as yyyy/mm/dd; the left joins keep students whose major,
			// discipline, degree type or department lookup finds nothing, with nulls in those
			// columns.
			string sql="select a.xh,a.xm,convert(varchar,a.csrq,111) csrq,a.jg,a.yxsh,convert(varchar,a.sxwrq,111) sxwrq,c.xwlx,a.xwzh,b.zymc,d.xsmc,xk_ml.mlmc";
			sql=sql + " from xj a left join v_zy b on left(a.xsfl,1) +a.zydm=b.id left join xk_ml on left(b.jwzydm,2)=xk_ml.mldm left join dm_xwlx c on a.xwlx=c.xwlxm left join py_xs d on a.yxsh=d.xsbh";
			sql=sql+" where xwzh<>'' and xslb in(select xslbm from dm_xslb where xwlx='"+cboXWLX.SelectedValue.Replace("'","''")+"')";
			
			// Inclusive text range; with both boxes empty it becomes xwzh >= '' and xwzh <= '',
			// which only '' satisfies, and xwzh<>'' excludes that, so the first load shows no
			// rows.
			sql=sql+" and xwzh >='"+txtxwzh1.Text.Trim().Replace("'","''")+"' and xwzh<= '"+txtxwzh2.Text.Replace("'","''")+"'";
			sql=sql+" order by xwzh ";
			return sql.ToString();
		}
		#endregion

		#region DropML
		public  string DropML(string str)
		{
			
			return CommonData.GetML(str);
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
		
			this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region 刷新
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}
		#endregion

		#region 翻页
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// DataGrid page indexes are 0-based, so index 2 is stored as page 3.
			Session["xwzinfoprintpage"]=e.NewPageIndex+1;
			BindData();
		}
		#endregion

		#region 加载行事件
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			//加载行事件
			//添加鼠标事件
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}
		#endregion

		#region 排序
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// A repeat click on the current sort column appends ' desc'; any other column, or a
			// third click, sorts ascending again.
			if (ts.IsNull(Session["gxwzsmdsort"],"").ToString()==e.SortExpression)
				Session["gxwzsmdsort"]=e.SortExpression+" desc";
			else
				Session["gxwzsmdsort"]=e.SortExpression;
			BindData();
		}
		#endregion
		#region 查询
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}
		#endregion

		#region 打印

		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
			String id="";
			id = GetChkID(dgData);
				
			// GetChkID returns an empty string when no box on the current grid page is checked.
			if (id =="")
			{
				Response.Write("<SCRIPT>alert('请选择要打印的学生信息!')</SCRIPT>");
			}
			else
			{
				// The id list travels through session; the print page reads it once and removes
				// it. The time parameter makes each opened URL distinct, and zsmb and xwlx carry
				// the chosen template and degree type.
				Session["xwzsprintsid"] = id;
				Page.RegisterStartupScript("1", "<script language=javascript>window.open('xwzinfoprint1.aspx?zsmb="+drpzsmb.SelectedValue+"&time="+DateTime.Now.ToString()+ "&xwlx="+cboXWLX.SelectedValue+"','','height=10;width=10;');</script>");
			}
			
		}
		#region 是否做了选择
		/// <summary>
		/// Collects the first-cell text of each checked row on the current grid page as a quoted,
		/// comma-separated list for an SQL IN clause; rows 2019001 and 2019003 checked give
		/// '2019001','2019003'. Every data row must hold a CheckBox named chkSel, or chkbox is null
		/// and reading Checked throws.
		/// </summary>
		public static string GetChkID(DataGrid dgData)
		{          
			int i=0;
			string classid="";
			for (i= 0; i < dgData.Items.Count; i++)
			{                     
					
				DataGridItem dgi = dgData.Items[i];
				CheckBox chkbox;//声明一个CheckBox
				chkbox=(CheckBox)dgi.FindControl("chkSel");//在DataGrid控件的DataGridItem集合中找到命名为chkSel的CheckBox控件
				if(chkbox.Checked)
				{
					classid=classid+"'"+dgi.Cells[0].Text.Replace("'","''")+"',";
				}
			} 
			// Drops the trailing comma; an empty result is returned unchanged.
			if (classid!="")
				classid=classid.Substring(0,classid.Length-1);
			return classid;
		}
		#endregion
		#region 页面切换


		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// AspNetPager reports a 1-based page, so it is stored unchanged.
			Session["xwzinfoprintpage"]=e.NewPageIndex;
			BindData();
		}
		#endregion
		#endregion
	}
}
