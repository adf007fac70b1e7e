/*
 * Edits a two-column table chosen by the query string: Table names the table, Field1 the code
 * column and Field2 the name column, and an optional Title is shown HTML-encoded. Page_Load copies
 * these into instance fields on every request, because each postback builds a new page object, and
 * the grid handlers build their SQL from those fields after Load has run. The columns are aliased
 * to bm and mc so the grid's controls can use fixed names whatever the table. Values are passed as
 * parameters, while the table and column names are spliced into the SQL text after passing
 * IsSafeName.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using System.Text.RegularExpressions;
using GmisData;

namespace Gmis.SysMsg
{
	public class dmwh : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.DataGrid dgData;
        /// <summary>
        /// Set by Page_Load from the query string; stays empty when Table is absent or any name
        /// fails IsSafeName.
        /// </summary>
        private string table="";
        private string field1 = "";
        private string field2 = "";
        protected System.Web.UI.WebControls.Label lblTitle;



		private void Page_Load(object sender, System.EventArgs e)
		{
            if(Request.QueryString["Table"] != null)
            {
                table = Request.QueryString["Table"].ToString();
                field1 = Request.QueryString["Field1"].ToString();
                field2 = Request.QueryString["Field2"].ToString();
                if (Request.QueryString["Title"] != null) lblTitle.Text = Server.HtmlEncode(Request.QueryString["Title"].ToString());
                // If any of the three names fails the check, all three are cleared and Page_Load
                // returns before binding, so nothing is read.
                if (!IsSafeName(table) || !IsSafeName(field1) || !IsSafeName(field2))
                {
                    table = "";
                    field1 = "";
                    field2 = "";
                    return;
                }
            }
                
            if (!IsPostBack && Request.QueryString["Table"] != null)
            {
                BindData(table, field1, field2);
            }
			
		}

        private static bool IsSafeName(string name)
        {
            // \w matches letters, digits and underscore, and the dot admits qualified names such
            // as schema.table. A null name fails, and so does an empty one, because + needs at
            // least one character.
            return name != null && Regex.IsMatch(name, @"^[\w.]+$");
        }


        private void BindData(string table,string field1,string field2)
        {
            string strSql; 
            
                // For example, Table=t1, Field1=code and Field2=name produce "select code as bm
                // ,name as mc from t1".
                strSql ="select " + field1 + " as bm ,"+field2+" as mc from " + table;

           
            DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSql).Tables[0].DefaultView;
            // The page size is parsed from the base page's sPageSize on every bind; a non-numeric
            // value throws here.
            dgData.PageSize = int.Parse(sPageSize);
            // The index uses the Session key "page", which the other grid pages also write, so an
            // index can carry over between them; the catch below pulls an out-of-range index back
            // to the last page.
            dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["page"], "0").ToString());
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
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
            this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
            this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.Load += new System.EventHandler(this.Page_Load);

        }
		#endregion

        private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            dgData.EditItemIndex = -1;
            BindData(table,field1,field2);
        }

        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            Session["page"] = e.NewPageIndex;
            BindData(table,field1,field2);
        }

		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex = e.Item.ItemIndex;
			BindData(table,field1,field2);

			 
		}

        private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            TextBox txtbm, txtbm1, txtmc;
            // Edit mode together with a data row marks the row being edited. Any other source is
            // handled as a new entry read from the controls without the 1 suffix.
            if (dgData.EditItemIndex >= 0 && e.Item.ItemIndex >= 0)
            {
                if (e.Item.ItemIndex < 0 || e.Item.ItemIndex >= dgData.Items.Count)
                    return;
                txtbm = (TextBox)e.Item.FindControl("txtbm1");
                // txtbm11 holds the code as it was before editing and supplies @oldbm, so the code
                // itself can be changed; for a new entry both variables point at txtbm.
                txtbm1 = (TextBox)e.Item.FindControl("txtbm11");
                txtmc = (TextBox)e.Item.FindControl("txtmc1");
     
            }
            else
            {
                txtbm = (TextBox)e.Item.FindControl("txtbm");
                txtbm1 = (TextBox)e.Item.FindControl("txtbm");
                txtmc = (TextBox)e.Item.FindControl("txtmc"); 
            }
            // An empty code or name stops the write with a message, and the grid stays as it is,
            // in edit mode if it was.
            if (txtbm.Text == "")
                PageCtrl.ShowMessage(this, "编码不可为空!");
            else if (txtmc.Text == "")
                PageCtrl.ShowMessage(this, "名称不可为空!");
            else
            {
                try
                {
                    string sql;
                    if (dgData.EditItemIndex >= 0 && e.Item.ItemIndex >= 0)
                    {
                        // With the example names this becomes "UPDATE t1 set code=@bm, name=@mc
                        // where code=@oldbm", and every row with the old code is changed.
                        sql = "UPDATE " + table + " set " + field1 + "=@bm, " + field2 + "=@mc where " + field1 + "=@oldbm";
                        SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql,
                            new SqlParameter("@bm", txtbm.Text),
                            new SqlParameter("@mc", txtmc.Text),
                            new SqlParameter("@oldbm", txtbm1.Text));
                    }
                    else
                    {
                        // The insert names only the two columns; this statement sets no other
                        // columns of the table.
                        sql = "Insert " + table + " (" + field1 + "," + field2 + ")  values (@bm,@mc)";
                        SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql,
                            new SqlParameter("@bm", txtbm.Text),
                            new SqlParameter("@mc", txtmc.Text));
                    }
                    

                }
                catch (Exception eee)
                {
                    // On failure the message is shown and edit mode is kept, so the entry can be
                    // corrected.
                    PageCtrl.ShowMessage(this, eee.Message);
                    return;
                }
                dgData.EditItemIndex = -1;
                BindData(table, field1, field2);
            }
        }
        private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {

            // The key comes from the row's lblbm label, and every row with that code is deleted.
            Label lblbm = (Label)e.Item.FindControl("lblbm"); 
            string sql = "delete from " + table + " where " + field1 + "=@bm";
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql, new SqlParameter("@bm", lblbm.Text));
            BindData(table,field1,field2);
        }




        private void cmdRefresh_Click(object sender, System.EventArgs e) //刷新
        {
            // Reloads the page at its file path; the query string is not carried into the new
            // request.
            Response.Write("<script>location.href='" + Request.CurrentExecutionFilePath + "'</script>");
        }       

        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            
            // Only data rows have ItemIndex >= 0, so header, footer and pager get no hover
            // colours.
            if (e.Item.ItemIndex >= 0)
            {
                ((System.Web.UI.WebControls.WebControl)e.Item).Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                ((System.Web.UI.WebControls.WebControl)e.Item).Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
            LinkButton btnRemove = (LinkButton)e.Item.FindControl("LinkButton1");
            // Cancelling the confirm dialog stops the delete link from posting back.
            if (btnRemove != null)
                btnRemove.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");
        }

       
	}
}
