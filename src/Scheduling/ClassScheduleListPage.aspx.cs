/*
 * Lists the class offerings of the chosen term in one of two grids, chosen by two radio buttons:
 * dgData shows rows whose sfjzpk is not '1', and dgData1 shows rows where it is '1'. BuildSQL
 * turns the term, college filter, small-class box and mode into one query. BindData runs that
 * query and binds whichever grid is active, using the page index and sort expression kept in
 * Session. Search, refresh, mode, sort, page and delete handlers change Session or data and then
 * call BindData; when syspara's xxdm equals a fixed code, CheckXksz or CheckXksz1 then marks rows
 * that have selection conditions. Add, update and edit handlers pass the term through Session and
 * move to other pages, and the print button turns the same query into a report definition.
 */
namespace Gmis.Scheduling
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using GmisData;
	using Nsoft.Common;
	using NsoftReport;

	/// <summary>
	/// Code-behind for the schedule list page, relying on PageBase for ts, UrlBase and the shared
	/// session-driven state.
	/// </summary>
	public class ClassScheduleListPage : PageBase
	{
		
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		/// <summary>
		/// Bound in BindDrop to terms ordered by termcode descending, so index 0 is the highest
		/// termcode.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList TermDropDown;
		protected System.Web.UI.WebControls.CheckBox SmallClassCheckBox;
		protected System.Web.UI.WebControls.LinkButton Linkbutton2;
		protected System.Web.UI.WebControls.DataGrid dgData1;
		protected System.Web.UI.WebControls.LinkButton Linkbutton5;
		/// <summary>
		/// RadioCentralized and RadioManual pick both the grid shown and the sfjzpk branch of
		/// BuildSQL.
		/// </summary>
		protected System.Web.UI.WebControls.RadioButton RadioCentralized;
		protected System.Web.UI.WebControls.RadioButton RadioManual;
		
		protected System.Web.UI.WebControls.ImageButton btnSearch; 
        /// <summary>
        /// Supplies the college filter; an empty yxValue means no college condition in BuildSQL.
        /// </summary>
        protected SearchYx SearchYx1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack) //第一次调用本页面时
			{
				// Restores the last searched term position from Session; with nothing stored the
				// index is 0.
				TermDropDown.SelectedIndex=int.Parse(ts.IsNull(Session["pk_fxlsxqindex"],"0").ToString());
				BindDrop();
				// A missing or "0" pk_fxlskz means manual mode, and any other value means
				// centralized; Linkbutton5_Click stores "1".
				if (ts.IsNull(Session["pk_fxlskz"],"0").ToString()=="0")
				   RadioManual.Checked=true;
				else
				   RadioCentralized.Checked=true;
				if (RadioCentralized.Checked)
				{
					dgData.Visible=false;
					dgData1.Visible=true;
					cmdAdd.Visible=false;
					Linkbutton5.Visible=true;
				} 
				else
				{
					dgData.Visible=true;
					dgData1.Visible=false;
					cmdAdd.Visible=true;
					Linkbutton5.Visible=false;
				}
				// Must follow the radio choice, because BuildSQL and BindData both branch on
				// RadioCentralized.Checked.
				BindData();
				// Runs after BindData because CheckXksz and CheckXksz1 walk the items that binding
				// just created.
				if (SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xxdm from syspara").ToString()=="10532")
				{
					if (RadioCentralized.Checked)
						CheckXksz1();
					else
						CheckXksz();
				}

			}
		}

		/// <summary>
		/// 绑定下拉控件列表;
		/// </summary>
		private void BindDrop()
		{
            // Fills the college selector before the term list.
            SearchYx1.BindDrop(true);
            string strsql = "select * from PY_tabTerm order by termcode desc ";
            DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strsql).Tables[0].DefaultView;
            TermDropDown.DataSource = dv;
            TermDropDown.DataTextField = "termname";
            TermDropDown.DataValueField = "termcode";
            TermDropDown.DataBind();
		}


		/// <summary>
		/// 绑定表格控件dgData
		/// </summary>
		private void BindData()
		{
			// Runs the query for the current mode; the row count in lblNum covers all matching
			// rows, not just the shown page.
			DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,BuildSQL()).Tables[0].DefaultView; 
            lblNum.Text = "(共:" + dv.Table.Rows.Count.ToString()  + "条记录)"; 
			// Both grids read the same Session["page"], so switching mode keeps the page number.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString()); 
			dgData1.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString()); 
			// An empty sort string leaves the query's own order by kcbh in place.
			dv.Sort=ts.IsNull(Session["pkfxlssort"],"").ToString();

			if (RadioCentralized.Checked)
			{
				dgData1.DataSource=dv;

				// A stored page index can exceed the new page count, for example after a delete or
				// a narrower filter; DataBind then throws and the catch rebinds on the last page.
				try
				{
					dgData1.DataBind();

				}
				catch
				{
					dgData1.CurrentPageIndex=dgData1.PageCount-1;
					dgData1.DataBind(); 
				}
			}
			else
			{
				dgData.DataSource=dv;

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
		}

		/// <summary>
		/// Doubles single quotes so a value can sit inside a quoted SQL literal, for example O'Neil
		/// becomes O''Neil; null is returned unchanged.
		/// </summary>
		private static string SqlEscape(string value)
		{
			return value==null ? value : value.Replace("'","''");
		}

		/// <summary>
		/// Both branches share the same column list and filters and differ only in the sfjzpk
		/// condition; kkfs '1' and '0' get text labels, and any other kkfs yields null.
		/// </summary>
		public string BuildSQL()
		{
			string strSql;

			if (RadioCentralized.Checked)
			{
				strSql="select id,termcode,bjmc,kcbh,yx,kcmc,kccs,kcxf,kczxs,zjjsbh,fjjs,jsbh,case when kkfs='1' then '网上选课' when kkfs='0' then '人工安排' end kkfs," +
					"rnrs,rnbxrs,rnxxrs,xkrs,sksj,bz," + 
					"jsdz=(select dz from py_jsjbxx where jslbh=py_kkbj.jsbh)," + 
					"  zjjsmc=(select jsxm from py_rkjs where jsbh=py_kkbj.zjjsbh ),sksj"  + 
					" from py_kkbj" ; 
				// Centralized mode keeps only rows with sfjzpk='1'.
				strSql=strSql+"  where termcode='" +SqlEscape(TermDropDown.SelectedValue) +"' and sfjzpk='1'";

				if(SearchYx1.yxValue!="") //所查的学院
					strSql=strSql+" and yx='" + SqlEscape(SearchYx1.yxValue) + "'"; 
				// The small-class box limits rows to an xkrs count of at most 5.
				if(SmallClassCheckBox.Checked)
					strSql += " and  xkrs<=5"; 
				// Keeps only courses whose kcbh is linked through py_kc_xslb to an xslb code that
				// dm_xslb lists under xsfl='20'.
				strSql+=" and kcbh in(select distinct kcbh from py_kc_xslb where xslb in(select xslbm from dm_xslb where xsfl='20'))";
				strSql += " order by kcbh ";
			}
			else
			{
                strSql = "select id,termcode,bjmc,kcbh,yx,kcmc,kccs,kcxf,kczxs,zjjsbh,fjjs,jsbh,case when kkfs='1' then '网上选课' when kkfs='0' then '人工安排' end kkfs," +
                    "rnrs,rnbxrs,rnxxrs,xkrs,sksj,bz," +
                    "jsdz=(select dz from py_jsjbxx where jslbh=py_kkbj.jsbh)," +
                    "  zjjsmc=(select jsxm from py_rkjs where jsbh=py_kkbj.zjjsbh ),sksj" +
                    " from py_kkbj";
				// isnull turns a null sfjzpk into '', so rows with no value fall into the manual
				// list.
				strSql=strSql+"  where termcode='" +SqlEscape(TermDropDown.SelectedValue) +"' and isnull(sfjzpk,'')<>'1'";

				if(SearchYx1.yxValue!="") //所查的学院
					strSql=strSql+" and yx='" + SqlEscape(SearchYx1.yxValue) + "'"; 
				if(SmallClassCheckBox.Checked)
					strSql += " and  xkrs<=5"; 
				strSql+=" and kcbh in(select distinct kcbh from py_kc_xslb where xslb in(select xslbm from dm_xslb where xsfl='20'))";
				strSql += " order by kcbh ";
			}
			


			return strSql;
		}
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Wires the handlers, including Page_Load, before base.OnInit, so they are attached before
		/// the Load event fires.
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
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.SmallClassCheckBox.CheckedChanged += new System.EventHandler(this.SmallClassCheckBox_CheckedChanged);
			this.RadioManual.CheckedChanged += new System.EventHandler(this.RadioManual_CheckedChanged);
			this.RadioCentralized.CheckedChanged += new System.EventHandler(this.RadioCentralized_CheckedChanged);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.Linkbutton2.Click += new System.EventHandler(this.Linkbutton2_Click);
			this.Linkbutton5.Click += new System.EventHandler(this.Linkbutton5_Click);
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.dgData1.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData1_ItemCreated);
			this.dgData1.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData1.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData1_EditCommand);
			this.dgData1.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData1_SortCommand);
			this.dgData1.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData1_UpdateCommand);
			this.dgData1.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData1_DeleteCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Rebinds with the current controls and reapplies the condition marking under the same
		/// xxdm test as page load.
		/// </summary>
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
			if (SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xxdm from syspara").ToString()=="10532")
			{
				if (RadioCentralized.Checked)
					CheckXksz1();
				else
				    CheckXksz();
			}
	
		}
		

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			// The edit page reads the term from pk_xxxq; no id in the URL means a new record.
			this.Session["pk_xxxq"]=TermDropDown.SelectedValue;
			Response.Redirect("pk_fxlsedit.aspx");
		}
		/// <summary>
		/// Also handles dgData1 paging, which is safe because both grids share the Session page
		/// value that BindData reads.
		/// </summary>
		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			this.Session["page"]= e.NewPageIndex ;
			BindData(); //重新绑定表格
		}
		/// <summary>
		/// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
		/// colours.
		/// </summary>
		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			//仅对数据区进行以下处理
			if (e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			//仅对最后一列的删除添加按钮事件检测
			LinkButton lb;
			// FindControl returns null in items without this button, such as the header, so only
			// real delete buttons get the confirm prompt.
			lb=(LinkButton)e.Item.FindControl("LinkButton1");
			if (lb!=null)
				lb.Attributes.Add("onclick","return confirm('该课程的学生选课记录将同时被删除，确定要删除该记录吗?')");  
		}
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// DataKeys is indexed by position within the current page, which matches
			// e.Item.ItemIndex.
			string id=dgData.DataKeys[e.Item.ItemIndex].ToString();
			

			LogicLayer.ClassOfferingLogic q=new LogicLayer.ClassOfferingLogic();
			q.Delete(id);

			//同时删除选课结果和上课时间地点记录
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"delete from py_kkbj_xkjg where bjid='" +SqlEscape(id) +"'" 
				+ " delete from py_kkbj_sj where bjid='" +SqlEscape(id) +"'");

			BindData();
		}
		/// <summary>
		/// The first click on a column sorts ascending and a second click sorts descending; a third
		/// click stores the plain expression again, because "x desc" no longer equals "x". The
		/// session key is shared with dgData1.
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			if (ts.IsNull(Session["pkfxlssort"],"").ToString()==e.SortExpression)  //已经排序
				Session["pkfxlssort"]=e.SortExpression  +" desc";
			else
				Session["pkfxlssort"]=e.SortExpression;
			BindData();
		}
		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Saves the term position so the next first load of the page restores it.
			Session["pk_fxlsxqindex"]=TermDropDown.SelectedIndex;
			if (RadioCentralized.Checked)
			{
				dgData.Visible=false;
				dgData1.Visible=true;
			} 
			else
			{
				dgData.Visible=true;
				dgData1.Visible=false;
			}
			BindData();
			if (SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xxdm from syspara").ToString()=="10532")
			{
				if (RadioCentralized.Checked)
					CheckXksz1();
				else
					CheckXksz();
			}

		}
		private void SmallClassCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}
		private void Linkbutton2_Click(object sender, System.EventArgs e)
		{
			
			// Builds a report definition from the same query as the grid, stores it in Session and
			// opens the print page in a new window.
			QueryDefBean queryDefBean=new QueryDefBean(); 
			System.Collections.ArrayList resultSets=new System.Collections.ArrayList(); //查询结果集
			System.Collections.ArrayList dataItems=new System.Collections.ArrayList(); //需要输出的数据项
			
			DataTable dt;
			dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0];
			resultSets.Add(dt);

			//设置数据项宽度
			int[] W={10,10,10,30,10,10,10,10,10,10};

			//说明数据集 dataItem 的定义
			for(int i=0;i<this.dgData.Columns.Count-3;i++)
			{
				QueryDataItemBean dataItemBean=new QueryDataItemBean(); 
				BoundColumn dataGridBoundColumn=(BoundColumn)dgData.Columns[i]; 
				dataItemBean.setItemID(0); 
				dataItemBean.setItemName(dataGridBoundColumn.DataField); 
				dataItemBean.setLabel(dataGridBoundColumn.HeaderText); 
				// Looks up the CLR type of the matching result column: integer, Double and Decimal
				// types become data type 2, and anything else becomes 12.
				switch(dt.Columns[dataGridBoundColumn.DataField.ToString()].DataType.ToString())  
				{ 
					case "System.Int16": 
						dataItemBean.setDataType(2); 
						break; 
					case "System.Int32": 
						dataItemBean.setDataType(2); 
						break; 
					case "System.Int64": 
						dataItemBean.setDataType(2); 
						break; 
					case "System.Double": 
						dataItemBean.setDataType(2); 
						break; 
					case "System.Decimal": 
						dataItemBean.setDataType(2); 
						break; 
					default: 
						dataItemBean.setDataType(12); 
						break; 
				} 
				dataItemBean.setDisplayWidth(W[i]); 
				dataItemBean.setDisplayMask(""); 
				// A GPICKLIST field is described but marked not visible.
				if (dataGridBoundColumn.DataField.Equals("GPICKLIST"))
                    dataItemBean.setVisible(false);
				else
					dataItemBean.setVisible(true); 
				dataItems.Add(dataItemBean);
			} 
			
			queryDefBean.setDataItems(dataItems); 
			queryDefBean.setResultSets(resultSets); 
			//创建查询类
			QueryModule query=new QueryModule();
			// The bean returned by dataToArray replaces the local one and receives all further
			// settings.
			queryDefBean=query.dataToArray(queryDefBean);
			queryDefBean.setQueryName("院系排课情况"); 
			queryDefBean.setQueryType(1); 
			queryDefBean.setPrintPara("1,45,true"); 
			queryDefBean.setFooterLeftText(""); 
			queryDefBean.setFooterCenterText("共&S页 第&P页 打印日期:&D"); 
			queryDefBean.setFooterRightText(""); 
			queryDefBean.setColNumber(0); 
			queryDefBean.setPageSize(0); 
			queryDefBean.setBeginText(""); 
			queryDefBean.setEndText(""); 
			queryDefBean.setReportType(0); 
			queryDefBean.setGroupItems(""); 
			queryDefBean.setRowItems(""); 
			queryDefBean.setColItems(""); 
			queryDefBean.setTempUrl(""); 
			queryDefBean.setTitle("排课情况"); 
			// The session key matches the reportID query value given to doPrint.aspx.
			Session["fxlspkqkReport"]=queryDefBean; 
    		this.Page.RegisterStartupScript("1","<script language=javascript>window.open('" + UrlBase + "/NsoftReport/doPrint.aspx?reportID=fxlspkqkReport')</script>"); 
		
		}
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string id=dgData.DataKeys[e.Item.ItemIndex].ToString();
			this.Session["pk_xxxq"]=TermDropDown.SelectedValue;
			// Opens the manual edit page for the clicked row, with the term passed through
			// Session.
			Response.Redirect("pk_fxlsedit.aspx?id=" + id);
		}

		private void dgData1_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string id=dgData1.DataKeys[e.Item.ItemIndex].ToString();
			

			LogicLayer.ClassOfferingLogic q=new LogicLayer.ClassOfferingLogic();
			q.Delete(id);

			//同时删除选课结果和上课时间地点记录
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"delete from py_kkbj_xkjg where bjid='" +SqlEscape(id) +"'" 
				+ " delete from py_kkbj_sj where bjid='" +SqlEscape(id) +"'");
			BindData();
		}

		private void dgData1_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			//仅对数据区进行以下处理
			if (e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			//仅对最后一列的删除添加按钮事件检测
			LinkButton lb;
			lb=(LinkButton)e.Item.FindControl("LinkButton1");
			if (lb!=null)
				lb.Attributes.Add("onclick","return confirm('该课程的学生选课记录将同时被删除，确定要删除该记录吗?')");  
		}

		private void dgData1_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			if (ts.IsNull(Session["pkfxlssort"],"").ToString()==e.SortExpression)  //已经排序
				Session["pkfxlssort"]=e.SortExpression  +" desc";
			else
				Session["pkfxlssort"]=e.SortExpression;
			BindData();
		}

		private void dgData1_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string id=dgData1.DataKeys[e.Item.ItemIndex].ToString();
			this.Session["pk_xxxq"]=TermDropDown.SelectedValue;
			// Centralized rows are edited on a different page from manual ones.
			Response.Redirect("jzsk_pkedit_fxls.aspx?id=" + id);
		}

		private void Linkbutton5_Click(object sender, System.EventArgs e)
		{
			this.Session["pk_xxxq"]=TermDropDown.SelectedValue;
			// Sets centralized mode for the next first load of this page, then opens the
			// centralized edit page with no id.
			this.Session["pk_fxlskz"]="1";
			Response.Redirect("jzsk_pkedit_fxls.aspx");

		}

		/// <summary>
		/// Switches to the manual grid and buttons, then rebinds; since RadioManual is now checked,
		/// the test below picks CheckXksz.
		/// </summary>
		private void RadioManual_CheckedChanged(object sender, System.EventArgs e)
		{
			cmdAdd.Visible=true;
			Linkbutton5.Visible=false;
			dgData.Visible=true;
			dgData1.Visible=false;
			BindData();
			if (SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xxdm from syspara").ToString()=="10532")
			{
				if (RadioCentralized.Checked)
					CheckXksz1();
				else
					CheckXksz();
			}

		}

		/// <summary>
		/// Mirror of RadioManual_CheckedChanged for the centralized grid, which ends in CheckXksz1.
		/// </summary>
		private void RadioCentralized_CheckedChanged(object sender, System.EventArgs e)
		{
			cmdAdd.Visible=false;
			Linkbutton5.Visible=true;
			dgData.Visible=false;
			dgData1.Visible=true;
			BindData();
			if (SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xxdm from syspara").ToString()=="10532")
			{
				if (RadioCentralized.Checked)
					CheckXksz1();
				else
					CheckXksz();
			}

		}

		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string id=dgData.DataKeys[e.Item.ItemIndex].ToString();
			string url="xkxzsz.aspx?bjid=" + id;
			// Writes an inline script that opens the condition-setting page for this row in a new
			// window, without leaving the list.
			Response.Write("<script language=javascript>window.open('" +url+"')</script>"); 	
		}

		private void dgData1_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string id=dgData1.DataKeys[e.Item.ItemIndex].ToString();
			string url="xkxzsz.aspx?bjid=" + id;
			Response.Write("<script language=javascript>window.open('" +url+"')</script>"); 
		}

		//检查选课条件是否已经设置
		private void CheckXksz()
		{
			// Runs one py_xkxz query per row on the current page, keyed by the text of cell 12,
			// and turns the row's Linkbutton6 red when any condition row exists.
			for (int i=0;i<dgData.Items.Count;i++)
			{
				LinkButton lb=(LinkButton)dgData.Items[i].FindControl("Linkbutton6");
				string strID="select * from py_xkxz where bjid='" +SqlEscape(dgData.Items[i].Cells[12].Text) + "'";
				DataTable dt1=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strID).Tables[0];
				if (dt1.Rows.Count>0)
					lb.BackColor=Color.Red;
			}
		}

		//检查选课条件是否已经设置
		private void CheckXksz1()
		{
			// Same marking for dgData1, using its Linkbutton7 and cell 12.
			for (int i=0;i<dgData1.Items.Count;i++)
			{
				LinkButton lb=(LinkButton)dgData1.Items[i].FindControl("Linkbutton7");
				string strID="select * from py_xkxz where bjid='" +SqlEscape(dgData1.Items[i].Cells[12].Text) + "'";
				DataTable dt1=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strID).Tables[0];
				if (dt1.Rows.Count>0)
					lb.BackColor=Color.Red;
			}
		}
	}
}
