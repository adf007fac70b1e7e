/*
 * Shows a pageable, sortable grid of students from xj, filtered by a status choice and by the
 * entry chosen in drods. On the first request BindDrop fills DepartmentList from py_xs, then fills
 * drods from xk_dsxx for the selected department, with the query shape picked by xxdm(). The query
 * button, the refresh link and the status list all call BindData. BindData runs BuildSQL and
 * restores the page index and sort order from the session keys dsxdxssearchpage and
 * dsxdxssearchsort.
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


namespace Gmis.DisciplineBuild.TutorInfo
{
	/// <summary>
	/// dssdxsSearch 的摘要说明。
	/// </summary>
	public class dssdxsSearch : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.RadioButtonList StatusList;
		protected System.Web.UI.WebControls.DropDownList DepartmentList;
		/// <summary>
		/// Its SelectedValue is the dsbh filter that BuildSQL always appends to the student query.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList drods;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
	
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
			this.DepartmentList.SelectedIndexChanged += new System.EventHandler(this.droyx_SelectedIndexChanged);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.StatusList.SelectedIndexChanged += new System.EventHandler(this.drozt_SelectedIndexChanged);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// The lists are filled only on the first request, so a postback does not rebind them
			// and reset the user's selections.
			if (!this.Page.IsPostBack)
			{
				BindDrop();
			}
				
		
		
			
			
		}
		private void BindDrop()
		{
			// A non-empty Gmis_LoginUserYx session value limits the list to that one department;
			// otherwise every row of py_xs is listed, ordered by xsbh.
			if (ts.IsNull(Session["Gmis_LoginUserYx"],"").ToString()!="")
			{
				DepartmentList.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs where xsbh='"+ts.IsNull(Session["Gmis_LoginUserYx"],"").ToString().Replace("'","''")+" ' order by xsbh").Tables[0].DefaultView ;
			}
			else
			{
				DepartmentList.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs order by xsbh").Tables[0].DefaultView;
			}
			DepartmentList.DataTextField="xsmc";
			DepartmentList.DataValueField="xsbh";
			DepartmentList.DataBind();
			//----
            if (xxdm() == "10107")
			{
				// Nothing has been chosen yet, so DepartmentList.SelectedValue is the first bound
				// department. For "10107" an entry matches when its cszym, cszym1 or cszym2 is a
				// zydm linked to that department with xslb '0'.
				drods.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,"select * from xk_dsxx where cszym in (select zydm from py_xs_zy where xslb='0' and  xsbh='"+DepartmentList.SelectedValue.Replace("'","''")+"') or cszym1 in (select zydm from py_xs_zy where xslb='0' and  xsbh='"+DepartmentList.SelectedValue.Replace("'","''")+"')  or cszym2 in (select zydm from py_xs_zy where xslb='0' and  xsbh='"+DepartmentList.SelectedValue.Replace("'","''")+"')  ");
				drods.DataTextField="dsxm";
				drods.DataValueField="dsbh";
				drods.DataBind();
			}
			else
			{
				drods.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,"select * from xk_dsxx where yxsh='"+DepartmentList.SelectedValue.Replace("'","''")+"' ");
				drods.DataTextField="dsxm";
				drods.DataValueField="dsbh";
				drods.DataBind();
			}

			
		}



		private void BindData()
		{
			string strsql;
			DataView dv;

			strsql=BuildSQL();
			dv= SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strsql).Tables[0].DefaultView ;
			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"人)";
			dgData.CurrentPageIndex=Int32.Parse(ts.IsNull(Session["dsxdxssearchpage"],"0").ToString());
			dv.Sort=ts.IsNull(Session["dsxdxssearchsort"],"").ToString();
			
			dgData.DataSource= dv;
			// A stored page index past the last page makes DataBind throw, for example index 4
			// after a new filter leaves only 2 pages. The retry then shows the last page instead.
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

		public string BuildSQL()
		{
			string strsql;
			// Each name xm becomes a link that opens student_info1.aspx for that xh in a new
			// window; &, < and > are escaped first so the name renders as text.
			strsql="select xh,'<a href=# onclick=javascript:window.open(''"+UrlBase+"/xjgl/student_info1.aspx?studentid='+xh+'&Action=view'','''',''toolbar=yes,scrollbar=yes;status=yes,resizable=yes'') >'+replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm, ";
			strsql=strsql+"zy=(select zymc from v_zy where id=left(a.xsfl,1)+a.zydm),byzh,xwzh,fpdw,lwtm=(select lwtm from xj_dblwxxb where xh=a.xh) from xj a where 1=1 ";
			if (StatusList.SelectedValue=="1")
			{
				strsql=strsql+ "  and status='1'";
			}
			if (StatusList.SelectedValue=="2")
			{
				strsql=strsql+ " and status='2'";
			}

			strsql=strsql+" and dsbh='"+this.drods.SelectedValue.Replace("'","''")+"'";

			return strsql;
		}

	
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// The index is stored before BindData because BindData reads the page index from the
			// session, not from this event.
			Session["dsxdxssearchpage"]=e.NewPageIndex;
			BindData();
		}




		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
		
			// Header, footer and pager items have a negative ItemIndex, so only data rows get the
			// hover colours.
			if (e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Repeated clicks toggle the order. Clicking xh stores "xh", clicking it again stores
			// "xh desc", and a third click stores "xh" again because "xh desc" no longer equals
			// "xh".
			if (ts.IsNull(Session["dsxdxssearchsort"],"").ToString()==e.SortExpression)
				Session["dsxdxssearchsort"]=e.SortExpression+" desc";
			else
				Session["dsxdxssearchsort"]=e.SortExpression;
			BindData();
		}



	
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void drozt_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void droyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            // Rebinds only drods, ordered by dsxm, using the same two query shapes as BindDrop;
            // the grid keeps its old results until another event calls BindData.
            if (xxdm() == "10107")
                drods.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from xk_dsxx where cszym in (select zydm from py_xs_zy where xslb='0' and  xsbh='" + DepartmentList.SelectedValue.Replace("'","''") + "') or cszym1 in (select zydm from py_xs_zy where xslb='0' and  xsbh='" + DepartmentList.SelectedValue.Replace("'","''") + "')  or cszym2 in (select zydm from py_xs_zy where xslb='0' and  xsbh='" + DepartmentList.SelectedValue.Replace("'","''") + "') order by dsxm");
            else
                drods.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from xk_dsxx where yxsh='" + DepartmentList.SelectedValue.Replace("'","''") + "' order by dsxm");
            drods.DataTextField = "dsxm";
            drods.DataValueField = "dsbh";
            drods.DataBind();
		}

	  

		

		
	}
}
