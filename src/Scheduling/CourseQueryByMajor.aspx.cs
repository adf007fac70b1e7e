/*
 * Shows the course classes of a chosen department, major and term, either as a flat list or as a
 * weekly timetable grid, and prepares printouts of them. On the first request it fills the term
 * list and three lists of period times. After that, the search button and the two radio buttons
 * call BindData. The list view runs a text query into dgData4, and its WHERE clause and
 * GetFilterParams use the same parameter names. The grid view pivots a stored-procedure result
 * with GetNewDsSum, builds the DataGrid1 columns at run time, merges repeated cells, and lists
 * unscheduled classes in Datagrid2. The two link buttons open print pages; one passes its data in
 * the query string and the other through Session.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Collections;
using System.Data.SqlClient ;
using GmisData ;
using Nsoft.Common;

namespace Gmis.Scheduling
{
	/// <summary>
	/// Everything below depends on SearchYxZy1 reporting an empty string for an unselected
	/// department or major, because each branch tests for "" rather than null.
	/// </summary>
	public class CourseQueryByMajor : Nsoft.Common.PageBase
	{
		/// <summary>
		/// Its yxValue, zyValue, yxText and zyText are read throughout; an empty yxValue or zyValue
		/// is treated as no selection.
		/// </summary>
		protected SearchYxZy SearchYxZy1;
		protected System.Web.UI.WebControls.DropDownList TermDropDown;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DataGrid Datagrid2;
		/// <summary>
		/// These three lists show the period times for sjbz 1, 2 and 3 of py_kcjc, one list each,
		/// and are bound only on the first request.
		/// </summary>
		protected System.Web.UI.WebControls.DataList dgListSw;
		protected System.Web.UI.WebControls.DataList dgListXw;
		protected System.Web.UI.WebControls.DataList dgListWs;
		protected System.Web.UI.WebControls.RadioButton ListViewRadio;
		protected System.Web.UI.WebControls.RadioButton GridViewRadio;
		/// <summary>
		/// Besides the list view, the columns of this grid define the data items of the report
		/// built in Linkbutton2_Click.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgData4;
		protected System.Web.UI.WebControls.LinkButton Linkbutton2;
		protected System.Web.UI.WebControls.HyperLink lnkExit;

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so every handler, Page_Load included, is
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
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.GridViewRadio.CheckedChanged += new System.EventHandler(this.Rd1_CheckedChanged);
			this.ListViewRadio.CheckedChanged += new System.EventHandler(this.Rd2_CheckedChanged);
			this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
			this.Linkbutton2.Click += new System.EventHandler(this.Linkbutton2_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Rebinding on a postback would reset TermDropDown to its first item and lose the
			// user's term, so binding happens only once.
			if  (!this.Page.IsPostBack)
			{
				BindDrop();
				BindList();
			}	
		}
		private void BindList()
		{			
			// The CASE turns mc codes '1' to '5' into period labels, and any other code gives NULL
			// because there is no ELSE; sj joins the start and end, so '08:00' and '08:45' become
			// '08:00-08:45'.
			this.dgListSw.DataSource = GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select case when mc='1' then '第一节课' when mc='2' then '第二节课' when mc='3' then '第三节课' when mc='4' then '第四节课' when mc='5' then '第五节课' end mc,btime+'-'+etime as sj from py_kcjc where sjbz='1'");
			this.dgListSw.DataBind();
			this.dgListXw.DataSource = GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select case when mc='1' then '第一节课' when mc='2' then '第二节课' when mc='3' then '第三节课' when mc='4' then '第四节课' when mc='5' then '第五节课' end mc,btime+'-'+etime as sj from py_kcjc where sjbz='2'");
			this.dgListXw.DataBind();
			this.dgListWs.DataSource = GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select case when mc='1' then '第一节课' when mc='2' then '第二节课' when mc='3' then '第三节课' when mc='4' then '第四节课' when mc='5' then '第五节课' end mc,btime+'-'+etime as sj from py_kcjc where sjbz='3'");
			this.dgListWs.DataBind();
		}
		private void BindDrop()
		{
			this.SearchYxZy1.BindDrop(true);
			// Terms are sorted by termcode descending, so the highest code comes first and is the
			// default selection.
			DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from PY_tabTerm order by termcode desc ").Tables[0].DefaultView;   
			this.TermDropDown.DataSource = dv;
			this.TermDropDown.DataTextField = "termname";
			this.TermDropDown.DataValueField = "termcode";
			this.TermDropDown.DataBind();			
		}
		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The department is checked before the major, and BindData runs only when both are
			// non-empty; the radio-button handlers call BindData without this check.
			if (this.SearchYxZy1.yxValue=="")
				PageCtrl.ShowMessage(this,"请选择院系！");
			else if (this.SearchYxZy1.zyValue=="")
				PageCtrl.ShowMessage(this,"请选择专业！");
			else
				BindData();
		}
		//查询条件参数
		private SqlParameter[] GetFilterParams()
		{
			// A new array is built on each call, so every query, including the two Datagrid2
			// queries, gets its own parameter objects; null selections become "".
			SqlParameter[] sps = new SqlParameter[3];
			sps[0]=new SqlParameter("@zydm",SqlDbType.NVarChar);
			sps[0].Value=this.SearchYxZy1.zyValue==null ? "" : this.SearchYxZy1.zyValue;
			sps[1]=new SqlParameter("@yx",SqlDbType.NVarChar);
			sps[1].Value=this.SearchYxZy1.yxValue==null ? "" : this.SearchYxZy1.yxValue;
			sps[2]=new SqlParameter("@termcode",SqlDbType.NVarChar);
			sps[2].Value=this.TermDropDown.SelectedValue==null ? "" : this.TermDropDown.SelectedValue;
			return sps;
		}
		private void BindData()
		{
			// The list view queries py_kkbj directly; otherwise the timetable grid is built from
			// p_kbcx_proc.
			if (ListViewRadio.Checked==true)
			{
				string strSql  = "select id,termcode,bjmc,kcbh,yx,kcmc,kccs,kcxf,kczxs,zjjsbh,fjjs,jsbh,case when kkfs='1' then '网上选课' when kkfs='0' then '人工安排' end kkfs,rnrs,rnbxrs,rnxxrs,xkrs,sksj,bz,";
                strSql +="jsdz=(select dz from py_jsjbxx where jslbh=py_kkbj.jsbh),";
                strSql +="  zjjsmc=(select jsxm from py_rkjs where jsbh=py_kkbj.zjjsbh ),sksj,sjhm=(select sjhm from py_rkjs where jsbh=py_kkbj.zjjsbh ) ";
				strSql +=" from py_kkbj ";
				// The else branches pair with the nearest if. With a major chosen, the query keeps
				// classes that hold any selection record of a student in that major, and yx is not
				// applied. With only a department, it filters by yx. With neither, only the term
				// is used.
				if (this.SearchYxZy1.yxValue!="")
				
					if  (this.SearchYxZy1.zyValue!="")
					{
						strSql+=" where id in (select  distinct bjid from py_kkbj_xkjg where xh in(select xh from xj where zydm=@zydm))   and termcode=@termcode";
					 }
					else
						strSql +=" where yx=@yx  and termcode=@termcode " ;
				else
					strSql +=" where  termcode=@termcode " ;

				strSql+=" order by kcbh ";

				DataView dv = GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql,GetFilterParams()).Tables[0].DefaultView;

				this.dgData4.DataSource =dv;
				// If the current page no longer exists in a shorter result, the first bind fails.
				// For example, on page 5 with a result of 2 pages, the index becomes 2-1=1 and the
				// second bind shows the last page.
				try
				{
					this.dgData4.DataBind(); 
				}
				catch
				{
					this.dgData4.CurrentPageIndex =   dgData4.PageCount   -1;    
					this.dgData4.DataBind();

				}
				
			}
			else
			{
				// The procedure receives the term as @xq and the major, or the wildcard '%' when
				// none is chosen, as @kblx; @lx is fixed to 'zy'.
				SqlParameter[] sps = new SqlParameter[3];
				//参数
				sps[0]=new SqlParameter("@xq",SqlDbType.NVarChar);
				sps[0].Value=this.TermDropDown.SelectedValue;
				sps[1]=new SqlParameter("@kblx",SqlDbType.NVarChar);
				if (this.SearchYxZy1.zyValue!="")
					sps[1].Value=this.SearchYxZy1.zyValue;
				else
					sps[1].Value="%";
				sps[2]=new SqlParameter("@lx",SqlDbType.NVarChar);
				sps[2].Value="zy";
				DataTable dgTemp;
				dgTemp=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure, "p_kbcx_proc",sps).Tables[0];
				
				// The raw rows are pivoted so each id becomes one grid row, and each distinct type
				// value becomes one column from index 3 onward.
				dgTemp=GetNewDsSum(dgTemp);
				dgTemp.DefaultView.Sort="id";
				// Columns are rebuilt on every bind because the set of pivot columns depends on
				// the data returned.
				this.DataGrid1.Columns.Clear();
				for (int i =0; i<dgTemp.Columns.Count;i++)
				{
					// Pivot column names that parse as integers are replaced by
					// PageCtrl.GetWeekName; names that do not parse stay as they are because the
					// exception is swallowed. The rename happens before DataField is set, so the
					// bound field uses the new name.
					if (i>=3)
					{
						try
						{
							dgTemp.Columns[i].ColumnName = PageCtrl.GetWeekName(int.Parse(dgTemp.Columns[i].ColumnName));
						}
						catch
						{}

					}
				
					BoundColumn boundCol =new BoundColumn();
					boundCol.DataField= dgTemp.Columns[i].ColumnName;
					boundCol.HeaderText = dgTemp.Columns[i].ColumnName;
				
					if (i== 2)
					{
						boundCol.ItemStyle.HorizontalAlign =   HorizontalAlign.Center;
						boundCol.ItemStyle.Width = 20;
					}
					if (i== 1)
					{
						boundCol.HeaderText ="";
						boundCol.ItemStyle.HorizontalAlign =   HorizontalAlign.Center;
						boundCol.ItemStyle.Width = 20;
					}
					// Column 0 holds id, which is used only for sorting and is hidden; column 1
					// has a blank header, and columns 1 and 2 are narrow and centred.
					if (i== 0)
						boundCol.Visible =false;
					this.DataGrid1.Columns.Add(boundCol);
				}
				this.DataGrid1.DataSource= dgTemp.DefaultView;
				this.DataGrid1.DataBind();

				// This lists classes of the term whose id never appears as bjid in py_kkbj_sj; it
				// is filtered by department only, never by major.
				string strBj = "select bjmc,kcmc,zjjs=(select jsxm from py_rkjs where jsbh=py_kkbj.zjjsbh),skdd=(select dz from py_jsjbxx where jslbh=py_kkbj.jsbh)" ;
				strBj+=",sksj from py_kkbj where id in(select distinct id from py_kkbj where id not in(select distinct bjid from py_kkbj_sj))";					
				strBj=strBj+" and termcode=@termcode";
				if (this.SearchYxZy1.yxValue!="")
					strBj=strBj+" and yx=@yx";
				// The query runs once to test for rows and again to bind, and Label1 and Datagrid2
				// are shown only when there is at least one row.
				if (SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strBj,GetFilterParams()).Tables[0].Rows.Count>0)
				{
					this.Datagrid2.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strBj,GetFilterParams());
					this.Datagrid2.DataBind();
					this.Label1.Visible=true;
					this.Datagrid2.Visible=true;
				}
				else
				{
					this.Label1.Visible=false;
					this.Datagrid2.Visible=false;
				}

   
    			
				// Every column except 2 is merged vertically, column 1 included, where the filter
				// simply tests column 1 twice.
				for (int i=1;i<this.DataGrid1.Columns.Count;i++)
					if (i!=2)
						for (int j=0;j<this.DataGrid1.Items.Count;j++)
						{
							try
							{
								// The filter counts dgTemp rows that have this cell's text in this
								// column, a non-empty value, and the same column-1 text. A cell
								// whose text matches no row finds nothing, and any exception
								// leaves the cell unmerged.
								string sFilter = dgTemp.Columns[i].ColumnName +"='"+ ((TableRow)this.DataGrid1.Items[j]).Cells[i].Text +"' and "+dgTemp.Columns[i].ColumnName +"<>'' and "+dgTemp.Columns[1].ColumnName +"='"+ ((TableRow)this.DataGrid1.Items[j]).Cells[1].Text+"'" ;
								DataRow[] dr = dgTemp.Select(sFilter);
								int span = 1;
								// span counts only adjacent rows below that match in both this
								// column and column 1, whereas dr.Length counts matches anywhere
								// in the table.
								while (j + span < this.DataGrid1.Items.Count && ((TableRow)this.DataGrid1.Items[j+span]).Cells[i].Text == ((TableRow)this.DataGrid1.Items[j]).Cells[i].Text && ((TableRow)this.DataGrid1.Items[j+span]).Cells[1].Text == ((TableRow)this.DataGrid1.Items[j]).Cells[1].Text)
									span++;
								if (dr.Length>1 && span>1)
								{
									((TableRow)this.DataGrid1.Items[j]).Cells[i].RowSpan =span;
									// Only cells that hold text and share both this column's value
									// and the period value in column 1 are merged. For example,
									// three adjacent rows with the same text span three rows, the two below
									// are hidden, and j skips past them.
									for (int k = j+1;k < j +span;k++)
										((TableRow)this.DataGrid1.Items[k]).Cells[i].Visible=false;   
									// Setting j to the last merged row lets the loop's j++ land on
									// the first row after the group; with j=4 and span=3, j
									// becomes 6 and the next row checked is 7.
									j = j + span-1;
								}
							}
							catch
							{}
							
						}


				
			}
		}
		/// <summary>
		/// Output columns are id, then 节次1 taken from source column 3, then 节次 from source column
		/// 1, then one string column per distinct non-empty value of source column 6. Each cell
		/// joins the column-7 values of source rows whose first column equals the row id and whose
		/// type column equals the column name; for example, values 'A' and 'B' for the same id and
		/// type give "AB".
		/// </summary>
		public DataTable GetNewDsSum(DataTable dt)
		{
			DataTable dtNew = new DataTable();
			DataRow drNew;
			int iTypeNum  =0;
		
			dtNew.Columns.Add(new DataColumn("id", Type.GetType("System.Int32")));
			dtNew.Columns.Add(new DataColumn("节次1", Type.GetType("System.String")));
			dtNew.Columns.Add(new DataColumn("节次", Type.GetType("System.String")));

			iTypeNum =3;

			for (int i = 0;i <  dt.Rows.Count ;i++)
			{
				string strColName = dt.Rows[i][6].ToString() ;
				bool found=false;
				for(int j= 0 ;j<dtNew.Columns.Count;j++)
					if (dtNew.Columns[j].ColumnName == strColName || strColName =="")
						found=true;
				if (found==false)
					dtNew.Columns.Add(new DataColumn(strColName, Type.GetType("System.String")));					
	        
			}

			for (int i = 0;i <  dt.Rows.Count ;i++)
			{
				string sId = dt.Rows[i][0].ToString() ;
				string  iJcKcsc =dt.Rows[i][3].ToString()   ;
				string iJcKcid =dt.Rows[i][1].ToString()   ;
				// Rows with an empty id are skipped, and a repeated id keeps the column 3 and
				// column 1 values of its first occurrence.
				if (!sId.Equals(""))
				{
				bool found =false;
				for(int j= 0 ;j<dtNew.Rows.Count;j++)
					if (dtNew.Rows[j][0].ToString() == sId)
						found=true;
				if (found==false)
				{
					drNew = dtNew.NewRow();
					drNew[0]=sId;
					drNew[1]=iJcKcsc;
					drNew[2]=iJcKcid;
					dtNew.Rows.Add(drNew);
				}
				}
			}
          
      
			//给dtNew列表行加上值
			for (int i = 0;i < dtNew.Rows.Count ;i++)
			{
				// Filling starts at iTypeNum to skip the three fixed columns; an unset cell is
				// DBNull, whose ToString is "", so the first append starts from empty.
				for(int j= iTypeNum ;j<dtNew.Columns.Count;j++)
				{
					object[] filterParts = new object[6];
					filterParts[0] = dt.Columns[0].ColumnName   ;
					filterParts[1] ="='" ;
					filterParts[2] =dtNew.Rows[i][0] ;
					filterParts[3] ="' and  type='"   ;
					filterParts[4] = dtNew.Columns[j].ColumnName ;
					filterParts[5] ="'" ;
					DataRow[] drs = dt.Select (string.Concat(filterParts));
					for (int k =0 ;k <drs.Length;k++)
					{
						string sTemp ="";
						sTemp = dtNew.Rows[i][j].ToString() + drs[k][7].ToString();
						dtNew.Rows[i][j]=sTemp;
					}
				}
            
			}
			return dtNew;
		}

		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
			// Only a major is required here; the term, department and major codes and names go to
			// kbcx_zyPrint.aspx in the query string, and the page opens in a new window.
			if (this.SearchYxZy1.zyValue=="")
				PageCtrl.ShowMessage(this,"请选择专业！");
			else
			{
				string sUrl = "kbcx_zyPrint.aspx?xq="+this.TermDropDown.SelectedValue ;
				sUrl += "&xqmc="+this.TermDropDown.SelectedItem.Text ;
				sUrl += "&yxsh="+this.SearchYxZy1.yxValue;
				sUrl += "&yxmc="+this.SearchYxZy1.yxText;
				sUrl += "&zydm="+this.SearchYxZy1.zyValue;
				sUrl += "&zymc="+this.SearchYxZy1.zyText;
				Response.Write("<script>window.open('"+sUrl+"');</script>");
			}
			
		}

		/// <summary>
		/// This handler is attached to GridViewRadio, so after rebinding it hides the list grid;
		/// Rd2_CheckedChanged, attached to ListViewRadio, shows it.
		/// </summary>
		private void Rd1_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
			this.dgData4.Visible=false;
		}

		private void Rd2_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
			this.dgData4.Visible=true;
		}

		private void Linkbutton2_Click(object sender, System.EventArgs e)
		{
			//课表打印
			//声明变量
			NsoftReport.QueryDefBean bean=new NsoftReport.QueryDefBean();
			ArrayList resultSets=new ArrayList();
			ArrayList dataitems=new ArrayList();
			DataTable dt;
			#region 建SQL语句
			// This uses the same filtering as the list view without the sjhm column; the major
			// takes precedence over the department.
			string strSql  = "select id,termcode,bjmc,kcbh,yx,kcmc,kccs,kcxf,kczxs,zjjsbh,fjjs,jsbh,case when kkfs='1' then '网上选课' when kkfs='0' then '人工安排' end kkfs,rnrs,rnbxrs,rnxxrs,xkrs,sksj,bz,";
			strSql +="jsdz=(select dz from py_jsjbxx where jslbh=py_kkbj.jsbh),";
			strSql +="  zjjsmc=(select jsxm from py_rkjs where jsbh=py_kkbj.zjjsbh ),sksj";
			strSql +=" from py_kkbj ";
			if (this.SearchYxZy1.yxValue!="")
				if  (this.SearchYxZy1.zyValue!="")
			    {
						strSql+=" where id in (select  distinct bjid from py_kkbj_xkjg where xh in(select xh from xj where zydm=@zydm))   and termcode=@termcode " ;
		        }
				else
					strSql +=" where yx=@yx  and termcode=@termcode " ;
			else
					strSql +=" where  termcode=@termcode";

			strSql+=" order by kcbh ";
			#endregion
			
			//取数据集方法
			dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql,GetFilterParams()).Tables[0];
			resultSets.Add(dt);


			//各列显示宽度
			int[] widths={10,10,10,30,10,10,10,10,10,10};
			//生成各列数据项
			for (int col=0;col<dgData4.Columns.Count;col++)
			{
				NsoftReport.QueryDataItemBean item = new NsoftReport.QueryDataItemBean();
				BoundColumn bCol = (BoundColumn)dgData4.Columns[col];  
				item.setItemID(0);
				item.setItemName(bCol.DataField);
				item.setLabel(bCol.HeaderText);
				System.Type type;
				type = dt.Columns[bCol.DataField.ToString()].DataType;
				// Numeric CLR types get data type code 2 and every other type gets 12.
				switch(type.ToString())
				{
					case "System.Int16":item.setDataType(2);break;
					case "System.Int32":item.setDataType(2);break;
					case "System.Int64":item.setDataType(2);break;
					case "System.Double":item.setDataType(2);break;
					case "System.Decimal":item.setDataType(2);break;
					default:item.setDataType(12);break;
				}
				item.setDisplayWidth(widths[col]);
				item.setDisplayMask("");
				if (bCol.DataField.Equals("GPICKLIST")) 
					item.setVisible(false);
				else
					item.setVisible(true);
				dataitems.Add(item);
			}		
			bean.setDataItems(dataitems);
			bean.setResultSets(resultSets);

			NsoftReport.QueryModule module=new NsoftReport.QueryModule();
			// dataToArray runs after the data items and result sets are set, and its return value
			// replaces bean, so the settings below go onto the returned object.
			bean=(NsoftReport.QueryDefBean) module.dataToArray(bean);

			bean.setQueryName("院系排课情况");//报表名
			bean.setQueryType(1);//报表类型
			bean.setPrintPara("1,45,true");//打印参数
			bean.setFooterLeftText("");//页脚左面内容
			bean.setFooterCenterText("共&S页 第&P页 打印日期:&D");//页脚内容
			bean.setFooterRightText("");//页脚右面内容
			bean.setColNumber(0);//横打报表每个表格的格子数
			bean.setPageSize(0);//竖打报表每页多少行
			bean.setBeginText("");//通知单上方文本
			bean.setEndText("");//通知单下方文本
			bean.setReportType(0);//报表打印方式
			bean.setGroupItems("");//表格打印数据域ID，用＠分割
			bean.setRowItems("");//表格行打印数据域ID，用＠分割
			bean.setColItems("");//表格列打印数据域ID，用＠分割
			bean.setTempUrl("");//通知单模板路径
			bean.setTitle("排课情况");				
					
			// The Session key must equal the reportID in the URL opened below, because
			// doPrint.aspx receives only that key.
			this.Session["pkqkReport"]=bean;
			this.Page.RegisterStartupScript("1","<script language=javascript>window.open('" + Nsoft.Common.PageBase.UrlBase + "/NsoftReport/doPrint.aspx?reportID=pkqkReport')</script>");


		}

	}

}
