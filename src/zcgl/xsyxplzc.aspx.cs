/*
 * Lists active students (status '1') and shows whether each has a record in xj_xszcxx for the
 * current term, which is the PY_tabTerm row with currentxq='1'. Dropdowns, a student-number range
 * and radio buttons filter the list. Each filter feeds BuildSQL, and BindData runs that query into
 * a paged DataGrid. The department list is chosen from the session value Gmis_LoginUserYx, and the
 * major list depends on the department and drpxslb. Checked rows can then be registered in bulk:
 * for each student, btntjzc_ServerClick writes a current-term record with type '2' and sets
 * xj.zczt to '1'.
 */
namespace Gmis.zcgl
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Globalization;
	using GmisData;
	using Nsoft.Common;
	
	public class xsyxplzc : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.TextBox txtnj;
		protected System.Web.UI.WebControls.RadioButton rdosh2;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.RadioButton rdosh3;
		protected System.Web.UI.WebControls.RadioButton rdosh1;
		protected System.Web.UI.WebControls.RadioButton rdosh;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.TextBox txtjsxh;
		protected System.Web.UI.WebControls.TextBox txtksxh;
		protected System.Web.UI.WebControls.DropDownList drpxslb;
		protected System.Web.UI.HtmlControls.HtmlInputImage btntjzc;
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.WebControls.DropDownList drpzy;
		protected System.Web.UI.WebControls.DropDownList drpnj;
		protected System.Web.UI.WebControls.Label lblterm;
		protected SearchYx SearchYx1;

		#region 页面装载
		/// <summary>
		/// Binds the dropdowns before BindData, because the query reads their selected values.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				// The client-side confirm cancels the postback when the user declines.
				btntjzc.Attributes.Add("onclick","return confirm('确定是此相对学期并注册?')");
				this.dgData.Columns[4].Visible=false;
				this.dgData.Columns[5].Visible=false;
                
				this.lblterm.Text=SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text,"select termName from PY_tabTerm where currentxq='1'").ToString();
				BindDrop();
				BindData();
			}
		}
		#endregion
		#region 下拉绑定
		/// <summary>
		/// BindYx must run before BindZy because majors are looked up by drpyx.SelectedValue. drpnj
		/// has no blank item, so its first entry, the latest nj under descending order, filters the
		/// first list.
		/// </summary>
		private void BindDrop()
		{
			BindYx();
			BindZy();

			DataTable dt=SqlData.ExecuteDataset
				(DbConfig.GetSetting(),CommandType.Text, "select distinct nj from xj where isnull(nj,'')<>'' order by nj desc").Tables[0];

			drpnj.DataSource=dt;
			drpnj.DataTextField="nj";
			drpnj.DataValueField="nj";
			drpnj.DataBind();
		}
		#endregion
		#region 绑定院系
		/// <summary>
		/// zbm is the xwhbh of the session's own py_xs row. An empty session value lists every
		/// department. A value that differs from its xwhbh lists rows whose xsbh matches it with
		/// LIKE. A value equal to its own xwhbh lists all departments whose xwhbh is that value.
		/// </summary>
		private void BindYx()
		{
			string zbm=PageBase.ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,
				"select xwhbh from py_xs where xsbh='"+Session["Gmis_LoginUserYx"].ToString()+"'"),"").ToString();

			if(Session["Gmis_LoginUserYx"].ToString()!="")
			{
				if(Session["Gmis_LoginUserYx"].ToString()!=zbm)
				{
					drpyx.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
						"select * from py_xs where xsbh like '"+Session["Gmis_LoginUserYx"].ToString()+"' order by xsbh").Tables[0].DefaultView;
					drpyx.DataTextField="xsmc";
					drpyx.DataValueField="xsbh";
					drpyx.DataBind();
				}
				else
				{
					drpyx.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
						"select * from py_xs where xsbh in (select xsbh from py_xs where xwhbh='"+Session["Gmis_LoginUserYx"].ToString()+"')").Tables[0].DefaultView;
					drpyx.DataTextField="xsmc";
					drpyx.DataValueField="xsbh";
					drpyx.DataBind();
				}

			}
			else
			{
				drpyx.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, "select * from py_xs order by xsbh").Tables[0].DefaultView;
				drpyx.DataTextField="xsmc";
				drpyx.DataValueField="xsbh";
				drpyx.DataBind();
			}
			// Only unrestricted users get the blank option, so restricted users always have a
			// department filter applied.
			if(Session["Gmis_LoginUserYx"].ToString()=="")drpyx.Items.Insert(0,new ListItem("--请选择--",""));
		}
		#endregion
		#region 绑定专业
		private void BindZy()
		{
			// Categories "10" and "30" take majors from py_zy linked with xslb '0'. Every other
			// value takes them from xk_sbxwzy linked with xslb '1', aliased to the same zydm and
			// mc names so the binding is identical.
			if(drpxslb.SelectedValue=="10"||drpxslb.SelectedValue=="30")
			{
				drpzy.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, 
					"select  zydm, mc from py_zy where zydm in (select zydm from py_xs_zy where xsbh='" 
					+ drpyx.SelectedValue +"' and xslb='0') order by zydm").Tables[0].DefaultView;
				drpzy.DataTextField="mc";
				drpzy.DataValueField="zydm";
				drpzy.DataBind();
				
				drpzy.Items.Insert(0,new ListItem("--请选择--",""));
			}
			else
			{
				drpzy.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, 
					"select xwzydm as zydm,xwzymc as mc from xk_sbxwzy where xwzydm in (select zydm from py_xs_zy where xsbh='" 
					+ drpyx.SelectedValue +"' and xslb='1') order by zydm").Tables[0].DefaultView;
				drpzy.DataTextField="mc";
				drpzy.DataValueField="zydm";
				drpzy.DataBind();

				drpzy.Items.Insert(0,new ListItem("--请选择--",""));
			}
		}
		#endregion
		#region Web Form 设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.drpxslb.SelectedIndexChanged += new System.EventHandler(this.drpxslb_SelectedIndexChanged);
			this.rdosh2.CheckedChanged += new System.EventHandler(this.rdosh2_CheckedChanged);
			this.rdosh3.CheckedChanged += new System.EventHandler(this.rdosh3_CheckedChanged);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.btntjzc.ServerClick += new System.Web.UI.ImageClickEventHandler(this.btntjzc_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		#region 绑定数据列表
		/// <summary>
		/// The count label shows all matching rows, not only the current page; the page index and
		/// sort come from session keys xsyxplzcpage and xsyxplzcsort, defaulting to 0 and no sort.
		/// </summary>
		private void BindData() 
		{
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, 
				BuildSQL()).Tables[0].DefaultView;

			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"人)";
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["xsyxplzcpage"],"0").ToString());
			dv.Sort=ts.IsNull(this.Session["xsyxplzcsort"],"").ToString();
			dgData.PageSize=int.Parse(sPageSize);
			dgData.DataSource=dv;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// If the stored page index is past the end, DataBind throws and the grid falls
				// back to the last page; for example, index 5 with 3 pages becomes index 2.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}
		#endregion
		#region 建立SQL字串
		public string BuildSQL()
		{
			// xm is returned as an HTML link to the student record page. The name is escaped with
			// & replaced first, so the &lt; and &gt; added after it are not escaped again.
			string sql="select a.xh,'<a href=# onclick=javascript:window.open(''"
				+ PageBase.UrlBase + "/StudentRecords/student_zcinfo.aspx?xh='+a.xh+'&Action=view'','''',''toolbar=yes,scrollbar=yes;"
				+ "status=yes,resizable=yes'')>'+replace(replace(replace(a.xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm,";

			sql+="b.xsmc,c.mc,d.zcxq,";
			sql+="case when d.zclx='1' then '正常注册' when d.zclx='2' then '院系注册' end zclx,d.bz,d.id from xj a left join py_xs b on a.yxsh=b.xsbh";
			// The LEFT JOIN to xj_xszcxx is limited to the current term, so d columns are NULL for
			// students without a record this term.
			sql+=" left join py_zy c on a.zydm=c.zydm left join xj_xszcxx d on d.xh=a.xh and d.termcode=(select termcode from PY_tabTerm where currentxq='1') where 1=1 and  a.status='1'";
			if(this.drpyx.SelectedValue!="")
				sql+=" and a.yxsh='"+drpyx.SelectedValue+"'";
			if(this.drpnj.SelectedValue!="")
				sql+=" and a.nj='" + drpnj.SelectedValue + "'";
			if (drpzy.SelectedValue!="")
				sql+=" and a.zydm='"+ drpzy.SelectedValue+"'";
			if(drpxslb.SelectedValue!="")
				sql+=" and left(a.xsfl,1)+'0' ='"+drpxslb.SelectedValue+"'";
			// A single bound matches that student number exactly, whichever box it was typed in.
			if(this.txtksxh.Text.Trim()!=""&&this.txtjsxh.Text.Trim()=="")
				sql+=" and a.xh='" + this.txtksxh.Text.Trim().Replace("'","''") + "'";
			if(this.txtksxh.Text.Trim()==""&&this.txtjsxh.Text.Trim()!="")
				sql+=" and a.xh='" + this.txtjsxh.Text.Trim().Replace("'","''") + "'";
			if(this.txtksxh.Text.Trim()!=""&&this.txtjsxh.Text.Trim()!="")
			{
				double ksxh, jsxh;
				// The order check applies only when both bounds parse as integers, e.g. "2023010"
				// and "2023001" are rejected. In that case the query is returned without the
				// range, registration and ordering clauses.
				if(Double.TryParse(this.txtksxh.Text.Trim(),NumberStyles.Integer,CultureInfo.InvariantCulture,out ksxh)
					&&Double.TryParse(this.txtjsxh.Text.Trim(),NumberStyles.Integer,CultureInfo.InvariantCulture,out jsxh)
					&&ksxh>jsxh)
				{
					PageCtrl.ShowMessage(this,"开始学号大于结束学号,请查实!");
					return sql;
				}
				// The range is applied to a.xh as text comparison.
				sql+=" and a.xh>='" + this.txtksxh.Text.Trim().Replace("'","''") + "' and a.xh<='" + this.txtjsxh.Text.Trim().Replace("'","''") + "'";
			}
			// rdosh2 selects students with no current-term record; any other radio state selects
			// those that have one.
			if(rdosh2.Checked)
				sql+=" and a.xh not in(select xh from xj_xszcxx where termcode =(select termcode from PY_tabTerm where currentxq='1') )";
			else
				sql+="and a.xh in(select xh from xj_xszcxx where termcode=(select termcode from PY_tabTerm where currentxq='1') )";
			sql+=" order by a.xh ";
			return sql;
		}
		#endregion
		#region 执行查询操作
		
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();		
		}
		#endregion

		#region 执行查询操作
		
		/// <summary>
		/// Shows columns 4 to 6 and hides column 7, then requeries with the current filters.
		/// </summary>
		private void rdosh3_CheckedChanged(object sender, System.EventArgs e)
		{
			this.dgData.Columns[4].Visible=true;
			this.dgData.Columns[5].Visible=true;
			this.dgData.Columns[6].Visible=true;
			this.dgData.Columns[7].Visible=false;
			BindData();		
		}
		#endregion
		#region 执行查询操作
		
		/// <summary>
		/// Hides columns 4 and 5, shows 6 and 7, then requeries, which now returns unregistered
		/// students.
		/// </summary>
		private void rdosh2_CheckedChanged(object sender, System.EventArgs e)
		{
			this.dgData.Columns[4].Visible=false;
			this.dgData.Columns[5].Visible=false;
			this.dgData.Columns[6].Visible=true;
			this.dgData.Columns[7].Visible=true;
			BindData();		
		}
		#endregion
		#region 获得需要Check变更的Id
		/// <summary>
		/// 获得需要Check变更的Id 
		/// </summary>
		public static string GetChkID(DataGrid dgData)
		{
			int i=0;
			string ID ="";

			
			for ( i = 0 ; i < dgData.Items.Count ; i ++)
			{
                                                
				
				DataGridItem item=dgData.Items[i];    
				CheckBox chk =(CheckBox)item.FindControl("chkSel");         
				if (chk.Checked)
				{
					ID += "'" + item.Cells[0].Text +"',";
				}
			}
			if (ID!="")
			{
				ID =ID.Substring(0,ID.Length-1);
			}	
			return ID;
		}
		#endregion
		#region 服务器事件
		/// <summary>
		/// Each student runs as a separate batch, so students handled before a failing one keep
		/// their new records; the final update then sets zczt for the whole list.
		/// </summary>
		private void btntjzc_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)

		{
			string xhid="";
			string sql="";
			xhid=GetChkID(this.dgData);
			string[] arrxhid;
			// Elements keep their quotes and are inserted directly as xh literals in the SQL.
			arrxhid=xhid.Split(new char[]{','});
			if(xhid!="")
			{
				try
				{
					for(int i=0;i<arrxhid.Length;i++)
					{
						sql="";
						sql="delete from xj_xszcxx where termcode=(select termCode from PY_tabTerm where currentxq='1') and xh="+arrxhid[i];
						// The third value is integer division of months since rxrq plus 7 by 6;
						// e.g. 13 months gives (13+7)/6 = 3. The timestamp is DateTime.Now as text
						// in the server's culture format.
						sql+=" insert into xj_xszcxx select "+arrxhid[i]+",'"+System.DateTime.Now+"',(select (datediff(month,convert(varchar(10),rxrq,120),getdate())+7)/6 from xj where xh="+arrxhid[i]+"),'2',";
						sql+="(select termCode from PY_tabTerm where currentxq='1'),'0',null";
						SqlData.ExecuteNonQuery( DbConfig.GetSetting(), CommandType.Text, sql );
					}
					sql=" update xj set zczt='1' where xh in("+xhid+")";
					SqlData.ExecuteNonQuery( DbConfig.GetSetting(), CommandType.Text, sql );
					PageCtrl.ShowMessage(this,"注册成功！");
					BindData();
				}
				catch
				{
					PageCtrl.ShowMessage(this,"注册失败，请重试!");
					BindData();
				}
			}
			else
				this.Response.Write("<script language=javascript>alert('请选择要注册对象!');</script>");
		}
		#endregion

		/// <summary>
		/// Rebuilds only the major list; the grid stays as it is until the next query.
		/// </summary>
		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindZy();	
		}

		/// <summary>
		/// The category decides which table majors come from, so the list is rebuilt.
		/// </summary>
		private void drpxslb_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindZy();	
		}

	}
}
