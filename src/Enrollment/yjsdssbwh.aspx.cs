/*
 * Lists records of xk_dsxxsb in a sortable, paged grid whose filter comes from two SeachSel search
 * controls. BuildSQL joins py_zy twice to turn the yxsh and sxm codes into names and appends each
 * control's QuerySql. BindData runs that query and applies the page index and sort expression kept
 * in the session. Paging, sorting, deleting, refresh and query clicks all end by calling BindData,
 * and the add link redirects to yjsdssb.aspx.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using LogicLayer;
using Belbedor.Common;
using System.Data;


namespace Gmis.Enrollment 
{
    public class yjsdssbwh : System.Web.UI.Page
    {
        protected Label lblRightID;
        protected LinkButton cmdRefresh;
        protected LinkButton cmdAdd;
        protected HyperLink lnkExit;
        protected DataGrid dgData;
        protected HtmlInputImage cmdQuery;
        protected SeachSel SeachSel1;
        protected SeachSel SeachSel2;

        Tools ts=new Tools();
        RecordDao _xkdsxx=new RecordDao();

        private void Page_Load(object sender, EventArgs e)
        {

            if (!IsPostBack)
            {
                // On the first request the grid is bound first; after that, both search controls
                // are set to xk_dsxxsb and their fields are bound.
                BindData();
                //　查询框的控制
                SeachSel1.TableName="xk_dsxxsb";
                SeachSel1.BindField(false);
                SeachSel2.TableName="xk_dsxxsb";
                SeachSel2.BindField(false);
            } 

        }


        private void BindData()
        {
           
            DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0].DefaultView;
            // The session key page holds the grid's 0-based index directly, as stored by the
            // page-change handler.
            dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString());
            dv.Sort=ts.IsNull(Session["yjsdsxxwhsort"],"").ToString();
            dgData.DataSource =dv ;
            // If the stored page lies past the end after a delete or a narrower query, binding is
            // retried on the last page.
            try
            { 
                dgData.DataBind();
            }
            catch
            {
                dgData.CurrentPageIndex=dgData.PageCount-1;
                dgData.DataBind();
            }
			
        }

        /// <summary>
        /// 构造SQL
        /// </summary>
        /// <returns></returns>
        public string BuildSQL()
        {
            // dslbm '0' shows 硕导 and any other value shows 博导; xbm '1' shows 男 and anything else
            // shows 女.
            string sql = "select dsbh,dsxm,case xbm when '1' then '男' else '女' end xbm,b.mc YXSH,c.mc sxm, "; 
            sql += "case dslbm when '0' then '硕导' else '博导' end dslbm  from xk_dsxxsb a ";
            // where 1=1 gives the appended QuerySql fragments an existing WHERE clause to extend.
            sql += "left join py_zy b on a.yxsh = b.zydm left join py_zy c on a.sxm=c.zydm where 1=1 ";
            sql += SeachSel1.QuerySql + SeachSel2.QuerySql;                    //查询参数
			
            return sql;
			
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            InitializeComponent();
            base.OnInit(e);
        }
		
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器
        /// 修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {    
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.dgData.SelectedIndexChanged += new System.EventHandler(this.dgData_SelectedIndexChanged);
            this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);

        }
		
        #endregion

        private void cmdRefresh_Click(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void cmdAdd_Click(object sender, System.EventArgs e)
        {
            Response.Redirect("yjsdssb.aspx"); 
        }

        private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
           Session["page"]=e.NewPageIndex;
            this.BindData();

        }

        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            if(e.Item.ItemIndex>=0)  
            {
                e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';"); 
                e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';"); 
            }
            LinkButton del=(LinkButton)e.Item.FindControl("LinkButton1");

            if(del!=null)
                del.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
        }

        private  void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
        {
            // The clicked row's key from DataKeys is passed as the @dsbh parameter rather than
            // spliced into the SQL text.
            string dh=dgData.DataKeys[e.Item.ItemIndex].ToString();
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"delete from xk_dsxxsb where dsbh=@dsbh",new System.Data.SqlClient.SqlParameter("@dsbh",dh));

            BindData();
        }

        private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            // Clicking the same column again toggles the direction: dsxm becomes dsxm desc. A
            // third click compares dsxm desc with dsxm, finds them unequal and stores dsxm again.
            if(ts.IsNull(Session["yjsdsxxwhsort"],"").ToString()==e.SortExpression)
                Session["yjsdsxxwhsort"]=e.SortExpression+" desc";
            else
                Session["yjsdsxxwhsort"]=e.SortExpression;
			
            BindData();
        }

        private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindData();
        }

        private void dgData_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }
        
    }
}
