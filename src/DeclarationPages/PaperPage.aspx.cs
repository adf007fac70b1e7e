/*
 * Keeps the records of xk_bsdssqb_fblwqk for the user id in Session["bsdssqbuserid"], with an
 * editable DataGrid for adding, editing and deleting them. BindData reads the rows, resolving the
 * gnw code to its name through dm_dsfblwqklx and folding the ei, sci and istp flags into one text
 * column. Every change handler calls the xk_bsdssqb_fblwqk logic class and then rebinds. The flags
 * are stored as "1" or "0": UpdateCommand writes them from check boxes, EditCommand reads them
 * back from labels, and ItemCreated turns them into display text. ItemDataBound fills each row's
 * type and rank drop-downs before EditCommand selects values in them.
 */
namespace Gmis.DeclarationPages
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Nsoft.Common;
	using GmisData;
	using LogicLayer;

	public class PaperPage : PageBase
	{
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.ImageButton cmdExit;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.CheckBox chkei;
		protected System.Web.UI.WebControls.CheckBox chksci;
		protected System.Web.UI.WebControls.CheckBox chkistp;
		protected bsdssqbTab bsdssqbTab1;
		protected Gmis.DisciplineBuild.TutorInfo.BasicInfoTab BasicInfoTab;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// A lower-cased Action of "view" hides bsdssqbTab1 and shows BasicInfoTab with
			// SetHotTab(5). Any other value keeps bsdssqbTab1 and calls SetHotTab(6).
			PageCtrl.EnterCtrl(this,ts.IsNull(Request.QueryString["Action"],"").ToString());
			if (ts.IsNull(Request.QueryString["Action"],"").ToString().ToLower() == "view")
			{
				bsdssqbTab1.Visible=false;
				BasicInfoTab.Visible=true;
				BasicInfoTab.SetHotTab(5);
			}
			else
				bsdssqbTab1.SetHotTab(6);
		
			// The grid is loaded only on the first request. Later requests rely on view state
			// until a handler rebinds.
			if (!Page.IsPostBack)
				BindData();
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
		
		/// <summary>
		/// 绑定数据
		/// </summary>
		private void BindData()
		{			
			// gnw1 is the dmmc of the dm_dsfblwqklx row whose dm equals the record's gnw, or NULL
			// when no row matches.
			string strSql="select id,userid,lwtm,kwmc,gnw1=(select dmmc from dm_dsfblwqklx where dm=gnw),";
			// ei1 concatenates one tag for each flag equal to '1'. For example, ei='1', sci='0',
			// istp='1' gives 'EI ISTP', and sci alone gives ' SCI' with its leading space.
			strSql+="  gnw,ei,case when ei='1' then 'EI' else '' end+case when sci='1' then ' SCI' else '' end+case when istp='1' then ' ISTP' else '' end ei1,";
			strSql+=" sci,istp,jq,pm,field1,field2";
			strSql+=" from xk_bsdssqb_fblwqk";
			// The user id goes in as a parameter, so only the session user's rows are listed and
			// keyed.
			strSql=strSql+" where userid=@userid";
			dgData.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql,new SqlParameter("@userid",ts.IsNull(Session["bsdssqbuserid"],"").ToString())).Tables[0].DefaultView;
			dgData.DataBind();
		}

		/// <summary>
		/// 数据表格的“取消”按钮响应
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex = -1;
			BindData();
		}

		/// <summary>
		/// 数据表格的“编辑”按钮响应
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The grid must be rebound with the new EditItemIndex before the edit-template
			// controls can be found and filled.
			dgData.EditItemIndex = e.Item.ItemIndex;
			BindData();

			DropDownList txtt=null;
			Label lblt=null;
			// In any row holding the edit controls, the type drop-down takes its code from lblgnw.
			// Each check box is ticked only when its label text, trimmed, is exactly "1", matching
			// the codes UpdateCommand stores.
			foreach (DataGridItem dgi in dgData.Items)
			{
				txtt = (DropDownList)dgi.FindControl("drpgnw1");
				lblt = (Label) dgi.FindControl("lblgnw");
				if(txtt!=null && lblt!=null)
					txtt.SelectedValue = lblt.Text.Trim();
				CheckBox chkt;
				chkt = (CheckBox) dgi.FindControl("chkei1");
				lblt  = (Label) dgi.FindControl("lblei");
				if(chkt!=null && lblt!=null)
					chkt.Checked = (lblt.Text.Trim() == "1");

				chkt = (CheckBox) dgi.FindControl("chksci1");
				lblt  = (Label) dgi.FindControl("lblsci");
				if(chkt!=null && lblt!=null)
					chkt.Checked = (lblt.Text.Trim() == "1");

				chkt = (CheckBox) dgi.FindControl("chkistp1");
				lblt  = (Label) dgi.FindControl("lblistp");
				if(chkt!=null && lblt!=null)
					chkt.Checked = (lblt.Text.Trim() == "1");
			}
		}

		/// <summary>
		/// 数据表格的“更新”按钮响应
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			xk_bsdssqb_fblwqkDetails myInfo = new xk_bsdssqb_fblwqkDetails();
			TextBox tt,tt1,tt2;
			DropDownList drpt,drpgnwt;
			CheckBox chkt,chkt1,chkt2;
			// With a row in edit mode, the save uses the suffix-1 controls and that row's DataKey
			// as id. Otherwise it adds a record from the unsuffixed controls. During edit mode, a
			// command from a non-data item (ItemIndex -1) returns without saving.
			if(dgData.EditItemIndex>=0)//修改
			{
				if (e.Item.ItemIndex < 0 || e.Item.ItemIndex >= dgData.Items.Count)
					return;

                tt = (TextBox) e.Item.FindControl("txtlwtm1");
				tt1 = (TextBox) e.Item.FindControl("txtkwmc1");
				tt2 = (TextBox) e.Item.FindControl("txtjq1");
				drpt=(DropDownList)e.Item.FindControl("txtpm1");
				drpgnwt=(DropDownList)e.Item.FindControl("drpgnw1");

				chkt = (CheckBox)e.Item.FindControl("chkei1");
				chkt1 = (CheckBox)e.Item.FindControl("chksci1");
				chkt2 = (CheckBox)e.Item.FindControl("chkistp1");

				myInfo.id = dgData.DataKeys[e.Item.ItemIndex].ToString();
			}
			else//添加
			{
				tt = (TextBox) e.Item.FindControl("txtlwtm");
				tt1 = (TextBox) e.Item.FindControl("txtkwmc");
				tt2 = (TextBox) e.Item.FindControl("txtjq");
				drpt=(DropDownList)e.Item.FindControl("txtpm");
				drpgnwt=(DropDownList)e.Item.FindControl("drpgnw");

				chkt = (CheckBox)e.Item.FindControl("chkei");
				chkt1 = (CheckBox)e.Item.FindControl("chksci");
				chkt2 = (CheckBox)e.Item.FindControl("chkistp");
			}
			// Checks stop at the first empty txtlwtm, txtkwmc or txtjq box, or at an empty rank
			// value. Each failure writes an alert script and leaves the data and edit state
			// unchanged.
			if(tt.Text.Trim()=="")
				Response.Write("<script language=javascript>alert('请输入论文题目!');</script>");
			else if(tt1.Text.Trim()=="")
				Response.Write("<script language=javascript>alert('请输入刊物名称!');</script>");
			else if(tt2.Text.Trim()=="")
				Response.Write("<script language=javascript>alert('请输入年期!');</script>");
			else if(drpt.SelectedItem.Value=="")
				Response.Write("<script language=javascript>alert('请输入排名!');</script>");
			else
			{
				// The owner always comes from the session user id, never from the row.
				myInfo.userid=ts.IsNull(Session["bsdssqbuserid"],"").ToString(); 
				myInfo.lwtm = tt.Text;
				myInfo.kwmc = tt1.Text;
				myInfo.jq = tt2.Text;
				myInfo.pm = drpt.SelectedItem.Value;
				myInfo.gnw = drpgnwt.SelectedValue;

				// Each check box becomes "1" or "0". For example, only SCI ticked gives ei "0",
				// sci "1", istp "0", the values BindData tests for.
				myInfo.ei = chkt.Checked ? "1" : "0";
				myInfo.sci = chkt1.Checked ? "1" : "0";
				myInfo.istp = chkt2.Checked ? "1" : "0";

				if (dgData.EditItemIndex >= 0) //修改
					new xk_bsdssqb_fblwqk().Update(myInfo);
				else	//添加
					new xk_bsdssqb_fblwqk().Add(myInfo);

				// After a save, edit mode is cleared and the rows are reread.
				dgData.EditItemIndex = -1;
				BindData();
			}
		}

		/// <summary>
		/// 数据表格的“删除”按钮响应
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// DataKeys is indexed by the row's ItemIndex. The record is deleted by that key and
			// the grid is reread.
			string id = dgData.DataKeys[e.Item.ItemIndex].ToString();
			new xk_bsdssqb_fblwqk().Delete(id);
			BindData();
		}

		/// <summary>
		/// 改变行的时候显示的背景颜色
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header and footer items have ItemIndex -1, so only data rows get hover colours.
			// lblXh shows a 1-based number, e.g. ItemIndex 2 shows 3.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			Label lb = (Label)e.Item.FindControl("lblXh");
			int Xh = e.Item.ItemIndex+1;
			if(lb!=null)
				lb.Text=Xh.ToString();

			// lblei is rewritten as display text: an EI line when its own text is "1", otherwise
			// empty, then SCI and ISTP lines appended with <br> when lblsci or lblistp reads "1".
			// For example, ei "0", sci "1", istp "0" gives text that starts with <br>.
			Label lb1 = (Label)e.Item.FindControl("lblei");
			Label lb2 = (Label)e.Item.FindControl("lblsci");
			Label lb3 = (Label)e.Item.FindControl("lblistp");
			if(lb1!=null)//显示收录情况
			{
				lb1.Text = (lb1.Text=="1")?"EI收录":"";
				if(lb2!=null)
					lb1.Text += (lb2.Text=="1")?"<br>SCI收录":"";
				if(lb3!=null)
					lb1.Text += (lb3.Text=="1")?"<br>ISTP收录":"";
			}
			// The confirm prompt returns false when cancelled, which stops the delete postback.
			LinkButton lbt = (LinkButton)e.Item.FindControl("LinkButton1");
			if(lbt!=null)//为删除控件添加删除的提示
				lbt.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}

		/// <summary>
		/// 退出系统
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// After this, the queries and saves on these pages no longer have the user id they
			// filter and save by.
			Session.Remove("bsdssqbuserid");
			Response.Redirect("../../index.aspx");
		}

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			//刊物类型
			DropDownList ddlgnw=(DropDownList)e.Item.FindControl("drpgnw");
			DropDownList ddlgnw1=(DropDownList)e.Item.FindControl("drpgnw1");

			// The add row's drpgnw and the edit row's drpgnw1 each list every dm_dsfblwqklx row,
			// with dm as value and dmmc as text. These are the same codes BindData resolves
			// through gnw1. Each row found runs its own query.
			if(ddlgnw!=null)
			{
				ddlgnw.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_dsfblwqklx").Tables[0].DefaultView;
				ddlgnw.DataTextField="dmmc";
				ddlgnw.DataValueField="dm";
				ddlgnw.DataBind();
			}
			if(ddlgnw1!=null)
			{
				ddlgnw1.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_dsfblwqklx").Tables[0].DefaultView;
				ddlgnw1.DataTextField="dmmc";
				ddlgnw1.DataValueField="dm";
				ddlgnw1.DataBind();
			}

			//排名
			DropDownList ddlrmit=(DropDownList)e.Item.FindControl("txtpm");
			DropDownList ddlrmit1=(DropDownList)e.Item.FindControl("txtpm1");
			// The rank lists in txtpm (add) and txtpm1 (edit) get nine options, '无' and '1' to
			// '8', each with value equal to text. None of them has an empty value.
			if(ddlrmit!=null)
			{
				ddlrmit.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select '无' dm,'无' dmmc union select '1' dm,'1' dmmc union select '2' dm,'2' dmmc union select '3' dm,'3' dmmc union select '4' dm,'4' dmmc union select '5' dm,'5' dmmc union select '6' dm,'6' dmmc union select '7' dm,'7' dmmc union select '8' dm,'8' dmmc").Tables[0].DefaultView;
				ddlrmit.DataTextField="dmmc";
				ddlrmit.DataValueField="dm";
				ddlrmit.DataBind();
			}
			if(ddlrmit1!=null)
			{
				ddlrmit1.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select '无' dm,'无' dmmc union select '1' dm,'1' dmmc union select '2' dm,'2' dmmc union select '3' dm,'3' dmmc union select '4' dm,'4' dmmc union select '5' dm,'5' dmmc union select '6' dm,'6' dmmc union select '7' dm,'7' dmmc union select '8' dm,'8' dmmc").Tables[0].DefaultView;
				ddlrmit1.DataTextField="dmmc";
				ddlrmit1.DataValueField="dm";
				ddlrmit1.DataBind();
			}
		}
	}
}
