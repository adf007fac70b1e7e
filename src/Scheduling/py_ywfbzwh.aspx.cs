/*
 * Lists each category code mldm from xk_ml that begins some zydm in py_zy, with its ywfbz and
 * xwdbz from py_pyywf, or 0 where none is stored, in a grid whose values can be edited and saved
 * back. BindSql is the one query shared by display and dbf export. The sort order lives in session
 * key py_ywfbzwhsort, so it survives postbacks and is applied each time BindData runs.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using GmisData;

namespace Gmis.Scheduling
{
	public class py_ywfbzwh : System.Web.UI.Page
	{
		protected Nsoft.Common.Tools ts=new Nsoft.Common.Tools();
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton Linkbutton2;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;		
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{
				this.BindData();
			}
		}

		/// <summary>
		/// The count is taken before sorting; the sort string from session, empty on first load,
		/// goes straight into DataView.Sort. A DataBind failure from a page index past the end is
		/// retried on the last page.
		/// </summary>
		private void BindData()
		{
			DataView theView = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BindSql()).Tables[0].DefaultView;
			this.lblNum.Text="共计（" + theView.Count.ToString() + "）条记录";
			theView.Sort=this.ts.IsNull(this.Session["py_ywfbzwhsort"],"").ToString();
			
			this.dgData.DataSource = theView;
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

		private string BindSql()
		{
			string sql="select a.mldm,a.mlmc,isnull(b.ywfbz,0) ywfbz,isnull(b.xwdbz,0) xwdbz  from xk_ml a";
			sql=sql+ " left join py_pyywf b on a.mldm=b.mldm ";
			sql=sql+ "where  a.mldm in (select distinct left(zydm,2) as mldm  from py_zy )";
			return sql;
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
			this.Linkbutton2.Click += new System.EventHandler(this.Linkbutton2_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// ItemIndex is -1 for header, footer and pager, so only data rows get the hover colour.
		/// </summary>
		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		/// <summary>
		/// Clicking the same column twice turns "mldm" into "mldm desc"; a third click no longer
		/// matches and sets "mldm" again, so the order alternates.
		/// </summary>
		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			if(this.ts.IsNull(this.Session["py_ywfbzwhsort"],"").ToString()==e.SortExpression)
				this.Session["py_ywfbzwhsort"]=e.SortExpression + " desc";
			else
				this.Session["py_ywfbzwhsort"]=e.SortExpression;
			this.BindData();
		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			string exportDir = Guid.NewGuid().ToString("N");
			System.IO.Directory.CreateDirectory(Server.MapPath("../out/" + exportDir + "/"));
			LogicLayer.DbFileMapDataSet xls=new LogicLayer.DbFileMapDataSet(Server.MapPath("../out/" + exportDir + "/"),"ywfxx",LogicLayer.DbFileMapDataSet.TableType.Dbf);
			DataSet ds = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BindSql());
			string url="";
			if(xls.Convert(ds))
			{
				url=Nsoft.Common.PageBase.UrlBase + "/out/" + exportDir + "/ywfxx.dbf";
				Response.Write("<script language=javascript>window.open('" + url + "')</script>");
			}
			else
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
		}

		/// <summary>
		/// Each row is saved by deleting its mldm and inserting the edited values in one batch, so
		/// py_pyywf ends with one row per saved code and a code with no stored row is added the
		/// same way. The code comes from the first cell's text and both values are passed as text;
		/// rows lacking either text box are skipped.
		/// </summary>
		private void Linkbutton2_Click(object sender, System.EventArgs e)
		{
			foreach(DataGridItem dr in this.dgData.Items)
			{
				TextBox txtywf=(TextBox)dr.FindControl("txtywf");
				TextBox txtxwd=(TextBox)dr.FindControl("txtxwd");
				if(txtywf!=null && txtxwd!=null)
				{
					string sql=" delete from py_pyywf where mldm=@mldm";
						sql=sql + " insert into py_pyywf(mldm,ywfbz,xwdbz) ";
						sql=sql + " select @mldm,@ywfbz,@xwdbz ";
					SqlParameter[] parameters = {
													new SqlParameter("@mldm",SqlDbType.NVarChar),
													new SqlParameter("@ywfbz",SqlDbType.NVarChar),
													new SqlParameter("@xwdbz",SqlDbType.NVarChar)
												};
					parameters[0].Value=dr.Cells[0].Text;
					parameters[1].Value=txtywf.Text;
					parameters[2].Value=txtxwd.Text;
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sql,parameters);
				}
			}
			PageCtrl.ShowMessage(this,"保存成功！");
		}




	}
}
