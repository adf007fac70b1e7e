/*
 * Renders a printable weekly timetable for one teacher, chosen by the xq (term) and jsbh
 * query-string values. On the first request it fills the title and term start date, builds the
 * timetable grid in BindData and fills three period lists in BindList. BindData runs the stored
 * procedure p_kbcx_proc, pivots the result through GetNewDsSum into one row per period and one
 * column per day key, and generates the grid columns from that table. It then merges adjacent
 * equal cells with RowSpan. Two further grids list the teacher's classes that have no time slots
 * and those flagged sfjzpk='1'; each grid is shown with its label only when it has rows.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;
using System.Data.SqlClient ;

namespace Gmis.Scheduling
{
	public class kbcx_rkjsPrint : PageBase 
	{
		protected System.Web.UI.WebControls.Label lbltitle;
		protected System.Web.UI.WebControls.Label lblskrq;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DataGrid Datagrid2;
		protected System.Web.UI.WebControls.DataList dgListSw;
		protected System.Web.UI.WebControls.DataList dgListXw;
		protected System.Web.UI.WebControls.DataList dgListWs;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.DataGrid Datagrid3;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;

		/// <summary>
		/// All labels and grids are bound on the first request only.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				// The name is empty if the teacher number matches no row, since the scalar is then
				// null.
				string jsxm = Convert.ToString(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select jsxm from py_rkjs where jsbh=@jsbh", GetQueryParams()));
				// The term name and the looked-up name are HTML-encoded because Label text is
				// written out as raw markup.
				lbltitle.Text = ApplicationTitle + HttpUtility.HtmlEncode(ts.IsNull(Request.QueryString["xqmc"],"").ToString()) + " " +  HttpUtility.HtmlEncode(jsxm) + " 老师课表";

				// Converting with style 120 into varchar(10) keeps only the yyyy-mm-dd part of
				// begindate; when no term matches, the label ends after the colon.
				lblskrq.Text = "开学日期：" + Convert.ToString(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select convert(varchar(10),begindate,120) begindate from py_tabterm where termcode=@xq ", GetQueryParams()));
				BindData();
				BindList();
			}
		}

		private SqlParameter[] GetQueryParams()
		{
			SqlParameter[] parms =new SqlParameter[2];
			parms[0]=new SqlParameter("@xq",SqlDbType.NVarChar);
			parms[0].Value=ts.IsNull(Request.QueryString["xq"],"").ToString();

			parms[1]=new SqlParameter("@jsbh",SqlDbType.NVarChar);
			parms[1].Value=ts.IsNull(Request.QueryString["jsbh"],"").ToString();
			return parms;
		}

		private void BindList()
		{
            // Each list shows the periods for one sjbz value (1, 2 and 3 here and below). An mc
            // value outside 1 to 5 gets a null name because the CASE has no ELSE.
            dgListSw.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select case when mc='1' then '第一节课' when mc='2' then '第二节课' when mc='3' then '第三节课' when mc='4' then '第四节课' when mc='5' then '第五节课' end mc,btime+'-'+etime as sj from py_kcjc where sjbz='1'");
		    dgListSw.DataBind();

            dgListXw.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select case when mc='1' then '第一节课' when mc='2' then '第二节课' when mc='3' then '第三节课' when mc='4' then '第四节课' when mc='5' then '第五节课' end mc,btime+'-'+etime as sj from py_kcjc where sjbz='2'");
			dgListXw.DataBind();

            dgListWs.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select case when mc='1' then '第一节课' when mc='2' then '第二节课' when mc='3' then '第三节课' when mc='4' then '第四节课' when mc='5' then '第五节课' end mc,btime+'-'+etime as sj from py_kcjc where sjbz='3'");
		    dgListWs.DataBind();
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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// Uses a Sunday-first numbering: 1 is Sunday, 2 is Monday through 7 Saturday, and any
		/// other number gives an empty string.
		/// </summary>
		public static string GetWeekName1(int i)
		{
			switch(i)
			{
				case 2:
					return "星期一";
				case 3:
					return "星期二";
				case 4:
					return "星期三";
				case 5:
					return "星期四";
				case 6:
					return "星期五";
				case 7:
					return "星期六";
				case 1:
					return "星期日";
				default:
					return "";
			}
		}

		#region 绑定数据信息
		private void BindData()
		{
			// @kblx carries the jsbh query value and @lx is fixed to ls. The procedure's first
			// table must have the column layout that GetNewDsSum reads by position.
			SqlParameter[] parms =new SqlParameter[3];
            parms[0]=new SqlParameter("@xq",SqlDbType.NVarChar);
            parms[0].Value=ts.IsNull(Request.QueryString["xq"],"");

            parms[1]=new SqlParameter("@kblx",SqlDbType.NVarChar);
            parms[1].Value=ts.IsNull(Request.QueryString["jsbh"],"");

            parms[2]=new SqlParameter("@lx",SqlDbType.NVarChar);
            parms[2].Value="ls";

            DataTable objDs=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.StoredProcedure, "p_kbcx_proc",parms).Tables[0];

            objDs = GetNewDsSum(objDs);
            
			// Sorting by id fixes the order of the grid items, and the merging loop below compares
			// neighbouring items in that order.
			objDs.DefaultView.Sort="id";
			DataGrid1.Columns.Clear(); 
			//动态绑定字段
			for (int i = 0;i<objDs.Columns.Count;i++)
			{
				// Columns from index 3 onward are the pivoted day columns, whose numeric names are
				// replaced by PageCtrl.GetWeekName. A name that does not parse stays unchanged
				// because the exception is swallowed, and the renamed column is what DataField
				// binds to.
				if (i>=3)
				{
					try
					{
						objDs.Columns[i].ColumnName = PageCtrl.GetWeekName(int.Parse(objDs.Columns[i].ColumnName));
					}
					catch{}
				}
				BoundColumn boundColumn=new BoundColumn();
				boundColumn.DataField=objDs.Columns[i].ColumnName;
				boundColumn.HeaderText=objDs.Columns[i].ColumnName;         
				if (i==2)
				{
					boundColumn.ItemStyle.HorizontalAlign=HorizontalAlign.Center;
					boundColumn.ItemStyle.Width=20;
				}
				if (i==1)
				{
					boundColumn.HeaderText =""; 
					boundColumn.ItemStyle.HorizontalAlign=HorizontalAlign.Center;
					boundColumn.ItemStyle.Width=20;
				}
				// Column 0 holds the id, which is bound but hidden; column 1 has no header, and
				// column 2 is narrow and centred.
				if (i==0)
				{
					boundColumn.Visible =false;
				}
				DataGrid1.Columns.Add(boundColumn);
			}
				
			DataGrid1.DataSource=objDs.DefaultView;
			DataGrid1.DataBind();

			#region 绑定未排课程
            // Lists this teacher's classes for the term that have no row in py_kkbj_sj and are not
            // flagged sfjzpk='1'. The query runs once to count rows and again to bind.
            string strSql="select bjmc,kcmc,zjjs=(select jsxm from py_rkjs where jsbh=py_kkbj.zjjsbh),skdd=(select dz from py_jsjbxx where jslbh=py_kkbj.jsbh)";
            strSql+=",sksj from py_kkbj where isnull(sfjzpk,'')<>'1' and  id in(select distinct id from py_kkbj where id not in(select distinct bjid from py_kkbj_sj))";
            strSql+=" and termcode=@xq and zjjsbh=@jsbh";
			if (SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,strSql,GetQueryParams()).Tables[0].Rows.Count>0)
			{
                Datagrid2.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,strSql,GetQueryParams());
			    Datagrid2.DataBind();
                Label1.Visible=true;
                Datagrid2.Visible=true;
			}
			else
			{
				Label1.Visible=false;
				Datagrid2.Visible=false;
			}
			#endregion

			#region 绑定集中排课程
			// Counterpart of the list above: classes flagged sfjzpk='1' that do have time slots.
			string strSql5="select bjmc,kcmc,zjjs=(select jsxm from py_rkjs where jsbh=py_kkbj.zjjsbh),skdd=(select dz from py_jsjbxx where jslbh=py_kkbj.jsbh)";
            strSql5+=",sksj from py_kkbj where sfjzpk='1' and  id in(select distinct id from py_kkbj where id  in(select distinct bjid from py_kkbj_sj))";
            strSql5+=" and termcode=@xq and zjjsbh=@jsbh";
			if (SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,strSql5,GetQueryParams()).Tables[0].Rows.Count>0)
			{
				Datagrid3.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,strSql5,GetQueryParams());
				Datagrid3.DataBind();
				Label2.Visible=true;
				Datagrid3.Visible=true;
			}
			else
			{
				Label2.Visible=false;
				Datagrid3.Visible=false;
			}
			#endregion

			//跨行
			for (int j = 1;j < DataGrid1.Columns.Count;j++)
			{
				// Column 2 is never merged, so each period keeps its own label. Column 1 is merged
				// like the day columns, joining the rows of one section.
				if (j!=2)
				{
					for (int k = 0;k < DataGrid1.Items.Count;k++)
					{
						try
						{
							// The filter finds table rows that have this cell's text and the same
							// column-1 value. The <>'' term keeps empty cells from matching, so
							// they are never merged.
							string strsel = objDs.Columns[j].ColumnName + "='" + DataGrid1.Items[k].Cells[j].Text + "' and " + objDs.Columns[j].ColumnName+"<>'' and " +  objDs.Columns[1].ColumnName +"='"  + DataGrid1.Items[k].Cells[1].Text +"'";
							DataRow[] drs = objDs.Select(strsel); 

							// A span above 1 means the following rows repeat this cell; it spans
							// them and hides theirs, and k skips ahead so merged rows are not
							// processed again.
							int span = 1;
							// Example: items 0, 1 and 2 show the same text here and in column 1,
							// and Select found 3 rows. Span reaches 3, item 0 gets RowSpan 3,
							// items 1 and 2 are hidden, and k moves to 2 before the loop
							// increments it.
							while (span < drs.Length && k + span < DataGrid1.Items.Count && DataGrid1.Items[k + span].Cells[j].Text == DataGrid1.Items[k].Cells[j].Text && DataGrid1.Items[k + span].Cells[1].Text == DataGrid1.Items[k].Cells[1].Text)
							{
								span++;
							}
							if (span > 1)
							{
								// The span covers only the adjacent rows that repeat this cell.
								DataGrid1.Items[k].Cells[j].RowSpan = span;


								for (int q = k + 1;q < k + span;q++)
								{
									DataGrid1.Items[q].Cells[j].Visible = false;
								}
								k+=span-1;

							}
						}
						catch{}
					}
				} 
			}
				 


		}

		#endregion

		/// <summary>
		/// Pivots the flat rows in three passes: first the columns, then one row per id, then the
		/// cell texts. Source columns are read by position: 0 is the id, 1 and 3 are row labels, 6
		/// is the column key and 7 is the text. The fill step also needs a column named type.
		/// </summary>
		public DataTable GetNewDsSum(DataTable dt)
		{

			DataTable newtable=new DataTable(); 
			//添加固定列

			DataColumn Gddata1=new DataColumn("id",Type.GetType("System.Int32"));
			newtable.Columns.Add(Gddata1);

			DataColumn Gddata2=new DataColumn("节次1",Type.GetType("System.String"));
			newtable.Columns.Add(Gddata2);			
			
			DataColumn Gddata3=new DataColumn("节次",Type.GetType("System.String"));
			newtable.Columns.Add(Gddata3);	

			//列

			for (int i=0;i<dt.Rows.Count;i++)
			{
				// Empty keys and keys already present, including the three fixed names, add no
				// column. New columns keep the order in which their keys are first seen.
				string strName = dt.Rows[i][6].ToString();
				bool isRepeat=false;
				for (int j =0;j<newtable.Columns.Count ;j++)
				{
					if (newtable.Columns[j].ColumnName==strName || strName =="")
					{
						isRepeat=true;
					}
				}
				if (isRepeat==false)
				{
					DataColumn newColumn=new DataColumn(strName,Type.GetType("System.String"));
					newtable.Columns.Add(newColumn);
				}
			}



			//行
			for (int i=0;i<dt.Rows.Count;i++)
			{
				// Only the first source row for each id sets the labels: column 3 goes to 节次1 and
				// column 1 goes to 节次.
				string strid = dt.Rows[i][0].ToString();
				string str1 = dt.Rows[i][3].ToString();
				string str2 = dt.Rows[i][1].ToString();
				bool isRepeat=false;
				for (int j=0;j<newtable.Rows.Count;j++)
				{
					if (newtable.Rows[j][0].ToString()==strid )
					{
						isRepeat=true;
					}
				}
				if(isRepeat==false)
				{
					DataRow newrow=newtable.NewRow();
					newrow[0]=strid;
					newrow[1]=str1;
					newrow[2]=str2;
					newtable.Rows.Add(newrow);
				}
			}

			//赋值

            

			for (int i=0;i<newtable.Rows.Count;i++)
			{
                for (int k=3; k < newtable.Columns.Count; k++)
				{

                    // Cells start as DBNull, whose ToString is empty, so the texts simply
                    // concatenate. For example, two rows for id 5 and type 2 with texts A and B
                    // give AB.
                    DataRow[] drs = dt.Select(dt.Columns[0].ColumnName + "='" + newtable.Rows[i][0] + "' and  type='" + newtable.Columns[k].ColumnName + "'");
                    for (int j = 0; j < drs.Length; j++)
                    {
                        newtable.Rows[i][k] = newtable.Rows[i][k].ToString() + drs[j][7].ToString();
                    }
				}
                
			}
			return newtable;
		}   
	}


}
