/*
 * Builds the same yx-and-term timetable as a pivoted grid of periods by weekday, with merged
 * cells. BindData queries py_kcjc with the scheduled classes left-joined, GetNewDsSum turns rows
 * into weekday columns, and a merge pass joins matching adjacent cells. Classes with no rows in
 * py_kkbj_sj are listed separately. Dropdowns and period-time lists are bound once on the first
 * load, and the print link targets kbcx_yxPrint.aspx.
 */
namespace Gmis.Scheduling {
			using System;
			using System.Data;
			using System.Web;
			using System.Web.UI.WebControls;
			using System.Web.UI.HtmlControls;
			using GmisData;
			using Infragistics.WebUI.UltraWebGrid;
	/// <summary>
	///	Summary description for kbcx_yx_fxls.
	/// </summary>
	public class kbcx_yx_fxls : Nsoft.Common.PageBase {
		/// <summary>
		/// Its yxValue filters every query, and its yxText is passed to the print page.
		/// </summary>
		protected SearchYx SearchYx1;
		/// <summary>
		/// Holds terms newest year first, valued by termcode.
		/// </summary>
		protected DropDownList drpxq;
		protected ImageButton btnSearch;
		/// <summary>
		/// Columns are generated in BindData from the pivoted table.
		/// </summary>
		protected DataGrid DataGrid1;
		protected LinkButton Linkbutton1;
		protected Label Label1;
		/// <summary>
		/// Hidden with Label1 when every class for the term has a time row.
		/// </summary>
		protected DataGrid Datagrid2;
		/// <summary>
		/// One DataList per sjbz value: 1, 2 and 3.
		/// </summary>
		protected DataList dgListSw;
		protected DataList dgListXw;
		protected DataList dgListWs;
		protected HyperLink lnkExit;

		private void Page_Load(object sender, System.EventArgs e) {
			// Binding only on the first request keeps the user's term choice across postbacks.
			if(!this.Page.IsPostBack) {
				this.BindDrop();
				this.BindList();
			}
		}
		private void BindList(){
			// Period labels come from mc 1 to 5, and the time text is btime, a hyphen, then etime.
			dgListSw.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select case when mc='1' then '第一节课' when mc='2' then '第二节课' when mc='3' then '第三节课' when mc='4' then '第四节课' when mc='5' then '第五节课' end mc,btime+'-'+etime as sj from py_kcjc where sjbz='1'");
			dgListSw.DataBind();

			dgListXw.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select case when mc='1' then '第一节课' when mc='2' then '第二节课' when mc='3' then '第三节课' when mc='4' then '第四节课' when mc='5' then '第五节课' end mc,btime+'-'+etime as sj from py_kcjc where sjbz='2'");
			dgListXw.DataBind();

			dgListWs.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select case when mc='1' then '第一节课' when mc='2' then '第二节课' when mc='3' then '第三节课' when mc='4' then '第四节课' when mc='5' then '第五节课' end mc,btime+'-'+etime as sj from py_kcjc where sjbz='3'");
			dgListWs.DataBind();
		}
		#region 基础信息设置＋绑定
		/// <summary>
		/// 绑定院系及学期
		/// </summary>
		private void BindDrop() {
			this.SearchYx1.BindDrop(true);
			//绑定学期
			DataView mydv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from PY_tabTerm order by year desc ").Tables[0].DefaultView;			
			drpxq.DataSource=mydv;
			drpxq.DataTextField="termname";
			drpxq.DataValueField="termcode";
			drpxq.DataBind();			
		}
		#endregion
		#region rewrite

		/// <summary>
		/// OnInit
		/// </summary>
		/// <param name="e"></param>
		protected override void OnInit(EventArgs e) {
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			InitializeComponent();		
			// Runs after InitializeComponent, so the Load and click handlers are already attached.
			base.OnInit(e);
		}
		
		/// <summary>
		/// InitializeComponent
		/// </summary>
		private void InitializeComponent() {   
			btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e) {
			this.BindData();
		}

		private static string SqlText(string value) {
			// Quote-doubling keeps the value inside its SQL literal, and null gives an empty
			// literal.
			return value==null ? "" : value.Replace("'","''");
		}

		private string UrlText(string value) {
			// Apostrophes become %27 so the value cannot end the JavaScript string in
			// Linkbutton1_Click.
			return value==null ? "" : Server.UrlEncode(value).Replace("'","%27");
		}
		
