/*
 * Lets the user pick a discipline, year, batch and degree type, shows the rows returned by stored
 * procedure p_fwhtlxwsbb_proc in a paged, sortable grid, and hands the same rows to a print page.
 * On the first request BindDrop fills the four lists in dependency order: discipline first, then
 * years for that discipline, then batches for both. BindData then queries through dt() using the
 * current selections. Every filter change, refresh, sort or page event rebinds through BindData,
 * and the page number and sort expression are kept in session so they survive postbacks.
 * Linkbutton2 puts a title and the table in session for dyxwsbPrint.aspx to read.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace Gmis.Degree
{
	public class DegreeDeclarationPage : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.DropDownList DisciplineDrop;
		protected System.Web.UI.WebControls.DropDownList YearDrop;
		protected System.Web.UI.WebControls.DropDownList BatchDrop;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DropDownList DegreeTypeDrop;
		protected System.Web.UI.WebControls.LinkButton Linkbutton2;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
				// BindDrop must run first, because dt() reads SelectedValue from all four lists.
				BindDrop();
				BindData();
			}
		}
		private void BindDrop()
		{
			// When the session holds a value under Gmis_LoginUserYx, the list is narrowed to xwhbh
			// values linked to it in xw_fwh_yx that do not end in "00". Otherwise every row with
			// qybz='1' is listed.
			if(ts.IsNull(Session["Gmis_LoginUserYx"],"").ToString()!="")
			{
				DisciplineDrop.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select xwhbh,xwhmc from xk_xwh where qybz='1' and xwhbh in(select fwhbh from xw_fwh_yx where yxsh=@yxsh) and right(xwhbh,2)<>'00'",new SqlParameter[]{new SqlParameter("@yxsh",ts.IsNull(Session["Gmis_LoginUserYx"],"").ToString())});
				DisciplineDrop.DataValueField="xwhbh";
				DisciplineDrop.DataTextField="xwhmc";
				DisciplineDrop.DataBind();
			}
			else
			{
				DisciplineDrop.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select xwhbh,xwhmc from xk_xwh where qybz='1'");
				DisciplineDrop.DataValueField="xwhbh";
				DisciplineDrop.DataTextField="xwhmc";
				DisciplineDrop.DataBind();
			}

			// Years depend on the discipline just bound; since nothing has been chosen yet,
			// SelectedValue is the first discipline item.
			YearDrop.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select distinct nd from xw_fwh_tlmdscb where nd<>'' and fwhbh=@fwhbh order by nd desc",new SqlParameter[]{new SqlParameter("@fwhbh",DisciplineDrop.SelectedValue)});
			YearDrop.DataValueField="nd";
			YearDrop.DataTextField="nd";
			YearDrop.DataBind();

			// Batches need both the discipline and the year, so this must follow the year binding;
			// an empty year list still passes its empty SelectedValue as @nd.
			BatchDrop.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select distinct pc from xw_fwh_tlmdscb where pc <>'' and fwhbh=@fwhbh and nd=@nd order by pc",new SqlParameter[]{new SqlParameter("@fwhbh",DisciplineDrop.SelectedValue),new SqlParameter("@nd",YearDrop.SelectedValue)});
			BatchDrop.DataValueField="pc";
			BatchDrop.DataTextField="pc";
			BatchDrop.DataBind();

			DegreeTypeDrop.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from dm_xwlx order by xwlxm ").Tables[0].DefaultView;
			DegreeTypeDrop.DataTextField="xwlx";
			DegreeTypeDrop.DataValueField="xwlxm";
			DegreeTypeDrop.DataBind();
			// The blank first item, with value "", means no degree type filter: dt() turns it into
			// "%" and Linkbutton2_Click leaves the type out of the title.
			DegreeTypeDrop.Items.Insert(0,new ListItem("--选择--",""));
		
		}
		private void BindData()
		{
			// Each call runs the query again through dt() instead of reusing an earlier table.
			DataTable table=dt();
			lblNum.Text="(共"+table.Rows.Count.ToString()+"人)";
			pager.PageSize=15;
			pager.RecordCount=table.Rows.Count;
			// The session page number is 1-based, like the pager, so the DataGrid index below
			// subtracts one; both page handlers store the value in this 1-based form.
			pager.CurrentPageIndex=int.Parse(ts.IsNull(Session["dyxwsbpage"],"1").ToString());
			pager.CustomInfoText="记录总数："+"<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>"+" 总页数："+"<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>"+" 当前页："+"<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>"+" 每页："+"<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["dyxwsbpage"],"1").ToString())-1;
			// Holds whatever dgData_SortCommand last stored, a column expression optionally
			// followed by " desc"; an empty string leaves the view in its default order.
			table.DefaultView.Sort=ts.IsNull(Session["fwhdyxwsbsort"],"").ToString();
			dgData.DataSource=table.DefaultView;
			// A stored page can lie past the end once the filters shrink the result. With page 5
			// in session and 20 rows at 15 per page there are 2 pages, so DataBind rejects index 4
			// and the catch retries on the last page, index 1.
			try{dgData.DataBind();}catch{dgData.CurrentPageIndex=dgData.PageCount-1;dgData.DataBind();}
		}
		private DataTable dt()
		{
			// All four parameters are VarChar and are filled from the current list selections, so
			// the lists must be bound before this is called.
			SqlParameter[] p=new SqlParameter[4];
			p[0]=new SqlParameter("@nd",SqlDbType.VarChar);
			p[1]=new SqlParameter("@pc",SqlDbType.VarChar);
			p[2]=new SqlParameter("@xwlx",SqlDbType.VarChar);
			p[3]=new SqlParameter("@fwhbh",SqlDbType.VarChar);
			p[0].Value=YearDrop.SelectedValue;
			p[1].Value=BatchDrop.SelectedValue;
			// An empty degree type is passed to the procedure as "%" instead of an empty string.
			if(DegreeTypeDrop.SelectedValue!="")
				p[2].Value=DegreeTypeDrop.SelectedValue;
			else
				p[2].Value="%";
			p[3].Value=DisciplineDrop.SelectedValue;
			DataTable dt=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.StoredProcedure,"p_fwhtlxwsbb_proc",p).Tables[0];
			return dt;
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
			this.DisciplineDrop.SelectedIndexChanged+=new System.EventHandler(drpxwhdm_SelectedIndexChanged);
			this.YearDrop.SelectedIndexChanged+=new System.EventHandler(drpnf_SelectedIndexChanged);
			this.BatchDrop.SelectedIndexChanged+=new System.EventHandler(drppc_SelectedIndexChanged);
			this.DegreeTypeDrop.SelectedIndexChanged+=new System.EventHandler(drpxwlx_SelectedIndexChanged);
			this.Linkbutton2.Click+=new System.EventHandler(this.Linkbutton2_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged+=new Wuqi.Webdiyer.PageChangedEventHandler(pager_PageChanged);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// DataGrid page indexes are 0-based, so one is added to keep the session value
			// 1-based, as BindData expects.
			Session["dyxwsbpage"]=e.NewPageIndex+1;
			BindData();
		}
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colour.
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");				
			}

		}
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice switches to descending. The first click stores "col",
			// the second finds a match and stores "col desc", and the third no longer matches, so
			// it goes back to "col".
			if(ts.IsNull(Session["fwhdyxwsbsort"],"").ToString()==e.SortExpression)
				Session["fwhdyxwsbsort"]=e.SortExpression+" desc";
			else
				Session["fwhdyxwsbsort"]=e.SortExpression;
			BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void Linkbutton2_Click(object sender, System.EventArgs e)
		{
			// The title joins the visible selections: discipline name, year, the 年度 suffix and
			// batch. The degree type name is added only when one is chosen.
			string head=DisciplineDrop.SelectedItem.Text+YearDrop.SelectedValue+"年度"+BatchDrop.SelectedValue;
			if(DegreeTypeDrop.SelectedValue!="")
				head=head+DegreeTypeDrop.SelectedItem.Text;
			Session["dyxwsbb_Tile"]=head;
			// dt() runs the query again here, so the handed-over table carries neither the grid's
			// session sort nor its paging.
			Session["dyxwsbb_dt"]=dt();
			// dyxwsbPrint reads the title and table from these two session keys and removes them;
			// the written script opens that page in a new window.
			Response.Write("<script language=javascript>window.open('dyxwsbPrint.aspx');</script>");		
		}

		private void drpxwhdm_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Years must be rebound before batches, because the batch query below reads
			// YearDrop.SelectedValue after this binding.
			YearDrop.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select distinct nd from xw_fwh_tlmdscb where nd<>'' and fwhbh=@fwhbh order by nd",new SqlParameter[]{new SqlParameter("@fwhbh",DisciplineDrop.SelectedValue)});
			YearDrop.DataValueField="nd";
			YearDrop.DataTextField="nd";
			YearDrop.DataBind();

			BatchDrop.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select distinct pc from xw_fwh_tlmdscb where pc <>'' and fwhbh=@fwhbh and nd=@nd order by pc",new SqlParameter[]{new SqlParameter("@fwhbh",DisciplineDrop.SelectedValue),new SqlParameter("@nd",YearDrop.SelectedValue)});
			BatchDrop.DataValueField="pc";
			BatchDrop.DataTextField="pc";
			BatchDrop.DataBind();
			BindData();
		}

		private void drpnf_SelectedIndexChanged(object sender, System.EventArgs e)
		{	
			// Only batches depend on the year, so the discipline and year lists are left as they
			// are.
			BatchDrop.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select distinct pc from xw_fwh_tlmdscb where pc <>'' and fwhbh=@fwhbh and nd=@nd order by pc",new SqlParameter[]{new SqlParameter("@fwhbh",DisciplineDrop.SelectedValue),new SqlParameter("@nd",YearDrop.SelectedValue)});
			BatchDrop.DataValueField="pc";
			BatchDrop.DataTextField="pc";
			BatchDrop.DataBind();
			BindData();
		}

		private void drppc_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void drpxwlx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The value is stored without adjustment, unlike in the DataGrid handler, because
			// BindData feeds it straight back into pager.CurrentPageIndex.
			Session["dyxwsbpage"]=e.NewPageIndex;
			this.BindData();
		}
	}
}
