/*
 * Lists rows of table xj whose status is null, '1' or empty in a paged, sortable grid, filtered by
 * SearchYx1, Radiobuttonlist2 and four SeachSel controls. It also moves the checked rows to the
 * dsbh typed in txtdsbh. Page index and sort order live in Session keys "changedspage" and
 * "changedssort", which every BindData call reads back. ImageButton1 updates xj and logs each move
 * in xj_changeds inside one transaction, then rebinds.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;
using System.Data.SqlClient;

namespace Gmis.StudentRecords
{
	/// <summary>
	/// changeds 的摘要说明。
	/// </summary>
	public class changeds : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.RadioButtonList Radiobuttonlist2;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected Gmis.SeachSel SeachSel1;
		protected Gmis.SeachSel SeachSel2;
		protected Gmis.SeachSel SeachSel3;
		protected Gmis.SeachSel SeachSel4;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected System.Web.UI.WebControls.TextBox txtdsxm;
		protected System.Web.UI.WebControls.TextBox txtdsbh;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.HyperLink HyperLink1;
		protected SearchYx SearchYx1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!this.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}
		
		#region 基本参数设置
		/// <summary>
		/// TableName is set on all four SeachSel controls before SeachSelIni calls BindField on
		/// them.
		/// </summary>
		private void BindDrop()
		{
			SeachSel1.TableName = "xj";
			SeachSel2.TableName = "xj";
			SeachSel3.TableName = "xj";
			SeachSel4.TableName = "xj";
			SeachSelIni();
			SearchYx1.BindDrop(true);
		}
		
		private void BindData()
		{
			// Runs the BuildSQL query; the count label uses the full result row count, not just
			// the rows on the visible page.
			DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0].DefaultView;
			lblNum.Text = "(共:" + dv.Table.Rows.Count + "人)";
			// A missing session value gives page 0.
			dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["changedspage"], "0").ToString());
			dv.Sort = ts.IsNull(Session["changedssort"], "").ToString();
			dgData.PageSize = int.Parse(sPageSmallSize);

			dgData.DataSource = dv;
			// If DataBind throws because the stored page is past the end of a smaller result, the
			// grid falls back to the last page. For example, 25 rows at page size 10 give
			// PageCount 3, so a stored index of 5 rebinds at index 2.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex = dgData.PageCount - 1;
				dgData.DataBind();
			}
		}



		public string BuildSQL()
		{
			string str ;
			
			// xm and dsxm are returned as HTML anchors that open view pages through window.open,
			// with &, < and > in the name turned into entities. Doubled quotes keep the JavaScript
			// quotes intact inside the SQL literal. csrq uses convert style 111.
			str=" select xh,xb,'<a href=# onclick=javascript:window.open(''"+UrlBase+"/xjgl/student_info1.aspx?studentid='+xh+'&Action=view'','''',''toolbar=yes,scrollbar=yes;status=yes,resizable=yes'') >'+replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm, "+ 
				" gzdw as rxqgzdw,csrq=convert(varchar,csrq,111),xslb,pylb=(select lqlb from dm_lqlb where lqlbm=xj.pylbm),sfzh,jg,dsbh,dsxm=(select '<a href=# onclick=javascript:window.open(''"+UrlBase+"/xkjsb/ssdsjbxx/ssdsjbxx.aspx?id='+dsbh+'&Action=view'','''',''toolbar=yes,scrollbar=yes;status=yes,resizable=yes'') >'+replace(replace(replace(dsxm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' from xk_dsxx where dsbh=xj.dsbh), ";
			str += " yxmc=(select xsmc from py_xs where py_xs.xsbh=xj.yxsh),zymc=(select zymc from v_zy where id =left(xj.xsfl,1)+xj.zydm) ";
			str += " from xj";
			str += " where (isnull(status,'1')='1' or status='')";
			
			if(this.SearchYx1.yxValue!="")
				str=str+" and xj.yxsh='"+SearchYx1.yxValue.Replace("'","''")+"'";

			// This filter is always applied, comparing the first character of xsfl with the
			// selected radio value.
			str=str+" and left(xsfl,1)='"+Radiobuttonlist2.SelectedValue.Replace("'","''")+"'";

			// Each QuerySql is appended as it stands after the where clause, so each must carry
			// its own leading connector.
			str=str+SeachSel3.QuerySql+SeachSel4.QuerySql+SeachSel1.QuerySql+SeachSel2.QuerySql;

                    
			return str;
		}
		#endregion
		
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
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.ImageButton1.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		
		#region 事件处理
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}


		
		#endregion

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The new index is stored first so that BindData picks it up.
			Session["changedspage"] = e.NewPageIndex;
			BindData();
		}
        
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1 and get no hover colours.
			if(e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}		
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column again switches to " desc". A third click compares "col
			// desc" with "col", finds no match and returns to ascending.
			if (ts.IsNull(Session["changedssort"],"").ToString() == e.SortExpression)
				Session["changedssort"] = e.SortExpression + " desc";
			else
				Session["changedssort"] = e.SortExpression;
			BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// A new query drops the stored sort and page, so results start at page 0 unsorted.
			Session["changedssort"] = null;
			Session["changedspage"] = null;
			BindData();
		}
		
		#region 查询参数
		private void SeachSelIni()
		{
			SeachSel3.BindField(false);
			SeachSel4.BindField(false);
			SeachSel1.BindField(false);
			SeachSel2.BindField(false);
		}
		#endregion

		/// <summary>
		/// Joins Cells[0].Text of every current-page row whose chkSel is checked, separated by
		/// commas, and trims the trailing comma. For example, checked rows "A" and "B" give "A,B";
		/// no checked rows gives "".
		/// </summary>
		private string GetChkID()
		{
			int i = 0;
			string sid = "";
			for(i=0;i<dgData.Items.Count;i++)
			{
				DataGridItem di = dgData.Items[i];				
				CheckBox chkSel = (CheckBox)di.FindControl("chkSel");
				if(chkSel.Checked)
					sid = sid + di.Cells[0].Text +",";
			}
			if(sid!="")
				sid = sid.Substring(0,sid.Length-1);
			return 	sid;
		}

		private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(txtdsbh.Text=="")
			{
				PageCtrl.ShowMessage(this,"请选择导师!");
			}
			else
			{
				string sid="";

				sid=GetChkID();
				// Splitting "" yields one empty element, but the array is only used once sid is
				// non-empty.
				string[] sAryID=sid.Split(',');
				if(sid=="")
				{
					PageCtrl.ShowMessage(this,"请选择要更改导师的学生信息!");
				}
				else
				{
					SqlConnection conn = new SqlConnection(DbConfig.GetSetting());
					conn.Open();
					SqlTransaction trans;
					trans = conn.BeginTransaction();
					try
					{
						string newDsbh = txtdsbh.Text.Replace("'","''");
						string remark = TextBox1.Text.Replace("'","''");
						for(int i=0;i<sAryID.Length;i++)
						{
							string xh = sAryID[i].Replace("'","''");
							// The old dsbh is read on a separate connection outside the
							// transaction, before the update. A null value becomes "".
							string dsbh = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select dsbh from xj where xh='"+xh+"'"),"").ToString();
							// The update and its xj_changeds history row share the transaction, so
							// a failure on any id undoes the whole batch.
							SqlData.ExecuteNonQuery(trans,CommandType.Text,"update xj set dsbh='"+newDsbh+"' where xh='"+xh+"'");						
							SqlData.ExecuteNonQuery(trans,CommandType.Text,"insert into xj_changeds(olddsbh,dsbh,xh,bdrq,bz) values('"+dsbh.Replace("'","''")+"','"+newDsbh+"','"+xh+"',getdate(),'"+remark+"')");						
						}
						// The inputs are cleared and the grid rebound only after a successful
						// commit.
						trans.Commit();
						TextBox1.Text = "";
						txtdsbh.Text = "";
						txtdsxm.Text = "";
						BindData();
					}
					catch(Exception ex)
					{
						// Any exception rolls back every update and insert, and its message is
						// shown.
						trans.Rollback();
						PageCtrl.ShowMessage(this,ex.Message);
					}
					finally
					{
						// The connection is closed on both success and failure.
						conn.Close();
					}
				}
			}
		}
	}
}
