/*
 * Builds a per-committee summary for one batch taken from the session key "fwhtlxwjkhzbpc". It
 * counts xw_fwhxx rows by xwlxm and by whether cxrs equals or exceeds tyrs. Each summary row then
 * gets an hqptgbs column listing matching names from a second query. The session key is removed
 * afterwards, so a reload finds it empty and leaves the page unfilled.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;

namespace EAS.Degree
{
	/// <summary>
	/// DegreeCommitteeReportPrintPage 的摘要说明。
	/// </summary>
	public class DegreeCommitteeReportPrintPage : PageBase
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected DataSet SummaryDataSet=new DataSet();
		protected System.Web.UI.WebControls.Label lblprinttime;
		protected System.Data.DataSet StudentDetailSet;
  private void Page_Load(object sender, System.EventArgs e)
  {
   // Without a batch in session, the method returns before any query runs and leaves labels and
   // data sets empty.
   if (ts.IsNull(Session["fwhtlxwjkhzbpc"],"").ToString()=="")
    return ;
   this.Label1.Text="批次:"+ts.IsNull(Session["fwhtlxwjkhzbpc"],"").ToString();

			string pageSql="";

			//初始化查询字符串
			pageSql = @" select 
									  a.xwhdm,b.xwhmc,
									sum(case when xwlxm<>'2' and xwsyyf='建议' then 1 else 0 end) tgss,
									sum(case when xwlxm='2' and xwsyyf='建议' then 1 else 0 end) tgbs,
									sum(case when xwlxm<>'2' and xwsyyf='建议' and cxrs=tyrs then 1 else 0 end) qptgss,
									sum(case when xwlxm='2' and xwsyyf='建议' and cxrs=tyrs then 1 else 0 end) qptgbs,
									sum(case when xwlxm='1' and xwsyyf='建议' and cxrs>tyrs then 1 else 0 end) fqptgss,
									sum(case when xwlxm<>'2' and xwlxm<>'1' and xwsyyf='建议' and cxrs>tyrs then 1 else 0 end) fqptgfxlss,									
									sum(case when xwlxm='2' and xwsyyf='建议' and cxrs>tyrs then 1 else 0 end) fqptgbs 
							from xw_fwhxx a,xk_xwh b where a.xwhdm=b.xwhbh ";
 pageSql+="  and pc=@pc";
			pageSql+=" group by a.xwhdm ,b.xwhmc ";

			SqlParameter[] batchParam=new SqlParameter[1];
			batchParam[0]=new SqlParameter("@pc",SqlDbType.VarChar);
			batchParam[0].Value=ts.IsNull(Session["fwhtlxwjkhzbpc"],"").ToString();
		
			SummaryDataSet = GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,pageSql,batchParam);

			// The added column has no type given, so it holds strings, and it starts as DBNull in
			// every row.
			SummaryDataSet.Tables[0].Columns.Add("hqptgbs");
   
   foreach (DataRow dr in SummaryDataSet.Tables[0].Rows)
   {
    dr.BeginEdit();
    try
    {
     SqlParameter[] committeeParam=new SqlParameter[2];
     committeeParam[0]=new SqlParameter("@xwhdm",SqlDbType.VarChar);
     committeeParam[0].Value=dr["xwhdm"].ToString();
     committeeParam[1]=new SqlParameter("@pc",SqlDbType.VarChar);
     committeeParam[1].Value=ts.IsNull(Session["fwhtlxwjkhzbpc"],"").ToString();
     // Each name is prefixed with the first two characters of xh: xh "21001" with name "X" gives
     // "21:X".
     StudentDetailSet=GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select left(xh,2) nj,xh,left(xh,2)+':'+xm xm from xw_fwhxx where xwhdm=@xwhdm and pc=@pc and xwlxm='2' and xwsyyf='建议' and cxrs=tyrs order by xh ",committeeParam);
				
     foreach (DataRow dr1 in StudentDetailSet.Tables[0].Rows)
     {
      // Adding text to the DBNull start value gives text, so the names build up one after another,
      // each followed by a space.
      dr["hqptgbs"]=dr["hqptgbs"]+dr1["xm"].ToString()+" ";		
     }     
    }
    catch
    {      
    }
    finally
    {
     // EndEdit sits in finally, so every row leaves edit mode even when the inner query throws and
     // its error is discarded.
     dr.EndEdit();
    }
   }
   Session.Remove("fwhtlxwjkhzbpc");
   lblprinttime.Text=System.DateTime.Now.ToString();
  }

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
