/*
 * Lists a student's pending activity records, chosen by the xh query value, in a grid and offers a
 * way back. On first load BindData runs the query from BuildSQL and binds the result. ItemCreated
 * adds hover colours to each data row and a confirm prompt to each row's LinkButton1. LinkButton2
 * leaves for one of two list pages, chosen by the rule query value.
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
	/// ActivityContentReview 的摘要说明。
	/// </summary>
    public class ActivityContentReview : PageBase
    {
        protected System.Web.UI.WebControls.LinkButton LinkButton2;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.DataGrid dgData;
    
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            if(!Page.IsPostBack )
            {
                BindData();		
            
            }
        }
        
        private void BindData()
        {

            DataTable dt=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0];
            dgData.DataSource = dt.DefaultView ;
            try
            {
                dgData.DataBind();
            }
            catch
            {
                // DataBind throws when CurrentPageIndex is past the last page. For example, index
                // 4 with only 3 pages moves to PageCount - 1, here 2, and the bind is retried.
                dgData.CurrentPageIndex = dgData.PageCount -1 ; 
                dgData.DataBind();
            }
         
        }    
      
    
        public string BuildSQL()
        {
            string strSql="";

            // Only rows whose status is null or 0 are listed, and sj is cut to the first ten
            // characters of style 120, its year-month-day part. xh must be in the query string,
            // since ToString is called on it. Its single quotes are doubled to keep it inside the
            // SQL literal.
            strSql=strSql+" select id,xh,xm=(select xm from xj where xh=a.xh),convert(varchar(10),sj,120) sj,xshdnr,cjry,xshdlx,zjr from py_xscjxshddjb a"+
                " where isnull(a.status,0)='0' and a.xh='"+Request.QueryString["xh"].ToString().Replace("'", "''")+"'";
           

            return strSql;
           
           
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
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.LinkButton2.Click += new System.EventHandler(this.LinkButton2_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Header, footer and pager items have ItemIndex -1, so only data rows get the hover
            // colours.
            if ( e.Item.ItemIndex >= 0 )
            {
                e.Item.Attributes.Add( "onMouseOver", "javascript:this.bgColor='#C7F8AE';" ) ;
                e.Item.Attributes.Add( "onMouseOut", "javascript:this.bgColor='#ffffff';" ) ;
		
            }
            System.Web.UI.WebControls.LinkButton  lbtn = (System.Web.UI.WebControls.LinkButton)e.Item.FindControl("LinkButton1");
            if(lbtn!=null) 
            {
                
                // Returning false from confirm cancels the postback when the user declines.
                lbtn.Attributes.Add("onclick","return confirm('是否确定审核通过，确定吗？')");
            }
        }

        private void LinkButton2_Click(object sender, System.EventArgs e)
        {
            // Only the exact value system leads to xsbglist.aspx; any other value or none leads to
            // xsbglist_dssh.aspx. Passing true ends the current response.
            if (ts.IsNull(Request.QueryString["rule"], "").ToString() == "system")
            {
                Response.Redirect("xsbglist.aspx", true);
            }
            else
            {
                Response.Redirect("xsbglist_dssh.aspx", true);
            }
        }
    }
}
