/*
 * Looks up the xj record whose xh is typed into txtxh and lets the user change its zzmmm value
 * from a dropdown filled from dm_zzmm. cmdQuery_ServerClick shows the xm for that xh and calls
 * BindData. During binding, dgData_ItemDataBound fills each row's dropdown. BindData then
 * preselects the item matching the row's lblzzmm text. Linkbutton2_Click writes every row's
 * selected value back to xj inside one transaction and then rebinds.
 */
namespace Gmis.StudentRecords
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Belbedor.Common;
	using LogicLayer;
	using GmisData;

	/// <summary>
	///		PoliticalStatusPage 的摘要说明。
	/// </summary>
	public class PoliticalStatusPage : Belbedor.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton Linkbutton2;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.TextBox txtxh;
		protected System.Web.UI.WebControls.Label lblcjv;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.Label lblxm;
		protected System.Web.UI.WebControls.Label lblcj;


		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack) BindData();		
		}

		private void BindData()
		{            
			// 取得数据
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,this.BuildSQL()).Tables[0].DefaultView; 
			this.lblNum.Text="(共:" +  dv.Table.Rows.Count.ToString() + "人)" ; 
			// Session["page"] is read here but never written by this page; the value comes from
			// the same key the other list pages set.
			dgData.CurrentPageIndex =int.Parse(ts.IsNull(this.Session["page"],"0").ToString());
			dv.Sort=ts.IsNull(this.Session["cjlrbjsort"],"").ToString();
		
			this.dgData.DataSource =dv;	
			this.dgData.PageSize=System.Int32.Parse(sPageSize); 
			try
			{  
				this.dgData.DataBind();
			}
			catch 
			{
				// An out-of-range stored page index makes DataBind throw, and the retry binds the
				// last page instead.
				this.dgData.CurrentPageIndex =this.dgData.PageCount-1; 
				this.dgData.DataBind();							 
			}
			// This loop must run after DataBind, because the dropdowns only receive their items in
			// dgData_ItemDataBound during binding.
			DropDownList ddl;
			foreach(DataGridItem dgi in this.dgData.Items)
			{
				try
				{
					ddl=((DropDownList)dgi.FindControl("drozzmm"));
					Label lbl=((Label)dgi.FindControl("lblzzmm"));
					if (ddl!=null && lbl!=null)
					{
						// The comparison is against Value, which is zzmmm from dm_zzmm, so lblzzmm
						// must hold that code and not the display text.
						for (int i=0;i<ddl.Items.Count;i++)
							if (ddl.Items[i].Value==lbl.Text)
								ddl.Items[i].Selected=true;
					}
				}
				catch(Exception ex)
				{
					// Errors are caught per row, so one failing row shows its message and the loop
					// goes on to the next.
					PageCtrl.ShowMessage(this,"分配出错，请与管理员联系" + ex.Message);
				}
			}
		}

		public string BuildSQL()
		{	
			string SQL;
			// zymc is looked up in v_zy by the first character of xsfl joined to zydm. For
			// example, xsfl "2" and zydm "0801" give id "20801".
			SQL="select a.xh,a.xm,b.xsmc,zymc=(select zymc from v_zy where id=left(a.xsfl,1)+a.zydm ),a.zzmmm,c.zzmm from xj a left join py_xs b on a.yxsh=xsbh";
			SQL = SQL + " left join dm_zzmm c on a.zzmmm=c.zzmmm where 1=1";
			
			// An exact xh match with quotes doubled, so only rows for that one value are listed.
			SQL= SQL + " and a.xh='" + txtxh.Text.Replace("'","''") + "'";
			return SQL + " order by a.xh";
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
			this.Linkbutton2.Click += new System.EventHandler(this.Linkbutton2_Click);
			this.dgData.ItemCreated +=new DataGridItemEventHandler(this.dgData_ItemCreated);  
			this.dgData.ItemDataBound +=new DataGridItemEventHandler(this.dgData_ItemDataBound);  
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			this.BindData();	
		}


		/// <summary>
		/// dgData_ItemCreated HandleEvent
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// ItemIndex is -1 for header and footer items, so only data rows get the hover
			// attributes.
			if (e.Item.ItemIndex > -1)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The name label is filled by a separate scalar query before rebinding, using the same
			// quote doubling as BuildSQL.
			this.lblxm.Text ="姓名：" +  ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xm from xj where xh='" + this.txtxh.Text.Replace("'","''") + "'"),"");
			this.BindData();
		}

		private void Linkbutton2_Click(object sender, System.EventArgs e)
		{
			py_cjDetails cjdetails=new py_cjDetails();
			Grade cj=new Grade();
			int i=0;
			string BJDM=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select termcode,termName from py_tabterm where currentxq=1"),"").ToString();
		
			// All updates share one connection and one transaction. If any row fails, Rollback
			// undoes the rows already updated. The finally block closes the connection on both
			// paths.
			System.Data.SqlClient.SqlConnection con=new System.Data.SqlClient.SqlConnection(DbConfig.GetSetting());
			con.Open();
			System.Data.SqlClient.SqlTransaction sqlTransaction=con.BeginTransaction();
			try
			{
				for (;i < dgData.Items.Count;i++)
				{  
					DropDownList drozzmm=((DropDownList)this.dgData.Items[i].FindControl("drozzmm"));
					// The xh for each row is read from Cells[0], so the first grid column must
					// stay the xh field.
					string sql="update xj set zzmmm='" + drozzmm.SelectedValue.Replace("'","''") + "' where xh='" + this.dgData.Items[i].Cells[0].Text.Replace("'","''") + "' ";
					SqlData.ExecuteNonQuery(sqlTransaction,CommandType.Text,sql);
				}
				sqlTransaction.Commit();
				PageCtrl.ShowMessage(this,"保存成功");
				// Rebinding after the commit reloads zzmmm, so the dropdowns show what was saved.
				BindData(); 
			}
			catch(Exception ex)
			{
				sqlTransaction.Rollback();
				PageCtrl.ShowMessage(this,"保存出错!错误信息:" + ex.Message );
			}
			finally
			{
				con.Close();
			}
		
		}
		/// <summary>
		/// dgData_ItemDataBound HandleEvent
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			// FindControl returns null for header and footer items, which skips them. Each data
			// row runs its own dm_zzmm query to fill its list.
			DropDownList drozzmm=((DropDownList)e.Item.FindControl("drozzmm"));
			if ( drozzmm!=null)
			{
				drozzmm.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_zzmm");
				drozzmm.DataTextField ="zzmm";
				drozzmm.DataValueField="zzmmm";
				drozzmm.DataBind();   
			}
			
		}
	}
}
