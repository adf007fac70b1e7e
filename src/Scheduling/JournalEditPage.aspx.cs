/*
 * Adds or edits one py_qkk row, with the qkdm query-string value choosing the mode. In edit mode,
 * the first load reads the row into the form and locks the code box. Saving then runs an UPDATE
 * keyed by the query string. Without qkdm, saving checks the typed code against existing codes and
 * runs an INSERT. A successful save redirects to JournalMaintenancePage.aspx, and an exception is
 * shown as a script alert.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Gmis.Scheduling
{
	public class JournalEditPage : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.RequiredFieldValidator ReqName;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
		protected System.Web.UI.WebControls.ValidationSummary valSum;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit FoundedDate;
		protected System.Web.UI.WebControls.TextBox JournalCodeBox;
		protected System.Web.UI.WebControls.TextBox JournalTitleBox;
		protected System.Web.UI.WebControls.DropDownList JournalCategoryList;
		protected System.Web.UI.WebControls.TextBox SponsorBox;
		protected System.Web.UI.WebControls.TextBox SponsorAddressBox;
		protected System.Web.UI.WebControls.TextBox txtmail;
		protected System.Web.UI.WebControls.TextBox JournalIntroBox;
		protected System.Web.UI.WebControls.TextBox RemarksBox;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!IsPostBack)
			{
				// The category list must be filled before the record's qklb can be selected in it.
				BindDrop();
				//---------------- 主信息 -----------------------
				if(ts.IsNull(Request.QueryString["qkdm"],"").ToString()!="")
				{
					// The code is the row key, and the UPDATE matches on the query-string value,
					// so the box is locked in edit mode.
					JournalCodeBox.ReadOnly=true;
					string strSql="select * from py_qkk where qkdm='"+Request.QueryString["qkdm"].ToString().Replace("'","''")+"'";
					DataSet ds=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,strSql);
					// The query-string code must exist, otherwise Rows[0] throws.
					JournalCodeBox.Text=ds.Tables[0].Rows[0]["qkdm"].ToString();
					JournalTitleBox.Text=ds.Tables[0].Rows[0]["qkmc"].ToString();
					int i;
					// The stored category is selected only if it matches one of the list values,
					// so an unknown qklb leaves the default selection.
					for(i=0;i<JournalCategoryList.Items.Count;i++)
						if(JournalCategoryList.Items[i].Value==ds.Tables[0].Rows[0]["qklb"].ToString())
							JournalCategoryList.SelectedValue=ds.Tables[0].Rows[0]["qklb"].ToString();
					SponsorBox.Text=ds.Tables[0].Rows[0]["zbdw"].ToString();
					SponsorAddressBox.Text=ds.Tables[0].Rows[0]["dz"].ToString();
					txtmail.Text=ds.Tables[0].Rows[0]["email"].ToString();
					JournalIntroBox.Text=ds.Tables[0].Rows[0]["qkjj"].ToString();
					RemarksBox.Text=ds.Tables[0].Rows[0]["bz"].ToString();
				}//-----------------------------------------------
			}
		}

		private void BindDrop()
		{
			//期刊栏目名
			JournalCategoryList.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from dm_qklbm");
			JournalCategoryList.DataTextField="dmmc";
			JournalCategoryList.DataValueField="dm";
			JournalCategoryList.DataBind();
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

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			int i=0;
			string strSql="";
			try
			{
				if(ts.IsNull(Request.QueryString["qkdm"],"").ToString()=="")
				{
					DataSet dtSet=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,
						"select qkdm from py_qkk");
					// Codes are compared as exact C# strings, so a code differing only in case or
					// surrounding spaces is not seen as a duplicate.
					for(i=0;i<dtSet.Tables[0].Rows.Count;i++)
						if(dtSet.Tables[0].Rows[i]["qkdm"].ToString()==JournalCodeBox.Text)
						{
							PageCtrl.ShowMessage(this,"此期刊号已存在!");
							return;
						}
					// The INSERT has no column list, so it relies on py_qkk having exactly these
					// eight columns in this order: code, title, category, sponsor, address, email,
					// intro, remarks.
					strSql=strSql+"Insert Into py_qkk select '"+JournalCodeBox.Text.Replace("'","''")+"','"
						+JournalTitleBox.Text.Replace("'","''")+"','"+JournalCategoryList.SelectedValue.ToString().Replace("'","''")+"','"
						+SponsorBox.Text.Replace("'","''")+"',";
					strSql=strSql+"'"+SponsorAddressBox.Text.Replace("'","''")+"','"+txtmail.Text.Replace("'","''")+"','"+JournalIntroBox.Text.Replace("'","''")+"','"+RemarksBox.Text.Replace("'","''")+"'";
				}
				else
				{
					strSql=strSql+"Update py_qkk set qkmc='"+JournalTitleBox.Text.Replace("'","''")+"',qklb='"+JournalCategoryList.SelectedValue.ToString().Replace("'","''")+"',";
					strSql=strSql+"zbdw='"+SponsorBox.Text.Replace("'","''")+"',dz='"+SponsorAddressBox.Text.Replace("'","''")+"',email='"+txtmail.Text.Replace("'","''")+"',qkjj='"+JournalIntroBox.Text.Replace("'","''")+"',bz='"+RemarksBox.Text.Replace("'","''")+"'";
					strSql=strSql+"where qkdm='"+Request.QueryString["qkdm"].ToString().Replace("'","''")+"'";	
				}
				GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text,strSql);
				Response.Redirect("JournalMaintenancePage.aspx");
			}
			catch(Exception ee)
			{
				// The exception message passes through ts.StringToAlert before it is placed in the
				// alert script.
				Response.Write ("<script language=javascript>alert('保存出错!"+ts.StringToAlert(ee.Message)+"');</script>");
			}
		}

	}
}
