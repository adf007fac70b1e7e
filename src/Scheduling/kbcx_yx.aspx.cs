/*
 * Shows course schedules for the term in drpxq and the department in drpyx, either as a timetable
 * grid or as a flat list of course offerings. On the first request, BindDrop fills the department
 * and term lists and BindList fills three period-time lists. The search button and both radio
 * buttons call BindData, which reads Rd2 to pick a branch. The timetable branch calls the
 * p_kbcx_proc stored procedure, pivots its rows with GetNewDsSum, builds DataGrid1's columns at
 * run time, fills two side grids of unscheduled and scheduled offerings, and merges equal
 * neighbouring cells. The two link buttons hand the same filters to print pages, one through the
 * query string and one through a report object held in session.
 */
namespace Gmis.Scheduling
{
	using System;
	using System.Collections;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Nsoft.Common;
	using System.Data.SqlClient;
	using GmisData;
	using Infragistics.WebUI.UltraWebGrid;
	using NsoftReport;

	/// <summary>
	/// kbcx_yx 的摘要说明。
	/// </summary>
	public class kbcx_yx : PageBase
	{
		protected System.Web.UI.WebControls.DropDownList drpxq;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DataGrid Datagrid2;
		protected System.Web.UI.WebControls.DataList dgListSw;
		protected System.Web.UI.WebControls.DataList dgListXw;
		protected System.Web.UI.WebControls.DataList dgListWs;
		protected System.Web.UI.WebControls.DataGrid Datagrid3;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.RadioButton Rd1;
		protected System.Web.UI.WebControls.RadioButton Rd2;
		protected System.Web.UI.WebControls.DataGrid dgData4;
		protected System.Web.UI.WebControls.LinkButton Linkbutton2;
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
	
