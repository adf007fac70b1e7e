/*
 * Serves a search page over the xk_dsxx table with four tabs: a paged record list and three count
 * summaries shown as a grid plus a chart. The active tab index is kept in ViewState and in a
 * tabindex cookie. SetHotTab stores it, restyles the tab images and links, toggles panels through
 * ViewSet and then calls BindData. BindData picks the list binder or the summary binder by tab,
 * and both run the SQL that BuildSQL builds from that same index, the SearchYx1 selector and the
 * four SeachSel filters. SeachSel settings are read back from per-control cookies on the first
 * request.
 */
using Nsoft.Common;
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CheckBox=System.Web.UI.WebControls.CheckBox;
using DropDownList=System.Web.UI.WebControls.DropDownList;

using GmisData;
using Infragistics.WebUI.WebDataInput;
using Infragistics.WebUI.UltraWebGrid;
using System.Web.Security;
using NsoftReport;
using System.IO;


namespace Gmis.Enrollment 
{
	/// <summary>
	/// dssearch 的摘要说明。
	/// </summary>
	public partial class dssearch : PageBase
	{
		protected System.Web.UI.WebControls.LinkButton ListTabLink;
		protected System.Web.UI.WebControls.LinkButton SummaryTabLink;
		protected System.Web.UI.WebControls.LinkButton BirthdayTabLink;
		protected System.Web.UI.WebControls.LinkButton WorkTimeTabLink;
		protected System.Web.UI.WebControls.Label Label12;
	
		protected System.Web.UI.WebControls.DropDownList drpGroup;
		protected System.Web.UI.WebControls.Label lblSum;
		protected System.Web.UI.WebControls.DropDownList drpSum;
		protected System.Web.UI.WebControls.RequiredFieldValidator reqSum;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label lblNum;

		protected System.Web.UI.WebControls.Label Label13;
		protected System.Web.UI.WebControls.RadioButtonList radGraph;
		protected System.Web.UI.HtmlControls.HtmlImage IMG0;
		protected System.Web.UI.HtmlControls.HtmlImage IMG1;
		protected System.Web.UI.HtmlControls.HtmlImage IMG2;
		protected System.Web.UI.HtmlControls.HtmlImage IMG3;
		protected System.Web.UI.HtmlControls.HtmlImage IMG4;
		protected System.Web.UI.HtmlControls.HtmlImage IMG5;
		protected System.Web.UI.HtmlControls.HtmlImage IMG6;
		protected System.Web.UI.HtmlControls.HtmlImage IMG7;
		protected System.Web.UI.HtmlControls.HtmlTable tblSum;
		protected System.Web.UI.HtmlControls.HtmlTable tblChart;
		/// <summary>
		/// Chart series rebuilt by each ChartSet call; it is only assigned after the chart has been
		/// cleared and the grid has rows.
		/// </summary>
		private Dundas.Charting.WebControl.Series series;		
		
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DataGrid dgdData;		

		/// <summary>
		/// One entry per tab slot; BackImg sets every entry to "1" and SetHotTab sets the active
		/// tab's entry to "".
		/// </summary>
		public string[] TabStates=new string[8];
		/// <summary>
		/// Two images per tab, left and right edge: tab n uses entries 2n and 2n+1. SetImg fills
		/// this on each SetHotTab call.
		/// </summary>
		private HtmlImage[] img=new HtmlImage[8];
		/// <summary>
		/// Tab links in tab order 0 to 3, filled by SetCmd; SetHotTab indexes it directly, so a tab
		/// index must be 0 to 3.
		/// </summary>
		private LinkButton[] cmd=new LinkButton[4];		
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;	
			
		protected Dundas.Charting.WebControl.Chart Chart1;
		protected SearchYx SearchYx1;		
		protected SeachSel SeachSel1;
		protected SeachSel SeachSel2;
		protected SeachSel SeachSel3;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected SeachSel SeachSel4;
	

		/// <summary>
		/// On a postback with a stored tab, SetHotTab here rebinds before any click handler runs. A
		/// tab click then calls SetHotTab again with the new index.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (! Page.IsPostBack) 
			{
				SeachSelIni();
				QueryIni();
				// On a first request ViewState is normally empty, so the tab comes from the
				// cookie, or 0 when there is no cookie.
				if (this.ViewState["tabindex"] != null) 
					SetHotTab(int.Parse(this.ViewState["tabindex"].ToString()));
				else
					SetHotTab(GetTabIndex());
			}
			else
			{
				if (this.ViewState["tabindex"] != null) 
					SetHotTab(int.Parse(this.ViewState["tabindex"].ToString()));
				else
					BackImg();
			}
		}

