/*
 * Shows students from xj_dblwxxb with status '2' or '3', joined to their committee through
 * xw_fwh_yx and filtered by committee and degree type. On first load the committee list is
 * preselected from the XwhIndex cookie, which BuildSQL rewrites on every bind. Paging and sorting
 * use the same Session["page"] and Session["fwhlrxxsort"] keys as SubcommitteeDiscussionListPage,
 * so a stored page or sort carries over between the two pages.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;

namespace EAS.Degree
{
	public class SubcommitteeDiscussionPage : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.TextBox ValueTextBox;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.DropDownList DegreeCommitteeList;
		protected System.Web.UI.WebControls.DropDownList DegreeTypeList;
		protected System.Web.UI.WebControls.Button GenerateButton;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}

		private void BindDrop()
		{
			// Only committees with qybz='1' whose code does not end in '00' are listed, with no
			// filter by the logged-in user.
			DegreeCommitteeList.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from xk_xwh where qybz='1' and right(xwhbh,2)!='00'");
			DegreeCommitteeList.DataValueField="xwhbh";
			DegreeCommitteeList.DataTextField="xwhmc";
			DegreeCommitteeList.DataBind();
			HttpCookie aCookie=Request.Cookies["XwhIndex"];  
			int savedIndex;
			// The cookie holds a list position, which is applied only if it parses as an integer
			// inside this list's range; otherwise the list keeps its default selection.
			if(aCookie!=null && int.TryParse(aCookie.Values["xwhselectindex"],out savedIndex) && savedIndex>=0 && savedIndex<DegreeCommitteeList.Items.Count)
				DegreeCommitteeList.SelectedIndex= savedIndex;

			DegreeTypeList.DataSource  = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_xwlx");
			DegreeTypeList.DataTextField="xwlx";
			DegreeTypeList.DataValueField="xwlxm";
			DegreeTypeList.DataBind();

		}
		private void SaveSelCookie()
		{
			HttpCookie aCookie = new HttpCookie("XwhIndex");
			aCookie.Values.Add("xwhselectindex",DegreeCommitteeList.SelectedIndex.ToString());
			Response.AppendCookie(aCookie);
		}

		private static string SqlText(string value)
		{
			return value==null ? "" : value.Replace("'","''");
		}

		private void BindData()
		{
			DataTable objTable= SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,this.BuildSQL()).Tables[0];
				// Restores the page number saved by dgData_PageIndexChanged, defaulting to 0.
				dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString());
			if(ts.IsNull(Session["fwhlrxxstatus"],"0").ToString()!="0")
				this.lblNum.Text="已录入学生清单(共"+objTable.Rows.Count.ToString()+"人)";
			else
				this.lblNum.Text="未录入学生清单(共"+objTable.Rows.Count.ToString()+"人)";
			objTable.DefaultView.Sort=ts.IsNull(Session["fwhlrxxsort"],"").ToString();
			dgData.DataSource=objTable.DefaultView; 
			// If the stored page is out of range, binding throws and the grid is rebound on its
			// last page instead.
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
			SaveSelCookie();
			string strSql="";
			// Left joins keep students that lack matching rows in the joined tables, and zt is
			// always the literal 未讨论 on this page.
			strSql="select a.*,b.xm,d.xwhmc,xwlx=(select xwlx from dm_xwlx where xwlxm=(select xwlx from dm_xslb where xslbm=b.xslb)),xsmc=(select xsmc from py_xs where xsbh=c.yxsh),e.dsxm,f.zymc,'未讨论' as zt from xj_dblwxxb a left join xj b";
			strSql+=" on a.xh=b.xh left join xw_fwh_yx c on b.yxsh=c.yxsh left join xk_xwh d on c.fwhbh=d.xwhbh left join xk_dsxx e on b.dsbh=e.dsbh left join v_zy f on b.zydm+b.xsfl=f.id where (a.status='2' or a.status='3')";
			// Filtering on c.fwhbh drops students with no xw_fwh_yx link, since their c columns
			// are null.
			if(DegreeCommitteeList.SelectedValue!="")
				strSql+=" and c.fwhbh = '"+SqlText(DegreeCommitteeList.SelectedValue)+"'";
			if(DegreeTypeList.SelectedValue!="")
				strSql+=" and a.xh in(select xh from xj where xslb in(select xslbm from dm_xslb where xwlx='"+SqlText(DegreeTypeList.SelectedValue)+"'))";
			return strSql;
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的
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
			this.GenerateButton.Click += new System.EventHandler(this.btnscmd_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			this.BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["page"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// ItemIndex is -1 for header, footer and pager items, so only data rows get the hover
			// colours.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C6D7E7';"); 
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#F0F0E8';"); 
			}			
		}

		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			// Repeating the current sort column appends " desc"; choosing any other column, or
			// repeating a descending one, sorts ascending.
			if(ts.IsNull(Session["fwhlrxxsort"],"").ToString()==e.SortExpression)
				Session["fwhlrxxsort"]= e.SortExpression+" desc";
			else 
				Session["fwhlrxxsort"]= e.SortExpression;
			this.BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.BindData();
		}

		private void btnscmd_Click(object sender, System.EventArgs e)
		{
			string strid="";
			strid=this.GetChkID();
			String[] arrstr;
			arrstr=strid.Split(',');//对字符串进行分解
			int i;
			SqlConnection objConn =new SqlConnection(DbConfig.GetSetting());
			objConn.Open();
			SqlTransaction myTrans;
			myTrans=objConn.BeginTransaction();
			try
			{
				for (i=0;i<arrstr.Length;i++)
				{
					string sql="";

					sql="select a.xh,a.xm,a.xwlx,d.zydm,d.zymc,a.dsbh,b.lwtm,xwh=(select xwhbh from xk_xwh where xwhbh=(select fwhbh from xw_fwh_yx where yxsh=a.yxsh))";
					sql+=" from xj a  left join xj_dblwxxb b on a.xh=b.xh left join v_zy d on left(a.xsfl,1)+a.zydm=d.id where a.xh='"+SqlText(ts.IsNull(arrstr[i],"").ToString()) +"'";
					
					DataTable objDT = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql).Tables[0];	
				}
				myTrans.Commit();
			}
			catch(Exception ex)
			{
				
				myTrans.Rollback();
				Response.Write("<script language=javascript>alert('转入发生错误,"+ts.StringToAlert(ex.Message)+"');</script>");
			}
			finally
			{ 
				objConn.Close();
			}
			this.BindData();
		}

		/// <summary>
		/// Returns the Cells[0] texts of the checked rows joined by commas, or an empty string if
		/// none are checked.
		/// </summary>
		private string GetChkID()
		{
			int i=0;
			string strinf="";
			for(i=0;i<this.dgData.Items.Count;i++)
			{
				DataGridItem dgi=dgData.Items[i];
				CheckBox chkSel=(CheckBox)dgi.FindControl("chkSel");
				if(chkSel.Checked)
				{
					strinf=strinf+dgi.Cells[0].Text+",";
				}
			}
			if(strinf!="")
				strinf=strinf.Substring(0,strinf.Length-1);
			return strinf;
		}

	}
}
