/*
 * Produces a printable summary table of applications. On load, the page reads a SQL filter
 * fragment and two year values from session and loads the matching rows of xk_bsdssqb_jbxx into
 * ds. It then runs a series of per-user queries against detail tables and writes counts and lists
 * into blank placeholder columns added by the base select. Multi-valued cells are built by
 * appending each value plus "<hr>" and then cutting off the final separator. The session keys are
 * removed once read, so each render depends on "bsdssqbhzsql" being set again beforehand.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using Nsoft.Common;
using GmisData;
namespace Gmis.Enrollment.DeclarationPages
{
    public class bsdssqbhzprint : PageBase
    {
        protected System.Web.UI.WebControls.Label lblprinttime;
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.Label lblTitle;
        /// <summary>
        /// Starts as an empty DataSet so it is never null when the session filter is absent;
        /// Page_Load replaces it with the query result, whose first table is edited row by row.
        /// </summary>
        protected DataSet ds = new DataSet();
        /// <summary>
        /// Scratch table reused by every per-user query in the loop; each step overwrites it, so it
        /// carries nothing between steps or rows.
        /// </summary>
        private DataTable dt = null;

        #region Page_Load

        /// <summary>
        /// Does nothing unless the filter fragment is in session, leaving the labels and ds at
        /// their defaults.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            if (Session["bsdssqbhzsql"] != null)
            {
                // Each '' alias adds an empty string column, so the loop can append to it with +=
                // or overwrite it without adding columns. Rows whose status is null or 0 are
                // excluded before any session filter applies.
                string fsql = "select *,'' dzsjs,'' sddzjs,'' cbzz1,'' cbzz2,'' cbjc1,'' cbjc2,'' fblw1,'' fblw2,'' fblw3,'' fblw4,'' hjgj1,'' hjgj2,'' hjgj3,'' hjsb1,'' hjsb2,'' hjsb3,'' hjqt1,'' hjqt2,'' hjqt3,'' cdxmgj1,'' cdxmgj2,'' cdxmsb1,'' cdxmsb2,'' cdxmjj1,'' cdxmjj2,'' wcxmjj1,'' wcxmjj2,'' wcxmgj1,'' wcxmgj2,'' wcxmsb1,'' wcxmsb2,'' mqcdxmgj1,''mqcdxmgj2,'' mqcdxmgj3,'' mqcdxmsb1,''mqcdxmsb2,'' mqcdxmsb3,'' mqcdxmjj1,''mqcdxmjj2,'' mqcdxmjj3,'' xzzdbsqk,'' jsnzsssqk,'' bskc,'' sskc,'' fwhbjty,'' fwhbjzs from xk_bsdssqb_jbxx where isnull(status,0)>=1";
                // The fragment is pasted directly after ">=1" and directly before "order by", so
                // it must begin with whitespace (e.g. " and dw='x'") and end with whitespace or
                // the SQL text runs together.
                fsql += Session["bsdssqbhzsql"].ToString();
                fsql += "order by dw,userid ";
                ds = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, fsql);
                // Equal years produce the single-year title, e.g. nd=2020, nd1=2020 gives
                // ApplicationTitle + "2020" + suffix. Different years produce the range form,
                // which joins them with "--". A missing key counts as "", so two missing keys also
                // take the single-year branch.
                if (Convert.ToString((ts.IsNull(Session["bsdssqbhz_nd"], ""))) == Convert.ToString(ts.IsNull(Session["bsdssqbhz_nd1"], "")))
                    lblTitle.Text = ApplicationTitle.ToString() + Convert.ToString(ts.IsNull(Session["bsdssqbhz_nd"], "")) + "年度博士生指导教师申请材料汇总表";
                else
                    lblTitle.Text = ApplicationTitle.ToString() + Convert.ToString(ts.IsNull(Session["bsdssqbhz_nd"], "")) + "年度--" + Convert.ToString(ts.IsNull(Session["bsdssqbhz_nd1"], "")) + "年度博士生指导教师申请材料汇总表";
                // Both year keys are cleared so a later visit does not reuse this selection's
                // years.
                Session.Remove("bsdssqbhz_nd");
                Session.Remove("bsdssqbhz_nd1");
                // The count shows how many base rows matched, fixed before any per-row processing.
                lblNum.Text = "(共:" + ds.Tables[0].Rows.Count.ToString() + "人)";

                #region



                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // BeginEdit/EndEdit bracket all the cell changes made for this row; EndEdit
                    // runs after the try block whether or not a step failed.
                    dr.BeginEdit();
                    try
                    {
                        // Doubling single quotes lets the userid sit inside the '...' literals of
                        // every query below.
                        string userid = dr["userid"].ToString().Replace("'", "''");
                        // zgxw "2" puts the hdsj date into dzsjs, "3" puts it into sddzjs, and any
                        // other value or null blanks both. Style 120 cut to varchar(10) yields the
                        // yyyy-mm-dd part. When the value is not "2", the same zgxw query runs a
                        // second time for the next test.
                        if (Convert.ToString(ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select zgxw from xk_bsdssqb_jbxx where userid='" + userid + "'"), "")) == "2")
                        {
                            dr["dzsjs"] = Convert.ToString(ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select convert(varchar(10),hdsj,120) from xk_bsdssqb_jbxx where userid='" + userid + "'"), ""));
                            dr["sddzjs"] = "";
                        }
                        else if (Convert.ToString(ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select zgxw from xk_bsdssqb_jbxx where userid='" + userid + "'"), "")) == "3")
                        {
                            dr["sddzjs"] = Convert.ToString(ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select convert(varchar(10),hdsj,120) from xk_bsdssqb_jbxx where userid='" + userid + "'"), ""));
                            dr["dzsjs"] = "";
                        }
                        else
                        {
                            dr["sddzjs"] = "";
                            dr["dzsjs"] = "";
                        }

                        // Groups lb='1' rows by pm and appends one "count<hr>" and "pm<hr>" per
                        // group. For example, groups (2,'1') and (1,'3') give cbzz1 "2<hr>1<hr>"
                        // and cbzz2 "1<hr>3<hr>", trimmed to "2<hr>1" and "1<hr>3". No rows leaves
                        // both cells "".
                        dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select count(*) bs,pm from xk_bsdssqb_cbzzjcqk where userid='" + userid + "' and lb='1' group by pm ").Tables[0];
                        foreach (DataRow dtr in dt.Rows)
                        {
                            dr["cbzz1"] += dtr["bs"].ToString() + "<hr>";
                            dr["cbzz2"] += dtr["pm"].ToString() + "<hr>";
                        }
                        // "<hr>" is 4 characters, so the Substring removes exactly the last
                        // separator. A cell holding only "<hr>" (one group with an empty value)
                        // fails the > 4 check, and then neither column of the pair is trimmed.
                        if (dr["cbzz1"].ToString().Length > 4 && dr["cbzz2"].ToString().Length > 4)
                        {
                            dr["cbzz1"] = dr["cbzz1"].ToString().Substring(0, dr["cbzz1"].ToString().Length - 4);
                            dr["cbzz2"] = dr["cbzz2"].ToString().Substring(0, dr["cbzz2"].ToString().Length - 4);
                        }

                        // Same count-and-list build as above, for lb='2' rows, into cbjc1/cbjc2.
                        dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select count(*) bs,pm from xk_bsdssqb_cbzzjcqk where userid='" + userid + "' and lb='2' group by pm ").Tables[0];
                        foreach (DataRow dtr in dt.Rows)
                        {
                            dr["cbjc1"] += dtr["bs"].ToString() + "<hr>";
                            dr["cbjc2"] += dtr["pm"].ToString() + "<hr>";
                        }
                        if (dr["cbjc1"].ToString().Length > 4 && dr["cbjc2"].ToString().Length > 4)
                        {
                            dr["cbjc1"] = dr["cbjc1"].ToString().Substring(0, dr["cbjc1"].ToString().Length - 4);
                            dr["cbjc2"] = dr["cbjc2"].ToString().Substring(0, dr["cbjc2"].ToString().Length - 4);
                        }

                        // Returns exactly one aggregate row. gn counts gnw starting '1' with
                        // pm='1', gw counts gnw starting '2' with pm='1', zs counts all rows, and
                        // dyzz counts rows flagged in sci, ei or istp. With no rows, SUM yields
                        // NULL, so all four cells become "" rather than "0".
                        dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select sum(case when left(gnw,1)='1' and pm='1' then 1 else 0 end) gn,sum(case when left(gnw,1)='2' and pm='1' then 1 else 0 end) gw,sum(1) zs,sum(case when sci='1' or ei='1' or istp='1' then 1 else 0 end) dyzz from xk_bsdssqb_fblwqk  where  userid='" + userid + "' ").Tables[0];
                        // fblw1 receives gw and fblw2 receives gn, in that order.
                        dr["fblw1"] = dt.Rows[0]["gw"].ToString();
                        dr["fblw2"] = dt.Rows[0]["gn"].ToString();
                        dr["fblw3"] = dt.Rows[0]["zs"].ToString();
                        dr["fblw4"] = dt.Rows[0]["dyzz"].ToString();

                        // The correlated subquery replaces the dj code with its lwhjdc text from
                        // dm_lwhjdc; grouping and ordering use the raw dj and pm. An unmatched
                        // code gives an empty dj entry. This block covers bjbm='1'.
                        dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select count(*) cs,dj=(select lwhjdc from dm_lwhjdc where lwhjdcm=xk_bsdssqb_cghjqk.dj),pm from xk_bsdssqb_cghjqk where  userid='" + userid + "' and bjbm='1' group by dj,pm order by dj,pm ").Tables[0];
                        foreach (DataRow dtr in dt.Rows)
                        {
                            dr["hjgj1"] += dtr["cs"].ToString() + "<hr>";
                            dr["hjgj2"] += dtr["dj"].ToString() + "<hr>";
                            dr["hjgj3"] += dtr["pm"].ToString() + "<hr>";
                        }
                        // All three cells must pass the length check before any is trimmed,
                        // keeping the three lists aligned entry for entry.
                        if (dr["hjgj1"].ToString().Length > 4 && dr["hjgj2"].ToString().Length > 4 && dr["hjgj3"].ToString().Length > 4)
                        {
                            dr["hjgj1"] = dr["hjgj1"].ToString().Substring(0, dr["hjgj1"].ToString().Length - 4);
                            dr["hjgj2"] = dr["hjgj2"].ToString().Substring(0, dr["hjgj2"].ToString().Length - 4);
                            dr["hjgj3"] = dr["hjgj3"].ToString().Substring(0, dr["hjgj3"].ToString().Length - 4);
                        }

                        // Same award grouping for bjbm='2', into the hjsb cells.
                        dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select count(*) cs,dj=(select lwhjdc from dm_lwhjdc where lwhjdcm=xk_bsdssqb_cghjqk.dj),pm from xk_bsdssqb_cghjqk where  userid='" + userid + "' and bjbm='2' group by dj,pm order by dj,pm ").Tables[0];
                        foreach (DataRow dtr in dt.Rows)
                        {
                            dr["hjsb1"] += dtr["cs"].ToString() + "<hr>";
                            dr["hjsb2"] += dtr["dj"].ToString() + "<hr>";
                            dr["hjsb3"] += dtr["pm"].ToString() + "<hr>";
                        }
                        if (dr["hjsb1"].ToString().Length > 4 && dr["hjsb2"].ToString().Length > 4 && dr["hjsb3"].ToString().Length > 4)
                        {
                            dr["hjsb1"] = dr["hjsb1"].ToString().Substring(0, dr["hjsb1"].ToString().Length - 4);
                            dr["hjsb2"] = dr["hjsb2"].ToString().Substring(0, dr["hjsb2"].ToString().Length - 4);
                            dr["hjsb3"] = dr["hjsb3"].ToString().Substring(0, dr["hjsb3"].ToString().Length - 4);
                        }
                        // bjbm '3' and '4' are merged into one group set, so equal dj/pm pairs
                        // from both codes count together.
                        dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select count(*) cs,dj=(select lwhjdc from dm_lwhjdc where lwhjdcm=xk_bsdssqb_cghjqk.dj),pm from xk_bsdssqb_cghjqk where  userid='" + userid + "' and (bjbm='4' or bjbm='3') group by dj,pm order by dj,pm ").Tables[0];
                        foreach (DataRow dtr in dt.Rows)
                        {
                            dr["hjqt1"] += dtr["cs"].ToString() + "<hr>";
                            dr["hjqt2"] += dtr["dj"].ToString() + "<hr>";
                            dr["hjqt3"] += dtr["pm"].ToString() + "<hr>";
                        }
                        if (dr["hjqt1"].ToString().Length > 4 && dr["hjqt2"].ToString().Length > 4 && dr["hjqt3"].ToString().Length > 4)
                        {
                            dr["hjqt1"] = dr["hjqt1"].ToString().Substring(0, dr["hjqt1"].ToString().Length - 4);
                            dr["hjqt2"] = dr["hjqt2"].ToString().Substring(0, dr["hjqt2"].ToString().Length - 4);
                            dr["hjqt3"] = dr["hjqt3"].ToString().Substring(0, dr["hjqt3"].ToString().Length - 4);
                        }

                        // Groups projects whose xmly starts with '1' by field2 and sums kyjf after
                        // converting it to numeric(8,2), with null treated as 0. A kyjf value that
                        // will not convert raises an error, which ends this row's processing at
                        // the catch below.
                        dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select count(*) bs,field2,sum(isnull(Convert(numeric(8,2),kyjf),0)) kyjf from xk_bsdssqb_mqcdxm where userid='" + userid + "' and left(xmly,1)='1' group by field2 ").Tables[0];
                        foreach (DataRow dtr in dt.Rows)
                        {
                            dr["mqcdxmgj1"] += dtr["bs"].ToString() + "<hr>";
                            dr["mqcdxmgj2"] += dtr["field2"].ToString() + "<hr>";
                            dr["mqcdxmgj3"] += dtr["kyjf"].ToString() + "<hr>";
                        }
                        // Only the first two cells are tested, but the third is trimmed with them.
                        // Each group appends to all three cells, so their trailing separators
                        // match.
                        if (dr["mqcdxmgj1"].ToString().Length > 4 && dr["mqcdxmgj2"].ToString().Length > 4)
                        {
                            dr["mqcdxmgj1"] = dr["mqcdxmgj1"].ToString().Substring(0, dr["mqcdxmgj1"].ToString().Length - 4);
                            dr["mqcdxmgj2"] = dr["mqcdxmgj2"].ToString().Substring(0, dr["mqcdxmgj2"].ToString().Length - 4);
                            dr["mqcdxmgj3"] = dr["mqcdxmgj3"].ToString().Substring(0, dr["mqcdxmgj3"].ToString().Length - 4);
                        }

                        // Same project summary for xmly starting with '2', into the mqcdxmsb
                        // cells.
                        dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select count(*) bs,field2,sum(isnull(Convert(numeric(8,2),kyjf),0)) kyjf from xk_bsdssqb_mqcdxm where userid='" + userid + "' and left(xmly,1)='2' group by field2 ").Tables[0];
                        foreach (DataRow dtr in dt.Rows)
                        {
                            dr["mqcdxmsb1"] += dtr["bs"].ToString() + "<hr>";
                            dr["mqcdxmsb2"] += dtr["field2"].ToString() + "<hr>";
                            dr["mqcdxmsb3"] += dtr["kyjf"].ToString() + "<hr>";
                        }
                        if (dr["mqcdxmsb1"].ToString().Length > 4 && dr["mqcdxmsb2"].ToString().Length > 4)
                        {
                            dr["mqcdxmsb1"] = dr["mqcdxmsb1"].ToString().Substring(0, dr["mqcdxmsb1"].ToString().Length - 4);
                            dr["mqcdxmsb2"] = dr["mqcdxmsb2"].ToString().Substring(0, dr["mqcdxmsb2"].ToString().Length - 4);
                            dr["mqcdxmsb3"] = dr["mqcdxmsb3"].ToString().Substring(0, dr["mqcdxmsb3"].ToString().Length - 4);
                        }

                        // Same project summary for xmly starting with '3', into the mqcdxmjj
                        // cells.
                        dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select count(*) bs,field2,sum(isnull(Convert(numeric(8,2),kyjf),0)) kyjf from xk_bsdssqb_mqcdxm where userid='" + userid + "' and left(xmly,1)='3' group by field2 ").Tables[0];
                        foreach (DataRow dtr in dt.Rows)
                        {
                            dr["mqcdxmjj1"] += dtr["bs"].ToString() + "<hr>";
                            dr["mqcdxmjj2"] += dtr["field2"].ToString() + "<hr>";
                            dr["mqcdxmjj3"] += dtr["kyjf"].ToString() + "<hr>";
                        }
                        if (dr["mqcdxmjj1"].ToString().Length > 4 && dr["mqcdxmjj2"].ToString().Length > 4)
                        {
                            dr["mqcdxmjj1"] = dr["mqcdxmjj1"].ToString().Substring(0, dr["mqcdxmjj1"].ToString().Length - 4);
                            dr["mqcdxmjj2"] = dr["mqcdxmjj2"].ToString().Substring(0, dr["mqcdxmjj2"].ToString().Length - 4);
                            dr["mqcdxmjj3"] = dr["mqcdxmjj3"].ToString().Substring(0, dr["mqcdxmjj3"].ToString().Length - 4);
                        }

                        // Counts rows of xk_bsdssqb_zczdgcqk whose rwly starts with '1', grouped
                        // by pm, using the same append-and-trim pattern.
                        dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select count(*) bs,pm from xk_bsdssqb_zczdgcqk where userid='" + userid + "' and left(rwly,1)='1' group by pm ").Tables[0];
                        foreach (DataRow dtr in dt.Rows)
                        {
                            dr["wcxmgj1"] += dtr["bs"].ToString() + "<hr>";
                            dr["wcxmgj2"] += dtr["pm"].ToString() + "<hr>";
                        }
                        if (dr["wcxmgj1"].ToString().Length > 4 && dr["wcxmgj2"].ToString().Length > 4)
                        {
                            dr["wcxmgj1"] = dr["wcxmgj1"].ToString().Substring(0, dr["wcxmgj1"].ToString().Length - 4);
                            dr["wcxmgj2"] = dr["wcxmgj2"].ToString().Substring(0, dr["wcxmgj2"].ToString().Length - 4);
                        }
                        // Same for rwly starting with '2', into the wcxmsb cells.
                        dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select count(*) bs,pm from xk_bsdssqb_zczdgcqk where userid='" + userid + "' and left(rwly,1)='2' group by pm ").Tables[0];
                        foreach (DataRow dtr in dt.Rows)
                        {
                            dr["wcxmsb1"] += dtr["bs"].ToString() + "<hr>";
                            dr["wcxmsb2"] += dtr["pm"].ToString() + "<hr>";
                        }
                        if (dr["wcxmsb1"].ToString().Length > 4 && dr["wcxmsb2"].ToString().Length > 4)
                        {
                            dr["wcxmsb1"] = dr["wcxmsb1"].ToString().Substring(0, dr["wcxmsb1"].ToString().Length - 4);
                            dr["wcxmsb2"] = dr["wcxmsb2"].ToString().Substring(0, dr["wcxmsb2"].ToString().Length - 4);
                        }
                        // Same for rwly starting with '3', into the wcxmjj cells.
                        dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select count(*) bs,pm from xk_bsdssqb_zczdgcqk where userid='" + userid + "' and left(rwly,1)='3' group by pm ").Tables[0];
                        foreach (DataRow dtr in dt.Rows)
                        {
                            dr["wcxmjj1"] += dtr["bs"].ToString() + "<hr>";
                            dr["wcxmjj2"] += dtr["pm"].ToString() + "<hr>";
                        }
                        if (dr["wcxmjj1"].ToString().Length > 4 && dr["wcxmjj2"].ToString().Length > 4)
                        {
                            dr["wcxmjj1"] = dr["wcxmjj1"].ToString().Substring(0, dr["wcxmjj1"].ToString().Length - 4);
                            dr["wcxmjj2"] = dr["wcxmjj2"].ToString().Substring(0, dr["wcxmjj2"].ToString().Length - 4);
                        }




                        // count(*) without GROUP BY always returns one row, so Rows[0] exists and
                        // holds 0 when the user has none.
                        dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select count(*) bs from xk_bsdssqb_xzzdbsqk where userid='" + userid + "' ").Tables[0];
                        dr["xzzdbsqk"] = dt.Rows[0]["bs"].ToString();

                        // Only rows with a non-empty sxwxm are counted; null and '' are both
                        // excluded through isnull.
                        dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select count(*) bs from xk_bsdssqb_jsnzsssqk where userid='" + userid + "'  and isnull(sxwxm,'')<>'' ").Tables[0];
                        dr["jsnzsssqk"] = dt.Rows[0]["bs"].ToString();


                        // Counts zjkc rows with skdx '1' into bskc, and the next query counts skdx
                        // '2' into sskc.
                        dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select count(*) bs from xk_bsdssqb_zjkc where userid='" + userid + "' and skdx='1' ").Tables[0];
                        dr["bskc"] = dt.Rows[0]["bs"].ToString();
                        dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select count(*) bs from xk_bsdssqb_zjkc where userid='" + userid + "' and skdx='2' ").Tables[0];
                        dr["sskc"] = dt.Rows[0]["bs"].ToString();



                        // The userid came from this table, so at least one row is expected.
                        // fwhbjrs is copied into the fwhbjzs placeholder because the base select
                        // has no column under that name.
                        dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select fwhbjty,fwhbjrs from xk_bsdssqb_jbxx where userid='" + userid + "'").Tables[0];
                        dr["fwhbjty"] = dt.Rows[0]["fwhbjty"].ToString();
                        dr["fwhbjzs"] = dt.Rows[0]["fwhbjrs"].ToString();


                    }
                    catch
                    {
                    }
                    // If any step above throws, the remaining steps are skipped. Cells already set
                    // keep their values and the rest stay "".
                    dr.EndEdit();

                }
                #endregion
                // Clearing the filter means a refresh without a new selection skips all of
                // Page_Load.
                this.Session.Remove("bsdssqbhzsql");
                // Prints the server's current local time in its default string format.
                lblprinttime.Text = System.DateTime.Now.ToString();
            }
        }
        #endregion
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent attaches Page_Load before base.OnInit runs, so the handler is in
        /// place before the page raises Load.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }
        #endregion

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
    }
}