		private void QueryIni()
		{
			
		}

		
		#region   绑定数据
		/// <summary>
		/// A missing tabindex counts as tab 0. Tabs 2 and 3 pass fixed type strings, so the summary
		/// binder always goes on to run BuildSQL for them.
		/// </summary>
		private void BindData()
		{
			switch (ts.IsNull(ViewState["tabindex"],"0").ToString())
			{
				case "0":		
					BindDataGrid();
					break;
				case "1":	
					BindSumGrid(drpSum.SelectedValue);
					break;
				case "2":	
					BindSumGrid("brithday");
					break;
				case "3":	
					BindSumGrid("worktime");
					break;
			}	
		}


		/// <summary>
		/// The query depends on the tab in ViewState and, for tab 1, on drpSum and drpGroup. Tabs 2
		/// and 3, and any drpSum value not matched below, keep the initial query, whose 1=2
		/// condition returns no rows.
		/// </summary>
		public string BuildSQL()
		{
			string strSql="select * from xk_dsxx where 1=2";
			switch (ts.IsNull(ViewState["tabindex"],"0").ToString())
			{
				case "0":	
					// dsxm is HTML-escaped in SQL before being wrapped in a link to the detail
					// page; PY_XS is joined twice to turn yxsh and sxm codes into names.
					strSql="select dsbh,'<a href = ./ssdsjbxx/ssdsjbxx.aspx?returnUrl=yjsdsxxwh.aspx&id='+a.dsbh+'&Action=view target=_blank >'+replace(replace(replace(dsxm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' dsxm,case xbm when '1' then '男' else '女' end xbm,b.xsmc yxsh,.c.xsmc sxm,case when sfzg='1' then '在职' else '' end sfzg,dslbm from xk_dsxx a";
					strSql+=" left join PY_XS b on a.yxsh = b.xsbh left join PY_XS c on a.sxm=c.xsbh where 1=1";
					// A non-empty SearchYx1 value is added as an equality filter, with single
					// quotes doubled inside the literal.
					if(SearchYx1.yxValue !="")
						strSql+=" and yxsh='" + SearchYx1.yxValue.Replace("'","''") +"'";
				
					strSql+=SeachSel1.QuerySql+SeachSel2.QuerySql+SeachSel3.QuerySql+SeachSel4.QuerySql;
					break;
				case "1":			
					switch(drpSum.SelectedValue)
					{
						case "xb":	
							strSql="select ";
							// A chosen group column leads the select list and the group by. For
							// example, with drpGroup "yxsh" and drpSum "xb" the query ends "group
							// by yxsh,xbm", giving one count per yxsh and sex code.
							strSql += drpGroup.SelectedValue == ""? "":drpGroup.SelectedValue +",";
							// xbm '1' and '2' get their own labels; any other code, including
							// null, falls into the third label.
							strSql +=" type=case when xbm='1' then '男' when xbm='2' then  '女' else '其他' end,dscount=count(*) from xk_dsxx where 1=1 ";
							if(SearchYx1.yxValue !="")
								strSql+=" and yxsh='" + SearchYx1.yxValue.Replace("'","''") +"'";
				
							strSql+=SeachSel1.QuerySql+SeachSel2.QuerySql+SeachSel3.QuerySql+SeachSel4.QuerySql;
							if (drpGroup.SelectedValue != "")
								strSql +=" group by " + drpGroup.SelectedValue +",xbm";
							else
								strSql +=" group by xbm ";
								
							break;
						case "jszc":	
							strSql="select ";
							strSql += drpGroup.SelectedValue == ""? "":drpGroup.SelectedValue +",";
							// The type label comes from a correlated lookup in DM_ZYJSZW on jszcm.
							// Grouping is by jszcm, so each code yields one row.
							strSql +=" type=(select isnull(zyjszw,'其他') from DM_ZYJSZW where DM_ZYJSZW.zyjszwm = xk_dsxx.jszcm ),dscount=count(*) from xk_dsxx where 1=1 ";
							if(SearchYx1.yxValue !="")
								strSql+=" and yxsh='" + SearchYx1.yxValue.Replace("'","''") +"'";
						
							strSql+=SeachSel1.QuerySql+SeachSel2.QuerySql+SeachSel3.QuerySql+SeachSel4.QuerySql;
							if (drpGroup.SelectedValue != "")
								strSql +=" group by " + drpGroup.SelectedValue +",jszcm";
							else
								strSql +=" group by jszcm ";
							break;	
						// With no summary type, only the total count is returned, split by the
						// group column when one is chosen.
						case "":
							strSql="select ";
							strSql += drpGroup.SelectedValue == ""? "":drpGroup.SelectedValue +",";
							strSql +=" dscount=count(*) from xk_dsxx where 1=1 ";
							if(SearchYx1.yxValue !="")
								strSql+=" and yxsh='" + SearchYx1.yxValue.Replace("'","''") +"'";
				
							strSql+=SeachSel1.QuerySql+SeachSel2.QuerySql+SeachSel3.QuerySql+SeachSel4.QuerySql;


							if (drpGroup.SelectedValue != "")
								strSql +=" group by " + drpGroup.SelectedValue ;
							break;
					}
					break;
				case "2":		
					break;		
				case "3":		
					
					break;		
	

			}
			return strSql;
		}

