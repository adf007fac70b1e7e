/*
 * Lists teachers from py_rkjs with the py_xs xsmc for their yxsh, their course name and a count of
 * their py_rkjs_pkct rows, optionally limited by the SearchYx1 value on yxsh. BuildSQL builds the
 * grouped query. BindData runs it and binds dgData with the page index and sort kept in
 * Session["pk_rkjspage"] and Session["rkjstsort"]. dgData_ItemDataBound turns each row's count
 * into the text in cell 5.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Nsoft.Common;
namespace Gmis.Scheduling
{
	public class TeacherTimetablePage2 : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected SearchYx SearchYx1;
	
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
			SearchYx1.BindDrop(false);
		}

		private void BindData()
		{
			DataView dvTgry=SqlData.ExecuteDataset (DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0].DefaultView;
			// This counts result rows, so a teacher with two course names adds two.
			lblNum.Text="(共:"+(dvTgry.Table.Rows.Count).ToString()+"人)";
			dgData.CurrentPageIndex=Int32.Parse(ts.IsNull(Session["pk_rkjspage"],"0").ToString());
			dvTgry.Sort=ts.IsNull(Session["rkjstsort"],"").ToString();
			dgData.DataSource=dvTgry;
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
		   public string BuildSQL()
		   {
			   // Left joins keep teachers with no course or period rows, and count(c.id) ignores
			   // the NULLs, giving 0. Both joins match on jsbh, so periods repeat per course: a
			   // teacher with courses A and B and 3 period rows yields two rows, each with ct 3.
			   string strSQL="select a.jsbh,a.jsxm,a.xbm,a.yxsh,d.xsmc,b.kcmc,count(c.id) ct ";
				strSQL+=" from py_rkjs a ";
				strSQL+=" left join py_kc b on a.jsbh=b.jsbh ";
				strSQL+=" left join py_rkjs_pkct c on a.jsbh=c.jsbh  left join py_xs d on a.yxsh = d.xsbh ";
			   if(SearchYx1.yxValue!="")
				   strSQL+=" where  a.yxsh='"+SearchYx1.yxValue.Replace("'","''")+"'";
				strSQL+=" group by a.jsbh,a.jsxm,a.xbm,a.yxsh,b.kcmc,d.xsmc ";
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
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The new index is kept in the session, so BindData and later requests reopen on that
			// page.
			Session["pk_rkjspage"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if( e.Item.ItemIndex > -1  ) // 新键数据处理
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C6D7E7';"); // 增加鼠标经过时显示颜色
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#F0F0E8';"); // 增加鼠标经过时显示颜色
			}

			
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Same toggle as the course list, under its own key: a repeated click adds " desc".
			if(ts.IsNull(Session["rkjstsort"],"").ToString()==e.SortExpression)
				Session["rkjstsort"]=e.SortExpression+" desc";
			else
				Session["rkjstsort"]=e.SortExpression;

			BindData();
		}

		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Only Item and AlternatingItem rows carry a DataRowView; header, footer and pager
			// rows are skipped.
			if(e.Item.ItemType==ListItemType.Item || e.Item.ItemType==ListItemType.AlternatingItem)
			{
				DataRowView dr=(DataRowView)e.Item.DataItem;
				// ct comes from count, so it parses as an integer. Any value above 0 replaces the
				// text bound in the sixth cell, index 5, with the marker, and 0 blanks that cell.
				if(int.Parse(dr["ct"].ToString())>0)
					e.Item.Cells[5].Text="有冲突";
				else
					e.Item.Cells[5].Text="";

			}
		}

	}
}
