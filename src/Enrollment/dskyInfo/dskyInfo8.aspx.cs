/*
 * Lists, adds, edits and deletes project rows in xk_ssdssqb_mqcdxm for the user whose key comes
 * from the "id" query-string value. BindData is the only reader. Each grid command handler first
 * sets EditItemIndex, writes through LogicLayer.xk_ssdssqb_mqcdxm, then calls BindData so the grid
 * re-reads the table. During that binding, dgData_ItemDataBound fills each row's source and
 * category drop-downs from code tables. Edit and Cancel then select each row's stored code, which
 * they copy from hidden labels.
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
	public class dskyInfo8 : PageBase
	{
		protected System.Web.UI.WebControls.ImageButton cmdExit;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;

		/// <summary>
		/// The permission check runs on every request, with an empty Action when none is given.
		/// Binding runs only on the first request, so on a postback the grid comes from view state
		/// and its command events can still find the row that raised them.
		/// </summary>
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
this.dgData.ItemDataBound += new DataGridItemEventHandler(this.dgData_ItemDataBound);
this.cmdExit.Click += new System.Web.UI.ImageClickEventHandler(this.cmdExit_Click);
this.Load += new System.EventHandler(this.Page_Load);

		}

		private void BindData()
		{
	
			// The correlated subqueries add display names: xmly1 from dm_lwxtly and field11 from
			// dm_xmlb. A code with no match in its table gives null.
			string StrSql = "select id,userid,xmmc,qzsj,kyjf,brcdrw,xmly,xmly1=(select lwxtly from dm_lwxtly where lwxtlym=xk_ssdssqb_mqcdxm.xmly) ";
			StrSql+=" ,field1,field11=(select dmmc from dm_xmlb where dm=xk_ssdssqb_mqcdxm.field1)  ";
			StrSql+=" from xk_ssdssqb_mqcdxm ";
			// Quotes are doubled inside the literal, so a'b becomes 'a''b'. A missing id gives
			// userid='', which matches only rows whose userid is empty.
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
			// This loop must come after BindData, because ItemDataBound fills the lists during
			// binding. Each list's SelectedValue is set from its label's code. A code that is not
			// in the list makes the DropDownList setter throw.
			foreach(DataGridItem mydg in this.dgData.Items)
			{			
				
				DropDownList myxmly1 = (DropDownList)mydg.FindControl("droxmly1");
				Label mydm = (Label)mydg.FindControl("lblxmly");
				if (myxmly1!=null && mydm!=null)
					myxmly1.SelectedValue = mydm.Text.Trim();

				DropDownList myxmlb1 = (DropDownList)mydg.FindControl("droxmlb1");
				Label mydm1 = (Label)mydg.FindControl("lblxmlb");
				if (myxmlb1!=null && mydm1!=null)
					myxmlb1.SelectedValue = mydm1.Text.Trim();
				
			}
		}

		//编辑状态
		private void dgData_EditCommand(object source, DataGridCommandEventArgs e)
		{
			// EditItemIndex is set before rebinding so that the chosen row is rendered with its
			// edit controls, the ones whose names end in 1.
			dgData.EditItemIndex = e.Item.ItemIndex;
			BindData();

			foreach(DataGridItem mydg in this.dgData.Items)
			{			
				
				DropDownList myxmly1 = (DropDownList)mydg.FindControl("droxmly1");
				Label mydm = (Label)mydg.FindControl("lblxmly");
				if (myxmly1!=null && mydm!=null)
					myxmly1.SelectedValue = mydm.Text.Trim();

				DropDownList myxmlb1 = (DropDownList)mydg.FindControl("droxmlb1");
				Label mydm1 = (Label)mydg.FindControl("lblxmlb");
				if (myxmlb1!=null && mydm1!=null)
					myxmlb1.SelectedValue = mydm1.Text.Trim();
			}
		}

		//编辑更新
		private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
		{
			LogicLayer.xk_ssdssqb_mqcdxmDetails w = new LogicLayer.xk_ssdssqb_mqcdxmDetails();
			
			TextBox xmmc,qzsj,kyjf,brcdrw;
			DropDownList xmly,xmlb;
			// EditItemIndex chooses the mode. If it is 0 or more, the edited row is updated from
			// the controls ending in 1, keyed by DataKeys. If it is -1, a new record is added from
			// the unsuffixed controls in the item that raised the command.
			if (dgData.EditItemIndex >= 0 )
			{
				
				//数据检验
				if (e.Item.ItemIndex < 0 || e.Item.ItemIndex >= dgData.Items.Count)
					return;
					
				//更新datagrid数据
				xmmc = (TextBox)e.Item.FindControl("txtxmmc1"); 
				xmly = (DropDownList)e.Item.FindControl("droxmly1");
				xmlb = (DropDownList)e.Item.FindControl("droxmlb1");
				qzsj = (TextBox)e.Item.FindControl("txtqzsj1"); 
				kyjf = (TextBox)e.Item.FindControl("txtkyjf1"); 
				brcdrw = (TextBox)e.Item.FindControl("txtbrcdrw1"); 
				w.id = dgData.DataKeys[e.Item.ItemIndex].ToString();
			}
			else
			{
				xmmc = (TextBox)e.Item.FindControl("txtxmmc"); 
				xmly = (DropDownList)e.Item.FindControl("droxmly");
				xmlb = (DropDownList)e.Item.FindControl("droxmlb");
				qzsj = (TextBox)e.Item.FindControl("txtqzsj"); 
				kyjf = (TextBox)e.Item.FindControl("txtkyjf"); 
				brcdrw = (TextBox)e.Item.FindControl("txtbrcdrw"); 
			}
	
			// The fields are checked in order. The first blank one writes an alert script into the
			// response and returns without saving, so the grid stays in its current mode.
			if (xmmc.Text.Trim() == "")
				Response.Write("<script language=javascript>alert('请输入项目名称及下达编号!');</script>");
			else if (qzsj.Text.Trim() == "")
				Response.Write("<script language=javascript>alert('请输入起讫时间!');</script>");
			else if (kyjf.Text.Trim() == "")
				Response.Write("<script language=javascript>alert('请输入科研经费!');</script>");
			else if (brcdrw.Text.Trim() == "")
				Response.Write("<script language=javascript>alert('请输入本人承担任务!');</script>");
			else
			{
			w.userid = ts.IsNull(Request.QueryString["id"], "").ToString();
			w.xmmc= xmmc.Text;
			// Both values are codes: xmly is the lwxtlym of dm_lwxtly, and field1 is the dm of
			// dm_xmlb.
			w.xmly=xmly.SelectedValue;
			w.field1=xmlb.SelectedValue;
			w.qzsj= qzsj.Text;
			w.kyjf = kyjf.Text;
			w.brcdrw=brcdrw.Text;

			if (dgData.EditItemIndex >= 0 )
				(new LogicLayer.xk_ssdssqb_mqcdxm()).Update(w);
			else
				(new LogicLayer.xk_ssdssqb_mqcdxm()).Add(w);
		

			// Clearing EditItemIndex before BindData returns every row to read mode after the
			// save.
			dgData.EditItemIndex = -1;
			
			BindData();
			}
		}

		//删除
		private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
		{	
			// The grid's DataKeys follow item order, so ItemIndex gives this row's key.
			string id = dgData.DataKeys[e.Item.ItemIndex].ToString();

            (new LogicLayer.xk_ssdssqb_mqcdxm()).Delete(id);

			BindData();    
		}

		//行高亮,删除警告框
		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			//行变色
			if (e.Item.ItemIndex >= 0)
			{
				// Header and footer items have an ItemIndex of -1, so only data rows get the hover
				// colours.
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			Label lnkNo=(Label)e.Item.FindControl("lblXh");
			// Rows are numbered from 1: the item at index 0 shows 1.
			int rowsnew = e.Item.ItemIndex +1 ;
			if(lnkNo!=null)
				lnkNo.Text=rowsnew.ToString();
			//删除警告框
			LinkButton linkbtn=(LinkButton)e.Item.FindControl("LinkButton1");
			// The click returns the result of confirm, so choosing Cancel stops the postback and
			// nothing is deleted.
			if(linkbtn!=null)
				linkbtn.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}

		//返回首页
		private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            Response.Redirect("../../index.aspx");
		}
		/// <summary>
		/// Runs for every item. Each drop-down it finds costs its own query, so an item that holds
		/// both an unsuffixed list and a list ending in 1 runs one query per list.
		/// </summary>
		private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
		{

			DropDownList droxmly = (DropDownList)e.Item.FindControl("droxmly");
			DropDownList droxmly1 = (DropDownList)e.Item.FindControl("droxmly1");

			DropDownList droxmlb = (DropDownList)e.Item.FindControl("droxmlb");
			DropDownList droxmlb1 = (DropDownList)e.Item.FindControl("droxmlb1");
	
			if (droxmly!=null)
			{
			// The value field is the code and the text field is the name, so SelectedValue yields
			// the code that Update saves.
			string mySql = "select lwxtlym,lwxtly from dm_lwxtly";
			DataSet myDS = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, mySql);
			                            
			droxmly.DataSource = myDS.Tables[0].DefaultView;
			droxmly.DataTextField = "lwxtly";
			droxmly.DataValueField = "lwxtlym";
			droxmly.DataBind();
			}

			if (droxmly1!=null)
			{
			string mySql = "select lwxtlym,lwxtly from dm_lwxtly";
			DataSet myDS = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, mySql);
			                            
			droxmly1.DataSource = myDS.Tables[0].DefaultView;
			droxmly1.DataTextField = "lwxtly";
			droxmly1.DataValueField = "lwxtlym";
			droxmly1.DataBind();
			}

			
			if (droxmlb!=null)
			{
				// The category lists use the same pattern: dm is the value and dmmc is the text.
				string mySql = "select dm,dmmc from dm_xmlb ";
				DataSet myDS = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, mySql);
			                            
				droxmlb.DataSource = myDS.Tables[0].DefaultView;
				droxmlb.DataTextField = "dmmc";
				droxmlb.DataValueField = "dm";
				droxmlb.DataBind();
			}
			   
			if (droxmlb1!=null)
			{
				string mySql = "select dm,dmmc from dm_xmlb ";
				DataSet myDS = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, mySql);
			                            
				droxmlb1.DataSource = myDS.Tables[0].DefaultView;
				droxmlb1.DataTextField = "dmmc";
				droxmlb1.DataValueField = "dm";
				droxmlb1.DataBind();
			}
		}
}
}
