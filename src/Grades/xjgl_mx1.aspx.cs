/*
 * Shows one student's grade details. Page_Load takes the studentid query value and loads the
 * student record through Student2. It then loads the major and advisor records keyed by that
 * record's zydm and dsbh. It runs p_xscjcx_proc for the record's xh, binds the first two result
 * tables to dgData and dgData1, and fills the credit labels from the first row of the third table.
 * Two more queries supply the py_ktbg text and a required credit total, and comparing the totals
 * sets the status text in lblzt.
 */
namespace Gmis.Grades
{
	using System;
	using System.Data;
    using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
    using Nsoft.Common;
    using LogicLayer;

	public class xls_cjcx_mx1 : PageBase
	{
		protected System.Web.UI.WebControls.Label lblBz;
		protected System.Web.UI.WebControls.Label lblzt;
		protected System.Web.UI.WebControls.Label lblkt;
		protected System.Web.UI.WebControls.Label lblyxxf1;
		protected System.Web.UI.WebControls.Label lblyxxf;
		protected System.Web.UI.WebControls.Label lblxxxf;
		protected System.Web.UI.WebControls.Label lblxwxf;
		protected System.Web.UI.WebControls.DataGrid dgData1;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.Label lblxm;
		protected System.Web.UI.WebControls.Label lblxh;
		protected System.Web.UI.WebControls.LinkButton Linkbutton2;
		protected System.Web.UI.WebControls.Label lbljxsjxf;
		protected System.Web.UI.WebControls.Label lblsjxf;
		protected System.Web.UI.WebControls.Label lblshsj;
		protected System.Web.UI.WebControls.Label lblshsjxf;
		protected System.Web.UI.WebControls.Label lblxsbg;
		protected System.Web.UI.WebControls.Label lblxsbgxf;
		protected System.Web.UI.HtmlControls.HtmlTableRow lblsj;
		protected System.Web.UI.HtmlControls.HtmlTableRow lblsj1;
        protected System.Web.UI.WebControls.Label lblzy;
        protected System.Web.UI.WebControls.Label lblds;
        /// <summary>
        /// Holds the p_xscjcx_proc result. Page_Load reads Tables[0], [1] and [2] by position, so
        /// the procedure must return at least three result sets in that order.
        /// </summary>
        protected System.Data.DataSet dsXsInfo;

		/// <summary>
		/// There is no IsPostBack check, so every request reissues all lookups and queries,
		/// including the postback raised by Linkbutton2.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
            Student2 xjService = new Student2();
            CultivationMajor pyzyService = new CultivationMajor();
            // Everything below depends on xjRecord: its zydm, dsbh and xh key the later lookups,
            // the procedure call and both scalar queries.
            xjDetails xjRecord = xjService.GetDetails(ts.IsNull(Request.QueryString["studentid"], "").ToString());
            PY_ZYDetails pyzyRecord = pyzyService.GetDetails(xjRecord.zydm);

            RecordDao dsxxService = new RecordDao();
            XK_DSXXDetails dsxxRecord = dsxxService.GetDetails(xjRecord.dsbh);
            SqlParameter[] parameters = {
										 new SqlParameter("@xh",SqlDbType.VarChar)
									 };
            parameters[0].Value = xjRecord.xh;

