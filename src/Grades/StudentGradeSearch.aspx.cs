/*
 * Shows one student's grade records along with credit totals and the plan requirements. The query
 * button first checks that the typed student number belongs to the logged-in user's department,
 * taken from Session["Gmis_LoginUserYx"]. Only then does it store the number in
 * Session["xscjcx_xh"] and bind. The paging, sorting and first-load paths restore the number from
 * that session key, so the grid follows the last accepted student rather than whatever is typed in
 * the box. BindData binds the grid, calls p_xscjcx_proc for the earned credits, and looks the
 * student up in xj to find the matching py_pyfa_m plan row.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Nsoft.Common;
using GmisData;

namespace Gmis.Grades
{
	public class StudentGradeSearch : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.TextBox CourseCodeBox;
		protected System.Web.UI.WebControls.DropDownList ScopeDropDown;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.TextBox StudentIdBox;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.Label MinTotalCreditsLabel;
		protected System.Web.UI.WebControls.Label DegreeCreditsLabel;
		protected System.Web.UI.WebControls.Label CourseNameLabel;
		/// <summary>
		/// Holds the result of p_xscjcx_proc, and only its third table is read.
		/// </summary>
		protected System.Data.DataSet dsXsInfo;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!this.Page.IsPostBack)
			{
				// Restores the last accepted student number so that returning to the page shows
				// that student again.
				if(ts.IsNull(this.Session["xscjcx_xh"],"").ToString()!="")
					StudentIdBox.Text=this.Session["xscjcx_xh"].ToString(); 
				BindData();
			}
		}

		private void BindData()
		{
			DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, this.BuildSQL(false)).Tables[0].DefaultView;
			
			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"人)";
						
			// The query handler resets this index to 0, and the paging handler sets it.
			dgData.CurrentPageIndex = int.Parse(ts.IsNull(this.Session["page"],"0").ToString());      
			dv.Sort = ts.IsNull(this.Session["xscjsearchhsort"],"").ToString();    
			dgData.PageSize = int.Parse(sPageSize);  
			
			dgData.DataSource = dv;
			try
			{
				dgData.DataBind();

			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
			SqlParameter[] spm=new SqlParameter[1];
			spm[0]=new SqlParameter("@xh",SqlDbType.VarChar);
			spm[0].Value=this.StudentIdBox.Text;
			this.dsXsInfo=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_xscjcx_proc",spm);
			// Reads yxzxf from the first row of the procedure's third result table.
			this.DegreeCreditsLabel.Text=" 已修总学分：<font color=red>"+this.dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString()+"</font>";
			// Each query gets a fresh parameter array from StudentIdParams, because ADO.NET
			// rejects a SqlParameter that already belongs to another command's collection.
			string zydm=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select zydm from xj where xh=@xh",StudentIdParams()),"").ToString();
			string _xsfl=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xsfl from xj where xh=@xh",StudentIdParams()),"").ToString();
			string nd=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select nj from xj where xh=@xh",StudentIdParams()),"").ToString();
			string yxsh=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select yxsh from xj where xh=@xh",StudentIdParams()),"").ToString();
			
			// The plan is matched on four of the student's xj values, and only the first matching
			// row is shown.
			string _s="select * from py_pyfa_m where zydm=@zydm and xsfl=@xsfl and nd=@nd and yxsh=@yxsh";
			SqlParameter[] planParams=new SqlParameter[]{new SqlParameter("@zydm",zydm),new SqlParameter("@xsfl",_xsfl),new SqlParameter("@nd",nd),new SqlParameter("@yxsh",yxsh)};
			DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,_s,planParams).Tables[0];
			if(dt.Rows.Count>0)
			{
				this.MinTotalCreditsLabel.Text=" 专业最低要求(学位分:<font color=red>"+dt.Rows[0]["xwxf"].ToString()+"</font> 总学分:<font color=red>"+dt.Rows[0]["zxf"].ToString()+"</font>)";
			}
			else
			{
				// The label is cleared when no plan matches, so text left from a previous student
				// does not remain.
				this.MinTotalCreditsLabel.Text="";
			}
		}

		private SqlParameter[] StudentIdParams()
		{
			// Builds a new array on every call so that each command owns its own parameter.
			return new SqlParameter[]{new SqlParameter("@xh",this.StudentIdBox.Text)};
		}

		private static string SqlQuote(string value)
		{
			return value==null ? "" : value.Replace("'","''");
		}

		/// <summary>
		/// 创建SQL语句
		/// </summary>
		public string BuildSQL(bool print)
		{
			string sSQL;
			// The score is rounded to a whole number, and xwk '1' and '0' get display text. Any
			// other xwk value gives NULL in xwk1.
			sSQL="select a.id,a.xh,a.kcbh,b.kcmc,a.kcxf,convert(int,round(a.cj,0)) cj,a.gghcj,a.xwk,case a.xwk when '1' then'是' when '0' then '否' end xwk1,";
			sSQL+="a.xxxq,c.xm,a.bz,d.cjsx,a.kslx cjsxm,a.kslx from py_cj a left join py_kc b on a.kcbh=b.kcbh";
			sSQL += " left join xj c on a.xh=c.xh left join dm_cjsx d on a.kslx=d.cjsxm where 1=1";
			// Limits the rows to the single student whose number is in the box, with its quotes
			// escaped.
			sSQL=sSQL+" and a.xh='"+SqlQuote(StudentIdBox.Text)+"'";
			sSQL=sSQL+" order by a .xh";

			return sSQL;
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
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.cmdQuery.ServerClick+=new ImageClickEventHandler(cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void cmdQuery_ServerClick(object sender, ImageClickEventArgs e)
		{
			// A row is returned only if the student exists and its yxsh is in py_xs rows whose
			// xwhbh equals the session's department value.
			string sql="select xh from xj where xh=@xh and yxsh in(select xsbh from py_xs where xwhbh=@yx)";
			SqlParameter[] spm=new SqlParameter[]{new SqlParameter("@xh",this.StudentIdBox.Text),new SqlParameter("@yx",ts.IsNull(this.Session["Gmis_LoginUserYx"],"").ToString())};
			DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,sql,spm).Tables[0].DefaultView;
			if(dv.Table.Rows.Count==0)
			{
				PageCtrl.ShowMessage(this,"输入的学号不正确或该学生不在本院系");
				return;
			}
			// Resets the page to 0 so that a newly queried student starts on the first page.
			this.Session["page"]=0;
			this.Session["xscjcx_xh"]=this.StudentIdBox.Text;
			BindData();
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// The script reloads the current path as a fresh request, which runs the first-load
			// branch again with the stored student number.
			this.Response.Write("<script>location.href='"+this.Request.CurrentExecutionFilePath+"'</script>");
		}

		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			if(ts.IsNull(this.Session["xscjsearchhsort"],"").ToString()==e.SortExpression)
				this.Session["xscjsearchhsort"]=e.SortExpression+" desc";
			else
				this.Session["xscjsearchhsort"]=e.SortExpression;
			// Replaces any typed but unchecked number with the last accepted one before rebinding.
			this.StudentIdBox.Text=ts.IsNull(this.Session["xscjcx_xh"],"").ToString();
			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.Session["page"]=e.NewPageIndex;
			this.StudentIdBox.Text=ts.IsNull(this.Session["xscjcx_xh"],"").ToString();
			BindData();
		}

		/// <summary>
		/// Returns true whenever decimal.Parse succeeds, so "3.5" and "7" give true. "abc", "" and
		/// null give false.
		/// </summary>
		public bool CtypeInt(string s)
		{
			decimal i=0;
			try
			{
				i=decimal.Parse(s);
				return true;
			}
			catch
			{
				return false;
			}
		}

		private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			// Each row that has a drocjsx list is filled from dm_cjsx, with cjsx as the text and
			// cjsxm as the value. The query runs once per row.
			DropDownList dro=(DropDownList)e.Item.FindControl("drocjsx");
			if(dro!=null)
			{
				dro.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_cjsx");
				dro.DataTextField="cjsx";
				dro.DataValueField="cjsxm";
				dro.DataBind();
			}
		}

	}
}
