/*
 * Lists, filters, edits, inserts and deletes rows of the jxs_zyxx table through a paged DataGrid
 * on a Web Forms page. On the first request BindDrop fills drpyx from py_xs using the session
 * value GMIS_LoginUserYx. BindData then loads the rows whose ssyx equals the selected drpyx value,
 * optionally narrowed by txtjwzydm. Each grid command, dropdown change and query click ends by
 * calling BindData again, and the current grid page is carried across requests in Session["page"].
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;

namespace Gmis.Publication
{
	public class jxszyxx : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.TextBox txtjwzydm11;
		protected System.Web.UI.WebControls.TextBox txtjwzydm;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
	
		/// <summary>
		/// Binding runs only on the first request, and postbacks keep the control contents from
		/// view state. BindDrop must run before BindData because the grid query reads
		/// drpyx.SelectedValue.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				this.BindDrop();
				this.BindData();
			}
		}

		/// <summary>
		/// 绘制下拉控件
		/// </summary>
		private void BindDrop()
		{
			//查询该进修生部对应系部
			object obj=SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select xwhbh from py_xs where xsbh='"+Session["GMIS_LoginUserYx"].ToString()+"'");
			string str=ts.IsNull(obj,"").ToString();
			// There are three cases. A non-empty session value that differs from the xwhbh of its
			// own py_xs row lists just that row. A value equal to that xwhbh lists every py_xs row
			// whose xwhbh matches, except xsbh '990'. An empty value lists all rows except '990'.
			// The first else below belongs to the inner if and the second to this one.
			if (Session["GMIS_LoginUserYx"].ToString()!="")
			if (Session["GMIS_LoginUserYx"].ToString()!=str)
			{
				this.drpyx.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs where xsbh like '"+Session["GMIS_LoginUserYx"].ToString()+"' order by xsbh").Tables[0].DefaultView;
				this.drpyx.DataTextField="xsmc";
				this.drpyx.DataValueField="xsbh";
				this.drpyx.DataBind();				
			}
			else
			{
				this.drpyx.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs where xsbh in (select xsbh from py_xs where xwhbh='"+Session["GMIS_LoginUserYx"].ToString()+"' and xsbh<>'990')").Tables[0].DefaultView;
				this.drpyx.DataTextField="xsmc";
				this.drpyx.DataValueField="xsbh";
				this.drpyx.DataBind();
			}
			else
			{
				this.drpyx.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs where xsbh<>'990' order by xsbh").Tables[0].DefaultView;
				this.drpyx.DataTextField="xsmc";
				this.drpyx.DataValueField="xsbh";
				this.drpyx.DataBind();
			}
		}

		private void BindData()
		{
			// The INSERT in dgData_UpdateCommand supplies its values in this same column order
			// without naming the columns.
			string sql="select zydm,zymc,jwzydm,ssyx,xwxf,zxf,xz,bz from jxs_zyxx where ssyx='"+this.drpyx.SelectedValue+"'";
			if (this.txtjwzydm.Text.Trim()!="")
				sql+=" and jwzydm='"+this.txtjwzydm.Text.Replace("'","''")+"'";
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql).Tables[0].DefaultView;
			lblNum.Text="共"+dv.Count.ToString()+"条";
			// Restores the page index saved by dgData_PageIndexChanged.
			this.dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["page"],"0").ToString());
			this.dgData.DataSource=dv;
			try
			{
				this.dgData.DataBind();
			}
			catch
			{
				// A saved index can lie past the new result, for example page 3 after a filter
				// leaves 2 pages. DataBind then throws, and the grid retries on the last page,
				// index PageCount - 1 = 1.
				this.dgData.CurrentPageIndex=this.dgData.PageCount-1;
				this.dgData.DataBind();
			}
		}

		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			this.dgData.EditItemIndex=-1;
			this.BindData();
		}

		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Putting the clicked row into edit mode makes dgData_UpdateCommand take its
			// existing-row branch.
			this.dgData.EditItemIndex=e.Item.ItemIndex;
			this.BindData();
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			System.Web.UI.WebControls.TextBox dgtxtzydm,dgtxtzymc,dgtxtjwzydm,dgtxtxwxf,dgtxtzxf,dgtxtxz,dgtxtbz;
			System.Web.UI.WebControls.Label dglblzydm;

			// A row in edit mode is read through the controls with a 1 suffix. Any other item,
			// such as one with ItemIndex -1, is treated as a new row and read through the
			// unsuffixed controls, and there zydm must not be empty.
			if (this.dgData.EditItemIndex>=0 && e.Item.ItemIndex>=0)
			{
				if ((e.Item.ItemIndex<0)||(e.Item.ItemIndex>=this.dgData.Items.Count)) return;
				dgtxtzydm=(System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtzydm1");
				dgtxtzymc=(System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtzymc1");
				dgtxtjwzydm=(System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtjwzydm11");
				dgtxtxwxf=(System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtxwxf1");
				dgtxtzxf=(System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtzxf1");
				dgtxtxz=(System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtxz1");
				dgtxtbz=(System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtbz1");				
				dglblzydm=(System.Web.UI.WebControls.Label)e.Item.FindControl("lblzydm1");
			}
			else
			{
				dgtxtzydm=(System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtzydm");
				dgtxtzymc=(System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtzymc");
				dgtxtjwzydm=(System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtjwzydm1");
				dgtxtxwxf=(System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtxwxf");
				dgtxtzxf=(System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtzxf");
				dgtxtxz=(System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtxz");
				dgtxtbz=(System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtbz");
				dglblzydm=(System.Web.UI.WebControls.Label)e.Item.FindControl("lblzydm1");

				if (dgtxtzydm.Text=="")
				{
					Response.Write("<script language=javascript>alert('专业代码不可为空!');</script>");
					return;
				}
			}

			if (dgtxtzymc.Text.Trim()=="")
			{
				Response.Write("<script language=javascript>alert('专业名称不可为空!');</script>");
			}
			else
			{
				string sql;
				try
				{
					if (this.dgData.EditItemIndex>=0 && e.Item.ItemIndex>=0)
					{	
						// The WHERE uses lblzydm1, the code the row was bound with, so zydm itself
						// can be changed here.
						sql="UPDATE jxs_zyxx SET zydm='"+dgtxtzydm.Text.Replace("'","''")+"',zymc='"+dgtxtzymc.Text.Replace("'","''")+"'"
							+",jwzydm='"+dgtxtjwzydm.Text.Replace("'","''")+"'"
							+",xwxf='"+dgtxtxwxf.Text.Replace("'","''")+"'"
							+",zxf='"+dgtxtzxf.Text.Replace("'","''")+"'"
							+",xz='"+dgtxtxz.Text.Replace("'","''")+"'"
							+",bz='"+dgtxtbz.Text.Replace("'","''")+"' WHERE zydm='"+dglblzydm.Text.Replace("'","''")+"'";
						SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql);
					}
					else
					{
						// Only inserts check for a duplicate zydm. The count compares the trimmed
						// code, while the insert stores the text untrimmed.
						if (SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "SELECT COUNT(*) from jxs_zyxx WHERE zydm='"+dgtxtzydm.Text.Trim().Replace("'","''")+"'").ToString()!="0")
						{
							Response.Write("<script language=javascript>alert('专业代码不可重复，请确定后输入!');</script>");
							return;
						}
						// ssyx comes from the dropdown, so the new row falls under the current
						// filter.
						sql="INSERT INTO jxs_zyxx select '"+dgtxtzydm.Text.Replace("'","''")+"','"+dgtxtzymc.Text.Replace("'","''")+"'"
							+",'"+dgtxtjwzydm.Text.Replace("'","''")+"'"
							+",'"+this.drpyx.SelectedValue+"'"
							+",'"+dgtxtxwxf.Text.Replace("'","''")+"'"
							+",'"+dgtxtzxf.Text.Replace("'","''")+"'"
							+",'"+dgtxtxz.Text.Replace("'","''")+"'"
							+",'"+dgtxtbz.Text.Replace("'","''")+"'";
						SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql);
					}
				}
				catch (Exception ex)
				{
					// On a database error the grid stays in edit mode and the message is shown in
					// a browser alert.
					Response.Write("<script language=javascript>alert('"+ts.StringToAlert(ex.Message)+"');</script>");
					return;
				}
				this.dgData.EditItemIndex=-1;
				this.BindData();
			}
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The row is located by the lblzydm label of the clicked item, not by lblzydm1 as used
			// while editing.
			System.Web.UI.WebControls.Label lblzydm=(System.Web.UI.WebControls.Label)e.Item.FindControl("lblzydm");
			string sql="DELETE jxs_zyxx WHERE zydm='"+lblzydm.Text.Replace("'","''")+"'";
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql);
			this.BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// ItemIndex is -1 for header, footer and pager items, so only data rows get the hover
			// colours.
			if (e.Item.ItemIndex>=0) 
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
			
			System.Web.UI.WebControls.LinkButton lnkButton=(System.Web.UI.WebControls.LinkButton)e.Item.FindControl("LinkButton1");
			if (lnkButton!=null)
			{
				// The confirm result decides whether the browser goes on with the postback that
				// raises DeleteCommand.
				lnkButton.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
			}
		}

		#region WebForm 设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// The handlers are attached before base.OnInit, so they are in place when Load and the
			// grid events fire.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
			this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Keeping the index in session lets BindData restore it on later requests and pull it
			// back when results shrink.
			this.Session["page"]=e.NewPageIndex;
			BindData();
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Reloads the page by a plain GET, so Page_Load rebinds the dropdown and the grid.
			// Session["page"] is left as it was.
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A new dropdown value changes the ssyx filter, and the saved page index is reused and
			// checked again by BindData.
			BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}
	}
}
