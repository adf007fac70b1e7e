/*
 * Shows the grade rows in py_cj_jxs for one student, joined with course, student and category
 * tables, in a DataGrid paged by an AspNetPager, and lets each row be edited or deleted in place.
 * The student id, the 1-based page number and the sort expression are kept in Session, so BindData
 * rebuilds the same view after every postback and after a refresh. Editing is a two-step sequence.
 * EditCommand switches a row into edit mode and rebinds, and during that rebind ItemDataBound
 * fills the category drop-down. EditCommand then preselects the drop-downs from the row's labels.
 * UpdateCommand checks the score and writes the row inside a transaction before leaving edit mode.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Nsoft.Common;

namespace Gmis.Publication
{
	/// <summary>
	///	jxscjSearch 的摘要说明。
	/// </summary>
	public class jxscjSearch : PageBase
	{
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.TextBox CourseCodeText;
		protected System.Web.UI.WebControls.DropDownList QueryFilterList;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.TextBox StudentIdText;
		protected System.Web.UI.WebControls.Label StudentNameLabel;
		protected System.Web.UI.WebControls.Label CourseNameLabel;
		protected System.Web.UI.WebControls.Label ExemptionLabel;
		protected System.Web.UI.WebControls.Label lblNum;
		/// <summary>
		/// The pager shows the record count and page links and shares the 1-based page number in
		/// Session["jxscjSearchpage"] with the grid.
		/// </summary>
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Data.DataSet dsXsInfo;
	
		
		private void Page_Load(object sender, System.EventArgs e)
		{

			if(!IsPostBack)

			{
                // This restores the last queried student id, so a reload after cmdRefresh_Click
                // shows the same student again.
                if (ts.IsNull(Session["jxscj_xh"], "").ToString() != "")
                StudentIdText.Text=Session["jxscj_xh"].ToString();
				BindData();
			}
		}

		
		private void BindData()
		{

			
				// BuildSQL's query is bound to the typed student id.
				DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL(),new SqlParameter("@xh", StudentIdText.Text)).Tables[0].DefaultView;	
                lblNum.Text = "(共:" + dv.Table.Rows.Count + "条)";
                // RecordCount and PageSize are set before PageCount is read for the info text
                // below.
                pager.PageSize = 14;
                pager.RecordCount = dv.Count;
                pager.CurrentPageIndex = int.Parse(ts.IsNull(Session["jxscjSearchpage"], "1").ToString());							 //设置当前页
                pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
                pager.CustomInfoText = pager.CustomInfoText + " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
                pager.CustomInfoText = pager.CustomInfoText + " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
                pager.CustomInfoText = pager.CustomInfoText + " 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录";
                // The Session value is 1-based and the DataGrid index is 0-based. Stored page 3
                // becomes grid index 2.
                dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["jxscjSearchpage"], "1").ToString()) - 1;	//设置当前页数
                // An empty sort keeps the ORDER BY from BuildSQL; otherwise the DataView re-sorts
                // on the stored expression.
                dv.Sort = ts.IsNull(Session["jxscjSearchsort"], "").ToString();						//设置排序
                dgData.DataSource = dv;
                try
                {
                    dgData.DataBind();
                }
                catch
                {
                    // If rows were deleted and the stored page no longer exists, binding is
                    // retried on the last page.
                    dgData.CurrentPageIndex = dgData.PageCount - 1;
                    dgData.DataBind();
			
                }
         

		}	
     
	

		//查询字符串
		public string  BuildSQL()
		{
            string sqlStr;
            sqlStr = " select a.id,a.xh,a.kcbh,b.kcmc,";
            // Credit is zeroed for a failing score. A cj of 59 gives kcxf 0, while 75 keeps the
            // row's own kcxf.
            sqlStr = sqlStr + "case when cj<60 then 0 else a.kcxf end kcxf,";
            // Rows with kslx '3' show a fixed label in place of a score. Other rows show the score
            // rounded to an integer, so 72.4 is shown as "72".
            sqlStr = sqlStr + "case when kslx='3' then '免修' else  convert(varchar,convert(int,round(cj,0))) end cj,";
            // kslx is selected twice, as cjsxm and kslx, so the grid can bind both columns to
            // different fields.
            sqlStr = sqlStr + "a.xxxq,c.xm,a.bz,d.cjsx,a.kslx cjsxm,a.kslx,";
            sqlStr = sqlStr + "case when a.xwk='1' then '是' else '否' end xwk1,a.xwk from py_cj_jxs a left join py_kc b on a.kcbh=b.kcbh";
            // The left joins keep a grade row even when its course, student or category has no
            // match; those columns are then null.
            sqlStr = sqlStr + " left join xj_jxsjbxx c on a.xh=c.xh left join dm_cjsx d on a.kslx=d.cjsxm where 1=1";
            sqlStr = sqlStr + " and a.xh=@xh";

            // Rows with xwk '1' sort before the others, and within each group rows are ordered by
            // course code.
            return sqlStr+ " order by a .xwk desc,a.kcbh";
		} 	

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so the Load handler is attached before the
		/// Load event fires.
		/// </summary>
		protected override void OnInit(EventArgs e)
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
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
			this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The id is saved in Session first, so later postbacks and reloads keep showing this
			// student.
			Session["jxscj_xh"]=StudentIdText.Text;
            // If the id matches no student, the name label is cleared to "".
            this.StudentNameLabel.Text = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xm from xj_jxsjbxx where xh=@xh", new SqlParameter("@xh", StudentIdText.Text)), "").ToString();

			this.BindData();
		}


		#region 查询

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// This reloads the page by its path without form data, so the next request is not a
			// postback and Page_Load restores the student from Session.
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");

		}

		#endregion

		#region 数据列表中的事件处理

		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			//以下代码段为“鼠标移过”时的效果
			if(e.Item.ItemIndex >= 0)					//判断是否为数据行
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';") ;
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';") ;
			}

			//以下代码段为“删除记录”时的确认提示信息
			LinkButton b = (LinkButton)e.Item.FindControl("LinkButton1");
			if(b != null) b.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')"); 

		}

		private void dgData_SortCommand(object source,System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			
			//判断当前列是否等于上次排序的列，如是则进行反排序
            if (ts.IsNull(Session["jxscjSearchsort"], "").ToString() == e.SortExpression)
                Session["jxscjSearchsort"] = e.SortExpression + " desc";
			else 
                Session["jxscjSearchsort"] = e.SortExpression;

			//邦定数据列表并重新显示数据
			BindData();
		}

		/// <summary>
		/// The rebind must come first. The edit-template controls searched for below exist only
		/// after the grid is bound with EditItemIndex set.
		/// </summary>
		private void dgData_EditCommand(object source, DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex = e.Item.ItemIndex;
			BindData();
            DropDownList droxwk;
            DropDownList droxxxq;
            DropDownList droxxxq1;
            DropDownList drocjsx;
            Label lblxwk1;
            Label lblxxxq1;
            Label lblcjsx1;
            //重载校选课等级和学习学期
            foreach (DataGridItem itm in dgData.Items)
            {
                //获取DataGrid中校选课等级下拉列表实例
                droxwk = (DropDownList)itm.FindControl("droxwk");
                droxxxq = (DropDownList)itm.FindControl("droxxxq");
                droxxxq1 = (DropDownList)itm.FindControl("droxxxq1");
                lblxwk1 = (Label)itm.FindControl("lblxwk1");
                lblxxxq1 = (Label)itm.FindControl("lblxxxq1");
                drocjsx = (DropDownList)itm.FindControl("drocjsx");
                lblcjsx1 = (Label)itm.FindControl("lblcjsx1");
            
                //重载DataGrid中校选课下拉列表值
                if (droxwk != null && lblxwk1 != null)
                {
                    // Each drop-down is preselected by matching its item values against the text
                    // of the hidden label that holds the row's stored value. droxxxq and droxxxq1
                    // are both matched against lblxxxq1.
                    for (int i = 0; i < droxwk.Items.Count; i++)
                    {
                        if (droxwk.Items[i].Value == lblxwk1.Text) droxwk.Items[i].Selected = true;
                    }
                }

                //重载DataGrid中学习学期下拉列表值
                if (droxxxq != null && lblxxxq1 != null)
                {
                    for (int i = 0; i < droxxxq.Items.Count; i++)
                    {
                        if (droxxxq.Items[i].Value == lblxxxq1.Text) droxxxq.Items[i].Selected = true;
                    }
                }
                //重载DataGrid中学习学期下拉列表值
                if (droxxxq1 != null && lblxxxq1 != null)
                {
                    for (int i = 0; i < droxxxq1.Items.Count; i++)
                    {
                        if (droxxxq1.Items[i].Value == lblxxxq1.Text) droxxxq1.Items[i].Selected = true;
                    }
                }
                //重载DataGrid中考试类型
                if (drocjsx != null && lblcjsx1 != null)
                {
                    for (int i = 0; i < drocjsx.Items.Count; i++)
                    {
                        if (drocjsx.Items[i].Value == lblcjsx1.Text) drocjsx.Items[i].Selected = true;
                    }
                }
            }
		}

		private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
		{
            TextBox txtcj;
            TextBox txtycj;
            TextBox txtbz;
            DropDownList xwk;
            DropDownList drowxxq;
            DropDownList drowkccj;
            DropDownList drocjsx;
            Label lblid;
            Label lblkcbh;
            Label lblxh;
            // Both branches look up the same controls in the clicked row.
            if (dgData.EditItemIndex >= 0)
            {
			    //判断当前被编辑的行是否为数据行
			    if(e.Item.ItemIndex < 0 || e.Item.ItemIndex >=dgData.Items.Count)
				    return;
	 		    //提取被编辑数据行数据
                txtcj = (TextBox)e.Item.FindControl("txtcj");	
                xwk = (DropDownList)e.Item.FindControl("droxwk");
                drowxxq = (DropDownList)e.Item.FindControl("droxxxq");
                drowkccj = (DropDownList)e.Item.FindControl("droxxxq1");
                lblid = (Label)e.Item.FindControl("lblid");
                lblkcbh = (Label)e.Item.FindControl("lblkcbh");
                txtycj = (TextBox)e.Item.FindControl("txtycj");
                txtbz = (TextBox)e.Item.FindControl("txtbz");
                drocjsx = (DropDownList)e.Item.FindControl("drocjsx");
                lblxh = (Label)e.Item.FindControl("lblxh");
            }
            else
            {
            
				 txtcj = (TextBox)e.Item.FindControl("txtcj");	
                xwk = (DropDownList)e.Item.FindControl("droxwk");
                drowxxq = (DropDownList)e.Item.FindControl("droxxxq");
                drowkccj = (DropDownList)e.Item.FindControl("droxxxq1");
                lblid = (Label)e.Item.FindControl("lblid");
                lblkcbh = (Label)e.Item.FindControl("lblkcbh");
                txtycj = (TextBox)e.Item.FindControl("txtycj");
                txtbz = (TextBox)e.Item.FindControl("txtbz");
                drocjsx = (DropDownList)e.Item.FindControl("drocjsx");
                lblxh = (Label)e.Item.FindControl("lblxh");
            }
            // Only emptiness is checked here. Non-numeric text is refused inside
            // the transaction, which rolls back and shows the range message.
            if (txtcj.Text == "")
            {
                PageCtrl.ShowMessage(this, "修改成绩不可为空!");
                return;
            }
			
			//判断数据记录是否可编辑状态(即是否未按添加)
			if(dgData.EditItemIndex >= 0)
			{
                try
                {
                    // The connection is opened inside the outer try, so a failure to connect is
                    // reported through the outer catch.
                    SqlConnection conn = new SqlConnection(DbConfig.GetSetting());
                    conn.Open();
                    SqlTransaction trans = conn.BeginTransaction();
                    try
                    {
                        // An out-of-range number such as 120 is marked and not saved.
                        if (!CtypeInt(txtcj.Text) || decimal.Parse(txtcj.Text) < 0 || decimal.Parse(txtcj.Text) > 100)
                        {
                            txtcj.BackColor = Color.YellowGreen;
                            trans.Rollback();
                            PageCtrl.ShowMessage(this, "成绩必须在0到100之间!");
                            return;
                        }
                        // A passing-range score shows white. A score strictly between 0 and 60
                        // shows red, while a score of exactly 0 stays white.
                        if (decimal.Parse(txtcj.Text) < 60 && decimal.Parse(txtcj.Text) > 0)
                            txtcj.BackColor = Color.Red;
                        else
                            txtcj.BackColor = Color.White;
                        string xf;
                        // Credit is computed from the score: below 60 it is "0", otherwise it is
                        // the course's kcxf from py_kc. That lookup runs on its own connection,
                        // outside the transaction.
                        if (decimal.Parse(txtcj.Text) < 60) xf = "0";
                        else
                        {
                            string xfsql = "select kcxf from py_kc where kcbh=@kcbh";
                            xf = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, xfsql, new SqlParameter("@kcbh", lblkcbh.Text)), "").ToString();
                        }
                        string strSQL;
                        strSQL = "update py_cj_jxs set cj=@cj,xwk=@xwk,";
                        strSQL = strSQL + "kcxf=@kcxf,xxxq=@xxxq,kslx=@kslx,bz=@bz where id=@id";
                        // The row is found only by its id label, and credit is written together
                        // with the score so the two stay consistent.
                        SqlData.ExecuteNonQuery(trans, CommandType.Text, strSQL,
                            new SqlParameter("@cj", txtcj.Text),
                            new SqlParameter("@xwk", xwk.SelectedValue),
                            new SqlParameter("@kcxf", xf),
                            new SqlParameter("@xxxq", drowxxq.SelectedValue),
                            new SqlParameter("@kslx", drocjsx.SelectedValue),
                            new SqlParameter("@bz", txtbz.Text),
                            new SqlParameter("@id", lblid.Text));
                        trans.Commit();
                        BindData();
                    }
                    catch
                    {
                        // After a failed write, the code still falls through to clear edit mode
                        // and rebind below.
                        trans.Rollback();
                        PageCtrl.ShowMessage(this, "修改出错！");
                    }
                    finally
                    {
                        conn.Close();
                    }
                }
                catch (Exception ee)
                {
                    // Errors raised outside the inner try, such as opening the connection, are
                    // shown as they are and the row stays in edit mode.
                    PageCtrl.ShowMessage(this, ee.Message);
                    return;
                }
			}
			//清除编辑状态
			dgData.EditItemIndex = -1;
			//邦定数据并显示
			BindData();
		}

		private void dgData_CancelCommand(object source, DataGridCommandEventArgs e)
		{
			//判断是否按 取消
			dgData.EditItemIndex = -1;
			//邦定数据列表并重新显示数据
			BindData();
		}

		private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
		{
            string termcode = "";
			//1.根据被编辑列计算当前数据记录的ID
            Label lblbh = (Label)e.Item.FindControl("lblid");
            DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from v_current_term").Tables[0];
            if (dt.Rows.Count > 0)
                termcode = dt.Rows[0]["termcode"].ToString();
            Label lblbh1 = (Label)e.Item.FindControl("lblxh");
            Label lblbh2 = (Label)e.Item.FindControl("lblxxxq");
            string strCmd = "delete from py_cj_jxs where id=@id";
			
            // The row is deleted by the id in its "lblid" label. The rebind that follows moves to
            // the last page if the current one is now empty.
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, strCmd, new SqlParameter("@id", lblbh.Text));
			//2.邦定数据列表并重新显示数据
			BindData();
			
		}


		/// <summary>
		/// DataGrid page indexes are 0-based and Session stores 1-based numbers, so NewPageIndex 1
		/// is saved as 2.
		/// </summary>
		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			//设置当前页
            Session["jxscjSearchpage"] = e.NewPageIndex + 1;
			//邦定数据列表并重新显示数据
			BindData();
		}
		/// <summary>
		/// It returns true for any text decimal.Parse accepts, fractions included. "85.5" gives
		/// true and "abc" gives false.
		/// </summary>
		public bool  CtypeInt(string s)
		{
			decimal i=0;
			try
			{
				i = decimal.Parse(s);
				return true;
			}
			catch
			{
			
                return false;
			}
		
		}

        private void cmdAdd_Click(object sender, System.EventArgs e)
        {
            Response.Redirect("../Grades/xscjxgadd.aspx?exit=xls");
        }
        /// <summary>
        /// The category list is bound only in items whose template has "drocjsx". Text comes from
        /// cjsx and values from cjsxm, the same values EditCommand matches against lblcjsx1.
        /// </summary>
        private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {

            DropDownList drocjsx;
            //邦定考试类型下拉框
            drocjsx = (DropDownList)e.Item.FindControl("drocjsx");
            if (drocjsx != null)
            {
                    // dm_cjsx is queried once for each item that contains the drop-down.
                    drocjsx.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from dm_cjsx");
                    drocjsx.DataTextField = "cjsx";
                    drocjsx.DataValueField = "cjsxm";
                    drocjsx.DataBind();
              
            }
            
        }

        #endregion

        /// <summary>
        /// AspNetPager page numbers are already 1-based, so NewPageIndex is stored unchanged.
        /// BindData subtracts 1 for the grid.
        /// </summary>
        private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            //设置当前页
            Session["jxscjSearchpage"] = e.NewPageIndex;
            //绑定数据
            BindData();
        }
        
        }
}
