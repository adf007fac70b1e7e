/*
 * Lets a user enter three vote counts per applicant against a shared total from txtzrs, and saves
 * them with a derived status. The year dropdown is filled first because BuildSQL reads its
 * selected value to list applicants with status 1, 2 or 3. BindData then shows that list paged and
 * sorted. Page index and sort order live in Session ("page", "bsdssqzjzshsort"), so they survive
 * postbacks; zjbjpPint also writes the "page" key. Saving walks the visible grid rows in one
 * transaction and commits only after every row passes.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using GmisData;
using Nsoft.Common;

namespace Gmis.DeclarationPages
{
	public class bsdssqbzjzsh : PageBase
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
			if(!Page.IsPostBack)
			{ 
				BindDrop();
				this.BindData();

			}
		}

		private void BindDrop()
		{ 
			// Converting sqrq with style 120 to varchar(4) keeps the four-digit year, so the list
			// holds each distinct application year, newest first. The first entry becomes the
			// default selection that BuildSQL filters on.
			drpnd.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct convert(varchar(4),sqrq,120) nd from xk_bsdssqb_jbxx order by nd desc");
			drpnd.DataTextField="nd";
			drpnd.DataValueField="nd";
			drpnd.DataBind();
		}
		private void BindData()
		{   
			DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0].DefaultView;
			// The count covers every row the query returned, not just the current page.
			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"人)";
			// The saved page index defaults to 0 when Session holds none.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"] ,"0").ToString());
			dv.Sort =ts.IsNull(Session["bsdssqzjzshsort"] ,"").ToString();
			dgData.DataSource=dv;
			// If the saved page index is past the end, DataBind throws and the retry uses the last
			// page. For example, with 25 rows at 10 per page (3 pages), a saved page 5 falls back
			// to index 2.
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
		public string BuildSQL()
		{
			string sSql;
			// The two correlated subqueries look up xsmc by dw and xw by zgxw, and each yields
			// NULL when nothing matches.
			sSql="select a.fwhbjty,a.fwhbjbty,a.fwhbjqq,a.wsty,a.wsbty,a.wsqq,a.zjzbjty,a.zjzbjbty,a.zjzbjqq,a.userid,a.xm,xsmc=(select xsmc from py_xs where xsbh=dw),";
			// xbm '1' maps to one label and every other value, NULL included, maps to the other.
			sSql=sSql+"convert(varchar(10),sqrq,120) sqrq,a.sqxkzymc,case a.xbm when '1' then '男' else '女' end xb,";
			sSql=sSql+"xw=(select xw from dm_zgxw where xwm=a.zgxw),a.fwhbjty,a.fwhbjrs from xk_bsdssqb_jbxx a";
			sSql=sSql+" where status in('1','2','3')";
			// The year filter is always applied, so an empty dropdown matches no rows. Single
			// quotes in the value are doubled so it stays inside the string literal.
			sSql=sSql+" and convert(varchar(4),sqrq,120)='"+drpnd.SelectedValue.Replace("'","''")+"'"; 
			sSql=sSql+" order by a.dw,a.sqxkzydm";
			return sSql;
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
			this.drpnd.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.SortCommand+=new DataGridSortCommandEventHandler(dgData_SortCommand);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.ItemDataBound +=new DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
 
		/// <summary>
		/// All updates run on one connection and one transaction. The finally block closes the
		/// connection on every exit path, including the early return.
		/// </summary>
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			SqlConnection Conn= new SqlConnection(DbConfig.GetSetting());
			Conn.Open();
			SqlTransaction pTrans = Conn.BeginTransaction(); 

			try
			{
				TextBox txtty,txtbty,txtqq;
				string userid;
				int sheng;
				double db;
				foreach(DataGridItem DataGridItem1 in dgData.Items)
				{
					txtty=(TextBox)DataGridItem1.FindControl("TextBox1");
					txtbty=(TextBox)DataGridItem1.FindControl("Textbox2");
					txtqq=(TextBox)DataGridItem1.FindControl("Textbox3");
					
					// Rows without TextBox1 are skipped, and a blank agree count leaves that row
					// untouched.
					if(txtty!=null)
					{
						if(txtty.Text.Trim()!="")
						{
							// The grid's data key for this row becomes the userid in the update's
							// WHERE clause.
							userid=dgData.DataKeys[DataGridItem1.ItemIndex].ToString();  

							// Any empty or non-numeric count throws FormatException, which lands
							// in the catch and rolls back everything updated so far.
							sheng=int.Parse(txtbty.Text)+int.Parse(txtqq.Text)+int.Parse(txtty.Text);
							// If the three counts add up to more than the total, e.g. 4+3+3=10
							// against 9, a message names the row's second cell. The method then
							// returns before Commit, so nothing from this click is saved.
							if(sheng>int.Parse(txtzrs.Text))
							{
								PageCtrl.ShowMessage(this,DataGridItem1.Cells[1].Text+"表决票数与分委会人数不符,请确定后保存!");
								return;
							}
							// A row whose agree count exceeds the total only gets a message, and
							// the loop moves on to the next row.
							if(  int.Parse(txtty.Text)>int.Parse(txtzrs.Text))
							{
								PageCtrl.ShowMessage(this,DataGridItem1.Cells[1].Text+"同意人数不能大于总人数"); 
								continue;
							}
							// Status becomes '3' only when agree/total is strictly above one half:
							// 5 of 9 (0.556) gives '3', while 5 of 10 (0.5) gives '2'. A total of
							// 0 with agree 0 gives NaN, which fails the test and yields '2'.
							db=double.Parse(txtty.Text)/ double.Parse(txtzrs.Text);
							if(db>0.5)
							{
								SqlData.ExecuteNonQuery(pTrans,CommandType.Text,"update xk_bsdssqb_jbxx set zjzbjty="+txtty.Text+",zjzbjbty="+txtbty.Text+",zjzbjqq='"+txtqq.Text+"',zjzbjrs='"+txtzrs.Text+"',status='3' where userid='"+userid+"'");
							}
							else
							{
								SqlData.ExecuteNonQuery(pTrans,CommandType.Text,"update xk_bsdssqb_jbxx set zjzbjty="+txtty.Text+",zjzbjbty="+txtbty.Text+",zjzbjqq='"+txtqq.Text+"',zjzbjrs='"+txtzrs.Text+"',status='2' where userid='"+userid+"'");
							}
						}
					}
				}

				// Reached only when no row triggered the sum check or threw.
				pTrans.Commit();
				PageCtrl.ShowMessage(this,"保存成功!");
			}
			catch
			{
				// Any exception in the loop, parse errors included, undoes every update of this
				// click.
				pTrans.Rollback();
				PageCtrl.ShowMessage(this,"保存出错,请检查录入的数据!");
				return;
			}
			finally
			{
				Conn.Close();
			}
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{ 
			// BindData reads the page index from Session, so it has to be stored there before
			// rebinding.
			Session["page"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colour.
			if(e.Item.ItemIndex >=0 )
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice switches it to descending. A third click finds "x
			// desc" unequal to "x" and goes back to ascending.
			if(Session["bsdssqzjzshsort"] ==null)
			{
				Session["bsdssqzjzshsort"]="";
			}
			if (Session["bsdssqzjzshsort"].ToString() == e.SortExpression) 
				Session["bsdssqzjzshsort"] = e.SortExpression + " desc";
			else 
				Session["bsdssqzjzshsort"] = e.SortExpression;
			BindData();

		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			// Only data rows hold the three textboxes. They are refilled from the bound row on
			// every bind, which replaces any unsaved input.
			if(e.Item.ItemType==ListItemType.Item || e.Item.ItemType==ListItemType.AlternatingItem)
			{
				TextBox txtty;
				TextBox txtbty;
				TextBox txtqq;
				txtty=(TextBox)e.Item.FindControl("Textbox1");	
				txtbty=(TextBox)e.Item.FindControl("Textbox2");
				txtqq=(TextBox)e.Item.FindControl("Textbox3");
				if(txtty !=null && txtbty !=null && txtqq !=null)
				{
					txtty.Text=((DataRowView)e.Item.DataItem)["zjzbjty"].ToString();	
					// Setting keyCode to 9 makes Enter act like Tab in the browser instead of
					// submitting the form.
					txtty.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}"); 
					txtty.Attributes.Add("OnkeyPress","ItemNumKeyPress()");

					txtbty.Text=((DataRowView)e.Item.DataItem)["zjzbjbty"].ToString();	
					txtbty.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}"); 
					txtbty.Attributes.Add("OnkeyPress","ItemNumKeyPress()");

					txtqq.Text=((DataRowView)e.Item.DataItem)["zjzbjqq"].ToString();	
					txtqq.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}"); 
					txtqq.Attributes.Add("OnkeyPress","ItemNumKeyPress()");

				}
				
			}
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}
	}
}
