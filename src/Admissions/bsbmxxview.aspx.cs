/*
 * Shows one applicant's registration record as a read-only form. On the first request the page
 * parses the id query value and loads that applicant's row from zs_bswbxxb, with code-to-name
 * lookups done inside the SQL, then copies each column into a matching label. A syspara value
 * fetched when the page object is built decides how the major name column is selected. A separate
 * settings table supplies the year and unit shown in the title. Four free-text columns hold
 * repeating entries packed with separators and are unpacked by position into fixed grids of five
 * rows.
 */
namespace Gmis.Admissions
{
	using System;
    using System.Data;
    using System.Web.UI;
    using System.Web.UI.WebControls;
	using GmisData;
	public class bsbmxxview : System.Web.UI.Page
	{
        /// <summary>
        /// Each protected Label must share its ID with a control in the .aspx markup so ASP.NET
        /// binds the field to it; if only one side is renamed, the field stays null and BindData
        /// throws at its assignment.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblTitle;
        protected System.Web.UI.WebControls.Label lblsqbh;
        protected System.Web.UI.WebControls.Label lblxm;
        protected System.Web.UI.WebControls.Label lblxb;
        protected System.Web.UI.WebControls.Label lblmz;
        protected System.Web.UI.WebControls.Label lblxmpy;
        protected System.Web.UI.WebControls.Label lblhf;
        protected System.Web.UI.WebControls.Label lblksly;
        protected System.Web.UI.WebControls.Label lblzjlx;
        protected System.Web.UI.WebControls.Label lblzjhm;
        protected System.Web.UI.WebControls.Label lblcsrq;
        protected System.Web.UI.WebControls.Label lblzzmm;
        protected System.Web.UI.WebControls.Label lblxyjr;
        protected System.Web.UI.WebControls.Label lblcsd;
        protected System.Web.UI.WebControls.Label lbljgd;
        protected System.Web.UI.WebControls.Label lblhkszd;
        protected System.Web.UI.WebControls.Label lbldsszd;
        protected System.Web.UI.WebControls.Label lbldaszdw;
        protected System.Web.UI.WebControls.Label lbldaszdwdz;
        protected System.Web.UI.WebControls.Label lbldaszdwyzbm;
        /// <summary>
        /// Work history grid: five rows of three labels each, filled in row order from the parts of
        /// the xxgzjl column.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblny0;
        protected System.Web.UI.WebControls.Label lblzhdw0;
        protected System.Web.UI.WebControls.Label lblrhzw0;
        protected System.Web.UI.WebControls.Label lblny1;
        protected System.Web.UI.WebControls.Label lblzhdw1;
        protected System.Web.UI.WebControls.Label lblrhzw1;
        protected System.Web.UI.WebControls.Label lblny2;
        protected System.Web.UI.WebControls.Label lblzhdw2;
        protected System.Web.UI.WebControls.Label lblrhzw2;
        protected System.Web.UI.WebControls.Label lblny3;
        protected System.Web.UI.WebControls.Label lblzhdw3;
        protected System.Web.UI.WebControls.Label lblrhzw3;
        protected System.Web.UI.WebControls.Label lblny4;
        protected System.Web.UI.WebControls.Label lblzhdw4;
        protected System.Web.UI.WebControls.Label lblrhzw4;
        /// <summary>
        /// Second grid: five rows of three labels each, filled in row order from the parts of the
        /// jlcf column.
        /// </summary>
        protected System.Web.UI.WebControls.Label lbljlcfsj0;
        protected System.Web.UI.WebControls.Label lbljlcfdw0;
        protected System.Web.UI.WebControls.Label lbljlcf0;
        protected System.Web.UI.WebControls.Label lbljlcfsj1;
        protected System.Web.UI.WebControls.Label lbljlcfdw1;
        protected System.Web.UI.WebControls.Label lbljlcf1;
        protected System.Web.UI.WebControls.Label lbljlcfsj2;
        protected System.Web.UI.WebControls.Label lbljlcfdw2;
        protected System.Web.UI.WebControls.Label lbljlcf2;
        protected System.Web.UI.WebControls.Label lbljlcfsj3;
        protected System.Web.UI.WebControls.Label lbljlcfdw3;
        protected System.Web.UI.WebControls.Label lbljlcf3;
        protected System.Web.UI.WebControls.Label lbljlcfsj4;
        protected System.Web.UI.WebControls.Label lbljlcfdw4;
        protected System.Web.UI.WebControls.Label lbljlcf4;
        /// <summary>
        /// Family grid: five rows of four labels each, filled from the parts of the jtcy column.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblxm0;
        protected System.Web.UI.WebControls.Label lblybrgx0;
        protected System.Web.UI.WebControls.Label lblgzdw0;
        protected System.Web.UI.WebControls.Label lbllxdh0;
        protected System.Web.UI.WebControls.Label lblxm1;
        protected System.Web.UI.WebControls.Label lblybrgx1;
        protected System.Web.UI.WebControls.Label lblgzdw1;
        protected System.Web.UI.WebControls.Label lbllxdh1;
        protected System.Web.UI.WebControls.Label lblxm2;
        protected System.Web.UI.WebControls.Label lblybrgx2;
        protected System.Web.UI.WebControls.Label lblgzdw2;
        protected System.Web.UI.WebControls.Label lbllxdh2;
        protected System.Web.UI.WebControls.Label lblxm3;
        protected System.Web.UI.WebControls.Label lblybrgx3;
        protected System.Web.UI.WebControls.Label lblgzdw3;
        protected System.Web.UI.WebControls.Label lbllxdh3;
        protected System.Web.UI.WebControls.Label lblxm4;
        protected System.Web.UI.WebControls.Label lblybrgx4;
        protected System.Web.UI.WebControls.Label lblgzdw4;
        protected System.Web.UI.WebControls.Label lbllxdh4;
        /// <summary>
        /// Paper grid: five rows of two labels each, filled from the parts of the fblwzz column.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblkw0;
        protected System.Web.UI.WebControls.Label lbllwzzmc0;
        protected System.Web.UI.WebControls.Label lblkw1;
        protected System.Web.UI.WebControls.Label lbllwzzmc1;
        protected System.Web.UI.WebControls.Label lblkw2;
        protected System.Web.UI.WebControls.Label lbllwzzmc2;
        protected System.Web.UI.WebControls.Label lblkw3;
        protected System.Web.UI.WebControls.Label lbllwzzmc3;
        protected System.Web.UI.WebControls.Label lblkw4;
        protected System.Web.UI.WebControls.Label lbllwzzmc4;
        /// <summary>
        /// Degree and graduation labels for the later sections; the year-month ones among them are
        /// reformatted from a six-character value before display.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblhxsxwdw;
        protected System.Web.UI.WebControls.Label lblhxsxwzy;
        protected System.Web.UI.WebControls.Label lblhswny;
        protected System.Web.UI.WebControls.Label lblhxsxwzsbh;
        protected System.Web.UI.WebControls.Label lblbkbydw;
        protected System.Web.UI.WebControls.Label lblbkbyzy;
        protected System.Web.UI.WebControls.Label lblbkbyny;
        protected System.Web.UI.WebControls.Label lblbkbyzsbh;
        protected System.Web.UI.WebControls.Label lblhbkxlxs;
        protected System.Web.UI.WebControls.Label lblhssxwdw;
        protected System.Web.UI.WebControls.Label lblhssxwzy;
        protected System.Web.UI.WebControls.Label lblhssxwny;
        protected System.Web.UI.WebControls.Label lblhssxwzsbh;
        protected System.Web.UI.WebControls.Label lblssbydw;
        protected System.Web.UI.WebControls.Label lblssbyzy;
        protected System.Web.UI.WebControls.Label lblssbyny;
        protected System.Web.UI.WebControls.Label lblssbyzsbh;
        protected System.Web.UI.WebControls.Label lblzhxwm;
        protected System.Web.UI.WebControls.Label lblzhxl;
        protected System.Web.UI.WebControls.Label lblzxszcxh;
        protected System.Web.UI.WebControls.Label lbldwmc;
        protected System.Web.UI.WebControls.Label lblbkyx;
        protected System.Web.UI.WebControls.Label lblbkzym;
        protected System.Web.UI.WebControls.Label lblbkzy;
        protected System.Web.UI.WebControls.Label lblbkbsxm;
        protected System.Web.UI.WebControls.Label lblyjfx;
        protected System.Web.UI.WebControls.Label lblksfs;
        protected System.Web.UI.WebControls.Label lblbklb;
        protected System.Web.UI.WebControls.Label lblzxjh;
        protected System.Web.UI.WebControls.Label lbldxwpdw;
        protected System.Web.UI.WebControls.Label lblwgym;
        protected System.Web.UI.WebControls.Label lblwgymc;
        protected System.Web.UI.WebControls.Label lblywk1m;
        protected System.Web.UI.WebControls.Label lblywk1mc;
        protected System.Web.UI.WebControls.Label lblywk2m;
        protected System.Web.UI.WebControls.Label lblywk2mc;
        protected System.Web.UI.WebControls.Label lblkstxdz;
        protected System.Web.UI.WebControls.Label lblkstxdzyzbm;
        protected System.Web.UI.WebControls.Label lblgddh;
        protected System.Web.UI.WebControls.Label lblyddh;
        protected System.Web.UI.WebControls.Label lblksdzyx;
	    /// <summary>
	    /// Runs when the page object is constructed, so the query executes on every request,
	    /// postbacks included, before Page_Load. BindData reads Rows[0], so syspara must return at
	    /// least one row or that read throws.
	    /// </summary>
	    private DataTable snum = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select xxdm from syspara").Tables[0];
		private void Page_Load(object sender, System.EventArgs e)
		{
            
            // Data is bound only on the first GET. On postback the labels keep their text through
            // view state instead of querying the database again.
            if (!this.Page.IsPostBack)
			{
                BindData();
			}
		}
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindData()
        {
            // A missing or non-numeric id makes TryParse fail, and the method returns before any
            // label is set. The page then shows only the markup defaults.
            long userId;
            if (!long.TryParse(Request.QueryString["id"], out userId))
                return;
            string strsql = "";
            // A null gender code is treated as '1', so an applicant with no code shows 男. Every
            // other value, including an empty string, shows 女.
            string query = "select a.xm,case when isnull(a.xbm,'1')='1' then '男' else '女' end xb,";
            // Only a stored '0' gives 否. A null becomes an empty string, which is not '0', so a
            // missing value shows 是.
            query += "case when isnull(hfm,'')='0' then '否' else '是' end hf,";
            // These lookups are scalar subqueries. A code with no match yields NULL, which becomes
            // an empty label. A code that matches more than one row makes SQL Server raise an
            // error for the whole query.
            query += "mz=(select mz from dm_mz where mzm=a.mzm),xmpy,ksly=(select ksly from dm_ksly_bs where kslym=a.kslym),";
            query += "zjlx=(select zjlx from dm_zjlxm where zjlxm=a.zjlx),";
            // Style 120 produces yyyy-mm-dd hh:mi:ss, and varchar(10) keeps only the first ten
            // characters. For example, a stored birth date becomes 1990-05-01 with no time part.
            query += "convert(varchar(10),csrq,120) as csrq,";
            query += "zzmm=(select zzmm from dm_zzmm where zzmmm=a.zzmmm),";
            // Empty, null and '3' all map to 否; '1' and '2' map to their own texts. Any other code
            // falls through the CASE to NULL and shows as an empty label.
            query += "case when isnull(xyjrm,'')='' then '否' when isnull(xyjrm,'')='3' then '否' when isnull(xyjrm,'')='1' then '军队在职干部' when isnull(xyjrm,'')='2' then '军校学员' end xyjr,";
            query += "zjhm,csd=(select dqmc from dm_xzqh where xzqh=a.csdm),";
            query += "jgd=(select dqmc from dm_xzqh where xzqh=a.jgdm),";
            query += "hkszd=(select dqmc from dm_xzqh where xzqh=a.hkszdm),";
            query += "daszd=(select dqmc from dm_xzqh where xzqh=a.daszdm),daszdw,";
            query += "daszdwdz,daszdwyzbm,xxgzjl,jlcf,jtcy,fblwzz,xsxwdw,xsxwzymc,";
            query += "xsxwny,xsxwzsbh,bkbydwmc,bkbyzymc,bkbyny,bkbyzsbh,bkxxxs=(select dmmc from dm_bkxxxs_bs where dm=a.bkxxxs),";
            query += "ssxwdw,ssxwzymc,ssxwny,ssxwzsbh,ssbydw,ssbyzymc,ssbyny,ssbyzsbh,";
            query += "zhxw=(select dmmc from dm_xwlx_bs where dm=a.xwm),zhxl=(select xl from dm_zhxl_bs where xlm=a.xlm),";
            query += "zcxh,bkyx=(select xsmc from py_xs where xsbh=a.bkyxsm),bkzydm,";
             // When the xxdm value equals this literal, bkzymc is read straight from the applicant
             // row. Otherwise it is replaced by the name looked up in py_zy through bkzydm. Both
             // branches give the column the same name, so the label assignment later does not
             // change.
             if (snum.Rows[0]["xxdm"].ToString() == "10288")
                 query += "bkzymc,";
             else
                query += "bkzymc=(select mc from py_zy where  zydm=a.bkzydm),";
            query += "bkbdxm as dsxm,";
            query += "bkyjfxmc,";
            query += "ksfs=(select dmmc from dm_ksfs_bs where dm=a.ksfsm),bklb=(select bklb from dm_bklbm_bs where bklbm=a.bklbm),";
            query += "zxjh=(select zxjh from dm_zxjh where zxjhm=a.zxjh),dxwpdw,txdz,yzbm,lxdh,yddh,dzxx,";
            query += "wgym,wgymc,ywk1m,ywk1mc,ywk2m,ywk2mc";//增加外国语考试编码，名称，语种1，2考试编码，名称
            // The value appended here is the parsed long, not the raw query text. An id of "0042"
            // is therefore queried as userid=42.
            query += " from zs_bswbxxb a where userid=" + userId.ToString() + "";
            DataSet ds = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, query);
            DataTable dt = ds.Tables[0];
            // With no matching row, nothing below runs, the title included.
            if (dt.Rows.Count > 0)
            {
                // The two statements are sent as one batch with no separator other than the space,
                // so a single call returns two result sets. Tables[0] holds zsnd and Tables[1]
                // holds dwmc.
                strsql += "select zsnd from zs_bszsbmsz1 ";
                strsql += "select dwmc from zs_bszsbmsz1";
                DataTable dtnd = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strsql).Tables[0];//年度
                // The same batch is run a second time just to take its second result set. Both
                // tables read only their first row.
                DataTable dtdw = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strsql).Tables[1];//单位
                // Both settings tables must have at least one row here, or Rows[0] throws. The
                // title combines the year, the unit name and fixed text.
                lblTitle.Text = dtnd.Rows[0]["zsnd"].ToString() + "年报考" + dtdw.Rows[0]["dwmc"] + "博士学位研究生登记表";
                // Shows the id exactly as typed in the query string. For "0042" the label reads
                // 0042 even though the record was found as 42.
                lblsqbh.Text = Request.QueryString["id"].ToString();
                lblxm.Text = dt.Rows[0]["xm"].ToString();
                lblxb.Text = dt.Rows[0]["xb"].ToString();
                lblhf.Text = dt.Rows[0]["hf"].ToString();
                lblmz.Text = dt.Rows[0]["mz"].ToString();
                lblxmpy.Text = dt.Rows[0]["xmpy"].ToString();
                lblksly.Text = dt.Rows[0]["ksly"].ToString();
                lblzjlx.Text = dt.Rows[0]["zjlx"].ToString();
                lblzjhm.Text = dt.Rows[0]["zjhm"].ToString();
                lblcsrq.Text = dt.Rows[0]["csrq"].ToString();
                lblzzmm.Text = dt.Rows[0]["zzmm"].ToString();
                lblxyjr.Text = dt.Rows[0]["xyjr"].ToString();
                lblcsd.Text = dt.Rows[0]["csd"].ToString();
                lbljgd.Text = dt.Rows[0]["jgd"].ToString();
                lblhkszd.Text = dt.Rows[0]["hkszd"].ToString();
                lbldsszd.Text = dt.Rows[0]["daszd"].ToString();
                lbldaszdw.Text = dt.Rows[0]["daszdw"].ToString();
                lbldaszdwdz.Text = dt.Rows[0]["daszdwdz"].ToString();
                lbldaszdwyzbm.Text = dt.Rows[0]["daszdwyzbm"].ToString();
                //工作经历
                string[] g;
                // Both '#' and '|' act as separators, because every '#' is turned into '|' before
                // the split. For example, "2015.09#Unit A|Post" splits into three parts.
                string sg = dt.Rows[0]["xxgzjl"].ToString().Replace("#", "|");
                g = sg.Split('|');
                // A value without any separator splits into one part and is skipped, so a lone
                // entry is not shown. An empty column is skipped the same way.
                if (g.Length > 1)
                {
                    int ig = g.Length;
                    // Parts are placed by position, three per row: parts 0–2 go to row 0, parts
                    // 3–5 to row 1, and so on up to part 14. The upper bound of 16 allows fifteen
                    // values plus an empty part left by a trailing separator. With 17 or more
                    // parts no condition holds, and the whole grid keeps its markup text. For
                    // example, 7 parts fill row 0, row 1 and the first label of row 2.
                    if (ig >= 1 && ig <= 16) lblny0.Text = g[0].ToString();
                    if (ig >= 2 && ig <= 16) lblzhdw0.Text = g[1].ToString();
                    if (ig >= 3 && ig <= 16) lblrhzw0.Text = g[2].ToString();
                    if (ig >= 4 && ig <= 16) lblny1.Text = g[3].ToString();
                    if (ig >= 5 && ig <= 16) lblzhdw1.Text = g[4].ToString();
                    if (ig >= 6 && ig <= 16) lblrhzw1.Text = g[5].ToString();
                    if (ig >= 7 && ig <= 16) lblny2.Text = g[6].ToString();
                    if (ig >= 8 && ig <= 16) lblzhdw2.Text = g[7].ToString();
                    if (ig >= 9 && ig <= 16) lblrhzw2.Text = g[8].ToString();
                    if (ig >= 10 && ig <= 16) lblny3.Text = g[9].ToString();
                    if (ig >= 11 && ig <= 16) lblzhdw3.Text = g[10].ToString();
                    if (ig >= 12 && ig <= 16) lblrhzw3.Text = g[11].ToString();
                    if (ig >= 13 && ig <= 16) lblny4.Text = g[12].ToString();
                    if (ig >= 14 && ig <= 16) lblzhdw4.Text = g[13].ToString();
                    if (ig >= 15 && ig <= 16) lblrhzw4.Text = g[14].ToString();
                }
                //奖励惩罚
                string[] f;
                // Uses the same split, threshold and three-per-row placement as the work history
                // block, with the same 16-part ceiling.
                string sf = dt.Rows[0]["jlcf"].ToString().Replace("#", "|");
                f = sf.Split('|');
                if (f.Length > 1)
                {
                    int i = f.Length;
                    if (i >= 1 && i <= 16) lbljlcfsj0.Text = f[0].ToString();
                    if (i >= 2 && i <= 16) lbljlcfdw0.Text = f[1].ToString();
                    if (i >= 3 && i <= 16) lbljlcf0.Text = f[2].ToString();
                    if (i >= 4 && i <= 16) lbljlcfsj1.Text = f[3].ToString();
                    if (i >= 5 && i <= 16) lbljlcfdw1.Text = f[4].ToString();
                    if (i >= 6 && i <= 16) lbljlcf1.Text = f[5].ToString();
                    if (i >= 7 && i <= 16) lbljlcfsj2.Text = f[6].ToString();
                    if (i >= 8 && i <= 16) lbljlcfdw2.Text = f[7].ToString();
                    if (i >= 9 && i <= 16) lbljlcf2.Text = f[8].ToString();
                    if (i >= 10 && i <= 16) lbljlcfsj3.Text = f[9].ToString();
                    if (i >= 11 && i <= 16) lbljlcfdw3.Text = f[10].ToString();
                    if (i >= 12 && i <= 16) lbljlcf3.Text = f[11].ToString();
                    if (i >= 13 && i <= 16) lbljlcfsj4.Text = f[12].ToString();
                    if (i >= 14 && i <= 16) lbljlcfdw4.Text = f[13].ToString();
                    if (i >= 15 && i <= 16) lbljlcf4.Text = f[14].ToString();
                }
                //家庭成员
                string[] e;
                // Four parts per row here, so five rows take 20 parts. The ceiling is 21 to allow
                // a trailing empty part. For example, 9 parts fill rows 0 and 1 and the first
                // label of row 2.
                string se = dt.Rows[0]["jtcy"].ToString().Replace("#", "|");
                e = se.Split('|');
                if (e.Length > 1)
                {
                    int ie = e.Length;
                    if (ie >= 1 && ie <= 21) lblxm0.Text = e[0].ToString();
                    if (ie >= 2 && ie <= 21) lblybrgx0.Text = e[1].ToString();
                    if (ie >= 3 && ie <= 21) lblgzdw0.Text = e[2].ToString();
                    if (ie >= 4 && ie <= 21) lbllxdh0.Text = e[3].ToString();
                    if (ie >= 5 && ie <= 21) lblxm1.Text = e[4].ToString();
                    if (ie >= 6 && ie <= 21) lblybrgx1.Text = e[5].ToString();
                    if (ie >= 7 && ie <= 21) lblgzdw1.Text = e[6].ToString();
                    if (ie >= 8 && ie <= 21) lbllxdh1.Text = e[7].ToString();
                    if (ie >= 9 && ie <= 21) lblxm2.Text = e[8].ToString();
                    if (ie >= 10 && ie <= 21) lblybrgx2.Text = e[9].ToString();
                    if (ie >= 11 && ie <= 21) lblgzdw2.Text = e[10].ToString();
                    if (ie >= 12 && ie <= 21) lbllxdh2.Text = e[11].ToString();
                    if (ie >= 13 && ie <= 21) lblxm3.Text = e[12].ToString();
                    if (ie >= 14 && ie <= 21) lblybrgx3.Text = e[13].ToString();
                    if (ie >= 15 && ie <= 21) lblgzdw3.Text = e[14].ToString();
                    if (ie >= 16 && ie <= 21) lbllxdh3.Text = e[15].ToString();
                    if (ie >= 17 && ie <= 21) lblxm4.Text = e[16].ToString();
                    if (ie >= 18 && ie <= 21) lblybrgx4.Text = e[17].ToString();
                    if (ie >= 19 && ie <= 21) lblgzdw4.Text = e[18].ToString();
                    if (ie >= 20 && ie <= 21) lbllxdh4.Text = e[19].ToString();
                }
                //发表论文
                string[] lw;
                // Two parts per row, so five rows take 10 parts, and the ceiling is 11. An odd
                // count leaves the last row with only its first label set.
                string slw = dt.Rows[0]["fblwzz"].ToString().Replace("#", "|");
                lw = slw.Split('|');
                if (lw.Length > 1)
                {
                    int ilw = lw.Length;
                    if (ilw >= 1 && ilw <= 11) lblkw0.Text = lw[0].ToString();
                    if (ilw >= 2 && ilw <= 11) lbllwzzmc0.Text = lw[1].ToString();
                    if (ilw >= 3 && ilw <= 11) lblkw1.Text = lw[2].ToString();
                    if (ilw >= 4 && ilw <= 11) lbllwzzmc1.Text = lw[3].ToString();
                    if (ilw >= 5 && ilw <= 11) lblkw2.Text = lw[4].ToString();
                    if (ilw >= 6 && ilw <= 11) lbllwzzmc2.Text = lw[5].ToString();
                    if (ilw >= 7 && ilw <= 11) lblkw3.Text = lw[6].ToString();
                    if (ilw >= 8 && ilw <= 11) lbllwzzmc3.Text = lw[7].ToString();
                    if (ilw >= 9 && ilw <= 11) lblkw4.Text = lw[8].ToString();
                    if (ilw >= 10 && ilw <= 11) lbllwzzmc4.Text = lw[9].ToString();
                }
                //二
                lblhxsxwdw.Text = dt.Rows[0]["xsxwdw"].ToString();
                lblhxsxwzy.Text = dt.Rows[0]["xsxwzymc"].ToString();
                // A non-empty value must have at least six characters, read as four-digit year
                // then two-digit month. "201807" becomes 2018年07月, and a shorter non-empty value
                // makes Substring throw. An empty value leaves the label unchanged.
                if (dt.Rows[0]["xsxwny"].ToString() != "")
                    lblhswny.Text = dt.Rows[0]["xsxwny"].ToString().Substring(0, 4) + "年" + dt.Rows[0]["xsxwny"].ToString().Substring(4, 2) + "月";
                lblhxsxwzsbh.Text = dt.Rows[0]["xsxwzsbh"].ToString();
                lblbkbydw.Text = dt.Rows[0]["bkbydwmc"].ToString();
                lblbkbyzy.Text = dt.Rows[0]["bkbyzymc"].ToString();
                // Same year-month formatting and six-character precondition as above.
                if (dt.Rows[0]["bkbyny"].ToString() != "")
                    lblbkbyny.Text = dt.Rows[0]["bkbyny"].ToString().Substring(0, 4) + "年" + dt.Rows[0]["bkbyny"].ToString().Substring(4, 2) + "月";
                lblbkbyzsbh.Text = dt.Rows[0]["bkbyzsbh"].ToString();
                lblhbkxlxs.Text = dt.Rows[0]["bkxxxs"].ToString();
                //三
                lblhssxwdw.Text = dt.Rows[0]["ssxwdw"].ToString();
                lblhssxwzy.Text = dt.Rows[0]["ssxwzymc"].ToString();
                // Same year-month formatting and six-character precondition as above.
                if (dt.Rows[0]["ssxwny"].ToString() != "")
                    lblhssxwny.Text = dt.Rows[0]["ssxwny"].ToString().Substring(0, 4) + "年" + dt.Rows[0]["ssxwny"].ToString().Substring(4, 2) + "月";
                lblhssxwzsbh.Text = dt.Rows[0]["ssxwzsbh"].ToString();
                lblssbydw.Text = dt.Rows[0]["ssbydw"].ToString();
                lblssbyzy.Text = dt.Rows[0]["ssbyzymc"].ToString();
                // Same year-month formatting and six-character precondition as above.
                if (dt.Rows[0]["ssbyny"].ToString() != "")
                    lblssbyny.Text = dt.Rows[0]["ssbyny"].ToString().Substring(0, 4) + "年" + dt.Rows[0]["ssbyny"].ToString().Substring(4, 2) + "月";
                lblssbyzsbh.Text = dt.Rows[0]["ssbyzsbh"].ToString();
                //四
                lblzhxwm.Text = dt.Rows[0]["zhxw"].ToString();
                lblzhxl.Text = dt.Rows[0]["zhxl"].ToString();
                lblzxszcxh.Text = dt.Rows[0]["zcxh"].ToString();
                //五
                lbldwmc.Text = dtdw.Rows[0]["dwmc"].ToString();
                lblbkzym.Text = dt.Rows[0]["bkzydm"].ToString();
                lblbkyx.Text = dt.Rows[0]["bkyx"].ToString();
                lblbkzy.Text = dt.Rows[0]["bkzymc"].ToString();
                // Reads dsxm, the alias that the query gives to bkbdxm.
                lblbkbsxm.Text = dt.Rows[0]["dsxm"].ToString();
                lblyjfx.Text = dt.Rows[0]["bkyjfxmc"].ToString();
                lblksfs.Text = dt.Rows[0]["ksfs"].ToString();
                lblbklb.Text = dt.Rows[0]["bklb"].ToString();
                lblzxjh.Text = dt.Rows[0]["zxjh"].ToString();
                //六
                lbldxwpdw.Text = dt.Rows[0]["dxwpdw"].ToString();
                lblwgym.Text = dt.Rows[0]["wgym"].ToString();
                lblwgymc.Text = dt.Rows[0]["wgymc"].ToString();//增加外国语考试编码，名称，语种1，2考试编码，名称
                lblywk1m.Text = dt.Rows[0]["ywk1m"].ToString();
                lblywk1mc.Text = dt.Rows[0]["ywk1mc"].ToString();
                lblywk2mc.Text = dt.Rows[0]["ywk2mc"].ToString();//增加外国语考试编码，名称，语种1，2考试编码，名称
                lblywk2m.Text = dt.Rows[0]["ywk2m"].ToString();
                // The contact labels map txdz, yzbm, lxdh and dzxx from the query to their display
                // fields. These column names differ from the label names, so they must be changed
                // together.
                lblkstxdz.Text = dt.Rows[0]["txdz"].ToString();
                lblkstxdzyzbm.Text = dt.Rows[0]["yzbm"].ToString();
                lblgddh.Text = dt.Rows[0]["lxdh"].ToString();
                lblyddh.Text = dt.Rows[0]["yddh"].ToString();
                lblksdzyx.Text = dt.Rows[0]["dzxx"].ToString();
            }
        }
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches Page_Load to the Load event before base.OnInit runs.
		/// Without that line BindData would never be called and every label would keep its markup
		/// text.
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
            this.Load +=new EventHandler(Page_Load);
		}
		#endregion
	}
}
