/*
 * Maintains the py_gzl_* setting tables. A DataGrid edits rows of py_gzl_bjbzb, filtered by the
 * drpkcjb dropdown. Two groups of text boxes hold the single row of py_gzl_kcxsbzb and the three
 * rows of py_gzl_yjszdbz. On first load BindDrop fills drpkcjb and BindData reads all three
 * tables. Every grid command, filter change and save ends by calling BindData again, so the grid,
 * the count label and the boxes show what the database now holds. The two box groups are saved by
 * cmdAdd_Click and Linkbutton6_Click, which each replace their whole table through
 * SaveInTransaction.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using Nsoft.Common;
using LogicLayer;
using GmisData;
namespace Gmis.Scheduling
{
	/// <summary>
    /// 工作量系数
	/// </summary>
	public class py_gzl_bzbxs : PageBase
	{
		#region 页面标记生成代码
		protected DataGrid dgData;
		protected DropDownList drpkcjb;
		/// <summary>
		/// The five boxes mirror the single row of py_gzl_kcxsbzb: BindData fills them and
		/// cmdAdd_Click writes them back.
		/// </summary>
		protected TextBox bsxs;
		protected TextBox ssxs;
		protected TextBox jqxs1;
		protected TextBox jqxs2;
		protected TextBox zyxwxs;
		protected HtmlInputImage cmdQuery;
		protected LinkButton cmdAdd;
		protected LinkButton Linkbutton6;
		/// <summary>
		/// Boxes for py_gzl_yjszdbz: bs1 to bs3 are saved to the row with xsfl '11', ss1 and ss2 to
		/// '10', and zyxw to '20'.
		/// </summary>
		protected TextBox bs1, bs2, bs3, ss1, ss2, zyxw;
		protected HyperLink Hyperlink1;
		protected Label lblNum;
		
		private void Page_Load(object sender, System.EventArgs e)
		{	
			// Binding only on the first request keeps the user's dropdown choice and grid state
			// across postbacks; each handler rebinds after it changes data.
			if (!Page.IsPostBack)
			{
				// BindDrop must run first, because BindData reads drpkcjb.SelectedValue to hide a
				// column and to filter the rows.
				BindDrop();
				BindData();
			}
		}
		#endregion

		private void BindDrop()
		{
			string sqlString = "select * from dm_kcjb order by kcjbm ";
			DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sqlString).Tables[0].DefaultView;
			drpkcjb.DataSource = dv;            
            drpkcjb.DataTextField = "kcjb";
            drpkcjb.DataValueField = "kcjbm";
            drpkcjb.DataBind();
            // BindData treats this empty-valued placeholder at index 0 as no filter, and
            // dgData_UpdateCommand rejects it.
            drpkcjb.Items.Insert(0, new ListItem("--请选择--", ""));
		}

		private void BindData()
		{
            // Column 1 is hidden for level "11". This matches the update handler, which skips the
            // kclb check for that level and stores kclx as "9".
            if (drpkcjb.SelectedValue == "11")
                dgData.Columns[1].Visible = false;
            else
                dgData.Columns[1].Visible = true;

			string sqlString = " select id, ";
			sqlString += "  kcjb kcjb1,kcjb=(select kcjb from dm_kcjb where kcjbm=py_gzl_bjbzb.kcjb),";
			sqlString += "  kclx kclb1 ,kclb=(select kclb from dm_Kclb where kclbm=py_gzl_bjbzb.kclx ),";
			sqlString += "  rsxx,rssx,bzxs,bz from py_gzl_bjbzb where 1=1 ";
            // The parameter is always passed, but @kcjb appears in the SQL only when a level is
            // chosen; an empty choice lists every level.
            SqlParameter[] parm = new SqlParameter[] { new SqlParameter("@kcjb", drpkcjb.SelectedValue) };
            if (drpkcjb.SelectedValue != "")
                sqlString += " and kcjb=@kcjb ";
			sqlString += " order by kcjb,kclx,rsxx";
			
			DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sqlString, parm).Tables[0].DefaultView;
			
			// dv.Count counts the matching rows across all pages, not only the rows on the current
			// grid page.
			lblNum.Text = "系数信息共有：(" + dv.Count.ToString() + ")条";
			
			dgData.DataSource = dv;
			// If the stored page index is past the last page, DataBind throws; for example, page 3
			// when deletes leave two pages. The catch then moves to the last page and binds again.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex = dgData.PageCount - 1;
				dgData.DataBind();
				
			}

            sqlString = "select * from py_gzl_kcxsbzb ";
            DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sqlString).Tables[0];
            // If py_gzl_kcxsbzb is empty, the five boxes keep their current text.
            if(dt.Rows.Count>0)
            {
                
                bsxs.Text = dt.Rows[0]["bskcxs"].ToString();
                ssxs.Text = dt.Rows[0]["sskcxs"].ToString();
                zyxwxs.Text = dt.Rows[0]["zyxwkcxs"].ToString();
                jqxs1.Text = dt.Rows[0]["kcjqxs1"].ToString();
                jqxs2.Text = dt.Rows[0]["kcjqxs2"].ToString();
                
            }
            sqlString = "select * from py_gzl_yjszdbz order by xsfl  ";
            DataTable dt1 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sqlString).Tables[0];
            // Rows are read by position after ordering by xsfl: the save handler writes '10', '11'
            // and '20', so row 0 is the master's row, row 1 the doctoral row and row 2 the
            // professional-degree row. With only one or two rows, the text boxes of the missing
            // rows keep their current text.
            if (dt1.Rows.Count > 0)
            {
                ss1.Text = dt1.Rows[0]["ynj"].ToString();
                ss2.Text = dt1.Rows[0]["enj"].ToString();
            }
            if (dt1.Rows.Count > 1)
            {

                bs1.Text = dt1.Rows[1]["ynj"].ToString();
                bs2.Text = dt1.Rows[1]["enj"].ToString();
                bs3.Text = dt1.Rows[1]["snj"].ToString();
            }
            if (dt1.Rows.Count > 2)
            {

                zyxw.Text = dt1.Rows[2]["ynj"].ToString();
            }
		}
		
		/// <summary>
		/// Setting the index to -1 and rebinding leaves edit mode and discards whatever was typed
		/// into the edit row.
		/// </summary>
		private void dgData_CancelCommand(object source, DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex = -1;
			BindData();
		}

		private void dgData_EditCommand(object source, DataGridCommandEventArgs e)
		{
			// Rebinding after setting EditItemIndex renders the edit template for that row.
			// dgData_ItemDataBound fills the dropdowns during this bind, so they already have
			// items when the loop below runs.
			dgData.EditItemIndex = e.Item.ItemIndex;
			BindData();

			foreach (DataGridItem di in dgData.Items)
			{				
				DropDownList kclb1 = (DropDownList)di.FindControl("kclb1");
				Label lblkclb1 = (Label)di.FindControl("lblkclb1");
				

                // Only the row in edit mode has both kclb1 and lblkclb1, so other rows are
                // skipped. The item whose value equals the label's trimmed text is selected.
                if (kclb1 != null && lblkclb1 != null)
				{
					for (int i = 0; i < kclb1.Items.Count; i++)
					{
						if (kclb1.Items[i].Value.Trim() == lblkclb1.Text.Trim())
							kclb1.Items[i].Selected = true;
					}
				}
			}
		}

		private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
		{
            // Both update and insert need a chosen level, because drpkcjb's value is written as
            // both kcjb and xsfl.
            if (drpkcjb.SelectedValue == "")
            {
                PageCtrl.ShowMessage(this, "请选择课程级别！");
                return;
            }
            DropDownList kclb;
            TextBox rsxx, rssx, bzxs, bz;
            // In edit mode, the controls with suffix 1 are read from the row being edited, and
            // that existing row is updated. Otherwise the plain-named controls of the item that
            // raised the command are read, and a new row is inserted.
            if (dgData.EditItemIndex >= 0)
            {
                // While a row is in edit mode, a command from an item outside the data rows, such
                // as a header or footer with ItemIndex -1, ends the handler.
                if (e.Item.ItemIndex < 0 || e.Item.ItemIndex >= dgData.Items.Count) return;
                rsxx = (TextBox)e.Item.FindControl("txtrsxx1");
                rssx = (TextBox)e.Item.FindControl("txtrssx1");
                bzxs = (TextBox)e.Item.FindControl("txtbzxs1");
                bz = (TextBox)e.Item.FindControl("txtbz1");
                kclb = (DropDownList)e.Item.FindControl("kclb1");
            }
            else
            {
                rsxx = (TextBox)e.Item.FindControl("txtrsxx");
                rssx = (TextBox)e.Item.FindControl("txtrssx");
                bzxs = (TextBox)e.Item.FindControl("txtbzxs");
                bz = (TextBox)e.Item.FindControl("txtbz");
                kclb = (DropDownList)e.Item.FindControl("kclb");
            }
            if (drpkcjb.SelectedValue != "11" && kclb.SelectedValue == "")
            {
                PageCtrl.ShowMessage(this, "请选择课程类型！");
                return;
            }

			if(rsxx.Text=="")
			{
                PageCtrl.ShowMessage(this, "人数下限不可为空!");
				return;
			}

			if(rssx.Text=="")
			{
                PageCtrl.ShowMessage(this, "人数上限不可为空!");
				return ;
			}
            try
            {
                // For example, rsxx "30" with rssx "20" stops with a message. If either text is
                // not a decimal, Parse throws and the empty catch skips this check, so the texts
                // go on to the database unchanged.
                if (decimal.Parse(rssx.Text.ToString()) < decimal.Parse(rsxx.Text.ToString()))
                {
                    PageCtrl.ShowMessage(this, "人数下限不可大与人数上限!");
                    return;
                }
            }
            catch
            {

            }

			if(bzxs.Text=="")
			{
                PageCtrl.ShowMessage(this, "标准系数不可为空!");
				return;
			}
			try
            {
                // Level "11" has no course type to choose, so "9" is stored as kclx.
                string kclx = "";
                if (drpkcjb.SelectedValue == "11")
                    kclx = "9";
                else
                    kclx = kclb.SelectedValue;
				if(dgData.EditItemIndex>=0)
				{
					Label lblId = (Label)e.Item.FindControl("lblid1");
                    string sqlString = "update py_gzl_bjbzb set xsfl=@kcjb,kcjb=@kcjb,kclx=@kclx,rsxx=@rsxx,rssx=@rssx,bzxs=@bzxs,bz=@bz where id=@id ";
                    SqlParameter[] parm = new SqlParameter[] {
                        new SqlParameter("@kcjb", drpkcjb.SelectedValue),
                        new SqlParameter("@kclx", kclx.ToString()),
                        new SqlParameter("@rsxx", rsxx.Text),
                        new SqlParameter("@rssx", rssx.Text),
                        new SqlParameter("@bzxs", bzxs.Text),
                        new SqlParameter("@bz", bz.Text),
                        new SqlParameter("@id", lblId.Text) };
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sqlString, parm);
				}
				else
				{
                    string sqlString = "Insert py_gzl_bjbzb(xsfl,kcjb,kclx,rsxx,rssx,bzxs,bz) values(@kcjb,@kcjb,@kclx,@rsxx,@rssx,@bzxs,@bz )";
                    SqlParameter[] parm = new SqlParameter[] {
                        new SqlParameter("@kcjb", drpkcjb.SelectedValue),
                        new SqlParameter("@kclx", kclx.ToString()),
                        new SqlParameter("@rsxx", rsxx.Text),
                        new SqlParameter("@rssx", rssx.Text),
                        new SqlParameter("@bzxs", bzxs.Text),
                        new SqlParameter("@bz", bz.Text) };
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sqlString, parm);
				}
			}
			catch(System.Exception err)
			{
                PageCtrl.ShowMessage(this, err.Message);
				return ;
			}
			dgData.EditItemIndex=-1;
			BindData();
		}

		private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
		{
			// The row's id comes from the lblid label in the item template; only that row is
			// deleted before the grid is rebound.
			Label lblId = (Label)e.Item.FindControl("lblid");
			
			string sqlDele = "delete py_gzl_bjbzb where id=@id";
		    SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sqlDele, new SqlParameter[] { new SqlParameter("@id", lblId.Text) });
			
			BindData();
		}

		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// ItemIndex is -1 for header, footer and pager items, so only data rows get the hover
			// colours.
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}

            // The delete link asks the browser for confirmation; when onclick returns false, the
            // postback is cancelled.
            LinkButton lnkDel = (LinkButton)e.Item.FindControl("LinkButton1");
			if (lnkDel != null)
                lnkDel.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");
            
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			Response.Write ("<script>location.href='" + Request.CurrentExecutionFilePath + "'</script>");
		}

		protected override void OnInit(EventArgs e)
		{
			// Handlers, including Page_Load, are attached before base.OnInit, so they are in place
			// for the rest of the page lifecycle.
			InitializeComponent();
			base.OnInit(e);
		}
		
		private void InitializeComponent()
		{
			this.drpkcjb.SelectedIndexChanged += new System.EventHandler(this.drpkcjb_SelectedIndexChanged);
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.dgData.ItemCreated += new DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.CancelCommand += new DataGridCommandEventHandler(this.dgData_CancelCommand);
			this.dgData.EditCommand += new DataGridCommandEventHandler(this.dgData_EditCommand);
			this.dgData.UpdateCommand += new DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.dgData.ItemDataBound+= new DataGridItemEventHandler(dgData_ItemDataBound);
			this.Linkbutton6.Click += new System.EventHandler(this.Linkbutton6_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void dgData_ItemDataBound(object sender,DataGridItemEventArgs e)
		{
			// A row may carry kclb in its normal template or kclb1 in its edit template. Each
			// dropdown present costs one query of dm_kclb per row.
			DropDownList kclb=(DropDownList)e.Item.FindControl("kclb");
			DropDownList kclb1=(DropDownList)e.Item.FindControl("kclb1");
			
			if (kclb != null)
			{
                string sqlString = "select * from dm_kclb order by kclbm ";
				DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sqlString).Tables[0].DefaultView;
				kclb.DataSource = dv;            
                kclb.DataTextField = "kclb";
                kclb.DataValueField = "kclbm";
				kclb.DataBind();
                // The empty-valued placeholder lets dgData_UpdateCommand detect that no course
                // type was chosen.
                kclb.Items.Insert(0, new ListItem("--请选择--", ""));
			}

            if (kclb1 != null)
            {
                string sqlString = "select * from dm_kclb order by kclbm ";
                DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sqlString).Tables[0].DefaultView;
                kclb1.DataSource = dv;
                kclb1.DataTextField = "kclb";
                kclb1.DataValueField = "kclbm";
                kclb1.DataBind();
                kclb1.Items.Insert(0, new ListItem("--请选择--", ""));
            }
		}

        private void drpkcjb_SelectedIndexChanged(object sender, EventArgs e)
        {
            BindData();
        }

        private void cmdAdd_Click(object sender, EventArgs e)
        {
            // The checks use trimmed text, but the untrimmed text is what gets saved.
            if (bsxs.Text.Trim() == "")
            {
                PageCtrl.ShowMessage(this, "博士课程系数不可为空!");
                return;
            }
            if (ssxs.Text.Trim() == "")
            {
                PageCtrl.ShowMessage(this, "硕士课程系数不可为空!");
                return;
            }
            if (zyxwxs.Text.Trim() == "")
            {
                PageCtrl.ShowMessage(this, "专业学位课程系数不可为空!");
                return;
            }
            if (jqxs1.Text.Trim() == "")
            {
                PageCtrl.ShowMessage(this, "一般加权系数不可为空!");
                return;
            }
            if (jqxs2.Text.Trim() == "")
            {
                PageCtrl.ShowMessage(this, "新加权系数不可为空!");
                return;
            }

            // Delete and insert go in one batch, so the table keeps exactly one row; the
            // statements run in one transaction.
            string sqlString = " delete from py_gzl_kcxsbzb insert into py_gzl_kcxsbzb(bskcxs,sskcxs,zyxwkcxs,kcjqxs1,kcjqxs2)  ";
            sqlString += " select @bskcxs,@sskcxs,@zyxwkcxs,@kcjqxs1,@kcjqxs2 ";
            SqlParameter[] parm = new SqlParameter[] {
                new SqlParameter("@bskcxs", bsxs.Text),
                new SqlParameter("@sskcxs", ssxs.Text),
                new SqlParameter("@zyxwkcxs", zyxwxs.Text),
                new SqlParameter("@kcjqxs1", jqxs1.Text),
                new SqlParameter("@kcjqxs2", jqxs2.Text) };
            SaveInTransaction(sqlString, parm);

        }

        // Runs the delete and insert of the coefficients in one transaction: a failed insert
        // keeps the old rows and shows the error.
        private void SaveInTransaction(string sqlString, SqlParameter[] parm)
        {
            SqlConnection conn = new SqlConnection(DbConfig.GetSetting());
            conn.Open();
            SqlTransaction trans = conn.BeginTransaction();
            try
            {
                SqlData.ExecuteNonQuery(trans, CommandType.Text, sqlString, parm);
                trans.Commit();
            }
            catch (System.Exception err)
            {
                trans.Rollback();
                PageCtrl.ShowMessage(this, err.Message);
                return;
            }
            finally
            {
                conn.Close();
            }
            // The connection is already closed by the finally block here. BindData then reloads
            // the boxes from the saved rows, so the user sees the stored values.
            PageCtrl.ShowMessage(this, "保存成功！");
            BindData();
        }

        private void Linkbutton6_Click(object sender, EventArgs e)
        {

            if (bs1.Text.Trim() == "")
            {
                PageCtrl.ShowMessage(this, "博士系数不可为空!");
                return;
            }
            if (bs2.Text.Trim() == "")
            {
                PageCtrl.ShowMessage(this, "博士系数不可为空!");
                return;
            }
            if (bs3.Text.Trim() == "")
            {
                PageCtrl.ShowMessage(this, "博士系数不可为空!");
                return;
            }
            if (ss1.Text.Trim() == "")
            {
                PageCtrl.ShowMessage(this, "硕士系数不可为空!");
                return;
            }
            if (ss2.Text.Trim() == "")
            {
                PageCtrl.ShowMessage(this, "硕士系数不可为空!");
                return;
            }

            if (zyxw.Text.Trim() == "")
            {
                PageCtrl.ShowMessage(this, "专业学位系数不可为空!");
                return;
            }

            // ss2 is written to both enj and snj of the '10' row, and zyxw to all three columns of
            // the '20' row. BindData reads back only the columns that have boxes.
            string sqlString = " delete from py_gzl_yjszdbz  insert into py_gzl_yjszdbz(xsfl,ynj,enj,snj)  ";
            sqlString += " select '11',@bs1,@bs2,@bs3 ";
            sqlString += "  insert into py_gzl_yjszdbz(xsfl,ynj,enj,snj)  select '10',@ss1,@ss2,@ss2 ";
            sqlString += "  insert into py_gzl_yjszdbz(xsfl,ynj,enj,snj)  select '20',@zyxw,@zyxw,@zyxw ";
            SqlParameter[] parm = new SqlParameter[] {
                new SqlParameter("@bs1", bs1.Text),
                new SqlParameter("@bs2", bs2.Text),
                new SqlParameter("@bs3", bs3.Text),
                new SqlParameter("@ss1", ss1.Text),
                new SqlParameter("@ss2", ss2.Text),
                new SqlParameter("@zyxw", zyxw.Text) };

            SaveInTransaction(sqlString, parm);
        }
    }
}