            dsXsInfo = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), System.Data.CommandType.StoredProcedure, "p_xscjcx_proc",  parameters);//连接字符串，存储过程名 ，参数数组

            lblxh.Text = xjRecord.xh;
            lblxm.Text = xjRecord.xm;
            lblzy.Text = pyzyRecord.MC;
            lblds.Text = dsxxRecord.DSXM;
            dgData.DataSource = dsXsInfo.Tables[0].DefaultView;
            dgData.DataBind();

            dgData1.DataSource = dsXsInfo.Tables[1].DefaultView;
            dgData1.DataBind();

           // These labels and the credit labels below read Rows[0] of table 2. That table needs at
           // least one row, or the row indexer throws IndexOutOfRangeException before any status
           // is set.
           lblsjxf.Text=dsXsInfo.Tables[2].Rows[0]["jxsjcj"].ToString();
            lblshsjxf.Text=dsXsInfo.Tables[2].Rows[0]["sjkcj"].ToString();
            lblxsbgxf.Text=dsXsInfo.Tables[2].Rows[0]["xsbgcj"].ToString();
            // For xsfl "11" or "31", rows lblsj and lblsj1 are shown and lblBz is hidden. For any
            // other xsfl, their visibility stays as declared in the markup.
            if (xjRecord.xsfl.ToString() == "11" || xjRecord.xsfl.ToString() == "31")
				{
                    if ((xjRecord.zydm.ToString().Substring((xjRecord.zydm.ToString().Length - 1), 1) == "2") && (xjRecord.zydm.ToString().Length == 3))
					{
						lblsj.Visible=true;
						lblsj1.Visible=true;
						lblBz.Visible=false;
					}
					else
					{
						lblsj.Visible=true;
						lblsj1.Visible=true;
						lblBz.Visible=false;
					}
				}

            // The status check further down parses these label texts rather than the row values,
            // so lblyxxf1 (zxf) and lblyxxf (yxzxf) must render as plain decimals.
            lblyxxf1.Text = ts.IsNull(dsXsInfo.Tables[2].Rows[0]["zxf"], "").ToString();
            lblxwxf.Text = ts.IsNull(dsXsInfo.Tables[2].Rows[0]["yxxwxf"], "").ToString();
            lblxxxf.Text = ts.IsNull(dsXsInfo.Tables[2].Rows[0]["yxfxwxf"], "").ToString();
            lblyxxf.Text = ts.IsNull(dsXsInfo.Tables[2].Rows[0]["yxzxf"], "").ToString();

            // convert style 120 cut to varchar(10) renders ktrq as yyyy-mm-dd after the fixed
            // prefix. The second argument is the text used for the no-row case.
            lblkt.Text = ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select '已开题,开题日期：  '+convert(varchar(10),ktrq,120)ktrq from py_ktbg where xh=@xh", new SqlParameter[] { new SqlParameter("@xh", xjRecord.xh) }), "未开题").ToString();
            string xscxxfjs;
            // Sums kcxf over this xh's py_pyjh rows with xklx '1'. For xsfl 11 or 31 it also skips
            // any kcbh listed as sbhkcbh in py_bsyyxk. isnull(...,0) turns an empty sum into 0.
            if (xjRecord.xsfl.ToString() == "11" || xjRecord.xsfl.ToString() == "31")
                xscxxfjs = ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, " select isnull(sum(kcxf),0) from py_pyjh where xh=@xh and xklx='1' and kcbh not in(select sbhkcbh from py_bsyyxk)", new SqlParameter[] { new SqlParameter("@xh", xjRecord.xh) }), "0").ToString();
			else
                xscxxfjs = ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, " select isnull(sum(kcxf),0) from py_pyjh where xh=@xh and xklx='1'", new SqlParameter[] { new SqlParameter("@xh", xjRecord.xh) }), "0").ToString();
            // decimal.Parse throws on empty or non-numeric text. The empty catch then leaves lblzt
            // as it was.
            try
            {
                // The branches are checked in order. Example: yxzxf 30 and zxf 32 fail the first
                // test, so the second branch reports a gap of 2. With yxzxf 32, yxxwxf 14 and a
                // required 18, the third branch reports a gap of 4.
                if (decimal.Parse(lblyxxf.Text) >= decimal.Parse(lblyxxf1.Text) && decimal.Parse(lblxwxf.Text) >= decimal.Parse(xscxxfjs))
                {
                    lblzt.Text = "学分已修完．";
                }
                else if (decimal.Parse(lblyxxf.Text) < decimal.Parse(lblyxxf1.Text))
                {
                    lblzt.Text = "学分未修完，还差 " + System.Convert.ToString(decimal.Parse(lblyxxf1.Text) - decimal.Parse(lblyxxf.Text)) + " 学分．";
                }
                else if (decimal.Parse(lblxwxf.Text) < decimal.Parse(xscxxfjs))
                {
                    lblzt.Text = "学位学分未修完，还差 " + System.Convert.ToString(decimal.Parse(xscxxfjs) - decimal.Parse(lblxwxf.Text)) + " 学分．";
                }
            }
            catch { }
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit so that Page_Load is attached to Load before
		/// the page raises that event.
		/// </summary>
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
			this.Linkbutton2.Click += new System.EventHandler(this.Linkbutton2_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
        private void Linkbutton2_Click(object sender, System.EventArgs e)
		{
			// Writes a script straight into the response, which closes the current browser window
			// when it runs.
			Response.Write("<script>window.close();</script>");		
		}


	}
}
