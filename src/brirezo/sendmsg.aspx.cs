/*
 * Creates or edits a row in message and its recipient rows in message_jsr. On first load, an id in
 * the query string is copied to txtid, and BindData fills the title, the content and the fw
 * choice. When fw is "2", BindData also loads recipient ids from message_jsr and their names from
 * sys_user and xj. cmdAdd_Click updates the message when txtid holds an id, or else inserts a new
 * one and keeps its identity; it then writes recipient rows and redirects to msglist.aspx.
 * txtempid1 carries comma-separated recipient ids and txtname1 their names.
 */
#region Using Directives
using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Nsoft.Common;

#endregion

using GmisData;

namespace Gmis.brirezo
{
	/// <summary>
	/// Page for composing and editing a system message.
	/// </summary>
	public class sendmsg : PageBase
	{
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.RequiredFieldValidator ReqName;
		protected System.Web.UI.WebControls.RadioButtonList ServiceTypeList;
		protected System.Web.UI.WebControls.Button SelectUserButton;
		/// <summary>
		/// Holds the message id. An empty value makes cmdAdd insert a new message, and a non-empty
		/// one makes it update.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtid;
		protected new System.Web.UI.WebControls.TextBox Title;
		protected System.Web.UI.WebControls.TextBox Content;
		protected System.Web.UI.WebControls.TextBox Recipients;
		/// <summary>
		/// Comma-separated recipient ids, for example "5,7", filled by BindData or on the client
		/// side.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtempid1;
		protected System.Web.UI.WebControls.TextBox txtname1;
		protected System.Web.UI.WebControls.Button selemp;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit DeadlineBox;


