/*
 * Lists xj rows left-joined with their xj_xsjfjlb rows for the zydm chosen in SearchYxZy1 and the
 * xh typed in txtxh, limited to xsfl=20. Grid state is kept in Session: "page" holds the
 * zero-based grid page and "zyxwsjfsort" holds the sort expression. "zyxwsjf_xh" carries the typed
 * xh through a trip to FeePaymentEdit.aspx, which redirects back here. Each event handler updates
 * that state and calls BindData to run the query again.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using LogicLayer;
using System.Data.SqlClient;


namespace Gmis.StudentRecords
{
	public class FeePaymentPage : Nsoft.Common.PageBase
	{
	
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.TextBox txtxh;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected SearchYxZy1 SearchYxZy1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{	
				// Restores the xh saved before leaving for the edit page, then removes it so a
				// later fresh visit starts with an empty box.
				if (ts.IsNull(Session["zyxwsjf_xh"],"").ToString()!="")
				{
					this.txtxh.Text=this.Session["zyxwsjf_xh"].ToString();
					this.Session.Remove("zyxwsjf_xh");
				}

				BindDrop();
				BindData();
			}
		}
		private void BindDrop()
		{
			SearchYxZy1.BindDrop(true);
		}
		private void BindData()
		{
			string sSQL=this.BuildSQL();
			if (sSQL=="")
				return;

			DataView ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0].DefaultView;
			// The count covers every returned row, not just the rows on the visible page.
			lblNum.Text="(共:"+ds.Table.Rows.Count.ToString()+"人)";			
			// The stored index is zero-based, as written by dgData_PageIndexChanged; when it is
			// absent the grid starts on page 0.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["page"],"0").ToString());
			// An empty sort string leaves rows in query order.
			ds.Sort=ts.IsNull(this.Session["zyxwsjfsort"],"").ToString();
			
			dgData.PageSize=int.Parse(Nsoft.Common.PageBase.sPageSize);
			dgData.DataSource=ds;
			
			// DataBind throws when the stored page index is past the last page. For example, index
			// 2 fails after a new filter shrinks the result to one page, and the catch rebinds on
			// page PageCount-1.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				this.dgData.CurrentPageIndex = this.dgData.PageCount-1;
				this.dgData.DataBind();
			}
		}


		public string BuildSQL()
		{

			// The left join keeps an xj row even when it has no payment rows; jfrq, id and jfje
			// are then null for that row.
			string sSQL="select a.xh,a.xm,convert(varchar(10),b.jfrq,120) jfrq,b.id,b.jfje from xj a left join xj_xsjfjlb b on a.xh=b.xh where xsfl=20";

			// Both filters always apply, so with an empty box the query matches only rows whose xh
			// equals ''.
			sSQL=sSQL+" and a.zydm='"+EscapeSql(this.SearchYxZy1.zyValue)+"' and a.xh='"+EscapeSql(txtxh.Text)+"'";
			return sSQL;
		}

		private static string EscapeSql(string value)
		{
			return value==null ? "" : value.Replace("'","''");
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
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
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
			Session["page"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so the hover colours go only on
			// data rows.
			if (e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");  
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';"); 
			}
			LinkButton lcdel = (LinkButton)e.Item.FindControl("LinkButton1");  
			if (lcdel!=null)
			{
				// If the user cancels the confirm dialog, the click returns false and no delete
				// postback is sent.
				lcdel.Attributes.Add("onclick","return confirm('确定要删除该交费信息吗?')");
			}
		}

		/// <summary>
		/// Clicking the same column again toggles the order. For example, "jfrq" becomes "jfrq
		/// desc"; a third click compares "jfrq desc" with "jfrq", finds no match and goes back to
		/// ascending.
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			if (ts.IsNull(Session["zyxwsjfsort"],"").ToString()==e.SortExpression)
				Session["zyxwsjfsort"]=e.SortExpression +" desc";
			else	
				Session["zyxwsjfsort"]=e.SortExpression;
			BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Session["zyxwsjf_xh"]=this.txtxh.Text;
			BindData();	
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			if(txtxh.Text.Trim()=="")
			{
				PageCtrl.ShowMessage(this,"学号必须输入!");
				return;
			}
			// No id is passed, so the edit page takes its insert path for this xh.
			Response.Redirect("FeePaymentEdit.aspx?xh="+this.txtxh.Text.Trim());
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// DataKeys holds the keys of the rows on the current page, indexed by the item's
			// position on that page.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"delete from xj_xsjfjlb where id='"+this.dgData.DataKeys[e.Item.ItemIndex].ToString()+"'");
			BindData();
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Saves the typed xh so Page_Load can restore the filter when the edit page redirects
			// back.
			Session["zyxwsjf_xh"]=this.txtxh.Text;
			Response.Redirect("FeePaymentEdit.aspx?id="+dgData.DataKeys[e.Item.ItemIndex].ToString());
		}
	}
}
