/*
 * Lists xj rows that have a non-empty byzh, joined to names from py_xs, py_zy and xk_dsxx. The
 * list is filtered by two search user controls, an education-type dropdown and an xh range, and
 * shown in a paged, sortable grid. On the first request BindDrop fills every filter, and BindData
 * binds the result of BuildSQL. Query, paging and sort postbacks rebind through session state.
 * cmdAdd runs the same SQL again into a NsoftReport QueryDefBean, stores it in
 * Session["wjxstjReport"], and opens doPrint.aspx with a reportID equal to that key. The byzshXslb
 * cookie can restore the last education type.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using Gmis;
using System.Data.SqlClient;
using GmisData;

namespace Gmis.Graduation
{
	public class CertificateNoListPage : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.TextBox StartNumberBox;
		protected System.Web.UI.WebControls.TextBox txtexh;
		protected System.Web.UI.WebControls.DropDownList EducationTypeDropDown;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected SearchYxDs SearchYxDs1;
		protected SearchNj SearchNj1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}
		private void BindDrop()
		{
			// Each filter control is bound with true, the same flag that BindDropXslb uses to
			// restore a remembered selection.
			this.SearchYxDs1.BindDrop(true);
			this.SearchNj1.BindDrop(true);
			BindDropXslb(true);
		}

		private void BindDropXslb(bool bAutoIni)
		{
			// Takes only the dm_xslb rows whose xsfl starts with '1' or '3'.
			string strSQL="select xslbm,xslb from dm_xslb where left(xsfl,1) in ('1','3')";
			EducationTypeDropDown.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSQL).Tables[0].DefaultView;
            EducationTypeDropDown.DataTextField = "xslb";
            EducationTypeDropDown.DataValueField = "xslbm";
            EducationTypeDropDown.DataBind();
			EducationTypeDropDown.Items.Insert(0,new ListItem("--请选择--",""));
			// When the flag is true, the cookie selection is applied after the blank item is
			// inserted, so a remembered value can replace the blank default. The flag itself is
			// written to byzshAuto in both cases.
			if (bAutoIni) AutoIni();
			SaveAutoCookie(bAutoIni);
		}
		private void AutoIni()
		{
			// If the byzshXslb cookie is absent, the dropdown keeps its blank first item.
			HttpCookie myCookie=this.Request.Cookies["byzshXslb"];
			if (myCookie!=null)
				PageCtrl.SetDrpValue(EducationTypeDropDown,myCookie.Values["xslbid"].ToString());

		}

		/// <summary>
		/// Writes the current education type under the xslbid key, which is the key AutoIni reads
		/// back. No Expires is set, so it is a session cookie.
		/// </summary>
		private void SaveSelCookie()
		{
			HttpCookie Cookie = new HttpCookie("byzshXslb");
			Cookie.Values.Add("xslbid",EducationTypeDropDown.SelectedValue);
			Response.AppendCookie(Cookie);

		}
		private void SaveAutoCookie(bool bAutoIni)
		{
			HttpCookie Cookie = new HttpCookie("byzshAuto");
			Cookie.Values.Add("auto",bAutoIni.ToString());
			Response.AppendCookie(Cookie);
		}
		/// <summary>
		/// Returns the flag written by SaveAutoCookie, or false when the cookie is absent.
		/// bool.ToString writes "True" or "False", which Boolean.Parse accepts.
		/// </summary>
		private bool GetAutoCookie()
		{
			HttpCookie myCookie=this.Request.Cookies["byzshAuto"];
			if (myCookie!=null)
				return (Boolean.Parse(myCookie.Values["auto"].ToString()));
			else return false;
		}

		private static string EscapeSql(string value)
		{
			if (value == null) return "";
			return value.Replace("'", "''");
		}

        public string BuildSQL()
        {
            // These aliases must match the DataField of the grid's BoundColumns, because cmdAdd
            // looks up dt.Columns by DataField. Style 120 cut to varchar(10) keeps only the
            // yyyy-mm-dd part of each date.
            string strSQL = "select xj.xh as xh,xj.xm as xm,py_xs.xsmc as xsmc,py_zy.mc as zymc,xk_dsxx.dsxm,convert(varchar(10),xj.rxrq,120) as rxrq,";
            strSQL += "convert(varchar(10),xj.bysj,120) as bysj,xj.byzh as byzh ";
            strSQL += "from xj  left join py_xs on xj.yxsh=py_xs.xsbh left join py_zy on xj.zydm=py_zy.zydm left join ";
            // The isNull test keeps only rows whose byzh is neither NULL nor empty.
            strSQL += "xk_dsxx on xj.dsbh=xk_dsxx.dsbh where isNull(xj.byzh,'')<>''";			
		    if (SearchYxDs1.yxValue!="") strSQL=strSQL+" and xj.yxsh='" + EscapeSql(SearchYxDs1.yxValue) +"'";
		    if (SearchYxDs1.dsValue!="") strSQL=strSQL+" and xj.dsbh='" + EscapeSql(SearchYxDs1.dsValue) +"'";
		    if (SearchNj1.njValue!="") strSQL=strSQL+" and xj.nj='" + EscapeSql(SearchNj1.njValue) +"'";			
		    if (EducationTypeDropDown.SelectedValue!="") strSQL=strSQL+" and xj.xslb='" + EscapeSql(EducationTypeDropDown.SelectedValue) +"'";
            // The xh bounds are compared as strings and both ends are inclusive, so '10' sorts
            // before '9'. Either box left blank leaves that side of the range open.
            if (!StartNumberBox.Text.Trim().Equals("")) strSQL = strSQL + " and xj.xh>='" + EscapeSql(StartNumberBox.Text) + "'";
			if (!txtexh.Text.Trim().Equals("")) strSQL=strSQL+" and xj.xh<='" + EscapeSql(txtexh.Text) + "'";

			return strSQL;
		}

		private void BindData()
		{
			
			DataView dvData = SqlData.ExecuteDataset(DbConfig.GetSetting() ,CommandType.Text,BuildSQL()).Tables[0].DefaultView;

			lblNum.Text = "(共:"+dvData.Table.Rows.Count.ToString()+"人)";
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString());
			dvData.Sort=ts.IsNull(Session["byzshsort"],"").ToString();
			// The page size comes from the inherited sPageSize string, and int.Parse throws if it
			// is not numeric.
			dgData.PageSize = int.Parse(sPageSize);
			dgData.DataSource = dvData;
            // If the stored page index is out of range, the grid falls back to the last page, the
            // same way CampusUnitListPage does.
            try
            {
                dgData.DataBind();
            }
            catch
            {
                dgData.CurrentPageIndex = dgData.PageCount - 1;
                dgData.DataBind();
            }
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{

			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{

			// Reloads the page by a plain URL request, so IsPostBack is false and the filters
			// return to their first-load state, with any cookie-restored education type.
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			  NsoftReport.QueryDefBean qdb = new NsoftReport.QueryDefBean();
			  ArrayList rss = new ArrayList();
			  ArrayList dataitems=new ArrayList();
			  // Running BuildSQL again exports every matching row, not only the visible page. The
			  // session sort is not applied to this table.
			  DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting() ,CommandType.Text,BuildSQL()).Tables[0];
			  rss.Add(dt);

			  //finish the dataitems
			  int[] widths={10,10, 20,20,10,15,15,20};
			  // Count - 1 leaves out the grid's last column. Every earlier column is cast to
			  // BoundColumn, and index i also indexes widths, which has 8 entries.
			  for(int i=0;i<dgData.Columns.Count-1;i++)
			  {
				  NsoftReport.QueryDataItemBean dataitem=new NsoftReport.QueryDataItemBean();
				  BoundColumn column=(BoundColumn)dgData.Columns[i];
				  dataitem.setItemID(0);
				  dataitem.setItemName(column.DataField);
				  dataitem.setLabel(column.HeaderText);
		
				  System.Type t=dt.Columns[column.DataField.ToString()].DataType;
				  // The five numeric CLR types map to data type 2, and every other type maps to
				  // 12.
				  switch (t.ToString()) 
				  {
					  case "System.Int16":
						  dataitem.setDataType(2);
						  break;
					  case "System.Int32":
						  dataitem.setDataType(2);
						  break;
					  case "System.Int64":
						  dataitem.setDataType(2);
						  break;
					  case "System.Double" :
						  dataitem.setDataType(2);
						  break;
					  case "System.Decimal":
						  dataitem.setDataType(2);
						  break;
					  default :
						  dataitem.setDataType(12);
						  break;			
				  }
				  dataitem.setDisplayWidth(widths[i]);
				  dataitem.setDisplayMask("");
				  // A column bound to GPICKLIST is exported but marked not visible.
				  if (column.DataField.Equals("GPICKLIST"))
					  dataitem.setVisible(false);
				  else 
					  dataitem.setVisible(true);
				  dataitems.Add(dataitem);
			  }

			  qdb.setDataItems(dataitems);
			  qdb.setResultSets(rss);
			  NsoftReport.QueryModule qm = new NsoftReport.QueryModule();
			  qdb = qm.dataToArray(qdb);
              qdb.setQueryName("毕业证书号名单");
              qdb.setQueryType(1);
			  qdb.setPrintPara("1,45,true");
              qdb.setHeaderCenterText("");
			  //查询结果的页脚设置
               qdb.setFooterLeftText("");
               qdb.setFooterCenterText("共&S页 第&P页 打印日期:&D");
               qdb.setFooterRightText("");
			     
              qdb.setColNumber(0);
			  qdb.setPageSize(0);
			  qdb.setBeginText("");
			  qdb.setEndText("");
			  qdb.setReportType(0);
			  qdb.setGroupItems("");
			  qdb.setRowItems("");
			  qdb.setColItems("");
			  qdb.setTempUrl("");
			  qdb.setTitle("毕业证书号名单");

			  // The session key and the reportID in the opened URL must stay the same string.
			  Session["wjxstjReport"]=qdb;
			  Page.RegisterStartupScript("1","<script language=javascript>window.open('"+UrlBase+"/NsoftReport/doPrint.aspx?reportID=wjxstjReport')</script>");
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colour.
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut" , "javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Same toggle as in CampusUnitListPage, but kept under byzshsort: a repeat click adds
			// " desc", and a third click on the same column goes back to ascending.
			if (ts.IsNull(Session["byzshsort"],"").ToString()==e.SortExpression) 
				Session["byzshsort"]=e.SortExpression + " desc";
			else
				Session["byzshsort"]=e.SortExpression;
			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The page index is stored before rebinding because BindData reads it from
			// Session["page"].
			Session["page"]=e.NewPageIndex;
			BindData();
		}



	}
}
