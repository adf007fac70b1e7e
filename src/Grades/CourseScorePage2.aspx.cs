/*
 * Lets staff list every active student of one grade year who has a given course in that year's
 * training plan, see any stored score, and rewrite or remove those scores. A query checks the
 * course code, keeps it in session and calls BindData, which runs BuildSQL and binds dgData.
 * Session also keeps the grid's page index and sort order across postbacks. As rows bind,
 * dgData_ItemDataBound fills and preselects each row's dropdowns from stored values.
 * Linkbutton2_Click later reads those same controls back to replace each student's py_cj row and
 * log the change, while the delete command first copies a row to py_cj_temp.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using System.Data.SqlClient;
using ICSharpCode.SharpZipLib.Zip;
using GmisData;


namespace Gmis.Grades
{
	/// <summary>
	/// Takes the grid page size from PageBase.sPageSize.
	/// </summary>
	public class CourseScorePage2 : PageBase
	{

		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.DropDownList QueryTermList;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;

		protected System.Web.UI.WebControls.Label CourseNameLabel;
		protected System.Web.UI.WebControls.LinkButton Linkbutton2;
		/// <summary>
		/// Holds the course code read by BuildSQL, every save and delete query, and the credit
		/// lookups; the first load refills it from session.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox CourseCodeBox;
		protected System.Web.UI.WebControls.DropDownList TermList;
		/// <summary>
		/// Its selected value filters both the student grade year c.nj and the plan year a.nd in
		/// BuildSQL; the blank first item puts an empty string into both filters.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList GradeYearList;
		/// <summary>
		/// Shows the row count of the whole query, not of the current page.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.Label CourseTitleLabel;

		protected System.Data.DataSet dsXsInfo;


		/// <summary>
		/// The lists are bound only on the first request, so later postbacks leave the user's
		/// choices in place.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack)
			{
				// A course code from an earlier query in this session is restored into the box,
				// but nothing is bound until the user queries again.
				if(ts.IsNull(this.Session["xscjxg_kcbh"],"").ToString()!="")
				    CourseCodeBox.Text = this.Session["xscjxg_kcbh"].ToString();				
				BindDrop();				
				
			}
		}
	
		/// <summary>
		/// TermList gets all terms, newest first, and GradeYearList each distinct non-empty nj from
		/// xj, newest first, with a blank prompt at index 0 so no grade year is chosen by default.
		/// </summary>
		private void BindDrop()
		{			
			TermList.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select termCode,termName from py_tabterm order by termcode desc").Tables[0].DefaultView;
			TermList.DataTextField="termName";
			TermList.DataValueField="termCode";
			TermList.DataBind();

			DataTable dtnj= SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select distinct nj from xj where isnull(nj,'')<>'' order by nj desc").Tables[0];
			GradeYearList.DataSource=dtnj;
			GradeYearList.DataTextField="nj";
			GradeYearList.DataValueField="nj";
			GradeYearList.DataBind();
			GradeYearList.Items.Insert(0,new ListItem("--请选择--",""));
		
		}

		/// <summary>
		/// Reruns the full query on each call and reapplies the session page index and sort, so
		/// paging, sorting, saving and deleting all redraw the same view.
		/// </summary>
		private void BindData()
		{		
			
			DataTable dtdata = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, BuildSQL(false)).Tables[0];


			DataView dv1 =dtdata.DefaultView;

			
			// The title comes from the first row only; with no rows the label keeps its earlier
			// text.
			if(dv1.Count>0)
				CourseTitleLabel.Text=dv1.Table.Rows[0]["kcmc"].ToString();

			lblNum.Text="(共:"+dv1.Table.Rows.Count.ToString()+"条)";


			// The page index defaults to 0 and the sort to none when the session holds no value.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["akcjhlrcj_wtjpyjhpage"],"0").ToString());
			dv1.Sort=ts.IsNull(this.Session["akcjhlrcj_wtjpyjhsort"],"").ToString();
			dgData.PageSize=int.Parse(PageBase.sPageSize);
			
			dgData.DataSource =dv1;

			// A stored page index past the last page makes DataBind throw, and the retry moves to
			// the last page. Example: 25 rows at page size 10 give PageCount 3, so a stored index
			// of 5 becomes 2. The session value is left as it was.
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
	    /// The print argument does not change the text that is built.
	    /// </summary>
	    public string BuildSQL(bool print)
		{

			string strSql;
           // Each student c in xj pairs with each plan row a in py_pyfa for the course. Distinct
           // removes repeats, and the left join to py_kc supplies kcmc, so a plan row with no
           // py_kc match still appears with an empty name.
           strSql="select distinct c.xh,c.xm,a.kcbh,b.kcmc,a.kcxf,a.xwk,";
						// term and termcode come from a top 1 py_cj row for the student and course
						// with no order, so which stored term appears is not fixed when there are
						// several; with none, both are null.
						strSql=strSql+"(select termName from py_tabterm where termcode=(select top 1 termcode from py_cj where xh=c.xh and kcbh=a.kcbh )) term,";
                        strSql=strSql+"termcode=(select top 1 termcode from py_cj where xh=c.xh and kcbh=a.kcbh ),";
                        // xwk1 prefers the xwk on the stored score and falls back to the plan's
                        // xwk when there is no score row or its xwk is null or empty.
                        strSql=strSql+" case when (select  isnull((select top 1 xwk from py_cj where xh=c.xh and kcbh=a.kcbh),'' ))='' then   a.xwk else (select top 1 xwk from py_cj where xh=c.xh and kcbh=a.kcbh) end xwk1,a.kksj,a.kkfs,";
						// bjid and cj use the same top 1 lookup, so a student with no score has
						// null bjid and cj.
						strSql=strSql+"(select top 1 bjid from py_cj where xh=c.xh and kcbh=a.kcbh) bjid,";
						strSql=strSql+"(select top 1 cj from py_cj where xh=c.xh and kcbh=a.kcbh) cj,a.bz";
						strSql=strSql+" from xj c ,py_pyfa a left join py_kc b on a.kcbh=b.kcbh";
                        strSql=strSql+" where 1=1 and a.kcbh='"+SqlText(CourseCodeBox.Text)+"' and c.nj='"+SqlText(this.GradeYearList.SelectedValue)+"' and a.nd='"+SqlText(this.GradeYearList.SelectedValue)+"' ";
						strSql=strSql+" and c.status='1' ";
            // The in (select distinct a.zydm) and a.yxsh parts reduce to equality, so each student
            // is tied to plan rows of their own zydm and yxsh. Rows sort by a.xwk descending, then
            // by xh.
            strSql = strSql + " and c.zydm in (select distinct a.zydm) and c.yxsh in (select distinct a.yxsh) order by a.xwk desc,c.xh";

			return strSql;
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
			this.Linkbutton2.Click += new System.EventHandler(this.Linkbutton2_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
			this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);

			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Shows a message and returns without binding when the code is empty or has no py_kc row.
		/// A known code is saved to session for the next first load, and then the grid is bound.
		/// </summary>
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{			
			if(CourseCodeBox.Text!="")
			{
				if(Convert.ToInt32(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select count(kcbh) from py_kc where kcbh='"+SqlText(CourseCodeBox.Text)+"'").ToString())>0)
				{
					this.Session["xscjxg_kcbh"]=CourseCodeBox.Text;
					

				}
				else
				{
					PageCtrl.ShowMessage(this,"此课程编号不存在！");
					return;
				}
			}
			else
			{
				PageCtrl.ShowMessage(this,"课程编号不能为空！");
				return;
			}
			BindData();
			
		}		

		/// <summary>
		/// The script reloads the page by its own path as a fresh request. Controls reset, but the
		/// session page, sort and course code remain.
		/// </summary>
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{						
			this.Response.Write("<script>location.href='" + this.Request.CurrentExecutionFilePath + "'</script>");
		}

		/// <summary>
		/// Data rows have index 0 or above and get a hover highlight; header and footer rows are
		/// skipped. Any item holding LinkButton1 gets a browser confirm, so cancelling stops the
		/// delete postback.
		/// </summary>
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex   >=   0) 
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");   
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");  
			}

			LinkButton ibtn = (LinkButton)e.Item.FindControl("LinkButton1");
			if (null != ibtn)
				ibtn.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}

		/// <summary>
		/// Choosing the same expression twice in a row makes the sort descending. Example: xh gives
		/// 'xh', again gives 'xh desc', and a third time gives 'xh' because 'xh desc' no longer
		/// matches.
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			if(ts.IsNull(this.Session["akcjhlrcj_wtjpyjhsort"],"").ToString()==e.SortExpression)
				this.Session["akcjhlrcj_wtjpyjhsort"]=e.SortExpression + " desc";
			else
				this.Session["akcjhlrcj_wtjpyjhsort"]=e.SortExpression;
		  BindData();			
		}

		#region DataGrid控件操作
		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
		}

		/// <summary>
		/// Leaves edit mode and redraws the grid.
		/// </summary>
		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex=-1;
			BindData();
		}

		/// <summary>
		/// Backs up the row's stored score to py_cj_temp, replacing an earlier backup for that
		/// student and course, then deletes it from py_cj and rebinds.
		/// </summary>
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
            string term = "";
            Label lblbjid=(Label)e.Item.FindControl("lblbjid");
            

            DataTable dt1 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from v_current_term").Tables[0];
            if (dt1.Rows.Count > 0)
            {
                term = dt1.Rows[0]["termcode"].ToString();
            }
            Label lblxh=(Label)e.Item.FindControl("lblxh");
            Label lblxxxq=(Label)e.Item.FindControl("lblxxxq");
            // lblksxq1 holds the row's stored termcode, which keys both the backup copy and the
            // delete.
            Label lblksxq1=(Label)e.Item.FindControl("lblksxq1");

			string strSql;
			// One batch removes the earlier py_cj_temp copy and then copies the matching py_cj
			// rows, and it runs before the live delete.
			strSql=" delete py_cj_temp where xh='"+SqlText(lblxh.Text.Trim())+"' and kcbh='"+SqlText(CourseCodeBox.Text)+"' and xxxq='"+SqlText(lblxxxq.Text)+"' "+
				" insert into py_cj_temp(xh,termcode,xxxq,kcbh,bjid,cj,kcxf,cjsx,kslx,xklx,gghcj,xwbj,bz,xwk)";
			strSql=strSql+"select xh,termcode,xxxq,kcbh,bjid,cj,kcxf,cjsx,kslx,xklx,gghcj,xwbj,bz,xwk from py_cj where xh='"+SqlText(lblxh.Text.Trim())+"' and kcbh='"+SqlText(CourseCodeBox.Text)+"' and termCode='"+SqlText(lblksxq1.Text.Trim())+"'";
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,strSql);
			// The delete goes by student, course and the row's term, the key the backup and the
			// save use; lblxxxq is never filled on this page.
			strSql="delete from py_cj where xh='"+SqlText(lblxh.Text.Trim())+"' and kcbh='"+SqlText(CourseCodeBox.Text)+"' and termCode='"+SqlText(lblksxq1.Text.Trim())+"'";
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,strSql);

			BindData();
		}

		/// <summary>
		/// Stored in session so BindData and later postbacks keep the page.
		/// </summary>
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.Session["akcjhlrcj_wtjpyjhpage"]=e.NewPageIndex;
			BindData();
		}
		#endregion

		/// <summary>
		/// Returns true when the text parses as a decimal under the current culture, and false when
		/// decimal.Parse throws, including on null or empty text. Example: "85.5" gives true and
		/// "abc" gives false.
		/// </summary>
		public bool CtypeInt(string s)
		{

			decimal i=0;
			try
			{
				i=decimal.Parse(s);
				return true;
			}
			catch(Exception ex)
			{
				return false;
			}
			
		}

		/// <summary>
		/// Doubles each single quote so the value fits inside a quoted SQL literal, and returns an
		/// empty string for null. Example: a'b becomes a''b.
		/// </summary>
		private static string SqlText(string value)
		{
			if (value == null)
				return "";
			return value.Replace("'", "''");
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			
			
		}

		

		/// <summary>
		/// On each bound item, reads the course's sj flag and then walks every row bound so far to
		/// fill or preselect its controls. A later item revisits earlier rows, so the last pass
		/// sees them all. Any exception quietly ends the walk and leaves the rest unset.
		/// </summary>
		private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
            string strsj="";
            // With an empty course box strsj stays empty, which takes the non-grade-mark branch.
            if (CourseCodeBox.Text != "")
                strsj=SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select sj from py_kc where kcbh='"+SqlText(this.CourseCodeBox.Text.Trim())+"'").ToString();
			// Sets the grid's edit index to the index of the item now binding.
			dgData.EditItemIndex = e.Item.ItemIndex;
            try
            {

                foreach (DataGridItem dgi in dgData.Items)
                {
                    DropDownList droxwk = (DropDownList)dgi.FindControl("droxwk1");
                    DropDownList droxxxq = (DropDownList)dgi.FindControl("droxxxq");
                    DropDownList droxxxq1 = (DropDownList)dgi.FindControl("droxxxq1");
                    DropDownList drpksxq = (DropDownList)dgi.FindControl("drpksxq");

                    Label lblxwk1 = (Label)dgi.FindControl("lblxwk1");
                    Label lblxxxq1 = (Label)dgi.FindControl("lblxxxq1");
                    Label lblksxq1 = (Label)dgi.FindControl("lblksxq1");

                    DropDownList drpCJ = (DropDownList)dgi.FindControl("drpCJ");
                    DropDownList drpCJ1 = (DropDownList)dgi.FindControl("drpCJ1");
                    TextBox txtycj = (TextBox)dgi.FindControl("txtycj");
                    TextBox txtcj = (TextBox)dgi.FindControl("txtcj");

                    // In grade-mark mode both dropdowns get the cjlrfs list, which shows mc and
                    // stores lrcj. The score in txtycj selects the matching lrcj in each; with no
                    // stored score, the first item is selected.
                    if (strsj == "1")
                    {
                        if (drpCJ != null && txtycj!=null)
                        {
                            drpCJ.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select mc,lrcj from cjlrfs");
                            drpCJ.DataTextField = "mc";
                            drpCJ.DataValueField = "lrcj";
                            drpCJ.DataBind();

                            drpCJ1.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select mc,lrcj from cjlrfs");
                            drpCJ1.DataTextField = "mc";
                            drpCJ1.DataValueField = "lrcj";
                            drpCJ1.DataBind();

                            if (txtycj.Text != "")
                            {
                                for (int i = 0; i < drpCJ.Items.Count; i++)
                                {
                                    if (drpCJ.Items[i].Value == txtycj.Text)
                                        drpCJ.Items[i].Selected = true;
                                }

                                for (int i = 0; i < drpCJ1.Items.Count; i++)
                                {
                                    if (drpCJ1.Items[i].Value == txtycj.Text)
                                        drpCJ1.Items[i].Selected = true;
                                }
                            }
                            else
                            {
                                drpCJ.Items[0].Selected = true;
                                drpCJ1.Items[0].Selected=true;

                            }

                            // Hiding the box and showing drpCJ keeps the view in step with
                            // Linkbutton2_Click, which reads drpCJ when sj is 1.
                            txtcj.Visible = false;
                            drpCJ.Visible = true;
                        }
                    }
                    else
                    {
                        if (drpCJ != null)
                            drpCJ.Visible = false;
                       

                    }

                    // Each preselect compares item values with the label text by exact string
                    // match; with no match the list keeps its default selection. droxxxq and
                    // droxxxq1 both follow lblxxxq1.
                    if (droxwk != null&&lblxwk1!=null)
                    {
                        for (int i = 0; i < droxwk.Items.Count; i++)
                        {
                            if (droxwk.Items[i].Value == lblxwk1.Text)
                                droxwk.Items[i].Selected = true;
                        }
                    }

                    if (droxxxq != null&&lblxxxq1!=null)
                    {
                        for (int i = 0; i < droxxxq.Items.Count; i++)
                        {
                            if (droxxxq.Items[i].Value == lblxxxq1.Text)
                                droxxxq.Items[i].Selected = true;
                        }
                    }

                    if (droxxxq1 != null && lblxxxq1!=null)
                    {
                        for (int i = 0; i < droxxxq1.Items.Count; i++)
                        {
                            if (droxxxq1.Items[i].Value == lblxxxq1.Text)
                                droxxxq1.Items[i].Selected = true;
                        }
                    }

                    // The term list is refilled newest first and set to the row's stored termcode.
                    // A row with no score therefore shows the newest term, and a save writes that
                    // term.
                    if (drpksxq != null && lblksxq1!=null)
                    {
                        drpksxq.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select termCode,termName from py_tabterm order by termCode desc");
                        drpksxq.DataTextField = "termName";
                        drpksxq.DataValueField = "termCode";
                        drpksxq.DataBind();
                        for (int i = 0; i < drpksxq.Items.Count; i++)
                        {
                            if (drpksxq.Items[i].Value == lblksxq1.Text)
                                drpksxq.Items[i].Selected = true;
                        }
                    }

                }
            }
            catch (Exception ex)
            {

            }

		}

		/// <summary>
		/// Saves each grid row in turn. It reads the sj flag, checks or picks the score and works
		/// out the credit. It then either replaces the student's py_cj row for the term and logs
		/// the old and new score, or deletes the row when the score box was left blank. A failing
		/// row shows an error and the loop goes on; the success message and rebind follow in every
		/// case.
		/// </summary>
		private void Linkbutton2_Click(object sender, System.EventArgs e)
		{
			int kcflag=0;
            for (int i = 0; i < this.dgData.Items.Count; i++)
            {
                // kcflag is reset for each row; 1 means the score was blank and the row is to be
                // deleted instead of saved.
                kcflag = 0;
                TextBox txtcj = (TextBox)dgData.Items[i].FindControl("txtcj");
                DropDownList drpCJ = (DropDownList)dgData.Items[i].FindControl("drpCJ");
                DropDownList drpCJ1 = (DropDownList)dgData.Items[i].FindControl("drpCJ1");
                
                DropDownList droxwk = (DropDownList)dgData.Items[i].FindControl("droxwk1");
                DropDownList droxxxq = (DropDownList)dgData.Items[i].FindControl("droxxxq");
                DropDownList droxxxq1 = (DropDownList)dgData.Items[i].FindControl("droxxxq1");
                DropDownList drpksxq = (DropDownList)dgData.Items[i].FindControl("drpksxq");
                Label lblid=(Label)dgData.Items[i].FindControl("lblid");
                Label lblxh=(Label)dgData.Items[i].FindControl("lblxh");
                Label lblksxq1=(Label)dgData.Items[i].FindControl("lblksxq1");
                Label lblbjid = (Label)dgData.Items[i].FindControl("lblbjid");
                TextBox txtycj = (TextBox)dgData.Items[i].FindControl("txtycj");
                TextBox txtbz = (TextBox)dgData.Items[i].FindControl("txtbz");
                Label lblxh1 = (Label)dgData.Items[i].FindControl("lblxh");

                string strsj = SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select sj from py_kc where kcbh='" + SqlText(this.CourseCodeBox.Text) + "'").ToString();

                string strcj="";
                string strycj = "";

                try
                {   string kcxf="0";

                    // sj "1" means the course takes grade marks from the dropdowns, which the row
                    // binding only fills in that case. Any other value reads the numeric box.
                    if (strsj != "1")
                    {
                        // A blank score is written back as 0 so the checks below can run, and the
                        // row is flagged for deletion.
                        if (txtcj.Text == "")
                        {
                            txtcj.Text = "0";
                            kcflag = 1;
                        }
                        // YellowGreen marks text that is non-numeric or outside 0 to 100. Such a
                        // row then throws, so it falls to the catch and is not saved.
                        if (!this.CtypeInt(txtcj.Text) || Decimal.Parse(txtcj.Text) < 0 || Decimal.Parse(txtcj.Text) > 100) { txtcj.BackColor = Color.YellowGreen; throw new FormatException(); }
                        // Red marks a fail below 60, whatever the course pass line is. Every other
                        // value sets White.
                        if (Decimal.Parse(txtcj.Text) < 60 && Decimal.Parse(txtcj.Text) >= 0) txtcj.BackColor = Color.Red;
                        else txtcj.BackColor = Color.White;

                        

                        // Pass marks default to 60 when the course has none. xwkjgcj applies when
                        // the row's xwk dropdown is 1, and fxwkjgcj otherwise.
                        DataTable dt2 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select isnull(xwkjgcj,'60') as  xwkjgcj,isnull(fxwkjgcj,'60') as  fxwkjgcj from py_kc where kcbh='"+SqlText(this.CourseCodeBox.Text)+"'").Tables[0];
                        if (dt2.Rows.Count > 0)
                        {
                            if (droxwk.SelectedValue == "1")
                                {
                                // A score below the pass mark stores credit 0. Otherwise the
                                // credit comes from an existing py_cj row for the student and
                                // course, or from py_kc when that is empty or 0. Example: pass
                                // mark 60, score 72, stored credit 0 and py_kc credit 3 give kcxf
                                // 3.
                                if (Decimal.Parse(txtcj.Text) < Decimal.Parse(dt2.Rows[0]["xwkjgcj"].ToString()) )
                                    kcxf = "0";
                                else
                                {
                                    kcxf = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select top 1 kcxf from py_cj where kcbh='"+SqlText(this.CourseCodeBox.Text)+"' and xh='"+SqlText(lblxh.Text)+"'"),"").ToString();
                                    if (kcxf == "" || kcxf == "0")
                                        kcxf = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select  kcxf from py_kc where kcbh='" + SqlText(this.CourseCodeBox.Text) + "' "), "").ToString();
                                }
                                    
                            }

                            else
                            {
                                if (Decimal.Parse(txtcj.Text) < Decimal.Parse(dt2.Rows[0]["fxwkjgcj"].ToString() ))
                                    kcxf = "0";
                                else
                                {
                                    kcxf = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select top 1 kcxf from py_cj where kcbh='" + SqlText(this.CourseCodeBox.Text) + "' and xh='" + SqlText(lblxh.Text) + "'"), "").ToString();
                                    if (kcxf == "" || kcxf=="0")
                                        kcxf = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select  kcxf from py_kc where kcbh='" + SqlText(this.CourseCodeBox.Text) + "' "), "").ToString();
                                }
                            }
                        }

                        strcj = txtcj.Text;

                        // The previous score for the change log comes from txtycj, with empty read
                        // as 0.
                        if (txtycj.Text == "")
                            strycj = "0";
                        else
                            strycj = txtycj.Text;
                    }
                    else
                    {

                        // In grade-mark mode no pass mark zeroes the credit, which comes from
                        // py_cj or py_kc as above. drpCJ gives the new value and drpCJ1 the value
                        // logged as the previous score.
                        kcxf = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select top 1 kcxf from py_cj where kcbh='" + SqlText(this.CourseCodeBox.Text) + "' and xh='" + SqlText(lblxh.Text) + "'"), "").ToString();
                        if (kcxf == "" || kcxf == "0")
                            kcxf = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select  kcxf from py_kc where kcbh='" + SqlText(this.CourseCodeBox.Text) + "' "), "").ToString();
                        
                        strcj = drpCJ.SelectedValue;
                        strycj = drpCJ1.SelectedValue;
                        
                        
                    }
                    if (kcflag != 1)
                    {
                        string strSql;
                        // The old row is matched by the stored term in lblksxq1, while the new row
                        // takes its term from drpksxq, so changing the term dropdown moves the
                        // score to that term.
                        strSql = "delete from py_cj where xh='" + SqlText(lblxh.Text) + "' and kcbh='" + SqlText(this.CourseCodeBox.Text) + "'  and termCode='"+SqlText(lblksxq1.Text.Trim())+"'";
                        // xact_abort with an explicit transaction makes the delete and insert
                        // succeed or fail together, and an error reaches the catch below.
                        string strDel = "set xact_abort on begin tran " + strSql + " ";
                        // A row with no stored bjid gets bjid '0'. Both inserts set kslx, xwbj and
                        // xklx to '1' and cjsx to '0'.
                        if (lblbjid != null&&lblbjid.Text!="")
                        {
                            strSql = " insert into py_cj(xh,termcode,xxxq,kcbh,bjid,cj,kcxf,xwk,kslx,xwbj,cjsx,xklx) select '" + SqlText(lblxh.Text) + "','" + SqlText(drpksxq.SelectedValue) + "','" + SqlText(droxxxq.SelectedValue) + "','" + SqlText(this.CourseCodeBox.Text) + "','" + SqlText(lblbjid.Text) + "','" + SqlText(strcj) + "','" + SqlText(kcxf) + "','" + SqlText(droxwk.SelectedValue) + "','1','1','0','1'";
                        }
                        else
                        {
                            strSql = " insert into py_cj(xh,termcode,xxxq,kcbh,bjid,cj,kcxf,xwk,kslx,xwbj,cjsx,xklx) select '" + SqlText(lblxh.Text) + "','" + SqlText(drpksxq.SelectedValue) + "','" + SqlText(droxxxq.SelectedValue) + "','" + SqlText(this.CourseCodeBox.Text) + "','0','" + SqlText(strcj) + "','" + SqlText(kcxf) + "','" + SqlText(droxwk.SelectedValue) + "','1','1','0','1'";
                        }
                        SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, strDel + strSql + " commit tran");
                        // The log row holds the student, new term, course, previous and new score,
                        // the session login user name and today's date; it runs after the commit,
                        // outside the transaction.
                        string strSql2 = " insert into py_cj_xgjl(xh,xqbh,kcbh,cj1,cj2,xgr,xgrq)values('" + SqlText(lblxh1.Text) + "','" + SqlText(drpksxq.SelectedValue) + "','"
                            + SqlText(this.CourseCodeBox.Text) + "','" + SqlText(strycj) + "','" + SqlText(strcj) + "','" + SqlText(ts.IsNull(this.Session["Gmis_LoginUserName"], "").ToString()) + "','" + DateTime.Now.ToString("yyyy-MM-dd") + "')";
                        SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, strSql2);

                    }
                    else
                    {
                        // A blank score deletes by student, course, the row's droxxxq1 value and
                        // stored term, and writes no log entry.
                        string strSql = "delete from py_cj where xh='" + SqlText(lblxh.Text) + "' and kcbh='" + SqlText(this.CourseCodeBox.Text) + "' and xxxq='" + SqlText(droxxxq1.SelectedValue) + "'and termCode='"+SqlText(lblksxq1.Text.Trim())+"'";
                        SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, strSql);

                    }
                }
                catch(Exception ex)
                {
                    PageCtrl.ShowMessage(this,"修改出错！");
                }

			}
			// Shown after the loop whether or not any row failed.
			PageCtrl.ShowMessage(this,"保存成功!");
			// The rebind reloads scores from the database, so the grid shows what was actually
			// stored.
			BindData();
		}

	}
}
