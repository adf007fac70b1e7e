/*
 * Lists py_rkjs teachers who appear as zjjsbh in py_kkbj for the term selected in dlistxq, with
 * names joined from py_xs, dm_gbzwmc and dm_zyjszw and a dsbh looked up per teacher. The list can
 * be narrowed by drpyx and by a partial jsbh or jsxm search. Sort and page state are kept in
 * Session under "sortjsrws" and "pagejsrws". Print puts the checked jsbh values into
 * Session["jsbh"] and opens jsrwsprint.aspx for the term.
 */
namespace Gmis.Scheduling
{
	using System;
	using System.Data;
	using System.Web.UI.WebControls;
	using Nsoft.Common;
	using LogicLayer;
	using GmisData;
	using System.Drawing.Printing;

	public class jsrws : PageBase
	{
		protected System.Web.UI.WebControls.DropDownList dlistxq;
        protected System.Web.UI.WebControls.ImageButton BtnCancel;
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.LinkButton linkPrint;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.TextBox txtSearch;
        protected System.Web.UI.WebControls.DropDownList drpyx;
        protected System.Web.UI.WebControls.DataGrid dgData;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
				// BindDrop must run first because BiuldSQL reads dlistxq.SelectedValue. On first
				// load this is the first item, the highest termcode.
				BindDrop();
				BindData();
			}
		}
		
		#region web 窗体设计器生成的代码
		private void BindDrop()
		{
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),
				CommandType.Text,"select * from PY_tabTerm order by termcode desc").Tables[0].DefaultView;
			this.dlistxq.DataSource=dv;
			this.dlistxq.DataTextField ="termname";
			this.dlistxq.DataValueField="termcode"; 
			dlistxq.DataBind();

			DataView dv1=SqlData.ExecuteDataset(DbConfig.GetSetting(),
					CommandType.Text,"select * from py_xs ").Tables[0].DefaultView;
			this.drpyx.DataSource=dv1;
			this.drpyx.DataTextField="xsmc";
			this.drpyx.DataValueField="xsbh";
			drpyx.DataBind();
			// The blank item at index 0 is selected by default, so its "" value makes BiuldSQL
			// skip the unit filter.
			this.drpyx.Items.Insert(0,new System.Web.UI.WebControls.ListItem("--请选择--",""));
		}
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
			this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.BtnCancel.Click += new System.Web.UI.ImageClickEventHandler(this.BtnCancel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex>= 0)
			{				
				e.Item .Attributes .Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item .Attributes .Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private void BindData()
		{
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BiuldSQL()).Tables[0].DefaultView;
			
            // The count is taken from the whole filtered result, before paging.
            lblNum.Text="记录数共有：("+dv.Count+")条";
			dv.Sort = DataQueryClass.IsNull(Session["sortjsrws"],"").ToString() ;
			dgData.CurrentPageIndex = int.Parse(DataQueryClass.IsNull(Session["pagejsrws"],"0").ToString());
			dgData.DataSource = dv;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// When the stored page is past the end of a smaller result, DataBind throws and
				// the grid falls back to the last page.
				dgData.CurrentPageIndex = dgData.PageCount - 1;
				dgData.DataBind();
			}
		}

		private string BiuldSQL()
		{
			// Style 111 formats csrq as yyyy/mm/dd. The dsbh subquery must return at most one row
			// per jsbh, or SQL Server raises an error for the whole query.
			string sql="select a.jsbh,a.jsxm,a.xbm,convert(varchar,a.csrq,111) csrq,a.yxsh,b.xsmc,c.gbzw,d.zyjszw,a.email,dsbh=(select dsbh from jsbh_dsbh where jsbh=a.jsbh)";
            sql += " from py_rkjs a left join py_xs b on";
            sql += " a.yxsh=b.xsbh left join dm_gbzwmc c on a.zwbm=c.gbzwm left join dm_zyjszw d on a.zcbm=d.zyjszwm where 1=1 ";
         
			if(this.drpyx.SelectedValue!="")
				sql=sql+" and a.yxsh='"+this.drpyx.SelectedValue.Replace("'","''")+"'";

			if(this.txtSearch.Text.Trim()!="")
				sql=sql+" and (a.jsbh like '%"+this.txtSearch.Text.Replace("'","''")+"%' or a.jsxm like '%"+this.txtSearch.Text.Replace("'","''")+"%') ";

			// The term filter is always applied, even when no other filter is set.
			sql=sql+" and a.jsbh in(select distinct zjjsbh from py_kkbj where termcode='"+this.dlistxq.SelectedValue.Replace("'","''")+"') ";
			return sql;
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// The same column clicked again toggles between ascending and "desc".
			if(DataQueryClass.IsNull(Session["sortjsrws"],"").ToString() ==e.SortExpression )
				Session["sortjsrws"]  = e.SortExpression + " desc";
			else
				Session["sortjsrws"]  = e.SortExpression;
	
			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["pagejsrws"] =e.NewPageIndex;
			BindData();
		}

		/// <summary>
		/// This is the only wired button that reruns the query, so changes to dlistxq, drpyx or
		/// txtSearch take effect through it.
		/// </summary>
		private void BtnCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}
		/// <summary>
		/// Checks only the items on the current grid page. For example, checked rows with
		/// first-cell text "T1" and "T3" give "T1,T3"; the trailing comma is cut, and no checked
		/// row gives "".
		/// </summary>
		private string GetChkID()
		{
			int i=0;
			string zjid="";
			for(i=0;i<dgData.Items.Count;i++)
			{
				DataGridItem objitem=dgData.Items[i];
				CheckBox chk=(CheckBox)objitem.FindControl("chkSel");
				if(chk.Checked)
				{
					zjid=zjid+objitem.Cells[0].Text +",";
				}
			}

			if(zjid!="")
				zjid=zjid.Substring(0,zjid.Length-1);

			return zjid;
		}
		private void linkPrint_Click(object sender, System.EventArgs e)
		{
			string strID="";
			strID=GetChkID();
			if(strID=="")
			{
				// Nothing is stored or opened when no row is checked.
				base.Response.Write("<SCRIPT>alert('请选择要打印的项!')</SCRIPT>");
				return;
			}
			// The print page takes the teacher list from Session and the term from the xq query
			// value.
			this.Session["jsbh"]=strID.ToString();
			this.Page.RegisterStartupScript("1","<script language=javascript>window.open('jsrwsprint.aspx?xq="+this.dlistxq.SelectedValue+"')</script>");
		}
	}
}
