/*
 * Maintains the rows of xj_ptjxjfpszb through an editable DataGrid, where each handler changes the
 * grid's edit state or the table and then calls BindData to reload and rebind. Page_Load binds
 * only on the first request, so postbacks rely on the grid's view state until a handler rebinds.
 * UpdateCommand handles two cases: it saves the row in edit mode from the "1"-suffixed text boxes,
 * or it adds a new record from the unsuffixed ones. Both cases go through the xj_ptjxjfpszb class.
 */
namespace Gmis.Scholarship
{
    using GmisData;
    using LogicLayer;
    using Nsoft.Common;
    using System;
    using System.Data;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class AllocationStandardSettings : PageBase
    {
        protected DataGrid dgData;
        protected Label lblNum;
        protected LinkButton cmdRefresh;
        protected HyperLink lnkExit;

        /// <summary>
        /// Reads the whole table with no filter or paging, so every edit, delete or add is followed
        /// by a full reload.
        /// </summary>
        private void BindData()
        {
            string sql = "SELECT * FROM xj_ptjxjfpszb WHERE 1=1";            

            this.dgData.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql).Tables[0].DefaultView;
            this.dgData.DataBind();
        }

        private void cmdExit_Click(object sender, ImageClickEventArgs e)
        {
            base.Response.Redirect("../../index.aspx");
        }

        private void cmdQuery_ServerClick(object sender, ImageClickEventArgs e)
        {
            this.BindData();
        }

        private void dgData_CancelCommand(object source, DataGridCommandEventArgs e)
        {
            // Setting EditItemIndex to -1 leaves edit mode, and the rebind is needed for the row
            // to render read-only again.
            this.dgData.EditItemIndex = -1;
            this.BindData();
        }

        private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
        {
            // The key is taken from DataKeys at the clicked row's index, so it refers to the row
            // as it was bound on the previous request.
            string key = this.dgData.DataKeys[e.Item.ItemIndex].ToString();
            new xj_ptjxjfpszb().Delete(key);
            this.BindData();
        }

        private void dgData_EditCommand(object source, DataGridCommandEventArgs e)
        {
            // Edit mode only shows after the rebind, which renders the chosen row with its edit
            // template.
            this.dgData.EditItemIndex = e.Item.ItemIndex;
            this.BindData();
        }

        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            // Header and footer items have ItemIndex -1, so only data rows get the hover colors.
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
            LinkButton btn = (LinkButton) e.Item.FindControl("LinkButton1");
            // Returning the confirm result from onclick cancels the postback when the user
            // declines, so no DeleteCommand fires.
            if (btn != null) btn.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");
        }

        private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
        {
            xj_ptjxjfpszbDetails details = new xj_ptjxjfpszbDetails();
            TextBox box;
            TextBox box2;
            TextBox box3;
            TextBox box4;
            TextBox box5;
            // Edit mode requires both a set EditItemIndex and a data-row item. Any other command
            // is treated as adding a new record from the unsuffixed boxes.
            if (this.dgData.EditItemIndex >= 0 && e.Item.ItemIndex >= 0)
            {
                if ((e.Item.ItemIndex >= this.dgData.Items.Count) || (e.Item.ItemIndex < 0))
                {
                    return;
                }
                box = (TextBox) e.Item.FindControl("txtfpszmc1");
                box2 = (TextBox) e.Item.FindControl("txtfped1");
                box3 = (TextBox) e.Item.FindControl("txtgznxq1");
                box4 = (TextBox) e.Item.FindControl("txtgznxz1");
                box5 = (TextBox) e.Item.FindControl("txtbz1");
            }
            else
            {
                box = (TextBox) e.Item.FindControl("txtfpszmc");
                box2 = (TextBox) e.Item.FindControl("txtfped");
                box3 = (TextBox) e.Item.FindControl("txtgznxq");
                box4 = (TextBox) e.Item.FindControl("txtgznxz");
                box5 = (TextBox) e.Item.FindControl("txtbz");
            }
            // The first four boxes must be non-blank after trimming and are checked in order, so
            // only the first empty one is reported. The fifth may be empty. A failure writes an
            // alert script and leaves EditItemIndex and the grid as they were.
            if (box.Text.Trim() == "")
            {
                base.Response.Write("<script language=javascript>alert('请输入分配设置名称!');</script>");
            }
            else if (box2.Text.Trim() == "")
            {
                base.Response.Write("<script language=javascript>alert('请输入分配额度!');</script>");
            }
            else if (box3.Text.Trim() == "")
            {
                base.Response.Write("<script language=javascript>alert('请输入工作年限开始日期!');</script>");
            }
            else if (box4.Text.Trim() == "")
            {
                base.Response.Write("<script language=javascript>alert('请输入工作年限截止日期!!');</script>");
            }
            else
            {
                details.fpszmc = box.Text;
                details.fped = box2.Text;
                details.gznxq = box3.Text;
                details.gznxz = box4.Text;
                details.bz = box5.Text;                
                if (this.dgData.EditItemIndex >= 0 && e.Item.ItemIndex >= 0)
                {
                    Label label = (Label) e.Item.FindControl("Label2");
                    // The existing record's code comes from the edited row's Label2, and Update
                    // uses it to identify the row.
                    details.fpszdm = label.Text;
                    new xj_ptjxjfpszb().Update(details);
                }
                else
                {
                    // On an empty table the fallback '10'+'0' concatenates to '100', so the first
                    // code is 101. Otherwise the new code is the maximum plus one, so a maximum of
                    // 105 gives 106.
                    int num = Convert.ToInt32(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select isnull(max(fpszdm),'10'+'0')+1 from xj_ptjxjfpszb").ToString());
                    details.fpszdm = num.ToString();
                    new xj_ptjxjfpszb().Add(details);
                }
                this.dgData.EditItemIndex = -1;
                this.BindData();
            }
        }

        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            this.InitializeComponent();
            base.OnInit(e);
        }
        
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {    
            this.dgData.ItemCreated += new DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.CancelCommand += new DataGridCommandEventHandler(this.dgData_CancelCommand);
            this.dgData.EditCommand += new DataGridCommandEventHandler(this.dgData_EditCommand);            
            this.dgData.UpdateCommand += new DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.dgData.DeleteCommand += new DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.Load += new EventHandler(this.Page_Load);

        }
        #endregion

        private void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request before any binding and passes the Action query value, or ""
            // when it is absent.
            PageCtrl.EnterCtrl(this, ts.IsNull(base.Request.QueryString["Action"], "").ToString());
            if (!this.Page.IsPostBack)
            {
                this.BindData();
            }
        }
    }
}
