/*
 * Lists, adds, edits and deletes the award rows of table xk_bsdssqb_cghjqk for the user named by
 * the "id" query string, saving through AchievementService. Each row carries a level code bjbm and
 * a grade code dj. Each command handler changes the data or the edit state, then calls BindData,
 * which rereads the rows and rebinds. During that binding dgData_ItemDataBound fills the grade
 * lists from table dm_lwhjdc, so in EditCommand the grade list must be filled by binding before
 * its value can be selected. One UpdateCommand handler both saves an edited row and adds a new
 * one, chosen by EditItemIndex.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using LogicLayer;
using Nsoft.Common;

namespace Gmis.Enrollment.dskyInfo
{
	/// <summary>
	/// dskyInfoBs8 的摘要说明。
	/// </summary>
	public class dskyInfoBs8 : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.ImageButton cmdExit;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			PageCtrl.EnterCtrl(this, ts.IsNull(Request.QueryString["Action"], "").ToString());
			// 在此处放置用户代码以初始化页面

			if(!this.Page.IsPostBack)
			{
				BindData();
			}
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

		private void BindData()
		{
			string sql;
			// rq is converted with style 120 and cut to 10 characters, giving yyyy-mm-dd. bjbm1
			// maps codes 1 to 4 to level names, and dj1 looks up the grade name for code dj in
			// dm_lwhjdc.
			sql="select id,userid,cgmc,convert(varchar(10),rq,120) rq,zsh,pm,bjbm,dj,"
                +"case bjbm when '1' then '国家' when '2' then '省部' when '3' then '校厅' when '4' then '其他' end bjbm1,"
                +"dj1=(select lwhjdc from dm_lwhjdc where lwhjdcm=xk_bsdssqb_cghjqk.dj)"
                +",field1 "
                +"from xk_bsdssqb_cghjqk where userid=@userid";
		
			// The query-string id is passed as the @userid parameter, and the first table of the
			// result is bound.
			dgData.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,sql,new SqlParameter("@userid",ts.IsNull(Request.QueryString["id"],"").ToString())).Tables[0].DefaultView;
			dgData.DataBind();
		}

		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex = -1;
			BindData();
		}

		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex = e.Item.ItemIndex;
			// Rebinding creates the edit template and, through dgData_ItemDataBound, fills drodj1,
			// so both lists exist and hold their entries before the loop sets their values.
			BindData();
			foreach(DataGridItem myItem in dgData.Items)
			{
				DropDownList drbjbm1=(DropDownList)myItem.FindControl("drbjbm1");
				DropDownList drodj1=(DropDownList)myItem.FindControl("drodj1");
			
				Label lbbjbm1=(Label)myItem.FindControl("lblbjbm");
				if(drbjbm1!=null && lbbjbm1!=null)
				{
					// Selects the level entry whose value equals the trimmed text of the row's
					// lblbjbm label.
					drbjbm1.SelectedValue=lbbjbm1.Text.Trim();
				}
				Label lbldj1=(Label)myItem.FindControl("lbldj");
				if(drodj1!=null && lbldj1!=null)
				{
					// drodj1 already holds the dm_lwhjdc codes here, so the grade code shown in
					// lbldj can be matched.
					drodj1.SelectedValue=lbldj1.Text.Trim();
				}
			}
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			 AchievementDetails info = new AchievementDetails();
			 TextBox txtcgmc,txtzsh,txtpm,txtwcrq;
			DropDownList drbjbm;
			DropDownList drodj;
			if(dgData.EditItemIndex >= 0)
			{
				// While a row is in edit mode, a command from an item with ItemIndex -1 returns
				// without saving.
				if(e.Item.ItemIndex < 0 || e.Item.ItemIndex >= dgData.Items.Count)
					return;
				txtcgmc=(TextBox)e.Item.FindControl("txtcgmc1");
				drbjbm = (DropDownList)e.Item.FindControl("drbjbm1");
				drodj = (DropDownList)e.Item.FindControl("drodj1");
				txtwcrq = (TextBox)e.Item.FindControl("txtwcrq1");
				txtzsh=(TextBox)e.Item.FindControl("txtzsh1");
				txtpm=(TextBox)e.Item.FindControl("txtpm1");
				// Only an update carries the row's grid key; an added record gets no id set here.
				info.id = dgData.DataKeys[e.Item.ItemIndex].ToString();
			}
			else
			{
				txtcgmc=(TextBox)e.Item.FindControl("txtcgmc");
				drbjbm = (DropDownList)e.Item.FindControl("drbjbm");
				drodj = (DropDownList)e.Item.FindControl("drodj");
				txtwcrq=(TextBox)e.Item.FindControl("txtwcrq");
				txtzsh=(TextBox)e.Item.FindControl("txtzsh");
				txtpm=(TextBox)e.Item.FindControl("txtpm");
			}

			// The name is checked first, then completion date, certificate number and rank, and
			// only the first blank one is reported. Level and grade are not checked.
			if(txtcgmc.Text.Trim()=="")
			{
				Response.Write("<script language=javascript>alert('请输入成果名称!');</script>");
			}
			else
			{
				if(txtwcrq.Text.Trim()=="")
				{
					Response.Write("<script language=javascript>alert('请输入完成日期!');</script>");
				}
				else if(txtzsh.Text.Trim()=="")
				{
					Response.Write("<script language=javascript>alert('请输入证书号');</script>");
				}
				else if(txtpm.Text.Trim()=="")
				{
					Response.Write("<script language=javascript>alert('请输入排名!');</script>");
				}
				else
				{
					info.userid=ts.IsNull(Request.QueryString["id"],"").ToString();
					info.cgmc=txtcgmc.Text;
					info.bjbm=drbjbm.SelectedValue;
					info.dj=drodj.SelectedValue;
					// The completion date is stored in field1, not in the rq column the grid query
					// formats.
					info.field1=txtwcrq.Text;
					info.zsh=txtzsh.Text;
					info.pm=txtpm.Text;

					if(dgData.EditItemIndex >= 0)
					{
						new AchievementService().Update(info);
					}
					else
					{
						new AchievementService().Add(info);
					}
					// Leaving edit mode before rebinding redraws the saved row with its normal
					// template.
					dgData.EditItemIndex = -1;
					BindData();
				}
			}
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string id= dgData.DataKeys[e.Item.ItemIndex].ToString();
			// Removes the record by the clicked row's grid key, then rebinds.
			new AchievementService().Delete(id);
			BindData();
		}

		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex >= 0) 
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
			
			Label lblxh = (Label) e.Item.FindControl("lblXh");
			// Serial numbers start at 1, so ItemIndex 0 shows "1".
			int xh = e.Item.ItemIndex+1;
			if(lblxh!= null)
				lblxh.Text = xh.ToString();
			Label lblbjbm = (Label) e.Item.FindControl("lblbjbm");
			Label lbldj = (Label) e.Item.FindControl("lbldj");
			// Level codes "1" to "4" become 国家, 省部, 校厅 and 其他; any other text stays unchanged.
			// lbldj is not translated here.
			if(ts.IsNull(lblbjbm,"").ToString()!="")
			{
				if(lblbjbm.Text=="1")
					lblbjbm.Text = "国家";
				if(lblbjbm.Text=="2")
					lblbjbm.Text = "省部";
				if(lblbjbm.Text=="3")
					lblbjbm.Text = "校厅";
				if(lblbjbm.Text=="4")
					lblbjbm.Text = "其他";
			}
			LinkButton lkbtnDelete = (LinkButton) e.Item.FindControl("LinkButton1");
			if(lkbtnDelete != null)
				lkbtnDelete.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");
		}		

		private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("../../index.aspx");
		}

		private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			// Every grade list the item holds is filled, drodj for the add row and drodj1 for the
			// edited row.
			DropDownList droxkhj=(DropDownList)e.Item.FindControl("drodj");
			DropDownList droxkhj1=(DropDownList)e.Item.FindControl("drodj1");
			if(droxkhj!=null)
			{
				// Each list shows lwhjdc and posts back the code lwhjdcm, the same code column dj
				// stores. The query runs once for each item that holds such a list.
				droxkhj.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select lwhjdcm,lwhjdc from dm_lwhjdc");
				droxkhj.DataTextField="lwhjdc";
				droxkhj.DataValueField="lwhjdcm";
				droxkhj.DataBind();
							
			}
			if(droxkhj1!=null)
			{
				droxkhj1.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select lwhjdcm,lwhjdc from dm_lwhjdc");
				droxkhj1.DataTextField="lwhjdc";
				droxkhj1.DataValueField="lwhjdcm";
				droxkhj1.DataBind();
			}
		}
        
	}
}
