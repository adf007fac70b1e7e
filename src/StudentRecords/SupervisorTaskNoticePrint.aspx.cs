/*
 * Builds, in ScriptBuilder, a client script that drives cWeb once for each comma-separated id in
 * the session key "dsrwlistprintsid". For each id the script opens the dsrwtzs.cll template, fills
 * three cells from the matching xj row, print-previews it and closes the file. The key is removed
 * here, so a second load of the page returns before anything beyond nothing is appended to
 * ScriptBuilder.
 */
using System;
using System.Text;
using System.Data.SqlClient;
namespace Gmis.StudentRecords
{
	/// <summary>
	///SupervisorTaskNoticePrint 的摘要说明。
	/// </summary>
    public class SupervisorTaskNoticePrint :  Nsoft.Common.PageBase
	{
        #region       定义元素
        protected   System.Text.StringBuilder ScriptBuilder=new StringBuilder();
        #endregion
        #region       页面载入
        private void Page_Load(object sender, System.EventArgs e)
        {
            // With no ids in the session, nothing is appended, not even the Login call.
            if(Session["dsrwlistprintsid"]==null)
                return;
            string sid=Session["dsrwlistprintsid"].ToString();
            // A value such as "a,b" gives two loop passes, and each pass adds its own open,
            // preview and close calls.
            string[] aryID=sid.Split(new char[]{','});
            System.Data.DataTable dt=new System.Data.DataTable ();
            string sql="";
            ScriptBuilder.Append( "  cWeb.Login( '示例报表用户','','YOUR_LICENSE_ID','YOUR_LICENSE_KEY');");
            for (int j=0;j<aryID .Length;j++)
            {
                sql="select xh,nj,xm,dsxm=(select dsxm from xk_dsxx where dsbh=xj.dsbh) from xj where xh=@xh";
                dt=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), System.Data.
                CommandType.Text,sql,new SqlParameter[]{new SqlParameter("@xh",aryID[j])}).Tables [0];
            
                ScriptBuilder.Append("cWeb.OpenFile('"+UrlBase +"/celltemplate/dsrwtzs.cll','');");
                // When no row matches the id, the template is still opened and previewed, just
                // with its cells left unfilled.
                if(dt.Rows.Count>0)
                {
                    ScriptBuilder.Append( " cWeb.SetCellString(2,2,0,'"+JsEscape(dt.Rows[0]["dsxm"])+"'); ");
                    ScriptBuilder.Append( " cWeb.SetCellString(2,4,0,'"+JsEscape(dt.Rows[0]["nj"])+"'); ");
                    ScriptBuilder.Append( " cWeb.SetCellString(6,4,0,'"+JsEscape(dt.Rows[0]["xm"])+"'); ");
                }
                ScriptBuilder.Append("cWeb.PrintPreview(0,0);");
                // aryID already holds every id, so removing the key during the first pass does not
                // affect the later passes.
                Session.Remove("dsrwlistprintsid");

                ScriptBuilder.Append("cWeb.CloseFile();");
            }
        }
        #endregion

        /// <summary>
        /// Convert.ToString turns null or DBNull into an empty string. JavaScriptStringEncode
        /// escapes quotes and backslashes, so the value stays inside the single-quoted script
        /// literal.
        /// </summary>
        private static string JsEscape(object v)
        {
            return System.Web.HttpUtility.JavaScriptStringEncode(Convert.ToString(v));
        }

        #region       事件定义
        protected override void OnInit(EventArgs e)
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
