/*
 * Lists score rows from py_cj for one course code, joined with py_kc, xj and dm_cjsx, in a
 * DataGrid paged by both its own index and an AspNetPager, and lets a row be edited or deleted.
 * The course code lives in Session["xscjxg_kcbh"], the 1-based page in
 * Session["zyxws_cjcx_kcbhpage"] and the DataView sort in Session["zyxws_cjcx_kcbhsort"]. These
 * values outlive postbacks and redirects. The query button and the term drop-down store the code
 * and rebuild the class list. Every handler ends with BindData, which re-runs BuildSQL against the
 * database.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using Gmis;
using GmisData;
using Nsoft.Common;
namespace Gmis.Grades
{
    public class CourseScoreQuery : PageBase
    {
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.TextBox CourseCodeBox;
		protected System.Web.UI.WebControls.DropDownList TermDropDown;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DropDownList ClassDropDown;
		protected System.Web.UI.WebControls.Label CourseNameLabel;
		protected Wuqi.Webdiyer.AspNetPager pager;

		#region Web 窗体设计器生成的代码

		/// <summary>
		/// InitializeComponent runs before base.OnInit, so every handler, Page_Load included, is
		/// attached before the page raises Load.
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
            this.TermDropDown.SelectedIndexChanged += new System.EventHandler(this.TermDropDown_SelectedIndexChanged);
            this.ClassDropDown.SelectedIndexChanged+=new EventHandler(ClassDropDown_SelectedIndexChanged);
			this.cmdRefresh.Click+=new EventHandler(cmdRefresh_Click);
			this.dgData.ItemCreated+=new System.Web.UI.WebControls.DataGridItemEventHandler(dgData_ItemCreated);
			this.dgData.PageIndexChanged+=new System.Web.UI.WebControls.DataGridPageChangedEventHandler(dgData_PageIndexChanged);
			this.dgData.CancelCommand+=new DataGridCommandEventHandler(dgData_CancelCommand);
			this.dgData.EditCommand+=new DataGridCommandEventHandler(dgData_EditCommand);
			this.dgData.UpdateCommand+=new DataGridCommandEventHandler(dgData_UpdateCommand);
			this.dgData.DeleteCommand+=new DataGridCommandEventHandler(dgData_DeleteCommand);
            this.dgData.ItemDataBound+=new DataGridItemEventHandler(dgData_ItemDataBound);
			this.cmdQuery.ServerClick+=new System.Web.UI.ImageClickEventHandler(cmdQuery_ServerClick);
			this.pager.PageChanged +=new Wuqi.Webdiyer.PageChangedEventHandler(pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// On the first request the course code is restored from session. BindDrop must run before
		/// BindData because BuildSQL reads TermDropDown.SelectedValue. ClassDropDown still has no
		/// items at that point, so its SelectedIndex is -1 and no class filter is added.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack)
			{
				if (ts.IsNull(Session["xscjxg_kcbh"],"").ToString()!="")
				{
					this.CourseCodeBox.Text=Session["xscjxg_kcbh"].ToString();
				}
				BindDrop();
				BindData();
			}
		}

		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted SQL literal, and turns
		/// null into an empty string; for example O'Neil becomes O''Neil.
		/// </summary>
		private static string SqlText(object value)
		{
			return value==null ? "" : value.ToString().Replace("'","''");
		}

		private void BindDrop()
		{
			// Terms are sorted by termcode descending, so after binding the first item, with the
			// highest code, is the selected term.
			TermDropDown.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select termCode,termName from py_tabterm order by termcode desc").Tables[0].DefaultView;
			TermDropDown.DataTextField="termName";
			TermDropDown.DataValueField="termCode";
			TermDropDown.DataBind();
		}
		private void BindData()
		{
			// The whole result set is loaded into one DataView; paging and sorting are then done
			// in memory by the grid and the view.
			DataView dataView=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL(false)).Tables[0].DefaultView;
			// The count covers every row the query returned, not just the visible page.
			lblNum.Text="(共:"+dataView.Table.Rows.Count+"人)";

			pager.PageSize= 15;
			pager.RecordCount  = dataView.Count ;
			// The session stores a 1-based page number, which defaults to 1; the pager takes it
			// unchanged.
			pager.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["zyxws_cjcx_kcbhpage"],"1").ToString());


			pager.CustomInfoText   = "记录总数：<font color='blue'><b>"+pager.RecordCount+"</b></font>";
			pager.CustomInfoText   = pager.CustomInfoText +" 总页数：<font color='blue'><b>"+pager.PageCount+"</b></font>";
			pager.CustomInfoText   = pager.CustomInfoText +" 当前页：<font color='red'><b>"+pager.CurrentPageIndex+"</b></font>";
			pager.CustomInfoText   = pager.CustomInfoText +" 每页：<font color='blue'><b>"+pager.PageSize+"</b></font>条记录"; 
			
			// The DataGrid index is 0-based, so session page 3 gives pager page 3 and grid index
			// 2.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["zyxws_cjcx_kcbhpage"],"1").ToString())-1;
						
			// An empty sort keeps the query's order by a.xh.
			dataView.Sort=ts.IsNull(Session["zyxws_cjcx_kcbhsort"],"").ToString();
			
			// The course name comes from the text box, while the row query filters on the session
			// copy of the code.
			this.CourseNameLabel.Text=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select kcmc from py_kc where kcbh='"+SqlText(CourseCodeBox.Text)+"'"),"").ToString();
			dgData.DataSource=dataView;
			// DataBind throws when CurrentPageIndex is past the last page, which can happen after
			// a delete or a narrower filter. The retry binds again on the grid's last page.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}

		/// <summary>
		/// The cj column is chosen per row. It gives a fixed label when kslx is '3' and the
		/// course's sj is '0', and the cjlrfs name matching cj when sj is '1'. Otherwise it gives
		/// cj rounded to a whole number as text, so 84.6 becomes '85'. The xwk values '1' and '0'
		/// are mapped to labels in xwk1, and kslx is returned again as cjsxm.
		/// </summary>
		public string BuildSQL(bool print)
		{
			string strSQL=@" select a.id,a.xh,c.xm,a.kcxf,case when a.kslx='3' and (select sj from py_kc where kcbh=a.kcbh)='0' then '免修' ";
			strSQL=strSQL+"when (select sj from py_kc where kcbh=a.kcbh)='1' then (select mc from cjlrfs where lrcj=a.cj)"+
				          " when (select sj from py_kc where kcbh=a.kcbh)='0' and kslx<>'3' then  convert(varchar,convert(int,round(a.cj,0))) end cj,a.gghcj,a.xwk,case a.xwk when '1' then'是' when '0' then '否' end xwk1,a.xxxq,a.bz,d.cjsx,a.kslx cjsxm"+
				          " from py_cj a left join py_kc b on a.kcbh=b.kcbh";
			strSQL=strSQL+" left join xj c on a.xh=c.xh left join dm_cjsx d on a.kslx=d.cjsxm where 1=1";
			// The course filter reads the session, so text typed into the box has no effect until
			// the query button or a term change stores it.
			strSQL=strSQL + " and a.kcbh='"+SqlText(ts.IsNull(Session["xscjxg_kcbh"],""))+"'";
			if (TermDropDown.SelectedValue!="") 
				strSQL=strSQL+" and termcode='"+SqlText(TermDropDown.SelectedValue)+"'";
			// Once the class list has items, a class is always selected, so the rows are limited
			// to that class id.
			if (ClassDropDown.SelectedIndex>-1)
			{
				strSQL=strSQL+" and bjid='"+SqlText(ClassDropDown.SelectedValue)+"'";
			}
			if (!print)
			{
				strSQL=strSQL+" and c.xsfl like '2%'";
			}
			else
				strSQL=strSQL+" and c.xsfl like '2%'";
		
  
			// The order by is fixed here; any user sort is applied later on the DataView.
			return strSQL+" order by a.xh";
		}

		/// <summary>
		/// A blank code writes an alert script and stops, leaving session and grid unchanged. The
		/// code is stored untrimmed, while the class lookup uses the trimmed text.
		/// </summary>
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (this.CourseCodeBox.Text.Trim()=="")
			{
				Response.Write("<script>alert('课程编号不可为空!');</script>");
				return;
			}
			Session["xscjxg_kcbh"]=this.CourseCodeBox.Text;
			
			// Each class option shows the course code and the class name, and its value is the
			// py_kkbj id that BuildSQL matches against bjid.
			ClassDropDown.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select kcbh+' '+bjmc as bjmc,[id] as bjid from py_kkbj where termcode='"+SqlText(TermDropDown.SelectedValue)+"' and kcbh='"+SqlText(CourseCodeBox.Text.Trim())+"'");
			ClassDropDown.DataTextField="bjmc";
			ClassDropDown.DataValueField="bjid";
			ClassDropDown.DataBind();
			
			BindData();
		}

		private void cmdRefresh_Click(object sender, EventArgs e)
		{
			// The browser reloads the bare page path, dropping view state but not session.
			// Page_Load then restores the course code and the stored page.
			this.Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		}

		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// Only data rows have ItemIndex 0 or higher; header, footer and pager items have -1
			// and get no hover colours.
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			//当删除时发出提示客户端提示对象
			LinkButton LinkButton1=(LinkButton)e.Item.FindControl("LinkButton1");
			// Any item that has LinkButton1 asks the browser to confirm before the delete
			// postback.
			if (LinkButton1!=null)
				LinkButton1.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");

		}

		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			if (ts.IsNull(Session["zyxws_cjcx_kcbhsort"],"").ToString()==e.SortExpression)
				Session["zyxws_cjcx_kcbhsort"]=e.SortExpression+" desc";
			else
				Session["zyxws_cjcx_kcbhsort"]=e.SortExpression;
			
			BindData();
		}

		/// <summary>
		/// The sj flag is read for the course in the text box. Setting EditItemIndex and rebinding
		/// builds the edit template, and ItemDataBound fills drocjsx during that bind. The loop
		/// then finds the edit controls only in the edited row; in other rows they are null and are
		/// skipped.
		/// </summary>
		private void dgData_EditCommand(object source, DataGridCommandEventArgs e)
		{
			string strSj=SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select sj from py_kc where kcbh='"+SqlText(CourseCodeBox.Text.Trim())+"'").ToString();
			dgData.EditItemIndex = e.Item.ItemIndex;
			BindData();

			foreach(DataGridItem di in dgData.Items)
			{
				DropDownList droxwk1=(DropDownList)di.FindControl("droxwk1");
				DropDownList droxxxq=(DropDownList)di.FindControl("droxxxq");
				Label lblxwk1=(Label)di.FindControl("lblxwk1");
				Label lblxxxq1=(Label)di.FindControl("lblxxxq1");
				DropDownList drocjsx=(DropDownList)di.FindControl("drocjsx");
				Label lblcjsx1=(Label)di.FindControl("lblcjsx1");
				DropDownList drpCJ=(DropDownList)di.FindControl("drpCJ");
				DropDownList drpCJ1=(DropDownList)di.FindControl("drpCJ1");
				TextBox txtycj=(TextBox)di.FindControl("txtycj");
				TextBox txtcj=(TextBox)di.FindControl("txtcj");
				// When sj is '1', both score lists are filled from cjlrfs and the item whose text
				// equals txtycj is selected. The free-text box is hidden. For any other sj value
				// the list is hidden.
				if (strSj=="1")
				{
					if (drpCJ!=null && txtycj!=null)
					{
						drpCJ.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select mc,lrcj from cjlrfs");
						drpCJ.DataTextField="mc";
						drpCJ.DataValueField="lrcj";
						drpCJ.DataBind();

						drpCJ1.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select mc,lrcj from cjlrfs");
						drpCJ1.DataTextField="mc";
						drpCJ1.DataValueField="lrcj";
						drpCJ1.DataBind();
						for (int i=0;i<drpCJ.Items.Count;i++)
						{
							if (drpCJ.Items[i].Text==txtycj.Text)
								drpCJ.Items[i].Selected=true;
						}
						for (int i=0;i<drpCJ1.Items.Count;i++)
						{
							if (drpCJ1.Items[i].Text==txtycj.Text)
								drpCJ1.Items[i].Selected=true;
						}

						txtcj.Visible=false;
					}
				}
				else
				{
					if (drpCJ!=null)
						drpCJ.Visible=false;
				}
			
				// The value drop-downs are preselected by matching their item values to the
				// current text of the hidden labels.
				if (droxwk1!=null && lblxwk1!=null)
				{
					for (int i=0;i<droxwk1.Items.Count;i++)
					{
						if (droxwk1.Items[i].Value==lblxwk1.Text)
							droxwk1.Items[i].Selected=true;
					}
				}
				if (droxxxq!=null && lblxxxq1!=null)
				{
					for (int i=0;i<droxxxq.Items.Count;i++)
					{
						if (droxxxq.Items[i].Value==lblxxxq1.Text)
							droxxxq.Items[i].Selected=true;
					}
				}
				if (drocjsx!=null && lblcjsx1!=null)
				{
					for (int i=0;i<drocjsx.Items.Count;i++)
					{
						if (drocjsx.Items[i].Value==lblcjsx1.Text)
							drocjsx.Items[i].Selected=true;
					}
				}
			}		
		}
		/// <summary>
		/// Outside edit mode the xwk list is looked up under a different control id. In that mode
		/// the found controls only reach the empty-score check, because the update below runs only
		/// while a row is being edited.
		/// </summary>
		private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
		{
			TextBox txtcj,txtggcj,txtycj,txtbz;
			DropDownList droxwk1,droxxxq,drocjsx,drpCJ,drpCJ1;
			Label lblid,lblxh;
			if(dgData.EditItemIndex >= 0)
			{  //修改条件下验证重新更新值
				// 确定集合索引是否保持在可接受的范围内
				if ((e.Item.ItemIndex < 0) || 
					(e.Item.ItemIndex >= dgData.Items.Count))
					return;
				txtcj=(TextBox)e.Item.FindControl("txtcj");
				drpCJ=(DropDownList)e.Item.FindControl("drpCJ");
				drpCJ1=(DropDownList)e.Item.FindControl("drpCJ1");
				txtggcj=(TextBox)e.Item.FindControl("txtggcj");
				droxwk1=(DropDownList)e.Item.FindControl("droxwk1");
				droxxxq=(DropDownList)e.Item.FindControl("droxxxq");
				lblid=(Label)e.Item.FindControl("lblid");
				lblxh=(Label)e.Item.FindControl("lblxh");
				txtycj=(TextBox)e.Item.FindControl("txtycj");
				txtbz=(TextBox)e.Item.FindControl("txtbz");
				drocjsx=(DropDownList)e.Item.FindControl("drocjsx");
			}
			else
			{
				txtcj=(TextBox)e.Item.FindControl("txtcj");
				drpCJ=(DropDownList)e.Item.FindControl("drpCJ");
				drpCJ1=(DropDownList)e.Item.FindControl("drpCJ1");
				txtggcj=(TextBox)e.Item.FindControl("txtggcj");
				droxwk1=(DropDownList)e.Item.FindControl("droxwk");
				droxxxq=(DropDownList)e.Item.FindControl("droxxxq");
				lblid=(Label)e.Item.FindControl("lblid");
				lblxh=(Label)e.Item.FindControl("lblxh");
				txtycj=(TextBox)e.Item.FindControl("txtycj");
				txtbz=(TextBox)e.Item.FindControl("txtbz");
				drocjsx=(DropDownList)e.Item.FindControl("drocjsx");
			}
			if (txtcj.Text=="")
			{
				PageCtrl.ShowMessage(this,"修改成绩不可为空!");
				return;
			}
			try
			{
				// The py_cj update and the py_cj_xgjl insert share one transaction, so both commit
				// or both roll back.
				if(dgData.EditItemIndex >= 0)
				{
					//更新
					SqlConnection sqlCon=new SqlConnection(DbConfig.GetSetting());
					sqlCon.Open();
					SqlTransaction sqlTran=sqlCon.BeginTransaction();
					// This lookup uses its own connection, outside the transaction.
					string strSj=SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select sj from py_kc where kcbh='"+SqlText(CourseCodeBox.Text.Trim())+"'").ToString();
					string strCj="";
					string strycj="";
					try
					{
						if (strSj!="1")
						{
							// The score must parse as a decimal from 0 to 100. On failure the
							// rollback runs and the method returns, with the finally still closing
							// the connection, so the row stays in edit mode.
							if (this.CtypeInt(txtcj.Text)==false || decimal.Parse(txtcj.Text)<0 || decimal.Parse(txtcj.Text)>100)
							{
								txtcj.BackColor=System.Drawing.Color.YellowGreen;
								sqlTran.Rollback();
								PageCtrl.ShowMessage(this,"成绩必须在0到100之间!");
								return;
							}
							// Scores above 0 and below 60 are shown in red; 0 itself is shown in
							// white.
							if (decimal.Parse(txtcj.Text)<60 && decimal.Parse(txtcj.Text)>0)
							{
								txtcj.BackColor=System.Drawing.Color.Red;
							}
							else
							{
								txtcj.BackColor=System.Drawing.Color.White;
							}
							string strkcxf="";
							// Scores below 60 store kcxf as "0"; other scores copy kcxf from py_kc
							// for the session course. For example 59.5 gives "0" and 75 gives the
							// course's kcxf.
							if (decimal.Parse(txtcj.Text)<60)
								strkcxf="0";
							else
								strkcxf=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select kcxf from py_kc where kcbh='"+SqlText(ts.IsNull(Session["xscjxg_kcbh"],""))+"'"),"").ToString();

							strCj=txtcj.Text;
							strycj=txtycj.Text;
							SqlData.ExecuteNonQuery(sqlTran,CommandType.Text,"update py_cj set cj='"+SqlText(strCj)+"',xwk='"+SqlText(droxwk1.SelectedValue)+"',kcxf='"+SqlText(strkcxf)+"',xxxq='"+SqlText(droxxxq.SelectedValue)+"',gghcj='"+SqlText(txtggcj.Text)+"',kslx='"+SqlText(drocjsx.SelectedValue)+"',bz='"+SqlText(txtbz.Text)+"' where id='"+SqlText(lblid.Text)+"'");
							
						}
						else
						{
							string strkcxf="";
							// In list mode the selected lrcj value is the score, and the same 60
							// threshold applies.
							if (decimal.Parse(drpCJ.SelectedValue)<60)
								strkcxf="0";
							else
								strkcxf=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select kcxf from py_kc where kcbh='"+SqlText(ts.IsNull(Session["xscjxg_kcbh"],""))+"'"),"").ToString();

							strCj=drpCJ.SelectedValue;
							strycj=drpCJ1.SelectedValue;
							SqlData.ExecuteNonQuery(sqlTran,CommandType.Text,"update py_cj set cj='"+SqlText(strCj)+"',xwk='"+SqlText(droxwk1.SelectedValue)+"',kcxf='"+SqlText(strkcxf)+"',xxxq='"+SqlText(droxxxq.SelectedValue)+"',gghcj='"+SqlText(txtggcj.Text)+"',kslx='"+SqlText(drocjsx.SelectedValue)+"',bz='"+SqlText(txtbz.Text)+"' where id='"+SqlText(lblid.Text)+"'");
						}
						
						// The log row records the student, the xxxq value, the course code from
						// the text box, the old and new scores, the user name from session and
						// today's date as yyyy-MM-dd.
						SqlData.ExecuteNonQuery(sqlTran,CommandType.Text,"insert into py_cj_xgjl(xh,xqbh,kcbh,cj1,cj2,xgr,xgrq)"+
							"values('"+SqlText(lblxh.Text)+"','"+SqlText(droxxxq.SelectedValue)+"','"+SqlText(CourseCodeBox.Text)+"','"+SqlText(strycj)+"','"+SqlText(strCj)+"','"+SqlText(ts.IsNull(Session["Gmis_LoginUserName"],""))+"','"+DateTime.Now.ToString("yyyy-MM-dd")+"')");

						sqlTran.Commit();
						// This bind still shows the row in edit mode; edit mode is cleared and the
						// grid rebound once this block completes.
						BindData();
					}
					catch
					{
						sqlTran.Rollback();
						PageCtrl.ShowMessage(this,"修改出错！");
					}
					finally
					{
						sqlCon.Close();
					}
				}
			}
			catch(Exception ex)
			{
				// This catches failures outside the inner try, such as opening the connection; the
				// page then stays in edit mode.
				PageCtrl.ShowMessage(this,ex.Message);
				return;
			}
			
			// 还原到非编辑模式
			dgData.EditItemIndex = -1;
			
			// 从数据库重新绑定数据
			BindData();
		}

		/// <summary>
		/// Leaves edit mode without saving and rebuilds the grid.
		/// </summary>
		private void dgData_CancelCommand(object source, DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex=-1;
			BindData();
		}

		private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
		{
			// The row is deleted at once on its own connection, with no transaction and no log
			// row. If the current page becomes empty, BindData's retry moves to the last page.
			Label lblid=(Label)e.Item.FindControl("lblid");
			string strSQL="delete from py_cj where id='"+SqlText(lblid.Text)+"'";
			
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strSQL);
			BindData();
		}

		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// The grid reports a 0-based index, so one is added to match the 1-based session page.
			this.Session["zyxws_cjcx_kcbhpage"]=e.NewPageIndex+1;
			BindData();
		}

		/// <summary>
		/// True for any string decimal.Parse accepts, fractions included, so "85.5" passes and
		/// "abc" or "" fail.
		/// </summary>
		public bool CtypeInt(string s)
		{
			decimal i=new decimal(0);
			try
			{
				i=decimal.Parse(s);
				return true;
			}
			catch
			{
				return false;
			}
		}

        private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            // Only rows whose template contains drocjsx get the dm_cjsx list. This runs during the
            // bind, before EditCommand preselects the row's current value.
            DropDownList drocjsx = (DropDownList)e.Item.FindControl("drocjsx");
            if (drocjsx != null)
            {
                drocjsx.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from dm_cjsx");
                drocjsx.DataTextField = "cjsx";
                drocjsx.DataValueField = "cjsxm";
                drocjsx.DataBind();
            }
        }

        private void ClassDropDown_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Rebinding picks up the newly selected bjid through BuildSQL.
            this.BindData();
        }

        /// <summary>
        /// Does the same work as the query button: it checks the code, stores it, and rebuilds the
        /// class list for the newly selected term before rebinding.
        /// </summary>
        private void TermDropDown_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.CourseCodeBox.Text.Trim() == "")
            {
                Response.Write("<script>alert('课程编号不可为空!');</script>");
                return;
            }
            Session["xscjxg_kcbh"] = this.CourseCodeBox.Text;
            
            ClassDropDown.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select kcbh+' '+bjmc as bjmc,[id] as bjid from py_kkbj where termcode='" + SqlText(TermDropDown.SelectedValue) + "' and kcbh='" + SqlText(CourseCodeBox.Text.Trim()) + "'");
            ClassDropDown.DataTextField = "bjmc";
            ClassDropDown.DataValueField = "bjid";
            ClassDropDown.DataBind();

            BindData();
        }

        private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            // The pager's index is stored unchanged, because the session page is 1-based like the
            // value BindData assigns back to pager.CurrentPageIndex.
            this.Session["zyxws_cjcx_kcbhpage"] = e.NewPageIndex;
            BindData();
        }
    }
}
