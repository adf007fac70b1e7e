/*
 * Builds a script for a client-side cWeb object that puts one grade sheet per student into a cell
 * template and previews the sheets block by block, collecting the calls in stmp. Page_Load splits
 * the session id list. For each block it opens the template and copies sheet 0 so there is one
 * sheet per student. It then fills each sheet index with that student's details, thesis title,
 * degree name, course rows from p_xscjcx_proc and credit totals. Only students whose xsfl starts
 * with "1" get their sheet filled, and JsText encodes each looked-up text placed in a quoted
 * script string.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;


using LogicLayer;
using GmisData;
using Nsoft.Common;
using System.Text;

namespace Gmis.Grades
{
	public class ssscjdprintshz : PageBase
	{
		/// <summary>
		/// Holds the result for the student being filled; Tables[0] and Tables[1] are course lists,
		/// and the first row of Tables[2] holds totals.
		/// </summary>
		protected DataSet dsXsInfo;
		private void Page_Load(object sender, System.EventArgs e)
		{
		    	// Block size; it sets both how many sheets a block gets and the sheet index i %
		    	// showpagenum, so the two always change together.
		    	int showpagenum=250; //每个页面显示数目
			string xherr;
			// With no id list the page returns before appending anything, so stmp stays empty.
			if(this.Session["ssscjdprintid"]==null) return;
			string xh = this.Session["ssscjdprintid"].ToString();				
			string[] xharr = xh.Split(',');
			Student2 xjjbxx = new Student2();
			CultivationMajor xylist=new CultivationMajor();
			stmp.Append("  cWeb.Login( 'ExampleReports','','YOUR_LICENSE_ID','YOUR_LICENSE_KEY');");
			// Ids are printed in blocks of 250. Each block is opened as its own file with one
			// sheet per student and previewed before the next block is opened.
			int pageend=xharr.Length/showpagenum;
			int ysyms=xharr.Length%showpagenum;
			// Blocks run while their start is below the id count: 600 ids give pages 0, 1 and 2
			// with 250, 250 and 100 ids.
			for(int page=0;page*showpagenum<xharr.Length;page++)
			{
			pageend=page;
			// Ids in this block, e.g. page 2 of 600 ids gives min(250, 600-500) = 100.
			ysyms=Math.Min(showpagenum,xharr.Length-page*showpagenum);
			if(ysyms>0)
			{			
				stmp.Append("cWeb.OpenFile('../celltemplate/cjd_ss_shz.cll','');");
				int yss=ysyms-1;
				// After the InsertSheet call, sheets 1 to ysyms-1 are each filled from sheet 0 by
				// CopySheet before any cell is written, so every student starts from the same
				// template layout.
				stmp.Append("cWeb.InsertSheet(1,"+yss+");");
				for(int jj=1;jj<ysyms;jj++)
				{
					stmp.Append("cWeb.CopySheet("+jj+",0);");
				}
				for(int i=pageend*showpagenum;i<pageend*showpagenum+ysyms;i++)
				{
					// Index of the student's sheet within the block: id position 260 is sheet 10
					// of the second block, and the double appends as a whole number such as 10.
					double jsx=i%showpagenum;  //得到余数
					xherr = xharr[i];
					xjDetails xjjget = xjjbxx.GetDetails(xherr); 
					SqlParameter[] parms = new SqlParameter[]{
						new SqlParameter("@xh",SqlDbType.VarChar),
						new SqlParameter("@lb",SqlDbType.VarChar)};
					parms[0].Value = xharr[i].ToString();
					parms[1].Value = "0"; //成绩来源类别  0 总成绩  1 考试阶段成绩
					dsXsInfo = 
						SqlData.ExecuteDataset(DbConfig.GetSetting(),
						CommandType.StoredProcedure,"p_xscjcx_proc",parms); //显示成绩信息存储过程
					// xsfl needs at least one character; students whose xsfl does not start with
					// "1" leave their copied sheet as it is.
					if(xjjget.xsfl.Substring(0,1)=="1")
					{ 
						stmp.Append(" cWeb.SetCellString(3,4,"+jsx+",''); ");	
						stmp.Append(" cWeb.SetCellString(7,4,"+jsx+",''); ");	
						stmp.Append(" cWeb.SetCellString(10,4,"+jsx+",''); ");	
						stmp.Append(" cWeb.SetCellString(16,4,"+jsx+",''); ");	
						stmp.Append(" cWeb.SetCellString(3,5,"+jsx+",''); ");	
						stmp.Append(" cWeb.SetCellString(9,5,"+jsx+",''); ");	
						stmp.Append(" cWeb.SetCellString(4,6,"+jsx+",''); ");	
						stmp.Append(" cWeb.SetCellString(9,6,"+jsx+",''); ");	
						stmp.Append(" cWeb.SetCellString(4,7,"+jsx+",''); ");	
						stmp.Append(" cWeb.SetCellString(9,7,"+jsx+",''); ");
						stmp.Append(" cWeb.SetCellString(5,32,"+jsx+",''); ");
						stmp.Append(" cWeb.SetCellString(5,33,"+jsx+",''); ");
						stmp.Append(" cWeb.SetCellString(5,47,"+jsx+",''); ");
						stmp.Append(" cWeb.SetCellString(3,4,"+jsx+",'"+ JsText(xjjget.xh) +"'); ");
						stmp.Append(" cWeb.SetCellString(7,4,"+jsx+",'"+ JsText(xjjget.xm) +"'); ");	
						stmp.Append(" cWeb.SetCellString(10,4,"+jsx+",'"+ JsText(xjjget.xb) +"'); ");	
						stmp.Append(" cWeb.SetCellString(16,4,"+jsx+",'"+ JsText(xjjget.xz) +"年'); ");	
						stmp.Append(" cWeb.SetCellString(3,5,"+jsx+",'"+ JsText(CommonData.GetYx(xjjget.yxsh)) +"'); ");	
						stmp.Append(" cWeb.SetCellString(9,5,"+jsx+",'"+ JsText(CommonData.GetZy(xjjget.zydm)) +"'); ");	
						stmp.Append(" cWeb.SetCellString(4,6,"+jsx+",'"+ JsText(xjjget.yjfx) +"'); ");	
						stmp.Append(" cWeb.SetCellString(9,6,"+jsx+",'"+ JsText(CommonData.GetDsxmZc(xjjget.dsbh)) +"'); ");	
						// An empty rxrq or bysj prints blank; non-empty text goes straight to
						// DateTime.Parse with no catch around it, so it must be a valid date.
						if(xjjget.rxrq.Length>0)
							stmp.Append(" cWeb.SetCellString(4,7,"+jsx+",'"+ DateTime.Parse(xjjget.rxrq).ToString("yyyy年MM月") +"'); ");
						else
							stmp.Append(" cWeb.SetCellString(4,7,"+jsx+",''); ");	
						if(xjjget.bysj.Length>0)
							stmp.Append(" cWeb.SetCellString(9,7,"+jsx+",'"+ DateTime.Parse(xjjget.bysj).ToString("yyyy年MM月") +"'); ");	
						else
							stmp.Append(" cWeb.SetCellString(9,7,"+jsx+",''); ");	
						// The first lwtm row for the student's xh fills (5,37), which stays blank
						// when there is none.
						DataTable dttemp=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select lwtm from xw_lwktbgsqb  where " +
							" xh=@xh",
							new SqlParameter[]{ new SqlParameter("@xh", xjjget.xh ?? "") }).Tables[0];	
						if(dttemp.Rows.Count>0)
							stmp.Append(" cWeb.SetCellString(5,37,"+jsx+",'"+ JsText(dttemp.Rows[0]["lwtm"]) +"'); ");	
						else
							stmp.Append(" cWeb.SetCellString(5,37,"+jsx+",''); ");		
						// Cell (5,38) gets mlmc from xk_ml plus 硕士 when xsfl is '10', else 博士; the
						// v_zy id is the first xsfl character joined to zydm, so xsfl "10" and
						// zydm "0812" look up id "10812", whose first two jwzydm characters pick
						// the mldm.
						stmp.Append(" cWeb.SetCellString(5,38,"+jsx+",'"+ JsText(ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,                                                                                                                              
							" select mlmc+case when @xsfl='10' then '硕士' else '博士' end  from  xk_ml  where mldm in " +
							"(select  left(jwzydm,2) from v_zy  where id=(left(@xsfl,1)+@zydm ))",
							new SqlParameter[]{
								new SqlParameter("@xsfl", xjjget.xsfl ?? ""),
								new SqlParameter("@zydm", xjjget.zydm ?? "")}),"").ToString()) +"'); ");                                 
						
						// Uses the date the sheet is built, not a stored date.
						stmp.Append(" cWeb.SetCellString(5,42,"+jsx+",'"+ DateTime.Now.ToString("yyyy年MM月dd日") +"'); ");	
						int j;
						int ixj = 0;
						// Tables[0] rows start at row 9 in columns 3, 7, 8, 9 and 10; each row's
						// cells are cleared and then written, so an empty kcxf leaves the credit
						// cell blank.
						foreach (DataRow dr in dsXsInfo.Tables[0].Rows)
						{
							j = ixj+9;
							stmp.Append(" cWeb.SetCellString(3,"+ j.ToString() + ","+jsx+",''); ");
							stmp.Append(" cWeb.SetCellString(7,"+ j.ToString() + ","+jsx+",''); ");
							stmp.Append(" cWeb.SetCellString(8,"+ j.ToString() + ","+jsx+",''); ");
							stmp.Append(" cWeb.SetCellString(9,"+ j.ToString() + ","+jsx+",''); ");
							stmp.Append(" cWeb.SetCellString(10,"+ j.ToString() + ","+jsx+",''); ");
							stmp.Append(" cWeb.SetCellString(3,"+ j.ToString() + ","+jsx+",'"+ JsText(dr["kcmc"]) + "'); ");
							stmp.Append(" cWeb.SetCellString(7,"+ j.ToString() + ","+jsx+",'"+ JsText(dr["xs"]) + "'); ");
							if(dr["kcxf"].ToString()!="")
								stmp.Append(" cWeb.SetCellDouble(8,"+ j.ToString() + ","+jsx+"," + dr["kcxf"].ToString() + "); ");
							stmp.Append(" cWeb.SetCellString(9,"+ j.ToString() + ","+jsx+",'"+ JsText(dr["xxxq"]) + "'); ");
							stmp.Append(" cWeb.SetCellString(10,"+ j.ToString() + ","+jsx+",'"+ JsText(dr["cj"]) + "'); ");
							ixj = ixj + 1;
						}
						ixj=0;
						// ixj is reset so Tables[1] starts at the fixed row 21; its first row
						// lands there whatever Tables[0] held.
						foreach (DataRow dr in dsXsInfo.Tables[1].Rows)
						{
							j = ixj + 21;
							stmp.Append(" cWeb.SetCellString(3,"+ j.ToString() + ","+jsx+",''); ");
							stmp.Append(" cWeb.SetCellString(7,"+ j.ToString() + ","+jsx+",''); ");
							stmp.Append(" cWeb.SetCellString(9,"+ j.ToString() + ","+jsx+",'"+ JsText(dr["xxxq"]) + "'); ");
							stmp.Append(" cWeb.SetCellString(10,"+ j.ToString() + ","+jsx+",'"+ JsText(dr["cj"]) + "'); ");
							stmp.Append(" cWeb.SetCellString(3,"+ j.ToString() + ","+jsx+",'"+ JsText(dr["kcmc"]) + "'); ");
							stmp.Append(" cWeb.SetCellString(7,"+ j.ToString() + ","+jsx+",'"+ JsText(dr["xs"]) + "'); ");
							if(dr["kcxf"].ToString()!="")
								stmp.Append(" cWeb.SetCellDouble(8,"+ j.ToString() + ","+jsx+"," + dr["kcxf"].ToString() + "); ");
							stmp.Append(" cWeb.SetCellString(9,"+ j.ToString() + ","+jsx+",'"+ JsText(dr["xxxq"]) + "'); ");
							stmp.Append(" cWeb.SetCellString(10,"+ j.ToString() + ","+jsx+",'"+ JsText(dr["cj"]) + "'); ");
							ixj = ixj + 1;
						}
						stmp.Append(" cWeb.SetCellString(5,36,"+jsx+",''); ");	
						stmp.Append(" cWeb.SetCellString(9,36,"+jsx+",''); ");	
						// Total credits for the plan matching nj, zydm, xsfl and yxsh; the first
						// match goes to (5,36), which is blank when there is none.
						DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
							"select isnull(zxf,0) zxf  from py_pyfa_m where nd=@nj and zydm=@zydm" +
							" and xsfl=@xsfl and yxsh=@yxsh",
							new SqlParameter[]{
								new SqlParameter("@nj", xjjget.nj ?? ""),
								new SqlParameter("@zydm", xjjget.zydm ?? ""),
								new SqlParameter("@xsfl", xjjget.xsfl ?? ""),
								new SqlParameter("@yxsh", xjjget.yxsh ?? "")}).Tables[0];                                                                                         
						if(dt.Rows.Count>0)
							stmp.Append(" cWeb.SetCellString(5,36,"+jsx+",'"+ JsText(dt.Rows[0]["zxf"]) +"'); ");	
						else
							stmp.Append(" cWeb.SetCellString(5,36,"+jsx+",''); ");	
						// yxzxf comes from row 0 of Tables[2], so that row must exist; empty text
						// prints blank.
						if(dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString()=="")	
							stmp.Append(" cWeb.SetCellString(9,36,"+jsx+",''); ");
						else
							stmp.Append(" cWeb.SetCellString(9,36,"+jsx+",'"+ JsText(dsXsInfo.Tables[2].Rows[0]["yxzxf"]) +"'); ");
					}
				}
			}
			// The sheet option and the preview are appended once per block, after all of its
			// sheets are filled.
			stmp.Append("cWeb.PrintSetSheetOpt(3);");			
			stmp.Append("cWeb.PrintPreview(0,0);");	
			}
			// Runs only after every block is built; a later load without a new id list returns
			// early.
			Session.Remove("ssscjdprintid");
		}

		
	    /// <summary>
	    /// Collects the script for this request and starts empty on each new page object.
	    /// </summary>
	    protected System.Text.StringBuilder stmp = new System.Text.StringBuilder();

		private static string JsText(object value)
		{
			string s = value == null ? "" : value.ToString();
			StringBuilder sb = new StringBuilder(s.Length);
			foreach (char c in s)
			{
				if (c < 0x20 || c == '\'' || c == '"' || c == '\\' || c == '<' || c == '>' || c == '&' || c == '\u2028' || c == '\u2029')
					sb.Append("\\u").Append(((int)c).ToString("x4"));
				else
					sb.Append(c);
			}
			return sb.ToString();
		}
	
		/// <summary>
		/// Hooks Page_Load to the Load event before base.OnInit runs.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
	
	}
}
