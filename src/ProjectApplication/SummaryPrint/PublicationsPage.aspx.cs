/*
 * Shows, adds, edits and deletes the publication rows of the user in the ssdssqbuserid session
 * entry through the dgData grid. BindData queries the rows and rebinds, and each command handler
 * changes EditItemIndex or calls PublicationDao before calling BindData so the grid reflects the
 * change. During binding, ItemDataBound fills the type and ranking drop-down lists, and
 * ItemCreated adds row numbers, hover colours, the combined index label and the delete
 * confirmation. EditCommand then copies stored codes from labels into the edit row's controls.
 * Control IDs ending in 1 belong to the row being edited, and IDs without the suffix belong to the
 * row used for new entries.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
namespace Gmis.ProjectApplication.SummaryPrint
{
	public class PublicationsPage : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.ImageButton cmdExit;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.CheckBox chkei;
		protected System.Web.UI.WebControls.CheckBox chksci;
		protected System.Web.UI.WebControls.CheckBox chkistp;
		protected Gmis.ProjectApplication.SummaryPrint.ssdssqbTab ssdssqbTab1;
		protected Gmis.DisciplineBuild.TutorInfo.BasicInfoTab BasicInfoNavTab;

		private void Page_Load(object sender, System.EventArgs e)
		{
			PageCtrl.EnterCtrl(this,ts.IsNull(Request.QueryString["Action"],"").ToString());
			
			// The comparison is lower-cased, so "View" or "VIEW" also switch to BasicInfoNavTab
			// with tab 5; any other value highlights tab 4 on ssdssqbTab1.
			if(ts.IsNull(Request.QueryString["Action"],"").ToString().ToLower()=="view")
			{
				ssdssqbTab1.Visible = false;
				BasicInfoNavTab.Visible = true;
				BasicInfoNavTab.SetHotTab(5);
			}
			else
				ssdssqbTab1.SetHotTab(4);
			// On postbacks the grid is not rebound here; the command handlers rebind after they
			// change data or edit state.
			if(!Page.IsPostBack)
				BindData();
		}

		protected  override void OnInit(EventArgs e)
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

		private void BindData()
		{//访问数据库，把数据绑定到表格上
			
			string sqlStr;
			// gnw1 is the display name looked up in dm_dsfblwqklx for the stored code gnw.
			sqlStr="select id,userid,lwtm,kwmc,gnw1=(select dmmc from dm_dsfblwqklx where dm=gnw),";
			// ei1 joins a label for each flag equal to '1': ei='1', sci='0', istp='1' gives "EI
			// ISTP", and all three '0' gives "". The raw gnw, ei, sci and istp columns are also
			// selected so the templates can hold the stored codes.
			sqlStr+="  gnw,ei,case when ei='1' then 'EI' else '' end+case when sci='1' then ' SCI' else '' end+case when istp='1' then ' ISTP' else '' end ei1,";
			sqlStr+=" sci,istp,jq,pm,field1,field2";
			sqlStr+=" from xk_ssdssqb_fblwqk";
			sqlStr+=" where userid=@userid";

			// A missing session entry becomes an empty user id.
			dgData.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,sqlStr,new SqlParameter("@userid",ts.IsNull(Session["ssdssqbuserid"],"").ToString())).Tables[0].DefaultView;
			dgData.DataBind();
		}

		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{//点击修改按钮后的"取消"
			// Rebinding is what redraws the edited row with its display template after the index
			// is cleared.
			dgData.EditItemIndex=-1;
			BindData();
		}
		
		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{//点击修改按钮
			// The index must be set before BindData so the edit template is created. Its drop-down
			// lists are filled by ItemDataBound during that bind, so the FindControl calls below
			// find controls with their options present.
			dgData.EditItemIndex=e.Item.ItemIndex;
			BindData();

			DropDownList drpgnw1;
			Label lblgnw;
			// Items lacking either control of a pair are skipped by the null checks, so in
			// practice only the row holding the "1"-suffixed controls is changed.
			foreach (DataGridItem DataGridItem1 in dgData.Items)
			{
				drpgnw1=(DropDownList)DataGridItem1.FindControl("drpgnw1");
				lblgnw=(Label)DataGridItem1.FindControl("lblgnw");
				if(drpgnw1!=null && lblgnw!=null)
				{
					drpgnw1.SelectedValue=lblgnw.Text.Trim();
				}
			
				System.Web.UI.WebControls.CheckBox chkei1;
				System.Web.UI.WebControls.Label lblei;
				chkei1=(CheckBox)DataGridItem1.FindControl("chkei1"); 
				lblei=(Label) DataGridItem1.FindControl("lblei");
				// A box is checked only when the label reads exactly "1" after trimming.
				if(chkei1!=null && lblei!=null)
					chkei1.Checked = lblei.Text.Trim()=="1";

				chkei1=(CheckBox)DataGridItem1.FindControl("chksci1"); 
				lblei=(Label) DataGridItem1.FindControl("lblsci");
				if(chkei1!=null && lblei!=null)
					chkei1.Checked = lblei.Text.Trim()=="1";

				chkei1=(CheckBox)DataGridItem1.FindControl("chkistp1"); 
				lblei=(Label) DataGridItem1.FindControl("lblistp");
				if(chkei1!=null && lblei!=null)
					chkei1.Checked = lblei.Text.Trim()=="1";
			}
		}
		
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			LogicLayer.xk_ssdssqb_fblwqkDetails fblwqk=new LogicLayer.xk_ssdssqb_fblwqkDetails();

			TextBox txtlwtm,txtkwmc,txtjq,txtzz;
			DropDownList txtpm,drpgnw;
			System.Web.UI.WebControls.CheckBox chkei,chksci,chkistp;

			// Both tests must pass for the Update path; a command from the entry row falls to the
			// else branch and leads to Add.
			if(dgData.EditItemIndex>=0 && e.Item.ItemIndex>=0)
			{
				if (e.Item.ItemIndex <0 ||e.Item.ItemIndex>=dgData.Items.Count)
					return;
				txtlwtm = (TextBox) e.Item.FindControl("txtlwtm1");
				txtkwmc = (TextBox) e.Item.FindControl("txtkwmc1");
				txtjq = (TextBox) e.Item.FindControl("txtjq1");
				txtpm = (DropDownList) e.Item.FindControl("txtpm1");
				txtzz = (TextBox) e.Item.FindControl("txtzz1");
				drpgnw = (DropDownList) e.Item.FindControl("drpgnw1");

				chkei=(CheckBox)e.Item.FindControl("chkei1");
				chksci=(CheckBox)e.Item.FindControl("chksci1");
				chkistp=(CheckBox)e.Item.FindControl("chkistp1");

				// The grid's data key for the clicked row identifies which stored record the
				// Update changes.
				fblwqk.id=dgData.DataKeys[e.Item.ItemIndex].ToString();
			}
			else
			{
				txtlwtm = (TextBox) e.Item.FindControl("txtlwtm");
				txtkwmc = (TextBox) e.Item.FindControl("txtkwmc");
				txtjq = (TextBox) e.Item.FindControl("txtjq");
				txtpm = (DropDownList) e.Item.FindControl("txtpm");
				txtzz = (TextBox) e.Item.FindControl("txtzz");			
				drpgnw = (DropDownList) e.Item.FindControl("drpgnw");

				chkei=(CheckBox)e.Item.FindControl("chkei");
				chksci=(CheckBox)e.Item.FindControl("chksci");
				chkistp=(CheckBox)e.Item.FindControl("chkistp");
			}

			// The first empty field stops the save with an alert, and the grid stays in edit mode.
			// The ranking list holds "无" and "1" to "8", so every option passes the ranking test.
			// The author box and type list are not checked.
			if (txtlwtm.Text.Trim()=="")
				Response.Write("<script language=javascript>alert('"+"请输入论文题目!"+"');</script>");
			else if (txtkwmc.Text.Trim()=="")
				Response.Write("<script language=javascript>alert('"+"请输入刊物名称!"+"');</script>");
			else if (txtjq .Text.Trim()=="")
				Response.Write("<script language=javascript>alert('"+"请输入卷期!"+"');</script>");
			else if (txtpm .SelectedItem.Value.Trim()=="")
				Response.Write("<script language=javascript>alert('"+"请输入排名!"+"');</script>");
			else
			{
				fblwqk.userid=ts.IsNull(Session["ssdssqbuserid"],"").ToString(); 
				fblwqk.lwtm=txtlwtm.Text ;
				fblwqk.kwmc=txtkwmc.Text;
				fblwqk.jq=txtjq.Text;
				fblwqk.pm=txtpm.SelectedItem.Value;
				fblwqk.gnw=drpgnw.SelectedValue;
				// Flags are stored as "1" or "0", matching the '1' tests in the BindData query and
				// in EditCommand.
				fblwqk.ei=chkei.Checked?"1":"0";
				fblwqk.sci=chksci.Checked?"1":"0";
				fblwqk.istp=chkistp.Checked?"1":"0";
				fblwqk.field1=txtzz.Text;

				// Repeats the test from the top so Update and Add match the controls that were
				// read.
				if (dgData.EditItemIndex>=0 && e.Item.ItemIndex>=0)
					new LogicLayer.PublicationDao().Update(fblwqk);
				else
					new LogicLayer.PublicationDao().Add(fblwqk);

				// Leaves edit mode and rebinds so the saved row shows in display form.
				dgData.EditItemIndex=-1;
				BindData();
			}
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The key comes from the clicked row; the browser confirm added in ItemCreated must
			// have returned true for this postback to happen.
			string id=dgData.DataKeys[e.Item.ItemIndex].ToString();
			new LogicLayer.PublicationDao().Delete(id);

			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header and footer items have ItemIndex -1 and get no hover colours.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';"); 
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';"); 
			}
			
			//设置序号
			Label lblXh=(Label)e.Item.FindControl("lblXh");
			// Data rows are numbered from 1: the first row has ItemIndex 0 and shows 1.
			int Xh=e.Item.ItemIndex+1;
			if(lblXh !=null)
				lblXh.Text=Xh.ToString();
			
			Label lblei=(Label)e.Item.FindControl("lblei");
			Label lblsci=(Label)e.Item.FindControl("lblsci");
			Label lblistp=(Label)e.Item.FindControl("lblistp");
			if(lblei!=null)
			{
				// The label text becomes a list of index names: lblei "1", lblsci "0" and lblistp
				// "1" give "EI收录<br>ISTP收录", and lblei "0" with lblsci "1" gives "<br>SCI收录".
				lblei.Text=lblei.Text=="1"?"EI收录":"";
				if(lblsci!=null)
					lblei.Text+=(lblsci.Text=="1"?"<br>SCI收录":"");//HTML里是<br>换行，文本文件里显示成\n
				if(lblistp!=null)
					lblei.Text+=(lblistp.Text=="1"?"<br>ISTP收录":"");
			}

			//删除警告
			LinkButton btndel=(LinkButton)e.Item.FindControl("LinkButton1");
			if(btndel !=null)
				btndel.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}

		private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{//退出
			Session.Remove("ssdssqbuserid");
			Response.Redirect("../../index.aspx");
		}

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			DropDownList drpgnw=(DropDownList)e.Item.FindControl("drpgnw");
			DropDownList drpgnw1=(DropDownList)e.Item.FindControl("drpgnw1");
			if (drpgnw!=null)
			{
				// Every item with this list runs its own query; text comes from dmmc and value
				// from dm, the code later stored in gnw.
				drpgnw.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from dm_dsfblwqklx").Tables[0].DefaultView;
				drpgnw.DataTextField="dmmc";
				drpgnw.DataValueField="dm";
				drpgnw.DataBind();
			}
			if (drpgnw1!=null)
			{
				drpgnw1.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from dm_dsfblwqklx").Tables[0].DefaultView;
				drpgnw1.DataTextField="dmmc";
				drpgnw1.DataValueField="dm";
				drpgnw1.DataBind();
			}

			DropDownList txtpm=(DropDownList)e.Item.FindControl("txtpm");
			DropDownList txtpm1=(DropDownList)e.Item.FindControl("txtpm1");
			if (txtpm!=null)
			{
				// The options come from a constant query, with matching text and value, so pm is
				// stored as "无" or one of "1" to "8".
				txtpm.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select '无' dm,'无' dmmc union select '1' dm,'1' dmmc union select '2' dm,'2' dmmc union select '3' dm,'3' dmmc union select '4' dm,'4' dmmc union select '5' dm,'5' dmmc union select '6' dm,'6' dmmc union select '7' dm,'7' dmmc union select '8' dm,'8' dmmc").Tables[0].DefaultView;
				txtpm.DataTextField="dmmc";
				txtpm.DataValueField="dm";
				txtpm.DataBind();
			}
			if (txtpm1!=null)
			{
				txtpm1.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select '无' dm,'无' dmmc union select '1' dm,'1' dmmc union select '2' dm,'2' dmmc union select '3' dm,'3' dmmc union select '4' dm,'4' dmmc union select '5' dm,'5' dmmc union select '6' dm,'6' dmmc union select '7' dm,'7' dmmc union select '8' dm,'8' dmmc").Tables[0].DefaultView;
				txtpm1.DataTextField="dmmc";
				txtpm1.DataValueField="dm";
				txtpm1.DataBind();
			}
		}
	}
}
