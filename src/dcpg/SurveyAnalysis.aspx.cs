/*
 * Lists dcmain records filtered by three linked drop-down lists, counts the matching dcmaster rows
 * for each record, and exports the chosen type and name to a DBF file. On first load BindDrop
 * fills the lists and BindData queries and binds the grid. After that, each filter change, query
 * click, page change or sort runs BindData again. The page index and sort expression are kept in
 * Session under "page" and "dcfxsort", so they persist across postbacks. dgData_ItemDataBound
 * turns code columns into display text with extra queries for each row.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LogicLayer;
namespace Gmis.dcpg
{
	public class SurveyAnalysis : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DropDownList ddlSurveyCategory;
		protected System.Web.UI.WebControls.DropDownList ddlSurveyType;
		protected System.Web.UI.WebControls.DropDownList ddlSurveyName;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		private void Page_Load(object sender, System.EventArgs e)
		{
			
			if(!Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}
		private void BindDrop()
		{
			ddlSurveyCategory.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from dclb").Tables[0].DefaultView;
			ddlSurveyCategory.DataTextField="dclbmc";
			ddlSurveyCategory.DataValueField="dclbid";
			ddlSurveyCategory.DataBind();

			ddlSurveyType.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from dm_dclx").Tables[0].DefaultView;
			ddlSurveyType.DataTextField="dclx";
			ddlSurveyType.DataValueField="dclxm";
			ddlSurveyType.DataBind();
			// The type list gets an empty-valued first item, so BindData and lnkToExcel_Click can
			// treat "" as no type chosen.
			ddlSurveyType.Items.Insert(0,new ListItem("--请选择--",""));
			// This runs last because BindDcmc reads the type list's selected value, which must
			// already be bound.
			BindDcmc();
		}
		private void BindDcmc()
		{
			// On first load the selected type is the empty item, so @dclx is "" and only dcmc1
			// values stored with that dclx appear. The name list gets no empty item, so when it
			// has entries one is always selected and BindData filters by it.
			ddlSurveyName.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text," select distinct dcmc1 from dcmain where dcfs='3' and dclx=@dclx ",new SqlParameter[]{new SqlParameter("@dclx",ddlSurveyType.SelectedValue)}).Tables[0].DefaultView;
			ddlSurveyName.DataTextField="dcmc1";
			ddlSurveyName.DataValueField="dcmc1";
			ddlSurveyName.DataBind();
		}
		private void BindData()
		{
			// The left join keeps dcmain rows that have no dcmaster match, so px is 0 for them
			// rather than the row being dropped.
			string sqlWhere="select a.*,count(b.dcid) as px from dcmain a left join dcmaster b on a.dcid=b.dcid ";
			// The category filter always applies, while the type and name clauses below are
			// appended only when a value is chosen.
			sqlWhere=sqlWhere+" where a.dclbid=@dclbid ";
			if(ddlSurveyType.SelectedValue!="")
			sqlWhere=sqlWhere+" and a.dclx=@dclx";
			if(ddlSurveyName.SelectedValue!="")
				sqlWhere=sqlWhere+" and a.dcmc1=@dcmc1 ";
			sqlWhere+=" group by a.dcid,a.DCmc,a.DCfs,a.DCfs,a.DCcs,a.DClbid,a.DCjlrenid,a.DCjlrxm,a.DCsx,a.DCkssj,a.DCjssj,a.DCsyxs,a.Dcfw,a.dcmc1,a.dclx,b.dcid";
			// All three parameters are always passed, even when their clause was not appended and
			// the name does not appear in the SQL text.
			SqlParameter [] whereParam=new SqlParameter[3];
			whereParam[0]=new SqlParameter("@dclbid",ddlSurveyCategory.SelectedValue);
			whereParam[1]=new SqlParameter("@dclx",ddlSurveyType.SelectedValue);
			whereParam[2]=new SqlParameter("@dcmc1",ddlSurveyName.SelectedValue);
			DataView dw = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,sqlWhere,whereParam).Tables[0].DefaultView;
			// The count covers every matching row, not just the current page.
			lblNum.Text="(共:"+dw.Table.Rows.Count.ToString()+"条)";
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString());
			// Holds the expression set by dgData_SortCommand, for example "dcmc" or "dcmc desc".
			dw.Sort=ts.IsNull(Session["dcfxsort"],"").ToString();
			dgData.PageSize=int.Parse(sPageSize);
			dgData.DataSource = dw;
			// DataBind throws when the stored page index is past the last page. For example, a
			// filter shrinks the result from 5 pages to 2 while the index is 4. The catch then
			// moves to the last page and binds again.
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

		#region Web Form Designer generated code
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
			this.ddlSurveyCategory.SelectedIndexChanged += new System.EventHandler(this.ddlSurveyCategory_SelectedIndexChanged);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.ddlSurveyType.SelectedIndexChanged += new System.EventHandler(this.ddlSurveyType_SelectedIndexChanged);
			this.ddlSurveyName.SelectedIndexChanged += new System.EventHandler(this.ddlSurveyName_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The index is stored before rebinding because BindData reads it from Session, not
			// from the event.
			Session["page"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header and footer items have ItemIndex -1, so they get no hover colours.
			if(e.Item.ItemIndex>0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
			LinkButton lbtn = (LinkButton)e.Item.FindControl("linkDel");
			if(lbtn!=null)
				lbtn.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
			{
				// Every lookup below is a separate query run once for each bound row.
				DataRowView drCurrent = (DataRowView)e.Item.DataItem;
				//类型
				DataSet dt=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from dm_dclx where dclxm=@dclxm",new SqlParameter[]{new SqlParameter("@dclxm",drCurrent["dclx"].ToString())});
				// When no dm_dclx row matches, cell 1 keeps its bound text.
				if(dt.Tables[0].Rows.Count>0)
				((TableRow)e.Item).Cells[1].Text=dt.Tables[0].Rows[0]["dclx"].ToString();
				((TableRow)e.Item).Cells[3].Text=drCurrent["dccs"].ToString()=="1"?"一次":"不限";
				DataSet dtc=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from dclb where dclbid=@dclbid",new SqlParameter[]{new SqlParameter("@dclbid",drCurrent["DClbid"].ToString())});
				((TableRow)e.Item).Cells[4].Text=dtc.Tables[0].Rows[0]["dclbmc"].ToString();
				//课程班级
				if(drCurrent["dcfs"].ToString()=="3")
				{
					DataSet ddd=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from py_kc where kcbh=@kcbh",new SqlParameter[]{new SqlParameter("@kcbh",drCurrent["dcmc"].ToString())});
					((TableRow)e.Item).Cells[2].Text=ddd.Tables[0].Rows[0]["kcmc"].ToString();
				}
				//判断有效性
				if(System.DateTime.Now<=(DateTime)drCurrent["DCjssj"] && System.DateTime.Now>=(DateTime)drCurrent["DCkssj"] && drCurrent["DCsx"].ToString()=="1")
					((TableRow)e.Item).Cells[5].Text="有效";
				else
					((TableRow)e.Item).Cells[5].Text="无效";
				((TableRow)e.Item).Cells[8].Text=drCurrent["DCsyxs"].ToString()=="1"?"是":"否";
			}
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice stores "col desc". A third click compares "col desc"
			// with "col", finds them different, and returns to ascending.
			if(ts.IsNull(Session["dcfxsort"],"").ToString() == e.SortExpression)
				Session["dcfxsort"]=e.SortExpression + " desc";
			else
				Session["dcfxsort"]=e.SortExpression;
			BindData();
		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			if(ddlSurveyType.SelectedValue.Equals(""))
				this.Page.Response.Write("<script language=javascript>alert('请选择调查类型！')</script>");
			else
			{
				// The "N" format gives 32 hex digits without dashes, so each export gets its own
				// folder name under ../out.
				string exportDir=Guid.NewGuid().ToString("N");
				System.IO.Directory.CreateDirectory(Server.MapPath("../out/"+exportDir+"/"));
				DbFileMapDataSet dbFileMap=new DbFileMapDataSet(Server.MapPath("../out/"+exportDir+"/"),"kcpj",DbFileMapDataSet.TableType.DBase);
				System.Data.SqlClient.SqlParameter [] param=new System.Data.SqlClient.SqlParameter[2];
				// Despite its name, @dclb receives the selected survey type, and @dcmc receives
				// the selected survey name.
				param[0]=new System.Data.SqlClient.SqlParameter("@dclb",SqlDbType.VarChar);
				param[0].Value=ddlSurveyType.SelectedValue;
				param[1]=new System.Data.SqlClient.SqlParameter("@dcmc",SqlDbType.VarChar);
				param[1].Value=ddlSurveyName.SelectedValue;

				DataSet dt=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.StoredProcedure,"p_dcmxcx_proc",param);//导出数据集

				string src="";
				if(dbFileMap.Convert(dt))
				{
					// The browser is sent a script that opens the written kcpj.dbf through the
					// site URL.
					src=UrlBase+"/out/"+exportDir+"/kcpj.dbf";
					Response.Write("<script language=javascript>window.open('"+src+"')</script>");
				}
				else
				{
					PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
				}
			}
		}

		private void ddlSurveyCategory_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void ddlSurveyType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The name list is rebuilt first so BindData filters by a name that belongs to the new
			// type.
			BindDcmc();
			BindData();
		}

		private void ddlSurveyName_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

	}
}
