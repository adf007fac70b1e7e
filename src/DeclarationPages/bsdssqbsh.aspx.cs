/*
 * Shows, for the year chosen in drpnd, the declaration applications with status '4' and pzzt not
 * '1', and lets the user approve them by typing a number into each row's TextBox1.
 * cmdRefresh_Click handles the approval. For each filled-in row it checks that the number is not
 * yet used in xk_dsxx with dslbm '1', moves every row keyed by the old userid or sqid to the new
 * number, marks the application approved with status '5' and the date in txtFDate, and copies it
 * into xk_dsxx. BindData, paging and sorting work through the Session keys "bsdssqbshpage" and
 * "bsdssqbshsort".
 */
namespace Gmis.DeclarationPages
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	using Nsoft.Common;
	using GmisData;


	/// <summary>
	/// bsdssqbsh 的摘要说明。
	/// </summary>
	public class bsdssqbsh : PageBase
	{
		protected System.Web.UI.WebControls.TextBox txtFDate;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DropDownList drpnd;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;

		private static string SqlSafe(string value)
		{
			// Doubles single quotes so the value fits inside a quoted SQL literal; null becomes an
			// empty string.
			return value==null ? "" : value.Replace("'","''");
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack)//第一次访问网页
			{
				BindDrop();
				BindData();
				// The approval date defaults to today in yyyy-MM-dd form, the same form that is
				// written to pzrq.
				txtFDate.Text = System.DateTime.Now.ToString("yyyy-MM-dd");
			}
		}
		private void BindDrop()
		{
			//--------取年度
			drpnd.DataSource   = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text ,"select distinct convert(varchar(4),sqrq,120) nd from xk_bsdssqb_jbxx order by nd desc"); 
			drpnd.DataTextField="nd";
			drpnd.DataValueField="nd";
			drpnd.DataBind();
		}
		
		private void BindData()
		{
			DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0].DefaultView ;
			// This count matches dv.Count here because the view has no row filter.
			lblNum.Text="(共:" + dv.Table.Rows.Count.ToString() + "人)";
			pager.PageSize=10;
			pager.RecordCount = dv.Count;
			pager.CurrentPageIndex = int.Parse(ts.IsNull(Session["bsdssqbshpage"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>" +  pager.PageCount.ToString() +"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>" +   pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>" +    pager.PageSize.ToString()+"</b></font>条记录";
			dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["bsdssqbshpage"],"1").ToString()) - 1;

			dv.Sort = ts.IsNull(Session["bsdssqbshsort"],"").ToString();
			dgData.DataSource = dv;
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
            string strsql = "select a.bjty,a.bjrs,a.userid,a.xm,xsmc=(select xsmc from py_xs where xsbh=dw),";
            strsql += "convert(varchar(10),sqrq,120) sqrq,";
            strsql += "a.sqxkzymc,case a.xbm when '1' then '男' else '女' end xb,";
            strsql += "xw=(select xw from dm_zgxw where xwm=a.zgxw),a.fwhbjty,a.fwhbjrs from xk_bsdssqb_jbxx a";
            strsql += " where status in('4')";
            strsql += " and isnull(a.pzzt,'0')<>'1' ";
            // The SQL ordering applies only while no Session sort is set, since BindData's dv.Sort
            // overrides it.
            strsql = strsql + "and convert(varchar(4),sqrq,120)='" + SqlSafe(drpnd.SelectedValue) + "' order by a.dw,a.sqxkzydm";
            return strsql;
			
		}


		#region Web 窗体设计器生成的代码

		protected override void OnInit(EventArgs e)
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
			this.drpnd.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			try
			{
				string zymc="",jwzydm="",sql;

				TextBox otb;
				// Only the rows on the current page exist in dgData.Items, so each click approves
				// at most the 10 shown rows.
				for(int i=0;i<dgData.Items.Count;i++)
				{
					otb=(TextBox) dgData.Items[i].FindControl("TextBox1");
					//选择为通过的学生设置其导师编号
					if(otb!=null && otb.Text.Trim()!="")
					{
						string userid_ysh=SqlSafe(dgData.DataKeys[dgData.Items[i].ItemIndex].ToString());
						string dsbh=SqlSafe(otb.Text);
						//判断导师编号是否重复

						if(SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from xk_dsxx where dsbh='" + dsbh + "' and dslbm='1' ").Tables[0].Rows.Count>0)
						{
							// Returns at the first duplicate, so rows handled earlier in this loop
							// stay approved. Two rows given the same number show this: the first
							// inserts it into xk_dsxx and the second is stopped here.
							PageCtrl.ShowMessage(this,"博导导师编号'" + otb.Text + "'已存在，请重新输入一个导师编号!");
							return;
						}

						// sqxkzydm is read while the row still has its old userid, before the
						// renaming below.
						zymc=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select sqxkzydm from xk_bsdssqb_jbxx where userid='" + userid_ysh + "'"),"").ToString();
						jwzydm=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select jwzydm from py_zy where zydm='" + SqlSafe(zymc) + "'"),"").ToString();

						//仅做查询用
						SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"delete from jsbh_dsbh where jsbh='" + userid_ysh + "' insert into jsbh_dsbh select '" + userid_ysh + "','" + dsbh + "'");
						// The main row must be renamed before the xk_dsxx insert, because that
						// insert selects the row by its new userid.
						sql = "update xk_bsdssqb_jbxx set userid='" + dsbh + "',pzzt='1',pzrq='" + SqlSafe(txtFDate.Text) + "',status='5' where userid='" + userid_ysh + "'" ;
						SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql);
						sql = "update xk_bsdssqb_cbzzjcqk set userid='" + dsbh + "' where userid='" + userid_ysh + "'" ;			
						SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql);
						sql = "update xk_bsdssqb_cghjqk set userid='" + dsbh + "' where userid='" + userid_ysh + "'" ;			
						SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql);
						sql = "update xk_bsdssqb_dblw set userid='" + dsbh + "' where userid='" + userid_ysh + "'" ;			
						SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql);
						sql = "update xk_bsdssqb_fblwqk set userid='" + dsbh + "' where userid='" + userid_ysh + "'" ;			
						SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql);
						sql = "update xk_bsdssqb_jsnzsssqk set userid='" + dsbh + "' where userid='" + userid_ysh + "'" ;			
						SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql);
						sql = "update xk_bsdssqb_jwnqkhz set userid='" + dsbh + "' where userid='" + userid_ysh + "'" ;			
						SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql);
						sql = "update xk_bsdssqb_mqcdxm set userid='" + dsbh + "' where userid='" + userid_ysh + "'" ;			
						SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql);
						sql = "update xk_bsdssqb_xzry set userid='" + dsbh + "' where userid='" + userid_ysh + "'" ;			
						SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql);
						sql = "update xk_bsdssqb_xzzdbsqk set userid='" + dsbh + "' where userid='" + userid_ysh + "'" ;			
						SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql);
						sql = "update xk_bsdssqb_zczdgcqk set userid='" + dsbh + "' where userid='" + userid_ysh + "'" ;			
						SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql);
						sql = "update xk_bsdssqb_zjkc set userid='" + dsbh + "' where userid='" + userid_ysh + "'" ;			
						SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql);
						sql = "update xk_bsdssqb_zyxlyjl set userid='" + dsbh + "' where userid='" + userid_ysh + "'" ;			
						SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql);
						sql = "update xk_bsdssqb_zyyjfx set userid='" + dsbh + "' where userid='" + userid_ysh + "'" ;			
						SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql);
						// These two tables hold the application id in sqid rather than userid.
						sql = "update xw_dssqfyb set sqid='" + dsbh + "' where sqid='" + userid_ysh + "'" ; 
						SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql);
						sql = " update xw_bsdswsjlb set sqid='" + dsbh + "' where sqid='" + userid_ysh + "'" ;			
						SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql);
						sql = " insert into  xk_dsxx( dsbh,userid,dsxm,yxsh,xbm,sfz,jszcm,gzzwm,jg,zzmmm,mzm,csrq,cszym,dwdh,zzdh,email,whcdm,xwm,hxwyx,hxwsj,sxzy,sgzny,dslbm,pzsdny,pzbdny,sfzg,yjxkdm,zydm,zgxx)";
						// dsbh and userid both take the new number, dslbm is fixed to '1', and
						// pzbdny comes from pzrq in style 111 (yyyy/mm/dd).
						sql+=" select userid,userid,xm,dw,xbm,sfsh,zyjszw,'',jg,zzmmm,mzm,convert(varchar,csrq,111),'" + SqlSafe(jwzydm) + "',dwdh,zzdh,email,'','',sydw,hdsj,'','','1',null,convert(varchar,pzrq,111),'0',yjxk,sqxkzydm,'1' "; 
						sql+=" from xk_bsdssqb_jbxx where userid='" + dsbh + "'";
						SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sql);
				
					}
				}
				BindData();
			}
			catch(Exception ex)
			{
				// Each statement runs as its own call and this method opens no transaction, so any
				// changes made before the exception remain in place.
				PageCtrl.ShowMessage(this,"操作失败：" + ex.Message);
			}
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["bsdssqbshpage"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex >= 0) 
			{ 
				//当鼠标停留时更改背景色
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			if (ts.IsNull(Session["bsdssqbshsort"],"").ToString() == e.SortExpression) 
				Session["bsdssqbshsort"] = e.SortExpression + " desc";
			else 
				Session["bsdssqbshsort"] = e.SortExpression;
			BindData();
		}
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			 //monitor Item types and only process the correct ones.
			if (e.Item.ItemType==ListItemType.Item | e.Item.ItemType==ListItemType.AlternatingItem ) 
			{
				TextBox otl=(TextBox) e.Item.FindControl("TextBox1");
				
				if(otl!=null)
				{
					// In the browser, Enter (key code 13) is rewritten to Tab's code (9), so
					// pressing Enter moves to the next box instead of submitting the form.
					otl.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");
					otl.Attributes.Add("OnkeyPress","ItemNumKeyPress()");
				}
			}
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The stored page index is kept when the year changes, and BindData's fallback handles
			// an index that is too large.
			BindData();
		}
		private void pager_PageChanged(Object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			Session["bsdssqbshpage"]=e.NewPageIndex;
			BindData();
		}
	}
}
