/*
 * Lets a user look up a student by part of a name or student number, then view and edit that
 * student's rows in py_cj through the dgData grid. The query button checks the input and the
 * session department, fills drpxh through BindDrop and saves the chosen xh and search text in
 * Session. BindData then rebuilds the grid from BuildSQL and fills the credit, requirement and
 * blind-review labels for drpxh.SelectedValue. The grid's edit, update, cancel, delete and paging
 * handlers change py_cj or grid state and then call BindData again. Session keys xscjxg_xm,
 * xscjxg_xh, page1 and xlscjcxkcbhsort keep the search, student, page and sort across requests.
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


namespace Gmis.Grades
{
	/// <summary>
	/// 学生成绩修改页面。
	/// </summary>
	public class xscjxg : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.TextBox txtkcbh;
		protected System.Web.UI.WebControls.DropDownList droxq;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.Label lblxm;
		protected System.Web.UI.WebControls.Label lblzxf;
		protected System.Web.UI.WebControls.Label lblxwxf;
	
		protected System.Web.UI.WebControls.Label lblkcmc;
		protected System.Web.UI.WebControls.Label lblmsjg;
		protected System.Web.UI.WebControls.Label lblxf;
		protected System.Web.UI.WebControls.TextBox txtxm;
		protected System.Web.UI.WebControls.DropDownList drpxh;
		/// <summary>
		/// Shows the current student number. drpxh_SelectedIndexChanged and cmdQuery_ServerClick
		/// copy it into Session["xscjxg_xh"], and cmdAdd_Click checks it before redirecting.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblxh;
		/// <summary>
		/// Filled by BindData from p_xscjcx_proc. Only the table at index 2 is read, for the credit
		/// totals.
		/// </summary>
		protected System.Data.DataSet dsXsInfo;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!this.Page.IsPostBack)  
			{
                // On the first request the saved search text is restored first, because BindDrop
                // reads txtxm.Text. BindDrop1 needs drpxh's items to exist, and BindData reads
                // drpxh.SelectedValue, so the three calls must run in this order.
                if (ts.IsNull(Session["xscjxg_xm"], "").ToString() != "")
					txtxm.Text=Session["xscjxg_xm"].ToString();
				BindDrop();	
			if (ts.IsNull(Session["xscjxg_xh"], "").ToString() != "")
			{
				lblxh.Text= Session["xscjxg_xh"].ToString();
				BindDrop1();	
			}
				BindData();
			}
		}

	
		private void BindDrop()
		{//如果txtxm的文本框有文本，那么做绑定操作
			// With no search text the method returns before binding, so drpxh keeps whatever items
			// it already had (none on a first visit).
			if (ts.IsNull(txtxm.Text, "").ToString()=="")
				return;
			// The department filter is added to the SQL only when the session value is non-empty,
			// but @yx is passed either way. Each item's text joins xh, xm and the py_xs name with
			// spaces, and its value is xh.
			string yx = ts.IsNull(this.Session["Gmis_LoginUserYx"], "").ToString();
			drpxh.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting()  ,CommandType.Text,"select xh ,xh+' '+xm+' '+(select xsmc from py_xs where xsbh=xj.yxsh) xm from xj where (xm like '%"+SqlStr(txtxm.Text.Trim())+"%' or xh like '%"+SqlStr(txtxm.Text.Trim())+"%')"+(yx != "" ? " and yxsh like @yx" : ""),new SqlParameter("@yx",yx)).Tables[0].DefaultView;
			drpxh.DataTextField ="xm";
			drpxh.DataValueField ="xh";
			drpxh.DataBind();
		}

		private void BindDrop1()
		{//选中与当前学号对应的下拉项
			// Marks every item whose value equals lblxh.Text. If nothing matches, the list's
			// default selection stays.
			for (int i=0;i<drpxh.Items.Count;i++)
			{
				if (drpxh.Items[i].Value == lblxh.Text)
					drpxh.Items[i].Selected = true;
			}
		}

		private void BindData()
		{
			// Counts all rows in the result, not just the rows on the current page.
			DataView dv = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting()  ,CommandType.Text,BuildSQL(false)).Tables[0].DefaultView;
			lblNum.Text ="(共:"+dv.Table.Rows.Count.ToString()+"条)";
			// The page index comes from Session["page1"] and defaults to 0. The sort expression on
			// the next line comes from the session and overrides BuildSQL's ORDER BY when it is
			// set.
			dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["page1"], "0").ToString());
			dv.Sort  = ts.IsNull(Session["xlscjcxkcbhsort"], "").ToString();
			dgData.PageSize = int.Parse(sPageSize);
			dgData.DataSource = dv;
			// DataBind throws when the stored page index is past the last page, for example after
			// rows were deleted. The catch then binds the last page; with a PageCount of 2, a
			// stored index of 2 becomes 1.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex = dgData.PageCount-1; 
				dgData.DataBind();
			}
			//2006年4月20日用存储过程查询学生成绩
			SqlParameter[] Parms = new SqlParameter[1];          
			//初始化各参数属性
			Parms[0] = new SqlParameter("@xh", SqlDbType.VarChar);
			// DropDownList.SelectedValue is an empty string when drpxh has no items. In that case
			// the procedure and the queries below run with an empty student number.
			Parms[0].Value = drpxh.SelectedValue;
			dsXsInfo=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.StoredProcedure,"p_xscjcx_proc",Parms);			
			// Row 0 of the third result table supplies yxzxf, yxxwxf and yxfxwxf. If that table is
			// empty, the labels are not reassigned.
			if(dsXsInfo.Tables[2].Rows.Count>0)
			{
				//统计各科学分总和
				this.lblxwxf.Text="已修总学分：<font color=red>"+dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString()+"</font>";
				//统计各种课程性质学分总和
				this.lblxf.Text="学位课学分：<font color=red>"+dsXsInfo.Tables[2].Rows[0]["yxxwxf"].ToString()+"</font> 非学位课学分：<font color=red>"+dsXsInfo.Tables[2].Rows[0]["yxfxwxf"].ToString()+"</font>";  
			}
			//专业要求
			string zydm=ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting()  ,CommandType.Text,"select zydm from xj where xh='"+SqlStr(this.drpxh.SelectedValue)+"'"),"").ToString();
			// These four scalar reads return zydm, xsfl, nj and yxsh for the same xh. The next
			// query combines them to find the student's matching py_pyfa_m row.
			string xsfl=ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting()  ,CommandType.Text,"select xsfl from xj where xh='"+SqlStr(this.drpxh.SelectedValue)+"'"),"").ToString();
			string nj=ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting()  ,CommandType.Text,"select nj from xj where xh='"+SqlStr(this.drpxh.SelectedValue)+"'"),"").ToString();
			string yxsh=ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting()  ,CommandType.Text,"select yxsh from xj where xh='"+SqlStr(this.drpxh.SelectedValue)+"'"),"").ToString();
			string sql="select * from py_pyfa_m where zydm='"+SqlStr(zydm.ToString())+"' and xsfl='"+SqlStr(xsfl.ToString())+"' and nd='"+SqlStr(nj.ToString())+"' and yxsh='"+SqlStr(yxsh.ToString())+"'";
			System.Data.DataTable dt=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting()  ,CommandType.Text,sql).Tables[0];
			if(dt.Rows.Count>0)
			{
				// Only the first matching py_pyfa_m row is shown.
				this.lblzxf.Text=" 专业最低要求(学位分:<font color=red>"+dt.Rows[0]["xwxf"].ToString()+"</font> 总学分:<font color=red>"+dt.Rows[0]["zxf"].ToString()+"</font>)";
			}
			//判断该生有没有盲审结果
            System.Data.DataTable dt1 = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select * from db_msxsxx where xh='" + SqlStr(this.drpxh.SelectedValue.Trim()) + "'").Tables[0];
			if(dt1.Rows.Count>0)
			{
				this.lblmsjg.Visible=true;
				if(ts.IsNull(dt1.Rows[0]["msrq"],"").ToString()!="")
					this.lblmsjg.Text="盲审结果己返回";
				else
					this.lblmsjg.Text="盲审结果未返回";
			}
			else
				this.lblmsjg.Visible=false;
		}

		/// <summary>
		/// Returns one SELECT over py_cj joined to py_kc, xj and dm_cjsx for drpxh's student. The
		/// print argument does not change the SQL. The kcxf column is a CASE whose first matching
		/// WHEN wins, so the branch order decides the credit shown.
		/// </summary>
		public string BuildSQL(bool print)
		{
            //成绩输出时检测到学生课程没有达到指定学分时输出课程为0
            string strSql = " select a.id,a.xh,a.kcbh,b.kcmc,case when isnull(a.xwk,0)='0'and a.cj<isnull(b.fxwkjgcj,0) then '0'";
                  // A null xwk counts as '0' in both branches, and a missing pass line counts as
                  // 0. With xwk '1', cj 55 and xwkjgcj 60, the row shows kcxf '0'.
                  strSql+=" when isnull(a.xwk,0)='1'and a.cj<isnull(b.xwkjgcj,0) then '0' ";
            //如果是两次学习的课程，则取高分加一次不及格的成绩
                   strSql+=" when (a.kcbh in(select kcbh from py_kc where jlcs=2) and ";
                    // Covers rows whose course has py_kc.jlcs=2. Such a row gets 0 when its xxxq
                    // equals the earliest term in which this student has cj>=60 in any jlcs=2
                    // course; the subquery does not compare kcbh with the row's own course.
                    strSql+=" a.xxxq=(select min(xxxq) from py_cj where xh=a.xh and cj>=60 and kcbh in(select kcbh from py_kc where jlcs=2) )) then 0 ";
                  //实验课程
                     strSql+=" when isnull(b.jlcs,0)=3  and (select count(*) from py_cj where xh=a.xh and kcbh=a.kcbh)<3  then 0 ";
                     // For jlcs=3 courses, rows get 0 until the student has three rows for the
                     // course. After that, only the row with the latest xxxq keeps a.kcxf. With
                     // terms A<B<C, A and B show 0 and C shows its kcxf.
                     strSql+=" when isnull(b.jlcs,0)=3  and (select count(*) from py_cj where xh=a.xh and kcbh=a.kcbh)=3  and a.xxxq=(select max(xxxq) from py_cj where xh=a.xh and kcbh=a.kcbh) then a.kcxf ";
                     strSql+=" when isnull(b.jlcs,0)=3  and (select count(*) from py_cj where xh=a.xh and kcbh=a.kcbh)=3  and a.xxxq !=(select max(xxxq) from py_cj where xh=a.xh and kcbh=a.kcbh) then 0 ";
                     strSql+=" else a.kcxf end kcxf,a.gghcj,a.xwk,";
                     strSql+=" case a.xwk when '1' then'是' when '0' then '否' end xwk1,a.xxxq,c.xm,";
                     // The displayed cj depends on py_kc.sj. If kslx is '3' and sj is '0', the row
                     // shows 免修. If sj is '1', cj is mapped to its cjlrfs mc name. Otherwise cj is
                     // rounded to a whole number and shown as text, so 84.6 becomes '85'.
                     strSql+=" case when a.kslx='3' and (select sj from py_kc where kcbh=a.kcbh)='0' then '免修' when (select sj from py_kc where kcbh=a.kcbh)='1' then (select mc from cjlrfs where lrcj=a.cj) when (select sj from py_kc where kcbh=a.kcbh)='0' and kslx<>'3' then  convert(varchar,convert(int,round(a.cj,0))) else convert(varchar,convert(int,round(a.cj,0))) end cj,a.bz,d.cjsx,";
                     strSql+="a.kslx cjsxm,a.kslx from py_cj a left join py_kc b on a.kcbh=b.kcbh";
                     strSql+=" left join xj c on a.xh=c.xh left join dm_cjsx d on a.kslx=d.cjsxm where 1=1";
                     strSql += " and a.xh='" + SqlStr(drpxh.SelectedValue) + "'";
                  //专业硕士和专业博士不用输出成绩
                     strSql+=" and (c.xsfl like'1%' or c.xsfl like'4%')";
                   // Degree-course rows come first, then rows are ordered by course number, unless
                   // BindData applies a session sort.
                   strSql+=" order by a .xwk desc,a.kcbh";
			return strSql;
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so the handlers, including Page_Load, are
		/// attached before the Load event is raised.
		/// </summary>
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
			this.txtxm.TextChanged += new System.EventHandler(this.txtxm_TextChanged);
			this.drpxh.SelectedIndexChanged += new System.EventHandler(this.drpxh_SelectedIndexChanged);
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
        //查询学生姓名
private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
{
	// Rejects empty input. It then rejects input that matches no xj row by xm or xh fragment,
	// before any department check.
	if (ts.IsNull(this.txtxm.Text,"").ToString()=="")
		Response.Write("<script>alert('请输入学号或者姓名!');</script>");
	else if (ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting()  ,CommandType.Text,"select count(*) from xj where (xm like '%"+SqlStr(txtxm.Text.Trim())+"%' or xh like '%"+SqlStr(txtxm.Text.Trim())+"%')"),"").ToString()=="0")
		Response.Write("<script>alert('输入的数据错误，请重新输入!');</script>");
	else
	{
        //先判断是否属于本院系
        if (ts.IsNull(this.Session["Gmis_LoginUserYx"], "").ToString() != "")
        {
            // A user with a session department must match at least one student whose yxsh is like
            // that department value. Otherwise the handler shows the message and returns without
            // changing drpxh or Session.
            if (ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting()  ,CommandType.Text,"select count(*) from xj where (xm like '%"+SqlStr(txtxm.Text.Trim())+"%' or xh like '%"+SqlStr(txtxm.Text.Trim())+"%') and  yxsh like '"+SqlStr(ts.IsNull(this.Session["Gmis_LoginUserYx"], "").ToString())+"' "),"").ToString()=="0")
            {
                PageCtrl.ShowMessage(this, "输入的学号不是本院系的学生,请核对！");
                return;
            }
        }
        // Resets paging so a newly chosen student starts on the first page.
        this.Session["page1"] = 0;
        BindDrop();
        // After rebinding, the first matching student is drpxh's default selection and becomes the
        // current student. Both the student number and the search text are saved so Page_Load can
        // rebuild the same view.
        lblxh.Text= drpxh.SelectedValue.ToString();
        Session["xscjxg_xh"] = lblxh.Text;
        Session["xscjxg_xm"] = txtxm.Text;
        BindData();
	}
}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Writes a script that reloads the page by its own path, which drops posted state. The
			// Session keys stay, so Page_Load restores the last student.
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have an ItemIndex of -1, so only data rows get the
			// hover colours.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			// When the confirm dialog returns false, the click's postback is cancelled and the
			// delete handler does not run.
			LinkButton db = (LinkButton)(e.Item.FindControl("LinkButton1"));
				
			if(db!=null)
				db.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
            // Clicking the same column twice adds " desc"; clicking a third time goes back to
            // ascending. For kcbh the sequence is "kcbh", "kcbh desc", "kcbh".
            if (ts.IsNull(this.Session["xlscjcxkcbhsort"], "").ToString() == e.SortExpression)
                this.Session["xlscjcxkcbhsort"] = e.SortExpression + " desc";
            else
                this.Session["xlscjcxkcbhsort"] = e.SortExpression;
			BindData();
		}

		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The row's py_kc.sj value is read before rebinding, and it decides which score
			// control the edit row shows.
			Label lblkcbh=(Label)(e.Item.FindControl("lblkcbh"));
			string kclx="";
			if(lblkcbh!=null)
				kclx=ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting()   ,CommandType.Text,"select sj from py_kc where kcbh='"+SqlStr(lblkcbh.Text)+"'"),"").ToString();//判断课程的类型
			// EditItemIndex must be set before BindData so the rebound grid creates the edit
			// template. Only that row yields the edit controls, and FindControl returns null for
			// them on other rows.
			this.dgData.EditItemIndex = e.Item.ItemIndex;
			BindData();

			foreach(System.Web.UI.WebControls.DataGridItem drv in this.dgData.Items)
			{
				DropDownList droxwk1=(DropDownList)drv.FindControl("droxwk1");
				DropDownList droxxxq=(DropDownList)drv.FindControl("droxxxq");
                DropDownList droxxxq1 = (DropDownList)drv.FindControl("droxxxq1");
				Label lblxwk1=(Label)drv.FindControl("lblxwk1");
				Label lblxxxq1=(Label)drv.FindControl("lblxxxq1");
                DropDownList dro1 = (DropDownList)drv.FindControl("drocjsx");
                Label lbldro = (Label)drv.FindControl("lblcjsx1");
				DropDownList drpcj=(DropDownList)drv.FindControl("drpCJ");//成绩输入
                DropDownList drpCJ1 = (DropDownList)drv.FindControl("drpCJ1");//成绩转点输入
				TextBox txtcj=(TextBox)drv.FindControl("txtycj");
				TextBox txtmask=(TextBox)drv.FindControl("txtcj");
				//将等级制的转换为分数制
				if(kclx=="1")
				{
					// For sj "1" both lists are filled from cjlrfs. The item whose text equals
					// txtycj's text (the mc name from BuildSQL) is preselected, and the free-text
					// score box is hidden.
					if(drpcj!=null &&txtcj!=null)
					{
						drpcj.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting()  ,CommandType.Text,"select mc,lrcj from cjlrfs");
						drpcj.DataTextField ="mc";
                        drpcj.DataValueField = "lrcj";
						drpcj.DataBind();
                        drpCJ1.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select mc,lrcj from cjlrfs");
                        drpCJ1.DataTextField = "mc";
                        drpCJ1.DataValueField = "lrcj";
                        drpCJ1.DataBind();

						for(int i=0;i<drpcj.Items.Count;i++)
						{
							if(drpcj.Items[i].Text ==txtcj.Text)
								drpcj.Items[i].Selected=true;
						}

                        for (int i = 0; i < drpCJ1.Items.Count; i++)
                        {
                            if (drpCJ1.Items[i].Text == txtcj.Text)
                                drpCJ1.Items[i].Selected = true;
                        }
						txtmask.Visible=false;

					}
				}
				else
				{
					if(drpcj!=null)
						drpcj.Visible=false;

				}
 
				// Preselects the degree flag, term and exam-type lists from the hidden labels
				// bound in the same row. When no value matches, the list's default stays selected.
				if(droxwk1!=null && lblxwk1!=null)
				{
                    for (int i = 0; i < droxwk1.Items.Count; i++)
                        if (droxwk1.Items[i].Value == lblxwk1.Text) droxwk1.Items[i].Selected = true;
				}  
				if(droxxxq!=null && lblxxxq1!=null)
				{
                    for (int i = 0; i < droxxxq.Items.Count; i++)
                        if (droxxxq.Items[i].Value == lblxxxq1.Text) droxxxq.Items[i].Selected = true;
				}
                if (droxxxq1 != null && lblxxxq1 != null)
                {
                    for (int i = 0; i < droxxxq1.Items.Count; i++)
                        if (droxxxq1.Items[i].Value == lblxxxq1.Text)
                            droxxxq1.Items[i].Selected = true;
                }
                if (dro1 != null && lbldro != null)
                {
                    for (int i = 0; i < dro1.Items.Count; i++)
                        if (dro1.Items[i].Value == lbldro.Text)
                            dro1.Items[i].Selected = true;
                }
				
			}
			
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
            TextBox txtcj;
            TextBox txtycj;
            TextBox txtbz;
            //2006年1月20日修改学期为下拉菜单
            DropDownList droxwk1;
            DropDownList droxxxq;
            DropDownList droxxxq1;
            DropDownList drpcj;//成绩等级制
            DropDownList drpcj1;//成绩等级转换点制
            Label lblid;
            Label lblkcbh;
            DropDownList droCJsx;
            Label lblxh;

            // In edit mode the row's controls are looked up under the edit-template ids. Outside
            // edit mode the degree list is looked up as droxwk instead of droxwk1. An item index
            // outside the bound rows exits without any change.
            if (dgData.EditItemIndex >= 0)
            {
                if (e.Item.ItemIndex < 0 || e.Item.ItemIndex >= dgData.Items.Count)
                {
                    return;
                }
                txtcj = (TextBox)e.Item.FindControl("txtcj");
                drpcj = (DropDownList)e.Item.FindControl("drpCJ");
                drpcj1 = (DropDownList)e.Item.FindControl("drpCJ1");
                droxwk1 = (DropDownList)e.Item.FindControl("droxwk1");
                droxxxq = (DropDownList)e.Item.FindControl("droxxxq");
                droxxxq1 = (DropDownList)e.Item.FindControl("droxxxq1");
                lblid = (Label)e.Item.FindControl("lblid");
                lblkcbh = (Label)e.Item.FindControl("lblkcbh");
                txtycj = (TextBox)e.Item.FindControl("txtycj");
                txtbz = (TextBox)e.Item.FindControl("txtbz");
                droCJsx = (DropDownList)e.Item.FindControl("drocjsx");
                lblxh = (Label)e.Item.FindControl("lblxh");
            }
            else
            {
                txtcj = (TextBox)e.Item.FindControl("txtcj");
                drpcj = (DropDownList)e.Item.FindControl("drpCJ");
                drpcj1 = (DropDownList)e.Item.FindControl("drpCJ1");
                droxwk1 = (DropDownList)e.Item.FindControl("droxwk");
                droxxxq = (DropDownList)e.Item.FindControl("droxxxq");
                droxxxq1 = (DropDownList)e.Item.FindControl("droxxxq1");
                lblid = (Label)e.Item.FindControl("lblid");
                lblkcbh = (Label)e.Item.FindControl("lblkcbh");
                txtycj = (TextBox)e.Item.FindControl("txtycj");
                txtbz = (TextBox)e.Item.FindControl("txtbz");
                droCJsx = (DropDownList)e.Item.FindControl("drocjsx");
                lblxh = (Label)e.Item.FindControl("lblxh");
            }

			try
			{
				// All writes happen only in edit mode. The update and the history insert share
				// objtrans, so either both are committed or both are rolled back.
				if(dgData.EditItemIndex>=0)
				{
                    string conn = GmisData.DbConfig.GetSetting();
				  SqlConnection objConnection =new SqlConnection(conn);
				  objConnection.Open();
				  SqlTransaction objtrans =objConnection.BeginTransaction();
					// The lookups of sj, pass lines and credits take the connection string rather
					// than objtrans, so they run outside the transaction.
					string KCLX=ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting()  ,CommandType.Text,"select sj from py_kc where kcbh='"+SqlStr(lblkcbh.Text)+"'"),"").ToString();//判断课程的类型
                    string kcxf = "0";
                    string cj = "";
                    string tj = "";
                    string sql;
					try
					{
						
						if(KCLX!="1")//分数制课程的成绩
						{
							// An empty score is stored as 0. A value that does not parse or lies
							// outside 0–100 rolls back, highlights the box and returns while the
							// row stays in edit mode; finally still closes the connection.
							if(txtcj.Text=="")
								txtcj.Text="0";
							if(!CtypeInt(txtcj.Text)||decimal.Parse(txtcj.Text) < 0 || decimal.Parse(txtcj.Text)>100 )
							{
								txtcj.BackColor = Color.YellowGreen;
								objtrans.Rollback();
								PageCtrl.ShowMessage(this,"成绩必须在0到100之间!");
								return;
							}
						
							// Scores above 0 and below 60 are highlighted red. A score of exactly
							// 0 is not.
							if(decimal.Parse(txtcj.Text) < 60 && decimal.Parse(txtcj.Text) > 0)
								txtcj.BackColor = Color.Red;
						
							else
								txtcj.BackColor = Color.White;
                            //////取课程的及格成绩
							DataTable dt=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting()  ,CommandType.Text,"select isnull(xwkjgcj,'60') as xwkjgcj,isnull(fxwkjgcj,'60') as fxwkjgcj from py_kc where kcbh='"+SqlStr(lblkcbh.Text)+"'").Tables[0];
							if(dt.Rows.Count>0)
							{
                                // A score below the chosen pass line stores kcxf "0". Otherwise
                                // the student's existing py_cj credit for this course is kept,
                                // with py_kc.kcxf used when that credit is empty or "0". With
                                // xwkjgcj 60, a score of 75 keeps an existing credit of 2.
                                if (droxwk1.SelectedValue == "1")//学位课程
                                {
                                    //如果是不及格
                                    if (decimal.Parse(txtcj.Text) < decimal.Parse(dt.Rows[0]["xwkjgcj"].ToString()))
                                        kcxf = "0";
                                    else
                                    {
                                        kcxf = ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select top 1 kcxf from py_cj where kcbh='" + SqlStr(lblkcbh.Text) + "' and xh='" + SqlStr(lblxh.Text) + "'"), "").ToString();//取学生的成绩学分
                                        if (kcxf == "" || kcxf == "0")//如果没有就取该课程的学分
                                            kcxf = ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select  kcxf from py_kc where kcbh='" + SqlStr(lblkcbh.Text) + "' "), "").ToString();
                                    }
                                }
                                else//非学位课程
                                {
                                    //如果是不及格
                                    if (decimal.Parse(txtcj.Text) < decimal.Parse(dt.Rows[0]["fxwkjgcj"].ToString()))
                                        kcxf = "0";
                                    else
                                    {
                                        kcxf = ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select top 1 kcxf from py_cj where kcbh='" + SqlStr(lblkcbh.Text) + "' and xh='" + SqlStr(lblxh.Text) + "'"), "").ToString();//取学生的成绩学分
                                        if (kcxf == "" || kcxf == "0")//如果没有就取该课程的学分
                                            kcxf = ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select  kcxf from py_kc where kcbh='" + SqlStr(lblkcbh.Text) + "' "), "").ToString();
                                    }
                                }
							}
                            //判断录入的成绩
							cj  = txtcj.Text;
							//原成绩
							if(txtycj.Text=="")
								tj="0";
							else
								tj=txtycj.Text;
						}
						else//等级制课程的成绩
						{
							// On this path the fallback to py_kc.kcxf happens only when the
							// existing credit is "0", not when it is empty. The stored score comes
							// from drpCJ and the history's old value comes from drpCJ1.
							kcxf = ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting()  ,CommandType.Text,"select top 1 kcxf from py_cj where kcbh='"+SqlStr(lblkcbh.Text)+"' and xh='"+SqlStr(lblxh.Text)+"'"),"").ToString();//取学生的成绩学分
                            if (kcxf == "0")//如果没有就取该课程的学分
                                kcxf = ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting()  ,CommandType.Text,"select  kcxf from py_kc where kcbh='"+SqlStr(lblkcbh.Text)+"' "),"").ToString();
                            cj = drpcj.SelectedValue;
                            tj = drpcj1.SelectedValue;
						}
						//更新成绩，并插入修改历史记录
						sql="update py_cj set cj='"+SqlStr(cj)+"',xwk='"+SqlStr(droxwk1.SelectedValue)+"',kcxf='"+SqlStr(kcxf)+"',xxxq='"+SqlStr(droxxxq.SelectedValue)+"',"+
							"kslx='"+SqlStr(droCJsx.SelectedValue)+"',bz='"+SqlStr(txtbz.Text)+"' where id='"+SqlStr(lblid.Text)+"'";
						// The row is updated by its id. The history row records the old value tj
						// as cj1 and the new value cj as cj2, together with the session user name
						// and today's date as yyyy-MM-dd.
						GmisData.SqlData.ExecuteNonQuery(objtrans,CommandType.Text,sql);
						sql=" insert into py_cj_xgjl(xh,xqbh,kcbh,cj1,cj2,xgr,xgrq)values('"+SqlStr(lblxh.Text)+"','"+SqlStr(droxxxq.SelectedValue)+"','"+
							SqlStr(lblkcbh.Text)+"','"+SqlStr(tj)+"','"+SqlStr(cj)+"','"+SqlStr(ts.IsNull(this.Session["Gmis_LoginUserName"],"").ToString())+"','"+System.DateTime.Now.ToString("yyyy-MM-dd")+"')";
						GmisData.SqlData.ExecuteNonQuery(objtrans,CommandType.Text,sql);
                        // BindData runs after the commit so the grid shows the saved values.
                        objtrans.Commit();
						BindData();
					}
					catch
                    {
                        // A failure while writing rolls back both statements and shows a generic
                        // message. The code after the try blocks then still leaves edit mode.
                        objtrans.Rollback();
						PageCtrl.ShowMessage(this, "修改出错！");
					}
					finally
					{
						objConnection.Close();
					}
				}
			}
			catch(Exception ex)
			{
				// Other exceptions show their message and return, skipping the reset below, so the
				// grid stays in edit mode.
				PageCtrl.ShowMessage(this, ex.Message);
				return;
			}
    
			//退出修改模式
			this.dgData.EditItemIndex = -1;
			BindData();
            
		}

		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			this.dgData.EditItemIndex = -1;
			BindData();
			
		}
		//删除时
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
            string sXqbh = "";
            System.Data.DataTable dt = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select * from v_current_term").Tables[0];
            if (dt.Rows.Count > 0) sXqbh = dt.Rows[0]["termcode"].ToString();
			Label lblid=(Label)(e.Item.FindControl("lblid"));
			Label lblkcbh=(Label)(e.Item.FindControl("lblkcbh"));
			Label lblxxxq=(Label)(e.Item.FindControl("lblxxxq"));
			// One batch removes any py_cj_temp row for the session student, course and term, then
			// copies the py_cj row with this id into py_cj_temp. The py_cj delete is a separate
			// call, so it runs only if the copy batch did not throw.
			string sql =" delete py_cj_temp where xh='"+SqlStr(ts.IsNull(this.Session["xscjxg_xh"],"").ToString())+"' and kcbh='"+SqlStr(lblkcbh.Text)+"' and xxxq='"+SqlStr(lblxxxq.Text)+"' "+
				" insert into py_cj_temp(xh,termcode,xxxq,kcbh,bjid,cj,kcxf,cjsx,kslx,xklx,gghcj,xwbj,bz,xwk)";
			sql+="select xh,termcode,xxxq,kcbh,bjid,cj,kcxf,cjsx,kslx,xklx,gghcj,xwbj,bz,xwk from py_cj where id='"+SqlStr(lblid.Text)+"'";
			GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting()   ,CommandType.Text,sql);
			sql="delete from py_cj where id='"+SqlStr(lblid.Text)+"'";
			GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting()   ,CommandType.Text,sql);
			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The page is stored in Session because BindData reads the page index from there, not
			// from the event.
			this.Session["page1"]=e.NewPageIndex;
			BindData();
		}
		/// <summary>
		/// Returns true whenever decimal.Parse succeeds, so fractions are accepted: "85.5" gives
		/// true and "abc" gives false.
		/// </summary>
		public bool CtypeInt(string s)
		{
			decimal a=0.0M;
			try
			{
				a=decimal.Parse(s);
				return true;
			}
			catch
			{
				return false;
			}
		}

		//转义SQL字符串中的单引号
		private static string SqlStr(string s)
		{
			// Doubles each single quote for use inside a quoted SQL literal, so O'Neil becomes
			// O''Neil; null gives "".
			return s == null ? "" : s.Replace("'", "''");
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			// Redirects to the add page only when a student number is shown and drpxh's value has
			// an xm in xj.
			if (ts.IsNull(lblxh.Text, "").ToString() == "")
				Response.Write("<script>alert('请输入学号!');</script>");
			else if (ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting()  ,CommandType.Text, "select xm from xj where xh='"+SqlStr(drpxh.SelectedValue)+"'"), "").ToString() == "")
				Response.Write("<script>alert('没有该学生信息!,请联系管理员!');</script>");
			else
				Response.Redirect("xscjxgadd.aspx?exit=xls");
			
		}

        private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Each row that has the exam-type list fills it with its own query on dm_cjsx.
            DropDownList Drop = (DropDownList)e.Item.FindControl("drocjsx");
            Label lbljsx = (Label)e.Item.FindControl("lblcjsx");
            if (Drop != null)
            {
                Drop.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select * from dm_cjsx");
                Drop.DataTextField = "cjsx";
                Drop.DataValueField = "cjsxm";
                Drop.DataBind();
            }
            if (lbljsx != null && lbljsx != null)
            {
                // The row's colour comes from the lblcjsx text. The texts are distinct, so at most
                // one branch applies, and other texts keep the default colour.
                if (lbljsx.Text == "补考")
                    e.Item.ForeColor = Color.Red;
                if (lbljsx.Text == "免考")
                    e.Item.ForeColor = Color.OliveDrab;
                if (lbljsx.Text == "作弊")
                    e.Item.ForeColor = Color.DodgerBlue;
                if (lbljsx.Text == "缓考")
                    e.Item.ForeColor = Color.Magenta;
                if (lbljsx.Text == "重修")
                    e.Item.ForeColor = Color.Blue;
                if (lbljsx.Text == "旷考")
                    e.Item.ForeColor = Color.Crimson;
            }
        }

		private void txtxm_TextChanged(object sender, System.EventArgs e)
		{
		}
		//如果下拉框有更改的话，那么换下学号
		private void drpxh_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            // Updates the label and Session so later requests and the delete handler use the newly
            // chosen student, then rebinds for that student.
            lblxh.Text = drpxh.SelectedValue.ToString();
            Session["xscjxg_xh"] = lblxh.Text;
			BindData();
		}
	}
}
