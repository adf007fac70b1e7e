/*
 * Lists xk_dsxx rows in a paged, sortable DataGrid, filtered by the SearchYx choice and by a text
 * box matched against dsbh and dsxm. Page and sort are kept in Session under dsyzpage and
 * dsyzsort. Its update command writes yzcs and yzrq for one row, sets sftz '0', sfzg '1' and sfyz
 * '1', and clears tzrq. dsyzSearch lists rows by that sfyz flag and reads the same dsyzsort entry.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Gmis.Enrollment
{
	/// <summary>
	/// dsyz 的摘要说明。
	/// </summary>
	public class dsyz : Nsoft.Common.PageBase
	{
	
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.TextBox txtdsinfo;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected SearchYx SearchYx1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
					
			// Postbacks rebind from their handlers, so only the first request binds here.
			if( !this.Page.IsPostBack )
			{
				BindDrop();
				BindData();
			}
		}
		void BindDrop()
		{
			this.SearchYx1.BindDrop(true);
		}
		private void BindData()
		{	
			DataTable mydataset;
			ArrayList parms=new ArrayList();
  			// BindSql runs before ToArray because arguments are evaluated left to right, so the
  			// array holds the parameters it added.
  			mydataset=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,BindSql(parms),(SqlParameter[])parms.ToArray(typeof(SqlParameter))).Tables[0];
			
			pager.PageSize=15;
			pager.RecordCount=mydataset.Rows.Count;	
			pager.CurrentPageIndex=Int32.Parse(Nsoft.Common.PageBase.ts.IsNull(Session["dsyzpage"],"1").ToString());
			pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>" ;
			pager.CustomInfoText+= " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>" ;			
			pager.CustomInfoText+= " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>" ;
			pager.CustomInfoText+= " 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录" ;			
			// Session keeps a 1-based page, defaulting to 1; the 0-based grid gets one less.
			this.dgData.CurrentPageIndex=Int32.Parse(Nsoft.Common.PageBase.ts.IsNull(Session["dsyzpage"],"1").ToString())-1;						    			
			mydataset.DefaultView.Sort=Nsoft.Common.PageBase.ts.IsNull(Session["dsyzsort"],"").ToString();
			this.dgData.DataSource=mydataset;
			// A stored page past the new end makes DataBind throw; the grid then drops to its last
			// page, so index 4 with 3 pages becomes 2.
			try
			{
				this.dgData.DataBind();
			}
			catch
			{
				this.dgData.CurrentPageIndex=this.dgData.PageCount-1;	
				this.dgData.DataBind();
			}
		}

		/// <summary>
		/// Each optional filter appends ' and ...' after 'where 1=1' and adds its parameter; with
		/// both filters empty, every row is returned.
		/// </summary>
		private string BindSql(ArrayList parms)
		{
			string strsql="select dsbh,dsxm,case xbm when '1' then '男' when '2' then '女' end xb,convert(varchar(10),csrq,120) csrq,sxzy,"; 
			strsql+="yzcs,convert(varchar(10),yzrq,120) yzrq from xk_dsxx where 1=1";
			if(this.SearchYx1.yxValue!="")
			{
				strsql=strsql+" and yxsh=@yxsh";
				parms.Add(new SqlParameter("@yxsh",this.SearchYx1.yxValue));
			}
			if(this.txtdsinfo.Text.Trim()!="")
			{
				strsql=strsql+" and (dsbh like @dsinfo or dsxm like @dsinfo)";
				parms.Add(new SqlParameter("@dsinfo","%"+this.txtdsinfo.Text+"%"));
			}
			return strsql;
		}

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
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex>=0)
			{				
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");				
			}
		}

		/// <summary>
		/// Sorting the same column twice gives "col desc"; a third click no longer matches and
		/// sorts ascending again. The entry is shared with dsyzSearch.
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			if(Nsoft.Common.PageBase.ts.IsNull(Session["dsyzsort"],"").ToString()==e.SortExpression)
				Session["dsyzsort"]=e.SortExpression+" desc";
			else
				Session["dsyzsort"]=e.SortExpression;
			BindData();
		}

		/// <summary>
		/// Converts the grid's 0-based index to the 1-based Session value.
		/// </summary>
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["dsyzpage"]=e.NewPageIndex+1;
			BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// Only the date is required; yzcs is written as typed, even when empty. If either box is
		/// missing, nothing is updated, but the grid rebinds and the success message still shows.
		/// </summary>
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
 			TextBox txtyzcs=(TextBox)e.Item.FindControl("txtyzcs");
			TextBox txtyzrq=(TextBox)e.Item.FindControl("txtyzrq");
			if(txtyzrq!=null && txtyzcs!=null)
			{
				if(txtyzrq.Text.Trim()=="")
				{
					PageCtrl.ShowMessage(this,"延招日期不可以为空!");
					return;
				}
				// The key is read from cell 0 here, whereas dstz uses cell 1.
				GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text,"update xk_dsxx set sftz='0',sfzg='1',"+
					"yzcs=@yzcs,yzrq=@yzrq"+
					",tzrq=null,sfyz='1' where dsbh=@dsbh",
					new SqlParameter[]{new SqlParameter("@yzcs",txtyzcs.Text),new SqlParameter("@yzrq",txtyzrq.Text),new SqlParameter("@dsbh",e.Item.Cells[0].Text)});
			}
			BindData();
			PageCtrl.ShowMessage(this,"操作成功!");

		}

		/// <summary>
		/// Pager numbers are 1-based and stored as they are.
		/// </summary>
		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			Session["dsyzpage"]=e.NewPageIndex;
			BindData();
		}

	}
}
