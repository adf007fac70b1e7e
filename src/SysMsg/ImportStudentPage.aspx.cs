/*
 * Uploads a data file, stages its rows into the table a dataimpetable mapping names, checks them
 * with a stored procedure and then moves the staged rows into xj. An upload click first runs
 * UploadFile, which saves the file and sets sUploadPath. DataImp then reads the file into a
 * DataSet chosen by its extension, deletes earlier rows for the selected xslb, and inserts one
 * parameterized row per source row inside a single transaction. BindData shows the staged
 * xj_dataimp rows in dgData1, and BindData1 pages the procedure's result in dgData. TransferButton
 * stays disabled until that result is empty.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Nsoft.Common;
using GmisData;
using LogicLayer;
using Wuqi.Webdiyer;

namespace Gmis.SysMsg
{
	public class ImportStudentPage : PageBase
	{
		protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.TextBox YearBox;
		protected System.Web.UI.WebControls.TextBox EnrollDateBox;
		protected Infragistics.WebUI.UltraWebGrid.UltraWebGrid dgData1;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		/// <summary>
		/// Relative year folder set by UploadFile and mapped back to a physical path in DataImp;
		/// page fields start empty on every request, so both must run in the same postback.
		/// </summary>
		protected string sUploadPath;
		protected string sFileName;
		protected System.Web.UI.WebControls.DropDownList StudentCategoryList;
		protected System.Web.UI.WebControls.LinkButton cmdExit;
		protected System.Web.UI.WebControls.ImageButton btnInsert;
		protected System.Web.UI.WebControls.ImageButton btnClear;
		protected System.Web.UI.WebControls.Button ValidateDataButton;
		protected System.Web.UI.WebControls.Button TransferButton;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.Button AbnormalResultButton;
		protected System.Web.UI.WebControls.Button ShowResultButton;
		protected System.Web.UI.WebControls.DropDownList SchoolTypeList;
		/// <summary>
		/// Key that selects the dataimpetable rows; each row maps one target field (tfield) to a
		/// source column or a placeholder (sfield).
		/// </summary>
		string action="impzyxws_tmp"; 

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				// These defaults become the nj and rxrq values that DataImp writes and that
				// BindData, btnClear and TransferButton filter on.
				YearBox.Text=DateTime.Now.ToString("yyyy");
				EnrollDateBox.Text=DateTime.Now.ToString("yyyy-MM-dd");
				// BindDrop must run before BindData, because BindData reads
				// SchoolTypeList.SelectedValue, which is empty until the list is bound.
				BindDrop();
				BindData();
			}

		}
		private void BindDrop()
		{
			// The xsfl value '20' matches the literal DataImp writes for @xsfl and the filter
			// btnClear uses.
			SchoolTypeList.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_xslb where xsfl='20' order by xslbm ");
			SchoolTypeList.DataTextField="xslb";
			SchoolTypeList.DataValueField="xslbm";
			SchoolTypeList.DataBind();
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
			this.ValidateDataButton.Click += new System.EventHandler(ValidateDataButton_Click);
			this.TransferButton.Click += new System.EventHandler(TransferButton_Click);
			this.btnClear.Click += new System.Web.UI.ImageClickEventHandler(this.btnClear_Click);
			this.AbnormalResultButton.Click += new System.EventHandler(this.AbnormalResultButton_Click);
			this.ShowResultButton.Click += new System.EventHandler(this.ShowResultButton_Click);
			this.cmdExit.Click += new System.EventHandler(this.cmdExit_Click);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private string AddParam(SqlCommand cmd,string value)
		{
			string name="@p"+cmd.Parameters.Count.ToString();
			cmd.Parameters.Add(new SqlParameter(name,value));
			return name;
		}
		
		private bool DataImp()
		{
			string filename=sFileName;
			string nj=YearBox.Text;
			string rxrq=this.EnrollDateBox.Text;
			// Takes the last three characters, upper-cased, to pick the reader. A name shorter
			// than three characters throws ArgumentOutOfRangeException.
			string tp= filename.Substring(filename.Length-3,3).ToUpper();
			string dburl=Server.MapPath(sUploadPath); 
			string msg="";
			DataSet dsData=new DataSet();
			if (tp=="MDB"){
				// The MDB reader is given the full file path; the other readers get the folder and
				// the file name separately.
				DbFileMapDataSet db = new DbFileMapDataSet(System.IO.Path.Combine(dburl,filename),filename,DbFileMapDataSet.TableType.DB);//转化为DataSet
				dsData=db.Convert();
			}
			//dsData表里包含了 MDB 里表的数据
			if (tp=="DBF"){
				DbFileMapDataSet db = new DbFileMapDataSet(dburl,filename,DbFileMapDataSet.TableType.DBF);//转化为DataSet
				dsData=db.Convert();
			}
			if (tp=="XLS"){
				DbFileMapDataSet db = new DbFileMapDataSet(dburl,filename,DbFileMapDataSet.TableType.EXCEL);//转化为DataSet
				dsData=db.Convert();
			}
			if (tp=="XML"){
				DbFileMapDataSet db = new DbFileMapDataSet(dburl,filename,DbFileMapDataSet.TableType.XML);//转化为DataSet
				dsData=db.Convert();
			}

			//获得转换表
			DataSet dsImpetable=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
				"select * from dataimpetable where actionid='"+action+"'"); 
			string toTable="";

			// With no mapping rows nothing is touched and false is returned, so btnInsert skips
			// BindData.
			if (dsImpetable.Tables[0].Rows.Count<=0){
				return false;
			}
			else{
				// Only the first mapping row's ttablename is read; it becomes the target of both
				// the delete and the inserts.
				toTable=dsImpetable.Tables[0].Rows[0]["ttablename"].ToString();
				int n=0;
				string key="";
				string sqls="";
				string tFileds="";
				string sFileds="";

				//转入时先删除相同学生类别的数据
				string insertsql="insert into "+toTable+"( ";
				string selectsql=" select ";

				SqlConnection conn=new SqlConnection(DbConfig.GetSetting());
				conn.Open();
				// The delete and every insert share this transaction, so a rollback also restores
				// the rows the delete removed.
				SqlTransaction sqlTran=conn.BeginTransaction();	//开始一事务；
				SqlCommand cmd = new SqlCommand("",conn,sqlTran);

				try{
					cmd.CommandText="delete from "+toTable+" where xslb=@xslb and xwlx='5'";
					cmd.Parameters.Add(new SqlParameter("@xslb",SchoolTypeList.SelectedValue));
					cmd.ExecuteNonQuery();
				}
				catch{
					// A failed delete only shows a message; the import still goes on.
					PageCtrl.ShowMessage(this,"清除数据出错！");
				}
				
								
				try{
				foreach(DataRow dr in dsData.Tables[0].Rows){//遍历所有数据
					n++;
					tFileds="";
					sFileds="";
					// The first column's value identifies the row in error messages.
					key=dr[0].ToString();
					// Clearing drops @xslb from the delete and the previous row's values, so each
					// row's parameter names restart at @p0.
					cmd.Parameters.Clear();

					//创建目的Insert 语句
					//循环匹配字段
					foreach(DataRow dr1 in dsImpetable.Tables[0].Rows){
						tFileds=tFileds+dr1["tfield"].ToString()+",";
						// Mapping rows marked this way take their value from the uploaded row's
						// sfield column. All other rows use the placeholders below or a literal.
						if (dr1["stablename"].ToString()=="导入时选择"){
							switch(dr1["tfieldtype"].ToString().ToLower()){
								case "字符型":
									// A non-empty sformat is an SQL expression: it is lower-cased
									// and the sfield name in it is replaced by the parameter. For
									// example, sfield "xm" with sformat "ltrim(xm)" becomes
									// "(ltrim(@p0))".
									if (dr1["sformat"].ToString()=="")
										sFileds=sFileds+AddParam(cmd,dr[dr1["sfield"].ToString()].ToString())+",";
									else
										sFileds=sFileds +"("+dr1["sformat"].ToString().ToLower().Replace(dr1["sfield"].ToString().ToLower(),
											AddParam(cmd,dr[dr1["sfield"].ToString()].ToString()))+"),";
									break;
								case "日期型":
									// Here sformat is the convert style argument; for example,
									// style 120 on the fourth value gives
									// "convert(datetime,@p3,120)".
									sFileds=sFileds +" convert(datetime,"+AddParam(cmd,dr[dr1["sfield"].ToString()].ToString())+","+dr1["sformat"].ToString()+"),";
									break;
								case "数值型":
									sFileds=sFileds+AddParam(cmd,dr[dr1["sfield"].ToString()].ToString())+",";
									break;
								default:
									break;

							}
						}
						else{
							// Placeholders bind page values; @xsfl and @xwlx are written as fixed
							// literals, and any other sfield text is inserted as a quoted literal
							// itself.
							switch(dr1["sfield"].ToString().ToLower()){
								case "@nj":
									sFileds=sFileds+AddParam(cmd,nj)+",";
									break;
								case "@rxrq":
									sFileds=sFileds+AddParam(cmd,rxrq)+",";
									break;
								case "@xsfl":
									sFileds+="'20',";
									break;
								case "@xslb":
									sFileds=sFileds+AddParam(cmd,SchoolTypeList.SelectedValue)+",";
									break;
								case "@xwlx":
									sFileds+="'5',";
									break;
								default:
									sFileds=sFileds+"'"+dr1["sfield"].ToString()+"',";
									break;

							}
						}
					}
					// Removes the trailing comma each append leaves.
					tFileds=tFileds.Substring(0,tFileds.Length-1);
					sFileds=sFileds.Substring(0,sFileds.Length-1);

					// Produces, for example, "insert into T( xh,xm) select @p0,@p1": an INSERT ...
					// SELECT with no FROM, which inserts one row.
					sqls=insertsql+tFileds+ ")"+selectsql+sFileds;
					cmd.CommandText=sqls; 
					// A failing row is recorded and the loop continues, so the message lists every
					// bad row with its 1-based number n and its key.
					try{
						cmd.ExecuteNonQuery();			//执行插入
					}
					catch(Exception e1){
						msg+=PageBase.ts.StringToAlert(e1.Message)+" 错误在第"+n.ToString()+"行,关键字："+key+"'<br>";
					}
				}
				}
				catch{
					// Errors outside the per-row catch, such as a mapped sfield missing from the
					// uploaded columns, undo everything and propagate to btnInsert.
					sqlTran.Rollback();
					conn.Close();
					throw;
				}
				// The batch commits only when every row succeeded. Otherwise it rolls back and
				// throws the collected messages, which btnInsert shows.
				if (msg.Length==0){
					sqlTran.Commit();	//提交一事务；	
					this.RegisterStartupScript("1","<script language=javascript>alert('导入成功');</script>");
				}
				else{
					sqlTran.Rollback();	//回滚一事务；
					cmd.Dispose();
					sqlTran.Dispose();
					conn.Close();
					throw new Exception(msg);
				}
				conn.Close();
				
				return true;
			}
			
		}

		private string UploadFile()
		{
			// Returns "" when nothing was posted or the folder check fails; btnInsert treats "" as
			// a bad path.
			if (upFile.PostedFile.ContentLength > 0)
			{
				//获取上传文件的文件名
				string fileName = upFile.PostedFile.FileName;
				//从绝对路径中只获取文件名
				string[] strName = fileName.Split('\\');
				//数组中的最后一组字符就是文件名
				fileName = System.IO.Path.GetFileName(strName[strName.Length - 1]);

				//保存文件到你指定的目录下
				string SaveFolder = "./uploadfiles/"+YearBox.Text+"/";
				// YearBox text becomes part of the folder. Both paths are resolved in full and
				// compared, so a year such as ".." that resolves outside uploadfiles returns "",
				// while uploadfiles itself is accepted.
				string baseFolder = System.IO.Path.GetFullPath(Server.MapPath("./uploadfiles/")).TrimEnd('\\','/');
				string targetFolder = System.IO.Path.GetFullPath(Server.MapPath(SaveFolder)).TrimEnd('\\','/');
				if (fileName=="" || (string.Compare(targetFolder,baseFolder,true)!=0
					&& !targetFolder.StartsWith(baseFolder+System.IO.Path.DirectorySeparatorChar,StringComparison.OrdinalIgnoreCase)))
					return "";
				// Set before saving so DataImp can find the file in the same request.
				sUploadPath=SaveFolder;
				if(!System.IO.Directory.Exists(Server.MapPath(SaveFolder)))
					System.IO.Directory.CreateDirectory(Server.MapPath(SaveFolder));
				SaveFolder =Server.MapPath(SaveFolder)  ;
				upFile.PostedFile.SaveAs(SaveFolder + "/" + fileName);
				return fileName;
			}
			else
				return "";
		}

		private void BindData()
		{
			// Uses the same filter as TransferButton, so the grid lists exactly the rows a
			// transfer copies.
			string sqlData=" select * from xj_dataimp where xslb=@xslb and xwlx='5' and nj=@nj and rxrq=@rxrq order by xh ";
			SqlParameter[] parames=new SqlParameter[3];
			parames[0]=new SqlParameter("@xslb",SchoolTypeList.SelectedValue);
			parames[1]=new SqlParameter("@nj",YearBox.Text);
			parames[2]=new SqlParameter("@rxrq",EnrollDateBox.Text);
			DataSet ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sqlData,parames);
			
			DataSet dsImpetable=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
				"select * from dataimpetable where actionid='"+action+"'"); 
			// Only display headers change: each column matching a tfield case-insensitively is
			// renamed to that row's desc.
			foreach(DataColumn dc in ds.Tables[0].Columns)
			{
				foreach(DataRow dr1 in dsImpetable.Tables[0].Rows){
					if (dc.ColumnName.ToLower()==dr1["tfield"].ToString().ToLower())
						dc.ColumnName=dr1["desc"].ToString();
				}
			}
			dgData1.DataSource = ds.Tables[0].DefaultView;
			dgData1.DataBind();
		}

		private void dgData1_PageIndexChanged(object sender, Infragistics.WebUI.UltraWebGrid.PageEventArgs e)
		{
			// Sets the grid's page, then rebinds from the database.
			dgData1.DisplayLayout.Pager.CurrentPageIndex=e.NewPageIndex;
			this.BindData();
		}


		private void cmdExit_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("../index.aspx");
		}

		private void btnInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (upFile.PostedFile.ContentLength <= 0 ){
				PageCtrl.ShowMessage (this, "请选择上传的数据文件!" );
				return ;	
			}
			else{ 
				// Uses the same three-character extension test as DataImp, so only the four
				// supported readers are reached.
				string filetype=upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length-3,3).ToUpper();
				if ((filetype!="DBF") & (filetype!="XLS")& (filetype!="MDB")&(filetype!="XML")){
					PageCtrl.ShowMessage (this, "请选择正确的ACCESS/EXCEL/DBF/XML文件!" );
					return;
				}
				else{
					sFileName=UploadFile();
					if (sFileName==""){
						PageCtrl.ShowMessage (this, "上传文件路径不正确，请检查年级!" );
						return;
					}
					try
					{
						if (DataImp())	
							BindData();
					}
					catch(Exception err)
					{
						PageCtrl.ShowMessage(this,"导入失败："+err.Message);
						return;
					}
					// After an upload the check grid is hidden and transfer is disabled until
					// ValidateDataButton runs BindData1 again.
					dgData.Visible=false;
					pager.Visible=false;
					TransferButton.Enabled=false;
				}
			}

		}

		/// <summary>
		/// nj and rxrq filter only when filled; an empty box widens the delete to every value of
		/// that column. nopass is fixed at "1", so the xwlx filter is always added.
		/// </summary>
		private void btnClear_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string sql="";
			string nj = YearBox.Text;
			string rxrq=this.EnrollDateBox.Text;
			string nopass="1";
			ArrayList parames=new ArrayList();
			sql="delete from xj_dataimp where 1=1";
			if (nj.Trim()!=""){
				sql=sql+" and nj=@nj";
				parames.Add(new SqlParameter("@nj",nj));
			}
			if (rxrq.Trim()!=""){
				sql=sql+" and rxrq=@rxrq";
				parames.Add(new SqlParameter("@rxrq",rxrq));
			}
			
			sql=sql+" and xsfl='20' and xslb=@xslb";
			parames.Add(new SqlParameter("@xslb",SchoolTypeList.SelectedValue));

			if (nopass.Trim()!="")
				sql=sql+" and xwlx='5'";

			// ExecuteDataset runs the delete; the returned DataSet is not used.
			SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql,(SqlParameter[])parames.ToArray(typeof(SqlParameter)));
			PageCtrl.ShowMessage (this, "临时数据清除成功！");
			// BindData1 runs first, so the check grid and transfer button reflect the cleared
			// staging data.
			BindData1();
			BindData();
			dgData.Visible=false;
			TransferButton.Enabled=false;

		}
		private void ValidateDataButton_Click(object sender, System.EventArgs e)
		{
			BindData1();
		}
		private void TransferButton_Click(object sender, System.EventArgs e)
		{
			string sql="";
			SqlParameter[] parames=new SqlParameter[3];
			parames[0]=new SqlParameter("@xslb",SchoolTypeList.SelectedValue);
			parames[1]=new SqlParameter("@nj",YearBox.Text);
			parames[2]=new SqlParameter("@rxrq",EnrollDateBox.Text);

			try{
				// Only the staged rows that BindData lists are copied, and they then leave staging,
				// so a second transfer cannot copy them again; a failed copy keeps them.
				sql=sql+"insert into xj select * from xj_dataimp where xslb=@xslb and xwlx='5' and nj=@nj and rxrq=@rxrq";
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sql,parames);
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"delete from xj_dataimp where xslb=@xslb and xwlx='5' and nj=@nj and rxrq=@rxrq",parames);
				PageCtrl.ShowMessage (this, "转入学籍库成功！");
				TransferButton.Enabled=false;
			}
			catch{
				PageCtrl.ShowMessage (this, "转入出错，请与管理员联系！");
				TransferButton.Enabled=false;
			}

		}
		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// Shares one session key with dgData_PageIndexChanged; BindData1 reads it as a 1-based
			// page and subtracts one for dgData.
			this.Session["zyxwsemppage"]=e.NewPageIndex ;
			this.BindData1();
		}
		
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.Session["zyxwsemppage"]=e.NewPageIndex ;
			this.BindData1();
		}

		private void BindData1()
		{
			SqlParameter[] parames=new SqlParameter[1];
			parames[0]=new SqlParameter("@lx",SqlDbType.NVarChar);
			parames[0].Value="3";
			
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_dataimpyz_proc",parames).Tables[0].DefaultView;
			pager.PageSize = 10;
			pager.RecordCount =dv.Count;
			
			pager.CurrentPageIndex=int.Parse(PageBase.ts.IsNull(this.Session["zyxwsemppage"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";

			dgData.CurrentPageIndex =int.Parse(PageBase.ts.IsNull(this.Session["zyxwsemppage"],"1").ToString())-1;

			// A sort expression from session; an empty value leaves the procedure's order
			// unchanged.
			dv.Sort=PageBase.ts.IsNull(this.Session["zyxwsempsort"],"").ToString(); 
			dgData.DataSource=dv;
			try{
				// Binding throws when the stored page is past the end, so it retries on the last
				// page.
				dgData.DataBind();
			}
			catch{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
			dgData.Visible=true;
			pager.Visible=true;
			//当临时表中没有数据时候可以转入
			if (dv.Count>0)
				TransferButton.Enabled=false;
			else
				TransferButton.Enabled=true;
		}
		/// <summary>
		/// These two handlers toggle each other's visibility and hide or show dgData1, the
		/// staged-row grid.
		/// </summary>
		private void AbnormalResultButton_Click(object sender, System.EventArgs e)
		{
			ShowResultButton.Visible =true;
			AbnormalResultButton.Visible =false;
			dgData1.Visible =false;
		}
		private void ShowResultButton_Click(object sender, System.EventArgs e)
		{
			ShowResultButton.Visible =false;
			AbnormalResultButton.Visible =true;
			dgData1.Visible =true;
		}

	}
}
