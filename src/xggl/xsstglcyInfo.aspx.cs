/*
 * Lists and maintains the member rows in xg_xsstglb_mx for one xg_xsstglb row, whose id is the
 * studentid query value stored in stid. BindData joins the member rows with xj and py_xs, shows
 * the total and binds a grid of eight rows per page, with the page index and sort string read from
 * session. The delete, page and sort handlers and a successful add all end by calling BindData. A
 * typed student number is looked up to fill the detail boxes, and the add button swaps out any
 * existing membership row for that number in a single transaction.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Gmis;
using GmisData;
using System.Data.SqlClient;
using Nsoft.Common;


namespace Gmis.xggl
{
	public class xsstglcyInfo : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.TextBox StudentIdBox;
		protected System.Web.UI.WebControls.TextBox StudentNameBox;
		protected System.Web.UI.WebControls.TextBox GradeBox;
		protected System.Web.UI.WebControls.TextBox GenderBox;
		protected System.Web.UI.WebControls.TextBox CollegeNameBox;
		protected System.Web.UI.WebControls.TextBox HometownBox;
		protected System.Web.UI.WebControls.TextBox PhoneBox;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.DataGrid dgData;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
				BindData();						//绑定列表

		}

		//绑定列表
		private void BindData()
		{
			// The studentid query value must be present, or ToString throws before any query is
			// sent.
			DataView dvQry = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, BuildSQL(),
				new SqlParameter("@stid", Request.QueryString["studentid"].ToString())).Tables[0].DefaultView;	//构造查询视图
			// Counts every member of the parent row, not only those on the current page.
			lblNum.Text = "(共:"+dvQry.Table.Rows.Count.ToString()+"人)";						//显示查询记录
			// The page index comes from the session key "page", which the other list pages in this
			// folder also set.
			dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["page"],"0").ToString());	
			// The sort string is kept under this page's own session key; empty means query order.
			dvQry.Sort = ts.IsNull(Session["xsstglcysort"],"").ToString();		//排序
			dgData.PageSize = 8;		
			dgData.DataSource = dvQry;
			// If the stored index no longer fits, for example page 2 after a delete leaves only 8
			// rows and one page, the catch moves to PageCount - 1 and binds again.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex = dgData.PageCount - 1;
				dgData.DataBind();
			}
		}
		//构造查询SQL
		public string BuildSQL()
		{
			string sqlStr="";
			// Left joins keep members missing from xj or py_xs, with null name, grade, gender and
			// college columns.
			sqlStr = sqlStr + "select a.xh,xm,nj,xb,xsmc yxmc,a.hnzw,a.lxdh from xg_xsstglb_mx a left join xj b on a.xh=b.xh " + 
				"left join py_xs c on b.yxsh=c.xsbh ";
			sqlStr = sqlStr + " where a.stid=@stid";

			return sqlStr;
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
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.StudentIdBox.TextChanged += new System.EventHandler(this.txtxh_TextChanged);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.Load += new System.EventHandler(this.Page_Load);
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			//点击删除按钮删除一条记录
			//先得到主键值
			string strSql = "";
			// Deletes one membership only; the student number is taken from the text of the
			// clicked row's first cell, so that column must show xh.
			strSql = strSql + "delete xg_xsstglb_mx where stid=@stid and xh=@xh";
			GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text,strSql,
				new SqlParameter("@stid", Request.QueryString["studentid"].ToString()),
				new SqlParameter("@xh", dgData.Items[e.Item.ItemIndex].Cells[0].Text.ToString()));
			//重新绑定列表
			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			//翻页
			Session["page"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			//添加鼠标特效和删除确认
			if(e.Item.ItemIndex > -1)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C6D7E7';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#F0F0E8';");
			}
			LinkButton lnkDel = (LinkButton)e.Item.FindControl("LinkButton1");//删除链接
			// Only items that contain the delete link get the confirmation prompt.
			if(lnkDel != null)
				lnkDel.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			//排序
			if(ts.IsNull(Session["xsstglcysort"],"").ToString() == e.SortExpression)//再次点击同一列头
				Session["xsstglcysort"] = e.SortExpression + " desc";//降序排列
			else
				Session["xsstglcysort"] = e.SortExpression;
			BindData();
		}

		private void txtxh_TextChanged(object sender, System.EventArgs e)
		{
			string strSql="";
			// The college name is fetched by a subquery on py_xs from the student's yxsh; the
			// first matching row fills the boxes.
			strSql=strSql + "select xm,nj,xb,yxmc=(select xsmc from py_xs where xsbh=xj.yxsh) from xj where xh=@xh";
			DataTable dt=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text,strSql,
				new SqlParameter("@xh", StudentIdBox.Text.Trim().ToString())).Tables[0];
			if (dt.Rows.Count>0)
			{
				StudentNameBox.Text=dt.Rows[0]["xm"].ToString();
				GradeBox.Text=dt.Rows[0]["nj"].ToString();
				GenderBox.Text=dt.Rows[0]["xb"].ToString();
				CollegeNameBox.Text=dt.Rows[0]["yxmc"].ToString();
			}
			else
			{
				// For an unknown number only the number box is cleared; the other detail boxes
				// keep their previous values.
				StudentIdBox.Text="";
				PageCtrl.ShowMessage(this,"该学号不存在，请核实！");
			}
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			//新增社团成员
			if (StudentIdBox.Text.Trim().ToString() == "")
				PageCtrl.ShowMessage(this,"学号不能为空！");
			else
			{
				string strSql="";

				//已经存在的成员，则删除记录，重新增加一条纪录
				strSql=strSql + "delete from xg_xsstglb_mx where stid=@stid and xh=@xh ";

				// Without a column list the values are placed by position, so the table's columns
				// must be in the order stid, xh, hnzw, lxdh.
				strSql=strSql + " insert into xg_xsstglb_mx select @stid,@xh,";
				strSql=strSql + "@hnzw,@lxdh";
				SqlParameter[] parms = new SqlParameter[]
				{
					new SqlParameter("@stid", Request.QueryString["studentid"].ToString()),
					new SqlParameter("@xh", StudentIdBox.Text.Trim()),
					new SqlParameter("@hnzw", HometownBox.Text.Trim()),
					new SqlParameter("@lxdh", PhoneBox.Text.Trim())
				};
				//处理事务
				SqlConnection Conn=new SqlConnection(GmisData.DbConfig.GetSetting());
				Conn.Open();
				// Delete and insert share one transaction, so a failed insert also undoes the
				// delete.
				SqlTransaction Trans=Conn.BeginTransaction();
				try
				{
					GmisData.SqlData.ExecuteNonQuery(Trans,CommandType.Text,strSql,parms);
					Trans.Commit();
					//将窗体回设
					StudentIdBox.Text="";
					StudentNameBox.Text="";
					GenderBox.Text="";
					GradeBox.Text="";
					CollegeNameBox.Text="";
					HometownBox.Text="";
					PhoneBox.Text="";
					BindData();
				}
				catch (Exception Excep)
				{
					//错误处理
					Trans.Rollback();
					PageCtrl.ShowMessage(this,"保存出错！出错信息："+Excep.Message);
				}
				finally
				{
					// Runs after commit or rollback alike, so the connection opened above is
					// always closed.
					Conn.Close();
				}    
			}

		}
		#endregion

	}
}
