/*
 * Builds a client-side script that loads a report template into a cell-report control, fills one
 * sheet per applicant whose status is at least 1, and opens print previews. Page_Load reads the
 * applicant list and splits it into batches of 250. For each applicant it runs six parameterised
 * per-user queries, and their rows become SetCellString calls appended to OutputScript. Header
 * fields pass through ts.StringToAlert and every detail value passes through JsString before being
 * placed inside single quotes. The control calls exist only as text in OutputScript; none of them
 * runs on the server.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using GmisData;

namespace Gmis.ProjectApplication.SummaryPrint
{
	/// <summary>
	/// Page whose work all happens in Page_Load, which InitializeComponent wires up during OnInit.
	/// </summary>
	public class ApplicationSummaryPrintPage : Nsoft.Common.PageBase
	{
	    /// <summary>
	    /// Holds every statement of the generated script in call order; it stays empty when the
	    /// applicant query returns no rows. ASP.NET creates a new page instance per request, so
	    /// text never carries over between requests.
	    /// </summary>
	    protected StringBuilder OutputScript=new StringBuilder();

		private static string JsString(string value)
		{
			if(value==null)
				return "";
			StringBuilder sb=new StringBuilder(value.Length);
			foreach(char c in value)
			{
				if(c=='\\'||c=='\''||c=='"'||c=='<'||c=='>'||c=='&'||c<' '||c=='\u2028'||c=='\u2029')
					sb.AppendFormat("\\u{0:x4}",(int)c);
				else
					sb.Append(c);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Runs on every request, postbacks included, and issues one applicant query plus six
		/// detail queries per applicant, so 620 applicants cost 3721 round trips.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			string sql="";
			// Any xbm other than '1', null included, falls to the else branch; convert style 120
			// cut to varchar(10) keeps only the yyyy-mm-dd date part.
			sql+="select userid,xm,case when xbm='1' then '男' else  '女'end xb,convert(varchar(10),csrq,120) csrq,dwdh,zhxl,zyyjfx,sqxkzymc,";
			// Each looked-up column is a scalar subquery on a code table, so an unmatched code
			// gives null, which reaches the sheet as an empty string through DBNull's ToString.
			sql+=" xsmc=(select xsmc from py_xs where xsbh=xk_ssdssqb_jbxx.dw),";
			sql+="jsmz=(select mz from dm_mz where mzm=xk_ssdssqb_jbxx.mzm),";
			sql+="zgxw=(select xw from dm_zgxw  where xwm=xk_ssdssqb_jbxx.zgxw),";
			sql+="zyjszc=(select zyjszw from dm_zyjszw where zyjszwm=xk_ssdssqb_jbxx.zyjszw),";
			sql+="dzsj,zzmm=(select zzmm from dm_zzmm where zzmmm=xk_ssdssqb_jbxx.zzmmm),";
			sql+="jsxzzw=(select gbzw from dm_gbzwmc where gbzwm=xk_ssdssqb_jbxx.xzzw)";
			// isnull turns a null status into 0, so applicants without a status are left out;
			// there is no order by, so sheet order follows whatever order the server returns.
			sql+=" from xk_ssdssqb_jbxx where   isnull(status,0)>=1 ";
			DataSet ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql);
			DataTable dt=ds.Tables[0];
			if(dt.Rows.Count>0)
			{
                // The control login is appended first, ahead of any file or sheet call, and only
                // when at least one applicant exists.
                OutputScript.Append("  cWeb.Login( '东软通用报表系统','','SERIAL_PLACEHOLDER','LICENSE_KEY_PLACEHOLDER');");
				// For 620 rows now1 is 2 full batches and now2 is 120 leftovers; for exactly 250
				// rows now1 is 1 and now2 is 0.
				int now1=dt.Rows.Count/250;	//表示要插入多少次模板
				int now2=dt.Rows.Count%250;	//表示记录数未到250剩余没插入的记录数
				int i,j,k;
				int rowc;
				int cellc;
				string str;
				DataTable dt2;
				#region 取两个循环赋值int
				// In the full-batch loop ii indexes detail rows, but in the leftover loop ii is
				// the applicant index and iii the detail row, so those two roles must not share
				// one counter.
				int ii;
				int jj;
				int jjadd;
				int iii;
				#endregion
				if(now1>0)
				{
					// Covers the first now1*250 applicants; for 620 rows i runs 0..499, leaving
					// rows 500..619 to the leftover branch.
					for(i=0;i<now1*250;i++)
					{
						// At each batch start (i = 0, 250, ...) a fresh template copy is opened,
						// InsertSheet receives 249, one less than the batch size, and
						// CopySheet(j,0) is issued for j from 1 to 249, preparing sheets 0..249
						// for the batch.
						if(i%250==0)//要增加模板
						{
                            OutputScript.Append("cWeb.OpenFile('../../celltemplate/talraro/sdsqhzb.cll','');");//只是用模板
							rowc=249;
							OutputScript.Append("cWeb.InsertSheet(1," + rowc.ToString()  + ");");
							for (j=1;j<250;j++)
								OutputScript.Append("cWeb.CopySheet(" + j + ",0);");
						}
						// Sheet index within the current batch: applicant 263 lands on sheet 13 of
						// the second batch.
						k=i%250;
						// Header fields all use 5 as the second argument on sheet k, each with its
						// own fixed first argument.
						OutputScript.Append("cWeb.SetCellString(2,5," + k + ",'" + ts.StringToAlert(dt.Rows[i]["xm"].ToString())+"'); ");
						OutputScript.Append("cWeb.SetCellString(4,5," + k + ",'" + ts.StringToAlert(dt.Rows[i]["xb"].ToString())+"'); ");
						OutputScript.Append("cWeb.SetCellString(6,5," + k + ",'" + ts.StringToAlert(dt.Rows[i]["csrq"].ToString())+"'); ");
                        OutputScript.Append("cWeb.SetCellString(10,5," + k + ",'" + ts.StringToAlert(dt.Rows[i]["zyjszc"].ToString())+"'); ");
						OutputScript.Append("cWeb.SetCellString(14,5," + k + ",'" + ts.StringToAlert(dt.Rows[i]["dzsj"].ToString())+"'); ");
						OutputScript.Append("cWeb.SetCellString(17,5," + k + ",'" + ts.StringToAlert(dt.Rows[i]["zhxl"].ToString())+"'); ");
						OutputScript.Append("cWeb.SetCellString(20,5," + k + ",'" + ts.StringToAlert(dt.Rows[i]["zgxw"].ToString())+"'); ");
						OutputScript.Append("cWeb.SetCellString(26,5," + k + ",'" + ts.StringToAlert(dt.Rows[i]["zyyjfx"].ToString())+"'); ");
						OutputScript.Append("cWeb.SetCellString(33,5," + k + ",'" + ts.StringToAlert(dt.Rows[i]["sqxkzymc"].ToString())+"'); ");
						
						
						// xmly joins the looked-up source name, a space and the funding amount;
						// under SQL Server's default null-concatenation setting, a null on either
						// side makes the whole value null and the cell empty.
						str="select xmmc,xmly=(select lwxtly from dm_lwxtly where lwxtlym=xmly )+' '+convert(varchar,kyjf),";
						str+="qzsj,kyjf,brcdrw from xk_ssdssqb_mqcdxm where userid=@userid";
						// The applicant's userid is bound as a parameter rather than spliced into
						// the SQL.
						dt2=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,str,new SqlParameter("@userid",dt.Rows[i]["userid"])).Tables[0];
						
						ii=0;
						jj=0;
						#region 第一个表格纵向扩展
						// jjadd counts positions already used in the left block (first arguments 2
						// to 18), so later record kinds stack after earlier ones, all starting
						// from 8.
						jjadd=0;
						if(dt2.Rows.Count>0)
						{
							for(ii=0;ii<dt2.Rows.Count;ii++)
							{
								// Completed projects start at 8: three of them take 8, 9 and 10,
								// each with a fixed status text at 14 and blanks at 15 and 18.
								jj=ii+8;
								OutputScript.Append("cWeb.SetCellString(2," + jj + "," + k+ ",'" + JsString(dt2.Rows[ii]["qzsj"].ToString())+"'); ");
								OutputScript.Append("cWeb.SetCellString(4," + jj + "," + k+ ",'" + JsString(dt2.Rows[ii]["xmmc"].ToString())+"'); ");
								OutputScript.Append("cWeb.SetCellString(11," + jj + "," + k+ ",'" + JsString(dt2.Rows[ii]["xmly"].ToString())+"'); ");
								OutputScript.Append("cWeb.SetCellString(14," + jj + "," + k+ ",'完成'); ");
								OutputScript.Append("cWeb.SetCellString(15," + jj + "," + k+ ",''); ");
								OutputScript.Append("cWeb.SetCellString(18," + jj + "," + k+ ",''); ");
							}
							jjadd=dt2.Rows.Count;
						}
						#endregion
						
						str="select xmmc,pm,xmly=(select lwxtly from dm_lwxtly where lwxtlym=rwly)    ";
						str+="  from xk_ssdssqb_zczdgcqk where userid=@userid";
						dt2=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,str,new SqlParameter("@userid",dt.Rows[i]["userid"])).Tables[0];
						
						
						ii=0;
						jj=0;
						if(dt2.Rows.Count>0)
						{
							for(ii=0;ii<dt2.Rows.Count;ii++)
							{
								// In-progress projects follow the completed ones: after three
								// completed, two in-progress take 11 and 12, and jjadd becomes 5.
								jj=ii+8+jjadd;
								OutputScript.Append("cWeb.SetCellString(2," + jj + "," + k+ ",''); ");
								OutputScript.Append("cWeb.SetCellString(4," + jj + "," + k+ ",'" + JsString(dt2.Rows[ii]["xmmc"].ToString())+"'); ");
								OutputScript.Append("cWeb.SetCellString(11," + jj + "," + k+ ",'" + JsString(dt2.Rows[ii]["xmly"].ToString())+"'); ");
								OutputScript.Append("cWeb.SetCellString(14," + jj + "," + k+ ",'在研'); ");
								OutputScript.Append("cWeb.SetCellString(15," + jj + "," + k+ ",''); ");
								OutputScript.Append("cWeb.SetCellString(18," + jj + "," + k+ ",'" + JsString(dt2.Rows[ii]["pm"].ToString())+"'); ");
							}
							jjadd=jjadd+dt2.Rows.Count;
						}
						
						// hdjx joins the looked-up grade with an award-type label chosen from
						// field1 codes 1 to 4; any other code makes the case null, which nulls the
						// whole value and leaves the cell empty.
						str="select convert(varchar(10),rq,120) rq,hdjx=(select lwhjdc from dm_lwhjdc where lwhjdcm=dj)+',奖项:'+case field1 when '1' then '科技进步奖' when '2' then '自然科学奖' when '3' then '发明奖' when '4' then '其他' end,";
						str+="cgmc,pm from xk_ssdssqb_cghjqk where  userid=@userid";
						dt2=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,str,new SqlParameter("@userid",dt.Rows[i]["userid"])).Tables[0];
						ii=0;
						jj=0;
						if(dt2.Rows.Count>0)
							for(ii=0;ii<dt2.Rows.Count;ii++)
							{
								// Awards go after both project kinds (13 onward in the example);
								// jjadd is not raised afterwards because nothing else is stacked
								// in this block.
								jj=ii+8+jjadd;
								OutputScript.Append("cWeb.SetCellString(2," + jj + "," + k+ ",'" + JsString(dt2.Rows[ii]["rq"].ToString())+"'); ");
								OutputScript.Append("cWeb.SetCellString(4," + jj + "," + k+ ",'" + JsString(dt2.Rows[ii]["cgmc"].ToString())+"'); ");
								OutputScript.Append("cWeb.SetCellString(11," + jj + "," + k+ ",''); ");
								OutputScript.Append("cWeb.SetCellString(14," + jj + "," + k+ ",''); ");
								OutputScript.Append("cWeb.SetCellString(15," + jj + "," + k+ ",'" + JsString(dt2.Rows[ii]["hdjx"].ToString())+"'); ");
								OutputScript.Append("cWeb.SetCellString(18," + jj + "," + k+ ",'" + JsString(dt2.Rows[ii]["pm"].ToString())+"'); ");
							}
						
						
						str="select lwtm,jq,";
						str+="kwgnw=(select dmmc from dm_dsfblwqklx where dm=gnw)+','+";
						str+=" '收录,'+'发表刊物名称：'+kwmc,";
						// The first matching flag wins: a paper flagged for both ei and sci
						// reports only ei, and none of the three flags gives an empty string.
						str+="case when ei='1' then 'ei' when sci='1' then 'sci'  when istp='1' then 'istp' else '' end slqk  ,";
						
						str+="pm from  xk_ssdssqb_fblwqk  where userid=@userid";
						dt2=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,str,new SqlParameter("@userid",dt.Rows[i]["userid"])).Tables[0];
						
						ii=0;
						jj=0;
						// jjadd restarts because papers and books form a second block (first
						// arguments 19 to 28) that begins again at 8, independent of the project
						// rows.
						jjadd=0;
						if(dt2.Rows.Count>0)
						{
							// Set before the loop so books start right after the last paper: two
							// papers at 8 and 9 put the first book at 10.
							jjadd=dt2.Rows.Count;
							for(ii=0;ii<dt2.Rows.Count;ii++)
							{
								jj=ii+8;
								OutputScript.Append("cWeb.SetCellString(19," + jj + "," + k+ ",'" + JsString(dt2.Rows[ii]["lwtm"].ToString())+"'); ");
								OutputScript.Append("cWeb.SetCellString(22," + jj + "," + k+ ",'" + JsString(dt2.Rows[ii]["jq"].ToString())+"'); ");
								OutputScript.Append("cWeb.SetCellString(24," + jj + "," + k+ ",'" + JsString(dt2.Rows[ii]["kwgnw"].ToString())+"'); ");
								OutputScript.Append("cWeb.SetCellString(26," + jj + "," + k+ ",'" + JsString(dt2.Rows[ii]["slqk"].ToString())+"'); ");
								OutputScript.Append("cWeb.SetCellString(28," + jj + "," + k+ ",'" + JsString(dt2.Rows[ii]["pm"].ToString())+"'); ");
							}
							
						}
						//专著
						str="select mc,convert(varchar(10),rq,120) qk,pm,case when lb='1' then '专著' else '教材'end+',出版社:'+cbdw lb  from xk_ssdssqb_cbzzjcqk where userid=@userid";
							   
						dt2=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,str,new SqlParameter("@userid",dt.Rows[i]["userid"])).Tables[0];

						ii=0;
						jj=0;
						if(dt2.Rows.Count>0)
							for(ii=0;ii<dt2.Rows.Count;ii++)
							{
								// Books stack after papers through jjadd and leave position 26
								// untouched, since they have no indexing value.
								jj=ii+8+jjadd;
								OutputScript.Append("cWeb.SetCellString(19," + jj + "," + k+ ",'" + JsString(dt2.Rows[ii]["mc"].ToString())+"'); ");
								OutputScript.Append("cWeb.SetCellString(22," + jj + "," + k+ ",'" + JsString(dt2.Rows[ii]["qk"].ToString())+"'); ");
								OutputScript.Append("cWeb.SetCellString(24," + jj + "," + k+ ",'" + JsString(dt2.Rows[ii]["lb"].ToString())+"'); ");
								OutputScript.Append("cWeb.SetCellString(28," + jj + "," + k+ ",'" + JsString(dt2.Rows[ii]["pm"].ToString())+"'); ");
							}
						ii=0;
						jj=0;
						// Courses fill their own block (29 to 32) and always start at 8, ignoring
						// jjadd.
						str="select convert(varchar(10),sj,120) sj,kcmc,xs from xk_ssdssqb_zjkc where userid=@userid";
						dt2=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,str,new SqlParameter("@userid",dt.Rows[i]["userid"])).Tables[0];
						if(dt2.Rows.Count>0)
							for(ii=0;ii<dt2.Rows.Count;ii++)
							{
								jj=ii+8;
								OutputScript.Append("cWeb.SetCellString(29," + jj + "," + k+ ",'" + JsString(dt2.Rows[ii]["kcmc"].ToString())+"'); ");
								OutputScript.Append("cWeb.SetCellString(31," + jj + "," + k+ ",'" + JsString(dt2.Rows[ii]["xs"].ToString())+"'); ");
								OutputScript.Append("cWeb.SetCellString(32," + jj + "," + k+ ",'" + JsString(dt2.Rows[ii]["sj"].ToString())+"'); ");
							}
						// After the 250th applicant of a batch (i = 249, 499, ...) the print
						// option and preview calls are appended, so each full batch is previewed
						// before the next template is opened.
						if((i+1)%250==0)//生成完250个了
						{
							OutputScript.Append("cWeb.PrintSetSheetOpt(3);");
							OutputScript.Append("cWeb.PrintPreview(0,0);");
						}
					}
				}
				// Leftovers get one more template with now2 sheets: InsertSheet receives now2-1
				// and CopySheet runs for 1..now2-1, so 120 leftovers give sheets 0..119, and a
				// single leftover issues no copy at all.
				if(now2>0)
				{
                    OutputScript.Append("cWeb.OpenFile('../../celltemplate/talraro/sdsqhzb.cll','');");
					rowc=now2-1;
					OutputScript.Append("cWeb.InsertSheet(1," + rowc.ToString()  + ");");
					for (j=1;j<now2;j++)
						OutputScript.Append("cWeb.CopySheet(" + j + ",0);");
					
					#region 赋值
					// ii starts at now1*250, so cellc = ii%250 counts from 0; for 620 rows ii
					// 500..619 maps to sheets 0..119.
					for(ii=now1*250;ii<dt.Rows.Count;ii++)
					{
						cellc=ii%250;
						// This body mirrors the full-batch body with ii as applicant and iii as
						// detail row; a query or position changed in one loop has to be changed in
						// the other, or full batches and leftovers print differently.
						OutputScript.Append("cWeb.SetCellString(2,5," + cellc + ",'" + ts.StringToAlert(dt.Rows[ii]["xm"].ToString())+"'); ");
                        OutputScript.Append("cWeb.SetCellString(4,5," + cellc + ",'" + ts.StringToAlert(dt.Rows[ii]["xb"].ToString())+"'); ");
						OutputScript.Append("cWeb.SetCellString(6,5," + cellc + ",'" + ts.StringToAlert(dt.Rows[ii]["csrq"].ToString())+"'); ");
						OutputScript.Append("cWeb.SetCellString(10,5," + cellc + ",'" + ts.StringToAlert(dt.Rows[ii]["zyjszc"].ToString())+"'); ");
						OutputScript.Append("cWeb.SetCellString(14,5," + cellc + ",'" + ts.StringToAlert(dt.Rows[ii]["dzsj"].ToString())+"'); ");
						OutputScript.Append("cWeb.SetCellString(17,5," + cellc + ",'" + ts.StringToAlert(dt.Rows[ii]["zhxl"].ToString())+"'); ");
						OutputScript.Append("cWeb.SetCellString(20,5," + cellc + ",'" + ts.StringToAlert(dt.Rows[ii]["zgxw"].ToString())+"'); ");
						OutputScript.Append("cWeb.SetCellString(26,5," + cellc + ",'" + ts.StringToAlert(dt.Rows[ii]["zyyjfx"].ToString())+"'); ");
						OutputScript.Append("cWeb.SetCellString(33,5," + cellc + ",'" + ts.StringToAlert(dt.Rows[ii]["sqxkzymc"].ToString())+"'); ");

						str="select xmmc,xmly=(select lwxtly from dm_lwxtly where lwxtlym=xmly )+' '+convert(varchar,kyjf),";
						str+="qzsj,kyjf,brcdrw from xk_ssdssqb_mqcdxm where userid=@userid";
						dt2=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,str,new SqlParameter("@userid",dt.Rows[ii]["userid"])).Tables[0];
						
						iii=0;
						jj=0;
						#region 第一个表格纵向扩展
						// Same left-block stacking as in the full-batch loop: completed, then
						// in-progress, then awards.
						jjadd=0;
						if(dt2.Rows.Count>0)
						{
							for(iii=0;iii<dt2.Rows.Count;iii++)
							{
								jj=iii+8;
								OutputScript.Append("cWeb.SetCellString(2," + jj + "," + cellc+ ",'" + JsString(dt2.Rows[iii]["qzsj"].ToString())+"'); ");
								OutputScript.Append("cWeb.SetCellString(4," + jj + "," + cellc+ ",'" + JsString(dt2.Rows[iii]["xmmc"].ToString())+"'); ");
								OutputScript.Append("cWeb.SetCellString(11," + jj + "," + cellc+ ",'" + JsString(dt2.Rows[iii]["xmly"].ToString())+"'); ");
								OutputScript.Append("cWeb.SetCellString(14," + jj + "," + cellc+ ",'完成'); ");
								OutputScript.Append("cWeb.SetCellString(15," + jj + "," + cellc+ ",''); ");
								OutputScript.Append("cWeb.SetCellString(18," + jj + "," + cellc+ ",''); ");
							}
							jjadd=dt2.Rows.Count;
						}
						#endregion
						
						str="select xmmc,pm,xmly=(select lwxtly from dm_lwxtly where lwxtlym=rwly)    ";
						str+="  from xk_ssdssqb_zczdgcqk where userid=@userid";
						dt2=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,str,new SqlParameter("@userid",dt.Rows[ii]["userid"])).Tables[0];
						
						
						iii=0;
						jj=0;
						if(dt2.Rows.Count>0)
						{
							for(iii=0;iii<dt2.Rows.Count;iii++)
							{
								jj=iii+8+jjadd;
								OutputScript.Append("cWeb.SetCellString(2," + jj + "," + cellc+ ",''); ");
								OutputScript.Append("cWeb.SetCellString(4," + jj + "," + cellc+ ",'" + JsString(dt2.Rows[iii]["xmmc"].ToString())+"'); ");
								OutputScript.Append("cWeb.SetCellString(11," + jj + "," + cellc+ ",'" + JsString(dt2.Rows[iii]["xmly"].ToString())+"'); ");
								OutputScript.Append("cWeb.SetCellString(14," + jj + "," + cellc+ ",'在研'); ");
								OutputScript.Append("cWeb.SetCellString(15," + jj + "," + cellc+ ",''); ");
								OutputScript.Append("cWeb.SetCellString(18," + jj + "," + cellc+ ",'" + JsString(dt2.Rows[iii]["pm"].ToString())+"'); ");
							}
							jjadd=jjadd+dt2.Rows.Count;
						}
						
						str="select convert(varchar(10),rq,120) rq,hdjx=(select lwhjdc from dm_lwhjdc where lwhjdcm=dj)+',奖项:'+case field1 when '1' then '科技进步奖' when '2' then '自然科学奖' when '3' then '发明奖' when '4' then '其他' end,";
						str+="cgmc,pm from xk_ssdssqb_cghjqk where  userid=@userid";
						dt2=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,str,new SqlParameter("@userid",dt.Rows[ii]["userid"])).Tables[0];
						iii=0;
						jj=0;
						if(dt2.Rows.Count>0)
							for(iii=0;iii<dt2.Rows.Count;iii++)
							{
								jj=iii+8+jjadd;
								OutputScript.Append("cWeb.SetCellString(2," + jj + "," + cellc+ ",'" + JsString(dt2.Rows[iii]["rq"].ToString())+"'); ");
								OutputScript.Append("cWeb.SetCellString(4," + jj + "," + cellc+ ",'" + JsString(dt2.Rows[iii]["cgmc"].ToString())+"'); ");
								OutputScript.Append("cWeb.SetCellString(11," + jj + "," + cellc+ ",''); ");
								OutputScript.Append("cWeb.SetCellString(14," + jj + "," + cellc+ ",''); ");
								OutputScript.Append("cWeb.SetCellString(15," + jj + "," + cellc+ ",'" + JsString(dt2.Rows[iii]["hdjx"].ToString())+"'); ");
								OutputScript.Append("cWeb.SetCellString(18," + jj + "," + cellc+ ",'" + JsString(dt2.Rows[iii]["pm"].ToString())+"'); ");
							}
						
						
						str="select lwtm,jq,";
						str+="kwgnw=(select dmmc from dm_dsfblwqklx where dm=gnw)+','+";
						str+=" '收录,'+'发表刊物名称：'+kwmc,";
						str+="case when ei='1' then 'ei' when sci='1' then 'sci'  when istp='1' then 'istp' else '' end slqk  ,";
						
						str+="pm from  xk_ssdssqb_fblwqk  where userid=@userid";
						dt2=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,str,new SqlParameter("@userid",dt.Rows[ii]["userid"])).Tables[0];
						
						iii=0;
						jj=0;
						// Same restart: papers and books begin again at 8 in the second block.
						jjadd=0;
						if(dt2.Rows.Count>0)
						{
							jjadd=dt2.Rows.Count;
							for(iii=0;iii<dt2.Rows.Count;iii++)
							{
								jj=iii+8;
								OutputScript.Append("cWeb.SetCellString(19," + jj + "," + cellc+ ",'" + JsString(dt2.Rows[iii]["lwtm"].ToString())+"'); ");
								OutputScript.Append("cWeb.SetCellString(22," + jj + "," + cellc+ ",'" + JsString(dt2.Rows[iii]["jq"].ToString())+"'); ");
								OutputScript.Append("cWeb.SetCellString(24," + jj + "," + cellc+ ",'" + JsString(dt2.Rows[iii]["kwgnw"].ToString())+"'); ");
								OutputScript.Append("cWeb.SetCellString(26," + jj + "," + cellc+ ",'" + JsString(dt2.Rows[iii]["slqk"].ToString())+"'); ");
								OutputScript.Append("cWeb.SetCellString(28," + jj + "," + cellc+ ",'" + JsString(dt2.Rows[iii]["pm"].ToString())+"'); ");
							}
							
						}
						//专著
						str="select mc,convert(varchar(10),rq,120) qk,pm,case when lb='1' then '专著' else '教材'end+',出版社:'+cbdw lb  from xk_ssdssqb_cbzzjcqk where userid=@userid";
							   
						dt2=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,str,new SqlParameter("@userid",dt.Rows[ii]["userid"])).Tables[0];

						iii=0;
						jj=0;
						if(dt2.Rows.Count>0)
							for(iii=0;iii<dt2.Rows.Count;iii++)
							{
								jj=iii+8+jjadd;
								OutputScript.Append("cWeb.SetCellString(19," + jj + "," + cellc+ ",'" + JsString(dt2.Rows[iii]["mc"].ToString())+"'); ");
								OutputScript.Append("cWeb.SetCellString(22," + jj + "," + cellc+ ",'" + JsString(dt2.Rows[iii]["qk"].ToString())+"'); ");
								OutputScript.Append("cWeb.SetCellString(24," + jj + "," + cellc+ ",'" + JsString(dt2.Rows[iii]["lb"].ToString())+"'); ");
								OutputScript.Append("cWeb.SetCellString(28," + jj + "," + cellc+ ",'" + JsString(dt2.Rows[iii]["pm"].ToString())+"'); ");
							}
						iii=0;
						jj=0;
						str="select convert(varchar(10),sj,120) sj,kcmc,xs from xk_ssdssqb_zjkc where userid=@userid";
						dt2=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,str,new SqlParameter("@userid",dt.Rows[ii]["userid"])).Tables[0];
						if(dt2.Rows.Count>0)
							for(iii=0;iii<dt2.Rows.Count;iii++)
							{
								jj=iii+8;
								OutputScript.Append("cWeb.SetCellString(29," + jj + "," + cellc+ ",'" + JsString(dt2.Rows[iii]["kcmc"].ToString())+"'); ");
								OutputScript.Append("cWeb.SetCellString(31," + jj + "," + cellc+ ",'" + JsString(dt2.Rows[iii]["xs"].ToString())+"'); ");
								OutputScript.Append("cWeb.SetCellString(32," + jj + "," + cellc+ ",'" + JsString(dt2.Rows[iii]["sj"].ToString())+"'); ");
							}

					}
					#endregion
				}
				// Appended whenever at least one applicant exists, after both branches; it
				// previews the leftover workbook, and when the count is an exact multiple of 250
				// it follows the preview already issued for the last full batch.
				OutputScript.Append("cWeb.PrintSetSheetOpt(3);");
				OutputScript.Append("cWeb.PrintPreview(0,0);");
			}

			
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches Page_Load before base.OnInit runs, so the handler is
		/// registered ahead of the Load event.
		/// </summary>
		protected override void OnInit(EventArgs e)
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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}

}
