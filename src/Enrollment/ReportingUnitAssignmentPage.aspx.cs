/*
 * Assigns up to three units from xk_wsdwjbxx to each applicant still at status '1', stored as
 * xw_bsdswsjlb rows whose sqid is the applicant's userid. Querying or changing the year calls
 * BindData, which runs BuildSQL and pages the grid. As each row binds, dgData_ItemDataBound fills
 * the lists drpssdw1–3 and preselects the units already stored for that applicant. The grid's
 * update command then replaces those stored units with the current selections in one SQL batch,
 * tagged with the year chosen in drpnd.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Nsoft.Common;
namespace Gmis.Enrollment
{
	public class ReportingUnitAssignmentPage : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected SearchYxZy SearchYxZy1;
		protected System.Web.UI.WebControls.TextBox txtxh;
		protected System.Web.UI.WebControls.Label lblcjv;
		protected System.Web.UI.WebControls.Label lblcj;
		protected SearchYx SearchYx1;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.DropDownList drpnd;
		protected System.Web.UI.WebControls.TextBox txtxm;
		protected SearchNj SearchNj1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
				BindDrop();
		}
		private void BindDrop()
		{
			SearchYx1.BindDrop(true);
			// varchar(4) of a style-120 date keeps just the year; with no blank item the newest
			// year is selected, and that value is written into each new assignment row.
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
				// A saved page index past the end of a shorter result makes DataBind throw; the
				// retry shows the last page, so index 4 with 3 pages becomes index 2.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
			int cnt=0;
			for(int j=0;j<dgData.Items.Count;j++)
				{
				cnt=j;
				cnt++;
				dgData.Items[j].Cells[0].Text=cnt.ToString();
				}
		}

		private static string EscapeSql(string value)
		{
			// Doubles single quotes so a'b is written as a''b inside the quoted literal; null
			// becomes an empty string.
			return value==null?"":value.Replace("'","''");
		}

		public string BuildSQL()
		{
			// Only status '1' is listed, so an applicant leaves this page once
			// OnlineResultEntryPage saves results and sets status '2'.
			string sSQL="select userid,xm,sqxkzymc from xk_bsdssqb_jbxx where status='1'";
			if(this.SearchYx1.yxValue!="")
				sSQL=sSQL+" and dw='"+EscapeSql(this.SearchYx1.yxValue)+"'";
			if(this.drpnd.SelectedValue!="")
				sSQL=sSQL+" and convert(varchar(4),sqrq,120)='"+EscapeSql(this.drpnd.SelectedValue)+"'";
			if(!(this.txtxm.Text.Trim()==""))
				sSQL=sSQL+" and xm like '%"+EscapeSql(this.txtxm.Text)+"%'";
			sSQL=sSQL+" order by dw,sqxkzydm";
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
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.UpdateCommand+=new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.cmdQuery.ServerClick+=new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion


		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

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

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			System.Web.UI.WebControls.DropDownList myDrop1 = (System.Web.UI.WebControls.DropDownList)e.Item.FindControl("drpssdw1");
			System.Web.UI.WebControls.DropDownList myDrop2 = (System.Web.UI.WebControls.DropDownList)e.Item.FindControl("drpssdw2");
			System.Web.UI.WebControls.DropDownList myDrop3 = (System.Web.UI.WebControls.DropDownList)e.Item.FindControl("drpssdw3");

			// Only data rows contain the three lists, so header and footer items fall through this
			// null check.
			if (myDrop1!=null&&myDrop2!=null&&myDrop3!=null)
			{
				string sSQL="select dwmc,dwdm from xk_wsdwjbxx where dwbz='1' order by dwmc";
				myDrop1.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sSQL).Tables[0].DefaultView;
				myDrop1.DataTextField="dwmc";
				myDrop1.DataValueField="dwdm";
				myDrop1.DataBind();
				// The placeholder has an empty value, which dgData_UpdateCommand reads as no unit
				// and skips.
				myDrop1.Items.Insert(0,new ListItem("--请选择--",""));
				myDrop2.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sSQL).Tables[0].DefaultView;
				myDrop2.DataTextField="dwmc";
				myDrop2.DataValueField="dwdm";
				myDrop2.DataBind();
				myDrop2.Items.Insert(0,new ListItem("--请选择--",""));
				myDrop3.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sSQL).Tables[0].DefaultView;
				myDrop3.DataTextField="dwmc";
				myDrop3.DataValueField="dwdm";
				myDrop3.DataBind();
				myDrop3.Items.Insert(0,new ListItem("--请选择--",""));

				// Cells[1] holds the applicant id. The stored units come back sorted by name and
				// limited to dwbz '1', the same filter as the lists above, so each one can be
				// matched there.
				string sSQL1="select dwmc,dwdm from xk_wsdwjbxx where dwbz='1' and dwdm in(select wsdwdm from xw_bsdswsjlb where sqid='"+EscapeSql(e.Item.Cells[1].Text)+"') order by dwmc";
				DataTable myTable=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sSQL1).Tables[0];
				// The first, second and third stored units select an item in lists 1, 2 and 3 in
				// that order. For example, stored units A and B set list 1 to A and list 2 to B
				// and leave list 3 on the placeholder. More than three rows match no case and
				// leave every list unselected.
				switch(myTable.Rows.Count)
				{
					case 0:
						break;
					case 1:
						for(int i=0;i<myDrop1.Items.Count;i++)
						{
                           if(myDrop1.Items[i].Value==myTable.Rows[0]["dwdm"].ToString())
							   myDrop1.Items[i].Selected=true;
						}
						break;
					case 2:
						for(int i=0;i<myDrop1.Items.Count;i++)
						{
							if(myDrop1.Items[i].Value==myTable.Rows[0]["dwdm"].ToString())
								myDrop1.Items[i].Selected=true;
						}
						for(int j=0;j<myDrop2.Items.Count;j++)
						{
							if(myDrop2.Items[j].Value==myTable.Rows[1]["dwdm"].ToString())
								myDrop2.Items[j].Selected=true;
						}
						break;
					case 3:
						for(int i=0;i<myDrop1.Items.Count;i++)
						{
							if(myDrop1.Items[i].Value==myTable.Rows[0]["dwdm"].ToString())
								myDrop1.Items[i].Selected=true;
						}
						for(int j=0;j<myDrop2.Items.Count;j++)
						{
							if(myDrop2.Items[j].Value==myTable.Rows[1]["dwdm"].ToString())
								myDrop2.Items[j].Selected=true;
						}
						for(int k=0;k<myDrop3.Items.Count;k++)
						{
							if(myDrop3.Items[k].Value==myTable.Rows[2]["dwdm"].ToString())
								myDrop3.Items[k].Selected=true;
						}
						break;
				}
			}
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
            try
			{
				string userid=e.Item.Cells[1].Text;
				// With xact_abort on, a run-time error in any statement rolls back the whole
				// transaction, so the delete is undone and the old units remain if an insert
				// fails.
				string sql="set xact_abort on;begin tran;delete from xw_bsdswsjlb where sqid='"+EscapeSql(userid)+"';";
				System.Web.UI.WebControls.DropDownList myDrop1 = (System.Web.UI.WebControls.DropDownList)e.Item.FindControl("drpssdw1");
				System.Web.UI.WebControls.DropDownList myDrop2 = (System.Web.UI.WebControls.DropDownList)e.Item.FindControl("drpssdw2");
				System.Web.UI.WebControls.DropDownList myDrop3 = (System.Web.UI.WebControls.DropDownList)e.Item.FindControl("drpssdw3");
				if (myDrop1!=null&&myDrop2!=null&&myDrop3!=null)
				{
					// Each non-empty list adds one row of year, applicant id and unit code; if all
					// three show the placeholder, only the delete runs, clearing the applicant's
					// units.
					if(myDrop1.SelectedValue!="")
						sql+="insert into xw_bsdswsjlb select '"+EscapeSql(this.drpnd.SelectedValue)+"','"+EscapeSql(userid)+"','"+EscapeSql(myDrop1.SelectedValue)+"';";
					if(myDrop2.SelectedValue!="")
						sql+="insert into xw_bsdswsjlb select '"+EscapeSql(this.drpnd.SelectedValue)+"','"+EscapeSql(userid)+"','"+EscapeSql(myDrop2.SelectedValue)+"';";
					if(myDrop3.SelectedValue!="")
						sql+="insert into xw_bsdswsjlb select '"+EscapeSql(this.drpnd.SelectedValue)+"','"+EscapeSql(userid)+"','"+EscapeSql(myDrop3.SelectedValue)+"';";
				}
				sql+="commit tran;";
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sql);
				PageCtrl.ShowMessage(this,"保存成功!");
			}
			catch
			{
				// Any exception raised in this method ends here with the error message.
				PageCtrl.ShowMessage(this,"保存出错，单位不能重复，请与管理员联系!");
			}
		}

		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}
	}
}
