/*
 * Lists the py_pyfa_m rows with xsfl '31' for one department and one nd value, and lets the user
 * edit three credit fields on each shown row. btnSearch_Click checks YearTextBox, stores the value
 * with the SearchYx1 selection in Session (tdxlbspyfayx, tdxlbspyfand), inserts any missing rows
 * for that pair, then rebinds. BindData reads those two keys plus the page and sort keys, so every
 * paging or sorting handler writes Session first and calls BindData afterwards. Linkbutton3_Click
 * writes the grid's text boxes back in one transaction. The update and delete grid commands
 * redirect to edit pages, passing the row's first two cells.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing.Imaging;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Gmis.Scheduling ;
using System.Data.SqlClient;
using GmisData;

namespace Gmis.Scheduling
{
	/// <summary>
	/// 说  明：培养方案管理-培养方案
	/// </summary>
	public class EquivalentDoctoratePlans : Nsoft.Common.PageBase
	{
		//================================= 页面控件声明 =================================
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.LinkButton Linkbutton3;
		protected System.Web.UI.WebControls.TextBox YearTextBox;
		protected Wuqi.Webdiyer.AspNetPager pager;
		//======================= 页面对象声明 =======================

		protected Gmis.SearchYx SearchYx1;

		//======================= 页面加载事件 =======================
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
				// Filled from the same session key that BindData uses, so the box matches the
				// bound rows. ts.IsNull supplies "" when the key is absent.
				this.YearTextBox.Text=ts.IsNull(this.Session["tdxlbspyfand"],"").ToString();

				BindDrop();
	
				BindData();
			}
		}
		//绑定下拉列表：
		private void BindDrop()
		{
			this.SearchYx1.BindDrop(true);
		}

		

		//======================= 绑定DataGrid =======================
		private void BindData()
		{
			string SQL=this.BuildSQL();
			SqlConnection objConn=new SqlConnection(DbConfig.GetSetting());
			SqlCommand objCmd=new SqlCommand(SQL,objConn);
			// Both values come from Session, not from controls, so the grid shows the last search
			// that passed btnSearch_Click's checks. BuildSQL uses @yxsh twice, and this one
			// parameter serves both.
			objCmd.Parameters.Add(new SqlParameter("@yxsh",ts.IsNull(this.Session["tdxlbspyfayx"],"").ToString()));
			objCmd.Parameters.Add(new SqlParameter("@nd",ts.IsNull(this.Session["tdxlbspyfand"],"").ToString()));
			DataSet ds=new DataSet();
			new SqlDataAdapter(objCmd).Fill(ds);
			DataView dv = ds.Tables[0].DefaultView;

			//初始化数据列表的行数和列数标志:
			this.lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"条记录)";

			this.pager.PageSize=14;
			this.pager.RecordCount=dv.Count;
			// The session page value is 1-based and defaults to "1". For example, a stored 3 shows
			// pager page 3, and the grid gets index 2 below.
			this.pager.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["pyfa_tdxlbspage"],"1").ToString());
			this.pager.CustomInfoText = "记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font> 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font> 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font> 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录" ;
			
			this.dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["pyfa_tdxlbspage"],"1").ToString())-1;
			// Holds a column name, or the name plus " desc", as written by dgData_SortCommand.
			// When the key is empty the view is left unsorted.
			dv.Sort=ts.IsNull(this.Session["pyfa_tdxlbsort"],"").ToString();
			this.dgData.DataSource=dv;

			// If the stored page is past the end of the current result, DataBind throws, and the
			// retry binds the grid's last page instead.
			try
			{
				this.dgData.DataBind();
			}
			catch
			{
				this.dgData.CurrentPageIndex=this.dgData.PageCount-1;
				this.dgData.DataBind();
			}
		}


		//根据查询条件，生成数据查询语句
		public string BuildSQL()
		{
			string strSql;
			strSql="select a.zydm,b.mc zymc,a.xsfl,b.jwzydm,a.xwxf,a.zxf,a.nd,a.zgxf";
			strSql+=" from py_pyfa_m a left join py_zy b on a.zydm=b.zydm ";
			strSql+=" left join py_xs_zy c on b.zydm=c.zydm ";
			strSql+=" where xsfl='31' and c.xslb='0'"; 
			strSql=strSql+ " and c.xsbh=@yxsh";
			strSql=strSql+ " and a.nd=@nd";
			//去掉二级学科
			strSql+=" and a.zydm not in(select zydm from py_zy where len(zydm)=3 and right(zydm,1)='2')";
			// The unqualified yxsh column is matched against the same @yxsh as c.xsbh, so a row
			// must match the department in both places.
			strSql=strSql+ " and yxsh=@yxsh";

			return strSql;
		}


		

		//======================= 控件事件 =======================

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.Linkbutton3.Click += new System.EventHandler(this.Linkbutton3_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.pager.PageChanged +=new Wuqi.Webdiyer.PageChangedEventHandler(pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region 页面事件

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData() ;
		}


		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Stored one higher than the grid's 0-based index, because BindData subtracts one when
			// it sets dgData.CurrentPageIndex.
			this.Session["pyfa_tdxlbspage"]=e.NewPageIndex+1;

			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			//如果是绑定数据行
			if(e.Item.ItemIndex>=0)
			{
				// Only data rows get the hover colours. Header, footer and pager items have
				// ItemIndex -1.
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}			

		}
		
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Redirects to pyfa_edit.aspx instead of deleting anything. Cells 0 and 1 hold zydm
			// and zymc per the select order, while nd is taken from the text box, not from
			// Session.
			Response.Redirect("pyfa_edit.aspx?xslb=31&xslbmc=同等学力博士"+"&zydm="+e.Item.Cells[0].Text+"&zymc="+e.Item.Cells[1].Text+"&nd="+YearTextBox.Text.Trim()+"&yxsh="+ts.IsNull(this.Session["tdxlbspyfayx"],"").ToString());
		}

		#region 排序-----------------------------------------------
		
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{		
			// Clicking the same column twice toggles it. For example, "xwxf" becomes "xwxf desc",
			// and the next click sees a mismatch and sets "xwxf" again.
			if (ts.IsNull(this.Session["pyfa_tdxlbsort"],"").ToString()== e.SortExpression )   //简单的反向排序
				this.Session["pyfa_tdxlbsort"]=e.SortExpression+" desc";
			else
				this.Session["pyfa_tdxlbsort"]=e.SortExpression;

			BindData();
		}
		#endregion

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		#region 修改-----------------------------------------
		
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Same query string as the delete command, but sent to pyfa_editkc.aspx.
			Response.Redirect("pyfa_editkc.aspx?xslb=31&xslbmc=同等学力博士"+"&zydm="+e.Item.Cells[0].Text+"&zymc="+e.Item.Cells[1].Text+"&nd="+YearTextBox.Text.Trim()+"&yxsh="+ts.IsNull(this.Session["tdxlbspyfayx"],"").ToString());
		}
		#endregion

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The checks run in order: empty, shorter than four characters, exactly "....", then
			// not parsable or below 1900. For example, "199" fails on length, "abcd" on parsing
			// and "1899" on range. Each writes an alert script and returns before Session is
			// touched.
			if (this.YearTextBox.Text.Trim()=="")
			{
				Response.Write("<script>alert('年度不可为空!');</script>");
				return;
			}
			if(this.YearTextBox.Text.Length<4)
			{
				Response.Write("<script>alert('请输入合法年度!');</script>");
				return;
			}
			if(this.YearTextBox.Text.Equals("...."))
			{
				Response.Write("<script>alert('请输入合法年度!');</script>");
				return;
			}
		
			try
			{
				if(int.Parse(this.YearTextBox.Text)<1900)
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

			// Session is updated only after every check has passed, so BindData and the insert
			// below see the same pair.
			this.Session["tdxlbspyfayx"]=this.SearchYx1.yxValue;
			this.Session["tdxlbspyfand"]=YearTextBox.Text;
			
			#region 调入学位专业到培养方案
			try
			{
				SqlConnection objConn=new SqlConnection(DbConfig.GetSetting());
				// Copies xwxf and zxf from py_zy for every zydm linked to the department with xslb
				// '0' that has no '31' row for this pair yet, so repeating a search adds nothing
				// twice.
				SqlCommand objCmd=new SqlCommand("insert into py_pyfa_m(zydm,xsfl,nd,xwxf,zxf,yxsh) select zydm,'31',@nd,xwxf,zxf,@yxsh from py_zy where zydm not in (select zydm from py_pyfa_m where xsfl='31' and nd=@nd and yxsh=@yxsh) and zydm in (select zydm from py_xs_zy where xsbh=@yxsh and xslb='0')",objConn);
				objCmd.Parameters.Add(new SqlParameter("@nd",YearTextBox.Text));
				objCmd.Parameters.Add(new SqlParameter("@yxsh",ts.IsNull(this.Session["tdxlbspyfayx"],"").ToString()));
				objConn.Open();
				try
				{
					objCmd.ExecuteNonQuery();
				}
				finally
				{
					// The connection is closed even if the insert throws. The outer catch discards
					// the exception and BindData still runs.
					objConn.Close();
				}
			}
			catch
			{

			}
			#endregion
			BindData();
		}

		private void Linkbutton3_Click(object sender, System.EventArgs e)
		{
			int i;
			string xwxf,zxf,zgxf;
		  xwxf="";
		  zxf="";
		  zgxf="";
		  //声明指定数据库的连接变量
          SqlConnection objConn=new SqlConnection(DbConfig.GetSetting());
          objConn.Open();
		  //开始事物
		  SqlTransaction objTran=objConn.BeginTransaction();
          try
		  {
			// Items holds only the rows on the currently shown grid page, so only those rows are
			// updated.
			for (i=0;i<this.dgData.Items.Count;i++)
			{
				string strSql;
				strSql="";
				TextBox txtxwxf=(TextBox)this.dgData.Items[i].FindControl("xwxf");
				TextBox txtzxf=(TextBox)this.dgData.Items[i].FindControl("zxf");
				TextBox txtzgxf=(TextBox)this.dgData.Items[i].FindControl("zgxf");
				// An empty xwxf or zxf is saved as "0". An empty zgxf takes the first SQL branch,
				// which sets the column to null and leaves @zgxf unreferenced.
				if(txtxwxf.Text.Trim()=="")
				{
					xwxf="0";
				}
				else
				{
					xwxf=txtxwxf.Text;
				}
				if(txtzxf.Text.Trim()=="")
				{
					zxf="0";
				}
				else
				{
					zxf=txtzxf.Text;
				}
				zgxf=txtzgxf.Text.Trim();
				if(zgxf=="")
				{
					
				    strSql="update py_pyfa_m set xwxf=@xwxf,zxf=@zxf,zgxf=null where zydm=@zydm";
                    strSql=strSql+" and xsfl='31' and nd=@nd";
					strSql=strSql+" and yxsh=@yxsh";

				}
				else
				{
					strSql="update py_pyfa_m set xwxf=@xwxf,zxf=@zxf,zgxf=@zgxf where zydm=@zydm";
					strSql=strSql+" and xsfl='31' and nd=@nd";	
					strSql=strSql+" and yxsh=@yxsh";
				}
				SqlCommand objCmd=new SqlCommand(strSql,objConn,objTran);
				objCmd.Parameters.Add(new SqlParameter("@xwxf",xwxf));
				objCmd.Parameters.Add(new SqlParameter("@zxf",zxf));
				objCmd.Parameters.Add(new SqlParameter("@zgxf",zgxf));
				// The first cell's text is the zydm key of the row being updated.
				objCmd.Parameters.Add(new SqlParameter("@zydm",this.dgData.Items[i].Cells[0].Text));
				// The year comes from session, the same year the grid was bound with.
				objCmd.Parameters.Add(new SqlParameter("@nd",ts.IsNull(this.Session["tdxlbspyfand"],"").ToString()));
				objCmd.Parameters.Add(new SqlParameter("@yxsh",ts.IsNull(this.Session["tdxlbspyfayx"],"").ToString()));
				// Every update shares objTran, so one failing row rolls back the whole page and
				// shows the exception message.
				objCmd.ExecuteNonQuery();
			}
			//执行提交事物
			objTran.Commit();
			PageCtrl.ShowMessage(this,"保存成功");

			// Rebinds only after a successful commit.
			this.BindData();
		}//end try
		catch(Exception ex)
		{   
			//执行撤消事物
			objTran.Rollback();
			PageCtrl.ShowMessage(this,"保存出错!错误信息:"+ex.Message);
		}
		finally
		{
			objConn.Close();
		}

		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e) 
		{

			// The pager's index is stored as given. BindData uses it directly for the pager and
			// subtracts one for the grid.
			this.Session["pyfa_tdxlbspage"]=e.NewPageIndex;

			BindData();
		}
		#endregion

		

	}
}
