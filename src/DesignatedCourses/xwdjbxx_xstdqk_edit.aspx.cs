/*
 * Adds or edits one row of xwdxx_tdxx, a team member entry linked to a degree point. On first load
 * Page_Load fills the degree-point list from xwdxx_jbxx and the college list from py_xs, each with
 * a leading blank item. When the request carries an id, it then loads that row into the controls,
 * setting the list values only after binding so the stored codes can match list items.
 * cmdAdd_Click requires a degree point, inserts when there is no id or updates the row with that
 * id, then returns to xwdjbxx_xstdqk.aspx.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using GmisData;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;

namespace Gmis.DesignatedCourses
{
	/// <summary>
	///  学位点学术团队情况 添加、修改
	/// </summary>
	public class xwdjbxx_xstdqk_edit : PageBase
	{
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.ValidationSummary valSum;
		protected System.Web.UI.WebControls.RequiredFieldValidator ReqName;
		protected System.Web.UI.WebControls.DropDownList drpxwd;
		protected System.Web.UI.WebControls.TextBox txtyjfx;
		protected System.Web.UI.WebControls.TextBox txtxm;
		protected System.Web.UI.WebControls.TextBox txtcsny;
		protected System.Web.UI.WebControls.DropDownList drpszxy;
		protected System.Web.UI.WebControls.TextBox txtzc;
		protected System.Web.UI.WebControls.TextBox txtxl;
		protected System.Web.UI.WebControls.TextBox txtxw;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Runs only on the first request. On a postback the controls keep the user's input
			// through view state, and rebinding here would wipe it before cmdAdd_Click reads it.
			if (!this.Page.IsPostBack)
			{
				//学位点下拉框
				drpxwd.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select id,zymc from xwdxx_jbxx order by id");
				drpxwd.DataTextField = "zymc";
				drpxwd.DataValueField = "id";
				drpxwd.DataBind();
				// The blank-valued first item is what cmdAdd_Click tests for to reject a missing
				// degree point.
				drpxwd.Items.Insert(0, new ListItem("--请选择--", ""));
				//所在学院下拉框
				drpszxy.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select xsbh,xsmc from py_xs order by xsbh");
				drpszxy.DataTextField = "xsmc";
				drpszxy.DataValueField = "xsbh";
				drpszxy.DataBind();
				// Here a blank value means no college. It is not checked on save and is stored as
				// an empty string.
				drpszxy.Items.Insert(0, new ListItem("--请选择--", ""));
				// An id in the query string means edit mode. Without one the form starts empty for
				// an insert.
				if (ts.IsNull(Request.QueryString["id"], "").ToString() != "")
				{
					DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from xwdxx_tdxx where id=@id", new SqlParameter("@id", Request.QueryString["id"].ToString())).Tables[0];
					// If no row has this id the controls stay blank, but saving still takes the
					// update branch, which then changes no row.
					if (dt.Rows.Count > 0)
					{
						PageCtrl.SetDrpValue(this.drpxwd, dt.Rows[0]["xwdid"].ToString());
						this.txtyjfx.Text = dt.Rows[0]["yjfx"].ToString();
						this.txtxm.Text = dt.Rows[0]["xm"].ToString();
						this.txtcsny.Text = dt.Rows[0]["csny"].ToString();
						PageCtrl.SetDrpValue(this.drpszxy, dt.Rows[0]["szxy"].ToString());
						this.txtzc.Text = dt.Rows[0]["zc"].ToString();
						this.txtxl.Text = dt.Rows[0]["xl"].ToString();
						this.txtxw.Text = dt.Rows[0]["xw"].ToString();
					}
				}
			}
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
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			// An empty value is the blank first item added on load, so the handler stops before
			// any database call.
			if (drpxwd.SelectedValue == "")
			{
				PageCtrl.ShowMessage(this, "请选择学位点!");
				return;
			}
			String strSql = "";
			// @id is built for both statements. The insert text does not reference it.
			SqlParameter[] parms = new SqlParameter[] {
				new SqlParameter("@xwdid", this.drpxwd.SelectedValue),
				new SqlParameter("@yjfx", this.txtyjfx.Text),
				new SqlParameter("@xm", this.txtxm.Text),
				new SqlParameter("@csny", this.txtcsny.Text),
				new SqlParameter("@szxy", this.drpszxy.SelectedValue),
				new SqlParameter("@zc", this.txtzc.Text),
				new SqlParameter("@xl", this.txtxl.Text),
				new SqlParameter("@xw", this.txtxw.Text),
				new SqlParameter("@id", ts.IsNull(Request.QueryString["id"], "").ToString())
			};
			// Uses the same id test as Page_Load, so a page opened with an id always updates that
			// row.
			if (ts.IsNull(Request.QueryString["id"], "").ToString() == "")
				strSql = "insert into xwdxx_tdxx (xwdid,yjfx,xm,csny,szxy,zc,xl,xw) values (@xwdid,@yjfx,@xm,@csny,@szxy,@zc,@xl,@xw)";
			else
				strSql = "update xwdxx_tdxx set xwdid=@xwdid,yjfx=@yjfx,xm=@xm,csny=@csny,szxy=@szxy,zc=@zc,xl=@xl,xw=@xw where id=@id";
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, strSql, parms);
			// Reached only if the write did not throw.
			Response.Redirect("xwdjbxx_xstdqk.aspx");
		}
	}

}
