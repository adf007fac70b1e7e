/*
 * Lets the user enter a year in txtnd and pick an entry of drpyx, which is filled from py_xs and
 * narrowed by Session["Gmis_LoginUserYx"] when that value is set. The grid then shows the result
 * of stored procedure p_dsjfcx_talraro, with cells merged across rows that share a first-column
 * value. Querying first checks that the year parses as an integer and that xk_dsjf has rows for
 * it. Printing opens jfcx_talraro_dy.aspx with both values in the query string.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Gmis.Enrollment
{
	/// <summary>
	/// jfcx_talraro 的摘要说明。
	/// </summary>
	public class jfcx_talraro : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.TextBox txtnd;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Data.DataTable dt;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if( !this.Page.IsPostBack )
				this.BindYx();
		}
		private void BindYx()
		{
			string sql=" select * from py_xs where 1=1 ";
			System.Data.SqlClient.SqlParameter[] spr=new System.Data.SqlClient.SqlParameter[0];
			// Requires Session["Gmis_LoginUserYx"]. A non-empty value restricts the list through
			// LIKE with no wildcards added, and only an empty value adds the blank leading choice.
			if(this.Session["Gmis_LoginUserYx"].ToString()!="")
			{
				 sql=sql+" and xsbh like @yxsh ";
				 spr=new System.Data.SqlClient.SqlParameter[]{new System.Data.SqlClient.SqlParameter("@yxsh",this.Session["Gmis_LoginUserYx"].ToString())};
			}
			sql+=" order by xsbh";
			drpyx.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,sql,spr).Tables[0].DefaultView;
			drpyx.DataTextField="xsmc";
			drpyx.DataValueField="xsbh";
			drpyx.DataBind();
			if(this.Session["Gmis_LoginUserYx"].ToString()=="")
				drpyx.Items.Insert(0,new ListItem("--请选择--",""));
		}
		private void BindData()
		{

			System.Data.SqlClient.SqlParameter[] spr;
			spr=new System.Data.SqlClient.SqlParameter[2];
			spr[0]=new System.Data.SqlClient.SqlParameter("@nd",SqlDbType.NVarChar);
			spr[1]=new System.Data.SqlClient.SqlParameter("@yxsh",SqlDbType.NVarChar);
			spr[0].Value=this.txtnd.Text.Trim();
			// An empty choice sends "%" for @yxsh.
			if(this.drpyx.SelectedValue!="")
				spr[1].Value=this.drpyx.SelectedValue;
			else
				spr[1].Value="%";
			dt=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.StoredProcedure,"p_dsjfcx_talraro",spr).Tables[0];
			lblNum.Text="信息列表（共："+dt.Rows.Count.ToString()+"条记录）";
			this.dgData.DataSource=dt.DefaultView;
			// An out-of-range page index makes DataBind throw; the grid then falls back to its
			// last page.
			try
			{
				this.dgData.DataBind();
			}
			catch
			{
				this.dgData.CurrentPageIndex=this.dgData.PageCount-1;				
				this.dgData.DataBind();
			}
			//合并单元格
			if(dt.Rows.Count>0)
			{
				// Cell 8 holds each group's row count. The first row of a group spans cells 0 and
				// 6 over that many rows, and later rows with the same cell-0 text hide theirs.
				// Example: cell 0 values X, X, Y with cell 8 values 2, 2, 1 give X spanning two
				// rows, the second X hidden, and Y spanning one. Groups must be adjacent, and cell
				// 8 must parse as an integer.
				int j=0;
				dgData.Items[0].Cells[0].RowSpan=Int32.Parse(dgData.Items[0].Cells[8].Text);
				dgData.Items[0].Cells[6].RowSpan=Int32.Parse(dgData.Items[0].Cells[8].Text);
				for(j=1;j<dgData.Items.Count;j++)
				{
					if(dgData.Items[j].Cells[0].Text==dgData.Items[j-1].Cells[0].Text)
					{
						dgData.Items[j].Cells[0].Visible=false;
						dgData.Items[j].Cells[6].Visible=false;
					}
					else
					{
						dgData.Items[j].Cells[0].RowSpan=Int32.Parse(dgData.Items[j].Cells[8].Text);
						dgData.Items[j].Cells[6].RowSpan=Int32.Parse(dgData.Items[j].Cells[8].Text);
					}
				}
			}
			
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Only checks that the text parses as an integer; "abc" shows the format message and
			// stops.
			try
			{
				int zm=Int32.Parse(txtnd.Text.Trim());
			}
			catch
			{
				PageCtrl.ShowMessage(this,"请输入正确的年度格式 如：2005");
				return;
			}			
			// A year with no xk_dsjf rows gets a message instead of a query.
			if(PageCtrl.ExecuteScalar("select count(*) from xk_dsjf where nd='"+txtnd.Text+"' ").ToString()=="0")
				PageCtrl.ShowMessage(this,"请维护该年度经费标准!");
			else
				BindData();
		}

		private void linkPrint_Click(object sender, System.EventArgs e)
		{
			// Both the year and a drpyx choice are required before the print window opens; the
			// year is checked untrimmed.
			if(txtnd.Text=="")
				PageCtrl.ShowMessage(this,"请输入年度");
			else if(drpyx.SelectedValue=="")
				PageCtrl.ShowMessage(this,"请选择院系");
			else
			{
				this.Page.RegisterStartupScript("1","<script language=javascript>window.open('jfcx_talraro_dy.aspx?nd="+txtnd.Text+"&yxsh="+drpyx.SelectedValue+"')</script>");
			}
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
			this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
