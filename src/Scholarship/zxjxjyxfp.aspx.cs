/*
 * Maintains the table of scholarship allocation standards in an editable grid: each project's
 * name, required head count, total amount and per-person amounts for master's, doctoral and
 * combined students. BindData lists every row with no filter and shows the project count and the
 * grand total. dgData_UpdateCommand handles edited rows and newly added rows, checks the required
 * fields in a fixed order and either updates the row keyed by its code or adds a row under a newly
 * computed code. Delete, cancel and edit each end by rebinding, so the grid always reflects the
 * stored table.
 */
namespace Gmis.Scholarship
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
    using System.Data.SqlClient;
	using Nsoft.Common;
    using GmisData;
    using LogicLayer;

	/// <summary>
	/// 
	/// 名称：zxjxjyxfp.cs
	/// 功能：自设奖学金项目分配标准设置表的增删改查操作
	/// </summary>
	public class AllocationStandardPage : PageBase
	{
		protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;

        /// <summary>
        /// 页面加载事件
        /// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// The Action query-string value goes to PageCtrl.EnterCtrl on every request before
			// binding.
			PageCtrl.EnterCtrl(this,ts.IsNull(Request.QueryString["Action"],"").ToString());
			if (this.Page.IsPostBack == false)
				BindData();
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
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
            this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
            this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.Load += new System.EventHandler(this.Page_Load);
        }
		#endregion

        #region 自定义方法
        /// <summary>
        /// 绑定数据列表
        /// </summary>
        private void BindData()
        {
            string strSql = "SELECT * FROM dm_zxjxjfpbzszb WHERE 1=1";
           
            DataSet dataSet1 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSql);
            dgData.DataSource = dataSet1.Tables[0].DefaultView;
            dgData.DataBind();
            // The project count is found by loading every code and counting the returned rows.
            this.lblNum.Text = "奖学金项目总数（共：" + SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select fpszdm from dm_zxjxjfpbzszb").Tables[0].Rows.Count.ToString() + "个）";
            // SUM over an empty table returns NULL, which shows as empty text before the unit.
            this.lblNum.Text += "  总金额：" + SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select sum(fpzed) from  dm_zxjxjfpbzszb").ToString() + "<font color='red'>元</font>";
        }
        #endregion

        #region 按列进行事件处理
        /// <summary>
        /// 单击编号单元格中的取消按钮时触发该方法
        /// </summary>
        private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            dgData.EditItemIndex = -1;
            BindData();
        }

        /// <summary>
        /// 单击编号单元格中的编辑按钮时触发该方法
        /// </summary>
        private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // No preselection is needed after rebinding, because every field in the edit template
            // is a text box.
            dgData.EditItemIndex = e.Item.ItemIndex;
            BindData();
        }

        /// <summary>
        /// 单击编号单元格中的更新按钮时触发该方法
        /// </summary>
        private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            AllocationStandardDetails dmzxjxjfpbzszbDetails = new AllocationStandardDetails();
            TextBox txtfpszmc, txtslz, txtyqrs, txtfpzed, txtssbzed, txtbsbzed, txtsb, txtbz;
            //更新获取编辑模板的文本
            if (dgData.EditItemIndex >= 0 && e.Item.ItemIndex >= 0)
            {
                // Returns without saving when the row index falls outside the bound items.
                if (e.Item.ItemIndex < 0 || e.Item.ItemIndex >= dgData.Items.Count)
                    return;
                txtfpszmc = (TextBox)e.Item.FindControl("txtfpszmc1");
                txtslz = (TextBox)e.Item.FindControl("txtslz1");
                txtyqrs = (TextBox)e.Item.FindControl("txtyqrs1");
                txtfpzed = (TextBox)e.Item.FindControl("txtfpzed1");
                txtssbzed = (TextBox)e.Item.FindControl("txtssbzed1");
                txtbsbzed = (TextBox)e.Item.FindControl("txtbsbzed1");
                txtsb = (TextBox)e.Item.FindControl("txtsb1");
                 txtbz = (TextBox)e.Item.FindControl("txtbz1");
            }
            //增加获取添加模板的文本
            else
            {
                 // Controls without the "1" suffix belong to the add template, used when no data
                 // row is in edit mode.
                 txtfpszmc = (TextBox)e.Item.FindControl("txtfpszmc");
                 txtslz = (TextBox)e.Item.FindControl("txtslz");
                 txtyqrs = (TextBox)e.Item.FindControl("txtyqrs");
                 txtfpzed = (TextBox)e.Item.FindControl("txtfpzed");
                 txtssbzed = (TextBox)e.Item.FindControl("txtssbzed");
                 txtbsbzed = (TextBox)e.Item.FindControl("txtbsbzed");
                 txtsb = (TextBox)e.Item.FindControl("txtsb");
                 txtbz = (TextBox)e.Item.FindControl("txtbz");
            }

            //增加验证（分配设置名称不可为空）
            if (txtfpszmc.Text.Trim() == "")
            {
                // Checks run in order (name, required count, total, master's, doctoral, combined)
                // and only the first failure is reported; slz and bz may be blank.
                Response.Write("<script language=javascript>alert('请输入分配设置名称!');</script>");
            }
            //增加验证（要求人数不可为空）
            else if (txtyqrs.Text.Trim() == "")
            {
                Response.Write("<script language=javascript>alert('请输入要求人数!');</script>");
            }
            //增加验证（分配总额不可为空）
            else if (txtfpzed.Text.Trim() == "")
            {
                Response.Write("<script language=javascript>alert('请输入分配总额度!');</script>");
            }
            //增加验证（硕士标准额度不可为空）
            else if (txtssbzed.Text.Trim() == "")
            {
                Response.Write("<script language=javascript>alert('请输入硕士额度!');</script>");
            }
            //增加验证（博士标准额度不可为空）
            else if (txtbsbzed.Text.Trim() == "")
            {
                Response.Write("<script language=javascript>alert('请输入博士额度!');</script>");
            }
            //增加验证（硕博标准额度不可为空）
            else if (txtsb.Text.Trim() == "")
            {
                Response.Write("<script language=javascript>alert('请输入硕博额度!');</script>");
            }

            else
            {
                //页面获得相应属性的值
                dmzxjxjfpbzszbDetails.fpszmc = txtfpszmc.Text;
                dmzxjxjfpbzszbDetails.slz = txtslz.Text;
                dmzxjxjfpbzszbDetails.fpzed = txtfpzed.Text;
                dmzxjxjfpbzszbDetails.yqrs = txtyqrs.Text;
                dmzxjxjfpbzszbDetails.ssbzed = txtssbzed.Text;
                dmzxjxjfpbzszbDetails.bsbzed = txtbsbzed.Text;
                dmzxjxjfpbzszbDetails.sbbzed = txtsb.Text;
                dmzxjxjfpbzszbDetails.bz = txtbz.Text;
                if (dgData.EditItemIndex >= 0 && e.Item.ItemIndex >= 0)
                {
                    // In edit mode the standard's code comes from the row's Label2, and that code
                    // is the key Update uses.
                    Label Label = (Label)e.Item.FindControl("Label2");

                    //得到ID，用于传递主键参数
                    dmzxjxjfpbzszbDetails.fpszdm = Label.Text;
                      
                    new AllocationStandard().Update(dmzxjxjfpbzszbDetails);
                }
                else
                {
                    // A new code is the largest existing fpszdm plus one; the isnull fallback is
                    // used only when the table is empty.
                    int max=System.Convert.ToInt32(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select isnull(max(fpszdm),'40'+'0')+1 from dm_zxjxjfpbzszb").ToString());
                    dmzxjxjfpbzszbDetails.fpszdm = max.ToString();
                    new AllocationStandard().Add(dmzxjxjfpbzszbDetails);
                }
                // Leaves edit mode so the rebound grid shows the saved row as read-only.
                dgData.EditItemIndex = -1;
                //绑定数据列表
                BindData();
                               
            }
        }

        /// <summary>
        /// 单击编辑单元格中的删除按钮时触发该方法
        /// </summary>
        private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
        {
            // The grid's key for the clicked row is passed as the code to delete.
            string dCode = dgData.DataKeys[e.Item.ItemIndex].ToString();

            //删除时将相应值传入传入数据操作层，在数据操作层执行删除操作
            new AllocationStandard().Delete(dCode);
            BindData();
        }
        #endregion

        /// <summary>
        /// 设置行的悬停背景色和删除确认
        /// </summary>
        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            // Only data rows get hover colouring; the delete confirm is added to any item that
            // contains LinkButton1.
            if (e.Item.ItemIndex >= 0)
            {
                //鼠标悬停时行背景色
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
            LinkButton lb = (LinkButton)e.Item.FindControl("LinkButton1");
            if (lb != null)
                lb.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");
 
        }

       
        private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)//单击退出按钮，返回首页
        {
            // Redirects to the index page two folders up.
            Response.Redirect("../../index.aspx");
        }

        

        /// <summary>
        /// 单击查询按钮，绑定数据列表
        /// </summary>
        private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Rebinds the full list; BindData takes no criteria, so nothing is filtered.
            BindData();
        }

     

       
    }
}
