/*
 * Runs the stored procedure p_kcjxgzltj_proc over a range of terms and a drpyx value, then shows
 * the result in a DataGrid or exports it as a DBF file. BindYx fills drpyx and the two term lists
 * once, on the first request. The query button and the export link both require the start term
 * drpxq. Both then build the same three parameters from the dropdowns, sending "%" for an empty
 * end term or drpyx choice. The export writes the result set through DbFileMapDataSet into a new
 * folder and opens the file's URL in a new window.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Nsoft.Common;
using System.Data.SqlClient;
using System.Data.OleDb;
using ICSharpCode.SharpZipLib.Zip;
using LogicLayer;
using GmisData;

namespace Gmis.Scheduling
{
    public class py_gzl_hzcx : PageBase
    {
        #region 页面标记生成代码
        protected LinkButton lnkToExcel;
        protected HyperLink lnkExit;
        protected DataGrid dgData;
        protected DropDownList drpyx;
        protected Label lblNum;
        protected DropDownList drpxq, drpxq1;
        protected HtmlInputImage cmdQuery;

        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                BindYx();
            }
        }
        #endregion

        private void BindYx()
        {
            // A non-empty Gmis_LoginUserYx limits drpyx to py_xs rows whose xsbh matches it as a
            // LIKE pattern. No placeholder is added in that case, so the first listed entry stands
            // as the selection. An empty value lists every row behind a placeholder, which
            // BindData turns into "%".
            if (Session["Gmis_LoginUserYx"].ToString() != "")
            {
                drpyx.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs where xsbh like @yxsh order by xsbh", new SqlParameter[] { new SqlParameter("@yxsh", Session["Gmis_LoginUserYx"].ToString()) }).Tables[0].DefaultView;
                drpyx.DataTextField = "xsmc";
                drpyx.DataValueField = "xsbh";
                drpyx.DataBind();
            }
            else
            {
                drpyx.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs order by xsbh").Tables[0].DefaultView;
                drpyx.DataTextField = "xsmc";
                drpyx.DataValueField = "xsbh";
                drpyx.DataBind();
            }

            if (Session["Gmis_LoginUserYx"].ToString() == "") drpyx.Items.Insert(0, new ListItem("--请选择--", ""));

            // Both term lists come from the distinct termcodes in py_kkbj, highest code first,
            // each named from py_tabterm. The empty placeholder leaves a list unset.
            drpxq.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select distinct termcode,termname=(select termname from py_tabterm where termcode=py_kkbj.termcode ) from py_kkbj order by termcode desc").Tables[0].DefaultView;
            drpxq.DataTextField = "termname";
            drpxq.DataValueField = "termcode";
            drpxq.DataBind();
            drpxq.Items.Insert(0, new ListItem("--请选择--", ""));


            drpxq1.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select distinct termcode,termname=(select termname from py_tabterm where termcode=py_kkbj.termcode ) from py_kkbj order by termcode desc").Tables[0].DefaultView;
            drpxq1.DataTextField = "termname";
            drpxq1.DataValueField = "termcode";
            drpxq1.DataBind();
            drpxq1.Items.Insert(0, new ListItem("--请选择--", ""));
        }

        private void BindData()
        {
            // drpxq is never replaced by "%", because both callers refuse an empty start term
            // before the procedure runs.
            SqlParameter[] parm = new SqlParameter[3];
            parm[0] = new SqlParameter("@termcode", SqlDbType.VarChar);
            parm[1] = new SqlParameter("@termcode1", SqlDbType.VarChar);
            parm[2] = new SqlParameter("@yxsh", SqlDbType.VarChar);
            parm[0].Value = drpxq.SelectedValue;
            if (drpxq1.SelectedValue != "")
                parm[1].Value = drpxq1.SelectedValue;
            else
                parm[1].Value = "%";
            if (drpyx.SelectedValue != "")
                parm[2].Value = drpyx.SelectedValue;
            else
                parm[2].Value = "%";

            DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.StoredProcedure  , "p_kcjxgzltj_proc", parm).Tables[0];
            lblNum.Text = "信息列表（共：" + dt.Rows.Count.ToString() + "条记录）";

            dgData.DataSource = dt.DefaultView;
            // If the page index is past the last page, DataBind throws; the grid then falls back
            // to its last page and binds again.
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

        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
        }

        private void lnkToExcel_Click(object sender, System.EventArgs e)
        {
            if (drpxq.SelectedValue.ToString() == "")
            {
                PageCtrl.ShowMessage(this, "请选择开始学期！");
                return;
            }

            // Each export writes its file into its own new folder under out, so exports do not
            // share a file. The link opened below points to that folder's file.
            string exportDir = Guid.NewGuid().ToString("N");
            string exportPath = Server.MapPath(@"../out/" + exportDir + "/");
            System.IO.Directory.CreateDirectory(exportPath);
            // DbFileMapDataSet gets the new folder, the table name kcjxks and TableType.dbf. The
            // link below expects the file there as kcjxks.dbf.
            DbFileMapDataSet excels = new DbFileMapDataSet(exportPath, "kcjxks", DbFileMapDataSet.TableType.dbf);
            // These parameters repeat BindData's: an empty end term or drpyx choice becomes "%".
            SqlParameter[] parm = new SqlParameter[3];
            parm[0] = new SqlParameter("@termcode", SqlDbType.VarChar);
            parm[1] = new SqlParameter("@termcode1", SqlDbType.VarChar);
            parm[2] = new SqlParameter("@yxsh", SqlDbType.VarChar);
            parm[0].Value = drpxq.SelectedValue;
            if (drpxq1.SelectedValue != "")
                parm[1].Value = drpxq1.SelectedValue;
            else
                parm[1].Value = "%";
            if (drpyx.SelectedValue != "")
                parm[2].Value = drpyx.SelectedValue;
            else
                parm[2].Value = "%";
            DataSet ds = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.StoredProcedure, "p_kcjxgzltj_proc", parm);
            string url = "";
            // If Convert returns true, an inline script opens the file URL, built from UrlBase, in
            // a new browser window; if false, an error message is shown.
            if (excels.Convert(ds))
            {
                url = UrlBase + "/out/" + exportDir + "/kcjxks.dbf";
                Response.Write("<script language=javascript>window.open('" + url + "')</script>");
            }
            else
            {
                 PageCtrl.ShowMessage(this, "导出失败，请联系管理员!");
            }
        }

        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
            this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
            this.dgData.ItemCreated += new DataGridItemEventHandler(this.dgData_ItemCreated);
            this.Load += new System.EventHandler(this.Page_Load);

        }

        private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // The start term is required before querying; the end term and drpyx may stay empty.
            if (drpxq.SelectedValue.ToString() == "")
            {
                PageCtrl.ShowMessage(this, "请选择学期！");
                return;
            }
            BindData();
        }
    }
}
