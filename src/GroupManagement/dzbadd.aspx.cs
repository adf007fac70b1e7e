/*
 * Creates or edits one dt_dzbxx row. When an id query value is present, Page_Load loads that row
 * into the fields and locks zbdm, and cmdAdd_Click updates the row by zbdm. Without an id it
 * inserts a new row instead. The save runs in its own transaction and returns to dzblist.aspx, and
 * any error is shown as an alert.
 */
namespace Gmis.GroupManagement
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Nsoft.Common;

	public class GroupEdit : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.CheckBoxList chkxslb;
		protected System.Web.UI.WebControls.RequiredFieldValidator ReqName;
		protected System.Web.UI.WebControls.TextBox txtdzbdm;
		protected System.Web.UI.WebControls.TextBox txtdzbmc;
		protected System.Web.UI.WebControls.DropDownList drpzbsj;
		protected System.Web.UI.WebControls.TextBox txtsshy;
		protected System.Web.UI.WebControls.TextBox txtdwsx;
		protected System.Web.UI.WebControls.TextBox txtbz;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
		protected System.Web.UI.WebControls.ValidationSummary valSum;
		protected System.Web.UI.WebControls.TextBox txtzyfl;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{	
				// The list must be filled before the row is loaded, because SetDrpValue selects
				// the stored zbsjid among its items.
				this.BindDrop();
				// ts.IsNull maps a missing id to "", which counts as add mode both here and in
				// cmdAdd_Click.
				if(ts.IsNull(Request.QueryString["id"],"").ToString()!="")
				{
					PageCtrl.EnterCtrl(this,ts.IsNull(Request.QueryString["Action"],"").ToString());
					DataTable dt = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from dt_dzbxx where zbdm='" + ts.IsNull(Request.QueryString["id"],"").ToString().Replace("'","''") + "'").Tables[0];
					if(dt.Rows.Count>0)
					{
						this.txtdzbdm.Text=dt.Rows[0]["zbdm"].ToString();
						// zbdm cannot be edited, because the UPDATE finds the row by this field's
						// text.
						this.txtdzbdm.Enabled = false;

						this.txtdzbmc.Text=dt.Rows[0]["zbmc"].ToString();
						PageCtrl.SetDrpValue(this.drpzbsj,dt.Rows[0]["zbsjid"].ToString());
						this.txtsshy.Text=dt.Rows[0]["sshy"].ToString();
						this.txtdwsx.Text=dt.Rows[0]["dwsx"].ToString();
						this.txtzyfl.Text=dt.Rows[0]["zyfl"].ToString();
						
						this.txtbz.Text=dt.Rows[0]["bz"].ToString();
						
					}
				}
			}
		}
		private void BindDrop()
		{
			// Only users of group 'dzb' can be chosen, and the chosen userid is stored as zbsjid.
			drpzbsj.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select userid,username from sys_user where userid in(select userid from t_comm_useringroup where groupcode='dzb')").Tables[0].DefaultView;
			drpzbsj.DataTextField = "username";
			drpzbsj.DataValueField = "userid";
			drpzbsj.DataBind();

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
		
		private void InitializeComponent()
		{    
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion


		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			string strsql="";
			try
			{
				if(ts.IsNull(Request.QueryString["id"],"").ToString()=="")
				{				
					// The INSERT names no columns, so the table's columns must run zbdm, zbmc,
					// zbsjid, sshy, dwsx, zyfl, bz, matching the fields the UPDATE sets. Only zbdm
					// is trimmed.
					strsql = "INSERT INTO dt_dzbxx select '" + txtdzbdm.Text.Trim().Replace("'","''") + "','" + txtdzbmc.Text.Replace("'","''") + "','" + this.drpzbsj.SelectedValue.Replace("'","''") + "','" + txtsshy.Text.Replace("'","''") + "','" + txtdwsx.Text.Replace("'","''") + "','" + txtzyfl.Text.Replace("'","''") + "','" + txtbz.Text.Replace("'","''") + 
								"'" ;
				}
				else
				{
					strsql = "UPDATE dt_dzbxx SET zbmc='" + txtdzbmc.Text.Replace("'","''") + "',zbsjid='" + this.drpzbsj.SelectedValue.Replace("'","''") + "',sshy='" + txtsshy.Text.Replace("'","''") + "',dwsx='" + txtdwsx.Text.Replace("'","''") + "',zyfl='" + txtzyfl.Text.Replace("'","''") + "',bz='" + txtbz.Text.Replace("'","''") +"' where zbdm='" + txtdzbdm.Text.Replace("'","''") + "' " ;
						
				}


				System.Data.SqlClient.SqlConnection conn;
				System.Data.SqlClient.SqlTransaction trans;
				conn = new System.Data.SqlClient.SqlConnection(GmisData.DbConfig.GetSetting());
				conn.Open();
				// A failed statement is rolled back and rethrown to the outer catch, and the
				// connection is closed in every case.
				trans = conn.BeginTransaction();

				try
				{
					GmisData.SqlData.ExecuteNonQuery(trans,CommandType.Text,strsql);
					trans.Commit();

				}
				catch
				{
					trans.Rollback();
					throw;
				}
				finally
				{
					conn.Close();
				}

				// The page moves back to the list only after the commit succeeds.
				Response.Redirect("dzblist.aspx");
			}
			catch(Exception odbcE)
			{
                // The exception message is passed through ts.StringToAlert before it is put into
                // the alert script.
                Response.Write("<script language=javascript>alert('保存出错!" + ts.StringToAlert(odbcE.Message) + "');</script>");
			}

		}

	}
}
