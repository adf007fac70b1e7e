/*
 * Imports score rows for one course into py_cj from an uploaded Access, Excel, dBase or XML file,
 * then shows the course's rows for the chosen term. Button1_Click checks the extension, and
 * UploadFile saves the file under uploadfiles/<year>/ and sets sUploadPath. DataImp reads that
 * path back, so UploadFile must run first in the same request. DataImp inserts every row inside
 * one transaction and commits only when no row failed; otherwise it rolls back and throws the
 * collected messages, which the click handler shows. A separate clear action deletes rows from a
 * table named by configuration.
 */
using System;
using System.Data;
using System.IO;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
namespace Gmis.Grades
{
	/// <summary>
	/// Summary description for GradeDataImportPage.
	/// </summary>
	public class GradeDataImportPage : Belbedor.Common.PageBase
	{
  protected System.Web.UI.WebControls.Button Button1;
  protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
  protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
  protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
  protected System.Web.UI.WebControls.TextBox YearTextBox;
  protected Infragistics.WebUI.UltraWebGrid.UltraWebGrid dgData1;

   		
  protected	System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
  /// <summary>
  /// Relative upload folder, set by UploadFile and read by DataImp within the same request.
  /// </summary>
  protected string sUploadPath;
  protected string sFileName;
  protected System.Web.UI.WebControls.LinkButton cmdExit;
  protected System.Web.UI.WebControls.Button btnClear;
  protected System.Web.UI.WebControls.DropDownList drptermcode;
  protected System.Web.UI.WebControls.DropDownList ElectiveTermDropDown;
  protected System.Web.UI.WebControls.RadioButton rdosh;
  protected System.Web.UI.WebControls.RadioButton rdosh1;
  protected System.Web.UI.WebControls.TextBox CourseCodeTextBox;
  protected System.Web.UI.WebControls.Label RemarkLabel;
  /// <summary>
  /// Action id that btnClear_Click looks up in dataimpexp to find the table it clears.
  /// </summary>
  string action="imptdxlss";
		private void Page_Load(object sender, System.EventArgs e)
		{  
			
		  if (!IsPostBack)
		  {
			  // The year box defaults to the current year; it names the upload subfolder and
			  // filters the clear action.
			  YearTextBox.Text = System.DateTime.Now.ToString("yyyy");
			  BindDrop();
			}
		}


		private void BindDrop()
		{
			drptermcode.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from py_tabterm order by termCode desc");
			drptermcode.DataTextField ="termName";
			drptermcode.DataValueField ="termCode";
			drptermcode.DataBind();
			// The elective term choices are the fixed values 1 through 8.
			ElectiveTermDropDown.Items.Add(new ListItem("1","1"));
			ElectiveTermDropDown.Items.Add(new ListItem("2","2"));
			ElectiveTermDropDown.Items.Add(new ListItem("3","3"));
			ElectiveTermDropDown.Items.Add(new ListItem("4","4"));
			ElectiveTermDropDown.Items.Add(new ListItem("5","5"));
			ElectiveTermDropDown.Items.Add(new ListItem("6","6"));
			ElectiveTermDropDown.Items.Add(new ListItem("7","7"));
			ElectiveTermDropDown.Items.Add(new ListItem("8","8"));
		}

		protected override void OnInit( EventArgs e )
		{
			//
			// CODEGEN: This call is required by the ASP+ Windows Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Button1.Click+= new System.EventHandler(this.Button1_Click);
			this.btnClear.Click+= new System.EventHandler(this.btnClear_Click);
			this.cmdExit.Click+= new System.EventHandler(this.cmdExit_Click);
			this.Load+= new System.EventHandler(this.Page_Load);
		}

		private void Button1_Click(object sender, System.EventArgs e)
		{
			if (upFile.PostedFile.ContentLength<=0)
			{
				PageCtrl.ShowMessage(this,"请选择上传的数据文件!");
			}
			else
			{
				// The extension is the last three characters, upper-cased, so 'data.xls' gives
				// 'XLS'.
				string sx = upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length -3, 3).ToUpper();
				// The non-short-circuit & means a file passes only when its extension is
				// DBF, XLS, MDB or XML.
				if (sx!="DBF" & sx!="XLS"&  sx!="MDB" & sx !="XML")
				{
					PageCtrl.ShowMessage(this,"请选择正确的ACCESS/EXCEL/DBF/XML文件!");

				}
				else
				{
					sFileName=UploadFile();
				
					try
					{
						// DataImp runs only when the upload produced a file name, and BindData
						// runs only when DataImp returns true, so a missing or unknown course code
						// shows its message without refreshing the grid.
						if (sFileName!="" && DataImp())
						{
							BindData();
						}
					}
					catch(Exception err)
					{
						PageCtrl.ShowMessage(this,"导入失败："+err.Message);
					}
				}
			}
		}


