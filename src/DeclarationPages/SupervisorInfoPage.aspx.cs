/*
 * Edits one supervisor record in a web form. On first load it fills the lookup drop-downs and
 * then, if an id query parameter is given, loads that record and copies its fields into the
 * controls; with no id, the ID and name boxes are made editable for a new entry. Saving reads
 * every control back into a details object and calls Update when the id parameter is present,
 * otherwise Add. A separate button uploads a photo named after the supervisor ID into the dsphoto
 * folder. The exit button returns to a checked returnUrl or to UrlBase.
 */
namespace Gmis.DeclarationPages
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Microsoft.Web.UI.WebControls;
	using Nsoft.Common;

	public class SupervisorInfoPage : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.TextBox SupervisorIdBox;
		protected System.Web.UI.WebControls.RequiredFieldValidator txtDSBHErr;
		protected System.Web.UI.WebControls.TextBox SupervisorNameBox;
		protected System.Web.UI.WebControls.RequiredFieldValidator txtDSXMErr;
		protected System.Web.UI.WebControls.Image imgPhoto;
		protected System.Web.UI.WebControls.LinkButton LinkButton1;
		protected System.Web.UI.WebControls.DropDownList txtYXSH;
		protected System.Web.UI.WebControls.DropDownList GenderList;
		protected System.Web.UI.WebControls.TextBox MobilePhoneBox;
		protected System.Web.UI.WebControls.TextBox IdCardBox;
		protected System.Web.UI.WebControls.DropDownList PositionList;
		protected System.Web.UI.WebControls.DropDownList TitleList;
		protected System.Web.UI.WebControls.TextBox StartWorkDateBox;
		protected System.Web.UI.WebControls.TextBox txtJG;
		protected System.Web.UI.WebControls.TextBox WorkPhoneBox;
		protected System.Web.UI.WebControls.TextBox HomePhoneBox;
		protected System.Web.UI.WebControls.TextBox txtEMAIL;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.DropDownList PoliticalStatusList;
		protected System.Web.UI.WebControls.DropDownList EthnicityList;
		protected System.Web.UI.WebControls.TextBox BirthDateBox;
		protected System.Web.UI.WebControls.DropDownList BirthPlaceList;
		protected System.Web.UI.WebControls.DropDownList BirthPlaceDetailList;
		protected System.Web.UI.WebControls.DropDownList EducationLevelList;
		protected System.Web.UI.WebControls.TextBox BachelorSchoolBox;
		protected System.Web.UI.WebControls.TextBox BachelorGraduationDateBox;
		protected System.Web.UI.WebControls.DropDownList MajorList;
		protected System.Web.UI.WebControls.DropDownList DegreeList;
		protected System.Web.UI.WebControls.TextBox MasterSchoolBox;
		protected System.Web.UI.WebControls.TextBox MasterGraduationDateBox;
		protected System.Web.UI.WebControls.DropDownList SupervisorTypeList;
		protected System.Web.UI.WebControls.TextBox DoctoralApprovalDateBox;
		protected System.Web.UI.WebControls.TextBox MasterApprovalDateBox;
		protected System.Web.UI.WebControls.TextBox DoctoralAuthorityDateBox;
		protected System.Web.UI.WebControls.TextBox MasterAuthorityDateBox;
		protected System.Web.UI.WebControls.TextBox QualificationBox;
		protected System.Web.UI.WebControls.CheckBox txtSFCY;
		protected System.Web.UI.WebControls.DropDownList txtSFYS;
		protected System.Web.UI.WebControls.TextBox RemarksBox;
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		protected System.Web.UI.WebControls.ImageButton cmdSaveExi;
		protected System.Web.UI.WebControls.ImageButton cmdExit;
		protected System.Web.UI.WebControls.ValidationSummary valSum;
		protected System.Web.UI.HtmlControls.HtmlInputFile file1;
		protected System.Web.UI.WebControls.DropDownList DisciplineList;
		protected HTMLEditor ContentEditor;
		/// <summary>
		/// One data-access object per request, shared by BindDrop for the lookup lists, Page_Load
		/// for reading the record, and SaveInfo for writing it.
		/// </summary>
		private LogicLayer.RecordDao _xkdsxx = new LogicLayer.RecordDao();

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// The Click and Load handlers are attached in InitializeComponent, so it must run here or
		/// Page_Load and the button handlers are never called.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		// <summary>
		//		设计器支持所需的方法 - 不要使用代码编辑器修改
		//		此方法的内容。
		// </summary>
		private void InitializeComponent()
		{    
			this.LinkButton1.Click += new System.EventHandler(this.LinkButton1_Click);
			this.Imagebutton1.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton1_Click);
			this.cmdSaveExi.Click += new System.Web.UI.ImageClickEventHandler(this.cmdSaveExi_Click);
			this.cmdExit.Click += new System.Web.UI.ImageClickEventHandler(this.cmdExit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Controls are filled only on the first request; on postbacks their posted values and
			// view state are kept, so SaveInfo reads what the user entered.
			if (Page.IsPostBack == false)
			{
				PageCtrl.EnterCtrl(this, ts.IsNull(Request.QueryString["Action"],"").ToString());
				// Lists must be bound before the record is loaded, because each selection loop
				// below only marks an item whose Value already exists in the list.
				BindDrop();
				// The presence of a non-empty id query parameter is what puts the page in edit
				// mode, here and again in SaveInfo.
				if (ts.IsNull(Request.QueryString["id"],"").ToString()!="")
				{
					LogicLayer.XK_DSXXDetails lgsd=_xkdsxx.GetDetailsk(ts.IsNull(Request.QueryString["id"],"").ToString());
					SupervisorIdBox.Text=lgsd.DSBH;
					// In edit mode the supervisor ID is locked, because it is also the key in the
					// redirect after Add and the photo file name.
					SupervisorIdBox.ReadOnly=true;
					SupervisorNameBox.Text=lgsd.DSXM;
					// Each loop below selects by value. If the stored code matches no item,
					// nothing is marked and the list shows its first item, which is the empty
					// placeholder where BindDrop inserted one.
					for (int i=0;i<txtYXSH.Items.Count;i++)
					{
						if (txtYXSH.Items[i].Value==lgsd.YXSH)
							txtYXSH.Items[i].Selected=true;
					}
					for (int i=0;i<GenderList.Items.Count;i++)
					{
						if (GenderList.Items[i].Value==lgsd.XBM)
							GenderList.Items[i].Selected=true;						
					}
					IdCardBox.Text=lgsd.SFZ;
					MobilePhoneBox.Text=lgsd.YDDH;
					for (int i=0;i<TitleList.Items.Count;i++)
					{
						if (TitleList.Items[i].Value==lgsd.JSZCM)
							TitleList.Items[i].Selected=true;
											
					}
					for (int i=0;i<PositionList.Items.Count;i++)
					{
						if (PositionList.Items[i].Value==lgsd.GZZWM)
							PositionList.Items[i].Selected=true;
											
					}
			
					txtJG.Text=lgsd.JG;
					for (int i=0;i<PoliticalStatusList.Items.Count;i++)
					{
						if (PoliticalStatusList.Items[i].Value==lgsd.ZZMMM)
							PoliticalStatusList.Items[i].Selected=true;
						
					}
					for (int i=0;i<EthnicityList.Items.Count;i++)
					{
						if (EthnicityList.Items[i].Value==lgsd.MZM)
							EthnicityList.Items[i].Selected=true;
						
					}
					BirthDateBox.Text=lgsd.CSRQ;
					for (int i=0;i<BirthPlaceList.Items.Count;i++)
					{
						if (BirthPlaceList.Items[i].Value==lgsd.CSZYM)
							BirthPlaceList.Items[i].Selected=true;
					}
					for (int i=0;i<BirthPlaceDetailList.Items.Count;i++)
					{
						if (BirthPlaceDetailList.Items[i].Value==lgsd.CSZYM1)
							BirthPlaceDetailList.Items[i].Selected=true;

					}					
					
					WorkPhoneBox.Text=lgsd.DWDH;
					HomePhoneBox.Text=lgsd.ZZDH;
					txtEMAIL.Text=lgsd.EMAIL;
					for (int i=0;i<EducationLevelList.Items.Count;i++)
					{
						if (EducationLevelList.Items[i].Value==lgsd.WHCDM)
							EducationLevelList.Items[i].Selected=true;
					}
					for (int i=0;i<DegreeList.Items.Count;i++)
					{
						if (DegreeList.Items[i].Value==lgsd.XWM)
							DegreeList.Items[i].Selected=true;
						
					}
					MasterSchoolBox.Text=lgsd.HXWYX;
					MasterGraduationDateBox.Text=lgsd.HXWSJ;
					BachelorSchoolBox.Text=lgsd.HXLYX;
					BachelorGraduationDateBox.Text=lgsd.HXLSJ;
					for (int i=0;i<MajorList.Items.Count;i++)
					{
						if (MajorList.Items[i].Value==lgsd.SXZY)
							MajorList.Items[i].Selected=true;
						
					}
					StartWorkDateBox.Text=lgsd.SGZNY;
					for (int i=0;i<SupervisorTypeList.Items.Count;i++)
					{
						if (SupervisorTypeList.Items[i].Value==lgsd.DSLBM)
							SupervisorTypeList.Items[i].Selected=true;
						
					}
					MasterApprovalDateBox.Text=lgsd.PZSDNY;
					DoctoralApprovalDateBox.Text=lgsd.PZBDNY;
					DoctoralAuthorityDateBox.Text=lgsd.ZDSSQSNY;
					MasterAuthorityDateBox.Text=lgsd.ZDBSQSNY;
					QualificationBox.Text=lgsd.ZGXX;					
					for (int i=0;i<txtSFYS.Items.Count;i++)
					{
						if (txtSFYS.Items[i].Value==lgsd.SFYS)
							txtSFYS.Items[i].Selected=true;
					}
					// Only the exact string "1" checks the box; any other value, including null,
					// leaves it unchecked. SaveInfo writes the same "1"/"0" pair back.
					if (lgsd.SFCY=="1")
						txtSFCY.Checked=true;
					else
						txtSFCY.Checked=false;
					for (int i=0;i<DisciplineList.Items.Count;i++)
					{
			
						if (DisciplineList.Items[i].Value==lgsd.YJXKDM)
						{
							DisciplineList.Items[i].Selected=true;
						}
					}
					RemarksBox.Text=lgsd.BZ;
					ContentEditor.Text=lgsd.dsjl;
					// The photo is looked up by convention as dsphoto/{ID}.jpg next to this
					// folder; if no such file exists, the image keeps its markup default.
					if (System.IO.File.Exists(Server.MapPath("../dsphoto/" + lgsd.DSBH + ".jpg"))==true)					
						imgPhoto.ImageUrl="../dsphoto/" + lgsd.DSBH + ".jpg";
				}
				else
				{
					// For a new record the CSS class is cleared as well as ReadOnly, so the ID and
					// name boxes look and behave as editable.
					SupervisorIdBox.CssClass="";
					SupervisorIdBox.ReadOnly=false;
					SupervisorNameBox.CssClass="";
					SupervisorNameBox.ReadOnly=false;
				}
			}
			
		}
		private void BindDrop()
		{
			// Every list is bound from the first table of a DataSet through its DefaultView, using
			// text column "lb" and value column "lbm" unless noted otherwise.
			DataView mydv;
			mydv=_xkdsxx.GetXbList().Tables[0].DefaultView;
			GenderList.DataSource=mydv;
			GenderList.DataTextField="lb";
			GenderList.DataValueField="lbm";
			GenderList.DataBind();
			
			mydv=_xkdsxx.GetSzyList().Tables[0].DefaultView;
			txtYXSH.DataSource=mydv;
			txtYXSH.DataTextField="lb";
			txtYXSH.DataValueField="lbm";
			txtYXSH.DataBind();
			// The inserted item has an empty value, so leaving it selected saves an empty string
			// for that field.
			txtYXSH.Items.Insert(0,new ListItem("--请选择--",""));

			mydv=_xkdsxx.GetZcList().Tables[0].DefaultView;
			TitleList.DataSource=mydv;
			TitleList.DataTextField="lb";
			TitleList.DataValueField="lbm";
			TitleList.DataBind();
			TitleList.Items.Insert(0,new ListItem("--请选择--",""));

			mydv=_xkdsxx.GetZwList().Tables[0].DefaultView;
			PositionList.DataSource=mydv;
			PositionList.DataTextField="lb";
			PositionList.DataValueField="lbm";
			PositionList.DataBind();
			PositionList.Items.Insert(0,new ListItem("--请选择--",""));

			// Ethnicity, political status, gender and the yes/no list get no placeholder, so with
			// no matching value they default to their first data row.
			mydv=_xkdsxx.GetMzList().Tables[0].DefaultView;
			EthnicityList.DataSource=mydv;
			EthnicityList.DataTextField="lb";
			EthnicityList.DataValueField="lbm";
			EthnicityList.DataBind();

			mydv=_xkdsxx.GetZzmmList().Tables[0].DefaultView;
			PoliticalStatusList.DataSource=mydv;
			PoliticalStatusList.DataTextField="lb";
			PoliticalStatusList.DataValueField="lbm";
			PoliticalStatusList.DataBind();

			mydv=_xkdsxx.GetCszyList().Tables[0].DefaultView;
			BirthPlaceList.DataSource=mydv;
			BirthPlaceList.DataTextField="lb";
			BirthPlaceList.DataValueField="lbm";
			BirthPlaceList.DataBind();
			BirthPlaceList.Items.Insert(0,new ListItem("--请选择--",""));

			// Both birthplace lists come from the same lookup, so they offer identical options;
			// the lookup is queried a second time rather than reused.
			mydv=_xkdsxx.GetCszyList().Tables[0].DefaultView;
			BirthPlaceDetailList.DataSource=mydv;
			BirthPlaceDetailList.DataTextField="lb";
			BirthPlaceDetailList.DataValueField="lbm";
			BirthPlaceDetailList.DataBind();
			BirthPlaceDetailList.Items.Insert(0,new ListItem("--请选择--",""));

			mydv=_xkdsxx.GetXlList().Tables[0].DefaultView;
			EducationLevelList.DataSource=mydv;
			EducationLevelList.DataTextField="lb";
			EducationLevelList.DataValueField="lbm";
			EducationLevelList.DataBind();
			EducationLevelList.Items.Insert(0,new ListItem("--请选择--",""));
			
			mydv=_xkdsxx.GetXwList().Tables[0].DefaultView;
			DegreeList.DataSource=mydv;
			DegreeList.DataTextField="lb";
			DegreeList.DataValueField="lbm";
			DegreeList.DataBind();
			DegreeList.Items.Insert(0,new ListItem("--请选择--",""));
			
			mydv=_xkdsxx.GetzyList().Tables[0].DefaultView;
			MajorList.DataSource=mydv;
			// The major list uses the name column for both text and value, so the stored value is
			// the name itself, not a code.
			MajorList.DataTextField="jwzymc";
			MajorList.DataValueField="jwzymc";
			MajorList.DataBind();
			MajorList.Items.Insert(0,new ListItem("--请选择--",""));

			mydv=_xkdsxx.GetDslbList().Tables[0].DefaultView;
			SupervisorTypeList.DataSource=mydv;
			SupervisorTypeList.DataTextField="dslb";
			SupervisorTypeList.DataValueField="dslbm";
			SupervisorTypeList.DataBind();
			SupervisorTypeList.Items.Insert(0,new ListItem("--请选择--",""));

			mydv=_xkdsxx.GetYesOrNoList().Tables[0].DefaultView;
			txtSFYS.DataSource=mydv;
			txtSFYS.DataTextField="lb";
			txtSFYS.DataValueField="lbm";
			txtSFYS.DataBind();

			
			// Each item shows code and name joined by a space, but its value is the code alone.
			// For example, a row with xkdm "0101" and xkmc "X" displays "0101 X" and saves "0101".
			DisciplineList.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select xkdm+' '+xkmc as xkmc,xkdm from xk_yjxk order by xkdm").Tables[0].DefaultView;
			DisciplineList.DataTextField="xkmc";
			DisciplineList.DataValueField="xkdm";
			DisciplineList.DataBind();
			DisciplineList.Items.Insert(0,new ListItem("--请选择--",""));

		}
		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// An empty action means save and stay; "exit" means save and return to returnUrl.
			SaveInfo("");
		}

		private void cmdSaveExi_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			SaveInfo("exit");
		}
		/// <summary>
		/// Builds a complete details object from the controls on every save, so any field not set
		/// here is sent as the object's default value.
		/// </summary>
		private void SaveInfo(string action)
		{
			LogicLayer.XK_DSXXDetails lgsd=new LogicLayer.XK_DSXXDetails();

			lgsd.DSBH=SupervisorIdBox.Text;
			lgsd.DSXM=SupervisorNameBox.Text;
			lgsd.YXSH=	txtYXSH.SelectedValue;
			lgsd.XBM=GenderList.SelectedValue;
			lgsd.SFZ=IdCardBox.Text;
			lgsd.YDDH=MobilePhoneBox.Text;
			lgsd.JSZCM=TitleList.SelectedValue;
			lgsd.GZZWM=PositionList.SelectedValue;
			// GBM, SFZG, XKDTR and HJQK have no controls on this form and are always saved as "0",
			// both on Add and on Update.
			lgsd.GBM="0";
			lgsd.JG=txtJG.Text;
			lgsd.ZZMMM=PoliticalStatusList.SelectedValue;
			lgsd.MZM=EthnicityList.SelectedValue;
			lgsd.CSRQ=BirthDateBox.Text;
			lgsd.CSZYM=BirthPlaceList.SelectedValue;
			lgsd.CSZYM1=BirthPlaceDetailList.SelectedValue;
			lgsd.DWDH=WorkPhoneBox.Text;
			lgsd.ZZDH=HomePhoneBox.Text;
			lgsd.EMAIL=txtEMAIL.Text;
			lgsd.WHCDM=EducationLevelList.SelectedValue;
			lgsd.XWM=DegreeList.SelectedValue;
			lgsd.HXWYX=MasterSchoolBox.Text;
			lgsd.HXWSJ=MasterGraduationDateBox.Text;
			lgsd.HXLYX=BachelorSchoolBox.Text;
			lgsd.HXLSJ=BachelorGraduationDateBox.Text;
			lgsd.SXZY=MajorList.SelectedValue;
			lgsd.SGZNY=StartWorkDateBox.Text;
			lgsd.DSLBM=SupervisorTypeList.SelectedValue;
			lgsd.PZSDNY=MasterApprovalDateBox.Text;
			lgsd.PZBDNY=DoctoralApprovalDateBox.Text;
			lgsd.ZDSSQSNY=DoctoralAuthorityDateBox.Text;
			lgsd.ZDBSQSNY=MasterAuthorityDateBox.Text;
			lgsd.ZGXX=QualificationBox.Text;
			lgsd.SFZG="0";
			lgsd.SFYS=txtSFYS.SelectedValue;
			if (txtSFCY.Checked)
				lgsd.SFCY="1";
			else
				lgsd.SFCY="0";
			lgsd.XKDTR="0";
			lgsd.YJXKDM=DisciplineList.SelectedValue;
			lgsd.HJQK="0";
			lgsd.BZ=RemarksBox.Text;
			lgsd.dsjl=ContentEditor.Text;			
			try
			{
				// Add or Update is chosen from the query string, not from the ID box, so a page
				// opened without id always inserts.
				if (ts.IsNull(Request.QueryString["id"],"").ToString()!="")
				{
					_xkdsxx.Update(lgsd);
					if (action=="exit")
						Response.Redirect(UrlBase + "/" + ts.IsNull(Request.QueryString["returnUrl"],"").ToString().TrimStart('/','\\'),true);
				}
				else
				{
					_xkdsxx.Add(lgsd);
					if (action=="exit")
						Response.Redirect(UrlBase + "/" + ts.IsNull(Request.QueryString["returnUrl"],"").ToString().TrimStart('/','\\'),true);
					else
						Response.Redirect("SupervisorInfoPage.aspx?id=" + SupervisorIdBox.Text);
				}
			}
			catch(Exception ex)
			{
				// Any exception from building or saving the record is shown as a browser alert.
				// The message goes through ts.StringToAlert before being placed inside the script
				// string.
				Response.Write("<script language=javascript>alert('保存出错!" + ts.StringToAlert(ex.Message)+ "');</script>");
			}
		}

		private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// With no returnUrl the user goes to UrlBase. Otherwise the value is used only if it
			// is a well-formed relative URI that does not start with "//", "/\" or "\". For
			// example, "list.aspx?p=2" is followed, while "//host/x" falls back to UrlBase.
			if (Request.QueryString["returnUrl"]==null)
				Response.Redirect(UrlBase,true);
			else
			{
				string returnUrl=ts.IsNull(Request.QueryString["returnUrl"],"").ToString();
				if (Uri.IsWellFormedUriString(returnUrl,UriKind.Relative) && !returnUrl.StartsWith("//") && !returnUrl.StartsWith("/\\") && !returnUrl.StartsWith("\\"))
					Response.Redirect(returnUrl,true);
				else
					Response.Redirect(UrlBase,true);
			}
		}

		/// <summary>
		/// Uploads the posted file as the supervisor's photo immediately. This is independent of
		/// saving the record, so it works before a new record is added.
		/// </summary>
		private void LinkButton1_Click(object sender, System.EventArgs e)
		{
			// The ID is required because it becomes the photo's file name.
			if (SupervisorIdBox.Text.Trim()=="")
				PageCtrl.ShowMessage(this,"必须先输入导师编号!");
			else
			{
				try
				{
					// The folder path is normalised to end in exactly one separator, so the prefix
					// check below compares against a full directory boundary and not a partial
					// folder name.
					string photoDir = System.IO.Path.GetFullPath(Server.MapPath("../dsphoto/")).TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
					string photoPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(photoDir, SupervisorIdBox.Text.Trim() + ".jpg"));
					// Rejects IDs whose combined path resolves outside the photo folder. For
					// example, "..\x" resolves to a sibling path that does not start with
					// photoDir, so nothing is written.
					if (!photoPath.StartsWith(photoDir, StringComparison.OrdinalIgnoreCase))
					{
						PageCtrl.ShowMessage(this,"上传失败!请注意上传文件类型!");
						return;
					}
					// Writes to {ID}.jpg whatever the uploaded content is; an existing photo with
					// the same name is replaced.
					this.file1.PostedFile.SaveAs(photoPath);
					imgPhoto.ImageUrl="../dsphoto/" + SupervisorIdBox.Text + ".jpg";
				}
				catch
				{
					// Any failure, such as no file being posted or a write error, ends here with
					// the same upload-failed message and leaves the image unchanged.
					PageCtrl.ShowMessage(this,"上传失败!请注意上传文件类型!");
				}

			}
		}

	}

}
