/*
 * Lists students of the chosen category whose defense record in xj_dblwxxb has status '2' and
 * bydbtg '1', optionally narrowed by the college/major selector and a student-number range.
 * Reviewers approve rows one at a time or all at once (status '3'), or clear a result back to
 * status '1'. Every action reruns the BuildSQL query through BindData, which restores the grid
 * page and sort order from the session keys "page" and "xlsdbshsort". Each bound grid item also
 * triggers a stored-procedure lookup to fill its note label.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;

namespace Gmis.Degree
{
	public class GraduateDefensePage : Belbedor.Common.PageBase
	{
		protected System.Web.UI.WebControls.DropDownList CategoryList;
		protected System.Web.UI.WebControls.LinkButton LinkButton1;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.TextBox StartIdTextBox;
		protected System.Web.UI.WebControls.TextBox txtexh;
		protected System.Web.UI.WebControls.LinkButton RejectAllButton;
		protected SearchYxZy SearchYxZy1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				// Lists are bound only on the first request, so postbacks keep the user's choices;
				// the grid stays empty until LinkButton1 runs BindData.
				BindDrop();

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
			this.LinkButton1.Click += new System.EventHandler(this.LinkButton1_Click);
			this.RejectAllButton.Click += new System.EventHandler(this.btnqbtg_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void BindDrop()
		{
			// Loads categories whose xsfl starts with '1', excluding code 'D'; the first item
			// becomes the default value that BuildSQL filters on.
			CategoryList.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,"select xslbm,xslb from dm_xslb where left(xsfl,1)='1' and xslbm <>'D' ").Tables[0].DefaultView;
			CategoryList.DataTextField="xslb";
			CategoryList.DataValueField ="xslbm";
			CategoryList.DataBind();
			this.SearchYxZy1.BindDrop(false);


		}
		private void BindData()
		{
			DataTable tab=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,BuildSQL()).Tables[0];
			lblNum.Text="(共有"+tab.Rows.Count.ToString()+"条)";
			// A stored page index can exceed the new result's page count; DataBind then throws,
			// and the catch moves to the last page (stored index 5 with 3 pages gives index 2).
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["page"],"0").ToString());
            // An empty sort string leaves rows in query order.
            tab.DefaultView.Sort=ts.IsNull(this.Session["xlsdbshsort"],"").ToString();
			dgData.DataSource=tab.DefaultView;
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
		private string BuildSQL()
		{
			System.Text.StringBuilder sql=new System.Text.StringBuilder();
			// Builds the name column as a link that opens the student record, HTML-escaping the
			// name with the nested replace calls; doubled quotes escape quotes inside the SQL
			// string literal.
			sql.Append(" select a.xh,'<a href=# onclick=javascript:window.open(''"+Belbedor.Common.PageBase.UrlBase+"/StudentRecords/student_info1.aspx?studentid='+a.xh+'&Action=view'','''',''toolbar=yes,scrollbar=yes;status=yes,resizable=yes'') >'+replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm,b.xb, ");
			sql.Append(" a.lwtm,a.lwlx,a.lwztc,convert(varchar(7),lwksrq,111)+'-'+convert(varchar(7),lwjsrq,111) lwrq, ");
			sql.Append(" convert(varchar,lwdbrq,111) lwdbrq,ywlwtm,ywztc ");
			sql.Append(" from xj_dblwxxb a ");
			sql.Append(" join xj b on a.xh=b.xh");
			// Doubling single quotes keeps user values inside the SQL string literals.
			sql.Append(" where b.xslb='"+this.CategoryList.SelectedValue.Replace("'","''") +"'");
			if(this.SearchYxZy1.yxValue!="")
				sql.Append(" and b.yxsh='"+this.SearchYxZy1.yxValue.Replace("'","''")+"'");			
			if(this.SearchYxZy1.zyValue!="")
				sql.Append(" and b.zydm='"+this.SearchYxZy1.zyValue.Replace("'","''")+"'");
			sql.Append(" and isnull(a.status,'0')='2' and bydbtg='1' ");
			// With no end number the start number must match exactly; otherwise the range is
			// inclusive and compared as strings, e.g. '2019001' to '2019050'.
			if(StartIdTextBox.Text.Trim()!="")
			{
				if(txtexh.Text=="")
					sql.Append(" and a.xh='"+StartIdTextBox.Text.Replace("'","''")+"'");
				else
					sql.Append(" and a.xh>='"+StartIdTextBox.Text.Replace("'","''")+"' and a.xh<='"+txtexh.Text.Replace("'","''")+"'");
			}
			
			return sql.ToString();
		}
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("../Graduation/DefenseCommitteePage.aspx");
		}
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Keeping the page in session lets later sorts and refreshes stay on it.
			this.Session["page"]=e.NewPageIndex;
			BindData();
		}
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column again toggles order: "xm" becomes "xm desc", and another
			// click switches back to "xm" because "xm desc" no longer matches.
			if(ts.IsNull(this.Session["xlsdbshsort"],"").ToString()==e.SortExpression)
				this.Session["xlsdbshsort"]=e.SortExpression+" desc";
			else 
				this.Session["xlsdbshsort"]=e.SortExpression;				
			BindData();
		}

		private void LinkButton1_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string xh=dgData.DataKeys[e.Item.ItemIndex].ToString();
			// Status '3' no longer matches BuildSQL's status '2' filter, so the approved row
			// disappears after rebinding.
			GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,"update  xj_dblwxxb set status='3' where xh='"+xh+"'");
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			// Returning false from confirm cancels the button's postback.
			LinkButton btn=(LinkButton)e.Item.FindControl("Linkbutton2");
			if(btn!=null)
				btn.Attributes.Add("onclick","return confirm('是否确认?')");
			LinkButton btn1=(LinkButton)e.Item.FindControl("Linkbutton3");
			if(btn1!=null)
				btn1.Attributes.Add("onclick","return confirm('该学生的讨论结果将被清除，重新参加答辩，是否确认?')");
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string xh=dgData.DataKeys[e.Item.ItemIndex].ToString();
			// One batch resets the record to status '1' with bydbtg '0' and deletes the student's
			// xw_lwdbxx rows, which also drops the row from this list.
			GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,"update  xj_dblwxxb set status='1',bydbtg='0' where xh='"+xh+"'  delete from xw_lwdbxx where xh='"+xh+"'");
			BindData();
			Response.Write("<script>alert('该学生答辩讨论结果已清除,请重新参加答辩讨论!');</script>");
			
		}

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// No item-type check is made, so the procedure runs once per grid item, header
			// included, using the first cell's text as the student number.
			System.Data.SqlClient.SqlParameter[] parameterss=new System.Data.SqlClient.SqlParameter[1];
			parameterss[0]=new System.Data.SqlClient.SqlParameter("@xh",SqlDbType.VarChar);
			parameterss[0].Value=e.Item.Cells[0].Text;
			DataTable dt=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.StoredProcedure,"p_db_yjsyshsj_proc",parameterss).Tables[0];
			Label b=(Label)e.Item.FindControl("lblbz");
			if(b!=null){
				if(dt.Rows.Count>0)
					b.Text=dt.Rows[0]["bz"].ToString();
				else
					b.Text="该学生未抽中盲审，答辩通过,可以审核";
				
			}
		}

		private void btnqbtg_Click(object sender, System.EventArgs e)
		{
			// Approves every row matching the current filters, not just the visible page.
			DataTable tab=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,BuildSQL()).Tables[0];
			for(int i=0;i<tab.Rows.Count;i++)
			{
				GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,"update  xj_dblwxxb set status='3' where xh=@xh",new System.Data.SqlClient.SqlParameter("@xh",tab.Rows[i]["xh"].ToString()));
			}
			BindData();
		}
	}
}
