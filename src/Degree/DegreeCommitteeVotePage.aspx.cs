/*
 * Shows the students whose xw_fwhxx rows match the chosen committee, degree type, year, batch and
 * pass/fail filter, lets the user type vote counts for each row and save them in one transaction,
 * or send a single student back. Page_Load fills the committee list first, then the other lists,
 * then binds the grid, because BuildSQL reads every list's selected value. BindData runs the query
 * from BuildSQL and applies the grid page index and sort expression kept in Session, which the
 * paging and sort handlers update before rebinding. Changing any filter rebinds; a new committee
 * or year also reloads the lists that depend on it.
 */
using System;
using System.Data;
using Belbedor.Common;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
namespace Gmis.Degree
{
	/// <summary>
	/// DegreeCommitteeVotePage 的摘要说明。
	/// </summary>
	public class DegreeCommitteeVotePage : PageBase
	{
		protected System.Web.UI.WebControls.HyperLink	lnkExit;
		protected System.Web.UI.WebControls.Label		lblNum;
		protected System.Web.UI.WebControls.DropDownList DegreeCommitteeDrop;
		protected System.Web.UI.WebControls.DropDownList DegreeTypeDrop;
		protected System.Web.UI.WebControls.DropDownList YearDrop;
		protected System.Web.UI.WebControls.DropDownList BatchDrop;
		protected System.Web.UI.WebControls.Label lblydrs;
		/// <summary>
		/// Total committee size; it defaults to lblydrs and is the upper limit for the vote counts
		/// checked when saving.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox CommitteeSizeBox;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.RadioButton rdotg;
		protected System.Web.UI.WebControls.RadioButton NotPassedRadio;
		/// <summary>
		/// Agree count typed once and copied into every row by plsave_Click.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txttyrs;
		protected System.Web.UI.WebControls.TextBox DisagreeCountBox;
		protected System.Web.UI.WebControls.TextBox AbsentCountBox;
		protected System.Web.UI.WebControls.Button plsave;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;

	
		private void Page_Load(object sender, System.EventArgs e)
		{
     
			if (!Page.IsPostBack)
			{
                // Only committees with qybz='1' are listed, and their xwhbh values feed the prefix
                // test in BuildSQL.
                this.DegreeCommitteeDrop.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select xwhbh,xwhmc from xk_xwh where qybz='1' ");
				this.DegreeCommitteeDrop.DataValueField="xwhbh";
				this.DegreeCommitteeDrop.DataTextField="xwhmc";
				this.DegreeCommitteeDrop.DataBind();
				
				// Lists must be bound before BindData; the batch query inside BindDrop uses
				// whichever year is selected after the year list binds.
				BindDrop();
				
				BindData();
				// Takes zrs from the active committee whose xwhbh ends in "00", with SQL isnull
				// turning a null zrs into 0; ts.IsNull is given an empty string as the fallback.
				this.lblydrs.Text = ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),CommandType.Text,"select isnull(zrs,0) zrs from xk_xwh where qybz='1' and right(xwhbh,2)='00'") ,"").ToString();
				this.CommitteeSizeBox.Text = this.lblydrs.Text;
		
			}
		}

		/// <summary>
		/// 绑定学位类型、年度、批次
		/// </summary>
		private void BindDrop()
		{
            this.DegreeTypeDrop.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from dm_xwlx");
			this.DegreeTypeDrop.DataTextField="xwlx";
			this.DegreeTypeDrop.DataValueField="xwlxm";
			this.DegreeTypeDrop.DataBind();
			// Years are sorted newest first, so after binding the newest year is selected and
			// drives the batch query below.
			this.YearDrop.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select distinct nd from xw_fwh_tlmdscb where nd<>''  order by nd desc");	
			this.YearDrop.DataValueField="nd";
			this.YearDrop.DataTextField="nd";
			this.YearDrop.DataBind();
			this.BatchDrop.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select distinct pc from xw_fwh_tlmdscb where pc <>'' and nd='"+this.YearDrop.SelectedValue+"' order by pc");	
			this.BatchDrop.DataValueField="pc";
			this.BatchDrop.DataTextField="pc";
			this.BatchDrop.DataBind();

		}
		/// <summary>
		/// 将下拉框信息保存到Cookie中
		/// </summary>
		private void SaveSelCookie()
		{
			// Stores the committee list's selected index in the XwhIndex cookie; BuildSQL calls
			// this on every query.
			HttpCookie xwhCookies=new HttpCookie("XwhIndex");
			xwhCookies.Values.Add("xwhselectindex",DegreeCommitteeDrop.SelectedIndex.ToString());
			Response.AppendCookie(xwhCookies);
		}

		/// <summary>
		/// 绑定数据
		/// </summary>
		private void BindData()
		{
			DataTable dt= GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,this.BuildSQL()).Tables[0];
			// Page index comes from Session, defaulting to 0 when nothing is stored yet.
			this.dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["page"],"0").ToString());
			lblNum.Text = "学生清单(共"+dt.Rows.Count+"人)";
			// An empty sort keeps the SQL order by xh; dgData_SortCommand stores values such as
			// "xh" or "xh desc".
			dt.DefaultView.Sort =ts.IsNull(Session["xwhlrxxsort"],"").ToString();
			dgData.DataSource = dt.DefaultView;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// A stored page index can be past the end once a filter shrinks the result, for
				// example index 3 with only 2 pages; binding then throws, and the grid is rebound
				// on the last page (index 1).
				this.dgData.CurrentPageIndex = this.dgData.PageCount-1;
				dgData.DataBind();
			}
			
		}
		/// <summary>
		/// Builds the list query from the current selections and, as a side effect, writes the
		/// committee cookie.
		/// </summary>
		public string BuildSQL()
		{
			SaveSelCookie();
			string sbSQL = "select xw_fwhxx.xh,xw_fwhxx.xm,xw_fwhxx.xwlx,xw_fwhxx.dsxm,xw_fwhxx.zymc,synd+' '+pc ndpc,xw_fwhxx.xwhcxrs,xw_fwhxx.xwhtyrs,xw_fwhxx.xwhbtyrs,xw_fwhxx.xwhqqrs,xwhbjjg,py_xs.xsmc";
			sbSQL +=" from xw_fwhxx left join xj on xw_fwhxx.xh=xj.xh left join py_xs on xj.yxsh=py_xs.xsbh where 1=1";
			// A committee value whose third and fourth characters are "00" matches every xwhdm
			// sharing its first two characters, so "0300" covers all codes starting "03"; other
			// values match exactly. The value needs at least four characters or Substring throws.
			if(this.DegreeCommitteeDrop.SelectedValue.Substring(2,2)=="00")
				sbSQL += " and left(xw_fwhxx.xwhdm,2) = '"+this.DegreeCommitteeDrop.SelectedValue.Substring(0,2).ToString()+"'";
			else
				sbSQL += " and xw_fwhxx.xwhdm='"+this.DegreeCommitteeDrop.SelectedValue+"'";
			
			sbSQL += " and xw_fwhxx.shjg='1'";    //学院审核通过
			
			if(this.YearDrop.SelectedValue != "")
				sbSQL += " and synd='"+this.YearDrop.SelectedValue+"'";
			if(this.BatchDrop.SelectedValue != null)
				sbSQL += " and pc='"+this.BatchDrop.SelectedValue+"'";
			
			if(this.DegreeTypeDrop.SelectedValue != "")
				sbSQL += " and xj.xslb in(select xslbm from dm_xslb where xwlx='"+this.DegreeTypeDrop.SelectedValue+"')";
			// With rdotg checked only rows whose xwhbjjg is '通过' are shown; otherwise a null
			// xwhbjjg is treated as '不通过' so rows with no result yet are listed too.
			if(this.rdotg.Checked)
				sbSQL+=" and xwhbjjg='通过'";
			else
				sbSQL+=" and isnull(xwhbjjg,'不通过')='不通过'";
	   	
			sbSQL +=" order by xw_fwhxx.xh";
			return sbSQL;

		}
		
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent wires every control event before base.OnInit runs.
		/// </summary>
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
			this.DegreeCommitteeDrop.SelectedIndexChanged += new System.EventHandler(this.drpxwhdm_SelectedIndexChanged);
			this.DegreeTypeDrop.SelectedIndexChanged += new System.EventHandler(this.droxwlx_SelectedIndexChanged);
			this.YearDrop.SelectedIndexChanged += new System.EventHandler(this.drpnf_SelectedIndexChanged);
			this.BatchDrop.SelectedIndexChanged += new System.EventHandler(this.drppc_SelectedIndexChanged);
			this.rdotg.CheckedChanged += new System.EventHandler(this.rdotg_CheckedChanged);
			this.NotPassedRadio.CheckedChanged += new System.EventHandler(this.rdowtg_CheckedChanged);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.plsave.Click += new System.EventHandler(this.plsave_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Saves the counts typed into each grid row inside one transaction; rows whose TextBox1 is
		/// empty are skipped.
		/// </summary>
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{   
			System.Data.SqlClient.SqlConnection conn=null;
			conn=new System.Data.SqlClient.SqlConnection(GmisData.DbConfig.GetSetting());
			conn.Open();
			System.Data.SqlClient.SqlTransaction myTrans=null;
			myTrans=conn.BeginTransaction();
			try
			{

				foreach(DataGridItem di in dgData.Items)
				{
					TextBox  txttyrs  =  (TextBox)di.FindControl("TextBox1");
					TextBox txtbtyrs = (TextBox)di.FindControl("TextBox2");
					TextBox txtqqrs = (TextBox)di.FindControl("TextBox3");
					TextBox txtcxrs = (TextBox)di.FindControl("TextBox4");
					DropDownList drpbjjg = (DropDownList)di.FindControl("drpbjjg");
					if (txttyrs != null && txttyrs.Text.Trim()!="")
					{
						
						//检查输入的票数之和是否正确,若票数之和大于总表决数，弹出对话框提示
						string xh = dgData.DataKeys[di.ItemIndex].ToString();
						// Disagree, abstain and agree counts are summed; with a committee size of
						// 20, 15+3+3=21 exceeds it, so a message names the row and the method
						// returns before Commit, leaving none of this click's updates committed.
						int sum_rs = (int.Parse(txtbtyrs.Text)+int.Parse(txtqqrs.Text)+int.Parse(txttyrs.Text));
						if (sum_rs>int.Parse(CommitteeSizeBox.Text))
						{
							PageCtrl.ShowMessage(this, di.Cells[1].Text+"表决票数与校委会人数不符,请确定后保存!");
							return;
						}
						else
						{
							// An agree count above the committee size shows a message and skips
							// only that row; the loop goes on and later rows are still committed.
							if (int.Parse(txttyrs.Text )>int.Parse(CommitteeSizeBox.Text))
							{
								PageCtrl.ShowMessage(this, di.Cells[1].Text+"同意人数不能大于总人数");
							}
							else
							{
								// TextBox4 is saved as xwhcxrs but is not part of the sum checked
								// above.
								System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand("update xw_fwhxx set xwhcxrs=@xwhcxrs,xwhtyrs=@xwhtyrs,xwhbtyrs=@xwhbtyrs,xwhqqrs=@xwhqqrs,xwhbjjg=@xwhbjjg where xh=@xh", conn, myTrans);
								cmd.Parameters.Add("@xwhcxrs", SqlDbType.Int).Value = int.Parse(txtcxrs.Text);
								cmd.Parameters.Add("@xwhtyrs", SqlDbType.Int).Value = int.Parse(txttyrs.Text);
								cmd.Parameters.Add("@xwhbtyrs", SqlDbType.NVarChar).Value = txtbtyrs.Text;
								cmd.Parameters.Add("@xwhqqrs", SqlDbType.NVarChar).Value = txtqqrs.Text;
								cmd.Parameters.Add("@xwhbjjg", SqlDbType.NVarChar).Value = drpbjjg.SelectedValue;
								cmd.Parameters.Add("@xh", SqlDbType.NVarChar).Value = xh;
								cmd.ExecuteNonQuery();
							}
						}
					}
				}
				myTrans.Commit();	
				PageCtrl.ShowMessage(this, "保存成功!");
			}
			catch
			{
				myTrans.Rollback();
				PageCtrl.ShowMessage(this, "保存出错,请检查录入的数据!");
				return;
			}
			finally
			{
				conn.Close();
			}
		}

		/// <summary>
		/// The new index is kept in Session because BindData reads the page index from there.
		/// </summary>
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["page"]=e.NewPageIndex;
			BindData();
		}

		/// <summary>
		/// Data rows only (ItemIndex &gt;= 0) get the hover colours; header and footer rows have
		/// negative indexes.
		/// </summary>
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex >= 0)   
			{   
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");   
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");   
			}
			LinkButton db = (LinkButton)e.Item.FindControl("LinkButton1");	
			// The confirm's result is returned, so choosing cancel stops the postback and the
			// send-back command never runs.
			if (db !=null) db.Attributes.Add("onclick", "return confirm('打回后该学生将参加下一批分委会讨论，确定吗?')");
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the stored column again switches to descending: "xh" becomes "xh desc", and
			// a further click compares "xh desc" with "xh", finds them different and goes back to
			// "xh".
			if(ts.IsNull(Session["xwhlrxxsort"],"").ToString()==e.SortExpression)
				Session["xwhlrxxsort"]=e.SortExpression+" desc";
			else
				Session["xwhlrxxsort"]=e.SortExpression;
			BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// Batches depend on the year, so they are reloaded before the grid is rebound.
		/// </summary>
		private void drpnf_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.BatchDrop.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select distinct pc from xw_fwh_tlmdscb where pc <>'' and nd='"+this.YearDrop.SelectedValue+"'   order by pc");	
			this.BatchDrop.DataValueField="pc";
			this.BatchDrop.DataTextField="pc";
			this.BatchDrop.DataBind();
			BindData();
		}

		/// <summary>
		/// Reloads years and then batches, which resets the year to the newest and the batch to
		/// that year's first.
		/// </summary>
		private void drpxwhdm_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.YearDrop.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select distinct nd from xw_fwh_tlmdscb where nd<>'' order by nd desc");	
			this.YearDrop.DataValueField="nd";
			this.YearDrop.DataTextField="nd";
			this.YearDrop.DataBind();
			this.BatchDrop.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select distinct pc from xw_fwh_tlmdscb where pc <>'' and nd='"+this.YearDrop.SelectedValue+"' order by pc");	
			this.BatchDrop.DataValueField="pc";
			this.BatchDrop.DataTextField="pc";
			this.BatchDrop.DataBind();
			BindData();
			
		}

		private void droxwlx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void drppc_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// Sends a student back: one batch updates xj_dblwxxb, replaces the student's xw_fwhxx_wtg
		/// row for the same year and batch with a copy of the xw_fwhxx row, then deletes the
		/// student from xw_fwhxx and xw_fwh_tlmdscb. The statements run without a transaction.
		/// </summary>
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string xh=dgData.DataKeys[e.Item.ItemIndex].ToString();
		      
