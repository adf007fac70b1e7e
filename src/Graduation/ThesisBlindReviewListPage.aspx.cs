/*
 * Lists the rows of the p_xwlwmsbsb_proc stored procedure for a date range typed into two boxes,
 * and can pass the same rows to a print report. Page_Load does nothing, so the grid fills only
 * when Image2 is clicked or a page or sort link calls BindData, which reruns the procedure each
 * time. The current page and sort live in Session under "page" and "bydbmssbsort"; handlers write
 * them before calling BindData. The export through Linkbutton1 fetches the rows again with
 * GetTable, describes each grid column for the report and leaves the result in Session for the
 * print window.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using GmisData;
using System.Collections;
using NsoftReport;
using Nsoft.Common;

namespace Gmis.Graduation
{
    /// <summary>
    /// ThesisBlindReviewListPage 的摘要说明。
    /// </summary>
    public class ThesisBlindReviewListPage:Nsoft.Common.PageBase
	{
       
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected SearchNj SearchNj1;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.TextBox txtjzrq;
		protected System.Web.UI.WebControls.TextBox txtksrq;
		protected SearchYx SearchYx1;
		private void Page_Load(object sender, System.EventArgs e)
		{	
			
		}

	
		private void BindData(){
           
            DataTable dt;
            System.Data.SqlClient.SqlParameter[] parm = new System.Data.SqlClient.SqlParameter[2];
            parm[0] = new System.Data.SqlClient.SqlParameter("@qsrq", System.Data.SqlDbType.VarChar);
            parm[1] = new System.Data.SqlClient.SqlParameter("@jzrq", System.Data.SqlDbType.VarChar);

            // Both dates are required; an empty box shows a message and returns without touching
            // the grid.
            if (txtksrq.Text == "")
            {
                PageCtrl.ShowMessage(this, "开始日期不能为空！");
                return;
            }
            if (txtjzrq.Text == "")
            {
                PageCtrl.ShowMessage(this, "截止日期不能为空！");
                return;
            }
            // Each date is reformatted as a four-digit year followed by two-digit month and day
            // with no separators and sent as VarChar; text that DateTime.Parse cannot read throws
            // a FormatException instead of showing a message.
            parm[0].Value = DateTime.Parse(txtksrq.Text).ToString("yyyyMMdd");

			parm[1].Value=DateTime.Parse(txtjzrq.Text).ToString("yyyyMMdd");
    
            dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.StoredProcedure, "p_xwlwmsbsb_proc", parm).Tables[0];

            // The count covers every row returned, not only the rows on the current page.
            lblNum.Text = "(共：" + dt.Rows.Count + "条)";
			
			// CurrentPageIndex is zero-based. The page number lives in Session["page"] and a new
			// search sets it back to the first page.
			dgData.CurrentPageIndex=int.Parse((PageBase.ts.IsNull(this.Session["page"],"0")).ToString());
			// An empty sort string leaves the rows in the procedure's order, and a value ending in
			// " desc" from the sort handler sorts descending.
			dt.DefaultView.Sort=(PageBase.ts.IsNull(this.Session["bydbmssbsort"],"")).ToString();
			dgData.DataSource=dt.DefaultView;
			dgData.DataBind();
			
		}

        /// <summary>
        /// Runs the same procedure with the same date conversion as BindData but without the
        /// empty-box checks, so an empty date box makes DateTime.Parse throw; the result is the
        /// full list, unpaged and unsorted.
        /// </summary>
        public DataTable GetTable()
        {
            System.Data.SqlClient.SqlParameter[] parm = new System.Data.SqlClient.SqlParameter[2];
            parm[0] = new System.Data.SqlClient.SqlParameter("@qsrq", System.Data.SqlDbType.VarChar);
            parm[1] = new System.Data.SqlClient.SqlParameter("@jzrq", System.Data.SqlDbType.VarChar);
            parm[0].Value = DateTime.Parse(txtksrq.Text).ToString("yyyyMMdd");

            parm[1].Value = DateTime.Parse(txtjzrq.Text).ToString("yyyyMMdd");
            DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.StoredProcedure, "p_xwlwmsbsb_proc", parm).Tables[0];
            return dt;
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.Image2.ServerClick+=new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			this.Session["page"]=0;
			BindData();
		}


		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The new index is stored before rebinding because BindData takes the page from
			// Session, not from the event.
			this.Session["page"]=e.NewPageIndex;
			BindData(); 
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			//绑定鼠标滑过变色
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
		}

		
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice in a row flips the direction: with E stored, clicking
			// E stores "E desc"; clicking E again finds "E desc" differs from E and stores E
			// again. The page index is left as it is.
			if ((PageBase.ts.IsNull(this.Session["bydbmssbsort"],"")).ToString()==e.SortExpression)
			{
				this.Session["bydbmssbsort"]=e.SortExpression+" desc";
			}
			else
			{
				this.Session["bydbmssbsort"]=e.SortExpression;
			}
			
			BindData();
		}

		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Resetting the stored page keeps a new search from opening on a page number the new
			// results may not reach.
			this.Session["page"]=0;
			BindData();
		}

		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
           
            QueryDefBean bean = new QueryDefBean();
            ArrayList arrylist = new ArrayList();
            ArrayList arraylist = new ArrayList();
            DataTable dt = GetTable();
            arrylist.Add(dt);
            // Widths are taken by column position, so the grid can have at most 16 columns before
            // widthArray[i] goes out of range.
            int[] widthArray = { 10, 15, 10, 20, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10 };

            for (int i = 0; i < dgData.Columns.Count; i++)
            {
                QueryDataItemBean item = new QueryDataItemBean();
                // Each grid column has to be a BoundColumn whose DataField names a column of the
                // procedure's result; any other column type fails the cast and an unknown field
                // fails the type lookup.
                BoundColumn col = (BoundColumn)dgData.Columns[i];
                item.setItemID(0);
                item.setItemName(col.DataField);
                item.setLabel(col.HeaderText);
                Type type = dt.Columns[col.DataField.ToString()].DataType;

                // Integer, double and decimal columns get data type 2, and all others, dates and
                // text included, get 12.
                switch (type.ToString())
                {
                    case "System.Int16":
                    case "System.Int32":
                    case "System.Int64":
                    case "System.Double":
                    case "System.Decimal":
                        item.setDataType(2);
                        break;
                    default:
                        item.setDataType(12);
                        break;
                }
                item.setDisplayWidth(widthArray[i]);
                item.setDisplayMask("");

                // A column bound to GPICKLIST is sent as hidden; all others are visible.
                if (col.DataField.Equals("GPICKLIST"))
                {
                    item.setVisible(false);
                }
                else
                {
                    item.setVisible(true);
                }
               
                arraylist.Add(item);
            }
            bean.setDataItems(arraylist);
            bean.setResultSets(arrylist);
            QueryModule module = new QueryModule();
            // dataToArray is called after the items and result set are attached, and the bean it
            // returns is the one configured below.
            bean = module.dataToArray(bean);
            bean.setQueryName(Nsoft.Common.PageBase.ApplicationTitle.ToString() + "研究生学位论文盲审报送表");
            bean.setQueryType(1);
            bean.setPrintPara("1,45,true");
            bean.setHeaderLeftText("开始日期：" + txtksrq.Text.Trim() + " 截止日期：" + txtjzrq.Text.Trim());
            bean.setHeaderCenterText("");
            bean.setFooterLeftText("");
            bean.setFooterCenterText("共&S页 第&P页 打印日期:&D");
            bean.setFooterRightText("");
            bean.setColNumber(0);
            bean.setPageSize(0);
            bean.setBeginText("");
            bean.setEndText("");
            bean.setReportType(0);
            bean.setGroupItems("");
            bean.setRowItems("");
            bean.setColItems("");
            bean.setTempUrl("");
            bean.setTitle("学历生成绩列表");
           
            // The report definition is passed through Session, and the reportID in the script's
            // URL is the same string as this session key.
            this.Session["wjxstjReport"] = bean;
            this.Page.RegisterStartupScript("1", "<script language=javascript>window.open('" + Nsoft.Common.PageBase.UrlBase + "/NsoftReport/doPrint.aspx?reportID=wjxstjReport')</script>");

		}

	}
}
