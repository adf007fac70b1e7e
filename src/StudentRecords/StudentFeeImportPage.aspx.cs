/*
 * Imports fee payment records from an uploaded MDB, DBF, XLS or XML file into xj_xsjfjlb, one
 * insert per row of the file's first table. The grade chosen in gradeList decides both the upload
 * folder and the nd value stored on every inserted row. All inserts run in one transaction: errors
 * are collected per row with the row number and first-column key, and any error rolls back
 * everything and is thrown to btnInsert_Click. BindData shows the records for the selected grade,
 * paging rebinds them, and btnClear_Click deletes that grade's records before rebinding.
 */
namespace Gmis.StudentRecords
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
    using System.IO;
    using System.Data.SqlClient;
    using LogicLayer;
    using GmisData;
    using Nsoft.Common;
    using Infragistics.WebUI.UltraWebGrid;

	public class StudentFeeImportPage : Nsoft.Common.PageBase
	{
        protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
        protected Infragistics.WebUI.UltraWebGrid.UltraWebGrid dgData1;
        protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
        protected string sUploadPath="";
        protected string sFileName="";
        protected System.Web.UI.WebControls.LinkButton cmdExit;
        protected System.Web.UI.WebControls.ImageButton btnInsert;
        protected System.Web.UI.WebControls.DropDownList gradeList;
        protected System.Web.UI.WebControls.ImageButton btnClear;
        protected SearchYx SearchYx1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
                BindDrop();
            }

		}
        private void BindDrop()
        {
            // The grade values are the distinct xj.nj values in descending order, so with no
            // explicit selection the first item, the highest value, is the selected grade.
            gradeList.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select distinct nj from xj order by nj desc");
            gradeList.DataTextField = "nj";
            gradeList.DataValueField = "nj";
            this.gradeList.DataBind();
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
            this.btnInsert.Click += new System.Web.UI.ImageClickEventHandler(this.btnInsert_Click);
            this.btnClear.Click += new System.Web.UI.ImageClickEventHandler(this.btnClear_Click);
            this.cmdExit.Click += new System.EventHandler(this.cmdExit_Click);
            this.dgData1.PageIndexChanged += new Infragistics.WebUI.UltraWebGrid.PageIndexChangedEventHandler(this.dgData1_PageIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
        private bool DataImp()
        {
            string sFile = sFileName;
            string nj = this.gradeList.SelectedValue;
            string sType = sFile.Substring(sFile.Length - 3, 3).ToUpper();
            string sPath = Server.MapPath(sUploadPath);
            string sErrMsg = "";
            DataSet dsTmpXls = new DataSet();

            if (sType == "MDB")
            {
                // The Access reader receives the combined path; the other three readers receive
                // the folder and the file name separately.
                DbFileMapDataSet o1 = new DbFileMapDataSet(System.IO.Path.Combine(sPath, sFile), sFile, DbFileMapDataSet.TableType.Access);
                dsTmpXls = o1.Convert();
            }
            if (sType == "DBF")
            {
                DbFileMapDataSet o2 = new DbFileMapDataSet(sPath, sFile, DbFileMapDataSet.TableType.DBase);
                dsTmpXls = o2.Convert();
            }
            if (sType == "XLS")
            {
                DbFileMapDataSet o3 = new DbFileMapDataSet(sPath, sFile, DbFileMapDataSet.TableType.Excel);
                dsTmpXls = o3.Convert();
            }
            if (sType == "XML")
            {
                DbFileMapDataSet o3 = new DbFileMapDataSet(sPath, sFile, DbFileMapDataSet.TableType.XML);
                dsTmpXls = o3.Convert();
            }
            SqlConnection oCon = new SqlConnection(DbConfig.GetSetting());
            oCon.Open();

            // One transaction spans every row, so a partly failed file leaves no inserted rows
            // behind.
            SqlTransaction oTran = oCon.BeginTransaction();
            SqlCommand oCmd = new SqlCommand("", oCon, oTran);
            int rowo = 0;
            string tkey = "";

            // rowo counts data rows from 1 for error messages, so the third row of the table is
            // reported as row 3.
            foreach (DataRow dr in dsTmpXls.Tables[0].Rows)
            {
                tkey = "";
                string sqlText = "insert into xj_xsjfjlb ( ";
                string sqlvalue = " select ";                           
                rowo = rowo + 1;
                string sqlexcute = "";

                // The first column, which is bound to xh, serves only to identify the row in an
                // error message.
                tkey = dr[0].ToString();
                sqlText = sqlText + "xh,djh,fylb,fkfs,jfrq,jfje,nd,bz,sfjbx)";
                // Style 20 in CONVERT expects yyyy-mm-dd hh:mi:ss text, so a date cell whose
                // ToString gives another layout can make that row's insert fail.
                sqlvalue = sqlvalue + " @xh,@djh,@fylb,@fkfs,convert(datetime,@jfrq,20),@jfje,@nd,@bz,@sfjbx";
                sqlexcute = sqlText + sqlvalue;
                oCmd.CommandText = sqlexcute;
                oCmd.Parameters.Clear();
                // Columns are taken by position: 0 xh, 1 djh, 2 fylb, 3 fkfs, 4 jfrq, 5 jfje, 6
                // bz, 7 sfjbx. The file needs at least eight columns in this order, and its header
                // names are ignored.
                oCmd.Parameters.AddWithValue("@xh", dr[0].ToString());
                oCmd.Parameters.AddWithValue("@djh", dr[1].ToString());
                oCmd.Parameters.AddWithValue("@fylb", dr[2].ToString());
                oCmd.Parameters.AddWithValue("@fkfs", dr[3].ToString());
                oCmd.Parameters.AddWithValue("@jfrq", dr[4].ToString());
                oCmd.Parameters.AddWithValue("@jfje", dr[5].ToString());
                // nd comes from the grade list, not the file, so every row in one import gets the
                // same grade.
                oCmd.Parameters.AddWithValue("@nd", gradeList.SelectedValue);
                oCmd.Parameters.AddWithValue("@bz", dr[6].ToString());
                oCmd.Parameters.AddWithValue("@sfjbx", dr[7].ToString());

                // The try wraps a single row, so a failed insert is recorded and the loop goes on,
                // collecting every bad row before the commit decision.
                try
                {
                    oCmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    sErrMsg += ts.StringToAlert(ex.Message) + " 错误在第" + rowo.ToString() + "行,关键字：" + tkey + "'<br>";

                }
            }
            // A commit happens only if no row failed; one bad row rolls back all the inserts.
            if (sErrMsg.Length == 0)//说明没有错误 提交事务，否则整个事务回滚
            {
                oTran.Commit();
                Page.RegisterStartupScript("1", "<script language=javascript>alert('导入成功');</script>");
            }
            else
            {
                oTran.Rollback();
                oCon.Close();
                throw new Exception(sErrMsg);
            }
            oCon.Close();
            return true;
        }
        private string UploadFile()
        {
                
            if (upFile.PostedFile.ContentLength > 0)
            {
                string sFile = upFile.PostedFile.FileName;
                sFile = sFile.Split('\\')[sFile.Split('\\').Length - 1];
                sFile = Path.GetFileName(sFile);
                int lFileSize = upFile.PostedFile.ContentLength;
                string sType = upFile.PostedFile.ContentType;
                // The upload folder is named after the selected grade; a grade value of X gives
                // "./uploadfiles/X/".
                string sPath = "./uploadfiles/"+gradeList.SelectedValue+"/";
                this.sUploadPath = sPath;
                if (!System.IO.Directory.Exists(Server.MapPath(sPath)))
                {
                    System.IO.Directory.CreateDirectory(Server.MapPath(sPath));
                }
                sPath = Server.MapPath(sPath);
                upFile.PostedFile.SaveAs(sPath + "/" + sFile);
                return sFile;
            }
            return "";
        }

        private void BindData()
        {
            // Because DataImp stores the same grade value in nd, a fresh import shows up here as
            // long as the selection is unchanged.
            string sqlText = " select * from xj_xsjfjlb where "+
                            " nd=@nd "+
                            " order by xh ";
            DataSet oDs = new DataSet();
            // The adapter opens and closes its own connection during Fill.
            using (SqlDataAdapter oDa = new SqlDataAdapter(sqlText, DbConfig.GetSetting()))
            {
                oDa.SelectCommand.Parameters.AddWithValue("@nd", this.gradeList.SelectedValue);
                oDa.Fill(oDs);
            }
            this.dgData1.DataSource = oDs.Tables[0].DefaultView;
            this.dgData1.DataBind();
        }

        private void dgData1_PageIndexChanged(object sender, Infragistics.WebUI.UltraWebGrid.PageEventArgs e)
        {
            dgData1.DisplayLayout.Pager.CurrentPageIndex = e.NewPageIndex;
            BindData();
        }

        private void cmdExit_Click(object sender, EventArgs e)
        {
            Response.Redirect("../index.aspx");
        }
        private void btnInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (upFile.PostedFile.ContentLength > 0)
            {
                string sT = upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length - 3, 3).ToUpper();
                if (sT != "DBF" && sT != "XLS" && sT != "MDB" && sT != "XML")
                {
                    PageCtrl.ShowMessage(this, "请选择正确的ACCESS/EXCEL/DBF/XML文件!");
                    return;
                }
                // Must run before DataImp, since it sets sUploadPath and returns the saved name.
                sFileName = UploadFile();
                try
                {
                    // The try covers only the import and rebinding; an error while saving the
                    // upload leaves this handler uncaught.
                    if (DataImp())
                    {
                        BindData();
                    }
                }
                catch (Exception err)
                {
                    PageCtrl.ShowMessage(this, "导入失败：" + err.Message);
                }
            }
            else
            {
                PageCtrl.ShowMessage(this, "请选择上传的数据文件!");
            }
        }

        private void btnClear_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            string sqltext = "";
            string sYear = gradeList.SelectedValue;
            // "where 1=1" lets the optional condition be added with "and"; when SelectedValue is
            // empty, no condition is added and every xj_xsjfjlb row is deleted.
            sqltext = "delete from  xj_xsjfjlb where 1=1";
            if (this.gradeList.SelectedValue != "") sqltext = sqltext + " and nd=@nd";
            using (SqlConnection oCon = new SqlConnection(DbConfig.GetSetting()))
            {
                SqlCommand oCmd = new SqlCommand(sqltext, oCon);
                // The parameter is added in both cases but matters only when the nd condition was
                // appended.
                oCmd.Parameters.AddWithValue("@nd", this.gradeList.SelectedValue);
                oCon.Open();
                oCmd.ExecuteNonQuery();
            }
            // Rebinding shows the selected grade now without records.
            BindData();
        }
	}
}
