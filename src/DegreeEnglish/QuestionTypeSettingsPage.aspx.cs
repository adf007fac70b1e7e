/*
 * An editable DataGrid page over yytk_tx rows (txbh, txmc, ksth, jsth, ts, zfs), with prefix
 * search on txbh or txmc. Edit, cancel and delete commands each change grid state or the table and
 * then rebind through BindData. BindData restores the page index stored in Session key
 * pagexwyytxsz. UpdateCommand handles two cases: it updates a row in edit mode, or it inserts from
 * an item outside the data rows. It decides which by EditItemIndex and the item's ItemIndex.
 * Refresh reloads the page with a client-side redirect.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.SessionState;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using GmisData;
using Belbedor.Common;
using LogicLayer;
using System.Security.Cryptography;
namespace Gmis.DegreeEnglish
{
	public class QuestionTypeSettingsPage : Belbedor.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.TextBox SearchTextBox;
		protected System.Web.UI.WebControls.DataGrid dgData;


		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
				BindData();
		}
		private void BindData()
		{
			// "where 1=1" lets the optional search condition be appended with a plain " and".
			string sql="select txbh,txmc,ksth,jsth,ts,zfs from yytk_tx where 1=1";
			SqlParameter[] param = new SqlParameter[0];
			if (SearchTextBox.Text != "")
			{
				// The match is a prefix match on either column. For example, 'A' matches 'A1' and
				// 'AB'. Any % or _ typed in the box keeps its LIKE meaning.
				sql +=" and (txbh like @key+'%' or txmc like @key+'%')";
				param = new SqlParameter[] {new SqlParameter("@key",SearchTextBox.Text)};
			}
			DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,sql,param).Tables[0].DefaultView;
		
			lblNum.Text="信息共有："+"("+dv.Count.ToString()+")"+"条";
			dgData.CurrentPageIndex=int.Parse(PageBase.ts.IsNull(Session["pagexwyytxsz"],"0").ToString());			
			dgData.DataSource=dv;	
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// Same fallback as on the list page: a stale page index past the end becomes the
				// last page.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();	
			}
		}
		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// EditItemIndex -1 takes the grid out of edit mode, and the rebind redraws the item
			// template.
			dgData.EditItemIndex=-1;
			BindData();
		}

		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex=e.Item.ItemIndex;
			BindData();
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			TextBox txtBM = null;
			TextBox txtMC = null;
			TextBox txtDM = null;	
			TextBox txtDH = null;
			TextBox txtZJ = null;
			TextBox txtBZ = null;
			Label lblDM = null;
			// In edit mode the edit template's controls carry a "1" suffix, and lbltxt holds the
			// txbh from before the edit. Otherwise the controls without the suffix are used to add
			// a new row.
			if (dgData.EditItemIndex>=0 && e.Item.ItemIndex>=0)
			{
				if (e.Item.ItemIndex<0 || e.Item.ItemIndex>=dgData.Items.Count)
					return;
				txtBM = (TextBox)e.Item.FindControl("txttxbh1");
				lblDM = (Label)e.Item.FindControl("lbltxt");
				txtMC = (TextBox)e.Item.FindControl("txttxmc1");
				txtDM = (TextBox)e.Item.FindControl("txtksth1");
				txtDH = (TextBox)e.Item.FindControl("txtjsth1");
				txtZJ = (TextBox)e.Item.FindControl("txtts1");
				txtBZ = (TextBox)e.Item.FindControl("txtzfs1");
			}
			else
			{
				txtBM=(TextBox)e.Item.FindControl("txttxbh");//bh
				txtMC=(TextBox)e.Item.FindControl("txttxmc");//mc
				txtDM = (TextBox)e.Item.FindControl("txtksth");//ksth	
				txtDH = (TextBox)e.Item.FindControl("txtjsth");//jsth
				txtZJ = (TextBox)e.Item.FindControl("txtts");//ts
				txtBZ = (TextBox)e.Item.FindControl("txtzfs");//zfs
			
			}
			try
			{
				// The checks stop at the first empty field. They show its message and write
				// nothing.
				if(txtBM.Text=="")
				{
					PageCtrl.ShowMessage(this,"题型编号不能为空!");
					return;
				}
				if(txtMC.Text=="")
				{
					PageCtrl.ShowMessage(this,"题型名称不能为空!");
					return;
				}
				if(txtDM.Text=="")
				{
					PageCtrl.ShowMessage(this,"开始题号不能为空!");
					return;
				}
				if(txtDH.Text=="")
				{
					PageCtrl.ShowMessage(this,"结束题号不能为空!");
					return;
				}
				if(txtZJ.Text=="")
				{
					PageCtrl.ShowMessage(this,"题数不能为空!");
					return;
				}
				if(txtBZ.Text=="")
				{
					PageCtrl.ShowMessage(this,"总分数不能为空!");
					return;
				}		
				if (dgData.EditItemIndex >= 0 && e.Item.ItemIndex >= 0)
				{
					// Matching on @oldtxbh, not the new value, allows the key itself to be
					// changed.
					String sql="update yytk_tx set txbh=@txbh,txmc=@txmc,ksth=@ksth,jsth=@jsth,ts=@ts,zfs=@zfs where txbh=@oldtxbh";
					SqlParameter[] param = {
						new SqlParameter("@txbh",txtBM.Text.Trim()),
						new SqlParameter("@txmc",txtMC.Text.Trim()),
						new SqlParameter("@ksth",txtDM.Text.Trim()),
						new SqlParameter("@jsth",txtDH.Text.Trim()),
						new SqlParameter("@ts",txtZJ.Text.Trim()),
						new SqlParameter("@zfs",txtBZ.Text.Trim()),
						new SqlParameter("@oldtxbh",lblDM.Text)};

					SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,sql,param);
					BindData();
				}
				else
				{
					// Before an insert, a txbh that already exists is refused.
					SqlParameter[] countParam = {new SqlParameter("@txbh",txtBM.Text)};
					if (int.Parse(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text,"select count(*) from yytk_tx where txbh=@txbh",countParam)
						.ToString()) > 0)
					{
						PageCtrl.ShowMessage(this,"题型编号重复!");
						return;
					}
					    
						// With no column list, SQL Server maps the values to yytk_tx by position,
						// so the table's column order must be txbh, txmc, ksth, jsth, ts, zfs.
						String sql1 = "Insert into yytk_tx  select @txbh,@txmc,@ksth,@jsth,@ts,@zfs";
						SqlParameter[] param1 = {
							new SqlParameter("@txbh",txtBM.Text.Trim()),
							new SqlParameter("@txmc",txtMC.Text),
							new SqlParameter("@ksth",txtDM.Text.Trim()),
							new SqlParameter("@jsth",txtDH.Text.Trim()),
							new SqlParameter("@ts",txtZJ.Text.Trim()),
							new SqlParameter("@zfs",txtBZ.Text.Trim())};
									
						SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,sql1,param1);
						BindData();
				}
			}
			catch(Exception exp)
			{
				// Any exception, whether from a control FindControl did not find or from the
				// database, only shows its message. The grid's edit state is left unchanged.
				PageCtrl.ShowMessage(this,exp.Message);
				return;
			}
			// Reached only on success: edit mode is cleared and the grid redrawn.
			dgData.EditItemIndex=-1;
			BindData();

		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The key comes from the lbltxbh label in the item template.
			Label txtBM=(Label)e.Item.FindControl("lbltxbh");//bm
			string sql="delete yytk_tx where txbh=@txbh";
			SqlParameter[] param = {new SqlParameter("@txbh",txtBM.Text)};
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,sql,param);
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			//绑定相应属性
			LinkButton lk = (LinkButton)e.Item.FindControl("LinkButton1");
			if(lk != null)
				lk.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}


		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["pagexwyytxsz"]=e.NewPageIndex;
			BindData();			
		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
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
			this.dgData.ItemCreated+=new DataGridItemEventHandler(dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.CancelCommand+= new DataGridCommandEventHandler(dgData_CancelCommand);
			this.dgData.EditCommand+= new DataGridCommandEventHandler(dgData_EditCommand);
			this.dgData.UpdateCommand+=new DataGridCommandEventHandler(dgData_UpdateCommand);
			this.dgData.DeleteCommand += new DataGridCommandEventHandler(dgData_DeleteCommand);
			this.dgData.ItemDataBound+=new DataGridItemEventHandler(dgData_ItemDataBound);
			this.Image2.ServerClick+=new ImageClickEventHandler(Image2_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);		
		}
		#endregion
		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
		
		}
		
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// The redirect makes a fresh GET of the same path, so Page_Load rebinds.
			// CurrentExecutionFilePath has no query string, so the search box starts empty, while
			// the Session page index still applies.
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		}

		private void Image2_ServerClick(object sender, ImageClickEventArgs e)
		{
			BindData();
		}
	}
}
