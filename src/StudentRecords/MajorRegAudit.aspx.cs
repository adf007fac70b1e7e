/*
 * Lists students from xj with at least one xj_xszcxx record, narrowed by the SearchYxZy1 selector,
 * grade, term and the rdosh choice between shzt '0' and '1'. It lets one row at a time have shzt
 * set to '1' or back to '0', saving that row's txtbz note. Every button, paging, sort, radio and
 * row-command handler ends in BindData, which rebuilds the query through BuildSQL and rebinds the
 * grid.
 */
using System;
using System.Drawing;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
namespace Gmis.StudentRecords
{
	public class MajorRegAudit : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.TextBox GradeTextBox;
		protected System.Web.UI.WebControls.DropDownList TermDropDown;
		protected System.Web.UI.WebControls.RadioButton rdosh;
		protected System.Web.UI.WebControls.RadioButton rdosh1;
		protected SearchYxZy1 SearchYxZy1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!this.Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}
		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. O'Neil
		/// becomes O''Neil; null yields an empty string.
		/// </summary>
		private static string SqlText(string value)
		{
			if(value==null)return "";
			return value.Replace("'","''");
		}
		private void BindDrop()
		{
			this.SearchYxZy1.BindDrop(true);
			TermDropDown.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select termCode,termName from py_tabterm order by termcode desc").Tables[0].DefaultView;
			TermDropDown.DataTextField="termName";
			TermDropDown.DataValueField="termCode";
			TermDropDown.DataBind();
			// Columns 7 and 8 are alternatives that swap with rdosh, just as the CheckedChanged
			// handlers swap them on later postbacks.
			if(rdosh.Checked) 
			{
				dgData.Columns[7].Visible=true;
				dgData.Columns[8].Visible=false;
			}
			else 
			{
				dgData.Columns[7].Visible=false;
				dgData.Columns[8].Visible=true;
			}
		}
		private void BindData()
		{
			string strSql=BuildSQL();
		

			DataView dv=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,strSql).Tables[0].DefaultView;

			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"人)";
		

			// StudentRegAuditList also writes Session["page"], so a page index set there carries
			// over here; the catch below handles an index past the last page.
			dgData.CurrentPageIndex =int.Parse(ts.IsNull(this.Session["page"],"0").ToString());
			dv.Sort=ts.IsNull(this.Session["zyxwszcshsort"],"").ToString();
			dgData.PageSize = int.Parse(sPageSize);
			dgData.DataSource=dv;
			// DataBind throws when the stored index exceeds the page count, e.g. index 4 when the
			// filter leaves 2 pages; the catch then retries at index 1, the last page.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex = dgData.PageCount -1;
				dgData.DataBind();
			}
		}

		public string  BuildSQL()
		{
			// xm comes back as an HTML link that opens the view page for the row's xh, with xm
			// escaped in SQL; '&' is replaced first so later entities aren't escaped twice, e.g.
			// A&B<C becomes A&amp;B&lt;C.
			string sql="select a.xh,'<a href=# onclick=javascript:window.open(''"+UrlBase+"/StudentRecords/student_zcinfo.aspx?xh='+a.xh+'&Action=view'','''',''toolbar=yes,scrollbar=yes;status=yes,resizable=yes'')>'+replace(replace(replace(replace(replace(a.xm,'&','&amp;'),'<','&lt;'),'>','&gt;'),'\"','&quot;'),'''','&#39;')+'</a>' xm,";
			sql+="b.xsmc,c.zymc as mc,d.zcxq,";
			sql+="case when d.zclx='1' then '正常注册' when d.zclx='2' then '注册请假' end zclx,d.bz,d.id from xj a left join py_xs b on a.yxsh=b.xsbh";
			// The v_zy key is the first character of xsfl followed by zydm; only xsfl values
			// starting with '2' are listed, and a student appears once per matching xj_xszcxx row.
			sql+=" left join v_zy c on left(a.xsfl,1)+a.zydm=c.id left join xj_xszcxx d on a.xh=d.xh where left(xsfl,1)='2' and a.xh in(select xh from xj_xszcxx)";
			if(this.SearchYxZy1.yxValue!="")sql=sql+" and a.yxsh='"+SqlText(this.SearchYxZy1.yxValue)+"'";
			if(this.SearchYxZy1.zyValue!="")sql=sql+" and a.zydm='"+SqlText(this.SearchYxZy1.zyValue)+"'";
			if (GradeTextBox.Text.Trim()!="") sql=sql+" and a.nj='"+SqlText(GradeTextBox.Text)+"'";
			// Because d.termcode is tested in WHERE, the left join's unmatched rows drop out, so
			// only students with a record in the selected term remain.
			if (TermDropDown.SelectedValue!="") sql=sql+" and d.termcode='"+SqlText(TermDropDown.SelectedValue)+"'";
			if(rdosh.Checked)sql+="and d.shzt='0'";
			else  sql+=" and d.shzt='1'";

			return sql;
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
			this.rdosh.CheckedChanged += new System.EventHandler(this.rdosh_CheckedChanged);
			this.rdosh1.CheckedChanged += new System.EventHandler(this.rdosh1_CheckedChanged);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}


		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.Session["page"]=e.NewPageIndex;
			BindData();
	
		}

		/// <summary>
		/// ItemIndex is -1 for header, footer and pager items, so only data rows get the hover
		/// colour; the confirm prompts attach wherever LinkButton1 or LinkButton2 exists, and
		/// cancelling a prompt stops the postback.
		/// </summary>
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex>=0)
			{
				//鼠标放上时变色
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';"); 

			}
			LinkButton lbQx=(LinkButton)e.Item.FindControl("LinkButton1");
			LinkButton lbBc=(LinkButton)e.Item.FindControl("LinkButton2");
			if(lbQx!=null)lbQx.Attributes.Add("onclick","return confirm('确定要审核通过吗?')");
			if(lbBc!=null)lbBc.Attributes.Add("onclick","return confirm('确定要撤消审核吗?')");
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// A repeat click on a column toggles its direction: clicking "xsmc" stores "xsmc", a
			// second click stores "xsmc desc", and a third stores "xsmc" again because "xsmc desc"
			// no longer equals the expression.
			if(ts.IsNull(this.Session["zyxwszcshsort"],"").ToString()==e.SortExpression)this.Session["zyxwszcshsort"]=e.SortExpression+" desc";
			else this.Session["zyxwszcshsort"]=e.SortExpression;
			BindData();
		}


		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}


		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			TextBox txtbz=(TextBox)e.Item.FindControl("txtbz");
			GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(), CommandType.Text, "Update xj_xszcxx set shzt='1',bz='"+SqlText(ts.IsNull(txtbz.Text,"").ToString())+"' where id='"+SqlText(dgData.DataKeys[e.Item.ItemIndex].ToString())+"' ");
			BindData();
		}

		private void rdosh_CheckedChanged(object sender, System.EventArgs e)
		{
			dgData.Columns[7].Visible=true;
			dgData.Columns[8].Visible=false;
			BindData();
		}

		private void rdosh1_CheckedChanged(object sender, System.EventArgs e)
		{
			dgData.Columns[7].Visible=false;
			dgData.Columns[8].Visible=true;
			BindData();
		}

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Runs a separate query for each bound item, looking up qfbj by the first cell's text;
			// a value of "1" turns the row's text red.
			string qfbj=ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),CommandType.Text,"select qfbj from xj where xh='"+SqlText(e.Item.Cells[0].Text)+"'"),"").ToString();
			if(qfbj=="1")e.Item.ForeColor=System.Drawing.Color.Red;
		}

		/// <summary>
		/// Although this handles the grid's delete command, it deletes nothing: it sets shzt back
		/// to '0' and saves txtbz, mirroring dgData_UpdateCommand.
		/// </summary>
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			TextBox txtbz=(TextBox)e.Item.FindControl("txtbz");
			GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(), CommandType.Text, "Update xj_xszcxx set shzt='0',bz='"+SqlText(ts.IsNull(txtbz.Text,"").ToString())+"' where id='"+SqlText(dgData.DataKeys[e.Item.ItemIndex].ToString())+"' ");
			BindData();
		}
	}
}