		#region 绑定
		private void BindData() {			
			System.Text.StringBuilder sbSql=new System.Text.StringBuilder();
			// The column positions matter, because GetNewDsSum reads indexes 0, 1, 3, 6 and 7.
			sbSql.Append(" select a.id,a.mc,a.sortid,case when sjbz ='1' then '上午' when sjbz='2' then '下午' else '晚上' end sjbz, ");
			//每列总计
			sbSql.Append(" sjbzcount=(select count(*) from py_kcjc where sjbz=a.sjbz), ");
			// isnull keeps classless periods with type '2' and an empty kc, so weekday column 2
			// always exists when such a period exists.
			sbSql.Append("  isnull(b.id1,0) id1,isnull(b.type,'2') type,isnull(kc,'') kc   ");
			sbSql.Append(" from py_kcjc a ");
			sbSql.Append(" left join ( ");

			sbSql.Append(" select distinct  c.id id1, ");
			// kc joins the class name, bracketed place and teacher, and a trimmed sksj with HTML
			// breaks.
			sbSql.Append(" DATEPART(weekday,b.rq) type,a.bjmc+'<br>('+isnull(d.dz,'')+')'+'('+isnull(e.jsxm,'')+')'+replace(substring(sksj,1,9),'星','')+'<br>' kc ");
			sbSql.Append(" from py_kcjc c  ");
			sbSql.Append("  left join py_kkbj_sj b on c.id=b.jcid ");
			sbSql.Append("  left join py_kkbj a on a.id=b.bjid ");
			sbSql.Append("  left join py_jsjbxx d on a.jsbh=d.jslbh ");
			sbSql.Append("  left join py_rkjs e on a.zjjsbh=e.jsbh ");			
			// yx and term are applied inside the joined subquery, so no period row is dropped.
			sbSql.Append("  where  a.yx='"+SqlText(this.SearchYx1.yxValue)+"'  and a.termcode='"+SqlText(drpxq.SelectedValue)+"' ) b on a.id=b.id1 ");			
			
			// The type order fixes the left-to-right order of the weekday columns.
			sbSql.Append(" order by type,a.sortid");
			DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sbSql.ToString()).Tables[0];


			dt=this.GetNewDsSum(dt);
			// The view sorts by id, so grid rows appear in period id order.
			dt.DefaultView.Sort="id";
			
			this.DataGrid1.Columns.Clear();
			for(int i=0;i<dt.Columns.Count;i++) {
				// Renames the weekday-number columns to display names, and skips any that are not
				// numbers.
				if (i>=3) {
					try{	
						dt.Columns[i].ColumnName=PageCtrl.GetWeekName1(int.Parse(dt.Columns[i].ColumnName));
					}catch{					
					}
				}

				BoundColumn bc=new BoundColumn();
				bc.DataField=dt.Columns[i].ColumnName;
				
				bc.HeaderText=dt.Columns[i].ColumnName;
				// Column 2 (mc) and column 1 (sjbz label, blank header) are narrow and centred.
				// The id column 0 is bound but hidden.
				if(i==2) {
					bc.ItemStyle.HorizontalAlign=HorizontalAlign.Center;
					bc.ItemStyle.Width=20;
				}
				if(i==1) {
					bc.HeaderText="";
					bc.ItemStyle.HorizontalAlign=HorizontalAlign.Center;
					bc.ItemStyle.Width=20;
				}
				if(i==0) bc.Visible=false;
				this.DataGrid1.Columns.Add(bc);	
			}			
			DataGrid1.DataSource=dt.DefaultView;
			DataGrid1.DataBind();

			//显示出未安排时间的课程
			string sqlsw="select bjmc,kcmc,zjjs=(select jsxm from py_rkjs where jsbh=py_kkbj.zjjsbh),skdd=(select dz from py_jsjbxx where jslbh=py_kkbj.jsbh)";
			sqlsw+=",sksj from py_kkbj where id in(select distinct id from py_kkbj where id not in(select distinct bjid from py_kkbj_sj))";
			sqlsw+=" and termcode='"+SqlText(this.drpxq.SelectedValue)+"' and yx='"+SqlText(this.SearchYx1.yxValue)+"'";

