/*
 * Lets a user link a sub-course to a main course with a score weight, list the stored links in
 * py_kc_zkcsz, and delete them. BindData is the shared refresh path: it queries the links,
 * filtered by the main-course box when it is filled, refreshes both course-name labels from py_kc,
 * and binds a paged grid. Page and sort state live in the session keys zkcszwhpage and
 * zkcszwhsort, which the paging and sort handlers write and every bind reads back. btnadd_Click
 * checks both course codes and the weight before replacing a link row, then rebinds.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using LogicLayer;
using NsoftReport;
using Infragistics.WebUI.UltraWebGrid;
using Microsoft.Web.UI.WebControls;
using Wuqi.Webdiyer;
using GmisData;

namespace Gmis.SysMsg
{
	/// <summary>
	/// SubCourseSetupPage 的摘要说明。
	/// </summary>
	public class SubCourseSetupPage : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.TextBox txtkcbh;
		protected System.Web.UI.WebControls.Label lblkcmc;
		protected System.Web.UI.WebControls.Label lblzkcmc;
		protected System.Web.UI.WebControls.TextBox txtzkcbh;
		protected System.Web.UI.WebControls.Button btnadd;
		CourseRepository pykc=new CourseRepository();
		protected System.Web.UI.WebControls.TextBox txtcjqz;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Binding runs only on the first request; on postbacks the event handlers call
			// BindData themselves after changing state.
			if (!Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}

		//绑定下拉框
		private void BindDrop()
		{
		
		}

		/// <summary>
		/// 数据绑定
		/// </summary>
		private void BindData()
		{
			string sql=BuildSQL();
			// The @kcbh parameter is always passed, but when the main-course box is empty BuildSQL
			// adds no placeholder, so the parameter goes unused and every link is listed.
			DataView dvSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql,new SqlParameter("@kcbh",txtzkcbh.Text.Trim())).Tables[0].DefaultView;
			
			DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_kc where kcbh=@kcbh",new SqlParameter("@kcbh",txtzkcbh.Text.Trim())).Tables[0];
				if(dt.Rows.Count>0)
					this.lblzkcmc.Text=dt.Rows[0]["kcmc"].ToString();
				else
					this.lblzkcmc.Text="";
			DataTable dt1=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_kc where kcbh=@kcbh",new SqlParameter("@kcbh",txtkcbh.Text.Trim())).Tables[0];
				if(dt1.Rows.Count>0)
					this.lblkcmc.Text=dt1.Rows[0]["kcmc"].ToString();
				else
					this.lblkcmc.Text="";

			// The count comes from the underlying table and the pager total from the view; no row
			// filter is set, so both are the same number.
			this.lblNum.Text="(共:"+dvSource.Table.Rows.Count.ToString()+"条记录)";
			//分页控件处理 begin
			pager.PageSize=15;
			pager.RecordCount=dvSource.Count;
			// The session value is read as the pager's page number, defaulting to page 1 when
			// nothing is stored yet.
			pager.CurrentPageIndex=int.Parse(ts.IsNull(Session["zkcszwhpage"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			// The pager derives PageCount from RecordCount and PageSize, for example 31 records at
			// 15 per page gives 3 pages.
			pager.CustomInfoText +=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString() + "</b></font>";
			pager.CustomInfoText +=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString() + "</b></font>";
			pager.CustomInfoText +=" 每页：<font color='blue'><b>"+pager.PageSize.ToString() + "</b></font>条记录";
			// The grid index is zero-based, hence one less than the stored page number.
			dgData.CurrentPageIndex =int.Parse(ts.IsNull(Session["zkcszwhpage"],"1").ToString())-1;
			
			
			// An empty sort string leaves the view in the order by kcbh that the query already
			// applies.
			dvSource.Sort=ts.IsNull(Session["zkcszwhsort"],"").ToString();
			dgData.DataSource=dvSource;

			// DataBind throws when the page index is past the last page, for example on page 2
			// after a delete drops 16 rows to 15. The catch then moves to the last valid page and
			// binds again.
			try
			{
				dgData.DataBind();  
			}
			catch
			{
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}

			//分页控件处理 end
		}

		public string BuildSQL()
		{
			// The alias zkcmc holds the name of kcbh and kcmc holds the name of zkkcbh; markup
			// binding to these columns depends on this pairing.
			string sql="select kcbh,(select kcmc from py_kc where kcbh=a.kcbh) zkcmc,";
			// The always-true condition lets the optional filter be appended with a leading "and".
			sql+="zkkcbh,(select kcmc from py_kc where kcbh=a.zkkcbh) kcmc,szcjbl from py_kc_zkcsz a where 1=1 ";

			if(txtzkcbh.Text.Trim()!="")
				sql+=" and kcbh=@kcbh";
			sql+=" order by kcbh";

			return sql;
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit so the handlers are attached before the
			// Load and postback events fire.
			base.OnInit(e);
		}

        #endregion
        private void InitializeComponent()
        {
            this.txtzkcbh.TextChanged += new System.EventHandler(this.txtzkcbh_TextChanged);
            this.Load += new System.EventHandler(this.Page_Load);
            this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
            this.txtkcbh.TextChanged += new System.EventHandler(this.txtkcbh_TextChanged);
            this.btnadd.Click += new System.EventHandler(this.btnadd_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
        }

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		public string GetZjjs(string jsbh)
		{
			// Returns an empty string when no py_rkjs row matches, instead of null.
			return ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select jsxm from py_rkjs where jsbh=@jsbh",new SqlParameter("@jsbh",jsbh)),"").ToString();
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("dmwh_kcedit.aspx");
		}

		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// Set CurrentPageIndex to the page the user clicked.
			this.Session["zkcszwhpage"]=e.NewPageIndex;
			// Rebind the data.
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager rows have index -1, so only data rows get the hover
			// colours.
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			// Add a client side message box to the DELETE linkbuttons.
			LinkButton btnDelete = (LinkButton)e.Item.FindControl("LinkButton1");
			// Rows without the delete button return null here and are skipped.
			if (btnDelete != null)
				btnDelete.Attributes.Add("onclick","return confirm('确定要删除该子课程吗?')");

		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The keys are read from the first and third cell texts, so the grid's column layout
			// must keep kcbh and zkkcbh in those positions.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"delete from py_kc_zkcsz where kcbh=@kcbh and zkkcbh=@zkkcbh",new SqlParameter("@kcbh",e.Item.Cells[0].Text),new SqlParameter("@zkkcbh",e.Item.Cells[2].Text));
			BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice toggles the direction. For example "kcbh" becomes
			// "kcbh desc", and a third click sets plain "kcbh" again because "kcbh desc" no longer
			// matches.
			if(ts.IsNull(Session["zkcszwhsort"],"").ToString() == e.SortExpression)
			{
				this.Session["zkcszwhsort"] = e.SortExpression + " desc";
			}
			else
			{
				this.Session["zkcszwhsort"] = e.SortExpression;
			}
			this.BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			BindData();
			// The export covers columns 0 through Count-3 of the freshly bound grid.
			Response.Write(PageCtrl.ExportDvToCsvFile(this,dgData,0,dgData.Columns.Count-3,"课程信息表"));
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{

		}

		private void pager_PageChanged(Object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// Set CurrentPageIndex to the page the user clicked. 
			this.Session["zkcszwhpage"]=e.NewPageIndex;
			//Rebind the data. 
			BindData();
		}

		private void btnadd_Click(object sender, System.EventArgs e)
		{
			//执行插入操作
			if(this.txtzkcbh.Text.Trim()!="")
			{
				DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_kc where kcbh=@kcbh",new SqlParameter("@kcbh",txtzkcbh.Text.Trim())).Tables[0];
				if(dt.Rows.Count>0)
				{
					if(this.txtkcbh.Text.Trim()!="")
					{
						DataTable dt2=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_kc where kcbh=@kcbh",new SqlParameter("@kcbh",txtkcbh.Text.Trim())).Tables[0];
						if(dt2.Rows.Count>0)
						{
							// Both codes exist at this point, and a course may not be linked to
							// itself.
							if(this.txtzkcbh.Text.Trim()==this.txtkcbh.Text.Trim())
							{
								PageCtrl.ShowMessage(this,"子课程编号不能与主课程编号相同！");
							}
							else
							{if(this.txtcjqz.Text.Trim()=="")
							 {
								 PageCtrl.ShowMessage(this,"成绩权重不能为空！");
							 }
							 else
							 {
							string sql = "";

							try
							{
								decimal a=decimal.Parse(txtcjqz.Text.Trim());
								// The weight is entered as a percent and stored as a fraction, so
								// "30" becomes 0.30.
								a/=100;

								//校验权重，总和不能超过100%
								string sql1="";
								// The row being replaced is excluded from the sum, so re-saving an
								// existing link does not count its old weight twice; isnull yields
								// 0 when there are no other links.
								sql1="select isnull(sum(isnull(szcjbl,0)),0) from py_kc_zkcsz where kcbh=@kcbh and zkkcbh<>@zkkcbh";
								decimal sum=decimal.Parse(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,sql1,new SqlParameter("@kcbh",txtzkcbh.Text.Trim()),new SqlParameter("@zkkcbh",txtkcbh.Text.Trim())).ToString());
								sum+=a;
								// For example, other links of 0.5 and 0.3 plus 0.30 give 1.1,
								// which is rejected. A negative input that would push the total
								// below 0 is also rejected.
								if(sum>1 || sum<0)
									//超出允许范围
								{
									PageCtrl.ShowMessage(this,"权重已经超过允许值！");
									return;
								}
								
								// The delete followed by an insert replaces any earlier weight for
								// this pair, so each pair has at most one row from this path.
								sql="delete from py_kc_zkcsz where kcbh=@kcbh and zkkcbh=@zkkcbh";
								SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sql,new SqlParameter("@kcbh",txtzkcbh.Text.Trim()),new SqlParameter("@zkkcbh",txtkcbh.Text.Trim()));

								sql=" insert into py_kc_zkcsz select @kcbh,@zkkcbh,@szcjbl,''";
								SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sql,new SqlParameter("@kcbh",txtzkcbh.Text.Trim()),new SqlParameter("@zkkcbh",txtkcbh.Text.Trim()),new SqlParameter("@szcjbl",a));
								PageCtrl.ShowMessage(this,"设置成功！");
								txtcjqz.Text="";
								BindData();
							}
							catch
							{
								// A non-numeric weight and any database error both end here with
								// the same message.
								PageCtrl.ShowMessage(this,"输入格式出错或其他原因，请与管理员联系！");
							}
							}
							}
						}
						else
						{
							PageCtrl.ShowMessage(this,"此子课程编号不存在，请核实！");
						}
					}
					else
					{
						PageCtrl.ShowMessage(this,"子课程编号不能为空！");
					}
				}
				else
				{
					PageCtrl.ShowMessage(this,"您填写的主课程不存在,无法添加其子课程,请核实！");
				}
			}
			else
			{
				PageCtrl.ShowMessage(this,"主课程编号不能为空！");
			}
		}

		private void txtzkcbh_TextChanged(object sender, System.EventArgs e)
		{
			// This repeats BindData's lookup so the main-course name label updates as soon as the
			// code changes.
			DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_kc where kcbh=@kcbh",new SqlParameter("@kcbh",txtzkcbh.Text.Trim())).Tables[0];
			if(dt.Rows.Count>0)
				this.lblzkcmc.Text=dt.Rows[0]["kcmc"].ToString();
			else
				this.lblzkcmc.Text="";
		}

		private void txtkcbh_TextChanged(object sender, System.EventArgs e)
		{
			// This is the same lookup for the sub-course name label.
			DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_kc where kcbh=@kcbh",new SqlParameter("@kcbh",txtkcbh.Text.Trim())).Tables[0];
			if(dt.Rows.Count>0)
				this.lblkcmc.Text=dt.Rows[0]["kcmc"].ToString();
			else
				this.lblkcmc.Text="";
		}
	}
}
