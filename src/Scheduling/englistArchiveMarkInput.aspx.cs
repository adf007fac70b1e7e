/*
 * Lists English archive marks filtered by term, college and student code, generates them for a
 * term through a stored procedure, and exports the grid as CSV. BindData fetches rows through
 * DataQueryClass.GetEnglishMarkQuery and applies a sort held in Session["englistMarkQuery"] and a
 * page held in Session["page"]. The cancel and export handlers both rebind before acting.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using LogicLayer;


namespace Gmis.Scheduling
{
	/// <summary>
	/// 英语档案成绩查询
	/// </summary>
	public class englistArchiveMarkInput : System.Web.UI.Page
	{
		
		protected System.Web.UI.WebControls.DropDownList dlistxq;
		protected System.Web.UI.WebControls.TextBox txtstudentCode;
		protected System.Web.UI.WebControls.ImageButton BtnCancel;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.LinkButton Linkbutton3;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected SearchYx SearchYx1;
		

		#region 页面初始加载
		private void Page_Load(object sender, EventArgs e)
		{
			// The term list is bound before BindData, so the first query reads the blank term
			// selection.
			if(!Page.IsPostBack)
			{
				this.BindTerm();
				this.BindYX();
				this.BindData();
			}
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
            this.BtnCancel.Click += new System.Web.UI.ImageClickEventHandler(this.BtnCancel_Click);
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            this.Linkbutton3.Click += new System.EventHandler(this.Linkbutton3_Click);
            this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		#region 绑定下拉列表学院
		private void BindYX()
		{
			this.SearchYx1.BindDrop(true);
		}
		#endregion

		#region 添加
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			// Generation runs for whatever term is selected, including the blank one. The message
			// is shown once the call returns, and the grid is not rebound here.
			DataQueryClass.RunStroeProcessForEnglishMarkArc(this.dlistxq.SelectedValue.ToString());
			PageCtrl.ShowMessage(this,"英语档案成绩生成完毕！");		
		}
		#endregion
		#region 绑定学期信息
		private void BindTerm()
		{
			dlistxq.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select termCode,termName from py_tabterm order by termName");
			dlistxq.DataTextField = "termName";
			dlistxq.DataValueField = "termCode";
			dlistxq.DataBind();
			// The blank item at index 0 is the initial selection, which gives an empty term code
			// to BindData and cmdAdd.
			dlistxq.Items.Insert(0,new ListItem("",""));//请选择
		}
		#endregion
		#region 添加鼠标光标
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{

            // Only data rows (ItemIndex 0 or more) get the hover colours; header, footer and pager
            // items have -1.
            if (e.Item.ItemIndex >= 0)   //鼠标光标样式
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }

            LinkButton mydel = (LinkButton)(e.Item.FindControl("LinkButton1"));
            if (mydel != null)
            {
                mydel.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");
            }
		}
		#endregion
		
		#region 编辑方法
		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			HtmlTable onetable1 =(HtmlTable)Page.FindControl("tbedit");
			onetable1.Visible=false;
		}
		#endregion
		#region 绑定数据
		private void BindData()
		{
			DataView dv=DataQueryClass.GetEnglishMarkQuery(this.dlistxq.SelectedValue.ToString(),this.SearchYx1.yxValue.ToString(),this.txtstudentCode.Text);
			lblNum.Text="记录数共有：(" + dv.Count + ")条";
			dv.Sort = DataQueryClass.IsNull(Session["englistMarkQuery"],"").ToString();
			// This is the same "page" key that englishNoStudy uses, so paging on either page sets
			// the other's starting page.
			dgData.CurrentPageIndex = int.Parse(DataQueryClass.IsNull(Session["page"],"0").ToString());
			dgData.DataSource = dv;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// An out-of-range stored page makes DataBind throw; the retry shows the last page,
				// e.g. index 2 when only 3 pages remain.
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}

		}
		#endregion
		#region 排序
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice appends " desc"; any other column, or a third click
			// on the same one, resets to ascending.
			if(DataQueryClass.IsNull(Session["englistMarkQuery"],"").ToString()== e.SortExpression)
				Session["englistMarkQuery"] = e.SortExpression +" desc";
			else
				Session["englistMarkQuery"] = e.SortExpression;
			this.BindData();
		}
		#endregion
		#region 页面跳转事件
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["page"] = e.NewPageIndex;
			this.BindData();
		}
		#endregion
		#region 取消修改
		private void BtnCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.BindData();
		}

		#endregion

		#region 导出
		private void Linkbutton3_Click(object sender, System.EventArgs e)
		{
			// Rebinding first ensures the grid holds data for the current filters before it is
			// passed to the export.
			this.BindData();

			// Columns 0 through Count-1 are exported under a fixed title prefixed with the
			// selected term's name; with the blank term, the title is only the fixed part.
			Response.Write(PageCtrl.ExportDvToCsvFile(this,this.dgData,0,this.dgData.Columns.Count-1,this.dlistxq.SelectedItem.Text+"省学位英语统考成绩表"));
		}

		#endregion
	}
}