		/// <summary>
		/// Lists are bound only on the first request; later postbacks rely on view state to keep
		/// the selections that the handlers read.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{	
				BindDrop();
				BindList();
			}
		}
		private void BindList()
		{
			// Takes the school code from the first row of syspara; an empty syspara table makes
			// Rows[0] throw.
			string sSchoolcode=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select xxdm from syspara").Tables[0].Rows[0]["xxdm"].ToString();
			// For code 10856 the three lists label periods 1–4, 5–8 and 9–12 for sjbz 1, 2 and 3;
			// otherwise each list labels periods 1–5 again, and an mc outside the CASE gets a null
			// label.
			if (sSchoolcode=="10856")
			{
				// sj joins the start and end times with a hyphen, so a btime of 8:00 and an etime
				// of 8:45 give 8:00-8:45.
				dgListSw.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select case when mc='1' then '第一节课' when mc='2' then '第二节课' when mc='3' then '第三节课' when mc='4' then '第四节课'  end mc,btime+'-'+etime as sj from py_kcjc where sjbz='1'");
				dgListSw.DataBind();
				dgListXw.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select case when mc='5' then '第五节课' when mc='6' then '第六节课' when mc='7' then '第七节课' when mc='8' then '第八节课'  end mc,btime+'-'+etime as sj from py_kcjc where sjbz='2'");
				dgListXw.DataBind();
				dgListWs.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select case when mc='9' then '第九节课' when mc='10' then '第十节课' when mc='11' then '第十一节课' when mc='12' then '第十二节课'  end mc,btime+'-'+etime as sj from py_kcjc where sjbz='3'");
				dgListWs.DataBind();
			}
			else
			{
				dgListSw.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select case when mc='1' then '第一节课' when mc='2' then '第二节课' when mc='3' then '第三节课' when mc='4' then '第四节课' when mc='5' then '第五节课' end mc,btime+'-'+etime as sj from py_kcjc where sjbz='1'");
				dgListSw.DataBind();
				dgListXw.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select case when mc='1' then '第一节课' when mc='2' then '第二节课' when mc='3' then '第三节课' when mc='4' then '第四节课' when mc='5' then '第五节课' end mc,btime+'-'+etime as sj from py_kcjc where sjbz='2'");
				dgListXw.DataBind();
				dgListWs.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select case when mc='1' then '第一节课' when mc='2' then '第二节课' when mc='3' then '第三节课' when mc='4' then '第四节课' when mc='5' then '第五节课' end mc,btime+'-'+etime as sj from py_kcjc where sjbz='3'");
				dgListWs.DataBind();
			}
		}
		private void BindDrop()
		{
			// Reading Session["Gmis_LoginUserYx"] throws if the key is absent; a non-empty value
			// limits the list to that department plus xsbh '999'.
			if(this.Session["Gmis_LoginUserYx"].ToString()!="")
			{
				drpyx.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs where xsbh in( @yx,'999') order by xsbh",new SqlParameter[]{new SqlParameter("@yx",Session["Gmis_LoginUserYx"].ToString())}).Tables[0].DefaultView;
				drpyx.DataTextField="xsmc";
				drpyx.DataValueField="xsbh";
				drpyx.DataBind();			
			}
			else
			{
				drpyx.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs order by xsbh").Tables[0].DefaultView;
				drpyx.DataTextField="xsmc";
				drpyx.DataValueField="xsbh";
				drpyx.DataBind();					
			}
			
			// Only the unrestricted list gets an empty-valued first item, which becomes the
			// default selection and makes later queries skip the yx filter.
			if(this.Session["Gmis_LoginUserYx"].ToString()=="")
				drpyx.Items.Insert(0,new ListItem("--请选择--",""));

			// Terms are sorted by descending termcode, so the highest code is first and selected
			// by default.
			DataView dv2= SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from PY_tabTerm order by termcode desc ").Tables[0].DefaultView;
			drpxq.DataSource=dv2;
			drpxq.DataTextField="termname";
			drpxq.DataValueField="termcode";
			drpxq.DataBind();	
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
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.Rd1.CheckedChanged += new System.EventHandler(this.Rd1_CheckedChanged);
			this.Rd2.CheckedChanged += new System.EventHandler(this.Rd2_CheckedChanged);
			this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
			this.Linkbutton2.Click += new System.EventHandler(this.Linkbutton2_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{				
			BindData();
		}
		private SqlParameter[] GetFilterParams()
		{
			return new SqlParameter[]{new SqlParameter("@xq",drpxq.SelectedValue),new SqlParameter("@yx",drpyx.SelectedValue)};
		}
		private void BindData()
		{
			// Rd2 selects the flat list in dgData4; otherwise the timetable and the two side grids
			// are built.
			if(Rd2.Checked)
			{
				string strSql="select id,termcode,bjmc,kcbh,yx,kcmc,kccs,kcxf,kczxs,zjjsbh,fjjs,jsbh,case when kkfs='1' then '网上选课' when kkfs='0' then '人工安排' end kkfs,rnrs,rnbxrs,rnxxrs,xkrs,sksj,bz,";
				strSql+="jsdz=(select dz from py_jsjbxx where jslbh=py_kkbj.jsbh),";
				strSql+="  zjjsmc=(select jsxm from py_rkjs where jsbh=py_kkbj.zjjsbh ),sksj,sjhm=(select sjhm from py_rkjs where jsbh=py_kkbj.zjjsbh ) ";
				strSql+=" from py_kkbj";
				strSql=strSql+"  where termcode=@xq";					
				if(drpyx.SelectedValue!="")
					strSql=strSql+" and yx=@yx";
				strSql += " order by kcbh ";
				// The label counts every returned row, not just the rows on the current grid page.
				DataView dv= SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql,GetFilterParams()).Tables[0].DefaultView;
				dgData4.DataSource=dv;
				this.lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"条记录)";			
				// If a narrower filter leaves fewer pages than CurrentPageIndex (page 4 of a
				// result that now has 2 pages), DataBind throws and the catch rebinds on the last
				// page.
				try
				{
					dgData4.DataBind();
				}
				catch
				{
					dgData4.CurrentPageIndex=dgData4.PageCount-1;
					dgData4.DataBind();
				}
			}
			else
			{
				// @kblx gets the department code, or '%' when the placeholder is selected, the
				// same value the print link sends as yxsh; @lx is fixed at 'yx'.
				SqlParameter[] sp=new SqlParameter[3]; 
				sp[0]=new SqlParameter("@xq",SqlDbType.VarChar);
				sp[0].Value=drpxq.SelectedValue;
				sp[1]=new SqlParameter("@kblx",SqlDbType.VarChar);
				if(drpyx.SelectedValue!="")
					sp[1].Value=drpyx.SelectedValue;
				else
					sp[1].Value="%";
				sp[2]=new SqlParameter("@lx",SqlDbType.VarChar);					
				sp[2].Value = "yx";
				DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_kbcx_proc", sp).Tables[0];
				// The pivoted table has one row per id, and Sort orders those rows by the integer
				// id.
				dt=GetNewDsSum(dt);
				dt.DefaultView.Sort="id";
				// Columns are rebuilt for each search so that a new pivot's columns replace the
				// previous search's columns.
				DataGrid1.Columns.Clear();
				//变成动态列
				BoundColumn dgCol;
				for(int i =0;i< dt.Columns.Count;i++)
				{	
					// Columns from index 3 on are named after type values; numeric names are
					// renamed by GetWeekName, and names that fail int.Parse keep their text
					// through the empty catch. The rename comes before DataField is set, so the
					// field matches the new name.
					if(i>=3)
					{	
						try
						{
							dt.Columns[i].ColumnName=PageCtrl.GetWeekName(int.Parse(dt.Columns[i].ColumnName));
						}
						catch
						{}
					}
					dgCol = new BoundColumn();		
					dgCol.DataField =dt.Columns[i].ColumnName;
					dgCol.HeaderText =dt.Columns[i].ColumnName;				
					// Index 2 holds the label from source column 1; index 1 holds the label from
					// source column 3 with a blank header; index 0, the id, is hidden.
					if (i==2)
					{			
						dgCol.ItemStyle.HorizontalAlign=HorizontalAlign.Center;
						dgCol.ItemStyle.Width=20;		
					}
					if (i==1)
					{
						dgCol.HeaderText="";
						dgCol.ItemStyle.HorizontalAlign=HorizontalAlign.Center;
						dgCol.ItemStyle.Width=20;					
					}
					if(i==0)						
						dgCol.Visible=false;
					DataGrid1.Columns.Add(dgCol);
				}	
				DataGrid1.DataSource= dt.DefaultView;
				DataGrid1.DataBind();
				// Lists offerings whose sfjzpk is not '1' and whose id has no row in py_kkbj_sj.
				// The query runs once to count rows and again to bind.
				string strSql="select bjmc,kcmc,zjjs=(select jsxm from py_rkjs where jsbh=py_kkbj.zjjsbh),skdd=(select dz from py_jsjbxx where jslbh=py_kkbj.jsbh)";
				strSql+=",sksj from py_kkbj where isnull(sfjzpk,'')<>'1' and id in(select distinct id from py_kkbj where id not in(select distinct bjid from py_kkbj_sj))";
				strSql=strSql+" and termcode=@xq";					
				if(drpyx.SelectedValue!="")
					strSql=strSql+" and yx=@yx";
				if(SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql,GetFilterParams()).Tables[0].Rows.Count>0)
				{					
					Datagrid2.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql,GetFilterParams());
					Datagrid2.DataBind();
					Label1.Visible=true;
					Datagrid2.Visible=true;
				}
				else
				{					
					Label1.Visible=false;
					Datagrid2.Visible=false;
				}
				// The second side grid lists offerings with sfjzpk '1' that do have rows in
				// py_kkbj_sj.
				strSql="select bjmc,kcmc,zjjs=(select jsxm from py_rkjs where jsbh=py_kkbj.zjjsbh),skdd=(select dz from py_jsjbxx where jslbh=py_kkbj.jsbh)";
				strSql+=",sksj from py_kkbj where sfjzpk='1' and id in(select distinct id from py_kkbj where id in(select distinct bjid from py_kkbj_sj))";
				strSql=strSql+" and termcode=@xq";					
				if(drpyx.SelectedValue!="")
					strSql=strSql+" and yx=@yx";
				if(SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql,GetFilterParams()).Tables[0].Rows.Count>0)
				{					
					Datagrid3.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql,GetFilterParams());
					Datagrid3.DataBind();
					Label2.Visible=true;
					Datagrid3.Visible=true;
				}
				else
				{
					Label2.Visible=false;
					Datagrid3.Visible=false;					
				}	
				//同时间表中除了“排课详细安排”中相同时间的形成表格并合并单元格
				for(int j=1;j<DataGrid1.Columns.Count;j++)
					if (j!=2)
					{
						// Column 0 is hidden and column 2 holds period labels, so neither is
						// merged. The body moves i past each merged block, so every row either
						// starts a span or is hidden.
						for(int i=0;i<DataGrid1.Items.Count;i++)
						{
							try
							{
								// Counts the following neighbouring rows in the same column with the
								// same non-empty text whose column-1 value equals this row's. The
								// span size is that count.
								string cellText=DataGrid1.Items[i].Cells[j].Text;
								int span=1;
								// A BoundColumn renders an empty value as &nbsp;, so blank cells
								// never start a merge.
								if (cellText.Trim()!="" && cellText!="&nbsp;")
									while(i+span<DataGrid1.Items.Count && DataGrid1.Items[i+span].Cells[j].Text==cellText && DataGrid1.Items[i+span].Cells[1].Text==DataGrid1.Items[i].Cells[1].Text)
										span++;
								
								if (span>1)
								{//把和后一节相同的课程提行合并到一个单元格中
									// The merge covers the equal rows that follow row i. For
									// example, a span of 3 at row 4 covers rows 4–6 and hides
									// the cell in rows 5 and 6.
									this.DataGrid1.Items[i].Cells[j].RowSpan=span;
									//将和后一节相同的课程使用后一个单元格Invisible
									for(int k=(i+1);k <(span+i);k++)
										this.DataGrid1.Items[k].Cells[j].Visible=false;
									//合并后跳跃到此次课程最后一节
									i =i+span-1;
								}
							}
							catch
							{}
						}
					}
			}
		}
		/// <summary>
		/// Turns the procedure's rows into one row per id. It reads the id from column 0, labels
		/// from columns 1 and 3, the column name from column 6 and cell text from column 7.
		/// </summary>
		public DataTable GetNewDsSum(DataTable dt)
		{ 
			DataTable newDt=new DataTable();
			//定义新表的结构
			DataRow newdr;
			int intIndex=0;
			// The first three columns are fixed; BindData depends on their order when it styles
			// indexes 0–2.
			newDt.Columns.Add(new DataColumn("id",System.Type.GetType("System.Int32")));
			newDt.Columns.Add(new DataColumn("节次1",System.Type.GetType("System.String")));
			newDt.Columns.Add(new DataColumn("节次",System.Type.GetType("System.String")));

			intIndex=3;

			//加入周次列
			int i;
			int j;
			string renamecol;
			bool addcol=false;
			// Adds one string column per distinct non-empty value of column 6, in first-seen
			// order. A value equal to an existing column name such as id is skipped.
			for(i=0;i<dt.Rows.Count;i++)
			{
				renamecol=dt.Rows[i][6].ToString();
				//检查是否已加该列
				addcol=false;
				for(j=0;j<newDt.Columns.Count;j++)
					if (newDt.Columns[j].ColumnName==renamecol || renamecol=="")
						addcol=true;
				//未添加，就往里加
				if(!addcol)
					newDt.Columns.Add(new DataColumn(renamecol,System.Type.GetType("System.String")));
			}

			//增行
			for(i=0;i<dt.Rows.Count;i++)
			{	
				string id=dt.Rows[i][0].ToString();
				string kslx=dt.Rows[i][3].ToString();
				string jc=dt.Rows[i][1].ToString();
				addcol=false;
				// A repeated id keeps the labels of its first source row.
				for(j=0;j<newDt.Rows.Count;j++)	
					if (newDt.Rows[j][0].ToString()==id)
						addcol=true;
				//未添加，就往里加
				if(!addcol)
				{
					newdr=newDt.NewRow();
					newdr[0]=id;
					newdr[1]=kslx;
					newdr[2]=jc;
					newDt.Rows.Add(newdr);
				}
			}
				
			//赋值	
			for (i=0;i<newDt.Rows.Count;i++)
			{
				for (j=3;j<newDt.Columns.Count;j++)
				{
					// Matches source rows on a column literally named type, so that column must
					// carry the same values as column 6 for cells to fill. Matching texts are
					// concatenated: two rows for id 5 and type 1 with texts A and B give AB.
					DataRow[] drs=dt.Select(dt.Columns[0].ColumnName+"='"+newDt.Rows[i][0]+"' and "+" type='"+newDt.Columns[j].ColumnName +"'");
					for(int k=0;k<drs.Length;k++)
						newDt.Rows[i][j]=newDt.Rows[i][j].ToString() + drs[k][7].ToString();
				}
			}
			return newDt;
		}

		/// <summary>
		/// Passes the term and department codes and names to the print page; '%' and an empty name
		/// stand for all departments.
		/// </summary>
		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
			string Url="";
			if(drpyx.SelectedValue!="")
				Url="kbcx_yxPrint.aspx?xq="+drpxq.SelectedValue+"&xqmc="+drpxq.SelectedItem.Text+ "&yxsh="+drpyx.SelectedValue +"&yxmc="+drpyx.SelectedItem.Text;
			else
				Url="kbcx_yxPrint.aspx?xq="+drpxq.SelectedValue+"&xqmc="+drpxq.SelectedItem.Text+ "&yxsh=%"+"&yxmc=";	
			Label2.Visible=false;
			Datagrid3.Visible=false;
			// The script is written to the response before the page markup, so the browser opens
			// the print window as the page loads.
			Response.Write("<script>window.open('"+Url+"');</script>");
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// BindData's timetable branch leaves dgData4 alone, so it is hidden here after binding.
		/// </summary>
		private void Rd1_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
			dgData4.Visible=false;
		}

		/// <summary>
		/// The flat-list branch leaves the side grids as they were, so they are hidden here and
		/// dgData4 is shown.
		/// </summary>
		private void Rd2_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
			Label1.Visible=false;
			Datagrid2.Visible=false;
			Label2.Visible=false;
			Datagrid3.Visible=false;
			dgData4.Visible=true;
		}

		/// <summary>
		/// Reruns the flat-list query and describes each of dgData4's columns to the report module.
		/// Every column must be a BoundColumn whose DataField exists in the result.
		/// </summary>
		private void Linkbutton2_Click(object sender, System.EventArgs e)
		{
			QueryDefBean reportBean=new QueryDefBean ();

			ArrayList rowsList=new ArrayList();
			ArrayList itemList=new ArrayList();

			string strSql="select id,termcode,bjmc,kcbh,yx,kcmc,kccs,kcxf,kczxs,zjjsbh,fjjs,jsbh,case when kkfs='1' then '网上选课' when kkfs='0' then '人工安排' end kkfs,rnrs,rnbxrs,rnxxrs,xkrs,sksj,bz,";
			strSql+="jsdz=(select dz from py_jsjbxx where jslbh=py_kkbj.jsbh),";
			strSql+="  zjjsmc=(select jsxm from py_rkjs where jsbh=py_kkbj.zjjsbh ),sksj,sjhm=(select sjhm from py_rkjs where jsbh=py_kkbj.zjjsbh ) ";
			strSql+=" from py_kkbj";
			strSql=strSql+"  where termcode=@xq";					
			if(drpyx.SelectedValue!="")
				strSql=strSql+" and yx=@yx";
			strSql += " order by kcbh ";
			DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql,GetFilterParams()).Tables[0];

			rowsList.Add(dt);

			// Display widths by column index; a dgData4 with more than ten columns would run past
			// the end of this array.
			int [] w={10,10,10,30,10,10,10,10,10,10};

			for(int i=0;i<dgData4.Columns.Count;i++)
			{
				QueryDataItemBean item=new QueryDataItemBean();

				BoundColumn bc=(BoundColumn)dgData4.Columns[i];

				item.setItemID(0);
				item.setItemName(bc.DataField );
				item.setLabel(bc.HeaderText ); 
				Type t=dt.Columns[bc.DataField.ToString()].DataType;
				// The listed integer and decimal CLR types get data type 2, and every other type
				// gets 12.
				switch(t.ToString())
				{
					case "System.Int16":
						item.setDataType(2);
						break;
					case "System.Int32":
						item.setDataType(2);
						break;
					case "System.Int64":
						item.setDataType(2);
						break;
					case "System.Double":
						item.setDataType(2);
						break;
					case "System.Decimal":
						item.setDataType(2);
						break;
					default:
						item.setDataType(12);
						break;
				}							
				item.setDisplayWidth(w[i]);
				item.setDisplayMask("");

				if (bc.DataField.Equals("GPICKLIST"))
					item.setVisible(false);
				else
					item.setVisible(true );					

				itemList.Add(item);
			}

			reportBean.setDataItems(itemList );
			reportBean.setResultSets( rowsList);

			QueryModule qm=new QueryModule();
			reportBean=qm.dataToArray(reportBean);

			reportBean.setQueryName("院系排课情况");
			//查询显式类型为自由式
			reportBean.setQueryType(1);
			//纸型设置，边距等
			reportBean.setPrintPara("1,45,true") ;
			//页脚
			reportBean.setFooterLeftText("");
			reportBean.setFooterCenterText("共&S页 第&P页 打印日期:&D");
			reportBean.setFooterRightText("");
						
			reportBean.setColNumber(0);
			reportBean.setPageSize(0);
			reportBean.setBeginText("");
			reportBean.setEndText("");
			reportBean.setReportType(0);
			reportBean.setGroupItems("");
			reportBean.setRowItems("");
			reportBean.setColItems("");
			reportBean.setTempUrl("");
			//报表标题
			reportBean.setTitle("排课情况");
			
			// The session key matches the reportID in the URL below, which is how the print page
			// finds this report definition.
			this.Session["pkqkReport"] = reportBean;
			
			this.Page.RegisterStartupScript("1",
				"<script language=javascript>window.open('" 
				+ PageBase.UrlBase + "/NsoftReport/doPrint.aspx?reportID=pkqkReport')</script>");
		}
	}
}
