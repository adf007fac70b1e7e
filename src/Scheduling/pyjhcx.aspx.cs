/*
 * Shows the rows returned by stored procedure p_pyjhrscx_proc for a department, a grade, a course
 * number and one checkbox flag. Sorting, paging, a per-row redirect to a detail page and CSV
 * export are built on top of those rows. Every handler rebinds through BindData. The 0-based page
 * index is kept in Session["page"] and the sort expression in Session["pyjhSearchSort"].
 */
using System;
using System.Data ;
using System.Data.SqlClient ;
using System.Web ;
using System.Web.UI ;
using System.Web.UI.WebControls ;
using System.Xml.Serialization ;

namespace Gmis.Scheduling
{
	public class pyjhcx : Belbedor.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.CheckBox chkglyxxs;
		protected System.Web.UI.WebControls.TextBox txtkcbh;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected Gmis.SearchYx SearchYx1;		
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;

		protected Gmis.SearchNj SearchNj1;
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}

		private void BindDrop()
		{
			this.SearchYx1.BindDrop(true);
			SearchNj1.BindDrop(true);
		}

		private void BindData()
		{
			DataSet ds ;
			System.Data.SqlClient.SqlParameter[] parms = new SqlParameter[4] ;

			parms[0]=new SqlParameter("@yx",System.Data.SqlDbType.VarChar);
			parms[1]=new SqlParameter("@nj",System.Data.SqlDbType.VarChar);
			parms[2]=new SqlParameter("@gl",System.Data.SqlDbType.VarChar);
			parms[3]=new SqlParameter("@kcbh",System.Data.SqlDbType.VarChar);

			// An empty filter is sent to the procedure as '%', never as an empty string, and the
			// checkbox is sent as '1' or '0'.
			if(this.SearchYx1.yxValue!="") parms[0].Value=this.SearchYx1.yxValue;
			else							   parms[0].Value="%";
			if(SearchNj1.njValue!="")	  parms[1].Value=SearchNj1.njValue;
			else							   parms[1].Value="%";
			if(chkglyxxs.Checked)		   parms[2].Value="1";
			else						   parms[2].Value="0";
			if(txtkcbh.Text.Trim()!="")	    parms[3].Value=txtkcbh.Text;
			else							parms[3].Value="%";

			ds=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.StoredProcedure, "p_pyjhrscx_proc",parms);
			DataView dv = ds.Tables[0].DefaultView;
			// The stored page here is already 0-based and defaults to the first page.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString());
			dv.Sort = ts.IsNull(Session["pyjhSearchSort"],"").ToString();
			// The page size comes from sPageSize and is parsed on every bind.
			dgData.PageSize = int.Parse(sPageSize);
			dgData.DataSource = dv;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// When the stored index lies past the last page of the new result, the grid falls
				// back to its final page.
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}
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
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex>=0)
			{
				(e.Item as System.Web.UI.WebControls.WebControl).Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				(e.Item as System.Web.UI.WebControls.WebControl).Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}


		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			if(ts.IsNull(Session["pyjhSearchSort"],"").ToString()==e.SortExpression) 
				Session["pyjhSearchSort"]=e.SortExpression+" desc"; 
			else 
				Session["pyjhSearchSort"]=e.SortExpression;	
			BindData();		
		}

		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// NewPageIndex is stored unchanged, matching the 0-based value BindData reads.
			Session["page"]=e.NewPageIndex;
			BindData();
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
		{
			string url;	
			// The course number and name are taken from the rendered text of the first two cells,
			// and the grade currently selected is passed along.
			url="pyjhcx_mx.aspx?kcbh="+e.Item.Cells[0].Text+"&kcmc="+e.Item.Cells[1].Text+"&nj="+SearchNj1.njValue;
			Response.Redirect(url);
		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			// The grid is rebound first so that the export reflects the current filters and sort.
			// Then columns 0 through the last one are handed to the CSV export.
			BindData();		
			Response.Write(PageCtrl.ExportDvToCsvFile(this,dgData,0,dgData.Columns.Count-1,"xsxkjhtj"));		
		}

	}
}
