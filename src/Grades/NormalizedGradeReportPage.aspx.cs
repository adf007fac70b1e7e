/*
 * Shows a paged, sortable grid of students' normalized grades from xj, filtered by year, faculty,
 * major and category controls, and exports the same result set to a DBF file. BindData builds the
 * query from whichever filters are non-empty, then reads the current page and sort order from
 * Session, so paging and sorting carry over between postbacks. Both the grid and the AspNetPager
 * are driven by a single 1-based page number in Session["gghcjcxpage"]. The refresh button, the
 * image button, paging and sorting all end in BindData, while the first load only fills the filter
 * controls.
 */
namespace Gmis.Grades
{
    using Wuqi.Webdiyer;
    using System;
    using System.Collections;
    using System.Data;
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;

    /// <summary>
    /// 规格化成绩查询
    /// </summary>
    public class NormalizedGradeReportPage : Nsoft.Common.PageBase
    {    
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
        protected Wuqi.Webdiyer.AspNetPager pager;

        protected SearchNj SearchNj1;
        protected SearchYxZy SearchYxZy1;
        protected System.Web.UI.WebControls.LinkButton lnkToExcel;

        protected SearchStudentCategory CourseTypeSearchControl;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // On first load only the filter controls are filled; the grid stays empty until a
            // refresh, search or paging action calls BindData.
            if (!this.Page.IsPostBack)  BindDrop() ;                                   
        }

        private void BindDrop()
        {
            SearchNj1.BindDrop(true);
            CourseTypeSearchControl.BindDrop(true);
            this.SearchYxZy1.BindDrop(true);
        }

        private void BindData()
		{           
            string sql="";
            ArrayList paras=new ArrayList();
            sql=" select xh,xm,xb,xsmc=(select xsmc from py_xs where xsbh=xj.yxsh),";
            sql+=" zymc=(select mc from py_zy where zydm=xj.zydm),gghcj ";
            // The base filter keeps rows with status '1' and an xsfl that starts with '1'; faculty
            // and major names come from correlated subqueries on py_xs and py_zy.
            sql+="  from xj where status='1' and left(xsfl,1)='1'  ";            
            // Each filter is appended only when its control returns a non-empty value, and it adds
            // a matching parameter, so the parameter list always holds exactly the placeholders
            // that appear in the SQL.
            if(SearchNj1.njValue!="")
            {
                sql=sql+" and nj=@nj";
                paras.Add(new SqlParameter("@nj",SearchNj1.njValue));
            }
            if(this.SearchYxZy1.yxValue!="")
            {
                sql=sql+" and yxsh=@yxsh";
                paras.Add(new SqlParameter("@yxsh",this.SearchYxZy1.yxValue));
            }
            if(this.SearchYxZy1.zyValue!="")
            {
                sql=sql+" and zydm=@zydm";
                paras.Add(new SqlParameter("@zydm",this.SearchYxZy1.zyValue));
            }
            if(CourseTypeSearchControl.xslbValue!="")
            {
                sql=sql+" and xslb=@xslb";
                paras.Add(new SqlParameter("@xslb",CourseTypeSearchControl.xslbValue));
            }
            sql+=" order by xh ";
            DataView myDataView;        
            myDataView=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,sql,(SqlParameter[])paras.ToArray(typeof(SqlParameter))).Tables[0].DefaultView;
            lblNum.Text="(共有"+myDataView.Count.ToString()+"人)";

