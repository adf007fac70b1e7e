/*
 * Lists the xh rows that have a zqsxdjb record and lets the user type dsyj text for each row and
 * save it. When jsbh_dsbh maps the id in Session["Gmis_LoginUserId"] to a dsbh, the list is
 * narrowed to that dsbh. BindSQL builds the query text, and BindData runs it, then applies the
 * page index and sort order kept in Session["page"] and Session["zqsxdsshsort"]. The sort and
 * paging handlers change those keys and rebind. zqsxsh_yjsy reads and writes the same two keys, so
 * paging or sorting one list carries over to the other.
 */
namespace Gmis.Grades
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Nsoft.Common;

	public class zqsxsh_dssh : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;		
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected Gmis.SearchYx SearchYx1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}			
		}
		private void BindDrop()
		{
			SearchYx1.BindDrop(true);
		}
		//读数据
		private void BindData()
		{
			// The login id falls back to an empty string when the Session value is absent. BindSQL
			// runs its own lookup with the same id while the query text is being built, before
			// this query executes.
			DataView DV = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,BindSQL(),new SqlParameter("@jsbh",ts.IsNull(Session["Gmis_LoginUserId"],"").ToString())).Tables[0].DefaultView;
			this.lblNum.Text="(共:"+DV.Table.Rows.Count+"人)";		
			dgData.CurrentPageIndex=System.Int32.Parse(ts.IsNull(Session["page"],"0").ToString());
			DV.Sort=ts.IsNull(Session["zqsxdsshsort"],"").ToString();
			dgData.PageSize=System.Int32.Parse(sPageSize);
      dgData.DataSource=DV;
			// A stored page index can lie past the new page count. For example, page index 4 may
			// be kept in Session when the result now has only 3 pages. DataBind then throws, and
			// the grid is rebound on the last page, index 2.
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
		private string BindSQL()
		{
			// A null or missing dsbh becomes an empty string. In that case no dsbh condition is
			// added, so every joined xj and zqsxdjb row is listed.
			string dsbh=ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),CommandType.Text,"select dsbh from jsbh_dsbh where jsbh=@jsbh",new SqlParameter("@jsbh",ts.IsNull(Session["Gmis_LoginUserId"],"").ToString())),"").ToString();
            string strSql = "select a.xh,a.xm,convert(varchar(10),a.csrq,120) as csrq,xsmc=(select xsmc from py_xs where xsbh=a.yxsh),b.dsyj from xj a,zqsxdjb b where a.xh=b.xh ";
			if(dsbh!="")
				strSql=strSql+" and a.dsbh=(select top 1 dsbh from jsbh_dsbh where jsbh=@jsbh)";
			return strSql;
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
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}		

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex >=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e) 
		{
			// Clicking the same column twice stores "xh desc". A third click no longer matches
			// "xh", so the order goes back to ascending.
			if(ts.IsNull(Session["zqsxdsshsort"],"").ToString()==e.SortExpression)
				Session["zqsxdsshsort"]=e.SortExpression+" desc";
			else
				Session["zqsxdsshsort"]=e.SortExpression;
			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e) 
		{
			Session["page"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
				string temp=e.Item.Cells[0].Text;
            if (Nsoft.Common.PageBase.xxdm().ToString() == "10856")
                Response.Write("<script language=javascript>window.open('ReviewAuditPage.aspx?xh=" + temp + "')</script>");
                        else
                            Response.Write("<script language=javascript>window.open('ReviewViewPage.aspx?xh=" + temp + "')</script>");
		}
    
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			// dgData.Items holds only the rows of the page on screen, so only those rows are
			// saved. Blank boxes are skipped and leave the stored dsyj as it was.
			foreach(DataGridItem di in dgData.Items)
			{
				TextBox textbox=(TextBox)di.FindControl("txtdsyj");
				if(textbox!=null)
				{
					if(textbox.Text!="")
					{
						GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text,"update zqsxdjb set dsyj=@dsyj where xh=@xh",new SqlParameter("@dsyj",textbox.Text),new SqlParameter("@xh",di.Cells[0].Text));
					}
				}
			}
			PageCtrl.ShowMessage(this,"保存成功!");
		}
		#endregion

	}
}
