/*
 * Loads the print data set ds for the students chosen on xw_syjdsprint.aspx and keeps the zsmb
 * template name in a protected field. Each chosen student needs a matching xj_dblwxxb row to
 * appear. The session list of xh values is used once and then removed.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using GmisData;

namespace Gmis.Degree
{
	public class xw_syjdsprint1 : Nsoft.Common.PageBase
	{
		protected System.Data.DataSet ds;
		//保存学士模板
		protected string zsmb="";
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// If the query string has no zsmb, the indexer returns null and ToString throws.
			zsmb=Request.QueryString["zsmb"].ToString();
			string xwlx=Request.QueryString["xwlx"];
			//连接查询，得到数据源。
			string sql="select xslb,xwzh,xm,zymc=(select jc from v_zy where v_zy.id=left(xj.xsfl,1)+xj.zydm),jg ";
			sql+=",yxmc=(select xsmc from py_xs where py_xs.xsbh=xj.yxsh),";
			sql+="mlmc = (select mlmc from xk_ml where mldm=(select left(jwzydm,2) from py_zy where zydm=xj.zydm)),";
			// Style 112 gives yyyymmdd text, so the substrings rebuild it as YYYY年MM月.
			sql+="substring(convert(varchar(8),xj_dblwxxb.lwdbrq,112),1,4)+ '年'+substring(convert(varchar(8),xj_dblwxxb.lwdbrq,112),5,2)+'月' as lwdbrq,";
			sql+="substring(convert(varchar(8),sxwrq,112),1,4)+'年'+substring(convert(varchar(8),sxwrq,112),5,2)+'月'+substring(convert(varchar(8),sxwrq,112),7,2)+'日' as sxwrq,";
			// From month 6 onward the month is replaced by 06, so a month of 09 gives YYYY年06月,
			// while 03 stays YYYY年03月.
			sql+="case when convert(int,substring(convert(varchar(8),sxwrq,112),5,2))>=6 then ";
			sql+="substring(convert(varchar(8),sxwrq,112),1,4)+'年'+'06月' else substring(convert(varchar(8),sxwrq,112),1,4)+'年'+substring(convert(varchar(8),sxwrq,112),5,2)+'月' end syrq";
			sql+=" from xj,xj_dblwxxb where xj.xh=xj_dblwxxb.xh";
			// With no session list, 1=2 still returns the columns but no rows.
			if(Session["xwsyjds"]==null)
				sql+=" and 1=2";
			else
			{
				// The value is already a quoted, comma-separated list built by GetChkID.
				sql+=" and xj.xh in ("+Session["xwsyjds"].ToString()+") ";
				sql+=" order by xwzh";
				// Removing the list makes a refresh or a second open return no rows.
				Session.Remove("xwsyjds");
			}
			ds = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql);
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
