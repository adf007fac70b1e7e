/*
 * Fills and saves the xysh numbers in jy_jyxxb for the students listed for a year and category.
 * The list query matches the one in GraduateListPage2 but has no student search. Its page index
 * and sort are kept in the session keys "xyshbppage" and "xyshsort". One image button fills the
 * row text boxes with consecutive numbers built from the year and the syspara code. The save
 * button writes every row on the page in one batch, and the grid's update command saves a single
 * row after checking that the number is non-empty and not used by another student.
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

namespace Gmis.Graduation2
{
	public class AgreementNumberPage : PageBase
	{
    protected System.Web.UI.WebControls.Label lblNum;
    protected System.Web.UI.WebControls.HyperLink lnkExit;
    protected System.Web.UI.WebControls.DataGrid dgData;
    protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
    protected System.Web.UI.WebControls.LinkButton cmdAdd;
    protected System.Web.UI.WebControls.DropDownList YearDropDown;
    protected System.Web.UI.HtmlControls.HtmlInputImage Image1;
    protected System.Web.UI.WebControls.RadioButton DoctorRadio;
    protected System.Web.UI.WebControls.RadioButton MasterRadio;
    protected Wuqi.Webdiyer.AspNetPager pager;
    protected SearchStudentCategory DegreeSearchPanel;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}

    //绑定年度下拉菜单
    private void BindDrop()
    {
      YearDropDown.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),
        CommandType.Text, "select distinct nd from jy_jyxxb order by nd desc");
      YearDropDown.DataTextField = "nd";
      YearDropDown.DataValueField = "nd";
      YearDropDown.DataBind();
    }

		/// <summary>
		/// 绑定数据
		/// </summary>
		private void BindData()
		{
			DataSet ds = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, BuildSQL());
			DataTable dt=ds.Tables[0];
      lblNum.Text = "(共有"+dt.Rows.Count.ToString()+"人)";
      // Here the session keeps the grid's zero-based index directly and defaults to the first
      // page.
      dgData.CurrentPageIndex = Int32.Parse(ts.IsNull(Session["xyshbppage"], "0").ToString());
			dt.DefaultView.Sort = ts.IsNull(Session["xyshsort"],"").ToString();
			dgData.DataSource = dt.DefaultView;
			try 
			{
				dgData.DataBind();
			}
			catch
			{
				// When the stored index lies past the last page, the grid falls back to its last
				// page and binds again.
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}
		}

		/// <summary>
		/// 获取查询SQL语句
		/// </summary>
		/// <returns>Sql的查询语句</returns>
		public string BuildSQL()
		{
      string sqlstr = "select a.xh,a.xm,a.xb,a.nj,mz=(select mz from dm_mz where mzm=a.mzm),";
      sqlstr += "left(convert(varchar(10),a.rxrq,120),4) as rxnf,zy=(select mc from py_zy where zydm=a.zydm)";
      sqlstr += ",b.xysh from xj a,jy_jyxxb b where a.xh=b.xh";
			if(YearDropDown.SelectedValue!="")
				sqlstr=sqlstr+" and b.nd='"+YearDropDown.SelectedValue.Replace("'","''")+"'";
      if (MasterRadio.Checked)
        sqlstr += " and a.xsfl='10'";
      else
        sqlstr += " and a.xsfl='11'";
      sqlstr += " order by a.pylbm,a.zydm,a.zkzh asc";
      return sqlstr;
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
      this.MasterRadio.CheckedChanged += new System.EventHandler(this.rdoxsfl_CheckedChanged);
      this.DoctorRadio.CheckedChanged += new System.EventHandler(this.rdoxsfl1_CheckedChanged);
      this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
      this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
      this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
      this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
      this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
      this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
      this.Image1.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image1_ServerClick);
      this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
      this.Load += new System.EventHandler(this.Page_Load);

    }
		#endregion

    private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex >=0) 
			{   
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");	
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The index is stored zero-based, as BindData reads it.
			Session["xyshbppage"] = e.NewPageIndex;
			BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// A second click on the same column adds " desc"; a third click returns to ascending.
			if(ts.IsNull(Session["xyshsort"],"").ToString()==e.SortExpression)
				Session["xyshsort"]=e.SortExpression+" desc";
			else
				Session["xyshsort"]=e.SortExpression;
			BindData();
		}
    private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
    {
      string xyshh = "";
      string xxdm="";
      // ExecuteScalar returns the first column of the first syspara row.
      xxdm=SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text, "select xxdm from syspara").ToString();
      // The leading 1 keeps the following zero through the Int64 round trip, and Substring(1,13)
      // drops it later. For year "2024" and code "12345" the base is "10241234500000". The year
      // value needs at least four characters.
      xyshh = "10"+YearDropDown.SelectedValue.Substring(2,2) +xxdm +"00000" ;
      // On grid index 1 with a page size of 15 the base becomes 10241234500015, so the first row
      // on that page gets 10241234500016.
      xyshh = Convert.ToString(Int64.Parse(xyshh) + (long)dgData.CurrentPageIndex * dgData.PageSize);
      foreach(DataGridItem eachitem in dgData.Items)
      {
        TextBox bz = ((TextBox)eachitem.FindControl("txtxyzsbh"));
        if (bz != null)
        {
          // Numbers follow the order of rows shown on the current grid page, continuing after the
          // rows of earlier pages; the value is only filled into the text boxes and is not saved here.
          xyshh = Convert.ToString(Int64.Parse(xyshh.ToString()) + 1);
          // Dropping the first digit leaves 13 characters, so 10241234500016 becomes
          // "0241234500016". The number must have at least 14 digits for this cut.
          bz.Text = xyshh.Substring(1,13);
        }
      }
    }
    private void Image1_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
    {
      BindData();
    }

    private void cmdAdd_Click(object sender, System.EventArgs e)
    {
      string sql = "";
      // One UPDATE per row on the current page is joined into a single batch and sent in one call.
      // Each row's trimmed text is written as it stands, so an empty box stores an empty string.
      foreach (DataGridItem eachitem in dgData.Items)
      {
        TextBox bz = ((TextBox)eachitem.FindControl("txtxyzsbh"));
        sql += " Update jy_jyxxb set xysh='" + bz.Text.Trim().Replace("'", "''") + "' where xh='" + eachitem.Cells[0].Text.Replace("'", "''") + "'";
      }
      SqlData.ExecuteNonQuery(DbConfig.GetSetting(), 
        CommandType.Text, sql);
      PageCtrl.ShowMessage(this, "保存成功");
    }

		private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
		{
      TextBox txtxyzsbh = (TextBox)e.Item.FindControl("txtxyzsbh");
      if (txtxyzsbh != null)
      {
        if (txtxyzsbh.Text.Trim() == "")
        {
          PageCtrl.ShowMessage(this, "协议书号不可为空!");
          return;
        }
        // The duplicate check skips the row's own student, so saving the same number again for
        // that student passes.
        if(int.Parse(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,
          "select count(xysh) from jy_jyxxb where xysh='"+txtxyzsbh.Text.Replace("'", "''")+"' and xh<>'"+e.Item.Cells[0].Text.Replace("'", "''")+"'").ToString())!=0)
        {
          PageCtrl.ShowMessage(this, "协议书号不可重复!");
          return;
        }
        string sql = " Update jy_jyxxb set xysh='" + txtxyzsbh.Text.Trim().Replace("'", "''") + "' where xh='" + e.Item.Cells[0].Text.Replace("'", "''") + "'";
        SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql);
        // Rebinding shows the saved xysh in the list.
        BindData();
        PageCtrl.ShowMessage(this, "分配成功!");
      }
		}

    private void rdoxsfl_CheckedChanged(object sender, System.EventArgs e)
    {
      BindData();
    }

    private void rdoxsfl1_CheckedChanged(object sender, System.EventArgs e)
    {
      BindData();
    }

    private void pager_PageChanged(object src,Wuqi.Webdiyer.PageChangedEventArgs e) 
    {
    }
}
}
