/*
 * Lists active students whose xsfl is 20 in a paged, sortable grid and exports the training-plan
 * rows of the students checked in it. Every rebind goes through BindData, which runs the query
 * from BuildSQL. BuildSQL first saves both SeachSel selectors to cookies, and SeachSelIni restores
 * them on the first load. The 1-based page number and the sort expression are kept in Session
 * under pyjh_fxlspage and pyjh_fxlssort, and the grid, the pager and the sort handler all share
 * them. On first load BindDrop runs before BindData so the restored selectors shape the first
 * query.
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

namespace Gmis.Scheduling
{
	public class TrainingPlanCategory20Page : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		/// <summary>
		/// Each selector's QuerySql fragment is appended to the where clause, and its settings
		/// round-trip through a cookie named after it.
		/// </summary>
		protected SeachSel SeachSel1,SeachSel2;
		protected Wuqi.Webdiyer.AspNetPager pager;
		/// <summary>
		/// When neither radio button is checked, no training-plan condition is added.
		/// </summary>
		protected System.Web.UI.WebControls.RadioButton RadioNotPlanned;
		protected System.Web.UI.WebControls.RadioButton RadioPlanned;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected SearchYxZy1 SearchYxZy11;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Setup happens only on the first request; postback handlers rebind on their own.
			if(!Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}

		private void BindDrop()
		{
			SeachSel1.TableName="xj";
			SeachSel2.TableName="xj";
			SeachSelIni();
			SearchYxZy11.BindDrop(true);
		}

		
	    private void BindData()
		{
			// With no RowFilter, the view's Count matches the table's row count shown in lblNum.
			DataView MyView =SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0].DefaultView;
			lblNum.Text="(共:"+MyView.Table.Rows.Count.ToString()+"人)"; 

	        // The fixed size of 14 drives the pager's page count and its info text.
	        pager.PageSize=14;
            pager.RecordCount=MyView.Count;
            // The Session value is 1-based: with pyjh_fxlspage = 2 the pager shows page 2 and the
            // grid gets index 1; with nothing stored, both show the first page.
            pager.CurrentPageIndex =int.Parse(ts.IsNull(Session["pyjh_fxlspage"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			// For example, 15 records at 14 per page give 2 pages.
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";

			dgData.CurrentPageIndex =int.Parse(ts.IsNull(Session["pyjh_fxlspage"],"1").ToString())-1;
			// An empty sort string keeps query order.
			MyView.Sort=ts.IsNull(Session["pyjh_fxlssort"],"").ToString();
			dgData.DataSource=MyView;
			// DataBind throws when CurrentPageIndex is outside 0 to PageCount-1, for example when
			// a stored page is beyond a newly filtered list; the catch then falls back to the last
			// page.
			try{
				dgData.DataBind();
			}
			catch{dgData.CurrentPageIndex = dgData.PageCount-1;dgData.DataBind();};
		}

		/// <summary>
		/// Doubles single quotes so a value stays inside its SQL literal, e.g. a'b becomes a''b;
		/// null passes through.
		/// </summary>
		private static string QuoteSql(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// SaveSelCookie runs before the query is built, so every rebind also rewrites both
		/// selector cookies.
		/// </summary>
		public string BuildSQL()
		{
			SaveSelCookie();
			string stringBuffer;
			// The doubled quotes become single quotes in the SQL result, so xm is returned as an
			// anchor, prefixed with UrlBase, that opens the student info page in a new window.
			stringBuffer= " select xh,xb,'<a href=# onclick=javascript:window.open(''"+UrlBase+"/xjgl/student_info1.aspx?studentid='+xh+'&Action=view'','''',''toolbar=yes,scrollbar=yes;status=yes,resizable=yes'') >'+xm+'</a>' xm, ";
			// Style 111 renders the dates as yyyy/mm/dd; dsxm becomes a link to the supervisor
			// record found by dsbh.
			stringBuffer=stringBuffer+" rxrq=convert(varchar,rxrq,111),csrq=convert(varchar,csrq,111),xslb,xslbmc=(select xslb from dm_xslb where xslbm=xj.xslb),sfzh,jg,dsbh,dsxm=(select '<a href=# onclick=javascript:window.open(''"+UrlBase+"/xkjsb/ssdsjbxx/ssdsjbxx.aspx?id='+dsbh+'&Action=view'','''',''toolbar=yes,scrollbar=yes;status=yes,resizable=yes'') >'+dsxm+'</a>' from xk_dsxx where dsbh=xj.dsbh), ";
			// The major lookup key is the first character of xsfl followed by zydm, e.g. xsfl 20
			// with zydm 0101 gives 20101.
			stringBuffer +=" yxmc=(select xsmc from py_xs where py_xs.xsbh=xj.yxsh),zymc=(select zymc from v_zy where id =left(xj.xsfl,1)+xj.zydm) ";
			stringBuffer +=" from xj";
			// Keeps rows whose status is null, '1' or empty, and whose xsfl is 20.
			stringBuffer +=" where (isnull(status,'1')='1' or status='') and xsfl='20'";
			// Department and major conditions apply only when a value is chosen.
			if (SearchYxZy11.yxValue != "")
				stringBuffer=stringBuffer+" and xj.yxsh='"+QuoteSql(SearchYxZy11.yxValue)+"'";
			if (SearchYxZy11.zyValue != "")
				stringBuffer=stringBuffer+" and xj.zydm='"+QuoteSql(SearchYxZy11.zyValue)+"'";
			// The fragments are appended verbatim, so a non-empty one must start with its own
			// connector to keep the SQL valid.
			stringBuffer=stringBuffer+SeachSel1.QuerySql+SeachSel2.QuerySql;
			// Planned means at least one py_pyjh row exists for the student; not planned means
			// none.
			if (RadioPlanned.Checked==true)
				stringBuffer+=" and xh in (select distinct xh from py_pyjh) ";
			if (RadioNotPlanned.Checked==true)
				stringBuffer+=" and xh not in (select distinct xh from py_pyjh) ";
			return stringBuffer;
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Handlers are attached during Init, before Load and the postback events are raised.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
		
			InitializeComponent();
			base.OnInit(e);
			
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.RadioPlanned.CheckedChanged += new System.EventHandler(this.rdotj_CheckedChanged);
            this.RadioNotPlanned.CheckedChanged += new System.EventHandler(this.rdowtj_CheckedChanged);
            this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			dgData.ItemCreated += new DataGridItemEventHandler(dgData_ItemCreated);
			dgData.PageIndexChanged += new DataGridPageChangedEventHandler(dgData_PageIndexChanged);
			dgData.SortCommand += new DataGridSortCommandEventHandler(dgData_SortCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(pager_PageChanged);
			cmdQuery.ServerClick += new ImageClickEventHandler(cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("student_info1.aspx?returnPage=xlslist.aspx"); 
		}

		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// The grid reports a 0-based index, so one is added to match the pager's 1-based
			// numbering.
			Session["pyjh_fxlspage"]=e.NewPageIndex+1;
			BindData();
		}

		/// <summary>
		/// Header, footer and pager rows have ItemIndex -1, so only data rows are highlighted.
		/// </summary>
		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}
 
		/// <summary>
		/// The same column clicked twice toggles to descending: xh, then xh desc, then xh again,
		/// since xh desc no longer equals xh.
		/// </summary>
		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			if (ts.IsNull(Session["pyjh_fxlssort"],"").ToString()==e.SortExpression)
				Session["pyjh_fxlssort"]=e.SortExpression+" desc";
			else
				Session["pyjh_fxlssort"]=e.SortExpression;
			BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// Field lists are bound before the saved cookie values are applied; int.Parse throws if
		/// codeindex or valueindex is missing or not numeric.
		/// </summary>
		private void SeachSelIni()
		{
			SeachSel1.BindField(false);
			SeachSel2.BindField(false);
			HttpCookie myCookie;
			myCookie = Request.Cookies["SeachSel1"];
			if (myCookie != null)
			{
				SeachSel1.Field=myCookie.Values["field"];
				SeachSel1.CodeIndex=int.Parse(myCookie.Values["codeindex"]);
				SeachSel1.ValueIndex=int.Parse(myCookie.Values["valueindex"]);
				SeachSel1.ValueText=myCookie.Values["valuetext"];
				SeachSel1.ValueFDate=myCookie.Values["valuefdate"];
				SeachSel1.ValueTDate=myCookie.Values["valuetdate"];
			}
			myCookie = Request.Cookies["SeachSel2"];
			if (myCookie != null)
			{
				SeachSel2.Field=myCookie.Values["field"];
				SeachSel2.CodeIndex=int.Parse(myCookie.Values["codeindex"]);
				SeachSel2.ValueIndex=int.Parse(myCookie.Values["valueindex"]);
				SeachSel2.ValueText=myCookie.Values["valuetext"];
				SeachSel2.ValueFDate=myCookie.Values["valuefdate"];
				SeachSel2.ValueTDate=myCookie.Values["valuetdate"];
			}


		}


      

		/// <summary>
		/// Stores six keys per selector, one cookie each, in the form SeachSelIni reads.
		/// </summary>
		private void SaveSelCookie()
		{
			HttpCookie myCookie = new HttpCookie("SeachSel1");
	
			myCookie.Values.Add("field",SeachSel1.Field);
			myCookie.Values.Add("codeindex",SeachSel1.CodeIndex.ToString());
			myCookie.Values.Add("valueindex",SeachSel1.ValueIndex.ToString());
			myCookie.Values.Add("valuetext",SeachSel1.ValueText);
			myCookie.Values.Add("valuefdate",SeachSel1.ValueFDate);
			myCookie.Values.Add("valuetdate",SeachSel1.ValueTDate);
			Response.AppendCookie(myCookie);
			myCookie = new HttpCookie("SeachSel2");
			myCookie.Values.Add("field",SeachSel2.Field);
			myCookie.Values.Add("codeindex",SeachSel2.CodeIndex.ToString());
			myCookie.Values.Add("valueindex",SeachSel2.ValueIndex.ToString());
			myCookie.Values.Add("valuetext",SeachSel2.ValueText);
			myCookie.Values.Add("valuefdate",SeachSel2.ValueFDate);
			myCookie.Values.Add("valuetdate",SeachSel2.ValueTDate);
			Response.AppendCookie(myCookie);

		}

		/// <summary>
		/// The pager already numbers pages from 1, so its index is stored unchanged.
		/// </summary>
		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			Session["pyjh_fxlspage"]=e.NewPageIndex;
			BindData();
		}

        private void rdotj_CheckedChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void rdowtj_CheckedChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void Linkbutton1_Click(object sender, System.EventArgs e)
        {
            string stuList = "";
            // The list is inserted into in(...) below unchanged, so it has to be ready-made SQL;
            // empty means nothing was checked.
            stuList = PageCtrl.GetChkIDnew(dgData, 1);
            if (stuList.Length == 0)
                PageCtrl.ShowMessage(this.Page, "请选择导出学生！");
            else
            {
                string sql = " select xh,xm=(select xm from xj where xh=py_pyjh.xh),kcbh,";
                sql += "kcmc=(select kcmc from py_kc where kcbh=py_pyjh.kcbh),";
                // An xklx of 1 is shown as a degree course and anything else as a non-degree
                // course.
                sql += "case when xklx='1' then '学位课' else '非学位课' end xklx,kclx,kcxf,";
                sql += "kcxs=(select kczxs from py_kc where kcbh=py_pyjh.kcbh),xxxq  ";
                sql = sql + "  from py_pyjh  where xh in (" + stuList + ") ";
                sql += " order by xh,xklx desc,kclx";
                // The query is passed with the name pyjhxxb to PageCtrl.DbFileMapDataSet.
                PageCtrl.DbFileMapDataSet(this.Page, sql, "pyjhxxb");
            }
        }
	}
}
