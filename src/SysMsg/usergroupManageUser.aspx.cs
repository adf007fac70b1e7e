/*
 * Edits which sys_user rows belong to one group in t_comm_useringroup. On first load, the group
 * named by the id query value is read, and the users outside and inside it fill two HtmlSelect
 * lists. The four move buttons shift items between the lists on the server, then enable or disable
 * themselves through msel_MoveItems. Nothing is stored until cmdAdd_Click, which replaces the
 * group's membership with the contents of msel_SelectTo0.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData; 
using LogicLayer;
using System.Data.SqlClient;

namespace Gmis.SysMsg
{
	public class usergroupManageUser : PageBase
	{
		protected System.Web.UI.WebControls.Label lbgroupcode;
		protected System.Web.UI.WebControls.Label lbgroupdesc;
		protected System.Web.UI.WebControls.TextBox groupID;
		protected System.Web.UI.HtmlControls.HtmlSelect msel_SelectFrom0;
		protected System.Web.UI.HtmlControls.HtmlSelect msel_SelectTo0;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.HtmlControls.HtmlButton msel_AddAll0;
		protected System.Web.UI.HtmlControls.HtmlButton msel_Remove0;
		protected System.Web.UI.HtmlControls.HtmlButton msel_RemoveAll0;
		protected System.Web.UI.HtmlControls.HtmlButton msel_Add0;
		t_comm_usergroup t_comm_usergroup1=new t_comm_usergroup();
		private void Page_Load(object sender, System.EventArgs e)
		{

			if(!Page.IsPostBack)
			{

				// A missing id falls back to "0". The two queries below split sys_user into
				// non-members and members, each shown as "userid_username".
				t_comm_usergroupDetails usergroup=t_comm_usergroup1.GetDetails(ts.IsNull(Request.QueryString["id"],"0").ToString());
				lbgroupdesc.Text=usergroup.groupdesc;
				lbgroupcode.Text=usergroup.groupcode;
				groupID.Text=usergroup.groupcode;
				
				string fromsql=" select userid,userid+'_'+username username from sys_user where userid not in "+
							   "(select userid from t_comm_useringroup" 
							   +" where groupcode=@groupcode )";
				fromsql=fromsql+" order by userid";
				DataTable dtfrom = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,fromsql,new SqlParameter("@groupcode",ts.IsStringEmpty(usergroup.groupcode,"0"))).Tables[0];
				msel_SelectFrom0.DataSource = dtfrom.DefaultView;
				msel_SelectFrom0.DataBind();


				string tosql="  select userid,userid+'_'+username username from sys_user where userid "+
						" in (select userid from t_comm_useringroup" 
						+" where groupcode=@groupcode)";
				tosql=tosql+" order by userid";
				DataTable dtto = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,tosql,new SqlParameter("@groupcode",ts.IsStringEmpty(usergroup.groupcode,"0"))).Tables[0];
				msel_SelectTo0.DataSource = dtto.DefaultView;
				msel_SelectTo0.DataBind();
				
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
			this.msel_Add0.ServerClick += new System.EventHandler(this.msel_Add0_ServerClick);
			this.msel_AddAll0.ServerClick += new System.EventHandler(this.msel_AddAll0_ServerClick);
			this.msel_Remove0.ServerClick += new System.EventHandler(this.msel_Remove0_ServerClick);
			this.msel_RemoveAll0.ServerClick += new System.EventHandler(this.msel_RemoveAll0_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			// Member ids are joined with commas, for example "u1,u2", and split again after the
			// old rows are deleted.
			string rightid="";
			string groupcode=lbgroupcode.Text;
			for(int i=0;i<msel_SelectTo0.Items.Count;i++)
			{
				if(rightid=="")
				   rightid=msel_SelectTo0.Items[i].Value;
				else
					rightid=rightid+","+msel_SelectTo0.Items[i].Value;
			}

			if(rightid!="" || groupcode!="")
			{

				string sqldelall="delete t_comm_useringroup where groupcode=@groupcode;";
				// Membership is replaced, not merged: every row for the group is removed before
				// any insert.
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sqldelall, new SqlParameter("@groupcode",groupcode));

				try
				{
					// With no members, the split yields one empty string, and the "1=2" clause
					// makes that single insert add nothing, leaving the group empty. Any other id
					// is inserted only if it exists in sys_user.
					string[] record=rightid.Split(',');
					for( int i=0;i<record.Length;i++)
					{
						sqldelall="insert into t_comm_useringroup (userid,groupcode) select userid,@groupcode from sys_user where 1=1";
						if(rightid!="")
							sqldelall=sqldelall+" and userid=@userid";
						else
							sqldelall=sqldelall+ " and 1=2";
						SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sqldelall, new SqlParameter("@groupcode",groupcode), new SqlParameter("@userid",record[i]));
					}
					Response.Redirect("usergrouplist.aspx");
				}
				catch(Exception ex)
				{
				  PageCtrl.ShowMessage(this,"保存出错!"+ex.Message);
				}
			 }
		}
        
		#region 目录向下移动
		private void msel_Add0_ServerClick(object sender, System.EventArgs e)
		{
			int modcount;
			
			modcount = msel_SelectFrom0.Items.Count;
			// Two passes are needed because removing items inside this loop would shift the
			// indices. The second pass removes selected items using the offset k. For A
			// (selected), B, C (selected): j=0 removes A, j=1 checks index 0 (B), and j=2 checks
			// index 1 (C) and removes it.
			for(int i=0;i<msel_SelectFrom0.Items.Count;i++)
			{
				if(msel_SelectFrom0.Items[i].Selected)
					msel_SelectTo0.Items.Add(msel_SelectFrom0.Items[i]);
			}

			for (int j=0,k=0;j<modcount;j++)
			{
				if(msel_SelectFrom0.Items[j-k].Selected)
				{
					msel_SelectFrom0.Items.Remove(msel_SelectFrom0.Items[j-k]);
					k++;
				}
			}				

			

			msel_MoveItems();
		}
		#endregion

		#region 目录向上移动
		private void msel_AddAll0_ServerClick(object sender, System.EventArgs e)
		{
			int modcount;			
			modcount = msel_SelectFrom0.Items.Count;
			// Every item is copied across first; removing index 0 as many times as the list held
			// then empties it.
			for(int i=0;i<msel_SelectFrom0.Items.Count;i++)
			{
				msel_SelectTo0.Items.Add(msel_SelectFrom0.Items[i]);
			}				
			for (int j=0;j<modcount;j++)
			{
				msel_SelectFrom0.Items.RemoveAt(0);
			}
			msel_MoveItems();
		}
        #endregion
		
		#region 目录向下移动
		private void msel_Remove0_ServerClick(object sender, System.EventArgs e)
		{
			int modcount;
			
			modcount = msel_SelectTo0.Items.Count;
			// Same two-pass move as msel_Add0_ServerClick, from msel_SelectTo0 back to
			// msel_SelectFrom0.
			for(int i=0;i<msel_SelectTo0.Items.Count;i++)
			{
				if(msel_SelectTo0.Items[i].Selected)
					msel_SelectFrom0.Items.Add(msel_SelectTo0.Items[i]);
			}

			for (int j=0,k=0;j<modcount;j++)
			{
				if(msel_SelectTo0.Items[j-k].Selected)
				{
					msel_SelectTo0.Items.Remove(msel_SelectTo0.Items[j-k]);
					k++;
				}
			}				

			msel_MoveItems();
		}
		#endregion

		#region 目录向上移动
		private void msel_RemoveAll0_ServerClick(object sender, System.EventArgs e)
		{
			int modcount;			
			modcount = msel_SelectTo0.Items.Count;
			for(int i=0;i<msel_SelectTo0.Items.Count;i++)
			{
				msel_SelectFrom0.Items.Add(msel_SelectTo0.Items[i]);
			}				
			for (int j=0;j<modcount;j++)
			{
				msel_SelectTo0.Items.RemoveAt(0);
			}
			msel_MoveItems();
		}
		/// <summary>
		/// Each button pair is disabled when its source list is empty: Add and AddAll follow
		/// msel_SelectFrom0, and Remove and RemoveAll follow msel_SelectTo0.
		/// </summary>
		void msel_MoveItems()
		{
			if (msel_SelectFrom0.Items.Count == 0)
			{
				msel_AddAll0.Disabled = true;
				msel_Add0.Disabled = true;
			}
			else
			{
				msel_AddAll0.Disabled = false;
				msel_Add0.Disabled = false;
			}

			if (msel_SelectTo0.Items.Count == 0)
			{
				msel_Remove0.Disabled = true;
				msel_RemoveAll0.Disabled = true;
			}
			else
			{
				msel_Remove0.Disabled = false;
				msel_RemoveAll0.Disabled = false;
			}
		}
		#endregion

	}
}
