/*
 * Edits one instructor record through an InstructorLogic instance. On the first request it fills
 * the department, position and title lists. When the query string carries jsbh, it also loads that
 * record into the form and locks the code box. Saving copies the form fields into a new
 * PY_RKJSDetails and then adds or updates it, depending on whether jsbh was in the query string.
 * On success it returns to rkjs.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Gmis;
using Belbedor.Common;
using LogicLayer;

namespace Gmis.Enrollment
{
	public class rkjsedit : PageBase
	{
        /// <summary>
        /// Created with each page instance: GetDetails fills the form, and Add or Update stores
        /// what was posted.
        /// </summary>
        private InstructorLogic rkjs = new InstructorLogic();

        protected System.Web.UI.WebControls.LinkButton cmdAdd;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.RequiredFieldValidator ReqName;
        protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
        protected System.Web.UI.WebControls.ValidationSummary valSum;
        protected System.Web.UI.WebControls.TextBox TeacherCodeBox;
        protected System.Web.UI.WebControls.TextBox TeacherNameBox;
        protected System.Web.UI.WebControls.TextBox BirthDateBox;
        protected System.Web.UI.WebControls.DropDownList drossyx;
        protected System.Web.UI.WebControls.TextBox BioBox;
        protected System.Web.UI.WebControls.DropDownList GenderDrop;
        protected System.Web.UI.WebControls.DropDownList PositionDrop;
        protected System.Web.UI.WebControls.DropDownList TitleDrop;
        protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator1;

		private void Page_Load(object sender, System.EventArgs e)
		{
            // Runs only on the first request. On a postback the controls keep the values the user
            // posted, and cmdAdd_Click reads those.
            if (!this.Page.IsPostBack)
            {
                // Must run before the record is loaded, so that the lists already hold their items
                // when SetDrpValue selects the stored codes.
                this.BindDrop();
                if (ts.IsNull(Request.QueryString["jsbh"],"").ToString()!="")
                {
                    PageCtrl.EnterCtrl(this,ts.IsNull(Request.QueryString["Action"],"").ToString());
                    PY_RKJSDetails d=this.rkjs.GetDetails(ts.IsNull(Request.QueryString["jsbh"], "").ToString());
                    this.TeacherCodeBox.Text=d.JSBH;
                    // In edit mode the code is the record key, and disabling the box keeps it from
                    // being changed. Add or Update is chosen from the query string, not from this
                    // box.
                    this.TeacherCodeBox.Enabled=false;
                    this.TeacherNameBox.Text=d.JSXM;
                    PageCtrl.SetDrpValue(this.GenderDrop,d.XBM);
                    // A non-empty stored value is reformatted to yyyy-MM-dd, which drops any time
                    // part. A value that DateTime.Parse cannot read throws here, because no try
                    // surrounds this line.
                    if (ts.IsNull(d.CSRQ,"").ToString()!="") 
                        this.BirthDateBox.Text=DateTime.Parse(d.CSRQ).ToString("yyyy-MM-dd");
                    else 
                        this.BirthDateBox.Text=d.CSRQ;
                    PageCtrl.SetDrpValue(this.drossyx,d.YXSH);
                    PageCtrl.SetDrpValue(this.PositionDrop,d.ZWBM);
                    PageCtrl.SetDrpValue(this.TitleDrop,d.ZCBM);
                    this.BioBox.Text=d.GRJJ;
                }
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
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

        private void BindDrop()
        {
            // Only rows whose xsbh equals '990' are loaded, and no blank entry is added, so the
            // first returned row is preselected.
            DataView dv = GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs where xsbh='990' order by xsbh ").Tables[0].DefaultView;
            this.drossyx.DataSource = dv;
            this.drossyx.DataTextField = "xsmc";
            this.drossyx.DataValueField = "xsbh";
            this.drossyx.DataBind();

            this.PositionDrop.DataSource = GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from dm_gbzwmc");
            this.PositionDrop.DataTextField = "gbzw";
            this.PositionDrop.DataValueField = "gbzwm";
            this.PositionDrop.DataBind();
            // Inserted after DataBind because binding replaces the item list. The placeholder's
            // empty value is what cmdAdd_Click saves when nothing is chosen.
            this.PositionDrop.Items.Insert(0, new ListItem("--请选择--", ""));
            this.TitleDrop.DataSource = GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from dm_zyjszw");
            this.TitleDrop.DataTextField = "zyjszw";
            this.TitleDrop.DataValueField = "zyjszwm";
            this.TitleDrop.DataBind();
            this.TitleDrop.Items.Insert(0, new ListItem("--请选择--", ""));


        }
        private void cmdAdd_Click(object sender, System.EventArgs e)
        {
            PY_RKJSDetails d=new PY_RKJSDetails();
            d.JSBH=this.TeacherCodeBox.Text;
            d.JSXM=this.TeacherNameBox.Text;
            d.XBM=this.GenderDrop.SelectedValue;
            d.ZWBM=this.PositionDrop.SelectedValue;
            d.ZCBM = this.TitleDrop.SelectedValue;
            d.GRJJ = this.BioBox.Text;
            d.YXSH=this.drossyx.SelectedValue;
            d.CSRQ=this.BirthDateBox.Text;
            try
            {
                // An empty or missing jsbh means a new record; otherwise the posted values
                // overwrite the existing one.
                if (ts.IsNull(Request.QueryString["jsbh"],"").ToString()=="")
                    this.rkjs.Add(d);
                else
                    this.rkjs.Update(d);
                Response.Redirect("rkjs.aspx");
            }
            catch (Exception ex) 
            {
                // On an exception the redirect is skipped, so the user stays on the form with the
                // entered values. The exception text, passed through ts.StringToAlert, is shown in
                // a browser alert.
                Response.Write("<script language=javascript>alert('保存出错!" + ts.StringToAlert(ex.Message) + "');</script>");
            }
        }
	
	}
}
