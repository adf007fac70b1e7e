/*
 * Adds or edits one staff record through InstructorLogic, together with its row in jsbh_dsbh. On
 * first load BindDrop fills the lookup drop-downs from their code tables. When a jsbh query-string
 * value is present, the record is loaded into the controls and the code box is locked.
 * cmdAdd_Click copies the controls into a PY_RKJSDetails and calls Add when no jsbh was passed,
 * Update otherwise. It then replaces the jsbh_dsbh row and returns to StaffEntryPage.aspx.
 * BindDrop must run before the SetDrpValue calls so that the stored codes have items to match.
 */
namespace Gmis.Scheduling
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using LogicLayer;
	using Belbedor.Common;
	using GmisData;

	public class rkjsedit : PageBase
	{
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.RequiredFieldValidator ReqName;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
		protected System.Web.UI.WebControls.ValidationSummary valSum;
		protected System.Web.UI.WebControls.TextBox staffCodeBox;
		protected System.Web.UI.WebControls.TextBox staffNameBox;
		protected System.Web.UI.WebControls.DropDownList drossyx;
		protected System.Web.UI.WebControls.TextBox bioBox;
		protected System.Web.UI.WebControls.DropDownList genderDrop;
		protected System.Web.UI.WebControls.DropDownList positionDrop;
		protected System.Web.UI.WebControls.DropDownList jobTitleDrop;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit birthDateEdit;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit graduationDateEdit;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit degreeDateEdit;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit titleDateEdit;
		protected System.Web.UI.WebControls.TextBox idNumberBox;
		protected System.Web.UI.WebControls.TextBox nativePlaceBox;
		protected System.Web.UI.WebControls.TextBox tutorCodeBox;
		protected System.Web.UI.WebControls.DropDownList fullTimeDrop;
		protected System.Web.UI.WebControls.TextBox mobileBox;
		protected System.Web.UI.WebControls.DropDownList politicalDrop;
		protected System.Web.UI.WebControls.DropDownList ethnicDrop;
		protected System.Web.UI.WebControls.DropDownList educationDrop;
		protected System.Web.UI.WebControls.DropDownList degreeDrop;
		protected System.Web.UI.WebControls.DropDownList graduateSchoolDrop;
		protected System.Web.UI.WebControls.TextBox workUnitBox;
		protected System.Web.UI.WebControls.TextBox workPhoneBox;
		protected System.Web.UI.WebControls.TextBox workFaxBox;
		protected System.Web.UI.WebControls.TextBox emailBox;
		protected System.Web.UI.WebControls.DropDownList degreeSchoolDrop;
		protected System.Web.UI.WebControls.TextBox majorBox;

		private InstructorLogic rkjs=new InstructorLogic();

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Only on first load; on postback the controls keep the user's edits for cmdAdd_Click
			// to read.
			if (!this.Page.IsPostBack)
			{
				BindDrop();
				// The same jsbh value selects edit mode here and chooses Update over Add on save.
				if(ts.IsNull(Request.QueryString["jsbh"],"").ToString()!="")
				{
					PageCtrl.EnterCtrl(this,ts.IsNull(Request.QueryString["Action"],"").ToString());

					
					PY_RKJSDetails details=this.rkjs.GetDetails(ts.IsNull(Request.QueryString["jsbh"],"").ToString());
					this.staffCodeBox.Text=details.JSBH;
					// The code is the key for Update and for the jsbh_dsbh row, so it is locked
					// while editing.
					this.staffCodeBox.Enabled=false;
					this.staffNameBox.Text=details.JSXM;
					PageCtrl.SetDrpValue(genderDrop,details.XBM);

					// A non-empty CSRQ is parsed and shown as yyyy-MM-dd, so '1975/3/8' becomes
					// '1975-03-08'. The other date edits are copied as stored.
					if(ts.IsNull(details.CSRQ,"").ToString()!="")
						this.birthDateEdit.Text=DateTime.Parse(details.CSRQ).ToString("yyyy-MM-dd");
					else
						this.birthDateEdit.Text=details.CSRQ;

					PageCtrl.SetDrpValue(drossyx,details.YXSH);
					PageCtrl.SetDrpValue(positionDrop,details.ZWBM);
					PageCtrl.SetDrpValue(jobTitleDrop,details.ZCBM);
					this.bioBox.Text=details.GRJJ;
					// The tutor code is not in PY_RKJSDetails. It is read from jsbh_dsbh using the
					// staff code set above.
					this.tutorCodeBox.Text=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select dsbh from jsbh_dsbh where jsbh='"+staffCodeBox.Text.Replace("'","''")+"'"),"").ToString();


					this.emailBox.Text=details.EMAIL;
					this.majorBox.Text=details.BYZY;
					PageCtrl.SetDrpValue(graduateSchoolDrop,details.ZWBM);
					this.graduationDateEdit.Text=details.BYRQ;
					PageCtrl.SetDrpValue(ethnicDrop,details.MZM);
					PageCtrl.SetDrpValue(politicalDrop,details.ZZMMM);
					PageCtrl.SetDrpValue(degreeDrop,details.XWBM);
					PageCtrl.SetDrpValue(educationDrop,details.XLBM);
					PageCtrl.SetDrpValue(graduateSchoolDrop,details.BYXX);
					
					this.nativePlaceBox.Text=details.jg;
					this.workUnitBox.Text=details.gzdw;
					PageCtrl.SetDrpValue(degreeSchoolDrop,details.sxwdw);
					this.degreeDateEdit.Text=details.sxwsj ;
					this.workPhoneBox.Text=details.gzdh;
					this.workFaxBox.Text=details.fgzdh;
					this.idNumberBox.Text=details.sfzh;
					this.mobileBox.Text=details.sjhm;
					this.titleDateEdit.Text=details.hzcsj;
					PageCtrl.SetDrpValue(fullTimeDrop,details.sfjzjs);
				}
			    
			}
		}

		private void BindDrop()
		{
			// The department list gets no placeholder item, so a new record starts on the first
			// xsbh in order.
			DataView sb = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,"select * from py_xs order by xsbh ").Tables[0].DefaultView; 
			this.drossyx.DataSource=sb;
			this.drossyx.DataTextField="xsmc";
			this.drossyx.DataValueField="xsbh";
			this.drossyx.DataBind();


			//岗位职务
			this.positionDrop.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,"select * from dm_gbzwmc");
			this.positionDrop.DataTextField="gbzw";
			this.positionDrop.DataValueField="gbzwm";
			this.positionDrop.DataBind();
			// The placeholder has an empty value, so SelectedValue is "" when nothing is chosen.
			this.positionDrop.Items.Insert(0, new ListItem("--请选择--", ""));


			//职业技术职务
			this.jobTitleDrop.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,"select * from dm_zyjszw"); 
			this.jobTitleDrop.DataTextField="zyjszw";
			this.jobTitleDrop.DataValueField="zyjszwm";
			this.jobTitleDrop.DataBind();
			this.jobTitleDrop.Items.Insert(0, new ListItem("--请选择--", ""));

			//政治面貌
			this.politicalDrop.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,"select * from dm_zzmm order by zzmmm").Tables[0].DefaultView;
			this.politicalDrop.DataTextField="zzmm";
			this.politicalDrop.DataValueField="zzmmm";
			this.politicalDrop.DataBind();
			this.politicalDrop.Items.Insert(0, new ListItem("--未选择--", ""));


			//民族
			this.ethnicDrop.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,"select * from dm_mz order by mzm").Tables[0].DefaultView;
			this.ethnicDrop.DataTextField="mz";
			this.ethnicDrop.DataValueField="mzm";
			// Unlike the neighbouring lists, ethnicDrop gets no placeholder, so its first mz row
			// is preselected for a new record.
			this.ethnicDrop.DataBind();
			

			//学历
			this.educationDrop.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,"select * from dm_whcd"); 
			this.educationDrop.DataTextField="whcd";
			this.educationDrop.DataValueField="whcdm"; 
			this.educationDrop.DataBind();
			this.educationDrop.Items.Insert(0, new ListItem("--未选择--", ""));

			//学位
			this.degreeDrop.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,"select * from dm_zgxw"); 
			this.degreeDrop.DataTextField="xw";
			this.degreeDrop.DataValueField="xwm"; 
			this.degreeDrop.DataBind();
			this.degreeDrop.Items.Insert(0, new ListItem("--未选择--", ""));

			//毕业院校
			this.graduateSchoolDrop.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,"select yxmc,yxdm from dm_gdyxdw order by yxdm"); 
			this.graduateSchoolDrop.DataTextField="yxmc";
			this.graduateSchoolDrop.DataValueField="yxdm";
			this.graduateSchoolDrop.DataBind();
			this.graduateSchoolDrop.Items.Insert(0, new ListItem("--未选择--", ""));
			//授学位单位
			this.degreeSchoolDrop.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,"select yxmc,yxdm from dm_gdyxdw order by yxdm");
			this.degreeSchoolDrop.DataTextField="yxmc";
			this.degreeSchoolDrop.DataValueField="yxdm";
			this.degreeSchoolDrop.DataBind();
			this.degreeSchoolDrop.Items.Insert(0, new ListItem("--未选择--", ""));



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
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion


		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			// Date fields are taken as the Text of their edits, while codes come from
			// SelectedValue, so an unchosen placeholder yields "".
			PY_RKJSDetails details=new PY_RKJSDetails();

			details.JSBH =this.staffCodeBox.Text;
			details.JSXM =this.staffNameBox.Text;
			details.XBM =this.genderDrop.SelectedValue;
			details.ZWBM =this.positionDrop.SelectedValue;
			details.ZCBM=this.jobTitleDrop.SelectedValue;
			details.GRJJ=this.bioBox.Text;
			details.YXSH=this.drossyx.SelectedValue;
			details.CSRQ=this.birthDateEdit.Text;
			details.EMAIL=this.emailBox.Text;
			details.BYZY=this.majorBox.Text;
			details.BYXX=this.graduateSchoolDrop.SelectedValue;
			details.BYRQ=this.graduationDateEdit.Text;
			details.MZM=this.ethnicDrop.SelectedValue;
			details.XLBM=this.educationDrop.SelectedValue;
			details.XWBM=this.degreeDrop.SelectedValue;
			details.ZZMMM=this.politicalDrop.SelectedValue;
			details.jg =this.nativePlaceBox.Text;
			details.gzdw =this.workUnitBox.Text;
			details.sxwdw =this.degreeSchoolDrop.SelectedValue;
			details.sxwsj =this.degreeDateEdit.Text;
			details.gzdh =this.workPhoneBox.Text;
			details.fgzdh =this.workFaxBox.Text;
			details.sfzh =this.idNumberBox.Text;
			details.sjhm=this.mobileBox.Text;
			details.hzcsj =this.titleDateEdit.Text;
			details.sfjzjs =this.fullTimeDrop.SelectedValue;

			try
			{
				// An empty or missing jsbh in the query string means a new record.
				if(ts.IsNull(Request.QueryString["jsbh"],"").ToString()=="")
					this.rkjs.Add(details); 
				else
					this.rkjs.Update(details);

				// The delete and insert run as one batch, so this staff code ends with a single
				// jsbh_dsbh row. A blank tutor code is stored as an empty dsbh.
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,"delete from jsbh_dsbh where jsbh='"+this.staffCodeBox.Text.Replace("'","''")+"'   insert into jsbh_dsbh values('"+this.staffCodeBox.Text.Replace("'","''")+"','"+this.tutorCodeBox.Text.Replace("'","''")+"')");

                Response.Redirect("StaffEntryPage.aspx");
			}
			catch(Exception ex)
			{
				// Errors from Add, Update or the jsbh_dsbh batch show the exception message in an
				// alert and keep the form on screen.
				Response.Write("<script language=javascript>alert('保存出错!"+ts.StringToAlert(ex.Message)+"');</script>");
			    return;
			}
			PageCtrl.ShowMessage(this,"保存成功!");
		}
	}
}
