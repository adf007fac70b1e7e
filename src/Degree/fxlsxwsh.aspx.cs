/*
 * Lists thesis-defense rows from xj_dblwxxb joined to xj for one student type, optionally narrowed
 * by the SearchYxZy1 values, and lets a user set a row's status to '4'. Page_Load fills the filter
 * lists once and binds; the query button, paging, sorting and row updates all rebuild the SQL from
 * the current filters through BindData. Page index and sort order are kept in Session under "page"
 * and "xlsdbshsort", so they outlive postbacks and are reapplied on every bind.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using LogicLayer;

namespace Gmis.Degree
{
	public class DegreeApprovalListPage: Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.DropDownList StudentTypeDropDown;
		protected System.Web.UI.WebControls.LinkButton LinkButton1;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected Gmis.SearchYxZy SearchYxZy1;

		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted SQL literal; null stays
		/// null.
		/// </summary>
		private static string SqlEscape(string value)
		{
			return value==null ? null : value.Replace("'","''");
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				// BindDrop must run first because BuildSQL reads the selected student type.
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
			// Only student types whose xsfl starts with '2' are offered.
			this.StudentTypeDropDown.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select xslbm,xslb from dm_xslb where left(xsfl,1)='2' ").Tables[0].DefaultView;
			this.StudentTypeDropDown.DataTextField="xslb";
			this.StudentTypeDropDown.DataValueField="xslbm";
			this.StudentTypeDropDown.DataBind();
			this.SearchYxZy1.BindDrop(false);
		}

		private void BindData()
		{
			DataTable dt=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0];
			foreach(DataRow row in dt.Rows)
			{
				// Turns the name into a pop-up link to the student's details, with xh URL-encoded
				// as studentid and the name HTML-encoded; a row missing xh or xm gets a null name.
				if(row["xm"]!=DBNull.Value && row["xh"]!=DBNull.Value)
					row["xm"]=StudentLink(row["xh"].ToString(),row["xm"].ToString());
				else
					row["xm"]=DBNull.Value;
			}
			// Counts every matching row, not only those on the current page.
			this.lblNum.Text="(共有" + dt.Rows.Count.ToString() + "条)";

			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString());
            dt.DefaultView.Sort=ts.IsNull(Session["xlsdbshsort"],"").ToString();
            dgData.DataSource = dt.DefaultView ;
            // If the saved page index no longer exists, for example after a filter shrinks the
            // result, DataBind throws and the grid falls back to the last page and binds again.
            try
            {
                dgData.DataBind();
            }
            catch
            {
                dgData.CurrentPageIndex=dgData.PageCount -1;
                dgData.DataBind();
            }

		}

		private string BuildSQL()
		{
			
				System.Text.StringBuilder strTemp=new System.Text.StringBuilder();
				strTemp.Append(" select a.xh,xm,b.xb, ");
				// Style 111 gives yyyy/mm/dd and varchar(7) cuts it to yyyy/mm, so lwrq reads as
				// start year/month, a dash, then end year/month.
				strTemp.Append(" a.lwtm,a.lwlx,a.lwztc,convert(varchar(7),lwksrq,111)+'-'+convert(varchar(7),lwjsrq,111) lwrq, ");
				strTemp.Append(" convert(varchar,lwdbrq,111) lwdbrq,ywlwtm,ywztc ");
				strTemp.Append(" from xj_dblwxxb a ");
				strTemp.Append(" join xj b on a.xh=b.xh");
				// The student-type filter always applies; the yxValue and zyValue filters are
				// added only when non-empty.
				strTemp.Append(" where b.xslb='" +SqlEscape(this.StudentTypeDropDown.SelectedValue)+ "'");
				if(SearchYxZy1.yxValue!="")	strTemp.Append(" and b.yxsh='" +SqlEscape(this.SearchYxZy1.yxValue)+ "'");
				if(SearchYxZy1.zyValue!="") strTemp.Append(" and b.zydm='" +SqlEscape(this.SearchYxZy1.zyValue)+ "'");
				// A null status counts as '0'; rows given status '4' by dgData_UpdateCommand fail
				// this string comparison and drop out of the list.
				strTemp.Append(" and isnull(a.status,'0')<='2' ");
				return strTemp.ToString();

		}

		private string StudentLink(string xh, string xm)
		{
			return "<a href=# onclick=javascript:window.open('" + UrlBase + "/Student/student_info1.aspx?studentid=" + HttpUtility.UrlEncode(xh) + "&Action=view','','toolbar=yes,scrollbar=yes;status=yes,resizable=yes') >" + HttpUtility.HtmlEncode(xm) + "</a>";
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("../Graduation/DefenseCommitteePage.aspx");
		}
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["page"]=e.NewPageIndex ;
			BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// First click on a column stores "col", a second click stores "col desc", a third no
			// longer equals "col" and returns to ascending.
			if(ts.IsNull(Session["xlsdbshsort"],"").ToString()==e.SortExpression) Session["xlsdbshsort"]=e.SortExpression +" desc";
			else Session["xlsdbshsort"]=e.SortExpression  ;
			BindData();
		}

		private void LinkButton1_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The clicked row's data key is used as xh; after rebinding, that row is gone because
			// status '4' fails the filter.
			string id = dgData.DataKeys[e.Item.ItemIndex].ToString();
			GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text,"update  xj_dblwxxb set status='4' where xh='" +SqlEscape(id)+ "'");
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colours.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
	
			// Row controls named LinkButton1 ask for confirmation; cancelling stops the postback.
			LinkButton lbDelete=(LinkButton)e.Item.FindControl("LinkButton1");
			if(lbDelete!=null)
				lbDelete.Attributes.Add("onclick","return confirm('是否确认?')");
		}
}
}
