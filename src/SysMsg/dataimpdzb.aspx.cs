/*
 * Lists, adds, edits and deletes rows of dataimpetable for the actionid chosen in dropKeyword, and
 * shows them in the dgData grid. Each filter change, refresh or query click, and each grid command
 * ends by calling BindData. BindData queries the table again and rebinds the grid, so the grid
 * shows the database as it stands after any write. Grid commands reach dgData_ItemCommand by
 * command name. Inserts read the footer controls with the "1" suffix and updates read the
 * unsuffixed controls of the edited row; each sends ten parameters to a stored procedure.
 */
#region Using Directives
using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;


using Nsoft.Common;
#endregion


using GmisData;

namespace Gmis.SysMsg 
{
	/// <summary>
	/// Page for maintaining data import field mappings.
	/// </summary>
	public class DataImportPage : PageBase
	{
		/// <summary>
		/// The selected value is the actionid that filters the grid, and it is also written into
		/// every added or edited row.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList dropKeyword;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.HyperLink HyperLink1;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;

		//======================================
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!this.Page.IsPostBack)
				BindData();
		}

		/// <summary>
		/// Takes its filter from dropKeyword at call time, so callers change EditItemIndex before
		/// calling it and the new mode shows in the rebound grid.
		/// </summary>
		private void BindData()
		{
			//显示数据
			DataView dv =  SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text," select * from dataimpetable where actionid=@actionid",new SqlParameter[]{new SqlParameter("@actionid",this.dropKeyword.SelectedValue)}).Tables[0].DefaultView ;

			this.dgData.DataSource= dv;
			this.dgData.DataBind ();
			// The footer, which holds the add controls, shows only when no row is in edit mode. An
			// insert and a row edit are therefore never open at the same time.
			this.dgData.ShowFooter = (this.dgData.EditItemIndex==-1);

		}
		
		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.dropKeyword.SelectedIndexChanged += new System.EventHandler(this.dropKeyword_SelectedIndexChanged);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_ItemCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Refresh, the query image click and a keyword change all just rebind with the current
		/// dropKeyword value.
		/// </summary>
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

			
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so the hover colours apply only to
			// data rows.
			if(e.Item.ItemIndex>=0)
			{
				//新增样式
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			// Items without a linkDel control return null here and are skipped. When the
			// client-side confirm returns false, the delete postback is cancelled.
			LinkButton linkDel  = (LinkButton)e.Item.FindControl("linkDel");
			if(linkDel!=null)
				linkDel.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}

		/// <summary>
		/// Takes the row id from DataKeys by item index, deletes that row and rebinds.
		/// </summary>
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			//删除数据
			string id = dgData.DataKeys[e.Item.ItemIndex].ToString();
			SqlData.ExecuteNonQuery (DbConfig.GetSetting (),CommandType.Text,"delete dataimpetable where id=@id",new SqlParameter[]{new SqlParameter("@id",id)});
			BindData ();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void dropKeyword_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// "Update" puts the clicked row into edit mode, "Cancel" leaves edit mode, "Edit"
			// saves the edited row, "Add" inserts from the footer and "Delete" removes the row.
			switch(e.CommandName)
			{
				case "Update":
					// For example, a command on the fourth data row sets EditItemIndex to 3.
					// BindData then renders that row in edit mode and hides the footer.
					this.dgData.EditItemIndex = e.Item.ItemIndex;
					BindData();
					break;
				case "Cancel":
					this.dgData.EditItemIndex = -1;
					BindData();
					break;
				case "Delete":
					//删除数据
					string id = dgData.DataKeys[e.Item.ItemIndex].ToString();
					SqlData.ExecuteNonQuery (DbConfig.GetSetting (),CommandType.Text,"delete dataimpetable where id=@id",new SqlParameter[]{new SqlParameter("@id",id)});
					BindData ();
					break;
				case "Add":
					//存储过程输入参数
					SqlParameter[] parms1 = new SqlParameter[]
					{
						new SqlParameter("@id",SqlDbType.Int),
						new SqlParameter("@actionid",SqlDbType.VarChar),
						new SqlParameter("@stablename",SqlDbType.VarChar),
						new SqlParameter("@sfield",SqlDbType.VarChar),
						new SqlParameter("@sfieldtype",SqlDbType.VarChar),
						new SqlParameter("@ttablename",SqlDbType.VarChar),
						new SqlParameter("@tfield",SqlDbType.VarChar),
						new SqlParameter("@tfieldtype",SqlDbType.VarChar),
						new SqlParameter("@desc",SqlDbType.VarChar),
						new SqlParameter("@sformat",SqlDbType.VarChar)
					};
					// The footer row has no key yet, so @id is sent as 0.
					parms1[0].Value= 0;

					// Footer controls carry a "1" suffix, which separates them from the edit-row
					// controls of the same field. If a control is missing from the template,
					// FindControl returns null and reading its value throws.
					DropDownList stablename1  = (DropDownList)e.Item.FindControl("drpstablename1");
					DropDownList sfieldtype1  = (DropDownList)e.Item.FindControl("drpsfieldtype1");
					DropDownList tfieldtype1  = (DropDownList)e.Item.FindControl("drptfieldtype1");

					TextBox sfield1  = (TextBox)e.Item.FindControl("txtsfield1");
					TextBox ttablename1  = (TextBox)e.Item.FindControl("txtttablename1");
					TextBox tfield1  = (TextBox)e.Item.FindControl("txttfield1");
					TextBox desc1  = (TextBox)e.Item.FindControl("txtdesc1");
					TextBox sformat1  = (TextBox)e.Item.FindControl("txtsformat1");
					
					// The actionid comes from the filter dropdown and not from the row, so a new
					// row joins the list currently shown.
					parms1[1].Value= this.dropKeyword.SelectedValue;
					parms1[2].Value = stablename1.SelectedValue;
					parms1[3].Value = sfield1.Text;
					parms1[4].Value = sfieldtype1.SelectedValue;
					parms1[5].Value = ttablename1.Text;
					parms1[6].Value = tfield1.Text;
					parms1[7].Value = tfieldtype1.SelectedValue;
					parms1[8].Value = desc1.Text;
					parms1[9].Value = sformat1.Text;

					SqlData.ExecuteNonQuery  (DbConfig.GetSetting(),CommandType.StoredProcedure,"p_DataimpetableInsert",parms1);
				
					BindData();
					break;
				case "Edit":
					//存储过程输入参数
					SqlParameter[] parms = new SqlParameter[]
					{
						new SqlParameter("@id",SqlDbType.Int),
						new SqlParameter("@actionid",SqlDbType.VarChar),
						new SqlParameter("@stablename",SqlDbType.VarChar),
						new SqlParameter("@sfield",SqlDbType.VarChar),
						new SqlParameter("@sfieldtype",SqlDbType.VarChar),
						new SqlParameter("@ttablename",SqlDbType.VarChar),
						new SqlParameter("@tfield",SqlDbType.VarChar),
						new SqlParameter("@tfieldtype",SqlDbType.VarChar),
						new SqlParameter("@desc",SqlDbType.VarChar),
						new SqlParameter("@sformat",SqlDbType.VarChar)
					};

					DropDownList stablename  = (DropDownList)e.Item.FindControl("drpstablename");
					DropDownList sfieldtype  = (DropDownList)e.Item.FindControl("drpsfieldtype");
					DropDownList tfieldtype  = (DropDownList)e.Item.FindControl("drptfieldtype");

					TextBox sfield  = (TextBox)e.Item.FindControl("txtsfield");
					TextBox ttablename  = (TextBox)e.Item.FindControl("txtttablename");
					TextBox tfield  = (TextBox)e.Item.FindControl("txttfield");
					TextBox desc  = (TextBox)e.Item.FindControl("txtdesc");
					TextBox sformat  = (TextBox)e.Item.FindControl("txtsformat");
					
					// int.Parse throws if the row key is not numeric.
					parms[0].Value= int.Parse(dgData.DataKeys[e.Item.ItemIndex].ToString());
					parms[1].Value= this.dropKeyword.SelectedValue;
					parms[2].Value = stablename.SelectedValue;
					parms[3].Value = sfield.Text;
					parms[4].Value = sfieldtype.SelectedValue;
					parms[5].Value = ttablename.Text;
					parms[6].Value = tfield.Text;
					parms[7].Value = tfieldtype.SelectedValue;
					parms[8].Value = desc.Text;
					parms[9].Value = sformat.Text;
					
					SqlData.ExecuteNonQuery  (DbConfig.GetSetting(),CommandType.StoredProcedure,"p_DataimpetableUpdate",parms);
				
					// Edit mode is cleared before rebinding, so the saved row shows read-only and
					// the footer returns.
					this.dgData.EditItemIndex = -1;
					BindData();
					break;
			}
		}
		
		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// DataItem is null in header and footer items. The lookups below only read drv when an
			// item holds these unsuffixed dropdown IDs, which the footer does not, since its
			// controls use the "1" suffix.
			DataRowView drv = (DataRowView)e.Item.DataItem;

			// Each dropdown found in the item gets its selection set from the matching column of
			// the bound row through PageCtrl.SetDrpValue.
			DropDownList stablename  = (DropDownList)e.Item.FindControl("drpstablename");
			if(stablename!=null)
				PageCtrl.SetDrpValue(stablename,drv["stablename"].ToString());
			DropDownList sfieldtype  = (DropDownList)e.Item.FindControl("drpsfieldtype");
			if(sfieldtype!=null)
				PageCtrl.SetDrpValue(sfieldtype,drv["sfieldtype"].ToString());
			DropDownList tfieldtype  = (DropDownList)e.Item.FindControl("drptfieldtype");
			if(tfieldtype!=null)
				PageCtrl.SetDrpValue(tfieldtype,drv["tfieldtype"].ToString());
		}
	}
}
