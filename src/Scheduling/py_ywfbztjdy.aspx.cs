/*
 * Builds in stmp a script of cWeb calls that fills a cell template with one block per tutor ID and
 * ends in print preview. IDs, year and department come from session keys set by py_ywfbztj, and
 * each ID is fetched alone through p_pyywftj_proc. IDs go in runs of 2000 on a freshly opened
 * template, then the remainder, eight IDs to a sheet; the session keys are removed at the end.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using GmisData;
using System.Text;

namespace Gmis.Scheduling
{
	public class py_ywfbztjdy : System.Web.UI.Page
	{
		protected System.Data.DataTable dt;
		protected StringBuilder stmp = new StringBuilder();

		private void Page_Load(object sender, System.EventArgs e)
		{
			int i4 = 0;    
			int i5 = 0;    
			int j = 0;
			int j1=0;
			int j3=0;//打印次
			int i6 = 0;
			int i8 = 0;
			string ss;
			string[] yd;
			ss=Session["dsywf"].ToString();
			yd=ss.Split(',');
			
			stmp.Append("  cWeb.Login( 'ReportUser','','YOUR_LICENSE_ID','YOUR_SERIAL_KEY');");
			// j3 counts full runs of 2000 IDs and j1 the rest: 2010 IDs give j3 = 1 and j1 = 10.
			j3=yd.Length/2000;
			j1=yd.Length%2000;
			if(j3>0)
			{
				for(int i=0;i<j3*2000;i++)
				{
					// Each run reopens the template and adds 1999 sheets, set up by CopySheet from
					// sheet 0, for 2000 in all; placement restarts at row 2, column 3.
					if(i%2000==0)
					{
						stmp.Append("cWeb.OpenFile('../celltemplate/dspyf.cll','');");
						i5=1999;
						stmp.Append("cWeb.InsertSheet("+1+"," + i5 + ");");
						for(int l=1;l<2000;l++)
						{
							stmp.Append("cWeb.CopySheet("+l+",0);");
						}
						i4=2;
						i6=3;
					}

					// Integer division by 8 gives the sheet, eight IDs to a sheet.
					i8=i/8;
					SqlParameter[] parameters = {  
													new SqlParameter("@nd",SqlDbType.NVarChar),
													new SqlParameter("@yxsh",SqlDbType.NVarChar),
													new SqlParameter("@dsbh",SqlDbType.NVarChar)
												};
			
					parameters[0].Value=this.Session["nd_ywf"].ToString();
					parameters[1].Value=this.Session["yx_ywf"].ToString();
					parameters[2].Value=yd[i].ToString();
					dt = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_pyywftj_proc",parameters).Tables[0];
					// Each result row writes a block from row i4 down: dsbh at column i6+2, then
					// dsxm/xsmc, ynjjf/enjjf, snjjf/lhpyjf, zjf and today's date at row steps 2,
					// 1, 1, 1, 1, so i4 ends six lower, from 2 to 8. With no result row i4 does
					// not move and the next ID reuses the block.
					foreach(DataRow dr in dt.Rows)
					{
						stmp.Append(" cWeb.SetCellString(" + (i6+2) + "," + i4.ToString() + "," + i8 + ",'" + JsString(dr["dsbh"]) + "'); ");
						i4=i4+2;
						stmp.Append(" cWeb.SetCellString(" + (i6+0) + "," + i4.ToString() + "," + i8 + ",'" + JsString(dr["dsxm"]) + "'); ");
						stmp.Append(" cWeb.SetCellString(" + (i6+2) + "," + i4.ToString() + "," + i8 + ",'" + JsString(dr["xsmc"]) + "'); ");
						i4=i4+1;
						stmp.Append(" cWeb.SetCellString(" + (i6+0) + "," + i4.ToString() + "," + i8 + ",'" + JsString(dr["ynjjf"]) + "'); ");
						stmp.Append(" cWeb.SetCellString(" + (i6+2) + "," + i4.ToString() + "," + i8 + ",'" + JsString(dr["enjjf"]) + "'); ");
						i4=i4+1;
						stmp.Append(" cWeb.SetCellString(" + (i6+0) + "," + i4.ToString() + "," + i8 + ",'" + JsString(dr["snjjf"]) + "'); ");
						stmp.Append(" cWeb.SetCellString(" + (i6+2) + "," + i4.ToString() + "," + i8 + ",'" + JsString(dr["lhpyjf"]) + "'); ");
						i4=i4+1;
						stmp.Append(" cWeb.SetCellString(" + (i6+0) + "," + i4.ToString() + "," + i8 + ",'" + JsString(dr["zjf"]) + "'); ");
						i4=i4+1;
						stmp.Append(" cWeb.SetCellString(" + (i6+0) + "," + i4.ToString() + "," + i8 + ",'" + System.DateTime.Now.ToString("yyyy-MM-dd") + "'); ");
					}
					// A left block (column 3) ending at row 8, 17, 26 or 35 moves to column 8 at
					// the same start row; a right block returns to column 3 three rows below its
					// end, so bands start at rows 2, 11, 20 and 29. After each eighth ID, row 2
					// starts the next sheet.
					if(i6.ToString()=="3"&i4.ToString()=="8"||i6.ToString()=="3"&i4.ToString()=="17"||i6.ToString()=="3"&i4.ToString()=="26"||i6.ToString()=="3"&i4.ToString()=="35")
					{
						i6=i6+5;i4=i4-6;
					}
					if(i6.ToString()=="8"&i4.ToString()=="8"||i6.ToString()=="8"&i4.ToString()=="17"||i6.ToString()=="8"&i4.ToString()=="26"||i6.ToString()=="8"&i4.ToString()=="35")
					{
						i6=3;
						if((i+1)%8==0)
						{
							i4=2;					
						}
						else
						{
							i4=i4+3;					
						}
					}
					// After the 2000th ID of a run its sheets go to print preview before the next
					// run.
					if((i+1)%2000==0)
					{
						stmp.Append("cWeb.PrintSetSheetOpt(3);");
						stmp.Append("cWeb.PrintPreview(0,0);");
					}
				}
			}
			if(j1>0)
			{
				stmp.Append("cWeb.OpenFile('../celltemplate/dspyf.cll','');");
				// j is the number of sheets added for the remainder, ceil(j1/8) - 1: j1 = 10 gives
				// 1, j1 = 16 gives 1, j1 = 5 gives 0, leaving only the template's own sheet.
				if(j1%8==0)
				{
					if(j1/8==0)
						j=0;
					else
						j=j1/8-1;
				}
				else
				{
					j=j1/8;
				}
				
				stmp.Append("cWeb.InsertSheet("+1+"," + j + ");");
				for(int l=1;l<=j;l++)
				{
					stmp.Append("cWeb.CopySheet("+l+",0);");
				}
				i4=2;
				i6=3;
				for(int i=j3*2000;i<yd.Length;i++)
				{
					// Sheet index counts from the first remaining ID, which goes to sheet 0.
					i8=(i-j3*2000)/8;
					SqlParameter[] parameters = {  
													new SqlParameter("@nd",SqlDbType.NVarChar),
													new SqlParameter("@yxsh",SqlDbType.NVarChar),
													new SqlParameter("@dsbh",SqlDbType.NVarChar)
												};
			
					parameters[0].Value=this.Session["nd_ywf"].ToString();
					parameters[1].Value=this.Session["yx_ywf"].ToString();
					parameters[2].Value=yd[i].ToString();
					dt = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_pyywftj_proc",parameters).Tables[0];
					foreach(DataRow dr in dt.Rows)
					{
						stmp.Append(" cWeb.SetCellString(" + (i6+2) + "," + i4.ToString() + "," + i8 + ",'" + JsString(dr["dsbh"]) + "'); ");
						i4=i4+2;
						stmp.Append(" cWeb.SetCellString(" + (i6+0) + "," + i4.ToString() + "," + i8 + ",'" + JsString(dr["dsxm"]) + "'); ");
						stmp.Append(" cWeb.SetCellString(" + (i6+2) + "," + i4.ToString() + "," + i8 + ",'" + JsString(dr["xsmc"]) + "'); ");
						i4=i4+1;
						stmp.Append(" cWeb.SetCellString(" + (i6+0) + "," + i4.ToString() + "," + i8 + ",'" + JsString(dr["ynjjf"]) + "'); ");
						stmp.Append(" cWeb.SetCellString(" + (i6+2) + "," + i4.ToString() + "," + i8 + ",'" + JsString(dr["enjjf"]) + "'); ");
						i4=i4+1;
						stmp.Append(" cWeb.SetCellString(" + (i6+0) + "," + i4.ToString() + "," + i8 + ",'" + JsString(dr["snjjf"]) + "'); ");
						stmp.Append(" cWeb.SetCellString(" + (i6+2) + "," + i4.ToString() + "," + i8 + ",'" + JsString(dr["lhpyjf"]) + "'); ");
						i4=i4+1;
						stmp.Append(" cWeb.SetCellString(" + (i6+0) + "," + i4.ToString() + "," + i8 + ",'" + JsString(dr["zjf"]) + "'); ");
						i4=i4+1;
						stmp.Append(" cWeb.SetCellString(" + (i6+0) + "," + i4.ToString() + "," + i8 + ",'" + System.DateTime.Now.ToString("yyyy-MM-dd") + "'); ");
					}
					if(i6.ToString()=="3"&i4.ToString()=="8"||i6.ToString()=="3"&i4.ToString()=="17"||i6.ToString()=="3"&i4.ToString()=="26"||i6.ToString()=="3"&i4.ToString()=="35")
					{
						i6=i6+5;i4=i4-6;
					}
					if(i6.ToString()=="8"&i4.ToString()=="8"||i6.ToString()=="8"&i4.ToString()=="17"||i6.ToString()=="8"&i4.ToString()=="26"||i6.ToString()=="8"&i4.ToString()=="35")
					{
						i6=3;
						if((i+1)%8==0)
						{
							i4=2;					
						}
						else
						{
							i4=i4+3;					
						}
					}
				}

			}
			// This preview is appended even when there is no remainder.
			stmp.Append("cWeb.PrintSetSheetOpt(3);");
			stmp.Append("cWeb.PrintPreview(0,0);");
			this.Session.Remove("yx_ywf");
			this.Session.Remove("nd_ywf");
			this.Session.Remove("dsywf");
			
		}

		private static string JsString(object value)
		{
			string s = value.ToString();
			StringBuilder sb = new StringBuilder(s.Length);
			foreach(char c in s)
			{
				if(c=='\\'||c=='\''||c=='"'||c=='<'||c=='>'||c=='&'||c<' '||c=='\u2028'||c=='\u2029')
					sb.AppendFormat("\\u{0:x4}",(int)c);
				else
					sb.Append(c);
			}
			return sb.ToString();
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
