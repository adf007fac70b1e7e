/*
 * Provides a form that enters one student into yytk_bxcj for a selected kqbh. BindDrop fills the
 * code lists on the first request only. On every request where the student number box is not
 * empty, Page_Load looks the student up in xj, rebuilds dlistJwdm and fills the form from the
 * stored record. Because Load runs before click handlers, Button1_Click reads values that
 * Page_Load has just reset. btnDel removes the sign-up for the exam whose sign-up window includes
 * the current date, and Button2 closes the window.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Web.UI.WebControls;

using Nsoft.Common;
using GmisData;

namespace Gmis.Scheduling
{
	/// <summary>
	/// EnglishExamSignUpPage 的摘要说明。
	/// </summary>
	public class EnglishExamSignUpPage : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.TextBox StudentNoBox;
		protected System.Web.UI.WebControls.Label bmResult;
		protected System.Web.UI.WebControls.TextBox StudentNameBox;
		protected System.Web.UI.WebControls.Image photourl;
		protected System.Web.UI.WebControls.DropDownList dlistJwdm;
		protected System.Web.UI.WebControls.DropDownList dlistrxfs;
		protected System.Web.UI.WebControls.DropDownList ExamLevelList;
		protected System.Web.UI.WebControls.TextBox IdNumberBox;
		protected System.Web.UI.WebControls.DropDownList CampusList;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Button btnDel;
		protected System.Web.UI.WebControls.DropDownList ExamList;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Button Button2;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack) BindDrop();
			// This also runs on button postbacks. It overwrites the name and ID boxes and the list
			// selections with the stored values before any click handler reads them.
			if(StudentNoBox.Text!="")
			{
				if(int.Parse(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select count(*) from xj where xh=@xh",new SqlParameter("@xh",StudentNoBox.Text.Trim())).ToString())>0)
				{
					LogicLayer.xjDetails xjd=new LogicLayer.Student2().GetDetails(StudentNoBox.Text);
					// Chooses the list source from the first character of xsfl. The values 1, 3
					// and 4 load from py_zy with xslb '0', and 2 loads from xk_sbxwzy with xslb
					// '1'. Any other value leaves the list as it is.
					if(xjd.xsfl.Substring(0,1)=="1" || xjd.xsfl.Substring(0,1)=="3" || xjd.xsfl.Substring(0,1)=="4")
					{
						dlistJwdm.Items.Clear();
						dlistJwdm.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select zydm,mc zymc from py_zy where zydm in(select zydm from py_xs_zy where xslb='0')").Tables[0].DefaultView;
						dlistJwdm.DataTextField = "zymc";
						dlistJwdm.DataValueField = "zydm";
						dlistJwdm.DataBind();
						dlistJwdm.Items.Insert(0,new ListItem("--请选择--",""));
					}
					else if(xjd.xsfl.Substring(0,1)=="2")
					{
						dlistJwdm.Items.Clear();
						dlistJwdm.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select xwzydm zydm,xwzymc zymc from xk_sbxwzy where xwzydm in (select zydm from py_xs_zy where xslb='1')").Tables[0].DefaultView;
						dlistJwdm.DataTextField = "zymc";
						dlistJwdm.DataValueField = "zydm";
						dlistJwdm.DataBind();
						dlistJwdm.Items.Insert(0,new ListItem("--请选择--",""));
					}
					// Preselects the student's stored values in the lists. dlistrxfs takes kslym
					// and ExamLevelList takes rxfsm.
					PageCtrl.SetDrpValue(dlistJwdm,xjd.zydm);
					PageCtrl.SetDrpValue(dlistrxfs,xjd.kslym);
					PageCtrl.SetDrpValue(ExamLevelList,xjd.rxfsm);
					StudentNoBox.Text=xjd.xh;
					StudentNameBox.Text=xjd.xm;
					IdNumberBox.Text=xjd.sfzh;
				}
				else
				{
					PageCtrl.ShowMessage(this,"此学号不存在！");
				}
			}
		}
		/// <summary>
		/// 学员信息项目构造
		/// </summary>
		private void BindDrop()
		{
			#region 入学方式代码
			// Each list gets a leading placeholder with an empty value, and the later checks test
			// for that empty value.
			dlistrxfs.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_xsly").Tables[0].DefaultView;
			dlistrxfs.DataTextField="xsly";
			dlistrxfs.DataValueField="xslym";
			dlistrxfs.DataBind();
			dlistrxfs.Items.Insert(0,new ListItem("--请选择--",""));
			#endregion

			#region 入学考试类别代码
			ExamLevelList.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_rxfs").Tables[0].DefaultView;
			ExamLevelList.DataTextField="rxfs";
			ExamLevelList.DataValueField="rxfsm";
			ExamLevelList.DataBind();
			ExamLevelList.Items.Insert(0,new ListItem("--请选择--",""));
			#endregion

			#region
			CampusList.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_xq").Tables[0].DefaultView;
			CampusList.DataTextField="dmmc";
			CampusList.DataValueField="dm";
			CampusList.DataBind();
			CampusList.Items.Insert(0,new ListItem("--请选择--",""));
			#endregion

			#region 考区
			// ExamList has no placeholder item, so its first row is selected unless the user
			// changes it.
			ExamList.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from yytk_kq").Tables[0].DefaultView;
			ExamList.DataTextField = "kqmc";
			ExamList.DataValueField = "kqbh";
			ExamList.DataBind();

			#endregion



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
			this.StudentNoBox.TextChanged += new EventHandler(txtxh_TextChanged);
			this.Button1.Click += new EventHandler(this.Button1_Click);
			this.btnDel.Click += new EventHandler(this.btnDel_Click);
			this.Button2.Click+=new EventHandler(Button2_Click);
			this.Load += new EventHandler(Page_Load);
		}
		#endregion

		private void Button1_Click(object sender, System.EventArgs e)
		{
			// Checks run in this order: campus chosen, student number present, and then no
			// existing row for this student and kqbh.
			if(CampusList.SelectedValue=="")
			{
				PageCtrl.ShowMessage(this,"请选择校区");return;
			}
			else
			{
				if(StudentNoBox.Text!="")
				{
					if(int.Parse(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select count(*) from yytk_bxcj where xh=@xh and kqbh=@kqbh",
						new SqlParameter("@xh",StudentNoBox.Text.Trim()),
						new SqlParameter("@kqbh",ExamList.SelectedValue)).ToString())>0)
					{
						PageCtrl.ShowMessage(this,"此学生已报过名！");return;
					}
				}
				else
				{
					PageCtrl.ShowMessage(this,"学号不能为空！");return;
				}
                
				string kq=ExamList.SelectedValue;
				// Sends a delete and an insert in one command, so the insert replaces any earlier
				// row for the same student and kqbh.
				string sql="delete yytk_bxcj where xh=@xh and kqbh=@kqbh ";
				// The insert gives no column list. Its 19 values follow the column order of
				// yytk_bxcj: kqbh, null, xh, name, ID number, zydm, rxkl, '1', nine nulls, ksdd
				// and null. Adding or reordering table columns changes where each value goes.
				sql+=" Insert into yytk_bxcj select @kqbh,null,@xh,@xm,sfzh=@sfzh,";
				sql+="@zydm,@rxkl,'1',null,null,null,null,null,null,null,null,null,@ksdd,null";

				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sql,
					new SqlParameter("@xh",StudentNoBox.Text),
					new SqlParameter("@kqbh",kq),
					new SqlParameter("@xm",StudentNameBox.Text),
					new SqlParameter("@sfzh",IdNumberBox.Text),
					new SqlParameter("@zydm",dlistJwdm.SelectedValue),
					new SqlParameter("@rxkl",ExamLevelList.SelectedValue),
					new SqlParameter("@ksdd",CampusList.SelectedValue));
				// Shows the success message and writes a script that closes the window.
				PageCtrl.ShowMessage(this,"报名成功！");
				Response.Write("<script>window.close();</script>");
			}
		}

		/// <summary>
		/// 删除已报名的学生
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnDel_Click(object sender, System.EventArgs e)
		{
			// The exam is not taken from ExamList. It is the top kqbh in yytk_kq whose ksbkrq to
			// jsbkrq window contains the current server date.
			string strsql = "delete from yytk_bxcj where xh=@xh and kqbh=(select top 1 kqbh from yytk_kq where getdate()>=ksbkrq and getdate()<=jsbkrq)";
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strsql,new SqlParameter("@xh",StudentNoBox.Text));
			bmResult.Text = "未报名!";
			// After cancelling, the sign-up button is enabled again and the cancel button is
			// disabled.
			Button1.Enabled = true;
			btnDel.Enabled = false;
			PageCtrl.ShowMessage(this,"取消成功！");
		}

		private void Button2_Click(object sender, System.EventArgs e)
		{
			Response.Write("<script>window.close();</script>");
		}


		/// <summary>
		/// Does nothing, because the student lookup is done in Page_Load.
		/// </summary>
		private void txtxh_TextChanged(object sender, System.EventArgs e)
		{
          
		}
	}
}
