/*
 * Maintains the member rows of one committee, stored in by_dbwyhxx and grouped by the number in
 * txtBH. On first load it fills the department list, and when an id arrives in the query string it
 * locks that number and reads the committee name and department before BindData lists the members.
 * Grid events drive editing: Edit and Cancel switch EditItemIndex and rebind, Update saves either
 * the row in edit mode or a new row, and Delete removes by data key, each ending with a fresh
 * BindData.
 */
namespace Gmis.Graduation
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	public class DefenseCommitteePage : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.ValidationSummary valSum;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.TextBox txtBH;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.DropDownList DepartmentDrop;
		protected System.Web.UI.WebControls.TextBox txtMC;
		protected System.Web.UI.WebControls.CheckBox chkOnCampus;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				BindDrop();
				// Without an id the number box stays empty and editable, and BindData then lists
				// rows whose bh is empty.
				if(ts.IsNull(Request.QueryString["id"],"").ToString()!="")
				{
					txtBH.Text=Request.QueryString["id"];
					txtBH.ReadOnly=true;
					// ExecuteScalar returns the first column of the first row, so with several
					// rows per committee the name comes from whichever row the database returns
					// first.
					txtMC.Text=(string)GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),CommandType.Text,"select distinct mc from by_dbwyhxx where bh='"+SqlQuote(txtBH.Text)+"'");
					for(int i=0;i<DepartmentDrop.Items.Count;i++)
					{
						// This query runs again for every list item; the item whose value equals
						// the stored ssyx is selected.
						if(DepartmentDrop.Items[i].Value==(string)GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),CommandType.Text,"select distinct ssyx from by_dbwyhxx where bh='"+SqlQuote(txtBH.Text)+"'"))
							DepartmentDrop.Items[i].Selected=true;
					}
				}
				BindData();
			}
		}

		private static string SqlQuote(string value)
		{
			// Doubles single quotes so the value stays inside the SQL string literal, e.g. O'Hara
			// becomes O''Hara; null gives an empty string.
			return value==null?"":value.Replace("'","''");
		}

		private void BindDrop()
		{
			ListItem liitem = new ListItem("--请选择--","");
			DepartmentDrop.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"Select * from PY_XS").Tables[0].DefaultView;
			DepartmentDrop.DataTextField="XSMC";
			DepartmentDrop.DataValueField="XSBH";
			DepartmentDrop.DataBind();
			// Inserted after DataBind, because binding rebuilds the item list and would drop an
			// item added earlier.
			DepartmentDrop.Items.Insert(0,liitem);
		}

		private void BindData()
		{
			// The CASE columns turn codes into text: sfzx '1' gives 是 and anything else 否; zw
			// codes 1 to 4 give titles and any other code gives NULL.
			dgData.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select *,case sfzx when '1' then '是' else '否' end sfzx1,case zw when '1' then '教授' when '2' then '博导' when '3' then '副教授' when '4' then '高工' end zw1 from by_dbwyhxx where bh='"+SqlQuote(txtBH.Text)+"'").Tables[0].DefaultView;
			dgData.DataBind();
		}

		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex = -1 ;
			BindData();
		}

		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Rebinding after setting the index creates the edit template controls, which the loop
			// then fills from the hidden code labels.
			dgData.EditItemIndex=e.Item.ItemIndex;
			BindData();
			foreach (DataGridItem item in dgData.Items)
			{
				CheckBox clasid=(CheckBox) item.FindControl("chksfzx1");
				Label clasid1=(Label) item.FindControl("lblzx");
				if((clasid!=null)&&(clasid1!=null))
					clasid.Checked=clasid1.Text.Trim()=="1";

				DropDownList drozw=(DropDownList) item.FindControl("drozw1");
				Label lblzw=(Label) item.FindControl("lblzw");

				if((drozw!=null)&&(lblzw!=null))
				{
					for(int i=0;i<drozw.Items.Count;i++)
					{
						// Selects the first option whose value equals the stored code; with no
						// match the list keeps its default selection.
						if(drozw.Items[i].Value==lblzw.Text.Trim())
						{
							drozw.Items[i].Selected=true;
							break;
						}
					}
				}
			}
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			LogicLayer.by_dbwyhxxDetails dbwy =new LogicLayer.by_dbwyhxxDetails();
			TextBox clasid,clasid1,clasid2,clasid3;
			DropDownList drozw;
			CheckBox chksfzx1;
			// With a row in edit mode, the controls whose names end in 1 are read and the key
			// comes from DataKeys. Otherwise the unsuffixed controls of the item raising the
			// command are read and xh is left unset.
			if(dgData.EditItemIndex>=0)
			{
				if(e.Item.ItemIndex<0 || e.Item.ItemIndex >= dgData.Items.Count)return;
				clasid =(TextBox)e.Item.FindControl("txtmc1");
				drozw =(DropDownList)e.Item.FindControl("drozw1");
				clasid1=(TextBox)e.Item.FindControl("txtlxdh1");
				clasid2 =(TextBox)e.Item.FindControl("txtgzdw1");
				chksfzx1=(CheckBox)e.Item.FindControl("chksfzx1");
				clasid3=(TextBox)e.Item.FindControl("txtbz1");
				dbwy.xh=dgData.DataKeys[e.Item.ItemIndex].ToString();
			}
			else
			{
				clasid=(TextBox)e.Item.FindControl("txtmc");
				drozw =(DropDownList)e.Item.FindControl("drozw");
				clasid1=(TextBox)e.Item.FindControl("txtlxdh");
				clasid2=(TextBox)e.Item.FindControl("txtgzdw");
				chksfzx1=(CheckBox)e.Item.FindControl("chksfzx");
				clasid3=(TextBox)e.Item.FindControl("txtbz");
			}
			// Checks run in order and the first empty field raises an alert; nothing is saved and
			// the grid stays in its current mode.
			if(txtBH.Text.Trim()=="")
			{
				Response.Write("<script language=javascript>alert('答辩委员会编号不可为空!');</script>");
			}
			else if(clasid.Text.Trim()=="")
			{
				Response.Write("<script language=javascript>alert('请输入姓名!');</script>");
			}
			else if(clasid1.Text.Trim()=="")
			{
				Response.Write("<script language=javascript>alert('请输入成员联系电话!');</script>");
			}
			else if(clasid2.Text.Trim()=="")
			{
				Response.Write("<script language=javascript>alert('请输入成员工作单位!');</script>");
			}
			else
			{
				dbwy.bh=txtBH.Text;
				// Name and department come from the page-level controls, not the grid row, so each
				// saved row carries their current values.
				dbwy.mc=txtMC.Text;
				// Stored as "1" or "0", the codes that BindData and dgData_ItemCreated turn back
				// into 是 or 否.
				dbwy.sfzx=chksfzx1.Checked?"1":"0";
				dbwy.zcry=clasid.Text;
				dbwy.zw=drozw.SelectedValue;
				dbwy.lxdh=clasid1.Text;
				dbwy.gzdw=clasid2.Text;
				dbwy.ssyx=DepartmentDrop.SelectedValue;
				dbwy.bz=clasid3.Text;
				if (dgData.EditItemIndex >= 0)	//更新
					new LogicLayer.by_dbwyhxx().Update(dbwy);
				else	//添加
					new LogicLayer.by_dbwyhxx().Add(dbwy);
				dgData.EditItemIndex = -1 ;
				BindData();
			}
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{	
			string id;
			// ItemIndex is used directly as the position in DataKeys.
			id=dgData.DataKeys[e.Item.ItemIndex].ToString();
			new LogicLayer.by_dbwyhxx().Delete(id);
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colours.
			if( e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
			Label lblsfzx=(Label) e.Item.FindControl("lblsfzx");
			if(lblsfzx!=null)
				lblsfzx.Text=lblsfzx.Text=="1"?"是":"否";

			Label lblzw=(Label) e.Item.FindControl("lblzw");
			// The delete confirmation is attached inside this branch, so an item where this check
			// fails gets no confirm prompt.
			if(ts.IsNull(lblzw,"").ToString()!="")
			{
				// These are separate ifs; once a code has been replaced by a title, the later
				// comparisons no longer match.
				if(lblzw.Text=="1")
					lblzw.Text="教授";
				if(lblzw.Text=="2")
					lblzw.Text="博导";
				if(lblzw.Text=="3")
					lblzw.Text="副教授";
				if(lblzw.Text=="4")
					lblzw.Text="高工";
				LinkButton del = (LinkButton)e.Item.FindControl("LinkButton1");
				if(del != null)
					del.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
		}
	}
}
