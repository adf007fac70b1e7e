/*
 * Lists paper records from xw_lwcg, each joined to its student in xj and that student's advisor in
 * xk_dsxx, and filters them by xh, name, the SearchYx1 department, the SearchNj1 grade, degree
 * type and ndpc. cmdQuery_Click saves the search criteria in session. Page_Load restores them on
 * the first request, so the last search is repeated when the page is opened again. BindData is the
 * single point that runs BuildSQL and rebinds the grid. Grid events page through rows, delete a
 * row after a browser confirm, redirect to PublishedPaperRegistration.aspx for editing, and colour
 * flagged rows red.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Nsoft.Common;

namespace Gmis.Degree
{
	public class xslwkgl : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.DataGrid dgData;
		private Nsoft.Common.Tools ts = new Nsoft.Common.Tools();
		protected System.Web.UI.WebControls.LinkButton cmdQuery;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.TextBox txtxhValue;
		protected System.Web.UI.WebControls.DropDownList drpCode1;
		protected System.Web.UI.WebControls.TextBox txtxmvalue;
		protected System.Web.UI.WebControls.DropDownList drpCode2;
		protected SearchNj SearchNj1;
		protected SearchYx SearchYx1;
		protected System.Web.UI.WebControls.DropDownList drpndpc;
		protected System.Web.UI.WebControls.DropDownList droxwlx;
	
		/// <summary>
		/// BindDrop must run before the restore steps, because SelectedIndex and SetDrpValue can
		/// only select items that are already bound.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				BindDrop();
				if(ts.IsNull(Session["Code1"],"").ToString()!="")
					PageCtrl.SetDrpValue(drpCode1,Session["Code1"].ToString());
				if(ts.IsNull(Session["Code2"],"").ToString()!="")
					PageCtrl.SetDrpValue(drpCode2,Session["Code2"].ToString());
				if(ts.IsNull(Session["xhValue"],"").ToString()!="")
					txtxhValue.Text=Session["xhValue"].ToString();
				if(ts.IsNull(Session["xmValue"],"").ToString()!="")
					txtxmvalue.Text=Session["xmValue"].ToString();
				if(ts.IsNull(Session["xsfblwkgl_xslb"],"").ToString()!="")
					droxwlx.SelectedIndex =int.Parse(Session["xsfblwkgl_xslb"].ToString());
				if(ts.IsNull(Session["xsfblwkgl_ndpc"],"").ToString()!="")
					drpndpc.SelectedIndex =int.Parse(Session["xsfblwkgl_ndpc"].ToString());
				BindData();
			}
		}
		private void BindDrop()
		{
			this.SearchYx1.BindDrop(true);        

			droxwlx.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,"select * from dm_xwlx");
			droxwlx.DataTextField="xwlx";
			droxwlx.DataValueField="xwlxm";
			droxwlx.DataBind();

			// Each item is nd and pc joined by a space. BuildSQL compares against the same nd+'
			// '+pc expression, so text and value must stay identical.
			drpndpc.DataSource= SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,"select distinct  nd+' '+pc ndpc from xw_fwh_tlmdscb order by ndpc desc");
			drpndpc.DataTextField="ndpc";
			drpndpc.DataValueField="ndpc";
			drpndpc.DataBind();
			// The empty-value first item means no filter, because BuildSQL skips the ndpc
			// condition when SelectedValue is "".
			drpndpc.Items.Insert(0,new ListItem("--请选择--",""));

			SearchNj1.BindDrop(true);
		}
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		
		private void BindData()
		{
			System.Data.DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,this.BuildSQL()).Tables[0];//获取结果
			// The count covers the whole result, not just the visible page.
			this.lblNum.Text="共"+dt.Rows.Count+"条信息";
			// The index comes from Session["page"] and defaults to 0. xslwkgllist.aspx also reads
			// and writes this key, but treats it as starting at 1.
			this.dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["page"],"0").ToString());//绑定dataGrid
			this.dgData.DataSource=dt.DefaultView;
			try
			{
				this.dgData.DataBind();
			}
			catch
			{
				// A stored index beyond the last page makes DataBind throw, for example after a
				// delete or a narrower filter. With 3 pages and a stored index of 5, the grid
				// falls back to index 2.
				dgData.CurrentPageIndex =dgData.PageCount-1;
				dgData.DataBind();
			}
		
		}
		public string BuildSQL()
		{
			string sSQL="";
			// sfdbz is '1' when at least one xw_bslwdbzp row matches both the student's xh and the
			// paper id, and '0' otherwise.
			sSQL="select a.*,b.xm,c.dsxm,case when (select count(lwid) from xw_bslwdbzp where xh=a.xh and lwid=a.id) >0 then '1' else '0'  end sfdbz from xw_lwcg a left join xj b on a.xh=b.xh left";
			// The where 1=1 lets every optional filter below start with " and".
			sSQL+=" join xk_dsxx c on b.dsbh=c.dsbh where 1=1";
			if(txtxhValue.Text!="")
			{
				// The operator text comes from drpCode1's value. If it contains "like", the input
				// is wrapped in % on both sides, so "like" with 123 produces a.xh like '%123%'.
				sSQL+=" and a.xh "+drpCode1.SelectedValue+(drpCode1.SelectedValue.IndexOf("like") >=0?" '%":" '")+SqlText(txtxhValue.Text) +(drpCode1.SelectedValue.IndexOf("like") >=0?"%'":" '");
			}
			if(txtxmvalue.Text!="")
			{
				sSQL+=" and b.xm "+drpCode2.SelectedValue +(drpCode2.SelectedValue.IndexOf("like") >=0?" '%":" '")+SqlText(txtxmvalue.Text) +(drpCode2.SelectedValue.IndexOf("like") >=0?"%'":" '");
			}
			// Unlike the other filters this condition is added unconditionally, so the SearchYx1
			// department always restricts the results.
			sSQL+=" and b.yxsh='"+SqlText(this.SearchYx1.yxValue)+"'";
			if(SearchNj1.njValue!="")
				sSQL+=" and b.nj='"+SqlText(SearchNj1.njValue)+"'";
			if(droxwlx.SelectedValue!="")
				sSQL+=" and a.xh in (select xh from xj where xslb in(select xslbm from dm_xslb where xwlx='"+SqlText(droxwlx.SelectedValue)+"'))";
			if(drpndpc.SelectedValue!="")
				sSQL+=" and a.xh in( select  xh from xw_fwh_tlmdscb where nd+' '+pc ='"+SqlText(drpndpc.SelectedValue)+"')";	
			sSQL+=" order by b.xh";
			return sSQL.ToString();
		}
		/// <summary>
		/// Doubling single quotes keeps the text inside a SQL string literal, so O'Neil becomes
		/// O''Neil. A null value becomes "".
		/// </summary>
		private static string SqlText(string value)
		{
			return value==null?"":value.Replace("'","''");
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
			this.cmdQuery.Click += new System.EventHandler(this.cmdQuery_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		//翻页
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The new index is stored in session so that BindData and later visits to the page
			// both use it.
			this.Session["page"]=e.NewPageIndex;
			BindData();
		}
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colour.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
				
			}
			LinkButton linkB = (LinkButton)e.Item.FindControl("Linkbutton2");
			// If the confirm returns false, the click is cancelled and no DeleteCommand postback
			// happens.
			if(linkB != null)
				linkB.Attributes.Add("onclick","return confirm('确定要删除该论文吗?')");
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string sSQL;
			// The row is identified by xh in cell 0 and the trimmed title in cell 4, so every
			// xw_lwcg row matching both is removed.
			sSQL= "delete from xw_lwcg where xh='"+SqlText(e.Item.Cells [0].Text)+"' and lwmc='"+SqlText(e.Item.Cells[4].Text.Trim())+"'";
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sSQL);
			BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice stores "col desc". A third click compares "col desc"
			// with "col", finds no match, and returns to ascending.
			if(ts.IsNull(Session["xslwglsort"],"").ToString()==e.SortExpression)
				Session["xslwglsort"]= e.SortExpression+" desc";
			else
				Session["xslwglsort"]= e.SortExpression;
		}

		private void cmdQuery_Click(object sender, System.EventArgs e)
		{
			// Session.Add replaces any existing value for a key, so each query overwrites the
			// previous criteria.
			Session.Add("Code1",drpCode1.SelectedValue);
			Session.Add("Code2",drpCode2.SelectedValue);
			Session.Add("xhValue",txtxhValue.Text);
			Session.Add("xmValue",txtxmvalue.Text);
			Session.Add("xsfblwkgl_xslb",droxwlx.SelectedIndex);
			Session.Add("xsfblwkgl_ndpc",drpndpc.SelectedIndex);
			BindData();
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The xh text from cell 0 is passed on the query string.
			Response.Redirect("PublishedPaperRegistration.aspx?xh="+e.Item.Cells[0].Text);
		}



		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Rows whose cell 5 text is exactly "1" are drawn in red.
			if(e.Item.Cells [5].Text=="1")
			{
				e.Item.ForeColor=Color.Red;
			}
		}
	}
}
