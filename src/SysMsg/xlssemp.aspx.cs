/*
 * Imports an uploaded Access, DBF, Excel or XML file into a staging table, lets the user check the
 * staged rows, and then moves them into the xj table. On upload, UploadFile saves the file under
 * uploadfiles/<year>/. DataImp then reads the file into a DataSet and, driven by the mapping rows
 * in dataimpetable for the action key, runs one parameterized insert per source row inside a
 * single transaction. BindData shows the staged rows in dgData1, while BindData1 runs a validation
 * procedure and pages its rows in dgData. The year and enrollment date boxes are the shared filter
 * for staging, clearing and transfer.
 */
using System;
using System.Data;
using System.Data.OleDb ;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Infragistics.WebUI.UltraWebGrid ;
using GmisData;
using LogicLayer;
using Belbedor.Common;
namespace Gmis.SysMsg
{
	/// <summary>
	/// xlssemp 的摘要说明。
	/// </summary>
	public class xlssemp : PageBase
	{
		protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.TextBox YearBox;
		protected System.Web.UI.WebControls.TextBox EnrollDateBox;
		protected Infragistics.WebUI.UltraWebGrid.UltraWebGrid dgData1;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		/// <summary>
		/// Set by UploadFile and read by DataImp in the same request, because page fields start
		/// empty on every postback.
		/// </summary>
		protected string sUploadPath ;
		protected string sFileName;
		protected System.Web.UI.WebControls.DropDownList RecordTypeList;
		protected System.Web.UI.WebControls.LinkButton cmdExit;
		protected System.Web.UI.WebControls.ImageButton btnInsert;
		protected System.Web.UI.WebControls.ImageButton btnClear;
		protected System.Web.UI.WebControls.Button VerifyDataButton;
		protected System.Web.UI.WebControls.Button TransferRecordsButton;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected Wuqi.Webdiyer.AspNetPager pager;
		/// <summary>
		/// Key that selects the mapping rows in dataimpetable; both DataImp and BindData query with
		/// it.
		/// </summary>
		private string action="impxlss_tmp";
		protected System.Web.UI.WebControls.Button ShowErrorsButton;
		protected System.Web.UI.WebControls.Button ShowValidRowsButton;
	
#region "Envet_Page"
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				// These default strings also name the upload subfolder and act as the nj and rxrq
				// filter values, so changing their format changes which staged rows match.
				YearBox.Text = DateTime.Now.ToString("yyyy");
				EnrollDateBox.Text = DateTime.Now.ToString("yyyy-MM-dd");
				BindData();
			}
		
		}
		/// <summary>
		/// 绑定下拉框
		/// </summary>
		private void BindDrop()
		{
			
		}
#endregion

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Handlers are attached before base.OnInit, so Load and the button events are wired on
		/// every request.
		/// </summary>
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
			this.btnInsert.Click += new System.Web.UI.ImageClickEventHandler(this.btnInsert_Click);
			this.VerifyDataButton.Click += new System.EventHandler(this.VerifyDataButton_Click);
			this.TransferRecordsButton.Click += new System.EventHandler(this.TransferRecordsButton_Click);
			this.btnClear.Click += new System.Web.UI.ImageClickEventHandler(this.btnClear_Click);
			this.ShowErrorsButton.Click += new System.EventHandler(this.ShowErrorsButton_Click);
			this.ShowValidRowsButton.Click += new System.EventHandler(this.ShowValidRowsButton_Click);
			this.cmdExit.Click += new System.EventHandler(this.cmdExit_Click);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
