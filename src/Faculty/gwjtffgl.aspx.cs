/*
 * Lists student post applications joined with their assessment records, filtered by department,
 * term, post type and payment status, and lets staff type payment amounts into the grid and save
 * them. Page_Load restores the term and post type selections from session, fills the dropdowns,
 * then BindData runs the query from BuildSQL. Session also holds the grid page index and the sort
 * expression between postbacks. Saving writes status '2', so saved rows move from the default view
 * (status '1') to the view selected by rdoffje.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Nsoft.Common;
using GmisData;
using System.Web;
using System.Web.UI.WebControls;
using Wuqi.Webdiyer;

namespace Gmis.Faculty
{
	public class PostAllowancePage : PageBase
	{
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.DropDownList TermList;
		protected System.Web.UI.WebControls.DropDownList PostTypeList;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.RadioButton rdoffje;
		protected System.Web.UI.WebControls.RadioButton rdoffje1;
		protected SearchYx SearchYx1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack)
			{
				// Stored indexes default to 0 when the session has none.
				TermList.SelectedIndex=int.Parse(PageBase.ts.IsNull(Session["szgwffindex"],"0").ToString());
				PostTypeList.SelectedIndex=int.Parse(PageBase.ts.IsNull(Session["szgwffgwlxindex"],"0").ToString());
				BindDrop();
				BindData();
			}
		}

		private void BindDrop()
		{
			//添加列表框
			SearchYx1.BindDrop(true);
			//添加学期
			DataView dv =SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from PY_tabTerm order by termcode desc ").Tables[0].DefaultView;
			TermList.DataSource=dv;
			TermList.DataTextField="termname";
			TermList.DataValueField="termcode";
			TermList.DataBind();	

			PostTypeList.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select szlb,szlbm from dm_szlb order by szlbm").Tables[0].DefaultView;
			PostTypeList.DataTextField="szlb";
			PostTypeList.DataValueField="szlbm";
			PostTypeList.DataBind();	
			// The empty value added at the top means no post type filter in BuildSQL.
			PostTypeList.Items.Insert(0,new ListItem("全部","")); 
	
		}
		//绑定数据列表
		private void BindData()
		{
			// The record count shows the full result, not just the current grid page.
			DataView dv =SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0].DefaultView;
			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"条记录)";
			dgData.CurrentPageIndex=int.Parse(PageBase.ts.IsNull(Session["page"],"0").ToString());
			dv.Sort=PageBase.ts.IsNull(Session["szjtffsort"],"").ToString(); 
			dgData.DataSource=dv;
			// If the stored page index is past the last page, for example index 5 when a narrower
			// filter leaves 3 pages, binding throws and the grid is rebound on page index 2.
			try{
				dgData.DataBind();
			}
			catch{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}
		public  string BuildSQL()
		{
			// Columns come from the application table, a left join to the student table, the post
			// table and the assessment table, plus lookups for names of post type, department,
			// major and supervisor.
			string sql ="select a.xh,a.gwid,a.status status1,b.xm,gwlb=(select szlb from dm_szlb where szlbm=c.gwlx),d.ffje,";
			sql+="yx=(select xsmc from py_xs where xsbh=b.yxsh),c.gwxx,convert(varchar(10),sqrq,120) sqrq,";
			sql+="zy=(select zymc from v_zy where id=left(b.xsfl,1)+b.zydm),convert(varchar(10),c.gwksrq,120)+'至'+convert(varchar(10),c.gwjzrq,120) as pyqzrq,";
			sql+="a.status status1,dsxm=(select dsxm from xk_dsxx where dsbh=b.dsbh) from sz_xsgwsqb a";
			// The "where 1=1" lets every optional filter below start with " and".
			sql+=" left join xj b on a.xh=b.xh left join sz_bmgwsbb c on a.gwid=c.gwid left join sz_xsgwkhb d on a.gwid=d.gwid and a.xh=d.xh where 1=1";

			// Single quotes in each value are doubled before being placed inside the SQL literal.
			if (this.SearchYx1.yxValue!="")
				sql+=" and b.yxsh='"+this.SearchYx1.yxValue.Replace("'","''")+"'";
			if (TermList.SelectedValue!="")
				sql+=" and a.termcode='"+TermList.SelectedValue.Replace("'","''")+"'";
			if (PostTypeList.SelectedValue!="")
				sql+=" and c.gwlx='"+PostTypeList.SelectedValue.Replace("'","''")+"'";
			// The status comparisons are between strings, so '>=2' is a text ordering.
			if (this.rdoffje.Checked)
			{
				sql+=" and d.status>='2'";
			}
			else
			{
				sql+=" and d.status='1'";
			}
			sql+=" order by a.gwid";

			return sql;
		}
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Storing the index lets BindData reapply it on this and later postbacks.
			Session["page"]=e.NewPageIndex ;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			//加入鼠标经过时变色效果
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';"); 
			}
		}
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			//确定是不是同一个字段排序
			if ((PageBase.ts.IsNull(Session["szjtffsort"],"")).ToString()==e.SortExpression)
			{
				Session["szjtffsort"]=e.SortExpression+" desc";
			}
			else
			{
				Session["szjtffsort"]=e.SortExpression;
			}
			BindData();//绑定数据列表
		}
	
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Session["szgwffindex"]=TermList.SelectedIndex;
			BindData();
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The row key comes from DataKeys, while status and post id are read from cells 8 and
			// 11 by position, so the column order in the grid markup must match.
			string xh=this.dgData.DataKeys[e.Item.ItemIndex].ToString();
			// Both selections are saved so Page_Load can restore them when the user comes back.
			Session["szgwffindex"]=TermList.SelectedIndex;
			Session["szgwffgwlxindex"]=PostTypeList.SelectedIndex;
			Response.Redirect("PostAssessmentEditPage.aspx?xh="+xh+"&termcode="+TermList.SelectedValue+"&status="+e.Item.Cells[8].Text+"&gwid="+e.Item.Cells[11].Text);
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
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.rdoffje.CheckedChanged += new System.EventHandler(this.rdoffje_CheckedChanged);
			this.rdoffje1.CheckedChanged += new System.EventHandler(this.rdoffje1_CheckedChanged);
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void rdosh1_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void rdosh_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}



		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			// Only the rows on the current grid page are visited, so amounts typed on other pages
			// are not saved.
			for (int i=0;i<this.dgData.Items.Count ;i++ )
			{
				System.Web.UI.WebControls.TextBox ch=(System.Web.UI.WebControls.TextBox)this.dgData.Items[i].FindControl("txtje");
				if (ch!=null)
				{
					// A blank amount leaves that row unchanged.
					if (ch.Text.Trim()!="")
					{
						SqlParameter[] parames=new SqlParameter[4];
						parames[0]=new SqlParameter("@ffje",ch.Text);
						// Student number is read from cell 0 and post id from cell 11, matching
						// the key columns of the update.
						parames[1]=new SqlParameter("@xh",this.dgData.Items[i].Cells[0].Text);
						parames[2]=new SqlParameter("@termcode",TermList.SelectedValue);
						parames[3]=new SqlParameter("@gwid",this.dgData.Items[i].Cells[11].Text);
						SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update sz_xsgwkhb set ffje=@ffje,status='2' where xh=@xh and termcode=@termcode and gwid=@gwid",parames);
					}
				}
			}

			// Rebinding after the loop drops the saved rows from the status '1' view.
			BindData();
			PageCtrl.ShowMessage1 (this, "保存成功!" );
		}

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if ((e.Item.ItemType==ListItemType.AlternatingItem) ||(e.Item.ItemType==ListItemType.Item))
			{
				System.Web.UI.WebControls.TextBox ch=(System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtje");
				if (ch!=null)
				{
					// The textbox starts with the amount already stored for that row.
					ch.Text=((DataRowView)e.Item.DataItem)["ffje"].ToString();
					// Enter is turned into a Tab key code in the browser, moving focus instead of
					// submitting the form.
					ch.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");
					ch.Attributes.Add("OnkeyPress","ItemNumKeyPress()");
				}
			}
		}

		private void rdoffje_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void rdoffje1_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}




	}
}
