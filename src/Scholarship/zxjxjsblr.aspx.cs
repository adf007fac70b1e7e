/*
 * Lets staff record how a chosen scholarship project's money is split among departments, in one
 * editable grid that lists the allocation records for the project picked in TypeSelector and, if
 * given, the year typed in YearInput. BindDrop must fill TypeSelector before BindData runs,
 * because the grid filter, the header label and every amount calculation read TypeSelector's
 * selected value. Edits and additions both arrive through dgData_UpdateCommand. It works out each
 * department's amount from head counts times the per-person standards of the selected project, and
 * saves through CollegeAwardRecord only if the sum stays within the project total. Every change
 * ends with BindData so the grid and label show the stored state.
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
	/// 名称：zxjxjsblr.cs
	/// 功能：自设奖学金项目院系分配记录表的增删改查操作
	/// </summary>
	public class CollegeAwardPage : PageBase
	{
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DropDownList TypeSelector;
        protected System.Web.UI.WebControls.TextBox YearInput;
        protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.LinkButton add;
	
        #region 页面加载事件
		private void Page_Load(object sender, System.EventArgs e)
		{
			// The Action query-string value goes to PageCtrl.EnterCtrl on every request, postbacks
			// included, before any data is bound.
			PageCtrl.EnterCtrl(this,ts.IsNull(Request.QueryString["Action"],"").ToString());
			if (this.Page.IsPostBack == false) 
			{
				// TypeSelector is filled first, so after its DataBind the first project is
				// selected and the initial grid is already filtered to that project.
				BindDrop();	
				BindData();
			}
		}

        /// <summary>
        /// 绑定项目名称下拉菜单
        /// </summary>		

		private void BindDrop()
		{
			this.TypeSelector.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select fpszdm,fpszmc from dm_zxjxjfpbzszb");
			this.TypeSelector.DataTextField="fpszmc";
			this.TypeSelector.DataValueField="fpszdm";
			this.TypeSelector.DataBind();
	}

        /// <summary>
        /// 绑定奖项列表
        /// </summary>
        private void BindData()
        {
            // The "1=1" lets each optional filter be appended with a plain " and" whether or not
            // an earlier one was added.
            string strSql = "SELECT * FROM dm_zxjxjyxfpjlb WHERE 1=1";
             if (TypeSelector.SelectedValue != "")
                strSql = strSql + " and jxjlbdm=@jxjlbdm";//如果下拉框不为空，拼查询字符
             if (YearInput.Text.Trim() != "")
                strSql = strSql + " and nd=@nd";//如果年度不为空，拼查询字符

            // Both parameters are always supplied, but the query text only refers to the ones
            // whose conditions were appended above.
            DataSet dataSet1 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSql, new SqlParameter("@jxjlbdm", TypeSelector.SelectedValue), new SqlParameter("@nd", YearInput.Text));
            dgData.DataSource = dataSet1.Tables[0].DefaultView;
            dgData.DataBind();
            // The summary label is built from four single-value lookups on the selected project's
            // standards row: total, then per-person amounts for doctoral, master's and combined
            // students.
            this.lblNum.Text = "奖学金项目金额共：" + SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select fpzed from dm_zxjxjfpbzszb where fpszdm=@fpszdm", new SqlParameter("@fpszdm", TypeSelector.SelectedValue)).ToString() + "<font color=red>元</font>";
            this.lblNum.Text += "分配标准：博士" + SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select bsbzed from dm_zxjxjfpbzszb where fpszdm=@fpszdm", new SqlParameter("@fpszdm", TypeSelector.SelectedValue)).ToString() + "<font color=red>元/人</font>";
            this.lblNum.Text += "硕士" + SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select ssbzed from dm_zxjxjfpbzszb where fpszdm=@fpszdm", new SqlParameter("@fpszdm", TypeSelector.SelectedValue)).ToString() + "<font color=red>元/人</font>";
            this.lblNum.Text += "硕博" + SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select sbbzed from dm_zxjxjfpbzszb where fpszdm=@fpszdm", new SqlParameter("@fpszdm", TypeSelector.SelectedValue)).ToString() + "<font color=red>元/人</font>";
		}
        #endregion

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
            this.add.Click += new System.EventHandler(this.add_Click);
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
            this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
            this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
            this.Load += new System.EventHandler(this.Page_Load);
        }
		#endregion

        #region 按列进行事件处理

        /// <summary>
        /// 单击编号单元格中的取消按钮时触发该方法
        /// </summary>
        private void dgData_CancelCommand(object source,System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Leaving edit mode only shows after the grid is rebound.
			dgData.EditItemIndex=-1;
			BindData();
		}

        /// <summary>
        /// 单击编号单元格中的编辑按钮时触发该方法
        /// </summary>
        private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // The edit index is set before rebinding so the edit template, with its droyxsh1
            // dropdown filled by dgData_ItemDataBound, exists when the loop below runs.
            dgData.EditItemIndex = e.Item.ItemIndex;
            BindData();
            DropDownList droYx;
            Label lblYxsh;
            DataGridItem item;
            //获取编辑模板中的下拉容器控件和奖项
            foreach (DataGridItem itemDouble in dgData.Items)
            {
                item = itemDouble;
                droYx = (DropDownList)item.FindControl("droyxsh1");
                // The department shown in the clicked row's label is the one preselected in the
                // edit dropdown, matched by display text; rows without droyxsh1 give null and are
                // skipped.
                lblYxsh = (Label)e.Item.FindControl("lblyxsh");
                //将下拉容器控件绑定到相应类型上
                if (droYx != null && lblYxsh.Text != null)
                    droYx.SelectedIndex = droYx.Items.IndexOf(droYx.Items.FindByText(lblYxsh.Text));
            }   
           
        }

        /// <summary>
        /// 单击编号单元格中的更新按钮时触发该方法
        /// </summary>
        private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // Saves both edited rows and newly added rows; which template's controls are read
            // depends on whether the grid is in edit mode and the event came from a data row.
            CollegeAwardRecordDetails dmzxjxjyxfpjlbDetails = new CollegeAwardRecordDetails();
            //增加验证（分配年度不可为空）
            if (YearInput.Text.Trim() == "")
            {
                // A blank year stops the save; nothing is written and the grid stays as it is.
                Response.Write("<script language=javascript>alert('分配年度不可为空!');</script>");
            }
            else
            {
                DropDownList droYx;
                TextBox txtssrs, txtbsrs, txtsbrs;
                //更新获取编辑模板的文本
                if (dgData.EditItemIndex >= 0 && e.Item.ItemIndex >= 0)
                {
                    // Returns without saving when the row index falls outside the bound items.
                    if (e.Item.ItemIndex < 0 || e.Item.ItemIndex >= dgData.Items.Count)
                        return;
                    droYx = (DropDownList)e.Item.FindControl("droyxsh1");
                    txtssrs = (TextBox)e.Item.FindControl("txtssrs1");
                    txtbsrs = (TextBox)e.Item.FindControl("txtbsrs1");
                    txtsbrs = (TextBox)e.Item.FindControl("txtsbrs1");

                }
                //增加获取添加模板的文本
                else
                {
                    // Controls without the "1" suffix belong to the add template, which is used
                    // when no data row is being edited (ItemIndex is -1 for non-data rows).
                    droYx = (DropDownList)e.Item.FindControl("droyxsh");
                    txtssrs = (TextBox)e.Item.FindControl("txtssrs");
                    txtbsrs = (TextBox)e.Item.FindControl("txtbsrs");
                    txtsbrs = (TextBox)e.Item.FindControl("txtsbrs");
                }

                //页面获得相应属性的值
                
                dmzxjxjyxfpjlbDetails.nd = YearInput.Text;// 分配年度
                dmzxjxjyxfpjlbDetails.yxmc = droYx.SelectedItem.Text;
                dmzxjxjyxfpjlbDetails.jxjlbdm = TypeSelector.SelectedValue;//奖项类别代码，取项目名称下拉框的值
                dmzxjxjyxfpjlbDetails.jxjlbmc = TypeSelector.SelectedItem.Text;//奖项类别名称，取项目名称下拉框的文本                
                dmzxjxjyxfpjlbDetails.yxsh = droYx.SelectedValue;
                dmzxjxjyxfpjlbDetails.yxmc = droYx.SelectedItem.Text; 
                
                // Head counts are copied as entered, before any blank box is reset to "0" below,
                // so the stored count keeps the original text.
                dmzxjxjyxfpjlbDetails.ssrs = txtssrs.Text;//取编辑模板中硕士文本框的值
                decimal ssed = 0;
                decimal bsed = 0;
                decimal sbed = 0;
                dmzxjxjyxfpjlbDetails.bsrs = txtbsrs.Text;//取编辑模板中博士文本框的值
                dmzxjxjyxfpjlbDetails.sbrs = txtsbrs.Text;//取编辑模板中硕博文本框的值
                // An amount is counts times the per-person standard, skipped when that standard
                // reads "0"; the else binds to the inner if, so a blank box becomes "0" only when
                // the standard is nonzero.
                if (SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select ssbzed from dm_zxjxjfpbzszb where fpszdm=@fpszdm", new SqlParameter("@fpszdm", TypeSelector.SelectedValue)).ToString() != "0")
                 if (txtssrs.Text.Trim() != "")
                {
                    //计算奖项硕士总额
                    ssed = decimal.Parse(txtssrs.Text.ToString());
                    decimal ssbzzed = decimal.Parse(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select ssbzed from dm_zxjxjfpbzszb where fpszdm=@fpszdm", new SqlParameter("@fpszdm", TypeSelector.SelectedValue)).ToString());
                    // Example: a master's standard of 1000 and a count of 4 give ssed = 4000.
                    ssed = ssbzzed * ssed;
                    dmzxjxjyxfpjlbDetails.ssed = ssed.ToString();//将计算得到的的值赋给相应属性
                
                }
                else
                  txtssrs.Text = "0";

                if (SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select bsbzed from dm_zxjxjfpbzszb where fpszdm=@fpszdm", new SqlParameter("@fpszdm", TypeSelector.SelectedValue)).ToString() != "0")
                    if (txtbsrs.Text.Trim() != "")
                {
                    //计算奖项博士总额
                    bsed = decimal.Parse(txtbsrs.Text.ToString());
                    decimal bsbzzed = decimal.Parse(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select bsbzed from dm_zxjxjfpbzszb where fpszdm=@fpszdm", new SqlParameter("@fpszdm", TypeSelector.SelectedValue)).ToString());
                    // Example: a doctoral standard of 2000 and a count of 3 give bsed = 6000.
                    bsed = bsbzzed * bsed;
                    dmzxjxjyxfpjlbDetails.bsed = bsed.ToString();
                }
                    else
                    txtbsrs.Text = "0";

                if (SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select sbbzed from dm_zxjxjfpbzszb where fpszdm=@fpszdm", new SqlParameter("@fpszdm", TypeSelector.SelectedValue)).ToString() != "0")
                if (txtsbrs.Text.Trim() != "")
                {
                    //计算奖项硕博总额
                    sbed = decimal.Parse(txtsbrs.Text.ToString());
                    decimal sbbzzed = decimal.Parse(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select isnull(sbbzed,0) from dm_zxjxjfpbzszb where fpszdm=@fpszdm", new SqlParameter("@fpszdm", TypeSelector.SelectedValue)).ToString());
                    sbed = sbbzzed * sbed;
                    dmzxjxjyxfpjlbDetails.sbed = sbed.ToString();
                }
                else
                    txtsbrs.Text = "0";
                // With the examples above and no combined students, yxzed = 4000 + 6000 + 0 =
                // 10000.
                decimal yxzed = ssed + bsed + sbed;

                // The project's total allocation is the cap for a single department's sum.
                decimal pdzed = decimal.Parse(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select fpzed from dm_zxjxjfpbzszb where fpszdm=@fpszdm", new SqlParameter("@fpszdm", TypeSelector.SelectedValue)).ToString());//取奖项的分配总额
                // A sum equal to the cap is accepted; with the 10000 example and a cap of 8000 the
                // alert is shown and nothing is saved.
                if (yxzed > pdzed)
                {
                    Response.Write("<script language=javascript>alert('输入的博士金额、硕士金额、硕博金额与总金额不符，请重新输入!');</script>");
                }
                else
                {
                    dmzxjxjyxfpjlbDetails.yxzed = yxzed.ToString();//将计算得到的的值赋给相应属性
                    if (dgData.EditItemIndex >= 0 && e.Item.ItemIndex >= 0)
                    {
                        // In edit mode the record's primary key comes from the hidden label in the
                        // edited row, so Update targets that record; otherwise a new record is
                        // added.
                        Label Label = (Label)e.Item.FindControl("lblid1");
                        //得到ID，用于传递主键参数
                        dmzxjxjyxfpjlbDetails.id = Label.Text;
                        new CollegeAwardRecord().Update(dmzxjxjyxfpjlbDetails);
                    }
                    else
                        new CollegeAwardRecord().Add(dmzxjxjyxfpjlbDetails);
                    // Leaves edit mode before rebinding so the saved row shows as read-only.
                    dgData.EditItemIndex = -1;
                    //绑定数据列表
                    BindData();
                }
            }
        }

        /// <summary>
        /// 因为要将查询到的值进行绑定，所以用到此方法
        /// </summary>
        private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            // Runs for each bound item; the department list (value xsbh, text xsmc) is queried
            // again for every item that contains either dropdown.
            DropDownList droYxSh = (DropDownList)e.Item.FindControl("droyxsh1");
            if (droYxSh != null)
            {
                droYxSh.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select xsbh,xsmc from py_xs");
                droYxSh.DataTextField = "xsmc";
                droYxSh.DataValueField = "xsbh";
                droYxSh.DataBind();
            }
            // The add template's dropdown gets the same department list as the edit template's.
            droYxSh = (DropDownList)e.Item.FindControl("droyxsh");
            if (droYxSh != null)
            {
                droYxSh.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select xsbh,xsmc from py_xs");
                droYxSh.DataTextField = "xsmc";
                droYxSh.DataValueField = "xsbh";
                droYxSh.DataBind();
            }
        }
        #endregion

        #region 按钮触发事件
        /// <summary>
        /// 添加按钮触发事件
        /// </summary>
        private void add_Click(object sender, System.EventArgs e)
        {
            // Only checks the year and rebinds; the actual insert happens when the add template's
            // update command fires.
            if (YearInput.Text.Trim() == "")
            {
                Response.Write("<script language=javascript>alert('分配年度不可为空!');</script>");
            }
            else
                BindData();
        }

        #endregion

        private void cmdRefresh_Click(object sender, System.EventArgs e)//按钮单击事件处理
        {
            BindData();
        }

        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)//对DATAGRID控件进行细部设置的时候用
        {
            // Only data rows (ItemIndex >= 0) get hover colouring; header and footer items have
            // negative indexes.
            if (e.Item.ItemIndex >= 0)
            {
                //鼠标悬停时行背景色
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
            // Any item holding the delete link gets a browser confirm, and cancelling it stops the
            // postback.
            LinkButton lb = (LinkButton)e.Item.FindControl("LinkButton1");
            if (lb != null)
                lb.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");
        }

        private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)//单击编辑单元格中的删除按钮时触发该方法
        {
            // The key is read from the grid's key collection at the clicked row's index, so it
            // matches the rows bound in the last BindData.
            string dCode = dgData.DataKeys[e.Item.ItemIndex].ToString();
            //删除时将相应值传入传入数据操作层，在数据操作层执行删除操作
            new CollegeAwardRecord().Delete(dCode);
            BindData();
        }

     
    }
}
