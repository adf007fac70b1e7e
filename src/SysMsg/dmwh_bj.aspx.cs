/*
 * Lists and edits the rows of xj_zyxwbjxx (columns bjbh, bjmc, nj and bz) for the nj value picked
 * in the SearchNj1 control. On the first load the control fills its list, and BindData then reads
 * the rows filtered by that value; a click on Image2 rebinds with the current choice.
 * UpdateCommand writes the row being edited as an UPDATE. A command from another row becomes an
 * INSERT, after a check that its bjbh is not already used. In both cases nj comes from SearchNj1,
 * not from the grid row. As on the other grid pages, the page index lives in Session under "page".
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using GmisData;

namespace Gmis.SysMsg
{
	public class dmwh_bj : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.DataGrid dgData;
        
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
        /// <summary>
        /// Its njValue drives both the list filter and the nj written by every update or insert.
        /// </summary>
        protected SearchNj SearchNj1;

		private void Page_Load(object sender, System.EventArgs e)
		{
            if (!IsPostBack)
            {
                // BindDrop runs first because BindData reads SearchNj1.njValue.
                BindDrop();
                BindData();
            }
			
		}
        private void BindDrop()
        {
            SearchNj1.BindDrop(true);


        }


        private void BindData()
        {
            string strSql;

            // The "where 1=1" lets an optional condition be appended with "and".
            strSql = "select bjbh,bjmc,bz from xj_zyxwbjxx where 1=1";
            // An empty njValue lists every row. A null njValue is not equal to "", so the filter
            // is added and @nj is sent as "".
            if (SearchNj1.njValue != "") strSql = strSql + " and nj=@nj";

           
            // The parameter is always supplied, so the filtered and unfiltered SQL run through the
            // same call.
            DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSql, new SqlParameter("@nj", SearchNj1.njValue ?? "")).Tables[0].DefaultView;
            lblNum.Text = "信息共有：(" + dv.Count + ")条";
            // The stored page index may be out of range for a new filter; the catch below falls
            // back to the last page, so 2 pages retry at index 1.
            dgData.CurrentPageIndex =int.Parse(ts.IsNull(Session["page"],"0").ToString());
            dgData.DataSource = dv;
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
       

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
            this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
            this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);

        }
		#endregion

        private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            dgData.EditItemIndex = -1;
            BindData();
        }

        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            Session["page"] = e.NewPageIndex;
            BindData();
        }

		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex = e.Item.ItemIndex;
			BindData();

			 
		}

        private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            TextBox txtbjbh, txtbjbh1, txtbjmc, txtbz;
            // Edit mode together with a data row means the row being edited; any other source is a
            // new entry read from the controls without the 1 suffix.
            if (dgData.EditItemIndex >= 0 && e.Item.ItemIndex >= 0)
            {
                if (e.Item.ItemIndex < 0 || e.Item.ItemIndex >= dgData.Items.Count)
                    return;
                txtbjbh = (TextBox)e.Item.FindControl("txtbjbh1");
                // txtbjbh11 keeps the bjbh the row had before editing, so the WHERE clause still
                // finds the row after bjbh is changed; for an insert both variables point at
                // txtbjbh.
                txtbjbh1 = (TextBox)e.Item.FindControl("txtbjbh11");
                txtbjmc = (TextBox)e.Item.FindControl("txtbjmc1");
                txtbz = (TextBox)e.Item.FindControl("txtbz1");
            }
            else
            {
                txtbjbh = (TextBox)e.Item.FindControl("txtbjbh");
                txtbjbh1= (TextBox)e.Item.FindControl("txtbjbh");
                txtbjmc = (TextBox)e.Item.FindControl("txtbjmc"); 
                txtbz = (TextBox)e.Item.FindControl("txtbz");
            }
            // bjbh, bjmc and a chosen nj are all required. The nj check reads the search control,
            // so an insert or update fails if no nj is selected there.
            if (txtbjbh.Text == "")
                PageCtrl.ShowMessage(this, "班级编号不可为空!");
            else if (txtbjmc.Text == "")
                PageCtrl.ShowMessage(this, "班级名称不可为空!");
            else if (SearchNj1.njValue == "")
                PageCtrl.ShowMessage(this, "请选择年级!");
            else
            {
                try
                {
                    string sql;
                    if (dgData.EditItemIndex >= 0 && e.Item.ItemIndex >= 0)
                    {
                        // The update trims bjbh and bjmc but not bz or the old key, and it does no
                        // duplicate check; any database error is shown through the catch below.
                        sql = "update xj_zyxwbjxx set bjbh=@bjbh,bjmc=@bjmc,nj=@nj,bz=@bz where bjbh=@oldbjbh";
                        SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql,
                            new SqlParameter("@bjbh", txtbjbh.Text.Trim()),
                            new SqlParameter("@bjmc", txtbjmc.Text.Trim()),
                            new SqlParameter("@nj", SearchNj1.njValue ?? ""),
                            new SqlParameter("@bz", txtbz.Text),
                            new SqlParameter("@oldbjbh", txtbjbh1.Text));
                    }
                    else
                    {
                        // Counts rows that already use this bjbh, untrimmed; a count of 1 or more
                        // shows a message and writes nothing, leaving the grid as it was.
                        int count= int.Parse(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select  count(*) from xj_zyxwbjxx where bjbh=@bjbh", new SqlParameter("@bjbh", txtbjbh.Text)).ToString());
                        if(count>0)
                        {
                            PageCtrl.ShowMessage(this, "班级编号己经存在,请重新输入!");
                            return ;
                        }
                        // With no column list, the four values fill the table's columns in the
                        // table's own column order.
                        sql = "insert into xj_zyxwbjxx select @bjbh,@bjmc,@nj,@bz";
                        SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql,
                            new SqlParameter("@bjbh", txtbjbh.Text),
                            new SqlParameter("@bjmc", txtbjmc.Text),
                            new SqlParameter("@nj", SearchNj1.njValue ?? ""),
                            new SqlParameter("@bz", txtbz.Text));
                    }
                    

                }
                catch (Exception eee)
                {
                    // The error message is shown and edit state is kept, so the entry can be
                    // corrected.
                    PageCtrl.ShowMessage(this, eee.Message);
                    return;
                }
                dgData.EditItemIndex = -1;
                BindData();
            }
        }
        private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {

            // The row is identified by the bjbh in its lblbjbh label; every row with that bjbh is
            // deleted.
            Label lblbjbh = (Label)e.Item.FindControl("lblbjbh"); 
            string sql = "delete xj_zyxwbjxx where bjbh=@bjbh";
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql, new SqlParameter("@bjbh", lblbjbh.Text));
            BindData();
        }




        private void cmdRefresh_Click(object sender, System.EventArgs e) //刷新
        {
            // Reloads the page at its file path as a fresh GET, so Page_Load binds the grade list
            // and the grid again.
            Response.Write("<script>location.href='" + Request.CurrentExecutionFilePath + "'</script>");
        }       

        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            
            // Only data rows have ItemIndex >= 0, so they alone get the hover colours.
            if (e.Item.ItemIndex >= 0)
            {
                ((System.Web.UI.WebControls.WebControl)e.Item).Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                ((System.Web.UI.WebControls.WebControl)e.Item).Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
            LinkButton btnRemove = (LinkButton)e.Item.FindControl("LinkButton1");
            // Cancelling the dialog keeps the delete link from posting back.
            if (btnRemove != null)
                btnRemove.Attributes.Add("onclick", "return confirm('确定要删除该班级吗?')");
        }

        private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Rebinds with the nj now chosen in SearchNj1. The Session page index is left as it
            // is, so if the new filter yields fewer pages, BindData's catch moves the grid to the
            // last one.
            BindData();

        }
	}
}
