/*
 * Lists thesis-defense records for students whose xsfl starts with '1', and lets the user filter,
 * sort and page them in one of two modes picked by droStatus. Every refresh path (first load,
 * refresh link, image button, paging, sorting, mode change) ends in BindData, which runs the SQL
 * from BuildSQL and binds the grid. Page index and sort expression are kept in session across
 * postbacks. The chosen mode is also copied to Session["Status"], which the edit page reads to
 * decide between adding and updating a record.
 */
namespace Gmis.Graduation
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using LogicLayer;
	using  Nsoft.Common;
	using GmisData;
	/// <summary>
	///		Summary description for xls_lwdbxx.
	/// </summary>
	public class xls_lwdbxx : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.TextBox txtxmvalue;
		protected System.Web.UI.WebControls.DropDownList drpCode2;
		protected System.Web.UI.WebControls.TextBox txtxhValue;
		protected System.Web.UI.WebControls.DropDownList drpCode1;
		protected SearchStudentCategory SearchXlsXslb1;
		protected SearchYxZy SearchYxZy1;
		/// <summary>
		/// Mode switch: value "0" lists pending xj_dblwxxb rows with status '1', and value "1"
		/// lists saved xw_lwdbxx rows; any other value makes BuildSQL return an empty string.
		/// </summary>
		protected System.Web.UI.WebControls.RadioButtonList droStatus;
		protected SearchNj SearchNj1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				// Stored on first load too, so the edit page knows the mode even if the user never
				// changes the radio selection.
				Session["Status"] = droStatus.SelectedValue;
				BindDrop();
				BindData();
			}
		}

		private void BindDrop()
		{
			SearchXlsXslb1.BindDrop(true);
			SearchYxZy1.BindDrop(true);
			SearchNj1.BindDrop(true);
		}

		private void BindData()
		{
			DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0];
			this.lblNum.Text = "(共有" + dt.Rows.Count.ToString() + "人)";
			// Page index and sort are restored from the session keys that the paging and sort
			// handlers write.
			dgData.CurrentPageIndex =int.Parse(ts.IsNull(Session["page"],"0").ToString());
			dt.DefaultView.Sort = ts.IsNull(Session["xlslwdbxxsort"],"").ToString();
			dgData.DataSource = dt.DefaultView;
			// Binding throws when the stored page index is past the last page, for example when a
			// narrower filter leaves fewer pages; the grid is then moved to the last page and
			// bound again.
			try
			{
				dgData.DataBind();
			}
			catch
			{	
				dgData.CurrentPageIndex = dgData.PageCount - 1;
				dgData.DataBind();
			}
		}

		/// <summary>
		/// Doubles each single quote so the value stays inside a SQL string literal, e.g. O'Neil
		/// becomes O''Neil; null yields an empty string.
		/// </summary>
		private static string QuoteSql(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}

		public string BuildSQL()
		{
			string strSQL="";
			if(droStatus.SelectedValue=="0")
			{
				strSQL="select a.xh,Convert(varchar,a.lwdbrq,111)dbrq,a.lwtm,'' cjbjs,'' tys,''qqs,'' fds,''jl,b.xm,c.xslb from xj_dblwxxb a";
				strSQL+=" left join xj b on a.xh=b.xh left join dm_xslb c on b.xslb=c.xslbm where 1=1";
				strSQL+=" and b.xsfl like '1%' and a.status='1'";

				// When the operator chosen in drpCode1 contains "like", the value is wrapped in %
				// on both sides, so "like" with 2005 gives " and a.xh like '%2005%'"; otherwise
				// the operator text goes before the quoted value as is.
				if(txtxhValue.Text != "")
					strSQL = strSQL + " and a.xh " + drpCode1.SelectedValue + ( drpCode1.SelectedValue.IndexOf("like")>=0 ? " '%" : " '") + QuoteSql(txtxhValue.Text) + (drpCode1.SelectedValue.IndexOf("like")>=0 ?"%'":" '") ;
				if(txtxmvalue.Text != "") 
					strSQL = strSQL + " and b.xm " + drpCode2.SelectedValue + ( drpCode2.SelectedValue.IndexOf("like")>=0 ? " '%" : " '") + QuoteSql(txtxmvalue.Text) + (drpCode2.SelectedValue.IndexOf("like")>=0?"%'":" '") ;
				// Each search control adds an equality filter only when its value is non-empty.
				if(SearchXlsXslb1.xslbValue!="") strSQL=strSQL+" and b.xslb ='"+QuoteSql(SearchXlsXslb1.xslbValue)+"'";
				if (SearchYxZy1.yxValue!="") strSQL=strSQL+" and b.yxsh='"+QuoteSql(SearchYxZy1.yxValue)+"'";
				if(SearchYxZy1.zyValue!="") strSQL=strSQL+" and b.zydm='"+QuoteSql(SearchYxZy1.zyValue)+"'";
				if(SearchNj1.njValue!="") strSQL=strSQL+" and b.nj ='"+QuoteSql(SearchNj1.njValue)+"'";
			}
			if(droStatus.SelectedValue=="1")
			{
				// Saved mode uses inner joins to xj, py_zy, py_xs, dm_xslb and xj_dblwxxb, so a
				// row appears only when every joined table has a match.
				strSQL = "select c.xslb,a.id,a.xh,Convert(varchar,a.dbrq,111)";
				strSQL += "dbrq,a.lwlb,a.dbjss,a.dbbds,a.dbfjss,a.dbggs,a.cjbjs,";
				// jl maps dbjl '1' and '0' to two text labels and anything else to an empty
				// string.
				strSQL += "a.tys,a.qqs,a.fds,b.xm,b.nj,d.lwtm,jl=case when dbjl='1'";
				strSQL += "then '通过' when dbjl='0' then '未通过' else'' ";
				strSQL += "end,isnull(xs.xsmc,'') yx,isnull(zy.mc,'')";
				strSQL += "zy from xw_lwdbxx a  join xj b on a.xh=b.xh ";
				strSQL += "join py_zy zy on zy.zydm=b.zydm ";
				strSQL += "join py_xs xs";
				strSQL += " on xs.xsbh=b.yxsh join dm_xslb c on b.xslb=c.xslbm ";
				strSQL += "join xj_dblwxxb d on a.xh=d.xh where 1=1";
				strSQL += " and b.xsfl like '1%'";

				if(txtxhValue.Text != "")
					strSQL = strSQL + " and a.xh " + drpCode1.SelectedValue + ( drpCode1.SelectedValue.IndexOf("like")>=0 ? " '%" : " '") + QuoteSql(txtxhValue.Text) + (drpCode1.SelectedValue.IndexOf("like")>=0 ?"%'":" '") ;
				if(txtxmvalue.Text != "") 
					strSQL = strSQL + " and b.xm " + drpCode2.SelectedValue + ( drpCode2.SelectedValue.IndexOf("like")>=0 ? " '%" : " '") + QuoteSql(txtxmvalue.Text) + (drpCode2.SelectedValue.IndexOf("like")>=0?"%'":" '") ;
				if(SearchXlsXslb1.xslbValue!="") strSQL=strSQL+" and b.xslb ='"+QuoteSql(SearchXlsXslb1.xslbValue)+"'";
				if (SearchYxZy1.yxValue!="") strSQL=strSQL+" and b.yxsh='"+QuoteSql(SearchYxZy1.yxValue)+"'";
				if(SearchYxZy1.zyValue!="") strSQL=strSQL+" and b.zydm='"+QuoteSql(SearchYxZy1.zyValue)+"'";
				if(SearchNj1.njValue!="") strSQL=strSQL+" and b.nj ='"+QuoteSql(SearchNj1.njValue)+"'";
			}
			return strSQL;
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.droStatus.SelectedIndexChanged += new System.EventHandler(this.droStatus_SelectedIndexChanged);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["page"] = e.NewPageIndex;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// 鼠标滑动颜色改变
			if(e.Item.ItemIndex >=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			LinkButton LinkButton1 = (LinkButton)e.Item.FindControl("LinkButton1");
			if(LinkButton1!=null)
				LinkButton1.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')" );
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column again toggles direction: "xh" becomes "xh desc", and a
			// third click finds "xh desc" differs from "xh" and stores "xh" again.
			if(ts.IsNull(Session["xlslwdbxxsort"],"").ToString() == e.SortExpression)
				Session["xlslwdbxxsort"] = e.SortExpression + " desc" ;
			else
				Session["xlslwdbxxsort"] = e.SortExpression ;
			BindData();
		}

		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void droStatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Kept in step with the radio list so the edit page saves in the matching mode.
			Session["Status"] = droStatus.SelectedValue;
			BindData();
		}
	}
}
