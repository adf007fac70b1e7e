/*
 * Form for a single row of xg_xscyglb. When the studentid query value is non-empty it is used as
 * the row id: the first request fills the text boxes from that row, and saving updates the row.
 * Without that value, saving inserts a new row. Saving needs a non-blank name and runs one
 * statement in a transaction on its own connection. It commits and redirects to xscygl.aspx on
 * success, and rolls back and shows the exception message on failure.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Gmis;
using GmisData;
using System.Data.SqlClient;
using Nsoft.Common;


namespace Gmis.xggl
{
	public class xscyglInfo : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.TextBox TypeBox;
		protected System.Web.UI.WebControls.TextBox ContactMethodBox;
		protected System.Web.UI.WebControls.TextBox ContactNameBox;
		protected System.Web.UI.WebControls.TextBox MemberCountBox;
		protected System.Web.UI.WebControls.TextBox RegisterPlaceBox;
		protected System.Web.UI.WebControls.TextBox TeamNameBox;
		protected System.Web.UI.WebControls.TextBox LeaderNameBox;
		protected System.Web.UI.WebControls.TextBox SupervisorDeptBox;
		protected System.Web.UI.WebControls.TextBox ContactPhoneBox;
		protected System.Web.UI.WebControls.TextBox AdvisorBox;
		protected System.Web.UI.WebControls.TextBox RegisterFundBox;
		protected System.Web.UI.WebControls.TextBox RemarkBox;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit FoundedDateBox;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack &&ts.IsNull(Request.QueryString["studentid"],"").ToString()!="")
			{
				// In edit mode the name box is disabled, so the name cannot be changed while the
				// other fields are updated.
				TeamNameBox.Enabled=false;
				string sqlstr="";
				sqlstr +="select tdgsmc,lx,fzrxm,lxfs,gkyxbm,lxrxm,lxdh,cjsj,zdjs,rs,zczj,zcd,bz from xg_xscyglb where [id]=@id";
				DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sqlstr,
					new SqlParameter("@id", Request.QueryString["studentid"].ToString())).Tables[0];
				// If no row matches the id, the boxes stay empty, and a later save still takes the
				// update path and changes zero rows.
				if (dt.Rows.Count>0)
				{
					TeamNameBox.Text=dt.Rows[0]["tdgsmc"].ToString();
					TypeBox.Text=dt.Rows[0]["lx"].ToString();
					LeaderNameBox.Text=dt.Rows[0]["fzrxm"].ToString();
					ContactMethodBox.Text=dt.Rows[0]["lxfs"].ToString();
					SupervisorDeptBox.Text=dt.Rows[0]["gkyxbm"].ToString();
					ContactNameBox.Text=dt.Rows[0]["lxrxm"].ToString();
					ContactPhoneBox.Text=dt.Rows[0]["lxdh"].ToString();
					FoundedDateBox.Text=dt.Rows[0]["cjsj"].ToString();
					AdvisorBox.Text=dt.Rows[0]["zdjs"].ToString();
					MemberCountBox.Text=dt.Rows[0]["rs"].ToString();
					RegisterFundBox.Text=dt.Rows[0]["zczj"].ToString();
					RegisterPlaceBox.Text=dt.Rows[0]["zcd"].ToString();
					RemarkBox.Text=dt.Rows[0]["bz"].ToString();
				}
			}
		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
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
			//保存
			if (TeamNameBox.Text.Trim().ToString() == "")
				PageCtrl.ShowMessage(this,"团队(公司)名称不能为空！");
			else
			{
				SqlConnection Conn=new SqlConnection(DbConfig.GetSetting());
				Conn.Open();
				// Commit or rollback happens in the try block below, and the finally block closes
				// the connection in both cases.
				SqlTransaction Trans=Conn.BeginTransaction();
				string sqlstr="";
				// Same test as Page_Load: a non-empty studentid selects the update, otherwise a
				// new row is inserted.
				if (ts.IsNull(Request.QueryString["studentid"],"").ToString()!="")
				{
					//修改操作
					sqlstr=sqlstr+"update xg_xscyglb set tdgsmc=@tdgsmc,lx=@lx," + 
						"fzrxm=@fzrxm,";
					sqlstr=sqlstr+"lxfs=@lxfs,gkyxbm=@gkyxbm,lxrxm=@lxrxm," + 
						"lxdh=@lxdh,";
					sqlstr=sqlstr+"cjsj=@cjsj,zdjs=@zdjs,rs=@rs," + 
						"zczj=@zczj,";
					sqlstr=sqlstr+"zcd=@zcd,bz=@bz where [id]=@id";
				}
				else
				{
					//添加操作
					sqlstr=sqlstr+"insert into xg_xscyglb(tdgsmc,lx,fzrxm,lxfs,gkyxbm,lxrxm,lxdh,cjsj,zdjs,rs,zczj,zcd,bz) ";
					// INSERT with SELECT of parameters adds exactly one row; the column list above
					// fixes which parameter fills which column.
					sqlstr=sqlstr+"select @tdgsmc,@lx,@fzrxm,";
					sqlstr=sqlstr+"@lxfs,@gkyxbm,@lxrxm,@lxdh,";
					sqlstr=sqlstr+"@cjsj,@zdjs,@rs,@zczj,";
					sqlstr=sqlstr+"@zcd,@bz";
				}
				// Both statements share this list, and @id is referenced only by the update. Every
				// value is trimmed box text, so numeric and date columns receive strings; a value
				// the server cannot convert makes the statement fail and ends in the catch block.
				SqlParameter[] parms = new SqlParameter[]
				{
					new SqlParameter("@tdgsmc", TeamNameBox.Text.Trim()),
					new SqlParameter("@lx", TypeBox.Text.Trim()),
					new SqlParameter("@fzrxm", LeaderNameBox.Text.Trim()),
					new SqlParameter("@lxfs", ContactMethodBox.Text.Trim()),
					new SqlParameter("@gkyxbm", SupervisorDeptBox.Text.Trim()),
					new SqlParameter("@lxrxm", ContactNameBox.Text.Trim()),
					new SqlParameter("@lxdh", ContactPhoneBox.Text.Trim()),
					new SqlParameter("@cjsj", FoundedDateBox.Text.Trim()),
					new SqlParameter("@zdjs", AdvisorBox.Text.Trim()),
					new SqlParameter("@rs", MemberCountBox.Text.Trim()),
					new SqlParameter("@zczj", RegisterFundBox.Text.Trim()),
					new SqlParameter("@zcd", RegisterPlaceBox.Text.Trim()),
					new SqlParameter("@bz", RemarkBox.Text.Trim()),
					new SqlParameter("@id", ts.IsNull(Request.QueryString["studentid"],"").ToString())
				};
				try
				{
					SqlData.ExecuteNonQuery(Trans,CommandType.Text,sqlstr,parms);
					Trans.Commit();
					// Passing false keeps Redirect from ending the response with a thread abort,
					// which the catch block would otherwise intercept after the commit and try to
					// roll back.
					Response.Redirect("xscygl.aspx", false);
				}
				catch(Exception Excep)
				{
					//错误处理
					Trans.Rollback();
					PageCtrl.ShowMessage(this,"保存出错！出错信息："+Excep.Message);
				}
				finally
				{
					Conn.Close();
				}    
			}
		}
	}
}
