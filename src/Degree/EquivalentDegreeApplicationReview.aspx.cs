/*
 * Lists the applications in xj_tdxlssqb whose xwbsh is '0' in a paged, sortable DataGrid, filtered
 * by the date, name, ID number and application id boxes. Each handler ends by calling BindData,
 * which reruns BuildSQL against the current box values. The page index and sort expression live in
 * Session under "page" and "ssdssqbshsort", which BindData and the paging and sort handlers share.
 * Approving a row copies the application into xj under the number typed in that row and sets xwbsh
 * to '1', so the row drops out of the list. Deleting a row removes the application itself.
 */
namespace Gmis.Degree
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using GmisData;
	using Nsoft.Common;

	public class EquivalentDegreeApplicationReview : PageBase
	{

		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.Label lblNum;
		/// <summary>
		/// Start and end of the sqrq range; BuildSQL applies the range only when both boxes are
		/// non-blank.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtfdate;
		protected System.Web.UI.WebControls.TextBox txtedate;
		protected System.Web.UI.WebControls.TextBox IdNumberBox;
		protected System.Web.UI.WebControls.TextBox NameBox;
		protected System.Web.UI.WebControls.TextBox ApplicationIdBox;
		protected System.Web.UI.WebControls.DataGrid dgData;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				// Postbacks are not rebound here; each event handler calls BindData itself, after
				// the control events run.
				BindData();
			}
		}
		private void BindData()
		{
			DataView dtData=SqlData.ExecuteDataset(DbConfig.GetSetting(),
				CommandType.Text,BuildSQL()).Tables[0].DefaultView;
			// The count is the whole result set, not just the rows on the current page.
			this.lblNum.Text="(共:"+dtData.Table.Rows.Count.ToString()+"人)";
			// With no saved page index, the grid starts at page 0.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["page"],"0").ToString());
			dtData.Sort=ts.IsNull(this.Session["ssdssqbshsort"],"").ToString();
			dgData.DataSource=dtData;
			
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// If a narrower filter leaves fewer pages than the saved index, binding fails. The
				// retry moves to the last page the grid reports. For example, a saved index 3 with
				// only 2 pages left rebinds at index 1.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}		
		}
		private static string SqlText(string value)
		{
			// Doubles each single quote so the value stays inside a quoted SQL literal; null
			// becomes an empty string.
			return value==null?"":value.Replace("'","''");
		}
		public string BuildSQL()
		{
			// Each code column is resolved to its display text through a correlated subquery on
			// its lookup table.
			string sql="select sqid,xm,convert(varchar(10),sqrq,120) sqrq,sfzh,gzdw,ybyyx,";
			sql+="xl=(select whcd from dm_whcd where whcdm=xj_tdxlssqb.xlm),convert(varchar(10),ybyrq,120) ybyrq,";
			sql+="xw=(select xw from dm_zgxw where xwm=xj_tdxlssqb.rxqxw),hxszy,";
			sql+="zy=(select mc from py_zy where zydm=xj_tdxlssqb.zydm) from xj_tdxlssqb where xwbsh='0'";
			if(this.txtfdate.Text.Trim()!="" && this.txtedate.Text.Trim()!="")
			{
				sql+="and sqrq between '"+SqlText(this.txtfdate.Text)+"' and '"+SqlText(this.txtedate.Text.Trim())+"'";
			}
			if(this.NameBox.Text.Trim()!="")
				sql+=" and xm like '%"+SqlText(this.NameBox.Text)+"%'";
			if(this.IdNumberBox.Text.Trim()!="")
				sql+=" and sfzh='"+SqlText(this.IdNumberBox.Text)+"'";
			if(this.ApplicationIdBox.Text.Trim()!="")
				sql+=" and sqid='"+SqlText(this.ApplicationIdBox.Text)+"'";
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

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The index is saved in Session so that later rebinds from sorting or querying stay on
			// this page.
			this.Session["page"]=e.NewPageIndex;
			BindData();
		}
		
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have a negative ItemIndex, so only data rows get the
			// hover colours.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
			LinkButton lb=(LinkButton)e.Item.FindControl("LinkButton1");
			// If the user cancels the confirm box, the click returns false and no postback
			// happens.
			if(lb!=null)
				lb.Attributes.Add("onclick","return confirm('审核通过后不可以修改，是否通过?')");
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice flips it to descending. Clicking "xm" stores "xm",
			// clicking it again stores "xm desc", and a third click stores "xm" again because "xm
			// desc" no longer matches.
			if(ts.IsNull(this.Session["ssdssqbshsort"],"").ToString()==e.SortExpression)
				this.Session["ssdssqbshsort"]=e.SortExpression+" desc";
			else
				this.Session["ssdssqbshsort"]=e.SortExpression;
			BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemType == ListItemType.Item||e.Item.ItemType == ListItemType.AlternatingItem)
			{
				TextBox tb;
				tb=(TextBox)e.Item.FindControl("TextBox1");
				if (tb != null)
				{
					// Turns Enter into Tab in the number box, so pressing Enter moves focus
					// instead of submitting the form.
					tb.Attributes.Add("Onkeydown", "if(event.keyCode==13){ event.keyCode=9}");
					tb.Attributes.Add("OnkeyPress", "ItemNumKeyPress()");
				}
			}
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			try
			{
				TextBox xhtb=(TextBox)e.Item.FindControl("TextBox1");
					if(xhtb.Text.Trim()!="")
				{
					if(xhtb.Text.Trim()!="")
					{
						string sqid=e.Item.Cells[0].Text;
						// Approval stops with a message if xj already holds this number as xh. The
						// early return also skips BindData.
						string xhcheck=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select xh from xj where xh='"+SqlText(xhtb.Text)+"'"),"").ToString();
						if(xhcheck!="")
						{
							PageCtrl.ShowMessage(this,"学号'"+xhtb.Text+"'已存在，请重新输入一个新学号!");
							return;
						}
						// The row is looked up by the sqid in the first grid cell. If no row
						// matches, Rows[0] throws, and the catch below reports the error.
						DataTable dtsqb=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from xj_tdxlssqb where sqid='"+SqlText(sqid)+"'").Tables[0];
						string sql="insert into xj(xh,xm,passwd,xslb,nj,xmpy,sfzh,xb,jg,csrq,gbm,mzm,zzmmm,jtdqm,jtdz,whcdm,rxqxwm,ybyyx,ybyrq,ygzdw,yxsh,zydm,qfbj,xsfl,gzdw,status) select '"+SqlText(xhtb.Text)+"',";
						// passwd is csrq reformatted as yyyyMMdd. If csrq cannot be parsed, this
						// throws before anything is written.
						sql+="'"+SqlText(dtsqb.Rows[0]["xm"].ToString())+"','"+DateTime.Parse(dtsqb.Rows[0]["csrq"].ToString()).ToString("yyyyMMdd")+"','5',";
						// nj is the first four characters of the stored sqrq text.
						sql+="'"+SqlText(dtsqb.Rows[0]["sqrq"].ToString().Substring(0,4))+"','','"+SqlText(dtsqb.Rows[0]["sfzh"].ToString())+"','"+SqlText(dtsqb.Rows[0]["xb"].ToString())+"',";
						sql+=" '"+SqlText(dtsqb.Rows[0]["jg"].ToString())+"','"+SqlText(dtsqb.Rows[0]["csrq"].ToString())+"','156','"+SqlText(dtsqb.Rows[0]["mzm"].ToString())+"',";
						sql+="'"+SqlText(dtsqb.Rows[0]["zzmmm"].ToString())+"','"+SqlText(dtsqb.Rows[0]["yzbm"].ToString())+"','"+SqlText(dtsqb.Rows[0]["jtdz"].ToString())+"',";
						sql+="'"+SqlText(dtsqb.Rows[0]["xlm"].ToString())+"','"+SqlText(dtsqb.Rows[0]["rxqxw"].ToString())+"','"+SqlText(dtsqb.Rows[0]["ybyyx"].ToString())+"',";
						sql+="'"+SqlText(dtsqb.Rows[0]["ybyrq"].ToString())+"','"+SqlText(dtsqb.Rows[0]["gzdw"].ToString())+"',";
						sql+="'"+SqlText(dtsqb.Rows[0]["yxsh"].ToString())+"','"+SqlText(dtsqb.Rows[0]["zydm"].ToString())+"',";
						sql+="'0','30','"+SqlText(dtsqb.Rows[0]["gzdw"].ToString())+"','1'";
						SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql);
						// This runs only after the insert succeeds, so a failed insert leaves the
						// application pending and listed.
						SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "update xj_tdxlssqb set xwbsh='1' where sqid='"+SqlText(sqid)+"'");
						PageCtrl.ShowMessage(this, "审核通过!");
					}
				}
				else
				{
					PageCtrl.ShowMessage(this,"分配的学号不可为空，请输入学号!");
					return;			
				}
				BindData();
			}
			catch(Exception ex)
			{
				// Any failure above, such as parsing, a missing row or a database error, ends here
				// with the exception text appended to the message.
				PageCtrl.ShowMessage(this, "保存出错,请检查录入的数据!"+ts.StringToAlert(ex.Message));
			}
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string sid=e.Item.Cells[0].Text;
			// The row is removed by the sqid in the first cell; this handler asks for no
			// confirmation.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "delete from xj_tdxlssqb where sqid='"+SqlText(sid)+"'");
			BindData();
		}
	}
}
