/*
 * Lists, adds, edits and deletes the yearly records in xk_bsdssqb_jsnzsssqk for the user id held
 * in Session["bsdssqbuserid"], shown in the dgData grid. BindData loads the rows on the first
 * request and after every change. The grid command handlers set EditItemIndex, send writes to
 * LogicLayer YearlyAchievementLogic, then rebind so the grid shows the new state. The exit button
 * clears that session key and leaves the page.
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
 public class AnnualAchievementPage : Nsoft.Common.PageBase
 {
  protected System.Web.UI.WebControls.ImageButton cmdExit;
  protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
  protected System.Web.UI.WebControls.DataGrid dgData;
  protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;

  protected Gmis.DeclarationPages.bsdssqbTab SsdssqbTab1;

  /// <summary>
  /// Runs on every request. The grid is bound only on the first visit because postbacks restore it
  /// from view state, and each command handler rebinds after changing it.
  /// </summary>
  private void Page_Load(object sender, System.EventArgs e)
  {
   
   PageCtrl.EnterCtrl(this,ts.IsNull(Request.QueryString["Action"],"").ToString());
   SsdssqbTab1.SetHotTab(11);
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
   // The user id is passed as a parameter rather than concatenated, so the session value never
   // becomes part of the SQL text.
   string sql="select * from xk_bsdssqb_jsnzsssqk where userid=@userid";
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
   dgData.EditItemIndex = e.Item.ItemIndex;
   BindData();

  }

  /// <summary>
  /// EditItemIndex tells the two paths apart. At 0 or more, an existing row is being edited and its
  /// controls carry the "1" suffix. Otherwise the command came from a row outside edit mode whose
  /// controls lack the suffix, and a new record is added.
  /// </summary>
  private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
  {
   LogicLayer.YearlyAchievementDetails aDetails=new LogicLayer.YearlyAchievementDetails();
   TextBox txtnd,txtzsssxm,txtsxwxm;

   if (dgData.EditItemIndex >= 0)
   {
    if (e.Item.ItemIndex<0 || e.Item.ItemIndex>=dgData.Items.Count)  return ;
    txtnd = (TextBox)e.Item.FindControl("txtnd1");
    txtzsssxm = (TextBox)e.Item.FindControl("txtzsssxm1");
    txtsxwxm = (TextBox)e.Item.FindControl("txtsxwxm1");
    aDetails.id=this.dgData.DataKeys[e.Item.ItemIndex].ToString();
   }
   else
   {
    txtnd = (TextBox)e.Item.FindControl("txtnd");
    txtzsssxm = (TextBox)e.Item.FindControl("txtzsssxm");
    txtsxwxm = (TextBox)e.Item.FindControl("txtsxwxm");
   }


   // Only the year field is required. When it is blank, an alert script is written, nothing is
   // saved and the grid is not rebound, so the typed values stay on screen.
   if (txtnd.Text.Trim()=="") Response.Write("<script language=javascript>alert('请输入年度!');</script>");
   else
   {
    aDetails.userid = ts.IsNull(Session["bsdssqbuserid"],"").ToString();
    aDetails.nd=txtnd.Text;
    aDetails.zsssxm=txtzsssxm.Text;
    aDetails.sxwxm=txtsxwxm.Text;
    //修改记录
    if (dgData.EditItemIndex >= 0)
     new LogicLayer.YearlyAchievementLogic().Update(aDetails);
    else//增加新的记录
     new LogicLayer.YearlyAchievementLogic().Add(aDetails);

    dgData.EditItemIndex = -1;
    BindData();
   }
  }

  private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
  {
   string keyValue = this.dgData.DataKeys[e.Item.ItemIndex].ToString();
   new LogicLayer.YearlyAchievementLogic().Delete(keyValue);

   BindData();
  }

  /// <summary>
  /// ItemCreated fires both on binding and when items are rebuilt from view state, so these client
  /// attributes are reattached on every request. Header and footer have ItemIndex -1 and get no
  /// hover colour.
  /// </summary>
  private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
  {
   //鼠标停留时高亮显示
   if (e.Item.ItemIndex>=0)
   {
    e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
    e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
   }

   LinkButton LinkButton1=(LinkButton)e.Item.FindControl("LinkButton1");
   if (LinkButton1!=null)  LinkButton1.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
  }

  private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
  {
   this.Session.Remove("bsdssqbuserid");
   Response.Redirect("../../index.aspx");

  }
 }
}
