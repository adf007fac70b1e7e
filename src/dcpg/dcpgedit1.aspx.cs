/*
 * Edits a survey record in dcmain and its questions in dcdetail, where one form can stand for
 * several dcmain rows at once. Session["dcid"] holds a comma-separated list of those row ids.
 * save() either updates every listed row or, when the list is empty, inserts one row per
 * comma-separated value of txtempid1 and stores the new identities in the list. savetm() then
 * writes the current question to each listed survey, or, when QuestionIdBox is filled, updates
 * every question id that dgData_UpdateCommand put in Session["dctmid"]. All SQL is built as text,
 * with string values passed through SqlText.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Belbedor.Common;

namespace Gmis.dcpg
{
	/// <summary>
	/// dcpgedit 的摘要说明。
	/// </summary>
	public class dcpgedit1 : PageBase 
	{
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.LinkButton lnkExit;
		protected System.Web.UI.WebControls.TextBox SurveyIdBox;
		protected System.Web.UI.WebControls.TextBox QuestionIdBox;
		protected System.Web.UI.WebControls.TextBox txtuserid;
		protected System.Web.UI.WebControls.TextBox SurveyNameBox;
		protected System.Web.UI.WebControls.RadioButtonList SurveyTypeList;
		protected System.Web.UI.WebControls.DropDownList CategoryList;
		protected System.Web.UI.WebControls.TextBox RecorderIdBox;
		protected System.Web.UI.WebControls.TextBox RecorderNameBox;
		protected System.Web.UI.WebControls.TextBox SurveyStatusBox;
		protected System.Web.UI.WebControls.RadioButtonList UserScopeList;
		
		protected System.Web.UI.WebControls.Button SelectUsersButton;
		protected System.Web.UI.WebControls.TextBox ScopeBox;
		protected System.Web.UI.WebControls.RadioButtonList QuestionTypeList;
		protected System.Web.UI.WebControls.CheckBox CustomCheckBox;
		
		protected System.Web.UI.WebControls.TextBox QuestionContentBox;
		protected System.Web.UI.WebControls.DropDownList OptionCountList;
		protected System.Web.UI.WebControls.TextBox OptionBox1;
		protected System.Web.UI.WebControls.TextBox OptionBox2;
		protected System.Web.UI.WebControls.TextBox OptionBox3;
		protected System.Web.UI.WebControls.TextBox OptionBox4;
		protected System.Web.UI.WebControls.TextBox OptionBox5;
		protected System.Web.UI.WebControls.TextBox OptionBox6;
		protected System.Web.UI.WebControls.TextBox OptionBox7;
		protected System.Web.UI.WebControls.TextBox OptionBox8;
		protected System.Web.UI.WebControls.TextBox OptionBox9;
		protected System.Web.UI.WebControls.TextBox OptionBox10;
		protected System.Web.UI.WebControls.Button EditQuestionButton;
		protected System.Web.UI.WebControls.Button btncancelmodtm;
		protected System.Web.UI.WebControls.DataGrid dgData;
		/// <summary>
		/// Comma-separated dcmain ids collected by save() in insert mode. The page object is
		/// created anew for each request, so this starts empty on every postback.
		/// </summary>
		private string dcid="";
		/// <summary>
		/// Comma-separated dcdetail ids collected by dgData_UpdateCommand for the question being
		/// edited, one per survey that holds a question with the same text.
		/// </summary>
		private string dctmid="";
		/// <summary>
		/// Set only after savetm() finishes all of its writes. Callers check it before clearing the
		/// question form and rebinding the grid.
		/// </summary>
		private bool tmSaved=false;
		protected System.Web.UI.HtmlControls.HtmlTableRow OptionRow1;
		protected System.Web.UI.HtmlControls.HtmlTableRow OptionRow2;
		protected System.Web.UI.HtmlControls.HtmlTableRow OptionRow3;
		protected System.Web.UI.HtmlControls.HtmlTableRow OptionRow4;
		protected System.Web.UI.HtmlControls.HtmlTableRow OptionRow5;
		protected System.Web.UI.HtmlControls.HtmlTableRow OptionRow6;
		protected System.Web.UI.HtmlControls.HtmlTableRow OptionRow7;
		protected System.Web.UI.HtmlControls.HtmlTableRow OptionRow8;
		protected System.Web.UI.HtmlControls.HtmlTableRow OptionRow9;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit StartTimeBox;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit EndTimeBox;
		protected System.Web.UI.WebControls.TextBox txtempid1;
		protected System.Web.UI.WebControls.TextBox txtname1;
		protected System.Web.UI.WebControls.Button selemp;
		protected System.Web.UI.WebControls.Button btnSaveTm;
		protected System.Web.UI.HtmlControls.HtmlTableRow OptionRow10;
		protected System.Web.UI.WebControls.TextBox SurveyTitleBox;
		protected System.Web.UI.WebControls.DropDownList SurveyKindList;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				BindDrop();
				// Dropdowns are bound first, so BindData can then select the stored category and
				// kind values in them.
				if(ts.IsNull(Request.QueryString["id"],"").ToString() != "")
				{
					SurveyIdBox.Text=ts.IsNull(Request.QueryString["id"],"").ToString();
					// Seeds the id list with the single edited survey, so save() takes its update
					// branch and BindGrid has an id to query.
					Session["dcid"] = ts.IsNull(Request.QueryString["id"],"").ToString();
					
					// Filling txtempid1 matters because save() writes nothing while this box is
					// blank.
					txtempid1.Text=SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select dcmc from dcmain where dcid='"+SqlText(ts.IsNull(Request.QueryString["id"],"").ToString())+"'").ToString();
					
					BindData();
				}

				// Adds a client-side onclick that calls the script function selemp1.
				SelectUsersButton.Attributes.Add("onclick","selemp1();");
			}
		}

		private void BindDrop()
		{
			CategoryList.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dclb").Tables[0].DefaultView;
			CategoryList.DataTextField = "dclbmc";
			CategoryList.DataValueField = "dclbid";
			CategoryList.DataBind();

			//dclx
			SurveyKindList.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_dclx").Tables[0].DefaultView;
			SurveyKindList.DataTextField = "dclx";
			SurveyKindList.DataValueField = "dclxm";
			SurveyKindList.DataBind();

			// Round-tripping through ToShortDateString drops the time of day. A request at 10:30
			// on day D gives a start of midnight on D+1 and an end one month after that.
			StartTimeBox.Date=System.DateTime.Parse(System.DateTime.Now.ToShortDateString()).AddDays(1);
			EndTimeBox.Date=System.DateTime.Parse(System.DateTime.Now.ToShortDateString()).AddDays(1).AddMonths(1);
		}
				
		/// <summary>
		/// Rows[0] means the query-string id must match a dcmain row, and both date columns must be
		/// parseable by DateTime.Parse.
		/// </summary>
		private void BindData()
		{
			DataSet ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select dcid,dcmc1,dcmc++' '+(select kcmc from py_kc where kcbh=dcmain.dcmc) as kcmc,dccs,dclbid,dclx,dcfw,dcjlrenid,dcjlrxm,dckssj,dcjssj   from dcmain where dcid='"+SqlText(ts.IsNull(Request.QueryString["id"],"").ToString())+"'");  
			//main info
			SurveyIdBox.Text=ds.Tables[0].Rows[0]["dcid"].ToString();
			SurveyTitleBox.Text=ds.Tables[0].Rows[0]["dcmc1"].ToString();
			SurveyTypeList.SelectedValue=ds.Tables[0].Rows[0]["dccs"].ToString();
			CategoryList.SelectedValue=ds.Tables[0].Rows[0]["dclbid"].ToString();
			SurveyKindList.SelectedValue=ds.Tables[0].Rows[0]["dclx"].ToString();

			UserScopeList.SelectedValue=ds.Tables[0].Rows[0]["dcfw"].ToString();
			ScopeBox.Text=ds.Tables[0].Rows[0]["kcmc"].ToString();
			RecorderIdBox.Text=ds.Tables[0].Rows[0]["dcjlrenid"].ToString();
			RecorderNameBox.Text=ds.Tables[0].Rows[0]["dcjlrxm"].ToString();
			StartTimeBox.Date=System.DateTime.Parse(ds.Tables[0].Rows[0]["dckssj"].ToString());
			EndTimeBox.Date=System.DateTime.Parse(ds.Tables[0].Rows[0]["dcjssj"].ToString());

			BindGrid();
		}

		private void BindGrid()
		{
			// Only the first id is shown. savetm inserts each new question into every listed
			// survey, so the first survey carries the same question set.
			string[] strdcid=Session["dcid"].ToString().Split(',');
			string strSql="select * from dcdetail where dcid ='"+SqlText(strdcid[0].ToString())+"'";
			DataSet ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql);
			//grid
			dgData.DataSource =ds.Tables[0].DefaultView;
			dgData.DataBind();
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.lnkExit.Click += new System.EventHandler(this.lnkExit_Click);
			this.selemp.Click += new System.EventHandler(this.selemp_Click);
			this.UserScopeList.SelectedIndexChanged += new System.EventHandler(this.tdyhfw_SelectedIndexChanged);
			this.OptionCountList.SelectedIndexChanged += new System.EventHandler(this.txtdcdasm_SelectedIndexChanged);
			this.btnSaveTm.Click += new System.EventHandler(this.btnSaveTm_Click);
			this.EditQuestionButton.Click += new System.EventHandler(this.btnmodtm_Click);
			this.btncancelmodtm.Click += new System.EventHandler(this.btncancelmodtm_Click);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

//save dcid,dclx
		private bool save()
		{			
			// Equal start and end dates pass; only an end earlier than the start stops the save.
			if(StartTimeBox.Date>EndTimeBox.Date)
			{
				PageCtrl.ShowMessage(this,"调查结束时间不能早于开始时间!");
				return false;
			}
			try
			{ 
				// When txtempid1 is blank, no row is written, yet the method still returns true.
				if(txtempid1.Text.Trim()!="")
				{
					// A non-empty id list means the surveys already exist and are updated in
					// place; otherwise new rows are inserted.
					if((ts.IsNull(Session["dcid"],"")).ToString()!="")
					{
						string[] strdcid=Session["dcid"].ToString().Split(',');
						for(int i=0;i<strdcid.Length;i++)
						{

							// dcfs, dcsx and dcsyxs are always written as the fixed values '3',
							// '1' and '0'. An empty selection makes int.Parse throw, which the
							// catch below turns into a message.
							string tmdctm = "update dcmain set dcfs='3',dccs="+int.Parse(SurveyTypeList.SelectedValue)+",";
							tmdctm+="dclbid="+int.Parse(CategoryList.SelectedValue)+",dcjlrenid='"+SqlText(Session["Gmis_LoginUserId"].ToString())+"',";
							tmdctm+="dcjlrxm='"+SqlText(Session["Gmis_LoginUserName"].ToString())+"',dcsx='1',dcfw="+int.Parse(UserScopeList.SelectedValue)+",";
							tmdctm+="dckssj='"+StartTimeBox.Date.ToShortDateString()+"',dcjssj='"+EndTimeBox.Date.ToShortDateString()+"',dcsyxs='0',dclx='"+SqlText(SurveyKindList.SelectedValue)+"',dcmc1='"+SqlText(SurveyTitleBox.Text)+"' ";
							
							tmdctm += " where dcid='"+SqlText(strdcid[i].ToString())+"'";

							SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,tmdctm);
						}

					}
					else
					{
						// Each comma-separated entry of txtempid1 becomes the DCmc of its own new
						// dcmain row, with all other columns shared.
						string[]empid1=txtempid1.Text.Split(',');
						for(int i=0;i<empid1.Length;i++)
						{
							string tmd = "insert into dcmain(DCmc,DCfs,DCcs,DClbid,DCjlrenid,DCjlrxm,DCsx,DCkssj,DCjssj,DCsyxs,Dcfw,dclx,dcmc1) ";
							tmd+="values('"+SqlText(empid1[i].ToString())+"','3',"+int.Parse(SurveyTypeList.SelectedValue)+",";
							tmd+=int.Parse(CategoryList.SelectedValue)+",'"+SqlText(Session["Gmis_LoginUserId"].ToString())+"',";
							tmd+="'"+SqlText(Session["Gmis_LoginUserName"].ToString())+"','1','";
							tmd+=StartTimeBox.Date.ToShortDateString()+"','"+EndTimeBox.Date.ToShortDateString()+"','0',"+int.Parse(UserScopeList.SelectedValue)+",'"+SqlText(SurveyKindList.SelectedValue)+"','"+SqlText(SurveyTitleBox.Text.Trim())+"') ";
							// The appended SELECT SCOPE_IDENTITY() returns the id of the row just
							// inserted. For entries "A,B" receiving ids 15 and 16, dcid becomes
							// "15,16,".
							dcid += SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,tmd+"; select SCOPE_IDENTITY()").ToString()+",";
						
						}

						// Strips the trailing comma, so "15,16," becomes "15,16" before it is
						// stored in the session.
						if(dcid.Length>0)
							dcid = dcid.Substring(0,dcid.Length-1);
						Session["dcid"] = dcid.ToString();
					}
				}

				return true;
			}
			catch(Exception exp)
			{
				// Clearing the list means the next save() call takes the insert branch.
				Session.Remove("dcid");
				PageCtrl.ShowMessage(this,exp.Message);
				return false;
			}
		}

		private void savetm()
		{
			//save dctm
			try
			{
				if(QuestionContentBox.Text.Trim()=="")
				{
					PageCtrl.ShowMessage(this,"请填写调查题目内容!");
					return;
				}
				if(SurveyTitleBox.Text.Trim()=="")
				{
					PageCtrl.ShowMessage(this,"请填写调查内容!");
					return;
				}
				// Only the first N option boxes are checked, N being the selected option count;
				// the hidden boxes beyond N are ignored.
				for(int i=1;i<=int.Parse(OptionCountList.SelectedValue);i++)
				{
					TextBox txtda = (TextBox)this.Page.FindControl("OptionBox"+i.ToString());
					if(txtda.Text.Trim()=="")
					{
						PageCtrl.ShowMessage(this,"请填写完整每个选项!");
						return;
					}
				}

				string strda="";
				for(int i=1;i<=int.Parse(OptionCountList.SelectedValue);i++)
				{
					TextBox txtda = (TextBox)this.Page.FindControl("OptionBox"+i.ToString());					
					// An ASCII comma inside an option is turned into a full-width comma, so the
					// comma stays a pure separator for the Split in dgData_UpdateCommand. For
					// options "yes" and "no, never", the result is "yes,no， never,".
					strda += txtda.Text.Trim().Replace(",","，")+",";
				}
				// Removes the trailing separator left by the loop.
				strda=strda.Substring(0,strda.Length-1);
				string turn="";
				if(CustomCheckBox.Checked)
					turn="1";
				else
					turn="0";


				// QuestionIdBox is filled only by dgData_UpdateCommand and emptied by
				// btncancelmodtm_Click, so its content selects edit mode.
				if(QuestionIdBox.Text.Length>0)
				{
					string[] strdctmid=Session["dctmid"].ToString().Split(',');
					for(int i=0;i<strdctmid.Length;i++)
					{
						string sdctm = "update dcdetail set dctmnr='"+SqlText(QuestionContentBox.Text)+"',dcdasm="+int.Parse(OptionCountList.SelectedValue)+",";
						sdctm += "dctmlx='"+SqlText(QuestionTypeList.SelectedValue)+"',dczdy="+turn+",";
						sdctm += "dctmda='"+SqlText(strda)+"'";
						sdctm += " where dctmid="+strdctmid[i].ToString()+"";
						SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sdctm);
					}
				}
				else
				{
					// New-question mode adds one dcdetail row for each survey id in the list,
					// keeping the surveys' question sets in step.
					string[] strdcid=Session["dcid"].ToString().Split(',');
					for(int i=0;i<strdcid.Length;i++)
					{
						string sdctm = "insert into dcdetail(DCtmnr,DCtmda,DCdasm,DCtmlx,DCid,DCzdy) ";
						sdctm += "values ('"+SqlText(QuestionContentBox.Text)+"','"+SqlText(strda)+"','"+int.Parse(OptionCountList.SelectedValue)+"','"+SqlText(QuestionTypeList.SelectedValue)+"','"+SqlText(strdcid[i].ToString())+"','"+turn+"')";
						SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sdctm);
					}
				}
				tmSaved=true;
			}
			catch(Exception e)
			{
				// On failure the survey id list is dropped, and tmSaved stays false, so callers
				// leave the form as it is.
				Session.Remove("dcid");
				PageCtrl.ShowMessage(this,e.Message);
			}
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{	
			// The survey title is required here, though save() itself does not check it.
			if(SurveyTitleBox.Text.Trim()=="")
				PageCtrl.ShowMessage(this,"调查名称不可为空!");
			else
			{
				if(!save())
					return;
				// Both session lists are cleared before the page leaves, so a later visit starts
				// with no surveys or questions selected. The true argument ends the response after
				// the redirect.
				Session.Remove("dcid");
				Session.Remove("dctmid");
				Response.Redirect("dcpglist1.aspx",true);
			}
		}

		private void btnSaveTm_Click(object sender, System.EventArgs e)
		{
			// save() runs first so that, for a new survey, the dcmain rows exist and their ids are
			// in the session before savetm inserts questions under them.
			if(save())
			{
				savetm();
				if(!tmSaved)
					return;
				btncancelmodtm_Click(null,null);
				BindGrid();
			}
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The grid's data key for the clicked row gives the dctmid. The row is read back to
			// fill the question form.
			DataSet ds2=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dcdetail where dctmid =" + dgData.DataKeys[e.Item.ItemIndex] + " order by dcid desc");
	
			QuestionContentBox.Text = ds2.Tables[0].Rows[0]["dctmnr"].ToString();
			OptionCountList.SelectedValue = ds2.Tables[0].Rows[0]["dcdasm"].ToString();
			// Runs after OptionCountList is set, so only the option rows matching the stored count
			// are shown.
			txtdcdasm_SelectedIndexChanged(null,null);
			QuestionTypeList.SelectedValue = ds2.Tables[0].Rows[0]["dctmlx"].ToString();
			CustomCheckBox.Checked = ds2.Tables[0].Rows[0]["dczdy"].ToString()=="1";

			string[] strda = ds2.Tables[0].Rows[0]["dctmda"].ToString().Split(',');
			// Fills one box per stored option. With "a,b,c", OptionBox1 to OptionBox3 get a, b and
			// c.
			for(int i=1; i<=strda.Length; i++)
			{
				TextBox txtda = (TextBox)this.Page.FindControl("OptionBox"+i.ToString());
				txtda.Text = strda[i-1];
			}

			// Finds the matching question in every listed survey by its text, so one edit later
			// updates all copies. Example: surveys "15,16" each holding the question give dctmid
			// "41,42".
			string[] strdcid=Session["dcid"].ToString().Split(',');
			for(int i=0;i<strdcid.Length;i++)
			{
				DataSet ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select dctmid,dcid from dcdetail where dcid='"+SqlText(strdcid[i].ToString())+"'"+"and dctmnr='"+SqlText(QuestionContentBox.Text)+"'  ");
				for(int j=0;j<ds.Tables[0].Rows.Count;j++)
					dctmid +=ds.Tables[0].Rows[j]["dctmid"].ToString()+",";
			}
			if(dctmid.Length>0)
				dctmid = dctmid.Substring(0,dctmid.Length-1);
			Session["dctmid"] = dctmid.ToString();
			QuestionIdBox.Text = dctmid.ToString();

			EditQuestionButton.Visible = true;
			btncancelmodtm.Visible = true;
			btnSaveTm.Visible = false;
		}

		private void txtdcdasm_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Shows rows 1 to N and hides the rest up to 10. With N = 4, rows 1–4 are visible and
			// rows 5–10 hidden.
			int i = int.Parse(OptionCountList.SelectedValue);
			for(int j=1;j<=i;j++)
			{
				HtmlTableRow tr = (HtmlTableRow)this.Page.FindControl("OptionRow"+j.ToString());
				tr.Visible = true;
			}

			i++;

			for(;i<=10;i++)
			{
				HtmlTableRow tr = (HtmlTableRow)this.Page.FindControl("OptionRow"+i.ToString());
				tr.Visible = false;
			}
		}

		private void btnmodtm_Click(object sender, System.EventArgs e)
		{
			// Unlike btnSaveTm_Click, this path does not call save(), so only the question rows
			// are written.
			savetm();
			if(!tmSaved)
				return;
			btncancelmodtm_Click(null,null);
			BindGrid();
			EditQuestionButton.Visible = false;
			btncancelmodtm.Visible = false;
			btnSaveTm.Visible = true;
		}

		/// <summary>
		/// Returns the question form to its defaults: four options, type "1", no custom flag, all
		/// ten boxes empty, and QuestionIdBox cleared so the next savetm inserts.
		/// </summary>
		private void btncancelmodtm_Click(object sender, System.EventArgs e)
		{
			QuestionContentBox.Text = "";
			OptionCountList.SelectedValue = "4";
			txtdcdasm_SelectedIndexChanged(null,null);
			QuestionTypeList.SelectedValue = "1";
			CustomCheckBox.Checked = false;

			for(int i=1;i<=10;i++)
			{
				TextBox txtda = (TextBox)this.Page.FindControl("OptionBox"+i.ToString());
				txtda.Text = "";
			}

			QuestionIdBox.Text = "";
			EditQuestionButton.Visible = false;
			btncancelmodtm.Visible = false;
			btnSaveTm.Visible = true;
		}

		#region btn方法
		private void lnkExit_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("dcpglist1.aspx");
		}
		#endregion

		private void tdyhfw_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The select-users button is enabled only while the second scope option (index 1) is
			// chosen.
			SelectUsersButton.Enabled = UserScopeList.SelectedIndex == 1;
		}

		private void selemp_Click(object sender, System.EventArgs e)
		{
			// Copies the name text filled in by the user picker into the scope box.
			this.ScopeBox.Text=txtname1.Text;
		}

		private static string SqlText(string value)
		{
			// Doubles each single quote so the value can sit inside a quoted SQL literal; null is
			// returned unchanged.
			return value==null ? null : value.Replace("'","''");
		}
	}
}
