/*
 * Counts rows of the xj table broken down by one chosen category and shows the counts as a grid
 * and as a chart. Page_Load prepares the filter controls and the chart image folder on the first
 * request only. On each later query click or chart-type change, BindData runs BindSumGrid, which
 * executes the SQL from BuildSQL and binds the reshaped result to dgdData. ChartSet then reads its
 * plotted values back out of the bound grid rather than from the DataTable, so the grid must be
 * bound before the chart is drawn. Every filter comes from the four SeachSel controls, SearchYxZy1
 * and the two drop-downs.
 */
using System;
using System.Data;
using System.IO;

using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Gmis.StudentRecords
{
    /// <summary>
    /// Summary description for tdxlstotal.
    /// </summary>
    public class tdxlstotal : Nsoft.Common.PageBase
	{
		/// <summary>
		/// Four condition pickers on the xj table, bound in SeachSelIni; BuildSQL appends each
		/// QuerySql to every summary query.
		/// </summary>
		protected SeachSel SeachSel1;
		protected SeachSel SeachSel2;
		protected SeachSel SeachSel3;
		protected SeachSel SeachSel4;
		/// <summary>
		/// Supplies the yxValue and zyValue filters; an empty string means no filter on that
		/// column.
		/// </summary>
		protected SearchYxZy SearchYxZy1;

		#region Web Form Designer generated code


		/// <summary>
		/// InitializeComponent runs before base.OnInit so the Load and control handlers are
		/// attached before the Load event fires.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Both the query button and a change of chart type lead to BindData, so switching chart
		/// type re-runs the database query as well.
		/// </summary>
		private void InitializeComponent()
		{    
			this.radGraph.SelectedIndexChanged += new System.EventHandler(this.radGraph_SelectedIndexChanged);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// These are reset to visible on every request, postbacks included.
			tblSum.Visible=true;
			tblChart.Visible=true;
			dgdData.Visible = true;
				
			// Control setup and the folder reset in ViewSet happen only on the first request;
			// postbacks rely on the state already set on the controls.
			if (!Page.IsPostBack)
			{
				SeachSelIni();
				QueryIni();
				ViewSet();
			}
		}

		private void QueryIni()
		{
		}

		/// <summary>
		/// drpSum chooses the category being counted; its selected value picks the branch of
		/// BuildSQL.
		/// </summary>
		private void BindData()
		{
				BindSumGrid(drpSum.SelectedValue);
		}

		/// <summary>
		/// Doubles each single quote so a value stays inside its SQL string literal, e.g. O'Neil
		/// becomes O''Neil; null becomes an empty string.
		/// </summary>
		private static string SqlEscape(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}

		/// <summary>
		/// Builds one grouped COUNT(*) query for the category in drpSum; any value not handled by a
		/// case keeps the starting "where 1=2" query, which returns no rows.
		/// </summary>
		public string BuildSQL()
		{
			String strSql = "select * from xj where 1=2";        
			String s = drpSum.SelectedValue;
			switch (s)
			{
				// BindSumGrid skips the query when drpSum is empty, so this branch runs only when
				// BuildSQL is called directly; it applies no status or xsfl filter.
				case "":
					strSql = "select ";
					// When a group field is chosen it becomes the first select column, so each
					// result row is (group, type, dscount) instead of (type, dscount).
					strSql += drpGroup.SelectedValue=="" ? "" : drpGroup.SelectedValue + ",";
					strSql += " dscount=count(*) from xj ";
					strSql += " left join py_xs on xj.yxsh = py_xs.xsbh ";
					strSql += " left join py_zy on xj.zydm = py_zy.zydm ";
					// "where 1=1" lets every following filter start with " and" whether or not an
					// earlier one was added.
					strSql += " where 1=1 ";
					if (SearchYxZy1.yxValue!="")
						strSql += " and xj.yxsh='" + SqlEscape(SearchYxZy1.yxValue) + "'";
					if (SearchYxZy1.zyValue!="")
						strSql += " and xj.zydm='" + SqlEscape(SearchYxZy1.zyValue) + "'";
					// The picker fragments are appended verbatim after the fixed filters, so any
					// text they return becomes part of the WHERE clause.
					strSql += SeachSel1.QuerySql + SeachSel2.QuerySql + SeachSel3.QuerySql + SeachSel4.QuerySql;
					// The group field must match the select column added above, or SQL Server
					// rejects the query.
					if (drpGroup.SelectedValue != "")
						strSql += " group by " + drpGroup.SelectedValue;
					break;

				case "xb":
					strSql = "select ";
					strSql += drpGroup.SelectedValue=="" ? "" : drpGroup.SelectedValue + ",";	
					// Rows with a null xb are counted under the fallback label '其他' rather than
					// being dropped.
					strSql += " type=isnull(xb,'其他'),";
					strSql += " dscount=count(*) from xj ";
					strSql += " left join py_xs on xj.yxsh = py_xs.xsbh ";
					strSql += " left join py_zy on xj.zydm = py_zy.zydm ";
					// Keeps rows whose status is null, '1' or empty, and only rows whose xsfl is
					// '30'; every category branch below uses the same filter.
					strSql += " where (isnull(status,'1')='1' or status='') and xj.xsfl='30' ";
					if (SearchYxZy1.yxValue!="")
						strSql += " and xj.yxsh='" + SqlEscape(SearchYxZy1.yxValue) + "'";
					if (SearchYxZy1.zyValue!="")
						strSql += " and xj.zydm='" + SqlEscape(SearchYxZy1.zyValue) + "'";
					strSql += SeachSel1.QuerySql + SeachSel2.QuerySql + SeachSel3.QuerySql +SeachSel4.QuerySql;
					if (drpGroup.SelectedValue != "")
						strSql += " group by " + drpGroup.SelectedValue + ",xb";
					else 
						strSql += " group by xb ";
					break;
				case "xslb":
					strSql = "select ";
					strSql += drpGroup.SelectedValue=="" ? "" : drpGroup.SelectedValue + ",";
					strSql += " type=isnull(dm_xslb.xslb,'其他'),";
					strSql += " dscount=count(*) from xj ";
					// The left join keeps xj rows with no matching code; their label then comes
					// out as null and isnull turns it into '其他'.
					strSql += " left join dm_xslb on dm_xslb.xslbm=xj.xslb ";
					strSql += " left join py_xs on xj.yxsh = py_xs.xsbh ";
					strSql += " left join py_zy on xj.zydm = py_zy.zydm ";
					strSql += " where (isnull(status,'1')='1' or status='') and xj.xsfl='30' ";
					if (SearchYxZy1.yxValue!="")
						strSql += " and xj.yxsh='" + SqlEscape(SearchYxZy1.yxValue) + "'";
					if (SearchYxZy1.zyValue!="")
						strSql += " and xj.zydm='" + SqlEscape(SearchYxZy1.zyValue) + "'";
					strSql += SeachSel1.QuerySql + SeachSel2.QuerySql + SeachSel3.QuerySql +SeachSel4.QuerySql;
					if (drpGroup.SelectedValue != "")
						strSql += " group by " + drpGroup.SelectedValue + ",dm_xslb.xslb";
					else 
						strSql += " group by dm_xslb.xslb ";
					break;
				case "gj":
					strSql = "select ";
					strSql += drpGroup.SelectedValue=="" ? "" : drpGroup.SelectedValue + ",";
					strSql += " type=isnull(dm_gb.gb,'其他'),";
					strSql += " dscount=count(*) from xj ";
					strSql += " left join dm_gb on dm_gb.gbm=xj.gbm ";
					strSql += " left join py_xs on xj.yxsh = py_xs.xsbh ";
					strSql += " left join py_zy on xj.zydm = py_zy.zydm ";
					strSql += " where (isnull(status,'1')='1' or status='') and xj.xsfl='30' ";
					if (SearchYxZy1.yxValue!="")
						strSql += " and xj.yxsh='" + SqlEscape(SearchYxZy1.yxValue) + "'";
					if (SearchYxZy1.zyValue!="")
						strSql += " and xj.zydm='" + SqlEscape(SearchYxZy1.zyValue) + "'";
					strSql += SeachSel1.QuerySql + SeachSel2.QuerySql + SeachSel3.QuerySql +SeachSel4.QuerySql;
					if (drpGroup.SelectedValue != "")
						strSql += " group by " + drpGroup.SelectedValue + ",dm_gb.gb";
					else 
						strSql += " group by dm_gb.gb ";
					break;
				case "zzmm":
					strSql = "select ";
					strSql += drpGroup.SelectedValue=="" ? "" : drpGroup.SelectedValue + ",";
					strSql += " type=isnull(dm_zzmm.zzmm,'其他'),";
					strSql += " dscount=count(*) from xj ";
					strSql += " left join dm_zzmm on dm_zzmm.zzmmm=xj.zzmmm ";
					strSql += " left join py_xs on xj.yxsh = py_xs.xsbh ";
					strSql += " left join py_zy on xj.zydm = py_zy.zydm ";
					strSql += " where (isnull(status,'1')='1' or status='') and xj.xsfl='30' ";
					if (SearchYxZy1.yxValue!="")
						strSql += " and xj.yxsh='" + SqlEscape(SearchYxZy1.yxValue) + "'";
					if (SearchYxZy1.zyValue!="")
						strSql += " and xj.zydm='" + SqlEscape(SearchYxZy1.zyValue) + "'";
					strSql += SeachSel1.QuerySql + SeachSel2.QuerySql + SeachSel3.QuerySql +SeachSel4.QuerySql;
					if (drpGroup.SelectedValue != "")
						strSql += " group by " + drpGroup.SelectedValue + ",dm_zzmm.zzmm";
					else 
						strSql += " group by dm_zzmm.zzmm ";
					break;
				case "xsly":
					strSql = "select ";
					strSql += drpGroup.SelectedValue=="" ? "" : drpGroup.SelectedValue + ",";
					strSql += " type=isnull(dm_xsly.xsly,'其他'),";
					strSql += " dscount=count(*) from xj ";
					// This join matches dm_xsly.xslym against xj.kslym.
					strSql += " left join dm_xsly on dm_xsly.xslym=xj.kslym ";
					strSql += " left join py_xs on xj.yxsh = py_xs.xsbh ";
					strSql += " left join py_zy on xj.zydm = py_zy.zydm ";
					strSql += " where (isnull(status,'1')='1' or status='') and xj.xsfl='30' ";
					if (SearchYxZy1.yxValue!="")
						strSql += " and xj.yxsh='" + SqlEscape(SearchYxZy1.yxValue) + "'";
					if (SearchYxZy1.zyValue!="")
						strSql += " and xj.zydm='" + SqlEscape(SearchYxZy1.zyValue) + "'";
					strSql += SeachSel1.QuerySql + SeachSel2.QuerySql + SeachSel3.QuerySql +SeachSel4.QuerySql;
					if (drpGroup.SelectedValue != "")
						strSql += " group by " + drpGroup.SelectedValue + ",dm_xsly.xsly";
					else 
						strSql += " group by dm_xsly.xsly ";
					break;
				case "rxfs":
					strSql = "select ";
					strSql += drpGroup.SelectedValue=="" ? "" : drpGroup.SelectedValue + ",";
					strSql += " type=isnull(dm_rxfs.rxfs,'其他'),";
					strSql += " dscount=count(*) from xj ";
					strSql += " left join dm_rxfs on dm_rxfs.rxfsm=xj.rxfsm ";
					strSql += " left join py_xs on xj.yxsh = py_xs.xsbh ";
					strSql += " left join py_zy on xj.zydm = py_zy.zydm ";
					strSql += " where (isnull(status,'1')='1' or status='') and xj.xsfl='30' ";
					if (SearchYxZy1.yxValue!="")
						strSql += " and xj.yxsh='" + SqlEscape(SearchYxZy1.yxValue) + "'";
					if (SearchYxZy1.zyValue!="")
						strSql += " and xj.zydm='" + SqlEscape(SearchYxZy1.zyValue) + "'";
					strSql += SeachSel1.QuerySql + SeachSel2.QuerySql + SeachSel3.QuerySql +SeachSel4.QuerySql;
					if (drpGroup.SelectedValue != "")
						strSql += " group by " + drpGroup.SelectedValue + ",dm_rxfs.rxfs";
					else 
						strSql += " group by dm_rxfs.rxfs ";
					break;
				case "mz":
					strSql = "select ";
					strSql += drpGroup.SelectedValue=="" ? "" : drpGroup.SelectedValue + ",";
					strSql += " type=isnull(dm_mz.mz,'其他'),";
					strSql += " dscount=count(*) from xj ";
					strSql += " left join dm_mz on dm_mz.mzm=xj.mzm ";
					strSql += " left join py_xs on xj.yxsh = py_xs.xsbh ";
					strSql += " left join py_zy on xj.zydm = py_zy.zydm ";
					strSql += " where (isnull(status,'1')='1' or status='') and xj.xsfl='30' ";
					if (SearchYxZy1.yxValue!="")
						strSql += " and xj.yxsh='" + SqlEscape(SearchYxZy1.yxValue) + "'";
					if (SearchYxZy1.zyValue!="")
						strSql += " and xj.zydm='" + SqlEscape(SearchYxZy1.zyValue) + "'";
					strSql += SeachSel1.QuerySql + SeachSel2.QuerySql + SeachSel3.QuerySql +SeachSel4.QuerySql;
					if (drpGroup.SelectedValue != "")
						strSql += " group by " + drpGroup.SelectedValue + ",dm_mz.mz";
					else 
						strSql += " group by dm_mz.mz ";
					break;
				case "wj":
					strSql = "select ";
					strSql += drpGroup.SelectedValue=="" ? "" : drpGroup.SelectedValue + ",";
					strSql += " type=isnull(dm_mz.mz,'其他'),";
					strSql += " dscount=count(*) from xj ";
					strSql += " left join dm_mz on dm_mz.mzm=xj.mzm ";
					strSql += " left join py_xs on xj.yxsh = py_xs.xsbh ";
					strSql += " left join py_zy on xj.zydm = py_zy.zydm ";
					strSql += " where (isnull(status,'1')='1' or status='') and xj.xsfl='30' ";
					if (SearchYxZy1.yxValue!="")
						strSql += " and xj.yxsh='" + SqlEscape(SearchYxZy1.yxValue) + "'";
					if (SearchYxZy1.zyValue!="")
						strSql += " and xj.zydm='" + SqlEscape(SearchYxZy1.zyValue) + "'";
					strSql += SeachSel1.QuerySql + SeachSel2.QuerySql + SeachSel3.QuerySql +SeachSel4.QuerySql;
					if (drpGroup.SelectedValue != "")
						strSql += " group by " + drpGroup.SelectedValue + ",dm_mz.mz";
					else 
						strSql += " group by dm_mz.mz ";
					break;
				case "csrq":
					strSql = "select ";
					strSql += drpGroup.SelectedValue=="" ? "" : drpGroup.SelectedValue + ",";

					// Buckets each row by datediff(yy,csrq,getdate()), which counts calendar-year
					// boundaries crossed, not full years; a value of 29 falls into '[25至29岁]', and
					// a null csrq goes to '其它'.
					strSql += " type=case ";
					strSql += " when csrq is null then '其它' ";
					strSql += " when datediff(yy,csrq,getdate())<25 then '[25岁以下]' ";
					strSql += " when datediff(yy,csrq,getdate())<30 and datediff(yy,csrq,getdate())>=25 then '[25至29岁]' ";
					strSql += " when datediff(yy,csrq,getdate())<35 and datediff(yy,csrq,getdate())>=30 then '[30至34岁]' ";
					strSql += " when datediff(yy,csrq,getdate())<40 and datediff(yy,csrq,getdate())>=35 then '[35至40岁]' ";
					strSql += " when datediff(yy,csrq,getdate())>=40 then '[40岁以上]' ";
					strSql += " end, ";

					strSql += " dscount=count(*) from xj ";
					strSql += " left join py_xs on xj.yxsh = py_xs.xsbh ";
					strSql += " left join py_zy on xj.zydm = py_zy.zydm ";
					strSql += " where (isnull(status,'1')='1' or status='') and xj.xsfl='30' ";
					if (SearchYxZy1.yxValue!="")
						strSql += " and xj.yxsh='" + SqlEscape(SearchYxZy1.yxValue) + "'";
					if (SearchYxZy1.zyValue!="")
						strSql += " and xj.zydm='" + SqlEscape(SearchYxZy1.zyValue) + "'";
					strSql += SeachSel1.QuerySql + SeachSel2.QuerySql + SeachSel3.QuerySql +SeachSel4.QuerySql;
					if (drpGroup.SelectedValue != "")
					{
						// SQL Server cannot group by the select alias "type", so the whole CASE
						// expression is repeated here and must stay identical to the one in the
						// select list.
						strSql += " group by " + drpGroup.SelectedValue + ",";
						strSql += " case when csrq is null then '其它' ";
						strSql += " when datediff(yy,csrq,getdate())<25 then '[25岁以下]' ";
						strSql += " when datediff(yy,csrq,getdate())<30 and datediff(yy,csrq,getdate())>=25 then '[25至29岁]' ";
						strSql += " when datediff(yy,csrq,getdate())<35 and datediff(yy,csrq,getdate())>=30 then '[30至34岁]' ";
						strSql += " when datediff(yy,csrq,getdate())<40 and datediff(yy,csrq,getdate())>=35 then '[35至40岁]' ";
						strSql += " when datediff(yy,csrq,getdate())>=40 then '[40岁以上]' ";
						strSql += " end ";
					}
					else 
					{
						strSql += " group by   ";
						strSql += " case when csrq is null then '其它' ";
						strSql += " when datediff(yy,csrq,getdate())<25 then '[25岁以下]' ";
						strSql += " when datediff(yy,csrq,getdate())<30 and datediff(yy,csrq,getdate())>=25 then '[25至29岁]' ";
						strSql += " when datediff(yy,csrq,getdate())<35 and datediff(yy,csrq,getdate())>=30 then '[30至34岁]' ";
						strSql += " when datediff(yy,csrq,getdate())<40 and datediff(yy,csrq,getdate())>=35 then '[35至40岁]' ";
						strSql += " when datediff(yy,csrq,getdate())>=40 then '[40岁以上]' ";
						strSql += " end ";
					}
					break;
				case "yxsh":
					strSql = "select ";
					strSql += drpGroup.SelectedValue=="" ? "" : drpGroup.SelectedValue + ",";
					// A null xsmc, including rows with no matching py_xs row, is counted under
					// '其他'.
					strSql += " type=isnull(py_xs.xsmc,'其他'),";
					strSql += " dscount=count(*) from xj ";
					strSql += " left join dm_xslb on dm_xslb.xslbm=xj.xslb ";
					strSql += " left join py_xs on xj.yxsh = py_xs.xsbh ";
					strSql += " left join py_zy on xj.zydm = py_zy.zydm ";
					strSql += " where (isnull(status,'1')='1' or status='') and xj.xsfl='30' ";
					if (SearchYxZy1.yxValue!="")
						strSql += " and xj.yxsh='" + SqlEscape(SearchYxZy1.yxValue) + "'";
					if (SearchYxZy1.zyValue!="")
						strSql += " and xj.zydm='" + SqlEscape(SearchYxZy1.zyValue) + "'";
					strSql += SeachSel1.QuerySql + SeachSel2.QuerySql + SeachSel3.QuerySql +SeachSel4.QuerySql;
					if (drpGroup.SelectedValue != "")
						strSql += " group by " + drpGroup.SelectedValue + ",py_xs.xsmc";
					else 
						strSql += " group by py_xs.xsmc ";
					break;
				case "zydm":
					strSql = "select ";
					strSql += drpGroup.SelectedValue=="" ? "" : drpGroup.SelectedValue + ",";
					strSql += " type=isnull(py_zy.mc,'其他'),";
					strSql += " dscount=count(*) from xj ";
					strSql += " left join dm_xslb on dm_xslb.xslbm=xj.xslb ";
					strSql += " left join py_xs on xj.yxsh = py_xs.xsbh ";
					strSql += " left join py_zy on xj.zydm = py_zy.zydm ";
					// Grouping is by py_zy.mc, the joined name, not by the code xj.zydm.
					strSql += " where (isnull(status,'1')='1' or status='') and xj.xsfl='30'  ";
					if (SearchYxZy1.yxValue!="")
						strSql += " and xj.yxsh='" + SqlEscape(SearchYxZy1.yxValue) + "'";
					if (SearchYxZy1.zyValue!="")
						strSql += " and xj.zydm='" + SqlEscape(SearchYxZy1.zyValue) + "'";
					strSql += SeachSel1.QuerySql + SeachSel2.QuerySql + SeachSel3.QuerySql +SeachSel4.QuerySql;
					if (drpGroup.SelectedValue != "")
						strSql += " group by " + drpGroup.SelectedValue + ",py_zy.mc";
					else 
						strSql += " group by py_zy.mc ";
					break;
				default :
					break;
			}
			return strSql;
		}

		/// <summary>
		/// Clears the grid columns on every call so columns from an earlier query do not pile up
		/// across postbacks.
		/// </summary>
		private void BindSumGrid(string sType) 
		{
			dgdData.Visible = true;
			dgdData.Columns.Clear();

			if (sType != "") 
			{
				DataTable dt;
				BoundColumn bc;
				// Runs the SQL from BuildSQL against the connection from GmisData.DbConfig and
				// uses only the first table of the returned DataSet.
				dt = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text, BuildSQL()).Tables[0];
				// An empty result returns here, leaving the grid with no columns and the chart as
				// it was.
				if (dt.Rows.Count == 0)
					return;

				// The raw counts and the chosen group field go to PageCtrl.GetNewDsSum, and the
				// grid is built from whatever table it returns.
				dt = PageCtrl.GetNewDsSum(drpGroup.SelectedValue,dt);

				// One bound column per column of the returned table; its column name is used both
				// as data field and as header.
				for (int i=0; i<dt.Columns.Count;i++)
				{
				
                    bc = new BoundColumn();
					bc.DataField = dt.Columns[i].ColumnName;
					bc.HeaderText = dt.Columns[i].ColumnName;
					dgdData.Columns.Add(bc);		
				}
   
				dgdData.DataSource = dt;
				dgdData.DataBind();

				// Runs only after DataBind, because ChartSet reads its points from the bound grid
				// items.
				ChartSet();
			} 
			else 
			{
				// With no category chosen the grid is bound to an empty string, so it shows no
				// rows.
				dgdData.DataSource = "";
				dgdData.DataBind();
			}
		}
		/// <summary>
		/// Holds the series most recently added by ChartSet.
		/// </summary>
		private Dundas.Charting.WebControl.Series series;

		private void ChartSet()
		{
			int i;
			// With a group field selected, grid column 0 holds the group value, so plotting starts
			// at column 1.
			int iFirstCol = drpGroup.SelectedValue!="" ? 1 : 0 ;

			// The legend is on only for the first chart-type option.
			switch(radGraph.SelectedIndex)
			{
				case 0:
					Chart1.Legend.Enabled = true;
					break;
				default:
					Chart1.Legend.Enabled = false;
					break;
			}

			// When the view-state entry "tabindex" holds "1", the title starts with the selected
			// summary item's text; otherwise the date label stands alone.
			switch(ts.IsNull(ViewState["tabindex"],"0").ToString())
			{
				case "1":
					Chart1.Title = drpSum.SelectedItem.Text;
					break;
				default:
					Chart1.Title = "";
					break;
			}

	        Chart1.Title += "统计     日期:"+ System.DateTime.Now.ToString("yyyy-MM-dd");

			// Old series are cleared before the empty-grid check, so a grid without items leaves
			// the chart with no series.
			Chart1.Series.Clear();

			if (dgdData.Items.Count == 0)
				return;

			series = Chart1.Series.Add("Default");
			// The selected value of radGraph is used directly as the chart type of the series.
			series.ChartType = radGraph.SelectedValue;
			series.MarkerImage = "../images/mans.gif";
			// #VALX, #VAL and #PERCENT are chart keywords replaced per point with the x label, the
			// value and its share of the total.
			series.ToolTip = "#VALX:#VAL 人 百分比:#PERCENT";
			series.LegendToolTip = "#VALX:#VAL 人 百分比:#PERCENT";

			// One point per grid column, labelled by its header; the y value is parsed from the
			// second-to-last grid row, and int.Parse throws if that cell text is not an integer.
			for (i=iFirstCol; i<dgdData.Columns.Count;i++)
				series.Points.AddXY(dgdData.Columns[i].HeaderText,int.Parse(dgdData.Items[dgdData.Items.Count-2].Cells[i].Text));
		}

		/// <summary>
		/// All four pickers are pointed at the xj table before their fields are bound.
		/// </summary>
		private void SeachSelIni()
		{
			SeachSel1.TableName = "xj";
			SeachSel2.TableName = "xj";
			SeachSel3.TableName = "xj";
			SeachSel4.TableName = "xj";
			SeachSel1.BindField(false);
			SeachSel2.BindField(false);
			SeachSel3.BindField(false);
			SeachSel4.BindField(false);
    	    this.SearchYxZy1.BindDrop(false);
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void radGraph_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();		
		}

		/// <summary>
		/// Picks the folder for the chart image files, empties it and points Chart1 at it; it runs
		/// on first load only.
		/// </summary>
		private void ViewSet()
		{
			string path;

			// When xxdm() returns "10542" a fixed folder is used; otherwise a folder named by
			// today's date is used, e.g. temp/20240105/.
			if (Nsoft.Common.PageBase.xxdm() == "10542")
				path = "../uploadfiles/temp/xlstj";
			else
				path = "../uploadfiles/temp/" + System.DateTime.Now.ToString("yyyyMMdd") + "/";
			if(Directory.Exists(Server.MapPath(path)))
			{
				try
				{
					// Deleting recursively removes earlier chart images; any error is swallowed so
					// the page still loads.
					Directory.Delete(Server.MapPath(path), true);
				}
				catch
				{
				}
			}
			// Runs even when the delete failed; if the folder still exists this call does nothing.
			Directory.CreateDirectory(Server.MapPath(path));
			// #SEQ(300,38) is a chart keyword that makes the control number each saved image file
			// in turn.
			Chart1.ImageUrl = path + "/ChartPic_#SEQ(300,38)";
		}

		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.Label Label12;
		/// <summary>
		/// Its selected value is put straight into the select list and the GROUP BY clause, so it
		/// must be a column expression valid against xj and its joins.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList drpGroup;
		protected System.Web.UI.WebControls.Label lblSum;
		protected System.Web.UI.WebControls.DropDownList drpSum;

		
		protected System.Web.UI.WebControls.RequiredFieldValidator reqSum;
		protected System.Web.UI.WebControls.DataGrid dgdData;
		protected System.Web.UI.WebControls.Label Label13;
		/// <summary>
		/// Holds the chart type options; its selected index also decides whether the legend is
		/// shown.
		/// </summary>
		protected System.Web.UI.WebControls.RadioButtonList radGraph;
        protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
        protected System.Web.UI.HtmlControls.HtmlTable tblSum;
        protected System.Web.UI.HtmlControls.HtmlTable tblChart;
		protected Dundas.Charting.WebControl.Chart Chart1;
		}
	
}
