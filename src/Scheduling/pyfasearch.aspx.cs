/*
 * Builds a searchable, sortable and paged grid of rows from py_pyfa_m for one category, one year
 * and an optional faculty, and opens a print window for a chosen row. On first load the three
 * drop-downs are filled before the grid, because BuildSQL reads their selections to compose the
 * query. Every search, sort or page change calls BindData again, which re-runs the whole query and
 * rebinds. The current page (1-based) and the sort expression live in Session, so they survive
 * postbacks and are shared by both pagers.
 */
namespace Gmis.Scheduling
{
	#region Using
	
	using System;
	using System.Data;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.OleDb;
	using GmisData;
	using System.Web.Security;
	using Nsoft.Common;
	using Wuqi.Webdiyer;
	#endregion

	public class pyfasearch :  PageBase
	{
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		/// <summary>
		/// Category selector; its value picks the query branch in BuildSQL and the grid's column-2
		/// header in BindData.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList droxslb;
		protected System.Web.UI.WebControls.DropDownList drond;
		protected System.Web.UI.WebControls.DropDownList drpyx;
		/// <summary>
		/// External pager; its page index is 1-based, unlike the DataGrid's 0-based index.
		/// </summary>
		protected AspNetPager pager;

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		private void InitializeComponent()
		{    
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.pager.PageChanged += new PageChangedEventHandler(pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Drop-down selections are kept across postbacks by view state, so they are bound only
			// on the first request.
			if(!this.Page.IsPostBack)
			{
				BindDrop();
				BindDropnd();
				BindData();
			}
		}

		private void BindDrop()
		{
			drpyx.DataSource=GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs order by xsbh").Tables[0].DefaultView;
			drpyx.DataTextField="xsmc";
			drpyx.DataValueField="xsbh";
			drpyx.DataBind();
			// A blank item at index 0 is selected by default, so BuildSQL adds no faculty filter
			// until the user picks one.
			drpyx.Items.Insert(0,new ListItem("--请选择--",""));
		}

		private void BindData()
		{						
			string sql;
			sql=BuildSQL();
			DataView dv = GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql).Tables[0].DefaultView;
			if (droxslb.SelectedValue=="20")
				dgData.Columns[2].HeaderText="领域(教委)代码";
			else
				dgData.Columns[2].HeaderText="教委专业代码";
			// No row filter is set on the view, so the table row count equals dv.Count.
			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"条记录)";
			
			pager.PageSize=14;
			pager.RecordCount=dv.Count;

			// A missing session page falls back to page 1.
			pager.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["pyfa_searchprintpage"],"1").ToString());
			pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
					pager.CustomInfoText +=" 总页数：<font color='blue'><b>" + pager.PageCount.ToString()+ "</b></font>";
					pager.CustomInfoText +=" 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString()+ "</b></font>";
					pager.CustomInfoText +=" 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录";

