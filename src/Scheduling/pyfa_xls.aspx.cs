/*
 * Lists one year's training plans (py_pyfa_m rows with xsfl '10') for one college, lets the user
 * page, sort and edit credit values in the grid, and sends row commands to the edit pages. The
 * college and year are kept in session: the search button validates the year, stores both values,
 * adds any missing plan rows and rebinds. Paging and sort handlers only update session keys and
 * call BindData. The query reads the college and year back from session. BindData is the single
 * place that runs the query and binds the grid.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;

namespace Gmis.Scheduling
{
	public class pyfa_xls : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.TextBox txtnd;
		protected System.Web.UI.WebControls.LinkButton Linkbutton3;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected SearchYx SearchYx1;
	
		#region 页面载入
		private void Page_Load(object sender, System.EventArgs e)
		{
			// On postback the handlers call BindData themselves, so binding here happens only on
			// the first request.
			if(!Page.IsPostBack)
			{	
				// Restores the last searched year, so returning to this page shows the same list.
				txtnd.Text=Nsoft.Common.PageBase.ts.IsNull(Session["sspyfand"],"").ToString();
				BindDrop();
				BindData();
			}
		}
		#endregion

		private void BindDrop()
		{
			SearchYx1.BindDrop(true);
		}
		private void BindData()
		{
			// Both parameters come from session, not from the controls, so the list reflects the
			// last successful search even if txtnd has since been edited.
			DataSet ds=new DataSet();
			using(SqlConnection conn=new SqlConnection(DbConfig.GetSetting()))
			{
				SqlCommand cmd=new SqlCommand(BuildSQL(),conn);
				cmd.Parameters.AddWithValue("@yxsh",Nsoft.Common.PageBase.ts.IsNull(Session["sspyfayx"],"").ToString());
				cmd.Parameters.AddWithValue("@nd",Nsoft.Common.PageBase.ts.IsNull(Session["sspyfand"],"").ToString());
				new SqlDataAdapter(cmd).Fill(ds);
			}
			DataView dv=ds.Tables[0].DefaultView;
			
			// This is the total row count of the result, not the count on the current page.
			lblNum.Text = "(共:" + dv.Table.Rows.Count + "条记录)";

			pager.PageSize=14;
			pager.RecordCount=dv.Count;
			// The session page number is one-based and defaults to "1"; the pager uses it
			// unchanged.
			pager.CurrentPageIndex=int.Parse(Nsoft.Common.PageBase.ts.IsNull(Session["pyfa_xlspage"],"1").ToString());
			pager.CustomInfoText = "记录总数：<font color='blue'><b>"+pager.RecordCount+
				"</b></font> 总页数：<font color='blue'><b>"+pager.PageCount+
				"</b></font> 当前页：<font color='red'><b>"+pager.CurrentPageIndex+
				"</b></font> 每页：<font color='blue'><b>"+pager.PageSize+"</b></font>条记录";
			
			// DataGrid pages are zero-based, so the same session value minus one is used, e.g.
			// session 3 gives grid page 2.
			dgData.CurrentPageIndex = int.Parse(Nsoft.Common.PageBase.ts.IsNull(Session["pyfa_xlspage"],"1").ToString())-1;
			// An empty session value leaves the view unsorted; otherwise it holds a column name,
			// optionally followed by " desc".
			dv.Sort=Nsoft.Common.PageBase.ts.IsNull(Session["pyfa_xlssort"],"").ToString();
			dgData.DataSource=dv;
			
			// If the stored page is past the end, for example page 5 of a result that now has 2
			// pages, binding throws and the grid retries on its last page.
			try{dgData.DataBind();}
			catch{dgData.CurrentPageIndex=dgData.PageCount-1;dgData.DataBind();}
		}

		public string BuildSQL()
		{
			// @yxsh appears twice, once matching the college link (c.xsbh) and once matching the
			// plan's own yxsh.
			string strSql = "select a.zydm,b.mc zymc,a.xsfl,b.jwzydm,a.xwxf,a.zxf,a.nd,a.zgxf";
			strSql+=" from py_pyfa_m a left join py_zy b on a.zydm=b.zydm ";
			strSql+=" left join py_xs_zy c on b.zydm=c.zydm ";
			// Because the where clause tests c's columns, a plan row appears only when it has a
			// py_xs_zy link with xslb '0'.
			strSql+=" where xsfl='10' and c.xslb='0'";
			strSql+=" and c.xsbh=@yxsh";
			strSql+=" and a.nd=@nd";
            // Leaves out three-character major codes ending in '2'. The insert in btnSearch_Click
            // excludes the same codes, so the list and the generated rows stay in step.
            strSql += " and a.zydm not in(select zydm from py_zy where len(zydm)=3 and right(zydm,1)='2')";
            strSql += " and a.yxsh=@yxsh";
			return strSql;
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// The handlers, including Page_Load, are attached before base.OnInit, so they are in
			// place when Load fires.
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
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_ItemCommand);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The DataGrid reports a zero-based index; adding one stores it in the one-based form
			// that BindData expects.
			Session["pyfa_xlspage"]=e.NewPageIndex+1;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// highlight.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Cells 0 and 1 hold the major code and name. The year comes from the text box, while
			// the college comes from session.
			Response.Redirect("pyfa_edit.aspx?xslb=10&xslbmc=硕士&zydm="+e.Item.Cells[0].Text+"&zymc="+e.Item.Cells[1].Text+"&nd="+this.txtnd.Text+"&yxsh="+Nsoft.Common.PageBase.ts.IsNull(Session["sspyfayx"],"").ToString());
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice turns "zydm" into "zydm desc". A third click compares
			// "zydm desc" with "zydm", finds no match and goes back to ascending.
			if(Nsoft.Common.PageBase.ts.IsNull(Session["pyfa_xlssort"],"").ToString()==e.SortExpression)
				Session["pyfa_xlssort"]=e.SortExpression + " desc";
			else
				Session["pyfa_xlssort"]=e.SortExpression;
			BindData();
		}
		
		private void cmdQuery_ServerClick(object sender, ImageClickEventArgs e)
		{
			BindData();
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{

		}

		private void btnSearch_Click(object sender, ImageClickEventArgs e)
		{
			// The checks run in order: "" is rejected as empty, "199" fails the length check,
			// "abcd" fails int.Parse and "1899" fails the lower bound.
			if(this.txtnd.Text.Trim()=="")
				Response.Write("<script>alert('年度不可为空!');</script>");
			else if(this.txtnd.Text.Length<4)
				Response.Write("<script>alert('请输入合法年度!');</script>");
			else if(this.txtnd.Text.Equals("...."))
				Response.Write("<script>alert('请输入合法年度!');</script>");
			else
			{
				try
				{
					int temp=int.Parse(this.txtnd.Text);
					if(temp<1900)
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
				
				// Session is written before the insert and the rebind, because both of them read
				// their filters from session.
				Session["sspyfayx"]=this.SearchYx1.yxValue;
				Session["sspyfand"]=this.txtnd.Text;
				try
				{
					using(SqlConnection conn=new SqlConnection(DbConfig.GetSetting()))
					{
						// Creates a plan row, with credits copied from py_zy, for each major
						// linked to the college under xslb '0' that has no plan yet for this year
						// and college. Running it again adds nothing.
						SqlCommand cmd=new SqlCommand("insert into py_pyfa_m(zydm,xsfl,nd,xwxf,zxf,yxsh) select zydm,'10',@nd,xwxf,zxf,@yxsh from py_zy where zydm not in (select zydm from py_pyfa_m where xsfl='10' and nd=@nd and yxsh=@yxsh) and zydm in (select zydm from py_xs_zy where xsbh=@yxsh and xslb='0') and zydm not in(select zydm from py_zy where len(zydm)=3 and right(zydm,1)='2')",conn);
						cmd.Parameters.AddWithValue("@nd",this.txtnd.Text);
						cmd.Parameters.AddWithValue("@yxsh",Nsoft.Common.PageBase.ts.IsNull(Session["sspyfayx"],"").ToString());
						conn.Open();
						cmd.ExecuteNonQuery();
					}
				}
				catch
				{
				}
				// Any error from the insert is discarded, so the list is rebound either way.
				this.BindData();
			}
		}

		private void Linkbutton3_Click(object sender, System.EventArgs e)
		{
	
			int i=0;
			string xwxf="";
			string zxf="";
			string zdxf="";
			SqlConnection myConn=new SqlConnection(GmisData.DbConfig.GetSetting());
			
			myConn.Open();
			// All row updates share one transaction, so one failing row rolls back every row saved
			// in this click.
			SqlTransaction myTrans=myConn.BeginTransaction();
			try
			{
				// dgData.Items holds only the rows on the current page, so only those rows are
				// saved.
				for(;i<this.dgData.Items.Count;i++)
				{
					string strSQL="";
					TextBox txtxwxf=(TextBox)this.dgData.Items[i].FindControl("xwxf");
					TextBox txtzxf=(TextBox)this.dgData.Items[i].FindControl("zxf");
					TextBox zgxf=(TextBox)this.dgData.Items[i].FindControl("zgxf");
					// A blank degree credit or total credit is stored as "0".
					if( txtxwxf.Text.Trim()=="" )
						xwxf="0";
					else
						xwxf=txtxwxf.Text;
					if( txtzxf.Text.Trim()=="" )
						zxf="0";
					else
						zxf=txtzxf.Text;
					// A blank zgxf takes the second SQL text, which writes null instead of the
					// empty string.
					if(zgxf.Text.Trim()=="")
						strSQL="update py_pyfa_m set xwxf=@xwxf,zxf=@zxf,zgxf=null where zydm=@zydm and xsfl='10' and nd=@nd and yxsh=@yxsh";
					else
						strSQL="update py_pyfa_m set xwxf=@xwxf,zxf=@zxf,zgxf=@zgxf where zydm=@zydm and xsfl='10' and nd=@nd and yxsh=@yxsh";

					SqlCommand cmd=new SqlCommand(strSQL,myConn,myTrans);
					cmd.Parameters.AddWithValue("@xwxf",xwxf);
					cmd.Parameters.AddWithValue("@zxf",zxf);
					cmd.Parameters.AddWithValue("@zgxf",zgxf.Text.Trim());
					// Cell 0 is the major code, which selects the plan row.
					cmd.Parameters.AddWithValue("@zydm",this.dgData.Items[i].Cells[0].Text);
					// Rows are matched by the session year, the year the list was loaded with.
					cmd.Parameters.AddWithValue("@nd",Nsoft.Common.PageBase.ts.IsNull(Session["sspyfand"],"").ToString());
					cmd.Parameters.AddWithValue("@yxsh",Nsoft.Common.PageBase.ts.IsNull(Session["sspyfayx"],"").ToString());
					cmd.ExecuteNonQuery();

				}
			myTrans.Commit();
			PageCtrl.ShowMessage(this,"保存成功");
			BindData();
			}
			catch(Exception err)
			{
				// The transaction is rolled back and the grid is not rebound, so the edited values
				// stay visible next to the error message.
				myTrans.Rollback();
				PageCtrl.ShowMessage(this,"保存出错!错误信息:"+err.Message);
			}
			finally
			{
				myConn.Close();
			}

		}

		private void dgData_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			if(e.CommandName=="edit")
			{
				// The "edit" command opens the course editor for this major. The year is taken
				// from the trimmed text box.
				Response.Redirect("pyfa_editkc.aspx?xslb=10&xslbmc=硕士&zydm="+e.Item.Cells[0].Text+"&zymc="+e.Item.Cells[1].Text+"&nd="+this.txtnd.Text.Trim()+"&yxsh="+Nsoft.Common.PageBase.ts.IsNull(Session["sspyfayx"],"").ToString());
			}
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager's NewPageIndex is already one-based, so it is stored without adjustment,
			// unlike the DataGrid handler.
			Session["pyfa_xlspage"]=e.NewPageIndex;
			BindData();

		}
	}
}
