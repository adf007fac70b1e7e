/*
 * Manages the list of students exempted from English. BindSQL builds a query over xj, left-joined
 * to py_xsyymxmd, from the grade, college, student-number and radio filters. BindData runs that
 * query, applies the session sort and page, and fills dgData. Searching, sorting, paging and both
 * radio buttons rebind through BindData, and the row commands insert or delete py_xsyymxmd rows
 * keyed by student number before rebinding. Sort and page persist across postbacks in Session
 * under "englistNoStudySort" and "page".
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using LogicLayer;
using Belbedor.Common;


namespace Gmis.Scheduling
{
	/// <summary>
	/// 英语免修管理
	/// </summary>
	public class englishNoStudy : PageBase
	{
		protected System.Web.UI.WebControls.TextBox txtxh;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.Label lblRightID;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DropDownList drpnj;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.TextBox txtxh1;
		protected System.Web.UI.WebControls.ImageButton btnInsert;
		protected System.Web.UI.WebControls.RadioButton rdofhmxtj;
		protected System.Web.UI.WebControls.RadioButton rdoyymxmd;
		protected System.Web.UI.WebControls.RadioButton rdoxls;
		protected System.Web.UI.WebControls.RadioButton rdofxls;
		protected SearchYx SearchYx1;
		#region 页面首次加载
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Controls are filled only on the first request; postbacks keep them from view state,
			// and each event handler rebinds the grid itself.
			if(!this.Page.IsPostBack)
			{
				this.BindDrop();//下拉框
				this.BindData();//数据
			}
		}
		#endregion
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
            this.rdofhmxtj.CheckedChanged += new System.EventHandler(this.rdofhmxtj_CheckedChanged);
            this.rdoyymxmd.CheckedChanged += new System.EventHandler(this.rdoyymxmd_CheckedChanged);
            this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
            this.btnInsert.Click += new System.Web.UI.ImageClickEventHandler(this.btnInsert_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
            this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		#region 绑定年级下拉框
		private void BindDrop()
		{
			//年级
			drpnj.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"SELECT DISTINCT NJ  FROM XJ order by nj desc");
			drpnj.DataTextField="nj"; 
			drpnj.DataValueField="nj"; 
			drpnj.DataBind();
			// The blank-valued prompt at index 0 makes BindSQL skip the grade filter until a grade
			// is picked.
			drpnj.Items.Insert(0,new ListItem("--请选择--",""));
			this.SearchYx1.BindDrop(true); 
		}
		#endregion
		#region 绑定数据
		private void BindData()
		{
			
		// Column index 6 is shown only when rdoyymxmd is checked, and index 5 otherwise, so
		// exactly one of the two is visible.
		if(rdoyymxmd.Checked)
		{
			dgData.Columns[6].Visible=true;
			dgData.Columns[5].Visible=false;
		}
		else
		{
			dgData.Columns[6].Visible=false;
			dgData.Columns[5].Visible=true;
		}
			DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,this.BindSQL()).Tables[0].DefaultView;
			// The count is taken before paging, so it is the total of all matching rows, not just
			// the current page.
			lblRightID.Text = "记录数共有：(" + dv.Count + ")条";
			dv.Sort = DataQueryClass.IsNull(Session["englistNoStudySort"],"").ToString();
			// The page index defaults to 0; the same "page" key is written by
			// englistArchiveMarkInput's paging handler, so a page chosen there carries over here.
			dgData.CurrentPageIndex = int.Parse(DataQueryClass.IsNull(Session["page"],"0").ToString());
			dgData.DataSource = dv;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// If the stored page is past the end, for example index 4 when a new filter leaves
				// 3 pages, DataBind throws and the retry shows index 2; Session["page"] keeps the
				// old value.
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}
		}
		#endregion
		#region 拼查询学生SQL
		private string BindSQL()
		{
			// Students with no py_xsyymxmd row get bz '2' from isnull. The college and major names
			// come from per-row subqueries, with the major id built from the first character of
			// xsfl followed by zydm.
			string sqlwhere = "select a.xh,a.xm,yxmc=(select xsmc from py_xs where xsbh=a.yxsh),zymc=(select zymc from v_zy where id=(left(a.xsfl,1)+a.zydm)),isnull(b.bz,'2') bz from xj a left join  py_xsyymxmd b on b.xh=a.xh where 1=1";
			// Each filter is added only when its control is non-empty, and its value is passed
			// through EscapeSql before being quoted.
			if(this.drpnj.SelectedValue!="")
				sqlwhere += " and a.nj='"+ EscapeSql(this.drpnj.SelectedValue) +"'";
			if(this.SearchYx1.yxValue!="")
				sqlwhere += " and a.yxsh='"+ EscapeSql(this.SearchYx1.yxValue) +"'";
			if(txtxh.Text.Trim()!= "")
				sqlwhere += " and a.xh='"+EscapeSql(this.txtxh.Text)+"'";
			// With rdofhmxtj checked, only students without a py_xsyymxmd row are listed;
			// otherwise, only students that have one.
			if(rdofhmxtj.Checked==true)
				sqlwhere+="and a.xh not in (select xh from py_xsyymxmd)";
			else
				sqlwhere+="and a.xh  in (select xh from py_xsyymxmd)";
			// rdoxls keeps students whose xsfl starts with '1' and rdofxls keeps the rest; with
			// neither checked, no xsfl filter is applied.
			if(rdoxls.Checked==true)
				sqlwhere+=" and left(a.xsfl,1)='1' ";
			if(rdofxls.Checked==true)
				sqlwhere+=" and left(a.xsfl,1)!='1' ";
			return sqlwhere;
			
		}
		#endregion
		#region 转义SQL字符串
		private static string EscapeSql(string value)
		{
			// Doubles each single quote so the value stays inside its quoted literal, e.g. O'Neil
			// becomes O''Neil; null becomes an empty string.
			return value == null ? "" : value.Replace("'", "''");
		}
		#endregion
		#region 查询按钮
		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.BindData();
		}
		#endregion
		#region 排序
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice toggles direction: with "xh" stored, a click on xh
			// stores "xh desc", and a third click finds "xh desc" differs from "xh" and stores
			// "xh" again.
			if(DataQueryClass.IsNull(Session["englistNoStudySort"],"").ToString()== e.SortExpression)
				Session["englistNoStudySort"] = e.SortExpression +" desc";
			else
				Session["englistNoStudySort"] = e.SortExpression;
			this.BindData();
		}
		#endregion
		#region 页面跳转事件
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["page"] = e.NewPageIndex;
			this.BindData();
		}
		#endregion
		#region 免修通过
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{

			// The lbluserid label supplies the row's student number, the same value the delete
			// handler matches against xh.
			Label lblyymxkcbh=(Label)e.Item.FindControl("lbluserid");
			DropDownList drpxqs=(DropDownList)e.Item.FindControl("drpxqs");
			string strSetting = DbConfig.GetSetting(); 
			string sqlstr = "select yymxkcbh from syspara";
			string yymxkc=SqlData.ExecuteScalar(strSetting,CommandType.Text,sqlstr).ToString();
			// An empty exemption course code in syspara stops the handler with a message before
			// any row is written.
			if(yymxkc=="")
			{
				PageCtrl.ShowMessage(this,"系统参数设置里的英语免修课程编号不可为空，请输入后操作");
				return;
			}
			// The values are positional (student number, syspara course code, then the drpxqs
			// selection), so they must follow py_xsyymxmd's column order.
			SqlData.ExecuteNonQuery(strSetting,CommandType.Text,"insert into py_xsyymxmd values('"+EscapeSql(lblyymxkcbh.Text)+"','"+EscapeSql(yymxkc)+"','"+EscapeSql(drpxqs.SelectedValue)+"')");
			BindData();
		}
		#endregion
		#region 添加鼠标光标
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colours.
			if(e.Item.ItemIndex >= 0)   //鼠标光标样式
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}

			LinkButton mydel=(LinkButton)(e.Item.FindControl("LinkButton1"));
			if (mydel!=null)
			{
				// The handler returns the confirm result, so declining cancels the postback and
				// the row command is not raised.
				mydel.Attributes.Add("onclick","return confirm('确定要免修通过吗?')");
			}
			LinkButton myremove=(LinkButton)(e.Item.FindControl("LinkButton2"));
			if (myremove!=null)
			{
				myremove.Attributes.Add("onclick","return confirm('确定要撤消免修吗?')");
			}
		}
		#endregion
		#region 删除数据行
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{

			Label lblyymxkcbh=(Label)e.Item.FindControl("lbluserid");	
			// Removes every py_xsyymxmd row for that student number, whatever the course code,
			// then rebinds.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"delete from py_xsyymxmd where xh='"+EscapeSql(lblyymxkcbh.Text)+"'");

			this.BindData();
		}
		#endregion
	
	
		private void btnInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The student number must exist in xj; a count of "0" stops with a message before
			// anything is inserted.
			string sql="select count(*) from xj where xh='"+EscapeSql(this.txtxh1.Text)+"'";
			if(PageBase.ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,sql),"").ToString()=="0")
			{
				PageCtrl.ShowMessage(this,"该学号不正确,请确定后输入!");
				return;
			}
			else
			{
				string sqlstr2 = "select yymxkcbh from syspara";
				string yymxkc=SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,sqlstr2).ToString();
				if(yymxkc=="")
				{
					PageCtrl.ShowMessage(this,"系统参数设置里的英语免修课程编号不可为空，请输入后操作");
					return;
				}
				// Rows added here always get '2' as the third value, whereas the grid's update
				// command takes it from drpxqs.
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"insert into py_xsyymxmd values('"+EscapeSql(this.txtxh1.Text)+"','"+EscapeSql(yymxkc)+"','2')");
				PageCtrl.ShowMessage(this,"保存成功!");
			}
		}

		private void rdofhmxtj_CheckedChanged(object sender, System.EventArgs e)
		{
			// Both radio handlers only rebind, because BindData and BindSQL read the radio states
			// directly.
			this.BindData();
		}

		private void rdoyymxmd_CheckedChanged(object sender, System.EventArgs e)
		{
			this.BindData();
		}

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			DropDownList drpxqs=(DropDownList)(e.Item.FindControl("drpxqs"));
			Label lblxqs=(Label)(e.Item.FindControl("lblxqs"));
			if(drpxqs!=null&&lblxqs!=null)
			{
				// Selects the drpxqs item whose value equals the label text; if none matches, the
				// dropdown keeps its default selection.
				for(int i=0; i<drpxqs.Items.Count;i++)
				{
					if(drpxqs.Items[i].Value==lblxqs.Text)
						drpxqs.Items[i].Selected=true;
				}
			}
		}
		
	}
}
