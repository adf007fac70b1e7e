/*
 * Lists rows of py_kc whose pybj is '1' and whose kcbh appears in py_kc_xslb under an xslb that
 * dm_xslb files under xsfl '20', optionally narrowed by the SearchYx1 choice and a kcbh substring.
 * Search, refresh, sort and page events all rebuild the query through BuildSQL and rebind through
 * BindData, which reads the page index and sort order kept in session. The update command toggles
 * a row's pybj so it leaves the list. The print link hands a report definition to a popup through
 * session, and the export link writes the grid as CSV.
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

public class kckksearch_fxls:PageBase
{
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
        protected Gmis.SearchYx SearchYx1;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.TextBox CourseCodeBox;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		private LogicLayer.CourseRepository pykc = new LogicLayer.CourseRepository();

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				BindDrop();
			}
		}

		private void BindDrop()
		{
            this.SearchYx1.BindDrop(true);
		}

		private void BindData()
		{

			DataView dv;

            dv = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, this.BuildSQL()).Tables[0].DefaultView;
			lblNum.Text = "(共:" + dv.Table.Rows.Count.ToString() + "条记录)";

			// The "page" session key is also written by the kckksearch_yx page, so an index left
			// there carries over to this grid.
			dgData.CurrentPageIndex= int.Parse(ts.IsNull(this.Session["page"],"0").ToString());

			dv.Sort=ts.IsNull(this.Session["kckkfxlssearchsort"],"").ToString();

			dgData.DataSource=dv;
			// If the stored index is past the last page, for example 4 after a narrower search
			// leaves 2 pages, DataBind throws and the catch binds again at PageCount-1, here 1.
			try
			{
				this.dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex= dgData.PageCount-1;
				this.dgData.DataBind();
			}

		}
		public string   BuildSQL()
		{
			string s="select kcbh,kcmc,kcywmc,qxkc,zjjs=(select jsxm from py_rkjs where jsbh=py_kc.jsbh)," +
				     "case when kkjj='0' then '春季' when kkjj='1' then '秋季' when kkjj='2' then'春秋季' else '' end kkjj," +
					 "kcxf,kczxs,kkjj,syzxs,bz";

            s = s + " from py_kc where pybj='1'";
            // Apart from this restriction, the query is the same one the kckksearch_yx page
            // builds.
            s = s + " and kcbh in(select distinct kcbh from py_kc_xslb where xslb in(select xslbm from dm_xslb where xsfl='20'))";
            if (this.SearchYx1.yxValue != "") s = s + " and yxsh='" + EscapeSql(this.SearchYx1.yxValue) + "'";
			if(CourseCodeBox.Text.Trim()!="")
				s=s+" and kcbh like '%"+EscapeSql(this.CourseCodeBox.Text)+"%'";
			return s;
		}

		/// <summary>
		/// Doubles each single quote so the value stays inside its quoted literal, so O'B becomes
		/// O''B. Null is returned as null.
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
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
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
			this.Session["page"] = e.NewPageIndex;
			this.BindData();
		}

		//列表首行 尾行色彩定义
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex >=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}

		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// A click on the column already sorted ascending switches it to descending, and any
			// other click sets ascending. For example, a stored "kcbh" plus a click on kcbh gives
			// "kcbh desc". A second click compares "kcbh desc" with "kcbh", finds them different
			// and stores "kcbh" again.
			if(ts.IsNull(this.Session["kckkfxlssearchsort"],"").ToString()==e.SortExpression)
				this.Session["kckkfxlssearchsort"]=e.SortExpression+" desc";
			else
				this.Session["kckkfxlssearchsort"]=e.SortExpression;

			this.BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.BindData();
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            string strXf = this.dgData.DataKeys[e.Item.ItemIndex].ToString();

            try
            {
                // The CASE turns '1' into '0' and any other value into '1'. Because BuildSQL
                // selects only pybj='1', a row toggled from this list is gone after the rebind
                // below.
                GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(), CommandType.Text, "update py_kc set pybj=case when pybj='1' then '0' else '1' end where kcbh='" + EscapeSql(strXf) + "'");
            }
            catch
            { }
            this.BindData();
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

			// The loop picks widths by column position, so this array needs an entry for every
			// grid column.
			int[] displayWidth=new int[]{10,15,20,20,15,20,20,20,20};

			//得到报表列定义.
			for (int i=0;i<this.dgData.Columns.Count;i++)
			{
				NsoftReport.QueryDataItemBean dataItem= new NsoftReport.QueryDataItemBean();
				System.Web.UI.WebControls.BoundColumn bc=(System.Web.UI.WebControls.BoundColumn)this.dgData.Columns[i];			
				dataItem.setItemID(0);
				dataItem.setItemName(bc.DataField);
				dataItem.setLabel(bc.HeaderText);
				Type type=dt.Columns[bc.DataField.ToString()].DataType;
				// Int16, Int32, Int64, Double and Decimal columns get data type 2, and every other
				// type gets 12.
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
			queryDef.setQueryName("开课目录查询");
			queryDef.setQueryType(1);
			queryDef.setPrintPara("1,45,true");
			if (!this.SearchYx1.yxValue.Equals(""))
				queryDef.setHeaderLeftText("院系:"+this.SearchYx1.yxText);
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
			
			// The popup below passes this same key name as reportID, so the two strings must be
			// changed together.
			this.Session["wjxstjReport"]=queryDef;
			this.Page.RegisterStartupScript("1","<script language=javascript>window.open('" + UrlBase + "/NsoftReport/doPrint.aspx?reportID=wjxstjReport')</script>"); 

	
		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			// Rebinding first applies the current filters and sort before columns 0 through
			// Count-1 are exported and written to the response.
			this.BindData();
            this.Response.Write(PageCtrl.ExportDvToCsvFile(this, this.dgData, 0, this.dgData.Columns.Count - 1, "课程开课信息表"));
		}
}

}
