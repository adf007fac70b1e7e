/*
 * Edits the weekly periods stored in py_rkjs_pkct for the teacher whose code arrives in the jsbh
 * query string. Seven CheckBoxLists stand for weekno 1 to 7, and each is bound to the same py_kcjc
 * period list, so item i means the same period in every list. Every loop relies on that and
 * indexes all seven lists by WeekdaySlots1's count. BindData ticks the periods already stored, and
 * Button1 and Button3 tick or clear every box on the page only. cmdRefresh_Click replaces all
 * stored rows for the teacher with the current choices and moves to TeacherTimetablePage2.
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
using LogicLayer;
namespace Gmis.Scheduling
{
	public class TeacherTimetableEditPage : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox TeacherNameBox;
		protected System.Web.UI.WebControls.TextBox TeacherCodeBox;
		protected System.Web.UI.WebControls.CheckBoxList WeekdaySlots2;
		protected System.Web.UI.WebControls.CheckBoxList WeekdaySlots1;
		protected System.Web.UI.WebControls.CheckBoxList WeekdaySlots3;
		protected System.Web.UI.WebControls.CheckBoxList WeekdaySlots4;
		protected System.Web.UI.WebControls.CheckBoxList WeekdaySlots5;
		protected System.Web.UI.WebControls.CheckBoxList WeekdaySlots6;
		protected System.Web.UI.WebControls.CheckBoxList WeekdaySlots7;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.Button Button3;
		protected System.Web.UI.WebControls.RadioButtonList RadioButtonList1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{  
				BindDrop();
				BindData();
			}
		}
		private void BindDrop()
		{
			// On postback the text box value, not the query string, decides which teacher's rows
			// BindData reads and cmdRefresh_Click deletes and writes.
			TeacherCodeBox.Text=ts.IsNull(Request.QueryString["jsbh"],"").ToString();
			LogicLayer.InstructorLogic rkjs =new LogicLayer.InstructorLogic() ;
			TeacherNameBox.Text=rkjs.GetDetails(TeacherCodeBox.Text).JSXM;
			// Each period label is the part-of-day word for sjbz followed by mc, ordered by sjbz
			// then sortid, so the lists run morning, afternoon, evening.
			DataSet ds = SqlData.ExecuteDataset (DbConfig.GetSetting(),CommandType.Text,
				"select id,case when sjbz='1' then '上午' when sjbz='2' then '下午' when sjbz='3' then '晚上' end+mc mc from py_kcjc order by sjbz,sortid");
			 
			// One DefaultView feeds all seven lists, which gives them identical items in identical
			// order.
			WeekdaySlots1.DataSource=ds.Tables[0].DefaultView;
			WeekdaySlots1.DataBind();
			WeekdaySlots2.DataSource=ds.Tables[0].DefaultView;
			WeekdaySlots2.DataBind();
			WeekdaySlots3.DataSource=ds.Tables[0].DefaultView;
			WeekdaySlots3.DataBind();
			WeekdaySlots4.DataSource=ds.Tables[0].DefaultView;
			WeekdaySlots4.DataBind();
			WeekdaySlots5.DataSource=ds.Tables[0].DefaultView;
			WeekdaySlots5.DataBind();
			WeekdaySlots6.DataSource=ds.Tables[0].DefaultView;
			WeekdaySlots6.DataBind();
			WeekdaySlots7.DataSource=ds.Tables[0].DefaultView;
			WeekdaySlots7.DataBind();

		 
		}
		 
		private void BindData()
		{
			string strSql="select a.* from py_rkjs_pkct a "
				+" where jsbh='"+TeacherCodeBox.Text.Replace("'","''")+"'";
			DataSet ds =SqlData.ExecuteDataset (DbConfig.GetSetting(),CommandType.Text,strSql);
			// This loop only sets Selected to true, so it relies on freshly bound, unticked lists.
			// Example: a row with jcid 3 and weekno 2 ticks the item whose Value is "3" in
			// WeekdaySlots2 and in no other list. The work grows with items times rows.
			for(int i=0;i<WeekdaySlots1.Items.Count;i++)
			{
				foreach (DataRow dr in ds.Tables[0].Rows)
				{
					if(WeekdaySlots1.Items[i].Value==dr["jcid"].ToString() && dr["weekno"].ToString()=="1")
						WeekdaySlots1.Items[i].Selected=true;
					if(WeekdaySlots2.Items[i].Value==dr["jcid"].ToString() && dr["weekno"].ToString()=="2")
						WeekdaySlots2.Items[i].Selected=true;
					if(WeekdaySlots3.Items[i].Value==dr["jcid"].ToString() && dr["weekno"].ToString()=="3")
						WeekdaySlots3.Items[i].Selected=true;
					if(WeekdaySlots4.Items[i].Value==dr["jcid"].ToString() && dr["weekno"].ToString()=="4")
						WeekdaySlots4.Items[i].Selected=true;
					if(WeekdaySlots5.Items[i].Value==dr["jcid"].ToString() && dr["weekno"].ToString()=="5")
						WeekdaySlots5.Items[i].Selected=true;
					if(WeekdaySlots6.Items[i].Value==dr["jcid"].ToString() && dr["weekno"].ToString()=="6")
						WeekdaySlots6.Items[i].Selected=true;
					if(WeekdaySlots7.Items[i].Value==dr["jcid"].ToString() && dr["weekno"].ToString()=="7")
						WeekdaySlots7.Items[i].Selected=true;


				}
			}
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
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
			this.Button1.Click += new EventHandler(this.Button1_Click);
			this.Button3.Click += new EventHandler(this.Button3_Click);
			this.cmdRefresh.Click+=new EventHandler(this.cmdRefresh_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		/// <summary>
		/// BindData never clears a tick, so boxes ticked on the page but not stored stay ticked
		/// after this rebind.
		/// </summary>
		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}
		/// <summary>
		/// Ticks change only the page; nothing is stored until cmdRefresh_Click.
		/// </summary>
		private void Button1_Click(object sender, System.EventArgs e)
		{
			for (int i=0;i<WeekdaySlots1.Items.Count;i++)
			{
				WeekdaySlots1.Items[i].Selected=true;
				WeekdaySlots2.Items[i].Selected=true;
				WeekdaySlots3.Items[i].Selected=true;
				WeekdaySlots4.Items[i].Selected=true;
				WeekdaySlots5.Items[i].Selected=true;
				WeekdaySlots6.Items[i].Selected=true;
				WeekdaySlots7.Items[i].Selected=true;

			}
		}

		private void Button3_Click(object sender, System.EventArgs e)
		{
			for (int i=0;i<WeekdaySlots1.Items.Count;i++)
			{
				WeekdaySlots1.Items[i].Selected=false;
				WeekdaySlots2.Items[i].Selected=false;
				WeekdaySlots3.Items[i].Selected=false;
				WeekdaySlots4.Items[i].Selected=false;
				WeekdaySlots5.Items[i].Selected=false;
				WeekdaySlots6.Items[i].Selected=false;
				WeekdaySlots7.Items[i].Selected=false;

			}
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// All rows for the teacher are deleted first, and each insert runs as its own command,
			// so an exception partway leaves only the rows written so far and skips the redirect.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text," delete py_rkjs_pkct where jsbh='"+TeacherCodeBox.Text.Replace("'","''")+"'");
			for(int i=0;i<WeekdaySlots1.Items.Count;i++)
			{
				// RadioButtonList1 decides what is stored: with "1" each ticked period is
				// inserted, and with any other value, empty included, each unticked period is.
				// Example: in mode "1", a ticked item with Value 4 in WeekdaySlots1 gives a row
				// with jcid 4 and weekno 1; in any other mode, that row comes from the box being
				// unticked.
				if((WeekdaySlots1.Items[i].Selected && RadioButtonList1.SelectedValue=="1")||(!WeekdaySlots1.Items[i].Selected && RadioButtonList1.SelectedValue!="1"))
				{
					string strs="";
					// Value goes in unquoted, so it must be numeric text. Text is stored as jcmc,
					// and the list's day number is stored as weekno.
					strs+=" insert into py_rkjs_pkct(jsbh,jcid,jcmc,weekno) values('"+TeacherCodeBox.Text.Replace("'","''")+"',"+WeekdaySlots1.Items[i].Value+",'"+WeekdaySlots1.Items[i].Text+"',1)";
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strs);
				}
                    
				// Same test as above for weekno 2; the blocks for 3 to 7 differ only in list and
				// day number.
				if((WeekdaySlots2.Items[i].Selected && RadioButtonList1.SelectedValue=="1")||(!WeekdaySlots2.Items[i].Selected && RadioButtonList1.SelectedValue!="1"))
				{
					string strs="";
					strs+=" insert into py_rkjs_pkct(jsbh,jcid,jcmc,weekno) values('"+TeacherCodeBox.Text.Replace("'","''")+"',"+WeekdaySlots2.Items[i].Value+",'"+WeekdaySlots2.Items[i].Text+"',2)";
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strs);
				}
                    
				if((WeekdaySlots3.Items[i].Selected && RadioButtonList1.SelectedValue=="1")||(!WeekdaySlots3.Items[i].Selected && RadioButtonList1.SelectedValue!="1"))
				{
					string strs="";
					strs+=" insert into py_rkjs_pkct(jsbh,jcid,jcmc,weekno) values('"+TeacherCodeBox.Text.Replace("'","''")+"',"+WeekdaySlots3.Items[i].Value+",'"+WeekdaySlots3.Items[i].Text+"',3)";
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strs);
				}
                    
				if((WeekdaySlots4.Items[i].Selected && RadioButtonList1.SelectedValue=="1")||(!WeekdaySlots4.Items[i].Selected && RadioButtonList1.SelectedValue!="1"))
				{
					string strs="";
					strs+=" insert into py_rkjs_pkct(jsbh,jcid,jcmc,weekno) values('"+TeacherCodeBox.Text.Replace("'","''")+"',"+WeekdaySlots4.Items[i].Value+",'"+WeekdaySlots4.Items[i].Text+"',4)";
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strs);
				}
                    
				if((WeekdaySlots5.Items[i].Selected && RadioButtonList1.SelectedValue=="1")||(!WeekdaySlots5.Items[i].Selected && RadioButtonList1.SelectedValue!="1"))
				{
					string strs="";
					strs+=" insert into py_rkjs_pkct(jsbh,jcid,jcmc,weekno) values('"+TeacherCodeBox.Text.Replace("'","''")+"',"+WeekdaySlots5.Items[i].Value+",'"+WeekdaySlots5.Items[i].Text+"',5)";
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strs);
				}
                    
				if((WeekdaySlots6.Items[i].Selected && RadioButtonList1.SelectedValue=="1")||(!WeekdaySlots6.Items[i].Selected && RadioButtonList1.SelectedValue!="1"))
				{
					string strs="";
					strs+=" insert into py_rkjs_pkct(jsbh,jcid,jcmc,weekno) values('"+TeacherCodeBox.Text.Replace("'","''")+"',"+WeekdaySlots6.Items[i].Value+",'"+WeekdaySlots6.Items[i].Text+"',6)";
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strs);
				}
                    
				if((WeekdaySlots7.Items[i].Selected && RadioButtonList1.SelectedValue=="1")||(!WeekdaySlots7.Items[i].Selected && RadioButtonList1.SelectedValue!="1"))
				{
					string strs="";
					strs+=" insert into py_rkjs_pkct(jsbh,jcid,jcmc,weekno) values('"+TeacherCodeBox.Text.Replace("'","''")+"',"+WeekdaySlots7.Items[i].Value+",'"+WeekdaySlots7.Items[i].Text+"',7)";
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strs);
				}
                    
			}
			

			// Response.Redirect ends this request and sends the browser to the list that counts
			// each teacher's stored period rows.
			Response.Redirect("TeacherTimetablePage2.aspx");
		}




	}
}
