/*
 * Builds the course plan for one major and one grade. The main grid dgData merges the program's
 * courses in PY_PYFA with the saved plan in PY_ZYPYJH and with courses added through a picker grid
 * dgDatakc, which lives in CoursePanel. Adding a course from the picker writes a row to
 * py_zypyjh_tmp and rebinds both grids, and deleting from dgData removes the course from
 * py_zypyjh_tmp and py_zypyjh. cmdAdd checks the group choice counts, the credit minimums that
 * BindData left in two labels and overlap between degree and non-degree courses. It then replaces
 * every py_zypyjh row for the major and grade in one transaction and runs a stored procedure.
 * Every plan query takes the major and grade from the two drop-downs through PlanParams, and grid
 * paging and sorting come from Session.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI.WebControls;
using Nsoft.Common;
using GmisData;
using System.Data.SqlClient;


namespace Gmis.Scheduling
{
	/// <summary>
	/// Code-behind page; its controls are bound by the markup, and the events are wired in
	/// InitializeComponent.
	/// </summary>
	public class MajorCoursePlanPage : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.DropDownList GradeDropDown;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		/// <summary>
		/// Holds the minimum total credits that BindData set; cmdAdd parses it back, so it must
		/// contain a number.
		/// </summary>
		protected System.Web.UI.WebControls.Label TotalCreditsLabel;
		/// <summary>
		/// Holds the minimum degree credits that BindData set; cmdAdd compares the ticked degree
		/// credits against it.
		/// </summary>
		protected System.Web.UI.WebControls.Label DegreeCreditsLabel;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.Label lbltitle;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.LinkButton choosekc;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.ImageButton Imagebutton2;
		/// <summary>
		/// Filters the picker by yxsh; the empty first item that BindDrop inserts means no filter.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList txtYXSH;
		protected System.Web.UI.WebControls.TextBox txtSeachkc;
		protected System.Web.UI.WebControls.LinkButton cmdSeachEmp;
		protected System.Web.UI.WebControls.DataGrid dgDatakc;
		protected System.Web.UI.WebControls.ValidationSummary valSum;
		protected System.Web.UI.WebControls.DropDownList MajorDropDown;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		/// <summary>
		/// Holds the course picker; it is hidden on the first request and shown by every handler
		/// that rebinds dgDatakc.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlTable CoursePanel;
	

		/// <summary>
		/// Binds only on the first request; on postbacks the grids keep their posted state, and
		/// each handler rebinds what it changes.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{

			if (! IsPostBack) 
			{
				// Must run before BindData, because BindData reads the selected major and grade
				// from the drop-downs this fills.
				BindDrop();
                BindData();
				
				CoursePanel.Visible=false;
			}
		}


		private SqlParameter[] PlanParams(params SqlParameter[] extra)
		{
			SqlParameter[] prams = new SqlParameter[extra.Length + 2];
			prams[0] = new SqlParameter("@zydm", MajorDropDown.SelectedValue);
			prams[1] = new SqlParameter("@nj", GradeDropDown.SelectedValue);
			extra.CopyTo(prams, 2);
			return prams;
		}


		private void BindData()
		{
            
            // The first half lists program courses of xsfl '20' for the grade, left-joined to the
            // saved plan so that saved credits, semester and note override the program's values;
            // zt is 1 when a saved row exists. The second half adds picker courses from the temp
            // table as non-degree rows with zt 1. zu1 describes a group: with zu 'A', zunum1 2,
            // zunum2 3 it reads 第A组，选2-3门 followed by sm, and with zunum2 0 it reads 第A组，选2门.
            string Sql="select a.kcbh,";
            Sql+=" kcmc=(select kcmc from PY_KC where a.kcbh=PY_KC.kcbh),";
			Sql+=" case when xwk='1' then '学位课' else '非学位课' end xklx,";
			Sql+=" isnull(b.kcxf,a.kcxf) kcxf,a.kcxs,";
            Sql+=" case when b.xxxq is null then a.kksj else convert(varchar(2),b.xxxq) end  xxxq,";
            Sql+=" kksj,";
            Sql+=" case when b.kcbh is null then 0 else 1 end zt,";
            Sql+=" a.zu,a.zunum1,a.zunum2,";
            Sql+=" case when isnull(a.zu,'')<>'' then '第'+ a.zu+'组，选'+convert(varchar(2),a.zunum1)+case when a.zunum2=0 then '' else '-'+convert(varchar(2),a.zunum2,0) end+'门'+convert(varchar(20),sm) else '' end zu1,";
            Sql+=" isnull(b.bz,a.bz) bz";
            Sql+=" from PY_PYFA a left join PY_ZYPYJH b on a.kcbh=b.kcbh and b.zydm=@zydm and b.nj=@nj ";  
			Sql+=" where  a.zydm=@zydm and a.xsfl='20' and a.nd=@nj ";
            Sql+=" union all";
            Sql+=" select a.kcbh,";
            Sql+=" b.kcmc,";
            Sql+=" '非学位课' xklx,a.kcxf,b.kczxs kcxs,a.xxxq,";
            Sql+=" b.kkjj kksj,1 zt,'' zu,0 zunum1,0 zunum2,''zu1,isnull(a.bz,'') bz";
            Sql+=" from PY_ZYPYJH_tmp a,PY_KC b ";
			Sql+=" where a.xklx=0 and a.kcbh=b.kcbh and a.zydm=@zydm and a.nj=@nj";
            Sql+=" order by xklx desc,a.zu,a.kcbh ";
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,Sql,PlanParams()).Tables[0].DefaultView;
            // The page index comes from Session["page"] and defaults to 0.
            dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"], "0").ToString());
            string jhzdSort = ts.IsNull(Session["pyfa_jhzdsort"], "").ToString();
            // A stored column sort is applied after zu so that the rows of one group stay
            // adjacent, which cmdAdd's group check needs; an empty sort keeps the SQL order.
            dv.Sort = jhzdSort == "" ? "" : "zu," + jhzdSort;
            dgData.PageSize=int.Parse(sPageSize);
            dgData.DataSource =dv;
			// DataBind throws when the stored page index is beyond the page count, for example
			// after rows were removed; the retry moves to the last page.
			try
			{
				dgData.DataBind();
			}
            catch
			{
				dgData.CurrentPageIndex = dgData.PageCount -1;
				dgData.DataBind();
			}


			// The totals run over every row of the underlying table, not just the current page,
			// and are not affected by the view's sort.
			decimal kcxwcount=0;
			decimal kcfxwcount=0;
			decimal kcxfxw=0;
			decimal kcxffxw=0;
			decimal kmxwxz=0;
			decimal kxxfxw=0;
			for(int i=0;i<dv.Table.Rows.Count;i++)
			{
				// Degree rows count toward the label whether or not they are ticked.
				if(dv.Table.Rows[i]["xklx"].ToString()=="学位课")
				{
					kcxwcount+=1;
					kcxfxw+=decimal.Parse(dv.Table.Rows[i]["kcxf"].ToString());
					if(dv.Table.Rows[i]["zt"].ToString()=="1")
					{
						kmxwxz+=1;
						kxxfxw+=decimal.Parse(dv.Table.Rows[i]["kcxf"].ToString());
					}
				}
				else if(dv.Table.Rows[i]["xklx"].ToString()=="非学位课" && dv.Table.Rows[i]["kcbh"].ToString().Substring(0,1).ToUpper()!="T")
				{
					kcfxwcount+=1;
					kcxffxw+=decimal.Parse(dv.Table.Rows[i]["kcxf"].ToString());
				}
			}
			
			// Shows the size of the whole program, not of the current selection.
			lbltitle.Text="当前学位课:"+kcxwcount.ToString()+"门,"+kcxfxw+"学分";
			lbltitle.Text +=" 非学位课:"+kcfxwcount.ToString()+"门,"+kcxffxw+"学分";


			// Only the first matching row is used.
			string Sql1="select xwxf,zxf from py_pyfa_m where zydm=@zydm and xsfl='20' and nd=@nj";
			DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, Sql1, PlanParams()).Tables[0];
			if(dt.Rows.Count>0)
			{
				Label1.Text ="本专业最低要求(学位分:"+dt.Rows[0]["xwxf"].ToString()+" 总学分:"+dt.Rows[0]["zxf"].ToString()+")";
				// cmdAdd reads the minimums back from these labels. They are 0 when no py_pyfa_m
				// row matches.
				this.TotalCreditsLabel.Text=dt.Rows[0]["zxf"].ToString();
				this.DegreeCreditsLabel.Text=dt.Rows[0]["xwxf"].ToString();
			}
			else
			{
				Label1.Text="本专业最低要求(学位分:0 总学分:0)";
				this.TotalCreditsLabel.Text="0";
				this.DegreeCreditsLabel.Text="0";
			}
		}

		private void BindDrop()
		{
			
			// txtYXSH is filled first and gets an empty "please choose" item at the top.
			DataView dvyx = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs  order by xsbh ").Tables[0].DefaultView;
			txtYXSH.DataSource		 = dvyx;
			txtYXSH.DataTextField    = "xsmc";
			txtYXSH.DataValueField   = "xsbh";
			txtYXSH.DataBind();
			txtYXSH.Items.Insert(0, new ListItem("--请选择--", ""));
            // The grades are sorted descending, so when the majors are queried below, the selected
            // grade is the most recent one.
            this.GradeDropDown.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select distinct nj from xj order by nj desc");
            this.GradeDropDown.DataTextField="nj";
            this.GradeDropDown.DataValueField="nj";
            this.GradeDropDown.DataBind();            
            // Lists only majors that have xj records of xsfl '20' in the selected grade.
            this.MajorDropDown.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select xwzydm,xwzymc from xk_sbxwzy where xwzydm in (select distinct zydm from xj where xsfl='20' and nj=@nj)", new SqlParameter("@nj", this.GradeDropDown.SelectedValue)).Tables[0].DefaultView;
            this.MajorDropDown.DataTextField="xwzymc";
            this.MajorDropDown.DataValueField="xwzydm";
            this.MajorDropDown.DataBind();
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
            this.GradeDropDown.SelectedIndexChanged += new System.EventHandler(this.drpnj_SelectedIndexChanged);
            this.MajorDropDown.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged);
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            this.choosekc.Click += new System.EventHandler(this.choosekc_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
            this.Imagebutton2.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton2_Click);
            this.txtYXSH.SelectedIndexChanged += new System.EventHandler(this.txtYXSH_SelectedIndexChanged);
            this.cmdSeachEmp.Click += new System.EventHandler(this.cmdSeachEmp_Click);
            this.dgDatakc.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgDatakc_PageIndexChanged);
            this.dgDatakc.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgDatakc_SortCommand);
            this.dgDatakc.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgDatakc_UpdateCommand);
            this.dgDatakc.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgDatakc_DeleteCommand);
            this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);
            
        }
		#endregion
        
        /// <summary>
        /// Header, footer and pager items have a negative ItemIndex, so only data rows get the
        /// hover highlight.
        /// </summary>
        private void dgData_ItemCreated(Object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
            LinkButton lbtn = (LinkButton)e.Item.FindControl("LinkButton1");
            // Returning the confirm result cancels the delete postback when the user declines.
            if (lbtn != null) lbtn.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");

        }

        /// <summary>
        /// Cell positions used here and in cmdAdd: 1 group, 3 minimum, 4 maximum, 5 course code, 7
        /// type label, 8 credits.
        /// </summary>
        private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                CheckBox chk = (CheckBox)e.Item.FindControl("chkSel");
                // Counts program rows that list this course as non-degree (xwk '0'); the query
                // runs once per bound row.
                string wxs = SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select count(kcbh) from py_pyfa where zydm=@zydm and xsfl='20' and nd=@nj and kcbh=@kcbh and xwk='0'", PlanParams(new SqlParameter("@kcbh", e.Item.Cells[5].Text))).ToString();
                LinkButton lb=(LinkButton)e.Item.FindControl("LinkButton1");
                if (chk != null)
                {
                    // Rows already in the saved plan or added through the picker start ticked.
                    chk.Checked = ((DataRowView)e.Item.DataItem)["zt"].ToString().Equals("1");
                    if (e.Item.Cells[7].Text != "学位课")
                    {            
                        // An empty bound cell renders as "&nbsp;", so this means the row has no
                        // group. Its checkbox is hidden, and cmdAdd then always saves the row.
                        if (e.Item.Cells[1].Text=="&nbsp;") chk.Visible = false;
                        // The delete link is offered only for non-degree courses with no
                        // non-degree row in the program, such as courses added through the picker.
                        if (int.Parse(wxs) > 0) lb.Visible = false;
                        else lb.Visible = true;
                    }
                    else
                    {
                        // Degree courses never get a delete link.
                        lb.Visible = false;
                        if (e.Item.Cells[1].Text == "&nbsp;") chk.Visible = false; 
                    }
                }
                DropDownList drpxq = (DropDownList)e.Item.FindControl("drpxq");
                Label lblkksj=(Label)e.Item.FindControl("lblkksj");
                Label lblxxxq=(Label)e.Item.FindControl("lblkkxq");
                // Preselects the semester that BindData chose into lblkkxq.
                if (drpxq != null) PageCtrl.SetDrpValue(drpxq, lblxxxq.Text);
                // Degree courses have a locked semester unless lblkksj holds 9; all other rows can
                // edit it.
                if (lblkksj.Text != "9" && e.Item.Cells[7].Text.Trim() == "学位课") drpxq.Enabled = false;
                else drpxq.Enabled = true;
                // A matching xxdm in syspara locks the semester on every row, overriding the line
                // above.
                if (SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select xxdm from syspara").ToString() == "10351") drpxq.Enabled = false;
            }
        }
        private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            // Clicking the same column twice switches to descending. For column kcbh the stored
            // value goes "kcbh", then "kcbh desc", then back to "kcbh", because "kcbh desc" no
            // longer equals the expression.
            if (ts.IsNull(Session["pyfa_jhzdsort"], "").ToString() == e.SortExpression)
                Session["pyfa_jhzdsort"] = e.SortExpression + " desc";
            else
                Session["pyfa_jhzdsort"] = e.SortExpression;
            BindData();
        }


		/// <summary>
		/// Lists catalogue courses with pybj other than '2', leaving out courses that are already
		/// non-degree in the program or already added to the temp table for this major and grade.
		/// </summary>
		private void BindDataKc()
		{
            
            string Sql = "select kcbh,kcmc,pybj,kcxf,kczxs,";
            // Other kkjj values give a null season.
            Sql+="case when kkjj='0' then '春季' when kkjj='2' then '春秋季' when kkjj='1' then '秋季' end kkjj from py_kc where pybj<>'2' ";
            Sql += " and kcbh not in (select kcbh from py_pyfa where zydm=@zydm and nd=@nj and xwk='0' and xsfl='20' " +
                " union select kcbh from py_zypyjh_tmp where zydm=@zydm and nj=@nj)"; 
            if (txtYXSH.SelectedValue != "") Sql += " and yxsh=@yxsh";
			// Matches the search text anywhere in the course code or the name.
			if (txtSeachkc.Text != "") Sql+=" and (kcbh like '%'+@kc+'%' or kcmc like '%'+@kc+'%') ";
            
            Sql += " order by kcbh ";

            // @yxsh and @kc are always passed, even when the filters above did not add them to the
            // text.
            DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, Sql, PlanParams(new SqlParameter("@yxsh", txtYXSH.SelectedValue), new SqlParameter("@kc", txtSeachkc.Text))).Tables[0].DefaultView;
            // The picker keeps its own page and sort keys in Session, separate from dgData's, and
            // uses the same out-of-range retry as BindData.
            dgDatakc.CurrentPageIndex = int.Parse(ts.IsNull(Session["zyxwspyjhkcpage"], "0").ToString());
            dv.Sort = ts.IsNull(Session["zyxwspyjhkcsort"], "").ToString();
            dgDatakc.PageSize = int.Parse(sPageSize);
            dgDatakc.DataSource = dv;
            try
            {
                dgDatakc.DataBind();
            }
            catch
            {
                dgDatakc.CurrentPageIndex = dgDatakc.PageCount - 1;
                dgDatakc.DataBind();
            }
		}

		private void dgDatakc_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			CoursePanel.Visible=true;
			this.Session["zyxwspyjhkcpage"] = e.NewPageIndex;
			BindDataKc();
		}

		/// <summary>
		/// Toggles ascending and descending the same way as dgData_SortCommand, under the picker's
		/// own key.
		/// </summary>
		private void dgDatakc_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			CoursePanel.Visible=true;
			if (ts.IsNull(Session["zyxwspyjhkcsort"], "").ToString() == e.SortExpression)
				Session["zyxwspyjhkcsort"] = e.SortExpression + " desc";
			else
				Session["zyxwspyjhkcsort"] = e.SortExpression;
			BindDataKc();
		}

		private void cmdSeachEmp_Click(object sender, System.EventArgs e)
		{
			CoursePanel.Visible=true;
			BindDataKc();
		}

		private void Imagebutton2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			CoursePanel.Visible=false;
		}

		private void choosekc_Click(object sender, System.EventArgs e)
		{
			CoursePanel.Visible=true;
			// Preselects the filter with the login user's value from Session before listing
			// courses.
			PageCtrl.SetDrpValue(txtYXSH, Session["Gmis_LoginUserYx"].ToString());
			BindDataKc();  
		}

		/// <summary>
		/// The picker's Update command adds the course in Cells[0] to the temp table. Deleting
		/// first keeps a repeated click from adding a second row; the new row gets xklx 0, semester
		/// 1 and an empty note.
		/// </summary>
		private void dgDatakc_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
            string strSQL;
            strSQL = "delete from py_zypyjh_tmp where zydm=@zydm and kcbh=@kcbh and nj=@nj"
                + " insert into py_zypyjh_tmp (nj,zydm,kcbh,xklx,kcxf,xxxq,bz,kclx)";
            strSQL += "select @nj nj, @zydm zydm,kcbh,0 xklx,kcxf,1 xxxq,'' bz,kclbm kclx from py_kc where kcbh=@kcbh";
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, strSQL, PlanParams(new SqlParameter("@kcbh", e.Item.Cells[0].Text)));

            // Collects the codes of visible ticked rows before rebinding, because BindData resets
            // each tick from zt and would drop unsaved ticks; hidden checkboxes are skipped since
            // cmdAdd saves those rows anyway.
            string ctlName="";
            for(int i=0;i<dgData.Items.Count;i++)
               {
                DataGridItem dr=dgData.Items[i];
                  CheckBox ckb=(CheckBox)dr.FindControl("chkSel");
                  if (ckb.Visible && ckb.Checked) 
                  {
                      ctlName = ctlName + dr.Cells[5].Text + ",";
                  }
            }
            BindData();
            BindDataKc();
            if (ctlName != "")
            {
                // Ticks on K1 and K2 give "K1,K2"; after the rebind each row whose code matches is
                // ticked again.
                Session["chkStatus"] = ctlName.Substring(0, ctlName.Length - 1);
                string[] name = ts.IsNull(Session["chkStatus"], "").ToString().Split(',');
                for (int j = 0; j < name.Length; j++)
                {
                    for (int i = 0; i < dgData.Items.Count; i++)
                    {
                        DataGridItem dr = dgData.Items[i];
                        CheckBox ckb = (CheckBox)dr.FindControl("chkSel");
                        if (dr.Cells[5].Text == name[j].ToString()) ckb.Checked = true;
                    }
                }
            }

		}

		private void dgDatakc_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
		}
        

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{


			int i=0;
			DataGridItem dr; 
			string j="";  //用来记录学分大类(如:英语) 
			Int32 n=0;   //用来记录要求选择的最大门数
			Int32 m=0;   //用来记录要求选择的最小门数
			Int32 p=0;  //用来记录已选的门数
			decimal xwkxf=0;   //选择的学位课程学分
			decimal fxwkxf=0;  //选择的非学位课程学分
			string strSql="";  //用来记录执行的sql语句
			List<SqlParameter> rowParams = new List<SqlParameter>();  //sql语句中各行课程的参数
            strSql = "delete from py_zypyjh where zydm=@zydm and nj=@nj ";   //删除原有数据   
            
			for(i=0;i<dgData.Items.Count;i++)
			{
				dr = dgData.Items[i];//取得每一行
				CheckBox ckb =(CheckBox)dr.FindControl("chkSel");   //checkbox控件
                TextBox txtbz = (TextBox)dr.FindControl("txtbz");//备注
                DropDownList drpxq = (DropDownList)dr.FindControl("drpxq");//学期
				if(dr.Cells[7].Text!="学位课")    //学位课非学位课分别进行处理
				{
					if(ckb.Checked==true || (ckb.Visible==false))
                    {
                        // Credits of non-degree courses whose code starts with T are not counted
                        // toward the total.
                        if (((DataGridItem)dgData.Items[i]).Cells[5].Text.Substring(0, 1).ToUpper() != "T") fxwkxf = fxwkxf + decimal.Parse(dr.Cells[8].Text);
                        strSql = strSql + "   insert into py_zypyjh (nj,zydm,kcbh,xklx,kcxf,xxxq,bz,kclx)";
                        // A non-degree row takes its kcxf and kclx from the catalogue, py_kc.
                        strSql = strSql + " select @nj nj, @zydm zydm,kcbh,0 xklx,kcxf,@xq" + i + " xxxq,@bz" + i + " bz,kclbm kclx from py_kc where kcbh=@kcbh" + i + "  ";    //选修课插入
                        rowParams.Add(new SqlParameter("@xq" + i, drpxq.SelectedValue));
                        rowParams.Add(new SqlParameter("@bz" + i, txtbz.Text));
                        rowParams.Add(new SqlParameter("@kcbh" + i, dr.Cells[5].Text));
                        // Runs at once, outside the batch; when the course is also in the temp
                        // table, the batch copies the chosen semester there as well.
                        int strcount = int.Parse(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select count(zydm) from py_zypyjh_tmp where zydm=@zydm and nj=@nj and kcbh=@kcbh", PlanParams(new SqlParameter("@kcbh", dr.Cells[5].Text))).ToString());
                        if (strcount > 0)
                        {
                            strSql = strSql + " update py_zypyjh_tmp set xxxq=@xq" + i + " where zydm=@zydm and nj=@nj and kcbh=@kcbh" + i + " ";

                        }
                    }   
						
						// Group limits are checked only when a row with a new group label appears,
						// so the rows of one group must be adjacent. The ORDER BY on a.zu keeps
						// them together, and a column sort stored in Session is applied after zu. For a
						// group with min 2 and max 3, 2 or 3 ticks pass. With max 0, exactly min
						// must be ticked. Rows with an empty group cell leave the counters alone.
						if(dr.Cells[1].Text!="&nbsp;")
							if(j!=dr.Cells[1].Text)
							{
								// When a new label appears, the previous group is judged. On the
								// first labelled row j is empty and m, n and p are 0, so the check
								// passes.
								if(n>0)
								{
									if(p<m || p>n)
									{
										PageCtrl.ShowMessage(this, j+",z"+p+"门");
										return;
									}
								}
								else
								{
									if(p<m || p>m)
									{
										PageCtrl.ShowMessage(this, j+",你选择了"+p+"门");
										return;
									}
								}
								p=0;
								// The minimum and maximum come from cells 3 and 4 of the group's
								// row.
								m=int.Parse(dr.Cells[3].Text.Trim());
								n=int.Parse(dr.Cells[4].Text.Trim());
								j=dr.Cells[1].Text;
								if(ckb.Checked)p++;
							}
							else
							{
								if(ckb.Checked)p++;
								m=int.Parse(dr.Cells[3].Text.Trim());
								n=int.Parse(dr.Cells[4].Text.Trim());
								j=dr.Cells[1].Text;
							}
                    
				}
				else  //学位课
				{
					if(ckb.Checked==true || (ckb.Visible==false)){
						xwkxf=xwkxf+decimal.Parse(dr.Cells[8].Text);
						strSql=strSql+"  insert into py_zypyjh (nj,zydm,kcbh,xklx,kcxf,xxxq,bz,kclx)";
                        // A degree row takes its kcxf and kclx from the program, py_pyfa, not from
                        // the catalogue.
                        strSql = strSql + " select @nj nj, @zydm zydm,kcbh,1 xklc,kcxf,@xq" + i + " xxxq,@bz" + i + " bz,kclx from py_pyfa where zydm=@zydm and nd=@nj and xsfl='20' and kcbh=@kcbh" + i + "  ";    //学位课插入
                        rowParams.Add(new SqlParameter("@xq" + i, drpxq.SelectedValue));
                        rowParams.Add(new SqlParameter("@bz" + i, txtbz.Text));
                        rowParams.Add(new SqlParameter("@kcbh" + i, dr.Cells[5].Text));
					}
						
						// Degree rows share the same group counters as non-degree rows, so a group
						// can continue across rows of both types.
						if(dr.Cells[1].Text!="&nbsp;")
							if(j!=dr.Cells[1].Text)
							{
								if(n>0)
								{
									if(p<m || p>n)
									{
										PageCtrl.ShowMessage(this, j+",z"+p+"门");
										return;
									}
								}
								else
								{
									if(p<m || p>m)
									{
										PageCtrl.ShowMessage(this, j+",你选择了"+p+"门");
										return;
									}
								}
								p=0;
								m=int.Parse(dr.Cells[3].Text.Trim());
								n=int.Parse(dr.Cells[4].Text.Trim());
								j=dr.Cells[1].Text;
								if(ckb.Checked)p++;
							}
							else
							{
								if(ckb.Checked)p++;
								m=int.Parse(dr.Cells[3].Text.Trim());
								n=int.Parse(dr.Cells[4].Text.Trim());
								j=dr.Cells[1].Text;
							}
				}
			}
			// The last group is never followed by a new label, so it is checked here.
			if(n>0)
			{
				if(p<m || p>n)
				{
					PageCtrl.ShowMessage(this, j+",你选择了"+p+"门");
					return;
				}
			}
			else
			{
				if(p<m || p>m)
				{
					PageCtrl.ShowMessage(this, j+",你选择了"+p+"门");
					return;
				}
			}
			// The minimums are those of the major and grade that were current at the last
			// BindData.
			if(xwkxf<decimal.Parse(DegreeCreditsLabel.Text.Trim()))
			{
				PageCtrl.ShowMessage(this, "学位学分"+xwkxf+"分小于本专业最低要求学位分"+DegreeCreditsLabel.Text.Trim()+"分");
				return;
			}
			if(xwkxf+fxwkxf<decimal.Parse(TotalCreditsLabel.Text.Trim()))
			{
				PageCtrl.ShowMessage(this, "总学分"+(xwkxf+fxwkxf)+"分小于本专业最低要求总学分"+TotalCreditsLabel.Text.Trim()+"分");
				return;
			}
            // Runs before the batch, so it compares ticked degree courses with the non-degree rows
            // of the plan saved earlier.
            for (i = 0; i < dgData.Items.Count; i++)
            {
                CheckBox ckb = (CheckBox)dgData.Items[i].FindControl("chkSel");
                if (ckb != null && dgData.Items[i].Cells[7].Text == "学位课" && ckb.Checked)
                {
                    if (SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select count(kcbh) from py_zypyjh where kcbh=@kcbh and zydm=@zydm and nj=@nj and xklx='0'", PlanParams(new SqlParameter("@kcbh", dgData.Items[i].Cells[5].Text))).ToString() != "0")
                    {
                        PageCtrl.ShowMessage(this, "课程编号为" + dgData.Items[i].Cells[5].Text + "的课程不能在学位课和非学位课中同时选择，请核实!");
                        return;
                    }
                }
            }
            // The batch runs in one transaction; on failure it is rolled back, and the previous
            // plan rows stay as they were.
            SqlConnection mycon = new SqlConnection(DbConfig.GetSetting());
            mycon.Open();
            SqlTransaction trans = mycon.BeginTransaction();
            try
            {
                SqlData.ExecuteNonQuery(trans, CommandType.Text, strSql, PlanParams(rowParams.ToArray()));
                trans.Commit();
                BindData();
                PageCtrl.ShowMessage(this, "保存成功!");
            }
            catch
            {
                trans.Rollback();
                PageCtrl.ShowMessage(this, "保存出错!学位课与非学位课中有重复的课程,请删除重复的非学位课程。");
            }
            finally
            {
                mycon.Close();
            }
            // The stored procedure takes the grade and major as VarChar and runs on its own
            // connection, outside the transaction above.
            SqlParameter[] prams = new SqlParameter[2];
            prams[0] = new SqlParameter("@nj", SqlDbType.VarChar);
            prams[1] = new SqlParameter("@zydm", SqlDbType.VarChar);
            prams[0].Value = GradeDropDown.SelectedValue;
            prams[1].Value = MajorDropDown.SelectedValue;
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.StoredProcedure, "p_sczyxwspyjh_zy_proc", prams);
            PageCtrl.ShowMessage(this, "提交成功");
		}


		private void txtYXSH_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Shows the picker again and lists courses under the new filter.
			CoursePanel.Visible=true;
			BindDataKc();
		}


        private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Rebinding discards any ticks that have not been saved.
            BindData();
        }


        private void drpnj_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Changing the year rebinds the major list and then the grid for the selected major.
            this.MajorDropDown.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select xwzydm,xwzymc from xk_sbxwzy where xwzydm in (select distinct zydm from xj where xsfl='20' and nj=@nj)", new SqlParameter("@nj", this.GradeDropDown.SelectedValue)).Tables[0].DefaultView;
            this.MajorDropDown.DataTextField = "xwzymc";
            this.MajorDropDown.DataValueField = "xwzydm";
            this.MajorDropDown.DataBind();
            // BindData picks up the major selected after the rebind.
            BindData();
        }

        private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
        {
            // The course code comes from the grid's data key, not from a cell.
            string kcbh = dgData.DataKeys[e.Item.ItemIndex].ToString();
            string strSql;
            strSql = "delete from py_zypyjh_tmp where kcbh=@kcbh and zydm=@zydm and nj=@nj";
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, strSql, PlanParams(new SqlParameter("@kcbh", kcbh)));
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, strSql, PlanParams(new SqlParameter("@kcbh", kcbh)));
            // Also removes the course from the saved plan, so the deletion takes effect without
            // cmdAdd.
            strSql = "delete from py_zypyjh where kcbh=@kcbh and zydm=@zydm and nj=@nj";
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, strSql, PlanParams(new SqlParameter("@kcbh", kcbh)));
            // Keeps the unsaved ticks across the rebind, the same way dgDatakc_UpdateCommand does.
            string ctlName = "";
            for (int i = 0; i < dgData.Items.Count; i++)
            {
                DataGridItem dr = dgData.Items[i];
                CheckBox ckb = (CheckBox)dr.FindControl("chkSel");
                if (ckb.Visible && ckb.Checked) 
                {
                    ctlName = ctlName + dr.Cells[5].Text +",";
                }
            }

            BindData();

            if (ctlName != "")
            {
                Session["chkStatus"] = ctlName.Substring(0, ctlName.Length - 1);
                string[] name = ts.IsNull(Session["chkStatus"], "").ToString().Split(',');
                for (int j=0;j<name.Length;j++)
                { 
                    for (int i = 0; i < dgData.Items.Count; i++)
                    {
                        DataGridItem dr = dgData.Items[i];
                        CheckBox ckb = (CheckBox)dr.FindControl("chkSel");
                        if (dr.Cells[5].Text == name[j].ToString()) ckb.Checked = true;
                    }
                }
            }
        }
 
	}
}
