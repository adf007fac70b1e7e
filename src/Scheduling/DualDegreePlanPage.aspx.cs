/*
 * Lists the py_pyfa_m rows with xsfl '12' for the department and year held in session, and lets
 * the user add missing rows and edit their credit columns. Every handler that changes what is
 * shown first writes one of four session keys: department, year, page or sort. It then calls
 * BindData, which reads all four back. A valid search creates the missing rows for xsfl '12' and
 * '13', and Linkbutton3 saves the grid's text boxes in one transaction. The edit and delete grid
 * commands only navigate to other pages, passing the row's first two cells and the year.
 */
namespace Gmis.Scheduling
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Web.UI.WebControls;
	using Nsoft.Common;
	using GmisData;
	

	public class DualDegreePlanPage : PageBase
	{
        protected System.Web.UI.WebControls.ImageButton btnSearch;
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.WebControls.TextBox YearTextBox;
        protected System.Web.UI.WebControls.LinkButton Linkbutton3;
        protected Wuqi.Webdiyer.AspNetPager pager;
        protected SearchYx SearchYx1;

		/// <summary>
		/// Only the first request seeds the year box from session and binds. Postbacks rebind only
		/// inside the handlers, after they update session state.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
            if (!Page.IsPostBack)
			{
				YearTextBox.Text = ts.IsNull(Session["sbldpyfand"],"").ToString();
				this.BindDrop();
				this.BindData();
			}
		}
        private void BindDrop()
        {
            this.SearchYx1.BindDrop(true);
        }

        private void BindData()
        {
            // @yx is supplied once but the query uses it twice, for c.xsbh and a.yxsh. Before any
            // search both session keys are absent and ts.IsNull sends empty strings.
            DataView dv = QueryDataset(BuildSQL(),
                new SqlParameter("@yx", ts.IsNull(Session["sbldpyfayx"], "").ToString()),
                new SqlParameter("@nd", ts.IsNull(Session["sbldpyfand"], "").ToString())).Tables[0].DefaultView;
            // 记录数等于该查询的返回记录数
            lblNum.Text = "(共:" + dv.Table.Rows.Count.ToString() + "条记录)";
            // 处理页面显示
            pager.PageSize = 14;
            pager.RecordCount = dv.Count;
            // The session page key is 1-based and defaults to 1. The pager uses it as is, and the
            // grid subtracts one below.
            pager.CurrentPageIndex = int.Parse(ts.IsNull(Session["pyfa_sbldpage"], "1").ToString());
            //显示自定义信息
            pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
            // PageCount follows from RecordCount and PageSize. For example, 30 records at 14 per
            // page give 3 pages.
            pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
            pager.CustomInfoText += " 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录";

            dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["pyfa_sbldpage"], "1").ToString()) - 1;//设置显示当前页
            // The stored sort holds either a column name or the same name plus " desc", as written
            // by dgData_SortCommand.
            dv.Sort = ts.IsNull(Session["pyfa_sbldsort"], "").ToString();   //设置排序
            dgData.PageSize = int.Parse(sPageSize);   //设置每页显示的最大行数
            dgData.DataSource = dv;

            // If the stored page no longer exists, DataBind throws and the grid falls back to its
            // last page. For example, if page 5 was stored and only 2 pages remain, index 4 fails
            // and the retry uses index 1.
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

		public string BuildSQL() 
		{
			string strSQL;
			strSQL = "select a.zydm,b.mc zymc,a.xsfl,b.jwzydm,a.xwxf,a.zxf,a.nd,a.zgxf";
			strSQL = strSQL + " from py_pyfa_m a left join py_zy b on a.zydm=b.zydm ";
			strSQL = strSQL + " left join py_xs_zy c on b.zydm=c.zydm ";
			strSQL = strSQL + " where xsfl='12' and c.xslb='0'";
			strSQL = strSQL + " and c.xsbh=@yx";
			strSQL = strSQL + " and a.nd=@nd";
			strSQL = strSQL + " and a.yxsh=@yx";
			
			return strSQL;

		}

		/// <summary>
		/// InitializeComponent attaches the handlers, including Page_Load, before base.OnInit runs.
		/// </summary>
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
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.Linkbutton3.Click += new System.EventHandler(this.Linkbutton3_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// e.NewPageIndex from the DataGrid is 0-based, but BindData reads this key as 1-based,
			// so 1 is added to store it the same way as the pager does.
			Session["pyfa_sbldpage"] = e.NewPageIndex + 1;
			this.BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have an ItemIndex of -1, so only data rows get the
			// hover colour.
			if(e.Item.ItemIndex >=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");     //当鼠标悬停时
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");   //当鼠标离开时
			}
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// No row is deleted here. The command only redirects with the first two cell texts and
			// the year box value.
			Response.Redirect("pyfa_edit.aspx?xslb=12&xslbmc=硕博连读&zydm=" + e.Item.Cells[0].Text + "&zymc=" + e.Item.Cells[1].Text + "&nd=" + YearTextBox.Text);		
		}

		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			
			// Clicking the same column twice appends " desc". A third click no longer matches the
			// stored "x desc", so the sort goes back to ascending.
			if(ts.IsNull(Session["pyfa_sbldsort"],"").ToString() == e.SortExpression)
				Session["pyfa_sbldsort"] = e.SortExpression + " desc";
			else
				Session["pyfa_sbldsort"] = e.SortExpression;
			this.BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.BindData();
        } 


		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Like the delete command, this redirects instead of updating, but it sends the
			// trimmed year.
			Response.Redirect("pyfa_editkc.aspx?xslb=12&xslbmc=硕博连读&zydm=" + e.Item.Cells[0].Text + "&zymc=" + e.Item.Cells[1].Text + "&nd=" + YearTextBox.Text.Trim());		
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Several cases are rejected before anything is stored. These are empty text, fewer
			// than 4 characters (for example "202"), the exact string "....", text that is not an
			// integer (for example "20a4"), and integers below 1900 (for example "1899").
			if(YearTextBox.Text.Trim()=="")
			{
				Response.Write("<script>alert('年度不可为空!');</script>");
				return;
			}
			else
			{
				if(YearTextBox.Text.Length < 4)
				{
					Response.Write("<script>alert('请输入合法年度!');</script>");
					return;
				}
				else
				{
					int a;
					try
					{
						if(YearTextBox.Text.Equals("...."))
						{
							Response.Write("<script>alert('请输入合法年度!');</script>");
							return;
						}
						a = int.Parse(YearTextBox.Text);
						if(a<1900)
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
				}
	
			}


			// Session.Add replaces any earlier value. The department must be stored first because
			// the inserts and BindData read @yx back from session.
			Session.Add("sbldpyfayx",this.SearchYx1.yxValue);
			Session.Add("sbldpyfand",YearTextBox.Text);
			// Each insert copies xwxf and zxf from py_zy, for majors linked to the department with
			// xslb '0' that have no row yet for that xsfl, year and department. Repeating a search
			// therefore adds nothing new. Any exception is ignored and the list still rebinds.
			try
			{
				//插入硕博连读的培养方案
				ExecuteStatement("insert into py_pyfa_m(zydm,xsfl,nd,xwxf,zxf,yxsh) select zydm,'12',@nd,xwxf,zxf,@yx from py_zy where zydm not in (select zydm from py_pyfa_m where xsfl='12' and nd=@nd and yxsh=@yx) and zydm in (select zydm from py_xs_zy where xsbh=@yx and xslb='0')",
					new SqlParameter("@nd", YearTextBox.Text),
					new SqlParameter("@yx", ts.IsNull(Session["sbldpyfayx"],"").ToString()));
				ExecuteStatement("insert into py_pyfa_m(zydm,xsfl,nd,xwxf,zxf,yxsh) select zydm,'13',@nd,xwxf,zxf,@yx from py_zy where zydm not in (select zydm from py_pyfa_m where xsfl='13' and nd=@nd and yxsh=@yx) and zydm in (select zydm from py_xs_zy where xsbh=@yx and xslb='0')",
					new SqlParameter("@nd", YearTextBox.Text),
					new SqlParameter("@yx", ts.IsNull(Session["sbldpyfayx"],"").ToString()));
			}
			catch
			{}
			this.BindData();
		}

		/// <summary>
		/// Saves only the rows on the current grid page. Each update changes both the xsfl '12' and
		/// '13' rows of the major. Empty xwxf or zxf boxes are saved as "0", and an empty zgxf box
		/// writes null. Any failure rolls back every row, and the finally block always closes the
		/// connection.
		/// </summary>
		private void Linkbutton3_Click(object sender, System.EventArgs e)
		{
			int j=0;
            string OveraAllUnitCredit;
            string MiniumCapUnitCredit;
			SqlConnection sqlcon = new SqlConnection(GmisData.DbConfig.GetSetting());
			sqlcon.Open();
			SqlTransaction sqlTran = sqlcon.BeginTransaction();
			try
			{
				for(;j<dgData.Items.Count;j++)
				{
					string strSQL="";
					TextBox txtxwxf =(TextBox) dgData.Items[j].FindControl("xwxf");
					TextBox txtzxf =(TextBox) dgData.Items[j].FindControl("zxf");
                    TextBox txtzgxf = (TextBox)dgData.Items[j].FindControl("zgxf");
					if(txtxwxf.Text.Trim()== "")
                        OveraAllUnitCredit = "0";
					else
                        OveraAllUnitCredit = txtxwxf.Text;
					if(txtzxf.Text.Trim()== "")
                        MiniumCapUnitCredit = "0";
					else
                        MiniumCapUnitCredit = txtzxf.Text;

					if(txtzgxf.Text.Trim()== "")
					{
						strSQL="update py_pyfa_m set xwxf=@xwxf,zxf=@zxf,zgxf=null where zydm=@zydm and nd=@nd and xsfl in('12','13') and yxsh=@yxsh";
					}
					else
					{
						// Only this statement refers to @zgxf. The null variant receives the
						// parameter but does not use it.
						strSQL="update py_pyfa_m set xwxf=@xwxf,zxf=@zxf,zgxf=@zgxf where zydm=@zydm and nd=@nd and xsfl in('12','13') and yxsh=@yxsh";
					}

					SqlParameter[] parms = new SqlParameter[]
					{
						new SqlParameter("@xwxf", OveraAllUnitCredit),
						new SqlParameter("@zxf", MiniumCapUnitCredit),
						new SqlParameter("@zgxf", txtzgxf.Text.Trim()),
						new SqlParameter("@zydm", dgData.Items[j].Cells[0].Text),
						new SqlParameter("@nd", ts.IsNull(Session["sbldpyfand"],"").ToString()),
						new SqlParameter("@yxsh", ts.IsNull(Session["sbldpyfayx"],"").ToString())
					};
				
					SqlData.ExecuteNonQuery(sqlTran,CommandType.Text,strSQL,parms);
				}
				sqlTran.Commit();
				PageCtrl.ShowMessage(this,"保存成功");
				BindData();
			}
			catch(Exception er)
			{
				sqlTran.Rollback();
				PageCtrl.ShowMessage(this,"保存出错!错误信息:" + er.Message);
				return;
			}
			finally
			{
				sqlcon.Close();
			}

		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager's index is already 1-based, so it is stored without adjustment.
			Session["pyfa_sbldpage"] = e.NewPageIndex;
			this.BindData();		
		}

		/// <summary>
		/// Fill opens and closes the connection itself. The returned DataSet stays usable after the
		/// using blocks dispose the connection.
		/// </summary>
		private static DataSet QueryDataset(string sql, params SqlParameter[] parms)
		{
			using(SqlConnection conn = new SqlConnection(DbConfig.GetSetting()))
			using(SqlDataAdapter da = new SqlDataAdapter(sql, conn))
			{
				da.SelectCommand.Parameters.AddRange(parms);
				DataSet ds = new DataSet();
				da.Fill(ds);
				return ds;
			}
		}

		/// <summary>
		/// Returns the number of affected rows. The using blocks close the connection even when the
		/// command throws.
		/// </summary>
		private static int ExecuteStatement(string sql, params SqlParameter[] parms)
		{
			using(SqlConnection conn = new SqlConnection(DbConfig.GetSetting()))
			using(SqlCommand cmd = new SqlCommand(sql, conn))
			{
				cmd.Parameters.AddRange(parms);
				conn.Open();
				return cmd.ExecuteNonQuery();
			}
		}


	}
}
