/*
 * Maintains the dm_xklb code table (dm and dmmc) in an editable, paged DataGrid, following the
 * same flow as DegreeCodePage. After each change to edit state, paging or the table, BindData
 * reloads all rows, the count and the page index from Session["page"]. UpdateCommand either saves
 * the row in edit mode or inserts a code typed into an item without a data index. Failed writes
 * show an alert and keep the current edit state.
 */
namespace Gmis.DesignatedCourses
{
    using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Nsoft.Common;
	using GmisData;

	public class DisciplineCodePage : Nsoft.Common.PageBase
	{	
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
				BindData();
		}

		#region 绑定列表
		private void BindData()
		{
			string sql="select dm,dmmc from dm_xklb order by dm";
			DataView objDV=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql).Tables[0].DefaultView;
			lblNum.Text="信息共有：("+SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select count(*) from dm_xklb")+")条";
			// Session["page"] is the same key DegreeCodePage uses, so moving between the two pages
			// carries the index across. A missing value means page 0.
			this.dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString());
			dgData.DataSource=objDV;
			// An index at or past PageCount makes DataBind throw. For example, a stored 2 with one
			// remaining page is retried as index 0.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				this.dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}
		#endregion

		#region 取消编辑
		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex = -1;
			BindData();
		}
		#endregion
		#region 编辑
		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex= e.Item.ItemIndex;
			BindData();
		}
		#endregion
		#region 更新
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			TextBox txtdm;
			TextBox old_dm;
			TextBox txtmc;
			// Header and footer items have ItemIndex -1, so an add row there takes the second
			// branch even while another row is being edited.
			if(this.dgData.EditItemIndex>=0 && e.Item.ItemIndex>=0)//表示为编辑更新的信息
			{

				if (e.Item.ItemIndex >=0 && e.Item.ItemIndex <dgData.Items.Count )
				{
					txtdm=(TextBox)e.Item.FindControl("txtdm1");
					// txtdm11 holds the original code, which the update uses to locate the row if
					// the code in txtdm1 was changed.
					old_dm=(TextBox)e.Item.FindControl("txtdm11");
					txtmc=(TextBox)e.Item.FindControl("txtmc1");
				}
				else
				{
					return;
				}
			}
			else//表示为添加的信息
			{
				txtdm=(TextBox)e.Item.FindControl("txtdm");
				old_dm=(TextBox)e.Item.FindControl("txtdm");
				txtmc=(TextBox)e.Item.FindControl("txtmc");
			}
			if(txtdm.Text=="")
			{
				Response.Write("<script language=javascript>alert('代码不可为空!');</script>");
			}
			else if(txtmc.Text=="")
			{
				Response.Write("<script language=javascript>alert('名称不可为空!');</script>");
			}
			else
			{
				try
				{
					if(this.dgData.EditItemIndex>=0 && e.Item.ItemIndex>=0)//表示为编辑更新的信息
					{
						// Because the WHERE uses the old code, the new code replaces the key. A
						// rename to a code already in use reaches the catch below.
						string sqlstr="update dm_xklb set dm='"+SqlText(txtdm.Text)+"',dmmc='"+SqlText(txtmc.Text)+"' where dm='"+SqlText(old_dm.Text)+"'";
						SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sqlstr);
					}
					else//表示为添加的信息
					{
						// A new code is checked for an existing row first. A hit alerts and
						// returns before inserting.
						DataTable dmdt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"SELECT dm FROM dm_xklb Where DM='"+SqlText(txtdm.Text)+"'").Tables[0];
						if (dmdt.Rows.Count>0)
						{
							Response.Write("<script language=javascript>alert('代码不可重复，请确定后输入!');</script>");
							return;
						}
						string sqlstr="Insert dm_xklb (DM,DMMC) Values('"+SqlText(txtdm.Text)+"','"+SqlText(txtmc.Text)+"')";
						SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sqlstr);
					}
				}
				catch
				{
					// Any exception from the update or insert gives this one alert, and the return
					// keeps edit mode without a rebind.
					Response.Write("<script language=javascript>alert('该代码已被引用，不能修改');</script>");
					return;
				}

				dgData.EditItemIndex = -1;
				BindData();
			}
		}
		#endregion
		#region 删除
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			try
			{
				// The code comes from the row's lbldm label. A delete that throws skips BindData,
				// so the grid stays as it was.
				Label lbldm=(Label)e.Item.FindControl("lbldm");
				string sqlstr="delete dm_xklb where dm='"+SqlText(lbldm.Text)+"'";
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sqlstr);
				BindData();
			}
			catch
			{
				Response.Write("<script language=javascript>alert('该数据已被引用，不能删除');</script>");
			}
		}
		#endregion
		/// <summary>
		/// Hover colours go on data items only. The confirm is added to any item holding
		/// LinkButton1, and a cancelled confirm returns false, which stops the delete postback.
		/// </summary>
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			//为鼠标指向上色，为其属性赋值
			if (e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
			LinkButton lbt=(LinkButton)e.Item.FindControl("LinkButton1");
			if (lbt!=null)
				lbt.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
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
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
			this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		#region 翻页
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["page"]=e.NewPageIndex;
			BindData();
		}
		#endregion
		#region 刷新
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Reloading by path makes a new GET request, which clears edit mode and rebinds in
			// Page_Load.
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		}
		#endregion
		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.BindData();
		}

		/// <summary>
		/// Turns null into an empty string and doubles single quotes, so A'B becomes A''B inside
		/// the quoted literal.
		/// </summary>
		private static string SqlText(string value)
		{
			return value==null?"":value.Replace("'","''");
		}

	}
}
