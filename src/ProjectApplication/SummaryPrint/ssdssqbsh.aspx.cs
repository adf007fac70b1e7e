/*
 * Shows the xk_Ssdssqb_jbxx records with status '2' for the year chosen in drpnd, each row with a
 * TextBox1 for a new dsbh. Saving (cmdRefresh) walks the grid rows and checks each entered number
 * against xk_dsxx and against the numbers entered earlier in the same submit. It builds one SQL
 * batch that renames the record's userid in jbxx and nine detail tables, sets pzzt='1', pzrq from
 * txtFDate and status='3', and rewrites the jsbh_dsbh mapping. The same batch inserts an xk_dsxx
 * row copied from the renamed record, and the whole batch runs in a single transaction. Paging and
 * sorting use the session keys "ssdssqbshpage" and "ssdssqbshsort", as on the list page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;
using ICSharpCode.SharpZipLib.Zip;

namespace Gmis.ProjectApplication.SummaryPrint
{
	public class ssdssqbsh : PageBase
	{
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.TextBox txtFDate;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.DropDownList drpnd;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DataGrid dgData;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!this.Page.IsPostBack)
			{
				BindDrop();
				BindData();
				// txtFDate is written as pzrq on save and defaults to today as yyyy-MM-dd.
				txtFDate.Text=System.DateTime.Now.ToString("yyyy-MM-dd");
			}
		}

		private static string SqlText(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}

		private void BindDrop()
		{
			// Style 120 starts with yyyy, so varchar(4) gives the year of sqrq. Newest first makes
			// the latest year the default choice. With no blank item, BuildSQL always filters by a
			// year.
			drpnd.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, "select distinct convert(varchar(4),sqrq,120) nd from xk_ssdssqb_jbxx order by nd desc");
			drpnd.DataTextField ="nd";
			drpnd.DataValueField ="nd";
			drpnd.DataBind();
		}
		private void BindData()
		{
			DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, BuildSQL()).Tables[0];
			DataView dv = dt.DefaultView ;
			// Counts every row for the year, not just the rows on the current page.
			lblNum.Text="(共:"+dv.Table.Rows.Count+"人)";
			
			pager.PageSize = 10;
			pager.RecordCount = dv.Count;
			pager.CurrentPageIndex = int.Parse(ts.IsNull(Session["ssdssqbshpage"],"1").ToString());
			
			pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
			pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
			pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
			pager.CustomInfoText += " 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录";
		
			// Same 1-based session page shifted to the grid's 0-based index, with the same
			// last-page fallback below.
			dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["ssdssqbshpage"],"1").ToString())-1;
			dv.Sort = ts.IsNull(Session["ssdssqbshsort"],"").ToString();			//设置明细表的排序
			dgData.DataSource = dv;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}
		}

		public string BuildSQL()
		{
			// xsmc is looked up from py_xs by a.dw; bjty, bjrs, fwhbjty and fwhbjrs are passed
			// through unchanged.
			string strSql = "select a.bjty,a.bjrs,a.userid,a.xm,xsmc=(select xsmc from py_xs where xsbh=a.dw),";
			strSql +="convert(varchar(10),sqrq,120) sqrq,a.sqxkzymc,case a.xbm when '1' then '男' else '女' end xb,";
			strSql +="xw=(select xw from dm_zgxw where xwm=a.zgxw),a.fwhbjty,a.fwhbjrs from xk_Ssdssqb_jbxx a";
			strSql +=" where isnull(status,'0')='2'";
			// Matches the year prefix of sqrq to the chosen year; the ORDER BY sets the default
			// order until a session sort is applied to the DataView.
			strSql +="and convert(varchar(4),sqrq,120)='"+SqlText(drpnd.SelectedValue)+"' order by a.dw,a.sqxkzydm,a.sqrq";
			return strSql;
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
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Despite its name, this handler saves the entered numbers. Nothing runs until every row
		/// has passed its check, so the first conflict aborts the whole save.
		/// </summary>
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			try{
				string all = "";
				System.Collections.ArrayList ids = new System.Collections.ArrayList();
				//添加到导师信息表
				foreach (DataGridItem dgItem in dgData.Items)  
				{
					TextBox tb = (TextBox)dgItem.FindControl("TextBox1");
					// Rows with a blank TextBox1 are skipped. If all are blank, no SQL runs, but
					// the success message and redirect still happen.
					if ( tb!=null && tb.Text.Trim()!="")
					{
						string userid =SqlText(dgData.DataKeys[dgItem.ItemIndex].ToString());  
						string newid = SqlText(tb.Text);
						string aaa=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select dsbh from xk_dsxx where dsbh='"+newid+"'"),"").ToString();
						// Rejects a number already in xk_dsxx or one entered earlier in this loop:
						// two rows both given D01 fail on the second.
						if (aaa!="" || ids.Contains(newid))
						{
							PageCtrl.ShowMessage(this, "导师编号'"+tb.Text+"'已存在，请重新输入一个导师编号!");
							return ;
						}
						string dm=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select sqxkzydm from xk_ssdssqb_jbxx where userid='"+userid+"'"),"").ToString();
						// sqxkzydm is mapped through py_zy to jwzydm, which becomes cszym in the
						// new xk_dsxx row.
						string jwzydm = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select jwzydm from py_zy where zydm='"+SqlText(dm)+"'"),"").ToString();
						ids.Add(newid);
						// Delete-then-insert leaves one jsbh_dsbh row for the old userid.
						all += " delete from jsbh_dsbh where jsbh='"+userid+"'"+" insert into jsbh_dsbh select '"+userid+"','"+newid+"'";
						string sql = "update xk_ssdssqb_jbxx set userid='"+newid+"',pzzt='1',pzrq='"+SqlText(txtFDate.Text)+"',status='3'";
						sql+="  where userid='"+userid+"'"
							+"  update xk_ssdssqb_cbzzjcqk set userid='"+newid+"' where userid='"+userid+"'"
							+"  update xk_ssdssqb_cghjqk set userid='"+newid+"' where userid='"+userid+"'"
							+"  update xk_ssdssqb_fblwqk set userid='"+newid+"' where userid='"+userid+"'"
							+"  update xk_ssdssqb_jsnqkhz set userid='"+newid+"' where userid='"+userid+"'"
							+"  update xk_ssdssqb_mqcdxm set userid='"+newid+"' where userid='"+userid+"'"
							+"  update xk_ssdssqb_xzry set userid='"+newid+"' where userid='"+userid+"'"
							+"  update xk_ssdssqb_zczdgcqk set userid='"+newid+"' where userid='"+userid+"'"
							+"  update xk_ssdssqb_zjkc set userid='"+newid+"' where userid='"+userid+"'"
							+"  update xk_ssdssqb_zyxlyjl set userid='"+newid+"' where userid='"+userid+"'";
						// The insert reads the record by the new userid, so it relies on the jbxx
						// rename earlier in the same batch.
						sql+="  insert into  xk_dsxx( dsbh,userid,dsxm,yxsh,xbm,sfz,jszcm,gzzwm,jg,zzmmm,mzm,csrq,cszym,dwdh,zzdh,email,whcdm,xwm,hxwyx,hxwsj,sxzy,sgzny,dslbm,pzsdny,pzbdny,sfzg,yjxkdm,zydm,zgxx)";
						// userid fills both dsbh and userid. dslbm is '2', sfzg '0', zgxx '1' and
						// pzbdny null, and pzsdny is pzrq in style 111 (yyyy/mm/dd).
						sql+="select userid,userid,xm,dw,xbm,sfsh,zyjszw,'',jg,zzmmm,mzm,convert(varchar(10),csrq,120),'"+SqlText(jwzydm)+"',dwdh,zzdh,email,'','',sydw,hdsj,'','','2',convert(varchar,pzrq,111),null,'0',yjxk,sqxkzydm,'1' ";
						sql+=" from xk_ssdssqb_jbxx where userid='"+newid+"'";
						all += " " + sql;
					}
				}
				if (all!="")
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "set xact_abort on begin tran "+all+" commit tran");
				PageCtrl.ShowMessage(this, "保存成功!");
			}
			catch(Exception ex)
			{
				PageCtrl.ShowMessage(this, "保存出错,请检查录入的数据!" + ts.StringToAlert(ex.Message));
				return;
			}
			// Reached only after a successful save; reloading drops the renamed rows, whose status
			// is now '3'.
			Response.Redirect("ssdssqbsh.aspx",true);

	
		}
		//分页
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["ssdssqbshpage"] = e.NewPageIndex;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex>=0)
			{
				//对DataGrid每行变色
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			
		}



		//排序
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Toggles between ascending and descending, as on the list page.
			if(ts.IsNull(Session["ssdssqbshsort"],"").ToString()==e.SortExpression)
				Session["ssdssqbshsort"]=e.SortExpression+" desc";
			else
				Session["ssdssqbshsort"]=e.SortExpression;
			BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}


		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem) 
			{ 
				TextBox key;
				key = (TextBox)e.Item.FindControl("TextBox1");
				if (key!=null)
				{
					// On a data row's text box, Enter sets keyCode to 9 (Tab) through the old IE
					// event model; each key press calls the client function ItemNumKeyPress.
					key.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}"); 
					key.Attributes.Add("OnkeyPress","ItemNumKeyPress()");
				} 
			}		
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			Session["ssdssqbshpage"] = e.NewPageIndex;
			BindData();
		}
		
	}
}
