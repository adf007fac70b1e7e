/*
 * Shows one student's grade details: on every load, including postbacks, it looks up the student
 * from the studentid query-string value and runs the stored procedure p_xscjcx_proc for that
 * student's number. The first two result tables fill the two grids, and the first row of the third
 * table fills the credit labels. Separate queries give the thesis proposal status and the required
 * degree-course credits, which are then compared with the credit labels to set a completion
 * message. A link button closes the browser window.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Belbedor.Common;
using GmisData;
using LogicLayer;

namespace Gmis.Grades
{
	public class zyxws_cjcx_mx : Belbedor.Common.PageBase
	{
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.Label lblzt;
		protected System.Web.UI.WebControls.Label lblkt;
		protected System.Web.UI.WebControls.Label lblyxxf1;
		protected System.Web.UI.WebControls.Label lblyxxf;
		protected System.Web.UI.WebControls.Label lblgghpjcj;
		protected System.Web.UI.WebControls.Label lblsjxf;
		protected System.Web.UI.WebControls.Label lbsjhjxf;
		protected System.Web.UI.WebControls.Label lblxxxf;
		protected System.Web.UI.WebControls.Label lblxwxf;
		protected System.Web.UI.WebControls.DataGrid dgData1;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.Label lblxm;
		protected System.Web.UI.WebControls.Label lblxh;
		protected System.Web.UI.WebControls.LinkButton LinkButton2;
		protected System.Data.DataSet dsXsInfo;
	
		private void Page_Load(object sender, System.EventArgs e)
		{

			Student2 xs=new Student2();
			xjDetails xsDetails;
			// A missing studentid parameter is passed on as an empty string.
			xsDetails=xs.GetDetails(Belbedor.Common.PageBase.ts.IsNull(Request.QueryString["studentid"],"").ToString());
			CultivationMajor zy=new CultivationMajor();
			PY_ZYDetails zyDetail=zy.GetDetails(xsDetails.zydm);
           
			#region 得到数据集

			SqlParameter[] CParms = new SqlParameter[1];
			CParms[0] = new SqlParameter("@xh", SqlDbType.VarChar);
			CParms[0].Value = xsDetails.xh;

			// The result must hold at least three tables, and the third must have a row, because
			// Tables[2].Rows[0] is read below without checks.
			dsXsInfo = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_xscjcx_proc", CParms);

			//学生成绩情况
			lblxh.Text=xsDetails.xh;
			lblxm.Text=xsDetails.xm;

			//学生成绩情况
			dgData.DataSource=dsXsInfo.Tables[0].DefaultView;
			dgData.DataBind();


			//学生不及格成绩情况
			dgData1.DataSource=dsXsInfo.Tables[1].DefaultView;
			dgData1.DataBind();

			//奖励学分
			lblsjxf.Text=dsXsInfo.Tables[2].Rows[0]["sjkcj"].ToString();

            
			// Visibility is set only for student categories 11 and 31, and other categories keep
			// the markup default.
			if(xsDetails.xsfl.ToString()=="11" || xsDetails.xsfl.ToString()=="31")
			{
				// This is true only for a three-character code ending in 2: "052" shows the
				// labels, while "0520" or "051" hides them.
				if(xsDetails.zydm.ToString().Substring(xsDetails.zydm.ToString().Length-1,1)=="2" && xsDetails.zydm.ToString().Length==3)
				{
					lblsjxf.Visible=true;
					lbsjhjxf.Visible=true;
				}
				else
				{
					lblsjxf.Visible=false;
					lbsjhjxf.Visible=false;				
				}
			}

			//学分信息

			lblyxxf1.Text=Belbedor.Common.PageBase.ts.IsNull(dsXsInfo.Tables[2].Rows[0]["zxf"],"").ToString();
			lblxwxf.Text=Belbedor.Common.PageBase.ts.IsNull(dsXsInfo.Tables[2].Rows[0]["yxxwxf"],"").ToString();
			lblxxxf.Text=Belbedor.Common.PageBase.ts.IsNull(dsXsInfo.Tables[2].Rows[0]["yxfxwxf"],"").ToString();
			lblyxxf.Text=Belbedor.Common.PageBase.ts.IsNull(dsXsInfo.Tables[2].Rows[0]["yxzxf"],"").ToString();
			lblgghpjcj.Text=Belbedor.Common.PageBase.ts.IsNull(dsXsInfo.Tables[2].Rows[0]["gghpjcj"],"").ToString();

			//开题情况
			lblkt.Text=Belbedor.Common.PageBase.ts.IsNull(SqlData.ExecuteScalar(
				DbConfig.GetSetting(),
				CommandType.Text, 
				"select '已开题,开题日期：  '+convert(varchar(10),ktrq,120)ktrq from py_ktbg where xh=@xh",
				new SqlParameter[] { new SqlParameter("@xh", (object)xsDetails.xh ?? "") }),"未开题").ToString();

			#region 完成学分判断
			
		    // Required degree credits are the sum of kcxf over the plan rows with xklx '1'. When
		    // the query returns null, the "0" default is used.
		    string xwxf;

			// For categories 11 and 31, courses listed in py_bsyyxk are left out of the required
			// sum.
			if(xsDetails.xsfl.ToString()=="11" || xsDetails.xsfl.ToString()=="31")
			{
				xwxf=Belbedor.Common.PageBase.ts.IsNull(SqlData.ExecuteScalar(
					DbConfig.GetSetting(),
					CommandType.Text, 
					" select isnull(sum(kcxf),0) from py_pyjh where xh=@xh and xklx='1' and kcbh not in(select sbhkcbh from py_bsyyxk)",
					new SqlParameter[] { new SqlParameter("@xh", (object)xsDetails.xh ?? "") }),"0").ToString();

			}
			else
			{
				xwxf=Belbedor.Common.PageBase.ts.IsNull(SqlData.ExecuteScalar(
					DbConfig.GetSetting(),
					CommandType.Text, 
					" select isnull(sum(kcxf),0) from py_pyjh where xh=@xh and xklx='1'",
					new SqlParameter[] { new SqlParameter("@xh", (object)xsDetails.xh ?? "") }),"0").ToString();

			}

			try
			{

				// The work is done only when total earned (lblyxxf) reaches total required
				// (lblyxxf1) and degree earned (lblxwxf) reaches xwxf. Any label left empty by a
				// null column makes Decimal.Parse throw, and the empty catch then leaves lblzt
				// unchanged.
				if(Decimal.Parse(lblyxxf.Text)>=Decimal.Parse(lblyxxf1.Text) && Decimal.Parse(lblxwxf.Text)>=Decimal.Parse(xwxf))
				{
					
					lblzt.Text="学分已修完．";
				}
				else
				{
					// A total shortfall is reported before a degree shortfall, and only one
					// message is shown. For example, earned 30 against required 32 gives "还差 2".
					if(Decimal.Parse(lblyxxf.Text)<Decimal.Parse(lblyxxf1.Text))
					{
						lblzt.Text="学分未修完，还差 "+Convert.ToString(Decimal.Parse(lblyxxf1.Text)-Decimal.Parse(lblyxxf.Text))+" 学分．";
					}
					else if(Decimal.Parse(lblxwxf.Text)<Decimal.Parse(xwxf))
					{
						lblzt.Text="学位学分未修完，还差 "+Convert.ToString(Decimal.Parse(xwxf)-Decimal.Parse(lblxwxf.Text))+" 学分．";
					}
				}

			}
			catch
			{
			}

			#endregion


			#endregion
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
			this.LinkButton2.Click += new System.EventHandler(this.Linkbutton2_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Linkbutton2_Click(object sender, System.EventArgs e)
		{
			// The closing is done by a script written into the response, so it runs in the browser
			// after the postback.
			Response.Write("<script>window.close();</script>");
		}


	
}
}
