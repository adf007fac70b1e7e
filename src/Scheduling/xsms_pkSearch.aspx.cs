/*
 * Lists the class-offering rows of py_kkbj for one term in dgData, optionally narrowed by the
 * department chosen in SearchYx1 and by the chkrs box, and shows the row count in lblNum. The
 * query is built only by BuildSQL, and it reads the controls' current values. On first load the
 * term list is bound before BuildSQL runs. The search button, refresh link and checkbox all rebind
 * through BuildSQL. Linkbutton1 runs the same query again, describes its columns from the grid in
 * a QueryDefBean, stores that bean in Session and opens the print page with the same key.
 */
namespace Gmis.Scheduling
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;
	using Nsoft.Common;
	using GmisData;
	using NsoftReport;



	/// <summary>
	/// xsms_pkSearch 的摘要说明。
	/// </summary>
	public class xsms_pkSearch : PageBase
	{
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DropDownList drpxq;
		protected System.Web.UI.WebControls.CheckBox chkrs;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected SearchYx SearchYx1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!this.Page.IsPostBack)
			{
				// BindDrop must run first, because BuildSQL reads drpxq.SelectedValue and the list
				// only has a selected item once it is bound.
				BindDrop();
				BindData();
			}
		}

		private void BindDrop()
		{
			this.SearchYx1.BindDrop(true);

			string strSql;
			// Sorting by termcode descending makes the largest termcode the first item, and so the
			// default selection after DataBind.
			strSql="select * from PY_tabTerm order by termcode desc ";
			DataView dv;
			dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql).Tables[0].DefaultView;
			drpxq.DataSource=dv;
			drpxq.DataTextField="termname";
			drpxq.DataValueField="termcode";
			drpxq.DataBind();
		}

		private void BindData()
		{
			string strSql;
			strSql=BuildSQL();
			DataView dv;
			dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql).Tables[0].DefaultView;
			// The count covers the whole result table, not just the rows on the grid's current
			// page.
			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"条记录)";
			dgData.DataSource=dv;
			// When DataBind fails, for example because a smaller result leaves CurrentPageIndex
			// past the last page, the grid moves to its last page and binds again.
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
		/// <summary>
		/// 组合查询条件
		/// </summary>
		public string BuildSQL()
		{
			
			//查询语句
			String tsql= "select id,termcode,bjmc,kcbh,yx,kcmc,kccs,kcxf" + 
							",kczxs,zjjsbh,fjjs,jsbh" + 
							",case when kkfs='1' then '网上选课' when kkfs='0' then '人工安排' end kkfs" + 
							",rnrs,rnbxrs,rnxxrs,xkrs,sksj,bz,";
			// Both subqueries are matched to each outer row: the address comes from jsbh and the
			// teacher name from zjjsbh. The kkfs CASE gives NULL for any value other than '1' or
			// '0'.
			tsql+="jsdz=(select dz from py_jsjbxx where jslbh=py_kkbj.jsbh)," ;
			tsql+="  zjjsmc=(select jsxm from py_rkjs where jsbh=py_kkbj.zjjsbh ),sksj";


			tsql+=" from py_kkbj";
			// Single quotes are doubled so the selected value stays inside the SQL string literal.
			tsql+="  where termcode='" + drpxq.SelectedValue.Replace("'","''") +"'";

			// An empty yxValue adds no department condition, so every department of the term is
			// listed.
			if(SearchYx1.yxValue !="")
				tsql=tsql + " and yx='" + (SearchYx1.yxValue+"").Replace("'","''") +"'";
				
			// With chkrs checked, only rows whose xkrs is 5 or less are returned.
			if (chkrs.Checked)
				tsql+=" and  xkrs<=5" ;
	
		
			tsql+=" order by kcbh "; 
			return tsql;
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
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.chkrs.CheckedChanged += new System.EventHandler(this.chkrs_CheckedChanged);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		
		#endregion

		
  
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}


		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}
		
		
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			
			
			BindData();
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			
			
			BindData();
		}

		private void chkrs_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
			QueryDefBean oreportobject = new QueryDefBean();
			DataTable dt1 = new DataTable();
			System.Collections.ArrayList rss = new System.Collections.ArrayList();
			System.Collections.ArrayList dil = new System.Collections.ArrayList();
			dt1 = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,this.BuildSQL()).Tables[0];
			rss.Add(dt1);
			// Widths are matched to grid columns by position: column i gets icellwidths[i].
			int[] icellwidths ={ 10,10,10,30,10,10,10,10,10,10};
			// The loop stops at Columns.Count-1, so the grid's last column is never exported.
			for(int i=0;i<dgData.Columns.Count-1;i++)
			{
				QueryDataItemBean olib = new QueryDataItemBean(); 
				// Every exported column must be a BoundColumn whose DataField names a column in
				// dt1. Otherwise the cast or the DataType lookup throws.
				BoundColumn column=(BoundColumn)dgData.Columns[i];
				olib.setItemID(0);
				olib.setItemName(column.DataField);
				olib.setLabel(column.HeaderText);
				Type typeitem = dt1.Columns[column.DataField.ToString()].DataType;
				// Int16, Int32, Int64, Double and Decimal columns get data type 2. Every other
				// type, such as String or DateTime, gets 12.
				switch(typeitem.ToString())
				{
					case "System.Int16":
						olib.setDataType(2); break;//实型 
					case "System.Int32":
						olib.setDataType(2); break;//实型 
					case "System.Int64":
						olib.setDataType(2); break;//实型
					case "System.Double":
						olib.setDataType(2); break;//实型
					case "System.Decimal":
						olib.setDataType(2); break;//实型
					default:
						olib.setDataType(12);break; //字符型
				}
				olib.setDisplayWidth(icellwidths[i]);
				olib.setDisplayMask("");
				

				// Only a column bound to GPICKLIST is hidden. All other exported columns are
				// visible.
				if (column.DataField.Equals("GPICKLIST"))
					olib.setVisible(false);
				else
					olib.setVisible(true);
					
				
				
				dil.Add(olib);				 
			}
			oreportobject.setDataItems(dil);
			oreportobject.setResultSets(rss);
			
			QueryModule otranform=new QueryModule();
			// The object returned by dataToArray replaces the bean, so every setting after this
			// point is applied to the returned object.
			oreportobject=otranform.dataToArray(oreportobject);
			oreportobject.setQueryName("院系排课情况");
			oreportobject.setQueryType(1);
			oreportobject.setPrintPara("1,45,true");
			oreportobject.setFooterLeftText("");
			oreportobject.setFooterCenterText("共&S页 第&P页 打印日期:&D");
			oreportobject.setFooterRightText("");
			
			oreportobject.setColNumber(0);
			oreportobject.setPageSize(0);
			oreportobject.setBeginText("");
			oreportobject.setEndText("");
			oreportobject.setReportType(0);
			oreportobject.setGroupItems("");
			oreportobject.setRowItems("");
			oreportobject.setColItems("");
			oreportobject.setTempUrl("");
			oreportobject.setTitle("院系排课情况");
			
			// This session key must equal the reportID passed in the URL below, or the print page
			// will not find the report.
			this.Session["yxpkqkReport"] = oreportobject;
			
			
			this.Page.RegisterStartupScript("1", "<script language=javascript>window.open('" + UrlBase + "/NsoftReport/doPrint.aspx?reportID=yxpkqkReport')</script>");
		}
	}
}
