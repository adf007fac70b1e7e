/*
 * Lists, per a.xh, the summed integer bz values from xj_cfxx joined to xj rows whose status is
 * '1', and shows them in a paged, sortable DataGrid. The rows are filtered by the grade control,
 * the department/major control and the StudentIdBox text. BindData runs the query text from
 * BuildSQL on the first request and again after each paging, sort or image-button event. The page
 * index and sort expression travel between requests in the session keys "jchjpage" and "jchjsort".
 * The export link runs the same query text and writes the result as a dbf file into a new folder
 * under ../out, then opens that file in a browser window.
 */
namespace Gmis.StudentRecords
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
    using System.Text;
    using System.Data.SqlClient;

	/// <summary>
	///PunishmentStatistics 的摘要说明。
	/// </summary>
    public class PunishmentStatistics : Nsoft.Common.PageBase
    {
        #region       定义元素
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
        protected System.Web.UI.WebControls.TextBox StudentIdBox;
        protected Wuqi.Webdiyer.AspNetPager pager;
        protected SearchNj SearchNj1;
        protected SearchYxZy SearchYxZy1;
        protected System.Web.UI.WebControls.LinkButton lnkToExcel;
        #endregion

        #region       页面载入
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Binding happens only on the first request; on postbacks the grid keeps its view
            // state until an event handler calls BindData again.
            if (!Page.IsPostBack)
            {
                this.BindDrop();
                this.BindData();
            }
        }
        private void BindDrop()
        {
            SearchNj1.BindDrop(true);
            this.SearchYxZy1.BindDrop(true);
        }

        #endregion

        #region       数据绑定
        private void BindData()
        {   
            // The whole result set is loaded, and the DataGrid pages over this DataView itself.
            DataView ds=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), System.Data.
                CommandType.Text,this.BuildSQL()).Tables[0].DefaultView;
            // The count covers every row the query returned, not just the rows on the current
            // page.
            lblNum.Text="(共:"+ds.Table.Rows.Count.ToString()+"人)";
            
            // The stored index is zero-based and defaults to 0 when the session has no value yet.
            dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["jchjpage"],"0").ToString());
            // The value is the one written by dgData_SortCommand, such as "jchj" or "jchj desc";
            // an empty string keeps the order the query returned.
            ds.Sort =ts.IsNull(Session["jchjsort"],"").ToString();
            dgData.PageSize =int.Parse(Nsoft.Common.PageBase .sPageSize);
            dgData.DataSource =ds ;
            try 
            {
                this.dgData.DataBind();
            }
            catch
            {
                // If the stored index is past the end, DataBind throws and the index is moved to
                // the last page. For example, with index 4 and a new filter that leaves 2 pages,
                // the index becomes PageCount-1 = 1 and the grid is bound again.
                this.dgData.CurrentPageIndex =this.dgData.PageCount-1;
                this.dgData.DataBind();
            }
        }
        public string BuildSQL()
        {
            // zymc is looked up with the first character of xsfl joined to zydm, and bz is
            // converted to int before it is summed into jchj.
            string strSql="select a.xh,b.xm,"+
                "xsmc=(select xsmc from py_xs where xsbh=b.yxsh),"+
                "zymc=(select zymc from v_zy where id=left(b.xsfl,1)+b.zydm),"+
                "sum(convert(int,a.bz)) jchj ";//查询条件定义
            strSql+=" from xj_cfxx a left join xj b on a.xh=b.xh "+
                    " where b.status='1'  ";
            //构造查询条件
            if(this.SearchNj1.njValue!="")
                strSql+=" and b.nj='"+this.SearchNj1.njValue.Replace("'","''")+"'";
            if(this.SearchYxZy1.yxValue!="")
                strSql+=" and b.yxsh='"+this.SearchYxZy1.yxValue.Replace("'","''")+"' ";
            if(this.SearchYxZy1.zyValue!="")
                strSql+=" and b.zydm='"+this.SearchYxZy1.zyValue.Replace("'","''")+"' "; 
            if(this.StudentIdBox.Text!="")
                strSql+="and a.xh='"+this.StudentIdBox.Text.Replace("'","''")+"' ";
            // b.yxsh, b.xsfl and b.zydm have to be in the group by because the xsmc and zymc
            // subqueries refer to them.
            strSql+=" group by a.xh,b.xm,b.yxsh,b.xsfl,b.zydm";
            return strSql;
        }
        #endregion

        #region 事件处理
        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            this.Session["jchjpage"]=e.NewPageIndex;
            this.BindData();
        }
        
        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Header, footer and pager items have ItemIndex -1, so only data rows get the hover
            // colours.
            if(e.Item.ItemIndex>=0)
            {
                e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
            }            
            
        }
        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            // Clicking the same column twice reverses the order: "xh" is stored first, then "xh
            // desc". A third click compares "xh desc" with "xh", finds no match and goes back to
            // ascending.
            if(ts.IsNull(Session["jchjsort"],"").ToString()==e.SortExpression)
            Session["jchjsort"]=e.SortExpression+" desc";
            else
                Session["jchjsort"]=e.SortExpression;
            BindData();
        }
        private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindData();
        }
        private void  pager_PageChanged (object src,Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            // The pager's index goes into the same session key that BindData uses as the
            // DataGrid's zero-based page.
            this.Session["jchjpage"]=e.NewPageIndex;
            this.BindData();  
        }
        private void lnkToExcel_Click(object sender, System.EventArgs e)
        {
            // The "N" format gives 32 hex digits with no hyphens, so each export gets its own
            // folder and jchj.dbf files from different exports do not overwrite each other.
            string exportDir=Guid.NewGuid().ToString("N");
            System.IO.Directory.CreateDirectory(Server.MapPath("../out/"+exportDir+"/"));
            LogicLayer.DbFileMapDataSet objIdcDS=new LogicLayer.DbFileMapDataSet(Server.MapPath("../out/"+exportDir+"/"),"jchj",LogicLayer.DbFileMapDataSet.TableType.dbf );
            DataSet ds=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), System.Data.
                CommandType.Text,this.BuildSQL());

            string path="";
            // Convert's boolean result decides whether the file URL is opened in a new window or a
            // failure message is shown.
            if(objIdcDS.Convert (ds))
            {
                path=UrlBase+"/out/"+exportDir+"/jchj.dbf";
                Response.Write ("<script language=javascript>window.open('"+ path+"')</script>");
            }
            else
                PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
        }
        #endregion

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent attaches Page_Load and the control handlers before base.OnInit runs,
		/// so they are in place before Load and the postback events fire.
		/// </summary>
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
            this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.pager.PageChanged +=new Wuqi.Webdiyer.PageChangedEventHandler (pager_PageChanged);
            this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);
        }
		#endregion
	}
}
