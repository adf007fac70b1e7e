/*
 * Lists xk_dsxx rows in a paged, sortable DataGrid. The rows are filtered by the SearchYx choice,
 * by a text box matched against dsbh and dsxm, and by the rdoytz/rdowtz pair, which picks rows
 * with sftz '1' or rows with sftz '0' or null. Handlers store page and sort in Session (dstzpage,
 * dstzsort) and call BindData, which rebuilds the query through BindSql. Update and delete flip
 * sftz, sfzg and tzrq on one row. The print link hands the checked keys to dstz_kxxPrint.aspx
 * through Session["dstzgxxprint"].
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Gmis.Enrollment
{
    /// <summary>
    /// dstz 的摘要说明。
    /// </summary>
    public class dstz : Nsoft.Common.PageBase
    {
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
        protected System.Web.UI.WebControls.RadioButton rdoytz;
        protected System.Web.UI.WebControls.RadioButton rdowtz;
        protected System.Web.UI.WebControls.LinkButton Linkbutton1;
        protected System.Web.UI.WebControls.TextBox txtdsinfo;
        protected Wuqi.Webdiyer.AspNetPager pager;
        protected SearchYx SearchYx1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
					
			// Only the first request binds here; on postbacks each handler that changes the view
			// calls BindData itself.
			if( !this.Page.IsPostBack )
			{
				// Columns 7 and 8 alternate with the radio choice, as in the two CheckedChanged
				// handlers.
				if(this.rdoytz.Checked)
				{
					this.dgData.Columns[7].Visible = false;
					this.dgData.Columns[8].Visible = true;
				}
				else
				{
					this.dgData.Columns[8].Visible = false;
					this.dgData.Columns[7].Visible = true;
				}
				BindDrop();
				BindData();
			}
		}
		void BindDrop()
		{
			this.SearchYx1.BindDrop(true);
		}
		private void BindData()
		{	
			DataTable dt ;
			ArrayList parms=new ArrayList();
			// Arguments are evaluated left to right, so BindSql fills parms before ToArray copies
			// it into the SqlParameter array.
			dt = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,BindSql(parms),(SqlParameter[])parms.ToArray(typeof(SqlParameter))).Tables[0];
			pager.PageSize=15;
			pager.RecordCount=dt.Rows.Count;	
			// The page number is kept 1-based in Session, defaulting to 1; the grid, being
			// 0-based, gets it minus one further down.
			pager.CurrentPageIndex=Int32.Parse(Nsoft.Common.PageBase.ts.IsNull(Session["dstzpage"],"1").ToString());
			pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>" ;
			pager.CustomInfoText+= " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>" ;			
			pager.CustomInfoText+= " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>" ;
			pager.CustomInfoText+= " 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录" ;			
			this.dgData.CurrentPageIndex=Int32.Parse(Nsoft.Common.PageBase.ts.IsNull(Session["dstzpage"],"1").ToString())-1;						    			
			dt.DefaultView.Sort=Nsoft.Common.PageBase.ts.IsNull(Session["dstzsort"],"").ToString();
			this.dgData.DataSource=dt;
			// If the stored page lies past the end of a smaller result, DataBind throws and the
			// grid falls back to its last page: a stored page 5 with only 2 pages gives index 4,
			// which becomes 1. Session keeps the old number.
			try
			{
				this.dgData.DataBind();
			}
			catch
			{
				this.dgData.CurrentPageIndex=this.dgData.PageCount-1;	
				this.dgData.DataBind();
			}
		}

		/// <summary>
		/// The 'where 1=1' lets each optional filter start with ' and', and each filter adds its
		/// SqlParameter to parms at the same time.
		/// </summary>
		private string BindSql(ArrayList parms)
		{
			string strsql="select dsbh,dsxm,case xbm when '1' then '男' when '2' then '女' end xb,convert(varchar(10),csrq,120) csrq,sxzy,"; 
			strsql+=" convert(varchar(10),tzrq,120) tzrq from xk_dsxx where 1=1";
			if(this.SearchYx1.yxValue!="")
			{
				strsql=strsql+" and yxsh=@yxsh";
				parms.Add(new SqlParameter("@yxsh",this.SearchYx1.yxValue));
			}
			if(this.txtdsinfo.Text.Trim()!="")
			{
				// One parameter matches both columns as a substring; the untrimmed text is wrapped
				// in %, so "12" becomes "%12%".
				strsql=strsql+" and (dsbh like @dsinfo or dsxm like @dsinfo)";
				parms.Add(new SqlParameter("@dsinfo","%"+this.txtdsinfo.Text+"%"));
			}
			// isnull makes rows with a null sftz count as '0'.
			if(this.rdoytz.Checked)
				strsql=strsql+" and sftz='1'";
			else
				strsql=strsql+" and isnull(sftz,'0')='0'";			
			return strsql;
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
			this.rdoytz.CheckedChanged += new System.EventHandler(this.rdoytz_CheckedChanged);
			this.rdowtz.CheckedChanged += new System.EventHandler(this.rdowtz_CheckedChanged);
			this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex>=0)
			{				
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");				
			}
		}

		/// <summary>
		/// Sorting the same column again toggles direction: "dsxm", then "dsxm desc"; a third click
		/// finds "dsxm desc" differs from "dsxm" and returns to ascending.
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			if(Nsoft.Common.PageBase.ts.IsNull(Session["dstzsort"],"").ToString()==e.SortExpression)
				Session["dstzsort"]=e.SortExpression+" desc";
			else
				Session["dstzsort"]=e.SortExpression;
			BindData();
		}

		/// <summary>
		/// Grid pages are 0-based; adding one keeps the Session value 1-based like the pager's.
		/// </summary>
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["dstzpage"]=e.NewPageIndex+1;
			BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// If the row has no txttzrq box, no update runs, yet the grid is still rebound and the
		/// success message shown.
		/// </summary>
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
 			TextBox txttzrq=(TextBox)e.Item.FindControl("txttzrq");
			if(txttzrq!=null)
			{
				if(txttzrq.Text.Trim()=="")
				{
					PageCtrl.ShowMessage(this,"停招日期不可以为空!");
					return;
				}
				// The key comes from cell 1; sets sftz '1', sfzg '0' and the entered date, the
				// reverse of dgData_DeleteCommand.
				GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text,"update xk_dsxx set sftz='1',sfzg='0',tzrq=@tzrq where dsbh=@dsbh",
					new SqlParameter[]{new SqlParameter("@tzrq",txttzrq.Text),new SqlParameter("@dsbh",e.Item.Cells[1].Text)});
			}
			BindData();
			PageCtrl.ShowMessage(this,"操作成功!");
		}

		private void rdoytz_CheckedChanged(object sender, System.EventArgs e)
		{
			this.dgData.Columns[7].Visible = false;
			this.dgData.Columns[8].Visible = true;
			BindData();
		}

		private void rdowtz_CheckedChanged(object sender, System.EventArgs e)
		{
			this.dgData.Columns[8].Visible = false;
			this.dgData.Columns[7].Visible = true;
			BindData();
		}

		/// <summary>
		/// Reverses dgData_UpdateCommand for the row keyed by cell 1.
		/// </summary>
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text,"update xk_dsxx set sftz='0',sfzg='1',tzrq=null where dsbh=@dsbh",
				new SqlParameter[]{new SqlParameter("@dsbh",e.Item.Cells[1].Text)});		
			BindData();
			PageCtrl.ShowMessage(this,"取消成功!");
		}

		/// <summary>
		/// With nothing checked, an alert script is written straight into the response; otherwise
		/// the keys go to Session and a startup script opens the print page, which reads and
		/// removes them.
		/// </summary>
		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
			string p="";
			p=GetChkID();
			if( p=="")
				Response.Write("<SCRIPT>alert('请选择要打印的导师信息!')</SCRIPT>");
			else
			{	
				Session["dstzgxxprint"]=p;
				Page.RegisterStartupScript("1","<script language=javascript>window.open('dstz_kxxPrint.aspx','','height=10;width=10;');</script>");

			}
				
		}
		/// <summary>
		/// Joins the cell-1 keys of checked rows on the current grid page: rows A and C give
		/// "A,C,", trimmed to "A,C"; none checked gives an empty string. Every row must hold a
		/// chkSel CheckBox.
		/// </summary>
		private string GetChkID()
		{
			int i=0;			
			string hiddenid = "";						
			for(i=0;i<this.dgData.Items.Count;i++)
			{
				DataGridItem di=this.dgData.Items[i]; 
				CheckBox ckb=(System.Web.UI.WebControls.CheckBox)di.FindControl("chkSel");
				if (ckb.Checked)
					hiddenid = hiddenid + di.Cells[1].Text + ",";
			}
			if(hiddenid!="")
				hiddenid = hiddenid.Substring(0,hiddenid.Length-1);

			return hiddenid;
		}

		/// <summary>
		/// The pager's numbers are already 1-based, so they are stored unchanged.
		/// </summary>
		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			Session["dstzpage"]=e.NewPageIndex;
			BindData();
		}

    }
}
