/*
 * Lists a term's class offerings and the courses still waiting for one, and builds offerings
 * automatically for a chosen college. Page_Load fills the term list and then calls BindData, which
 * fills both grids from the selected term and college. Paging and sort choices for the two grids
 * are kept in Session under "page", "pksort", "page1" and "pk1sort", and BindData reads them back
 * on every rebind. Button1 rebuilds a temporary slot table for the college's rooms. It then places
 * each unscheduled course room by room inside one transaction per course: it first lays out one
 * week, then copies that week's pattern forward through the term. The small data helpers open
 * their own connection unless they are given a transaction, in which case the command runs on that
 * transaction's connection.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using System.Data.SqlClient;
using LogicLayer;
using GmisData;

namespace Gmis.Scheduling
{
	public class pk_auto : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.DropDownList TermList;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.Button Button3;
		protected System.Web.UI.WebControls.TextBox MaxGroupsText;
		protected System.Web.UI.WebControls.DataGrid dgData1;
		protected SearchYx SearchYx1;


  
		/// <summary>
		/// Grids are bound only on the first request; on postbacks each handler calls BindData
		/// itself after updating its Session state.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!this.Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}

		/// <summary>
		/// Must run before BindData, which reads TermList.SelectedValue. Terms come back in
		/// descending termcode order, so the default selection is the highest termcode.
		/// </summary>
		private void BindDrop()
		{
			this.SearchYx1.BindDrop(true);
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from PY_tabTerm order by termcode desc ").Tables[0].DefaultView;
			this.TermList.DataSource=dv;
			this.TermList.DataTextField="termname";
			this.TermList.DataValueField="termcode";
			this.TermList.DataBind ();


		}

		private static SqlParameter Param(string name, string value)
		{
			return new SqlParameter(name, value == null ? "" : value);
		}

		/// <summary>
		/// SqlDataAdapter.Fill opens and closes a closed connection by itself, so no Open is needed
		/// here; the using block disposes the connection once the data set is filled.
		/// </summary>
		private static DataSet GetDataSet(string sql, params SqlParameter[] parameters)
		{
			using (SqlConnection conn = new SqlConnection(DbConfig.GetSetting()))
			{
				return Fill(new SqlCommand(sql, conn), parameters);
			}
		}

		/// <summary>
		/// The command must be enlisted in the transaction because SqlClient rejects commands on a
		/// connection with a pending transaction. Reads made this way also see rows the scheduler
		/// has inserted earlier in the same, still-uncommitted transaction.
		/// </summary>
		private static DataSet GetDataSet(SqlTransaction trans, string sql, params SqlParameter[] parameters)
		{
			return Fill(new SqlCommand(sql, trans.Connection, trans), parameters);
		}

		private static DataSet Fill(SqlCommand cmd, SqlParameter[] parameters)
		{
			cmd.CommandType = CommandType.Text;
			cmd.Parameters.AddRange(parameters);
			DataSet ds = new DataSet();
			new SqlDataAdapter(cmd).Fill(ds);
			return ds;
		}

		/// <summary>
		/// ExecuteScalar returns the first column of the first row, or null when the query yields
		/// no rows.
		/// </summary>
		private static object GetScalar(string sql, params SqlParameter[] parameters)
		{
			using (SqlConnection conn = new SqlConnection(DbConfig.GetSetting()))
			{
				SqlCommand cmd = new SqlCommand(sql, conn);
				cmd.CommandType = CommandType.Text;
				cmd.Parameters.AddRange(parameters);
				conn.Open();
				return cmd.ExecuteScalar();
			}
		}

		/// <summary>
		/// Returns the affected-row count. ExecuteNonQuery needs an open connection, so this method
		/// opens it explicitly, unlike the Fill path.
		/// </summary>
		private static int RunSql(string sql, params SqlParameter[] parameters)
		{
			using (SqlConnection conn = new SqlConnection(DbConfig.GetSetting()))
			{
				conn.Open();
				return Run(new SqlCommand(sql, conn), parameters);
			}
		}

		/// <summary>
		/// Leaves the connection open; committing, rolling back and closing are the caller's job.
		/// </summary>
		private static int RunSql(SqlTransaction trans, string sql, params SqlParameter[] parameters)
		{
			return Run(new SqlCommand(sql, trans.Connection, trans), parameters);
		}

		private static int Run(SqlCommand cmd, SqlParameter[] parameters)
		{
			cmd.CommandType = CommandType.Text;
			cmd.Parameters.AddRange(parameters);
			return cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Fills the offerings grid (dgData) and the pending-courses grid (dgData1) for the
		/// selected term and college.
		/// </summary>
		private void BindData()
		{


			// The py_tabterm "term" value becomes @term in the course filter. There, @term=1
			// matches courses with kkjj 1, @term=2 matches kkjj 0, and kkjj 2 matches either.
			string xxdm =GetScalar("select term from py_tabterm where termcode=@termcode",Param("@termcode",this.TermList.SelectedValue)).ToString();

			DataView dv=GetDataSet(BuildSQL(),Param("@termcode",this.TermList.SelectedValue),Param("@yxsh",this.SearchYx1.yxValue)).Tables[0].DefaultView;

			// The count covers every row in the view, not just the rows on the current page.
			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"条记录)";


			// If the stored page index is past the last page, for example after changing term,
			// DataBind throws and the catch rebinds on the last page. For instance, stored page 5
			// with only 3 pages gives index 2.
			dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["page"],"0").ToString());
			dv.Sort=ts.IsNull(Session["pksort"],"").ToString();
			dgData.PageSize=int.Parse(sPageSize);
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


			string sqlxq="";
			if(this.TermList.SelectedValue!="")
				sqlxq=this.TermList.SelectedValue;
			// xkrs counts py_pyjh rows for the course whose xxxq equals (months from xj.rxrq to
			// the term's begindate + 7) / 6, using integer division. For example, 5 months gives
			// 12/6 = 2 and 12 months gives 19/6 = 3; the value falls back to '1' when a date is
			// missing. Rows whose xh+kcbh pair is already in py_cj, or whose xh is not in xj, are
			// not counted.
			string p=" select kcbh,kcmc,kcywmc,yxsh,zy,kcjbm,kclbm,kcxf,kczxs,jsbh,jsml,kkfs,kkjj,jlcs,pybj,kcjj,kcyq,qxkc,jslxbm,ckwx,bz,sj,syzxs,skyy,kjdz,ssyjxk,cs,js,ksrq,skjsbh,xkrs  from (";

			p+=" select a.*,b.cs,b.js,b.ksrq,b.jsbh skjsbh,xkrs=(select count(*)" ;
			p+=" from py_pyjh where kcbh=a.kcbh " ;
			p+=" and xxxq=((select isnull((datediff(month,(select rxrq from xj where xh=py_pyjh.xh),(select begindate from py_tabterm " ;
			p+=" where termcode like @xq ))+7)/6,'1'))  ) " ;
			p+=" and  xh+kcbh not in (select xh+kcbh from py_cj where xh=py_pyjh.xh and kcbh=a.kcbh) " ;
			p+=" and  xh in (select xh from xj))  from py_kc a ";
			p+=" left join py_kc_pksz b on a.kcbh=b.kcbh ";
			// A course must have pybj '1', match the kkjj rule, not be in college '999', have no
			// py_kkbj row for this term, have a py_kc_pksz ksrq inside the term's dates, and have
			// a code that does not start with Z or z.
			p+=" where a.pybj='1' ";
			p+=" and (a.kkjj=2 or a.kkjj=case when @term=1 then 1 when @term=2 then 0 end) " ;
			p+=" and a.yxsh<>'999'" ;
			p+=" and a.kcbh not in (select kcbh from py_kkbj where termcode=@termcode) ";
			p+=" and a.kcbh in (select kcbh from py_kc_pksz where ksrq " ;
			p+=" between (select begindate from py_tabterm where termcode=@termcode";
			p+=") and (select enddate from py_tabterm where termcode=@termcode)" ;
			p+=" and left(kcbh,1) not in ('Z','z'))";
			// The college filter is appended only when a college is chosen; otherwise every
			// college is listed.
			if(this.SearchYx1.yxValue != "")
				p=p+ " and  a.yxsh=@yxsh";
			p+=" ) a " ;		
			// Rows come back ordered by xkrs descending, but a non-empty sort stored in
			// Session["pk1sort"] overrides that order in the view.
			p+="  order by xkrs desc "  ;


			DataView dv1=GetDataSet(p,Param("@xq",sqlxq),Param("@term",xxdm),Param("@termcode",this.TermList.SelectedValue),Param("@yxsh",this.SearchYx1.yxValue)).Tables[0].DefaultView;


			// Uses the same page-recovery fallback as dgData. No PageSize is set here, so the grid
			// keeps the size from its markup.
			dgData1.CurrentPageIndex = int.Parse(ts.IsNull(Session["page1"],"0").ToString());
			dv1.Sort=ts.IsNull(Session["pk1sort"],"").ToString();
			dgData1.DataSource=dv1;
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

		/// <summary>
		/// kkfs '1' and '0' are turned into display text, and any other value comes out as NULL
		/// because the CASE has no ELSE. Each of the jsdz and zjjsmc subqueries must return at most
		/// one row, or the whole query fails.
		/// </summary>
		public string BuildSQL()
		{
			string strsql="select id,termcode,bjmc,kcbh,yx,kcmc,kccs,kcxf,kczxs,zjjsbh,fjjs,jsbh,case" ;
			strsql+=" when kkfs='1' then '网上选课' when kkfs='0' then '人工安排' end kkfs" ;
			strsql+=",rnrs,rnbxrs,rnxxrs,xkrs,sksj,bz,";
			strsql+="jsdz=(select dz from py_jsjbxx where jslbh=py_kkbj.jsbh),";
			strsql+="  zjjsmc=(select jsxm from py_rkjs where jsbh=py_kkbj.zjjsbh ),sksj";
			strsql+=" from py_kkbj" ;
			strsql+="  where termcode=@termcode";
			if (this.SearchYx1.yxValue != "")
				strsql=strsql+ " and yx=@yxsh";
			strsql+=" order by id ";
			return strsql;
		}


		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent has to run before base.OnInit so that Page_Load and the control
		/// handlers are attached before the Load event fires.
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
			this.TermList.SelectedIndexChanged += new System.EventHandler(this.drpxq_SelectedIndexChanged);
			this.Button2.Click += new System.EventHandler(this.Button2_Click);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Button3.Click += new System.EventHandler(this.Button3_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.dgData1.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData1_PageIndexChanged);
			this.dgData1.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData1_SortCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("PKList1.aspx");
		}

		/// <summary>
		/// The new index is kept in Session so that later rebinds, whichever event triggers them,
		/// stay on this page.
		/// </summary>
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["page"]=e.NewPageIndex;
			BindData();
		}


		/// <summary>
		/// ItemCreated also fires for header and footer items, whose ItemIndex is -1, so the hover
		/// colours are applied only to data rows. Returning false from the confirm dialog cancels
		/// the delete postback.
		/// </summary>
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C6D7E7';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#F0F0E8';");
			}
			LinkButton btn=(LinkButton)e.Item.FindControl("LinkButton1");
			if(btn!=null)
				btn.Attributes.Add("onclick","return confirm('该课程的学生选课记录将同时被删除，确定要删除该记录吗?')");


		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string ID=dgData.DataKeys[e.Item.ItemIndex].ToString();
			//初始化开课班对象
			ClassOfferingLogic objJsjbxx=new ClassOfferingLogic();

			//删除开课班记录
			objJsjbxx.Delete(ID);
			//同时删除该班的选课结果和上课时间
			RunSql("delete from py_kkbj_xkjg where bjid=@id delete from py_kkbj_sj where bjid=@id",Param("@id",ID));
			//重新绑定数据集
			BindData();
		}

		/// <summary>
		/// Clicking the same column twice switches to descending order, and a third click returns
		/// to ascending. For example, "kcbh" becomes "kcbh desc"; "kcbh desc" no longer equals
		/// "kcbh", so the next click stores "kcbh" again.
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			if(ts.IsNull(Session["pksort"],"").ToString()==e.SortExpression)
				Session["pksort"]=e.SortExpression +" desc";
			else
				Session["pksort"]=e.SortExpression;
			BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}
     
		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void chkrs_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}



		/// <summary>
		/// Reading dt.Rows[0] needs the selected term to exist in py_tabterm. The weeks, begindate
		/// and enddate columns must be non-null for the casts to succeed.
		/// </summary>
		private void Button1_Click(object sender, System.EventArgs e)
		{
			DataTable dt=GetDataSet("select * from py_tabterm where termcode=@termcode",Param("@termcode",this.TermList.SelectedValue)).Tables[0];
			//学期总周数
			int weeks=(int)dt.Rows[0]["weeks"];
			//学期开始日期
			DateTime dbeg=(DateTime)dt.Rows[0]["begindate"];
			//学期结束日期
			DateTime dend=(DateTime)dt.Rows[0]["enddate"];
			//学期序号,第一学期为1,第二学期为2
			string xxdm = dt.Rows[0]["term"].ToString();
			//当前排课的学院
			string yxsh=this.SearchYx1.yxValue ;
	

			string strsql="";
			//清除该学院的排课临时数据
			strsql=" delete py_pk_temp where yxsh=@yxsh and jsbh in (select jsbh from py_jsjbxx where yxsh=@yxsh)              		";
			// Clears the previous run's slots for this college's rooms before the slot table is
			// rebuilt.
			RunSql(strsql,Param("@yxsh",yxsh));

			//节假日列表
			string rqs="";
			//查出所有节假日
			DataSet dsjr=GetDataSet("select rq from py_tabterm_jr where termcode=@termcode",Param("@termcode",this.TermList.SelectedValue));
			// Holiday dates are joined into a string such as "20240101,20240501,". The day loop
			// then skips any date whose yyyyMMdd form appears in that string.
			foreach(DataRow dr in dsjr.Tables[0].Rows  )
				rqs+=DateTime.Parse(dr["rq"].ToString()).ToString("yyyyMMdd")+",";
			// For each weekday that is not a holiday, inserts one row per college room for every
			// py_kcjc period, with an empty bjid marking it free. For example, 3 rooms and 10
			// periods give 30 rows per day.
			for(DateTime dt1=dbeg;dt1<=dend;dt1=dt1.AddDays(1))
			{
				//不是星期天也不是星期六,且不是节假日
				if(dt1.DayOfWeek!=DayOfWeek.Saturday && dt1.DayOfWeek!=DayOfWeek.Sunday && rqs.IndexOf(dt1.ToString("yyyyMMdd"))<0)
				{
					strsql="";
					strsql+=" insert into py_pk_temp(bjid,rq,jcid,jcmc,jsbh,rkjs,yxsh,sortid,sjbz)                                                      ";
					strsql+=" select '',"; 
					strsql+="'"+dt1.ToString("yyyy-MM-dd")+"',"; 
					strsql+="id,";
					strsql+="case when sjbz ='1' then '上午' when sjbz='2' then '下午' else '晚上' end +mc,    ";
					strsql+="   jslbh,'',yxsh,b.sortid,b.sjbz                                                                                            ";
					strsql+="  from py_jsjbxx  a,py_kcjc b                                                                                 ";
					strsql+="  where a.yxsh=@yxsh      ";
					
					RunSql(strsql,Param("@yxsh",yxsh));
				}
			}
			

			//查询本学院需要开课且尚未开课的课程
			strsql="";
			// The inner join drops courses with no matching py_rkjs teacher row. Ordering by kczxs
			// descending lets the courses with the most hours pick free slots first.
			strsql+=" select a.*,b.kcbh,cs,js,ksrq,b.jsbh skjsbh,field1,field2 from py_kc a";
			strsql+=" join py_kc_pksz b on a.kcbh=b.kcbh                                   ";
			strsql+=" join py_rkjs c on rtrim(a.jsbh)=rtrim(c.jsbh)                       ";
			strsql+=" where a.yxsh=@yxsh and pybj='1'                         ";
			strsql+="   and (a.kkjj=2 or a.kkjj=case when @term=1 then 1 when @term=2 then 0 end)  ";
			strsql+="   and a.kcbh not in (select kcbh from py_kkbj where termcode=@termcode and yx=@yxsh) ";
			strsql+=" and isnull(a.jsbh,'')<>'' ";
			strsql+=" order by kczxs desc                                                  ";




			DataSet ds=GetDataSet(strsql,Param("@yxsh",yxsh),Param("@term",xxdm),Param("@termcode",this.TermList.SelectedValue));
				
		


			//循环每一门课
			foreach(DataRow dr in ds.Tables[0].Rows  )
			{


				//将已被开课班占用的课次标记到临时表中
				strsql="";
				// Runs outside the course transaction before each course, so periods committed for
				// the previous course are marked as taken in py_pk_temp.
				strsql+=" update py_pk_temp set bjid=b.id,rkjs=b.zjjsbh                                                                 ";
				strsql+=" from py_pk_temp a,py_kkbj b ,py_kkbj_sj c                                                                    ";
				strsql+=" where a.jsbh=b.jsbh and b.id=c.bjid and b.yx=@yxsh                                                           ";
				strsql+="   and a.rq=c.rq and a.jcid=c.jcid                                                                            ";
				RunSql(strsql,Param("@yxsh",yxsh));

				//按学生当前学期的培养计划计算上课人数

				strsql="";
				strsql+=" select a.* from py_pyjh a ";
				strsql+=" join xj b on a.xh=b.xh and a.xxxq=b.dqxq ";
				strsql+=" where kcbh=@kcbh ";
												
				// skrl, the room size the course needs, is the number of py_pyjh rows for the
				// course among students whose xxxq equals their current dqxq.
				DataSet dsxkrs=GetDataSet(strsql,Param("@kcbh",dr["kcbh"].ToString()));
				int skrl = dsxkrs.Tables[0].Rows.Count;



				strsql="";
				strsql+=" select * from py_jsjbxx ";
				// A course with a fixed room (skjsbh) tries only that room. Otherwise, college
				// rooms with capacity of at least skrl are tried smallest first; for example, with
				// skrl 45 a 40-seat room is excluded and a 50-seat room is tried before a 60-seat
				// one.
				if(dr["skjsbh"].ToString() != "")
					strsql+=" where jslbh=@skjsbh";
				else
				{
					strsql+=" where yxsh=@yxsh and skrl>="+skrl ;
					strsql+=" order by skrl ";
				}
						
				//获取可以上这门课的教室:容量不小于上课人数
				DataSet dsjs=GetDataSet(strsql,Param("@skjsbh",dr["skjsbh"].ToString()),Param("@yxsh",yxsh));
				// kczxs is the number of periods to place, cs the meetings per week and js the
				// periods per meeting; all three must be non-null int columns for the casts to
				// succeed.
				int kczxs =(int) dr["kczxs"];
				int kccs = (int) dr["cs"];
				int kcjs = (int) dr["js"];

				// One transaction covers every room tried for this course, so offerings from
				// rejected rooms are deleted inside it before the next room is tried.
				SqlConnection conn = new SqlConnection (DbConfig.GetSetting());
				conn.Open ();
				SqlTransaction trans=conn.BeginTransaction() ;


				//新建开课班的编号
				int id=0;

				//该课程已安排的课时数
				int sksl=0;
				
				//逐个教室尝试排课
				foreach(DataRow dr1 in dsjs.Tables[0].Rows  )
				{

					//查询该教室在本学期内的空闲课次,并统计同一天同一时段的空闲数量

					strsql="";
					// Lists the room's free periods in the term that the course's teacher is not
					// barred from in py_rkjs_pkct. sl is the number of such free periods in the
					// same day and sjbz block; for example, four free morning periods each carry
					// sl 4.
					strsql+=" select a.*,b.sl from py_pk_temp a ";
					strsql+=" join (select bjid,rq,jsbh,rkjs,yxsh,sjbz,count(*) sl                                                ";
					strsql+="  from py_pk_temp bb                                                                                   ";
					strsql+="  where isnull(bjid,'')=''  and yxsh=@yxsh and rq between '"+dbeg.ToString("yyyy-MM-dd")+"' and '"+dend.ToString("yyyy-MM-dd")+"' ";
					strsql+="    and jsbh=@jslbh"+" and  not exists (select jcid from py_rkjs_pkct dd where jsbh=@jsbh and bb.jcid=dd.jcid )  ";
					strsql+=" group by bjid,rq,jsbh,rkjs,yxsh,sjbz) b on                                                          ";
					strsql+="  a.bjid=b.bjid and a.rq=b.rq and a.jsbh=b.jsbh and a.rkjs=b.rkjs and a.yxsh=b.yxsh and a.sjbz=b.sjbz";
					strsql+="  where isnull(a.bjid,'')='' and a.yxsh=@yxsh and a.rq between '"+dbeg.ToString("yyyy-MM-dd")+"' and '"+dend.ToString("yyyy-MM-dd")+"' ";
					//排除任课教师不能上课的课次
					strsql+=" and not exists (select jcid from py_rkjs_pkct ddd where jsbh=@jsbh and a.jcid=ddd.jcid ) ";
					strsql+="    and a.jsbh=@jslbh ";
					strsql+="  order by a.rq,a.jcid ";
					DataSet ds11=GetDataSet(trans ,strsql,Param("@yxsh",yxsh),Param("@jslbh",dr1["jslbh"].ToString()),Param("@jsbh",dr["jsbh"].ToString()));
					// A room needs strictly more free periods than kczxs; for example, with kczxs
					// 32, a room with exactly 32 free periods is skipped.
					if(ds11.Tables[0].Rows.Count <= (int)dr["kczxs"])
						//空闲课次不足时换下一个教室
						continue;


					//创建开课班
					ClassOfferingLogic objjsjbxx=new ClassOfferingLogic();
					//开课班信息
					py_kkbjDetails objsjDetails=new py_kkbjDetails();
						
					objsjDetails.termcode=TermList.SelectedValue;
					objsjDetails.bjmc=dr["kcmc"].ToString();
					objsjDetails.kcbh=dr["kcbh"].ToString();
					objsjDetails.yx=yxsh;
					objsjDetails.kcmc=dr["kcmc"].ToString();
					objsjDetails.kccs="1";
					objsjDetails.kcxf=dr["kcxf"].ToString();
					objsjDetails.kczxs=dr["kczxs"].ToString();
					objsjDetails.zjjsbh=dr["jsbh"].ToString();
					objsjDetails.fjjs="";
					objsjDetails.jsbh=dr1["jslbh"].ToString();
					objsjDetails.kkfs=dr["kkfs"].ToString();
					// All three capacity fields take the room's skrl, not the number of students
					// counted earlier.
					objsjDetails.rnrs=dr1["skrl"].ToString();
					objsjDetails.rnbxrs=dr1["skrl"].ToString();
					objsjDetails.rnxxrs=dr1["skrl"].ToString();
					objsjDetails.xkrs="0";    //选课人数只记录前台已经选本课的人
					objsjDetails.sksj="";
					objsjDetails.bz="";

					// Inserted through the course transaction, so the offering disappears if the
					// course is rolled back; Add's return value is parsed as the new offering id.
					id=int.Parse( objjsjbxx.Add(objsjDetails,trans) );
						

					//取第一个空闲日期
					DateTime dtfirst = (DateTime)ds11.Tables[0].Rows[0]["rq"];
					//当前安排的日期
					DateTime dtsx = (DateTime)ds11.Tables[0].Rows[0]["rq"];
					//当天已安排的课次数
					int ii=0;
					//已排定的每周上课次数
					int ii1=0;

					//每周各次课的上课日期
					DateTime[] dtpk = new DateTime[kccs];

					// Every slot starts at 1900-01-01; the copy loop below compares only the ii1
					// meetings that were filled.
					for (int i=0;i<kccs;i++)
						dtpk[i]=DateTime.Parse("1900-01-01");
					//每周各次课的课次编号,kccs行kcjs列
					string[][] sz = new string[kccs][];
					for (int i=0;i<kccs;i++)
						sz[i]=new string [kcjs];

					//在第一周内确定每次课的日期和课次
					while(dtsx < dtfirst.AddDays(7)) 
					{
						// ii counts the periods placed on the current day toward the meeting being
						// built.
						ii=0;
						//查询该教室当天的空闲课次
						strsql="";
						strsql+=" select a.*,b.sl from py_pk_temp a ";
						strsql+=" join (select bjid,rq,jsbh,rkjs,yxsh,sjbz,count(*) sl                                                ";
						strsql+="  from py_pk_temp bb                                                                                 ";
						strsql+="  where isnull(bjid,'')=''  and yxsh=@yxsh and rq between '"+dbeg.ToString("yyyy-MM-dd")+"' and '"+dend.ToString("yyyy-MM-dd")+"' ";
						strsql+="    and jsbh=@jslbh"+" and  not exists (select jcid from py_rkjs_pkct dd where jsbh=@jsbh and bb.jcid=dd.jcid )  ";
						strsql+=" group by bjid,rq,jsbh,rkjs,yxsh,sjbz) b on                                                          ";
						strsql+="  a.bjid=b.bjid and a.rq=b.rq and a.jsbh=b.jsbh and a.rkjs=b.rkjs and a.yxsh=b.yxsh and a.sjbz=b.sjbz";
						strsql+="  where a.rq='"+dtsx.ToString("yyyy-MM-dd") +"' and  isnull(a.bjid,'')='' and a.yxsh=@yxsh";
						strsql+=" and not exists (select jcid from py_rkjs_pkct ddd where jsbh=@jsbh and a.jcid=ddd.jcid ) ";
						strsql+="    and a.jsbh=@jslbh ";
						DataSet dssz=GetDataSet(trans ,strsql,Param("@yxsh",yxsh),Param("@jslbh",dr1["jslbh"].ToString()),Param("@jsbh",dr["jsbh"].ToString()));
							
							
						foreach(DataRow dr2 in dssz.Tables[0].Rows)
						{
							//同一时段空闲课次不足,或已排满时跳过
							int krl=(int)dr2["sl"];
							// The test uses the block's free count, not whether the periods are
							// adjacent. For example, with kcjs 2, a block with sl 1 is skipped.
							if(krl<kcjs || kcjs==ii || ii1 == kccs)
							{
								continue;
							}
 
							//查询该课次与本课程学生冲突的学生
							strsql="";
							strsql+="select a.xh,b.xm from (						";
							strsql+=" select distinct xh  from py_kkbj_sj a      ";
							strsql+=" join py_kkbj b on a.bjid=b.id              ";
							strsql+=" join py_kkbj_xkjg c on a.bjid=c.bjid       ";
							strsql+=" where a.rq='"+dtsx.ToString("yyyy-MM-dd")+"' and a.jcid = @jcid  ";
							strsql+=" union all                                  ";
							strsql+=" select distinct a.xh from py_pyjh a        ";
							strsql+=" join xj b on a.xh=b.xh and a.xxxq=b.dqxq   ";
							strsql+=" where kcbh=@kcbh ";
							strsql+=" ) a                                        ";
							strsql+=" join xj b on a.xh=b.xh                     ";
							strsql+=" group by a.xh,b.xm                         ";
							strsql+=" having count(*)>1                          ";
							DataSet dsxjbc=GetDataSet(trans ,strsql,Param("@jcid",dr2["jcid"].ToString()),Param("@kcbh",dr["kcbh"].ToString()));
							// Only more than two clashing students rejects the period; up to two
							// clashes are tolerated. Each side lists a student once, so a student
							// counts as clashing when listed on both sides.
							if(dsxjbc.Tables[0].Rows.Count>2)
							{
								continue;
							}


							//任课教师在该课次已有课时跳过
							strsql="";
							// Because this read runs inside the transaction, it also sees periods
							// already inserted for this offering, so the teacher is never given
							// the same period twice.
							strsql+=" select a.bjid from py_kkbj_sj a ";
							strsql+=" join py_kkbj b on a.bjid=b.id and b.zjjsbh=@jsbh ";
							strsql+=" where a.rq='"+dtsx.ToString("yyyy-MM-dd")+"' and a.jcid = @jcid  ";
							DataSet dsjs1=GetDataSet(trans ,strsql,Param("@jsbh",dr["jsbh"].ToString()),Param("@jcid",dr2["jcid"].ToString()));
							if(dsjs1.Tables[0].Rows.Count>0)
							{
								continue;
							}


							dtpk[ii1]=dtsx;
							sz[ii1][ii]=dr2["jcid"].ToString();

							ii=ii+1;
							// sksl counts placed periods, not meetings.
							sksl=sksl+1;


							strsql="";
							strsql+="insert into py_kkbj_sj(bjid,rq,jcid,jcmc) ";
							strsql+=" values('";
							strsql+=id;
							strsql+="','";
							strsql+=dtsx.ToString("yyyy-MM-dd");
							strsql+="',@jcid,@jcmc)";
							RunSql(trans ,strsql,Param("@jcid",dr2["jcid"].ToString()),Param("@jcmc",dr2["jcmc"].ToString()));
							// After a full meeting, the date moves ahead: by 2 days when kccs is
							// 2, by 1 day when kccs is 3, and to the end of the first week for any
							// other count. A day with no completed meeting moves ahead by 1 day.
							if(kcjs == ii)
							{
								//本次课已排满
								ii1=ii1+1;
								break;
							}
						}
						//按每周上课次数推进日期
						if(ii1 >0 && kccs==2)
							dtsx = dtsx.AddDays(2);
						else if(ii1 >0 && kccs==3)
							dtsx = dtsx.AddDays(1);
						else if(ii1 >0)
							dtsx=dtfirst.AddDays(7);
						else
							dtsx = dtsx.AddDays(1);	//推迟一天
					}


					//按第一周的安排逐日复制上课时间
					while(dtsx < dend  && sksl<kczxs)
					{
						// If nothing could be placed in the first week, copying stops; sksl stays
						// below kczxs, so this room's offering is deleted.
						if(sksl==0)
						{	//一次课都没排成功时换一个教室
							break;
						}
						ii=0;
						bool bool1=false;
						DateTime dszj=DateTime.Now;
						// Finds a first-week meeting on the same weekday. For example, with a
						// Monday/Wednesday pattern, a Thursday matches nothing and is skipped.
						for(int i=0;i<ii1;i++)
							if(dtsx.DayOfWeek.Equals(dtpk[i].DayOfWeek))
							{
								bool1=true;
								dszj=dtpk[i];
								break;
							}
						if(!bool1)
							dtsx = dtsx.AddDays(1);	//推迟一天
						else
						{
							// The date is skipped when the room or the course's teacher already has
							// a class at any of the periods to be copied.
							strsql="";
							strsql+=" select s.jcid from py_kkbj_sj s where s.bjid=@id and s.rq=@rq ";
							strsql+=" and exists (select x.bjid from py_kkbj_sj x join py_kkbj y on x.bjid=y.id where x.rq=@rqcopy and x.jcid=s.jcid and (y.jsbh=@jslbh or y.zjjsbh=@jsbh)) ";
							if(GetDataSet(trans,strsql,Param("@id",id.ToString()),Param("@rq",dszj.ToString("yyyy-MM-dd")),Param("@rqcopy",dtsx.ToString("yyyy-MM-dd")),Param("@jslbh",dr1["jslbh"].ToString()),Param("@jsbh",dr["jsbh"].ToString())).Tables[0].Rows.Count>0)
							{
								dtsx = dtsx.AddDays(1);
								continue;
							}
							strsql="";
							strsql+="insert into py_kkbj_sj(bjid,rq,jcid,jcmc) ";
							// Copies every period of the pattern day to dtsx and adds kcjs to
							// sksl. For example, with kczxs 32, kcjs 2 and kccs 2, the first week
							// places 4 periods and 14 more copied days reach 32. Dates equal to
							// dend are not used because the loop stops before dend.
							strsql+=" select bjid,'"+dtsx.ToString("yyyy-MM-dd")+"',jcid,jcmc from py_kkbj_sj where bjid=";
							strsql+=id;
							strsql+=" and rq = '";
							strsql+=dszj.ToString("yyyy-MM-dd") + "'";
							RunSql(trans ,strsql);
							sksl=sksl+kcjs;
							dtsx = dtsx.AddDays(1);	//推迟一天
						}
					}

					//课时已排满,保存开课班
					if(sksl>=kczxs)
					{
						//非网上选课的课程,直接将应修学生加入选课结果
						if(dr["kkfs"].ToString() != "1")
						{
							// Students whose current plan includes the course are enrolled
							// directly with lb '0'.
							strsql="";
							strsql+=" insert into py_kkbj_xkjg (xh,bjid,lb,xksj) ";
							strsql+="  select a.xh,"+id.ToString()+",'0',getdate() ";
							strsql+="  from   py_pyjh a  ";
							strsql+=" join xj b on a.xh=b.xh and a.xxxq=b.dqxq ";
							strsql+=" where kcbh=@kcbh ";
							RunSql(trans ,strsql,Param("@kcbh",dr["kcbh"].ToString()));
						}
						try
						{
							try
							{
								// A failed commit is rolled back and its message shown; the
								// connection is closed in either case, and the break ends the
								// search for rooms.
								trans.Commit();
							}
							catch(Exception ex)
							{
								trans.Rollback();
								PageCtrl.ShowMessage(this,ex.Message);
							}
						}
						finally
						{
							conn.Close();
						}
						break;
					}
					// This room could not complete the course: its offering and periods go, so
					// only the next room's attempt is kept.
					RunSql(trans," delete py_kkbj_sj where bjid=@id delete py_kkbj where id=@id ",Param("@id",id.ToString()));
					// Resets the count so the next room starts from zero.
					sksl=0;
				}
				// When no room completes the course, the connection is closed with the transaction
				// still open, which rolls it back in SqlClient.
				if(conn.State!=ConnectionState.Closed)
					conn.Close();
			}
		}

		private void Button2_Click(object sender, System.EventArgs e)
		{
			BindData ();		
		}

		private void Button3_Click(object sender, System.EventArgs e)
		{
			// Needs a college to be chosen; the group count, college and term are passed to
			// pk_auto1.aspx on the query string, and endResponse true stops this page.
			if(this.SearchYx1.yxValue == "")
			{
				PageCtrl.ShowMessage (this,"请选择排课学院！");
			}
			else
			{
				Response.Redirect("pk_auto1.aspx?gs="+ MaxGroupsText.Text +"&yx="+ this.SearchYx1.yxValue+"&xq="+this.TermList.SelectedValue +"",true);

			}			

		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string ID=dgData.DataKeys[e.Item.ItemIndex].ToString();
			// The selected term is passed to the popup through Session["pk_xxxq"]; the row id goes
			// on the popup's query string.
			this.Session["pk_xxxq"]=this.TermList.SelectedValue;

			Response.Write("<script language=javascript>window.open('PKList1.aspx?id="+ID+"')</script>");
		}

		private void dgData1_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Same paging as dgData, kept under its own Session key.
			Session["page1"]=e.NewPageIndex;
			BindData();

		}

		private void dgData1_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Same toggle as dgData_SortCommand, stored under "pk1sort".
			if(ts.IsNull(Session["pk1sort"],"").ToString()==e.SortExpression)
				Session["pk1sort"]=e.SortExpression +" desc";
			else
				Session["pk1sort"]=e.SortExpression;
			BindData();
		}

		private void drpxq_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Stored page indexes are not reset when the term changes; BindData's fallback handles
			// any index that is now out of range.
			BindData();		
		}
	}
}
