/*
 * Adds a student to jy_jyxxb for a graduation year. The lookup lists are filled once on first
 * load. Typing a student number raises TextChanged on the next postback, which checks that the
 * number exists in xj, has no jy_jyxxb row yet and has category '10' or '11'; only then does
 * BindData fill the form from the record. The save button repeats the same three checks in the
 * same order, normalises the year, copies the student's xj data into a new jy_jyxxb row and
 * refreshes the form. Only the student number, the year and the training mode entered here reach
 * the insert.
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
	public class pqzssc_add : PageBase
	{
    protected System.Web.UI.WebControls.LinkButton cmdAdd;
    protected System.Web.UI.WebControls.HyperLink lnkExit;
    protected System.Web.UI.WebControls.TextBox StudentIdBox;
    protected System.Web.UI.WebControls.TextBox StudentNameBox;
    protected System.Web.UI.WebControls.DropDownList TrainingModeDropDown;
    protected System.Web.UI.WebControls.DropDownList RegionDropDown;
    protected System.Web.UI.WebControls.TextBox StudyLengthBox;
    protected System.Web.UI.WebControls.DropDownList SchoolDropDown;
    protected System.Web.UI.WebControls.DropDownList MajorDropDown;
    protected System.Web.UI.WebControls.DropDownList PoliticalStatusDropDown;
    protected System.Web.UI.WebControls.TextBox GraduationYearBox;
    protected System.Web.UI.WebControls.Label DegreeLevelLabel;
    protected System.Web.UI.WebControls.DropDownList EthnicityDropDown;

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
      // School and major are filled but disabled. They only show the values BindData takes from
      // the student's record, and the insert does not read them.
      SchoolDropDown.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, 
        "select * from py_xs order by xsbh").Tables[0].DefaultView;
      SchoolDropDown.DataTextField="xsmc";
      SchoolDropDown.DataValueField="xsbh";
      SchoolDropDown.DataBind();
      // Each list gets a first item with an empty value, which is selected by default.
      SchoolDropDown.Items.Insert(0,new ListItem("--请选择--",""));
      SchoolDropDown.Enabled = false;
      MajorDropDown.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, 
        "select zydm,mc from py_zy order by zydm").Tables[0].DefaultView;
      MajorDropDown.DataTextField="mc";
      MajorDropDown.DataValueField="zydm";
      MajorDropDown.DataBind();
      MajorDropDown.Items.Insert(0,new ListItem("--请选择--",""));
      MajorDropDown.Enabled = false;
      TrainingModeDropDown.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, 
        "select jylsfsm,jylsfs from dm_jylsfs order by jylsfsm").Tables[0].DefaultView;
      TrainingModeDropDown.DataTextField="jylsfs";
      TrainingModeDropDown.DataValueField="jylsfsm";
      TrainingModeDropDown.DataBind();
      TrainingModeDropDown.Items.Insert(0,new ListItem("--请选择--",""));
      EthnicityDropDown.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, 
        "select mz,mzm from dm_mz").Tables[0].DefaultView;
      EthnicityDropDown.DataTextField="mz";
      EthnicityDropDown.DataValueField="mzm";
      EthnicityDropDown.DataBind();
      EthnicityDropDown.Items.Insert(0,new ListItem("--请选择--",""));
      PoliticalStatusDropDown.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, 
        "select zzmm,zzmmm from dm_zzmm").Tables[0].DefaultView;
      PoliticalStatusDropDown.DataTextField="zzmm";
      PoliticalStatusDropDown.DataValueField="zzmmm";
      PoliticalStatusDropDown.DataBind();
      PoliticalStatusDropDown.Items.Insert(0,new ListItem("--请选择--",""));
      RegionDropDown.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, 
        "select * from dm_xzqh order by xzqh").Tables[0].DefaultView;
      RegionDropDown.DataTextField="dqmc";
      RegionDropDown.DataValueField="xzqh";
      RegionDropDown.DataBind();
      RegionDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}

    private void BindData()
    {
      // The *= operator is SQL Server's old left outer join, so the xj row comes back even when
      // the student has no jy_jyxxb row yet. In that case bysj is null and the year box gets an
      // empty string.
      DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
            "select a.xh,a.xm,a.mzm,a.yxsh,a.zydm,a.zzmmm,a.whcdm,a.xz,a.xsfl,b.rxnf,b.bysj from xj a,jy_jyxxb b where a.xh*=b.xh and a.xh='"
            + StudentIdBox.Text.Trim().Replace("'", "''") + "'").Tables[0];
      // An unknown number leaves the form as it was; if there are several rows, only the first is
      // used.
      if (dt.Rows.Count > 0)
      {
        PageCtrl.SetDrpValue(EthnicityDropDown, dt.Rows[0]["mzm"].ToString());
        PageCtrl.SetDrpValue(SchoolDropDown, dt.Rows[0]["yxsh"].ToString());
        PageCtrl.SetDrpValue(MajorDropDown, dt.Rows[0]["zydm"].ToString());
        PageCtrl.SetDrpValue(PoliticalStatusDropDown, dt.Rows[0]["zzmmm"].ToString());
        StudentNameBox.Text = dt.Rows[0]["xm"].ToString();
        StudyLengthBox.Text = dt.Rows[0]["xz"].ToString();
        // Category '10' shows 硕士 and '11' shows 博士; any other value leaves the label's previous
        // text.
        if (dt.Rows[0]["xsfl"].ToString() == "10")
          DegreeLevelLabel.Text = "硕士";
        if (dt.Rows[0]["xsfl"].ToString() == "11")
          DegreeLevelLabel.Text = "博士";
        GraduationYearBox.Text = dt.Rows[0]["bysj"].ToString();
      }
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
      this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
      this.StudentIdBox.TextChanged += new System.EventHandler(this.txtxh_TextChanged);
      this.Load += new System.EventHandler(this.Page_Load);

    }
		#endregion

    private void txtxh_TextChanged(object sender, System.EventArgs e)
    {
      if (StudentIdBox.Text.Trim() == "")
        return;
      // The checks run in order: the number must exist in xj, must have no jy_jyxxb row in any
      // year, and must carry category '10' or '11'.
      int count = int.Parse(SqlData.ExecuteScalar(DbConfig.GetSetting(),
        CommandType.Text, "select count(xh) from xj where xh='" + StudentIdBox.Text.Trim().Replace("'", "''") + "'").ToString());
      // The final else pairs with this outer if, because the inner if already has its own else; it
      // handles a number not found in xj.
      if (count != 0)
        if (SqlData.ExecuteScalar(DbConfig.GetSetting(),
      CommandType.Text, "select count(*) from jy_jyxxb where xh='" + StudentIdBox.Text.Trim().Replace("'", "''") + "'").ToString() != "0")
          PageCtrl.ShowMessage(this, "该学生拟毕业名单已确定!");
        else
        {
          string xsfl = SqlData.ExecuteScalar(DbConfig.GetSetting(),
      CommandType.Text, "select xsfl from xj where xh='" + StudentIdBox.Text.Trim().Replace("'", "''") + "'").ToString();
          
          // Only categories '10' and '11' fill the form; any other category gets a message.
          if (xsfl == "10" || xsfl == "11")
            BindData();
          else
            PageCtrl.ShowMessage(this, "请输入学历生的学号!");
        }
      else
        PageCtrl.ShowMessage(this, "请输入正确的学号！");
    }

    private void cmdAdd_Click(object sender, System.EventArgs e)
    {
      if (StudentIdBox.Text.Trim() == "")
      {
        PageCtrl.ShowMessage(this, "请输入学号!");
        return;
      }
      // The suffix turns a bare year into a date: "2024" becomes "2024-01-01", parses, and is cut
      // back to "2024". Text such as "abc" fails the parse, clears the box and stops the save.
      GraduationYearBox.Text = GraduationYearBox.Text.Trim()+"-01-01";
      try
      {
        GraduationYearBox.Text = DateTime.Parse(GraduationYearBox.Text).ToString("yyyy");
      }
      catch
      {
        GraduationYearBox.Text = "";
        PageCtrl.ShowMessage(this,"请输入正确的毕业时间！");
        return;
      }
      // The three checks from TextChanged run again, because the button can be pressed without
      // that handler having accepted the number.
      int count = int.Parse(SqlData.ExecuteScalar(DbConfig.GetSetting(),
        CommandType.Text, "select count(xh) from xj where xh='" + StudentIdBox.Text.Trim().Replace("'", "''") + "'").ToString());
      if (count == 0)
        PageCtrl.ShowMessage(this, "请输入正确的学号!");
      else
        if (SqlData.ExecuteScalar(DbConfig.GetSetting(),
      CommandType.Text, "select count(*) from jy_jyxxb where xh='" + StudentIdBox.Text.Trim().Replace("'", "''") + "'").ToString() != "0")
          PageCtrl.ShowMessage(this, "该学生拟毕业名单已确定!");
        else
        {
          string xsfl=SqlData.ExecuteScalar(DbConfig.GetSetting(),
      CommandType.Text, "select xsfl from xj where xh='" + StudentIdBox.Text.Trim().Replace("'", "''") + "'").ToString();
          
          if (xsfl=="10" || xsfl=="11")
          {
            // The row is built by INSERT … SELECT from xj. nd and bysj take the four-digit year,
            // xysh and both wpdxdw columns are null, and pyfsm takes the chosen training mode. xlm
            // is fixed from the category by the CASE, syszdm copies xj.xzqh, and rxnf is the year
            // of the entry date.
            string sql = " Insert Into jy_jyxxb (nd,xh,xm,xysh,pyfsm,xlm,syszdm,xz,rxnf,bysj,wpdxdw,wpdxdwszdm)";
            sql += " Select '" + GraduationYearBox.Text + "',xh,xm,null,'" + TrainingModeDropDown.SelectedValue.Replace("'", "''") + "',case when xsfl='10' then '11' else '01' end whcdm,";
            sql+="xzqh,xz,left(convert(varchar(10),rxrq,120),4),'"+GraduationYearBox.Text+"',null,null";
            // The NOT IN clause makes the insert add nothing if the student already has a row for
            // that year, so a repeated save within one year cannot create a second row.
            sql+=" from xj where xh='"+StudentIdBox.Text.Trim().Replace("'", "''")+"' and xh not in(select xh from jy_jyxxb where nd='"+GraduationYearBox.Text.Trim()+"')";
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(),
              CommandType.Text, sql);
            PageCtrl.ShowMessage(this, "保存成功！");
            // Rebinding reloads the form from the database, so the year box shows the saved bysj.
            BindData();
          }
          else
            PageCtrl.ShowMessage(this, "请输入学历生的学号!");
        }
    }
}
}
