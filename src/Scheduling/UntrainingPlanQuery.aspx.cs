/*
 * Lists xj students by whether their xh appears in py_pyjh, filtered either by part of an xh or by
 * college, grade and category. Unlike the two review lists, Page_Load binds only on the first
 * request, and later rebinds come from the query, sort and pager handlers. BindDrop fills the
 * college list according to the session college value and fills the grade list from xj. BindSQL
 * feeds both the grid and the DBF export, so both apply the same filters. Page and sort state are
 * kept in the wtjpyjhcx session keys.
 */
namespace Gmis.Scheduling
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Microsoft.Web.UI.WebControls;
	using GmisData;
	using LogicLayer;
	using Belbedor.Common;

	/// <summary>
	///	培养计划提交情况查询
	/// </summary>
	public class UntrainingPlanQuery : Belbedor.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DropDownList CategoryDrop;
		protected System.Web.UI.WebControls.DropDownList CollegeDrop;
		protected System.Web.UI.WebControls.RadioButton UnsubmittedRadio;
		protected System.Web.UI.WebControls.RadioButton SubmittedRadio;
		protected System.Web.UI.WebControls.TextBox StudentNoBox;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.DropDownList GradeDrop;


		private void Page_Load(object sender, System.EventArgs e)
		{
			// On postback the grid keeps its last bound rows until a handler calls BindData, so a
			// changed filter shows nothing new until cmdQuery is clicked.
			if( !this.Page.IsPostBack )
			{ 
				BindDrop();
				BindData();
			}
		}

		//初始化DAGA
		private void BindData()
		{
			DataView dv = SqlData.ExecuteDataset( DbConfig.GetSetting() ,CommandType.Text,BindSQL()).Tables[0].DefaultView;
			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"人)";

			pager.PageSize=14;
			pager.RecordCount=dv.Count;
			pager.CurrentPageIndex=int.Parse(ts.IsNull(Session["wtjpyjhcxpage"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";	

			// The stored value follows the pager's numbering, so one is subtracted for the grid's
			// zero-based index.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["wtjpyjhcxpage"],"1").ToString())-1;
			dv.Sort=ts.IsNull(Session["wtjpyjhcxsort"],"").ToString();
			dgData.DataSource=dv;
			
			// If a smaller result leaves the stored page out of range, DataBind throws and the
			// grid is rebound on its last page.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}

		//构造SQL
		public string BindSQL()
		{

			string strsql="";
			// The mc lookup joins the first character of xsfl to zydm as the v_zy id; for example,
			// xsfl '1a' and zydm '0801' look up id '10801'.
			strsql="select a.xh,a.xm,yxmc=(select xsmc from py_xs where xsbh=a.yxsh),mc=(select zymc from v_zy where id=left(a.xsfl,1)+a.zydm),a.sjhm,case when a.status='1' then '在校' else '存档' end zt from xj a where 1=1";
			
			// A filled box overrides the college, grade and category drops. The check is
			// untrimmed, so a box of only spaces passes it and the trimmed pattern '%%' matches
			// every xh.
			if (StudentNoBox.Text!="")
			{
				strsql+=" and a.xh like '%"+StudentNoBox.Text.Trim().Replace("'","''")+"%'";
				if (SubmittedRadio.Checked)
					strsql+=" and a.xh in(select distinct xh from py_pyjh)";
				else
					strsql+=" and a.xh not in(select distinct  xh from py_pyjh)";
			}
			else
			{	
				if (CollegeDrop.SelectedValue!="")
					strsql+=" and a.yxsh='"+CollegeDrop.SelectedValue.Replace("'","''")+"'";

				if (GradeDrop.SelectedValue!="")
					strsql+=" and a.nj='"+GradeDrop.SelectedValue.Replace("'","''")+"'";
				
				if (CategoryDrop.SelectedValue!="")
					strsql+=" and a.xsfl='"+CategoryDrop.SelectedValue.Replace("'","''")+"'";
				
				// Submitted means the xh has at least one py_pyjh row; the other radio lists
				// students with none.
				if (SubmittedRadio.Checked)
					strsql+=" and a.xh in(select distinct xh from py_pyjh)";
				else
					strsql+=" and a.xh not in(select distinct xh from py_pyjh)";
			}
			// This fixed order reaches the export unchanged; in the grid a stored session sort,
			// when present, replaces it.
			strsql+=" order by a.xh,a.yxsh";
			return strsql;
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// One is added to the grid's zero-based index so the session holds the same numbering
			// as the pager, which BindData later reduces by one.
			Session["wtjpyjhcxpage"]=e.NewPageIndex+1;
			BindData();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			Session["wtjpyjhcxpage"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Repeating a column's sort makes it descending, and a further click returns to
			// ascending.
			if(ts.IsNull(Session["wtjpyjhcxsort"],"").ToString()==e.SortExpression)
				Session["wtjpyjhcxsort"]=e.SortExpression + " desc";
			else
				Session["wtjpyjhcxsort"]=e.SortExpression;
			BindData();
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
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void BindDrop()
		{
			// Session["Gmis_LoginUserYx"] must be set, because ToString is called on it directly.
			// lxsyxh is the xwhbh of the py_xs row for that value.
			string lxsyxh = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select xwhbh from py_xs where xsbh='" + Session["Gmis_LoginUserYx"].ToString() + "'"), "").ToString();
			if (Session["Gmis_LoginUserYx"].ToString() != "")
			{
				// A college whose xwhbh is not its own number lists only its own row, since the
				// like pattern carries no wildcards. When the two are equal, every py_xs row whose
				// xwhbh equals it is listed; for example, user value '03' with xwhbh '03' lists
				// all colleges under '03'.
				if (Session["Gmis_LoginUserYx"].ToString() != lxsyxh)
				{
					CollegeDrop.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs where xsbh like '" + Session["Gmis_LoginUserYx"].ToString() + "' order by xsbh").Tables[0].DefaultView;
					CollegeDrop.DataTextField = "xsmc";
					CollegeDrop.DataValueField = "xsbh";
					CollegeDrop.DataBind();
				}
				else
				{
					CollegeDrop.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs where xsbh in (select xsbh from py_xs where xwhbh='" + Session["Gmis_LoginUserYx"].ToString() + "')").Tables[0].DefaultView;
					CollegeDrop.DataTextField = "xsmc";
					CollegeDrop.DataValueField = "xsbh";
					CollegeDrop.DataBind();
				}
			}
			else
			{
				CollegeDrop.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs order by xsbh").Tables[0].DefaultView;
				CollegeDrop.DataTextField = "xsmc";
				CollegeDrop.DataValueField = "xsbh";
				CollegeDrop.DataBind();
			}

			// The blank choice is added only when there is no session college. Otherwise the first
			// real college is preselected, so the college filter always applies.
			if(Session["Gmis_LoginUserYx"].ToString()=="")
				CollegeDrop.Items.Insert(0,new ListItem("--请选择--",""));

			//绑定年级
			GradeDrop.DataSource = GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct nj from xj where isnull(nj,'')<>'' order by nj desc");
			GradeDrop.DataTextField="nj";
			GradeDrop.DataValueField="nj";
			GradeDrop.DataBind();
			// The blank "全部" value makes BindSQL skip the grade filter.
			GradeDrop.Items.Insert(0,new ListItem("全部",""));
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			// Each export gets a new 32-hex-digit directory, so two exports never write to the
			// same wtjrs.dbf.
			string exportDir = Guid.NewGuid().ToString("N");
			System.IO.Directory.CreateDirectory(Server.MapPath("../out/" + exportDir + "/"));
			DbFileMapDataSet dmds=new DbFileMapDataSet(Server.MapPath("../out/" + exportDir + "/"),"wtjrs",DbFileMapDataSet.TableType.Dbf);
			// The query runs again in full, without paging and with BindSQL's fixed order, not the
			// grid's session sort.
			DataSet ds =SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BindSQL());
			
			
			String url="";
			// On success, a script written into the response opens the file under UrlBase; if
			// Convert returns false, only a message is shown.
			if (dmds.Convert(ds) )
			{
				url=PageBase.UrlBase+"/out/" + exportDir + "/wtjrs.dbf";
				Response.Write("<script language=javascript>window.open('"+url+"')</script>");
			}
			else
			{
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!"); 
			}
		}

	}
}
