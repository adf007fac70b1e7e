/*
 * Lets staff view and edit research-assistant grant entries for a chosen term, year, department
 * and grade. The first request restores the term and position-type selections from Session and
 * fills the drop-down lists. Searches, term changes, refreshes, paging and sorting all go through
 * BindData, which runs the query from BuildSQL and binds it with the page number and sort order
 * kept in Session["page"] and Session["zyxxsort"]. Saving walks the rows of the page shown,
 * replaces each row's grant entry and card number, then rebinds.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;

using Nsoft;
using Nsoft.Common;
using GmisData;
using LogicLayer;
using Wuqi.Webdiyer;
namespace Gmis.Faculty
{
	public class ResearchAssistantGrantPage : PageBase
	{
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;

		protected System.Web.UI.WebControls.DataGrid dgData; 
		protected System.Web.UI.WebControls.LinkButton Linkbutton1; 
		protected System.Web.UI.WebControls.DropDownList TermList; 
		protected System.Web.UI.WebControls.DropDownList PositionTypeList; 
		protected System.Web.UI.WebControls.LinkButton cmdAdd; 

		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DropDownList GradeList; 
		protected System.Web.UI.WebControls.TextBox YearTextBox; 
		protected System.Web.UI.WebControls.DropDownList DepartmentList; 

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (this.Page.IsPostBack==false)
			{
				
				// Restores the term list position saved in Session; int.Parse throws if the stored
				// value is not an integer.
				TermList.SelectedIndex=int.Parse(ts.IsNull(Session["szgwffindex"],"0").ToString());
				PositionTypeList.SelectedIndex=int.Parse(ts.IsNull(Session["szgwffgwlxindex"],"0").ToString());
				BindDrop();
			}
		}

		/// <summary>
		/// Fills the four filter lists. Grades and terms are listed newest first. Grades and
		/// departments get a leading blank entry that means no filter, but the term list has none,
		/// so a term is always selected.
		/// </summary>
		private void BindDrop()
		{			
			GradeList.DataSource=GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct nj from xj  order by nj desc");
			GradeList.DataTextField="nj";
			GradeList.DataValueField="nj";
			GradeList.DataBind();	
			GradeList.Items.Insert(0,new ListItem ("--全部--",""));

			DataView dt;
			dt=GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from PY_tabTerm order by termcode desc ").Tables[0].DefaultView;
			TermList.DataSource=dt ;
			TermList.DataTextField="termname";
			TermList.DataValueField="termcode";
			TermList.DataBind();

			// Only position type '2' is offered, which keeps the delete in cmdAdd_Click matching
			// the '2' that its insert writes.
			PositionTypeList.DataSource=GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select szlb,szlbm from dm_szlb where szlbm='2'").Tables[0].DefaultView;
			PositionTypeList.DataTextField="szlb";
			PositionTypeList.DataValueField="szlbm";
			PositionTypeList.DataBind();

			// The logged-in user's department code must be present in Session, since ToString on a
			// missing key throws; an empty code lists every department.
			if(Session["Gmis_LoginUserYx"].ToString()!="")
			{
				SqlParameter[] yxParam= new SqlParameter[1];
				yxParam[0]=new SqlParameter("@xsbh",SqlDbType.NVarChar);
				yxParam[0].Value=Session["Gmis_LoginUserYx"].ToString();
				// The code is used as a LIKE pattern, so with no wildcard characters in it only
				// that exact department matches.
				DepartmentList.DataSource=GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs where xsbh like @xsbh order by xsbh",yxParam).Tables[0].DefaultView;
				DepartmentList.DataTextField="xsmc";
				DepartmentList.DataValueField="xsbh";
				DepartmentList.DataBind();
				DepartmentList.Items.Insert(0,new ListItem ("--请选择--",""));
			}
			else
			{
				DepartmentList.DataSource=GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs order by xsbh").Tables[0].DefaultView;
				DepartmentList.DataTextField="xsmc";
				DepartmentList.DataValueField="xsbh";
				DepartmentList.DataBind();
				DepartmentList.Items.Insert(0,new ListItem ("--请选择--",""));

			}
			

		}
		private void BindData()
		{
			
			
			String strsql ;
			strsql=BuildSQL();

			// All four parameters are always sent; BuildSQL refers to @yxsh and @nj only when
			// their lists have a value, and the query ignores parameters it does not use.
			SqlParameter[] myParam= new SqlParameter[4];
			myParam[0]=new SqlParameter("@termcode",SqlDbType.NVarChar);
			myParam[0].Value=TermList.SelectedValue;
			myParam[1]=new SqlParameter("@nd",SqlDbType.NVarChar);
			myParam[1].Value=YearTextBox.Text;
			myParam[2]=new SqlParameter("@yxsh",SqlDbType.NVarChar);
			myParam[2].Value=DepartmentList.SelectedValue;
			myParam[3]=new SqlParameter("@nj",SqlDbType.NVarChar);
			myParam[3].Value=GradeList.SelectedValue;
			
			DataView dv ;		

			dv=GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strsql,myParam).Tables[0].DefaultView;
				
			// Counts every row, not just the page shown; for example, 30 rows give (共:30人).
			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"人)";

			pager.PageSize=14;
			// With 14 per page, 30 records give the pager 3 pages.
			pager.RecordCount=dv.Count;
			// Session["page"] is 1-based and defaults to 1; the grid index below subtracts one, so
			// a stored 3 shows pager page 3 and grid page index 2.
			pager.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"1").ToString())-1;
			// An empty sort expression keeps the SQL order by yxsh, zydm and xh.
			dv.Sort=ts.IsNull(Session["zyxxsort"],"").ToString();
			dgData.DataSource=dv ;
			try
			{
				dgData.DataBind() ;
			}
			catch
			{
				// If the stored page lies beyond the result, binding fails and the last page is
				// shown instead.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind() ;
			}			  
			
		}

		public string BuildSQL()
		{
			// Joins xj to xj_szxxb on xh with the legacy *= outer-join operator, adds the py_xs
			// name for each yxsh and a constant type label, and filters by @termcode, @nd and lb
			// '2'.
			string str=  "select a.xh,a.xm,yx=(select xsmc from py_xs where xsbh=a.yxsh),";
			str+="'助研'as lx,b.ygdw,a.yhkh,b.je,b.bz from xj a";      
			str+=",xj_szxxb b where a.xh*=b.xh and b.termcode=@termcode and  lb='2'" ;
			str+="and b.nd=@nd ";
			// The department and grade filters are appended only when a value is chosen, so the
			// blank entries return all departments or grades.
			if(DepartmentList.SelectedValue!="")str+=" and a.yxsh=@yxsh";
			if(GradeList.SelectedValue!="")str+=" and a.nj=@nj";
			str+=" order by a.yxsh,a.zydm,a.xh";
			return str;

			
		}
		
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid's NewPageIndex is zero-based; adding one keeps Session["page"] in the
			// 1-based form that BindData reads.
			Session["page"]=e.NewPageIndex+1;
			BindData();
		}


		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex >=0)
			{
				//设置鼠标经过时的样式
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';" );
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';" );
			}
		}


		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice switches to descending. On a third click, "col desc"
			// no longer equals "col", so the order goes back to ascending.
			if(ts.IsNull(Session["zyxxsort"],"").ToString()==e.SortExpression)Session["zyxxsort"]=e.SortExpression+" desc";
			else Session["zyxxsort"]=e.SortExpression;
			BindData();

		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}
	
		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// A year is required before searching; only emptiness is checked here, not the format.
			if (YearTextBox.Text.Trim()=="")
			{
				PageCtrl.ShowMessage1(this,"年度不可为空!");
				return;
			}
			else
			{
				BindData();
			}
		}

		protected override void OnInit(EventArgs e)
		{
			// DepartmentList's handler is empty, so changing the department does not rebind until
			// a search, while a term change rebinds at once.
			this.DepartmentList.SelectedIndexChanged += new System.EventHandler(this.DepartmentList_SelectedIndexChanged);
			this.TermList.SelectedIndexChanged += new System.EventHandler(this.TermList_SelectedIndexChanged);
			InitializeComponent();
			base.OnInit(e);

		}

		#region Web 窗体设计器生成的代码
		private void InitializeComponent()
		{		
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated) ; 
			this.dgData.PageIndexChanged+=new DataGridPageChangedEventHandler(dgData_PageIndexChanged);
			this.dgData.SortCommand+=new DataGridSortCommandEventHandler(dgData_SortCommand);
			this.dgData.ItemDataBound += new DataGridItemEventHandler(dgData_ItemDataBound);
			this.pager.PageChanged+=new PageChangedEventHandler(pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void rdosh1_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void rdosh_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// Saves only the rows on the grid page shown, since dgData.Items holds just that page.
		/// </summary>
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			if (YearTextBox.Text.Trim()=="")
			{
				PageCtrl.ShowMessage1(this,"年度不可为空!");
				return;
			}
			foreach(DataGridItem dr in dgData.Items)
			{
				TextBox txtygdw=(TextBox)dr.FindControl("txtygdw");
				TextBox txtyhkh=(TextBox)dr.FindControl("txtyhkh");
				TextBox txtje=(TextBox)dr.FindControl("txtje");
				// Rows that lack any of the three edit boxes are skipped.
				if (txtygdw!=null&&txtyhkh!=null&&txtje!=null)
				{
					// A blank amount leaves the grant entry untouched. Otherwise the entry for
					// this year, xh, term and position type is deleted and inserted again, and the
					// insert lists its values in the table's column order.
					if(txtje.Text.Trim()!="")
					{
						SqlParameter[] saveParam= new SqlParameter[6];
						saveParam[0]=new SqlParameter("@nd",SqlDbType.NVarChar);
						saveParam[0].Value=YearTextBox.Text;
						saveParam[1]=new SqlParameter("@xh",SqlDbType.NVarChar);
						// Takes xh from the first grid cell's text, so that column must stay first
						// and show xh as plain text.
						saveParam[1].Value=dr.Cells[0].Text;
						saveParam[2]=new SqlParameter("@termcode",SqlDbType.NVarChar);
						saveParam[2].Value=TermList.SelectedValue;
						saveParam[3]=new SqlParameter("@lb",SqlDbType.NVarChar);
						saveParam[3].Value=PositionTypeList.SelectedValue;
						saveParam[4]=new SqlParameter("@ygdw",SqlDbType.NVarChar);
						saveParam[4].Value=txtygdw.Text;
						saveParam[5]=new SqlParameter("@je",SqlDbType.NVarChar);
						saveParam[5].Value=txtje.Text;
						GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text,"delete from xj_szxxb where nd=@nd and xh=@xh and termcode=@termcode and lb=@lb Insert Into xj_szxxb select @nd,@termcode,@xh,'2',@ygdw,@je,null",saveParam);
					}

					// The card number is written for every row kept, even one with a blank amount;
					// an empty box stores an empty string.
					SqlParameter[] cardParam= new SqlParameter[2];
					cardParam[0]=new SqlParameter("@yhkh",SqlDbType.NVarChar);
					cardParam[0].Value=txtyhkh.Text;
					cardParam[1]=new SqlParameter("@xh",SqlDbType.NVarChar);
					cardParam[1].Value=dr.Cells[0].Text;
					GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text,"update xj set  yhkh=@yhkh  where xh=@xh ",cardParam);
			
				
				}
				
			
			}
			// Rebinding shows the stored values before the confirmation message.
			BindData();
			PageCtrl.ShowMessage1(this,"保存成功!");
			
				 
		}

		private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				TextBox txtqmje = (TextBox)e.Item.FindControl("txtje");
				if (txtqmje != null)
				{
					// Loads the amount from the je column; a DBNull value becomes an empty string.
					txtqmje.Text = ((DataRowView)e.Item.DataItem)["je"].ToString();
					// Turns Enter (key code 13) into Tab (9) on the client so Enter moves to the
					// next field; key presses also call the page script ItemNumKeyPress.
					txtqmje.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");
					txtqmje.Attributes.Add("OnkeyPress","ItemNumKeyPress()");	
					
				
				}
			}
		}

		private void rdoffje_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void rdoffje1_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void DepartmentList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		private void TermList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();	
		}

		private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();	
		}

		private void pager_PageChanged(object src, PageChangedEventArgs e)
		{
			// The pager's index is already 1-based and is stored as it is.
			Session["page"]=e.NewPageIndex;
			BindData();	
		}
	}
}
