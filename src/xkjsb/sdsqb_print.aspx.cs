/*
 * Builds a client-side script from the comma-separated codes in Session["prnt"]; for each code it
 * fills one spreadsheet template with the logged-in user's data and then previews it. For each
 * code the loop appends a cWeb.Login call, then a cWeb.OpenFile call on the matching .cll template
 * under PageBase.UrlBase, then runs one fill method. Most fill methods query tables filtered by
 * Session["Gmis_LoginUserId"] and append cWeb.SetCellString calls at fixed or stepping cell
 * positions; every fill method ends with cWeb.PrintPreview. All output goes into the shared Script
 * builder, so the blocks appear in the order the codes are listed. Database values are passed
 * through JsString before they are placed inside single-quoted script literals, and one field is
 * passed through stripHtml first.
 */
using Belbedor.Common;

using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Text.RegularExpressions;

using LogicLayer;
using GmisData;

namespace gmis.xkjsb
{
	/// <summary>
	/// Derives from PageBase, whose static UrlBase supplies the address prefix for every template
	/// URL built below.
	/// </summary>
	public class sdsqb_print : PageBase
	{
		
    /// <summary>
    /// Accumulates the whole script for the request; each code appends its Login, OpenFile, cell
    /// and PrintPreview calls here in turn, and nothing in this class clears it. Being protected,
    /// it is visible to classes derived from this page.
    /// </summary>
    protected System.Text.StringBuilder Script = new System.Text.StringBuilder();

		/// <summary>
		/// Load handler wired in InitializeComponent; all script building happens here on every
		/// request, postbacks included, since no IsPostBack check is made.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			PrintMain();
		}
        /// <summary>
        /// Walks the codes in order. Example: Session["prnt"] = "sd1,bd3" yields a Login, an
        /// OpenFile of ssdssqbd1.cll, its cells and preview, then a second Login, an OpenFile of
        /// bsdssqbd3.cll, its cells and preview.
        /// </summary>
        private void PrintMain()
        {
            // The session entry must be present; a missing value makes ToString throw before any
            // script is built.
            string prntType = this.Session["prnt"].ToString();
			// Split keeps empty and space-padded pieces, so "sd1, sd2" gives " sd2", which matches
			// no case, and an empty string gives a single empty code.
			string [] tp = prntType.Split(',');
            for (int i = 0; i < tp.Length; i++)
            {
                // Login is appended before the switch, so every code adds a Login call, even one
                // that matches no case; a repeated code repeats its whole block.
                Script.Append(" " +
                    " cWeb.Login( 'Example Report Licensee','','REPORT_SERIAL','REPORT_LICENSE_KEY');");
                // Codes sd1 to sd11 select the ssdssqbd templates and bd1 to bd16 select the
                // bsdssqbd ones. Each case pairs its OpenFile with the fill method of the same
                // number, and OpenFile is appended before the fill method runs, so the script
                // opens the template before it sets any cells.
                switch (tp[i])
                {
                    case "sd1":
                        // The URL is PageBase.UrlBase followed by /celltemplate/ and the template
                        // file name; the empty second argument is passed as given.
                        Script.Append("cWeb.OpenFile('" + PageBase.UrlBase + "/celltemplate/ssdssqbd1.cll','');");
                        printssdssqbd1();
                        
                        break;
                    case "sd2":
                        Script.Append("cWeb.OpenFile('" + PageBase.UrlBase + "/celltemplate/ssdssqbd2.cll','');");
                        printssdssqbd2();
                        break;
                    case "sd3":
                        Script.Append("cWeb.OpenFile('" + PageBase.UrlBase + "/celltemplate/ssdssqbd3.cll','');");
                        printssdssqbd3();
                        break;
                    case "sd4":
                        Script.Append("cWeb.OpenFile('" + PageBase.UrlBase + "/celltemplate/ssdssqbd4.cll','');");
                        printssdssqbd4();
                        break;
                    case "sd8":
                        Script.Append("cWeb.OpenFile('" + PageBase.UrlBase + "/celltemplate/ssdssqbd8.cll','');");
                        printssdssqbd8();
                        break;
                    case "sd9":
                        Script.Append("cWeb.OpenFile('" + PageBase.UrlBase + "/celltemplate/ssdssqbd9.cll','');");
                        printssdssqbd9();
                        break;
                    case "sd10":
                        Script.Append("cWeb.OpenFile('" + PageBase.UrlBase + "/celltemplate/ssdssqbd10.cll','');");
                        printssdssqbd10();
                        break;
                    case "sd11":
                        Script.Append("cWeb.OpenFile('" + PageBase.UrlBase + "/celltemplate/ssdssqbd11.cll','');");
                        printssdssqbd11();
                        break;
                    case "sd5":
                        Script.Append("cWeb.OpenFile('" + PageBase.UrlBase + "/celltemplate/ssdssqbd5.cll','');");
                        printssdssqbd5();
                        break;
                    case "sd6":
                        Script.Append("cWeb.OpenFile('" + PageBase.UrlBase + "/celltemplate/ssdssqbd6.cll','');");
                        printssdssqbd6();
                        break;
                    case "sd7":
                        Script.Append("cWeb.OpenFile('" + PageBase.UrlBase + "/celltemplate/ssdssqbd7.cll','');");
                        printssdssqbd7();
                        break;
                    case "bd1":
                        Script.Append("cWeb.OpenFile('" + PageBase.UrlBase + "/celltemplate/bsdssqbd1.cll','');");
                        printbsdssqbd1();
                        break;
                    case "bd2":
                        Script.Append("cWeb.OpenFile('" + PageBase.UrlBase + "/celltemplate/bsdssqbd2.cll','');");
                        printbsdssqbd2();
                        break;
                    case "bd3":
                        Script.Append("cWeb.OpenFile('" + PageBase.UrlBase + "/celltemplate/bsdssqbd3.cll','');");
                        printbsdssqbd3();
                        break;
                    case "bd4":
                        Script.Append("cWeb.OpenFile('" + PageBase.UrlBase + "/celltemplate/bsdssqbd4.cll','');");
                        printbsdssqbd4();
                        break;
                    case "bd5":
                        Script.Append("cWeb.OpenFile('" + PageBase.UrlBase + "/celltemplate/bsdssqbd5.cll','');");
                        printbsdssqbd5();
                        break;
                    case "bd6":
                        Script.Append("cWeb.OpenFile('" + PageBase.UrlBase + "/celltemplate/bsdssqbd6.cll','');");
                        printbsdssqbd6();
                        break;
                    case "bd7":
                        Script.Append("cWeb.OpenFile('" + PageBase.UrlBase + "/celltemplate/bsdssqbd7.cll','');");
                        printbsdssqbd7();
                        break;
                    case "bd8":
                        Script.Append("cWeb.OpenFile('" + PageBase.UrlBase + "/celltemplate/bsdssqbd8.cll','');");
                        printbsdssqbd8();
                        break;
                    case "bd9":
                        Script.Append("cWeb.OpenFile('" + PageBase.UrlBase + "/celltemplate/bsdssqbd9.cll','');");
                        printbsdssqbd9();
                        break;
                    case "bd10":
                        Script.Append("cWeb.OpenFile('" + PageBase.UrlBase + "/celltemplate/bsdssqbd10.cll','');");
                        printbsdssqbd10();
                        break;
                    case "bd11":
                        Script.Append("cWeb.OpenFile('" + PageBase.UrlBase + "/celltemplate/bsdssqbd11.cll','');");
                        printbsdssqbd11();
                        break;
                    case "bd12":
                        Script.Append("cWeb.OpenFile('" + PageBase.UrlBase + "/celltemplate/bsdssqbd12.cll','');");
                        printbsdssqbd12();
                        break;
                    case "bd13":
                        Script.Append("cWeb.OpenFile('" + PageBase.UrlBase + "/celltemplate/bsdssqbd13.cll','');");
                        printbsdssqbd13();
                        break;
                    case "bd14":
                        Script.Append("cWeb.OpenFile('" + PageBase.UrlBase + "/celltemplate/bsdssqbd14.cll','');");
                        printbsdssqbd14();
                        break;
                    case "bd15":
                        Script.Append("cWeb.OpenFile('" + PageBase.UrlBase + "/celltemplate/bsdssqbd15.cll','');");
                        printbsdssqbd15();
                        break;	
                    case "bd16":
                        Script.Append("cWeb.OpenFile('" + PageBase.UrlBase + "/celltemplate/bsdssqbd16.cll','');");
                        printbsdssqbd16();
                        break;
                    // An unknown code adds nothing beyond the Login call already appended.
                    default:
                        break;
                }



            }
        }


