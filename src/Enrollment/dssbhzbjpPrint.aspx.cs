/*
 * Lists pending supervisor applications (pzzt not '1') for the chosen type, year and degree
 * committee. "硕士" reads xk_Ssdssqb_jbxx; any other type reads xk_bsdssqb_jbxx. Changing the type
 * rebuilds the year list from the matching table before rebinding. The print button stores the
 * built SQL and a title in the session and opens dssbhzbjpPrint1.aspx, which runs that SQL. Paging
 * and sorting use the session keys "page" and "dshzbjpsort".
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;
using LogicLayer;

namespace Gmis.Enrollment
{
	public class dssbhzbjpPrint : PageBase
	{
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.DropDownList DegreeProgramDropDown;
		protected System.Web.UI.WebControls.DropDownList SupervisorTypeDropDown;
		protected System.Web.UI.WebControls.DropDownList YearDropDown;
		protected System.Web.UI.WebControls.DataGrid dgData;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{
				this.BindDrop();
				this.BindData();
			}

		}
		private void BindDrop()
		{
            // When the login user has a unit, the committee list is limited to committees linked
            // to that unit through xw_fwh_yx.
            if (ts.IsNull(Session["Gmis_LoginUserYx"], "").ToString() != "")
            {
                // Codes ending in "00" are excluded, and only rows with qybz='1' appear.
                DegreeProgramDropDown.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, @"select xwhbh,xwhmc from xk_xwh where qybz='1' and right(xwhbh,2)!='00' and xwhbh in(select fwhbh from xw_fwh_yx where yxsh='" + ts.IsNull(Session["Gmis_LoginUserYx"], "").ToString().Replace("'", "''") + "')");
                DegreeProgramDropDown.DataValueField = "xwhbh";
                DegreeProgramDropDown.DataTextField = "xwhmc";
                DegreeProgramDropDown.DataBind();
            }
            else
            {
                DegreeProgramDropDown.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select xwhbh,xwhmc from xk_xwh where qybz='1' and right(xwhbh,2)!='00'");
                DegreeProgramDropDown.DataValueField = "xwhbh";
                DegreeProgramDropDown.DataTextField = "xwhmc";
                DegreeProgramDropDown.DataBind();
            }
			// The year table must match the one BuildSQL will query for the same type.
			if(SupervisorTypeDropDown.SelectedValue=="硕士")
			{
				// Style 120 starts with the four-digit year, so the first four characters give the
				// year. Descending order makes the latest year the default selection.
				YearDropDown.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct convert(varchar(4),sqrq,120) nd from xk_ssdssqb_jbxx order by nd desc").Tables[0].DefaultView;
				YearDropDown.DataTextField="nd";
				YearDropDown.DataValueField="nd";
				YearDropDown.DataBind();
			}
			else
			{
				YearDropDown.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct convert(varchar(4),sqrq,120) nd from xk_bsdssqb_jbxx order by nd desc").Tables[0].DefaultView;
				YearDropDown.DataTextField="nd";
				YearDropDown.DataValueField="nd";
				YearDropDown.DataBind();
			}
			
		}
		private void BindData()
		{
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0].DefaultView;
			
			// The count covers the whole result, not only the visible page.
			this.lblNum.Text = "(共:" + dv.Table.Rows.Count.ToString() + "人)";

			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString());
			dv.Sort=ts.IsNull(Session["dshzbjpsort"],"").ToString();
			this.dgData.DataSource=dv;
			// An out-of-range stored page index falls back to the last page.
			try
			{this.dgData.DataBind() ;}
			catch
			{
				this.dgData.CurrentPageIndex=this.dgData.PageCount-1; 
				this.dgData.DataBind() ;
			}


		}
		public string BuildSQL()
		{
			string strSql="";
			if(SupervisorTypeDropDown.SelectedValue=="硕士")
			{
				strSql="SELECT a.fwhbjty,a.fwhbjbty,a.fwhbjqq,a.userid,a.xm,a.sqxkzymc";
				strSql+=" from xk_Ssdssqb_jbxx a";
				strSql+=" where isnull(a.pzzt,'0')<>'1'";
				
				// dw must be a py_xs unit linked to the selected committee in xw_fwh_yx. This
				// filter matches the other branch exactly.
				strSql = strSql + " and convert(varchar(4),sqrq,120)='" + YearDropDown.SelectedValue.Replace("'", "''") + "' and dw in(select xsbh from py_xs where xsbh in(select yxsh from xw_fwh_yx where fwhbh='"+DegreeProgramDropDown.SelectedValue.Replace("'", "''")+"'))";
			}
			else
			{
				strSql="SELECT a.fwhbjty,a.fwhbjbty,a.fwhbjqq,a.userid,a.xm,a.sqxkzymc";
				strSql+=" from xk_bsdssqb_jbxx a";
				strSql+=" where isnull(a.pzzt,'0')<>'1'";
				
				strSql = strSql + " and convert(varchar(4),sqrq,120)='" + YearDropDown.SelectedValue.Replace("'", "''") + "' and dw in(select xsbh from py_xs where xsbh in(select yxsh from xw_fwh_yx where fwhbh='"+DegreeProgramDropDown.SelectedValue.Replace("'", "''")+"'))";
			}
			return strSql;
		}
		#region Web 窗体设计器生成的代码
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
			this.DegreeProgramDropDown.SelectedIndexChanged += new System.EventHandler(this.drpxwhdm_SelectedIndexChanged);
			this.SupervisorTypeDropDown.SelectedIndexChanged += new System.EventHandler(this.drpdslb_SelectedIndexChanged);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.YearDropDown.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		
		#endregion

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["page"] = e.NewPageIndex;
			this.BindData();
		}

		
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex >= 0) 
			{ 
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';"); 
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';"); 
			} 
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			if(ts.IsNull(Session["dshzbjpsort"],"").ToString()==e.SortExpression)
				Session["dshzbjpsort"]=e.SortExpression + " desc";
			else
				Session["dshzbjpsort"]=e.SortExpression;
			this.BindData();
		}


		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.BindData();
		}

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Only data rows carry TextBox1.
			if(e.Item.ItemType==ListItemType.Item||e.Item.ItemType==ListItemType.AlternatingItem)
			{
				TextBox tb = (TextBox)e.Item.FindControl("TextBox1");
				if(tb != null)
				{
					// The box shows the row's fwhbjty value. Enter becomes Tab, and each keypress
					// calls the client function ItemNumKeyPress.
					tb.Text=((DataRowView) e.Item.DataItem)["fwhbjty"].ToString();
					tb.Attributes.Add("Onkeydown", "if(event.keyCode==13){ event.keyCode=9}"); 
					tb.Attributes.Add("OnkeyPress","ItemNumKeyPress()");
				}
			
			}
		}

		private void drpxwhdm_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.BindData();
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.BindData();
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// The query text itself, not its result, is handed to the print page through the
			// session.
			Session["dshzbjpPrint"]=BuildSQL();
			// Only "博士" gets the doctoral title; every other type value gets the master's title.
			if(SupervisorTypeDropDown.SelectedValue=="博士")
				Session["dshzbjpPrit_Title"]=YearDropDown.SelectedValue + "年度博导申请表决汇总表";
			else
				Session["dshzbjpPrit_Title"]=YearDropDown.SelectedValue + "年度硕导申请表决汇总表";
			// The script is written straight into the response and opens the print page in a new
			// window.
			Response.Write("<script language=javascript>window.open('dssbhzbjpPrint1.aspx');</script>");		}

		private void drpdslb_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The year list is rebuilt before BindData so the query uses a year from the newly
			// selected table.
			if(SupervisorTypeDropDown.SelectedValue=="硕士")
			{
				YearDropDown.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct convert(varchar(4),sqrq,120) nd from xk_ssdssqb_jbxx order by nd desc").Tables[0].DefaultView;
				YearDropDown.DataTextField="nd";
				YearDropDown.DataValueField="nd";
				YearDropDown.DataBind();
			}
			else
			{
				YearDropDown.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct convert(varchar(4),sqrq,120) nd from xk_bsdssqb_jbxx order by nd desc").Tables[0].DefaultView;
				YearDropDown.DataTextField="nd";
				YearDropDown.DataValueField="nd";
				YearDropDown.DataBind();
			}
			this.BindData();
		}

		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.BindData();
		}
}
}
