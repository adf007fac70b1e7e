/*
 * Looks up one student's course score records, shows them in a paged DataGrid with credit and
 * blind-review summaries, and lets a user edit or delete single records. Page_Load and the query
 * button keep the entered ID in session and call BindData, which reruns the score query from
 * BuildSQL and refills the summary labels; the grid's command, paging and sort handlers call
 * BindData again to rebuild the grid. Session keys carry the student ID, grid page index and sort
 * expression across postbacks and return visits. Editing puts one row into edit mode and
 * preselects its dropdowns from hidden labels. Updating writes the score row and a change-log row
 * in one transaction, and deleting copies the row into py_cj_temp before removing it from py_cj.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Security.Cryptography;

using GmisData;
using Nsoft.Common ;


namespace Gmis.Grades
{
	public class MajorDegreeGradeEditPage : PageBase
	{
		/// <summary>
		/// Shows the count of all rows the score query returned, not just the rows on the current
		/// grid page.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblNum; 
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.TextBox CourseCodeTextBox;
		protected System.Web.UI.WebControls.DropDownList QueryDropDown; 
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.TextBox StudentIdTextBox;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.Label StudentNameLabel;
		protected System.Web.UI.WebControls.Label MinCreditsLabel;
		protected System.Web.UI.WebControls.Label DegreeCreditsEarnedLabel;
		protected System.Web.UI.WebControls.Label CourseNameLabel;
		protected System.Web.UI.WebControls.Label CourseCreditsLabel;
		protected System.Web.UI.WebControls.Label BlindReviewResultLabel;
		/// <summary>
		/// Filled by the stored procedure p_xscjcx_proc in BindData; only its third result table
		/// (index 2) is read, for the credit totals.
		/// </summary>
		protected System.Data.DataSet dsXsInfo;

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs first so that every handler, including the one for Load, is
			// attached before the base class raises its events.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.dgData.ItemCreated += new DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged +=new DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.CancelCommand += new DataGridCommandEventHandler(this.dgData_CancelCommand);
			this.dgData.EditCommand +=new DataGridCommandEventHandler(this.dgData_EditCommand);
			this.dgData.UpdateCommand +=new DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand +=new DataGridCommandEventHandler (this.dgData_DeleteCommand);
			this.dgData.ItemDataBound +=new DataGridItemEventHandler (this.dgData_ItemDataBound);
			this.cmdQuery.ServerClick +=new ImageClickEventHandler (this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Only the first request binds here; postbacks are rebuilt by the event handlers,
			// which call BindData themselves.
			if ( !Page.IsPostBack)
			{
                // Restores the last queried student ID from session, so returning to the page
                // shows that student's records again.
                if (ts.IsNull(Session["zyxwscjxg_xh"],"").ToString() != "")
                    StudentIdTextBox.Text = Session["zyxwscjxg_xh"].ToString();
				BindData();
			}
		}

		#region 绑定数据

		/// <summary>
		/// Rebuilds the whole page state from the current student ID text: the score grid, the row
		/// count, the earned-credit labels, the programme minimums and the blind-review label.
		/// Every save, delete, page change and sort calls it, so it must stay safe to run
		/// repeatedly.
		/// </summary>
		private void BindData()
		{
			//查询成绩结果
			SqlParameter[] scoreParameters = new SqlParameter[] { new SqlParameter("@xh", StudentIdTextBox.Text) };
			DataView dv = GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text ,BuildSQL(false), scoreParameters).Tables[0].DefaultView ;
			lblNum.Text = "(共:" + dv.Table.Rows.Count.ToString() + "条)";
			
			// The page index comes from session and defaults to 0; it is applied before binding so
			// the grid opens on the page the user last viewed.
			dgData.CurrentPageIndex =int.Parse(ts.IsNull(Session["page"],"0").ToString());//返回 的gird 保持 页的记录
			// An empty sort expression keeps the order from the SQL (xwk descending, then kcbh).
			dv.Sort = ts.IsNull(Session["zyxwscjcxkcbhsort"],"").ToString();
             
			dgData.PageSize =int.Parse(sPageSize);
			dgData.DataSource = dv;
			// If the stored page index is past the last page, DataBind throws and the catch binds
			// the last page instead. Example: 21 rows at page size 10 give pages 0 to 2; after
			// deleting the only row on page 2, 20 rows give pages 0 to 1, so index 2 fails and the
			// grid falls back to page 1.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}
            

            //根据学号查询其相关信息
            SqlParameter[] parameters = new SqlParameter[1];
            parameters[0] = new SqlParameter("@xh", SqlDbType.NVarChar);
            parameters[0].Value = StudentIdTextBox.Text;
            dsXsInfo =GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.StoredProcedure, "p_xscjcx_proc", parameters);
            // The procedure must return at least three tables; when the third has no row the
            // credit labels keep their previous text.
            if(dsXsInfo.Tables[2].Rows.Count > 0)
            {
                DegreeCreditsEarnedLabel.Text = "已修总学分：<font color=red>" + dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString() + "</font>";
                CourseCreditsLabel.Text = "学位课学分：<font color=red>" + dsXsInfo.Tables[2].Rows[0]["yxxwxf"].ToString() + "</font> 非学位课学分：<font color=red>" + dsXsInfo.Tables[2].Rows[0]["yxfxwxf"].ToString() + "</font>";

            }
            // These four values from xj for the same student together select the matching row in
            // py_pyfa_m below.
            string strZydm = ts.IsNull(SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select zydm from xj where xh=@xh", new SqlParameter[] { new SqlParameter("@xh", StudentIdTextBox.Text) }), "").ToString() ;
            string strXsfl = ts.IsNull(SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select xsfl from xj where xh=@xh", new SqlParameter[] { new SqlParameter("@xh", StudentIdTextBox.Text) }), "").ToString() ;
            string strNd = ts.IsNull(SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select nj from xj where xh=@xh", new SqlParameter[] { new SqlParameter("@xh", StudentIdTextBox.Text) }), "").ToString() ;
            string strYxsh = ts.IsNull(SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select yxsh from xj where xh=@xh", new SqlParameter[] { new SqlParameter("@xh", StudentIdTextBox.Text) }), "").ToString() ;
            string strSql = "select * from py_pyfa_m where zydm=@zydm and xsfl=@xsfl and nd=@nd and yxsh=@yxsh";
            SqlParameter[] pyfaParameters = new SqlParameter[] {
                new SqlParameter("@zydm", strZydm),
                new SqlParameter("@xsfl", strXsfl),
                new SqlParameter("@nd", strNd),
                new SqlParameter("@yxsh", strYxsh) };
            DataTable dtPyfaInfo = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text , strSql, pyfaParameters ).Tables[0] ;
            // With no matching py_pyfa_m row the minimum-credit label is left unchanged.
            if (dtPyfaInfo.Rows.Count > 0)
            {
                MinCreditsLabel.Text =  " 专业最低要求(学位分:<font color=red>" + dtPyfaInfo.Rows[0]["xwxf"].ToString() + "</font> 总学分:<font color=red>" + dtPyfaInfo.Rows[0]["zxf"].ToString() + "</font>)";
            }

            DataTable dtMsxsxx = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select * from db_msxsxx where xh=@xh", new SqlParameter[] { new SqlParameter("@xh", StudentIdTextBox.Text.Trim()) }).Tables[0];
            if (dtMsxsxx.Rows.Count > 0)
            {
                BlindReviewResultLabel.Visible = true;
                // Only the first db_msxsxx row is checked: a non-empty msrq means the result has
                // returned; an empty or null msrq means it has not.
                if( ts.IsNull(dtMsxsxx.Rows[0]["msrq"],"").ToString() != "")
                    BlindReviewResultLabel.Text = "盲审结果己返回";
                else
                    BlindReviewResultLabel.Text = "盲审结果未返回";
            }
            else
                BlindReviewResultLabel.Visible = false;
		}

		#endregion

		public string  BuildSQL(bool print)
		{
            string strSql = " select a.id,a.xh,a.kcbh,b.kcmc,case when cj<60 then 0 else a.kcxf end kcxf,a.gghcj,a.xwk,";
            strSql += "case a.xwk when '1' then'是' when '0' then '否' end xwk1,a.xxxq,c.xm,";
            strSql += "case when a.kslx='3' and (select sj from py_kc where kcbh=a.kcbh)='0' then '免修' when (select sj from py_kc where kcbh=a.kcbh)='1' then (select mc from cjlrfs where lrcj=a.cj) when (select sj from py_kc where kcbh=a.kcbh)='0' and kslx<>'3' then  convert(varchar,convert(int,round(a.cj,0))) end cj,a.bz,d.cjsx,a.kslx cjsxm,";
            strSql += "a.kslx from py_cj a left join py_kc b on a.kcbh=b.kcbh";
            // "where 1=1" lets each following condition start with " and".
            strSql += " left join xj c on a.xh=c.xh left join dm_cjsx d on a.kslx=d.cjsxm where 1=1";
            strSql = strSql + " and a.xh=@xh";
            // Only students whose xsfl starts with '2' or '3' are listed.
            strSql += " and (c.xsfl like '2%' or c.xsfl like '3%')";
            strSql += " order by a .xwk desc,a.kcbh";
            return strSql;
		}

		#region 事件处理
 		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// A new query starts again at the first grid page.
			Session["page"] = 0 ;
			// Saved so Page_Load, the delete handler and later visits use the same student ID.
			Session["zyxwscjxg_xh"]= StudentIdTextBox.Text;
			// The name label is set only here, not in BindData.
			StudentNameLabel.Text =ts.IsNull( SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),CommandType.Text,"select xm from xj where xh=@xh", new SqlParameter[] { new SqlParameter("@xh", StudentIdTextBox.Text) }),"").ToString();
            BindData();
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// The script reloads the page by plain URL, which drops posted form state; the session
			// values remain, so Page_Load restores the saved student ID.
			Response .Write ("<script>location.href='" + Request.CurrentExecutionFilePath +"'</script>");
		}

		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// Header, footer and pager items have an index of -1, so only data rows get the hover
			// colours.
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}

			LinkButton btnDelete=(LinkButton)e.Item.FindControl("LinkButton1");   //用于删除确认
			if (btnDelete != null)
			{
				// If the user cancels the confirm box, false is returned and the delete postback
				// does not happen.
				btnDelete.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
			}

         
		}


		//排序功能
		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
            // Clicking the same column toggles direction: first click stores "kcbh", second stores
            // "kcbh desc", and a third click sees "kcbh desc" differ from "kcbh" and stores
            // ascending again.
            if (ts.IsNull(Session["zyxwscjcxkcbhsort"], "").ToString() == e.SortExpression)
				Session["zyxwscjcxkcbhsort"] = e.SortExpression + " desc";				
			else
				Session["zyxwscjcxkcbhsort"] = e.SortExpression;

            BindData();
			
		}

		//编辑
		private void dgData_EditCommand(object source, DataGridCommandEventArgs e)
		{
			Label lblkcbh =(Label)e.Item.FindControl("lblkcbh");
			string strSj ="";
			// The course's sj flag is read before rebinding, while the clicked row's label is
			// still available; it decides between dropdown and text-box score entry.
			if (lblkcbh != null)
				strSj = ts.IsNull(SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),CommandType.Text ,"select sj from py_kc where kcbh=@kcbh", new SqlParameter[] { new SqlParameter("@kcbh", lblkcbh.Text) }),"").ToString() ;

			int eindex = e.Item.ItemIndex;
			dgData.EditItemIndex = eindex;
			// Binding after setting EditItemIndex creates the edit template controls, so the loop
			// below can find them; drocjsx is already filled by ItemDataBound at this point.
			BindData();
			// Rows without a given control get null from FindControl and are skipped by the null
			// checks.
			foreach(DataGridItem myItem in dgData.Items)
			{
				DropDownList droxwk1=(DropDownList)myItem.FindControl("droxwk1");   //学位课
                DropDownList droxxxq=(DropDownList)myItem.FindControl("droxxxq");   //选修学期
				DropDownList droxxxq1=(DropDownList)myItem.FindControl("droxxxq1"); //选修学期副本
                Label lblxwk1 = (Label)myItem.FindControl("lblxwk1");       //隐藏学位课
				Label lblxxxq1=(Label)myItem.FindControl("lblxxxq1");       //隐藏选修学期
				DropDownList drocjsx=(DropDownList)myItem.FindControl("drocjsx");
				Label lblcjsx1=(Label)myItem.FindControl("lblcjsx1");
				DropDownList drpCJ=(DropDownList)myItem.FindControl("drpCJ");       //成绩录入方式
				DropDownList drpCJ1=(DropDownList)myItem.FindControl("drpCJ1");     //成绩录入方式副本

				TextBox txtycj=(TextBox)myItem.FindControl("txtycj");            //原成绩
				TextBox txtcj=(TextBox)myItem.FindControl("txtcj");              //文本成绩

				if( strSj == "1")
				{
					if (drpCJ!= null && txtycj != null)
					{
						// Both lists get the same cjlrfs entries; drpCJ takes the new choice and
						// drpCJ1 keeps the original for the change log.
						drpCJ.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text ,"select mc,lrcj from cjlrfs");
						drpCJ.DataTextField ="mc";
						drpCJ.DataValueField ="lrcj";
						drpCJ.DataBind() ;

						//复本
						drpCJ1.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text ,"select mc,lrcj from cjlrfs");
						drpCJ1.DataTextField ="mc";
						drpCJ1.DataValueField ="lrcj";
						drpCJ1.DataBind() ;

						// Matched by text because for sj '1' courses the displayed score is the
						// cjlrfs name, not the lrcj value.
						for(int i=0;i<drpCJ.Items.Count;i++)
							if( drpCJ.Items[i].Text == txtycj.Text)
								drpCJ.Items[i].Selected =true;

						for(int i=0;i<drpCJ1.Items.Count;i++)
							if( drpCJ1.Items[i].Text == txtycj.Text)
								drpCJ1.Items[i].Selected =true;
						// The text box is hidden so that the dropdown is the only way to enter the
						// score.
						txtcj.Visible = false;
					}
				}
				else
				{
					// Percentage-score courses hide the dropdown and keep the text box.
					if (drpCJ!= null)
						drpCJ.Visible = false;
				}

				// The hidden labels hold the row's stored values; each dropdown selects the item
				// whose value equals them.
				if (droxwk1 != null && lblxwk1!=null)       //学位课
				{
					for(int i=0;i<droxwk1.Items.Count;i++)
						if( droxwk1.Items[i].Value == lblxwk1.Text)
							droxwk1.Items[i].Selected =true;
				}

				//正课
				if (droxxxq!= null && lblxxxq1!=null)
				{
					for(int i=0;i<droxxxq.Items.Count;i++)
						if( droxxxq.Items[i].Value == lblxxxq1.Text)
							droxxxq.Items[i].Selected =true;
				}

			
				//副本
				if (droxxxq1 != null && lblxxxq1 != null)
				{
					for(int i=0;i<droxxxq1.Items.Count;i++)
						if( droxxxq1.Items[i].Value == lblxxxq1.Text)
							droxxxq1.Items[i].Selected =true;
				}

					if (drocjsx!= null && lblcjsx1!=null)
				{
					for(int i=0;i<drocjsx.Items.Count;i++)
						if( drocjsx.Items[i].Value == lblcjsx1.Text)
							drocjsx.Items[i].Selected =true;
				}
			}
		}
		private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
		{
			TextBox txtcj;
			DropDownList droxwk1;
			DropDownList droxxxq;
			DropDownList droxxxq1;
			DropDownList drocjsx;
			Label lblid;
			Label lblkcbh;
			Label lblxh;
			DropDownList drpCJ;            //成绩录入方式
			DropDownList drpCJ1;            //成绩录入方式
			TextBox txtycj;                 //原成绩录入
			TextBox txtbz;
			// Both branches find the same controls except the degree-course list, which is
			// "droxwk1" in edit mode and "droxwk" otherwise.
			if(dgData.EditItemIndex >= 0)
			{       
				// Commands from items outside the grid's current item range are ignored.
				if(e.Item.ItemIndex <0 || e.Item.ItemIndex >=dgData.Items.Count)
					return;
					
				txtcj =(TextBox)e.Item.FindControl("txtcj");
				drpCJ =(DropDownList)e.Item.FindControl("drpCJ");
				drpCJ1 =(DropDownList)e.Item.FindControl("drpCJ1");
				droxwk1 =(DropDownList)e.Item.FindControl("droxwk1");
				droxxxq  =(DropDownList)e.Item.FindControl("droxxxq");
				droxxxq1  =(DropDownList)e.Item.FindControl("droxxxq1");
				lblid =(Label)e.Item.FindControl("lblid");
				lblkcbh =(Label)e.Item.FindControl("lblkcbh");
				txtycj =(TextBox)e.Item.FindControl("txtycj");
				txtbz =(TextBox)e.Item.FindControl("txtbz");
				drocjsx =(DropDownList)e.Item.FindControl("drocjsx");
				lblxh=(Label)e.Item.FindControl("lblxh");
			}
			else
			{
				txtcj =(TextBox)e.Item.FindControl("txtcj");
				drpCJ =(DropDownList)e.Item.FindControl("drpCJ");
				drpCJ1 =(DropDownList)e.Item.FindControl("drpCJ1");
				droxwk1 =(DropDownList)e.Item.FindControl("droxwk");
				droxxxq  =(DropDownList)e.Item.FindControl("droxxxq");
				droxxxq1  =(DropDownList)e.Item.FindControl("droxxxq1");
				lblid =(Label)e.Item.FindControl("lblid");
				lblkcbh =(Label)e.Item.FindControl("lblkcbh");
				txtycj =(TextBox)e.Item.FindControl("txtycj");
				txtbz =(TextBox)e.Item.FindControl("txtbz");
				drocjsx =(DropDownList)e.Item.FindControl("drocjsx");
				lblxh=(Label)e.Item.FindControl("lblxh");
			}

			//判断修改的项是否可为空!
			if( txtcj.Text == "" )
				PageCtrl.ShowMessage(this,"修改成绩不可为空!");
			else
			{
				try
				{
					if(dgData.EditItemIndex >= 0)
					{
						// The transaction is opened before validation, so each exit inside the
						// inner try either rolls back or commits, and finally always closes the
						// connection.
						SqlConnection conn =new SqlConnection (DbConfig.GetSetting());
						conn.Open();
						SqlTransaction trans =conn.BeginTransaction();

						// This lookup runs on its own connection, outside the transaction.
						string strSj =ts.IsNull(SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting() , CommandType.Text ,"select sj from py_kc where kcbh=@kcbh", new SqlParameter[] { new SqlParameter("@kcbh", lblkcbh.Text) }),"").ToString() ;

						string strCj = "";      //成绩
						string strYcj = "";        //原成绩


						try
						{
							string strKcxf;
						
							//判断分数是否正确(百分制)
							if(strSj != "1")
							{
								//如果是百分制，要添加学分，不及格的学分为0
								if ((!CtypeInt( txtcj.Text)) || decimal.Parse(txtcj.Text) < 0 || decimal.Parse(txtcj.Text) > 100 )
								{
									txtcj.BackColor = Color.YellowGreen;
									trans.Rollback();
									PageCtrl.ShowMessage(this,"成绩必须在0到100之间!");
									return;
								}

								// Failing scores above 0 are highlighted red; a score of exactly 0
								// stays white.
								if (decimal.Parse(txtcj.Text) < 60 && decimal.Parse(txtcj.Text) > 0)
									txtcj.BackColor = Color.Red;
								else
									txtcj.BackColor = Color.White ;

                                // A score below 60 earns no credit. Otherwise the credit stored on
                                // the student's existing record is kept, and a stored 0 falls back
                                // to the course's credit in py_kc. Example: a record saved at 55
                                // holds credit 0; re-entered as 75, py_cj gives "0", so the py_kc
                                // credit is used.
                                if (decimal.Parse(txtcj.Text) < 60)
                                    strKcxf = "0";  //等于0
                                else
                                {
                                    strKcxf = ts.IsNull(SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting() , CommandType.Text ,"select top 1 kcxf from py_cj where kcbh=@kcbh and xh=@xh", new SqlParameter[] { new SqlParameter("@kcbh", lblkcbh.Text), new SqlParameter("@xh", StudentIdTextBox.Text) }),"").ToString() ;
                                    if (strKcxf == "0") //学分为0时从课程表取课程学分
                                        strKcxf = ts.IsNull(SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting() , CommandType.Text ,"select  kcxf from py_kc where kcbh=@kcbh ", new SqlParameter[] { new SqlParameter("@kcbh", lblkcbh.Text) }),"").ToString() ;
                                }

                                strCj = txtcj.Text;
                                // The original score text is kept for the change log's old-value
                                // column.
                                strYcj = txtycj.Text;

							}
							else
							{
                                // Dropdown-score courses skip the 0 to 100 check and the below-60
                                // rule; the credit is taken the same way as for a passing score.
                                strKcxf = ts.IsNull(SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting() , CommandType.Text ,"select top 1 kcxf from py_cj where kcbh=@kcbh and xh=@xh", new SqlParameter[] { new SqlParameter("@kcbh", lblkcbh.Text), new SqlParameter("@xh", StudentIdTextBox.Text) }),"").ToString() ;
                                if (strKcxf == "0") //学分为0时从课程表取课程学分
                                        strKcxf = ts.IsNull(SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting() , CommandType.Text ,"select  kcxf from py_kc where kcbh=@kcbh ", new SqlParameter[] { new SqlParameter("@kcbh", lblkcbh.Text) }),"").ToString() ;
                                strCj = drpCJ.SelectedValue;															
								// drpCJ1 was preselected to the original score at edit time, so
								// its value is the old score.
								strYcj = drpCJ1.SelectedValue;
							}


							string strSql;


                            // Only the row with this id is updated; cj, xwk, kcxf, xxxq, kslx and
                            // bz are all overwritten.
                            strSql = "update py_cj set cj=@cj,xwk=@xwk,kcxf=@kcxf,xxxq=@xxxq,kslx=@kslx,bz=@bz where id=@id";
                            SqlParameter[] updateParameters = new SqlParameter[] {
                                new SqlParameter("@cj", strCj),
                                new SqlParameter("@xwk", droxwk1.SelectedValue),
                                new SqlParameter("@kcxf", strKcxf),
                                new SqlParameter("@xxxq", droxxxq.SelectedValue),
                                new SqlParameter("@kslx", drocjsx.SelectedValue),
                                new SqlParameter("@bz", txtbz.Text),
                                new SqlParameter("@id", lblid.Text) };
							SqlData.ExecuteNonQuery(trans , CommandType.Text ,strSql, updateParameters);

							//在记录一条成绩修改记录
							//更新成绩记录表
							strSql = " insert into py_cj_xgjl(xh,xqbh,kcbh,cj1,cj2,xgr,xgrq)" + 
								"values(@xh,@xqbh,@kcbh,@cj1,@cj2,@xgr,@xgrq)";
                            SqlParameter[] logParameters = new SqlParameter[] {
                                new SqlParameter("@xh", lblxh.Text),
                                new SqlParameter("@xqbh", droxxxq.SelectedValue),
                                new SqlParameter("@kcbh", lblkcbh.Text),
                                new SqlParameter("@cj1", strYcj),
                                new SqlParameter("@cj2", strCj),
                                new SqlParameter("@xgr", ts.IsNull(Session["Gmis_LoginUserName"],"").ToString()),
                                new SqlParameter("@xgrq", DateTime.Now.ToString("yyyy-MM-dd")) };

							SqlData.ExecuteNonQuery(trans , CommandType.Text ,strSql, logParameters);			
							// Commit happens only after both the update and the log insert
							// succeed, so neither is kept without the other.
							trans.Commit();
							BindData();
						}
						catch
						{
							// Any failure in the update or log insert undoes both.
							trans.Rollback();
							PageCtrl.ShowMessage(this,"修改出错！");
						}
						finally
						{
							conn.Close();
						}
					}
				}
				catch(Exception ex)
				{
					// Reached by failures before the inner try, such as opening the connection or
					// reading sj.
					PageCtrl.ShowMessage(this,ex.Message);
					return;
				}
				// After a save attempt, including one rolled back by the inner catch, the row
				// leaves edit mode. Only an out-of-range score or an exception reaching the
				// outer catch returns early and keeps the row open for editing.
				dgData.EditItemIndex = -1;
				BindData();
			}
		}

		private void dgData_CancelCommand(object source, DataGridCommandEventArgs e)
		{
			// Leaves edit mode without saving anything.
			dgData.EditItemIndex = -1;
			BindData();
		}

		//删除
		private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
		{
			Label lblid =(Label)e.Item.FindControl("lblid");

			string strSql;
			Label lblxh =(Label)e.Item.FindControl("lblxh");
			Label lblxxxq =(Label)e.Item.FindControl("lblxxxq");
			Label lblkcbh =(Label)e.Item.FindControl("lblkcbh");

			//所删除的
			strSql = " delete py_cj_temp where xh=@xh and kcbh=@kcbh and xxxq=@xxxq"
				+ @" insert into py_cj_temp(xh,termcode,xxxq,kcbh,bjid,cj,kcxf,cjsx,kslx,xklx,gghcj,xwbj,bz,xwk)";
			strSql = strSql + "select xh,termcode,xxxq,kcbh,bjid,cj,kcxf,cjsx,kslx,xklx,gghcj,xwbj,bz,xwk from py_cj where id=@id";
			SqlParameter[] tempParameters = new SqlParameter[] {
				new SqlParameter("@xh", ts.IsNull(Session["zyxwscjxg_xh"],"").ToString()),
				new SqlParameter("@kcbh", lblkcbh.Text),
				new SqlParameter("@xxxq", lblxxxq.Text),
				new SqlParameter("@id", lblid.Text) };
			// The copy is made before the py_cj delete below so the row still exists to be copied.
			SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting() , CommandType.Text ,strSql, tempParameters);

			strSql = "delete from py_cj where id=@id";

			SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting() , CommandType.Text ,strSql, new SqlParameter[] { new SqlParameter("@id", lblid.Text) });
			// If the delete emptied the last grid page, BindData's catch moves to the previous
			// page.
			BindData();
		}

		//换页
		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// Stored in session because BindData reads the page index only from there.
			Session["page"] = e.NewPageIndex;
			BindData();
		}


		#endregion

		#region 其他方法

		//效验成绩录入是否为数字
		public bool CtypeInt(string s)
		{
			decimal m=new decimal(0);
			try
			{
				m = decimal.Parse(s);
				return true;
			}
			catch
			{
				return false;
			}
		}



		#endregion

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
            // An ID must be entered, and xj must return a non-empty name for it, before leaving
            // for the add page; otherwise an alert is written and the user stays here.
            if (ts.IsNull(this.StudentIdTextBox.Text, "").ToString() == "")
            {
                Response.Write("<script>alert('请输入学号!');</script>");
                return;
            }

            if (ts.IsNull(SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select xm from xj where xh=@xh", new SqlParameter[] { new SqlParameter("@xh", StudentIdTextBox.Text) }), "").ToString() == "")
            {
                Response.Write("<script>alert('没有该学生信息!,请联系管理员!');</script>");
                return;
            }
            // The exit value in the query string is passed to the add page.
            Response.Redirect("xscjxgadd.aspx?exit=zyxws");
        }

        private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
        {   
           
            // Runs for every item during each DataBind, so each item that has the list triggers
            // one dm_cjsx query; items without it get null and are skipped.
            DropDownList drocjsx = (DropDownList)e.Item.FindControl("drocjsx");

            if (drocjsx != null)
            {
                drocjsx.DataSource = SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select * from dm_cjsx");

                drocjsx.DataTextField = "cjsx";
                drocjsx.DataValueField = "cjsxm";
                drocjsx.DataBind();
            }
        }

    }
}
