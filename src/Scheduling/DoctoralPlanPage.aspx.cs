/*
 * Lists, seeds and bulk-edits py_pyfa_m rows with xsfl '11' for the value picked in SearchYx1 and
 * the year typed in YearTextBox. The search button checks the year, saves both values into
 * Session, inserts any missing rows for matching py_zy codes, then calls BindData. BindData reads
 * those Session keys through BuildSQL and binds the grid and pager. The paging and sorting
 * handlers write the page number and sort expression to Session and rebind, so each bind depends
 * on Session rather than on control state. The save link writes the grid's text boxes back in one
 * transaction, and the grid's Update and Delete commands redirect to edit pages.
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
	public class DoctoralPlanPage : PageBase
	{
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.TextBox YearTextBox;
		protected System.Web.UI.WebControls.LinkButton Linkbutton3;
		/// <summary>
		/// Shows the 1-based page number kept in Session, while dgData is given the same number
		/// minus one.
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
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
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
		   // Only the first request fills the year box from Session and binds, so the year last
		   // searched is shown again; postbacks rebind through the event handlers.
		   if (!Page.IsPostBack)
		   {
                YearTextBox.Text = ts.IsNull(Session["bspyfand"], "").ToString();	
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
			// Both parameters come from Session rather than from the controls, so the grid shows
			// the last search that passed validation. @yxsh is used twice in the SQL and is bound
			// once.
			using (SqlDataAdapter da = new SqlDataAdapter(BuildSQL(), DbConfig.GetSetting()))
			{
				da.SelectCommand.Parameters.AddWithValue("@yxsh", ts.IsNull(Session["bspyfayx"],"").ToString());
				da.SelectCommand.Parameters.AddWithValue("@nd", ts.IsNull(Session["bspyfand"],"").ToString());
				da.Fill(dsData);
			}
			DataView dvData = dsData.Tables[0].DefaultView;
			lblNum.Text = "(共:"+dvData.Table.Rows.Count.ToString()+"条记录)";
			// With 14 rows per page, 30 rows give a page count of 3.
			pager.PageSize = 14;
			pager.RecordCount = dvData.Count;
			// The stored page is 1-based and defaults to 1 when Session holds none.
			pager.CurrentPageIndex = int.Parse(ts.IsNull(Session["pyfa_xlbspage"],"1").ToString());
			pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount +"</b></font>";
			pager.CustomInfoText +=" 总页数：<font color='blue'><b>"+pager.PageCount +"</b></font>";
			pager.CustomInfoText +=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex +"</b></font>";
			pager.CustomInfoText +=" 每页：<font color='blue'><b>"+pager.PageSize +"</b></font>条记录";
			// A stale index beyond the result makes DataBind throw; the catch falls back to the
			// last page, or the first page when there are no rows.
			dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["pyfa_xlbspage"],"1").ToString())-1;
			// An empty value keeps the query's order; otherwise it holds an expression such as
			// "zydm desc" set by dgData_SortCommand.
			dvData.Sort=ts.IsNull(Session["pyfa_xlbssort"],"").ToString();
			dgData.DataSource = dvData;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex =Math.Max(dgData.PageCount-1,0);
				dgData.DataBind();
			}
		}
		public string BuildSQL()
		{
		    string sql = "select a.zydm,b.mc zymc,a.xsfl,b.jwzydm,a.xwxf,a.zxf,a.nd,a.zgxf";
			sql += " from py_pyfa_m a left join py_zy b on a.zydm=b.zydm ";
            sql += " left join py_xs_zy c on b.zydm=c.zydm ";
            sql += " where xsfl='11' and c.xslb='0' and b.sfbszy='1'";
			sql += " and c.xsbh=@yxsh";
			sql += " and a.nd=@nd";
			sql += " and a.zydm not in(select zydm from py_zy where len(zydm)=3 and right(zydm,1)='2')";
			sql += " and a.yxsh=@yxsh";
			return sql;
		}
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Rebinds with the Session filters, page and sort unchanged; the year box is not read.
			BindData();
		}
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid reports a 0-based index, and BindData treats the stored value as 1-based.
			Session["pyfa_xlbspage"]=e.NewPageIndex+1;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have an ItemIndex of -1, so only data rows get the
			// hover colours.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The grid's Delete command opens pyfa_edit.aspx, passing the first two cell texts as
			// zydm and zymc. The year comes from the text box, which can differ from the Session
			// year if it was edited without searching.
			Response.Redirect("pyfa_edit.aspx?xslb=11&xslbmc=学历博士&zydm="+e.Item.Cells[0].Text+"&zymc="+e.Item.Cells[1].Text+"&nd="+YearTextBox.Text.Trim()+"&yxsh="+ts.IsNull(Session["bspyfayx"],"").ToString()+"");
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column toggles the order: stored "zydm" plus a click on zydm gives
			// "zydm desc". The next click compares "zydm desc" with "zydm", finds no match, and
			// stores "zydm" again.
			if (ts.IsNull(Session["pyfa_xlbssort"],"").ToString()==e.SortExpression)
				Session["pyfa_xlbssort"]=e.SortExpression+" desc";
			else
				Session["pyfa_xlbssort"]=e.SortExpression;
			BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			
			BindData();
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The grid's Update command opens pyfa_editkc.aspx with the same query string as the
			// delete handler.
			Response.Redirect("pyfa_editkc.aspx?xslb=11&xslbmc=学历博士&zydm="+e.Item.Cells[0].Text+"&zymc="+e.Item.Cells[1].Text+"&nd="+YearTextBox.Text.Trim()+"&yxsh="+ts.IsNull(Session["bspyfayx"],"").ToString()+"");
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The checks run in order: "199" fails the length check, "abcd" fails parsing, and a
			// value below 1900 is rejected. Each failure writes an alert and leaves Session
			// untouched.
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
			// Session is written only after validation passes, so BindData and the save handler
			// keep filtering on the last valid search.
			Session["bspyfayx"]=SearchYx1.yxValue;
			Session["bspyfand"]= YearTextBox.Text;
			try
			{
				using (SqlConnection cn = new SqlConnection(DbConfig.GetSetting()))
				{
					// Copies xwxf and zxf from py_zy for every matching code that has no plan row
					// yet for this year and value. Running the search a second time therefore
					// inserts nothing.
					SqlCommand cmd = new SqlCommand("insert into py_pyfa_m(zydm,xsfl,nd,xwxf,zxf,yxsh) select zydm,'11',@nd,xwxf,zxf,@yxsh from py_zy where zydm not in (select zydm from py_pyfa_m where xsfl='11' and nd=@nd and yxsh=@yxsh) and zydm in (select zydm from py_xs_zy where xsbh=@yxsh and xslb='0') and  zydm not in(select zydm from py_zy where len(zydm)=3 and right(zydm,1)='2') and sfbszy='1'", cn);
					cmd.Parameters.AddWithValue("@nd", YearTextBox.Text);
					cmd.Parameters.AddWithValue("@yxsh", ts.IsNull(Session["bspyfayx"],"").ToString());
					cn.Open();
					cmd.ExecuteNonQuery();
				}
			}
			catch
			{}
			// This runs even when the insert fails, because the empty catch discards the error.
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
				// dgData.Items holds only the rendered page, so only the visible rows are saved.
				for(;i<dgData.Items.Count;i++)
				{
					string mySQL="";
					TextBox myxwxf = (TextBox)dgData.Items[i].FindControl("xwxf");
					TextBox myzxf = (TextBox)dgData.Items[i].FindControl("zxf");
					TextBox myzgxf = (TextBox)dgData.Items[i].FindControl("zgxf");
					// A blank credit box is stored as "0".
					if(myxwxf.Text.Trim()=="")
						xwxf="0";
					else
						xwxf=myxwxf.Text;
					if(myzxf.Text.Trim()=="")
						zxf="0";
					else
						zxf=myzxf.Text;
					// A blank zgxf clears the column to null, using a statement that does not
					// reference @zgxf.
					if(myzgxf.Text.Trim()=="")
					{
						mySQL="update py_pyfa_m set xwxf=@xwxf,zxf=@zxf,zgxf=null where zydm=@zydm and xsfl='11' and nd=@nd and yxsh=@yxsh";
					}
					else
					{
						zgxf=myzgxf.Text.Trim();
						mySQL="update py_pyfa_m set xwxf=@xwxf,zxf=@zxf,zgxf=@zgxf where zydm=@zydm and xsfl='11' and nd=@nd and yxsh=@yxsh";
					}
					SqlCommand cmd = new SqlCommand(mySQL, cn, Trans);
					cmd.Parameters.AddWithValue("@xwxf", xwxf);
					cmd.Parameters.AddWithValue("@zxf", zxf);
					cmd.Parameters.AddWithValue("@zgxf", zgxf);
					// The first cell's text is the zydm key of the row to update.
					cmd.Parameters.AddWithValue("@zydm", dgData.Items[i].Cells[0].Text);
					// The year is taken from Session, matching the year of the listed rows.
					cmd.Parameters.AddWithValue("@nd", ts.IsNull(Session["bspyfand"],"").ToString());
					cmd.Parameters.AddWithValue("@yxsh", ts.IsNull(Session["bspyfayx"],"").ToString());
					cmd.ExecuteNonQuery();
				}
				// The commit happens only after every row updates; any exception rolls back the
				// whole page and shows its message.
				Trans.Commit();
				PageCtrl.ShowMessage(this,"保存成功");
				// The grid rebinds only on success, so after a failure the posted text boxes keep
				// the user's input.
				BindData();
			}
			catch(Exception err)
			{
				Trans.Rollback();
				PageCtrl.ShowMessage(this,"保存出错!错误信息:"+err.Message);
			}
			finally
			{
				// The connection is closed on both the commit and the rollback path.
				cn.Close();
			}
		}
        private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            // The value is stored without adjustment because BindData assigns this key straight to
            // pager.CurrentPageIndex and subtracts one only for the grid.
            Session["pyfa_xlbspage"] = e.NewPageIndex;
            BindData(); 
        }
	}
}
