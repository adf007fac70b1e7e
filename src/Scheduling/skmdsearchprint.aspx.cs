/*
 * Builds a JavaScript string that drives the cWeb report control to print a course enrolment list
 * for the class id given in the bj query parameter. Page_Load picks one of two cell templates by
 * the xxdm value in syspara. It reads the class header with one query and the enrolled students
 * with another. It then emits sheet insert and copy calls so each sheet holds a fixed number of
 * students, followed by header and per-student cell writes. All text is appended to stmp, and
 * every value taken from a student row passes through JsEsc before it goes into a single-quoted
 * script literal.
 */
namespace Gmis.Scheduling
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Nsoft.Common;
	using GmisData;
	public class skmdsearchprint :Nsoft.Common.PageBase
	{
		/// <summary>
		/// Collects the whole client script; Page_Load only appends to it, so the calls appear in
		/// the order they are emitted.
		/// </summary>
		protected System.Text.StringBuilder stmp=new System.Text.StringBuilder();
		private void Page_Load(object sender, System.EventArgs e)
		{
			string sSql="";
			string sSql1="";
			int r=0;
			int i=0;
			int row=0;
			// The login call is emitted first, before the template is opened or any cell is
			// written.
			stmp.Append ( "  cWeb.Login( 'REPORT_USER','','LICENSE_ID','LICENSE_KEY');");
			// The same xxdm test is repeated before the header, the student query and the sheet
			// layout, so all four choices follow one value; each test reruns the query.
			if (SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xxdm from syspara").ToString()=="10504")
                stmp.Append ( "cWeb.OpenFile('"+UrlBase+"/celltemplate/kcxxmd2.cll','');");
			else
				stmp.Append ( "cWeb.OpenFile('"+UrlBase+"/celltemplate/kcxxmd1.cll','');");
		
			// Without a non-empty bj parameter no data is written, and the script only opens the
			// template and previews it.
			if (ts.IsNull(Request.QueryString["bj"],"").ToString()!="")
			{
				// Single quotes are doubled because bj is concatenated into quoted SQL literals in
				// both queries.
				string bj=ts.IsNull(Request.QueryString["bj"],"").ToString().Replace("'","''");
				//取出学校名称
				string xxmc=SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select rtrim(xxmc)+'研究生课程选修名单' from syspara").ToString();				
				// Reads one row for the class: the dz of the teacher matched in py_jsjbxx,
				// enrolment count, credit, course code and name, the term name, and a teacher name
				// looked up through the class's zjjsbh.
				sSql+="select jsbh=(select dz from py_jsjbxx where jslbh=jsbh),xkrs,kcxf,kcbh,rtrim(kcmc) kcmc,";
				sSql+="term=(select termName from py_tabterm where termcode=(select termcode from py_kkbj where id='"+bj+"')),";
				sSql+="jsxm=(select top 1 jsxm from py_rkjs where  jsbh=(select zjjsbh from py_kkbj where id='"+bj+"')),";
				sSql+="bjmc from py_kkbj where id='"+bj+"'";
				DataTable tabFile=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sSql).Tables[0];
				// The else below pairs with the inner xxdm test, so neither header branch runs
				// when the class row is missing.
				if (tabFile.Rows.Count>0)
					if (SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xxdm from syspara").ToString()=="10504")
				{
					//首页信息
					stmp.Append("cWeb.SetCellString(3,5,0,'课程名称："+JsEsc(tabFile.Rows[0]["kcmc"].ToString())+"'); ");
					stmp.Append("cWeb.SetCellString(3,6,0,'课程代码："+tabFile.Rows[0]["kcbh"].ToString()+"'); ");

				}
				else
				{
					//首页信息
					stmp.Append("cWeb.SetCellString(3,4,0,'"+JsEsc(tabFile.Rows[0]["bjmc"].ToString())+"'); ");
					stmp.Append("cWeb.SetCellString(13,4,0,'"+tabFile.Rows[0]["jsxm"].ToString().Trim()+"'); ");
					stmp.Append("cWeb.SetCellString(17,4,0,'"+tabFile.Rows[0]["kcxf"].ToString()+"'); ");
					stmp.Append("cWeb.SetCellString(3,5,0,'"+tabFile.Rows[0]["term"].ToString().Trim()+"'); ");

					stmp.Append("cWeb.SetCellString(11,5,0,'"+tabFile.Rows[0]["jsbh"].ToString()+"'); ");
					stmp.Append("cWeb.SetCellString(18,5,0,'"+tabFile.Rows[0]["xkrs"].ToString()+"'); ");

					stmp.Append("cWeb.SetCellString(11,6,0,'"+JsEsc(tabFile.Rows[0]["kcmc"].ToString())+"'); ");
					stmp.Append("cWeb.SetCellString(4,6,0,'"+tabFile.Rows[0]["kcbh"].ToString()+"'); ");
				}
				//课程有关的记录条数
				if (SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xxdm from syspara").ToString()=="10504")
				{
					// In this layout zymc joins department, major and dsxm with slashes, with a
					// null part becoming empty, and sfxwk is 是 when the top-1 py_pyjh row for the
					// student and course has xklx '1'.
					sSql1+="select isnull(c.xsmc,'')+'/'+isnull(d.zymc,'')+'/'+isnull(e.dsxm,'') zymc,a.xm,a.xh,";
					sSql1+="case when (select top 1 xklx from py_pyjh where xh=a.xh";
					sSql1+=" and kcbh=(select kcbh from py_kkbj where id='"+bj+"'))='1' then '是' else '否' end sfxwk";
					sSql1+=" from py_kkbj_xkjg b left join xj a on b.xh=a.xh left join py_xs c on c.xsbh=a.yxsh left join v_zy d on d.id=left(a.xsfl,1)+a.zydm";
					sSql1+=" left join xk_dsxx e on e.dsbh=a.dsbh "+
						  "  where b.bjid='"+bj+"' order by b.xh";
				}
				else
				{
					// Here zymc is only the department name, and sfxwk comes from the py_pyjh row
					// joined on student and course code; both queries order by student number.
					sSql1+="select zymc=(select xsmc from py_xs where  xsbh=(select yxsh from xj where xh=b.xh and  b.bjid='"+bj+"')),";
                    sSql1 += "xm=(select xm from xj where  xh=b.xh and b.bjid='" + bj + "'\t),b.xh,case when d.xklx='1' then '是' else '否' end sfxwk "+
						  " from py_kkbj_xkjg b   left join py_kkbj c   on b.bjid=c.id  left join py_pyjh d on b.xh=d.xh and c.kcbh=d.kcbh " +
						  "  where bjid='" + bj + "' order by b.xh "; 
				}
				DataTable tab=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sSql1).Tables[0];
				//按每个表格固定行数填写记录--每页显示在一个Sheet上
				if (tab.Rows.Count>0)
					if (SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xxdm from syspara").ToString()=="10504")
				{
					//一张表格放27个学生
					r= tab.Rows.Count/27;
					// r is the count of full 27-student sheets and i the remainder; i is reused as
					// a loop counter below.
					i= tab.Rows.Count%27;
					//要插入的份数
					if(i>0)
					{
						
						// With 60 students r=2 and the remainder is 6, so InsertSheet(1,2) and
						// CopySheet for sheets 1 and 2 are emitted, giving indexes 0 to 2 for i/27
						// up to 59.
						if (r>0)
							//插入多出来的那个sheet
							stmp.Append("cWeb.InsertSheet(1,"+r+");");
						for(i=1;i<(tab.Rows.Count/27+1);i++)
							stmp.Append("cWeb.CopySheet("+i+",0);");
					}
					else
					{
						if (r>0)
						{
							// An exact multiple needs one sheet fewer: 54 students give
							// InsertSheet(1,1) and CopySheet(1,0), covering sheets 0 and 1, while
							// 27 give InsertSheet(1,0) and no copies.
							r--;
							stmp.Append("cWeb.InsertSheet(1,"+r+");");
						}
						for(i=1;i<(tab.Rows.Count/27);i++)
							stmp.Append("cWeb.CopySheet("+i+",0);");						
					

					}
					for(i=0;i<tab.Rows.Count;i++)
					{
						//对于第几个sheet
						r= i/27;
						// SetCurSheet is emitted before every student, not only when the sheet
						// changes.
						stmp.Append("cWeb.SetCurSheet("+r+");");
						// The first student on each sheet triggers the course name and code header
						// writes again.
						if (i%27==0)
						{
							//首页信息
							if (tabFile.Rows.Count>0)
							{
                                stmp.Append("cWeb.SetCellString(3,5,0,'课程名称：" + JsEsc(tabFile.Rows[0]["kcmc"].ToString()) + "'); ");
                                stmp.Append("cWeb.SetCellString(3,6,0,'课程代码：" + tabFile.Rows[0]["kcbh"].ToString() + "'); ");
							}
						}

						//--2表示第2列
						row = 9 + i%27;
						stmp.Append("cWeb.SetCellString(2,"+row+","+r+",'"+(i+1).ToString()+"'); ");
						stmp.Append("cWeb.SetCellString(3,"+row+","+r+",'"+JsEsc(tab.Rows[i]["xh"].ToString())+"'); ");
						stmp.Append("cWeb.SetCellString(4,"+row+","+r+",'"+JsEsc(tab.Rows[i]["xm"].ToString())+"'); ");

					}
				}
				else
				{
					//一张表格放45个学生
					r= tab.Rows.Count/45;
					// This layout holds 45 students per sheet with the same insert and copy rule:
					// 100 students give r=2 and remainder 10, so InsertSheet(1,2) and copies of
					// sheets 1 and 2.
					i= tab.Rows.Count%45;
					//要插入的份数
					if(i>0)
					{
						
						if (r>0)
							//插入多出来的那个sheet
							stmp.Append("cWeb.InsertSheet(1,"+r+");");
						for(i=1;i<(tab.Rows.Count/45+1);i++)
							stmp.Append("cWeb.CopySheet("+i+",0);");
					}
					else
					{
						if (r>0)
						{
							r--;
							stmp.Append("cWeb.InsertSheet(1,"+r+");");
						}
						for(i=1;i<(tab.Rows.Count/45);i++)
							stmp.Append("cWeb.CopySheet("+i+",0);");						
					

					}
					for(i=0;i<tab.Rows.Count;i++)
					{
						//对于第几个sheet
						r= i/45;
						stmp.Append("cWeb.SetCurSheet("+r+");");
						// The first student of each sheet triggers the school title and class
						// header writes, most of them addressed to sheet r.
						if (i%45==0)
						{
							//首页信息
							if (tabFile.Rows.Count>0)
							{
								stmp.Append("cWeb.SetCellString(2,2,"+r+",'"+xxmc+"'); ");
								stmp.Append("cWeb.SetCellString(3,4,"+r+",'"+JsEsc(tabFile.Rows[0]["bjmc"].ToString())+"'); ");
								stmp.Append("cWeb.SetCellString(13,4,"+r+",'"+tabFile.Rows[0]["jsxm"].ToString().Trim()+"'); ");
								stmp.Append("cWeb.SetCellString(17,6,"+r+",'"+tabFile.Rows[0]["kcxf"].ToString()+"'); ");
								stmp.Append("cWeb.SetCellString(3,5,"+r+",'"+tabFile.Rows[0]["term"].ToString().Trim()+"'); ");

								stmp.Append("cWeb.SetCellString(11,5,"+r+",'"+tabFile.Rows[0]["jsbh"].ToString()+"'); ");
								stmp.Append("cWeb.SetCellString(18,5,"+r+",'"+tabFile.Rows[0]["xkrs"].ToString()+"'); ");
							
								stmp.Append("cWeb.SetCellString(11,6,0,'"+JsEsc(tabFile.Rows[0]["kcmc"].ToString())+"'); ");
								stmp.Append("cWeb.SetCellString(4,6,0,'"+tabFile.Rows[0]["kcbh"].ToString()+"'); ");
							}
						}

						//--2表示第2列
						row = 8 + i%45;
						stmp.Append("cWeb.SetCellString(2,"+row+","+r+",'"+JsEsc(tab.Rows[i]["zymc"].ToString())+"'); ");
						stmp.Append("cWeb.SetCellString(6,"+row+","+r+",'"+JsEsc(tab.Rows[i]["xh"].ToString())+"'); ");
						stmp.Append("cWeb.SetCellString(8,"+row+","+r+",'"+JsEsc(tab.Rows[i]["xm"].ToString())+"'); ");
						stmp.Append("cWeb.SetCellString(13,"+row+","+r+",'"+JsEsc(tab.Rows[i]["sfxwk"].ToString())+"'); ");

					}
                
				}

			}
			// These two calls end the script whether or not any data was written.
			stmp.Append ("cWeb.PrintSetSheetOpt(3);");
			stmp.Append ( "cWeb.PrintPreview(0,0);");		
		}
		private static string JsEsc(string s)
		{
			System.Text.StringBuilder sb=new System.Text.StringBuilder();
			foreach (char c in s)
			{
				if (c=='\\'||c=='\''||c=='"')
					sb.Append('\\').Append(c);
				else if (c<' '||c=='<'||c=='>'||c=='&'||c=='\u2028'||c=='\u2029')
					sb.Append("\\u").Append(((int)c).ToString("x4"));
				else
					sb.Append(c);
			}
			return sb.ToString();
		}
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so the Load handler is attached before the
		/// page raises Load.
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
