/*
 * Imports student rows from an uploaded MDB, DBF, XLS or XML file, stages them, checks them, and
 * copies them into xj. The file type comes from the last three letters of the file name.
 * LogicLayer.DbFileMapDataSet reads the file into a DataSet. DataImp then writes each row into the
 * table named by the dataimpetable mapping for action "imptdxls_tmp". BindData shows the staged
 * xj_dataimp rows for the year and enrollment date in YearBox and EnrollDateBox. The verify button
 * pages the result of p_dataimpyz_proc in dgData, and the transfer button is enabled only when
 * that result is empty.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LogicLayer;

namespace Gmis.SysMsg
{
	public class StudentDataImportPage : Belbedor.Common.PageBase
	{
		protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		
		protected System.Web.UI.WebControls.TextBox YearBox;
		protected System.Web.UI.WebControls.TextBox EnrollDateBox;
		protected Infragistics.WebUI.UltraWebGrid.UltraWebGrid dgData1;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;

		/// <summary>
		/// Holds the relative folder "./uploadfiles/&lt;year&gt;/", set by UploadFile; DataImp maps
		/// it to a physical path, and page fields are rebuilt on every request, so UploadFile must
		/// run first in the same request.
		/// </summary>
		protected string sUploadPath;
		/// <summary>
		/// Holds the bare file name that UploadFile returns, or "" when nothing was posted.
		/// </summary>
		protected string sFileName;
		protected System.Web.UI.WebControls.DropDownList ActionTypeList;
		protected System.Web.UI.WebControls.LinkButton cmdExit;
		protected System.Web.UI.WebControls.ImageButton btnInsert;
		protected System.Web.UI.WebControls.ImageButton btnClear;
		protected System.Web.UI.WebControls.Button VerifyDataButton;
		protected System.Web.UI.WebControls.Button TransferButton;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.Button HideResultButton;
		protected System.Web.UI.WebControls.Button ShowResultButton;
		/// <summary>
		/// Key into dataimpetable.actionid; DataImp and BindData both load the same mapping rows
		/// with it.
		/// </summary>
		string action="imptdxls_tmp";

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
			this.btnInsert.Click += new System.Web.UI.ImageClickEventHandler(this.btnInsert_Click);
			this.VerifyDataButton.Click += new System.EventHandler(this.btnyzsjwzx_Click);
			this.TransferButton.Click += new System.EventHandler(this.btnzzsb_Click);
			this.btnClear.Click += new System.Web.UI.ImageClickEventHandler(this.btnClear_Click);
			this.HideResultButton.Click += new System.EventHandler(this.Btnycdrjg_Click);
			this.ShowResultButton.Click += new System.EventHandler(this.Btnxsdrjg_Click);
			this.cmdExit.Click += new System.EventHandler(this.cmdExit_Click);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				// Defaults year and enrollment date to today; these two boxes also filter
				// BindData, the clear and the transfer, and YearBox names the upload subfolder.
				YearBox.Text=System.DateTime.Now.ToString("yyyy");
				EnrollDateBox.Text=System.DateTime.Now.ToString("yyyy-MM-dd");

				BindData();
				
			}
		}
		
		private void BindDrop()
		{
	

		}

		#region

		/// <summary>
		/// Returns false only when dataimpetable has no rows for the action, and true after a
		/// commit; any failed row ends in a rollback and an exception instead.
		/// </summary>
		private bool DataImp()
		{			
			string s_FileName = sFileName;
			string nj=this.YearBox.Text;
			string rxrq=this.EnrollDateBox.Text;
			// The extension is the last three characters in upper case, e.g. "stu.xls" gives
			// "XLS".
			string fileext = s_FileName.Substring(s_FileName.Length-3,3).ToUpper();
			string MyPath=Server.MapPath(sUploadPath);
			string msg = "";
			System.Data.DataSet dsImp= new DataSet();
			
			LogicLayer.DbFileMapDataSet myDBFileDataSetAccess;
			// Only the ACCESS branch passes the combined full path; the other three types get the
			// folder and file name separately.
			if(fileext=="MDB")
			{
				myDBFileDataSetAccess = new LogicLayer.DbFileMapDataSet(System.IO.Path.Combine(MyPath,s_FileName),s_FileName,LogicLayer.DbFileMapDataSet.TableType.ACCESS);
				dsImp = myDBFileDataSetAccess.Convert();
			}

            
			LogicLayer.DbFileMapDataSet myDBFileDataSetDBF;
			if(fileext=="DBF")
			{
				myDBFileDataSetDBF = new LogicLayer.DbFileMapDataSet(MyPath,s_FileName,LogicLayer.DbFileMapDataSet.TableType.DBF);
				dsImp = myDBFileDataSetDBF.Convert();
			}


			
			LogicLayer.DbFileMapDataSet myDBFileDataSetEXCEL;
			if(fileext=="XLS")
			{
				myDBFileDataSetEXCEL = new LogicLayer.DbFileMapDataSet(MyPath,s_FileName,LogicLayer.DbFileMapDataSet.TableType.EXCEL);
				dsImp = myDBFileDataSetEXCEL.Convert();
			}

			LogicLayer.DbFileMapDataSet myDBFileDataSetXML;
			if(fileext=="XML")
			{
				myDBFileDataSetXML = new LogicLayer.DbFileMapDataSet(MyPath,s_FileName,LogicLayer.DbFileMapDataSet.TableType.XML);
				dsImp = myDBFileDataSetXML.Convert();
			}


			
			// Each mapping row names a target column tfield and how to fill it; only the first
			// row's ttablename is read, so all rows are taken to share one target table.
			DataSet dsMap = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select * from dataimpetable where actionid='"+action+"'");
			string tn="";
			DataSet ds = new DataSet();
			// With no mapping, nothing is deleted or inserted and the caller skips BindData.
			if (dsMap.Tables[0].Rows.Count<=0) return false;
			

			tn = dsMap.Tables[0].Rows[0]["ttablename"].ToString();


			

				int i=0;
				int p=0;
				string pname="";
				string stud="";
				string colname="";
				string vl="";
			    // Each source row becomes one statement shaped "insert into T(c1,c2,...) select
			    // v1,v2,...".
			    string sqlinsertstr="insert into "+tn+"( ";
			    string sqlvaluesstr=" select ";
			    System.Data.SqlClient.SqlConnection myconn = new System.Data.SqlClient.SqlConnection(GmisData.DbConfig.GetSetting());
				myconn.Open();

				// The initial delete and every insert share this one transaction, so a failed
				// import leaves earlier staged rows in place.
				System.Data.SqlClient.SqlTransaction mytran = myconn.BeginTransaction();
				System.Data.SqlClient.SqlCommand cmd=new System.Data.SqlClient.SqlCommand("",myconn,mytran);
				try
				{
				try
				{
					// Clears earlier rows with xslb='5' and xwlx='3' before importing; if this
					// fails, a message is shown and the loop still runs.
					cmd.CommandText="delete from "+tn+"  where xslb='5' and xwlx='3'";
					cmd.ExecuteNonQuery();
				}
				catch
				{
					PageCtrl.ShowMessage(this,"清除数据出错！");
				}

				foreach(DataRow row in dsImp.Tables[0].Rows)
				{
					i=i+1;
					colname="";
					vl="";
					// The first column's value is kept only to identify the row in error messages.
					stud=row[0].ToString();
					// Parameters are rebuilt for each row; @nj and @rxrq are always added so any
					// mapping row can refer to them.
					cmd.Parameters.Clear();
					cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@nj",nj));
					cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@rxrq",rxrq));
					p=0;
					// Each mapping row appends one column name and one value expression in the
					// same order, which keeps the two lists aligned.
					foreach(DataRow item in dsMap.Tables[0].Rows)
					{
			
						colname=colname+item["tfield"].ToString()+",";
						// Rows marked "导入时选择" take their value from the source row's sfield
						// column, bound as @v1, @v2 and so on, numbered by p in mapping order.
						if (item["stablename"].ToString()=="导入时选择") 
						{
							p=p+1;
							pname="@v"+p.ToString();
                           switch (item["tfieldtype"].ToString().ToLower())
						   {
							   // With an empty sformat the bare parameter is used; otherwise
							   // sformat is lower-cased and the source field name inside it is
							   // replaced by the parameter, e.g. sfield "XM" with sformat
							   // "ltrim(xm)" gives "(ltrim(@v1))".
							   case "字符型":
													cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter(pname,row[item["sfield"].ToString()].ToString()));
													if(item["sformat"].ToString()=="")
														vl=vl+pname+",";
													else 
													vl=vl+"("+item["sformat"].ToString().ToLower().Replace(item["sfield"].ToString().ToLower(),pname)+"),";
								break;
								
							   // The date is sent as a string and converted by SQL Server with
							   // sformat as the style, e.g. sformat "120" gives
							   // "convert(datetime,@v2,120)".
							   case "日期型":
								cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter(pname,row[item["sfield"].ToString()].ToString()));
								vl=vl+" convert(datetime,"+pname+","+item["sformat"].ToString()+"),";
							
							break;
							   // Numeric values are passed as the raw column object rather than as
							   // a string.
							   case "数值型":
													cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter(pname,row[item["sfield"].ToString()]));
													vl=vl+pname+",";
	                                                break;
							   default:
								break;	
						   }//end switch

						}//end if
						else 
						{

							// Other rows supply a fixed value: @nj and @rxrq become parameters,
							// @xsfl, @xslb and @xwlx become the literals '30', '5' and '3', and
							// any other sfield is inserted as a quoted literal of its own text.
							switch (item["sfield"].ToString().ToLower())
							{
								case "@nj":
									vl=vl+"@nj,";
									break;
								case "@rxrq":
									vl=vl+"@rxrq,";
									break;
								case "@xsfl":
									vl=vl+"'30',";
									break;
								case "@xslb":
									vl=vl+"'5',";
									break;
								case "@xwlx":
									vl=vl+"'3',";
									break;	
								default:
								 vl=vl+"'"+item["sfield"].ToString()+"',";
			                     break;	
							}
						
						
						}
						
						
						
					}//end foreach

                    // Trailing commas are dropped, and colname is then reused to hold the whole
                    // statement text.
                    colname=colname.Substring(0,colname.Length-1);
					vl=vl.Substring(0,vl.Length-1);
					colname = sqlinsertstr+colname + ")" + sqlvaluesstr + vl;

                    cmd.CommandText = colname;
					// A failed row does not stop the loop; its error, its 1-based row number i and
					// its key are appended to msg, so all failures are reported together.
					try
					{
						cmd.ExecuteNonQuery();
						
					}
					catch(Exception e1)
					{
						msg += Belbedor.Common.PageBase.ts.StringToAlert(e1.Message) + " 错误在第"+i+"行,关键字："+ stud + "'<br>";
					}


				}//end foreach
				// An empty msg means every insert succeeded.
				if(msg.Length==0)
				{
					mytran.Commit();
					this.RegisterStartupScript("1","<script language=javascript>alert('导入成功');</script>");
				}
				else
				{
					mytran.Rollback();
					// The import button's handler shows this message; the connection is closed
					// below.
					throw new Exception(msg);
					
				}
				
				
				}
				finally
				{
					// Runs on both the commit path and the throw path.
					myconn.Close();
				}

                return true;
		}
		
		#endregion

		#region
		/// <summary>
		/// Saves the posted file under ./uploadfiles/&lt;YearBox&gt;/, creating the folder if
		/// needed, and returns the bare file name; returns "" when the post is empty.
		/// </summary>
		private string UploadFile()
		{
			string mypath;
			if ((this.upFile.PostedFile.ContentLength>0))
			{
				string sFile = this.upFile.PostedFile.FileName;
				// Browsers may send a full client path; splitting on backslash and GetFileName
				// keep only the last segment.
				string[] fileinfo = sFile.Split('\\');
				sFile=fileinfo[fileinfo.Length-1];
				sFile=System.IO.Path.GetFileName(sFile);
				int iFileLength = this.upFile.PostedFile.ContentLength;
				string sFileType = this.upFile.PostedFile.ContentType;
				string strpath;
				strpath = "./uploadfiles/"+this.YearBox.Text+"/";
				sUploadPath=strpath;
				string baseFolder = Server.MapPath("./uploadfiles/");
				// The folder name comes from YearBox text, so the resolved folder must equal
				// uploadfiles or lie inside it before it is created.
				if (!IsInsideFolder(baseFolder, Server.MapPath(strpath), true))
					throw new ArgumentException("上传路径无效！");
				if (! System.IO.Directory.Exists(Server.MapPath(strpath))) System.IO.Directory.CreateDirectory(Server.MapPath(strpath));
				mypath=Server.MapPath(strpath);
				// The saved file must resolve strictly inside the year folder; a name such as ".."
				// resolves to the parent and is refused.
				if (!IsInsideFolder(mypath, mypath+"/"+sFile, false))
					throw new ArgumentException("上传文件名无效！");
				this.upFile.PostedFile.SaveAs(mypath+"/"+sFile);
				return sFile;
			}
			else
				return "";
		}

		private static bool IsInsideFolder(string folder, string path, bool allowSame)
		{
			char sep = System.IO.Path.DirectorySeparatorChar;
			string root = System.IO.Path.GetFullPath(folder).TrimEnd(sep, '/') + sep;
			string full = System.IO.Path.GetFullPath(path);
			if (allowSame) full = full.TrimEnd(sep, '/') + sep;
			return full.StartsWith(root, StringComparison.OrdinalIgnoreCase) && (allowSame || full.Length > root.Length);
		}

		#endregion

		#region

		private void BindData()
		{
			string sql;

			sql=" select * from xj_dataimp where xslb='5' and xwlx='3' and nj=@nj and rxrq=@rxrq order by xh ";
			System.Data.SqlClient.SqlParameter[] sp = {
				new System.Data.SqlClient.SqlParameter("@nj",this.YearBox.Text),
				new System.Data.SqlClient.SqlParameter("@rxrq",EnrollDateBox.Text)};
			DataSet ds1 = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, sql, sp);

			DataSet dsMap = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select * from dataimpetable where actionid='"+action+"'");


			// Any column whose name matches a mapping tfield, ignoring case, is renamed to that
			// row's desc for display; unmatched columns keep their names.
			foreach(DataColumn dc in ds1.Tables[0].Columns)
			{
				foreach(DataRow item in dsMap.Tables[0].Rows)
				{
					if(dc.ColumnName.ToLower()==item["tfield"].ToString().ToLower()) 
						dc.ColumnName=item["desc"].ToString();
				}
			}

			dgData1.DataSource = ds1.Tables[0].DefaultView;
			dgData1.DataBind();
		}
		#endregion

		#region

		private void dgData1_PageIndexChanged(object sender, Infragistics.WebUI.UltraWebGrid.PageEventArgs e)
		{
			this.dgData1.DisplayLayout.Pager.CurrentPageIndex= e.NewPageIndex;
			this.BindData();
		}
		#endregion
		
		private void cmdExit_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("../index.aspx");
		}

		#region

		private void btnInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// An empty upload only shows a message; nothing is saved or imported.
			if((this.upFile.PostedFile.ContentLength<=0))
				PageCtrl.ShowMessage(this,"请选择上传的数据文件!");
			else
			{
				string fileext = this.upFile.PostedFile.FileName.Substring(this.upFile.PostedFile.FileName.Length-3,3).ToUpper();

				// Uses & rather than &&, so every test is evaluated; a file passes only when one
				// of its extensions matches.
				if(fileext!="DBF" & fileext!="XLS" & fileext!="MDB" & fileext!="XML")
					PageCtrl.ShowMessage(this,"请选择正确的ACCESS/EXCEL/DBF/XML文件!");
				else
				{
                    // Must run before DataImp, which reads the sUploadPath and sFileName set here.
                    this.sFileName=UploadFile();
					try
					{
						// Exceptions from DataImp, including the collected row errors, are shown
						// as "导入失败" followed by the message, and the early return leaves grid
						// visibility as it was.
						if(DataImp()) 
						BindData();
					}
					catch(Exception err)
					{
						PageCtrl.ShowMessage(this,"导入失败："+err.Message);
						return;
					}
					// After an import the verification grid is hidden and the transfer is
					// disabled, so verification must be run again before transferring.
					this.dgData.Visible=false;
					this.pager.Visible=false;
					this.TransferButton.Enabled=false;
				}
			}
		}
		#endregion

		/// <summary>
		/// Deletes staged rows with xsfl='30', xslb='5' and xwlx='3'; an empty year or date drops
		/// that filter. Because xwlx is fixed to "1", the xwlx='3' filter is always added.
		/// </summary>
		private void btnClear_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string sql="";
			string xm="";
			string nj=this.YearBox.Text;
			string rxrq=this.EnrollDateBox.Text;
			string xwlx="1";
			
			
			// "where 1=1" lets each optional filter be appended as " and ...".
			sql="delete from xj_dataimp where 1=1";
			if(nj.Trim()!="")sql=sql+" and nj=@nj";
			if(rxrq.Trim()!="")sql=sql+" and rxrq=@rxrq";
			sql+=" and xsfl='30' and xslb='5'";
			if(xwlx.Trim()!="")sql=sql+" and xwlx='3'";
			System.Data.SqlClient.SqlParameter[] sp = {
				new System.Data.SqlClient.SqlParameter("@nj",nj),
				new System.Data.SqlClient.SqlParameter("@rxrq",rxrq)};
			// The delete is run through ExecuteDataset, and its result is ignored.
			GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, sql, sp);
			PageCtrl.ShowMessage(this,"临时数据清除成功！");
			// BindData1 shows the grid and sets the transfer button, but the next lines hide
			// dgData again and disable the button.
			this.BindData1();
			this.BindData();
			this.dgData.Visible=false;
			this.TransferButton.Enabled=false;
		}

		private void btnyzsjwzx_Click(object sender, System.EventArgs e)
		{
			BindData1();
		}

		private void btnzzsb_Click(object sender, System.EventArgs e)
		{
			string sql="";
			System.Data.SqlClient.SqlParameter[] sp = {
				new System.Data.SqlClient.SqlParameter("@nj",this.YearBox.Text),
				new System.Data.SqlClient.SqlParameter("@rxrq",EnrollDateBox.Text)};
			try
			{
				// Copies only the staged rows that BindData shows for the chosen year and enrollment
				// date, and assumes xj and xj_dataimp have the same columns in the same order. The
				// copied rows then leave staging, so a second transfer cannot copy them again; a
				// failed copy keeps them.
				sql=sql+ "insert into xj select * from xj_dataimp where xslb='5' and xwlx='3' and nj=@nj and rxrq=@rxrq";
				GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(), CommandType.Text, sql, sp);
				GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(), CommandType.Text, "delete from xj_dataimp where xslb='5' and xwlx='3' and nj=@nj and rxrq=@rxrq", sp);
				PageCtrl.ShowMessage(this,"转入学籍库成功！");	
				// The button is disabled on success and on failure alike, so any further transfer
				// needs a fresh verification.
				this.TransferButton.Enabled=false;	
			}
			catch
			{
				PageCtrl.ShowMessage(this,"转入出错，请与管理员联系！");
				this.TransferButton.Enabled=false;	
			}
			
		}

		/// <summary>
		/// The pager numbers pages from 1 and stores that number as is in Session "tdxlsemppage",
		/// which BindData1 reads.
		/// </summary>
		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			this.Session["tdxlsemppage"] = e.NewPageIndex;
			BindData1();
		}
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid's page index starts at 0, so one is added to match the pager number.
			this.Session["tdxlsemppage"] = e.NewPageIndex+1;
			BindData1();
		}
		private void BindData1()
		{
			System.Data.SqlClient.SqlParameter[] sp = {
				new System.Data.SqlClient.SqlParameter("@lx",System.Data.SqlDbType.VarChar)};
			sp[0].Value = "4";

			System.Data.DataView dv = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.StoredProcedure,"p_dataimpyz_proc",sp).Tables[0].DefaultView;
			pager.PageSize=10;
			pager.RecordCount = dv.Count;
            
			pager.CurrentPageIndex = int.Parse(Belbedor.Common.PageBase.ts.IsNull(this.Session["tdxlsemppage"],"1").ToString());
            
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			dgData.CurrentPageIndex = int.Parse(Belbedor.Common.PageBase.ts.IsNull(this.Session["tdxlsemppage"],"1").ToString())-1;
			// The sort order is read from Session "tdxlsemppsort"; nothing in this class sets that
			// key.
			dv.Sort = Belbedor.Common.PageBase.ts.IsNull(this.Session["tdxlsemppsort"],"").ToString(); 

			dgData.DataSource = dv;
			// If the stored page is past the last page, DataBind throws and the grid falls back to
			// its last page.
			try
			{
				dgData.DataBind();
			}
			catch 
			{
				dgData.CurrentPageIndex= dgData.PageCount-1;
				dgData.DataBind();
			}

			this.dgData.Visible=true;
			this.pager.Visible=true;
			// The transfer is enabled only when the procedure returns no rows.
			if(dv.Count>0)
				this.TransferButton.Enabled=false;
			else
				this.TransferButton.Enabled=true;

		}

		/// <summary>
		/// Hides the staged-data grid and shows the button that brings it back; Btnxsdrjg_Click
		/// does the reverse.
		/// </summary>
		private void Btnycdrjg_Click(object sender, System.EventArgs e)
		{
		    this.ShowResultButton.Visible=true;
			this.HideResultButton.Visible=false;
			this.dgData1.Visible=false;
		}

		private void Btnxsdrjg_Click(object sender, System.EventArgs e)
		{
	       this.ShowResultButton.Visible=false;
		   this.HideResultButton.Visible=true;
		   this.dgData1.Visible=true;
		}
	}
}