		/// <summary>
		/// 导入文件为数据集
		/// </summary>
		/// <returns></returns>
		private bool DataImp()
		{
			string fileName=sFileName;
			string nd1 =YearTextBox.Text;
			string sx=fileName.Substring(fileName.Length -3, 3).ToUpper();
			string sUp= Server.MapPath(sUploadPath) ;
			string err="";

			DataSet myDs =new DataSet();
			// Access files get the full file path, while the other three types get the folder and
			// the file name separately.
			if (sx=="MDB")  //imoprt	mdb
			{
				LogicLayer.DbFileMapDataSet mydbs =new LogicLayer.DbFileMapDataSet(sUp+ fileName,fileName ,LogicLayer.DbFileMapDataSet.TableType.Access);
				myDs = mydbs.Convert();
		
			}
			if (sx=="DBF") //import	dbase 
			{

				LogicLayer.DbFileMapDataSet mydbs =new LogicLayer.DbFileMapDataSet(sUp,fileName ,LogicLayer.DbFileMapDataSet.TableType.DBase);
				myDs = mydbs.Convert();


			}
			if (sx=="XLS") //import excel
			{
				LogicLayer.DbFileMapDataSet  mydbs =new LogicLayer.DbFileMapDataSet(sUp,fileName ,LogicLayer.DbFileMapDataSet.TableType.Excel);
				myDs = mydbs.Convert();
				
			}
			if (sx =="XML")  //import xml
			{
				LogicLayer.DbFileMapDataSet  mydbs =new LogicLayer.DbFileMapDataSet(sUp,fileName ,LogicLayer.DbFileMapDataSet.TableType.Xml);
				myDs = mydbs.Convert();
				
			}
			
			int count=0;
			string mykey="";
			//import	into table  py_cj 
			SqlConnection myConn = new SqlConnection(GmisData.DbConfig.GetSetting());
			
			myConn.Open();
			// Every insert shares this transaction, so a file is stored entirely or not at all.
			SqlTransaction myTrans = myConn.BeginTransaction() ;
			SqlCommand myCommand = new SqlCommand("",myConn,myTrans);
			
      // The course code must be non-blank and present in py_kc; otherwise the method reports this
      // and returns false before any row is inserted.
      if (CourseCodeTextBox.Text.Trim()=="")
      {
		  PageCtrl.ShowMessage(this,"课程编号不能为空!");
		  return false;
      }

      DataTable dtKcbh=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select * from py_kc where kcbh=@kcbh", new SqlParameter("@kcbh",CourseCodeTextBox.Text.Trim())).Tables[0];

      if (dtKcbh.Rows.Count==0)
      {
		  PageCtrl.ShowMessage(this,"课程编号不存在!");
		  return false;
      }

			// Only the first table of the converted data set is read. Each row must supply the
			// columns xh, cj and kcxf, and its first column is used as the key in error messages.
			foreach (DataRow myDr in myDs.Tables[0].Rows )
			{  
				count ++;
				string mysql ="";
				mykey=myDr[0].ToString();
				// bjid is fixed at '0' and kslx at '1'; the term, elective term and course code
				// come from the page controls, the same for every row.
				mysql +="insert into py_cj(xh,termcode,xxxq,kcbh,bjid,cj,kcxf,xwk,kslx) values(";
				mysql +="@xh,@termcode,@xxxq,";


				mysql +="@kcbh,'0',@cj,@kcxf,";
				
				// xwk is '1' when rdosh is checked and '0' otherwise.
				if (rdosh.Checked )
					mysql +="'1'";
				else
					mysql +="'0'";

				mysql +=",'1')";
				
				myCommand.CommandText =mysql;
				// Parameters are cleared because the same command object is reused for each row.
				myCommand.Parameters.Clear();
				myCommand.Parameters.AddWithValue("@xh",myDr["xh"].ToString());
				myCommand.Parameters.AddWithValue("@termcode",drptermcode.SelectedValue.ToString());
				myCommand.Parameters.AddWithValue("@xxxq",ElectiveTermDropDown.SelectedValue.ToString());
				myCommand.Parameters.AddWithValue("@kcbh",CourseCodeTextBox.Text.Trim());
				myCommand.Parameters.AddWithValue("@cj",myDr["cj"].ToString());
				myCommand.Parameters.AddWithValue("@kcxf",myDr["kcxf"].ToString());

				try{
					
					myCommand.ExecuteNonQuery();
				}
				catch (Exception ex)
				{
					// A failing row does not stop the loop; its message is appended with its
					// 1-based row number. For a file of 3 rows where row 2 fails, err names row 2
					// and the loop still tries row 3.
					err +=ts.StringToAlert(ex.Message) +" 错误在第"+count+"行,关键字："+mykey+"'<br>";
				}
					
			}

      

			// Any collected error rolls back all rows, including those that inserted without
			// error, and the combined text is thrown.
			if (err.Length ==0)
			{
				//succeed
				myTrans.Commit();
				
				this.Page.RegisterStartupScript("1","<script language=javascript>alert('导入成功');</script>");
				
			}
			else
			{
				//some error
				myTrans.Rollback();

	      throw(new Exception(err));
			}
			myConn.Close();

			return true;
			
		}

