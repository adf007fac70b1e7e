/*
 * Lists, for the selected year, each reviewer unit with its application count converted into a
 * remittance amount and a service fee, in a paged grid. The year list comes from the distinct
 * years in the application table. GetTable builds the grouped query that both the grid and the
 * print action use. The print link stores that table and the year in session, and then opens
 * RefundPrintPage, which reads and clears them.
 */
namespace Gmis.DeclarationPages
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Nsoft.Common;
	using GmisData;

	public class WorkUnitRefundPage : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton Linkbutton2;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.Label TotalLabel;
		protected System.Web.UI.WebControls.DropDownList YearDropDown;
		protected System.Web.UI.WebControls.DataGrid dgData;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Data is bound only on the first request, and postbacks rebind through the event
			// handlers.
			if (!Page.IsPostBack)
			{
				// BindDrop must run first because GetTable reads the selected year. With no
				// explicit selection, the first item, which is the latest year, is used.
				BindDrop();
				BindData();
			}
		}
		#region 绑定数据
		private void BindDrop()
		{
			DataTable dt_pl	= SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,"select distinct sqnd from xw_bsdswsjlb order by sqnd desc").Tables[0];
			YearDropDown.DataSource=dt_pl.DefaultView;
			YearDropDown.DataTextField="sqnd";
			YearDropDown.DataValueField="sqnd";
			YearDropDown.DataBind();
		}
		private void BindData()
		{
			DataTable dt = GetTable();
			lblNum.Text="(共:"+dt.Rows.Count.ToString()+"人)";
			// The page index is restored from Session["page"] and defaults to 0.
			this.dgData.CurrentPageIndex= int.Parse(ts.IsNull(Session["page"],"0").ToString());
			dgData.PageSize = int.Parse(sPageSize);
			this.dgData.DataSource = dt;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// If the stored index is beyond the new page count, binding fails and the grid
				// falls back to the last page. For example, index 5 with 3 pages becomes 2.
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}
			int iRow=0,i=0;
			// The first column is overwritten with a serial number that restarts at 1 on each
			// page.
			for(i=0;i<dgData.Items.Count;i++)
			{
				iRow=i;
				iRow++;
				dgData.Items[i].Cells[0].Text=iRow.ToString();
			}
		}
		private DataTable GetTable()
		{
			// The amount is the count multiplied by (psfbz+glfbz) from the unit's row. The fee is
			// 2 when the amount is at most 200, otherwise it is 1% rounded to one decimal. Three
			// applications at 100 give 300 and a fee of 3.0.
			string strSql ="select a.wsdwdm,b.dwmc,count(sqid)*(select (psfbz+glfbz) from xk_wsdwjbxx where dwbz='1' and dwdm=a.wsdwdm and dwbz='1' ) hkje,";
			strSql+="b.yzbm,b.skrxm,b.skrdz,case when (count(sqid)*(select (psfbz+glfbz) from xk_wsdwjbxx where dwbz='1' and dwdm=a.wsdwdm and dwbz='1' ))<=200 then 2 else round((count(sqid)*(select (psfbz+glfbz)";
			// The year is placed in the SQL with single quotes doubled.
			strSql+=" from xk_wsdwjbxx where dwbz='1' and dwdm=a.wsdwdm and dwbz='1' ))*0.01,1) end hf from xw_bsdswsjlb a,xk_wsdwjbxx b where a.wsdwdm=b.dwdm and b.dwbz='1' and a.sqnd='"+this.YearDropDown.SelectedValue.Replace("'","''")+"' ";
			strSql+=" group by a.wsdwdm,b.dwmc,b.yzbm,b.skrxm,b.skrdz order by a.wsdwdm";
				
				DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql).Tables[0];
			return dt;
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
			this.YearDropDown.SelectedIndexChanged += new System.EventHandler(this.YearDropDown_SelectedIndexChanged);
			this.Linkbutton2.Click += new System.EventHandler(this.Linkbutton2_Click);
			this.cmdQuery.ServerClick+=new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			this.BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex >= 0 )
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}		
	
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void Linkbutton2_Click(object sender, System.EventArgs e)
		{
			// The table is re-queried rather than taken from the grid, so the print covers every
			// row for the year, not just the current page.
			Session["bdwshkqdPrint"]=GetTable();
			Session["bdwshkqd_nd"]=this.YearDropDown.SelectedValue;
			Page.RegisterStartupScript("1","<script language=javascript>window.open('RefundPrintPage.aspx','','height=10;width=10;');</script>");
		}
		private void YearDropDown_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

	}
}
