/*
 * Lists students from a query built by BuildSQL in a DataGrid paged by an AspNetPager, filtered by
 * four drop-down lists and two radio buttons. Page_Load fills the lists and restores selections
 * that dgData_UpdateCommand saved in session before redirecting to fwhlrxxedit.aspx, then binds
 * the grid. Changing drpxwhdm reloads drpnf and drppc, and changing drpnf reloads drppc, before
 * each rebinds. Page number and sort expression live in the session keys fwhlrxxpage and
 * fwhlrxxsort, which BindData reads on every bind, so they persist across postbacks and the round
 * trip to the edit page.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Nsoft.Common;
/// <summary>
   /// 模块名称：系委会录入学生信息
   /// </summary>
namespace Gmis.Degree
{
    public class fwhlrxx : PageBase
    {        
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.DropDownList drpxwhdm;
        protected System.Web.UI.WebControls.DropDownList droxwlx;
        protected System.Web.UI.WebControls.DropDownList drpnf;
        protected System.Web.UI.WebControls.DropDownList drppc;
        /// <summary>
        /// rdowtl checked selects rows whose a.status is 2 or 3; otherwise BuildSQL selects status
        /// 4. The choice also sets the header of the grid's last column and the status passed to
        /// the edit page.
        /// </summary>
        protected System.Web.UI.WebControls.RadioButton rdoytl;
        protected System.Web.UI.WebControls.RadioButton rdowtl;
        /// <summary>
        /// Shows the zrs value of the xk_xwh row matching drpxwhdm, or empty when there is none.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblydrs;
        /// <summary>
        /// The two text boxes are carried through session across the edit-page redirect only when
        /// rdowtl is checked.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtcxrs;
        protected System.Web.UI.WebControls.TextBox txttyrs;
        protected Wuqi.Webdiyer.AspNetPager pager;
        protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;

        /// <summary>
        /// All work is done on the first request only; on postbacks the event handlers wired in
        /// InitializeComponent rebind the grid.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // With a session value present, the list holds only rows with qybz '1', linked
                // through xw_fwh_yx to that value, and whose xwhbh does not end in "00"; without
                // one it holds every row with qybz '1'.
                if (ts.IsNull(Session["Gmis_LoginUserYx"], "").ToString() != "")
                {
                    drpxwhdm.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select xwhbh,xwhmc from xk_xwh where qybz='1' and xwhbh in(select fwhbh from xw_fwh_yx where yxsh='" + SqlText(ts.IsNull(Session["Gmis_LoginUserYx"], "").ToString()) + "') and right(xwhbh,2)<>'00'");
                    drpxwhdm.DataValueField = "xwhbh";
                    drpxwhdm.DataTextField = "xwhmc";
                    drpxwhdm.DataBind();
                }
                else
                {
                    drpxwhdm.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select xwhbh,xwhmc from xk_xwh where qybz='1'");
                    drpxwhdm.DataValueField = "xwhbh";
                    drpxwhdm.DataTextField = "xwhmc";
                    drpxwhdm.DataBind();
                }
                // Each restored session value is removed after reading, so only the first load
                // after returning from the edit page reuses it.
                if (ts.IsNull(Session["fwhcxrs"], "").ToString() != "")
                {
                    txtcxrs.Text = Session["fwhcxrs"].ToString();
                    Session.Remove("fwhcxrs");
                }
                if (ts.IsNull(Session["fwhtyrs"], "").ToString() != "")
                {
                    txttyrs.Text = Session["fwhtyrs"].ToString();
                    Session.Remove("fwhtyrs");
                }
                if (ts.IsNull(Session["fwhlrxx_fwh"], "").ToString() != "")
                {
                    PageCtrl.ClearDrpSelect(drpxwhdm);
                    PageCtrl.SetDrpValue(drpxwhdm, Session["fwhlrxx_fwh"].ToString());
                    Session.Remove("fwhlrxx_fwh");
                }
                // The committee must be restored before this call, because the year and batch
                // lists are loaded for the committee selected at that moment. The saved year and
                // batch are applied afterwards, the batch list being reloaded for the saved year.
                BindDrop();
                // Restored after BindDrop because BindDrop rebinds droxwlx and would discard the
                // selection.
                if (ts.IsNull(Session["fwhlrxx_xwlx"], "").ToString() != "")
                {
                    PageCtrl.ClearDrpSelect(droxwlx);
                    PageCtrl.SetDrpValue(droxwlx, Session["fwhlrxx_xwlx"].ToString());
                    Session.Remove("fwhlrxx_xwlx");
                }
                // BindDrop built drppc for whichever year was selected first; it is rebuilt here
                // for the restored year so the saved batch can be found.
                if (ts.IsNull(Session["fwhlrxx_nd"], "").ToString() != "")
                {
                    PageCtrl.ClearDrpSelect(drpnf);
                    PageCtrl.SetDrpValue(drpnf, Session["fwhlrxx_nd"].ToString());
                    Session.Remove("fwhlrxx_nd");
                    drppc.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select distinct pc from xw_fwh_tlmdscb where pc <>'' and nd=@nd and fwhbh=@fwhbh order by pc",
                        new SqlParameter("@nd", drpnf.SelectedValue),
                        new SqlParameter("@fwhbh", drpxwhdm.SelectedValue));
                    drppc.DataValueField = "pc";
                    drppc.DataTextField = "pc";
                    drppc.DataBind();
                }
                if (ts.IsNull(Session["fwhlrxx_pc"], "").ToString() != "")
                {
                    PageCtrl.ClearDrpSelect(drppc);
                    PageCtrl.SetDrpValue(drppc, Session["fwhlrxx_pc"].ToString());
                    Session.Remove("fwhlrxx_pc");
                }
                // "1" means rdoytl was checked when leaving; any other non-empty value, such as
                // the "0" written for rdowtl, checks rdowtl. An empty value leaves both radios
                // untouched.
                if (ts.IsNull(Session["fwhlrxx_sftl"], "").ToString() != "")
                {
                    if (Session["fwhlrxx_sftl"].ToString() == "1")
                    {
                        rdowtl.Checked = false;
                        rdoytl.Checked = true;
                    }
                    else
                        rdowtl.Checked = true;
                    Session.Remove("fwhlrxx_sftl");
                }
                // The two radio handlers set the same header text, keeping the last column's label
                // in step with the checked radio.
                if (rdoytl.Checked)
                    dgData.Columns[dgData.Columns.Count - 1].HeaderText = "修改";
                else
                    dgData.Columns[dgData.Columns.Count - 1].HeaderText = "录入";
                BindData();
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
			this.drpxwhdm.SelectedIndexChanged += new System.EventHandler(this.drpxwhdm_SelectedIndexChanged);
            this.droxwlx.SelectedIndexChanged += new System.EventHandler(this.droxwlx_SelectedIndexChanged);
            this.drpnf.SelectedIndexChanged += new System.EventHandler(this.drpnf_SelectedIndexChanged);
            this.drppc.SelectedIndexChanged += new System.EventHandler(this.drppc_SelectedIndexChanged);
            this.rdoytl.CheckedChanged += new System.EventHandler(this.rdoytl_CheckedChanged);
            this.rdowtl.CheckedChanged += new System.EventHandler(this.rdowtl_CheckedChanged);
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
            this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
        #region 属性设置

        #region 事件的相关处理
        private void cmdRefresh_Click(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            // The grid's index is zero-based, but the session stores a one-based page number
            // because BindData subtracts one for the grid. For example, NewPageIndex 2 stores 3,
            // and the grid then shows index 2.
            Session["fwhlrxxpage"] = e.NewPageIndex + 1;
            BindData();
        }

        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {

            // Header, footer and pager rows have a negative ItemIndex, so only data rows get the
            // hover colours.
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
        }

        private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            // Clicking the same column again switches to descending. A third click compares "x
            // desc" with "x", finds them unequal and returns to ascending. A different column
            // always starts ascending.
            if (ts.IsNull(Session["fwhlrxxsort"], "") .ToString()== e.SortExpression.ToString())
            {
                Session["fwhlrxxsort"] = e.SortExpression.ToString() + " desc";
            }
            else
            {
                Session["fwhlrxxsort"] = e.SortExpression.ToString();
            }
            BindData();
        }

        private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindData();
        }

        private void drpnf_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Rebuilds the batch list for the new year under the current drpxwhdm value before
            // rebinding.
            drppc.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select distinct pc from xw_fwh_tlmdscb where pc <>'' and nd='" + SqlText(drpnf.SelectedValue) + "' and fwhbh='" + SqlText(drpxwhdm.SelectedValue) + "' order by pc");
            drppc.DataValueField = "pc";
            drppc.DataTextField = "pc";
            drppc.DataBind();
            BindData();
        }

        private void rdoytl_CheckedChanged(object sender, System.EventArgs e)
        {
            this.dgData.Columns[dgData.Columns.Count - 1].HeaderText = "修改";
            BindData();
        }
        private void rdowtl_CheckedChanged(object sender, System.EventArgs e)
        {
            dgData.Columns[dgData.Columns.Count - 1].HeaderText = "录入";
            BindData();
        }

        private void drpxwhdm_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // drpnf must be bound before the drppc query, which reads drpnf.SelectedValue, so the
            // batches shown belong to the newest year, listed first.
            drpnf.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select distinct nd from xw_fwh_tlmdscb where nd<>'' and fwhbh='" + SqlText(drpxwhdm.SelectedValue) + "' order by nd desc");
            drpnf.DataValueField = "nd";
            drpnf.DataTextField = "nd";
            drpnf.DataBind();

            drppc.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select distinct pc from xw_fwh_tlmdscb where pc <>'' and nd='" + SqlText(drpnf.SelectedValue) + "' and fwhbh='" + SqlText(drpxwhdm.SelectedValue) + "' order by pc");
            drppc.DataValueField = "pc";
            drppc.DataTextField = "pc";
            drppc.DataBind();
            lblydrs.Text =ts.IsNull( SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select zrs from xk_xwh where xwhbh='" + SqlText(drpxwhdm.SelectedValue) + "'"), "").ToString();
            BindData();
        }

        private void droxwlx_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void drppc_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindData();
        }
        #endregion 

        #endregion

        #region 方法
        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal; for example
        /// O'Neil becomes O''Neil. Null yields an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Does the same cascade as drpxwhdm_SelectedIndexChanged without rebinding the grid, and
        /// also fills droxwlx from every dm_xwlx row. It must run after drpxwhdm has its final
        /// selection.
        /// </summary>
        private void BindDrop()
        {
            //学位类型
            droxwlx.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_xwlx");
            droxwlx.DataTextField="xwlx";
            droxwlx.DataValueField="xwlxm";
            droxwlx.DataBind();
            drpnf.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select distinct nd from xw_fwh_tlmdscb where nd<>'' and fwhbh='" + SqlText(drpxwhdm.SelectedValue) + "' order by nd desc");
            drpnf.DataValueField = "nd";
            drpnf.DataTextField = "nd";
            drpnf.DataBind();

            drppc.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select distinct pc from xw_fwh_tlmdscb where pc <>'' and nd='" + SqlText(drpnf.SelectedValue) + "' and fwhbh='" + SqlText(drpxwhdm.SelectedValue) + "' order by pc");
            drppc.DataValueField = "pc";
            drppc.DataTextField = "pc";
            drppc.DataBind();
            // ts.IsNull turns a null scalar, returned when no row matches, into an empty label.
            lblydrs.Text = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select zrs from xk_xwh where xwhbh='" + SqlText(drpxwhdm.SelectedValue) + "'"), "").ToString();
        }
        /// <summary>
        /// Stores drpxwhdm's selected index in the XwhIndex cookie. Because BuildSQL calls this,
        /// every grid bind appends the cookie again.
        /// </summary>
        private void SaveSelCookie()
        {
            HttpCookie myCookie = new HttpCookie("XwhIndex");
            myCookie.Values.Add("xwhselectindex", drpxwhdm.SelectedIndex.ToString());
            Response.AppendCookie(myCookie);
        }


        private void BindData()
        {
            // The whole result is loaded. The pager only receives the count, and the DataGrid
            // pages the full view itself.
            DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, BuildSQL()).Tables[0];
            pager.PageSize = 15;
            pager.RecordCount = dt.Rows.Count;
            // A missing session value defaults to page 1. The same one-based number drives both
            // the pager and, minus one, the grid.
            pager.CurrentPageIndex = int.Parse(ts.IsNull(Session["fwhlrxxpage"], "1").ToString());
            pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
            // AspNetPager derives PageCount from RecordCount and PageSize, so 31 rows give 3
            // pages.
            pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
            pager.CustomInfoText += " 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录";

            dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["fwhlrxxpage"], "1").ToString()) - 1;
             // A missing key counts as "0", which selects the second label text.
             if (ts.IsNull(Session["fwhlrxxstatus"],"0").ToString()!="0")
                 lblNum.Text = "已录入学生清单(共" + dt.Rows.Count.ToString() + "人)";
            else
                 lblNum.Text = "未录入学生清单(共" + dt.Rows.Count.ToString() + "人)";
            // An empty sort string leaves the rows in the query's order by a.xh.
            dt.DefaultView.Sort=ts.IsNull(Session["fwhlrxxsort"],"").ToString();
            dgData.DataSource = dt.DefaultView;
            // If the stored page no longer exists, for example page 3 after a filter shrinks the
            // result to one page, DataBind throws. The catch rebinds on the grid's last page, but
            // the session value is left as it was.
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
        /// <summary>
        /// Both branches return the same columns and differ only in the status set, the constant zt
        /// text and how year and batch filter the rows. Conditions are appended with "and", and the
        /// trailing order by a.xh comes last.
        /// </summary>
        public string BuildSQL()
        {
            SaveSelCookie();
            String strSQL = "";
            if(rdowtl.Checked)
            {
                // xwlx is found through two nested lookups starting from b.xslb, and ndpc joins nd
                // and pc from xw_fwh_tlmdscb.
                strSQL = "select a.xh,b.xm,e.xsmc,c.zymc,d.dsxm,xwlx=(select xwlx from dm_xwlx where xwlxm=(select xwlx from dm_xslb where xslbm=b.xslb)),ndpc=(select nd+'年 '+pc ndpc from xw_fwh_tlmdscb where xh=b.xh),'未讨论' as zt";
                strSQL += " from xj_dblwxxb a,xj b,v_zy c,xk_dsxx d ,py_xs e";
                // The *= operator is SQL Server's old left outer join, so students with no
                // matching xk_xwh_dsxx row still appear, with dsxm null.
                strSQL += " where a.xh=b.xh and left(b.xsfl,1)+b.zydm=c.id and b.dsbh*=d.dsbh and b.yxsh=e.xsbh  and a.status in('2','3')";
            
                //如果选择具体的委员会，迭出此委员会的数据
                if (drpxwhdm.SelectedValue.ToString() != "")
                {
                    strSQL += " and a.xh in(select xh from xj where yxsh in(select yxsh from xw_fwh_yx where fwhbh='" + SqlText(drpxwhdm.SelectedValue) +"'))";
                    // In this branch, year and batch filter through xw_fwh_tlmdscb, and only when
                    // a drpxwhdm value is selected.
                    strSQL += " and a.xh in(select xh from xw_fwh_tlmdscb where fwhbh='" + SqlText(drpxwhdm.SelectedValue) + "' and nd='"+SqlText(drpnf.SelectedValue)+"' and pc='"+SqlText(drppc.SelectedValue)+"')";
                }
                // An empty droxwlx value adds no degree-type condition.
                if (droxwlx.SelectedValue.ToString() != "")
                {
                    strSQL += " and a.xh in (select xh from xj where xslb in(select xslbm from dm_xslb where xwlx='" + SqlText(droxwlx.SelectedValue) + "'))";
                }
            }
            else
            {
                strSQL = "select a.xh,b.xm,e.xsmc,c.zymc,d.dsxm,xwlx=(select xwlx from dm_xwlx where xwlxm=(select xwlx from dm_xslb where xslbm=b.xslb)),ndpc=(select nd+'年 '+pc ndpc from xw_fwh_tlmdscb where xh=b.xh),'已讨论' as zt";
                strSQL += " from xj_dblwxxb a,xj b,v_zy c,xk_dsxx d ,py_xs e";
                strSQL += " where a.xh=b.xh and left(b.xsfl,1)+b.zydm=c.id and b.dsbh*=d.dsbh and b.yxsh=e.xsbh  and a.status in('4')";
            
                //如果选择具体的委员会，迭出此委员会的数据
                if (drpxwhdm.SelectedValue.ToString() != "")
                {
                    strSQL += " and a.xh in(select xh from xj where yxsh in(select yxsh from xw_fwh_yx where fwhbh='" + SqlText(drpxwhdm.SelectedValue) + "'))";
                }
                if (droxwlx.SelectedValue.ToString() != "")
                {
                    strSQL += " and a.xh in (select xh from xj where xslb in(select xslbm from dm_xslb where xwlx='" + SqlText(droxwlx.SelectedValue) + "'))";
                }
                // Unlike the rdowtl branch, this year, batch and xwhdm filter on xw_fwhxx is
                // always added. With an empty drpxwhdm value, only rows whose xwhdm is '' match.
                strSQL += " and a.xh in(select xh from xw_fwhxx where synd='" + SqlText(drpnf.SelectedValue) + "' and pc='" + SqlText(drppc.SelectedValue) + "' and xwhdm='" + SqlText(drpxwhdm.SelectedValue) + "')";
            }
            strSQL += " order by a.xh";
            return strSQL;
        }


        #endregion


        /// <summary>
        /// Saves the current filters under the session keys Page_Load reads back, then opens the
        /// edit page for the clicked row. tlstatus is "1" for rdoytl and "0" for rdowtl.
        /// </summary>
        private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
        {
            String tlstatus = "";
            if (rdoytl.Checked)
                tlstatus = "1";
            if (rdowtl.Checked)
            {
                tlstatus = "0";
                Session["fwhcxrs"] = txtcxrs.Text.Trim();
                Session["fwhtyrs"] = txttyrs.Text.Trim();

            }
            Session["fwhlrxx_fwh"]=drpxwhdm.SelectedValue;
		    Session["fwhlrxx_xwlx"]=droxwlx.SelectedValue;
		    Session["fwhlrxx_nd"]=drpnf.SelectedValue;
		    Session["fwhlrxx_pc"]=drppc.SelectedValue;
		    Session["fwhlrxx_sftl"]=tlstatus;

            // The id is the text of the row's first cell, and status carries tlstatus.
            Response.Redirect("fwhlrxxedit.aspx?id=" + e.Item.Cells[0].Text + "&status=" + tlstatus.ToString());
        }

        private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            // The pager's page number is stored as is, because BindData uses this value directly
            // as the pager's index and subtracts one for the grid.
            Session["fwhlrxxpage"] = e.NewPageIndex;
            BindData();
        }
       
    }
}
