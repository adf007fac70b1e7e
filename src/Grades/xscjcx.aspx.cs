/*
 * Lets a student see their grade history by entering a student number and password. The result
 * area stays hidden until the password returned by Student2.GetDetails matches. The query then
 * reads py_hiscj, turns codes into labels and binds the grid with paging and sort values kept in
 * session.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using LogicLayer;
namespace Gmis.Grades
{
	/// <summary>
	///WEB：学生成绩查询
	/// </summary>
	public class xscjcx : Nsoft.Common.PageBase
	{
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.HtmlControls.HtmlGenericControl span1;
		protected System.Web.UI.WebControls.TextBox txtxh;
		protected System.Web.UI.WebControls.TextBox txtpasswd;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The result area is hidden on every request and shown only after a successful check
			// in Image2_ServerClick.
			span1.Visible=false;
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
			this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (txtxh.Text.Trim().Equals(""))
				PageCtrl.ShowMessage(this,"请输入学号！");
			else
			{
				Student2 x=new Student2();
				xjDetails d=x.GetDetails(txtxh.Text);
				// On a mismatch the password box is cleared and the method returns before any
				// grade query runs.
				if (d.passwd==this.txtpasswd.Text)
					span1.Visible=true;
				else
				{
					span1.Visible=false;
					txtpasswd.Text="";
					PageCtrl.ShowMessage(this,"学号或密码不正确，请重新输入！");
					return;
				}
		
				string sql="";
				// For courses with sj='1', grades 90/80/70/60/50/0 map to 优/良/中/及格/不及格/未录入, and
				// other values give null; other courses show the grade rounded to an integer.
				sql=sql+"select b.kcmc,a.kcxf,a.xxxq,a.qmcj,a.pscj,cj=(case when b.sj='1' then case cj when 90 then '优' when 80 then '良' ";
				sql=sql+"when 70 then '中' when 60 then '及格' when 50 then '不及格' when 0 then '未录入' end else convert(varchar(20),convert(int,round(cj,0)))  end ),case when ";
				// khxs is '考试' when the first matching py_pyjh row has xklx '1', otherwise '考查';
				// kslx codes '1' to '7' map to status labels, and any other code gives null.
				sql=sql+"(select top 1 xklx from py_pyjh where xh+kcbh=a.xh+a.kcbh)='1' then '考试'else '考查' end khxs,case kslx when '1' then '正常'when '2' then '旷考'when '3' then '免考' ";
				// The filter uses the student number from the looked-up record d, not the text
				// typed in the box.
				sql=sql+"when '4' then '作弊'when '5' then '重修' when '6' then '缓考' when '7' then '补考' end cjsx  from py_hiscj a left join py_kc b on a.kcbh=b.kcbh where xh='"+d.xh+"'";
				sql +=" order by a.kcbh ";
				DataView dv=SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,sql).Tables[0].DefaultView;
				// Page index, sort and page size come from session and sPageSize; an out-of-range
				// page index makes DataBind throw, and the catch rebinds on the last page.
				dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["page"],"0").ToString());
				dv.Sort=ts.IsNull(this.Session["cjlrbjsort"],"").ToString();
				dgData.PageSize=int.Parse(sPageSize);
				dgData.DataSource=dv;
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
		}
	}
}
