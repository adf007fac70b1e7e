/*
 * Lists grade records from py_cj for one department, term, course and class, and lets the user
 * edit or delete single records. The four drop-down lists cascade in the order department, term,
 * course, class, because each query filters on the selected values of the lists before it.
 * BindData runs the query from BuildSQL and restores the page index and sort order kept in
 * session. When a row is saved, the course's sj value in py_kc picks how the grade is read: "1"
 * takes it from a list filled from cjlrfs, and any other value takes a number from 0 to 100. The
 * saved row and a record of the change are then written together in one transaction.
 */
using System;
using System.Data;
using System.Drawing;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
namespace Gmis.Grades
{
	/// <summary>
	/// The page state shared across requests is kept in session under "page", "xlscjcxkcbhsort" and
	/// "sfdypscj", and the rest is kept in the controls' view state.
	/// </summary>
	public class xls_cjcx_kcbh : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DropDownList droxq;
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.WebControls.DropDownList drpbj;
		protected System.Web.UI.WebControls.DropDownList drpkc;
		protected System.Web.UI.WebControls.CheckBox chksfdypscj;
		protected System.Web.UI.WebControls.LinkButton linkPrint;

	
		/// <summary>
		/// Lists and grid are filled only on the first request; postbacks keep them from view state
		/// and change them through the event handlers.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)                                                   
			{
				this.BindDrop();
				this.BindData();

                // Session "sfdypscj" holds "1" or "0" to match the checkbox, and the checkbox
                // handler and the print handler set it the same way.
                if (this.chksfdypscj.Checked)
                    Session["sfdypscj"] = "1";
                else
                    Session["sfdypscj"] = "0";
			}
		}
		/// <summary>
		/// Doubles each single quote so a value can sit inside a quoted SQL literal, for example
		/// O'Neil becomes O''Neil; null becomes an empty string.
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}
		private void BindDrop()
		{
			// Only departments whose xsbh starts with the session value Gmis_LoginUserYx are
			// shown, so that session value must be set or ToString throws.
			this.drpyx.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs where xsbh like '"+SqlText(Session["Gmis_LoginUserYx"].ToString())+"%' order by xsbh").Tables[0].DefaultView;
			this.drpyx.DataTextField="xsmc";
			this.drpyx.DataValueField="xsbh";
			this.drpyx.DataBind();
			// Starts the chain department, term, course, class; calling the list binders in any
			// other order would filter on stale selections.
			this.BindDropXq();
		}
		private void BindDropKc()
		{
			// Distinct courses taught in the selected term by the selected department; the text
			// shows code and name, and the value is kcbh alone.
			this.drpkc.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct kcbh,kcbh+' '+kcmc as kcmc from  py_kkbj where termcode='"+SqlText(this.droxq.SelectedValue)+"' and yx='"+SqlText(this.drpyx.SelectedValue)+"'").Tables[0].DefaultView;
			this.drpkc.DataTextField="kcmc";
			this.drpkc.DataValueField="kcbh";
			this.drpkc.DataBind();
			this.BindDropBj();

		}
		private void BindDropBj()
		{
			// The value is the py_kkbj id, which BuildSQL compares with bjid.
			this.drpbj.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select id,bjmc from py_kkbj where termcode='"+SqlText(this.droxq.SelectedValue)+"' and kcbh='"+SqlText(this.drpkc.SelectedValue)+"' and yx='"+SqlText(this.drpyx.SelectedValue)+"'").Tables[0].DefaultView;
			this.drpbj.DataTextField="bjmc";
			this.drpbj.DataValueField="id";
			this.drpbj.DataBind();
		}
		private void BindDropXq()
		{
			// Only terms that have classes for the selected department appear, highest termcode
			// first, so the first entry is selected by default.
			this.droxq.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select termcode,termname from py_tabterm where termcode in(select termcode from py_kkbj where yx='"+ SqlText(drpyx.SelectedValue) +"') order by termcode desc ").Tables[0].DefaultView;
			this.droxq.DataTextField="termname";
			this.droxq.DataValueField="termcode";
			this.droxq.DataBind();
			this.BindDropKc();
		}
		
			
		/// <summary>
		/// Rebinds the grid from BuildSQL, applying the page index and sort order kept in session.
		/// </summary>
		private void BindData()
		{

			DataView dw=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL(false)).Tables[0].DefaultView;
			// The count is of all rows the query returns, not of the rows on the current page.
			lblNum.Text="(共:"+dw.Table.Rows.Count.ToString()+"人)";
  			// A missing session page counts as 0.
  			this.dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString());
			// An empty sort keeps the ORDER BY from BuildSQL.
			dw.Sort=ts.IsNull(Session["xlscjcxkcbhsort"],"").ToString();
			this.dgData.PageSize=int.Parse(sPageSize);
			this.dgData.DataSource=dw;
            
            // Binding throws when the stored page index is past the last page, for example index 3
            // after a new filter leaves only two pages; the catch moves to the last page and binds
            // again.
            try
            {
                this.dgData.DataBind();
            }
            catch
            {
                this.dgData.CurrentPageIndex = dgData.PageCount - 1;
                this.dgData.DataBind();
            }
		}
        /// <summary>
        /// The cj column is built by a CASE: kslx '3' on a course whose sj is '0' shows '免修'; sj
        /// '1' shows the cjlrfs name whose lrcj equals cj; sj '0' with any other kslx shows cj
        /// rounded to an integer, so 78.5 becomes "79"; other cases give null.
        /// </summary>
        public string BuildSQL(bool print)
        {
            string sSQL = " select a.id,a.xh,c.xm,a.kcxf,case when a.kslx='3' and (select sj from py_kc where kcbh=a.kcbh)='0' then '免修' ";
	        // zymc is found in v_zy by an id made of the first character of the student's xsfl
	        // followed by zydm; xwk1 turns '1' and '0' into 是 and 否.
	        sSQL += "when (select sj from py_kc where kcbh=a.kcbh)='1' then (select mc from cjlrfs where lrcj=a.cj) when (select sj from py_kc where kcbh=a.kcbh)='0' and kslx<>'3' then convert(varchar,convert(int,round(a.cj,0))) end cj,a.gghcj,zymc=(select zymc from v_zy where  id=(select left(xsfl,1)+zydm from xj where xh=a.xh)),a.xwk,case a.xwk when '1' then'是' when '0' then '否' end xwk1,a.xxxq,a.bz,d.cjsx,a.kslx cjsxm from py_cj a left join py_kc b on a.kcbh=b.kcbh";
 	        // "where 1=1" lets each filter below be appended with a leading " and".
 	        sSQL+=" left join xj c on a.xh=c.xh left join dm_cjsx d on a.kslx=d.cjsxm where 1=1";
            if (drpkc.SelectedValue != "")
                sSQL = sSQL + " and a.kcbh='" + SqlText(drpkc.SelectedValue) + "'";
            if (droxq.SelectedValue != "")
                sSQL = sSQL + " and termcode='" + SqlText(droxq.SelectedValue) + "'";
            // With no class selected, for example when the class list is empty, "1=2" returns no
            // rows instead of every class of the course.
            if (this.drpbj.SelectedIndex > -1)
                sSQL = sSQL + " and bjid='" + SqlText(this.drpbj.SelectedValue) + "'";
            else
                sSQL += " and 1=2 ";
            // Only students whose xsfl starts with 1 or 4 are listed.
            sSQL += " and (c.xsfl like '1%' or c.xsfl like '4%')";

            return sSQL + " order by zymc,a.xh";   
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
           
            this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
            this.droxq.SelectedIndexChanged += new System.EventHandler(this.droxq_SelectedIndexChanged);
            this.drpkc.SelectedIndexChanged += new System.EventHandler(this.drpkc_SelectedIndexChanged);
            this.chksfdypscj.CheckedChanged += new System.EventHandler(this.chksfdypscj_CheckedChanged);
            this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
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
        /// A new query always starts on the first page.
        /// </summary>
        private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.Session["page"] = 0;
            this.BindData();
            
        }


        private void cmdRefresh_Click(object sender, System.EventArgs e)
        {
            // Reloads the page by path with a plain GET, so Page_Load rebuilds the lists; the page
            // and sort stored in session stay in effect.
            Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
        }
		private void dgData_ItemCreated(object sender,DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colours.
			if(e.Item.ItemIndex>=0)
			{
				((System.Web.UI.WebControls.WebControl)e.Item).Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				((System.Web.UI.WebControls.WebControl)e.Item).Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			LinkButton lc=(LinkButton)e.Item.FindControl("LinkButton1");
			if(lc!=null)
				lc.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}

		
		/// <summary>
		/// Sorting twice on the same column switches it to descending: "xh" becomes "xh desc", and
		/// because "xh desc" no longer equals "xh", the next click goes back to "xh".
		/// </summary>
		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e) 
		{
			if (ts.IsNull(Session["xlscjcxkcbhsort"],"").ToString()==e.SortExpression )
				Session["xlscjcxkcbhsort"]=e.SortExpression+" desc";
			else
				Session["xlscjcxkcbhsort"]=e.SortExpression;
			
			this.BindData();
			
        }

		/// <summary>
		/// The rebind after setting EditItemIndex creates the edit template controls, and only then
		/// can they be found and given their values; rows not in edit mode return null from
		/// FindControl, which is why each control is null-checked.
		/// </summary>
		private void dgData_EditCommand(object source, DataGridCommandEventArgs e)
		{           
            string sj = SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select sj from py_kc where kcbh='" + SqlText(drpkc.SelectedValue) + "'").ToString();
            dgData.EditItemIndex=e.Item.ItemIndex;
			BindData();
            foreach (DataGridItem li in this.dgData.Items)
            {
                DropDownList drowk = (DropDownList)li.FindControl("droxwk1");
                DropDownList droxxxq = (DropDownList)li.FindControl("droxxxq");
                Label lblwk = (Label)li.FindControl("lblxwk1");
                Label lblxxxq = (Label)li.FindControl("lblxxxq1");
                DropDownList drocjsx = (DropDownList)li.FindControl("drocjsx");
                Label lblcjsx = (Label)li.FindControl("lblcjsx1");
                
                DropDownList drp1=(DropDownList)li.FindControl("drpCJ");
                DropDownList drp2=(DropDownList)li.FindControl("drpCJ1");
                TextBox txt = (TextBox)li.FindControl("txtycj");
                TextBox txt1 = (TextBox)li.FindControl("txtcj");
                // On a course with sj "1", both lists are filled from cjlrfs and the entry whose
                // text matches txtycj is selected; the text box is hidden so the grade is taken
                // from the list.
                if (sj == "1")   //如果是五级制
                {
                    if (drp1 != null && txt != null)
                    {
                        drp1.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select mc,lrcj from cjlrfs");
                        drp1.DataTextField = "mc";
                        drp1.DataValueField = "lrcj";
                        drp1.DataBind();
                        drp2.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select mc,lrcj from cjlrfs");
                        drp2.DataTextField = "mc";
                        drp2.DataValueField = "lrcj";
                        drp2.DataBind();
                        for (int i = 0; i < drp1.Items.Count; i++)
                            if (drp1.Items[i].Text == txt.Text)
                                drp1.Items[i].Selected = true;
                        for (int i = 0; i < drp2.Items.Count; i++)
                            if (drp2.Items[i].Text == txt.Text)
                                drp2.Items[i].Selected = true;
                        txt1.Visible = false; 
                    }
                }
                else
                {
                    // On any other sj the grade is typed in, so the list is hidden.
                    if (drp1 != null)
                        drp1.Visible = false; 
                }
              
 
              // These lists get their selection from the row's current values held in the labels;
              // the cjsx list was filled earlier by dgData_ItemDataBound.
              if(drowk!=null && lblwk!=null)
              {
                     for (int i = 0; i < drowk.Items.Count; i++)
                     {
                         if (drowk.Items[i].Value == lblwk.Text)
                         {
                             drowk.Items[i].Selected = true;
                         }
                     }
              }
              if(droxxxq!=null && lblxxxq!=null)
              {
                  for(int i=0;i<droxxxq.Items.Count;i++)
                  {
                  
                      if(droxxxq.Items[i].Value==lblxxxq.Text)
                      {
                          droxxxq.Items[i].Selected=true;
                      }
                  }
              }

              if (drocjsx != null && lblcjsx != null)
              {
                  for (int i = 0; i < drocjsx.Items.Count; i++)
                  {

                      if (drocjsx.Items[i].Value == lblcjsx.Text)
                      {
                          drocjsx.Items[i].Selected = true;
                      }
                  }
              }
            }
		}

        /// <summary>
        /// Both branches find the same controls, except that the xwk list is "droxwk1" in edit mode
        /// and "droxwk" otherwise; only the edit-mode path writes to the database.
        /// </summary>
        private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
        {
            TextBox txtId;
            TextBox txtggchj;
            TextBox txtycj;
            DropDownList droxwk;
            DropDownList droxxxq;
            DropDownList drocjsx;
            Label lblxxxq1;
            Label lblid;
            Label lblxh;
            TextBox txtbz;

            DropDownList drpCJ;
            DropDownList drpCJ1;

            if (dgData.EditItemIndex >= 0)
            {
                // Ignores an item index outside the rows currently bound.
                if ((e.Item.ItemIndex < 0) || (e.Item.ItemIndex >= dgData.Items.Count))
                    return;

                
                txtId = (TextBox)e.Item.FindControl("txtcj");
                drpCJ = (DropDownList)e.Item.FindControl("drpCJ");
                drpCJ1 = (DropDownList)e.Item.FindControl("drpCJ1");
                txtggchj = (TextBox)e.Item.FindControl("txtggcj");
                droxwk = (DropDownList)e.Item.FindControl("droxwk1");
                droxxxq = (DropDownList)e.Item.FindControl("droxxxq");
                lblxxxq1 = (Label)e.Item.FindControl("lblxxxq1");
                lblid = (Label)e.Item.FindControl("lblid");
                lblxh = (Label)e.Item.FindControl("lblxh");
                txtycj = (TextBox)e.Item.FindControl("txtycj");
                txtbz= (TextBox)e.Item.FindControl("txtbz");
                drocjsx = (DropDownList)e.Item.FindControl("drocjsx");

            }
            else
            {
                txtId = (TextBox)e.Item.FindControl("txtcj");
                drpCJ = (DropDownList)e.Item.FindControl("drpCJ");
                drpCJ1 = (DropDownList)e.Item.FindControl("drpCJ1");
                txtggchj = (TextBox)e.Item.FindControl("txtggcj");
                droxwk = (DropDownList)e.Item.FindControl("droxwk");
                droxxxq = (DropDownList)e.Item.FindControl("droxxxq");
                lblid = (Label)e.Item.FindControl("lblid");
                lblxh = (Label)e.Item.FindControl("lblxh");
                txtycj = (TextBox)e.Item.FindControl("txtycj");
                txtbz = (TextBox)e.Item.FindControl("txtbz");
                drocjsx = (DropDownList)e.Item.FindControl("drocjsx");
                lblxxxq1 = (Label)e.Item.FindControl("lblxxxq1");

            }


            // These empty checks exit before the final rebind, so the row stays in edit mode.
            if (txtId.Text == "")
                PageCtrl.ShowMessage(this, "修改成绩不可为空!");
            else if (txtggchj.Text == "")
                
                PageCtrl.ShowMessage(this, "规格化成绩不可为空!");
            else
            {
                try
                {
                    if (dgData.EditItemIndex >= 0)
                    {
                        // The update and the change record share this transaction; the sj lookup
                        // below runs on its own connection outside it.
                        SqlConnection conn = new SqlConnection(DbConfig.GetSetting());
                        conn.Open();
                        SqlTransaction tran = conn.BeginTransaction();
                        string sj = SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select sj from py_kc where kcbh='" + SqlText(drpkc.SelectedValue) + "'").ToString();
                        string cj1 = "";
                        string cj2 = "";
                        try
                        {
                            string kcxf = "0";
                            if (sj != "1")  //如果是百分制


                            {
                                if (txtId.Text == "")
                                    txtId.Text = "0";
                                // Accepts any number from 0 to 100 inclusive: "101", "-1" and
                                // "abc" are rejected, and the early return keeps the row in edit
                                // mode.
                                if (!this.CtypeInt(txtId.Text) || decimal.Parse(txtId.Text) < 0 || decimal.Parse(txtId.Text) > 100)
                                {
                                    txtId.BackColor = System.Drawing.Color.YellowGreen;
                                    tran.Rollback();
                                    PageCtrl.ShowMessage(this, "成绩必须在0到100之间!");
                                    return;
                                }
                                // The background turns red for a grade above 0 and below 60, for
                                // example 59.5; 0 and 60 or more stay white.
                                if (decimal.Parse(txtId.Text) < 60 && decimal.Parse(txtId.Text) > 0)
                                    txtId.BackColor = System.Drawing.Color.Red;
                                else
                                    txtId.BackColor = System.Drawing.Color.White;
                                //修改后的学分

                                DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select isnull(xwkjgcj,'60') as xwkjgcj,isnull(fxwkjgcj,'60') as fxwkjgcj from py_kc where kcbh='" + SqlText(drpkc.SelectedValue) + "'").Tables[0];
                                // The pass mark is xwkjgcj when xwk is "1" and fxwkjgcj otherwise,
                                // with 60 used when the column is null. A grade of 55 against 60
                                // gives kcxf "0"; a grade of 75 keeps the student's existing kcxf,
                                // or py_kc's value when that is empty or "0".
                                if (dt.Rows.Count > 0)
                                    if (droxwk.SelectedValue == "1")
                                    {
                                        if (decimal.Parse(txtId.Text) < decimal.Parse(dt.Rows[0]["xwkjgcj"].ToString()))
                                            kcxf = "0";
                                        else
                                        {
                                            kcxf = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select top 1 kcxf from py_cj where kcbh='" + SqlText(drpkc.SelectedValue) + "' and xh='" + SqlText(lblxh.Text) + "'"), "").ToString();
                                            if (kcxf == "" || kcxf == "0")
                                                kcxf = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select  kcxf from py_kc where kcbh='" + SqlText(drpkc.SelectedValue) + "' "), "").ToString();
                                        }
                                    }
                                    else 
                                    {
                                        if (decimal.Parse(txtId.Text) < decimal.Parse(dt.Rows[0]["fxwkjgcj"].ToString()))
                                            kcxf = "0";
                                        else
                                        {
                                            kcxf = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select top 1 kcxf from py_cj where kcbh='" + SqlText(drpkc.SelectedValue) + "' and xh='" + SqlText(lblxh.Text) + "'"), "").ToString();
                                            if (kcxf == "" || kcxf == "0")
                                                kcxf = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select  kcxf from py_kc where kcbh='" + SqlText(drpkc.SelectedValue) + "' "), "").ToString();
                                        }
                                    }
                                // cj1 is the new grade and cj2 is the earlier one from txtycj,
                                // with "0" when that box is empty.
                                cj1 = txtId.Text;
                                if (txtycj.Text == "")
                                    cj2 = "0";
                                else
                                    cj2 = txtycj.Text;
                            }
                            else  //如果是五级制
                            {


                                // A list grade is passed when its lrcj value is 60 or more, and a
                                // passed grade takes the course credit from py_kc.
                                if (decimal.Parse(drpCJ.SelectedValue) < 60)
                                    kcxf = "0";
                                else
                                    kcxf = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select kcxf from py_kc where kcbh='" + SqlText(drpkc.SelectedValue) + "'"), "").ToString();
                                cj1 = drpCJ.SelectedValue;
                                cj2 = drpCJ1.SelectedValue;
 
                            }
                           

                            
                            
                            
                            // The row is matched on both id and student number.
                            string sSQL = "update py_cj set cj='" + SqlText(cj1) + "',xwk='" + SqlText(droxwk.SelectedValue) + "',kcxf='" + SqlText(kcxf) + "',xxxq='" + SqlText(droxxxq.SelectedValue) + "',kslx='" + SqlText(drocjsx.SelectedValue) + "',bz='" + SqlText(txtbz.Text) + "' where id='" + SqlText(lblid.Text) + "' and xh='" + SqlText(lblxh.Text.Trim()) + "'";
                            SqlData.ExecuteNonQuery(tran, CommandType.Text, sSQL);
                            // The change record takes the old grade in cj1, the new grade in cj2,
                            // the session user name and today's date as yyyy-MM-dd.
                            SqlData.ExecuteNonQuery(tran, CommandType.Text, "insert into py_cj_xgjl(xh,xqbh,kcbh,cj1,cj2,xgr,xgrq)values('" + SqlText(lblxh.Text) + "','" + SqlText(droxxxq.SelectedValue) + "','" + SqlText(drpkc.SelectedValue) + "','" + SqlText(cj2) + "','" + SqlText(cj1) + "','" + SqlText(ts.IsNull(Session["Gmis_LoginUserName"], "").ToString()) + "','" + System.DateTime.Now.ToString("yyyy-MM-dd") + "')");
                            // The commit only happens after both statements succeed, so the row
                            // and its change record are saved together or not at all.
                            tran.Commit();
                            BindData();
                        }
                        catch
                        {
                            // Any failure in the inner block rolls both statements back; the outer
                            // catch only sees errors raised before that, such as opening the
                            // connection or the sj lookup.
                            tran.Rollback();
                            PageCtrl.ShowMessage(this, "修改出错！");
                        }
                        finally { conn.Close(); }
                    }
                }
                catch (Exception er) 
                {
                    PageCtrl.ShowMessage(this,er.Message);
                    return; 
                }
                
                // Reached after a commit and also after an inner-block failure, so both leave edit
                // mode.
                dgData.EditItemIndex= -1;
                BindData();
                
            }


        }

        private void dgData_CancelCommand(object source, DataGridCommandEventArgs e)
        {
            dgData.EditItemIndex= -1;
            BindData();

        }

        /// <summary>
        /// Deletes by id alone and records no change entry.
        /// </summary>
        private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
        {
            Label lblId = (Label)e.Item.FindControl("lblid");
            string sSQL = "delete from py_cj where id='" + SqlText(lblId.Text) + "'";
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sSQL);
            BindData();
            
        }
		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)

		{
			// The page index goes to session because BindData reads the page index from there.
			this.Session["page"]=e.NewPageIndex;
			this.BindData();		
			
		}



       
		/// <summary>
		/// Returns true when decimal.Parse succeeds under the current culture, so "", "abc" and
		/// "1e3" return false.
		/// </summary>
		public bool CtypeInt(string s)
		{
			decimal  i=0;
			try
			{
				i= decimal.Parse(s);
				return true;
			}
			catch
			{
				return false;
			}
		}	
		
		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
            // Runs once per bound row, filling the cjsx list wherever the row template has it;
            // dgData_EditCommand relies on this list being filled before it selects the current
            // value.
            DropDownList drocjsx = (DropDownList)e.Item.FindControl("drocjsx");
            if (drocjsx != null)
            {
                drocjsx.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from dm_cjsx");
                drocjsx.DataTextField = "cjsx";
                drocjsx.DataValueField = "cjsxm";
                drocjsx.DataBind();
            }

		}
		/// <summary>
		/// Rebinding the courses also rebinds the classes, so the grid follows the new term.
		/// </summary>
		private void droxq_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.BindDropKc();
			this.BindData();
		}
    
		/// <summary>
		/// Rebinds, keeps the checkbox choice in session and opens cjlr_bj1.aspx in a new window
		/// with the selected class id and course code.
		/// </summary>
		private void linkPrint_Click(object sender, System.EventArgs e)
        {
            this.BindData();
            
            if (this.chksfdypscj.Checked)
                Session["sfdypscj"] = "1";
            else
                Session["sfdypscj"] = "0";
			  string url="cjlr_bj1.aspx?bj="+ drpbj.SelectedValue+"&kcbh="+drpkc.SelectedValue;
			 Response.Write("<script language=javascript>window.open('"+url+"')</script>"); 

        }

		/// <summary>
		/// Only the class list changes here; the grid keeps its rows until the next query.
		/// </summary>
		private void drpkc_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.BindDropBj();
		}

        private void chksfdypscj_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.chksfdypscj.Checked)
                Session["sfdypscj"] = "1";
            else
                Session["sfdypscj"] = "0";
        }

		/// <summary>
		/// Rebuilds the terms, which in turn rebuilds the courses and classes, and then refreshes
		/// the grid for the new department.
		/// </summary>
		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindDropXq();
			BindData();
		}
	}
}
