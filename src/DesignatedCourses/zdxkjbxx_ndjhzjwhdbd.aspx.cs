/*
 * Adds or edits one zdxk_ndjhzj row: course code, year, remark and two uploaded file names stored
 * in gzjh and gzzj. When the query string has an id, Page_Load loads that row and replaces the
 * file inputs with the stored names plus replace and delete links. btnUp1/btnUp2 switch a slot
 * back to an upload input, and delfj1/delfj2 clear a stored name. cmdAdd_Click first saves any
 * posted files through UpFile, which gets its target path from UploadTarget, then inserts or
 * updates the row and redirects. When syspara holds one fixed code, members of group 'js' get a
 * form with the save link hidden and the key fields disabled.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;

namespace Gmis.DesignatedCourses
{
	/// <summary>
	/// CourseYearPlanEditPage 的摘要说明。
	/// </summary>
	public class CourseYearPlanEditPage : PageBase
	{
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.RequiredFieldValidator ReqName;

		protected System.Web.UI.WebControls.TextBox BusinessNameTextBox;
		protected System.Web.UI.WebControls.TextBox CreditHoursTextBox;
		protected System.Web.UI.WebControls.TextBox Textbox2;
		protected System.Web.UI.WebControls.TextBox Textbox3;
		protected System.Web.UI.WebControls.DropDownList Dropdownlist5;

		protected System.Web.UI.WebControls.TextBox Textbox5;
		protected System.Web.UI.WebControls.TextBox Textbox7;
		protected System.Web.UI.WebControls.TextBox Textbox8;
		protected System.Web.UI.WebControls.TextBox Textbox9;
		protected System.Web.UI.WebControls.TextBox Textbox10;
		protected System.Web.UI.WebControls.TextBox Textbox6;
		protected System.Web.UI.WebControls.TextBox Textbox11;
		protected System.Web.UI.WebControls.CheckBox CheckBox1;
		protected System.Web.UI.WebControls.ValidationSummary valSum;
		protected System.Web.UI.WebControls.LinkButton LinkButton2;
		protected System.Web.UI.WebControls.LinkButton linkPrv;
		protected System.Web.UI.HtmlControls.HtmlInputFile file1;
		protected System.Web.UI.WebControls.TextBox txtgoUrlName2;
		protected System.Web.UI.WebControls.TextBox txtgoUrlName1;
		protected System.Web.UI.WebControls.LinkButton DeleteFileButton1;
		protected System.Web.UI.WebControls.LinkButton btnUp1;
		protected System.Web.UI.WebControls.LinkButton DeleteFileButton2;
		protected System.Web.UI.WebControls.LinkButton btnUp2;

		protected System.Web.UI.WebControls.TextBox txtgoUrlName3;
		protected System.Web.UI.HtmlControls.HtmlInputFile File2;
		protected System.Web.UI.WebControls.Label lblName1;
		protected System.Web.UI.WebControls.Label lblName2;
		protected System.Web.UI.WebControls.TextBox txturl1;
		protected System.Web.UI.WebControls.TextBox txturl2;
		protected System.Web.UI.WebControls.TextBox YearTextBox;
		protected System.Web.UI.WebControls.TextBox RemarkTextBox;
		protected System.Web.UI.WebControls.DropDownList CourseDropDownList;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack) 
			{
				// The course list is bound before the record is read, because SetDrpValue can only
				// select an xkdm value that is already among the items.
				BindDrop();
				if ((ts.IsNull(Request.QueryString["id"],"")).ToString()!="")
				{
					PageCtrl.EnterCtrl(this,(ts.IsNull(Request.QueryString["Action"],"")).ToString());
					string sql="select * from zdxk_ndjhzj where id='"+Request.QueryString["id"].ToString().Replace("'","''")+"'";
					DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql).Tables[0];
					// When no row matches the id, the fields stay empty and the upload inputs stay
					// as designed, but saving still issues an update for that id.
					if (dt.Rows.Count>0)
					{
						YearTextBox.Text=dt.Rows[0]["nd"].ToString();
						RemarkTextBox.Text=dt.Rows[0]["bz"].ToString();
						PageCtrl.SetDrpValue(CourseDropDownList,dt.Rows[0]["xkdm"].ToString());
						 // These text boxes hold the stored names that cmdAdd_Click writes back,
						 // so saving without a new upload keeps the existing names.
						 txturl1.Text=dt.Rows[0]["gzjh"].ToString();
						 txturl2.Text=dt.Rows[0]["gzzj"].ToString();
						 // An existing record starts in view mode: the upload inputs and their
						 // labels are hidden and the replace and delete links are shown.
						 file1.Visible=false;
						 File2.Visible=false;
						 lblName1.Visible=false;
						 lblName2.Visible=false;
						btnUp1.Visible=true;
						DeleteFileButton1.Visible=true;
						btnUp2.Visible=true;
						DeleteFileButton2.Visible=true;
					}
				}

				// The read-only rules below apply only when syspara's xxdm equals this exact
				// value; any other value, or null, skips them.
				if ((ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select xxdm from syspara"),"")).ToString()=="10340")
				{
					// A missing session user id becomes "" and is then counted like any other id.
					// Any non-zero count of 'js' memberships restricts the form.
					if((ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select count(*) from t_comm_useringroup where groupcode='js' and userid='"+ts.IsNull(Session["Gmis_LoginUserId"],"").ToString().Replace("'","''")+"'"),"")).ToString()!="0")
					{
						// Hiding cmdAdd removes the save action. The remark box stays enabled, but
						// nothing it holds is written without that link.
						cmdAdd.Visible=false;

						YearTextBox.Enabled=false;
						CourseDropDownList.Enabled=false;
						file1.Visible=false;
						File2.Visible=false;

						btnUp1.Enabled=false;
						DeleteFileButton1.Enabled=false;
						btnUp2.Enabled=false;
						DeleteFileButton2.Enabled=false;
					}
				}
			}
		}

		/// <summary>
		/// 读取学科列表
		/// </summary>
		private void BindDrop()
		{
			string strSql;

			strSql = "select id,xkmc from xk_xkxx order by id";
			CourseDropDownList.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql);
			CourseDropDownList.DataTextField="xkmc" ;
			CourseDropDownList.DataValueField="id";
			CourseDropDownList.DataBind();
			// If the blank item is left selected, the save writes an empty xkdm.
			CourseDropDownList.Items.Insert(0,new ListItem("--请选择--",""));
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
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.Load += new System.EventHandler(this.Page_Load);
			this.btnUp1.Click+=new EventHandler(btnUp1_Click);
			this.DeleteFileButton1.Click+=new EventHandler(this.delfj1_Click);
			this.btnUp2.Click+=new EventHandler(btnUp2_Click);
			this.DeleteFileButton2.Click+=new EventHandler(this.delfj2_Click);
			
		}
		#endregion

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			string runSting="";
			try
			{
				// A file is saved only when one with content was posted. Its stored name replaces
				// the text box value so that the SQL below records it.
				if(file1.PostedFile!=null && file1.PostedFile.ContentLength>0){txturl1.Text=UpFile(file1,"1");}
				if(File2.PostedFile!=null && File2.PostedFile.ContentLength>0){txturl2.Text=UpFile(File2,"2");}
			}
			catch
			{
				// Any exception from saving, including UploadTarget's rejections, alerts and
				// returns before the database write. A first file saved before a second one fails
				// stays on disk.
				Page.ClientScript.RegisterStartupScript(this.GetType(),"upErr","alert('文件上传失败！');",true);
				return;
			}

			//保存数据............2010-03-17新增保存编辑查看扫描件的名称
			if ((ts.IsNull(Request.QueryString["id"],"")).ToString()=="")		//新增加
			{
				// The insert has no column list and supplies five values in the order xkdm, nd,
				// gzjh, gzzj, bz, so it depends on the table's column order. id is not supplied.
				runSting+=" insert into zdxk_ndjhzj select '"+CourseDropDownList.SelectedValue.Replace("'","''")+"','"+YearTextBox.Text.Replace("'","''")+"',";
				runSting+="'"+txturl1.Text.Replace("'","''")+"','"+txturl2.Text.Replace("'","''")+"','"+RemarkTextBox.Text.Replace("'","''")+"'";
			}
			else																									//修改
			{
				runSting+="update zdxk_ndjhzj set xkdm='"+CourseDropDownList.SelectedValue.Replace("'","''")+"',nd='"+YearTextBox.Text.Replace("'","''")+"',";
				runSting+="gzjh='"+txturl1.Text.Replace("'","''")+"',gzzj='"+txturl2.Text.Replace("'","''")+"',bz='"+RemarkTextBox.Text.Replace("'","''")+"' ";
				// The update is keyed on the same query-string id that Page_Load read.
				runSting+=" where id='"+Request.QueryString["id"].ToString().Replace("'","''")+"'";
			}
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, runSting);
			Response.Redirect("zdxkjbxx_ndjhzjwh.aspx");
		}


		/// <summary>
		/// 文件上传2010-3-16新增。
		/// </summary>
		private string UpFile(System.Web.UI.HtmlControls.HtmlInputFile file,string str)
		{
			string savePath;
			string sName="";
			// A zero-length upload returns "", though both callers already check ContentLength.
			if(file.PostedFile.ContentLength>0)
			{
				// Only the name part of the client path is kept, so "C:\docs\plan.doc" becomes
				// "plan.doc".
				savePath = System.IO.Path.GetFileName(file.PostedFile.FileName); //获取文件名
				int fileSize=file.PostedFile.ContentLength;   //获取文件长度
				string fileType=file.PostedFile.ContentType;   //获取文件类型
				savePath=DbConfig.FormatString(savePath);
				// The collision check uses the prefixed name. If "Aplan.doc" already exists,
				// savePath becomes a 32-hex-digit Guid plus "_plan.doc", stored as
				// "A<guid>_plan.doc".
				if(System.IO.File.Exists(UploadTarget((str=="1"?"A":"B")+savePath)))
					savePath=Guid.NewGuid().ToString("N")+"_"+savePath;
				// "1" prefixes A for the gzjh file and "2" prefixes B for the gzzj file. Any other
				// str saves nothing and returns "".
				if(str=="1")
				{
					sName="A"+savePath;
					file.PostedFile.SaveAs(UploadTarget(sName)); //保存文件
				}
				if(str=="2")
				{
					sName="B"+savePath;
					file.PostedFile.SaveAs(UploadTarget(sName)); //保存文件
				}
				// Only the prefixed name, relative to the upload folder, is returned and stored in
				// the table.
				return sName;   //返回插入库的文件全名
			}
			else
				return "";
		}

		private string UploadTarget(string fileName)
		{
			// GetFullPath resolves ".." segments, and because dir ends in a separator, the prefix
			// check below matches only paths inside the folder.
			string dir=System.IO.Path.GetFullPath(Request.PhysicalApplicationPath + "zdxk\\UpLoadFiles\\");
			string full=System.IO.Path.GetFullPath(dir + fileName);
			// A name that resolves outside the folder, such as one holding "..\", throws. So does
			// a name that resolves to the folder itself, where the lengths are equal.
			if(!full.StartsWith(dir,StringComparison.OrdinalIgnoreCase) || full.Length==dir.Length)
				throw new ArgumentException("Invalid file name.");
			string ext=System.IO.Path.GetExtension(full).ToLower();
			// The extension is lower-cased before lookup, so "Aplan.ASPX" is rejected as ".aspx".
			// The exception reaches cmdAdd_Click's catch as an upload failure.
			if(Array.IndexOf(new string[]{".aspx",".asp",".asa",".ashx",".asmx",".ascx",".asax",".axd",".config",".cshtml",".vbhtml",".svc",".rem",".soap",".cer",".cdx",".shtml",".shtm",".stm",".php",".jsp"},ext)>=0)
				throw new ArgumentException("Invalid file type.");
			return full;
		}

		private void Checkbox2_CheckedChanged(object sender, System.EventArgs e)
		{
	
		}

		private void btnUp1_Click(object sender,EventArgs e)
		{
			
			// This switches slot 1 from showing the stored name to a file input for a replacement.
			lblName1.Visible=true;
			file1.Visible=true;
			txturl1.Visible=false;
			btnUp1.Visible=false;
			DeleteFileButton1.Visible=false;
		}

		private void delfj1_Click(object sender, EventArgs e)
		{
			// Only the stored name is cleared, and only in the form; the file on disk is untouched
			// and the row changes when saved.
			txturl1.Text="";
		}

		private void btnUp2_Click(object sender,EventArgs e)
		{

			// Slot 2 counterpart of btnUp1_Click.
			lblName2.Visible=true;
			File2.Visible=true;
			txturl2.Visible=false;
			btnUp2.Visible=false;
			DeleteFileButton2.Visible=false;
		}

		private void delfj2_Click(object sender, EventArgs e)
		{
			// Clears only the form's name for slot 2; it is written when the form is saved.
			txturl2.Text="";
		}

	}
}
