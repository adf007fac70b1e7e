/*
 * Lists xj_changeds rows joined to xj and py_xs, showing xk_dsxx names for both the old and the
 * new dsbh. Results can be filtered by droyx, by xh or xm using an operator taken from drpCode1 or
 * drpCode2, and by a date range. Paging uses Session key "page" and sorting uses
 * "changedsviewsort", both read on each BindData call. Grid rows can be deleted by id after a
 * browser confirm, and LinkButton1 closes the window.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;

namespace Gmis.StudentRecords
{
	/// <summary>
	/// changedsView 的摘要说明。
	/// </summary>
	public class changedsView : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.DropDownList droyx;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.LinkButton LinkButton1;
        protected System.Web.UI.WebControls.TextBox txtxmvalue;
		protected System.Web.UI.WebControls.DropDownList drpCode2;
		protected System.Web.UI.WebControls.TextBox txtxhValue;
		protected System.Web.UI.WebControls.DropDownList drpCode1;
        protected System.Web.UI.WebControls.TextBox txtbdate;
		protected System.Web.UI.WebControls.TextBox txtedate;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}

		#region 基本参数设置
		private void BindDrop()
		{
			// The blank item is inserted after DataBind so that it stays first; its empty value
			// means no droyx filter.
			droyx.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select xsbh,xsmc from py_xs").Tables[0].DefaultView;
			droyx.DataTextField = "xsmc";
			droyx.DataValueField = "xsbh";
			droyx.DataBind(); 
			droyx.Items.Insert(0,(new ListItem("--请选择--","")));
		}
        

		private void BindData()
		{
			DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0].DefaultView;
			lblNum.Text = "(共:" + dv.Table.Rows.Count + "人)";
			// A missing session value gives page 0; an index past the last page is caught in the
			// DataBind fallback below.
			dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["page"], "0").ToString());
			dv.Sort = ts.IsNull(Session["changedsviewsort"], "").ToString();
			dgData.PageSize = int.Parse(sPageSize);

			dgData.DataSource = dv;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// If DataBind rejects the stored page index, the grid rebinds at the last
				// available page.
				dgData.CurrentPageIndex = dgData.PageCount - 1;
				dgData.DataBind();
			}
		}

		private string BuildSQL()
		{
			string strSql;
			// olddsbh and dsbh are replaced by the matching dsxm from xk_dsxx while keeping their
			// column names; a missing match gives null.
			strSql="select a.id,a.xh,a.bdrq,a.bz,b.xm,c.xsmc,zymc=(select zymc from v_zy where left(b.xsfl,1)+b.zydm=id), olddsbh=(select dsxm from xk_dsxx where dsbh=a.olddsbh),dsbh=(select dsxm from xk_dsxx where dsbh=a.dsbh)";
			// The left joins keep history rows that have no xj match. "where 1=1" lets every
			// optional filter start with " and".
			strSql=strSql+" from xj_changeds a left join xj b on a.xh=b.xh left join py_xs c on b.yxsh=xsbh where 1=1";
			if(droyx.SelectedValue!="") strSql=strSql+" and c.xsbh='"+droyx.SelectedValue.Replace("'","''")+"'";
			// The selected drpCode1 value is inserted as the SQL operator; if it contains "like",
			// the text is wrapped in %. For example, "like" with "abc" gives " and b.xh like
			// '%abc%'".
			if(txtxhValue.Text!="")strSql=strSql+" and b.xh "+drpCode1.SelectedValue+" '"+((drpCode1.SelectedValue.IndexOf("like")>=0)?"%":"")+txtxhValue.Text.Replace("'","''")+((drpCode1.SelectedValue.IndexOf("like")>=0)?"%":"") +"'";
			if(txtxmvalue.Text!="")strSql=strSql+" and b.xm "+drpCode2.SelectedValue+" '"+((drpCode2.SelectedValue.IndexOf("like")>=0)?"%":"")+txtxmvalue.Text.Replace("'","''")+((drpCode2.SelectedValue.IndexOf("like")>=0)?"%":"") +"'";
			// The date filter is applied only when both boxes are non-blank. bdrq is compared as a
			// yyyy-mm-dd string, so inputs in another format will not match.
			if(txtbdate.Text.Trim()!="" && txtedate.Text.Trim()!="")strSql=strSql+" and convert(varchar(10),bdrq,120) between '"+txtbdate.Text.Replace("'","''")+"' and '"+txtedate.Text.Replace("'","''")+"'";

			return strSql;
		}



		#endregion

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
			this.LinkButton1.Click += new System.EventHandler(this.LinkButton1_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region 事件处理
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}


		
		#endregion

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["page"] = e.NewPageIndex;
			BindData();
		}
        
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}		

			// 单元格删除询问事件.
			LinkButton  aBtn  = (LinkButton)e.Item.FindControl("LinkButton2");   
			// Returning false from confirm cancels the delete postback.
			if(aBtn!=null) 
				aBtn.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");    
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Repeating the current sort expression toggles it to descending; any other column
			// starts ascending.
			if (ts.IsNull(Session["changedsviewsort"],"").ToString() == e.SortExpression)
				Session["changedsviewsort"] = e.SortExpression + " desc";
			else
				Session["changedsviewsort"] = e.SortExpression;
			BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}
		
		private void LinkButton1_Click(object sender, System.EventArgs e)
		{
			// Writes a script that closes the browser window instead of navigating.
			Response.Write("<script>window.close();</script>");
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The row id is taken from the first cell of the clicked row, and the grid is rebound
			// after the delete.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"delete from xj_changeds where id='"+e.Item.Cells[0].Text.Replace("'","''")+"'");
			BindData();
		}
	}
}
