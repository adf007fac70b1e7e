/*
 * Lets a user filter students whose xsfl starts with '2' by college, major, grade and category,
 * tick rows in the grid and assign them all to one class. First load only fills the dropdowns. The
 * grid is bound by BindGrid when Image2 is clicked, and again after paging and after an
 * assignment. Image1 collects the ticked student numbers through GetChkID and updates bjbh for
 * each one. The class list depends on DrpClassGrade and is reloaded by BindBj when that selection
 * changes.
 */
namespace Gmis.StudentRecords
{
	#region	引用
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Text;
	using GmisData;
	using Nsoft.Common;
	#endregion 

	public class ClassAssignPage : Nsoft.Common.PageBase
	{
		#region	Controls定义区
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.TextBox TxtAssignNo;
		protected System.Web.UI.WebControls.DropDownList DrpDegreeType;
		protected System.Web.UI.WebControls.DropDownList DrpGrade;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.DropDownList DrpClass;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image1;
		protected System.Web.UI.WebControls.DropDownList DrpClassGrade;
		protected SearchYxZy1 SearchYxZy1;
		#endregion 

		#region  页面生命周期事件处理

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack) 
			{
				BindDrop();
			}
		}

		#endregion
		#region  操作方法
		/// <summary>
		/// Filter grades come from xj rows with xsfl '20' and class grades from xj_zyxwbjxx. BindBj
		/// then loads the classes for whatever class grade is selected once binding is done.
		/// </summary>
		private void BindDrop()		//绑定查询下拉框
		{
			//学院专业下拉列表绑定
			this.SearchYxZy1.BindDrop(false);
			DrpGrade.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct nj from xj where xsfl='20' order by nj desc");
			DrpGrade.DataTextField = "nj";
			DrpGrade.DataValueField = "nj";
			DrpGrade.DataBind();
			DrpClassGrade.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct nj from xj_zyxwbjxx order by nj desc");
			DrpClassGrade.DataTextField = "nj";
			DrpClassGrade.DataValueField = "nj";
			DrpClassGrade.DataBind();
			DrpDegreeType.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_xslb where xsfl='20'").Tables[0].DefaultView;
			DrpDegreeType.DataTextField="xslb";
			DrpDegreeType.DataValueField="xslbm";
			DrpDegreeType.DataBind();
			BindBj(DrpClassGrade.SelectedValue);
		}
		/// <summary>
		/// Loads class names as text and bjbh as values for one grade. An empty grade matches only
		/// rows whose nj is empty.
		/// </summary>
		private void BindBj(string sNj)
		{
			this.DrpClass.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select bjmc,bjbh from xj_zyxwbjxx where nj='"+sNj.Replace("'","''")+"' order by bjmc");
			this.DrpClass.DataTextField ="bjmc";
			this.DrpClass.DataValueField="bjbh";
			this.DrpClass.DataBind();

		}
		/// <summary>
		/// Each filter is added only when its value is non-empty, with single quotes doubled.
		/// Results are sorted by xh.
		/// </summary>
		private void BindGrid()
		{
			StringBuilder str=new StringBuilder();
			str=str.Append("select a.xh,'<a href=# onclick=javascript:window.open(''"+PageBase.UrlBase+"/xjgl/student_info1.aspx?studentid='+a.xh+'&Action=view'','''',''toolbar=yes,scrollbar=yes;status=yes,resizable=yes'') >'+replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm,a.nj, ");
			str.Append(" a.yxsh,a.zydm,bjmc=(select bjmc from xj_zyxwbjxx where bjbh=a.bjbh),zymc=(select zymc from v_zy where id =left(a.xsfl,1)+a.zydm) from xj a where left(a.xsfl,1)='2'");
			if(this.SearchYxZy1.yxValue!="")
				str.Append(" and a.yxsh='"+(this.SearchYxZy1.yxValue+"").Replace("'","''")+"'");
			if(this.SearchYxZy1.zyValue!="")
				str.Append(" and a.zydm='"+(this.SearchYxZy1.zyValue+"").Replace("'","''")+"'");
			if(this.DrpGrade.SelectedValue!="")
				str.Append(" and a.nj='"+this.DrpGrade.SelectedValue.Replace("'","''")+"'");
			if(this.DrpDegreeType.SelectedValue!="")
				str.Append(" and a.xslb='"+this.DrpDegreeType.SelectedValue.Replace("'","''")+"'");
			str.Append("  order by a.xh ");
			DataSet DS = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,str.ToString());
			DataTable DT= DS.Tables[0];
			lblNum.Text = "(共:"+DT.Rows.Count.ToString()+"人)";
			// Clamps the stored page to the last page. With 25 rows and PageSize 10, (25+9)/10-1 =
			// 2, so a stored 5 becomes 2. With no rows, Max keeps it at 0.
			dgData.CurrentPageIndex=Math.Min(int.Parse(ts.IsNull(Session["page"],"0").ToString()),Math.Max((DT.Rows.Count+dgData.PageSize-1)/dgData.PageSize-1,0));
			dgData.DataSource = DT.DefaultView;
			dgData.DataBind();
		}
		#endregion
		#region 自动声称代码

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
			this.DrpClassGrade.SelectedIndexChanged += new System.EventHandler(this.DrpClassGrade_SelectedIndexChanged);
			this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.Image1.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image1_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		#endregion

		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindGrid();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}
		/// <summary>
		/// Joins the second-cell text of each ticked row with commas and drops the trailing comma.
		/// It returns an empty string when nothing is ticked. Only the page currently bound is
		/// included, because Items holds only that page.
		/// </summary>
		private string GetChkID()
		{
			int i=0;
			string stemp="";
			for(i=0;i<this.dgData.Items.Count;i++)
			{
				DataGridItem chk=dgData.Items[i];
				CheckBox chkSel=(CheckBox)chk.FindControl("chkSel");
				if(chkSel.Checked)
				{
					stemp=stemp+chk.Cells[1].Text+",";
				}
			}
			if(stemp!="")
				stemp=stemp.Substring(0,stemp.Length-1);
			return stemp;
		}

		private void Image1_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string sID = "";
			sID = GetChkID();
			string []t;
			t=sID.Split(",".ToCharArray()[0]);
		
			// An empty selection writes an alert straight into the response and updates nothing.
			if (sID == "")
				Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
			else
			{
				// Runs one UPDATE per student, setting bjbh to the selected class. Each UPDATE
				// runs on its own, so a failure partway leaves the earlier rows updated.
				for(int i=0;i<t.Length;i++)
				{
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update xj set bjbh='"+this.DrpClass.SelectedValue.Replace("'","''")+"' where xh='"+t[i].Replace("'","''")+"'");
				}
				// Rebinds so the class column shows the new assignment before the message appears.
				BindGrid();
				PageCtrl.ShowMessage(this,"分配成功");
			}
			

		}

		/// <summary>
		/// Keeps DrpClass in step with the chosen class grade.
		/// </summary>
		private void DrpClassGrade_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindBj(DrpClassGrade.SelectedValue);
		}

		/// <summary>
		/// Stores the page under the key BindGrid reads, then rebinds with the current filters.
		/// </summary>
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["page"] = e.NewPageIndex;
			BindGrid();
		}
	}
}
