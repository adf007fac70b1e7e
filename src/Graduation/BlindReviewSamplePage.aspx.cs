/*
 * Draws a sample of students for blind review through the stored procedure p_mscj_proc, and can
 * save that sample into db_msxsxx or export it as CSV. The first request binds only an empty xj
 * result so the grid shows its columns. Each search click passes the grade, the student type and
 * the sample ratio text to the procedure. The matched rows come from the procedure's first result
 * table and the counts zrs and ycsrs from its second. The pager's page is kept in Session under
 * "bydbmscjpage" and the sort order under "bydbmscjsort".
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;


using Microsoft.Web.UI.WebControls;


using Wuqi.Webdiyer;

namespace Gmis.Graduation
{
    public class BlindReviewSamplePage : Belbedor.Common.PageBase
    {
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
        protected System.Web.UI.WebControls.TextBox SampleRatioText;
        protected System.Web.UI.WebControls.LinkButton lnkToExcel;
        protected System.Web.UI.WebControls.RadioButton StudentTypeRadio1;
        protected System.Web.UI.WebControls.RadioButton StudentTypeRadio2;
        protected System.Web.UI.WebControls.LinkButton cmdAdd;
        protected System.Web.UI.WebControls.Label GradeLabel;
        /// <summary>
        /// On first load the grid is bound to "where 1=2", which returns xj's columns with no rows.
        /// A confirm is attached so cmdAdd posts back only after the user accepts.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                BindDrop();
                dgData.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select * from xj where 1=2").Tables[0].DefaultView;
                dgData.DataBind();
                cmdAdd.Attributes.Add("onclick", "return confirm('确定要保存此次抽检结果吗？')");
               
                return;
            }
            
        }


       private void BindDrop()
        {

            SearchNj1.BindDrop(true);
           
        }  

        protected System.Web.UI.WebControls.RadioButton StudentTypeRadio3;
        protected System.Web.UI.WebControls.RadioButton StudentTypeRadio4;
        protected Wuqi.Webdiyer.AspNetPager pager;
        protected SearchNj SearchNj1;
  
        /// <summary>
        /// Every call executes p_mscj_proc again with the current control values and binds whatever
        /// that execution returns.
        /// </summary>
        private void BindData()
        {
            // All three parameters are sent as varchar, including the ratio, which goes as the
            // trimmed text the user typed.
            SqlParameter[] myParm = new SqlParameter[3];
            myParm[0] = new SqlParameter("@nj", SqlDbType.VarChar);
            myParm[1] = new SqlParameter("@xsfl", SqlDbType.VarChar);
            myParm[2] = new SqlParameter("@cjbl", SqlDbType.VarChar);
           
            myParm[0].Value = SearchNj1.njValue;
            // The last checked radio wins; each maps to a single xsfl code rather than a list.
            if (StudentTypeRadio1.Checked)
                myParm[1].Value = "10";
            if (StudentTypeRadio2.Checked)
                myParm[1].Value = "20";
            if (StudentTypeRadio3.Checked)
                myParm[1].Value = "11";
            if (StudentTypeRadio4.Checked)
                myParm[1].Value = "30";
            myParm[2].Value = SampleRatioText.Text.Trim();
            DataSet ds = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.StoredProcedure, "p_mscj_proc", myParm);
            // The procedure must return a second table with at least one row holding zrs and
            // ycsrs, or the Rows[0] access throws.
            lblNum.Text = "(未抽审总人数共有" +ds.Tables[1].Rows[0]["zrs"].ToString()+"人)";
            lblNum.Text += " 被抽出" + ds.Tables[1].Rows[0]["ycsrs"].ToString() + "人";
            DataView dv = ds.Tables[0].DefaultView;
            // The pager gets the full row count and a fixed size of 15; the PageCount shown in the
            // info text follows from these, so 40 rows give 3 pages.
            pager.PageSize = 15;
            pager.RecordCount = dv.Count;
            // The pager is 1-based and defaults to page 1 when Session holds no value.
            pager.CurrentPageIndex = int.Parse(Belbedor.Common.PageBase.ts.IsNull(Session["bydbmscjpage"], "1").ToString());
            pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
            pager.CustomInfoText += " 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录";
            // The DataGrid is 0-based, so the same stored page is reduced by one: pager page 3
            // becomes grid index 2.
            dgData.CurrentPageIndex = int.Parse(Belbedor.Common.PageBase.ts.IsNull(Session["bydbmscjpage"], "1").ToString()) - 1;

            dv.Sort = Belbedor.Common.PageBase.ts.IsNull(Session["bydbmscjsort"], "").ToString();
            
            dgData.DataSource = dv;

            // If the stored page is beyond the grid's page count after a smaller result, DataBind
            // throws and the catch binds the last page instead.
            try
            {
                dgData.DataBind();
            }
            catch
            { 
               dgData.CurrentPageIndex =dgData.PageCount - 1;
               dgData.DataBind();
            }
        }


        #region 组合SQL
        /// <summary>
        /// Derives a sample size in code. It counts students of the chosen grade and type with
        /// status '1' who are not yet in db_msxsxx, then applies the ratio as a percentage and
        /// rounds the result. It also writes both numbers into lblNum.
        /// </summary>
        public string BuildSQL()
        {
            string strxsfl = "";
            if (StudentTypeRadio1.Checked)
                strxsfl = "10";
            if (StudentTypeRadio2.Checked)
                strxsfl = "20";
            if (StudentTypeRadio3.Checked)
                strxsfl = "11";
            if (StudentTypeRadio4.Checked)
                strxsfl = "30";
            string strsql = "select count(xh) num from xj where nj='" + SearchNj1.njValue + "' and xsfl='" + strxsfl + "' and status='1' and xh not in(select xh from db_msxsxx) order by newid()";
            Decimal totalCount, rawCount, sampleCount;
            
                
            totalCount =decimal.Parse(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, strsql).ToString());
           
            // The ratio is treated as a percentage: 123 students at ratio 10 give 12.3, which
            // rounds to 12. decimal.Round uses banker's rounding by default, so 12.5 gives 12 and
            // 13.5 gives 14.
            rawCount = totalCount * (decimal.Parse(SampleRatioText.Text) / 100);
            sampleCount = decimal.Round(rawCount, 0);
            lblNum.Text = "(未抽审总人数共有" + totalCount.ToString() + "人)";
            lblNum.Text += " 被抽出" + sampleCount + "人";
            // TOP takes that many rows from an order by newid(), a random ordering in SQL Server;
            // the outer query then sorts the chosen rows by xh.
            string strsql2 = "select * from (select  top " + sampleCount + "  xh,xm,xsmc=(select xsmc from py_xs where xsbh=xj.yxsh) ,";
            strsql2 += "zymc=(select zymc from v_zy where id=left(xj.xsfl,1)+xj.zydm),dsxm=(select dsxm from xk_dsxx where dsbh=xj.dsbh) from xj";
            strsql2 += " where nj='" + SearchNj1.njValue + "' and xsfl='" + strxsfl + "' and status='1' and xh not in(select xh from db_msxsxx)";
            strsql2 += " order by newid()) a order by xh";
            return strsql2;
        }
        #endregion

        #region Web 窗体设计器生成的代码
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
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
            this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        private void cmdRefresh_Click(object sender, System.EventArgs e)
        {
            BindData();
        }

        //分页
        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            Session["bydbmscjpage"] = e.NewPageIndex;
            BindData();
        }

        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {//加鼠标经过行背景色
            // Only data rows have an ItemIndex of 0 or more, so header and pager rows get no hover
            // colour.
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");

            }
            LinkButton linkbutton = (LinkButton)e.Item.FindControl("LinkButton1");
            if (linkbutton != null)
                linkbutton.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");

        }

        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            // Repeating the same column appends " desc"; a further click no longer matches and
            // returns to ascending.
            if (Belbedor.Common.PageBase.ts.IsNull(Session["bydbmscjsort"],"").ToString() == e.SortExpression)
                Session["bydbmscjsort"] = e.SortExpression + " desc";//交换升，降序
            else
                Session["bydbmscjsort"] = e.SortExpression;
            BindData();
        }

        private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // The caption shows the selected grade before the procedure is run again.
            GradeLabel.Text = SearchNj1.njValue + "年级";
            BindData();
        }

        private void droStatus_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void drostatus_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        /// <summary>
        /// BindData runs first so the grid holds rows on this request. Columns 0 through the last
        /// are then passed with the title to ExportDvToCsvFile, and its result is written to the
        /// response.
        /// </summary>
        private void lnkToExcel_Click(object sender, System.EventArgs e)
        {
            BindData();
            Response.Write(PageCtrl.ExportDvToCsvFile(this, dgData, 0, dgData.Columns.Count - 1, "毕业答辩盲审抽检名单"));
        }

      

        /// <summary>
        /// Saves each row the grid currently holds, taking the student number from the first cell.
        /// Each row deletes and then reinserts its entry with mslb '1' in one batch, so a student
        /// already present is replaced rather than added twice. One statement is executed per row.
        /// </summary>
        private void cmdAdd_Click(object sender, System.EventArgs e)
        {
            
            for (int i = 0; i < dgData.Items.Count; i++)
            {
                String strsql;
                strsql="delete from db_msxsxx where xh='"+this.dgData.Items[i].Cells[0].Text+"' insert into db_msxsxx (xh,mslb)values('"+this.dgData.Items[i].Cells[0].Text+"','1')";
                GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(), CommandType.Text, strsql);
            }
            PageCtrl.ShowMessage(this, "保存成功");
        }

        private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            // Stores the pager's 1-based NewPageIndex; BindData applies it to the pager unchanged
            // and to the grid minus one.
            Session["bydbmscjpage"] = e.NewPageIndex;
            BindData();
        }
    }
}
