/*
 * This page lists the rows of xk_xkxx in a paged grid and imports rows into xk_xkxx_xkxm from an
 * uploaded MDB, DBF, XLS or XML file. The pager's page number is kept in Session, so every rebind
 * returns to the same page. On import, btnInsert_Click checks the file, and UploadFile saves it
 * under ./uploadfiles/ and sets sUploadPath and sFileName. DataImp then reads those fields,
 * converts the file through DbFileMapDataSet and inserts each row of the first table inside one
 * transaction. lnkToExcel_Click writes a one-row DBF template whose columns carry the same names
 * the import reads.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LogicLayer;
using GmisData;
using Nsoft.Common;
#region 类：zdxkjbxx_xkxmxxdr
namespace Gmis.DesignatedCourses
{
	/// <summary>
	/// zdxkjbxx_xkxmxxdr 的摘要说明。
	/// </summary>
	public class zdxkjbxx_xkxmxxdr : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.ImageButton btnInsert;
		protected System.Web.UI.WebControls.ImageButton btnClear;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
		protected string sUploadPath;
		//文件名
		protected string sFileName;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdExit;
		protected System.Web.UI.WebControls.DataGrid dgData;

		/// <summary>
		/// Page_Load rebinds on every request, postbacks included, so the grid always reflects the
		/// page number stored in Session.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			BindData();
		}

		#region WebControl 事件定义
		override protected void OnInit(EventArgs e)			
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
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

		#region 自定义方法
		//数据绑定
		private void BindData()
		{
			string sql=@"select id,xkmc from xk_xkxx order by id";
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql).Tables[0].DefaultView;
			lblNum.Text="(共:"+dv.Table.Rows.Count+"条记录)";
			pager.PageSize=15;
			pager.RecordCount=dv.Count;
			// The page number is stored by pager_PageChanged. When it is absent, "1" is used, so
			// the first page is shown.
			pager.CurrentPageIndex=int.Parse(ts.IsNull(Session["zdxkjbxx_xkddqk_page"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize+"</b></font>条记录";

			// The pager counts pages from one and the DataGrid from zero, hence the minus one. For
			// example, a stored 3 gives pager page 3 and grid index 2.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["zdxkjbxx_xkddqk_page"],"1").ToString())-1;
			// An empty sort string leaves the rows in the query's order by id.
			dv.Sort=ts.IsNull(Session["zdxkjbxx_xkddqk_sort"],"").ToString();
			dgData.DataSource=dv;
			// If binding throws, such as when the stored page lies beyond the grid's page count,
			// the catch retries on the last page.
			try{
				dgData.DataBind();
			}
			catch{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}

		//导入数据

		private bool DataImp()
		{
			string filename=sFileName;
			// The type comes from the last three characters of the name, upper-cased. For example,
			// "data.xls" gives "XLS".
			string extname=filename.Substring(filename.Length-3,3).ToUpper();
			string fpath=Server.MapPath(sUploadPath);
			string sTemp="";

			DataSet ds = new DataSet();
			DbFileMapDataSet fmap = null;
			if(extname=="MDB") 
			{
				// Only the MDB case passes the full file path. The other types pass the folder and
				// the file name separately.
				fmap = new DbFileMapDataSet(Server.MapPath(sUploadPath+filename),filename,DbFileMapDataSet.TableType.MDB) ;
				ds = fmap.Convert();
			}

			if(extname=="DBF") 
			{
				fmap = new DbFileMapDataSet(fpath,filename,DbFileMapDataSet.TableType.DBF) ;
				ds = fmap.Convert();
			}
			if(extname=="XLS") 
			{
				fmap = new DbFileMapDataSet(fpath,filename,DbFileMapDataSet.TableType.XLS) ;
				ds = fmap.Convert();
			}

			if(extname=="XML") 
			{
				fmap = new DbFileMapDataSet(fpath,filename,DbFileMapDataSet.TableType.XML) ;
				ds = fmap.Convert();
			}
			

			SqlConnection conn=new SqlConnection(DbConfig.GetSetting());
			conn.Open();
			SqlTransaction tran;
			// Every row insert runs in this one transaction, so the import is kept or discarded as
			// a whole.
			tran=conn.BeginTransaction();
			SqlCommand cmd=new SqlCommand("",conn,tran);
			int cur_i=0;
			string sKey,sSQL1="",sSQL2,sSQL;
			foreach(DataRow dr in ds.Tables[0].Rows) 
			{ 
				sKey="";
				sSQL1="insert into xk_xkxx_xkxm ( "; 
				sSQL2=" select "; 
				cur_i++; 
				sSQL="";
				// The first column's value serves only as the key shown in error messages.
				sKey=dr[0].ToString();

				sSQL1+="xkdm,xmpzh,xmmc,xmfzr,fzrszdw,qsn,qsy,zzn,zzy,xmzjf,sfjt,jtn,jty,xmdkqk,xmzcy,bz)";
				// Each of the sixteen columns is read by name, wrapped in single quotes, with any
				// embedded quote doubled.
				sSQL2+=" '"+dr["xkdm"].ToString().Replace("'","''")+"',";
				sSQL2+="'"+dr["xmpzh"].ToString().Replace("'","''")+"',";
				sSQL2+="'"+dr["xmmc"].ToString().Replace("'","''")+"',";
				sSQL2+="'"+dr["xmfzr"].ToString().Replace("'","''")+"',";
				sSQL2+="'"+dr["fzrszdw"].ToString().Replace("'","''")+"',";
				sSQL2+="'"+dr["qsn"].ToString().Replace("'","''")+"',";
				sSQL2+="'"+dr["qsy"].ToString().Replace("'","''")+"',";
				sSQL2+="'"+dr["zzn"].ToString().Replace("'","''")+"',";
				sSQL2+="'"+dr["zzy"].ToString().Replace("'","''")+"',";
				sSQL2+="'"+dr["xmzjf"].ToString().Replace("'","''")+"',";
				sSQL2+="'"+dr["sfjt"].ToString().Replace("'","''")+"',";
				sSQL2+="'"+dr["jtn"].ToString().Replace("'","''")+"',";
				sSQL2+="'"+dr["jty"].ToString().Replace("'","''")+"',";
				sSQL2+="'"+dr["xmdkqk"].ToString().Replace("'","''")+"',";
				sSQL2+="'"+dr["xmzcy"].ToString().Replace("'","''")+"',";
				sSQL2+="'"+dr["bz"].ToString().Replace("'","''")+"'";
				// This gives "insert into xk_xkxx_xkxm (...) select '..',...", where a SELECT of
				// literals supplies one row.
				sSQL=sSQL1+sSQL2;
				cmd.CommandText=sSQL;
				try
				{
					cmd.ExecuteNonQuery();
				}
				catch (System.Exception ex)
				{
					// A failed insert does not stop the loop. Its message is collected with the
					// one-based row number and key, so all failing rows are reported together.
					sTemp=sTemp+ts.StringToAlert(ex.Message)+" 错误在第"+cur_i+"行,关键字："+sKey+"'<br>";
				}
			}

			// The commit happens only when no row failed. Otherwise the rollback runs and the
			// collected text is thrown, and btnInsert_Click shows it.
			if(sTemp.Length==0)
			{
				tran.Commit();
				this.Page.RegisterStartupScript("1", "<script language=javascript>alert('导入成功');</script>");
			}
			else
			{
				tran.Rollback();
				cmd.Dispose();
				conn.Close();
				throw new Exception(sTemp);
			}
			conn.Close();

			return true;		
		}		
	
		//上传文件,返回给当前的文件名
		private string UploadFile()
		{
			// When nothing was posted, an empty name is returned.
			if (upFile.PostedFile.ContentLength>0)
			{
				string FileName=upFile.PostedFile.FileName;
				char[] sp={'\\'};
				// The name is split on backslashes and reduced with GetFileName so that only the
				// base name is kept when the client sends a full path.
				string[] sList=FileName.Split(sp);
				FileName=System.IO.Path.GetFileName(sList[sList.Length-1]);
				int FileSize=upFile.PostedFile.ContentLength;
				string ContentType=upFile.PostedFile.ContentType;
				//取得上传路径
				string path="./uploadfiles/";
				// DataImp reads sUploadPath, so UploadFile must run before it.
				sUploadPath=path;
				//导出路径不存在则创建
				if (!System.IO.Directory.Exists(Server.MapPath(path)))
					System.IO.Directory.CreateDirectory(Server.MapPath(path));
				path=Server.MapPath(path);							
				//上传文件
				upFile.PostedFile.SaveAs(path+"/"+FileName);

				return FileName;
			}
			//if not file
			else
			{
				return "";
			}
		}

		#endregion
		private void cmdExit_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("../index.aspx");
		}

		private void btnInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (upFile.PostedFile.ContentLength <= 0)
			{
				PageCtrl.ShowMessage(this,"请选择上传的数据文件!");
				return;
			}
			// The check uses the same last-three-characters rule as DataImp, so only the four
			// types DataImp converts get through.
			if(upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length-3,3).ToUpper()!="DBF" &&
				upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length-3,3).ToUpper()!="XLS" &&
				upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length-3,3).ToUpper()!= "MDB" &&
				upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length-3,3).ToUpper()!= "XML")
			{
				PageCtrl.ShowMessage(this,"请选择正确的ACCESS/EXCEL/DBF/XML文件!");
				return;
			}
			//调用导入文件
			sFileName=UploadFile();
			try
			{
				DataImp();		
			}
			catch(Exception err)
			{
				PageCtrl.ShowMessage(this,"导入失败："+err.Message);
			}
		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			// The query returns one row of caption literals, aliased to the column names DataImp
			// reads, so the exported file serves as an import template.
			string sql="select '重点学科代码' xkdm,'项目批准号' xmpzh,'项目名称' xmmc,'项目负责人' xmfzr,'负责人所在单位' fzrszdw,'起始年' qsn,'起始月' qsy,'终止年' zzn,'终止月' zzy,'项目总经费' xmzjf,'是否结题(1：是，0：否)' sfjt,'结题年' jtn,'结题月' jty,'项目到款情况' xmdkqk,'项目组成人员' xmzcy,'备注' bz";
			// The GUID in "N" format gives 32 hex digits. Each export gets its own folder, so
			// concurrent exports do not write to the same file.
			string exportDir = Guid.NewGuid().ToString("N");
			System.IO.Directory.CreateDirectory(Server.MapPath("../out/" + exportDir + "/"));
			DbFileMapDataSet fmap = new DbFileMapDataSet(Server.MapPath("../out/" + exportDir + "/"),"xkxm",DbFileMapDataSet.TableType.DBF) ;
			DataSet ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text ,sql);
			string imgfilename="" ;
			if(fmap.Convert(ds)==true)
			{
				imgfilename=PageBase.UrlBase+"/out/" + exportDir + "/"+"xkxm"+".dbf";	
				// A script written into the response opens the DBF's URL in a new window.
				Response.Write("<script language=javascript>window.open('"+imgfilename+"')</script>");
			}
			else
			{
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
			}
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			//记录返回当前页
			Session["zdxkjbxx_xkddqk_page"]=e.NewPageIndex;
			//绑定数据
			BindData();
		}
	}
}
#endregion
