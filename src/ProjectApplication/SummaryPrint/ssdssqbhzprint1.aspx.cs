/*
 * Builds a printable summary of supervisor applications from a WHERE fragment left in session
 * under "ssdssqbhzsql", with a title naming either one year or a year range. The main query
 * returns every jbxx column plus empty placeholder columns. A loop over the rows then fills those
 * placeholders from several detail tables and swaps code columns for their names, running one
 * query per section. Sections with several entries are joined with "<hr>" so each cell stacks its
 * entries. The fragment is removed at the end, so each hand-off shows data only once.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using System.Data.SqlClient;
using Nsoft.Common;
using GmisData;

namespace Gmis.ProjectApplication.SummaryPrint
{
	/// <summary>
	///	ssdssqbhzprint 的摘要说明。
	/// </summary>
	public class ssdssqbhzprint : PageBase
	{
		protected System.Web.UI.WebControls.Label lblprinttime;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.Label lblTitle;

		/// <summary>
		/// Protected rather than private, so the derived .aspx page class can read the filled
		/// table.
		/// </summary>
		protected System.Data.DataSet ds=new DataSet();
		private DataTable dt;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Without the session fragment nothing is queried and the labels keep their markup
			// text.
			if(Session["ssdssqbhzsql"]!=null)
			{
				string strsql="";
				// Each '' alias adds an empty string column that the loop below fills for each
				// row. "where 1=1" lets the appended fragment begin with " and".
				strsql="select *,'' cbzz1,'' cbzz2,'' cbjc1,'' cbjc2,'' fblw1,'' fblw2,'' fblw3,'' fblw4,'' hjgj1,'' hjgj2,'' hjgj3,'' hjsb1,'' hjsb2,'' hjsb3,'' hjqt1,'' hjqt2,'' hjqt3,'' cdxmgj1,'' cdxmgj2,'' cdxmsb1,'' cdxmsb2,'' cdxmqt1,'' cdxmqt2,'' wcxmgj,'' wcxmsb,'' wcxmqt,'' fwhbjty,''fwhbjzs from xk_ssdssqb_jbxx where 1=1";
				strsql+=Session["ssdssqbhzsql"].ToString();
				// Equal start and end years give a single-year title; otherwise the title reads
				// "start--end".
				if(ts.IsNull(Session["ssdssqbhz_nd"],"").ToString()==ts.IsNull(Session["ssdssqbhz_nd1"],"").ToString())lblTitle.Text=ApplicationTitle.ToString()+Session["ssdssqbhz_nd"].ToString()+"年硕士生指导教师申请材料审核汇总表";
				else lblTitle.Text=ApplicationTitle.ToString()+Session["ssdssqbhz_nd"].ToString()+"--"+Session["ssdssqbhz_nd1"].ToString()+"年硕士生指导教师申请材料审核汇总表";
				ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strsql);//执行sql语句；
				lblNum.Text="(共:"+ds.Tables[0].Rows.Count.ToString()+"人)";
				foreach(DataRow dr in ds.Tables[0].DefaultView.Table.Rows)
				{
					// EndEdit sits in finally, so each row leaves edit mode even when one of its
					// lookups fails.
					dr.BeginEdit();//暂停
					// Any exception in this row's queries ends its processing. The row keeps the
					// placeholders filled so far, and the loop moves on to the next row.
					try
					{
						#region 基本信息处理
						// Replaces each code with its name. A code with no match returns null and
						// becomes an empty string.
						dr["zyjszw"]= ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select zyjszw from dm_zyjszw where zyjszwm=@code",new SqlParameter("@code",dr["zyjszw"].ToString())),"").ToString();
						dr["zgxw"]= ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xw from dm_zgxw where xwm=@code",new SqlParameter("@code",dr["zgxw"].ToString())),"").ToString();
						#endregion
						#region 承办组织审核情况及承办教师审核情
						// One result row per distinct pm value among this user's lb='1' entries,
						// with bs holding the count.
						dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select count(*) bs,pm from xk_ssdssqb_cbzzjcqk where userid=@userid and lb='1' group by pm ",new SqlParameter("@userid",dr["userid"].ToString())).Tables[0];
						foreach(DataRow dr1 in dt.Rows)
						{
							dr["cbzz1"]=dr["cbzz1"]+dr1["bs"].ToString()+"<hr>";
							dr["cbzz2"]=dr["cbzz2"]+dr1["pm"].ToString()+"<hr>";
						}
						// Each entry adds "<hr>" (4 characters), and the trailing one is cut only
						// when both columns are longer than 4. For example, counts 2 and 1 give
						// "2<hr>1<hr>", then "2<hr>1". With no entries both columns stay "".
						if(dr["cbzz1"].ToString().Length>4&&dr["cbzz2"].ToString().Length>4)
						{
							dr["cbzz1"]=dr["cbzz1"].ToString().Substring(0,dr["cbzz1"].ToString().Length-4);
							dr["cbzz2"]=dr["cbzz2"].ToString().Substring(0,dr["cbzz2"].ToString().Length-4);
						}
						dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select count(*) bs,pm from xk_ssdssqb_cbzzjcqk where userid=@userid and lb='2' group by pm ",new SqlParameter("@userid",dr["userid"].ToString())).Tables[0];
						foreach(DataRow dr1 in dt.Rows)
						{
							dr["cbjc1"]=dr["cbjc1"]+dr1["bs"].ToString()+"<hr>";
							dr["cbjc2"]=dr["cbjc2"]+dr1["pm"].ToString()+"<hr>";
						}
						if(dr["cbjc1"].ToString().Length>4&&dr["cbjc2"].ToString().Length>4)
						{
							dr["cbjc1"]=dr["cbjc1"].ToString().Substring(0,dr["cbjc1"].ToString().Length-4);
							dr["cbjc2"]=dr["cbjc2"].ToString().Substring(0,dr["cbjc2"].ToString().Length-4);
						}
						#endregion
						#region 发表论文情况
						// An aggregate without GROUP BY always returns one row, so Rows[0] exists;
						// with no papers the sums are NULL and the cells become empty strings. gn
						// and gw count only pm='1' papers, split by the first character of gnw. zs
						// counts every paper, and dyzz counts the pm='1' papers.
						dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select sum(case when left(gnw,1)='1' and pm='1' then 1 else 0 end) gn,sum(case when left(gnw,1)='2' and pm='1' then 1 else 0 end) gw,sum(1) zs,sum(case when pm='1' then 1 else 0 end) dyzz from xk_ssdssqb_fblwqk  where  userid=@userid ",new SqlParameter("@userid",dr["userid"].ToString())).Tables[0];
						// fblw1 takes gw and fblw2 takes gn, in that order.
						dr["fblw1"]=dt.Rows[0]["gw"].ToString();
						dr["fblw2"]=dt.Rows[0]["gn"].ToString();
						dr["fblw3"]=dt.Rows[0]["zs"].ToString();
						dr["fblw4"]=dt.Rows[0]["dyzz"].ToString();
						#endregion
						#region 获奖
						// Awards are grouped by level and pm, with dj replaced by its name from
						// dm_lwhjdc. bjbm '1', '2' and '3' fill the gj, sb and qt column sets.
						dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select count(*) cs,dj=(select lwhjdc from dm_lwhjdc where lwhjdcm=xk_ssdssqb_cghjqk.dj),pm from xk_ssdssqb_cghjqk where  userid=@userid and bjbm='1' group by dj,pm order by dj,pm ",new SqlParameter("@userid",dr["userid"].ToString())).Tables[0];
						foreach(DataRow dr1 in dt.Rows)
						{
							dr["hjgj1"]=dr["hjgj1"]+dr1["cs"].ToString()+"<hr>";
							dr["hjgj2"]=dr["hjgj2"]+dr1["dj"].ToString()+"<hr>";
							dr["hjgj3"]=dr["hjgj3"]+dr1["pm"].ToString()+"<hr>";
						}
						// Trimmed only when all three columns have content, following the same
						// rule as the two-column sections above.
						if(dr["hjgj1"].ToString().Length>4&&dr["hjgj2"].ToString().Length>4&&dr["hjgj3"].ToString().Length>4)
						{
							dr["hjgj1"]=dr["hjgj1"].ToString().Substring(0,dr["hjgj1"].ToString().Length-4);
							dr["hjgj2"]=dr["hjgj2"].ToString().Substring(0,dr["hjgj2"].ToString().Length-4);
							dr["hjgj3"]=dr["hjgj3"].ToString().Substring(0,dr["hjgj3"].ToString().Length-4);
						}
						dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select count(*) cs,dj=(select lwhjdc from dm_lwhjdc where lwhjdcm=xk_ssdssqb_cghjqk.dj),pm from xk_ssdssqb_cghjqk where  userid=@userid and bjbm='2' group by dj,pm order by dj,pm ",new SqlParameter("@userid",dr["userid"].ToString())).Tables[0];
						foreach(DataRow dr1 in dt.Rows)
						{
							dr["hjsb1"]=dr["hjsb1"]+dr1["cs"].ToString()+"<hr>";
							dr["hjsb2"]=dr["hjsb2"]+dr1["dj"].ToString()+"<hr>";
							dr["hjsb3"]=dr["hjsb3"]+dr1["pm"].ToString()+"<hr>";
						}
						if(dr["hjsb1"].ToString().Length>4&&dr["hjsb2"].ToString().Length>4&&dr["hjsb3"].ToString().Length>4)
						{
							dr["hjsb1"]=dr["hjsb1"].ToString().Substring(0,dr["hjsb1"].ToString().Length-4);
							dr["hjsb2"]=dr["hjsb2"].ToString().Substring(0,dr["hjsb2"].ToString().Length-4);
							dr["hjsb3"]=dr["hjsb3"].ToString().Substring(0,dr["hjsb3"].ToString().Length-4);
						}
						dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select count(*) cs,dj=(select lwhjdc from dm_lwhjdc where lwhjdcm=xk_ssdssqb_cghjqk.dj),pm from xk_ssdssqb_cghjqk where  userid=@userid and bjbm='3' group by dj,pm order by dj,pm ",new SqlParameter("@userid",dr["userid"].ToString())).Tables[0];
						foreach(DataRow dr1 in dt.Rows)
						{
							dr["hjqt1"]=dr["hjqt1"]+dr1["cs"].ToString()+"<hr>";
							dr["hjqt2"]=dr["hjqt2"]+dr1["dj"].ToString()+"<hr>";
							dr["hjqt3"]=dr["hjqt3"]+dr1["pm"].ToString()+"<hr>";
						}
						if(dr["hjqt1"].ToString().Length>4&&dr["hjqt2"].ToString().Length>4&&dr["hjqt3"].ToString().Length>4)
						{
							dr["hjqt1"]=dr["hjqt1"].ToString().Substring(0,dr["hjqt1"].ToString().Length-4);
							dr["hjqt2"]=dr["hjqt2"].ToString().Substring(0,dr["hjqt2"].ToString().Length-4);
							dr["hjqt3"]=dr["hjqt3"].ToString().Substring(0,dr["hjqt3"].ToString().Length-4);
						}
						#endregion
						#region 申请人近三年参加过的有代表性的科研项目
						// Counts projects and sums kyjf by the first character of xmly: '1' goes
						// to gj, '2' to sb and '3' to qt. Any other prefix is counted in no
						// bucket.
						strsql="select sum(case when left(xmly,1)='1' then 1 else 0 end) gj,sum(case when left(xmly,1)='1' then kyjf else 0 end) gjjf,";
						strsql+=" sum(case when left(xmly,1)='2' then 1 else 0 end) sb,sum(case when left(xmly,1)='2' then kyjf else 0 end) sbjf,";
						strsql+=" sum(case when left(xmly,1)='3' then 1 else 0 end) qt,sum(case when left(xmly,1)='3' then kyjf else 0 end) qtjf";
						strsql=strsql+" from xk_ssdssqb_mqcdxm where  userid=@userid";
						dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strsql,new SqlParameter("@userid",dr["userid"].ToString())).Tables[0];
						dr["cdxmgj1"]=dt.Rows[0]["gj"].ToString();
						dr["cdxmgj2"]=dt.Rows[0]["gjjf"].ToString();
						dr["cdxmsb1"]=dt.Rows[0]["sb"].ToString();
						dr["cdxmsb2"]=dt.Rows[0]["sbjf"].ToString();
						dr["cdxmqt1"]=dt.Rows[0]["qt"].ToString();
						dr["cdxmqt2"]=dt.Rows[0]["qtjf"].ToString();
						#endregion
						#region 完成重点科研项目情况
						// Completed projects are split on the first character of rwly the same
						// way, with counts only.
						strsql="select sum(case when left(rwly,1)='1' then 1 else 0 end ) gj, ";
						strsql+="  sum(case when left(rwly,1)='2' then 1 else 0 end ) sb, ";
						strsql+="  sum(case when left(rwly,1)='3' then 1 else 0 end ) qt  ";
						strsql+="  from xk_ssdssqb_zczdgcqk ";
						strsql=strsql+"  where  userid=@userid";
						dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strsql,new SqlParameter("@userid",dr["userid"].ToString())).Tables[0];
						dr["wcxmgj"]=dt.Rows[0]["gj"].ToString();
						dr["wcxmsb"]=dt.Rows[0]["sb"].ToString();
						dr["wcxmqt"]=dt.Rows[0]["qt"].ToString();
						#endregion
						// Rereads this userid's jbxx row, and fwhbjrs goes into the fwhbjzs
						// placeholder. If no row matches, Rows[0] throws and the catch ends this
						// row's processing.
						dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select fwhbjty,fwhbjrs from xk_ssdssqb_jbxx where userid=@userid",new SqlParameter("@userid",dr["userid"].ToString())).Tables[0];
						dr["fwhbjty"]=dt.Rows[0]["fwhbjty"].ToString();
						dr["fwhbjzs"]=dt.Rows[0]["fwhbjrs"].ToString();
					}
					catch
					{
						
					}
					finally
					{
						dr.EndEdit();//回复
					}
				}//end datarow
				// Once the fragment is removed, a refresh shows no data until the list page stores
				// a new one.
				Session.Remove("ssdssqbhzsql");
				// The print time is the server's current time in its default format.
				lblprinttime.Text=System.DateTime.Now.ToString();			
			}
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
	}
	
}
