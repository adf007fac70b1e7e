/*
 * Lists xj students whose xsfl starts with '1' and whose status is '1', joined to their xj_xszcxx
 * record for the selected term and filtered by the SearchYxZy1 selector and grade. Checked rows
 * can have shzt set to '1' through Linkbutton3 or to '0' through Linkbutton4, each saving that
 * row's txtbz note. The radio choice decides which rows appear and which columns and action
 * buttons show. Every handler that changes the view ends in BindData, which rebuilds the query
 * through BuildSQL; page index and sort are kept in session keys.
 */
using System;
using System.Drawing;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
namespace Gmis.StudentRecords
{
	public class StudentRegAuditList : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.TextBox GradeTextBox;
		protected System.Web.UI.WebControls.DropDownList TermDropDown;
		protected System.Web.UI.WebControls.RadioButton rdosh;
		protected System.Web.UI.WebControls.RadioButton rdosh1;
		protected System.Web.UI.WebControls.RadioButton rdosh2;
		protected System.Web.UI.WebControls.LinkButton Linkbutton3;
		protected System.Web.UI.WebControls.LinkButton Linkbutton4;
		protected System.Web.UI.WebControls.RadioButton rdosh3;
		protected SearchYxZy SearchYxZy1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!this.Page.IsPostBack)
			{
				// These are set only once, because control attributes persist in view state across
				// postbacks; cancelling a prompt stops the postback.
				Linkbutton3.Attributes.Add("onclick","return confirm('确定要审核通过吗?')");
				Linkbutton4.Attributes.Add("onclick","return confirm('确定要撤消审核吗?')");
				BindDrop();
				BindData();
			}
		}
		private static string SqlText(string value)
		{
			if(value==null)return "";
			return value.Replace("'","''");
		}
		/// <summary>
		/// Unlike MajorRegAudit, this sets no column visibility, so the first render keeps the
		/// grid's declared columns.
		/// </summary>
		private void BindDrop()
		{
			this.SearchYxZy1.BindDrop(true);
			TermDropDown.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select termCode,termName from py_tabterm order by termcode desc").Tables[0].DefaultView;
			TermDropDown.DataTextField="termName";
			TermDropDown.DataValueField="termCode";
			TermDropDown.DataBind();
		}
		private void BindData()
		{
			string strSql=BuildSQL();
		
			DataView dv=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,strSql).Tables[0].DefaultView;
			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"人)";
		

			// MajorRegAudit shares Session["page"]; an index past the last page falls back to the
			// last page in the catch below.
			dgData.CurrentPageIndex = int.Parse(ts.IsNull(this.Session["page"],"0").ToString());
			dv.Sort=ts.IsNull(this.Session["xlszcshsort"],"").ToString();
			dgData.PageSize = int.Parse(sPageSize);
			dgData.DataSource=dv;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex = dgData.PageCount -1;
				dgData.DataBind();
			}
		}

		public string  BuildSQL()
		{
			string sql="select a.xh,'<a href=# onclick=javascript:window.open(''"+UrlBase+"/StudentRecords/student_zcinfo.aspx?xh='+a.xh+'&Action=view'','''',''toolbar=yes,scrollbar=yes;status=yes,resizable=yes'')>'+replace(replace(replace(replace(replace(a.xm,'&','&amp;'),'<','&lt;'),'>','&gt;'),'\"','&quot;'),'''','&#39;')+'</a>' xm,";
				   sql+="b.xsmc,c.mc,d.zcxq,";
				   sql+="case when d.zclx='1' then '正常注册' when d.zclx='2' then '注册请假' end zclx,d.bz,d.id from xj a left join py_xs b on a.yxsh=b.xsbh";
				   // The term test sits in the join condition rather than in WHERE, so students
				   // without a record for that term still appear with NULL d columns; the rdosh2
				   // branch depends on this.
				   sql+=" left join py_zy c on a.zydm=c.zydm left join xj_xszcxx d on a.xh=d.xh and d.termcode='"+SqlText(TermDropDown.SelectedValue)+"' where left(xsfl,1)='1'and a.status='1'";
			if(this.SearchYxZy1.yxValue!="")sql=sql+" and a.yxsh='"+SqlText(this.SearchYxZy1.yxValue)+"'";
			if(this.SearchYxZy1.zyValue!="")sql=sql+" and a.zydm='"+SqlText(this.SearchYxZy1.zyValue)+"'";
			if (GradeTextBox.Text.Trim()!="") sql=sql+" and a.nj='"+SqlText(GradeTextBox.Text)+"'";
			// The branches are tried in order: rdosh lists shzt '0' with a record in the term,
			// rdosh1 lists shzt '1' with a record, rdosh2 lists students with no record in the
			// term, and otherwise any student with a record in the term is listed. For example, a
			// student whose term record has shzt '1' shows only under rdosh1 and the final branch.
			if(rdosh.Checked)sql=sql+"and d.shzt='0' and a.xh in(select xh from xj_xszcxx where termcode='"+SqlText(TermDropDown.SelectedValue)+"')";
			else if (rdosh1.Checked) sql=sql+" and d.shzt='1' and a.xh in(select xh from xj_xszcxx where termcode='"+SqlText(TermDropDown.SelectedValue)+"')";
			else if (rdosh2.Checked) sql=sql+" and a.xh not in(select xh from xj_xszcxx where termcode ='"+SqlText(TermDropDown.SelectedValue)+"')";
			else sql+="and a.xh in(select xh from xj_xszcxx where termcode='"+SqlText(TermDropDown.SelectedValue)+"')";
			
			return sql;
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
			this.rdosh.CheckedChanged += new System.EventHandler(this.rdosh_CheckedChanged);
			this.rdosh1.CheckedChanged += new System.EventHandler(this.rdosh1_CheckedChanged);
			this.rdosh2.CheckedChanged += new System.EventHandler(this.rdosh2_CheckedChanged);
			this.Linkbutton3.Click += new System.EventHandler(this.Linkbutton3_Click);
			this.Linkbutton4.Click += new System.EventHandler(this.Linkbutton4_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}


		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.Session["page"]=e.NewPageIndex;
			BindData();
	
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colour.
			if(e.Item.ItemIndex>=0)
			{
				//鼠标放上时变色
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';"); 

			}
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// This is the same toggle as in MajorRegAudit: a repeat click on a column adds "
			// desc", and the next click removes it.
			if(ts.IsNull(this.Session["xlszcshsort"],"").ToString()==e.SortExpression)this.Session["xlszcshsort"]=e.SortExpression+" desc";
			else this.Session["xlszcshsort"]=e.SortExpression;
			BindData();
		}


		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The no-record listing runs only when a grade is given; without one, an alert script
			// is written to the response and the grid is not rebound.
			if(rdosh2.Checked)
			{
				if(GradeTextBox.Text=="")Response.Write("<script language=javascript>alert('年级不能为空!');</script>");
				else BindData();
			}
			else BindData();
		}

		private void rdosh_CheckedChanged(object sender, System.EventArgs e)
		{
			// rdosh offers only Linkbutton3, which sets shzt to '1'; rdosh1 below offers only
			// Linkbutton4, which sets it to '0'.
			dgData.Columns[4].Visible=true;
			dgData.Columns[5].Visible=true;
			dgData.Columns[6].Visible=true;
			dgData.Columns[7].Visible=true;
			Linkbutton4.Visible=false;
			Linkbutton3.Visible=true;
			BindData();
		}

		private void rdosh1_CheckedChanged(object sender, System.EventArgs e)
		{
			dgData.Columns[4].Visible=true;
			dgData.Columns[5].Visible=true;
			dgData.Columns[6].Visible=true;
			dgData.Columns[7].Visible=true;
			Linkbutton3.Visible=false;
			Linkbutton4.Visible=true;
			BindData();
		}

		private void rdosh2_CheckedChanged(object sender, System.EventArgs e)
		{
			// Rows listed under rdosh2 have no xj_xszcxx record for the term, so neither action
			// button is offered and columns 4 to 7 are hidden.
			dgData.Columns[4].Visible=false;
			dgData.Columns[5].Visible=false;
			dgData.Columns[6].Visible=false;
			dgData.Columns[7].Visible=false;
			Linkbutton3.Visible=false;
			Linkbutton4.Visible=false;
			BindData();
		}

		/// <summary>
		/// Returns the first-cell text of every row whose chkSel box is checked, each wrapped in
		/// single quotes and joined by commas. For example, checked rows 2021001 and 2021005 give
		/// '2021001','2021005', and no checked rows give an empty string.
		/// </summary>
		public static string GetChkID(DataGrid dgData)
		{
			int i=0;
			string lstr="";
			for(i=0;i<dgData.Items.Count;i++)
			{
				DataGridItem dgRow=dgData.Items[i];
				CheckBox lchkSel=(CheckBox)dgRow.FindControl("chkSel");
				if(lchkSel.Checked)
					lstr = lstr + "'" + dgRow.Cells[0].Text + "'" + ",";
			}
			if(lstr!="")
				lstr=lstr.Substring(0,lstr.Length-1);
			return lstr;
		}

		/// <summary>
		/// Splits the GetChkID list and matches each quoted id back to its grid row to read that
		/// row's txtbz, then sets shzt '1' and bz for that xh in the selected term. With nothing
		/// checked, an alert script is written instead and nothing is rebound.
		/// </summary>
		private void Linkbutton3_Click(object sender, System.EventArgs e)
		{
			string ss="";
			ss=GetChkID(dgData);
			string[] ss1;
			ss1=ss.Split(',');
			if(ss!="")
			{
				for (int i=0;i<ss1.Length;i++)
				{
					for (int j=0;j<dgData.Items.Count;j++)
					{
						if(ss1[i]=="'"+((DataGridItem)dgData.Items[j]).Cells[0].Text+"'")
						{
							TextBox yj=(TextBox)dgData.Items[j].FindControl("txtbz");
							string yjz=yj.Text;
							GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text,"Update xj_xszcxx set shzt='1',bz='"+SqlText(yjz)+"' where xh='"+SqlText(((DataGridItem)dgData.Items[j]).Cells[0].Text)+"' and termcode='"+SqlText(TermDropDown.SelectedValue)+"'");
						}
					}
				}
				BindData();
			}
			else Response.Write("<script language=javascript>alert('请选择要审核的对象!');</script>");
		}

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Runs one query per bound item, looking up qfbj by the first cell's text; a value of
			// "1" turns the row's text red.
			string qfbj=ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),CommandType.Text,"select qfbj from xj where xh='"+SqlText(e.Item.Cells[0].Text)+"'"),"").ToString();
			if(qfbj=="1")e.Item.ForeColor=System.Drawing.Color.Red;
		}

		/// <summary>
		/// Uses the same row matching as Linkbutton3_Click, but sets shzt back to '0'.
		/// </summary>
		private void Linkbutton4_Click(object sender, System.EventArgs e)
		{
			string ss="";
			ss=GetChkID(dgData);
			string[] ss1;
			ss1=ss.Split(',');
			if(ss!="")
			{
				for (int i=0;i<ss1.Length;i++)
				{
					for (int j=0;j<dgData.Items.Count;j++)
					{
						if(ss1[i]=="'"+((DataGridItem)dgData.Items[j]).Cells[0].Text+"'")
						{
							TextBox yj=(TextBox)dgData.Items[j].FindControl("txtbz");
							string yjz=yj.Text;
							GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text,"Update xj_xszcxx set shzt='0',bz='"+SqlText(yjz)+"' where xh='"+SqlText(((DataGridItem)dgData.Items[j]).Cells[0].Text)+"' and termcode='"+SqlText(TermDropDown.SelectedValue)+"'");
						}
					}
				}
				BindData();
			}
			else Response.Write("<script language=javascript>alert('请选择要审核的对象!');</script>");
		}
	}
}
