/*
 * Builds a block of client script that drives a cell report control to fill and preview doctoral
 * grade transcripts for a comma separated list of student ids read from session. Page_Load handles
 * the ids in batches of 250. For each batch it opens the template and emits sheet calls so each
 * student gets a sheet. Then, for each student, it reads detail records and a three-table result
 * set from p_xscjcx_proc and appends cell writes addressed by column, row and sheet. Record text
 * placed between single quotes is first escaped by JsString, and both session keys are removed
 * once the script is built.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LogicLayer;
using GmisData;
using Nsoft.Common;

namespace Gmis.Grades
{
	/// <summary>
	/// The page's only output is the script text collected in stmp; Page_Load is attached through
	/// InitializeComponent.
	/// </summary>
	public class bsscjdprint1 : Nsoft.Common.PageBase
	{
		/// <summary>
		/// Reassigned for every id. Tables[0] and Tables[1] give course rows, and Tables[2] row 0
		/// gives the summary fields for rows 35 to 37, so that table needs at least one row or
		/// Rows[0] throws.
		/// </summary>
		protected System.Data.DataSet dsXsInfo;
    
		/// <summary>
		/// Collects the generated script across all batches; it is protected so the page markup,
		/// which derives from this class, can read it.
		/// </summary>
		protected System.Text.StringBuilder stmp = new System.Text.StringBuilder();
		private void Page_Load(object sender, System.EventArgs e)
		{
			// j counts full batches and m the ids left over, k is the id index, s the sheet index
			// inside a batch, i the sheet row, b the row offset within a table, t the sheet copy
			// counter and n the count passed to InsertSheet.
			int i,m,n,j,s,t,b,k;
			xjDetails objXj;
			Student2 objXjOper = new Student2();
			CultivationMajor zy = new CultivationMajor();

			string printstr = "";
			// The id list must be in session before this page loads, or the page stays empty.
			// Ids are comma separated, and each one is passed to the detail lookup and the stored
			// procedure.
			if(Session["bsscjdprintid"]==null) return;
			printstr = Session["bsscjdprintid"].ToString();
			PY_ZYDetails objZy;
			string [] arrid = printstr.Split(',');
            // Emitted once, before any OpenFile, so the control is logged in whatever number of
            // batches follow.
            stmp.Append("  cWeb.Login( 'ExampleLicensee','','LICENSE_ID','LICENSE_KEY');");
			// Read once per request; only its first row's xxdm is used, to choose the credit
			// branch for every student.
			DataTable param = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from syspara").Tables[0];
			// Example with 600 ids: j = 2 and m = 100, so ids 0 to 499 go through two full batches
			// and ids 500 to 599 form a last batch of 100.
			j = arrid.Length / 250;
			m = arrid.Length % 250;
			if(j > 0)
			{
				for(k = 0;k<j*250;k++)
				{
					// True at k = 0, 250, 500 and so on, so the template is reopened at the start
					// of each full batch and that batch's sheet set is prepared before any cell is
					// written.
					if(k%250 == 0)
					{
						stmp.Append("cWeb.OpenFile('"+UrlBase+@"/celltemplate/cjd_bs.cll','');");
						// One less than the batch size, paired with copies for t from 1 to 249
						// from sheet 0, so sheets 0 to 249 match the 250 values of s.
						n = 249;
						stmp.Append("cWeb.InsertSheet(1,"+n+");");
						for(t = 1; t < 250; t++)
							stmp.Append("cWeb.CopySheet("+t+",0);");
					}
					// Sheet index inside the current batch: k = 263 writes to sheet 13 of the
					// second batch.
					s = k%250;
					objXj = objXjOper.GetDetails(arrid[k]);
					objZy = zy.GetDetails(objXj.zydm);
					SqlParameter[] inParam = new SqlParameter[2];
					inParam[0] = new SqlParameter("@xh",SqlDbType.VarChar);
					inParam[1] = new SqlParameter("@lb",SqlDbType.VarChar);
					inParam[0].Value = arrid[k].ToString();
					// @lb takes the cjdsfxsbjg setting, with 0 when it is null, and is read again
					// for every student.
					inParam[1].Value = PageCtrl.ExecuteScalar(" select isnull(cjdsfxsbjg,0) from syspara ");
					dsXsInfo = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.StoredProcedure,"p_xscjcx_proc",inParam);
					// Only xsfl 11 and 13 get writes; for any other student the sheet already
					// created for them keeps its template content.
					if(objXj.xsfl=="11" || objXj.xsfl=="13")//博士
					{
						// The else branches pair as nested: the session flag picks the defense
						// wording, and xsfl 13 picks the combined programme title inside either
						// case.
						if(ts.IsNull(Session["bsscjddylb"],"").ToString()=="答辩")
							if(objXj.xsfl=="13")//硕博连读(博)
								stmp.Append(" cWeb.SetCellString(2,2,"+s+",'"+ConfigurationSettings.AppSettings["ApplicationTitle"]+"硕博连读(博)研究生成绩单（答辩）'); ");
							else
								stmp.Append(" cWeb.SetCellString(2,2,"+s+",'"+ConfigurationSettings.AppSettings["ApplicationTitle"]+"博士研究生成绩单（答辩）'); ");
						else
							if(objXj.xsfl=="13")//硕博连读(博)
							stmp.Append(" cWeb.SetCellString(2,2,"+s+",'"+ConfigurationSettings.AppSettings["ApplicationTitle"]+"硕博连读(博)研究生成绩单'); ");
						else
							stmp.Append(" cWeb.SetCellString(2,2,"+s+",'"+ConfigurationSettings.AppSettings["ApplicationTitle"]+"博士研究生成绩单'); ");
						
						// The first argument is the column and the second the row, as the course
						// loops below show by stepping the second argument per record.
						stmp.Append(" cWeb.SetCellString(3,4,"+s+",'"+JsString(objXj.xh)+"'); ");
						stmp.Append(" cWeb.SetCellString(7,4,"+s+",'"+JsString(objXj.xm)+"'); ");
						stmp.Append(" cWeb.SetCellString(10,4,"+s+",'"+JsString(objXj.xb)+"'); ");
						stmp.Append(" cWeb.SetCellString(16,4,"+s+",'"+JsString(objXj.xz)+"年'); ");
						stmp.Append(" cWeb.SetCellString(3,5,"+s+",'"+JsString(CommonData.GetYx(objXj.yxsh))+"'); ");
						stmp.Append(" cWeb.SetCellString(8,5,"+s+",'"+JsString(CommonData.GetZy(objXj.zydm))+"'); ");
						// An entry date that cannot be parsed is skipped silently, leaving that
						// cell as in the template.
						try
						{
							stmp.Append(" cWeb.SetCellString(5,6,"+s+",'"+System.DateTime.Parse(objXj.rxrq).ToString("yyyy年MM月")+"'); ");
						}
						catch
						{}
						
						// The advisor name is looked up by dsbh; when no row is found the cell
						// gets an empty string.
						stmp.Append(" cWeb.SetCellString(9,6,"+s+",'"+JsString(ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select dsxm from xk_dsxx where dsbh=@dsbh",new SqlParameter[]{new SqlParameter("@dsbh",""+objXj.dsbh)}),""))+"'); ");

						// Tables[0] rows start at sheet row 8, one row each, with no upper bound;
						// a thirteenth record reaches row 20, where Tables[1] starts writing.
						b = 0;
						foreach(DataRow dr in dsXsInfo.Tables[0].Rows)
						{
							
							i = b+8;
							stmp.Append(" cWeb.SetCellString(3,"+(i).ToString()+","+s+",'"+JsString(dr["kcmc"])+"'); ");
							stmp.Append(" cWeb.SetCellString(7,"+(i).ToString()+","+s+",'"+JsString(dr["xs"])+"'); ");
							// The credit goes in as a number, without escaping. A null or empty
							// credit is skipped, so that cell keeps the template content.
							if(dr["kcxf"].ToString()!="")
								stmp.Append(" cWeb.SetCellDouble(8,"+(i).ToString()+","+s+","+dr["kcxf"].ToString()+"); ");
							stmp.Append(" cWeb.SetCellString(9,"+(i).ToString()+","+s+",'"+JsString(dr["xxxq"])+"'); ");
							stmp.Append(" cWeb.SetCellString(10,"+(i).ToString()+","+s+",'"+JsString(dr["cj"])+"'); ");
							// The syspara code is queried again for each course row. Codes 10273
							// and 10344 both write the cjsx value into column 11.
							if(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select isnull(xxdm,0) from syspara ").ToString()=="10273")
							{
								stmp.Append(" cWeb.SetCellString(11,"+(i).ToString()+","+s+",'"+JsString(dr["cjsx"])+"'); ");
							}
							if(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select isnull(xxdm,0) from syspara ").ToString()=="10344")
							{
								stmp.Append(" cWeb.SetCellString(11,"+(i).ToString()+","+s+",'"+JsString(dr["cjsx"])+"'); ");
							}
							b = b + 1;
						}
						
						// Tables[1] rows start at sheet row 20, so its first record goes to row 20
						// and its fifth to row 24.
						b = 0;
						i = 0;
						foreach(DataRow dr in dsXsInfo.Tables[1].Rows)
						{
							i = b+20;
							stmp.Append(" cWeb.SetCellString(3,"+(i).ToString()+","+s+",'"+JsString(dr["kcmc"])+"'); ");
							stmp.Append(" cWeb.SetCellString(7,"+(i).ToString()+","+s+",'"+JsString(dr["xs"])+"'); ");
							if(dr["kcxf"].ToString()!="")
								stmp.Append(" cWeb.SetCellDouble(8,"+(i).ToString()+","+s+","+dr["kcxf"].ToString()+"); ");
							stmp.Append(" cWeb.SetCellString(9,"+(i).ToString()+","+s+",'"+JsString(dr["xxxq"])+"'); ");
							stmp.Append(" cWeb.SetCellString(10,"+(i).ToString()+","+s+",'"+JsString(dr["cj"])+"'); ");
							if(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select isnull(xxdm,0) from syspara ").ToString()=="10273")
							{
								stmp.Append(" cWeb.SetCellString(11,"+(i).ToString()+","+s+",'"+JsString(dr["cjsx"])+"'); ");
							}
							if(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select isnull(xxdm,0) from syspara ").ToString()=="10344")
							{
								stmp.Append(" cWeb.SetCellString(11,"+(i).ToString()+","+s+",'"+JsString(dr["cjsx"])+"'); ");
							}
							b = b + 1;
						}


						// Summary values go to fixed rows 35 to 37 regardless of how many course
						// rows were written above.
						stmp.Append(" cWeb.SetCellString(9,35,"+s+",'"+JsString(dsXsInfo.Tables[2].Rows[0]["yxxwxf"])+"'); ");

						// Only code 10488 fills row 36 column 9 here, and that cell can be
						// overwritten by neither branch below, which write column 5 and column 11.
						if(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select isnull(xxdm,0) from syspara ").ToString()=="10488")
						{
							stmp.Append(" cWeb.SetCellString(9,36,"+s+",'"+JsString(dsXsInfo.Tables[2].Rows[0]["xwkpjcj"])+"'); ");
						}

						// Branch chosen from the syspara row read once at the start, not from a
						// fresh query as in the checks above.
						if(param.Rows[0]["xxdm"].ToString()=="10058")
						{
							decimal zxf=new decimal(0);
							decimal zxf1=new decimal(0);
							// Missing credit values become 0 in the query, so a found row always
							// gives numbers that decimal.Parse can read.
							DataTable pydbgdt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select convert(int,isnull(xsbgxf,'0')) xsbgxf ,convert(int,isnull(wxydbgxf,'0')) wxydbgxf  from py_sjhjxshdxf where xh=@xh",new SqlParameter[]{new SqlParameter("@xh",""+objXj.xh)}).Tables[0];

							// Example: yxzxf "30" with a found row of wxydbgxf 2 and xsbgxf 1
							// gives 33; with no row the total is just 30, and an empty yxzxf
							// counts as 0.
							if(pydbgdt.Rows.Count>0)
							{
								if(dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString()=="")
									zxf1=new decimal(0);
								else
									zxf1=decimal.Parse(dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString());
								zxf=zxf+zxf1+decimal.Parse(pydbgdt.Rows[0]["wxydbgxf"].ToString())+decimal.Parse(pydbgdt.Rows[0]["xsbgxf"].ToString());
							}
							else
							{
								if(dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString()=="")
									zxf1=new decimal(0);
								else
									zxf1=decimal.Parse(dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString());
								zxf=zxf1;
							}
							// The computed credit total is written unescaped because it is a
							// decimal formatted by ToString.
							stmp.Append(" cWeb.SetCellString(11,35,"+s+",'"+zxf.ToString()+"'); ");
							// Cleared first so the cell is blank before one of the three outcomes
							// below is written into it.
							stmp.Append(" cWeb.SetCellString(5,35,"+s+",''); ");
							// 合格 is printed as 通过 and 不合格 as 未通过; any other value, including
							// empty, is copied through JsString unchanged.
							if(dsXsInfo.Tables[2].Rows[0]["xsbgcj"].ToString()=="合格")
								stmp.Append(" cWeb.SetCellString(5,35,"+s+",'通过'); ");
							else if(dsXsInfo.Tables[2].Rows[0]["xsbgcj"].ToString()=="不合格")
								stmp.Append(" cWeb.SetCellString(5,35,"+s+",'未通过'); ");
							else
								stmp.Append(" cWeb.SetCellString(5,35,"+s+",'"+JsString(dsXsInfo.Tables[2].Rows[0]["xsbgcj"])+"'); ");
							stmp.Append(" cWeb.SetCellString(5,36,"+s+",''); ");
							if(dsXsInfo.Tables[2].Rows[0]["wxydbgcj"].ToString()=="合格")
								stmp.Append(" cWeb.SetCellString(5,36,"+s+",'通过'); ");
							else if(dsXsInfo.Tables[2].Rows[0]["wxydbgcj"].ToString()=="不合格")
								stmp.Append(" cWeb.SetCellString(5,36,"+s+",'未通过'); ");
							else
								stmp.Append(" cWeb.SetCellString(5,36,"+s+",'"+JsString(dsXsInfo.Tables[2].Rows[0]["wxydbgcj"])+"'); ");
						}
						else
						{
							decimal zxf=new decimal(0);
							decimal zxf1=new decimal(0);
							// This branch adds three credit columns instead of two: shsjxf, jxsjxf
							// and xsbgxf, each defaulted to 0 by the query.
							DataTable pydbgdt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select convert(int,isnull(shsjxf,'0')) shsjxf,convert(int,isnull(jxsjxf,'0')) jxsjxf, convert(int,isnull(xsbgxf,'0')) xsbgxf from py_sjhjxshdxf where xh=@xh",new SqlParameter[]{new SqlParameter("@xh",""+objXj.xh)}).Tables[0];

							if(pydbgdt.Rows.Count>0)
							{
								if(dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString()=="")
									zxf1=new decimal(0);
								else
									zxf1=decimal.Parse(dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString());
								// Example: yxzxf 28 with 1, 2 and 1 from the row gives a total of
								// 32.
								zxf=zxf+zxf1+decimal.Parse(pydbgdt.Rows[0]["shsjxf"].ToString())+decimal.Parse(pydbgdt.Rows[0]["jxsjxf"].ToString())+decimal.Parse(pydbgdt.Rows[0]["xsbgxf"].ToString());
							}
							else
							{
								if(dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString()=="")
									zxf1=new decimal(0);
								else
									zxf1=decimal.Parse(dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString());
								zxf=zxf1;
							}
							stmp.Append(" cWeb.SetCellString(11,35,"+s+",'"+zxf.ToString()+"'); ");
							// Here rows 35 to 37 of column 5 take the stored grades as they are,
							// with no mapping of their values.
							stmp.Append(" cWeb.SetCellString(5,35,"+s+",'" + JsString(dsXsInfo.Tables[2].Rows[0]["jxsjcj"]) + "'); ");
							stmp.Append(" cWeb.SetCellString(5,36,"+s+",'" + JsString(dsXsInfo.Tables[2].Rows[0]["sjkcj"]) + "'); ");
							stmp.Append(" cWeb.SetCellString(5,37,"+s+",'" + JsString(dsXsInfo.Tables[2].Rows[0]["xsbgcj"]) + "'); ");

						}
					}
					// True after the 250th student of a full batch, so each full batch gets its
					// own print setup and preview before the next OpenFile.
					if((k+1)%250==0)
					{
						stmp.Append("cWeb.PrintSetSheetOpt(3);");
						stmp.Append("cWeb.PrintPreview(0,0);");
					}
				}
			}
			// The last, partial batch; with 600 ids it covers 100 students, and nothing runs here
			// when the count is an exact multiple of 250.
			if(m > 0)
			{
				stmp.Append("cWeb.OpenFile('"+UrlBase+@"/celltemplate/cjd_bs.cll','');");
				// Same rule as for full batches: with m = 100, n is 99 and copies run for t = 1 to
				// 99.
				n = m-1;
				stmp.Append("cWeb.InsertSheet(1,"+n+");");
				for(t = 1; t < m; t++)
					stmp.Append("cWeb.CopySheet("+t+",0);");

				// Since k starts at j*250, k%250 runs from 0 to m-1 and matches the sheets made
				// just above.
				for(k = j*250;k<arrid.Length;k++)
				{
					s = k%250;
					objXj = objXjOper.GetDetails(arrid[k]);
					objZy = zy.GetDetails(objXj.zydm);
					SqlParameter[] inParam = new SqlParameter[2];
					inParam[0] = new SqlParameter("@xh",SqlDbType.VarChar);
					inParam[1] = new SqlParameter("@lb",SqlDbType.VarChar);
					inParam[0].Value = arrid[k].ToString();
					inParam[1].Value = PageCtrl.ExecuteScalar(" select isnull(cjdsfxsbjg,0) from syspara ");
					dsXsInfo = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.StoredProcedure,"p_xscjcx_proc",inParam);
					// Repeats the full-batch writes for each student; any change to cell positions
					// or branches must be made in both places.
					if(objXj.xsfl=="11" || objXj.xsfl=="13")//博士
					{
						if(ts.IsNull(Session["bsscjddylb"],"").ToString()=="答辩")
							if(objXj.xsfl=="13")//硕博连读(博)
							stmp.Append(" cWeb.SetCellString(2,2,"+s+",'"+ConfigurationSettings.AppSettings["ApplicationTitle"]+"硕博连读(博)研究生成绩单（答辩）'); ");
						else
							stmp.Append(" cWeb.SetCellString(2,2,"+s+",'"+ConfigurationSettings.AppSettings["ApplicationTitle"]+"博士研究生成绩单（答辩）'); ");
						else
							if(objXj.xsfl=="13")//硕博连读(博)
							 stmp.Append(" cWeb.SetCellString(2,2,"+s+",'"+ConfigurationSettings.AppSettings["ApplicationTitle"]+"硕博连读(博)研究生成绩单'); ");
						else
							stmp.Append(" cWeb.SetCellString(2,2,"+s+",'"+ConfigurationSettings.AppSettings["ApplicationTitle"]+"博士研究生成绩单'); ");
						
						stmp.Append(" cWeb.SetCellString(3,4,"+s+",'"+JsString(objXj.xh)+"'); ");
						stmp.Append(" cWeb.SetCellString(7,4,"+s+",'"+JsString(objXj.xm)+"'); ");
						stmp.Append(" cWeb.SetCellString(10,4,"+s+",'"+JsString(objXj.xb)+"'); ");
						stmp.Append(" cWeb.SetCellString(16,4,"+s+",'"+JsString(objXj.xz)+"年'); ");
						stmp.Append(" cWeb.SetCellString(3,5,"+s+",'"+JsString(CommonData.GetYx(objXj.yxsh))+"'); ");
						stmp.Append(" cWeb.SetCellString(8,5,"+s+",'"+JsString(CommonData.GetZy(objXj.zydm))+"'); ");
						try
						{
							stmp.Append(" cWeb.SetCellString(5,6,"+s+",'"+System.DateTime.Parse(objXj.rxrq).ToString("yyyy年MM月")+"'); ");
						}
						catch
						{}
						
						stmp.Append(" cWeb.SetCellString(9,6,"+s+",'"+JsString(ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select dsxm from xk_dsxx where dsbh=@dsbh",new SqlParameter[]{new SqlParameter("@dsbh",""+objXj.dsbh)}),""))+"'); ");

						b = 0;
						foreach(DataRow dr in dsXsInfo.Tables[0].Rows)
						{
							
							i = b+8;
							stmp.Append(" cWeb.SetCellString(3,"+(i).ToString()+","+s+",'"+JsString(dr["kcmc"])+"'); ");
							stmp.Append(" cWeb.SetCellString(7,"+(i).ToString()+","+s+",'"+JsString(dr["xs"])+"'); ");
							if(dr["kcxf"].ToString()!="")
								stmp.Append(" cWeb.SetCellDouble(8,"+(i).ToString()+","+s+","+dr["kcxf"].ToString()+"); ");
							stmp.Append(" cWeb.SetCellString(9,"+(i).ToString()+","+s+",'"+JsString(dr["xxxq"])+"'); ");
							stmp.Append(" cWeb.SetCellString(10,"+(i).ToString()+","+s+",'"+JsString(dr["cj"])+"'); ");
							if(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select isnull(xxdm,0) from syspara ").ToString()=="10273")
							{
								stmp.Append(" cWeb.SetCellString(11,"+(i).ToString()+","+s+",'"+JsString(dr["cjsx"])+"'); ");
							}
							if(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select isnull(xxdm,0) from syspara ").ToString()=="10344")
							{
								stmp.Append(" cWeb.SetCellString(11,"+(i).ToString()+","+s+",'"+JsString(dr["cjsx"])+"'); ");
							}
							b = b + 1;
						}
						
						b = 0;
						i = 0;
						foreach(DataRow dr in dsXsInfo.Tables[1].Rows)
						{
							i = b+20;
							stmp.Append(" cWeb.SetCellString(3,"+(i).ToString()+","+s+",'"+JsString(dr["kcmc"])+"'); ");
							stmp.Append(" cWeb.SetCellString(7,"+(i).ToString()+","+s+",'"+JsString(dr["xs"])+"'); ");
							if(dr["kcxf"].ToString()!="")
								stmp.Append(" cWeb.SetCellDouble(8,"+(i).ToString()+","+s+","+dr["kcxf"].ToString()+"); ");
							stmp.Append(" cWeb.SetCellString(9,"+(i).ToString()+","+s+",'"+JsString(dr["xxxq"])+"'); ");
							stmp.Append(" cWeb.SetCellString(10,"+(i).ToString()+","+s+",'"+JsString(dr["cj"])+"'); ");
							if(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select isnull(xxdm,0) from syspara ").ToString()=="10273")
							{
								stmp.Append(" cWeb.SetCellString(11,"+(i).ToString()+","+s+",'"+JsString(dr["cjsx"])+"'); ");
							}
							if(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select isnull(xxdm,0) from syspara ").ToString()=="10344")
							{
								stmp.Append(" cWeb.SetCellString(11,"+(i).ToString()+","+s+",'"+JsString(dr["cjsx"])+"'); ");
							}
							b = b + 1;
						}

					// Still inside the xsfl check despite the indentation: the closing brace for
					// that check comes after the credit branches.
					stmp.Append(" cWeb.SetCellString(9,35,"+s+",'"+JsString(dsXsInfo.Tables[2].Rows[0]["yxxwxf"])+"'); ");

					if(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select isnull(xxdm,0) from syspara ").ToString()=="10488")
					{
						stmp.Append(" cWeb.SetCellString(9,36,"+s+",'"+JsString(dsXsInfo.Tables[2].Rows[0]["xwkpjcj"])+"'); ");
					}
					if(param.Rows[0]["xxdm"].ToString()=="10058")
					{
						decimal zxf=new decimal(0);
						decimal zxf1=new decimal(0);
						DataTable pydbgdt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select convert(int,isnull(xsbgxf,'0')) xsbgxf ,convert(int,isnull(wxydbgxf,'0')) wxydbgxf  from py_sjhjxshdxf where xh=@xh",new SqlParameter[]{new SqlParameter("@xh",""+objXj.xh)}).Tables[0];

						if(pydbgdt.Rows.Count>0)
						{
							if(dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString()=="")
								zxf1=new decimal(0);
							else
								zxf1=decimal.Parse(dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString());
							zxf=zxf+zxf1+decimal.Parse(pydbgdt.Rows[0]["wxydbgxf"].ToString())+decimal.Parse(pydbgdt.Rows[0]["xsbgxf"].ToString());
						}
						else
						{
							if(dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString()=="")
								zxf1=new decimal(0);
							else
								zxf1=decimal.Parse(dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString());
							zxf=zxf1;
						}
						stmp.Append(" cWeb.SetCellString(11,35,"+s+",'"+zxf.ToString()+"'); ");
						stmp.Append(" cWeb.SetCellString(5,35,"+s+",''); ");
						if(dsXsInfo.Tables[2].Rows[0]["xsbgcj"].ToString()=="合格")
							stmp.Append(" cWeb.SetCellString(5,35,"+s+",'通过'); ");
						else if(dsXsInfo.Tables[2].Rows[0]["xsbgcj"].ToString()=="不合格")
							stmp.Append(" cWeb.SetCellString(5,35,"+s+",'未通过'); ");
						else
							stmp.Append(" cWeb.SetCellString(5,35,"+s+",'"+JsString(dsXsInfo.Tables[2].Rows[0]["xsbgcj"])+"'); ");
						stmp.Append(" cWeb.SetCellString(5,36,"+s+",''); ");
						if(dsXsInfo.Tables[2].Rows[0]["wxydbgcj"].ToString()=="合格")
							stmp.Append(" cWeb.SetCellString(5,36,"+s+",'通过'); ");
						else if(dsXsInfo.Tables[2].Rows[0]["wxydbgcj"].ToString()=="不合格")
							stmp.Append(" cWeb.SetCellString(5,36,"+s+",'未通过'); ");
						else
							stmp.Append(" cWeb.SetCellString(5,36,"+s+",'"+JsString(dsXsInfo.Tables[2].Rows[0]["wxydbgcj"])+"'); ");
					}
				
					else
					{
						decimal zxf=new decimal(0);
						decimal zxf1=new decimal(0);
						DataTable pydbgdt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select convert(int,isnull(shsjxf,'0')) shsjxf,convert(int,isnull(jxsjxf,'0')) jxsjxf, convert(int,isnull(xsbgxf,'0')) xsbgxf from py_sjhjxshdxf where xh=@xh",new SqlParameter[]{new SqlParameter("@xh",""+objXj.xh)}).Tables[0];

						if(pydbgdt.Rows.Count>0)
						{
							if(dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString()=="")
								zxf1=new decimal(0);
							else
								zxf1=decimal.Parse(dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString());
							zxf=zxf+zxf1+decimal.Parse(pydbgdt.Rows[0]["shsjxf"].ToString())+decimal.Parse(pydbgdt.Rows[0]["jxsjxf"].ToString())+decimal.Parse(pydbgdt.Rows[0]["xsbgxf"].ToString());
						}
						else
						{
							if(dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString()=="")
								zxf1=new decimal(0);
							else
								zxf1=decimal.Parse(dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString());
							zxf=zxf1;
						}
						stmp.Append(" cWeb.SetCellString(11,35,"+s+",'"+zxf.ToString()+"'); ");
						stmp.Append(" cWeb.SetCellString(5,35,"+s+",'" + JsString(dsXsInfo.Tables[2].Rows[0]["jxsjcj"]) + "'); ");
						stmp.Append(" cWeb.SetCellString(5,36,"+s+",'" + JsString(dsXsInfo.Tables[2].Rows[0]["sjkcj"]) + "'); ");
						stmp.Append(" cWeb.SetCellString(5,37,"+s+",'" + JsString(dsXsInfo.Tables[2].Rows[0]["xsbgcj"]) + "'); ");
					}
						
					}

				}
				// One preview for the whole remainder batch, issued after its last student.
				stmp.Append("cWeb.PrintSetSheetOpt(3);");
				stmp.Append("cWeb.PrintPreview(0,0);");
				
			}
			
			// Both keys are removed after the script is built, so a reload finds no ids and
			// returns at the session check.
			Session.Remove("bsscjddylb");
			Session.Remove("bsscjdprintid");
		}

		private static string JsString(object value)
		{
			string v = value == null ? "" : value.ToString();
			System.Text.StringBuilder sb = new System.Text.StringBuilder(v.Length);
			foreach(char c in v)
			{
				if(c == '\\' || c == '\'' || c == '"' || c == '<' || c == '>' || c == '&' || c < ' ' || c == '\u2028' || c == '\u2029')
					sb.Append("\\u").Append(((int)c).ToString("x4"));
				else
					sb.Append(c);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Attaches Page_Load through InitializeComponent before base.OnInit runs, so the handler
		/// is in place when the Load event fires.
		/// </summary>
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
