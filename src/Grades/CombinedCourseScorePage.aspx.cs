/*
 * Lists combined-course components from py_kc_zkcsz, optionally filtered by a course code typed
 * into a text box, and runs a stored procedure that generates their scores for a chosen term.
 * BindData is the single refresh path: search, paging, deletion and code changes all end in it. It
 * reads the current page and sort order from the session keys fhcjscpage and fhcjscsort, so they
 * survive postbacks. The page key holds a 1-based page number, which the AspNetPager uses as it is
 * and the DataGrid uses after subtracting one. The term list and the confirm prompt on the
 * generate button are set up only on the first request.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;

using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml.Serialization;
using Wuqi.Webdiyer;
using Gmis;



namespace Gmis.Grades
{
	/// <summary>
	/// Summary description for CombinedCourseScorePage.
	/// </summary>
	public class CombinedCourseScorePage : Belbedor.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
   
		protected System.Web.UI.WebControls.DataGrid dgData; 


		protected System.Web.UI.WebControls.ImageButton btnSearch;
		
		/// <summary>
		/// Repository used only by the delete handler, to remove a course by its grid key.
		/// </summary>
		LogicLayer.CourseRepository pykc = new LogicLayer.CourseRepository();

	
		protected AspNetPager pager;
		protected System.Web.UI.WebControls.Label CombinedCourseNameLabel;
		protected System.Web.UI.WebControls.TextBox CombinedCourseCodeTextBox;
		protected System.Web.UI.WebControls.DropDownList TermDropDown;
		protected System.Web.UI.WebControls.Button GenerateButton;
		
    //加载
		private void Page_Load(object sender, System.EventArgs e)
		{

			
			if (!Page.IsPostBack)
			{
			
				// Returning the confirm result from the client onclick lets the browser cancel the
				// postback, so the stored procedure runs only after the user agrees.
				GenerateButton.Attributes.Add("onclick","return confirm('确定生成组合课程的成绩？')");
				BindDrop();
				//加载表
				BindData();					
			}
		}
		private void BindDrop()
		{
			// Terms are ordered by termCode descending, so the first item, selected by default, is
			// the one with the highest code.
			TermDropDown.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select termCode,termName from py_tabterm order by termcode desc").Tables[0].DefaultView;
			TermDropDown.DataTextField ="termName";
			TermDropDown.DataValueField ="termCode";
			TermDropDown.DataBind ();
		}
    //显示数据
		private void BindData()
		{		
			
			// The @kcbh parameter is always supplied, but BuildSQL references it only when the
			// code box is not blank; with a blank box the grid lists every row.
			DataView myDataView =GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),
				CommandType.Text,BuildSQL(),new SqlParameter("@kcbh",CombinedCourseCodeTextBox.Text.Trim())).Tables[0].DefaultView;
				// The name label is refreshed from py_kc on every bind, and it is cleared when no
				// course matches.
				DataTable dt=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),
				CommandType.Text,"select * from py_kc where kcbh=@kcbh",new SqlParameter("@kcbh",CombinedCourseCodeTextBox.Text.Trim())).Tables[0];

				if (dt.Rows.Count>0)
			      CombinedCourseNameLabel.Text =dt.Rows[0]["kcmc"].ToString() ;
				else
				  CombinedCourseNameLabel.Text ="";		
		

			lblNum.Text="(共:"+myDataView.Table.Rows.Count.ToString()+
				"条记录)";

			pager.PageSize = 15;
			pager.RecordCount = myDataView.Count;
			
			
			// A missing page key defaults to page 1, and the pager shows this 1-based value
			// directly.
			pager.CurrentPageIndex=(int.Parse(ts.IsNull(this.Session["fhcjscpage"],"1").ToString()));
			pager.CustomInfoText ="记录总数："+"<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText +=" 总页数："+"<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText +=" 当前页："+"<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText +=" 每页："+"<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			
			// The grid's index is 0-based, so session page 3 becomes index 2.
			dgData.CurrentPageIndex=(int.Parse(ts.IsNull(this.Session["fhcjscpage"],"1").ToString())-1);
			// The sort expression is set by dgData_SortCommand to a column name, or to the same
			// name plus ' desc'; an empty value keeps the query's order by kcbh.
			myDataView.Sort=ts.IsNull(this.Session["fhcjscsort"],"").ToString();
			dgData.DataSource=myDataView;
			// If the stored page no longer exists, for example after a delete leaves fewer pages,
			// DataBind throws and the grid is rebound on its last page instead.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}


		/// <summary>
		/// 构造查询语句
		/// </summary>
		/// <returns></returns>
		public string BuildSQL()
		{
			string strSQL="";
			// Each row shows the combined course code and its component course code, each with its
			// name looked up from py_kc, plus szcjbl from the link table.
			strSQL ="select kcbh,(select kcmc from py_kc where kcbh=a.kcbh) zkcmc,";
		  strSQL += "zkkcbh,(select kcmc from py_kc where kcbh=a.zkkcbh) kcmc,szcjbl from py_kc_zkcsz a where 1=1 ";
			
			// 'where 1=1' lets the optional filter be appended with ' and ' in every case.
			if (CombinedCourseCodeTextBox.Text.Trim() !="")
				strSQL +=" and kcbh=@kcbh";
			strSQL +=" order by kcbh";
			return strSQL;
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
			 this.CombinedCourseCodeTextBox.TextChanged +=new EventHandler(txtzkcbh_TextChanged);
			
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			
			this.pager.PageChanged +=new PageChangedEventHandler(pager_PageChanged);
			this.GenerateButton.Click +=new EventHandler(btnfhkccjsc_Click);
			this.Load += new System.EventHandler(this.Page_Load);
			
		}
		#endregion
		
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}
		/// <summary>
		/// Returns jsxm for the given jsbh from py_rkjs, or an empty string when no row matches; a
		/// null jsbh is sent as an empty string.
		/// </summary>
		public string GetZjjs(string jsbh)
		{
			return ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text,"select jsxm from py_rkjs where jsbh=@jsbh",new SqlParameter("@jsbh",(object)jsbh ?? "")),"").ToString();
		}
		
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("../SysMsg/dmwh_kcedit.aspx");
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid's 0-based NewPageIndex is stored as 1-based, as the pager treats the same
			// key.
			this.Session["fhcjscpage"]=e.NewPageIndex+1;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{

			if(e.Item.ItemIndex >= 0)
			{
				//鼠标移过得代码实现。
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
			LinkButton myBtn= (LinkButton) e.Item.FindControl("LinkButton1");
			if (myBtn !=null)
				myBtn.Attributes.Add("onclick","return confirm('如果删除该课程，所有与本课程相关的信息将会丢失，确定要删除该课程吗?')");

		}

		
		/// <summary>
		/// First deletes the py_kc_xslb rows that match the text of the row's first cell. The
		/// repository then removes the course by the grid's data key, and the grid is rebound so
		/// the count and paging reflect the removal.
		/// </summary>
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string mykey = this.dgData.DataKeys[e.Item.ItemIndex].ToString();
			GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),
					CommandType.Text, "delete from py_kc_xslb where kcbh=@kcbh",new SqlParameter("@kcbh",e.Item.Cells[0].Text));

			this.pykc.Delete(mykey);
			BindData();
		}

		/// <summary>
		/// Clicking the same column twice switches to descending order; clicking again after
		/// descending compares unequal, so the column sorts ascending on the plain expression.
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			if (ts.IsNull(this.Session["fhcjscsort"],"").ToString() == e.SortExpression)
				this.Session["fhcjscsort"] = e.SortExpression+ " desc";
			else
				this.Session["fhcjscsort"] = e.SortExpression;

			BindData();
		
		}
		
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}
		
		
		
		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}
					
		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			BindData();
			// Rebinds first so the grid holds current data, then writes the export of columns 0
			// through Count-3 to the response.
			Response.Write(PageCtrl.ExportDvToCsvFile(this,dgData,0,dgData.Columns.Count-3,"课程信息表"));
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
				
		}
  
		/// <summary>
		/// The pager's new index is stored unchanged, as the 1-based page number that BindData
		/// expects.
		/// </summary>
		private void pager_PageChanged(object src,PageChangedEventArgs e)
		{
			this.Session["fhcjscpage"]=e.NewPageIndex;
			BindData();
		}
  
		/// <summary>
		/// Fires on a postback when the code text has changed, so the course name label updates
		/// even before a search.
		/// </summary>
		private void txtzkcbh_TextChanged(object sender, EventArgs e)
		{
			
			DataTable dt=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),
				CommandType.Text,"select * from py_kc where kcbh=@kcbh",new SqlParameter("@kcbh",CombinedCourseCodeTextBox.Text.Trim())).Tables[0];

				if (dt.Rows.Count>0)
			      CombinedCourseNameLabel.Text =dt.Rows[0]["kcmc"].ToString() ;
				else
				  CombinedCourseNameLabel.Text  ="";
		}
		
		
 
		private void btnfhkccjsc_Click(object sender, EventArgs e)
		{
			// The selected term goes to fhkccjsc_proc as @xq and the combined course code as
			// @kcbh.
			SqlParameter[] sqlparams =new SqlParameter[2];
			
			sqlparams[0] =new SqlParameter("@xq",SqlDbType.VarChar);
			sqlparams[0].Value =TermDropDown.SelectedValue;
			sqlparams[1] =new SqlParameter("@kcbh",SqlDbType.VarChar);
			// Only an exactly empty box sends '%'; a box holding only spaces is trimmed to an
			// empty string and sent as that.
			if (CombinedCourseCodeTextBox.Text=="")
				sqlparams[1].Value ="%";
			else
			  sqlparams[1].Value =CombinedCourseCodeTextBox.Text.Trim();

      GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(), CommandType.StoredProcedure,"fhkccjsc_proc",sqlparams);


	  	
					// Shown only when the procedure returns without an exception; a failure
					// propagates and skips the message. The grid is not rebound here.
					PageCtrl.ShowMessage(this,"成绩生成成功！");
				
			
		}
	}
}