			// Checks for rows, then queries again to bind Datagrid2.
			if(SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sqlsw).Tables[0].Rows.Count>0) {
				this.Datagrid2.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sqlsw);
				this.Datagrid2.DataBind();
				this.Label1.Visible=true;
				this.Datagrid2.Visible=true;								
			}
			else{			
				this.Label1.Visible=false;
				this.Datagrid2.Visible=false;
			}


			// Skips column 2 so every period keeps its own number, and merges runs in the other
			// columns.
			for (int j=1;j<DataGrid1.Columns.Count;j++) {
				if (j==2) {}
				else {
						for(int i=0;i<DataGrid1.Items.Count;i++) {
							try{
								// Matches rows by this column's text and the row's sjbz label, and
								// excludes empty text.
								string strWhere=dt.Columns[j].ColumnName+"='"+DataGrid1.Items[i].Cells[j].Text.ToString()+"' and "+ dt.Columns[j].ColumnName+"<>'' and "+dt.Columns[1].ColumnName+"='"+DataGrid1.Items[i].Cells[1].Text.ToString()+"'";
								System.Data.DataRow [] dr=dt.Select(strWhere);						
								if (dr.Length>1) {
									int span=1;
									// Counts adjacent equal cells in the same sjbz group, capped
									// at dr.Length. Example: with two equal kc cells on successive
									// rows, span is 2 and the second cell is hidden.
									while(span<dr.Length && i+span<DataGrid1.Items.Count && DataGrid1.Items[i+span].Cells[j].Text==DataGrid1.Items[i].Cells[j].Text && DataGrid1.Items[i+span].Cells[1].Text==DataGrid1.Items[i].Cells[1].Text)
										span++;
									DataGrid1.Items[i].Cells[j].RowSpan=span;
									for(int k=i+1;k<i+span;k++) 
										DataGrid1.Items[k].Cells[j].Visible=false;
									// Skips the adjacent matching rows just hidden.
									i=i+span-1;
								}
							}catch{}
						}
				}
			}
		}
		#endregion	
		#region 构造数据集添加合计信息
		/// <summary>
		/// 构造数据集添加合计信息
		/// </summary>
		/// <param name="dt"></param>
		/// <returns></returns>
		public DataTable GetNewDsSum(DataTable dt) {
			// Creates the id, 节次1 and 节次 columns first, and weekday columns follow from index 3.
			DataTable dtmy=new DataTable();
			DataRow dr;
			dtmy.Columns.Add(new DataColumn("id",System.Type.GetType("System.Int32")));
			dtmy.Columns.Add(new DataColumn("节次1",System.Type.GetType("System.String")));
			dtmy.Columns.Add(new DataColumn("节次",System.Type.GetType("System.String")));
			/*动态生成天*/			
			bool bool1=false;

			// Each distinct non-empty type value becomes one string column, and a repeat is
			// detected by matching the column name.
			for(int i=0;i<dt.Rows.Count;i++) {
				string count=dt.Rows[i][6].ToString();
				bool1=false;

				for(int j=0;j<dtmy.Columns.Count;j++) {
					if (dtmy.Columns[j].ColumnName==count) {
						bool1=true;
					}
					if (count==""){
						bool1=true;
					}
				}
				if(bool1==false)
					dtmy.Columns.Add(new DataColumn(count,System.Type.GetType("System.String")));

				
			}
			// Keeps only the first source row for each id, so one grid row exists per period.
			for(int i=0;i<dt.Rows.Count;i++) {
				string val=dt.Rows[i][0].ToString();
				string val1=dt.Rows[i][3].ToString();
				string val2=dt.Rows[i][1].ToString();
				bool1=false;
				for(int j=0;j<dtmy.Rows.Count;j++) {
					if (dtmy.Rows[j][0].ToString()==val)//id
						bool1=true;																				
				}
				if (bool1==false) {
					dr=dtmy.NewRow();
					dr[0]=val;
					dr[1]=val1;
					dr[2]=val2;
					dtmy.Rows.Add(dr);				
				}								
			}
			// Fills every weekday cell by appending the kc of all source rows with the same id and
			// type. With no match the cell stays empty.
			for(int k=0;k<dtmy.Rows.Count;k++) {//遍历dtmy
				for(int i=3;i<dtmy.Columns.Count;i++) {
					System.Data.DataRow[] mysjbz=dt.Select(dt.Columns[0].ColumnName+"='"+dtmy.Rows[k][0]+"' and  type='"+dtmy.Columns[i].ColumnName+"'");
					for(int m=0;m<mysjbz.Length;m++){					
						dtmy.Rows[k][i]=dtmy.Rows[k][i].ToString()+mysjbz[m][7].ToString();
					}					
				}
			}
			return dtmy;
		}
		#endregion
		#region 打印
		private void Linkbutton1_Click(object sender, System.EventArgs e) {	
			// Sends term and yx values and texts to kbcx_yxPrint.aspx.
			string stra="kbcx_yxPrint.aspx?xq="+UrlText(drpxq.SelectedValue)+"&xqmc="+UrlText(drpxq.SelectedItem.Text)+"&yxsh="+UrlText(this.SearchYx1.yxValue)+"&yxmc="+UrlText(this.SearchYx1.yxText);			
			// The print page opens in a new window from the script written into the response.
			Response.Write("<script>window.open('"+stra+"');</script>");			
		}
		#endregion
	}
}
