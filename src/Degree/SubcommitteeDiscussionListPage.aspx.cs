/*
 * Lists students from xj_dblwxxb whose status is '2' or '3', filtered by committee and degree
 * type, and lets the user add checked students to xw_fwh_tlmdscb or remove them from it. Every
 * rebind goes through BindData, which runs BuildSQL; BuildSQL also writes the selected committee's
 * list position to the XwhIndex cookie. Paging and sorting are kept in Session["page"] and
 * Session["fwhlrxxsort"] and reapplied on each rebind. Generating checks each checked student
 * against disciplinary and published-paper rules and stops at the first failure before any row is
 * written, while cancelling refuses if any checked row already shows 已讨论.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;

namespace Gmis.Degree
{
	public class SubcommitteeDiscussionListPage : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.DropDownList DegreeCommitteeList;
		protected System.Web.UI.WebControls.DropDownList DegreeTypeList;
		protected System.Web.UI.WebControls.DropDownList BatchList;
		protected System.Web.UI.WebControls.DropDownList YearList;
		protected System.Web.UI.WebControls.TextBox YearTextBox;
		protected System.Web.UI.HtmlControls.HtmlInputImage GenerateImage;
		protected System.Web.UI.HtmlControls.HtmlInputImage CancelImage;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Confirm prompts and dropdown lists are set up on the first request only, so
			// postbacks do not rebuild the lists and lose the user's selections.
			if (!this.Page.IsPostBack)
			{
				GenerateImage.Attributes.Add("onclick", "return confirm('确定要生成该学生的分委会讨论名单吗？')");
				CancelImage.Attributes.Add("onclick", "return confirm('确定要取消该学生的分委会讨论名单吗？')");
				BindDrop();
				BindData();
			}
		}

		private void BindDrop()
		{
			// A non-empty Session["Gmis_LoginUserYx"] limits the committees to those mapped to
			// that value in xw_fwh_yx and drops codes ending in '00'; otherwise every committee
			// with qybz='1' is offered.
			if(ts.IsNull(Session["Gmis_LoginUserYx"],"").ToString()!="")
			{
				DegreeCommitteeList.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select xwhbh,xwhmc from xk_xwh where qybz='1'  and xwhbh in(select fwhbh from xw_fwh_yx where yxsh='"+SqlText(ts.IsNull(Session["Gmis_LoginUserYx"],"").ToString())+"') and right(xwhbh,2)<>'00'");
				DegreeCommitteeList.DataValueField="xwhbh";
				DegreeCommitteeList.DataTextField="xwhmc";
				DegreeCommitteeList.DataBind();
			}
			else
			{
				DegreeCommitteeList.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select xwhbh,xwhmc from xk_xwh where qybz='1'");
				DegreeCommitteeList.DataValueField="xwhbh";
				DegreeCommitteeList.DataTextField="xwhmc";
				DegreeCommitteeList.DataBind();
			}
			DegreeTypeList.DataSource  = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_xwlx");
			DegreeTypeList.DataTextField="xwlx";
			DegreeTypeList.DataValueField="xwlxm";
			DegreeTypeList.DataBind();

			DateTime dt=System.DateTime.Now;
			// Adds five years, from the previous year to three years ahead, each valued as a
			// four-digit year, then preselects the current year.
			for(int i=-1;i<=3;i++)
			{
				dt=System.DateTime.Now.AddYears(i); 
				this.YearList.Items.Add(new ListItem(dt.ToString("yyyy年"),dt.ToString("yyyy")));
			}
			this.YearList.SelectedValue=System.DateTime.Now.ToString("yyyy");
		}
		/// <summary>
		/// Stores the committee list's position, not its value, in the XwhIndex cookie;
		/// SubcommitteeDiscussionPage reads it back to preselect its own committee list.
		/// </summary>
		private void SaveSelCookie()
		{
			HttpCookie aCookie = new HttpCookie("XwhIndex");
			aCookie.Values.Add("xwhselectindex",DegreeCommitteeList.SelectedIndex.ToString());
			Response.AppendCookie(aCookie);
		}

		/// <summary>
		/// Doubles single quotes so a value can sit inside a quoted SQL literal; null becomes an
		/// empty string.
		/// </summary>
		private static string SqlText(string value)
		{
			return value==null ? "" : value.Replace("'","''");
		}

		private void BindData()
		{
			DataTable objTable= SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,this.BuildSQL()).Tables[0];
				// Restores the page saved by dgData_PageIndexChanged; with nothing saved the grid
				// starts at page 0.
				dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString());
			// The count covers all rows the query returned, not just the rows on the current page.
			if(ts.IsNull(Session["fwhlrxxstatus"],"0").ToString()!="0")
				this.lblNum.Text="已录入学生清单(共"+objTable.Rows.Count.ToString()+"人)";
			else
				this.lblNum.Text="未录入学生清单(共"+objTable.Rows.Count.ToString()+"人)";
			// An empty sort string keeps the query's own row order.
			objTable.DefaultView.Sort=ts.IsNull(Session["fwhlrxxsort"],"").ToString();
			dgData.DataSource=objTable.DefaultView; 
			// If binding throws, for example because the saved page no longer exists after a
			// narrower filter, the grid is rebound on its last page: a saved page 4 with only 3
			// pages becomes index 2.
			try
			{
			dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}

		public string BuildSQL()
		{
			// Every query build, and so every rebind, rewrites the committee cookie.
			SaveSelCookie();
			string strSql="";
			// ndpc shows the year and batch stored in xw_fwh_tlmdscb, and jg is 已讨论 once xw_fwhxx
			// has any row for the student; Cells[7] is compared against the same 已讨论 text to
			// colour rows and to block cancelling.
			strSql="select a.xh,b.xm,e.xsmc,c.zymc,d.dsxm,xwlx=(select xwlx from dm_xwlx where xwlxm=(select xwlx from dm_xslb where xslbm=b.xslb))";
			strSql+=",ndpc=(select nd+'年 '+pc ndpc from xw_fwh_tlmdscb where xh=b.xh),case when (select count(*) from xw_fwhxx where xh=a.xh)>0 then '已讨论' else '未讨论' end jg";
			strSql+=" from xj_dblwxxb a,xj b,v_zy c,xk_dsxx d ,py_xs e";
			// b.dsbh*=d.dsbh is SQL Server's legacy outer join syntax, so students with no
			// matching xk_dsxx row still appear.
			strSql+=" where a.xh=b.xh and left(b.xsfl,1)+b.zydm=c.id and b.dsbh*=d.dsbh and b.yxsh=e.xsbh and a.status in('2','3')";

			// A committee matches the students whose yxsh is linked to it in xw_fwh_yx.
			if(DegreeCommitteeList.SelectedValue!="")
				strSql+=" and a.xh in(select xh from xj where yxsh in(select yxsh from xw_fwh_yx where fwhbh='"+SqlText(DegreeCommitteeList.SelectedValue)+"'))";
			// This branch also ends the statement with order by a.xh, so any further condition has
			// to be added before it.
			if(DegreeTypeList.SelectedValue!="")
				strSql+=" and a.xh in (select xh from xj where xslb in(select xslbm from dm_xslb where xwlx='"+SqlText(DegreeTypeList.SelectedValue)+"')) order by a.xh";
				
			return strSql;

		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的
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
			this.DegreeCommitteeList.SelectedIndexChanged += new System.EventHandler(this.drpxwhdm_SelectedIndexChanged);
			this.DegreeTypeList.SelectedIndexChanged += new System.EventHandler(this.droxwlx_SelectedIndexChanged);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.GenerateImage.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image1_ServerClick);
			this.CancelImage.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdqxmd_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			this.BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The page number is stored in Session so that BindData can reapply it on later
			// rebinds.
			Session["page"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colours.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';"); 
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';"); 
			}			
		}

		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice flips to descending, turning 'xh' into 'xh desc'; a
			// third click compares 'xh desc' with 'xh', finds them different, and goes back to
			// ascending.
			if(ts.IsNull(Session["fwhlrxxsort"],"").ToString()==e.SortExpression)
				Session["fwhlrxxsort"]= e.SortExpression+" desc";
			else 
				Session["fwhlrxxsort"]= e.SortExpression;
			this.BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.BindData();
		}

		private void btnqxmd_Click(object sender, System.EventArgs e)
		{
			string strid="";
			strid=this.GetChkID();
			String[] arrstr;
			arrstr=strid.Split(',');//对字符串进行分解
			if(strid=="")
			{
				Response.Write("<SCRIPT>alert('请选择需要取消名单的学生!')</SCRIPT>");
				return;
			}
			else
			{
				
				for(int i=0;i<dgData.Items.Count;i++)
				{
					CheckBox cb=(CheckBox) dgData.Items[i].FindControl("chkSel");
					if(dgData.Items[i].Cells[7].Text.ToString()=="已讨论" && cb.Checked)
					{
						Response.Write("<script language=javascript>alert('姓名为"+HttpUtility.JavaScriptStringEncode(dgData.Items[i].Cells[1].Text)+"的学生已经讨论过，不能取消分委会名单！');</script>");
						return;
					}
				}
			}
			SqlConnection objConn =new SqlConnection(DbConfig.GetSetting());
			objConn.Open();
			SqlTransaction myTrans;
			myTrans=objConn.BeginTransaction();
			try
			{
				for (int i=0;i<arrstr.Length;i++)
				{
					string sql="";

					sql="delete from xw_fwh_tlmdscb where xh='"+SqlText(arrstr[i])+"'";
					
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sql);
				}
				myTrans.Commit();
			}
			catch(Exception ex)
			{
				
				myTrans.Rollback();
				Response.Write("<script language=javascript>alert('转入发生错误,"+ts.StringToAlert(ex.Message)+"');</script>");
			}
			finally
			{ 
				objConn.Close();
			}
			this.BindData();
		}

		private void drpxwhdm_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
			this.BindData();
		}

		private void droxwlx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
			this.BindData();
		}

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Rows whose status cell reads 已讨论 are shown in blue.
			if(e.Item.Cells[7].Text=="已讨论")
				e.Item.Cells[7].ForeColor=System.Drawing.Color.Blue;
		}

		/// <summary>
		/// Generates the discussion list for the checked students; all checks run first, and the
		/// first failing student ends the request with an alert before anything is written.
		/// </summary>
		private void Image1_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//获取选中的需要的学位讨论名单
			string strid="";
			strid=this.GetChkID();
			String[] arrstr;
			arrstr=strid.Split(',');//对字符串进行分解
			// GetChkID returns an empty string when nothing is checked, and Split would still
			// yield one empty key, so this test has to come before the loops.
			if(strid=="")
			{
				Response.Write("<SCRIPT>alert('请选择需要生成名单的学生!')</SCRIPT>");
				return;
			}
			//检查学生是否有违纪情况
			else
			{
				for(int j=0;j<arrstr.Length;j++)
				{
					// Looks for an xj_cfxx record with zfbz='0' and cfm from 4 to 6; top 1 means
					// only the first such record is named in the alert.
					string sql="select top 1 xm=(select xm from  xj where xh=a.xh),b.cf from xj_cfxx a,dm_cf b where a.cfm=b.cfm and xh='"+SqlText(arrstr[j])+"' and zfbz='0' and a.cfm>3 and a.cfm<7";
					DataTable objTable=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql).Tables[0];
					if(objTable.Rows.Count>0)
					{
						Response.Write("<SCRIPT>alert('姓名为"+HttpUtility.JavaScriptStringEncode(Convert.ToString(objTable.Rows[0]["xm"]))+"的学生有<<"+HttpUtility.JavaScriptStringEncode(Convert.ToString(objTable.Rows[0]["cf"]))+">>的违纪信息，不能生成上会讨论名单!')</SCRIPT>");
						return;
					}
					
				}
			}

			//学年论文为未录用通知书的学生不能上学位申请上会讨论名单
			for(int i=0;i<arrstr.Length;i++)
			{
				// Only students whose xsfl is '10' need at least one xw_lwcg row with fbqk='发表'; a
				// count of 0 stops generation.
				if(ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xsfl from xj where xh='"+SqlText(arrstr[i])+"'"),"").ToString()=="10")
				{
					DataTable objtab=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select count(*) sl,xm=(select xm from xj where xh='"+SqlText(arrstr[i])+"') from xw_lwcg where xh='"+SqlText(arrstr[i])+"' and fbqk='发表'").Tables[0];
					if(objtab.Rows[0]["sl"].ToString()=="0")
					{
						Response.Write("<SCRIPT>alert('姓名为"+HttpUtility.JavaScriptStringEncode(Convert.ToString(objtab.Rows[0]["xm"]))+"的发表的论文为<<录用通知>>，不能生成上会讨论名单!')</SCRIPT>");
						return;
					}
				}
			}

			SqlConnection objConn =new SqlConnection(DbConfig.GetSetting());
			objConn.Open();
			SqlTransaction myTrans;
			myTrans=objConn.BeginTransaction();
			try
			{
				for (int i=0;i<arrstr.Length;i++)
				{
					// Deleting before inserting keeps one row per student, so generating again
					// replaces the stored values; the insert supplies them by position as year,
					// batch, student key, committee.
					string sql="delete from xw_fwh_tlmdscb where xh='"+SqlText(arrstr[i])+"' insert into xw_fwh_tlmdscb values('"+SqlText(this.YearList.SelectedValue)+"','"+SqlText(this.BatchList.SelectedValue)+"','"+SqlText(arrstr[i])+"','"+SqlText(this.DegreeCommitteeList.SelectedValue)+"')";

					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sql);
				}
				myTrans.Commit();
			}
			catch(Exception ex)
			{
				
				myTrans.Rollback();
				Response.Write("<script language=javascript>alert('转入发生错误,"+ts.StringToAlert(ex.Message)+"');</script>");
			}
			finally
			{ 
				objConn.Close();
			}
			this.BindData();
		}

		/// <summary>
		/// Joins the Cells[0] text of each checked row with commas, so checked rows 1001 and 1003
		/// give "1001,1003"; the trailing comma is cut off, and nothing checked gives an empty
		/// string.
		/// </summary>
		private string GetChkID()
		{
			int i=0;
			string strinf="";
			for(i=0;i<this.dgData.Items.Count;i++)
			{
				DataGridItem dgi=dgData.Items[i];
				CheckBox chkSel=(CheckBox)dgi.FindControl("chkSel");
				if(chkSel.Checked)
				{
					strinf=strinf+dgi.Cells[0].Text+",";
				}
			}
			if(strinf!="")
				strinf=strinf.Substring(0,strinf.Length-1);
			return strinf;
		}

		/// <summary>
		/// Removes the checked students from xw_fwh_tlmdscb, but refuses the whole request if any
		/// checked row already shows 已讨论, naming that student from Cells[1].
		/// </summary>
		private void cmdqxmd_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strid="";
			strid=this.GetChkID();
			String[] arrstr;
			arrstr=strid.Split(',');//对字符串进行分解
			if(strid=="")
			{
				Response.Write("<SCRIPT>alert('请选择需要取消名单的学生!')</SCRIPT>");
				return;
			}
			else
			{
				
				for(int i=0;i<dgData.Items.Count;i++)
				{
					CheckBox cb=(CheckBox) dgData.Items[i].FindControl("chkSel");
					if(dgData.Items[i].Cells[7].Text.ToString()=="已讨论" && cb.Checked)
					{
						Response.Write("<script language=javascript>alert('姓名为"+HttpUtility.JavaScriptStringEncode(dgData.Items[i].Cells[1].Text)+"的学生已经讨论过，不能取消分委会名单！');</script>");
						return;
					}
				}
			}
			SqlConnection objConn =new SqlConnection(DbConfig.GetSetting());
			objConn.Open();
			SqlTransaction myTrans;
			myTrans=objConn.BeginTransaction();
			try
			{
				for (int i=0;i<arrstr.Length;i++)
				{
					string sql="";

					sql="delete from xw_fwh_tlmdscb where xh='"+SqlText(arrstr[i])+"'";
					
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sql);
				}
				myTrans.Commit();
			}
			catch(Exception ex)
			{
				
				myTrans.Rollback();
				Response.Write("<script language=javascript>alert('转入发生错误,"+ts.StringToAlert(ex.Message)+"');</script>");
			}
			finally
			{ 
				objConn.Close();
			}
			this.BindData();
		}
	}
}