#region  "数据处理函数"
		/// <summary>
		///        将数据从数据文件导入到指定数据表中
		/// </summary>
		/// <returns></returns>
		/// 

		private bool DataImp()
		{
			//获取要导入的数据文件
			string fileName = sFileName;
			// Year and date are captured once and fed as parameters into every row whose mapping
			// asks for @nj or @rxrq.
			string nd1 = YearBox.Text;
			string rxrq1 = EnrollDateBox.Text;
            // The type is taken from the last three characters of the name, e.g. "stu.xls" gives
            // "XLS"; btnInsert already limits it to the four handled values.
            string uploadType = fileName.Substring(fileName.Length - 3, 3).ToUpper();
			String  sUploadDir = Server.MapPath(sUploadPath);
			String errMsg = "";

			DataSet Ds = new DataSet();
			if (uploadType == "MDB")
			{
				// Only the Access reader gets the full file path; the other readers get the
				// directory and file name separately.
				DbFileMapDataSet dm = new DbFileMapDataSet(System.IO.Path.Combine(sUploadDir, fileName),fileName, DbFileMapDataSet.TableType.ACCESS);
				Ds = dm.Convert();
			}
			if (uploadType == "DBF")
			{
				DbFileMapDataSet dm = new DbFileMapDataSet(sUploadDir, fileName, DbFileMapDataSet.TableType.DBF);
				Ds = dm.Convert();
			}
			if (uploadType == "XLS")
			{
				DbFileMapDataSet dm = new DbFileMapDataSet(sUploadDir, fileName, DbFileMapDataSet.TableType.EXCEL);
				Ds = dm.Convert();
			}
			if (uploadType == "XML")
			{
				DbFileMapDataSet dm = new DbFileMapDataSet(sUploadDir, fileName, DbFileMapDataSet.TableType.XML);
				Ds = dm.Convert();
			}
			//定义变量
			DataSet dsTable = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from dataimpetable where actionid='" + action + "'");
			string tbName="";
			
			// Without mapping rows there are no columns to insert, so the import reports false and
			// the caller skips rebinding.
			if (dsTable.Tables[0].Rows.Count <= 0) return false;
			DataSet TBds = new DataSet();
			// The target table name comes from the first mapping row only; all rows are assumed to
			// share it.
			tbName = dsTable.Tables[0].Rows[0]["ttablename"].ToString();
			int eNumber = 0;
			string fdName="";
			string fdText="";
			string fdValue="";
			// The finished statement has the shape "insert into T( f1,f2) select v1,v2", where the
			// values are parameter names, constants or SQL expressions.
			string sqlStr="insert into " + tbName + "( ";
			string sqlStr1 = " select " ;
			SqlConnection myConn=new SqlConnection(DbConfig.GetSetting());
			myConn.Open();
			try
			{
			SqlTransaction myTran=myConn.BeginTransaction();
			SqlCommand myComm=new SqlCommand("",myConn,myTran);



				try
				{
					// Clears the earlier import of this kind inside the same transaction, so a
					// rollback restores it. The '2' and '1' here match the constants written for
					// @xslb and @xwlx below.
					myComm.CommandText="delete from "+tbName+" where xslb='2' and xwlx='1'";
					myComm.ExecuteNonQuery();
				}
				catch
				{
					// A failed delete only shows a message, and the row inserts still go ahead.
					PageCtrl.ShowMessage(this,"清除数据出错！");
				}
			
			foreach (DataRow dr in Ds.Tables[0].Rows)
			{
				eNumber += 1;
				fdText="";
				fdValue="";
				// Parameters are cleared per row, so each row's names restart at @p0.
				myComm.Parameters.Clear();
				// The first source column serves as the row key quoted in error messages.
				fdName=dr[0].ToString();
				//根据标准表中的字段设置数据值
				foreach (DataRow dr1 in dsTable.Tables[0].Rows)
				{
					fdText = fdText + dr1["tfield"].ToString() + ",";
					switch (dr1["stablename"].ToString())
					{
						// For this source, the value is read from the uploaded row's column named
						// by sfield, and tfieldtype picks how it is wrapped.
						case "导入时选择":
							switch (dr1["tfieldtype"].ToString().ToLower())
							{
								case "字符型":
									// An empty sformat inserts the bare parameter. Otherwise
									// sformat is an SQL template where the sfield name is replaced
									// by the parameter: with sformat "ltrim(xm)" and sfield "xm",
									// the value becomes "(ltrim(@p0))". The whole template is
									// lower-cased first.
									if (dr1["sformat"].ToString() == "")
										fdValue = fdValue + AddParam(myComm, dr[dr1["sfield"].ToString()].ToString()) + ",";
									else
										fdValue = fdValue + "(" + dr1["sformat"].ToString().ToLower().Replace(dr1["sfield"].ToString().ToLower(), AddParam(myComm, dr[dr1["sfield"].ToString()].ToString())) + "),";
									break;
								case "日期型":
									// sformat is used here as the CONVERT style, giving e.g.
									// "convert(datetime,@p1,120)" when sformat is 120.
									fdValue = fdValue + " convert(datetime," + AddParam(myComm, dr[dr1["sfield"].ToString()].ToString()) + "," + dr1["sformat"].ToString() + "),";
									break;
								case "数值型":
									fdValue = fdValue + AddParam(myComm, dr[dr1["sfield"].ToString()].ToString()) + ",";
									break;
								default:
									break;
							}
							break;
						default:
							// For other sources, sfield is a token: @nj and @rxrq take the page's
							// year and date, three tokens become fixed codes, and anything else is
							// inserted as a quoted literal.
							switch(dr1["sfield"].ToString().ToLower())
							{
								case "@nj":
									fdValue=fdValue + AddParam(myComm, nd1) + ",";
									break;
								case "@rxrq":
									fdValue=fdValue + AddParam(myComm, rxrq1) + ",";
									break;
								case "@xsfl":  //默认 10
									fdValue += "'" + "10" + "',";
									break;
								case "@xslb":  //默认 2
									fdValue += "'" + "2" + "',";
									break;
								case "@xwlx":  //默认 1
									fdValue += "'" + "1" + "',";
									break;
								default:
									fdValue = fdValue + "'" + dr1["sfield"].ToString() + "',";
									break;
							}
							break;
					}
					
				}

				// Drops the trailing comma that each loop pass leaves on both lists.
				fdText=fdText.Substring(0,fdText.Length-1);
				fdValue=fdValue.Substring(0,fdValue.Length-1);
				fdText=sqlStr+fdText+")"+sqlStr1+fdValue;
				myComm.CommandText=fdText;
				try
				{
					myComm.ExecuteNonQuery();
				}
				catch(Exception er)
				{
					// A failing row does not stop the loop; its message, 1-based row number and
					// key are collected so that every bad row is reported together.
					errMsg = errMsg + ts.StringToAlert(er.Message) +" 错误在第"+eNumber.ToString()+"行,关键字："+fdName+"'<br>";
				}
			}//遍历结束
			// All rows are committed only if none failed; one failure rolls back every insert and
			// the earlier delete.
			if (errMsg.Length == 0)
			{
				myTran.Commit();
				Page.RegisterStartupScript("1","<script language=javascript>alert('导入成功');</script>");
			}
			else
			{
				myTran.Rollback();
				// The collected messages reach btnInsert's catch, which shows them to the user.
				throw new Exception (errMsg);
			}
			}
			finally
			{
				myConn.Close();
			}
			return true;
		}
		/// <summary>
		/// 为命令添加参数并返回参数名
		/// </summary>
		/// <returns></returns>
		private string AddParam(SqlCommand comm, string value)
		{
			// The name is derived from the current parameter count, e.g. after @p0 and @p1 the
			// next is @p2. The names stay unique only while this method adds every parameter on
			// the command.
			string parmName = "@p" + comm.Parameters.Count.ToString();
			comm.Parameters.Add(new SqlParameter(parmName, value));
			return parmName;
		}
		/// <summary>
		/// 将上传文件入文件系统
		/// </summary>
		/// <returns></returns>
		private string UploadFile()
		{
			if (upFile.PostedFile.ContentLength > 0)
			{
				//取得客户端要上传的文件名(不含路径)

				string sPath = upFile.PostedFile.FileName;
				string sDrivPath = sPath;
				int iFileLen = upFile.PostedFile.ContentLength;
				string iType = upFile.PostedFile.ContentType ;
				//文件相对路径

				string fileName = upFile.PostedFile.FileName;
				// Keeps the text after the last backslash, for clients that send a full Windows
				// path, before GetFileName strips any other separators.
				fileName = fileName.Split('\\')[fileName.Split('\\').Length-1];
				fileName = System.IO.Path.GetFileName(fileName);
				string sUploadDir = "./uploadfiles/"+YearBox.Text+"/";
				// The base ends with a separator, so a sibling such as "uploadfiles2" cannot pass
				// the prefix test below.
				string sBaseDir = System.IO.Path.GetFullPath(Server.MapPath("./uploadfiles/")).TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
				string sFullDir = System.IO.Path.GetFullPath(Server.MapPath(sUploadDir));
				string sFullFile = System.IO.Path.GetFullPath(System.IO.Path.Combine(sFullDir, fileName));
				// Rejects an empty name or a target that resolves outside uploadfiles, e.g. year
				// text "../x".
				if (fileName.Length == 0 || !sFullFile.StartsWith(sBaseDir, StringComparison.OrdinalIgnoreCase))
					throw new HttpException(400, "上传路径无效！");
				sUploadPath = sUploadDir;
				if (!System.IO.Directory.Exists(sFullDir))
					System.IO.Directory.CreateDirectory(sFullDir);
				sUploadDir = sFullDir;
			
				// Writes the file where DataImp expects to find it, using the sUploadPath set just
				// above.
				upFile.PostedFile.SaveAs(sFullFile);
				return fileName;
			}
			else
				return "";
		}


		#endregion
