/*
 * Shows xj rows with qfbj='1', left-joined to py_xs, py_zy and xk_dsxx so rows without a match are
 * kept. The rows are filtered through the SearchYxZy1 and SeachSel1 controls and shown in a paged,
 * sortable grid whose state lives under the qfxxtjpage and qfxxtjsort Session keys. BuildSQL has
 * two modes: the screen mode wraps the xsxm and dsxm values in HTML links to detail pages, and the
 * print mode returns them as plain text. Linkbutton1 builds a BelbedorReport query definition from
 * the print-mode result and the grid's columns, stores it in Session and opens doPrint.aspx in a
 * new window to render it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Collections;
namespace Gmis.StudentRecords
{
    public class qfxxtj : Belbedor.Common.PageBase
    {
        protected Label lblNum;
        protected LinkButton cmdRefresh;
        protected LinkButton Linkbutton1;
        protected HyperLink lnkExit;
        protected DataGrid dgData;
        protected HtmlInputImage cmdQuery;
        protected SearchYxZy SearchYxZy1;
        protected SeachSel SeachSel1;

        private void Page_Load(object sender, EventArgs e)
        {
            //在此处放置用户代码以初始化页面
            if (!Page.IsPostBack)
            {
                // The filter controls are filled before the first query, because BuildSQL reads
                // their values.
                BindDrop();
                BindData();
            }
        }
        private void BindDrop()
        {
            SearchYxZy1.BindDrop(true);
            SeachSel1.TableName = "xj";
            SeachSel1.BindField(false);
        }
        private void BindData()
        {
            DataTable dt = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, BuildSQL(false)).Tables[0];
            DataView dv = dt.DefaultView;
            lblNum.Text = "(共:" + dv.Table.Rows.Count.ToString() + "人)";

            // The page index comes from this page's own Session key; an out-of-range index is
            // caught below and replaced by the last page.
            dgData.CurrentPageIndex = int.Parse((ts.IsNull(Session["qfxxtjpage"], "0")).ToString());
            dv.Sort = (ts.IsNull(Session["qfxxtjsort"], "")).ToString();
            dgData.PageSize = int.Parse(sPageSize);
            dgData.DataSource = dv;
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

        public string BuildSQL(bool print)
        {
            string sqlstr = "";
            // Print mode selects the same column aliases as screen mode, so grid DataField names
            // also resolve in the printed table.
            if (print)
            {
                sqlstr = "select xj.xh,xj.xm xsxm,";
                sqlstr = sqlstr + "py_xs.xsmc,py_zy.mc zymc,xk_dsxx.dsbh,";
                sqlstr = sqlstr + " xk_dsxx.dsxm dsxm from xj left join py_xs on xj.yxsh=py_xs.xsbh left join py_zy on xj.zydm=py_zy.zydm left join xk_dsxx";
                sqlstr = sqlstr + " on xj.dsbh=xk_dsxx.dsbh where qfbj='1'";
            }
            else
            {
                // The anchor markup is built in SQL by string concatenation, so xsxm arrives at
                // the grid as ready HTML linking to the detail page by xh.
                sqlstr = "select xj.xh,'<a href=student_info1.aspx?studentid='+xj.xh+'&Action=view target=_blank>'+xj.xm+'</a>' xsxm,";
                sqlstr = sqlstr + "py_xs.xsmc,py_zy.mc zymc,xk_dsxx.dsbh,";
                sqlstr = sqlstr + "'<a href=../Enrollment/ssdsjbxx/ssdsjbxx.aspx?id='+xk_dsxx.dsbh+'&Action=view target=_blank>'" +
                    "+xk_dsxx.dsxm+'</a>' dsxm from xj left join py_xs on xj.yxsh=py_xs.xsbh left join py_zy on xj.zydm=py_zy.zydm left join xk_dsxx" +
                    " on xj.dsbh=xk_dsxx.dsbh where qfbj='1'";
            }
            
            // An empty selection adds no condition; a chosen value is compared as a quoted string
            // with single quotes doubled.
            if (SearchYxZy1.yxValue != "")
                sqlstr = sqlstr + " and xj.yxsh='" + (SearchYxZy1.yxValue ?? "").Replace("'", "''") + "'";
            if (SearchYxZy1.zyValue != "")
                sqlstr = sqlstr + " and xj.zydm='" + (SearchYxZy1.zyValue ?? "").Replace("'", "''") + "'";
            // QuerySql is appended straight after the WHERE clause, so a non-empty value must
            // start with its own connector such as " and".
            sqlstr += SeachSel1.QuerySql;
            return sqlstr;
        }
        

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的.
            //
            InitializeComponent();
            base.OnInit(e);
        }
		
        // <summary>
        // 设计器支持所需的方法 - 不要使用代码编辑器 
        // 修改此方法的内容.
        // </summary>
        private void InitializeComponent()
        {    
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
            this.Linkbutton1.Click += new EventHandler(Linkbutton1_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        private void cmdRefresh_Click(object sender, EventArgs e)
        {
            BindData();
        }

        private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            Session["qfxxtjpage"] = e.NewPageIndex;
            BindData();
        }

        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
        }

        private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            if ((ts.IsNull(Session["qfxxtjsort"], "")).ToString() == e.SortExpression)
                Session["qfxxtjsort"] = e.SortExpression + " desc";
            else
                Session["qfxxtjsort"] = e.SortExpression;

            BindData();
        }

        private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // A new query clears paging and sorting, so results start at the first page in query
            // order. The refresh button keeps both.
            Session["qfxxtjpage"] = null;
            Session["qfxxtjsort"] = null;
            BindData();
        }
        private void Linkbutton1_Click(object sender, EventArgs e)
        {
            BelbedorReport.QueryDefBean def = new BelbedorReport.QueryDefBean();
            //准备数据来源
            ArrayList resultSets = new ArrayList();
            ArrayList dataItems = new ArrayList();
            //准备查询结果
            DataTable printDt = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, BuildSQL(true)).Tables[0];
            resultSets.Add(printDt);
            //准备查询项定义
            int[] ColWith = { 10, 15, 20, 20, 15};
            for (int j = 0; j < dgData.Columns.Count; j++)
            {
                BelbedorReport.QueryDataItemBean item = new BelbedorReport.QueryDataItemBean();
                // Each grid column must be a BoundColumn whose DataField names a column of
                // printDt. Otherwise the cast or the DataType lookup fails.
                BoundColumn col = (BoundColumn)dgData.Columns[j];
                item.setItemID(0); //没用
                item.setItemName(col.DataField);
                item.setLabel(col.HeaderText);

                #region 设定数据类型
                System.Type systemType = printDt.Columns[col.DataField.ToString()].DataType;
                // Int16, Int32, Int64, Double and Decimal columns get data type 2. Every other
                // type, strings and dates included, gets 12.
                switch (systemType.ToString())
                {
                    case "System.Int16":
                        item.setDataType(2); //数字
                        break;
                    case "System.Int32":
                        item.setDataType(2); //数字
                        break;
                    case "System.Int64":
                        item.setDataType(2); //数字
                        break;
                    case "System.Double":
                        item.setDataType(2); //数字
                        break;
                    case "System.Decimal":
                        item.setDataType(2); //数字
                        break;
                    default:
                        item.setDataType(12); //缺省填12
                        break;
                }
                #endregion

                item.setDisplayWidth(ColWith[j]); //没用
                item.setDisplayMask("");  //没用

                // A column bound to GPICKLIST is sent to the report but hidden; every other column
                // is visible.
                if (col.DataField.Equals("GPICKLIST"))
                    item.setVisible(false);
                else
                    item.setVisible(true);

                dataItems.Add(item);
            }
            def.setDataItems(dataItems);
            def.setResultSets(resultSets);

            //设置查询模块 
            BelbedorReport.QueryModule queryModule = new BelbedorReport.QueryModule();
            // The definition returned by dataToArray replaces def, so the settings below are
            // applied to the converted object.
            def = queryModule.dataToArray(def);

            //最重要的参数为查询类型1、报表
            def.setQueryName("学生欠费信息");
            def.setQueryType(1);    //查询类型1、报表 2、图形 3、标签
            def.setPrintPara("1,45,true");	// 赋值为0,10,true时不显示环绕表格 这时可以不填对象 正常表格：1,10,false
            def.setHeaderCenterText("");   //页眉居中内容
            def.setFooterLeftText(""); 		// 页脚居左内容
            def.setFooterCenterText("共&S页 第&P页 打印日期:&D");//页脚居中内容 用&S,&P,&D取代 总页码 页码 和 日期
            def.setFooterRightText("");		// 页脚居右内容
            def.setColNumber(0);                 //横向排列
            //纸张大小参数
            def.setPageSize(0);
            def.setBeginText(""); ;			//开始语
            def.setEndText("");					// 结束语
            def.setReportType(0);//报表类型
            def.setGroupItems("");//分组项目
            def.setRowItems("");//行项目
            def.setColItems("");//列项目
            def.setTempUrl("");//模板路径
            def.setTitle("学生欠费信息");

            // This Session key is the same string passed as reportID in the URL opened next, and
            // the two must match for doPrint.aspx to find the definition.
            Session["wjxstjReport"] = def;
            
            // The startup script runs when the postback response loads and opens the report in a
            // separate browser window.
            this.Page.RegisterStartupScript("1", "<script language=javascript>window.open('" + UrlBase + "/BelbedorReport/doPrint.aspx?reportID=wjxstjReport')</script>");
        
        }
    }


}
