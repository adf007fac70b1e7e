/*
 * Lists the units in xw_bsdswsjlb for the sqnd value chosen in drpnd, each with a computed psf
 * total, and lets the user tick units and send them to one of two print pages. Page_Load only
 * fills the dropdown. The grid stays empty until the query button or a dropdown change calls
 * BindData, which runs BuildSQL against the current selection. The print button joins the ticked
 * codes through GetChkID, stores them in Session["bdsqwsmdPrint"] and opens bdsqwsmd_dw1.aspx or
 * bdsqwsmd_dw2.aspx depending on the radio button. Those pages read that key and then remove it.
 */
namespace Gmis.DeclarationPages
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Nsoft.Common;

	/// <summary>
	///		bdsqwsmd_dw 的摘要说明。
	/// </summary>
	public partial class bdsqwsmd_dw : PageBase
	{

		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected SearchYxZy SearchYxZy1;
		protected System.Web.UI.WebControls.TextBox txtxh;
		protected System.Web.UI.WebControls.Label lblcjv;
		protected System.Web.UI.WebControls.Label lblcj;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.DropDownList drpnd;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.RadioButton rdofdw;
		protected System.Web.UI.WebControls.RadioButton rdojsh;
		protected SearchNj SearchNj1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack) 
				BindDrop();
		}

		private void BindDrop()
		{
			// The descending sort puts the highest sqnd first, and a freshly bound DropDownList
			// selects its first item, so that value is the default.
			drpnd.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select distinct sqnd from xw_bsdswsjlb order by sqnd desc");
			drpnd.DataTextField="sqnd";
			drpnd.DataValueField="sqnd";
			drpnd.DataBind();
		}
		
		private void BindData()
		{
			DataView dv=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text,BuildSQL()).Tables[0].DefaultView;
			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"人)";           
			// The page index comes from Session["page"] and defaults to 0. This page never writes
			// that key, so it uses whatever another page left there, such as bdsqxwbjp's paging.
			dgData.CurrentPageIndex=Int32.Parse(ts.IsNull(Session["page"],"0").ToString());
			dgData.PageSize=int.Parse(sPageSize);
			dgData.DataSource=dv;
			// If the stored index is past the last page, binding throws and is retried on the last
			// page. For example, index 3 when the data now fits in two pages.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
			// Cell 0 gets a running number 1, 2, 3… for each rendered row. Items holds only the
			// current page, so every page starts again at 1.
			int iCount = 0;
			int i = 0;
			//填写序号
			for (i=0;i<dgData.Items.Count;i++)
			{
				iCount=i;
				iCount=iCount+1;
				dgData.Items[i].Cells[0].Text=iCount.ToString();
			} 
		}
		
		public string BuildSQL()
		{
			// psf is the unit's row count times psfbz+glfbz from its xk_wsdwjbxx row with
			// dwbz='1'. For example, 3 rows with psfbz 100 and glfbz 20 give 3*(100+20)=360.
			string strSQL="select a.wsdwdm,b.dwmc,count(a.sqid)*(select (psfbz+glfbz) from xk_wsdwjbxx where dwdm=a.wsdwdm and dwbz='1') psf ,b.glfbz";
			// Single quotes in the sqnd value are doubled so the value stays inside the SQL string
			// literal.
			strSQL=strSQL+" from xw_bsdswsjlb a,xk_wsdwjbxx b where a.wsdwdm=b.dwdm and a.sqnd='"+drpnd.SelectedValue.ToString().Replace("'","''")+"' and b.dwbz='1' group by";
			strSQL+=" a.wsdwdm,b.dwmc,b.glfbz order by a.wsdwdm";
			return strSQL;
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.drpnd.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			string id="";
			id=GetChkID();
			string[] argValue= id.Split(',');
			// GetChkID returns "" when nothing is ticked, so only the alert is written and no
			// session key is touched.
			if (id =="") 
			{
				Page.Response.Write("<SCRIPT>alert('请选择要打印的单位信息!')</SCRIPT>");
			}
			else
			{
				// Both keys are reset before either radio button is checked. With neither selected
				// they stay empty strings and no window is opened.
				Session["bdsqwsmdPrint"]="";
				Session["dbsqwsmd_nd"]="";
				
				if (rdojsh.Checked==true)
				{
					Session["bdsqwsmdPrint"]=id;
					Session["dbsqwsmd_nd"]=drpnd.SelectedValue.ToString();
					// Both popup scripts use key "1". If both radio buttons were checked, the
					// second registration under the same key would be ignored.
					Page.RegisterStartupScript("1","<script language=javascript>window.open('bdsqwsmd_dw1.aspx','','height=10;width=10;');</script>");
				}
			if (rdofdw.Checked==true)
			{
				Session["bdsqwsmdPrint"]=id;
				Session["dbsqwsmd_nd"]=drpnd.SelectedValue.ToString();
				Page.RegisterStartupScript("1","<script language=javascript>window.open('bdsqwsmd_dw2.aspx','','height=10;width=10;');</script>");
			}
			}

		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
		   	// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
		   	// colours.
		   	if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}
		private string GetChkID()
		{
			int i=0;
			string id="";
			CheckBox chk;
			// Only rows on the current grid page are scanned. Each ticked row adds the text of its
			// second cell plus a comma.
			for (i=0;i<this.dgData.Items.Count;i++)
			{
				DataGridItem dgi=dgData.Items[i];
				chk=(CheckBox)dgi.FindControl("chkSel");
				if (chk.Checked)
					id=id+dgi.Cells[1].Text+",";
			}
			// Drops the trailing comma, so "A01,B02," becomes "A01,B02".
			if (id !="")
				id=id.Substring(0,id.Length-1);
			return id;
		}
	}
}
