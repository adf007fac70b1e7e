/*
 * Runs the stored procedure p_kcjxgzltj_proc for a range of terms and an optional department code,
 * shows the rows in a grid, and can export the same result as a .dbf file. On first load, BindYx
 * fills the department list and both term lists. After that, BindData or the export runs only
 * through cmdQuery or lnkToExcel, and each of those first requires a start term. The query and the
 * export build the same three parameters from the lists' current selections, so the page keeps no
 * state between requests beyond its controls.
 */
namespace Gmis.Scheduling
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using GmisData;
	using Belbedor.Common;
	using System.Data.SqlClient;
	using FreeTextBoxControls;

	public class py_gzl_kcjxcx : PageBase
	{
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.WebControls.Label lblNum;
		/// <summary>
		/// Start term; while its empty placeholder is selected, both query and export stop with a
		/// message.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList drpxq;
		/// <summary>
		/// End term; if left on its empty placeholder, it is sent to the procedure as %.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList drpxq1;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
				BindYx();
		}

		private void BindYx()
		{
			// A non-empty session value limits the list to rows whose xsbh matches it with LIKE; a
			// value without wildcards acts as an exact match, e.g. 0301 lists only xsbh 0301.
			if(this.Session["Gmis_LoginUserYx"].ToString()!="")
			{
				DataView myview=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs where xsbh like @yx order by xsbh",new SqlParameter[]{new SqlParameter("@yx",this.Session["Gmis_LoginUserYx"].ToString())}).Tables[0].DefaultView;
				drpyx.DataSource=myview;
				drpyx.DataTextField="xsmc";
				drpyx.DataValueField="xsbh";
				drpyx.DataBind();

			}
			else
			{
				DataView myview=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs order by xsbh").Tables[0].DefaultView;
				drpyx.DataSource=myview;
				drpyx.DataTextField="xsmc";
				drpyx.DataValueField="xsbh";
				drpyx.DataBind();
			}
			// The empty placeholder is added only when the list is unrestricted, so a restricted
			// user's own entry stays selected and is sent instead of %.
			if(this.Session["Gmis_LoginUserYx"].ToString()=="")
				drpyx.Items.Insert(0,new ListItem("--请选择--",""));

			// Lists each term that appears in py_kkbj, highest code first, taking its display name
			// from py_tabterm; the end-term list below runs the same query, so both lists offer
			// the same terms.
			DataView myview1=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct termcode,termname=(select termname from py_tabterm where termcode=py_kkbj.termcode ) from py_kkbj order by termcode desc").Tables[0].DefaultView;
			drpxq.DataSource=myview1;
			drpxq.DataTextField="termname";
			drpxq.DataValueField="termcode";
			drpxq.DataBind();
			drpxq.Items.Insert(0,new ListItem("--请选择--",""));

			DataView myview2=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct termcode,termname=(select termname from py_tabterm where termcode=py_kkbj.termcode ) from py_kkbj order by termcode desc").Tables[0].DefaultView;
			drpxq1.DataSource=myview2;
			drpxq1.DataTextField="termname";
			drpxq1.DataValueField="termcode";
			drpxq1.DataBind();
			drpxq1.Items.Insert(0,new ListItem("--请选择--",""));


		}

		private void BindData()
		{
			SqlParameter [] parms=
				{
					new SqlParameter("@termcode",SqlDbType.VarChar),
					new SqlParameter("@termcode1",SqlDbType.VarChar),
					new SqlParameter("@yxsh",SqlDbType.VarChar)
					};

			//开始学期

			parms[0].Value=drpxq.SelectedValue;
			
			//结束学期
			if(drpxq1.SelectedValue!="")
				parms[1].Value=drpxq1.SelectedValue;
			else
				parms[1].Value="%";

			// A department left on the placeholder is sent as %, the same way as an empty end
			// term.
			if(drpyx.SelectedValue!="")
				parms[2].Value=drpyx.SelectedValue;
			else
				parms[2].Value="%";

			DataTable myTable=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.StoredProcedure,"p_kcjxgzltj_proc",parms).Tables[0];
			
			this.lblNum.Text="信息列表（共："+myTable.Rows.Count.ToString()+"条记录）";
			dgData.DataSource =myTable.DefaultView;
			

			// If DataBind throws, as a DataGrid does when a page index kept from an earlier bind
			// lies past the new page count, it retries on the last page.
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

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// ItemIndex is -1 for header, footer and pager rows, so only data rows get the hover
			// colours.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}


		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			if( drpxq.SelectedValue.ToString()=="")
				PageCtrl.ShowMessage(this,"请选择开始学期！");
			else
			{
				// Each export writes its file into its own new folder under out, so exports do not
				// share a file.
				string exportDir=Guid.NewGuid().ToString("N");
				System.IO.Directory.CreateDirectory(Server.MapPath("../out/"+exportDir+"/"));
				// The converter gets the new folder and the base name kcjxks; the link opened
				// below is built from the same folder and name with .dbf appended.
				LogicLayer.DbFileMapDataSet saveDbf=new LogicLayer.DbFileMapDataSet(Server.MapPath("../out/"+exportDir+"/"),"kcjxks",LogicLayer.DbFileMapDataSet.TableType.Visual);
				//开始学期
				SqlParameter [] parms=new SqlParameter[]{
															new SqlParameter("@termcode",SqlDbType.VarChar),
															new SqlParameter("@termcode1",SqlDbType.VarChar),
															new SqlParameter("@yxsh",SqlDbType.VarChar)
														};
				parms[0].Value=drpxq.SelectedValue;
			
				//结束学期
				if(drpxq1.SelectedValue!="")
					parms[1].Value=drpxq1.SelectedValue;
				else
					parms[1].Value="%";

				if(drpyx.SelectedValue!="")
					parms[2].Value=drpyx.SelectedValue;
				else
					parms[2].Value="%";

				// Uses the same procedure and parameter rules as BindData, so the file holds what
				// the grid would show for these selections.
				DataSet ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_kcjxgzltj_proc",parms);
				string filename="";
				bool b=saveDbf.Convert(ds);
				if(b)
				{
					filename = UrlBase +"/out/"+exportDir+"/kcjxks.dbf";
					// Opens the file in a new browser window by writing a script into the
					// response.
					Response.Write ("<script language=javascript>window.open('" + filename +"')</script>");
				}
				else
					PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
			}

		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Only the start term is required; the end term and department may stay empty.
			if(drpxq.SelectedValue.ToString()=="")
				PageCtrl.ShowMessage(this,"请选择开始学期！");
			else
				BindData();
		}

	}
}
