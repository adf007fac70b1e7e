/*
 * Lets a user pick a department and a year, lists the p_pyywftj_proc result for them in a paged
 * grid, exports it as a dbf file or hands checked rows to py_ywfbztjdy for printing. The
 * department list is filled once on first load. Query, export and print all read txtnd and drpyx,
 * so they work on the same selection; printing passes it on through session keys.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using System.Data.SqlClient;

namespace Gmis.Scheduling
{
	/// <summary>
	/// 研究生培养管理
	/// 功能：导师培养业务费统计
	/// </summary>
	public class py_ywfbztj : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.TextBox txtnd;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Data.DataTable dt;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{
				BindYx();
			}
		}

		/// <summary>
		/// When the session department is set, only py_xs rows whose xsbh matches it with LIKE are
		/// listed and no blank entry is added, holding the user to that scope; when it is empty
		/// every row is listed and an empty-valued prompt goes first, which later queries treat as
		/// "%".
		/// </summary>
		private void BindYx()
		{
			string sql=" select * from py_xs where 1=1 ";
			SqlParameter[] parameters = { new SqlParameter("@yx",SqlDbType.NVarChar) };
			parameters[0].Value=this.Session["Gmis_LoginUserYx"].ToString();
			if(this.Session["Gmis_LoginUserYx"].ToString()!="")
			{
				sql+=" and xsbh like @yx ";
			}
			sql+=" order by xsbh";
			this.drpyx.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql,parameters).Tables[0].DefaultView;
			this.drpyx.DataTextField="xsmc";
			this.drpyx.DataValueField="xsbh";
			this.drpyx.DataBind();
			if(this.Session["Gmis_LoginUserYx"].ToString()=="")
				drpyx.Items.Insert(0,new ListItem("--请选择--",""));
		}

		private void BindData()
		{
			SqlParameter[] parameters = {  
											new SqlParameter("@nd",SqlDbType.NVarChar),
											new SqlParameter("@yxsh",SqlDbType.NVarChar),
											new SqlParameter("@dsbh",SqlDbType.NVarChar)
										};
			
			parameters[0].Value=this.txtnd.Text.Trim();
			if(this.drpyx.SelectedValue!="")
				parameters[1].Value=this.drpyx.SelectedValue;
			else
				parameters[1].Value="%";
			parameters[2].Value="%";
			dt = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_pyywftj_proc",parameters).Tables[0];
			this.lblNum.Text="信息列表（共："+dt.Rows.Count.ToString()+"条记录）";
			this.dgData.DataSource=dt.DefaultView;
			// DataBind throws when CurrentPageIndex is past the last page, as after a smaller
			// result than before; the retry binds the last page.
			try
			{
				this.dgData.DataBind();
			}
			catch
			{
				this.dgData.CurrentPageIndex = this.dgData.PageCount-1;
				this.dgData.DataBind();
			}
		}

		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		/// <summary>
		/// Runs the same query as BindData and writes it to pyywf.dbf in a new folder of its own
		/// under out, so exports do not share a file.
		/// </summary>
		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			string exportDir = Guid.NewGuid().ToString("N");
			System.IO.Directory.CreateDirectory(Server.MapPath("../out/" + exportDir + "/"));
			LogicLayer.DbFileMapDataSet xls=new LogicLayer.DbFileMapDataSet(Server.MapPath("../out/" + exportDir + "/"),"pyywf",LogicLayer.DbFileMapDataSet.TableType.Dbf);
			SqlParameter[] parameters = {  
											new SqlParameter("@nd",SqlDbType.NVarChar),
											new SqlParameter("@yxsh",SqlDbType.NVarChar),
											new SqlParameter("@dsbh",SqlDbType.NVarChar)
										};
			
			parameters[0].Value=this.txtnd.Text.Trim();
			if(this.drpyx.SelectedValue!="")
				parameters[1].Value=this.drpyx.SelectedValue;
			else
				parameters[1].Value="%";
			parameters[2].Value="%";
			DataSet ds = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_pyywftj_proc",parameters);
			string url="";
			// A failed conversion shows a message; on success a script in the response opens the
			// file.
			if(xls.Convert(ds))
			{
				url=Nsoft.Common.PageBase.UrlBase + "/out/" + exportDir + "/pyywf.dbf";
				Response.Write("<script language=javascript>window.open('" + url + "')</script>");
			}
			else
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// int.Parse only checks the year: empty, non-numeric or out-of-range text gives a
			// message and no query; the procedure still gets the text, not the number.
			try
			{
				int nd = int.Parse(txtnd.Text.Trim());
			}
			catch
			{
				PageCtrl.ShowMessage(this,"请输入正确的年度格式 如：2005");
				return;
			}
			this.BindData();
		}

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
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void linkPrint_Click(object sender, System.EventArgs e)
		{
			// py_ywfbztjdy reads yx_ywf, nd_ywf and dsywf and then removes them, so each print
			// must set all three afresh.
			if(this.drpyx.SelectedValue!="")
				this.Session["yx_ywf"]=this.drpyx.SelectedValue;
			else
				this.Session["yx_ywf"]="%";
			this.Session["nd_ywf"]=this.txtnd.Text.Trim();
			// An empty result means no row is checked; otherwise the IDs are stored for the print
			// page, which splits them on commas.
			string djid = PageCtrl.GetChkID(this.dgData);
			if(djid=="")
				PageCtrl.ShowMessage(this,"请选择要打印的导师!");
			else
			{
				this.Session["dsywf"]=djid;
				this.Page.RegisterStartupScript("1","<script language=javascript>window.open('py_ywfbztjdy.aspx')</script>");
			}
		}
	}
}
