/*
 * Lists active students whose xsfl code starts with '1' in a paged, sortable grid. The list can be
 * filtered by department and major, two search selectors, training category, and whether the
 * student has a row in xj_dadj and with which tjbj flag; checked students are forwarded to a
 * registration page. Every load and postback action goes through BindData, which gets SQL text
 * from BuildSQL, runs it, restores page and sort from session, and binds. BuildSQL also saves both
 * search selectors to cookies, and SeachSelIni reads them back on the first load, so selector
 * settings carry over between visits.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Nsoft.Common;
using System.Web.UI.WebControls;
using GmisData;
using System.Web;
using System.Web.UI.HtmlControls;
namespace  Gmis.StudentRecords {
    public class dadjgl : PageBase {
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.WebControls.LinkButton cmdAdd;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected Wuqi.Webdiyer.AspNetPager pager;
        protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
        protected Gmis.SeachSel SeachSel1;
        protected Gmis.SeachSel SeachSel2;
        protected System.Web.UI.WebControls.RadioButton rdow;
        protected System.Web.UI.WebControls.RadioButton rdoy;
        protected System.Web.UI.WebControls.RadioButton rdowtj;
        protected System.Web.UI.WebControls.RadioButton rdofdx;
        protected System.Web.UI.WebControls.RadioButton rdotj;
        protected System.Web.UI.WebControls.RadioButton rdodx;
        protected System.Web.UI.WebControls.Button Button1;
        protected Gmis.SearchYxZy SearchYxZy1;
  
        /// <summary>
        /// Binds only on the first request; on postbacks each event handler calls BindData itself
        /// after it has updated session or filter state.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e) {
            if (!Page.IsPostBack) {
                BindDrop();
                BindData();
            }
        }
        /// <summary>
        /// TableName is set on both selectors before SeachSelIni binds their field lists, so the
        /// lists are built against the xj table.
        /// </summary>
        private void BindDrop() {
            SeachSel1.TableName="xj";
            SeachSel2.TableName="xj";
            SeachSelIni();
            SearchYxZy1.BindDrop(true);    
        
        }
        /// <summary>
        /// Rebuilds the whole result on every call; nothing is cached between requests except the
        /// page index and sort expression kept in session.
        /// </summary>
        private void BindData() {
            string strSql=BuildSQL();
            DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql).Tables[0].DefaultView;
            // Counts every row the query returned, not only the rows on the current page.
            lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"人)";
            pager.PageSize=50;
            pager.RecordCount=dv.Count;
            // Session["page"] is read as a one-based page number and defaults to 1 when unset;
            // both paging handlers write to this same key.
            pager.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"1").ToString());
            pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount + "</b></font>";
            pager.CustomInfoText+=" 总页数：<font color='blue'><b>" + pager.PageCount + "</b></font>";
            pager.CustomInfoText+=" 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
            pager.CustomInfoText+=" 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录";
            // The grid's index is zero-based, so a stored page 3 becomes grid index 2.
            dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"1").ToString())-1;

            // An empty sort keeps the row order from the query, which is nj descending.
            dv.Sort=ts.IsNull(Session["xlslistsort"],"").ToString();
            dgData.DataSource=dv;
            // If binding throws, for example because the stored page is past the end of a smaller
            // result, the grid moves to its last page and binds again.
            try{
                dgData.DataBind();
            }
            catch{
                dgData.CurrentPageIndex=dgData.PageCount-1;
                dgData.DataBind();
            }
        }
        /// <summary>
        /// Doubles single quotes so a value stays inside its SQL string literal, e.g. O'Neil
        /// becomes O''Neil; null gives an empty string.
        /// </summary>
        private static string SqlText(string value) {
            return value==null?"":value.Replace("'","''");
        }
        /// <summary>
        /// Assembles SELECT, base filter, radio-button filters, then department/major and selector
        /// clauses, and finally ORDER BY nj desc.
        /// </summary>
        public string BuildSQL() {
            // Runs on every query, so the cookies always hold the selector state of the most
            // recent search.
            SaveSelCookie();            
            string strSql;
            // The name is HTML-escaped inside SQL, replacing & first so the entities added for <
            // and > are not escaped a second time.
            strSql=" select xh,xb,'<a href=# onclick=javascript:window.open(''"+UrlBase+"/xjgl/student_info1.aspx?studentid='+xh+'&Action=view'','''',''toolbar=no,scrollbar=yes;status=no,resizable=yes'') >'+replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm, ";                      
            strSql+=" ygzdw rxqgzdw,csrq=convert(varchar,csrq,111),xslb,pylb=(select lqlb from dm_lqlb where lqlbm=xj.pylbm),zzmm=(select zzmm from dm_zzmm where zzmmm=xj.zzmmm),sfzh,jg,dsbh,dsxm=(select '<a href=# onclick=javascript:window.open(''"+UrlBase+"/xkjsb/ssdsjbxx/ssdsjbxx.aspx?id='+dsbh+'&Action=view'','''',''scrollbars=yes,toolbar=no,resizable=yes,status=yes'') >'+replace(replace(replace(dsxm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' " +
                " from xk_dsxx where dsbh=xj.dsbh), ";
            strSql+=" yxmc=(select xsmc from py_xs where py_xs.xsbh=xj.yxsh),zymc=(select zymc from v_zy where id =left(xj.xsfl,1)+xj.zydm) ,tjsj=(select convert(varchar(10),tjsj,120)  from xj_dadj where xh=xj.xh), convert(varchar(12),bysj,111) as byrq ";
            strSql+=" from xj";
            // Keeps only rows whose status is null, '1' or empty and whose xsfl starts with '1'.
            strSql+=" where (isnull(status,'1')='1' or status='') and left(xsfl,1)='1'";
            // The cast works because RadioButton derives from CheckBox; rdofdx limits rows to
            // pylbm 11 or 24, and rdodx to 12 or 23.
            if(((CheckBox)rdofdx).Checked)
                strSql+=" and pylbm in ('11','24')";
            if(((CheckBox)rdodx).Checked)
                strSql+=" and pylbm in ('12','23')";
            // Collects the department, major and selector clauses separately; they are appended
            // after the radio filters, just before ORDER BY.
            string sql="";
            if(SearchYxZy1.yxValue!="")
                sql=sql+" and xj.yxsh='"+SqlText(this.SearchYxZy1.yxValue)+"'";
            if(SearchYxZy1.zyValue!="")
                sql=sql+" and xj.zydm='"+SqlText(this.SearchYxZy1.zyValue)+"'";
            if(((CheckBox)rdoy).Checked)
                strSql+=" and xj.xh in (select xh from xj_dadj)";
            if(((CheckBox)rdow).Checked)
                strSql+=" and xj.xh not in (select xh from xj_dadj)";
            // isnull turns a null tjbj into 0, so with rdowtj, students with a null flag count as
            // tjbj 0.
            if(((CheckBox)rdotj).Checked)
                strSql+=" and xj.xh in (select xh from xj_dadj where  isnull(tjbj,0)='1'  )";
            if(((CheckBox)rdowtj).Checked)
                strSql+=" and xj.xh in (select xh from xj_dadj where  isnull(tjbj,0)='0')";
            // The selector clauses are appended exactly as the controls return them.
            sql=sql+SeachSel1.QuerySql+SeachSel2.QuerySql; 
            strSql=strSql+sql+"order by nj desc";
            
            return strSql;
        
        }
        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e) {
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
        private void InitializeComponent() {    
            this.rdofdx.CheckedChanged += new System.EventHandler(this.rdofdx_CheckedChanged);
            this.rdodx.CheckedChanged += new System.EventHandler(this.rdodx_CheckedChanged);
            this.rdow.CheckedChanged += new System.EventHandler(this.rdow_CheckedChanged);
            this.rdoy.CheckedChanged += new System.EventHandler(this.rdoy_CheckedChanged);
            this.rdowtj.CheckedChanged += new System.EventHandler(this.rdowtj_CheckedChanged);
            this.rdotj.CheckedChanged += new System.EventHandler(this.rdotj_CheckedChanged);
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
            this.Button1.Click += new System.EventHandler(this.Button1_Click);
            this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        private void cmdRefresh_Click(object sender, System.EventArgs e) {
            BindData();         
        }
        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e) {
            this.Session["page"]=e.NewPageIndex;
            BindData();
        }

        /// <summary>
        /// ItemIndex is -1 for header, footer and pager rows, so only data rows get the hover
        /// colours.
        /// </summary>
        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e) {
            if(e.Item.ItemIndex >=0 )
            {
                e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");				
            }
            // Only rows whose template contains LinkButton1 get the delete confirmation; returning
            // false from confirm cancels the postback.
            LinkButton myButton=(LinkButton)e.Item.FindControl("LinkButton1");
            if (myButton !=null)            
                myButton.Attributes.Add("onclick","return confirm('如果删除该学生，系统将该删除该学生的所有信息！确定要删除该记录吗?')");
        }

        /// <summary>
        /// Clicking the same column again adds " desc": xh becomes "xh desc", and a third click
        /// compares "xh desc" with "xh", finds no match and stores "xh" again.
        /// </summary>
        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e) {
            if(ts.IsNull(Session["xlslistsort"],"").ToString()==e.SortExpression)
                Session["xlslistsort"]=e.SortExpression+" desc";
            else
                Session["xlslistsort"]=e.SortExpression;
            BindData();
        }

        /// <summary>
        /// Clears the saved sort but keeps the saved page; if that page is past the end of the new
        /// result, BindData falls back to the last page.
        /// </summary>
        private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e) {
            Session["xlslistsort"]=null;//按学生查询则将排序的session为空.
            BindData();
        }
        /// <summary>
        /// Binds both selectors' field lists, then overwrites their settings with any values saved
        /// in the xlslistSeachSel1/xlslistSeachSel2 cookies.
        /// </summary>
        private void SeachSelIni(){
            SeachSel1.BindField(false);
            SeachSel2.BindField(false);
            // No cookie on a first visit, so the selector keeps the defaults from BindField.
            HttpCookie ck=Request.Cookies["xlslistSeachSel1"];
            if(ck!=null){
                SeachSel1.Field=ck.Values["field"];
                SeachSel1.CodeIndex=int.Parse(ck.Values["codeindex"]);
                SeachSel1.ValueIndex=int.Parse(ck.Values["valueindex"]);
                SeachSel1.ValueText=ck.Values["valuetext"];
                SeachSel1.ValueFDate=ck.Values["valuefdate"];
                SeachSel1.ValueTDate=ck.Values["valuetdate"];
            }
            ck=Request.Cookies["xlslistSeachSel2"];
            if(ck!=null){
                SeachSel2.Field=ck.Values["field"];
                SeachSel2.CodeIndex=int.Parse(ck.Values["codeindex"]);
                SeachSel2.ValueIndex=int.Parse(ck.Values["valueindex"]);
                SeachSel2.ValueText=ck.Values["valuetext"];
                SeachSel2.ValueFDate=ck.Values["valuefdate"];
                SeachSel2.ValueTDate=ck.Values["valuetdate"];
            }
        
        
        }
        /// <summary>
        /// Writes one multi-valued cookie per selector with the same keys SeachSelIni reads; no
        /// expiry is set, so each is a session cookie.
        /// </summary>
        private void SaveSelCookie(){
            HttpCookie ck=new HttpCookie("xlslistSeachSel1");
            ck.Values.Add("field",SeachSel1.Field);
            ck.Values.Add("codeindex",SeachSel1.CodeIndex.ToString());
            ck.Values.Add("valueindex",SeachSel1.ValueIndex.ToString());
            ck.Values.Add("valuetext",SeachSel1.ValueText);
            ck.Values.Add("valuefdate",SeachSel1.ValueFDate);
            ck.Values.Add("valuetdate",SeachSel1.ValueTDate);
            Response.AppendCookie(ck);
            ck=new HttpCookie("xlslistSeachSel2");
            ck.Values.Add("field",SeachSel2.Field);
            ck.Values.Add("codeindex",SeachSel2.CodeIndex.ToString());
            ck.Values.Add("valueindex",SeachSel2.ValueIndex.ToString());
            ck.Values.Add("valuetext",SeachSel2.ValueText);
            ck.Values.Add("valuefdate",SeachSel2.ValueFDate);
            ck.Values.Add("valuetdate",SeachSel2.ValueTDate);
            Response.AppendCookie(ck);
        }
        private void RadioButton2_CheckedChanged(object sender, System.EventArgs e) {
            BindData();
        }

        private void RadioButton1_CheckedChanged(object sender, System.EventArgs e) {
            BindData();
        }

        private void rdow_CheckedChanged(object sender, System.EventArgs e) {
              BindData();
            
        }

        private void rdoy_CheckedChanged(object sender, System.EventArgs e) {
            BindData();            
        }

        private void rdowtj_CheckedChanged(object sender, System.EventArgs e) {
             BindData();                    
        }

        private void rdotj_CheckedChanged(object sender, System.EventArgs e) {
             BindData();            
        }
        /// <summary>
        /// Joins the second cell's text of every checked row on the current grid page with commas,
        /// e.g. "1001,1002".
        /// </summary>
        private string GetChkID(){
            int i=0;
            string id="";
            for (i=0;i<dgData.Items.Count;i++){
                DataGridItem dgi = dgData.Items[i];
                CheckBox ck=(CheckBox)dgi.FindControl("chkSel");
                if(ck.Checked)
                    id=id+dgi.Cells[1].Text+",";
            }
            // Drops the trailing comma; the result stays empty when no row is checked.
            if(id!="")
                id=id.Substring(0,id.Length-1); 
            return id;
        }
        private void rdofdx_CheckedChanged(object sender, System.EventArgs e) {
            BindData();
        }

        private void rdodx_CheckedChanged(object sender, System.EventArgs e) {
           BindData();
        }

        /// <summary>
        /// Requires a training category and at least one checked student, then redirects with pylbm
        /// 11 when rdofdx is checked and 12 otherwise.
        /// </summary>
        private void Button1_Click(object sender, System.EventArgs e) {
            if (!rdodx.Checked && !rdofdx.Checked)
                PageCtrl.ShowMessage(this,"请选择培养类别!");
            else {
                string pylbm=rdofdx.Checked?"11":"12";
                string xh="";
                xh=GetChkID();
                if(xh=="")
                    PageCtrl.ShowMessage(this,"请选择学生!");
                else
                    Response.Redirect("student_dadj1.aspx?pylbm="+pylbm+"&&returnPage=DadjGl.aspx&&xh="+xh);
            }
        }

        /// <summary>
        /// Stores the pager's new page in the same session key BindData reads.
        /// </summary>
        private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e) {
            this.Session["page"]=e.NewPageIndex;
             BindData();
        }
    }
}
