/*
 * Shows one record, looked up by the "id" query string, so that its defense committee and vote
 * results can be reviewed and submitted. Page_Load fills read-only labels from joined lookup
 * tables and the vote boxes from any saved xw_lwdbxx row. It then overwrites the member-count
 * boxes with counts taken from by_dbwyhxx. After load, lblxh.Text is the key that every grid
 * query, committee edit and submission uses. The grid handlers add, edit and delete by_dbwyhxx
 * rows and rebind each time. cmdAdd_Click checks the counts, saves xw_lwdbxx with dbwyhbh "1"
 * (which locks the page on later loads), marks xj_dblwxxb and redirects according to the "exit"
 * query string.
 */
using System;
using System.Data;
using LogicLayer;
using GmisData;
using Nsoft;
using Nsoft.Common;
using Infragistics.WebUI.UltraWebGrid;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Gmis.Degree
{
	/// <summary>
	/// Every handler after the first request reads the record key back from lblxh, which Page_Load
	/// fills and view state carries across postbacks.
	/// </summary>
	public class dbtljgsh : PageBase
	{
		/// <summary>
		/// Page_Load gives this button a confirm prompt, and disables it once the saved record has
		/// dbwyhbh "1".
		/// </summary>
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		
		protected System.Web.UI.WebControls.DropDownList txtxwhdm;

		/// <summary>
		/// Like txtfjsrs, txtbdrs, txtqt and txtqzsd, this box is overwritten with a count from
		/// by_dbwyhxx on first load and after each grid update, so a value typed by hand does not
		/// survive.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtjsrs;
		protected System.Web.UI.WebControls.TextBox txtfjsrs;
		protected System.Web.UI.WebControls.TextBox txtqtrs;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator5;
		protected System.Web.UI.WebControls.TextBox txtcjtprs;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator6;
		protected System.Web.UI.WebControls.DropDownList txtlwdbcj;
		protected System.Web.UI.WebControls.TextBox txtwjccqk;
		protected System.Web.UI.WebControls.DropDownList txtxwsyyf;
		protected System.Web.UI.WebControls.TextBox txtsxwyytkcj;
		/// <summary>
		/// Attendance count, parsed as dec1 and as mct in cmdAdd_Click; it must not exceed the
		/// number of grid rows.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtcxrs;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator7;
		protected System.Web.UI.WebControls.TextBox txtwkjsjdjzs;
		/// <summary>
		/// Numerator of the two-thirds check in cmdAdd_Click.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txttyrs;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator8;
		protected System.Web.UI.WebControls.CompareValidator CompareValidator1;
		protected System.Web.UI.WebControls.TextBox txtyxxf;
		protected System.Web.UI.WebControls.TextBox txtbtyrs;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator9;
		protected System.Web.UI.WebControls.CompareValidator CompareValidator2;
		protected System.Web.UI.WebControls.TextBox txtyxxf1;
		protected System.Web.UI.WebControls.TextBox txtqqrs;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator10;
		protected System.Web.UI.WebControls.CompareValidator CompareValidator3;
		protected System.Web.UI.WebControls.TextBox txtzgf;
		protected System.Web.UI.WebControls.TextBox txtsynd;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator12;
		protected System.Web.UI.WebControls.TextBox txtzdf;
		protected System.Web.UI.WebControls.TextBox txtpc;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.TextBox txtpjf;
		protected System.Web.UI.WebControls.TextBox txtbz;
		/// <summary>
		/// Holds the xh used as bh in every by_dbwyhxx query and as the key for the save.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblxh;
		protected System.Web.UI.WebControls.Label lblid;
		protected System.Web.UI.WebControls.Label lblxm;
		/// <summary>
		/// In each label pair, the one whose name ends in 1 holds the code and the other holds the
		/// display name; of the codes, only lblyx1 is written back, as ssyx.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblxslx;
		protected System.Web.UI.WebControls.Label lblds;
		protected System.Web.UI.WebControls.Label lbllwtm;
		protected System.Web.UI.WebControls.Label lblzy;
		protected System.Web.UI.WebControls.Label lblyx;
		protected System.Web.UI.WebControls.TextBox txtdbrq;
		protected System.Web.UI.WebControls.Label lblxslx1;
		protected System.Web.UI.WebControls.Label lblds1;
		protected System.Web.UI.WebControls.Label lblyx1;
		protected System.Web.UI.WebControls.Label lblzy1;
		protected System.Web.UI.WebControls.Label lbllwid;
		/// <summary>
		/// Lists the by_dbwyhxx rows for lblxh; DataKeys supplies the id used by update and delete.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.Label lblstatus;
		/// <summary>
		/// Selected in Page_Load by matching item values against the saved dbcj.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList drpdbcj;
		protected System.Web.UI.WebControls.TextBox txtqt;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator5;
		protected System.Web.UI.WebControls.RadioButtonList rbldbjl;
		/// <summary>
		/// Filled from the dslb='1' count and saved as dbggs.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtqzsd;
		protected System.Web.UI.WebControls.TextBox txtbdrs;
		protected System.Web.UI.WebControls.LinkButton cmdexit;
		protected System.Web.UI.WebControls.ValidationSummary valSum;
	
		/// <summary>
		/// On postbacks nothing here runs, so the grid and labels rely on view state until a
		/// handler rebinds.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!this.Page.IsPostBack)
			{
				// Without an id none of the lookups run; only BindData does, keyed on whatever
				// lblxh holds.
				if(ts.IsNull(Request.QueryString["id"],"").ToString()!="")
				{
					// A false answer from confirm cancels the postback, so cmdAdd_Click never
					// runs.
					cmdAdd.Attributes.Add("onclick","return confirm('提交通过后不可以修改,确定信息输入正确，提交通过吗?')");
					// The left joins keep the xj row even when a lookup table has no match, which
					// leaves the matching label empty rather than dropping the record.
					string strSql="select a.xh,a.xm,a.xslb xslbm,b.xslb,a.dsbh,c.dsxm,d.lwtm,a.yxsh,e.xsmc,a.zydm,f.zymc zymc from xj a left join dm_xslb b on a.xslb=b.xslbm" ;
					strSql +=" left join xk_dsxx c on a.dsbh=c.dsbh left join xj_dblwxxb d on a.xh=d.xh left join py_xs e on a.yxsh=e.xsbh left join v_zy f" ;
					// v_zy is matched on the first character of xsfl joined to zydm; for example
					// xsfl "10" and zydm "0812" give "10812".
					strSql +=" on left(a.xsfl,1)+a.zydm=f.id where a.xh='"+SqlText(ts.IsNull(Request.QueryString["id"],"").ToString())+"'";

					DataTable objDateTable=SqlData.ExecuteDataset(DbConfig.GetSetting(),	CommandType.Text, strSql).Tables[0];
					// If no xj row matches, the labels keep their existing text and the later
					// queries use that lblxh.
					if(objDateTable.Rows.Count>0)
					{
						DataRow dr=objDateTable.Rows[0];
						lblxh.Text=dr["xh"].ToString();
						lblxm.Text=dr["xm"].ToString();
						lblds.Text=dr["dsxm"].ToString();
						lblds1.Text=dr["dsbh"].ToString();
						lblxslx.Text=dr["xslb"].ToString();
						lblxslx1.Text=dr["xslbm"].ToString();
						lblzy.Text=dr["zymc"].ToString();
						lblzy1.Text=dr["zydm"].ToString();
						lbllwtm.Text=dr["lwtm"].ToString();
						lblyx.Text=dr["xsmc"].ToString();
						lblyx1.Text=dr["yxsh"].ToString();
					}

					// A saved result for this xh, if any, fills the vote boxes and decides whether
					// the page is locked.
					strSql="select * from xw_lwdbxx where xh='"+SqlText(ts.IsNull(Request.QueryString["id"],"").ToString())+"'";
					objDateTable=new DataTable();
					objDateTable=SqlData.ExecuteDataset(DbConfig.GetSetting(),	CommandType.Text, strSql).Tables[0];
					if(objDateTable.Rows.Count>0)
					{
						DataRow dr=objDateTable.Rows[0];

						// A dbrq that is null or not a date leaves the date box empty.
						DateTime dbrq;
						if(DateTime.TryParse(dr["dbrq"].ToString(),out dbrq)) txtdbrq.Text=dbrq.ToString("yyyy-MM-dd");
						// txtjsrs, txtbdrs, txtfjsrs and txtqt are overwritten by the committee
						// counts further down, so only the vote boxes keep their stored values.
						txtjsrs.Text=dr["dbjss"].ToString();
						txtbdrs.Text=dr["dbbds"].ToString();
						txtfjsrs.Text=dr["dbfjss"].ToString();
						txtcxrs.Text=dr["cjbjs"].ToString();
						txttyrs.Text=dr["tys"].ToString();
						txtbtyrs.Text=dr["fds"].ToString();
						txtqqrs.Text=dr["qqs"].ToString();
						txtqt.Text=dr["dbqts"].ToString();

						// If no item value equals dbcj, the list keeps the selection it already
						// had.
						for(int j=0; j<drpdbcj.Items.Count;j++)
						{
							if(drpdbcj.Items[j].Value==dr["dbcj"].ToString())
								drpdbcj.Items[j].Selected=true;
						}

						// cmdAdd_Click writes dbwyhbh "1" on submit, so a submitted record reopens
						// with the button and grid disabled and grid columns 11 and 12 hidden.
						if(dr["dbwyhbh"].ToString()=="1")
						{
							lblstatus.Text="该信息己提交分委会，不可以修改";
							cmdAdd.Enabled=false;
							dgData.Enabled=false;
							dgData.Columns[11].Visible=false;
							dgData.Columns[12].Visible=false;
						}
						else
							lblstatus.Text="请审核答辩讨论结果信息，确定无误后，提交通过,通过后不可以修改";
					}

					string strsql="";
					// Five scalar subqueries with no FROM clause return exactly one row, so the
					// Rows.Count check below always passes; zw 1, 2 and 3 and dslb 2 and 1 are
					// counted for this bh.
					strsql="select (select count(*) from by_dbwyhxx where zw='1' and bh='"+SqlText(this.lblxh.Text)+"') zgrs,(select count(*) from by_dbwyhxx where zw='2'  and bh='"+SqlText(this.lblxh.Text)+"') fgrs,";
					strsql+="(select count(*) from by_dbwyhxx where zw='3'  and bh='"+SqlText(this.lblxh.Text)+"') qtrs,(select count(*) from by_dbwyhxx where dslb='2'  and bh='"+SqlText(this.lblxh.Text)+"') bds,(select count(*) from by_dbwyhxx where dslb='1'  and bh='"+SqlText(this.lblxh.Text)+"') sds";
					DataSet objSet=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,strsql);
					if (objSet.Tables[0].Rows.Count>0)
					{
						this.txtjsrs.Text=objSet.Tables[0].Rows[0]["zgrs"].ToString();
						this.txtfjsrs.Text=objSet.Tables[0].Rows[0]["fgrs"].ToString();
						this.txtbdrs.Text=objSet.Tables[0].Rows[0]["bds"].ToString();
						this.txtqt.Text=objSet.Tables[0].Rows[0]["qtrs"].ToString();
						this.txtqzsd.Text=objSet.Tables[0].Rows[0]["sds"].ToString();
					}
				}
				// Runs after lblxh is set, so the grid is filtered on the loaded key.
				BindData();
			}
		}

		#region 自定义方法

		/// <summary>
		/// CASE columns sfzx1, zw1 and dslb1 turn codes into display text; a zw or dslb outside 1–3
		/// yields NULL. Every grid change calls this, because the grid does not keep its data
		/// source between requests.
		/// </summary>
		private void BindData()
		{
			dgData.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
                "select *,case sfzx when '1' then '是' else '否' end sfzx1,case zw when '1' then '正高' when '2' then '副高' when '3' then '其他' end zw1,case dslb when '1' then '硕导' when '2' then '博导' when '3' then '其他' end dslb1 from by_dbwyhxx where bh='"+SqlText(lblxh.Text)+"'").Tables[0].DefaultView;
			dgData.DataBind();
		}

		/// <summary>
		/// Doubles single quotes so the value stays inside the quoted SQL literal, turning O'Neil
		/// into O''Neil; null becomes an empty string.
		/// </summary>
		private static string SqlText(string value)
		{
			return value==null?"":value.Replace("'","''");
		}

		#endregion
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// The handlers, Load included, are wired before base.OnInit, so Page_Load is attached
			// before the page raises Load.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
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
		/// Checks run in this order: empty fields, number parsing and committee size, vote totals
		/// against attendance, attendance against grid rows, then the two-thirds ratio. Each
		/// failure writes an alert and returns before anything is saved.
		/// </summary>
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			// Response.Write puts the alert script ahead of the page markup, and the page then
			// renders again unchanged.
			if(txtcxrs.Text.Trim()==""||
				txttyrs.Text.Trim()==""||
				txtbtyrs.Text.Trim()==""||
				txtqqrs.Text.Trim()==""||
				txtjsrs.Text.Trim()==""||
				txtbdrs.Text.Trim()==""||
				txtfjsrs.Text.Trim()=="")
				Response.Write("<script>alert('输入的数值不可为空~!');</script>");
			else
			{

				//验证人数
				int i=dgData.Items.Count;
				// The committee size is the number of grid rows on this request, not a database
				// count.
				string xsfl=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xsfl from xj where xh='"+SqlText(lblxh.Text)+"'"),"").ToString();
				try
				{
					// decimal.Parse throws on non-numeric text, and the catch below turns that
					// into the "enter correct values" alert.
					decimal dec1=decimal.Parse(txtcxrs.Text);
					decimal dec2=decimal.Parse(txttyrs.Text);
					decimal dec3=decimal.Parse(txtbtyrs.Text);
					decimal dec4=decimal.Parse(txtqqrs.Text);
					// dec5 sums the three vote boxes, txttyrs, txtbtyrs and txtqqrs.
					decimal dec5=dec2+dec3+dec4;

					//硕士小于3人不可保存
					if (xsfl=="10"||xsfl=="20")
						if (i<3)
						{
							Response.Write("<script>alert('硕士生答辩出席人数至少3人!');</script>");
							return;
						}

					//博士小于5人不可保存
					if (xsfl=="11")
						if (i<5)
						{
							Response.Write("<script>alert('博士生答辩出席人数至少5人!');</script>");
							return;				
						}

					// For example, attendance 5 with votes 3+1+2=6 is rejected.
					if(dec1 < dec5)
					{
						Response.Write("<script>alert('参加投票人数不能大于出席人数!');</script>");
						return;
					}
					if(dec1 < dec5)
					{
						Response.Write("<script>alert('总人数不能大于出席人数!');</script>");
						return;
					}
				}
				catch
				{
					Response.Write("<script>alert('请输入正确数值!');</script>");
					return;
				}
				try
				{
					// For example, 4 grid rows with attendance 5 is rejected; text such as "4.5"
					// passes decimal.Parse but fails int.Parse and lands in the catch below.
					if(i<int.Parse(txtcxrs.Text.Trim()) )

					{
						Response.Write("<script>alert('参加表决人数不能大于总人数,请修改后保存！');</script>");
						return;
					}
				}
				catch
				{
					Response.Write("<script>alert('请输入正确数值!');</script>");
					return;
				}
				double mct,mct1;
				mct1=double.Parse(this.txttyrs.Text.Trim());
				mct=double.Parse(txtcxrs.Text.Trim());
				// With zero attendance mid stays 0, so the ratio check rejects it instead of
				// dividing by zero.
				double mid=0;
				if (mct>0)
					mid=mct1/mct;
				// The pass threshold is a ratio of agree votes to attendance, which must reach two
				// thirds. For example, 2 of 3 passes, while 3 of 5 gives 0.6 and fails.
				if (mid < 2.0/3)
				{
					Response.Write("<script>alert('同意人数未超过总人数的2/3,不能提交保存!');</script>");
					return;
				}
				// GetDetails loads any existing values, and the form then overwrites them; dbwyhbh
				// "1" is what locks the page on the next load.
				xw_lwdbxxDetails objInfo=new xw_lwdbxx().GetDetails(lblxh.Text);
				objInfo.xh=lblxh.Text;
				objInfo.dbrq=txtdbrq.Text;
				objInfo.dbjss=txtjsrs.Text;
				objInfo.dbbds=txtbdrs.Text;
				objInfo.dbfjss=txtfjsrs.Text;
				objInfo.dbqts=txtqt.Text;
				objInfo.dbggs=txtqzsd.Text;
				objInfo.dbcj=drpdbcj.SelectedValue;
				objInfo.cjbjs=txtcxrs.Text;
				objInfo.tys=txttyrs.Text;
				objInfo.fds=txtbtyrs.Text;
				objInfo.qqs=txtqqrs.Text;
				objInfo.dbjl="1";
				objInfo.dbwyhbh="1";
		
				try
				{
					// Existence is checked with the query-string id, and it decides between Update
					// and Add; both branches then set status '2' and bydbtg '1' on xj_dblwxxb.
					DataTable dt= GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select xh from xw_lwdbxx where xh='"+SqlText(ts.IsNull(Request.QueryString["id"],"").ToString())+"'").Tables[0];
					if (dt.Rows.Count>0)
					{
						new xw_lwdbxx().Update(objInfo);


						//更新论文表中的答辩讨论结果
						GmisData.SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update xj_dblwxxb set status='2' where xh='"+SqlText(lblxh.Text)+"'");
						GmisData.SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update xj_dblwxxb set bydbtg='1' where xh='"+SqlText(lblxh.Text)+"'");

					}
					else  if (dt.Rows.Count==0)
					{
						new xw_lwdbxx().Add(objInfo);
						GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"update xj_dblwxxb set status='2' where xh='"+SqlText(lblxh.Text)+"'");
						GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"update xj_dblwxxb set bydbtg='1' where xh='"+SqlText(lblxh.Text)+"'");

					}
					// An "exit" value with no mapping leaves the user on this page with no
					// message.
					if(ts.IsNull(Request.QueryString["exit"],"").ToString()=="xls")
						Response.Redirect("DefenseResultsPage.aspx");

					if(ts.IsNull(Request.QueryString["exit"],"").ToString()=="zyxws")
						Response.Redirect("zyxws_dbtljgsh.aspx");
					if(ts.IsNull(Request.QueryString["exit"],"").ToString()=="tdxls")
						Response.Redirect("ThesisDefenseResultReview.aspx");

				}
				catch(Exception ex)
				{
					// The exception message is appended to the alert text.
					Response.Write("<script language=javascript>alert('保存出错!"+ts.StringToAlert(ex.Message)+"');</script>");
				}
			}
		}

		/// <summary>
		/// Setting EditItemIndex to -1 takes the grid out of edit mode; rebinding is needed for the
		/// change to render.
		/// </summary>
		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex = -1;		
			BindData();		
		}

		/// <summary>
		/// After rebinding, the checkbox and dropdowns in the edit row start from their markup
		/// defaults, so the loop restores them from the hidden labels lblzx, lblzw and lbldslb.
		/// Rows without those controls are skipped by the null checks.
		/// </summary>
		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex = e.Item.ItemIndex;		
			BindData();
			foreach(DataGridItem dgi in dgData.Items)
			{
				CheckBox lbtn= (CheckBox)dgi.FindControl("chksfzx1");
				Label lbl=(Label)dgi.FindControl("lblzx");
				if (lbtn!=null && lbl!=null)
					lbtn.Checked =(lbl.Text.Trim()=="1");
				DropDownList zw= (DropDownList)dgi.FindControl("drozw1");
				Label lblzw=(Label)dgi.FindControl("lblzw");
				if (zw!=null && lblzw!=null)
				{
					for(int i=0;i<zw.Items.Count;i++)
					{
						if(zw.Items[i].Value==lblzw.Text.Trim())
						{
							zw.Items[i].Selected=true;
							break;
						}
					}
				}

				DropDownList dslb= (DropDownList)dgi.FindControl("drpdslb1");
				Label lbldslb=(Label)dgi.FindControl("lbldslb");
				if (dslb!=null && lbldslb!=null)
				{
					for(int i=0;i<dslb.Items.Count;i++)
					{
						if(dslb.Items[i].Value==lbldslb.Text.Trim())
						{
							dslb.Items[i].Selected=true;
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// When a row is in edit mode, the controls whose names end in 1 are read and the row is
		/// updated by its DataKeys id; otherwise the unsuffixed controls are read and a new record
		/// is added.
		/// </summary>
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			by_dbwyhxxDetails objInfo=new by_dbwyhxxDetails();
			TextBox xm,lxdh,gzdw,bz;
			DropDownList zw,dslb;
			CheckBox sfzx;
			if(dgData.EditItemIndex >= 0)		
			{			
				// An index outside the grid returns silently, with nothing saved.
				if (e.Item.ItemIndex < 0 || e.Item.ItemIndex >= dgData.Items.Count) return;
				xm=(TextBox)e.Item.FindControl("txtmc1");
				zw=(DropDownList)e.Item.FindControl("drozw1");
				dslb=(DropDownList)e.Item.FindControl("drpdslb1");
				lxdh=(TextBox)e.Item.FindControl("txtlxdh1");
				gzdw=(TextBox)e.Item.FindControl("txtgzdw1");
				sfzx=(CheckBox)e.Item.FindControl("chksfzx1");
				
				//绑定textbox控件
				
				bz=(TextBox)e.Item.FindControl("txtbz1");
				objInfo.xh=dgData.DataKeys[e.Item.ItemIndex].ToString();//输入id
			}
			else
			{
				xm=(TextBox)e.Item.FindControl("txtmc");
				zw=(DropDownList)e.Item.FindControl("drozw");
				dslb=(DropDownList)e.Item.FindControl("drpdslb");
				lxdh=(TextBox)e.Item.FindControl("txtlxdh");
				gzdw=(TextBox)e.Item.FindControl("txtgzdw");
				sfzx=(CheckBox)e.Item.FindControl("chksfzx");
				//绑定textbox控件
				bz=(TextBox)e.Item.FindControl("txtbz");
			}

			// Only the first missing field is reported; bz may be empty.
			if(xm.Text.Trim()=="")
				Response.Write("<script language=javascript>alert('请输入姓名!');</script>");
			else if(lxdh.Text.Trim()=="")
				Response.Write("<script language=javascript>alert('请输入成员联系电话!');</script>");
			else if(gzdw.Text.Trim()=="")
				Response.Write("<script language=javascript>alert('请输入成员工作单位!');</script>");
			else
			{

				objInfo.bh = lblxh.Text;
				objInfo.mc = lblxm.Text;


				objInfo.zcry = xm.Text;
				objInfo.zw= zw.SelectedValue;
				objInfo.lxdh=lxdh.Text;
				objInfo.gzdw=gzdw.Text;
				objInfo.ssyx=lblyx1.Text;
				objInfo.bz=bz.Text;
				objInfo.dslb=dslb.SelectedValue;
				// Checking sfzx first clears sfzx on every row for this bh, leaving the saved row
				// as the only one with '1'.
				if(sfzx.Checked)
					GmisData.SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,"update by_dbwyhxx set sfzx='0' where bh='"+SqlText(lblxh.Text)+"'");
				objInfo.sfzx=sfzx.Checked?"1":"0";
				if(dgData.EditItemIndex >= 0)		
				{			
					new by_dbwyhxx().Update(objInfo);
				}
				else
				{
					new by_dbwyhxx().Add(objInfo);
				}

				//更新答辩委员会人数
				string sql;
				// Same counts as in Page_Load, so the boxes match the committee after the change.
				sql="select (select count(*) from by_dbwyhxx where zw='1' and bh='"+SqlText(this.lblxh.Text)+"') zgrs,(select count(*) from by_dbwyhxx where zw='2'  and bh='"+SqlText(this.lblxh.Text)+"') fgrs,";
				sql+="(select count(*) from by_dbwyhxx where zw='3'  and bh='"+SqlText(this.lblxh.Text)+"') qtrs,(select count(*) from by_dbwyhxx where dslb='2'  and bh='"+SqlText(this.lblxh.Text)+"') bds,(select count(*) from by_dbwyhxx where dslb='1'  and bh='"+SqlText(this.lblxh.Text)+"') sds";
				DataSet objSet=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,sql);
				if (objSet.Tables[0].Rows.Count>0)
				{
					this.txtjsrs.Text=objSet.Tables[0].Rows[0]["zgrs"].ToString();
					this.txtfjsrs.Text=objSet.Tables[0].Rows[0]["fgrs"].ToString();
					this.txtbdrs.Text=objSet.Tables[0].Rows[0]["bds"].ToString();
					this.txtqt.Text=objSet.Tables[0].Rows[0]["qtrs"].ToString();
					this.txtqzsd.Text=objSet.Tables[0].Rows[0]["sds"].ToString();
				}
				// The grid leaves edit mode only when the save path is reached; a validation alert
				// keeps the row open.
				dgData.EditItemIndex = -1;		
				BindData();
			}
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The id comes from DataKeys by the clicked row's index, and the rebind drops the
			// deleted row.
			string id = dgData.DataKeys[e.Item.ItemIndex].ToString();
			new by_dbwyhxx().Delete( id);

			BindData();
		}

		/// <summary>
		/// ItemIndex is -1 for header and footer, so only data rows get hover colours. The
		/// code-to-text conversions below run on any item that has the labels.
		/// </summary>
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add ("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			Label lbl=(Label)e.Item.FindControl("lblsfzx");
			if (lbl!=null)
				lbl.Text=(lbl.Text=="1")?"是":"否";
			Label lblzw=(Label)e.Item.FindControl("lblzw");
			if (ts.IsNull(lblzw,"").ToString()!="")
			{
				// The ifs run in sequence, but once a code has been converted the later checks no
				// longer match, so each label is converted at most once.
				if (lblzw.Text =="1")
					lblzw.Text="正高";
				if (lblzw.Text =="2")
					lblzw.Text="副高";
				if (lblzw.Text =="3")
					lblzw.Text="其他";
			}
			Label lbldslb=(Label)e.Item.FindControl("lbldslb");
			if (ts.IsNull(lbldslb,"").ToString()!="")
			{
				if (lbldslb.Text =="1")
					lbldslb.Text="硕导";
				if (lbldslb.Text =="2")
					lbldslb.Text="博导";
				if (lbldslb.Text =="3")
					lbldslb.Text="其他";
			}
			// The confirm runs in the browser, and a false answer cancels the delete postback.
			LinkButton delBtn= (LinkButton)e.Item.FindControl("LinkButton1");
			if (delBtn !=null) 
				delBtn.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");
		}

		/// <summary>
		/// Uses the same "exit" mapping as the redirect after a save; any other value leaves the
		/// page where it is.
		/// </summary>
		private void cmdexit_Click(object sender, System.EventArgs e)
		{
			if(ts.IsNull(Request.QueryString["exit"],"").ToString()=="xls")
				Response.Redirect("DefenseResultsPage.aspx");

			if(ts.IsNull(Request.QueryString["exit"],"").ToString()=="zyxws")
				Response.Redirect("zyxws_dbtljgsh.aspx");
			if(ts.IsNull(Request.QueryString["exit"],"").ToString()=="tdxls")
				Response.Redirect("ThesisDefenseResultReview.aspx");
		}

	}
}
