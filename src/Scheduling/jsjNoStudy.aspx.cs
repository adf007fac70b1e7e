/*
 * Lists xj student records joined with py_xs and v_zy, filtered by drpnj, SearchYx1, an exact xh
 * and whether the xh is present in py_jsjmxmd, and lets xh values be added to or removed from
 * py_jsjmxmd. Each handler that changes the filter, the sort, the page or the table ends in
 * BindData, which reruns BindSQL and rebinds dgData. Sort order and page index are kept in Session
 * under "jsjNoStudySort" and "page" so they survive postbacks. jsmmcx in this document reads the
 * same "page" key.
 */
namespace Gmis.Scheduling
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Nsoft.Common;
	using LogicLayer;
	using GmisData;

	public class jsjNoStudy : PageBase
	{
		protected System.Web.UI.WebControls.DropDownList drpnj;
		protected System.Web.UI.WebControls.DropDownList dlistmxzt;
		protected System.Web.UI.WebControls.TextBox txtxh;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.TextBox txtxh1;
		protected System.Web.UI.WebControls.ImageButton btnInsert;
		protected System.Web.UI.WebControls.Label lblRightID;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected Gmis.SearchYx SearchYx1;


		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{	
				// dlistmxzt value "0" makes BindSQL keep only xh present in py_jsjmxmd, so column
				// 5 is shown and column 4 hidden; any other value swaps them. btnSearch_Click
				// repeats this switch, and the two must stay in step.
				if(this.dlistmxzt .SelectedValue=="0")
				{
					dgData.Columns[5].Visible = true;
					dgData.Columns[4].Visible = false;
				}
				else
				{
					dgData.Columns[5].Visible = false;
					dgData.Columns[4].Visible = true;
				}
				// BindDrop must come first because BindSQL reads drpnj.SelectedValue. drpnj gets
				// no blank item and a DropDownList selects its first item, so the first load
				// filters to the highest nj.
				BindDrop();
				BindData();
			}
		}
		
		private void BindDrop()
		{
			this.drpnj.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),
				CommandType.Text,"SELECT DISTINCT  nj FROM xj order by nj desc");
            this.drpnj.DataTextField="nj";
            this.drpnj.DataValueField="nj";
            this.drpnj.DataBind();
            this.SearchYx1.BindDrop(true );
		}

		private void BindData()
		{
			DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(),
                CommandType.Text,BindSQL()).Tables[0].DefaultView;
            // The count is taken from the whole filtered result, before sorting and paging, so it
            // is the total number of rows and not the number on the page.
            lblRightID.Text="记录数共有：("+dv.Count+")条";
            // The value is set by dgData_SortCommand, for example "xh" or "xh desc". An empty
            // value keeps the query's own order by a.xh.
            dv.Sort = DataQueryClass.IsNull(Session["jsjNoStudySort"],"").ToString() ;

			dgData.CurrentPageIndex = int.Parse(DataQueryClass.IsNull(Session["page"],"0").ToString());

			dgData.DataSource = dv;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// A stored page index can be past the end once a new filter returns fewer rows.
				// DataBind then throws, and the grid falls back to its last page; for example,
				// with PageCount 3 the index becomes 2.
				dgData.CurrentPageIndex = dgData.PageCount - 1;
				dgData.DataBind();
			}
		}
		
		/// <summary>
		/// Starts from "where 1=1" so each optional filter can be appended as " and ...". Every
		/// user value has single quotes doubled before it is placed inside a quoted literal.
		/// </summary>
		private string BindSQL()
		{
			//绑定SQL语句
			string strSQL="select a.xh,a.xm,b.xsmc,c.zymc from xj a ";
			strSQL += " join py_xs b on a.yxsh=b.xsbh";
			// The left join matches v_zy.id to the first character of xsfl followed by zydm.
			// Students with no match stay in the list with a null zymc.
			strSQL +=" left outer join v_zy c on left(a.xsfl,1)+a.zydm=c.id where 1=1";
			
			if (this.drpnj.SelectedValue != "")
			{
				strSQL = strSQL + " and a.nj='" + this.drpnj.SelectedValue.Replace("'","''") + "'";
			}
						
			if (this.SearchYx1.yxValue != "")
			{
				strSQL = strSQL + " and a.yxsh='" + this.SearchYx1.yxValue.Replace("'","''") + "'";
			}	
		
			if (this.txtxh .Text .Trim ()!= "")
			{
				strSQL = strSQL + " and a.xh='" + this.txtxh.Text.Replace("'","''") +"'";
			}	
			
			// "1" keeps students not in py_jsjmxmd. Any other value, including "0", keeps only
			// those in it.
			if (this.dlistmxzt .SelectedValue=="1")
				strSQL+=" and xh not in(select xh from py_jsjmxmd) ";
			else
				strSQL+=" and a.xh in(select xh from py_jsjmxmd)";

			return strSQL+" order by a.xh";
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
			this.btnInsert.Click += new System.Web.UI.ImageClickEventHandler(this.btnInsert_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(this.dlistmxzt .SelectedValue=="0")
			{
				dgData.Columns[5].Visible = true;
				dgData.Columns[4].Visible = false;
			}
			else
			{
				dgData.Columns[5].Visible = false;
				dgData.Columns[4].Visible = true;
			}
			BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// A click on the column already sorted ascending switches it to descending. For
			// example, "xh" becomes "xh desc", and a third click (stored "xh desc" differs from
			// "xh") returns it to "xh".
			if(DataQueryClass.IsNull(Session["jsjNoStudySort"],"").ToString() ==e.SortExpression )
				Session["jsjNoStudySort"]  = e.SortExpression + " desc";
			else
				Session["jsjNoStudySort"]  = e.SortExpression;
	
			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The index is saved so that BindData, which reads Session["page"], shows the chosen
			// page.
			Session["page"] =e.NewPageIndex;
			BindData();
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Takes the row's xh from its lbluserid label and inserts it into py_jsjmxmd as a
			// three-value row, the last value null, which depends on the table's column order. The
			// rebind then drops the row from the list when dlistmxzt is "1".
			Label  mylabel = (Label)e.Item.FindControl("lbluserid");
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"insert into py_jsjmxmd values('"+mylabel.Text.Replace("'","''")+"','c99900011',null)");
			BindData() ;
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header and footer items have ItemIndex -1, so only data rows get the hover
			// colouring.
			if(e.Item.ItemIndex>= 0)
			{				
				e.Item .Attributes .Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item .Attributes .Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{			
			Label mylabel =(Label)e.Item.FindControl("lbluserid");
			// Removes every py_jsjmxmd row with this xh, not only one.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"delete from py_jsjmxmd where xh='"+mylabel.Text.Replace("'","''")+"'");
			BindData() ;
		}

		private void btnInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The typed xh must exist in xj. A count of "0" shows a message and stops before
			// anything is inserted.
			if(ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select count(*) from xj where xh='"+this.txtxh1.Text.Replace("'","''")+"'"),"").ToString()=="0")
			{
				PageCtrl.ShowMessage(this,"该学号不正确,请确定后输入!");
				return;
			}
			// Uses the same row shape as dgData_UpdateCommand. The grid is not rebound, so the
			// list changes only on the next search or grid action.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"insert into py_jsjmxmd values('"+this.txtxh1.Text.Replace("'","''")+"','c99900011',null)");
			PageCtrl.ShowMessage(this,"保存成功!");
		}
	}
}