		/// <summary>
		/// Cover-sheet fill. A single query over xk_ssdssqb_jbxx for the current user uses
		/// correlated subqueries to turn the dw, sqxkzydm and zyjszw codes into names from py_xs,
		/// py_zy and dm_zyjszw. Only the first returned row is used, and its five values go to
		/// positions (7,10), (7,13), (7,16), (7,19) and (7,22).
		/// </summary>
		private void printssdssqbd1()
		{
            string sql = "select yxmc=(select xsmc from py_xs where xsbh=a.dw),sqxkzy=(select mc from py_zy where zydm=a.sqxkzydm), ";
			sql+= "sqxkzydm,zyjszw=(select zyjszw from dm_zyjszw where zyjszwm=a.zyjszw),";
                // xm is a scalar subquery on the same table and user. Doubling single quotes keeps
                // any quote in the user id inside the SQL string literal.
                sql += "xm=(select xm from xk_ssdssqb_jbxx where userid='" + Session["Gmis_LoginUserId"].ToString().Replace("'", "''") + "')";
                sql += " from xk_ssdssqb_jbxx a where userid='" + Session["Gmis_LoginUserId"].ToString().Replace("'", "''") + "'";
			// ExecuteDataset returns a DataSet, and Tables[0] is the single result set of this one
			// SELECT.
			DataTable data=GmisData.SqlData .ExecuteDataset(GmisData.DbConfig .GetSetting(),CommandType.Text,sql).Tables[0];
			// With no matching row, no cells are set, but the preview below is still appended, so
			// the template is previewed without data.
			if(data.Rows.Count>0)
			{
				this.Script.Append("cWeb.SetCellString(7,10,0,'"+JsString(data.Rows[0]["yxmc"].ToString())+"'); ");
				this.Script.Append("cWeb.SetCellString(7,13,0,'"+JsString(data.Rows[0]["sqxkzy"].ToString())+"'); ");
				this.Script.Append("cWeb.SetCellString(7,16,0,'"+JsString(data.Rows[0]["sqxkzydm"].ToString())+"'); ");
				this.Script.Append("cWeb.SetCellString(7,19,0,'"+JsString(data.Rows[0]["xm"].ToString())+"'); ");
				this.Script.Append("cWeb.SetCellString(7,22,0,'"+JsString(data.Rows[0]["zyjszw"].ToString())+"'); ");
			}
			this.Script.Append("cWeb.PrintPreview(0,0);");
		}		

		/// <summary>
		/// Appends only the preview; this template receives no data.
		/// </summary>
		private void printssdssqbd2()
		{
			this.Script.Append("cWeb.PrintPreview(0,0);");
		}

