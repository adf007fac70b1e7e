/*
 * Shows one student's course-plan rows with their recorded scores, and lets an operator edit, save
 * or delete scores in the grid. Clicking query stores the number typed in txtxh in Session
 * "xscjxg_xh", shows the student's name and calls BindData. BindData runs the SQL from BuildSQL,
 * applies the page index and sort order kept in Session, binds dgData and fills the credit,
 * requirement and blind-review labels. dgData_ItemDataBound fills each row's dropdowns.
 * Linkbutton2_Click reads the dropdowns back row by row, replaces the py_cj rows and logs each
 * change in py_cj_xgjl. Deleting a row copies it into py_cj_temp before removing it from py_cj.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using GmisData;
using Nsoft.Common;
using Infragistics.WebUI.UltraWebGrid;
using System.Data.SqlClient;


namespace Gmis.Grades
{
	/// <summary>
	/// Code-behind for the score editing page. Every query is keyed by the value in txtxh, or by
	/// the copy of it kept in Session.
	/// </summary>
	public class GradeRevisePage : PageBase
	{
		/// <summary>
		/// Shows the row count of the last query, such as "(共:12条)".
		/// </summary>
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.TextBox txtkcbh;
		protected System.Web.UI.WebControls.DropDownList droxq;
		/// <summary>
		/// Grid whose templates hold the per-row labels, text boxes and dropdowns that
		/// dgData_ItemDataBound fills and Linkbutton2_Click reads back by control ID.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.TextBox txtxh;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.Label lblxm;
		protected System.Web.UI.WebControls.Label lblzxf;
		protected System.Web.UI.WebControls.Label lblxwxf;
		protected System.Web.UI.WebControls.Label lblkcmc;
		protected System.Web.UI.WebControls.Label lblmsjg;
		protected System.Web.UI.WebControls.Label lblxf;
		protected System.Web.UI.WebControls.LinkButton Linkbutton2;
		/// <summary>
		/// Filled by BindData from p_xscjcx_proc. Only its third table is read.
		/// </summary>
		protected System.Data.DataSet dsXsInfo;

		#region 页面初始加载
		/// <summary>
		/// Restores the last number searched but does not bind the grid. The grid stays empty until
		/// the query button is clicked again.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{			
			// Runs only on the first GET, so on a postback the value the user typed is not
			// replaced by the Session copy.
			if (!this.Page.IsPostBack)
			{
				//已经点击过该页面了，把学号等信息给加载上去。
				if (ts.IsNull(this.Session["xscjxg_xh"],"").ToString()!="") txtxh.Text=this.Session["xscjxg_xh"].ToString();
			}		
		}
		#endregion
		
		#region 将数据表填充数据集

		/// <summary>
		/// Rebinds the grid and refreshes all student labels. The save, delete, cancel, paging and
		/// query handlers call it after they change the data or the view state in Session.
		/// </summary>
		private void BindData()
		{	
			// 查询语句
			string strSelect=BuildSQL(false);	
			// The untrimmed txtxh text goes in as @xh. DefaultView is taken so that the stored
			// sort expression can be applied to the view before binding.
			DataView objView=SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text, strSelect,new SqlParameter("@xh",txtxh.Text)).Tables[0].DefaultView;			

			// 显示行数
			lblNum.Text="(共:"+objView.Table.Rows.Count.ToString()+"条)";
			//设置当前页是数字
			dgData.CurrentPageIndex = int.Parse(ts.IsNull(this.Session["apyjhlrcjpage"],"0").ToString());	
			//设置排序
			objView.Sort=ts.IsNull(this.Session["apyjhlrcjsort"],"").ToString();

			// sPageSize is parsed on every bind, so it must hold an integer string or a
			// FormatException ends the request.
			dgData.PageSize = int.Parse(sPageSize);
			dgData.DataSource = objView;
			// The page index in Session can point past the last page once rows are deleted. For
			// example, with 10 rows per page and index 2 stored, 15 remaining rows give PageCount
			// 2. DataBind then throws, and the catch rebinds on the last page, index 1.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
            //显示学生信息
           
            SqlParameter[] parm ={new SqlParameter("@xh",SqlDbType.VarChar)};
            parm[0].Value = txtxh.Text;           
            // The stored procedure must return at least three result sets, because only Tables[2]
            // is read. Its first row supplies the totals for yxzxf, yxxwxf and yxfxwxf.
            dsXsInfo= SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure, "p_xscjcx_proc",parm);

           
            // If the third table is empty, both credit labels keep their previous text.
            if (dsXsInfo.Tables[2].Rows.Count>0)
            {
                this.lblxwxf.Text="已修总学分：<font color=red>"+dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString()+"</font>";
                lblxf.Text="学位课学分：<font color=red>"+dsXsInfo.Tables[2].Rows[0]["yxxwxf"].ToString()+"</font> 非学位课学分：<font color=red>"+dsXsInfo.Tables[2].Rows[0]["yxfxwxf"].ToString()+"</font>";
            }
            string zydm,xsfl,nd,yxsh,selsql;
            DataTable dt,dtmsjg;

            // Four separate lookups on xj for the same xh give the keys that select this student's
            // row in py_pyfa_m.
            zydm=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text, "select zydm from xj where xh=@xh",new SqlParameter("@xh",txtxh.Text)),"").ToString();
            xsfl=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text, "select xsfl from xj where xh=@xh",new SqlParameter("@xh",txtxh.Text)),"").ToString();
            nd=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text, "select nj from xj where xh=@xh",new SqlParameter("@xh",txtxh.Text)),"").ToString();
            yxsh=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text, "select yxsh from xj where xh=@xh",new SqlParameter("@xh",txtxh.Text)),"").ToString();

            selsql=@"select * from py_pyfa_m where zydm=@zydm and xsfl=@xsfl and nd=@nd and yxsh=@yxsh";
            dt=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,selsql,
                new SqlParameter("@zydm",zydm),
                new SqlParameter("@xsfl",xsfl),
                new SqlParameter("@nd",nd),
                new SqlParameter("@yxsh",yxsh)).Tables[0];
            // Only the first matching row supplies the minimum xwxf and zxf. With no match, lblzxf
            // keeps its old text.
            if (dt.Rows.Count>0)
            {
                this.lblzxf.Text=@" 专业最低要求(学位分:<font color=red>"+dt.Rows[0]["xwxf"].ToString()+"</font> 总学分:<font color=red>"+dt.Rows[0]["zxf"].ToString()+"</font>)";
            }
            //盲审结果
            dtmsjg = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from db_msxsxx where xh=@xh",new SqlParameter("@xh",this.txtxh.Text.Trim())).Tables[0];
            // The label appears only when db_msxsxx has a row for the student. A non-empty msrq on
            // the first row picks the "returned" text, and otherwise the "not returned" text is
            // shown.
            if(dtmsjg.Rows.Count>0)
            {
                this.lblmsjg.Visible=true;
                if (ts.IsNull(dtmsjg.Rows[0]["msrq"],"").ToString()!="") 
                    this.lblmsjg.Text="盲审结果己返回";
                else
                    this.lblmsjg.Text="盲审结果未返回";
            }
            else
                this.lblmsjg.Visible=false;
        }
		#endregion

		#region 生成SQL语句
	
		public string BuildSQL(bool print)
		{
            // xwk1 turns xklx '1' into 是 and '0' into 否. Any other value, NULL included, gives
            // NULL.
            string sql=" select a.id,a.xh,a.kcbh,b.kcmc,a.kcxf,a.xklx,(select termName from py_tabterm where termcode=(select top 1 termcode from py_cj where xh=a.xh and kcbh=a.kcbh )) term,termcode=(select top 1 termcode from py_cj where xh=a.xh and kcbh=a.kcbh ),case a.xklx when '1' then'是' when '0' then '否' end xwk1,";
            sql+=" a.xxxq,c.xm,a.kclx,(select top 1 bjid from py_cj where xh=a.xh and kcbh=a.kcbh) bjid,(select top 1 cj from py_cj where xh=a.xh and kcbh=a.kcbh) cj,a.bz";
            sql+=" from py_pyjh a left join py_kc b on a.kcbh=b.kcbh left join xj c on a.xh=c.xh   where 1=1 ";

            sql+=" and a.xh=@xh";
            // Keeps only students whose xsfl begins with 1, 2 or 4. Others get an empty grid even
            // if they have plan rows.
            sql+=" and (c.xsfl like '1%' or c.xsfl like '4%' or c.xsfl like '2%')";
            // Sorting xklx descending lists the '1' rows before the '0' rows, with kcbh ordering
            // the rows inside each group.
            return sql+@" order by a.xklx desc,a.kcbh ";

        }
		#endregion

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Handlers are wired before base.OnInit, so the Load event already has Page_Load attached
		/// when it fires.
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

		//查询
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Saved before binding so that Page_Load can restore it on the next visit. The delete
			// handler also reads @xh from this key.
			this.Session["xscjxg_xh"]=this.txtxh.Text;
			// An unknown number leaves the name label empty while the grid still binds.
			lblxm.Text= ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text, "select xm from xj where xh=@xh",new SqlParameter("@xh",txtxh.Text)),"").ToString();
			BindData();
		}
		//刷新
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// A client-side reload of the bare path is a fresh GET. Page_Load then only refills
			// txtxh, and the grid comes back empty.
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		}

		#region 在数据网格制作模板列

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// highlight.
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			
			// When the user cancels the confirm box, the script returns false and the delete
			// postback is not sent.
			LinkButton deleteButton = (LinkButton)e.Item.FindControl("LinkButton1");
			if ( deleteButton != null )
				deleteButton.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}

		#endregion

		#region 在数据网格排序列的设计

		/// <summary>
		/// Toggles the sort stored in Session. Clicking "kcbh" once stores "kcbh". Clicking it
		/// again matches and stores "kcbh desc". A third click no longer matches and goes back to
		/// "kcbh". BindData applies the stored value to the DataView.
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{	
			if (ts.IsNull(this.Session["apyjhlrcjsort"],"").ToString() == e.SortExpression)
				this.Session["apyjhlrcjsort"] = e.SortExpression + " desc";
			else
				this.Session["apyjhlrcjsort"] = e.SortExpression;

			BindData();
		}
		#endregion

		#region 处理编辑,删除等事件

		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
		}

		//编辑事件，取消命令
		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Leaves edit mode before rebinding, though dgData_ItemDataBound sets EditItemIndex
			// again while the grid binds.
			dgData.EditItemIndex = -1;
			BindData();
		}

		//删除事件
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string termCode="";
			// lblid holds the py_cj id of the row being deleted and keys both the copy and the
			// delete.
			Label lblid =  (Label)e.Item.FindControl("lblid");
			DataTable dt =GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text, "select * from v_current_term").Tables[0];
            if (dt.Rows.Count>0)
                termCode=dt.Rows[0]["termcode"].ToString();
            Label lblxh =  (Label)e.Item.FindControl("lblxh");
            Label lblxxxq =  (Label)e.Item.FindControl("lblxxxq");

			string sqlstr;
			
			// One batch first clears py_cj_temp rows that match the three keys, then copies the
			// py_cj row with @id into py_cj_temp. It must run before the delete below, or there is
			// nothing left to copy.
			sqlstr=" delete py_cj_temp where xh=@xh and kcbh=@kcbh and xxxq=@xxxq insert into py_cj_temp(xh,termcode,xxxq,kcbh,bjid,cj,kcxf,cjsx,kslx,xklx,gghcj,xwbj,bz,xwk)";
			sqlstr+="select xh,termcode,xxxq,kcbh,bjid,cj,kcxf,cjsx,kslx,xklx,gghcj,xwbj,bz,xwk from py_cj where id=@id";

		
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text, sqlstr,
                new SqlParameter("@xh",ts.IsNull(this.Session["xscjxg_xh"],"").ToString()),
                new SqlParameter("@kcbh",lblxh.Text),
                new SqlParameter("@xxxq",lblxxxq.Text),
                new SqlParameter("@id",lblid.Text));

			// The row is removed by id only, so other py_cj rows for the same course stay.
			string selsql="delete from py_cj where id=@id";
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text, selsql,new SqlParameter("@id",lblid.Text));
			
			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Stored so that BindData sets CurrentPageIndex from Session instead of losing it on
			// the rebind.
			this.Session["apyjhlrcjpage"]=e.NewPageIndex;
			BindData();
		}

		#endregion
		
		
		#region  是否是可以char类型的函数
		/// <summary>
		/// Returns whether decimal.Parse accepts the text in the current culture. For example,
		/// "85.5" gives true, while "" and "abc" give false. The parsed value itself is discarded.
		/// </summary>
		public bool CtypeInt(string s)
		{
			decimal i=0;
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
		#endregion

		//转向添加页面
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			// A blank number stops here with an alert, before any database call.
			if (ts.IsNull(txtxh.Text,"").ToString()=="")
			{
				Response.Write("<script>alert('请输入学号!');</script>");
				return;
			}
			// A student counts as existing when xj returns a name for the number. Only then does
			// the browser move to the add page.
			if (ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text, "select xm from xj where xh=@xh",new SqlParameter("@xh",txtxh.Text)),"").ToString()=="")
				Response.Write("<script>alert('没有该学生信息!,请联系管理员!');</script>");
			else
				Response.Redirect("xscjxgadd.aspx?exit=xls");
		}
		//数据绑定事件
		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// sj is the py_kc flag that decides whether a course takes its score from a dropdown
			// ("1") or from the free-text box.
			string sj="";
            // Sets the grid's edit index to the item now being bound, for each item in turn.
            dgData.EditItemIndex = e.Item.ItemIndex;
			try
			{
				
				// Walks all of dgData.Items rather than only e.Item, so each ItemDataBound event
				// goes over every row already in the collection again. Any exception inside ends
				// the pass silently.
				foreach(DataGridItem  dgTtem in dgData.Items)
				{					
					Label lblkcbh = (Label)dgTtem.FindControl("lblkcbh");
					if(lblkcbh != null)
						sj=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text ,"select sj from py_kc where kcbh=@kcbh",new SqlParameter("@kcbh",lblkcbh.Text)),"").ToString();

					//控件绑定
					DropDownList droxwk1 = (DropDownList)dgTtem.FindControl("droxwk1");
					DropDownList droxxxq = (DropDownList)dgTtem.FindControl("droxxxq");
					DropDownList droxxxq1 = (DropDownList)dgTtem.FindControl("droxxxq1");
					DropDownList drpksxq = (DropDownList)dgTtem.FindControl("drpksxq");
					
					Label lblxwk1 = (Label)dgTtem.FindControl("lblxwk1");
					Label lblxxxq1 = (Label)dgTtem.FindControl("lblxxxq1");		
					Label lblksxq1 = (Label)dgTtem.FindControl("lblksxq1");

                    //控件绑定
                    
                    DropDownList drpCJ = (DropDownList)dgTtem.FindControl("drpCJ");
                    DropDownList drpCJ1 = (DropDownList)dgTtem.FindControl("drpCJ1");
                    TextBox txtycj = (TextBox)dgTtem.FindControl("txtycj");
                    TextBox txtcj = (TextBox)dgTtem.FindControl("txtcj");


                    // A positive numeric score is locked when Session "Gmis_LoginUserYx" is
                    // non-empty, and left editable when it is empty.
                    if (this.CtypeInt(txtcj.Text) && decimal.Parse(txtcj.Text)>decimal.Parse("0"))
                    {
                        if (ts.IsNull(this.Session["Gmis_LoginUserYx"],"").ToString() != "")
                        {
                            txtcj.Enabled = false;
                        }
                        else
                        {
                            txtcj.Enabled = true;
                        }
                    }

                    
                    // Rows flagged "1" get both score dropdowns filled from cjlrfs, with mc as the
                    // text and lrcj as the value.
                    if (sj=="1")//如果时间课程
                    {
                        if (drpCJ!=null && txtycj!=null)
                        {
                            drpCJ.DataSource=SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,@"select mc,lrcj from cjlrfs");
                            drpCJ.DataTextField="mc";
                            drpCJ.DataValueField="lrcj";
                            drpCJ.DataBind();

                            drpCJ1.DataSource=SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,@"select mc,lrcj from cjlrfs");
                            drpCJ1.DataTextField="mc";
                            drpCJ1.DataValueField="lrcj";
                            drpCJ1.DataBind();

                            // The stored value in txtycj preselects the matching item in both
                            // lists. If it is empty, the first item is chosen, which needs cjlrfs
                            // to have at least one row.
                            if (txtycj.Text!="")
                            {
                                for(int i=0;i<drpCJ.Items.Count;i++)
                                    if (drpCJ.Items[i].Value==txtycj.Text)
                                        drpCJ.Items[i].Selected =true;
                                    for(int i=0;i<drpCJ1.Items.Count;i++)
                                        if (drpCJ1.Items[i].Value==txtycj.Text)
                                            drpCJ1.Items[i].Selected =true;
                            }
                            else
                            {
                                drpCJ.Items[0].Selected = true ;
                                drpCJ1.Items[0].Selected = true ;
                            }
                            // Only drpCJ is made visible. drpCJ1 keeps whatever visibility the
                            // template gives it.
                            txtcj.Visible=false;
                            drpCJ.Visible=true;
                        }
                    }
                    else
                    {
                        if (drpCJ!=null)
                            drpCJ.Visible=false;
                    }

					// Each dropdown is preselected by comparing item values with the text of the
					// hidden label bound from the data. If no value matches, the default selection
					// stays.
					if (droxwk1!=null && lblxwk1!=null)	//学位课
					{
						for(int i=0;i<droxwk1.Items.Count;i++)
							if (droxwk1.Items[i].Value==lblxwk1.Text)
								droxwk1.Items[i].Selected=true;
					}
					
					if (droxxxq!=null && lblxxxq1!=null) //授课学期
					{
						for(int j=0;j<droxxxq.Items.Count;j++)	
							if (droxxxq.Items[j].Value==lblxxxq1.Text)
								droxxxq.Items[j].Selected=true;
					}

					if (droxxxq1!=null && lblxxxq1!=null) //授课学期
					{
						for(int j=0;j<droxxxq1.Items.Count;j++)	
							if (droxxxq1.Items[j].Value==lblxxxq1.Text)
								droxxxq1.Items[j].Selected=true;
					}

					if (drpksxq!=null && lblksxq1!=null) //考试学期
					{
						// Terms are listed newest code first. The row's current exam term in
						// lblksxq1 is then preselected.
						drpksxq.DataSource=SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text, "select termCode,termName from py_tabterm order by termCode desc");
						drpksxq.DataTextField = "termName";
						drpksxq.DataValueField = "termCode";
						drpksxq.DataBind();
						for(int i=0;i<drpksxq.Items.Count;i++)
							if (drpksxq.Items[i].Value==lblksxq1.Text)
								drpksxq.Items[i].Selected=true;
					}
				}

				
			}
			catch
			{
			}
		}

        #region 修改保存事件
        /// <summary>
        /// Saves every grid row on its own: it checks the score, works out the credit, replaces the
        /// py_cj row and logs the change. A failure in one row shows an error and moves on to the
        /// next row.
        /// </summary>
        private void Linkbutton2_Click(object sender, System.EventArgs e)
        {
            int i;
            int ii = 0;

            for (i=0;i<this.dgData.Items.Count;i++)
            {
                // ii is reset for each row. A value of 1 marks a blank score box and sends the row
                // to the delete-only branch below.
                ii = 0;
                                                      
                //控件绑定
                TextBox txtcj = (TextBox)dgData.Items[i].FindControl("txtcj");
                DropDownList drpCJ = (DropDownList)dgData.Items[i].FindControl("drpCJ");
                DropDownList drpCJ1 = (DropDownList)dgData.Items[i].FindControl("drpCJ1");
                DropDownList droxwk1 = (DropDownList)dgData.Items[i].FindControl("droxwk1");
                DropDownList droxxxq = (DropDownList)dgData.Items[i].FindControl("droxxxq");
                DropDownList droxxxq1 = (DropDownList)dgData.Items[i].FindControl("droxxxq1");
                DropDownList drpksxq = (DropDownList)dgData.Items[i].FindControl("drpksxq");
                Label lblid= (Label)dgData.Items[i].FindControl("lblid");
                Label lblbjid= (Label)dgData.Items[i].FindControl("lblbjid");

                Label lblkcbh;
                lblkcbh= (Label)dgData.Items[i].FindControl("lblkcbh");
                TextBox txtycj = (TextBox)dgData.Items[i].FindControl("txtycj");
                TextBox txtbz= (TextBox)dgData.Items[i].FindControl("txtbz");

                Label lblxh= (Label)dgData.Items[i].FindControl("lblxh");
                Label lblksxq1= (Label)dgData.Items[i].FindControl("lblksxq1");
                string sj ="";
                // Looked up again for each row, because the save path depends on whether the
                // course uses dropdown scores.
                sj=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text ,"select sj from py_kc where kcbh=@kcbh",new SqlParameter("@kcbh",lblkcbh.Text)),"").ToString();
               
                
                string cj="";
                string cj1="";

                
                try
                {                                                                                  
                    // a becomes the kcxf credit written with the score. It stays "0" when the
                    // score is below the pass line.
                    string a = "0";
                    if (sj!="1") //如果不是时间类课程
                    {
                        // A blank score is rewritten as "0" so that the range checks pass. Because
                        // ii becomes 1, the row's py_cj record is then deleted and nothing is
                        // inserted.
                        if (txtcj.Text=="")
                        {
                            txtcj.Text="0";
                            ii =1;
                        }

                        // Scores outside 0 to 100 or non-numeric are flagged yellow-green here,
                        // and such a row throws and drops into the row's catch, so it is not
                        // saved.
                        if (!this.CtypeInt(txtcj.Text) || decimal.Parse(txtcj.Text)<0 || decimal.Parse(txtcj.Text)>100)
                        {
                            txtcj.BackColor=Color.YellowGreen;
                            throw new FormatException();
                        }

                        // A valid score under 60 turns the box red, and any other valid score
                        // turns it white. The credit rule below uses the course's own pass line
                        // instead.
                        if (decimal.Parse(txtcj.Text)<60 && decimal.Parse(txtcj.Text)>=0)
                            txtcj.BackColor=Color.Red;
                        else
                            txtcj.BackColor=Color.White;

                        // The pass lines fall back to '60' when the py_cj... py_kc columns are
                        // NULL. If the course has no py_kc row, a stays "0".
                        DataTable dtxwkjgcj = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, "select isnull(xwkjgcj,'60') as  xwkjgcj,isnull(fxwkjgcj,'60') as  fxwkjgcj from py_kc where kcbh=@kcbh",new SqlParameter("@kcbh",lblkcbh.Text)).Tables[0] ;
                        if (dtxwkjgcj.Rows.Count>0)
                        {
                            // For a degree course (value "1") with xwkjgcj 60, a score of 58 gives
                            // a = "0". A score of 75 takes kcxf from this student's py_cj row, or
                            // from py_kc when that value is empty or "0".
                            if(droxwk1.SelectedValue=="1")                                        
                            {                                       
                                if (decimal.Parse(txtcj.Text)<decimal.Parse(dtxwkjgcj.Rows[0]["xwkjgcj"].ToString()))
                                    a = "0";
                                else
                                {
                                    
                                    a = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text, "select top 1 kcxf from py_cj where kcbh=@kcbh and xh=@xh",new SqlParameter("@kcbh",lblkcbh.Text),new SqlParameter("@xh",txtxh.Text)),"").ToString();
                                    if (a==""|| a=="0")
                                        a = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text, "select  kcxf from py_kc where kcbh=@kcbh ",new SqlParameter("@kcbh",lblkcbh.Text)),"").ToString();
                                }
                            }
                            else
                            {
                                                            
                                if (decimal.Parse(txtcj.Text)<decimal.Parse(dtxwkjgcj.Rows[0]["fxwkjgcj"].ToString()))
                                    a = "0";
                                else
                                {
                                    a = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text, "select top 1 kcxf from py_cj where kcbh=@kcbh and xh=@xh",new SqlParameter("@kcbh",lblkcbh.Text),new SqlParameter("@xh",txtxh.Text)),"").ToString();
                                    if (a==""|| a=="0")
                                    a = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text, "select  kcxf from py_kc where kcbh=@kcbh ",new SqlParameter("@kcbh",lblkcbh.Text)),"").ToString();
                                }
                            }
                        }

                        // cj is the new score. cj1 is the previous value from txtycj, or "0", and
                        // is stored only as the old value in the change log.
                        cj=txtcj.Text;
                        if (txtycj.Text=="")
                            cj1="0";
                        else
                            cj1=txtycj.Text;

                    }
                    else
                    {

                        // Dropdown-scored courses always get full credit, whatever grade is
                        // chosen. cj and cj1 come from the two dropdowns instead of the text
                        // boxes.
                        a = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text, "select top 1 kcxf from py_cj where kcbh=@kcbh and xh=@xh",new SqlParameter("@kcbh",lblkcbh.Text),new SqlParameter("@xh",txtxh.Text)),"").ToString();
                        if (a=="" || a=="0")
                            a = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text, "select  kcxf from py_kc where kcbh=@kcbh ",new SqlParameter("@kcbh",lblkcbh.Text)),"").ToString();
                        cj=drpCJ.SelectedValue;
                        cj1=drpCJ1.SelectedValue;
                    }

                    //先修改 cj
                    string sql;
                    string selsql;

                    if (ii!=1)
                    {
                        // The delete matches the row's original semester (droxxxq1) and term
                        // (lblksxq1). The insert uses the newly chosen droxxxq and drpksxq, so
                        // changing either one moves the score to the new keys.
                        sql="delete from py_cj where xh=@xh and kcbh=@kcbh and xxxq=@xxxq and termCode=@termCode";
						
                        SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text, sql,
                            new SqlParameter("@xh",lblxh.Text),
                            new SqlParameter("@kcbh",lblkcbh.Text),
                            new SqlParameter("@xxxq",droxxxq1.SelectedValue),
                            new SqlParameter("@termCode",lblksxq1.Text.Trim()));
					

                        // Keeps the class id shown in the grid. A row without one is inserted with
                        // bjid '0'.
                        if (lblbjid!=null && lblbjid.Text !="")
                        {
                            string selsql1;
                            // kslx, xwbj, cjsx and xklx are written as fixed literals for every
                            // saved row.
                            selsql1=" insert into py_cj(xh,termcode,xxxq,kcbh,bjid,cj,kcxf,xwk,kslx,xwbj,cjsx,xklx) select @xh,@termcode,@xxxq,@kcbh,@bjid,@cj,@kcxf,@xwk,'1','1','0','1'";
                            SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text, selsql1,
                                new SqlParameter("@xh",lblxh.Text),
                                new SqlParameter("@termcode",drpksxq.SelectedValue),
                                new SqlParameter("@xxxq",droxxxq.SelectedValue),
                                new SqlParameter("@kcbh",lblkcbh.Text),
                                new SqlParameter("@bjid",lblbjid.Text),
                                new SqlParameter("@cj",cj),
                                new SqlParameter("@kcxf",a),
                                new SqlParameter("@xwk",droxwk1.SelectedValue));
							
                        }
                        else
                        {
                            selsql=" insert into py_cj(xh,termcode,xxxq,kcbh,bjid,cj,kcxf,xwk,kslx,xwbj,cjsx,xklx) select @xh,@termcode,@xxxq,@kcbh,'0',@cj,@kcxf,@xwk,'1','1','0','1'";
                            SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text, selsql,
                                new SqlParameter("@xh",lblxh.Text),
                                new SqlParameter("@termcode",drpksxq.SelectedValue),
                                new SqlParameter("@xxxq",droxxxq.SelectedValue),
                                new SqlParameter("@kcbh",lblkcbh.Text),
                                new SqlParameter("@cj",cj),
                                new SqlParameter("@kcxf",a),
                                new SqlParameter("@xwk",droxwk1.SelectedValue));
                        }                              

                        //第二步 在py_cj_xgjl里 存储
                        string selsql3=" insert into py_cj_xgjl(xh,xqbh,kcbh,cj1,cj2,xgr,xgrq)values(@xh,@xqbh,@kcbh,@cj1,@cj2,@xgr,@xgrq)";
                        // Each saved change is logged with the old value (cj1), the new value
                        // (cj), the login name from Session and the date as a yyyy-MM-dd string.
                        SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text, selsql3,
                            new SqlParameter("@xh",lblxh.Text),
                            new SqlParameter("@xqbh",drpksxq.SelectedValue),
                            new SqlParameter("@kcbh",lblkcbh.Text),
                            new SqlParameter("@cj1",cj1),
                            new SqlParameter("@cj2",cj),
                            new SqlParameter("@xgr",ts.IsNull(this.Session["Gmis_LoginUserName"],"").ToString()),
                            new SqlParameter("@xgrq",System.DateTime.Now.ToString("yyyy-MM-dd")));
                    }
                    else //如果为空默认值
                    {

                        // A blank score only removes the existing row and writes no change log
                        // entry.
                        sql="delete from py_cj where xh=@xh and kcbh=@kcbh and xxxq=@xxxq and termCode=@termCode";
						
                        SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text, sql,
                            new SqlParameter("@xh",lblxh.Text),
                            new SqlParameter("@kcbh",lblkcbh.Text),
                            new SqlParameter("@xxxq",droxxxq1.SelectedValue),
                            new SqlParameter("@termCode",lblksxq1.Text.Trim()));
                    }

                }
                catch
                {
                    // Catches the FormatException raised for an invalid score and any database
                    // error, so the remaining rows are still processed.
                    PageCtrl.ShowMessage(this ,"修改出错！");
                }
                
            }
            PageCtrl.ShowMessage(this ,"保存成功!");          
            // Rebinding reloads from the database, so the grid shows what was actually stored,
            // including rows that were deleted because their score box was blank.
            BindData();
        }
        #endregion 修改保存事件
	}
}
