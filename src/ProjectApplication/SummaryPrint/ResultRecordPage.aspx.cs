/*
 * Lists, edits, adds and deletes the result records kept for the user id in session key
 * "ssdssqbuserid", all through one DataGrid. Page_Load picks which tab control shows from the
 * Action query value and binds only on the first request. Every grid command sets EditItemIndex,
 * calls LogicLayer.xk_ssdssqb_zczdgcqk where needed, and rebinds through BindData. During each
 * bind, ItemDataBound fills the source lists from dm_lwxtly and the rank lists from a fixed set of
 * values. After the bind, EditCommand selects the edited row's stored values in those lists. Exit
 * drops the session key and redirects.
 */
namespace Gmis.ProjectApplication.SummaryPrint
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Nsoft.Common;
	using GmisData;

	public class ResultRecordPage :PageBase
	{
		protected System.Web.UI.WebControls.ImageButton cmdExit;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		/// <summary>
		/// Hidden in view mode, when BasicInfoTabs is shown in its place.
		/// </summary>
		protected ssdssqbTab SsdssqbTab1;
		protected Gmis.DisciplineBuild.TutorInfo.BasicInfoTab BasicInfoTabs;

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Wiring the handlers before the page raises Load and the grid events lets Page_Load and
		/// the commands reach this class.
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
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
		private void Page_Load(object sender, System.EventArgs e)
		{
			// A missing Action value is passed as an empty string.
			PageCtrl.EnterCtrl(this, ts.IsNull(Request.QueryString["Action"], "").ToString());

			// The comparison is lower-cased, so any casing of "view" selects view mode.
			if (ts.IsNull(Request.QueryString["Action"], "").ToString().ToLower() == "view") 
			{
				this.SsdssqbTab1.Visible = false;
				this.BasicInfoTabs.Visible = true;
				this.BasicInfoTabs.SetHotTab(8); 
			} 
			else 
			{
				this.SsdssqbTab1.SetHotTab(7); 
			}

			// Postbacks restore the grid from view state so commands find their rows, and each
			// handler rebinds after it changes data.
			if (Page.IsPostBack==false)
			{				
				BindData();	
			}
        
		}

		private void BindData()
		{
			string sql;
			sql="";
  
			// rwly1 looks up the display text for the stored source code and is null when
			// dm_lwxtly has no match. field1 holds the time entered in txtsj.
			sql="select id,userid,xmmc,wcxs,jdysdw,zyjl,pm,rwly,rwly1=(select lwxtly from dm_lwxtly where lwxtlym=xk_ssdssqb_zczdgcqk.rwly),field1 from xk_ssdssqb_zczdgcqk where userid=@userid";
			// The session user id, or an empty string when the key is absent, is bound as a
			// parameter.
			dgData.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, sql, new SqlParameter("@userid", ts.IsNull(this.Session["ssdssqbuserid"],"").ToString())).Tables[0].DefaultView; 
			dgData.DataBind();
		}

		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Unlike edit, cancel does not reselect list values, because every row is read-only
			// after this rebind.
			dgData.EditItemIndex=-1;
			BindData();
		}

		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Setting the index before BindData makes the clicked row render its edit template.
			dgData.EditItemIndex=e.Item.ItemIndex;
			BindData();

			DropDownList drorwly1;
			Label lblrwly;		
			DropDownList dropm1;
			Label lblpm;		

			// After the rebind the lists are filled, so each edit-row list takes the value held in
			// its hidden label. A stored rank of "3" in lblpm selects item "3" in dropm1.
			foreach(DataGridItem ItemX in dgData.Items)
			{
				drorwly1=(DropDownList)ItemX.FindControl("drorwly1");
				lblrwly=(Label)ItemX.FindControl("lblrwly");
				if(drorwly1!=null && lblrwly !=null)  
					drorwly1.SelectedValue=lblrwly.Text.Trim(); 	
			
				dropm1=(DropDownList)ItemX.FindControl("dropm1");
				lblpm=(Label)ItemX.FindControl("lblpm");
				if(dropm1!=null && lblpm !=null)  
					dropm1.SelectedValue=lblpm.Text.Trim(); 	
			}

		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			LogicLayer.xk_ssdssqb_zczdgcqkDetails xk_ssdssqb_zczdgcqkDetails=new LogicLayer.xk_ssdssqb_zczdgcqkDetails();	
			TextBox txtxmmc,txtwcxs,txtjdysdw,txtzyjl,txtsj;
			DropDownList drorwly,dropm;
		
			// An edit index of zero or more on a data row means an existing row is being saved; otherwise the
			// event came from the add row, whose controls carry names without the "1" suffix.
			if(dgData.EditItemIndex>=0 && e.Item.ItemIndex>=0)//更新记录
			{
				// Returns without saving when the index is outside the bound rows.
				if(e.Item.ItemIndex<0 || e.Item.ItemIndex>=dgData.Items.Count)
					return;
				txtxmmc=(TextBox)e.Item.FindControl("txtxmmc1");
				txtsj=(TextBox)e.Item.FindControl("txtsj1");
				drorwly=(DropDownList)e.Item.FindControl("drorwly1");
				txtwcxs=(TextBox)e.Item.FindControl("txtwcxs1");
				txtjdysdw=(TextBox)e.Item.FindControl("txtjdysdw1");
				txtzyjl=(TextBox)e.Item.FindControl("txtzyjl1");	
				dropm=(DropDownList)e.Item.FindControl("dropm1");
				// The row's entry in DataKeys is the record key that Update uses.
				xk_ssdssqb_zczdgcqkDetails.id=dgData.DataKeys[e.Item.ItemIndex].ToString();
			}
			else//新记录
			{
				txtxmmc=(TextBox)e.Item.FindControl("txtxmmc");
				txtsj=(TextBox)e.Item.FindControl("txtsj");
				drorwly=(DropDownList)e.Item.FindControl("drorwly");
				txtwcxs=(TextBox)e.Item.FindControl("txtwcxs");
				txtjdysdw=(TextBox)e.Item.FindControl("txtjdysdw");
				txtzyjl=(TextBox)e.Item.FindControl("txtzyjl");
				dropm=(DropDownList)e.Item.FindControl("dropm");
			}

			// The first empty field in this order writes an alert script and stops. Nothing is
			// saved, and the edit state remains. The time box and both lists are not checked.
			if(txtxmmc.Text.Trim()=="")
				Response.Write("<script language=javascript>alert('请输入名称!');</script>");
			else if(txtwcxs.Text.Trim()=="")
				Response.Write("<script language=javascript>alert('请输入完成形式!');</script>");
			else if(txtjdysdw.Text.Trim()=="")
				Response.Write("<script language=javascript>alert('请输入鉴定验收单位!');</script>");
			else if(txtzyjl.Text.Trim()=="")
				Response.Write("<script language=javascript>alert('请输入主要结论!');</script>");
			else
			{
				xk_ssdssqb_zczdgcqkDetails.userid=ts.IsNull(this.Session["ssdssqbuserid"],"").ToString(); 
				xk_ssdssqb_zczdgcqkDetails.xmmc=txtxmmc.Text;
				// The source and the rank are read from the selected list items.
				xk_ssdssqb_zczdgcqkDetails.rwly=drorwly.SelectedItem.Value;
				xk_ssdssqb_zczdgcqkDetails.wcxs=txtwcxs.Text;
				xk_ssdssqb_zczdgcqkDetails.jdysdw=txtjdysdw.Text;
				xk_ssdssqb_zczdgcqkDetails.zyjl=txtzyjl.Text;
				xk_ssdssqb_zczdgcqkDetails.pm=dropm.SelectedItem.Value;
				xk_ssdssqb_zczdgcqkDetails.field1=txtsj.Text;
				
				
				// The same condition as the control lookup picks Update or Add.
				if(dgData.EditItemIndex>=0 && e.Item.ItemIndex>=0)//更新记录
					new LogicLayer.xk_ssdssqb_zczdgcqk().Update(xk_ssdssqb_zczdgcqkDetails);
				else//添加新记录
					new LogicLayer.xk_ssdssqb_zczdgcqk().Add(xk_ssdssqb_zczdgcqkDetails);

				// Leaving edit mode before the rebind shows the saved row read-only.
				dgData.EditItemIndex=-1;
				BindData();
			}

		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The record to delete is identified by the row's DataKeys entry. The browser has
			// already run the confirm prompt added in ItemCreated.
			String	strKeyValue= dgData.DataKeys[e.Item.ItemIndex].ToString();
			new LogicLayer.xk_ssdssqb_zczdgcqk ().Delete(strKeyValue);
			BindData();

		}

		/// <summary>
		/// Runs for the header and footer too, whose ItemIndex is -1, so hover colours are added
		/// only to data rows.
		/// </summary>
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			//添加显示当前行号的代码
			if(e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}

			Label lblXh = (Label)e.Item.FindControl("lblXh");
			// The shown number is the index plus one, so the first data row shows "1".
			int intCurrentRowNum = (e.Item.ItemIndex + 1);
			if(lblXh != null)
				lblXh.Text=intCurrentRowNum.ToString();
			
			LinkButton LinkButton1=(LinkButton)e.Item.FindControl("LinkButton1");
			if(LinkButton1 != null)
				LinkButton1.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");

		}

		private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Clearing the key stops later pages from reading this user's records through it.
			Session.Remove("ssdssqbuserid");
			Response.Redirect("../../index.aspx");
		}

		#region 数据绑定时的操作
		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			DropDownList drorwly;
			drorwly=(DropDownList)e.Item.FindControl("drorwly");
			if(drorwly!=null)
			{
				// The database is queried once per item that carries a source list, with code
				// lwxtlym as the value and name lwxtly as the text.
				drorwly.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, "select lwxtlym,lwxtly from dm_lwxtly").Tables[0].DefaultView; 
				drorwly.DataTextField="lwxtly";
				drorwly.DataValueField="lwxtlym";
				drorwly.DataBind();

				
			}

			DropDownList drorwly1;
			drorwly1=(DropDownList)e.Item.FindControl("drorwly1");
			if(drorwly1!=null)
			{
				drorwly1.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, "select lwxtlym,lwxtly from dm_lwxtly").Tables[0].DefaultView; 
				drorwly1.DataTextField="lwxtly";
				drorwly1.DataValueField="lwxtlym";
				drorwly1.DataBind();

			}

			DropDownList dropm,dropm1;
			dropm=(DropDownList)e.Item.FindControl("dropm");
			if(dropm!=null)
			{
				// Builds the rank choices "无" and "1" to "8" in SQL, with the same string as value
				// and text, so a stored pm can be reselected by value.
				dropm.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, "select '无' dm,'无' dmmc union select '1' dm,'1' dmmc union select '2' dm,'2' dmmc union select '3' dm,'3' dmmc union select '4' dm,'4' dmmc  union select '5' dm,'5' dmmc union select '6' dm,'6' dmmc union select '7' dm,'7' dmmc union select '8' dm,'8' dmmc").Tables[0].DefaultView; 
				dropm.DataTextField="dmmc";
				dropm.DataValueField="dm";
				dropm.DataBind();

				
			}

			dropm1=(DropDownList)e.Item.FindControl("dropm1");
			if(dropm1!=null)
			{
				dropm1.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, "select '无' dm,'无' dmmc union select '1' dm,'1' dmmc union select '2' dm,'2' dmmc union select '3' dm,'3' dmmc union select '4' dm,'4' dmmc  union select '5' dm,'5' dmmc union select '6' dm,'6' dmmc union select '7' dm,'7' dmmc union select '8' dm,'8' dmmc").Tables[0].DefaultView; 
				dropm1.DataTextField="dmmc";
				dropm1.DataValueField="dm";
				dropm1.DataBind();

			}
		}

		#endregion
	}
}
