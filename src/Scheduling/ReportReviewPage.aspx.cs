/*
 * Loads one student's py_wxydbgjlb record, joined with xj and lookup tables, into labels, text
 * boxes and seven conclusion radio buttons, then saves the reviewer's choice. Page_Load binds the
 * form on the first request only. cmdAdd_Click later reads the same controls and the xh
 * query-string value, updates py_wxydbgjlb, and updates or inserts the py_sjhjxshdxf row for that
 * xh. The n query-string value decides whether a saved conclusion is loaded or option 7 is
 * preselected. Linkbutton1 opens wxydkhPrint.aspx for the same xh.
 */
namespace Gmis.Scheduling
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Nsoft.Common;
	using GmisData;
	using Microsoft.Web.UI.WebControls;

	/// <summary>
	/// 导师审核无字迹核对记录表
	/// </summary>
	public class ReportReviewPage : PageBase
	{
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.DropDownList CategoryDropDown;
		protected System.Web.UI.WebControls.Label StudentNumberLabel;
		protected System.Web.UI.WebControls.Label StudentNameLabel;
		protected System.Web.UI.WebControls.Label DepartmentLabel;
		protected System.Web.UI.WebControls.Label MajorLabel;
		protected System.Web.UI.WebControls.Label SupervisorLabel;
		protected System.Web.UI.WebControls.Label ResearchDirectionLabel;
		protected System.Web.UI.WebControls.Label TopicLabel;
		protected System.Web.UI.WebControls.TextBox StatusText;
		/// <summary>
		/// The seven conclusion choices. Their Text is compared with the stored wxydbgcj when
		/// loading and copied into it when saving, so editing an option's Text in the markup
		/// changes both what matches and what is stored.
		/// </summary>
		protected System.Web.UI.WebControls.RadioButton ConclusionOption1;
		protected System.Web.UI.WebControls.RadioButton ConclusionOption2;
		protected System.Web.UI.WebControls.RadioButton ConclusionOption3;
		protected System.Web.UI.WebControls.RadioButton ConclusionOption4;
		protected System.Web.UI.WebControls.RadioButton ConclusionOption5;
		protected System.Web.UI.WebControls.TextBox WebCodeText;
		protected System.Web.UI.WebControls.TextBox SupervisorOpinionText;
		protected System.Web.UI.WebControls.TextBox EffectOpinionText;
		protected System.Web.UI.WebControls.TextBox ReviewOpinionText;
		protected System.Web.UI.HtmlControls.HtmlTableRow ConfigRow1;
		protected System.Web.UI.HtmlControls.HtmlTableRow ConfigRow2;
		protected System.Web.UI.WebControls.RadioButton ConclusionOption7;
		protected System.Web.UI.WebControls.RadioButton ConclusionOption6;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit so that the Load and Click handlers are
		/// attached before the page raises those events.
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
			this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Binding only on the first request matters because Load runs before click handlers.
			// Rebinding on postback would overwrite the user's input before cmdAdd_Click reads it.
			if (!Page.IsPostBack)
			{
				BindData();
                DataTable dtxjmd;
                // Only the first syspara row is read, so that table must hold at least one row.
                // For the matching code, both configuration rows are hidden.
                dtxjmd = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select xxdm from syspara").Tables[0];
                if (dtxjmd.Rows[0]["xxdm"].ToString() == "10289")
                {
                    ConfigRow1.Visible = false;
                    ConfigRow2.Visible = false;
                }
			}
		}

		#region 绑定函数
		private void BindData()
		{
			string strsql="";
			// With n=1 the query also joins py_sjhjxshdxf to get the saved wxydbgcj. The comma
			// join keeps only matching rows, so a student without a py_sjhjxshdxf row gets no rows
			// and the form stays blank.
			if (ts.IsNull(Request.QueryString["n"],"").ToString()=="1")
			{
				strsql+="select a.xh,b.xm,xsmc=(select xsmc from py_xs where xsbh=b.yxsh),";
				strsql+="zymc=(select zymc from v_zy where id=left(b.xsfl,1)+b.zydm),";
				strsql+="dsxm=(select dsxm from xk_dsxx where dsbh=b.dsbh),b.yjfx,";
				strsql+="a.yjkt,a.wxydqk,a.wwwxydml,a.dsyj,a.yxyj,c.wxydbgcj from py_wxydbgjlb a,xj b,py_sjhjxshdxf c where a.xh=b.xh ";
				strsql+="and c.xh=b.xh";
				strsql=strsql+" and b.xh=@xh";
			}
			else
			{
				strsql+="select a.xh,b.xm,xsmc=(select xsmc from py_xs where xsbh=b.yxsh),";
				strsql+="zymc=(select zymc from v_zy where id=left(b.xsfl,1)+b.zydm),";
				strsql+="dsxm=(select dsxm from xk_dsxx where dsbh=b.dsbh),b.yjfx,";
				strsql+="a.yjkt,a.wxydqk,a.wwwxydml,a.dsyj,a.yxyj from py_wxydbgjlb a,xj b where a.xh=b.xh ";
				strsql=strsql+" and b.xh=@xh";
			}
			
			DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strsql, new SqlParameter("@xh", ts.IsNull(Request.QueryString["xh"],"").ToString())).Tables[0];
			if (dt.Rows.Count>0)
			{
				this.StudentNumberLabel.Text=dt.Rows[0]["xh"].ToString();
				this.StudentNameLabel.Text=dt.Rows[0]["xm"].ToString();
				this.DepartmentLabel.Text=dt.Rows[0]["xsmc"].ToString();
				this.MajorLabel.Text=dt.Rows[0]["zymc"].ToString();
				this.SupervisorLabel.Text=dt.Rows[0]["dsxm"].ToString();
				this.ResearchDirectionLabel.Text=dt.Rows[0]["yjfx"].ToString();
				this.TopicLabel.Text=dt.Rows[0]["yjkt"].ToString();
				this.StatusText.Text=dt.Rows[0]["wxydqk"].ToString();
				this.WebCodeText.Text=dt.Rows[0]["wwwxydml"].ToString();
				this.SupervisorOpinionText.Text=dt.Rows[0]["dsyj"].ToString();
				this.ReviewOpinionText.Text=dt.Rows[0]["yxyj"].ToString();
				// Every option whose Text equals wxydbgcj is checked. For example, if wxydbgcj
				// equals ConclusionOption3.Text, option 3 is checked, and if nothing matches, none
				// is. Without n=1, option 7 is preselected.
				if (ts.IsNull(Request.QueryString["n"],"").ToString()=="1")
				{
					if (this.ConclusionOption1.Text==dt.Rows[0]["wxydbgcj"].ToString()) this.ConclusionOption1.Checked=true;
					if (this.ConclusionOption2.Text==dt.Rows[0]["wxydbgcj"].ToString()) this.ConclusionOption2.Checked=true;
					if (this.ConclusionOption3.Text==dt.Rows[0]["wxydbgcj"].ToString()) this.ConclusionOption3.Checked=true;
					if (this.ConclusionOption4.Text==dt.Rows[0]["wxydbgcj"].ToString()) this.ConclusionOption4.Checked=true;
					if (this.ConclusionOption5.Text==dt.Rows[0]["wxydbgcj"].ToString()) this.ConclusionOption5.Checked=true;
					if (this.ConclusionOption6.Text==dt.Rows[0]["wxydbgcj"].ToString()) this.ConclusionOption6.Checked=true;
					if (this.ConclusionOption7.Text==dt.Rows[0]["wxydbgcj"].ToString()) this.ConclusionOption7.Checked=true;
				}
				else
					this.ConclusionOption7.Checked=true;
			}
		}
		#endregion

		#region 查询
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			
		}
		#endregion

		#region 增加
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{		
			string sql,xf,cj;
			// Option 6 sets status to '0'. Any other choice, including none, sets it to '1'. Of
			// the text boxes, only ReviewOpinionText is written.
			if (this.ConclusionOption6.Checked==true)
				sql="update py_wxydbgjlb set yxyj=@yxyj,status='0' where xh=@xh";
			else
				sql="update py_wxydbgjlb set yxyj=@yxyj,status='1' where xh=@xh";

		    SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,sql,
				new SqlParameter("@yxyj", this.ReviewOpinionText.Text),
				new SqlParameter("@xh", ts.IsNull(Request.QueryString["xh"],"").ToString())); 
			xf="0";
			cj="";
			// cj ends as the Text of the last checked option in order 1 to 7, or stays empty when
			// none is checked.
			if (this.ConclusionOption1.Checked==true)
				cj=this.ConclusionOption1.Text;
			if (this.ConclusionOption2.Checked==true)
				cj=this.ConclusionOption2.Text;
			if (this.ConclusionOption3.Checked==true)
				cj=this.ConclusionOption3.Text;
			if (this.ConclusionOption4.Checked==true)
				cj=this.ConclusionOption4.Text;
			if (this.ConclusionOption5.Checked==true)
				cj=this.ConclusionOption5.Text;
			if (this.ConclusionOption6.Checked==true)
				cj=this.ConclusionOption6.Text;
			if (this.ConclusionOption7.Checked==true)
				cj=this.ConclusionOption7.Text;
			
			// xf stays "0" when option 5 or 6 is chosen. Otherwise it becomes syspara.wxydbgxf,
			// passed through ts.IsNull with "0".
			if (this.ConclusionOption5.Checked==false && this.ConclusionOption6.Checked==false)
				xf=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text,"select wxydbgxf from syspara"),"0").ToString();

			// The count decides between updating the existing py_sjhjxshdxf row for xh and
			// inserting a new one.
			if  (SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text,"select count(*) from py_sjhjxshdxf where xh=@xh", new SqlParameter("@xh", ts.IsNull(Request.QueryString["xh"],"").ToString())).ToString()!="0")
			{
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "update py_sjhjxshdxf set wxydbgcj=@cj,wxydbgxf=@xf where xh=@xh ",
					new SqlParameter("@cj", cj),
					new SqlParameter("@xf", xf),
					new SqlParameter("@xh", ts.IsNull(Request.QueryString["xh"],"").ToString()));
			}
			else
			{
				// The insert supplies values by position (xh, seven nulls, then cj and xf), so it
				// depends on the column order of py_sjhjxshdxf.
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "Insert Into py_sjhjxshdxf select @xh,null,null,null,null,null,null,null,@cj,@xf",
					new SqlParameter("@xh", ts.IsNull(Request.QueryString["xh"],"").ToString()),
					new SqlParameter("@cj", cj),
					new SqlParameter("@xf", xf));
			}


			// Reached only after all writes have returned; it sends the user back to the list
			// page.
			Response.Redirect("ProposalReportList.aspx");			
		}
		#endregion

		#region 打印成绩申请表
		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
            // The xh value is URL-encoded, and any apostrophe becomes %27, because the URL sits
            // inside a single-quoted JavaScript string.
            string sJS = "wxydkhPrint.aspx?xh=" + HttpUtility.UrlEncode(ts.IsNull(Request.QueryString["xh"],"").ToString()).Replace("'", "%27");
			// The script goes straight into the response, so the print page opens in a new window
			// when this response loads.
			Response.Write("<script language=javascript>window.open('"+sJS+"')</script>");
		}

		#endregion

    }
}
