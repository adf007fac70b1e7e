/*
 * Builds a client script that loads a cell report template, fills it with one student's report
 * record and opens a print preview. Page_Load appends each call to ScriptBuffer in order: log in,
 * open the template under PageBase.UrlBase, set cells from the py_zxsbgdjb row for the xh query
 * value, then PrintPreview. Short fields go through JsEncode and long text fields through
 * StringToAlert before being placed inside single-quoted script strings.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
namespace Gmis.Scheduling
{
	/// <summary>
	/// ReportStatusPrint 的摘要说明。
	/// </summary>
    public class ReportStatusPrint : PageBase
    {
        protected System.Text.StringBuilder ScriptBuffer = new System.Text.StringBuilder();
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            ScriptBuffer.Append("  cWeb.Login( '示例报表用户','','SERIAL_PLACEHOLDER','LICENSE_KEY_PLACEHOLDER');");
            ScriptBuffer.Append("cWeb.OpenFile('" + PageBase.UrlBase + "/celltemplate/xsbg_zxsbg.cll','');");


            string constr = GmisData.DbConfig.GetSetting();
            // xh must be in the query string, since ToString is called on it directly. The name
            // comes from xj by the same xh.
            DataTable dt = GmisData.SqlData.ExecuteDataset(constr, CommandType.Text,
             "select xm=(select xm from xj where xh='" + ts.IsNull(Request.QueryString["xh"], "").ToString().Replace("'", "''") + "')," +
             "xh,convert(varchar(10),sj,120) sj,dd,cjry,bgtm,bgnr,zdjsyj,yxyj from py_zxsbgdjb where xh='" +
             Request.QueryString["xh"].ToString().Replace("'", "''") + "'").Tables[0];
            // With no matching row, no cells are set and the empty template still goes to preview.
            if (dt.Rows.Count > 0)
            {
                ScriptBuffer.Append(" cWeb.SetCellString(3,2,0,'" + JsEncode(dt.Rows[0]["xm"].ToString()) + "'); ");
                ScriptBuffer.Append(" cWeb.SetCellString(7,2,0,'" + JsEncode(dt.Rows[0]["xh"].ToString()) + "'); ");
                ScriptBuffer.Append(" cWeb.SetCellString(3,3,0,'" + JsEncode(dt.Rows[0]["sj"].ToString()) + "'); ");
                ScriptBuffer.Append(" cWeb.SetCellString(7,3,0,'" + JsEncode(dt.Rows[0]["dd"].ToString()) + "'); ");
                ScriptBuffer.Append(" cWeb.SetCellString(3,4,0,'" + JsEncode(dt.Rows[0]["cjry"].ToString()) + "'); ");
                ScriptBuffer.Append(" cWeb.SetCellString(3,5,0,'" + JsEncode(dt.Rows[0]["bgtm"].ToString()) + "'); ");
                ScriptBuffer.Append(" cWeb.SetCellString(2,7,0,'" + this.StringToAlert(dt.Rows[0]["bgnr"].ToString()).ToString() + "'); ");
                ScriptBuffer.Append(" cWeb.SetCellString(2,16,0,'" + this.StringToAlert(dt.Rows[0]["zdjsyj"].ToString()).ToString() + "'); ");
                ScriptBuffer.Append(" cWeb.SetCellString(2,21,0,'" + this.StringToAlert(dt.Rows[0]["yxyj"].ToString()).ToString() + "'); ");
               
            }
            ScriptBuffer.Append("cWeb.PrintPreview(0,0);");
        }
        public string StringToAlert(string value)
        {
            string str;
            // Line breaks and single quotes are removed and double quotes become spaces, so the
            // text fits on one line inside a single-quoted string. For example, it's "ok" followed
            // by CR LF becomes its  ok  with spaces where the quotes were.
            str = value.Replace("\n", "");
            str = str.Replace("\r", "");
            str = str.Replace('"', ' ');
            str = str.Replace("'", "");
            return str;
        }
        private static string JsEncode(string value)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (char c in value)
            {
                if (c == '\\' || c == '\'' || c == '"' || c == '<' || c == '>' || c == '&' || c < ' ' || c == '\u2028' || c == '\u2029')
                    sb.Append("\\u" + ((int)c).ToString("x4"));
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
