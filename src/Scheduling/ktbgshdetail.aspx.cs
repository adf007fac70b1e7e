/*
 * Shows the stored details of one student's record, chosen by the "xh" query-string value, in a
 * set of form controls. On the first request it loads a model through Student2.GetDetails and uses
 * the model's xsfl code to show or hide two optional sections. When the section for codes 30 or 31
 * is shown, it fills that section from xj_tkxxb. It then binds the lwlx dropdown and fills the
 * main fields from the first xw_lwktbgsqb row. On every request, postbacks included, two text
 * boxes are disabled when the xxdm setting in syspara matches one of two codes.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Nsoft.Common;
using LogicLayer;
namespace Gmis.Scheduling
{
	public class ktbgshdetail : PageBase
	{

		protected System.Web.UI.WebControls.LinkButton lnkExit;









		protected System.Web.UI.WebControls.TextBox txtlwtm;
		protected System.Web.UI.WebControls.TextBox txtxh;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.DropDownList drplwlx;
		protected System.Web.UI.WebControls.DropDownList drplwly;
		protected System.Web.UI.WebControls.DropDownList drpht;
		protected System.Web.UI.WebControls.TextBox txtksrq;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
		protected System.Web.UI.WebControls.TextBox txtjzrq;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator3;
		protected System.Web.UI.WebControls.TextBox txtjf;
		protected System.Web.UI.WebControls.TextBox txtsqktrq;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator6;
		protected System.Web.UI.WebControls.TextBox txtktdd;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator7;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtktbh;
		protected System.Web.UI.WebControls.TextBox txtxtyj;
		protected System.Web.UI.WebControls.TextBox txtyjnr;
		protected System.Web.UI.WebControls.TextBox txtgzjh;
		protected System.Web.UI.WebControls.TextBox txtczkn;
		protected System.Web.UI.WebControls.TextBox txtjjff;
		protected System.Web.UI.WebControls.TextBox txtyqjg;
		protected System.Web.UI.WebControls.TextBox txtzdry;
		protected System.Web.UI.WebControls.TextBox txtcxrs;
		protected System.Web.UI.WebControls.TextBox txttyrs;
		protected System.Web.UI.WebControls.TextBox txtbtyrs;
		protected System.Web.UI.WebControls.TextBox txtzz;
		protected System.Web.UI.WebControls.TextBox txtzcry;
		protected System.Web.UI.WebControls.Label lblcxbg;
		protected System.Web.UI.WebControls.DropDownList drpcxbg;

		protected System.Web.UI.HtmlControls.HtmlTable HtmlTable;
		protected System.Web.UI.WebControls.TextBox txttkwyyz;
		protected System.Web.UI.WebControls.DropDownList drpcj;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator4;
		protected System.Web.UI.WebControls.TextBox txttkzshm;
		protected System.Web.UI.WebControls.TextBox txtzhksmc;
		protected System.Web.UI.WebControls.DropDownList drpzhkscj;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator5;
		protected System.Web.UI.WebControls.TextBox txtzhzshm;
		protected System.Web.UI.WebControls.TextBox txtbz1;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txttkwysj;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtzhkssj;
		protected System.Web.UI.WebControls.Label lbltitle;
		protected System.Web.UI.WebControls.ValidationSummary valSum;
		protected System.Web.UI.HtmlControls.HtmlTableRow trktrqdd;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				// The model's xsfl decides which sections are shown, and its xh keys both table
				// queries below.
				LogicLayer.xjDetails model=new LogicLayer.Student2().GetDetails(ts.IsNull(Request.QueryString["xh"],"").ToString());
				// This row is hidden on every first load, and nothing in this class shows it
				// again.
				trktrqdd.Visible=false;
				// Code 11 or 31 shows the drpcxbg dropdown and its label; other codes leave them
				// as the markup sets them.
				if (model.xsfl=="11"||model.xsfl=="31")
				{
					lblcxbg.Visible=true;
					drpcxbg.Visible=true;
				}
				// Code 31 meets both conditions, so it shows the drpcxbg pair as well as this
				// table.
				if (model.xsfl=="30"||model.xsfl=="31")
				{
					HtmlTable.Visible=true;
					DataTable dt= SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from xj_tkxxb where xh='"+model.xh +"'").Tables[0];
					// Only the first matching row is read; with no row, the table stays visible
					// but its fields stay empty.
					if(dt.Rows.Count>0)
					{
						txttkwyyz.Text=dt.Rows[0]["tkwymc"].ToString();
						// Any stored value other than this exact literal, including an empty one,
						// selects the second item.
						if(dt.Rows[0]["tkwycj"].ToString()=="合格")
							drpcj.SelectedIndex=0;
						else
							drpcj.SelectedIndex=1;
						// A blank date shows as empty text; any other value is parsed and written
						// as yyyy-MM-dd. A value that does not parse throws here, because no try
						// block surrounds it.
						txttkwysj.Text=dt.Rows[0]["tkwyrq"].ToString().Trim()=="" ? "" : DateTime.Parse(dt.Rows[0]["tkwyrq"].ToString()).ToString("yyyy-MM-dd");
						txttkzshm.Text=dt.Rows[0]["tkwyzh"].ToString();
						txtzhksmc.Text=dt.Rows[0]["zhksmc"].ToString();
						if(dt.Rows[0]["zhkscj"].ToString()=="合格")
							drpzhkscj.SelectedIndex=0;
						else
							drpzhkscj.SelectedIndex=1;
						txtzhkssj.Text=dt.Rows[0]["zhksrq"].ToString().Trim()=="" ? "" : DateTime.Parse(dt.Rows[0]["zhksrq"].ToString()).ToString("yyyy-MM-dd");
						txtzhzshm.Text=dt.Rows[0]["zhkshgzh"].ToString();
						txtbz1.Text=dt.Rows[0]["bz"].ToString();						
					}
				}
				else
					HtmlTable.Visible=false;
				// The lwlx items must exist before SetDrpValue is called on drplwlx below, so
				// binding happens first.
				BindDrop();
				DataTable dt2=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from xw_lwktbgsqb where xh='"+model.xh+"'").Tables[0];
				if(dt2.Rows.Count!=0)
				{
                    // The ktbh field is filled only when xxdm equals 10856; for other codes it
                    // keeps its markup value.
                    if (SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xxdm from syspara ").ToString()=="10856")
						txtktbh.Text=dt2.Rows[0]["ktbh"].ToString();

					txtxh.Text=dt2.Rows[0]["xh"].ToString();
					txtlwtm.Text=dt2.Rows[0]["lwtm"].ToString();
					PageCtrl.SetDrpValue(drplwlx,dt2.Rows[0]["lwlx"].ToString());
					PageCtrl.SetDrpValue(drplwly,dt2.Rows[0]["tmly"].ToString());
					PageCtrl.SetDrpValue(drpht,dt2.Rows[0]["ywht"].ToString());
					txtksrq.Text=dt2.Rows[0]["lwksny"].ToString();
					txtjzrq.Text=dt2.Rows[0]["lwjzny"].ToString();
					txtjf.Text=dt2.Rows[0]["jfs"].ToString();
					txtcxrs.Text=dt2.Rows[0]["cxrs"].ToString();
					txttyrs.Text=dt2.Rows[0]["tgrs"].ToString();
					txtbtyrs.Text=dt2.Rows[0]["btgrs"].ToString();
					txtzz.Text=dt2.Rows[0]["zzxm"].ToString();
					txtzcry.Text=dt2.Rows[0]["xzzcry"].ToString();
					// The txtktdd box shows the bz column of this row.
					txtktdd.Text=dt2.Rows[0]["bz"].ToString();
					// An empty or unparseable sqrq leaves the box empty instead of stopping the
					// page load.
					try
					{
						txtsqktrq.Text=DateTime.Parse(dt2.Rows[0]["sqrq"].ToString()).ToString("yyyy-MM-dd");
					}
					catch
					{
						txtsqktrq.Text="";
					}
					PageCtrl.SetDrpValue(drpcxbg,dt2.Rows[0]["ktcxbg"].ToString());
					txtxtyj.Text=dt2.Rows[0]["xtyj"].ToString();
					txtyjnr.Text=dt2.Rows[0]["yjnr"].ToString();
					txtgzjh.Text=dt2.Rows[0]["gzjh"].ToString();
					txtczkn.Text=dt2.Rows[0]["czkn"].ToString();
					txtjjff.Text=dt2.Rows[0]["jjff"].ToString();
					txtyqjg.Text=dt2.Rows[0]["yqjg"].ToString();
					txtzdry.Text=dt2.Rows[0]["zdry"].ToString();
				}

			}
			// This check runs on postbacks too, and it can query syspara twice: once for each code
			// it compares.
			if(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xxdm from syspara ").ToString()=="10351" 
				|| SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xxdm from syspara ").ToString()=="10856")
			{
				txtzcry.Enabled = false;
				txtzz.Enabled =false;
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
			this.lnkExit.Click += new System.EventHandler(this.lnkExit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}


		#endregion
		/// <summary>
		/// Fills drplwlx with every row of dm_lwlx, showing lwlx as the text and posting lwlxm as
		/// the value.
		/// </summary>
		private void BindDrop()
		{
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_lwlx").Tables[0].DefaultView;
			drplwlx.DataSource=dv;
			drplwlx.DataTextField="lwlx";
			drplwlx.DataValueField="lwlxm";
			drplwlx.DataBind();

		}
		private void lnkExit_Click(object sender, System.EventArgs e) 
		{
			// The script goes into the response ahead of the rendered page, so the page still
			// renders before the window closes.
			Response.Write("<script language=javascript>window.close()</script>");
		}	
	}
}
