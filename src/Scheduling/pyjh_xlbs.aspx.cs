/*
 * Lists active students whose xsfl is '11' from table xj and exports the py_pyjh rows of the
 * students ticked in the grid. The list can be filtered by department, major and two generic
 * search selectors, and by whether a student has any row in py_pyjh. Page_Load binds the filter
 * controls and the grid once; every later handler only calls BindData, which runs the SQL from
 * BuildSQL and pages and sorts the result. The page number and sort expression are kept in Session
 * between postbacks. BuildSQL writes both selectors' state to cookies, and SeachSelIni reads them
 * back on the next first load, so filter choices carry over between visits.
 */
using System;
using System.Data ;
using System.Data.SqlClient ;
using System.Web ;
using System.Web.UI ;
using System.Web.UI.WebControls ;
using System.Xml.Serialization ;

namespace Gmis.Scheduling
{
	public class pyjh_xlbs : Belbedor.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected Gmis.SeachSel SeachSel1;
		protected Gmis.SeachSel SeachSel2;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.RadioButton rdowtj;
		protected System.Web.UI.WebControls.RadioButton rdotj;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected Gmis.SearchYxZy SearchYxZy1;
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}

		private void BindDrop()
		{
			// The table name is set before SeachSelIni calls BindField, so both selectors are
			// bound against xj before any cookie values are applied.
			SeachSel1.TableName="xj";
			SeachSel2.TableName="xj";
			SeachSelIni();
			this.SearchYxZy1.BindDrop(true);
		}

		private void BindData()
		{
			DataView dv ;

			dv = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, BuildSQL()).Tables[0].DefaultView;
			// This counts every matching row, not just the rows shown on the current page.
			lblNum.Text = "(共:" + dv.Table.Rows.Count.ToString() + "人)";

			pager.PageSize = 14;
			pager.RecordCount = dv.Count;

			// The session value is 1-based and defaults to page 1; the grid below receives the
			// same value minus one as its 0-based index.
			pager.CurrentPageIndex = int.Parse(ts.IsNull(Session["pyjh_xlbspage"],"1").ToString());
			pager.CustomInfoText ="记录总数："+"<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText +=" 总页数："+"<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText +=" 当前页："+"<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText +=" 每页："+"<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";

			dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["pyjh_xlbspage"],"1").ToString())-1;
			// The sort goes on the view before binding, so the grid pages through rows already in
			// this order; an empty expression keeps the query's order.
			dv.Sort = ts.IsNull(Session["pyjh_xlbssort"],"").ToString();
			dgData.DataSource = dv;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// DataBind fails when the stored page lies past the end. For example, with page 5
				// stored and a narrower filter that now fills only 2 grid pages, index 4 fails and
				// the grid retries at index 1.
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}
		}

		public string BuildSQL()
		{
			// The cookies are written on every query, including the first load, so they always
			// hold the selector state of the last list built.
			SaveSelCookie();

			// The name column comes back as an HTML link, built inside the SQL, that opens the
			// student record in a new window; single quotes inside the JavaScript are doubled for
			// the SQL literal.
			string strWhere =" select xh,xb,'<a href=# onclick=javascript:window.open(''"+UrlBase+"/StudentRecords/student_info1.aspx?studentid='+xh+'&Action=view'','''',''toolbar=yes,scrollbar=yes;status=yes,resizable=yes'') >'+xm+'</a>' xm, ";
			strWhere +=" rxrq=convert(varchar,rxrq,111),csrq=convert(varchar,csrq,111),xslb,xslbmc=(select xslb from dm_xslb where xslbm=xj.xslb),sfzh,jg,dsbh,dsxm=(select '<a href=# onclick=javascript:window.open(''"+UrlBase+"/Enrollment/ssdsjbxx/ssdsjbxx.aspx?id='+dsbh+'&Action=view'','''',''toolbar=yes,scrollbar=yes;status=yes,resizable=yes'') >'+dsxm+'</a>' from xk_dsxx where dsbh=xj.dsbh), " ;
			// The major is looked up by the first character of xsfl followed by zydm; for example,
			// xsfl '11' and zydm '0501' give id '10501'.
			strWhere +=" yxmc=(select xsmc from py_xs where py_xs.xsbh=xj.yxsh),zymc=(select zymc from v_zy where id =left(xj.xsfl,1)+xj.zydm) " ;
			strWhere += " from xj";
			// A null, '1' or empty status counts as active.
			strWhere += " where (isnull(status,'1')='1' or status='') and xsfl='11'";
			// Single quotes are doubled before each value is placed inside a SQL string literal.
			if(this.SearchYxZy1.yxValue!="") strWhere=strWhere+" and xj.yxsh='"+SearchYxZy1.yxValue.Replace("'","''")+"'";
			if(this.SearchYxZy1.zyValue!="") strWhere=strWhere+" and xj.zydm='"+SearchYxZy1.zyValue.Replace("'","''")+"'";
			// Both QuerySql fragments are appended unchanged after the WHERE conditions, so any
			// non-empty fragment has to begin with its own connector.
			strWhere=strWhere+SeachSel1.QuerySql+SeachSel2.QuerySql;
			// When neither radio button is checked, no py_pyjh condition is added and students
			// with and without rows are both listed.
			if(rdotj.Checked)strWhere+=" and xh in (select distinct xh from py_pyjh) ";
			if(rdowtj.Checked)strWhere+=" and xh not in (select distinct xh from py_pyjh) ";
			return strWhere;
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
			this.rdotj.CheckedChanged += new System.EventHandler(this.rdotj_CheckedChanged);
			this.rdowtj.CheckedChanged += new System.EventHandler(this.rdowtj_CheckedChanged);
			this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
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
			// NewPageIndex is 0-based, so one is added to match the 1-based value that BindData
			// reads.
			Session["pyjh_xlbspage"] = e.NewPageIndex + 1;
			BindData();
		}

		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex>=0)
			{
				(e.Item as System.Web.UI.WebControls.WebControl).Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				(e.Item as System.Web.UI.WebControls.WebControl).Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			// Clicking the same column again switches it to descending order. A third click
			// compares 'col desc' with 'col', finds no match and returns to ascending.
			if(ts.IsNull(Session["pyjh_xlbssort"],"").ToString()==e.SortExpression) 
				Session["pyjh_xlbssort"]=e.SortExpression+" desc"; 
			else 
				Session["pyjh_xlbssort"]=e.SortExpression;	
			BindData();		
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();		
		}

		private void SeachSelIni()
		{
			SeachSel1.BindField(false) ;
			SeachSel2.BindField(false) ;

			// Int32.Parse throws if a stored cookie lacks a numeric codeindex or valueindex.
			HttpCookie aCookie= Request.Cookies["SeachSel1"];
			if(aCookie!=null)
			{				
				SeachSel1.Field=aCookie.Values["field"];
				SeachSel1.CodeIndex=Int32.Parse(aCookie.Values["codeindex"]);
				SeachSel1.ValueIndex=Int32.Parse(aCookie.Values["valueindex"]);
				SeachSel1.ValueText=aCookie.Values["valuetext"];
				SeachSel1.ValueFDate=aCookie.Values["valuefdate"];
				SeachSel1.ValueTDate=aCookie.Values["valuetdate"];
			}

			aCookie= Request.Cookies["SeachSel2"];
			if(aCookie!=null)
			{				
				SeachSel2.Field=aCookie.Values["field"];
				SeachSel2.CodeIndex=Int32.Parse(aCookie.Values["codeindex"]);
				SeachSel2.ValueIndex=Int32.Parse(aCookie.Values["valueindex"]);
				SeachSel2.ValueText=aCookie.Values["valuetext"];
				SeachSel2.ValueFDate=aCookie.Values["valuefdate"];
				SeachSel2.ValueTDate=aCookie.Values["valuetdate"];
			}
		}

		private void SaveSelCookie()
		{
			HttpCookie absolutCookie= new HttpCookie("SeachSel1");
			absolutCookie.Values.Add("field", SeachSel1.Field) ;
			absolutCookie.Values.Add("codeindex", SeachSel1.CodeIndex.ToString()) ;
			absolutCookie.Values.Add("valueindex", SeachSel1.ValueIndex.ToString()) ;
			absolutCookie.Values.Add("valuetext", SeachSel1.ValueText) ;
			absolutCookie.Values.Add("valuefdate", SeachSel1.ValueFDate) ;
			absolutCookie.Values.Add("valuetdate", SeachSel1.ValueTDate) ;
			Response.AppendCookie(absolutCookie);

			absolutCookie= new HttpCookie("SeachSel2");
			absolutCookie.Values.Add("field", SeachSel2.Field) ;
			absolutCookie.Values.Add("codeindex", SeachSel2.CodeIndex.ToString()) ;
			absolutCookie.Values.Add("valueindex", SeachSel2.ValueIndex.ToString()) ;
			absolutCookie.Values.Add("valuetext", SeachSel2.ValueText) ;
			absolutCookie.Values.Add("valuefdate", SeachSel2.ValueFDate) ;
			absolutCookie.Values.Add("valuetdate", SeachSel2.ValueTDate) ;
			Response.AppendCookie(absolutCookie);
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The value is stored unchanged because BindData passes the session value straight to
			// the pager.
			Session["pyjh_xlbspage"] = e.NewPageIndex;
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
			string xhskfs = "",sql;


			// The string returned here is placed directly inside the IN list below; an empty
			// string means no grid row was ticked.
			xhskfs=PageCtrl.GetChkIDnew(dgData,1);
			if(xhskfs.Length==0)
				PageCtrl.ShowMessage(this.Page,"请选择导出学生！");
			else
			{		
				// The query returns one row per py_pyjh course of each chosen student, with the
				// student and course names filled in by subqueries.
				sql=" select xh,xm=(select xm from xj where xh=py_pyjh.xh)";
				sql+=",kcbh";					
				sql+=",kcmc=(select kcmc from py_kc where kcbh=py_pyjh.kcbh)";
				sql+=",case when xklx='1' then '学位课' else '非学位课' end xklx";
				sql+=",kclx,kcxf";
				sql+=",kcxs=(select kczxs from py_kc where kcbh=py_pyjh.kcbh)";
				sql+=",xxxq";				
				sql=sql+" from py_pyjh";
				sql=sql+" where xh in ("+xhskfs+") ";
				sql+=" order by xh,xklx desc,kclx";
				PageCtrl.DbFileMapDataSet(this.Page,sql,"pyjhxxb");
			}
		
		}
	}
}
