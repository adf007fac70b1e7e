/*
 * Shows a statistics table from the stored procedure p_xwlwmsqktjb_proc, lets an edited grid row
 * save up to three scores back to db_xswsjlb, and prints the same table as a report. On first load
 * BindDrop fills the college, grade and year filters. The query button, a grade change and each
 * degree-type radio all call BindData, which calls GetDataTable with the current filters. The grid
 * page index is read from Session["page"]. The print link runs GetDataTable again and passes a
 * report definition to the report page through Session["lwwstjReport"].
 */
using System;
using System.Collections;

using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using System.Data;
using System.Drawing;
using System.Data.SqlClient;
using GmisData;
using Nsoft.Common;
using NsoftReport;


namespace Gmis.Graduation
{
	public class BlindReviewStatsPage : PageBase
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected Gmis.SearchYxZy SearchYxZy1;
		protected System.Web.UI.WebControls.TextBox StudentIdTextBox;
		protected System.Web.UI.WebControls.Label ScoreTitleLabel;
		protected System.Web.UI.WebControls.Label ScoreLabel;
		protected Gmis.SearchYx SearchYx1;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.RadioButton DegreeTypeRadio2;
		protected System.Web.UI.WebControls.RadioButton DegreeTypeRadio3;
		protected System.Web.UI.WebControls.RadioButton DegreeTypeRadio1;
		protected System.Web.UI.WebControls.DropDownList GradeDropDown;
		protected System.Web.UI.WebControls.DropDownList YearDropDown;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected Gmis.SearchNj SearchNj1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Filters are filled only on the first request, so a postback keeps the user's
			// selections and view state instead of resetting them.
			if (!Page.IsPostBack) this.BindDrop();
		}
	    private void BindDrop()
	    {
           SearchYx1.BindDrop(true);
            //年级
            GradeDropDown.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct nj from xj where xh in(select xh from db_xswsjlb)");
            GradeDropDown.DataTextField="nj";
            GradeDropDown.DataValueField="nj";
            GradeDropDown.DataBind();
            // The leading item has an empty value, which GetDataTable treats as "all grades" by
            // sending "%" instead.
            GradeDropDown.Items.Insert(0, new ListItem("--请选择--", ""));

            // The year list gets no blank item, so its first year is selected by default and is
            // always sent to the procedure.
            YearDropDown.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct nd from db_xswsjlb");
            YearDropDown.DataTextField="nd";
            YearDropDown.DataValueField="nd";
            YearDropDown.DataBind();
	    }
		/// <summary>
		/// Binds the grid to the current filter results, keeping the page index saved in
		/// Session["page"] (default 0).
		/// </summary>
		private void BindData()
		{

			DataView dv = this.GetDataTable().DefaultView ;

			
			dgData.CurrentPageIndex =int.Parse(ts.IsNull(Session["page"],"0").ToString());
			dgData.PageSize =int.Parse(sPageSize);
			dgData.DataSource =dv;
			// If the saved page index is past the end of the new result, DataBind throws. For
			// example, page index 5 against a result with three pages is retried at index 2, the
			// last page.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}
	    /// <summary>
	    /// Runs the statistics procedure with four string parameters built from the filter controls
	    /// and returns its first result table. BindData and the print handler both use it, so both
	    /// see the same rows.
	    /// </summary>
	    private DataTable GetDataTable()
	    {
	        string xsfl="";
            // The checks run in order, so if several radios are checked the last match wins. If
            // none is checked, @xsfl is sent as an empty string.
            if (DegreeTypeRadio1.Checked)
	            xsfl="10";
            if(DegreeTypeRadio2.Checked)
                xsfl="20";
            if (DegreeTypeRadio3.Checked)
                xsfl="11";

            SqlParameter[] param = {
                                
                                        new SqlParameter("@nd", SqlDbType.VarChar),
                                        new SqlParameter("@yxsh", SqlDbType.VarChar),
                                        new SqlParameter("@nj", SqlDbType.VarChar),
                                        new SqlParameter("@xsfl", SqlDbType.VarChar)

            };
            param[0].Value = this.YearDropDown.SelectedValue;
            // An empty college or grade filter is sent as "%" rather than an empty string.
            if(SearchYx1.yxValue!="")
                param[1].Value = this.SearchYx1.yxValue;
            else
                param[1].Value = "%";

            if(GradeDropDown.SelectedValue!="")
                param[2].Value = GradeDropDown.SelectedValue;
            else
                param[2].Value = "%";

            param[3].Value =xsfl;


            DataTable dtj = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.StoredProcedure, "p_xwlwmsqktjb_proc", param).Tables[0];
            return dtj;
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
            this.GradeDropDown.SelectedIndexChanged+=new EventHandler(drpnd_SelectedIndexChanged);
            this.DegreeTypeRadio1.CheckedChanged+=new EventHandler(droxslb1_CheckedChanged);
            this.DegreeTypeRadio3.CheckedChanged+=new EventHandler(droxslb3_CheckedChanged);
            this.DegreeTypeRadio2.CheckedChanged+=new EventHandler(droxslb2_CheckedChanged);
            this.Linkbutton1.Click+=new EventHandler(Linkbutton1_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);

			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			this.BindData();

		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have a negative ItemIndex, so only data rows get the
			// hover highlight.
			if (e.Item.ItemIndex < 0)
			{		
				return;
			}
			e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
			e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.BindData();

		}

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
		    // A row whose first cell reads "合计" is treated as a total row: its second cell is
		    // blanked and the row is shown in bold.
		    if(e.Item.Cells[0].Text=="合计")
            {
                e.Item.Cells[1].Text="";
                e.Item.Font.Bold=true;
            }

        }

        /// <summary>
        /// Saves the edit row's three score slots for the student whose key is in cell 1. Slots 1
        /// to 3 pair txtcjN, drpdbjlN and chkecssN with labels lblssdw4 to lblssdw6, and each
        /// label's text is the wsdwdm that picks the target row.
        /// </summary>
        private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
        {
            string xh = e.Item.Cells[1].Text;
            Label lblssdw4 = (Label)e.Item.FindControl("lblssdw4");
            Label lblssdw5 = (Label)e.Item.FindControl("lblssdw5");
            Label lblssdw6 = (Label)e.Item.FindControl("lblssdw6");

            TextBox txtcj1 = (TextBox)e.Item.FindControl("txtcj1");
            TextBox txtcj2 = (TextBox)e.Item.FindControl("txtcj2");
            TextBox txtcj3 = (TextBox)e.Item.FindControl("txtcj3");

            DropDownList drpdbjl1 = (DropDownList)e.Item.FindControl("drpdbjl1");
            DropDownList drpdbjl2 = (DropDownList)e.Item.FindControl("drpdbjl2");
            DropDownList drpdbjl3 = (DropDownList)e.Item.FindControl("drpdbjl3");

            CheckBox chkecss1 = (CheckBox)e.Item.FindControl("chkecss1");
            CheckBox chkecss2 = (CheckBox)e.Item.FindControl("chkecss2");
            CheckBox chkecss3 = (CheckBox)e.Item.FindControl("chkecss3");

            // If any of the twelve controls is missing, nothing is written, but the success
            // message below is still shown.
            if (lblssdw4 != null && lblssdw5 != null && lblssdw6 != null && txtcj1 != null && txtcj2 != null && txtcj3 != null && drpdbjl1 != null && drpdbjl2 != null && drpdbjl3 != null && chkecss1 != null && chkecss2 != null && chkecss3 != null)
            {
                string sfzcss = "0";
                // A slot is written only when both its score box and its label are non-empty.
                // Slots are saved one at a time, so a bad score in slot 2 returns after slot 1 has
                // already been updated.
                if (txtcj1.Text.Trim() != "" && lblssdw4.Text.Trim() != "")
                {
                    if (!this.ReturnInt(txtcj1.Text))
                    {
                        PageCtrl.ShowMessage(this, "请输入正确的成绩数值!");
                        return;
                    }
                    // sfzcss is set to "1" or "0" in every slot, so one slot's checkbox value
                    // never carries over into the next.
                    if (chkecss1.Checked)
                        sfzcss = "1";
                    else
                        sfzcss = "0";
                    // Each write also sets wcbj to '1' for the matching student and unit row.
                    SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "update db_xswsjlb set wslwcj=@wslwcj,sftydb=@sftydb,sfzcss=@sfzcss,wcbj='1' where xh=@xh and wsdwdm=@wsdwdm", new SqlParameter[] {
                        new SqlParameter("@wslwcj",txtcj1.Text),
                        new SqlParameter("@sftydb",drpdbjl1.SelectedValue),
                        new SqlParameter("@sfzcss",sfzcss),
                        new SqlParameter("@xh",xh),
                        new SqlParameter("@wsdwdm",lblssdw4.Text)
                    });
                }
                if (txtcj2.Text.Trim() != "" && lblssdw5.Text.Trim() != "")
                {
                    if (!this.ReturnInt(txtcj2.Text))
                    {
                        PageCtrl.ShowMessage(this, "请输入正确的成绩数值!");
                        return;
                    }
                    if (chkecss2.Checked)
                        sfzcss = "1";
                    else
                        sfzcss = "0";
                    SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "update db_xswsjlb set wslwcj=@wslwcj,sftydb=@sftydb,sfzcss=@sfzcss,wcbj='1' where xh=@xh and wsdwdm=@wsdwdm", new SqlParameter[] {
                        new SqlParameter("@wslwcj",txtcj2.Text),
                        new SqlParameter("@sftydb",drpdbjl2.SelectedValue),
                        new SqlParameter("@sfzcss",sfzcss),
                        new SqlParameter("@xh",xh),
                        new SqlParameter("@wsdwdm",lblssdw5.Text)
                    });
                }
                if (txtcj3.Text.Trim() != "" && lblssdw6.Text.Trim() != "")
                {
                    if (!this.ReturnInt(txtcj3.Text))
                    {
                        PageCtrl.ShowMessage(this, "请输入正确的成绩数值!");
                        return;
                    }
                    if (chkecss3.Checked)
                        sfzcss = "1";
                    else
                        sfzcss = "0";
                    SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "update db_xswsjlb set wslwcj=@wslwcj,sftydb=@sftydb,sfzcss=@sfzcss,wcbj='1' where xh=@xh and wsdwdm=@wsdwdm", new SqlParameter[] {
                        new SqlParameter("@wslwcj",txtcj3.Text),
                        new SqlParameter("@sftydb",drpdbjl3.SelectedValue),
                        new SqlParameter("@sfzcss",sfzcss),
                        new SqlParameter("@xh",xh),
                        new SqlParameter("@wsdwdm",lblssdw6.Text)
                    });
                }
            }
            PageCtrl.ShowMessage(this, "保存成功!");
        }
        /// <summary>
        /// Returns true when the text parses as an Int32. For example, "85" and " 85 " give true,
        /// while "85.5", "abc", text too large for Int32 and null give false.
        /// </summary>
        private bool ReturnInt(string Value)
        {
            bool flag = true;
            try
            {
                int value = int.Parse(Value);
            }
            catch 
            {

                flag = false;
            }
            return flag;
        }

        private void drpnd_SelectedIndexChanged(object sender, EventArgs e)
        {
            BindData();
        }

        private void droxslb1_CheckedChanged(object sender, EventArgs e)
        {
            BindData();
        }

        private void droxslb3_CheckedChanged(object sender, EventArgs e)
        {
            BindData();

        }

        private void droxslb2_CheckedChanged(object sender, EventArgs e)
        {
            BindData();

        }

        /// <summary>
        /// Builds a NsoftReport query definition from the grid's bound columns and a fresh copy of
        /// the data, stores it in Session, and opens doPrint.aspx in a new window.
        /// </summary>
        private void Linkbutton1_Click(object sender, EventArgs e)
        {
            //打印报表
            QueryDefBean query = new QueryDefBean();
            ArrayList resultset = new ArrayList();
            ArrayList dataitems = new ArrayList();

            // The data comes from running the query again with the current filters, not from the
            // grid, so all rows are included, not just the current page.
            DataTable dt = GetDataTable();//要输出的表
            resultset.Add(dt);

            // There are ten display widths, so dgData must have no more than ten bound columns or
            // the widths lookup throws. The first bound column is given 20 and the others 10.
            int[] widths = new int[10] {20,10,10,10,10,10,10,10,10,10};
            for (int i = 0; i < this.dgData.Columns.Count ; i++)
            {
                QueryDataItemBean queryItem = new QueryDataItemBean();
                DataGridColumn dc = this.dgData.Columns[i];
                // Only bound columns go into the report; template and button columns are skipped.
                BoundColumn bc = dc as BoundColumn;
                if (bc == null)
                    continue;
                queryItem.setItemID(0);
                queryItem.setItemName(bc.DataField);
                queryItem.setLabel(bc.HeaderText);

                // Each bound column's DataField must exist in the procedure's result. Otherwise
                // the indexer returns null and reading DataType throws.
                Type dataType = dt.Columns[bc.DataField.ToString()].DataType;
                // Int16, Int32, Int64, Double and Decimal columns all get data type 2. Every other
                // type gets 12.
                switch (dataType.ToString())
                {
                    case "System.Int16":
                        queryItem.setDataType(2);
                        break;
                    case "System.Int32":
                        queryItem.setDataType(2);
                        break;
                    case "System.Int64":
                        queryItem.setDataType(2);
                        break;
                    case "System.Double":
                        queryItem.setDataType(2);
                        break;
                    case "System.Decimal":
                        queryItem.setDataType(2);
                        break;
                    default:
                        queryItem.setDataType(12);
                        break;
                }
                // dataitems.Count counts only the bound columns added so far, so skipped columns
                // do not shift which width a column receives.
                queryItem.setDisplayWidth(widths[dataitems.Count]);
                queryItem.setDisplayMask("");					//日期、实数格式
                // A column bound to GPICKLIST is kept in the definition but marked not visible.
                if (bc.DataField.Equals("GPICKLIST"))
                    queryItem.setVisible(false);
                else
                    queryItem.setVisible(true);
                dataitems.Add(queryItem);
            }
            query.setDataItems(dataitems);
            query.setResultSets(resultset);

            // 打印前根据参数再对设计好的打印模板变换一下
            NsoftReport.QueryModule qm = new NsoftReport.QueryModule();
            query = qm.dataToArray(query);

            //标题与格式
            string xsfl="";
	        // The degree label appears only in the report title. These checks run in a different
	        // order from GetDataTable's, and an unchecked set leaves the label empty.
	        if (DegreeTypeRadio1.Checked)
	            xsfl="学历硕士";
            if (DegreeTypeRadio3.Checked)
                xsfl="学历博士";
            if(DegreeTypeRadio2.Checked)
                xsfl="非学历硕士";


            // The title is the selected year, then ApplicationTitle, then the degree label, then a
            // fixed suffix.
            query.setQueryName(this.YearDropDown.SelectedValue + ApplicationTitle.ToString()+xsfl.ToString()+"研究生学位论文盲审情况统计表");
            query.setQueryType(1);
            query.setPrintPara("1,45,true");

            query.setHeaderCenterText("");

            query.setFooterLeftText("");
            query.setFooterCenterText("共&S页 第&P页 打印日期:&D");
            query.setFooterRightText("");

            query.setColNumber(0);
            query.setPageSize(0);
            query.setBeginText("");
            query.setEndText("");
            query.setReportType(0);
            query.setGroupItems("");
            query.setRowItems("");
            query.setColItems("");
            query.setTempUrl("");

            // The Session key must match the reportID in the URL opened below, so doPrint.aspx can
            // find this definition.
            Session["lwwstjReport"] = query;
            this.Page.RegisterStartupScript("1", "<script language=javascript>window.open('" + UrlBase + "/NsoftReport/doPrint.aspx?reportID=lwwstjReport')</script>");
        }

	}
}
