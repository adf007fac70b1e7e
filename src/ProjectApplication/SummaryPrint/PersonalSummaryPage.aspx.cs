/*
 * Loads and saves one user's summary record, keyed by the user id in the ssdssqbuserid session
 * entry. On the first request, Page_Load looks up the record's key into ViewState["sid"] and, if
 * one came back, fills the eleven text boxes from the details object returned by GetDetails. Both
 * save buttons go through SaveInfo, which copies the boxes into a fresh details object and picks
 * Add or Update. The save-and-exit button and cmdExit both remove the session entry and redirect
 * to the index page. ViewState["sid"] carries the load-time lookup result forward to later saves.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
namespace Gmis.ProjectApplication.SummaryPrint
{
	public class PersonalSummaryPage :System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton cmdSaveExi;
		protected System.Web.UI.WebControls.ImageButton cmdExit;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		protected System.Web.UI.WebControls.TextBox SocialInsuranceAmountBox;
		protected System.Web.UI.WebControls.TextBox HousingFundAmountBox;
		protected System.Web.UI.WebControls.TextBox PublishedWorksBox;
		protected System.Web.UI.WebControls.TextBox SubsidiaryOrgBox;
		protected System.Web.UI.WebControls.TextBox SubsidiaryAbbrevBox;
		protected System.Web.UI.WebControls.TextBox ForeignProjectNameBox;
		protected System.Web.UI.WebControls.TextBox ForeignProjectUnitBox;
		protected System.Web.UI.WebControls.TextBox PaymentDeductionBox;
		protected System.Web.UI.WebControls.TextBox DomesticProjectNameBox;
		protected System.Web.UI.WebControls.TextBox DomesticProjectUnitBox;
		protected System.Web.UI.WebControls.TextBox CreditPointsBox;
		protected Gmis.ProjectApplication.SummaryPrint.ssdssqbTab SsdssqbTab1;

		LogicLayer.PersonalSummaryLogic jsnqkhz = new LogicLayer.PersonalSummaryLogic();
		Nsoft.Common.Tools ts = new Nsoft.Common.Tools();
		private static string sid;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Runs before the postback check, so the tab highlight is set on every request.
			SsdssqbTab1.SetHotTab(2);
			if(!Page.IsPostBack)
			{
				// A missing Action parameter reaches EnterCtrl as an empty string.
				PageCtrl.EnterCtrl(this,ts.IsNull(Request.QueryString["Action"],"").ToString());

				// ExecuteScalar yields the first column of the first matching row. Keeping it in
				// ViewState lets SaveInfo on a later postback see whether a record existed when
				// the page was first shown.
				this.ViewState["sid"]=(string)GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from xk_ssdssqb_jsnqkhz where userid=@userid",new SqlParameter("@userid",ts.IsNull(Session["ssdssqbuserid"],"").ToString()));

				// With no matching row, the boxes keep their markup defaults and SaveInfo must
				// decide between Add and Update itself.
				if(ts.IsNull(this.ViewState["sid"],"").ToString()!="")
				{
					LogicLayer.PersonalSummaryDetails jsnqkhzDetails=jsnqkhz.GetDetails((string)this.ViewState["sid"]);
					
					SocialInsuranceAmountBox.Text=jsnqkhzDetails.hgjjj;
					HousingFundAmountBox.Text=jsnqkhzDetails.hbsjj;
					PublishedWorksBox.Text=jsnqkhzDetails.fblw;
					SubsidiaryOrgBox.Text=jsnqkhzDetails.cbzz;
					SubsidiaryAbbrevBox.Text=jsnqkhzDetails.cbjc;

					ForeignProjectNameBox.Text=jsnqkhzDetails.wcgjxm;
					ForeignProjectUnitBox.Text=jsnqkhzDetails.wcsbxm;
					PaymentDeductionBox.Text=jsnqkhzDetails.jfdk;
					DomesticProjectNameBox.Text=jsnqkhzDetails.cdgjxm;
					DomesticProjectUnitBox.Text=jsnqkhzDetails.cdsbxm;
					CreditPointsBox.Text=jsnqkhzDetails.xyjf;
				}
			}
		}
		
		protected override void OnInit(EventArgs e)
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
			this.Imagebutton1.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton1_Click);
			this.cmdSaveExi.Click += new System.Web.UI.ImageClickEventHandler(this.cmdSaveExi_Click);
			this.cmdExit.Click += new System.Web.UI.ImageClickEventHandler(this.cmdExit_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}

		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{//"保存"
			SaveInfo("");
		}
		/// <summary>
		/// Type "Exit" also ends the session entry and leaves the page after a successful save; any
		/// other value, such as the "" passed by Imagebutton1, stays on the page.
		/// </summary>
		private void SaveInfo(string Type)
		{
			LogicLayer.PersonalSummaryDetails jsnqkhzDetails=new LogicLayer.PersonalSummaryDetails();
			jsnqkhzDetails.userid=ts.IsNull(Session["ssdssqbuserid"],"").ToString();
			jsnqkhzDetails.hgjjj=SocialInsuranceAmountBox.Text;
			jsnqkhzDetails.hbsjj=HousingFundAmountBox.Text;
			jsnqkhzDetails.cbjc=SubsidiaryAbbrevBox.Text;
			jsnqkhzDetails.fblw=PublishedWorksBox.Text;
			jsnqkhzDetails.cbzz=SubsidiaryOrgBox.Text;
			jsnqkhzDetails.wcgjxm=ForeignProjectNameBox.Text;
			jsnqkhzDetails.wcsbxm=ForeignProjectUnitBox.Text;
			// Only an exactly empty box becomes "0": blank gives "0" and "12.5" stays "12.5",
			// while a box holding spaces is passed on unchanged.
			if(PaymentDeductionBox.Text!="")
				jsnqkhzDetails.jfdk=PaymentDeductionBox.Text;
			else
				jsnqkhzDetails.jfdk="0";
			jsnqkhzDetails.cdgjxm=DomesticProjectNameBox.Text;
			jsnqkhzDetails.cdsbxm=DomesticProjectUnitBox.Text;
			if(CreditPointsBox.Text!="")
				jsnqkhzDetails.xyjf=CreditPointsBox.Text;
			else
				jsnqkhzDetails.xyjf="0";

			try
			{
				// ViewState["sid"] is not updated after an Add, so the table is queried again.
				// Trace: the first save on a new user finds no row and Adds; a second save on the
				// same page finds the row and Updates instead of inserting again.
				if(ts.IsNull(this.ViewState["sid"],"").ToString()=="")
				{
					string tsid=(string)GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),CommandType.Text,"select userid from xk_ssdssqb_jsnqkhz where userid=@userid ",new SqlParameter("@userid",ts.IsNull(Session["ssdssqbuserid"],"").ToString()));

					if(ts.IsNull(tsid,"").ToString()=="")
						jsnqkhz.Add(jsnqkhzDetails);
					else
					{
						jsnqkhz.Update(jsnqkhzDetails);
					}
				}
				else
				{
					jsnqkhz.Update(jsnqkhzDetails);
				}


				// Reached only if the lookup and the Add or Update did not throw.
				if(Type=="Exit")
				{
					Session.Remove("ssdssqbuserid");
					Response.Redirect("../../index.aspx");
				}
			}
			catch(Exception x)
			{
				// A failed lookup or save shows an alert built from the exception message through
				// ts.StringToAlert, and the user stays on the page with the typed values.
				Response.Write("<script language=javascript>alert('"+"保存出错!"+ts.StringToAlert(x.Message)+"');</script>");
			}
		}

		private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{//退出
			// Leaves without saving anything typed since the last save.
			Session.Remove("ssdssqbuserid");
			Response.Redirect("../../index.aspx");
		}

		private void cmdSaveExi_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			SaveInfo("Exit");
		}
	}
}
