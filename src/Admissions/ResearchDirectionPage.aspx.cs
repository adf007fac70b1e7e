/*
 * Maintains research directions, rows of py_yjfx, filtered by the department and major picked in
 * two dropdowns. The first request fills DepartmentList and MajorList and then the grid; changing
 * the department reloads majors and the grid, and changing the major only rebinds the grid. Grid
 * commands edit, add, update or delete a row and then call BindData, which queries again and
 * rebinds. Session["page"] carries the grid page between requests, and every row bind runs
 * dgData_ItemDataBound, which fills the advisor dropdowns with one query per dropdown.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using System.Data;
using Belbedor.Common;

namespace Gmis.Admissions
{
	public class ResearchDirectionPage : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
	
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DropDownList MajorList;
		protected System.Web.UI.WebControls.DropDownList DepartmentList;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{		
				BindDrop();
				BindData();
			}
		}

		private static string SqlText(string value)
		{
			return value==null?"":value.Replace("'","''");
		}

		/// <summary>
		/// After the placeholder is inserted at index 0 with nothing else selected,
		/// DepartmentList.SelectedValue is empty, so the major query filters on xsbh='' and
		/// MajorList usually starts with only its placeholder.
		/// </summary>
		private void BindDrop()
		{			
			DepartmentList.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs order by xsbh").Tables[0].DefaultView;
			DepartmentList.DataTextField="xsmc";
			DepartmentList.DataValueField="xsbh";
			DepartmentList.DataBind();
			DepartmentList.Items.Insert(0,new ListItem("--请选择--",""));
			MajorList.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select zydm,mc from py_zy where zydm in (select zydm from py_xs_zy where xsbh='"+SqlText(DepartmentList.SelectedValue)+"' and sfbszy='1') order by zydm").Tables[0].DefaultView;
			MajorList.DataTextField="mc";
			MajorList.DataValueField="zydm";
			MajorList.DataBind();
			MajorList.Items.Insert(0,new ListItem("--请选择--",""));
		}
		/// <summary>
		/// Filters the grid on both selected values; while either list sits on its placeholder the
		/// filter compares with an empty string.
		/// </summary>
		private void BindData()
		{			
			string sql="select  a.id,a.yjfxm,a.yjfx,a.zydm,js=(select dsxm from xk_dsxx where dsbh=a.dsbh and dslbm='1'),a.dsbh  from py_yjfx a where 1=1";
			sql+=" and a.zydm='"+SqlText(MajorList.SelectedValue)+"' and a.xsbh='"+SqlText(DepartmentList.SelectedValue)+"'";
			DataView dv=SqlData.ExecuteDataset( DbConfig.GetSetting(),CommandType.Text,sql).Tables[0].DefaultView;
			// The count filters on zydm only, not on xsbh, so it can differ from the number of
			// rows the grid shows.
			lblNum.Text="信息共有：("+ SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select count(*) from py_yjfx where  zydm is not null and zydm='"+SqlText(MajorList.SelectedValue)+"'") + ")条";
			
			// Reapplies the page index that dgData_PageIndexChanged stored in Session["page"];
			// int.Parse throws if that text is not an integer.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString());
			
			dgData.DataSource=dv;
			// DataBind throws when the stored index lies past the last page of the new result, for
			// example index 4 when the filter now yields 2 pages; the retry binds page
			// PageCount-1, which is 1.
			try
			{dgData.DataBind(); }catch{dgData.CurrentPageIndex=dgData.PageCount-1;dgData.DataBind();}			

		}
		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex=-1;
			BindData();
		}
		/// <summary>
		/// Sets the edit index and rebinds before the lookups; they go through e.Item, the row that
		/// raised the command, and the dropdown is filled only when that row holds both drpds1 and
		/// lbldsbh.
		/// </summary>
		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex = e.Item.ItemIndex; 
			BindData();			
			DropDownList ddlpick=(DropDownList)e.Item.FindControl("drpds1");
			TextBox txtbm=(TextBox)e.Item.FindControl("txtdm1");
			TextBox txtmc=(TextBox)e.Item.FindControl("txtmc1");
			TextBox txtzydm=(TextBox)e.Item.FindControl("txtzydm1");
			TextBox txtid=(TextBox)e.Item.FindControl("txtdm11");
			Label lbldsbh=(Label)e.Item.FindControl("lbldsbh");

			string sql="select dsbh,dsxm from xk_dsxx";

			if(ddlpick!=null&&lbldsbh!=null)
			{
				ddlpick.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql).Tables[0].DefaultView;
				ddlpick.DataTextField="dsxm";
				ddlpick.DataValueField="dsbh";
				ddlpick.DataBind();
  				PageCtrl.SetDrpValue(ddlpick,lbldsbh.Text);

			}
		}
		
		/// <summary>
		/// Serves two cases: while a row is in edit mode it reads the controls ending in 1 and
		/// updates by id, otherwise it reads the unsuffixed controls and inserts a new row.
		/// </summary>
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{			
			DropDownList ddlpick;
			TextBox txtid=null;
			TextBox txtbm,txtmc,txtzydm;
			if(dgData.EditItemIndex>=0)
			{ 	
				// Returns silently when the command row lies outside the grid's items.
				if (e.Item.ItemIndex < 0 || e.Item.ItemIndex >= dgData.Items.Count)
					return;
				ddlpick=(DropDownList)e.Item.FindControl("drpds1");
				txtbm=(TextBox)e.Item.FindControl("txtdm1");
				txtmc=(TextBox)e.Item.FindControl("txtmc1");
				txtzydm=(TextBox)e.Item.FindControl("txtzydm1");
				txtid=(TextBox)e.Item.FindControl("txtdm11");
			} 			
			else
			{
				ddlpick=(DropDownList)e.Item.FindControl("drpds");
				txtbm=(TextBox)e.Item.FindControl("txtdm");
				txtmc=(TextBox)e.Item.FindControl("txtmc");
				txtzydm=(TextBox)e.Item.FindControl("txtzydm");
				txtzydm.Text=MajorList.SelectedValue;
			
			}
			// Checks run in this order: code, name, department, major; the first failure shows its
			// message and nothing is written.
			if(txtbm.Text=="")
				PageCtrl.ShowMessage(this,"研究方向码不能为空!");
			else
			{   
				if(txtmc.Text=="")
					PageCtrl.ShowMessage(this,"研究方向名称不可为空!");
				else
				{
					if(DepartmentList.SelectedValue=="")
						PageCtrl.ShowMessage(this,"请选择院系！");
					else
					{
						if(MajorList.SelectedValue=="")
							PageCtrl.ShowMessage(this,"请选择专业！");
						else
						{
							try
							{
								if(dgData.EditItemIndex>=0)
								{
									string sql="update py_yjfx set yjfxm='"+SqlText(txtbm.Text)+"',yjfx='"+SqlText(txtmc.Text)+"',zydm='"+SqlText(MajorList.SelectedValue)+"',dsbh='"+SqlText(ddlpick.SelectedValue)+"',xsbh='"+SqlText(DepartmentList.SelectedValue)+"' where id='"+SqlText(txtid.Text)+"'";
									SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sql); 
								}
								else
								{
									// The duplicate check uses the trimmed code within the same
									// major and department, and a match stops the insert.
									if(SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"SELECT yjfxm FROM py_yjfx WHERE yjfxm='"+SqlText(txtbm.Text.Trim())+"' and zydm='"+SqlText(MajorList.SelectedValue)+"'and xsbh='"+SqlText(DepartmentList.SelectedValue)+"'").Tables[0].Rows.Count>0)
									{
										PageCtrl.ShowMessage(this,"此研究方向码已存在!");
										return;
									}
									else
									{
										string sql="Insert py_yjfx(yjfxm,yjfx,zydm,dsbh,xsbh) Values ('"+ SqlText(txtbm.Text) +"','"+ SqlText(txtmc.Text) +"','"+SqlText(MajorList.SelectedValue)+"','" + SqlText(ddlpick.SelectedValue) +"','"+SqlText(DepartmentList.SelectedValue)+"')";
										SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sql);
									}
								}
							}
							catch(Exception ex)
							{
								// Any database error is shown as is, and the grid stays in edit
								// mode with the user's input.
								PageCtrl.ShowMessage(this,ex.Message);
								return;
							}
                            
							// Reached only after a successful write: leaves edit mode and rebinds
							// so the change shows.
							dgData.EditItemIndex=-1;
							BindData();
						}
					}
				}
			}
		}
		/// <summary>
		/// Takes the row id from the lblid label and rebinds afterwards; the edit index is left as
		/// it was.
		/// </summary>
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			Label txtcjkcdm=(Label)e.Item.FindControl("lblid");
			string sql="delete from py_yjfx where id='"+SqlText(txtcjkcdm.Text)+"'";
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sql); 
			BindData();
		}
		/// <summary>
		/// Only data rows, those with ItemIndex at least 0, get the hover colours, while any row
		/// holding LinkButton1 gets the confirm prompt, and a false answer cancels the postback.
		/// </summary>
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}  
			   
			LinkButton cmdDel=(LinkButton) e.Item.FindControl("LinkButton1");
			if ( cmdDel != null ) cmdDel.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");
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
			this.DepartmentList.SelectedIndexChanged += new System.EventHandler(this.DepartmentList_SelectedIndexChanged);
			this.MajorList.SelectedIndexChanged += new System.EventHandler(this.MajorList_SelectedIndexChanged);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
			this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// BindData reads this value back to set the grid page.
			Session["page"]=e.NewPageIndex;
			BindData();
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// The script reloads the page path as a plain GET, so Page_Load's first-request branch
			// runs again and resets both lists, while Session["page"] is kept.
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		}

		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// For each bound row, fills drpds (add) and drpds1 (edit) with advisors of the selected
		/// department whose dslbm is 1, sorted by name, with an empty-valued first item; drpds1
		/// then selects the item matching the lblds text.
		/// </summary>
		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{			
			DropDownList ddlpick=null;
			DropDownList ddlpick1=null;
			string sql="";
			ddlpick=(DropDownList)e.Item.FindControl("drpds");
			Label lblds=(Label)e.Item.FindControl("lblds");
			sql="select dsbh,dsxm from xk_dsxx where yxsh='"+SqlText(DepartmentList.SelectedValue)+"' and dslbm='1' order by dsxm";
			if(ddlpick!=null)
			{
				ddlpick.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql).Tables[0].DefaultView;
				ddlpick.DataTextField="dsxm";
				ddlpick.DataValueField="dsbh";
				ddlpick.DataBind();
				ddlpick.Items.Insert(0,new ListItem("待定",""));
			}
			ddlpick1=(DropDownList)e.Item.FindControl("drpds1");
			if(ddlpick1!=null)
			{
				ddlpick1.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql).Tables[0].DefaultView;
				ddlpick1.DataTextField="dsxm";
				ddlpick1.DataValueField="dsbh";
				ddlpick1.DataBind();
				ddlpick1.Items.Insert(0,new ListItem("待定",""));
			}

			if(ddlpick1!=null&&lblds!=null)
			{								
				// Compares trimmed values, so a stored code with trailing spaces still matches its
				// list item.
				for(int i=0;i<ddlpick1.Items.Count;i++)
					if(lblds.Text.Trim()==ddlpick1.Items[i].Value.Trim())
						ddlpick1.Items[i].Selected=true;
			}

		}

		/// <summary>
		/// The reloaded list gets no placeholder, so its first major becomes the selection and
		/// BindData shows that major's rows.
		/// </summary>
		private void DepartmentList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			MajorList.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select zydm,mc from py_zy where zydm in (select zydm from py_xs_zy where xsbh='"+SqlText(DepartmentList.SelectedValue)+"' and sfbszy='1') order by zydm").Tables[0].DefaultView;
			MajorList.DataTextField="mc";
			MajorList.DataValueField="zydm";
			MajorList.DataBind();
			BindData();
		}

		private void MajorList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}
	}
}
