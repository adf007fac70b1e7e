/*
 * Lists, adds, edits and deletes the achievement records (table xk_bsdssqb_dblw) of the applicant
 * whose id is in session key bsdssqbuserid, using an editable DataGrid. The edit, cancel, update
 * and delete handlers each finish by calling BindData to reload the grid. EditItemIndex is the
 * shared state: it decides whether an update command edits an existing row or adds a new record
 * through the LogicLayer xk_bsdssqb_dblw class.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Gmis.DeclarationPages
{
	/// <summary>
	/// PaperListPage 的摘要说明。
	/// </summary>
	public class PaperListPage : Belbedor.Common.PageBase
	{
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.ImageButton cmdExit;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		
		protected bsdssqbTab bsdssqbTab1;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// The page access check runs on every request, with the Action query value or an empty
			// string when it is absent.
			PageCtrl.EnterCtrl(this, ts.IsNull(Request.QueryString["Action"],"").ToString());
			
			bsdssqbTab1.SetHotTab(5);
			
			// Binding only on the first request lets a postback rebuild the grid from view state,
			// so the typed text is still there when the command handlers read it.
			if (!this.Page.IsPostBack)
				BindData();
		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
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
			this.cmdExit.Click += new System.Web.UI.ImageClickEventHandler(this.cmdExit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		//绑定数据
		private void BindData()
		{
			// Single quotes in the session id are doubled before it goes into the literal. cgmc1
			// turns the code in cgmc into a display label: '0', '1' and '2' each get their own
			// label, and any other code gives NULL.
			string sql = "select id,userid,cgbz,pm,cgmc,case cgmc when '0' then '论文' when '1' then '专著' when '2' then '获奖项目' end cgmc1 from xk_bsdssqb_dblw where userid='" + ts.IsNull(Session["bsdssqbuserid"],"").ToString().Replace("'", "''") + "'";
			DataSet ds = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,sql);
			dgData.DataSource = ds.Tables[0].DefaultView;
			dgData.DataBind();
		}

		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex=-1;
			BindData();
		}

		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex = e.Item.ItemIndex;
			BindData();
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			LogicLayer.xk_bsdssqb_dblwDetails dblw=new LogicLayer.xk_bsdssqb_dblwDetails();
			TextBox txt,txt3;
			DropDownList txt2;
			// If the grid is in edit mode, the command came from the edited row, which uses the
			// controls ending in 1 and takes its key from DataKeys. Otherwise, the controls
			// without that suffix on the item that raised the command supply a new record.
			if (dgData.EditItemIndex >= 0)//update
			{
				// An index outside the current rows returns without saving.
				if ((e.Item.ItemIndex>=0)&&(e.Item.ItemIndex<this.dgData.Items.Count))
				{
					txt3 = (TextBox) e.Item.FindControl("drcgmc1");
					txt = (TextBox) e.Item.FindControl("txtcgbz1");
					txt2 = (DropDownList) e.Item.FindControl("txtpm1");
					dblw.id=this.dgData.DataKeys[e.Item.ItemIndex].ToString();
				}
                else
                    return;
			}
			else//add
			{
				txt3 = (TextBox) e.Item.FindControl("drcgmc");
				txt = (TextBox) e.Item.FindControl("txtcgbz");
				txt2 = (DropDownList) e.Item.FindControl("txtpm");
			}
			dblw.userid = ts.IsNull(Session["bsdssqbuserid"],"").ToString();
			dblw.cgmc=txt3.Text;
			dblw.cgbz = txt.Text;
			// The selected value comes from the list that ItemDataBound fills: 无 or 1 to 8.
			dblw.pm = txt2.SelectedItem.Value;
			if (dgData.EditItemIndex >=0)
				new LogicLayer.xk_bsdssqb_dblw().Update(dblw);
			else
				new LogicLayer.xk_bsdssqb_dblw().Add(dblw);
			
			dgData.EditItemIndex=-1;
			BindData();
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The row's data key is the record id passed to Delete.
			string sID = this.dgData.DataKeys[e.Item.ItemIndex].ToString();
			new LogicLayer.xk_bsdssqb_dblw().Delete(sID);
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header and footer items have index -1, so only data rows get the hover colours.
			if (e.Item.ItemIndex >= 0)
			{
				//加入鼠标精灵移动上去的效果
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			Label lblXh = (Label) e.Item.FindControl("lblXh");
			// Row numbers start at 1: the item at index 0 shows 1, and the one at index 4 shows 5.
			int iXh = e.Item.ItemIndex+1;
			if (lblXh!=null)
			{
				lblXh.Text= iXh.ToString();
			}

			// When confirm returns false, the click's postback is cancelled, so Delete runs only
			// after the user agrees.
			LinkButton btn = (LinkButton) e.Item.FindControl("LinkButton1");
			//删除记录时弹出一个提示窗口
			if (btn != null)
				btn.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}

		private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Session.Remove("bsdssqbuserid");
			Response.Redirect("../../index.aspx");
		}

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// FindControl returns null for items without the list, so each list is filled only in
			// items that contain it.
			DropDownList ddlpm = (DropDownList) e.Item.FindControl("txtpm");
			DropDownList ddlpm1 = (DropDownList) e.Item.FindControl("txtpm1");
			
			if (ddlpm != null)
			{
				// There are nine options, each with the same value and text: 无 and the digits 1 to
				// 8. This query runs once for each item that holds the list.
				string sql = "select '无' dm,'无' dmmc union select '1' dm,'1' dmmc union select '2' dm,'2' dmmc union select '3' dm,'3' dmmc union select '4' dm,'4' dmmc union select '5' dm,'5' dmmc union select '6' dm,'6' dmmc union select '7' dm,'7' dmmc union select '8' dm,'8' dmmc"; 
				DataSet ds = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,sql);
				ddlpm.DataSource = ds.Tables[0].DefaultView;
				ddlpm.DataTextField="dmmc";
				ddlpm.DataValueField="dm";
				ddlpm.DataBind();
			}

			if (ddlpm1 != null)
			{
				string sql1 = "select '无' dm,'无' dmmc union select '1' dm,'1' dmmc union select '2' dm,'2' dmmc union select '3' dm,'3' dmmc union select '4' dm,'4' dmmc union select '5' dm,'5' dmmc union select '6' dm,'6' dmmc union select '7' dm,'7' dmmc union select '8' dm,'8' dmmc"; 
				DataSet ds1 = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,sql1);
				ddlpm1.DataSource = ds1.Tables[0].DefaultView;
				ddlpm1.DataTextField="dmmc";
				ddlpm1.DataValueField="dm";
				ddlpm1.DataBind();
			}
		}

	}
}
