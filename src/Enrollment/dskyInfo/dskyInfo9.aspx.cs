/*
 * Lists, adds, edits and deletes the xk_ssdssqb_zjkc rows (sj, kcmc, xs) of the user named by the
 * "id" query-string value. Each grid command sets EditItemIndex, writes through
 * LogicLayer.xk_ssdssqb_zjkc, then calls BindData to re-read the table. Only kcmc must be filled
 * in before a save.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Nsoft.Common;

namespace Gmis.Enrollment.dskyInfo
{
	public class dskyInfo9 : PageBase
	{
		protected System.Web.UI.WebControls.ImageButton cmdExit;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			//添加对权限的控制
			PageCtrl.EnterCtrl(this, ts.IsNull(Request.QueryString["Action"], "").ToString());
			if (!this.Page.IsPostBack)
			{
				BindData();
			}
		}

		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgData.ItemCreated += new DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.CancelCommand += new DataGridCommandEventHandler(this.dgData_CancelCommand);
			this.dgData.EditCommand += new DataGridCommandEventHandler(this.dgData_EditCommand);
			this.dgData.UpdateCommand += new DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new DataGridCommandEventHandler(this.dgData_DeleteCommand);
this.cmdExit.Click += new System.Web.UI.ImageClickEventHandler(this.cmdExit_Click);
this.Load += new System.EventHandler(this.Page_Load);

		}

		private void BindData()
		{

			string StrSql = "select * from xk_ssdssqb_zjkc";
			// Single quotes are doubled, so a'b is sent as 'a''b'. A missing id matches rows whose
			// userid is empty.
			StrSql = StrSql + " where userid='" + ts.IsNull(Request.QueryString["id"], "").ToString().Replace("'", "''")	+ "'";

			DataSet ds = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, StrSql);
			dgData.DataSource = ds.Tables[0].DefaultView;
			dgData.DataBind();
		}

		//暂不编辑状态
		private void dgData_CancelCommand(object source, DataGridCommandEventArgs e)
		{
            dgData.EditItemIndex = -1;
			BindData();
		}

		//编辑状态
		private void dgData_EditCommand(object source, DataGridCommandEventArgs e)
		{
			// Setting the index before rebinding makes that row render its edit controls, the ones
			// whose names end in 1.
			dgData.EditItemIndex = e.Item.ItemIndex;
			BindData();
		}

		//编辑更新
		private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
		{
			LogicLayer.xk_ssdssqb_zjkcDetails w = new LogicLayer.xk_ssdssqb_zjkcDetails();
			
			TextBox sj,kcmc,xs;
			// If EditItemIndex is 0 or more, the edited row is updated from the controls ending in
			// 1. If it is -1, a new record is added from the unsuffixed controls of the item that
			// raised the command.
			if (dgData.EditItemIndex >= 0 )
			{
				
				//数据检验
				if (e.Item.ItemIndex < 0 || e.Item.ItemIndex >= dgData.Items.Count)
					return;
					
				//更新datagrid数据
				sj = (TextBox)e.Item.FindControl("txtsj1"); 
				kcmc = (TextBox)e.Item.FindControl("txtkcmc1"); 
				xs = (TextBox)e.Item.FindControl("txtxs1"); 
				w.id = dgData.DataKeys[e.Item.ItemIndex].ToString();
			}
			else
			{
				sj = (TextBox)e.Item.FindControl("txtsj"); 
				kcmc = (TextBox)e.Item.FindControl("txtkcmc"); 
				xs = (TextBox)e.Item.FindControl("txtxs"); 
			}
	
			// A blank course name writes an alert and saves nothing. A blank sj or xs is passed on
			// as it is.
			if (kcmc.Text.Trim() == "")
				Response.Write("<script language=javascript>alert('请输入课程名称!');</script>");
			else
			{
			w.userid = ts.IsNull(Request.QueryString["id"], "").ToString();
			w.sj= sj.Text;
			w.kcmc=kcmc.Text;
			w.xs=xs.Text;

			if (dgData.EditItemIndex >= 0 )
				(new LogicLayer.xk_ssdssqb_zjkc()).Update(w);
			else
				(new LogicLayer.xk_ssdssqb_zjkc()).Add(w);
		

			// Reset before BindData so that, after saving, every row is shown read-only.
			dgData.EditItemIndex = -1;
			
			BindData();
			}
		}

		//删除
		private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
		{	
			// The key comes from DataKeys at the row's ItemIndex. Delete runs on the server only
			// after the client-side confirm returns true.
			string id = dgData.DataKeys[e.Item.ItemIndex].ToString();

            (new LogicLayer.xk_ssdssqb_zjkc()).Delete(id);

			BindData();    
		}

		//行高亮,删除警告框
		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			//行变色
			if (e.Item.ItemIndex >= 0)
			{
				// This is limited to data rows, because header and footer items have an ItemIndex
				// of -1.
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		
			//删除警告框
			LinkButton linkbtn=(LinkButton)e.Item.FindControl("LinkButton1");
			if(linkbtn!=null)
				linkbtn.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}

		//返回首页
		private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            Response.Redirect("../../index.aspx");
		}
}
}