		/// <summary>
		/// 文件上传
		/// </summary>
		/// <returns></returns>
		private string UploadFile()
		{
			if (upFile.PostedFile.ContentLength >0)
			{
				string dataFile=upFile.PostedFile.FileName;
				string[]temp;
				// Splitting on backslashes keeps only the last segment of a client path such as
				// C:\data\s.xls, and Path.GetFileName then drops any forward-slash folders.
				temp=dataFile.Split('\\');
				dataFile=Path.GetFileName(temp[temp.Length-1]);
				int tLength;
				string tType ;
				string sPath;
				tLength =upFile.PostedFile.ContentLength ;
				tType= upFile.PostedFile.ContentType ;
				sPath="./uploadfiles/"+ YearTextBox.Text+"/";
				// The base ends with a separator, so a sibling folder such as uploadfiles2 cannot
				// pass the prefix test.
				string sBase = Path.GetFullPath(Server.MapPath("./uploadfiles")).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
				string sTarget = Path.GetFullPath(Path.Combine(Server.MapPath(sPath), dataFile));
				// The resolved target must lie inside uploadfiles. A year text such as '..' that
				// points outside it, or an empty file name, is refused and an empty name is
				// returned.
				if (dataFile=="" || !sTarget.StartsWith(sBase, StringComparison.OrdinalIgnoreCase))
				{
					PageCtrl.ShowMessage(this,"上传路径无效!");
					return "";
				}
				sUploadPath = sPath;
				// Creates the year folder on first use.
				if (!Directory.Exists(Server.MapPath(sPath)))
					Directory.CreateDirectory(Server.MapPath(sPath));


				sPath =Server.MapPath(sPath);
				upFile.PostedFile.SaveAs (sPath+"/"+dataFile);
				return dataFile;
				
			}
		 // An empty post yields an empty name, which makes Button1_Click skip the import.
		 return "";
		}	


	
		/// <summary>
		/// 数据绑定
		/// </summary>
		private void BindData()
		{
		
			string strSQL="";
			// Columns get Chinese display aliases for the grid, and rows are limited to the
			// selected term and the course code in the box, ordered by xh.
			strSQL +=" select xh as '学号',termcode as '学期',xxxq as '选修学期',kcbh as '课程编号',bjid as '开课班级',cj as '成绩',kcxf as '课程学分',xwk as '是否学位'";
		  strSQL +="from py_cj where termcode=@termcode";
		  strSQL +=" and kcbh=@kcbh" ;
		  strSQL +="  order by xh ";

		  DataSet dsResult = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, strSQL,
			  new SqlParameter("@termcode",drptermcode.SelectedValue.ToString()),
			  new SqlParameter("@kcbh",CourseCodeTextBox.Text.Trim()));
		  dgData1.DataSource =dsResult.Tables[0].DefaultView;
		  dgData1.DataBind();
		}

		private void dgData1_PageIndexChanged(object sender, Infragistics.WebUI.UltraWebGrid.PageEventArgs e)
		{
			this.dgData1.DisplayLayout.Pager.CurrentPageIndex=e.NewPageIndex;
			BindData();
		}

		private void cmdExit_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("../index.aspx");
		}

		private void btnClear_Click(object sender, System.EventArgs e)
		{
			string act ="";
			string mysql="";
			string mynj=YearTextBox.Text;

			// The configuration row for this action supplies the table name; with no such row
			// nothing is deleted.
			DataSet myDs =GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text,"select * from dataimpexp where actionid='"+action+"'");
			if (myDs.Tables[0].Rows.Count <=0)
				return;

			act =myDs.Tables[0].Rows[0]["ttablename"].ToString();
			
			// 'where 1=1' lets each filter be added with ' and '. With year 2024 the statement
			// becomes delete from <table> where 1=1 and nj=@nj and xsfl='30' and xslb='5'; a blank
			// year drops the nj filter.
			mysql ="delete from "+act+" where 1=1";
			
			if (mynj.Trim() !="")
				mysql +=" and nj=@nj";
			
			mysql +=" and xsfl='30' and xslb='5'";
			// ExecuteDataset runs the delete and its returned data set is ignored; the grid is
			// rebound afterwards.
			GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, mysql, new SqlParameter("@nj",mynj));
			
			BindData();
		}

	}
}
