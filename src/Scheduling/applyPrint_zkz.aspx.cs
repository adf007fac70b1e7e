/*
 * Builds a client-side script in stmp that prints admission tickets, two per sheet, from a
 * cell-report template. Page_Load splits the comma-separated student numbers in Session["xh"] and
 * takes the exam-session id from the xq query parameter. For each student it runs one query
 * joining the exam record, course arrangement and student record tables. Each student found fills
 * one slot of the current sheet, including a photo looked up first by student number and then by
 * the sfzh value. Students are handled in list order: full sheets first, then a part-filled sheet
 * for any odd one left.
 */
using System;
using System.Data;
using System.Text;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using Belbedor.Common;
using GmisData;

namespace Gmis.Scheduling
{
	public class xwyyzkzprint : PageBase
	{
		protected System.Data.DataSet dsXsInfo;
		/// <summary>
		/// Script text is appended strictly in order: login first, then for each sheet OpenFile,
		/// the cell writes, and PrintSheet.
		/// </summary>
		protected System.Text.StringBuilder stmp = new System.Text.StringBuilder();
		private void Page_Load(object sender, System.EventArgs e)
		{
			
			// Doubling single quotes keeps each number inside the quoted literal of the
			// per-student query; Split always yields at least one element, so an empty value gives
			// one empty number.
			string xhs=Session["xh"].ToString().Replace("'","''");//得到学号
			string[] vstr=xhs.Split(',');
			string sourceStr ="";
			string trainStr ="";
			DataTable jaz ;
			DataTable jaz1 ;
			DataTable jaz2 ;
			int xhsnumA;//得到二维输出要设置的变量
			int i;
			int j;
			int xhsnum; //返回数组的长度
			int t; //可输出第一维数
			int q; //可输出第二维数
			int r;
			// kqh restricts every query to one exam session; a missing xq parameter throws on
			// ToString.
			string kqh =  Request.QueryString["xq"].ToString().Replace("'","''");
			stmp.Append("  cWeb.Login( '示例报表系统','','YOUR_SERIAL','YOUR_LICENSE_KEY');");
			
			// t counts full sheets of two and q flags a leftover. For 5 numbers, t=2 and q=1, so
			// indices 0-1 and 2-3 print as full sheets and index 4 gets a sheet of its own.
			xhsnum=xhsnumA=vstr.Length;
			t=xhsnumA/2;
			q=xhsnumA%2;
			// t is zero only when exactly one number was given; that single sheet is also sent to
			// print preview before printing.
			if(t==0)
			{
				stmp.Append("cWeb.OpenFile('" + PageBase.UrlBase + "/celltemplate/xwyyzkzprint.cll','');");
				for(i=0;i<vstr.Length;i++)
				{
					sourceStr = "";
					// kssj is assembled from characters 1-4, 6-7 and 9-10 of ksrq with 年, 月 and 日
					// inserted, so ksrq must be laid out as yyyy-mm-dd for the date to read
					// correctly.
					sourceStr += "select yxmc=(select xsmc from py_xs where xsbh=(select yxsh  from xj where xh=a.xh)),a.xh,a.zkzh,"; 
					sourceStr += "d.sfzh,a.xm,kssj=(select substring(ksrq,1,4)+'年'+substring(ksrq,6,2)+'月'+substring(ksrq,9,2)+'日'+' '+kssj from yytk_kq where kqbh=a.kqbh),xq=(select dmmc from dm_xq where dm=a.ksdd),";
					sourceStr += "kcjxl=(select jxldm from py_jsjbxx where jslbh=b.jsbh),kcdd=(select dz from py_jsjbxx where jslbh=b.jsbh),b.kch from yytk_bxcj a,py_xwyykcap b,xj d";
					sourceStr += "  where a.xh=d.xh and  b.xh=a.xh and a.xh='" + vstr[i] + "' and  a.kqbh='" + kqh + "'";
					jaz=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sourceStr).Tables[0];
					// Only Rows[0] is read, so extra rows from the join are ignored; a student
					// with no matching row leaves the slot unwritten.
					if(jaz.Rows.Count>0)
					{
						// Slots sit nine steps of the first argument apart. Slot 0 uses 4 for the
						// eight text fields and 7 for the course number and photo; slot 1 uses 13
						// and 16.
						xhsnumA=i*9;
						xhsnum=xhsnumA+4;
						stmp.Append("cWeb.SetCellString(" + xhsnum +",6" + ",0,''); " );
						stmp.Append("cWeb.SetCellString(" + xhsnum +",8" + ",0,''); " );
						stmp.Append("cWeb.SetCellString(" + xhsnum +",10" + ",0,''); " );
						stmp.Append("cWeb.SetCellString(" + xhsnum +",12" + ",0,''); " );
						stmp.Append("cWeb.SetCellString(" + xhsnum +",14" + ",0,''); " );
						stmp.Append("cWeb.SetCellString(" + xhsnum +",16" + ",0,''); " );
						stmp.Append("cWeb.SetCellString(" + xhsnum +",18" + ",0,''); " );
						stmp.Append("cWeb.SetCellString(" + xhsnum +",20" + ",0,''); " );
						stmp.Append("cWeb.SetCellString(" + xhsnum +",6" + ",0,'"+ JsEncode(jaz.Rows[0]["yxmc"].ToString()) + "'); " );
						stmp.Append("cWeb.SetCellString(" + xhsnum +",8" + ",0,'"+ JsEncode(jaz.Rows[0]["xh"].ToString()) + "'); " );
						stmp.Append("cWeb.SetCellString(" + xhsnum +",10" + ",0,'"+ JsEncode(jaz.Rows[0]["zkzh"].ToString()) + "'); " );
						stmp.Append("cWeb.SetCellString(" + xhsnum +",12" + ",0,'"+ JsEncode(jaz.Rows[0]["sfzh"].ToString()) + "'); " );
						stmp.Append("cWeb.SetCellString(" + xhsnum +",14" + ",0,'"+ JsEncode(jaz.Rows[0]["xm"].ToString()) + "'); " );
						stmp.Append("cWeb.SetCellString(" + xhsnum +",16" + ",0,'"+ JsEncode(jaz.Rows[0]["kssj"].ToString()) + "'); " );
						stmp.Append("cWeb.SetCellString(" + xhsnum +",18" + ",0,'"+ JsEncode(jaz.Rows[0]["xq"].ToString()) + "'); " );
						stmp.Append("cWeb.SetCellString(" + xhsnum +",20" + ",0,'"+ JsEncode(jaz.Rows[0]["kcdd"].ToString()) + "'); " );
						// The slot's second line holds the course number at second argument 20 and
						// the photo at 6.
						xhsnum=xhsnumA+7;
						stmp.Append("cWeb.SetCellString(" + xhsnum +",20" + ",0,''); " );
						stmp.Append("cWeb.SetCellString(" + xhsnum +",20" + ",0,'"+ JsEncode(jaz.Rows[0]["kch"].ToString()) + "'); " );
						// Photos are looked for on disk under ../studentphoto relative to this
						// page, named by student number first and by sfzh only when that file is
						// missing; with neither file present, no image is added.
						if(System.IO.File.Exists((Server.MapPath("../studentphoto/"+jaz.Rows[0]["xh"].ToString()+".jpg"))))
						{
							stmp.Append("cWeb.SetCellString(" + xhsnum +",6" + ",0,''); " );
							// photo is a script variable holding the image handle that the
							// following SetCellImage places into the cell.
							stmp.Append("photo=cWeb.AddImage('"+ PageBase.UrlBase + "/StudentPhoto/"+JsEncode(jaz.Rows[0]["xh"].ToString())+".jpg');");
							stmp.Append("cWeb.SetCellImage(" + xhsnum +",6,0,photo,1,1,1); " );
						}
						else if(System.IO.File.Exists((Server.MapPath("../studentphoto/"+jaz.Rows[0]["sfzh"].ToString()+".jpg"))))
						{
							stmp.Append("cWeb.SetCellString(" + xhsnum +",6" + ",0,''); " );
							stmp.Append("photo=cWeb.AddImage('"+ PageBase.UrlBase + "/StudentPhoto/"+JsEncode(jaz.Rows[0]["sfzh"].ToString())+".jpg');");
							stmp.Append("cWeb.SetCellImage(" + xhsnum +",6,0,photo,1,1,1); " );
						}
					}
				}
				stmp.Append("cWeb.PrintPreview(0,0);");
				stmp.Append("cWeb.PrintSheet(0,0);");
			}
			else
			{
				for(j=0;j<t;j++)
				{
					// r is the slot within the current sheet and advances even when a student has
					// no row, so the second student of each pair always uses slot 1.
					r=0;
					stmp.Append("cWeb.OpenFile('" + PageBase.UrlBase + "/celltemplate/xwyyzkzprint.cll','');");
					// Sheet j covers indices 2j and 2j+1 of vstr.
					for(i=2*j;i < 2*(j+1);i++)
					{
						trainStr = "";
						trainStr += "select yxmc=(select xsmc from py_xs where xsbh=(select yxsh  from xj where xh=a.xh)),a.xh,a.zkzh,"; 
						trainStr += "d.sfzh,a.xm,kssj=(select substring(ksrq,1,4)+'年'+substring(ksrq,6,2)+'月'+substring(ksrq,9,2)+'日'+' '+kssj from yytk_kq where kqbh=a.kqbh),xq=(select dmmc from dm_xq where dm=a.ksdd),";
						trainStr += "kcjxl=(select jxldm from py_jsjbxx where jslbh=b.jsbh),kcdd=(select dz from py_jsjbxx where jslbh=b.jsbh),b.kch from yytk_bxcj a,py_xwyykcap b,xj d";
						trainStr += "  where a.xh=d.xh and  b.xh=a.xh and a.xh='" + vstr[i] + "' and  a.kqbh='" + kqh + "'";
						jaz1=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, trainStr).Tables[0];
						if(jaz1.Rows.Count>0)
						{
							xhsnumA=r*9;
							xhsnum=xhsnumA+4;
							stmp.Append("cWeb.SetCellString(" + xhsnum +",6" + ",0,''); " );
							stmp.Append("cWeb.SetCellString(" + xhsnum +",8" + ",0,''); " );
							stmp.Append("cWeb.SetCellString(" + xhsnum +",10" + ",0,''); " );
							stmp.Append("cWeb.SetCellString(" + xhsnum +",12" + ",0,''); " );
							stmp.Append("cWeb.SetCellString(" + xhsnum +",14" + ",0,''); " );
							stmp.Append("cWeb.SetCellString(" + xhsnum +",16" + ",0,''); " );
							stmp.Append("cWeb.SetCellString(" + xhsnum +",18" + ",0,''); " );
							stmp.Append("cWeb.SetCellString(" + xhsnum +",20" + ",0,''); " );
							stmp.Append("cWeb.SetCellString(" + xhsnum +",6" + ",0,'"+ JsEncode(jaz1.Rows[0]["yxmc"].ToString()) + "'); " );
							stmp.Append("cWeb.SetCellString(" + xhsnum +",8" + ",0,'"+ JsEncode(jaz1.Rows[0]["xh"].ToString()) + "'); " );
							stmp.Append("cWeb.SetCellString(" + xhsnum +",10" + ",0,'"+ JsEncode(jaz1.Rows[0]["zkzh"].ToString()) + "'); " );
							stmp.Append("cWeb.SetCellString(" + xhsnum +",12" + ",0,'"+ JsEncode(jaz1.Rows[0]["sfzh"].ToString()) + "'); " );
							stmp.Append("cWeb.SetCellString(" + xhsnum +",14" + ",0,'"+ JsEncode(jaz1.Rows[0]["xm"].ToString()) + "'); " );
							stmp.Append("cWeb.SetCellString(" + xhsnum +",16" + ",0,'"+ JsEncode(jaz1.Rows[0]["kssj"].ToString()) + "'); " );
							stmp.Append("cWeb.SetCellString(" + xhsnum +",18" + ",0,'"+ JsEncode(jaz1.Rows[0]["xq"].ToString()) + "'); " );
							stmp.Append("cWeb.SetCellString(" + xhsnum +",20" + ",0,'"+ JsEncode(jaz1.Rows[0]["kcdd"].ToString()) + "'); " );
							xhsnum=xhsnumA+7;
							stmp.Append("cWeb.SetCellString(" + xhsnum +",20" + ",0,''); " );
							stmp.Append("cWeb.SetCellString(" + xhsnum +",20" + ",0,'"+ JsEncode(jaz1.Rows[0]["kch"].ToString()) + "'); " );
							if(System.IO.File.Exists((Server.MapPath("../studentphoto/"+jaz1.Rows[0]["xh"].ToString()+".jpg"))))
							{
								stmp.Append("cWeb.SetCellString(" + xhsnum +",6" + ",0,''); " );
								stmp.Append("photo=cWeb.AddImage('"+ PageBase.UrlBase + "/StudentPhoto/"+JsEncode(jaz1.Rows[0]["xh"].ToString())+".jpg');");
								stmp.Append("cWeb.SetCellImage(" + xhsnum +",6,0,photo,1,1,1); " );
							}
							else if(System.IO.File.Exists((Server.MapPath("../studentphoto/"+jaz1.Rows[0]["sfzh"].ToString()+".jpg"))))
							{
								stmp.Append("cWeb.SetCellString(" + xhsnum +",6" + ",0,''); " );
								stmp.Append("photo=cWeb.AddImage('"+ PageBase.UrlBase + "/StudentPhoto/"+JsEncode(jaz1.Rows[0]["sfzh"].ToString())+".jpg');");
								stmp.Append("cWeb.SetCellImage(" + xhsnum +",6,0,photo,1,1,1); " );
							}
						}
						r=r+1;
					}
					stmp.Append("cWeb.PrintSheet(0,0);");
				}
				if (q!= 0)
				{
					stmp.Append("cWeb.OpenFile('" + PageBase.UrlBase + "/celltemplate/xwyyzkzprint.cll','');");
					// After the loop j equals t, so this starts at the single index left over.
					for(i=j*2;i<vstr.Length;i++)
					{
						sourceStr = "";
						sourceStr += "select yxmc=(select xsmc from py_xs where xsbh=(select yxsh  from xj where xh=a.xh)),a.xh,a.zkzh,"; 
						sourceStr += "d.sfzh,a.xm,kssj=(select substring(ksrq,1,4)+'年'+substring(ksrq,6,2)+'月'+substring(ksrq,9,2)+'日'+' '+kssj from yytk_kq where kqbh=a.kqbh),xq=(select dmmc from dm_xq where dm=a.ksdd),";
						sourceStr += "kcjxl=(select jxldm from py_jsjbxx where jslbh=b.jsbh),kcdd=(select dz from py_jsjbxx where jslbh=b.jsbh),b.kch from yytk_bxcj a,py_xwyykcap b,xj d";
						sourceStr += "  where a.xh=d.xh and b.xh=a.xh and a.xh='" + vstr[i] + "' and  a.kqbh='" + kqh + "'";
						jaz2=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sourceStr).Tables[0];
						if(jaz2.Rows.Count>0)
						{
							// i%(j*2) maps the leftover index 2t to slot 0; with 5 numbers, i=4
							// and j=2 give 4%4=0, so offsets 4 and 7 are used.
							xhsnumA=(i%(j*2))*9;
							xhsnum=xhsnumA+4;
							stmp.Append("cWeb.SetCellString(" + xhsnum +",6" + ",0,''); " );
							stmp.Append("cWeb.SetCellString(" + xhsnum +",8" + ",0,''); " );
							stmp.Append("cWeb.SetCellString(" + xhsnum +",10" + ",0,''); " );
							stmp.Append("cWeb.SetCellString(" + xhsnum +",12" + ",0,''); " );
							stmp.Append("cWeb.SetCellString(" + xhsnum +",14" + ",0,''); " );
							stmp.Append("cWeb.SetCellString(" + xhsnum +",16" + ",0,''); " );
							stmp.Append("cWeb.SetCellString(" + xhsnum +",18" + ",0,''); " );
							stmp.Append("cWeb.SetCellString(" + xhsnum +",20" + ",0,''); " );
							stmp.Append("cWeb.SetCellString(" + xhsnum +",6" + ",0,'"+ JsEncode(jaz2.Rows[0]["yxmc"].ToString()) + "'); " );
							stmp.Append("cWeb.SetCellString(" + xhsnum +",8" + ",0,'"+ JsEncode(jaz2.Rows[0]["xh"].ToString()) + "'); " );
							stmp.Append("cWeb.SetCellString(" + xhsnum +",10" + ",0,'"+ JsEncode(jaz2.Rows[0]["zkzh"].ToString()) + "'); " );
							stmp.Append("cWeb.SetCellString(" + xhsnum +",12" + ",0,'"+ JsEncode(PageBase.ts.StringToAlert(jaz2.Rows[0]["sfzh"].ToString())) + "'); " );
							stmp.Append("cWeb.SetCellString(" + xhsnum +",14" + ",0,'"+ JsEncode(jaz2.Rows[0]["xm"].ToString()) + "'); " );
							stmp.Append("cWeb.SetCellString(" + xhsnum +",16" + ",0,'"+ JsEncode(jaz2.Rows[0]["kssj"].ToString()) + "'); " );
							stmp.Append("cWeb.SetCellString(" + xhsnum +",18" + ",0,'"+ JsEncode(jaz2.Rows[0]["xq"].ToString()) + "'); " );
							stmp.Append("cWeb.SetCellString(" + xhsnum +",20" + ",0,'"+ JsEncode(jaz2.Rows[0]["kcdd"].ToString()) + "'); " );
							xhsnum=xhsnumA+7;
							stmp.Append("cWeb.SetCellString(" + xhsnum +",20" + ",0,''); " );
							stmp.Append("cWeb.SetCellString(" + xhsnum +",20" + ",0,'"+ JsEncode(jaz2.Rows[0]["kch"].ToString()) + "'); " );
							if(System.IO.File.Exists((Server.MapPath("../studentphoto/"+jaz2.Rows[0]["xh"].ToString()+".jpg"))))
							{
								stmp.Append("photo=cWeb.AddImage('"+ PageBase.UrlBase + "/StudentPhoto/"+JsEncode(jaz2.Rows[0]["xh"].ToString())+".jpg');");
								stmp.Append("cWeb.SetCellImage(" + xhsnum +",6,0,photo,1,1,1); " );
							}
							else if(System.IO.File.Exists((Server.MapPath("../studentphoto/"+jaz2.Rows[0]["sfzh"].ToString()+".jpg"))))
							{
								stmp.Append("photo=cWeb.AddImage('"+ PageBase.UrlBase + "/StudentPhoto/"+JsEncode(jaz2.Rows[0]["sfzh"].ToString())+".jpg');");
								stmp.Append("cWeb.SetCellImage(" + xhsnum +",6,0,photo,1,1,1); " );
							}
						}
					}
					stmp.Append("cWeb.PrintSheet(0,0);");
				}
			}
		}
		/// <summary>
		/// Returns value without line breaks or single quotes, with each double quote replaced by a
		/// space.
		/// </summary>
		public string StringToAlert(string value)
		{
			string str;//弹出提示框
			str =value.Replace("\n","");//去除回车换行
			str =str.Replace("\r","");//去除回车换行
			str = str.Replace('"',' ');
			str = str.Replace("'","");
			return str;
		}
		/// <summary>
		/// Every database value goes through this before being placed in a single-quoted script
		/// literal, so quotes or line breaks in the data do not end the literal early.
		/// </summary>
		private static string JsEncode(string value)
		{
			return System.Web.HttpUtility.JavaScriptStringEncode(value);
		}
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
	}
}
