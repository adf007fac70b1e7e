/*
 * Lists, edits, adds and deletes the project rows kept for the user id in session key
 * "ssdssqbuserid", all through one DataGrid. Page_Load picks which tab control shows from the
 * Action query value and binds the grid on the first request only. Each grid command changes
 * EditItemIndex, calls LogicLayer.xk_ssdssqb_mqcdxm where needed, and rebinds through BindData.
 * During every bind, ItemDataBound fills the project-source lists from dm_lwxtly, and edit and
 * cancel then select each row's stored value in those lists. Exit clears the session key and
 * leaves the page.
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

	public class ProjectRecordPage :PageBase
	{
		protected System.Web.UI.WebControls.ImageButton cmdExit;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		/// <summary>
		/// Shown in normal mode; Page_Load hides it and shows BasicInfoTabs when Action is "view".
		/// </summary>
		protected ssdssqbTab SsdssqbTab1;
		protected Gmis.DisciplineBuild.TutorInfo.BasicInfoTab BasicInfoTabs;

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Handlers are wired here, before the page raises Load and the grid events, so Page_Load
		/// and the grid commands reach this class.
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

			// Lower-casing lets "View" or "VIEW" also choose view mode.
			if (ts.IsNull(Request.QueryString["Action"], "").ToString().ToLower() == "view") 
			{
				this.SsdssqbTab1.Visible = false;
				this.BasicInfoTabs.Visible = true;
				this.BasicInfoTabs.SetHotTab(9); 
			} 
			else 
			{
				this.SsdssqbTab1.SetHotTab(8); 
			}
			// On postbacks the grid is rebuilt from view state so command events can find their
			// row, and each handler rebinds itself after it changes data.
			if (Page.IsPostBack==false)
			{				
				BindData();	
			}
        
		}
		private void BindData()
		{
			string sql;
			sql="";
			// xmly1 turns the stored source code into its display text from dm_lwxtly, and is null
			// when no code matches.
			sql="select id,userid,xmmc,qzsj,kyjf,brcdrw,xmly,xmly1=(select lwxtly from dm_lwxtly where lwxtlym=xk_ssdssqb_mqcdxm.xmly) ";
			sql+=" ,field1 ";	
			// Maps the category code to its label, so a row with field1 '3' gets field11 '863计划',
			// and any value other than '1' to '9' gives null.
			sql+=" ,case field1 when '1'then '自然基金' when '2' then '攻关' when '3' then '863计划' when '4' then '军工' when '5' then '高技术' when '6' then '企事业合作' when '7' then '社会科学基金' when '8' then '973' when '9' then '其他' end field11 ";
			sql+=" from xk_ssdssqb_mqcdxm ";
			sql=sql+" where userid=@userid";
			// The user id comes from the session, or is empty when that key is absent, and is sent
			// as a parameter rather than joined into the SQL text.
			dgData.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, sql, new SqlParameter("@userid", ts.IsNull(this.Session["ssdssqbuserid"],"").ToString())).Tables[0].DefaultView; 
			dgData.DataBind();
		}

		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// -1 leaves edit mode before the rebind draws every row read-only.
			dgData.EditItemIndex=-1;
			BindData();

			DropDownList droxmly1;
			Label lblxmly;
		
			DropDownList droxmlb1;
			Label lblxmlb;
			// The rebind has already filled the lists, so each list in a row takes its selection
			// from the hidden label holding that row's stored value.
			foreach(DataGridItem ItemX in dgData.Items)
			{
				//子项目来源
				droxmly1=(DropDownList)ItemX.FindControl("droxmly1");
				lblxmly=(Label)ItemX.FindControl("lblxmly");
				if(droxmly1!=null && lblxmly !=null)  
					droxmly1.SelectedValue=lblxmly.Text.Trim(); 
				
				//类别
				droxmlb1=(DropDownList)ItemX.FindControl("droxmlb1");
				lblxmlb=(Label)ItemX.FindControl("lblxmlb");
				if(droxmlb1!=null && lblxmlb !=null)  
					droxmlb1.SelectedValue=lblxmlb.Text.Trim(); 
			}
		}

		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Putting the clicked row in edit mode before rebinding makes that row render its edit
			// template.
			dgData.EditItemIndex=e.Item.ItemIndex;
			BindData();

			DropDownList droxmly1;
			Label lblxmly;

			DropDownList droxmlb1;
			Label lblxmlb;
			foreach(DataGridItem ItemX in dgData.Items)
			{
				//子项目来源
				droxmly1=(DropDownList)ItemX.FindControl("droxmly1");
				lblxmly=(Label)ItemX.FindControl("lblxmly");
				if(droxmly1!=null && lblxmly !=null)  
					droxmly1.SelectedValue=lblxmly.Text.Trim(); 
				
				//类别
				droxmlb1=(DropDownList)ItemX.FindControl("droxmlb1");
				lblxmlb=(Label)ItemX.FindControl("lblxmlb");
				if(droxmlb1!=null && lblxmlb !=null)  
					droxmlb1.SelectedValue=lblxmlb.Text.Trim(); 
			}
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			LogicLayer.xk_ssdssqb_mqcdxmDetails xk_ssdssqb_mqcdxmDetails=new LogicLayer.xk_ssdssqb_mqcdxmDetails();	
	
			TextBox txtxmmc,txtqzsj,txtkyjf,txtbrcdrw;

			DropDownList drorwly,dropm;

		
			// A row in edit mode reads the controls with the "1" suffix. Otherwise the event came
			// from the add row, whose controls have no suffix.
			if(dgData.EditItemIndex>=0 && e.Item.ItemIndex>=0)//更新记录
			{
				// Leaves without saving when the row index is not one of the bound rows.
				if(e.Item.ItemIndex<0 || e.Item.ItemIndex>=dgData.Items.Count)
					return;
				txtxmmc=(TextBox)e.Item.FindControl("txtxmmc1");
				drorwly=(DropDownList)e.Item.FindControl("droxmly1");
				dropm=(DropDownList)e.Item.FindControl("droxmlb1");
				txtqzsj=(TextBox)e.Item.FindControl("txtqzsj1");
				txtkyjf=(TextBox)e.Item.FindControl("txtkyjf1");
				txtbrcdrw=(TextBox)e.Item.FindControl("txtbrcdrw1");	
				// The key at the row's index in DataKeys tells Update which record to change.
				xk_ssdssqb_mqcdxmDetails.id=dgData.DataKeys[e.Item.ItemIndex].ToString();
			}
			else//新记录
			{
				txtxmmc=(TextBox)e.Item.FindControl("txtxmmc");
				drorwly=(DropDownList)e.Item.FindControl("droxmly");
				dropm=(DropDownList)e.Item.FindControl("droxmlb");
				txtqzsj=(TextBox)e.Item.FindControl("txtqzsj");
				txtkyjf=(TextBox)e.Item.FindControl("txtkyjf");
				txtbrcdrw=(TextBox)e.Item.FindControl("txtbrcdrw");

			}

			// Checks run in order, and the first empty field writes an alert script and saves
			// nothing. The grid keeps its edit state, so the user can correct the input. The two
			// list values are not checked.
			if(txtxmmc.Text.Trim()=="")
				Response.Write("<script language=javascript>alert('请输入项目名称及下达编号!');</script>");
			else if(txtqzsj.Text.Trim()=="")
				Response.Write("<script language=javascript>alert('请输入起讫时间!');</script>");
			else if(txtkyjf.Text.Trim()=="")
				Response.Write("<script language=javascript>alert('请输入科研经费!');</script>");
			else if(txtbrcdrw.Text.Trim()=="")
				Response.Write("<script language=javascript>alert('请输入本人承担任务!');</script>");
			else
			{
				xk_ssdssqb_mqcdxmDetails.userid=ts.IsNull(this.Session["ssdssqbuserid"],"").ToString(); 
				xk_ssdssqb_mqcdxmDetails.xmmc=txtxmmc.Text;
				xk_ssdssqb_mqcdxmDetails.xmly=drorwly.SelectedValue;
				xk_ssdssqb_mqcdxmDetails.field1=dropm.SelectedValue;
				xk_ssdssqb_mqcdxmDetails.qzsj=txtqzsj.Text;
				xk_ssdssqb_mqcdxmDetails.kyjf=txtkyjf.Text;
				xk_ssdssqb_mqcdxmDetails.brcdrw=txtbrcdrw.Text;
				
				
				// The same test as above chooses Update for an edited row and Add for the add row.
				if(dgData.EditItemIndex>=0 && e.Item.ItemIndex>=0)//更新记录
					new LogicLayer.xk_ssdssqb_mqcdxm().Update(xk_ssdssqb_mqcdxmDetails);
				else//添加新记录
					new LogicLayer.xk_ssdssqb_mqcdxm().Add(xk_ssdssqb_mqcdxmDetails);

				// Leaves edit mode and rebinds so the saved values appear.
				dgData.EditItemIndex=-1;
				BindData();
			}

		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The row's key from DataKeys names the record to delete; the confirm prompt set in
			// ItemCreated runs in the browser first.
			String	strKeyValue= dgData.DataKeys[e.Item.ItemIndex].ToString();
			new LogicLayer.xk_ssdssqb_mqcdxm ().Delete(strKeyValue);
			BindData();

		}

		/// <summary>
		/// Runs for every item, including the header and footer, whose ItemIndex is -1, so only
		/// data rows get the hover colours.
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
			// The row number shown is one more than the index, so index 0 shows "1".
			int intCurrentRowNum = (e.Item.ItemIndex + 1);
			if(lblXh != null)
				lblXh.Text=intCurrentRowNum.ToString();
			
			LinkButton LinkButton1=(LinkButton)e.Item.FindControl("LinkButton1");
			if(LinkButton1 != null)
				LinkButton1.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");

		}

		private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Removing the key means later reads on this page use an empty user id until it is set
			// again.
			Session.Remove("ssdssqbuserid");
			Response.Redirect("../../index.aspx");
		}

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Each bind queries dm_lwxtly once for every item that has a source list, using
			// lwxtlym as the value and lwxtly as the text, as the display subquery in BindData
			// does.
			DropDownList droxmly;
			droxmly=(DropDownList)e.Item.FindControl("droxmly");
			if(droxmly!=null)
			{
				droxmly.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, "select lwxtlym,lwxtly from dm_lwxtly").Tables[0].DefaultView; 
				droxmly.DataTextField="lwxtly";
				droxmly.DataValueField="lwxtlym";
				droxmly.DataBind();

				
			}

			DropDownList droxmly1;
			droxmly1=(DropDownList)e.Item.FindControl("droxmly1");
			if(droxmly1!=null)
			{
				droxmly1.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, "select lwxtlym,lwxtly from dm_lwxtly").Tables[0].DefaultView; 
				droxmly1.DataTextField="lwxtly";
				droxmly1.DataValueField="lwxtlym";
				droxmly1.DataBind();

			}
		}
	}
}
