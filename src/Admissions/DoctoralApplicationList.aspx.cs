/*
 * Lists doctoral applicant records from zs_bswbxxb in a paged, sortable DataGrid, filtered by
 * college, major, applicant id, ID card number and an application date range, and lets the user
 * delete one record or export the filtered set to DBF files. Page_Load fills the two drop-downs
 * and the grid only on the first request; each later postback goes through an event handler that
 * ends by calling BindData. The grid's page index and sort expression are kept in Session, so they
 * carry over between requests and are reapplied on every bind. When syspara's xxdm is 10288, the
 * drop-downs use other queries, a delete also clears four more tables, and the export writes four
 * more files.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Nsoft.Common;
using LogicLayer;
using System.Data.SqlClient;
using Infragistics.WebUI.UltraWebGrid;
using Microsoft.Web.UI.WebControls;
namespace Gmis.Admissions
{
    /// <summary>
    /// DoctoralApplicationList 的摘要说明。
    /// </summary>
    public class DoctoralApplicationList : PageBase
    {
        /// <summary>
        /// Shows the number of rows that match the current filters, in the form "(共:25人)".
        /// </summary>
        protected System.Web.UI.WebControls.Label lblRightID;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.WebControls.LinkButton cmdAdd;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;

        protected DropDownList drpCollege;
        protected DropDownList drpMajor;
        protected TextBox txtApplicantId;
        protected TextBox txtIdCardNo;
        protected System.Web.UI.WebControls.LinkButton lnkToExcel;
        protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtApplyStartTime;
        protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtApplyEndTime;
        PublishInfo _publishInfo = new PublishInfo();
        /// <summary>
        /// Runs when each page instance is created, so every request reads syspara again.
        /// Rows[0]["xxdm"] from this table decides which branch bindDrop,
        /// drpyx_SelectedIndexChanged, dgData_DeleteCommand and lnkToExcel_Click take.
        /// </summary>
        DataTable snum = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select xxdm from syspara").Tables[0];
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            if (!Page.IsPostBack)
            {
                //将函数bindDrop()封装，为两个下拉列表绑定数据
                bindDrop();
                // On a postback the drop-downs and the grid are restored from ViewState, so they
                // are bound here only on the first request.
                BindData();
            }
        }
        /// <summary>
        /// 将根据条件查询将下拉列表绑定数据的数据加载封装在bindDrop()方法
        /// </summary>
        private void bindDrop()
        {
            // Both branches bind the college list and then a major list filtered by the college,
            // and both insert an empty-valued placeholder at index 0. Every filter test in
            // BindData and lnkToExcel_Click reads that empty value as "no filter".
            if (snum.Rows[0]["xxdm"].ToString() == "10288")
            {
                string sqlzy = "";
                // The first half of the union takes major names from py_zy. The second half covers
                // codes that are not in py_zy and names them by matching the first four characters
                // of zydm against xk_yjxk.xkdm.
                sqlzy += "select distinct a.zydm,mc from bszs_km a,py_zy b where a.zydm in (select zydm from py_zy) and a.zydm=b.zydm and a.yxsh=@yxsh union ";
                sqlzy += "select distinct zydm,xkmc mc from bszs_km a,xk_yjxk b where a.zydm not in (select zydm from py_zy) and left(a.zydm,4)=b.xkdm and a.yxsh=@yxsh order by a.zydm";
                // This parameter is built before drpCollege is bound, so on first load the major
                // list is filtered by the college value held before binding.
                // drpyx_SelectedIndexChanged rebinds the majors once the user picks a college.
                SqlParameter yxsh = new SqlParameter("@yxsh", drpCollege.SelectedValue);
                drpCollege.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select distinct yxsh,xsmc from bszs_km a,py_xs b where a.yxsh=b.xsbh order by yxsh").Tables[0].DefaultView;
                drpCollege.DataTextField = "xsmc";
                drpCollege.DataValueField = "yxsh";
                drpCollege.DataBind();
                drpCollege.Items.Insert(0, new ListItem("--请选择--", ""));
                drpMajor.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sqlzy, yxsh).Tables[0].DefaultView;
                drpMajor.DataTextField = "mc";
                drpMajor.DataValueField = "zydm";

                drpMajor.DataBind();
                drpMajor.Items.Insert(0, new ListItem("--请选择--", ""));
            }
            else
            {
                drpCollege.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select xsmc,xsbh from py_xs order by xsmc").Tables[0].DefaultView;
                drpCollege.DataTextField = "xsmc";
                drpCollege.DataValueField = "xsbh";
                drpCollege.DataBind();
                drpCollege.Items.Insert(0, new ListItem("--请选择--", ""));

                // The subquery builds a v_zy id by adding 1 to xslb and putting zydm after it,
                // e.g. xslb '1' and zydm '0812' give '20812'.
                drpMajor.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select zymc,zydm from v_zy where id in(select Convert(varchar,Convert(int,xslb)+1)+zydm from py_xs_zy where xsbh=@xsbh)", new SqlParameter("@xsbh", drpCollege.SelectedValue)).Tables[0].DefaultView;
                drpMajor.DataTextField = "zymc";
                drpMajor.DataValueField = "zydm";
                drpMajor.DataBind();
                drpMajor.Items.Insert(0, new ListItem("--请选择--", ""));
            }

        }

        /// <summary>
        /// 查询条件的参数
        /// </summary>
        private SqlParameter[] GetQueryParameters()
        {
            // All six parameters are always sent, even when BindData or lnkToExcel_Click does not
            // add the matching condition to the SQL. This is why one array can serve every
            // combination of filters.
            return new SqlParameter[] {
                new SqlParameter("@bkyxsm", drpCollege.SelectedValue ?? ""),
                new SqlParameter("@bkzydm", drpMajor.SelectedValue ?? ""),
                new SqlParameter("@userid", txtApplicantId.Text ?? ""),
                new SqlParameter("@zjhm", txtIdCardNo.Text ?? ""),
                new SqlParameter("@kssj", txtApplyStartTime.Text ?? ""),
                new SqlParameter("@jssj", txtApplyEndTime.Text ?? "")
            };
        }

        private void BindData()
        {
            // "where 1=1" lets each filter below be appended as " and ..." without checking
            // whether it is the first condition.
            string sql = "select userid,xm,case when xbm='1' then '男' else '女' end xb ,xsmc=(select xsmc from py_xs where xsbh=bkyxsm),zjhm,Convert(varchar(10),convert(Datetime,csrq),120) as csrq,bkbdxm from zs_bswbxxb where 1=1 ";
            // An empty selection means the placeholder item, so that filter is left out.
            if (drpCollege.SelectedValue != "") sql += " and bkyxsm=@bkyxsm";
            if (drpMajor.SelectedValue != "") sql += " and bkzydm=@bkzydm";
            if (txtApplicantId.Text.Trim() != "") sql += " and userid=@userid";
            if (txtIdCardNo.Text.Trim() != "") sql += " and zjhm=@zjhm";
            // The next three checks cover the date range. With both dates set it uses between,
            // with only a start it uses >=, with only an end it uses <=, and with neither it adds
            // no date filter.
            if (txtApplyStartTime.Text != "" && txtApplyEndTime.Text != "") sql += " and sqrq between @kssj and @jssj";
            if (txtApplyStartTime.Text != "" && txtApplyEndTime.Text == "") sql += " and sqrq>=@kssj";
            if (txtApplyStartTime.Text == "" && txtApplyEndTime.Text != "") sql += " and sqrq<=@jssj";
            // Both calls run the same query. The view feeds the grid, and the table's row count
            // feeds lblRightID.
            DataView dvcjgl = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql, GetQueryParameters()).Tables[0].DefaultView;
                DataTable dtcjgl = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql, GetQueryParameters()).Tables[0];
                lblRightID.Text = "(共:" + dtcjgl.Rows.Count.ToString() + "人)";
                // Restores the page index that dgData_PageIndexChanged stored in Session["page"],
                // or 0 if nothing is stored.
                dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["page"], 0).ToString());
                // Uses the expression kept by dgData_SortCommand, e.g. "xm" or "xm desc". An empty
                // string leaves the rows in query order.
                dvcjgl.Sort = ts.IsNull(Session["bszsInfosort"], "").ToString();
                dgData.DataSource = dvcjgl;
                // A stored page index can point past the last page after the filters shrink the
                // result, e.g. index 3 when only two pages remain. DataBind then throws, and the
                // catch moves to PageCount - 1 and binds again.
                try
                {
                    dgData.DataBind();
                }
                catch
                {
                    dgData.CurrentPageIndex = dgData.PageCount - 1;
                    dgData.DataBind();
                }
           
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent must run before base.OnInit so that every handler, Page_Load
        /// included, is attached before those events are raised.
        /// </summary>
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
            this.drpCollege.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
            this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        private void cmdRefresh_Click(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void cmdAdd_Click(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// The new index goes into Session so that BindData applies it and later rebinds from other
        /// handlers keep the same page.
        /// </summary>
        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // Set CurrentPageIndex to the page the user clicked. 
            Session["page"] = e.NewPageIndex;
            // Rebind the data. 
            BindData();
        }

        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Header, footer and pager items have ItemIndex -1, so only data rows get the hover
            // colours.
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C6D7E7';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#F0F0E8';");
            }
            // The confirm dialog returns false when the user cancels, which stops the delete
            // postback. Items without a LinkButton1 control are skipped.
            LinkButton txtdel = (LinkButton)e.Item.FindControl("LinkButton1");
            if (txtdel != null)
                txtdel.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");
        }

        private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // The grid's data key for the clicked row is used as the applicant's userid.
            string userid = dgData.DataKeys[e.Item.ItemIndex].ToString();
            string sql = "";
            sql += "delete from zs_bswbxxb where userid=@userid";
            // For xxdm 10288, the extra deletes go into the same batch and share the @userid
            // parameter, so one call clears the applicant's rows in all five tables.
            if (snum.Rows[0]["xxdm"].ToString() == "10288")
            {
                sql += " delete from zs_bswb_cjxm where userid=@userid delete from zs_bswb_qtxx where userid=@userid delete from zs_bswb_shjl where userid=@userid delete from zs_bswb_zcxm where userid=@userid";
                //清除该考生的科研项目类别
            }
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql, new SqlParameter("@userid", userid));

            BindData();

        }

        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            // Clicking the same column twice switches to descending order. With "xm" stored, a
            // click on xm stores "xm desc". A third click stores "xm" again, because "xm desc" no
            // longer equals the expression.
            if (ts.IsNull(Session["bszsInfosort"], "").ToString() == e.SortExpression)
                Session["bszsInfosort"] = e.SortExpression + " desc";
            else
                Session["bszsInfosort"] = e.SortExpression;
            BindData();
        }

        private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindData();
        }


        //当学院选定后，对招收志愿一级志愿下拉框绑定
        private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Runs the same two major queries as bindDrop, but against the college the user has
            // just selected.
            if (snum.Rows[0]["xxdm"].ToString() == "10288")
            {
                string sqlzy = "";
                sqlzy += "select distinct a.zydm,mc from bszs_km a,py_zy b where a.zydm in (select zydm from py_zy) and a.zydm=b.zydm and a.yxsh=@yxsh union ";
                sqlzy += "select distinct zydm,xkmc mc from bszs_km a,xk_yjxk b where a.zydm not in (select zydm from py_zy) and left(a.zydm,4)=b.xkdm and a.yxsh=@yxsh order by a.zydm";
                drpMajor.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sqlzy, new SqlParameter("@yxsh", drpCollege.SelectedValue)).Tables[0].DefaultView;
                drpMajor.DataTextField = "mc";
                drpMajor.DataValueField = "zydm";
                drpMajor.DataBind();
                drpMajor.Items.Insert(0, new ListItem("--请选择--", ""));
            }
            else
            {
                drpMajor.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select zymc,zydm from v_zy where id in(select Convert(varchar,Convert(int,xslb)+1)+zydm from py_xs_zy where xsbh=@xsbh)", new SqlParameter("@xsbh", drpCollege.SelectedValue)).Tables[0].DefaultView;
                drpMajor.DataTextField = "zymc";
                drpMajor.DataValueField = "zydm";
                drpMajor.DataBind();
                drpMajor.Items.Insert(0, new ListItem("--请选择--", ""));
            }
        }
        /// <summary>
        /// 导出博士报考信息
        /// </summary>
        private void lnkToExcel_Click(object sender, System.EventArgs e)
        {
            string strfilename = "";

            // Selects the full set of applicant columns for export, with the same optional filters
            // as BindData, ordered by ksbh.
            string sql = "select xm,xmpy,zjlx,zjhm,ksbh,convert(varchar(10),csrq,112) csrq,mzm,xbm,hfm,zzmmm,xyjrm,csdm,jgdm,hkszdm,daszdm,daszdw,daszdwdz,daszdwyzbm, ";
            sql += " kslym,xxgzdwxz,xxgzdw,xxgzjl,jlcf,jtcy,fblwzz,xsxwdwm,xsxwdw,xsxwzydm,xsxwzymc,xsxwny,xsxwzsbh,bkbydwm,bkbydwmc,bkbyzydm,bkbyzymc,bkbyny,bkbyzsbh,";
            sql += " bkxxxs,ssxwdwm,ssxwdw,ssxwzydm,ssxwzymc,ssxwny,ssxwzsbh,ssxwfs,ssbydwm,ssbydw,ssbyzydm,ssbyzymc,ssbyny,ssbyzsbh,xwm,xlm,zcxh,dwdm,dwmc,bkyxsm,";
            sql += " bkyxsmc,bkzydm,bkzymc,bkyjfxm,bkyjfxmc,bkbdxm,bkbdbh,bkbdsx,ksfsm,bklbm,zxjh,dxwpdwszdm,dxwpdw,wgym,wgymc,ywk1m,ywk1mc,ywk2m,ywk2mc,txdz,yzbm,";
            sql += " lxdh,yddh,dzxx,byxx,byxx1,byxx2,byxx3 from zs_bswbxxb where 1=1";
            if (drpCollege.SelectedValue != "") sql += " and bkyxsm=@bkyxsm";
            if (drpMajor.SelectedValue != "") sql += " and bkzydm=@bkzydm";
            if (txtApplicantId.Text.Trim() != "") sql += " and userid=@userid";
            if (txtIdCardNo.Text.Trim() != "") sql += " and zjhm=@zjhm";

            if (txtApplyStartTime.Text != "" && txtApplyEndTime.Text != "") sql += " and sqrq between @kssj and @jssj";
            if (txtApplyStartTime.Text != "" && txtApplyEndTime.Text == "") sql += " and sqrq>=@kssj";
            if (txtApplyStartTime.Text == "" && txtApplyEndTime.Text != "") sql += " and sqrq<=@jssj";
            sql += " order by ksbh";

            // The first zsnd value from zs_bszsbmsz1 prefixes every file name. Each export
            // writes its files into its own new folder under ../out/.
            string lndq = SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, " select zsnd  From zs_bszsbmsz1").ToString();
            // The "N" format gives 32 hex digits with no dashes, so the folder name can go
            // straight into a file path and a URL.
            string exportDir = Guid.NewGuid().ToString("N");
            System.IO.Directory.CreateDirectory(Server.MapPath("../out/" + exportDir + "/"));

            ////报名信息
            DbFileMapDataSet _export = new DbFileMapDataSet(Server.MapPath("../out/" + exportDir + "/"), lndq + "博士报名", DbFileMapDataSet.TableType.DBF);
            DataSet dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql, GetQueryParameters());
            // For xxdm 10288, four related tables are read with no filter and each is written to
            // its own DBF file in the same folder.
            if (snum.Rows[0]["xxdm"].ToString() == "10288")
            {
                string sqlspec1 = "select * from zs_bswb_cjxm";
                string sqlspec2 = "select * from zs_bswb_zcxm";
                string sqlspec3 = "select * from zs_bswb_shjl";
                string sqlspec4 = "select * from zs_bswb_qtxx";
                DbFileMapDataSet _namepy1 = new DbFileMapDataSet(Server.MapPath("../out/" + exportDir + "/"), lndq + "参加项目", DbFileMapDataSet.TableType.DBF);
                DbFileMapDataSet _namepy2 = new DbFileMapDataSet(Server.MapPath("../out/" + exportDir + "/"), lndq + "主持项目", DbFileMapDataSet.TableType.DBF);
                DbFileMapDataSet _namepy3 = new DbFileMapDataSet(Server.MapPath("../out/" + exportDir + "/"), lndq + "所获奖励", DbFileMapDataSet.TableType.DBF);
                DbFileMapDataSet _namepy4 = new DbFileMapDataSet(Server.MapPath("../out/" + exportDir + "/"), lndq + "其他信息", DbFileMapDataSet.TableType.DBF);
                DataSet dt1 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sqlspec1);
                DataSet dt2 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sqlspec2);
                DataSet dt3 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sqlspec3);
                DataSet dt4 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sqlspec4);
                // Each successful conversion writes a script that opens the file in a new browser
                // window, so one click can open up to five windows.
                if (_namepy1.Convert(dt1) == true)
                {
                    strfilename = PageBase.UrlBase + "/out/" + exportDir + "/" + lndq + "参加项目.DBF";
                    Response.Write("<script language=javascript>window.open('" + strfilename + "')</script>");
                }
                if (_namepy2.Convert(dt2) == true)
                {
                    strfilename = PageBase.UrlBase + "/out/" + exportDir + "/" + lndq + "主持项目.DBF";
                    Response.Write("<script language=javascript>window.open('" + strfilename + "')</script>");
                }
                if (_namepy3.Convert(dt3) == true)
                {
                    strfilename = PageBase.UrlBase + "/out/" + exportDir + "/" + lndq + "所获奖励.DBF";
                    Response.Write("<script language=javascript>window.open('" + strfilename + "')</script>");
                }
                // Only a failure of this fourth conversion shows the error and returns before the
                // main applicant file is written. A failure in any of the first three only leaves
                // out that file's window.
                if (_namepy4.Convert(dt4) == true)
                {
                    strfilename = PageBase.UrlBase + "/out/" + exportDir + "/" + lndq + "其他信息.DBF";
                    Response.Write("<script language=javascript>window.open('" + strfilename + "')</script>");
                }
                else
                {
                    PageCtrl.ShowMessage(this, "导出失败，请联系管理员!");
                    return;
                }
            }

            // The main applicant file is converted last, so its window opens after any of the
            // extra files.
            if (_export.Convert(dt) == true)
            {
                strfilename = PageBase.UrlBase + "/out/" + exportDir + "/" + lndq + "博士报名.DBF";
                Response.Write("<script language=javascript>window.open('" + strfilename + "')</script>");
            }
            else
            {
                PageCtrl.ShowMessage(this, "导出失败，请联系管理员!");
            }

        }
    }
}
