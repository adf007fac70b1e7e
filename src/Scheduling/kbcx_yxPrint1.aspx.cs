/*
 * Builds a timetable page for one department and one term. BindData reads every period in py_kcjc,
 * left-joined to the term's scheduled lessons. GetNewDsSum then pivots the result so each period
 * is a row, each weekday is a column, and each cell holds the lesson texts. Page_Load, on the
 * first request only, sets the title and start date and then calls BindData and BindList. BindData
 * also fills Datagrid2 with the department's classes that have no scheduled slots, and then merges
 * equal cells that sit on top of each other in DataGrid1.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;
using Nsoft.Common ;
using GmisData;
using NsoftReport;
namespace Gmis.Scheduling
{
	/// <summary>
	/// kbcx_yxPrint1 的摘要说明。
	/// </summary>
	public class kbcx_yxPrint1 : PageBase
	{
		/// <summary>
		/// These controls come from the markup page. DataGrid1 has no fixed columns, because
		/// BindData rebuilds them on each bind.
		/// </summary>
		protected System.Web.UI.WebControls.Label lbltitle;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DataGrid Datagrid2;
		protected System.Web.UI.WebControls.DataList dgListSw;
		protected System.Web.UI.WebControls.DataList dgListXw;
		protected System.Web.UI.WebControls.DataList dgListWs;
		protected System.Web.UI.WebControls.Label StartDateLabel;
	
private void Page_Load(object sender, System.EventArgs e)
{
if (!this.IsPostBack)
{
// An exception in any step is discarded and the steps after it are skipped, so the later controls
// stay unbound.
try
{
	lbltitle.Text=ApplicationTitle+HttpUtility.HtmlEncode(Request.QueryString["xqmc"])+HttpUtility.HtmlEncode(Request.QueryString["yxmc"])+"总课表";
	// Style 120 with varchar(10) gives the date as yyyy-mm-dd. Only @xq is used by this query.
	StartDateLabel.Text="开始上课日期："+SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select convert(varchar(10),begindate,120) begindate from py_tabterm where termcode=@xq ",GetTermParams()).ToString();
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
		#region btnSearch 显示的点击事件处理
		/// <summary>
		/// Rebuilds only the grids. The title, start date and period lists stay as they are.
		/// </summary>
		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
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
		private SqlParameter[] GetTermParams()
		{
			SqlParameter[] para = new SqlParameter[2];
			para[0] = new SqlParameter("@xq",SqlDbType.VarChar);
			para[0].Value = Request.QueryString["xq"]+"";
			para[1] = new SqlParameter("@yx",SqlDbType.VarChar);
			// Adding "" turns a missing yxsh (null) into an empty string, so the parameter always
			// has a value.
			para[1].Value = Request.QueryString["yxsh"]+"";
			return para;
		}

		/// <summary>
		/// 绑定数据
		/// </summary>
		/// <returns></returns>
		private void BindData()
		{
			// GetNewDsSum reads these columns by position: 0 id, 1 mc, 3 session name, 6 type, 7
			// kc. Reordering the select list changes the pivot.
			System.Text.StringBuilder strSql=new System.Text.StringBuilder();
			// Any sjbz other than '1' or '2' is labelled 晚上.
			strSql.Append(" select a.id,a.mc,a.sortid,case when sjbz ='1' then '上午' when sjbz='2' then '下午' else '晚上' end sjbz, ");
			strSql.Append(" sjbzcount=(select count(*) from py_kcjc where sjbz=a.sjbz), ");
			// A period with no lesson still returns a row, with type 2 and empty kc. So every
			// period becomes a grid row, and a column for weekday 2 exists whenever some period is
			// empty.
			strSql.Append("  isnull(b.id1,0) id1,isnull(b.type,'2') type,isnull(kc,'') kc   ");
			strSql.Append(" from py_kcjc a ");
			strSql.Append(" left join ( ");
			strSql.Append(" select distinct  c.id id1, ");
			// Each lesson text is the class name, the room, the teacher, then the first nine
			// characters of sksj with 星 removed, ending in <br>.
			strSql.Append(" DATEPART(weekday,b.rq) type,a.bjmc+'<br>('+isnull(d.dz,'')+')'+'('+isnull(e.jsxm,'')+')'+replace(substring(sksj,1,9),'星','')+'<br>' kc ");
			strSql.Append(" from py_kcjc c  ");
			strSql.Append("  left join py_kkbj_sj b on c.id=b.jcid ");
			strSql.Append("  left join py_kkbj a on a.id=b.bjid ");
			strSql.Append("  left join py_jsjbxx d on a.jsbh=d.jslbh ");
			strSql.Append("  left join py_rkjs e on a.zjjsbh=e.jsbh ");
			// The department and term filter sits inside the derived table. This means unmatched
			// lessons drop out of the join without removing any period from the outer list.
			strSql.Append("  where  a.yx=@yx");
			strSql.Append("  and a.termcode=@xq ) b on a.id=b.id1 ");
		
			// The columns are created in first-seen type order, which makes them ascending. For
			// example, lessons on days 1 and 3 plus empty periods (type 2) give columns 1, 2, 3.
			strSql.Append(" order by type,a.sortid");
			DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql.ToString(),GetTermParams()).Tables[0];
			dt=GetNewDsSum(dt);
			// The grid rows follow period id, not sortid.
			dt.DefaultView.Sort="id";
			DataGrid1.Columns.Clear();
			for(int t=0;t<dt.Columns.Count;t++)
			{
				if(t>=3)
				{
					try
					{
						// A column name that does not parse as an integer throws inside the try
						// and keeps its name.
						dt.Columns[t].ColumnName=PageCtrl.GetWeekName1(int.Parse(dt.Columns[t].ColumnName));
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
				// Column 1 holds the session name from input column 3 and has no header. Column 0
				// (id) stays hidden.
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
			// These are the classes with no rows in py_kkbj_sj, matched exactly on department and
			// term.
			sql+=",sksj from py_kkbj where id in(select distinct id from py_kkbj where id not in(select distinct bjid from py_kkbj_sj))";
			sql=sql+" and termcode=@xq and yx=@yx";
			// The query runs once to check for rows and again to get the data that is bound.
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
			// Merges equal, non-empty vertical cells within the same column-1 group, skipping
			// column 2. When a run of N adjacent rows is found, the rows after the first are hidden
			// and i moves ahead by N-1.
			for(int j=1;j<DataGrid1.Columns.Count;j++)
				if(j!=2)
				{
					for(int i=0;i<DataGrid1.Items.Count;i++)
					{
						try
						{
							// Column 1 holds the session name. So with four morning periods, every
							// row shares 上午, and that cell spans all four rows. A quote in a
							// cell's text breaks the filter, and that cell stays unmerged.
							string str=dt.Columns[j].ColumnName+"='"+DataGrid1.Items[i].Cells[j].Text+"' and "+dt.Columns[j].ColumnName+"<>'' and "+dt.Columns[1].ColumnName+"='"+DataGrid1.Items[i].Cells[1].Text+"'";
							DataRow[] drs=dt.Select(str);
							int span=1;
							while(span<drs.Length && i+span<DataGrid1.Items.Count && DataGrid1.Items[i+span].Cells[j].Text==DataGrid1.Items[i].Cells[j].Text && DataGrid1.Items[i+span].Cells[1].Text==DataGrid1.Items[i].Cells[1].Text)
								span++;
							if(span>1)
							{
								DataGrid1.Items[i].Cells[j].RowSpan=span;
								for(int k=i+1;k<i+span;k++)
									DataGrid1.Items[k].Cells[j].Visible=false;
								// Jumps past the rows that were just hidden, so they are not
								// merged again.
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
			// Builds one row per distinct id and one string column per distinct non-empty type, in
			// the order they are first seen. Each cell joins the kc text of every input row that
			// has that id and that type.
			DataTable newdt = new DataTable();
			newdt.Columns.Add(new DataColumn("id",System.Type.GetType("System.Int32") ));
			newdt.Columns.Add(new DataColumn("节次1",System.Type.GetType("System.String") ));
			newdt.Columns.Add(new DataColumn("节次",System.Type.GetType("System.String") ));
			for(int i=0;i<dt.Rows.Count;i++)
			{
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
						// For example, a period with two Monday lessons gets both kc texts joined
						// in the type-2 cell, separated by their trailing <br>.
						newdt.Rows[i][j]=newdt.Rows[i][j].ToString()+newrow[k][7].ToString();
					}
				}
			}
			return newdt; 	
		} 
 #endregion
			

	}
}
