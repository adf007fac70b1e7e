/*
 * Lists scholarship allocation rows in xj_jxjxsfpjlb for every category except '10' in a paged,
 * sortable DataGrid, with an amount total above it. Page_Load runs PageCtrl.EnterCtrl with the
 * Action query string on every request, then binds the filter lists and data on the first request
 * only. Each later action ends in BindData, which rebuilds the SQL from the current control
 * values. The page index is kept in the Session key "page", the same key GeneralScholarshipSearch
 * uses, and the sort order is kept in "qtjxjsort".
 */
namespace Gmis.Scholarship
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Belbedor.Common;
	using GmisData;
	
	public class OtherScholarshipSearch : Belbedor.Common.PageBase
    {
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
    
    
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.LinkButton Linkbutton6;
        protected System.Web.UI.WebControls.DropDownList droYX;
        protected System.Web.UI.WebControls.DropDownList drojxjfl;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.WebControls.TextBox txtxmvalue;
        protected System.Web.UI.WebControls.DropDownList drpCode2;
        protected System.Web.UI.WebControls.TextBox txtxhValue;
        protected System.Web.UI.WebControls.DropDownList drpCode1;
        protected System.Web.UI.WebControls.DropDownList dronj;
        protected System.Web.UI.WebControls.DropDownList drofpnd;
        protected SearchYx SearchYx1;
		
		
		/// <summary>
		/// The EnterCtrl check runs before any binding, including on postbacks.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
            //权限检查
            PageCtrl.EnterCtrl(this, PageBase.ts.IsNull(Request.QueryString["Action"], "").ToString());
			if(!Page.IsPostBack)
			{
                BindDrop();
                BindData();
			} 
		}
        private void BindDrop()
        {
            
            this.dronj.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,"select distinct nj from xj order by nj desc");
            this.dronj .DataTextField="nj";
            this.dronj .DataValueField="nj";
            this.dronj.DataBind();
            // Unlike the general page, fpnd values are taken from all allocations regardless of
            // category.
            this.drofpnd.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,"select distinct fpnd from xj_jxjxsfpjlb order by fpnd desc");
            this.drofpnd .DataTextField="fpnd";
            this.drofpnd .DataValueField="fpnd";
            this.drofpnd.DataBind();

            this.SearchYx1.BindDrop(true);

            // Every lbdm other than '10' is offered, so this page and GeneralScholarshipSearch
            // split the categories between them.
            this.drojxjfl.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,"SELECT lbdm,lbmc from dm_jxjlbdmb where lbdm<>'10'");
            this.drojxjfl .DataTextField="lbmc";
            this.drojxjfl .DataValueField="lbdm";
            this.drojxjfl.DataBind();
        }
		private void BindData()
        {
            string strSql="select a.id,a.xh,a.xm,a.jxjlb,a.gznx,a.jxjje,a.bz,c.xsmc,d.zymc,e.fpszmc from xj_jxjxsfpjlb a";
            strSql+=" left join xj b on a.xh=b.xh left join py_xs c on b.yxsh=c.xsbh left join v_zy d";
            // The table that supplies fpszmc depends on the category. '40' joins dm_zxjxjfpbzszb,
            // and any other value, including empty, joins dm_yxjxjfpszb.
            if (drojxjfl.SelectedValue == "40")
                strSql += " on left(b.xsfl,1)+b.zydm=d.id left join dm_zxjxjfpbzszb e on a.jxjlb=e.fpszdm where 1=1";
            else
                strSql += " on left(b.xsfl,1)+b.zydm=d.id left join dm_yxjxjfpszb e on a.jxjlb=e.fpszdm where 1=1";

            if (SearchYx1.yxValue != "")
                strSql += " and a.ssyx='" + SearchYx1.yxValue + "'";

            // Only the first character is compared. For example, a selected "30" becomes
            // left(a.jxjlb,1)='3', which matches every jxjlb beginning with 3.
            if (drojxjfl.SelectedValue != "")
                strSql += " and left(a.jxjlb,1)='" + this.drojxjfl.SelectedValue.Substring(0, 1) + "'";
            if (this.dronj.SelectedValue != "")
                strSql += " and b.nj='" + this.dronj.SelectedValue + "'";
            if (this.drofpnd.SelectedValue != "")
                strSql += " and a.fpnd='" + this.drofpnd.SelectedValue + "'";
            //学号
            if (this.txtxhValue.Text != "")
            {
                // As on the general page, the drpCode1 operator is inserted verbatim, "like" wraps
                // the text in % signs, and single quotes are doubled.
                strSql += " and b.xh " + this.drpCode1.SelectedValue + (this.drpCode1.SelectedValue.IndexOf("like") >= 0 ? " '%" : " '") +
                    this.txtxhValue.Text.Replace("'", "''") + (this.drpCode1.SelectedValue.IndexOf("like") >= 0 ? "%'" : " '");
            }
            //姓名
            if (this.txtxmvalue.Text != "")
            {
                strSql += " and b.xm " + this.drpCode2.SelectedValue + (this.drpCode2.SelectedValue.IndexOf("like") >= 0 ? " '%" : " '") +
                    this.txtxmvalue.Text.Replace("'", "''") + (this.drpCode2.SelectedValue.IndexOf("like") >= 0 ? "%'" : " '");
            }

            // The list view is built before the total so that sorting and paging below apply only
            // to it.
            DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,strSql).Tables[0].DefaultView;

            // The total uses an inner join with xj, so allocation rows with no matching xh count
            // in the list but not in the sum.
            string sql1 = "select sum(jxjje) jxjje from xj_jxjxsfpjlb a join xj b on a.xh=b.xh where 1=1";
            if (SearchYx1.yxValue != "")
            {
                sql1 += " and a.ssyx='" + SearchYx1.yxValue + "'";
            }
            if (this.drojxjfl.SelectedValue != "")
            {
                sql1 += " and left(a.jxjlb,1)='" + this.drojxjfl.SelectedValue.Substring(0, 1) + "'";
            }
            if (this.dronj.SelectedValue != "")
            {
                sql1 += " and b.nj='" + this.dronj.SelectedValue + "'";
            }
            if (this.drofpnd.SelectedValue != "")
            {
                sql1 += " and a.fpnd='" + this.drofpnd.SelectedValue + "'";
            }
            if (this.txtxhValue.Text != "")
            {
                sql1 += " and b.xh " + this.drpCode1.SelectedValue + (this.drpCode1.SelectedValue.IndexOf("like") >= 0 ? " '%" : " '") +
                    this.txtxhValue.Text.Replace("'", "''") + (this.drpCode1.SelectedValue.IndexOf("like") >= 0 ? "%'" : " '");
            }
            //姓名
            if (this.txtxmvalue.Text != "")
            {
                sql1 += " and b.xm " + this.drpCode2.SelectedValue + (this.drpCode2.SelectedValue.IndexOf("like") >= 0 ? " '%" : " '") +
                    this.txtxmvalue.Text.Replace("'", "''") + (this.drpCode2.SelectedValue.IndexOf("like") >= 0 ? "%'" : " '");
            }
            // A null sum, such as when nothing matches, is turned into an empty string before it
            // is shown.
            lblNum.Text = "奖学金金额统计共："+PageBase.ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text,sql1),"")+"元";

			// Because "page" is shared with the general page, an index left from there can exceed
			// this grid's page count. The catch below then falls back to the last page.
			dgData.CurrentPageIndex=int.Parse(PageBase.ts.IsNull(Session["page"],"0").ToString());
			dv.Sort=PageBase.ts.IsNull(Session["qtjxjsort"],"").ToString();
            //每页显示记录
            dgData.PageSize=int.Parse(Belbedor.Common.PageBase.sPageSize);
            dgData.DataSource = dv;
			// If the page index is out of range, DataBind throws. The catch moves to PageCount-1
			// and binds again.
			try{ dgData.DataBind();}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
        }

        


		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
            // The id is read from the first grid cell. The grid is rebound after the delete so its
            // totals and rows reflect the change.
            string pk = e.Item.Cells[0].Text;
			//删除
            LogicLayer.xj_jxjxsfpjlb obj = new LogicLayer.xj_jxjxsfpjlb();
			obj.Delete(pk);
			
			BindData();
		}

        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Checks if the item is an item or alternating item.
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
        }
		private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            Response.Redirect("../../index.aspx");
		}


		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            this.BindData();
		}
    
		private void Linkbutton6_Click(object sender, System.EventArgs e)
		{
			this.BindData();
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit so that Page_Load is attached before Load
		/// fires.
		/// </summary>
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
            this.Linkbutton6.Click += new System.EventHandler(this.Linkbutton6_Click);
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// BindData reads the page index only from Session, so it must be stored before
			// rebinding.
			this.Session["page"] = e.NewPageIndex;
			this.BindData();
		}

       
        private void cmdRefresh_Click(object sender, System.EventArgs e)
        {
            this.BindData();
        }

        
        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            // A repeated click on the same column turns "xm" into "xm desc". Any other state,
            // including "xm desc", resets to the plain ascending expression.
            if (PageBase.ts.IsNull(Session["qtjxjsort"], "").ToString() == e.SortExpression)
                Session["qtjxjsort"] = e.SortExpression + " desc";
            else
                Session["qtjxjsort"] = e.SortExpression;
            this.BindData();
        }
	}
}
