/*
 * A page for listing, adding, editing and deleting rows of the dataimpexp table that belong to the
 * action chosen in dropKeyword. Every handler that writes to the database then calls BindData,
 * which queries the rows again and rebinds dgData, so the grid shows the stored state after each
 * change. Grid commands are handled by name in dgData_ItemCommand. The footer row holds the inputs
 * for a new row, and the row in edit mode holds the inputs for an existing one. ZsXjCheck both
 * shows and rewrites the ttablename of all rows for the current action.
 */
using System;
using GmisData;
using System.Web;
using System.Data;
using System.Data.SqlClient;
using Nsoft.Common;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Gmis.Admissions2
{
	public class DataImportManagePage : PageBase
	{
		/// <summary>
		/// Its selected value is the actionid filter for every query, and it is also the actionid
		/// written on insert and update.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList dropKeyword;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.HyperLink HyperLink1;
		protected System.Web.UI.WebControls.CheckBox ZsXjCheck;

		//重载方法
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Data is bound only on the first request; on a postback the event handlers call
			// BindData themselves after they change state.
			if(!this.Page.IsPostBack)
				BindData();
		}

		//绑定数据函数
		private void BindData()
		{
			string strSql ;
			strSql=" select * from dataimpexp where actionid=@actionid";
			// The selected action is passed as a parameter, so only the rows for that actionid are
			// listed.
			DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql,new SqlParameter[]{new SqlParameter("@actionid",dropKeyword.SelectedValue)}).Tables[0].DefaultView ;
			this.dgData.DataSource =dv;
			this.dgData.DataBind();
			// The footer with the add inputs is shown only when no row is in edit mode, so the add
			// inputs and the edit inputs never appear together.
			this.dgData.ShowFooter = (dgData.EditItemIndex == -1);

			// The distinct target table names are sorted, and only the first one decides the
			// checkbox. With "xj" and "zs_xj" both present, "xj" sorts first and the box is
			// cleared. With no rows, the box keeps its previous state.
			DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct ttablename from dataimpexp where actionid=@actionid order by ttablename",new SqlParameter[]{new SqlParameter("@actionid",dropKeyword.SelectedValue)}).Tables[0];
			if(dt.Rows.Count>0)
				if(dt.Rows[0]["ttablename"].ToString().Trim()=="zs_xj")
					ZsXjCheck.Checked=true;
				else
					ZsXjCheck.Checked=false;
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit, so the handlers, Page_Load among them,
			// are attached before the Load event fires.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.dropKeyword.SelectedIndexChanged += new System.EventHandler(this.dropKeyword_SelectedIndexChanged);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_ItemCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(dgData_ItemDataBound);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.ZsXjCheck.CheckedChanged += new System.EventHandler(this.ZsXjCheck_CheckedChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		
		

		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;




		//刷新数据
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();		
		}

		//datagrid显示时事件，动态添加JS脚本，鼠标停留时变色
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header and footer items have ItemIndex -1, so the hover colouring is applied only to
			// data rows.
			if (e.Item.ItemIndex >-1 )
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
			// Any row whose template contains linkDel gets a confirm prompt; choosing cancel
			// returns false and stops the postback.
			LinkButton btn = (LinkButton)e.Item.FindControl("linkDel");			
			if(btn!=null)
				btn.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The database key of the clicked row comes from DataKeys by its item index, then that
			// row is deleted and the grid rebound.
			string id = dgData.DataKeys[e.Item.ItemIndex].ToString();
			string sql="delete dataimpexp where id=@id";
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sql,new SqlParameter[]{new SqlParameter("@id",id)});
			BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void dropKeyword_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}
		//列表控件的所有事件
		private void dgData_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			switch(e.CommandName)
			{
				case "Update":
					// The "Update" command only puts the clicked row into edit mode; the save
					// itself happens under "Edit".
					dgData.EditItemIndex=e.Item.ItemIndex;
					BindData();
					break;
				case "Cancel":
					// Setting -1 leaves edit mode, so the rebind shows read-only rows and the
					// footer again.
					dgData.EditItemIndex=-1;
					BindData();
					break;
				case "Delete":
					// This runs the same parameterized delete by key as dgData_DeleteCommand, then
					// rebinds.
					String id=dgData.DataKeys[e.Item.ItemIndex].ToString();					
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"delete dataimpexp where id=@id",new SqlParameter[]{new SqlParameter("@id",id)});						
					BindData();
					break;
				case "Add":	
					//刷新数据载文本框中 新增加的录入型的列表	
					SqlParameter[] parameterAdd={new SqlParameter("@id",SqlDbType.Int), 
												new SqlParameter("@actionid",SqlDbType.NVarChar), 
												new SqlParameter("@stablename",SqlDbType.NVarChar), 
												new SqlParameter("@sfield",SqlDbType.NVarChar), 
												new SqlParameter("@sfieldtype",SqlDbType.NVarChar), 
												new SqlParameter("@ttablename",SqlDbType.NVarChar), 
												new SqlParameter("@tfield",SqlDbType.NVarChar), 
												new SqlParameter("@tfieldtype",SqlDbType.NVarChar), 
												new SqlParameter("@desc",SqlDbType.NVarChar), 
												new SqlParameter("@sformat",SqlDbType.NVarChar)												
						};
					// A new row has no key yet, so 0 is passed as @id to the insert procedure.
					parameterAdd[0].Value = 0 ;
					// Controls whose names end in 1 live in the footer row. Each one must exist in
					// the template, because their values are read without a null check.
					DropDownList selectstablename1 = (DropDownList)e.Item.FindControl("drpstablename1");
					DropDownList selectsfieldtype1 = (DropDownList)e.Item.FindControl("drpsfieldtype1");
					DropDownList selecttfieldtype1 = (DropDownList)e.Item.FindControl("drptfieldtype1");
					TextBox txtsfield1 = (TextBox)e.Item.FindControl("txtsfield1");
					TextBox txtttablename1 = (TextBox)e.Item.FindControl("txtttablename1");
					TextBox txttfield1 = (TextBox)e.Item.FindControl("txttfield1");
					TextBox txtdesc1 = (TextBox)e.Item.FindControl("txtdesc1");
					TextBox txtsformat1 = (TextBox)e.Item.FindControl("txtsformat1");

					// The actionid comes from the page dropdown and not from the row, so the new
					// row is attached to the action being viewed.
					parameterAdd[1].Value =dropKeyword.SelectedValue;
					parameterAdd[2].Value =selectstablename1.SelectedValue;
					parameterAdd[3].Value =txtsfield1.Text;
					parameterAdd[4].Value =selectsfieldtype1.SelectedValue;  
					parameterAdd[5].Value =txtttablename1.Text;  
					parameterAdd[6].Value =txttfield1.Text;  
					parameterAdd[7].Value =selecttfieldtype1.SelectedValue;  
					parameterAdd[8].Value =txtdesc1.Text;
					parameterAdd[9].Value =txtsformat1.Text;					
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_DataimpexpInsert",parameterAdd);
					BindData();
					break;
				case "Edit":					
					SqlParameter[] parameterEdit={new SqlParameter("@id",SqlDbType.Int), 
												new SqlParameter("@actionid",SqlDbType.NVarChar), 
												new SqlParameter("@stablename",SqlDbType.NVarChar), 
												new SqlParameter("@sfield",SqlDbType.NVarChar), 
												new SqlParameter("@sfieldtype",SqlDbType.NVarChar), 
												new SqlParameter("@ttablename",SqlDbType.NVarChar), 
												new SqlParameter("@tfield",SqlDbType.NVarChar), 
												new SqlParameter("@tfieldtype",SqlDbType.NVarChar), 
												new SqlParameter("@desc",SqlDbType.NVarChar), 
												new SqlParameter("@sformat",SqlDbType.NVarChar)
					};
					DropDownList selectstablename = (DropDownList)e.Item.FindControl("drpstablename");
					DropDownList selectsfieldtype = (DropDownList)e.Item.FindControl("drpsfieldtype");
					DropDownList selecttfieldtype = (DropDownList)e.Item.FindControl("drptfieldtype");
					TextBox txtsfield = (TextBox)e.Item.FindControl("txtsfield");
					TextBox txtttablename = (TextBox)e.Item.FindControl("txtttablename");
					TextBox txttfield = (TextBox)e.Item.FindControl("txttfield");
					TextBox txtdesc = (TextBox)e.Item.FindControl("txtdesc");
					TextBox txtsformat = (TextBox)e.Item.FindControl("txtsformat");

					// The key is parsed as an int for the Int-typed @id, and int.Parse throws if
					// the stored key is not an integer.
					parameterEdit[0].Value = int.Parse(dgData.DataKeys[e.Item.ItemIndex].ToString());
					parameterEdit[1].Value = dropKeyword.SelectedValue;
					parameterEdit[2].Value =selectstablename.SelectedValue;
					parameterEdit[3].Value =txtsfield.Text;				
					parameterEdit[4].Value =selectsfieldtype.SelectedValue  ;
					parameterEdit[5].Value =txtttablename.Text;
					parameterEdit[6].Value =txttfield.Text;  
					parameterEdit[7].Value =selecttfieldtype.SelectedValue  ;  
					parameterEdit[8].Value =txtdesc.Text;
					parameterEdit[9].Value =txtsformat.Text;
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_DataimpexpUpdate",parameterEdit);
					// Edit mode is cleared before the rebind so the grid returns to read mode
					// after the save.
					dgData.EditItemIndex=-1;
					BindData();
					break;
				default:
					break;
			}
		}
		
		//绑定数据时的函数
		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// DataItem is null for header and footer items, but rowv is read only after one of the
			// edit-row dropdowns is found. The footer's dropdowns end in 1 and so never match
			// these names.
			DataRowView rowv =(DataRowView)e.Item.DataItem;
			
			DropDownList selectstablename=(DropDownList)e.Item.FindControl("drpstablename");
			if (selectstablename!=null)
				PageCtrl.SetDrpValue(selectstablename,rowv["stablename"].ToString());

			DropDownList selectsfieldtype=(DropDownList)e.Item.FindControl("drpsfieldtype");
			if (selectsfieldtype!=null)
				PageCtrl.SetDrpValue(selectsfieldtype,rowv["sfieldtype"].ToString());

			DropDownList selecttfieldtype=(DropDownList)e.Item.FindControl("drptfieldtype");
			if (selecttfieldtype!=null)
				PageCtrl.SetDrpValue(selecttfieldtype,rowv["tfieldtype"].ToString());
		}

		private void ZsXjCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			// Every row of the current action gets the same target table, 'zs_xj' when the box is
			// checked and 'xj' when it is not.
			string strsql="";
			if(ZsXjCheck.Checked)
			{
				strsql="update dataimpexp set ttablename='zs_xj' where actionid=@actionid";
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strsql,new SqlParameter[]{new SqlParameter("@actionid",dropKeyword.SelectedValue)});
			}
			else
			{
				strsql="update dataimpexp set ttablename='xj' where actionid=@actionid";
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strsql,new SqlParameter[]{new SqlParameter("@actionid",dropKeyword.SelectedValue)});
			}
			// Rebinding shows the new table names and sets the checkbox again from the stored
			// data.
			BindData();
		}
	}
}
