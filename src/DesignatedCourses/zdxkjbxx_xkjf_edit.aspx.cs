/*
 * Adds or edits one funding row in xk_xkxx_xkjf. An id in the query string switches the page into
 * edit mode: the first request loads that row into the form, and the submit runs an UPDATE instead
 * of an INSERT. Both paths build SQL text with single quotes doubled and then redirect to
 * zdxkjbxx_xkjf.aspx. When syspara.xxdm matches one fixed code, members of group 'js' get disabled
 * fields and no submit link.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Web.UI.WebControls;
using GmisData;
using Nsoft.Common;

namespace Gmis.DesignatedCourses
{
	public class zdxkjbxx_xkjf_edit : PageBase
	{
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.RequiredFieldValidator ReqName;
		protected System.Web.UI.WebControls.TextBox txtywmc;
		protected System.Web.UI.WebControls.TextBox txtxwxf;
		protected System.Web.UI.WebControls.ValidationSummary valSum;
		protected System.Web.UI.WebControls.LinkButton LinkButton2;
		protected System.Web.UI.WebControls.LinkButton linkPrv;
		protected System.Web.UI.WebControls.TextBox txtyjfx;
		protected System.Web.UI.WebControls.TextBox txtgoUrlName2;
		protected System.Web.UI.WebControls.TextBox txtgoUrlName1;
		protected System.Web.UI.WebControls.TextBox txtxkfzr;
		protected System.Web.UI.WebControls.TextBox txtgoUrlName3;
		protected System.Web.UI.WebControls.TextBox txtxm;
		protected System.Web.UI.WebControls.TextBox txtxlxw;
		protected System.Web.UI.WebControls.TextBox txtzc;
		protected System.Web.UI.WebControls.TextBox txtemail;
		protected System.Web.UI.WebControls.TextBox txtlxdh;
		protected System.Web.UI.WebControls.TextBox txtys;
		protected System.Web.UI.WebControls.TextBox txtbd;
		protected System.Web.UI.WebControls.TextBox txtfxfzr;
		protected System.Web.UI.WebControls.TextBox txtxkzjz;
		protected System.Web.UI.WebControls.TextBox txtbz;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtbkrq;
		protected System.Web.UI.WebControls.TextBox txtjfly;
		protected System.Web.UI.WebControls.TextBox txtnd;
		protected System.Web.UI.WebControls.TextBox txtjbr;
		protected System.Web.UI.WebControls.DropDownList drpzdxk;
		protected System.Web.UI.WebControls.TextBox txtdwjf;
		protected System.Web.UI.WebControls.TextBox txtsd;

	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Controls are filled only on the first request. On postback they keep the user's
			// input, which cmdAdd_Click reads.
			if (!Page.IsPostBack)
			{
				//重点学科下拉菜单
				drpzdxk.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select id,xkmc from xk_xkxx order by id");
				drpzdxk.DataTextField="xkmc";
				drpzdxk.DataValueField="id";
				drpzdxk.DataBind();
				drpzdxk.Items.Insert(0, new ListItem("--请选择--",""));
				if (ts.IsNull(Request.QueryString["id"],"").ToString()!="")
				{
					// EnterCtrl receives the Action value from the query string, or '' when it is
					// absent.
					PageCtrl.EnterCtrl(this, ts.IsNull(Request.QueryString["Action"],"").ToString());
					string tb1="select * from xk_xkxx_xkjf where id='"+Request.QueryString["id"].ToString().Replace("'","''")+"'";
					//列表展示
					DataTable dt1=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,tb1).Tables[0];
					// An id that matches no row leaves the form empty. Submitting then runs an
					// UPDATE that changes no row and still redirects.
					if (dt1.Rows.Count>0)
					{
						//重点学科列表
						PageCtrl.SetDrpValue(drpzdxk,dt1.Rows[0]["xkdm"].ToString());
						txtdwjf.Text=dt1.Rows[0]["dwjf"].ToString();
						txtbkrq.Text=dt1.Rows[0]["bkrq"].ToString();
						txtjfly.Text=dt1.Rows[0]["jfly"].ToString();
						txtnd.Text=dt1.Rows[0]["nd"].ToString();
						txtjbr.Text=dt1.Rows[0]["jbr"].ToString();
						txtbz.Text=dt1.Rows[0]["bz"].ToString();
					}
				}
				// Same school-code and group 'js' check as on the list page; a null xxdm becomes
				// '' and skips it.
				if (ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select xxdm from syspara"),"").ToString() == "10340")
				{
					//自编——页面信息,是否为角色
					string userid=ts.IsNull(Session["Gmis_LoginUserId"],"").ToString();
					if (SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select count(*) from t_comm_useringroup where groupcode='js' and userid='"+userid.Replace("'","''")+"'").ToString() != "0")
					{
						cmdAdd.Visible=false;
						// Disabled inputs are not posted back by the browser, and the submit link
						// is hidden too, so these users cannot send changes from this form.
						drpzdxk.Enabled=false;
						txtdwjf.Enabled=false;
						txtbkrq.Enabled=false;
						txtjfly.Enabled=false;
						txtnd.Enabled=false;
						txtjbr.Enabled=false;
						txtbz.Enabled=false;
					}
				}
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

		#region 按钮事件

		//提交表单处理
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			string sqlcmdstr="";
			// The id in the query string decides the branch. The form posts back to the same URL,
			// so the id seen at load time is present here as well.
			if (ts.IsNull(Request.QueryString["id"],"").ToString()=="")
			{
				// The INSERT has no column list: its seven values fill the table's columns by
				// position, so they must line up with the table's column order.
				sqlcmdstr=sqlcmdstr+" insert into xk_xkxx_xkjf select '"+drpzdxk.SelectedValue.Replace("'","''")+"','"+txtdwjf.Text.Replace("'","''")+"',";
				// txtbkrq.Text+"" turns a null date text into an empty string so Replace does not
				// throw.
				sqlcmdstr=sqlcmdstr+"'"+(txtbkrq.Text+"").Replace("'","''")+"','"+txtjfly.Text.Replace("'","''")+"','"+txtnd.Text.Replace("'","''")+"','"+txtjbr.Text.Replace("'","''")+"','"+txtbz.Text.Replace("'","''")+"'";
			}
			else 
			{
				sqlcmdstr=sqlcmdstr+"update xk_xkxx_xkjf set xkdm='"+drpzdxk.SelectedValue.Replace("'","''")+"',dwjf='"+txtdwjf.Text.Replace("'","''")+"',";
				sqlcmdstr=sqlcmdstr+"bkrq='"+(txtbkrq.Text+"").Replace("'","''")+"',jfly='"+txtjfly.Text.Replace("'","''")+"',nd='"+txtnd.Text.Replace("'","''")+"',jbr='"+txtjbr.Text.Replace("'","''")+"',";
				// The WHERE uses the query-string id with quotes doubled, so the same row that was
				// loaded on the first request is updated.
				sqlcmdstr=sqlcmdstr+"bz='"+txtbz.Text.Replace("'","''")+"'  where id='"+Request.QueryString["id"].ToString().Replace("'","''")+"'";
			}
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sqlcmdstr);
			// The list page queries the database again, so it shows the saved values.
			Response.Redirect("zdxkjbxx_xkjf.aspx");
		}

		#endregion
	}
}
