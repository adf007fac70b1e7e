/*
 * Lists thesis-defense records for students whose xsfl begins with 2, with the droStatus radio
 * list choosing between two queries. Value 0 reads xj_dblwxxb rows with status 1 and blank result
 * columns, and value 1 reads xw_lwdbxx joined to its defense details with a pass or fail text.
 * Both queries apply the same filters on student number, name, category, college, major and grade.
 * The grid rebinds through BindData on search, page change and status change. Its page index comes
 * from the session key page, also used by ContactNoticePrintPage, and its sort comes from
 * zyxwslwdbxxsort.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
namespace Gmis.Graduation
{
	public class ThesisDefenseListPage : Nsoft.Common.PageBase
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
		protected SearchYxZy1 SearchYxZy1;
		protected SearchZyxwsXslb SearchZyxwsXslb1;
		protected System.Web.UI.WebControls.RadioButtonList droStatus;
		protected SearchNj SearchNj1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			 if(!this.Page.IsPostBack)
				{
					// Stores the initial status choice in session, and
					// droStatus_SelectedIndexChanged keeps it updated.
					this.Session["Status"]=droStatus.SelectedValue;
					BindDrop();
					BindData();					
				}
		}
	
		private void BindDrop()
		{
			SearchZyxwsXslb1.BindDrop(true);
			SearchYxZy1.BindDrop(true);
			SearchNj1.BindDrop(true);
		}


		private void BindData()
		{		
			DataTable dt=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,this.BuildSQL()).Tables[0];
			// The count covers all matching rows, not only the current page.
			lblNum.Text="(共有"+dt.Rows.Count.ToString()+"人)";				
			dgData.CurrentPageIndex=int.Parse(Nsoft.Common.PageBase.ts.IsNull(this.Session["page"],"0").ToString());
			dt.DefaultView.Sort=Nsoft.Common.PageBase.ts.IsNull(this.Session["zyxwslwdbxxsort"],"").ToString();
			dgData.DataSource=dt.DefaultView;
			try
			{
				// A stored page index beyond the last page makes DataBind throw, and the catch
				// rebinds at the last page.
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;				
				dgData.DataBind();
			}
		}

		private static string SqlText(string s)
		{
			// Doubles single quotes so each value stays inside its quoted SQL literal; null is
			// returned unchanged.
			return s==null?s:s.Replace("'","''");
		}

		/// <summary>
		/// 查询SQL
		/// </summary>
		public string BuildSQL()
		{
			// Stays empty, and is returned empty, when droStatus has neither value 0 nor 1.
			String sql="";
			if(droStatus.SelectedValue=="0")
			{
				// Returns cjbjs, tys, qqs, fds and jl as empty strings, so both modes expose those
				// column names.
				sql="select a.xh,Convert(varchar,a.lwdbrq,111)dbrq,a.lwtm,'' cjbjs,'' tys,''qqs,'' fds,''jl,b.xm,c.xslb from xj_dblwxxb a";
				sql+=" left join xj b on a.xh=b.xh left join dm_xslb c on b.xslb=c.xslbm where 1=1";
				sql += " and b.xsfl like '2%' and a.status='1'";
				// drpCode1 supplies the comparison operator. If it contains like, the value is
				// wrapped in % wildcards, so like with 2019 gives a.xh like '%2019%'. Otherwise
				// the literal closes with a space before the quote, as in '2019 ', which SQL
				// Server's equality comparison ignores as trailing padding.
				if(this.txtxhValue.Text!="")
					sql+=" and a.xh "+this.drpCode1.SelectedValue+((this.drpCode1.SelectedValue.IndexOf("like")>=0)?" '%":" '")+SqlText(this.txtxhValue.Text)+((this.drpCode1.SelectedValue.IndexOf("like")>=0)?"%'":" '");
				// The name filter follows the same pattern, with drpCode2 as its operator.
				if(this.txtxmvalue.Text!="")
					sql+=" and b.xm "+this.drpCode2.SelectedValue+((this.drpCode2.SelectedValue.IndexOf("like")>=0)?" '%":" '")+SqlText(this.txtxmvalue.Text)+((this.drpCode2.SelectedValue.IndexOf("like")>=0)?"%'":" '");
				if(SearchZyxwsXslb1.xslbValue!="") sql+=" and b.xslb ='"+SqlText(SearchZyxwsXslb1.xslbValue)+"'";		
				if(this.SearchYxZy1.yxValue!="") sql+=" and b.yxsh='"+SqlText(this.SearchYxZy1.yxValue)+"'";
				if(this.SearchYxZy1.zyValue!="") sql+=" and b.zydm='"+SqlText(this.SearchYxZy1.zyValue)+"'";
				if(this.SearchNj1.njValue!="") sql+=" and b.nj ='"+SqlText(this.SearchNj1.njValue)+"'";
			}
			if(droStatus.SelectedValue=="1")
			{
				sql="select c.xslb,a.id,a.xh,Convert(varchar,a.dbrq,111)";
				sql+="dbrq,a.lwlb,a.dbjss,a.dbbds,a.dbfjss,a.dbggs,a.cjbjs,";
				// jl turns a dbjl of 1 into 通过, 0 into 未通过 and anything else into an empty string.
				sql+="a.tys,a.qqs,a.fds,b.xm,b.nj,d.lwtm,jl=case when dbjl='1'";
				sql+="then '通过' when dbjl='0' then '未通过' else'' end,isnull(xs.xsmc,'') yx,isnull(zy.mc,'')";
				// These inner joins drop students lacking a major, college, category or xj_dblwxxb
				// row, unlike the left joins of mode 0. Several xj_dblwxxb rows for one xh repeat
				// the record.
				sql+="zy from xw_lwdbxx a  join xj b on a.xh=b.xh join py_zy zy on zy.zydm=b.zydm join py_xs xs";
				sql+=" on xs.xsbh=b.yxsh join dm_xslb c on b.xslb=c.xslbm join xj_dblwxxb d on a.xh=d.xh where 1=1";
				sql+=" and b.xsfl like '2%'";
				if(this.txtxhValue.Text!="")
					sql+=" and a.xh "+this.drpCode1.SelectedValue+((this.drpCode1.SelectedValue.IndexOf("like")>=0)?" '%":" '")+SqlText(this.txtxhValue.Text)+((this.drpCode1.SelectedValue.IndexOf("like")>=0)?"%'":" '");
				if(this.txtxmvalue.Text!="")
					sql+=" and b.xm "+this.drpCode2.SelectedValue+((this.drpCode2.SelectedValue.IndexOf("like")>=0)?" '%":" '")+SqlText(this.txtxmvalue.Text)+((this.drpCode2.SelectedValue.IndexOf("like")>=0)?"%'":" '");
				if(SearchZyxwsXslb1.xslbValue!="") sql+=" and b.xslb ='"+SqlText(SearchZyxwsXslb1.xslbValue)+"'";		
				if(this.SearchYxZy1.yxValue!="") sql+=" and b.yxsh='"+SqlText(this.SearchYxZy1.yxValue)+"'";
				if(this.SearchYxZy1.zyValue!="") sql+=" and b.zydm='"+SqlText(this.SearchYxZy1.zyValue)+"'";
				if(this.SearchNj1.njValue!="") sql+=" and b.nj ='"+SqlText(this.SearchNj1.njValue)+"'";
			}
			return sql;
		}


		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
		
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.droStatus.SelectedIndexChanged += new System.EventHandler(this.droStatus_SelectedIndexChanged);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			this.BindData();
		}
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.Session["page"]=e.NewPageIndex;
			this.BindData();

		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex >=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");			
			}

			// Rows whose template holds a LinkButton1 get a confirm prompt, and cancelling it
			// returns false and stops that button's postback.
			LinkButton pb=(LinkButton)e.Item.FindControl("LinkButton1");
			if(pb!=null)
				pb.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// A second click on the same column appends desc, and a third click resets the sort to
			// ascending.
			if (Nsoft.Common.PageBase.ts.IsNull(this.Session["zyxwslwdbxxsort"],"").ToString()==e.SortExpression )  
				this.Session["zyxwslwdbxxsort"]=e.SortExpression+" desc";
			else
				this.Session["zyxwslwdbxxsort"]=e.SortExpression;
			this.BindData();
		}

		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.BindData();
		}

		private void droStatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Switching mode keeps the session page index, so the new query can fall into the
			// catch path in BindData.
			this.Session["Status"]=droStatus.SelectedValue;
			this.BindData();
		}
	}
	
		


}
