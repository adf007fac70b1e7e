/*
 * Lists xw_lwcg rows joined with xj and xk_dsxx for students tied to a chosen committee, year,
 * batch and degree type, with optional text filters on xh and xm. When Session["Gmis_LoginUserYx"]
 * is set, the committee list is limited by it. Years depend on the committee and batches on both,
 * so each change handler reloads the lists below it and rebinds. BindData runs BuildSQL with
 * Session["page"] and Session["scwzqdsort"]. For printing, the query text and a title go to
 * Session["Scwzqd_Sql"] and Session["Scwzqd_title"], which PublishedArticleListPrint reads.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;

namespace Gmis.Degree
{
	/// <summary>
	/// PublishedArticleList 的摘要说明。
	/// </summary>
	public class PublishedArticleList : PageBase
	{
		protected System.Web.UI.WebControls.DropDownList CommitteeList;
		protected System.Web.UI.WebControls.DropDownList drpCode1;
		protected System.Web.UI.WebControls.TextBox txtxhValue;
		protected System.Web.UI.WebControls.TextBox XmValueBox;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.LinkButton Linkbutton2;
		protected System.Web.UI.WebControls.DropDownList drpCode2;
		protected System.Web.UI.WebControls.DropDownList DegreeTypeList;
		protected System.Web.UI.WebControls.DropDownList BatchList;
		protected System.Web.UI.WebControls.DropDownList YearList;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		/// <summary>
		/// Unlike the award list, the grid is bound on the first request, using each list's default
		/// selection after binding.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}
		/// <summary>
		/// The year query reads the committee just bound and the batch query reads both, so this
		/// order must hold. With a login value, only committees linked to it in xw_fwh_yx and whose
		/// xwhbh does not end in "00" are offered; without one, every row with qybz='1'. Years sort
		/// descending, so the default is the highest. No list gets an empty item, so the
		/// degree-type filter applies from the start.
		/// </summary>
		private void BindDrop()
		{
			if (PageBase.ts.IsNull(Session["Gmis_LoginUserYx"],"").ToString()!="")
			{
				CommitteeList.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select xwhbh,xwhmc from xk_xwh where qybz='1' and xwhbh in(select fwhbh from xw_fwh_yx where yxsh='"+PageBase.ts.IsNull( Session["Gmis_LoginUserYx"] , "" )+"') and right(xwhbh,2)<>'00'");
				CommitteeList.DataValueField = "xwhbh";
				CommitteeList.DataTextField = "xwhmc";
				CommitteeList.DataBind();
			}
			else
			{
				CommitteeList.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select xwhbh,xwhmc from xk_xwh where qybz='1'");
				CommitteeList.DataValueField = "xwhbh";
				CommitteeList.DataTextField = "xwhmc";
				CommitteeList.DataBind();
			}
			YearList.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct nd from xw_fwh_tlmdscb where nd<>'' and fwhbh='"+CommitteeList.SelectedValue+"' order by nd desc");
			YearList.DataValueField = "nd";
			YearList.DataTextField = "nd";
			YearList.DataBind();

			BatchList.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct pc from xw_fwh_tlmdscb where pc <>'' and fwhbh='"+CommitteeList.SelectedValue+"' and nd='"+YearList.SelectedValue+"' order by pc");
			BatchList.DataValueField = "pc";
			BatchList.DataTextField = "pc";
			BatchList.DataBind();

			DataView sDV;
			sDV=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from DM_XWLX").Tables[0].DefaultView;
			DegreeTypeList.DataSource=sDV;
			DegreeTypeList.DataTextField="XWLX";
			DegreeTypeList.DataValueField="XWLXM";
			DegreeTypeList.DataBind();
		}

		/// <summary>
		/// A page index past the end, left in the shared Session["page"], makes DataBind throw; the
		/// catch then binds the last page instead.
		/// </summary>
		private void BindData()
		{	
			DataTable sDV=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, BuildSQL()).Tables[0];
			
			dgData.CurrentPageIndex = int.Parse(PageBase.ts.IsNull(Session["page"], "0").ToString());

			lblNum.Text="(共"+sDV.Rows.Count.ToString()+"篇文章)";

			sDV.DefaultView.Sort=PageBase.ts.IsNull(Session["scwzqdsort"], "").ToString();

			dgData.DataSource=sDV.DefaultView;

			try 
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex =dgData.PageCount-1;
				dgData.DataBind();
			}
		}

		/// <summary>
		/// b.dsbh*=c.dsbh is the legacy SQL Server left outer join, so a student with no matching
		/// xk_dsxx row still appears, with a null dsxm. xwlx and FBNB come from scalar subqueries
		/// through dm_xslb and dm_xwlx, and through DM_LWFBLB. The student's yxsh must be linked to
		/// the committee, and the xh must be listed in xw_fwh_tlmdscb for the same year, batch and
		/// committee.
		/// </summary>
		public string BuildSQL()
		{
			string sqlStr="";
			sqlStr="select a.xh,b.xm,c.dsxm,xwlx=(select xwlx from dm_xwlx where xwlxm=(select xwlx from dm_xslb where xslbm=b.xslb)),FBNB=(select fblb from DM_LWFBLB where a.FBNB=fblbm),";
			sqlStr+="a.lwmc,a.kwm,a.fbnh,a.fbqh,fbqk,a.bz,a.slqk";
			sqlStr=sqlStr+" from xw_lwcg a,xj b ,xk_dsxx c where a.xh=b.xh and b.dsbh*=c.dsbh and a.xh in(select xh from xj where yxsh in(select yxsh from xw_fwh_yx where fwhbh='"+CommitteeList.SelectedValue+"'))";
			sqlStr=sqlStr+" and a.xh in(select xh from xw_fwh_tlmdscb where nd='"+YearList.SelectedValue+"' and pc='"+BatchList.SelectedValue+"' and  fwhbh='"+CommitteeList.SelectedValue+"')";
			if (DegreeTypeList.SelectedValue!="")
				sqlStr=sqlStr+" and a.xh in (select xh from xj where xslb in(select xslbm from dm_xslb where xwlx='"+DegreeTypeList.SelectedValue+"'))";
			// drpCode1's value is inserted as the operator. If it contains "like", the text is
			// wrapped in % wildcards, so like with 03 gives " and b.xh like '%03%'"; otherwise the
			// text is quoted without wildcards. Single quotes in the text are doubled.
			if(txtxhValue.Text!="")
			{
				sqlStr=sqlStr+" and b.xh "+drpCode1.SelectedValue+(drpCode1.SelectedValue.IndexOf("like")>=0?" '%":" '")+txtxhValue.Text.Replace("'","''")+(drpCode1.SelectedValue.IndexOf("like")>=0?"%'":" '");
			}
			// Same operator and wildcard rule for xm, driven by drpCode2.
			if(XmValueBox.Text!="")
			{
				sqlStr=sqlStr+" and b.xm "+drpCode2.SelectedValue+(drpCode2.SelectedValue.IndexOf("like")>=0?" '%":" '")+XmValueBox.Text.Replace("'","''")+(drpCode2.SelectedValue.IndexOf("like")>=0?"%'":" '");
			}
			sqlStr=sqlStr+" order by a.xh";
			return sqlStr;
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
			this.CommitteeList.SelectedIndexChanged += new System.EventHandler(this.drpxwhdm_SelectedIndexChanged);
			this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.DegreeTypeList.SelectedIndexChanged += new System.EventHandler(this.cboXWLX_SelectedIndexChanged);
			this.BatchList.SelectedIndexChanged += new System.EventHandler(this.drppc_SelectedIndexChanged);
			this.YearList.SelectedIndexChanged += new System.EventHandler(this.drpnf_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["page"] = e.NewPageIndex;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		/// <summary>
		/// The same toggle as in the award list, stored under scwzqdsort; the print page reads a
		/// different key, scwzqpdsort.
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{   
			if(ts.IsNull(Session["scwzqdsort"],"").ToString()==e.SortExpression)
				Session["scwzqdsort"]=e.SortExpression+" desc";
			else
				Session["scwzqdsort"]=e.SortExpression;
			BindData();
		}



		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// The query and title travel to the print page through the session, not the URL. Title
		/// parts are appended only for non-empty selections: committee text C, year Y and batch B
		/// give "CY年度B", then the degree-type text.
		/// </summary>
		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
			Session["Scwzqd_Sql"]=BuildSQL();
			string Title="";
			if(CommitteeList.SelectedValue!="")
				Title+=CommitteeList.SelectedItem.Text;
			if(YearList.SelectedValue!="")
				Title=Title+YearList.SelectedValue+"年度";
			if(BatchList.SelectedValue!="")
				Title+=BatchList.SelectedValue;
			if(DegreeTypeList.SelectedValue!="")
				Title+=DegreeTypeList.SelectedItem.Text;

			Session["Scwzqd_title"]=Title;
			// Written straight into the response, the script comes before the rendered page and
			// opens the print page in a new window.
			Response.Write("<script language=javascript>window.open('PublishedArticleListPrint.aspx');</script>");	
		}

		/// <summary>
		/// Years are rebuilt for the new committee, then batches for that committee and the newly
		/// selected year, and then the grid is rebound. Session["page"] is kept, and BindData falls
		/// back to the last page if it is too large.
		/// </summary>
		private void drpxwhdm_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			YearList.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct nd from xw_fwh_tlmdscb where nd<>'' and fwhbh='"+CommitteeList.SelectedValue+"'  order by nd desc");
			YearList.DataValueField = "nd";
			YearList.DataTextField = "nd";
			YearList.DataBind();

			BatchList.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct pc from xw_fwh_tlmdscb where pc <>'' and nd='"+YearList.SelectedValue+"' and fwhbh='"+CommitteeList.SelectedValue+"' order by pc");
			BatchList.DataValueField = "pc";
			BatchList.DataTextField = "pc";
			BatchList.DataBind();
			BindData();
		}

		/// <summary>
		/// A year change reloads only the batches, then rebinds.
		/// </summary>
		private void drpnf_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BatchList.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct pc from xw_fwh_tlmdscb where pc <>'' and nd='"+YearList.SelectedValue+"' and fwhbh='"+CommitteeList.SelectedValue+"' order by pc");
			BatchList.DataValueField = "pc";
			BatchList.DataTextField = "pc";
			BatchList.DataBind();
			BindData();
		}

		/// <summary>
		/// Batch and degree type feed only BuildSQL, so a rebind is enough.
		/// </summary>
		private void drppc_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void cboXWLX_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

	}
}
