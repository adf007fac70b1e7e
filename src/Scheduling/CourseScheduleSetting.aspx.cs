/*
 * Lists the rows of py_kc for the SearchYx1 value, each joined with its py_kc_pksz settings, in a
 * pageable and editable DataGrid, and saves edits from that grid. On the first request Page_Load
 * binds the search drop-down and then the grid. After that, every grid event changes EditItemIndex
 * or the page index and then calls BindData, which re-runs the query so each post-back shows
 * current rows. The page index lives in Session under kc_pkszpage, so it survives the script
 * reload done by cmdRefresh. ItemDataBound fills the row controls, and UpdateCommand writes a
 * chosen teacher to the course record and the remaining fields through a stored procedure.
 */
using GmisData;
using LogicLayer;
using Nsoft.Common;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;
namespace Gmis.Scheduling
{
    public class CourseScheduleSetting : PageBase
    {
        protected DataGrid dgData;
        protected System.Web.UI.WebControls.Label lblNum;
        protected SearchYx SearchYx1;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.WebControls.DropDownList CategoryDropDown;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.HtmlControls.HtmlInputImage Image2;

        private void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                BindDrop();
                BindData();
            }
        }

        /// <summary>
        /// 绑定绑定下拉框
        /// </summary>
        private void BindDrop()
        {
            SearchYx1.BindDrop(true);
        }

        private SqlParameter[] GetYxParameters()
        {
            SqlParameter[] parameters = new SqlParameter[1];
            parameters[0] = new SqlParameter("@yxsh", SqlDbType.NVarChar);
            parameters[0].Value = ts.IsNull(SearchYx1.yxValue, "").ToString();
            return parameters;
        }

        private void BindData()
        {
            string cmdText = "select a.*,b.cs,b.js,b.ksrq,b.jsbh skjsbh from py_kc a ";
            cmdText += " left join py_kc_pksz b on a.kcbh=b.kcbh ";
            // Rows whose pybj is '2' and rows whose kcbh starts with Z or z are left out. The left
            // join keeps courses that have no py_kc_pksz row yet; for those, cs, js, ksrq and
            // skjsbh come back null.
            cmdText = cmdText + " where a.yxsh=@yxsh and a.pybj<>'2' and left(a.kcbh,1) not in ('Z','z')";
            DataView dataView = GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, cmdText, GetYxParameters()).Tables[0].DefaultView;
            // Restores the page stored by dgData_PageIndexChanged, or 0 when the session holds
            // none.
            dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["kc_pkszpage"], "0").ToString());
            dgData.DataSource = dataView;
            try
            {
                dgData.DataBind();
            }
            catch
            {
                // The restored page can be past the end, for example page 4 when the department
                // now fills only 3 pages. DataBind then throws, and the grid falls back to the
                // last page, PageCount - 1 = 2.
                dgData.CurrentPageIndex = dgData.PageCount - 1;
                dgData.DataBind();
            }
        }

        private void cmdRefresh_Click(object sender, EventArgs e)
        {
            // Sends a script that reloads the page by its own path. The next request is therefore
            // a fresh GET, so Page_Load rebinds from scratch while the page index still comes from
            // Session.
            Response.Write("<script>location.href='" + Request.CurrentExecutionFilePath + "'</script>");
        }

        private void dgData_CancelCommand(object source, DataGridCommandEventArgs e)
        {
            // -1 leaves no row in edit mode. The grid must be rebound because its DataSource is
            // not kept across post-backs.
            dgData.EditItemIndex = -1;
            BindData();
        }

        private void dgData_EditCommand(object source, DataGridCommandEventArgs e)
        {
            dgData.EditItemIndex = e.Item.ItemIndex;
            BindData();
        }

        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            // Header, footer and pager items have ItemIndex -1, so only data rows get the hover
            // colour swap.
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C6D7E7';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#F0F0E8';");
            }
        }

        private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            // Each lookup below sits in its own try, so a failure such as a date that does not
            // parse leaves that one control as bound while the rest still run. The null checks
            // skip controls that the current item does not contain.
            DataRowView dataItem = (DataRowView)e.Item.DataItem;
            try
            {
                Label label = (Label)e.Item.FindControl("lblksrq");
                if (label != null)
                {
                    // Drops the time part and shows the date as yyyy-MM-dd.
                    label.Text = System.DateTime.Parse(label.Text).ToString("yyyy-MM-dd");
                }
            }
            catch
            {
            }
            try
            {
                TextBox box = (TextBox)e.Item.FindControl("txtksrq");
                if (box != null)
                {
                    // Reads ksrq from the data row rather than from the box's own text. A null
                    // ksrq fails to parse, and the box is then left as bound.
                    box.Text = System.DateTime.Parse(dataItem["ksrq"].ToString()).ToString("yyyy-MM-dd");
                }
            }
            catch
            {
            }
            try
            {
                Label label2 = (Label)e.Item.FindControl("lbljsbh");
                if (label2 != null)
                {
                    // Replaces the bound jsbh code with the JSXM of the matching InstructorLogic
                    // record.
                    label2.Text = new InstructorLogic().GetDetails(label2.Text).JSXM;
                }
            }
            catch
            {
            }
            try
            {
                DropDownList list = (DropDownList)e.Item.FindControl("drpjsbh");
                if (list != null)
                {
                    list.DataSource = GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, " select * from py_rkjs where yxsh=@yxsh", GetYxParameters()).Tables[0].DefaultView;
                    list.DataTextField = "jsxm";
                    list.DataValueField = "jsbh";
                    list.DataBind();
                    // The empty-valued first item lets a row with a null jsbh bind to it. A jsbh
                    // that is not in the list makes the SelectedValue assignment throw, and the
                    // catch leaves the list on its first item.
                    list.Items.Insert(0, new ListItem("请选择", ""));
                    list.SelectedValue = dataItem["jsbh"].ToString();
                }
            }
            catch
            {
            }
            try
            {
                Label label3 = (Label)e.Item.FindControl("lblskjsbh");
                if (label3 != null)
                {
                    label3.Text = new TeacherInfoLogic().GetDetails(label3.Text).DZ;
                }
            }
            catch
            {
            }
            try
            {
                DropDownList list2 = (DropDownList)e.Item.FindControl("drpskjsbh");
                if (list2 != null)
                {
                    // Options are the py_jsjbxx rows of the same yxsh, with dz as text and jslbh
                    // as value. The row's skjsbh is preselected, with the same fallback as
                    // drpjsbh.
                    list2.DataSource = GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, " select * from py_jsjbxx where yxsh=@yxsh", GetYxParameters()).Tables[0].DefaultView;
                    list2.DataTextField = "dz";
                    list2.DataValueField = "jslbh";
                    list2.DataBind();
                    list2.Items.Insert(0, new ListItem("请选择", ""));
                    list2.SelectedValue = dataItem["skjsbh"].ToString();
                }
            }
            catch
            {
            }
        }

        private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            // Stored before rebinding, because BindData reads the page index only from Session.
            Session["kc_pkszpage"] = e.NewPageIndex;
            BindData();
        }

        private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
        {
            DropDownList list = (DropDownList)e.Item.FindControl("drpskjsbh");
            DropDownList list2 = (DropDownList)e.Item.FindControl("drpjsbh");
            TextBox box = (TextBox)e.Item.FindControl("txtksrq");
            Label label = (Label)e.Item.FindControl("lblkcbh1");
            TextBox box2 = (TextBox)e.Item.FindControl("txtcs");
            TextBox box3 = (TextBox)e.Item.FindControl("txtjs");
            TextBox box4 = (TextBox)e.Item.FindControl("txtksrq");
            try
            {
                // The course record for the kcbh in lblkcbh1 gets its JSBH set from drpjsbh and is
                // written back. The stored procedure runs only if that update succeeds.
                PY_KCDetails details = new CourseRepository().GetDetails(label.Text);
                details.JSBH = list2.SelectedValue;
                new CourseRepository().Update(details);
                SqlParameter[] parameters = new SqlParameter[] { new SqlParameter("@kcbh", SqlDbType.NVarChar), new SqlParameter("@cs", SqlDbType.Int), new SqlParameter("@js", SqlDbType.Int), new SqlParameter("@ksrq", SqlDbType.NVarChar), new SqlParameter("@jsbh", SqlDbType.NVarChar), new SqlParameter("@field1", SqlDbType.NVarChar), new SqlParameter("@field2", SqlDbType.NVarChar) };
                parameters[0].Value = label.Text;
                // int.Parse throws on empty or non-numeric cs or js text. The catch below then
                // shows the message as an alert and returns, so the row stays in edit mode.
                parameters[1].Value = int.Parse(box2.Text);
                parameters[2].Value = int.Parse(box3.Text);
                parameters[3].Value = box4.Text;
                parameters[4].Value = list.SelectedValue;
                parameters[5].Value = "";
                parameters[6].Value = "";
                GmisData.SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.StoredProcedure, "p_Py_Kc_pkszInsertUpdate", parameters);
            }
            catch (Exception exception)
            {
                Response.Write("<script language=javascript>alert('" + ts.StringToAlert(exception.Message) + "');</script>");
                return;
            }
            // Reached only on success: it leaves edit mode and rebinds so the saved values appear.
            dgData.EditItemIndex = -1;
            BindData();
        }

        private void Image2_ServerClick(object sender, ImageClickEventArgs e)
        {
            BindData();
        }

        protected override void OnInit(EventArgs e)
        {
            // InitializeComponent runs before base.OnInit, so the Load handler is attached before
            // the Load event fires.
            this.InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
            this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
            this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
            this.Load += new System.EventHandler(this.Page_Load);
        }
    }
}
