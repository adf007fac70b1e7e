/*
 * Lists xj_jxjxsfpjlb rows filtered by ssyx, jxjlb category and fpnd, and sends add and edit
 * requests to ScholarshipAwardEditPage.aspx. On first load the lists are bound, then the
 * selections stored in Session by Linkbutton6_Click are restored, and then BindData builds the
 * query from the current selections. The grid page index and sort order are also read from
 * Session. The jxjfl passed to the edit page decides which type list that page loads.
 */
namespace Gmis.Scholarship
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using Nsoft;
	using NsoftReport;

	public class ScholarshipAwardListPage : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.LinkButton Linkbutton6;
		protected System.Web.UI.WebControls.DropDownList droYX;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.DropDownList drojxjfl;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DropDownList drofpnd;
		protected SearchYx SearchYx1;
	

		private void Page_Load(object sender, System.EventArgs e)
		{
			PageCtrl.EnterCtrl(this,ts.IsNull(Request.QueryString["Action"],"").ToString());
			if(!Page.IsPostBack)
			{
				BindDrop();
				// Restoring after BindDrop lets the saved values match items that now exist.
				if(ts.IsNull(Session["jxj_jxjfl"],"").ToString()!="")
					PageCtrl.SetDrpValue(drojxjfl,Session["jxj_jxjfl"].ToString());
				if(ts.IsNull(Session["jxj_fpnd"],"").ToString()!="")
					PageCtrl.SetDrpValue(drofpnd,Session["jxj_fpnd"].ToString());
				BindData();
			}
		}
		
		/// <summary>
		/// Neither list gets a blank entry, so the first item of each is selected by default and
		/// BindData filters on it unless the query returned no rows. lbdm 10 is left out of the
		/// category list.
		/// </summary>
		private void BindDrop()
		{
			SearchYx1.BindDrop(true);
			
			drojxjfl.Items.Clear();
			drojxjfl.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"SELECT lbdm,lbmc from dm_jxjlbdmb where lbdm<>'10'");
			drojxjfl.DataTextField="lbmc";
			drojxjfl.DataValueField="lbdm";
			drojxjfl.DataBind();

			drofpnd.Items.Clear();
			drofpnd.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"SELECT distinct fpnd from xj_jxjxsfpjlb ");
			drofpnd.DataTextField="fpnd";
			drofpnd.DataValueField="fpnd";
			drofpnd.DataBind();
		}

		private static string SqlEscape(string value)
		{
			return value==null ? "" : value.Replace("'","''");
		}

		private void BindData()
		{
			string sqlsever="";
			// Adds a jxjlb1 column read from the code table that matches the category, the same
			// split as the edit page's BindDrop. Any other category adds no column.
			switch (drojxjfl.SelectedValue)
			{
				case "20":
					sqlsever="jxjlb1=(select fpszmc from dm_yxjxjfpszb where fpszdm=a.jxjlb),";
					break;
				case "30":
					sqlsever="jxjlb1=(select fpszmc from dm_yxjxjfpszb where fpszdm=a.jxjlb),";
					break;
				case "40":
					sqlsever="jxjlb1=(select fpszmc from dm_zxjxjfpbzszb where fpszdm=a.jxjlb),";
					break;
				case "50":
					sqlsever="jxjlb1=(select fpszmc from dm_yxjxjfpszb where fpszdm=a.jxjlb),";
					break;
				default:
					break;
			}
			string strSql;
			strSql="select a.id,a.xh,a.xm,a.gznx,a.jxjlb,"+ sqlsever +"a.jxjje,a.bz,c.xsmc,d.zymc from xj_jxjxsfpjlb a";
			strSql+=" left join xj b on a.xh=b.xh left join py_xs c on b.yxsh=c.xsbh left join v_zy d";
			strSql+=" on left(b.xsfl,1)+b.zydm=d.id where 1=1";
			if(this.SearchYx1.yxValue!="")
				strSql=strSql+" and ssyx='"+SqlEscape(this.SearchYx1.yxValue)+"'";	
			// Only the first character of the category is compared, so category 40 gives
			// left(jxjlb,1)='4'.
			if(drojxjfl.SelectedValue!="")
				strSql=strSql+" and left(jxjlb,1)='"+SqlEscape(drojxjfl.SelectedValue.Substring(0,1))+"'";	
			if(drofpnd.SelectedValue!="")
				strSql=strSql+" and fpnd='"+SqlEscape(drofpnd.SelectedValue)+"'";	
			
			DataView dv=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, strSql).Tables[0].DefaultView;
			// The count covers every filtered row, not just the rows on the current page.
			lblNum.Text = "(共:"+dv.Table.Rows.Count.ToString()+"条记录)";				
			dgData.CurrentPageIndex = int.Parse((ts.IsNull(Session["page"],"0")).ToString());	
			dv.Sort = ts.IsNull(Session["jxjsblrsort"],"").ToString();	
			dgData.PageSize = int.Parse(sPageSize);
			dgData.DataSource=dv;
			// If the stored index lies past the last page, DataBind throws and the bind is retried
			// on the last page. For example, with index 2 and a filter that now yields one page,
			// the retry uses index 0.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				this.dgData.CurrentPageIndex=dgData.PageCount-1;
				this.dgData.DataBind();
			}

		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The id is read from the text of the first cell, so the grid's first column must hold
			// it.
			string id=e.Item.Cells[0].Text;
			new LogicLayer.xj_jxjxsfpjlb().Delete(id);
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// ItemIndex is -1 for header and footer items, so only data rows get the hover
			// colours; the delete link asks for confirmation first.
			if ( e.Item.ItemIndex >= 0 )
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
			LinkButton lb = (LinkButton) e.Item.FindControl("LinkButton1");
			if(lb!=null)
				lb.Attributes.Add("onclick","return confirm('确定要删除该记录吗？')");
		}

		private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("../../index.aspx");
		}
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}
		private void Linkbutton6_Click(object sender, System.EventArgs e)
		{
			// Stored so that Page_Load restores these filters on a later first load.
			Session.Add("jxj_jxjfl",drojxjfl.SelectedValue);
			Session.Add("jxj_fpnd",drofpnd.SelectedValue);
			BindData();
		}
		protected override void OnInit(EventArgs e)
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
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			// Sends the selected fpnd and category so the edit page presets fpnd and loads the
			// matching type list.
			Response.Redirect("ScholarshipAwardEditPage.aspx?fpnd="+drofpnd.SelectedValue+"&&jxjfl="+drojxjfl.SelectedValue+"");
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// BindData reads the index from Session rather than from the event, so the index is
			// stored there first.
			Session["page"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string id=e.Item.Cells[0].Text;

			Response.Redirect("ScholarshipAwardEditPage.aspx?id="+id+"&&jxjfl="+drojxjfl.SelectedValue+"");
			
		}


	}
}
