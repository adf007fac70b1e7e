/*
 * Shows answer statistics for each question of the survey whose dcid comes from the query string.
 * Page_Load sets the title from dcmain, and BindData lists the dcdetail questions. For each
 * question, SurveyItems_ItemDataBound builds a table of options with answer counts and
 * percentages. It binds that table to the nested lists dl2 and dl3, whose handlers size bar
 * images, and binds free-text answers to dl4.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
namespace Gmis.dcpg
{
	public class SurveyDetail : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lbltitle;
		protected System.Web.UI.WebControls.DataList SurveyItems;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				string dcid=ts.IsNull(Request.QueryString["dcid"],"").ToString();
				DataSet dt=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from dcmain where dcid=@dcid",new SqlParameter[]{new SqlParameter("@dcid",dcid)});
				lbltitle.Text=dt.Tables[0].Rows[0]["dcmc"].ToString();
				BindData();
			}
		}
		private void BindData()
		{
			string sql="";
			sql+=" select dctmid,dctmnr,dctmda,dcdasm,dctmlx,dcid,dczdy, ";
			// The subqueries repeat on every row, so each question carries the same survey totals.
			// rs counts distinct respondents, and ps counts all submissions and is the percentage
			// denominator.
			sql+=" rs=(select count(distinct dcrenid) from dcmaster where dcid=@dcid), ";
			sql+=" ps=(select count(1) from dcmaster where dcid=@dcid) ";
			sql+=" from dcdetail a  ";
			sql+=" where a.dcid=@dcid ";
			SurveyItems.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,sql,new SqlParameter[]{new SqlParameter("@dcid",ts.IsNull(Request.QueryString["dcid"],"").ToString())}).Tables[0].DefaultView;
			SurveyItems.DataBind();
		}

		#region Web Form Designer generated code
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
			this.SurveyItems.ItemDataBound += new System.Web.UI.WebControls.DataListItemEventHandler(this.SurveyItems_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void SurveyItems_ItemDataBound(object sender, System.Web.UI.WebControls.DataListItemEventArgs e)
		{
			//设置数据绑定
			if(e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
			{
				DataRowView drCurrent = (DataRowView)e.Item.DataItem;
				// This one-row query only supplies a schema (dctmda, ps, bfb). The row is deleted
				// so DefaultView, which hides deleted rows, shows only the options added below.
				string sql="select '' dctmda,0 ps,'0' bfb ";
				DataSet ddd=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,sql);
					// Answer counts grouped by question and answer string for the whole survey;
					// the same result is fetched again for every question row.
					DataSet dt=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select dctmid,dcda,count(1) ps from dcdaan where dcid=@dcid group by dctmid,dcda ",new SqlParameter[]{new SqlParameter("@dcid",ts.IsNull(Request.QueryString["dcid"],"").ToString())});
					ddd.Tables[0].Rows[0].Delete();
				string dctmda=drCurrent["dctmda"].ToString();
				// dctmda holds comma-separated option texts. Option i matches answer letter 'a'+i,
				// so the third option (i=2) matches "c".
				string[] strtmda=dctmda.Split(",".ToCharArray());
				for(int i=0;i<strtmda.Length;i++)
				{
					DataRow drda=ddd.Tables[0].NewRow();
					drda["dctmda"]=strtmda[i];
					drda["ps"]=0;
					drda["bfb"]=0;
					int ps=0;
					int bfb=0;
					foreach(DataRow dr in dt.Tables[0].Rows)
					{
						string dcda=dr["dcda"].ToString();
						// One answer string may list several letters, so each letter is checked.
						// For example, "a,c" submitted 4 times adds 4 to both option a and option
						// c.
						string[] strda=dcda.Split(",".ToCharArray());
						for(int j=0;j<strda.Length;j++)
						{
							char zzz=(char)(97+i);
							if(zzz.ToString()==strda[j].ToString() && dr["dctmid"].Equals(drCurrent["dctmid"]))
							{
								ps+=int.Parse(dr["ps"].ToString());
								// The ratio is rounded to two decimals before scaling. For
								// example, 7 of 20 gives 0.35, which becomes 35, and 1 of 3 gives
								// 0.33, which becomes 33.
								bfb=(int)(Math.Round(decimal.Parse(ps.ToString())/decimal.Parse(drCurrent["ps"].ToString()),2)*100);
							}
						}
						drda["ps"]=ps;
						drda["bfb"]=bfb;
					}
					ddd.Tables[0].Rows.Add(drda);
				}
				DataList dl2=(DataList)e.Item.FindControl("dl2");
				// Each question item has its own nested list, so the handler is attached to that
				// instance before binding.
				dl2.ItemDataBound+=new DataListItemEventHandler(this.dl2_ItemDataBound);
				dl2.DataSource=ddd.Tables[0].DefaultView;
				dl2.DataBind();
				DataList dl3=(DataList)e.Item.FindControl("dl3");
				dl3.ItemDataBound+=new DataListItemEventHandler(this.dl3_ItemDataBound);
				dl3.DataSource=ddd.Tables[0].DefaultView;
				dl3.DataBind();
                
				// ddd is reused for the non-empty free-text answers to this question. dl4 and its
				// table are hidden when there are none.
				ddd=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select dczxda from dcdaan where dcid=@dcid  and dctmid=@dctmid and isnull(dczxda,'')<>'' ",new SqlParameter[]{new SqlParameter("@dcid",ts.IsNull(Request.QueryString["dcid"],"").ToString()),new SqlParameter("@dctmid",drCurrent["dctmid"].ToString())});
				DataList dl4=(DataList)e.Item.FindControl("dl4");
				dl4.DataSource=ddd.Tables[0].DefaultView;
				dl4.DataBind();
				HtmlTable tblqtyj=(HtmlTable)e.Item.FindControl("tblqtyj");
				if(ddd.Tables[0].Rows.Count<=0)
				{
					dl4.Visible=false;
					tblqtyj.Visible=false;
				}
				else
				{
					dl4.Visible=true;
					tblqtyj.Visible=true;
				}
			}
		}

		private void dl2_ItemDataBound(object sender, System.Web.UI.WebControls.DataListItemEventArgs e) //横道图1
		{
			if(e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
			{
				DataRowView drCurrent = (DataRowView)e.Item.DataItem;
				System.Web.UI.WebControls.Image img1=(System.Web.UI.WebControls.Image)e.Item.FindControl("img1");
				System.Web.UI.WebControls.Image imgbfb=(System.Web.UI.WebControls.Image)e.Item.FindControl("imgbfb");
				// ItemIndex 0 maps to 1.gif, so each option keeps the same image in both charts.
				int m=e.Item.ItemIndex+1;
				img1.ImageUrl="../images/"+m.ToString()+".gif";
				imgbfb.ImageUrl="../images/"+m.ToString()+".gif";
				// A bare number such as "35" parses as 35 pixels, so the bar width equals the
				// percentage.
				imgbfb.Width=Unit.Parse(drCurrent["bfb"].ToString());
			}
		}
		private void dl3_ItemDataBound(object sender, System.Web.UI.WebControls.DataListItemEventArgs e) //纵道图
		{
			if(e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
			{
				DataRowView drCurrent = (DataRowView)e.Item.DataItem;
				System.Web.UI.WebControls.Image img1=(System.Web.UI.WebControls.Image)e.Item.FindControl("Image1");
				int m=e.Item.ItemIndex+1;
				img1.ImageUrl="../images/"+m.ToString()+".gif";
				// Same scaling as dl2, applied to height for the vertical chart.
				img1.Height=Unit.Parse(drCurrent["bfb"].ToString());
			}
		}

	}	
}
