/*
 * Builds, in ScriptBuffer, one client script that drives a `cWeb` object to fill transcript sheets
 * from a cell template and then preview them for printing. Page_Load reads comma-separated IDs
 * from the session and handles them in batches of 250: full batches in the first loop, the
 * remainder in the second. For each batch the script opens the template and makes one sheet per
 * ID. For each ID it writes header cells from GetDetails and grade rows from the three tables of
 * p_xscjcx_proc. JsString escapes each database value placed inside a quoted script string, and
 * the session key is removed at the end.
 */
namespace Gmis.Grades {
  using System;
  using System.Data;
  using System.Web;
  using System.Web.UI.WebControls;
  using System.Web.UI.HtmlControls;
  using System.Data.SqlClient;
  using GmisData;
  using LogicLayer;
  using System.Text;
  using Belbedor.Common;
  public class TranscriptPrintPage3 : Belbedor.Common.PageBase
  {
    #region Web 窗体设计器生成的代码
    /// <summary>
    /// Script text in emission order; the browser side runs the calls in this order, so sheet
    /// setup, cell writes and print calls must be appended in sequence.
    /// </summary>
    protected System.Text.StringBuilder ScriptBuffer = new StringBuilder();
    /// <summary>
    /// Reassigned for every ID. Tables[0] and Tables[1] each supply one sheet row per data row, and
    /// row 0 of Tables[2] supplies the two totals on row 40.
    /// </summary>
    protected System.Data.DataSet dsXsInfo;
    /// <summary>
    /// InitializeComponent attaches Page_Load to Load before base.OnInit runs, so the handler is in
    /// place for this request's Load phase.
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
    #endregion

    /// <summary>
    /// Turns any value into text for use between single quotes in the script; Convert.ToString
    /// yields an empty string for null and for DBNull.Value, so missing columns become ''.
    /// </summary>
    private static string JsString(object value)
    {
      string text = Convert.ToString(value);
      StringBuilder sb = new StringBuilder(text.Length);
      foreach (char c in text)
      {
        if (c == '\\' || c == '\'' || c == '"' || c == '<' || c == '>' || c == '&' || c < ' ' || c == '\u2028' || c == '\u2029')
          sb.AppendFormat("\\u{0:x4}", (int)c);
        else
          sb.Append(c);
      }
      return sb.ToString();
    }

