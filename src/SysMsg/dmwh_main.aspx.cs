/*
 * Code-behind for a frame page whose Load handler does nothing. Its one handler opens the generic
 * dmwh.aspx maintenance page for the admission-method code table.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;

namespace Gmis.SysMsg
{
  public class dmwh_main : System.Web.UI.Page
  {


    protected System.Web.UI.WebControls.Label lblRightID;
    protected System.Web.UI.WebControls.HyperLink lnkExit;
    protected System.Web.UI.HtmlControls.HtmlGenericControl leftFrame;
 
    private void Page_Load(object sender, System.EventArgs e)
    {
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

    private void Button1_Click(object sender, System.EventArgs e)
    {
      // The query string names the code column, the text column, the table and the title that
      // dmwh.aspx is given to maintain.
      Response.Redirect("dmwh.aspx?field1=rxfsm&field2=rxfs&Table=dm_rxfs&Title=入学方式码维护");
    }

  }
}
