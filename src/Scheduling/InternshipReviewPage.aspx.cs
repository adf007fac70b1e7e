/*
 * Shows one student's record with sjlb '10' from py_sjhjdjb, keyed by the xh query-string value,
 * and lets a reviewer set a grade and a yxyj opinion that are saved into two tables. On first load
 * BindData fills the text boxes, the student label and the department label. Page_Load then
 * selects a grade from py_sjhjxshdxf, falling back to the last drop-down item. cmdAdd_Click writes
 * the opinion and a status back to py_sjhjdjb, then updates or inserts the grade and a credit
 * value in py_sjhjxshdxf, and redirects to the list page.
 */
namespace Gmis.Scheduling
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Belbedor.Common;
	using LogicLayer;
	using GmisData;

	public class InternshipReviewPage : PageBase
	{
		protected System.Web.UI.WebControls.TextBox practiceContentBox;
		protected System.Web.UI.WebControls.TextBox practiceHoursBox;
		protected System.Web.UI.WebControls.TextBox totalHoursBox;
		protected System.Web.UI.WebControls.TextBox practiceScoreBox;
		protected System.Web.UI.WebControls.TextBox mentorOpinionBox;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.TextBox reviewOpinionBox;
		protected System.Web.UI.WebControls.DropDownList practiceGradeDrop;
		protected System.Web.UI.WebControls.DropDownList practiceTypeDrop;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.TextBox endDateBox;
		protected System.Web.UI.WebControls.TextBox collegeOpinionBox;
		protected System.Web.UI.WebControls.TextBox startDateBox;
		protected System.Web.UI.WebControls.Label lblyx;
		protected System.Web.UI.WebControls.Label studentNoLabel;
		protected System.Web.UI.WebControls.LinkButton Linkbutton2;
		/// <summary>
		/// Filled by BindData from studentRepository; its xh and xm go into studentNoLabel, and its
		/// yxsh is used to look up the department name.
		/// </summary>
		protected xjDetails xjdetail=new xjDetails();
		protected Student2 studentRepository =new Student2();

		private void Page_Load(object sender, System.EventArgs e)
		{
		
			// The controls are filled only on the first request. On postback they keep what the
			// reviewer posted, so cmdAdd_Click saves the edited grade rather than the stored one.
			if (!this.Page.IsPostBack)
			{	
				BindData();

				// This runs after BindData, so a grade stored in py_sjhjxshdxf replaces the one
				// BindData selected from the sjcj column of py_sjhjdjb.
				DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select shsjcj from py_sjhjxshdxf where xh='"+ts.IsNull(Request.QueryString["xh"],"").ToString().Replace("'","''")+"'").Tables[0];
				if(dt.Rows.Count>0)
				{
					int i;
					for(i=0;i<this.practiceGradeDrop.Items.Count;i++)
						if(this.practiceGradeDrop.Items[i].Value==dt.Rows[0]["shsjcj"].ToString())
						{
							this.practiceGradeDrop.Items[i].Selected=true;
							break;
						}
					// When the loop passes every item without a match, i equals Items.Count and
					// the last item is chosen, which is the same default used when no row exists.
					// With 3 items and no match, i ends at 3 and item 2 is selected.
					if(i==this.practiceGradeDrop.Items.Count)
						this.practiceGradeDrop.Items[this.practiceGradeDrop.Items.Count-1].Selected=true;
				
				}
				else
					this.practiceGradeDrop.Items[this.practiceGradeDrop.Items.Count-1].Selected=true;			
			}

		}

		private void BindData()
		{			
			// Only the first matching row is used. With no row the boxes keep their markup values,
			// but the student and department labels below are still filled.
			DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_sjhjdjb where xh='"+ts.IsNull(Request.QueryString["xh"],"").ToString().Replace("'","''")+"' and sjlb='10'").Tables[0];
			if(dt.Rows.Count>0)
			{
				this.practiceHoursBox.Text=dt.Rows[0]["sjxs"].ToString();
				this.totalHoursBox.Text=dt.Rows[0]["sjzxs"].ToString();
				this.startDateBox.Text=dt.Rows[0]["sjqzsj"].ToString();
				this.endDateBox.Text=dt.Rows[0]["sjjzsj"].ToString();
				this.practiceContentBox.Text=dt.Rows[0]["sjnr"].ToString();
				this.practiceScoreBox.Text=dt.Rows[0]["grsjxj"].ToString();
				this.mentorOpinionBox.Text=dt.Rows[0]["zdjsyj"].ToString();
				this.reviewOpinionBox.Text=dt.Rows[0]["yxyj"].ToString();
				PageCtrl.SetDrpValue(this.practiceGradeDrop,dt.Rows[0]["sjcj"].ToString());
			}
			xjdetail=studentRepository.GetDetails(ts.IsNull(Request.QueryString["xh"],"").ToString());
			this.studentNoLabel.Text=xjdetail.xh+" "+xjdetail.xm;
			// Looks up the xsmc name in py_xs for the yxsh code of the loaded student.
			this.lblyx.Text=SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select xsmc from py_xs where xsbh='"+xjdetail.yxsh+"' ").ToString();
		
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
			this.Linkbutton2.Click += new System.EventHandler(this.Linkbutton2_Click);
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
	
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			string sql;
			// The status is '0' only for the 未审核 grade and '1' for any other grade. The opinion
			// text is written in both cases.
			if(practiceGradeDrop.SelectedValue=="未审核")
				sql="update py_sjhjdjb set yxyj='"+reviewOpinionBox.Text.Replace("'","''")+"',status='0' where xh='"+ts.IsNull(Request.QueryString["xh"],"").ToString().Replace("'","''")+"' and sjlb='10'";
			else
				sql="update py_sjhjdjb set yxyj='"+reviewOpinionBox.Text.Replace("'","''")+"',status='1' where xh='"+ts.IsNull(Request.QueryString["xh"],"").ToString().Replace("'","''")+"' and sjlb='10'";
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql);

			//发放实践学分
			string shsjxf="0";
			if(practiceGradeDrop.SelectedValue!="不合格" && practiceGradeDrop.SelectedValue!="未审核")
				shsjxf=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select shsjxf from syspara"),"0").ToString();
			// Counting the rows for this xh decides between update and insert. The insert supplies
			// xh, grade and credit, then seven nulls for the remaining columns.
			if(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select count(*) from py_sjhjxshdxf where xh='"+ts.IsNull(Request.QueryString["xh"],"").ToString().Replace("'","''")+"'").ToString()!="0")
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "update py_sjhjxshdxf set shsjcj='"+practiceGradeDrop.SelectedValue.Replace("'","''")+"',shsjxf='"+shsjxf.Replace("'","''")+"' where xh='"+ts.IsNull(Request.QueryString["xh"],"").ToString().Replace("'","''")+"' ");
			else
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "Insert Into py_sjhjxshdxf select '"+ts.IsNull(Request.QueryString["xh"],"").ToString().Replace("'","''")+"','"+practiceGradeDrop.SelectedValue.Replace("'","''")+"','"+shsjxf.Replace("'","''")+"',null,null,null,null,null,null,null");
			// The redirect ends this request, so nothing after it runs.
			Response.Redirect("shsjshlist.aspx");
		}

		private void Linkbutton2_Click(object sender, System.EventArgs e)
		{
			// The xh is URL-encoded into the query string and the whole URL is JavaScript-encoded
			// inside the script, so the print page opens in a new window with sjlb=10 fixed.
			string url="sjhdkhPrint.aspx?xh="+HttpUtility.UrlEncode(ts.IsNull(Request.QueryString["xh"],"").ToString())+"&sjlb=10";
			Response.Write("<script language=javascript>window.open('"+HttpUtility.JavaScriptStringEncode(url)+"')</script>");
		}

		
		
	}
}
