/*
 * Lists xj_ylbx records with their xj details, filtered by nd and the same student filters, sorted
 * and paged through session state, and lets the user edit, delete and export them. BindDrop fills
 * the filter lists once, and every other handler changes session or database state and then calls
 * BindData to rebuild the grid. Edits and deletes go through Execute, which writes one statement
 * per call on its own connection and transaction. Handlers identify a row by the text in cells 1
 * and 3, so the grid's column layout and the code that reads it must agree.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using LogicLayer;
using Nsoft.Common;
using Wuqi.Webdiyer ;

namespace Gmis.StudentRecords
{
	public class student_ylbxcx : PageBase 
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		public Hashtable table;

		protected System.Web.UI.WebControls.Label lblRightID;

		/// <summary>
		/// Results grid; rows may expose txtksny, txtjzny and txtje boxes and a LinkButton2 delete
		/// link, and cells 1 and 3 hold the xh and nd values the handlers read.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgData;

		#region WebControl

		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtRq1;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtRq2;
		protected System.Web.UI.WebControls.DropDownList drpzy;

		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.TextBox txtxh;
		protected System.Web.UI.WebControls.TextBox txtnd;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected System.Web.UI.WebControls.TextBox txtje1;
		protected System.Web.UI.WebControls.TextBox txtksny1;
		protected System.Web.UI.WebControls.TextBox txtjzny1;
		protected System.Web.UI.WebControls.DropDownList drpxslb;
		protected System.Web.UI.WebControls.DropDownList drpnj;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.LinkButton LinkButton1;
		/// <summary>
		/// Offers only the nd values already present in xj_ylbx.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList drpnd;
		protected Wuqi.Webdiyer.AspNetPager pager;
		#endregion
		#region Page_Load
		/// <summary>
		/// Lists and grid bind only on the first request; postbacks keep control state and the
		/// handlers rebind.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!this.Page.IsPostBack)
			{
				BindDrop();
				BindData();

				

			}
		}

		/// <summary>
		/// Same lists as the entry page plus drpnd, each headed by a placeholder valued "" that
		/// BindData treats as no filter.
		/// </summary>
		private void BindDrop()
		{
			//年度
			this.drpnd.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select distinct nd from xj_ylbx order by nd " ).Tables[0].DefaultView;
			this.drpnd.DataTextField="nd";
			this.drpnd.DataValueField="nd";
			this.drpnd.DataBind();
			this.drpnd.Items.Insert(0,new ListItem("--请选择--",""));

			//年级
			this.drpnj.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select distinct nj from xj order by nj " ).Tables[0].DefaultView;
			this.drpnj.DataTextField="nj";
			this.drpnj.DataValueField="nj";
			this.drpnj.DataBind();
			this.drpnj.Items.Insert(0,new ListItem("--请选择--",""));

			// A nonblank session value narrows colleges with LIKE on xsbh, so wildcard characters
			// in it widen the match; otherwise all py_xs rows are listed.
			if (Session["Gmis_LoginUserYx"].ToString()!="")
			{
				this.drpyx.DataSource=QueryView("select * from py_xs where xsbh like @yx order by xsbh", new SqlParameter("@yx", Session["Gmis_LoginUserYx"].ToString()));
				this.drpyx.DataTextField="xsmc";
				this.drpyx.DataValueField="xsbh";
				this.drpyx.DataBind();
				this.drpyx.Items.Insert(0,new ListItem("--请选择--",""));

			}
			else
			{
				this.drpyx.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs order by xsbh" ).Tables[0].DefaultView;
				this.drpyx.DataTextField="xsmc";
				this.drpyx.DataValueField="xsbh";
				this.drpyx.DataBind();
				this.drpyx.Items.Insert(0,new ListItem("--请选择--",""));

			}
			// Depends on drpyx's current selection; drpyx_SelectedIndexChanged rebuilds it when
			// that changes.
			this.drpzy.DataSource=QueryView("select zydm,mc from py_zy where zydm in (select zydm from py_xs_zy where xsbh=@xsbh and sfbszy='1') order by zydm", new SqlParameter("@xsbh", drpyx.SelectedValue));
			this.drpzy.DataTextField="mc";
			this.drpzy.DataValueField="zydm";
			this.drpzy.DataBind();
			this.drpzy.Items.Insert(0,new ListItem("--请选择--",""));

			this.drpxslb.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "  select xslb,xslbm from dm_xslb where left(xsfl,1)='1' order by xslbm" ).Tables[0].DefaultView;
			this.drpxslb.DataTextField="xslb";
			this.drpxslb.DataValueField="xslbm";
			this.drpxslb.DataBind();
			this.drpxslb.Items.Insert(0,new ListItem("--请选择--",""));
		}

		#endregion

		/// <summary>
		/// Returns the first result table's default view; Fill opens and closes the connection, and
		/// using disposes it.
		/// </summary>
		private DataView QueryView(string sql, params SqlParameter[] parms)
		{
			DataSet ds = new DataSet();
			using (SqlConnection cn = new SqlConnection(DbConfig.GetSetting()))
			{
				SqlCommand cmd = new SqlCommand(sql, cn);
				foreach (SqlParameter p in parms)
					cmd.Parameters.Add(p);
				new SqlDataAdapter(cmd).Fill(ds);
			}
			return ds.Tables[0].DefaultView;
		}

		/// <summary>
		/// Runs one parameterised statement on its own connection, inside one transaction. Each call
		/// commits independently.
		/// </summary>
		private void Execute(string sql, params SqlParameter[] parms)
		{
			// Commit runs only if ExecuteNonQuery returns; on an exception the transaction stays
			// uncommitted, disposing the connection rolls it back, and the exception reaches the
			// caller.
			using (SqlConnection cn = new SqlConnection(DbConfig.GetSetting()))
			{
				SqlCommand cmd = new SqlCommand(sql, cn);
				foreach (SqlParameter p in parms)
					cmd.Parameters.Add(p);
				cn.Open();
				SqlTransaction tx = cn.BeginTransaction();
				// A command on a connection with an open local transaction must have Transaction
				// set, or ExecuteNonQuery throws.
				cmd.Transaction = tx;
				cmd.ExecuteNonQuery();
				tx.Commit();
			}
		}

		#region button

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}
		#endregion

		#region BindData
		/// <summary>
		/// Starts from xj_ylbx and left-joins xj, so records without a matching xj row are still
		/// listed, although any filter on a b column keeps only rows whose xj match has that value;
		/// "where 1=1" lets every filter be appended with " and".
		/// </summary>
		private void BindData()
		{
				string strWhere = "select a.xh,a.nd,b.xm,yx=(select xsmc from py_xs where xsbh=b.yxsh),b.sfzh,";
				   strWhere=strWhere+"pylb=(select lqlb from dm_lqlb where lqlbm=b.pylbm)," ;
				   // v_zy is looked up by the first character of b.xsfl followed by b.zydm; for
				   // example, xsfl "1x" with zydm "0812" looks up id "10812".
				   strWhere=strWhere+"zy=(select zymc from v_zy where id=left(b.xsfl,1)+b.zydm)," ;
				strWhere=strWhere+"convert(varchar(10),a.ksny,120) ksny,convert(varchar(10),a.jzny,120) jzny,a.je from xj_ylbx a left join xj b on   a.xh=b.xh  where 1=1  ";
			ArrayList parms = new ArrayList();

			if(this.drpnj.SelectedValue!="")
			{
				strWhere=strWhere+" and b.nj=@nj";
				parms.Add(new SqlParameter("@nj", this.drpnj.SelectedValue));
			}

			if(this.drpnd.SelectedValue!="")
			{
				strWhere=strWhere+" and a.nd=@nd";
				parms.Add(new SqlParameter("@nd", this.drpnd.SelectedValue));
			}

			if(this.drpyx.SelectedValue!="")
			{
				strWhere=strWhere+" and b.yxsh=@yxsh";
				parms.Add(new SqlParameter("@yxsh", this.drpyx.SelectedValue));
			}

			if(this.drpzy.SelectedValue!="")
			{
				strWhere=strWhere+" and b.zydm=@zydm";
				parms.Add(new SqlParameter("@zydm", this.drpzy.SelectedValue));
			}

			if(this.drpxslb.SelectedValue!="")
			{
				strWhere=strWhere+" and b.xslb=@xslb";
				parms.Add(new SqlParameter("@xslb", this.drpxslb.SelectedValue));
			}

			if(this.txtxh.Text!="")
			{
				strWhere=strWhere+" and a.xh=@xh";
				parms.Add(new SqlParameter("@xh", this.txtxh.Text));
			}


			// The typed array feeds the params argument; with no filters it is empty and every
			// record is listed.
			DataView dvevent = QueryView(strWhere, (SqlParameter[])parms.ToArray(typeof(SqlParameter)));
			
			// Counts all matching rows, not only the current page.
			lblRightID.Text = "记录数：" + dvevent.Count.ToString();
			//===============
			//进行排序，(sort)
			dvevent.Sort = DataQueryClass.IsNull(Session["ylbxcxsort"], "").ToString();;//给dvevent对从数据库读出来的数据定制一个排序准则
			//初始化分页控件
			pager.PageSize = 14;//每页控件
			// Set before PageCount is read below; for example, 30 records at 14 per page give 3
			// pages.
			pager.RecordCount = dvevent.Count;//总共有多少条记录
			// The session page number read here is also used, minus one, as the grid's zero-based
			// page index.
			pager.CurrentPageIndex = int.Parse(ts.IsNull(Session["student_ylbxcxpage"], "1").ToString());//当前是第几页

            pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString()
                + "</b></font>" + " 总页数：<font color='blue'><b>" + this.pager.PageCount.ToString()
                 + "</b></font>" + " 当前页：<font color='red'><b>" + this.pager.CurrentPageIndex.ToString()
                + "</b></font>" + " 每页：<font color='blue'><b>" + this.pager.PageSize.ToString()
                 + "</b></font>" + "条记录";
			//当前页
			dgData.CurrentPageIndex = int.Parse(DataQueryClass.IsNull(Session["student_ylbxcxpage"], "1").ToString()) - 1;

			dgData.DataSource = dvevent;
			//这个是，如果当前选中的是最后一页,进行判断
			try{
				// DataGrid throws when CurrentPageIndex is at or past its page count; the catch
				// moves to the last page and binds again.
				this.dgData.DataBind();
			}
			catch{
				//esp要用到判断
				dgData.CurrentPageIndex = dgData.PageCount - 1;//填满一页
				dgData.DataBind();
			}

		}
		#endregion

		#region dgData事件
		/// <summary>
		/// ItemIndex is -1 for header, footer and pager items, so only data rows get the hover
		/// colours.
		/// </summary>
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			//判断：鼠标事件经过颜色
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}

			// FindControl returns null for items without LinkButton2, such as the header, so only
			// rows that carry the link get the prompt; cancelling it stops the delete postback.
			LinkButton sc=(LinkButton)e.Item.FindControl("LinkButton2");
			if(sc!=null)
				sc.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["student_ylbxcxpage"] = e.NewPageIndex;
			BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Repeating a column click appends " desc"; a further click on that column finds "xm
			// desc" unequal to "xm" and returns to ascending.
			if (DataQueryClass.IsNull(Session["ylbxcxsort"], "").ToString() == e.SortExpression)
				Session["ylbxcxsort"] = e.SortExpression + " desc";
			else
				Session["ylbxcxsort"] = e.SortExpression;
			BindData();
		}

        private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            // AspNetPager's index is one-based and is stored unchanged.
            Session["student_ylbxcxpage"] = e.NewPageIndex;
            BindData();
        }
		#endregion

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
		}

		#region //学院/专业/

		/// <summary>
		/// Rebinding drpzy clears the previous major choice, so the grid rebinds without that
		/// filter.
		/// </summary>
		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.drpzy.DataSource=QueryView("select zydm,mc from py_zy where zydm in (select zydm from py_xs_zy where xsbh=@xsbh and sfbszy='1') order by zydm", new SqlParameter("@xsbh", drpyx.SelectedValue));
			this.drpzy.DataTextField="mc";
			this.drpzy.DataValueField="zydm";
			this.drpzy.DataBind();
			this.drpzy.Items.Insert(0,new ListItem("--请选择--",""));
			BindData();

		}

		private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}
		#endregion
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
			this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.drpzy.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged);
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.LinkButton1.Click += new System.EventHandler(this.LinkButton1_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region ExportCsv
		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			// Rebinds first so the grid holds the rows for the current filters and sort before the
			// export reads it.
			BindData();
			// Passes column indexes 0 through the last, so every grid column is exported; the
			// returned text is written straight into the response.
			Response.Write(PageCtrl.ExportDvToCsvFile(this, dgData, 0, dgData.Columns.Count - 1, "学生医疗保险情况统计"));
		}

		#endregion

		private void LinkButton1_Click(object sender, System.EventArgs e)
		{
			// Rows missing any of the three edit boxes are skipped. Each saved row is a separate
			// Execute call and commits on its own, so an error stops the loop with earlier rows
			// already stored.
			foreach(DataGridItem mydgi in dgData.Items)
			{
				TextBox ksny=(TextBox)mydgi.FindControl("txtksny");
				TextBox jzny=(TextBox)mydgi.FindControl("txtjzny");
				TextBox je=(TextBox)mydgi.FindControl("txtje");

				// Delete then insert replaces any record for the same nd and xh; nd and xh come
				// from cells 3 and 1, and the insert's values are positional, so they follow
				// xj_ylbx's column order.
				if(ksny!=null&&jzny!=null&&je!=null)
				  Execute("Delete from xj_ylbx where nd=@nd and xh=@xh insert into xj_ylbx select @nd,@xh,@je,@ksny,@jzny",
					  new SqlParameter("@nd", mydgi.Cells[3].Text),
					  new SqlParameter("@xh", mydgi.Cells[1].Text),
					  new SqlParameter("@je", je.Text),
					  new SqlParameter("@ksny", ksny.Text),
					  new SqlParameter("@jzny", jzny.Text));
			}
			// Runs only after every row has been saved, so the grid shows the stored values.
			this.BindData();	
			PageCtrl.ShowMessage(this,"保存成功!");
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Removes the record matching the nd and xh shown in cells 3 and 1 of the clicked row;
			// this runs only once the user has accepted the prompt added in dgData_ItemCreated.
			Execute("Delete from xj_ylbx where nd=@nd and xh=@xh ",
				new SqlParameter("@nd", e.Item.Cells[3].Text),
				new SqlParameter("@xh", e.Item.Cells[1].Text));
			this.BindData();
		}


    }
}
