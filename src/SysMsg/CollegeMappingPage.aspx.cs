/*
 * Lists every py_xs row in a grid and lets the user set each row's xwhbh value by picking a py_xs
 * row from that row's dropdown. BindData loads the grid on first request and again after each
 * save. ItemDataBound fills and preselects each dropdown, and UpdateCommand writes the choice
 * back. The grid page index comes from Session["page"], the same key the other pages here write.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Belbedor.Common;

namespace Gmis.SysMsg
{
	public class CollegeMappingPage : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;


		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				BindData();
			}
		}

		private void BindData()
		{			
			string strSql="select xsbh,xsmc,xwhbh from py_xs";
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql).Tables[0].DefaultView;
			lblNum.Text="院系信息共有：("+SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select count(*) from py_xs")+")条";
			
			// DataBind throws when the stored page is past the last one, e.g. index 5 with only 3
			// pages, and the catch then binds the last page, index 2.
			dgData.CurrentPageIndex =int.Parse(ts.IsNull(Session["page"],"0").ToString());
			dgData.DataSource=dv;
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
		
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			DropDownList drp=(DropDownList)e.Item.FindControl("drpsjyx");
			if(drp!=null)
			{
				try
				{
					// The new value is the dropdown's selected xsbh and the key is the row's first
					// cell; the grid is rebound afterwards whether or not this succeeded.
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update py_xs set xwhbh=@xwhbh where xsbh=@xsbh",
						new SqlParameter("@xwhbh",drp.SelectedValue),new SqlParameter("@xsbh",e.Item.Cells[0].Text));
				}
				catch{}
			}
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// set the Grid item color on
			if(e.Item.ItemIndex >= 0)
			{
				// ItemIndex is -1 for header, footer and pager items, so only data rows get the
				// hover colour.
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}

			// add a Save message box
			LinkButton lb = (LinkButton)e.Item.FindControl("LinkButton1");
			if(lb != null)
				lb.Attributes.Add("onclick", "return confirm('确定保存该记录吗?')");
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
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Loading the page's own path makes a non-postback request, so Page_Load rebinds from
			// scratch and unsaved dropdown choices are lost.
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		}

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			DropDownList drp=(DropDownList)e.Item.FindControl("drpsjyx");
			if(drp!=null)
			{
				// This query runs once for each row that has the dropdown.
				drp.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs order by xsbh").Tables[0].DefaultView;
				drp.DataTextField="xsmc";
				drp.DataValueField="xsbh";
				drp.DataBind();
				// Selects the entry whose xsbh equals the row's third cell, so the dropdown opens
				// on the stored value.
				for(int i=0;i<drp.Items.Count;i++)
					if(drp.Items[i].Value==e.Item.Cells[2].Text)
						drp.Items[i].Selected=true;
			}
		}	
	}
}
