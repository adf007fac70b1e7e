/*
 * Manages the project records in xk_bsdssqb_mqcdxm for the user in Session["bsdssqbuserid"]
 * through the same grid edit, add and delete cycle as the other pages, with writes going through
 * LogicLayer ProjectLogic. It also shows looked-up names. BindData joins the source code to
 * dm_lwxtly and turns field1 into a label, while ItemDataBound fills the source and rank drop-down
 * lists for each bound row that holds them. EditCommand relies on that binding having run before
 * it copies label values into the edit lists.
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
 public class ProjectDeclarationPage : Nsoft.Common.PageBase
 {
 protected System.Web.UI.WebControls.ImageButton cmdSaveExi;
 protected System.Web.UI.WebControls.ImageButton cmdExit;
 protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
 protected System.Web.UI.WebControls.DataGrid dgData;
 protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;

 protected Gmis.DeclarationPages.bsdssqbTab SsdssqbTab1;

 protected Gmis.DisciplineBuild.TutorInfo.BasicInfoTab BasicInfoTabs;

 private void Page_Load(object sender, System.EventArgs e)
 {
  PageCtrl.EnterCtrl(this,ts.IsNull(Request.QueryString["Action"],"").ToString());
  // ToLower makes the Action check case-insensitive, so "View" or "VIEW" also hide SsdssqbTab1 and
  // show BasicInfoTabs with tab 9.
  if (ts.IsNull(Request.QueryString["Action"],"").ToString().ToLower()=="view")
  {
   this.SsdssqbTab1.Visible=false;
   this.BasicInfoTabs.Visible=true;
   this.BasicInfoTabs.SetHotTab(9);
  }
  else
  {
   SsdssqbTab1.SetHotTab(10);
  }
  SsdssqbTab1.SetHotTab(10);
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
  this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
  this.cmdSaveExi.Click += new System.Web.UI.ImageClickEventHandler(this.cmdSaveExi_Click);
  this.cmdExit.Click += new System.Web.UI.ImageClickEventHandler(this.cmdExit_Click);
  this.Load += new System.EventHandler(this.Page_Load);

 }
 #endregion
 private void BindData()
 {
  // xmly1 is a correlated subquery returning the dm_lwxtly name whose code equals the row's xmly,
  // so a code with no match yields NULL.
  string sql="select id,userid,xmmc,qzsj,kyjf,brcdrw,xmly,xmly1=(select lwxtly from dm_lwxtly where lwxtlym=xk_bsdssqb_mqcdxm.xmly)";
  // field11 maps the codes '1' to '9' in field1 to display names. For example, field1 '3' gives
  // the third name listed. Any other value, including NULL, yields NULL because the CASE has no
  // ELSE.
  sql=sql+" ,field1,field2,case field1 when '1'then '自然基金' when '2' then '攻关' when '3' then '863计划' when '4' then '军工' when '5' then '高技术' when '6' then '企事业合作' when '7' then '社会科学基金' when '8' then '973' when '9' then '其他' end field11 ";
  sql=sql+" from xk_bsdssqb_mqcdxm ";
  // The user id is a parameter, keeping the session value out of the SQL text.
  sql=sql+" where userid=@userid";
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
  // The index is set and BindData runs first, which raises ItemDataBound and fills the edit lists.
  // Only after that can the loop below select values in those lists.
  dgData.EditItemIndex = e.Item.ItemIndex;
  BindData();
  // FindControl returns null for rows lacking these controls, so the checks skip them. Where both
  // exist, the label text carries the stored code into the list.
  foreach (DataGridItem item in dgData.Items)
  {
   DropDownList dropxmly = (DropDownList)item.FindControl("droxmly1");
   Label lblxmly = (Label)item.FindControl("lblxmly");
   if( dropxmly != null && lblxmly != null )
   {
    dropxmly.SelectedValue = lblxmly.Text.Trim();
   }
   DropDownList droxmlb = (DropDownList)item.FindControl("droxmlb1");
   Label lblxmlb= (Label)item.FindControl("lblxmlb");
   if( droxmlb != null && lblxmlb != null )
   {
    droxmlb.SelectedValue = lblxmlb.Text.Trim();
   }

  }

 }

 /// <summary>
 /// As on the sibling pages, an EditItemIndex of 0 or more means an existing row with "1"-suffixed
 /// controls is updated. Otherwise the unsuffixed controls supply a new record.
 /// </summary>
 private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
 {
  LogicLayer.ProjectDetails aDetails=new LogicLayer.ProjectDetails();
  TextBox txtxmmc,txtqzsj,txtkyjf,txtbrcdrw;
  DropDownList droxmly ,droxmlb,txtpm ;

  if (dgData.EditItemIndex >= 0)
  {
   if (e.Item.ItemIndex<0 || e.Item.ItemIndex>=dgData.Items.Count)  return ;
   txtxmmc = (TextBox)e.Item.FindControl("txtxmmc1");
   droxmly = (DropDownList)e.Item.FindControl("droxmly1");
   droxmlb = (DropDownList)e.Item.FindControl("droxmlb1");

   txtqzsj = (TextBox)e.Item.FindControl("txtqzsj1");
   txtkyjf = (TextBox)e.Item.FindControl("txtkyjf1");
   txtbrcdrw = (TextBox)e.Item.FindControl("txtbrcdrw1");
   txtpm = (DropDownList)e.Item.FindControl("txtpm1");

   aDetails.id=this.dgData.DataKeys[e.Item.ItemIndex].ToString();
  }
  else
  {
   txtxmmc = (TextBox)e.Item.FindControl("txtxmmc");
   droxmly = (DropDownList)e.Item.FindControl("droxmly");
   droxmlb = (DropDownList)e.Item.FindControl("droxmlb");
   
   txtqzsj = (TextBox)e.Item.FindControl("txtqzsj");
   txtkyjf = (TextBox)e.Item.FindControl("txtkyjf");
   txtbrcdrw = (TextBox)e.Item.FindControl("txtbrcdrw");
   txtpm = (DropDownList)e.Item.FindControl("txtpm");
  }


  // Name, time span and own task are required and are checked in that order. The funding field and
  // the source, category and rank lists are saved as they stand.
  if (txtxmmc.Text.Trim()=="") Response.Write("<script language=javascript>alert('请输入项目名称及下达编号!');</script>");
  else if (txtqzsj.Text.Trim()=="") Response.Write("<script language=javascript>alert('请输入起讫时间!');</script>");
  else if (txtbrcdrw.Text.Trim()=="") Response.Write("<script language=javascript>alert('请输入本人承担任务!');</script>");

  else
  {
   aDetails.userid = ts.IsNull(Session["bsdssqbuserid"],"").ToString();
   aDetails.xmmc=txtxmmc.Text;
   aDetails.xmly=droxmly.SelectedValue;
   aDetails.field1=droxmlb.SelectedValue ;
   aDetails.qzsj=txtqzsj.Text;
   aDetails.kyjf=txtkyjf.Text;
   aDetails.brcdrw=txtbrcdrw.Text;
   // Stores the rank list's selected value in field2. That value is one of the literal rows the
   // list was bound with in ItemDataBound.
   aDetails.field2=txtpm.SelectedItem.Value ;
   //修改记录
   if (dgData.EditItemIndex >= 0)
    new LogicLayer.ProjectLogic().Update(aDetails);
   else//增加新的记录
    new LogicLayer.ProjectLogic().Add(aDetails);

   // Leaving edit mode before the rebind shows the saved row read-only.
   dgData.EditItemIndex = -1;
   BindData();
  }
 }

 private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
 {
  string keyValue = this.dgData.DataKeys[e.Item.ItemIndex].ToString();
  new LogicLayer.ProjectLogic().Delete(keyValue);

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
  //添加序号
  Label lblXh=(Label)e.Item.FindControl("lblXh");
  // Numbering is one-based from the item index. For example, the third data row has ItemIndex 2
  // and shows "3". Items without lblXh are skipped.
  int i=e.Item.ItemIndex+1;
  if (lblXh!=null) lblXh.Text=i.ToString();

  LinkButton LinkButton1=(LinkButton)e.Item.FindControl("LinkButton1");
  if (LinkButton1!=null)  LinkButton1.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
 }

 private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
 {
  this.Session.Remove("bsdssqbuserid");
  Response.Redirect("../../index.aspx");

 }

 /// <summary>
 /// Runs once per item as the grid binds. Any list the item does not contain is skipped, so each
 /// lookup query runs only for items that hold that control.
 /// </summary>
 private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
 {
  DropDownList dropxmly = (DropDownList)e.Item.FindControl("droxmly");
  DropDownList dropxmly1 = (DropDownList)e.Item.FindControl("droxmly1");

  if( dropxmly != null )
  {
   // The list shows lwxtly names but posts lwxtlym codes. That code is what UpdateCommand stores
   // in xmly and what the subquery in BindData looks up.
   dropxmly.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select lwxtlym,lwxtly from dm_lwxtly").Tables[0].DefaultView;
   dropxmly.DataTextField = "lwxtly";
   dropxmly.DataValueField = "lwxtlym";
   dropxmly.DataBind();
  }

  if( dropxmly1 != null )
  {
   dropxmly1.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select lwxtlym,lwxtly from dm_lwxtly").Tables[0].DefaultView;
   dropxmly1.DataTextField = "lwxtly";
   dropxmly1.DataValueField = "lwxtlym";
   dropxmly1.DataBind();
  }

   DropDownList txtpm = (DropDownList)e.Item.FindControl("txtpm");
   DropDownList txtpm1 = (DropDownList)e.Item.FindControl("txtpm1");
  if( txtpm != null )
  {
   // The rank list is built from a fixed set of literal rows, with text and value equal in each
   // row.
   txtpm.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select '无' dm,'无' dmmc union select '1' dm,'1' dmmc union select '2' dm,'2' dmmc union select '3' dm,'3' dmmc union select '4' dm,'4' dmmc union select '5' dm,'5' dmmc union select '6' dm,'6' dmmc union select '7' dm,'7' dmmc union select '8' dm,'8' dmmc").Tables[0].DefaultView;
   txtpm.DataTextField = "dmmc";
   txtpm.DataValueField = "dm";
   txtpm.DataBind();
  }
  if( txtpm1 != null )
  {
   txtpm1.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select '无' dm,'无' dmmc union select '1' dm,'1' dmmc union select '2' dm,'2' dmmc union select '3' dm,'3' dmmc union select '4' dm,'4' dmmc union select '5' dm,'5' dmmc union select '6' dm,'6' dmmc union select '7' dm,'7' dmmc union select '8' dm,'8' dmmc").Tables[0].DefaultView;
   txtpm1.DataTextField = "dmmc";
   txtpm1.DataValueField = "dm";
   txtpm1.DataBind();
  }

 }

 private void cmdSaveExi_Click(object sender, System.Web.UI.ImageClickEventArgs e)
 {

 }
 }
}
