/*
 * Lists students of the chosen degree type who already hold a certificate number, and lets the
 * user blank that number for one row or for every listed row. On first load only the degree-type
 * list is filled; the grid stays empty until the refresh link runs BindGrid. Each clearing writes
 * an empty xwzh and a null sxwrq to xj, so BindGrid's isnull(a.xwzh,'')<>'' filter drops those
 * students from the next listing.
 */
namespace Gmis.Degree
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using GmisData;
	using BelbedorReport;
	using Belbedor.Common;

	/// <summary>
	///		byzInfoListDel 的摘要说明。
	/// </summary>
	public class byzInfoListDel : PageBase
	{
		#region 控件
		protected System.Web.UI.WebControls.DropDownList droXWLX;
		protected System.Web.UI.WebControls.TextBox txtksxhSearch;
		protected System.Web.UI.WebControls.TextBox txtjsxhSearch;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DropDownList dlistDept;
		protected System.Web.UI.WebControls.LinkButton LinkButton1;
		protected System.Web.UI.WebControls.LinkButton Linkbutton2;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.TextBox txtxwzh1;
		protected System.Web.UI.WebControls.Button btnDel;
		protected System.Web.UI.WebControls.TextBox txtxwzh2;

		#endregion

		#region 页面装载
		//页面装载
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				// BindDept must run before any BindGrid, because the grid query filters on
				// droXWLX.SelectedValue, which is empty until the list is bound.
				BindDept();
				//删除时提示:
				btnDel.Attributes.Add("onclick","return confirm('确定要删除所有的学位证号吗?')");
			}
		}
		#endregion

		/*页面基础方法*/
		#region 自定义函数-绑定学位类型
		private void BindDept()
		{
			DataView dvView = 
				SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
				"select xwlxm,xwlx from dm_xwlx  ").Tables[0].DefaultView;
			// Shows xwlx and posts back xwlxm, which BindGrid matches against dm_xslb.xwlx.
			droXWLX.DataSource = dvView;
			droXWLX.DataTextField = "xwlx";
			droXWLX.DataValueField = "xwlxm";
			droXWLX.DataBind();
		}
		#endregion

		#region 自定义函数-绑定到DataGrid
        private void BindGrid()
		{
			System.Text.StringBuilder sbSql = new System.Text.StringBuilder();
			sbSql.Append("select a.xh,a.xm xm,a.xb,a.nj, ");
			// The major is looked up by an id made of the first character of xsfl followed by
			// zydm; e.g. 'B' and '0812' give 'B0812'.
			sbSql.Append(" xsmc=(select xsmc from py_xs where xsbh=a.yxsh),zymc=(select zymc from v_zy where id=left(a.xsfl,1)+a.zydm),a.xwzh ");
			sbSql.Append(" from xj a    "); 
			sbSql.Append(" where   isnull(a.xwzh,'')<>'' ");
			// Doubling single quotes keeps each typed value inside its SQL string literal.
			sbSql.Append(" and xslb in (select xslbm from dm_xslb where xwlx='"+droXWLX.SelectedValue.Replace("'","''")+"') ");
			

			DataTable dtblData;
			//学号
			if (txtksxhSearch.Text.Trim() != "")
			{
				// A start number alone gives an exact match; with both, xh is compared as text
				// inclusively, so '2019001' to '2019010' admits '2019005'.
				if(txtjsxhSearch.Text.Trim()=="")
					sbSql.Append(" and a.xh='"+txtksxhSearch.Text.Trim().Replace("'","''")+"'");
				else
					sbSql.Append(" and a.xh >='"+txtksxhSearch.Text.Trim().Replace("'","''")+"' and a.xh<='"+txtjsxhSearch.Text.Trim().Replace("'","''")+"'");
			}

			if(txtxwzh1.Text!="")
			{
				// Certificate numbers follow the same rule: one bound means equality, two mean an
				// inclusive text range.
				if(txtxwzh2.Text.Trim()=="")
					sbSql.Append("   and a.xwzh='"+txtxwzh1.Text.Trim().Replace("'","''")+"' ");
				else
					sbSql.Append("  and a.xwzh >='"+txtxwzh1.Text.Trim().Replace("'","''")+"' and a.xwzh<='"+txtxwzh2.Text.Trim().Replace("'","''")+"' ");
			}

			


			//执行SQL语句
			sbSql.Append("  order by a.xwzh ");
			dtblData = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sbSql.ToString()).Tables[0];
			// Turns each name into a link that opens the student detail page in a new window; rows
			// lacking a name or number keep their raw value.
			foreach(DataRow dr in dtblData.Rows)
			{
				if(dr["xm"]==DBNull.Value || dr["xh"]==DBNull.Value)
					continue;
				string url=UrlBase+"/Student/student_info1.aspx?studentid="+HttpUtility.UrlEncode(Convert.ToString(dr["xh"]))+"&Action=view";
				string script="javascript:window.open('"+url+"','','toolbar=yes,scrollbar=yes;status=yes,resizable=yes')";
				dr["xm"]="<a href=# onclick=\""+HttpUtility.HtmlAttributeEncode(script)+"\" >"+HttpUtility.HtmlEncode(Convert.ToString(dr["xm"]))+"</a>";
			}
			lblNum.Text="(共:"+dtblData.Rows.Count.ToString()+"人)";
			dgData.DataSource = dtblData.DefaultView;
			dgData.DataBind();
		}
		#endregion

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
		
			this.Linkbutton2.Click += new System.EventHandler(this.Linkbutton2_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region 加载行事件
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			//加载行事件
			//添加鼠标事件
			if(e.Item.ItemIndex>=0)
			{
				// Header, footer and pager rows have ItemIndex -1, so only data rows get the hover
				// colour.
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			//DELETE时进行提示，是否确定删除
			LinkButton lbDel;
			lbDel = (LinkButton)e.Item.FindControl("LinkButton3");
			// Rows without LinkButton3, such as the header, return null here and get no confirm.
			if (lbDel!=null)
			{
				lbDel.Attributes.Add("onclick","return confirm('确定要删除该学位证号吗?')");
			}
		}
		#endregion

		#region 删除
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string strid = dgData.DataKeys[e.Item.ItemIndex].ToString() ; 

			try
			{
				//执行SQL语句
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"Update xj set xwzh='',sxwrq=null where xh='"+strid.Replace("'","''")+"'");
				// The grid is not rebound, so the row stays listed with its box emptied until the
				// next BindGrid.
				TextBox txtxwzh=(TextBox)e.Item.FindControl("txtxwzh");
				if(txtxwzh!=null)
					txtxwzh.Text="";
			}
			catch(Exception ex)
			{
				Response.Write("<script language = javascript>alert('删除失败!"+ts.StringToAlert(ex.Message)+"');</script>");
			}
		}
		#endregion

		#region 排序
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// A repeat click on the same column toggles direction: 'xh', then 'xh desc', then 'xh'
			// again because 'xh desc' no longer equals 'xh'.
			if (ts.IsNull(Session["byzInfosotr"],"").ToString()==e.SortExpression)
				Session["byzInfosotr"]=e.SortExpression+" desc";
			else
				Session["byzInfosotr"]=e.SortExpression;
			BindGrid();
		}
		#endregion

		#region 刷新按钮
        private void Linkbutton2_Click(object sender, System.EventArgs e)
		{
			BindGrid();
		}
		#endregion

		//删除所有已有的学生学位证号
		private void btnDel_Click(object sender, System.EventArgs e)
		{
			// Each row currently rendered is cleared by its own update, using the first cell's
			// text as xh; an exception midway leaves earlier rows already cleared.
			for(int i=0;i<dgData.Items.Count;i++)
			{
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,
					"update xj set xwzh='',sxwrq=null where xh='"+dgData.Items[i].Cells[0].Text.Replace("'","''")+"' ");
			}
			// After rebinding, the cleared students no longer match the certificate filter and
			// leave the list.
			BindGrid();
		}

	}
}
