/*
 * Lists records from py_sjhjdjb with sjlb '20', joined to xj, for students whose dsbh is linked in
 * jsbh_dsbh to the logged-in user id, in a paged and sortable grid. BindSQL builds the query from
 * the grade picker, the two radio buttons and the xh range boxes, and BindData runs it and binds
 * the result. The current page, counted from 1, and the sort expression are kept in Session, so
 * they survive postbacks and are shared by every handler that rebinds.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;
using LogicLayer;

namespace Gmis.Scheduling
{
	public class jxsjshlist_dssh : Nsoft.Common.PageBase
	{
		protected Label lblNum;
		protected HyperLink lnkExit;
		protected DataGrid dgData;
		protected HtmlInputImage cmdQuery;
		protected TextBox txtexh;
		protected TextBox txtbxh;
		protected RadioButton rdoys;
		protected RadioButton rdows;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected SearchNj SearchNj1;

        private void Page_Load(object sender, System.EventArgs e)
        {
			if(!this.Page.IsPostBack)
			BindDrop();
            
			// Columns 5 and 6 trade places, so only one of them shows for each radio choice.
			if (rdoys.Checked) {
                dgData.Columns[5].Visible = false;
				dgData.Columns[6].Visible = true;
            } else {
				dgData.Columns[5].Visible = true;
				dgData.Columns[6].Visible = false;
			} 

			 BindData();
           
        }
        
		private void BindDrop() {
			this.SearchNj1.BindDrop(true);
		}
        /// <summary>
        /// 数据显示
        /// </summary>
		private void BindData() {
			DataView dvCur = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, BindSQL()).Tables[0].DefaultView;

		    // The count comes from every row the query returned, not from the current page.
		    lblNum.Text="(共:"+dvCur.Table.Rows.Count.ToString()+"人)";

			this.pager.PageSize=14;
			this.pager.RecordCount=dvCur.Count;
			// Session holds a 1-based page number and falls back to 1 when it is unset.
			this.pager.CurrentPageIndex=int.Parse(ts.IsNull(Session["jxsjshlist_dsshpage"],"1").ToString());
			this.pager.CustomInfoText="记录总数：<font color=\'blue\'><b>" + pager.RecordCount.ToString() + "</b></font>";
			this.pager.CustomInfoText = this.pager.CustomInfoText + " 总页数：<font color=\'blue\'><b>" + pager.PageCount.ToString() + "</b></font>";
			this.pager.CustomInfoText = this.pager.CustomInfoText + " 当前页：<font color=\'red\'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
			this.pager.CustomInfoText = this.pager.CustomInfoText + " 每页：<font color=\'blue\'><b>" + pager.PageSize.ToString() + "</b></font>条记录";

			// The grid counts pages from 0, so the stored number is reduced by one.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["jxsjshlist_dsshpage"],"1").ToString())-1;
			dvCur.Sort=ts.IsNull(Session["jxsjshlist_dsshsort"],"").ToString();
			dgData.DataSource=dvCur;
			try {
			  dgData.DataBind();
			}
			catch {
				// If binding throws, the grid moves to its last page and binds again.
				dgData.CurrentPageIndex=dgData.PageCount-1;
			    dgData.DataBind();
			}
		}

		private static string SqlText(string value)
		{
			// Doubles single quotes so the value can sit inside a quoted SQL literal, for example
			// O'Brien becomes O''Brien. Null becomes an empty string.
			return value == null ? "" : value.Replace("'", "''");
		}

        private string BindSQL()
        {
            string strSQL = "select a.xh,b.xm,a.sjxs, xsmc=(select xsmc from py_xs where xsbh=b.yxsh),";
            // shzt shows one label for status '1' and the other label for any other status.
            strSQL += "case when a.status='1' then '己审' else '未审' end shzt from py_sjhjdjb a,xj b where a.xh=b.xh and a.sjlb='20'";
            strSQL += " and b.dsbh in(select dsbh from jsbh_dsbh where jsbh='" + SqlText(ts.IsNull(Session["Gmis_LoginUserId"], "").ToString()) + "')";

            if (SearchNj1.njValue != "")
            {
                strSQL += " and b.nj='" + SqlText(SearchNj1.njValue) + "'";
            }
            // When xxdm() returns this code, the two radio buttons split rows by whether zdjsyj is
            // empty instead of by status.
            if (Nsoft.Common.PageBase.xxdm() != "10351")
            {
                if (rdoys.Checked)
                    strSQL += " and a.status='1'";
                else
                    strSQL += " and a.status='0'";
            }
            else
            {
                if (rdoys.Checked)
                    strSQL += " and datalength(isnull(a.zdjsyj,''))!=0 ";
                else
                    strSQL += " and datalength(isnull(a.zdjsyj,''))=0 ";
            }
            // With only a start value, xh must match it exactly. With an end value too, xh must
            // fall in the inclusive range, compared as strings.
            if (txtbxh.Text.Trim() != "")
            {
                if (txtexh.Text == "")
                    strSQL = strSQL + " and a.xh='" + SqlText(txtbxh.Text) + "'";
                else
                    strSQL = strSQL + " and a.xh>='" + SqlText(txtbxh.Text) + "' and a.xh<='" + SqlText(txtexh.Text) + "'";
            }
			return strSQL;
		  }


		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
        private void InitializeComponent()
        {
            this.rdoys.CheckedChanged += new System.EventHandler(this.rdoys_CheckedChanged);
            this.rdows.CheckedChanged += new System.EventHandler(this.rdows_CheckedChanged);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
            this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

        private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
			BindData();
        }
        
        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            // Header, footer and pager rows have ItemIndex -1, so only data rows get the hover
            // colours.
            if (e.Item.ItemIndex != -1)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
        }

        private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e) {
			// Sorting the same expression twice adds " desc". A third click finds "xh desc", which
			// no longer matches "xh", so the sort goes back to ascending.
			if(ts.IsNull(Session["jxsjshlist_dsshsort"],"").ToString()==e.SortExpression)
				Session["jxsjshlist_dsshsort"]=e.SortExpression+" desc";
			else
				Session["jxsjshlist_dsshsort"]=e.SortExpression;

			BindData();
		}
		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e) {
			// NewPageIndex counts from 0, and one is added to keep Session in its 1-based form.
			Session["jxsjshlist_dsshpage"]=e.NewPageIndex+1;
		    BindData();
		}

        private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
        {
			// Sends the xh from the row's first cell to jxsjsh_ds.aspx. The delete command does
			// the same.
			Response.Redirect("jxsjsh_ds.aspx?xh="+e.Item.Cells[0].Text);
		}
		
		private void rdoys_CheckedChanged(object sender, System.EventArgs e) {
			BindData();
		}
		private void rdows_CheckedChanged(object sender, System.EventArgs e) {
			BindData();
		}
        private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
        {
            Response.Redirect("jxsjsh_ds.aspx?xh=" + e.Item.Cells[0].Text);
        }


        private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            // The pager's index is stored unchanged, because BindData reads it as the 1-based page
            // number.
            Session["jxsjshlist_dsshpage"] = e.NewPageIndex;
            BindData();
        }

	}
}
