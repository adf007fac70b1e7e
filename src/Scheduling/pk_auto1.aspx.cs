/*
 * Automatically schedules a term's courses into rooms and lesson periods, then enrols the due
 * students in the classes it creates. A button click reads the unit, term and course-count values
 * from the query string. It runs either pk, which is limited to one unit's rooms and courses, or
 * pkall, which covers all units. Both rebuild py_pk_temp as a grid of free room periods for each
 * working day and pick courses by how many students are due. For each course they try rooms in
 * turn inside one transaction: book one week of sessions, copy that weekly pattern to later weeks,
 * and commit only when the course's total periods are reached. The class row then gets a readable
 * schedule text and an enrolment count, and the page redirects to QueryEchoPage with a note per
 * course.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Infragistics.WebUI.UltraWebGrid ;
using Infragistics.WebUI.WebDataInput ;

namespace Gmis.Scheduling
{
	/// <summary>
	/// Page_Load does nothing, so all work starts from the Button1 click on postback.
	/// </summary>
	public class pk_auto1 : Nsoft.Common.PageBase
	{
        /// <summary>
        /// Button1's Click is attached to Button1_Click in InitializeComponent and is the only
        /// trigger for scheduling.
        /// </summary>
        protected System.Web.UI.WebControls.Button Button1;
        protected System.Web.UI.HtmlControls.HtmlImage EmployeePhoto;
    
        private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit so that the Click and Load handlers are
		/// attached before the page raises those events.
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
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

        /// <summary>
        /// Picks the scope from the query string rather than from form fields: a non-empty yx
        /// schedules one unit with pk, otherwise pkall schedules every unit. yx has its single
        /// quotes doubled because both methods place it inside quoted SQL literals. xq and gs are
        /// placed unquoted (termcode=xq, top gs), so they pass through DigitsOnly.
        /// </summary>
        private void Button1_Click(object sender, System.EventArgs e)
        {
            string yx = ts.IsNull(Request.QueryString["yx"], "").ToString().Replace("'", "''") ;
            // A value such as "12" passes unchanged, while "12a" or "" becomes "". An empty gs
            // leaves the course query text empty in pk and pkall.
            string xq = DigitsOnly(ts.IsNull(Request.QueryString["xq"], "").ToString()) ;
            string gs = DigitsOnly(ts.IsNull(Request.QueryString["gs"], "").ToString()) ;
            if (yx !="") 
               pk(yx, xq,gs);
            else
                pkall(xq,gs);
        }

        /// <summary>
        /// Returns the input unchanged when every character lies in the char range '0' to '9', and
        /// an empty string otherwise. An empty input is returned as it is. Full-width or other
        /// Unicode digits count as non-digits, because the test is a plain char range check.
        /// </summary>
        private static string DigitsOnly(string value)
        {
            foreach (char c in value)
                if (c < '0' || c > '9')
                    return "";
            return value;
        }

        /// <summary>
        /// Schedules the courses of unit yx for term xq, using only grid rows of unit yx. The steps
        /// depend on their order: the term row gives the date range, py_pk_temp is rebuilt for that
        /// range, and the course list is read once. Each course is then placed in its own
        /// transaction and finally summarised on its class row.
        /// </summary>
        private void pk(string yx,string xq,string gs)
		{
			int cg=0;
			string sql = "";
			string t=""	;
			// Rows[0] is read directly, so a term code with no py_tabterm row throws here, before
			// any table is changed.
			System.Data.DataSet ds_term =GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text, "select * from py_tabterm where termcode="+xq) ;
			System.Data.DataTable dt	    = ds_term.Tables[0];
			int weeks=(int)dt.Rows[0]["weeks"] ;
			// begindate and enddate bound the free-slot grid and every later date search.
			// begindate is also the base for the week numbers in the schedule text.
			DateTime begindate =(DateTime)dt.Rows[0]["begindate"] ;
			DateTime enddate =(DateTime)dt.Rows[0]["enddate"] ;
			// term is spliced into the course filter: term 1 accepts kkjj 1, term 2 accepts kkjj
			// 0, and kkjj 2 is accepted in either term.
			string term =dt.Rows[0]["term"].ToString() ;

			sql = "";
			// Only grid rows of unit yx in rooms belonging to yx are cleared, so grid rows left
			// for other units stay in py_pk_temp.
			sql += " delete py_pk_temp where yxsh='"+yx+"' and jsbh in (select jsbh from py_jsjbxx where yxsh='"+yx+"')              		" ;
			
			GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text, sql) ;
			//插入法定非教学日

			string jr="";
			// jr becomes a comma-led list of non-teaching days as yyyyMMdd, so two listed days
			// give ",d1,d2", where each d is an eight-digit date.
			System.Data.DataSet ds=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,"select rq from py_tabterm_jr where termcode="+xq) ;
			foreach (System.Data.DataRow dr in ds.Tables[0].Rows)
				jr+=","+System.DateTime.Parse(dr["rq"].ToString()).ToString("yyyyMMdd");
			// Every entry in jr follows a comma, so a listed day is found at index 1 or later and
			// an unlisted one gives -1. IndexOf<=0 therefore keeps exactly the days not in jr.
			// Saturdays and Sundays are dropped first, so py_pk_temp ends up holding weekdays
			// only.
			for (DateTime day= begindate ;day<=enddate;day=day.AddDays(1))
				if (day.DayOfWeek != DayOfWeek.Saturday && day.DayOfWeek != DayOfWeek.Sunday && jr.IndexOf(day.ToString("yyyyMMdd"))<=0)
				{
					sql="";
					// The two tables are listed without a join condition, so each pass inserts one
					// row per room of unit yx and per period in py_kcjc; 10 rooms and 12 periods
					// add 120 rows for each working day. bjid and rkjs start empty, and an empty
					// bjid is what later queries treat as a free slot. jcmc is prefixed by sjbz:
					// 上午 for 1, 下午 for 2, otherwise 晚上.
					sql +=" insert into py_pk_temp(bjid,rq,jcid,jcmc,jsbh,rkjs,yxsh,sortid,sjbz)                                                      " ;  
					sql +=" select '', '"+day.ToString("yyyy-MM-dd")+"',id,case when sjbz ='1' then '上午' when sjbz='2' then '下午' else '晚上' end +mc,    "  ;  
					sql +="   jslbh,'',yxsh,b.sortid,b.sjbz                                                                                            " ;
					sql +="  from py_jsjbxx  a,py_kcjc b                                                                                 " ;
					sql +="  where a.yxsh='"+yx+"'      "  ;    
		 			GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text, sql) ;
				 }
			// The course query is built only when gs holds a count, and gs becomes the TOP limit,
			// so at most gs courses are handled in one run.
			if (gs !="")
			{
				// The outer select keeps the first gs courses by rs, the number of due students,
				// so courses with more students are placed first and get the first pick of rooms
				// and periods.
				t +=" select top "+gs+"  kcbh,kcmc,kcywmc,yxsh,zy,kcjbm,kclbm,kcxf,kczxs,jsbh,jsml,kkfs,kkjj,jlcs,pybj,kcjj,kcyq,qxkc,jslxbm,ckwx,bz,sj,syzxs,skyy,kjdz,ssyjxk,cs,js,ksrq,skjsbh,field1,field2,rs  from (" ;
				// rs counts xj students whose category, major, grade and unit match a py_pyfa plan
				// row for the course. Their status must be '1' or null, and they must have no
				// py_cj row for the course. Their term index must equal kksj, with null on either
				// side read as '1'. The index is (months from rxrq to the term start + 7) / 6 in
				// integer division: 5 months gives 12/6 = 2, and 10 months gives 17/6 = 2.
				t +=" select  a.*,cs,js,ksrq,b.jsbh skjsbh,field1,field2,rs=(select count(*)  from xj,py_pyfa fa where xj.xsfl=fa.xsfl and xj.zydm=fa.zydm and xj.nj=fa.nd and xj.yxsh=fa.yxsh and fa.kcbh=a.kcbh and isnull((datediff(month,xj.rxrq,(select begindate from py_tabterm  where termcode like "+ xq +" ))+7)/6,'1')=isnull(fa.kksj,'1') and isnull(status,'1')='1'  and  xh not in (select xh from py_cj where kcbh=a.kcbh))  from py_kc a";
				// The py_rkjs join also requires the course's teacher jsbh to have a py_rkjs row,
				// compared after trailing spaces are trimmed.
				t +=" join py_kc_pksz b on a.kcbh=b.kcbh                                   "  ;
				t +="  join py_rkjs c on rtrim(a.jsbh)=rtrim(c.jsbh)                       "  ;
				t +=" where a.yxsh='"+yx+"' and pybj='1'                         "  ;
				t+="   and (a.kkjj=2 or a.kkjj=case when " + term + "=1 then 1 when " + term + "=2 then 0 end)  " ;
				// The remaining filters keep courses that have no class yet in py_kkbj for this
				// term and unit, have a py_kc_pksz start date inside the term, do not start with Z
				// or z, and name a teacher.
				t+="   and a.kcbh not in (select kcbh from py_kkbj where termcode='"+ xq +"' and yx='"+ yx +"') " ;
				t+=" and a.kcbh in (select kcbh from py_kc_pksz where ksrq between (select begindate from py_tabterm where termcode='" + xq + "') and (select enddate from py_tabterm where termcode='" + xq + "') and left(kcbh,1) not in ('Z','z'))" ;
				t+=" and isnull(a.jsbh,'')<>'' " ;
				t+=" ) a  order by rs desc "  ;
			}
			
			string cc="";
			// ds_kc is read once before any course is placed, so classes created during this run
			// do not change which courses are in the list.
			System.Data.DataSet ds_kc =GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,t) ;
			foreach (System.Data.DataRow dr_kc in ds_kc.Tables[0].Rows)
			{
				// ksrq is the earliest date searched for this course. It falls back to begindate
				// when the py_kc_pksz start date is null or cannot be parsed, because the parse
				// exception is swallowed.
				DateTime ksrq=begindate;
				try
				{
					ksrq =System.DateTime.Parse(dr_kc["ksrq"].ToString());
				}
				catch{}
				//更新教师排课表
				sql="";
				// This runs again before each course, so slots committed for earlier courses and
				// existing classes of unit yx are marked in the grid. A grid row that matches a
				// py_kkbj_sj row by room, date and period gets that class id as bjid and its main
				// teacher as rkjs, and from then on no longer counts as free.
				sql +=" update py_pk_temp set bjid=b.id,rkjs=b.zjjsbh                                                                 " ;  
				sql +=" from py_pk_temp a,py_kkbj b ,py_kkbj_sj c                                                                    " ;  
				sql +=" where a.jsbh=b.jsbh and b.id=c.bjid and b.yx='"+ yx +"'                                                           " ;  
				sql +="   and a.rq=c.rq and a.jcid=c.jcid                                                                            " ;  
				GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text, sql) ;
				System.Data.DataSet ds_cj =new System.Data.DataSet();
				int cj=0;
				sql=""	;			
				// Lists the students due for the course by the same rules as rs in the course
				// query. Only their count cj is used, as the room size needed.
				sql +="select * from xj,py_pyfa fa where xj.xsfl=fa.xsfl and xj.zydm=fa.zydm and xj.nj=fa.nd and xj.yxsh=fa.yxsh and fa.kcbh='"+dr_kc["kcbh"].ToString()+"' and isnull((datediff(month,xj.rxrq,(select begindate from py_tabterm  where termcode like "+ xq +" ))+7)/6,'1')=isnull(fa.kksj,'1') ";
				sql +="and xh not in (select xh from py_cj where kcbh='"+dr_kc["kcbh"].ToString()+"') and isnull(status,'1')='1'";
					
				ds_cj=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,sql);
				//平行班教师数量限制
				cj=ds_cj.Tables[0].Rows.Count;
				sql="";
				// cs is the number of slots already booked in each room for this term, summed over
				// the room's classes.
				sql +=" select *,cs=(select count(*) from py_kkbj a,py_kkbj_sj b where a.id=b.bjid and a.jsbh=py_jsjbxx.jslbh and a.termcode='"+xq+"') from py_jsjbxx ";
				// A room fixed in py_kc_pksz (skjsbh) is the only candidate, whatever its size.
				// Otherwise rooms of any unit with skrl of at least cj are tried, ordered by yxsh
				// descending, then fewest booked slots, then smallest skrl. With cj = 40, a room
				// with skrl 35 is never tried.
				if (dr_kc["skjsbh"].ToString() !="")
					sql +=" where jslbh='"+dr_kc["skjsbh"].ToString()+"'" ;
				else
				{
					sql +=" where  skrl>="+cj;
					sql+=" order by yxsh desc,cs,skrl  "  ;
				}
				System.Data.DataSet ds_rkjs=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,sql);
				// kczxs is the total number of periods the course needs, kcls is the number of
				// session days sought in the first week (it sizes xzrq), and rkls is the number of
				// periods booked on each session day. All three are cast directly, so null columns
				// throw here.
				int kczxs =(int) dr_kc["kczxs"] ;
				int kcls = (int) dr_kc["cs"] ;
				int rkls = (int) dr_kc["js"] ;

					// Each course gets its own connection and transaction, so all of one course's
					// bookings are committed together and do not touch other courses'
					// transactions.
					System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(GmisData.DbConfig.GetSetting());
					conn.Open();
					System.Data.SqlClient.SqlTransaction trans= conn.BeginTransaction() ;
				
					int kkbjid =0;
					// sksl counts lesson periods booked so far for this class. It restarts at 0
					// when the class moves to another room and that room's slots are booked.
					int sksl=0;
					// Rooms are tried in the order chosen above until one lets the course reach
					// kczxs periods; the loop breaks right after the commit attempt.
					foreach (System.Data.DataRow dr_rkjs in ds_rkjs.Tables[0].Rows)
					{
						sql="";
						// Counts free grid rows for this room from ksrq to enddate. Any period
						// that py_rkjs_pkct blocks for the course's teacher on that weekday is
						// left out, with DATEPART weekday compared to weekno. The join adds sl,
						// the number of such free rows with the same date, room and part of day.
						// Rows are ordered by date then period, so row 0 holds the first free
						// date.
						sql += " select a.*,b.sl from py_pk_temp a ";
						sql += " join (select bjid,rq,jsbh,rkjs,yxsh,sjbz,count(*) sl                                                " ;
						sql += "  from py_pk_temp bb                                                                                   " ;
						sql+="  where isnull(bjid,'')=''  and yxsh='"+yx+"' and rq between '" +ksrq.ToString("yyyy-MM-dd") + "' and '"+enddate.ToString("yyyy-MM-dd")+"' ";
						sql+="    and jsbh='"+dr_rkjs["jslbh"].ToString()+"'and  not exists (select jcid from py_rkjs_pkct dd where jsbh='"+dr_kc["jsbh"].ToString()+"' and bb.jcid=dd.jcid  and DATEPART(weekday,bb.rq)=dd.weekno )  ";
						sql += " group by bjid,rq,jsbh,rkjs,yxsh,sjbz) b on                                                          " ;
						sql += "  a.bjid=b.bjid and a.rq=b.rq and a.jsbh=b.jsbh and a.rkjs=b.rkjs and a.yxsh=b.yxsh and a.sjbz=b.sjbz" ;
						
						sql+="  where isnull(a.bjid,'')='' and a.yxsh='"+yx+"' and a.rq between '" +ksrq.ToString("yyyy-MM-dd") + "' and '"+enddate.ToString("yyyy-MM-dd")+"' ";
						sql+=" and not exists (select jcid from py_rkjs_pkct ddd where jsbh='"+dr_kc["jsbh"].ToString()+"' and a.jcid=ddd.jcid and DATEPART(weekday,a.rq)=ddd.weekno ) ";
						sql+="    and a.jsbh='"+dr_rkjs["jslbh"].ToString()+"'  order by a.rq,a.jcid ";

						
						System.Data.DataSet ds_kx=GmisData.SqlData.ExecuteDataset(trans,System.Data.CommandType.Text,sql);
						// A room is used only when its free rows exceed kczxs. With kczxs 32, a
						// room with 32 or fewer free periods is passed over and the next room is
						// tried.
						if (ds_kx.Tables[0].Rows.Count <= (int)dr_kc["kczxs"] )
						{
						}
						else
						{
							// The class row is created once. A later room re-points the class
							// to that room and drops the slots booked for the earlier room,
							// inside the same transaction.
							if (kkbjid !=0)
								GmisData.SqlData.ExecuteNonQuery(trans,System.Data.CommandType.Text,"delete py_kkbj_sj where bjid=@bjid",new System.Data.SqlClient.SqlParameter("@bjid",kkbjid));
							sksl=0;
							if (kkbjid !=0)
								GmisData.SqlData.ExecuteNonQuery(trans,System.Data.CommandType.Text,"update py_kkbj set jsbh='"+dr_rkjs["jslbh"].ToString()+"' where id="+kkbjid.ToString());					
							else
							{
								//开课班级生成
								LogicLayer.ClassOfferingLogic mykkbj =new LogicLayer.ClassOfferingLogic() ;
								// The new class row is written through the same transaction as its
								// slots. Its three capacity fields all take the room's skrl, xkrs
								// starts at "0", and kkfs is "1" here.
								LogicLayer.py_kkbjDetails myDetails= new LogicLayer.py_kkbjDetails();
								myDetails.termcode =xq ;
								myDetails.bjmc =dr_kc["kcmc"].ToString() ;
								myDetails.kcbh =dr_kc["kcbh"].ToString() ;
								myDetails.yx=yx;
								myDetails.kcmc =dr_kc["kcmc"].ToString() ;
								myDetails.kccs = "1";
								myDetails.kcxf  = dr_kc["kcxf"].ToString() ;
								myDetails.kczxs              =dr_kc["kczxs"].ToString() ;
								myDetails.zjjsbh             =dr_kc["jsbh"].ToString() ;
								myDetails.fjjs ="";
								myDetails.jsbh               =dr_rkjs["jslbh"].ToString()  ;
								myDetails.kkfs               ="1" ;
								myDetails.rnrs               =dr_rkjs["skrl"].ToString();
								myDetails.rnbxrs             =dr_rkjs["skrl"].ToString();
								myDetails.rnxxrs             =dr_rkjs["skrl"].ToString();
								myDetails.xkrs               ="0" ;
								myDetails.sksj                ="";
								myDetails.bz                 ="" ;
								// Add's returned id becomes kkbjid, the key for every py_kkbj_sj
								// row inserted below and for re-pointing the class if a later room
								// is taken.
								kkbjid =int.Parse(mykkbj.Add(myDetails,trans)) ;
							}
						
							// sjrq, the first free date for this room, opens a seven-day window.
							// The sessions found in that window form the weekly pattern that is
							// copied later, and bc walks through the window.
							DateTime sjrq =(DateTime)ds_kx.Tables[0].Rows[0]["rq"];
							DateTime bc =(DateTime)ds_kx.Tables[0].Rows[0]["rq"];
							// rs counts completed session days (0 to kcls) and is1 counts periods
							// booked on the current date (0 to rkls). xzrq[rs] holds the date of
							// each session; every entry starts at 1900-01-01, but only the first
							// rs entries are read later.
							int rs =0;
							int is1=0;
							DateTime[] xzrq=new DateTime[kcls];
							for (int j=0;j<kcls;j++)
								xzrq[j]=System.DateTime.Parse("1900-01-01");
							string [][] jcid=new string[kcls][];
							for (int j=0;j<kcls;j++)
								jcid[j]=new string[rkls];

							// Day pass: only periods with sjbz other than 3 are considered, one
							// date at a time, in sortid order.
							while (bc <sjrq.AddDays(7))
							{
								is1=0;
								sql="";
								sql += " select a.*,b.sl from py_pk_temp a ";
								sql += " join (select bjid,rq,jsbh,rkjs,yxsh,sjbz,count(*) sl                                                " ;
								sql += "  from py_pk_temp bb                                                                                   " ;
								// Unlike the range count above, sl here is the number of free
								// periods on date bc in the same part of the day.
								sql+="  where isnull(bjid,'')='' and sjbz<>3   and yxsh='"+yx+"' and rq='" +bc.ToString("yyyy-MM-dd") + "' ";
								sql+="    and jsbh='"+dr_rkjs["jslbh"].ToString()+"'and  not exists (select jcid from py_rkjs_pkct dd where jsbh='"+dr_kc["jsbh"].ToString()+"' and bb.jcid=dd.jcid and DATEPART(weekday,bb.rq)=dd.weekno )  ";
								sql += " group by bjid,rq,jsbh,rkjs,yxsh,sjbz) b on                                                          " ;
								sql += "  a.bjid=b.bjid and a.rq=b.rq and a.jsbh=b.jsbh and a.rkjs=b.rkjs and a.yxsh=b.yxsh and a.sjbz=b.sjbz" ;
								
								sql+="  where a.rq='" +bc.ToString("yyyy-MM-dd") + "' and  isnull(a.bjid,'')='' and a.yxsh='"+yx+"'";
								sql+=" and not exists (select jcid from py_rkjs_pkct ddd where jsbh='"+dr_kc["jsbh"].ToString()+"' and a.jcid=ddd.jcid and DATEPART(weekday,a.rq)=ddd.weekno ) ";
								sql+="    and a.jsbh='"+dr_rkjs["jslbh"].ToString()+"' order by sortid ";
								System.Data.DataSet ds2=GmisData.SqlData.ExecuteDataset(trans,System.Data.CommandType.Text,sql);
								foreach (System.Data.DataRow dr2 in ds2.Tables[0].Rows)
								{
									int sl =(int) dr2["sl"] ;
									// A period is skipped when its part of the day has fewer than
									// rkls free periods, when the date already has rkls periods,
									// or when all kcls sessions are placed. With rkls = 2 and a
									// morning that has only one free period, sl = 1 and that
									// period is not used.
									if (sl <rkls || rkls==is1 || rs==kcls)
									{
									}
									else
									{
										
										//学生冲证检测
										sql="";
										// Lists students who would be double-booked. These are
										// students already enrolled in a class at this date and
										// period, united with the students due for this course.
										// Each side lists a student once and UNION ALL keeps both
										// sides, so count > 1 means the same student appears on
										// both sides.
										sql+=" select a.xh,b.xm from (												";
										sql+=" select distinct xh  from py_kkbj_sj a      ";
										sql+=" join py_kkbj b on a.bjid=b.id              ";
										sql+=" join py_kkbj_xkjg c on a.bjid=c.bjid       ";
										sql+=" where a.rq='"+bc.ToString("yyyy-MM-dd")+"' and a.jcid = '"+dr2["jcid"].ToString()+"'  " ;
										sql+=" union all                                  ";
										sql+=" select distinct xh from xj,py_pyfa fa where xj.xsfl=fa.xsfl and xj.zydm=fa.zydm and xj.nj=fa.nd and xj.yxsh=fa.yxsh and fa.kcbh='"+dr_kc["kcbh"].ToString()+"' and isnull((datediff(month,xj.rxrq,(select begindate from py_tabterm  where termcode like "+ xq +" ))+7)/6,'1')=isnull(fa.kksj,'1') ";
										sql+=" and xh not in (select xh from py_cj where kcbh='"+dr_kc["kcbh"].ToString()+"') and isnull(status,'1')='1'";
										sql+=" ) a                                        ";
										sql+=" join xj b on a.xh=b.xh                     ";
										sql+=" group by a.xh,b.xm                         ";
										sql+=" having count(*)>1                          ";
										// One such student is enough to skip this period and try
										// the next one on the same date.
										System.Data.DataSet ds_cdxs=GmisData.SqlData.ExecuteDataset(trans,System.Data.CommandType.Text,sql);
										if (ds_cdxs.Tables[0].Rows.Count>0)
											continue;
										//老师冲证检测
										sql="";
										// Teacher check: any booked slot at this date and period
										// for a class whose main teacher zjjsbh is the course's
										// teacher blocks the period.
										sql+=" select a.bjid from py_kkbj_sj a ";
										sql+=" join py_kkbj b on a.bjid=b.id and b.zjjsbh='"+dr_kc["jsbh"]+"' ";
										sql+=" where a.rq='"+bc.ToString("yyyy-MM-dd")+"' and a.jcid = '"+dr2["jcid"].ToString()+"'  " ;
										System.Data.DataSet ds_cdjs=GmisData.SqlData.ExecuteDataset(trans,System.Data.CommandType.Text,sql);
										if (ds_cdjs.Tables[0].Rows.Count>0)
											continue;

										// The period is accepted: the date is stored for session
										// rs and the period is inserted into py_kkbj_sj within the
										// transaction. py_pk_temp itself is not updated during a
										// course; it is only refreshed before the next course.
										xzrq[rs]=bc;
										jcid[rs][is1]=dr2["jcid"].ToString();
										is1++;
										//考勤班级上课时间生成
										sksl++;
										sql="";
										sql +="insert into py_kkbj_sj(bjid,rq,jcid,jcmc) " ;
										sql +=" values('"+kkbjid.ToString()+"','"+bc.ToString("yyyy-MM-dd")+"','"+dr2["jcid"].ToString()+"','"+dr2["jcmc"].ToString()+"')" ;
										GmisData.SqlData.ExecuteNonQuery(trans,System.Data.CommandType.Text,sql);
										// Once rkls periods are booked, the date counts as one
										// session: rs rises and the scan of this date stops.
										if (rkls==is1)
										{
											rs=rs+1;						
											break;
										}	
									}
								}
								//第二排课循环
								if (rs==kcls)
									break;
								// After a date with at least one session placed, kcls 2 moves two
								// days ahead, so a Monday session leads to Wednesday. kcls 3 moves
								// one day ahead, and any other kcls ends the window. With no
								// session yet, the next day is tried.
								if (rs>0 && kcls==2)
									bc=bc.AddDays(2);
								else
									if (rs>0 && kcls==3)
										bc=bc.AddDays(1);
									else
										if (rs>0 )
											bc=sjrq.AddDays(7);
										else
											bc=bc.AddDays(1);
							}
							// Evening pass over the same window using only sjbz 3 periods, so
							// evening slots fill sessions the day pass left unplaced. It has no
							// break at rs == kcls, but its period test already rejects every
							// period in that case.
							bc=sjrq;
							while (bc <sjrq.AddDays(7))
							{
								is1=0;
								sql="";
								sql += " select a.*,b.sl from py_pk_temp a ";
								sql += " join (select bjid,rq,jsbh,rkjs,yxsh,sjbz,count(*) sl                                                " ;
								sql += "  from py_pk_temp bb                                                                                   " ;
								// Same free-period query as the day pass, restricted to sjbz = 3.
								sql+="  where isnull(bjid,'')='' and sjbz=3  and yxsh='"+yx+"' and rq='" +bc.ToString("yyyy-MM-dd") + "' ";
								sql+="    and jsbh='"+dr_rkjs["jslbh"].ToString()+"'and  not exists (select jcid from py_rkjs_pkct dd where jsbh='"+dr_kc["jsbh"].ToString()+"' and bb.jcid=dd.jcid and DATEPART(weekday,bb.rq)=dd.weekno )  ";
								sql += " group by bjid,rq,jsbh,rkjs,yxsh,sjbz) b on                                                          " ;
								sql += "  a.bjid=b.bjid and a.rq=b.rq and a.jsbh=b.jsbh and a.rkjs=b.rkjs and a.yxsh=b.yxsh and a.sjbz=b.sjbz" ;
								
								sql+="  where a.rq='" +bc.ToString("yyyy-MM-dd") + "' and  isnull(a.bjid,'')='' and a.yxsh='"+yx+"'";
								sql+=" and not exists (select jcid from py_rkjs_pkct ddd where jsbh='"+dr_kc["jsbh"].ToString()+"' and a.jcid=ddd.jcid and DATEPART(weekday,a.rq)=ddd.weekno ) ";
								sql+="    and a.jsbh='"+dr_rkjs["jslbh"].ToString()+"' order by sortid ";
								System.Data.DataSet ds2=GmisData.SqlData.ExecuteDataset(trans,System.Data.CommandType.Text,sql);
								foreach (System.Data.DataRow dr2 in ds2.Tables[0].Rows)
								{
									int sl =(int) dr2["sl"] ;
									if (sl <rkls || rkls==is1 || rs==kcls)
									{
									}
									else
									{
										
										//学生冲证检测
										sql="";
										sql+=" select a.xh,b.xm from (												";
										sql+=" select distinct xh  from py_kkbj_sj a      ";
										sql+=" join py_kkbj b on a.bjid=b.id              ";
										sql+=" join py_kkbj_xkjg c on a.bjid=c.bjid       ";
										sql+=" where a.rq='"+bc.ToString("yyyy-MM-dd")+"' and a.jcid = '"+dr2["jcid"].ToString()+"'  " ;
										sql+=" union all                                  ";
										sql+=" select distinct xh from xj,py_pyfa fa where xj.xsfl=fa.xsfl and xj.zydm=fa.zydm and xj.nj=fa.nd and xj.yxsh=fa.yxsh and fa.kcbh='"+dr_kc["kcbh"].ToString()+"' and isnull((datediff(month,xj.rxrq,(select begindate from py_tabterm  where termcode like "+ xq +" ))+7)/6,'1')=isnull(fa.kksj,'1') ";
										sql+=" and xh not in (select xh from py_cj where kcbh='"+dr_kc["kcbh"].ToString()+"') and isnull(status,'1')='1'";
										sql+=" ) a                                        ";
										sql+=" join xj b on a.xh=b.xh                     ";
										sql+=" group by a.xh,b.xm                         ";
										sql+=" having count(*)>1                          ";
										System.Data.DataSet ds_cdxs=GmisData.SqlData.ExecuteDataset(trans,System.Data.CommandType.Text,sql);
										if (ds_cdxs.Tables[0].Rows.Count>0)
											continue;
										//老师冲证检测
										sql="";
										sql+=" select a.bjid from py_kkbj_sj a ";
										sql+=" join py_kkbj b on a.bjid=b.id and b.zjjsbh='"+dr_kc["jsbh"]+"' ";
										sql+=" where a.rq='"+bc.ToString("yyyy-MM-dd")+"' and a.jcid = '"+dr2["jcid"].ToString()+"'  " ;
										System.Data.DataSet ds_cdjs=GmisData.SqlData.ExecuteDataset(trans,System.Data.CommandType.Text,sql);
										if (ds_cdjs.Tables[0].Rows.Count>0)
											continue;

										xzrq[rs]=bc;
										jcid[rs][is1]=dr2["jcid"].ToString();
										is1++;
										//考勤班级上课时间生成
										sksl++;
										sql="";
										sql +="insert into py_kkbj_sj(bjid,rq,jcid,jcmc) " ;
										sql +=" values('"+kkbjid.ToString()+"','"+bc.ToString("yyyy-MM-dd")+"','"+dr2["jcid"].ToString()+"','"+dr2["jcmc"].ToString()+"')" ;
										GmisData.SqlData.ExecuteNonQuery(trans,System.Data.CommandType.Text,sql);
										if (rkls==is1)
										{
											rs=rs+1;						
											break;
										}	
									}
								}
								// When the day pass already placed sessions, rs > 0 from the first
								// date, so this pass steps by the kcls rules from the start.
								if (rs>0 && kcls==2)
									bc=bc.AddDays(2);
								else
									if (rs>0 && kcls==3)
										bc=bc.AddDays(1);
									else
										if (rs>0 )
											bc=sjrq.AddDays(7);
										else
											bc=bc.AddDays(1);
							}

							//循环最后一周可用时间，有多少安排多少
							bc=sjrq.AddDays(7);
							// Copy phase: each date from sjrq+7 up to but not including enddate
							// gets a copy of the session held on the same weekday in the window,
							// until sksl reaches kczxs. With kczxs 32, rkls 2 and kcls 2 the
							// window books 4 periods, so 14 copies finish the course. Weekends
							// never match, because window dates come from the weekday-only grid.
							while (bc< enddate && sksl<kczxs)
							{
								// With nothing booked in the window there is no pattern to copy.
								// sksl stays 0, the success test fails, and the next room is
								// tried.
								if (sksl==0)
									break;
								// Non-teaching days are skipped with the same comma-led lookup
								// used when the grid was built.
								if (jr.IndexOf(bc.ToString("yyyyMMdd"))>0)
									bc=bc.AddDays(1);
								else
								{
									is1=0;
									bool tshrq=false;
									// rq is read only when a window session with the same weekday
									// is found, and then it holds that session's date.
									DateTime rq=DateTime.Now;
									for (int j=0;j<rs;j++)
										if (bc.DayOfWeek.Equals(xzrq[j].DayOfWeek))
										{
											tshrq=true;
											rq=xzrq[j];
											break;
										}
									if (!tshrq)
										bc=bc.AddDays(1);
									else
									{

										sql="";
										// The date is skipped when the room or the course's teacher
										// already has a class at any of the periods to be copied.
										sql +=" select s.jcid from py_kkbj_sj s where s.bjid=@bjid and s.rq=@rq" ;
										sql +=" and exists (select x.bjid from py_kkbj_sj x join py_kkbj y on x.bjid=y.id where x.rq=@rqcopy and x.jcid=s.jcid and (y.jsbh=@jslbh or y.zjjsbh=@jsbh))" ;
										System.Data.DataSet ds_ct=GmisData.SqlData.ExecuteDataset(trans,System.Data.CommandType.Text,sql,new System.Data.SqlClient.SqlParameter("@bjid",kkbjid),new System.Data.SqlClient.SqlParameter("@rq",rq.ToString("yyyy-MM-dd")),new System.Data.SqlClient.SqlParameter("@rqcopy",bc.ToString("yyyy-MM-dd")),new System.Data.SqlClient.SqlParameter("@jslbh",dr_rkjs["jslbh"].ToString()),new System.Data.SqlClient.SqlParameter("@jsbh",dr_kc["jsbh"].ToString()));
										// A clash leaves this date out and moves on to the next
										// day. Copied dates are checked only for room and teacher
										// clashes, not for student clashes.
										if (ds_ct.Tables[0].Rows.Count>0)
										{
											bc=bc.AddDays(1);
											continue;
										}
										sql="";
										sql +="insert into py_kkbj_sj(bjid,rq,jcid,jcmc) " ;
										// Copies every period booked on the matching window date
										// to bc. The rows are read through the transaction, so the
										// window's uncommitted inserts are visible.
										sql +=" select bjid,'"+bc.ToString("yyyy-MM-dd")+"',jcid,jcmc from py_kkbj_sj where bjid="+kkbjid.ToString()+" and rq = '"+rq.ToString("yyyy-MM-dd")+"'" ;
										GmisData.SqlData.ExecuteNonQuery(trans,System.Data.CommandType.Text,sql);
										// Each copy adds rkls, so sksl can pass kczxs: with kczxs
										// 31 and rkls 2, the last copy takes it from 30 to 32.
										sksl=sksl+rkls;
										bc=bc.AddDays(1);
									}
									
								}
							}
							// On success the due students are enrolled with lb '0' and the current
							// server time, and the transaction commits. A failed commit is rolled
							// back and its message shown on the page, and the connection is closed
							// in both cases.
							if (sksl>=kczxs)
							{
								
								sql="";
								sql+="insert into py_kkbj_xkjg(xh,bjid,lb,xksj) ";
								sql+="select xh,'"+kkbjid.ToString()+"','0',getdate() ";
								sql+="from xj,py_pyfa fa where xj.xsfl=fa.xsfl and xj.zydm=fa.zydm and xj.nj=fa.nd and xj.yxsh=fa.yxsh and fa.kcbh='"+dr_kc["kcbh"].ToString()+"' and isnull((datediff(month,xj.rxrq,(select begindate from py_tabterm  where termcode like "+ xq +" ))+7)/6,'1')=isnull(fa.kksj,'1') ";
								sql+="and xh not in (select xh from py_cj where kcbh='"+dr_kc["kcbh"].ToString()+"') and isnull(status,'1')='1'" ;
								GmisData.SqlData.ExecuteNonQuery(trans,System.Data.CommandType.Text,sql);
								try
								{
									
									trans.Commit();
								    cg ++;
								}
								catch(Exception v) 
								{
									trans.Rollback();
									PageCtrl.ShowMessage(this,v.Message);
								}
		
								finally 
								{
									conn.Close();
								}
		
								// This also runs after a failed commit, so no further room is
								// tried for that course.
								break;

							}
							
						}
					}
					// Reached when no room got the course to kczxs. Closing a SqlConnection with
					// an open transaction rolls that transaction back, so that course's class row
					// and slots are not kept.
					if (conn.State!=System.Data.ConnectionState.Closed)
						conn.Close();
						
					//更新计划上课时间
					ds=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,"select * from py_kkbj where id='"+kkbjid.ToString()+"'");
					foreach (System.Data.DataRow dr in ds.Tables[0].Rows)
					{
						string rqbz ="";
						string rqbz1 ="";
						string week="";
						string sksj="";
						// Columns 0 and 3 are the week numbers of the first and last slot, with
						// begindate's week as week 1. datediff(week) counts Sunday boundaries, so
						// a slot in the week after next gets 2 + 1 = 3.
						sql="select  datediff(week,'"+begindate.ToString()+"',min(rq))+1,min(rq),max(rq), datediff(week,'"+begindate.ToString()+"',max(rq))+1  from py_kkbj_sj where bjid="+dr["id"].ToString() ;
						System.Data.DataSet ds1=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,sql);
						// The text reads 第a周至第b周, where a and b are those two week numbers.
						week="第"+ds1.Tables[0].Rows[0][0].ToString()+"周至第"+ds1.Tables[0].Rows[0][3].ToString()+"周 ";
						// Distinct weekday and period pairs are listed in weekday order; column 2
						// holds the period name jcmc.
						sql="  select distinct datepart(weekday,rq),jcid,jcmc   from py_kkbj_sj where bjid='"+kkbjid.ToString()+"' order by datepart(weekday,rq)" ;
						ds1=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,sql);
						foreach (System.Data.DataRow dr1 in ds1.Tables[0].Rows)
						{
							// A weekday name followed by '-' is appended only when it differs from
							// the previous one. Rows (2, P1), (2, P2), (4, P3) give
							// name2-P1,P2,name4-P3, with the names coming from
							// PageCtrl.GetWeekName1.
							if (rqbz != PageCtrl.GetWeekName1((int)dr1[0])+'-')
							{
								rqbz = PageCtrl.GetWeekName1((int)dr1[0])+'-' ;
								rqbz1 +=rqbz;
							}
							rqbz1 +=dr1[2].ToString()+",";
						}
						if (rqbz1 !="")
						{
							// Substring drops the trailing comma. The class row is then reloaded,
							// given the schedule text and its enrolment count from py_kkbj_xkjg,
							// and saved.
							sksj = week + rqbz1.Substring(0,rqbz1.Length-1) ;
							LogicLayer.py_kkbjDetails mypky =new LogicLayer.ClassOfferingLogic().GetDetails(dr["id"].ToString()) ;
							mypky.sksj =sksj;
							mypky.xkrs = GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),CommandType.Text,"select count(*) from py_kkbj_xkjg where bjid='"+kkbjid.ToString()+"' ").ToString();
							new LogicLayer.ClassOfferingLogic().Update(mypky) ;
						}
					}
					// The note is added for every course in the list, whether or not a room was
					// committed for it.
					cc=cc+dr_kc["kcbh"].ToString()+dr_kc["kcmc"].ToString()+"自动完成!";
			}
			// Redirect with endResponse true ends the request here and passes all the notes as cc.
			Response.Redirect("QueryEchoPage.aspx?cc="+cc ,true)	;
		}

		/// <summary>
		/// Schedules courses of every unit for term xq with the same steps as pk. It clears and
		/// rebuilds the whole grid for all rooms, chooses courses and students from py_pyjh plan
		/// rows, tries the largest rooms first, and searches free periods without a unit filter.
		/// </summary>
		private void pkall(string xq,string gs)
		{
			int cg=0;
			string sql = "";
			string t=""	;
			System.Data.DataSet ds_term =GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text, "select * from py_tabterm where termcode="+xq) ;
			System.Data.DataTable dt	    = ds_term.Tables[0];
			int weeks=(int)dt.Rows[0]["weeks"] ;
			DateTime begindate =(DateTime)dt.Rows[0]["begindate"] ;
			DateTime enddate =(DateTime)dt.Rows[0]["enddate"] ;
			string term =dt.Rows[0]["term"].ToString() ;

			sql = "";
			// The whole grid is cleared, including rows left by single-unit runs.
			sql += " delete py_pk_temp " ;
			
			GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text, sql) ;
			//插入法定非教学日

			string jr="";
			System.Data.DataSet ds=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,"select rq from py_tabterm_jr where termcode="+xq) ;
			foreach (System.Data.DataRow dr in ds.Tables[0].Rows)
				jr+=","+System.DateTime.Parse(dr["rq"].ToString()).ToString("yyyyMMdd");
			for (DateTime day= begindate ;day<=enddate;day=day.AddDays(1))
				if (day.DayOfWeek != DayOfWeek.Saturday && day.DayOfWeek != DayOfWeek.Sunday && jr.IndexOf(day.ToString("yyyyMMdd"))<=0)
				{
					sql="";
					sql +=" insert into py_pk_temp(bjid,rq,jcid,jcmc,jsbh,rkjs,yxsh,sortid,sjbz)                                                      " ;  
					sql +=" select '', '"+day.ToString("yyyy-MM-dd")+"',id,case when sjbz ='1' then '上午' when sjbz='2' then '下午' else '晚上' end +mc,    "  ;  
					sql +="   jslbh,'',yxsh,b.sortid,b.sjbz                                                                                            " ;
					// No unit filter here, so every room gets a row per period for each working
					// day.
					sql +="  from py_jsjbxx  a,py_kcjc b                                                                                 " ;
	    
		 			GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text, sql) ;
				}


			if (gs !="")
			{
				t +=" select top "+gs+"  kcbh,kcmc,kcywmc,yxsh,zy,kcjbm,kclbm,kcxf,kczxs,jsbh,jsml,kkfs,kkjj,jlcs,pybj,kcjj,kcyq,qxkc,jslxbm,ckwx,bz,sj,syzxs,skyy,kjdz,ssyjxk,cs,js,ksrq,skjsbh,field1,field2,rs  from (" ;
				// rs counts py_pyjh rows for the course whose xxxq equals the student's term
				// index, (months from rxrq to term start + 7) / 6, for students present in xj. A
				// student and course pair with a py_cj row is left out, matched on the xh+kcbh
				// string.
				t +=" select  a.*,cs,js,ksrq,b.jsbh skjsbh,field1,field2,rs=(select count(*)  from py_pyjh where kcbh=a.kcbh  and xxxq=((select isnull((datediff(month,(select rxrq from xj where xh=py_pyjh.xh),(select begindate from py_tabterm  where termcode like "+ xq +" ))+7)/6,'1'))  )  and  xh+kcbh not in (select xh+kcbh from py_cj where xh=py_pyjh.xh and kcbh=a.kcbh) and  xh in (select xh from xj))  from py_kc a";
				t +=" join py_kc_pksz b on a.kcbh=b.kcbh                                   "  ;
				t +="  join py_rkjs c on rtrim(a.jsbh)=rtrim(c.jsbh)                       "  ;
				t +=" where a.pybj='1'                         "  ;
				t+="   and (a.kkjj=2 or a.kkjj=case when " + term + "=1 then 1 when " + term + "=2 then 0 end)  " ;
				// Courses that already have a class this term in any unit are skipped.
				t+="   and a.kcbh not in (select kcbh from py_kkbj where termcode='"+ xq +"' ) " ;
				t+=" and a.kcbh in (select kcbh from py_kc_pksz where ksrq between (select begindate from py_tabterm where termcode='" + xq + "') and (select enddate from py_tabterm where termcode='" + xq + "') and left(kcbh,1) not in ('Z','z'))" ;
				t+=" and isnull(a.jsbh,'')<>'' " ;
				// where rs>0 drops courses with no students due before TOP picks the first gs.
				t+=" ) a  where rs>0 order by rs desc "  ;
			}
			
			string cc="";
			System.Data.DataSet ds_kc =GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,t) ;
			foreach (System.Data.DataRow dr_kc in ds_kc.Tables[0].Rows)
			{
				DateTime ksrq=begindate;
				try
				{
					// The course's start date is used only when it lies after the current time; a
					// past or unparsable date leaves the search starting at begindate.
					if (System.DateTime.Parse(dr_kc["ksrq"].ToString()) >System.DateTime.Now)
						ksrq =System.DateTime.Parse(dr_kc["ksrq"].ToString());
				}
				catch{}
				//更新教师排课表
				sql="";
				sql +=" update py_pk_temp set bjid=b.id,rkjs=b.zjjsbh                                                                 " ;  
				sql +=" from py_pk_temp a,py_kkbj b ,py_kkbj_sj c                                                                    " ;  
				sql +=" where a.jsbh=b.jsbh and b.id=c.bjid                                                            " ;  
				sql +="   and a.rq=c.rq and a.jcid=c.jcid                                                                            " ;  
				// Marks booked grid rows from classes of all units, not of one unit.
				GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text, sql) ;
				System.Data.DataSet ds_cj =new System.Data.DataSet();
				int cj=0;
				sql=""	;			
				// Here the due students are py_pyjh rows whose xxxq equals the student's current
				// dqxq in xj, which is a different rule from the rs count above.
				sql +=" select a.* from py_pyjh a ";
				sql +=" join xj b on a.xh=b.xh and a.xxxq=b.dqxq ";
				sql +=" where kcbh='"+dr_kc["kcbh"].ToString()+"' ";
					
				ds_cj=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,sql);
				//平行班教师数量限制
				cj=ds_cj.Tables[0].Rows.Count;
				sql="";
				sql +=" select * from py_jsjbxx ";
				if (dr_kc["skjsbh"].ToString() !="")
					sql +=" where jslbh='"+dr_kc["skjsbh"].ToString()+"'" ;
				else
				{
					sql +=" where  skrl>="+cj;
					// Without a fixed room, rooms large enough for cj are tried by yxsh
					// descending, then from largest skrl down; booked-slot counts play no part.
					sql+=" order by yxsh desc,skrl desc  "  ;
				}
				System.Data.DataSet ds_rkjs=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,sql);
				int kczxs =(int) dr_kc["kczxs"] ;
				int kcls = (int) dr_kc["cs"] ;
				int rkls = (int) dr_kc["js"] ;

					System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(GmisData.DbConfig.GetSetting());
					conn.Open();
					System.Data.SqlClient.SqlTransaction trans= conn.BeginTransaction() ;
				
					int kkbjid =0;
					// sksl counts the periods booked for the class in the current room and is
					// reset when another room is taken.
					int sksl=0;
					foreach (System.Data.DataRow dr_rkjs in ds_rkjs.Tables[0].Rows)
					{
						sql="";
						sql += " select a.*,b.sl from py_pk_temp a ";
						sql += " join (select bjid,rq,jsbh,rkjs,yxsh,sjbz,count(*) sl                                                " ;
						sql += "  from py_pk_temp bb                                                                                   " ;
						// Same free-period count as in pk, taken over every unit's grid rows for
						// the room.
						sql+="  where isnull(bjid,'')=''  and rq between '" +ksrq.ToString("yyyy-MM-dd") + "' and '"+enddate.ToString("yyyy-MM-dd")+"' ";
						sql+="    and jsbh='"+dr_rkjs["jslbh"].ToString()+"'and  not exists (select jcid from py_rkjs_pkct dd where jsbh='"+dr_kc["jsbh"].ToString()+"' and bb.jcid=dd.jcid  and DATEPART(weekday,bb.rq)=dd.weekno )  ";
						sql += " group by bjid,rq,jsbh,rkjs,yxsh,sjbz) b on                                                          " ;
						sql += "  a.bjid=b.bjid and a.rq=b.rq and a.jsbh=b.jsbh and a.rkjs=b.rkjs and a.yxsh=b.yxsh and a.sjbz=b.sjbz" ;
						
						sql+="  where isnull(a.bjid,'')='' and a.rq between '" +ksrq.ToString("yyyy-MM-dd") + "' and '"+enddate.ToString("yyyy-MM-dd")+"' ";
						sql+=" and not exists (select jcid from py_rkjs_pkct ddd where jsbh='"+dr_kc["jsbh"].ToString()+"' and a.jcid=ddd.jcid and DATEPART(weekday,a.rq)=ddd.weekno ) ";
						sql+="    and a.jsbh='"+dr_rkjs["jslbh"].ToString()+"'  order by a.rq,a.jcid ";

						
						System.Data.DataSet ds_kx=GmisData.SqlData.ExecuteDataset(trans,System.Data.CommandType.Text,sql);
						if (ds_kx.Tables[0].Rows.Count <= (int)dr_kc["kczxs"] )
						{
						}
						else
						{
							// A later room drops the slots booked for the earlier room.
							if (kkbjid !=0)
								GmisData.SqlData.ExecuteNonQuery(trans,System.Data.CommandType.Text,"delete py_kkbj_sj where bjid=@bjid",new System.Data.SqlClient.SqlParameter("@bjid",kkbjid));
							sksl=0;
							if (kkbjid !=0)
								GmisData.SqlData.ExecuteNonQuery(trans,System.Data.CommandType.Text,"update py_kkbj set jsbh='"+dr_rkjs["jslbh"].ToString()+"' where id="+kkbjid.ToString());					
							else
							{
								//开课班级生成
								LogicLayer.ClassOfferingLogic mykkbj =new LogicLayer.ClassOfferingLogic() ;
								LogicLayer.py_kkbjDetails myDetails= new LogicLayer.py_kkbjDetails();
								myDetails.termcode =xq ;
								myDetails.bjmc =dr_kc["kcmc"].ToString() ;
								myDetails.kcbh =dr_kc["kcbh"].ToString() ;
								// The class takes its unit from the course's yxsh, and kkfs is "0"
								// here rather than "1".
								myDetails.yx=dr_kc["yxsh"].ToString() ;
								myDetails.kcmc =dr_kc["kcmc"].ToString() ;
								myDetails.kccs = "1";
								myDetails.kcxf  = dr_kc["kcxf"].ToString() ;
								myDetails.kczxs              =dr_kc["kczxs"].ToString() ;
								myDetails.zjjsbh             =dr_kc["jsbh"].ToString() ;
								myDetails.fjjs ="";
								myDetails.jsbh               =dr_rkjs["jslbh"].ToString()  ;
								myDetails.kkfs               ="0" ;
								myDetails.rnrs               =dr_rkjs["skrl"].ToString();
								myDetails.rnbxrs             =dr_rkjs["skrl"].ToString();
								myDetails.rnxxrs             =dr_rkjs["skrl"].ToString();
								myDetails.xkrs               ="0" ;
								myDetails.sksj                ="";
								myDetails.bz                 ="" ;
								kkbjid =int.Parse(mykkbj.Add(myDetails,trans)) ;
							}
						
							DateTime sjrq =(DateTime)ds_kx.Tables[0].Rows[0]["rq"];
							DateTime bc =(DateTime)ds_kx.Tables[0].Rows[0]["rq"];
							int rs =0;
							int is1=0;
							DateTime[] xzrq=new DateTime[kcls];
							for (int j=0;j<kcls;j++)
								xzrq[j]=System.DateTime.Parse("1900-01-01");
							string [][] jcid=new string[kcls][];
							for (int j=0;j<kcls;j++)
								jcid[j]=new string[rkls];

							while (bc <sjrq.AddDays(7))
							{
								is1=0;
								sql="";
								sql += " select a.*,b.sl from py_pk_temp a ";
								sql += " join (select bjid,rq,jsbh,rkjs,yxsh,sjbz,count(*) sl                                                " ;
								sql += "  from py_pk_temp bb                                                                                   " ;
								// The grouping that yields sl covers every date from ksrq to
								// enddate, while the outer filter keeps only date bc. sl is still
								// counted per date because rq is a group key.
								sql+="  where isnull(bjid,'')='' and sjbz<>3   and rq between '" +ksrq.ToString("yyyy-MM-dd") + "' and '"+enddate.ToString("yyyy-MM-dd")+"' ";
								sql+="    and jsbh='"+dr_rkjs["jslbh"].ToString()+"'and  not exists (select jcid from py_rkjs_pkct dd where jsbh='"+dr_kc["jsbh"].ToString()+"' and bb.jcid=dd.jcid  and DATEPART(weekday,bb.rq)=dd.weekno )  ";
								sql += " group by bjid,rq,jsbh,rkjs,yxsh,sjbz) b on                                                          " ;
								sql += "  a.bjid=b.bjid and a.rq=b.rq and a.jsbh=b.jsbh and a.rkjs=b.rkjs and a.yxsh=b.yxsh and a.sjbz=b.sjbz" ;
								
								sql+="  where a.rq='" +bc.ToString("yyyy-MM-dd") + "' and  isnull(a.bjid,'')='' ";
								sql+=" and not exists (select jcid from py_rkjs_pkct ddd where jsbh='"+dr_kc["jsbh"].ToString()+"' and a.jcid=ddd.jcid and DATEPART(weekday,a.rq)=ddd.weekno ) ";
								// No ORDER BY here, so the periods on a date are tried in the
								// order the server returns them.
								sql+="    and a.jsbh='"+dr_rkjs["jslbh"].ToString()+"' ";
								System.Data.DataSet ds2=GmisData.SqlData.ExecuteDataset(trans,System.Data.CommandType.Text,sql);
								foreach (System.Data.DataRow dr2 in ds2.Tables[0].Rows)
								{
									int sl =(int) dr2["sl"] ;
									if (sl <rkls || rkls==is1 || rs==kcls)
									{
									}
									else
									{
										
										//学生冲证检测
										sql="";
										sql+=" select a.xh,b.xm from (												";
										sql+=" select distinct xh  from py_kkbj_sj a      ";
										sql+=" join py_kkbj b on a.bjid=b.id              ";
										sql+=" join py_kkbj_xkjg c on a.bjid=c.bjid       ";
										sql+=" where a.rq='"+bc.ToString("yyyy-MM-dd")+"' and a.jcid = '"+dr2["jcid"].ToString()+"'  " ;
										sql+=" union all                                  ";
										// The second side lists due students by current dqxq, the
										// same rule used for cj.
										sql+=" select distinct a.xh from py_pyjh a        ";
										sql += " join xj b on a.xh=b.xh and a.xxxq=b.dqxq ";
										sql+=" where kcbh='"+dr_kc["kcbh"].ToString()+"' ";
										sql+=" ) a                                        ";
										sql+=" join xj b on a.xh=b.xh                     ";
										sql+=" group by a.xh,b.xm                         ";
										sql+=" having count(*)>1                          ";
										System.Data.DataSet ds_cdxs=GmisData.SqlData.ExecuteDataset(trans,System.Data.CommandType.Text,sql);
										if (ds_cdxs.Tables[0].Rows.Count>0)
											continue;
										//老师冲证检测
										sql="";
										sql+=" select a.bjid from py_kkbj_sj a ";
										sql+=" join py_kkbj b on a.bjid=b.id and b.zjjsbh='"+dr_kc["jsbh"]+"' ";
										sql+=" where a.rq='"+bc.ToString("yyyy-MM-dd")+"' and a.jcid = '"+dr2["jcid"].ToString()+"'  " ;
										System.Data.DataSet ds_cdjs=GmisData.SqlData.ExecuteDataset(trans,System.Data.CommandType.Text,sql);
										if (ds_cdjs.Tables[0].Rows.Count>0)
											continue;

										xzrq[rs]=bc;
										jcid[rs][is1]=dr2["jcid"].ToString();
										is1++;
										//考勤班级上课时间生成
										sksl++;
										sql="";
										sql +="insert into py_kkbj_sj(bjid,rq,jcid,jcmc) " ;
										sql +=" values('"+kkbjid.ToString()+"','"+bc.ToString("yyyy-MM-dd")+"','"+dr2["jcid"].ToString()+"','"+dr2["jcmc"].ToString()+"')" ;
										GmisData.SqlData.ExecuteNonQuery(trans,System.Data.CommandType.Text,sql);
										if (rkls==is1)
										{
											rs=rs+1;						
											break;
										}	
									}
								}
								if (rs>0 && kcls==2)
									bc=bc.AddDays(2);
								else
									if (rs>0 && kcls==3)
										bc=bc.AddDays(1);
									else
										if (rs>0 )
											bc=sjrq.AddDays(7);
										else
											bc=bc.AddDays(1);
							}
							// Evening pass over the same window, with the same stepping rules as
							// the day pass.
							bc=sjrq;
							while (bc <sjrq.AddDays(7))
							{
								is1=0;
								sql="";
								sql += " select a.*,b.sl from py_pk_temp a ";
								sql += " join (select bjid,rq,jsbh,rkjs,yxsh,sjbz,count(*) sl                                                " ;
								sql += "  from py_pk_temp bb                                                                                   " ;
								sql+="  where isnull(bjid,'')='' and sjbz=3   and rq between '" +ksrq.ToString("yyyy-MM-dd") + "' and '"+enddate.ToString("yyyy-MM-dd")+"' ";
								sql+="    and jsbh='"+dr_rkjs["jslbh"].ToString()+"'and  not exists (select jcid from py_rkjs_pkct dd where jsbh='"+dr_kc["jsbh"].ToString()+"' and bb.jcid=dd.jcid  and DATEPART(weekday,bb.rq)=dd.weekno )  ";
								sql += " group by bjid,rq,jsbh,rkjs,yxsh,sjbz) b on                                                          " ;
								sql += "  a.bjid=b.bjid and a.rq=b.rq and a.jsbh=b.jsbh and a.rkjs=b.rkjs and a.yxsh=b.yxsh and a.sjbz=b.sjbz" ;
								
								sql+="  where a.rq='" +bc.ToString("yyyy-MM-dd") + "' and  isnull(a.bjid,'')='' ";
								sql+=" and not exists (select jcid from py_rkjs_pkct ddd where jsbh='"+dr_kc["jsbh"].ToString()+"' and a.jcid=ddd.jcid and DATEPART(weekday,a.rq)=ddd.weekno ) ";
								sql+="    and a.jsbh='"+dr_rkjs["jslbh"].ToString()+"' ";
								System.Data.DataSet ds2=GmisData.SqlData.ExecuteDataset(trans,System.Data.CommandType.Text,sql);
								foreach (System.Data.DataRow dr2 in ds2.Tables[0].Rows)
								{
									int sl =(int) dr2["sl"] ;
									if (sl <rkls || rkls==is1 || rs==kcls)
									{
									}
									else
									{
										
										//学生冲证检测
										sql="";
										sql+=" select a.xh,b.xm from (												";
										sql+=" select distinct xh  from py_kkbj_sj a      ";
										sql+=" join py_kkbj b on a.bjid=b.id              ";
										sql+=" join py_kkbj_xkjg c on a.bjid=c.bjid       ";
										sql+=" where a.rq='"+bc.ToString("yyyy-MM-dd")+"' and a.jcid = '"+dr2["jcid"].ToString()+"'  " ;
										sql+=" union all                                  ";
										sql+=" select distinct a.xh from py_pyjh a        ";
										sql += " join xj b on a.xh=b.xh and a.xxxq=b.dqxq ";
										sql+=" where kcbh='"+dr_kc["kcbh"].ToString()+"' ";
										sql+=" ) a                                        ";
										sql+=" join xj b on a.xh=b.xh                     ";
										sql+=" group by a.xh,b.xm                         ";
										sql+=" having count(*)>1                          ";
										System.Data.DataSet ds_cdxs=GmisData.SqlData.ExecuteDataset(trans,System.Data.CommandType.Text,sql);
										if (ds_cdxs.Tables[0].Rows.Count>0)
											continue;
										//老师冲证检测
										sql="";
										sql+=" select a.bjid from py_kkbj_sj a ";
										sql+=" join py_kkbj b on a.bjid=b.id and b.zjjsbh='"+dr_kc["jsbh"]+"' ";
										sql+=" where a.rq='"+bc.ToString("yyyy-MM-dd")+"' and a.jcid = '"+dr2["jcid"].ToString()+"'  " ;
										System.Data.DataSet ds_cdjs=GmisData.SqlData.ExecuteDataset(trans,System.Data.CommandType.Text,sql);
										if (ds_cdjs.Tables[0].Rows.Count>0)
											continue;

										xzrq[rs]=bc;
										jcid[rs][is1]=dr2["jcid"].ToString();
										is1++;
										//考勤班级上课时间生成
										sksl++;
										sql="";
										sql +="insert into py_kkbj_sj(bjid,rq,jcid,jcmc) " ;
										sql +=" values('"+kkbjid.ToString()+"','"+bc.ToString("yyyy-MM-dd")+"','"+dr2["jcid"].ToString()+"','"+dr2["jcmc"].ToString()+"')" ;
										GmisData.SqlData.ExecuteNonQuery(trans,System.Data.CommandType.Text,sql);
										if (rkls==is1)
										{
											rs=rs+1;						
											break;
										}	
									}
								}
								if (rs>0 && kcls==2)
									bc=bc.AddDays(2);
								else
									if (rs>0 && kcls==3)
										bc=bc.AddDays(1);
									else
										if (rs>0 )
											bc=sjrq.AddDays(7);
										else
											bc=bc.AddDays(1);
							}

							//循环最后一周可用时间，有多少安排多少
							while (bc< enddate && sksl<kczxs)
							{
								// bc is not reset before this copy loop, so copying starts where
								// the evening pass stopped: sjrq+7 or later, such as sjrq+8 after
								// a kcls 2 step from sjrq+6. With nothing booked in the window,
								// the room is abandoned.
								if (sksl==0)
									break;
								if (jr.IndexOf(bc.ToString("yyyyMMdd"))>0)
									bc=bc.AddDays(1);
								else
								{
									is1=0;
									bool tshrq=false;
									DateTime rq=DateTime.Now;
									for (int j=0;j<rs;j++)
										if (bc.DayOfWeek.Equals(xzrq[j].DayOfWeek))
										{
											tshrq=true;
											rq=xzrq[j];
											break;
										}
									if (!tshrq)
										bc=bc.AddDays(1);
									else
									{

										sql="";
										// The date is skipped when the room or the course's teacher
										// already has a class at any of the periods to be copied.
										sql +=" select s.jcid from py_kkbj_sj s where s.bjid=@bjid and s.rq=@rq" ;
										sql +=" and exists (select x.bjid from py_kkbj_sj x join py_kkbj y on x.bjid=y.id where x.rq=@rqcopy and x.jcid=s.jcid and (y.jsbh=@jslbh or y.zjjsbh=@jsbh))" ;
										System.Data.DataSet ds_ct=GmisData.SqlData.ExecuteDataset(trans,System.Data.CommandType.Text,sql,new System.Data.SqlClient.SqlParameter("@bjid",kkbjid),new System.Data.SqlClient.SqlParameter("@rq",rq.ToString("yyyy-MM-dd")),new System.Data.SqlClient.SqlParameter("@rqcopy",bc.ToString("yyyy-MM-dd")),new System.Data.SqlClient.SqlParameter("@jslbh",dr_rkjs["jslbh"].ToString()),new System.Data.SqlClient.SqlParameter("@jsbh",dr_kc["jsbh"].ToString()));
										if (ds_ct.Tables[0].Rows.Count>0)
										{
											bc=bc.AddDays(1);
											continue;
										}
										sql="";
										sql +="insert into py_kkbj_sj(bjid,rq,jcid,jcmc) " ;
										sql +=" select bjid,'"+bc.ToString("yyyy-MM-dd")+"',jcid,jcmc from py_kkbj_sj where bjid="+kkbjid.ToString()+" and rq = '"+rq.ToString("yyyy-MM-dd")+"'" ;
										GmisData.SqlData.ExecuteNonQuery(trans,System.Data.CommandType.Text,sql);
										// Each copy adds rkls, as in pk.
										sksl=sksl+rkls;
										bc=bc.AddDays(1);
									}
									
								}
							}
							if (sksl>=kczxs)
							{
								sql="";
								sql +=" insert into py_kkbj_xkjg (xh,bjid,lb,xksj) " ;
								sql+="  select a.xh,"+kkbjid.ToString()+",'0',getdate() ";
								sql+="  from   py_pyjh a  ";
								// Enrolment takes py_pyjh rows for the course whose xxxq equals
								// each student's term index from rxrq, with a null rxrq read as 0.
								// The term start comes from xq, read again from the query string.
								// Students must have status '1', no py_cj row for the course, and
								// pass the xsfl and xslb filter.
								sql += " join xj b on a.xh=b.xh and a.xxxq=((select isnull((datediff(month,isnull(b.rxrq,0),(select begindate from py_tabterm  where termcode like '"+DigitsOnly(ts.IsNull(Request.QueryString["xq"], "14").ToString())+"' ))+7)/6,'1'))  ) " ; 
							 	sql+=" where kcbh='"+dr_kc["kcbh"].ToString()+"' and a.xh+a.kcbh not in (select xh+kcbh from py_cj)  and b.status='1' " ;
								sql+=" and a.xh in (select xh from xj where xsfl<>'20' union select xh from xj where xslb='6')" ;
								GmisData.SqlData.ExecuteNonQuery(trans,System.Data.CommandType.Text,sql);
								try
								{
									
									trans.Commit();
									cg ++;
								}
								catch(Exception v) 
								{
									trans.Rollback();
									PageCtrl.ShowMessage(this,v.Message);
								}
		
								finally 
								{
									conn.Close();
								}
		
								// The room loop ends after the commit attempt, whether or not it
								// succeeded.
								break;

							}
							
						}
					}
					// Closing without a commit rolls back that course's class row and slots, as in
					// pk.
					if (conn.State!=System.Data.ConnectionState.Closed)
						conn.Close();
						
					//更新计划上课时间
					ds=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,"select * from py_kkbj where id='"+kkbjid.ToString()+"'");
					foreach (System.Data.DataRow dr in ds.Tables[0].Rows)
					{
						string rqbz ="";
						string rqbz1 ="";
						string week="";
						string sksj="";
						sql="select  datediff(week,'"+begindate.ToString()+"',min(rq))+1,min(rq),max(rq), datediff(week,'"+begindate.ToString()+"',max(rq))+1  from py_kkbj_sj where bjid="+dr["id"].ToString() ;
						System.Data.DataSet ds1=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,sql);
						week="第"+ds1.Tables[0].Rows[0][0].ToString()+"周至第"+ds1.Tables[0].Rows[0][3].ToString()+"周 ";
						// Distinct weekday and period pairs are listed by weekday, so each booked
						// weekday is named once, followed by its period names.
						sql="  select distinct datepart(weekday,rq),jcid,jcmc   from py_kkbj_sj where bjid='"+kkbjid.ToString()+"' order by datepart(weekday,rq)" ;
						ds1=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,sql);
						// first makes sure the first weekday name is written even when
						// GetWeekName1 returns the empty starting value of rqbz.
						bool first=true;
						foreach (System.Data.DataRow dr1 in ds1.Tables[0].Rows)
						{
							if (first || rqbz != PageCtrl.GetWeekName1((int)dr1[0]))
							{
								rqbz =PageCtrl.GetWeekName1((int)dr1[0]);
								rqbz1 +=rqbz+"-";
							}
							rqbz1 +=dr1[2].ToString()+",";
							first =false;
						}
						if (rqbz1 !="")
							sksj = " "+rqbz1.Substring(0,rqbz1.Length-1) ;
						if (sksj !="")
						{
							sksj = week + sksj ;
							LogicLayer.py_kkbjDetails mypky =new LogicLayer.ClassOfferingLogic().GetDetails(dr["id"].ToString()) ;
							mypky.sksj =sksj;
							mypky.xkrs = GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),CommandType.Text,"select count(*) from py_kkbj_xkjg where bjid='"+kkbjid.ToString()+"' ").ToString();
							new LogicLayer.ClassOfferingLogic().Update(mypky) ;
						}
					}
					// A note is appended for every listed course, and the single redirect below
					// then passes all of them on.
					cc=cc+dr_kc["kcbh"].ToString()+dr_kc["kcmc"].ToString()+"自动完成!";
			}
			Response.Redirect("QueryEchoPage.aspx?cc="+cc ,true)	;
		}

	}
}
