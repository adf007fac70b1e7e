/*
 * Lists the grade rows stored in py_cj_jxs for the student id typed into SourceStudentIdText, and
 * copies the ticked rows into py_cj under the student id in TargetStudentIdText. BindData runs the
 * DataSql query and pages and sorts the grid, with the page index and sort expression kept in
 * Session between postbacks. On btnSearch click, both ids are first checked against their student
 * tables. GetChkID then builds a key for each ticked row, and each matching row is replaced in
 * py_cj by a fresh copy. Last, the stored procedure p_jxsxxzy_proc runs with both ids and the
 * chosen TransferModeList value.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Nsoft.Common;

namespace Gmis.Publication
{
	/// <summary>
	///	CourseTransferPage 的摘要说明。
	/// </summary>
	public class CourseTransferPage : PageBase
	{
		/// <summary>
		/// btnSearch starts the copy in btnSearch_Click; Page_Load attaches a browser confirm
		/// prompt to it, so a cancelled prompt sends no postback.
		/// </summary>
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.DropDownList TransferModeList;
		protected System.Web.UI.WebControls.TextBox SourceStudentIdText;
		protected System.Web.UI.WebControls.TextBox TargetStudentIdText;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
	
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// The prompt is added and the grid is filled only on the first request; later
			// postbacks rebind from their own handlers.
			if(!IsPostBack)
			{
               
				btnSearch.Attributes.Add("onclick","return confirm('确定要转移记录吗?')");
				BindData();
			}
		}
		

		private void BindData()
		{


            // The query is bound to the source student id, so the grid only ever shows that
            // student's rows in py_cj_jxs.
            DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, DataSql(), new SqlParameter("@xh", SourceStudentIdText.Text)).Tables[0].DefaultView;
			// The count label uses every row returned, not just the rows on the current page.
			lblNum.Text = "(共:" + dv.Table.Rows.Count + "门)";
			// The page index comes from Session["page"], which the handlers in this class never
			// write.
			dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["page"], "0").ToString());
			// The sort expression is the one dgData_SortCommand stores, e.g. "kcbh" or "kcbh
			// desc".
			dv.Sort=ts.IsNull(Session["xlszcshsort"],"").ToString();						//设置排序
			dgData.PageSize=int.Parse(sPageSize);
            dgData.DataSource = dv;
			
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// If the stored page index is past the last page (for example index 5 when only 3
				// pages remain), DataBind throws and binding is retried on the last page, index 2.
				dgData.CurrentPageIndex = dgData.PageCount - 1;
				dgData.DataBind();
			
			} 

			

		}	
     
		//查询
		private string DataSql()
		{
			string strSQL="";
            // kcmc and term are filled by correlated subqueries that find the row again by
            // matching the concatenation xh+kcbh+termcode; xwk='1' is shown as one display label
            // and any other value as the other.
            strSQL = "select a.kcbh,kcmc=(select kcmc from py_kc where kcbh=(select kcbh from py_cj_jxs where xh+kcbh+convert(varchar(1),termcode)=a.xh+a.kcbh+convert(varchar(1),a.termcode))),a.xxxq,a.cj,";
            strSQL = strSQL + "a.termcode,a.id,term=(select termname from v_current_term where termcode=(select termcode from py_cj_jxs where xh+kcbh+convert(varchar(1),termcode)=a.xh+a.kcbh+convert(varchar(1),a.termcode))),a.kcxf,case when xwk='1' then '是' else  '否' end  xwk";
            strSQL = strSQL + " from py_cj_jxs a where a.xh=@xh";
			return strSQL;
		}
		


		#region Web 窗体设计器生成的代码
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
			this.SourceStudentIdText.TextChanged += new System.EventHandler(this.txtjxsxh_TextChanged);
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region 数据列表中的事件处理


		/// <summary>
		/// Header and footer items have ItemIndex -1, so only data rows get the hover colour.
		/// </summary>
		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			//以下代码段为“鼠标移过”时的效果
			if(e.Item.ItemIndex >= 0)					//判断是否为数据行
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';") ;
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';") ;
			}

		}

		/// <summary>
		/// Clicking the same column twice reverses the order. The first click stores "kcbh", the
		/// second stores "kcbh desc", and a third click stores "kcbh" again, because "kcbh desc" no
		/// longer equals "kcbh".
		/// </summary>
		private void dgData_SortCommand(object source,System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			
			//判断当前列是否等于上次排序的列，如是则进行反排序
			if(ts.IsNull(Session["xlszcshsort"],"").ToString() == e.SortExpression)
				Session["xlszcshsort"] = e.SortExpression +" desc";
			else 
				Session["xlszcshsort"] = e.SortExpression;

			//邦定数据列表并重新显示数据
			BindData();
		}

		

        private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            string strKch="";
            strKch = GetChkID(dgData);
            string[] id = strKch.Split(',');
            // The source id must exist in xj_jxsjbxx and the target id in xj; an id that is not
            // found becomes "", and the checks below stop the transfer.
            string sxh = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select xh from xj_jxsjbxx where xh=@xh", new SqlParameter("@xh", SourceStudentIdText.Text)),"").ToString();
            string nxh = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select xh from xj where xh=@xh", new SqlParameter("@xh", TargetStudentIdText.Text)), "").ToString();
            if (sxh == "")
            {
                PageCtrl.ShowMessage(this, "请输入正确的进修生学号！");
                return;
            }
            if (nxh == "")
            {
                PageCtrl.ShowMessage(this, "新转移的学号不存在,请核实该学生的学籍信息！");
                return;
            }
            if (ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select count(*) from xj_jxsjbxx where xh=@xh", new SqlParameter("@xh", SourceStudentIdText.Text)),"").ToString() == "0")
            {
                PageCtrl.ShowMessage(this, "学号为" + sxh + "的进修生不存在，请确认后输入");
                return;
            }
            // Only ticked rows are copied; with nothing ticked, the loops are skipped but the
            // stored procedure below still runs.
            if (strKch!="")
            {
                for (int j = 0; j < id.Length; j++)
                {
                    for (int i = 0; i < dgData.Items.Count; i++)
                    {
                        // The comparison rebuilds the exact quoted key that GetChkID produced. For
                        // cells "K01" and "2" and source id "S1", both sides are "'K012S1'".
                        if (id[j] == "'" + dgData.Items[i].Cells[0].Text + dgData.Items[i].Cells[4].Text + SourceStudentIdText.Text + "'")
                        {
                            // Any row the target already has for this course key is deleted first,
                            // so running the transfer again replaces that row rather than adding a
                            // second one.
                            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "Delete from py_cj where kcbh+convert(varchar(1),termcode)+xh=@key",
                                new SqlParameter("@key", dgData.Items[i].Cells[0].Text + dgData.Items[i].Cells[4].Text + nxh));
                            // The source row's columns are copied as they are, except that xh
                            // becomes the target id and bjid is set to '0'.
                            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, " Insert into py_cj(xh,termcode, xxxq, kcbh ,bjid ,cj ,kcxf ,cjsx ,kslx, xklx, gghcj, xwbj ,bz ,xwk) "
                            + " select @nxh,termcode, xxxq, kcbh ,'0' ,cj ,kcxf ,cjsx ,kslx, xklx, gghcj, xwbj ,bz ,xwk from py_cj_jxs "
                           + " where kcbh+convert(varchar(1),termcode)+xh=@key",
                                new SqlParameter("@nxh", nxh),
                                new SqlParameter("@key", dgData.Items[i].Cells[0].Text + dgData.Items[i].Cells[4].Text + SourceStudentIdText.Text));
                        }
                    }
                }
                BindData();
            }
            // The procedure receives the raw textbox values, not the ids looked up above.
            SqlParameter[] para = new SqlParameter[3];
            para[0] = new SqlParameter("@oldxh", SqlDbType.VarChar);
            para[1] = new SqlParameter("@newxh", SqlDbType.VarChar);
            para[2] = new SqlParameter("@zynr", SqlDbType.VarChar);
            para[0].Value = SourceStudentIdText.Text;
            para[1].Value = TargetStudentIdText.Text;
            para[2].Value = TransferModeList.SelectedValue;

            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.StoredProcedure, "p_jxsxxzy_proc", para);
            PageCtrl.ShowMessage(this, "进修生信息转入成功！");
        }
        /// <summary>
        /// Each ticked row (found through its "chkSel" checkbox) adds a quoted key made of the text
        /// of cells 0 and 4 plus the source id. The keys are joined by commas, e.g.
        /// "'K012S1','K023S1'".
        /// </summary>
        public string GetChkID(DataGrid dgData)
        {
            int i = 0;

            string szChkID = "";

            for (i = 0; i < dgData.Items.Count; i++)
            {
                DataGridItem ti = dgData.Items[i];
                CheckBox ck = (CheckBox)ti.FindControl("chkSel");

                if (ck.Checked == true)
                    szChkID = szChkID + "'" + ti.Cells[0].Text + ti.Cells[4].Text + SourceStudentIdText.Text + "',";
            }
            // This drops the trailing comma. With no rows ticked, the result stays "".
            if (szChkID != "") szChkID = szChkID.Substring(0, szChkID.Length - 1);

            return szChkID;
        }
		#endregion
		

        /// <summary>
        /// The grid is refilled whenever a postback finds the source id text changed.
        /// </summary>
        private void txtjxsxh_TextChanged(object sender, System.EventArgs e)
        {
            this.BindData();
        }
        
}
}
