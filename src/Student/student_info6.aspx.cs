/*
 * Shows tab 6 of a student's record: contact and personal fields from the student's details, the
 * name of the term stored in xqbh, and a grid of status-change records. The grid rows are joined
 * with their category, student, department, major and supervisor names. The studentid query value
 * selects the student for both the details lookup and the grid query. The exit button returns to a
 * returnPage query value only when IsLocalUrl accepts it, and otherwise writes a script that
 * closes the window.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using LogicLayer;
using GmisData;
namespace Gmis.Student
{
	/// <summary>
	/// student_info6 的摘要说明。
	/// </summary>
	public class student_info6:PageBase
	{        
		protected DataGrid dgData;
		protected System.Web.UI.WebControls.ImageButton cmdExit;
		protected System.Web.UI.WebControls.TextBox txtLXDH;
        protected System.Web.UI.WebControls.TextBox txtSJHM;
		protected System.Web.UI.WebControls.TextBox txtEMAIL;
		protected System.Web.UI.WebControls.TextBox txtLXDZ;
		protected System.Web.UI.WebControls.TextBox txtSSDH;
		protected System.Web.UI.WebControls.TextBox txtJTDH;
		protected System.Web.UI.WebControls.TextBox txtGZDW;
		protected System.Web.UI.WebControls.TextBox txtAH;
		protected System.Web.UI.WebControls.TextBox txtTC;
		protected System.Web.UI.WebControls.TextBox txtXQBH;
		protected System.Web.UI.WebControls.Label lblMsg;
        protected student_infotab student_infotab1;

		private void Page_Load(object sender, System.EventArgs e)
		{
            student_infotab1.SetHotTab(6);
			PageCtrl.EnterCtrl(this,ts.IsNull(Request.QueryString["Action"],"").ToString());	

			Student2 xs = new Student2();
			// Everything below reads fields of xsd, so this call must run before the boxes are
			// filled.
			xjDetails xsd = xs.GetDetails(ts.IsNull(Request.QueryString["studentid"],"").ToString());
			txtLXDH.Text = xsd.lxdh;
            this.txtSJHM.Text = xsd.sjhm;
			txtEMAIL.Text = xsd.email;
			txtLXDZ.Text = xsd.lxdz;
			txtSSDH.Text = xsd.ssdh;
			txtJTDH.Text = xsd.jtdh;
			txtGZDW.Text = xsd.gzdw;
			txtAH.Text = xsd.ah;
			
			txtTC.Text = xsd.tc;
			string sql;
			// With a term code, the term name is looked up by parameter. Without one, lblMsg is
			// made visible and txtXQBH keeps its current text.
			if(ts.IsNull(xsd.xqbh,"").ToString() != "")
			{
				sql = "select termName from py_tabterm where termCode=@termCode";
				string str_temp = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,sql,new SqlParameter[]{ new SqlParameter("@termCode",xsd.xqbh) }),"").ToString();
				txtXQBH.Text = str_temp;
			}
			else
				lblMsg.Visible=true;
            // The constant '1'='1' condition lets the student filter below be appended with a
            // plain " and".
            string sql_yd = "select xjyd.xh,xjxx.xm,xjyd.ydm,xjyd.ydyy,yd.ydlb,xjyd.ydrq,xs.xsmc,zy.mc,ds.dsxm from xj_xjyd xjyd left join dm_xjyd yd on xjyd.ydm=yd.ydlbm left join xj xjxx on xjyd.xh=xjxx.xh left join py_xs xs on xjxx.yxsh=xs.xsbh left join py_zy zy on xjxx.zydm=zy.zydm left join xk_dsxx ds on xjxx.dsbh=ds.dsbh where '1'='1'";
            // Without a studentid, no filter or ordering is appended, so the grid gets every row
            // the joins return. The @xh parameter is still passed but goes unreferenced.
            if (ts.IsNull(Request.QueryString["studentid"], "").ToString() != "")
                sql_yd = sql_yd + " and xjyd.xh=@xh order by xjyd.xh desc";
            dgData.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql_yd, new SqlParameter[]{ new SqlParameter("@xh", ts.IsNull(Request.QueryString["studentid"], "").ToString()) }).Tables[0].DefaultView;
			dgData.DataBind();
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
			this.cmdExit.Click += new System.Web.UI.ImageClickEventHandler(this.cmdExit_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Only a value that IsLocalUrl accepts is redirected to, and Redirect with true ends
			// the response at that point.
			if(Request.QueryString["returnPage"]!=null && IsLocalUrl(Request.QueryString["returnPage"].ToString()))
			{
				string returnPage=Request.QueryString["returnPage"].ToString();
				Response.Redirect(returnPage,true);	
			}
			else
			{
				Response.Write("<script language=javascript>window.close();</script>");
			}
		}

		private static bool IsLocalUrl(string url)
		{
			if (string.IsNullOrEmpty(url))
				return false;
			foreach (char c in url)
				if (c < ' ')
					return false;
			string u = url.Trim();
			if (u.StartsWith("//") || u.StartsWith("/\\") || u.StartsWith("\\"))
				return false;
			Uri parsed;
			return Uri.TryCreate(u, UriKind.Relative, out parsed);
		}
	}
}
