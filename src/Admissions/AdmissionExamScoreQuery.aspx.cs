/*
 * Looks up one candidate's first-round score row and shows it. Page_Load hides the result panel
 * span1 and both message labels on every request. The image button's handler then loads a table
 * through DbFileMapDataSet from the uploadfiles folder and compares every row's ksbh and zjhm with
 * the two text boxes. A matching row is copied into the labels, and the heading and the note come
 * from the syspara table through SqlData.ExecuteScalar. Whether span1 ends up visible is the only
 * signal of a match, and it decides whether lblresult is shown.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LogicLayer;
using Nsoft.Common;
using GmisData;

namespace Gmis.Admissions
{
	public class AdmissionExamScoreQuery : Nsoft.Common.PageBase
	{
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.TextBox txtzkzh;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.Label lblresult;
		protected System.Web.UI.HtmlControls.HtmlGenericControl span1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.Label lblresult1;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.TextBox txtsfzh;
		protected System.Web.UI.WebControls.Label lblbt;
		protected System.Web.UI.WebControls.Label lblzkzh;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.Label Label12;
		protected System.Web.UI.WebControls.Label Label14;
		protected System.Web.UI.WebControls.Label Label13;
		protected System.Web.UI.WebControls.Label lblbz;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label lblbkzy;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
	
		/// <summary>
		/// Load fires before the button's click event, so this reset runs first and the handler can
		/// then turn span1 back on. Without it, a result shown on the previous postback would carry
		/// over after a failed search.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			this.span1.Visible=false;
			this.lblresult.Visible=false;
			this.lblresult1.Visible=false;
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
			this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strflag="cscj";
			// Only the first table of the converted set is scanned; the "cscj" flag and the
			// RxksList table type are passed through as they stand.
			DbFileMapDataSet ds1=new DbFileMapDataSet(Server.MapPath("./uploadfiles/"),strflag,DbFileMapDataSet.TableType.RxksList);
			System.Data.DataTable dtcjcx=ds1.Convert().Tables[0];
			// The loop has no break, so if several rows match, the labels hold the values of the
			// last one.
			foreach(System.Data.DataRow dr in dtcjcx.Rows)
			{
				// Both sides are trimmed before an exact, case-sensitive comparison, so an entry
				// of " A01 " matches a stored "A01" but "a01" does not.
				if (dr["ksbh"].ToString().Trim()==this.txtzkzh.Text.Trim()&&dr["zjhm"].ToString().Trim()==this.txtsfzh.Text.Trim())
				{
					// The row's nd value is placed into the query as a quoted literal with its
					// single quotes doubled, then joined in SQL with xxmc from syspara;
					// ExecuteScalar returns the first column of the first row.
					this.lblbt.Text=SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select '"+dr["nd"].ToString().Replace("'","''")+"'+'年'+xxmc+'研究生入学考试初试成绩' From syspara").ToString();
					this.lblbz.Text=SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select rxkscscjsm From syspara").ToString();
					// Turning span1 on is what keeps the not-found label below hidden.
					this.span1.Visible=true;
					this.lblbkzy.Text=dr["bkzy"].ToString();
					this.lblzkzh.Text=dr["ksbh"].ToString();
					this.Label1.Text=dr["xm"].ToString();
					this.Label2.Text=dr["zzllm"].ToString();
					this.Label3.Text=dr["zzll"].ToString();
					this.Label4.Text=dr["wgym"].ToString();
					this.Label5.Text=dr["wgy"].ToString();
					this.Label6.Text=dr["ywk1m"].ToString();
					this.Label7.Text=dr["ywk1"].ToString();
					this.Label8.Text=dr["ywk2m"].ToString();
					this.Label9.Text=dr["ywk2"].ToString();
					this.Label10.Text=dr["zf"].ToString();
					this.Label11.Text=dr["zzllmc"].ToString();
					this.Label12.Text=dr["wgymc"].ToString();
					this.Label13.Text=dr["ywk1mc"].ToString();
					this.Label14.Text=dr["ywk2mc"].ToString();

				}
			}
			// Span1 is still hidden here only when no row matched, which includes a table with no
			// rows at all.
			if (this.span1.Visible==false)
			this.lblresult.Visible=true;
		
		}
	}
}
