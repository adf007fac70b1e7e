/*
 * Shows one of three grade reports for the grade chosen in SearchNj1. RadioButtonList1's value
 * ("1", "2" or "3") picks which panels RadioButtonList1_SelectedIndexChanged shows, and which
 * stored procedure BindData runs and which grids it fills. Each grid keeps its page in its own
 * Session key (page1 to page4, page6, page7). Its PageIndexChanged handler writes that key before
 * calling BindData again, so paging one grid leaves the others on their saved pages. BindData does
 * not run on first load; data appears after 查询, a page change or Linkbutton2.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using LogicLayer;
using Nsoft.Common;
using System.Data.SqlClient;

namespace Gmis.Grades
{
	public class CourseAssessmentDetailPage : PageBase
	{
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.HtmlControls.HtmlTable tableMain;
		protected System.Web.UI.WebControls.TextBox txtzgf;
		protected System.Web.UI.WebControls.TextBox txtdf;
		protected System.Web.UI.WebControls.TextBox txtbjg;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData2;
		protected System.Web.UI.WebControls.DataGrid dgData3;
		protected System.Web.UI.WebControls.DataGrid dgData4;
		protected System.Web.UI.WebControls.RadioButtonList RadioButtonList1;
		protected System.Web.UI.HtmlControls.HtmlTable tableOverallPanel;
		protected System.Web.UI.HtmlControls.HtmlTable tableGrades;
		protected System.Web.UI.WebControls.DataGrid dgData1;
		protected System.Web.UI.HtmlControls.HtmlTable tableFailPanel;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.HyperLink Hyperlink1;
		protected System.Web.UI.WebControls.DataGrid dgData7;
		protected System.Web.UI.WebControls.LinkButton Linkbutton2;
		protected System.Web.UI.WebControls.HyperLink Hyperlink2;
		protected System.Web.UI.WebControls.DataGrid dgData6;
		protected System.Web.UI.HtmlControls.HtmlTable tableRatePanel;
		protected SearchNj SearchNj1;

		#region 页面加载时
		private void Page_Load(object sender, System.EventArgs e)
		{
			// The first-load panel layout is the same as case "1" of
			// RadioButtonList1_SelectedIndexChanged, but the grids stay unbound until a query.
			if (!Page.IsPostBack)
			{				
				tableGrades.Visible=true;
				tableOverallPanel.Visible=true;
				tableFailPanel.Visible=false;
				tableRatePanel.Visible=false;
				BindDrop();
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
			this.RadioButtonList1.SelectedIndexChanged += new System.EventHandler(this.RadioButtonList1_SelectedIndexChanged);

			this.dgData1.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData1_ItemCreated);
			this.dgData1.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData1_PageIndexChanged);

			this.dgData2.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData2_ItemCreated);
			this.dgData2.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData2_PageIndexChanged);
			this.dgData3.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData3_ItemCreated);
			this.dgData3.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData3_PageIndexChanged);
			this.dgData4.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData4_ItemCreated);
			this.dgData4.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData4_PageIndexChanged);

			this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);

			this.dgData7.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData7_ItemCreated);
			this.dgData7.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData7_PageIndexChanged);
			this.Linkbutton2.Click += new System.EventHandler(this.Linkbutton2_Click);
			this.dgData6.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData6_ItemCreated);
			this.dgData6.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData6_PageIndexChanged);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region 相关过程

		
		/// <summary>
		/// 查询按钮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Panels are switched before binding so the visible tables match the report BindData
			// is about to fill. The handler reads only RadioButtonList1.SelectedValue and ignores
			// the sender and args passed to it.
			RadioButtonList1_SelectedIndexChanged(sender,e);
			BindData();

		}

		/// <summary>
		/// Only changes visibility; no data is reloaded.
		/// </summary>
		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
			tableGrades.Visible=false;
			tableMain.Visible=true;
		}
		/// <summary>
		/// 绑定下拉框方式
		/// </summary>
		private void BindDrop()
		{
			SearchNj1.BindDrop(false);

		}
		/// <summary>
		/// 绑定数据方式
		/// </summary>
		private void BindData()
		{
			
			// Any value other than "1", "2" or "3", including no selection, runs no query and
			// binds nothing.
			switch(RadioButtonList1.SelectedValue)
			{
				case "1":		//高规格毕业生分布
					SqlParameter[] sqlParam=new SqlParameter[5];
					sqlParam[0]=new SqlParameter("@xsfl",SqlDbType.VarChar);
					sqlParam[0].Value="2";
					sqlParam[1]=new SqlParameter("@nj",SqlDbType.VarChar);
					sqlParam[1].Value=SearchNj1.njValue;
					sqlParam[2]=new SqlParameter("@gfd",SqlDbType.Int);
					// int.Parse throws FormatException on text that is not a whole number, such as
					// "85.5". "0" is passed to ts.IsStringEmpty as the fallback text for this box,
					// and the same holds for the two boxes below.
					sqlParam[2].Value=int.Parse(ts.IsStringEmpty(txtzgf.Text,"0"));
					sqlParam[3]=new SqlParameter("@dfd",SqlDbType.Int);
					sqlParam[3].Value=int.Parse(ts.IsStringEmpty(txtdf.Text,"0"));
					sqlParam[4]=new SqlParameter("@bjgfs",SqlDbType.Int);
					sqlParam[4].Value=int.Parse(ts.IsStringEmpty(txtbjg.Text,"0"));

					// The result must hold at least four tables, taken in order by dgData1 to
					// dgData4; if it has fewer, ds.Tables[n] throws.
					DataSet ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_zqkhsx_gghcj",sqlParam);
					// The saved zero-based index is reused, and a page size of 10 is set before
					// binding. For example, 23 rows give 3 pages, so a saved index of 5 falls to
					// index 2 in the catch below.
					dgData1.CurrentPageIndex = Int32.Parse(ts.IsNull(Session["page1"],"0").ToString());
					dgData1.PageSize = 10;
					dgData2.CurrentPageIndex = Int32.Parse(ts.IsNull(Session["page2"],"0").ToString());
					dgData2.PageSize = 10;
					dgData3.CurrentPageIndex = Int32.Parse(ts.IsNull(Session["page3"],"0").ToString());
					dgData3.PageSize = 10;
					dgData4.CurrentPageIndex = Int32.Parse(ts.IsNull(Session["page4"],"0").ToString());
					dgData4.PageSize = 10;
					dgData1.DataSource = ds.Tables[0].DefaultView;
					dgData2.DataSource = ds.Tables[1].DefaultView;
					dgData3.DataSource = ds.Tables[2].DefaultView;
					dgData4.DataSource = ds.Tables[3].DefaultView;
					// Each grid is bound on its own. Only a grid whose saved page is out of range
					// is moved to its last page.
					try
					{				
						// Any exception here triggers the retry, and the second DataBind is not
						// guarded, so a failure there propagates.
						dgData1.DataBind();
					}
					catch
					{
						dgData1.CurrentPageIndex = dgData1.PageCount-1;
						dgData1.DataBind();
					}
					try
					{
						dgData2.DataBind();
					}
					catch
					{
						dgData2.CurrentPageIndex = dgData2.PageCount-1;
						dgData2.DataBind();
					}
					try
					{
						dgData3.DataBind();
					}
					catch
					{
						dgData3.CurrentPageIndex = dgData3.PageCount-1;
						dgData3.DataBind();
					}
					try
					{
						dgData4.DataBind();
					}
					catch
					{
						dgData4.CurrentPageIndex = dgData4.PageCount-1;
						dgData4.DataBind();
					}
					break;
				case "2":		//不及格学生名单
					SqlParameter[] sqlParam2=new SqlParameter[2];
					sqlParam2[0]=new SqlParameter("@xsfl",SqlDbType.VarChar);
					sqlParam2[0].Value=2;
					sqlParam2[1]=new SqlParameter("@nj",SqlDbType.VarChar);
					sqlParam2[1].Value=SearchNj1.njValue;
					// Only the first table of this result is used.
					DataSet ds2=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_zqkh_bjgxsmx",sqlParam2);

					dgData7.CurrentPageIndex = Int32.Parse(ts.IsNull(Session["page7"],"0").ToString());
					dgData7.PageSize = 10;
					dgData7.DataSource = ds2.Tables[0].DefaultView;
					try
					{				
						dgData7.DataBind();
					}
					catch
					{
						dgData7.CurrentPageIndex = dgData7.PageCount-1;
						dgData7.DataBind();
					}
					break;
				case "3":		
					SqlParameter[] sqlParam3=new SqlParameter[3];
					sqlParam3[0]=new SqlParameter("@xslb",SqlDbType.VarChar);
					sqlParam3[0].Value=null;
					sqlParam3[1]=new SqlParameter("@nj",SqlDbType.VarChar);
					sqlParam3[1].Value=SearchNj1.njValue;
					sqlParam3[2]=new SqlParameter("@xsfl",SqlDbType.VarChar);
					sqlParam3[2].Value="2";
					// Only the first table feeds dgData6, which is paged the same way as the other
					// grids.
					DataSet ds3=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_cj_byxfsh",sqlParam3);

					dgData6.CurrentPageIndex = Int32.Parse(ts.IsNull(Session["page6"],"0").ToString());
					dgData6.PageSize = 10;
					dgData6.DataSource = ds3.Tables[0].DefaultView;
					try
					{				
						dgData6.DataBind();
					}
					catch
					{
						dgData6.CurrentPageIndex = dgData6.PageCount-1;
						dgData6.DataBind();
					}
					break;
			}
		}
		
		//高规格分布
		private void dgData1_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// ItemIndex is -1 for header, footer and pager items, so only data rows get the hover
			// colours.
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData1_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// NewPageIndex is zero-based and stored as is. BindData rebinds every grid of the
			// current report, each at its own saved page.
			this.Session["page1"] = e.NewPageIndex;
			BindData();
		}

		/// <summary>
		/// Runs on a selection postback and from cmdQuery_ServerClick. An unmatched value leaves
		/// every panel as it was.
		/// </summary>
		private void RadioButtonList1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			switch(RadioButtonList1.SelectedValue)	//选择不同的分布状况显示对应的表
			{
				case "1":				
					tableGrades.Visible=true;
					tableOverallPanel.Visible=true;
					tableFailPanel.Visible=false;
					tableRatePanel.Visible=false;
					
					break;
				case "2":
					tableGrades.Visible=false;
					tableOverallPanel.Visible=false;
					tableFailPanel.Visible=true;
					tableRatePanel.Visible=false;
					break;
				case "3":
					tableGrades.Visible=false;
					tableOverallPanel.Visible=false;
					tableFailPanel.Visible=false;
					tableRatePanel.Visible=true;
					break;
				

			}
		}

		/// <summary>
		/// Same pattern as dgData1_PageIndexChanged, with key page2.
		/// </summary>
		private void dgData2_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.Session["page2"] = e.NewPageIndex;
			BindData();
		}
		//低规格
		private void dgData2_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Same hover rule as dgData1_ItemCreated.
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		//补考
		private void dgData3_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// BindData follows RadioButtonList1's current value, not the grid that was paged.
			this.Session["page3"] = e.NewPageIndex;
			BindData();
		}

		private void dgData3_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}
		//重修
		private void dgData4_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Saved under page4, which case "1" of BindData reads back for dgData4.
			this.Session["page4"] = e.NewPageIndex;
			BindData();
		}

		private void dgData4_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}
		//不及格学生名单

		private void dgData7_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// dgData7 is bound only in case "2" of BindData.
			this.Session["page7"] = e.NewPageIndex;
			BindData();	
		}

		private void dgData7_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}
		//毕业学分审核
		private void dgData6_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// dgData6 is bound only in case "3" of BindData.
			this.Session["page6"] = e.NewPageIndex;
			BindData();
		}

		private void dgData6_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private void Linkbutton2_Click(object sender, System.EventArgs e)
		{
			// Rebinds the currently selected report without touching panel visibility.
			BindData();
		}

		#endregion

	}

}
