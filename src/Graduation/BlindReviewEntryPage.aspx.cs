/*
 * Lists students whose theses are in blind review, filtered by school, grade, category radio and
 * student number, and saves each row's review result and date. BuildSQL assembles the query text
 * and refills queryParams. BindData runs that query, restores the page and sort from session, and
 * preselects each row's result dropdown. The grid's paging and sort events write their state to
 * session before rebinding. The page index lives in Session["page"], which the other grid pages in
 * this document also use.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using LogicLayer;
using GmisData;
using Infragistics.WebUI.UltraWebGrid;

namespace Gmis.Graduation

{
	public class BlindReviewEntryPage : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.RadioButton CategoryRadio1;
		protected System.Web.UI.WebControls.RadioButton CategoryRadio2; 
		protected SearchNj SearchNj1;
		protected System.Web.UI.WebControls.TextBox StudentIdTextBox;
		protected System.Web.UI.WebControls.RadioButton CategoryRadio3;
		protected SearchYx SearchYx1;
		/// <summary>
		/// Holds the parameters for the query text that BuildSQL returns; BuildSQL replaces the
		/// list, so it matches only the most recent BuildSQL call.
		/// </summary>
		private ArrayList queryParams=new ArrayList();

		private void Page_Load(object sender, System.EventArgs e)
		{	if(!Page.IsPostBack)
				BindDrop();
		}
		/// <summary>
		/// Runs only on first load, so postbacks keep the school and grade the user picked.
		/// </summary>
		private void BindDrop()
		{ this.SearchYx1.BindDrop(true);
			this.SearchNj1.BindDrop(true);
		}

		private void BindData()
		{string sql=BuildSQL();
			// BuildSQL must run before this line, because it rebuilds the queryParams list that
			// this call reads.
			DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql,(SqlParameter[])queryParams.ToArray(typeof(SqlParameter))).Tables[0];
			// The count is taken from the whole result, not from the page shown.
			lblNum.Text="(共："+dt.Rows.Count+"人)";
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString());
			dt.DefaultView.Sort=ts.IsNull(Session["bydbmscjsort"],"").ToString();
			dgData.DataSource=dt.DefaultView;
			// DataBind throws when the saved page index is past the last page. For example, index
			// 4 with 12 rows at 10 per page gives PageCount 2, so the retry binds index 1, the
			// last page.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
			// Selects the dropdown entry whose value equals the row's txtmsjg text, so the stored
			// result shows as chosen; a blank or unmatched text leaves the default selection.
			for(int i=0;i<dgData.Items.Count;i++)
			{
				TextBox txtmsjg=(TextBox)dgData.Items[i].FindControl("txtmsjg");
				DropDownList mydrp=(DropDownList)dgData.Items[i].FindControl("drpMsjg");
				if(txtmsjg.Text!=null&&mydrp!=null)
				{
					for(int j=0;j<mydrp.Items.Count;j++)
					{
						if(txtmsjg.Text.Trim()==mydrp.Items[j].Value)
						{
							mydrp.Items[j].Selected=true;
						}
					}
				}
			}
		
			}

/// <summary>
/// Starts from "where 1=1" so each filter can be appended with " and". An empty school, grade or
/// student number adds no filter, but the category filter is always added.
/// </summary>
public string BuildSQL()
{   string xslb="";
	// If more than one radio is checked, the later check wins; with none checked, xsfl is compared
	// against an empty string.
	if(CategoryRadio1.Checked)
		 xslb="10";
	if(CategoryRadio2.Checked)
		xslb="20";
	if(CategoryRadio3.Checked)
		xslb="11";
  
	// A fresh list is needed because the same page object would otherwise carry parameters from an
	// earlier build into this query.
	queryParams=new ArrayList();
	string sql="";
	sql+="select a.xh,a.msjg,convert(varchar(10),a.msrq,120) msrq,b.xm,xsmc=(select xsmc from py_xs where xsbh=b.yxsh),zymc=(select zymc from v_zy where id=left(b.xsfl,1)+b.zydm),";

			sql+="dsxm=(select dsxm from xk_dsxx where b.dsbh=dsbh)";
	sql+=" from db_msxsxx a left join xj b on a.xh=b.xh where 1=1";
	if(SearchYx1.yxValue !="")
	{	sql=sql+" and b.yxsh=@yxsh";
		queryParams.Add(new SqlParameter("@yxsh",SearchYx1.yxValue));}
	if(SearchNj1.njValue !="")
	{	sql=sql+" and nj=@nj";
		queryParams.Add(new SqlParameter("@nj",SearchNj1.njValue));}
	sql=sql+" and xsfl='"+xslb+"'";
	if(StudentIdTextBox.Text.Trim()!="")
	{	sql=sql+" and a.xh=@xh";
		queryParams.Add(new SqlParameter("@xh",StudentIdTextBox.Text.Trim()));}

 return sql+" order by a.xh";}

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
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{BindData();}
		/// <summary>
		/// Storing the new index in session lets BindData and later binds stay on this page.
		/// </summary>
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{Session["page"]=e.NewPageIndex;
			BindData();
		}

		/// <summary>
		/// Header, footer and pager rows have ItemIndex -1, so only data rows get the hover
		/// colours.
		/// </summary>
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// 执行服务器端处理 鼠标动作。
			if((e.Item.ItemIndex) >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}
		/// <summary>
		/// Clicking the same column again flips the sort, for example "xh" then "xh desc". A third
		/// click finds that "xh desc" differs from "xh" and sorts ascending again.
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{if(ts.IsNull(Session["bydbmscjsort"],"").ToString()==e.SortExpression)
				Session["bydbmscjsort"]=e.SortExpression+" desc";
			else
				Session["bydbmscjsort"]=e.SortExpression;

			BindData();
		}
	
		
		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void droStatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();	
		
		}

		private void drostatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
					
		}
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			for(int i=0;i<dgData.Items.Count;i++)
			{string sql="insert into db_msxsxx (xh)values(@xh)";
				SqlHelperParams(sql,new SqlParameter[]{new SqlParameter("@xh",dgData.Items[i].Cells[0].Text)});
			}

			
		}

		private void SqlHelperParams(string sql,SqlParameter[] myparams)
		{
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sql,myparams);
		}

		/// <summary>
		/// The row key is the text of the row's first cell, so the student number must stay in the
		/// first column. An empty review date only writes an alert script and saves nothing.
		/// </summary>
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			DropDownList mydrp=(DropDownList)e.Item.FindControl("drpMsjg");
			TextBox mytbm=(TextBox)e.Item.FindControl("txtMsrq");
			if(mytbm.Text=="")
              Response.Write("<script>alert('盲审日期不能为空!');</script>");
			else
			{if(mydrp!=null&&mytbm!=null)
			{string mysql="update db_msxsxx set msjg=@msjg,msrq=@msrq where xh=@xh";
				SqlHelperParams(mysql,new SqlParameter[]{new SqlParameter("@msjg",mydrp.SelectedValue),new SqlParameter("@msrq",mytbm.Text),new SqlParameter("@xh",e.Item.Cells[0].Text)});}
				PageCtrl.ShowMessage(this, "保存成功!");
			}
			

		}


	}
}
