/*
 * Lists tutor records from xk_dsxx, joined twice to PY_XS for unit names. The list is filtered by
 * the SearchYx1 unit value, an sfzg radio choice and the SeachSel1 search condition, and each
 * row's sfzg flag can be flipped from the grid. BuildSQL assembles the query, BindData binds it
 * with a page index and sort expression kept in session, and every handler ends by calling
 * BindData again. ItemDataBound labels each row's toggle link from the sfzg text the query
 * produced, and UpdateCommand flips the flag for the row's key.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;
using Infragistics.WebUI.UltraWebGrid;

using LogicLayer;

namespace Gmis.Enrollment
{
    public class GraduateTutorMaintenance : PageBase
    {
        protected System.Web.UI.WebControls.RadioButtonList RadioButtonList1;
        protected System.Web.UI.WebControls.Label lblRightID;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.WebControls.HyperLink lnkExit;

        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
        protected Gmis.SeachSel SeachSel1;
        protected Gmis.SearchYx SearchYx1;
        private LogicLayer.RecordDao _xkdsxx=new LogicLayer.RecordDao();


        private void Page_Load(object sender, System.EventArgs e)
        {
            // SeachSel1 needs its table name before BindField, and both search controls must be
            // bound before the first BindData reads their values.
            if (!Page.IsPostBack)
            {
                this.BindDept();
                this.SeachSel1.TableName="xk_dsxx";
                this.SeachSel1.BindField(true);
                this.SearchYx1.BindDrop(true);
                this.BindData();
            }
        }


        private void BindDept()
        {
        }
        /// <summary>
        /// Reads the page index from Session["page"] and the sort from Session["yjsdsxxwhsort"].
        /// Binding the DataTable itself goes through its DefaultView, so the sort set on that view
        /// still applies.
        /// </summary>
        private void BindData()
        {
            DataSet ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,this.BuildSQL());
            DataTable dt=ds.Tables[0];
            lblRightID.Text=" 导师信息共：("+dt.Rows.Count+"条)";
            dgData.CurrentPageIndex = int.Parse(PageBase.ts.IsNull(Session["page"],"0").ToString());
            dt.DefaultView.Sort=PageBase.ts.IsNull(Session["yjsdsxxwhsort"],"").ToString();
            dgData.DataSource=dt;
            try
            {
                dgData.DataBind();
            }
            catch
            {
                // A saved page index beyond the new page count makes DataGrid throw, so the grid
                // falls back to its last page and binds again.
                dgData.CurrentPageIndex=dgData.PageCount-1;
                dgData.DataBind();
            }	

        }
        public string BuildSQL()
        {
            // dsxm becomes an HTML link to the tutor's detail page, with &, < and > in the name
            // escaped. xbm and sfzg are turned into display labels in SQL. sfzg shows one label
            // for '1' and an empty string otherwise, and ItemDataBound depends on that label.
            string strsql="select dsbh,'<a href = ./ssdsjbxx/ssdsjbxx.aspx?returnUrl=yjsdsxxwh.aspx&id='+a.dsbh+'&Action=view target=_blank >'+replace(replace(replace(dsxm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' dsxm,case xbm when '1' then '男' else '女' end xbm,b.xsmc yxsh,.c.xsmc sxm,case when sfzg='1' then '在职' else '' end sfzg,dslbm from xk_dsxx a";
            // The where 1=1 lets every later condition begin with and.
            strsql += " left join PY_XS b on a.yxsh = b.xsbh left join PY_XS c on a.sxm=c.xsbh where 1=1";
            if(this.SearchYx1.yxValue!="")
                strsql=strsql+" and yxsh='"+(this.SearchYx1.yxValue+"").Replace("'","''")+"'";
            // Radio value "1" keeps rows with sfzg='1'. Any other non-empty value keeps the rest,
            // including rows where sfzg is null, through isnull.
            if(this.RadioButtonList1.SelectedValue!="")
                if(this.RadioButtonList1.SelectedValue=="1")
                    strsql+=" and isnull(sfzg,'')='1' ";
                else
                    strsql+=" and isnull(sfzg,'')<>'1'";
            // SeachSel1's condition text is appended unchanged after the other filters.
            strsql=strsql+this.SeachSel1.QuerySql;

            return strsql;
        }
        /// <summary>
        /// Maps a DSLBM code to its DSLB text by loading every DM_DSLB row into a temporary list on
        /// each call. The input is trimmed before comparing. An empty or unknown code gives an
        /// empty string, and if codes repeat, the last match wins.
        /// </summary>
        public string ReturnValue(string str)
        {
            DropDownList drplb=new DropDownList();
            drplb.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"SELECT * FROM DM_DSLB");
            drplb.DataTextField="DSLB";
            drplb.DataValueField="DSLBM";
            drplb.DataBind();
            string str1="";
            if(str!="")
                for(int i=0;i<drplb.Items.Count;i++)
                    if(drplb.Items[i].Value==str.Trim())
                        str1=drplb.Items[i].Text;
            return str1;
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
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			this.BindData();
		}
	

		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			Session["page"] = e.NewPageIndex;
			BindData();
		}

		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			if( e.Item.ItemIndex >= 0 )
			{            
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';" );
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';" );
			}
		}
		
		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			if(PageBase.ts.IsNull(Session["yjsdsxxwhsort"],"").ToString()==e.SortExpression)
				Session["yjsdsxxwhsort"]=e.SortExpression+" desc";
			else
				Session["yjsdsxxwhsort"]=e.SortExpression;
			BindData();
		}
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}
		private void dgData_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			
		}

		/// <summary>
		/// The row's sfzg field already holds the label text from BuildSQL, so the check compares
		/// against that label rather than against '1'.
		/// </summary>
		private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			switch( e.Item.ItemType )
			{
				case ListItemType.AlternatingItem:
				case ListItemType.Item:
					// A row without a LinkButton1 control is left unchanged.
					LinkButton lb=(LinkButton)e.Item.FindControl("LinkButton1");
					if(lb!=null)
						if(((DataRowView)e.Item.DataItem)["sfzg"].ToString()=="在职")
							lb.Text="<font color=red><img src='../images/edit.gif' border=0>转为不在职</font>";
						else
							lb.Text="<font color=black><img src='../images/edit.gif' border=0>转为在职</font>";

					break;
				default:
					break;
			}
		}


		/// <summary>
		/// Uses the row's data key as dsbh. The CASE flips '1' to '0' and any other value, null
		/// included, to '1'. Any database error is swallowed, and the grid rebinds either way.
		/// </summary>
		private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
		{
			string id = dgData.DataKeys[e.Item.ItemIndex].ToString();
			try
			{
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update xk_dsxx set sfzg=case when sfzg='1' then '0' else '1' end  where dsbh='"+id.Replace("'","''")+"'");
			}
			catch
			{}
			BindData();
		}
}
}
