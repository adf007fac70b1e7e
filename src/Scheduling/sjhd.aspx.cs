/*
 * Shows and records a review of one student's entry, keyed by the "xh" query-string value. On
 * first load, BindData copies the first py_sjhjdjb row with sjlb '20' into the text boxes, and
 * Page_Load then preselects drpsjcj from the jxsjcj value in py_sjhjxshdxf. On submit,
 * cmdAdd_Click first checks that the student belongs to the user's yx. If so, it writes yxyj and
 * status, updates or inserts the py_sjhjxshdxf row with the chosen grade and a credit value, and
 * redirects to PracticeReportList.aspx. Every concatenated value passes through SqlStr.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LogicLayer;
using Nsoft.Common;
using GmisData;
namespace Gmis.Scheduling
{
	public class ScoreEntryPage : PageBase
	{
		protected System.Web.UI.WebControls.TextBox txtsjnr;
		protected System.Web.UI.WebControls.TextBox txtsjxs;
		protected System.Web.UI.WebControls.TextBox txtsjzxs;
		protected System.Web.UI.WebControls.TextBox txtsjxj;
		protected System.Web.UI.WebControls.TextBox txtzdjsyj;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.TextBox txtsjxzyj;
		protected System.Web.UI.WebControls.DropDownList drpsjcj;
		protected System.Web.UI.WebControls.DropDownList drpsjlb;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.TextBox txtjzrq;
		protected System.Web.UI.WebControls.TextBox txtqzrq;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				BindData();
				// BindData may already have selected an item through SetDrpValue, and a
				// DropDownList with two selected items fails when it renders, so the selection is
				// cleared before choosing again.
				drpsjcj.ClearSelection();
				DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select jxsjcj from py_sjhjxshdxf where xh='"+SqlStr(ts.IsNull(Request.QueryString["xh"],"").ToString())+"'").Tables[0];
				if(dt.Rows.Count>0)
				{
					int i;
					for(i=0;i<drpsjcj.Items.Count;i++)
					{
						if(drpsjcj.Items[i].Value==dt.Rows[0]["jxsjcj"].ToString())
						{
							drpsjcj.Items[i].Selected=true;
							break;
						}
					}
					// i reaches Count only when the loop finds no match; with three items and no
					// match, i is 3 and item 2, the last one, is selected.
					if(i==drpsjcj.Items.Count)
						drpsjcj.Items[drpsjcj.Items.Count-1].Selected=true;
				}
				else
					drpsjcj.Items[drpsjcj.Items.Count-1].Selected=true;
			}
		}
		/// <summary>
		/// 绑定数据
		/// </summary>
		private void BindData()
		{
			// Only the first matching row is read; if there is none, every box keeps its markup
			// value.
			string strSQL="select * from py_sjhjdjb where xh='"+SqlStr(ts.IsNull(Request.QueryString["xh"],"").ToString())+"' and sjlb='20'";
			DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSQL).Tables[0];
			if(dt.Rows.Count>0)
			{
				txtsjxs.Text=dt.Rows[0]["sjxs"].ToString();
				txtsjzxs.Text=dt.Rows[0]["sjzxs"].ToString();
				txtqzrq.Text=dt.Rows[0]["sjqzsj"].ToString();
				txtjzrq.Text=dt.Rows[0]["sjjzsj"].ToString();
				txtsjnr.Text=dt.Rows[0]["sjnr"].ToString();
				txtsjxj.Text=dt.Rows[0]["grsjxj"].ToString();
				txtzdjsyj.Text=dt.Rows[0]["zdjsyj"].ToString();
				txtsjxzyj.Text=dt.Rows[0]["yxyj"].ToString();
				PageCtrl.SetDrpValue(drpsjcj,dt.Rows[0]["sjcj"].ToString());
			}
		}
		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		private static string SqlStr(string value)
		{
			// A null input gives an empty string, and each quote is doubled, so O'Neil becomes
			// O''Neil and stays inside the quoted SQL literal.
			return value==null?"":value.Replace("'","''");
		}
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// Handlers are attached before the base initialisation, so Page_Load is already
			// registered when the Load event fires.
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

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
	
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			string strSQL;			
			//只能审核查询列表(SearchYx)中院系的学生
			string yx=Session["Gmis_LoginUserYx"].ToString();
			// An empty yx skips the check entirely; otherwise a count of "0" means no matching
			// yxsh and stops before any write.
			if(yx!="" && SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select count(*) from xj where xh=@xh and yxsh in (select xsbh from py_xs where xsbh like @yx and @yx<>isnull((select xwhbh from py_xs where xsbh=@yx),'') or xwhbh=@yx and xsbh<>'990' and @yx=(select xwhbh from py_xs where xsbh=@yx))",
				new SqlParameter("@xh",ts.IsNull(Request.QueryString["xh"],"").ToString()),new SqlParameter("@yx",yx)).ToString()=="0")
			{
				PageCtrl.ShowMessage(this,"该学生不在本院系");
				return;
			}
			// The "未审核" choice stores status '0'; any other choice stores '1'. Both branches save
			// the text of txtsjxzyj as yxyj.
			if(drpsjcj.SelectedValue=="未审核")
			{
				strSQL="update py_sjhjdjb set yxyj='"+SqlStr(txtsjxzyj.Text)+"',status='0' where xh='"+SqlStr(ts.IsNull(Request.QueryString["xh"],"").ToString())+"' and sjlb='20'";
			}
			else
			{
							
				strSQL="update py_sjhjdjb set yxyj='"+SqlStr(txtsjxzyj.Text)+"',status='1' where xh='"+SqlStr(ts.IsNull(Request.QueryString["xh"],"").ToString())+"' and sjlb='20'";		
			}
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strSQL);

			// The credit stays "0" for "不合格" or "未审核"; for any other grade it comes from
			// syspara.jxsjxf, and a null becomes "0".
			string jxsjxf="0";
			if(drpsjcj.SelectedValue!="不合格" && drpsjcj.SelectedValue!="未审核")
				jxsjxf=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select jxsjxf from syspara"),"0").ToString();
			// A nonzero count updates every row for this xh; otherwise a ten-column row is
			// inserted, with xh, the grade and the credit in columns one, four and five.
			if(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select count(*) from py_sjhjxshdxf where xh='"+SqlStr(ts.IsNull(Request.QueryString["xh"],"").ToString())+"'").ToString()!="0")
			{
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update py_sjhjxshdxf set jxsjcj='"+SqlStr(drpsjcj.SelectedValue)+"',jxsjxf='"+SqlStr(jxsjxf)+"' where xh='"+SqlStr(ts.IsNull(Request.QueryString["xh"],"").ToString())+"' ");
			}
			else
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"Insert Into py_sjhjxshdxf select '"+SqlStr(ts.IsNull(Request.QueryString["xh"],"").ToString())+"',null,null,'"+SqlStr(drpsjcj.SelectedValue)+"','"+SqlStr(jxsjxf)+"',null,null,null,null,null");
			
			// The redirect runs only after both writes have finished.
			Response.Redirect("PracticeReportList.aspx");
		}
	}
}
