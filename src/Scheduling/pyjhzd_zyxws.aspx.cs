/*
 * Maintains the course plan of one class, stored as rows of py_bjpyjh keyed by class number bjbh
 * and course number kcbh. The grade list drpnj fills the class list drpbj, and the selected class
 * is the parameter for every query and update on the page. dgData lists the class's plan with
 * editable dropdowns for xklx and xxxq. The tblkc panel holds dgDatakc, which lists py_kc courses
 * not yet in the plan, filtered by department and search text; adding one of them inserts a plan
 * row. cmdAdd writes the edited dropdown values back and then runs a stored procedure for the
 * class, while Session keys keep each grid's page index and sort order between postbacks.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Nsoft.Common;
using GmisData;
using LogicLayer;
using ICSharpCode.SharpZipLib.Zip;

namespace Gmis.Scheduling
{
    /// <summary>
    /// pyjhzd_zyxws 的摘要说明。
    /// </summary>
    public class pyjhzd_zyxws : Nsoft.Common.PageBase
    {
        protected System.Web.UI.WebControls.LinkButton cmdAdd;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.ImageButton Imagebutton2;
        protected System.Web.UI.WebControls.TextBox txtSeachkc;
        protected System.Web.UI.WebControls.LinkButton cmdSeachEmp;
        protected System.Web.UI.WebControls.DataGrid dgDatakc;
        protected System.Web.UI.WebControls.ValidationSummary valSum;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.WebControls.LinkButton choosekc;
        protected System.Web.UI.WebControls.DropDownList txtYXSH;
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Label lbltitle;
        protected System.Web.UI.WebControls.Label lblMessage;
        protected System.Web.UI.WebControls.Label lblzxf;
        protected System.Web.UI.WebControls.Label lblxwxf;
        protected System.Web.UI.WebControls.DropDownList drpbj;

        protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
        protected System.Web.UI.WebControls.DropDownList drpnj;
        protected System.Web.UI.HtmlControls.HtmlTable tblkc;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            if (!this.Page.IsPostBack)
            {
                // When the xxdm value in syspara equals this specific code, the request goes to
                // another page instead. Response.Redirect(url) ends the response, so the binding
                // below does not run.
                if (SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select xxdm from syspara").ToString() == "10345")//根据学校进行跳转
                    Response.Redirect("MajorCoursePlanPage.aspx");
                // BindDrop must run before BindData, because BindData reads drpbj.SelectedValue.
                // After binding, a non-empty DropDownList reports its first item as selected.
                BindDrop();
                BindData();
                tblkc.Visible = false;
            }
        }
        private void BindData()
        {
            // The course name comes from a correlated subquery, so it is null when py_kc has no
            // row for that kcbh.
            string MySql = @"select kcbh,kcmc=(select kcmc from py_kc where kcbh=py_bjpyjh.kcbh),xklx,kcxf,xxxq from py_bjpyjh where bjbh=@bjbh";
            SqlParameter[] prams = { new SqlParameter("@bjbh", drpbj.SelectedValue) };
           
            DataView MyDataView = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, MySql, prams).Tables[0].DefaultView;
            // The page index is restored from Session, defaulting to 0 when the key is absent.
            dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["page"], "0").ToString());
            // An empty sort string leaves the rows in the order the query returned them.
            MyDataView.Sort = ts.IsNull(Session["zyxwspyjhzdsort"], "").ToString();
            dgData.PageSize = int.Parse(PageBase.sPageSize);
           
            dgData.DataSource = MyDataView;
            // DataBind throws when the restored page index lies beyond the data. For example, with
            // a page size of 10 and 15 rows, PageCount is 2, so a stored index of 3 fails and the
            // catch moves to page 1.
            try
            {
                dgData.DataBind();
            }
            catch
            {
                dgData.CurrentPageIndex = dgData.PageCount-1;
                dgData.DataBind();
            }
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
            this.drpnj.SelectedIndexChanged += new System.EventHandler(this.drpnj_SelectedIndexChanged);
            this.drpbj.SelectedIndexChanged += new System.EventHandler(this.drpbj_SelectedIndexChanged);
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            this.choosekc.Click += new System.EventHandler(this.choosekc_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
            this.Imagebutton2.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton2_Click);
            this.txtYXSH.SelectedIndexChanged += new System.EventHandler(this.txtYXSH_SelectedIndexChanged);
            this.cmdSeachEmp.Click += new System.EventHandler(this.cmdSeachEmp_Click);
            this.dgDatakc.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgDatakc_PageIndexChanged);
            this.dgDatakc.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgDatakc_SortCommand);
            this.dgDatakc.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgDatakc_UpdateCommand);
            this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        /// <summary>
        /// Only data rows get the hover colouring, since header and footer items have an ItemIndex
        /// of -1.
        /// </summary>
        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            // 通过光标经过事件，改变行背景色和及样式
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
            // Returning false from confirm cancels the postback, so DeleteCommand fires only after
            // the user agrees.
            LinkButton s1 = (LinkButton)e.Item.FindControl("LinkButton1");
            if (s1 != null)
                s1.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");
        }

        private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                // The hidden labels carry the stored xxxq and xklx values, which are copied into
                // the row's dropdowns so each one opens on the saved choice.
                DropDownList txtxq = (DropDownList)e.Item.FindControl("drpxq");
                DropDownList xklx = (DropDownList)e.Item.FindControl("drpxklx");
                Label lblxq = (Label)e.Item.FindControl("lblxxxq");
                Label lblvalue = (Label)e.Item.FindControl("lblxklx");
                if (txtxq != null)
                    PageCtrl.SetDrpValue(txtxq, lblxq.Text);
                if (xklx != null)
                    PageCtrl.SetDrpValue(xklx, lblvalue.Text);
            }
        }

        private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            // Clicking the column already used for sorting appends " desc". A third click finds "x
            // desc" differs from "x" and switches back to ascending.
            if (ts.IsNull(Session["zyxwspyjhzdsort"], "").ToString() == e.SortExpression)
                Session["zyxwspyjhzdsort"] = e.SortExpression + " desc";
            else
                Session["zyxwspyjhzdsort"] = e.SortExpression;

            BindData();
        }
        private void BindDataKc()
        {
            string MySql = @"select kcbh,kcmc,pybj,kcxf,kczxs,";
            // The kkjj codes 0, 1 and 2 are mapped to display text, and any other value yields
            // null.
            MySql += @"case when kkjj='0' then '春季' when kkjj='2' then '春秋季' when kkjj='1' then '秋季' end kkjj from py_kc where pybj<>'2' ";
            // Courses already in the selected class's plan are excluded, so a course disappears
            // from this list once it is added.
            MySql = MySql + " and kcbh not in(select kcbh from py_bjpyjh where bjbh=@bjbh)";
            // The department filter applies only when an item other than the leading blank entry
            // is selected.
            if (txtYXSH.SelectedValue != "")
                MySql = MySql + " and yxsh=@yxsh";
            if (txtSeachkc.Text != "")
                MySql = MySql + " and (kcbh like '%'+@kc+'%' or kcmc like '%'+@kc+'%') ";
            MySql += " order by kcbh ";
            // All three parameters are always supplied, even when the matching filter was not
            // added to the query text.
            SqlParameter[] prams =
            {
                new SqlParameter("@bjbh", drpbj.SelectedValue),
                new SqlParameter("@yxsh", txtYXSH.SelectedValue),
                new SqlParameter("@kc", txtSeachkc.Text)
            };
            DataView MyDataView = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, MySql, prams).Tables[0].DefaultView;
            dgDatakc.CurrentPageIndex = int.Parse(ts.IsNull(Session["zyxwspyjhkcpage"], "0").ToString());
            MyDataView.Sort = ts.IsNull(Session["zyxwspyjhkcsort"], "").ToString();
            dgDatakc.PageSize = int.Parse(PageBase.sPageSize);
            
            dgDatakc.DataSource = MyDataView;
            try
            {
                dgDatakc.DataBind();
            }
            catch
            {
                // Math.Max keeps the index at 0 when the result is empty and PageCount is 0.
                dgDatakc.CurrentPageIndex = Math.Max(dgDatakc.PageCount - 1, 0);
                dgDatakc.DataBind();
            }
        }
        private void dgDatakc_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            this.tblkc.Visible = true;
            // The new page is stored in Session first, because BindDataKc reads the index from
            // there rather than from the event.
            Session["zyxwspyjhkcpage"] = e.NewPageIndex;
            BindDataKc();
        }

        private void dgDatakc_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            this.tblkc.Visible = true;
            // The same toggle as the plan grid, kept under its own Session key, so the two grids
            // sort independently.
            if (ts.IsNull(Session["zyxwspyjhkcsort"], "").ToString() == e.SortExpression)
                Session["zyxwspyjhkcsort"] = e.SortExpression + " desc";
            else
                Session["zyxwspyjhkcsort"] = e.SortExpression;

            BindDataKc();
        }
        private void cmdSeachEmp_Click(object sender, EventArgs e)
        {
            this.tblkc.Visible = true;
            BindDataKc();
        }

        private void Imagebutton2_Click(object sender, ImageClickEventArgs e)
        {
            this.tblkc.Visible = false;
        }


        private void choosekc_Click(object sender, EventArgs e)
        {
            this.tblkc.Visible = true;
            // The user's own department from the session is preselected as the filter before the
            // course list is loaded.
            PageCtrl.SetDrpValue(this.txtYXSH,Session["Gmis_LoginUserYx"].ToString());
            BindDataKc();
        }

        private void dgDatakc_UpdateCommand(object source, DataGridCommandEventArgs e)
        {
            // The delete and the insert run as one batch, so adding the same course twice still
            // leaves a single plan row. The new row defaults xklx and xxxq to 1, leaves bz empty
            // and takes kclx from py_kc.kclbm.
            string MySql = "delete from py_bjpyjh where bjbh=@bjbh and kcbh=@kcbh insert into py_bjpyjh(bjbh,kcbh,xklx,kcxf,xxxq,bz,kclx)";
            MySql = MySql + "select @bjbh,kcbh,1,kcxf,1,'',kclbm from py_kc where kcbh=@kcbh";
            SqlParameter[] prams =
            {
                new SqlParameter("@bjbh", drpbj.SelectedValue),
                new SqlParameter("@kcbh", e.Item.Cells[0].Text)
            };
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, MySql, prams);
            // Both grids are rebound: the plan gains the new row and the course list drops it.
            BindData();
            BindDataKc();
        }

        private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // The row's key from dgData.DataKeys is used as kcbh for the delete.
            string deleteid = dgData.DataKeys[e.Item.ItemIndex].ToString();
            string MySql;           
           
            MySql = "delete from py_bjpyjh where kcbh=@kcbh and " + "bjbh=@bjbh";           
            SqlParameter[] prams =
            {
                new SqlParameter("@kcbh", deleteid),
                new SqlParameter("@bjbh", drpbj.SelectedValue)
            };
            
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, MySql, prams); 

            BindData();
        }

        private void BindDrop()
        {
            DataView MyDataView;
            //显示信息
            MyDataView = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs  order by xsbh ").Tables[0].DefaultView;
            txtYXSH.DataSource = MyDataView;
            txtYXSH.DataTextField = "xsmc";
            txtYXSH.DataValueField = "xsbh";
            txtYXSH.DataBind();
            ListItem li3 = new ListItem("--请选择--", "");
            txtYXSH.Items.Insert(0, li3);

            this.drpnj.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,
                "select distinct nj from xj order by nj desc");
            this.drpnj.DataTextField = "nj";
            this.drpnj.DataValueField = "nj";
            this.drpnj.DataBind();

            this.drpbj.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,
                @"select bjmc,bjbh from xj_zyxwbjxx where nj=@nj", new SqlParameter[] { new SqlParameter("@nj", drpnj.SelectedValue) }).Tables[0].DefaultView;
            this.drpbj.DataTextField = "bjmc";
            this.drpbj.DataValueField = "bjbh";
            this.drpbj.DataBind();

        }
        /// <summary>
        /// Each row whose two dropdowns are both found issues its own UPDATE, keyed by the course
        /// number in Cells[0] and the selected class. Rows missing either dropdown are skipped.
        /// </summary>
        private void cmdAdd_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < this.dgData.Items.Count; i++)
            {
                DataGridItem dgi = this.dgData.Items[i];
                DropDownList xklx = (DropDownList)dgi.FindControl("drpxklx");
                DropDownList txtxq = (DropDownList)dgi.FindControl("drpxq");

                if (xklx != null&&txtxq!=null)
                {
                    SqlParameter[] updatePrams =
                    {
                        new SqlParameter("@xklx", xklx.SelectedValue),
                        new SqlParameter("@xxxq", txtxq.SelectedValue),
                        new SqlParameter("@kcbh", dgi.Cells[0].Text),
                        new SqlParameter("@bjbh", drpbj.SelectedValue)
                    };
                    SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, @"update py_bjpyjh set xklx=@xklx" +
                        ",xxxq=@xxxq where kcbh=@kcbh and bjbh=@bjbh", updatePrams);
                    
                }
            }
            SqlParameter[] prams =   
			{  
				new SqlParameter("@bjbh", SqlDbType.VarChar),             
			};

            prams[0].Value = drpbj.SelectedValue;
            // The stored procedure runs for the class only after all row updates have been
            // written.
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.StoredProcedure, "p_sczyxwspyjh_proc", prams);

            PageCtrl.ShowMessage(this, "提交成功");

        }
        private void txtYXSH_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.tblkc.Visible = true;
            BindDataKc();
        }

        private void cmdQuery_ServerClick(object sender, ImageClickEventArgs e)
        {
            BindData();
        }

        private void drpnj_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A new grade reloads the class list, and BindData then shows the plan of whichever
            // class is first in the new list.
            this.drpbj.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,
               @"select bjmc,bjbh from xj_zyxwbjxx where nj=@nj", new SqlParameter[] { new SqlParameter("@nj", drpnj.SelectedValue) }).Tables[0].DefaultView;
            this.drpbj.DataTextField = "bjmc";
            this.drpbj.DataValueField = "bjbh";
            this.drpbj.DataBind();
            BindData();
        }

        private void drpbj_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A different class only needs the plan grid refreshed. The course list keeps its old
            // contents until one of its own handlers rebinds it.
            BindData();
        }



    }
}
