/*
 * Lets a user pick an enrollment year, upload an Access, dBase, Excel or XML file of exam-subject
 * rows, and insert every row into bszs_km under that year, then shows that year's rows in a paged
 * grid. The insert button checks the file's last three characters, saves the upload into a
 * per-year folder, and only then runs the import, which reads the folder and file name from the
 * page fields the upload set. All inserts share one transaction that is committed only when no row
 * failed.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LogicLayer;
using GmisData;
using Nsoft.Common;
namespace Gmis.StudentRecords
{
	public class kskmsc : Nsoft.Common.PageBase
	{
		protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
		protected Infragistics.WebUI.UltraWebGrid.UltraWebGrid dgData1;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		/// <summary>
		/// Set by UploadFile on the same request before DataImp reads it; page fields are not kept
		/// across postbacks.
		/// </summary>
		protected string sUploadPath;//导入文件的路径
		protected string sFileName; //导入文件的文件名
		protected System.Web.UI.WebControls.LinkButton cmdExit;
		protected System.Web.UI.WebControls.ImageButton btnInsert;
		protected System.Web.UI.WebControls.DropDownList drpnj;
		protected System.Web.UI.WebControls.ImageButton btnClear;
		protected SearchYx SearchYx1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				// Filled only on the first request, so the year a user picked survives postbacks
				// instead of being reset by a rebind.
				BindDrop();
			}
		}
		
		//生成年级下拉列表
		private void BindDrop()
		{ 
			// One entry per row of zs_bszsbmsz1, with zsnd as both text and value; the selected
			// value becomes the nd column on import, listing and delete.
			drpnj.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select zsnd from zs_bszsbmsz1 ");
			drpnj.DataTextField="zsnd";
			drpnj.DataValueField="zsnd";
			drpnj.DataBind();

		}

		//转义SQL字符串中的单引号
		private static string SqlText(string value)
		{
			// Doubles each single quote so a value like O'Neil becomes O''Neil inside the quoted
			// SQL literal; null becomes an empty literal.
			return value==null?"":value.Replace("'","''");
		}

		//导入数据文件
		private bool DataImp()
		{
			string filename=sFileName;
			// The last three characters, upper-cased, pick the reader; btnInsert has already
			// rejected any suffix other than MDB, DBF, XLS and XML.
			string suffix=filename.Substring(filename.Length-3,3).ToUpper();
			string path=this.Server.MapPath(sUploadPath);
			string errMessage="";
			DataSet m_table =new DataSet();

			// The first row's xxdm decides below which column list every insert uses.
			DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select xxdm from syspara").Tables[0];

			if (suffix=="MDB") //如果是ACCESS
			{
				//源Access文件转化为DataSet
				DbFileMapDataSet dbf=new DbFileMapDataSet(Server.MapPath(sUploadPath+filename),filename,DbFileMapDataSet.TableType.Access);
				m_table=dbf.Convert();	

			}

			if (suffix=="DBF") //如果是DBF
			{
				//源DBF文件转化为DataSet
				DbFileMapDataSet dbf=new DbFileMapDataSet(path,filename,DbFileMapDataSet.TableType.DBase);
				m_table=dbf.Convert();	

			}
			
			if (suffix=="XLS") //如果是EXCEL
			{
				//源Excel文件转化为DataSet
				DbFileMapDataSet dbf=new DbFileMapDataSet(path,filename,DbFileMapDataSet.TableType.Excel);
				m_table=dbf.Convert();	

			}
			if (suffix=="XML") //如果是XML
			{
				//源XML文件转化为DataSet
				DbFileMapDataSet dbf=new DbFileMapDataSet(path,filename,DbFileMapDataSet.TableType.Xml);
				m_table=dbf.Convert();	

			}

			//定义了一个SQL连接对象
			SqlConnection sqlconn;
			//取得SQL数据库连接字符串并赋予连接对象
			sqlconn=new SqlConnection(DbConfig.GetSetting());
			//打开sqlconn SQL数据库连接对象
			sqlconn.Open();
			//为SQL连接对象sqlconn创建事务
			SqlTransaction trans=sqlconn.BeginTransaction();
			//为SQL连接对象sqlconn创建命令对象
			SqlCommand mycommand=new SqlCommand("",sqlconn,trans);
			int num=0;
			// Only the first table of the converted file is imported, and it must have the columns
			// named below.
			foreach(DataRow datarow in m_table.Tables[0].Rows)
			{
				string sMessage="";
				string sSql="insert into bszs_km ( ";
				string strinsert=" select ";
				num++;
				string strinsert1="";
				// The first column's value is kept only to identify the row in an error message.
				sMessage=datarow[0].ToString();

				// For either of these two xxdm codes the dsxm column is also inserted; otherwise
				// it is left out of both the column list and the values.
				if(dt.Rows[0]["xxdm"].ToString()=="10315"||dt.Rows[0]["xxdm"].ToString()=="10344")//这两所学校的导入数据包含导师姓名
				{
					sSql=sSql+"nd,yxsh,zydm,yjfxdm,yjfxmc,dsbh,dsxm,dssx,kskmdm,kskmmc)";
					strinsert=strinsert+" '"+SqlText(drpnj.SelectedValue)+"', '"+SqlText(datarow["yxsdm"].ToString())
						+"','"+SqlText(datarow["zydm"].ToString())
						+"','"+SqlText(datarow["yjfxdm"].ToString())
						+"','"+SqlText(datarow["yjfxmc"].ToString())
						+"','"+SqlText(datarow["dsbh"].ToString())
						+"','"+SqlText(datarow["dsxm"].ToString())
						+"','"+SqlText(datarow["dssx"].ToString())
						+"','"+SqlText(datarow["kskmdm"].ToString())
						+"','"+SqlText(datarow["kskmmc"].ToString())+"'";
				}
				else
				{
					sSql=sSql+"nd,yxsh,zydm,yjfxdm,yjfxmc,dsbh,dssx,kskmdm,kskmmc)";
					strinsert=strinsert+" '"+SqlText(drpnj.SelectedValue)+"', '"+SqlText(datarow["yxsdm"].ToString())
						+"','"+SqlText(datarow["zydm"].ToString())
						+"','"+SqlText(datarow["yjfxdm"].ToString())
						+"','"+SqlText(datarow["yjfxmc"].ToString())
						+"','"+SqlText(datarow["dsbh"].ToString())
						+"','"+SqlText(datarow["dssx"].ToString())
						+"','"+SqlText(datarow["kskmdm"].ToString())
						+"','"+SqlText(datarow["kskmmc"].ToString())+"'";
				}
			
				strinsert1=sSql+strinsert;
				mycommand.CommandText=strinsert1;
				try
				{	
					//执行SQL数据插入命令
					mycommand.ExecuteNonQuery();
				}
				catch(Exception err)
				{
					// A failing row does not stop the loop; messages pile up, e.g. with three rows
					// where row 2 fails, one line ending in 错误在第2行 plus its key is added and rows
					// 1 and 3 still run.
					errMessage=errMessage+ts.StringToAlert(err.Message)+" 错误在第"+num.ToString()+"行,关键字："+sMessage+"'<br>";
				}
			}


			//如果全部数据导入成功则Commit
			if (errMessage.Length ==0)
			{
				trans.Commit();
				
				//用script提示导入成功
				Page.RegisterStartupScript("1", "<script language=javascript>alert('导入成功');</script>");
			}
			else //有任何数据导入错误则回滚
			{
				// Rolling back discards the rows that did succeed, so a file is imported entirely
				// or not at all; the thrown text is shown by btnInsert.
				trans.Rollback();
				
				//用函数throw出错误信息进行表单验证
				throw new Exception(errMessage);
			}

			//关闭SQL连接对象
			sqlconn.Close();
			// Reaching this line means the commit happened; failures leave by the exception above.
			return true;
		}

		private string UploadFile()
		{
			if ( upFile.PostedFile.ContentLength>0 )
			{
				//些部分用于从文件路径字符串中截取文件名
				string FileName=upFile.PostedFile.FileName;
				string[] pathsArr=FileName.Split('\\');
				// Keeps only the part after the last backslash, so a client path such as
				// C:\data\km.xls saves as km.xls.
				FileName=System.IO.Path.GetFileName(pathsArr[pathsArr.Length-1]);
				
				// Files for each year go in their own folder, created on first use.
				string filepath="./uploadfiles/"+drpnj.SelectedValue+"/";
				this.sUploadPath=filepath;
				if(!System.IO.Directory.Exists(Server.MapPath(filepath)))	System.IO.Directory.CreateDirectory(Server.MapPath(filepath));
				
				filepath=Server.MapPath(filepath);
				upFile.PostedFile.SaveAs(filepath+"/"+FileName );
				return FileName;
			}
			else
				return "";
		}


		private void BindData()
		{ 

			DataSet myDataSet ;


			//查找所选年度的记录
			string mystr =" select * from bszs_km where  nd='"+SqlText(drpnj.SelectedValue)+"'  order by yxsh ";

			myDataSet=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,mystr);
			// Listing shows only rows of the selected year, ordered by yxsh.
			dgData1.DataSource=myDataSet.Tables[0].DefaultView;
			//设置数据绑定
			dgData1.DataBind();


		}
		private void dgData1_PageIndexChanged(object sender, Infragistics.WebUI.UltraWebGrid.PageEventArgs e)
		{
			// The new page index must be set before rebinding so the grid shows that page.
			dgData1.DisplayLayout.Pager.CurrentPageIndex = e.NewPageIndex ;
			BindData();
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
			
			string tempFilenameTail=upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length-3,3);
			tempFilenameTail=tempFilenameTail.ToUpper();
				
			if(tempFilenameTail!="DBF" && tempFilenameTail!="XLS" && tempFilenameTail!="MDB" && tempFilenameTail!="XML")
			{
				PageCtrl.ShowMessage(this,"请选择正确的ACCESS/EXCEL/DBF/XML文件!");
				return;
			}
			
			sFileName=UploadFile();
			try
			{
				// BindData runs only after a committed import; a failed import shows its collected
				// row errors instead.
				if(DataImp())
					BindData();
			}
			catch(Exception err)
			{
				PageCtrl.ShowMessage(this,"导入失败："+err.Message);
			}
		}

		private void btnClear_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string errMessage="";

				errMessage="delete from  bszs_km where 1=1";
				// With no year selected, the filter is not added and every row of bszs_km is
				// deleted.
				if(drpnj.SelectedValue!="")	errMessage+=" and nd='"+SqlText(drpnj.SelectedValue)+"'";

			SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,errMessage);
			BindData();
		}
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent wires the click and load handlers; without it none of the
			// buttons or Page_Load would run.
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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

	}
}
