/*
 * Lists rows of jxj_zyjt joined to xj, py_xs, v_zy and dm_zyjtlb, filtered by SearchYx1, three
 * dropdowns, the student and tutor fields and a shbj radio choice, and lets the user set or clear
 * each row's shbj flag. Filter values are written to the zyjtsh cookie only when the query button
 * is clicked. BindDrop restores them on a later first load, before BindData runs. Page index and
 * sort live in session under zyjtshpage and zyjtshsort, and each row action runs an update
 * statement and then rebinds.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Gmis.Scholarship
{
	public class ScholarshipAuditPage : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.DropDownList GradeDrop;
		protected System.Web.UI.WebControls.DropDownList StudentTypeDrop;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.DropDownList ScholarshipTypeDrop;
		protected System.Web.UI.WebControls.TextBox StudentIdBox;
		protected System.Web.UI.WebControls.TextBox TutorIdBox;
		protected System.Web.UI.WebControls.DropDownList TutorDrop;
		protected System.Web.UI.WebControls.RadioButton AllRadio;
		protected System.Web.UI.WebControls.RadioButton rdowsh;
		protected System.Web.UI.WebControls.RadioButton rdoysh;
		protected SearchYx SearchYx1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!this.Page.IsPostBack){
				BindDrop();
				// The grid is filled on first load only when SearchYx1 has a value; otherwise it
				// stays empty until a query.
				if(this.SearchYx1.yxValue!="")
					BindData();
			}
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
			this.TutorIdBox.TextChanged += new System.EventHandler(this.txtdsbh_TextChanged);
			this.AllRadio.CheckedChanged += new System.EventHandler(this.rdoqb_CheckedChanged);
			this.rdowsh.CheckedChanged += new System.EventHandler(this.rdowsh_CheckedChanged);
			this.rdoysh.CheckedChanged += new System.EventHandler(this.rdoysh_CheckedChanged);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		//转义SQL字符串中的单引号
		private static string SqlText(string s)
		{
			return s==null?"":s.Replace("'","''");
		}

		//绑定下拉菜单
		private void BindDrop()
		{
			this.SearchYx1.BindDrop(true);

			//绑定学生类别下拉菜单
			this.StudentTypeDrop.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select xslbm,xslb from dm_xslb").Tables[0].DefaultView;
			this.StudentTypeDrop.DataTextField="xslb";
			this.StudentTypeDrop.DataValueField="xslbm";
			this.StudentTypeDrop.DataBind();
			// The empty-valued first item means no restriction, since BindData skips empty values.
			this.StudentTypeDrop.Items.Insert(0,new ListItem("--全部--",""));

			//绑定年级下拉菜单
			this.GradeDrop.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select Distinct nj from xj order by nj desc").Tables[0].DefaultView;
			this.GradeDrop.DataTextField="nj";
			this.GradeDrop.DataValueField="nj";
			this.GradeDrop.DataBind();
			this.GradeDrop.Items.Insert(0,new ListItem("--全部--",""));

			//绑定助学金类型下拉菜单
			this.ScholarshipTypeDrop.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select lbdm,lbmc from dm_zyjtlb order by lbdm").Tables[0].DefaultView;
			this.ScholarshipTypeDrop.DataTextField="lbmc";
			this.ScholarshipTypeDrop.DataValueField="lbdm";
			this.ScholarshipTypeDrop.DataBind();
			this.ScholarshipTypeDrop.Items.Insert(0,new ListItem("--全部--",""));
			//绑定条件缓存

			HttpCookie hc=this.Request.Cookies["zyjtsh"];
			// Cookie values are applied after the lists are bound so the saved values can be
			// selected. TutorIdBox must be set before BindDs, because BindDs builds the tutor list
			// from it, and only then can dsbh1 be selected.
			if(hc!=null)
			{
				PageCtrl.SetDrpValue(this.GradeDrop,hc.Values["nj"]);
				PageCtrl.SetDrpValue(this.StudentTypeDrop,hc.Values["xslb"]);
				PageCtrl.SetDrpValue(this.ScholarshipTypeDrop,hc.Values["jtlb"]);

				this.StudentIdBox.Text=hc.Values["xh"];

				this.TutorIdBox.Text=hc.Values["dsbh"];
				this.BindDs();
				PageCtrl.SetDrpValue(this.TutorDrop,hc.Values["dsbh1"]);
			}
		}

		//绑定导师下拉框
		private void BindDs()
		{
			string Sql="";
			// Matches rows where dsbh or dsxm contains the text. Empty text yields a single blank
			// item, so the tutor filter becomes empty.
			if(this.TutorIdBox.Text.Trim()!="")
				Sql="select dsbh,dsbh+' '+dsxm dsxm from xk_dsxx where dsbh like '%"+SqlText(this.TutorIdBox.Text.Trim())+"%' or dsxm like '%"+SqlText(this.TutorIdBox.Text.Trim())+"%'";
			else
				Sql="select '' dsbh,'' dsxm";

			this.TutorDrop.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,Sql).Tables[0];
			this.TutorDrop.DataTextField="dsxm";
			this.TutorDrop.DataValueField="dsbh";
			this.TutorDrop.DataBind();
		}

		//绑定数据
		private void BindData()
		{
			//绑定数据到列表中

			string Sql=@"select b.id,a.xh,xm,c.xsmc,d.zymc,e.lbmc jtlbmc,convert(varchar,year(b.kssj))+'年'+case when convert(int,month(b.kssj))<10 then '0'+convert(varchar,month(b.kssj)) else convert(varchar,month(b.kssj)) end+'月' kssj,";
			// Months below 10 get a leading zero: month 3 becomes 03 and month 11 stays 11, joined
			// with the year and the 年/月 characters.
			Sql+=@"convert(varchar,year(b.jssj))+'年'+case when convert(int,month(b.jssj))<10 then '0'+convert(varchar,month(b.jssj)) else convert(varchar,month(b.jssj)) end+'月' jssj,b.yfcje,b.hjcje,b.kh,b.bz,b.shbj ";
			// where 1=1 lets every filter below be appended the same way, each starting with and.
			Sql+=@"from jxj_zyjt b left join xj a on a.xh=b.xh left join py_xs c on a.yxsh=c.xsbh left join v_zy d on left(a.xsfl,1)+a.zydm=d.id left join dm_zyjtlb e on b.jtlb=e.lbdm where 1=1 ";
			//条件
			if(this.SearchYx1.yxValue!="")
				Sql=Sql+" and a.yxsh='"+SqlText(this.SearchYx1.yxValue)+"' ";

			//年级
			if(this.GradeDrop.SelectedValue!="")
				Sql=Sql+" and a.nj='"+SqlText(this.GradeDrop.SelectedValue)+"' ";

			//学生类别
			if(this.StudentTypeDrop.SelectedValue!="")
				Sql=Sql+" and a.xslb='"+SqlText(this.StudentTypeDrop.SelectedValue)+"'";

			//学号
			if(this.StudentIdBox.Text.Trim()!="")
				Sql=Sql+" and a.xh='"+SqlText(this.StudentIdBox.Text.Trim())+"' ";
			
			//导师
			if(this.TutorDrop.SelectedValue!="")
				Sql=Sql+" and a.dsbh='"+SqlText(this.TutorDrop.SelectedValue)+"'";

			//奖贷学金类别
			if(this.ScholarshipTypeDrop.SelectedValue!="")
				Sql=Sql+" and b.jtlb='"+SqlText(this.ScholarshipTypeDrop.SelectedValue)+"'";

			// When neither rdowsh nor rdoysh is checked, no shbj condition is added.
			if(this.rdowsh.Checked)
				Sql+=" and b.shbj='0' ";
			else if(this.rdoysh.Checked)
				Sql+=" and b.shbj='1' ";

			Sql+=" order by b.jtlb,b.id";

			DataView dv=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,Sql).Tables[0].DefaultView;

			// The count is of the whole filtered view, not just the current page.
			this.lblNum.Text="信息列表：共"+dv.Count+"人";
			// A missing session value gives page 0.
			this.dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["zyjtshpage"],"0").ToString());
			dv.Sort=ts.IsNull(this.Session["zyjtshsort"],"").ToString();
			// The page size comes from PageBase.sPageSize and is parsed on every bind.
			this.dgData.PageSize=int.Parse(Nsoft.Common.PageBase.sPageSize);
			this.dgData.DataSource=dv;
			// If the stored page is past the end after filtering, DataBind throws and the grid
			// falls back to PageCount - 1.
			try
			{
				this.dgData.DataBind();
			}
			catch
			{
				this.dgData.CurrentPageIndex=this.dgData.PageCount-1;
				this.dgData.DataBind();
			}
		}

		//保存条件下拉的选定值
		private void SaveSelCookie()
		{
			// Replaces the zyjtsh cookie with the current filters. With no Expires set, the
			// browser keeps it only for its session, and the radio choice and SearchYx1 are not
			// saved.
			HttpCookie hc=new HttpCookie("zyjtsh");

			hc.Values.Add("nj",this.GradeDrop.SelectedValue);
			hc.Values.Add("xslb",this.StudentTypeDrop.SelectedValue);
			hc.Values.Add("jtlb",this.ScholarshipTypeDrop.SelectedValue);

			hc.Values.Add("xh",this.StudentIdBox.Text.Trim());

			hc.Values.Add("dsbh",this.TutorIdBox.Text.Trim());
			hc.Values.Add("dsbh1",this.TutorDrop.SelectedValue);

			this.Response.AppendCookie(hc);
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// 动态添加鼠标指向和离开改变背景色
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//保存查询条件
			this.SaveSelCookie();

			this.BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// 页码被改变的时候，切换时要执行的事件
			this.Session["zyjtshpage"]=e.NewPageIndex;
			this.BindData();
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			this.BindData();
		}

		/// <summary>
		/// Clicking a column once sorts ascending, a second click sorts descending, and a third
		/// click returns to ascending.
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			//列排序时要执行的事件代码
			if(ts.IsNull(this.Session["zyjtshsort"],"").ToString()==e.SortExpression)
				this.Session["zyjtshsort"]=e.SortExpression+" desc";
			else
				this.Session["zyjtshsort"]=e.SortExpression;
			this.BindData();
		}

		/// <summary>
		/// Changing the tutor text rebuilds TutorDrop only; the grid is not rebound until a query
		/// or refresh.
		/// </summary>
		private void txtdsbh_TextChanged(object sender, System.EventArgs e)
		{
			this.BindDs();
		}

		//在列表绑定数据时根据审核状态切换审核按钮
		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Both buttons must be found. Only one is shown: Linkbutton2 when the twelfth cell
			// (index 11) reads 1, otherwise Linkbutton1.
			LinkButton lb1=(LinkButton)e.Item.FindControl("Linkbutton1");
			LinkButton lb2=(LinkButton)e.Item.FindControl("Linkbutton2");

			if(lb1!=null&&lb2!=null)
			{
				if(e.Item.Cells[11].Text=="1")
				{
					lb1.Visible=false;
					lb2.Visible=true;
				}
				else
				{
					lb1.Visible=true;
					lb2.Visible=false;
				}
			}
		}

		/// <summary>
		/// Bound to the grid's Update command, this sets shbj to 1 for the row whose key is taken
		/// from DataKeys at this item's page position.
		/// </summary>
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			//审核为可用
			string Sql;

			Sql="update jxj_zyjt set shbj='1' where id='"+SqlText(this.dgData.DataKeys[e.Item.ItemIndex].ToString())+"'";

			GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text,Sql);

			this.BindData();
		}

		/// <summary>
		/// Bound to the grid's Delete command, but it deletes nothing; it sets shbj back to 0 for
		/// that row.
		/// </summary>
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			//审核为不可用
			string Sql;

			Sql="update jxj_zyjt set shbj='0' where id='"+SqlText(this.dgData.DataKeys[e.Item.ItemIndex].ToString())+"'";

			GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text,Sql);

			this.BindData();
		}

		/// <summary>
		/// Radio changes rebind with the current filters but do not write the cookie.
		/// </summary>
		private void rdoqb_CheckedChanged(object sender, System.EventArgs e)
		{
			this.BindData();
		}

		private void rdowsh_CheckedChanged(object sender, System.EventArgs e)
		{
			this.BindData();
		}

		private void rdoysh_CheckedChanged(object sender, System.EventArgs e)
		{
			this.BindData();
		}
	}
}
