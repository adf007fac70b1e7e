/*
 * Creates or updates one dcmain row, rebuilds its linked dcren rows from a comma-separated id
 * list, and adds or edits dcdetail rows that each hold text plus up to ten option texts joined by
 * commas. On first load, Page_Load fills the category list and default dates, and, if an id query
 * value is present, BindData loads the main row, its dcren ids and names, and the dcdetail grid.
 * txtdcid carries the current main id across postbacks: save fills it after an insert, and savetm
 * and BindGrid read it, so btnSaveTm_Click runs save before savetm. Picking a grid row through
 * dgData_UpdateCommand loads it into the form, sets txtdctmid and switches to modify buttons until
 * btnmodtm or btncancelmodtm clears the form.
 */
namespace Gmis.dcpg
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using GmisData;
	using   System.Data.SqlTypes   ;
	using System.Drawing.Imaging;
	using Nsoft.Common;	

	public class dcpgedit : Nsoft.Common.PageBase
	{
		protected LinkButton cmdAdd;
		protected LinkButton lnkExit;
		/// <summary>
		/// Id of the current dcmain row; empty means save inserts a new row and writes the new id
		/// back here.
		/// </summary>
		protected TextBox txtdcid;
		/// <summary>
		/// Id of the dcdetail row being edited; empty means savetm inserts instead of updating.
		/// </summary>
		protected TextBox txtdctmid;
		protected TextBox txtuserid;
		protected TextBox txtdcmc;
		protected RequiredFieldValidator Requiredfieldvalidator2;
		protected RadioButtonList txtdccs;
		protected DropDownList txtdclbid;
		protected TextBox txtdcjlrenid;
		protected TextBox txtdcjlrxm;
		protected TextBox txtdcsx;
		protected RadioButtonList tdyhfw;
		protected Button btnxzyh;
		protected TextBox txtdcfw;
		protected RadioButtonList txttmlx;
		protected CheckBox txtdczdy;
		protected TextBox txtdctmnr;
		protected DropDownList txtdcdasm;
		/// <summary>
		/// The ten option boxes are found by the name "txtdctmda" plus a number through
		/// FindControl, so renaming them breaks savetm, dgData_UpdateCommand and
		/// btncancelmodtm_Click.
		/// </summary>
		protected TextBox txtdctmda1;
		protected TextBox txtdctmda2;
		protected TextBox txtdctmda3;
		protected TextBox txtdctmda4;
		protected TextBox txtdctmda5;
		protected TextBox txtdctmda6;
		protected TextBox txtdctmda7;
		protected TextBox txtdctmda8;
		protected TextBox txtdctmda9;
		protected TextBox txtdctmda10;
		protected Button btnSaveTm;
		protected Button btnmodtm;
		protected Button btncancelmodtm;
		protected DataGrid dgData;
		/// <summary>
		/// Rows Tr1 to Tr10 are found by the name "Tr" plus a number in
		/// txtdcdasm_SelectedIndexChanged.
		/// </summary>
		protected HtmlTableRow Tr1;
		protected HtmlTableRow Tr2;
		protected HtmlTableRow Tr3;
		protected HtmlTableRow Tr4;
		protected HtmlTableRow Tr5;
		protected HtmlTableRow Tr6;
		protected HtmlTableRow Tr7;
		protected HtmlTableRow Tr8;
		protected HtmlTableRow Tr9;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtdckssj;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtdcjssj;
		/// <summary>
		/// txtempid1 holds comma-separated dcren ids that save writes, and txtname1 holds the
		/// matching display names that selemp_Click copies into txtdcfw.
		/// </summary>
		protected TextBox txtempid1;
		protected TextBox txtname1;
		protected Button selemp;
		protected HtmlTableRow Tr10;
	
		#region 页面加载

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				BindDrop();
				// BindData parses this same query value with int.Parse, so a non-numeric id throws
				// there.
				if(ts.IsNull(Request.QueryString["id"],"").ToString()!="")
				{
					this.txtdcid.Text=ts.IsNull(Request.QueryString["id"],"").ToString();
					BindData();
				}
				this.btnxzyh.Attributes.Add("onclick","selemp1();");
			}
		}


		#endregion

		#region 初始化

		private void BindDrop()
		{
			this.txtdclbid.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text,"select * from dclb").Tables[0].DefaultView; 
			this.txtdclbid.DataTextField="dclbmc"; 
			this.txtdclbid.DataValueField="dclbid"; 
			this.txtdclbid.DataBind(); 
			// ToShortDateString followed by Parse drops the time of day; run at 15:30 on the 10th,
			// the start becomes the 11th at midnight and the end the 11th of the next month.
			this.txtdckssj.Date=DateTime.Parse(DateTime.Now.ToShortDateString()).AddDays(1);
			this.txtdcjssj.Date=DateTime.Parse(DateTime.Now.ToShortDateString()).AddDays(1).AddMonths(1);
		}

		private void BindData()
		{
			// Reading Rows[0] throws when no dcmain row has this id.
			DataSet ds=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text,"select * from dcmain where dcid="+int.Parse(ts.IsNull(Request.QueryString["id"],"").ToString())+"");
			this.txtdcid.Text=(ds.Tables[0].Rows[0]["dcid"]).ToString();
			this.txtdcmc.Text=(ds.Tables[0].Rows[0]["dcmc"]).ToString();
			this.txtdccs.SelectedValue=(ds.Tables[0].Rows[0]["dccs"]).ToString();
			this.txtdclbid.SelectedValue=(ds.Tables[0].Rows[0]["dclbid"]).ToString();
			this.tdyhfw.SelectedValue=(ds.Tables[0].Rows[0]["dcfw"]).ToString();
			// Called directly so the enabled state of btnxzyh follows the loaded dcfw value; the
			// handler ignores its arguments, so nulls are accepted.
			this.tdyhfw_SelectedIndexChanged(null,null);
			if((ds.Tables[0].Rows[0]["dcfw"]).ToString()=="2")
			{
				DataSet ds3=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text,"select * from dcren where dcid="+this.txtdcid.Text+"");
				foreach(DataRow dr in ds3.Tables[0].Rows)
				{
					// Each id gets a trailing comma, and its name is looked up in both sys_user
					// and xj; an id found in both adds two names and one found in neither adds
					// none.
					this.txtempid1.Text+=dr["dcrenid"].ToString()+",";
					string sql="select * from sys_user where userid='"+SqlText(dr["dcrenid"])+"'";
					DataSet gnds=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text,sql);
					if(gnds.Tables[0].Rows.Count!=0)
					{
						this.txtname1.Text+=gnds.Tables[0].Rows[0]["username"].ToString()+",";
					}
					string sql1="select * from xj where xh='"+SqlText(dr["dcrenid"])+"'";
					DataSet gnds1=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text,sql1);
					if(gnds1.Tables[0].Rows.Count!=0)
					{
						this.txtname1.Text+=gnds1.Tables[0].Rows[0]["xm"].ToString()+",";
					}
				}
				// Drops the trailing comma left by the loop from both lists.
				if(this.txtempid1.Text.Length>0)
				{
					this.txtempid1.Text=this.txtempid1.Text.Substring(0,this.txtempid1.Text.Length-1);
					this.txtname1.Text=this.txtname1.Text.Substring(0,this.txtname1.Text.Length-1);
				}
				this.txtdcfw.Text=this.txtname1.Text;
			}
			this.txtdcjlrenid.Text=(ds.Tables[0].Rows[0]["dcjlrenid"]).ToString();
			this.txtdcjlrxm.Text=(ds.Tables[0].Rows[0]["dcjlrxm"]).ToString();
			this.txtdckssj.Date=DateTime.Parse(ds.Tables[0].Rows[0]["dckssj"].ToString());
			this.txtdcjssj.Date=DateTime.Parse(ds.Tables[0].Rows[0]["dcjssj"].ToString());
			this.BindGrid();
		}

		private void BindGrid()
		{
			// Shows every dcdetail row of the current main id; called again after each item save
			// so the grid reflects the change.
			DataSet ds= GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text,"select * from dcdetail where dcid='"+SqlText(this.txtdcid.Text)+"'");
			this.dgData.DataSource=ds.Tables[0].DefaultView;
			this.dgData.DataBind();
		}

		/// <summary>
		/// Doubles single quotes so the value can sit inside a quoted SQL literal, for example
		/// O'Neil becomes O''Neil.
		/// </summary>
		private static string SqlText(object value)
		{
			return value.ToString().Replace("'","''");
		}

		#endregion


		#region 页面 InitializeComponent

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
			this.lnkExit.Click += new System.EventHandler(this.lnkExit_Click);
			this.tdyhfw.SelectedIndexChanged += new System.EventHandler(this.tdyhfw_SelectedIndexChanged);
			this.txtdcdasm.SelectedIndexChanged += new System.EventHandler(this.txtdcdasm_SelectedIndexChanged);
			this.btnSaveTm.Click += new System.EventHandler(this.btnSaveTm_Click);
			this.btnmodtm.Click += new System.EventHandler(this.btnmodtm_Click);
			this.btncancelmodtm.Click += new System.EventHandler(this.btncancelmodtm_Click);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.selemp.Click += new System.EventHandler(this.selemp_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	
		#region 保存
		/// <summary>
		/// Returns false with a message when the start date is after the end date; equal dates
		/// pass. On success the main row and its dcren rows are written and true is returned.
		/// </summary>
		private bool save()
		{
			if(this.txtdckssj.Date>this.txtdcjssj.Date)
			{
				PageCtrl.ShowMessage(this,"调查结束时间不能早于开始时间!");
				return false;
			}			
			try
			{
				if(this.txtdcid.Text.Length>0)
				{
					// dcfs, dcsx and dcsyxs are fixed to '2', '1' and '0', and dcjlrenid and
					// dcjlrxm are replaced with the current session user on every save.
					string insertsql="update dcmain set dcmc='"+SqlText(this.txtdcmc.Text)+"',dcfs='2',dccs="+int.Parse(this.txtdccs.SelectedValue)+",";
					insertsql+="dclbid="+int.Parse(this.txtdclbid.SelectedValue)+",dcjlrenid='"+SqlText(this.Session["Gmis_LoginUserId"].ToString())+"',";
					insertsql+="dcjlrxm='"+SqlText(this.Session["Gmis_LoginUserName"].ToString())+"',dcsx='1',dcfw="+int.Parse(this.tdyhfw.SelectedValue)+",";
					insertsql+="dckssj='"+this.txtdckssj.Date.ToShortDateString()+"',dcjssj='"+this.txtdcjssj.Date.ToShortDateString()+"',dcsyxs='0'";
					insertsql+=" where dcid="+int.Parse(this.txtdcid.Text)+"";
					GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(), CommandType.Text,insertsql);

				}
				else
				{
					string insertsql="insert into dcmain(DCmc,DCfs,DCcs,DClbid,DCjlrenid,DCjlrxm,DCsx,DCkssj,DCjssj,DCsyxs,Dcfw) ";
					insertsql+="values('"+SqlText(this.txtdcmc.Text)+"','2',"+int.Parse(this.txtdccs.SelectedValue)+",";
					insertsql+=int.Parse(this.txtdclbid.SelectedValue)+",'"+SqlText(this.Session["Gmis_LoginUserId"].ToString())+"',";
					insertsql+="'"+SqlText(this.Session["Gmis_LoginUserName"].ToString())+"','1','"+this.txtdckssj.Date.ToShortDateString()+"','";
					insertsql+=this.txtdcjssj.Date.ToShortDateString()+"','0',"+int.Parse(this.tdyhfw.SelectedValue)+")"; 
					// The batch returns the new identity in the same call, and it is stored in
					// txtdcid so the dcren writes below and later item saves use it.
					insertsql+=";select cast(SCOPE_IDENTITY() as int) as dcid";
					DataSet ds=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text,insertsql);
					this.txtdcid.Text=ds.Tables[0].Rows[0]["dcid"].ToString();
				}
				// All dcren rows of this id are removed first, so the stored set matches the
				// current id list after the inserts.
				GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(), CommandType.Text,"delete from dcren where dcid=@dcid",new System.Data.SqlClient.SqlParameter("@dcid",int.Parse(this.txtdcid.Text)));
				// When txtdcfw is blank no dcren rows are written; the else below pairs with the
				// inner comma test, so a single id without commas is inserted as a whole.
				if(this.txtdcfw.Text.Trim()!="")
				if(this.txtempid1.Text.IndexOf(",") != -1)
				{
					// The existence check before each insert skips an id repeated in the list,
					// such as "a,a".
					string[] arrEmp=this.txtempid1.Text.Split(',');
					for(int i=0;i<arrEmp.Length;i++)
					{
						DataSet ds1=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text,"select * from dcren where dcrenid='"+SqlText(arrEmp[i].ToString())+"' and dcid='"+SqlText(this.txtdcid.Text)+"'");
						if(ds1.Tables[0].Rows.Count==0)
						{
							GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(), CommandType.Text,"insert into dcren(dcrenid,dcid) values('"+SqlText(arrEmp[i].ToString())+"','"+SqlText(this.txtdcid.Text)+"')");
						}
					}
				}
				else
				{
					DataSet ds1=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text,"select * from dcren where dcrenid='"+SqlText(this.txtempid1.Text)+"' and dcid='"+SqlText(this.txtdcid.Text)+"'");
					if(ds1.Tables[0].Rows.Count==0)
					{
						GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(), CommandType.Text,"insert into dcren(dcrenid,dcid) values('"+SqlText(this.txtempid1.Text)+"','"+SqlText(this.txtdcid.Text)+"')");
					}
				}
				return true;
			}
			catch(Exception er){
				// Any failure is reported on the page and save returns false, so callers do not
				// redirect or save items.
				PageCtrl.ShowMessage(this,er.Message);
				return false;
}
		}
		#endregion

		#region 保存题目
		/// <summary>
		/// Checks the item text and each of the first N option boxes, where N is the chosen option
		/// count, then joins the options and updates or inserts the dcdetail row.
		/// </summary>
		private void savetm()
		{
			if(this.txtdctmnr.Text.Trim()=="")
			{
				PageCtrl.ShowMessage(this,"请填写调查题目内容!");
				return;
			}
			  
			for(int i=1;i<=int.Parse(this.txtdcdasm.SelectedValue);i++)
			{
				TextBox tt=(TextBox)this.Page.FindControl("txtdctmda"+i.ToString());
				if(tt.Text.Trim()=="")
				{
					PageCtrl.ShowMessage(this,"请填写完整每个选项!");
					return;
				}
			}
			string strtmda="";
			for(int i=1;i<=int.Parse(this.txtdcdasm.SelectedValue);i++)
			{
				TextBox tt=(TextBox)this.Page.FindControl("txtdctmda"+i.ToString());
				// Commas typed inside an option become full-width commas so the joined value
				// splits back into the same count; options "A,B" and "C" are stored as "A，B,C".
				strtmda+=tt.Text.Trim().Replace(",","，")+",";
			}
			// Removes the separator left after the last option.
			strtmda=strtmda.Substring(0,strtmda.Length-1);
			string strzdy="";
			if(this.txtdczdy.Checked)
				strzdy="1";
			else
				strzdy="0";
			// A filled txtdctmid, set by dgData_UpdateCommand, selects update; otherwise a new row
			// is added under txtdcid.
			if(this.txtdctmid.Text.Length>0)
			{
				string updatesql="update dcdetail set dcid="+int.Parse(this.txtdcid.Text)+",dctmnr='"+SqlText(this.txtdctmnr.Text)+"',dcdasm="+int.Parse(this.txtdcdasm.SelectedValue)+",";
				updatesql+="dctmlx='"+SqlText(this.txttmlx.SelectedValue)+"',dczdy="+strzdy+",";
				updatesql+="dctmda='"+SqlText(strtmda)+"'";
				updatesql+=" where dctmid="+int.Parse(this.txtdctmid.Text)+"";
				GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(), CommandType.Text,updatesql);
			}
			else
			{
                string insertsql = "insert into dcdetail(DCtmnr,DCtmda,DCdasm,DCtmlx,DCid,DCzdy) ";
				insertsql+="values ('"+SqlText(this.txtdctmnr.Text)+"','"+SqlText(strtmda)+"',"+int.Parse(this.txtdcdasm.SelectedValue)+",'"+SqlText(this.txttmlx.SelectedValue)+"',";
				insertsql+=int.Parse(this.txtdcid.Text)+","+strzdy+")";
				GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(), CommandType.Text,insertsql);
			}
	
		}
		#endregion

		/// <summary>
		/// The redirect ends the response only after a successful save; on failure the page stays
		/// with its message.
		/// </summary>
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			//添加主表记录
			if(this.save())
			//　返回列表页
			Response.Redirect("dcpglist.aspx",true);
		}

		/// <summary>
		/// save runs first so a new main row gets an id before the item references it, then the
		/// form is cleared and the grid rebound.
		/// </summary>
		private void btnSaveTm_Click(object sender, System.EventArgs e)
		{
			if(this.save())
			{
				savetm();
				this.btncancelmodtm_Click(null,null);
				this.BindGrid();
			}
		}



		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The grid's update command serves as the edit trigger; the clicked row's key selects
			// the dcdetail row.
			DataSet ds=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text,"select * from dcdetail where dctmid ="+this.dgData.DataKeys[e.Item.ItemIndex].ToString()+" order by dcid desc");
			this.txtdctmnr.Text=ds.Tables[0].Rows[0]["dctmnr"].ToString();
			this.txtdcdasm.SelectedValue=ds.Tables[0].Rows[0]["dcdasm"].ToString();
			// Shows the option rows for the stored count before the boxes are filled.
			this.txtdcdasm_SelectedIndexChanged(null,null);
			this.txttmlx.SelectedValue=ds.Tables[0].Rows[0]["dctmlx"].ToString();
			this.txtdczdy.Checked=ds.Tables[0].Rows[0]["dczdy"].ToString()=="1"?true:false;

			string strda=ds.Tables[0].Rows[0]["dctmda"].ToString();
			string[] arrda=strda.Split(',');
			// Each stored option fills the box with the same position, so part 1 goes to
			// txtdctmda1.
			for(int i=1;i<=arrda.Length;i++)
			{
				TextBox tt=(TextBox)this.Page.FindControl("txtdctmda"+i.ToString());
				tt.Text=arrda[i-1];
			}
			this.txtdctmid.Text=ds.Tables[0].Rows[0]["dctmid"].ToString();
			// Also sets txtdcid from the row, so the following savetm keeps the item under the
			// same main id.
			this.txtdcid.Text=ds.Tables[0].Rows[0]["dcid"].ToString();
			this.btnmodtm.Visible=true;
			this.btncancelmodtm.Visible=true;
			this.btnSaveTm.Visible=false;
		}

		private void txtdcdasm_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// With 4 selected, Tr1 to Tr4 are shown and Tr5 to Tr10 hidden.
			int intda=int.Parse(this.txtdcdasm.SelectedValue);
			for(int i=1;i<=intda;i++)
			{
				//显示数据行
				System.Web.UI.HtmlControls.HtmlTableRow	tm=(System.Web.UI.HtmlControls.HtmlTableRow)this.Page.FindControl("Tr"+i.ToString());
				tm.Visible=true;
			}
			intda++;
			for(;intda<=10;intda++)
			{
				//隐藏数据行
				System.Web.UI.HtmlControls.HtmlTableRow	tm=(System.Web.UI.HtmlControls.HtmlTableRow)this.Page.FindControl("Tr"+intda.ToString());
				tm.Visible=false;
			}
		}

		private void btnmodtm_Click(object sender, System.EventArgs e)
		{
			// Unlike btnSaveTm_Click, save is not called here, so only the item row is written.
			savetm();
			this.btncancelmodtm_Click(null,null);
			this.BindGrid();
			this.btnmodtm.Visible=false;
			this.btncancelmodtm.Visible=false;
			this.btnSaveTm.Visible=true;
		}

		private void btncancelmodtm_Click(object sender, System.EventArgs e)
		{
			this.txtdctmnr.Text="";
			// Resets to the default of four options and type 1, and empties all ten boxes so stale
			// text from an edit is not reused.
			this.txtdcdasm.SelectedValue="4";
			this.txtdcdasm_SelectedIndexChanged(null,null);
			this.txttmlx.SelectedValue="1";
			this.txtdczdy.Checked=false;
			for(int i=1;i<=10;i++)
			{
				TextBox tt=(TextBox)this.Page.FindControl("txtdctmda"+i.ToString());
				tt.Text="";
			}
			this.txtdctmid.Text="";
			this.btnmodtm.Visible=false;
			this.btncancelmodtm.Visible=false;
			this.btnSaveTm.Visible=true;
		}

		private void lnkExit_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("dcpglist.aspx");
		}

		private void tdyhfw_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The select button is enabled only when the second choice of tdyhfw is selected.
			this.btnxzyh.Enabled=this.tdyhfw.SelectedIndex==1?true:false;
		}

		private void selemp_Click(object sender, System.EventArgs e)
		{
			// save writes dcren rows only when txtdcfw is not blank, so this copy must happen
			// after choosing ids.
			this.txtdcfw.Text=this.txtname1.Text;
		}

	}
}