    /// <summary>
    /// Builds the whole script in one pass; the page produces no script if the session key is
    /// absent.
    /// </summary>
    private void Page_Load(object sender, System.EventArgs e)
    {
      int mm,nn;
      int j = 0;
      // i indexes kk across both loops, s is the sheet index within the current batch, n is the
      // sheet row being written, and m is the size of the final partial batch.
      int i,m,s,n=0,mmm,b;
      xjDetails details;
      Student2 ss = new Student2();
      CultivationMajor zy = new CultivationMajor();
      string ll;
      string[] kk;
      // Holds comma-separated student numbers. A missing session key leaves the page empty, and
      // an empty string splits into one empty entry, which still gets a sheet.
      if(this.Session["tdxlsxscjdprintid"]==null) return;
      ll = this.Session["tdxlsxscjdprintid"].ToString();
      kk = ll.Split(',');
      // Login is emitted once, before every OpenFile of every batch.
      ScriptBuffer.Append("  cWeb.Login( '示例报表系统','','SERIAL_PLACEHOLDER','KEY_PLACEHOLDER');");
      DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from syspara").Tables[0];

      // Splits the ID count into full batches of 250 and a remainder. With 600 IDs, j is 2 and m
      // is 100: the first loop covers indices 0 to 499 and the second covers 500 to 599.
      j=kk.Length/250;
      m=kk.Length%250;
      if(j>0)
      {
        // The bound j*250 keeps the remainder out of this loop, so no index is handled twice.
        for(i=0;i<j*250;i++)
        {
          // At the start of each batch the template is reopened. InsertSheet is given 249, and
          // CopySheet copies sheet 0 for indices 1 through 249, one for each further value of s in
          // the batch.
          if(i%250==0)
          {
            ScriptBuffer.Append("cWeb.OpenFile('../celltemplate/cjd_ss_tdxls.cll','');");     
            nn=249;
            ScriptBuffer.Append("cWeb.InsertSheet(1,"+nn+");");
            for(mm=1;mm<250;mm++)
              ScriptBuffer.Append("cWeb.CopySheet("+mm+",0);");   
          }
          // Sheet index inside the batch; for example, i of 251 gives s of 1 in the second batch.
          s=i%250; 
          // An empty entry from the split is still passed to GetDetails and the procedure.
          details=ss.GetDetails(kk[i]);
          System.Data.SqlClient.SqlParameter[] scps8 = new System.Data.SqlClient.SqlParameter[2];
          scps8[0]=new System.Data.SqlClient.SqlParameter("@xh",System.Data.SqlDbType.NVarChar);
          scps8[1]=new System.Data.SqlClient.SqlParameter("@lb",System.Data.SqlDbType.NVarChar);
          scps8[0].Value=kk[i].ToString();
          // The @lb argument depends on the school code in syspara. It is "1" only for code 10273.
          // The remainder branch below applies the same rule.
          if(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select isnull(xxdm,0) from syspara ").ToString() == "10273")
            scps8[1].Value="1";
          else
            scps8[1].Value="0";                                                       
          // The three tables returned here are only read inside the condition below; for other IDs
          // the sheet keeps the unfilled template copy.
          dsXsInfo=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_xscjcx_proc",scps8);  

          // Cells are written only when xsfl is "30" and xslb, compared case-insensitively, is not
          // "D".
          if(details.xsfl=="30" && details.xslb.ToUpper()!= "D")
          { 
            // Each cell is first set to '' and then to its value, so a value that is skipped or
            // fails leaves the cell blank. The title variant depends on whether the tdxlscjddylb
            // session value equals 答辩.
            ScriptBuffer.Append(" cWeb.SetCellString(2,2,"+s+",''); ");
            if (PageBase.ts.IsNull(this.Session["tdxlscjddylb"], "").ToString() == "答辩" )
              ScriptBuffer.Append(" cWeb.SetCellString(2,2,"+s+",'"+System.Configuration.ConfigurationSettings.AppSettings["ApplicationTitle"]+"同等学力研究生成绩单（答辩）'); ");
            else
              ScriptBuffer.Append(" cWeb.SetCellString(2,2,"+s+",'"+System.Configuration.ConfigurationSettings.AppSettings["ApplicationTitle"]+"同等学力研究生成绩单'); ");
            ScriptBuffer.Append(" cWeb.SetCellString(3,4,"+s+",''); ");
            ScriptBuffer.Append(" cWeb.SetCellString(7,4,"+s+",''); ");
            ScriptBuffer.Append(" cWeb.SetCellString(10,4,"+s+",''); ");
            ScriptBuffer.Append(" cWeb.SetCellString(16,4,"+s+",''); ");
            ScriptBuffer.Append(" cWeb.SetCellString(3,5,"+s+",''); ");
            ScriptBuffer.Append(" cWeb.SetCellString(8,5,"+s+",''); ");
            
            ScriptBuffer.Append(" cWeb.SetCellString(3,4,"+s+",'"+JsString(details.xh)+"'); ");
            ScriptBuffer.Append(" cWeb.SetCellString(7,4,"+s+",'"+JsString(details.xm)+"'); ");
            ScriptBuffer.Append(" cWeb.SetCellString(10,4,"+s+",'"+JsString(details.xb)+"'); ");			
            ScriptBuffer.Append(" cWeb.SetCellString(16,4,"+s+",'"+JsString(details.xz)+"年'); ");
            ScriptBuffer.Append(" cWeb.SetCellString(3,5,"+s+",'"+JsString(LogicLayer.CommonData.GetYx(details.yxsh))+"'); ");
            ScriptBuffer.Append(" cWeb.SetCellString(8,5,"+s+",'"+JsString(LogicLayer.CommonData.GetZy(details.zydm))+"'); ");
            // If DateTime.Parse throws, the catch leaves the cell cleared by the line before.
            // Otherwise the cell shows the year and the two-digit month with the 年 and 月
            // characters.
            try
            {
              ScriptBuffer.Append(" cWeb.SetCellString(5,6,"+s+",''); ");
              ScriptBuffer.Append(" cWeb.SetCellString(5,6,"+s+",'"+DateTime.Parse(details.rxrq).ToString("yyyy年MM月")+"'); ");
            }
            catch{}
            ScriptBuffer.Append(" cWeb.SetCellString(9,6,"+s+",''); ");
            // The query is parameterised; a null dsbh is sent as DBNull.Value.
            ScriptBuffer.Append(" cWeb.SetCellString(9,6,"+s+",'"+JsString(PageBase.ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select dsxm from xk_dsxx where dsbh=@dsbh",new SqlParameter("@dsbh",(object)details.dsbh ?? DBNull.Value)),""))+"'); ");

            // Rows of Tables[0] go to sheet rows 8, 9 and so on (row 8+mm). After the loop, n
            // holds the last row written, or 0 if the table was empty.
            for(mm=0,b=0,n=0;mm<dsXsInfo.Tables[0].Rows.Count;mm++)
            {
              n=8+mm;
              ScriptBuffer.Append(" cWeb.SetCellString(3,"+n.ToString()+","+s+",''); ");
              ScriptBuffer.Append(" cWeb.SetCellString(7,"+n.ToString()+","+s+",''); ");
              ScriptBuffer.Append(" cWeb.SetCellString(9,"+n.ToString()+","+s+",''); ");
              ScriptBuffer.Append(" cWeb.SetCellString(10,"+n.ToString()+","+s+",''); ");
              ScriptBuffer.Append(" cWeb.SetCellString(3,"+n.ToString()+","+s+",'"+JsString(dsXsInfo.Tables[0].Rows[mm]["kcmc"])+"'); ");
              ScriptBuffer.Append(" cWeb.SetCellString(7,"+n.ToString()+","+s+",'"+JsString(dsXsInfo.Tables[0].Rows[mm]["xs"])+"'); ");
              // Credit goes in raw, not quoted, so the column must render as a script number. A
              // null value is skipped.
              if(dsXsInfo.Tables[0].Rows[mm]["kcxf"].ToString()!="")
                ScriptBuffer.Append(" cWeb.SetCellDouble(8,"+n.ToString()+","+s+","+dsXsInfo.Tables[0].Rows[mm]["kcxf"].ToString()+"); ");
              ScriptBuffer.Append(" cWeb.SetCellString(9,"+n.ToString()+","+s+",'"+JsString(dsXsInfo.Tables[0].Rows[mm]["xxxq"])+"'); ");
              ScriptBuffer.Append(" cWeb.SetCellString(10,"+n.ToString()+","+s+",'"+JsString(dsXsInfo.Tables[0].Rows[mm]["cj"])+"'); ");

              // Column 11 is filled only for school codes 10273 and 10344; xxdm is read again from
              // syspara for every row.
              if(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select isnull(xxdm,0) from syspara ").ToString() == "10273")
                ScriptBuffer.Append(" cWeb.SetCellString(11,"+n.ToString()+","+s+",'"+JsString(dsXsInfo.Tables[0].Rows[mm]["cjsx"])+"'); ");
              if(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select isnull(xxdm,0) from syspara ").ToString() == "10344")
                ScriptBuffer.Append(" cWeb.SetCellString(11,"+n.ToString()+","+s+",'"+JsString(dsXsInfo.Tables[0].Rows[mm]["cjsx"])+"'); ");	   

              b=b+1;		  
            }
            // The first hidden row is four past the last row written. With 3 rows the last is 10,
            // so rows from 14 to 23 are hidden; an empty table gives 12, the same as a single row.
            if(n==0)
            {
              n=8;
              n=n+4;
            }
            else
              n=n+4;

            // SetRowHidden acts on the current sheet, so this student's sheet is made current first.
            ScriptBuffer.Append(" cWeb.SetCurSheet("+s+");");
            // The hide call carries no sheet argument, so it depends on the SetCurSheet just
            // before it. The second hide for this student relies on the same current sheet.
            ScriptBuffer.Append(" cWeb.SetRowHidden("+n.ToString()+",23);");
            // Rows of Tables[1] start at sheet row 24, with b counting them. Columns 9 and 10 are
            // written directly rather than cleared first, then written again below with the same
            // values.
            for(mm=0,b=0,n=0;mm<dsXsInfo.Tables[1].Rows.Count;mm++)
            {
              n=b+24;
              ScriptBuffer.Append(" cWeb.SetCellString(3,"+n.ToString()+","+s+",''); ");
              ScriptBuffer.Append(" cWeb.SetCellString(7,"+n.ToString()+","+s+",''); ");
              ScriptBuffer.Append(" cWeb.SetCellString(9,"+n.ToString()+","+s+",'"+JsString(dsXsInfo.Tables[1].Rows[mm]["xxxq"])+"'); ");
              ScriptBuffer.Append(" cWeb.SetCellString(10,"+n.ToString()+","+s+",'"+JsString(dsXsInfo.Tables[1].Rows[mm]["cj"])+"'); ");

              ScriptBuffer.Append(" cWeb.SetCellString(3,"+n.ToString()+","+s+",'"+JsString(dsXsInfo.Tables[1].Rows[mm]["kcmc"])+"'); ");				
              ScriptBuffer.Append(" cWeb.SetCellString(7,"+n.ToString()+","+s+",'"+JsString(dsXsInfo.Tables[1].Rows[mm]["xs"])+"'); ");
              if(dsXsInfo.Tables[1].Rows[mm]["kcxf"].ToString()!="")
                ScriptBuffer.Append(" cWeb.SetCellDouble(8,"+n.ToString()+","+s+","+dsXsInfo.Tables[1].Rows[mm]["kcxf"].ToString()+"); ");
              ScriptBuffer.Append(" cWeb.SetCellString(9,"+n.ToString()+","+s+",'"+JsString(dsXsInfo.Tables[1].Rows[mm]["xxxq"])+"'); ");
              ScriptBuffer.Append(" cWeb.SetCellString(10,"+n.ToString()+","+s+",'"+JsString(dsXsInfo.Tables[1].Rows[mm]["cj"])+"'); ");

              if(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select isnull(xxdm,0) from syspara ").ToString() == "10273")
                ScriptBuffer.Append(" cWeb.SetCellString(11,"+n.ToString()+","+s+",'"+JsString(dsXsInfo.Tables[1].Rows[mm]["cjsx"])+"'); ");
              if(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select isnull(xxdm,0) from syspara ").ToString() == "10344")
                ScriptBuffer.Append(" cWeb.SetCellString(11,"+n.ToString()+","+s+",'"+JsString(dsXsInfo.Tables[1].Rows[mm]["cjsx"])+"'); ");
              b=b+1;
            }
            // The same rule as for the first table: two rows end at 25 and hiding starts at 29,
            // while an empty table gives 28. The upper bound is 39, just above the totals row.
            if(n==0)
            {
              n=24;
              n=n+4;
            }
            else
              n=n+4;
            ScriptBuffer.Append(" cWeb.SetRowHidden("+n.ToString()+",39);");
            ScriptBuffer.Append(" cWeb.SetCellString(5,40,"+s+",''); ");
            // Tables[2] must hold at least one row here; only its first row is read.
            ScriptBuffer.Append(" cWeb.SetCellString(5,40,"+s+",'"+JsString(dsXsInfo.Tables[2].Rows[0]["yxxwxf"])+"'); ");

            ScriptBuffer.Append(" cWeb.SetCellString(9,40,"+s+",''); ");
            ScriptBuffer.Append(" cWeb.SetCellString(9,40,"+s+",'"+JsString(dsXsInfo.Tables[2].Rows[0]["yxzxf"])+"'); ");			
          }
          // Closes each full batch after its 250th ID (i of 249, 499, and so on), so the print
          // calls precede the next batch's OpenFile.
          if((i+1)%250==0)
          {
            ScriptBuffer.Append("cWeb.PrintSetSheetOpt(3);");
            ScriptBuffer.Append("cWeb.PrintPreview(0,0);");   
          }    
        }
      }

      // The remainder batch gets exactly m sheets. When m is 1, InsertSheet receives 0 and no
      // CopySheet is emitted.
      if(m>0)
      {
        ScriptBuffer.Append("cWeb.OpenFile('../celltemplate/cjd_ss_tdxls.cll','');");     
        nn=m-1;
        ScriptBuffer.Append("cWeb.InsertSheet(1,"+nn+");");
        for( mm=1;mm<m;mm++)
          ScriptBuffer.Append("cWeb.CopySheet("+mm+",0);");
        // i continues from j*250, so s here equals i-j*250 and runs from 0 to m-1, matching the
        // sheets just made.
        for(i=j*250;i<kk.Length;i++)
        { 
          s=i%250; 
          details=ss.GetDetails(kk[i]);
          System.Data.SqlClient.SqlParameter[] scps8 = new System.Data.SqlClient.SqlParameter[2];
          scps8[0]=new System.Data.SqlClient.SqlParameter("@xh",System.Data.SqlDbType.NVarChar);
          scps8[1]=new System.Data.SqlClient.SqlParameter("@lb",System.Data.SqlDbType.NVarChar);
          scps8[0].Value=kk[i].ToString();
          if(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select isnull(xxdm,0) from syspara ").ToString() == "10273")
            scps8[1].Value="1";
          else
            scps8[1].Value="0";                                                       
          dsXsInfo=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_xscjcx_proc",scps8);  

          if(details.xsfl=="30" && details.xslb.ToUpper()!= "D")
          {
            ScriptBuffer.Append(" cWeb.SetCellString(2,2,"+s+",''); ");
            if (PageBase.ts.IsNull(this.Session["tdxlscjddylb"], "").ToString() == "答辩" )
              ScriptBuffer.Append(" cWeb.SetCellString(2,2,"+s+",'"+System.Configuration.ConfigurationSettings.AppSettings["ApplicationTitle"]+"同等学力研究生成绩单（答辩）'); ");
            else
              ScriptBuffer.Append(" cWeb.SetCellString(2,2,"+s+",'"+System.Configuration.ConfigurationSettings.AppSettings["ApplicationTitle"]+"同等学力研究生成绩单'); ");
            ScriptBuffer.Append(" cWeb.SetCellString(3,4,"+s+",''); ");
            ScriptBuffer.Append(" cWeb.SetCellString(7,4,"+s+",''); ");
            ScriptBuffer.Append(" cWeb.SetCellString(10,4,"+s+",''); ");
            ScriptBuffer.Append(" cWeb.SetCellString(16,4,"+s+",''); ");
            ScriptBuffer.Append(" cWeb.SetCellString(3,5,"+s+",''); ");
            ScriptBuffer.Append(" cWeb.SetCellString(8,5,"+s+",''); ");

            ScriptBuffer.Append(" cWeb.SetCellString(3,4,"+s+",'"+JsString(details.xh)+"'); ");
            ScriptBuffer.Append(" cWeb.SetCellString(7,4,"+s+",'"+JsString(details.xm)+"'); ");
            ScriptBuffer.Append(" cWeb.SetCellString(10,4,"+s+",'"+JsString(details.xb)+"'); ");
            ScriptBuffer.Append(" cWeb.SetCellString(16,4,"+s+",'"+JsString(details.xz)+"年'); ");
            ScriptBuffer.Append(" cWeb.SetCellString(3,5,"+s+",'"+JsString(LogicLayer.CommonData.GetYx(details.yxsh))+"'); ");
            ScriptBuffer.Append(" cWeb.SetCellString(8,5,"+s+",'"+JsString(LogicLayer.CommonData.GetZy(details.zydm))+"'); ");
            try
            {
              ScriptBuffer.Append(" cWeb.SetCellString(5,6,"+s+",''); ");
              ScriptBuffer.Append(" cWeb.SetCellString(5,6,"+s+",'"+DateTime.Parse(details.rxrq).ToString("yyyy年MM月")+"'); ");	
            }
            catch{}
            ScriptBuffer.Append(" cWeb.SetCellString(9,6,"+s+",''); ");
            ScriptBuffer.Append(" cWeb.SetCellString(9,6,"+s+",'"+JsString(PageBase.ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select dsxm from xk_dsxx where dsbh=@dsbh",new SqlParameter("@dsbh",(object)details.dsbh ?? DBNull.Value)),""))+"'); ");

            // The same cell layout as the first loop, with mmm as the row counter; any layout
            // change must be made in both copies.
            for(mmm=0,b=0,n=0;mmm<dsXsInfo.Tables[0].Rows.Count;mmm++)
            {
              n=8+mmm;
              ScriptBuffer.Append(" cWeb.SetCellString(3,"+n.ToString()+","+s+",''); ");
              ScriptBuffer.Append(" cWeb.SetCellString(7,"+n.ToString()+","+s+",''); ");
              ScriptBuffer.Append(" cWeb.SetCellString(9,"+n.ToString()+","+s+",''); ");
              ScriptBuffer.Append(" cWeb.SetCellString(10,"+n.ToString()+","+s+",''); ");
              ScriptBuffer.Append(" cWeb.SetCellString(3,"+n.ToString()+","+s+",'"+JsString(dsXsInfo.Tables[0].Rows[mmm]["kcmc"])+"'); ");
              ScriptBuffer.Append(" cWeb.SetCellString(7,"+n.ToString()+","+s+",'"+JsString(dsXsInfo.Tables[0].Rows[mmm]["xs"])+"'); ");		  
              if(dsXsInfo.Tables[0].Rows[mmm]["kcxf"].ToString()!="")
                ScriptBuffer.Append(" cWeb.SetCellDouble(8,"+n.ToString()+","+s+","+dsXsInfo.Tables[0].Rows[mmm]["kcxf"].ToString()+"); ");
              ScriptBuffer.Append(" cWeb.SetCellString(9,"+n.ToString()+","+s+",'"+JsString(dsXsInfo.Tables[0].Rows[mmm]["xxxq"])+"'); ");
              ScriptBuffer.Append(" cWeb.SetCellString(10,"+n.ToString()+","+s+",'"+JsString(dsXsInfo.Tables[0].Rows[mmm]["cj"])+"'); ");

              if(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select isnull(xxdm,0) from syspara ").ToString() == "10273")
                ScriptBuffer.Append(" cWeb.SetCellString(11,"+n.ToString()+","+s+",'"+JsString(dsXsInfo.Tables[0].Rows[mmm]["cjsx"])+"'); ");

              if(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select isnull(xxdm,0) from syspara ").ToString() == "10344")
                ScriptBuffer.Append(" cWeb.SetCellString(11,"+n.ToString()+","+s+",'"+JsString(dsXsInfo.Tables[0].Rows[mmm]["cjsx"])+"'); ");
              b=b+1;
            }
            // The same arithmetic as in the first loop: the first hidden row is four past the last
            // row from Tables[0], or 12 when none exist.
            if(n==0)
            {
              n=8;
              n=n+4;
            }
            else
              n=n+4;
            // This makes the current student's sheet active before both SetRowHidden calls that
            // follow.
            ScriptBuffer.Append(" cWeb.SetCurSheet("+s+");");
            ScriptBuffer.Append(" cWeb.SetRowHidden("+n.ToString()+",23);");
            for(mmm=0,b=0,n=0;mmm<dsXsInfo.Tables[1].Rows.Count;mmm++)
            {
              n=b+24;
              ScriptBuffer.Append(" cWeb.SetCellString(3,"+n.ToString()+","+s+",''); ");
              ScriptBuffer.Append(" cWeb.SetCellString(7,"+n.ToString()+","+s+",''); ");
              ScriptBuffer.Append(" cWeb.SetCellString(9,"+n.ToString()+","+s+",'"+JsString(dsXsInfo.Tables[1].Rows[mmm]["xxxq"])+"'); ");
              ScriptBuffer.Append(" cWeb.SetCellString(10,"+n.ToString()+","+s+",'"+JsString(dsXsInfo.Tables[1].Rows[mmm]["cj"])+"'); ");

              ScriptBuffer.Append(" cWeb.SetCellString(3,"+n.ToString()+","+s+",'"+JsString(dsXsInfo.Tables[1].Rows[mmm]["kcmc"])+"'); ");				
              ScriptBuffer.Append(" cWeb.SetCellString(7,"+n.ToString()+","+s+",'"+JsString(dsXsInfo.Tables[1].Rows[mmm]["xs"])+"'); ");
              if(dsXsInfo.Tables[1].Rows[mmm]["kcxf"].ToString()!="")
                ScriptBuffer.Append(" cWeb.SetCellDouble(8,"+n.ToString()+","+s+","+dsXsInfo.Tables[1].Rows[mmm]["kcxf"].ToString()+"); ");
              ScriptBuffer.Append(" cWeb.SetCellString(9,"+n.ToString()+","+s+",'"+JsString(dsXsInfo.Tables[1].Rows[mmm]["xxxq"])+"'); ");
              ScriptBuffer.Append(" cWeb.SetCellString(10,"+n.ToString()+","+s+",'"+JsString(dsXsInfo.Tables[1].Rows[mmm]["cj"])+"'); ");

              if(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select isnull(xxdm,0) from syspara ").ToString() == "10273")
                ScriptBuffer.Append(" cWeb.SetCellString(11,"+n.ToString()+","+s+",'"+JsString(dsXsInfo.Tables[1].Rows[mmm]["cjsx"])+"'); ");
              if(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select isnull(xxdm,0) from syspara ").ToString() == "10344")
                ScriptBuffer.Append(" cWeb.SetCellString(11,"+n.ToString()+","+s+",'"+JsString(dsXsInfo.Tables[1].Rows[mmm]["cjsx"])+"'); ");
              b=b+1;
            }
            // With no rows from Tables[1], hiding starts at 28; otherwise it starts four rows past
            // the last row written.
            if(n==0)
            {
              n=24;
              n=n+4;
            }
            else
              n=n+4;
            ScriptBuffer.Append(" cWeb.SetRowHidden("+n.ToString()+",39);");
            ScriptBuffer.Append(" cWeb.SetCellString(5,40,"+s+",''); ");
            ScriptBuffer.Append(" cWeb.SetCellString(5,40,"+s+",'"+JsString(dsXsInfo.Tables[2].Rows[0]["yxxwxf"])+"'); ");
            ScriptBuffer.Append(" cWeb.SetCellString(9,40,"+s+",''); ");
            ScriptBuffer.Append(" cWeb.SetCellString(9,40,"+s+",'"+JsString(dsXsInfo.Tables[2].Rows[0]["yxzxf"])+"'); ");
          }
        }
      }
      // These print calls run whatever m is. With m of 0 they come straight after the preview
      // calls of the last full batch.
      ScriptBuffer.Append("cWeb.PrintSetSheetOpt(3);");
      ScriptBuffer.Append("cWeb.PrintPreview(0,0);");       
      // Removing the key makes a repeated request return at the null check unless the key is set
      // again.
      this.Session.Remove("tdxlsxscjdprintid");
    }
  }
}
