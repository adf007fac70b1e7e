/*
 * Reviews xj_xszcxx records for the term chosen in drpxq. It lists active xj students joined to
 * their department, major and that term's xj_xszcxx row, filtered by department, grade, category,
 * an xh range and one of four radio buttons on shzt. Rows ticked in the grid are collected by
 * GetChkID as a quoted, comma-separated xh list. The approve and revoke-approval handlers use that
 * list to update shzt and bz, and btncxzc uses it to delete rows and, for the current term, clear
 * xj.zczt. Grid page and sort are kept in Session under xszcsh_xlspage and xszcsh_xlssort, and
 * each handler ends with BindData. BindDrop must fill drpxq before BindData, because BuildSQL puts
 * drpxq.SelectedValue into its join and subqueries.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Belbedor.Common;
using GmisData;

namespace Gmis.zcgl
{
	/// <summary>
	/// xszcsh_xls 的摘要说明。
	/// </summary>
	public class xszcsh_xls : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.RadioButton rdosh;
		protected System.Web.UI.WebControls.RadioButton rdosh1;
		protected System.Web.UI.WebControls.RadioButton rdosh2;
		protected System.Web.UI.WebControls.LinkButton Linkbutton3;
		protected System.Web.UI.WebControls.LinkButton Linkbutton4;
		protected System.Web.UI.WebControls.RadioButton rdosh3;
		protected System.Web.UI.WebControls.TextBox txtksxh;
		protected System.Web.UI.WebControls.TextBox txtjsxh;
		protected System.Web.UI.WebControls.DropDownList drpxq;
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.WebControls.DropDownList drpnj;
		protected System.Web.UI.WebControls.DropDownList drpxslb;
		protected System.Web.UI.HtmlControls.HtmlInputImage btncxzc;
	  
		#region 页面加载

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				
				// The browser confirm dialogs return false on cancel, which stops the postback, so
				// the server handlers only run after the user confirms.
				Linkbutton3.Attributes.Add("onclick", "return confirm('确定要审核通过吗?')");
				Linkbutton4.Attributes.Add("onclick", "return confirm('确定要撤消审核吗?')");
				btncxzc.Attributes.Add("onclick", "return confirm('确定要撤消注册吗?')");
				BindDrop();
				BindData();
			}
		}

		private void BindDrop()
		{
			// Terms are listed newest code first, so the newest term is the default selection.
			drpxq.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select termCode,termName from py_tabterm order by termcode desc").Tables[0].DefaultView;
			drpxq.DataTextField="termName";
			drpxq.DataValueField="termCode";
			drpxq.DataBind();

			BindYx();
			DataTable dt;
			dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct nj from xj where isnull(nj,'')<>'' order by nj desc").Tables[0];
			drpnj.DataSource =dt;
			drpnj.DataTextField="nj";
			drpnj.DataValueField="nj";
			drpnj.DataBind();
			
			drpxslb.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select xslbm,xslb from dm_xslb").Tables[0];
			drpxslb.DataTextField="xslb";
			drpxslb.DataValueField="xslbm";
			drpxslb.DataBind();
		}

		private void BindYx()
		{
			// Looks up the xwhbh of the py_xs row whose xsbh is the user's Gmis_LoginUserYx; a
			// missing row gives "".
			string yx="";
			yx=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xwhbh from py_xs where xsbh='"+Session["Gmis_LoginUserYx"].ToString()+"'"),"").ToString();
			if(Session["Gmis_LoginUserYx"].ToString()!="")
			{
				// When the user's value is not its own xwhbh, the list holds only the py_xs rows
				// matched by that value through LIKE.
				if(Session["Gmis_LoginUserYx"].ToString()!=yx)
				{
					drpyx.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs where xsbh like '"+Session["Gmis_LoginUserYx"].ToString()+"' order by xsbh").Tables[0].DefaultView;
					drpyx.DataTextField="xsmc";
					drpyx.DataValueField="xsbh";
					drpyx.DataBind();
				}
				else
				{
					// When the user's value equals its xwhbh, every py_xs row whose xwhbh is that
					// value is listed; for example, a user value of "03" whose row has xwhbh "03"
					// lists all rows with xwhbh "03".
					drpyx.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs where xsbh in (select xsbh from py_xs where xwhbh='"+Session["Gmis_LoginUserYx"].ToString()+"')").Tables[0].DefaultView;
					drpyx.DataTextField="xsmc";
					drpyx.DataValueField="xsbh";
					drpyx.DataBind();
				}
			}
			else
			{
				drpyx.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs order by xsbh").Tables[0].DefaultView;
				drpyx.DataTextField="xsmc";
				drpyx.DataValueField="xsbh";
				drpyx.DataBind();
			}
			// Only users without a department get the empty "--请选择--" choice, so for everyone else
			// BuildSQL always filters on a.yxsh.
			if(Session["Gmis_LoginUserYx"].ToString()=="")
			{
				drpyx.Items.Insert(0,new ListItem("--请选择--",""));
			}
		}

		#endregion
		
		#region 绑定数据

		private void BindData()
		{
            DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0].DefaultView;
			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"人)";
			// Unlike the pager-based page, this stored index is 0-based and defaults to "0".
			dgData.CurrentPageIndex=Int32.Parse(ts.IsNull(Session["xszcsh_xlspage"],"0").ToString());
			dv.Sort=ts.IsNull(Session["xszcsh_xlssort"],"").ToString();
			dgData.PageSize=Int32.Parse(PageBase.sPageSize);
			dgData.DataSource=dv;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount -1;
				dgData.DataBind();
			}
		}

		public string BuildSQL()
		{
			
			string sql;
            sql="select a.xh,'<a href=# onclick=javascript:window.open(''"+UrlBase+"/StudentRecords/student_zcinfo.aspx?xh='+a.xh+'&Action=view'','''',''toolbar=yes,scrollbar=yes;status=yes,resizable=yes'')>'+replace(replace(replace(a.xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm,";
			sql +="b.xsmc,c.zymc,d.zcxq,";
			// zclx '1' and '2' are mapped to display labels, and any other value gives NULL; d.id
			// is also selected.
			sql +="case when d.zclx='1' then '正常注册' when d.zclx='2' then '院系注册' end zclx,d.bz,d.id from xj a left join py_xs b on a.yxsh=b.xsbh";
			// v_zy is matched on the first character of xsfl joined to zydm. The xj_xszcxx join is
			// limited to the selected term, so a student without a record for that term gets NULL
			// in every d column.
			sql += " left join v_zy c on (left(a.xsfl,1)+a.zydm)=c.id left join xj_xszcxx d on d.xh=a.xh and d.termcode='"+drpxq.SelectedValue+"' where 1=1  and a.status='1'";

			if(drpyx.SelectedValue!="")
				sql+=" and a.yxsh='"+drpyx.SelectedValue+"'";

			if(drpnj.SelectedValue!="")
				sql+=" and a.nj='"+drpnj.SelectedValue+"'";

			// Here the category is an exact match on xslb, not a prefix.
			if(drpxslb.SelectedValue!="")
				sql+=" and  a.xslb='"+drpxslb.SelectedValue+"'";

			if(txtksxh.Text.Trim()!="" && txtjsxh.Text.Trim()=="")
				sql+=" and a.xh='"+txtksxh.Text.Trim().Replace("'","''")+"'";
			
			if(txtksxh.Text.Trim()=="" && txtjsxh.Text.Trim()!="")
				sql+=" and a.xh='"+txtjsxh.Text.Trim().Replace("'","''")+"'";
			
			if(txtksxh.Text.Trim()!="" && txtjsxh.Text.Trim()!="")
			{
				long ks,js;
				// The order check only applies when both bounds parse as long; on failure, the
				// text built so far is returned without the shzt filter or the order by clause.
				if(long.TryParse(txtksxh.Text.Trim(),out ks) && long.TryParse(txtjsxh.Text.Trim(),out js) && ks>js)
				{
					PageCtrl.ShowMessage(this,"开始学号大于结束学号,请查实!");
					return sql;
				}
				sql+=" and a.xh>='"+txtksxh.Text.Trim().Replace("'","''")+"' and a.xh<='"+txtjsxh.Text.Trim().Replace("'","''")+"'";
			}

			// rdosh keeps records with shzt '0', rdosh1 those with shzt '1', and rdosh2 students
			// with no record for the term. rdosh3, or no button checked, keeps every student who
			// has a record.
			if(this.rdosh.Checked)
				sql+="and d.shzt='0' and a.xh in(select xh from xj_xszcxx where termcode='"+drpxq.SelectedValue +"')";				
			else if(this.rdosh1.Checked)
				sql+=" and d.shzt='1' and a.xh in(select xh from xj_xszcxx where termcode='"+drpxq.SelectedValue +"')";				
			else if(this.rdosh2.Checked)
				sql+=" and a.xh not in(select xh from xj_xszcxx where termcode ='"+drpxq.SelectedValue +"')";
			else 
				sql+="and a.xh in(select xh from xj_xszcxx where termcode='"+drpxq.SelectedValue +"')";

			sql+=" order by a.xh";
			return sql;
		}
		#endregion


		#region 页面事件
        
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN：该调用是 ASP.NET Web 窗体设计器所必需的。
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
			this.rdosh3.CheckedChanged += new System.EventHandler(this.rdosh3_CheckedChanged);
			this.Linkbutton3.Click += new System.EventHandler(this.Linkbutton3_Click);
			this.Linkbutton4.Click += new System.EventHandler(this.Linkbutton4_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.btncxzc.ServerClick += new System.Web.UI.ImageClickEventHandler(this.btncxzc_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();	
		}

		
		/// <summary>
		/// 页面控制
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>

		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			this.Session["xszcsh_xlspage"]=e.NewPageIndex;
			BindData();
		}
		
		/// <summary>
		/// 行鼠标悬停变色
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>

        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
            // Header, footer and pager items have ItemIndex -1, so only data rows get the hover
            // colour.
            if (e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
		}

		
		/// <summary>
		/// 排序
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Repeating the same column toggles to descending, and a third click returns to
			// ascending.
			if(ts.IsNull(Session["xszcsh_xlssort"],"").ToString()==e.SortExpression)
				Session["xszcsh_xlssort"]=e.SortExpression +" desc";
			else
				Session["xszcsh_xlssort"]=e.SortExpression;
			BindData();
		}
		

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// The shzt '0' view shows columns 4 to 7 and the approve button. Those indexes follow the
		/// column order of the grid in the page markup.
		/// </summary>
		private void rdosh_CheckedChanged(object sender, System.EventArgs e)
		{
			dgData.Columns[4].Visible=true;
			dgData.Columns[5].Visible=true;
			dgData.Columns[6].Visible=true;
			dgData.Columns[7].Visible=true;
			Linkbutton4.Visible=false;
			Linkbutton3.Visible=true;
			BindData();
		}

		/// <summary>
		/// The shzt '1' view shows the revoke-approval button in place of the approve button.
		/// </summary>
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

		/// <summary>
		/// Students without a record for the term have nothing to show in columns 4 to 7 and
		/// nothing to approve, so both the columns and both buttons are hidden.
		/// </summary>
		private void rdosh2_CheckedChanged(object sender, System.EventArgs e)
		{
			dgData.Columns[4].Visible=false;
			dgData.Columns[5].Visible=false;
			dgData.Columns[6].Visible=false;
			dgData.Columns[7].Visible=false;
			Linkbutton3.Visible=false;
			Linkbutton4.Visible=false;
			BindData();
		}

        

		/// <summary>
		/// 得到所有选中学生的学号
		/// </summary>
		/// <param name="dgData"></param>
		/// <returns></returns>
		
		public static string GetChkID(DataGrid dgData)
		{
			// Reads the xh from cell 0 of each row whose chkSel box is ticked. For example,
			// ticking rows 2001 and 2003 returns "'2001','2003'" once the trailing comma is cut
			// off. With nothing ticked, it returns "".
			int i=0;
			string strID="";			
			for (i = 0; i < dgData.Items.Count; i++)
			{
				DataGridItem Item = dgData.Items[i];
				CheckBox chkSel = (CheckBox)Item.FindControl("chkSel");
				if(chkSel.Checked)
					strID+="'"+Item.Cells[0].Text+"',";
			}
			if(strID!="")
				strID=strID.Substring(0,strID.Length-1);
			return strID;
		}

		/// <summary>
		/// 审核通过
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Linkbutton3_Click(object sender, System.EventArgs e)
		{
			string chkID="";
			chkID=GetChkID(dgData);
			// Splitting on commas gives each xh still wrapped in quotes, which is why the lookup
			// below compares against the quoted cell text.
			string[] id=chkID.Split(",".ToCharArray());
			if (chkID!="")
			{
				for (int i=0;i<id.Length;i++)
				{
					for ( int j = 0; j < dgData.Items.Count; j++ )
					{
						if(id[i]==("'"+dgData.Items[j].Cells[0].Text+"'") )
						{
							// The bz written is the txtbz text from the same grid row as the xh,
							// with single quotes doubled for the SQL literal.
							TextBox txtbz=(TextBox)dgData.Items[j].FindControl("txtbz");
							string bz;
							
							bz=txtbz.Text.Replace("'","''");
							// id[i] already carries its quotes, so it is placed straight after
							// xh=; this sets shzt '1' only for the selected term.
							SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"Update xj_xszcxx set shzt='1',bz='"+bz+"' where termcode='"+drpxq.SelectedValue+"'"+"and  xh="+id[i]);
						}
					}
				}
				BindData();
			}
			else
				Response.Write("<script language=javascript>alert('请选择要审核的对象!');</script>");
		}

        /// <summary>
        /// Works like Linkbutton3_Click but sets shzt back to '0', saving each row's bz as well.
        /// </summary>
        private void Linkbutton4_Click(object sender, System.EventArgs e)
		{
			string chkID="";
			chkID=GetChkID(dgData);
			string[] id=chkID.Split(",".ToCharArray());
			if (chkID!="")
			{
				for (int i=0;i<id.Length;i++)
				{
					for ( int j = 0; j < dgData.Items.Count; j++ )
					{
						if(id[i]==("'"+dgData.Items[j].Cells[0].Text+"'") )
						{
							TextBox txtbz=(TextBox)dgData.Items[j].FindControl("txtbz");
							string bz;
							
							bz=txtbz.Text.Replace("'","''");
							SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"Update xj_xszcxx set shzt='0',bz='"+bz+"' where termcode='"+drpxq.SelectedValue+"'"+" and xh="+id[i]);
						}
					}
				}
				BindData();
			}
			else
				Response.Write("<script language=javascript>alert('请选择要审核的对象!');</script>");
		}


		
        
		private void BtnQxZc_Click(object sender, System.EventArgs e)
		{
			string chkID="";
			chkID=GetChkID(dgData);
			string[] id=chkID.Split(",".ToCharArray());
			if (chkID!="")
			{
				try
				{
					for (int i=0;i<id.Length;i++)
					{
						for ( int j = 0; j < dgData.Items.Count; j++ )
							
						{
							SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"delete from  xj_xszcxx  where termcode='"+drpxq.SelectedValue+"'"+"and  xh="+id[i]);
							if (SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select termCode from PY_tabTerm where currentxq='1'").ToString()==drpxq.SelectedValue)
								//【注册情况】更新到【xj学籍表】的【zczt】字段	
								SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update xj set zczt=null  where xh="+id[i]);
						}
	
					}
					PageCtrl.ShowMessage(this,"撤消成功！");
					BindData();
				}
				catch
				{
				}
			}
			else
				Response.Write("<script language=javascript>alert('请选择要撤消的对象!');</script>");
			
		}

		/// <summary>
		/// Uses the same layout as the shzt '1' view: columns 4 to 7 shown and only the
		/// revoke-approval button visible.
		/// </summary>
		private void rdosh3_CheckedChanged(object sender, System.EventArgs e)
		{
			dgData.Columns[4].Visible=true;
			dgData.Columns[5].Visible=true;
			dgData.Columns[6].Visible=true;
			dgData.Columns[7].Visible=true;
			Linkbutton3.Visible=false;
			Linkbutton4.Visible=true;
			BindData();
		}

		/// <summary>
		/// Deletes the selected term's xj_xszcxx row for each ticked xh. Any exception shows the
		/// failure message and rebinds the grid.
		/// </summary>
		private void btncxzc_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//撤消注册
			string chkID="";
			chkID=GetChkID(dgData);
			string[] id=chkID.Split(",".ToCharArray());
			if (chkID!="")
			{
				try
				{
					for (int i=0;i<id.Length;i++)
						SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"delete from  xj_xszcxx  where termcode='"+drpxq.SelectedValue+"'"+"and  xh="+id[i]);

					// The null check turns a missing current term into "", so xj.zczt is only
					// cleared when the selected term is the one marked currentxq='1'.
					if (ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select termCode from PY_tabTerm where currentxq='1'"),"").ToString()==drpxq.SelectedValue)
						//【注册情况】更新到【xj学籍表】的【zczt】字段
						SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update xj set zczt=null  where xh in("+chkID.ToString()+")");
					PageCtrl.ShowMessage(this,"撤消成功！");
					BindData();
				}
				catch
				{
					PageCtrl.ShowMessage(this,"撤消失败！");
					BindData();
				}
			}
			else
				Response.Write("<script language=javascript>alert('请选择要撤消的对象!');</script>");
			
		}

	}
}
