/*
 * Creates or edits one py_kkbj row, picked by the id query-string value, together with its dated
 * timetable in py_kkbj_sj and its two student lists in py_kkbj_xkjg. On the first load it fills
 * the form from the stored row and builds a grid of at most 26 weeks by 7 days from the start and
 * end date fields. It then ticks the stored periods in that grid and loads the lb '0' and lb '1'
 * students into chklistrgap and chklistwsxk. Pop-up grids pick a course, a teacher, a room and
 * students, and each grid keeps its page and sort in Session. The repeat buttons copy one day's
 * ticked periods across a date range. cmdAdd_Click writes everything in one SQL transaction, can
 * check room, teacher and student clashes, and rolls back on any clash or error.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text ;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using GmisData;
using LogicLayer; 
using Nsoft.Common;
namespace Gmis.Scheduling
{
	/// <summary>
	///		学生选课情况
	/// </summary>
	public class jzsk_pkedit_fxls : PageBase
	{
        /// <summary>
        /// Runs on every request, before any click or change handler. It first resets which panels
        /// are visible, and only on the first load does it fill the form. Postbacks keep control
        /// state in view state, so the timetable ticks and list items survive a postback without
        /// being reloaded here.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // The course, teacher and room pop-up tables start hidden on every request. Handlers
            // that need one of them run after this method and set it visible again, so at most the
            // pop-up touched by the current postback stays open.
            this.tblkc.Visible = false;
            this.tblrkjs.Visible = false;
            this.tbljs.Visible = false;
            // A non-empty Gmis_LoginUserYx session value shows the lblggjs radio button instead of
            // lblqtyx. BindDataJs turns whichever radio is checked into a yxsh filter for the room
            // grid.
            if (ts.IsNull(Session["Gmis_LoginUserYx"], "").ToString() != "")//如果是院系用户
            {
                lblbyx.Visible = true;
                lblggjs.Visible = true;
                lblqtyx.Visible = false;
            }
            else//如果是dba用户
            {   
                lblbyx.Visible = true;
                lblggjs.Visible = false;
                lblqtyx.Visible = true;
            }
            // Hides week1 to week26 so that only the week table chosen by a later handler is
            // rendered. The cast assumes each of the 26 tables exists on the page. FindControl
            // returning null would make the Visible assignment throw.
            for (int i=1;i<27;i++)
            {
                HtmlTable tblst = (HtmlTable)this.Page.FindControl("week" + i.ToString()) ;
                tblst.Visible = false;
            }
            // Everything below runs on the first load only. On postbacks the controls restore
            // their own state.
            if (!Page.IsPostBack)//如果是第一次进入
            {
                if (ts.IsNull( Request.QueryString["id"],"").ToString()!="") 
                {
                    // Reads the earliest and latest stored dates of this class as yyyy-MM-dd text.
                    // Only the first two columns are used. The week and day counts in this query
                    // are not read.
                    string sql="select min(convert(varchar(10),rq,120)),max(convert(varchar(10),rq,120)),datediff(week,min(rq),max(rq))+1,datediff(day,min(rq),max(rq))+1 from py_kkbj_sj where bjid='"+SqlText(ts.IsNull( Request.QueryString["id"],"").ToString())+"'";
                    DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,sql).Tables[0];
                    // An aggregate query with no matching rows still returns one row whose columns
                    // are null. ToString turns those nulls into empty text, so the next two lines
                    // fall back to today's date for a class with no stored timetable.
                    if (dt.Rows.Count>0)
                    {
                        txtkssksj.Text=dt.Rows[0][0].ToString();
                        txtjssksj.Text=dt.Rows[0][1].ToString(); 
                        if (txtkssksj.Text=="")txtkssksj.Text=System.DateTime.Now.ToString("yyyy-MM-dd");
                        if (txtjssksj.Text=="")txtjssksj.Text=System.DateTime.Now.ToString("yyyy-MM-dd");
                    }
                    else
                    {
                        if (txtkssksj.Text=="")txtkssksj.Text=System.DateTime.Now.ToString("yyyy-MM-dd");
                        if (txtjssksj.Text=="")txtjssksj.Text=System.DateTime.Now.ToString("yyyy-MM-dd");
                    }
                }
                // Must come after the date fields are set, because BindDrop calls BindYf, which
                // builds the week grid from txtkssksj and txtjssksj. It must also come before the
                // term, department and room values below are applied to the lists it binds.
                BindDrop();//绑定下拉菜单

                // Hides the student picker until Linkbutton11 or a search shows it.
                tblskxs.Visible =false;//选择学号
                if (ts.IsNull( Request.QueryString["id"],"").ToString()!="") 
                {
                    ClassOfferingLogic objBj=new ClassOfferingLogic();
                    // Loads the stored class row. Every field of the form below is copied from it,
                    // so the form shows the saved values on first load.
                    py_kkbjDetails objBjdetails=objBj.GetDetails(ts.IsNull( Request.QueryString["id"],"").ToString());
                    // Clears any selection BindDrop made from the current term or the pk_xxxq
                    // session value. It then selects the class's own termcode. If no item has that
                    // value, the list is left with nothing explicitly selected.
                    for (int i = 0; i < droxxxq.Items.Count; i++)
                    {
                        if (droxxxq.Items[i].Selected) droxxxq.Items[i].Selected = false;
                        if (droxxxq.Items[i].Value == objBjdetails.termcode) droxxxq.Items[i].Selected = true;
                    }
                    txtbjsm.Text = objBjdetails.bz;
                    txtbjmc.Text = objBjdetails.bjmc;
                    txtkcbh.Text = objBjdetails.kcbh;
                    // Selects the class's yx value in txtYXSH through PageCtrl.SetDrpValue.
                    // BindDataKc and BindDataJs later read txtYXSH.SelectedValue as the yxsh
                    // filter.
                    PageCtrl.SetDrpValue(txtYXSH, objBjdetails.yx);
                    txtkcmc.Text = objBjdetails.kcmc;
                    txtKCXF.Text = objBjdetails.kcxf;
                    txtKCZXS.Text = objBjdetails.kczxs;
                    txtzjjsbh.Text = objBjdetails.zjjsbh;
                    InstructorLogic objZjjs = new InstructorLogic();
                    // Looks up the zjjsbh stored on the class to show the matching JSXM in
                    // txtzjjsxm.
                    PY_RKJSDetails objZjjsdetails = objZjjs.GetDetails(objBjdetails.zjjsbh);
                    txtzjjsxm.Text = objZjjsdetails.JSXM;
                    txtfjjs.Text = objBjdetails.fjjs;
                    txtjsbh.Text = objBjdetails.jsbh;
                    TeacherInfoLogic py_js = new TeacherInfoLogic();
                    // Looks up the jsbh stored on the class. Its DZ and SKRL fill txtjsmc and
                    // txtjsrnrs.
                    PY_JSJBXXDetails objjsdetails = py_js.GetDetails(objBjdetails.jsbh);
                    txtjsmc.Text = objjsdetails.DZ;
                    txtjsrnrs.Text = objjsdetails.SKRL;
                    // A kkfs value of "1" ticks txtkkfs. Any other value leaves it clear.
                    // cmdAdd_Click writes it back as "1" or "0".
                    if (objBjdetails.kkfs == "1") txtkkfs.Checked = true; else txtkkfs.Checked = false;
                    txtrnrs.Text = objBjdetails.rnrs;
                    txtrnbxrs.Text = objBjdetails.rnbxrs;
                    txtrnxxrs.Text = objBjdetails.rnxxrs;
                    txtsksjms .Text = objBjdetails .sksj;
                    int zc = 0;
                    if (ts.IsNull(Request.QueryString["id"], "").ToString() != "")
                    {
                        // Counts the grid rows the stored range spans with the same datediff
                        // formula that BindYf uses, so zc matches the rows BindYf just built. With
                        // no stored rows the datediff is null, isnull makes it '0', and the loops
                        // below do nothing.
                        string sql = "select min(convert(varchar(10),rq,120)),max(convert(varchar(10),rq,120)),isnull(datediff(week,dateadd(day,-1,min(rq)),dateadd(day,1,max(rq)))+1,'0'),datediff(day,min(rq),max(rq))+1 from py_kkbj_sj where bjid='" + SqlText(ts.IsNull(Request.QueryString["id"], "").ToString()) + "'";
                        DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql).Tables[0];
                        if (dt.Rows.Count > 0) zc = int.Parse(dt.Rows[0][2].ToString());

                        // Walks every grid cell of the stored weeks. Cell names join the week
                        // number and the day digit, so week 12 day 3 is chk123 and lbl123. The
                        // null check skips any name that has no control.
                        for (int i = 1; i <= zc; i++)
                        {
                            for (int j = 1; j <= 7; j++) //checkbox只从1~7
                            {

                                CheckBoxList chk = (CheckBoxList)this.Page.FindControl("chk" + i.ToString() + j.ToString());
                                Label lim = (Label)this.Page.FindControl("lbl" + i.ToString() + j.ToString());
                                if (chk != null && lim != null)
                                {
                                    // Cells outside the date range were cleared by BindYf and have
                                    // no items, so they cost no queries. Each in-range cell runs
                                    // one query per period item. For example, 2 full weeks with 10
                                    // periods per day make 140 lookups.
                                    for (int k = 0; k < chk.Items.Count; k++)
                                    {
                                        // A period is ticked when py_kkbj_sj has a row for this
                                        // bjid, the cell's date label as rq and the item value as
                                        // jcid. The date label must therefore use the same
                                        // yyyy-MM-dd text that BindYf writes.
                                        DataTable dttj = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_kkbj_sj where bjid='" + SqlText(ts.IsNull(Request.QueryString["id"], "").ToString()) + "' and rq='" + SqlText(lim.Text) + "' and jcid='" + SqlText(chk.Items[k].Value) + "'").Tables[0];
                                        if (dttj.Rows.Count > 0) chk.Items[k].Selected = true;

                                    }
                                }
                            }
                        }

                    }
                    // Loads the lb '0' rows into chklistrgap. The union takes each row's display
                    // text from xj when its xh is absent from xj_jxsjbxx, and from xj_jxsjbxx when
                    // it is present. Each xh is therefore named from exactly one source.
                    DataTable dt1 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select id,xh,bjid,lb,xksj,xm=(select xh+' '+xm from xj where xj.xh=a.xh) from py_kkbj_xkjg a where a.lb='0' and  a.bjid='" + SqlText(ts.IsNull(Request.QueryString["id"], "").ToString()) + "' and a.xh not in(select xh from xj_jxsjbxx) union select id,xh,bjid,lb,xksj,xm=(select xh+' '+xm from xj_jxsjbxx where xj_jxsjbxx.xh=a.xh) from py_kkbj_xkjg a where a.lb='0' and  a.bjid='" + SqlText(ts.IsNull(Request.QueryString["id"], "").ToString()) + "' and a.xh in(select xh from xj_jxsjbxx) order by a.xh ").Tables[0];
                    
                    chklistrgap.DataSource = dt1.DefaultView;
                    chklistrgap.DataBind();
                    // Loads the lb '1' rows into chklistwsxk. Here the name always comes from xj.
                    dt1 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select id,xh,bjid,lb,xksj,xm=(select xh+' '+xm from xj where xj.xh=a.xh) from py_kkbj_xkjg a where a.lb='1' and  a.bjid='" + SqlText(ts.IsNull(Request.QueryString["id"], "").ToString()) + "'").Tables[0];
                    chklistwsxk.DataSource = dt1.DefaultView;
                    chklistwsxk.DataBind();

                    // Label2 holds the combined size of both lists. cmdAdd_Click compares it with
                    // txtrnrs and saves it as xkrs, so every handler that changes a list
                    // recomputes it.
                    int intxkrs = chklistrgap.Items.Count + chklistwsxk.Items.Count;

                    Label2.Text = intxkrs.ToString();
                    lblbxrs.Text = chklistrgap.Items.Count.ToString();
                    lblxxrs.Text = chklistwsxk.Items.Count.ToString();
                    // Shows the skfs text whose skfsm equals the class's kkfs. The cast expects a
                    // string result or null.
                    lblskfs.Text = (string)SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select skfs from dm_skfs where skfsm='" + SqlText(objBjdetails.kkfs) + "'");
                }
            }
        }
        #region 绑定下拉菜单 BindDrop() ,绑定学期
        /// <summary>
        /// Fills every list on the page in dependency order. The term must be chosen before
        /// BindDropYpbj, drpyx before BindDropZy and drpzyxwbjnj before BindDropbj, because each of
        /// those reads the earlier list's selected value.
        /// </summary>
        private void BindDrop()
        {
            // The whole DataSet is given as the source, so binding uses its first table, which is
            // the termcode and termname query result.
            droxxxq.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select termcode,termname from py_tabterm");
            droxxxq.DataTextField = "termname";
            droxxxq.DataValueField = "termcode";
            droxxxq.DataBind();
            // ExecuteScalar returns the first column of the first row, so the comparison uses the
            // termcode of the row with currentxq '1'. That scalar query runs once for every list
            // item.
            for (int i = 0; i < droxxxq.Items.Count; i++) if (droxxxq.Items[i].Value ==ts.IsNull( SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select termcode,termname from py_tabterm where currentxq='1'"),"").ToString()) droxxxq.Items[i].Selected = true;

            // The term list is read-only on this page. It changes only through the code below or
            // in Page_Load.
            droxxxq.Enabled = false;

            string bmdm = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select xwhbh from py_xs where xsbh='" + this.Session["Gmis_LoginUserYx"].ToString() + "'"), "").ToString();
            // Reads Gmis_LoginUserYx directly with ToString, so this method assumes the session
            // entry exists. Both branches bind the same py_xs table to txtYXSH and droyx. Only the
            // administrator branch orders the rows by xsbh.
            if (this.Session["Gmis_LoginUserYx"].ToString() != "")//普通用户
            {
                txtYXSH.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs ").Tables[0].DefaultView;
                txtYXSH.DataTextField = "xsmc";
                txtYXSH.DataValueField = "xsbh";
                txtYXSH.DataBind();
                droyx.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs ").Tables[0].DefaultView;
                droyx.DataTextField = "xsmc";
                droyx.DataValueField = "xsbh";
                droyx.DataBind();
            }
            else//系统管理员
            {
                txtYXSH.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs order by xsbh").Tables[0].DefaultView;
                txtYXSH.DataTextField = "xsmc";
                txtYXSH.DataValueField = "xsbh";
                txtYXSH.DataBind();
                droyx.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs order by xsbh").Tables[0].DefaultView;
                droyx.DataTextField = "xsmc";
                droyx.DataValueField = "xsbh";
                droyx.DataBind();
            }
            // Only an empty session value, the administrator case, gets a blank first option.
            // Other users therefore always have a real department selected in txtYXSH and droyx.
            if (this.Session["Gmis_LoginUserYx"].ToString() == "")
            {
                txtYXSH.Items.Insert(0, new ListItem("--请选择--", ""));//插入空选项是因为已设置了txtYXSH.SelectedValue
                droyx.Items.Insert(0, new ListItem("--请选择--", ""));
            }
            // A term stored in Session["pk_xxxq"] overrides the current-term selection made above.
            // On the first load, Page_Load then overrides it again with the class's own term.
            if (ts.IsNull(Session["pk_xxxq"], "").ToString() != "") 
            {
                for (int i = 0; i < droxxxq.Items.Count; i++)
                {
                    if (droxxxq.Items[i].Selected) droxxxq.Items[i].Selected = false;
                    if (droxxxq.Items[i].Value == Session["pk_xxxq"].ToString())  droxxxq.Items[i].Selected = true;
                }
            }
            // BindYf reads the date fields, which Page_Load has already set on the first load. It
            // also resets the week list and the day lists.
            BindYf();//绑定预分班时间
            BindDropYx();//绑定院系
            BindDropZy();//绑定专业
            BindDropXxdd();//绑定上课地点
            BindDropYpbj();//绑定预排班级
            BindDropXxfs();//绑定授课方式
            // Fills the grade picker of the SearchNj control. BindDataChoxs and Linkbutton15_Click
            // read its njValue as a filter.
            SearchNj1.BindDrop(false);//绑定年级
            BindDropbjnj();
            BindDropbj();//绑定班级
            // drpxslb gets no blank option, so the student search always filters on some xslb when
            // it uses this list.
            DataView myDV = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from dm_xslb").Tables[0].DefaultView;
            drpxslb.DataSource = myDV;
            drpxslb.DataTextField = "xslb";
            drpxslb.DataValueField = "xslbm";
            drpxslb.DataBind();
        }
        #endregion
 
        /// <summary>
        /// 默认
        /// </summary>
        /// <param name="e"></param>
        override protected void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            InitializeComponent();
            // InitializeComponent runs before base.OnInit, so the Load handler and every control
            // handler are wired before the page lifecycle continues.
            base.OnInit(e);
        }
		
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {    
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            this.choosekc.Click += new System.EventHandler(this.choosekc_Click);
            this.LinkButton1.Click += new System.EventHandler(this.LinkButton1_Click);
            this.txtKCZXS.TextChanged += new System.EventHandler(this.txtKCZXS_TextChanged);
            this.LinkButton2.Click += new System.EventHandler(this.LinkButton2_Click);
            this.LinkButton8.Click += new System.EventHandler(this.LinkButton8_Click);
            this.btnsksjqd.Click += new System.Web.UI.ImageClickEventHandler(this.btnsksjqd_Click);
            this.rblYf.SelectedIndexChanged += new System.EventHandler(this.rblYf_SelectedIndexChanged);
            this.Button1.Click += new System.EventHandler(this.Button1_Click);
            this.Button2.Click += new System.EventHandler(this.Button2_Click);
            this.Button3.Click += new System.EventHandler(this.Button3_Click);
            this.Linkbutton11.Click += new System.EventHandler(this.Linkbutton11_Click);
            this.Linkbutton12.Click += new System.EventHandler(this.Linkbutton12_Click);
            this.btnxz.Click += new System.EventHandler(this.btnxz_Click);
            this.btnxh.Click += new System.EventHandler(this.btnxh_Click);
            this.btncxxs.Click += new System.EventHandler(this.btncxxs_Click);
            this.btnhkxs.Click += new System.EventHandler(this.btnhkxs_Click);
            this.Linkbutton13.Click += new System.EventHandler(this.Linkbutton13_Click);
            this.btnxz_wsxk.Click += new System.EventHandler(this.btnxz_wsxk_Click);
            this.ImageButton1.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click);
            this.Linkbutton6.Click += new System.EventHandler(this.Linkbutton6_Click);
            this.lblbyx.CheckedChanged += new System.EventHandler(this.lbybyx_CheckedChanged);
            this.lblggjs.CheckedChanged += new System.EventHandler(this.lblggjs_CheckedChanged);
            this.lblqtyx.CheckedChanged += new System.EventHandler(this.lblqtyx_CheckedChanged);
            this.dgDataJs.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgDataJs_PageIndexChanged);
            this.dgDataJs.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgDataJs_SortCommand);
            this.dgDataJs.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgDataJs_UpdateCommand);
            this.Imagebutton2.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton2_Click);
            this.cmdSeachEmp.Click += new System.EventHandler(this.cmdSeachEmp_Click);
            this.dgDatakc.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgDatakc_PageIndexChanged);
            this.dgDatakc.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgDatakc_SortCommand);
            this.dgDatakc.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgDatakc_UpdateCommand);
            this.Imagebutton3.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton3_Click);
            this.Linkbutton4.Click += new System.EventHandler(this.Linkbutton4_Click);
            this.dgDatarkjs.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgDatarkjs_PageIndexChanged);
            this.dgDatarkjs.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgDatarkjs_SortCommand);
            this.dgDatarkjs.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgDatarkjs_UpdateCommand);
            this.Imagebutton4.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton4_Click);
            this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
            this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
            this.dgDataXs1.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgDataXs1_PageIndexChanged);
            this.dgDataXs1.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgDataXs1_SortCommand);
            this.dgDataXs1.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgDataXs1_UpdateCommand);
            this.Linkbutton14.Click += new System.EventHandler(this.Linkbutton14_Click);
            this.Linkbutton15.Click += new System.EventHandler(this.Linkbutton15_Click);
            this.drpzyxwbjnj.SelectedIndexChanged += new System.EventHandler(this.drpzyxwbjnj_SelectedIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #region 公开变量（全部用公开变量）
        protected System.Web.UI.WebControls.LinkButton cmdAdd;   //增加，修改
        protected System.Web.UI.WebControls.CheckBoxList chkxslb;//学时类别
        protected System.Web.UI.WebControls.TextBox txtzy;
        protected System.Web.UI.WebControls.DropDownList txtKCJBM;//课程级别
        protected System.Web.UI.WebControls.DropDownList txtKCLBM;//课程类别
        protected System.Web.UI.WebControls.TextBox txtKCXF;//课程学分
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
        protected System.Web.UI.WebControls.TextBox txtKCZXS;//课程总学时
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;
        protected System.Web.UI.WebControls.DropDownList txtKKJJ;//开课季节
        protected System.Web.UI.WebControls.DropDownList txtJLCS;//每周教令次数
        protected System.Web.UI.WebControls.TextBox txtKCJJ;//课程简介
        protected System.Web.UI.WebControls.TextBox txtKCYQ;//课程要求
        protected System.Web.UI.WebControls.TextBox txtQXKC;//取消课程
        protected System.Web.UI.WebControls.TextBox txtckwx;
        protected System.Web.UI.WebControls.TextBox txtBZ;
        protected System.Web.UI.WebControls.TextBox txtsj;//实践
        protected System.Web.UI.WebControls.TextBox txtbjmc;//班级名称
        protected System.Web.UI.WebControls.TextBox txtkcbh;//课程编号
        /// <summary>
        /// Ticked means kkfs "1" when saved. Cleared means "0".
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox txtkkfs;//开课方式
        protected System.Web.UI.WebControls.TextBox txtzjjsxm;//主讲教师姓名
        protected System.Web.UI.WebControls.TextBox txtzjjsbh;//主讲教师编号
        protected System.Web.UI.WebControls.TextBox txtskfs;//授课方式
        protected System.Web.UI.WebControls.TextBox txtjsmc;//教室名称
        protected System.Web.UI.WebControls.TextBox txtrnrs;//容纳人数
        protected System.Web.UI.WebControls.TextBox txtjsrnrs;//教室容纳人数
        protected System.Web.UI.WebControls.TextBox txtjslx;//教室类型
        protected System.Web.UI.WebControls.TextBox txtrnbxrs;//容纳人数(包修)
        protected System.Web.UI.WebControls.TextBox txtrnxxrs;//容纳人数(选修)
        protected System.Web.UI.WebControls.TextBox txtfjjs;//辅教教师
        protected System.Web.UI.WebControls.TextBox txtjsbh;//教师编号
        protected System.Web.UI.WebControls.TextBox txtkcmc;//课程名称
        protected System.Web.UI.HtmlControls.HtmlTable tbljs;
         protected System.Web.UI.HtmlControls.HtmlTable tblkc;
        /// <summary>
        /// Holds the combined count of chklistrgap and chklistwsxk. It is refreshed by each handler
        /// that changes those lists and read by cmdAdd_Click for the capacity check and the xkrs
        /// value.
        /// </summary>
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.ImageButton ImageButton1;
        protected System.Web.UI.WebControls.ImageButton Imagebutton2;
        protected System.Web.UI.WebControls.ImageButton Imagebutton3;
        protected System.Web.UI.WebControls.LinkButton choosekc;
        protected System.Web.UI.WebControls.LinkButton LinkButton1;
        protected System.Web.UI.WebControls.LinkButton LinkButton2;
        protected System.Web.UI.HtmlControls.HtmlTable tblrkjs;
        protected System.Web.UI.WebControls.LinkButton cmdSeachEmp;
        protected System.Web.UI.WebControls.DataGrid dgDatakc;
        protected System.Web.UI.WebControls.TextBox txtSeachkc;
        protected System.Web.UI.WebControls.TextBox txtsearchrkjs;
        protected System.Web.UI.WebControls.LinkButton Linkbutton4;
        protected System.Web.UI.WebControls.DataGrid dgDatarkjs;
        protected System.Web.UI.WebControls.LinkButton Linkbutton6;
        protected System.Web.UI.WebControls.TextBox txtsearchjs;
        protected System.Web.UI.WebControls.DataGrid dgDataJs;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.Label Label5;
        protected System.Web.UI.WebControls.Label Label6;
        protected System.Web.UI.WebControls.Label Label7;
        protected System.Web.UI.WebControls.Label Label8;
        protected System.Web.UI.WebControls.Label Label9;
        /// <summary>
        /// One item per grid week, with the week number as its value. Its selected index plus one
        /// names the weekN table and the chkN row that the repeat buttons use as their source week.
        /// </summary>
        protected System.Web.UI.WebControls.RadioButtonList rblYf;
        protected System.Web.UI.WebControls.ValidationSummary valSum;
        
        protected System.Web.UI.WebControls.Label lbl1;
        /// <summary>
        /// First of the 26 week tables week1 to week26. Page_Load hides them all on each request,
        /// and rblYf handlers show one at a time.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlTable week1;
        protected System.Web.UI.WebControls.CheckBoxList CheckBoxList1;
        protected System.Web.UI.WebControls.CheckBoxList CheckBoxList2;
        protected System.Web.UI.WebControls.CheckBoxList CheckBoxList3;
        protected System.Web.UI.WebControls.Label Label10;
        protected System.Web.UI.WebControls.CheckBoxList CheckBoxList4;
        protected System.Web.UI.WebControls.CheckBoxList CheckBoxList5;
        protected System.Web.UI.WebControls.CheckBoxList CheckBoxList6;
        protected System.Web.UI.WebControls.CheckBoxList CheckBoxList7;
        protected System.Web.UI.WebControls.Label Label11;
        protected System.Web.UI.WebControls.Label lbl2;
        protected System.Web.UI.WebControls.Label lbl5;
        protected System.Web.UI.WebControls.Label lbl6;
        protected System.Web.UI.WebControls.Label lbl7;
        /// <summary>
        /// Filled by BindYf and GetCheckbox, indexed by week 1 to 26 and day 1 to 7. Index 0 of
        /// each dimension is left empty. The array is rebuilt whenever BindYf runs and is not kept
        /// between requests.
        /// </summary>
        protected System.Web.UI.WebControls.Label[][] lbl;
        /// <summary>
        /// Same layout as lbl. chk[i][j] is the period list for the cell whose date lbl[i][j]
        /// shows.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBoxList[][] chk;

        /// <summary>
        /// Cell controls follow the pattern lbl or chk plus week number plus day digit, where day 1
        /// is Monday and day 7 is Sunday. Code elsewhere finds them by building these names for
        /// FindControl, so renaming one breaks loading, saving and copying for that cell.
        /// </summary>
        protected System.Web.UI.WebControls.Label lbl11;
        protected System.Web.UI.WebControls.CheckBoxList chk11;
        protected System.Web.UI.WebControls.Label lbl12;
        protected System.Web.UI.WebControls.CheckBoxList chk12;
        protected System.Web.UI.WebControls.Label lbl13;
        protected System.Web.UI.WebControls.CheckBoxList chk13;
        protected System.Web.UI.WebControls.Label lbl14;
        protected System.Web.UI.WebControls.CheckBoxList chk14;
        protected System.Web.UI.WebControls.Label lbl15;
        protected System.Web.UI.WebControls.CheckBoxList chk15;
        protected System.Web.UI.WebControls.Label lbl16;
        protected System.Web.UI.WebControls.CheckBoxList chk16;
        protected System.Web.UI.WebControls.Label lbl17;
        protected System.Web.UI.WebControls.CheckBoxList chk17;
        protected System.Web.UI.HtmlControls.HtmlTable tblchosksj;
        protected System.Web.UI.WebControls.LinkButton LinkButton8;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.Label Label12;
        protected System.Web.UI.WebControls.Label Label13;
        protected System.Web.UI.WebControls.Label Label14;
        protected System.Web.UI.WebControls.Label Label15;
        protected System.Web.UI.WebControls.Label lbl21;
        protected System.Web.UI.WebControls.CheckBoxList chk21;
        protected System.Web.UI.WebControls.Label lbl22;
        protected System.Web.UI.WebControls.CheckBoxList chk22;
        protected System.Web.UI.WebControls.Label lbl23;
        protected System.Web.UI.WebControls.CheckBoxList chk23;
        protected System.Web.UI.WebControls.Label lbl24;
        protected System.Web.UI.WebControls.CheckBoxList chk24;
        protected System.Web.UI.WebControls.Label lbl25;
        protected System.Web.UI.WebControls.CheckBoxList chk25;
        protected System.Web.UI.WebControls.Label lbl26;
        protected System.Web.UI.WebControls.CheckBoxList chk26;
        protected System.Web.UI.WebControls.Label lbl27;
        protected System.Web.UI.WebControls.CheckBoxList chk27;
        protected System.Web.UI.WebControls.Label Label16;
        protected System.Web.UI.WebControls.Label Label17;
        protected System.Web.UI.WebControls.Label Label18;
        protected System.Web.UI.WebControls.Label Label19;
        protected System.Web.UI.WebControls.Label Label20;
        protected System.Web.UI.WebControls.Label Label21;
        protected System.Web.UI.WebControls.Label Label22;
        protected System.Web.UI.WebControls.Label lbl31;
        protected System.Web.UI.WebControls.CheckBoxList chk31;
        protected System.Web.UI.WebControls.Label lbl32;
        protected System.Web.UI.WebControls.CheckBoxList chk32;
        protected System.Web.UI.WebControls.Label lbl33;
        protected System.Web.UI.WebControls.CheckBoxList chk33;
        protected System.Web.UI.WebControls.Label lbl34;
        protected System.Web.UI.WebControls.CheckBoxList chk34;
        protected System.Web.UI.WebControls.Label lbl35;
        protected System.Web.UI.WebControls.CheckBoxList chk35;
        protected System.Web.UI.WebControls.Label lbl36;
        protected System.Web.UI.WebControls.CheckBoxList chk36;
        protected System.Web.UI.WebControls.Label lbl37;
        protected System.Web.UI.WebControls.CheckBoxList chk37;
        protected System.Web.UI.WebControls.Label Label23;
        protected System.Web.UI.WebControls.Label Label24;
        protected System.Web.UI.WebControls.Label Label25;
        protected System.Web.UI.WebControls.Label Label26;
        protected System.Web.UI.WebControls.Label Label27;
        protected System.Web.UI.WebControls.Label Label28;
        protected System.Web.UI.WebControls.Label Label29;
        protected System.Web.UI.WebControls.Label lbl41;
        protected System.Web.UI.WebControls.CheckBoxList chk41;
        protected System.Web.UI.WebControls.Label lbl42;
        protected System.Web.UI.WebControls.CheckBoxList chk42;
        protected System.Web.UI.WebControls.Label lbl43;
        protected System.Web.UI.WebControls.CheckBoxList chk43;
        protected System.Web.UI.WebControls.Label lbl44;
        protected System.Web.UI.WebControls.CheckBoxList chk44;
        protected System.Web.UI.WebControls.Label lbl45;
        protected System.Web.UI.WebControls.CheckBoxList chk45;
        protected System.Web.UI.WebControls.Label lbl46;
        protected System.Web.UI.WebControls.CheckBoxList chk46;
        protected System.Web.UI.WebControls.Label lbl47;
        protected System.Web.UI.WebControls.CheckBoxList chk47;
        protected System.Web.UI.WebControls.Label Label30;
        protected System.Web.UI.WebControls.Label Label31;
        protected System.Web.UI.WebControls.Label Label32;
        protected System.Web.UI.WebControls.Label Label33;
        protected System.Web.UI.WebControls.Label Label34;
        protected System.Web.UI.WebControls.Label Label35;
        protected System.Web.UI.WebControls.Label Label36;
        protected System.Web.UI.WebControls.Label lbl51;
        protected System.Web.UI.WebControls.CheckBoxList chk51;
        protected System.Web.UI.WebControls.Label lbl52;
        protected System.Web.UI.WebControls.CheckBoxList chk52;
        protected System.Web.UI.WebControls.Label lbl53;
        protected System.Web.UI.WebControls.CheckBoxList chk53;
        protected System.Web.UI.WebControls.Label lbl54;
        protected System.Web.UI.WebControls.CheckBoxList chk54;
        protected System.Web.UI.WebControls.Label lbl55;
        protected System.Web.UI.WebControls.CheckBoxList chk55;
        protected System.Web.UI.WebControls.Label lbl56;
        protected System.Web.UI.WebControls.CheckBoxList chk56;
        protected System.Web.UI.WebControls.Label lbl57;
        protected System.Web.UI.WebControls.CheckBoxList chk57;
        protected System.Web.UI.WebControls.Label Label37;
        protected System.Web.UI.WebControls.Label Label38;
        protected System.Web.UI.WebControls.Label Label39;
        protected System.Web.UI.WebControls.Label Label40;
        protected System.Web.UI.WebControls.Label Label41;
        protected System.Web.UI.WebControls.Label Label42;
        protected System.Web.UI.WebControls.Label Label43;
        protected System.Web.UI.WebControls.Label lbl61;
        protected System.Web.UI.WebControls.CheckBoxList chk61;
        protected System.Web.UI.WebControls.Label lbl62;
        protected System.Web.UI.WebControls.CheckBoxList chk62;
        protected System.Web.UI.WebControls.Label lbl63;
        protected System.Web.UI.WebControls.CheckBoxList chk63;
        protected System.Web.UI.WebControls.Label lbl64;
        protected System.Web.UI.WebControls.CheckBoxList chk64;
        protected System.Web.UI.WebControls.Label lbl65;
        protected System.Web.UI.WebControls.CheckBoxList chk65;
        protected System.Web.UI.WebControls.Label lbl66;
        protected System.Web.UI.WebControls.CheckBoxList chk66;
        protected System.Web.UI.WebControls.Label lbl67;
        protected System.Web.UI.WebControls.CheckBoxList chk67;
        protected System.Web.UI.WebControls.Label Label44;
        protected System.Web.UI.WebControls.Label Label45;
        protected System.Web.UI.WebControls.Label Label46;
        protected System.Web.UI.WebControls.Label Label47;
        protected System.Web.UI.WebControls.Label Label48;
        protected System.Web.UI.WebControls.Label Label49;
        protected System.Web.UI.WebControls.Label Label50;
        protected System.Web.UI.WebControls.Label lbl71;
        protected System.Web.UI.WebControls.CheckBoxList chk71;
        protected System.Web.UI.WebControls.Label lbl72;
        protected System.Web.UI.WebControls.CheckBoxList chk72;
        protected System.Web.UI.WebControls.Label lbl73;
        protected System.Web.UI.WebControls.CheckBoxList chk73;
        protected System.Web.UI.WebControls.Label lbl74;
        protected System.Web.UI.WebControls.CheckBoxList chk74;
        protected System.Web.UI.WebControls.Label lbl75;
        protected System.Web.UI.WebControls.CheckBoxList chk75;
        protected System.Web.UI.WebControls.Label lbl76;
        protected System.Web.UI.WebControls.CheckBoxList chk76;
        protected System.Web.UI.WebControls.Label lbl77;
        protected System.Web.UI.WebControls.CheckBoxList chk77;
        protected System.Web.UI.WebControls.Label Label51;
        protected System.Web.UI.WebControls.Label Label52;
        protected System.Web.UI.WebControls.Label Label53;
        protected System.Web.UI.WebControls.Label Label54;
        protected System.Web.UI.WebControls.Label Label55;
        protected System.Web.UI.WebControls.Label Label56;
        protected System.Web.UI.WebControls.Label Label57;
        protected System.Web.UI.WebControls.Label lbl81;
        protected System.Web.UI.WebControls.CheckBoxList chk81;
        protected System.Web.UI.WebControls.Label lbl82;
        protected System.Web.UI.WebControls.CheckBoxList chk82;
        protected System.Web.UI.WebControls.Label lbl83;
        protected System.Web.UI.WebControls.CheckBoxList chk83;
        protected System.Web.UI.WebControls.Label lbl84;
        protected System.Web.UI.WebControls.CheckBoxList chk84;
        protected System.Web.UI.WebControls.Label lbl85;
        protected System.Web.UI.WebControls.CheckBoxList chk85;
        protected System.Web.UI.WebControls.Label lbl86;
        protected System.Web.UI.WebControls.CheckBoxList chk86;
        protected System.Web.UI.WebControls.Label lbl87;
        protected System.Web.UI.WebControls.CheckBoxList chk87;
        protected System.Web.UI.WebControls.Label Label58;
        protected System.Web.UI.WebControls.Label Label59;
        protected System.Web.UI.WebControls.Label Label60;
        protected System.Web.UI.WebControls.Label Label61;
        protected System.Web.UI.WebControls.Label Label62;
        protected System.Web.UI.WebControls.Label Label63;
        protected System.Web.UI.WebControls.Label Label64;
        protected System.Web.UI.WebControls.Label lbl91;
        protected System.Web.UI.WebControls.CheckBoxList chk91;
        protected System.Web.UI.WebControls.Label lbl92;
        protected System.Web.UI.WebControls.CheckBoxList chk92;
        protected System.Web.UI.WebControls.Label lbl93;
        protected System.Web.UI.WebControls.CheckBoxList chk93;
        protected System.Web.UI.WebControls.Label lbl94;
        protected System.Web.UI.WebControls.CheckBoxList chk94;
        protected System.Web.UI.WebControls.Label lbl95;
        protected System.Web.UI.WebControls.CheckBoxList chk95;
        protected System.Web.UI.WebControls.Label lbl96;
        protected System.Web.UI.WebControls.CheckBoxList chk96;
        protected System.Web.UI.WebControls.Label lbl97;
        protected System.Web.UI.WebControls.CheckBoxList chk97;
        protected System.Web.UI.WebControls.Label Label65;
        protected System.Web.UI.WebControls.Label Label66;
        protected System.Web.UI.WebControls.Label Label67;
        protected System.Web.UI.WebControls.Label Label68;
        protected System.Web.UI.WebControls.Label Label69;
        protected System.Web.UI.WebControls.Label Label70;
        protected System.Web.UI.WebControls.Label Label71;
        protected System.Web.UI.WebControls.Label lbl101;
        protected System.Web.UI.WebControls.CheckBoxList chk101;
        protected System.Web.UI.WebControls.Label lbl102;
        protected System.Web.UI.WebControls.CheckBoxList chk102;
        protected System.Web.UI.WebControls.Label lbl103;
        protected System.Web.UI.WebControls.CheckBoxList chk103;
        protected System.Web.UI.WebControls.Label lbl104;
        protected System.Web.UI.WebControls.CheckBoxList chk104;
        protected System.Web.UI.WebControls.Label lbl105;
        protected System.Web.UI.WebControls.CheckBoxList chk105;
        protected System.Web.UI.WebControls.Label lbl106;
        protected System.Web.UI.WebControls.CheckBoxList chk106;
        protected System.Web.UI.WebControls.Label lbl107;
        protected System.Web.UI.WebControls.CheckBoxList chk107;
        protected System.Web.UI.WebControls.Label Label72;
        protected System.Web.UI.WebControls.Label Label73;
        protected System.Web.UI.WebControls.Label Label74;
        protected System.Web.UI.WebControls.Label Label75;
        protected System.Web.UI.WebControls.Label Label76;
        protected System.Web.UI.WebControls.Label Label77;
        protected System.Web.UI.WebControls.Label Label78;
        protected System.Web.UI.WebControls.Label lbl111;
        protected System.Web.UI.WebControls.CheckBoxList chk111;
        protected System.Web.UI.WebControls.Label lbl112;
        protected System.Web.UI.WebControls.CheckBoxList chk112;
        protected System.Web.UI.WebControls.Label lbl113;
        protected System.Web.UI.WebControls.CheckBoxList chk113;
        protected System.Web.UI.WebControls.Label lbl114;
        protected System.Web.UI.WebControls.CheckBoxList chk114;
        protected System.Web.UI.WebControls.Label lbl115;
        protected System.Web.UI.WebControls.CheckBoxList chk115;
        protected System.Web.UI.WebControls.Label lbl116;
        protected System.Web.UI.WebControls.CheckBoxList chk116;
        protected System.Web.UI.WebControls.Label lbl117;
        protected System.Web.UI.WebControls.CheckBoxList chk117;
        protected System.Web.UI.WebControls.Label Label79;
        protected System.Web.UI.WebControls.Label Label80;
        protected System.Web.UI.WebControls.Label Label81;
        protected System.Web.UI.WebControls.Label Label82;
        protected System.Web.UI.WebControls.Label Label83;
        protected System.Web.UI.WebControls.Label Label84;
        protected System.Web.UI.WebControls.Label Label85;
        protected System.Web.UI.WebControls.Label lbl121;
        protected System.Web.UI.WebControls.CheckBoxList chk121;
        protected System.Web.UI.WebControls.Label lbl122;
        protected System.Web.UI.WebControls.CheckBoxList chk122;
        protected System.Web.UI.WebControls.Label lbl123;
        protected System.Web.UI.WebControls.CheckBoxList chk123;
        protected System.Web.UI.WebControls.Label lbl124;
        protected System.Web.UI.WebControls.CheckBoxList chk124;
        protected System.Web.UI.WebControls.Label lbl125;
        protected System.Web.UI.WebControls.CheckBoxList chk125;
        protected System.Web.UI.WebControls.Label lbl126;
        protected System.Web.UI.WebControls.CheckBoxList chk126;
        protected System.Web.UI.WebControls.Label lbl127;
        protected System.Web.UI.WebControls.CheckBoxList chk127;
        protected System.Web.UI.WebControls.Label Label86;
        protected System.Web.UI.WebControls.Label Label87;
        protected System.Web.UI.WebControls.Label Label88;
        protected System.Web.UI.WebControls.Label Label89;
        protected System.Web.UI.WebControls.Label Label90;
        protected System.Web.UI.WebControls.Label Label91;
        protected System.Web.UI.WebControls.Label Label92;
        protected System.Web.UI.WebControls.Label lbl131;
        protected System.Web.UI.WebControls.CheckBoxList chk131;
        protected System.Web.UI.WebControls.Label lbl132;
        protected System.Web.UI.WebControls.CheckBoxList chk132;
        protected System.Web.UI.WebControls.Label lbl133;
        protected System.Web.UI.WebControls.CheckBoxList chk133;
        protected System.Web.UI.WebControls.Label lbl134;
        protected System.Web.UI.WebControls.CheckBoxList chk134;
        protected System.Web.UI.WebControls.Label lbl135;
        protected System.Web.UI.WebControls.CheckBoxList chk135;
        protected System.Web.UI.WebControls.Label lbl136;
        protected System.Web.UI.WebControls.CheckBoxList chk136;
        protected System.Web.UI.WebControls.Label lbl137;
        protected System.Web.UI.WebControls.CheckBoxList chk137;
        protected System.Web.UI.WebControls.Label Label93;
        protected System.Web.UI.WebControls.Label Label94;
        protected System.Web.UI.WebControls.Label Label95;
        protected System.Web.UI.WebControls.Label Label96;
        protected System.Web.UI.WebControls.Label Label97;
        protected System.Web.UI.WebControls.Label Label98;
        protected System.Web.UI.WebControls.Label Label99;
        protected System.Web.UI.WebControls.Label lbl141;
        protected System.Web.UI.WebControls.CheckBoxList chk141;
        protected System.Web.UI.WebControls.Label lbl142;
        protected System.Web.UI.WebControls.CheckBoxList chk142;
        protected System.Web.UI.WebControls.Label lbl143;
        protected System.Web.UI.WebControls.CheckBoxList chk143;
        protected System.Web.UI.WebControls.Label lbl144;
        protected System.Web.UI.WebControls.CheckBoxList chk144;
        protected System.Web.UI.WebControls.Label lbl145;
        protected System.Web.UI.WebControls.CheckBoxList chk145;
        protected System.Web.UI.WebControls.Label lbl146;
        protected System.Web.UI.WebControls.CheckBoxList chk146;
        protected System.Web.UI.WebControls.Label lbl147;
        protected System.Web.UI.WebControls.CheckBoxList chk147;
        protected System.Web.UI.WebControls.Label Label100;
        protected System.Web.UI.WebControls.Label Label101;
        protected System.Web.UI.WebControls.Label Label102;
        protected System.Web.UI.WebControls.Label Label103;
        protected System.Web.UI.WebControls.Label Label104;
        protected System.Web.UI.WebControls.Label Label105;
        protected System.Web.UI.WebControls.Label Label106;
        protected System.Web.UI.WebControls.Label lbl151;
        protected System.Web.UI.WebControls.CheckBoxList chk151;
        protected System.Web.UI.WebControls.Label lbl152;
        protected System.Web.UI.WebControls.CheckBoxList chk152;
        protected System.Web.UI.WebControls.Label lbl153;
        protected System.Web.UI.WebControls.CheckBoxList chk153;
        protected System.Web.UI.WebControls.Label lbl154;
        protected System.Web.UI.WebControls.CheckBoxList chk154;
        protected System.Web.UI.WebControls.Label lbl155;
        protected System.Web.UI.WebControls.CheckBoxList chk155;
        protected System.Web.UI.WebControls.Label lbl156;
        protected System.Web.UI.WebControls.CheckBoxList chk156;
        protected System.Web.UI.WebControls.Label lbl157;
        protected System.Web.UI.WebControls.CheckBoxList chk157;
        protected System.Web.UI.WebControls.Label Label107;
        protected System.Web.UI.WebControls.Label Label108;
        protected System.Web.UI.WebControls.Label Label109;
        protected System.Web.UI.WebControls.Label Label110;
        protected System.Web.UI.WebControls.Label Label111;
        protected System.Web.UI.WebControls.Label Label112;
        protected System.Web.UI.WebControls.Label Label113;
        protected System.Web.UI.WebControls.Label lbl161;
        protected System.Web.UI.WebControls.CheckBoxList chk161;
        protected System.Web.UI.WebControls.Label lbl162;
        protected System.Web.UI.WebControls.CheckBoxList chk162;
        protected System.Web.UI.WebControls.Label lbl163;
        protected System.Web.UI.WebControls.CheckBoxList chk163;
        protected System.Web.UI.WebControls.Label lbl164;
        protected System.Web.UI.WebControls.CheckBoxList chk164;
        protected System.Web.UI.WebControls.Label lbl165;
        protected System.Web.UI.WebControls.CheckBoxList chk165;
        protected System.Web.UI.WebControls.Label lbl166;
        protected System.Web.UI.WebControls.CheckBoxList chk166;
        protected System.Web.UI.WebControls.Label lbl167;
        protected System.Web.UI.WebControls.CheckBoxList chk167;
        protected System.Web.UI.WebControls.Label Label114;
        protected System.Web.UI.WebControls.Label Label115;
        protected System.Web.UI.WebControls.Label Label116;
        protected System.Web.UI.WebControls.Label Label117;
        protected System.Web.UI.WebControls.Label Label118;
        protected System.Web.UI.WebControls.Label Label119;
        protected System.Web.UI.WebControls.Label Label120;
        protected System.Web.UI.WebControls.Label lbl171;
        protected System.Web.UI.WebControls.CheckBoxList chk171;
        protected System.Web.UI.WebControls.Label lbl172;
        protected System.Web.UI.WebControls.CheckBoxList chk172;
        protected System.Web.UI.WebControls.Label lbl173;
        protected System.Web.UI.WebControls.CheckBoxList chk173;
        protected System.Web.UI.WebControls.Label lbl174;
        protected System.Web.UI.WebControls.CheckBoxList chk174;
        protected System.Web.UI.WebControls.Label lbl175;
        protected System.Web.UI.WebControls.CheckBoxList chk175;
        protected System.Web.UI.WebControls.Label lbl176;
        protected System.Web.UI.WebControls.CheckBoxList chk176;
        protected System.Web.UI.WebControls.Label lbl177;
        protected System.Web.UI.WebControls.CheckBoxList chk177;
        protected System.Web.UI.WebControls.Label Label121;
        protected System.Web.UI.WebControls.Label Label122;
        protected System.Web.UI.WebControls.Label Label123;
        protected System.Web.UI.WebControls.Label Label124;
        protected System.Web.UI.WebControls.Label Label125;
        protected System.Web.UI.WebControls.Label Label126;
        protected System.Web.UI.WebControls.Label Label127;
        protected System.Web.UI.WebControls.Label lbl181;
        protected System.Web.UI.WebControls.CheckBoxList chk181;
        protected System.Web.UI.WebControls.Label lbl182;
        protected System.Web.UI.WebControls.CheckBoxList chk182;
        protected System.Web.UI.WebControls.Label lbl183;
        protected System.Web.UI.WebControls.CheckBoxList chk183;
        protected System.Web.UI.WebControls.Label lbl184;
        protected System.Web.UI.WebControls.CheckBoxList chk184;
        protected System.Web.UI.WebControls.Label lbl185;
        protected System.Web.UI.WebControls.CheckBoxList chk185;
        protected System.Web.UI.WebControls.Label lbl186;
        protected System.Web.UI.WebControls.CheckBoxList chk186;
        protected System.Web.UI.WebControls.Label lbl187;
        protected System.Web.UI.WebControls.CheckBoxList chk187;
        protected System.Web.UI.WebControls.Label Label128;
        protected System.Web.UI.WebControls.Label Label129;
        protected System.Web.UI.WebControls.Label Label130;
        protected System.Web.UI.WebControls.Label Label131;
        protected System.Web.UI.WebControls.Label Label132;
        protected System.Web.UI.WebControls.Label Label133;
        protected System.Web.UI.WebControls.Label Label134;
        protected System.Web.UI.WebControls.Label lbl191;
        protected System.Web.UI.WebControls.CheckBoxList chk191;
        protected System.Web.UI.WebControls.Label lbl192;
        protected System.Web.UI.WebControls.CheckBoxList chk192;
        protected System.Web.UI.WebControls.Label lbl193;
        protected System.Web.UI.WebControls.CheckBoxList chk193;
        protected System.Web.UI.WebControls.Label lbl194;
        protected System.Web.UI.WebControls.CheckBoxList chk194;
        protected System.Web.UI.WebControls.Label lbl195;
        protected System.Web.UI.WebControls.CheckBoxList chk195;
        protected System.Web.UI.WebControls.Label lbl196;
        protected System.Web.UI.WebControls.CheckBoxList chk196;
        protected System.Web.UI.WebControls.Label lbl197;
        protected System.Web.UI.WebControls.CheckBoxList chk197;
        protected System.Web.UI.WebControls.Label Label135;
        protected System.Web.UI.WebControls.Label Label136;
        protected System.Web.UI.WebControls.Label Label137;
        protected System.Web.UI.WebControls.Label Label138;
        protected System.Web.UI.WebControls.Label Label139;
        protected System.Web.UI.WebControls.Label Label140;
        protected System.Web.UI.WebControls.Label Label141;
        protected System.Web.UI.WebControls.Label lbl201;
        protected System.Web.UI.WebControls.CheckBoxList chk201;
        protected System.Web.UI.WebControls.Label lbl202;
        protected System.Web.UI.WebControls.CheckBoxList chk202;
        protected System.Web.UI.WebControls.Label lbl203;
        protected System.Web.UI.WebControls.CheckBoxList chk203;
        protected System.Web.UI.WebControls.Label lbl204;
        protected System.Web.UI.WebControls.CheckBoxList chk204;
        protected System.Web.UI.WebControls.Label lbl205;
        protected System.Web.UI.WebControls.CheckBoxList chk205;
        protected System.Web.UI.WebControls.Label lbl206;
        protected System.Web.UI.WebControls.CheckBoxList chk206;
        protected System.Web.UI.WebControls.Label lbl207;
        protected System.Web.UI.WebControls.CheckBoxList chk207;
        protected System.Web.UI.WebControls.Label Label142;
        protected System.Web.UI.WebControls.Label Label143;
        protected System.Web.UI.WebControls.Label Label144;
        protected System.Web.UI.WebControls.Label Label145;
        protected System.Web.UI.WebControls.Label Label146;
        protected System.Web.UI.WebControls.Label Label147;
        protected System.Web.UI.WebControls.Label Label148;
        protected System.Web.UI.WebControls.Label lbl211;
        protected System.Web.UI.WebControls.CheckBoxList chk211;
        protected System.Web.UI.WebControls.Label lbl212;
        protected System.Web.UI.WebControls.CheckBoxList chk212;
        protected System.Web.UI.WebControls.Label lbl213;
        protected System.Web.UI.WebControls.CheckBoxList chk213;
        protected System.Web.UI.WebControls.Label lbl214;
        protected System.Web.UI.WebControls.CheckBoxList chk214;
        protected System.Web.UI.WebControls.Label lbl215;
        protected System.Web.UI.WebControls.CheckBoxList chk215;
        protected System.Web.UI.WebControls.Label lbl216;
        protected System.Web.UI.WebControls.CheckBoxList chk216;
        protected System.Web.UI.WebControls.Label lbl217;
        protected System.Web.UI.WebControls.CheckBoxList chk217;
        protected System.Web.UI.WebControls.Label Label149;
        protected System.Web.UI.WebControls.Label Label150;
        protected System.Web.UI.WebControls.Label Label151;
        protected System.Web.UI.WebControls.Label Label152;
        protected System.Web.UI.WebControls.Label Label153;
        protected System.Web.UI.WebControls.Label Label154;
        protected System.Web.UI.WebControls.Label Label155;
        protected System.Web.UI.WebControls.Label lbl221;
        protected System.Web.UI.WebControls.CheckBoxList chk221;
        protected System.Web.UI.WebControls.Label lbl222;
        protected System.Web.UI.WebControls.CheckBoxList chk222;
        protected System.Web.UI.WebControls.Label lbl223;
        protected System.Web.UI.WebControls.CheckBoxList chk223;
        protected System.Web.UI.WebControls.Label lbl224;
        protected System.Web.UI.WebControls.CheckBoxList chk224;
        protected System.Web.UI.WebControls.Label lbl225;
        protected System.Web.UI.WebControls.CheckBoxList chk225;
        protected System.Web.UI.WebControls.Label lbl226;
        protected System.Web.UI.WebControls.CheckBoxList chk226;
        protected System.Web.UI.WebControls.Label lbl227;
        protected System.Web.UI.WebControls.CheckBoxList chk227;
        protected System.Web.UI.WebControls.Label Label156;
        protected System.Web.UI.WebControls.Label Label157;
        protected System.Web.UI.WebControls.Label Label158;
        protected System.Web.UI.WebControls.Label Label159;
        protected System.Web.UI.WebControls.Label Label160;
        protected System.Web.UI.WebControls.Label Label161;
        protected System.Web.UI.WebControls.Label Label162;
        protected System.Web.UI.WebControls.Label lbl231;
        protected System.Web.UI.WebControls.CheckBoxList chk231;
        protected System.Web.UI.WebControls.Label lbl232;
        protected System.Web.UI.WebControls.CheckBoxList chk232;
        protected System.Web.UI.WebControls.Label lbl233;
        protected System.Web.UI.WebControls.CheckBoxList chk233;
        protected System.Web.UI.WebControls.Label lbl234;
        protected System.Web.UI.WebControls.CheckBoxList chk234;
        protected System.Web.UI.WebControls.Label lbl235;
        protected System.Web.UI.WebControls.CheckBoxList chk235;
        protected System.Web.UI.WebControls.Label lbl236;
        protected System.Web.UI.WebControls.CheckBoxList chk236;
        protected System.Web.UI.WebControls.Label lbl237;
        protected System.Web.UI.WebControls.CheckBoxList chk237;
        protected System.Web.UI.WebControls.Label Label163;
        protected System.Web.UI.WebControls.Label Label164;
        protected System.Web.UI.WebControls.Label Label165;
        protected System.Web.UI.WebControls.Label Label166;
        protected System.Web.UI.WebControls.Label Label167;
        protected System.Web.UI.WebControls.Label Label168;
        protected System.Web.UI.WebControls.Label Label169;
        protected System.Web.UI.WebControls.Label lbl241;
        protected System.Web.UI.WebControls.CheckBoxList chk241;
        protected System.Web.UI.WebControls.Label lbl242;
        protected System.Web.UI.WebControls.CheckBoxList chk242;
        protected System.Web.UI.WebControls.Label lbl243;
        protected System.Web.UI.WebControls.CheckBoxList chk243;
        protected System.Web.UI.WebControls.Label lbl244;
        protected System.Web.UI.WebControls.CheckBoxList chk244;
        protected System.Web.UI.WebControls.Label lbl245;
        protected System.Web.UI.WebControls.CheckBoxList chk245;
        protected System.Web.UI.WebControls.Label lbl246;
        protected System.Web.UI.WebControls.CheckBoxList chk246;
        protected System.Web.UI.WebControls.Label lbl247;
        protected System.Web.UI.WebControls.CheckBoxList chk247;
        protected System.Web.UI.WebControls.Label Label170;
        protected System.Web.UI.WebControls.Label Label171;
        protected System.Web.UI.WebControls.Label Label172;
        protected System.Web.UI.WebControls.Label Label173;
        protected System.Web.UI.WebControls.Label Label174;
        protected System.Web.UI.WebControls.Label Label175;
        protected System.Web.UI.WebControls.Label Label176;
        protected System.Web.UI.WebControls.Label lbl251;
        protected System.Web.UI.WebControls.CheckBoxList chk251;
        protected System.Web.UI.WebControls.Label lbl252;
        protected System.Web.UI.WebControls.CheckBoxList chk252;
        protected System.Web.UI.WebControls.Label lbl253;
        protected System.Web.UI.WebControls.CheckBoxList chk253;
        protected System.Web.UI.WebControls.Label lbl254;
        protected System.Web.UI.WebControls.CheckBoxList chk254;
        protected System.Web.UI.WebControls.Label lbl255;
        protected System.Web.UI.WebControls.CheckBoxList chk255;
        protected System.Web.UI.WebControls.Label lbl256;
        protected System.Web.UI.WebControls.CheckBoxList chk256;
        protected System.Web.UI.WebControls.Label lbl257;
        protected System.Web.UI.WebControls.CheckBoxList chk257;
        protected System.Web.UI.WebControls.Label Label177;
        protected System.Web.UI.WebControls.Label Label178;
        protected System.Web.UI.WebControls.Label Label179;
        protected System.Web.UI.WebControls.Label Label180;
        protected System.Web.UI.WebControls.Label Label181;
        protected System.Web.UI.WebControls.Label Label182;
        protected System.Web.UI.WebControls.Label Label183;
        protected System.Web.UI.WebControls.Label lbl261;
        protected System.Web.UI.WebControls.CheckBoxList chk261;
        protected System.Web.UI.WebControls.Label lbl262;
        protected System.Web.UI.WebControls.CheckBoxList chk262;
        protected System.Web.UI.WebControls.Label lbl263;
        protected System.Web.UI.WebControls.CheckBoxList chk263;
        protected System.Web.UI.WebControls.Label lbl264;
        protected System.Web.UI.WebControls.CheckBoxList chk264;
        protected System.Web.UI.WebControls.Label lbl265;
        protected System.Web.UI.WebControls.CheckBoxList chk265;
        protected System.Web.UI.WebControls.Label lbl266;
        protected System.Web.UI.WebControls.CheckBoxList chk266;
        protected System.Web.UI.WebControls.Label lbl267;
        protected System.Web.UI.WebControls.CheckBoxList chk267;
        /// <summary>
        /// week2 to week26 follow week1. The week count is capped at 26 elsewhere because no table
        /// exists beyond week26.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlTable week2;
        protected System.Web.UI.HtmlControls.HtmlTable week3;
        protected System.Web.UI.HtmlControls.HtmlTable week4;
        protected System.Web.UI.HtmlControls.HtmlTable week5;
        protected System.Web.UI.HtmlControls.HtmlTable week6;
        protected System.Web.UI.HtmlControls.HtmlTable week7;
        protected System.Web.UI.HtmlControls.HtmlTable week8;
        protected System.Web.UI.HtmlControls.HtmlTable week9;
        protected System.Web.UI.HtmlControls.HtmlTable week10;
        protected System.Web.UI.HtmlControls.HtmlTable week11;
        protected System.Web.UI.HtmlControls.HtmlTable week12;
        protected System.Web.UI.HtmlControls.HtmlTable week13;
        protected System.Web.UI.HtmlControls.HtmlTable week14;
        protected System.Web.UI.HtmlControls.HtmlTable week15;
        protected System.Web.UI.HtmlControls.HtmlTable week16;
        protected System.Web.UI.HtmlControls.HtmlTable week17;
        protected System.Web.UI.HtmlControls.HtmlTable week18;
        protected System.Web.UI.HtmlControls.HtmlTable week19;
        protected System.Web.UI.HtmlControls.HtmlTable week20;
        protected System.Web.UI.HtmlControls.HtmlTable week21;
        protected System.Web.UI.HtmlControls.HtmlTable week22;
        protected System.Web.UI.HtmlControls.HtmlTable week23;
        protected System.Web.UI.HtmlControls.HtmlTable week24;
        protected System.Web.UI.HtmlControls.HtmlTable week25;
        protected System.Web.UI.HtmlControls.HtmlTable week26;
        protected System.Web.UI.WebControls.Button Button1;
        protected System.Web.UI.WebControls.Button Button2;
        protected System.Web.UI.WebControls.Button Button3;
        protected System.Web.UI.WebControls.DataGrid dgDataXs1;
        protected System.Web.UI.WebControls.LinkButton Linkbutton11;
        protected System.Web.UI.HtmlControls.HtmlTable tblchoskxs;
        protected System.Web.UI.WebControls.ImageButton Imagebutton4;
        protected System.Web.UI.HtmlControls.HtmlTable tblskxs;
        protected System.Web.UI.WebControls.DropDownList drpxslb;
        protected System.Web.UI.WebControls.ImageButton btnSearch;
        protected System.Web.UI.WebControls.Label lblbxrs;
        protected System.Web.UI.WebControls.Label lblxxrs;
        /// <summary>
        /// Holds lb '0' students, with the item value equal to xh. It is saved as lb '0' rows by
        /// cmdAdd_Click, and all search and bulk-add handlers add to this list.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBoxList chklistrgap;
        /// <summary>
        /// Holds lb '1' students, with the item value equal to xh. It is saved as lb '1' rows, and
        /// the search queries exclude its members.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBoxList chklistwsxk;
        protected System.Web.UI.WebControls.LinkButton Linkbutton13;
        protected System.Web.UI.WebControls.LinkButton Linkbutton12;
        protected System.Web.UI.WebControls.DropDownList DropDownList1;
        protected System.Web.UI.WebControls.DropDownList drpweek1;
        protected System.Web.UI.WebControls.DropDownList drpweek2;
        /// <summary>
        /// Free-text summary of the schedule. The repeat buttons write it and cmdAdd_Click saves it
        /// as sksj. A clash during save blanks it before the rollback.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtsksjms;
        protected System.Web.UI.WebControls.LinkButton Linkbutton14;
        protected System.Web.UI.WebControls.LinkButton Linkbutton15;
        protected System.Web.UI.WebControls.DropDownList droyx;
        protected System.Web.UI.WebControls.Label lblskfs;
        protected System.Web.UI.WebControls.DropDownList txtYXSH;
        /// <summary>
        /// Term list, disabled for editing. Its selected value scopes the course search, the
        /// pre-arranged class list, the student exclusion and the saved termcode.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList droxxxq;
        protected System.Web.UI.WebControls.TextBox txtxh;
        protected System.Web.UI.WebControls.TextBox txtxh1;
        protected System.Web.UI.WebControls.TextBox txtbxh;
        protected System.Web.UI.WebControls.TextBox txtexh;
        protected System.Web.UI.WebControls.Button btnxz;
        protected System.Web.UI.WebControls.Button btnxh;
        protected System.Web.UI.WebControls.TextBox txtxh2;
        protected System.Web.UI.WebControls.TextBox txtxh_2;
        protected System.Web.UI.WebControls.Button btnxz_wsxk;
        protected System.Web.UI.WebControls.TextBox txtexh_wsxk;
        protected System.Web.UI.WebControls.TextBox txtbxh_wsxk;
        protected System.Web.UI.WebControls.TextBox txtcxxsxh;
        protected System.Web.UI.WebControls.Button btncxxs;
        protected System.Web.UI.WebControls.TextBox txthkxsxh;
        protected System.Web.UI.WebControls.Button btnhkxs;
        /// <summary>
        /// The three radio buttons lblbyx, lblggjs and lblqtyx choose the yxsh filter of the room
        /// grid in BindDataJs.
        /// </summary>
        protected System.Web.UI.WebControls.RadioButton lblggjs;
        protected System.Web.UI.WebControls.RadioButton lblbyx;
        /// <summary>
        /// When ticked, the xj student search keeps only students with a py_pyjh row for the course
        /// with xklx '1'.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox chkxwkxs;
        /// <summary>
        /// When ticked, the student search reads xj_jxsjbxx instead of xj and applies a smaller set
        /// of filters.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox chkjxs;
        protected System.Web.UI.WebControls.LinkButton btnClose;
        /// <summary>
        /// When ticked, cmdAdd_Click runs the room, teacher and student clash checks before it
        /// commits.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox chksfyz;
        protected System.Web.UI.WebControls.RadioButton lblqtyx;
        protected System.Web.UI.WebControls.TextBox txtbjsm;
        protected SearchNj SearchNj1;
        protected System.Web.UI.WebControls.DropDownList drpyx;
        protected System.Web.UI.WebControls.DropDownList drpzy;
        /// <summary>
        /// Start date field. Its Text is parsed with DateTime.Parse wherever week counts or day
        /// lists are computed, so it must hold a date that parses.
        /// </summary>
        protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtkssksj;
        protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtjssksj;
        protected System.Web.UI.WebControls.ImageButton btnsksjqd;
        protected System.Web.UI.WebControls.DropDownList drpxxfs;
        /// <summary>
        /// Lists py_kkbj rows of the current term with yx '999'. Choosing one limits the student
        /// search to that class's py_kkbj_xkjg members.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList drpypbj;
        protected System.Web.UI.WebControls.DropDownList drpxxdd;
        /// <summary>
        /// Filtered by drpzyxwbjnj. A selected bjbh limits the xj student search to that bjbh.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList drpzyxwbj;
        protected System.Web.UI.WebControls.DropDownList drpzyxwbjnj;

        #endregion 
        #region 绑定下拉菜单  BindDropXxdd(),BindDropYpbj(),BindDropbjnj(),BindDropbj(),BindDropXxfs()，BindDropYx(),BindDropZy()

        /// <summary>
        /// Binds the dm_xxdd codes with a blank first option, and the blank option means no xxdd
        /// filter in the student search.
        /// </summary>
        public void BindDropXxdd()
        {
            drpxxdd.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from dm_xxdd").Tables[0].DefaultView;
            drpxxdd.DataTextField = "dmmc";
            drpxxdd.DataValueField = "dm";
            drpxxdd.DataBind();
            drpxxdd.Items.Insert(0, new ListItem("--请选择--", ""));
        }
        /// <summary>
        /// Lists the classes of the selected term that have yx '999'. It therefore depends on
        /// droxxxq being selected first.
        /// </summary>
        public void BindDropYpbj()
        {
            drpypbj.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select [id],bjmc from py_kkbj where termcode='" + SqlText(droxxxq.SelectedValue) + "' and yx='999'").Tables[0].DefaultView;
            drpypbj.DataTextField = "bjmc";
            drpypbj.DataValueField = "id";
            drpypbj.DataBind();
            drpypbj.Items.Insert(0, new ListItem("--请选择--", ""));
        }
        public void BindDropbjnj()
        {
            // Lists each distinct nj once, newest first, with the suffix '级' added for display
            // while the value stays the bare nj.
            drpzyxwbjnj.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select distinct nj+'级' nj1,nj from xj_zyxwbjxx order by nj desc").Tables[0].DefaultView;
            drpzyxwbjnj.DataTextField = "nj1";
            drpzyxwbjnj.DataValueField = "nj";
            drpzyxwbjnj.DataBind();
            drpzyxwbjnj.Items.Insert(0, new ListItem("--请选择--", ""));
        }
        /// <summary>
        /// With no grade chosen all xj_zyxwbjxx rows are listed. Right after BindDropbjnj the blank
        /// item is selected, so the first load lists every row.
        /// </summary>
        public void BindDropbj()
        {
            string SQLstr = "select bjbh,bjmc from xj_zyxwbjxx";
            if (drpzyxwbjnj.SelectedValue != "") SQLstr = SQLstr + " where nj='" + SqlText(drpzyxwbjnj.SelectedValue) + "'";
            drpzyxwbj.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, SQLstr).Tables[0].DefaultView;
            drpzyxwbj.DataTextField = "bjmc";
            drpzyxwbj.DataValueField = "bjbh";
            drpzyxwbj.DataBind();
            drpzyxwbj.Items.Insert(0, new ListItem("--请选择--", ""));
        }
        public void BindDropXxfs()
        {
            // dm_xxfs codes with a blank first option. The blank option means no xxfsm filter.
            drpxxfs.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from dm_xxfs").Tables[0].DefaultView;
            drpxxfs.DataTextField = "xxfs";
            drpxxfs.DataValueField = "xxfsm";
            drpxxfs.DataBind();
            drpxxfs.Items.Insert(0, new ListItem("--请选择--", ""));
        }
        /// <summary>
        /// Chooses the departments a user may search students in. An empty session value gets every
        /// py_xs row and a blank option. Otherwise bmdm is the xwhbh of the py_xs row whose xsbh
        /// equals the session value.
        /// </summary>
        public void BindDropYx()
        {
            string bmdm = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select xwhbh from py_xs where xsbh='" + this.Session["Gmis_LoginUserYx"].ToString() + "'"), "").ToString();
            if (this.Session["Gmis_LoginUserYx"].ToString() != "")
            {
                // A session value that differs from that xwhbh, including one with no matching row
                // where bmdm is empty, lists rows whose xsbh matches the session value through
                // LIKE. Without wildcard characters this selects that single row.
                if (this.Session["Gmis_LoginUserYx"].ToString() != bmdm)
                {
                    drpyx.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs where xsbh like '" + this.Session["Gmis_LoginUserYx"].ToString() + "' order by xsbh").Tables[0].DefaultView;
                    drpyx.DataTextField = "xsmc";
                    drpyx.DataValueField = "xsbh";
                    drpyx.DataBind();
                }
                else//学部
                {
                    // Reached when the session value equals its own row's xwhbh. All py_xs rows
                    // whose xwhbh is that value are listed. For example, a row with xsbh and xwhbh
                    // both 'A' lists every row carrying xwhbh 'A'.
                    drpyx.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs where xsbh in (select xsbh from py_xs where xwhbh='" + this.Session["Gmis_LoginUserYx"].ToString() + "')").Tables[0].DefaultView;
                    drpyx.DataTextField = "xsmc";
                    drpyx.DataValueField = "xsbh";
                    drpyx.DataBind();
                }
            }
            else//系统管理员
            {
                drpyx.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs order by xsbh").Tables[0].DefaultView;
                drpyx.DataTextField = "xsmc";
                drpyx.DataValueField = "xsbh";
                drpyx.DataBind();
            }
            if (this.Session["Gmis_LoginUserYx"].ToString() == "")//系统管理员
            {
                drpyx.Items.Insert(0, new ListItem("--请选择--", ""));
            }

        }
        /// <summary>
        /// Lists the xk_sbxwzy majors whose code appears in py_xs_zy for the department selected in
        /// drpyx with xslb '1'. drpyx_SelectedIndexChanged calls it again whenever drpyx changes.
        /// </summary>
        private void BindDropZy()
        {
           drpzy.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,"select xwzydm as zydm,xwzymc as mc from xk_sbxwzy where xwzydm in (select zydm from py_xs_zy where xsbh='"+SqlText(drpyx.SelectedValue)+"' and xslb='1') order by zydm").Tables[0].DefaultView;
            drpzy.DataTextField = "mc";
            drpzy.DataValueField = "zydm";
            drpzy.DataBind();
            drpzy.Items.Insert(0, new ListItem("--请选择--", ""));
        }
        #endregion
        #region 绑定时间 BindYf()
        /// <summary>
        /// Rebuilds the timetable grid from the two date fields. It clears every cell, fills each
        /// in-range cell with its date and the period list, and repopulates rblYf, drpweek1 and
        /// drpweek2. Any ticks made earlier are lost.
        /// </summary>
        private void BindYf()
        {
            // Index 0 is never used, so weeks run 1 to 26 and days 1 to 7, matching the control
            // names.
            chk = new CheckBoxList[27][];
            lbl = new Label[27][];
            for (int i = 1; i <= 26; i++)
            {
                chk[i] = new CheckBoxList[8];
                lbl[i] = new Label[8];
            }
            // Empty date fields default to today, which gives a one-day range and a one-row grid.
            if (txtkssksj.Text == "") txtkssksj.Text = System.DateTime.Now.ToString("yyyy-MM-dd");
            if (txtjssksj.Text == "") txtjssksj.Text = System.DateTime.Now.ToString("yyyy-MM-dd");
            // Period list shared by every cell. Rows are ordered by sjbz then sortid, and each
            // name gets a prefix chosen by sjbz 1, 2 or 3. Its row order fixes the item index that
            // the repeat buttons use to copy ticks between cells.
            DataView dvkcjc = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select id,case when sjbz='1' then '上午' when sjbz='2' then '下午' when sjbz='3' then '晚上' end+mc mc from py_kcjc order by sjbz,sortid").Tables[0].DefaultView;

            // The week count is SQL Server's datediff(week, start - 1 day, end + 1 day) + 1. Datediff
            // counts crossed week boundaries, and those always start on Sunday, but the grid below
            // lays each week out Monday to Sunday. So the count can include a row whose seven days
            // all fall outside the range, and that row simply gets no dates. Example: a Monday to
            // Wednesday range in one week crosses no Sunday, which gives 0 + 1 = 1 week. The
            // result must not exceed 26, because chk and lbl only have rows 1 to 26 and there are
            // only week1 to week26 tables; a larger count is cut to 26 below.
            DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select '" + System.DateTime.Parse(txtkssksj.Text).ToString("yyyy-MM-dd") + "','" + System.DateTime.Parse(txtjssksj.Text).ToString("yyyy-MM-dd") + "',datediff(week,dateadd(day,-1,'" + System.DateTime.Parse(txtkssksj.Text) + "'),dateadd(day,1,'" + System.DateTime.Parse(txtjssksj.Text) + "'))+1,datediff(day,'" + System.DateTime.Parse(txtkssksj.Text) + "','" + System.DateTime.Parse(txtjssksj.Text) + "')+1").Tables[0];
            // All three lists are rebuilt from scratch so that they match the new range.
            rblYf.Items.Clear();//清空所有选择项
            drpweek1.Items.Clear();
            drpweek2.Items.Clear();
            if (dt.Rows.Count > 0)
            {
                // The SQL returns the dates it was given as yyyy-MM-dd, so dw and dw1 are the
                // start and end dates at midnight.
                DateTime dw = System.DateTime.Parse(dt.Rows[0][0].ToString());
                DateTime dw1 = System.DateTime.Parse(dt.Rows[0][1].ToString());
                // jjz is the inclusive day count. For example, a start and end seven days apart
                // give 8.
                int zc = int.Parse(dt.Rows[0][2].ToString()), jjz = int.Parse(dt.Rows[0][3].ToString());
                if (zc > 26) zc = 26;
                // Clears all 182 cells before any are filled, so cells outside the new range show
                // no date and have no items.
                GetCheckbox();
                // One rblYf item per grid row, labelled 第N周 with N as its value.
                for (int i = 1; i <= zc; i++)
                {
                    DateTime dw2 = dw.AddMonths(i);
                    ListItem myli = new ListItem("第" + i.ToString() + "周", i.ToString());
                    rblYf.Items.Add(myli);

                }
                // One entry per calendar day of the range, in order, with values 1 to jjz.
                // drpweek1 and drpweek2 hold separate item copies so that each list can keep its
                // own selection.
                for (int i = 1; i <= jjz; i++)
                {
                    ListItem myli = new ListItem(System.DateTime.Parse(txtkssksj.Text).AddDays(i - 1).ToString("yyyy-MM-dd"), i.ToString());
                    drpweek1.Items.Add(myli);
                    drpweek2.Items.Add(new ListItem(myli.Text, myli.Value));
                }

                // By default week 1 is shown and the repeat range covers the whole period, from
                // the first day to the last.
                rblYf.Items[0].Selected = true;
                drpweek1.Items[0].Selected = true;
                drpweek2.SelectedIndex = drpweek2.Items.Count - 1;
                for (int i = 1; i <= zc; i++)
                {
                    int xq;

                    // Converts the start date's weekday to 1 for Monday through 7 for Sunday,
                    // matching the day digit in the cell names.
                    switch (dw.DayOfWeek)//在整个7天内的序号
                    {
                        case DayOfWeek.Monday: xq = 1;
                            break;
                        case DayOfWeek.Tuesday: xq = 2;
                            break;
                        case DayOfWeek.Wednesday: xq = 3;
                            break;
                        case DayOfWeek.Thursday: xq = 4;
                            break;
                        case DayOfWeek.Friday: xq = 5;
                            break;
                        case DayOfWeek.Saturday: xq = 6;
                            break;
                        case DayOfWeek.Sunday: xq = 7;
                            break;
                        default: xq = 0;//在DayOfWeek中是不用的值
                            break;
                    }
                    // Monday of grid row i. For example, a Wednesday start gives xq 3, so row 1
                    // begins at dw minus 2 days, the preceding Monday, and row 2 at dw plus 5
                    // days.
                    DateTime dw3 = dw.AddDays(7 * (i - 1) - xq + 1);
                    string strdw3 = dw3.ToString("yyyy-MM-dd");
                    System.DateTime weekStart = System.DateTime.Parse(strdw3);

                    switch (weekStart.DayOfWeek)//在整个7天内的序号
                    {
                        case DayOfWeek.Monday: xq = 1;
                            break;
                        case DayOfWeek.Tuesday: xq = 2;
                            break;
                        case DayOfWeek.Wednesday: xq = 3;
                            break;
                        case DayOfWeek.Thursday: xq = 4;
                            break;
                        case DayOfWeek.Friday: xq = 5;
                            break;
                        case DayOfWeek.Saturday: xq = 6;
                            break;
                        case DayOfWeek.Sunday: xq = 7;
                            break;
                        default: xq = 0;//在DayOfWeek中是不用的值
                            break;
                    }

                    for (int j = 1; j <= 7; j++)
                    {
                        DateTime dw4 = dw3.AddDays(j - 1);
                        // Only days inside the range get a date label and periods. In the
                        // Wednesday example, Monday and Tuesday of row 1 stay blank.
                        if (dw4 >= dw && dw4 <= dw1)
                        {
                            lbl[i][j].Text = dw4.ToString("yyyy-MM-dd");
                            chk[i][j].DataSource = dvkcjc;
                            chk[i][j].DataBind();
                            // Cells whose month and day text equals one of the three listed values
                            // have their date and periods shown in red.
                            if (dw4.ToString("MMdd") == "0501" || dw4.ToString("MMdd") == "1001" || dw4.ToString("MMdd") == "0101")
                            {
                                lbl[i][j].ForeColor = Color.Red;
                                chk[i][j].ForeColor = Color.Red;
                            }

                        }
                    }
                }
            }
        }
        /// <summary>
        /// Looks up every cell control by name into the chk and lbl arrays, then empties it. The
        /// arrays must already be allocated, as BindYf does first. Every one of the 26 by 7
        /// controls must exist, or the Clear call throws.
        /// </summary>
        private void GetCheckbox()
        {
            for (int i = 1; i <= 26; i++)
            {
                for (int j = 1; j < 8; j++)
                {
                    chk[i][j] = (CheckBoxList)this.Page.FindControl("chk" + i.ToString() + j.ToString());
                    lbl[i][j] = (Label)this.Page.FindControl("lbl" + i.ToString() + j.ToString());
                    chk[i][j].Items.Clear();
                    lbl[i][j].Text = "";
                }
            }
        }
        #endregion

        /// <summary>
        /// Doubles each single quote so that a value can sit inside a quoted SQL literal. For
        /// example, O'Neil becomes O''Neil. Null becomes empty text.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
       
        #region 增加、修改 cmdAdd_Click() ，cmdAddclick_Click
        /// <summary>
        /// 增加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdAdd_Click(object sender, System.EventArgs e)
        {
            // The checks run in order, and only the first missing field is reported.
            if (txtkcbh.Text.Trim() == "")
            {
                PageCtrl.ShowMessage(this, "请选择课程！");
            }
            else if (txtjsbh.Text.Trim() == "")
            {
                PageCtrl.ShowMessage(this, "请选择上课教室!");
            }
            else if (txtrnrs.Text.Trim() == "")
            {
                PageCtrl.ShowMessage(this, "请输入容纳人数!");
            }
            else
            {
                if (txtrnxxrs.Text.Trim() == "") txtrnxxrs.Text = "0";
                // Both rnbxrs and rnxxrs are set to the value of rnrs, so the saved values always
                // equal it, whatever was typed into them.
                txtrnbxrs.Text = txtrnrs.Text;
                txtrnxxrs.Text = txtrnrs.Text;
                // txtrnrs must parse as an integer. For example, Label2 at 45 and txtrnrs at 40
                // shows the message and saves nothing.
                if (int.Parse(ts.IsStringEmpty(Label2.Text, "0")) > int.Parse(txtrnrs.Text)) PageCtrl.ShowMessage(this, "人工安排和网上选课的人数已经超过了班级的容纳人数，请进行调整!");
                else
                {
                    ClassOfferingLogic objBj = new ClassOfferingLogic();
                    ClassEnrollmentLogic objBjxk = new ClassEnrollmentLogic();
                    // For a new class the id defaults to "0". The details object is then filled
                    // entirely from the form below.
                    py_kkbjDetails objBjdetails = objBj.GetDetails(ts.IsNull(Request.QueryString["id"], "0").ToString());
                    objBjdetails.termcode = droxxxq.SelectedValue;
                    objBjdetails.bjmc = txtbjmc.Text;
                    objBjdetails.kcbh = txtkcbh.Text;
                    objBjdetails.yx = txtYXSH.SelectedValue;
                    objBjdetails.kcmc = txtkcmc.Text;
                    objBjdetails.kccs = "1";
                    objBjdetails.kcxf = txtKCXF.Text;
                    objBjdetails.kczxs = txtKCZXS.Text;
                    objBjdetails.zjjsbh = txtzjjsbh.Text;
                    objBjdetails.fjjs = txtfjjs.Text;
                    objBjdetails.jsbh = txtjsbh.Text;
                    objBjdetails.kkfs = txtkkfs.Checked ? "1" : "0";
                    objBjdetails.rnrs = txtrnrs.Text;
                    objBjdetails.rnbxrs = txtrnbxrs.Text;
                    objBjdetails.rnxxrs = txtrnxxrs.Text;
                    objBjdetails.xkrs = Label2.Text;
                    objBjdetails.sksj = txtsksjms.Text;
                    objBjdetails.bz = txtbjsm.Text;
                    objBjdetails.sfjzpk = "1";
                    py_kkbj_xkjgDetails objDtails;
                    System.Data.DataTable dt;
                    // One connection and one transaction cover the class row, both student lists,
                    // the same-name classes, the timetable and the clash checks. Any exception
                    // undoes all of it.
                    System.Data.SqlClient.SqlConnection cn = new System.Data.SqlClient.SqlConnection(DbConfig.GetSetting());
                    cn.Open();
                    System.Data.SqlClient.SqlTransaction myTrans = cn.BeginTransaction();
                    try
                    {
                        // No id in the query string means insert, and Add returns the new id used
                        // for every child row below. Otherwise the existing row is updated.
                        if (ts.IsNull(Request.QueryString["id"], "").ToString() == "") objBjdetails.id = objBj.Add(objBjdetails, myTrans);
                        else objBj.Update(objBjdetails, myTrans);
                        // For an existing class, its py_kkbj_xkjg rows are deleted and rewritten
                        // from the two lists, so the lists in the form fully replace the stored
                        // ones. Every row gets today's date as xksj.
                        if (ts.IsNull(Request.QueryString["id"], "").ToString() != "") SqlData.ExecuteNonQuery(myTrans, CommandType.Text, "delete py_kkbj_xkjg where bjid='" + SqlText(objBjdetails.id) + "'");
                        for (int z = 0; z < chklistrgap.Items.Count; z++)
                        {
                            objDtails = new py_kkbj_xkjgDetails();
                            objDtails.xh = chklistrgap.Items[z].Value;
                            objDtails.bjid = objBjdetails.id;
                            objDtails.lb = "0";
                            objDtails.xksj = System.DateTime.Now.ToString("yyyy-MM-dd");
                            objBjxk.Add(objDtails, myTrans);
                        }
                        for (int z = 0; z < chklistwsxk.Items.Count; z++)
                        {
                            objDtails = new py_kkbj_xkjgDetails();
                            objDtails.xh = chklistwsxk.Items[z].Value;
                            objDtails.bjid = objBjdetails.id;
                            objDtails.lb = "1";
                            objDtails.xksj = System.DateTime.Now.ToString("yyyy-MM-dd");
                            objBjxk.Add(objDtails, myTrans);
                        }

                        // Counts other classes of the same course and term that share this class's
                        // bjmc. The inner query runs inside the transaction and so sees a bjmc
                        // changed by this save.
                        dt = SqlData.ExecuteDataset(myTrans, CommandType.Text, "select count(id) from py_kkbj where kcbh='" + SqlText(txtkcbh.Text) + "' and termcode='" + SqlText(droxxxq.SelectedValue) + "' and bjmc in(select bjmc from py_kkbj where id='" + SqlText(objBjdetails.id) + "') and id<>'" + SqlText(objBjdetails.id) + "'").Tables[0];
                        if (dt.Rows[0][0].ToString() != "0")//如果添加的班级已经存在
                        {
                            dt = SqlData.ExecuteDataset(myTrans, CommandType.Text, "select id from py_kkbj where kcbh='" + SqlText(txtkcbh.Text) + "' and termcode='" + SqlText(droxxxq.SelectedValue) + "' and bjmc in(select bjmc from py_kkbj where id='" + SqlText(objBjdetails.id) + "') and id<>'" + SqlText(objBjdetails.id) + "'").Tables[0];

                            // Each matching class gets its student rows replaced by exactly the
                            // same two lists and its xkrs set to Label2. For example, two
                            // same-named classes mean both are rewritten.
                            for (int i = 0; i < dt.Rows.Count; i++)
                            {
                                SqlData.ExecuteNonQuery(myTrans, CommandType.Text, "delete py_kkbj_xkjg where bjid='" + dt.Rows[i]["id"].ToString() + "'");
                                for (int z = 0; z < chklistrgap.Items.Count; z++)
                                {
                                    objDtails = new py_kkbj_xkjgDetails();
                                    objDtails.xh = chklistrgap.Items[z].Value;
                                    objDtails.bjid = dt.Rows[i]["id"].ToString();
                                    objDtails.lb = "0";
                                    objDtails.xksj = System.DateTime.Now.ToString("yyyy-MM-dd");
                                    objBjxk.Add(objDtails, myTrans);
                                }
                                for (int z = 0; z < chklistwsxk.Items.Count; z++)
                                {
                                    objDtails = new py_kkbj_xkjgDetails();
                                    objDtails.xh = chklistwsxk.Items[z].Value;
                                    objDtails.bjid = dt.Rows[i]["id"].ToString();
                                    objDtails.lb = "1";
                                    objDtails.xksj = System.DateTime.Now.ToString("yyyy-MM-dd");
                                    objBjxk.Add(objDtails, myTrans);
                                }
                                SqlData.ExecuteNonQuery(myTrans, CommandType.Text, "update py_kkbj set xkrs='" + SqlText(Label2.Text) + "' where id='" + SqlText(dt.Rows[i]["id"].ToString()) + "'");
                            }
                        }
                        // zc is the number of grid rows to save. These reads use their own
                        // connection instead of myTrans and run before the transaction touches
                        // py_kkbj_sj, so they see the timetable stored before this save.
                        int zc = 0;
                        if (ts.IsNull(Request.QueryString["id"], "").ToString() != "")
                        {
                            string sql = "select min(convert(varchar(10),rq,120)),max(convert(varchar(10),rq,120)),datediff(week,dateadd(day,-1,min(rq)),dateadd(day,1,max(rq)))+1,datediff(day,min(rq),max(rq))+1 from py_kkbj_sj where bjid='" + SqlText(ts.IsNull(Request.QueryString["id"], "").ToString()) + "'";
                            DataTable dtrq = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql).Tables[0];
                            // The stored count is used only when the stored first and last dates
                            // equal the field text exactly. A class with no stored rows yields
                            // empty text here, so the count is computed from the fields.
                            if (dtrq.Rows[0][0].ToString() == txtkssksj.Text && dtrq.Rows[0][1].ToString() == txtjssksj.Text)
                            {
                                zc = int.Parse(dtrq.Rows[0][2].ToString());
                            }
                            else
                            {
                                DataTable dtrq1 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select '" + System.DateTime.Parse(txtkssksj.Text).ToString("yyyy-MM-dd") + "','" + System.DateTime.Parse(txtjssksj.Text).ToString("yyyy-MM-dd") + "',datediff(week,dateadd(day,-1,'" + System.DateTime.Parse(txtkssksj.Text) + "'),dateadd(day,1,'" + System.DateTime.Parse(txtjssksj.Text) + "'))+1,datediff(day,'" + System.DateTime.Parse(txtkssksj.Text) + "','" + System.DateTime.Parse(txtjssksj.Text) + "')+1").Tables[0];
                                zc = int.Parse(dtrq1.Rows[0][2].ToString());
                            }
                        }
                        else
                        {
                            DataTable dtrq = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select '" + System.DateTime.Parse(txtkssksj.Text).ToString("yyyy-MM-dd") + "','" + System.DateTime.Parse(txtjssksj.Text).ToString("yyyy-MM-dd") + "',datediff(week,dateadd(day,-1,'" + System.DateTime.Parse(txtkssksj.Text) + "'),dateadd(day,1,'" + System.DateTime.Parse(txtjssksj.Text) + "'))+1,datediff(day,'" + System.DateTime.Parse(txtkssksj.Text) + "','" + System.DateTime.Parse(txtjssksj.Text) + "')+1").Tables[0];
                            zc = int.Parse(dtrq.Rows[0][2].ToString());
                        }
                        // The old timetable of an existing class is deleted, so the saved
                        // timetable is exactly the set of ticked periods.
                        if (ts.IsNull(Request.QueryString["id"], "").ToString() != "") SqlData.ExecuteNonQuery(myTrans, CommandType.Text, "delete py_kkbj_sj where bjid='" + SqlText(objBjdetails.id) + "'");
                        // zc is not capped here, and the null check skips any cell name that does
                        // not exist. Each ticked period becomes one row of class id, date label,
                        // item value and item text, in the table's column order.
                        for (int i = 1; i <= zc; i++)
                        {

                            for (int j = 1; j <= 7; j++) //checkbox只从1~7
                            {
                                CheckBoxList chk = (CheckBoxList)this.Page.FindControl("chk" + i.ToString() + j.ToString());
                                Label lim = (Label)this.Page.FindControl("lbl" + i.ToString() + j.ToString());
                                if (chk != null && lim != null)
                                {
                                    for (int k = 0; k < chk.Items.Count; k++)
                                        if (chk.Items[k].Selected)
                                            SqlData.ExecuteNonQuery(myTrans, CommandType.Text, "insert into py_kkbj_sj values('" + SqlText(objBjdetails.id) + "','" + SqlText(lim.Text) + "','" + SqlText(chk.Items[k].Value) + "','" + SqlText(chk.Items[k].Text) + "')");

                                }
                            }
                        }
                        // The clash checks run inside the transaction, after the new timetable
                        // rows are written, so they compare against this class's new slots.
                        if (chksfyz.Checked)
                        {
                            // Room clash: a row of another class b in the same term with the same
                            // jsbh as this class, whose rq and jcid equal one of this class's rows
                            // d. At most 10 clashes are listed.
                            string sql = "select top 10 a.*,b.jsbh from py_kkbj_sj a ";
                            sql = sql + " join py_kkbj b on a.bjid=b.id ";
                            sql = sql + " join py_kkbj c on b.jsbh=c.jsbh and b.termcode=c.termcode  ";
                            sql = sql + " join py_kkbj_sj d on a.rq=d.rq and a.jcid=d.jcid ";
                            sql = sql + " where c.id='" + SqlText(objBjdetails.id) + "' and b.id<>'" + SqlText(objBjdetails.id) + "' and d.bjid='" + SqlText(objBjdetails.id) + "' and a.bjid<>'" + SqlText(objBjdetails.id) + "'";
                            dt = SqlData.ExecuteDataset(myTrans, CommandType.Text, sql).Tables[0];
                            sql = "";
                            foreach (DataRow dr in dt.Rows)
                            {
                                // Builds one line per clash from rq and jcmc. The doubled
                                // backslashes put the literal characters \n\r into the text, not
                                // line breaks.
                                sql = sql + System.DateTime.Parse(dr["rq"].ToString()).ToString("yyyy年MM月dd日") + " " + dr["jcmc"].ToString() + "教室冲突!\\n\\r";
                            }
                            // Any clash blanks txtsksjms and throws, which sends control to the
                            // catch, where the whole save is rolled back and the text is shown.
                            if (sql != "")
                            {
                                txtsksjms.Text = "";
                                throw new Exception(sql);//这时要处理事务
                            }
                            // Teacher clash: the same join as the room check, but matched on
                            // zjjsbh.
                            sql = "select top 10 a.*,b.zjjsbh from py_kkbj_sj a ";
                            sql = sql + " join py_kkbj b on a.bjid=b.id ";
                            sql = sql + " join py_kkbj c on b.zjjsbh=c.zjjsbh and b.termcode=c.termcode  ";
                            sql = sql + " join py_kkbj_sj d on a.rq=d.rq and a.jcid=d.jcid ";
                            sql = sql + " where c.id='" + SqlText(objBjdetails.id) + "' and b.id<>'" + SqlText(objBjdetails.id) + "' and d.bjid='" + SqlText(objBjdetails.id) + "' and a.bjid<>'" + SqlText(objBjdetails.id) + "'";
                            dt = SqlData.ExecuteDataset(myTrans, CommandType.Text, sql).Tables[0];
                            sql = "";
                            foreach (DataRow dr in dt.Rows)
                            {
                                sql = sql + System.DateTime.Parse(dr["rq"].ToString()).ToString("yyyy年MM月dd日") + " " + dr["jcmc"].ToString() + "任课教师冲突!\\n\\r";
                            }
                            if (sql != "")
                            {
                                txtsksjms.Text = "";
                                throw new Exception(sql);//这时要处理事务
                            }
                            sql = "";
                            string strxsct = "";
                            // Student clash check, run only for the chklistrgap students. It finds
                            // each student's classes in the term whose currentxq is 1, which need
                            // not be the term in droxxxq.
                            for (int z = 0; z < chklistrgap.Items.Count; z++)
                            {
                                sql = " select kcbh,";
                                sql = sql + " kcmc=(select kcmc from py_kc where a.kcbh=py_kc.kcbh)";
                                sql = sql + " from py_kkbj a";
                                sql = sql + " where id in (";
                                sql = sql + " select distinct bjid from py_kkbj_sj ";
                                sql = sql + " where bjid in(";
                                sql = sql + " select b.id bjid from py_kkbj_xkjg a left join py_kkbj b on a.bjid=b.id";
                                sql = sql + " where a.xh='" + SqlText(chklistrgap.Items[z].Value) + "' and b.termcode=(select termcode from PY_tabTerm where currentxq=1)";
                                // The key is rq as an eight-digit yyyymmdd text followed by jcid.
                                // The fixed-width date part keeps keys of different jcid values
                                // from colliding.
                                sql = sql + " ) and convert(varchar(12),rq,112)+cast (jcid as varchar(2)) in";
                                sql = sql + " (select convert(varchar(12),rq,112)+cast (jcid as varchar(2)) from py_kkbj_sj where ";
                                sql = sql + " bjid in (";
                                sql = sql + " select b.id bjid from py_kkbj_xkjg a left join py_kkbj b on a.bjid=b.id ";
                                sql = sql + " where a.xh='" + SqlText(chklistrgap.Items[z].Value) + "' and b.termcode=(select termcode from PY_tabTerm where currentxq=1 )) or bjid='" + SqlText(objBjdetails.id) + "'";
                                // A slot that appears more than once among the student's classes
                                // and this class's slots is a clash. Every class using such a slot
                                // is reported by kcmc.
                                sql = sql + " group by rq,jcid having count(*)>1)";
                                sql = sql + " )";
                                DataTable dtxsxk = SqlData.ExecuteDataset(myTrans, CommandType.Text, sql).Tables[0];
                                foreach (DataRow dr in dtxsxk.Rows)
                                {
                                    strxsct = strxsct + "学号为：" + chklistrgap.Items[z].Value + "的学生上课时间与" + dr["kcmc"].ToString() + "冲突\\n\\r";
                                }
                            }
                            // All student clashes are gathered first and thrown together, so the
                            // rollback message lists every student found.
                            if (strxsct != "") throw new Exception(strxsct);//这时要处理事务

                        }
                        // Commit runs only after all writes and checks succeed.
                        myTrans.Commit();
                        Session["pk_fxlskz"] ="1";
                        Response.Redirect("ClassScheduleListPage.aspx", false);	// true would end the request inside the try: its catch rolls the committed transaction back
                    }
                    catch (Exception ex)
                    {
                        // Rollback undoes the class row, both lists, the same-name classes and the
                        // timetable. The py_cxxsjl changes made earlier by other handlers are not
                        // part of this transaction.
                        myTrans.Rollback();
                        PageCtrl.ShowMessage(this, "保存出错!\\n\\r " + ex.Message);
                    }
                    finally
                    {
                        // Runs after the commit or the rollback, so the connection is closed on
                        // both paths.
                        cn.Close();
                    }
                }
            }

        }
        #endregion

        #region 选择课程
        /// <summary>
        /// 关闭教室选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Closes the room picker.
            this.tbljs.Visible = false;
        }
        private void Imagebutton3_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Closes the teacher picker.
            this.tblrkjs.Visible = false;
        }

        /// <summary>
        /// 点击选择课程号
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void choosekc_Click(object sender, System.EventArgs e)
        {
            // Opens the course picker and binds it with the saved search, page and sort.
            tblkc.Visible = true;
            BindDataKc();
        }
        /// <summary>
        /// bind课程编号datagrid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgDatakc_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            tblkc.Visible = true;
            // The page index is stored in Session so that later binds, including after a new
            // search, start from it.
            Session["kcpage"] = e.NewPageIndex;
            BindDataKc();
        }
        /// <summary>
        /// bind课程编号
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgDatakc_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            tblkc.Visible = true;

            // Clicking the same column again toggles to descending. For example, kcbh gives
            // "kcbh", a second click gives "kcbh desc", and a third gives "kcbh" again because
            // "kcbh desc" no longer matches.
            if (ts.IsNull(Session["choosekcsort"], "").ToString() == e.SortExpression) Session["choosekcsort"] = e.SortExpression + " desc";
            else Session["choosekcsort"] = e.SortExpression;
            BindDataKc();
        }
        private void cmdSeachEmp_Click(object sender, System.EventArgs e)
        {
            tblkc.Visible = true;
            BindDataKc();
        }
        /// <summary>
        /// 取得课程号
        /// </summary>
        /// <returns></returns>
        private void BindDataKc()
        {
            // Course search limited to the yxsh selected in txtYXSH with pybj '1'. kkjj must be
            // '2' or equal the xqjj of the selected term.
            string sql = "select kcbh,kcmc,pybj, sj,kcxf,kczxs,kkjj,kkfs,jsbh,jsml,jsxm=(select jsxm from py_rkjs where jsbh=py_kc.jsbh)";
            sql = sql + " from py_kc where yxsh='" + SqlText(txtYXSH.SelectedValue) + "' and pybj='1' and (kkjj='2' or kkjj=(select xqjj from py_tabterm where termcode='" + SqlText(droxxxq.SelectedValue) + "')) ";
            // The search text matches kcbh or kcmc anywhere in the value.
            if (txtSeachkc.Text != "") sql = sql + " and (kcbh like '%" + SqlText(txtSeachkc.Text) + "%' or kcmc like '%" + SqlText(txtSeachkc.Text) + "%') ";
            // Keeps only courses with a py_kc_xslb row whose xslb belongs to dm_xslb xsfl '20'.
            sql = sql + " and kcbh in(select distinct kcbh from py_kc_xslb where xslb in(select xslbm from dm_xslb where xsfl='20'))";
            sql = sql + " order by kcbh ";
            DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql).Tables[0].DefaultView;
            // The page and the sort come from Session, so the grid reopens where the user left it.
            dgDatakc.CurrentPageIndex = int.Parse(ts.IsNull(Session["kcpage"],"0").ToString());
            dv.Sort = ts.IsNull(Session["choosekcsort"], "").ToString();
            // sPageSize must parse as an integer.
            dgDatakc.PageSize = int.Parse(sPageSize);
            dgDatakc.DataSource = dv;
            // A stored page index past the end makes DataBind throw. The catch moves to the last
            // page reported by PageCount and binds again. For example, page 5 stored with a 2-page
            // result shows page 2.
            try
            {
                dgDatakc.DataBind();
            }
            catch
            {
                dgDatakc.CurrentPageIndex = dgDatakc.PageCount - 1;
                dgDatakc.DataBind();

            }
        }
        /// <summary>
        /// 点击循环赋值到textbox上
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgDatakc_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // Cells are read by position, so this mapping depends on the grid's column order. The
            // course name also becomes the default class name in txtbjmc.
            txtkcbh.Text = e.Item.Cells[0].Text;
            txtkcmc.Text = e.Item.Cells[1].Text;
            txtbjmc.Text = e.Item.Cells[1].Text;
            txtKCXF.Text = e.Item.Cells[2].Text;
            txtKCZXS.Text = e.Item.Cells[3].Text;
            txtskfs.Text = e.Item.Cells[4].Text;
            // Cell 4 is also looked up in dm_skfs as skfsm to refresh lblskfs.
            lblskfs.Text = (string)SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select skfs from dm_skfs where skfsm='" + SqlText(e.Item.Cells[4].Text) + "'");
            // Empty DataGrid cells render as "&nbsp;", which is stripped so that blank teacher
            // fields stay empty.
            txtzjjsbh.Text = e.Item.Cells[5].Text.Replace("&nbsp;", "");
            txtzjjsxm.Text = e.Item.Cells[6].Text.Replace("&nbsp;", "");
            txtfjjs.Text = e.Item.Cells[7].Text.Replace("&nbsp;", "");
            // Cell 8 equal to "1" shows 是. Any other value leaves the field empty.
            txtsj.Text = e.Item.Cells[8].Text == "1" ? "是" : "";
            // Closes the course picker once a course is taken.
            tblkc.Visible = false;
            // txtrnbxrs gets the number of py_pyjh rows for the chosen course with kclx '1' whose
            // xxxq equals the student's dqxq in xj.
            txtrnbxrs.Text = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select count(a.xh) from py_pyjh a join xj b on a.xh=b.xh where kcbh='" + SqlText(txtkcbh.Text) + "' and kclx='1' and a.xxxq=b.dqxq "), "").ToString();
            // Rebinds chklistrgap from the stored lb '0' rows of the class in the query string.
            // Any students added and not yet saved are dropped. A missing id becomes empty text
            // through SqlText and matches no rows.
            DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select id,xh,bjid,lb,xksj,xm=(select xh+' '+xm from xj where xj.xh=a.xh) from py_kkbj_xkjg a where a.lb='0' and  a.bjid='" + SqlText(Request.QueryString["id"]) + "'").Tables[0];
            chklistrgap.DataSource = dt.DefaultView;
            chklistrgap.DataBind();
            dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select id,xh,bjid,lb,xksj,xm=(select xh+' '+xm from xj where xj.xh=a.xh) from py_kkbj_xkjg a where a.lb='1' and  a.bjid='" + SqlText(Request.QueryString["id"]) + "'").Tables[0];
            chklistwsxk.DataSource = dt.DefaultView;
            chklistrgap.DataBind();
            // The counters are recomputed from the lists as they stand after the rebind.
            int intxkrs = chklistrgap.Items.Count + chklistwsxk.Items.Count;

            Label2.Text = intxkrs.ToString();
            lblbxrs.Text = chklistrgap.Items.Count.ToString();
            lblxxrs.Text = chklistwsxk.Items.Count.ToString();

        }
        #endregion
        #region 选择任课教师
        /// <summary>
        /// 上课教师选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void LinkButton1_Click(object sender, System.EventArgs e)
        {
            // Opens the teacher picker and binds it with the saved search, page and sort.
            tblrkjs.Visible = true;
            BindDataRkjs();
        }
        //点击循环赋值到textbox上
        private void dgDatarkjs_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // Takes the teacher code and name from cells 0 and 1 and closes the picker.
            txtzjjsbh.Text = e.Item.Cells[0].Text;
            txtzjjsxm.Text = e.Item.Cells[1].Text;
            tblrkjs.Visible = false;
        }
        private void dgDatarkjs_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            this.tblrkjs.Visible = true;
            // Page and sort for this grid live under rkjspage and chooserkjssort, kept apart from
            // the other grids.
            Session["rkjspage"] = e.NewPageIndex;
            BindDataRkjs();
        }
        private void dgDatarkjs_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            this.tblrkjs.Visible = true;
            // The same toggle as the course grid: a repeated column adds " desc", and the next
            // click drops it.
            if (ts.IsNull(Session["chooserkjssort"], "").ToString() == e.SortExpression) Session["chooserkjssort"] = e.SortExpression + " desc";
            else Session["chooserkjssort"] = e.SortExpression;
            BindDataRkjs();
        }
        
        /// <summary>
        /// Closes the student picker table tblskxs.
        /// </summary>
        private void Imagebutton4_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            tblskxs.Visible = false;
        }

        /// <summary>
        /// Search button of the teacher picker. It rebinds the grid with the current search text.
        /// </summary>
        private void Linkbutton4_Click(object sender, System.EventArgs e)
        {
            tblrkjs.Visible = true;
            BindDataRkjs();
        }
        private void BindDataRkjs()
        {
            string strsql = " select a.*,b.zyjszw";
            // *= is the legacy left outer join, so teachers without a matching dm_zyjszw row are
            // still listed, with a null zyjszw.
            strsql = strsql + " from py_rkjs a,dm_zyjszw b where a.zcbm*=b.zyjszwm";

            if (txtsearchrkjs.Text != "") strsql = strsql + " and (jsbh like '%" + SqlText(txtsearchrkjs.Text) + "%' or jsxm like '%" + SqlText(txtsearchrkjs.Text) + "%') ";
            // A blank droyx, available only to administrators, lists teachers of every yxsh.
            if (droyx.SelectedValue != "") strsql = strsql + " and a.yxsh='" + SqlText(droyx.SelectedValue) + "'";
            strsql = strsql + " order by jsbh ";

            DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strsql).Tables[0].DefaultView;
            // The page index is restored the same way as the course grid, with the same last-page
            // fallback below.
            dgDatarkjs.CurrentPageIndex = int.Parse(ts.IsNull(Session["rkjspage"], "0").ToString());
            dv.Sort = ts.IsNull(Session["chooserkjssort"], "").ToString();
            dgDatarkjs.PageSize = int.Parse(sPageSize);
            dgDatarkjs.DataSource = dv;
            try
            {
                dgDatarkjs.DataBind();
            }
            catch
            {
                dgDatarkjs.CurrentPageIndex = dgDatarkjs.PageCount - 1;
                dgDatarkjs.DataBind();

            }
        }
        #endregion
        #region 选择教室
        /// <summary>
        /// Closes tblkc.
        /// </summary>
        private void Imagebutton2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.tblkc.Visible = false;
        }
        /// <summary>
        /// Opens the room picker and binds it with the current filters.
        /// </summary>
        private void LinkButton2_Click(object sender, System.EventArgs e)
        {
            tbljs.Visible = true;
            BindDataJs();

        }
        private void Linkbutton6_Click(object sender, System.EventArgs e)
        {
            this.tbljs.Visible = true;
            BindDataJs();
        }
        private void BindDataJs()
        {
            // Room search over py_jsjbxx. Each row's jslx name is looked up from dm_jslx by
            // jslxbm.
            string strsql = " select jslbh,jslxbm,yxsh,dz,skrl,ksrl,sb,sb,jslx=(select jslxmc from dm_jslx where jslxbm=py_jsjbxx.jslxbm) ";
            strsql = strsql + " from py_jsjbxx where 1=1 ";
            if (txtsearchjs.Text != "") strsql = strsql + " and (jslbh like '%" + SqlText(txtsearchjs.Text) + "%' or dz like '%" + SqlText(txtsearchjs.Text) + "%') ";
            // Exactly one of the three radio buttons is expected to be checked. lblbyx keeps rooms
            // of the txtYXSH department, lblggjs keeps yxsh '999', and lblqtyx keeps every other
            // department.
            if (lblbyx.Checked) strsql = strsql + " and yxsh='" + SqlText(txtYXSH.SelectedValue) + "'";
            if (lblggjs.Checked) strsql = strsql + " and yxsh='999'";
            if (lblqtyx.Checked) strsql = strsql + " and yxsh !='" + SqlText(txtYXSH.SelectedValue) + "'";
            strsql = strsql + " order by jslbh ";

            DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strsql).Tables[0].DefaultView;
            // Page and sort are kept under jspage and choosejssort.
            dgDataJs.CurrentPageIndex = int.Parse(ts.IsNull(Session["jspage"], "0").ToString());
            dv.Sort = ts.IsNull(Session["choosejssort"], "").ToString();
            dgDataJs.PageSize = int.Parse(sPageSize);
            dgDataJs.DataSource = dv;
            try
            {
                dgDataJs.DataBind();
            }
            catch
            {
                dgDataJs.CurrentPageIndex = dgDataJs.PageCount - 1;
                dgDataJs.DataBind();

            }
        }
        private void dgDataJs_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            this.tbljs.Visible = true;
            Session["jspage"] = e.NewPageIndex;
            BindDataJs();
        }
        private void dgDataJs_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            this.tbljs.Visible = true;
            if (ts.IsNull(Session["choosejssort"], "").ToString() == e.SortExpression) Session["choosejssort"] = e.SortExpression + " desc";
            else Session["choosejssort"] = e.SortExpression;
            BindDataJs();
        }
        private void dgDataJs_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // Cells are read by position. Cell 0 becomes the room code, cell 1 the name and cell 2
            // the room capacity.
            txtjsbh.Text = e.Item.Cells[0].Text;
            txtjsmc.Text = e.Item.Cells[1].Text;
            txtjsrnrs.Text = e.Item.Cells[2].Text;
            // The class capacity txtrnrs defaults to the chosen room's capacity. cmdAdd_Click
            // later checks the student total against it.
            txtrnrs.Text = txtjsrnrs.Text;
            txtjslx.Text = e.Item.Cells[3].Text;
            // tbljs stays hidden after the pick, because Page_Load hid it on this request and this
            // handler does not show it again.
            tblrkjs.Visible = false;
        }
        #endregion

        #region 上课时间
        /// <summary>
        /// Shows the timetable panel and the one week table matching the chosen week. Page_Load has
        /// already hidden the others on this request.
        /// </summary>
        private void rblYf_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            tblchosksj.Visible = true;
            // Selected index 0 is week 1, so this builds the weekN name.
            int bh = rblYf.SelectedIndex + 1;
            HtmlTable tblst = (HtmlTable)this.Page.FindControl("week" + bh.ToString());
            bh = 0;
            tblst.Visible = true;
        }

        private void LinkButton8_Click(object sender, System.EventArgs e)
        {
            // Toggles the timetable panel and shows the table of the currently selected week.
            tblchosksj.Visible = !tblchosksj.Visible;
            int bh = rblYf.SelectedIndex + 1;
            HtmlTable tblst = (HtmlTable)this.Page.FindControl("week" + bh.ToString());
            tblst.Visible = true;
        }

        /// <summary>
        /// 按单号重复
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button1_Click(object sender, System.EventArgs e)
        {
            // The selected week is the source week. Only its summary text is collected, and only
            // its ticks are left in place before copying.
            int intXQsel = rblYf.SelectedIndex + 1;
            string strerr = "";
            // Shows the selected week's table again, because Page_Load hid it on this postback.
            rblYf_SelectedIndexChanged(sender, e);
            CheckBoxList[] ckbls = new CheckBoxList[8];
            // Builds strerr from the source week. Each day with ticks adds a space, the date
            // label, a dash and the comma-joined period names. For example, one day with periods A
            // and B adds " <date>-A,B", and the trailing comma is cut off.
            for (int b = 1; b <= 7; b++)
            {
                string strZWS = "", strsj = "";//给前台分别赋值
                ckbls[b] = (CheckBoxList)this.Page.FindControl("chk" + intXQsel.ToString() + b.ToString());
                Label lblresult = (Label)this.Page.FindControl("lbl" + intXQsel.ToString() + b.ToString());//根据当前输出值的界面判断上午，下午，晚上
                if (ckbls[b] != null && ckbls[b].Items.Count > 0)
                {
                    if (lblresult != null) strZWS = lblresult.Text; //取得的周X
                    for (int c = 0; c < ckbls[b].Items.Count; c++) if (ckbls[b].Items[c].Selected) strsj = strsj + ckbls[b].Items[c].Text + ",";//取得的是选中的
                    if (strsj != "") strerr = strerr + " " + strZWS + "-" + strsj.Substring(0, strsj.Length - 1);
                }
            }//循环得出前台时间界面上所有的值
            CheckBoxList myChk = null;  //做为变量,以下循环中用
            // Start and end of the copy range as yyyy-MM-dd text, taken from the day lists BindYf
            // filled.
            string rqbsfw1 = drpweek1.SelectedItem.Text;//取drpweek1当前选择项
            string rqbsfw2 = drpweek2.SelectedItem.Text;//取drpweek2当前选择项
            int intXQzs; //学期总周数
            // Works out the grid row count the same way cmdAdd_Click does, so the copy covers the
            // same rows that the save will read.
            if (ts.IsNull(Request.QueryString["id"], "").ToString() != "")
            {
                // This stored count uses BindYf's formula on the stored range. It is only used
                // when the stored range equals the fields.
                string sql = "select min(convert(varchar(10),rq,120)),max(convert(varchar(10),rq,120)),datediff(week,dateadd(day,-1,min(rq)),dateadd(day,1,max(rq)))+1,datediff(day,min(rq),max(rq))+1 from py_kkbj_sj where bjid='" + SqlText(ts.IsNull(Request.QueryString["id"], "").ToString()) + "'";
                DataTable dtrq = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql).Tables[0];
                if (dtrq.Rows[0][0].ToString() == txtkssksj.Text && dtrq.Rows[0][1].ToString() == txtjssksj.Text)
                {
                    intXQzs = int.Parse(dtrq.Rows[0][2].ToString());
                }
                else
                {
                    DataTable dtrq1 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select '" + System.DateTime.Parse(txtkssksj.Text).ToString("yyyy-MM-dd") + "','" + System.DateTime.Parse(txtjssksj.Text).ToString("yyyy-MM-dd") + "',datediff(week,dateadd(day,-1,'" + System.DateTime.Parse(txtkssksj.Text) + "'),dateadd(day,1,'" + System.DateTime.Parse(txtjssksj.Text) + "'))+1,datediff(day,'" + System.DateTime.Parse(txtkssksj.Text) + "','" + System.DateTime.Parse(txtjssksj.Text) + "')+1").Tables[0];
                    intXQzs = int.Parse(dtrq1.Rows[0][2].ToString());
                }
            }
            else
            {
                DataTable dtrq = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select '" + System.DateTime.Parse(txtkssksj.Text).ToString("yyyy-MM-dd") + "','" + System.DateTime.Parse(txtjssksj.Text).ToString("yyyy-MM-dd") + "',datediff(week,dateadd(day,-1,'" + System.DateTime.Parse(txtkssksj.Text) + "'),dateadd(day,1,'" + System.DateTime.Parse(txtjssksj.Text) + "'))+1,datediff(day,'" + System.DateTime.Parse(txtkssksj.Text) + "','" + System.DateTime.Parse(txtjssksj.Text) + "')+1").Tables[0];
                intXQzs = int.Parse(dtrq.Rows[0][2].ToString());
            }

            // The cap matches the 26 week tables and cell rows.
            if (intXQzs > 26) intXQzs = 26;
            // Clears every tick outside the selected week. The drpweek1 date should therefore lie
            // in the selected week, since a start cell in another week has just been emptied and
            // copying from it clears the targets.
            for (int d = 1; d <= intXQzs; d++)
            {
                if (d != rblYf.SelectedIndex + 1)
                {
                    for (int q = 1; q <= 7; q++)
                    {
                        myChk = (CheckBoxList)this.Page.FindControl("chk" + d.ToString() + q.ToString());
                        if (myChk != null)//清空不同周上课时间
                        {
                            for (int w = 0; w < myChk.Items.Count; w++) myChk.Items[w].Selected = false;
                        }
                    }
                }
            }
            // Walks the cells in date order, Monday to Sunday row by row. The start cell is found
            // on the way. At this point myChk may still hold the last cell of the clearing loop,
            // so the offset check is what keeps earlier cells unchanged.
            for (int h = 1; h <= intXQzs; h++)
            {
                for (int s = 1; s <= 7; s++)
                {
                    CheckBoxList chk = (CheckBoxList)this.Page.FindControl("chk" + h.ToString() + s.ToString());
                    Label lim = (Label)this.Page.FindControl("lbl" + h.ToString() + s.ToString());
                    // The source cell is the cell whose label text equals the start date picked in
                    // drpweek1. Because the loop walks dates in order, cells reached before that
                    // date are left alone by the offset check below.
                    if (rqbsfw1.ToString() == lim.Text)
                    {
                        myChk = (CheckBoxList)this.Page.FindControl("chk" + h.ToString() + s.ToString());//取得起始日期的checkbox
                    }
                    #region
                    // Blank cells outside the date range have empty labels and no items, so they
                    // are skipped.
                    if (chk != null && lim != null && myChk != null && lim.Text != "")
                    {
                        // A target gets the ticks when its offset from the start date is zero or a
                        // positive even number of days and it is not past the end date. For
                        // example, a Monday start copies to Wednesday, Friday, Sunday, Tuesday,
                        // and so on.
                        TimeSpan ts2 = DateTime.Parse(lim.Text) - DateTime.Parse(rqbsfw1.ToString());
                        if (ts2.Days >= 0 && ts2.Days % 2 == 0 && DateTime.Parse(lim.Text) <= DateTime.Parse(rqbsfw2.ToString()))
                        {
                            // Copies the ticks by item index. This relies on every filled cell
                            // being bound from the same period list in the same order. The start
                            // cell, at offset 0, copies onto itself.
                            for (int k = 0; k < chk.Items.Count; k++) chk.Items[k].Selected = myChk.Items[k].Selected;
                        }
                    }
                    #endregion
                }
            }
            // Records the range, the mode name and the source-week summary for cmdAdd_Click to
            // save as sksj.
            txtsksjms.Text = "从" + drpweek1.SelectedItem.Text + "到" + drpweek2.SelectedItem.Text + ";单号重复" + strerr;
        }
        /// <summary>
        /// 按双号重复
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button2_Click(object sender, System.EventArgs e)
        {

            // Follows the same steps as Button1_Click with the same even-day offset test. It
            // differs only in the mode text written to txtsksjms.
            int intXQsel = rblYf.SelectedIndex + 1;
            string strerr = "";
            rblYf_SelectedIndexChanged(sender, e);
            CheckBoxList[] ckbls = new CheckBoxList[8];
            for (int b = 1; b <= 7; b++)
            {
                string strZWS = "", strsj = "";
                ckbls[b] = (CheckBoxList)this.Page.FindControl("chk" + intXQsel.ToString() + b.ToString());
                Label lblresult = (Label)this.Page.FindControl("lbl" + intXQsel.ToString() + b.ToString());
                if (ckbls[b] != null && ckbls[b].Items.Count > 0)
                {
                    if (lblresult != null) strZWS = lblresult.Text; //取得的周X
                    for (int c = 0; c < ckbls[b].Items.Count; c++) if (ckbls[b].Items[c].Selected) strsj = strsj + ckbls[b].Items[c].Text + ",";//取得的是选中的类1@1,1@2
                    if (strsj != "") strerr = strerr + " " + strZWS + "-" + strsj.Substring(0, strsj.Length - 1);
                }
            }//循环得出类字符串 的结果
            CheckBoxList myChk = null;  //做为变量,以下循环中用
            string rqbsfw1 = drpweek1.SelectedItem.Text;
            string rqbsfw2 = drpweek2.SelectedItem.Text;
            int intXQzs;
            // Computes the grid row count with the same rules as Button1_Click and cmdAdd_Click.
            if (ts.IsNull(Request.QueryString["id"], "").ToString() != "")
            {
                string sql = "select min(convert(varchar(10),rq,120)),max(convert(varchar(10),rq,120)),datediff(week,dateadd(day,-1,min(rq)),dateadd(day,1,max(rq)))+1,datediff(day,min(rq),max(rq))+1 from py_kkbj_sj where bjid='" + SqlText(ts.IsNull(Request.QueryString["id"], "").ToString()) + "'";
                DataTable dtrq = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql).Tables[0];
                if (dtrq.Rows[0][0].ToString() == txtkssksj.Text && dtrq.Rows[0][1].ToString() == txtjssksj.Text)
                {
                    intXQzs = int.Parse(dtrq.Rows[0][2].ToString());
                }
                else
                {
                    DataTable dtrq1 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select '" + System.DateTime.Parse(txtkssksj.Text).ToString("yyyy-MM-dd") + "','" + System.DateTime.Parse(txtjssksj.Text).ToString("yyyy-MM-dd") + "',datediff(week,dateadd(day,-1,'" + System.DateTime.Parse(txtkssksj.Text) + "'),dateadd(day,1,'" + System.DateTime.Parse(txtjssksj.Text) + "'))+1,datediff(day,'" + System.DateTime.Parse(txtkssksj.Text) + "','" + System.DateTime.Parse(txtjssksj.Text) + "')+1").Tables[0];
                    intXQzs = int.Parse(dtrq1.Rows[0][2].ToString());
                }
            }
            else
            {
                DataTable dtrq = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select '" + System.DateTime.Parse(txtkssksj.Text).ToString("yyyy-MM-dd") + "','" + System.DateTime.Parse(txtjssksj.Text).ToString("yyyy-MM-dd") + "',datediff(week,dateadd(day,-1,'" + System.DateTime.Parse(txtkssksj.Text) + "'),dateadd(day,1,'" + System.DateTime.Parse(txtjssksj.Text) + "'))+1,datediff(day,'" + System.DateTime.Parse(txtkssksj.Text) + "','" + System.DateTime.Parse(txtjssksj.Text) + "')+1").Tables[0];
                intXQzs = int.Parse(dtrq.Rows[0][2].ToString());
            }
            if (intXQzs > 26) intXQzs = 26;
            for (int d = 1; d <= intXQzs; d++)
            {
                if (d != rblYf.SelectedIndex + 1)
                {
                    for (int q = 1; q <= 7; q++)
                    {
                        myChk = (CheckBoxList)this.Page.FindControl("chk" + d.ToString() + q.ToString());
                        if (myChk != null)//清空不同周上课时间
                        {
                            for (int w = 0; w < myChk.Items.Count; w++) myChk.Items[w].Selected = false;
                        }
                    }
                }
            }
            for (int h = 1; h <= intXQzs; h++)
            {
                for (int s = 1; s <= 7; s++)
                {
                    CheckBoxList chk = (CheckBoxList)this.Page.FindControl("chk" + h.ToString() + s.ToString());
                    Label lim = (Label)this.Page.FindControl("lbl" + h.ToString() + s.ToString());
                    // The cell whose label equals the drpweek1 date becomes the source for every
                    // later cell.
                    if (rqbsfw1.ToString() == lim.Text)
                     myChk = (CheckBoxList)this.Page.FindControl("chk" + h.ToString() + s.ToString());//取得起始日期的checkbox
                    if (chk != null && lim != null && myChk != null && lim.Text != "")
                    {
                        TimeSpan ts2 = System.DateTime.Parse(lim.Text) - System.DateTime.Parse(rqbsfw1.ToString());
                        // Targets are cells an even number of days from the start date, up to and
                        // including the end date.
                        if (ts2.Days >= 0 && ts2.Days % 2 == 0 && System.DateTime.Parse(lim.Text) <= System.DateTime.Parse(rqbsfw2.ToString()))
                        {
                            for (int k = 0; k < chk.Items.Count; k++) chk.Items[k].Selected = myChk.Items[k].Selected;
                        }
                    }
                }
            }
            // Records the range and the 双号重复 mode with the source summary.
            txtsksjms.Text = "从" + drpweek1.SelectedItem.Text + "到" + drpweek2.SelectedItem.Text + ";双号重复" + strerr;
        }

        /// <summary>
        /// Copies the start cell's ticks to every day from the drpweek1 date to the drpweek2 date
        /// inclusive, after clearing all weeks but the selected one.
        /// </summary>
        private void Button3_Click(object sender, System.EventArgs e)
        {
            #region 连续重复代码
            int intXQsel = rblYf.SelectedIndex + 1;
            string strerr = "";
            rblYf_SelectedIndexChanged(sender, e);
            CheckBoxList[] ckbls = new CheckBoxList[8];
            for (int b = 1; b <= 7; b++)
            {
                string strZWS = "", strsj = "";
                ckbls[b] = (CheckBoxList)this.Page.FindControl("chk" + intXQsel.ToString() + b.ToString());
                Label lblresult = (Label)this.Page.FindControl("lbl" + intXQsel.ToString() + b.ToString());
                if (ckbls[b] != null && ckbls[b].Items.Count > 0)
                {
                    if (lblresult != null) strZWS = lblresult.Text; //取得的周X
                    for (int c = 0; c < ckbls[b].Items.Count; c++) if (ckbls[b].Items[c].Selected) strsj = strsj + ckbls[b].Items[c].Text + ",";//取得的是选中的类1@1,1@2
                    if (strsj != "") strerr = strerr + " " + strZWS + "-" + strsj.Substring(0, strsj.Length - 1);
                }
            }//循环得出类字符串 的结果
            CheckBoxList myChk = null;  //做为变量,以下循环中用
            string rqbsfw1 = drpweek1.SelectedItem.Text;
            string rqbsfw2 = drpweek2.SelectedItem.Text;
            int intXQzs; //学期总周数
            if (ts.IsNull(Request.QueryString["id"], "").ToString() != "")
            {
                string sql = "select min(convert(varchar(10),rq,120)),max(convert(varchar(10),rq,120)),datediff(week,dateadd(day,-1,min(rq)),dateadd(day,1,max(rq)))+1,datediff(day,min(rq),max(rq))+1 from py_kkbj_sj where bjid='" + SqlText(ts.IsNull(Request.QueryString["id"], "").ToString()) + "'";
                DataTable dtrq = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql).Tables[0];
                if (dtrq.Rows[0][0].ToString() == txtkssksj.Text && dtrq.Rows[0][1].ToString() == txtjssksj.Text)
                {
                    intXQzs = int.Parse(dtrq.Rows[0][2].ToString());
                }
                else
                {
                    DataTable dtrq1 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select '" + System.DateTime.Parse(txtkssksj.Text).ToString("yyyy-MM-dd") + "','" + System.DateTime.Parse(txtjssksj.Text).ToString("yyyy-MM-dd") + "',datediff(week,dateadd(day,-1,'" + System.DateTime.Parse(txtkssksj.Text) + "'),dateadd(day,1,'" + System.DateTime.Parse(txtjssksj.Text) + "'))+1,datediff(day,'" + System.DateTime.Parse(txtkssksj.Text) + "','" + System.DateTime.Parse(txtjssksj.Text) + "')+1").Tables[0];
                    intXQzs = int.Parse(dtrq1.Rows[0][2].ToString());
                }
            }
            else
            {
                DataTable dtrq = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select '" + System.DateTime.Parse(txtkssksj.Text).ToString("yyyy-MM-dd") + "','" + System.DateTime.Parse(txtjssksj.Text).ToString("yyyy-MM-dd") + "',datediff(week,dateadd(day,-1,'" + System.DateTime.Parse(txtkssksj.Text) + "'),dateadd(day,1,'" + System.DateTime.Parse(txtjssksj.Text) + "'))+1,datediff(day,'" + System.DateTime.Parse(txtkssksj.Text) + "','" + System.DateTime.Parse(txtjssksj.Text) + "')+1").Tables[0];
                intXQzs = int.Parse(dtrq.Rows[0][2].ToString());
            }
            if (intXQzs > 26) intXQzs = 26;
            for (int d = 1; d <= intXQzs; d++)
            {
                if (d != rblYf.SelectedIndex + 1)
                {
                    for (int q = 1; q <= 7; q++)
                    {
                        myChk = (CheckBoxList)this.Page.FindControl("chk" + d.ToString() + q.ToString());
                        if (myChk != null)//清空不同周上课时间
                        {
                            for (int w = 0; w < myChk.Items.Count; w++) myChk.Items[w].Selected = false;
                        }
                    }
                }
            }
            for (int h = 1; h <= intXQzs; h++)
            {
                for (int s = 1; s <= 7; s++)
                {
                    CheckBoxList chk = (CheckBoxList)this.Page.FindControl("chk" + h.ToString() + s.ToString());
                    Label lim = (Label)this.Page.FindControl("lbl" + h.ToString() + s.ToString());
                    // Finds the source cell whose label equals the start date. Until it is
                    // reached, myChk may still hold the last cell of the clearing loop.
                    if (rqbsfw1.ToString() == lim.Text)
                    myChk = (CheckBoxList)this.Page.FindControl("chk" + h.ToString() + s.ToString());//取得起始日期的checkbox
                    // Both date bounds are checked on the cell itself. Cells before the start date
                    // are therefore left alone, even while myChk still points at another cell.
                    if (chk != null && lim != null && myChk != null && lim.Text != "" && DateTime.Parse(lim.Text) <= DateTime.Parse(rqbsfw2.ToString()) && DateTime.Parse(lim.Text) >= DateTime.Parse(rqbsfw1.ToString()))
                    {
                        for (int k = 0; k < chk.Items.Count; k++) chk.Items[k].Selected = myChk.Items[k].Selected;
                    }
                }
            }
            // Records the range and the 连续号重复 mode with the source summary.
            txtsksjms.Text = "从" + drpweek1.SelectedItem.Text + "到" + drpweek2.SelectedItem.Text + ";连续号重复" + strerr;
            #endregion
        }

        #endregion
        #region 选择学生
        /// <summary>
        /// 显示选择学生网格
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Linkbutton11_Click(object sender, System.EventArgs e)
        {
            // Shows the student picker. The grid stays empty until a search binds it.
            tblchoskxs.Visible = true;
            tblskxs.Visible = true;
        }


        private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Search button of the student picker. It rebinds with the current filters.
            this.BindDataChoxs();
        }
        /// <summary>
        /// 绑定可选学生
        /// </summary>
        private void BindDataChoxs()
        {
            // A course must be chosen first, because most filters below depend on txtkcbh.
            if (txtkcbh.Text.Trim() == "")
            {
                PageCtrl.ShowMessage(this, "请您先选择课程!");
                tblskxs.Visible = false;

            }
            else
            {
                tblskxs.Visible = true;
                string strDdWxxs = "";//去除已选学生
                // Builds a quoted, comma-separated list of every xh already in either list so that
                // the search excludes them. For example, items a and b give 'a','b'.
                for (int z = 0; z < chklistrgap.Items.Count; z++) if (chklistrgap.Items[z].Value != "") strDdWxxs = strDdWxxs + "'" + SqlText(chklistrgap.Items[z].Value) + "',";
                for (int z = 0; z < chklistwsxk.Items.Count; z++) if (chklistwsxk.Items[z].Value != "") strDdWxxs = strDdWxxs + "'" + SqlText(chklistwsxk.Items[z].Value) + "',";
                if (strDdWxxs != "") strDdWxxs = strDdWxxs.Substring(0, strDdWxxs.Length - 1);

                StringBuilder sb = new StringBuilder();
                // Unticked chkjxs searches xj with status '1' and the full set of filters. Ticked
                // chkjxs searches xj_jxsjbxx with only the major, department, result, term, list
                // and xh filters.
                if (!chkjxs.Checked)//非选择教学数据中的学生
                {
                    sb.Append("select a.xh,a.xm,b.zymc from xj  a ");
                    // v_zy is joined on the first character of xsfl followed by zydm. For example,
                    // an xsfl starting with 2 and zydm 0801 match id 20801.
                    sb.Append(" left join v_zy b on left(a.xsfl,1)+a.zydm=b.id where 1=1 and a.status='1' ");
                    if (drpzy.SelectedValue != "") sb.Append(" and a.zydm='" + SqlText(drpzy.SelectedValue) + "'");
                    if (drpyx.SelectedValue != "") sb.Append(" and yxsh='" + SqlText(drpyx.SelectedValue) + "'");
                    if (drpxxfs.SelectedValue != "") sb.Append(" and a.xxfsm='" + SqlText(drpxxfs.SelectedValue) + "'");
                    if (drpxxdd.SelectedValue != "") sb.Append(" and a.xxdd='" + SqlText(drpxxdd.SelectedValue) + "'");
                    if (drpxslb.SelectedValue != "") sb.Append(" and xslb='" + SqlText(drpxslb.SelectedValue) + "'");
                    if (SearchNj1.njValue != "") sb.Append(" and nj = '" + SqlText(SearchNj1.njValue) + "'");
                    // Excludes students who have a py_cj row for this course with cj of 60 or
                    // more.
                    sb.Append(" and  xh not in(select xh from py_cj where py_cj.xh=a.xh and kcbh='" + SqlText(txtkcbh.Text) + "' and cj>=60)");
                    // With chkxwkxs ticked, a student is kept only if their own py_pyjh row for
                    // this course has xklx '1'.
                    if (chkxwkxs.Checked) sb.Append("  and xh = (select xh from py_pyjh where py_pyjh.xh=a.xh and kcbh='" + SqlText(txtkcbh.Text) + "' and xklx='1') ");
                    // A chosen pre-arranged class limits the results to its members.
                    if (drpypbj.SelectedValue != "") sb.Append(" and xh  in(select xh from py_kkbj_xkjg where bjid='" + SqlText(drpypbj.SelectedValue) + "' )");//使只选择预排班学生
                    // Excludes students already in any class of this course in the selected term,
                    // including the class being edited.
                    sb.Append(" and xh not in(select xh from py_kkbj_xkjg where bjid in(select [id] from py_kkbj where termcode='" + SqlText(droxxxq.SelectedValue) + "' and kcbh='" + SqlText(txtkcbh.Text) + "') )");//选择的学生去除他原来所选的课程
                    if (strDdWxxs != "") sb.Append(" and xh not in(" + strDdWxxs.ToString() + ")");
                    // For this one course code, the results are limited to xh values present in
                    // py_yyfbxx with bjlbm '3'.
                    if (txtkcbh.Text.Trim() == "S00026") sb.Append(" and xh in(select xh from py_yyfbxx where bjlbm='3')");
                    // The else pairs with the inner if. txtxh alone means an exact match, and both
                    // fields mean an inclusive text range. Text comparison means that '100' to
                    // '200' also includes '1500'.
                    if (txtxh.Text.Trim() != "") if (txtxh1.Text.Trim() == "") sb.Append(" and xh='" + SqlText(txtxh.Text) + "'");
                        else sb.Append(" and xh>='" + SqlText(txtxh.Text) + "' and xh<='" + SqlText(txtxh1.Text) + "'");
                    // A chosen drpzyxwbj keeps only students with that bjbh.
                    if (drpzyxwbj.SelectedValue != "") sb.Append(" and a.bjbh='" + SqlText(drpzyxwbj.SelectedValue) + "' ");
                    sb.Append(" order by a.xh");
                }
                else//选择教学数据中的学生
                {
                    // xj_jxsjbxx has no status filter here, and the major name comes from py_zy by
                    // zydm.
                    sb.Append("select a.xh,a.xm,b.mc as zymc from xj_jxsjbxx  a ");
                    sb.Append(" left join py_zy b on a.zydm=b.zydm where 1=1 ");
                    if (drpzy.SelectedValue != "") sb.Append(" and a.zydm='" + SqlText(drpzy.SelectedValue) + "'");
                    if (drpyx.SelectedValue != "") sb.Append(" and yxsh='" + SqlText(drpyx.SelectedValue) + "'");
                    sb.Append(" and  xh not in(select xh from py_cj where py_cj.xh=a.xh and kcbh='" + SqlText(txtkcbh.Text) + "' and cj>=60)");
                    sb.Append(" and xh not in(select xh from py_kkbj_xkjg where bjid in(select [id] from py_kkbj where termcode='" + SqlText(droxxxq.SelectedValue) + "' and kcbh='" + SqlText(txtkcbh.Text) + "') )");//选择的学生去除他原来所选的课程
                    if (strDdWxxs != "") sb.Append(" and xh not in(" + strDdWxxs.ToString() + ")");
                    if (txtkcbh.Text.Trim() == "S00026") sb.Append(" and xh in(select xh from py_yyfbxx where bjlbm='3')");
                    if (txtxh.Text.Trim() != "") if (txtxh1.Text.Trim() == "") sb.Append(" and xh='" + SqlText(txtxh.Text) + "'");
                        else sb.Append(" and xh>='" + SqlText(txtxh.Text) + "' and xh<='" + SqlText(txtxh1.Text) + "'");
                    sb.Append(" order by a.xh");
                }
                // Page and sort come from choxspage and choxssort in Session, with the same
                // last-page fallback as the other grids.
                DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sb.ToString()).Tables[0].DefaultView;
                dgDataXs1.CurrentPageIndex = int.Parse(ts.IsNull(Session["choxspage"], "0").ToString());
                dv.Sort = ts.IsNull(Session["choxssort"], "").ToString();
                // This grid uses sPageSmallSize, which must parse as an integer.
                dgDataXs1.PageSize = int.Parse(sPageSmallSize);
                dgDataXs1.DataSource = dv;
                try
                {
                    dgDataXs1.DataBind();
                }
                catch
                {
                    dgDataXs1.CurrentPageIndex = dgDataXs1.PageCount - 1;
                    dgDataXs1.DataBind();

                }
            }
        }
        /// <summary>
        /// 查询全选的人数
        /// </summary>
        /// <returns></returns>
        private void Linkbutton14_Click(object sender, System.EventArgs e)
        {
            // Adds each student shown on the current grid page to chklistrgap, using cell 0 as xh
            // and cell 0 plus cell 1 as the text.
            tblskxs.Visible = true;
            // A row already in either list ends the whole method. Rows after it are not added and
            // the counters and grid are not refreshed.
            for (int i = 0; i < dgDataXs1.Items.Count; i++)
            {
                //判断输入的是localxh的列表框中是否有重复
                for (int z = 0; z < chklistrgap.Items.Count; z++) if (chklistrgap.Items[z].Value == dgDataXs1.Items[i].Cells[0].Text) return;
                //判断输入的是localxh的列表框中是否有重复xh(选修)
                for (int z = 0; z < chklistwsxk.Items.Count; z++) if (chklistwsxk.Items[z].Value == dgDataXs1.Items[i].Cells[0].Text) return;
                //否则向列表框中插入值
                chklistrgap.Items.Add(new ListItem(dgDataXs1.Items[i].Cells[0].Text + " " + dgDataXs1.Items[i].Cells[1].Text, dgDataXs1.Items[i].Cells[0].Text));
            }
            // The counters are updated, then the grid is rebound so that the added students drop
            // out of the results.
            int intxkrs = chklistrgap.Items.Count + chklistwsxk.Items.Count;
            Label2.Text = intxkrs.ToString();
            lblbxrs.Text = chklistrgap.Items.Count.ToString();
            BindDataChoxs();
        }
        /// <summary>
        /// 按查询条件批量添加学生
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Linkbutton15_Click(object sender, System.EventArgs e)
        {
            // Runs the same search as BindDataChoxs but adds every matching row, not just one
            // page.
            string strDdWxxs = "";//去除已选学生
            for (int z = 0; z < chklistrgap.Items.Count; z++) if (chklistrgap.Items[z].Value != "") strDdWxxs = strDdWxxs + "'" + SqlText(chklistrgap.Items[z].Value) + "',";
            for (int z = 0; z < chklistwsxk.Items.Count; z++) if (chklistwsxk.Items[z].Value != "") strDdWxxs = strDdWxxs + "'" + SqlText(chklistwsxk.Items[z].Value) + "',";
            if (strDdWxxs != "") strDdWxxs = strDdWxxs.Substring(0, strDdWxxs.Length - 1);

            StringBuilder sb = new StringBuilder();
            if (!chkjxs.Checked)//非选择教学数据中的学生
            {
                sb.Append("select a.xh,a.xm,b.zymc from xj  a ");
                sb.Append(" left join v_zy b on left(a.xsfl,1)+a.zydm=b.id where 1=1 and  a.status='1' ");
                if (drpzy.SelectedValue != "") sb.Append(" and a.zydm='" + SqlText(drpzy.SelectedValue) + "'");
                if (drpxxfs.SelectedValue != "") sb.Append(" and a.xxfsm='" + SqlText(drpxxfs.SelectedValue) + "'");
                if (drpyx.SelectedValue != "") sb.Append(" and yxsh='" + SqlText(drpyx.SelectedValue) + "'");
                if (drpxxdd.SelectedValue != "") sb.Append(" and a.xxdd='" + SqlText(drpxxdd.SelectedValue) + "'");
                if (drpxslb.SelectedValue != "") sb.Append(" and xslb='" + SqlText(drpxslb.SelectedValue) + "'");
                if (SearchNj1.njValue != "") sb.Append(" and nj = '" + SqlText(SearchNj1.njValue) + "'");
                sb.Append(" and  xh not in (select xh from py_cj where py_cj.xh=a.xh and kcbh='" + SqlText(txtkcbh.Text) + "' and cj>=60) ");
                if (chkxwkxs.Checked) sb.Append("  and xh = (select xh from py_pyjh where py_pyjh.xh=a.xh and kcbh='" + SqlText(txtkcbh.Text) + "' and xklx='1') ");
                if (drpypbj.SelectedValue != "") sb.Append(" and xh  in(select xh from py_kkbj_xkjg where bjid='" + SqlText(drpypbj.SelectedValue) + "' )");
                sb.Append(" and xh not in(select xh from py_kkbj_xkjg where bjid in(select [id] from py_kkbj where termcode='" + SqlText(droxxxq.SelectedValue) + "' and kcbh='" + SqlText(txtkcbh.Text) + "') )");
                if (strDdWxxs != "") sb.Append(" and xh not in(" + strDdWxxs.ToString() + ")");
                if (txtkcbh.Text.Trim() == "S00026") sb.Append(" and xh in(select xh from py_yyfbxx where bjlbm='3')");
                if (txtxh.Text.Trim() != "") if (txtxh1.Text.Trim() == "") sb.Append(" and xh='" + SqlText(txtxh.Text) + "'");
                    else sb.Append(" and xh>='" + SqlText(txtxh.Text) + "' and xh<='" + SqlText(txtxh1.Text) + "'");
                if (drpzyxwbj.SelectedValue != "") sb.Append(" and a.bjbh='" + SqlText(drpzyxwbj.SelectedValue) + "' ");
                sb.Append(" order by a.xh");
            }
            else//选择教学数据中的学生
            {
                sb.Append("select a.xh,a.xm,b.mc as zymc from xj_jxsjbxx  a ");
                sb.Append(" left join py_zy b on a.zydm=b.zydm where 1=1");
                if (drpzy.SelectedValue != "") sb.Append(" and a.zydm='" + SqlText(drpzy.SelectedValue) + "'");
                if (drpyx.SelectedValue != "") sb.Append(" and yxsh='" + SqlText(drpyx.SelectedValue) + "'");
                sb.Append(" and  xh not in(select xh from py_cj where py_cj.xh=a.xh and kcbh='" + SqlText(txtkcbh.Text) + "' and cj>=60)");
                sb.Append(" and xh not in(select xh from py_kkbj_xkjg where bjid in(select [id] from py_kkbj where termcode='" + SqlText(droxxxq.SelectedValue) + "' and kcbh='" + SqlText(txtkcbh.Text) + "') )");//选择的学生去除他原来所选的课程
                if (strDdWxxs != "") sb.Append(" and xh not in(" + strDdWxxs.ToString() + ")");
                if (txtkcbh.Text.Trim() == "S00026") sb.Append(" and xh in(select xh from py_yyfbxx where bjlbm='3')");
                if (txtxh.Text.Trim() != "") if (txtxh1.Text.Trim() == "") sb.Append(" and xh='" + SqlText(txtxh.Text) + "'");
                    else sb.Append(" and xh>='" + SqlText(txtxh.Text) + "' and xh<='" + SqlText(txtxh1.Text) + "'");
                sb.Append(" order by a.xh");
            }

            // The full result is read without paging.
            DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sb.ToString()).Tables[0];
            foreach (DataRow dr in dt.Rows)
            {
                int z;
                // A row whose xh is already in either list ends the method, leaving the rest of
                // the result and the counters as they were.
                for (z = 0; z < chklistrgap.Items.Count; z++) if (chklistrgap.Items[z].Value == dr["xh"].ToString()) return;
                for (z = 0; z < chklistwsxk.Items.Count; z++) if (chklistwsxk.Items[z].Value == dr["xh"].ToString()) return;
                // After the second loop z equals the chklistwsxk count, so each row is inserted at
                // the smaller of that count and the chklistrgap count. For example, 5 rgap items
                // and 2 wsxk items insert at index 2.
                chklistrgap.Items.Insert(Math.Min(z, chklistrgap.Items.Count), new ListItem(dr["xh"].ToString() + " " + dr["xm"].ToString(), dr["xh"].ToString()));
            }

            int intxkrs = chklistrgap.Items.Count + chklistwsxk.Items.Count;
            Label2.Text = intxkrs.ToString();
            lblbxrs.Text = chklistrgap.Items.Count.ToString();
            // The grid is rebound so that the students just added disappear from it.
            BindDataChoxs();
        }
        //绑定学生网络表的分页排序
        private void dgDataXs1_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // Stores the new page for the student grid and rebinds it.
            Session["choxspage"] = e.NewPageIndex;
            BindDataChoxs();
        }

        private void dgDataXs1_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            // The same ascending and descending toggle as the other grids, kept under choxssort.
            if (ts.IsNull(Session["choxssort"], "").ToString() == e.SortExpression) Session["choxssort"] = e.SortExpression + " desc";
            else Session["choxssort"] = e.SortExpression;
            BindDataChoxs();
        }
        #endregion
        #region 学生选取 dgDataXs1_UpdateCommand()
        /// <summary>
        /// Bind学生网格中的数据，循环赋值到chklist中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgDataXs1_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // Adds the single clicked student unless that xh is already in either list.
            tblskxs.Visible = true;
            //判断输入的是localxh的列表框中是否有重复
            for (int z = 0; z < chklistrgap.Items.Count; z++) if (chklistrgap.Items[z].Value == e.Item.Cells[0].Text) return;
            //判断输入的是localxh的列表框中是否有重复xh(选修)
            for (int z = 0; z < chklistwsxk.Items.Count; z++) if (chklistwsxk.Items[z].Value == e.Item.Cells[0].Text) return;
            //不重复的情况下插入数据
            chklistrgap.Items.Add(new ListItem(e.Item.Cells[0].Text + " " + e.Item.Cells[1].Text, e.Item.Cells[0].Text));
            // Refreshes Label2 and lblbxrs, then rebinds the grid so that the added student drops
            // out.
            int intxkrs = chklistrgap.Items.Count + chklistwsxk.Items.Count;
            Label2.Text = intxkrs.ToString();
            lblbxrs.Text = chklistrgap.Items.Count.ToString();
            BindDataChoxs();
        }
        #endregion
        #region 删除人工安排与网上选课学生 Linkbutton12_Click(),Linkbutton13_Click()
        /// <summary>
        /// 删除人工安排的学生
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Linkbutton12_Click(object sender, System.EventArgs e)
        {
            // Walks backwards so that removing an item does not shift the items still to be
            // checked.
            for (int i = chklistrgap.Items.Count - 1; i >= 0; i--)
            {
                if (chklistrgap.Items[i].Selected)
                {
                    // Deletes the py_cxxsjl row keyed by xh followed by the course code straight
                    // away, outside any transaction. For example, xh A1 and kcbh K2 match the key
                    // A1K2. The deletion stays even if the class is never saved.
                    SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "delete from py_cxxsjl where xh+kcbh='" + SqlText(chklistrgap.Items[i].Value + txtkcbh.Text) + "'");
                    chklistrgap.Items.Remove(chklistrgap.Items[i]);
                }
            }
            int intxkrs = chklistrgap.Items.Count + chklistwsxk.Items.Count;
            Label2.Text = intxkrs.ToString();
            lblbxrs.Text = chklistrgap.Items.Count.ToString();
            BindDataChoxs();
        }
        private void Linkbutton13_Click(object sender, System.EventArgs e)
        {
            // Removes the ticked lb '1' students from the list only. Nothing is written until
            // cmdAdd_Click saves.
            for (int i = chklistwsxk.Items.Count - 1; i >= 0; i--)
            {
                if (chklistwsxk.Items[i].Selected) chklistwsxk.Items.Remove(chklistwsxk.Items[i]);
            }
            // Label2 and lblxxrs follow the new list size.
            int intxkrs = chklistrgap.Items.Count + chklistwsxk.Items.Count;
            Label2.Text = intxkrs.ToString();
            lblxxrs.Text = chklistwsxk.Items.Count.ToString();
            BindDataChoxs();
        }
        #endregion

        #region 批量学生信息处理 btnxz_Click(),btnxh_Click(),btncxxs_Click(),btnhkxs_Click()
        /// <summary>
        /// 选择学号区间选择学生
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnxz_Click(object sender, System.EventArgs e)
        {
            // Ticks the chklistrgap items whose xh, read as an integer, lies between txtbxh and
            // txtexh inclusive.
            try
            {
                // All ticks are cleared first, so only the range stays ticked.
                for (int i = 0; i < chklistrgap.Items.Count; i++) chklistrgap.Items[i].Selected = false;//先清空列表框的选择
                for (int i = 0; i < chklistrgap.Items.Count; i++)
                    if (int.Parse(chklistrgap.Items[i].Value) >= int.Parse(txtbxh.Text) && int.Parse(chklistrgap.Items[i].Value) <= int.Parse(txtexh.Text))
                        chklistrgap.Items[i].Selected = true;
            }
            catch
            {
                // Any xh or bound that does not parse as an integer lands here. Items checked
                // before the failing one keep their new ticks.
                PageCtrl.ShowMessage(this, "学号输入错误,对于旁听生请人工选择!");
            }
        }

        /// <summary>
        /// 选择个人
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnxh_Click(object sender, System.EventArgs e)
        {
            // Adds students from xj by exact xh or by an inclusive xh text range, skipping anyone
            // already in either list.
            StringBuilder sb = new StringBuilder();
            int i = 0;
            string strDdWxxs = "";//去除已选学生
            for (i = 0; i < chklistrgap.Items.Count; i++) if (chklistrgap.Items[i].Value != "") strDdWxxs = strDdWxxs + "'" + SqlText(chklistrgap.Items[i].Value) + "',";
            for (i = 0; i < chklistwsxk.Items.Count; i++) if (chklistwsxk.Items[i].Value != "") strDdWxxs = strDdWxxs + "'" + SqlText(chklistwsxk.Items[i].Value) + "',";
            if (strDdWxxs != "") strDdWxxs = strDdWxxs.Substring(0, strDdWxxs.Length - 1);
            sb.Append("select xh+' '+xm xsxm,xh from xj where 1=1");
            if (strDdWxxs != "") sb.Append(" and xh not in(" + strDdWxxs.ToString() + ")");
            // The first else pairs with the inner if, as a range when both fields are filled, and
            // the last else pairs with the outer if. An empty txtxh2 appends 1=0, so nothing is
            // added.
            if (txtxh2.Text.Trim() != "") if (txtxh_2.Text.Trim() == "") sb.Append(" and xh='" + SqlText(txtxh2.Text) + "'");
                else sb.Append(" and xh>='" + SqlText(txtxh2.Text) + "' and xh<='" + SqlText(txtxh_2.Text) + "'");
            else
                sb.Append(" and 1=0");
            DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sb.ToString()).Tables[0];
            // Matches are inserted at the top in query order, ahead of the existing items.
            for (i = 0; i < dt.Rows.Count; i++)
                chklistrgap.Items.Insert(i, new ListItem(dt.Rows[i]["xsxm"].ToString(), dt.Rows[i]["xh"].ToString()));
            lblbxrs.Text = chklistrgap.Items.Count.ToString();
            int intxkrs = chklistrgap.Items.Count + chklistwsxk.Items.Count;
            Label2.Text = intxkrs.ToString();
        }
        /// <summary>
        /// 选择学号区间选择学生(选修)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnxz_wsxk_Click(object sender, System.EventArgs e)
        {
            // Same range ticking as btnxz_Click, applied to chklistwsxk with txtbxh_wsxk and
            // txtexh_wsxk.
            try
            {
                for (int i = 0; i < chklistwsxk.Items.Count; i++) chklistwsxk.Items[i].Selected = false;//先清空列表框的选择
                for (int i = 0; i < chklistwsxk.Items.Count; i++)
                    if (int.Parse(chklistwsxk.Items[i].Value) >= int.Parse(txtbxh_wsxk.Text) && int.Parse(chklistwsxk.Items[i].Value) <= int.Parse(txtexh_wsxk.Text))
                        chklistwsxk.Items[i].Selected = true;
            }
            catch
            {
                PageCtrl.ShowMessage(this, "学号输入错误,对于旁听生请人工选择!");
            }

        }
        /// <summary>
        /// 查询重修的学生，选择考试
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btncxxs_Click(object sender, System.EventArgs e)
        {

            int i = 0;
            // Looks up one xj student by the exact xh typed in txtcxxsxh.
            DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select xh+' '+xm xsxm,xh from xj where xh='" + SqlText(txtcxxsxh.Text) + "' ").Tables[0];
            // If no student matches, nothing is added or recorded. The student is added without
            // checking for duplicates.
            if (dt.Rows.Count == 0)
            {
                PageCtrl.ShowMessage(this, "未找到该学号的学生!");
                return;
            }
            // The first match is inserted at the top of chklistrgap. Label2 and lblbxrs keep their
            // old values until another handler recounts.
            chklistrgap.Items.Insert(i, new ListItem(dt.Rows[i]["xsxm"].ToString(), dt.Rows[i]["xh"].ToString()));
            // A single command deletes any py_cxxsjl row keyed by xh and course code, then inserts
            // one with the selected term and the value '5'. It runs immediately and outside any
            // transaction, so it persists even if the class is never saved.
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "delete from py_cxxsjl where xh+kcbh='" + SqlText(txtcxxsxh.Text + txtkcbh.Text) + "' insert into py_cxxsjl select '" + SqlText(txtcxxsxh.Text) + "','" + SqlText(txtkcbh.Text) + "','" + SqlText(droxxxq.SelectedValue) + "','5'");
        }
        /// <summary>
        /// 查询留级的学生,选择考试
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnhkxs_Click(object sender, System.EventArgs e)
        {

            int i = 0;
            // Same as btncxxs_Click, reading txthkxsxh instead.
            DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select xh+' '+xm xsxm,xh from xj where xh='" + SqlText(txthkxsxh.Text) + "' ").Tables[0];
            if (dt.Rows.Count == 0)
            {
                PageCtrl.ShowMessage(this, "未找到该学号的学生!");
                return;
            }
            chklistrgap.Items.Insert(i, new ListItem(dt.Rows[i]["xsxm"].ToString(), dt.Rows[i]["xh"].ToString()));
            // Replaces the py_cxxsjl row in the same way, but with the value '6'.
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "delete from py_cxxsjl where xh+kcbh='" + SqlText(txthkxsxh.Text + txtkcbh.Text) + "' insert into py_cxxsjl select '" + SqlText(txthkxsxh.Text) + "','" + SqlText(txtkcbh.Text) + "','" + SqlText(droxxxq.SelectedValue) + "','6'");
        }
        #endregion
        #region 教室管理互换

        /// <summary>
        /// Changing the room filter radio reopens the room picker and rebinds it with the new
        /// filter.
        /// </summary>
        private void lbybyx_CheckedChanged(object sender, System.EventArgs e)
        {
            this.tbljs.Visible = true;
            BindDataJs();
        }
        private void lblggjs_CheckedChanged(object sender, System.EventArgs e)
        {
            this.tbljs.Visible = true;
            BindDataJs();
        }
        #endregion

        /// <summary>
        /// Sets pk_fxlskz to "1", as a successful save does, and leaves the page without saving.
        /// This redirect ends the request, and no transaction is open here.
        /// </summary>
        private void btnClose_Click(object sender, System.EventArgs e)
        {
            Session["pk_fxlskz"] = "1";
            Response.Redirect("ClassScheduleListPage.aspx");
        }

        /// <summary>
        /// Reopens and rebinds the room picker for the lblqtyx filter.
        /// </summary>
        private void lblqtyx_CheckedChanged(object sender, System.EventArgs e)
        {
            this.tbljs.Visible = true;
            BindDataJs();
        }

        /// <summary>
        /// Majors depend on the chosen department, so drpzy is rebuilt.
        /// </summary>
        private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindDropZy();
        }

        /// <summary>
        /// Rebuilds the grid from the current date fields, discarding all ticks. It then shows the
        /// table of the selected week.
        /// </summary>
        private void btnsksjqd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.BindYf();
            // BindYf has just selected item 0 of rblYf, so week1 is shown.
            int bh = rblYf.SelectedIndex + 1;
            HtmlTable tblst = (HtmlTable)this.Page.FindControl("week" + bh.ToString());
            bh = 0;
            tblst.Visible = true;
        }

        private void txtKCZXS_TextChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Rebinds drpzyxwbj for the chosen grade. Unlike BindDropbj, it adds no blank first
        /// option, so the first bjbh is selected and the student search filters on it.
        /// </summary>
        private void drpzyxwbjnj_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            string SQLstr = "select bjbh,bjmc from xj_zyxwbjxx";
            // A blank grade lists every xj_zyxwbjxx row.
            if (drpzyxwbjnj.SelectedValue != "") SQLstr = SQLstr + " where nj='" + SqlText(drpzyxwbjnj.SelectedValue) + "'";
            drpzyxwbj.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, SQLstr).Tables[0].DefaultView;
            drpzyxwbj.DataTextField = "bjmc";
            drpzyxwbj.DataValueField = "bjbh";
            drpzyxwbj.DataBind();
        }
}
}
