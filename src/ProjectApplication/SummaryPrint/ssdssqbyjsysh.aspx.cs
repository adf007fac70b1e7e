/*
 * Lists one year's applications from xk_ssdssqb_jbxx whose pzzt is not '1' and whose status is at
 * least '1', with the stored counts bjty, bjbty and bjqq in three text boxes per row. On first
 * load it fills the year list and binds the newest year. Saving checks each row against the total
 * in txtzrs, then writes the counts inside one transaction. It sets status to '2' when the bjty
 * share of the total is above about two thirds, and '1' otherwise. Sorting toggles ascending and
 * descending through Session["ssdssqbInfosort"], and every rebind goes through BindData.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
namespace Gmis.ProjectApplication.SummaryPrint
{
	/// <summary>
	/// ssdssqbyjsysh 的摘要说明。
	/// </summary>
	public class ssdssqbyjsysh : PageBase
	{
		protected System.Web.UI.WebControls.TextBox txtzrs;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DropDownList drpnd;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}

		private void BindDrop()
		{
			// Years are listed newest first, so the item selected by default on first load is the
			// latest year. An empty table leaves SelectedValue empty, and the query then matches
			// no rows.
			drpnd.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select distinct convert(varchar(4),sqrq,120) nd from xk_ssdssqb_jbxx order by nd desc");
			drpnd.DataTextField="nd";
			drpnd.DataValueField="nd";
			drpnd.DataBind();					
		}

		private void BindData()
		{
			DataView dv ;
			dv =GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0].DefaultView;
			this.lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"人)";
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString());		
			// An empty sort string leaves the rows in the SQL's own order.
			dv.Sort=ts.IsNull(Session["ssdssqbInfosort"],"").ToString();
			dgData.DataSource = dv;
			// A stored page index past the new last page makes DataBind throw; the retry binds the
			// last page instead.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex = dgData.PageCount-1;dgData.DataBind();
			}	
										
		}
		public string BuildSQL()
		{
			string tsql="select a.bjty,a.bjbty,a.bjqq,a.bjrs,a.userid,a.xm,xsmc=(select xsmc from py_xs where xsbh=dw),";
			// xbm '1' maps to one label; any other value, including null, maps to the other.
			tsql =tsql +"convert(varchar(10),sqrq,120) sqrq,a.sqxkzymc,case a.xbm when '1' then '男' else '女' end xb,";
			tsql =tsql +"xw=(select xw from dm_zgxw where xwm=a.zgxw),a.fwhbjty,a.fwhbjbty,a.fwhbjqq,a.fwhbjrs from xk_Ssdssqb_jbxx a";

			// isnull keeps rows with a null pzzt and drops rows with a null status.
			tsql =tsql +" where isnull(a.pzzt,'0')<>'1' ";
			tsql =tsql +" and isnull(status,'0')>='1'";

			tsql =tsql +"and convert(varchar(4),sqrq,120)='"+drpnd.SelectedValue+"' order by a.dw,a.sqxkzydm,a.sqrq";
			return tsql;
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs  e)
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
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			SqlConnection conn=new SqlConnection(GmisData.DbConfig.GetSetting());
			conn.Open();
			// Every update in the loop runs on this transaction, so Commit or Rollback applies to
			// all rows of one click together.
			SqlTransaction trans=conn.BeginTransaction();
			try
			{
				TextBox txtty,txtbty,txtqq;
				string xs4;
				int tint;
				double r;
				foreach (DataGridItem DataItem in dgData.Items)
				{
					txtty=(TextBox)DataItem.FindControl("TextBox1");
					txtbty=(TextBox)DataItem.FindControl("TextBox2");
					txtqq=(TextBox)DataItem.FindControl("TextBox3");
					// Rows with a blank first box are skipped entirely, whatever the other two
					// boxes hold.
					if(txtty!=null &&txtty.Text.Trim()!="")
					{
						xs4=dgData.DataKeys[DataItem.ItemIndex].ToString();
						// The three counts are added as integers; a blank or non-numeric box
						// throws, and the catch below rolls back. For example, 7+2+1 = 10 against
						// a total of 9 is rejected.
						tint=int.Parse(txtbty.Text)+int.Parse(txtqq.Text)+int.Parse(txtty.Text);
						if(tint>int.Parse(txtzrs.Text))
						{
							PageCtrl.ShowMessage(this,DataItem.Cells[1].Text+"表决票数与分委会人数不符,请确定后保存!");
							// Returning here skips Commit, so no row from this click is saved; the
							// finally block still closes the connection.
							return;
						}
						if(int.Parse(txtty.Text)>int.Parse(txtzrs.Text))
							PageCtrl.ShowMessage(this,DataItem.Cells[1].Text+"同意人数不能大于总人数");
						else
						{
							// Example: 7 of 10 gives 0.7, so status becomes '2'. 6 of 9 gives
							// 0.6666…, which is also above 0.666666 and becomes '2'. 5 of 10
							// becomes '1', which can lower a row that was already '2'.
							r=double.Parse(txtty.Text)/double.Parse(txtzrs.Text);
							if(r>0.666666)
								GmisData.SqlData.ExecuteNonQuery(trans,CommandType.Text,"update xk_ssdssqb_jbxx set bjty="+txtty.Text+",bjbty='"+txtbty.Text+"',bjqq='"+txtqq.Text+"',bjrs="+txtzrs.Text+",status='2' where userid='"+xs4+"'");
							else
								GmisData.SqlData.ExecuteNonQuery(trans,CommandType.Text,"update xk_ssdssqb_jbxx set bjty="+txtty.Text+",bjbty='"+txtbty.Text+"',bjqq='"+txtqq.Text+"',bjrs="+txtzrs.Text+",status='1' where userid='"+xs4+"'");
						}
					}
				}
				trans.Commit();
				PageCtrl.ShowMessage(this,"保存成功!");
			}
			catch
			{
				trans.Rollback();
				PageCtrl.ShowMessage(this,"保存出错,请检查录入的数据!");
				return;
			}	
			finally
			{
				conn.Close();
			}							 
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["page"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column again appends " desc". A third click no longer matches the
			// plain expression, so the sort goes back to ascending.
			if(ts.IsNull(Session["ssdssqbInfosort"],"").ToString()==e.SortExpression)
				Session["ssdssqbInfosort"]=e.SortExpression+" desc";
			else
				Session["ssdssqbInfosort"]=e.SortExpression;
			BindData();
		}
				
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();		
		}

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Only data rows carry a DataItem; header, footer and pager items are skipped.
			if ((e.Item.ItemType == ListItemType.AlternatingItem) || (e.Item.ItemType == ListItemType.Item))
			{
				TextBox txtty,txtbty,txtqq;
				txtty=(TextBox)e.Item.FindControl("TextBox1");
				txtbty=(TextBox)e.Item.FindControl("TextBox2");
				txtqq=(TextBox)e.Item.FindControl("TextBox3");
				if(txtty!=null)
				{
					txtty.Text =((System.Data.DataRowView) e.Item.DataItem)["bjty"].ToString();
					// Rewrites Enter as the Tab key code on key down and runs ItemNumKeyPress on
					// each key press.
					txtty.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");
					txtty.Attributes.Add("OnkeyPress","ItemNumKeyPress()");
				}
				if(txtbty!=null)
				{
					txtbty.Text =((System.Data.DataRowView) e.Item.DataItem)["bjbty"].ToString();
					txtbty.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");
					txtbty.Attributes.Add("OnkeyPress","ItemNumKeyPress()");
				}
				if(txtqq!=null)
				{
					txtqq.Text =((System.Data.DataRowView) e.Item.DataItem)["bjqq"].ToString();
					txtqq.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");
					txtqq.Attributes.Add("OnkeyPress","ItemNumKeyPress()");
				}
			}		
		}

	}
}
