/*
 * Manages the published-paper rows in xk_ssdssqb_fblwqk for the userid from the id query-string
 * value through an inline-editing grid. BindData selects the raw gnw, ei, sci and istp flags
 * together with display columns built in SQL. ItemCreated turns the flag labels into text, and
 * EditCommand copies label values into a drop-down and three checkboxes after rebinding.
 * UpdateCommand reads either the edit row's 1-suffixed controls or the unsuffixed ones, requires
 * four text fields, and saves through PublicationDao with each checkbox stored as "1" or "0".
 * Every command ends with BindData.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LogicLayer;
using Belbedor.Common;
using System.Data.SqlClient;
using GmisData;

namespace Gmis.Enrollment.dskyInfo
{
	/// <summary>
	/// dskyInfo4 的摘要说明。
	/// </summary>
	public class dskyInfo4 : PageBase
	{
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.ImageButton cmdExit;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.CheckBox chkei;
		protected System.Web.UI.WebControls.CheckBox chksci;
		protected System.Web.UI.WebControls.CheckBox chkistp;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			PageCtrl.EnterCtrl(this,ts.IsNull(Request.QueryString["Action"],"").ToString() );//输入事件控制
			if (!IsPostBack)//第一次调用页面时进入,避免重复操作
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
			this.dgData.ItemCreated +=new DataGridItemEventHandler(dgData_ItemCreated );
			this.dgData.CancelCommand +=new DataGridCommandEventHandler(dgData_CancelCommand);
			this.dgData.EditCommand +=new DataGridCommandEventHandler(dgData_EditCommand);
			this.dgData.UpdateCommand +=new DataGridCommandEventHandler(dgData_UpdateCommand);
			this.dgData.DeleteCommand +=new DataGridCommandEventHandler(dgData_DeleteCommand);
			this.cmdExit.Click +=new ImageClickEventHandler(cmdExit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		//绑定数据
		private void BindData()
		{
			string SqlStr="";
			//以下是绑定内容
			SqlStr=" select id,userid,lwtm,kwmc,case when isnull(gnw,'0')='0' then '国内' else '国外' end gnw1,";
			// ei1 joins the names of the indexes whose flag is '1'. For example, ei='1', sci='0',
			// istp='1' gives 'EI ISTP', all three set gives 'EI SCI ISTP', and none gives an empty
			// string. A NULL flag fails its comparison and adds nothing.
			SqlStr+="  gnw,ei,case when ei='1' then 'EI' else '' end+case when sci='1' then ' SCI' else '' end+case when istp='1' then ' ISTP' else '' end ei1,";
			// The raw flags are selected next to the built text columns, so both are available to
			// the grid's templates.
			SqlStr+=" sci,istp,jq,pm,field1,field2";
			SqlStr+=" from xk_ssdssqb_fblwqk";
			
			SqlStr+=" where userid=@userid";

			// The id query value is bound as @userid, so only that user's papers are listed.
			dgData.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,SqlStr,new SqlParameter("@userid",ts.IsNull(Request.QueryString["id"],"").ToString())).Tables[0].DefaultView;
			dgData.DataBind();
		}
		//取消按钮
		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex=-1;
			BindData();
		}
		//编辑按钮
		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			this.dgData.EditItemIndex=e.Item.ItemIndex;
			// The rebind has to come first, because it builds the edit template's controls. The
			// loop below sets their values, and run before BindData it would find no edit controls
			// to set.
			BindData();
            //设置该修改行的行选项的默认值
            DropDownList drpgnw1;
            Label lblgnw;
            // Walks every item; any item lacking a given control or its label is skipped by the
            // null checks.
            foreach (DataGridItem dg in dgData.Items)
            {
                drpgnw1 = (DropDownList)dg.FindControl("drpgnw1");
                lblgnw = (Label)dg.FindControl("lblgnw");
                // The trimmed label text must match one of drpgnw1's item values, because the
                // SelectedValue setter throws when no item matches.
                if (drpgnw1 != null && lblgnw != null)
                    drpgnw1.SelectedValue = lblgnw.Text.Trim();

                CheckBox chkei1;
                Label lblei;
                chkei1 = (CheckBox)dg.FindControl("chkei1");
                lblei = (Label)dg.FindControl("lblei");
                if (chkei1 != null && lblei != null)
                {
                    // Only a trimmed "1" checks the box; "0", empty or any other text clears it.
                    // This matches how UpdateCommand stores the flags, and the same rule applies
                    // to sci and istp below.
                    if (lblei.Text.Trim() == "1")
                        chkei1.Checked = true;
                    else
                        chkei1.Checked = false;
                }

                CheckBox chksci1;
                Label lblsci;
                chksci1 = (CheckBox)dg.FindControl("chksci1");
                lblsci = (Label)dg.FindControl("lblsci");
                if (chksci1 != null && lblsci != null)
                {
                    if (lblsci.Text.Trim() == "1")
                        chksci1.Checked = true;
                    else
                        chksci1.Checked = false;
                }

                CheckBox chkistp1;
                Label lblistp;
                chkistp1 = (CheckBox)dg.FindControl("chkistp1");
                lblistp = (Label)dg.FindControl("lblistp");
                if (chkistp1 != null && lblistp != null)
                {
                    if (lblistp.Text.Trim() == "1")
                        chkistp1.Checked = true;
                    else
                        chkistp1.Checked = false;
                }

            }
		}
		//更新按钮
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			//更新论文情况
			xk_ssdssqb_fblwqkDetails Details = new xk_ssdssqb_fblwqkDetails();
			
			TextBox txtlwtm,txtkwmc,txtjq,txtpm,txtzz;
            DropDownList drpgnw1;
            CheckBox chkei1,chksci1,chkistp1;
			// EditItemIndex picks the control set. An update uses the 1-suffixed edit-template
			// controls and takes its id from DataKeys. An add uses drpgnw, chkei, chksci, chkistp
			// and the unsuffixed text boxes, and sets no id.
			if(this.dgData.EditItemIndex>=0)
			{
				// Stops before DataKeys is indexed with an item index outside the bound rows.
				if (e.Item.ItemIndex < 0 || e.Item.ItemIndex >= dgData.Items.Count)
					return;

				txtlwtm=(TextBox)e.Item.FindControl("txtlwtm1");
				txtkwmc=(TextBox)e.Item.FindControl("txtkwmc1");
				txtjq=(TextBox)e.Item.FindControl("txtjq1");
				txtpm=(TextBox)e.Item.FindControl("txtpm1");
				txtzz=(TextBox)e.Item.FindControl("txtzz1");

                drpgnw1 = (DropDownList)e.Item.FindControl("drpgnw1");

                chkei1 = (CheckBox)e.Item.FindControl("chkei1");
                chksci1 = (CheckBox)e.Item.FindControl("chksci1");
                chkistp1 = (CheckBox)e.Item.FindControl("chkistp1");

				Details.id=this.dgData.DataKeys[e.Item.ItemIndex].ToString();//获取流水号的值
			}
			else
			{
				txtlwtm=(TextBox)e.Item.FindControl("txtlwtm");
				txtkwmc=(TextBox)e.Item.FindControl("txtkwmc");
				txtjq=(TextBox)e.Item.FindControl("txtjq");
				txtpm=(TextBox)e.Item.FindControl("txtpm");
				txtzz=(TextBox)e.Item.FindControl("txtzz");
                
                drpgnw1 = (DropDownList)e.Item.FindControl("drpgnw");

                chkei1 = (CheckBox)e.Item.FindControl("chkei");
                chksci1 = (CheckBox)e.Item.FindControl("chksci");
                chkistp1 = (CheckBox)e.Item.FindControl("chkistp");
			}
			
			//判断有效性
			if(txtlwtm.Text.Trim()=="")
			{
				Response.Write("<script language=javascript>alert('请输入论文题目!');</script>");	
		
			}
			else if(txtkwmc.Text.Trim()=="")
			{
				Response.Write("<script language=javascript>alert('请输入刊物名称!');</script>");	
	
			}
			else if(txtjq.Text.Trim()=="")
			{
				Response.Write("<script language=javascript>alert('请输入卷期!');</script>");	
	
			}
			else if(txtpm.Text.Trim()=="")
			{
				Response.Write("<script language=javascript>alert('请输入排名!');</script>");	
	
			}
			else
			{
				Details.userid=ts.IsNull(Request.QueryString["id"],"").ToString();
				Details.lwtm=txtlwtm.Text;
				Details.kwmc=txtkwmc.Text;
				Details.jq=txtjq.Text;
				Details.pm=txtpm.Text;
				// gnw takes the drop-down value unchanged; BindData treats '0' or NULL as domestic
				// and any other value as foreign.
				Details.gnw=drpgnw1.SelectedValue;

                // Each checkbox is stored as "1" or "0", the values that the SQL in BindData and
                // the label code in ItemCreated test for.
                if (chkei1.Checked)
                    Details.ei = "1";
                else
                    Details.ei = "0";

                if (chksci1.Checked)
                    Details.sci = "1";
                else
                    Details.sci = "0";

                if (chkistp1.Checked)
                    Details.istp = "1";
                else
                    Details.istp = "0";
                
                // The text of txtzz is saved into field1.
                Details.field1=txtzz.Text;
                //判断为添加状态还是修改状态
				if(dgData.EditItemIndex>=0)
					new PublicationDao().Update(Details);
				else
					new PublicationDao().Add(Details);

				//更改编辑模式为非编辑模式
				dgData.EditItemIndex=-1;
				// Edit mode is cleared before the rebind so that the saved row comes back
				// read-only.
				BindData();
			}
		}
		//删除按钮
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The delete targets the record by the row's DataKeys key and not by its grid
			// position.
			string id=this.dgData.DataKeys[e.Item.ItemIndex].ToString();
			
			new PublicationDao().Delete(id);
			
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			//数据行创建时绑定
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			
			//获取显示序号的ID name
			Label lblXh=(Label)e.Item.FindControl("lblXh");
			// Numbering starts at 1, so item index 2 shows 3; an item with index -1 would show 0.
			int Xh=e.Item.ItemIndex+1;

			//删除记录前确认，形成对话框。
			if(lblXh!=null)
				lblXh.Text=Xh.ToString();

            // A label value of "1" shows the foreign text, and any other value, including empty,
            // shows the domestic text.
            Label lblgnw = (Label)e.Item.FindControl("lblgnw");
            if (lblgnw != null)
                lblgnw.Text = lblgnw.Text == "1" ? "国外" : "国内";


            Label lblei = (Label)e.Item.FindControl("lblei");
            Label lblsci = (Label)e.Item.FindControl("lblsci");
            Label lblistp = (Label)e.Item.FindControl("lblistp");
            // lblei gathers all three indexes into one cell. For example, ei='1', sci='1',
            // istp='0' shows EI, then SCI on a new line. The sci and istp texts are appended only
            // when lblei exists, and when ei is not '1' but another flag is, the text starts with
            // a line break.
            if(lblei!=null)
            {
                lblei.Text = lblei.Text == "1" ? "EI收录" : "";
                if(lblsci!=null)
                    lblei.Text += lblsci.Text == "1" ? "<br>SCI收录" : "";
                if (lblistp != null)
                    lblei.Text += lblistp.Text == "1" ? "<br>ISTP收录" : "";
            }
            
            

			LinkButton lbtndele=(LinkButton)e.Item.FindControl("LinkButton1");
			// Because onclick returns the confirm result, declining the dialog stops the delete
			// postback.
			if(lbtndele!=null)
				lbtndele.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");

		}

		private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//返回按钮
			Response.Redirect("../../index.aspx");
		}
	}
}
