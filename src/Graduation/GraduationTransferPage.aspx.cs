/*
 * Shows rows of the xj table in a paged, sortable DataGrid and moves selected rows between status
 * '1' and status '2'. BindDrop prepares the filter controls and restores their settings from
 * cookies. BuildSQL turns those settings into one SQL string and saves them back to cookies.
 * BindData runs that query and applies the page number and sort expression kept in Session under
 * "jyszcdpage" and "jyszcdsort". Every handler that changes data, paging, sorting or the status
 * radio buttons ends by calling BindData, so the grid always reflects the current filters.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

using GmisData;

namespace Gmis.Graduation
{
	/// <summary>
	/// GraduationTransferPage 的摘要说明。
	/// </summary>
	public class GraduationTransferPage : Belbedor.Common.PageBase
	{
		protected SeachSel SeachSel1;
		protected SeachSel SeachSel2;
		protected SeachSel SeachSel3;
		protected SeachSel SeachSel4;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton LinkButton2;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.RadioButton radioInSchool;
		protected System.Web.UI.WebControls.RadioButton rdocds;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected SearchYxZy SearchYxZy1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Only the first request builds the controls; postbacks keep their state and reach
			// BindData through the event handlers.
			if(!IsPostBack)
			{ 
				// BindDrop must run before BindData, because BuildSQL reads the selector values
				// that BindDrop restores from cookies.
				BindDrop();
				BindData();
				SetDataGridColumns();
			}
		}

		private void SetDataGridColumns()
		{
			// Column 7 is shown for the status '1' list and column 8 for the status '2' list,
			// matching the status filter in BuildSQL. If neither radio button is checked, both
			// columns keep their markup setting.
			if(radioInSchool.Checked)
			{
				dgData.Columns[7].Visible=true;
				dgData.Columns[8].Visible=false;
			}

			if(rdocds.Checked)
			{
				dgData.Columns[7].Visible=false;
				dgData.Columns[8].Visible=true;
			}
		}
		#region 绑定数据
		/// <summary>
		/// 绑定下拉框
		/// </summary>
		private void BindDrop()
		{
			// Every selector is pointed at xj, the same table the query reads from.
			SeachSel1.TableName="xj";
			SeachSel2.TableName="xj";
			SeachSel3.TableName="xj";
			SeachSel4.TableName="xj";

			SeachSelIni();

			SearchYxZy1.BindDrop(true);

		}
		/// <summary>
		///  数据绑定方法
		/// </summary>
		private void BindData()
		{ 
			//设置数据源
			DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,BuildSQL()).Tables[0].DefaultView;
			// The count covers every row the filters return, not just the rows on the current
			// page.
			lblNum.Text = "(共:"+dv.Table.Rows.Count.ToString()+"人)";
		
			//设置分页及参数
			pager.PageSize=10;
			pager.RecordCount = dv.Count;
			// The stored page is 1-based and defaults to 1. It is first capped at PageCount and
			// then raised to at least 1. With no rows and a PageCount of 0, the page therefore
			// ends up as 1.
			int page=int.Parse(ts.IsNull(Session["jyszcdpage"],"1").ToString());
			if(page>pager.PageCount) page=pager.PageCount;
			if(page<1) page=1;
			// The clamped value is written back, so a page number left over from a wider filter is
			// corrected for later requests.
			Session["jyszcdpage"]=page;
			pager.CurrentPageIndex=page;
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize+"</b></font>条记录";

			// The pager counts from 1 and the DataGrid counts from 0, so pager page 3 becomes grid
			// index 2.
			dgData.CurrentPageIndex=page-1;
			// An empty sort expression leaves the view in query order.
			dv.Sort=ts.IsNull(Session["jyszcdsort"],"").ToString();

			dgData.DataSource =dv;
			dgData.DataBind();	
		}

		// 创建SQL语句
		public string BuildSQL()
		{
			// Writing the cookies here means every query run also saves its filter settings for
			// the next first load.
			SaveSelCookie();

			// The name column comes back as HTML: a link that opens the student page for xh, with
			// &, < and > in the name escaped. The doubled quotes become single quotes in the
			// generated JavaScript.
			string strSQL=" select xh,xb,'<a href=# onclick=javascript:window.open(''"+UrlBase+"/xjgl/student_info1.aspx?studentid='+xh+'&Action=view'','''',''toolbar=yes,scrollbar=yes;status=yes,resizable=yes'') >'+replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm,nj, ";
			// Dates use SQL Server style 111 (yyyy/mm/dd). The xslbmc and dsxm columns are looked
			// up by subquery, and dsxm is also wrapped in a link. NULL yxsh and zydm values come
			// back as empty strings.
			strSQL+=" rxrq=convert(varchar,rxrq,111),bysj=convert(varchar,bysj,111),byzh,csrq=convert(varchar,csrq,111),xslb,xslbmc=(select xslb from dm_xslb where xslbm=xj.xslb),sfzh,jg,dsbh,dsxm=(select '<a href=# onclick=javascript:window.open(''"+UrlBase+"/xkjsb/ssdsjbxx/ssdsjbxx.aspx?id='+dsbh+'&Action=view'','''',''toolbar=yes,scrollbar=yes;status=yes,resizable=yes'') >'+replace(replace(replace(dsxm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' from xk_dsxx where dsbh=xj.dsbh), " +
				"yxsh=isnull(yxsh,''),zydm=isnull(zydm,'')";  //导师姓名
				strSQL+=" from xj";
				// The "1=1" lets every later condition be appended with a leading "and".
				strSQL+=" where 1=1 ";					

			// Single quotes in the value are doubled so it stays inside the SQL string literal.
			if(SearchYxZy1.yxValue!="")
				strSQL+=" and xj.yxsh='"+SearchYxZy1.yxValue.Replace("'","''")+"'";
			if(SearchYxZy1.zyValue!="")
				strSQL+=" and xj.zydm='"+SearchYxZy1.zyValue.Replace("'","''")+"'";

			if(radioInSchool.Checked) 
				strSQL+=" and status='1'";
			if(rdocds.Checked) 
				strSQL+=" and status='2'";

			// The fragments are appended in the order 3, 4, 1, 2, the same order used by
			// SeachSelIni and SaveSelCookie.
			strSQL+=SeachSel3.QuerySql+SeachSel4.QuerySql+SeachSel1.QuerySql+SeachSel2.QuerySql;

			return strSQL;
		}
		#endregion
        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
		{
			//
			// 初始化设计器支持所需的
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.radioInSchool.CheckedChanged += new System.EventHandler(this.rdozx_CheckedChanged);
			this.rdocds.CheckedChanged += new System.EventHandler(this.rdocds_CheckedChanged);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.LinkButton2.Click += new System.EventHandler(this.LinkButton2_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// 重载事件处理
		/// </summary>
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The DataGrid reports a 0-based page index, so 1 is added to store the 1-based number
			// that BindData expects.
			Session["jyszcdpage"] = e.NewPageIndex+1;
			BindData();
		}
		
		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colours.
			if(e.Item.ItemIndex > -1)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}
		
		/// <summary>
		/// 重载方法 : 执行排序
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice stores "expr desc". A third click compares "expr
			// desc" with "expr", finds them different, and stores plain "expr" again, so each
			// click alternates the direction.
			if(ts.IsNull(Session["jyszcdsort"],"").ToString()==e.SortExpression )
				Session["jyszcdsort"]=e.SortExpression+" desc";
			else
				Session["jyszcdsort"]=e.SortExpression;

			BindData();
		}

		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void LinkButton2_Click(object sender, System.EventArgs e)
		{
			//取选中ID
			string strID="";
			// Returns the checked rows' first-cell values joined by commas. With nothing checked
			// it returns "", and Split then yields a single empty element.
			strID= GetChkID();

			string[] xhArr = strID.Split( ',' );
			// All updates share one connection and one transaction, so a failure on any row rolls
			// back every row.
			SqlConnection myTran=new SqlConnection(DbConfig.GetSetting());
			myTran.Open();
			SqlTransaction trans = myTran.BeginTransaction();

			try
			{
				for(int i=0;i<xhArr.Length;i++)
					SqlData.ExecuteDataset(trans, CommandType.Text,"update xj set jsxym='1',jsxyrq=getdate(),status='2' where xh='"+xhArr[i].Replace("'","''")+"'");

				trans.Commit();
			}
			catch(Exception ee)
			{
				trans.Rollback();
				Response.Write("<script language=javascript>alert('转入发生错误,"+ts.StringToAlert(ee.Message)+"');</script>");
			}
			finally
			{
				// The connection is closed on both success and failure, and the grid is rebound
				// afterwards in either case.
				myTran.Close();
			}

			//刷新
			BindData();
		}

		private string GetChkID()
		{
			int i=0; 
			string strID="";
			for(i=0;i<dgData.Items.Count;i++)
			{
				DataGridItem myItem = dgData.Items[i];
				CheckBox chk=(CheckBox)myItem.FindControl("chkSel");
				// Cells[0] of each checked row is collected; for example, rows "A" and "B" produce
				// "A,B,", and the trailing comma is then cut off.
				if(chk.Checked==true)	strID+=myItem.Cells[0].Text+",";
			}
			if(strID!="")  strID=strID.Substring(0,strID.Length-1);

			return strID;
		}

		private void SeachSelIni()
		{
			// The fields are bound before the cookie values are applied to them.
			SeachSel3.BindField(false);
			SeachSel4.BindField(false);
			SeachSel1.BindField(false);
			SeachSel2.BindField(false);


			//初始化条件
			HttpCookie myCookie=Request.Cookies["SeachSel3"];
			// int.Parse throws if a stored index is missing or not a number.
			if(myCookie!=null)
			{
				SeachSel3.Field=myCookie.Values["field"];
				SeachSel3.CodeIndex=int.Parse(myCookie.Values["codeindex"]);
				SeachSel3.ValueIndex=int.Parse(myCookie.Values["valueindex"]);
				SeachSel3.ValueText=myCookie.Values["valuetext"];
				SeachSel3.ValueFDate=myCookie.Values["valuefdate"];
				SeachSel3.ValueTDate=myCookie.Values["valuetdate"];
			}

			myCookie=Request.Cookies["SeachSel4"];
			if(myCookie!=null)
			{
				SeachSel4.Field=myCookie.Values["field"];
				SeachSel4.CodeIndex=int.Parse(myCookie.Values["codeindex"]);
				SeachSel4.ValueIndex=int.Parse(myCookie.Values["valueindex"]);
				SeachSel4.ValueText=myCookie.Values["valuetext"];
				SeachSel4.ValueFDate=myCookie.Values["valuefdate"];
				SeachSel4.ValueTDate=myCookie.Values["valuetdate"];
			}

			myCookie=Request.Cookies["SeachSel1"];
			if(myCookie!=null)
			{
				SeachSel1.Field=myCookie.Values["field"];
				SeachSel1.CodeIndex=int.Parse(myCookie.Values["codeindex"]);
				SeachSel1.ValueIndex=int.Parse(myCookie.Values["valueindex"]);
				SeachSel1.ValueText=myCookie.Values["valuetext"];
				SeachSel1.ValueFDate=myCookie.Values["valuefdate"];
				SeachSel1.ValueTDate=myCookie.Values["valuetdate"];
			}

			myCookie=Request.Cookies["SeachSel2"];
			if(myCookie!=null)
			{
				SeachSel2.Field=myCookie.Values["field"];
				SeachSel2.CodeIndex=int.Parse(myCookie.Values["codeindex"]);
				SeachSel2.ValueIndex=int.Parse(myCookie.Values["valueindex"]);
				SeachSel2.ValueText=myCookie.Values["valuetext"];
				SeachSel2.ValueFDate=myCookie.Values["valuefdate"];
				SeachSel2.ValueTDate=myCookie.Values["valuetdate"];
			}

		}

		private void SaveSelCookie()
		{
			// No Expires is set, so these are session cookies.
			HttpCookie myCookie=new HttpCookie("SeachSel3");
			myCookie.Values.Add("field",SeachSel3.Field);
			myCookie.Values.Add("codeindex",SeachSel3.CodeIndex.ToString());
			myCookie.Values.Add("valueindex",SeachSel3.ValueIndex.ToString());
			myCookie.Values.Add("valuetext",SeachSel3.ValueText);
			myCookie.Values.Add("valuefdate",SeachSel3.ValueFDate);
			myCookie.Values.Add("valuetdate",SeachSel3.ValueTDate);
			Response.AppendCookie(myCookie);

			myCookie=new HttpCookie("SeachSel4");
			myCookie.Values.Add("field",SeachSel4.Field);
			myCookie.Values.Add("codeindex",SeachSel4.CodeIndex.ToString());
			myCookie.Values.Add("valueindex",SeachSel4.ValueIndex.ToString());
			myCookie.Values.Add("valuetext",SeachSel4.ValueText);
			myCookie.Values.Add("valuefdate",SeachSel4.ValueFDate);
			myCookie.Values.Add("valuetdate",SeachSel4.ValueTDate);
			Response.AppendCookie(myCookie);

			myCookie=new HttpCookie("SeachSel1");
			myCookie.Values.Add("field",SeachSel1.Field);
			myCookie.Values.Add("codeindex",SeachSel1.CodeIndex.ToString());
			myCookie.Values.Add("valueindex",SeachSel1.ValueIndex.ToString());
			myCookie.Values.Add("valuetext",SeachSel1.ValueText);
			myCookie.Values.Add("valuefdate",SeachSel1.ValueFDate);
			myCookie.Values.Add("valuetdate",SeachSel1.ValueTDate);
			Response.AppendCookie(myCookie);

			myCookie=new HttpCookie("SeachSel2");
			myCookie.Values.Add("field",SeachSel2.Field);
			myCookie.Values.Add("codeindex",SeachSel2.CodeIndex.ToString());
			myCookie.Values.Add("valueindex",SeachSel2.ValueIndex.ToString());
			myCookie.Values.Add("valuetext",SeachSel2.ValueText);
			myCookie.Values.Add("valuefdate",SeachSel2.ValueFDate);
			myCookie.Values.Add("valuetdate",SeachSel2.ValueTDate);
			Response.AppendCookie(myCookie);
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			TextBox jyzh=(TextBox)e.Item.FindControl("txtjyzh");
			// The row key is read from DataKeys, not from the cells, with its quotes doubled for
			// the SQL literal.
			string id=dgData.DataKeys[e.Item.ItemIndex].ToString().Replace("'","''");

			//单个转入操作
			try
			{
				// If a number was entered, the row is marked like the batch transfer and the label
				// plus the number are appended to bz. If nothing was entered, only the status
				// changes.
				if(jyzh.Text.Trim()!="")
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update xj set jsxym='1',jsxyrq=getdate(),status='2',bz=rtrim(ltrim(bz))+'结业证号:"+jyzh.Text.Replace("'","''")+"' where xh='"+id+"'");
				else
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update xj set status='2' where xh='"+id+"'");

				// The rebind is inside the try block, so a failed update leaves the grid as it
				// was.
				BindData();
			}
			catch(Exception ee)
			{
				Response.Write("<script language=javascript>alert('转入发生错误,"+ts.StringToAlert(ee.Message)+"');</script>");
			}
		}

		private void rdozx_CheckedChanged(object sender, System.EventArgs e)
		{
			SetDataGridColumns();
			BindData();
		}

		private void rdocds_CheckedChanged(object sender, System.EventArgs e)
		{
			SetDataGridColumns();
			BindData();
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string id=dgData.DataKeys[e.Item.ItemIndex].ToString().Replace("'","''");

			//单个撤消操作
			try
			{
				// Reverses a transfer by setting the status back to '1'. The jsxym and jsxyrq
				// values are left untouched.
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update xj set status='1' where xh='"+id+"'");
				BindData();
			}
			catch(Exception ee)
			{
				Response.Write("<script language=javascript>alert('转入发生错误,"+ts.StringToAlert(ee.Message)+"');</script>");
			}
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager already gives a 1-based page, so it is stored without adjustment.
			Session["jyszcdpage"] = e.NewPageIndex;
			BindData();
		}

  	}
}
