/*
 * Lists applicants whose status is '1' or '2' and whose userid appears in xw_bsdswsjlb, and lets
 * the user type the values wsty, wsbty and wsqq for each. The first request fills SearchYx1 and
 * the year list drpnd. A query click or a year change calls BindData, which runs BuildSQL and
 * pages the grid. As rows bind, dgData_ItemDataBound copies the stored values into TextBox1–3, and
 * cmdRefresh_Click writes the shown page's boxes back in one transaction, setting status to '2'.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Nsoft.Common;
namespace Gmis.Enrollment
{
	public class OnlineResultEntryPage : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected SearchYxZy SearchYxZy1;
		protected System.Web.UI.WebControls.TextBox txtxh;
		protected System.Web.UI.WebControls.Label lblcjv;
		protected System.Web.UI.WebControls.Label lblcj;
		protected SearchYx SearchYx1;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.DropDownList drpnd;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.TextBox txtxm;
		protected SearchNj SearchNj1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Lists are bound only on the first request; on postbacks they keep their items and
			// selection through view state, so the chosen year survives.
			if(!this.Page.IsPostBack)
				BindDrop();
		}
		private void BindDrop()
		{
			SearchYx1.BindDrop(true);
			// Style 120 renders sqrq as yyyy-mm-dd hh:mi:ss, so varchar(4) keeps only the year.
			// With no blank item the newest year is selected by default, and an empty table leaves
			// SelectedValue empty, which drops the year filter in BuildSQL.
			drpnd.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct convert(varchar(4),sqrq,120) sqrq from xk_bsdssqb_jbxx order by sqrq desc");
			drpnd.DataTextField="sqrq";
			drpnd.DataValueField="sqrq";
			drpnd.DataBind();
		}
		private void BindData()
		{
			string sSQL=BuildSQL();
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sSQL).Tables[0].DefaultView;
			this.lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"人)";
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["page"],"0").ToString());
			dgData.PageSize=int.Parse(sPageSize);
			dgData.DataSource=dv;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// DataBind throws when the page index restored from Session["page"] lies past the
				// new result, so the retry shows the last page; for example, a saved index 4 with
				// only 3 pages becomes index 2.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
			int cnt=0;
			// Items holds only the current page, so numbering restarts at 1 on every page rather
			// than continuing from the previous one.
			for(int j=0;j<dgData.Items.Count;j++)
				{
				cnt=j;
				cnt++;
				dgData.Items[j].Cells[0].Text=cnt.ToString();
				}
		}

		private static string EscapeSql(string value)
		{
			// Doubles each single quote so the value stays inside a quoted SQL literal, for
			// example a'b becomes a''b; null becomes an empty string.
			return value==null?"":value.Replace("'","''");
		}

		public string BuildSQL()
		{
			string sSQL=" SELECT a.wsty,a.wsbty,a.wsqq,a.wsrs,a.userid,a.xm,xsmc=(select xsmc from py_xs where xsbh=a.dw),";
			sSQL=sSQL+"convert(varchar(10),sqrq,120) sqrq,a.sqxkzymc,case a.xbm when '1' then '男' else '女' end xb,";
			sSQL=sSQL+"xw=(select xw from dm_zgxw where xwm=a.zgxw)";
			// Including status '2' keeps rows already saved by cmdRefresh_Click on the list, so
			// their values can be edited again.
			sSQL=sSQL+"from xk_bsdssqb_jbxx a where status in('1','2') and userid in(select sqid from xw_bsdswsjlb)";
			if(this.SearchYx1.yxValue!="")
				sSQL=sSQL+" and dw='"+EscapeSql(this.SearchYx1.yxValue)+"'";
			if(this.drpnd.SelectedValue!="")
				sSQL=sSQL+"and convert(varchar(4),sqrq,120)='"+EscapeSql(this.drpnd.SelectedValue)+"'";
			if(!(this.txtxm.Text.Trim()==""))
				sSQL=sSQL+" and xm like '%"+EscapeSql(this.txtxm.Text)+"%'";
			sSQL=sSQL+" order by a.dw,a.sqxkzydm";
			return sSQL;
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.drpnd.SelectedIndexChanged+=new System.EventHandler(this.drpnd_SelectedIndexChanged);
			this.cmdRefresh.Click+=new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.cmdQuery.ServerClick+=new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{

			// 在这里定义用于显示加亮的代码
			if (e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}	
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			SqlConnection sqlConn=new SqlConnection(DbConfig.GetSetting());
			sqlConn.Open();
			SqlTransaction SqlTrans=sqlConn.BeginTransaction();
			try
			{
				// A row is updated only when its first box is non-blank; text in the second or
				// third box alone is not saved.
				foreach(DataGridItem myDGItem in dgData.Items)
				{
					System.Web.UI.WebControls.TextBox myText1 = (System.Web.UI.WebControls.TextBox)myDGItem.FindControl("TextBox1");
					System.Web.UI.WebControls.TextBox myText2 = (System.Web.UI.WebControls.TextBox)myDGItem.FindControl("TextBox2");
					System.Web.UI.WebControls.TextBox myText3 = (System.Web.UI.WebControls.TextBox)myDGItem.FindControl("TextBox3");
					if(myText1!=null && myText1.Text.Trim()!="")
				   {
					string userid=dgData.DataKeys[myDGItem.ItemIndex].ToString();
				    SqlData.ExecuteNonQuery(SqlTrans,CommandType.Text,"update xk_bsdssqb_jbxx set wsty='"+EscapeSql(myText1.Text)+"',wsbty='"+EscapeSql(myText2.Text)+"',wsqq='"+EscapeSql(myText3.Text)+"',status='2' where userid='"+EscapeSql(userid)+"'");
				   }
				}
			    SqlTrans.Commit();
			    PageCtrl.ShowMessage(this,"保存成功!");
			}
			catch
			{
				// Any failure undoes every update from this click, so the page is saved all
				// together or not at all; finally still closes the connection after the return.
				SqlTrans.Rollback();
				PageCtrl.ShowMessage(this,"保存出错,请检查录入的数据!");
				return;
			}
			finally
			{
				sqlConn.Close();
			}
		}

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items carry no data row, so only item and alternating item
			// rows are filled.
			if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
			{
				System.Web.UI.WebControls.TextBox myText1 = (System.Web.UI.WebControls.TextBox)e.Item.FindControl("Textbox1");
				System.Web.UI.WebControls.TextBox myText2 = (System.Web.UI.WebControls.TextBox)e.Item.FindControl("Textbox2");
				System.Web.UI.WebControls.TextBox myText3 = (System.Web.UI.WebControls.TextBox)e.Item.FindControl("Textbox3");
				if(myText1!=null&&myText2!=null&&myText3!=null)
				{
				myText1.Text=((DataRowView)e.Item.DataItem)["wsty"].ToString();
				// Rewrites Enter (key code 13) as Tab (key code 9) in the browser, so Enter moves
				// focus to the next box instead of submitting the form.
				myText1.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");
				myText1.Attributes.Add("OnkeyPress","ItemNumKeyPress()");
				myText2.Text=((DataRowView)e.Item.DataItem)["wsbty"].ToString();
				myText2.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");
				myText2.Attributes.Add("OnkeyPress","ItemNumKeyPress()");
				myText3.Text=((DataRowView)e.Item.DataItem)["wsqq"].ToString();
				myText3.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");
				myText3.Attributes.Add("OnkeyPress","ItemNumKeyPress()");
				}
			}
		}
	}
}
