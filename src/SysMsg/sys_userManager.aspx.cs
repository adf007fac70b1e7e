/*
 * Lists sys_user rows in a paged DataGrid, filtered by department and by user group, and deletes
 * users from it. Bindyx fills both filters, and BindData builds the query from their current
 * values. The first load, search, paging and delete each end in BindData. The page index is kept
 * in Session["page"], and BindData falls back to the last page when that index no longer exists.
 * Adding a user redirects to one of two edit pages, chosen by a value read from syspara.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;

namespace Gmis.SysMsg
{

	public class WebForm1 : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.DropDownList dlistyx;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.DropDownList GroupFilter;
		protected System.Web.UI.WebControls.DataGrid dgData;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{	
				this.Bindyx();
				this.BindData();
			}
		}

		private void Bindyx()
		{			
			dlistyx.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select xsbh,xsmc from py_xs");
			dlistyx.DataTextField="xsmc";
			dlistyx.DataValueField="xsbh";			
		    dlistyx.DataBind();
			// Its empty value filters for users whose ssyx is empty.
			dlistyx.Items.Insert(0,new ListItem("研究生处",""  ));
			// Inserted at index 0 after the empty-valued item, so it comes first and is selected
			// by default. BindData reads XXXX as "no department filter".
			dlistyx.Items.Insert(0,new ListItem("全部","XXXX"));
			GroupFilter.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from t_comm_usergroup");
			GroupFilter.DataTextField="groupdesc";
			GroupFilter.DataValueField="groupcode";
			GroupFilter.DataBind();
			// An empty value means no group filter.
			GroupFilter.Items.Insert(0,new ListItem("全部",""));
		}	


		private void BindData()
		{
			// A status of '1' is shown as 无效, and any other value, including null, as 有效.
			string strSQL="select userid,ssyx,username,passwd,case when status='1' then '无效' else '有效' end as status,role,";
			// yhz takes one group description from the user's memberships. top 1 has no ORDER BY,
			// so which group appears for a user with several is not fixed. "where 1=1" lets every
			// filter below begin with "and".
			strSQL+=" yhz=(select top 1 groupdesc from t_comm_usergroup where groupcode in(select groupcode from t_comm_useringroup where userid=sys_user.userid)) from  sys_user where 1=1 ";
			if(dlistyx.SelectedValue!="XXXX")
				strSQL +="and ssyx = '"+dlistyx.SelectedValue.Replace("'","''")+"'";
			if(GroupFilter.SelectedValue!="")
				strSQL+=" and userid in(select userid from t_comm_useringroup where groupcode in(select groupcode from t_comm_usergroup where groupcode='"+GroupFilter.SelectedValue.Replace("'","''")+"'))";
			strSQL+=" order by userid ";
			System.Data.DataView dv = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,strSQL).Tables[0].DefaultView;
			lblNum.Text="记录数共有："+"("+dv.Count.ToString()+")"+"条";			
			// Restores the index saved by dgData_PageIndexChanged, so a return to this page shows
			// the same page.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString());
			dgData.DataSource=dv;
			// DataBind throws when the index lies past the last page, for example after a delete
			// or a narrower filter. If the page size were 10 and 21 rows shrank to 20, index 2
			// fails and the catch binds index 1. The catch handles any exception, not only this
			// one.
			try{
			dgData.DataBind();}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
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
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.Load += new System.EventHandler(this.Page_Load);


		}
		#endregion
		/// <summary>
		/// Fills droSSYX1 and droSSYX in a grid item with the department list when the item
		/// contains them. FindControl returns null in items without them.
		/// </summary>
		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			System.Web.UI.WebControls.DropDownList drd=(System.Web.UI.WebControls.DropDownList)e.Item.FindControl("droSSYX1");
			if(drd!=null)
			{
				drd.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select xsbh,xsmc from py_xs");
			    drd.DataTextField="xsmc";
			    drd.DataValueField="xsbh";			
			    drd.DataBind();
			}
			System.Web.UI.WebControls.DropDownList drdb=(System.Web.UI.WebControls.DropDownList)e.Item.FindControl("droSSYX");
			if(drdb!=null)
			{
				drdb.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select xsbh,xsmc from py_xs");
			    drdb.DataTextField="xsmc";
			    drdb.DataValueField="xsbh";			
			    drdb.DataBind();
			}
		}
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// DataKeys is indexed by the item's position on the current page and gives the clicked
			// row's key.
			string strID=dgData.DataKeys[e.Item.ItemIndex].ToString().Replace("'","''");
			// One batch removes the user row and the user's memberships.
			string strSQL = "delete sys_user where userid='"+strID+"' delete from t_comm_useringroup where userid='"+strID+"'";
			GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text,strSQL);
			this.BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// ItemIndex is -1 for header, footer and pager items, so only data rows get the hover
			// colours.
			if( e.Item.ItemIndex >=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			System.Web.UI.WebControls.LinkButton ltbt=(System.Web.UI.WebControls.LinkButton)e.Item.FindControl("LinkButton1");
			if(ltbt!=null)
				ltbt.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The new index is saved in session before BindData reads it back.
			Session["page"]=e.NewPageIndex;
			BindData();
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();		
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
            // isnull turns a null xxdm into 0, which takes the else branch. Only a value whose
            // text is exactly 10542 leads to sys_useEdit_norrator.aspx.
            if (GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10542")
            {
                Response.Redirect("sys_useEdit_norrator.aspx", true);
            }
            else
            {
                Response.Redirect("sys_useEdit.aspx");
            }
		}
	}
}
