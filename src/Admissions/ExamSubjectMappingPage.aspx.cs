/*
 * Edits which exam subject codes belong to each row of py_yjfx for one department and one major,
 * stored in zs_yjfx_kskm. On first load BindDrop fills the department and major lists, then
 * BindData fills the grid. BindData must come second because it filters on the selected values of
 * those two lists. While each grid row binds, its six dropdowns are filled from zs_kskm and
 * preselected from the row's labels. Saving walks the grid rows and inserts or updates one
 * zs_yjfx_kskm row per grid row. Session["page"] carries the grid page index between the paging
 * handler and BindData.
 */
using System;  
using System.Data; 
using Nsoft.Common; 
using System.Web.UI;  
using System.Web.UI.WebControls; 
using System.Web.UI.HtmlControls;
using GmisData;
namespace Gmis.Admissions
{
	/// <summary>
	///ExamSubjectMappingPage 的摘要说明。
	/// </summary>
	public class ExamSubjectMappingPage : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
	
		
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DropDownList MajorDropDown;
		protected System.Web.UI.WebControls.LinkButton cmdSave;
		protected System.Web.UI.WebControls.DropDownList DepartmentDropDown;

		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted SQL literal; null becomes
		/// an empty string. For example, O'Neil becomes O''Neil.
		/// </summary>
		private static string EscapeSql(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
		
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
                // On first load the department list selects its inserted empty prompt item, so the
                // major query filters on xsbh=''.
                BindDrop();
                BindData();
								
			}
		
		}
		private void BindDrop()
		{
            DepartmentDropDown.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs order by xsbh").Tables[0].DefaultView;
            DepartmentDropDown.DataTextField = "xsmc";
            DepartmentDropDown.DataValueField = "xsbh";
            DepartmentDropDown.DataBind();
            DepartmentDropDown.Items.Insert(0, new ListItem("--请选择--", ""));

            // Only majors linked to the selected department in py_xs_zy with sfbszy='1' are
            // listed, ordered by zydm.
            MajorDropDown.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select zydm,mc from py_zy where zydm in (select zydm from py_xs_zy where xsbh='" + EscapeSql(DepartmentDropDown.SelectedValue) + "' and sfbszy='1') order by zydm").Tables[0].DefaultView;
            MajorDropDown.DataTextField = "mc";
            MajorDropDown.DataValueField = "zydm";
            MajorDropDown.DataBind();
            MajorDropDown.Items.Insert(0, new ListItem("--请选择--", ""));
		}
		private void BindData()
		{
						
			// Outer joins py_yjfx to zs_yjfx_kskm on yjfxm. Both sides are filtered by comparing
			// xsbh+zydm with the department value joined to the major value. For example,
			// department 01 and major 0101 both compare against '010101'.
			string strSql =
				"select b.id,a.yjfxm,a.yjfx,b.km1,km2,km3,km4,km21,km11 from py_yjfx a,zs_yjfx_kskm b where a.yjfxm*=b.yjfxm and a.xsbh+a.zydm='" + EscapeSql(DepartmentDropDown.SelectedValue) + "'+'" + EscapeSql(MajorDropDown.SelectedValue) + "' and b.xsbh+b.zydm='" + EscapeSql(DepartmentDropDown.SelectedValue) +"'+'" + EscapeSql(MajorDropDown.SelectedValue) + "'";
			DataView myDataView = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,strSql).Tables[0].DefaultView;

			// The count comes from py_yjfx alone, for the same department and major, and is shown
			// as the record total.
			lblNum.Text = "信息共有：(" + SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text,"select count(*) from py_yjfx where zydm='"+EscapeSql(MajorDropDown.SelectedValue)+"' and xsbh='" + EscapeSql(DepartmentDropDown.SelectedValue) + "'") + ")条";
				
			
			
			// Session["page"] is written by dgData_PageIndexChanged. Its string form is parsed as
			// the page to show.
			dgData.CurrentPageIndex = int.Parse((ts.IsNull(Session["page"],"0")).ToString()); 
			dgData.DataSource=myDataView;
			try
			{
				this.dgData.DataBind();
			}
			catch
			{
				// DataBind throws when the stored page index lies past the pages of the new
				// result. For example, page 3 was stored but the new selection gives only 2 pages.
				// The grid then falls back to the last page and binds again.
				dgData.CurrentPageIndex=dgData.PageCount -1;
				this.dgData.DataBind();
			}	
		}
	
	
		/// <summary>
		/// Header, footer and pager items have ItemIndex -1, so only data rows get the hover colour
		/// handlers.
		/// </summary>
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
		
			if(e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
			
		
		}

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// The handlers, including the Load handler, are attached before base.OnInit runs.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
            this.DepartmentDropDown.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
            this.MajorDropDown.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged);
            this.cmdSave.Click += new System.EventHandler(this.cmdSave_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
            this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);

        }
		#endregion
	
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The index is kept in Session, so later rebinds reuse it after a department or major
			// change too.
			Session["page"]=e.NewPageIndex;

			BindData();
		}

		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Rebinds the grid with the current department and major.
			BindData();
		}

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
            // This runs for every item, including the header and pager. FindControl returns null
            // there, and the null check below skips those items.
            DropDownList drpwgy = (DropDownList)e.Item.FindControl("drpwgy");
            DropDownList drpwgy1 = (DropDownList)e.Item.FindControl("drpwgy1");
            DropDownList drpywk1 = (DropDownList)e.Item.FindControl("drpywk1");
            DropDownList drpywk2 = (DropDownList)e.Item.FindControl("drpywk2");
            DropDownList drpywk3 = (DropDownList)e.Item.FindControl("drpywk3");
            DropDownList drpywk11 = (DropDownList)e.Item.FindControl("drpywk11");
            Label lblwgy = (Label)e.Item.FindControl("lblwgy");
            Label lblwgy1 = (Label)e.Item.FindControl("lblwgy1");
            Label lblywk1 = (Label)e.Item.FindControl("lblywk1");
            Label lblywk2 = (Label)e.Item.FindControl("lblywk2");
            Label lblywk3 = (Label)e.Item.FindControl("lblywk3");
            Label lblywk11 = (Label)e.Item.FindControl("lblywk11");
            try
            {
                if (null != drpwgy && null != drpywk1 && null != drpywk2 && null != drpywk3 && null != lblwgy && null != lblywk1 && null != lblywk2 && null != lblywk3)
                {
                    // The first character of kmdm picks each list's subjects: '1' fills drpwgy and
                    // drpwgy1, '2' fills drpywk1 and drpywk11, and '3' fills drpywk2 and drpywk3.
                    // Each list runs its own query, so 10 data rows cost 60 queries.
                    drpwgy.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select kmmc,kmdm from zs_kskm where left(kmdm,1)='1' order by kmdm").Tables[0].DefaultView;
                    drpwgy.DataTextField = "kmmc";
                    drpwgy.DataValueField = "kmdm";
                    drpwgy.DataBind();
                    drpwgy.Items.Insert(0, new ListItem("--请选择--", ""));
                    drpwgy1.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select kmmc,kmdm from zs_kskm where left(kmdm,1)='1' order by kmdm").Tables[0].DefaultView;
                    drpwgy1.DataTextField = "kmmc";
                    drpwgy1.DataValueField = "kmdm";
                    drpwgy1.DataBind();
                    drpwgy1.Items.Insert(0, new ListItem("--请选择--", ""));

                    drpywk1.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select kmmc,kmdm from zs_kskm where left(kmdm,1)='2' order by kmdm").Tables[0].DefaultView;
                    drpywk1.DataTextField = "kmmc";
                    drpywk1.DataValueField = "kmdm";
                    drpywk1.DataBind();
                    drpywk1.Items.Insert(0, new ListItem("--请选择--", ""));
                    drpywk11.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select kmmc,kmdm from zs_kskm where left(kmdm,1)='2' order by kmdm").Tables[0].DefaultView;
                    drpywk11.DataTextField = "kmmc";
                    drpywk11.DataValueField = "kmdm";
                    drpywk11.DataBind();
                    drpywk11.Items.Insert(0, new ListItem("--请选择--", ""));
                    drpywk2.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select kmmc,kmdm from zs_kskm where left(kmdm,1)='3' order by kmdm").Tables[0].DefaultView;
                    drpywk2.DataTextField = "kmmc";
                    drpywk2.DataValueField = "kmdm";
                    drpywk2.DataBind();
                    drpywk2.Items.Insert(0, new ListItem("--请选择--", ""));
                    drpywk3.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select kmmc,kmdm from zs_kskm where left(kmdm,1)='3' order by kmdm").Tables[0].DefaultView;
                    drpywk3.DataTextField = "kmmc";
                    drpywk3.DataValueField = "kmdm";
                    drpywk3.DataBind();
                    drpywk3.Items.Insert(0, new ListItem("--请选择--", ""));

                    // Each list is paired with the label of the same suffix, which carries the
                    // code bound from the row. Any exception in this block is swallowed, so the
                    // row still renders.
                    PageCtrl.SetDrpValue(drpwgy, lblwgy.Text);
                    PageCtrl.SetDrpValue(drpywk1, lblywk1.Text);
                    PageCtrl.SetDrpValue(drpywk2, lblywk2.Text);
                    PageCtrl.SetDrpValue(drpywk3, lblywk3.Text);
                    PageCtrl.SetDrpValue(drpywk11, lblywk11.Text);
                    PageCtrl.SetDrpValue(drpwgy1, lblwgy1.Text);
                }
            }
            catch { }
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			
			// Unlike BindDrop, this adds no prompt item, so the first listed major becomes the
			// selected value that BindData filters on.
			MajorDropDown.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select zydm,mc from py_zy where zydm in (select zydm from py_xs_zy where xsbh='" + EscapeSql(DepartmentDropDown.SelectedValue) + "' and sfbszy='1') order by zydm").Tables[0].DefaultView;
            MajorDropDown.DataTextField = "mc";
            MajorDropDown.DataValueField = "zydm";
            MajorDropDown.DataBind();
            BindData();			

		}
		private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();			
		
		}

		private void cmdSave_Click(object sender, System.EventArgs e)
		{
			
			// Only rows whose drpwgy exists are saved. The first cell's text is used as the row's
			// yjfxm.
			for(int i=0;i<dgData.Items.Count;i++)
			{

                DropDownList drpwgy = (DropDownList)dgData.Items[i].FindControl("drpwgy");
                DropDownList drpwgy1 = (DropDownList)dgData.Items[i].FindControl("drpwgy1");
                DropDownList drpywk1 = (DropDownList)dgData.Items[i].FindControl("drpywk1");
                DropDownList drpywk2 = (DropDownList)dgData.Items[i].FindControl("drpywk2");
                DropDownList drpywk3 = (DropDownList)dgData.Items[i].FindControl("drpywk3");
                DropDownList drpywk11 = (DropDownList)dgData.Items[i].FindControl("drpywk11");
                Label lblid = (Label)dgData.Items[i].FindControl("lblid");
                if (null != drpwgy)
                {
                    // A zero count for this major, department and yjfxm means an insert; any other
                    // count means an update.
                    if (int.Parse(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select count(id) from zs_yjfx_kskm where zydm='" + EscapeSql(MajorDropDown.SelectedValue) + "' and xsbh='" + EscapeSql(DepartmentDropDown.SelectedValue) + "' and yjfxm='" + EscapeSql(dgData.Items[i].Cells[0].Text) + "'").ToString()) == 0)
                    {
                        // The insert lists no column names, so its values follow the table's
                        // column order: zydm, yjfxm, km1, km2, km3, km4, km21, km11, xsbh. The
                        // lists map drpwgy to km1, drpywk1 to km2, drpywk2 to km3, drpywk3 to km4,
                        // drpywk11 to km21 and drpwgy1 to km11.
                        SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "insert into zs_yjfx_kskm select '" + EscapeSql(MajorDropDown.SelectedValue) + "','" + EscapeSql(dgData.Items[i].Cells[0].Text) + "','" + EscapeSql(drpwgy.SelectedValue) + "','" + EscapeSql(drpywk1.SelectedValue) + "','" + EscapeSql(drpywk2.SelectedValue) + "','" + EscapeSql(drpywk3.SelectedValue) + "','" + EscapeSql(drpywk11.SelectedValue) + "','" + EscapeSql(drpwgy1.SelectedValue) + "','" + EscapeSql(DepartmentDropDown.SelectedValue) + "'");
                    }
                    else
                    {
                        // Uses the same list-to-column mapping as the insert. The key values are
                        // also written back unchanged.
                        SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, " update zs_yjfx_kskm set zydm='" + EscapeSql(MajorDropDown.SelectedValue) + "',yjfxm='" + EscapeSql(dgData.Items[i].Cells[0].Text) + "',km1='" + EscapeSql(drpwgy.SelectedValue) + "',km2='" + EscapeSql(drpywk1.SelectedValue) + "',km3='" + EscapeSql(drpywk2.SelectedValue) + "',km4='" + EscapeSql(drpywk3.SelectedValue) + "',km21='" + EscapeSql(drpywk11.SelectedValue) + "',km11='" + EscapeSql(drpwgy1.SelectedValue) + "' where zydm='" + EscapeSql(MajorDropDown.SelectedValue) + "' and yjfxm='" + EscapeSql(dgData.Items[i].Cells[0].Text) + "' and xsbh='" + EscapeSql(DepartmentDropDown.SelectedValue) + "'");
                    }
                    
                }
			}

			// Rebinding reloads the saved codes into each row's labels and lists before the
			// message is shown.
			BindData();
			PageCtrl.ShowMessage(this,"保存成功!");

		}

	}
}
