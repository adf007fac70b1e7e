/*
 * Shows the course timetable of one classroom in one term. The term, department and classroom
 * drop-downs are bound on the first request, and choosing a department narrows the classroom list.
 * A search, or a change of view radio, runs BindData: the list view fills a paged grid straight
 * from py_kkbj, and the matrix view fills a grid reshaped by GetNewDsSum from the p_kbcx_proc
 * result and merges equal cells vertically. GetRoomTermParams turns the current classroom and term
 * into parameters for those queries and for the report. Two link buttons open print pages in a new
 * window, one through a query string and one through a report definition kept in Session.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient ;
using GmisData ;
using Nsoft.Common ;
using NsoftReport ;

namespace Gmis.Scheduling
{
	public class TeacherTimetablePage : PageBase
	{
		#region Web 窗体设计器生成的代码
		protected System.Web.UI.WebControls.DropDownList TermDropDown ;
		protected System.Web.UI.WebControls.TextBox TeacherNameBox ;
		protected System.Web.UI.WebControls.TextBox TeacherCodeBox ;
		protected System.Web.UI.WebControls.ImageButton btnSearch ;
		protected System.Web.UI.WebControls.HyperLink lnkExit ;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1 ;
		protected System.Web.UI.WebControls.DataGrid Datagrid2 ;
		protected System.Web.UI.WebControls.Label Label1 ;
		protected System.Web.UI.WebControls.DropDownList ClassroomDropDown ;
		protected System.Web.UI.WebControls.DropDownList DepartmentDropDown ;
		protected System.Web.UI.WebControls.RadioButton ListViewRadio ;
		protected System.Web.UI.WebControls.RadioButton MatrixViewRadio ;
		protected System.Web.UI.WebControls.DataGrid dgData4;
		protected System.Web.UI.WebControls.LinkButton Linkbutton2;
		protected System.Web.UI.WebControls.DataGrid DataGrid1 ;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Binds the lists only on the first request, so a postback keeps the user's selections
			// instead of resetting them to the first items.
			if(Page.IsPostBack==false)
			{
				BindDrop();
			}
		}

		private void BindDrop()
		{
			// Sorting by termcode descending puts the highest term code first, and that term is
			// selected by default.
			string strSql = "select * from PY_tabTerm order by termcode desc " ;
			DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSql).Tables[0].DefaultView;

			this.TermDropDown.DataSource = dv ;
			this.TermDropDown.DataTextField = "termname" ;
			this.TermDropDown.DataValueField = "termcode" ;
			this.TermDropDown.DataBind() ;

			string strSqlxs = "select * from py_xs" ;
			DataView dvxs = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSqlxs).Tables[0].DefaultView;
			this.DepartmentDropDown.DataSource = dvxs ;
			this.DepartmentDropDown.DataTextField = "xsmc";
			this.DepartmentDropDown.DataValueField = "xsbh" ;
			this.DepartmentDropDown.DataBind() ;
			// The placeholder is inserted after DataBind so the rebind doesn't remove it.
			// Insert(int, string) gives it a value equal to its text, and
			// DepartmentDropDown_SelectedIndexChanged relies on that to detect "no department".
			this.DepartmentDropDown.Items.Insert(0,"--请选择--");

			string strSql2 = "select * from PY_JSJBXX" ;
			DataView dv2 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSql2).Tables[0].DefaultView;

			// The classroom list gets no placeholder, so its first classroom is preselected
			// whenever the list isn't empty.
			this.ClassroomDropDown.DataSource = dv2 ;
			this.ClassroomDropDown.DataTextField = "dz" ;
			this.ClassroomDropDown.DataValueField = "jslbh" ;
			this.ClassroomDropDown.DataBind() ;

		}

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit, so every handler, Page_Load included,
			// is attached before the page raises Init and Load.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.DepartmentDropDown.SelectedIndexChanged += new System.EventHandler(this.DepartmentDropDown_SelectedIndexChanged);
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.MatrixViewRadio.CheckedChanged += new System.EventHandler(this.MatrixViewRadio_CheckedChanged);
			this.ListViewRadio.CheckedChanged += new System.EventHandler(this.ListViewRadio_CheckedChanged);
			this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
			this.Linkbutton2.Click += new System.EventHandler(this.Linkbutton2_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Builds a new pair of parameters from the current drop-down selections on each call, so
		/// every query gets its own objects. The list query, the unscheduled-classes query and the
		/// report query all share this pair.
		/// </summary>
		private SqlParameter[] GetRoomTermParams()
		{
			SqlParameter[] parm = new SqlParameter[2] ;
			parm[0] = new SqlParameter("@jsbh",SqlDbType.NVarChar) ;
			parm[0].Value = this.ClassroomDropDown.SelectedValue ;
			parm[1] = new SqlParameter("@termcode",SqlDbType.NVarChar) ;
			parm[1].Value = this.TermDropDown.SelectedValue ;
			return parm ;
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// An empty classroom list gives an empty SelectedValue. In that case the user is asked
			// to pick a classroom, and no query runs.
			if(this.ClassroomDropDown.SelectedValue=="")
			{
				PageCtrl.ShowMessage(this,"请选择教室!");
			}
			else
			{
				BindData();
			}
		}
		private void BindData()
		{
			// The list radio chooses the flat view. Otherwise the matrix is built and the list
			// grid is left bound as it was.
			if(this.ListViewRadio.Checked)
			{

				string strSql0="select id,termcode,bjmc,kcbh,yx,kcmc,kccs,kcxf,kczxs,zjjsbh,fjjs,jsbh,case when kkfs='1' then '网上选课' when kkfs='0' then '人工安排' end kkfs,rnrs,rnbxrs,rnxxrs,xkrs,sksj,bz,";
				strSql0 += "jsdz=(select dz from py_jsjbxx where jslbh=py_kkbj.jsbh),";
				strSql0 += "  zjjsmc=(select jsxm from py_rkjs where jsbh=py_kkbj.zjjsbh ),sksj" ;
				strSql0 += " from py_kkbj " ;

				strSql0+=" where  jsbh=@jsbh  and termcode=@termcode" ;
				strSql0 += " order by kcbh " ;
				DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSql0, GetRoomTermParams()).Tables[0].DefaultView;
				this.dgData4.DataSource = dv ;
				// DataGrid throws when CurrentPageIndex lies past the pages of a smaller result.
				// For example, page 4 is out of range once the new data fills only 2 pages. The
				// catch moves to the last page and binds again.
				try{
					this.dgData4.DataBind();
				}catch{
					this.dgData4.CurrentPageIndex = this.dgData4.PageCount - 1 ;
					this.dgData4.DataBind() ;
				}
			}else{

				// The stored procedure gets the term as @xq, the classroom as @kblx and the fixed
				// literal "js" as @lx.
				SqlParameter[] parm = new SqlParameter[3] ;
				parm[0] = new SqlParameter("@xq",SqlDbType.NVarChar) ; 
				parm[0].Value = this.TermDropDown.SelectedValue;
				parm[1] = new SqlParameter("@kblx",SqlDbType.NVarChar) ; 
				parm[1].Value = this.ClassroomDropDown.SelectedValue ;
				parm[2] = new SqlParameter("@lx",SqlDbType.NVarChar) ; 
				parm[2].Value = "js";

				DataTable dt0 = SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting() , CommandType.StoredProcedure , 
					"p_kbcx_proc", parm).Tables[0];

				// Reshaped into one row per id. Positions 0 to 2 hold id, 节次1 and 节次, and each
				// later column holds one distinct type value.
				dt0 = GetNewDsSum(dt0) ;

				// The sort is set on the view that the grid binds to below, so rows appear in id
				// order.
				dt0.DefaultView.Sort = "id" ;

				// Columns are rebuilt on each bind because the number and names of the type
				// columns depend on the data.
				this.DataGrid1.Columns.Clear() ;
				for(int i = 0 ; i < dt0.Columns.Count ; i ++)
				{
					if(i >=3)
					{
						try{
							// Headers from position 3 on are parsed as numbers and renamed through
							// GetWeekName. A name that won't parse keeps its text, because the
							// exception is swallowed. Bound columns then use the renamed field.
							dt0.Columns[i].ColumnName = PageCtrl.GetWeekName(int.Parse(dt0.Columns[i].ColumnName)) ;
						}catch{}
					}
					BoundColumn column = new BoundColumn() ;
					column.DataField = dt0.Columns[i].ColumnName ;
					column.HeaderText = dt0.Columns[i].ColumnName ;
					// Position 2 (节次) is a narrow centred label column.
					if(i==2)
					{
						column.ItemStyle.HorizontalAlign = HorizontalAlign.Center ;
						column.ItemStyle.Width = 20 ;
					}
					// Position 1 (节次1) is shown without a header. Its text is the period key that
					// the merge loop compares.
					if(i==1)
					{
						column.HeaderText ="" ;
						column.ItemStyle.HorizontalAlign = HorizontalAlign.Center ;
						column.ItemStyle.Width = 20 ;
					}
					// Position 0 is the id and stays hidden.
					if(i==0)
					{
						column.Visible = false ;
					}
					this.DataGrid1.Columns.Add(column);
				}

				this.DataGrid1.DataSource = dt0.DefaultView ;
				this.DataGrid1.DataBind() ;


				string strSqlall = "select bjmc,kcmc,zjjs=(select jsxm from py_rkjs where jsbh=py_kkbj.zjjsbh),skdd=(select dz from py_jsjbxx where jslbh=py_kkbj.jsbh)" ;
				strSqlall+=",sksj from py_kkbj where id in(select distinct id from py_kkbj where id not in(select distinct bjid from py_kkbj_sj))" ;
				strSqlall+=" and termcode=@termcode and jsbh=@jsbh";

				// The query runs once to count rows and again as the data source. The label and
				// grid are shown only when at least one class of this classroom and term has no
				// row in py_kkbj_sj.
				if(SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSqlall, GetRoomTermParams()).Tables[0].Rows.Count >0)
				{
					this.Datagrid2.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSqlall, GetRoomTermParams());
					this.Datagrid2.DataBind();
					this.Label1.Visible = true ;
					this.Datagrid2.Visible = true ;
				}
				else
				{
					this.Label1.Visible = false ;
					this.Datagrid2.Visible = false ;
				}

				// Column 0 is hidden and column 2 is skipped, so only column 1 and the day columns
				// are merged.
				for(int i=1;i<this.DataGrid1.Columns.Count;i++)
				{
					if(i!=2)
					{
					for(int j=0;j<this.DataGrid1.Items.Count;j++)
					{
						// Any exception, for example from a filter expression made invalid by the
						// cell text, leaves that cell unmerged and moves on to the next row.
						try{
							// Spans equal runs in one grid column: a cell joins the adjacent cells
							// below it that have the same text in this column and the same
							// period label in column 1. Example: three rows with period "1" and
							// the same course text give RowSpan 3, and the next two cells in that
							// column are hidden.
							string strname = dt0.Columns[i].ColumnName+"='"+ this.DataGrid1.Items[j].Cells[i].Text+"' and "+dt0.Columns[i].ColumnName+"<>'' and "+dt0.Columns[1].ColumnName
								+"='"+ this.DataGrid1.Items[j].Cells[1].Text+"'";
							DataRow[] dr = dt0.Select(strname) ;
							int span = 1 ;
							// The span is capped by the number of matching rows in dt0 and by the
							// end of the grid. It grows only over consecutive rows whose text and
							// period both match.
							while(span < dr.Length && j+span < this.DataGrid1.Items.Count
								&& this.DataGrid1.Items[j+span].Cells[i].Text == this.DataGrid1.Items[j].Cells[i].Text
								&& this.DataGrid1.Items[j+span].Cells[1].Text == this.DataGrid1.Items[j].Cells[1].Text)
							{
								span++ ;
							}
							if(span>1)
							{
								this.DataGrid1.Items[j].Cells[i].RowSpan = span ;
								for(int k = j+1 ; k < j+span ; k++)
								{
									this.DataGrid1.Items[k].Cells[i].Visible = false ;
								}
								// Jumps past the hidden cells, since the loop's own j++ lands on
								// the first row after the span.
								j = j+span-1 ;
							}
						}catch{}
					}
					}
				}
			}

		}
		/// <summary>
		/// Pivots the procedure's rows. For example, input rows (id 1, type "1", text "A") and (id
		/// 1, type "2", text "B") give one row with id 1 whose column "1" holds "A" and column "2"
		/// holds "B". Two rows with the same id and type have their texts joined with no separator,
		/// "A" then "C" giving "AC".
		/// </summary>
		public DataTable GetNewDsSum(DataTable dt) 
		{ 
			DataTable dt2 = new DataTable(); 
			dt2.Columns.Add(new DataColumn("id", System.Type.GetType("System.Int32")));
			dt2.Columns.Add(new DataColumn("节次1", System.Type.GetType("System.String")));
			dt2.Columns.Add(new DataColumn("节次", System.Type.GetType("System.String")));
             
			DataRow dr ;

			bool key = false ;
			// Adds a column for each new non-empty value at position 6 of the input. An empty
			// value, or a name that already exists (id, 节次1 and 节次 included), adds nothing.
			for(int i=0;i<dt.Rows.Count;i++)
			{
				string zc = dt.Rows[i][6].ToString();
				key = false ;
				for(int j=0;j<dt2.Columns.Count;j++)
				{
					if(dt2.Columns[j].ColumnName==zc||zc=="")
					{
						key=true ;
					}
				}
				if(key==false)
				{
					dt2.Columns.Add(new DataColumn(zc, System.Type.GetType("System.String")));
				}
			}

			// Keeps the first input row seen for each id. Positions 3 and 1 of that row fill 节次1
			// and 节次. Later rows with the same id add no row here.
			for(int i=0;i<dt.Rows.Count;i++)
			{
				string  idstr,jcstr2, jcstr;
				idstr = dt.Rows[i][0].ToString() ;

				jcstr2 = dt.Rows[i][3].ToString() ;
				jcstr = dt.Rows[i][1].ToString();

				key = false ;
				for(int j=0;j<dt2.Rows.Count;j++)
				{
					if(dt2.Rows[j][0].ToString()==idstr)
					{
						key = true ;
					}
				}
				
				if(key==false)
				{
					dr=dt2.NewRow() ;
					dr[0] = idstr;
					dr[1] = jcstr2 ;
					dr[2] = jcstr;

					dt2.Rows.Add(dr);
				}

			}

			for(int i=0;i<dt2.Rows.Count;i++)
			{
				for(int j=3;j<dt2.Columns.Count;j++)
				{
					// Matches rows by the input's first column and by a column named type equal to
					// this output column's header. The text at position 7 of each match is
					// appended.
					DataRow[] drs = dt.Select(dt.Columns[0].ColumnName+"='"+dt2.Rows[i][0]+"' and  type='"+dt2.Columns[j].ColumnName+"'");
					for(int k = 0 ; k < drs.Length ; k ++)
					{
						dt2.Rows[i][j] = dt2.Rows[i][j].ToString() + drs[k][7].ToString() ;
					}
				}
			}

			return dt2 ; 
		} 

		/// <summary>
		/// Opens the print page in a new window with the term code, term name and classroom code in
		/// the query string.
		/// </summary>
		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{	
			string url = "kbcx_jsapPrint.aspx?xq=" + this.TermDropDown.SelectedValue
							+ "&xqmc=" + this.TermDropDown.SelectedItem.Text
							+ "&jsbh=" + this.ClassroomDropDown.SelectedValue ;
			this.Response.Write("<script>window.open('"+url+"');</script>") ;	
		}

		private void DepartmentDropDown_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string strSql2 = "select * from PY_JSJBXX where 1=1" ;
			SqlParameter[] parm = new SqlParameter[0] ;
			// With the placeholder selected, no filter or parameter is added, and every classroom
			// is listed again.
			if(this.DepartmentDropDown.SelectedValue != "--请选择--")
			{
				strSql2 += " and yxsh=@yxsh";
				parm = new SqlParameter[1] ;
				parm[0] = new SqlParameter("@yxsh",SqlDbType.NVarChar) ;
				parm[0].Value = this.DepartmentDropDown.SelectedValue ;
			}
			DataView dv2 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSql2, parm).Tables[0].DefaultView;

			this.ClassroomDropDown.DataSource = dv2 ;
			this.ClassroomDropDown.DataTextField = "dz" ;
			this.ClassroomDropDown.DataValueField = "jslbh" ;
			this.ClassroomDropDown.DataBind() ;
		}

		/// <summary>
		/// Rebinds without checking for a selected classroom, then hides the list grid so only the
		/// matrix grids show.
		/// </summary>
		private void MatrixViewRadio_CheckedChanged(object sender, System.EventArgs e)
		{
			this.BindData() ;
			this.dgData4.Visible = false ;
		}

		private void ListViewRadio_CheckedChanged(object sender, System.EventArgs e)
		{
			// The list grid is shown again after the rebind, because the matrix handler hides it.
			this.BindData() ;
			this.dgData4.Visible = true ;
		}

		private void Linkbutton2_Click(object sender, System.EventArgs e)
		{
			// Builds a report definition from the same list query and from the columns of dgData4,
			// then hands it to the report page through Session.
			QueryDefBean qdb = new QueryDefBean() ;
			ArrayList arr = new ArrayList() ;
			ArrayList darr = new ArrayList() ;

			string strSql0="select id,termcode,bjmc,kcbh,yx,kcmc,kccs,kcxf,kczxs,zjjsbh,fjjs,jsbh,case when kkfs='1' then '网上选课' when kkfs='0' then '人工安排' end kkfs,rnrs,rnbxrs,rnxxrs,xkrs,sksj,bz,";
			strSql0 += "jsdz=(select dz from py_jsjbxx where jslbh=py_kkbj.jsbh),";
			strSql0 += "  zjjsmc=(select jsxm from py_rkjs where jsbh=py_kkbj.zjjsbh ),sksj" ;
			strSql0 += " from py_kkbj " ;

			strSql0+=" where  jsbh=@jsbh  and termcode=@termcode" ;
			strSql0 += " order by kcbh " ;
			DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSql0, GetRoomTermParams()).Tables[0];
			arr.Add(dt) ;
			//设置对查询结果的操作
			int[] iWidth = new int[10] ;
			iWidth[0] = 10 ;
			iWidth[1] = 10 ;
			iWidth[2] = 10 ;
			iWidth[3] = 30 ;
			iWidth[4] = 10 ;
			iWidth[5] = 10 ;
			iWidth[6] = 10 ;
			iWidth[7] = 10 ;
			iWidth[8] = 10 ;
			iWidth[9] = 10 ;
			for(int i=0;i<dgData4.Columns.Count;i++)
			{
				QueryDataItemBean qditem = new QueryDataItemBean() ;
				BoundColumn column = (BoundColumn)dgData4.Columns[i] ;
				qditem.setItemID(0) ;
				qditem.setItemName(column.DataField) ;
				qditem.setLabel(column.HeaderText) ;
				Type type1 = dt.Columns[column.DataField.ToString()].DataType;
				// Integer, double and decimal columns get data type code 2. Every other type gets
				// 12.
				switch(type1.ToString())
				{
					case "System.Int16":
						qditem.setDataType(2) ;
						break;
					case "System.Int32":
						qditem.setDataType(2) ;
						break;
					case "System.Int64":
						qditem.setDataType(2) ;
						break;
					case "System.Double":
						qditem.setDataType(2) ;
						break;
					case "System.Decimal":
						qditem.setDataType(2) ;
						break;
					default :
						qditem.setDataType(12);
						break;					
				}

				qditem.setDisplayWidth(iWidth[i]) ;
				qditem.setDisplayMask("") ;
				// A column bound to GPICKLIST is kept in the definition but marked invisible.
				if(column.DataField.Equals("GPICKLIST"))
				{
					qditem.setVisible(false) ;
				}
				else
				{
					qditem.setVisible(true) ;
				}
				darr.Add(qditem) ;
			}
			qdb.setDataItems(darr) ;
			qdb.setResultSets(arr) ;

			QueryModule qm = new QueryModule() ;
			// dataToArray returns the definition that is used from here on, so its result replaces
			// qdb.
			qdb = qm.dataToArray(qdb) ;

			qdb.setQueryName("院系排课情况") ;
			qdb.setQueryType(1) ;
			qdb.setPrintPara("1,45,true") ;
			qdb.setFooterLeftText("") ;
			qdb.setFooterCenterText("共&S页 第&P页 打印日期:&D") ;
			qdb.setFooterRightText("") ;
			qdb.setColNumber(0) ;
			qdb.setPageSize(0) ;
			qdb.setBeginText("") ;
			qdb.setEndText("") ;
			qdb.setReportType(0) ;
			qdb.setGroupItems("") ;
			qdb.setRowItems("") ;
			qdb.setColItems("") ;
			qdb.setTempUrl("") ;
			qdb.setTitle("排课情况") ;

			// The Session key must match the reportID passed to doPrint.aspx, because that page is
			// opened with reportID=pkqkReport.
			Session["pkqkReport"] = qdb ;
			Page.RegisterStartupScript("1","<script language=javascript>window.open('"+UrlBase+
				"/NsoftReport/doPrint.aspx?reportID=pkqkReport')</script>") ;

		}


	}
}
