/*
 * Lists applications from xk_bsdssqb_jbxx with status at least 1, left-joined to any fee row in
 * xw_dssqfyb for the same applicant and year. Each row's account and amount can be edited and
 * saved, and the same query can be sent to a print page. On first load BindDrop only fills the
 * selectors; the grid is filled later by the query button or a year change, both of which go
 * through BindData. BuildSQL is shared by the grid and the print button, which leaves the SQL and
 * a title in session for bdsqjfmdprint.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Nsoft.Common;

namespace Gmis.Enrollment
{
	/// <summary>
	/// bdsqjflr 的摘要说明。
	/// </summary>
	public class bdsqjflr : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected SearchYxZy SearchYxZy1;
		protected System.Web.UI.WebControls.TextBox txtxh;
		protected System.Web.UI.WebControls.Label lblcjv;
		protected System.Web.UI.WebControls.Label lblcj;
		protected SearchYx SearchYx1;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.DropDownList drpnd;
		protected System.Web.UI.WebControls.LinkButton LinkButton1;
		protected System.Web.UI.WebControls.LinkButton cmdprint;
		protected System.Web.UI.WebControls.TextBox txtxm;
		protected SearchNj SearchNj1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				BindDrop();
			}
		}

		private void BindDrop()
		{
			SearchYx1.BindDrop(true);
			// Each year is the first four characters of sqrq in style 120 (yyyy-mm-dd), so rows
			// from one year collapse to one item, newest first.
			drpnd.DataSource =GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select distinct convert(varchar(4),sqrq,120) sqrq from xk_bsdssqb_jbxx order by sqrq desc");
			drpnd.DataTextField="sqrq";
			drpnd.DataValueField="sqrq";
			drpnd.DataBind();
		}

		private void BindData()
		{
			DataView dv ;
			dv =GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0].DefaultView;
			this.lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"人)";
			// The page index comes from Session["page"] and defaults to 0; no code on this page
			// writes that key.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString());		
			dgData.PageSize=int.Parse(PageBase.sPageSize);
			dgData.DataSource = dv;

			// If the stored index is past the last page of the new result, DataBind throws and the
			// catch rebinds on the last page. For example, index 5 with 3 pages becomes 2.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex = dgData.PageCount-1;dgData.DataBind();
			}	

			// Cell 0 gets a per-page row number: item i shows i+1, so numbering restarts at 1 on
			// each page.
			int i,n=0;
			for(i=0;i<dgData.Items.Count;i++)
			{
				n=i;
				n=n+1;
				dgData.Items[i].Cells[0].Text = n.ToString();
			}
		}

		public string BuildSQL()
		{
			string tsql="select a.userid,a.xm,a.sqxkzymc,b.je,b.dszh from xk_bsdssqb_jbxx a left join";
			// A fee row attaches only when its sqnd equals the application's year, so fees saved
			// for another year show as empty.
			tsql =tsql +" xw_dssqfyb b on a.userid=b.sqid and convert(varchar(4),a.sqrq,120)=b.sqnd where status>=1";
			// Each filter is added only when its value is non-empty; the name filter doubles
			// single quotes before matching anywhere in xm.
			if(this.SearchYx1.yxValue!="")
				tsql =tsql+" and a.dw='"+this.SearchYx1.yxValue+"'";

			if(drpnd.SelectedValue!="")
				tsql =tsql +" and convert(varchar(4),sqrq,120)='"+drpnd.SelectedValue+"'";
			if(txtxm.Text.Trim()!="")
				tsql =tsql +" and xm like '%"+txtxm.Text.Replace("'","''")+"%'";
			return tsql+" order by a.dw,a.sqxkzydm";
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs  e)
		{
			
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
			this.cmdprint.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.LinkButton1.Click += new System.EventHandler(this.LinkButton1_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}
				
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();		
		}

		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void LinkButton1_Click(object sender, System.EventArgs e)
		{
			TextBox txtbq,txtje;
			decimal je;
			// Every row's amount is checked before anything is written, so one unparsable or blank
			// amount stops the save with no rows changed.
			foreach (DataGridItem DataItem in dgData.Items)
			{
				txtje=(TextBox)DataItem.FindControl("txtje");
				try
				{
					je=decimal.Parse(txtje.Text);
				}
				catch
				{
					PageCtrl.ShowMessage(this,"请输入正确的数值金额数值!");
					return;
				}
			}
			foreach (DataGridItem DataItem in dgData.Items)
			{
				txtbq=(TextBox)DataItem.FindControl("txtzzzh");
				txtje=(TextBox)DataItem.FindControl("txtje");
				try
				{
					je=decimal.Parse(txtje.Text);
				}
				catch
				{
					PageCtrl.ShowMessage(this,"请输入正确的数值金额数值!");
					return;
				}

				if(txtbq!=null && txtje!=null)
				{
					// For the selected year and the applicant id in cell 1, any existing fee row
					// is deleted and a new one inserted in the same batch, so saving replaces the
					// row instead of adding another.
					GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text,"delete from xw_dssqfyb where sqnd='"+drpnd.SelectedValue+"' and sqid='"+DataItem.Cells[1].Text+"' insert into xw_dssqfyb select '"+drpnd.SelectedValue+"','"+DataItem.Cells[1].Text+"','"+txtbq.Text.Replace("'","''")+"','"+txtje.Text+"',null");
				}
			}
			PageCtrl.ShowMessage(this,"保存成功!");
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Wired to cmdprint. Stores the current query and a year-based title in session, then
			// writes script that opens the print page in a new window.
			Session["bdsqjfmdPrint"]=BuildSQL();
			Session["bdsqjfmd_title"]=drpnd.SelectedValue+"年博导申请交费名单";
			Response.Write("<script language=javascript>window.open('bdsqjfmdprint.aspx');</script>");
		}


	}
}
