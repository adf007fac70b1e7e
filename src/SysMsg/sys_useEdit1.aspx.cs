/*
 * Edits or creates one sys_user row together with its group membership in t_comm_useringroup. A
 * non-empty "id" query value selects edit mode. In that mode, the first load has Page_Load fill
 * both lists through BindDrop, copy the stored row into the controls and lock the user number.
 * Without an id the empty form is for a new user. cmdAdd_Click reads the same query value to
 * choose between update and insert, and both save and exit return to sys_userManager1.aspx.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;

namespace Gmis.SysMsg
{

	public class sys_useEdit1 : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
		protected System.Web.UI.WebControls.DropDownList drodw;
		protected System.Web.UI.WebControls.TextBox txtyhh;
		protected System.Web.UI.WebControls.TextBox txtxm;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator1;
		protected System.Web.UI.WebControls.DropDownList GroupDropDown;
		protected System.Web.UI.WebControls.TextBox txtPass;
		protected System.Web.UI.WebControls.LinkButton lnkExit;
		protected System.Web.UI.WebControls.RadioButtonList StatusRadioList;
	
		/// <summary>
		/// The body runs only on the first request. On postbacks the controls keep the user's edits
		/// through view state, and reloading the row here would overwrite them before cmdAdd_Click
		/// reads them.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{	
				// The lists must be bound before the selection loops below, because those loops
				// match stored codes against the bound items.
				this.BindDrop();
				if(ts.IsNull(Request.QueryString["id"],"").ToString()!="")
				{
					// Single quotes are doubled so the id stays inside the SQL string literal. The
					// id is expected to match a row, since Rows[0] below throws when the query
					// returns none.
					string strSQL="select * from sys_user where userid='"+ts.IsNull(Request.QueryString["id"],"").ToString().Replace("'","''")+"'";
					System.Data.DataSet ds = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,strSQL);
					// Marks the department item whose value equals the stored ssyx code. An empty
					// ssyx matches the leading empty-valued item that BindDrop adds.
					for(int i=0;i<drodw.Items.Count;i++)
						if(drodw.Items[i].Value==ts.IsNull(ds.Tables[0].Rows[0]["ssyx"],"").ToString())
							drodw.Items[i].Selected=true;

					txtyhh.Text=ts.IsNull(ds.Tables[0].Rows[0]["userid"],"").ToString();
					txtxm.Text=ts.IsNull(ds.Tables[0].Rows[0]["username"],"").ToString();
					// The stored password is never shown. cmdAdd_Click treats an empty box as
					// "keep the stored password".
					txtPass.Text="";
					for(int i=0;i<StatusRadioList.Items.Count;i++)
						if(StatusRadioList.Items[i].Value==ts.IsNull(ds.Tables[0].Rows[0]["status"],"").ToString())
							StatusRadioList.Items[i].Selected=true;

					string strGro="select groupcode from t_comm_useringroup where userid='"+ts.IsNull(Request.QueryString["id"],"").ToString().Replace("'","''")+"'";
					object yhzlx=GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),CommandType.Text,strGro);
					yhzlx=ts.IsNull(yhzlx,"");
					// If the returned code matches no item, nothing is marked and the list shows
					// its first item.
					for(int i=0;i<GroupDropDown.Items.Count;i++)
						if(GroupDropDown.Items[i].Value==yhzlx.ToString())
							GroupDropDown.Items[i].Selected=true;
					// cmdAdd_Click keys the update on the query-string id, not on this box, so the
					// box is made read-only.
					txtyhh.Enabled=false;
				}

			}
		} 

		private void BindDrop()
		{			
			drodw.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select xsbh,xsmc from py_xs");
			drodw.DataTextField="xsmc";
			drodw.DataValueField="xsbh";			
		    drodw.DataBind();
			// Inserted after DataBind because binding replaces the item list. Its empty value
			// stands for no department code.
			drodw.Items.Insert(0,new ListItem("研究生处",""  ));
			// Only groups with code js, yxms_ms or fwhms, or a code starting with yx, are offered.
			GroupDropDown.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,@" select * from t_comm_usergroup where groupcode in('js','yxms_ms','fwhms') or left(groupcode,2)='yx'");
			GroupDropDown.DataTextField="groupdesc";
			GroupDropDown.DataValueField="groupcode";
			GroupDropDown.DataBind();
		}	

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent attaches the click and Load handlers during Init, before the
			// page raises Load.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			
			cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			lnkExit.Click += new System.EventHandler(this.lnkExit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			string strSql="";
			if(ts.IsNull(Request.QueryString["id"],"").ToString()!="")
			{

				// Example: with txtPass empty the SET list ends at status and passwd is left
				// unchanged. With "abc" the list gains ",passwd='abc'".
				strSql="update sys_user set ssyx='"+this.drodw.SelectedValue.Replace("'","''")+"',username='"+this.txtxm.Text.Replace("'","''")+"',status='"+this.StatusRadioList.SelectedValue.Replace("'","''")+"'"+(this.txtPass.Text==""?"":",passwd='"+this.txtPass.Text.Replace("'","''")+"'")+" where userid='"+ts.IsNull(Request.QueryString["id"],"").ToString().Replace("'","''")+"'";
				GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text,strSql);
				// Changes an existing membership row only. A user with no row gains none from this
				// statement.
				GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text,"update t_comm_useringroup set groupcode='"+this.GroupDropDown.SelectedValue.Replace("'","''")+"'where userid='"+ts.IsNull(Request.QueryString["id"],"").ToString().Replace("'","''")+"'");
			}
			else
			{
				// role is always written as an empty string.
				strSql="insert into sys_user(userid,username,passwd,ssyx,role,status) values('"+this.txtyhh.Text.ToString().Replace("'","''")+"','"+this.txtxm.Text.ToString().Replace("'","''")+"','"+this.txtPass.Text.ToString().Replace("'","''")+"','"+this.drodw.SelectedValue.Replace("'","''")+"','','"+this.StatusRadioList.SelectedValue.Replace("'","''")+"')";
				// Checks for an existing user number before the insert built above is run.
				System.Data.DataTable dt= GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"SELECT userid FROM sys_user WHERE userid='"+txtyhh.Text.Replace("'","''")+"'").Tables[0];
				if(dt.Rows.Count>0)
				{
					// Returns without redirecting, so the form keeps its entries and the alert
					// script is written into the response.
					Response.Write("<script language=javascript>alert('用户号不能重复，请重新输入!');</script>");
					return;
				}

				GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text,strSql);
				// One batch deletes any membership rows for this user number and then adds one
				// row, leaving the new user with a single membership for the chosen group.
				GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text,"delete from t_comm_useringroup where userid='"+txtyhh.Text.Replace("'","''")+"' insert into t_comm_useringroup (userid,groupcode)values('"+txtyhh.Text.Replace("'","''")+"','"+GroupDropDown.SelectedValue.Replace("'","''")+"')");
			}
			// Reached after either branch has saved.
			Response.Redirect("sys_userManager1.aspx");	
		}
	
		private void lnkExit_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("sys_userManager1.aspx");
		}
	}
}