		private void BindDataGrid()
		{
			dgData.Visible=true;
			dgdData.Visible=false;		
			// The whole result is loaded and paged in memory; lblNum shows the full row count, not
			// the count on the current page.
			DataTable dtbl = GmisData.SqlData.ExecuteDataset( GmisData.DbConfig.GetSetting(), CommandType.Text, BuildSQL()).Tables[0];
			lblNum.Text = " 导师信息共：(" + dtbl.Rows.Count + "条)";
			// The page index and the sort expression come from Session, so they survive between
			// requests; the sort is applied through the table's DefaultView.
			dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["page"],"0").ToString());
			// 根据排序状态设置dv的排序方向排序
			dtbl.DefaultView.Sort = ts.IsNull(Session["xkdsxxsort"],"").ToString();
			dgData.DataSource = dtbl;
			try{
				dgData.DataBind();
			}
			catch
			{
				// When the stored page index is past the end of a smaller result, binding fails.
				// The grid then falls back to its last page and binds again.
				dgData.CurrentPageIndex = dgData.PageCount - 1;
				dgData.DataBind();
			}		
		}

		/// <summary>
		/// Columns are cleared and rebuilt from the result's column names on every call, so the
		/// grid follows whatever shape PageCtrl.GetNewDsSum returns.
		/// </summary>
		private void BindSumGrid(string sType)
		{			
			dgData.Visible=false;
			dgdData.Visible=true;				
			dgdData.Columns.Clear();
			if (sType != "")
			{
				DataTable dtbl = GmisData.SqlData.ExecuteDataset( GmisData.DbConfig.GetSetting(), CommandType.Text, BuildSQL()).Tables[0];
				// The table is passed through PageCtrl.GetNewDsSum with the group column before
				// binding; ChartSet later reads values from the bound rows.
				dtbl = PageCtrl.GetNewDsSum(drpGroup.SelectedValue,dtbl);		
						
				for (int i=0;i<dtbl.Columns.Count;i++)
				{
					BoundColumn boundfatherColumn1 = new BoundColumn();
					boundfatherColumn1.DataField = dtbl.Columns[i].ColumnName;
					boundfatherColumn1.HeaderText = dtbl.Columns[i].ColumnName;
					dgdData.Columns.Add(boundfatherColumn1);
				}

				dgdData.DataSource = dtbl;
				dgdData.DataBind();				
				
				ChartSet();
			}
			else
			{
				// An empty type binds an empty source, clearing the grid without querying, and the
				// chart is left untouched.
				dgdData.DataSource="";
				dgdData.DataBind();
			}								
		}	
		#endregion


		#region 图形组件设置
		private void ChartSet()
		{						
			// When a group column is selected, grid column 0 holds the group values and is skipped
			// when plotting; otherwise plotting starts at column 0.
			int idxGroup = drpGroup.SelectedValue != "" ? 1 : 0;
			int i;

			// Only the first chart-type option shows a legend.
			switch (radGraph.SelectedIndex)
			{
				case 0:
					Chart1.Legend.Enabled = true;	
							
					break;
				default:
					Chart1.Legend.Enabled = false;
					break;
			}	
			
			// Only tab 1 titles the chart with the chosen summary type; other tabs get just the
			// suffix with today's date.
			switch (ts.IsNull(ViewState["tabindex"],"0").ToString())
			{
				case "1":	
					
					Chart1.Title = drpSum.SelectedItem.Text;					
						
					break;
				default:
					Chart1.Title = "";
					break;
			}
			Chart1.Title += "统计     日期:" + DateTime.Now.ToString("yyyy-MM-dd");
			Chart1.Series.Clear();
			
			// With no grid rows the chart is left cleared, with no series.
			if (dgdData.Items.Count==0)
				return;
					
			
			series = Chart1.Series.Add("Default");
			// The radio list's values are used directly as the chart type of the series.
			series.ChartType = radGraph.SelectedValue;	
			series.MarkerImage="../images/mans.gif";
			series.ToolTip="#VALX:#VAL 人 百分比:#PERCENT";
			series.LegendToolTip = "#VALX:#VAL 人 百分比:#PERCENT";

				
			// Each remaining column becomes one point, labelled by its header, with its value
			// taken from the second-to-last grid row. int.Parse throws if that cell is not an
			// integer.
			for (i=idxGroup;i<dgdData.Columns.Count;i++)	
				series.Points.AddXY(dgdData.Columns[i].HeaderText, int.Parse(dgdData.Items[dgdData.Items.Count-2].Cells[i].Text));			
		}
		#endregion			

		#region   //设置图像
		/// <summary>
		/// Order matters: the arrays are filled before they are indexed, every tab is reset before
		/// the chosen one is highlighted, and ViewSet sets visibility before BindData fills the
		/// grids.
		/// </summary>
		public void SetHotTab(int index)
		{			
			SetImg();
			SetCmd();
			BackImg();
			this.ViewState["tabindex"] =index;
			SaveTabIndex(index);
			// For example, tab 1 lights images 2 and 3, while tabs 2 and 3 use images 4 to 7,
			// which SetImg has hidden.
			img[2*index].Src=UrlBase + "/images/tab_left.gif";
			img[2*index+1].Src=UrlBase + "/images/tab_right.gif";
			
			TabStates[index]="";
			cmd[index].ForeColor=Color.White;
			cmd[index].Font.Bold =true;

			ViewSet();
			
			//绑定表格			
			this.BindData ();	
		}

		/// <summary>
		/// Marks every tab state "1"; the postback path calls this on its own when no tab index is
		/// stored.
		/// </summary>
		private void BackImg()
		{
			for(int i=0;i<TabStates.Length;i++)
				TabStates[i]="1";
		}

		private void SetImg()
		{
			img[0] =IMG0;
			img[1] =IMG1;
			img[2] =IMG2;
			img[3] =IMG3;
			img[4] =IMG4;
			img[5] =IMG5;
			img[6] =IMG6;
			img[7] =IMG7;

			IMG4.Visible =false;
			IMG5.Visible =false;
			IMG6.Visible =false;
			IMG7.Visible =false;
		}

		/// <summary>
		/// Resets all four links to the unselected colour and weight before SetHotTab styles the
		/// active one.
		/// </summary>
		private void SetCmd()
		{
			cmd[0] =ListTabLink;
			cmd[1] =SummaryTabLink;
			cmd[2] =BirthdayTabLink;
			cmd[3] =WorkTimeTabLink;

			for(int i=0;i<=cmd.GetUpperBound(0);i++)
			{
				cmd[i].ForeColor =Color.FromArgb(223399);
				cmd[i].Font.Bold =false;
			}
		}
		#endregion



		#region  //Web 窗体设计器生成的代码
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
			this.ListTabLink.Click += new System.EventHandler(this.cmdMr3_Click);
			this.SummaryTabLink.Click += new System.EventHandler(this.cmdMr31_Click);
			this.BirthdayTabLink.Click += new System.EventHandler(this.cmdMr32_Click);
			this.WorkTimeTabLink.Click += new System.EventHandler(this.cmdMr33_Click);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.radGraph.SelectedIndexChanged += new System.EventHandler(this.radGraph_SelectedIndexChanged);			
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);		
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdMr3_Click(object sender, System.EventArgs e)
		{
			SetHotTab(0);
		}

		private void cmdMr31_Click(object sender, System.EventArgs e)
		{
			SetHotTab(1);
		}

		private void cmdMr32_Click(object sender, System.EventArgs e)
		{
			SetHotTab(2);
		}

		private void cmdMr33_Click(object sender, System.EventArgs e)
		{
			SetHotTab(3);
		}

		/// <summary>
		/// Tab 0 shows the list grid and record count; tabs 1 to 3 show the summary table, chart
		/// and summary grid.
		/// </summary>
		private void ViewSet()
		{
			switch (ts.IsNull(ViewState["tabindex"],"0").ToString())
			{
				case "0":		
					tblSum.Visible=false;
					tblChart.Visible=false;	
					dgData.Visible=true;			
					dgdData.Visible=false;	
					lblNum.Visible=true;
					break;
				case "1":	
					tblSum.Visible=true;
					tblChart.Visible=true;						
					lblNum.Visible=false;
					dgData.Visible=false;			
					dgdData.Visible=true;
					break;
				case "2":		
					tblSum.Visible=true;
					tblChart.Visible=true;						
					lblNum.Visible=false;
					dgData.Visible=false;			
					dgdData.Visible=true;
					break;		
				case "3":		
					tblSum.Visible=true;
					tblChart.Visible=true;						
					lblNum.Visible=false;
					dgData.Visible=false;			
					dgdData.Visible=true;
					break;		
					
			}							

			// Today's temp folder is deleted with its contents and recreated on each tab change,
			// so earlier chart images are removed. A failed delete is ignored, and CreateDirectory
			// then leaves the existing folder in place.
			string sPath="../uploadfiles/temp/"+DateTime.Now.ToString("yyyyMMdd")+"/";
			if (Directory.Exists(Server.MapPath(sPath)))
			{
				try
				{
					Directory.Delete(Server.MapPath(sPath),true);
				}
				catch
				{
				}
			}
			Directory.CreateDirectory(Server.MapPath(sPath));			

			// The chart control writes its images into that folder, using a sequence pattern in
			// the file name.
			Chart1.ImageUrl=sPath+"/ChartPic_#SEQ(300,38)";
		}
	
		
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();			
		}

	

		private void radGraph_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ChartSet();
		}

		
		#region 绑定数据
		/// <summary>
		/// The new page index goes into Session before rebinding, because BindDataGrid reads it
		/// from there.
		/// </summary>
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["page"] = e.NewPageIndex ;
			BindData ();
		}
		#endregion

		#region  工具条设置
		/// <summary>
		/// TableName is set before BindField so the filter controls can bind against xk_dsxx.
		/// </summary>
		private void SeachSelIni()
		{						
			this.SeachSel1.TableName = "xk_dsxx";
			this.SeachSel2.TableName = "xk_dsxx";
			this.SeachSel3.TableName = "xk_dsxx";
			this.SeachSel4.TableName = "xk_dsxx";

			SeachSel1.BindField(false);
			SeachSel2.BindField(false);
			SeachSel3.BindField(false);
			SeachSel4.BindField(false);

			SearchYx1.BindDrop(true);

			//最近选择的工具项目设置			
			HttpCookie ck=base.Request.Cookies["SeachSel3"];
			// Restores the last choices from this control's cookie; int.Parse throws if codeindex
			// or valueindex is missing or not numeric.
			if (ck!=null)
			{
				SeachSel3.Field =ck.Values["field"];
				SeachSel3.CodeIndex = int.Parse(ck.Values["codeindex"]);
				SeachSel3.ValueIndex =int.Parse(ck.Values["valueindex"]);
				SeachSel3.ValueText =ck.Values["valuetext"];
				SeachSel3.ValueFDate =ck.Values["valuefdate"];
				SeachSel3.ValueTDate =ck.Values["valuetdate"];
			}

			ck=base.Request.Cookies["SeachSel4"];
			if (ck!=null)
			{
				SeachSel4.Field =ck.Values["field"];
				SeachSel4.CodeIndex = int.Parse(ck.Values["codeindex"]);
				SeachSel4.ValueIndex =int.Parse(ck.Values["valueindex"]);
				SeachSel4.ValueText =ck.Values["valuetext"];
				SeachSel4.ValueFDate =ck.Values["valuefdate"];
				SeachSel4.ValueTDate =ck.Values["valuetdate"];
			}

			ck=base.Request.Cookies["SeachSel1"];
			if (ck!=null)
			{
				SeachSel1.Field =ck.Values["field"];
				SeachSel1.CodeIndex = int.Parse(ck.Values["codeindex"]);
				SeachSel1.ValueIndex =int.Parse(ck.Values["valueindex"]);
				SeachSel1.ValueText =ck.Values["valuetext"];
				SeachSel1.ValueFDate =ck.Values["valuefdate"];
				SeachSel1.ValueTDate =ck.Values["valuetdate"];
			}

			ck=base.Request.Cookies["SeachSel2"];
			if (ck!=null)
			{
				SeachSel2.Field =ck.Values["field"];
				SeachSel2.CodeIndex = int.Parse(ck.Values["codeindex"]);
				SeachSel2.ValueIndex =int.Parse(ck.Values["valueindex"]);
				SeachSel2.ValueText =ck.Values["valuetext"];
				SeachSel2.ValueFDate =ck.Values["valuefdate"];
				SeachSel2.ValueTDate =ck.Values["valuetdate"];
			}
		}
		/// <summary>
		/// Writes one cookie per SeachSel control with the same keys that SeachSelIni reads back.
		/// </summary>
		private void SaveSelCookie()
		{
			HttpCookie ck=new HttpCookie("SeachSel3");
			ck.Values.Add("field",SeachSel3.Field);
			ck.Values.Add("codeindex",SeachSel3.CodeIndex.ToString());
			ck.Values.Add("valueindex",SeachSel3.ValueIndex.ToString());
			ck.Values.Add("valuetext",SeachSel3.ValueText);
			ck.Values.Add("valuefdate",SeachSel3.ValueFDate);
			ck.Values.Add("valuetdate",SeachSel3.ValueTDate);
			Response.AppendCookie(ck);

			ck=new HttpCookie("SeachSel4");
			ck.Values.Add("field",SeachSel4.Field);
			ck.Values.Add("codeindex",SeachSel4.CodeIndex.ToString());
			ck.Values.Add("valueindex",SeachSel4.ValueIndex.ToString());
			ck.Values.Add("valuetext",SeachSel4.ValueText);
			ck.Values.Add("valuefdate",SeachSel4.ValueFDate);
			ck.Values.Add("valuetdate",SeachSel4.ValueTDate);
			Response.AppendCookie(ck);

			ck=new HttpCookie("SeachSel1");
			ck.Values.Add("field",SeachSel1.Field);
			ck.Values.Add("codeindex",SeachSel1.CodeIndex.ToString());
			ck.Values.Add("valueindex",SeachSel1.ValueIndex.ToString());
			ck.Values.Add("valuetext",SeachSel1.ValueText);
			ck.Values.Add("valuefdate",SeachSel1.ValueFDate);
			ck.Values.Add("valuetdate",SeachSel1.ValueTDate);
			Response.AppendCookie(ck);

			ck=new HttpCookie("SeachSel2");
			ck.Values.Add("field",SeachSel2.Field);
			ck.Values.Add("codeindex",SeachSel2.CodeIndex.ToString());
			ck.Values.Add("valueindex",SeachSel2.ValueIndex.ToString());
			ck.Values.Add("valuetext",SeachSel2.ValueText);
			ck.Values.Add("valuefdate",SeachSel2.ValueFDate);
			ck.Values.Add("valuetdate",SeachSel2.ValueTDate);
			Response.AppendCookie(ck);

		}
		#endregion
		

		#region 保存热区图设置状态 
		/// <summary>
		/// The cookie has no expiry, so it lasts only for the browser session.
		/// </summary>
		private void SaveTabIndex(int index)
		{
			HttpCookie ck=new HttpCookie("tabindex");
			ck.Values.Add("index",index.ToString());
			Response.AppendCookie(ck);
		}

		/// <summary>
		/// Returns 0 when there is no cookie; int.Parse throws if the index value is missing or not
		/// a number.
		/// </summary>
		private int GetTabIndex()
		{
			HttpCookie ck=base.Request.Cookies["tabindex"];
			if (ck!=null)			
				return int.Parse(ck.Values["index"]);			
			else			
				return 0;			
		}
		#endregion


	}
}
