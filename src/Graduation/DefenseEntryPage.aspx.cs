/*
 * Shows one student's thesis-defense record, chosen by the xh query string, and lets the user keep
 * a grid of committee rows and save the vote result. On the first request, Page_Load fills labels
 * from a student join, prefills saved vote fields from xw_lwdbxx, replaces the committee counts
 * with live counts from by_dbwyhxx, then binds the grid. Grid edits, adds and deletes go through
 * the LogicLayer by_dbwyhxx class and redraw through BindData, and updates also recount the
 * members. cmdAdd_Click checks the member count, the vote totals and a two-thirds agree ratio
 * before it adds or updates the xw_lwdbxx row. StudentNoLabel.Text is the key that every grid
 * query and save reads, so it must be set on the first load before the other handlers run.
 */
namespace Gmis.Graduation
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Nsoft.Common;

	public class DefenseEntryPage : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.DropDownList DegreeCodeList;
		protected System.Web.UI.WebControls.TextBox SeniorCountBox;
		protected System.Web.UI.WebControls.TextBox DeputySeniorCountBox;
		protected System.Web.UI.WebControls.TextBox OtherCountBox;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator5;
		protected System.Web.UI.WebControls.TextBox VotingCountBox;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator6;
		protected System.Web.UI.WebControls.DropDownList ThesisDefenseGradeList;
		protected System.Web.UI.WebControls.TextBox DefenseOpinionBox;
		protected System.Web.UI.WebControls.DropDownList DegreeAwardMonthList;
		protected System.Web.UI.WebControls.TextBox ExcludedVotesBox;
		protected System.Web.UI.WebControls.TextBox AttendeeCountBox;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator7;
		protected System.Web.UI.WebControls.TextBox NonVotingCountBox;
		/// <summary>
		/// Agree count: summed into the vote total, divided by AttendeeCountBox for the two-thirds
		/// rule and saved as tys.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txttyrs;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator8;
		protected System.Web.UI.WebControls.CompareValidator CompareValidator1;
		protected System.Web.UI.WebControls.TextBox ValidVotesBox;
		protected System.Web.UI.WebControls.TextBox DisagreeCountBox;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator9;
		protected System.Web.UI.WebControls.CompareValidator CompareValidator2;
		protected System.Web.UI.WebControls.TextBox ValidVotesBox2;
		protected System.Web.UI.WebControls.TextBox AbstainCountBox;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator10;
		protected System.Web.UI.WebControls.CompareValidator CompareValidator3;
		protected System.Web.UI.WebControls.TextBox MaxScoreBox;
		protected System.Web.UI.WebControls.TextBox txtsynd;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator12;
		protected System.Web.UI.WebControls.TextBox MinScoreBox;
		protected System.Web.UI.WebControls.TextBox BatchBox;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.TextBox AverageScoreBox;
		protected System.Web.UI.WebControls.TextBox RemarksBox;
		/// <summary>
		/// Key for every by_dbwyhxx query and for the xw_lwdbxx save; filled on the first load and
		/// read back on postbacks.
		/// </summary>
		protected System.Web.UI.WebControls.Label StudentNoLabel;
		protected System.Web.UI.WebControls.Label lblid;
		protected System.Web.UI.WebControls.Label StudentNameLabel;
		protected System.Web.UI.WebControls.Label StudentTypeLabel;
		protected System.Web.UI.WebControls.Label SupervisorNameLabel;
		protected System.Web.UI.WebControls.Label ThesisTitleLabel;
		protected System.Web.UI.WebControls.Label MajorNameLabel;
		protected System.Web.UI.WebControls.Label lblyx;
		protected System.Web.UI.WebControls.TextBox DefenseDateBox;
		protected System.Web.UI.WebControls.LinkButton cmdexit;
		protected System.Web.UI.WebControls.Label StudentTypeCodeLabel;
		protected System.Web.UI.WebControls.Label SupervisorCodeLabel;
		/// <summary>
		/// Holds yxsh from the student query; copied into each saved committee row as ssyx.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblyx1;
		protected System.Web.UI.WebControls.Label MajorCodeLabel;
		protected System.Web.UI.WebControls.Label lbllwid;
		/// <summary>
		/// Its Items count is the member count that cmdAdd_Click tests; columns 11 and 12 are
		/// hidden once the result is locked.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.Label lblstatus;
		protected System.Web.UI.WebControls.TextBox OtherMembersBox;
		protected System.Web.UI.WebControls.DropDownList DefenseResultList;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator5;
		protected System.Web.UI.WebControls.TextBox DoctoralSupervisorCountBox;
		/// <summary>
		/// Filled from the dslb='1' count and saved as dbggs.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox MasterSupervisorCountBox;
		protected System.Web.UI.WebControls.ValidationSummary valSum;
	
		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. ab'c
		/// becomes ab''c; a null value throws NullReferenceException.
		/// </summary>
		private static string SqlText(string value)
		{
			return value.Replace("'","''");
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The setup below runs only on the first request; on postbacks the handlers refresh
			// the grid themselves through BindData.
			if (!Page.IsPostBack)
			{
				lblstatus.Text="未录入，请录入答辩讨论结果信息";
				// Without an xh value, the student, result and count queries are all skipped and
				// only BindData runs.
				if (ts.IsNull(Request.QueryString["xh"],"").ToString()!="")
				{

					// Left joins keep the xj row even when a joined table has no match; the last
					// join compares the first character of xsfl, prefixed to zydm, against
					// v_zy.id.
					string sql="select a.xh,a.xm,a.xslb xslbm,b.xslb,a.dsbh,c.dsxm,d.lwtm,a.yxsh,e.xsmc,a.zydm,f.zymc from xj a left join dm_xslb b on a.xslb=b.xslbm";
					sql+=" left join xk_dsxx c on a.dsbh=c.dsbh left join xj_dblwxxb d on a.xh=d.xh left join py_xs e on a.yxsh=e.xsbh left join v_zy f";
					sql=sql+" on left(a.xsfl,1)+a.zydm=f.id where a.xh='"+SqlText(ts.IsNull(Request.QueryString["xh"],"").ToString())+"'";
					DataTable dt1=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,sql).Tables[0];
					// When no xj row matches, the labels keep their markup defaults.
					if(dt1.Rows.Count>0)
					{
						DataRow dr1=dt1.Rows[0];
						StudentNoLabel.Text=dr1["xh"].ToString();
						StudentNameLabel.Text=dr1["xm"].ToString();
						SupervisorNameLabel.Text=dr1["dsxm"].ToString();
						SupervisorCodeLabel.Text=dr1["dsbh"].ToString();
						StudentTypeLabel.Text=dr1["xslb"].ToString();
						StudentTypeCodeLabel.Text=dr1["xslbm"].ToString();
						MajorNameLabel.Text=dr1["zymc"].ToString();
						MajorCodeLabel.Text=dr1["zydm"].ToString();
						ThesisTitleLabel.Text=dr1["lwtm"].ToString();
						lblyx.Text=dr1["xsmc"].ToString();
						lblyx1.Text=dr1["yxsh"].ToString();
					}
					// A saved result, if one exists, prefills the vote fields; only the first row
					// is read.
					sql="select * from xw_lwdbxx where xh='"+SqlText(ts.IsNull(Request.QueryString["xh"],"").ToString())+"'";
					dt1=new System.Data.DataTable();
					dt1=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,sql).Tables[0];
					if(dt1.Rows.Count>0)
					{
						DataRow dr1=dt1.Rows[0];
						DateTime dbrq;
						// Reformats the stored date as yyyy-MM-dd; a null or unparsable value
						// leaves the box unchanged.
						if(DateTime.TryParse(dr1["dbrq"].ToString(),out dbrq)) DefenseDateBox.Text=dbrq.ToString("yyyy-MM-dd");
						SeniorCountBox.Text=dr1["dbjss"].ToString();
						DoctoralSupervisorCountBox.Text=dr1["dbbds"].ToString();
						DeputySeniorCountBox.Text=dr1["dbfjss"].ToString();
						AttendeeCountBox.Text=dr1["cjbjs"].ToString();
						txttyrs.Text=dr1["tys"].ToString();
						DisagreeCountBox.Text=dr1["fds"].ToString();
						AbstainCountBox.Text=dr1["qqs"].ToString();
						OtherMembersBox.Text=dr1["dbqts"].ToString();
						// Selects each list item whose value equals dbcj; when no value matches,
						// this loop selects nothing.
						for (int i=0;i<this.DefenseResultList.Items.Count;i++)
						{
							if(this.DefenseResultList.Items[i].Value==dr1["dbcj"].ToString())
								this.DefenseResultList.Items[i].Selected=true;
						}
						// A dbwyhbh of '1' locks the page by disabling the grid, its columns 11
						// and 12, the save button and the vote inputs. cmdAdd_Click writes '0' on
						// each save.
						if(dr1["dbwyhbh"].ToString()=="1")
						{
							this.lblstatus.Text="录入的结果已审核,已经提交(不能修改信息)";
							dgData.Enabled=false;
							dgData.Columns[11].Visible=false;
							dgData.Columns[12].Visible=false;
							this.cmdAdd.Enabled=false;
							this.DefenseDateBox.Enabled=false;
							this.SeniorCountBox.Enabled=false;
							this.DoctoralSupervisorCountBox.Enabled=false;
							this.AttendeeCountBox.Enabled=false;
							this.DeputySeniorCountBox.Enabled=false;
							this.txttyrs.Enabled=false;
							this.DisagreeCountBox.Enabled=false;
							this.AbstainCountBox.Enabled=false;
							this.OtherMembersBox.Enabled=false;
							this.DefenseResultList.Enabled=false;
						}
						else
							this.lblstatus.Text="录入结果待审核(可以修改信息)";

					}
					sql="";

					DataSet ds2;


					// Counts this bh's committee rows by zw ('1', '2', '3') and by dslb ('2', '1')
					// in one result row. For example, two rows with zw='1' and one with zw='3'
					// give zgrs 2, fgrs 0 and qtrs 1. These counts replace any values loaded from
					// xw_lwdbxx above.
					sql="select (select count(*) from by_dbwyhxx where zw='1' and bh='"+SqlText(StudentNoLabel.Text)+"') zgrs,(select count(*) from by_dbwyhxx where zw='2'  and bh='"+SqlText(StudentNoLabel.Text)+"') fgrs,";
					sql=sql+"(select count(*) from by_dbwyhxx where zw='3'  and bh='"+SqlText(StudentNoLabel.Text)+"') qtrs,(select count(*) from by_dbwyhxx where dslb='2'  and bh='"+SqlText(StudentNoLabel.Text)+"') bds,(select count(*) from by_dbwyhxx where dslb='1'  and bh='"+SqlText(StudentNoLabel.Text)+"') sds";
					ds2=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,sql);
					if(ds2.Tables[0].Rows.Count>0)
					{
						this.SeniorCountBox.Text=ds2.Tables[0].Rows[0]["zgrs"].ToString();
						this.DeputySeniorCountBox.Text=ds2.Tables[0].Rows[0]["fgrs"].ToString();
						this.DoctoralSupervisorCountBox.Text=ds2.Tables[0].Rows[0]["bds"].ToString();
						this.OtherMembersBox.Text=ds2.Tables[0].Rows[0]["qtrs"].ToString();
						this.MasterSupervisorCountBox.Text=ds2.Tables[0].Rows[0]["sds"].ToString();
					}

				}
				// Runs after StudentNoLabel is set, because the grid query keys on that label.
				BindData();
			}
		}
		/// <summary>
		/// Binds the grid to all by_dbwyhxx rows for the label's bh and adds text columns sfzx1,
		/// zw1 and dslb1. Any sfzx other than '1' shows 否, and an unlisted zw or dslb gives NULL.
		/// </summary>
		private void BindData()
		{
			dgData.DataSource =  GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text
				,"select *"+
				",case sfzx when '1' then '是' else '否' end sfzx1"+
				",case zw when '1' then '正高' when '2' then '副高' when '3' then '其他' end zw1"+
				",case dslb when '1' then '硕导' when '2' then '博导' when '3' then '其他' end dslb1"+
				" from by_dbwyhxx where bh='"+SqlText(StudentNoLabel.Text)+"'").Tables[0].DefaultView;
			dgData.DataBind();

		}
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// Page_Load and the button and grid handlers run only because InitializeComponent
			// attaches them here.
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.cmdexit.Click += new System.EventHandler(this.cmdexit_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
			this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Validates in three stages before saving. The first block parses the four counts and
		/// checks the member minimums and the vote total, and any exception there shows the generic
		/// number alert. Next, the grid row count is compared with the attendee count. Last, the
		/// two-thirds agree ratio is applied.
		/// </summary>
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			// The member count is the number of rows the grid currently holds.
			int i_rows=dgData.Items.Count;
			try
			{
				decimal i_sjcjbjs=decimal.Parse(AttendeeCountBox.Text);
				decimal i_sjcjtps=decimal.Parse(txttyrs.Text);
				decimal i_sjfcjtps=decimal.Parse(DisagreeCountBox.Text);
				decimal i_cjtps=decimal.Parse(AbstainCountBox.Text);
				decimal i_cxrs;

				// Total votes cast: 4 agree + 1 disagree + 1 abstain = 6, which the check below
				// rejects when there are 5 attendees.
				i_cxrs=i_sjcjtps+i_sjfcjtps+i_cjtps;

				string xslb;
				xslb=GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),CommandType.Text,"select xsfl from xj where xh='"+SqlText(ts.IsNull(Request.QueryString["xh"],"").ToString())+"'").ToString();

				// Codes '10' and '20' need at least three grid rows and '11' needs at least five;
				// any other code skips both minimums.
				if((xslb=="10"||xslb=="20") && i_rows<3)
					{
						Response.Write("<script>alert('硕士生答辩出席人数至少3人!');</script>");
						return;
					}
					if((xslb=="11") && i_rows<5)
					{
						Response.Write("<script>alert('博士生答辩出席人数至少5人!');</script>");
						return;
					}
					
				if(i_sjcjbjs<i_cxrs)
				{
					Response.Write("<script>alert('参加投票人数不能大于出席人数!');</script>");
					return;
				}
				}
			catch
			{
				Response.Write("<script>alert('请输入正确数值!');</script>");
				return;
			}
			// Rejects more attendees than listed members, e.g. 5 attendees with 4 grid rows.
			if(i_rows<int.Parse(AttendeeCountBox.Text))
				Response.Write("<script>alert('参加表决人数不能大于总人数,请修改后保存！');</script>");
			else
			{
				double i_cytps=double.Parse(txttyrs.Text.Trim());
				double i_cjrs=double.Parse(AttendeeCountBox.Text.Trim());
				double l_ltbl=0;
				// Zero attendees leaves the ratio at 0, so only a 不合格 result can then be saved.
				if(i_cjrs>0)
					l_ltbl=i_cytps/i_cjrs;
				// Any result other than 不合格 needs agree/attendees of at least 2/3: 5 of 7 (0.714)
				// passes and 4 of 7 (0.571) is rejected.
				if(l_ltbl<2.0/3 && this.DefenseResultList.SelectedValue!="不合格")
					Response.Write("<script>alert('同意人数未超过总人数的2/3,请正确输入答辩成绩后,再提交保存!');</script>");
				else
				{
					// Starts from the stored details, so fields not assigned below keep whatever
					// GetDetails returned.
					LogicLayer.xw_lwdbxxDetails m=new LogicLayer.xw_lwdbxx().GetDetails(StudentNoLabel.Text);
					try
					{
						m.xh=this.StudentNoLabel.Text;
						m.dbrq=this.DefenseDateBox.Text;
						m.dbjss=this.SeniorCountBox.Text;
						m.dbbds=this.DoctoralSupervisorCountBox.Text;
						m.dbfjss=this.DeputySeniorCountBox.Text;
						m.cjbjs=this.AttendeeCountBox.Text;
						m.tys=this.txttyrs.Text;
						m.fds=this.DisagreeCountBox.Text;
						m.qqs=this.AbstainCountBox.Text;
						// dbjl is '0' only for 不合格 and '1' for every other result.
						if(this.DefenseResultList.SelectedValue=="不合格")
							m.dbjl="0";
						else
							m.dbjl="1";
						// Resets the lock flag that Page_Load tests, so the record shows as
						// awaiting review and stays editable.
						m.dbwyhbh="0";
						m.dbqts=this.OtherMembersBox.Text;
						m.dbcj=this.DefenseResultList.SelectedValue;
						m.dbggs=this.MasterSupervisorCountBox.Text;
					}
					catch
					{
                        
					}
					try
					{
						// Existence is checked by the xh query string while m.xh comes from
						// StudentNoLabel; an existing row is updated, and otherwise a new one is
						// added.
						DataTable dt3=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select xh from xw_lwdbxx where xh='"+SqlText(ts.IsNull(Request.QueryString["xh"],"").ToString())+"'").Tables[0];
						if(dt3.Rows.Count>0)
							new LogicLayer.xw_lwdbxx().Update(m);
							else if(dt3.Rows.Count==0)
							new LogicLayer.xw_lwdbxx().Add(m);

						PageCtrl.ShowMessage(this, "保存成功!");
					}
					catch(Exception ex)
					{
						Response.Write("<script language=javascript>alert('保存出错!"+ts.StringToAlert(ex.Message)+"');</script>");
					}
				}
				}
		}

		private void cmdexit_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("../index.aspx");
		}

		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The grid must be rebound to redraw the row in display mode.
			this.dgData.EditItemIndex = -1;
			BindData();
		}
	
		/// <summary>
		/// Sets the edit row and rebinds, and only then copies the hidden label codes into that
		/// row's checkbox and lists, because rebinding recreates those controls.
		/// </summary>
		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			this.dgData.EditItemIndex = e.Item.ItemIndex;
			BindData();
			// Rows that lack the edit controls are skipped by the null checks.
			foreach (System.Web.UI.WebControls.DataGridItem dgi in this.dgData.Items)
			{
				System.Web.UI.WebControls.CheckBox chk = (System.Web.UI.WebControls.CheckBox)dgi.FindControl("chksfzx1"); 
				System.Web.UI.WebControls.Label lblsfzx = (System.Web.UI.WebControls.Label)dgi.FindControl("lblzx"); 
				if (chk != null && lblsfzx !=null)
				{
					// Only the exact text '1' ticks the checkbox.
					if (lblsfzx.Text.Trim()=="1")
						chk.Checked = true;
					else
						chk.Checked = false;
				}

				System.Web.UI.WebControls.DropDownList zw1 = (System.Web.UI.WebControls.DropDownList)dgi.FindControl("drozw1"); 
				System.Web.UI.WebControls.Label lblzw = (System.Web.UI.WebControls.Label)dgi.FindControl("lblzw"); 
				if (zw1!= null && lblzw !=null)
				{
					// Selects the first item whose value matches; with no match, the list keeps
					// its default selection.
					for (int j =0;j<=zw1.Items.Count-1;j++)
					{
						if (zw1.Items[j].Value == lblzw.Text.Trim())
						{
							zw1.Items[j].Selected = true;
							break;
						}
					}

				}
				System.Web.UI.WebControls.DropDownList dslb1 = (System.Web.UI.WebControls.DropDownList)dgi.FindControl("drpdslb1"); 
				System.Web.UI.WebControls.Label lbldslb = (System.Web.UI.WebControls.Label)dgi.FindControl("lbldslb"); 
				if (dslb1!= null && lbldslb !=null)
				{
					for (int j=0;j<=dslb1.Items.Count-1;j++)
					{
						if (dslb1.Items[j].Value == lbldslb.Text.Trim())
						{
							dslb1.Items[j].Selected=true;
							break;
						}
					}

				}
			}

		}
	
		/// <summary>
		/// Handles both editing and adding. With an edit row active, it reads the '1'-suffixed edit
		/// controls and the row's data key, then calls Update. Otherwise it reads the unsuffixed
		/// controls of the item that raised the command and calls Add.
		/// </summary>
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			LogicLayer.by_dbwyhxxDetails m=new LogicLayer.by_dbwyhxxDetails();

			System.Web.UI.WebControls.TextBox txtmc;
			System.Web.UI.WebControls.DropDownList drozw;
			System.Web.UI.WebControls.DropDownList drpdslb;
			System.Web.UI.WebControls.TextBox txtlxdh;
			System.Web.UI.WebControls.TextBox txtgzdw;
			System.Web.UI.WebControls.TextBox txtbz;
			System.Web.UI.WebControls.CheckBox chksfzx;

			if(dgData.EditItemIndex>=0)
			{
				// Stops if the item that raised the command is not one of the grid's data rows.
				if (e.Item.ItemIndex < 0 || e.Item.ItemIndex >= dgData.Items.Count)
					return;			
				txtmc = (System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtmc1"); 
				drozw = (System.Web.UI.WebControls.DropDownList)e.Item.FindControl("drozw1"); 
				drpdslb = (System.Web.UI.WebControls.DropDownList)e.Item.FindControl("drpdslb1"); 
				txtlxdh = (System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtlxdh1"); 
				txtgzdw = (System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtgzdw1"); 
				chksfzx=(System.Web.UI.WebControls.CheckBox)e.Item.FindControl("chksfzx1");
				txtbz = (System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtbz1"); 
				m.xh=dgData.DataKeys[e.Item.ItemIndex].ToString();
			}
			else
			{
				txtmc = (System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtmc"); 
				drozw = (System.Web.UI.WebControls.DropDownList)e.Item.FindControl("drozw"); 
				drpdslb = (System.Web.UI.WebControls.DropDownList)e.Item.FindControl("drpdslb"); 
				txtlxdh = (System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtlxdh"); 
				txtgzdw = (System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtgzdw"); 
				chksfzx=(System.Web.UI.WebControls.CheckBox)e.Item.FindControl("chksfzx");
				txtbz = (System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtbz"); 
			}

			// A blank name only shows an alert; edit mode and the grid stay as they are.
			if(txtmc.Text.Trim()=="")
			{
				Response.Write("<script language=javascript>alert('请输入姓名!');</script>");
			}
			else
			{
				// bh and mc link the committee row to this student's labels.
				m.bh=StudentNoLabel.Text;
				m.mc=StudentNameLabel.Text;
				m.zcry=txtmc.Text;
				m.zw=drozw.SelectedValue;
				m.lxdh=txtlxdh.Text;
				m.gzdw=txtgzdw.Text;
				m.ssyx=lblyx1.Text;
				m.bz=txtbz.Text;
				m.dslb=drpdslb.SelectedValue;

				// Ticking sfzx first clears it on every row for this bh, so the saved row is left
				// as the only one flagged.
				if(chksfzx.Checked==true)
				{
					string sql="update by_dbwyhxx set sfzx='0' where bh='"+SqlText(StudentNoLabel.Text)+"'";
					GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text,sql);
				}
				m.sfzx=chksfzx.Checked==true?"1":"0";
				if(dgData.EditItemIndex>=0)
				{
					new LogicLayer.by_dbwyhxx().Update(m);
				}
				else
				{
					new LogicLayer.by_dbwyhxx().Add(m);
				}

				{
					string sql="";

					DataSet ds2;


					// Recounts after the save so the count boxes match the changed grid; this is
					// the same query Page_Load runs.
					sql="select (select count(*) from by_dbwyhxx where zw='1' and bh='"+SqlText(StudentNoLabel.Text)+"') zgrs,(select count(*) from by_dbwyhxx where zw='2'  and bh='"+SqlText(StudentNoLabel.Text)+"') fgrs,";
					sql=sql+"(select count(*) from by_dbwyhxx where zw='3'  and bh='"+SqlText(StudentNoLabel.Text)+"') qtrs,(select count(*) from by_dbwyhxx where dslb='2'  and bh='"+SqlText(StudentNoLabel.Text)+"') bds,(select count(*) from by_dbwyhxx where dslb='1'  and bh='"+SqlText(StudentNoLabel.Text)+"') sds";
					ds2=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,sql);
					if(ds2.Tables[0].Rows.Count>0)
					{
						this.SeniorCountBox.Text=ds2.Tables[0].Rows[0]["zgrs"].ToString();
						this.DeputySeniorCountBox.Text=ds2.Tables[0].Rows[0]["fgrs"].ToString();
						this.DoctoralSupervisorCountBox.Text=ds2.Tables[0].Rows[0]["bds"].ToString();
						this.OtherMembersBox.Text=ds2.Tables[0].Rows[0]["qtrs"].ToString();
						this.MasterSupervisorCountBox.Text=ds2.Tables[0].Rows[0]["sds"].ToString();
					}

				}


				// Leaves edit mode and rebinds so the new or changed row shows.
				dgData.EditItemIndex = -1;
				BindData();
			}
		}
	
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Deletes by the row's data key, then rebinds the grid.
			string sid=dgData.DataKeys[e.Item.ItemIndex].ToString();
			new LogicLayer.by_dbwyhxx().Delete(sid);
			BindData();
		}
	
		/// <summary>
		/// Fires for every grid item, including header and footer rows. Only data items (ItemIndex
		/// 0 or more) get the hover colours, while the label translations and the delete
		/// confirmation apply wherever those controls are found.
		/// </summary>
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}

			System.Web.UI.WebControls.Label lblsfzx=(System.Web.UI.WebControls.Label)e.Item.FindControl("lblsfzx");
			if (lblsfzx!=null)
			{
				if(lblsfzx.Text=="1")
				{
					lblsfzx.Text="是";
				}
				else
					lblsfzx.Text="否";
			}

			System.Web.UI.WebControls.Label lblzw=(System.Web.UI.WebControls.Label)e.Item.FindControl("lblzw");
			if (ts.IsNull(lblzw,"").ToString()!="")
			{
				// The checks run in order on the label's text, so once '1' becomes 正高 the later
				// checks no longer match.
				if(lblzw.Text=="1")
					lblzw.Text="正高";
				if(lblzw.Text=="2")
					lblzw.Text="副高";
				if(lblzw.Text=="3")
					lblzw.Text="其他";
			}

			System.Web.UI.WebControls.Label lbldslb=(System.Web.UI.WebControls.Label)e.Item.FindControl("lbldslb");
			if (ts.IsNull(lbldslb,"").ToString()!="")
			{
				if(lbldslb.Text=="1")
					lbldslb.Text="硕导";
				if(lbldslb.Text=="2")
					lbldslb.Text="博导";
				if(lbldslb.Text=="3")
					lbldslb.Text="其他";
			}

			// If the user cancels the confirm dialog, it returns false and the delete postback
			// does not happen.
			System.Web.UI.WebControls.LinkButton lbt1=(System.Web.UI.WebControls.LinkButton)e.Item.FindControl("LinkButton1");
			if(lbt1!=null)
				lbt1.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}
	}
}
