namespace Gmis.Scheduling
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;
	using Nsoft.Common;
	using GmisData;

	/// <summary>
	/// xyskrwscx 的摘要说明。
	/// </summary>
	public class xyskrwscx : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.CheckBox chkglyxxs;
		protected System.Web.UI.WebControls.TextBox txtkcbh;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected SearchYx SearchYx1;
		protected System.Web.UI.WebControls.DropDownList drpkkjj;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected SearchNj SearchNj1;
  
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!this.Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}
		private void BindDrop()
		{
			this.SearchYx1.BindDrop(true);
			this.SearchNj1.BindDrop(true);
		}

		/// <summary>
		/// 绑定数据
		/// </summary>
		private void BindData()
		{
			SqlParameter[] myParam=new SqlParameter[5];
			myParam[0]=new SqlParameter("@yx",SqlDbType.VarChar);
			myParam[1]=new SqlParameter("@nj",SqlDbType.VarChar);
			myParam[2]=new SqlParameter("@gl",SqlDbType.VarChar);
			myParam[3]=new SqlParameter("@kcbh",SqlDbType.VarChar);
			myParam[4]=new SqlParameter("@jj",SqlDbType.VarChar);


			// An empty selection sends "%" in place of a value. The same convention applies to
			// grade and course number below.
			if(this.SearchYx1.yxValue!="")
				myParam[0].Value=this.SearchYx1.yxValue;
			else
				myParam[0].Value="%";

			if(this.SearchNj1.njValue!="")
				myParam[1].Value=this.SearchNj1.njValue;
			else
				myParam[1].Value="%";

			if(this.chkglyxxs.Checked)
				myParam[2].Value="1";
			else
				myParam[2].Value="0";

			// Only the test trims the text. The untrimmed text is what gets sent.
			if(this.txtkcbh.Text.Trim()!="")
				myParam[3].Value=this.txtkcbh.Text;
			else
				myParam[3].Value="%";

			// The drpkkjj value is sent as-is, with no "%" fallback.
			myParam[4].Value=this.drpkkjj.SelectedValue;


			DataSet ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_pyjhrscx1_proc",myParam);
			DataView dv;
			dv=ds.Tables[0].DefaultView;
			
			// A missing Session["page"] means page 0. A page saved earlier in the session is
			// reused, even for a new search. If that page no longer exists, the catch below moves
			// to the last page.
			dgData.CurrentPageIndex=int.Parse(PageBase.ts.IsNull(Session["page"],"0").ToString());
			// An empty sort string leaves the view in the order the procedure returned.
			dv.Sort=PageBase.ts.IsNull(Session["pyjhSearchSort"],"").ToString();
			// PageBase.sPageSize must parse as an integer, or int.Parse throws before binding.
			dgData.PageSize=int.Parse(PageBase.sPageSize);
			dgData.DataSource=dv;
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
			this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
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
		
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same header twice toggles the sort. For example, "kcbh" is stored as
			// "kcbh desc". A third click compares "kcbh desc" with "kcbh", finds no match and
			// stores "kcbh" again.
			if(PageBase.ts.IsNull(Session["pyjhSearchSort"],"").ToString()==e.SortExpression)
				Session["pyjhSearchSort"]=e.SortExpression + " desc";
			else
				Session["pyjhSearchSort"]=e.SortExpression;
			
			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The page is stored in Session rather than only on the grid, so BindData applies it
			// on later rebinds as well.
			Session["page"]=e.NewPageIndex;
			BindData();
		}


		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{

			BindData();

		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string strUrl="";
			// Cells 0 and 1 are taken to hold the course number and name. The grade comes from the
			// current SearchNj1 value, which may be empty.
			strUrl="pyjhcx_mx.aspx?kcbh=" +e.Item.Cells[0].Text +"&kcmc="+e.Item.Cells[1].Text +"&nj=" + this.SearchNj1.njValue ;

			Response.Redirect(strUrl);
		}

		private void linkPrint_Click(object sender, System.EventArgs e)
		{
			// The five session keys set here are the ones the print page reads and then removes. A
			// name changed on one side only breaks printing.
			string strUrl="xyskrwscx_print.aspx";
			if(this.SearchYx1.yxValue!="")
				this.Session["yx"]=this.SearchYx1.yxValue;
			else
				this.Session["yx"]="%";

			if(this.SearchNj1.njValue!="")
				this.Session["nj"]=this.SearchNj1.njValue;
			else
				this.Session["nj"]="%";

			if(this.chkglyxxs.Checked)
				this.Session["sfgl"]="1";
			else
				this.Session["sfgl"]="0";

			if(this.txtkcbh.Text.Trim()!="")
				this.Session["kcbh"]=this.txtkcbh.Text;
			else
				this.Session["kcbh"]="%";

			this.Session["kkjj"] =this.drpkkjj.SelectedValue;
			

			// The script is written directly into the response, ahead of the page's own output.
			Response.Write("<script language=javascript>window.open('" + strUrl + "')</script>");
		}
	}
}
