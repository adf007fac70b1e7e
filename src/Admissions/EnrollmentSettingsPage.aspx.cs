/*
 * Edits and saves one row of enrollment settings in zs_bszsbmsz1, with extra columns chosen by the
 * xxdm value read from syspara. On the first request Page_Load hides the optional rows, shows the
 * four reserve rows when xxdm is 10288 or the notice row when it is 10300, and fills the form from
 * a two-statement batch. btnSave_Click calls BindData, which replaces the table's contents with a
 * single row built from the form. Both paths pick their column set from the shared snum table, so
 * the load and save branches must stay in step.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using System.Data;
using Belbedor.Common;

namespace Gmis.Admissions
{
	public class EnrollmentSettingsPage : PageBase
	{
		#region Web 窗体设计器生成的代码
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.Label xxmc;
		protected System.Web.UI.WebControls.DropDownList EntryTypeList;
		protected System.Web.UI.WebControls.TextBox YearText;
		protected System.Web.UI.WebControls.ValidationSummary valSum;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator1;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit StartDateEdit;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit EndDateEdit;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit EditDateEdit;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator3;
		protected System.Web.UI.WebControls.LinkButton btnSave;
		protected System.Web.UI.HtmlControls.HtmlTableRow ReserveInfoRow1;
		protected System.Web.UI.HtmlControls.HtmlTableRow ReserveInfoRow2;
		protected System.Web.UI.HtmlControls.HtmlTableRow ReserveInfoRow3;
		protected System.Web.UI.HtmlControls.HtmlTableRow ReserveInfoRow4;
		protected HTMLEditor txtnr;
		protected System.Web.UI.WebControls.TextBox ReserveInfoText1;
		protected System.Web.UI.WebControls.TextBox ReserveInfoText2;
		protected System.Web.UI.WebControls.TextBox ReserveInfoText3;
		protected System.Web.UI.WebControls.TextBox ReserveInfoText4;
		protected System.Web.UI.HtmlControls.HtmlTableRow NoticeRow;
		protected FreeTextBoxControls.FreeTextBox txtnotice;
		/// <summary>
		/// Runs as a field initializer, so the query executes every time the page object is built,
		/// postbacks included; every reader uses Rows[0], so syspara must hold at least one row.
		/// </summary>
		DataTable snum=SqlData.ExecuteDataset( DbConfig.GetSetting(),CommandType.Text,"select xxdm from syspara").Tables[0];
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!IsPostBack)
			{
				string year=System.DateTime.Now.ToString("yyyy");
				// Every optional row is hidden first and then switched back on by xxdm; xxdm has
				// one value, so at most one of the two groups shows.
				ReserveInfoRow1.Visible=false;
				ReserveInfoRow2.Visible=false;
				ReserveInfoRow3.Visible=false;
				ReserveInfoRow4.Visible=false;
				NoticeRow.Visible=false;
				if(snum.Rows[0]["xxdm"].ToString()=="10300")
					NoticeRow.Visible=true;
				if(snum.Rows[0]["xxdm"].ToString()=="10288")
				{
					ReserveInfoRow1.Visible=true;
					ReserveInfoRow2.Visible=true;
					ReserveInfoRow3.Visible=true;
					ReserveInfoRow4.Visible=true;
				}
				string sql="";
				// The trailing space separates this statement from the one appended next; the
				// batch returns two result sets, read below as Tables[0] and Tables[1].
				sql+="select xxmc from syspara ";
				// Each column list matches what the fill code below reads: byxx1 to byxx4 only for
				// 10288, notice only for 10300; style 120 turns the dates into 10-character
				// yyyy-mm-dd text for the date editors.
				if(snum.Rows[0]["xxdm"].ToString()=="10288")
					sql+="select zsnd,rxjj,zsjz,convert(varchar(10),wbksrq,120) wbksrq,convert(varchar(10),wbjzrq,120) wbjzrq,byxx1,byxx2,byxx3,byxx4 from zs_bszsbmsz1";
				else if (snum.Rows[0]["xxdm"].ToString()=="10300")
					sql+="select zsnd,rxjj,zsjz,notice,convert(varchar(10),wbksrq,120) wbksrq,convert(varchar(10),wbjzrq,120) wbjzrq from zs_bszsbmsz1";
				else 
					sql+="select zsnd,rxjj,zsjz,convert(varchar(10),wbksrq,120) wbksrq,convert(varchar(10),wbjzrq,120) wbjzrq from zs_bszsbmsz1";
				DataSet ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql);
				DataTable paraTable=ds.Tables[0];
				DataTable settingTable=ds.Tables[1];
				xxmc.Text=paraTable.Rows[0]["xxmc"].ToString();
				// With no settings row the controls keep their markup defaults, and only the first
				// row is ever read.
				if(settingTable.Rows.Count>0)
				{
					YearText.Text=settingTable.Rows[0]["zsnd"].ToString();
					// Marks every item whose value equals rxjj, without clearing an earlier
					// selection.
					for(int i=0;i<EntryTypeList.Items.Count;i++)
						if(EntryTypeList.Items[i].Value==settingTable.Rows[0]["rxjj"].ToString())
							EntryTypeList.Items[i].Selected=true;
					StartDateEdit.Text=settingTable.Rows[0]["wbksrq"].ToString();
					EndDateEdit.Text=settingTable.Rows[0]["wbjzrq"].ToString();
					txtnr.Text=settingTable.Rows[0]["zsjz"].ToString();
					if(snum.Rows[0]["xxdm"].ToString()=="10288")
					{
						ReserveInfoText1.Text=settingTable.Rows[0]["byxx1"].ToString();
						ReserveInfoText2.Text=settingTable.Rows[0]["byxx2"].ToString();
						ReserveInfoText3.Text=settingTable.Rows[0]["byxx3"].ToString();
						ReserveInfoText4.Text=settingTable.Rows[0]["byxx4"].ToString();
					}
					if(snum.Rows[0]["xxdm"].ToString()=="10300")
						txtnotice.Text=settingTable.Rows[0]["notice"].ToString();
				}
			}


		}

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit, so the Load and Click handlers are
			// attached before those events fire.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Doubles each single quote so the value can sit inside a '...' literal, for example
		/// O'Neil becomes O''Neil; null becomes an empty string.
		/// </summary>
		private static string SqlText(string value)
		{
			return value==null?"":value.Replace("'","''");
		}

		/// <summary>
		/// Builds one batch of delete, insert and select, so after it runs zs_bszsbmsz1 holds
		/// exactly one row; dwdm comes from a subquery on syspara and dwmc from the text in the
		/// xxmc label.
		/// </summary>
		private void BindData()
		{
			string sql="";
			if(snum.Rows[0]["xxdm"].ToString()=="10288")
			{
				// The delete has no WHERE clause, so every existing row goes before the new one is
				// inserted.
				sql+="delete from zs_bszsbmsz1 insert into zs_bszsbmsz1(wbksrq,wbjzrq,dwdm,dwmc,zsnd,rxjj,zsjz,byxx1,byxx2,byxx3,byxx4) ";
				sql+="select '"+SqlText(StartDateEdit.Text)+"','"+SqlText(EndDateEdit.Text)+"',dwdm=(select xxdm from syspara ),'"+SqlText(xxmc.Text)+"','"+SqlText(YearText.Text)+"','"+SqlText(EntryTypeList.SelectedValue)+"','"+SqlText(txtnr.Text)+"',";
				sql+="'"+SqlText(ReserveInfoText1.Text)+"','"+SqlText(ReserveInfoText2.Text)+"','"+SqlText(ReserveInfoText3.Text)+"','"+SqlText(ReserveInfoText4.Text)+"'";
			}
			else if(snum.Rows[0]["xxdm"].ToString()=="10300")
			{
				sql+="delete from zs_bszsbmsz1 insert into zs_bszsbmsz1(wbksrq,wbjzrq,dwdm,dwmc,zsnd,rxjj,zsjz,notice) ";
				sql+="select '"+SqlText(StartDateEdit.Text)+"','"+SqlText(EndDateEdit.Text)+"',dwdm=(select xxdm from syspara ),'"+SqlText(xxmc.Text)+"','"+SqlText(YearText.Text)+"','"+SqlText(EntryTypeList.SelectedValue)+"','"+SqlText(txtnr.Text)+"',";
				sql+="'"+SqlText(txtnotice.Text)+"'";
			}
			else
			{
				sql+="delete from zs_bszsbmsz1 insert into zs_bszsbmsz1(wbksrq,wbjzrq,dwdm,dwmc,zsnd,rxjj,zsjz) ";
				sql+="select '"+SqlText(StartDateEdit.Text)+"','"+SqlText(EndDateEdit.Text)+"',dwdm=(select xxdm from syspara ),'"+SqlText(xxmc.Text)+"','"+SqlText(YearText.Text)+"','"+SqlText(EntryTypeList.SelectedValue)+"','"+SqlText(txtnr.Text)+"'";
			}
			// If execution throws, the exception leaves the method and the success message is
			// never shown.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sql); 
			PageCtrl.ShowMessage(this,"设置成功！");
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			BindData();
		}
	}
}