#region "数据格式函数"

		#endregion

		#region   "具体数据推荐组件使用的函数"
		private void BindData()
		{
			string SQLSTRING;

			// Shows only rows carrying the same xslb/xwlx codes that DataImp writes, for the year
			// and date typed on the page.
			SQLSTRING=" select * from xj_dataimp where xslb='2' and xwlx='1' and nj=@nj and rxrq=@rxrq order by xh ";
			SqlParameter[] bindParm=new SqlParameter[2];
			bindParm[0]=new SqlParameter("@nj",SqlDbType.NVarChar);
			bindParm[0].Value=YearBox.Text;
			bindParm[1]=new SqlParameter("@rxrq",SqlDbType.NVarChar);
			bindParm[1].Value=EnrollDateBox.Text;
			DataSet ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,SQLSTRING,bindParm);

            //学生临时表字段中文化显示
            DataSet ldt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from dataimpetable where actionid='" + action + "'");
            // Renames each column whose name matches a mapping tfield, ignoring case, to that
            // row's desc text, so the grid shows display headings.
            foreach (DataColumn dc in ds.Tables[0].Columns)
                foreach (DataRow dr in ldt.Tables[0].Rows)
                    if (dc.ColumnName.ToLower() == dr["tfield"].ToString().ToLower()) dc.ColumnName = dr["desc"].ToString();

			dgData1.DataSource =ds.Tables[0].DefaultView;
			dgData1.DataBind();
		}
		#endregion

		#region  "事件处理"
		/// <summary>
		/// 跳转排序
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dgData1_PageIndexChanged(object sender, Infragistics.WebUI.UltraWebGrid.PageEventArgs e)
		{
			// Moves the grid to the requested page and then reloads the data, since data is not
			// kept between postbacks.
			dgData1.DisplayLayout.Pager.CurrentPageIndex=e.NewPageIndex;
			BindData();
		}

		/// <summary>
		/// 取消
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cmdExit_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("../index.aspx");		
		}
		/// <summary>
		/// 数据插始化
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
		

			//判断文件的类型是否正确
			if (upFile.PostedFile.ContentLength <=0)
				PageCtrl.ShowMessage(this,"请选择上传的数据文件!");
			else
			{
				string fileName = upFile.PostedFile.FileName;
				string  fileType = fileName.Substring(fileName.Length - 3, 3).ToUpper();
				// The non-short-circuit & rejects a file only when every test holds, so a file
				// passes only when one of its extensions matches.
				if(fileType != "DBF" & fileType != "XLS" & fileType != "MDB" & fileType != "XML")
					PageCtrl.ShowMessage(this,"请选择正确的ACCESS/EXCEL/DBF/XML文件!");
				else
				{
					//导入更新数据库文件
					sFileName = UploadFile();
					try
					{
						// BindData runs only when DataImp returns true, which means the mapping
						// exists and the commit succeeded.
						if (DataImp())
							BindData();
					}
					catch(Exception err)
					{
						PageCtrl.ShowMessage(this,"导入失败："+err.Message);
						return;
					}
					// A new import hides the old validation result and blocks transfer until
					// Verify is run again.
					dgData.Visible =false;
					pager.Visible = false;
					TransferRecordsButton.Enabled=false;
				}
			}
		}

		/// <summary>
		/// 清除临时数据
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnClear_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strSql = "";
			string strWhere = "";
			string nd1 = YearBox.Text;
			string rxrq1 = EnrollDateBox.Text;
			string xwlx="1";
			SqlParameter[] clearParm=new SqlParameter[2];
			clearParm[0]=new SqlParameter("@nj",SqlDbType.NVarChar);
			clearParm[0].Value=nd1;
			clearParm[1]=new SqlParameter("@rxrq",SqlDbType.NVarChar);
			clearParm[1].Value=rxrq1;

			strWhere ="delete from xj_dataimp where 1=1";
			// A blank year or date drops that filter, so the delete then covers every value of it.
			if (nd1.Trim() != "") strWhere = strWhere + " and nj=@nj";
			if (rxrq1.Trim() != "") strWhere = strWhere + " and rxrq=@rxrq";
			strWhere += " and xsfl='10' and xslb='2'";
			if (xwlx.Trim() != "") strWhere += " and xwlx='1'";

			// The delete runs through ExecuteDataset; its result is discarded.
			SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strWhere,clearParm);
			PageCtrl.ShowMessage(this,"临时数据清除成功！");
			// BindData1 makes dgData visible, but the lines below hide it again and keep transfer
			// disabled until Verify is run.
			BindData1();
			BindData();
			dgData.Visible=false;
			TransferRecordsButton.Enabled=false;
		}


		private void VerifyDataButton_Click(object sender, System.EventArgs e)
		{
			// Runs the validation procedure, and that run alone can enable the transfer button.
			BindData1();
		}

		private void TransferRecordsButton_Click(object sender, System.EventArgs e)
		{
			string SQLSTRING="";
			SqlParameter[] transferParm=new SqlParameter[2];
			transferParm[0]=new SqlParameter("@nj",SqlDbType.NVarChar);
			transferParm[0].Value=YearBox.Text;
			transferParm[1]=new SqlParameter("@rxrq",SqlDbType.NVarChar);
			transferParm[1].Value=EnrollDateBox.Text;
			try
			{

				// This copies only the staged rows that BindData lists for the current year and
				// date. xj_dataimp must line up with xj by position. The copied rows then leave
				// staging, so a second transfer cannot copy them again; a failed copy keeps them.
				SQLSTRING+="insert into xj select * from xj_dataimp where xslb='2' and xwlx='1' and nj=@nj and rxrq=@rxrq";
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,SQLSTRING,transferParm);
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"delete from xj_dataimp where xslb='2' and xwlx='1' and nj=@nj and rxrq=@rxrq",transferParm);
				PageCtrl.ShowMessage(this,"转入学籍库成功！");
				TransferRecordsButton.Enabled=false;
			}
			catch
			{
				PageCtrl.ShowMessage(this,"转入出错，请与管理员联系！");
				TransferRecordsButton.Enabled=false;
			}
		}

		private void pager_PageChanged(object src,Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The page number is stored in session because BindData1 reads it from there on every
			// rebind.
			this.Session["xlssemppage"]=e.NewPageIndex;
			BindData1();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.Session["xlssemppage"]=e.NewPageIndex;
			BindData1();
		}
		private void BindData1()
		{
			SqlParameter[] myParm=new SqlParameter[1];
			myParm[0]=new SqlParameter("@lx",SqlDbType.NVarChar );
			myParm[0].Value=("1");
			// Each row the procedure returns is treated as a problem: any row keeps transfer
			// disabled.
			DataView dv=SqlData.ExecuteDataset( DbConfig.GetSetting(),CommandType.StoredProcedure ,"p_dataimpyz_proc",myParm).Tables[0].DefaultView;
			pager.PageSize=10;
			pager.RecordCount=dv.Count;
			// The session page is 1-based and defaults to 1; the DataGrid index below is that
			// value minus one.
			pager.CurrentPageIndex=Int32.Parse(ts.IsNull(Session["xlssemppage"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";

			// E.g. a stored page of 3 selects grid index 2.
			dgData.CurrentPageIndex=Int32.Parse(ts.IsNull(Session["xlssemppage"],"1").ToString())-1;			//设置排序
			// A missing sort key gives an empty sort expression, which leaves the view unsorted.
			dv.Sort=ts.IsNull(Session["xlssempsort"],"").ToString();


			dgData.DataSource = dv;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// If the stored page lies past the end, for example page 5 when only 12 rows make
				// 2 pages, DataBind throws, and the grid falls back to its last page.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
			dgData.Visible =true;
			pager.Visible =true;
			if(dv.Count>0)
				TransferRecordsButton.Enabled=false;
			else
				TransferRecordsButton.Enabled=true;
		}

		private void ShowErrorsButton_Click(object sender, System.EventArgs e)
		{
			// Hides the staged-row grid and swaps which of the two toggle buttons is visible.
			ShowValidRowsButton.Visible=true;
			ShowErrorsButton.Visible=false;
			dgData1.Visible=false;
		}

		private void ShowValidRowsButton_Click(object sender, System.EventArgs e)
		{
			// Reverses ShowErrorsButton_Click so that the staged-row grid is visible again.
			ShowValidRowsButton.Visible=false;
			ShowErrorsButton.Visible =true;
			dgData1.Visible=true;
		}
		#endregion
	}
}
