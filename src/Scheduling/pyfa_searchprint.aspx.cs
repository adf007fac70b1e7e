/*
 * A query-and-print page for training plans. StudentTypeDropDown picks one of six xsfl values,
 * drond picks one of the distinct py_pyfa_m.nd values, and SearchYx1 picks a department. BuildSQL
 * builds the select for that choice, and BindData runs it with the current control values, keeping
 * paging and sorting in the session keys pyfa_searchprintpage and pyfa_searchprintsort. The grid's
 * delete command opens a print window for the chosen row instead of deleting anything.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using System.Data.SqlClient;

namespace Gmis.Scheduling
{
	/// <summary>
	/// 说  明：培养方案管理-培养方案查询打印
	/// </summary>
	public class pyfa_searchprint : Nsoft.Common.PageBase
	{
		//================================= 页面控件声明 =================================
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.DropDownList StudentTypeDropDown;
		protected System.Web.UI.WebControls.DropDownList drond;
		protected Wuqi.Webdiyer.AspNetPager pager;
		//======================= 页面对象声明 =======================

		protected Gmis.SearchYx SearchYx1;

		//======================= 页面加载事件 =======================
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
				
				BindDrop();
				BindDropnd();
				// Must follow BindDropnd, because @nd is read from drond.SelectedValue. On first
				// load that is the first item, the largest value under the descending order.
				BindData();
			}
		}
		//绑定下拉列表：
		private void BindDrop()
		{
			this.SearchYx1.BindDrop(true);
		}

		private void BindData()
		{
			string SQL=this.BuildSQL();
			SqlConnection objConn=new SqlConnection(DbConfig.GetSetting());
			SqlCommand objCmd=new SqlCommand(SQL,objConn);
			// Both parameters are added even when BuildSQL leaves @yxsh out for an empty
			// department. A SqlCommand may carry parameters that its text does not use.
			objCmd.Parameters.Add(new SqlParameter("@yxsh",this.SearchYx1.yxValue));
			objCmd.Parameters.Add(new SqlParameter("@nd",this.drond.SelectedValue));
			DataSet ds=new DataSet();
			new SqlDataAdapter(objCmd).Fill(ds);
			DataView dv = ds.Tables[0].DefaultView;
			// Case "20" selects jwzydm from xk_sbxwzy rather than py_zy, so the third column's
			// header text is switched to match.
			if(this.StudentTypeDropDown.SelectedValue=="20")
				this.dgData.Columns[2].HeaderText="领域(教委)代码";
			else
				this.dgData.Columns[2].HeaderText="教委专业代码";
			//初始化数据列表的行数和列数标志:
			this.lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"条记录)";

			this.pager.PageSize=14;
			this.pager.RecordCount=dv.Count;
			// The stored page is treated as 1-based and defaults to "1". The grid gets the same
			// value minus one below.
			this.pager.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["pyfa_searchprintpage"],"1").ToString());
			this.pager.CustomInfoText = "记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font> 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font> 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font> 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录" ;
			
			this.dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["pyfa_searchprintpage"],"1").ToString())-1;
			dv.Sort=ts.IsNull(this.Session["pyfa_searchprintsort"],"").ToString();
			this.dgData.DataSource=dv;

			// A stored page past the end makes DataBind throw, and the retry falls back to the
			// grid's last page.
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

		//根据查询条件，生成数据查询语句
		public string BuildSQL()
		{
			string strSql="";
			// An empty selection, or any value other than the six cases, leaves strSql as "", and
			// running an empty command text makes Fill throw.
			if (!this.StudentTypeDropDown.SelectedValue.Equals(""))
			{
				switch(this.StudentTypeDropDown.SelectedValue)
				{
					case "10":
						strSql="select a.zydm,b.mc zymc,a.xsfl,b.jwzydm,a.nd,a.xwxf,a.zxf,a.zgxf";
						strSql+=" from py_pyfa_m a left join py_zy b on a.zydm=b.zydm ";
						strSql+=" left join py_xs_zy c on b.zydm=c.zydm ";
						// Each case keeps only rows with a non-null, non-zero zxf. The department
						// conditions are added only when yxValue is non-empty, so an empty
						// department lists plans for every department.
						strSql+=" where xsfl='10' and c.xslb='0'and a.zxf is not null and  a.zxf!=0 ";
						// The department conditions are added only for a non-empty department.
						if (!this.SearchYx1.yxValue.Equals(""))
							strSql=strSql+ " and c.xsbh=@yxsh and a.yxsh=@yxsh ";
						strSql=strSql+" and a.nd=@nd";
						break;
					case "12":
						strSql="select a.zydm,b.mc zymc,a.xsfl,b.jwzydm,a.nd,a.xwxf,a.zxf,a.zgxf";
						strSql+=" from py_pyfa_m a left join py_zy b on a.zydm=b.zydm ";
						strSql+=" left join py_xs_zy c on b.zydm=c.zydm ";
						strSql+=" where xsfl='12' and c.xslb='0'and a.zxf is not null and  a.zxf!=0 ";
						if (!this.SearchYx1.yxValue.Equals(""))
							strSql=strSql+ " and c.xsbh=@yxsh and a.yxsh=@yxsh ";
						strSql=strSql+" and a.nd=@nd";
						break;


					case "11":
						strSql="select a.zydm,b.mc zymc,a.xsfl,b.jwzydm,a.nd,a.xwxf,a.zxf,a.zgxf";
						strSql+=" from py_pyfa_m a left join py_zy b on a.zydm=b.zydm ";
						strSql+=" left join py_xs_zy c on b.zydm=c.zydm ";
						// Case "11" also requires b.sfbszy='1'.
						strSql+=" where xsfl='11' and c.xslb='0' and b.sfbszy='1' and a.zxf is not null and  a.zxf!=0 ";
						if (!this.SearchYx1.yxValue.Equals(""))
							strSql=strSql+ " and c.xsbh=@yxsh and a.yxsh=@yxsh ";
						strSql=strSql+" and a.nd=@nd";
						break;
					case "20":
						// Case "20" joins xk_sbxwzy on xwzydm and requires c.xslb='1', while the
						// other cases use py_zy and xslb '0'.
						strSql="select a.zydm,b.xwzymc zymc,a.xsfl,b.jwzydm,a.nd,a.xwxf,a.zxf,a.zgxf";
						strSql+=" from py_pyfa_m a left join xk_sbxwzy b on a.zydm=b.xwzydm ";
						strSql+=" left join py_xs_zy c on b.xwzydm=c.zydm ";
						strSql+=" where xsfl='20' and c.xslb='1' and a.zxf is not null and  a.zxf!=0 ";
						if (!this.SearchYx1.yxValue.Equals(""))
							strSql=strSql+ " and c.xsbh=@yxsh and a.yxsh=@yxsh ";
						strSql=strSql+" and a.nd=@nd";
						break;
					case "30":
						strSql="select a.zydm,b.mc zymc,a.xsfl,b.jwzydm,a.nd,a.xwxf,a.zxf,a.zgxf";
						strSql+=" from py_pyfa_m a left join py_zy b on a.zydm=b.zydm ";
						strSql+=" left join py_xs_zy c on b.zydm=c.zydm ";
						strSql+=" where xsfl='30' and c.xslb='0' and a.zxf is not null and  a.zxf!=0 ";
						if (!this.SearchYx1.yxValue.Equals(""))
							strSql=strSql+ " and c.xsbh=@yxsh and a.yxsh=@yxsh ";
						strSql=strSql+" and a.nd=@nd";
						break;
					case "31":
						strSql="select a.zydm,b.mc zymc,a.xsfl,b.jwzydm,a.nd,a.xwxf,a.zxf,a.zgxf";
						strSql+=" from py_pyfa_m a left join py_zy b on a.zydm=b.zydm ";
						// Here the zxf conditions sit in the join's ON clause. Because WHERE then
						// requires c.xslb='0', rows that fail them get a null c and still drop
						// out.
						strSql+=" left join py_xs_zy c on b.zydm=c.zydm and a.zxf is not null and  a.zxf!=0  ";
						strSql+=" where xsfl='31' and c.xslb='0' and b.sfbszy='1'";
						if (!this.SearchYx1.yxValue.Equals(""))
							strSql=strSql+ " and c.xsbh=@yxsh and a.yxsh=@yxsh ";
						strSql=strSql+" and a.nd=@nd";
						break;
				}
				

			}

			return strSql;
		}

		//======================= 控件事件 =======================

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.pager.PageChanged +=new Wuqi.Webdiyer.PageChangedEventHandler(pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region 页面事件

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData() ;
		}


		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.Session["pyfa_searchprintpage"]=e.NewPageIndex;

			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			//如果是绑定数据行
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}			

		}
		
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string strzydm;
			// The code comes from the grid's DataKeys for this row, not from cell text.
			strzydm=this.dgData.DataKeys[e.Item.ItemIndex].ToString();

			string strurl;
			// The script opens pyfaprint.aspx in a window named 'Teacher', passing the current
			// control values. It is written straight into the response, so it runs when the page
			// reloads.
			strurl="window.open('pyfaprint.aspx?zydm="+strzydm+"&xslb="+this.StudentTypeDropDown.SelectedValue+"&nd="+this.drond.SelectedValue+"&yxsh="+this.SearchYx1.yxValue+"','Teacher');";
			this.Response.Write("<SCRIPT>"+strurl+"</SCRIPT>");
		}

		#region 排序-----------------------------------------------
		
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{		
			// Clicking the same column again appends " desc", and any other click resets to
			// ascending order on the new column.
			if (ts.IsNull(this.Session["pyfa_searchprintsort"],"").ToString()== e.SortExpression )   //简单的反向排序
				this.Session["pyfa_searchprintsort"]=e.SortExpression+" desc";
			else
				this.Session["pyfa_searchprintsort"]=e.SortExpression;

			BindData();
		}
		#endregion

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		#endregion

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void BindDropnd()
		{
			// Each distinct value appears once, newest-sorting first. This list is what limits the
			// @nd choices in BindData.
			string strsql="select DISTINCT nd  from py_pyfa_m order by nd desc";
			drond.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text ,strsql);
			drond.DataTextField = "nd";
			drond.DataValueField = "nd";
			drond.DataBind();
		}

		

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e) 
		{

			this.Session["pyfa_searchprintpage"]=e.NewPageIndex;

			BindData();
		}
		
		

		

	}
}
