/*
 * Lists student sign-ups from yytk_bxcj joined with xj, filtered by the exam in dlistxq and by
 * optional faculty, student number and campus filters. The first request fills only the filter
 * lists; the grid is bound when BtnCancel is clicked or by the sort, page, delete and export
 * handlers. BiuldSQL and BuildParameters must be used together, because the SQL adds a clause only
 * for each filled filter while the parameter array always holds all four. Sort order and page
 * index are kept in session keys, so they last across postbacks. The page also exports results to
 * a FoxPro DBF file and lists students with no photo file.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using Nsoft.Common;
using LogicLayer;
using GmisData;

namespace Gmis.Scheduling
{
	/// <summary>
	///   学位英语
	/// </summary>
	public class EnglishExamSignUpQueryPage : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.DropDownList dlistxq;

		protected System.Web.UI.WebControls.ImageButton BtnCancel;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DropDownList LanguageList;
		
		protected System.Web.UI.WebControls.DropDownList FacultyList;
		protected System.Web.UI.WebControls.TextBox StudentNoFilter;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected System.Web.UI.WebControls.DropDownList CampusFilterList;
		protected System.Web.UI.WebControls.Button PhotoCheckButton;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!base.IsPostBack)
			{
				BindTerm();
				BindYX();
				BindYzjb();
				BindXq();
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
			this.BtnCancel.Click += new ImageClickEventHandler(this.BtnCancel_Click);
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.lnkToExcel.Click+=new EventHandler(lnkToExcel_Click);
			this.linkPrint.Click+=new EventHandler(linkPrint_Click);
			this.dgData.ItemCreated += new DataGridItemEventHandler(dgData_ItemCreated);
			this.dgData.PageIndexChanged += new DataGridPageChangedEventHandler(dgData_PageIndexChanged);
			this.dgData.SortCommand += new DataGridSortCommandEventHandler(dgData_SortCommand);
			this.dgData.UpdateCommand += new DataGridCommandEventHandler(dgData_UpdateCommand);
			this.dgData.DeleteCommand += new DataGridCommandEventHandler(dgData_DeleteCommand);
			this.PhotoCheckButton.Click+=new EventHandler(btnjc_Click);
			this.Load += new EventHandler(Page_Load);
		}
		#endregion

		/// <summary>
		/// 得到学生信息
		/// </summary>
		/// <param name="id"></param>
		private void GetStudentInfo(string id)
		{
			Hashtable result = LogicLayer.DataQueryClass.GetaStudentForAll(id);
		}
		
		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			System.Web.UI.HtmlControls.HtmlTable tbedit = (System.Web.UI.HtmlControls.HtmlTable)Page.FindControl("tbedit"); 
			tbedit.Visible = false; 
		}

		/// <summary>
		/// 绑定学院
		/// </summary>
		private void BindYX()
		{
			// Lists only faculties that have at least one student in yytk_bxcj.
			string sql="select * from py_xs where xsbh in(select yxsh from xj where xh in(select xh from yytk_bxcj))";
			DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql).Tables[0];
			FacultyList.DataSource = dt;
			FacultyList.DataTextField = "xsmc";
			FacultyList.DataValueField = "xsbh";
			FacultyList.DataBind();
			FacultyList.Items.Insert(0,new ListItem("--请选择--",""));

							
		}
		private void cmdAdd_Click(object sender, EventArgs e)
		{
			Page.RegisterStartupScript("1", "<script language=javascript>window.open('EnglishExamSignUpPage.aspx')</script>");
		}

		private void BindTerm()
		{

								// Orders by kqbh descending, so the highest kqbh is selected by
								// default and is used for @kqbh.
								dlistxq.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select kqbh,kqmc from yytk_kq order by kqbh desc");
								dlistxq.DataTextField = "kqmc";
								dlistxq.DataValueField = "kqbh";
								dlistxq.DataBind();
				
				  
		}
		private void BindXq()
		{

			CampusFilterList.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_xq");
			CampusFilterList.DataTextField="dmmc";
			CampusFilterList.DataValueField="dm";
			CampusFilterList.DataBind();
			CampusFilterList.Items.Insert(0,new ListItem("--请选择--",""));
		}
		#region Event
		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver" , "javascript:this.bgColor='#C7F8AE';"); 
				e.Item.Attributes.Add("onMouseOut" , "javascript:this.bgColor='#ffffff';"); 
			}
			
			LinkButton lnkDelete=(LinkButton)e.Item.FindControl("LinkButton1");
			if (lnkDelete!=null) lnkDelete.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}
		/// <summary>
		/// 绑定语种
		/// </summary>
		private void BindYzjb()
		{
			// Keeps codes whose first character sorts below '2' as text. It then appends a "99"
			// entry at the end and puts a placeholder at the top.
			LanguageList.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select yzjbbm,yzjb from  dm_yzjb where left(yzjbbm,1)<'2' order by yzjbbm");
			LanguageList.DataTextField="yzjb";
			LanguageList.DataValueField="yzjbbm";
			LanguageList.DataBind();
			LanguageList.Items.Insert(LanguageList.Items.Count,new ListItem("其它语种","99"));	
			LanguageList.Items.Insert(0,new ListItem("--请选择--",""));	
		}

		/// <summary>
		/// 绑定数据
		/// </summary>
		private void BindData()
		{
			string strSql=BiuldSQL();
			
			// All four parameters are passed even when the SQL does not use some of them.
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql,BuildParameters()).Tables[0].DefaultView;
			lblNum.Text="记录数共有：("+dv.Count+")条";
			// The sort is applied after the count is taken. It holds a column name, with " desc"
			// added when dgData_SortCommand has toggled it.
			dv.Sort = DataQueryClass.IsNull(Session["sortxwyybmcx"],"").ToString();
			// If the saved page no longer exists, binding fails and the catch rebinds on the last
			// page.
			dgData.CurrentPageIndex = int.Parse(DataQueryClass.IsNull(Session["pagexwyybmcx"],"0").ToString());
			dgData.DataSource = dv;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}
		}

		private string BiuldSQL()
		{
			// Names for the faculty, major, exam and campus come from correlated subqueries. The
			// major key is the first character of xsfl joined to zydm.
			string strSql = "select a.xh,a.xm,b.xb,b.nj,yxmc=(select xsmc from py_xs where xsbh=b.yxsh),zymc=(select zymc from v_zy where id=left(b.xsfl,1)+b.zydm),";
				   strSql +=" b.sfzh sfzh,a.zkzh,kq=(select kqmc from yytk_kq where kqbh=a.kqbh),ksdd=(select dmmc from dm_xq where dm=a.ksdd)";
				   strSql +=" from yytk_bxcj a,xj b where b.xh=a.xh";
			if(FacultyList.SelectedValue!="")
				strSql += " and b.yxsh=@yxsh";
			if(StudentNoFilter.Text.Trim()!="")
				strSql += " and a.xh=@xh";
			if(CampusFilterList.SelectedValue!="")
				strSql+=" and a.ksdd=@ksdd";
			// The exam filter is applied on every query, and its value comes from dlistxq.
			strSql += " and a.kqbh=@kqbh";
			return strSql;
		}

		/// <summary>
		/// 查询条件参数
		/// </summary>
		/// <returns></returns>
		private SqlParameter[] BuildParameters()
		{
			return new SqlParameter[]
				{
					new SqlParameter("@yxsh",FacultyList.SelectedValue),
					new SqlParameter("@xh",StudentNoFilter.Text.Trim()),
					new SqlParameter("@ksdd",CampusFilterList.SelectedValue),
					new SqlParameter("@kqbh",dlistxq.SelectedValue)
				};
		}

		/// <summary>
		/// 排序
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			// Toggles the sort direction. Clicking xh stores "xh", clicking it again stores "xh
			// desc", and a third click stores "xh" again because "xh desc" does not equal "xh".
			if (DataQueryClass.IsNull(Session["sortxwyybmcx"],"").ToString()==e.SortExpression) Session["sortxwyybmcx"] = e.SortExpression+" desc";
			else Session["sortxwyybmcx"] = e.SortExpression;
			BindData();
		}
		/// <summary>
		/// 翻页
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			Session["pagexwyybmcx"] = e.NewPageIndex;
			BindData();
		}
		/// <summary>
		/// 更新
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
		{
		}
		/// <summary>
		/// 删除
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
		{
			string strSql;
				// One batch deletes the student's rows in both yytk_bxcj and py_xwyykcap. The
				// student number is the first cell's text, and the exam is the current dlistxq
				// selection, not a value taken from the row.
				strSql = "delete yytk_bxcj where XH=@xh and kqbh=@kqbh";
				strSql +=
					" delete py_xwyykcap where XH=@xh and kqbh=@kqbh";
			
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strSql,
				new SqlParameter("@xh",e.Item.Cells[0].Text),
				new SqlParameter("@kqbh",dlistxq.SelectedValue));
			BindData();
		}

		/// <summary>
		/// 下拉列表选择
		/// </summary>
		/// <param name="alist"></param>
		/// <param name="sval"></param>
		/// <returns></returns>
		private int GetListIndex(DropDownList alist,string sval)
		{
			// Returns 0 when no item matches, which looks the same as a match on the first item.
			// Both sides are trimmed before they are compared.
			int val=0;
			for(int i=0;i<alist.Items.Count;i++)
			{
				if(alist.Items[i].Value.Trim() == sval.Trim())
				{
					val = i;
					break;
				}
			}
			return val; 
		}
		#endregion

		private void BtnCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}
		/// <summary>
		/// 导出数据
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			// Rebinds the grid and then runs the same query again to build the export.
			BindData();
			// Each export writes into a new folder with a GUID name, so concurrent exports do not
			// overwrite each other's files.
			string exportDir = Guid.NewGuid().ToString("N");
			Directory.CreateDirectory(Server.MapPath("../out/" + exportDir + "/"));
			LogicLayer.DbFileMapDataSet dbfToExcel = new DbFileMapDataSet(Server.MapPath("../out/" + exportDir + "/"),"学位英语",DbFileMapDataSet.TableType.FoxPro);
			DataSet ds = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BiuldSQL(),BuildParameters());
			string path="";
			if(dbfToExcel.Convert(ds))
			{
				// The link assumes the converter wrote 学位英语.dbf into that folder, and opens it in
				// a new browser window.
				path=Nsoft.Common.PageBase.UrlBase+"/out/" + exportDir + "/学位英语.dbf";
				Response.Write("<script language=javascript>window.open('"+path+"')</script>");
			}
			else
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
		}
		private void linkPrint_Click(object sender, System.EventArgs e)
		{
			Page.RegisterStartupScript("1", "<script language=javascript>window.open('../DegreeEnglish/applyPrint_zmb.aspx')</script>");
		}

		private void btnjc_Click(object sender, EventArgs e)
		{
			DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BiuldSQL(),BuildParameters()).Tables[0];
			string jc="";
			for(int i=0;i<dt.Rows.Count;i++)
			{
				// A student counts as having no photo when neither a file named after xh nor one
				// named after sfzh exists. Matching numbers are gathered as a comma-separated list
				// of quoted literals, with quotes inside them doubled.
				if(!File.Exists(Server.MapPath(@"../studentphoto/"+dt.Rows[i]["xh"].ToString().Trim()+".jpg"))&&!File.Exists(Server.MapPath(@"../studentphoto/"+dt.Rows[i]["sfzh"].ToString().Trim()+".jpg")))
					jc = jc + "'"+dt.Rows[i]["xh"].ToString().Replace("'","''")+"'"+",";
			}
			try
			{
				// If every student has a photo, jc is empty, so Substring throws and control goes
				// to the catch block without running this query.
				jc=jc.Substring(0,jc.Length-1);//去掉最后一个逗号
				DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BiuldSQL()+" and a.xh in("+jc+")",BuildParameters()).Tables[0].DefaultView;

				lblNum.Text="("+"共:"+dv.Table.Rows.Count.ToString()+"人)";
				dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["pagexwyybmcx"],"0").ToString());
				// This uses the Session["Photosort"] key, not the sort key that dgData_SortCommand
				// sets.
				dv.Sort = ts.IsNull(Session["Photosort"],"").ToString();
				dgData.DataSource = dv;
				dgData.DataBind();
			}
			catch
			{
				try
				{
					// Retries on the last page, and ignores a second failure.
					dgData.CurrentPageIndex = dgData.PageCount-1;
					dgData.DataBind();
				}
				catch
				{}
			}
		}
	}
}
