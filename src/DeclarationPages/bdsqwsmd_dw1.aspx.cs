/*
 * Builds in stmp a client-side script that opens the dswsjsh.cll template once for each unit code
 * in Session["bdsqwsmdPrint"]. For each unit it fills in the name and the psf and glf amounts,
 * then calls print preview. The session key is removed at the end of the load, so a reload finds
 * it null and stmp stays empty.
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

    public partial class bdsqwsmd_dw1 : Nsoft.Common.PageBase
    {
        protected System.Text.StringBuilder stmp = new StringBuilder();
        private void Page_Load(object sender, System.EventArgs e)
        {   
            if (Session["bdsqwsmdPrint"]==null)
                return;
            string[] iValue = Session["bdsqwsmdPrint"].ToString().Split(',');        
            stmp.Append("  cWeb.Login( 'REPORT_LICENSEE','','SERIAL_NUMBER','LICENSE_KEY');");
            for (int i=0;i<iValue.Length;i++) 
            {
                string dwmc=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select dwmc from xk_wsdwjbxx where dwdm='"+iValue[i].ToString().Replace("'","''")+"' and dwbz='1'"),"").ToString();
                // psf and glf are computed separately as the unit's xw_bsdswsjlb row count times
                // psfbz and times glfbz. For example, 4 rows with psfbz 100 and glfbz 20 give psf
                // 400 and glf 80, and cell (4,36) later gets their sum, 480.
                string strsql="select a.wsdwdm,count(sqid)*(select psfbz from xk_wsdwjbxx where dwbz='1' and dwdm=a.wsdwdm) psf,";
                double psf=0;
                strsql=strsql+" count(sqid)*(select glfbz from xk_wsdwjbxx where dwbz='1' and dwdm=a.wsdwdm) glf from xw_bsdswsjlb a where a.wsdwdm='"+iValue[i].Replace("'","''")+"'";
                strsql+=" group by a.wsdwdm";
                DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strsql).Tables[0];
                stmp.Append("cWeb.OpenFile('"+UrlBase+"/celltemplate/dswsjsh.cll','');");
                stmp.Append(" cWeb.SetCellString(2,2,0,'"+JsString(dwmc)+"'); ");
                // When the unit has no rows, only its name is filled in before the preview call.
                if (dt.Rows.Count>0)
                {
                    stmp.Append(" cWeb.SetCellString(7,35,0,'"+dt.Rows[0]["psf"].ToString()+"'); ");
                    stmp.Append(" cWeb.SetCellString(9,35,0,'"+dt.Rows[0]["glf"].ToString()+"'); ");
                    psf=double.Parse(dt.Rows[0]["psf"].ToString())+double.Parse(dt.Rows[0]["glf"].ToString());
                    stmp.Append(" cWeb.SetCellDouble(4,36,0,'"+psf+"'); ");
                }
                stmp.Append("cWeb.PrintPreview(0,0);");
            }
            Session.Remove("bdsqwsmdPrint");
        }

        /// <summary>
        /// Escapes a value for a single-quoted JavaScript literal, and null gives an empty string.
        /// Backslash is replaced first so later escapes are not doubled. &lt; and &gt; become \x3c
        /// and \x3e so the text cannot end a script block. U+2028 and U+2029 are escaped because
        /// JavaScript treats them as line terminators inside string literals.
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
