/*
 * Lists records from xj_jxsjbxx, filtered by two dropdowns (drpyx, drpzy) and four SeachSeljxs
 * combined-query controls. Results show in a DataGrid that is paged with an AspNetPager. On the
 * first request, Page_Load runs BindDrop and then BindData. Later postbacks from the query button,
 * refresh link and pager call BindData again, which rebuilds the SQL through BuildSQL. The page
 * number and sort expression are kept in Session, and the query-control settings are kept in
 * cookies so they come back on the next visit. lnkToExcel exports the same filter as a DBF file.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LogicLayer;
using GmisData;

namespace Gmis.Publication
{
	public class jxsSearch : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		/// <summary>
		/// The four combined-query controls all use TableName "jxs"; their QuerySql fragments are
		/// appended to the WHERE clause in the order 3, 4, 1, 2.
		/// </summary>
		protected SeachSeljxs SeachSel1;
		protected SeachSeljxs SeachSel2;
		protected SeachSeljxs SeachSel3;		
		protected SeachSeljxs SeachSel4;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DropDownList drpzy;
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;


		#region WebForm 设计器生成的代码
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
			this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				this.BindDrop();
				this.BindData();
			}
		}

		/// <summary>
		/// 绘制下拉控件
		/// </summary>
		private void BindDrop()
		{ 
			this.SeachSel1.TableName="jxs";
			this.SeachSel2.TableName="jxs";
			this.SeachSel3.TableName="jxs";        
			this.SeachSel4.TableName="jxs";

			// Restores the query controls from cookies before the dropdowns are filled.
			SeachSelIni();     

			//查询该进修生部对应系部
			object obj=SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select xwhbh from py_xs where xsbh='"+Session["GMIS_LoginUserYx"].ToString()+"'");
			// str holds the xwhbh of the py_xs row whose xsbh equals the login value; it becomes
			// empty when no such row exists.
			string str=ts.IsNull(obj, "").ToString();
			// This is a dangling else: the first else pairs with the inner if and the second with
			// the outer if. An empty login value lists every row except xsbh '990'. A value
			// unequal to its own xwhbh lists only the matching row. A value equal to its xwhbh
			// lists all rows with that xwhbh, except '990'.
			if (Session["GMIS_LoginUserYx"].ToString()!="")
			if (Session["GMIS_LoginUserYx"].ToString()!=str)
			{
				this.drpyx.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs where xsbh like '"+Session["GMIS_LoginUserYx"].ToString()+"' order by xsbh").Tables[0].DefaultView;
				this.drpyx.DataTextField="xsmc";
				this.drpyx.DataValueField="xsbh";
				this.drpyx.DataBind();				
			}
			else
			{
				this.drpyx.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs where xsbh in (select xsbh from py_xs where xwhbh='"+Session["GMIS_LoginUserYx"].ToString()+"' and xsbh<>'990')").Tables[0].DefaultView;
				this.drpyx.DataTextField="xsmc";
				this.drpyx.DataValueField="xsbh";
				this.drpyx.DataBind();
			}
			else
			{
				this.drpyx.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs where xsbh<>'990' order by xsbh").Tables[0].DefaultView;
				this.drpyx.DataTextField="xsmc";
				this.drpyx.DataValueField="xsbh";
				this.drpyx.DataBind();
			}

			// The empty-valued placeholder is added only when the full list is shown. Otherwise
			// the first real item stays selected, and drpzy below is filled for that item.
			if(Session["GMIS_LoginUserYx"].ToString()=="")
				this.drpyx.Items.Insert(0,new ListItem("--请选择--",""));

			this.drpzy.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select zydm,zymc zymc from jxs_zyxx where ssyx='"+this.drpyx.SelectedValue+"'");
			this.drpzy.DataTextField="zymc";
			this.drpzy.DataValueField="zydm";
			this.drpzy.DataBind();			
			// The placeholder has an empty value, so BuildSQL adds no zydm condition while it is
			// selected.
			this.drpzy.Items.Insert(0,new ListItem("--请选择--",""));
		}


		/// <summary>
		/// 绑定数据
		/// </summary>
		private void BindData()
		{			
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0].DefaultView;
			// The count covers the whole result, not just the current page.
			this.lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"人)";

			pager.PageSize = 14;//每页记录数目
            pager.RecordCount = dv.Count;//记录总数，必须提供
            // Session["jxsSearchpage"] holds a one-based page number and defaults to "1".
            pager.CurrentPageIndex = int.Parse(ts.IsNull(this.Session["jxsSearchpage"],"1").ToString());//当前页，提供为1
			// PageCount is read only after RecordCount and PageSize are set; for example, 30
			// records at 14 per page give 3 pages.
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";

			// Converts the stored one-based page to the DataGrid's zero-based index, so stored
			// page 3 becomes index 2.
			this.dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["jxsSearchpage"],"1").ToString())-1;			
			dv.Sort=ts.IsNull(this.Session["jxsSearchsort"],"").ToString();
			
			this.dgData.DataSource=dv;
			try
			{
				this.dgData.DataBind();
			}
			catch
			{
				this.dgData.CurrentPageIndex=this.dgData.PageCount-1;
				this.dgData.DataBind();
			}
		}

		/// <summary>
		/// 生成SQL语句
		/// </summary>
		/// <returns></returns>
		public string BuildSQL()
		{
			// Every time the SQL is built, the current query settings are also written out as
			// cookies.
			SaveSelCookie();//保存组合查询条件

		    // The xm column is produced as an HTML link that opens jxsinfo.aspx in view mode for
		    // that xh. The doubled quotes become single quotes in the generated text. The '&' is
		    // replaced first so the entities from the later replacements are not escaped twice;
		    // "A&B<" becomes "A&amp;B&lt;".
		    string sql=" select bjbh,bjmc=(select bjmc from jxs_bjxx where  bjbh=xj_jxsjbxx.bjbh),xh,xb,'<a href=# onclick=javascript:window.open(''"
				+Nsoft.Common.PageBase.UrlBase+"/Publication/jxsinfo.aspx?xh='+xh+'&Action=view'','''',''toolbar=yes,scrollbar=yes;status=yes,resizable=yes'') >'+replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm, "; 
            sql+="xb,jg,xsmc=(select xsmc from py_xs where xsbh=yxsh),zymc=(select zymc from jxs_zyxx where zydm=xj_jxsjbxx.zydm and ssyx=xj_jxsjbxx.yxsh),";
            // Style 120 gives yyyy-mm-dd hh:mi:ss, and varchar(10) keeps only the date part.
            sql+="convert(varchar(10),csrq,120) csrq,convert(varchar(10),rxrq,120) rxrq,gzdw,txdz from xj_jxsjbxx";

			// "1=1" lets each optional condition be appended with a leading " and".
			sql+=" where 1=1";
			if (this.drpyx.SelectedValue!="")
				sql+=" and xj_jxsjbxx.yxsh='"+this.drpyx.SelectedValue+"'";
			if (this.drpzy.SelectedValue!="")
				sql+=" and xj_jxsjbxx.zydm='"+this.drpzy.SelectedValue+"'";
			
			sql+=SeachSel3.QuerySql+SeachSel4.QuerySql+SeachSel1.QuerySql+SeachSel2.QuerySql;
			return sql;
		}

		/// <summary>
		/// 生成DBF合并子查询SQL语句
		/// </summary>
		/// <returns></returns>
		public string BuildDBFSQL()
		{
			SaveSelCookie();//保存组合查询条件
			// Same query as BuildSQL, but xm is plain text so the exported file holds names rather
			// than links.
			string sql=" select bjbh,bjmc=(select bjmc from jxs_bjxx where  bjbh=xj_jxsjbxx.bjbh),xh,xb,xm, "; 
            sql+="xb,jg,xsmc=(select xsmc from py_xs where xsbh=yxsh),zymc=(select zymc from jxs_zyxx where zydm=xj_jxsjbxx.zydm and ssyx=xj_jxsjbxx.yxsh),";
            sql+="convert(varchar(10),csrq,120) csrq,convert(varchar(10),rxrq,120) rxrq,gzdw,txdz from xj_jxsjbxx";

			sql+=" where 1=1";
			if (this.drpyx.SelectedValue!="")
				sql+=" and xj_jxsjbxx.yxsh='"+this.drpyx.SelectedValue+"'";
			if (this.drpzy.SelectedValue!="")
				sql+=" and xj_jxsjbxx.zydm='"+this.drpzy.SelectedValue+"'";
			
			sql+=SeachSel3.QuerySql+SeachSel4.QuerySql+SeachSel1.QuerySql+SeachSel2.QuerySql;
			return sql;
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			this.BindData();
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("jxsinfo.aspx");
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The DataGrid's NewPageIndex is zero-based, so 1 is added to keep the session value
			// one-based.
			this.Session["jxsSearchpage"]=e.NewPageIndex+1;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager rows have ItemIndex -1, so only data rows get the hover
			// highlight.
			if (e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice stores "expr desc". A third click compares "expr
			// desc" with "expr", finds them different, and so goes back to ascending.
			if (ts.IsNull(this.Session["jxsSearchsort"],"").ToString()==e.SortExpression)
				this.Session["jxsSearchsort"]=e.SortExpression+" desc";
			else
				this.Session["jxsSearchsort"]=e.SortExpression;

			this.BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// 初始化组合查询控件
		/// </summary>
		private void SeachSelIni()
		{			
			// The field lists are bound before the cookie values are applied to each control.
			SeachSel3.BindField(false);
			SeachSel4.BindField(false);
			SeachSel1.BindField(false);
			SeachSel2.BindField(false);

			HttpCookie cookie=Request.Cookies["SeachSel3"];
			if (cookie!=null)
			{
				SeachSel3.Field=cookie.Values["field"];
				// A cookie that is present but lacks codeindex or valueindex makes int.Parse
				// throw.
				SeachSel3.CodeIndex=int.Parse(cookie.Values["codeindex"]);
				SeachSel3.ValueIndex=int.Parse(cookie.Values["valueindex"]);
				SeachSel3.ValueText=cookie.Values["valuetext"];

				SeachSel3.ValueFDate=cookie.Values["valuefdate"];
				SeachSel3.ValueTDate=cookie.Values["valuetdate"];
			}

			cookie=Request.Cookies["SeachSel4"];
			if (cookie!=null)
			{
				SeachSel4.Field=cookie.Values["field"];
				SeachSel4.CodeIndex=int.Parse(cookie.Values["codeindex"]);
				SeachSel4.ValueIndex=int.Parse(cookie.Values["valueindex"]);
				SeachSel4.ValueText=cookie.Values["valuetext"];

				SeachSel4.ValueFDate=cookie.Values["valuefdate"];
				SeachSel4.ValueTDate=cookie.Values["valuetdate"];
			}

			cookie=Request.Cookies["SeachSel1"];
			if (cookie!=null)
			{
				SeachSel1.Field=cookie.Values["field"];
				SeachSel1.CodeIndex=int.Parse(cookie.Values["codeindex"]);
				SeachSel1.ValueIndex=int.Parse(cookie.Values["valueindex"]);
				SeachSel1.ValueText=cookie.Values["valuetext"];

				SeachSel1.ValueFDate=cookie.Values["valuefdate"];
				SeachSel1.ValueTDate=cookie.Values["valuetdate"];
			}

			cookie=Request.Cookies["SeachSel2"];
			if (cookie!=null)
			{
				SeachSel2.Field=cookie.Values["field"];
				SeachSel2.CodeIndex=int.Parse(cookie.Values["codeindex"]);
				SeachSel2.ValueIndex=int.Parse(cookie.Values["valueindex"]);
				SeachSel2.ValueText=cookie.Values["valuetext"];

				SeachSel2.ValueFDate=cookie.Values["valuefdate"];
				SeachSel2.ValueTDate=cookie.Values["valuetdate"];
			}
		}

		/// <summary>
		/// 保存组合查询条件
		/// </summary>
		private void SaveSelCookie()
		{
			// Writes one cookie per control, with six keys each. These are the same keys
			// SeachSelIni reads back. No Expires is set, so the browser keeps the cookies only for
			// its session.
			HttpCookie cookie=new HttpCookie("SeachSel3");
			cookie.Values.Add("field",SeachSel3.Field);
			cookie.Values.Add("codeindex",SeachSel3.CodeIndex.ToString());
			cookie.Values.Add("valueindex",SeachSel3.ValueIndex.ToString());
			cookie.Values.Add("valuetext",SeachSel3.ValueText);
			cookie.Values.Add("valuefdate",SeachSel3.ValueFDate);
			cookie.Values.Add("valuetdate",SeachSel3.ValueTDate);			
			Response.AppendCookie(cookie);	

			cookie=new HttpCookie("SeachSel4");
			cookie.Values.Add("field",SeachSel4.Field);
			cookie.Values.Add("codeindex",SeachSel4.CodeIndex.ToString());
			cookie.Values.Add("valueindex",SeachSel4.ValueIndex.ToString());
			cookie.Values.Add("valuetext",SeachSel4.ValueText);
			cookie.Values.Add("valuefdate",SeachSel4.ValueFDate);
			cookie.Values.Add("valuetdate",SeachSel4.ValueTDate);			
			Response.AppendCookie(cookie);	

			cookie=new HttpCookie("SeachSel1");
			cookie.Values.Add("field",SeachSel1.Field);
			cookie.Values.Add("codeindex",SeachSel1.CodeIndex.ToString());
			cookie.Values.Add("valueindex",SeachSel1.ValueIndex.ToString());
			cookie.Values.Add("valuetext",SeachSel1.ValueText);
			cookie.Values.Add("valuefdate",SeachSel1.ValueFDate);
			cookie.Values.Add("valuetdate",SeachSel1.ValueTDate);		
			Response.AppendCookie(cookie);	

			cookie=new HttpCookie("SeachSel2");
			cookie.Values.Add("field",SeachSel2.Field);
			cookie.Values.Add("codeindex",SeachSel2.CodeIndex.ToString());
			cookie.Values.Add("valueindex",SeachSel2.ValueIndex.ToString());
			cookie.Values.Add("valuetext",SeachSel2.ValueText);
			cookie.Values.Add("valuefdate",SeachSel2.ValueFDate);
			cookie.Values.Add("valuetdate",SeachSel2.ValueTDate);		
			Response.AppendCookie(cookie);
		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			//数据库文件地图
			string exportDir = Guid.NewGuid().ToString("N");
			// A new GUID in "N" format (32 hex digits) gives each export its own folder under
			// ../out, so concurrent exports do not overwrite each other's jxsInfo.dbf.
			System.IO.Directory.CreateDirectory(Server.MapPath("../out/" + exportDir + "/"));
			DbFileMapDataSet fileMap=new DbFileMapDataSet(Server.MapPath("../out/" + exportDir + "/"),"jxsInfo",DbFileMapDataSet.TableType.DBF);

			//查询records
			DataSet ds=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, BuildDBFSQL());

			//转换
			string ff="";
			if (fileMap.Convert(ds))
			{
				ff=Nsoft.Common.PageBase.UrlBase+"/out/" + exportDir + "/jxsInfo.dbf";
				// The script is written straight into the response and opens the generated file's
				// URL in a new window.
				Response.Write("<script language=javascript>window.open('"+ff+"')</script>");
			}
			else
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
		
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Rebuilds the major list for the newly selected department, the same way BindDrop
			// does, and resets the choice to the placeholder.
			this.drpzy.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select zydm,zymc zymc from jxs_zyxx where ssyx='"+this.drpyx.SelectedValue+"'");
			this.drpzy.DataTextField="zymc";
			this.drpzy.DataValueField="zydm";
			this.drpzy.DataBind();			
			this.drpzy.Items.Insert(0,new ListItem("--请选择--",""));		
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e) 
		{
			// AspNetPager's NewPageIndex is already one-based, so it is stored unchanged.
			this.Session["jxsSearchpage"]=e.NewPageIndex;
			BindData();
		}
	
	}
}
