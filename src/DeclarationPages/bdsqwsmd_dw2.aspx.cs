/*
 * Builds in stmp a client-side script that, for each unit code in Session["bdsqwsmdPrint"], opens
 * the bdwsfdw.cll template and writes the unit name. It then adds one line per person linked to
 * the unit and calls print preview. The session key is removed afterwards, so a reload produces no
 * script.
 */
namespace Gmis.DeclarationPages
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI;
    using GmisData;
    using Nsoft.Common;
    using System.Text;

    public partial class bdsqwsmd_dw2 : Nsoft.Common.PageBase
    {
        protected System.Text.StringBuilder stmp = new StringBuilder();
        private void Page_Load(object sender, System.EventArgs e)
        {   
            if (Session["bdsqwsmdPrint"]==null)
                return;
            string[] iValue = Session["bdsqwsmdPrint"].ToString().Split(',');                    
            int iCount=0; 
            int iCount1;
            int k=0;
            stmp.Append("  cWeb.Login( 'REPORT_LICENSEE','','SERIAL_NUMBER','LICENSE_KEY');");
            for (int i=0;i<iValue.Length;i++) 
            {
                string dwmc=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select dwmc from xk_wsdwjbxx where dwdm='"+iValue[i].ToString().Replace("'","''")+"' and dwbz='1'"),"").ToString();
                // People are the xk_bsdssqb_jbxx rows whose userid appears as sqid in the unit's
                // xw_bsdswsjlb rows.
                string strSQL="select xm,sqxkzymc from xk_bsdssqb_jbxx where userid in(select sqid from xw_bsdswsjlb where wsdwdm='"+iValue[i].Replace("'","''")+"')";
                DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSQL).Tables[0];
                stmp.Append("cWeb.OpenFile('"+UrlBase+"/celltemplate/bdwsfdw.cll','');");
                stmp.Append(" cWeb.SetCellString(3,3,0,'"+JsString(dwmc)+"'); ");
                // iCount1 restarts for each unit, so every template fills rows from 6 downward. k
                // is never reset and keeps numbering across units. A first unit with 3 people gets
                // 1–3 on rows 6–8, and a second unit with 2 people gets 4–5 on rows 6–7.
                iCount1=0;
                foreach (DataRow dtrow in dt.Rows)
                {
                    iCount=iCount1+6;
                    k=k+1;
                    // Column 2 holds the running number, column 3 holds xm and column 6 holds
                    // sqxkzymc.
                    stmp.Append(" cWeb.SetCellString(2,"+iCount+",0,'"+k+"'); ");
                    stmp.Append(" cWeb.SetCellString(3,"+iCount+",0,'"+JsString(dtrow["xm"].ToString())+"'); ");
                    stmp.Append(" cWeb.SetCellString(6,"+iCount+",0,'"+JsString(dtrow["sqxkzymc"].ToString())+"'); ");
                    iCount1=iCount1+1;
                }
                stmp.Append("cWeb.PrintPreview(0,0);");
            }
            Session.Remove("bdsqwsmdPrint");
        }

        /// <summary>
        /// Escapes text the same way as bdsqwsmd_dw1's JsString, for values placed inside
        /// single-quoted script strings.
        /// </summary>
        private static string JsString(string value)
        {
            if (value == null) return "";
            return value.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\"", "\\\"")
                .Replace("\r", "\\r").Replace("\n", "\\n").Replace("<", "\\x3c").Replace(">", "\\x3e")
                .Replace("\u2028", "\\u2028").Replace("\u2029", "\\u2029");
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
        ///		设计器支持所需的方法 - 不要使用代码编辑器修改
        ///		此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {    
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
    }
}
