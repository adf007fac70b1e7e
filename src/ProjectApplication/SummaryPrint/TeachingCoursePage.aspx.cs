/*
 * Maintains the course rows in xk_ssdssqb_zjkc for the applicant whose userid is in
 * Session["ssdssqbuserid"]. The Action query string picks which tab strip is shown. The grid's
 * Edit, Cancel, Update and Delete commands each change the rows through the LogicLayer class and
 * then rebind; Update also adds a row when no grid row is being edited. Exit removes the session
 * key and leaves the page.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Gmis.DisciplineBuild.TutorInfo;

namespace Gmis.ProjectApplication.SummaryPrint
{
	/// <summary>
	/// TeachingCoursePage 的摘要说明。
	/// </summary>
	public class TeachingCoursePage : Belbedor.Common.PageBase
	{
		protected System.Web.UI.WebControls.ImageButton cmdExit;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected Gmis.ProjectApplication.SummaryPrint.ssdssqbTab SsdssqbTab1;
		protected Gmis.DisciplineBuild.TutorInfo.BasicInfoTab SsdsjbxxTab1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			//在此处放置用户代码以初始化页面
			PageCtrl.EnterCtrl(this,ts.IsNull(Request.QueryString["Action"],"").ToString());
			// "view" is matched case-insensitively; this runs on every request, postbacks
			// included.
			if (ts.IsNull(Request.QueryString["Action"],"").ToString().ToLower()=="view") 
			{
				SsdssqbTab1.Visible=false;
				SsdsjbxxTab1.Visible=true;
				SsdsjbxxTab1.SetHotTab(10);
			}
			else 
				SsdssqbTab1.SetHotTab(9);

		
			// Later rebinds come from the command handlers, each of which calls BindData itself.
			if(!this.Page.IsPostBack)
				BindData();
		}

		#region Web Form Designer generated code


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
			this.dgData.ItemCreated+=new DataGridItemEventHandler(dgData_ItemCreated);
			this.dgData.CancelCommand += new DataGridCommandEventHandler(dgData_CancelCommand);
			this.dgData.EditCommand += new DataGridCommandEventHandler(dgData_EditCommand);
			this.dgData.UpdateCommand += new DataGridCommandEventHandler(dgData_UpdateCommand);
			this.dgData.DeleteCommand += new DataGridCommandEventHandler(dgData_DeleteCommand);
			this.cmdExit.Click += new System.Web.UI.ImageClickEventHandler(this.cmdExit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion


		/// <summary>===========================================================
		/// BindData:绑定数据
		/// ===========================================================
		/// </summary>
		/// <returns>void</returns>
		private void BindData()
		{            
			// A missing session value is queried as an empty userid.
			dgData.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from xk_ssdssqb_zjkc where userid=@userid",new SqlParameter("@userid",ts.IsNull(Session["ssdssqbuserid"],"").ToString())).Tables [0].DefaultView;
			dgData.DataBind();			            
		}

		/// <summary>===========================================================
		/// dgData_CancelCommand:取消修改
		/// ===========================================================
		/// </summary>
		/// <returns>void</returns>
		private void dgData_CancelCommand(object source, DataGridCommandEventArgs e)
		{
			// -1 leaves edit mode.
			dgData.EditItemIndex = -1;
			BindData();				
		}


		/// <summary>===========================================================
		/// dgData_EditCommand:编辑
		/// ===========================================================
		/// </summary>
		/// <returns>void</returns>
		private void dgData_EditCommand(object source, DataGridCommandEventArgs e)
		{
			// The edit row is chosen by the clicked item's position on the current binding.
			dgData.EditItemIndex = e.Item.ItemIndex;
			BindData();
		}


		/// <summary>===========================================================
		/// dgData_UpdateCommand:修改
		/// ===========================================================
		/// </summary>
		/// <returns>void</returns>
		private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e) 
		{
			LogicLayer.xk_ssdssqb_zjkcDetails ur = new LogicLayer.xk_ssdssqb_zjkcDetails();
			TextBox td1,td2,td3;		
			// A data row in edit mode updates its record by DataKey. Otherwise, for example a
			// footer item with ItemIndex -1, the txtsj, txtkcmc and txtxs boxes are read and a new
			// record is added.
			if (dgData.EditItemIndex>=0 && e.Item.ItemIndex>=0)
			{
					// Keeps the DataKeys lookup below within the grid's items.
					if(e.Item.ItemIndex<0||e.Item.ItemIndex>=dgData.Items.Count)
						return;
					td1=(TextBox)e.Item.FindControl("txtsj1"); 
					td2=(TextBox)e.Item.FindControl("txtkcmc1"); 
					td3=(TextBox)e.Item.FindControl("txtxs1"); 
					ur.id=dgData.DataKeys[e.Item.ItemIndex].ToString();
			}
			else
			{
					td1=(TextBox)e.Item.FindControl("txtsj"); 
					td2=(TextBox)e.Item.FindControl("txtkcmc"); 
					td3=(TextBox)e.Item.FindControl("txtxs"); 
			}
			// The first blank field writes an alert script and stops, so nothing is saved and edit
			// mode stays as it was.
			if (td1.Text.Trim()==""){	Response.Write ("<script language=javascript>alert('请输入时间!');</script>"); return;}
			if(td2.Text.Trim()==""){Response.Write ("<script language=javascript>alert('请输入课程名称!');</script>"); return;}
			if(td3.Text.Trim()==""){Response.Write ("<script language=javascript>alert('请输入学时!');</script>"); return;}

			// New and updated rows are tied to the applicant in session.
			ur.userid=ts.IsNull(Session["ssdssqbuserid"],"").ToString();
			ur.sj=td1.Text;
			ur.kcmc=td2.Text;
			ur.xs=td3.Text;
			if (dgData.EditItemIndex>=0 && e.Item.ItemIndex>=0)
			{			
				new LogicLayer.xk_ssdssqb_zjkc().Update(ur);					    
			}
			else
			{
				new LogicLayer.xk_ssdssqb_zjkc().Add(ur);
			}
			// Leaves edit mode after both update and add.
			dgData.EditItemIndex =-1;
			BindData();
		}



		/// <summary>===========================================================
		/// dgData_DeleteCommand:删除
		/// ===========================================================
		/// </summary>
		/// <returns>void</returns>
		private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e) 
		{
			// Deletes by the row's DataKey, whether or not a row is in edit mode.
			string sID = dgData.DataKeys[e.Item.ItemIndex].ToString();
			new LogicLayer.xk_ssdssqb_zjkc().Delete(sID);
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			//鼠标经过时行变色
			if (e.Item.ItemIndex>-1)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';"); 
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");					 
			}

			//“确定要删除吗”
			LinkButton btn =(LinkButton)e.Item.FindControl("LinkButton1");
			// Only items that contain LinkButton1 get the prompt; cancelling the confirm cancels
			// the postback.
			if (btn!=null)
			{
				btn.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')"); 
			}
		}

		private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//清除时从Parent页取出的session值
			Session.Remove ("ssdssqbuserid");
			// Redirects after removing the userid, so a later visit without the parent page finds
			// no applicant.
			Response.Redirect("../../index.aspx");
		}


	}
}
