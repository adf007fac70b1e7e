/*
 * Finds students of a category who already have a byzh, filtered by department, major,
 * student-number range and byzh range, and lets one row's number be cleared. The search runs only
 * when a student number or a byzh start is entered. Deleting a row blanks byzh and nulls bysj for
 * that student and hides the row in place. Column sorting stores a sort expression in Session and
 * rebinds.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;
using Microsoft.Web.UI.WebControls;
using Nsoft.Common;
using LogicLayer;
using GmisData;

namespace Gmis.Graduation
{
	public class byzInfoListDel : PageBase
	{
		protected System.Web.UI.WebControls.DropDownList StudentCategoryDrop;
		protected System.Web.UI.WebControls.TextBox StartStudentNoBox;
		protected System.Web.UI.WebControls.TextBox EndStudentNoBox;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.LinkButton LinkButton1;
		protected System.Web.UI.WebControls.LinkButton Linkbutton2;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.TextBox DiplomaNumberStartBox;
		protected System.Web.UI.WebControls.TextBox DiplomaNumberEndBox;
		protected SearchYxZy SearchYxZy1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Lists are bound only on the first request so postbacks keep the user's selections.
			if(!Page.IsPostBack) BindDept();	
		}

		/// <summary>
		/// Doubles single quotes for the quoted SQL literals below; null becomes empty.
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}

		private void BindDept()
		{
		
			//绑定系属单位

			this.SearchYxZy1.BindDrop(false);
		
			//绑定学生类型
			StudentCategoryDrop.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_xslb where [by]='1'").Tables[0].DefaultView;
			StudentCategoryDrop.DataTextField="xslb";
			StudentCategoryDrop.DataValueField="xslbm";
			StudentCategoryDrop.DataBind();	
		}

		private void BindGrid()
		{
			StringBuilder strSearch = new StringBuilder();
			// Name column rendered as an escaped HTML link to the student record, as in the
			// assignment page.
			strSearch.Append("select a.xh,'<a href=# onclick=javascript:window.open(''"+UrlBase+"/StudentRecords/student_info1.aspx?studentid='+a.xh+'&Action=view'','''',''toolbar=yes,scrollbar=yes;status=yes,resizable=yes'') >'+replace(replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;'),'\"','&quot;')+'</a>' xm,a.xb,a.nj, ");
			// bysj is formatted with style 111 for display.
			strSearch.Append(" a.yxsh,a.zydm,convert(varchar,bysj,111) bysj,byzh ");
			strSearch.Append(" from xj a    ");
			// Only students that already hold a number are listed.
			strSearch.Append(" where isnull(a.byzh,'')<>'' ");
			strSearch.Append(" and xslb='"+SqlText(StudentCategoryDrop.SelectedValue)+"'");
			if (SearchYxZy1.yxValue!="")
				strSearch.Append(" and a.yxsh='"+SqlText(SearchYxZy1.yxValue)+"'");
			if (SearchYxZy1.zyValue!="")
				strSearch.Append(" and a.zydm='"+SqlText(SearchYxZy1.zyValue)+"'");
			
			// A start student number alone matches exactly. A start and an end form an inclusive
			// string range. An end without a start is ignored.
			if (StartStudentNoBox.Text != "")
				if ( EndStudentNoBox.Text.Trim()=="" )
					strSearch.Append(" and a.xh='" + SqlText(StartStudentNoBox.Text.Trim()) +"'" );
				else
					strSearch.Append(" and a.xh >='" + SqlText(StartStudentNoBox.Text.Trim()) + "' and a.xh<='" + SqlText(EndStudentNoBox.Text.Trim()) + "'");

			// The byzh range follows the same rule: a start alone is an exact match, and start
			// plus end is an inclusive string range.
			if (DiplomaNumberStartBox.Text != "")
				if ( DiplomaNumberEndBox.Text.Trim()=="" )
					strSearch.Append("   and a.byzh='" +SqlText(DiplomaNumberStartBox.Text.Trim())+"' " );
				else
					strSearch.Append("  and a.byzh >='" + SqlText(DiplomaNumberStartBox.Text.Trim()) + "' and a.byzh<='" +SqlText(DiplomaNumberEndBox.Text.Trim()) + "' ");


			strSearch.Append("   order by a.xh  ");

			DataTable dt= SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSearch.ToString()).Tables[0];
			
			lblNum.Text="(共:"+dt.Rows.Count.ToString()+"人)";			
			dgData.DataSource=dt.DefaultView;
			dgData.DataBind();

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
			this.Linkbutton2.Click += new System.EventHandler(this.Linkbutton2_Click);
			this.dgData.ItemCreated += new DataGridItemEventHandler(dgData_ItemCreated);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			// Header and footer items have no LinkButton3, hence the null check. Data rows get a
			// browser confirm before the delete posts back.
			LinkButton lnk = (LinkButton) e.Item.FindControl("LinkButton3");
			if (lnk != null) 
				lnk.Attributes.Add("onclick", "return confirm('确定要删除该毕业证号吗?')");
		}

				//删除事件
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The row's xh comes from the grid's DataKeys at the clicked item's index.
			string id = dgData.DataKeys[e.Item.ItemIndex].ToString();	
			try
			{
				// Clears the number and the date together, so the student appears again on the
				// assignment page's search.
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"Update xj set BYZH='',bysj=null where xh='"+SqlText(id)+"'");
				// Hides the row instead of rebinding, so the rest of the result list stays as
				// shown.
				dgData.Items[e.Item.ItemIndex].Visible=false;
			}
			catch (Exception ex)
			{
				// The message includes the exception text.
				PageCtrl.ShowMessage(this,"'删除失败!"+ex.Message);
			}
			
		}


		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice appends " desc". A third click compares "x desc" with
			// "x", finds no match and resets to "x".
			if(ts.IsNull(Session["byzInfosotr"],"").ToString()==e.SortExpression)
				Session["byzInfosotr"]=e.SortExpression+" desc";
			else
				Session["byzInfosotr"]=e.SortExpression;
			BindGrid();
		}

		private void Linkbutton2_Click(object sender, System.EventArgs e)
		{			
			// With neither a student number nor a byzh start, an alert script is written to the
			// response and the grid is not rebound.
			if (StartStudentNoBox.Text.Trim()=="" && DiplomaNumberStartBox.Text.Trim()=="")
				Response.Write("<script language=javascript>alert('请输入需要查询的学号或毕业证号！');</script>");
			else
				BindGrid();	
		}
	
	}
}
