/*
 * Shows and saves one student's thesis-defense record in xj_dblwxxb, keyed by the student number
 * in the "xh" query string. On the first request, display() binds the defense-type list and fills
 * the form from the stored row, falling back to defaults. On every request, Page_Load decides from
 * the query string and the user's group modules whether saving is shown. cmdAdd_Click then inserts
 * or updates the row and stamps xj.sqxwrq. An empty StudentIdBox is the state that separates a new
 * record from an existing one across these methods.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls; 
using Nsoft.Common;
using GmisData;
 
namespace Gmis.Degree
{
	public class EditdbxxInfo : PageBase
	{
		

		#region 自动生成代码
		
		protected Label lbltitle;

		protected LinkButton cmdAdd;
		
		protected HyperLink lnkExit;
		
		
		/// <summary>
		/// Dates go in and out of these boxes as "yyyy-MM-dd" text and are written to SQL in that
		/// form.
		/// </summary>
		protected TextBox dbrq;
		protected TextBox ksrq;
		protected TextBox jsrq;

		protected System.Web.UI.WebControls.TextBox txttm;
		protected System.Web.UI.WebControls.TextBox txtztc;
		protected System.Web.UI.WebControls.TextBox txtywtm;
		protected System.Web.UI.WebControls.TextBox txtywztc;
		protected System.Web.UI.WebControls.TextBox txtywzy;
		protected System.Web.UI.WebControls.TextBox txtid;
		/// <summary>
		/// Holds the loaded xh; left empty means no row was found, so cmdAdd_Click inserts instead
		/// of updating.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox StudentIdBox;
		protected System.Web.UI.WebControls.TextBox txtstatus;
		protected System.Web.UI.WebControls.DropDownList drplx;
		protected System.Web.UI.WebControls.TextBox txtzy;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.TextBox txtbydbtg;
		protected System.Web.UI.WebControls.TextBox txtxwtltg;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
		protected System.Web.UI.WebControls.TextBox txtdd;
		protected System.Web.UI.WebControls.ValidationSummary valSum;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Only text boxes placed directly in Form1 are visited, and the exact type-name test
			// skips subclasses of TextBox.
			foreach(Control ct in this.Page.FindControl("Form1").Controls)
			{
				if(ct.GetType().ToString()=="System.Web.UI.WebControls.TextBox")
				{
					TextBox t=(TextBox)ct;
					// Multi-line boxes keep Enter for new lines; others get a key handler that
					// rewrites Enter's key code to Tab's.
					if(t.TextMode!=TextBoxMode.MultiLine)
						t.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");
				}
			}
			
			// The permission check below runs on postbacks too, so cmdAdd.Visible is recomputed
			// before the click handler reads it.
			if(!Page.IsPostBack)
				this.display();
			//user=gly 仅对有答辩申请信息维护(Edit_lwdbxx.aspx)权限的用户有效
			if(Request.QueryString["user"]=="gly" && ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select modulecode from t_comm_module where PATINDEX('%Edit_lwdbxx.aspx%',target)>0 and modulecode in (select modulecode from t_comm_groupmodule where groupcode in (select groupcode from t_comm_useringroup where userid=@userid))",new SqlParameter("@userid",ts.IsNull(Session["Gmis_LoginUserId"],"").ToString())),"").ToString()!="")
			{
				this.lnkExit.NavigateUrl="Edit_lwdbxx.aspx";
				this.cmdAdd.Visible=true;
			}else
			{
				this.lnkExit.NavigateUrl="DefenseApplicationQuery.aspx";
				this.cmdAdd.Visible=false;
			}
			
		}

		/// <summary>
		/// Doubles single quotes so a value stays inside its SQL literal, e.g. O'Brien becomes
		/// O''Brien; null becomes "".
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}
		
		private void display()
		{
			// Defaults are set first, so they stay when no row exists: jsrq gets today and ksrq
			// the py_ktbg date, or "" if that is absent.
			if(this.StudentIdBox.Text=="")//新添加
			{
				// The list is bound before the stored lwlx is selected, so the value can be
				// matched among its items.
				this.BindDrop();
				this.jsrq.Text=DateTime.Now.ToString("yyyy-MM-dd");
				this.ksrq.Text=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select convert(varchar(10),ktrq,120) ktrq from py_ktbg where xh='" + SqlText(Request.QueryString["xh"]) + "'"),"").ToString();

				DataTable td = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select xh,lwtm,lwlx,lwztc,lwzy,lwksrq,lwjsrq,lwdbrq,ywlwtm,ywztc,ywzy,status,bydbtg,xwtltg,dbdd from xj_dblwxxb where xh='" + SqlText(Request.QueryString["xh"]) + "'").Tables[0];
				if(td.Rows.Count>0)
				{
					this.StudentIdBox.Text=td.Rows[0]["xh"].ToString();
					this.drplx.SelectedValue=td.Rows[0]["lwlx"].ToString();
					this.txttm.Text=td.Rows[0]["lwtm"].ToString();
					this.txtztc.Text=td.Rows[0]["lwztc"].ToString();
					this.txtzy.Text=td.Rows[0]["lwzy"].ToString();
					// An empty or unparseable stored date throws here and is swallowed, leaving
					// the box at its earlier default.
					try
					{
						this.ksrq.Text=DateTime.Parse(td.Rows[0]["lwksrq"].ToString()).ToString("yyyy-MM-dd");
					}
					catch{}
					try
					{
						this.jsrq.Text=DateTime.Parse(td.Rows[0]["lwjsrq"].ToString()).ToString("yyyy-MM-dd");
					}
					catch{}
					try
					{
						this.dbrq.Text=DateTime.Parse(td.Rows[0]["lwdbrq"].ToString()).ToString("yyyy-MM-dd");
					}
					catch{}
					this.txtywtm.Text=td.Rows[0]["ywlwtm"].ToString();
					this.txtywztc.Text=td.Rows[0]["ywztc"].ToString();
					this.txtywzy.Text=td.Rows[0]["ywzy"].ToString();
					this.txtstatus.Text=td.Rows[0]["status"].ToString();
					this.txtbydbtg.Text=td.Rows[0]["bydbtg"].ToString();
					this.txtxwtltg.Text=td.Rows[0]["xwtltg"].ToString();
					txtdd.Text=td.Rows[0]["dbdd"].ToString();
				}
			}
		}

        /// <summary>
        /// dm_lwlx中得到答辩类型
        /// </summary>
		private void BindDrop()
		{
            //答辩类型
            DataView dvlx = SqlData.ExecuteDataset
                (DbConfig.GetSetting(), CommandType.Text,
                "select lwlxm dm,lwlx mc from dm_lwlx order by lwlxm").Tables[0].DefaultView;
            // Items show lwlx as text and carry lwlxm as value, and that value is what gets saved
            // to lwlx.
            this.drplx.DataSource = dvlx;
            this.drplx.DataTextField = "mc";
            this.drplx.DataValueField = "dm";
            this.drplx.DataBind();
		}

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

        /// <summary>
        /// 保存论文信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			// A hidden button still rejects a forged postback here, because Page_Load has already
			// reset Visible for this user.
			if(!this.cmdAdd.Visible)//无权限(见 Page_Load)不保存
				return;
			// Read again at save time because a new record takes its start date from py_ktbg, not
			// from the ksrq box.
			string ktrq=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select convert(varchar(10),ktrq,120) from py_ktbg where xh='" + SqlText(Request.QueryString["xh"]) + "'"),"").ToString();
			string sql="";
            // These four fields swap ' for ’ instead of going through SqlText, so the stored text
            // keeps no straight quotes.
            string lwzy = this.txtzy.Text.Replace("'", "’");
            string ywlwtm = this.txtywtm.Text.Replace("'", "’");
            string ywztc = this.txtywztc.Text.Replace("'", "’");
            string ywzy = this.txtywzy.Text.Replace("'", "’");
			
			if(this.StudentIdBox.Text=="")//新添加
			{
				sql = sql + " insert xj_dblwxxb (xh,lwtm,lwlx,lwztc,lwzy,lwksrq,lwjsrq,lwdbrq,ywlwtm,ywztc,ywzy,status,bydbtg,xwtltg,dbdd ) values(";
				sql = sql + " '" + SqlText(Request.QueryString["xh"]) + "',";
				sql = sql + " '" + SqlText(this.txttm.Text) + "',";
				sql = sql + " '" + SqlText(this.drplx.SelectedValue) + "',";
				sql = sql + " '" + SqlText(this.txtztc.Text) + "',";
                sql = sql + " '" + lwzy.ToString() + "',";
				sql = sql + " '" + SqlText(ktrq) + "',";
				sql = sql + " '" + SqlText(jsrq.Text) + "',";
				sql = sql + " '" + SqlText(dbrq.Text) + "',";
				sql = sql + " '" + ywlwtm.ToString() + "',";
				sql = sql + " '" + ywztc.ToString() + "',";
				sql = sql + " '" + ywzy.ToString() + "',";
				// New rows start with status, bydbtg and xwtltg all '0'; the update branch leaves
				// those three columns unchanged.
				sql = sql + " '0',";
				sql = sql + " '0',";
				sql = sql + " '0','" + SqlText(txtdd.Text) +"')";
			}
			else
			{
				sql = sql + " update xj_dblwxxb set ";
				sql = sql + " lwtm='" + SqlText(this.txttm.Text) + "',";
				sql = sql + " lwlx='" + SqlText(this.drplx.SelectedValue) + "',";
				sql = sql + " lwztc='" + SqlText(this.txtztc.Text) + "',";
                sql = sql + " lwzy='" + lwzy.ToString() + "',";
				// Unlike the insert, an update takes the start date from the editable ksrq box.
				sql = sql + " lwksrq='" + SqlText(this.ksrq.Text) + "',";
				sql = sql + " lwjsrq='" + SqlText(this.jsrq.Text) + "',";
				sql = sql + " lwdbrq='" + SqlText(this.dbrq.Text) + "',";
				sql = sql + " ywlwtm='" + ywlwtm.ToString() + "',";
				sql = sql + " ywztc='" + ywztc.ToString() + "',";
				sql = sql + " ywzy='" + ywzy.ToString() + "',dbdd='" + SqlText(txtdd.Text) +"'";
				sql = sql + " where xh='" + SqlText(this.StudentIdBox.Text) + "'";
			}
			try
			{
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sql);
                // Runs only if the first statement did not throw, and stamps the current time in
                // the server's date format.
                SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "update xj set sqxwrq='" + System.DateTime.Now.ToString() + "' where xh='" + SqlText(Request.QueryString["xh"]) + "'");
				// display() refills only while StudentIdBox is empty, so after an update the form
				// keeps what the user typed.
				this.display();	
				PageCtrl.ShowMessage(this,"保存成功!");
			}
			catch(Exception serr)
			{
				PageCtrl.ShowMessage(this,"保存出错!" + serr.ToString());
			}
        }
	 }
}
