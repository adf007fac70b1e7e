/*
 * Lists one year's professional-degree plans (py_pyfa_m rows with xsfl '20'), filtered by a
 * category chosen from xk_gclydm. Users can page, sort and save credit values, and row commands go
 * to the edit pages. The search button validates the year, stores the category and year in
 * session, adds any missing plan rows and rebinds. BindData reads both filters back from session.
 * A major may have several plan rows, one per linked college, so the list groups them into one
 * line and the save updates them all together.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;

namespace Gmis.Scheduling
{
	public class pyfa_zyxws : Nsoft.Common.PageBase
	{		
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DropDownList drolylb;
		protected System.Web.UI.WebControls.TextBox txtnd;
		protected System.Web.UI.WebControls.LinkButton Linkbutton3;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DataGrid dgData;

		#region 页面载入
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Binding happens only on the first request. Postback handlers rebind on their own.
			if(!Page.IsPostBack)
			{	
				// Restores the last searched year. The category list is rebuilt by BindDrop and
				// does not restore the stored category.
				this.txtnd.Text=Nsoft.Common.PageBase.ts.IsNull(Session["zyxwspyfand"],"").ToString();
				BindDrop();
				BindData();
			}
		}
		#endregion

		private void BindDrop()
		{
			
			//门类类别
			drolylb.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from xk_gclydm").Tables[0].DefaultView;
			this.drolylb.DataTextField="dmmc";
			this.drolylb.DataValueField="dm";
			this.drolylb.DataBind();
		}
		private void BindData()
		{
			DataSet ds=new DataSet();
			using(SqlConnection conn=new SqlConnection(DbConfig.GetSetting()))
			{
				SqlCommand cmd=new SqlCommand(BuildSQL(),conn);
				// Both filters come from session, so the grid shows the last search, not the
				// current control values.
				cmd.Parameters.AddWithValue("@lbdm",Nsoft.Common.PageBase.ts.IsNull(Session["zyxwspyfalb"],"").ToString());
				cmd.Parameters.AddWithValue("@nd",Nsoft.Common.PageBase.ts.IsNull(Session["zyxwspyfand"],"").ToString());
				new SqlDataAdapter(cmd).Fill(ds);
			}
			DataView dv=ds.Tables[0].DefaultView;
			
			lblNum.Text = "(共:" + dv.Table.Rows.Count + "条记录)";

			pager.PageSize=14;
			pager.RecordCount=dv.Count;
			// The session page is one-based and defaults to "1". The grid index below is one less.
			pager.CurrentPageIndex=int.Parse(Nsoft.Common.PageBase.ts.IsNull(Session["pyfa_zyxwspage"],"1").ToString());
			pager.CustomInfoText = "记录总数：<font color='blue'><b>"+pager.RecordCount+
				"</b></font> 总页数：<font color='blue'><b>"+pager.PageCount+
				"</b></font> 当前页：<font color='red'><b>"+pager.CurrentPageIndex+
				"</b></font> 每页：<font color='blue'><b>"+pager.PageSize+"</b></font>条记录";
			
			dgData.CurrentPageIndex = int.Parse(Nsoft.Common.PageBase.ts.IsNull(Session["pyfa_zyxwspage"],"1").ToString())-1;
			dv.Sort=Nsoft.Common.PageBase.ts.IsNull(Session["pyfa_zyxwssort"],"").ToString();
			dgData.DataSource=dv;
			
			// If the stored page no longer exists, the first bind throws and the grid retries on
			// its last page.
			try{dgData.DataBind();}
			catch{dgData.CurrentPageIndex=dgData.PageCount-1;dgData.DataBind();}
		}

		public string BuildSQL()
		{
			// The insert can create one row per college for the same major and year. Grouping by
			// the remaining columns and taking max of the credits gives one line per major, for
			// example two college rows with xwxf 30 and 32 show as 32. Rows whose zgxf differs
			// still show separately.
			string strSql = "select a.zydm,b.xwzymc zymc,a.xsfl,d.dmmc lb,max(a.xwxf) xwxf,max(a.zxf) zxf,a.nd,a.zgxf";
			strSql+=" from py_pyfa_m a left join xk_sbxwzy b on a.zydm=b.xwzydm";
			strSql+=" left join xk_gclydm d on b.lbdm=d.dm";
			strSql+=" where a.xsfl='20'";
			strSql+=" and b.lbdm=@lbdm";
			strSql+=" and a.nd=@nd";
			// Every non-aggregated column in the select list must appear here for the grouping to
			// be valid.
			strSql+=" group by a.zydm,b.xwzymc,a.xsfl,d.dmmc,a.nd,a.zgxf";
			return strSql;
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// The handlers are attached before base.OnInit runs, so Load reaches Page_Load.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.Linkbutton3.Click += new System.EventHandler(this.Linkbutton3_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
	#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Refreshes with the session filters and does not reread the controls.
			BindData();
		}

	

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// DataGrid indices are zero-based; the stored page is one-based.
			Session["pyfa_zyxwspage"]=e.NewPageIndex+1;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Only data rows (ItemIndex >= 0) get the hover colours; header and pager rows do not.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
		}

		private object GetXsbh(string zydm)
		{
			// Returns the first xsbh linked to the major under xslb '1', in whatever order the
			// server returns rows. If there is no link, ExecuteScalar returns null and callers
			// turn it into "".
			using(SqlConnection conn=new SqlConnection(GmisData.DbConfig.GetSetting()))
			{
				SqlCommand cmd=new SqlCommand("select top 1 xsbh from py_xs_zy where zydm=@zydm and xslb='1'",conn);
				cmd.Parameters.AddWithValue("@zydm",zydm);
				conn.Open();
				return cmd.ExecuteScalar();
			}
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The plan rows are grouped across colleges, so the college is looked up again from
			// py_xs_zy instead of being read from the grid.
			string yxsh=Nsoft.Common.PageBase.ts.IsNull(GetXsbh(e.Item.Cells[0].Text),"").ToString();
			Response.Redirect("pyfa_edit.aspx?xslb=20&xslbmc=在职人员攻读硕士学位&zydm="+e.Item.Cells[0].Text+"&zymc="+e.Item.Cells[1].Text+"&nd="+this.txtnd.Text.Trim()+"&yxsh="+yxsh.ToString());
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// A repeated click on the same column appends " desc"; the next click on it no longer
			// matches the stored value and goes back to ascending.
			if(Nsoft.Common.PageBase.ts.IsNull(Session["pyfa_zyxwssort"],"").ToString()==e.SortExpression)
				Session["pyfa_zyxwssort"]=e.SortExpression + " desc";
			else
				Session["pyfa_zyxwssort"]=e.SortExpression;
			BindData();
		}

		private void cmdQuery_ServerClick(object sender, ImageClickEventArgs e)
		{
			BindData();
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Same college lookup as the delete command. This command opens the course editor for
			// the major.
			string yxsh=Nsoft.Common.PageBase.ts.IsNull(GetXsbh(e.Item.Cells[0].Text),"").ToString();
			Response.Redirect("pyfa_editkc.aspx?xslb=20&xslbmc=专业学位生&zydm="+e.Item.Cells[0].Text+"&zymc="+e.Item.Cells[1].Text+"&nd="+this.txtnd.Text.Trim()+"&yxsh="+yxsh.ToString());
		}

		private void btnSearch_Click(object sender, ImageClickEventArgs e)
		{
			// Year checks run in order: empty, fewer than four characters, "....", not an integer,
			// then below 1900. The first check that fails shows its alert and stops.
			if(this.txtnd.Text.Trim()=="")
				Response.Write("<script>alert('年度不可为空!');</script>");
			else if(this.txtnd.Text.Length<4)
				Response.Write("<script>alert('请输入合法年度!');</script>");
			else if(this.txtnd.Text.Equals("...."))
				Response.Write("<script>alert('请输入合法年度!');</script>");
			else
			{
				try
				{
					int temp=int.Parse(this.txtnd.Text);
					if(temp<1900)
					{
						Response.Write("<script>alert('请输入合法年度!');</script>");
						return;
					}
				}
				catch
				{
					Response.Write("<script>alert('请输入合法年度!');</script>");
					return;
				}
				
				// Session is updated before the insert and the rebind, because BindData filters on
				// these keys.
				Session["zyxwspyfalb"]=this.drolylb.SelectedValue;
				Session["zyxwspyfand"]=this.txtnd.Text;
				try
				{
					using(SqlConnection conn=new SqlConnection(DbConfig.GetSetting()))
					{
						// Adds one row per major and college pair with xslb '1', with null credits
						// set to 0. A major is skipped when any xsfl '20' row already exists for
						// the year, whatever its college. The category filter is not applied here.
						SqlCommand cmd=new SqlCommand("insert into py_pyfa_m(zydm,xsfl,nd,xwxf,zxf,yxsh) select xwzydm,'20',@nd,isnull(xwxf,0),isnull(zxf,0),xsbh from xk_sbxwzy,py_xs_zy where xk_sbxwzy.xwzydm=py_xs_zy.zydm and xslb='1' and xwzydm not in (select zydm from py_pyfa_m where xsfl='20' and nd=@nd)",conn);
						cmd.Parameters.AddWithValue("@nd",this.txtnd.Text);
						conn.Open();
						cmd.ExecuteNonQuery();
					}
				}
				catch
				{
				}
				// Insert errors are discarded, so the list is rebound either way.
				this.BindData();
			}
		}

		private void Linkbutton3_Click(object sender, System.EventArgs e)
		{
			int i=0;
			string xwxf="";
			string zxf="";
			string zdxf="";
			SqlConnection myConn=new SqlConnection(GmisData.DbConfig.GetSetting());
			
			myConn.Open();
			// One transaction covers every row on the current page, and any failure undoes them
			// all.
			SqlTransaction myTrans=myConn.BeginTransaction();
			try
			{
				for(;i<this.dgData.Items.Count;i++)
				{
					string strSQL="";
					TextBox txtxwxf=(TextBox)dgData.Items[i].FindControl("xwxf");
					TextBox txtzxf=(TextBox)dgData.Items[i].FindControl("zxf");
					TextBox zgxf=(TextBox)dgData.Items[i].FindControl("zgxf");
					// A blank degree credit or total credit is saved as "0".
					if( txtxwxf.Text.Trim()=="" )
						xwxf="0";
					else
						xwxf=txtxwxf.Text;
					if( txtzxf.Text.Trim()=="" )
						zxf="0";
					else
						zxf=txtzxf.Text;
					// The update has no college condition, so every college's row for this major
					// and year receives the same values, matching the grouped line shown in the
					// grid.
					if(zgxf.Text.Trim()=="")
						strSQL="update py_pyfa_m set xwxf=@xwxf,zxf=@zxf,zgxf=null where zydm=@zydm and xsfl='20' and nd=@nd";
					else
						strSQL="update py_pyfa_m set xwxf=@xwxf,zxf=@zxf,zgxf=@zgxf where zydm=@zydm and xsfl='20' and nd=@nd";

					SqlCommand cmd=new SqlCommand(strSQL,myConn,myTrans);
					cmd.Parameters.AddWithValue("@xwxf",xwxf);
					cmd.Parameters.AddWithValue("@zxf",zxf);
					cmd.Parameters.AddWithValue("@zgxf",zgxf.Text.Trim());
					// Cell 0 holds the major code.
					cmd.Parameters.AddWithValue("@zydm",this.dgData.Items[i].Cells[0].Text);
					// Uses the session year used to load the list.
					cmd.Parameters.AddWithValue("@nd",Nsoft.Common.PageBase.ts.IsNull(Session["zyxwspyfand"],"").ToString());
					cmd.ExecuteNonQuery();
				}
			myTrans.Commit();
			PageCtrl.ShowMessage(this,"保存成功");
			BindData();
			}
			catch(Exception err)
			{
				// After a rollback the grid is not rebound, so the user's edits remain on screen
				// next to the error.
				myTrans.Rollback();
				PageCtrl.ShowMessage(this,"保存出错!错误信息:"+err.Message);
			}
			finally
			{
				myConn.Close();
			}
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager index is one-based already and is stored without adjustment.
			Session["pyfa_zyxwspage"]=e.NewPageIndex;
			BindData();

		}
	}
}
