/*
 * Lists the class offerings of one term and lets users page, sort, add, edit and delete them. The
 * list can be narrowed to the department chosen in SearchYx1 and to offerings with at most five
 * enrolled. Every filter or grid event reruns BindData, which takes its query from BuildSQL using
 * the current control values. The page index and sort expression are kept in Session under page
 * and pksort, so every bind restores them. Add and edit store the selected term in Session pk_xxxq
 * and open xsms_pkedit.aspx in a new window through a script written into the response.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using LogicLayer;
using GmisData;
namespace Gmis.Scheduling
{
    public class CourseScheduleList : PageBase
    {
        protected System.Web.UI.WebControls.ImageButton btnSearch;
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.WebControls.LinkButton cmdAdd;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.WebControls.DropDownList TermDropDown;
        protected System.Web.UI.WebControls.CheckBox LowEnrollmentCheckBox;
        protected SearchYx SearchYx1;
    
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            if(!Page.IsPostBack )
            {
                // BindDrop must run first, because BuildSQL reads TermDropDown.SelectedValue,
                // which is empty until the term list is bound. Terms are sorted by termcode
                // descending, so the highest one starts selected.
                BindDrop();
                BindData();		
            
            }
        }
        private void BindDrop()
        {
            SearchYx1.BindDrop(true);
            DataView myset;

            myset = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text,
                "select * from PY_tabTerm order by termcode desc ").Tables[0].DefaultView;
            TermDropDown.DataSource = myset;
            TermDropDown.DataTextField = "termname";
            TermDropDown.DataValueField = "termcode";
            TermDropDown.DataBind();		
        
        }
        private void BindData()
        {
            DataView myset = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text,
                BuildSQL()).Tables[0].DefaultView;
            // The count covers all returned rows, not only those on the current page.
            lblNum.Text = "(共:" + myset.Table.Rows.Count.ToString() + "条记录)" ;
            // Without a stored page the grid starts at page 0. A stored index past the end is
            // handled by the retry below.
            dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["page"],"0").ToString());
            // An empty sort keeps the SQL order by kcbh; a stored expression such as kcbh desc
            // reorders the view.
            myset.Sort = ts.IsNull(Session["pksort"],"").ToString();
            dgData.DataSource = myset;
            try
            {
                dgData.DataBind();
            }
            catch
            {
                dgData.CurrentPageIndex = dgData.PageCount -1 ; 
                dgData.DataBind();
            }
        }    
        
        public string BuildSQL()
        {
            // kkfs becomes a label only for the values 1 and 0; any other value yields NULL.
            string strSql="select id,termcode,bjmc,kcbh,yx,kcmc,kccs,kcxf,kczxs,zjjsbh,fjjs,jsbh,"+
                "case when kkfs='1' then '网上选课' when kkfs='0' then '人工安排' end kkfs,rnrs,rnbxrs,rnxxrs,xkrs,sksj,bz,";
            strSql+= "jsdz=(select dz from py_jsjbxx where jslbh=py_kkbj.jsbh),";
            strSql+="  zjjsmc=(select jsxm from py_rkjs where jsbh=py_kkbj.zjjsbh ),sksj";
                strSql+=" from py_kkbj";
              // Single quotes in the filter values are doubled so they stay inside the SQL
              // literals.
              strSql=strSql+"  where termcode='"+(TermDropDown.SelectedValue.Replace("'", "''")+"'");
            if (SearchYx1.yxValue!="")
            {
                strSql=strSql+" and yx='"+SearchYx1.yxValue.Replace("'", "''")+"'";
            }
            if(LowEnrollmentCheckBox.Checked)
            {
               strSql+=" and  xkrs<=5";
            }
            strSql+=" order by kcbh ";
        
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
            this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
            this.LowEnrollmentCheckBox.CheckedChanged += new System.EventHandler(this.chkrs_CheckedChanged);
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        
        private void cmdRefresh_Click(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void cmdAdd_Click(object sender, System.EventArgs e)
        {
            // pk_xxxq carries the selected term to xsms_pkedit.aspx, which the script written into
            // the response opens in a new browser window.
            this.Session["pk_xxxq"]=TermDropDown.SelectedValue;
            Response.Write("<script language=javascript>window.open('xsms_pkedit.aspx')</script>");
        }
        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // The new index is saved in Session before rebinding, so later binds, including after
            // a search or refresh, return to it.
            Session["page"]=e.NewPageIndex;
            BindData();
        }

        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            if ( e.Item.ItemIndex >= 0 )
            {
                e.Item.Attributes.Add( "onMouseOver", "javascript:this.bgColor='#C7F8AE';" ) ;
                e.Item.Attributes.Add( "onMouseOut", "javascript:this.bgColor='#ffffff';" ) ;
		
            }
            System.Web.UI.WebControls.LinkButton  lbtn = (System.Web.UI.WebControls.LinkButton)e.Item.FindControl("LinkButton1");
            if(lbtn!=null) 
            {
                
                lbtn.Attributes.Add("onclick","return confirm('该课程的学生选课记录将同时被删除，确定要删除该记录吗?')");
            }
        }

        private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // DataKeys is indexed by the item's position on the current page and gives the id of
            // the clicked row.
            string updateid =dgData.DataKeys[e.Item.ItemIndex].ToString();
            ClassOfferingLogic mydata=new ClassOfferingLogic();
            mydata.Delete(updateid);
            // After ClassOfferingLogic.Delete, the rows in py_kkbj_xkjg and py_kkbj_sj whose bjid
            // is the same id are removed in one batch. This matches the confirm prompt's warning
            // that the course's selection records go too.
            GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text,
                "delete from py_kkbj_xkjg where bjid='"+updateid+"' delete from py_kkbj_sj where bjid='"+updateid+"'" );
            //刷新datagrid
            BindData();	
        }

        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            // Clicking the same column again toggles direction: kcbh, then kcbh desc. A third
            // click compares kcbh desc with kcbh, finds no match and sets kcbh again.
            if (ts.IsNull(Session["pksort"],"").ToString()==e.SortExpression)
            {
                Session["pksort"]=e.SortExpression+" desc";
            }
            else
            {
                Session["pksort"]=e.SortExpression;
            }
            BindData();
        }

        private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindData();
        }

       

        private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindData();
        }

        private void chkrs_CheckedChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
           
              string strBjid=dgData.DataKeys[e.Item.ItemIndex].ToString();
            //保存当前学期
            this.Session["pk_xxxq"]=TermDropDown.SelectedValue;
            // The same term hand-off as adding, with the clicked row's id added to the query
            // string of the edit page.
            Response.Write("<script language=javascript>window.open('xsms_pkedit.aspx?id="+strBjid+"')</script>");
        }
    }
}
