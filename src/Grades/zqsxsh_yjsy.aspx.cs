/*
 * Lists students with a zqsxdjb record, filtered by yxsh, nj, reviewed or unreviewed state and an
 * xh value or range, and sends a chosen row to a review page. BindSQL adds a condition only for
 * each filter that is set. BindData always passes all four parameters, then applies the paging and
 * sort Session keys it shares with zqsxsh_dssh. Before leaving, the edit command stores the xh
 * range and review state in Session, and Page_Load restores them on the next first request so the
 * list comes back as it was.
 */
namespace Gmis.Grades
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Nsoft.Common;

	public class zqsxsh_yjsy : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;		
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected Gmis.SearchYx SearchYx1;
		protected System.Web.UI.WebControls.TextBox txtexh;
		protected System.Web.UI.WebControls.TextBox txtbxh;
		protected System.Web.UI.WebControls.RadioButton rdosh;
		protected System.Web.UI.WebControls.RadioButton rdosh1;
		protected Gmis.SearchNj SearchNj1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				if(ts.IsNull(Session["zqsxshbxh"],"").ToString()!="")
					txtbxh.Text =Session["zqsxshbxh"].ToString();
				if(ts.IsNull(Session["zqsxshexh"],"").ToString()!="")
					txtexh.Text =Session["zqsxshexh"].ToString();
				// The else pairs with the inner if. A stored "0" unchecks rdosh, and an empty key
				// leaves the radio buttons as the markup sets them.
				if(ts.IsNull(Session["zqsxshshzt"],"").ToString()!="")
					if(Session["zqsxshshzt"].ToString()=="1")
						rdosh.Checked=true;
					else
						rdosh.Checked=false;
				BindDrop();
				BindData();
			}			
		}
		private void BindDrop()
		{
			SearchYx1.BindDrop(true);
			SearchNj1.BindDrop(true);
		}
		//读数据
		private void BindData()
		{
			DataView DV = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,BindSQL(),
				new SqlParameter("@yxsh",this.SearchYx1.yxValue),
				new SqlParameter("@nj",SearchNj1.njValue),
				new SqlParameter("@bxh",txtbxh.Text),
				new SqlParameter("@exh",txtexh.Text)).Tables[0].DefaultView;
			this.lblNum.Text="(共:"+DV.Table.Rows.Count+"人)";		
			dgData.CurrentPageIndex=System.Int32.Parse(ts.IsNull(Session["page"],"0").ToString());
			DV.Sort=ts.IsNull(Session["zqsxdsshsort"],"").ToString();
			dgData.PageSize=System.Int32.Parse(sPageSize);
			dgData.DataSource=DV;
			// As in zqsxsh_dssh, the grid falls back to the last page when the stored index lies
			// beyond the filtered result.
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
		private string BindSQL()
		{
            string strSql = "select a.xh,a.xm,convert(varchar(10),a.csrq,120) as csrq,xsmc=(select xsmc from py_xs where xsbh=a.yxsh),b.ywkhzp,";
            strSql += "case when isnull(b.status,'0')='0' then '未审' else '己审' end status from xj a,zqsxdjb b where a.xh=b.xh ";
            if (this.SearchYx1.yxValue != "")
				strSql=strSql+" and a.yxsh=@yxsh";						
			if(SearchNj1.njValue!="")
				strSql=strSql+" and a.nj=@nj";
			// Any state other than rdosh checked lists unreviewed rows, and a null status counts
			// as '0'. rdosh1 itself is never tested.
			if(rdosh.Checked)
				strSql=strSql + " and b.status='1'";
			else
				strSql=strSql + " and isnull(b.status,'0')='0'";
			// Only txtbxh starts the xh filter. "2019001" alone matches that xh exactly, and
			// "2019001" with "2019050" matches the inclusive range. txtexh alone adds no
			// condition.
			if(txtbxh.Text.Trim()!="")
				if(txtexh.Text=="")
					strSql=strSql+" and a.xh=@bxh";
				else
					strSql=strSql+" and a.xh>=@bxh and a.xh<=@exh";			
			return strSql;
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
			this.rdosh.CheckedChanged += new System.EventHandler(this.rdosh_CheckedChanged);
			this.rdosh1.CheckedChanged += new System.EventHandler(this.rdosh1_CheckedChanged);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}		

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex >=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e) 
		{
			if(ts.IsNull(Session["zqsxdsshsort"],"").ToString()==e.SortExpression)
				Session["zqsxdsshsort"]=e.SortExpression+" desc";
			else
				Session["zqsxdsshsort"]=e.SortExpression;
			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e) 
		{
			Session["page"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Response.Redirect ends the request, so these Session writes come before it.
			Session["zqsxshbxh"]=txtbxh.Text;
			Session["zqsxshexh"]=txtexh.Text;
			if(rdosh.Checked)
				Session["zqsxshshzt"]="1";
			else
				Session["zqsxshshzt"]="0";
			string temp=e.Item.Cells[0].Text;
            if (Nsoft.Common.PageBase.xxdm().ToString() == "10856")
                Response.Redirect("zqsxsh_shgc.aspx?xh=" + temp + "");
            else
                Response.Redirect("CreditAuditPage.aspx?xh=" + temp + "");
		}

		/// <summary>
		/// Both radio handlers only rebind, because BindSQL reads rdosh.Checked directly.
		/// </summary>
		private void rdosh_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void rdosh1_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}		
		#endregion

	}
}
