/*
 * Maintains the py_jdxs rows of score limits and grade-point values through one DataGrid. Each
 * handler changes the grid's edit state or the table and then calls BindData, which reloads every
 * row and rebinds. EditCommand marks a row for editing, and UpdateCommand validates the text boxes
 * and then either updates that row by id or inserts a new one. DeleteCommand removes a row by the
 * id in its label. The grid's EditItemIndex is the only state the handlers share, and it decides
 * whether UpdateCommand updates or inserts.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Nsoft.Common;

namespace Gmis.Grades
{
	/// <summary>
	/// 绩点系数维护
	/// </summary>
	public class pjjdxswh : PageBase
	{
		protected System.Web.UI.WebControls.HyperLink Hyperlink1;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.DataGrid dgData;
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
		/// 设计器支持所需的方法 － 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
			this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            if (!Page.IsPostBack) //不是POST回来的,初始显示
            {
              
                BindData();
            }
        }
        /// <summary>
        /// Reads all rows with no filter or order and shows their count in lblNum. If binding
        /// throws, for example because a deletion leaves the current page index past the last page,
        /// the grid moves to its last page and binds once more.
        /// </summary>
        private void BindData()
        {
            string sql = " select id,cjsx,cjxx,jd from py_jdxs  ";
            DataView dvData = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql).Tables[0].DefaultView;
            lblNum.Text = "系数信息共有：(" + dvData.Count.ToString() + ")条";

            dgData.DataSource = dvData;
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
        /// Clearing EditItemIndex before rebinding puts the row back in its read-only template.
        /// </summary>
        private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            dgData.EditItemIndex = -1;
            BindData();

        }

        /// <summary>
        /// Setting EditItemIndex before rebinding is what makes the grid render this row with its
        /// edit template.
        /// </summary>
        private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            dgData.EditItemIndex = e.Item.ItemIndex;
            BindData();

        }

        /// <summary>
        /// While a row is in edit mode, the text boxes come from its edit template (ids ending in
        /// 1) and the save is an update. Otherwise they come from the item that raised the command,
        /// without the suffix, and the save is an insert.
        /// </summary>
        private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            TextBox txtcjxx, txtcjsx, txtjd;
            if (dgData.EditItemIndex >= 0)
            {
                // While a row is being edited, a command from outside the data rows, such as a
                // footer with ItemIndex -1, is ignored, so no insert runs during an edit.
                if (e.Item.ItemIndex < 0 || e.Item.ItemIndex >= dgData.Items.Count)
                    return;

                txtcjxx = (TextBox)e.Item.FindControl("txtcjxx1");
                txtcjsx = (TextBox)e.Item.FindControl("txtcjsx1");
                txtjd = (TextBox)e.Item.FindControl("txtjd1");

            }
            else
            {
                txtcjxx = (TextBox)e.Item.FindControl("txtcjxx");
                txtcjsx = (TextBox)e.Item.FindControl("txtcjsx");
                txtjd = (TextBox)e.Item.FindControl("txtjd");
            }
            if (txtcjxx.Text == "")
                PageCtrl.ShowMessage(this, "成绩下限不可为空!");
            else if (txtcjsx.Text == "")
                PageCtrl.ShowMessage(this, "成绩上限不可为空!");
            else
            {

                // Compares the two limits as decimals: an upper limit of 60 with a lower limit of
                // 80 gives 60 < 80, so the message is shown and the save stops. If either text is
                // not a number, the parse throws, the empty catch skips this check, and the text
                // goes on to the database unchanged.
                try
                {
                    if (decimal.Parse(txtcjsx.Text.ToString()) < decimal.Parse(txtcjxx.Text.ToString()))
                    {
                        PageCtrl.ShowMessage(this, "成绩下限不可大与成绩上限!");
                        return;
                    }
                }
                catch
                {
                }

                if (txtjd.Text == "")
                    PageCtrl.ShowMessage(this, "绩点系数不可为空!");
                else
                {
                    #region 如果出错保存提示

                    // Any database error, including a failed conversion of the text parameters, is
                    // shown to the user, and the grid keeps its edit state.
                    try
                    {
                        if (dgData.EditItemIndex >= 0)
                        {
                            Label lblid = (Label)e.Item.FindControl("lblid1");
                            string strSql = "update py_jdxs set cjxx=@cjxx,cjsx=@cjsx,jd=@jd where id=@id ";

                            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, strSql,
                                new SqlParameter("@cjxx", txtcjxx.Text), new SqlParameter("@cjsx", txtcjsx.Text),
                                new SqlParameter("@jd", txtjd.Text), new SqlParameter("@id", lblid.Text));
                        }
                        else //增加
                        {
                            string strSqlCmd = "Insert py_jdxs(cjxx,cjsx,jd) values(@cjxx,@cjsx,@jd )";

                            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, strSqlCmd,
                                new SqlParameter("@cjxx", txtcjxx.Text), new SqlParameter("@cjsx", txtcjsx.Text),
                                new SqlParameter("@jd", txtjd.Text));
                        }

                    }
                    catch (Exception ex)
                    {
                        PageCtrl.ShowMessage(this, ex.Message);
                        return;
                    }
                    #endregion

                    // This is reached only after a successful save, so the edit closes and the
                    // saved data is shown.
                    dgData.EditItemIndex = -1;
                    BindData();
                }
            }
        }

        /// <summary>
        /// The id comes from the lblid label in the row's item template.
        /// </summary>
        private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            Label lblid = (Label)e.Item.FindControl("lblid");
            string strSql = "delete py_jdxs where id=@id";
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, strSql, new SqlParameter("@id", lblid.Text));
            BindData();
        }

        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Header and footer have ItemIndex -1, so only data rows get the hover colours.
            if (e.Item.ItemIndex >= 0)
            {
                //鼠标经过时，行背景色变 
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                //鼠标移开时，行背景色变 
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }

            // A false result from confirm cancels the postback, so DeleteCommand fires only when
            // the user accepts.
            LinkButton lnkDel = (LinkButton)e.Item.FindControl("LinkButton1");
            if (lnkDel != null)
                lnkDel.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");
        }
    }
}
