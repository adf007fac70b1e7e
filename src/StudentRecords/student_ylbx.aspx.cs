/*
 * Shows a filtered, sorted and paged grid of xj students joined to their xj_ylbx rows, and lets
 * the user write one set of nd, je, ksny and jzny values onto every checked row. BindDrop fills
 * the filter lists once on the first request, and every event handler then returns to BindData.
 * BindData rebuilds the query from whichever filters are non-empty. Sort order and the one-based
 * page number live in session under ylbxsort and student_ylbxpage, so the grid, the AspNetPager
 * and the handlers that change them all read the same values across postbacks. ImageButton1_Click
 * collects the checked keys through GetChkID and replaces their xj_ylbx rows in a single
 * transaction.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using LogicLayer;
using Nsoft.Common;

namespace Gmis.StudentRecords
{
	public class student_ylbx : PageBase
	{
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		public Hashtable table;

		protected System.Web.UI.WebControls.Label lblRightID;

		/// <summary>
		/// Results grid; each data row is expected to carry a chkSel check box and the record key
		/// in cell 1, which GetChkID reads.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgData;

		#region WebControl

		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtRq1;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtRq2;
		protected System.Web.UI.WebControls.DropDownList drpzy;

		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.TextBox txtxh;
		protected System.Web.UI.WebControls.TextBox txtnd;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected System.Web.UI.WebControls.TextBox txtje1;
		protected System.Web.UI.WebControls.TextBox txtksny1;
		protected System.Web.UI.WebControls.TextBox txtjzny1;
		protected System.Web.UI.WebControls.DropDownList drpxslb;
		protected System.Web.UI.WebControls.DropDownList drpnj;
		/// <summary>
		/// External pager kept in step with dgData, since BindData drives both from the same
		/// session page number.
		/// </summary>
		protected Wuqi.Webdiyer.AspNetPager pager;
		#endregion
		#region Page_Load
		/// <summary>
		/// Filters and grid are bound only on the first request; on postback the controls keep
		/// their state and the handlers rebind, so binding here again would replace the lists
		/// before the handlers read their selections.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!this.Page.IsPostBack)
			{
				BindDrop();
				BindData();

				// Returning false from the browser confirm dialog cancels the postback, so
				// ImageButton1_Click runs only when the user agrees.
				this.ImageButton1.Attributes.Add("onclick","return confirm('确定批量更新吗?')");

			}
		}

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
			this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.drpzy.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged);
			this.drpxslb.SelectedIndexChanged += new System.EventHandler(this.drpxslb_SelectedIndexChanged);
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.ImageButton1.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		/// <summary>
		/// Each filter list gets a leading placeholder whose value is "", which BindData treats as
		/// no filter.
		/// </summary>
		private void BindDrop()
		{
			//年级
			this.drpnj.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select distinct nj from xj order by nj " ).Tables[0].DefaultView;
			this.drpnj.DataTextField="nj";
			this.drpnj.DataValueField="nj";
			this.drpnj.DataBind();
			this.drpnj.Items.Insert(0,new ListItem("--请选择--",""));

			// When the session holds a value for the logged-in user, colleges are matched with
			// LIKE on xsbh, so wildcard characters in that value widen the match; otherwise every
			// py_xs row is listed.
			if (Session["Gmis_LoginUserYx"].ToString()!="")
			{
				this.drpyx.DataSource=QueryView("select * from py_xs where xsbh like @yx order by xsbh", new SqlParameter("@yx", Session["Gmis_LoginUserYx"].ToString()));
				this.drpyx.DataTextField="xsmc";
				this.drpyx.DataValueField="xsbh";
				this.drpyx.DataBind();
				this.drpyx.Items.Insert(0,new ListItem("--请选择--",""));

			}
			else
			{
				this.drpyx.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs order by xsbh" ).Tables[0].DefaultView;
				this.drpyx.DataTextField="xsmc";
				this.drpyx.DataValueField="xsbh";
				this.drpyx.DataBind();
				this.drpyx.Items.Insert(0,new ListItem("--请选择--",""));

			}
			// The major list depends on drpyx's current selection; drpyx_SelectedIndexChanged
			// rebuilds it the same way when that selection changes.
			this.drpzy.DataSource=QueryView("select zydm,mc from py_zy where zydm in (select zydm from py_xs_zy where xsbh=@xsbh and sfbszy='1') order by zydm", new SqlParameter("@xsbh", drpyx.SelectedValue));
			this.drpzy.DataTextField="mc";
			this.drpzy.DataValueField="zydm";
			this.drpzy.DataBind();
			this.drpzy.Items.Insert(0,new ListItem("--请选择--",""));

			// Only dm_xslb rows whose xsfl starts with '1' are offered, the same xsfl test
			// BindData applies to students.
			this.drpxslb.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "  select xslb,xslbm from dm_xslb where left(xsfl,1)='1' order by xslbm" ).Tables[0].DefaultView;
			this.drpxslb.DataTextField="xslb";
			this.drpxslb.DataValueField="xslbm";
			this.drpxslb.DataBind();
			this.drpxslb.Items.Insert(0,new ListItem("--请选择--",""));
		}

		#endregion

		/// <summary>
		/// Returns the first result table's default view; SqlDataAdapter.Fill opens and closes the
		/// connection itself, and the using block disposes it.
		/// </summary>
		private DataView QueryView(string sql, params SqlParameter[] parms)
		{
			DataSet ds = new DataSet();
			using (SqlConnection cn = new SqlConnection(DbConfig.GetSetting()))
			{
				SqlCommand cmd = new SqlCommand(sql, cn);
				foreach (SqlParameter p in parms)
					cmd.Parameters.Add(p);
				new SqlDataAdapter(cmd).Fill(ds);
			}
			return ds.Tables[0].DefaultView;
		}

		#region button

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}
		#endregion

		#region BindData
		/// <summary>
		/// Builds the grid query from a fixed select plus one clause and one SqlParameter per
		/// non-empty filter, then applies the session sort and page state before binding.
		/// </summary>
		private void BindData()
		{
            string strWhere = "select a.xh,a.xm,yx=(select xsmc from py_xs where xsbh=a.yxsh),a.sfzh,";
				   strWhere=strWhere+"pylb=(select lqlb from dm_lqlb where lqlbm=a.pylbm)," ;
				   // a.xh*=b.xh is the older T-SQL left outer join, so students without an xj_ylbx
				   // row still appear with empty ksny, jzny and je, and a student with several
				   // xj_ylbx rows appears once per row; style 120 cut to 10 characters yields
				   // yyyy-mm-dd.
				   strWhere = strWhere + "convert(varchar(10),b.ksny,120) ksny,convert(varchar(10),b.jzny,120) jzny,b.je from xj a,xj_ylbx b where a.xh*=b.xh  and left(a.xsfl,1)='1' ";
            ArrayList parms = new ArrayList();

            // Example: with only drpnj and txtxh set, the query gains " and a.nj=@nj and a.xh=@xh"
            // and two parameters, in that order.
            if (this.drpnj.SelectedValue != "")
            {
                strWhere = strWhere + " and a.nj=@nj";
                parms.Add(new SqlParameter("@nj", this.drpnj.SelectedValue));
            }
            
			if(this.drpyx.SelectedValue!="")
			{
                strWhere = strWhere + " and a.yxsh=@yxsh";
                parms.Add(new SqlParameter("@yxsh", this.drpyx.SelectedValue));
			}

			if(this.drpzy.SelectedValue!="")
			{
                strWhere = strWhere + " and a.zydm=@zydm";
                parms.Add(new SqlParameter("@zydm", this.drpzy.SelectedValue));
			}

             if(this.drpxslb.SelectedValue!="")
             {
                strWhere = strWhere + " and a.xslb=@xslb";
                parms.Add(new SqlParameter("@xslb", this.drpxslb.SelectedValue));
             }

             if(this.txtxh.Text!="")
             {
                strWhere = strWhere + " and a.xh=@xh";
                parms.Add(new SqlParameter("@xh", this.txtxh.Text));
             }
   

        // ToArray(typeof(SqlParameter)) yields the typed array the params argument needs; with no
        // filters it is empty and the base query runs as is.
        DataView dvevent = QueryView(strWhere, (SqlParameter[])parms.ToArray(typeof(SqlParameter)));
			
			// Counts every matching row, not only the current page.
			lblRightID.Text = "记录数：" + dvevent.Count.ToString();
            //===============
            //进行排序，(sort)
            dvevent.Sort = DataQueryClass.IsNull(Session["ylbxsort"], "").ToString(); ;//给dvevent对从数据库读出来的数据定制一个排序准则
            //初始化分页控件
            pager.PageSize = 14;//每页控件
            // PageSize and RecordCount are set before PageCount is read below; for example, 30
            // records at 14 per page give 3 pages.
            pager.RecordCount = dvevent.Count;//总共有多少条记录
            // The session page number is one-based: both page handlers store it that way, and the
            // grid below subtracts one for its zero-based index.
            pager.CurrentPageIndex = int.Parse(ts.IsNull(Session["student_ylbxpage"], "1").ToString());//当前是第几页

            pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString()
                + "</b></font>"+ " 总页数：<font color='blue'><b>" + this.pager.PageCount.ToString()
                 + "</b></font>" + " 当前页：<font color='red'><b>" + this.pager.CurrentPageIndex.ToString()
                + "</b></font>" + " 每页：<font color='blue'><b>" + this.pager.PageSize.ToString()
                 + "</b></font>" + "条记录";

            //当前页
            dgData.CurrentPageIndex = int.Parse(DataQueryClass.IsNull(Session["student_ylbxpage"], "1").ToString()) - 1;

            dgData.DataSource = dvevent;
            //这个是，如果当前选中的是最后一页,进行判断
            try
            {
                // DataGrid throws when CurrentPageIndex is at or past its page count, which
                // happens when a narrower filter leaves fewer pages than the stored number; the
                // catch moves to the last page and binds again.
                this.dgData.DataBind();
            }
            catch
            {
                //esp要用到判断
                dgData.CurrentPageIndex = dgData.PageCount - 1;//填满一页
                dgData.DataBind();
            }

		}
		#endregion

		#region dgData事件
		/// <summary>
		/// ItemIndex is -1 for header, footer and pager items, so only data rows get the hover
		/// colours.
		/// </summary>
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			//判断：鼠标事件经过颜色
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid's NewPageIndex is zero-based; adding one stores the same one-based number
			// the pager uses.
			Session["student_ylbxpage"] = e.NewPageIndex + 1;
			BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// A second click on the same column flips to descending: stored "xm" plus a click on
			// xm gives "xm desc", and a third click finds "xm desc" unequal to "xm" and returns to
			// ascending.
			if (DataQueryClass.IsNull(Session["ylbxsort"], "").ToString() == e.SortExpression)
				Session["ylbxsort"] = e.SortExpression + " desc";
			else
				Session["ylbxsort"] = e.SortExpression;
			BindData();
		}

        private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            // AspNetPager's page index is one-based, so it is stored unchanged.
            Session["student_ylbxpage"] = e.NewPageIndex;
            BindData();
        }
		#endregion



		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
		}

		#region //学院/专业/
		/// <summary>
		/// Rebinding drpzy clears the previous major choice, so the grid rebinds without that
		/// filter.
		/// </summary>
		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.drpzy.DataSource=QueryView("select zydm,mc from py_zy where zydm in (select zydm from py_xs_zy where xsbh=@xsbh and sfbszy='1') order by zydm", new SqlParameter("@xsbh", drpyx.SelectedValue));
			this.drpzy.DataTextField="mc";
			this.drpzy.DataValueField="zydm";
			this.drpzy.DataBind();
			this.drpzy.Items.Insert(0,new ListItem("--请选择--",""));
			BindData();

		}

		private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}
		#endregion

		/// <summary>
		/// Joins the cell-1 text of checked rows with commas, e.g. checked keys 1001 and 1003 give
		/// "1001,1003"; with nothing checked it returns "". Only the rows on the current grid page
		/// are visited.
		/// </summary>
		private string GetChkID()
		{
			int row=0;
			string chkID="";
			for(row = 0; row < dgData.Items.Count; row++) 
			{
				DataGridItem dgItem = dgData.Items[row];
				CheckBox ckSel = (CheckBox)dgItem.FindControl("chkSel");
				if (ckSel.Checked == true) 
				{
					chkID = chkID + dgItem.Cells[1].Text + ",";
				}
			}
			// Drops the trailing comma the loop leaves behind.
			if (chkID != "") chkID = chkID.Substring(0, chkID.Length - 1);
			return chkID;
		}

		private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// txtnd must be nonblank; je, ksny and jzny are sent as typed, blanks included.
			if(this.txtnd.Text.Trim()=="")
				  PageCtrl.ShowMessage(this,"请输入年度！");
			else
			{
            string TempStr = "";
            TempStr = this.GetChkID();

				// An empty TempStr splits to one empty element, but the check below keeps that
				// case from reaching the loop.
				string [] gzlb=TempStr.Split(',');

				if(TempStr=="")
					PageCtrl.ShowMessage(this,"请选择获奖学生!");
				else
				{

					//删除

					SqlConnection cn = new SqlConnection(DbConfig.GetSetting());
					cn.Open();
					// One transaction covers all selected rows, so either every row is written or,
					// on any error, none are.
					SqlTransaction st = cn.BeginTransaction();
            
					try 
					{
                        // Deleting the row for the same nd and xh before inserting means a
                        // repeated update replaces values instead of adding duplicates; the
                        // insert's select is positional, so its values must follow xj_ylbx's
                        // column order.
                        SqlCommand cmd = new SqlCommand("Delete from xj_ylbx  where nd=@nd and xh=@xh insert into xj_ylbx select @nd,@xh,@je,@ksny,@jzny", cn, st);
                        for (int i = 0; i < gzlb.Length; i++)
                        {
                            // The single command is reused for every key, so its parameters are
                            // cleared and added again each pass.
                            cmd.Parameters.Clear();
                            cmd.Parameters.Add(new SqlParameter("@nd", this.txtnd.Text));
                            cmd.Parameters.Add(new SqlParameter("@xh", gzlb[i].ToString()));
                            cmd.Parameters.Add(new SqlParameter("@je", this.txtje1.Text));
                            cmd.Parameters.Add(new SqlParameter("@ksny", this.txtksny1.Text));
                            cmd.Parameters.Add(new SqlParameter("@jzny", this.txtjzny1.Text));
                            cmd.ExecuteNonQuery();
                        }
							// Rebinding after the commit shows the stored values in the grid.
							st.Commit();
							this.BindData();	
							PageCtrl.ShowMessage(this,"保存成功!");
              
					}
					catch ( Exception e1 ) 
					{
						// Rollback undoes every row written so far; the exception message is shown
						// to the user instead of propagating.
						st.Rollback();
						PageCtrl.ShowMessage(this,e1.Message);
					}
					finally
					{
						// Runs on both the success and failure paths, releasing the connection
						// opened above.
						cn.Close();
					}
				}
			}			
		}

		private void drpxslb_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}
    }
}
