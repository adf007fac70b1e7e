/*
 * Adds a user, or edits one when the id query string value is present. On first load the unit and
 * role drop-downs are filled. In edit mode, the user's row and group membership preselect the
 * drop-downs. When a system parameter equals one fixed code, the request is sent to another edit
 * page instead. Saving writes sys_user and the user's t_comm_useringroup row, then returns to the
 * user manager page.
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
using Nsoft.Common;
namespace Gmis.SysMsg
{
	/// <summary>
	/// 用户添加
	/// </summary>
	public class sys_useEdit : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
		protected System.Web.UI.WebControls.DropDownList drodw;
		protected System.Web.UI.WebControls.TextBox txtyhh;
		protected System.Web.UI.WebControls.TextBox txtxm;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator1;
		protected System.Web.UI.WebControls.DropDownList drpyhz;
		protected System.Web.UI.WebControls.TextBox txtPass;
		protected System.Web.UI.WebControls.LinkButton lnkExit;
		protected System.Web.UI.WebControls.RadioButtonList drozt;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
        // When syspara's xxdm equals this code, the id is handed over through the session and the
        // request goes to another page; the true argument ends this response, so nothing below
        // runs.
        if(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text,"select isnull(xxdm,0) from syspara ").ToString()=="10542")
        {
          this.Session["userid"] = ts.IsNull(Request.QueryString["id"],"").ToString();
          Response.Redirect("sys_useEdit_norrator.aspx",true);
        }

				BindDrop();
				// Edit mode expects the user row to exist, since Rows[0] is read without checking
				// the row count.
				if (ts.IsNull(Request.QueryString["id"],"").ToString() != "")
				{
					string strSql = "select * from sys_user where userid=@userid";
					
					DataSet dsTemp = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSql, new SqlParameter("@userid", ts.IsNull(Request.QueryString["id"],"").ToString()));

					int i;
					for (i=0; i < drodw.Items.Count; i++)
					{
						if (drodw.Items[i].Value == ts.IsNull(dsTemp.Tables[0].Rows[0]["ssyx"],"").ToString() )
							drodw.Items[i].Selected = true;
					}
					

        
					txtyhh.Text		= ts.IsNull(dsTemp.Tables[0].Rows[0]["userid"],"").ToString();
					txtxm.Text		= ts.IsNull(dsTemp.Tables[0].Rows[0]["username"],"").ToString();
					// The password box starts empty; on save, an empty password keeps the stored
					// one.
					txtPass.Text	= "";

					i=0;
					for (i=0; i < drozt.Items.Count; i++)
					{
						if (drozt.Items[i].Value == ts.IsNull(dsTemp.Tables[0].Rows[0]["status"],"").ToString() )
							drozt.Items[i].Selected = true;
					}

					i=0;
					// ExecuteScalar gives the first groupcode found for the user; a null becomes
					// an empty string, and then no role item matches.
					string strgroupid=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text,"select groupcode from t_comm_useringroup where userid=@userid", new SqlParameter("@userid", ts.IsNull(Request.QueryString["id"],"").ToString())),"").ToString();
					for (i=0; i < drpyhz.Items.Count; i++)
					{
						if (drpyhz.Items[i].Value == strgroupid)
							drpyhz.Items[i].Selected = true;
					}
					// The user number is the key in every WHERE clause, so it can't be changed
					// while editing.
					txtyhh.Enabled=false;
				}
				
		     
			}
		}
		private void BindDrop()
		{
			//单位
			drodw.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select xsbh,xsmc from py_xs");
			drodw.DataTextField="xsmc";
			drodw.DataValueField="xsbh";
			drodw.DataBind();
			// Adds a first entry with an empty value; a user whose ssyx is empty or null matches
			// this entry when preselecting.
			drodw.Items.Insert(0,new ListItem("研究生处",""));

			//角色
			drpyhz.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, " select groupcode,groupdesc from t_comm_usergroup");
			drpyhz.DataTextField="groupdesc";
			drpyhz.DataValueField="groupcode";
			drpyhz.DataBind();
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
      this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
      this.lnkExit.Click += new System.EventHandler(this.lnkExit_Click);
      this.Load += new System.EventHandler(this.Page_Load);

    }
		#endregion

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			string strSql = "";
			if (ts.IsNull(Request.QueryString["id"],"").ToString() != "")
			{
				
				// The CASE keeps the stored passwd when the box is blank, so editing other fields
				// doesn't clear the password.
				strSql = "update sys_user set ssyx=@ssyx,username=@username,status=@status,passwd=case when @passwd='' then passwd else @passwd end" 
					   + " where userid=@userid" ;
				

				// Updates the user row, then the existing membership row; if the user has no
				// t_comm_useringroup row, that second UPDATE changes nothing.
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, strSql,
					new SqlParameter("@ssyx", drodw.SelectedValue),
					new SqlParameter("@username", txtxm.Text),
					new SqlParameter("@status", drozt.SelectedValue),
					new SqlParameter("@passwd", txtPass.Text),
					new SqlParameter("@userid", ts.IsNull(Request.QueryString["id"],"").ToString()));
				//用户权限
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "update t_comm_useringroup set groupcode=@groupcode where userid=@userid",
					new SqlParameter("@groupcode", drpyhz.SelectedValue),
					new SqlParameter("@userid", ts.IsNull(Request.QueryString["id"],"").ToString()));			
			
			}
			else
			{
				// role is written as empty and the chosen group goes to t_comm_useringroup
				// instead; that batch deletes any rows for the id before inserting one, leaving a
				// single membership row.
				strSql = "insert into sys_user(userid,username,passwd,ssyx,role,status) values(@userid,@username,@passwd,@ssyx,'',@status)";
				// The entered user number is checked before inserting; a match shows an alert and
				// returns without redirecting, so the form stays open for a new number.
				DataTable dt=SqlData.ExecuteDataset (DbConfig.GetSetting(), CommandType.Text,"SELECT userid FROM sys_user WHERE userid=@userid", new SqlParameter("@userid", txtyhh.Text)).Tables[0];
				if(dt.Rows.Count>0)
				{
					Response.Write("<script language=javascript>alert('用户号不能重复，请重新输入!');</script>");
					return;
				}
				else 
				{
					//新用户
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, strSql,
						new SqlParameter("@userid", txtyhh.Text),
						new SqlParameter("@username", txtxm.Text),
						new SqlParameter("@passwd", txtPass.Text),
						new SqlParameter("@ssyx", drodw.SelectedValue),
						new SqlParameter("@status", drozt.SelectedValue));
					//用户权限
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "delete from t_comm_useringroup where userid=@userid insert into t_comm_useringroup (userid,groupcode)values(@userid,@groupcode)",
						new SqlParameter("@userid", txtyhh.Text),
						new SqlParameter("@groupcode", drpyhz.SelectedValue));
				}
			}
			// Reached after either save path; the duplicate-number branch returns before this
			// line.
			Response.Redirect("sys_userManager.aspx");
		}

		private void lnkExit_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("sys_userManager.aspx");
		}
	}
}
