/*
 * Builds a timetable page for one department and one term. Page_Load fills the title and the term
 * start date, then calls BindData and BindList, and only does this on the first request. BindData
 * takes the rows of the stored procedure p_kbcx_proc and passes them to GetNewDsSum, which turns
 * them into one row per period and one column per weekday value. It binds that table to DataGrid1,
 * whose columns are built at run time, and then merges equal cells that sit on top of each other.
 * Two more grids list classes from py_kkbj and are shown only when they have rows. All query
 * values come from the query string.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common ;
using GmisData;
using NsoftReport;
namespace Gmis.Scheduling
{
	/// <summary>
	/// kbcx_yxPrint 的摘要说明。
	/// </summary>
	public class kbcx_yxPrint : PageBase
	{
		/// <summary>
		/// These controls come from the markup page. DataGrid1 has no fixed columns, because
		/// BindData rebuilds them on each bind. Label1 and Label2 are shown or hidden together with
		/// Datagrid2 and Datagrid3.
		/// </summary>
		protected System.Web.UI.WebControls.Label lbltitle;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DataGrid Datagrid2;
		protected System.Web.UI.WebControls.DataList dgListSw;
		protected System.Web.UI.WebControls.DataList dgListXw;
		protected System.Web.UI.WebControls.DataList dgListWs;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.DataGrid Datagrid3;
		protected System.Web.UI.WebControls.Label StartDateLabel;
	
private void Page_Load(object sender, System.EventArgs e)
{
if (!this.IsPostBack)
{
// An exception in any step is discarded and the steps after it are skipped. For example, a failing
// start-date query leaves every grid and list unbound.
try
{
	// The query-string names are HTML-encoded before they go into the label text.
	lbltitle.Text=ApplicationTitle+HttpUtility.HtmlEncode(Request.QueryString["xqmc"])+HttpUtility.HtmlEncode(Request.QueryString["yxmc"])+"总课表";
	// Style 120 with varchar(10) gives the date as yyyy-mm-dd. @yx is passed along, but only @xq
	// is used by this query.
	StartDateLabel.Text="开学日期："+SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select convert(varchar(10),begindate,120) begindate from py_tabterm where termcode=@xq ",GetTermParams()).ToString();
BindData();
BindList();
}
catch
{

}
}
}
#region 节次
private void BindList()
{
	// Each list shows the periods of one sjbz group, with no ORDER BY. An mc value outside '1' to
	// '5' gives a NULL label.
	dgListSw.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select case when mc='1' then '第一节课' when mc='2' then '第二节课' when mc='3' then '第三节课' when mc='4' then '第四节课' when mc='5' then '第五节课' end mc,btime+'-'+etime as sj from py_kcjc where sjbz='1'");
	dgListSw.DataBind();

	dgListXw.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select case when mc='1' then '第一节课' when mc='2' then '第二节课' when mc='3' then '第三节课' when mc='4' then '第四节课' when mc='5' then '第五节课' end mc,btime+'-'+etime as sj from py_kcjc where sjbz='2'");
	dgListXw.DataBind();

	
	dgListWs.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select case when mc='1' then '第一节课' when mc='2' then '第二节课' when mc='3' then '第三节课' when mc='4' then '第四节课' when mc='5' then '第五节课' end mc,btime+'-'+etime as sj from py_kcjc where sjbz='3'");
	dgListWs.DataBind();
}
#endregion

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


		#region PageCtrl
		/// <summary>
		/// Maps 2 to 7 to Monday through Saturday and 1 to Sunday. Any other number gives an empty
		/// string.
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
		#endregion

		#region 显示
		/// <summary>
		/// The two parameters are built fresh on each call, so each query gets its own parameter
		/// objects.
		/// </summary>
		private SqlParameter[] GetTermParams()
		{
			SqlParameter[] para = new SqlParameter[2];
			para[0] = new SqlParameter("@xq",SqlDbType.VarChar);
			// Adding "" turns a missing key (null) into an empty string, so the parameter always
			// has a value.
			para[0].Value = Request.QueryString["xq"]+"";
			para[1] = new SqlParameter("@yx",SqlDbType.VarChar);
			para[1].Value = Request.QueryString["yxsh"]+"";
			return para;
		}

		/// <summary>
		/// 绑定数据
		/// </summary>
		/// <returns></returns>
		private void BindData()
		{
			// @kblx gets the same yxsh value that GetTermParams uses for @yx, and @lx is always
			// "yx".
			SqlParameter[] para = new SqlParameter[3];
			para[0] = new SqlParameter("@xq",SqlDbType.VarChar);
			para[0].Value = Request.QueryString["xq"]+"";
			para[1] = new SqlParameter("@kblx",SqlDbType.VarChar);
			para[1].Value = Request.QueryString["yxsh"]+"";
			para[2] = new SqlParameter("@lx",SqlDbType.VarChar);
			para[2].Value = "yx";
			
			DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_kbcx_proc",para).Tables[0];
		
			dt=GetNewDsSum(dt);
			// The grid rows are ordered by period id, not by the order in which GetNewDsSum added
			// them.
			dt.DefaultView.Sort="id";
			DataGrid1.Columns.Clear();
			for(int t=0;t<dt.Columns.Count;t++)
			{
				// Columns 0 to 2 are the fixed id and label columns. Later columns are renamed
				// through PageCtrl.GetWeekName. A name that does not parse as an integer throws
				// inside the try, and the column keeps its name.
				if(t>=3)
				{
					try
					{
						dt.Columns[t].ColumnName=PageCtrl.GetWeekName(int.Parse(dt.Columns[t].ColumnName));
					}
					catch{}
				}
				BoundColumn c = new BoundColumn();
				c.DataField = dt.Columns[t].ColumnName;
				c.HeaderText = dt.Columns[t].ColumnName;
				if(t==2)
				{
					c.ItemStyle.HorizontalAlign=HorizontalAlign.Center;
					c.ItemStyle.Width=Unit.Pixel(20);
				}
				// Column 1 holds the label taken from input column 3, shown without a header.
				// Column 0 (id) is kept only for sorting and stays hidden.
				if(t==1)
				{
					c.HeaderText="";
					c.ItemStyle.HorizontalAlign=HorizontalAlign.Center;
					c.ItemStyle.Width=Unit.Pixel(20);
				}
				if(t==0) c.Visible=false;
				DataGrid1.Columns.Add(c);
			}
			DataGrid1.DataSource=dt.DefaultView;
			DataGrid1.DataBind();

			string sql="select bjmc,kcmc,zjjs=(select jsxm from py_rkjs where jsbh=py_kkbj.zjjsbh),skdd=(select dz from py_jsjbxx where jslbh=py_kkbj.jsbh)";
			sql+=",sksj from py_kkbj where isnull(sfjzpk,'')<>'1' and id in(select distinct id from py_kkbj where id not in(select distinct bjid from py_kkbj_sj))";
			// The parameter has no wildcards added, so LIKE acts as an equality test unless yxsh
			// itself contains % or _.
			sql=sql+" and termcode=@xq and yx like @yx";
			// The query runs once to count rows and again to get the data that is bound.
			if(SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql,GetTermParams()).Tables[0].Rows.Count>0)
			{
				Datagrid2.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql,GetTermParams());
				Datagrid2.DataBind();
				Label1.Visible=true;
				Datagrid2.Visible=true;
			}
			else
			{
				Label1.Visible=false;
				Datagrid2.Visible=false;
			}

			string sql1="select bjmc,kcmc,zjjs=(select jsxm from py_rkjs where jsbh=py_kkbj.zjjsbh),skdd=(select dz from py_jsjbxx where jslbh=py_kkbj.jsbh)";
			// This grid differs from Datagrid2: it takes classes with sfjzpk='1' that do have rows
			// in py_kkbj_sj.
			sql1+=",sksj from py_kkbj where sfjzpk='1' and id in(select distinct id from py_kkbj where id in(select distinct bjid from py_kkbj_sj))";
			sql1=sql1+" and termcode=@xq";
			sql1=sql1+" and yx like @yx";
			
			if(SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql1,GetTermParams()).Tables[0].Rows.Count>0)
			{
				Datagrid3.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql1,GetTermParams());
				Datagrid3.DataBind();
				Label2.Visible=true;
				Datagrid3.Visible=true;
			}
			else
			{
				Label2.Visible=false;
				Datagrid3.Visible=false;
			}
			// Merges equal, non-empty cells vertically within the same column-1 group. Column 2 is
			// skipped. With three adjacent matching rows, the first cell gets RowSpan 3, the next
			// two are hidden, and i jumps ahead by 2.
			for(int j=1;j<DataGrid1.Columns.Count;j++)
				if(j!=2)
				{
					for(int i=0;i<DataGrid1.Items.Count;i++)
					{
						try
						{
							// The filter uses the rendered cell text. A quote in that text makes
							// the expression invalid, the catch swallows the error, and that cell
							// is not merged.
							string str=dt.Columns[j].ColumnName+"='"+DataGrid1.Items[i].Cells[j].Text+"' and "+dt.Columns[j].ColumnName+"<>'' and "+dt.Columns[1].ColumnName+"='"+DataGrid1.Items[i].Cells[1].Text+"'";
							DataRow[] drs=dt.Select(str);
							int span=1;
							// The run stops at the first row below whose text differs in column j,
							// or whose column-1 group differs. So equal cells in different groups
							// never merge.
							while(span<drs.Length && i+span<DataGrid1.Items.Count && DataGrid1.Items[i+span].Cells[j].Text==DataGrid1.Items[i].Cells[j].Text && DataGrid1.Items[i+span].Cells[1].Text==DataGrid1.Items[i].Cells[1].Text)
								span++;
							if(span>1)
							{
								DataGrid1.Items[i].Cells[j].RowSpan=span;
								for(int k=i+1;k<i+span;k++)
									DataGrid1.Items[k].Cells[j].Visible=false;
								i=i+span-1;
							}
						}
						catch{}
					}
				}
		}
		/*生成一个新的 DataTable*/
		public DataTable GetNewDsSum(DataTable dt)
		{
			// Pivots rows into periods. It creates one row per distinct value of input column 0
			// and one string column per distinct non-empty value of input column 6. Each cell
			// joins the column-7 text of every input row that has that id and that type value. The
			// input must have a column named type.
			DataTable newdt = new DataTable();
			newdt.Columns.Add(new DataColumn("id",System.Type.GetType("System.Int32") ));
			newdt.Columns.Add(new DataColumn("节次1",System.Type.GetType("System.String") ));
			newdt.Columns.Add(new DataColumn("节次",System.Type.GetType("System.String") ));
			for(int i=0;i<dt.Rows.Count;i++)
			{
				// Columns are added in the order their values are first seen. An empty value never
				// becomes a column.
				string basename = dt.Rows[i][6].ToString();
				bool colExists=false;
				for (int k=0;k<newdt.Columns.Count;k++)
				{
					if(newdt.Columns[k].ColumnName==basename ||basename=="") 
						colExists = true;
				}
				if(colExists==false)
				{ 
					newdt.Columns.Add(new DataColumn(basename ,System.Type.GetType("System.String") )); 
				}
			}
			for(int i = 0; i<dt.Rows.Count; i++)
			{
				// The first input row for each id gives the labels: column 3 goes into 节次1 and
				// column 1 goes into 节次.
				string workid=dt.Rows[i][0].ToString();
				string hh=dt.Rows[i][3].ToString();
				string memberid=dt.Rows[i][1].ToString();

				bool rowExists=false;
				for(int x=0;x<newdt.Rows.Count;x++)
				{
					if( newdt.Rows[x][0].ToString()==workid)
						rowExists=true ;
				}
				if(rowExists==false)
				{
					DataRow ndr = newdt.NewRow();
					// The id text is stored in an Int32 column, so it must convert to an integer.
					ndr[0] = workid;
					ndr[1] = hh; 
					ndr[2] = memberid;
					newdt.Rows.Add(ndr);
				}
			}         

			for(int i = 0; i<newdt.Rows.Count; i++)
			{
				for(int j=3;j<newdt.Columns.Count;j++)
				{
					DataRow []newrow=dt.Select(dt.Columns[0].ColumnName+"='"+newdt.Rows[i][0]+"' and  type='"+newdt.Columns[j].ColumnName+"'");
					for(int k=0;k<newrow.Length;k++)
					{
						// For example, two input rows with id 5 and type 3 holding "A" and "B"
						// fill row 5, column "3" with "AB".
						newdt.Rows[i][j]=newdt.Rows[i][j].ToString()+newrow[k][7].ToString();
					}
				}
			}
			return newdt; 	
		} 
 #endregion
			

	}
}
