/*
 * Shows and edits the jxj_jcshjt_ydxx rows for one xh, taken from the "xh" query string that
 * jcshjt passes when it redirects here. The grid's edit, cancel, update and delete commands each
 * change the database or the edit state and then call BindData again. UpdateCommand updates the
 * row being edited when the grid is in edit mode and the event comes from a data row; in every
 * other case it inserts a new row. The tfyy dropdowns are filled from dm_jcshjttfyy in
 * ItemDataBound, and EditCommand sets their selection once binding is done.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using GmisData;

namespace Gmis.Scholarship
{
	/// <summary>
	/// jcshjt_ydxx 的摘要说明。
	/// </summary>
	public class jcshjt_ydxx : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置初始化页的用户代码
			if(!Page.IsPostBack)
			{
				// BindData calls Request.QueryString["xh"].ToString() directly, so it is called
				// only when that value is present and not empty.
				if(Nsoft.Common.PageBase.ts.IsNull(Request.QueryString["xh"],"").ToString()!="")BindData();
			}
		}
		#region DataBind
		private void  BindData()
		{
			#region sql
			// xm and tfyy are looked up by subqueries. tfyydm is also returned so that the edit
			// row can preselect its code in drptfyy1.
			string sqlstr="select id,xh,xm=(select xm from xj where xh=a.xh),tfsj,hfsj,bz,tfyydm,tfyy=(select tfmc from dm_jcshjttfyy where tfdm=a.tfyydm),";
			sqlstr=sqlstr+"bz from jxj_jcshjt_ydxx a ";
			
			sqlstr=sqlstr+" where a.xh=@xh order by a.id";
			#endregion
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sqlstr,new SqlParameter("@xh",Request.QueryString["xh"].ToString())).Tables[0].DefaultView;
			lblNum.Text="记录共有：("+dv.Count+")条";
			// The page index is read from the session key "cpxxdj1page", defaulting to 0; nothing
			// on this page writes that key.
			dgData.CurrentPageIndex=int.Parse(Nsoft.Common.PageBase.ts.IsNull(Session["cpxxdj1page"],"0").ToString());
			dgData.DataSource=dv;
			// If the stored index is past the last page, the bind is retried on the last page.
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
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
			this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region 数据表格CancelCommand事件
		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			this.dgData.EditItemIndex = -1;
			BindData();
		}
		#endregion
		#region 数据表格EditCommand事件
		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{

			// The grid is rebound so the edit template's controls exist. The selection is copied
			// afterwards because drptfyy1 only receives its items during that bind, in
			// dgData_ItemDataBound.
			this.dgData.EditItemIndex = e.Item.ItemIndex;			
			BindData();
			foreach(DataGridItem dgItem in this.dgData.Items)
			{
				DropDownList ddl1=(DropDownList)dgItem.FindControl("drptfyy1");
				Label lbl1=(Label)dgItem.FindControl("lbltfyydm");
				if(ddl1!=null && lbl1!=null)
					ddl1.SelectedValue=lbl1.Text;
			}
		}
		#endregion
		#region 数据表格UpdateCommand事件
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			TextBox txttfsj,txthfsj,txtbz;
			Label lblxh,lblid;
			DropDownList ddltfyydm;
			#region 公共赋值
			// In edit mode on a data row, the controls with the "1" suffix are used. Otherwise the
			// unsuffixed input controls and lblxh2 are used; lblid1 is looked up in both cases.
			if(this.dgData.EditItemIndex >=0 && e.Item.ItemIndex >=0)
			{
				if (e.Item.ItemIndex < 0 || e.Item.ItemIndex >= this.dgData.Items.Count)
					return;
				lblxh=(Label)e.Item.FindControl("lblxh1");
				txttfsj=(TextBox)e.Item.FindControl("txttfsj1");
				txthfsj=(TextBox)e.Item.FindControl("txthfsj1");
				txtbz=(TextBox)e.Item.FindControl("txtbz1");
				lblid=(Label)e.Item.FindControl("lblid1");
				ddltfyydm=(DropDownList)e.Item.FindControl("drptfyy1");
			}
			else
			{
				lblxh=(Label)e.Item.FindControl("lblxh2");
				txttfsj=(TextBox)e.Item.FindControl("txttfsj");
				txthfsj=(TextBox)e.Item.FindControl("txthfsj");
				txtbz=(TextBox)e.Item.FindControl("txtbz");
				lblid=(Label)e.Item.FindControl("lblid1");
				ddltfyydm=(DropDownList)e.Item.FindControl("drptfyy");
			}

			#endregion
			
			try
			{
				//更新
				string sqlstr;
				if(this.dgData.EditItemIndex >=0 && e.Item.ItemIndex >=0)
				{
				
					sqlstr="";
					// The update is limited by both the xh from the query string and the id from
					// lblid1.
					sqlstr="update jxj_jcshjt_ydxx set tfsj=@tfsj,tfyydm=@tfyydm,hfsj=@hfsj,bz=@bz where xh=@xh and id=@id";						
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sqlstr,
						new SqlParameter("@tfsj",txttfsj.Text.Trim()),
						new SqlParameter("@tfyydm",ddltfyydm.SelectedValue),
						new SqlParameter("@hfsj",txthfsj.Text.Trim()),
						new SqlParameter("@bz",txtbz.Text.Trim()),
						new SqlParameter("@xh",Request.QueryString["xh"].ToString()),
						new SqlParameter("@id",lblid.Text));
					
				}
				else
				{
					//添加
					sqlstr="";
					// No id is supplied, so the new row gets whatever id the database assigns.
					sqlstr="Insert jxj_jcshjt_ydxx (xh,tfsj,tfyydm,hfsj,bz) Values(@xh,@tfsj,@tfyydm,@hfsj,@bz)";
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sqlstr,
						new SqlParameter("@xh",Request.QueryString["xh"].ToString()),
						new SqlParameter("@tfsj",txttfsj.Text.Trim()),
						new SqlParameter("@tfyydm",ddltfyydm.SelectedValue),
						new SqlParameter("@hfsj",txthfsj.Text.Trim()),
						new SqlParameter("@bz",txtbz.Text.Trim()));
											
				}
			}
			catch(Exception  ex)
			{
				// On failure the method returns before leaving edit mode, so the row stays
				// editable with what was typed.
				Response.Write("<script language=javascript>alert('"+Nsoft.Common.PageBase.ts.StringToAlert(ex.Message)+"');</script>");
				return;
			}
			
			dgData.EditItemIndex=-1;
			BindData();
		}
		#endregion
		#region 数据表格DeleteCommand事件
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The delete uses only the id. The grid is rebound even after a failure, once the
			// error message has been queued.
			Label lblid=(Label)e.Item.FindControl("lblid1");
			string sqlstr="delete jxj_jcshjt_ydxx where id=@id";
			try
			{
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sqlstr,new SqlParameter("@id",lblid.Text));
			}
			catch(Exception err)
			{
				PageCtrl.ShowMessage(this,"操作出错，出错信息："+err.Message);
			}
			BindData();
		}
		#endregion
		#region 数据表格ItemCreated事件
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex >-1)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			LinkButton lb=(LinkButton)e.Item.FindControl("LinkButton1");//找到删除列
			if(lb!=null)
			{
				// If the user declines the confirm, the handler returns false and the click does
				// not post back, so DeleteCommand never runs.
				lb.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
			}
			
		}
		#endregion
		#region 数据表格ItemDataBound事件
		/// <summary>
		/// Runs for every item, header and footer included. FindControl returns null wherever a
		/// template lacks the control, so each guard acts only on items that have it. Each dropdown
		/// found runs its own query for the list of codes.
		/// </summary>
		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			#region 绑定下拉框
			DropDownList ddl=(DropDownList)e.Item.FindControl("drptfyy");
			DropDownList ddl1=(DropDownList)e.Item.FindControl("drptfyy1");
			Label lbldm=(Label)e.Item.FindControl("lbltfyydm");
			
			Label lblxm=(Label)e.Item.FindControl("lblxm2");
			if(lblxm!=null)
				lblxm.Text=SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xm from xj where xh=@xh",new SqlParameter("@xh",Request.QueryString["xh"].ToString())).ToString();
			if(ddl!=null)
			{
				ddl.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select tfdm,tfmc from dm_jcshjttfyy order by tfdm").Tables[0].DefaultView;
				ddl.DataTextField="tfmc";
				ddl.DataValueField="tfdm";
				ddl.DataBind();
			}
			if(ddl1!=null )
			{
				ddl1.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select tfdm,tfmc from dm_jcshjttfyy order by tfdm").Tables[0].DefaultView;
				ddl1.DataTextField="tfmc";
				ddl1.DataValueField="tfdm";
				ddl1.DataBind();
			}
			#endregion
		}
		#endregion
	}
}
