/*
 * Lists, pages, edits, adds and deletes the rows of the py_kcjc table (name, sort order, time
 * flag, start and end time) in a single DataGrid. Every grid event changes some state first: the
 * edit row, the stored page, or the table itself. It then calls BindData, which reloads the table
 * and the count and restores the page. The current page number lives in Session["page"], so it
 * survives postbacks and edits. Add and edit both go through the grid's Update command, which
 * tells them apart by EditItemIndex.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;
using LogicLayer;

namespace Gmis.Scheduling
{
	/// <summary>
	/// 课程节次维护页面。
	/// </summary>
	public class CourseSections : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		

		#region "窗体初始化事件"
		/// <summary>
		/// Binding happens only on the first request; on postbacks the grid is rebuilt from view
		/// state, and each event handler calls BindData itself after changing its state.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				BindData();
			}
		}

		private void BindData()
		{
			string strSql="select id,mc,sortid,sjbz,btime,etime from py_kcjc";
			DataView dvDataBind = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, strSql).Tables[0].DefaultView; 
			// The total comes from a separate count query, not from the DataView, so it reflects
			// the table at the moment of that second query.
			lblNum.Text="课程节次共有：(" + SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select count(*) from py_kcjc") +")条";
			// Restores the page index stored by dgData_PageIndexChanged, so edits, deletes and
			// refreshes keep the user on the page they were viewing.
			dgData.CurrentPageIndex = int.Parse(ts.IsNull(this.Session["page"],"0")+"");
			dgData.DataSource=dvDataBind;
			// When the stored page no longer exists, for example index 2 after deletes shrink the
			// grid to two pages, DataBind throws and the retry binds the last page;
			// Session["page"] itself is not updated here.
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
		#region 数据表格的相关事件
		//取消编辑触发的事件
		private void dgData_CancelCommand(object source, DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex=-1;
			BindData();
		}
		//编辑行触发的事件
		private void dgData_EditCommand(object source, DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex=e.Item.ItemIndex;
			BindData();
		
		}
		//更新行触发的事件
		private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
		{
			Label lblID;
			TextBox txt_mc,txt_xh,txt_bz,txtbatime,txtbatime1;

			// A non-negative EditItemIndex means an existing row is open for editing. Otherwise
			// the Update command came from the add row, whose controls use the same names without
			// the "1" suffix.
			if(dgData.EditItemIndex>=0)	//编辑
			{
				// Guards against an item index that no longer matches the rebuilt grid items.
				if (e.Item.ItemIndex < 0 || e.Item.ItemIndex >= dgData.Items.Count)
					return;
				
				lblID= (Label)e.Item.FindControl("lblid1");
				txt_mc= (TextBox)e.Item.FindControl("txtmc1");
				txt_xh= (TextBox)e.Item.FindControl("txtxh1");
				txt_bz= (TextBox)e.Item.FindControl("txtsjbz1");
				txtbatime=(TextBox)e.Item.FindControl("txtbtime1");
				txtbatime1= (TextBox)e.Item.FindControl("txtetime1");
			}
			else	//增加
			{
				lblID= (Label)e.Item.FindControl("lblid");
				txt_mc= (TextBox)e.Item.FindControl("txtmc");
				txt_xh= (TextBox)e.Item.FindControl("txtxh");
				txt_bz= (TextBox)e.Item.FindControl("txtsjbz");
				txtbatime=(TextBox)e.Item.FindControl("txtbtime");
				txtbatime1= (TextBox)e.Item.FindControl("txtetime");
			}

			// Only the name is checked; the other fields go to the database as text and any
			// conversion failure surfaces in the catch below.
			if(txt_mc.Text=="")
				Response.Write("<script language=javascript>alert('名称不可为空!');</script>");
			else
			{
				try
				{	
					string strSql;
					if(dgData.EditItemIndex>=0)	//编辑
					{	
						strSql="update py_kcjc set mc=@mc,sortid=@sortid,sjbz=@sjbz,btime=@btime,etime=@etime where id=@id"; 
						SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strSql,new SqlParameter("@mc",txt_mc.Text),new SqlParameter("@sortid",txt_xh.Text),new SqlParameter("@sjbz",txt_bz.Text),new SqlParameter("@btime",txtbatime.Text),new SqlParameter("@etime",txtbatime1.Text),new SqlParameter("@id",lblID.Text));
					}
					else
					{
						strSql="insert py_kcjc (mc,sortid,sjbz,btime,etime)values(@mc,@sortid,@sjbz,@btime,@etime)"; 
						SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strSql,new SqlParameter("@mc",txt_mc.Text),new SqlParameter("@sortid",txt_xh.Text),new SqlParameter("@sjbz",txt_bz.Text),new SqlParameter("@btime",txtbatime.Text),new SqlParameter("@etime",txtbatime1.Text));
					}
				}
				catch (Exception err)
				{
					// On failure the method returns before resetting EditItemIndex, so the edit
					// row stays open with the user's input.
					Response.Write("<script language=javascript>alert('" + ts.StringToAlert(err.Message) + "');</script>");
					return;
				}
				// Only after a successful write is edit mode left and the grid reloaded to show
				// the change.
				dgData.EditItemIndex=-1;
				BindData();
			}
		}
		//删除行触发的事件
		private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
		{
			// The delete button's row exposes its key through a label named "lblid"; the command
			// is parameterized by that id.
			Label lblid = (Label)e.Item.FindControl("lblid");
			string strSql="delete py_kcjc where id=@id"; 
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text, strSql,new SqlParameter("@id",lblid.Text));
			BindData();
		}
		
		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// Header, footer and pager items have a negative ItemIndex, so only data rows get the
			// hover highlight.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			// The confirm result is returned from onclick, so choosing Cancel stops the delete
			// postback; rows without this button are skipped by the null check.
			LinkButton mydel=(LinkButton)e.Item.FindControl("LinkButton1");
			if(mydel!=null)
				mydel.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}

		#endregion
		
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
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.CancelCommand += new DataGridCommandEventHandler(this.dgData_CancelCommand);
			this.dgData.EditCommand += new DataGridCommandEventHandler(this.dgData_EditCommand);
			this.dgData.UpdateCommand += new DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new DataGridCommandEventHandler(this.dgData_DeleteCommand);

			this.Load += new EventHandler(this.Page_Load);


		}

		//设置datagrid当前页
		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// The new index is saved in session before binding, because BindData reads the page
			// from there rather than from the event.
			this.Session["page"]=e.NewPageIndex;
			BindData();
		}	

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}
	}
}
