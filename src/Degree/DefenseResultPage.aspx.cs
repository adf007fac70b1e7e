/*
 * Lists graduate defense results filtered by the search controls and exports the same rows to a
 * print report. BuildSQL builds one query from student number, name, student type, department,
 * major, grade, pass status and defense date. BindData runs that query for the grid, and
 * Linkbutton2_Click runs it again for the report. The grid page index and sort expression are kept
 * in Session, so they carry over across postbacks and searches. The grid is bound only by the
 * search image, the radio buttons, sorting or paging, never on first load.
 */
namespace Gmis.Degree
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Text.RegularExpressions;
	
	using GmisData;
	using Nsoft.Common;
	using LogicLayer;
	using System.Collections;
	using System.Data.SqlClient;
	using System.Data.OleDb;
	using NsoftReport;


public class DefenseResultPage : PageBase
{
	#region Web 窗体设计器生成的代码
	override protected void OnInit(EventArgs e)
	{
		//
		// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
		//
		InitializeComponent();
		base.OnInit(e);
	}
		
#region 组件设计器生成的代码
	private void InitializeComponent()
	{
		this.RadioAll.CheckedChanged += new System.EventHandler(this.rdoqb_CheckedChanged);
		this.RadioFailed.CheckedChanged += new System.EventHandler(this.rdowtg_CheckedChanged);
		this.rdotg.CheckedChanged += new System.EventHandler(this.rdotg_CheckedChanged);
		this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
		this.Linkbutton2.Click += new System.EventHandler(this.Linkbutton2_Click);
		this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
		this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
		this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
		this.Image2.ServerClick+=new ImageClickEventHandler(Image2_ServerClick);
		this.Load += new System.EventHandler(this.Page_Load);

	}
#endregion
		   
