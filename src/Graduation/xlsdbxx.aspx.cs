/*
 * Shows one student's thesis defense details, keyed by the studentid query string value, which is
 * empty when absent. On the first request it binds the p_xsdbsqcheck result into dgData. Then
 * display fills the form from xj_dblwxxb and py_ktbg, BindDrop loads the type and source lists,
 * and BindData lists the student's xw_lwcg rows. Postbacks rebind nothing. BindData reads its page
 * index from Session["page"], the same key the graduation notice list page writes.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using GmisData;
using Belbedor.Common;

namespace Gmis.Graduation
{
	public class ThesisDefenseInfoPage : Belbedor.Common.PageBase
	{
		protected System.Web.UI.WebControls.TextBox txtid;
		protected System.Web.UI.WebControls.TextBox StudentNoBox;
		protected System.Web.UI.WebControls.TextBox txtstatus;
		protected System.Web.UI.WebControls.TextBox DegreeCommitteePassBox;
		protected System.Web.UI.WebControls.TextBox GraduationDefensePassBox;
		protected System.Web.UI.WebControls.DropDownList ThesisTypeList;
		protected System.Web.UI.WebControls.TextBox DefenseDateBox;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.TextBox StartDateBox;
		protected System.Web.UI.WebControls.TextBox EndDateBox;
		protected System.Web.UI.WebControls.TextBox DefenseVenueBox;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator3;
		protected System.Web.UI.WebControls.DropDownList ThesisSourceList;
		protected System.Web.UI.WebControls.TextBox ThesisTitleBox;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
		protected System.Web.UI.WebControls.TextBox ThesisSupervisorBox;
		protected System.Web.UI.WebControls.TextBox ThesisMajorBox;
		protected System.Web.UI.WebControls.TextBox EnglishThesisTitleBox;
		protected System.Web.UI.WebControls.TextBox EnglishSupervisorBox;
		protected System.Web.UI.WebControls.TextBox EnglishMajorBox;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.DataGrid Datagrid1;
		protected System.Web.UI.WebControls.DataGrid dgData;
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (! this.IsPostBack)
			{
				SqlParameter[] param = new SqlParameter[1];
				// The procedure takes the student number as its only argument; a missing studentid
				// is sent as the empty string.
				param[0] = new SqlParameter("@xh",SqlDbType.VarChar);
				param[0].Value = PageBase.ts.IsNull(Request.QueryString["studentid"], "").ToString();
				
				DataSet xlsdbsq = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.StoredProcedure, "p_xsdbsqcheck", param);
				dgData.DataSource = xlsdbsq.Tables[0].DefaultView;
				dgData.DataBind();
				// Rows whose lblsftg label reads exactly "0" turn red; rows without that label are
				// left alone.
				for (int n=0;n<dgData.Items.Count;n++)
				{
					Label lblsftg=(Label)dgData.Items[n].FindControl("lblsftg");
					if(lblsftg!=null)
					{
						if (lblsftg.Text=="0")
						{
							dgData.Items[n].ForeColor =Color.Red;
						}
					}
				}
				// display runs before BindDrop, so the SelectedValue it sets on both lists is held
				// until BindDrop binds their items; a stored code absent from those items makes
				// that binding throw.
				display();
				BindDrop();
				BindData();
			}
		}

		/// <summary>
		/// Doubles single quotes so the value fits inside a quoted SQL literal, e.g. it's becomes
		/// it''s; null gives the empty string.
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}

		private void display()
		{
			if (StudentNoBox.Text == "")
			{
				EndDateBox.Text = System.DateTime.Now.ToString("yyyy-MM-dd");//毕业论文结束时间默认为当前时间
				// Style 120 into varchar(10) yields yyyy-mm-dd; no matching row yields null, which
				// shows as an empty box.
				string sql="select convert(varchar(10),ktrq,120) ktrq from py_ktbg where xh='"+SqlText(PageBase.ts.IsNull(Request.QueryString["studentid"], "").ToString())+"'";
				StartDateBox.Text=PageBase.ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),CommandType.Text,sql), "").ToString() ;

				// Only the first row is used; a null lwxtly comes back as '40', so the source list
				// still gets a code to select.
				DataTable dt = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text,"select xh,lwtm,lwlx,isnull(lwxtly,'40') lwxtly,lwztc,lwzy,lwksrq,lwjsrq,lwdbrq,ywlwtm,ywztc,ywzy,status,bydbtg,xwtltg,dbdd from xj_dblwxxb where xh='"+SqlText(PageBase.ts.IsNull(Request.QueryString["studentid"], "").ToString())+"'").Tables[0];
				if (dt.Rows.Count != 0)
				{
					StudentNoBox.Text = dt.Rows[0]["xh"].ToString();
					ThesisTypeList.SelectedValue = dt.Rows[0]["lwlx"].ToString();
					ThesisSourceList.SelectedValue = dt.Rows[0]["lwxtly"].ToString();
					ThesisTitleBox.Text = dt.Rows[0]["lwtm"].ToString();
					ThesisSupervisorBox.Text = dt.Rows[0]["lwztc"].ToString();
					ThesisMajorBox.Text = dt.Rows[0]["lwzy"].ToString();
					try 
					{
						StartDateBox.Text = System.DateTime.Parse(SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text,"select ktrq from py_ktbg where xh='"+SqlText(Convert.ToString(Session["Gmis_LoginXh"]))+"'").ToString()).ToString("yyyy-MM-dd");
					}
					catch
					{}
					// Each date is parsed on its own: a null or unparsable value makes Parse
					// throw, the empty catch leaves that box unchanged, and the remaining fields
					// still load.
					try 
					{
						EndDateBox.Text = System.DateTime.Parse(dt.Rows[0]["lwjsrq"].ToString()).ToString("yyyy-MM-dd");
					}
					catch
					{}
					try 
					{
						DefenseDateBox.Text = System.DateTime.Parse(dt.Rows[0]["lwdbrq"].ToString()).ToString("yyyy-MM-dd");
					}
					catch
					{}
					EnglishThesisTitleBox.Text = dt.Rows[0]["ywlwtm"].ToString();
					EnglishSupervisorBox.Text = dt.Rows[0]["ywztc"].ToString();
					EnglishMajorBox.Text = dt.Rows[0]["ywzy"].ToString();
					txtstatus.Text = dt.Rows[0]["status"].ToString();
					GraduationDefensePassBox.Text = dt.Rows[0]["bydbtg"].ToString();
					DegreeCommitteePassBox.Text = dt.Rows[0]["xwtltg"].ToString();
					DefenseVenueBox.Text = dt.Rows[0]["dbdd"].ToString();
				}
			}
		}
		private void BindData()
		{
			// Columns 17 and 18 are hidden on every bind, so Datagrid1 needs at least 19 columns.
			Datagrid1.Columns[17].Visible=false;
			Datagrid1.Columns[18].Visible=false;
			string sql;

			sql = BuildSQL();

			DataTable dt = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text,sql).Tables[0];
			lblNum.Text="(共有" + dt.Rows.Count.ToString() + "条)";
			Datagrid1.CurrentPageIndex = int.Parse(PageBase.ts.IsNull(Session["page"], "1").ToString());
			// An empty sort string leaves the rows in query order.
			dt.DefaultView.Sort=PageBase.ts.IsNull(Session["xsfblwjgsort1"],"").ToString();
			Datagrid1.DataSource = dt.DefaultView;
			try
			{
				Datagrid1.DataBind();
			}
			catch
			{
				// With paging on, an index past the last page makes DataBind throw, and the retry
				// binds page PageCount - 1; e.g. with no stored page the index is 1, so a one-page
				// result retries on page 0.
				Datagrid1.CurrentPageIndex = Datagrid1.PageCount - 1;
				Datagrid1.DataBind();
			}
		}
		private string BuildSQL()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			// The xm column is an HTML anchor built in SQL that opens the student's info page in a
			// new window; the JavaScript quotes are doubled because they sit inside a SQL literal.
			sb.Append("select b.xh,'<a href=# onclick=javascript:window.open(''"+UrlBase+"/xjgl/student_info1.aspx?studentid='+b.xh+'&Action=view'','''',''toolbar=yes,scrollbar=yes;status=yes,resizable=yes'') >'+b.xm+'</a>' xm,b.yxsh,b.xb,b.nj,");
			// Only students with xj status '1' match, and fblb is looked up in dm_lwfblb by the
			// row's fbnb code.
			sb.Append("a.*,fblb=(select fblb from dm_lwfblb where fblbm=a.fbnb) from xw_lwcg a,  xj b where  a.xh=b.xh and b.status='1'and a.xh='" + SqlText(PageBase.ts.IsNull(Request.QueryString["studentid"], "").ToString())+ "'");
			return sb.ToString();
		}

		private void BindDrop()
		{
			string sqlstr = "select lwlxm dm,lwlx mc from dm_lwlx order by lwlxm";

			DataView dv = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, sqlstr).Tables[0].DefaultView;
			ThesisTypeList.DataSource = dv;
			ThesisTypeList.DataTextField = "mc";
			ThesisTypeList.DataValueField = "dm";
			ThesisTypeList.DataBind();
			
			string sql = "select lwxtlym dm,lwxtly mc from dm_lwxtly order by lwxtlym";
			DataView dvxtly = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, sql).Tables[0].DefaultView;
			ThesisSourceList.DataSource = dvxtly;
			ThesisSourceList.DataTextField = "mc";
			ThesisSourceList.DataValueField = "dm";
			ThesisSourceList.DataBind();
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			base.OnInit(e);
		}

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
        {
			this.Load += new System.EventHandler(this.Page_Load);
        }
		#endregion
	}
}
