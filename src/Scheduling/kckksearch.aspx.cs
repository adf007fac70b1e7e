/*
 * Lists courses matching a department picked in the SearchYx1 control and an optional course-code
 * fragment, with paging, printing and CSV export. BuildSQL composes one query from those inputs,
 * and both BindData (grid display) and Linkbutton1_Click (print report) run it, so filters always
 * match between screen and printout. The current grid page is kept in Session["page"] so it
 * survives postbacks and new searches. A grid update command stores an uploaded file named after
 * the row's first cell.
 */
namespace Gmis.Scheduling { 
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using System.Collections;

public class kckksearch:PageBase
{
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected Gmis.SearchYx1 SearchYx11;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.TextBox CourseCodeBox;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		private LogicLayer.CourseRepository pykc = new LogicLayer.CourseRepository();

		/// <summary>
		/// The grid is left empty on first load; it is only bound when search, refresh, paging or
		/// export runs BindData.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
				this.BindDrop();
			}
		}

        private void BindDrop()
        {
            this.SearchYx11.BindDrop(true);
        }

		private void BindData()
		{

			DataView dv;

            dv = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, this.BuildSQL()).Tables[0].DefaultView;
			lblNum.Text = "(共:" + dv.Table.Rows.Count.ToString() + "条记录)";

			// Restores the page saved by dgData_PageIndexChanged, defaulting to 0 when the session
			// has none.
			dgData.CurrentPageIndex= int.Parse(ts.IsNull(this.Session["page"],"0").ToString());
			dgData.DataSource=dv;
			try
			{
				this.dgData.DataBind();
			}
			catch
			{
				// DataBind rejects a page index beyond the new result, e.g. saved page 5 after a
				// narrower search that yields 3 pages, so the grid falls back to the last page
				// (index 2).
				dgData.CurrentPageIndex= dgData.PageCount-1;
				this.dgData.DataBind();
			}

		}
		/// <summary>
		/// The course name is wrapped in a link that opens kcedit.aspx in view mode for that kcbh,
		/// with &amp;, &lt; and &gt; HTML-escaped and quotes doubled for the SQL literal; kkjj
		/// codes 0, 1 and 2 become season labels, anything else an empty string.
		/// </summary>
		public string   BuildSQL()
		{
            string s = "select kcbh, " +
                    "'<a href=# onclick=javascript:window.open(''" + UrlBase + "/Scheduling/kcedit.aspx?id='+kcbh+'&Action=view'','''','''') >'+replace(replace(replace(kcmc,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' kcmc," +
                    "kcywmc,qxkc,zjjs=(select isnull(jsxm,'') from py_rkjs where jsbh=py_kc.jsbh)+' '+isnull(jsml,''),case when kkjj='0' then '春季' when kkjj='1' then '秋季' " +
                    "when kkjj='2' then'春秋季' else '' end kkjj,kcxf,kczxs,kkjj,syzxs,bz ";
            s += " from py_kc where pybj='1'";
            // An empty department value means no department filter; the course code matches
            // anywhere in kcbh.
            if (SearchYx11.yxValue != "") s = s + " and yxsh='" + EscapeSql(SearchYx11.yxValue) + "'";
			if(CourseCodeBox.Text.Trim()!="")
				s=s+" and kcbh like '%"+EscapeSql(this.CourseCodeBox.Text)+"%'";
			s=s+" order by yxsh,kcbh";
			return s;
		}

		/// <summary>
		/// Doubles single quotes so input stays inside its SQL string literal, e.g. O'Neil becomes
		/// O''Neil; null is returned as null.
		/// </summary>
		private static string EscapeSql(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		#region Web 窗体设计器生成的代码

		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// Handlers, including Page_Load, are attached before base.OnInit so they are in place
			// when the page raises its events.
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
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.UpdateCommand += new DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		//刷新
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			this.BindData();
		}
		
		//新增
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("../SysMsg/dmwh_kcedit.aspx");
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Saved in session so BindData and later searches start from this page.
			this.Session["page"] = e.NewPageIndex;
			this.BindData();
		}

		//列表首行 尾行色彩定义
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Negative indexes are header, footer and pager rows, which get no hover colouring.
			if (e.Item.ItemIndex >=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}

		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.BindData();
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            try
            {
                string filefullname = "";
                string strFileName = "";

                HtmlInputFile hifImage = (HtmlInputFile)e.Item.FindControl("imgfile");

                filefullname = hifImage.PostedFile.FileName;

                // Only the file name after the last backslash is kept, since some browsers post
                // the full client path.
                string[] str = filefullname.Split('\\');
                filefullname = str[str.Length - 1];
                // The saved name comes from the row's first cell, so a new upload for the same
                // course overwrites the earlier file.
                strFileName = e.Item.Cells[0].Text + ".doc";
                string strTempDir = "../../photo/";

                strTempDir = Server.MapPath(strTempDir);
                hifImage.PostedFile.SaveAs(strTempDir + "/" + strFileName);

                PageCtrl.ShowMessage(this, "上传成功！");
            }
            catch { }

        }

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.BindData();
		}

		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
			NsoftReport.QueryDefBean queryDef=new NsoftReport.QueryDefBean();
			ArrayList resultSets=new ArrayList();
			ArrayList dataItems=new ArrayList();

			//获得表数据.
			DataTable dt = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, this.BuildSQL()).Tables[0];

			resultSets.Add(dt);

			int[] displayWidth=new int[]{10,15,20,20,15,20,20,20,20};

			//得到报表列定义.
			for (int i=0;i<this.dgData.Columns.Count;i++)
			{
				NsoftReport.QueryDataItemBean dataItem= new NsoftReport.QueryDataItemBean();
				// Every grid column must be a BoundColumn whose DataField exists in the query
				// result, or the cast or lookup throws.
				System.Web.UI.WebControls.BoundColumn bc=(System.Web.UI.WebControls.BoundColumn)this.dgData.Columns[i];			
				dataItem.setItemID(0);
				dataItem.setItemName(bc.DataField);
				dataItem.setLabel(bc.HeaderText);
				Type type=dt.Columns[bc.DataField.ToString()].DataType;
				// Integer, double and decimal columns are typed 2 for the report; all other types
				// are typed 12.
				switch(type.ToString())
				{
					case "System.Int16":
						dataItem.setDataType(2);
						break;
					case "System.Int32":
						dataItem.setDataType(2);
						break;
					case "System.Int64":
						dataItem.setDataType(2);
						break;
					case "System.Double":
						dataItem.setDataType(2);
						break;
					case "System.Decimal":
						dataItem.setDataType(2);
						break;
					default:
						dataItem.setDataType(12);
						break;
				}

				// Column i takes the i-th entry of displayWidth, so the array needs one entry per
				// grid column.
				dataItem.setDisplayWidth(displayWidth[i]);
				dataItem.setDisplayMask("");
				if(bc.DataField.Equals("GPICKLIST"))
					dataItem.setVisible(false);
				else
					dataItem.setVisible(true);

				dataItems.Add(dataItem);
			}												 //报表列数据定义完
			queryDef.setDataItems(dataItems);
			queryDef.setResultSets(resultSets);
			NsoftReport.QueryModule qm=new NsoftReport.QueryModule();
			queryDef=qm.dataToArray(queryDef);    //设置字符串格式.
			queryDef.setQueryName("");
			queryDef.setQueryType(1);
			queryDef.setPrintPara("1,45,true");
            if (!SearchYx11.yxValue.Equals(""))
				queryDef.setHeaderLeftText("");
			queryDef.setHeaderCenterText("");
			queryDef.setFooterLeftText("");
			queryDef.setFooterCenterText("共&S页 第&P页 打印日期:&D");
			queryDef.setFooterRightText("");
			queryDef.setColNumber(0);
			queryDef.setPageSize(0);
			queryDef.setBeginText("");
			queryDef.setEndText("");
			queryDef.setReportType(0);
			queryDef.setGroupItems("");
			queryDef.setRowItems("");
			queryDef.setColItems("");
			queryDef.setTempUrl("");
            queryDef.setTitle("开课目录查询");
			
			// The session key matches the reportID in the script below, which is how doPrint.aspx
			// finds this definition.
			this.Session["wjxstjReport"]=queryDef;
			this.Page.RegisterStartupScript("1","<script language=javascript>window.open('" + UrlBase + "/NsoftReport/doPrint.aspx?reportID=wjxstjReport')</script>"); 

	
		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			// Binding first makes the export read the current search result rather than a stale or
			// empty grid.
			this.BindData();
            this.Response.Write(PageCtrl.ExportDvToCsvFile(this,this.dgData,0,this.dgData.Columns.Count-1, "课程开课信息表"));

		}

        
}

}
