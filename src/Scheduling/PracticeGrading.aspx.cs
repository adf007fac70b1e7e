/*
 * Review form for one student's practice record, chosen by the xh query-string value. On first
 * load BindData copies the py_sjhjdjb row with sjlb '20' into the text boxes, and then Page_Load
 * picks the grade from py_sjhjxshdxf. Saving through cmdAdd writes the opinion and a status taken
 * from GradeDropDown to py_sjhjdjb. It then writes the grade and a credit value to py_sjhjxshdxf
 * and returns to PracticeGradingAudit.aspx.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Belbedor.Common;
namespace Gmis.Scheduling
{
	public class PracticeGrading : PageBase
	{
		protected System.Web.UI.WebControls.TextBox txtsjnr;
		protected System.Web.UI.WebControls.TextBox txtsjxs;
		protected System.Web.UI.WebControls.TextBox txtsjzxs;
		protected System.Web.UI.WebControls.TextBox txtsjxj;
		protected System.Web.UI.WebControls.TextBox txtzdjsyj;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.TextBox OpinionTextBox;
		/// <summary>
		/// Its selected value decides both the status and the credit written on save.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList GradeDropDown;
		protected System.Web.UI.WebControls.DropDownList CategoryDropDown;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.TextBox txtjzrq;
		protected System.Web.UI.WebControls.TextBox txtqzrq;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Runs only on the first request, so a postback keeps the user's edits and chosen
			// grade instead of reloading them from the database.
			if (!Page.IsPostBack)
			{
				BindData();
				DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select jxsjcj from py_sjhjxshdxf where xh=@xh",
					new SqlParameter("@xh",ts.IsNull(Request.QueryString["xh"],"").ToString())).Tables[0];
				// Selects the item whose value equals the stored jxsjcj; when there is no row, or
				// no item matches, the last item is selected instead.
				if (dt.Rows.Count>0)
				{
					int i;
					for (i=0;i<GradeDropDown.Items.Count;i++)
					{
						if (GradeDropDown.Items[i].Value==dt.Rows[0]["jxsjcj"].ToString())
						{
							GradeDropDown.Items[i].Selected=true;
							break;
						}
					}
					// i reaches Items.Count only when the loop ended without break, that is, with
					// no match; with four items and no match, i is 4 and item 3 is chosen.
					if (i==GradeDropDown.Items.Count)
						GradeDropDown.Items[GradeDropDown.Items.Count-1].Selected=true;
				}
				else
					GradeDropDown.Items[GradeDropDown.Items.Count-1].Selected=true;
			}
				
		}
		/// <summary>
		/// 绑定数据
		/// </summary>
		private void BindData()
		{
			DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_sjhjdjb where xh=@xh and sjlb='20'",
				new SqlParameter("@xh",ts.IsNull(Request.QueryString["xh"],"").ToString())).Tables[0];
			// With no matching row the controls keep the values from their markup.
			if (dt.Rows.Count>0)
			{
				this.txtsjxs.Text=dt.Rows[0]["sjxs"].ToString();
				this.txtsjzxs.Text=dt.Rows[0]["sjzxs"].ToString();
				this.txtqzrq.Text=dt.Rows[0]["sjqzsj"].ToString();
				this.txtjzrq.Text=dt.Rows[0]["sjjzsj"].ToString();
				this.txtsjnr.Text=dt.Rows[0]["sjnr"].ToString();
				this.txtsjxj.Text=dt.Rows[0]["grsjxj"].ToString();
				this.txtzdjsyj.Text=dt.Rows[0]["zdjsyj"].ToString();
				this.OpinionTextBox.Text=dt.Rows[0]["yxyj"].ToString();
				PageCtrl.SetDrpValue(GradeDropDown,dt.Rows[0]["sjcj"].ToString());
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
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{

		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			string sqlStr="";
			string scjxs="";
			string xh=ts.IsNull(Request.QueryString["xh"],"").ToString();

			// Only "未审核" sets status '0'; every other grade, "不合格" included, sets status '1'.
			if (this.GradeDropDown.SelectedValue=="未审核")
				sqlStr="update py_sjhjdjb set yxyj=@yxyj,status='0' where xh=@xh and sjlb='20'";
			else
				sqlStr="update py_sjhjdjb set yxyj=@yxyj,status='1' where xh=@xh and sjlb='20'";  
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sqlStr,
				new SqlParameter("@yxyj",this.OpinionTextBox.Text),
				new SqlParameter("@xh",xh));
			
			// Credit starts as "0" and is read from syspara.jxsjxf only for grades other than
			// "不合格" and "未审核".
			scjxs="0";
			if (this.GradeDropDown.SelectedValue!="不合格" && this.GradeDropDown.SelectedValue!="未审核")
				scjxs=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select jxsjxf from syspara"),"0").ToString();

			// Updates the existing py_sjhjxshdxf row for xh or else inserts one; the insert lists
			// ten positional values, so it depends on the table having that column order, with xh
			// first, grade fourth and credit fifth.
			if (SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select count(*) from py_sjhjxshdxf where xh=@xh",
				new SqlParameter("@xh",xh)).ToString()!="0")
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,"update py_sjhjxshdxf set jxsjcj=@jxsjcj,jxsjxf=@jxsjxf where xh=@xh ",
					new SqlParameter("@jxsjcj",this.GradeDropDown.SelectedValue),
					new SqlParameter("@jxsjxf",scjxs),
					new SqlParameter("@xh",xh));
			else
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,"Insert Into py_sjhjxshdxf select @xh,null,null,@jxsjcj,@jxsjxf,null,null,null,null,null",
					new SqlParameter("@xh",xh),
					new SqlParameter("@jxsjcj",this.GradeDropDown.SelectedValue),
					new SqlParameter("@jxsjxf",scjxs));
			// Runs only after both writes; Response.Redirect ends the current request here.
			Response.Redirect("PracticeGradingAudit.aspx");
		}
	}

}
