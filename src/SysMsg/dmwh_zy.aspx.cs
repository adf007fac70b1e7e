/*
 * Lists majors from py_zy in a sortable, paged DataGrid, filtered by the college picked in
 * SearchYx1 and by an optional jwzydm code. BuildSQL assembles the query from those filters, and
 * BindData runs it and applies the page index and sort order kept in session. Sorting, paging,
 * searching and refreshing all change state and then call BindData. Adding goes to the edit page,
 * and deleting removes a major's intro rows before the major itself.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;
using LogicLayer;

namespace Gmis.SysMsg
{
	public class dmwh_zy : PageBase
	{
		protected System.Web.UI.WebControls.Label lblRightID;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.TextBox txtjwzydm;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected SearchYx SearchYx1;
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
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		/// <summary>
		/// Created anew on every request; used only for deletes here.
		/// </summary>
		CultivationMajor pyzy=new CultivationMajor();

		private static string SqlText(string value)
		{
			return value==null ? "" : value.Replace("'","''");
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				BindDrop();
				this.BindData();
			}
		}
		private void BindDrop()
		{
			SearchYx1.BindDrop(false);
		}

		private void BindData()
		{
			DataView dvData=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, BuildSQL()).Tables[0].DefaultView;
			// The count is of the filtered rows, not the whole table.
			lblNum.Text="(共:"+dvData.Table.Rows.Count+"条记录)";
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString());
			// A non-empty session sort replaces the SQL's zydm order; an empty string keeps the
			// order the query returned.
			dvData.Sort=ts.IsNull(Session["dmwh_zysort"],"").ToString();
			dgData.DataSource=dvData;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}
		/// <summary>
		/// 构造sql语句
		/// </summary>
		public string BuildSQL()
		{
			// The where 1=1 lets each filter be appended with " and"; sfbszy values '1' and '0'
			// become 是 and 否, and any other value comes out null.
			string strsql="select zydm,mc,jwzydm,ywmc,xz,xzb,case sfbszy when '1' then '是' when '0' then '否' end sfbszy from py_zy where 1=1";
			if(SearchYx1.yxValue!="")
				strsql=strsql+" and zydm in (select zydm from py_xs_zy where xslb='0' and xsbh='"+SqlText(SearchYx1.yxValue)+"')";
			if(txtjwzydm.Text.Trim()!="")
				strsql=strsql+" and jwzydm='"+SqlText(txtjwzydm.Text)+"'";
			strsql=strsql+"order by zydm";
			return strsql;
		}
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();	
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			// Opening the edit page without an id puts it in add mode.
			Response.Redirect("dmwh_zyedit.aspx");	
		}
		
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["page"]=e.NewPageIndex;
			BindData();		
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex >= 0)
			{
				//做表的鼠标滑动变色功能        
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			LinkButton btn=(LinkButton)e.Item.FindControl("LinkButton1");
			if(btn!=null)
				btn.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The major key comes from DataKeys, while the intro delete below uses the text of the
			// first cell.
			string zydm = dgData.DataKeys[e.Item.ItemIndex].ToString();

			// The intro rows in py_zy_zyjs are removed before the major itself.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"delete from py_zy_zyjs where zydm='"+SqlText(e.Item.Cells[0].Text)+"'");
			pyzy.Delete(zydm);
			
			BindData();
		}
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			//实现DataGrid的排序功能
			if(ts.IsNull(Session["dmwh_zysort"],"").ToString()==e.SortExpression)
				Session["dmwh_zysort"]=e.SortExpression+" desc";
			else
				Session["dmwh_zysort"]=e.SortExpression;
			BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();		
		}
	}
}
