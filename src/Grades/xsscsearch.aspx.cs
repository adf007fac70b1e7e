/*
 * Shows one student's rows from py_cj_temp, joined to py_kc, xj and dm_cjsx, and lets each row
 * either replace the matching py_cj rows or be discarded. BuildSQL takes the student ID from
 * session keys and keeps it in view state; BindData runs that query and binds the grid. Both grid
 * commands change the tables and then call BindData again. The grid page is kept 0-based in the
 * session key page, which yx_bsscjdprint also reads and writes, so an index set on one page
 * carries over to the other.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;
using LogicLayer;
using System.Data.SqlClient;
namespace Gmis.Grades
{
	public class xsscsearch : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.TextBox CourseCodeBox;
		protected System.Web.UI.WebControls.DropDownList TermDropDown;
		protected System.Web.UI.WebControls.DataGrid dgData;
		

		protected System.Web.UI.WebControls.TextBox StudentIdBox;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.Label lblkcmc;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				BindData();
			}
		}

		private void BindData()
		{
			DataView dataView = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL(false)).Tables[0].DefaultView;
			lblNum.Text = "(共:"+dataView.Table.Rows.Count.ToString()+"人)";					

			// Session page is 0-based here and defaults to 0; an out-of-range index, such as one
			// left by another page using the same key, is caught below and replaced by the last
			// page.
			dgData.CurrentPageIndex =int.Parse(ts.IsNull(Session["page"],"0").ToString());
			dataView.Sort = ts.IsNull(Session["xlscjcxkcbhsort"],"").ToString();
			dgData.PageSize = int.Parse(sPageSize);
			dgData.DataSource=dataView;
			try
			{dgData.DataBind();}
			catch
			{
              dgData.CurrentPageIndex=dgData.PageCount-1;dgData.DataBind();
			}
			
		}

		private static string SqlText(string value)
		{
			if(value==null)
				return "";
			return value.Replace("'","''");
		}

		/// <summary>
		/// The student ID comes from one of two session keys, with xscjxg_xh winning when both are
		/// set. Both keys are removed after reading; the ID is kept in view state so later
		/// postbacks of this page still use it unless a caller sets the keys again.
		/// </summary>
		public string BuildSQL(bool print)
		{
			string xh=ts.IsNull(ViewState["xscjxg_xh"],"").ToString();
			if(ts.IsNull(Session["zyxwscjxg_xh"],"").ToString()!="")
			{xh = Session["zyxwscjxg_xh"].ToString();}
			if(ts.IsNull(Session["xscjxg_xh"],"").ToString()!="")
			{xh = Session["xscjxg_xh"].ToString();}
			ViewState["xscjxg_xh"]=xh;
			// xwk1 labels xwk '1' and '0' with the two strings in the CASE; any other value gives
			// NULL since there is no ELSE. kslx is selected twice, once under the alias cjsxm.
			string strSQL=" select a.id,a.xh,a.kcbh,b.kcmc,a.kcxf,a.cj,a.gghcj,a.xwk,case a.xwk when '1' then'是' when '0' then '否' end xwk1,a.xxxq,c.xm,a.bz,d.cjsx,a.kslx cjsxm,a.kslx from py_cj_temp a left join py_kc b on a.kcbh=b.kcbh";
			// Left joins keep each temp row even when no py_kc, xj or dm_cjsx row matches; those
			// columns then come back NULL.
			strSQL+=" left join xj c on a.xh=c.xh left join dm_cjsx d on a.kslx=d.cjsxm where 1=1 and a.xh='"+SqlText(xh)+"'";
			Session.Remove("zyxwscjxg_xh");
			Session.Remove("xscjxg_xh");
			return strSQL;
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
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
            this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
            this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Session["page"]=0;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");	
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");		
			}

			// Each button gets a client confirm whose false result cancels the postback, so its
			// command runs only when the user accepts; the null checks skip rows without that
			// control.
			LinkButton dellb = (LinkButton)e.Item.FindControl("LinkButton1");
			if(dellb!=null)
				dellb.Attributes.Add("onclick","return confirm('确定要清空该记录吗?')");
			dellb = (LinkButton)e.Item.FindControl("LinkButton3");
			if(dellb!=null)
				dellb.Attributes.Add("onclick","return confirm('确定要还原该记录吗?')");

		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			if(ts.IsNull(Session["xlscjcxkcbhsort"],"").ToString()==e.SortExpression)
				Session["xlscjcxkcbhsort"]=e.SortExpression + " desc";
			else
				Session["xlscjcxkcbhsort"]=e.SortExpression;
			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["page"]=e.NewPageIndex;
			BindData();
		}

		/// <summary>
		/// Returns true when s parses as a decimal under the current culture, e.g. "85.5" gives
		/// true; "abc", an empty string or null make Parse throw and give false.
		/// </summary>
		public bool CtypeInt(string s)
		{
			decimal dTest=new decimal(0);
			try
			{
				dTest=decimal.Parse(s);
				return true;
			}
			catch{return false;}
		}

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Runs once per data-bound item that contains drocjsx, so dm_cjsx is queried again for
			// every such row.
			DropDownList drpcjsx = (DropDownList)e.Item.FindControl("drocjsx");
			if(drpcjsx!=null)
			{
				drpcjsx.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_cjsx");
				drpcjsx.DataTextField="cjsx";
				drpcjsx.DataValueField="cjsxm";
				drpcjsx.DataBind();
			}
		}

		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			Label lblid=(Label) e.Item.FindControl("lblid");
			Label lblkcbh=(Label) e.Item.FindControl("lblxh");
			Label lblxxxq=(Label) e.Item.FindControl("lblxxxq");

			// The student ID here is read from view state xscjxg_xh, while the course code comes from
			// the lblxh label.
			string strSQL = " delete py_cj where xh='"+SqlText(ts.IsNull(ViewState["xscjxg_xh"],"").ToString())+"' and kcbh='"+SqlText(lblkcbh.Text)+"' and xxxq='"+SqlText(lblxxxq.Text)+"'" +
				" insert into py_cj(xh,termcode,xxxq,kcbh,bjid,cj,kcxf,cjsx,kslx,xklx,gghcj,xwbj,bz,xwk)";
			strSQL += "select xh,termcode,xxxq,kcbh,bjid,cj,kcxf,cjsx,kslx,xklx,gghcj,xwbj,bz,xwk from py_cj_temp where id='"+SqlText(lblid.Text)+"'";
		    // The delete and insert go in one command text, so every py_cj row matching xh, kcbh
		    // and xxxq is removed and replaced by a copy of the temp row with id lblid. If no temp
		    // row has that id, the delete still runs and nothing is inserted.
		    SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strSQL);

			// The temp row is removed in a separate call after the copy, so the rebind below no
			// longer lists it.
			strSQL="delete from py_cj_temp where id='"+SqlText(lblid.Text)+"'";
		    SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strSQL);
			BindData();
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			Label lblid=(Label) e.Item.FindControl("lblid");

			// Discards only the temp row; py_cj is not touched.
			string strSQL="delete from py_cj_temp where id='"+SqlText(lblid.Text)+"'";
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strSQL);
			BindData();
		}
	}
}
