/*
 * Loads and saves an applicant's basic-information record through BasicInfoService, using
 * dependent dropdown lists for the discipline levels. On the first request it does four things in
 * order. It turns away users whose dslbm code is in a fixed set, resolves whose record to show
 * into ViewState["sid"], fills the lookup lists from code tables, and then copies the stored
 * record into the controls. The two save buttons share SaveInfo, which adds or updates the record
 * and then redirects. Session["ssdssqbuserid"] carries the user id between pages. It is cleared at
 * the end of the first load and on exit.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using LogicLayer;
using Infragistics.WebUI.WebDataInput;
using GmisData;




namespace Gmis.ProjectApplication.SummaryPrint
{
	public class SupervisorApplicationPage : PageBase
	{
		protected System.Web.UI.WebControls.ImageButton cmdSaveExi;
		protected System.Web.UI.WebControls.ImageButton cmdExit;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		protected System.Web.UI.WebControls.TextBox UserCodeBox;
		protected System.Web.UI.WebControls.TextBox txtXM;
		protected System.Web.UI.WebControls.DropDownList GenderList;
		protected System.Web.UI.WebControls.TextBox IdNumberBox;
		protected System.Web.UI.WebControls.TextBox txtJG;
		protected System.Web.UI.WebControls.TextBox WorkPhoneBox;
		protected System.Web.UI.WebControls.TextBox HomePhoneBox;
		protected System.Web.UI.WebControls.TextBox WorkUnitBox;
		protected System.Web.UI.WebControls.TextBox EducationBox;
		protected System.Web.UI.WebControls.TextBox txtEMAIL;
		protected System.Web.UI.WebControls.TextBox ResearchDirectionBox;
		protected ssdssqbTab SsdssqbTab1;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit ApplicationDateBox;
		protected System.Web.UI.WebControls.DropDownList EthnicityList;
		protected System.Web.UI.WebControls.DropDownList PoliticalStatusList;
		protected System.Web.UI.WebControls.DropDownList DegreeList;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.DropDownList FirstLevelDisciplineList;
		protected System.Web.UI.WebControls.DropDownList SecondLevelDisciplineList;
		protected System.Web.UI.WebControls.DropDownList CollegeList;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit PositionStartDateBox;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit AwardDateBox;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit BirthDateBox;
		protected System.Web.UI.WebControls.DropDownList TechnicalTitleList;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator5;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator9;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator10;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator12;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator13;
		protected System.Web.UI.WebControls.DropDownList ApplicationDisciplineList;
		protected System.Web.UI.WebControls.DropDownList CurrentPostList;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator11;
		/// <summary>
		/// One service instance per page object. Page_Load uses it for GetDetails and SaveInfo uses
		/// it for Add and Update.
		/// </summary>
		private BasicInfoService jbxx = new BasicInfoService(); 
        private static string sid;
        protected System.Web.UI.WebControls.TextBox SpecialtyBox;
        /// <summary>
        /// Filled from the loaded record in Page_Load. SaveInfo sets jbindetail.status itself
        /// rather than reading this field.
        /// </summary>
        private static string status;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
            this.SsdssqbTab1.SetHotTab(1);

			if (!this.Page.IsPostBack)
			{
                ////=============开始判断是否为硕导=============
                DataTable dt;
                // Finds the dslbm of the logged-in user by mapping Session["Gmis_LoginUserId"]
                // through jsbh_dsbh to a dsbh. That session value must be set for this line.
                dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select dslbm from xk_dsxx where dsbh=(select dsbh from jsbh_dsbh  where jsbh='" + Session["Gmis_LoginUserId"].ToString().Replace("'", "''") + "')").Tables[0];
                // With no rows the check passes. When the code is 1, 2, 3, 4 or 9, an alert and a
                // history.back script are written, and the return skips all binding and loading
                // below.
                if (dt.Rows.Count > 0)
                    if (dt.Rows[0]["dslbm"].ToString() == "2" || dt.Rows[0]["dslbm"].ToString() == "1"
                        || dt.Rows[0]["dslbm"].ToString() == "3" || dt.Rows[0]["dslbm"].ToString() == "4" || dt.Rows[0]["dslbm"].ToString() == "9")
                    {
                        Response.Write("<script language=javascript>alert('您已经是硕导!');</script>");
                        Response.Write("<script language=javascript>history.back();</script>");
                        return;
                    }
                ////=============结束判断=============

                PageCtrl.EnterCtrl(this, ts.IsNull(Request.QueryString["Action"], "").ToString());
                DropBind();
                
                 // The record to show is chosen in this order: the id query value, then
                 // Session["ssdssqbuserid"], then the login id. It is kept in ViewState so that
                 // SaveInfo still has it on post-back after the session key is removed at the end
                 // of this load.
                 if( ts.IsNull(Request.QueryString["id"],"").ToString()==""){
                     if (ts.IsNull(Session["ssdssqbuserid"], "").ToString() == "")
                         this.ViewState["sid"] = ts.IsNull(Session["Gmis_LoginUserId"], "").ToString();
                     else
                         this.ViewState["sid"] = ts.IsNull(Session["ssdssqbuserid"], "").ToString();
                 }
                 else
                     this.ViewState["sid"] = ts.IsNull(Request.QueryString["id"], "").ToString();

                 // ExecuteScalar gives no value when py_rkjs has no matching jsbh, and that
                 // becomes "". The box is disabled so the loaded value cannot be edited.
                 this.txtXM.Text = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select jsxm from py_rkjs where jsbh='" + ((string)ViewState["sid"]).Replace("'", "''") + "'"), "").ToString();
                 this.txtXM.Enabled = false;
                 // An empty sid skips loading the record, and only the application date is set, to
                 // today.
                 if ((string)ViewState["sid"] != "")
                 {
                     LogicLayer.BasicInfoDetails jbindetail = jbxx.GetDetails((string)ViewState["sid"]);
                     // UserCodeBox carries sid into the form, and SaveInfo uses it as userid when
                     // it updates.
                     UserCodeBox.Text = (string)ViewState["sid"];
                     PageCtrl.SetDrpValue(this.CollegeList, jbindetail.dw);
                     int i = 0;
                     this.FirstLevelDisciplineList.ClearSelection();
                     // Assigning Items.Count to i stops the loop at the first match. For example,
                     // with 5 items and a match at index 2, i becomes 5, the increment makes it 6,
                     // and the loop ends. ClearSelection beforehand prevents two items being
                     // selected at once.
                     for (i = 0; i < this.FirstLevelDisciplineList.Items.Count; i++)
                     {
                         if (this.FirstLevelDisciplineList.Items[i].Value == jbindetail.yjxk)
                         {
                             FirstLevelDisciplineList.Items[i].Selected = true;
                             i = FirstLevelDisciplineList.Items.Count;
                         }
                     }
                     // The second-level list is rebound only after the first-level selection is
                     // restored, because BindEjxk filters on that selection. Otherwise the stored
                     // ejxk would not be among its items. BindSqxkzy depends on the first level in
                     // the same way.
                     this.BindEjxk();
                     this.SecondLevelDisciplineList.ClearSelection();
                     for (i = 0; i < this.SecondLevelDisciplineList.Items.Count; i++)
                     {
                         if (this.SecondLevelDisciplineList.Items[i].Value == jbindetail.ejxk)
                         {
                             SecondLevelDisciplineList.Items[i].Selected = true;
                             i = SecondLevelDisciplineList.Items.Count;
                         }
                     }
                     this.BindSqxkzy();
                     this.ApplicationDisciplineList.ClearSelection();
                     // Unlike the loops above, this one keeps scanning, so if several items match,
                     // the last one wins.
                     for (i = 0; i < this.ApplicationDisciplineList.Items.Count; i++)
                     {
                         if (this.ApplicationDisciplineList.Items[i].Value == jbindetail.sqxkzydm)
                             this.ApplicationDisciplineList.SelectedIndex = i;
                     }
                     // Requires at least two items. Any xbm that differs from item 0's value,
                     // including "", selects item 1.
                     if (this.GenderList.Items[0].Value == jbindetail.xbm)
                         this.GenderList.Items[0].Selected = true;
                     else
                         this.GenderList.Items[1].Selected = true;
                     IdNumberBox.Text = jbindetail.sfsh;
                     // A csrq that cannot be parsed leaves the box unchanged because the exception
                     // is swallowed. A valid one is shown as yyyy-MM-dd.
                     try
                     {
                         this.BirthDateBox.Text = DateTime.Parse(jbindetail.csrq).ToString("yyyy-MM-dd");
                     }
                     catch { }

                     for (i = 0; i < EthnicityList.Items.Count; i++)
                     {
                         if (this.EthnicityList.Items[i].Value == jbindetail.mzm)
                             EthnicityList.SelectedIndex = i;
                     }
                     for (i = 0; i < PoliticalStatusList.Items.Count; i++)
                     {
                         if (this.PoliticalStatusList.Items[i].Value == jbindetail.zzmmm)
                             PoliticalStatusList.SelectedIndex = i;
                     }
                     txtJG.Text = jbindetail.jg;
                     WorkPhoneBox.Text = jbindetail.dwdh;
                     HomePhoneBox.Text = jbindetail.zzdh;
                     status = jbindetail.status;
                     PageCtrl.SetDrpValue(this.TechnicalTitleList,jbindetail.zyjszw);

                     // dzsj and hdsj are copied as raw text, not parsed as csrq and sqrq are.
                     this.PositionStartDateBox.Text = jbindetail.dzsj;
                     for (i = 0; i < CurrentPostList.Items.Count; i++)
                     {
                         if (CurrentPostList.Items[i].Value == jbindetail.xzzw)
                             CurrentPostList.SelectedIndex = i;
                     }
                     for (i = 0; i < DegreeList.Items.Count; i++)
                     {
                         if (DegreeList.Items[i].Value == jbindetail.zgxw)
                             DegreeList.SelectedIndex = i;
                     }
                     this.AwardDateBox.Text = jbindetail.hdsj;
                     this.WorkUnitBox.Text = jbindetail.sydw;
                     this.EducationBox.Text = jbindetail.zhxl;
                     this.txtEMAIL.Text = jbindetail.email;
                     this.ResearchDirectionBox.Text = jbindetail.zyyjfx;
                     this.SpecialtyBox.Text = jbindetail.field1;
                     try
                     {
                         this.ApplicationDateBox.Text = DateTime.Parse(jbindetail.sqrq).ToString("yyyy-MM-dd");
                     }
                     catch { }
                 }
                 else
                    this.ApplicationDateBox.Text = DateTime.Now.ToString("yyyy-MM-dd");
                 // Removing the key means it only affects this first load. Later post-backs rely
                 // on ViewState["sid"].
                 this.Session.Remove("ssdssqbuserid");
			}
        }

        /// <summary>
        /// Must run before the record is applied in Page_Load, because the selection loops search
        /// these items. College, Degree, CurrentPost and TechnicalTitle get a "" placeholder at
        /// index 0. Ethnicity, PoliticalStatus and FirstLevel get none, so their first real item is
        /// the default.
        /// </summary>
        private void DropBind()
        {
            this.CollegeList.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, 
                "select * from py_xs").Tables[0].DefaultView;
            this.CollegeList.DataTextField = "xsmc";
            this.CollegeList.DataValueField = "xsbh";
            this.CollegeList.DataBind();
            this.CollegeList.Items.Insert(0, new ListItem("--请选择--", ""));

            this.EthnicityList.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from dm_mz").Tables[0].DefaultView;
            this.EthnicityList.DataTextField = "MZ";
            this.EthnicityList.DataValueField = "MZM";
            this.EthnicityList.DataBind();

            this.PoliticalStatusList.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from dm_zzmm").Tables[0].DefaultView;
            this.PoliticalStatusList.DataTextField = "ZZMM";
            this.PoliticalStatusList.DataValueField = "ZZMMM";
            this.PoliticalStatusList.DataBind();

            this.DegreeList.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from dm_zgxw").Tables[0].DefaultView;
            this.DegreeList.DataTextField = "XW";
            this.DegreeList.DataValueField = "XWM";
            this.DegreeList.DataBind();
            this.DegreeList.Items.Insert(0, new ListItem("--请选择--", ""));

            // The whole DataSet is bound here rather than Tables[0]. With no DataMember set, the
            // list binds to the DataSet's first table.
            this.CurrentPostList.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select gbzwm,gbzw from dm_gbzwmc");
            this.CurrentPostList.DataTextField = "gbzw";
            this.CurrentPostList.DataValueField = "gbzwm";
            this.CurrentPostList.DataBind();
            this.CurrentPostList.Items.Insert(0, new ListItem("--请选择--", ""));

            this.TechnicalTitleList.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from DM_ZYJSZW").Tables[0].DefaultView;
            this.TechnicalTitleList.DataTextField = "zyjszw";
            this.TechnicalTitleList.DataValueField = "zyjszwm";
            this.TechnicalTitleList.DataBind();
            this.TechnicalTitleList.Items.Insert(0, new ListItem("--请选择--", ""));

            this.FirstLevelDisciplineList.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from xk_yjxk").Tables[0].DefaultView;
            this.FirstLevelDisciplineList.DataTextField = "xkmc";
            this.FirstLevelDisciplineList.DataValueField = "xkdm";
            this.FirstLevelDisciplineList.DataBind();
            // FirstLevel has no placeholder, so a DropDownList selects its first item by default,
            // and the two dependent lists start filtered by that item's code. An empty table
            // leaves SelectedValue as "".
            this.BindEjxk();
            this.BindSqxkzy();
        }
        private void BindSqxkzy()
        {
            // Matches on the first four characters of jwzydm. For example, a first-level code
            // "0101" selects a jwzydm such as "010102". There is no placeholder, so the first
            // matching item starts selected.
            this.ApplicationDisciplineList.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,
                "select mc,zydm from py_zy where left(jwzydm,4)='" + this.FirstLevelDisciplineList.SelectedValue.Replace("'", "''") + "'");
            this.ApplicationDisciplineList.DataTextField = "mc";
            this.ApplicationDisciplineList.DataValueField = "zydm";
            this.ApplicationDisciplineList.DataBind();
        }

        /// <summary>
        /// Rows are matched by exact yjxkdm. The placeholder is inserted after binding, so index 0
        /// always holds "" even when nothing matches.
        /// </summary>
        private void BindEjxk()
        {
            string strSql;
            strSql = "select * from xk_xwzydm ";
            strSql = strSql + " where yjxkdm='" + this.FirstLevelDisciplineList.SelectedValue.Replace("'", "''") + "'";
            this.SecondLevelDisciplineList.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSql).Tables[0].DefaultView;
            this.SecondLevelDisciplineList.DataTextField = "jwzymc";
            this.SecondLevelDisciplineList.DataValueField = "jwzydm";
            this.SecondLevelDisciplineList.DataBind();            
            this.SecondLevelDisciplineList.Items.Insert(0, new ListItem("--请选择--", ""));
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
            this.FirstLevelDisciplineList.SelectedIndexChanged += new System.EventHandler(this.drpyjxk_SelectedIndexChanged);
            this.ApplicationDisciplineList.SelectedIndexChanged += new System.EventHandler(this.drpsqxkzy_SelectedIndexChanged);
            this.Imagebutton1.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton1_Click);
			this.cmdSaveExi.Click += new System.Web.UI.ImageClickEventHandler(this.cmdSaveExi_Click);
			this.cmdExit.Click += new System.Web.UI.ImageClickEventHandler(this.cmdExit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Saves and then continues to PersonalSummaryPage, because the Type passed is not "Exit".
		/// </summary>
		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			SaveInfo("");
        }

		/// <summary>
		/// Builds a new BasicInfoDetails from the current value of every control, with no reload of
		/// the stored record. So blank controls overwrite the stored values on update.
		/// </summary>
		private void SaveInfo(string Type)
		{
			LogicLayer.BasicInfoDetails jbindetail = new BasicInfoDetails(); 
			jbindetail.xm=this.txtXM.Text;
			jbindetail.dw=this.CollegeList.SelectedValue;
			jbindetail.yjxk=this.FirstLevelDisciplineList.SelectedValue;
			jbindetail.ejxk=this.SecondLevelDisciplineList.SelectedValue;
			jbindetail.sqxkzydm=this.ApplicationDisciplineList.SelectedValue;
			// SelectedItem is null when the application list has no items, so the name falls back
			// to "".
			jbindetail.sqxkzymc=this.ApplicationDisciplineList.SelectedItem==null?"":this.ApplicationDisciplineList.SelectedItem.Text;
			jbindetail.xbm=this.GenderList.SelectedValue;
			jbindetail.sfsh=this.IdNumberBox.Text;
			jbindetail.csrq=this.BirthDateBox.Text;
			jbindetail.mzm=this.EthnicityList.SelectedValue;
			jbindetail.zzmmm=this.PoliticalStatusList.SelectedValue;
			jbindetail.jg=this.txtJG.Text;
			jbindetail.dwdh=this.WorkPhoneBox.Text;
			jbindetail.zzdh=this.HomePhoneBox.Text;
			jbindetail.zyjszw=this.TechnicalTitleList.SelectedValue;

			jbindetail.dzsj=this.PositionStartDateBox.Text;
			jbindetail.xzzw=this.CurrentPostList.SelectedValue;
			jbindetail.zgxw=this.DegreeList.SelectedValue;
			jbindetail.hdsj=this.AwardDateBox.Text;

			jbindetail.sydw=this.WorkUnitBox.Text;
			jbindetail.zhxl=this.EducationBox.Text;
			jbindetail.email=this.txtEMAIL.Text;
			jbindetail.zyyjfx=this.ResearchDirectionBox.Text;
			jbindetail.sqrq=this.ApplicationDateBox.Text;
            jbindetail.field1 = this.SpecialtyBox.Text;

			jbindetail.userid=UserCodeBox.Text.Trim();

            try
            {
                // A new record is added only when there is no id query value, no session key, and
                // the count of jbxx rows for sid is not "1". In that case userid comes from sid.
                // In every other case Update runs with the userid taken from UserCodeBox. Both
                // paths set status to "1".
                if ((ts.IsNull(Request.QueryString["id"],"").ToString()=="")&&(ts.IsNull(Session["ssdssqbuserid"], "").ToString() == "")&&(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select count(*) num from xk_ssdssqb_jbxx where userid='" + ((string)this.ViewState["sid"]).Replace("'", "''") + "'").ToString()!="1"))
                {
                    jbindetail.userid = (string)this.ViewState["sid"]; 
                    jbindetail.status = "1";
                    jbxx.Add(jbindetail);
                }
                else
                {
                    jbindetail.status = "1";
                    jbxx.Update(jbindetail);
                }
				// Stored so that the summary page can tell which user was saved. The Exit path
				// removes it again before returning to the index page.
				Session["ssdssqbuserid"]=jbindetail.userid;
                if (Type == "Exit")
                {
                    Session.Remove("ssdssqbuserid");
					Response.Redirect("../../index.aspx");
				}
				else
				Response.Redirect("PersonalSummaryPage.aspx?id="+jbindetail.userid);
			}
            catch (System.Exception ex)
            {
                // The exception message is passed through ts.StringToAlert before it is placed
                // inside the alert script. No redirect happens after this point.
                Response.Write("<script language=javascript>alert('保存出错!" + ts.StringToAlert(ex.Message) + "');</script>");
			}
		}

        private void cmdSaveExi_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            SaveInfo("Exit");
		}

        private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            Session.Remove("ssdssqbuserid");
            Response.Redirect("../../index.aspx");
		}

        /// <summary>
        /// A new first-level choice rebinds both dependent lists. The second level returns to its
        /// placeholder and the application list selects its first item.
        /// </summary>
        private void drpyjxk_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.BindEjxk();
            this.BindSqxkzy();
            
        }
        /// <summary>
        /// Selects the second-level item whose value equals the jwzydm of the chosen application
        /// discipline. The lookup is repeated on every pass with the same result. For example, with
        /// items "", "A" and "B" and a lookup result of "B": m=0 and m=1 do not match and select
        /// item 0, then m=2 matches, selects "B" and ends the loop. If nothing matches, item 0
        /// stays selected. A lookup result of "" matches the placeholder at m=0.
        /// </summary>
        private void drpsqxkzy_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            //重新绑定二级学科后，通过所选择的授权学科专业选择二级学科
            for (int m = 0; m < this.SecondLevelDisciplineList.Items.Count; m++)
            {
                string zydm = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),
                                        CommandType.Text,
                                        "select jwzydm from py_zy where zydm='" + this.ApplicationDisciplineList.SelectedValue.Replace("'", "''") + "'"), "").ToString();
           
                // ClearDrpSelect comes before each selection so the DropDownList never holds two
                // selected items.
                if (zydm != this.SecondLevelDisciplineList.Items[m].Value)
                {
                    PageCtrl.ClearDrpSelect(this.SecondLevelDisciplineList);
                    SecondLevelDisciplineList.Items[0].Selected=true;
                }
                else
                {
                    PageCtrl.ClearDrpSelect(this.SecondLevelDisciplineList);
                    SecondLevelDisciplineList.Items[m].Selected = true;
                    m = SecondLevelDisciplineList.Items.Count;
                }
            }
        }
	}
}
