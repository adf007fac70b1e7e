/*
 * Lists score rows from yytk_bxcj joined to xj for the term in dlistxq, optionally narrowed by
 * department and student number, and lets the user edit scores in the grid, delete rows, export
 * the list to a DBF file or import a file that updates scores. Page_Load fills the three drop-down
 * lists once, and the grid is bound only later, through BindData. BindData gets its query from
 * BiuldSQL and reapplies the sort and page index kept in Session["cert46"] and Session["page"]. An
 * import runs btnInsert_Click, then UploadFile, then DataImp. UploadFile must come first because
 * it sets sUploadPath and returns the name stored in sFileName, and DataImp reads both.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using LogicLayer;
using GmisData;
using System.IO;
using Microsoft.Win32;
using System.Resources;
using System.Data.SqlClient;
namespace Gmis.DegreeEnglish
{
	public class ScoreEntryPage : PageBase
	{
		protected System.Web.UI.WebControls.DropDownList dlistxq;
		protected System.Web.UI.WebControls.ImageButton BtnCancel;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DropDownList LanguageList;
		protected System.Web.UI.WebControls.DropDownList DepartmentList;
		protected System.Web.UI.WebControls.TextBox StudentIdBox;
		protected System.Web.UI.WebControls.LinkButton btnSave;
		protected System.Web.UI.WebControls.ImageButton btnInsert;
		protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;

		/// <summary>
		/// Relative folder "./uploadfiles/yyyy/" set by UploadFile. DataImp reads it in the same
		/// request, because this field is not kept across postbacks.
		/// </summary>
		protected string sUploadPath;
		/// <summary>
		/// Name returned by UploadFile, or empty when nothing was posted.
		/// </summary>
		protected string sFileName;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The lists are bound only on the first request, so postbacks keep the user's
			// selections. The grid stays empty until a sort, page change, delete, cancel, export
			// or import binds it.
			if (!IsPostBack)
			{
				BindTerm();
				BindYX();
				BindYzjb();
			}
		}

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
			this.BtnCancel.Click += new System.Web.UI.ImageClickEventHandler(this.BtnCancel_Click);
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.btnInsert.Click += new System.Web.UI.ImageClickEventHandler(this.btnInsert_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}

		/// <summary>
		/// Doubles single quotes so the value can sit inside a '...' SQL literal, for example a'b
		/// becomes a''b. A null value becomes an empty string.
		/// </summary>
		private static string SqlText(string s)
		{
			return s==null?"":s.Replace("'","''");
		}

		private void GetStudentInfo(string id)
		{
			Hashtable ht=DataQueryClass.GetaStudentForAll(id);
			return;
		}
		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			HtmlTable tb=(HtmlTable)this.Page.FindControl("tbedit");
			tb.Visible=false;
		}

		private void BindYX()
		{
			// Builds the department list only from students who have rows in yytk_bxcj. It reads
			// the code from xj and the name from py_xs.
			string sql=@"select distinct yxdm=(select yxsh from xj where xh=a.xh),yxmc=(select xsmc from py_xs where xsbh=(select yxsh from xj where xh=a.xh)) from yytk_bxcj a ";
			DataTable dt=GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql).Tables[0];
			this.DepartmentList.DataSource=dt;
			this.DepartmentList.DataTextField="yxmc";
			this.DepartmentList.DataValueField="yxdm";
			DepartmentList.DataBind();
			// The prompt has an empty value, which BiuldSQL treats as "no department filter".
			this.DepartmentList.Items.Insert(0,new ListItem("--请选择--",""));
		}
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			HtmlTable tb=(HtmlTable)this.Page.FindControl("tbedit");
			tb.Visible=true;
		}

		private void BindTerm()
		{
			// There is no prompt item, so the highest kqbh is selected by default and every query
			// filters on a term.
			string sql="select kqbh,kqmc from yytk_kq order by kqbh desc";
			dlistxq.DataSource=GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql);
			dlistxq.DataTextField="kqmc";
			dlistxq.DataValueField="kqbh";
			dlistxq.DataBind();
		}


		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header and footer items have ItemIndex -1, so only data rows get the hover colours.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			//删除确认
			LinkButton deletebtn = (LinkButton) e.Item.FindControl("LinkButton1");
			// When the user cancels the confirm box it returns false, which stops the delete
			// postback.
			if(deletebtn!=null)deletebtn.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}
		private void BindYzjb()
		{
			string sql="select yzjbbm,yzjb from  dm_yzjb where left(yzjbbm,1)<'2' order by yzjbbm";
			this.LanguageList.DataSource=GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql);
			this.LanguageList.DataTextField="yzjb";
			this.LanguageList.DataValueField="yzjbbm";
			this.LanguageList.DataBind();
			// Appended after the bound rows and before the prompt is inserted, so "99" ends up
			// last and the prompt ends up at index 0.
			this.LanguageList.Items.Insert(LanguageList.Items.Count,new ListItem("其它语种","99"));
			this.LanguageList.Items.Insert(0,new ListItem("--请选择--",""));
		}
		private void BindData()
		{
			string sql=BiuldSQL();
			DataView dv=GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql).Tables[0].DefaultView;
			// Counts all matching rows, not just the rows on the current page.
			this.lblNum.Text="记录数共有：("+dv.Count+")条";
			// An empty session value leaves the rows in the SQL order, which is by a.xh.
			dv.Sort=DataQueryClass.IsNull(Session["cert46"],"").ToString();
			this.dgData.CurrentPageIndex=int.Parse(DataQueryClass.IsNull(Session["page"],"0").ToString());
			this.dgData.DataSource=dv;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				this.dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}
		private string BiuldSQL()
		{
			string sql="select a.xh,a.xm,b.xb,b.nj,yxmc=(select xsmc from py_xs where xsbh=b.yxsh),zymc=(select zymc from v_zy where id=left(b.xsfl,1)+b.zydm),";
			sql+="+b.sfzh sfzh,a.zkzh,a.kscj";
			sql+=" from yytk_bxcj a,xj b where b.xh=a.xh";

			if(this.DepartmentList.SelectedValue!="")
				sql=sql+" and b.yxsh='"+SqlText(this.DepartmentList.SelectedValue)+"'";
			if(this.StudentIdBox.Text.Trim()!="")
				sql=sql+" and a.xh='"+SqlText(this.StudentIdBox.Text.Trim())+"'";
			// The term filter is always added, even when its value is empty.
			sql=sql+" and a.kqbh='"+SqlText(this.dlistxq.SelectedValue)+"'";
			return sql+" order by a.xh";
		}
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice switches it to descending. A third click compares "x
			// desc" with "x", so the sort goes back to ascending.
			if(DataQueryClass.IsNull(Session["cert46"],"").ToString()==e.SortExpression)	
				Session["cert46"]=e.SortExpression+" desc";
			else
				Session["cert46"]=e.SortExpression;
			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The page is stored in the session so that later BindData calls stay on it.
			Session["page"]=e.NewPageIndex;
			BindData();
		}
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The student number comes from the text of the row's first cell. Only that student's
			// row for the selected term is deleted.
			string psql="delete yytk_bxcj where XH='"+SqlText(e.Item.Cells[0].Text)+"' and kqbh='"+SqlText(this.dlistxq.SelectedValue)+"'";
			GmisData.SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,psql);
			BindData();
			return;
		}
		/// <summary>
		/// Returns the index of the first item whose trimmed value equals the trimmed sval, or 0
		/// when nothing matches. In the lists that have a prompt, 0 is also the prompt's index.
		/// </summary>
		private int GetListIndex(DropDownList alist,string sval)
		{
			int li=0;
			for(int i=0;i<alist.Items.Count;i++)
			{
				if(alist.Items[i].Value.Trim()==sval.Trim())
				{
					li=i;
					break;
				}
			}
			return li;
		}

		private void BtnCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}
		private bool DataImp()
		{
			string ofile=this.sFileName;
			// Takes the last three characters in upper case. A name shorter than three characters
			// throws here.
			string filetype=ofile.Substring(ofile.Length-3,3).ToUpper();
			string path=Server.MapPath(this.sUploadPath);
			string ms="";
			DataSet dst=new DataSet();
			if(filetype=="MDB")
			{
				// Unlike the other branches, the MDB branch passes the full file path rather than
				// the folder.
				LogicLayer.DbFileMapDataSet db=new LogicLayer.DbFileMapDataSet(Server.MapPath(this.sUploadPath+ofile),ofile,LogicLayer.DbFileMapDataSet.TableType.MDB);
				dst=db.Convert();
			}
			if(filetype=="DBF")
			{
				LogicLayer.DbFileMapDataSet db=new LogicLayer.DbFileMapDataSet(path,ofile,LogicLayer.DbFileMapDataSet.TableType.DBF);
				dst=db.Convert();
			}
			if(filetype=="XLS")
			{
				LogicLayer.DbFileMapDataSet db=new LogicLayer.DbFileMapDataSet(path,ofile,LogicLayer.DbFileMapDataSet.TableType.Excel);
				dst=db.Convert();
			}
			if(filetype=="XML")
			{
				LogicLayer.DbFileMapDataSet db=new LogicLayer.DbFileMapDataSet(path,ofile,LogicLayer.DbFileMapDataSet.TableType.XML);
				dst=db.Convert();
			}
			int li=0;
			string sMsg="";

			// create subTransaction and connection
			SqlConnection mySqlConnection = new SqlConnection(DbConfig.GetSetting());
			mySqlConnection.Open();

			// All row updates share one transaction, so an import is applied completely or not at
			// all.
			SqlTransaction subTransaction = mySqlConnection.BeginTransaction();
			SqlCommand mySqlCommand = new SqlCommand("", mySqlConnection, subTransaction);

			try
			{
				string sql="";
				foreach(DataRow dr in dst.Tables[0].Rows)
				{
					li++;
					sql="";
					// The first column's value is used only to identify the failing row in error
					// text.
					sMsg=dr[0].ToString();
					// Sets both kscj and cxcj from column cj, matching by xh and the selected
					// term. A row whose xh has no match updates nothing and is not counted as an
					// error.
					sql="update yytk_bxcj set kscj='"+SqlText(dr["cj"].ToString().Trim())+"',cxcj='"+SqlText(dr["cj"].ToString().Trim())+"'"+" where kqbh='"+SqlText(this.dlistxq.SelectedValue)+"'";
					sql=sql+" and xh='"+SqlText(dr["xh"].ToString().Trim())+"'";
					mySqlCommand.CommandText=sql;
					// A failing row is recorded and the loop carries on, so the message lists
					// every bad row with its 1-based position li.
					try
					{
						mySqlCommand.ExecuteNonQuery();
					}
					catch(Exception e)
					{
						ms+=Nsoft.Common.PageBase.ts.StringToAlert(e.Message)+" 错误在第"+li.ToString()+"行,关键字："+sMsg +"'<br>";
					}
				}
				// The transaction commits only when no row failed. Otherwise it is rolled back and
				// the throw sends the collected text to the outer catch, which shows it and
				// returns false.
				if(ms.Length==0)
				{
					subTransaction.Commit();
					
					this.Page.RegisterStartupScript("1","<script language=javascript>alert('导入成功');</script>");
				}
				else
				{
					// rollback
					subTransaction.Rollback();
					// throw exception
					throw new Exception(ms);
				}

				return true;
			}
			catch(Exception ex)
			{
				PageCtrl.ShowMessage(this,"导入失败："+ex.Message);
				return false;
			}
			finally
			{
				// close db connection
				mySqlConnection.Close();
			}
		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			// The export runs BiuldSQL again itself, so the file ignores the grid's sort and
			// paging.
			BindData();
			// Each export gets a fresh folder, so exports of the same file name do not land in the
			// same place.
			string exportDir = Guid.NewGuid().ToString("N");
			Directory.CreateDirectory(Server.MapPath("../out/" + exportDir + "/"));
			LogicLayer.DbFileMapDataSet db=new LogicLayer.DbFileMapDataSet(Server.MapPath("../out/" + exportDir + "/"),"学位英语",LogicLayer.DbFileMapDataSet.TableType.DBF);

			DataSet dst=GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,this.BiuldSQL());
			string ms="";
			if(db.Convert(dst))
			{
				ms=PageBase.UrlBase+"/out/" + exportDir + "/"+ "学位英语.dbf";
				// The file is opened in a new window through script written to the response.
				Response.Write("<script language=javascript>window.open('"+ms+"')</script>");
			}
			else
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			string sxh;
			TextBox tb;
			bool failed=false;
			// Only the items on the current grid page are saved. Each one is keyed by DataKeys at
			// its ItemIndex and runs as a separate statement, so one failure does not stop or undo
			// the others.
			foreach(DataGridItem dgi in dgData.Items)
			{
				sxh=this.dgData.DataKeys[dgi.ItemIndex].ToString();
				tb=(TextBox)dgi.FindControl("txtcj");
				try
				{
					GmisData.SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update yytk_bxcj set kscj='"+SqlText(tb.Text)+"',cxcj='"+SqlText(tb.Text)+"' where xh='"+SqlText(sxh)+"' and kqbh='"+SqlText(this.dlistxq.SelectedValue)+"'");
				}
				catch
				{
					failed=true;
				}
			}

			if(failed)
				PageCtrl.ShowMessage(this,"部分成绩保存失败！");
			else
				PageCtrl.ShowMessage(this,"保存成功！");
		}

		private string UploadFile()
		{
			if(upFile.PostedFile.ContentLength>0)
			{
				string fileName=upFile.PostedFile.FileName;
				// Splits on backslashes because the posted name may include the client's full
				// path.
				string[] fs=fileName.Split(new char[]{'\\'});
				fileName=Path.GetFileName(fs[fs.Length-1]);

				int filelen=upFile.PostedFile.ContentLength;
				string filetype=upFile.PostedFile.ContentType;
				// Uploads are grouped into one folder per year, and the folder is created when it
				// is missing.
				string FileStorePath="./uploadfiles/"+DateTime.Now.ToString("yyyy")+"/";
				sUploadPath=FileStorePath;
				if(!Directory.Exists(Server.MapPath(FileStorePath)))
				{
					//目录不存在，创建
					Directory.CreateDirectory(Server.MapPath(FileStorePath));
				}

				FileStorePath=Server.MapPath(FileStorePath);

				upFile.PostedFile.SaveAs(FileStorePath+"/"+fileName);

				return fileName;	
			}
			else
				return "";
		}

		private void btnInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(upFile.PostedFile.ContentLength<=0)
			{
				PageCtrl.ShowMessage(this,"请选择上传的数据文件!");
				return;
			}

			// The extension is checked on the client file name before anything is saved. The grid
			// is rebound only when DataImp reports success.
			string filetype=upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length-3,3).ToUpper();
			if(filetype!="DBF" && filetype!="XLS" && filetype!="MDB" && filetype!="XML")
			{
				PageCtrl.ShowMessage(this,"请选择正确的ACCESS/EXCEL/DBF/XML文件!");
				return;
			}

			sFileName=UploadFile();
			if(DataImp())
				BindData();
		}
	}
}
