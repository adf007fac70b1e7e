/*
 * Shows the result of stored procedure p_zdjx_tdxy for a year typed into txtnd and a unit chosen
 * from CollegeList, and opens a separate print page with the same two values. The unit list is
 * limited by the login unit kept in session. The query button checks that the year parses as an
 * integer before BindData runs the procedure.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using Infragistics.WebUI.UltraWebGrid;
using System.Data.SqlClient; 

using GmisData;

namespace  Gmis.Enrollment
{
	public class TeachingWorkloadReport : PageBase
	{
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.TextBox txtnd;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.DropDownList CollegeList;
		protected System.Data.DataTable ResultTable;



		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
				BindYx();
						
		}

		/// <summary>
		/// Session["Gmis_LoginUserYx"] must be set, because it is read with ToString. A non-empty
		/// value restricts the list through LIKE, and no blank entry is added. An empty value lists
		/// every py_xs row below a "--请选择--" entry with an empty value.
		/// </summary>
		private void BindYx()
		{
			string strSql=" select * from py_xs where 1=1 ";
			if(this.Session["Gmis_LoginUserYx"].ToString()!="")
                strSql+=" and xsbh like '"+this.Session["Gmis_LoginUserYx"].ToString().Replace("'","''")+"' ";
			strSql+=" order by xsbh";
			CollegeList.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql).Tables[0].DefaultView;
            CollegeList.DataTextField="xsmc";
            CollegeList.DataValueField="xsbh";
            CollegeList.DataBind();
			if(this.Session["Gmis_LoginUserYx"].ToString()=="")
                CollegeList.Items.Insert(0,new ListItem("--请选择--",""));
		}

		private void BindData()
		{
			
			 
			SqlParameter[] sp=new SqlParameter[2];
			sp[0]=new SqlParameter("@nd",SqlDbType.NVarChar);
			sp[1]=new SqlParameter("@yxsh",SqlDbType.NVarChar);
			sp[0].Value=txtnd.Text.Trim();
			// An empty unit is sent to the procedure as "%" instead of an empty string.
			if(CollegeList.SelectedValue!="")
				sp[1].Value=CollegeList.SelectedValue;
			else
				sp[1].Value="%";
		    // Unlike the other grids here, this one does not read its page index from session;
		    // only the fallback below changes it.
		    ResultTable=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_zdjx_tdxy",sp).Tables[0];
			lblNum.Text="信息列表（共："+ResultTable.Rows.Count+"条记录）";
            dgData.DataSource=ResultTable.DefaultView;
			try
			{ 
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}
		
		}
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			
			// Only checks that the trimmed year parses as an int: "2005" passes, while "05a" shows
			// the message and stops. The parsed value is not used afterwards.
			try
			{
				int n=int.Parse(txtnd.Text.Trim());
			}
			catch
			{
				PageCtrl.ShowMessage(this,"请输入正确的年度格式 如：2005");	
				return;
			}
			BindData();
			
		}

		/// <summary>
		/// Checks only that the year text is not empty. The untrimmed year and the selected unit,
		/// which may be empty, go into the query string of TeachingWorkloadPrint.aspx.
		/// </summary>
		private void linkPrint_Click(object sender, System.EventArgs e)
		{
			if(txtnd.Text=="")
				PageCtrl.ShowMessage(this,"请输入年度");
			else
				this.Page.RegisterStartupScript("1","<script language=javascript>window.open('TeachingWorkloadPrint.aspx?nd="+txtnd.Text+"&yxsh="+CollegeList.SelectedValue+"')</script>");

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
			this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		
}
}
