/*
 * Shows one record keyed by the query-string id, read from xj left-joined to xk_dsxx and dk_xsxx,
 * and lets the user change and save the family and loan columns held in dk_xsxx. On first load
 * BindData copies each selected column into either a label, which is never written back, or a text
 * box, which is. BindData then decides whether cmdAdd is enabled. cmdAdd_Click writes only the
 * text-box values back under the same id, and the exit link picks its target page from a session
 * value.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Nsoft.Common;
using GmisData;
namespace Gmis.StudentLoan
{
	public class studentInfo_zxdk : PageBase
	{
		protected System.Web.UI.WebControls.Label lblxh;
		protected System.Web.UI.WebControls.Label lblxm;
		protected System.Web.UI.WebControls.Label lblxb;
		protected System.Web.UI.WebControls.Label lblsfzh;
		protected System.Web.UI.WebControls.Label lblmz;
		protected System.Web.UI.WebControls.Label lblzzmm;
		protected System.Web.UI.WebControls.Label lblyx;
		protected System.Web.UI.WebControls.Label lblzy;
		protected System.Web.UI.WebControls.Label lblrxnf;
		protected System.Web.UI.WebControls.Label lblbynf;
		protected System.Web.UI.WebControls.Label lblxl;
		protected System.Web.UI.WebControls.Label lbldsxm;
		protected System.Web.UI.WebControls.Label lbldslxdh;
		protected System.Web.UI.WebControls.Label lbljtzz;
		protected System.Web.UI.WebControls.Label lblyzbm;
		/// <summary>
		/// These seven family boxes and the five loan boxes txtqx to txtjes are the only controls
		/// whose values cmdAdd_Click sends to the database; every Label is display only.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtfqxm;
		protected System.Web.UI.WebControls.TextBox txtfqgzdw;
		protected System.Web.UI.WebControls.TextBox txtfqlxdh;
		protected System.Web.UI.WebControls.TextBox txtmqxm;
		protected System.Web.UI.WebControls.TextBox txtmqgzdw;
		protected System.Web.UI.WebControls.TextBox txtmqlxdh;
		protected System.Web.UI.WebControls.TextBox txtjtlxdh;
		protected System.Web.UI.WebControls.Label lblsjhm;
		protected System.Web.UI.WebControls.Label lblssh;
		protected System.Web.UI.WebControls.Label lblssdh;
		protected System.Web.UI.WebControls.Label lblemail;
		protected System.Web.UI.WebControls.TextBox txtqx;
		protected System.Web.UI.WebControls.TextBox txtzje;
		protected System.Web.UI.WebControls.TextBox txtjey;
		protected System.Web.UI.WebControls.TextBox txtjee;
		protected System.Web.UI.WebControls.TextBox txtjes;
		protected System.Web.UI.WebControls.Label lblhtbh;
		protected System.Web.UI.WebControls.Label lblfkjey;
		protected System.Web.UI.WebControls.Label lblfkjee;
		protected System.Web.UI.WebControls.Label lblfkjes;
		protected System.Web.UI.WebControls.Label lblhkzt;
		protected System.Web.UI.WebControls.Label lblyqhkje;
		protected System.Web.UI.WebControls.Label lblnewlxfs;
		protected System.Web.UI.WebControls.Label lblbz;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.LinkButton lnkExit;
		protected System.Web.UI.HtmlControls.HtmlTable Table6;
		protected System.Web.UI.HtmlControls.HtmlTable Table7;
	
		/// <summary>
		/// Binding only on the first request keeps the user's edits. On the cmdAdd postback, Load
		/// runs before the Click handler, so rebinding here would overwrite the text boxes with
		/// database values before they are read.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!this.Page.IsPostBack)
				BindData();
		}

		/// <summary>
		/// Runs a single query for the query-string id and copies row 0 into the controls. When no
		/// xj row matches, Rows[0] throws. A missing xk_dsxx or dk_xsxx row only leaves its columns
		/// as DBNull, which ToString turns into an empty string.
		/// </summary>
		private void BindData()
		{
			string strsql = "";
			strsql += "select a.xh,xm,xb,sfzh,mz=(select mz from dm_mz where mzm=a.mzm),zzmm=(select zzmm from dm_zzmm where zzmmm=a.zzmmm),";
			// The major name is looked up in v_zy by an id made of the first character of xsfl
			// followed by zydm, e.g. xsfl '1' with zydm '0812' gives '10812'.
			strsql += "yxmc=(select xsmc from py_xs where xsbh=a.yxsh),zymc=(select zymc from v_zy where id=left(a.xsfl,1)+a.zydm),cast(year(rxrq) as varchar(4)) rxnf,";
			// xl is one of two fixed texts. CASE takes the first match, so a category whose
			// dm_xslb name contains both 硕士 and 博士 gets 硕士研究生, and one matching neither gives
			// NULL, shown as an empty label.
			strsql +="cast(year(bysj) as varchar(4)) bynf,xl=(select case when a.xslb in (select xslbm from dm_xslb where xslb like '%硕士%') then '硕士研究生' ";
			strsql +="when a.xslb in (select xslbm from dm_xslb where xslb like '%博士%') then '博士研究生' end),b.dsxm,b.dwdh dslxdh,jtdz,jtdqm yb,fqxm,fqgzdw,";
			strsql +="fqlxdh,mqxm,mqgzdw,mqlxdh,jtlxdh,sjhm,a.lxdz ssdz,ssdh,a.email,";
			strsql +="jkqx,dkzje,dkjey,dkjee,dkjes,htbh,fkjey,fkjee,fkjes,hkstatus,yqhkje,newlxfs,b.bz ";
			// LEFT joins keep the xj row even when there is no matching xk_dsxx or dk_xsxx row.
			strsql = strsql + "from xj a left join xk_dsxx b on a.dsbh=b.dsbh left join dk_xsxx c "; 
			strsql = strsql + "on a.xh=c.xh where a.xh=@xh";
			// A missing query-string id is sent as an empty string rather than null.
			DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text ,strsql,
				new SqlParameter[]{ new SqlParameter("@xh", Request.QueryString["id"] ?? "") }).Tables[0];
			lblxh.Text = dt.Rows[0]["xh"].ToString();
			lblxm.Text = dt.Rows[0]["xm"].ToString();
			lblxb.Text = dt.Rows[0]["xb"].ToString();
			lblsfzh.Text = dt.Rows[0]["sfzh"].ToString();
			lblmz.Text = dt.Rows[0]["mz"].ToString();
			lblzzmm.Text = dt.Rows[0]["zzmm"].ToString();
			lblyx.Text = dt.Rows[0]["yxmc"].ToString();
			lblzy.Text = dt.Rows[0]["zymc"].ToString();
			lblrxnf.Text = dt.Rows[0]["rxnf"].ToString();
			lblbynf.Text = dt.Rows[0]["bynf"].ToString();
			lblxl.Text = dt.Rows[0]["xl"].ToString();
			lbldsxm.Text = dt.Rows[0]["dsxm"].ToString();
			lbldslxdh.Text = dt.Rows[0]["dslxdh"].ToString();
			lbljtzz.Text = dt.Rows[0]["jtdz"].ToString();
			lblyzbm.Text = dt.Rows[0]["yb"].ToString();
			txtfqxm.Text = dt.Rows[0]["fqxm"].ToString();
			txtfqgzdw.Text = dt.Rows[0]["fqgzdw"].ToString();
			txtfqlxdh.Text = dt.Rows[0]["fqlxdh"].ToString();
			txtmqxm.Text = dt.Rows[0]["mqxm"].ToString();
			txtmqgzdw.Text = dt.Rows[0]["mqgzdw"].ToString();
			txtmqlxdh.Text = dt.Rows[0]["mqlxdh"].ToString();
			txtjtlxdh.Text = dt.Rows[0]["jtlxdh"].ToString();
			lblsjhm.Text = dt.Rows[0]["sjhm"].ToString();
			lblssh.Text = dt.Rows[0]["ssdz"].ToString();
			lblssdh.Text = dt.Rows[0]["ssdh"].ToString();
			lblemail.Text = dt.Rows[0]["email"].ToString();
			txtqx.Text = dt.Rows[0]["jkqx"].ToString();
			txtzje.Text = dt.Rows[0]["dkzje"].ToString();
			txtjey.Text = dt.Rows[0]["dkjey"].ToString();
			txtjee.Text = dt.Rows[0]["dkjee"].ToString();
			txtjes.Text = dt.Rows[0]["dkjes"].ToString();
			lblhtbh.Text = dt.Rows[0]["htbh"].ToString();
			lblfkjey.Text = dt.Rows[0]["fkjey"].ToString();
			lblfkjee.Text = dt.Rows[0]["fkjee"].ToString();
			lblfkjes.Text = dt.Rows[0]["fkjes"].ToString();
			lblhkzt.Text = dt.Rows[0]["hkstatus"].ToString();
			lblyqhkje.Text = dt.Rows[0]["yqhkje"].ToString();
			lblfkjey.Text = dt.Rows[0]["fkjey"].ToString();
			lblnewlxfs.Text = dt.Rows[0]["newlxfs"].ToString();
			lblbz.Text = dt.Rows[0]["bz"].ToString();
            //审核后不能修改
            if (ts.IsNull(Session["EAS_LoginUserYx"], "").ToString() == "")
            {
                // An empty EAS_LoginUserYx session value leaves saving open without looking at
                // dk_xsxx.
                cmdAdd.Enabled = true;
            }
            else
            {
                // Otherwise saving stays open only while at least one dk_xsxx row for this id has
                // tjbj null or 0. The scalar count is compared as text, so "0" means no such row
                // and the button is disabled.
                if (SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select count(*) from dk_xsxx where xh=@xh and isnull(tjbj,0)='0'",
                    new SqlParameter[]{ new SqlParameter("@xh", Request.QueryString["id"] ?? "") }).ToString() != "0")
                {
                    cmdAdd.Enabled = true;
                }
                else
                {
                    cmdAdd.Enabled = false;  //已审核
                }
            }
        }

		#region Web 窗体设计器生成的代码
		override protected void OnInit(System.EventArgs e)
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
			this.lnkExit.Click += new System.EventHandler(this.lnkExit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Sends the twelve text-box values, each trimmed and passed as strings, to dk_xsxx for the
		/// query-string id. The statement only updates, so nothing is stored when this id has no
		/// dk_xsxx row, and the affected-row count is not read.
		/// </summary>
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			string strsql = "";
			strsql += "update dk_xsxx set fqxm=@fqxm,fqgzdw=@fqgzdw,fqlxdh=@fqlxdh,";
			strsql += "mqxm=@mqxm,mqgzdw=@mqgzdw,mqlxdh=@mqlxdh,jtlxdh=@jtlxdh, ";
			strsql += "jkqx=@jkqx,dkzje=@dkzje,dkjey=@dkjey,dkjee=@dkjee,dkjes=@dkjes ";
			strsql += "where xh=@xh";
			SqlParameter[] parameters = new SqlParameter[]{
				new SqlParameter("@fqxm", txtfqxm.Text.Trim()),
				new SqlParameter("@fqgzdw", txtfqgzdw.Text.Trim()),
				new SqlParameter("@fqlxdh", txtfqlxdh.Text.Trim()),
				new SqlParameter("@mqxm", txtmqxm.Text.Trim()),
				new SqlParameter("@mqgzdw", txtmqgzdw.Text.Trim()),
				new SqlParameter("@mqlxdh", txtmqlxdh.Text.Trim()),
				new SqlParameter("@jtlxdh", txtjtlxdh.Text.Trim()),
				new SqlParameter("@jkqx", txtqx.Text.Trim()),
				new SqlParameter("@dkzje", txtzje.Text.Trim()),
				new SqlParameter("@dkjey", txtjey.Text.Trim()),
				new SqlParameter("@dkjee", txtjee.Text.Trim()),
				new SqlParameter("@dkjes", txtjes.Text.Trim()),
				new SqlParameter("@xh", Request.QueryString["id"] ?? "")};
			// Any exception is swallowed and replaced by the generic error message, and success is
			// shown whenever the call returns. The page is not rebound in either case, so the
			// boxes keep what the user typed.
			try
			{
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strsql,parameters);
				PageCtrl.ShowMessage(this, "信息保存成功！");
			}
			catch
			{
				PageCtrl.ShowMessage(this, "保存出错，请联系管理员！");
			}

		}

		/// <summary>
		/// A session value of "2" returns to LoanAuditPage.aspx; any other value returns to
		/// zxdksh_yx.aspx.
		/// </summary>
		private void lnkExit_Click(object sender, System.EventArgs e)
		{
			if (ts.IsNull(Session["lnkexit"] ,"").ToString() == "2")
			{
				Response.Redirect("LoanAuditPage.aspx");
			}
			else
			{
				Response.Redirect("zxdksh_yx.aspx");
			}
		}
	}
}
