/*
 * Queries loan rows from xj_dkxxb, left-joined to student, department, major and supervisor
 * tables, and filters them by department, major, loan type and date range. The rows are shown in a
 * paged, sortable grid, sent to a print report, or exported to CSV. BuildSQL(false) builds the
 * grid query with HTML links; BuildSQL(true) builds a plain-column version for printing. Paging
 * and sort are kept in the session keys dkxxtjpage and dkxxtjsort, and the query button resets
 * both.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using Nsoft.Common;
using System.Web.UI.WebControls;
using GmisData;
using System.Web;
using System.Web.UI.HtmlControls;
using NsoftReport;
using Infragistics.WebUI.WebDataInput;
namespace Gmis.StudentRecords {
	public class dkxxtj : PageBase {
        protected System.Web.UI.WebControls.DropDownList droTJ;
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
        protected System.Web.UI.WebControls.LinkButton Linkbutton1;
        protected System.Web.UI.WebControls.LinkButton lnkToExcel;
        protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtRqb;
        protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtRqe;
        protected Gmis.SearchYxZy SearchYxZy1;

        /// <summary>
        /// Only the first request binds here; postback handlers rebind after changing session
        /// state.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e) {
            if (!Page.IsPostBack) {
				BindDrop();
				BindData();                
			}
        }
        private void BindDrop() {
            SearchYxZy1.BindDrop(true);
        }
        /// <summary>
        /// Runs the grid form of the query and binds it, using the zero-based page index stored in
        /// session (0 when unset).
        /// </summary>
        private void BindData() {
            DataSet ds=null;
            string strSql=BuildSQL(false);
            ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql);
            lblNum.Text="(共:"+ds.Tables[0].Rows.Count.ToString()+"人)";
            dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["dkxxtjpage"],"0").ToString());
            DataView dv=ds.Tables[0].DefaultView;
            dv.Sort=ts.IsNull(Session["dkxxtjsort"],"").ToString();
            // Page size comes from sPageSize, parsed on every bind.
            dgData.PageSize=int.Parse(sPageSize);
            dgData.DataSource=dv;
            // If the stored page no longer exists, for instance after a narrower query, the grid
            // drops to its last page and binds again.
            try{
                
                dgData.DataBind();
            }
            catch{
                dgData.CurrentPageIndex=dgData.PageCount-1;
                dgData.DataBind();
            }
        }
        /// <summary>
        /// Doubles single quotes for use inside an SQL string literal; null gives an empty string.
        /// </summary>
        private static string SqlText(string value) {
            return value==null?"":value.Replace("'","''");
        }
        /// <summary>
        /// print=true selects plain names and omits dklx, dkyy, bz, zymc and dsbh; print=false
        /// wraps student and supervisor names in escaped HTML links for the grid.
        /// </summary>
        public string BuildSQL(bool print) {
            string strSql="";
            if(print){
                strSql="select xj_dkxxb.dkje,dkksrq=convert(varchar(10),xj_dkxxb.dkksrq,120),";
                strSql+="dkjzrq=convert(varchar(10),xj_dkxxb.dkjzrq,120),";
                strSql+="xj_dkxxb.nd1,xj_dkxxb.nd1je,xj_dkxxb.nd2,xj_dkxxb.nd2je,xj_dkxxb.nd3,xj_dkxxb.nd3je,xj.xh,xj.xm xm,";
                strSql+="py_xs.xsmc,";
                strSql+="xk_dsxx.dsxm dsxm from xj_dkxxb left join xj on xj_dkxxb.xh=xj.xh left join py_xs on xj.yxsh=py_xs.xsbh left join py_zy";
                strSql+=" on xj.zydm=py_zy.zydm left join xk_dsxx on xj.dsbh=xk_dsxx.dsbh where 1=1";
            }
            else{
                strSql="select xj_dkxxb.dkje,dkksrq=convert(varchar(10),xj_dkxxb.dkksrq,120),";
                // dklx 1 and 2 get text labels; any other code shows as NULL because the CASE has
                // no ELSE.
                strSql+="dkjzrq=convert(varchar(10),xj_dkxxb.dkjzrq,120),case xj_dkxxb.dklx when '1' then '当地贷款' when '2' then '到校贷款' end dklx,";
                strSql+= "xj_dkxxb.dkyy,xj_dkxxb.bz,xj_dkxxb.nd1,xj_dkxxb.nd1je,xj_dkxxb.nd2,xj_dkxxb.nd2je,xj_dkxxb.nd3,xj_dkxxb.nd3je,xj.xh,"+
                "'<a href=student_info1.aspx?studentid='+xj.xh+'&Action=view target=_blank>'+replace(replace(replace(xj.xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm,";
                strSql+="py_xs.xsmc,py_zy.mc zymc,xk_dsxx.dsbh,"+
                "'<a href=../xkjsb/ssdsjbxx/ssdsjbxx.aspx?id='+xk_dsxx.dsbh+'&Action=view target=_blank>";
                strSql+="'+replace(replace(replace(xk_dsxx.dsxm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' dsxm from xj_dkxxb left join xj on xj_dkxxb.xh=xj.xh left join py_xs on xj.yxsh=py_xs.xsbh left join py_zy";
                // "where 1=1" lets every optional filter below begin with "and".
                strSql+=" on xj.zydm=py_zy.zydm left join xk_dsxx on xj.dsbh=xk_dsxx.dsbh where 1=1";
                
            }
           

            if(SearchYxZy1.yxValue!="")
                strSql=strSql+" and xj.yxsh='"+SqlText(this.SearchYxZy1.yxValue)+"'";
            if(SearchYxZy1.zyValue!="")
                strSql=strSql+" and xj.zydm='"+SqlText(this.SearchYxZy1.zyValue)+"'";
            // An empty loan-type value means no loan-type filter.
            if(this.droTJ.SelectedValue!="")
                strSql=strSql+" and xj_dkxxb.dklx='"+SqlText(this.droTJ.SelectedValue)+"'";
            // The range keeps loans starting on or after the begin date and ending on or before
            // the end date; either bound may be left empty.
            if (this.txtRqb.Text!="")
                strSql=strSql+"and xj_dkxxb.dkksrq>='"+SqlText(this.txtRqb.Text)+"'";
            if(this.txtRqe.Text!="")
                strSql=strSql+" and xj_dkxxb.dkjzrq<='"+SqlText(this.txtRqe.Text)+"'";
            return strSql;

            
        }
        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e) {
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
        private void InitializeComponent() {    
            this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
            this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);

        }
		#endregion

      
        /// <summary>
        /// DataGrid page indexes are zero-based, matching how BindData reads this key.
        /// </summary>
        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e) {
            this.Session["dkxxtjpage"]=e.NewPageIndex;
            BindData();                
        }

        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e) {
            if(e.Item.ItemIndex >=0 )
            {
                e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");				
            }           
        }

        /// <summary>
        /// Same column twice toggles to descending; a third click goes back to ascending because "x
        /// desc" no longer equals "x".
        /// </summary>
        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e) {
            if(ts.IsNull(Session["dkxxtjsort"],"").ToString()==e.SortExpression)
                Session["dkxxtjsort"]=e.SortExpression+" desc";
            else
                Session["dkxxtjsort"]=e.SortExpression;

            BindData();
        }

        /// <summary>
        /// A new query starts at the first page with the query's own order.
        /// </summary>
        private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e) {
            Session["dkxxtjsort"]=null;
            Session["dkxxtjpage"]=null;
            BindData();
        }

        /// <summary>
        /// Describes each printable column to the report library and stores the resulting bean in
        /// session for the print page.
        /// </summary>
        private void Linkbutton1_Click(object sender, System.EventArgs e) {
			QueryDefBean reqBean = new QueryDefBean();
			ArrayList rss = new ArrayList();
			ArrayList qdis = new ArrayList();
            DataTable dt=null;
            string strSql=BuildSQL(true);
            dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql).Tables[0];
            rss.Add(dt);
			// One width per exported column in grid order, so at most 13 columns can be exported.
			int[] iColWidth = {7,8,10,10,8,8,8,8,8,8,8,8,8};
			// Leaves out the last three grid columns; each earlier column must be a BoundColumn
			// whose DataField exists in the print query, or the cast or the column lookup throws.
			for(int i=0;i<this.dgData.Columns.Count-3;i++){
				QueryDataItemBean qdi = new QueryDataItemBean();
				DataGridColumn bdc = dgData.Columns[i];
				qdi.setItemID(0);
				qdi.setItemName(((BoundColumn)bdc).DataField);
				qdi.setLabel(bdc.HeaderText);
				Type t = dt.Columns[((BoundColumn)bdc).DataField.ToString()].DataType;
				// The five numeric .NET types share one data-type code, and every other type gets
				// a second code.
				switch(t.ToString()){
					case "System.Int16":
						qdi.setDataType(2L);
						break;
					case "System.Int32":
						qdi.setDataType(2L);
						break;
					case "System.Int64":
						qdi.setDataType(2L);
						break;
					case "System.Double":
						qdi.setDataType(2L);
						break;
					case "System.Decimal":
						qdi.setDataType(2L);
						break;
					default:
						qdi.setDataType(12L);
						break;
				}
				qdi.setDisplayWidth(iColWidth[i]);
				qdi.setDisplayMask("");
	
				// A column bound to GPICKLIST is sent to the report but marked hidden.
				if (((BoundColumn)bdc).DataField.Equals("GPICKLIST"))
					qdi.setVisible(false);
				else
					qdi.setVisible(true);
				qdis.Add(qdi);
			}
			reqBean.setDataItems(qdis);
			reqBean.setResultSets(rss);
			QueryModule queryService = new QueryModule();            
			// dataToArray runs after the data items and result set are attached, and its returned
			// bean replaces reqBean.
			reqBean = queryService.dataToArray(reqBean);
			reqBean.setQueryName("学生贷款信息");
			reqBean.setQueryType(1L);
			
			reqBean.setPrintPara("1,45,true");
			reqBean.setHeaderCenterText("");
			reqBean.setFooterLeftText("");
			reqBean.setFooterCenterText("共&S页 第&P页 打印日期:&D");
			reqBean.setFooterRightText("");
			reqBean.setColNumber(0);
			reqBean.setPageSize(0);
			reqBean.setBeginText("");
			reqBean.setEndText("");
			
			reqBean.setReportType(0);
			reqBean.setGroupItems("");
			reqBean.setRowItems("");           
			reqBean.setColItems("");
			reqBean.setTempUrl("");
			reqBean.setTitle("学生贷款信息");

			// The session key must match the reportID passed to doPrint.aspx on the next line.
			this.Session["wjxstjReport"] = reqBean;
            this.Page.RegisterStartupScript("1","<script language=javascript>window.open('"+UrlBase+"/NsoftReport/doPrint.aspx?reportID=wjxstjReport')</script>");

        }

        /// <summary>
        /// Rebinds first so the grid reflects current filters and sort, then exports columns 0
        /// through the last one as CSV.
        /// </summary>
        private void lnkToExcel_Click(object sender, System.EventArgs e) {
            BindData();
            Response.Write(PageCtrl.ExportDvToCsvFile(this,this.dgData,0,dgData.Columns.Count-1,"学生贷款信息"));
        
        }
	}
}
