/*
 * Shows and saves one course's scores for a chosen cohort. The course code and cohort come from
 * the "akcjhcj" cookie. On first load BindDrop fills the two drop-downs, then BindData runs the
 * query from BuildSQL, keeping page and sort state in Session keys so rebinding keeps the view.
 * While the grid binds, each row gets either a numeric text box or a list of graded values, chosen
 * by the course's sj flag, and a term list. Linkbutton2 runs SaveKc, which checks each score,
 * works out credit and semester, and replaces the student's py_cj row.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Gmis;
using Nsoft.Common;

namespace Gmis.Grades
{
    /// <summary>
    /// Page that drives the per-course score grid; every database call goes through
    /// GmisData.SqlData with the connection string from GmisData.DbConfig.GetSetting().
    /// </summary>
    public class CourseGradeDetailPage : PageBase
    {
        #region
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.WebControls.Label lblkcmc;
        protected System.Web.UI.WebControls.LinkButton Linkbutton2;
        protected System.Web.UI.WebControls.DropDownList drpnj;
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.DropDownList drpkc;
        protected System.Data.DataSet dsXsInfo;
        protected System.Web.UI.WebControls.LinkButton Linkbutton1;
        protected System.Web.UI.WebControls.Label lblkc;
        protected System.Web.UI.WebControls.Label lblnj;
        /// <summary>
        /// Set to "0" just before saving and passed into SaveKc, which writes it to py_cj.cjsx for
        /// every saved row.
        /// </summary>
        protected string SubmitFlag;
        #endregion

        private void Page_Load(object sender, System.EventArgs e)
        {
            // The drop-downs and grid bind only on the first request, so selections and typed
            // scores survive postbacks and SaveKc can read them.
            if(!this.Page.IsPostBack)
            {
                BindDrop();
                BindData();
            }
        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted SQL literal built by string
        /// concatenation; null becomes an empty string, so O'Neil becomes O''Neil.
        /// </summary>
        private static string SqlText(string value)
        {
            return value==null ? "" : value.Replace("'","''");
        }

        #region 绑定下拉框
        private void BindDrop() //绑定下拉框
        {
            HttpCookie cookie; 
            // The cookie carries kcbh_akcjh (course code) and nj_akcjh (cohort); without it the
            // course label stays unset and no course is preselected.
            cookie=Request.Cookies["akcjhcj"];
           if(cookie!=null)
            {
               lblkc.Text=GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),CommandType.Text,"select kcmc from py_kc where kcbh='"+SqlText(cookie.Values["kcbh_akcjh"].ToString())+"'").ToString();
                lblnj.Text=cookie.Values["nj_akcjh"].ToString();
            } 
          //绑定年级
            DataTable dt1;
            // Cohort list holds each non-empty xj.nj value once, newest first, with a blank
            // "--请选择--" item inserted at index 0 so "no cohort filter" can be chosen.
            dt1=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select distinct nj from xj where isnull(nj,'')<>'' order by nj desc").Tables[0];
            drpnj.DataSource=dt1;
            drpnj.DataTextField="nj";
            drpnj.DataValueField="nj";
            drpnj.DataBind();
            drpnj.Items.Insert(0,new ListItem("--请选择--",""));
           
           //绑定科目
                drpkc.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select kcbh,kcmc from py_kc where kcbh='"+SqlText(cookie==null?"":cookie.Values["kcbh_akcjh"].ToString())+"'").Tables[0];
                drpkc.DataTextField="kcmc";
                drpkc.DataValueField="kcbh";
                drpkc.DataBind();
           

           // Selections are applied after DataBind because SelectedValue can only match items that
           // already exist in the list.
           if(cookie!=null)
            {
                drpkc.SelectedValue=cookie.Values["kcbh_akcjh"].ToString();
                drpnj.SelectedValue=cookie.Values["nj_akcjh"].ToString();
            } 

        }
        #endregion

        #region 绑定表格
        private void BindData() //绑定表格
        {
            //绑定数据
            DataTable dt = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,BuildSQL(false)).Tables[0];
            DataView dv = dt.DefaultView;
            lblNum.Text = "(共:" + dv.Table.Rows.Count.ToString() + "条)";// 显示总条数
            // Page index is read back from Session (default 0) so the grid reopens on the page
            // last shown.
            dgData.CurrentPageIndex = int.Parse(PageBase.ts.IsNull(Session["akcjhlrcjxqpage"],"0").ToString());
            // Sort expression from Session, such as "xh" or "xh desc", is applied to the view;
            // empty means query order.
            dv.Sort = PageBase.ts.IsNull(Session["akcjhlrcjxqsort"],"").ToString();
            dgData.PageSize = int.Parse(PageBase.sPageSize);
            dgData.DataSource = dv;
            try
            {
                dgData.DataBind();
            }
            catch
            {
                // If the saved page index is past the end, for example page index 5 when 23 rows
                // at page size 10 give 3 pages, DataBind throws and the grid is rebound on the
                // last page, index 2.
                dgData.CurrentPageIndex = dgData.PageCount-1;
                dgData.DataBind();
            }
        }
        
        /// <summary>
        /// Builds the list query for the selected course; termcode, xxxq and cj come back as empty
        /// strings, and tjbj is py_cj.xwbj or 0 when no score row exists.
        /// </summary>
        public string BuildSQL(bool print)  //查询字符串
        {   
            //查询字符串
            string strSQL=" select distinct a.id,a.xh,c.xm,a.kcbh,b.kcmc,a.kcxf,a.xklx,'' termcode,"
                          +"case a.xklx when '1' then'是' else '否' end xwk,'' xxxq,a.kclx,"
                          +" '' cj,a.bz,isnull(d.xwbj,0) as tjbj ";
                     strSQL+=" from py_pyjh a "
                              +" left join py_kc b on a.kcbh=b.kcbh"
                              +" left outer join py_cj d on a.xh=d.xh and a.kcbh=d.kcbh "
                              +" left join xj c on a.xh=c.xh   where 1=1 ";
           

            // The course filter is always added, so an empty selection asks for kcbh=''.
            strSQL=strSQL+" and a.kcbh='"+SqlText(drpkc.SelectedValue)+"'";

            
            // The cohort filter applies only when something other than the blank first item is
            // selected.
            if(drpnj.SelectedValue !="")
            strSQL=strSQL+" and c.nj='"+SqlText(drpnj.SelectedValue)+"'";
            strSQL+=" and c.status='1' " ;

            // Rows with xklx '1' (shown as 是 in xwk) sort before the rest, then by student number.
            strSQL+=	" order by a.xklx desc,a.xh "; 
            return strSQL; 
        }
        #endregion

        private void cmdRefresh_Click(object sender, System.EventArgs e)
        {
            // Reloads the page through a client-side script rather than a postback, so IsPostBack
            // is false and the drop-downs rebind from the cookie.
            Response.Write(
                "<script>location.href='" +
                Request.CurrentExecutionFilePath+"'</script>");
        }

        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Header, footer and pager rows have ItemIndex -1, so only data rows get the hover
            // highlight.
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
            }
        }

        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            // Clicking the same column toggles direction: "xh" becomes "xh desc"; clicking again
            // compares "xh desc" to "xh", finds them unequal, and goes back to "xh".
            if(PageBase.ts.IsNull(Session["akcjhlrcjxqsort"],"").ToString()==e.SortExpression)
                Session["akcjhlrcjxqsort"] = e.SortExpression + " desc";
            else
                Session["akcjhlrcjxqsort"] = e.SortExpression;
            BindData();
        }
      
            #region//判断数字
            /// <summary>
            /// Returns true when decimal.Parse accepts the text, so "85.5" passes and "abc" or ""
            /// fail; the parsed value is discarded.
            /// </summary>
            public bool CtypeInt(string s)
            {
                decimal tag=0;
                try
                {
                    tag=decimal.Parse(s);
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            #endregion
        /// <summary>
        /// Runs for each item as it binds but loops over every row already in dgData.Items, so each
        /// pass rebuilds the score and term controls for all earlier rows; any exception is
        /// swallowed.
        /// </summary>
        private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            try
            {
                string s="";
                string xq="";
                // The current term is the termCode of the py_tabterm row with currentxq='1', or ""
                // if there is none.
                xq= PageBase.ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),CommandType.Text,"select termCode from py_tabterm  where currentxq='1'"),"").ToString();
                if(drpkc.SelectedValue!="")
                    s =GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),CommandType.Text,"select sj from py_kc where kcbh='"+SqlText(drpkc.SelectedValue)+"'").ToString();//考核方式
                foreach(DataGridItem   dri in dgData.Items)
                {
                    DropDownList drpxq1=(DropDownList)dri.FindControl("drpxq"); 
                    Label lblxq=(Label)dri.FindControl("lblxq"); 
                    DropDownList drpcj=(DropDownList)dri.FindControl("drpCJ"); 
                    TextBox txtcj=(TextBox)dri.FindControl("txtcj");
                    // sj "1" marks a graded course: the score is chosen from cjlrfs, whose lrcj
                    // values are stored and mc texts are shown, in place of typing a number.
                    if(s=="1")
                    {
                        if(drpcj!=null && txtcj!=null)
                        {
                            drpcj.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select mc,lrcj from cjlrfs"); 
                            drpcj.DataTextField="mc";
                            drpcj.DataValueField="lrcj";
                            drpcj.DataBind();

                            // txtcj holds the bound stored score; its value preselects the
                            // matching grade, otherwise the first grade is selected.
                            if(txtcj.Text!="")
                            {
                                for(int k=0;k<drpcj.Items.Count;k++)
                                {
                                    if(drpcj.Items[k].Value==txtcj.Text) drpcj.Items[k].Selected=true;
                                }
                            } else drpcj.Items[0].Selected=true;
                            txtcj.Visible=false;
                            drpcj.Visible=true;
                        }
                    }else
                    {
                        txtcj.Visible=true;
                        if(drpcj!=null)
                        drpcj.Visible=false;
                        // A numeric score under 60 is painted red.
                        if(txtcj.Text!="" && decimal.Parse(txtcj.Text)<60) txtcj.BackColor=Color.Red;
                    } 
                    
                    if(drpxq1!=null && lblxq!=null)
                    {
                        drpxq1.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select termCode,termName from py_tabterm order by termCode desc"); 
                        drpxq1.DataTextField="termName";
                        drpxq1.DataValueField="termCode";
                        drpxq1.DataBind();
                        
                        // Rows with no score yet default to the current term; rows with a score
                        // keep the term shown in lblxq.
                        if(txtcj.Text=="")
                        {
                            for(int i=0;i<drpxq1.Items.Count;i++)
                            {
                                if(drpxq1.Items[i].Value==xq) drpxq1.Items[i].Selected=true;
                            }
                            
                        }else
                        {
                            for(int i1=0;i1<drpxq1.Items.Count;i1++)
                            {
                                if(drpxq1.Items[i1].Value==lblxq.Text) drpxq1.Items[i1].Selected=true;
                            }
                        } 
                    }
                }
            }catch{}
        }
        #region 保存功能
        /// <summary>
        /// Processes rows in grid order. A bad numeric score marks the cell, shows a message and
        /// stops the loop, so later rows are left unsaved. Other errors show a message for that row
        /// and continue.
        /// </summary>
        private void SaveKc(string tjcs)
        {
            string sql="";
            string xq="";
            string xf="";
            string lrcj="";
            string xwkjgcj="";
            string kclx="";
            string xq1="";
            string cjsx="";
            string strSql="";
            
            // The course's sj flag is read once and decides for every row whether the score comes
            // from the text box or the grade list.
            sql=GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),CommandType.Text,"select sj from py_kc where kcbh='"+SqlText(drpkc.SelectedValue)+"'").ToString();
            for(int i=0;i<dgData.Items.Count;i++)
            {
                strSql="";
                Label lblxh=(Label)this.dgData.Items[i].FindControl("lblxh");      //学生编号
                Label xwk=(Label)this.dgData.Items[i].FindControl("lblxwk");      //是否学位课
                TextBox cj=(TextBox)this.dgData.Items[i].FindControl("txtcj");      //成绩
                DropDownList drpcj=(DropDownList)this.dgData.Items[i].FindControl("drpCJ");      //等级成绩
                DropDownList drpxq=(DropDownList)this.dgData.Items[i].FindControl("drpxq");//学期
                Label lblxq=(Label)this.dgData.Items[i].FindControl("lblxq");//原学期
                xq1=GmisData.DbConfig.GetSetting();
                // Semester number is (months from enrolment date to the term's begin date + 7) / 6
                // in integer division: 0 months gives 1, 5 gives 2, 11 gives 3; it is '1' when
                // either date is missing.
                xq=GmisData.SqlData.ExecuteScalar(xq1,CommandType.Text,
                    "	select dqxq=isnull((datediff(month,(select rxrq from xj where xh='"+SqlText(lblxh.Text)+"'),(select begindate from py_tabterm where termcode='"+SqlText(drpxq.SelectedValue)+"' ))+7)/6,'1')").ToString();
                   
                try
                {
                  
                    if(sql!="1")
                    {                    
                        // An empty numeric score becomes 0, which passes validation and is later
                        // skipped by the lrcj check, so blank rows write nothing.
                        if(cj.Text=="") cj.Text="0"; 
                        if(!this.CtypeInt(cj.Text)||decimal.Parse(cj.Text)<0||decimal.Parse(cj.Text)>100)
                        {
                            cj.BackColor=Color.YellowGreen;
                            PageCtrl.ShowMessage(this,"考核成绩出现非法数据(绿色标记部分)，请修正!");
                            break;
                        }else
                        {
                            lrcj=cj.Text.Trim(); 
                            // kslx is "2" for a score of exactly "0" and "1" otherwise; graded
                            // scores always use "1".
                            kclx=cj.Text.Trim()=="0"?"2":"1";
                       } 
                    }
                    else  //等级成绩
                    {
                         lrcj=drpcj.SelectedValue;
                         kclx="1";
                    }
                    xf=PageBase.ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),CommandType.Text,"select  kcxf from py_kc where kcbh='"+SqlText(this.drpkc.SelectedValue)+"' "),"").ToString();
                    if(xwk!=null)
                    {
                        // Pass mark is py_kc.xwkjgcj for rows marked "1" and fxwkjgcj for the
                        // others, 60 when the column is null; a score under it sets the stored
                        // credit to 0, so 55 against 60 earns no credit.
                        if(xwk.Text=="1")
                         xwkjgcj=PageBase.ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),CommandType.Text,"select xwkjgcj from py_kc where kcbh='"+SqlText(this.drpkc.SelectedValue)+"'"),"60").ToString();
                        else
                         xwkjgcj=PageBase.ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),CommandType.Text,"select fxwkjgcj from py_kc where kcbh='"+SqlText(this.drpkc.SelectedValue)+"'"),"60").ToString();
                            if(decimal.Parse(lrcj)< decimal.Parse(xwkjgcj)) xf="0" ;
                     }
                    cjsx=tjcs;
                    // Rows whose score is "0" are not written; others delete any existing row for
                    // the same student, course and term before inserting, so resaving replaces the
                    // score rather than adding one.
                    if(lrcj.ToString()!="0")
                    {
                        strSql+="delete from py_cj where xh='"+SqlText(lblxh.Text)+"' and kcbh='"+SqlText(drpkc.SelectedValue)+"' and termCode='"+SqlText(drpxq.SelectedValue)+"'";
                        strSql+=" insert into py_cj(xh,termcode,xxxq,kcbh,bjid,cj,kcxf,xwk,kslx,xwbj,cjsx,xklx)";
                        // bjid and xwbj are stored as '0' and xklx as '1' for every row written
                        // here.
                        strSql+=" select '"+SqlText(lblxh.Text)+"','"+SqlText(drpxq.SelectedValue)+"','"+SqlText(xq)+"','"+SqlText(this.drpkc.SelectedValue)+"','0','"+SqlText(lrcj)+"','"+SqlText(xf)+"','"+SqlText(xwk.Text)+"','"+kclx+"','"+SqlText(cjsx)+"','0','1'" ;
                        GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text,strSql);
                    }
                }
                catch
                {
                    PageCtrl.ShowMessage(this,"保存出错！");
                }
                
            }
        }
        #endregion
        

        private void Linkbutton2_Click(object sender, System.EventArgs e)
        {
           SubmitFlag="0";
            SaveKc(SubmitFlag);
            // A message from SaveKc (bad score, save error) stays on this page to be seen.
            if(!this.IsStartupScriptRegistered("1"))
                this.Page.Response.Redirect("CourseGradeEntryPage.aspx",true);
        }

        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent must run before base.OnInit so the handlers, including
            // Page_Load, are attached before the Load event fires.
            base.OnInit(e);
        }
		
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {    
            this.Linkbutton2.Click += new System.EventHandler(this.Linkbutton2_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.ItemDataBound += new DataGridItemEventHandler(dgData_ItemDataBound);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
    }   
}
