/*
 * Lists applicants from xk_bsdssqb_jbxx for the xk_xwh row chosen in drpxwhdm, optionally narrowed
 * to one py_xs row in drpyx, and saves three counts typed into each grid row. Page_Load binds the
 * lists and then the grid, but only on the first request. After that, every list change, page
 * change or sort goes through BindData, which rebuilds its query from the current selections via
 * BuildSQL and reads the page index and sort order from session. cmdRefresh_Click writes every
 * edited row in one transaction and sets status from the TextBox1 count divided by txtzrs. The
 * Session["page"] key is shared with bsdssqbhz_yx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using GmisData;
using Nsoft.Common;
using LogicLayer;
using Wuqi.Webdiyer;

namespace Gmis.DeclarationPages
{
	public class bsdssqbfwhsh : Nsoft.Common.PageBase
	{
		/// <summary>
		/// Holds zrs of the selected xk_xwh row. cmdRefresh_Click parses it as the upper bound and
		/// divisor for every row, so it must stay an integer string.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtzrs;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.WebControls.DropDownList drpxwhdm;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
	

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
				this.BindDrop();
				this.BindData();
			}

		}

		private void BindDrop()
		{
			// When the session holds a Gmis_LoginUserYx value, drpxwhdm only offers the xwhbh
			// values that xw_fwh_yx links to that yxsh.
			if (ts.IsNull(this.Session["Gmis_LoginUserYx"],"").ToString()!="")
			{
				this.drpxwhdm.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select xwhbh,xwhmc from xk_xwh where qybz='1' and right(xwhbh,2)!='00' and xwhbh in(select fwhbh from xw_fwh_yx where yxsh='"+ts.IsNull(this.Session["Gmis_LoginUserYx"],"").ToString().Replace("'","''")+"')");
				this.drpxwhdm.DataValueField="xwhbh";
				this.drpxwhdm.DataTextField="xwhmc";
				this.drpxwhdm.DataBind();
				HttpCookie mycookie = Request.Cookies["XwhIndex"];
				int xwhindex;
				// The saved index is applied only if the cookie exists, parses as an integer and
				// falls within 0..Items.Count-1. Otherwise the first item stays selected.
				if (mycookie!=null && int.TryParse(mycookie.Values["xwhselectindex"],out xwhindex) && xwhindex>=0 && xwhindex<this.drpxwhdm.Items.Count) this.drpxwhdm.SelectedIndex=xwhindex; 
			}
			else
			{
				// Without a session value, every xk_xwh row with qybz '1' whose xwhbh does not end
				// in '00' is offered.
				this.drpxwhdm.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select xwhbh,xwhmc from xk_xwh where qybz='1' and right(xwhbh,2)!='00'");
				this.drpxwhdm.DataValueField="xwhbh";
				this.drpxwhdm.DataTextField="xwhmc";
				this.drpxwhdm.DataBind();
			}
			// This reads drpxwhdm.SelectedValue, so it must run after that list is bound and the
			// cookie index is applied. If drpxwhdm is empty, the value is "" and drpyx ends up
			// holding only the placeholder.
			this.drpyx.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs where xsbh in(select yxsh from xw_fwh_yx where fwhbh='"+this.drpxwhdm.SelectedValue.Replace("'","''")+"') ").Tables[0].DefaultView;
			this.drpyx.DataTextField="xsmc";
			this.drpyx.DataValueField="xsbh";
			this.drpyx.DataBind();
			// The placeholder's empty value makes BuildSQL match every dw linked to the selected
			// drpxwhdm instead of one unit.
			this.drpyx.Items.Insert(0,new ListItem("--请选择--",""));
			this.txtzrs.Text=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select zrs from xk_xwh where xwhbh='"+this.drpxwhdm.SelectedValue.Replace("'","''")+"'"),"0").ToString();

		}
		private void BindData()
		{
			DataView dataview1 = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,this.BuildSQL()).Tables[0].DefaultView;
			this.lblNum.Text="(共:"+dataview1.Table.Rows.Count.ToString()+"人)";
			// Page index and sort are restored from session, so they survive postbacks and rebinds
			// triggered by any handler.
			this.dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString());
			dataview1.Sort=ts.IsNull(Session["bsdssqbfwhshsort"],"").ToString();
			dgData.DataSource=dataview1;
			// If binding throws, for example because the stored page index lies beyond the pages
			// of a smaller result, the grid falls back to its last page and binds again.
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
		public string BuildSQL()
		{

			// Keeps rows whose pzzt is not '1' and whose status is null, '0' or '1'. A null status
			// passes the first isnull test.
			String SQL=" SELECT a.fwhbjty,a.fwhbjbty,a.fwhbjqq,a.fwhbjrs,a.userid,a.xm,xsmc=(select xsmc from py_xs where xsbh=a.dw),";
			SQL+="convert(varchar(10),sqrq,120) sqrq,a.sqxkzymc,case a.xbm when '1' then '男' else '女' end xb,";
			SQL+="xw=(select xw from dm_zgxw where xwm=a.zgxw)";
            SQL += "from xk_bsdssqb_jbxx a where isnull(a.pzzt,'0')<>'1' and (isnull(status,'0')='0' or isnull(status,'1')='1')";
               
			// An empty drpyx selection widens the filter to every yxsh that xw_fwh_yx links to the
			// selected fwhbh.
			if (this.drpyx.SelectedValue!="")		
				SQL=SQL+" and dw='"+this.drpyx.SelectedValue.Replace("'","''")+"'";
			else
				SQL=SQL+" and dw in(select yxsh from xw_fwh_yx where fwhbh='"+this.drpxwhdm.SelectedValue.Replace("'","''")+"')";
			return SQL;		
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
			this.drpxwhdm.SelectedIndexChanged += new System.EventHandler(this.drpxwhdm_SelectedIndexChanged);
			this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.SortCommand += new DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.PageIndexChanged += new DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.ItemDataBound += new DataGridItemEventHandler(dgData_ItemDataBound);
			this.cmdQuery.ServerClick+=new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			SqlConnection conn = new SqlConnection(DbConfig.GetSetting());
			conn.Open();
			SqlTransaction trans = conn.BeginTransaction();
			try
			{
			foreach(DataGridItem item in dgData.Items)
			{

				// The three boxes come from the grid template and are prefilled by
				// dgData_ItemDataBound.
				TextBox txtty=(TextBox)item.FindControl("TextBox1");
				TextBox txtbty=(TextBox)item.FindControl("TextBox2");
				TextBox txtqq=(TextBox)item.FindControl("TextBox3");
				// A row is saved only when TextBox1 is non-empty. TextBox2 and TextBox3 must then
				// also hold integers; otherwise int.Parse throws and the catch rolls back every
				// row.
				if (txtty!=null && txtty.Text.Trim()!="")
				{
					string id =dgData.DataKeys[item.ItemIndex].ToString();
				    
					// For example, counts 5, 2 and 1 give 8. With txtzrs 9 the row passes; with
					// txtzrs 7 the loop stops here.
					int intrs=int.Parse(txtbty.Text)+int.Parse(txtqq.Text)+int.Parse(txtty.Text);
					if (intrs>int.Parse(txtzrs.Text))
					{
						PageCtrl.ShowMessage(this,item.Cells[1].Text+"表决票数与分委会人数不符,请确定后保存!");
						// This leaves the method before Commit. The finally block still closes the
						// connection.
						return;
					}
				
					// This check only shows a message and moves on to the next row; it does not
					// stop the loop.
					if (int.Parse(txtty.Text)>int.Parse(txtzrs.Text))
						PageCtrl.ShowMessage(this,item.Cells[1].Text+"同意人数不能大于总人数");
					else
					{
						// For example, 6/9 = 0.6667 exceeds 0.666666, so exactly two thirds gives
						// status '1', while 5/9 gives '0'. With txtzrs 0 and TextBox1 0, the
						// result is NaN, the comparison fails and status becomes '0'.
						double bfb=double.Parse(txtty.Text)/double.Parse(txtzrs.Text);
						if (bfb>0.666666)
						{
							SqlData.ExecuteNonQuery(trans,CommandType.Text,"update xk_bsdssqb_jbxx set fwhbjty="+txtty.Text+",fwhbjbty='"+txtbty.Text+"',fwhbjqq='"+txtqq.Text+"',status='1',fwhbjrs="+txtzrs.Text+" where userid='"+id.Replace("'","''")+"'");
						}
						else
						{
							SqlData.ExecuteNonQuery(trans,CommandType.Text,"update xk_bsdssqb_jbxx set fwhbjty="+txtty.Text+",fwhbjbty='"+txtbty.Text+"',fwhbjqq='"+txtqq.Text+"',status='0',fwhbjrs="+txtzrs.Text+" where userid='"+id.Replace("'","''")+"'");
						}
					}
						
				}
			}
			// Updates become visible together, and only after every grid row has been processed
			// without an exception.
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
			// Stores the page index for BindData to read. The same key is used by bsdssqbhz_yx.
			Session["page"] = e.NewPageIndex;
			BindData();
		}
		// 当正在创建项时为动态执行 DataGrid 控件的 ItemCreated 事件添加事件处理程序。
		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colours.
			if (e.Item.ItemIndex >=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");	
			}
			
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice appends " desc". A third click no longer matches the
			// stored "x desc" value, so the sort returns to ascending.
			if (ts.IsNull(Session["bsdssqbfwhshsort"],"").ToString()== e.SortExpression)
				Session["bsdssqbfwhshsort"] = e.SortExpression + " desc";
			else
				Session["bsdssqbfwhshsort"] = e.SortExpression;
			this.BindData();
		}


		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.BindData();
		}

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemType==ListItemType.Item|| e.Item.ItemType==ListItemType.AlternatingItem)
			{
				TextBox txtty=(TextBox)e.Item.FindControl("TextBox1");
				TextBox txtbty=(TextBox)e.Item.FindControl("TextBox2");
				TextBox txtqq=(TextBox)e.Item.FindControl("TextBox3");
				if (txtty!=null)
				{
					txtty.Text=((DataRowView)e.Item.DataItem)["fwhbjty"].ToString();
					// Maps the Enter key (13) to Tab (9) on the client, so Enter moves to the next
					// field instead of submitting the form.
					txtty.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");   
					txtty.Attributes.Add("OnkeyPress","ItemNumKeyPress()");   
				}
				if (txtbty!=null)
				{
					txtbty.Text=((DataRowView)e.Item.DataItem)["fwhbjbty"].ToString();
					txtbty.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");   
					txtbty.Attributes.Add("OnkeyPress","ItemNumKeyPress()");   
				}
				if (txtqq!=null)
				{
					txtqq.Text=((DataRowView)e.Item.DataItem)["fwhbjqq"].ToString();
					txtqq.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");   
					txtqq.Attributes.Add("OnkeyPress","ItemNumKeyPress()");   

				}
			}
		}

		/// <summary>
		/// Repeats the drpyx and txtzrs binding from BindDrop for the new selection, so changes
		/// there must be mirrored here. The placeholder is re-added, so any previous drpyx choice
		/// is dropped.
		/// </summary>
		private void drpxwhdm_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.drpyx.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs where xsbh in(select yxsh from xw_fwh_yx where fwhbh='"+this.drpxwhdm.SelectedValue.Replace("'","''")+"') ").Tables[0].DefaultView;
			this.drpyx.DataTextField="xsmc";
			this.drpyx.DataValueField="xsbh";
			this.drpyx.DataBind();
			this.drpyx.Items.Insert(0,new ListItem("--请选择--",""));

			this.txtzrs.Text=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select zrs from xk_xwh where xwhbh='"+this.drpxwhdm.SelectedValue.Replace("'","''")+"'"),"0").ToString();
			this.BindData();
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.BindData();
		}

	
	}
}
