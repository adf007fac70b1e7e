/*
 * Maintains py_bklpdzb, which pairs each local code (yjsdm) of a mapping type with a bkdm code for
 * the types yx, rkjs and skjs, and exports related data. The first load fills the dropdowns and
 * seeds mapping rows for any source codes not yet present. Queries from cmdQuery, the filled/empty
 * radio buttons, paging and sorting all go through BindData. BindData rebuilds the SQL from the
 * current filters and restores the per-type page and the shared sort from the session. Linkbutton2
 * saves the grid's edited bkdm values in one transaction, and lnkToExcel writes one of four
 * datasets to a file in a new folder under ../out and opens it.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using LogicLayer;
using GmisData;

namespace Gmis.pyglab
{
    /// <summary>
    /// bklpxx 的摘要说明。
    /// </summary>
    public class bklpxx : PageBase
    {
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.LinkButton Linkbutton2;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.WebControls.DropDownList drplx;
        protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
        protected System.Web.UI.WebControls.RadioButton rdowlr;
        protected System.Web.UI.WebControls.RadioButton rdoylr;
        protected System.Web.UI.WebControls.LinkButton lnkToExcel;
        protected System.Web.UI.WebControls.DropDownList lx;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.DropDownList drpxq;
        /// <summary>
        /// Owning-unit filter: its yxValue narrows BindData by yxsh for every type except yx.
        /// </summary>
        protected SearchYx SearchYx1;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            if (!Page.IsPostBack)
            {
                BindDrop();

                // Each insert adds only codes missing for its type and leaves bkdm empty, so
                // repeated first loads add nothing new; yx rows use the code itself as yxsh.
                string sql = "insert into py_bklpdzb(dzlx,yjsdm,yxsh) select 'yx',xsbh,xsbh from py_xs where xsbh not in (select yjsdm from py_bklpdzb where dzlx='yx')";
                sql += " insert into py_bklpdzb(dzlx,yjsdm,yxsh) select 'rkjs',jsbh,yxsh from py_rkjs where jsbh not in (select yjsdm from py_bklpdzb where dzlx='rkjs')";
                sql += " insert into py_bklpdzb(dzlx,yjsdm,yxsh) select 'skjs',jslbh,yxsh from py_jsjbxx where jslbh not in (select yjsdm from py_bklpdzb where dzlx='skjs')";
                // The three inserts run as one batch without a transaction.
                SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql);
            }
        }

        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.drplx.SelectedIndexChanged += new System.EventHandler(this.drplx_SelectedIndexChanged);
            this.rdoylr.CheckedChanged += new System.EventHandler(this.rdoylr_CheckedChanged);
            this.rdowlr.CheckedChanged += new System.EventHandler(this.rdowlr_CheckedChanged);
            this.Linkbutton2.Click += new System.EventHandler(this.Linkbutton2_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.lx.SelectedIndexChanged += new System.EventHandler(this.lx_SelectedIndexChanged);
            this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
            this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
        /// <summary>
        /// The term list holds only terms that appear in py_kkbj, newest code first, under a
        /// placeholder whose empty value means no term filter in the export.
        /// </summary>
        private void BindDrop()
        {
            this.SearchYx1.BindDrop(true);
            this.drpxq.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select distinct termcode,termname=(select termname from py_tabterm where termcode=py_kkbj.termcode ) from py_kkbj order by termcode desc").Tables[0].DefaultView;
            this.drpxq.DataTextField = "termname";
            this.drpxq.DataValueField = "termcode";
            this.drpxq.DataBind();
            this.drpxq.Items.Insert(0, new ListItem("--请选择--", ""));
        }

        /// <summary>
        /// The filter is hidden for yx because BindData ignores yxValue for that type.
        /// </summary>
        private void drplx_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (drplx.SelectedValue.Equals("yx"))
                SearchYx1.Visible = false;
            else
                SearchYx1.Visible = true;
        }

        private void BindData()
        {
            string sql = "select a.dzlx,a.yjsdm,b.dmmc, a.bkdm,a.yxsh from py_bklpdzb a ";
            sql += " left join py_bklp b  on a.dzlx=b.lx and a.yjsdm=b.dm where 1=1 ";
            // Type 0 is the placeholder; with it no type filter is added.
            if (drplx.SelectedValue != "0")
                sql += " and a.dzlx='" + drplx.SelectedValue.Replace("'", "''") + "' ";
            if (drplx.SelectedValue != "yx" && SearchYx1.yxValue != "")
                sql += " and a.yxsh='" + SearchYx1.yxValue.Replace("'", "''") + "'  ";
            // A checked rdoylr keeps rows that have a bkdm and rdowlr keeps rows without one, with
            // null treated as empty; with neither checked all rows are listed.
            if (rdoylr.Checked)
                sql += " and isnull(a.bkdm,'')!='' ";
            if (rdowlr.Checked)
                sql += " and isnull(a.bkdm,'')='' ";
            sql += "order by a.dzlx,a.yjsdm";
            DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql).Tables[0].DefaultView;
            // The count covers every matching row before paging; the page index is then restored
            // from a separate session key per type, so each type returns to its own last page.
            lblNum.Text = "（共计：" + dv.Table.Rows.Count.ToString() + "条记录）";
            //重定位到当前页
            if (drplx.SelectedValue == "yx")
                dgData.CurrentPageIndex = int.Parse(ts.IsNull(this.Session["bklpxxyxpage"], "0").ToString());
            if (drplx.SelectedValue == "rkjs")
                dgData.CurrentPageIndex = int.Parse(ts.IsNull(this.Session["bklpxxrkjspage"], "0").ToString());
            if (drplx.SelectedValue == "skjs")
                dgData.CurrentPageIndex = int.Parse(ts.IsNull(this.Session["bklpxxskjspage"], "0").ToString());

            //添加排序
            dv.Sort = ts.IsNull(this.Session["bklpxxsort"], "").ToString();
            // Page size comes from sPageSize; the sort applied just above is one session value
            // shared by all types.
            dgData.PageSize = int.Parse(sPageSize.ToString());
            dgData.DataSource = dv;
            // Only the first three column headers change with the type; saving reads cell 0 as
            // yjsdm and cell 3 as yxsh, so the column order in the grid must stay.
            if (drplx.SelectedValue == "yx")
            {
                dgData.Columns[0].HeaderText = "院系编码";
                dgData.Columns[1].HeaderText = "院系名称";
                dgData.Columns[2].HeaderText = "本科院系编码";
            }
            if (drplx.SelectedValue == "rkjs")
            {
                dgData.Columns[0].HeaderText = "教师编码";
                dgData.Columns[1].HeaderText = "教师名称";
                dgData.Columns[2].HeaderText = "本科教师编码";
            }
            if (drplx.SelectedValue == "skjs")
            {
                dgData.Columns[0].HeaderText = "教室编码";
                dgData.Columns[1].HeaderText = "教室名称";
                dgData.Columns[2].HeaderText = "本科教室编码";
            }
            // A saved page index past the new result makes DataBind throw, for example page 5 when
            // 45 rows at 20 per page give 3 pages; the retry binds the last page, index 2.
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

        private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Type 0 is the placeholder, so a query needs a real type.
            if (drplx.SelectedValue.Equals("0"))
                this.Page.Response.Write("<script language=javascript>alert('请选择对照类型！');</script>");
            else
                BindData();
        }

        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Header, footer and pager items have a negative index, so only data rows get the
            // hover colours.
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C6D7E7';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#F0F0E8';");
            }
        }

        /// <summary>
        /// The new index is stored under the current type's key instead of being set on the grid,
        /// because BindData reads it back from the session; for type 0 nothing is stored.
        /// </summary>
        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            //添加页率重定位和排序属性传递
            if (drplx.SelectedValue == "yx")
                this.Session["bklpxxyxpage"] = e.NewPageIndex;
            if (drplx.SelectedValue == "rkjs")
                this.Session["bklpxxrkjspage"] = e.NewPageIndex;
            if (drplx.SelectedValue == "skjs")
                this.Session["bklpxxskjspage"] = e.NewPageIndex;
            BindData();
        }



        /// <summary>
        /// Clicking the same column again reverses it: yjsdm, then yjsdm desc, then yjsdm again,
        /// because yjsdm desc no longer equals the clicked expression.
        /// </summary>
        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            //添加排序
            if (ts.IsNull(this.Session["bklpxxsort"], "").ToString() == e.SortExpression)
                this.Session["bklpxxsort"] = e.SortExpression + " desc";
            else
                this.Session["bklpxxsort"] = e.SortExpression;
            BindData();
        }


        private void Linkbutton2_Click(object sender, System.EventArgs e)
        {

            //添加或修改后保存
            if (drplx.SelectedValue.Equals("0"))
                this.Page.Response.Write("<script language=javascript>alert('请选择对照类型！');</script>");
            else
            {
                // Only the rows on the grid page now shown are saved, all in one transaction.
                SqlConnection scn = new SqlConnection(DbConfig.GetSetting());
                scn.Open();
                SqlTransaction str = scn.BeginTransaction();
                try
                {
                    foreach (DataGridItem i in dgData.Items)
                    {
                        // Items without a txtbkdm box are skipped.
                        TextBox txtbkdm = (TextBox)i.FindControl("txtbkdm");
                        if (txtbkdm != null)
                        {
                            // Delete then insert replaces the (type, code) row with the trimmed
                            // typed bkdm and the owning unit from cell 3.
                            string sql = " delete from py_bklpdzb where dzlx='" + drplx.SelectedValue.Replace("'", "''") + "' and yjsdm='" + i.Cells[0].Text.Replace("'", "''") + "' ";
                            sql += " insert into py_bklpdzb(dzlx,yjsdm,bkdm,yxsh) ";
                            sql += " select '" + drplx.SelectedValue.Replace("'", "''") + "','" + i.Cells[0].Text.Replace("'", "''") + "','" + txtbkdm.Text.Trim().Replace("'", "''") + "','" + i.Cells[3].Text.Replace("'", "''") + "' ";
                            SqlData.ExecuteNonQuery(str, CommandType.Text, sql);
                        }
                    }
                    // Commit comes only after every row succeeds; any failure rolls back all rows
                    // of this save.
                    str.Commit();
                    PageCtrl.ShowMessage(this, "保存成功！");
                }
                catch (Exception ex)
                {
                    str.Rollback();
                    PageCtrl.ShowMessage(this, "保存出错，请联系管理员!" + ex.Message);
                }
                finally
                {
                    // The connection is closed whether the save committed or rolled back.
                    scn.Close();
                }
            }


        }

        private void rdowlr_CheckedChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void rdoylr_CheckedChanged(object sender, System.EventArgs e)
        {
            this.BindData();
        }

        private void lnkToExcel_Click(object sender, System.EventArgs e)
        {

            // Type 0 is the export placeholder.
            if (lx.SelectedValue.ToString() == "0")
            {
                PageCtrl.ShowMessage(this,"请选择导出类型！");
                return;
            }
            else
            {
                // The export type doubles as the output file name.
                string ModuleCode = lx.SelectedValue;
                string sql = "";
                // kcxx translates each course's owning unit through the yx mapping rows; an export
                // type not handled below leaves sql empty.
                if (lx.SelectedValue == "kcxx")
                {
                    sql = "select  kcbh kcbm,kcmc,kclbm kcflcode,kcflname=(select kclb from dm_Kclb where kclbm=a.kclbm),bkdm yxbh, '' zybh";
                    sql += " from py_kc a  left join py_bklpdzb b on a.yxsh=b.yjsdm and b.dzlx='yx'";                    
                }
                if (lx.SelectedValue == "rkjs")
                {
                    // Teacher and unit codes are replaced by their mapped bkdm; js_xb is 1 when
                    // xbm matches the fixed value and 0 otherwise.
                    sql = "select  jsbh=(select bkdm from py_bklpdzb where yjsdm=a.jsbh and dzlx='rkjs' ),jsxm, case when xbm like '男' then '1'else '0' end js_xb,";
                    sql += " zcbm zccode,zcname=(select zyjszw from dm_zyjszw where zyjszwm=a.zcbm),yxbh=(select bkdm from py_bklpdzb where yjsdm=a.yxsh and dzlx='yx'),sfjzjs wbbz ";
                    sql += " from py_rkjs a ";
                }
                if (lx.SelectedValue == "bjxx")
                {
                    // xnxqh is the first nine characters of the term name plus -1, so a term name
                    // ABCDEFGHIJ gives ABCDEFGHI-1.
                    sql="select id tzdid, xnxqh=(select left(termname,9)+'-1' from py_tabterm where termcode=a.termcode),kcbh kcbm,kcmc,kcflcode=(select kclbm from py_kc where kcbh=a.kcbh), ";
                    sql += " jsbh=(select bkdm from py_bklpdzb where yjsdm=a.jsbh and dzlx='rkjs'),id lbbh,  ";
                    sql += " yxbh=(select bkdm from py_bklpdzb where yjsdm=a.yx and dzlx='yx'),kcxf xf,kczxs bqzxs,";
                    sql += " jiaosbh=(select bkdm from py_bklpdzb where yjsdm=a.jsbh and dzlx='jsxx'),";
                    sql += " jiaosmc=(select dz from py_jsjbxx where jslbh=a.jsbh ), ";
                    // kkzc is the week range from term start to the class's first and last session
                    // date in py_kkbj_sj, counted as week boundaries crossed; sessions 2 and 14
                    // boundaries after the start give 2-14.
                    sql += " convert(varchar(2),datediff( week,(select begindate from py_tabterm where termcode=a.termcode),(select min(rq) from py_kkbj_sj where bjid=a.id))) ";
                    sql += " +'-'+convert(varchar(2),datediff( week,(select begindate from py_tabterm where termcode=a.termcode),(select max(rq) from py_kkbj_sj where bjid=a.id))) as kkzc, ";
                    // kkxq repeats the start week as a number.
                    sql += " datediff( week,(select begindate from py_tabterm where termcode=a.termcode),(select min(rq) from py_kkbj_sj where bjid=a.id)) as kkxq ,'' kkjc ";
                    sql += " from py_kkbj a where 1=1 ";
                    // The term filter applies only to bjxx and jcxx, the types for which
                    // lx_SelectedIndexChanged shows drpxq.
                    if(drpxq.SelectedValue!="")
                        sql+=" and termcode='"+drpxq.SelectedValue.Replace("'", "''")+"'";
                }
                if (lx.SelectedValue == "jcxx")
                {
                    sql = " select bjid lbbh,rq,jcid,jcmc  from py_kkbj_sj  where 1=1 ";
                    if (drpxq.SelectedValue != "")
                        sql += " and bjid in (select id from py_kkbj where termcode='" + drpxq.SelectedValue.Replace("'", "''") + "')";
                }
                // A new 32-digit folder name for each export keeps files from different requests
                // apart.
                string exportDir = Guid.NewGuid().ToString("N");
                System.IO.Directory.CreateDirectory(Server.MapPath("../out/" + exportDir + "/"));
                // The converter writes into that folder under ModuleCode; the link built below
                // expects a .dbf file there.
                DbFileMapDataSet dbFile = new DbFileMapDataSet(Server.MapPath("../out/" + exportDir + "/"), ModuleCode, DbFileMapDataSet.TableType.Access);
                DataSet ds = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql);
                string FileUrl = "";
                if (dbFile.Convert(ds))
                {
                    FileUrl = UrlBase + "/out/" + exportDir + "/" + ModuleCode + ".dbf";
                    Response.Write("<script language=javascript>window.open('" + FileUrl + "')</script>");
                }
                else
                    PageCtrl.ShowMessage(this, "导出失败，请联系管理员!");
            }           
        }

        /// <summary>
        /// The term label and dropdown are shown only for bjxx and jcxx, the exports that read
        /// drpxq.
        /// </summary>
        private void lx_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (lx.SelectedValue.ToString() == "bjxx" || lx.SelectedValue=="jcxx")
            {
                this.Label1.Visible = true;
                this.drpxq.Visible = true;
            }
            else
            {
                this.Label1.Visible = false;
                this.drpxq.Visible = false;
            }
                
        }
    }
}
