/*
 * Maintains the invigilator records in dm_jkry through one paged DataGrid, showing each record's
 * unit name looked up from dm_xndw by its xndm code. Each command handler adjusts grid state and
 * calls BindData, which reruns the query and rebinds. Every bind fires ItemDataBound, which fills
 * the unit drop-downs from dm_xndw, and EditCommand then preselects the current unit in the edit
 * row. Updates and deletes identify a record by id, and new records are inserted through the add
 * row's UpdateCommand. The page index is kept in Session["page"], the key the other two
 * maintenance pages here also use.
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
	public class InvigilatorMaintenance :Nsoft.Common.PageBase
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
		/// The subquery yields null for dwmc when no unit has the record's xndm, and the whole
		/// query fails if more than one dm_xndw row matches. A saved page index past the last page
		/// makes DataBind throw, and the catch then binds the last page the grid reports. For
		/// example, a saved index of 3 with only pages 0 to 2 left becomes 2.
		/// </summary>
		private void BindData()
		{
			string sql;
			sql="select xndm,dwmc=(select dmmc from dm_xndw where dm=xndm),xm,id,bz from dm_jkry";
            DataSet ds0 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql);
			DataView dv=ds0.Tables[0].DefaultView;
            this.lblNum.Text = "信息共有：(" + dv.Count + ")条";
			// Session["page"] comes from dgData_PageIndexChanged; a value that is not a whole
			// number makes int.Parse throw.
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
			// BindData must run first: it renders the edit row and, through dgData_ItemDataBound,
			// fills drpxndw1, which the loop below then searches.
			this.dgData.EditItemIndex=e.Item.ItemIndex;
			BindData();
			DropDownList drpxndw1;
			Label lblxndm11;
			// Only the row in edit mode has both drpxndw1 and lblxndm11, so other rows are
			// skipped. The entry whose value equals the trimmed label text, the record's current
			// unit code, is marked selected. With no match, the list keeps its default selection.
			foreach(DataGridItem dgi in this.dgData.Items)
			{
				drpxndw1=(DropDownList)dgi.FindControl("drpxndw1");if(drpxndw1==null)continue;
				lblxndm11=(Label)dgi.FindControl("lblxndm11");if(lblxndm11==null)continue;
				for(int j=0;j<drpxndw1.Items.Count;j++)
				{if(drpxndw1.Items[j].Value==lblxndm11.Text.Trim())drpxndw1.Items[j].Selected=true;}
			}
		}
		// 更新选中的数据
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			DropDownList drpxndw1;
			TextBox txtxm1;
			TextBox txtbz1;
			Label lblid;
			// From the row in edit mode, the edit template controls (suffix 1) are read. Otherwise
			// the command comes from the add row, whose controls have no suffix.
			if(dgData.EditItemIndex>=0 && e.Item.ItemIndex>=0) //编辑模式
			{
				if(e.Item.ItemIndex<0||e.Item.ItemIndex>=dgData.Items.Count)
					return;		
				DataGridItem dgi=e.Item;
				drpxndw1=(DropDownList)dgi.FindControl("drpxndw1");
				txtxm1=(TextBox)dgi.FindControl("txtxm1");
				txtbz1=(TextBox)dgi.FindControl("txtbz1");
				lblid=(Label)dgi.FindControl("lblid");
			}
			else //普通模式
			{
				DataGridItem dgi=e.Item; 
				drpxndw1=(DropDownList)dgi.FindControl("drpxndw");//分层次类别码由DropDownList控件得到
				txtxm1=(TextBox)dgi.FindControl("txtxm");
				txtbz1=(TextBox)dgi.FindControl("txtbz");
				lblid=(Label)dgi.FindControl("lblid");
			}
			try
			{
				// The name check is inside the try and returns before any database call, leaving
				// the row as it was.
				if(txtxm1.Text=="")
				{PageCtrl.ShowMessage(this,"监考人员不可为空!");return;}
				if(dgData.EditItemIndex>=0 && e.Item.ItemIndex>=0)
				{
					// The update keys on the lblid label, so xndm, xm and bz can all change; the
					// unit is taken from the drop-down's selected value.
					string sql="update dm_jkry set xndm=@xndm,xm=@xm,bz=@bz where id=@id";
                    SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql,
                        new SqlParameter("@xndm", drpxndw1.SelectedValue),
                        new SqlParameter("@xm", txtxm1.Text),
                        new SqlParameter("@bz", txtbz1.Text),
                        new SqlParameter("@id", lblid.Text));
					BindData();
				}
				else
				{
					// With no column list, the four values fill dm_jkry's columns by position,
					// with the literal '0' third. A change to the table's column order changes
					// where each value lands.
					string sql="Insert dm_jkry select @xndm,"+
						"@xm,'0',@bz";
                    SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql,
                        new SqlParameter("@xndm", drpxndw1.SelectedValue),
                        new SqlParameter("@xm", txtxm1.Text),
                        new SqlParameter("@bz", txtbz1.Text));
					// This bind still shows the grid's current edit state; the bind after the try
					// follows the reset to display mode.
					BindData();
 				}
			}
			catch(Exception ex)
			{
				// The database error text is shown as is, and the return skips the reset below, so
				// an edited row stays in edit mode.
				PageCtrl.ShowMessage(this,ex.Message );
				return;
			}
			// Reached only when no exception occurred; the grid is bound again, now with no row in
			// edit mode.
			dgData.EditItemIndex=-1;
			BindData();
		}
		
		// 删除选中的行数据
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			DataGridItem dgi=e.Item; 
			// The id comes from the clicked row's lblid label. Exceptions from the delete are not
			// caught here, so they leave this handler.
			Label lblxbm1=(Label)dgi.FindControl("lblid");
			string sql="delete dm_jkry where id=@id";
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql,
                new SqlParameter("@id", lblxbm1.Text));
			BindData();
		}
		#endregion 取消编辑/更新/删除/创建项...
		// 删除前提示
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have a negative ItemIndex, so only data rows get the
			// hover colours.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			LinkButton lbklDel=(LinkButton)e.Item.FindControl("LinkButton1");
			// A false result from confirm stops the postback, so DeleteCommand fires only after
			// the user agrees.
			if(lbklDel!=null)lbklDel.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')"); 
		}
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Stored in session so the page is restored on each BindData and after a refresh.
			this.Session["page"]=e.NewPageIndex;
			BindData();
		}
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches the Load and grid handlers before the page raises those
		/// events.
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
		/// Runs once for each grid item during DataBind. Each item holding drpxndw or drpxndw1 gets
		/// a fresh query of dm_xndw, shown by dmmc with dm as the value, so one bind can query that
		/// table more than once.
		/// </summary>
		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			DropDownList lbxndw=null;
			DropDownList lbxndw1=null;
			lbxndw=(DropDownList)e.Item.FindControl("drpxndw");//分层次类别码由DropDownList控件得到
			lbxndw1=(DropDownList)e.Item.FindControl("drpxndw1");//分层次类别码由DropDownList控件得到
			if(lbxndw!=null)
			{
                lbxndw.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from dm_xndw");
				lbxndw.DataTextField="dmmc";
				lbxndw.DataValueField="dm";
				lbxndw.DataBind();
			}
			if(lbxndw1!=null)
			{
                lbxndw1.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from dm_xndw");
				lbxndw1.DataTextField="dmmc";
				lbxndw1.DataValueField="dm";
				lbxndw1.DataBind();
			}
		}

		//刷新button执行此方法
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Reloads the page with a plain GET, so Page_Load binds again without postback state,
			// while Session["page"] persists.
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		} 
	}
}
