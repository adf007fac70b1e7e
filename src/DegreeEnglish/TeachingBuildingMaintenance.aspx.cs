/*
 * Maintains the teaching buildings in dm_jxl, each tied to a dm_xq entry through xqdm, in one
 * paged DataGrid. Grid commands change the edit row or the page stored in Session["page"], then
 * call BindData, which requeries and rebinds. Each bind fires ItemDataBound, which fills the
 * drop-downs from dm_xq, and EditCommand afterwards preselects the building's current xqdm.
 * Updates key on the code as it was before editing, so the code itself can be changed. Inserts
 * from the add row are refused when the code already exists.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.Adapters;
using System.Web.UI.WebControls.Adapters;
using System.Web.UI.HtmlControls;
using GmisData;//调自定义名字空间，此为访问数据库模块

namespace Gmis.DegreeEnglish
{
	public class TeachingBuildingMaintenance :Nsoft.Common.PageBase
	{
		protected Label lblNum;
		protected LinkButton cmdRefresh;
		protected HyperLink lnkExit;
		protected DataGrid dgData;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if ( !Page.IsPostBack ) 
				BindData();
		}
		/// <summary>
		/// The inner join drops any building whose xqdm has no matching dm_xq row, so such rows are
		/// neither counted nor shown. If the saved page index no longer exists, DataBind throws and
		/// the catch rebinds on the last page the grid reports. For example, a saved index of 4
		/// with three pages left becomes 2.
		/// </summary>
		private void BindData()
		{
			string sql;
			sql="select a.dm,a.xqdm,a.dmmc,b.dmmc xqmc from dm_jxl a,dm_xq b where a.xqdm=b.dm";
            DataSet ds0 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql);
			DataView dv=ds0.Tables[0].DefaultView;
			this.lblNum.Text="信息共有：("+dv.Count+")条";
			// Session["page"] is set by dgData_PageIndexChanged; int.Parse throws on text that is
			// not a whole number.
			this.dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["page"],"0" ).ToString());
			this.dgData.DataSource=dv;
			try
			{this.dgData.DataBind();}
			catch
			{dgData.CurrentPageIndex=dgData.PageCount-1;
			dgData.DataBind();}
		}
		#region 取消编辑/更新/删除/创建项...
		// 设置选中的行编辑模式为无
		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{		
			this.dgData.EditItemIndex=-1;  
			BindData();
		}
		// 设置选中的行编辑模式为编辑
		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{	
			// Order matters: BindData renders the edit row and fills drpxqbm1 through
			// dgData_ItemDataBound before the loop looks for it.
			this.dgData.EditItemIndex=e.Item.ItemIndex;
			BindData();
			DropDownList drpxqbm1;
			Label lblxqbm11;
			// Only the edit row has both drpxqbm1 and lblxqbm11. The option whose value matches
			// the trimmed label text, the building's current xqdm, becomes selected; without a
			// match the list keeps its default.
			foreach(DataGridItem dgi in this.dgData.Items)
			{
				drpxqbm1=(DropDownList)dgi.FindControl("drpxqbm1");if(drpxqbm1==null)continue;
				lblxqbm11=(Label)dgi.FindControl("lblxqbm11");if(lblxqbm11==null)continue;
				for(int j=0;j<drpxqbm1.Items.Count;j++)
				{if(drpxqbm1.Items[j].Value==lblxqbm11.Text.Trim())drpxqbm1.Items[j].Selected=true;}
			}
		}
		// 更新选中的数据
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			DropDownList drpxqbm1;
			TextBox txtjxlbm1;
			TextBox txtmc1;
			Label lbljxlbm1;
			// In edit mode the suffixed controls of the edited row are read. Otherwise the command
			// comes from the add row, whose controls have no suffix, and lbljxlbm1 is looked up
			// there as well.
			if(dgData.EditItemIndex>=0 && e.Item.ItemIndex>=0) //编辑模式
			{
				if(e.Item.ItemIndex<0||e.Item.ItemIndex>=dgData.Items.Count)
					return;		
				DataGridItem dgi=e.Item;
				drpxqbm1=(DropDownList)dgi.FindControl("drpxqbm1");
				txtjxlbm1=(TextBox)dgi.FindControl("txtjxlbm1");
				txtmc1=(TextBox)dgi.FindControl("txtmc1");
				lbljxlbm1=(Label)dgi.FindControl("lbljxlbm1");
			}
			else //普通模式
			{
				DataGridItem dgi=e.Item; 
				drpxqbm1=(DropDownList)dgi.FindControl("drpxqbm");//分层次类别码由DropDownList控件得到
				txtjxlbm1=(TextBox)dgi.FindControl("txtjxlbm");
				txtmc1=(TextBox)dgi.FindControl("txtmc");
				lbljxlbm1=(Label)dgi.FindControl("lbljxlbm1");
				// Only the add row checks that a code was entered; the name is checked for both
				// branches just below.
				if(txtjxlbm1.Text=="")
				{PageCtrl.ShowMessage(this,"教学楼编码不可为空!");return;}
			}
			if(txtmc1.Text=="")
			{PageCtrl.ShowMessage(this,"教学楼名称不可为空!");return;}
			try
			{
				if(dgData.EditItemIndex>=0 && e.Item.ItemIndex>=0)
				{
					// @olddm comes from the label holding the code before editing, so the where
					// clause still finds the row when dm itself is changed. The new xqdm comes
					// from the drop-down.
					string sql="update dm_jxl set dm=@dm,xqdm=@xqdm,dmmc=@dmmc where dm=@olddm";
                    SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql,
                        new SqlParameter("@dm", txtjxlbm1.Text),
                        new SqlParameter("@xqdm", drpxqbm1.SelectedValue),
                        new SqlParameter("@dmmc", txtmc1.Text),
                        new SqlParameter("@olddm", lbljxlbm1.Text));
					BindData();
				}
				else
				{
					// An insert first looks up the code, and any existing row stops it with a
					// message before any insert is attempted.
					DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "SELECT dm FROM dm_jxl Where dm=@dm",
						new SqlParameter("@dm", txtjxlbm1.Text)).Tables[0];
					if (dt.Rows.Count>0)
					{
						PageCtrl.ShowMessage(this,"教学楼编码不可重复，请确定后输入!");
						return;
					} 
					string sql1="Insert dm_jxl(dm,xqdm,dmmc) Values(@dm,"+
						"@xqdm,@dmmc)";
                    SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql1,
                        new SqlParameter("@dm", txtjxlbm1.Text),
                        new SqlParameter("@xqdm", drpxqbm1.SelectedValue),
                        new SqlParameter("@dmmc", txtmc1.Text));
					// This bind still reflects the grid's current edit state; the reset and bind
					// after the try follow on success.
					BindData();
				}
			}
			catch(Exception ex)
			{
				// Any exception's message is shown directly, and the return skips the reset below,
				// so an edited row stays in edit mode.
				PageCtrl.ShowMessage(this,ex.Message );
				return;
			}
			// Reached only on success; the earlier BindData still had the edit row, so this second
			// bind returns the grid to display mode.
			dgData.EditItemIndex=-1;
			BindData();
		}
		
		// 删除选中的行数据
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			DataGridItem dgi=e.Item; 
			// The code to delete is read from lbljxlbm1 in the clicked row; exceptions from the
			// delete are not caught here.
			Label lblxqbm1=(Label)dgi.FindControl("lbljxlbm1");
			string sql="delete dm_jxl where dm=@dm";
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql,
                new SqlParameter("@dm", lblxqbm1.Text));
			BindData();
		}
		#endregion 取消编辑/更新/删除/创建项...
		// 删除前提示
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Only data rows, which have a non-negative ItemIndex, get the hover colours.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			LinkButton lbklDel=(LinkButton)e.Item.FindControl("LinkButton1");
			// Cancelling the confirm box stops the postback, so no DeleteCommand reaches the
			// server.
			if(lbklDel!=null)lbklDel.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')"); 
		}
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Saved in session so later rebinds and a refresh open on the same page.
			this.Session["page"]=e.NewPageIndex;
			BindData();
		}
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches every handler before the page raises Load and the grid's
		/// postback events.
		/// </summary>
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
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
			this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		/// <summary>
		/// Called for each item during DataBind. The add row's drpxqbm and the edit row's drpxqbm1
		/// are each filled from a separate query of dm_xq, showing dmmc and using dm as the value
		/// that the update and insert store as xqdm.
		/// </summary>
		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			DropDownList lbxqbm=null;
			DropDownList lbxqbm1=null;
			lbxqbm=(DropDownList)e.Item.FindControl("drpxqbm");//分层次类别码由DropDownList控件得到
			lbxqbm1=(DropDownList)e.Item.FindControl("drpxqbm1");//分层次类别码由DropDownList控件得到
			if(lbxqbm!=null)
			{
                lbxqbm.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from dm_xq");
				lbxqbm.DataTextField="dmmc";
				lbxqbm.DataValueField="dm";
				lbxqbm.DataBind();
			}
			if(lbxqbm1!=null)
			{
                lbxqbm1.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from dm_xq");
				lbxqbm1.DataTextField="dmmc";
				lbxqbm1.DataValueField="dm";
				lbxqbm1.DataBind();
			}
		}

		//刷新button执行此方法
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Sends the browser to this page's path with a plain GET, so the grid is rebuilt from
			// scratch, keeping only Session["page"].
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		} 
	}
}