			// The session holds a 1-based page, so one is subtracted for the DataGrid.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["pyfa_searchprintpage"],"1").ToString())-1; 
			dv.Sort=ts.IsNull(this.Session["pyfa_searchprintsort"],"").ToString();
			dgData.DataSource=dv;
			try{
			dgData.DataBind();
			}
			catch{
				// If binding fails, for example when a stored page lies past the end after a
				// narrower search, the grid moves to the last page PageCount reports and binds
				// again.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();				
			}

		}

		/// <summary>
		/// Doubles single quotes for use inside a quoted SQL literal; null becomes an empty string.
		/// </summary>
		private static string SqlQuote(string value)
		{
			if(value==null)
				return "";
			return value.Replace("'","''");
		}

        public string BuildSQL()
		{
			string Strsql="";
			// Any value outside the six cases below, including empty, leaves the query as an empty
			// string.
			if(droxslb.SelectedValue!="")
			{
				switch (droxslb.SelectedValue)
				{
					case "10":
						Strsql="select a.zydm,b.mc zymc,a.xsfl,b.jwzydm,a.nd,a.xwxf,a.zxf";
						Strsql+=" from py_pyfa_m a left join py_zy b on a.zydm=b.zydm ";
						Strsql+=" left join py_xs_zy c on b.zydm=c.zydm ";
						Strsql+=" where xsfl='10' and c.xslb='0'and a.zxf is not null and  a.zxf!=0 ";
						if(drpyx.SelectedValue!="")
							Strsql+=" and c.xsbh='"+SqlQuote(drpyx.SelectedValue)+"' ";
						// The year filter is always added; the faculty value, when chosen, filters
						// both c.xsbh and a.yxsh.
						Strsql=Strsql+" and a.nd='"+SqlQuote(drond.SelectedValue)+"'"+(drpyx.SelectedValue!=""?" and a.yxsh='"+SqlQuote(drpyx.SelectedValue)+"'":"");
						break;
					case "12":
						Strsql="select a.zydm,b.mc zymc,a.xsfl,b.jwzydm,a.nd,a.xwxf,a.zxf";
						Strsql+=" from py_pyfa_m a left join py_zy b on a.zydm=b.zydm ";
						Strsql+=" left join py_xs_zy c on b.zydm=c.zydm ";
						Strsql+=" where xsfl='12' and c.xslb='0'and a.zxf is not null and  a.zxf!=0 ";
						if(drpyx.SelectedValue!="")
							Strsql+=" and c.xsbh='"+SqlQuote(drpyx.SelectedValue)+"' ";
						Strsql=Strsql+" and a.nd='"+SqlQuote(drond.SelectedValue)+"'"+(drpyx.SelectedValue!=""?" and a.yxsh='"+SqlQuote(drpyx.SelectedValue)+"'":"");
						break;
					case "11":
						Strsql="select a.zydm,b.mc zymc,a.xsfl,b.jwzydm,a.nd,a.xwxf,a.zxf";
						Strsql+=" from py_pyfa_m a left join py_zy b on a.zydm=b.zydm ";
						Strsql+=" left join py_xs_zy c on b.zydm=c.zydm ";
						// Categories 11 and 31 also require b.sfbszy='1'.
						Strsql+=" where xsfl='11' and c.xslb='0' and b.sfbszy='1' and a.zxf is not null and  a.zxf!=0 ";
						if(drpyx.SelectedValue!="")
							Strsql+=" and c.xsbh='"+SqlQuote(drpyx.SelectedValue)+"' ";
						Strsql=Strsql+" and a.nd='"+SqlQuote(drond.SelectedValue)+"'"+(drpyx.SelectedValue!=""?" and a.yxsh='"+SqlQuote(drpyx.SelectedValue)+"'":"");
						break;
					case "20":
						// Category 20 takes names from xk_sbxwzy and requires c.xslb='1'; the
						// other categories use py_zy with c.xslb='0'.
						Strsql="select a.zydm,b.xwzymc zymc,a.xsfl,b.jwzydm,a.nd,a.xwxf,a.zxf";
						Strsql+=" from py_pyfa_m a left join xk_sbxwzy b on a.zydm=b.xwzydm ";
						Strsql+=" left join py_xs_zy c on b.xwzydm=c.zydm ";
						Strsql+=" where xsfl='20' and c.xslb='1' and a.zxf is not null and  a.zxf!=0 ";
						if(drpyx.SelectedValue!="")
							Strsql+=" and c.xsbh='"+SqlQuote(drpyx.SelectedValue)+"' ";
						Strsql=Strsql+" and a.nd='"+SqlQuote(drond.SelectedValue)+"'"+(drpyx.SelectedValue!=""?" and a.yxsh='"+SqlQuote(drpyx.SelectedValue)+"'":"");
						break;
					case "30":
						Strsql="select a.zydm,b.mc zymc,a.xsfl,b.jwzydm,a.nd,a.xwxf,a.zxf";
						Strsql+=" from py_pyfa_m a left join py_zy b on a.zydm=b.zydm ";
						Strsql+=" left join py_xs_zy c on b.zydm=c.zydm ";
						Strsql+=" where xsfl='30' and c.xslb='0' and a.zxf is not null and  a.zxf!=0 ";
						if(drpyx.SelectedValue!="")
							Strsql+=" and c.xsbh='"+SqlQuote(drpyx.SelectedValue)+"' ";
						Strsql=Strsql+" and a.nd='"+SqlQuote(drond.SelectedValue)+"'"+(drpyx.SelectedValue!=""?" and a.yxsh='"+SqlQuote(drpyx.SelectedValue)+"'":"");
						break;
					case "31":
						Strsql="select a.zydm,b.mc zymc,a.xsfl,b.jwzydm,a.nd,a.xwxf,a.zxf";
						Strsql+=" from py_pyfa_m a left join py_zy b on a.zydm=b.zydm ";
						Strsql+=" left join py_xs_zy c on b.zydm=c.zydm and a.zxf is not null and  a.zxf!=0  ";
						Strsql+=" where xsfl='31' and c.xslb='0' and b.sfbszy='1'";
						if(drpyx.SelectedValue!="")
							Strsql+=" and c.xsbh='"+SqlQuote(drpyx.SelectedValue)+"' ";
						Strsql=Strsql+" and a.nd='"+SqlQuote(drond.SelectedValue)+"'"+(drpyx.SelectedValue!=""?" and a.yxsh='"+SqlQuote(drpyx.SelectedValue)+"'":"");
						break;
				}
			}
			return Strsql;
		
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The DataGrid's 0-based index is stored as 1-based to match the pager's convention.
			Session["pyfa_searchprintpage"]=e.NewPageIndex+1;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colours.
			if (e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The row's data key identifies the selected row and, together with the current filter
			// values, is passed to the print page opened in a window named 'Teacher'.
			string zydm=this.dgData.DataKeys[e.Item.ItemIndex].ToString();
			string mm="window.open('pyfaprint.aspx?zydm="+zydm+"&xslb="+droxslb.SelectedValue+"&nd="+drond.SelectedValue+"&yxsh="+drpyx.SelectedValue+"','Teacher');";
			Response.Write("<SCRIPT>"+mm+"</SCRIPT>");
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column toggles direction: first "nd", then "nd desc"; a third
			// click compares "nd desc" with "nd", finds no match and goes back to "nd".
			if (ts.IsNull(this.Session["pyfa_searchprintsort"],"").ToString()==e.SortExpression)
				this.Session["pyfa_searchprintsort"]=e.SortExpression+" desc";
			else
				this.Session["pyfa_searchprintsort"]=e.SortExpression;
			BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}


		private void BindDropnd()
		{
			// Years are listed newest first, with no blank item, so the latest year is selected by
			// default and BuildSQL always has a year to filter on.
			string strsql="select DISTINCT nd  from py_pyfa_m order by nd desc"; 
            drond.DataSource=GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strsql);
			drond.DataTextField="nd";
			drond.DataValueField="nd";
			drond.DataBind();
		}

        private void pager_PageChanged(object src, PageChangedEventArgs e)
        {
            // The pager's new index is already 1-based, so it is stored unchanged.
            Session["pyfa_searchprintpage"] = e.NewPageIndex;
            BindData();
        }

  }
}
