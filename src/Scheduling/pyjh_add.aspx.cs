/*
 * Lets a staff user enter a student number, loads that student's course plan and lets the user
 * edit it. btnOK_Click checks the student and fills the Gmis_Login* session values, and every
 * later query reads them, so it must run before the other actions work. BindData shows the plan
 * grid, BindDataKc lists extra courses that can be added, and BindDataBsKc lists the English
 * replacement courses. cmdAdd_Click checks the grid's checkboxes against group counts and credit
 * limits, then rewrites the student's py_pyjh rows in one transaction. Each handler writes to the
 * database and then rebinds the grids it affects.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using GmisData;
using Belbedor.Common;

namespace Gmis.Scheduling
{
	/// <summary>
	/// A code-behind page whose state between postbacks lives in the session: the student keys
	/// (Gmis_LoginXh, Zydm, Xsfl, Nd, Yxsh), the sort expressions and the page indexes.
	/// </summary>
	public class pyjh_add : Belbedor.Common.PageBase
	{
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.ImageButton Imagebutton2;
		protected System.Web.UI.WebControls.TextBox txtSeachkc;
		protected System.Web.UI.WebControls.LinkButton cmdSeachEmp;
		protected System.Web.UI.WebControls.DataGrid dgDatakc;
		protected System.Web.UI.WebControls.ValidationSummary valSum;
		/// <summary>
		/// Main plan grid. Handlers read its cells by position: cell 7 holds the xklx text, cell 5
		/// the kcbh, cells 3 and 4 the group's min and max counts, and cell 8 the kcxf credits.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.LinkButton choosekc;
		protected System.Web.UI.WebControls.DropDownList txtYXSH;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label lbltitle;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.Label lblstatus;
		/// <summary>
		/// Student number typed by the user; cmdAdd and choosekc stay disabled while it is empty.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtxh;
		/// <summary>
		/// Year list; btnOK_Click copies its selected value into Session["Gmis_LoginNd"].
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList drpnd;
		protected System.Web.UI.WebControls.Button btnOK;
		protected System.Web.UI.WebControls.LinkButton linkchkc;
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		protected System.Web.UI.WebControls.LinkButton Linkbutton4;
		protected System.Web.UI.WebControls.DataGrid dgDataYyKc;
		protected System.Web.UI.WebControls.Label lblbz;
		protected System.Web.UI.WebControls.Label lblbz1;
		protected System.Web.UI.HtmlControls.HtmlTable tbchoicekc;
		protected System.Web.UI.WebControls.Label lblxwxf;
		protected System.Web.UI.WebControls.Label lblzxf;
		protected System.Web.UI.WebControls.Label lblzgxf;
		/// <summary>
		/// Panel for the extra-course picker (dgDatakc); each handler that rebinds dgDatakc also
		/// makes it visible.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlTable tblkc;

		#region 页面初始化
		/// <summary>
		/// On the first request only, fills the two lists and hides both pickers. txtxh is still
		/// empty then, so both action buttons start disabled.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				BindDrop();
				tblkc.Visible=false;
				tbchoicekc.Visible=false;
				cmdAdd.Enabled=(txtxh.Text!="");
				choosekc.Enabled=(txtxh.Text!="");				
			}
		}
		#endregion

		/// <summary>
		/// Doubles each apostrophe so the value can be embedded inside a quoted SQL literal; every
		/// query on this page is built by string concatenation. Null stays null.
		/// </summary>
		private static string SqlStr(string value)
		{
			return value==null ? null : value.Replace("'","''");
		}

		/// <summary>
		/// Object overload for session values: converts to string first, then escapes the same way.
		/// </summary>
		private static string SqlStr(object value)
		{
			return SqlStr(Convert.ToString(value));
		}

		#region 绑定数据
		/// <summary>
		/// Builds the plan from three UNION ALL branches. The first branch takes the py_pyfa rows
		/// for the session's zydm, xsfl, nd and yxsh, left-joined to the student's xklx=1 py_pyjh
		/// rows. The second takes the student's xklx=0 rows. The third takes xklx=1 rows whose kcbh
		/// appears as a sbhkcbh in py_bsyyxk.
		/// </summary>
		private void BindData()
		{            
            
			string sql="select a.kcbh,";
			sql+=" kcmc=(select kcmc from PY_KC where a.kcbh=PY_KC.kcbh),";
			sql+=" '学位课' xklx,";
			sql+=" isnull(b.kcxf,a.kcxf) kcxf,a.kcxs,";
			sql+=" case when b.xxxq is null then a.kksj else convert(varchar(2),b.xxxq) end  xxxq,";
            sql += " kksj,";
			// zt is 1 when the student already has a matching xklx=1 row; dgData_ItemDataBound
			// uses it to pre-tick the checkbox.
			sql+=" case when b.kcbh is null then 0 else 1 end zt,";
			sql+=" a.zu,a.zunum1,a.zunum2,";
			// Builds the group caption zu1. For example, zu '3', zunum1 2 and zunum2 3 give
			// '第3组，选2-3门'; with zunum2 0 the range part is dropped, giving '第3组，选2门'. An empty zu
			// gives ''.
			sql+=" case when isnull(a.zu,'')<>'' then '第'+ a.zu+'组，选'+convert(varchar(2),a.zunum1)+case when a.zunum2=0 then '' else '-'+convert(varchar(2),a.zunum2,0) end+'门' else '' end zu1,";
			sql+=" isnull(b.bz,a.bz) bz";
			sql+=" from PY_PYFA a left join PY_PYJH b on a.kcbh=b.kcbh and b.xh='"+SqlStr(this.Session["Gmis_LoginXh"])+"' and b.xklx=1";
			sql+=" where  a.zydm='"+SqlStr(Session["Gmis_LoginZydm"])+"' and a.xsfl='"+SqlStr(Session["Gmis_LoginXsfl"])+"' and a.nd='"+SqlStr(Session["Gmis_LoginNd"])+"' and a.yxsh='"+SqlStr(Session["Gmis_LoginYxsh"])+"' ";
			sql+=" union all";
			sql+=" select a.kcbh,";
			sql+=" b.kcmc,";
			sql+=" '非学位课' xklx,a.kcxf,b.kczxs kcxs,a.xxxq,";
			sql+=" b.kkjj kksj,1 zt,'' zu,0 zunum1,0 zunum2,''zu1,isnull(a.bz,'') bz";
			sql+=" from PY_PYJH a,PY_KC b ";
			sql+=" where a.xklx=0 and a.kcbh=b.kcbh and a.xh='"+SqlStr(this.Session["Gmis_LoginXh"])+"'";
			sql+="  union all select a.kcbh, b.kcmc, '学位课'";
			sql+=" xklx,a.kcxf,b.kczxs kcxs,a.xxxq, b.kkjj kksj,1 zt,'' zu,0 zunum1,0 zunum2,''zu1,isnull(a.bz,'') bz from";
			sql+=" PY_PYJH a,PY_KC b  where a.xklx=1 and a.kcbh=b.kcbh and a.xh='"+SqlStr(this.Session["Gmis_LoginXh"])+"' and a.kcbh in(select sbhkcbh from py_bsyyxk) order by xklx desc,a.zu,a.kcbh ";
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql).Tables[0].DefaultView;
			// Session["page"] is also read by BindDataKc's sibling BindDataBsKc for dgDataYyKc, so
			// both grids start on the same stored page index.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString());
			dv.Sort=ts.IsNull(Session["pyfa_jhzdsort"],"").ToString();
			dgData.PageSize=int.Parse(sPageSize);
			dgData.DataSource=dv;
			try
			{
				// DataBind throws if the stored page index is past the last page, for example
				// after rows were deleted. The catch then moves to the last page and binds again.
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}

			// The loop runs one count query per degree row, checking whether the kcbh is a
			// py_bsyyxk replacement course. Those rows fall to the else branch, fail its 非学位课
			// test, and are left out of every total.
			decimal dk1=0,dk2=0,dx1=0,dx2=0,dk1k=0,dx1k=0;
			for(int i=0;i<dv.Table.Rows.Count;i++)
					if(dv.Table.Rows[i]["xklx"].ToString()=="学位课" && SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select count(*) from py_bsyyxk where sbhkcbh='"+dv.Table.Rows[i]["kcbh"].ToString()+"'").ToString()=="0")
					{
						dk1++;
						dx1+=decimal.Parse(dv.Table.Rows[i]["kcxf"].ToString());
						if(dv.Table.Rows[i]["zt"].ToString()=="1")
						{
							dk1k++;
							dx1k+=decimal.Parse(dv.Table.Rows[i]["kcxf"].ToString());
						}
					}
					else
						if(dv.Table.Rows[i]["xklx"].ToString()=="非学位课" && dv.Table.Rows[i]["kcbh"].ToString().Substring(0,1).ToUpper()!="T")
					{
						dk2++;
						dx2+=decimal.Parse(dv.Table.Rows[i]["kcxf"].ToString());
					}
			
			// Only the ticked degree courses (dk1k, dx1k) and the counted non-degree courses (dk2,
			// dx2) appear in the title.
			lbltitle.Text="当前学位课:"+dk1k.ToString()+"门,"+dx1k+"学分";
			lbltitle.Text+=" 非学位课:"+dk2.ToString()+"门,"+dx2+"学分";
			string sql1;
			// A three-character zydm whose last '2' is past position 0 reads the requirement row
			// with xsfl '10' instead of the session xsfl. For example, "152" matches, while "215"
			// does not because its last '2' is at index 0. btnOK_Click applies the same rule.
			if(Session["Gmis_LoginZydm"].ToString().Length==3 && Session["Gmis_LoginZydm"].ToString().LastIndexOf("2")>0)
				sql1="select * from py_pyfa_m where zydm='"+SqlStr(Session["Gmis_LoginZydm"].ToString())+"' and xsfl='10' and nd='"+SqlStr(Session["Gmis_LoginNd"].ToString())+"' and yxsh='"+SqlStr(Session["Gmis_LoginYxsh"].ToString())+"'";
			else
				sql1="select * from py_pyfa_m where zydm='"+SqlStr(Session["Gmis_LoginZydm"].ToString())+"' and xsfl='"+SqlStr(Session["Gmis_LoginXsfl"])+"' and nd='"+SqlStr(Session["Gmis_LoginNd"].ToString())+"' and yxsh='"+SqlStr(Session["Gmis_LoginYxsh"].ToString())+"'";
			DataTable dtf=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql1).Tables[0];
			if(dtf.Rows.Count>0)
			{
				// Shows the minimum degree credits, minimum total credits and maximum credits from
				// the first py_pyfa_m row. lblzgxf holds the '无限制' text when zgxf is null, and
				// cmdAdd_Click tests for that text.
				Label1.Text="本专业最低要求(学位分:"+dtf.Rows[0]["xwxf"].ToString()+" 总学分:"+dtf.Rows[0]["zxf"].ToString()+" 最高学分:"+ts.IsNull(dtf.Rows[0]["zgxf"],"无限制").ToString()+")";

                lblzxf.Text = dtf.Rows[0]["zxf"].ToString();
                lblxwxf.Text = dtf.Rows[0]["xwxf"].ToString();
                lblzgxf.Text = ts.IsNull(dtf.Rows[0]["zgxf"],"无限制").ToString();
			}
		}
		#endregion

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent must run before base.OnInit so the Load and control handlers are
		/// attached before the page raises those events.
		/// </summary>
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
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.choosekc.Click += new System.EventHandler(this.choosekc_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.Imagebutton1.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton1_Click);
			this.linkchkc.Click += new System.EventHandler(this.linkchkc_Click);
			this.Linkbutton4.Click += new System.EventHandler(this.Linkbutton4_Click);
			this.dgDataYyKc.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgDataYyKc_ItemCreated);
			this.Imagebutton2.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton2_Click);
			this.txtYXSH.SelectedIndexChanged += new System.EventHandler(this.txtYXSH_SelectedIndexChanged);
			this.cmdSeachEmp.Click += new System.EventHandler(this.cmdSeachEmp_Click);
			this.dgDatakc.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgDatakc_PageIndexChanged);
			this.dgDatakc.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgDatakc_SortCommand);
			this.dgDatakc.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgDatakc_UpdateCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region 数据方法
		
		/// <summary>
		/// Adds hover colouring to data rows only; header and footer rows have a negative
		/// ItemIndex. It also puts a browser confirm dialog on the delete link, so a cancel stops
		/// the postback.
		/// </summary>
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");	
			}

			LinkButton lnkDel=(System.Web.UI.WebControls.LinkButton)e.Item.FindControl("LinkButton1");
			if(lnkDel!=null)
				lnkDel.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");

		}

		/// <summary>
		/// Sets up each data row's controls. The checkbox is pre-ticked from zt. Non-degree rows
		/// hide the checkbox and keep the delete link. Degree rows hide the delete link, and also
		/// hide the checkbox when cell 1 renders as "&amp;nbsp;", an empty cell. cmdAdd_Click
		/// treats a hidden checkbox as chosen.
		/// </summary>
		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemType==ListItemType.Item || e.Item.ItemType==ListItemType.AlternatingItem) 
			{	
				CheckBox chk=(System.Web.UI.WebControls.CheckBox)e.Item.FindControl("chkSel");
				LinkButton lb=(System.Web.UI.WebControls.LinkButton)e.Item.FindControl("LinkButton1");
				if(chk!=null)
				{
					chk.Checked=((DataRowView)e.Item.DataItem)["zt"].ToString().Equals("1");
					if(e.Item.Cells[7].Text!="学位课")
						chk.Visible=false;
					else
					{
						lb.Visible=false;
						if(e.Item.Cells[1].Text=="&nbsp;")
							chk.Visible=false;
					}
				}
				// The term dropdown takes its value from the lblkkxq label. For degree rows it
				// stays editable only when lblkksj reads "9".
				DropDownList ddl=(System.Web.UI.WebControls.DropDownList)e.Item.FindControl("drpxq");
				Label lblxq=(System.Web.UI.WebControls.Label)e.Item.FindControl("lblkksj");
				Label lblxh=(System.Web.UI.WebControls.Label)e.Item.FindControl("lblkkxq");
				if(ddl!=null)
					PageCtrl.SetDrpValue(ddl,lblxh.Text);

                    if (lblxq.Text != "9" && e.Item.Cells[7].Text.Trim() == "学位课")
                    ddl.Enabled = false;
                else
                    ddl.Enabled = true;
			}
		}

		/// <summary>
		/// Clicking the same column twice turns "kcbh" into "kcbh desc". A third click sets "kcbh"
		/// again, because "kcbh desc" no longer equals the expression.
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			if(ts.IsNull(Session["pyfa_jhzdsort"],"").ToString() == e.SortExpression)
				Session["pyfa_jhzdsort"] = e.SortExpression + " desc";
			else
				Session["pyfa_jhzdsort"] = e.SortExpression;
			BindData();
		}

		/// <summary>
		/// Lists py_kc courses the student does not already have in py_pyjh, optionally filtered by
		/// txtYXSH and by a substring of kcbh or kcmc. It binds them with the sort and page index
		/// held in Session["choosekcsort"] and Session["kcpage"].
		/// </summary>
		private void BindDataKc()
		{
			string sql="select kcbh,kcmc,pybj, sj,kcxf,kczxs,kkfs,jsbh,jsml,jsxm=(select jsxm from py_rkjs where jsbh=py_kc.jsbh),";
			// kkjj codes '0', '1' and '2' become the spring, autumn and both-terms labels. Any
			// other code gives NULL.
			sql+="case when kkjj='0' then '春季' when kkjj='2' then '春秋季' when kkjj='1' then '秋季' end kkjj from py_kc where 1=1 ";

				sql+=" and kcbh not in (select kcbh from py_pyfa where zydm='"+SqlStr(Session["Gmis_LoginZydm"])+"' and nd='"+SqlStr(Session["Gmis_LoginNd"])+"' and xsfl='"+SqlStr(Session["Gmis_LoginXsfl"])+"' and yxsh='"+SqlStr(Session["Gmis_LoginYxsh"])+"' and kcbh in(select kcbh from py_pyjh where xh='"+SqlStr(this.Session["Gmis_LoginXh"])+"') union select kcbh from py_pyjh where xh='"+SqlStr(this.Session["Gmis_LoginXh"])+"')";
            if (txtYXSH.SelectedValue != "")
                sql += " and yxsh='" + SqlStr(txtYXSH.SelectedValue) + "'";
            if (txtSeachkc.Text != "")

                sql += " and (kcbh like '%" + SqlStr(txtSeachkc.Text) + "%' or kcmc like '%" + SqlStr(txtSeachkc.Text) + "%') ";
			sql+=" order by kcbh ";
            DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql).Tables[0].DefaultView;
			dgDatakc.CurrentPageIndex=int.Parse(ts.IsNull(Session["kcpage"],"0").ToString());
			dv.Sort=ts.IsNull(Session["choosekcsort"],"").ToString();
			dgDatakc.PageSize=int.Parse(sPageSize);
			dgDatakc.DataSource=dv;
			try
			{
				dgDatakc.DataBind();
			}
			catch
			{
				dgDatakc.CurrentPageIndex=dgDatakc.PageCount-1;
				dgDatakc.DataBind();
			}
		}
		/// <summary>
		/// Stores the new page in the session before rebinding, because BindDataKc reads the index
		/// from there.
		/// </summary>
		private void dgDatakc_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			tblkc.Visible=true;
			Session["kcpage"]=e.NewPageIndex;
			BindDataKc();
		}
		/// <summary>
		/// Same toggle as dgData_SortCommand, but stored under Session["choosekcsort"].
		/// </summary>
		private void dgDatakc_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			tblkc.Visible=true;
			if(ts.IsNull(Session["choosekcsort"],"").ToString() == e.SortExpression)
				Session["choosekcsort"] = e.SortExpression + " desc";
			else
				Session["choosekcsort"] = e.SortExpression;
			BindDataKc();
		}
		private void cmdSeachEmp_Click(object sender, System.EventArgs e)
		{
			tblkc.Visible=true;
			BindDataKc();
		}

		/// <summary>
		/// Only hides the picker panel; no data is reloaded.
		/// </summary>
		private void Imagebutton2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			tblkc.Visible=false;
		}

		/// <summary>
		/// Opens the picker preset to the student's own yxsh, so the first list shows courses from
		/// that unit.
		/// </summary>
		private void choosekc_Click(object sender, System.EventArgs e)
		{			
			tblkc.Visible=true;
            PageCtrl.ClearDrpSelect(txtYXSH);
            PageCtrl.SetDrpValue(txtYXSH, Session["Gmis_LoginYxsh"].ToString());
			BindDataKc();
		}
		//insert
		private void dgDatakc_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string szSql="delete from py_pyjh where xh='"+SqlStr(this.Session["Gmis_LoginXh"])+"' and kcbh='"+SqlStr(e.Item.Cells[0].Text)+"'";
			szSql+=" insert into py_pyjh (xh,kcbh,xklx,kcxf,xxxq,bz,kclx)";
			szSql+=" select '"+SqlStr(this.Session["Gmis_LoginXh"])+"' xh,kcbh,0 xklx,kcxf,1 xxxq,'' bz,kclbm kclx from py_kc where kcbh='"+SqlStr(e.Item.Cells[0].Text)+"'";
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,szSql);

			string curkc="";
			DataGridItem dgi;
			CheckBox dgchk;
			// Saves the kcbh of every visible ticked degree checkbox before BindData rebinds
			// dgData. The rebind resets the ticks to the saved zt values, so the loop that follows
			// restores the user's unsaved choices.
			for(int i=0;i<dgData.Items.Count;i++)
			{
				dgi=dgData.Items[i];
				dgchk=(CheckBox)dgi.FindControl("chkSel");
				if(dgchk.Visible==true && dgchk.Checked)
					curkc+=dgi.Cells[5].Text+",";
			}
			BindData();
			BindDataKc();
			if(curkc!="")
			{
				// The last comma is trimmed before saving to Session["chkStatus"]. Split then
				// gives one kcbh per entry, for example "A1,A2" gives two entries.
				this.Session["chkStatus"]=curkc.Substring(0,curkc.Length-1);
				string[] idlist = (ts.IsNull(this.Session["chkStatus"],"")).ToString().Split(',');
				for(int i=0;i<idlist.Length;i++)
				{
					for(int j=0;j<dgData.Items.Count;j++)
					{
						DataGridItem dgi1= dgData.Items[j];
						CheckBox dgchk1=(CheckBox)dgi1.FindControl("chkSel");
						if(dgi1.Cells[5].Text==idlist[i].ToString())
							dgchk1.Checked=true;
					}
				}
			}
			// Appends rather than replaces the message, so several T-prefixed additions in a row
			// list one line each.
			if(e.Item.Cells[0].Text.Substring(0,1).ToUpper()=="T")
			{
				lblMessage.Visible=true;
				lblMessage.Text+="编号为"+e.Item.Cells[0].Text+"的课程不计算必修学分<br>";
			}
		}
		/// <summary>
		/// Deletes the row by the grid's DataKeys entry for the clicked item, then keeps the user's
		/// unsaved degree ticks across the rebind in the same way as dgDatakc_UpdateCommand.
		/// </summary>
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string kcbh=dgData.DataKeys[e.Item.ItemIndex].ToString();
			string szSql="delete from py_pyjh where kcbh='"+SqlStr(kcbh)+"' and xh='"+SqlStr(this.Session["Gmis_LoginXh"])+"'";
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,szSql);
			string curkc="";
			DataGridItem dgi;
			CheckBox dgchk;
			for(int i=0;i<dgData.Items.Count;i++)
			{
				dgi=dgData.Items[i];
				dgchk=(CheckBox)dgi.FindControl("chkSel");
				if(dgchk.Visible==true && dgchk.Checked)
					curkc+=dgi.Cells[5].Text+",";
			}
			BindData();
			if(curkc!="")
			{
				this.Session["chkStatus"]=curkc.Substring(0,curkc.Length-1);
				string[] idlist = (ts.IsNull(this.Session["chkStatus"],"")).ToString().Split(',');
				for(int i=0;i<idlist.Length;i++)
				{
					for(int j=0;j<dgData.Items.Count;j++)
					{
						DataGridItem dgi1= dgData.Items[j];
						CheckBox dgchk1=(CheckBox)dgi1.FindControl("chkSel");
						if(dgi1.Cells[5].Text==idlist[i].ToString())
							dgchk1.Checked=true;
					}
				}
			}
			// Removing a T-prefixed course clears the whole notice built by
			// dgDatakc_UpdateCommand, not just its own line.
			if(e.Item.Cells[5].Text.Substring(0,1).ToUpper()=="T")
			{
				lblMessage.Visible=false;
				lblMessage.Text="";
			}

		}
		#region 绑定数据
		/// <summary>
		/// Fills the unit list with a leading blank item (value ""), which BindDataKc reads as no
		/// filter. It also fills the year list, newest first.
		/// </summary>
		private void BindDrop()
		{
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs  order by xsbh ").Tables[0].DefaultView;
			txtYXSH.DataSource=dv;
			txtYXSH.DataTextField="xsmc";
			txtYXSH.DataValueField="xsbh";
			txtYXSH.DataBind();
			txtYXSH.Items.Insert(0,new ListItem("--请选择--",""));

            drpnd.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select distinct nd from py_pyfa order by nd desc").Tables[0].DefaultView;
            drpnd.DataTextField="nd";
            drpnd.DataValueField = "nd";
            drpnd.DataBind();

        }
        #endregion

        #region ??
        /// <summary>
        /// Checks the whole plan grid, then replaces the student's py_pyjh rows. It keeps only the
        /// xklx '1' rows for py_bsyyxk replacement courses, which Linkbutton4_Click manages. Every
        /// insert is added to one SQL batch, which runs only if every check passes.
        /// </summary>
        private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			int i=0;
			DataGridItem dgi;
			string x1="",kcbh="";
			// x1 is the current group caption, x2 and x3 its min and max counts, and x21 the
			// number ticked so far in it. The group check assumes rows of one group sit next to
			// each other, which the zu ordering in BindData provides.
			int x2=0,x3=0,x21=0;//最低,最高,已选课程数量
			decimal dxwxf=0,dzxf=0;
			string szSql="";

            //先删除在选  
            szSql = "delete from py_pyjh where xh='" + SqlStr(this.Session["Gmis_LoginXh"].ToString()) + "' and not (xklx='1' and kcbh in(select sbhkcbh from py_bsyyxk))";

			i=0;
			for(;i<dgData.Items.Count;i++)
			{
				dgi=dgData.Items[i];
				CheckBox chk=(CheckBox)dgi.FindControl("chkSel");
				TextBox txt=(TextBox)dgi.FindControl("txtbz");
				DropDownList ddl=(DropDownList)dgi.FindControl("drpxq");
				if(dgi.Cells[7].Text!="学位课")
				{
					// A hidden checkbox counts as chosen, so rows shown without a checkbox are
					// always saved.
					if(chk.Checked || !chk.Visible)
					{
						// This condition covers only the credit sum. A T-prefixed course is still
						// inserted, but adds nothing to dzxf.
						if(((TableRow)dgData.Items[i]).Cells[5].Text.Substring(0,1).ToUpper()!="T")
                            //把添加按钮放这里的原因是取消一课计过学分后.不点下一课计过了学分就不把此课计算了
                            dzxf += decimal.Parse(((TableRow)dgi).Cells[8].Text);

                            //计算选课信息
                            szSql += "   insert into py_pyjh (xh,kcbh,xklx,kcxf,xxxq,bz,kclx)";
                            szSql += " select '" + SqlStr(this.Session["Gmis_LoginXh"]) + "' xh,kcbh,0 xklx,kcxf,'" + SqlStr(ddl.SelectedValue) + "' xxxq,'"+SqlStr(txt.Text)+"' bz,kclbm kclx from py_kc where kcbh='" + SqlStr(dgi.Cells[5].Text) + "'  ";
					}
					}
				else
				{
					if(chk.Checked || !chk.Visible)
					{
                        //计算选课信息
                        dxwxf += decimal.Parse(((TableRow)dgi).Cells[8].Text);
                        szSql += "  insert into py_pyjh (xh,kcbh,xklx,kcxf,xxxq,bz,kclx)";
                        szSql += " select '" + SqlStr(this.Session["Gmis_LoginXh"]) + "' xh,kcbh,1 xklc,kcxf,'" + SqlStr(ddl.SelectedValue) + "' xxxq,'"+SqlStr(txt.Text)+"' bz,kclx from py_pyfa where zydm='" + SqlStr(Session["Gmis_LoginZydm"]) + "' and nd='" + SqlStr(Session["Gmis_LoginNd"]) + "' and xsfl='" + SqlStr(Session["Gmis_LoginXsfl"]) + "' and yxsh='" + SqlStr(Session["Gmis_LoginYxsh"]) + "' and kcbh='" + SqlStr(dgi.Cells[5].Text) + "'  ";
					}

					//检查课程是否已选起来
					if(((TableRow)dgData.Items[i]).Cells[1].Text!="&nbsp;")
					{
						if(x1!=((TableRow)dgi).Cells[1].Text)
						{
							if(x3>0)
							{
								if(x21<x2 || x21>x3)
								{
									PageCtrl.ShowMessage(this,x1+",你选择了"+x21+"门");
									return;
								}
							}
							else
								if(x21<x2 || x21>x2)
							{
								PageCtrl.ShowMessage(this,x1+",你选择了"+x21+"门");
								return;
							}
							x21=0;
							x2=int.Parse(((TableRow)dgi).Cells[3].Text.Trim());
							x3=int.Parse(((TableRow)dgi).Cells[4].Text.Trim());
							x1=((TableRow)dgi).Cells[1].Text;
							if(chk.Checked)
								x21++;
						}
						else
						{
							if(chk.Checked)
								x21++;
							x2=int.Parse(((TableRow)dgi).Cells[3].Text.Trim());
							x3=int.Parse(((TableRow)dgi).Cells[4].Text.Trim());
							x1=((TableRow)dgi).Cells[1].Text;
						}
					}
				}
			}
			// Checks the last group, which no caption change closes. With no groups at all, x2, x3
			// and x21 are all 0 and the check passes.
			if(x3>0)
			{
				if(x21<x2 || x21>x3)
				{
					PageCtrl.ShowMessage(this,x1+",你选择了"+x21+"门");
					return;
				}

			}
			else
				if(x21<x2 || x21>x2)
			{
				PageCtrl.ShowMessage(this,x1+",你选择了"+x21+"门");
				return;
			}

			//检查学位课学分是否满足要求
			string szSql1="select * from py_pyfa_m where zydm='"+SqlStr(Session["Gmis_LoginZydm"].ToString())+"' and xsfl='"+SqlStr(Session["Gmis_LoginXsfl"])+"' and nd='"+SqlStr(Session["Gmis_LoginNd"].ToString())+"' and yxsh='"+SqlStr(Session["Gmis_LoginYxsh"].ToString())+"'";
			DataTable dtf=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,szSql1).Tables[0];
			if(dtf.Rows.Count>0)
			{
				// Three credit checks run against the first py_pyfa_m row: degree credits must
				// reach xwxf, and degree plus non-degree credits must reach zxf. The cap zgxf
				// applies only when the label is not '无限制' and the column is not blank.
				if(dxwxf<decimal.Parse(dtf.Rows[0]["xwxf"].ToString()))
				{
					PageCtrl.ShowMessage(this,"学位学分"+dxwxf.ToString()+"分小于本专业最低要求学位分"+dtf.Rows[0]["xwxf"].ToString()+"分");
					return;
                }
                if (dzxf + dxwxf < decimal.Parse(dtf.Rows[0]["zxf"].ToString()))
				{
                    PageCtrl.ShowMessage(this, "总学分" + (dzxf + dxwxf).ToString() + "分小于本专业最低要求总学分" + dtf.Rows[0]["zxf"].ToString() + "分");
					return;
				}
				if(!lblzgxf.Text.Trim().Equals("无限制") && dtf.Rows[0]["zgxf"].ToString().Trim()!="")
				{
                    if (dzxf + dxwxf > decimal.Parse(dtf.Rows[0]["zgxf"].ToString()))
                    {
                        PageCtrl.ShowMessage(this, "总学分" + (dzxf + dxwxf).ToString() + "分超过本专业最高学分" + dtf.Rows[0]["zgxf"].ToString() + "分的要求");
                        return;
                    }
				}
			}
            //检查修改学位课和非学位课是否符合要求			
            for (i = 0; i < dgData.Items.Count; i++)
            {
                CheckBox chk1 = (CheckBox)dgData.Items[i].FindControl("chkSel");
                if (chk1 != null && dgData.Items[i].Cells[7].Text == "学位课" && chk1.Checked == true)
                    if (SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select count(*) from py_pyjh where kcbh='" + SqlStr(dgData.Items[i].Cells[5].Text) + "' and xh='" + SqlStr(this.Session["Gmis_LoginXh"]) + "' and xklx='0'").ToString() != "0")
                    {
                        PageCtrl.ShowMessage(this, "课程编号为" + dgData.Items[i].Cells[5].Text + "的课程不能在学位课和非学位课中同时选择，请核实!");
                        return;
                    }
            }

            // The delete and all inserts run as one batch in a transaction, so a failure rolls
            // back the delete too. The connection closes in finally in both cases.
            SqlConnection con=new SqlConnection(DbConfig.GetSetting());
			con.Open();
			SqlTransaction tran=con.BeginTransaction();
			try
			{
                SqlData.ExecuteNonQuery(tran,CommandType.Text,szSql);

				tran.Commit();
				BindData();
				PageCtrl.ShowMessage(this,"保存成功!");
			}
			catch(Exception e1)
			{
				tran.Rollback();
				PageCtrl.ShowMessage(this,"保存出错!"+e1.ToString());
			}
			finally
			{
				con.Close();
			}
		}

		#endregion

		private void txtYXSH_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			tblkc.Visible=true;
			BindDataKc();
		}

		

		/// <summary>
		/// Accepts the student number only if it exists in xj and the student has no xklx '1' rows
		/// yet. It then loads zydm, xsfl and yxsh from xj and nd from drpnd into the session, which
		/// every later query depends on.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			if(ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select count(*) from xj where xh='"+SqlStr(txtxh.Text.Trim())+"'"),"").ToString()=="0")
				PageCtrl.ShowMessage(this,"该学号不存在,请确定后输入!");
			else
			{
				if(ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select count(*) from py_pyjh where xh='"+SqlStr(txtxh.Text)+"' and xklx='1'"),"").ToString()!="0")
					PageCtrl.ShowMessage(this,"该学生已提交培养计划,如若修改请到培养计划修改模块中进行修改!!");
				else
				{
					this.Session["Gmis_LoginXh"]=txtxh.Text;
					this.Session["Gmis_LoginZydm"]=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select zydm from xj where xh='"+SqlStr(txtxh.Text.Trim())+"'"),"").ToString();
					// Same zydm rule as in BindData: such students get xsfl '10' instead of the
					// stored value.
					if(Session["Gmis_LoginZydm"].ToString().Length==3 && Session["Gmis_LoginZydm"].ToString().LastIndexOf("2")>0)
						this.Session["Gmis_LoginXsfl"]="10";
					else
                        this.Session["Gmis_LoginXsfl"] = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select xsfl from xj where xh='" + SqlStr(txtxh.Text.Trim()) + "'"), "").ToString();
					this.Session["Gmis_LoginNd"]=drpnd.SelectedValue;
					this.Session["Gmis_LoginYxsh"]=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select yxsh from xj where xh='"+SqlStr(txtxh.Text.Trim())+"'"),"").ToString();
					
					BindData();
					BindDataKc();
					cmdAdd.Enabled=(txtxh.Text!="");
					choosekc.Enabled=(txtxh.Text!="");
					// The English-course toggle is shown only for that zydm rule or for xsfl '11'.
					if(Session["Gmis_LoginZydm"].ToString().Length==3 && Session["Gmis_LoginZydm"].ToString().LastIndexOf("2")>0 || Session["Gmis_LoginXsfl"].ToString()=="11")
						Imagebutton1.Visible=true;
					else
						Imagebutton1.Visible=false;



				}
			}
		}

		/// <summary>
		/// Saves the English replacement courses. The cell 7 values of the ticked rows are joined
		/// in grid order, with no separator. The result must equal one of the three xkfa columns of
		/// the py_bsyyxk row for the fixed bsyykcbh. Whether sfmx is '1' or '0' depends on whether
		/// the student has a py_xsyymxmd row. The order matters: the same picks in a different grid
		/// order do not match.
		/// </summary>
		private void Linkbutton4_Click(object sender, System.EventArgs e)
		{
			int n=0;
			for(int i=0;i<dgDataYyKc.Items.Count;i++)
			{
				CheckBox chk=(CheckBox)dgDataYyKc.Items[i].FindControl("chkSel1");
				if(chk.Checked)
					n++;
			}
			
			if(n==0)
				PageCtrl.ShowMessage(this,"请选择博士英语课程!");
			else
			{
				//判断选课内容是否符合规定
				string cursj="";
				if(SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select xh from py_xsyymxmd where xh='"+SqlStr(this.Session["Gmis_LoginXh"])+"'").Tables[0].Rows.Count>0)
				{
					for(int j=0;j<dgDataYyKc.Items.Count;j++)
					{
						CheckBox chk=(CheckBox)dgDataYyKc.Items[j].FindControl("chkSel1");
						if(chk.Checked)
							cursj+=dgDataYyKc.Items[j].Cells[7].Text;
					}
					string xkfa1=SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select  top 1 xkfa1 from py_bsyyxk where bsyykcbh='B00002' and sfmx='1'").ToString();
					string xkfa2=SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select  top 1 xkfa2 from py_bsyyxk where bsyykcbh='B00002' and sfmx='1'").ToString();
					string xkfa3=SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select  top 1 xkfa3 from py_bsyyxk where bsyykcbh='B00002' and sfmx='1'").ToString();
					
					if(!cursj.Equals(xkfa1) && !cursj.Equals(xkfa2) && !cursj.Equals(xkfa3) )
					{
						PageCtrl.ShowMessage(this,"所选博士英语课程请完全遵守下面的选课方法");
						return;
					}
				}
				else
				{
					for(int j=0;j<dgDataYyKc.Items.Count;j++)
					{
						CheckBox chk=(CheckBox)dgDataYyKc.Items[j].FindControl("chkSel1");
						if(chk.Checked)
							cursj+=dgDataYyKc.Items[j].Cells[7].Text;
					}
					string xkfa1=SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select  top 1 xkfa1 from py_bsyyxk where bsyykcbh='B00002' and sfmx='0'").ToString();
					string xkfa2=SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select  top 1 xkfa2 from py_bsyyxk where bsyykcbh='B00002' and sfmx='0'").ToString();
					string xkfa3=SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select  top 1 xkfa3 from py_bsyyxk where bsyykcbh='B00002' and sfmx='0'").ToString();
					
					if(!cursj.Equals(xkfa1) && !cursj.Equals(xkfa2) && !cursj.Equals(xkfa3) )
					{
						PageCtrl.ShowMessage(this,"所选博士英语课程请完全遵守下面的选课方法");
						return;
					}
				}
				try
				{
					// Removes the student's earlier replacement rows, then inserts one xklx 1 row
					// per ticked course, reading kcbh from cell 1. Each statement runs on its own,
					// not in a transaction.
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"delete from py_pyjh where xh='"+SqlStr(this.Session["Gmis_LoginXh"])+"' and xklx='1' and kcbh in(select sbhkcbh from py_bsyyxk)");
					for(int i=0;i<dgDataYyKc.Items.Count;i++)
					{
						DataGridItem dgdi=dgDataYyKc.Items[i];
						CheckBox chk=(CheckBox)dgdi.FindControl("chkSel1");
						if(chk.Checked)
						{
							string szSql=" insert into py_pyjh (xh,kcbh,xklx,kcxf,xxxq,bz,kclx)";
							szSql+="select '"+SqlStr(this.Session["Gmis_LoginXh"])+"' xh,kcbh,1 xklx,kcxf,1 xxxq,'' bz,kclbm kclx from py_kc where kcbh='"+SqlStr(dgdi.Cells[1].Text)+"'";
							SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,szSql);
						}
					}
					BindData();
				}
				catch(Exception e1)
				{
					PageCtrl.ShowMessage(this,"保存出错!"+e1.ToString());
				}
			}
		}

		/// <summary>
		/// Gives data rows of the English grid the same hover colouring as the plan grid.
		/// </summary>
		private void dgDataYyKc_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");	
			}
		}

		/// <summary>
		/// Shows or hides the English panel and swaps the arrow image to match. It rebinds the grid
		/// even when hiding it.
		/// </summary>
		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			tbchoicekc.Visible=!tbchoicekc.Visible;
			if(tbchoicekc.Visible)
				Imagebutton1.ImageUrl="../Images/T05.gif";
            else
                Imagebutton1.ImageUrl = "../Images/T02.gif";
			BindDataBsKc();
		}

		/// <summary>
		/// Same toggle as Imagebutton1_Click, reached from the link.
		/// </summary>
		private void linkchkc_Click(object sender, System.EventArgs e)
		{
			tbchoicekc.Visible=!tbchoicekc.Visible;
			if(tbchoicekc.Visible)
				Imagebutton1.ImageUrl="../Images/T05.gif";
			else
				Imagebutton1.ImageUrl="../Images/T02.gif";
			BindDataBsKc();
		}
		/// <summary>
		/// Chooses the rule text and the py_bsyyxk rows by whether the student has a py_xsyymxmd
		/// row: rows with sfmx '1' if so, sfmx '0' if not. The rows are ordered by bj, which sets
		/// the order Linkbutton4_Click joins cell values in.
		/// </summary>
		private void BindDataBsKc()
		{
			string szSql="";
			if(SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select xh from py_xsyymxmd where xh='"+SqlStr(this.Session["Gmis_LoginXh"])+"'").Tables[0].Rows.Count>0)
			{
				lblbz1.Text="";
				lblbz1.Text="博士英语免修的学生的两种选课方法(选择后一次提交)：<br>";
				lblbz1.Text+="1、可选择一门，只能选择“博士英文写作”<br>";
				lblbz1.Text+="2、可选择两门，“高级学术交流英语”必选，另外“英语口语加强”和“英语口语提高”中选择一门<br>学生必须按这两中方法选课，多选或少选都不能提交";
				szSql="select a.bsyykcbh,a.sbhkcbh,a.sfmx,a.bj,b.kcmc,b.kcxf,b.kczxs,c.jsxm,";
				szSql+=" case when b.kkjj='0' then '春季' when b.kkjj='2' then '春秋季' when b.kkjj='1' then '秋季' end kkjj ";
				szSql+=" from py_bsyyxk a,py_kc b,py_rkjs c";
				// *= is SQL Server's old outer-join syntax, so courses with no py_rkjs match still
				// appear, with a null jsxm.
				szSql+=" where a.sbhkcbh=b.kcbh and b.jsbh*=c.jsbh and a.sfmx='1' and bsyykcbh='B00002' order by bj";
			}
			else
			{
				lblbz1.Text="";
				lblbz1.Text="博士英语非免修的学生的选课方法(选择后一次提交)：<br>";
				lblbz1.Text+="<<博士英文写作>>,<<高级学术交流英语>>,<<翻译技巧与科技翻译>>三门课必选<br>";
				lblbz1.Text+="另外<<英语口语加强>>和<<英语口语提高>>任选一门,<br>";
				lblbz1.Text+="<<高级英语听力(博士)>>,<<英美概况>>,<<英文报刊选读>>,<<英语视听>>中任选一门，";
				lblbz1.Text+="选择完成后一次提交。<br>";
				lblbz1.Text+="博士英语代替课程选择后如果想修改，请在下面选择框里选择正确的课程后一次提交保存，系统会自动覆盖原来所要修改的课程。";

				szSql="select a.bsyykcbh,a.sbhkcbh,a.sfmx,a.bj,b.kcmc,b.kcxf,b.kczxs,c.jsxm,";
				szSql+=" case when b.kkjj='0' then '春季' when b.kkjj='2' then '春秋季' when b.kkjj='1' then '秋季' end kkjj ";
				szSql+=" from py_bsyyxk a,py_kc b,py_rkjs c";
				szSql+=" where a.sbhkcbh=b.kcbh and b.jsbh*=c.jsbh and a.sfmx='0' and bsyykcbh='B00002' order by bj";
			}
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,szSql).Tables[0].DefaultView;
			// Uses the same Session["page"] index as dgData, with the same fallback to the last
			// page when the index is out of range.
			dgDataYyKc.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString());
			dv.Sort=ts.IsNull(Session["py_bsyydsort"],"").ToString();
			dgDataYyKc.PageSize=int.Parse(sPageSize);
			dgDataYyKc.DataSource=dv;
			try
			{
				dgDataYyKc.DataBind();
			}
			catch
			{
				dgDataYyKc.CurrentPageIndex=dgDataYyKc.PageCount-1;
				dgDataYyKc.DataBind();
			}
		}
  #endregion
	}
}
