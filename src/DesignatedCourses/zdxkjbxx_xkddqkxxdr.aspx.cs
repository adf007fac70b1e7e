/*
 * Imports teacher records for designated disciplines from an uploaded Access, DBF, Excel or XML
 * file into xk_xkxx_xkddqk, exports a one-row DBF template of its columns, and lists discipline
 * names in a paged grid. The insert button validates the extension, UploadFile saves the file and
 * sets sUploadPath, and DataImp then reads it through DbFileMapDataSet and inserts every row in
 * one transaction. The page number and sort order live in Session, so BindData, which runs on each
 * load, restores them across postbacks.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using GmisData;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;
using LogicLayer;
using Nsoft.Common;

namespace Gmis.DesignatedCourses
{
	public class zdxkjbxx_xkddqkxxdr : PageBase
	{
		protected System.Web.UI.WebControls.ImageButton btnInsert;
		protected System.Web.UI.WebControls.ImageButton btnClear;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.LinkButton cmdExit;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
		/// <summary>
		/// Set by UploadFile to the relative upload folder and read by DataImp, so the upload must
		/// run first in the same request.
		/// </summary>
		protected string sUploadPath;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.Label lblNum;
		/// <summary>
		/// File name only, without directories; an empty string means nothing was saved.
		/// </summary>
		protected string sFileName;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Runs on postbacks too, so the grid is rebuilt from the session page and sort on
			// every request.
			BindData();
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
			this.btnInsert.Click += new System.Web.UI.ImageClickEventHandler(this.btnInsert_Click);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.cmdExit.Click += new System.EventHandler(this.cmdExit_Click);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		private void BindData()
		{
			DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select id,xkmc from xk_xkxx order by id").Tables[0].DefaultView;  
			// Counts every row of the query, not just the rows on the current page.
			lblNum.Text = "(共:" + dv.Table.Rows.Count.ToString() + "条记录)";

			//用Asp.net Pager控件进行分页
			this.pager.PageSize = 15;
			this.pager.RecordCount = dv.Count;
			// The pager is 1-based; with no page in Session, this defaults to page 1.
			this.pager.CurrentPageIndex = int.Parse(ts.IsNull(this.Session["zdxkjbxx_xkddqk_page"],"1").ToString());
			this.pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			this.pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			this.pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			this.pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			// The DataGrid is 0-based, so the same session page minus one; page 1 becomes index 0.
			this.dgData.CurrentPageIndex = int.Parse(ts.IsNull(this.Session["zdxkjbxx_xkddqk_page"],"1").ToString())-1;
			// An empty sort keeps the query's id order.
			dv.Sort = ts.IsNull(this.Session["zdxkjbxx_xkddqk_sort"],"").ToString();
			this.dgData.DataSource = dv;
			try
			{
				this.dgData.DataBind();
			}
			catch
			{
				// If the stored page is past the end, DataBind throws; this retries on the last
				// page, e.g. with 20 rows and 15 per page, a stored page 5 falls back to index 1.
				this.dgData.CurrentPageIndex = this.dgData.PageCount-1;
				this.dgData.DataBind();
			}
		}

		
		private bool DataImp()
		{
			string fname = sFileName;
			// The type is the last three characters, upper-cased; "data.xls" gives "XLS".
			string ftype = fname.Substring(fname.Length-3,3).ToUpper();
			string tpath = Server.MapPath(sUploadPath);
			
			string chkError="";
			DataSet myDataSet = new DataSet();
			if (ftype == "MDB")
			{
				// Unlike the other three types, the Access case passes the mapped path including
				// the file name.
				DbFileMapDataSet mdbDataSet = new DbFileMapDataSet(Server.MapPath(sUploadPath+fname),fname,DbFileMapDataSet.TableType.Access);
				myDataSet = mdbDataSet.Convert();
			}
			if (ftype == "DBF")
			{
				DbFileMapDataSet mdbDataSet = new DbFileMapDataSet(tpath,fname,DbFileMapDataSet.TableType.Dbf);
				myDataSet = mdbDataSet.Convert();
			}
			if (ftype == "XLS")
			{
				DbFileMapDataSet mdbDataSet = new DbFileMapDataSet(tpath,fname,DbFileMapDataSet.TableType.Excel);
				myDataSet = mdbDataSet.Convert();
			}

			if (ftype == "XML")
			{
				DbFileMapDataSet mdbDataSet = new DbFileMapDataSet(tpath,fname,DbFileMapDataSet.TableType.Xml);
				myDataSet = mdbDataSet.Convert();
			}
			//sqlconnection连接打开 
			System.Data.SqlClient.SqlConnection myConnection = new System.Data.SqlClient.SqlConnection(DbConfig.GetSetting());
			myConnection.Open();
			try
			{
			//sqltransaction开始 
			System.Data.SqlClient.SqlTransaction myTran = myConnection.BeginTransaction();
			System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("", myConnection,myTran);
			
int i = 0;
string sMsg,strInsert,strSelect,strSql;
string[] sFields = new string[] {"xm","csny","xlxw","xkdm","zc","yjfx","lxdh","email","ys","bd","sd","xkfzr","fxfzr","xkzjz","bz"};
// Only the first table of the converted data set is read; i counts rows from 1 for the error text.
foreach(DataRow rowTemp in myDataSet.Tables[0].Rows)
{
sMsg ="";
strInsert ="insert into xk_xkxx_xkddqk ( ";
strSelect =" select ";
i ++;
strSql="";

// The first column's value is kept only as the key shown in error messages.
sMsg =rowTemp[0].ToString();

strInsert += "xm,csny,xlxw,xkdm,zc,yjfx,lxdh,email,ys,bd,sd,xkfzr,fxfzr,xkzjz,bz)";
strSelect += " @xm,convert(datetime,@csny),@xlxw,@xkdm,@zc,@yjfx,@lxdh,";
strSelect+="@email,@ys,@bd,@sd,";
strSelect+="@xkfzr,@fxfzr,@xkzjz,@bz";
strSql=strInsert+strSelect;
myCommand.CommandText=strSql;
myCommand.Parameters.Clear();
foreach(string sField in sFields)
    myCommand.Parameters.Add(new SqlParameter("@" + sField, rowTemp[sField].ToString()));
try
{
    myCommand.ExecuteNonQuery();
}
catch(Exception ex)
{
// Row errors are collected, not thrown, so one message lists every bad row, e.g. "错误在第3行" for the
// third.
chkError +=  ts.StringToAlert(ex.Message)+" 错误在第"+i.ToString()+"行,关键字："+sMsg+"'<br>";
}
}
			// All rows are committed only if none failed; otherwise nothing is kept and the
			// collected message is thrown to btnInsert_Click.
			if(chkError.Length==0)
			{
				myTran.Commit();
				this.Page.RegisterStartupScript("1","<script language=javascript>alert('导入成功');</script>");
			}
			else
			{
				myTran.Rollback();
				throw new Exception(chkError);
			}
			}
			finally
			{
				myConnection.Close();
			}

			return true;
		}

		private string UploadFile()
		{
			if(upFile.PostedFile.ContentLength>0)
			{
				string filepath0=upFile.PostedFile.FileName;
				// Splits on both separators so only the file name is kept when the browser sends a
				// full client path.
				string[] filepath = filepath0.Split('\\', '/');
					filepath0=(filepath[filepath.Length-1]);
				int filesize=upFile.PostedFile.ContentLength;//得到上载文件容量  
				string filetype=upFile.PostedFile.ContentType;//得到上载文件类型  
				string submitpath="./uploadfiles/";//设置读取上传文件的路径  
				sUploadPath= submitpath;
				
				if(!System.IO.Directory.Exists(Server.MapPath(submitpath))) //如果文件目录不存在，则创建目录
					System.IO.Directory.CreateDirectory(Server.MapPath(submitpath));
						 submitpath=Server.MapPath(submitpath);  
						upFile.PostedFile.SaveAs(submitpath + "/" + filepath0);  
						return filepath0;
			}
			else
				return "";
		}

		private void cmdExit_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("../index.aspx");
		}

		private void btnInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(upFile.PostedFile.ContentLength<=0)
			{
				PageCtrl.ShowMessage(this,"请选择上传的数据文件!");
				return;
			}
			string FileType=upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length-3,3).ToUpper();
			// The last three characters must be an allowed type and follow a dot, so "dataxls" is
			// rejected.
			if((FileType!="DBF" && FileType !="XLS" && FileType !="MDB" && FileType !="XML") || !upFile.PostedFile.FileName.ToUpper().EndsWith("." + FileType))
			{
				PageCtrl.ShowMessage(this,"请选择正确的ACCESS/EXCEL/DBF/XML文件!");
				return;
			}
			sFileName = this.UploadFile();
			try
			{
				bool bln = DataImp();
			}
			catch(Exception err)
			{
				PageCtrl.ShowMessage(this,"导入失败："+err.Message);
			}
		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			// Constant literals give one row of Chinese headings, aliased to the same field names
			// that DataImp reads, so the export can be filled in and imported.
			string strSql = "select '姓名' xm,'出生年月' csny,'学历、学位' xlxw,'重点学科' xkdm,'职称' zc,'研究方向' yjfx,'联系电话' lxdh,'Email' email,'院士' ys,'博导' bd,";
            strSql += "'硕导' sd,'学科负责人' xkfzr,'方向负责人' fxfzr,'学科专家组' xkzjz,'备注' bz";
			// A new GUID folder keeps each export apart from earlier ones.
			string exportDir = Guid.NewGuid().ToString("N");
			Directory.CreateDirectory(Server.MapPath("../out/" + exportDir + "/"));
			DbFileMapDataSet myDbFileMapDataSet = new DbFileMapDataSet(Server.MapPath("../out/" + exportDir + "/"),"xktdqk",DbFileMapDataSet.TableType.Dbf);
			DataSet ds = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSql);
			string strResult = "";
			if(myDbFileMapDataSet.Convert(ds))
			{
				// The link assumes the file is xktdqk.dbf inside that folder, under the site base
				// URL.
				strResult=PageBase.UrlBase+"/out/" + exportDir + "/xktdqk.dbf";
				Response.Write("<script language=javascript>window.open('"+strResult+"')</script>");
			}
			else
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
		}

		#region DataGrid事件
		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// Storing the page lets BindData pick it up now and on later postbacks.
			this.Session["zdxkjbxx_xkddqk_page"] = e.NewPageIndex;
			BindData();			
		}

		#endregion DataGrid事件

	}
}
