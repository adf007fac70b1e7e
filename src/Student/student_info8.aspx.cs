/*
 * Shows tab 8 of a student's record, the grade report. The student's details are loaded from the
 * studentid query value, and their xh is passed to the stored procedure p_xscjcx_proc. The
 * procedure's first two result tables fill the two grids, and its third supplies practice scores
 * and credit totals. A separate query on py_ktbg fills lblkt, and the credit totals decide the
 * completion message. The exit button returns to a vetted returnPage or closes the window.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using LogicLayer;
using GmisData;

namespace Gmis.Student
{
	/// <summary>
	/// student_info8 的摘要说明。
	/// </summary>
    public class student_info8 : PageBase
    {
        protected DataSet ExtraDataSet;
        protected System.Web.UI.WebControls.TextBox txtLXDH;
        protected System.Web.UI.WebControls.TextBox txtSJHM;
        protected System.Web.UI.WebControls.TextBox txtEMAIL;
        protected System.Web.UI.WebControls.TextBox txtLXDZ;
        protected System.Web.UI.WebControls.TextBox txtSSDZ;
        protected System.Web.UI.WebControls.TextBox txtSSDH;
        protected System.Web.UI.WebControls.TextBox txtJTDH;
        protected System.Web.UI.WebControls.TextBox txtGZDW;
        protected System.Web.UI.WebControls.TextBox txtJTDZYB;
        protected System.Web.UI.WebControls.TextBox txtJTDZ;
        protected System.Web.UI.WebControls.TextBox txtAH;
        protected System.Web.UI.WebControls.TextBox txtTC;
        protected System.Web.UI.WebControls.ImageButton cmdExit;
        protected Label lblxwxf;
        protected Label lblxxxf;
        protected Label lblyxxf;
        protected Label lblyxxf1;
        protected Label lblxh;
        protected Label lblxm;
        protected DataGrid dgData;
        protected DataGrid dgData1;
        protected student_infotab student_infotab1;

        protected Label lbljxsjxf;
        protected Label lblsjxf;
        protected Label lblshsj;
        protected Label lblshsjxf;
        protected Label lblxsbg;
        protected Label lblxsbgxf;
        protected System.Web.UI.HtmlControls.HtmlTableRow lblsj;
        protected System.Web.UI.HtmlControls.HtmlTableRow lblsj1;
        protected Label lblBz;
        protected Label lblzt;
        protected Label lblkt;
        /// <summary>
        /// Kept in a field so that all three result tables stay available for the rest of
        /// Page_Load.
        /// </summary>
        protected DataSet dsXsInfo;


        private void Page_Load(object sender, System.EventArgs e)
        {
            student_infotab1.SetHotTab(8);
        	Student2 xs = new Student2();
			xjDetails xsd;
            xsd = xs.GetDetails(ts.IsNull(Request.QueryString["studentid"], "").ToString());

			CultivationMajor zy=new CultivationMajor();
			PY_ZYDetails zyd = zy.GetDetails(xsd.zydm);

			//显示学生的详细信息
			SqlParameter[] parameters = new SqlParameter[]{
															  new SqlParameter("@xh",SqlDbType.VarChar)
														  };
			// The procedure receives xh from the loaded details, not the raw query value.
			parameters[0].Value = xsd.xh;
            dsXsInfo = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.StoredProcedure, "p_xscjcx_proc", parameters);
			lblxh.Text = xsd.xh;
			lblxm.Text = xsd.xm;
            dgData.DataSource = dsXsInfo.Tables[0].DefaultView;
			dgData.DataBind();
            dgData1.DataSource = dsXsInfo.Tables[1].DefaultView;
			dgData1.DataBind();
            // The third result table may be empty, so every read of its first row is guarded by a
            // row count.
            if (dsXsInfo.Tables[2].Rows.Count > 0)
            {
                lblsjxf.Text = dsXsInfo.Tables[2].Rows[0]["jxsjcj"].ToString();
                lblshsjxf.Text = dsXsInfo.Tables[2].Rows[0]["sjkcj"].ToString();
                lblxsbgxf.Text = dsXsInfo.Tables[2].Rows[0]["xsbgcj"].ToString();
            }
			// For xsfl 11 or 31, both practice rows are shown and lblBz is hidden. For other
			// categories these controls keep whatever visibility they already have.
			if(xsd.xsfl.ToString() == "11" || xsd.xsfl.ToString() == "31")
			{
				if (xsd.zydm.ToString().Substring(xsd.zydm.ToString().Length - 1, 1) == "2" && xsd.zydm.ToString().Length == 3)
				{
					lblsj.Visible = true;
					lblsj1.Visible = true;
					lblBz.Visible = false;
				}
				else
				{
					lblsj.Visible = true;
					lblsj1.Visible = true;
					lblBz.Visible = false;
				}
			}

            if (dsXsInfo.Tables[2].Rows.Count > 0)
            {
                lblyxxf1.Text = ts.IsNull(dsXsInfo.Tables[2].Rows[0]["zxf"], "").ToString();
                lblxwxf.Text = ts.IsNull(dsXsInfo.Tables[2].Rows[0]["yxxwxf"], "").ToString();
                lblxxxf.Text = ts.IsNull(dsXsInfo.Tables[2].Rows[0]["yxfxwxf"], "").ToString();
                lblyxxf.Text = ts.IsNull(dsXsInfo.Tables[2].Rows[0]["yxzxf"], "").ToString();
            }
            // The query prefixes ktrq, which is converted with style 120 and cut to 10 characters,
            // giving yyyy-mm-dd.
            lblkt.Text = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),
												System.Data.CommandType.Text,"select '已开题,开题日期：  '+convert(varchar(10),ktrq,120)ktrq from py_ktbg where xh=@xh",new SqlParameter[]{ new SqlParameter("@xh",xsd.xh.ToString()) }) ,"未开题").ToString();
			// Compares the credits in yxzxf (shown in lblyxxf) with the zxf total in lblyxxf1.
			// With a total of 30 and 26 earned, the message says 4 credits remain; with 32 earned,
			// it reports all credits done. An empty or non-numeric label makes decimal.Parse
			// throw, which is caught and leaves lblzt unchanged.
			try
			{
				if (decimal.Parse(lblyxxf.Text) >= decimal.Parse(lblyxxf1.Text))
					lblzt.Text = "学分已修完．";
				else
					lblzt.Text = "学分未修完，还差 " + System.Convert.ToString(decimal.Parse(lblyxxf1.Text) - decimal.Parse(lblyxxf.Text)) + " 学分．";
			}
			catch
			{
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
			this.cmdExit.Click += new System.Web.UI.ImageClickEventHandler(this.cmdExit_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// As on the other tabs, only a returnPage accepted by IsLocalUrl is redirected to.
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

		/// <summary>
		/// Same check as the other tabs. The value must be non-empty, contain no character below a
		/// space, not start with "//", "/\" or "\" once trimmed, and be a string Uri.TryCreate
		/// accepts as relative.
		/// </summary>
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
