/*
 * Lists theses to send to one chosen outside review unit, optionally limited to a date range, and
 * passes the list to a print page. BindDrop fills the unit list once. GetDataTable calls the
 * stored procedure with the unit code and both dates. BindData pages the result using the
 * Session["page"] index that the other grids here also write. Linkbutton2_Click puts the table and
 * unit name in session and opens ThesisReviewRequestPrintPage.
 */
using System;
using System.Data;
using System.Web;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using LogicLayer;
using GmisData;
using Infragistics.WebUI.UltraWebGrid;

namespace Gmis.Graduation

{
	public class ThesisReviewRequestPage : PageBase
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.Label lblNum;
  
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.Label StatusLabel;
		protected System.Web.UI.WebControls.DropDownList DeptDropDown;
		protected System.Web.UI.WebControls.TextBox StartDateTextBox;
		protected System.Web.UI.WebControls.TextBox EndDateTextBox;
		protected System.Web.UI.WebControls.DropDownList SubmitUnitDropDown;
		protected System.Web.UI.WebControls.CheckBox DateRangeCheckBox;
		protected System.Web.UI.WebControls.LinkButton Linkbutton2;
		protected System.Web.UI.WebControls.DataGrid dgData;

		private void Page_Load(object sender, System.EventArgs e)
		{ if (!Page.IsPostBack)
				BindDrop();
		}

		/// <summary>
		/// Only units whose dwbz is '2' are listed, ordered by name. The empty-valued first item is
		/// inserted after binding, so the unit parameter stays empty until a unit is picked.
		/// </summary>
		private void BindDrop()
		{this.SubmitUnitDropDown.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select dwdm,dwmc from xk_wsdwjbxx where dwbz='2' order by dwmc");
		this.SubmitUnitDropDown.DataTextField="dwmc";
		this.SubmitUnitDropDown.DataValueField="dwdm";
		this.SubmitUnitDropDown.DataBind();
		this.SubmitUnitDropDown.Items.Insert(0,new ListItem("--请选择--",""));}
		private void BindData()
		{
			DataView myview = GetDataTable().DefaultView;
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString());
			// int.Parse throws if sPageSize is not a whole number.
			dgData.PageSize = int.Parse(sPageSize);
			dgData.DataSource = myview;
			// If the saved page index is past the end, DataBind throws and the retry binds the
			// last page.
			try
			{
			dgData.DataBind();
			}
			catch
			{
			 dgData.CurrentPageIndex=dgData.PageCount-1;
			  dgData.DataBind();
			}
			// Items holds only the rows rendered on the current page; 25 rows at 10 per page show
			// 5 on the third page.
			lblNum.Text="共:"+dgData.Items.Count+"篇";

			}

		private System.Data.DataTable GetDataTable()
		{
			SqlParameter[] myparams=new SqlParameter[3];

			myparams[0]=new SqlParameter("@wsdwdm",SqlDbType.NVarChar);
			myparams[0].Value=SubmitUnitDropDown.SelectedValue;
			myparams[1]=new SqlParameter("@qsrq",SqlDbType.NVarChar);
			myparams[2]=new SqlParameter("@jzrq",SqlDbType.NVarChar);
			// When the box is checked, both date parameters carry null instead of the box text, so
			// typed dates are ignored.
			if(DateRangeCheckBox.Checked )
			{myparams[1].Value=null;
			myparams[2].Value=null;}
			else
			{myparams[1].Value=StartDateTextBox.Text;
			myparams[2].Value=EndDateTextBox.Text;}
			DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_lwmswsqd_proc",myparams).Tables[0];
			return dt;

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
			this.DateRangeCheckBox.CheckedChanged += new System.EventHandler(this.selrq_CheckedChanged);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Linkbutton2.Click += new System.EventHandler(this.Linkbutton2_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{BindData();}
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// 执行服务器端处理 鼠标动作。
			if((e.Item.ItemIndex) >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}


		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// Disabling the date boxes mirrors GetDataTable ignoring them while the box is checked;
		/// the list is then queried again.
		/// </summary>
		private void selrq_CheckedChanged(object sender, System.EventArgs e)
		{if(DateRangeCheckBox.Checked)
		{this.StartDateTextBox.Enabled=false;
		this.EndDateTextBox.Enabled=false;}
			else
		{
			this.StartDateTextBox.Enabled=true;
			this.EndDateTextBox.Enabled=true;
 		}
             BindData();
		}

		/// <summary>
		/// If no unit is chosen, the text stored as the unit name is the placeholder item's text.
		/// </summary>
		private void Linkbutton2_Click(object sender, System.EventArgs e)
		{this.Session["bydbmsfdwpsqdprint"]=GetDataTable();
			this.Session["bydbmsfdwpsqd_wsdwdm"]=SubmitUnitDropDown.SelectedItem.Text;
		this.Page.RegisterStartupScript("1","<script language=javascript>window.open('ThesisReviewRequestPrintPage.aspx','','height=10;width=10;');</script>");

		}
	}
}