			// The pager is fixed at 15 rows per page; the grid's page size is not set here, so the
			// pager's counts match the grid only if the grid also uses 15.
			this.pager.PageSize=15;
            this.pager.RecordCount=myDataView.Count; 
            // The Session value is a 1-based page number that defaults to 1 when unset, and the
            // pager uses it unchanged.
            this.pager.CurrentPageIndex=int.Parse(Nsoft.Common.PageBase.ts.IsNull(Session["gghcjcxpage"],"1").ToString());
            this.pager.CustomInfoText="记录总数：<font color='blue'><b>"+this.pager.RecordCount.ToString()+"</b></font>";
            this.pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+this.pager.PageCount.ToString()+"</b></font>";
            this.pager.CustomInfoText+=" 当前页：<font color='red'><b>"+this.pager.CurrentPageIndex.ToString()+"</b></font>";
            this.pager.CustomInfoText+=" 每页：<font color='blue'><b>"+this.pager.PageSize.ToString()+"</b></font>条记录";
            // The DataGrid counts pages from 0, so it gets the same value minus one; a stored
            // value of 3 shows page 3 on the pager and index 2 on the grid.
            this.dgData.CurrentPageIndex=int.Parse(Nsoft.Common.PageBase.ts.IsNull(Session["gghcjcxpage"],"1").ToString())-1;
            // An empty sort string leaves the view in the query's xh order.
            myDataView.Sort=Nsoft.Common.PageBase.ts.IsNull(Session["gghcjcxsort"],"").ToString();
            this.dgData.DataSource=myDataView; 
            try
            {
                this.dgData.DataBind();  
            }
            catch
            {
                // DataBind throws when the stored page index is past the end, for example after a
                // narrower filter; the grid then moves to its last page and binds again.
                this.dgData.CurrentPageIndex=this.dgData.PageCount-1;
                this.dgData.DataBind();
            }      
        }

        private void cmdRefresh_Click(object sender, System.EventArgs e)
        {
            BindData();
        }
    
        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // DataGrid page indexes start at 0, so 1 is added to keep the Session value 1-based.
            Session["gghcjcxpage"]=e.NewPageIndex+1;
            BindData();
        }

        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            if((e.Item.ItemIndex)>=0)
            {
                e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
            }
        }

        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            // Clicking the same column again adds " desc": "xh" becomes "xh desc", and the next
            // click finds "xh desc", which does not equal "xh", so the order goes back to "xh".
            if(Nsoft.Common.PageBase.ts.IsNull(Session["gghcjcxsort"],"").ToString()==e.SortExpression)
                Session["gghcjcxsort"]=e.SortExpression+" desc";
            else
                Session["gghcjcxsort"]=e.SortExpression;
            BindData();
        }

        private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {  
            BindData();
        }

        private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            // AspNetPager indexes are already 1-based, so the value is stored unchanged.
            Session["gghcjcxpage"]=e.NewPageIndex;
            BindData();
        }

        //数据导入Excel
        private void lnkToExcel_Click(object sender, System.EventArgs e)
        {            
            //规格化成绩查询到导
            string exportDir = Guid.NewGuid().ToString("N");
            // A new GUID in N format (32 hex digits with no hyphens) gives each export its own
            // directory under ../out/.
            System.IO.Directory.CreateDirectory(Server.MapPath("../out/" + exportDir + "/"));
            LogicLayer.DbFileMapDataSet outputs=new LogicLayer.DbFileMapDataSet(Server.MapPath("../out/" + exportDir + "/"),"gghcj",LogicLayer.DbFileMapDataSet.TableType.DBF);

            string sql="";
            // Uses the same query and filters as BindData; change both together so the export
            // matches the grid.
            ArrayList paras=new ArrayList();
            sql=" select xh,xm,xb,xsmc=(select xsmc from py_xs where xsbh=xj.yxsh),";
            sql+=" zymc=(select mc from py_zy where zydm=xj.zydm),gghcj ";
            sql+="  from xj where status='1' and left(xsfl,1)='1'  ";            
            if(SearchNj1.njValue!="")
            {
                sql=sql+" and nj=@nj";
                paras.Add(new SqlParameter("@nj",SearchNj1.njValue));
            }
            if(this.SearchYxZy1.yxValue!="")
            {
                sql=sql+" and yxsh=@yxsh";
                paras.Add(new SqlParameter("@yxsh",this.SearchYxZy1.yxValue));
            }
            if(this.SearchYxZy1.zyValue!="")
            {
                sql=sql+" and zydm=@zydm";
                paras.Add(new SqlParameter("@zydm",this.SearchYxZy1.zyValue));
            }
            if(CourseTypeSearchControl.xslbValue!="")
            {
                sql=sql+" and xslb=@xslb";
                paras.Add(new SqlParameter("@xslb",CourseTypeSearchControl.xslbValue));
            }
            sql+=" order by xh ";
            DataSet myDataSet;
            // The whole filtered result is exported, with no paging and no Session sort order.
            myDataSet=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,sql,(SqlParameter[])paras.ToArray(typeof(SqlParameter)));
            
            //导入文件
            string url="";
            // Each export writes its gghcj.dbf into its own new folder under ../out/.
            if(outputs.Convert(myDataSet))
            {
                // The download link is built from UrlBase and opened in a new browser window by a
                // script written into the response.
                url=UrlBase+"/out/" + exportDir + "/gghcj.dbf";
                Response.Write("<script language=javascript>window.open('"+url+"')</script>");
            }
            else 
            {
                PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
                return;
            }                     
        }
        #region Web 窗体设计器生成的代码
        override protected void OnInit(System.EventArgs e)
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
            this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
            this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
    }
}
