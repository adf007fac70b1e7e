/*
 * Lets a user narrow a list by cascading drop-downs and show the matching rows of py_pyjh, joined
 * with py_kc and xj, in a paged, sortable DataGrid. On first load BindDrop fills drpyx, then
 * drprkjs from drpyx's choice, then drpnj, then drpkc from drprkjs's choice. The two
 * SelectedIndexChanged handlers redo the later part of that chain. The query button checks the
 * drpkc value against py_kc and calls BindData, which runs BuildSQL and reuses the page index and
 * sort held in session. During row binding, in-row lists are preselected from hidden labels, and
 * score lists from cjlrfs replace the text box when py_kc.sj is "1".
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Belbedor.Common;
using GmisData;

namespace Gmis.Grades
{
	public class akcjhlrcj_yxcx : PageBase
	{
		#region 窗体控件变量定义
		/// <summary>
		/// These fields are matched by id to the server controls declared in the page markup.
		/// </summary>
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.DropDownList droxq;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.Label lblkcmc;
		protected System.Web.UI.WebControls.DropDownList drpxq;
		protected System.Web.UI.WebControls.DropDownList drpnj;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.Label lblkcm;
		protected System.Web.UI.WebControls.DropDownList drpkc;
		protected System.Web.UI.WebControls.DropDownList drprkjs;
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Data.DataSet dsXsInfo;
        
		#endregion 窗体控件变量定义代码结束

		#region 窗体基本方法(Page_Load)OnInit 和 InitializeComponent
		//===================================================================
		// Page_Load方法 窗体初始加载的动作在此方法中定义  
		// 当窗体为非回送(PostBack="false") 进行初始数据加载
		//===================================================================
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 当窗体为非回送(PostBack="false") 进行初始数据加载
			if(!Page.IsPostBack)  // 初始加载，用来进行窗体控件初始化处理
			{
				// BindDrop runs only on the first request; on postbacks the lists keep their items
				// through view state, so the user's choices survive.
				BindDrop();				
			}
		}

		override protected void OnInit(EventArgs e)
		{
			// Attaching the handlers before base.OnInit means they exist before view state and
			// postback events are processed, including the Load hook for Page_Load.
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
			this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.drprkjs.SelectedIndexChanged += new System.EventHandler(this.drprkjs_SelectedIndexChanged);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}

		#endregion

		#region 自定义方法

		//转义SQL字符串中的单引号
		private static string SqlText(object value)
		{
			// Doubles every single quote so the value can sit inside a '...' SQL literal, and
			// turns null into an empty string; for example O'Neil becomes O''Neil.
			return value == null ? "" : value.ToString().Replace("'", "''");
		}

		//绑定数据下拉列表
		private  void BindDrop()
		{
            // Session["Gmis_LoginUserYx"] must exist, since ToString on a missing key throws. A
            // non-empty value limits py_xs to the matching xsbh; an empty one lists every row.
            if( Session["Gmis_LoginUserYx"].ToString()!="")   
			drpyx.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs where xsbh in( '"+Session["Gmis_LoginUserYx"]+"') order by xsbh").Tables[0].DefaultView;
            else             
            drpyx.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs order by xsbh").Tables[0].DefaultView;             
            drpyx.DataTextField="xsmc";
			drpyx.DataValueField="xsbh";
			drpyx.DataBind();              
            // Only the unrestricted case gets the "--请选择--" prompt, and its empty value makes
            // drpyx.SelectedValue "" so the next query matches rows whose yxsh is empty.
            if(Session["Gmis_LoginUserYx"].ToString()=="") drpyx.Items.Insert(0,new ListItem("--请选择--",""));
            // Must follow drpyx.DataBind, because it filters on drpyx.SelectedValue; the display
            // text is jsbh followed directly by jsxm.
            drprkjs.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select jsbh,jsbh+''+jsxm jsxm from py_rkjs where yxsh='"+SqlText(drpyx.SelectedValue)+"' order by jsbh").Tables[0];
			drprkjs.DataValueField="jsbh";
			drprkjs.DataTextField="jsxm";
			drprkjs.DataBind();

            // Distinct non-empty nj values, newest first; the prompt added below has value "",
            // which BuildSQL treats as no year filter.
            DataTable dtnj=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, "select distinct nj from xj where isnull(nj,'')<>'' order by nj desc").Tables[0];
			drpnj.DataSource=dtnj;
			drpnj.DataTextField="nj";
			drpnj.DataValueField="nj";
			drpnj.DataBind();
			drpnj.Items.Insert(0,new ListItem("--请选择--",""));
			// There is no prompt here, so the first course of the selected drprkjs value is
			// preselected; if there are none, drpkc.SelectedValue is "".
			drpkc.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, "select kcbh,kcmc from py_kc where jsbh='"+SqlText(drprkjs.SelectedValue)+"'").Tables[0];
			drpkc.DataTextField="kcmc";
			drpkc.DataValueField="kcbh";
			drpkc.DataBind();
		}
		//绑定listbox对应DataGrid
		private  void BindData()
		{
            DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, BuildSQL(false)).Tables[0].DefaultView;
            // The course name is shown only when a course is chosen and at least one row came
            // back, taken from the first row.
            if(dv.Count>0&&drpkc.SelectedValue!="")lblkcm.Text=dv.Table.Rows[0]["kcmc"].ToString();                
            else lblkcm.Text=""; 
			// Counts all matching rows, not just the rows on the current page.
			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"条)";
			// Page index and sort come from session, defaulting to page 0 and no sort, so they
			// persist across postbacks.
			dgData.CurrentPageIndex = int.Parse(ts.IsNull(this.Session["akcjhlrcj_dspage"], "0").ToString());
			dv.Sort = ts.IsNull(this.Session["akcjhlrcj_dssort"], "").ToString();
            dgData.PageSize = int.Parse(sPageSize);
			dgData.DataSource = dv;			

			// If the saved page index is past the end, for example 5 after the rows shrink to 3
			// pages, DataBind throws. The catch moves to PageCount - 1 and binds again.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex = dgData.PageCount - 1;
				dgData.DataBind();
			}	
			
		}

		#endregion 自定义方法定义代码结束

		#region 事件处理方法
		/// <summary>
		/// 查询按钮的相应
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
		   // With no course chosen, the existence check is skipped and BindData filters on
		   // kcbh=''.
		   if(drpkc.SelectedValue!="")
          {
             // Only a kcbh that exists in py_kc is stored in Session["xscjxg_kcbh"]; otherwise a
             // message is shown and the grid is not rebound.
             if(int.Parse(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select count(kcbh) from py_kc where kcbh='"+SqlText(drpkc.SelectedValue)+"'").ToString())>0)
             {
                 Session["xscjxg_kcbh"]=drpkc.SelectedValue;
             }
              else
               {
                 PageCtrl.ShowMessage(this, "此课程编号不存在！");
              return;
               }
          }
			
			
			BindData();
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
             // Reloads the page by a client-side redirect to its own path, so all postback state
             // is dropped.
             Response.Write("<script>location.href='" + Request.CurrentExecutionFilePath + "'</script>");
		}

		//数据网格的表头设置
		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// Only data rows have ItemIndex >= 0; the header, footer and pager get -1 and no hover
			// effect.
			if (e.Item.ItemIndex >= 0)
			{
				//==========行高亮显示===================
				e.Item.Attributes.Add( "onMouseOver","javascript:this.bgColor='#C7F8AE';");
				// Mouse-out always resets the row to white, whatever colour it had before.
				e.Item.Attributes.Add( "onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			//删除前确认提示对话框
			LinkButton LnkBtn1 = (LinkButton) e.Item.FindControl("LinkButton1");
			// The confirm prompt is added only when the row template contains LinkButton1;
			// answering no returns false and cancels the postback.
			if(LnkBtn1 != null)
			{
				LnkBtn1.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')" );
			}
		}
		
		//排序
		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice sorts it descending. A third click compares "x desc"
			// with "x", finds no match, and sorts ascending again.
			if (ts.IsNull(this.Session["akcjhlrcj_dssort"], "").ToString() == e.SortExpression)   //  if click same column then
				this.Session["akcjhlrcj_dssort"] = e.SortExpression + " desc";            //       sort descending
			else
				this.Session["akcjhlrcj_dssort"] = e.SortExpression;        //       else sort ascending
			BindData();
		}

		//放弃编辑按钮
		private void dgData_CancelCommand(object source, DataGridCommandEventArgs e)
		{
			( (DataGrid) source).EditItemIndex = -1;
			BindData();
		}

		//分页
		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// The new index is saved in session because BindData reads the page index from there,
			// not from the event.
			this.Session["akcjhlrcj_dspage"]=e.NewPageIndex;
			BindData();
		}
		//判断字符串能否转换为数字
		public bool CtypeInt(string s)
		{

			// Returns true when s parses as a decimal, for example "12.5" gives true and "abc"
			// gives false; a null s throws inside the try and also gives false.
			decimal i = 0;

			try
			{

				i = Decimal.Parse(s);

				return true;

			}

			catch

			{

				return false;
			}
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{

		}
		//为DataGrid绑定下拉列表框
		private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			string sj="";
			// sj stays "" when no course is chosen, so the score-list branch below is skipped.
			if(drpkc.SelectedValue!="")
				  sj=SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text, "select sj from py_kc where kcbh='"+SqlText(drpkc.SelectedValue)+"'").ToString();
				
			dgData.EditItemIndex=e.Item.ItemIndex;	//绑定当前行数
			try
			{
				// Processes every item currently in dgData.Items, not only e.Item.
				foreach(DataGridItem item in dgData.Items)
				{
		            // FindControl returns null when a row's template lacks that id, which is why
		            // each use below is guarded.
		            DropDownList DropDownList1 = (DropDownList)item.FindControl("droxwk1");
					DropDownList DropDownList2 = (DropDownList)item.FindControl("droxxxq");
					DropDownList DropDownList4 = (DropDownList)item.FindControl("droxxxq1");
					
					DropDownList DropDownList3 = (DropDownList)item.FindControl("drpksxq");
                                     
					
					Label lblsblxwk1 = (Label)item.FindControl("lblxwk1");
					Label lblsblxxxq1 = (Label)item.FindControl("lblxxxq1");
					Label lblblksxq1 = (Label)item.FindControl("lblksxq1");
					
					DropDownList drpcj=(DropDownList)item.FindControl("drpCJ");
					DropDownList drpcj1=(DropDownList)item.FindControl("drpCJ1");
					TextBox txtycj = (TextBox)item.FindControl("txtycj");
					TextBox txtcj = (TextBox)item.FindControl("txtcj");

				    if(sj=="1")
				    {
						if(drpcj!=null&&txtycj!=null)
				        {
				          // Both score lists show cjlrfs.mc and carry cjlrfs.lrcj as their value.
				          drpcj.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select mc,lrcj from cjlrfs");
					      drpcj.DataTextField="mc";
					      drpcj.DataValueField="lrcj";
					      drpcj.DataBind();
					      				          
					      drpcj1.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select mc,lrcj from cjlrfs");
					      drpcj1.DataTextField="mc";
					      drpcj1.DataValueField="lrcj";
					      drpcj1.DataBind();
					      
					      // The item whose value equals the stored txtycj text is selected; with
					      // no stored text, the first item is selected. An empty cjlrfs makes
					      // Items[0] throw into the outer catch.
					      if(txtycj.Text!="")
					      {
					          for(int k=0;k<drpcj.Items.Count;k++){if(drpcj.Items[k].Value==txtycj.Text)drpcj.Items[k].Selected=true;}
					          for(int k=0;k<drpcj1.Items.Count;k++){if(drpcj1.Items[k].Value==txtycj.Text)drpcj1.Items[k].Selected=true;}
					      }else
					      {
					          drpcj.Items[0].Selected=true;
					          drpcj1.Items[0].Selected=true;
					      }
					          
					      // Only drpcj is made visible here; drpcj1's visibility is left as the
					      // markup sets it.
					      txtcj.Visible=false;
					      drpcj.Visible=true;	
				        }
				                
					}else
					{
					   if(drpcj!=null)drpcj.Visible=false;
					}
					
					// Selects the list item whose value matches the hidden label text; with no
					// match the list keeps its default selection.
					if(DropDownList1!=null&&lblsblxwk1!=null)
					{
					  for(int i=0;i<DropDownList1.Items.Count;i++){if(DropDownList1.Items[i].Value==lblsblxwk1.Text)DropDownList1.Items[i].Selected=true;}
					}
					if(DropDownList2!=null&&lblsblxxxq1!=null)
                    {   
                      for(int i=0;i<DropDownList2.Items.Count;i++){if(DropDownList2.Items[i].Value==lblsblxxxq1.Text)DropDownList2.Items[i].Selected=true;}
					}
					if(DropDownList4!=null&&lblsblxxxq1!=null)
                    {   
                      for(int i=0;i<DropDownList4.Items.Count;i++){if(DropDownList4.Items[i].Value==lblsblxxxq1.Text)DropDownList4.Items[i].Selected=true;}
					}
					
					if(DropDownList3!=null&&lblblksxq1!=null)
					{
					    // The term list is refilled for every row, newest termCode first, before
					    // matching lblksxq1.
					    DropDownList3.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select termCode,termName from py_tabterm order by termCode desc");
		                DropDownList3.DataTextField="termName";
		                DropDownList3.DataValueField="termCode";
		                DropDownList3.DataBind();
		                for(int i=0;i<DropDownList3.Items.Count;i++){if(DropDownList3.Items[i].Value==lblblksxq1.Text)DropDownList3.Items[i].Selected=true;}
					}
				}
			}
			catch{}
		}
		#endregion

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		   // A new drpyx value rebinds drprkjs, then drpkc from the first teacher of the new list,
		   // so both lower lists stay consistent.
		   drprkjs.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select jsbh,jsbh+''+jsxm jsxm from py_rkjs where yxsh='"+SqlText(drpyx.SelectedValue)+"' order by jsbh").Tables[0];
			drprkjs.DataValueField="jsbh";
			drprkjs.DataTextField="jsxm";
			drprkjs.DataBind(); 
		   drpkc.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, "select kcbh,kcmc from py_kc where jsbh='"+SqlText(drprkjs.SelectedValue)+"'").Tables[0];
			drpkc.DataTextField="kcmc";
			drpkc.DataValueField="kcbh";
			drpkc.DataBind();
		}

		private void drprkjs_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		   drpkc.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, "select kcbh,kcmc from py_kc where jsbh='"+SqlText(drprkjs.SelectedValue)+"'").Tables[0];
			drpkc.DataTextField="kcmc";
			drpkc.DataValueField="kcbh";
			drpkc.DataBind();
		}

        #region 查询语句
        /// <summary>
        /// term and termcode come from the py_tabterm row with currentxq='1'; more than one such
        /// row makes these scalar subqueries fail. xxxq is (months from c.rxrq to that term's
        /// begindate + 7) / 6 with integer division: 12 months gives 3, 0 gives 1, and a null date
        /// gives '1'.
        /// </summary>
        public string BuildSQL(bool print)
		{
			string sql=" select a.id,a.xh,c.xm,a.kcbh,b.kcmc,a.kcxf,a.xklx,(select termName from py_tabterm where currentxq='1') term,termcode=(select termcode from py_tabterm where currentxq='1'),"+
                " case a.xklx when '1' then'是' when '0' then '否' end xwk1,(select isnull((datediff(month,c.rxrq,(select begindate from py_tabterm  where currentxq='1'))+7)/6,'1')) xxxq,"+//学习学期
                " a.kclx,(select top 1 bjid from py_cj where xh=a.xh and kcbh=a.kcbh) bjid,(select top 1 cj from py_cj where xh=a.xh and kcbh=a.kcbh) cj,a.bz"+
                "  from py_pyjh a left join py_kc b on a.kcbh=b.kcbh"+
                " left join xj c on a.xh=c.xh   where 1=1 ";
			// The course filter is always added, even when no course is chosen, in which case it
			// matches kcbh=''.
			sql=sql+" and a.kcbh='"+SqlText(drpkc.SelectedValue)+"'";
             if(drpnj.SelectedValue!="")sql=sql+" and c.nj='"+SqlText(drpnj.SelectedValue)+"'";
              // Keeps only students whose xsfl starts with 1, 4 or 2 and whose status is '1'.
              sql+=" and (c.xsfl like '1%' or c.xsfl like '4%' or c.xsfl like '2%')"; 
              sql+=" and c.status='1' ";
			return sql=sql+" order by a.xklx desc,a.xh ";
		}
        #endregion
    }
}