		/// <summary>
		/// Personal-details fill in two parts: one query for the user's basic record, then one for
		/// the user's rows in xk_ssdssqb_zyxlyjl. Each lookup subquery reads xk_ssdssqb_jbxx again
		/// by user id to get the code it looks up.
		/// </summary>
		private void printssdssqbd3()
		{
			string sql="";
			// The CASE maps xbm '1' to the first label and every other value, NULL included, to
			// the second. Style 120 truncated to varchar(10) renders csrq as yyyy-mm-dd.
			sql+="select xm,case when xbm='1' then '男' else  '女'end xb,convert(varchar(10),csrq,120) csrq,";
			sql+="jsmz=(select mz from dm_mz where mzm=(select mzm from xk_ssdssqb_jbxx where userid='"+Session["Gmis_LoginUserId"].ToString().Replace("'","''")+"')),";
			sql+="zyjszc=(select zyjszw from dm_zyjszw where zyjszwm=(select zyjszw from xk_ssdssqb_jbxx where userid='"+Session["Gmis_LoginUserId"].ToString().Replace("'","''")+"')),";
			sql+="dzsj,zzmm=(select zzmm from dm_zzmm where zzmmm=(select zzmmm from xk_ssdssqb_jbxx where userid='"+Session["Gmis_LoginUserId"].ToString().Replace("'","''")+"')),";
                sql += "jsxzzw=(select gbzw from dm_gbzwmc where gbzwm=(select xzzw from xk_ssdssqb_jbxx where userid='" + Session["Gmis_LoginUserId"].ToString().Replace("'", "''") + "'))";
                sql += ",zhxl,field1 ";
			sql+=" from xk_ssdssqb_jbxx where userid='"+Session["Gmis_LoginUserId"].ToString().Replace("'","''")+"'";
			
			DataTable data=GmisData.SqlData .ExecuteDataset(GmisData.DbConfig .GetSetting(),CommandType.Text,sql).Tables[0];
			// Scalar fields go to fixed positions; the values sit on second coordinates 4, 5, 6
			// and 8, and zhxl is the only one at 8.
			if(data.Rows.Count>0)
			{
					this.Script.Append("cWeb.SetCellString(3,4,0,'"+JsString(data.Rows[0]["xm"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(6,4,0,'"+JsString(data.Rows[0]["xb"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(11,4,0,'"+JsString(data.Rows[0]["csrq"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(17,4,0,'"+JsString(data.Rows[0]["jsmz"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(3,5,0,'"+JsString(data.Rows[0]["zyjszc"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(6,5,0,'"+JsString(data.Rows[0]["dzsj"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(11,5,0,'"+JsString(data.Rows[0]["zzmm"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(3,6,0,'"+JsString(data.Rows[0]["jsxzzw"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(5,8,0,'"+JsString(data.Rows[0]["zhxl"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(7,6,0,'"+JsString(data.Rows[0]["field1"].ToString())+"'); ");
			}
			
			int i=-1;
			int j=0;
			// select * returns every column, but the loop writes only qsny, jzny, gzbm and rz. No
			// TOP limits how many records come back.
			sql="select * from xk_ssdssqb_zyxlyjl where userid='"+Session["Gmis_LoginUserId"].ToString().Replace("'","''")+"'";
			DataTable data3=GmisData.SqlData .ExecuteDataset(GmisData.DbConfig .GetSetting(),CommandType.Text,sql).Tables[0];
			if(data3.Rows.Count>0)
			{
				for(i=0;i<data3.Rows.Count;i++)
				{
					// Records fill downward from 13, so the first lands at 13 and the third at 15.
					// No upper bound applies, so the extent grows with the record count.
					j=i+13;
					this.Script.Append("cWeb.SetCellString(2,"+j+",0,'"+JsString(data3.Rows[i]["qsny"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(3,"+j+",0,'"+JsString(data3.Rows[i]["jzny"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(5,"+j+",0,'"+JsString(data3.Rows[i]["gzbm"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(16,"+j+",0,'"+JsString(data3.Rows[i]["rz"].ToString())+"'); ");
				}
			}
			this.Script.Append("cWeb.PrintPreview(0,0);");
		}

		/// <summary>
		/// Lists the user's rows of xk_ssdssqb_fblwqk, one per step starting at 4, and writes six
		/// values per record to positions 2 through 7.
		/// </summary>
		private void printssdssqbd8()
		{
			string sql="select id,userid,lwtm,kwmc,gnw1=(select dmmc from dm_dsfblwqklx where dm=gnw),";
			// ei1 joins the set flags. For example, ei='1', sci='1', istp='0' gives "EI SCI"; sci
			// alone gives " SCI" with a leading space; no set flags give an empty string.
			sql+="  gnw,ei,case when ei='1' then 'EI' else '' end+case when sci='1' then ' SCI' else '' end+case when istp='1' then ' ISTP' else '' end ei1,";
			sql+=" sci,istp,jq,pm,field1,field2";
			sql+=" from xk_ssdssqb_fblwqk";
			sql+=" where userid='"+ts.IsNull(Session["Gmis_LoginUserId"],"").ToString().Replace("'","''")+"'";
			DataTable data=GmisData.SqlData .ExecuteDataset(GmisData.DbConfig .GetSetting(),CommandType.Text,sql).Tables[0];
			int i=-1;
			int j=0;
			if(data.Rows.Count>0)
			{
				for(i=0;i<data.Rows.Count;i++)
				{
					// The second coordinate is i+4, so the first record lands at 4 and the fifth
					// at 8.
					j=i+4;
					this.Script.Append("cWeb.SetCellString(2,"+j+",0,'"+JsString(data.Rows[i]["lwtm"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(3,"+j+",0,'"+JsString(data.Rows[i]["kwmc"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(4,"+j+",0,'"+JsString(data.Rows[i]["ei1"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(5,"+j+",0,'"+JsString(data.Rows[i]["jq"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(6,"+j+",0,'"+JsString(data.Rows[i]["field1"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(7,"+j+",0,'"+JsString(data.Rows[i]["pm"].ToString())+"'); ");
				}
			}
			this.Script.Append("cWeb.PrintPreview(0,0);");
		}

		/// <summary>
		/// Lists xk_ssdssqb_cbzzjcqk rows from 4 with rq rendered as yyyy-mm-dd. An lb of '1' or
		/// '2' gets a label in lb1; any other lb, NULL included, yields NULL, which DBNull.ToString
		/// turns into an empty cell.
		/// </summary>
		private void printssdssqbd9()
		{
			string sql="select id,userid,mc,cbdw,convert(varchar(10),rq,120) rq,pm,lb, case lb when '1' then '专著' when '2' then '教材' end lb1 ";
			sql+="from xk_ssdssqb_cbzzjcqk where userid='"+ts.IsNull(Session["Gmis_LoginUserId"],"").ToString().Replace("'","''")+"'";
			DataTable data=GmisData.SqlData .ExecuteDataset(GmisData.DbConfig .GetSetting(),CommandType.Text,sql).Tables[0];
			int i=-1;
			int j=0;
			if(data.Rows.Count>0)
			{
				for(i=0;i<data.Rows.Count;i++)
				{
					j=i+4;
					this.Script.Append("cWeb.SetCellString(2,"+j+",0,'"+JsString(data.Rows[i]["mc"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(3,"+j+",0,'"+JsString(data.Rows[i]["lb1"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(4,"+j+",0,'"+JsString(data.Rows[i]["cbdw"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(5,"+j+",0,'"+JsString(data.Rows[i]["rq"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(6,"+j+",0,'"+JsString(data.Rows[i]["pm"].ToString())+"'); ");
				}
			}
			this.Script.Append("cWeb.PrintPreview(0,0);");
		}

		/// <summary>
		/// Style 111 renders rq as yyyy/mm/dd, unlike the yyyy-mm-dd used by the other dates in
		/// this file. bjbm and field1 codes map to labels through CASE and dj maps through
		/// dm_lwhjdc; an unmatched code gives an empty cell.
		/// </summary>
		private void printssdssqbd10()
		{
			string sql="select id,userid,cgmc,convert(varchar,rq,111) rq,zsh,pm,bjbm,dj,case bjbm when '1' then '国家' when '2' then '省部' when '3' then '其他' when '4' then '校厅' end bjbm1,";
			sql+="dj1=(select lwhjdc from dm_lwhjdc where lwhjdcm=xk_ssdssqb_cghjqk.dj),field1,case field1 when '1' then '科技进步奖' when '2' then '自然科学奖' when '3' ";
			sql+="then '发明奖' when '4' then '其他' end field11  from xk_ssdssqb_cghjqk where userid='"+ts.IsNull(Session["Gmis_LoginUserId"],"").ToString().Replace("'","''")+"'";
			DataTable data=GmisData.SqlData .ExecuteDataset(GmisData.DbConfig .GetSetting(),CommandType.Text,sql).Tables[0];
			int i=-1;
			int j=0;
			if(data.Rows.Count>0)
			{
				for(i=0;i<data.Rows.Count;i++)
				{
					j=i+4;
					this.Script.Append("cWeb.SetCellString(2,"+j+",0,'"+JsString(data.Rows[i]["cgmc"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(3,"+j+",0,'"+JsString(data.Rows[i]["bjbm1"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(4,"+j+",0,'"+JsString(data.Rows[i]["field11"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(5,"+j+",0,'"+JsString(data.Rows[i]["dj1"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(6,"+j+",0,'"+JsString(data.Rows[i]["rq"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(7,"+j+",0,'"+JsString(data.Rows[i]["zsh"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(8,"+j+",0,'"+JsString(data.Rows[i]["pm"].ToString())+"'); ");
				}
			}
			this.Script.Append("cWeb.PrintPreview(0,0);");
		}

		/// <summary>
		/// rwly1 is the dm_lwxtly name for rwly. Each record fills from 4 with seven values at
		/// positions 2 through 8.
		/// </summary>
		private void printssdssqbd11()
		{
			string sql="select id,userid,xmmc,wcxs,jdysdw,zyjl,pm,rwly,rwly1=(select lwxtly from dm_lwxtly where lwxtlym=xk_ssdssqb_zczdgcqk.rwly),field1 ";
			sql+="from xk_ssdssqb_zczdgcqk where userid='"+ts.IsNull(Session["Gmis_LoginUserId"],"").ToString().Replace("'","''")+"'";
			DataTable data=GmisData.SqlData .ExecuteDataset(GmisData.DbConfig .GetSetting(),CommandType.Text,sql).Tables[0];
			int i=-1;
			int j=0;
			if(data.Rows.Count>0)
			{
				for(i=0;i<data.Rows.Count;i++)
				{
					j=i+4;
					this.Script.Append("cWeb.SetCellString(2,"+j+",0,'"+JsString(data.Rows[i]["xmmc"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(3,"+j+",0,'"+JsString(data.Rows[i]["rwly1"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(4,"+j+",0,'"+JsString(data.Rows[i]["field1"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(5,"+j+",0,'"+JsString(data.Rows[i]["wcxs"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(6,"+j+",0,'"+JsString(data.Rows[i]["jdysdw"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(7,"+j+",0,'"+JsString(data.Rows[i]["zyjl"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(8,"+j+",0,'"+JsString(data.Rows[i]["pm"].ToString())+"'); ");
				}
			}
			this.Script.Append("cWeb.PrintPreview(0,0);");
		}

		/// <summary>
		/// Stacks four lists into one block starting at 6: papers, then books, then projects, then
		/// awards, each placed directly after the previous one. This works because each loop
		/// counter ends equal to its table's row count, or keeps its start value of 0 when the
		/// table is empty. Example: 3 papers fill 6 to 8 and leave i = 3; 2 books fill 9 and 10 and
		/// leave k = 2; 1 project lands at 11; awards start at 12.
		/// </summary>
		private void printssdssqbd4()
		{
			int i=0;
			int j=0;
			
			string sql="select lwtm,jq,";
			sql+="kwgnw=(select dmmc from dm_dsfblwqklx where dm=gnw)+','+";
			// The nested CASE reports only the first set flag in the order ei, sci, istp, and
			// yields '' when none is set, while the fixed suffix text still follows. If the
			// dm_dsfblwqklx lookup finds nothing, it returns NULL, and under SQL Server's default
			// null-concatenation setting the whole kwgnw is then NULL and prints empty.
			sql+="case when ei='1' then 'ei' else case when sci='1' then 'sci' else case  when istp='1' then 'istp' else '' end end end  +'收录,'+'发表刊物名称：'+kwmc,";
			sql+="pm from  xk_ssdssqb_fblwqk  where userid='"+Session["Gmis_LoginUserId"].ToString().Replace("'","''")+"'";
			DataTable data=GmisData.SqlData .ExecuteDataset(GmisData.DbConfig .GetSetting(),CommandType.Text,sql).Tables[0];
			if(data.Rows.Count>0)
			{
				for(i=0;i<data.Rows.Count;i++)
				{
					// Papers start at 6, with jq at position 2, the title at 4, kwgnw at 7 and pm
					// at 17; the later blocks use the same positions.
					j=i+6;
					this.Script.Append("cWeb.SetCellString(2,"+j+",0,'"+JsString(data.Rows[i]["jq"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(4,"+j+",0,'"+JsString(data.Rows[i]["lwtm"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(7,"+j+",0,'"+JsString(data.Rows[i]["kwgnw"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(17,"+j+",0,'"+JsString(data.Rows[i]["pm"].ToString())+"'); ");
				}
			}
			
			// k is declared outside the loop and starts at 0 because its final value offsets the
			// project and award blocks.
			int k=0;
			string sql1="";
			sql1+="select mc,convert(varchar(10),rq,120) qk,pm,case when lb='1' then '专著' else '教材'end+',出版社:'+cbdw lb ";
			sql1=sql1+" from xk_ssdssqb_cbzzjcqk where userid='"+Session["Gmis_LoginUserId"].ToString().Replace("'","''")+"'";
			DataTable data1=GmisData.SqlData .ExecuteDataset(GmisData.DbConfig .GetSetting(),CommandType.Text,sql1).Tables[0];
			if(data1.Rows.Count>0)
			{
				for(k=0;k<data1.Rows.Count;k++)
				{
					// The books block starts at i+6, directly after the last paper, or at 6 when
					// there are no papers.
					j=i+6+k;
					this.Script.Append("cWeb.SetCellString(2,"+j+",0,'"+JsString(data1.Rows[k]["qk"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(4,"+j+",0,'"+JsString(data1.Rows[k]["mc"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(7,"+j+",0,'"+JsString(data1.Rows[k]["lb"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(17,"+j+",0,'"+JsString(data1.Rows[k]["pm"].ToString())+"'); ");
				}
			}
			
			int m=0;
			string sql2="";
			sql2+="select xmmc,pm,xmly=(select lwxtly from dm_lwxtly where lwxtlym=rwly)";
			// xmly concatenates the source name with jdysdw and zyjl. A NULL in any part makes the
			// whole text NULL under the default setting, leaving that cell empty.
			sql2+="+',授予与鉴定部门:'+jdysdw+',主要结论:'+zyjl from xk_ssdssqb_zczdgcqk where userid='"+Session["Gmis_LoginUserId"].ToString().Replace("'","''")+"'";
			DataTable data2=GmisData.SqlData .ExecuteDataset(GmisData.DbConfig .GetSetting(),CommandType.Text,sql2).Tables[0];
			if(data2.Rows.Count>0)
			{
				for(m=0;m<data2.Rows.Count;m++)
				{
					j=i+6+k+m;
					this.Script.Append("cWeb.SetCellString(4,"+j+",0,'"+JsString(data2.Rows[m]["xmmc"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(7,"+j+",0,'"+JsString(data2.Rows[m]["xmly"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(17,"+j+",0,'"+JsString(data2.Rows[m]["pm"].ToString())+"'); ");
				}
			}
			
			int n=0;
			string sql3="";
			// CASE field1 covers '1' to '4' and CASE bjbm covers '1' to '3'. Any other code makes
			// its CASE NULL, and the whole hdjx then comes back NULL under the default setting.
			sql3+="select convert(varchar(10),rq,120) rq,hdjx=(select lwhjdc from dm_lwhjdc where lwhjdcm=dj)+',奖项:'+case field1 when '1' then '科技进步奖' when '2' then '自然科学奖' when '3' then '发明奖' when '4' then '其他' end+',颁奖部门:'+case bjbm when '1' then '国家' when '2' then '省部' when '3' then '其他' end,";
			sql3+="cgmc,pm from xk_ssdssqb_cghjqk where  userid='"+Session["Gmis_LoginUserId"].ToString().Replace("'","''")+"'";
			DataTable data3=GmisData.SqlData .ExecuteDataset(GmisData.DbConfig .GetSetting(),CommandType.Text,sql3).Tables[0];
			if(data3.Rows.Count>0)
			{
				for(n=0;n<data3.Rows.Count;n++)
				{
					// Awards follow projects, at i+6+k+m+n; for example, with counts 3, 2 and 1
					// the first award lands at 12.
					j=i+6+k+m+n;
					this.Script.Append("cWeb.SetCellString(2,"+j+",0,'"+JsString(data3.Rows[n]["rq"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(4,"+j+",0,'"+JsString(data3.Rows[n]["cgmc"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(7,"+j+",0,'"+JsString(data3.Rows[n]["hdjx"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(17,"+j+",0,'"+JsString(data3.Rows[n]["pm"].ToString())+"'); ");
				}
			}
			this.Script.Append("cWeb.PrintPreview(0,0);");
		}

		/// <summary>
		/// Lists projects from xk_ssdssqb_mqcdxm, one per step from 6. field1 codes '1' to '9'
		/// become labels in xmlb, other codes give an empty cell, and xmly is replaced by its
		/// dm_lwxtly name.
		/// </summary>
		private void printssdssqbd5()
		{
			int i=0;
			int j=0;
			string sql="";
			sql+="select xmmc,xmly=(select lwxtly from dm_lwxtly where lwxtlym=xmly ),";
			sql+="qzsj,kyjf,brcdrw,case field1 when '1'then '自然基金' when '2' then '攻关' when '3' then '863计划' when '4' then '军工' when '5' then '高技术' when '6' then '企事业合作' when '7' then '社会科学基金' when '8' then '973' when '9' then '其他' end xmlb from xk_ssdssqb_mqcdxm where userid='"+Session["Gmis_LoginUserId"].ToString().Replace("'","''")+"'";
			DataTable data=GmisData.SqlData .ExecuteDataset(GmisData.DbConfig .GetSetting(),CommandType.Text,sql).Tables[0];
			if(data.Rows.Count>0)
			{
				for(i=0;i<data.Rows.Count;i++)
				{
					j=i+6;
					this.Script.Append("cWeb.SetCellString(2,"+j+",0,'"+JsString(data.Rows[i]["xmmc"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(4,"+j+",0,'"+JsString(data.Rows[i]["xmlb"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(6,"+j+",0,'"+JsString(data.Rows[i]["xmly"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(9,"+j+",0,'"+JsString(data.Rows[i]["qzsj"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(13,"+j+",0,'"+JsString(data.Rows[i]["kyjf"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(16,"+j+",0,'"+JsString(data.Rows[i]["brcdrw"].ToString())+"'); ");
				}
			}
			this.Script.Append("cWeb.PrintPreview(0,0);");
		}

		/// <summary>
		/// Fills two capped blocks. TOP 12 rows from xk_ssdssqb_zjkc fill 6 to 17, and TOP 16 rows
		/// from xk_ssdssqb_xzry fill 20 to 35, so neither block reaches the other whatever the
		/// record count. TOP without ORDER BY leaves the choice of rows to the server.
		/// </summary>
		private void printssdssqbd6()
		{
			int i=0;
			int j=0;
			string sql="";
			sql+="select top 12 convert(varchar(10),sj,120) sj,kcmc,xs from xk_ssdssqb_zjkc where userid='"+Session["Gmis_LoginUserId"].ToString().Replace("'","''")+"'";
			DataTable data=GmisData.SqlData .ExecuteDataset(GmisData.DbConfig .GetSetting(),CommandType.Text,sql).Tables[0];
			if(data.Rows.Count>0)
			{
				for(i=0;i<data.Rows.Count;i++)
				{
					j=i+6;
					this.Script.Append("cWeb.SetCellString(2,"+j+",0,'"+JsString(data.Rows[i]["sj"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(4,"+j+",0,'"+JsString(data.Rows[i]["kcmc"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(17,"+j+",0,'"+JsString(data.Rows[i]["xs"].ToString())+"'); ");
				}
			}
			
			// The counters are reset before reuse, and data is reassigned to the second result
			// table.
			i=0;
			j=0;
			sql="select top 16 * from xk_ssdssqb_xzry where userid='"+ts.IsNull(Session["Gmis_LoginUserId"],"").ToString().Replace("'","''")+"'";
			data=GmisData.SqlData .ExecuteDataset(GmisData.DbConfig .GetSetting(),CommandType.Text,sql).Tables[0];
			if(data.Rows.Count>0)
			{
				for(i=0;i<data.Rows.Count;i++)
				{
					j=i+20;
					this.Script.Append("cWeb.SetCellString(2,"+j+",0,'"+JsString(data.Rows[i]["xm"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(4,"+j+",0,'"+JsString(data.Rows[i]["zc"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(17,"+j+",0,'"+JsString(data.Rows[i]["cdgznr"].ToString())+"'); ");
				}
			}
			this.Script.Append("cWeb.PrintPreview(0,0);");
		}

		/// <summary>
		/// Appends only the preview; this template receives no data.
		/// </summary>
		private void printssdssqbd7()
		{
			this.Script.Append("cWeb.PrintPreview(0,0);");
		}


		/// <summary>
		/// Converts yjfx to varchar(8000), which cuts longer text at 8000 characters, strips markup
		/// from the first row's value, and writes the result at (2,4).
		/// </summary>
		private void printbsdssqbd4()
		{
            string sql = "select convert(varchar(8000),yjfx) yjfx from xk_bsdssqb_zyyjfx where userid='" + Session["Gmis_LoginUserId"].ToString().Replace("'", "''") + "'";
            DataTable data = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, sql).Tables[0];
			if(data .Rows .Count >0)
			{
                // Example: in "<p>5 > 3</p>", stripHtml removes both tags and turns the lone '>'
                // into "&gt;", and JsString then writes its '&' as \x26.
                string _yjfx = this.stripHtml(data.Rows[0]["yjfx"].ToString());
                this.Script.Append("cWeb.SetCellString(2,4,0,'" + JsString(_yjfx) + "'); ");
			}
			this.Script.Append("cWeb.PrintPreview(0,0);");
		}
		
		/// <summary>
		/// Uses the same cover-sheet query and the same five positions as printssdssqbd1, but reads
		/// xk_bsdssqb_jbxx.
		/// </summary>
		private void printbsdssqbd1()
		{
			string sql="select yxmc=(select xsmc from py_xs where xsbh=a.dw),sqxkzy=(select mc from py_zy where zydm=a.sqxkzydm), ";
			sql+="sqxkzydm,zyjszw=(select zyjszw from dm_zyjszw where zyjszwm=a.zyjszw),";
			sql+="xm=(select xm from xk_bsdssqb_jbxx where userid='"+Session["Gmis_LoginUserId"].ToString().Replace("'","''")+"')";
			sql+=" from xk_bsdssqb_jbxx a where userid='"+Session["Gmis_LoginUserId"].ToString().Replace("'","''")+"'";
			DataTable data=GmisData.SqlData .ExecuteDataset(GmisData.DbConfig .GetSetting(),CommandType.Text,sql).Tables[0];
			if(data.Rows.Count>0)
			{
				this.Script.Append("cWeb.SetCellString(7,10,0,'"+JsString(data.Rows[0]["yxmc"].ToString())+"'); ");
				this.Script.Append("cWeb.SetCellString(7,13,0,'"+JsString(data.Rows[0]["sqxkzy"].ToString())+"'); ");
				this.Script.Append("cWeb.SetCellString(7,16,0,'"+JsString(data.Rows[0]["sqxkzydm"].ToString())+"'); ");
				this.Script.Append("cWeb.SetCellString(7,19,0,'"+JsString(data.Rows[0]["xm"].ToString())+"'); ");
				this.Script.Append("cWeb.SetCellString(7,22,0,'"+JsString(data.Rows[0]["zyjszw"].ToString())+"'); ");
			}
			this.Script.Append("cWeb.PrintPreview(0,0);");
		}		

		/// <summary>
		/// Appends only the preview; this template receives no data.
		/// </summary>
		private void printbsdssqbd2()
		{
			this.Script.Append("cWeb.PrintPreview(0,0);");
		}

		/// <summary>
		/// Uses the same layout as printssdssqbd3 on the xk_bsdssqb tables, and also writes cjxstt
		/// at (3,7).
		/// </summary>
		private void printbsdssqbd3()
		{
			string sql="";
			sql+="select xm,case when xbm='1' then '男' else  '女'end xb,convert(varchar(10),csrq,120) csrq,";
			sql+="jsmz=(select mz from dm_mz where mzm=(select mzm from xk_bsdssqb_jbxx where userid='"+Session["Gmis_LoginUserId"].ToString().Replace("'","''")+"')),";
			sql+="zyjszc=(select zyjszw from dm_zyjszw where zyjszwm=(select zyjszw from xk_bsdssqb_jbxx where userid='"+Session["Gmis_LoginUserId"].ToString().Replace("'","''")+"')),";
			// dzsj is converted to datetime and back to yyyy-mm-dd text. A stored value that
			// cannot be converted makes the whole query fail, and ExecuteDataset then throws.
			sql+="dzsj=convert(varchar(10),convert(datetime,dzsj),120) ,zzmm=(select zzmm from dm_zzmm where zzmmm=(select zzmmm from xk_bsdssqb_jbxx where userid='"+Session["Gmis_LoginUserId"].ToString().Replace("'","''")+"')),";
			sql+="jsxzzw=(select gbzw from dm_gbzwmc where gbzwm=(select xzzw from xk_bsdssqb_jbxx where userid='"+Session["Gmis_LoginUserId"].ToString().Replace("'","''")+"')),zhxl,field1,cjxstt ";
			sql+=" from xk_bsdssqb_jbxx where userid='"+Session["Gmis_LoginUserId"].ToString().Replace("'","''")+"'";
			
			DataTable data=GmisData.SqlData .ExecuteDataset(GmisData.DbConfig .GetSetting(),CommandType.Text,sql).Tables[0];
			if(data.Rows.Count>0)
			{
					this.Script.Append("cWeb.SetCellString(3,4,0,'"+JsString(data.Rows[0]["xm"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(6,4,0,'"+JsString(data.Rows[0]["xb"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(11,4,0,'"+JsString(data.Rows[0]["csrq"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(17,4,0,'"+JsString(data.Rows[0]["jsmz"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(3,5,0,'"+JsString(data.Rows[0]["zyjszc"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(3,7,0,'"+JsString(data.Rows[0]["cjxstt"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(6,5,0,'"+JsString(data.Rows[0]["dzsj"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(11,5,0,'"+JsString(data.Rows[0]["zzmm"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(3,6,0,'"+JsString(data.Rows[0]["jsxzzw"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(5,8,0,'"+JsString(data.Rows[0]["zhxl"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(7,6,0,'"+JsString(data.Rows[0]["field1"].ToString())+"'); ");
			}
			
			int i=-1;
			int j=0;
			sql="select * from xk_bsdssqb_zyxlyjl where userid='"+Session["Gmis_LoginUserId"].ToString().Replace("'","''")+"'";
			DataTable data3=GmisData.SqlData .ExecuteDataset(GmisData.DbConfig .GetSetting(),CommandType.Text,sql).Tables[0];
			if(data3.Rows.Count>0)
			{
				for(i=0;i<data3.Rows.Count;i++)
				{
					// Records from xk_bsdssqb_zyxlyjl fill from 13 without a cap, as in the ss
					// version.
					j=i+13;
					this.Script.Append("cWeb.SetCellString(2,"+j+",0,'"+JsString(data3.Rows[i]["qsny"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(3,"+j+",0,'"+JsString(data3.Rows[i]["jzny"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(5,"+j+",0,'"+JsString(data3.Rows[i]["gzbm"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(16,"+j+",0,'"+JsString(data3.Rows[i]["rz"].ToString())+"'); ");
				}
			}
			this.Script.Append("cWeb.PrintPreview(0,0);");
		}

		/// <summary>
		/// Lists xk_bsdssqb_dblw rows from 4 with three values each. A cgmc outside '0' to '2',
		/// NULL included, leaves the first cell of that record empty.
		/// </summary>
		private void printbsdssqbd11()
		{
			// cgmc '0' to '2' gets a label in cgmc1, which the loop below prints.
			string sql="select id,userid,cgbz,pm,cgmc,case cgmc when '0' then '论文' when '1' then '专著' when '2' then '获奖项目' end cgmc1 ";
			sql+="from xk_bsdssqb_dblw where userid='"+ts.IsNull(Session["Gmis_LoginUserId"],"").ToString().Replace("'","''")+"'";
			DataTable data=GmisData.SqlData .ExecuteDataset(GmisData.DbConfig .GetSetting(),CommandType.Text,sql).Tables[0];
			int i=-1;
			int j=0;
			if(data.Rows.Count>0)
			{
				for(i=0;i<data.Rows.Count;i++)
				{
					j=i+4;
					this.Script.Append("cWeb.SetCellString(2,"+j+",0,'"+JsString(data.Rows[i]["cgmc1"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(3,"+j+",0,'"+JsString(data.Rows[i]["cgbz"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(4,"+j+",0,'"+JsString(data.Rows[i]["pm"].ToString())+"'); ");
				}
			}
			this.Script.Append("cWeb.PrintPreview(0,0);");
		}
		
		/// <summary>
		/// Uses the same query shape as printssdssqbd8 on xk_bsdssqb_fblwqk, but writes only five
		/// values, ending with pm at position 6.
		/// </summary>
		private void printbsdssqbd12()
		{
			string sql="select id,userid,lwtm,kwmc,gnw1=(select dmmc from dm_dsfblwqklx where dm=gnw),";
			sql+="  gnw,ei,case when ei='1' then 'EI' else '' end+case when sci='1' then ' SCI' else '' end+case when istp='1' then ' ISTP' else '' end ei1,";
			sql+=" sci,istp,jq,pm,field1,field2";
			sql+=" from xk_bsdssqb_fblwqk";
			sql+=" where userid='"+ts.IsNull(Session["Gmis_LoginUserId"],"").ToString().Replace("'","''")+"'";
			DataTable data=GmisData.SqlData .ExecuteDataset(GmisData.DbConfig .GetSetting(),CommandType.Text,sql).Tables[0];
			int i=-1;
			int j=0;
			if(data.Rows.Count>0)
			{
				for(i=0;i<data.Rows.Count;i++)
				{
					j=i+4;
					this.Script.Append("cWeb.SetCellString(2,"+j+",0,'"+JsString(data.Rows[i]["lwtm"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(3,"+j+",0,'"+JsString(data.Rows[i]["kwmc"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(4,"+j+",0,'"+JsString(data.Rows[i]["ei1"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(5,"+j+",0,'"+JsString(data.Rows[i]["jq"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(6,"+j+",0,'"+JsString(data.Rows[i]["pm"].ToString())+"'); ");
				}
			}
			this.Script.Append("cWeb.PrintPreview(0,0);");
		}

		/// <summary>
		/// Uses the same query and positions as printssdssqbd9 on xk_bsdssqb_cbzzjcqk; lb values
		/// other than '1' and '2' leave position 3 empty.
		/// </summary>
		private void printbsdssqbd13()
		{
			string sql="select id,userid,mc,cbdw,convert(varchar(10),rq,120) rq,pm,lb,case lb when '1' then '专著' when '2' then '教材' end lb1 ";
			sql+="from xk_bsdssqb_cbzzjcqk where userid='"+ts.IsNull(Session["Gmis_LoginUserId"],"").ToString().Replace("'","''")+"'";
			DataTable data=GmisData.SqlData .ExecuteDataset(GmisData.DbConfig .GetSetting(),CommandType.Text,sql).Tables[0];
			int i=-1;
			int j=0;
			if(data.Rows.Count>0)
			{
				for(i=0;i<data.Rows.Count;i++)
				{
					j=i+4;
					this.Script.Append("cWeb.SetCellString(2,"+j+",0,'"+JsString(data.Rows[i]["mc"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(3,"+j+",0,'"+JsString(data.Rows[i]["lb1"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(4,"+j+",0,'"+JsString(data.Rows[i]["cbdw"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(5,"+j+",0,'"+JsString(data.Rows[i]["rq"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(6,"+j+",0,'"+JsString(data.Rows[i]["pm"].ToString())+"'); ");
				}
			}
			this.Script.Append("cWeb.PrintPreview(0,0);");
		}

		/// <summary>
		/// Renders rq with style 120 as yyyy-mm-dd. field1 is written as stored, without a label
		/// mapping, and bjbm codes '1' to '4' get labels in bjbm1.
		/// </summary>
		private void printbsdssqbd14()
		{
			string sql="select id,userid,cgmc,convert(varchar(10),rq,120) rq,zsh,pm,bjbm,dj,case bjbm when '1' then '国家' when '2' then '省部' when '3' then '校厅' when '4' then '其他' ";
			sql+="end bjbm1,dj1=(select lwhjdc from dm_lwhjdc where lwhjdcm=xk_bsdssqb_cghjqk.dj),field1 from xk_bsdssqb_cghjqk where userid='"+ts.IsNull(Session["Gmis_LoginUserId"],"").ToString().Replace("'","''")+"'";
			DataTable data=GmisData.SqlData .ExecuteDataset(GmisData.DbConfig .GetSetting(),CommandType.Text,sql).Tables[0];
			int i=-1;
			int j=0;
			if(data.Rows.Count>0)
			{
				for(i=0;i<data.Rows.Count;i++)
				{
					j=i+4;
					this.Script.Append("cWeb.SetCellString(2,"+j+",0,'"+JsString(data.Rows[i]["cgmc"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(3,"+j+",0,'"+JsString(data.Rows[i]["bjbm1"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(4,"+j+",0,'"+JsString(data.Rows[i]["dj1"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(5,"+j+",0,'"+JsString(data.Rows[i]["field1"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(6,"+j+",0,'"+JsString(data.Rows[i]["zsh"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(7,"+j+",0,'"+JsString(data.Rows[i]["pm"].ToString())+"'); ");
				}
			}
			this.Script.Append("cWeb.PrintPreview(0,0);");
		}

		/// <summary>
		/// Writes seven values per record from 4, with field1 at position 5 between wcxs and
		/// jdysdw; field2 is fetched but not written.
		/// </summary>
		private void printbsdssqbd15()
		{
			string sql="select id,userid,xmmc,wcxs,jdysdw,zyjl,pm,rwly,rwly1=(select lwxtly from dm_lwxtly where lwxtlym=xk_bsdssqb_zczdgcqk.rwly),field1,field2 ";
			sql+="from xk_bsdssqb_zczdgcqk where userid='"+ts.IsNull(Session["Gmis_LoginUserId"],"").ToString().Replace("'","''")+"'";
			DataTable data=GmisData.SqlData .ExecuteDataset(GmisData.DbConfig .GetSetting(),CommandType.Text,sql).Tables[0];
			int i=-1;
			int j=0;
			if(data.Rows.Count>0)
			{
				for(i=0;i<data.Rows.Count;i++)
				{
					j=i+4;
					this.Script.Append("cWeb.SetCellString(2,"+j+",0,'"+JsString(data.Rows[i]["xmmc"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(3,"+j+",0,'"+JsString(data.Rows[i]["rwly1"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(4,"+j+",0,'"+JsString(data.Rows[i]["wcxs"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(5,"+j+",0,'"+JsString(data.Rows[i]["field1"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(6,"+j+",0,'"+JsString(data.Rows[i]["jdysdw"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(7,"+j+",0,'"+JsString(data.Rows[i]["zyjl"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(8,"+j+",0,'"+JsString(data.Rows[i]["pm"].ToString())+"'); ");
				}
			}
			this.Script.Append("cWeb.PrintPreview(0,0);");
		}

		/// <summary>
		/// Writes four values per record from 4: yjsxm, lwtm, dwkwsj and shpj at positions 2
		/// through 5.
		/// </summary>
		private void printbsdssqbd16()
		{
			string sql="select id,userid,yjsxm,lwtm,dwkwsj,shpj,field1,field2 ";
			sql+="from xk_bsdssqb_zdyxsslw where userid='"+ts.IsNull(Session["Gmis_LoginUserId"],"").ToString().Replace("'","''")+"'";
			DataTable data=GmisData.SqlData .ExecuteDataset(GmisData.DbConfig .GetSetting(),CommandType.Text,sql).Tables[0];
			int i=-1;
			int j=0;
			if(data.Rows.Count>0)
			{
				for(i=0;i<data.Rows.Count;i++)
				{
					j=i+4;
					this.Script.Append("cWeb.SetCellString(2,"+j+",0,'"+JsString(data.Rows[i]["yjsxm"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(3,"+j+",0,'"+JsString(data.Rows[i]["lwtm"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(4,"+j+",0,'"+JsString(data.Rows[i]["dwkwsj"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(5,"+j+",0,'"+JsString(data.Rows[i]["shpj"].ToString())+"'); ");
				}
			}
			this.Script.Append("cWeb.PrintPreview(0,0);");
		}

		/// <summary>
		/// Numbers and stacks papers and then books from 6. The first cell of each record gets a
		/// zero-based running index instead of a table value. With 2 papers and 2 books, the
		/// indexes are 0 and 1, then 2 and 3, at 6 through 9, because l = i + k continues from the
		/// paper count i.
		/// </summary>
		private void printbsdssqbd5()
		{
			int i=0;
			int j=0;
			
			string sql="select lwtm,";
			sql+="kwgnw=(select dmmc from dm_dsfblwqklx where dm=gnw)+','+";
			// Unlike printssdssqbd4, the innermost CASE has no ELSE. With none of the three flags
			// set it is NULL, and under the default null-concatenation setting so is the whole
			// kwgnw; jq is appended at the end of the text.
			sql+="case when ei='1' then 'ei' else case when sci='1' then 'sci' else case  when istp='1' then 'istp' end end end+'收录,'+'发表刊物名称：'+kwmc+',卷期：'+jq,";
			sql+="pm from  xk_bsdssqb_fblwqk  where userid='"+Session["Gmis_LoginUserId"].ToString().Replace("'","''")+"'";
			DataTable data=GmisData.SqlData .ExecuteDataset(GmisData.DbConfig .GetSetting(),CommandType.Text,sql).Tables[0];
			if(data.Rows.Count>0)
			{
				for(i=0;i<data.Rows.Count;i++)
				{
					j=i+6;
					// i is an int and holds only digits, so it is written without JsString.
					this.Script.Append("cWeb.SetCellString(2,"+j+",0,'"+i+"'); ");
					this.Script.Append("cWeb.SetCellString(3,"+j+",0,'"+JsString(data.Rows[i]["lwtm"].ToString())+"'); ");					
					this.Script.Append("cWeb.SetCellString(7,"+j+",0,'"+JsString(data.Rows[i]["kwgnw"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(17,"+j+",0,'"+JsString(data.Rows[i]["pm"].ToString())+"'); ");
				}
			}
			
			// k and l start at -1, but the loop assigns k before either one is read.
			int k=-1;
			int l=-1;
			string sql1="";
			sql1+="select mc,convert(varchar(10),rq,120) qk,pm,case when lb='1' then '专著' else '教材'end+',出版社:'+cbdw lb "; 
			sql1=sql1+" from xk_bsdssqb_cbzzjcqk where userid='"+Session["Gmis_LoginUserId"].ToString().Replace("'","''")+"'";
			DataTable data1=GmisData.SqlData .ExecuteDataset(GmisData.DbConfig .GetSetting(),CommandType.Text,sql1).Tables[0];
			if(data1.Rows.Count>0)
			{
				for(k=0;k<data1.Rows.Count;k++)
				{
					// Books begin at i+6, directly below the last paper, or at 6 when there are no
					// papers.
					j=i+6+k;
					l=i+k;
					this.Script.Append("cWeb.SetCellString(2,"+j+",0,'"+l+"'); ");
					this.Script.Append("cWeb.SetCellString(3,"+j+",0,'"+JsString(data1.Rows[k]["mc"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(6,"+j+",0,'"+JsString(data1.Rows[k]["qk"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(7,"+j+",0,'"+JsString(data1.Rows[k]["lb"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(17,"+j+",0,'"+JsString(data1.Rows[k]["pm"].ToString())+"'); ");
				}
			}
			this.Script.Append("cWeb.PrintPreview(0,0);");
		}
		
		/// <summary>
		/// Writes rows of xk_bsdssqb_dblw, then rows of xk_bsdssqb_cghjqk stacked below them from 6
		/// with a continuing zero-based index, the same scheme as printbsdssqbd5.
		/// </summary>
		private void printbsdssqbd6()
		{
			string sql="";
			sql+="select cgmc,cgbz,pm from xk_bsdssqb_dblw where  userid='"+Session["Gmis_LoginUserId"].ToString().Replace("'","''")+"'";
			DataTable data=GmisData.SqlData .ExecuteDataset(GmisData.DbConfig .GetSetting(),CommandType.Text,sql).Tables[0];
			int i=0;
			int j=0;
			if(data.Rows.Count>0)
			{
				for(i=0;i<data.Rows.Count;i++)
				{
					j=i+6;
					this.Script.Append("cWeb.SetCellString(2,"+j+",0,'"+i+"'); ");
					this.Script.Append("cWeb.SetCellString(3,"+j+",0,'"+JsString(data.Rows[i]["cgmc"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(7,"+j+",0,'"+JsString(data.Rows[i]["cgbz"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(17,"+j+",0,'"+JsString(data.Rows[i]["pm"].ToString())+"'); ");
				}
			}
			
			int k=-1;
			int l=-1;
			string sql1="";
			// qk comes from field1 formatted with style 120. The nested CASE sends any bjbm other
			// than '1' to '3', NULL included, to the last label; if the dm_lwhjdc lookup finds
			// nothing, lb is NULL under the default setting.
			sql1+="select cgmc,convert(varchar(10),field1,120) qk,pm,lb=(select lwhjdc from dm_lwhjdc where lwhjdcm=dj)+',颁奖部门:'+case  when bjbm='1' then '国家' else case  when bjbm='2' then '省部' else case  when bjbm='3' then '校厅' else  '其他' end end  end"; 
			sql1=sql1+" from xk_bsdssqb_cghjqk where userid='"+Session["Gmis_LoginUserId"].ToString().Replace("'","''") +"'";
			DataTable data1=GmisData.SqlData .ExecuteDataset(GmisData.DbConfig .GetSetting(),CommandType.Text,sql1).Tables[0];
			if(data1.Rows.Count>0)
			{
				for(k=0;k<data1.Rows.Count;k++)
				{
					j=i+6+k;
					l=i+k;
					this.Script.Append("cWeb.SetCellString(2,"+j+",0,'"+l+"'); ");
					this.Script.Append("cWeb.SetCellString(3,"+j+",0,'"+JsString(data1.Rows[k]["cgmc"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(6,"+j+",0,'"+JsString(data1.Rows[k]["qk"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(7,"+j+",0,'"+JsString(data1.Rows[k]["lb"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(17,"+j+",0,'"+JsString(data1.Rows[k]["pm"].ToString())+"'); ");
				}
			}
			this.Script.Append("cWeb.PrintPreview(0,0);");
		}
		
		/// <summary>
		/// Uses the same project layout as printssdssqbd5. i stays 0, so j = 6 + k, and the
		/// dm_lwxtly name is returned under the alias rwly.
		/// </summary>
		private void printbsdssqbd7()
		{
			int i=0;
			int j=0;
			int k=-1;
			string sql="";
			sql+="select xmmc,rwly=(select lwxtly from dm_lwxtly where lwxtlym=xmly ),qzsj,";
			sql+="kyjf,brcdrw,case field1 when '1'then '自然基金' when '2' then '攻关' when '3' then '863计划' when '4' then '军工' when '5' then '高技术' when '6' then '企事业合作' when '7' then '社会科学基金' when '8' then '973' when '9' then '其他' end xmlb from xk_bsdssqb_mqcdxm where userid='"+Session["Gmis_LoginUserId"].ToString().Replace("'","''") +"'";
			DataTable data=GmisData.SqlData .ExecuteDataset(GmisData.DbConfig .GetSetting(),CommandType.Text,sql).Tables[0];
			if(data.Rows.Count>0)
			{
				for(k=0;k<data.Rows.Count;k++)
				{
					j=i+6+k;
					this.Script.Append("cWeb.SetCellString(2,"+j+",0,'"+JsString(data.Rows[k]["xmmc"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(4,"+j+",0,'"+JsString(data.Rows[k]["xmlb"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(6,"+j+",0,'"+JsString(data.Rows[k]["rwly"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(9,"+j+",0,'"+JsString(data.Rows[k]["qzsj"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(13,"+j+",0,'"+JsString(data.Rows[k]["kyjf"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(16,"+j+",0,'"+JsString(data.Rows[k]["brcdrw"].ToString())+"'); ");
				}
			}
			this.Script.Append("cWeb.PrintPreview(0,0);");
		}
		
		/// <summary>
		/// Writes three blocks with fixed starts at 6, 16 and 27, each independent of the others'
		/// counts. The first is capped at TOP 8 and fills 6 to 13. The second and third have no
		/// cap, so the second block reaches 27, where the third begins, once it has 12 records.
		/// </summary>
		private void printbsdssqbd8()
		{
			int i=0;
			int j=0;
			int k=-1;
			int l=-1;
			string sql="";
			sql+="select top 8 nd,zsssxm,sxwxm from xk_bsdssqb_jsnzsssqk where userid='"+Session["Gmis_LoginUserId"].ToString().Replace("'","''") +"'";
			DataTable data=GmisData.SqlData .ExecuteDataset(GmisData.DbConfig .GetSetting(),CommandType.Text,sql).Tables[0];
			if(data.Rows.Count>0)
			{
				for(k=0;k<data.Rows.Count;k++)
				{
					j=i+6+k;
					this.Script.Append("cWeb.SetCellString(2,"+j+",0,'"+JsString(data.Rows[k]["nd"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(4,"+j+",0,'"+JsString(data.Rows[k]["zsssxm"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(11,"+j+",0,'"+JsString(data.Rows[k]["sxwxm"].ToString())+"'); ");
				}
			}
			
			int m=-1;
			string sql1="";
			sql1+="select sj,brcdgz,bssxxm from xk_bsdssqb_xzzdbsqk where userid='"+Session["Gmis_LoginUserId"].ToString().Replace("'","''")+"'";
			DataTable data1=GmisData.SqlData .ExecuteDataset(GmisData.DbConfig .GetSetting(),CommandType.Text,sql1).Tables[0];
			if(data1.Rows.Count>0)
			{
				for(m=0;m<data1.Rows.Count;m++)
				{
					// l = m + 16, so the first record lands at 16 and the fourth at 19.
					l=m+16;
					this.Script.Append("cWeb.SetCellString(2,"+l+",0,'"+JsString(data1.Rows[m]["sj"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(4,"+l+",0,'"+JsString(data1.Rows[m]["bssxxm"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(12,"+l+",0,'"+JsString(data1.Rows[m]["brcdgz"].ToString())+"'); ");
				}
			}
			
			int n=-1;
			int p=-1;
			string sql2="";
			sql2=sql2+ "select sj,kcmc,ks,skdx from xk_bsdssqb_zjkc where userid='"+Session["Gmis_LoginUserId"].ToString().Replace("'","''") +"'";
			DataTable data2=GmisData.SqlData .ExecuteDataset(GmisData.DbConfig .GetSetting(),CommandType.Text,sql2).Tables[0];
			if(data2.Rows.Count>0)
			{
				for(n=0;n<data2.Rows.Count;n++)
				{
					// p = n + 27, so courses begin at 27 and write four values each at positions
					// 2, 4, 13 and 17.
					p=n+27;
					this.Script.Append("cWeb.SetCellString(2,"+p+",0,'"+JsString(data2.Rows[n]["sj"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(4,"+p+",0,'"+JsString(data2.Rows[n]["kcmc"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(13,"+p+",0,'"+JsString(data2.Rows[n]["ks"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(17,"+p+",0,'"+JsString(data2.Rows[n]["skdx"].ToString())+"'); ");
				}
			}
			this.Script.Append("cWeb.PrintPreview(0,0);");
		}
		
		/// <summary>
		/// Writes all xk_bsdssqb_xzry rows from 6 with no cap, three values each at positions 2, 4
		/// and 11.
		/// </summary>
		private void printbsdssqbd9()
		{
			int i=0;
			int j=0;
			int k=-1;
			string sql="";
			sql=sql+ "select xm,zc,cdgznr from xk_bsdssqb_xzry where userid='"+Session["Gmis_LoginUserId"].ToString().Replace("'","''") +"'";
			DataTable data=GmisData.SqlData .ExecuteDataset(GmisData.DbConfig .GetSetting(),CommandType.Text,sql).Tables[0];
			if(data.Rows.Count>0)
			{
				for(k=0;k<data.Rows.Count;k++)
				{
					j=i+6+k;
					this.Script.Append("cWeb.SetCellString(2,"+j+",0,'"+JsString(data.Rows[k]["xm"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(4,"+j+",0,'"+JsString(data.Rows[k]["zc"].ToString())+"'); ");
					this.Script.Append("cWeb.SetCellString(11,"+j+",0,'"+JsString(data.Rows[k]["cdgznr"].ToString())+"'); ");
				}
			}
			this.Script.Append("cWeb.PrintPreview(0,0);");
		}
		
		/// <summary>
		/// Appends only the preview; this template receives no data.
		/// </summary>
		private void printbsdssqbd10()
		{
			this.Script.Append("cWeb.PrintPreview(0,0);");
		}


		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// The Load handler is attached before base.OnInit raises Init, which is the designer's
			// standard order.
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
		#endregion
/// <summary>
/// Removes everything from a '&lt;' to the nearest following '&gt;', spanning line breaks because
/// the pattern allows \n explicitly, then encodes any leftover angle brackets. Example: "a &lt; b"
/// has no closing '&gt;', so nothing is removed, and the result is "a &amp;lt; b".
/// </summary>
private string stripHtml(string strHtml)
{ 
    Regex reg_html = new Regex("<(.|\n)+?>");
    string strOutput = reg_html.Replace(strHtml, "");

    // The order matters: tags are removed first, so only unmatched brackets reach these
    // replacements.
    strOutput = strOutput.Replace("<", "&lt;");
    strOutput = strOutput.Replace(">", "&gt;");
    return strOutput;
}

/// <summary>
/// Escapes text for a single-quoted JavaScript string literal, which is how every SetCellString
/// value is embedded. A null input returns an empty string. Example: O'Brien&lt;br&gt; becomes
/// O\'Brien\x3cbr\x3e.
/// </summary>
private static string JsString(string value)
{
    if (value == null) return "";
    // The input length is the starting capacity; escapes can make the output longer, and the
    // builder grows as needed.
    StringBuilder sb = new StringBuilder(value.Length);
    foreach (char c in value)
    {
        switch (c)
        {
            // The backslash is escaped as well, so that a stored backslash cannot combine with the
            // next character into an unintended escape.
            case '\\': sb.Append("\\\\"); break;
            case '\'': sb.Append("\\'"); break;
            case '"': sb.Append("\\\""); break;
            case '\r': sb.Append("\\r"); break;
            case '\n': sb.Append("\\n"); break;
            // Angle brackets and '&' become hex escapes, so the script text contains none of them
            // literally, while the string value stays the same when the script runs.
            case '<': sb.Append("\\x3c"); break;
            case '>': sb.Append("\\x3e"); break;
            case '&': sb.Append("\\x26"); break;
            // U+2028 and U+2029 count as line terminators in older JavaScript source, so they are
            // escaped the same way as \r and \n.
            case '\u2028': sb.Append("\\u2028"); break;
            case '\u2029': sb.Append("\\u2029"); break;
            default:
                if (c < ' ') sb.Append("\\u" + ((int)c).ToString("x4"));
                else sb.Append(c);
                break;
        }
    }
    return sb.ToString();
}


	}
}
