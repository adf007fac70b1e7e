/*
 * Prepares a print preview of supervisor applications for the logged-in user's unit, using the
 * year fragment and the two years that ssdssqbhz_yx stores in session. The query repeats the list
 * page's unit filter and adds empty placeholder columns. A loop over the rows fills them from
 * detail tables as the general print page does, but it joins multi-entry cells with "/" and counts
 * the third project category under prefix '4'. A second pass writes client script into
 * ScriptBuilder that drives an object named cWeb: open a template, set the title, fill one sheet
 * row per record, then show a print preview. All three session keys are removed on every load.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using GmisData;
using LogicLayer;
using Nsoft.Common;
using Microsoft.Web.UI.WebControls;

namespace Gmis.ProjectApplication.SummaryPrint
{
	public class SupervisorSummaryPrint : Nsoft.Common.PageBase
	{
		/// <summary>
		/// Protected, so the derived .aspx page class can reach the result. It is filled only when
		/// the session fragment exists.
		/// </summary>
		protected DataSet ResultSet=new DataSet();
		/// <summary>
		/// Collects the client script. It stays empty when no fragment is in session.
		/// </summary>
		protected StringBuilder ScriptBuilder = new StringBuilder();
		private DataTable dt;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// The list page's print button sets this fragment; without it no query runs and no
			// script is built.
			if(this.Session["ssdssqbhzyxsql"]!=null)			
			{
                string sql = "select *,'' cbzz1,'' cbzz2,'' cbjc1,'' cbjc2,'' fblw1,'' fblw2,'' fblw3,'' fblw4,'' hjgj1,'' hjgj2,'' hjgj3,'' hjsb1,'' hjsb2,'' hjsb3,'' hjqt1,'' hjqt2,'' hjqt3,'' cdxmgj1,'' cdxmgj2,'' cdxmsb1,'' cdxmsb2,'' cdxmqt1,'' cdxmqt2,'' wcxmgj,'' wcxmsb,'' wcxmqt,'' fwhbjty,''fwhbjzs from xk_ssdssqb_jbxx where isnull(status,0)>=0 and";
				// Same unit filter as the list page's BindData. Single quotes in the session value
				// are doubled so it stays one SQL string literal.
				sql+=" dw in(select yxsh from xw_fwh_yx where fwhbh in(select fwhbh from xw_fwh_yx where yxsh='"+ts.IsNull(this.Session["Gmis_LoginUserYx"],"").ToString().Replace("'", "''")+"' and right(fwhbh,2)<>'00' and fwhbh in(select xwhbh from xk_xwh where qybz='1')))";
			    // Appended last. It starts with " and" and limits the range of application years.
			    sql+=this.Session["ssdssqbhzyxsql"].ToString();

                ResultSet = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql);
                foreach (DataRow dr in ResultSet.Tables[0].Rows)
                {
                    dr.BeginEdit();
                    // Any exception here is swallowed. The row keeps what was filled before the
                    // failing query, EndEdit still runs, and the next row follows.
                    try
                    {
                        // Code columns are swapped for their names, and an unmatched code becomes
                        // "".
                        dr["zyjszw"] = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select zyjszw from dm_zyjszw where zyjszwm='" + dr["zyjszw"].ToString().Replace("'", "''") + "'"), "").ToString();
                        dr["zgxw"] = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select xw from dm_zgxw where xwm='" + dr["zgxw"].ToString().Replace("'", "''") + "'"), "").ToString();
                        dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select count(*) bs,pm from xk_ssdssqb_cbzzjcqk where userid='" + dr["userid"].ToString().Replace("'", "''") + "' and lb='1' group by pm ").Tables[0];
                        foreach (DataRow dr1 in dt.Rows)
                        {
                            // Each grouped entry adds a one-character "/". For example, counts 3
                            // and 1 give "3/1/", which is trimmed below to "3/1".
                            dr["cbzz1"] += dr1["bs"].ToString() + "/";
                            dr["cbzz2"] += dr1["pm"].ToString() + "/";
                        }
                        // Trimmed only when both columns have content, so a userid with no entries
                        // keeps empty strings and Substring never gets a negative length.
                        if (dr["cbzz1"].ToString().Length > 0 && dr["cbzz2"].ToString().Length > 0)
                        {
                            dr["cbzz1"] = dr["cbzz1"].ToString().Substring(0, dr["cbzz1"].ToString().Length - 1);
                            dr["cbzz2"] = dr["cbzz2"].ToString().Substring(0, dr["cbzz2"].ToString().Length - 1);
                        }
                        dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select count(*) bs,pm from xk_ssdssqb_cbzzjcqk where userid='" + dr["userid"].ToString().Replace("'", "''") + "' and lb='2' group by pm ").Tables[0];
                        foreach (DataRow dr1 in dt.Rows)
                        {
                            dr["cbjc1"] += dr1["bs"].ToString() + "/";
                            dr["cbjc2"] += dr1["pm"].ToString() + "/";
                        }
                        if (dr["cbjc1"].ToString().Length > 0 && dr["cbjc2"].ToString().Length > 0)
                        {
                            dr["cbjc1"] = dr["cbjc1"].ToString().Substring(0, dr["cbjc1"].ToString().Length - 1);
                            dr["cbjc2"] = dr["cbjc2"].ToString().Substring(0, dr["cbjc2"].ToString().Length - 1);
                        }
                        // An aggregate without GROUP BY yields exactly one row, so Rows[0] is
                        // present. With no papers the sums are NULL and convert to empty strings.
                        dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select sum(case when left(gnw,1)='1' and pm='1' then 1 else 0 end) gn,sum(case when left(gnw,1)='2' and pm='1' then 1 else 0 end) gw,sum(1) zs,sum(case when pm='1' then 1 else 0 end) dyzz from xk_ssdssqb_fblwqk  where  userid='" + dr["userid"].ToString().Replace("'", "''") + "' ").Tables[0];

                        // fblw1 holds the gw count and fblw2 the gn count, in that order.
                        dr["fblw1"] = dt.Rows[0]["gw"].ToString();
                        dr["fblw2"] = dt.Rows[0]["gn"].ToString();
                        dr["fblw3"] = dt.Rows[0]["zs"].ToString();
                        dr["fblw4"] = dt.Rows[0]["dyzz"].ToString();

                        // bjbm '1', '2' and '3' fill gj, sb and qt. dj is replaced by its name
                        // from dm_lwhjdc, and rows come ordered by dj, then pm.
                        dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select count(*) cs,dj=(select lwhjdc from dm_lwhjdc where lwhjdcm=xk_ssdssqb_cghjqk.dj),pm from xk_ssdssqb_cghjqk where  userid='" + dr["userid"].ToString().Replace("'", "''") + "' and bjbm='1' group by dj,pm order by dj,pm ").Tables[0];
                        foreach (DataRow dr1 in dt.Rows)
                        {
                            dr["hjgj1"] += dr1["cs"].ToString() + "/";
                            dr["hjgj2"] += dr1["dj"].ToString() + "/";
                            dr["hjgj3"] += dr1["pm"].ToString() + "/";
                        }
                        if (dr["hjgj1"].ToString().Length > 0 && dr["hjgj2"].ToString().Length > 0 && dr["hjgj3"].ToString().Length > 0)
                        {
                            dr["hjgj1"] = dr["hjgj1"].ToString().Substring(0, dr["hjgj1"].ToString().Length - 1);
                            dr["hjgj2"] = dr["hjgj2"].ToString().Substring(0, dr["hjgj2"].ToString().Length - 1);
                            dr["hjgj3"] = dr["hjgj3"].ToString().Substring(0, dr["hjgj3"].ToString().Length - 1);
                        }
                        dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select count(*) cs,dj=(select lwhjdc from dm_lwhjdc where lwhjdcm=xk_ssdssqb_cghjqk.dj),pm from xk_ssdssqb_cghjqk where  userid='" + dr["userid"].ToString().Replace("'", "''") + "' and bjbm='2' group by dj,pm order by dj,pm ").Tables[0];
                        foreach (DataRow dr1 in dt.Rows)
                        {
                            dr["hjsb1"] += dr1["cs"].ToString() + "/";
                            dr["hjsb2"] += dr1["dj"].ToString() + "/";
                            dr["hjsb3"] += dr1["pm"].ToString() + "/";
                        }
                        if (dr["hjsb1"].ToString().Length > 0 && dr["hjsb2"].ToString().Length > 0 && dr["hjsb3"].ToString().Length > 0)
                        {
                            dr["hjsb1"] = dr["hjsb1"].ToString().Substring(0, dr["hjsb1"].ToString().Length - 1);
                            dr["hjsb2"] = dr["hjsb2"].ToString().Substring(0, dr["hjsb2"].ToString().Length - 1);
                            dr["hjsb3"] = dr["hjsb3"].ToString().Substring(0, dr["hjsb3"].ToString().Length - 1);
                        }
                        dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select count(*) cs,dj=(select lwhjdc from dm_lwhjdc where lwhjdcm=xk_ssdssqb_cghjqk.dj),pm from xk_ssdssqb_cghjqk where  userid='" + dr["userid"].ToString().Replace("'", "''") + "' and bjbm='3' group by dj,pm order by dj,pm ").Tables[0];
                        foreach (DataRow dr1 in dt.Rows)
                        {
                            dr["hjqt1"] += dr1["cs"].ToString() + "/";
                            dr["hjqt2"] += dr1["dj"].ToString() + "/";
                            dr["hjqt3"] += dr1["pm"].ToString() + "/";
                        }
                        if (dr["hjqt1"].ToString().Length > 0 && dr["hjqt2"].ToString().Length > 0 && dr["hjqt3"].ToString().Length > 0)
                        {
                            dr["hjqt1"] = dr["hjqt1"].ToString().Substring(0, dr["hjqt1"].ToString().Length - 1);
                            dr["hjqt2"] = dr["hjqt2"].ToString().Substring(0, dr["hjqt2"].ToString().Length - 1);
                            dr["hjqt3"] = dr["hjqt3"].ToString().Substring(0, dr["hjqt3"].ToString().Length - 1);
                        }

                        // sql is reused here; the outer query has already filled ResultSet, so the
                        // loop is unaffected. The third bucket matches xmly starting with '4', not
                        // '3'.
                        sql = "select sum(case when left(xmly,1)='1' then 1 else 0 end) gj,sum(case when left(xmly,1)='1' then kyjf else 0 end) gjjf,";
                        sql += " sum(case when left(xmly,1)='2' then 1 else 0 end) sb,sum(case when left(xmly,1)='2' then kyjf else 0 end) sbjf,";
                        sql += " sum(case when left(xmly,1)='4' then 1 else 0 end) qt,sum(case when left(xmly,1)='4' then kyjf else 0 end) qtjf";
                        sql += " from xk_ssdssqb_mqcdxm where  userid='" + dr["userid"].ToString().Replace("'", "''") + "'";
                        dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql).Tables[0];
                        dr["cdxmgj1"] = dt.Rows[0]["gj"].ToString();
                        dr["cdxmgj2"] = dt.Rows[0]["gjjf"].ToString();
                        dr["cdxmsb1"] = dt.Rows[0]["sb"].ToString();
                        dr["cdxmsb2"] = dt.Rows[0]["sbjf"].ToString();
                        dr["cdxmqt1"] = dt.Rows[0]["qt"].ToString();
                        dr["cdxmqt2"] = dt.Rows[0]["qtjf"].ToString();


                        // Completed projects split on rwly the same way, again with '4' as the
                        // third bucket.
                        sql = "select sum(case when left(rwly,1)='1' then 1 else 0 end ) gj, ";
                        sql += "  sum(case when left(rwly,1)='2' then 1 else 0 end ) sb, ";
                        sql += "  sum(case when left(rwly,1)='4' then 1 else 0 end ) qt  ";
                        sql += "  from xk_ssdssqb_zczdgcqk ";
                        sql += "  where  userid='" + dr["userid"].ToString().Replace("'", "''") + "'";
                        dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql).Tables[0];
                        dr["wcxmgj"] = dt.Rows[0]["gj"].ToString();
                        dr["wcxmsb"] = dt.Rows[0]["sb"].ToString();
                        dr["wcxmqt"] = dt.Rows[0]["qt"].ToString();


                        // fwhbjrs goes into the fwhbjzs placeholder. If no row matches, Rows[0]
                        // throws and the catch ends this row's processing.
                        dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select fwhbjty,fwhbjrs from xk_ssdssqb_jbxx where userid='" + dr["userid"].ToString().Replace("'", "''") + "'").Tables[0];
                        dr["fwhbjty"] = dt.Rows[0]["fwhbjty"].ToString();
                        dr["fwhbjzs"] = dt.Rows[0]["fwhbjrs"].ToString();
                    }
                    catch { }
                    finally
                    {
                        dr.EndEdit();
                    }

                }
					this.ScriptBuilder.Append( "  cWeb.Login( '示例报表用户','','SERIAL_PLACEHOLDER','LICENSE_KEY_PLACEHOLDER');");
					// The template path is built from UrlBase. In the SetCellString calls that
					// follow, the first argument changes with the field and the second with the
					// record.
					this.ScriptBuilder.Append("cWeb.OpenFile('"+Nsoft.Common.PageBase.UrlBase+"/celltemplate/ssdssqbhzbjp.cll','');");
					// Equal start and end years give a single-year title; otherwise the title
					// reads "start--end". The years pass through Js so a quote cannot end the
					// script literal.
					if(ts.IsNull(this.Session["ssdssqbhzyx_nd"],"").ToString()==ts.IsNull(this.Session["ssdssqbhzyx_nd1"],"").ToString())
					this.ScriptBuilder.Append(" cWeb.SetCellString(1,1,0,'"+Nsoft.Common.PageBase.ApplicationTitle.ToString()+Js(this.Session["ssdssqbhzyx_nd"].ToString())+"年硕士生指导教师申请材料审核汇总表'); ");
					else
						this.ScriptBuilder.Append(" cWeb.SetCellString(1,1,0,'"+Nsoft.Common.PageBase.ApplicationTitle.ToString()+Js(this.Session["ssdssqbhzyx_nd"].ToString())+"--"+Js(this.Session["ssdssqbhzyx_nd1"].ToString())+"年硕士生指导教师申请材料审核汇总表'); ");
					// i counts records from 0 and k from 1, so k is always i+1 and the sheet row s
					// equals k+5. The first record goes to row 6 with serial 1.
					int i=0;
					int k=1;
					// Walks the same Rows collection as the fill loop, in the same order, so
					// serials follow the query's row order.
					foreach(DataRow dr in ResultSet.Tables[0].Rows)
					{
				
						int s=i+6;
                        this.ScriptBuilder.Append(" cWeb.SetCellString(1," + s + ",0,'" + k + "'); ");//序号
						this.ScriptBuilder.Append(" cWeb.SetCellString(2,"+s+",0,'"+Js(dr["xm"])+"'); ");//姓名
                        this.ScriptBuilder.Append(" cWeb.SetCellString(3," + s + ",0,'" + Js(dr["sqxkzymc"]) + "'); ");
						// Birth dates print as year-month. An empty csrq stays empty and is never
						// parsed.
						this.ScriptBuilder.Append(" cWeb.SetCellString(4,"+s+",0,'"+(dr["csrq"].ToString()==""?"":DateTime.Parse(dr["csrq"].ToString()).ToString("yyyy-MM"))+"'); ");
                        this.ScriptBuilder.Append(" cWeb.SetCellString(5," + s + ",0,'" + Js(dr["zyjszw"]) + "'); ");
						this.ScriptBuilder.Append(" cWeb.SetCellString(6,"+s+",0,'"+Js(dr["zgxw"])+"'); ");

						// Arguments 7 to 34 take the 28 placeholder columns in the order the main
						// query declares them.
						this.ScriptBuilder.Append(" cWeb.SetCellString(7,"+s+",0,'"+Js(dr["cbzz1"])+"'); ");
						this.ScriptBuilder.Append(" cWeb.SetCellString(8,"+s+",0,'"+Js(dr["cbzz2"])+"'); ");
						this.ScriptBuilder.Append(" cWeb.SetCellString(9,"+s+",0,'"+Js(dr["cbjc1"])+"'); ");
						this.ScriptBuilder.Append(" cWeb.SetCellString(10,"+s+",0,'"+Js(dr["cbjc2"])+"'); ");
						this.ScriptBuilder.Append(" cWeb.SetCellString(11,"+s+",0,'"+Js(dr["fblw1"])+"'); ");
						this.ScriptBuilder.Append(" cWeb.SetCellString(12,"+s+",0,'"+Js(dr["fblw2"])+"'); ");
						this.ScriptBuilder.Append(" cWeb.SetCellString(13,"+s+",0,'"+Js(dr["fblw3"])+"'); ");
						this.ScriptBuilder.Append(" cWeb.SetCellString(14,"+s+",0,'"+Js(dr["fblw4"])+"'); ");
						this.ScriptBuilder.Append(" cWeb.SetCellString(15,"+s+",0,'"+Js(dr["hjgj1"])+"'); ");
						this.ScriptBuilder.Append(" cWeb.SetCellString(16,"+s+",0,'"+Js(dr["hjgj2"])+"'); ");
						this.ScriptBuilder.Append(" cWeb.SetCellString(17,"+s+",0,'"+Js(dr["hjgj3"])+"'); ");
						this.ScriptBuilder.Append(" cWeb.SetCellString(18,"+s+",0,'"+Js(dr["hjsb1"])+"'); ");
						this.ScriptBuilder.Append(" cWeb.SetCellString(19,"+s+",0,'"+Js(dr["hjsb2"])+"'); ");
						this.ScriptBuilder.Append(" cWeb.SetCellString(20,"+s+",0,'"+Js(dr["hjsb3"])+"'); ");
						this.ScriptBuilder.Append(" cWeb.SetCellString(21,"+s+",0,'"+Js(dr["hjqt1"])+"'); ");
						this.ScriptBuilder.Append(" cWeb.SetCellString(22,"+s+",0,'"+Js(dr["hjqt2"])+"'); ");
						this.ScriptBuilder.Append(" cWeb.SetCellString(23,"+s+",0,'"+Js(dr["hjqt3"])+"'); ");
						this.ScriptBuilder.Append(" cWeb.SetCellString(24,"+s+",0,'"+Js(dr["cdxmgj1"])+"'); ");
						this.ScriptBuilder.Append(" cWeb.SetCellString(25,"+s+",0,'"+Js(dr["cdxmgj2"])+"'); ");
						this.ScriptBuilder.Append(" cWeb.SetCellString(26,"+s+",0,'"+Js(dr["cdxmsb1"])+"'); ");
						this.ScriptBuilder.Append(" cWeb.SetCellString(27,"+s+",0,'"+Js(dr["cdxmsb2"])+"'); ");
						this.ScriptBuilder.Append(" cWeb.SetCellString(28,"+s+",0,'"+Js(dr["cdxmqt1"])+"'); ");
						this.ScriptBuilder.Append(" cWeb.SetCellString(29,"+s+",0,'"+Js(dr["cdxmqt2"])+"'); ");
						this.ScriptBuilder.Append(" cWeb.SetCellString(30,"+s+",0,'"+Js(dr["wcxmgj"])+"'); ");
						this.ScriptBuilder.Append(" cWeb.SetCellString(31,"+s+",0,'"+Js(dr["wcxmsb"])+"'); ");
						this.ScriptBuilder.Append(" cWeb.SetCellString(32,"+s+",0,'"+Js(dr["wcxmqt"])+"'); ");
						this.ScriptBuilder.Append(" cWeb.SetCellString(33,"+s+",0,'"+Js(dr["fwhbjty"])+"'); ");
						this.ScriptBuilder.Append(" cWeb.SetCellString(34,"+s+",0,'"+Js(dr["fwhbjzs"])+"'); ");

						
						i++;
						k++;
					}
					// The preview call is appended last, after every cell has been set.
					this.ScriptBuilder.Append("cWeb.PrintPreview(0,0);");						
			}	
			// Removal sits outside the if, so every load clears the fragment and both years,
			// whether or not a script was built.
			this.Session.Remove("ssdssqbhzyxsql");
			this.Session.Remove("ssdssqbhzyx_nd");
			this.Session.Remove("ssdssqbhzyx_nd1");

        }

        /// <summary>
        /// Convert.ToString turns null and DBNull into empty strings. The result is then escaped
        /// for use inside a single-quoted JavaScript string literal.
        /// </summary>
        private static string Js(object value)
        {
            return HttpUtility.JavaScriptStringEncode(Convert.ToString(value));
        }

        protected override void OnInit(EventArgs e)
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
	}
}
