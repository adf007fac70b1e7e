/*
 * Loads the rows for the print window opened by xwzinfoprint: Page_Load reads the template code
 * from the query string, then runs one query over xj for the student numbers left in
 * Session["xwzsprintsid"]. Birth and degree dates are turned into Chinese-numeral strings inside
 * the SQL, beside numeric year, month and day columns and looked-up names. The session list is
 * removed after use, so it serves one load; without it the query keeps its columns but returns no
 * rows. The result stays in ds.
 */
namespace Gmis.Degree
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using GmisData;
	using BelbedorReport;
	using Belbedor.Common;

	/// <summary>
	///		xwzinfoprint1 的摘要说明。
	/// </summary>
	public class xwzinfoprint1 : PageBase
	{
		#region 控件
		/// <summary>
		/// Holds the query result; its table has one row per selected student, ordered by
		/// certificate number.
		/// </summary>
		protected DataSet ds;
		/// <summary>
		/// Template code taken from the zsmb query parameter; empty only until Page_Load runs.
		/// </summary>
		protected string zsmb="";
		#endregion

		#region 页面装载
		//页面装载
		private void Page_Load(object sender, System.EventArgs e)
		{
			// A request without zsmb makes QueryString return null and ToString throw, so the page
			// has to be opened with that parameter, as xwzinfoprint does.
			zsmb=Request.QueryString["zsmb"].ToString();

			// The major is found by an id made of the first character of xsfl followed by zydm,
			// the same key xwzinfoprint joins v_zy on.
			string str="select xslb,sxwrq,xwzh,xm,zymc=(select zymc from v_zy where v_zy.id=left(xj.xsfl,1)+xj.zydm),jg,xb ";
			str+=",yxmc=(select xsmc from py_xs where py_xs.xsbh=xj.yxsh) ";
			// This discipline name comes through py_zy keyed by zydm alone, while mlmc1 below goes
			// through v_zy with the composite id.
			str+=",mlmc = (select mlmc from xk_ml where mldm=(select left(jwzydm,2) from py_zy where zydm=xj.zydm)), ";
			// Style 112 renders csrq as yyyymmdd; characters 3 and 4 are the last two year digits,
			// each mapped to a Chinese numeral with 零 for zero, so 1985 gives 八五.
			str+="case ";
			str+="when substring(convert(varchar(8),csrq,112),3,1)='0' then '零'        when substring(convert(varchar(8),csrq,112),3,1)='1' then '一'"; 
			str+="when substring(convert(varchar(8),csrq,112),3,1)='2' then '二'        when substring(convert(varchar(8),csrq,112),3,1)='3' then '三'"; 
			str+="when substring(convert(varchar(8),csrq,112),3,1)='4' then '四'       when substring(convert(varchar(8),csrq,112),3,1)='5' then '五'"; 
			str+="when substring(convert(varchar(8),csrq,112),3,1)='6' then '六'       when substring(convert(varchar(8),csrq,112),3,1)='7' then '七'"; 
			str+="when substring(convert(varchar(8),csrq,112),3,1)='8' then '八'       when substring(convert(varchar(8),csrq,112),3,1)='9' then '九' end"; 
			// None of these CASE expressions has an ELSE, so a null date, or any piece that
			// matches no branch, makes the whole concatenated string null under SQL Server's
			// default null concatenation.
			str+=" + case ";
			str+="when substring(convert(varchar(8),csrq,112),4,1)='0' then '零'       when substring(convert(varchar(8),csrq,112),4,1)='1' then '一'";
			str+="when substring(convert(varchar(8),csrq,112),4,1)='2' then '二'"; 
			str+="when substring(convert(varchar(8),csrq,112),4,1)='3' then '三'       when substring(convert(varchar(8),csrq,112),4,1)='4' then '四'"; 
			str+="when substring(convert(varchar(8),csrq,112),4,1)='5' then '五'       when substring(convert(varchar(8),csrq,112),4,1)='6' then '六'"; 
			str+="when substring(convert(varchar(8),csrq,112),4,1)='7' then '七'       when substring(convert(varchar(8),csrq,112),4,1)='8' then '八'"; 
			str+="when substring(convert(varchar(8),csrq,112),4,1)='9' then '九' end"; 
			// Months 01 to 09 get a trailing space so every month piece is two characters wide: 07
			// gives '七 ', 11 gives '十一'.
			str+=" + case ";
			str+="when substring(convert(varchar(8),csrq,112),5,2)='01' then '一 '         when substring(convert(varchar(8),csrq,112),5,2)='02' then '二 '"; 
			str+="when substring(convert(varchar(8),csrq,112),5,2)='03' then '三 '        when substring(convert(varchar(8),csrq,112),5,2)='04' then '四 '"; 
			str+="when substring(convert(varchar(8),csrq,112),5,2)='05' then '五 '        when substring(convert(varchar(8),csrq,112),5,2)='06' then '六 '"; 
			str+="when substring(convert(varchar(8),csrq,112),5,2)='07' then '七 '        when substring(convert(varchar(8),csrq,112),5,2)='08' then '八 ' "; 
			str+="when substring(convert(varchar(8),csrq,112),5,2)='09' then '九 '        when substring(convert(varchar(8),csrq,112),5,2)='10' then '十 '"; 
			str+="when substring(convert(varchar(8),csrq,112),5,2)='11' then '十一'       when substring(convert(varchar(8),csrq,112),5,2)='12' then '十二' end"; 
			// Day pieces are padded on the left to three characters: 05 gives '  五', 14 gives '
			// 十四', 23 gives '二十三'. For 1985-07-23 the whole csrq column reads 八五七 二十三.
			str+=" + case ";
			str+="when substring(convert(varchar(8),csrq,112),7,2)='01' then '  一'       when substring(convert(varchar(8),csrq,112),7,2)='02' then '  二'";
			str+="when substring(convert(varchar(8),csrq,112),7,2)='03' then '  三'       when substring(convert(varchar(8),csrq,112),7,2)='04' then '  四'"; 
			str+="when substring(convert(varchar(8),csrq,112),7,2)='05' then '  五'       when substring(convert(varchar(8),csrq,112),7,2)='06' then '  六'"; 
			str+="when substring(convert(varchar(8),csrq,112),7,2)='07' then '  七'       when substring(convert(varchar(8),csrq,112),7,2)='08' then '  八'"; 
			str+="when substring(convert(varchar(8),csrq,112),7,2)='09' then '  九'       when substring(convert(varchar(8),csrq,112),7,2)='10' then '  十'"; 
			str+="when substring(convert(varchar(8),csrq,112),7,2)='11' then ' 十一'       when substring(convert(varchar(8),csrq,112),7,2)='12' then ' 十二'"; 
			str+="when substring(convert(varchar(8),csrq,112),7,2)='13' then ' 十三'       when substring(convert(varchar(8),csrq,112),7,2)='14' then ' 十四' ";
			str+="when substring(convert(varchar(8),csrq,112),7,2)='15' then ' 十五'      when substring(convert(varchar(8),csrq,112),7,2)='16' then ' 十六'"; 
			str+="when substring(convert(varchar(8),csrq,112),7,2)='17' then ' 十七'       when substring(convert(varchar(8),csrq,112),7,2)='18' then ' 十八'"; 
			str+="when substring(convert(varchar(8),csrq,112),7,2)='19' then ' 十九'       when substring(convert(varchar(8),csrq,112),7,2)='20' then ' 二十'"; 
			str+=" when substring(convert(varchar(8),csrq,112),7,2)='21' then '二十一'       when substring(convert(varchar(8),csrq,112),7,2)='22' then '二十二'"; 
			str+="when substring(convert(varchar(8),csrq,112),7,2)='23' then '二十三'       when substring(convert(varchar(8),csrq,112),7,2)='24' then '二十四'"; 
			str+="when substring(convert(varchar(8),csrq,112),7,2)='25' then '二十五'        when substring(convert(varchar(8),csrq,112),7,2)='26' then '二十六'"; 
			str+="when substring(convert(varchar(8),csrq,112),7,2)='27' then '二十七'        when substring(convert(varchar(8),csrq,112),7,2)='28' then '二十八'"; 
			str+="when substring(convert(varchar(8),csrq,112),7,2)='29' then '二十九'       when substring(convert(varchar(8),csrq,112),7,2)='30' then ' 三十'"; 
			str+="when substring(convert(varchar(8),csrq,112),7,2)='31' then '三十一' end csrq ,"; 
			// Numeric year, month and day of birth are returned beside the text form; xxmc1 is a
			// scalar subquery on syspara, which raises an error if that table holds more than one
			// row.
			str+=" csnf1=year(csrq),csyf1=month(csrq),csr1=day(csrq),xxmc1=(select xxmc  From syspara),zymc1=(select zymc from v_zy where v_zy.id=left(xj.xsfl,1)+xj.zydm),";
			str+="mlmc1 = (select mlmc from xk_ml where mldm=(select left(jwzydm,2) from v_zy where id=left(xj.xsfl,1)+xj.zydm)),";
			// When xwlx is '5' this name comes from xk_sbxwzy, the short name jc with spaces
			// removed followed by 领域工程; otherwise it is the degree type name with 硕士 removed, the
			// same text as xwlx1.
			str+="xwzy1=(case when xj.xwlx<>'5' then (select replace(xwlx,'硕士','') from dm_xwlx where xwlxm=xj.xwlx) else ";
			str+="(select replace(jc,' ','')+'领域工程' from xk_sbxwzy where xwzydm=xj.zydm) end),xwlx1=(select replace(xwlx,'硕士','') from dm_xwlx where xwlxm=xj.xwlx),";
			// The degree date keeps all four year digits and writes ○ for zero; the first digit is
			// matched only for 1 and 2, so any other leading digit yields null.
			str+=" case ";
			str+="when substring(convert(varchar(8),sxwrq,112),1,1)='1' then '一'        when substring(convert(varchar(8),sxwrq,112),1,1)='2' then '二' end"; 
			str+=" + case ";
			str+="when substring(convert(varchar(8),sxwrq,112),2,1)='0' then '○'        when substring(convert(varchar(8),sxwrq,112),2,1)='1' then '一'"; 
			str+="when substring(convert(varchar(8),sxwrq,112),2,1)='2' then '二'        when substring(convert(varchar(8),sxwrq,112),2,1)='3' then '三'"; 
			str+="when substring(convert(varchar(8),sxwrq,112),2,1)='4' then '四'       when substring(convert(varchar(8),sxwrq,112),2,1)='5' then '五'"; 
			str+="when substring(convert(varchar(8),sxwrq,112),2,1)='6' then '六'       when substring(convert(varchar(8),sxwrq,112),2,1)='7' then '七'"; 
			str+="when substring(convert(varchar(8),sxwrq,112),2,1)='8' then '八'       when substring(convert(varchar(8),sxwrq,112),2,1)='9' then '九' end"; 
			str+=" + case ";
			str+="when substring(convert(varchar(8),sxwrq,112),3,1)='0' then '○'        when substring(convert(varchar(8),sxwrq,112),3,1)='1' then '一'";
			str+="when substring(convert(varchar(8),sxwrq,112),3,1)='2' then '二'        when substring(convert(varchar(8),sxwrq,112),3,1)='3' then '三'"; 
			str+="when substring(convert(varchar(8),sxwrq,112),3,1)='4' then '四'       when substring(convert(varchar(8),sxwrq,112),3,1)='5' then '五'"; 
			str+="when substring(convert(varchar(8),sxwrq,112),3,1)='6' then '六'       when substring(convert(varchar(8),sxwrq,112),3,1)='7' then '七'"; 
			str+="when substring(convert(varchar(8),sxwrq,112),3,1)='8' then '八'       when substring(convert(varchar(8),sxwrq,112),3,1)='9' then '九' end"; 
			str+=" + case ";
			str+="when substring(convert(varchar(8),sxwrq,112),4,1)='0' then '○'       when substring(convert(varchar(8),sxwrq,112),4,1)='1' then '一'";
			str+="when substring(convert(varchar(8),sxwrq,112),4,1)='2' then '二'"; 
			str+="when substring(convert(varchar(8),sxwrq,112),4,1)='3' then '三'       when substring(convert(varchar(8),sxwrq,112),4,1)='4' then '四'"; 
			str+="when substring(convert(varchar(8),sxwrq,112),4,1)='5' then '五'       when substring(convert(varchar(8),sxwrq,112),4,1)='6' then '六'"; 
			str+="when substring(convert(varchar(8),sxwrq,112),4,1)='7' then '七'       when substring(convert(varchar(8),sxwrq,112),4,1)='8' then '八'"; 
			str+="when substring(convert(varchar(8),sxwrq,112),4,1)='9' then '九' end"; 
			str+=" + case ";
			str+="when substring(convert(varchar(8),sxwrq,112),5,2)='01' then '一 '         when substring(convert(varchar(8),sxwrq,112),5,2)='02' then '二 '"; 
			str+="when substring(convert(varchar(8),sxwrq,112),5,2)='03' then '三 '        when substring(convert(varchar(8),sxwrq,112),5,2)='04' then '四 '"; 
			str+="when substring(convert(varchar(8),sxwrq,112),5,2)='05' then '五 '        when substring(convert(varchar(8),sxwrq,112),5,2)='06' then '六 '"; 
			str+="when substring(convert(varchar(8),sxwrq,112),5,2)='07' then '七 '        when substring(convert(varchar(8),sxwrq,112),5,2)='08' then '八 ' "; 
			str+="when substring(convert(varchar(8),sxwrq,112),5,2)='09' then '九 '        when substring(convert(varchar(8),sxwrq,112),5,2)='10' then '十 '"; 
			str+="when substring(convert(varchar(8),sxwrq,112),5,2)='11' then '十一'       when substring(convert(varchar(8),sxwrq,112),5,2)='12' then '十二' end"; 
			// Month and day pieces use the same fixed widths as csrq, so 2006-06-30 becomes 二○○六六
			// 三十 in sxwrq1.
			str+=" + case ";
			str+="when substring(convert(varchar(8),sxwrq,112),7,2)='01' then '  一'       when substring(convert(varchar(8),sxwrq,112),7,2)='02' then '  二'";
			str+="when substring(convert(varchar(8),sxwrq,112),7,2)='03' then '  三'       when substring(convert(varchar(8),sxwrq,112),7,2)='04' then '  四'"; 
			str+="when substring(convert(varchar(8),sxwrq,112),7,2)='05' then '  五'       when substring(convert(varchar(8),sxwrq,112),7,2)='06' then '  六'"; 
			str+="when substring(convert(varchar(8),sxwrq,112),7,2)='07' then '  七'       when substring(convert(varchar(8),sxwrq,112),7,2)='08' then '  八'"; 
			str+="when substring(convert(varchar(8),sxwrq,112),7,2)='09' then '  九'       when substring(convert(varchar(8),sxwrq,112),7,2)='10' then '  十'"; 
			str+="when substring(convert(varchar(8),sxwrq,112),7,2)='11' then ' 十一'       when substring(convert(varchar(8),sxwrq,112),7,2)='12' then ' 十二'"; 
			str+="when substring(convert(varchar(8),sxwrq,112),7,2)='13' then ' 十三'       when substring(convert(varchar(8),sxwrq,112),7,2)='14' then ' 十四' ";
			str+="when substring(convert(varchar(8),sxwrq,112),7,2)='15' then ' 十五'      when substring(convert(varchar(8),sxwrq,112),7,2)='16' then ' 十六'"; 
			str+="when substring(convert(varchar(8),sxwrq,112),7,2)='17' then ' 十七'       when substring(convert(varchar(8),sxwrq,112),7,2)='18' then ' 十八'"; 
			str+="when substring(convert(varchar(8),sxwrq,112),7,2)='19' then ' 十九'       when substring(convert(varchar(8),sxwrq,112),7,2)='20' then ' 二十'"; 
			str+=" when substring(convert(varchar(8),sxwrq,112),7,2)='21' then '二十一'       when substring(convert(varchar(8),sxwrq,112),7,2)='22' then '二十二'"; 
			str+="when substring(convert(varchar(8),sxwrq,112),7,2)='23' then '二十三'       when substring(convert(varchar(8),sxwrq,112),7,2)='24' then '二十四'"; 
			str+="when substring(convert(varchar(8),sxwrq,112),7,2)='25' then '二十五'        when substring(convert(varchar(8),sxwrq,112),7,2)='26' then '二十六'"; 
			str+="when substring(convert(varchar(8),sxwrq,112),7,2)='27' then '二十七'        when substring(convert(varchar(8),sxwrq,112),7,2)='28' then '二十八'"; 
			str+="when substring(convert(varchar(8),sxwrq,112),7,2)='29' then '二十九'       when substring(convert(varchar(8),sxwrq,112),7,2)='30' then ' 三十'"; 
			str+="when substring(convert(varchar(8),sxwrq,112),7,2)='31' then '三十一' end sxwrq1";
			str+=" from xj ";
			// With no list in session, where 1=2 still returns an empty table carrying every
			// column.
			if (Session["xwzsprintsid"]==null)
				str+=" where 1=2";
			else
			{
				// The session value is the quoted, comma-separated list built by GetChkID, such as
				// '2019001','2019003', so it sits directly inside IN (...).
				str=str + " where xh in ("+Session["xwzsprintsid"].ToString()+") ";
				str+=" order by xwzh";
				// Removing the key makes the list one-shot: reloading the print window falls into
				// the where 1=2 branch.
				Session.Remove("xwzsprintsid");
			}
			// ds is refilled on every request, postback or not.
			ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, str);
		}
		#endregion

		#region Web 窗体设计器生成的代码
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
