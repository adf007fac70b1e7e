/*
 * Adds or edits a single xj record whose xsfl is '40'. Without an id in the query string the form
 * starts empty with today's date; with one, Page_Load fills it from Student2().GetDetails, and
 * Label1 keeps the original xh. cmdAdd_Click either inserts a new row after checking that the
 * number is free, or updates the row matched by Label1's xh, then returns to ptslist.aspx.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using LogicLayer;
using Wuqi.Webdiyer;
using ICSharpCode.SharpZipLib.Zip;

namespace Gmis.StudentRecords
{
	/// <summary>
	/// ptsedit 摘要说明。
	/// </summary>
	public class ptsedit : PageBase
	{
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.RequiredFieldValidator ReqName;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
		protected System.Web.UI.WebControls.DropDownList droxb;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator3;
		protected System.Web.UI.WebControls.TextBox txtxh;
		protected System.Web.UI.WebControls.TextBox txtxm;
		protected System.Web.UI.WebControls.TextBox txtgzdw;
		protected System.Web.UI.WebControls.TextBox txtlxdh;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtdjrq;
		protected System.Web.UI.WebControls.TextBox txtsfzh;
		protected System.Web.UI.WebControls.TextBox txtnj;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator1;
		protected System.Web.UI.WebControls.DropDownList drpxslb;
		protected System.Web.UI.WebControls.ValidationSummary valSum;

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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				// Default date for a new record; replaced below when an existing record has an
				// rxrq.
				txtdjrq.Text = System.DateTime.Now.ToString("yyyy-MM-dd");
				// Offers only dm_xslb rows with xsfl '40', showing xslb and posting xslbm.
				drpxslb.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,"select xslb,xslbm from dm_xslb where xsfl='40'");
				drpxslb.DataTextField="xslb";
				drpxslb.DataValueField="xslbm";
				drpxslb.DataBind();

				if(ts.IsNull(Request.QueryString["id"],"").ToString()!="")
				{
					xjDetails xj = new Student2().GetDetails(Request.QueryString["id"].ToString());
					txtxh.Text=xj.xh;
					// Label1 keeps the loaded xh, carried across the postback in view state, so
					// the update still finds the row if txtxh is edited.
					Label1.Text=xj.xh;
					txtxm.Text=xj.xm;					
					for(int i=0;i<droxb.Items.Count;i++)
						if(droxb.Items[i].Value==xj.xb)
							droxb.Items[i].Selected=true;				
					// An empty rxrq leaves today's date in the box.
					if(xj.rxrq!="")
						txtdjrq.Text=Convert.ToDateTime(xj.rxrq).ToString("yyyy-MM-dd");
					txtsfzh.Text=xj.sfzh;
					txtgzdw.Text=xj.gzdw;
					txtlxdh.Text=xj.lxdh;					
					PageCtrl.SetDrpValue(drpxslb,xj.xslb);
					txtnj.Text=xj.nj;					
				}
			}
		}

		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		/// <param name="sValue"></param>
		/// <returns></returns>
		private static string SqlEscape(string sValue)
		{
			// Doubles single quotes for use inside a quoted SQL literal; null becomes an empty
			// string.
			return sValue == null ? "" : sValue.Replace("'","''");
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			xjDetails xj;
			if(ts.IsNull(Request.QueryString["id"],"").ToString()=="")
				xj = new xjDetails();
			else
				xj = new Student2().GetDetails(ts.IsNull(Request.QueryString["id"],"").ToString());
			string sql="";
			if(ts.IsNull(Request.QueryString["id"],"").ToString()=="")
			{
				// A lookup whose xh is null means no record has this number yet, so the insert
				// goes ahead.
				if(new Student2().GetDetails(txtxh.Text).xh != null)				
					PageCtrl.ShowMessage(this,"已存在该学号,请重新输入!");
				else
				{
					// The INSERT ... SELECT form adds one row of literal values, with xsfl fixed
					// at '40' and status at '1'.
					sql="insert into xj (xh,xm,xb,sfzh,rxrq,xslb,xsfl,gzdw,lxdh,nj,status) select";
					sql=sql+" '"+SqlEscape(this.txtxh.Text)+"','"+SqlEscape(this.txtxm.Text)+"','"+SqlEscape(this.droxb.SelectedValue)+"','"+SqlEscape(this.txtsfzh.Text)+"','"+SqlEscape(this.txtdjrq.Text)+"',";
					sql=sql+"'"+SqlEscape(this.drpxslb.SelectedValue)+"','40',";
					sql=sql+"'"+SqlEscape(this.txtgzdw.Text)+"','"+SqlEscape(this.txtlxdh.Text)+"','"+SqlEscape(this.txtnj.Text)+"','1'";
					GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(), System.Data.CommandType.Text,sql);
					Response.Redirect("ptslist.aspx");
				}
			}
			else
			{
				try
				{
					// Matches on the original xh from Label1 and xsfl '40'; setting xh from txtxh
					// gives the record a new number.
					sql="update xj set xh='"+SqlEscape(this.txtxh.Text)+"',xm='"+SqlEscape(this.txtxm.Text)+"',xb='"+SqlEscape(this.droxb.SelectedValue)+"',sfzh='"+SqlEscape(this.txtsfzh.Text)+"',rxrq='"+SqlEscape(this.txtdjrq.Text)+"',";
					sql=sql+"xslb='"+SqlEscape(this.drpxslb.SelectedValue)+"',gzdw='"+SqlEscape(this.txtgzdw.Text)+"',lxdh='"+SqlEscape(this.txtlxdh.Text)+"',nj='"+SqlEscape(this.txtnj.Text)+"' where xh='"+SqlEscape(Label1.Text)+"' and xsfl='40'";
					GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(), System.Data.CommandType.Text,sql);
					Response.Redirect("ptslist.aspx");
				}
				catch
				{
					// Any exception in the try block shows this duplicate-number message.
					PageCtrl.ShowMessage(this,"已存在该学号,请重新输入!");
				}
			}							
		}
	}
}
