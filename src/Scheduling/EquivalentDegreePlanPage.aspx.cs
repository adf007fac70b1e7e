/*
 * Lists, seeds and bulk-edits py_pyfa_m rows with xsfl '30' for the value picked in SearchYx1 and
 * the year in YearTextBox. The search button validates the year, stores both values in Session
 * keys prefixed tdxlss, inserts missing plan rows, then calls BindData. BindData builds its query
 * from those Session values and from the stored page and sort. Pager, grid paging and sorting
 * handlers update Session and rebind. The save link updates the visible rows in one transaction,
 * and the Update and Delete commands redirect to edit pages.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Caching;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Belbedor.Common;
using GmisData;
using System.Data.SqlClient;

namespace Gmis.Scheduling
{
	public class EquivalentDegreePlanPage : PageBase
	{
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.TextBox YearTextBox;
		protected System.Web.UI.WebControls.LinkButton Linkbutton3;
		/// <summary>
		/// Displays the 1-based page from Session; the grid receives that number minus one.
		/// </summary>
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected SearchYx SearchYx1;
		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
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
            this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
            this.Linkbutton3.Click += new System.EventHandler(this.Linkbutton3_Click);
            this.dgData.PageIndexChanged +=
                new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand +=
                new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.UpdateCommand +=
                new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.dgData.DeleteCommand +=
                new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.pager.PageChanged +=
                new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
            this.Load += new System.EventHandler(this.Page_Load);

        }
		#endregion
		private void Page_Load(object sender, System.EventArgs e)
		{
		   // Only the first request restores the year from Session and binds; postbacks rebind in
		   // the handlers.
		   if (!Page.IsPostBack)
		   {
                YearTextBox.Text = ts.IsNull(Session["tdxlsspyfand"], "").ToString();	
		    	BindDrop();
				BindData();
		   }
		}

		private void BindDrop()
		{
			SearchYx1.BindDrop(true);
		}

		private void BindData()
		{
			DataSet dsData = new DataSet();
			// Filters come from Session, not the controls, so the grid reflects the last search
			// that passed validation.
			using (SqlDataAdapter da = new SqlDataAdapter(BuildSQL(), DbConfig.GetSetting()))
			{
				da.SelectCommand.Parameters.AddWithValue("@yxsh", ts.IsNull(Session["tdxlsspyfayx"],"").ToString());
				da.SelectCommand.Parameters.AddWithValue("@nd", ts.IsNull(Session["tdxlsspyfand"],"").ToString());
				da.Fill(dsData);
			}
			DataView dvData = dsData.Tables[0].DefaultView;
			lblNum.Text = "(共:"+dvData.Table.Rows.Count.ToString()+"条记录)";
			pager.PageSize = 14;
			pager.RecordCount = dvData.Count;
			// The stored page is 1-based, defaulting to 1.
			pager.CurrentPageIndex = int.Parse(ts.IsNull(Session["pyfa_tdxlsspage"],"1").ToString());
			pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount +"</b></font>";
			pager.CustomInfoText +=" 总页数：<font color='blue'><b>"+pager.PageCount +"</b></font>";
			pager.CustomInfoText +=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex +"</b></font>";
			pager.CustomInfoText +=" 每页：<font color='blue'><b>"+pager.PageSize +"</b></font>条记录";
			dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["pyfa_tdxlsspage"],"1").ToString())-1;
			// This is empty until a column is sorted, then holds an expression like "zydm" or
			// "zydm desc".
			dvData.Sort=ts.IsNull(Session["pyfa_tdxlssort"],"").ToString();
			dgData.DataSource = dvData;
			try
			{
				// A stored page beyond the current result makes this throw.
				dgData.DataBind();
			}
			catch
			{
				// The fallback binds the last page the grid reports.
				dgData.CurrentPageIndex =dgData.PageCount-1;
				dgData.DataBind();
			}
		}
		public string BuildSQL()
		{
		    string sql = "select a.zydm,b.mc zymc,a.xsfl,b.jwzydm,a.xwxf,a.zxf,a.nd,a.zgxf";
			sql += " from py_pyfa_m a left join py_zy b on a.zydm=b.zydm ";
            sql += " left join py_xs_zy c on b.zydm=c.zydm ";
            sql += " where xsfl='30' and c.xslb='0'";
			sql += " and c.xsbh=@yxsh";
			sql += " and a.nd=@nd";
			sql += " and a.zydm not in(select zydm from py_zy where len(zydm)=3 and right(zydm,1)='2')";
			sql += " and a.yxsh=@yxsh";
			return sql;
		}
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid index is 0-based, and the stored value is 1-based: index 2 is stored as 3.
			Session["pyfa_tdxlsspage"]=e.NewPageIndex+1;
			BindData();
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The grid's Delete command opens pyfa_edit.aspx with the first two cell texts and the
			// year as typed in the text box.
			Response.Redirect("pyfa_edit.aspx?xslb=30&xslbmc=同等学力硕士&zydm="+e.Item.Cells[0].Text+"&zymc="+e.Item.Cells[1].Text+"&nd="+YearTextBox.Text.Trim()+"&yxsh="+ts.IsNull(Session["tdxlsspyfayx"],"").ToString()+"");
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// A second click on the same column switches to descending, and a third click switches
			// back to ascending.
			if (ts.IsNull(Session["pyfa_tdxlssort"],"").ToString()==e.SortExpression)
				Session["pyfa_tdxlssort"]=e.SortExpression+" desc";
			else
				Session["pyfa_tdxlssort"]=e.SortExpression;
			BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			
			BindData();
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The Update command opens pyfa_editkc.aspx with the same parameters as the delete
			// handler.
			Response.Redirect("pyfa_editkc.aspx?xslb=30&xslbmc=同等学力硕士&zydm="+e.Item.Cells[0].Text+"&zymc="+e.Item.Cells[1].Text+"&nd="+YearTextBox.Text.Trim()+"&yxsh="+ts.IsNull(Session["tdxlsspyfayx"],"").ToString()+"");
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Blank input, fewer than four characters, non-numeric text and values below 1900 each
			// produce an alert and stop before Session changes.
			if (YearTextBox.Text.Trim()=="")
			{
				Response.Write("<script>alert('年度不可为空!');</script>");
				return;
			}
			if (YearTextBox.Text.Length<4)
			{
				Response.Write("<script>alert('请输入合法年度!');</script>");
				return;
			}
			if (YearTextBox.Text.Equals("...."))
			{
				Response.Write("<script>alert('请输入合法年度!');</script>");
				return;
			}
			try
			{
				int nd=int.Parse(YearTextBox.Text);
				if (nd<1900)
				{
					Response.Write("<script>alert('请输入合法年度!');</script>");
					return;
				}
			}
			catch
			{
				Response.Write("<script>alert('请输入合法年度!');</script>");
				return;
			}
			// These keys are written only after the year passes validation.
			Session["tdxlsspyfayx"]=SearchYx1.yxValue;
			Session["tdxlsspyfand"]= YearTextBox.Text;
			try
			{
				using (SqlConnection cn = new SqlConnection(DbConfig.GetSetting()))
				{
					// Seeds a row for each py_xs_zy code of this value that lacks one for the
					// year, copying xwxf and zxf from py_zy. This insert has no code-length
					// filter, so rows that BuildSQL excludes can be inserted here but are not
					// listed.
					SqlCommand cmd = new SqlCommand("insert into py_pyfa_m(zydm,xsfl,nd,xwxf,zxf,yxsh) select zydm,'30',@nd,xwxf,zxf,@yxsh from py_zy where zydm not in (select zydm from py_pyfa_m where xsfl='30' and nd=@nd and yxsh=@yxsh) and zydm in (select zydm from py_xs_zy where xsbh=@yxsh and xslb='0')", cn);
					cmd.Parameters.AddWithValue("@nd", YearTextBox.Text);
					cmd.Parameters.AddWithValue("@yxsh", ts.IsNull(Session["tdxlsspyfayx"],"").ToString());
					cn.Open();
					cmd.ExecuteNonQuery();
				}
			}
			catch
			{}
			// This runs even if the insert threw, since that error is discarded.
			BindData();
		}

		private void Linkbutton3_Click(object sender, System.EventArgs e)
		{
			int i = 0;
			string xwxf="";	
			string zxf="";	
			string zgxf="";		
			SqlConnection cn=new SqlConnection(DbConfig.GetSetting());
			cn.Open();
			SqlTransaction Trans=cn.BeginTransaction();
			try
			{
				// Only the rows on the grid's current page are updated.
				for(;i<dgData.Items.Count;i++)
				{
					string mySQL="";
					TextBox myxwxf = (TextBox)dgData.Items[i].FindControl("xwxf");
					TextBox myzxf = (TextBox)dgData.Items[i].FindControl("zxf");
					TextBox myzgxf = (TextBox)dgData.Items[i].FindControl("zgxf");
					// Blank xwxf and zxf are saved as "0".
					if(myxwxf.Text.Trim()=="")
						xwxf="0";
					else
						xwxf=myxwxf.Text;
					if(myzxf.Text.Trim()=="")
						zxf="0";
					else
						zxf=myzxf.Text;
					// A blank zgxf is written as null; otherwise the trimmed text is bound as
					// @zgxf.
					if(myzgxf.Text.Trim()=="")
					{
						mySQL="update py_pyfa_m set xwxf=@xwxf,zxf=@zxf,zgxf=null where zydm=@zydm and xsfl='30' and nd=@nd and yxsh=@yxsh";
					}
					else
					{
						zgxf=myzgxf.Text.Trim();
						mySQL="update py_pyfa_m set xwxf=@xwxf,zxf=@zxf,zgxf=@zgxf where zydm=@zydm and xsfl='30' and nd=@nd and yxsh=@yxsh";
					}
					SqlCommand cmd = new SqlCommand(mySQL, cn, Trans);
					cmd.Parameters.AddWithValue("@xwxf", xwxf);
					cmd.Parameters.AddWithValue("@zxf", zxf);
					cmd.Parameters.AddWithValue("@zgxf", zgxf);
					// The first cell's text identifies the row by zydm.
					cmd.Parameters.AddWithValue("@zydm", dgData.Items[i].Cells[0].Text);
					// Rows are matched by the Session year and school, the same ones the grid
					// shows.
					cmd.Parameters.AddWithValue("@nd", ts.IsNull(Session["tdxlsspyfand"],"").ToString());
					cmd.Parameters.AddWithValue("@yxsh", ts.IsNull(Session["tdxlsspyfayx"],"").ToString());
					cmd.ExecuteNonQuery();
				}
				// All row updates commit together; any failure rolls back every row and reports
				// the exception message.
				Trans.Commit();
				PageCtrl.ShowMessage(this,"保存成功");
				BindData();
			}
			catch(Exception err)
			{
				Trans.Rollback();
				PageCtrl.ShowMessage(this,"保存出错!错误信息:"+err.Message);
			}
			finally
			{
				// The connection is closed whether the save commits or rolls back.
				cn.Close();
			}
		}

        private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            // Stored as given because BindData uses this key directly as the pager index and
            // subtracts one for the grid.
            Session["pyfa_tdxlsspage"] = e.NewPageIndex;
            BindData();
        }
	}
}
