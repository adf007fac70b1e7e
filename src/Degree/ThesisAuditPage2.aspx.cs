/*
 * Lists thesis records of one student category, optionally narrowed by school and major, and lets
 * the user move a row to the next status. BindDrop fills CategoryList first, because BuildSQL
 * filters on its selected value. BindData runs the query and binds the grid, with the page index
 * and sort order held in Session. The update command writes status '4' for the clicked student and
 * rebinds, so that row leaves the list.
 */
using System;
using System.Text;
using System.Data;
using System.Web.UI.WebControls;

namespace Gmis.Degree
{
	public class ThesisAuditPage2 : Belbedor.Common.PageBase
	{
		protected System.Web.UI.WebControls.DropDownList CategoryList;
		protected System.Web.UI.WebControls.LinkButton LinkButton1;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected SearchYxZy SearchYxZy1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				BindDrop();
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
			this.LinkButton1.Click += new System.EventHandler(this.LinkButton1_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void BindDrop()
		{
			// Only categories whose xsfl starts with '1' are listed; the value field xslbm is what
			// BuildSQL compares with b.xslb.
			CategoryList.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,"select xslbm,xslb from dm_xslb where left(xsfl,1)='1' ").Tables[0].DefaultView;
			CategoryList.DataTextField="xslb";
			CategoryList.DataValueField ="xslbm";
			CategoryList.DataBind();
			this.SearchYxZy1.BindDrop(false);


		}
		private void BindData()
		{
			DataTable tab=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,BuildSQL()).Tables[0];
			lblNum.Text="(共有"+tab.Rows.Count.ToString()+"条)";
			// This page stores a 0-based page index in Session["page"] and uses it directly,
			// defaulting to 0.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["page"],"0").ToString());
            tab.DefaultView.Sort=ts.IsNull(this.Session["xlsdbshsort"],"").ToString();
			dgData.DataSource=tab.DefaultView;
            try
			{
				dgData.DataBind();
			}
			catch
			{
				// DataBind throws when the stored page is past the end; the grid then rebinds on
				// its last page.
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}
		}
		private string BuildSQL()
		{
			StringBuilder sql=new StringBuilder();
			// The xm column is built as an HTML link that opens the student's info page with
			// studentid set to a.xh. The nested replaces turn &, < and > in the name into entities
			// so it shows as text. The doubled quotes in the SQL literal come out as single quotes
			// in the HTML.
			sql.Append(" select a.xh,'<a href=# onclick=javascript:window.open(''"+Belbedor.Common.PageBase.UrlBase+"/StudentRecords/student_info1.aspx?studentid='+a.xh+'&Action=view'','''',''toolbar=yes,scrollbar=yes;status=yes,resizable=yes'') >'+replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm,b.xb, ");
			// Style 111 gives yyyy/mm/dd, and varchar(7) cuts that to yyyy/mm, so lwrq reads
			// yyyy/mm-yyyy/mm.
			sql.Append(" a.lwtm,a.lwlx,a.lwztc,convert(varchar(7),lwksrq,111)+'-'+convert(varchar(7),lwjsrq,111) lwrq, ");
			sql.Append(" convert(varchar,lwdbrq,111) lwdbrq,ywlwtm,ywztc ");
			sql.Append(" from xj_dblwxxb a ");
			sql.Append(" join xj b on a.xh=b.xh");
			sql.Append(" where b.xslb='"+this.CategoryList.SelectedValue.Replace("'","''") +"'");			
			if(this.SearchYxZy1.yxValue!="")
				sql.Append(" and b.yxsh='"+this.SearchYxZy1.yxValue.Replace("'","''")+"'");			
			if(this.SearchYxZy1.zyValue!="")
				sql.Append(" and b.zydm='"+this.SearchYxZy1.zyValue.Replace("'","''")+"'");
			// A null status counts as '0', so only rows explicitly at status '3' with bydbtg '1'
			// appear.
			sql.Append(" and isnull(a.status,'0')='3' and bydbtg='1' ");
			return sql.ToString();
		}
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("../Graduation/DefenseCommitteePage.aspx");
		}
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.Session["page"]=e.NewPageIndex;
			BindData();
		}
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Sorting twice on the same column stores "col desc". A third click finds "col desc"
			// is not equal to "col", so the sort goes back to ascending.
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
			// The key is looked up by the row's index within the current page of bound items.
			string xh=dgData.DataKeys[e.Item.ItemIndex].ToString();
			// After the status becomes '4' the row no longer matches the status '3' filter, so the
			// rebind drops it.
			GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,"update  xj_dblwxxb set status='4' where xh='"+xh+"'");
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}

			// The confirm prompt is added only to rows that contain a LinkButton1.
			LinkButton btn=(LinkButton)e.Item.FindControl("LinkButton1");
			if(btn!=null)
				btn.Attributes.Add("onclick","return confirm('是否确认?')");
		}

	}
}
