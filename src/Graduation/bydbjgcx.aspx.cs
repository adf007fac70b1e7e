/*
 * Searches xw_lwdbxx records joined to student, department, major, category, xj_dblwxxb and
 * committee data, filtered by whichever search inputs are filled, and shows them in a paged,
 * sortable grid, while Linkbutton2 sends the same result to a print window. BuildSQL both returns
 * the query text and refills the sqlParams field, so GetSqlParams is only valid after BuildSQL has
 * run in the same request, as BindData and Linkbutton2_Click both do. Sort order, page index and
 * the report definition are carried in Session.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

using Nsoft.Common;
using GmisData;
using NsoftReport;

namespace Gmis.Graduation
{
	/// <summary>
	/// bydbjgcx 的摘要说明。
	/// </summary>
	public class bydbjgcx : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DropDownList drpCode2;
		protected System.Web.UI.WebControls.TextBox txtxmvalue;
		protected System.Web.UI.WebControls.DropDownList drpCode1;
		protected System.Web.UI.WebControls.TextBox txtxhValue;
		protected System.Web.UI.WebControls.LinkButton Linkbutton2;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected SearchYxZy SearchYxZy1;
		protected SearchNj SearchNj1;
		protected System.Web.UI.WebControls.RadioButton rdoqb;
		protected System.Web.UI.WebControls.RadioButton rdowtg;
		protected System.Web.UI.WebControls.RadioButton rdotg;
		protected System.Web.UI.WebControls.TextBox txtrq;
		protected System.Web.UI.WebControls.TextBox txtrq1;
		protected SearchStudentCategory SearchXlsXslb1;
		/// <summary>
		/// Cleared and refilled by each BuildSQL call, with one entry per filled filter.
		/// </summary>
		private ArrayList sqlParams=new ArrayList();
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{
				// The search controls are filled before BindData because BuildSQL reads their
				// values.
				BindDrop();
				BindData();
			}
		}
		private void BindDrop()
		{
			SearchYxZy1.BindDrop(true);
			SearchNj1.BindDrop(true);
			SearchXlsXslb1.BindDrop(true);
		}
		private SqlParameter[] GetSqlParams()
		{
			return (SqlParameter[])sqlParams.ToArray(typeof(SqlParameter));
		}
		private void BindData()
		{
			string sql=BuildSQL();
			DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),System.Data.CommandType.Text,sql,GetSqlParams()).Tables[0];
			lblNum.Text="(共有"+dt.Rows.Count.ToString()+"人)";
			// Zero-based page index, defaulting to "0", the first page. An index past the end is
			// caught below and replaced with the last page.
			this.dgData.CurrentPageIndex =int.Parse(ts.IsNull(Session["page"],"0").ToString());
			// The sort string is the one stored by dgData_SortCommand; an empty string keeps the
			// query's order by a.xh.
			dt.DefaultView.Sort=ts.IsNull(Session["bydbjgsort"],"").ToString();
			dgData.DataSource=dt.DefaultView;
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
			sqlParams.Clear();
			// Style 111 formats dbrq as yyyy/mm/dd.
			string sql="select c.xslb,a.id,a.xh,Convert(varchar,a.dbrq,111) ";
			sql+="dbrq,a.lwlb,a.dbjss,a.dbbds,a.dbfjss,a.dbggs,a.cjbjs,e.mc as dbwyhmc,";
			// jl takes the first label when xj_dblwxxb has any row for the student with status>=2
			// and bydbtg='1', and the second label otherwise.
			sql+="a.tys,a.qqs,a.fds,b.xm,b.nj,d.lwtm,jl=case when (select count(*) from xj_dblwxxb where status>=2 and bydbtg='1' and xh=a.xh)>0";
			sql+="then '通过' else '未通过' end,isnull(xs.xsmc,'') yx,isnull(zy.mc,'') ";
			// Inner joins drop students lacking a matching major, department, category or
			// xj_dblwxxb row; the committee join is a left join, so a missing committee leaves
			// dbwyhmc null. The trailing "1=1" lets every filter below start with "and".
			sql+="zy from xw_lwdbxx a  join xj b on a.xh=b.xh join py_zy zy on zy.zydm=b.zydm join py_xs xs ";
			sql+=" on xs.xsbh=b.yxsh join dm_xslb c on b.xslb=c.xslbm join xj_dblwxxb d on a.xh=d.xh ";
			sql+="left join (select distinct bh,mc from by_dbwyhxx) e on a.dbwyhbh=e.bh where 1=1 ";
			if(txtxhValue.Text!="")
			{
				// The comparison operator is the dropdown's value placed into the text; only the
				// compared value is passed as a parameter.
				sql+=" and a.xh "+drpCode1.SelectedValue+" @xh";
				// When the operator contains "like", the value is wrapped in wildcards, so "2019"
				// becomes "%2019%" and matches anywhere in xh.
				sqlParams.Add(new SqlParameter("@xh",drpCode1.SelectedValue.IndexOf("like")>=0?"%"+txtxhValue.Text+"%":txtxhValue.Text));
			}
			if(txtxmvalue.Text!="")
			{
				sql+=" and b.xm "+drpCode2.SelectedValue+" @xm";
				sqlParams.Add(new SqlParameter("@xm",drpCode2.SelectedValue.IndexOf("like")>=0?"%"+txtxmvalue.Text+"%":txtxmvalue.Text));
			}
			
			if(SearchXlsXslb1.xslbValue!="")
			{
				sql+=" and b.xslb =@xslb";
				sqlParams.Add(new SqlParameter("@xslb",SearchXlsXslb1.xslbValue));
			}
			if(this.SearchYxZy1.yxValue!="")
			{
				sql += " and b.yxsh=@yxsh";
				sqlParams.Add(new SqlParameter("@yxsh",this.SearchYxZy1.yxValue));
			}
			if(this.SearchYxZy1.zyValue!="")
			{
				sql +=" and b.zydm=@zydm";
				sqlParams.Add(new SqlParameter("@zydm",this.SearchYxZy1.zyValue));
			}
			if(SearchNj1.njValue!="")
			{
				sql +=" and b.nj =@nj";
				sqlParams.Add(new SqlParameter("@nj",SearchNj1.njValue));
			}
			// rdotg uses the same test as the first jl label and rdowtg requires status=1 and
			// bydbtg='0', so a student meeting neither test is listed only when neither of these
			// buttons is checked.
			if(rdotg.Checked)
				sql+=" and a.xh in(select xh from xj_dblwxxb where status>=2 and bydbtg='1')";
			if(rdowtg.Checked)
				sql+=" and a.xh in(select xh from xj_dblwxxb where status=1 and bydbtg='0')";
			// A start date alone filters on exact equality with dbrq, both dates give an inclusive
			// range, and an end date without a start date adds no date filter.
			if(txtrq.Text.Trim()!="")
			{
				if(txtrq1.Text.Trim()=="")
				{
					sql+=" and a.dbrq=@rq";
					sqlParams.Add(new SqlParameter("@rq",this.txtrq.Text));
				}
				else
				{
					sql+=" and a.dbrq between @rq and @rq1";
					sqlParams.Add(new SqlParameter("@rq",this.txtrq.Text));
					sqlParams.Add(new SqlParameter("@rq1",this.txtrq1.Text));
				}
			}
			return sql+" order by a.xh";
		}

		#region Web Form Designer generated code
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
			this.rdoqb.CheckedChanged += new System.EventHandler(this.rdoqb_CheckedChanged);
			this.rdowtg.CheckedChanged += new System.EventHandler(this.rdowtg_CheckedChanged);
			this.rdotg.CheckedChanged += new System.EventHandler(this.rdotg_CheckedChanged);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.Linkbutton2.Click += new System.EventHandler(this.Linkbutton2_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion


		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex >=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			// Only items containing a LinkButton1 get the prompt; cancelling the browser dialog
			// returns false and stops that button's postback.
			LinkButton lnk=(LinkButton)e.Item.FindControl("LinkButton1");
			if(lnk!=null)
				lnk.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}
		#region 事件
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e) 
		{
			this.Session["page"]=e.NewPageIndex;
			BindData();
		}
		/// <summary>
		/// Repeated clicks on one column toggle: "xh" is stored, then "xh desc", then "xh" again,
		/// because "xh desc" no longer equals the clicked expression.
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			//如果查询的是记录与上次查询相同,则排序与上次相反
			if(ts.IsNull(Session["bydbjgsort"],"").ToString()==e.SortExpression)
				Session["bydbjgsort"]=e.SortExpression+" desc";
			else
				Session["bydbjgsort"]=e.SortExpression;
			BindData();
		}
		#endregion

		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Rather than rebinding, the browser reloads the page's path, so the next request is
			// not a postback: the search controls reset, while the Session page and sort values
			// remain.
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		}

		private void Linkbutton2_Click(object sender, System.EventArgs e)
		{
			QueryDefBean	queryDefBean=new QueryDefBean();
			ArrayList		resultSets=new ArrayList();
			ArrayList		dataItems=new ArrayList();
			// BuildSQL runs again, so the report uses the current filters but holds every matching
			// row, unpaged and in the query's order.
			string sql=BuildSQL();
			DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),System.Data.CommandType.Text,sql,GetSqlParams()).Tables[0];
			resultSets.Add(dt);
			int[] widths={8,8,8,12,25,10,8,8,8,10,20};
			// Every grid column except the last is exported; each must be a BoundColumn whose
			// DataField names a column in dt, and there can be at most eleven, one per entry in
			// widths.
			for(int i=0;i<dgData.Columns.Count-1;i++)
			{
				QueryDataItemBean item=new QueryDataItemBean();
				BoundColumn b=(BoundColumn)dgData.Columns[i];
				item.setItemID(0);
				item.setItemName(b.DataField);
				item.setLabel(b.HeaderText);
				// Integer, double and decimal columns get data type code 2, all others 12.
				switch(dt.Columns[b.DataField.ToString()].DataType.ToString()) 
				{
					case "System.Int16":
					case "System.Int32":
					case "System.Int64":
					case "System.Double":
					case "System.Decimal":
						item.setDataType(2);
						break;
					default :
						item.setDataType(12);
						break;
				}
				
				item.setDisplayWidth(widths[i]);
				item.setDisplayMask("");
				if(b.DataField.Equals("GPICKLIST")) 
					item.setVisible(false);
				else 
					item.setVisible(true);
				dataItems.Add(item);
			}
			queryDefBean.setDataItems(dataItems);
			queryDefBean.setResultSets(resultSets);
			QueryModule queryClass=new QueryModule();
			queryDefBean=queryClass.dataToArray(queryDefBean);
			queryDefBean.setQueryName("毕业答辩结果");
			queryDefBean.setQueryType(1);
			queryDefBean.setPrintPara("1,45,true");
			queryDefBean.setHeaderCenterText("");
			queryDefBean.setFooterLeftText("");
			queryDefBean.setFooterCenterText("共&S页 第&P页 打印日期:&D");
			queryDefBean.setFooterRightText("");
			queryDefBean.setColNumber(0);
			queryDefBean.setPageSize(0);
			queryDefBean.setBeginText("");
			queryDefBean.setEndText("");
			queryDefBean.setReportType(0);
			queryDefBean.setGroupItems("");
			queryDefBean.setRowItems("");
			queryDefBean.setColItems("");
			queryDefBean.setTempUrl("");
			queryDefBean.setTitle("学历生答辩结果信息");
			// The Session key must match the reportID passed to doPrint.aspx on the next line,
			// which is how the print page finds this definition.
			Session["wjxstjReport"]=queryDefBean;
			Page.RegisterStartupScript("1","<script language=javascript>window.open('"+UrlBase+"/NsoftReport/doPrint.aspx?reportID=wjxstjReport')</script>");	
		}

		private void RadioButtonList1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void rdoqb_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void rdowtg_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void rdotg_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}
	}
}
