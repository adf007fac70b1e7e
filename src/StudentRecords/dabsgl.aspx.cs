/*
 * Lists xj records left-joined with xj_dabs in a paged, sortable DataGrid. A row's dwdz, jyh and
 * jcsj can be edited, the same filtered set can be exported to a dBase IV file, and checked rows
 * are handed to dabsprint.aspx for printing. Each handler changes some state and then calls
 * BindData, which rebuilds the SQL through BuildSQL and reloads the whole result. The page number,
 * sort order and category choice live in the Session keys page, xlslistsort and xsfl. The four
 * SeachSel selectors are written to cookies on each query and restored from them on the first
 * load.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using LogicLayer;
using Nsoft.Common;

namespace Gmis.StudentRecords
{
	public class dabsgl : PageBase
	{
		protected System.Web.UI.WebControls.RadioButton rdoxls;
		protected System.Web.UI.WebControls.RadioButton rdozyxw;
		protected System.Web.UI.WebControls.RadioButton rdotdxl;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected SeachSel SeachSel1;
		protected SeachSel SeachSel2;
		protected SeachSel SeachSel3;
		protected SeachSel SeachSel4;		
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected SearchYxZy SearchYxZy1;

		/// <summary>
		/// Only the first request binds the selectors and the data; on postbacks the grid keeps its
		/// view state until an event handler calls BindData again.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{   
				this.BindDrop();
				this.BindData();
			}
		}

		private void BindDrop()
		{
			// Each selector gets its table name before SeachSelIni binds its field list and
			// restores its last values from cookies.
			SeachSel1.TableName ="xj";
			SeachSel2.TableName ="xj";
			SeachSel3.TableName ="xj";
			SeachSel4.TableName ="xj";
			SeachSelIni();
			this.SearchYxZy1.BindDrop(true);
		}

		private void BindData()
		{		
			string strSql=BuildSQL();
			DataView dvX1;
			// The whole filtered result is loaded, and paging is done on this DataView rather than
			// in SQL.
			dvX1=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql).Tables[0].DefaultView;			
			// The count label uses all rows, not just the current page.
			lblNum.Text="(共:"+dvX1.Table.Rows.Count+"人)";	
			//设置分页控件属性
			pager.PageSize=14;
			// With PageSize 14, a RecordCount of 30 gives the pager a PageCount of 3, which the
			// info text below shows.
			pager.RecordCount=dvX1.Count;
			pager.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["page"],"1").ToString());			
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount + "</b></font>"
				+" 总页数：<font color='blue'><b>"+pager.PageCount + "</b></font>"
				+" 当前页：<font color='red'><b>"+pager.CurrentPageIndex + "</b></font>"
				+" 每页：<font color='blue'><b>"+pager.PageSize + "</b></font>条记录";

			// Session page is 1-based while the DataGrid index is 0-based, so page 3 becomes index
			// 2.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["page"],"1").ToString())-1;
			// An empty string leaves the view in the SQL order (order by nj desc); otherwise it
			// holds a column name, optionally followed by desc.
			dvX1.Sort=ts.IsNull(this.Session["xlslistsort"],"").ToString();
			this.dgData.DataSource=dvX1;					
			try
			{this.dgData.DataBind();}
			catch
			{
				// If binding fails, for example when a narrower query leaves fewer pages than the
				// stored page number, the grid is moved to its last page and bound again.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				this.dgData.DataBind();
			}
		}

		/// <summary>
		/// 建立查询语句
		/// </summary>
		public string BuildSQL()
		{
			//类型
			if(ts.IsNull(Session["xsfl"],"").ToString()=="1")      rdoxls.Checked=true;
			// The radio handlers store xsfl as an int 1, 2 or 3, which ToString turns into the
			// strings compared here; the matching radio is checked before the filter below reads
			// it.
			if(ts.IsNull(Session["xsfl"],"").ToString()=="2")      rdozyxw.Checked=true;
			if(ts.IsNull(Session["xsfl"],"").ToString()=="3")      rdotdxl.Checked=true;

			// Building the query also writes the four selectors to cookies, so every refresh, sort
			// or page change remembers the current search.
			this.SaveSelCookie();
			// Doubled single quotes inside the SQL literal become single quotes in the generated
			// window.open call, and xm is HTML-escaped for &, < and > before being wrapped in the
			// link.
			String sql=" select xj.xh,xb,'<a href=# onclick=javascript:window.open(''"+UrlBase+"/StudentRecords/student_dadj.aspx?studentid='+xj.xh+'&Action=view'','''','''') >'+replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm, ";
			// dsxm is built the same way, as a link to the view page for the row's dsbh.
			sql+=" ygzdw rxqgzdw,csrq=convert(varchar,csrq,111),xslb,pylb=(select lqlb from dm_lqlb where lqlbm=xj.pylbm),sfzh,jg,dsbh,dsxm=(select '<a href=# onclick=javascript:window.open(''"+UrlBase+"/Enrollment/ssdsjbxx/ssdsjbxx.aspx?id='+dsbh+'&Action=view'','''',''scrollbars=yes,toolbar=no,resizable=yes,status=yes'') >'+replace(replace(replace(dsxm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' from xk_dsxx where dsbh=xj.dsbh), ";
			// zymc is looked up in v_zy by the first character of xsfl followed by zydm.
			sql+=" yxmc=(select xsmc from py_xs where py_xs.xsbh=xj.yxsh),zymc=(select zymc from v_zy where id =left(xj.xsfl,1)+xj.zydm), ";
			sql+=" xj_dabs.dwdz,jyh,jcsj=convert(varchar(10),jcsj,112),pylb=(select lqlb from  dm_lqlb where lqlbm=xj.pylbm) ,tjsj=(select   convert(varchar(12),tjsj,111) as tjsj  from xj_dadj where xh=xj.xh )";
			sql+=" from xj left join xj_dabs on xj.xh=xj_dabs.xh ";
		    // Only rows with status '1' and pylbm 12 or 23 are listed, in both the grid and the
		    // export.
		    sql+=" where xj.status='1' and xj.pylbm in ('12','23') ";
			// The first character of xsfl carries the category chosen by the radios; with none
			// checked, no category filter is added.
			if(rdoxls.Checked)	     sql+= " and left(xsfl,1)='1'";
			if(rdozyxw.Checked)	     sql+= " and left(xsfl,1)='2'";
			if(rdotdxl.Checked)      sql+= " and left(xsfl,1)='3'";

			string sYxZy="";
			// An empty yxValue or zyValue adds no condition; quotes are doubled before a value is
			// put into the literal.
			if(this.SearchYxZy1.yxValue!="") sYxZy+=" and xj.yxsh='"+this.SearchYxZy1.yxValue.Replace("'","''")+"'";
			if(this.SearchYxZy1.zyValue!="") sYxZy+=" and xj.zydm='"+this.SearchYxZy1.zyValue.Replace("'","''")+"'";
			// Selector conditions are appended in the order 3, 4, 1, 2, the same order the export
			// and the cookie code use.
			sql+=sYxZy+SeachSel3.QuerySql+SeachSel4.QuerySql+SeachSel1.QuerySql+SeachSel2.QuerySql+"order by nj desc";
			return sql;
		}

		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// Handlers, including Load, are attached before the base Init runs.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{   
			this.rdoxls.CheckedChanged += new System.EventHandler(this.rdoxls_CheckedChanged);
			this.rdozyxw.CheckedChanged += new System.EventHandler(this.rdozyxw_CheckedChanged);
			this.rdotdxl.CheckedChanged += new System.EventHandler(this.rdotdxl_CheckedChanged);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
			this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.pager.PageChanged+=new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// A new query drops the saved sort so results return to the SQL order; the stored page
			// is kept and corrected in BindData if it is out of range.
			Session["xlslistsort"]=null;
			this.BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid's 0-based NewPageIndex is stored 1-based to match the pager control.
			this.Session["page"]=e.NewPageIndex+1;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colours.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';"); 
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
				
			}
			//在删除记录时提示客户(加的代码)
			//通过调用itemCreated事件可以在每一行绑定数据时,在处理的过程中动态为该行添加删除的代码
			LinkButton lnkb = (LinkButton)e.Item.FindControl("LinkButton1");
			// Rows whose template has a LinkButton1 get a browser confirm prompt, and cancelling
			// it stops the postback.
			if(lnkb!=null)lnkb.Attributes.Add("onclick","return confirm('如果删除该学生，系统将该删除该学生的所有信息！确定要删除该记录吗?')");
		}
		

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice toggles the order: x becomes x desc, and because x
			// desc no longer equals x, a third click returns to x ascending.
			if(ts.IsNull(this.Session["xlslistsort"],"").ToString()==e.SortExpression)
			{
				this.Session["xlslistsort"]=e.SortExpression + " desc";
			}
			else
			{
				this.Session["xlslistsort"]=e.SortExpression;
			}
			BindData();
		}


		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			this.BindData();
		}



		private void SeachSelIni()
		{
			// Fields are bound before cookie values are applied, so the restored Field and indexes
			// have a list to select in.
			SeachSel3.BindField(false);
			SeachSel4.BindField(false);
			SeachSel1.BindField(false);
			SeachSel2.BindField(false);
			HttpCookie cook;
			cook=Request.Cookies["xlslistSeachSel3"];
			// A missing cookie leaves the selector at its defaults; a present one must carry
			// integer codeindex and valueindex strings, as SaveSelCookie writes them, for
			// int.Parse.
			if(cook!=null)
			{
				SeachSel3.Field=cook.Values["field"];
				SeachSel3.CodeIndex=int.Parse(cook.Values["codeindex"]);
				SeachSel3.ValueIndex=int.Parse(cook.Values["valueindex"]);
				SeachSel3.ValueText=cook.Values["valuetext"];
				SeachSel3.ValueFDate=cook.Values["valuefdate"];
				SeachSel3.ValueTDate=cook.Values["valuetdate"];
			}
			cook=Request.Cookies["xlslistSeachSel4"];
			if(cook!=null)
			{
				SeachSel4.Field=cook.Values["field"];
				SeachSel4.CodeIndex=int.Parse(cook.Values["codeindex"]);
				SeachSel4.ValueIndex=int.Parse(cook.Values["valueindex"]);
				SeachSel4.ValueText=cook.Values["valuetext"];
				SeachSel4.ValueFDate=cook.Values["valuefdate"];
				SeachSel4.ValueTDate=cook.Values["valuetdate"];
			}
			
			cook=Request.Cookies["xlslistSeachSel1"];
			if(cook!=null)
			{
				SeachSel1.Field=cook.Values["field"];
				SeachSel1.CodeIndex=int.Parse(cook.Values["codeindex"]);
				SeachSel1.ValueIndex=int.Parse(cook.Values["valueindex"]);
				SeachSel1.ValueText=cook.Values["valuetext"];
				SeachSel1.ValueFDate=cook.Values["valuefdate"];
				SeachSel1.ValueTDate=cook.Values["valuetdate"];
			}

			cook=Request.Cookies["xlslistSeachSel2"];
			if(cook!=null)
			{
				SeachSel2.Field=cook.Values["field"];
				SeachSel2.CodeIndex=int.Parse(cook.Values["codeindex"]);
				SeachSel2.ValueIndex=int.Parse(cook.Values["valueindex"]);
				SeachSel2.ValueText=cook.Values["valuetext"];
				SeachSel2.ValueFDate=cook.Values["valuefdate"];
				SeachSel2.ValueTDate=cook.Values["valuetdate"];
			}
		}

		private void SaveSelCookie()
		{
			HttpCookie cook;
			// No Expires is set, so these are browser-session cookies, replaced on each query.
			cook=new HttpCookie("xlslistSeachSel3");
			cook.Values.Add("field",SeachSel3.Field);
			cook.Values.Add("codeindex",SeachSel3.CodeIndex.ToString());
			cook.Values.Add("valueindex",SeachSel3.ValueIndex.ToString());
			cook.Values.Add("valuetext",SeachSel3.ValueText);
			cook.Values.Add("valuefdate",SeachSel3.ValueFDate);
			cook.Values.Add("valuetdate",SeachSel3.ValueTDate);
			Response.AppendCookie(cook);

			cook=new HttpCookie("xlslistSeachSel4");
			cook.Values.Add("field",SeachSel4.Field);
			cook.Values.Add("codeindex",SeachSel4.CodeIndex.ToString());
			cook.Values.Add("valueindex",SeachSel4.ValueIndex.ToString());
			cook.Values.Add("valuetext",SeachSel4.ValueText);
			cook.Values.Add("valuefdate",SeachSel4.ValueFDate);
			cook.Values.Add("valuetdate",SeachSel4.ValueTDate);
			Response.AppendCookie(cook);

			cook=new HttpCookie("xlslistSeachSel1");
			cook.Values.Add("field",SeachSel1.Field);
			cook.Values.Add("codeindex",SeachSel1.CodeIndex.ToString());
			cook.Values.Add("valueindex",SeachSel1.ValueIndex.ToString());
			cook.Values.Add("valuetext",SeachSel1.ValueText);
			cook.Values.Add("valuefdate",SeachSel1.ValueFDate);
			cook.Values.Add("valuetdate",SeachSel1.ValueTDate);
			Response.AppendCookie(cook);

			cook=new HttpCookie("xlslistSeachSel2");
			cook.Values.Add("field",SeachSel2.Field);
			cook.Values.Add("codeindex",SeachSel2.CodeIndex.ToString());
			cook.Values.Add("valueindex",SeachSel2.ValueIndex.ToString());
			cook.Values.Add("valuetext",SeachSel2.ValueText);
			cook.Values.Add("valuefdate",SeachSel2.ValueFDate);
			cook.Values.Add("valuetdate",SeachSel2.ValueTDate);
			Response.AppendCookie(cook);
		}

		private void rdoxls_CheckedChanged(object sender, System.EventArgs e)
		{
			// BuildSQL reads this int back through ToString as "1", "2" or "3".
			Session["xsfl"]=1;
			BindData();
		}

		private void rdozyxw_CheckedChanged(object sender, System.EventArgs e)
		{
			Session["xsfl"]=2;
			BindData();
		}

		private void rdotdxl_CheckedChanged(object sender, System.EventArgs e)
		{
			Session["xsfl"]=3;
			BindData();
		}

		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Rebinding after setting EditItemIndex renders that row with its edit template.
			dgData.EditItemIndex=e.Item.ItemIndex;
			BindData();
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string sql="";
			// The save runs only while a row is in edit mode; either way, edit mode is then
			// cleared and the grid reloaded.
			if(dgData.EditItemIndex>=0)
			{
				// Make sure that nothing is out of bounds.
				if(e.Item.ItemIndex<0 || e.Item.ItemIndex >= dgData.Items.Count)
					return;
				TextBox txt_dwdz=  (TextBox)e.Item.FindControl("txtdwdz");
				TextBox txt_jyh=   (TextBox)e.Item.FindControl("txtjyh");
				TextBox txt_jcsj = (TextBox)e.Item.FindControl("txtjcsj");
				// The row key comes from the grid's DataKeys at the item's index on the current
				// page.
				string xh=dgData.DataKeys[e.Item.ItemIndex].ToString().Replace("'","''");
				// Any existing xj_dabs row for the key is deleted and a new one inserted in one
				// batch; the positional insert relies on xj_dabs having exactly these four columns
				// in this order.
				sql+="delete from xj_dabs where xh='"+xh+"' ";
				sql+="insert into xj_dabs select '"+xh+"','"
					+txt_dwdz.Text.Replace("'","''")+"','"+txt_jyh.Text.Replace("'","''")+"','"+txt_jcsj.Text.Replace("'","''")+"'";
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sql);
			}
			dgData.EditItemIndex=-1;
			BindData();
		}

		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex=-1;
			BindData();
		}

		private void pager_PageChanged(object src,Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager's NewPageIndex is already 1-based, so it is stored unchanged.
			Session["page"]=e.NewPageIndex;
			BindData();
		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			// Repeats BuildSQL's filters with plain columns instead of HTML links, without
			// restoring the radios from Session or saving cookies.
			String sql=" select xj.xh,xm, ";
			sql+=" yxmc=(select xsmc from py_xs where py_xs.xsbh=xj.yxsh),zymc=(select zymc from v_zy where id =left(xj.xsfl,1)+xj.zydm),ygzdw gzdw, ";
			sql+=" xj_dabs.dwdz,jyh,jcsj=convert(varchar(10),jcsj,112) ";
			sql+=" from xj left join xj_dabs on xj.xh=xj_dabs.xh ";
			sql+=" where xj.status='1' and xj.pylbm in ('12','23') ";
			if(rdoxls.Checked)	     sql+= " and left(xsfl,1)='1'";
			if(rdozyxw.Checked)	     sql+= " and left(xsfl,1)='2'";
			if(rdotdxl.Checked)      sql+= " and left(xsfl,1)='3'";
			string sYxZy="";
			if(this.SearchYxZy1.yxValue!="") sYxZy+=" and xj.yxsh='"+this.SearchYxZy1.yxValue.Replace("'","''")+"'";
			if(this.SearchYxZy1.zyValue!="") sYxZy+=" and xj.zydm='"+this.SearchYxZy1.zyValue.Replace("'","''")+"'";
			sql+=sYxZy+SeachSel3.QuerySql+SeachSel4.QuerySql+SeachSel1.QuerySql+SeachSel2.QuerySql+"order by nj desc";
			// Each export gets a new 32-hex-digit folder name, so concurrent exports do not
			// overwrite each other's file.
			string exportDir=Guid.NewGuid().ToString("N");
			System.IO.Directory.CreateDirectory(Server.MapPath("../out/"+exportDir+"/"));
			// The dataset is written as a dBase IV table; Convert's result decides between opening
			// the .dbf link in a new window and showing an error message.
			DbFileMapDataSet map=new DbFileMapDataSet(Server.MapPath("../out/"+exportDir+"/"),"档案报送",DbFileMapDataSet.TableType.dBaseIV);
			DataSet ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql);
			string sPath="";
			if(map.Convert(ds))
			{
				sPath=UrlBase+"/out/"+exportDir+"/档案报送.dbf";
				Response.Write("<script language=javascript>window.open('"+sPath+"')</script>");
			}
			else
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
		}

		/// <summary>
		/// Only the Items on the current grid page are visited, so checked rows on other pages are
		/// not included.
		/// </summary>
		public string GetChkID ( DataGrid dgData )
		{
			int nRow;
			string s = "";

			for ( nRow = 0; nRow < dgData.Items.Count; nRow++ )
			{
				DataGridItem oItem = dgData.Items[nRow];
				CheckBox  chk = (CheckBox) oItem.FindControl("chkSel");
				Label lbl=(Label)oItem.FindControl("lblxh");
				if ( chk.Checked )
					s = s + lbl.Text + ",";
			}
			// Strips the trailing comma, so checks on rows A and B give "A,B"; no checks give an
			// empty string.
			if ( s != "" ) 
				s = s.Substring(0,s.Length - 1);
			return s;
		}

		private void linkPrint_Click(object sender, System.EventArgs e)
		{
			string id="";
			id=GetChkID(dgData);
			if(id=="")
				PageCtrl.ShowMessage(this,"请选择需要打印的记录！");
			else
			{
				// dabsprint.aspx reads this key to print and then removes it.
				this.Session["dabsprintid"]=id;
				Page.RegisterStartupScript("1","<script language=javascript>window.open('dabsprint.aspx')</script>");
			}
		}
	}
}
