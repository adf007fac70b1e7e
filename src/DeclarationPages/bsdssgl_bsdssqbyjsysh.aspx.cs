/*
 * Lists records from xk_bsdssqb_jbxx with status '2', '3' or '4' for a year chosen in a drop-down.
 * The user enters three vote counts per row and one headcount in txtzrs. cmdRefresh_Click saves
 * every row whose first box is filled, all in one transaction. A row gets status '4' when its
 * first count is more than about two thirds of the headcount, otherwise '3'. Paging and sorting
 * are kept in Session under "page" (the same key the returned-records page uses) and
 * "bsdssqbInfosort", and each change rebinds through BuildSQL.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls; 
using System.Data.SqlClient;
using GmisData;
using Nsoft.Common;

namespace Gmis.DeclarationPages
{
	/// <summary>
	/// 申报人员初审
	/// </summary>
	public class VoteReviewPage : Nsoft.Common.PageBase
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

		#region 页面加载 事件
		private void Page_Load(object sender, System.EventArgs e)
		{ 
			if (!this.Page.IsPostBack)
			{				
				BindDrop() ;
				BindData(); 
			}
		}		
		#endregion 

		private void BindDrop()
		{
			// The DataSet itself is the data source; DataBind takes its first table.
			drpnd.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text ,"select distinct convert(varchar(4),sqrq,120) nd from xk_bsdssqb_jbxx order by nd desc");
			drpnd.DataTextField="nd";
			drpnd.DataValueField="nd";
			drpnd.DataBind();
		}

		#region BindData
		private void BindData()			
		{ 		
			DataView dv =  SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,BuildSQL()).Tables[0].DefaultView;
			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"人)";
			
			// An out-of-range stored page index makes DataBind throw, and the catch retries on the
			// last page.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString()) ;
			dv.Sort = ts.IsNull(Session["bsdssqbInfosort"],"").ToString();
			dgData.DataSource = dv;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}
		#endregion

		#region BuildSQL
		public string BuildSQL()
		{			
			string sql="select a.bjty,a.bjbty,a.bjqq,a.zjzbjty,a.zjzbjbty,a.zjzbjqq,a.userid,a.xm,xsmc=(select xsmc from py_xs where xsbh=dw),";
				   sql+="convert(varchar(10),sqrq,120) sqrq,a.sqxkzymc,case a.xbm when '1' then '男' else '女' end xb,";
				   sql+="xw=(select xw from dm_zgxw where xwm=a.zgxw),a.fwhbjty,a.fwhbjrs from xk_bsdssqb_jbxx a";
			// Saving sets status '3' or '4', both of which are still listed here, so saved rows
			// stay visible and can be saved again.
			sql+=" where status in('2','3','4')";
			sql+="and Convert(varchar(4),sqrq,120)='"+drpnd.SelectedValue.Replace("'","''")+"' order by a.dw,a.sqxkzydm";
			return sql;
		}
		#endregion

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
			this.drpnd.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new DataGridItemEventHandler(dgData_ItemCreated);
			this.dgData.SortCommand += new DataGridSortCommandEventHandler(dgData_SortCommand);
			this.dgData.PageIndexChanged += new DataGridPageChangedEventHandler(dgData_PageIndexChanged);
			this.dgData.ItemDataBound += new DataGridItemEventHandler(dgData_ItemDataBound);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// All updates from one click share a single connection and transaction, so any
			// exception rolls back every row's update.
			SqlConnection dbConn =new SqlConnection(DbConfig.GetSetting());	
			dbConn.Open();
			SqlTransaction tran = dbConn.BeginTransaction();
			try
			{
				foreach(DataGridItem dgi in dgData.Items)
				{	
					TextBox tb1 = (TextBox)dgi.FindControl("Textbox1");	
					TextBox tb2 = (TextBox)dgi.FindControl("Textbox2");
					TextBox tb3 = (TextBox)dgi.FindControl("Textbox3");

					// Rows whose first box is blank are skipped and keep their stored counts and
					// status.
					if (tb1 != null && tb1.Text.Trim()!="")
					{   
						String userid=dgData.DataKeys[dgi.ItemIndex].ToString();
						// The three counts together may not exceed the headcount; an empty or
						// non-numeric box makes int.Parse throw, which rolls back the whole save.
						int ali =int.Parse(tb2.Text)+ int.Parse(tb3.Text)+int.Parse(tb1.Text);
						if(ali>int.Parse(txtzrs.Text))
						{
							PageCtrl.ShowMessage(this,((TableRow)dgi).Cells[1].Text+"表决票数与分委会人数不符,请确定后保存!");
							// Returning here skips Commit, so none of this click's updates are
							// saved, including those of earlier rows; the finally block still
							// closes the connection.
							return ;
						}
						if(int.Parse(tb1.Text)>int.Parse(txtzrs.Text))
						{
							PageCtrl.ShowMessage(this,((TableRow)dgi).Cells[1].Text+"同意人数不能大于总人数");
							// Only this row is skipped; the remaining rows are still processed and
							// committed.
							continue;
						}
						// Example: with a headcount of 9, six in favour gives 0.6667 > 0.666666
						// and status '4'; five gives 0.5556 and status '3'.
						double d =double.Parse(tb1.Text)/double.Parse(txtzrs.Text);
						if(d>0.666666)
						{
						SqlData.ExecuteNonQuery(tran,CommandType.Text,"update xk_bsdssqb_jbxx set bjty="+tb1.Text+",bjbty='"+tb2.Text+"',bjqq='"+tb3.Text+"',bjrs="+txtzrs.Text+",status='4' where userid='"+userid.Replace("'","''")+"'");
                      
						}
						else
						{
                    
						SqlData.ExecuteNonQuery(tran,CommandType.Text,"update xk_bsdssqb_jbxx set bjty="+tb1.Text+",bjbty='"+tb2.Text+"',bjqq='"+tb3.Text+"',bjrs="+txtzrs.Text+",status='3' where userid='"+userid.Replace("'","''")+"'");
						}
					}  
				}
				// Committed only after every row has been processed.
				tran.Commit();
				PageCtrl.ShowMessage(this,"保存成功!");
			}
			catch
			{tran.Rollback();
				PageCtrl.ShowMessage(this,"保存出错,请检查录入的数据!");
			}
			finally
			{				
				// Runs on every path, including the early return for a count mismatch.
				dbConn.Close();
			}
		}

		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			this.Session["page"]  = e.NewPageIndex;
			this.BindData();
		}

	
		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{			
			if (e.Item.ItemIndex >= 0 )
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			
			// Clicking the same column twice switches to descending; a third click returns to
			// ascending.
			if(ts.IsNull(Session["bsdssqbInfosort"],"").ToString()==e.SortExpression)
			{
				this.Session["bsdssqbInfosort"]=e.SortExpression + " desc";
			}
			else
			{
				this.Session["bsdssqbInfosort"]=e.SortExpression;
			}
			this.BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.BindData();
		}
		
		private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			// Only data rows carry the three text boxes; header, footer and pager items are
			// skipped.
			if (e.Item.ItemType == ListItemType.AlternatingItem ||e.Item.ItemType == ListItemType.Item  )
			{   
				TextBox hid =(TextBox)e.Item.FindControl("Textbox1");
				TextBox hid1 =(TextBox)e.Item.FindControl("Textbox2");
				TextBox hid2 =(TextBox)e.Item.FindControl("Textbox3");
				if (hid!=null && hid1!=null && hid2!=null)                        
				{
					hid.Text=((DataRowView)e.Item.DataItem)["bjty"].ToString();  
					// Enter is changed to the Tab key code so it moves focus to the next box, and
					// each keypress calls the client function ItemNumKeyPress.
					hid.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");
					 hid.Attributes.Add("OnkeyPress","ItemNumKeyPress()");

					 hid1.Text=((DataRowView)e.Item.DataItem)["bjbty"].ToString();  
					 hid1.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");
					 hid1.Attributes.Add("OnkeyPress","ItemNumKeyPress()");
 
					 hid2.Text=((DataRowView)e.Item.DataItem)["bjqq"].ToString();  
					 hid2.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");
					hid2.Attributes.Add("OnkeyPress","ItemNumKeyPress()");
				}
			}
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.BindData();
		}

		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.BindData();
		}

	}
}
