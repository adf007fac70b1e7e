/*
 * Builds a per-term report from the stored procedure p_py_wyxbykcqktj, driven by three drop-downs:
 * the term list droxq, the py_xs list drpyx narrowed by the session value Gmis_LoginUserYx, and an
 * optional second py_xs list drppyyx that leaves out the drpyx choice. Results fill a paged,
 * sortable grid. The page number and sort expression live in the session keys wyxbyxktjpage and
 * wyxbyxktjsort, and every handler updates that state and then calls BindData. The three
 * selections are saved to a cookie on each query and restored when the lists are first bound.
 * Choosing a grid row stores its key values in the session and redirects to wyxbyxktj_mx.aspx.
 */
namespace Gmis.Scheduling
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		wyxbyxktj 的摘要说明。
	/// </summary>
	public class wyxbyxktj : Belbedor.Common.PageBase
	{
		protected System.Web.UI.WebControls.DropDownList droxq;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.WebControls.DropDownList drppyyx;
		protected Wuqi.Webdiyer.AspNetPager pager;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Lists and grid are bound only on the first request; each postback handler rebinds
			// for itself.
			if(!Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}

		private void BindDrop()
		{
			#region
			//判断是否是教务处管理员
			string yx = ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),CommandType.Text,"select xwhbh from py_xs where xsbh=@xsbh",new SqlParameter("@xsbh",Session["Gmis_LoginUserYx"].ToString())),"").ToString();
			// With a non-empty session value there are two cases. If the value differs from the
			// xwhbh of its own py_xs row, only rows whose xsbh matches it are listed. If it equals
			// that xwhbh, every row whose xwhbh is that value is listed except xsbh '990'. An
			// empty value lists every row.
			if(Session["Gmis_LoginUserYx"].ToString() != "")
			{
				if(Session["Gmis_LoginUserYx"].ToString() != yx)
				{
					drpyx.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from py_xs where xsbh like @xsbh order by xsbh",new SqlParameter("@xsbh",Session["Gmis_LoginUserYx"].ToString())).Tables[0].DefaultView;
					drpyx.DataTextField = "xsmc";
					drpyx.DataValueField = "xsbh";
					drpyx.DataBind();				
				}
				else
				{
					drpyx.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from py_xs where xsbh in (select xsbh from py_xs where xwhbh=@xwhbh and xsbh<>'990')",new SqlParameter("@xwhbh",Session["Gmis_LoginUserYx"].ToString())).Tables[0].DefaultView;
					drpyx.DataTextField = "xsmc";
					drpyx.DataValueField = "xsbh";
					drpyx.DataBind();
				}
			}
			else
			{
				drpyx.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from py_xs order by xsbh").Tables[0].DefaultView;
				drpyx.DataTextField = "xsmc";
				drpyx.DataValueField = "xsbh";
				drpyx.DataBind();
			}
			#endregion

			// Bound after drpyx so that the drpyx selection is the row left out here; SeachSelIni
			// rebuilds this list again after restoring drpyx.
			drppyyx.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select xsbh,xsmc from py_xs where xsbh<>@xsbh",new SqlParameter("@xsbh",drpyx.SelectedValue)).Tables[0].DefaultView;
			drppyyx.DataTextField="xsmc";
			drppyyx.DataValueField="xsbh";
			drppyyx.DataBind();
			// Inserted after DataBind because binding replaces the item list; its empty value is
			// what BindData turns into "%".
			drppyyx.Items.Insert(0,new ListItem("--请选择--",""));

			//根据Cookie加载条件
			droxq.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select termCode,termName from py_tabterm order by termcode desc");
			droxq.DataTextField="termName";
			droxq.DataValueField="termCode";
			droxq.DataBind();

			// Must run last, since it selects cookie values among items that only exist once all
			// three lists are bound.
			SeachSelIni();
		}
		private void BindData()
		{
			//保存搜索COOK
			SaveSelCookie();

			SqlParameter[] param=new SqlParameter[3];
			param[0]=new SqlParameter("@xq",SqlDbType.VarChar);
			param[1]=new SqlParameter("@ssyx",SqlDbType.VarChar);
			param[2]=new SqlParameter("@cxyx",SqlDbType.VarChar);

			param[0].Value=droxq.SelectedValue;
			param[1].Value=drpyx.SelectedValue;
			// The placeholder (no choice in drppyyx) is sent as "%" rather than an empty string.
			if(drppyyx.SelectedValue=="")
				param[2].Value="%";
			else
				param[2].Value=drppyyx.SelectedValue;
			

			DataView dv=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.StoredProcedure,"p_py_wyxbykcqktj",param).Tables[0].DefaultView;
			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"条记录)";

			// With 14 rows per page, 30 rows give 3 pages of 14, 14 and 2 rows.
			pager.PageSize=14;

			pager.RecordCount=dv.Count;
			// The session page value is 1-based: it defaults to "1" and the pager takes it as is,
			// while the grid below subtracts one, so session page 2 is grid index 1.
			pager.CurrentPageIndex=int.Parse(ts.IsNull(Session["wyxbyxktjpage"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";

			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["wyxbyxktjpage"],"1").ToString())-1;
			// An empty sort keeps the procedure's row order; otherwise the value set by
			// dgData_SortCommand, such as "col desc", orders the view.
			dv.Sort=ts.IsNull(Session["wyxbyxktjsort"],"").ToString();
			dgData.DataSource=dv;
			// If the stored page lies past the end (the result shrank after a new search),
			// DataBind throws and the grid falls back to its last page. An empty result gives
			// PageCount 0, so the fallback index is held at 0.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=Math.Max(dgData.PageCount-1,0);
				dgData.DataBind();
			}
		}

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
			this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid's NewPageIndex is zero-based, so one is added to store the same 1-based
			// value the pager uses: grid index 2 becomes session value 3.
			Session["wyxbyxktjpage"]=e.NewPageIndex+1;
			BindData();
		}

		//鼠标事件
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			//鼠标事件
			if(e.Item.ItemIndex>=0)
			{
				// Only data rows get the hover colours; header, footer and pager rows have
				// ItemIndex -1.
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{			
			// A second click on the same column reverses the order. With nothing stored, clicking
			// A stores "A" and clicking A again stores "A desc". A third click compares "A desc"
			// with "A", finds them different and stores "A" again.
			if(ts.IsNull(Session["wyxbyxktjsort"],"").ToString() ==e.SortExpression)
				Session["wyxbyxktjsort"] = e.SortExpression+" desc";
			else
				Session["wyxbyxktjsort"] = e.SortExpression;
			BindData();
		}


		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			Session["wyxbyxktjpage"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// All four values are written before Response.Redirect, which ends this request, and
			// the detail page reads these exact keys. Cells 2 and 3 are hidden columns, so these
			// positions must match the grid's column layout.
			Session["xkxq_wyxk1"]=droxq.SelectedValue;
			Session["kcbj_wyxk1"]=dgData.DataKeys[e.Item.ItemIndex].ToString();
			Session["pyyx_wyxk1"]=dgData.Items[e.Item.ItemIndex].Cells[3].Text.ToString();//隐藏的单元格
			Session["pyyxmc_wyxk1"]=dgData.Items[e.Item.ItemIndex].Cells[2].Text.ToString();//隐藏的单元格
			Response.Redirect("wyxbyxktj_mx.aspx");
		}

		//保存查询条件至COOK
		private void SaveSelCookie()
		{
			// No expiry is set, so the browser keeps the cookie only for its own session.
			// SeachSelIni reads back the keys xq, yx and pyyx.
			HttpCookie objCookie = new HttpCookie("wyxbyxktj");
			objCookie.Values.Add("xq",droxq.SelectedValue);
			objCookie.Values.Add("yx",drpyx.SelectedValue);
			objCookie.Values.Add("pyyx",drppyyx.SelectedValue);
			Response.AppendCookie(objCookie);
		}
		//读取搜索条件COOK
		private void SeachSelIni()
		{
			HttpCookie CookieReader = Request.Cookies["wyxbyxktj"];
			if((CookieReader!=null))
			{
				PageCtrl.SetDrpValue(droxq,CookieReader.Values["xq"]);
				PageCtrl.SetDrpValue(drpyx,CookieReader.Values["yx"]);
				// drppyyx is rebuilt against the restored drpyx value before its own value is
				// restored, so the restored choice is picked from a list that leaves out the right
				// row.
				drpyx_SelectedIndexChanged(drpyx,EventArgs.Empty);
				PageCtrl.SetDrpValue(drppyyx,CookieReader.Values["pyyx"]);
			}
		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			#region
			// Each export writes wyxktj.dbf into a new folder of its own under ../out/, so two
			// exports made at once do not share a file.
			string exportDir=Guid.NewGuid().ToString("N");
			System.IO.Directory.CreateDirectory(Server.MapPath("../out/"+exportDir+"/"));
			LogicLayer.DbFileMapDataSet map = new LogicLayer.DbFileMapDataSet(Server.MapPath("../out/"+exportDir+"/"),"wyxktj",LogicLayer.DbFileMapDataSet.TableType.Dbf);
			SqlParameter[] param=new SqlParameter[3];
			param[0]=new SqlParameter("@xq",SqlDbType.VarChar);
			param[1]=new SqlParameter("@ssyx",SqlDbType.VarChar);
			param[2]=new SqlParameter("@cxyx",SqlDbType.VarChar);

			param[0].Value=droxq.SelectedValue;
			param[1].Value=drpyx.SelectedValue;
			if(drppyyx.SelectedValue=="")
				param[2].Value="%";
			else
				param[2].Value=drppyyx.SelectedValue;
			// Same procedure and parameters as BindData but with no sort or paging, so the file
			// holds every row in procedure order.
			DataSet ds = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.StoredProcedure,"p_py_wyxbykcqktj",param);
			string file="";
			if(map.Convert(ds))
			{
				// The link is the base name given to the map above plus ".dbf"; renaming one means
				// renaming the other.
				file = Belbedor.Common.PageBase.UrlBase+"/out/"+exportDir+"/"+"wyxktj.dbf";
				Response.Write("<script language=javascript>window.open('"+file+"')</script>");
			}
			else PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
			#endregion
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Lists every py_xs row except the one chosen in drpyx, then puts the placeholder back
			// in front.
			drppyyx.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select xsbh,xsmc from py_xs where xsbh<>@xsbh",new SqlParameter("@xsbh",drpyx.SelectedValue)).Tables[0].DefaultView;
			drppyyx.DataTextField="xsmc";
			drppyyx.DataValueField="xsbh";
			drppyyx.DataBind();
			drppyyx.Items.Insert(0,new ListItem("--请选择--",""));
		}
	}
}
