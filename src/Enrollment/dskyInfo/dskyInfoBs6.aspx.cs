/*
 * Lists, adds, edits and deletes the published-paper rows of table xk_bsdssqb_fblwqk for the user
 * named by the "id" query string, all in one DataGrid. Every grid command ends by calling
 * BindData, which reruns the query and rebinds, so the grid shows the stored rows after each
 * change. One UpdateCommand handler both saves an edited row and adds a new one. The grid's
 * EditItemIndex decides which of the two it does, and also which set of controls it reads: names
 * ending in "1" for the edit template. Input checks run on the server and report through an alert
 * script written to the response.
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
	/// dskyInfoBs6 的摘要说明。
	/// </summary>
	public class dskyInfoBs6 : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.ImageButton cmdExit;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.CheckBox chkei;
		protected System.Web.UI.WebControls.CheckBox chksci;
		protected System.Web.UI.WebControls.CheckBox chkistp;
		protected Gmis.DisciplineBuild.TutorInfo.BasicInfoTab BasicInfoTab;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Runs on every request, postbacks included, before the first-load binding below.
			PageCtrl.EnterCtrl(this, ts.IsNull(Request.QueryString["Action"], "").ToString());
			// 在此处放置用户代码以初始化页面			
			if(!this.Page.IsPostBack)
			{
				// Binds only on the first request; on postbacks the grid is rebuilt from view
				// state and each command handler rebinds itself.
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
			// InitializeComponent runs before base.OnInit so the Load and grid handlers are
			// attached before those events fire.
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
			string sql;
			// gnw1 reads '国内' when gnw is null or '0' and '国外' otherwise; ei1 joins the flags set
			// to '1', e.g. ei='1', sci='0', istp='1' gives "EI ISTP".
			sql="select id,userid,lwtm,kwmc,"
				+"case when isnull(gnw,'0')='0' then '国内' else '国外' end gnw1,"
				+"gnw,ei,case when ei='1' then 'EI' else '' end+case when sci='1' then ' SCI' else '' end+case when istp='1' then ' ISTP' else '' end ei1,"
				+"sci,istp,jq,pm,field1,field2";
			sql+=" from xk_bsdssqb_fblwqk";
			sql=sql+" where userid=@userid";
			// The user id from the query string goes in as the @userid parameter rather than into
			// the SQL text; only the first table of the result is bound.
			dgData.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,sql,new SqlParameter("@userid",ts.IsNull(Request.QueryString["id"],"").ToString())).Tables[0].DefaultView;
			dgData.DataBind();
		}

		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// -1 leaves no row in edit mode, and rebinding then draws every row with its normal
			// template.
			dgData.EditItemIndex = -1;
			BindData();
		}

		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex = e.Item.ItemIndex;
			// Rebinding after setting EditItemIndex is what creates the edit template's controls,
			// so the loop below can find them only after this call.
			BindData();
			foreach(DataGridItem myItem in dgData.Items)
			{
				DropDownList drojcbgjb1=(DropDownList)myItem.FindControl("drpgnw1");
				Label lbljcbgjb=(Label)myItem.FindControl("lblgnw");
				if(drojcbgjb1!=null && lbljcbgjb!=null)
				{
					// Preselects the domestic/foreign list with the trimmed text of the row's
					// lblgnw label.
					drojcbgjb1.SelectedValue=lbljcbgjb.Text.Trim();
				}
				CheckBox chklx1 = (CheckBox)myItem.FindControl("chkei1");
				Label lbllx=(Label)myItem.FindControl("lblei");
				if(chklx1!=null && lbllx!=null)
				{
					// Each flag box is checked only when its label holds exactly "1" after
					// trimming.
					chklx1.Checked = lbllx.Text.Trim()=="1";
				}
				chklx1 = (CheckBox)myItem.FindControl("chksci1");
				lbllx=(Label)myItem.FindControl("lblsci");
				if(chklx1!=null && lbllx!=null)
				{
					chklx1.Checked = lbllx.Text.Trim()=="1";
				}
				chklx1 = (CheckBox)myItem.FindControl("chkistp1");
				lbllx=(Label)myItem.FindControl("lblistp");
				if(chklx1!=null && lbllx!=null)
				{
					chklx1.Checked = lbllx.Text.Trim()=="1";
				}
			}
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			xk_bsdssqb_fblwqkDetails info = new xk_bsdssqb_fblwqkDetails();
			TextBox txtlwtm,txtkwmc,txtjq,txtpm;
			DropDownList drojcbgjb;
			CheckBox chklx,chksci,chkistp;
			// A row in edit mode means this save updates that row; otherwise it is an add read
			// from the item holding the unsuffixed controls.
			if(dgData.EditItemIndex >= 0)
			{
				// While a row is being edited, a command from a non-data item (ItemIndex -1)
				// returns here without saving.
				if(e.Item.ItemIndex < 0 || e.Item.ItemIndex >= dgData.Items.Count)
					return;
				txtlwtm=(TextBox)e.Item.FindControl("txtlwtm1");
				txtkwmc=(TextBox)e.Item.FindControl("txtkwmc1");
				txtjq=(TextBox)e.Item.FindControl("txtjq1");
				txtpm=(TextBox)e.Item.FindControl("txtpm1");
				drojcbgjb = (DropDownList)e.Item.FindControl("drpgnw1");
				chklx = (CheckBox)e.Item.FindControl("chkei1");
				chksci = (CheckBox)e.Item.FindControl("chksci1");
				chkistp = (CheckBox)e.Item.FindControl("chkistp1");
				// The edited row's grid key becomes the id the update targets; an added record
				// gets no id set here.
				info.id = dgData.DataKeys[e.Item.ItemIndex].ToString();
			}
			else
			{
				txtlwtm=(TextBox)e.Item.FindControl("txtlwtm");
				txtkwmc=(TextBox)e.Item.FindControl("txtkwmc");
				txtjq=(TextBox)e.Item.FindControl("txtjq");
				txtpm=(TextBox)e.Item.FindControl("txtpm");
				drojcbgjb = (DropDownList)e.Item.FindControl("drpgnw");
				chklx = (CheckBox)e.Item.FindControl("chkei");
				chksci = (CheckBox)e.Item.FindControl("chksci");
				chkistp = (CheckBox)e.Item.FindControl("chkistp");
			}

			// Fields are checked in order: title, journal, year/issue, rank. Only the first blank
			// one is reported, and nothing is saved.
			if(txtlwtm.Text.Trim()=="")
			{
				Response.Write("<script language=javascript>alert('请输入论文题目!');</script>");
			}else if(txtkwmc.Text.Trim()=="")
			{
				Response.Write("<script language=javascript>alert('请输入刊物名称!');</script>");
			}
			else if(txtjq.Text.Trim()=="")
			{
				Response.Write("<script language=javascript>alert('请输入年期!');</script>");
			}
			else if(txtpm.Text.Trim()=="")
			{
				Response.Write("<script language=javascript>alert('请输入排名!');</script>");
			}
			else
			{
				info.userid=ts.IsNull(Request.QueryString["id"],"").ToString();
				info.lwtm=txtlwtm.Text;
				info.kwmc=txtkwmc.Text;
				info.jq=txtjq.Text;
				info.pm=txtpm.Text;
				info.gnw=drojcbgjb.SelectedValue;
				// Check boxes are stored as "1" or "0", the same codes the query and the labels
				// compare against.
				info.ei=chklx.Checked?"1":"0";
				info.sci=chksci.Checked?"1":"0";
				info.istp=chkistp.Checked?"1":"0";

				if(dgData.EditItemIndex >= 0)
				{
					new xk_bsdssqb_fblwqk().Update(info);
				}
				else
				{
					new xk_bsdssqb_fblwqk().Add(info);
				}
				// Leaving edit mode before rebinding shows the saved row in its normal template.
				dgData.EditItemIndex = -1;
				BindData();
			}
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Deletes by the clicked row's grid key, then rebinds so the row disappears.
			string id= dgData.DataKeys[e.Item.ItemIndex].ToString();
			new xk_bsdssqb_fblwqk().Delete(id);
			BindData();
		}

		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// Items with ItemIndex -1, such as the header, get no hover colouring.
			if(e.Item.ItemIndex >= 0) 
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
			
			Label lblxh = (Label) e.Item.FindControl("lblXh");
			// Serial numbers start at 1: the item with ItemIndex 0 shows "1".
			int xh = e.Item.ItemIndex+1;
			if(lblxh!= null)
				lblxh.Text = xh.ToString();
			Label lblgnw = (Label) e.Item.FindControl("lblgnw");
			if(lblgnw!=null)
			{
				// Any text other than "1", empty included, is shown as domestic.
				lblgnw.Text = lblgnw.Text=="1"?"国外":"国内";
			}
			Label lblei = (Label) e.Item.FindControl("lblei");
			Label lblsci = (Label) e.Item.FindControl("lblsci");
			Label lblistp = (Label) e.Item.FindControl("lblistp");
			if(lblei!= null)
			{
				// Builds one cell from the three flags, e.g. ei "1", sci "0", istp "1" gives
				// "EI收录<br>ISTP收录". The SCI and ISTP parts are added only when lblei exists.
				lblei.Text = lblei.Text=="1"?"EI收录":"";
				if(lblsci!=null)
					lblei.Text +=lblsci.Text=="1"?"<br>SCI收录":"";
				if(lblistp!= null)
					lblei.Text +=lblistp.Text=="1"?"<br>ISTP收录":"";
			}

			LinkButton lkbtnDelete = (LinkButton) e.Item.FindControl("LinkButton1");
			// The browser asks for confirmation and cancels the postback when the user declines.
			if(lkbtnDelete != null)
				lkbtnDelete.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");
		}		

		private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Returns to the index page two folders up.
			Response.Redirect("../../index.aspx");
		}

	}
}
