/*
 * Marks students as in arrears from an uploaded file. The user uploads an Access (MDB), DBF, XLS
 * or XML file, and its first table is read into a DataSet. Then, in one transaction, the qfbj flag
 * on every xj row is reset and set to '1' for each xh listed in the file. btnInsert_Click runs the
 * steps in order: extension check, UploadFile (which fills sUploadPath and returns the name stored
 * in sFileName), DataImp, and finally BindData, which shows flagged students whose status is '1'.
 * Grid paging re-runs the same query for the new page.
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

	public class StudentArrearsImportPage : Nsoft.Common.PageBase
	{
        protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
        protected System.Web.UI.WebControls.TextBox yearBox;
        protected Infragistics.WebUI.UltraWebGrid.UltraWebGrid dgData1;
        protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
        /// <summary>
        /// Relative upload folder written by UploadFile and mapped again by DataImp; a new page
        /// object is built per request, so it is empty unless an upload ran earlier in the same
        /// postback.
        /// </summary>
        protected string sUploadPath="";
        /// <summary>
        /// Bare file name returned by UploadFile; DataImp picks the reader from its last three
        /// characters.
        /// </summary>
        protected string sFileName="";
        protected System.Web.UI.WebControls.LinkButton cmdExit;
        protected System.Web.UI.WebControls.ImageButton btnInsert;
        protected System.Web.UI.WebControls.ImageButton btnClear;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
                // Filled only on the first request, so on later postbacks the text box keeps
                // whatever the user typed.
                this.yearBox.Text = System.DateTime.Now.ToString("yyyy");
                BindDrop();
            }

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
        private void BindDrop()
        {
        }
        /// <summary>
        /// Either returns true or throws; callers never see false, so failure reaches
        /// btnInsert_Click only as an exception.
        /// </summary>
        private bool DataImp()
        {
            string sFile = sFileName;
            string nf = this.yearBox.Text;
            // The type is the last three characters uppercased, e.g. "list.xls" gives "XLS"; a
            // name shorter than three characters makes Substring throw.
            string sType = sFile.Substring(sFile.Length - 3, 3).ToUpper();
            string sPath = Server.MapPath(sUploadPath);
            string sErrMsg = "";
            DataSet dsTmpXls = new DataSet();

            if (sType == "MDB")
            {
                // The Access reader receives the combined folder-and-file path, while the DBF, XLS
                // and XML readers receive the folder and the file name separately.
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
            // One connection and one transaction cover the reset and the re-flagging, so both
            // commit or roll back together.
            SqlConnection oCon = new SqlConnection(DbConfig.GetSetting());
            oCon.Open();

            SqlTransaction oTran = oCon.BeginTransaction();

            try
            {                
                SqlCommand oCmd = new SqlCommand("", oCon, oTran);
                SqlCommand ocmd1 = new SqlCommand("", oCon, oTran);

                string sqlexcute1;

                // Clearing every flag first means that after a commit only students in the current
                // file carry qfbj='1'; earlier imports are replaced, not merged.
                sqlexcute1 = " update xj set qfbj='0'";
                ocmd1.CommandText = sqlexcute1;
                ocmd1.ExecuteNonQuery();

                oCmd.CommandText = " update xj set qfbj='1' where xh=@xh";
                // Only the first converted table is read, and each row needs an "xh" column; a
                // duplicated xh just updates the same rows again.
                for (int i = 0; i < dsTmpXls.Tables[0].Rows.Count; i++)
                {
                    // The one command keeps its text and gets a fresh @xh for each row.
                    oCmd.Parameters.Clear();
                    oCmd.Parameters.AddWithValue("@xh", dsTmpXls.Tables[0].Rows[i]["xh"].ToString());
                    oCmd.ExecuteNonQuery();
                }
            }
            catch(Exception ex)
            {
                // Any exception in the try stops the remaining updates, and its message becomes
                // the error text that decides rollback below.
                sErrMsg += ts.StringToAlert(ex.Message) + "<br>";
            }
            if (sErrMsg.Length == 0)//说明没有错误 提交事务，否则整个事务回滚
            {
                oTran.Commit();
                Page.RegisterStartupScript("1", "<script language=javascript>alert('导入成功');</script>");
            }
            else
            {
                // On failure the connection is closed and the collected text is thrown, so
                // btnInsert_Click shows it after its import-failed prefix.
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
                // A name posted as a full Windows path such as "C:\data\a.xls" is cut to its last
                // backslash segment, "a.xls"; Path.GetFileName then drops any leading folder part
                // that remains.
                sFile = sFile.Split('\\')[sFile.Split('\\').Length - 1];
                sFile = Path.GetFileName(sFile);
                int lFileSize = upFile.PostedFile.ContentLength;
                string sType = upFile.PostedFile.ContentType;
                // Every upload from this page goes to the same fixed "./uploadfiles/123/" folder.
                string sPath = "./uploadfiles/"+123+"/";
                // Kept relative so DataImp can map it to a physical path again with
                // Server.MapPath.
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
            string sqlText ;
            // The faculty and major names come from correlated subqueries; the major id is the
            // first character of xsfl followed by zydm.
            sqlText = 
                " select xh,xm,xb," +
                "yxmc=(select xsmc from py_xs where xsbh=xj.yxsh),"+
                "zymc=(select  zymc from v_zy where id=left(xj.xsfl,1)+xj.zydm) "+
                " from xj  where qfbj='1'"+
                "and status='1'" +
                " order by xh ";
            DataSet oDs = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sqlText);
            this.dgData1.DataSource = oDs.Tables[0].DefaultView;
            this.dgData1.DataBind();
        }

        private void dgData1_PageIndexChanged(object sender, Infragistics.WebUI.UltraWebGrid.PageEventArgs e)
        {
            // The new page index is set before rebinding, so the grid is refilled from the
            // database and then shows that page.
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
                // The extension is checked on the client-side file name before anything is saved,
                // so a rejected file is never written to disk.
                string sT = upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length - 3, 3).ToUpper();
                if (sT != "DBF" && sT != "XLS" && sT != "MDB" && sT != "XML")
                {
                    PageCtrl.ShowMessage(this, "请选择正确的ACCESS/EXCEL/DBF/XML文件!");
                    return;
                }
                // Must run before DataImp, because it sets sUploadPath and supplies the name
                // DataImp reads.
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

        }
	}
}
