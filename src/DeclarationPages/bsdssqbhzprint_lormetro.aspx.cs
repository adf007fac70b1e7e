/*
 * Builds a client-side script that fills a template report with one sheet per applicant record and
 * then opens print preview. Page_Load reads every applicant row whose status is at least 1, and
 * then runs six detail queries per applicant: current and ongoing projects, awards, papers, books
 * and courses. It writes each value as a cWeb.SetCellString call into ScriptBuilder. Rows go out
 * in batches of 250 sheets per opened template. JsText escapes each value so it can sit inside a
 * single-quoted JavaScript string in the generated script.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Nsoft.Common;
using GmisData;

namespace Gmis.DeclarationPages
{
	/// <summary>
	/// Page that turns applicant records into cWeb calls; it emits no server controls of its own,
	/// only the text gathered in ScriptBuilder.
	/// </summary>
	public class bsdssqbhzprint_lormetro : PageBase 
	{
        /// <summary>
        /// Accumulates the whole generated script; it stays empty when the main query returns no
        /// rows, so no cWeb call is produced at all.
        /// </summary>
        protected StringBuilder ScriptBuilder = new StringBuilder();
		/// <summary>
		/// Runs once per load through the handler wired in InitializeComponent. It appends script
		/// text in document order, so the order of the Append calls is the order in which the
		/// client will execute them.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			string strsql = "";

			// Main query. The sex code '1' maps to 男 and any other value, including null, maps to
			// 女. Style 120 cut to varchar(10) gives dates as yyyy-mm-dd. The subselects turn
			// department, ethnicity, degree, title, political status and post codes into display
			// names.
			strsql += "select userid,xm,case when xbm='1' then '男' else  '女'end xb,convert(varchar(10),csrq,120) csrq,dwdh,zhxl,zyyjfx,sqxkzymc,";
			strsql += " xsmc=(select xsmc from py_xs where xsbh=xk_bsdssqb_jbxx.dw),";
			strsql += "jsmz=(select mz from dm_mz where mzm=xk_bsdssqb_jbxx.mzm),";
			strsql += "zgxw=(select xw from dm_zgxw  where xwm=xk_bsdssqb_jbxx.zgxw),";
			strsql += "zyjszc=(select zyjszw from dm_zyjszw where zyjszwm=xk_bsdssqb_jbxx.zyjszw),";
			strsql += " convert(varchar(10),dzsj,120) dzsj,zzmm=(select zzmm from dm_zzmm where zzmmm=xk_bsdssqb_jbxx.zzmmm),";
			strsql += "jsxzzw=(select gbzw from dm_gbzwmc where gbzwm=xk_bsdssqb_jbxx.xzzw)";
			// isnull turns a null status into 0, so rows with no status are left out together with
			// those below 1.
			strsql += " from xk_bsdssqb_jbxx where   isnull(status,0)>=1 ";
         
			// Every query in this method goes through the same connection setting and reads only
			// the first table of the returned DataSet.
			DataSet ds = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strsql);
			DataTable dt=ds.Tables[0];
            // With no applicant rows, the method skips the whole branch, including the login and
            // print calls.
            if(dt.Rows.Count>0)
            {
                // The login call is emitted first so that it runs before any file is opened on the
                // client.
                ScriptBuilder.Append("  cWeb.Login( '东软通用报表系统','','YOUR_CELL_USER','YOUR-CELL-LICENSE-KEY');");
                // Splits the rows into full batches of 250 and a tail. For example, 520 rows give
                // pages = 2 and remainder = 20. Rows 0–499 go through the full-batch loop and rows
                // 500–519 go through the remainder block.
                int pages = dt.Rows.Count /250;
                int remainder = dt.Rows.Count % 250;
                if(pages>0)
                {
                    // Covers only rows that belong to full batches; m runs from 0 to pages*250-1.
                    for (int m=0;m<pages*250; m++)
                    {   
                        
					    // At the start of each batch (m = 0, 250, 500, …), the code reopens the
					    // template and prepares 250 sheets before any cell of that batch is
					    // written.
					    if (m % 250 == 0)
					    {
                          
					          // The relative path is resolved by the client against the page's own
					          // URL, not by this server code.
					          ScriptBuilder.Append("cWeb.OpenFile('../../celltemplate/talraro/bdsqhzb.cll','');");
                              int s = 249;
					          // The code inserts 249 sheets and then copies sheet 0 into sheets 1
					          // to 249, so with sheet 0 the batch has 250 sheet indices, one for
					          // each y from 0 to 249.
					          ScriptBuilder.Append("cWeb.InsertSheet(1," + s + ");");
	                        for (int n= 1; n < 250; n++)
					            ScriptBuilder.Append("cWeb.CopySheet("+n+",0);");
					    }
						// y is the sheet for this applicant within the current batch; row 251
						// overall lands on sheet 1 of the second batch.
						int y = m % 250;
                        // Quotes are doubled because userid is pasted into the string literal of
                        // every detail query below.
                        string userid = dt.Rows[m]["userid"].ToString().Replace("'", "''");
                        // In SetCellString, the second argument is the row and the third is the
                        // sheet y. Header fields all sit on row 5 and differ only in the first
                        // argument.
                        ScriptBuilder.Append("cWeb.SetCellString(2,5," + y + ",'" + JsText(dt.Rows[m]["xm"]) + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(4,5," + y + ",'" + JsText(dt.Rows[m]["xb"]) + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(6,5," + y + ",'" + JsText(dt.Rows[m]["csrq"]) + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(10,5," + y + ",'" + JsText(dt.Rows[m]["zyjszc"]) + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(14,5," + y + ",'" + JsText(dt.Rows[m]["dzsj"]) + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(17,5," + y + ",'" + JsText(dt.Rows[m]["zhxl"]) + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(20,5," + y + ",'" + JsText(dt.Rows[m]["zgxw"]) + "'); ");
                    
                        ScriptBuilder.Append("cWeb.SetCellString(26,5," + y + ",'" + JsText(dt.Rows[m]["zyyjfx"]) + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(33,5," + y + ",'" + JsText(dt.Rows[m]["sqxkzymc"]) + "'); ");
                        // Finished projects. xmly joins the source name, a space and the funding
                        // amount kyjf. With the default null-concatenation setting, a null in
                        // either part makes xmly null, which JsText prints as empty.
                        string strsql1 = "select xmmc,xmly=(select lwxtly from dm_lwxtly where lwxtlym=xmly )+' '+convert(varchar,kyjf),";
                        strsql1 = strsql1 + "qzsj,kyjf,brcdrw from xk_bsdssqb_mqcdxm where userid='" + userid + "'";
                        DataTable dt1 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strsql1).Tables[0];
                        // i11 is the target row and i10 counts the rows already used in the
                        // left-hand block (columns 2–18), so later sections stack below earlier
                        // ones.
                        int i1 = 0;
                                int i11 = 0;
                                int i10 = 0;
                                    if (dt1.Rows.Count > 0)
                                      
                                            
                                            {  for (i1 = 0; i1 < dt1.Rows.Count; i1++)
                                            {
                                                // Detail rows start at row 8, so the first finished
                                                // project goes on row 8.
                                                i11 = i1 + 8;
                                              
                                                ScriptBuilder.Append("cWeb.SetCellString(2," + i11 + "," + y + ",'" + JsText(dt1.Rows[i1]["qzsj"]) + "'); ");
                                                ScriptBuilder.Append("cWeb.SetCellString(4," + i11 + "," + y +",'" + JsText(dt1.Rows[i1]["xmmc"])+"'); ");
                                                ScriptBuilder.Append("cWeb.SetCellString(11," + i11 + "," + y +",'" + JsText(dt1.Rows[i1]["xmly"]) + "'); ");
                                                // Every row from this table is marked 完成, and
                                                // columns 15 and 18 are written blank.
                                                ScriptBuilder.Append("cWeb.SetCellString(14," + i11 + "," + y +",'完成'); ");
                                                ScriptBuilder.Append("cWeb.SetCellString(15," + i11 + "," + y +",''); ");
                                                ScriptBuilder.Append("cWeb.SetCellString(18," + i11 + "," + y +",''); ");
                                                
                                            }
                                         
                                            // Records how many left-block rows the finished
                                            // projects took, so ongoing projects start right after
                                            // them.
                                            i10 = dt1.Rows.Count;
                                         }
                                  // Ongoing projects; xmly here is only the mapped source name,
                                  // with no amount.
                                  strsql1 = "select xmmc,pm,xmly=(select lwxtly from dm_lwxtly where lwxtlym=rwly)    ";
                        strsql1 = strsql1 + "  from xk_bsdssqb_zczdgcqk where userid='" + userid + "'";
                       
                                dt1 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strsql1).Tables[0];

                                 i1 = 0;
                                 i11 = 0;
                                if (dt1.Rows.Count > 0)
                                {
                                    
                                         {  for (i1 = 0; i1 < dt1.Rows.Count; i1++)
                                    {
                                        // This section is offset by the finished-project count.
                                        // For example, 3 finished and 2 ongoing projects fill rows
                                        // 8–10 and then 11–12.
                                        i11 = i1 + 8+i10;

                                        ScriptBuilder.Append("cWeb.SetCellString(2," + i11 + "," + y + ",''); ");
                                        ScriptBuilder.Append("cWeb.SetCellString(4," + i11 + "," + y + ",'" + JsText(dt1.Rows[i1]["xmmc"]) + "'); ");
                                        ScriptBuilder.Append("cWeb.SetCellString(11," + i11 + "," + y + ",'" + JsText(dt1.Rows[i1]["xmly"]) + "'); ");
                                        ScriptBuilder.Append("cWeb.SetCellString(14," + i11 + "," + y + ",'在研'); ");
                                        ScriptBuilder.Append("cWeb.SetCellString(15," + i11 + "," + y + ",''); ");
                                        ScriptBuilder.Append("cWeb.SetCellString(18," + i11 + "," + y + ",'" + JsText(dt1.Rows[i1]["pm"]) + "'); ");

                                      }
                                              // Adds the ongoing count, so awards continue below
                                              // both sections; in the example above, awards start
                                              // on row 13.
                                              i10 = i10 + dt1.Rows.Count;
                                     }
                                }
                                // Awards. hdjx joins the mapped grade with the award kind for
                                // field1 codes 1–4. Any other code makes the CASE null, and with
                                // default settings the whole hdjx value becomes null.
                                strsql1 = "select convert(varchar(10),rq,120) rq,hdjx=(select lwhjdc from dm_lwhjdc where lwhjdcm=dj)+',奖项:'+case field1 when '1' then '科技进步奖' when '2' then '自然科学奖' when '3' then '发明奖' when '4' then '其他' end,";
                        strsql1 = strsql1 + "cgmc,pm from xk_bsdssqb_cghjqk where  userid='" + userid + "'";

                                dt1 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strsql1).Tables[0];

                                i1 = 0;
                                i11 = 0;
                                if (dt1.Rows.Count > 0)
                                    for (i1 = 0; i1 < dt1.Rows.Count; i1++)
                                    {
                                        // Awards reuse i10 without changing it, so they are the
                                        // last section in the left block.
                                        i11 = i1 + 8+i10;

                                        ScriptBuilder.Append("cWeb.SetCellString(2," + i11 + "," + y + ",'" + JsText(dt1.Rows[i1]["rq"]) + "'); ");
                                        ScriptBuilder.Append("cWeb.SetCellString(4," + i11 + "," + y + ",'" + JsText(dt1.Rows[i1]["cgmc"]) + "'); ");
                                        ScriptBuilder.Append("cWeb.SetCellString(11," + i11 + "," + y + ",''); ");
                                        ScriptBuilder.Append("cWeb.SetCellString(14," + i11 + "," + y + ",''); ");
                                        ScriptBuilder.Append("cWeb.SetCellString(15," + i11 + "," + y + ",'" + JsText(dt1.Rows[i1]["hdjx"]) + "'); ");
                                        ScriptBuilder.Append("cWeb.SetCellString(18," + i11 + "," + y + ",'" + JsText(dt1.Rows[i1]["pm"]) + "'); ");

                                    }
                                // Papers go to a separate right-hand block (columns 19–28), which
                                // restarts at row 8 whatever the left block used.
                                strsql1 = "select lwtm,jq,";
                                strsql1 = strsql1 + "kwgnw=(select dmmc from dm_dsfblwqklx where dm=gnw)+','+";
                                strsql1 = strsql1 + " '收录,'+'发表刊物名称：'+kwmc,";
                                // Only the first flag that is set is shown, tested in the order
                                // ei, sci, istp; with none set the value is an empty string.
                                strsql1 = strsql1 + "case when ei='1' then 'ei' when sci='1' then 'sci'  when istp='1' then 'istp' else '' end slqk  ,";
                                strsql1 = strsql1 + "pm from  xk_bsdssqb_fblwqk  where userid='" + userid + "'";

                                dt1 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strsql1).Tables[0];

                                i1 = 0;
                                i11 = 0;
                                // i10 is reset here because it now counts right-block rows rather
                                // than left-block rows.
                                i10 = 0;
                                if (dt1.Rows.Count > 0)
                                {
                                    // Stored before the loop so that books can be placed right
                                    // below the papers.
                                    i10 = dt1.Rows.Count;
                                    for (i1 = 0; i1 < dt1.Rows.Count; i1++)
                                    {
                                        // Papers start on row 8; with 4 papers they fill rows
                                        // 8–11.
                                        i11 = i1 + 8;

                                        ScriptBuilder.Append("cWeb.SetCellString(19," + i11 + "," + y + ",'" + JsText(dt1.Rows[i1]["lwtm"]) + "'); ");
                                        ScriptBuilder.Append("cWeb.SetCellString(22," + i11 + "," + y + ",'" + JsText(dt1.Rows[i1]["jq"]) + "'); ");
                                        ScriptBuilder.Append("cWeb.SetCellString(24," + i11 + "," + y + ",'" + JsText(dt1.Rows[i1]["kwgnw"]) + "'); ");
                                        ScriptBuilder.Append("cWeb.SetCellString(26," + i11 + "," + y + ",'" + JsText(dt1.Rows[i1]["slqk"]) + "'); ");
                                        ScriptBuilder.Append("cWeb.SetCellString(28," + i11 + "," + y + ",'" + JsText(dt1.Rows[i1]["pm"]) + "'); ");

                                    }
                                }
                                // Books. lb is '1' for 专著 and any other value for 教材, followed by
                                // the publisher. qk holds the date as yyyy-mm-dd.
                                strsql1 = "select mc,convert(varchar(10),rq,120) qk,pm,case when lb='1' then '专著' else '教材'end+',出版社:'+cbdw lb  from xk_bsdssqb_cbzzjcqk where userid='" + userid + "'";
                                dt1 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strsql1).Tables[0];
                                i1 = 0;
                                i11 = 0;
                                if (dt1.Rows.Count > 0)
                                    for (i1 = 0; i1 < dt1.Rows.Count; i1++)
                                    {
                                        // Books follow the papers; after 4 papers the first book
                                        // goes on row 12.
                                        i11 = i1 + 8 + i10;

                                        ScriptBuilder.Append("cWeb.SetCellString(19," + i11 + "," + y + ",'" + JsText(dt1.Rows[i1]["mc"]) + "'); ");
                                        ScriptBuilder.Append("cWeb.SetCellString(22," + i11 + "," + y + ",'" + JsText(dt1.Rows[i1]["qk"]) + "'); ");
                                        ScriptBuilder.Append("cWeb.SetCellString(24," + i11 + "," + y + ",'" + JsText(dt1.Rows[i1]["lb"]) + "'); ");

                                        ScriptBuilder.Append("cWeb.SetCellString(28," + i11 + "," + y + ",'" + JsText(dt1.Rows[i1]["pm"]) + "'); ");

                                    }
                                i1 = 0;
                                i11 = 0;
                                // Courses; here ks is returned under the name xs, and only columns
                                // 29, 31 and 32 are filled.
                                strsql1 = "select convert(varchar(10),sj,120) sj,kcmc,ks xs from xk_bsdssqb_zjkc where userid='" + userid + "'";
                                dt1 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strsql1).Tables[0];
                                if (dt1.Rows.Count > 0)
                                    for (i1 = 0; i1 < dt1.Rows.Count; i1++)
                                    {
                                        // Courses have their own columns and always start at row
                                        // 8, whatever the other blocks used.
                                        i11 = i1 + 8;


                                        ScriptBuilder.Append("cWeb.SetCellString(29," + i11 + "," + y + ",'" + JsText(dt1.Rows[i1]["kcmc"]) + "'); ");
                                        ScriptBuilder.Append("cWeb.SetCellString(31," + i11 + "," + y + ",'" + JsText(dt1.Rows[i1]["xs"]) + "'); ");
                                        ScriptBuilder.Append("cWeb.SetCellString(32," + i11 + "," + y + ",'" + JsText(dt1.Rows[i1]["sj"]) + "'); ");


                                    }
                       // xm is the 1-based count of applicants written so far; it is a multiple of
                       // 250 only on the last applicant of a full batch.
                       int xm=m+1;
                            if (xm % 250 == 0)
                            {
                                // After each full batch of 250 sheets, the sheet options are set
                                // and a print preview is opened before the next OpenFile call
                                // replaces the file.
                                ScriptBuilder.Append("cWeb.PrintSetSheetOpt(3);");
                                ScriptBuilder.Append("cWeb.PrintPreview(0,0);");
                            }
                    }
                }
             
               // Handles the tail that does not fill a batch. When the row count is an exact
               // multiple of 250, remainder is 0 and this block is skipped.
               if (remainder>0)
                {
                  
                            ScriptBuilder.Append("cWeb.OpenFile('../../celltemplate/talraro/bdsqhzb.cll','');");
                            // The tail gets exactly as many sheets as it has rows. For example,
                            // with remainder 20 the code inserts 19 sheets and copies sheet 0 into
                            // sheets 1–19.
                            int s = remainder - 1;
                            
                            ScriptBuilder.Append("cWeb.InsertSheet(1," + s + ");");
                            for (int n = 1; n < remainder; n++)
                                ScriptBuilder.Append("cWeb.CopySheet(" + n + ",0);");

                            // m continues from the first tail row, so it never repeats a row from
                            // the full batches.
                            for (int m = pages * 250; m < dt.Rows.Count; m++)
                            {

                                // Because pages*250 is a multiple of 250, y runs from 0 to
                                // remainder-1 and matches the sheets prepared above.
                                int y = m % 250;
                                string userid = dt.Rows[m]["userid"].ToString().Replace("'", "''");
                                ScriptBuilder.Append("cWeb.SetCellString(2,5," + y + ",'" + JsText(dt.Rows[m]["xm"]) + "'); ");
                                ScriptBuilder.Append("cWeb.SetCellString(4,5," + y + ",'" + JsText(dt.Rows[m]["xb"]) + "'); ");
                                ScriptBuilder.Append("cWeb.SetCellString(6,5," + y + ",'" + JsText(dt.Rows[m]["csrq"]) + "'); ");

                                ScriptBuilder.Append("cWeb.SetCellString(10,5," + y + ",'" + JsText(dt.Rows[m]["zyjszc"]) + "'); ");
                                ScriptBuilder.Append("cWeb.SetCellString(14,5," + y + ",'" + JsText(dt.Rows[m]["dzsj"]) + "'); ");
                                ScriptBuilder.Append("cWeb.SetCellString(17,5," + y + ",'" + JsText(dt.Rows[m]["zhxl"]) + "'); ");
                                ScriptBuilder.Append("cWeb.SetCellString(20,5," + y + ",'" + JsText(dt.Rows[m]["zgxw"]) + "'); ");
                                
                                ScriptBuilder.Append("cWeb.SetCellString(26,5," + y + ",'" + JsText(dt.Rows[m]["zyyjfx"]) + "'); ");
                                ScriptBuilder.Append("cWeb.SetCellString(33,5," + y + ",'" + JsText(dt.Rows[m]["sqxkzymc"]) + "'); ");
                                // The rest of this loop builds the same header cells and the same
                                // detail sections as the full-batch loop, with the same row
                                // offsets.
                                string strsql1 = "select xmmc,xmly=(select lwxtly from dm_lwxtly where lwxtlym=xmly )+' '+convert(varchar,kyjf),";
                                strsql1 = strsql1 + "qzsj,kyjf,brcdrw from xk_bsdssqb_mqcdxm where userid='" + userid + "'";
                                DataTable dt1 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strsql1).Tables[0];
                                int i1 = 0;
                                int i11 = 0;
                                int i10 = 0;
                                if (dt1.Rows.Count > 0)


                                {
                                    for (i1 = 0; i1 < dt1.Rows.Count; i1++)
                                    {
                                        i11 = i1 + 8;

                                        ScriptBuilder.Append("cWeb.SetCellString(2," + i11 + "," + y + ",'" + JsText(dt1.Rows[i1]["qzsj"]) + "'); ");
                                        ScriptBuilder.Append("cWeb.SetCellString(4," + i11 + "," + y + ",'" + JsText(dt1.Rows[i1]["xmmc"]) + "'); ");
                                        ScriptBuilder.Append("cWeb.SetCellString(11," + i11 + "," + y + ",'" + JsText(dt1.Rows[i1]["xmly"]) + "'); ");
                                        ScriptBuilder.Append("cWeb.SetCellString(14," + i11 + "," + y + ",'完成'); ");
                                        ScriptBuilder.Append("cWeb.SetCellString(15," + i11 + "," + y + ",''); ");
                                        ScriptBuilder.Append("cWeb.SetCellString(18," + i11 + "," + y + ",''); ");

                                    }

                                    i10 = dt1.Rows.Count;
                                }
                                // Ongoing projects are again placed below the finished ones, using
                                // the count left in i10.
                                strsql1 = "select xmmc,pm,xmly=(select lwxtly from dm_lwxtly where lwxtlym=rwly)    ";
                                strsql1 = strsql1 + "  from xk_bsdssqb_zczdgcqk where userid='" + userid + "'";

                                dt1 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strsql1).Tables[0];

                                i1 = 0;
                                i11 = 0;
                                if (dt1.Rows.Count > 0)
                                {

                                    {  for (i1 = 0; i1 < dt1.Rows.Count; i1++)
                                    {
                                        // The row offset works as in the full batch: row 8 plus
                                        // the number of finished projects plus the index.
                                        i11 = i1 + 8 + i10;

                                        ScriptBuilder.Append("cWeb.SetCellString(2," + i11 + "," + y + ",''); ");
                                        ScriptBuilder.Append("cWeb.SetCellString(4," + i11 + "," + y + ",'" + JsText(dt1.Rows[i1]["xmmc"]) + "'); ");
                                        ScriptBuilder.Append("cWeb.SetCellString(11," + i11 + "," + y + ",'" + JsText(dt1.Rows[i1]["xmly"]) + "'); ");
                                        ScriptBuilder.Append("cWeb.SetCellString(14," + i11 + "," + y + ",'在研'); ");
                                        ScriptBuilder.Append("cWeb.SetCellString(15," + i11 + "," + y + ",''); ");
                                        ScriptBuilder.Append("cWeb.SetCellString(18," + i11 + "," + y + ",'" + JsText(dt1.Rows[i1]["pm"]) + "'); ");

                                    }
                                        i10 = i10 + dt1.Rows.Count;
                                    }
                                }
                                // Awards follow both project sections in the left block; i10 is
                                // not changed by this section.
                                strsql1 = "select convert(varchar(10),rq,120) rq,hdjx=(select lwhjdc from dm_lwhjdc where lwhjdcm=dj)+',奖项:'+case field1 when '1' then '科技进步奖' when '2' then '自然科学奖' when '3' then '发明奖' when '4' then '其他' end,";
                                strsql1 = strsql1 + "cgmc,pm from xk_bsdssqb_cghjqk where  userid='" + userid + "'";

                                dt1 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strsql1).Tables[0];

                                i1 = 0;
                                i11 = 0;
                                if (dt1.Rows.Count > 0)
                                    for (i1 = 0; i1 < dt1.Rows.Count; i1++)
                                    {
                                        // The first award row comes right after the last ongoing
                                        // project.
                                        i11 = i1 + 8 + i10;

                                        ScriptBuilder.Append("cWeb.SetCellString(2," + i11 + "," + y + ",'" + JsText(dt1.Rows[i1]["rq"]) + "'); ");
                                        ScriptBuilder.Append("cWeb.SetCellString(4," + i11 + "," + y + ",'" + JsText(dt1.Rows[i1]["cgmc"]) + "'); ");
                                        ScriptBuilder.Append("cWeb.SetCellString(11," + i11 + "," + y + ",''); ");
                                        ScriptBuilder.Append("cWeb.SetCellString(14," + i11 + "," + y + ",''); ");
                                        ScriptBuilder.Append("cWeb.SetCellString(15," + i11 + "," + y + ",'" + JsText(dt1.Rows[i1]["hdjx"]) + "'); ");
                                        ScriptBuilder.Append("cWeb.SetCellString(18," + i11 + "," + y + ",'" + JsText(dt1.Rows[i1]["pm"]) + "'); ");

                                    }
                                // Papers restart the right-hand block at row 8, as in the full
                                // batch.
                                strsql1 = "select lwtm,jq,";
                                strsql1 = strsql1 + "kwgnw=(select dmmc from dm_dsfblwqklx where dm=gnw)+','+";
                                strsql1 = strsql1 + " '收录,'+'发表刊物名称：'+kwmc,";
                                strsql1 = strsql1 + "case when ei='1' then 'ei' when sci='1' then 'sci'  when istp='1' then 'istp' else '' end slqk  ,";
                                strsql1 = strsql1 + "pm from  xk_bsdssqb_fblwqk  where userid='" + userid + "'";

                                dt1 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strsql1).Tables[0];

                                i1 = 0;
                                i11 = 0;
                                // i10 is reset so that it counts paper rows, which places the
                                // books below the papers.
                                i10 = 0;
                                if (dt1.Rows.Count > 0)
                                {
                                    i10 = dt1.Rows.Count;
                                    for (i1 = 0; i1 < dt1.Rows.Count; i1++)
                                    {
                                        i11 = i1 + 8;

                                        ScriptBuilder.Append("cWeb.SetCellString(19," + i11 + "," + y + ",'" + JsText(dt1.Rows[i1]["lwtm"]) + "'); ");
                                        ScriptBuilder.Append("cWeb.SetCellString(22," + i11 + "," + y + ",'" + JsText(dt1.Rows[i1]["jq"]) + "'); ");
                                        ScriptBuilder.Append("cWeb.SetCellString(24," + i11 + "," + y + ",'" + JsText(dt1.Rows[i1]["kwgnw"]) + "'); ");
                                        ScriptBuilder.Append("cWeb.SetCellString(26," + i11 + "," + y + ",'" + JsText(dt1.Rows[i1]["slqk"]) + "'); ");
                                        ScriptBuilder.Append("cWeb.SetCellString(28," + i11 + "," + y + ",'" + JsText(dt1.Rows[i1]["pm"]) + "'); ");

                                    }
                                }
                                // Books use the same query and column layout as in the full batch.
                                strsql1 = "select mc,convert(varchar(10),rq,120) qk,pm,case when lb='1' then '专著' else '教材'end+',出版社:'+cbdw lb  from xk_bsdssqb_cbzzjcqk where userid='" + userid + "'";
                                dt1 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strsql1).Tables[0];
                                i1 = 0;
                                i11 = 0;
                                if (dt1.Rows.Count > 0)
                                    for (i1 = 0; i1 < dt1.Rows.Count; i1++)
                                    {
                                        // Books are offset by the paper count held in i10.
                                        i11 = i1 + 8 + i10;

                                        ScriptBuilder.Append("cWeb.SetCellString(19," + i11 + "," + y + ",'" + JsText(dt1.Rows[i1]["mc"]) + "'); ");
                                        ScriptBuilder.Append("cWeb.SetCellString(22," + i11 + "," + y + ",'" + JsText(dt1.Rows[i1]["qk"]) + "'); ");
                                        ScriptBuilder.Append("cWeb.SetCellString(24," + i11 + "," + y + ",'" + JsText(dt1.Rows[i1]["lb"]) + "'); ");

                                        ScriptBuilder.Append("cWeb.SetCellString(28," + i11 + "," + y + ",'" + JsText(dt1.Rows[i1]["pm"]) + "'); ");

                                    }
                                i1 = 0;
                                i11 = 0;
                                // Unlike the full-batch query, this one keeps ks under its own
                                // name and also reads skdx.
                                strsql1 = "select convert(varchar(10),sj,120) sj,kcmc,ks ,skdx from xk_bsdssqb_zjkc where userid='" + userid + "'";
                                dt1 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strsql1).Tables[0];
                                if (dt1.Rows.Count > 0)
                                    for (i1 = 0; i1 < dt1.Rows.Count; i1++)
                                    {
                                        i11 = i1 + 8;


                                        ScriptBuilder.Append("cWeb.SetCellString(29," + i11 + "," + y + ",'" + JsText(dt1.Rows[i1]["kcmc"]) + "'); ");
                                        ScriptBuilder.Append("cWeb.SetCellString(31," + i11 + "," + y + ",'" + JsText(dt1.Rows[i1]["ks"]) + "'); ");
                                        ScriptBuilder.Append("cWeb.SetCellString(32," + i11 + "," + y + ",'" + JsText(dt1.Rows[i1]["sj"]) + "'); ");
                                        // Here skdx is also written, to column 34, which the
                                        // full-batch loop does not fill.
                                        ScriptBuilder.Append("cWeb.SetCellString(34," + i11 + "," + y + ",'" + JsText(dt1.Rows[i1]["skdx"]) + "'); ");


                                    }
                            }
                        } 
				    
                
        
               
             
              
                
               // These two calls are emitted after both the batch loop and the tail block whenever
               // any row exists, so the last opened file always gets a preview.
               ScriptBuilder.Append("cWeb.PrintSetSheetOpt(3);");
                        ScriptBuilder.Append("cWeb.PrintPreview(0,0);");
            }
           
   
    
		}
        

		/// <summary>
		/// Returns the value as text that can sit inside a single-quoted JavaScript string without
		/// ending the string or the script block.
		/// </summary>
		private static string JsText(object value)
		{
			// Convert.ToString returns an empty string for null, and DBNull also converts to an
			// empty string, so missing columns print as blank cells.
			string text = Convert.ToString(value);
			StringBuilder sb = new StringBuilder(text.Length);
			foreach (char c in text)
			{
				if (c == '\'' || c == '"' || c == '\\' || c == '<' || c == '>' || c == '&' || c < ' ' || c == '\u2028' || c == '\u2029')
					sb.Append("\\u").Append(((int)c).ToString("x4"));
				else
					sb.Append(c);
			}
			// All other characters, including Chinese text, are copied unchanged.
			return sb.ToString();
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Wires the handlers before the base class runs its own Init processing.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// The base call comes after InitializeComponent, so Page_Load is already attached when
			// later page events fire.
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
	}
}
