/*
 * Lists students whose xsfl starts with 2 and whose status is '1', together with their xw_lwdbxx
 * records. Results are filtered by text boxes, search user controls and the drostatus radio list,
 * and shown in a grid paged five rows at a time with an AspNetPager. BuildSQL assembles the query
 * from the current control values, and BindData runs it on every rebind, reading page and sort
 * order from session keys. The page number in "zyxws_dbtljgshpage" is kept 1-based: the pager uses
 * it directly and the grid subtracts one. drostatus also picks which of grid columns 10 and 11 is
 * visible.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Nsoft;
using Wuqi.Webdiyer;

namespace Gmis.Degree
{
	public class zyxws_dbtljgsh : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.TextBox txtxmvalue;
		protected System.Web.UI.WebControls.DropDownList drpCode2;
		protected System.Web.UI.WebControls.TextBox txtxhValue;
		protected System.Web.UI.WebControls.DropDownList drpCode1;
		protected System.Web.UI.WebControls.RadioButtonList drostatus;
		protected SearchNj SearchNj1;
		protected SearchYxZy1 SearchYxZy1;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected SearchZyxwsXslb SearchXlsXslb1;

		private void Page_Load(object sender, System.EventArgs e)
		{
		
			// Status, drop-downs, data and column choice are set only on the first request.
			if(!this.Page.IsPostBack)
			{
				this.Session["Status"]=drostatus.SelectedValue;
				BindDrop();
				BindData();
				// Status "1" shows column 11 and hides column 10; any other value does the
				// reverse. The indexes follow the column order in the grid markup.
				if(drostatus.SelectedValue=="1")
				{
					this.dgData.Columns[11].Visible=true;
					this.dgData.Columns[10].Visible=false;
				}
				else
				{
					this.dgData.Columns[11].Visible=false;
					this.dgData.Columns[10].Visible=true;
				}
			}
		}
		//绑定下拉列表控件
		private void BindDrop()
		{
			
			SearchXlsXslb1.BindDrop(true);
			this.SearchYxZy1.BindDrop(true);
			SearchNj1.BindDrop(true);
		}
		
		private void BindData()
		{
			System.Data.DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0];
			this.lblNum.Text = "(共有"+ dt.Rows.Count.ToString()+"人)";
			// Five rows per page; RecordCount and PageSize together give the PageCount shown in
			// the info text below.
			this.pager.PageSize=5;
			this.pager.RecordCount=dt.Rows.Count;
			// A missing page falls back to "1". The grid index is this value minus one, so a
			// stored 3 shows pager page 3 and grid index 2.
			pager.CurrentPageIndex=Int32.Parse(Nsoft.Common.PageBase.ts.IsNull(this.Session["zyxws_dbtljgshpage"],"1").ToString());	
			pager.CustomInfoText="记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>" + "条记录";
			dgData.CurrentPageIndex = Int32.Parse(Nsoft.Common.PageBase.ts.IsNull(this.Session["zyxws_dbtljgshpage"],"1").ToString())-1;	
			dt.DefaultView.Sort=Nsoft.Common.PageBase.ts.IsNull(this.Session["zyxwsdbtljgshsort"],"").ToString();
			dgData.DataSource=dt.DefaultView;
			
			// A stored page past the end makes DataBind throw, and the catch falls back to the
			// last page.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex = dgData.PageCount - 1;
				dgData.DataBind();
			}
		}
        
		public string BuildSQL()
		{
			string sql="";
				sql="select c.xslb,a.id,a.xh,Convert(varchar,a.dbrq,111)"; 
				sql+="dbrq,a.lwlb,a.dbjss,a.dbbds,a.dbfjss,a.dbggs,a.cjbjs,";
				sql+="a.tys,a.qqs,a.fds,b.xm,b.nj,d.lwtm,jl=case when dbwyhbh='1'";
				// jl holds one text when dbwyhbh is '1', another when it is '0', and '' otherwise.
				sql+="then '己审核' when dbwyhbh='0' then '未审核' else'' end,isnull(xs.xsmc,'') yx,isnull(zy.zymc,'')";
				sql+="zy from xw_lwdbxx a  join xj b on a.xh=b.xh join v_zy zy on left(b.xsfl,1)+b.zydm=zy.id join py_xs xs";
				sql+=" on xs.xsbh=b.yxsh join dm_xslb c on b.xslb=c.xslbm join xj_dblwxxb d on a.xh=d.xh where b.status='1' ";
				sql+=" and b.xsfl like '2%'";
				// drpCode1 holds the comparison operator. If it contains "like", the text is
				// wrapped in % signs, so "like" with "2019" gives " and a.xh like '%2019%'".
				// Single quotes in the text are doubled.
				if(txtxhValue.Text!="")
					sql = sql + " and a.xh " + drpCode1.SelectedValue + (drpCode1.SelectedValue.IndexOf("like")>=0?" '%":" '") + txtxhValue.Text.Replace("'","''")+ (drpCode1.SelectedValue.IndexOf("like")>=0?"%'":" '");
				if(txtxmvalue.Text!="")
					sql = sql + " and b.xm " + drpCode2.SelectedValue + (drpCode2.SelectedValue.IndexOf("like")>=0?" '%":" '") + txtxmvalue.Text.Replace("'","''")+ (drpCode2.SelectedValue.IndexOf("like")>=0?"%'":" '");
				if(this.SearchXlsXslb1.xslbValue!="") 
					sql=sql + " and b.xslb ='" + this.SearchXlsXslb1.xslbValue + "'"; 
				if(this.SearchYxZy1.yxValue!="") 
					sql=sql + " and b.yxsh='" +this.SearchYxZy1.yxValue.Replace("'","''") + "'"; 
				if(this.SearchYxZy1.zyValue!="") 
					sql=sql + " and b.zydm='" +this.SearchYxZy1.zyValue + "'"; 
				if(this.SearchNj1.njValue!="") 
					sql=sql + " and b.nj ='" + SearchNj1.njValue + "'";
				// An empty drostatus value adds no status filter, so both states are listed.
				if(drostatus.SelectedValue!="") 
					sql =sql + " and a.dbwyhbh='" + drostatus.SelectedValue + "'";
			return sql;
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
			this.drostatus.SelectedIndexChanged += new System.EventHandler(this.drostatus_SelectedIndexChanged);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// DataGrid page indexes are 0-based, so one is added to keep the session value
			// 1-based.
			Session["zyxws_dbtljgshpage"] = e.NewPageIndex + 1;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			// Items without LinkButton1 return null and are skipped. For the others, a false
			// answer to confirm cancels the postback.
			System.Web.UI.WebControls.LinkButton DelBTN=(LinkButton)e.Item.FindControl("LinkButton1");
			if(DelBTN!=null)
				DelBTN.Attributes.Add(  "onclick", "return confirm('确定要删除该记录吗?')");
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Sorting by the same column twice switches to descending; a third click returns to
			// ascending.
			if(Nsoft.Common.PageBase.ts.IsNull(this.Session["zyxwsdbtljgshsort"],"").ToString()==e.SortExpression)
				this.Session["zyxwsdbtljgshsort"]= e.SortExpression + " desc";
			else
				this.Session["zyxwsdbtljgshsort"]=e.SortExpression;
			BindData();
		}

		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void droStatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.Session["Status"]=drostatus.SelectedValue;
			BindData();
		}

		private void drostatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Same column choice as in Page_Load, repeated because the status changed.
			if(this.drostatus.SelectedValue=="1")
			{
				this.dgData.Columns[11].Visible=true;
				this.dgData.Columns[10].Visible=false;
			}
			else
			{
				this.dgData.Columns[11].Visible=false;
				this.dgData.Columns[10].Visible=true;
			}
			BindData();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// Stored without adjustment because the session value is already 1-based, as BindData
			// expects.
			Session["zyxws_dbtljgshpage"] = e.NewPageIndex;
			BindData();
		}
	}
}
