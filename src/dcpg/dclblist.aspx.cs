/*
 * Maintains the dclb category list in a paged DataGrid. BindData loads every row and restores the
 * grid's page from Session["page"]. The edit, cancel, update and delete handlers change the table
 * or the edit index and then rebind. Update either renames the row being edited or, when no row is
 * in edit mode, inserts a new category.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;

namespace Gmis.dcpg
{
	/// <summary>
	/// dclblist 的摘要说明。
	/// </summary>
	public class dclblist : PageBase
	{
	 protected System.Web.UI.WebControls.Label lblNum;
	 protected System.Web.UI.WebControls.LinkButton lnkToExcel;
	 protected System.Web.UI.WebControls.LinkButton cmdRefresh;
	 protected System.Web.UI.WebControls.LinkButton cmdAdd;
	 protected System.Web.UI.WebControls.HyperLink lnkExit;
	 protected System.Web.UI.WebControls.DataGrid dgData;

	 private void Page_Load(object sender, System.EventArgs e)
	 {
		 if ( !Page.IsPostBack )
	 		BindData();
	 }

	 private void BindData() //数据绑定
	 {
	  String StrSql="select * from dclb";
	  DataSet ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,StrSql);
	  // A stored page index past the last page makes DataBind throw; the catch then binds the last
	  // page, so page 5 with 3 pages shows index 2.
	  dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString());
	  dgData.DataSource=ds.Tables[0].DefaultView;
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

	 #region Web 窗体设计器生成的代码
	 protected override void OnInit(EventArgs e)
	 {
	  //
	  // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
	  //
	  InitializeComponent();
	  base.OnInit(e);
	 }
		
	 private void InitializeComponent()
	 {    
	  this.lnkToExcel.Click+=new System.EventHandler(this.lnkToExcel_Click);
	  this.cmdAdd.Click+=new System.EventHandler(this.cmdAdd_Click);
	  this.dgData.ItemCreated+=new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
	  this.dgData.CancelCommand+=new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
	  this.dgData.EditCommand+=new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
	  this.dgData.UpdateCommand+=new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
	  this.dgData.DeleteCommand+=new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
	  this.Load += new System.EventHandler(this.Page_Load);

	 }

	 #endregion

	 private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
	 {
	  //当试图修改时
	  TextBox txtlbmc;
	  // When a row is in edit mode, the name comes from txtlbmc1 in that row; otherwise it comes
	  // from txtlbmc and becomes an insert.
	  if (dgData.EditItemIndex>=0)
	  {
	   if ( e.Item.ItemIndex < 0 || e.Item.ItemIndex >= dgData.Items.Count )	//数据超出范围
		return;
	   txtlbmc=((TextBox)e.Item.FindControl("txtlbmc1")); //取得类别名称
	  }
	  else
	  {
	   txtlbmc=((TextBox)e.Item.FindControl("txtlbmc"));
	  }
	  // Only an exactly empty name is rejected, so a name of spaces passes.
	  if (txtlbmc.Text=="")
	  {
	   PageCtrl.ShowMessage(this,"类别名称不可为空!");
	   return;
	  }
	  else
	  {
	   try
	   {
		if (dgData.EditItemIndex >=0)//取得要修改的项目编号,并修改。
		{
		 Label lbllbbh=(Label)e.Item.FindControl("lbllbbh");
		 String	strSql="update dclb set dclbmc='"+txtlbmc.Text.Replace("'","''")+"' where dclbid="+lbllbbh.Text+"";
		 SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strSql);
		}
		else//添加一条新的数据
		{
		 String strSql="insert into dclb(dclbmc) values('"+txtlbmc.Text.Replace("'","''")+"')";
		 SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strSql);				  
		}
	   }
	   catch(Exception E)
	   {
		PageCtrl.ShowMessage(this,E.Message);
		return;
	   }
	   // The grid leaves edit mode only after a successful write; on an error it returns earlier
	   // and stays in edit mode.
	   dgData.EditItemIndex = -1;
	   BindData();
	  }
	 }


	 private void dgData_CancelCommand(object source, DataGridCommandEventArgs e)
	 {
	  dgData.EditItemIndex = -1;
	  BindData();
	 }


	 private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
	 {
	  Label lbllbbh = (Label)e.Item.FindControl("lbllbbh");
	  // The id from the row's label is compared as a quoted string value.
	  string strSql="delete dclb where dclbid='"+lbllbbh.Text.Replace("'","''")+"'";
	  SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strSql);
	  BindData();
	 }


	 private void dgData_EditCommand(object source, DataGridCommandEventArgs e)
	 {
	  //开始修改
	  dgData.EditItemIndex = e.Item.ItemIndex;	
	  // Rebinding after setting the index makes the grid render that row with its edit template.
	  BindData();
	 }

	 private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
	 {
	  //使用鼠标事件
	  if ( e.Item.ItemIndex >= 0 )
	  {
	   e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
	   e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
	  }
	  //增加提示：删除确认
	  LinkButton lbtdel = (LinkButton)e.Item.FindControl("LinkButton1");
	  // Items without the delete link, such as the header, return null here and are skipped.
	  if (lbtdel!=null)
	  lbtdel.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')"); 
	 }

	 private void lnkToExcel_Click(object sender, System.EventArgs e)
	 {

	 }

	 private void cmdAdd_Click(object sender, System.EventArgs e)
	 {//当“添加”按钮被点击后
	 }
	}
}
