/*
 * Lets a user view and edit one row of settings in xj_xszckz, keyed by the xsfl value chosen in
 * drpxsfl. The settings are two dates, an on/off flag with an IP range, two text fields and a
 * second flag. The form is filled from the database on the first request and again whenever
 * drpxsfl changes. Save_Click replaces the row for that key. Chkzcfwkz controls whether the IP
 * text boxes are editable.
 */
namespace Gmis.zcgl
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using GmisData;
	using Nsoft.Common;

	/// <summary>
	/// Page for the settings row of each xsfl value; all state lives in the controls and the
	/// database row.
	/// </summary>
	public class xsxqzckz : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.CheckBox Chkzcfwkz;
		protected System.Web.UI.WebControls.CheckBox Chkqfkz;
		protected System.Web.UI.WebControls.LinkButton Save;
		protected System.Web.UI.WebControls.DropDownList drpxsfl;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtkszcsj;
		protected System.Web.UI.WebControls.TextBox TxtStartIP;
		protected System.Web.UI.WebControls.TextBox TxtEndIP;
		protected System.Web.UI.WebControls.TextBox Txtzcsm;
		protected System.Web.UI.WebControls.TextBox TxtTsxx;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtjszcsj;
		#region 页面装载
		/// <summary>
		/// Fills the form only on the first GET, for whatever drpxsfl shows initially; later
		/// changes go through drpxsfl_SelectedIndexChanged, which repeats the same field mapping,
		/// so edits to one mapping must be copied to the other.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				string sql="";
				// Style 120 cut to varchar(10) yields yyyy-mm-dd, the same text format Save_Click
				// converts back with style 120.
				sql="select convert(varchar(10),ksrq,120) ksrq,convert(varchar(10),jsrq,120) jsrq,fwxz,ip1,ip2,zcsm,zcts,qfzc";
				sql+=" from  xj_xszckz where xsfl='"+drpxsfl.SelectedValue+"'";
				DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, sql).Tables[0];
				// Only the first returned row is used; when no row exists, the else branch resets
				// the form to defaults.
				if(dt.Rows.Count>0)
				{
					txtkszcsj.Text=dt.Rows[0]["ksrq"].ToString();
					txtjszcsj.Text=dt.Rows[0]["jsrq"].ToString();
					// Only the text "1" counts as on; any other value, including a NULL that
					// ToString turns into "", unchecks the box and disables the IP fields.
					if(dt.Rows[0]["fwxz"].ToString()=="1")
					{
						Chkzcfwkz.Checked=true;
						TxtStartIP.Enabled=true;
						TxtEndIP.Enabled=true;
					}
					else
					{
						Chkzcfwkz.Checked=false;
						TxtStartIP.Enabled=false;
						TxtEndIP.Enabled=false;
					}
					TxtStartIP.Text=dt.Rows[0]["ip1"].ToString();
					TxtEndIP.Text=dt.Rows[0]["ip2"].ToString();
					Txtzcsm.Text=dt.Rows[0]["zcsm"].ToString();
					TxtTsxx.Text=dt.Rows[0]["zcts"].ToString();
					if(dt.Rows[0]["qfzc"].ToString()=="1")Chkqfkz.Checked=true;
					else Chkqfkz.Checked=false;
				}
				else
				{
					txtkszcsj.Text="";
					txtjszcsj.Text="";
					Chkzcfwkz.Checked=false;
					TxtStartIP.Enabled=false;
					TxtEndIP.Enabled=false;
					// With no stored row, Chkqfkz starts checked while Chkzcfwkz starts unchecked.
					Chkqfkz.Checked=true;
					TxtStartIP.Text="";
					TxtEndIP.Text="";
					Txtzcsm.Text="";
					TxtTsxx.Text="";
				}
			}
		}
		#endregion
		#region Web Form 设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.drpxsfl.SelectedIndexChanged += new System.EventHandler(this.drpxsfl_SelectedIndexChanged);
			this.Chkzcfwkz.CheckedChanged += new System.EventHandler(this.Chkzcfwkz_CheckedChanged);
			this.Save.Click += new System.EventHandler(this.Save_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Requires both dates, and both IP bounds when the range box is checked, before writing
		/// anything.
		/// </summary>
		private void Save_Click(object sender, System.EventArgs e)
		{
			string sql="";
			if(txtkszcsj.Text==""||txtjszcsj.Text=="")
				PageCtrl.ShowMessage(this,"注册限定时间不能为空！");				
			else
			{
				if(Chkzcfwkz.Checked)
				{
					if(TxtStartIP.Text.Trim()==""||TxtEndIP.Text.Trim()=="")
					{
						PageCtrl.ShowMessage(this,"注册IP限定范围不能为空！");
						return;
					}
				}

				// XACT_ABORT makes a runtime error roll back the whole batch, so the delete and
				// the insert take effect together and the key keeps at most one row from this
				// page.
				sql="set xact_abort on begin tran delete from xj_xszckz where xsfl=@xsfl";
				// INSERT ... SELECT has no column list, so the values are positional and must
				// follow the table's column order.
				sql+=" insert into xj_xszckz select @xsfl,"
					+"convert(datetime,@ksrq,120),"
					+"convert(datetime,@jsrq,120),";
				// When the range is off, the flag is '0' and empty IP strings are stored; @ip1 and
				// @ip2 are still passed but not referenced.
				if(Chkzcfwkz.Checked)
					sql+="'1',@ip1,@ip2,";
				else
					sql+="'0','','',";
				sql+="@zcsm,@zcts,";
				if(Chkqfkz.Checked)
					sql+="'1'";
				else
					sql+="'0'";
				sql+=" commit tran";
				// Any exception is swallowed and reported only through a generic message.
				try
				{
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text, sql,
						new SqlParameter("@xsfl",drpxsfl.SelectedValue),
						new SqlParameter("@ksrq",txtkszcsj.Text),
						new SqlParameter("@jsrq",txtjszcsj.Text),
						new SqlParameter("@ip1",TxtStartIP.Text.Trim()),
						new SqlParameter("@ip2",TxtEndIP.Text.Trim()),
						new SqlParameter("@zcsm",Txtzcsm.Text),
						new SqlParameter("@zcts",TxtTsxx.Text));
					PageCtrl.ShowMessage(this,"保存成功！");
				}
				catch
				{
					PageCtrl.ShowMessage(this,"保存出错,请于管理员联系！");
				}
			}
		}

		/// <summary>
		/// Only toggles editability; text already in the IP boxes is kept and is ignored on save
		/// while unchecked.
		/// </summary>
		private void Chkzcfwkz_CheckedChanged(object sender, System.EventArgs e)
		{
			if(Chkzcfwkz.Checked)
			{
				TxtStartIP.Enabled=true;
				TxtEndIP.Enabled=true;
			}
			else
			{
				TxtStartIP.Enabled=false;
				TxtEndIP.Enabled=false;
			}
		}

		/// <summary>
		/// Reloads the form for the newly chosen xsfl using the same rules as Page_Load.
		/// </summary>
		private void drpxsfl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string sql="";
			sql="select convert(varchar(10),ksrq,120) ksrq,convert(varchar(10),jsrq,120) jsrq,fwxz,ip1,ip2,zcsm,zcts,qfzc";
			sql+=" from  xj_xszckz where xsfl='"+drpxsfl.SelectedValue+"'";
			DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, sql).Tables[0];
			if(dt.Rows.Count>0)
			{
				txtkszcsj.Text=dt.Rows[0]["ksrq"].ToString();
				txtjszcsj.Text=dt.Rows[0]["jsrq"].ToString();
				if(dt.Rows[0]["fwxz"].ToString()=="1")
				{
					Chkzcfwkz.Checked=true;
					TxtStartIP.Enabled=true;
					TxtEndIP.Enabled=true;
				}
				else
				{
					Chkzcfwkz.Checked=false;
					TxtStartIP.Enabled=false;
					TxtEndIP.Enabled=false;
				}
				TxtStartIP.Text=dt.Rows[0]["ip1"].ToString();
				TxtEndIP.Text=dt.Rows[0]["ip2"].ToString();
				Txtzcsm.Text=dt.Rows[0]["zcsm"].ToString();
				TxtTsxx.Text=dt.Rows[0]["zcts"].ToString();
				if(dt.Rows[0]["qfzc"].ToString()=="1")Chkqfkz.Checked=true;
				else Chkqfkz.Checked=false;
			}
			else
			{
				txtkszcsj.Text="";
				txtjszcsj.Text="";
				Chkzcfwkz.Checked=false;
				TxtStartIP.Enabled=false;
				TxtEndIP.Enabled=false;
				Chkqfkz.Checked=true;
				TxtStartIP.Text="";
				TxtEndIP.Text="";
				Txtzcsm.Text="";
				TxtTsxx.Text="";
			}
		}
	}
}