		//===================================
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!this.Page.IsPostBack)
			{
				//========================
				if(ts.IsNull(this.Request.QueryString["id"],"").ToString()!="")
				{
					txtid.Text=ts.IsNull(this.Request.QueryString["id"],"").ToString();
					BindData();
				}
				// The button calls the client-side function selemp1() in the browser.
				SelectUserButton.Attributes.Add("onclick","selemp1();");
			}
		}

		private void BindData()
		{
			// The id is read from the query string again, not from txtid. If no row matches,
			// Rows[0] throws.
			DataSet ds =  SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from message where id=@id",new SqlParameter[]{new SqlParameter("@id",ts.IsNull(this.Request.QueryString["id"],"").ToString())});
			txtid.Text = ds.Tables[0].Rows[0]["id"].ToString();
			Title.Text  = ds.Tables[0].Rows[0]["bt"].ToString();
			Content.Text  = ds.Tables[0].Rows[0]["nr"].ToString();
			ServiceTypeList.SelectedValue = ds.Tables[0].Rows[0]["fw"].ToString();
			// Called with null arguments to enable or disable SelectUserButton for the loaded fw
			// value; the handler ignores its arguments.
			tdyhfw_SelectedIndexChanged(null,null);
			if(ds.Tables[0].Rows[0]["fw"].ToString() == "2")
			{
				DataSet ds1 =  SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from message_jsr where msgid=@msgid",new SqlParameter[]{new SqlParameter("@msgid",txtid.Text)});
				
				// Each recipient id is looked up in both sys_user and xj, and a name is appended
				// for each table that has it. An id found in both adds two names and one found in
				// neither adds none, so txtname1 need not line up one-to-one with txtempid1.
				foreach (DataRow dr in ds1.Tables[0].Rows )
				{
					txtempid1.Text=txtempid1.Text+dr["jsr"].ToString()+",";
					string str = "select * from sys_user where userid=@userid";
					DataSet ds2 =  SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,str,new SqlParameter[]{new SqlParameter("@userid",dr["jsr"].ToString())});
					if(ds2.Tables[0].Rows.Count!=0)
					{
						txtname1.Text=txtname1.Text+ds2.Tables[0].Rows[0]["username"].ToString()+",";
					}
					string str1 = "select * from xj where xh=@xh";
					DataSet ds3 =  SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,str1,new SqlParameter[]{new SqlParameter("@xh",dr["jsr"].ToString())});
					if(ds3.Tables[0].Rows.Count!=0)
					{
						txtname1.Text=txtname1.Text+ds3.Tables[0].Rows[0]["xm"].ToString()+",";
					}
				}
				// Drops the trailing comma, so "5,7," becomes "5,7".
				if(txtempid1.Text.Length>0)
				{
					txtempid1.Text = txtempid1.Text.Substring(0,txtempid1.Text.Length-1);
					if(txtname1.Text.Length>0)
						txtname1.Text = txtname1.Text.Substring(0,txtname1.Text.Length-1);
				}
				Recipients.Text = txtname1.Text;
			}
		}
		


		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.ServiceTypeList.SelectedIndexChanged += new System.EventHandler(this.tdyhfw_SelectedIndexChanged);
			this.selemp.Click += new System.EventHandler(this.selemp_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			if(this.txtid.Text.Length>0)
			{
				string str="";
				str = "update message set bt=@bt,nr=@nr,fw=@fw where id=@id";
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,str,new SqlParameter[]{new SqlParameter("@bt",this.Title.Text),new SqlParameter("@nr",this.Content.Text),new SqlParameter("@fw",this.ServiceTypeList.SelectedValue),new SqlParameter("@id",this.txtid.Text)});
				// Recipient rows are replaced only when fw is "2" and Recipients is not empty.
				// Existing message_jsr rows for the message are deleted first, then one row per id
				// is inserted with ckbz '0'.
				if(this.ServiceTypeList.SelectedValue=="2" && this.Recipients.Text!="")
				{
					str = "delete from message_jsr where  msgid=@msgid";
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,str,new SqlParameter[]{new SqlParameter("@msgid",this.txtid.Text)});
					if(this.txtempid1.Text!="")
						if (this.txtempid1.Text.IndexOf(",")!=-1)
					{
						// The else pairs with the inner IndexOf test, so an empty txtempid1
						// inserts nothing. "5,7" gives two inserts, and a single id such as "5"
						// takes the else branch and inserts one row.
						for(int i=0;i<this.txtempid1.Text.Split(',').Length;i++)
						{
							str = "insert into message_jsr(msgid,jsr,ckbz) values(@msgid,@jsr,'0')";
							SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,str,new SqlParameter[]{new SqlParameter("@msgid",this.txtid.Text),new SqlParameter("@jsr",this.txtempid1.Text.Split(',')[i].ToString())});
						}
					}
					else
					{
						str = "insert into message_jsr(msgid,jsr,ckbz) values(@msgid,@jsr,'0')";
						SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,str,new SqlParameter[]{new SqlParameter("@msgid",this.txtid.Text),new SqlParameter("@jsr",this.txtempid1.Text)});
					}
				}
			}
			else
			{
				// fssj is DateTime.Now as a string in the server's culture, and fsr comes from the
				// Gmis_LoginUserId session value, which throws here if it is absent.
				string str = "insert into message (bt,nr,fssj,fsr,lb,scbz,fw) values(@bt,@nr,@fssj,@fsr,'1','0',@fw); select scope_identity() as id";
				// The new message id is the identity generated by this insert, returned in the
				// same batch.
				DataSet ds = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,str,new SqlParameter[]{new SqlParameter("@bt",this.Title.Text),new SqlParameter("@nr",this.Content.Text),new SqlParameter("@fssj",System.DateTime.Now.ToString()),new SqlParameter("@fsr",this.Session["Gmis_LoginUserId"].ToString()),new SqlParameter("@fw",this.ServiceTypeList.SelectedValue)});
				this.txtid.Text = ds.Tables[0].Rows[0]["id"].ToString();
				// Recipient rows are written only for fw "2" with a non-empty txtempid1, using the
				// same split as in the update path and the id just returned.
				if(this.ServiceTypeList.SelectedValue=="2" && this.txtempid1.Text!="" && this.txtempid1.Text!="")
					if (this.txtempid1.Text.IndexOf(",")!=-1)
				{
					for(int i=0;i<this.txtempid1.Text.Split(',').Length;i++)
					{
						str = "insert into message_jsr(msgid,jsr,ckbz) values(@msgid,@jsr,'0')";
						SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,str,new SqlParameter[]{new SqlParameter("@msgid",this.txtid.Text),new SqlParameter("@jsr",this.txtempid1.Text.Split(',')[i].ToString())});
					}
				}
				else
				{
					str = "insert into message_jsr(msgid,jsr,ckbz) values(@msgid,@jsr,'0')";
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,str,new SqlParameter[]{new SqlParameter("@msgid",this.txtid.Text),new SqlParameter("@jsr",this.txtempid1.Text)});
				}
			}
			// Both the update and the insert path end here, so the page never shows again after a
			// save.
			this.Response.Redirect("msglist.aspx");
		}

		private void tdyhfw_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Only the second list item, index 1, enables the recipient picker button.
			SelectUserButton.Enabled = (ServiceTypeList.SelectedIndex ==1);
		}

		private void selemp_Click(object sender, System.EventArgs e)
		{
			// Copies the names gathered in txtname1 into the visible Recipients box.
			Recipients.Text = txtname1.Text;
		}
	}
}
