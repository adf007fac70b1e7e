/*
 * Lists students who hold a graduation certificate number, filtered by student category,
 * department/major, grade and a student-number range, and exports the listed grid to a CSV file.
 * Search controls and text boxes feed BindGrid, which builds one SQL query, runs it and binds the
 * result to dgData. The export link writes every grid row to a server-side .csv file. It returns a
 * script that opens a download page, and that script is written into the response.
 */
using System;
using System.Data;

namespace Gmis.Graduation
{
    public class GraduationNumberPage : Nsoft.Common.PageBase
	{
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.WebControls.LinkButton lnkToExcel;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
        protected System.Web.UI.WebControls.TextBox txtjsxhSearch;
        protected System.Web.UI.WebControls.TextBox txtksxhSearch;

        protected SearchYxZy SearchYxZy1;
        protected SearchNj SearchNj1;
        protected SearchStudentCategory SearchXlsXslb1;

        /// <summary>
        /// Binding happens only on the first request. Postbacks keep the grid and drop-downs from
        /// view state until a search or export handler runs.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                BindGrid();
                BindDept();
            }


        }

        private void BindDept()
        {
            SearchXlsXslb1.BindDrop(true);

            this.SearchYxZy1.BindDrop(true);
            SearchNj1.BindDrop(true);
        }

        /// <summary>
        /// The query is assembled as one string, and each filter is appended as an AND clause after
        /// the always-true "where 1=1", so any subset of filters can be added in any order.
        /// </summary>
        private void BindGrid()
        {
            string sSql="select a.byzh,a.xh,a.xm,c.mc zymc,d.dsxm,a.rxrq, " + 
                " isnull(xsmc,'')yx, "+
                " case isnull(a.byzh,'') when '' then '未分配' else '己分配:'+a.byzh "+
                "end sffp "+ 
            "from xj a left join py_xs b on a.yxsh=b.xsbh left join py_zy c on a.zydm=c.zydm left join xk_dsxx d on a.dsbh=d.dsbh where 1=1";

            // A filter is added only when its control value is non-empty. An empty selection
            // therefore means no restriction on that field.
            if (SearchXlsXslb1.xslbValue != "") sSql = sSql + " and xslb='" + SearchXlsXslb1.xslbValue + "'";
            if (this.SearchYxZy1.yxValue != "") sSql = sSql + " and a.yxsh='" + this.SearchYxZy1.yxValue + "'";
            if (this.SearchYxZy1.zyValue != "") sSql = sSql + " and a.zydm='" + this.SearchYxZy1.zyValue + "'";
            if (SearchNj1.njValue != "") sSql = sSql + " and a.nj='" + SearchNj1.njValue + "'";
            // The start and end student numbers are compared as strings, so "2019" through "2020"
            // also matches "20195". Single quotes are doubled so the typed text stays inside the
            // SQL literal.
            if (txtksxhSearch.Text.Trim() != "") sSql = sSql + " and a.xh>='" + txtksxhSearch.Text.Replace("'", "''") + "'";
            if (txtjsxhSearch.Text.Trim() != "") sSql = sSql + " and a.xh<='" + txtjsxhSearch.Text.Replace("'", "''") + "'";
            // Requiring byzh<>'' keeps only rows that have a certificate number. NULL values also
            // fail this comparison and are dropped.
            sSql += " and a.yxsh=b.xsbh and byzh<>'' order by a.xh ";
            
            System.Data.DataTable dtTemp = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, sSql).Tables[0];
            // The count label shows the total number of rows returned, not the rows on the current
            // grid page.
            lblNum.Text = "(共:" + dtTemp.Rows.Count.ToString() + "人)";
            this.dgData.DataSource = dtTemp.DefaultView;
            dgData.DataBind();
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
            this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
            this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

        private void LinkButton1_Click(object sender, System.EventArgs e)
        {
            BindGrid();
        }

        #region csvFileExport
        /// <summary>
        /// Exports columns iFromCol..iToCol (inclusive) of every grid item as comma-joined cell
        /// text, with the header row first. Cell text is written as is, without quoting.
        /// </summary>
        public string ExportDvToCsvFile(System.Web.UI.WebControls.DataGrid dgdData, int iFromCol, int iToCol, string sFileName)
        {
            System.IO.StreamWriter objStreamWriter;
            string strFileurl = "";
            string strLine = "";
            string strReadUrl;
            // The paging setting is remembered so it can be restored after the full, unpaged
            // rebind used for export.
            bool bll = dgdData.AllowPaging;
            if (dgdData.AllowPaging)
            {
                dgdData.AllowPaging = false;
                dgdData.DataBind();
            }

            strFileurl = "/Gmis/Graduation/uploadfiles/";
            if (!System.IO.Directory.Exists(Server.MapPath(strFileurl)))
                System.IO.Directory.CreateDirectory(Server.MapPath(strFileurl));
            strFileurl = strFileurl + sFileName + ".csv";
            strReadUrl = Server.MapPath(strFileurl);
            // Passing false overwrites any existing file of the same name, and the text is written
            // in the system's default ANSI encoding.
            objStreamWriter = new System.IO.StreamWriter(strReadUrl, false, System.Text.Encoding.Default);

            int i;
            for (int j = iFromCol; j <= iToCol; j++)
                strLine += dgdData.Columns[j].HeaderText + ",";
            // Each line ends with an extra comma, which is dropped here. For example, headers A,
            // B, C build "A,B,C," and become "A,B,C".
            strLine = strLine.Substring(0, strLine.Length - 1);
            objStreamWriter.WriteLine(strLine);
            for (i = 0; i < dgdData.Items.Count; i++)
            {
                strLine = "";
                for (int j = iFromCol; j <= iToCol; j++)
                    if (dgdData.Items[i].Cells[j].Text != "&nbsp;")
                        strLine = strLine + dgdData.Items[i].Cells[j].Text + ",";
                    else
                        strLine = strLine + ",";
                strLine = strLine.Substring(0, strLine.Length - 1);
                objStreamWriter.WriteLine(strLine);
            }
            objStreamWriter.Close();
            // The returned string is a script tag that opens exportfile.aspx with the relative
            // file path and the download name.
            strFileurl = "../exportfile.aspx?url=" + strFileurl + "&filename=" + sFileName + ".csv";
            strFileurl = "<script language=javascript>window.open('" + strFileurl + "')</script>";
            if (bll)
            {
                dgdData.AllowPaging = true;
                dgdData.DataBind();
            }
            return strFileurl;

        }
        #endregion

        #region 
        private void lnkToExcel_Click(object sender, System.EventArgs e)
        {
            // All grid columns are exported. The file name is the selected category's text
            // followed by a fixed suffix.
            Response.Write(ExportDvToCsvFile(this.dgData, 0, this.dgData.Columns.Count - 1, this.SearchXlsXslb1.xslbText + "毕业证书号"));

        }
        #endregion

        #region 判断
        /// <summary>
        /// Clicking the search image re-runs the query with the current filter values.
        /// </summary>
        private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindGrid();
        }
        #endregion
 
    }
}
