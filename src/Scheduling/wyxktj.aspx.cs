/*
 * Builds a course statistics page. On first load it fills the three drop-down filters and restores
 * the last choices from the "wyxktj" cookie. It then runs the stored procedure p_py_byxwykcqktj
 * with the semester, cultivation college and college, and binds the result to a paged, sortable
 * grid. The page number and sort expression are kept in the Session keys "wyxktjpage" and
 * "wyxktjsort", so each refresh, search, sort or page event only updates that state and calls
 * BindData again. The grid's update command puts the chosen row and filters into Session and
 * redirects to wyxktj_mx.aspx, which reads them.
 */
using Nsoft.Common;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using GmisData;

namespace Gmis.Scheduling
{
	public class WebCourseSelectionStats : PageBase
	{
		protected DropDownList ddlSemester;
		protected ImageButton btnSearch;
		protected Label lblNum;
		protected LinkButton cmdRefresh;
		protected LinkButton Linkbutton1;
		protected HyperLink lnkExit;
		protected DataGrid dgData;
		protected DropDownList ddlCollege;
		protected LinkButton lnkToExcel;
		protected DropDownList ddlCultivationCollege;
		protected Wuqi.Webdiyer.AspNetPager pager;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}
		#region 绑定下拉列表框
		/// <summary>
		/// Fills ddlCultivationCollege according to the login's Session value, then fills
		/// ddlCollege and ddlSemester, and finally restores saved choices.
		/// </summary>
		private void BindDrop()
		{
			// Looks up xwhbh of the py_xs row whose xsbh equals the login's Session value; no row
			// or a null result gives "", and the value picks one of the branches below.
			string yxw=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xwhbh from py_xs where xsbh=@yx",new SqlParameter[]{new SqlParameter("@yx",Session["Gmis_LoginUserYx"].ToString())}),"").ToString();
			
			// An empty login value lists every py_xs row. A value that differs from its own xwhbh
			// lists rows matching it with LIKE. A value equal to its own xwhbh lists rows whose
			// xwhbh is that value, except xsbh '990'.
			if(this.Session["Gmis_LoginUserYx"].ToString()!="")
			{
				if(this.Session["Gmis_LoginUserYx"].ToString()!=yxw)
				{
					// The parameter has no wildcard added, so LIKE matches only the login's own
					// xsbh unless the value itself contains % or _.
					ddlCultivationCollege.DataSource= SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs where xsbh like @yx order by xsbh",new SqlParameter[]{new SqlParameter("@yx",this.Session["Gmis_LoginUserYx"].ToString())}).Tables[0].DefaultView;
					ddlCultivationCollege.DataTextField="xsmc";
					ddlCultivationCollege.DataValueField="xsbh";
					ddlCultivationCollege.DataBind();
				}
				else
				{
					ddlCultivationCollege.DataSource= SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs where xsbh in (select xsbh from py_xs where xwhbh=@yx and xsbh<>'990')",new SqlParameter[]{new SqlParameter("@yx",this.Session["Gmis_LoginUserYx"].ToString())}).Tables[0].DefaultView;
					ddlCultivationCollege.DataTextField="xsmc";
					ddlCultivationCollege.DataValueField="xsbh";
					ddlCultivationCollege.DataBind();
				}
			}
			else
			{
				ddlCultivationCollege.DataSource= SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs order by xsbh").Tables[0].DefaultView;
				ddlCultivationCollege.DataTextField="xsmc";
				ddlCultivationCollege.DataValueField="xsbh";
				ddlCultivationCollege.DataBind();
			}
			// Lists every py_xs row except the selected cultivation college. The blank placeholder
			// inserted at index 0 stands for "any college" in BindData.
			ddlCollege.DataSource= SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select xsbh,xsmc from py_xs where xsbh<>@pyyx",new SqlParameter[]{new SqlParameter("@pyyx",ddlCultivationCollege.SelectedValue)}).Tables[0].DefaultView;
            ddlCollege.DataTextField="xsmc";
			ddlCollege.DataValueField="xsbh";
			ddlCollege.DataBind();
            ddlCollege.Items.Insert(0,new ListItem("--请选择--",""));

            // Sorted by descending termcode, so without a cookie the highest term code is the one
            // selected.
            ddlSemester.DataSource= SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select termCode,termName from py_tabterm order by termcode desc");
			ddlSemester.DataTextField="termName";
			ddlSemester.DataValueField="termCode";
			ddlSemester.DataBind();
			// Must run after all three lists are bound, because it selects values inside them.
			SeachSelIni();
		}
		#endregion
		#region 绑定数据表格dgData
		/// <summary>
		/// Runs the statistics procedure for the current filters and binds page and sort state from
		/// Session; every event handler ends here.
		/// </summary>
		private void BindData()
		{
			// Saving before the query means the next first visit restores exactly the filters last
			// searched with.
			SaveSelCookie();
			SqlParameter[] param={
									 new SqlParameter("@xq",SqlDbType.VarChar),
				                     new SqlParameter("@ssyx",SqlDbType.VarChar),
									 new SqlParameter("@cxyx",SqlDbType.VarChar)
								 };
							param[0].Value=ddlSemester.SelectedValue;
							param[1].Value=ddlCultivationCollege.SelectedValue;
			// The placeholder item has value "", so "%" is sent to the procedure in its place when
			// no college is chosen.
			if(ddlCollege.SelectedValue=="")
							param[2].Value="%";
			else
				            param[2].Value=ddlCollege.SelectedValue;
						 

				DataView temp;
			temp=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_py_byxwykcqktj",param).Tables[0].DefaultView;
			lblNum.Text="(共:"+temp.Table.Rows.Count.ToString()+"条记录)";
			pager.PageSize=14;
			pager.RecordCount=temp.Count;
			// The Session page number is 1-based and defaults to "1"; for example a stored 3 shows
			// pager page 3 while the grid below gets index 2.
			pager.CurrentPageIndex=int.Parse(ts.IsNull(Session["wyxktjpage"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录";
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["wyxktjpage"],"1").ToString())-1;
			// An empty sort string leaves the view in the procedure's own row order.
			temp.Sort=ts.IsNull(Session["wyxktjsort"],"").ToString();
			dgData.DataSource=temp;
			// If binding throws, for example because a narrower search left fewer pages than the
			// stored index, the grid retries on its last page.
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
			btnSearch.Click+=new ImageClickEventHandler(btnSearch_Click);
            lnkToExcel.Click+=new System.EventHandler(lnkToExcel_Click); 
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand +=new DataGridCommandEventHandler(dgData_UpdateCommand);
			this.pager.PageChanged+=new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			ddlCultivationCollege.SelectedIndexChanged+=new EventHandler(drppyyx_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		#region 刷新
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}
		#endregion
		#region 页索引改变
		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// The grid reports a 0-based index, so 1 is added to match the 1-based value BindData
			// reads.
			Session["wyxktjpage"]=e.NewPageIndex+1;
			BindData();
		}
		#endregion
		#region 行高亮
		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}
		#endregion
		#region 数据排序
		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice turns "xm" into "xm desc". A third click compares "xm
			// desc" with "xm", finds them different and returns to ascending.
			if(ts.IsNull(Session["wyxktjsort"],"").ToString()==e.SortExpression)
				Session["wyxktjsort"]=e.SortExpression + " desc";
			else
				Session["wyxktjsort"]=e.SortExpression;
			BindData();
		}
		#endregion
        #region 查询
        private void btnSearch_Click(object sender,System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}
		#endregion
		#region 分页
		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// Stored unchanged because BindData assigns this Session value straight to
			// pager.CurrentPageIndex.
			Session["wyxktjpage"]=e.NewPageIndex;
			BindData();
		}
		#endregion

		#region 详细
		void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
		{
			Session["xkxq_wyxk"]=ddlSemester.SelectedValue;
			// The row's DataKeys entry is what wyxktj_mx.aspx compares against kcbh+bjmc.
			Session["kcbj_wyxk"]=dgData.DataKeys[e.Item.ItemIndex].ToString();
			Session["pyyx_wyxk"]=ddlCultivationCollege.SelectedValue;
			Session["pyyxmc_wyxk"]=ddlCultivationCollege.SelectedItem.Text;
			Response.Redirect("wyxktj_mx.aspx");
		}
		#endregion
		#region 保存检索条件cookie
		private void SaveSelCookie()
		{
			// No expiry is set, so the browser keeps the cookie only for its session.
			HttpCookie myCookie=new HttpCookie("wyxktj");
			myCookie.Values.Add("xq",ddlSemester.SelectedValue);
			myCookie.Values.Add("yx",ddlCollege.SelectedValue);
			myCookie.Values.Add("pyyx",ddlCultivationCollege.SelectedValue);
			Response.AppendCookie(myCookie);
		}
		#endregion
		#region 初始化检索条件
		private void SeachSelIni()
		{
			// No cookie on a first visit leaves each list on its default item.
			HttpCookie myCookie=Request.Cookies["wyxktj"];
			
			if ( myCookie!= null)
			{
				PageCtrl.SetDrpValue(ddlSemester,myCookie.Values["xq"]);
				PageCtrl.SetDrpValue(ddlCultivationCollege,myCookie.Values["pyyx"]);
				// The handler is called directly so that ddlCollege is rebuilt for the restored
				// cultivation college before the saved college is selected in it.
				drppyyx_SelectedIndexChanged(ddlCultivationCollege,EventArgs.Empty);
				PageCtrl.SetDrpValue(ddlCollege,myCookie.Values["yx"]);
			}
		}
		#endregion
		#region 导出EXCEL
		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			// A new GUID folder per export keeps simultaneous exports from writing over each
			// other's file.
			string exportDir=Guid.NewGuid().ToString("N");
			System.IO.Directory.CreateDirectory(Server.MapPath("../out/"+exportDir+"/"));
			LogicLayer.DbFileMapDataSet ObjMDBFile= new LogicLayer.DbFileMapDataSet(Server.MapPath("../out/"+exportDir+"/"),"wyxktj",LogicLayer.DbFileMapDataSet.TableType.Excel);
					
			SqlParameter[] param={
									 new SqlParameter("@xq",SqlDbType.VarChar),
				                     new SqlParameter("@ssyx",SqlDbType.VarChar),
									 new SqlParameter("@cxyx",SqlDbType.VarChar)
								 };
			param[0].Value=ddlSemester.SelectedValue;
			param[1].Value=ddlCultivationCollege.SelectedValue;
			if(ddlCollege.SelectedValue=="")
				param[2].Value="%";
			else
				param[2].Value=ddlCollege.SelectedValue;
						 

			DataSet ds1;
			ds1=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_py_byxwykcqktj",param);
					
			string msg="";
			// Convert reports success as a bool. On success the browser opens wyxktj.dbf from the
			// new folder, and on failure a message is shown instead.
			if (ObjMDBFile.Convert(ds1))
			{
				msg=PageBase.UrlBase+"/out/"+exportDir+"/wyxktj.dbf";
				Response.Write("<script language=javascript>window.open('"+msg+"')</script>");
			}
			else
			{
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
			}
		}
		#endregion
		#region 改条件
		/// <summary>
		/// Rebuilding discards the previous college selection and re-adds the blank placeholder, so
		/// the filter falls back to "any".
		/// </summary>
		private void drppyyx_SelectedIndexChanged(object sender, EventArgs e)
		{
			ddlCollege.DataSource= SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select xsbh,xsmc from py_xs where xsbh<>@pyyx",new SqlParameter[]{new SqlParameter("@pyyx",ddlCultivationCollege.SelectedValue)}).Tables[0].DefaultView;
			ddlCollege.DataTextField="xsmc";
			ddlCollege.DataValueField="xsbh";
			ddlCollege.DataBind();
			ddlCollege.Items.Insert(0,new ListItem("--请选择--",""));
			
		}
		#endregion
	}
}