//for '重新投票'
			string sql = "update xj_dblwxxb set status='3',xwtltg='0' where xh=@xh";
			sql += " delete from xw_fwhxx_wtg where synd+' '+pc=@ndpc and xh=@xh";
			// insert ... select * needs xw_fwhxx_wtg to have the same columns in the same order as
			// xw_fwhxx.
			sql += "  insert into xw_fwhxx_wtg select * from xw_fwhxx where xh=@xh";
			sql += "  delete from xw_fwhxx where xh=@xh delete from xw_fwh_tlmdscb where xh=@xh";

			using (System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(GmisData.DbConfig.GetSetting()))
			{
				conn.Open();
				System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(sql, conn);
				cmd.Parameters.Add("@xh", SqlDbType.NVarChar).Value = xh;
				// @ndpc is read from the grid's seventh cell, which must hold the same synd+' '+pc
				// text that the delete compares against.
				cmd.Parameters.Add("@ndpc", SqlDbType.NVarChar).Value = e.Item.Cells[6].Text;
				cmd.ExecuteNonQuery();
			}
				
            BindData(); 
       	}

		/// <summary>
		/// Fills each row's four count boxes from the bound row.
		/// </summary>
		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if( e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				TextBox txttyrs1 = (TextBox)e.Item.FindControl("TextBox1");
				TextBox txtbtyrs1 =(TextBox)e.Item.FindControl("TextBox2");
				TextBox txtqqrs1 = (TextBox)e.Item.FindControl("TextBox3");
				TextBox txtcxrs1 = (TextBox)e.Item.FindControl("TextBox4");
				if(txtcxrs1 != null)
				{
					txtcxrs1.Text = ((DataRowView)e.Item.DataItem)["xwhcxrs"].ToString();
					// Enter is changed to Tab (key code 13 to 9) so it moves to the next box
					// instead of submitting; ItemNumKeyPress is a client-side script function.
					txtcxrs1.Attributes.Add("Onkeydown", "if(event.keyCode==13){ event.keyCode=9}");
					txtcxrs1.Attributes.Add("OnkeyPress", "ItemNumKeyPress()");
				}
				if(txttyrs1 != null)
				{
					txttyrs1.Text = ((DataRowView)e.Item.DataItem)["xwhtyrs"].ToString();
					txttyrs1.Attributes.Add("Onkeydown", "if(event.keyCode==13){ event.keyCode=9}");
					txttyrs1.Attributes.Add("OnkeyPress", "ItemNumKeyPress()");
				}
				if(txtbtyrs1 != null)
				{
					txtbtyrs1.Text = ((DataRowView)e.Item.DataItem)["xwhbtyrs"].ToString();
					txtbtyrs1.Attributes.Add("Onkeydown", "if(event.keyCode==13){ event.keyCode=9}");
					txtbtyrs1.Attributes.Add("OnkeyPress", "ItemNumKeyPress()");
				}
				if(txtqqrs1 != null)
				{
					txtqqrs1.Text = ((DataRowView)e.Item.DataItem)["xwhqqrs"].ToString();
					txtqqrs1.Attributes.Add("Onkeydown", "if(event.keyCode==13){ event.keyCode=9}");
					txtqqrs1.Attributes.Add("OnkeyPress", "ItemNumKeyPress()");
				}
			}
			// The label holds the stored xwhbjjg text, and PageCtrl.SetDrpValue selects the
			// matching entry in the row's result list.
			DropDownList dpxwhbjjg =(DropDownList)e.Item.FindControl("drpbjjg");
			Label xwhbjjg =(Label)e.Item.FindControl("lblxwhbjjg");
			if(dpxwhbjjg !=null && xwhbjjg!=null)
				PageCtrl.SetDrpValue(dpxwhbjjg,xwhbjjg.Text);

		}

		private void rdotg_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void rdowtg_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();

		}

		/// <summary>
		/// 将统一录入的票数填入每一行
		/// </summary>
		private void plsave_Click(object sender, System.EventArgs e)
		{
			// Copies the bulk counts into every row's boxes without touching the database;
			// cmdRefresh_Click must be clicked afterwards to save them. Any exception is
			// swallowed.
			try
			{
				foreach(DataGridItem di in dgData.Items)
				{
					TextBox txtcxrs1 = (TextBox)di.FindControl("TextBox4");
					TextBox txttyrs1 = (TextBox)di.FindControl("TextBox1");
					TextBox txtbtyrs1 = (TextBox)di.FindControl("TextBox2");
					TextBox txtqqrs1 = (TextBox)di.FindControl("TextBox3");
					if(txtcxrs1 != null && txttyrs1 != null && txtbtyrs1 != null && txtqqrs1 != null)
					{
						txtcxrs1.Text = this.CommitteeSizeBox.Text;
						txttyrs1.Text = this.txttyrs.Text;
						txtbtyrs1.Text = this.DisagreeCountBox.Text;
						txtqqrs1.Text = this.AbsentCountBox.Text;
					}
				}
			}
			catch
			{
			}
		}
	}
}
