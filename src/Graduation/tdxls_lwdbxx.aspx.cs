/*
 * Lists thesis records in a paged, sortable grid, using one of two queries chosen by the droStatus
 * radio list and narrowed by the search fields on the page. Every path ends in BindData, which
 * runs the SQL from BuildSQL, shows the row count, restores the page index from Session["page"]
 * and the sort from Session["tdxlsslwdbxxsort"], then binds dgData. Event handlers first write the
 * session value they change (page, sort or status) and then rebind, so the grid reflects the
 * newest settings on each postback. Dropdowns are filled only on the first request.
 */
namespace Gmis.Graduation
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	using Nsoft.Common;
	using GmisData;

	public class  tdxls_lwdbxx : PageBase
	{
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
        protected System.Web.UI.WebControls.DropDownList drpCode1;
        protected System.Web.UI.WebControls.TextBox txtxhValue;
        protected System.Web.UI.WebControls.DropDownList drpCode2;
        protected System.Web.UI.WebControls.TextBox txtxmvalue;
        protected SearchYxZy SearchYxZy1;
        protected SearchNj SearchNj1;
        protected System.Web.UI.WebControls.DropDownList droxslb;
        protected System.Web.UI.WebControls.RadioButtonList droStatus;

		/// <summary>
		/// On postbacks the grid is rebuilt by whichever handler fired (refresh, search image,
		/// paging, sorting or status change), each of which calls BindData itself.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack) 
			{
				this.Session["Status"] = this.droStatus.SelectedValue;
				BindDrop();
				BindData();
			}
		}
        
		private void BindDrop()
		{
			// The categories offered are only those whose xsfl starts with '3', the same limit as
			// the b.xsfl like '3%' condition in both queries.
			this.droxslb.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from DM_XSLB where left(xsfl,1) in ('3')").Tables[0].DefaultView;
			this.droxslb.DataTextField="xslb";
			this.droxslb.DataValueField="xslbm";
			this.droxslb.DataBind();
			this.SearchYxZy1.BindDrop(true);
			SearchNj1.BindDrop(true);
		}

		private void BindData()
		{
			DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0];
			// The count shown is the number of rows the query returned.
			lblNum.Text = "(共有" + dt.Rows.Count.ToString() + "人)";
			// A missing page entry means the first page, index 0.
			dgData.CurrentPageIndex = int.Parse(ts.IsNull(this.Session["page"],"0").ToString());
			dt.DefaultView.Sort = ts.IsNull(this.Session["tdxlsslwdbxxsort"], "").ToString();
			dgData.DataSource = dt.DefaultView;
			// If the stored page index is past the end, DataBind throws and the grid falls back to
			// the last page; for example, page index 4 saved but a narrower filter leaving 2 pages
			// gives index 1, then a second bind.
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
		#region BuildSQL
		/// <summary>
		/// Values are embedded after doubling single quotes, and each filter is added only when its
		/// field is non-empty. If droStatus has neither "0" nor "1", the empty string is returned.
		/// </summary>
		public string BuildSQL()
		{
			string strSQL="";
			// Status "0" reads xj_dblwxxb rows with status '1' and fills cjbjs, tys, qqs, fds and
			// jl with empty strings, so the grid finds the columns that the status "1" query
			// supplies.
			if(this.droStatus.SelectedValue=="0")
			{
				strSQL="select a.xh,Convert(varchar,a.lwdbrq,111)dbrq,a.lwtm,";
					strSQL+="'' cjbjs,'' tys,''qqs,'' fds,";
					strSQL+="''jl,b.xm,c.xslb from xj_dblwxxb a";
					strSQL+=" left join xj b on a.xh=b.xh left join dm_xslb c on b.xslb=c.xslbm where 1=1";
					strSQL+=" and b.xsfl like '3%' and a.status='1'";
				if(this.txtxhValue.Text!="")
				{
					// drpCode1 supplies the comparison operator itself; when it contains "like"
					// the value is wrapped in % wildcards, so operator like with text 2020
					// appends: and a.xh like '%2020%'.
					strSQL+=" and a.xh "+this.drpCode1.SelectedValue+(this.drpCode1.SelectedValue.IndexOf("like")>=0?" '%":" '")+this.txtxhValue.Text.Replace("'","''")+(this.drpCode1.SelectedValue.IndexOf("like")>=0?"%'":" '");
				}
				if(this.txtxmvalue.Text!="")
				{
					strSQL+=" and b.xm "+this.drpCode2.SelectedValue+(this.drpCode2.SelectedValue.IndexOf("like")>=0?" '%":" '")+this.txtxmvalue.Text.Replace("'","''")+(this.drpCode2.SelectedValue.IndexOf("like")>=0?"%'":" '");
				}
				if(this.droxslb.SelectedValue!="")			
					strSQL+=" and b.xslb ='"+this.droxslb.SelectedValue.Replace("'","''")+"'";

				if(this.SearchYxZy1.yxValue!="")			
					strSQL+=" and b.yxsh='"+this.SearchYxZy1.yxValue.Replace("'","''")+"'";	
				
				if(this.SearchYxZy1.zyValue!="")			
					strSQL+=" and b.zydm='"+this.SearchYxZy1.zyValue.Replace("'","''")+"'";		
            
				if(this.SearchNj1.njValue!="")
					strSQL+=" and b.nj ='"+this.SearchNj1.njValue.Replace("'","''")+"'";
			}
			
			// These are inner joins, so a row lacking a match in xj, py_zy, py_xs, dm_xslb or
			// xj_dblwxxb is left out.
			if(this.droStatus.SelectedValue=="1")
			{
				strSQL="select c.xslb,a.id,a.xh,Convert(varchar,a.dbrq,111)";
					strSQL+="dbrq,a.lwlb,a.dbjss,a.dbbds,a.dbfjss,a.dbggs,a.cjbjs,";
					// jl maps dbjl '1' to 通过, '0' to 未通过, and anything else, NULL included, to an
					// empty string.
					strSQL+="a.tys,a.qqs,a.fds,b.xm,b.nj,d.lwtm,jl=case when dbjl='1'";
					strSQL+="then '通过' when dbjl='0' then '未通过' else'' end,isnull(xs.xsmc,'') yx,isnull(zy.mc,'')";
					strSQL+="zy from xw_lwdbxx a  join xj b on a.xh=b.xh join py_zy zy on zy.zydm=b.zydm join py_xs xs";
					strSQL+=" on xs.xsbh=b.yxsh join dm_xslb c on b.xslb=c.xslbm join xj_dblwxxb d on a.xh=d.xh where 1=1";
					strSQL+=" and b.xsfl like '3%'";
				if(this.txtxhValue.Text!="")
				{
					strSQL+=" and a.xh "+this.drpCode1.SelectedValue+(this.drpCode1.SelectedValue.IndexOf("like")>=0?" '%":" '")+this.txtxhValue.Text.Replace("'","''")+(this.drpCode1.SelectedValue.IndexOf("like")>=0?"%'":" '");
				}
				if(this.txtxmvalue.Text!="")
				{
					strSQL+=" and b.xm "+this.drpCode2.SelectedValue+(this.drpCode2.SelectedValue.IndexOf("like")>=0?" '%":" '")+this.txtxmvalue.Text.Replace("'","''")+(this.drpCode2.SelectedValue.IndexOf("like")>=0?"%'":" '");
				}
				if(this.droxslb.SelectedValue!="")			
					strSQL+=" and b.xslb ='"+this.droxslb.SelectedValue.Replace("'","''")+"'";

				if(this.SearchYxZy1.yxValue!="")			
					strSQL+=" and b.yxsh='"+this.SearchYxZy1.yxValue.Replace("'","''")+"'";	
				
				if(this.SearchYxZy1.zyValue!="")			
					strSQL+=" and b.zydm='"+this.SearchYxZy1.zyValue.Replace("'","''")+"'";		
            
				if(this.SearchNj1.njValue!="")
					strSQL+=" and b.nj ='"+this.SearchNj1.njValue.Replace("'","''")+"'";
			}

			
			return strSQL;
		}
		#endregion
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit so the Load handler and control events are
		/// attached before those stages raise them.
		/// </summary>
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
            droStatus.SelectedIndexChanged += new System.EventHandler(this.droStatus_SelectedIndexChanged);
            this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.Load += new System.EventHandler(this.Page_Load);
        }
		#endregion

        private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}		

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// BindData reads the new index back from the session.
			this.Session["page"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colours.
			if(e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}

			// Rows whose template holds a LinkButton1 ask the browser for confirmation; returning
			// false cancels the postback.
			LinkButton lbtDel = (LinkButton)e.Item.FindControl("LinkButton1");
			if(lbtDel	!= null)
			{
				lbtDel.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
			}
		}

		/// <summary>
		/// Clicking the same column twice switches to descending; a third click compares "xh desc"
		/// with "xh", finds them different and goes back to ascending.
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			if(ts.IsNull(Session["tdxlsslwdbxxsort"],"").ToString()==e.SortExpression)
				Session["tdxlsslwdbxxsort"]=e.SortExpression+" desc";
			else
				Session["tdxlsslwdbxxsort"]=e.SortExpression;
			BindData();
		}

		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void droStatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The saved page index carries over to the other query; the catch in BindData handles
			// one that is now past the end.
			this.Session["Status"] = this.droStatus.SelectedValue;
			BindData();
		}

		
	}
}