	private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
	{
		// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
		// highlight.
		if(e.Item.ItemIndex>=0)
		{
			e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
			e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
		}
		// FindControl returns null in rows that lack LinkButton1, such as the header, so the
		// delete confirmation is attached only where the link exists.
		LinkButton lnkdel=(LinkButton)e.Item.FindControl("LinkButton1");
		if(lnkdel!=null)
			lnkdel.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");
	}
	private void dgData_PageIndexChanged(object source,
		System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
	{
		// Only the index is stored here; BindData reads it back and rebuilds the query from the
		// current filter controls.
		Session["page"]=e.NewPageIndex;
		this.BindData();
	}
	private void dgData_SortCommand(object source, 
		System.Web.UI.WebControls.DataGridSortCommandEventArgs e) 
	{
		// Clicking the same column toggles the order: "xh" becomes "xh desc". A third click
		// compares "xh desc" with "xh", finds no match, and sets the order back to ascending.
		if(ts.IsNull(Session["bydbjgxgsort"],"").ToString()==e.SortExpression)
			Session["bydbjgxgsort"]=e.SortExpression+" desc";
		else
			Session["bydbjgxgsort"]=e.SortExpression;
		this.BindData();
	}
	private void Image2_ServerClick(object sender, ImageClickEventArgs e)
	{
		this.BindData();
	}

		#endregion
		#region 变量声明和属性

	#endregion

		#region 页面初始化设置


	protected System.Web.UI.WebControls.Label lblNum;
	protected System.Web.UI.WebControls.LinkButton cmdRefresh;
	protected System.Web.UI.WebControls.HyperLink lnkExit;
	protected System.Web.UI.WebControls.DataGrid dgData;
	protected System.Web.UI.WebControls.DropDownList drpCode2;
	protected System.Web.UI.WebControls.TextBox TxtStudentName;
	protected System.Web.UI.WebControls.DropDownList drpCode1;
	protected System.Web.UI.WebControls.TextBox txtxhValue;
	protected System.Web.UI.WebControls.LinkButton Linkbutton2;
	protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
	protected SearchYxZy SearchYxZy1;
	protected SearchNj SearchNj1;
	protected System.Web.UI.WebControls.RadioButton RadioAll;
	protected System.Web.UI.WebControls.RadioButton RadioFailed;
	protected System.Web.UI.WebControls.RadioButton rdotg;
	protected System.Web.UI.WebControls.TextBox TxtDate;
	protected System.Web.UI.WebControls.DropDownList DrpStudentType;
	protected System.Web.UI.WebControls.TextBox TxtDateEnd;

	private void Page_Load(object sender, System.EventArgs e)
	{
		// Dropdowns are filled only on the first request; on postback they keep their items and
		// selections from view state.
		if(!Page.IsPostBack)
		{
			this.BindDrop();
		}
	}
	private void BindDrop()
	{
		this.SearchYxZy1.BindDrop(true);
		this.SearchNj1.BindDrop(true);
		string sql="select * from DM_XSLB ";

		this.DrpStudentType.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),
			CommandType.Text,sql).Tables[0].DefaultView;
		this.DrpStudentType.DataTextField="XSLB";
		this.DrpStudentType.DataValueField="XSLBM";
		this.DrpStudentType.DataBind();
		// The inserted first item has an empty value, which BuildSQL treats as no student-type
		// filter.
		this.DrpStudentType.Items.Insert(0,new ListItem("--请选择--",""));
	}
	private void BindData()
	{
		DataTable dtData=SqlData.ExecuteDataset(DbConfig.GetSetting(), 
			CommandType.Text, this.BuildSQL()).Tables[0];
		// The count covers every matching row, not just the rows on the current grid page.
		lblNum.Text="(共有"+dtData.Rows.Count.ToString()+"人)";
		// Session["page"] holds the grid page index set by paging; before any paging it falls back
		// to 0, which selects the first page. The index survives across searches, so a narrower
		// filter can leave it past the last page.
		dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["page"],"0").ToString());
		// Sorting the DefaultView reorders rows after the query's own order by a.xh; an empty
		// string keeps that order.
		dtData.DefaultView.Sort=ts.IsNull(this.Session["bydbjgxgsort"],"").ToString();
		dgData.DataSource=dtData.DefaultView;
		// DataBind throws when CurrentPageIndex is past the last page (for example index 3 when
		// the new filter leaves two pages); the retry moves to the last page. With zero rows
		// PageCount is 0, so the retry uses index 0.
		try
		{
			dgData.DataBind();
		}
		catch
		{
			dgData.CurrentPageIndex=Math.Max(0,dgData.PageCount-1);
			dgData.DataBind();
		}
	}

	private static string SqlText(string value)
	{
		// Doubles single quotes so the value stays inside its quoted SQL literal; null becomes an
		// empty string.
		return value==null?"":value.Replace("'","''");
	}
	private static string SqlOperator(string op)
	{
		// Accepts like or not like in any case, or one or two of = < > !, with optional
		// surrounding spaces; anything else, including null, becomes =. For example ">=" passes
		// through and "in" becomes "=".
		return op!=null && Regex.IsMatch(op,@"^\s*((not\s+)?like|[=<>!]{1,2})\s*$",RegexOptions.IgnoreCase)?op:"=";
	}

	public string BuildSQL()
	{
		string sql="select c.xslb,a.id,a.xh,Convert(varchar,a.dbrq,111) ";
		sql+="dbrq,a.lwlb,a.dbjss,a.dbbds,a.dbfjss,a.dbggs,a.cjbjs,e.mc as dbwyhmc,";
		// jl is 通过 when at least one xj_dblwxxb row for the student has status 2 or higher and
		// bydbtg '1', otherwise 未通过; the rdotg filter below uses the same condition.
		sql+="a.tys,a.qqs,a.fds,b.xm,b.nj,d.lwtm,jl=case when (select count(*) from xj_dblwxxb where status>=2 and bydbtg='1' and xh=a.xh)>0";
		sql+="then '通过' else '未通过' end,isnull(xs.xsmc,'') yx,isnull(zy.zymc,'') ";
		sql+="zy from xw_lwdbxx a  join xj b on a.xh=b.xh join v_zy zy on zy.id=left(b.xsfl,1)+b.zydm join py_xs xs ";
		sql+=" on xs.xsbh=b.yxsh join dm_xslb c on b.xslb=c.xslbm join xj_dblwxxb d on a.xh=d.xh ";
		// where 1=1 lets every optional filter below begin with " and".
		sql+="left join (select distinct bh,mc from by_dbwyhxx) e on a.dbwyhbh=e.bh where 1=1 ";
		//学号
		if(txtxhValue.Text!="")
		{
			// When the selected operator contains "like", the value is wrapped in % for a
			// substring match, so like with 2019 gives like '%2019%'.
			sql+=" and a.xh "+SqlOperator(drpCode1.SelectedValue)
				+(drpCode1.SelectedValue.IndexOf("like")>=0?" '%":" '")+SqlText(txtxhValue.Text)
				+(drpCode1.SelectedValue.IndexOf("like")>=0?"%'":" '");
		}
		//姓名
		if(TxtStudentName.Text!="")
		{
			sql+=" and b.xm "+SqlOperator(drpCode2.SelectedValue)
				+(drpCode2.SelectedValue.IndexOf("like")>=0?" '%":" '")+SqlText(TxtStudentName.Text)
				+(drpCode2.SelectedValue.IndexOf("like")>=0?"%'":" '");
		}
		//学生类别
		if(DrpStudentType.SelectedValue!="")
		{
			sql+=" and b.xslb ='"+SqlText(DrpStudentType.SelectedValue)+"'";
		}
		//院系
		if(this.SearchYxZy1.yxValue!="")
		{
			sql+=" and b.yxsh='"+SqlText(this.SearchYxZy1.yxValue)+"'";
		}
		//专业
		if(this.SearchYxZy1.zyValue!="")
		{
			sql+=" and b.zydm='"+SqlText(this.SearchYxZy1.zyValue)+"'";
		}
		//年级
		if(this.SearchNj1.njValue!="")
		{
			sql+=" and b.nj ='"+SqlText(SearchNj1.njValue)+"'";
		}
		// RadioAll adds no condition; the failed filter tests status 1 with bydbtg '0', which is
		// not the same test as the jl column.
		if(rdotg.Checked)
			sql+=" and a.xh in(select xh from xj_dblwxxb where status>=2 and bydbtg='1')";
		if(RadioFailed.Checked)
			sql+=" and a.xh in(select xh from xj_dblwxxb where status=1 and bydbtg='0')";
		// An end date alone is ignored, a start date alone matches that exact date, and both
		// together give an inclusive between range.
		if(TxtDate.Text.Trim()!="")
		{
			if(TxtDateEnd.Text.Trim()=="")
				sql+=" and a.dbrq='"+SqlText(TxtDate.Text)+"'";
			else
				sql+=" and a.dbrq between '"+SqlText(TxtDate.Text)+"' and '"+SqlText(TxtDateEnd.Text)+"'";
		}
		return sql+" order by a.xh";
	}

	private void cmdRefresh_Click(object sender, System.EventArgs e)
	{
		// A client-side redirect to the page path without its query string reloads the page and
		// resets the form; the Session paging and sort values remain.
		Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
	}
	private void Linkbutton2_Click(object sender, System.EventArgs e)
	{
		QueryDefBean queryBean=new QueryDefBean();

		ArrayList a=new ArrayList();
		ArrayList b=new ArrayList();

		DataTable srcData=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,this.BuildSQL()).Tables[0];

		a.Add(srcData);

		//设置列宽
		int[] wid=new int[]{8,8,8,12,25,10,8,8,8,10,20};
		//循环表格生成内容描述
		for(int i=0;i<dgData.Columns.Count-1;i++)
		{
			// The loop skips the last grid column. Every other column must be a BoundColumn whose
			// DataField names a column of srcData, and wid supplies its width by position.
			QueryDataItemBean queryDataItem=new QueryDataItemBean();

			BoundColumn bd=(BoundColumn)dgData.Columns[i];

			queryDataItem.setItemID(0);
			queryDataItem.setItemName(bd.DataField);
			queryDataItem.setLabel(bd.HeaderText);

			// Integer, double and decimal columns get type code 2; every other type gets 12.
			switch(srcData.Columns[bd.DataField.ToString()].DataType.ToString())
			{
				case "System.Int16":
					queryDataItem.setDataType(2);
					break;
				case "System.Int32":
					queryDataItem.setDataType(2);
					break;
				case "System.Int64":
					queryDataItem.setDataType(2);
					break;
				case "System.Double":
					queryDataItem.setDataType(2);
					break;
				case "System.Decimal":
					queryDataItem.setDataType(2);
					break;
				default:
					queryDataItem.setDataType(12);
					break;
			}
			//设置列宽				
			queryDataItem.setDisplayWidth(wid[i]);
			queryDataItem.setDisplayMask("");
			if(bd.DataField.Equals("GPICKLIST"))
				queryDataItem.setVisible(false);
			else
				queryDataItem.setVisible(true);

			b.Add(queryDataItem);
		}
		queryBean.setDataItems(b);
		queryBean.setResultSets(a);


		QueryModule module=new QueryModule();
		// dataToArray runs only after the data items and result sets are set, because it receives
		// the bean that holds both.
		queryBean=module.dataToArray(queryBean);

		queryBean.setQueryName("毕业答辩结果");
		queryBean.setQueryType(1);
		queryBean.setPrintPara("1,45,true");
		queryBean.setHeaderCenterText("");
		queryBean.setFooterLeftText("");
		queryBean.setFooterCenterText("共&S页 第&P页 打印日期:&D");
		queryBean.setFooterRightText("");
		queryBean.setColNumber(0);
		queryBean.setPageSize(0);
		queryBean.setBeginText("");
		queryBean.setEndText("");
		queryBean.setReportType(0);
		queryBean.setGroupItems("");
		queryBean.setRowItems("");
		queryBean.setColItems("");
		queryBean.setTempUrl("");
		queryBean.setTitle("毕业答辩结果");

		// This session key matches the reportID passed to doPrint.aspx, which opens in a new
		// window once this postback returns.
		Session["wjxstjReport"]=queryBean;
		
		this.Page.RegisterStartupScript("1",
			"<script language=javascript>window.open('"+UrlBase+"/NsoftReport/doPrint.aspx?reportID=wjxstjReport')</script>");
	}

	#endregion
	#region 页面事件处理
	
	private void RadioButtonList1_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		this.BindData();
	}
	/// <summary>
	/// When a radio button's checked state changes, the next postback rebinds the grid with the new
	/// status filter.
	/// </summary>
	private void rdoqb_CheckedChanged(object sender, System.EventArgs e)
	{
		this.BindData();
	}
	private void rdowtg_CheckedChanged(object sender, System.EventArgs e)
	{
		this.BindData();
	}
	private void rdotg_CheckedChanged(object sender, System.EventArgs e)
	{
		this.BindData();
	}
	
	#endregion
}
}
