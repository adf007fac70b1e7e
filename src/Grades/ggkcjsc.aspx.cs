/*
 * Loads course grades from an uploaded dBase IV file into the staging table py_cj_dataimp, shows
 * them, and copies them into py_cj once they have been checked. The upload handler saves the file
 * to a fixed path, impdata validates the rows and stages them in one transaction, and BindData
 * lists the staging table. BindData1 runs p_dataimpyz_proc over the staged rows and enables
 * TransferButton only when the procedure returns nothing, so a transfer can only follow a clean
 * check. The two grids keep their page in session: ggkcjscpage is zero-based and ggkcjsc1page is
 * one-based.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;
using LogicLayer;
using Wuqi.Webdiyer;

namespace Gmis.Grades
{
	public class GradeImportPage : PageBase
	{
		protected System.Web.UI.WebControls.Button ImportButton;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.Button ShowRecordsButton;
		protected System.Web.UI.WebControls.Button ShowErrorsButton;
		protected System.Web.UI.WebControls.ImageButton btnClear;
		protected System.Web.UI.WebControls.Button TransferButton;
		protected System.Web.UI.WebControls.Button ShowPendingButton;
		protected System.Web.UI.WebControls.DropDownList TermDropDown;
		protected System.Web.UI.WebControls.DataGrid dgData1;
		protected AspNetPager pager;
		protected System.Web.UI.HtmlControls.HtmlInputFile file1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			if (!Page.IsPostBack)
			{
				// When the user declines the browser confirm dialog, the postback is cancelled, so
				// btnwjsc_Click runs only after confirmation.
				ImportButton.Attributes.Add("onclick", "return confirm('确定导入吗？')");
				// Terms are sorted by descending termcode, so the first item, which is selected by
				// default, is the highest code; impdata writes the selected value into every
				// staged row.
				TermDropDown.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select termcode,termname from py_tabterm order by termcode desc").Tables[0];
				TermDropDown.DataTextField="termname";
				TermDropDown.DataValueField="termcode";
				TermDropDown.DataBind();
				BindData();
			}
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
			this.ImportButton.Click += new System.EventHandler(this.btnwjsc_Click);
			this.ShowPendingButton.Click += new System.EventHandler(this.btnyzsjwzx_Click);
			this.TransferButton.Click += new System.EventHandler(this.btnzzsb_Click);
			this.btnClear.Click += new System.Web.UI.ImageClickEventHandler(this.btnClear_Click);
			this.ShowErrorsButton.Click += new System.EventHandler(this.Btnycdrjg_Click);
			this.ShowRecordsButton.Click += new System.EventHandler(this.Btnxsdrjg_Click);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void btnwjsc_Click(object sender, System.EventArgs e)
		{
			// A missing or empty upload (length zero) stops here with a prompt.
			if(file1.PostedFile.ContentLength<=0)
				PageCtrl.ShowMessage(this,"请选择上传的数据文件!");
			else{
				// The last three characters of the client file name, upper-cased, are taken as the
				// extension; for example, 'grades.dbf' gives 'DBF'.
				string fileflag=file1.PostedFile.FileName.Substring(file1.PostedFile.FileName.Length-3,3).ToUpper();
				// The file is rejected only when the content type is not application/msaccess and
				// the extension is also not DBF; either one alone lets it pass.
				if(file1.PostedFile.ContentType!="application/msaccess" &(fileflag!="DBF"))
					PageCtrl.ShowMessage(this,"请选择正确的DBF文件!");
				else{
					try
					{
	                   // Every upload overwrites the same ggkcj.dbf, and impdata reads it back by
	                   // folder and table name, so the two paths must stay in step.
	                   file1.PostedFile.SaveAs(Server.MapPath("../zs/uploadfiles/ggkcj.dbf"));
					}
					catch
					{
						Gmis.PageCtrl.ShowMessage(this,"导入失败!请注意上传文件类型!");
						return;
					}
					// impdata shows its own messages and returns without throwing, so the staging
					// grid is rebound whatever the outcome.
					impdata();
					BindData();
					// Earlier check results no longer match the new staging data, so the check
					// grid is hidden and transfer is disabled until BindData1 runs again.
					this.dgData1.Visible=false;
					this.pager.Visible=false;
					TransferButton.Enabled=false;
				}
			}
		}

		private void impdata()
		{
			// The truncate runs inside the transaction below, so a rollback keeps the rows staged
			// before.
			string strdel="truncate table py_cj_dataimp ";
			// Columns missing from the file get fixed values: cjsx, kslx, xklx and xwbj are '1',
			// bz is empty, and gghcj, qmcj and pscj are null. A semester below 1 is raised to 1.
			string strins="insert into py_cj_dataimp(xh,termcode,xxxq,kcbh,bjid,cj,kcxf,cjsx,kslx,xklx,gghcj,xwbj,bz,xwk,qmcj,pscj) select @xh,@termcode,case when @xxxq<1 then 1 else @xxxq end,@kcbh,@bjid,@cj,@kcxf,'1','1','1',null,'1','',@xwk,null,null";
			ArrayList rows=new ArrayList();
			string strerr="";

			DbFileMapDataSet filemapdata=null;
			DataTable dt=null;
			try
			{
				// Reads table ggkcj from the upload folder as dBase IV; any read failure goes to
				// the catch below, which shows the conversion hint.
				filemapdata=new DbFileMapDataSet(Server.MapPath("../zs/uploadfiles/"),"ggkcj", DbFileMapDataSet.TableType.DBase4);
				dt=filemapdata.Convert().Tables[0];

				// All five columns xh, kcbh, cj, kcxf and xwk are required; extra columns are
				// ignored.
				if(! (dt.Columns.Contains("xh") && dt.Columns.Contains("kcbh") && dt.Columns.Contains("cj") && dt.Columns.Contains("kcxf") && dt.Columns.Contains("xwk")))
				{
					Gmis.PageCtrl.ShowMessage(this,"上传的数据表字段不全，请确认！");
					return ;
				}
			}
			catch{
				Gmis.PageCtrl.ShowMessage(this,"数据上传失败。请转换为dbase Ⅳ文件后再试！");
				return;
			}

			//判断学号是否存在
			foreach(DataRow dr1 in dt.Rows)
			{
				// Each row costs one query here and one more in the next loop. Unknown ids are
				// collected rather than stopping at the first, so every problem is reported
				// together.
				if(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select count(*) from xj where xh=@xh",new SqlParameter("@xh",dr1["xh"].ToString().Trim())).ToString()=="0")
					strerr+="学号："+dr1["xh"].ToString().Trim()+"\\n\\r";
			}
			//判断课程编号是否存在
			foreach(DataRow dr1 in dt.Rows)
			{
				if(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select count(*) from py_kc where kcbh=@kcbh",new SqlParameter("@kcbh",dr1["kcbh"].ToString().Trim())).ToString()=="0")
					strerr+="课程编号："+dr1["kcbh"].ToString().Trim()+"\\n\\r";
			}

			// Nothing has been written yet, so stopping here leaves the staging table untouched.
			if(strerr.Length>0)
			{
				strerr="以下信息有误，请确认：\\n\\r"+strerr;
				PageCtrl.ShowMessage(this,strerr);
				return;
			}

			string bjid="0";
			string xsdqxq="1";
			LogicLayer.xjDetails details=null;
			foreach(DataRow dr in dt.Rows)
			{
				//取班级
				bjid=Nsoft.Common.PageBase.ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select min(a.id) from py_kkbj a left join py_kkbj_xkjg b on a.id=b.bjid where a.termcode=@termcode and a.kcbh=@kcbh and b.xh=@xh",
					new SqlParameter("@termcode",TermDropDown.SelectedValue),
					new SqlParameter("@kcbh",dr["kcbh"].ToString().Trim()),
					new SqlParameter("@xh",dr["xh"].ToString().Trim())),"0").ToString();
				// An empty result is stored as class 0.
				bjid=(bjid=="")?"0":bjid;
				
				//计算该生的当前学期
				details=new Student2().GetDetails(dr["xh"].ToString().Trim());
				try
				{
					// Semester = (months from enrollment rxrq to term begindate + 7) / 6, using
					// integer division: 0 months gives 1, 6 gives 2, 12 gives 3. A null result
					// becomes 1.
					xsdqxq=SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,
						"	select dqxq=isnull((datediff(month,(select rxrq from xj where xh=@xh),(select begindate from py_tabterm where termcode=@termcode))+7)/6,'1')",
						new SqlParameter("@xh",details.xh),
						new SqlParameter("@termcode",TermDropDown.SelectedValue)).ToString();
				}
				catch
				{
					// Any exception while building or running this query, including one from
					// reading details, falls back to semester 1.
					xsdqxq="1";
				}

				// Parameters are collected first, so that the inserts run together in one
				// transaction after every lookup has finished.
				rows.Add(new SqlParameter[]{
					new SqlParameter("@xh",dr["xh"].ToString().Trim()),
					new SqlParameter("@termcode",TermDropDown.SelectedValue),
					new SqlParameter("@xxxq",xsdqxq),
					new SqlParameter("@kcbh",dr["kcbh"].ToString().Trim()),
					new SqlParameter("@bjid",bjid),
					new SqlParameter("@cj",dr["cj"].ToString().Trim()),
					new SqlParameter("@kcxf",dr["kcxf"].ToString().Trim()),
					new SqlParameter("@xwk",dr["xwk"].ToString().Trim())});
			}
			SqlConnection dcon=new SqlConnection(DbConfig.GetSetting());
			dcon.Open();
			SqlTransaction trans  = dcon.BeginTransaction();
			try
			{
				// In SQL Server, Rollback undoes this truncate together with the inserts.
				SqlData.ExecuteNonQuery(trans, CommandType.Text,strdel);
				foreach(SqlParameter[] row in rows)
					SqlData.ExecuteNonQuery(trans, CommandType.Text,strins,row);

				//如果存在重复记录，则报错
				string s="select distinct xh,kcbh from py_cj_dataimp where xh+kcbh in (select xh+kcbh from py_cj_dataimp group by xh+kcbh having count(xh+kcbh)>1)";
				DataTable dd=SqlData.ExecuteDataset(trans, CommandType.Text,s).Tables[0];
				for(int cnt=0;cnt<dd.Rows.Count;cnt++)
				{
					// strerr is empty on entry here, because any earlier error already returned,
					// so only duplicate pairs are listed.
					strerr+="学号："+dd.Rows[cnt]["xh"].ToString()+" 课程编号："+dd.Rows[cnt]["kcbh"].ToString()+"\\n\\r";
				}
			    if(strerr.Length>0)
				{
					// The rollback discards both the truncate and the inserts, leaving the staging
					// table as it was before.
					trans.Rollback();
					strerr="上传数据中，如下学号及课程编号重复，请确认：\\n\\r"+strerr;
					PageCtrl.ShowMessage(this,strerr);
					return;
				}


            	trans.Commit();
				PageCtrl.ShowMessage(this,"导入成功!");
			}
			catch (Exception ex)
			{
				// Any database error rolls back the whole import; finally closes the connection on
				// every path.
				trans.Rollback();
				PageCtrl.ShowMessage(this,"保存出错!错误信息:"+ex.Message);
			}
			finally
			{
				dcon.Close();
			}
		}

		private void BindData()
		{
			DataView dt = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_cj_dataimp").Tables[0].DefaultView;

			this.lblNum.Text = "(共:"+dt.Table.Rows.Count.ToString()+"条记录)";
			// Restores the grid's zero-based page from session.
			this.dgData .CurrentPageIndex=int.Parse(ts.IsNull(this.Session["ggkcjscpage"],"0").ToString());
			//绑定 
			dgData.DataSource = dt;
			try
			{
				dgData.DataBind();
			}
			catch 
			{
				// A stored page beyond the new data makes DataBind throw, for example page 5 after
				// a re-import shrinks the data to 2 pages; binding again on the last page
				// recovers.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}


		private void Button1_Click(object sender, System.EventArgs e)
		{
			// Opens a window at the relative URL ggkcj.dbf, resolved against this page's address.
			Response.Write("<script>window.open('ggkcj.dbf')</script>");
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.Session["ggkcjscpage"]=e.NewPageIndex;
			BindData();
		}

		private void btnClear_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string sql = "truncate table py_cj_dataimp";
			SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql);
			PageCtrl.ShowMessage(this,"临时数据清除成功！");
			BindData1();
			// BindData1 shows the check grid and sets TransferButton; the lines below override
			// both, so an emptied staging table cannot be transferred.
			BindData();

			this.dgData1.Visible=false;
			TransferButton.Enabled=false;

		}

		private void btnzzsb_Click(object sender, System.EventArgs e)
		{
			string sql ="";
			try
			{
				// One statement copies every staged row into py_cj; it runs outside any
				// transaction, and the staging table is not cleared afterwards.
				sql+="insert into py_cj(xh,termcode,xxxq,kcbh,bjid,cj,kcxf,cjsx,kslx,xklx,gghcj,xwbj,bz,xwk,qmcj,pscj) select xh,termcode,xxxq,kcbh,bjid,cj,kcxf,cjsx,kslx,xklx,gghcj,xwbj,bz,xwk,qmcj,pscj from py_cj_dataimp";
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sql);
				PageCtrl.ShowMessage(this,"转入成绩库成功！");
				// The button is disabled after success and after failure alike; only a new
				// BindData1 with no rows returned enables it again.
				TransferButton.Enabled=false;
			}
			catch
			{
				PageCtrl.ShowMessage(this,"转入出错，请与管理员联系！");
				TransferButton.Enabled=false;
			}
			
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			this.Session["ggkcjsc1page"]=e.NewPageIndex ;
			BindData1();
		}

		private void BindData1()
		{
			SqlParameter[] pp=new SqlParameter[1];
			pp[0]=new SqlParameter("@lx",SqlDbType.NVarChar);
			pp[0].Value="12";

			DataView tb = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_dataimpyz_proc",pp).Tables[0].DefaultView;

			this.pager.PageSize = 10;
			this.pager.RecordCount = tb.Count;
			// AspNetPager indexes start at 1, so the default 1 is the first page; dgData1 below
			// gets the same value minus one.
			this.pager.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["ggkcjsc1page"],"1").ToString());
			this.pager.CustomInfoText="记录总数：<font color='blue'><b>"+this.pager.RecordCount.ToString()+"</b></font>";
			this.pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+this.pager.PageCount.ToString()+"</b></font>";
			this.pager.CustomInfoText+=" 当前页：<font color='red'><b>"+this.pager.CurrentPageIndex.ToString()+"</b></font>";
			this.pager.CustomInfoText+=" 每页：<font color='blue'><b>"+this.pager.PageSize.ToString()+"</b></font>条记录";			

			//绑定
			this.dgData1.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["ggkcjsc1page"],"1").ToString())-1;
			// An empty sort expression leaves the view in query order.
			tb.Sort=ts.IsNull(this.Session["ggkcjsc1sort"],"").ToString();
			dgData1.DataSource =tb;
			try
			{
				dgData1.DataBind();
			}
			catch 
			{
				dgData1.CurrentPageIndex=dgData1.PageCount-1;
				dgData1.DataBind();
			}
			this.dgData1.Visible=true;
			this.pager.Visible=true;

			// Transfer is allowed only when the check procedure returns no rows.
			if(tb.Count>0)
				TransferButton.Enabled=false;
			else
				TransferButton.Enabled=true;
		}

		private void Btnycdrjg_Click(object sender, System.EventArgs e)
		{
			// Hides the staging grid and swaps the two toggle buttons; Btnxsdrjg_Click reverses
			// this.
			this.ShowRecordsButton.Visible=true;
			this.ShowErrorsButton.Visible=false;
			this.dgData.Visible=false;
		}

		private void Btnxsdrjg_Click(object sender, System.EventArgs e)
		{
			this.ShowRecordsButton.Visible=false;
			this.ShowErrorsButton.Visible=true;
			this.dgData.Visible=true;
		}

		private void btnyzsjwzx_Click(object sender, System.EventArgs e)
		{
			BindData1();
		}

	}
}
