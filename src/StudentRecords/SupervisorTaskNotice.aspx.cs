/*
 * Lists xj rows whose status is '1', null or empty and whose xsfl starts with '2', filtered by the
 * department and dsbh choices in SearchYxDs1. The rows appear in a DataGrid that shows 14 rows per
 * page, and an AspNetPager shows the record and page counts. BindData reruns the query text from
 * BuildSQL on the first request and on each refresh, query, paging or sort event. The page number
 * and sort are kept in the session keys "dsrwtzsdypage" and "DsRwTzsort". The print link stores
 * the checked ids in "dsrwlistprintsid" and opens SupervisorTaskNoticePrint.aspx, which reads that
 * key.
 */
namespace Gmis.StudentRecords
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///SupervisorTaskNotice 的摘要说明。
	/// </summary>
    public class SupervisorTaskNotice : Nsoft.Common.PageBase
    {
        #region       定义元素
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.WebControls.LinkButton Linkbutton1;
        protected Wuqi.Webdiyer.AspNetPager pager;
        protected SearchYxDs SearchYxDs1;
        #endregion

        #region       页面载入
        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                this.BindDrop();
                this.BindData();
            }
        }
        private void BindDrop()
        {
            SearchYxDs1.BindDrop(true);
        }

        #endregion

        #region       数据绑定
        private void BindData()
        {   
            DataView ds=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), System.Data.
                CommandType.Text,this.BuildSQL()).Tables[0].DefaultView;
            lblNum.Text="(共:"+ds.Table.Rows.Count.ToString()+"人)";
            
            // The pager and the grid both use 14 rows per page, so the pager's pages match the
            // grid's.
            pager.PageSize=14;
            pager.RecordCount =ds.Count;
            // The pager's index is one-based here and defaults to 1 when the session has no value.
            pager.CurrentPageIndex=int.Parse(ts.IsNull(Session["dsrwtzsdypage"],"1").ToString());
            pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
            // PageCount is read after RecordCount and PageSize have been set, so it reflects this
            // result; for example, 30 records at 14 per page give 3 pages.
            pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString() +"</b></font>";
            pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString() +"</b></font>";
            pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";

            // The same session value minus one gives the zero-based grid index, so a stored 1
            // shows grid page 0.
            dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["dsrwtzsdypage"],"1").ToString()) - 1;
            ds.Sort =ts.IsNull(Session["DsRwTzsort"],"").ToString();
            dgData.PageSize =14;
            dgData.DataSource =ds ;
            try {this.dgData.DataBind();}
            catch
            {
                // An out-of-range index makes DataBind throw, so the grid falls back to its last
                // page and binds again.
                this.dgData.CurrentPageIndex =this.dgData.PageCount-1;
                this.dgData.DataBind();
            }
        }
        public string BuildSQL()
        {
            string strSql="select xh,xm,xb,rxrq=convert(varchar(10),rxrq,120),"+
                "xsmc=(select xsmc from py_xs where xsbh=xj.yxsh) from xj";//查询条件定义
            //构造查询条件
            strSql+=" where (isnull(status,'1')='1' or status='') and left(xsfl,1)='2'";
            // The department and dsbh filters are added only when they are non-empty, and single
            // quotes are doubled.
            if(this .SearchYxDs1.yxValue!="")strSql+=" and yxsh='"+SearchYxDs1.yxValue.Replace("'","''")+"'";  
            if(this .SearchYxDs1.dsValue!="")strSql+=" and dsbh='"+SearchYxDs1.dsValue.Replace("'","''")+"'";  
            return strSql;
        }
        #endregion

        #region       事件定义
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }
		
        private void InitializeComponent()
        {    
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
            this.pager.PageChanged +=new Wuqi.Webdiyer.PageChangedEventHandler (pager_PageChanged);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        private void cmdRefresh_Click(object sender, System.EventArgs e)
        {
            this.BindData();
        }
        
        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            this.Session["dsrwtzsdypage"]=e.NewPageIndex;
            this.BindData();
        }
        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)//删除的时候给个提示
        {
            if(e.Item.ItemIndex>=0)
            {
                e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
            }            
            // FindControl returns null for items that have no LinkButton1, such as the header, so
            // only items that contain the button get the confirm prompt.
            LinkButton del=(LinkButton) e.Item.FindControl("LinkButton1");
            if (del!=null)
                del.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
            
        }
        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            // Clicking the same sort column again stores it with " desc"; any other column, or the
            // descending form clicked once more, stores the plain ascending expression.
            if(ts.IsNull(Session["DsRwTzsort"],"").ToString()==e.SortExpression)
            Session["DsRwTzsort"]=e.SortExpression+" desc";
            else
                Session["DsRwTzsort"]=e.SortExpression;
            BindData();
        }
        private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.BindData();
        }
        private void Linkbutton1_Click(object sender, System.EventArgs e)
        {
            string sid="";
            sid=PageCtrl.GetChkID(dgData);
            // An empty id list means no row was checked, so an alert is written; otherwise the ids
            // are handed to the print page through the session.
            if (sid=="")
                Response.Write("<SCRIPT>alert('请选择要打印的学生信息!')</SCRIPT>");
            else
            {
                Session["dsrwlistprintsid"]=sid;
                // The startup script runs when this postback's response loads and opens the print
                // page in a new window.
                Page.RegisterStartupScript("1","<script language=javascript>window.open('SupervisorTaskNoticePrint.aspx','','height=10;width=10;');</script>");
            }
        }
        private void  pager_PageChanged (object src,Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            // The pager's NewPageIndex is one-based, which matches the way BindData reads this
            // key.
            this.Session["dsrwtzsdypage"]=e.NewPageIndex;
            this.BindData();  
        }
        #endregion

    }
}
