/*
 * Follows the same grid workflow as the yearly page, but for records in xk_bsdssqb_xzzdbsqk, with
 * four fields per record written through LogicLayer SupervisionLogic. First visits bind the grid.
 * Later visits run one grid command, and each command ends by rebinding with the user id from
 * Session["bsdssqbuserid"].
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using System.Data.SqlClient;
using System.Web.Mail;
namespace Gmis.DeclarationPages
{
 public class DoctoralSupervisionPage : Nsoft.Common.PageBase
 {
  protected System.Web.UI.WebControls.ImageButton cmdExit;
  protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
  protected System.Web.UI.WebControls.DataGrid dgData;
  protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;

  protected Gmis.DeclarationPages.bsdssqbTab SsdssqbTab1;

  private void Page_Load(object sender, System.EventArgs e)
  {
   PageCtrl.EnterCtrl(this,ts.IsNull(Request.QueryString["Action"],"").ToString());
   // This page passes 12 to the shared tab control. The yearly page passes 11, and the project
   // page passes 10, or 9 on another tab control in view mode.
   SsdssqbTab1.SetHotTab(12);
   
   if (!Page.IsPostBack) BindData();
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
   this.cmdExit.Click += new System.Web.UI.ImageClickEventHandler(this.cmdExit_Click);
   this.Load += new System.EventHandler(this.Page_Load);

  }
  #endregion
  private void BindData()
  {
   string sql="select * from xk_bsdssqb_xzzdbsqk where userid=@userid";
   SqlParameter userParam=new SqlParameter("@userid",ts.IsNull(Session["bsdssqbuserid"],"").ToString());
   this.dgData.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,sql,userParam).Tables[0].DefaultView;
   this.dgData.DataBind();
  }

  private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
  {
   dgData.EditItemIndex = -1;
   BindData();
  }

  private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
  {
   // Setting the row index and rebinding makes the grid render that row with its edit template.
   dgData.EditItemIndex = e.Item.ItemIndex;
   BindData();

  }

  private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
  {
   LogicLayer.SupervisionDetails aDetails=new LogicLayer.SupervisionDetails();
   TextBox txtsj,txtdsxm,txtbssxxm,txtbrcdgz;

   if (dgData.EditItemIndex >= 0)
   {
    // Keeps the DataKeys lookup below inside the range of bound rows.
    if (e.Item.ItemIndex<0 || e.Item.ItemIndex>=dgData.Items.Count)  return ;
    txtsj = (TextBox)e.Item.FindControl("txtsj1");
    txtdsxm = (TextBox)e.Item.FindControl("txtdsxm1");
    txtbssxxm = (TextBox)e.Item.FindControl("txtbssxxm1");
    txtbrcdgz = (TextBox)e.Item.FindControl("txtbrcdgz1");
    aDetails.id=this.dgData.DataKeys[e.Item.ItemIndex].ToString();
   }
   else
   {
    txtsj = (TextBox)e.Item.FindControl("txtsj");
    txtdsxm = (TextBox)e.Item.FindControl("txtdsxm");
    txtbssxxm = (TextBox)e.Item.FindControl("txtbssxxm");
    txtbrcdgz = (TextBox)e.Item.FindControl("txtbrcdgz");
   }


   // The four fields are checked in order and only the first blank one is reported. For example, a
   // filled time with a blank supervisor name gives only the name alert. Nothing is saved until
   // all four are non-blank after trimming.
   if (txtsj.Text.Trim()=="") Response.Write("<script language=javascript>alert('请输入起迄时间!');</script>");
   else if (txtdsxm.Text.Trim()=="") Response.Write("<script language=javascript>alert('请输入导师姓名!');</script>");
   else if (txtbssxxm.Text.Trim()=="") Response.Write("<script language=javascript>alert('请输入博士生姓名!');</script>");
   else if (txtbrcdgz.Text.Trim()=="") Response.Write("<script language=javascript>alert('请输入本人承担工作!');</script>");
   else
   {
    aDetails.userid = ts.IsNull(Session["bsdssqbuserid"],"").ToString();
    aDetails.sj=txtsj.Text;
    aDetails.dsxm=txtdsxm.Text;
    aDetails.bssxxm=txtbssxxm.Text;
    aDetails.brcdgz=txtbrcdgz.Text;
    //修改记录
    if (dgData.EditItemIndex >= 0)
     new LogicLayer.SupervisionLogic().Update(aDetails);
    else//增加新的记录
     new LogicLayer.SupervisionLogic().Add(aDetails);

    // Returning to -1 before the rebind takes the grid out of edit mode, so the saved row shows
    // read-only.
    dgData.EditItemIndex = -1;
    BindData();
   }
  }

  private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
  {
   // DataKeys holds the key of each bound row, so the clicked item's index picks the record to
   // delete.
   string keyValue = this.dgData.DataKeys[e.Item.ItemIndex].ToString();
   new LogicLayer.SupervisionLogic().Delete(keyValue);

   BindData();
  }

  private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
  {
   //鼠标停留时高亮显示
   if (e.Item.ItemIndex>=0)
   {
    e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
    e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
   }

   LinkButton LinkButton1=(LinkButton)e.Item.FindControl("LinkButton1");
   // Returning false from confirm cancels the postback, so the delete command never reaches the
   // server.
   if (LinkButton1!=null)  LinkButton1.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
  }

  private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
  {
   // Removing the key clears the user context that BindData and UpdateCommand read, before the
   // redirect.
   this.Session.Remove("bsdssqbuserid");
   Response.Redirect("../../index.aspx");

  }
 }
}
