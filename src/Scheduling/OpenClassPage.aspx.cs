/*
 * Lists py_kkbj course offerings for one term, limited to yx '999' and optionally narrowed by the
 * SearchYx1 value and a course code. BuildSQL turns the current control values into a query.
 * BindData runs it, shows the row count, restores the page index and sort kept in Session["page"]
 * and Session["pksort"], and binds dgData. First load must fill TermList before binding, because
 * BuildSQL reads its selected value. Search, sorting and export each rebind through BindData.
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
using LogicLayer;

namespace Gmis.Scheduling
{
	public class OpenClassPage : PageBase
	{
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DropDownList TermList;
		protected System.Web.UI.WebControls.TextBox CourseCodeBox;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected SearchYx SearchYx1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{  
				BindDrop();
				BindData();
			}
		}
		/// <summary>
		/// Terms sort by termcode descending, so on first load SelectedValue returns the first
		/// item, which has the highest code; with no terms it returns an empty string.
		/// </summary>
		private void BindDrop()
		{
			SearchYx1.BindDrop(true);
			DataView dvTgry=SqlData.ExecuteDataset (DbConfig.GetSetting(),CommandType.Text,"select * from PY_tabTerm order by termcode desc ").Tables[0].DefaultView;
			TermList.DataSource=dvTgry;
			TermList.DataTextField="termname";
			TermList.DataValueField="termcode";
			TermList.DataBind();
		}
		private void BindData()
		{
			DataView dvTgry=SqlData.ExecuteDataset (DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0].DefaultView;
			lblNum.Text="(共:"+(dvTgry.Table.Rows.Count).ToString()+"条记录)";
			// A stored page index can be past the end of a smaller result, for example index 4
			// when the new filter gives 2 pages; DataBind then throws, and the catch rebinds on
			// index 1, the last page.
			dgData.CurrentPageIndex=Int32.Parse(ts.IsNull(Session["page"],"0").ToString());
			dvTgry.Sort=ts.IsNull(Session["pksort"],"").ToString();
			dgData.DataSource=dvTgry;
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
			   string strSQL="select id,termcode,bjmc,kcbh,yx,xsmc=(select xsmc from py_xs where xsbh=py_kkbj.yx),kcmc,kccs,kcxf,kczxs,zjjsbh,fjjs,jsbh,";
				strSQL+="case when kkfs='1' then '网上选课' when kkfs='0' then '人工安排' end kkfs,rnrs,rnbxrs,rnxxrs,xkrs,sksj,bz,";
				strSQL+="jsdz=(select dz from py_jsjbxx where jslbh=py_kkbj.jsbh),";
				strSQL+="  zjjsmc=(select jsxm from py_rkjs where jsbh=py_kkbj.zjjsbh ),sksj";
				strSQL+=" from py_kkbj";	
				// Single quotes in each value are doubled so the value stays one string literal,
				// e.g. O'1 becomes 'O''1'.
				strSQL+="  where "+" yx='999' and termcode='"+TermList.SelectedValue.Replace("'","''")+"' ";
				// Keeps only offerings with at least one py_kkbj_xkjg row whose xh has an xj row
				// with yxsh equal to the SearchYx1 value.
				if(this.SearchYx1.yxValue!="")
					strSQL+=" and id in ( select bjid from py_kkbj_xkjg where xh in (select xh from xj where yxsh='"+this.SearchYx1.yxValue.Replace("'","''")+"'))";
			    // A blank or all-space code skips this filter; otherwise the untrimmed text must
			    // equal kcbh.
			    if(CourseCodeBox.Text.Trim()!="")
					strSQL+=" and kcbh='"+CourseCodeBox.Text.Replace("'","''")+"'";
				strSQL+=" order by kcbh ";

			   return strSQL;
		   }

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if( e.Item.ItemIndex > -1  ) // 新键数据处理
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';"); // 增加鼠标经过时显示颜色
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';"); // 增加鼠标经过时显示颜色
			}
			LinkButton lnkDel=(LinkButton)e.Item.FindControl("LinkButton1");
			// Cancelling the confirm returns false and stops the postback; items without
			// LinkButton1, such as the header, get null and are skipped.
			if(lnkDel!=null) lnkDel.Attributes.Add("onclick","return confirm('该课程的学生选课记录将同时被删除，确定要删除该记录吗?')"); // 增加弹出窗口

			
		}

		/// <summary>
		/// A repeated click on the same column flips the order: the first click on kcbh stores
		/// "kcbh", the second stores "kcbh desc", and a third no longer matches, so it stores
		/// "kcbh" again.
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			if(ts.IsNull(Session["pksort"],"").ToString()==e.SortExpression)
				Session["pksort"]=e.SortExpression+" desc";
			else
				Session["pksort"]=e.SortExpression;

			BindData();
 
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			BindData();
			// Rebinding first makes the grid match the current filters before the export helper
			// reads it, with column bounds 0 and Columns.Count-3 and the SearchYx1 text; its
			// result is written into the response.
			Response.Write(PageCtrl.ExportDvToCsvFile(this,this.dgData,0,dgData.Columns.Count-3,this.SearchYx1.yxText));	
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		private void InitializeComponent()
		{    
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
