/*
 * Shows one record, read-only, for the "xh" value in the query string. On the first request only,
 * a joined query fills the labels and text boxes. The stored procedure p_xscjcx_proc then supplies
 * credit totals, and one of them is derived against a sum from py_pyjh. The close link posts back
 * and sends script that closes the window.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using System.Data.SqlClient;
using Nsoft.Common;
namespace Gmis.Grades
{
	/// <summary>
	/// ReviewViewPage 的摘要说明。
	/// </summary>
	public class ReviewViewPage : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox txtzzsxbx;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.Label Label12;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.TextBox TextBox4;
		protected System.Web.UI.WebControls.TextBox TextBox5;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.TextBox TextBox6;
		protected System.Web.UI.WebControls.TextBox TextBox7;
		protected System.Web.UI.WebControls.TextBox TextBox8;
		protected System.Web.UI.WebControls.Label lblxh;
		protected System.Web.UI.WebControls.Label lblxm;
		protected System.Web.UI.WebControls.Label lblds;
		protected System.Web.UI.WebControls.Label lblzy;
		protected System.Web.UI.WebControls.Label lblyjfx;
		protected System.Web.UI.WebControls.TextBox txtjscf;
		protected System.Web.UI.WebControls.Label lblyxxwxf;
		protected System.Web.UI.WebControls.Label lblyxzxf;
		protected System.Web.UI.WebControls.Label lblwxxwxf;
		protected System.Web.UI.WebControls.Label lblwxxfzs;
		protected System.Web.UI.WebControls.TextBox txtjxsj;
		protected System.Web.UI.WebControls.TextBox txtshsj;
		protected System.Web.UI.WebControls.TextBox txtxshd;
		protected System.Web.UI.WebControls.TextBox txtbxkccj;
		protected System.Web.UI.WebControls.Label lblxwlwktcj;
		protected System.Web.UI.WebControls.TextBox txtkycg;
		protected System.Web.UI.WebControls.TextBox txtdsyj;
		protected System.Web.UI.WebControls.TextBox txtjbyj;
		protected System.Web.UI.WebControls.TextBox txtbz;
		protected System.Web.UI.WebControls.LinkButton linkClose;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				// The old *= outer join returns the xj row even when zqsxdjb has no match; those
				// columns are then DBNull and ToString yields empty strings. zy is looked up in
				// v_zy by the first character of xsfl followed by zydm.
				string sql = "select xj.xh,xj.xm,dsxm=(select dsxm from xk_dsxx where dsbh=xj.dsbh),";
				sql += "zy=(select zymc from v_zy where id=left(xj.xsfl,1)+xj.zydm),xj.yjfx,zqsxdjb.jlcf,";
				sql += "zqsxdjb.zzsxbx,zqsxdjb.jxsj,zqsxdjb.shsj,zqsxdjb.xshd,zqsxdjb.bxkccj,zqsxdjb.dsyj,zqsxdjb.ywkhzp,zqsxdjb.khdj,zqsxdjb.bz";
				sql=sql+" from xj,zqsxdjb where xj.xh*=zqsxdjb.xh and xj.xh=@xh";
				SqlParameter[] xhParam=new SqlParameter[]{new SqlParameter("@xh",SqlDbType.NVarChar)};
				// The same query-string value is read again at the stored procedure call, so both
				// lookups use one xh.
				xhParam[0].Value=ts.IsNull(Request.QueryString["xh"],"").ToString();
				DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql,xhParam).Tables[0];
				// Only the first row is used; when none match, every control keeps the text it has
				// in markup.
				if(dt.Rows.Count>0)
				{
					// Label text is written into the page as it stands, so these fields are
					// HTML-encoded; the text boxes below get the column values unencoded.
					lblxh.Text=HttpUtility.HtmlEncode(dt.Rows[0]["xh"].ToString());
					lblxm.Text=HttpUtility.HtmlEncode(dt.Rows[0]["xm"].ToString());
					lblds.Text=HttpUtility.HtmlEncode(dt.Rows[0]["dsxm"].ToString());
					lblzy.Text=HttpUtility.HtmlEncode(dt.Rows[0]["zy"].ToString());
					lblyjfx.Text=HttpUtility.HtmlEncode(dt.Rows[0]["yjfx"].ToString());
					txtjscf.Text=dt.Rows[0]["jlcf"].ToString();
					txtzzsxbx.Text=dt.Rows[0]["zzsxbx"].ToString();
					txtbxkccj.Text=dt.Rows[0]["bxkccj"].ToString();
					// Unlike the neighbouring boxes, these two append to any text already set in
					// markup instead of replacing it.
					txtdsyj.Text+=dt.Rows[0]["dsyj"].ToString();
					txtjbyj.Text+=dt.Rows[0]["ywkhzp"].ToString();
					txtjxsj.Text=dt.Rows[0]["jxsj"].ToString();
					txtshsj.Text=dt.Rows[0]["shsj"].ToString();
					txtxshd.Text=dt.Rows[0]["xshd"].ToString();
					SqlParameter[] pram=new SqlParameter[]{new SqlParameter("@xh",SqlDbType.NVarChar),
															  new SqlParameter("@lb",SqlDbType.NVarChar)};
					pram[0].Value=ts.IsNull(Request.QueryString["xh"],"").ToString();
					pram[1].Value="0";
					// Index 2 is the procedure's third result set, so it must return at least
					// three tables; @lb is fixed at "0".
					DataTable dt1=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_xscjcx_proc",pram).Tables[2];
					if(dt1.Rows.Count>0)
					{
						lblyxxwxf.Text=dt1.Rows[0]["yxxwxf"].ToString();
						lblyxzxf.Text=dt1.Rows[0]["yxzxf"].ToString();
						// The sum of kcxf minus yxzxf: with kcxf rows summing to 30 and yxzxf
						// 22.5, lblwxxfzs shows 7.5. With no py_pyjh rows, isnull makes the sum 0,
						// giving -22.5. Both parses use the current culture.
						decimal d2 = decimal.Parse(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select isnull(sum(kcxf),0) from py_pyjh where xh=@xh",new SqlParameter("@xh",pram[0].Value)).ToString()) - decimal.Parse(dt1.Rows[0]["yxzxf"].ToString());
						lblwxxfzs.Text=d2.ToString();
					}
					// txtkycg is always cleared once a record is found, whatever the markup held.
					txtkycg.Text="";
				}
			}
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs first so that Page_Load is attached before the Load event
			// fires.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.linkClose.Click += new System.EventHandler(this.linkClose_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Nothing is saved; the postback response only carries script that asks the browser to
		/// close the window.
		/// </summary>
		private void linkClose_Click(object sender, System.EventArgs e)
		{
			Response.Write("<script>window.close();</script>");
		}
	}
}
