/*
 * Lists the db_xswsjlb records, joined to xj, for the student number typed into txtxh that still
 * have wcbj='0' and sfzcss='1'. The grid's update command then marks the chosen record wcbj='1',
 * gets a number from p_lwbhsc using the student's xsfl, records it in xw_xwlwmsdjb, sets msjg='2'
 * in db_msxsxx and rebinds, so the handled row leaves the list. Image2 reports whether
 * xw_xwlwmsdjb already holds the typed student before rebinding. Page index and sort order come
 * from the Session keys "page" and "wsdwjbxxsort".
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Nsoft.Common;
using GmisData;

namespace Gmis.Graduation
{
	/// <summary>
	/// bydbecssdj 的摘要说明。
	/// </summary>
	public class bydbecssdj : PageBase
	{
		protected System.Web.UI.WebControls.Label lblRightID;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.TextBox txtxh;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.DataGrid dgData;
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
				BindData();
		}

		private void BindData()
		{
			// The query's only parameter is @xh, taken straight from the text box, so with the box
			// empty only rows whose xh is an empty string can match.
			DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),System.Data.CommandType.Text,BiuldSQL(),new SqlParameter[]{new SqlParameter("@xh",this.txtxh.Text)}).Tables[0];
			lblRightID.Text=" 信息共：("+dt.Rows.Count+"条)";
			// The page index is zero-based and falls back to "0", the first page, when the
			// session holds none. The "page" session key is also written by other pages.
			this.dgData.CurrentPageIndex =int.Parse(ts.IsNull(Session["page"],"0").ToString());
			dt.DefaultView.Sort=ts.IsNull(Session["wsdwjbxxsort"],"").ToString();
			this.dgData.DataSource =dt;
			// DataBind throws when the stored page index is past the last page. For example, index
			// 4 left in Session against a result of two pages is caught, moved to index 1 and
			// bound again.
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

		private string BiuldSQL()
		{
			string sql="select yxmc=(select xsmc from py_xs where xsbh=b.yxsh),";
			// The major name is found by joining the first character of xsfl to zydm, so xsfl "20"
			// with zydm "0812" looks up id "20812".
			sql+="zymc=(select zymc from v_zy where id=left(b.xsfl,1)+b.zydm),a.xh,b.xm,a.wslwbh";
			sql=sql+" from db_xswsjlb a,xj b where a.xh=b.xh and a.xh=@xh and wcbj='0' and sfzcss='1'";
			return sql;
		}

		#region Web Form Designer generated code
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
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region 刷新页面
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e) 
		{
			this.Session["page"]=e.NewPageIndex;
			BindData();
		}
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{		
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colouring.
			if(e.Item.ItemIndex >=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}
		#endregion
		#region 查询数据
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{			
			BindData();
		}
		#endregion

		#region 论文编号自动生成
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Cells[2] is read as the student number and Cells[4] as wslwbh, so the grid's columns
			// must keep those positions.
			string xsfl=SqlData.ExecuteScalar(DbConfig.GetSetting(),System.Data.CommandType.Text,"select xsfl from xj where xh=@xh",new SqlParameter[]{new SqlParameter("@xh",e.Item.Cells[2].Text)}).ToString();
			string lwbh="";	
			// Setting wcbj='1' takes the record out of the wcbj='0' filter, which is why it
			// disappears on the rebind at the end.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),System.Data.CommandType.Text,"update db_xswsjlb set wcbj='1' where wslwbh=@wslwbh",new SqlParameter[]{new SqlParameter("@wslwbh",e.Item.Cells[4].Text)});	
			if(xsfl=="10" || xsfl=="20" || xsfl=="30" ) {
				SqlParameter[] para=new SqlParameter[1];
				para[0] = new SqlParameter("@xsfl",SqlDbType.VarChar);
				para[0].Value = xsfl;
				// A null result from the procedure becomes an empty string, which is then inserted
				// and shown as the number.
				lwbh=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),System.Data.CommandType.StoredProcedure,"p_lwbhsc",para),"").ToString();
				// The insert names no columns, so its four values (student, generated number,
				// today's date as yyyy-MM-dd, and '1') must follow the table's column order.
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),System.Data.CommandType.Text,"insert into xw_xwlwmsdjb select @xh,@lwbh,'"+DateTime.Now.ToString("yyyy-MM-dd")+"','1'",new SqlParameter[]{new SqlParameter("@xh",e.Item.Cells[2].Text),new SqlParameter("@lwbh",lwbh)});
			}
			else	
			{
				SqlParameter[] para1=new SqlParameter[1];
					para1[0] = new SqlParameter("@xsfl",SqlDbType.VarChar);
					para1[0].Value = xsfl;
				 lwbh=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),System.Data.CommandType.StoredProcedure,"p_lwbhsc",para1),"").ToString();
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),System.Data.CommandType.Text,"insert into xw_xwlwmsdjb select @xh,@lwbh,'"+DateTime.Now.ToString("yyyy-MM-dd")+"','1'",new SqlParameter[]{new SqlParameter("@xh",e.Item.Cells[2].Text),new SqlParameter("@lwbh",lwbh)});
			}
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),System.Data.CommandType.Text,"update db_msxsxx set msjg='2' where xh=@xh",new SqlParameter[]{new SqlParameter("@xh",e.Item.Cells[2].Text)});

			
			BindData();
			PageCtrl.ShowMessage(this,"该学生的二次送审的论文编号为："+lwbh.ToString());
		}
		#endregion

		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Any nonzero count shows the already-registered message, otherwise the message is
			// cleared; the grid is rebound either way, so this button also runs the search.
			if(SqlData.ExecuteScalar(DbConfig.GetSetting(),System.Data.CommandType.Text,"select count(*) from xw_xwlwmsdjb where xh=@xh",new SqlParameter[]{new SqlParameter("@xh",txtxh.Text)}).ToString()!="0")
				lblMessage.Text="该学生已登记";
			else
				lblMessage.Text="";
			BindData();
		}


	}
}
