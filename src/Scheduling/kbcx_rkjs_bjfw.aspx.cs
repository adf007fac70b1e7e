/*
 * Shows the logged-in user's weekly timetable for a term picked from a drop-down of the current
 * and later terms. The first load fills the drop-down, and the search button then runs BindData
 * using the session user id and the selected term. BindData queries every period with that
 * teacher's scheduled slots and pivots the rows through GetNewDsSum into one row per period and
 * one column per weekday number. It then renames those columns to day names and merges adjacent
 * equal cells with RowSpan. A second grid lists classes without time slots, and the link button
 * opens the print page for the selected term.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Nsoft.Common;
using System.Text;
using System.Data.SqlClient;
using LogicLayer;

namespace Gmis.Scheduling
{
	public class kbcx_rkjs_jsfw : PageBase 
	{
		protected System.Web.UI.WebControls.DropDownList drpxq;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DataGrid Datagrid2;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The term list is filled only on first load; on postbacks the search and print
			// handlers read its selection.
			if (!Page.IsPostBack)
                BindDrop();
		}

		private void BindDrop()
		{
			// Offers the current term (currentxq='1') and every later termcode. The subquery must
			// return a single row; with none, the comparison is null and the list is empty.
			DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from PY_tabTerm where termcode >=(select termcode from PY_tabTerm where currentxq='1')").Tables[0].DefaultView ;
			drpxq.DataSource = dv;
			drpxq.DataTextField ="termname" ;
			drpxq.DataValueField="termcode";
			drpxq.DataBind();
		}

		private SqlParameter[] GetQueryParams()
		{
			SqlParameter[] parms =new SqlParameter[2];
			parms[0]=new SqlParameter("@userid",SqlDbType.NVarChar);
			// The teacher filter comes from the session login id rather than the query string; a
			// missing session value becomes an empty string.
			parms[0].Value=ts.IsNull(Session["Gmis_LoginUserId"],"").ToString();

			parms[1]=new SqlParameter("@xq",SqlDbType.NVarChar);
			parms[1].Value=drpxq.SelectedValue;
			return parms;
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
			this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		#region 绑定数据信息
		private void BindData()
		{
			StringBuilder kbsql = new StringBuilder();
			// Left-joining every period in py_kcjc keeps a row for each period even when it has no
			// classes. Such rows fall back to the period id, type 2 and empty text.
			kbsql.Append(" select a.id,a.mc,a.sortid,case when sjbz ='1' then '上午' when sjbz='2' then '下午' else '晚上' end sjbz, ");
			kbsql.Append(" sjbzcount=(select count(*) from py_kcjc where sjbz=a.sjbz), ");
			kbsql.Append("  isnull(b.id1,id) id1,isnull(b.type,'2') type,isnull(kc,'') kc   ");
			kbsql.Append(" from py_kcjc a ");
			kbsql.Append(" left join ( ");
			kbsql.Append(" select distinct  c.id id1, ");
			// type is the weekday number of each slot date. kc is HTML text holding course, class,
			// room, and the first nine characters of sksj with 星 and 期 removed.
			kbsql.Append(" DATEPART(weekday,b.rq) type,'课程:'+isnull(a.kcmc,'')+'<br>'+'班级:'+a.bjmc+'<br>(教室:'+isnull(d.dz,'')+')'+'<br>'+replace(replace(substring(sksj,1,9),'星',''),'期','')+'<br>' kc ");
			kbsql.Append(" from py_kcjc c  ");
			kbsql.Append("  left join py_kkbj_sj b on c.id=b.jcid ");
			kbsql.Append("  left join py_kkbj a on a.id=b.bjid ");
			kbsql.Append("  left join py_jsjbxx d on a.jsbh=d.jslbh ");
			kbsql.Append("  left join py_rkjs e on a.zjjsbh=e.jsbh ");
			kbsql.Append("  where  a.zjjsbh=@userid  and a.termcode=@xq ");
			kbsql.Append(") b on a.id=b.id1 ");


			// Ordering by type and then sortid makes GetNewDsSum create the day columns in
			// ascending type order.
			kbsql.Append(" order by type,a.sortid");
		
		   
			DataTable dsSource=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, kbsql.ToString (), GetQueryParams() ).Tables[0];
	       
			dsSource = GetNewDsSum(dsSource);

			dsSource.DefaultView.Sort="id";
			DataGrid1.Columns.Clear(); 
			//动态绑定字段
			for (int i = 0;i<dsSource.Columns.Count;i++)
			{
				if (i>=3)
				{
					try
					{
						// Day columns are renamed through PageCtrl.GetWeekName1; a header that is
						// not a number keeps its name.
						dsSource.Columns[i].ColumnName = PageCtrl.GetWeekName1(int.Parse(dsSource.Columns[i].ColumnName));
					}
					catch{}
				}
				BoundColumn boundColumn=new BoundColumn();
				boundColumn.DataField=dsSource.Columns[i].ColumnName;
				boundColumn.HeaderText= dsSource.Columns[i].ColumnName;         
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
				if (i==0)
				{
					boundColumn.Visible =false;
				}
				DataGrid1.Columns.Add(boundColumn);
			}
				
			DataGrid1.DataSource=dsSource.DefaultView ;
			DataGrid1.DataBind();

			#region 绑定未排课程
			// Lists classes of this teacher and term that have no time slot at all, whatever their
			// sfjzpk value.
			string strSql="select bjmc,kcmc,zjjs=(select jsxm from py_rkjs where jsbh=py_kkbj.zjjsbh),skdd=(select dz from py_jsjbxx where jslbh=py_kkbj.jsbh)";
			strSql+=",sksj from py_kkbj where id in(select distinct id from py_kkbj where id not in(select distinct bjid from py_kkbj_sj))";
			strSql+=" and termcode=@xq and zjjsbh=@userid";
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


			//跨行
			for (int j = 1;j < DataGrid1.Columns.Count;j++)
			{
				// Column 2 keeps its own label on every row.
				if (j!=2)
				{
					for (int k = 0;k < DataGrid1.Items.Count;k++)
					{
						try
						{
							string strsel = dsSource.Columns[j].ColumnName + "='" + DataGrid1.Items[k].Cells[j].Text + "' and " + dsSource.Columns[j].ColumnName+"<>'' and " +  dsSource.Columns[1].ColumnName +"='"  + DataGrid1.Items[k].Cells[1].Text +"'";
							DataRow[] drs = dsSource.Select(strsel); 

							// Merging starts only when the filter finds more than one row. Span
							// then counts every following adjacent item with the same text in this
							// column and in column 1. For example, three equal items give RowSpan
							// 3, hide the next two, and advance k past them.
							if (drs.Length > 1)
							{
								int span = 1;
								while (k + span < DataGrid1.Items.Count && DataGrid1.Items[k + span].Cells[j].Text == DataGrid1.Items[k].Cells[j].Text && DataGrid1.Items[k + span].Cells[1].Text == DataGrid1.Items[k].Cells[1].Text)
									span++;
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
		/// Turns the query rows into one row per period id, labelled by sjbz (source column 3) and
		/// mc (column 1). Each distinct type value (column 6) becomes a column, holding the
		/// concatenated kc texts (column 7) for that period and weekday.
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
				for (int k=3;k<newtable.Columns .Count;k++)
				{
					// Several classes in the same period and weekday are joined into one cell, and
					// each kc text already ends in <br>.
					DataRow[] drs = dt.Select(dt.Columns[0].ColumnName + "='" + newtable.Rows[i][0] + "' and  type='" + newtable.Columns[k].ColumnName + "'");
					for (int j = 0;j<drs.Length ;j++)
					{
						newtable.Rows [i][k] = newtable.Rows[i][k].ToString () + drs[j][7].ToString(); 
					}
				}
			    
			}
			return newtable;
		}   

		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
            // Opens the print page in a new window with the selected term code and name.
            // Response.Write emits the script ahead of the page markup.
            string strWin = "kbcx_jsPrint.aspx?xq=" + drpxq.SelectedValue + "&xqmc=" + drpxq.SelectedItem.Text;

			Response.Write( "<script>window.open('" + strWin + "');</script>");
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			
		}
	}

}
