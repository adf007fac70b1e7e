/*
 * Lets an administrator move second-level function modules (four-character codes) from one
 * top-level group (codes of at most two characters) to another. Each side has a drop-down of
 * top-level groups and a list box of the modules whose toplevelid equals the chosen group's code.
 * Changing either drop-down rebinds the other one without that group and reloads both list boxes.
 * The two buttons rewrite toplevelid on the modules selected on one side, using the group chosen
 * on the opposite side. BindData then redraws both sides and keeps both drop-down choices. Data is
 * bound from scratch only on the first request; after that, selections survive postbacks through
 * view state.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using GmisData;

namespace Gmis.SysMsg
{
	/// <summary>
	/// 功能权限配置；
	/// 调整功能组织结构,比如顶层目录中的某个功能模块调整到另一个顶层目录中
	/// </summary>
	public class sys_menusz : System.Web.UI.Page
	{
		/// <summary>
		/// Drop-downs of top-level groups; each SelectedValue filters the list box on its own side
		/// and is the move target for the opposite side's button.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList drpleftmenu;
		protected System.Web.UI.WebControls.DropDownList drprightmenu;
		/// <summary>
		/// List boxes of four-character modules under each side's group; the button handlers read
		/// every selected item, so several can be moved at once.
		/// </summary>
		protected System.Web.UI.WebControls.ListBox ListBoxLeft;
		protected System.Web.UI.WebControls.ListBox ListboxRight;
    protected System.Web.UI.WebControls.Button BtnLeft;
    protected System.Web.UI.WebControls.Button BtnRight;
    protected System.Web.UI.WebControls.HyperLink lnkExit;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Binding only on the first request keeps postback state; rebinding here would reset
			// both drop-downs and clear the list box selection before the click handlers read it.
			if (!this.Page.IsPostBack)
			{
				DropBind();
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
      this.drpleftmenu.SelectedIndexChanged += new System.EventHandler(this.drpleftmenu_SelectedIndexChanged);
      this.drprightmenu.SelectedIndexChanged += new System.EventHandler(this.drprightmenu_SelectedIndexChanged);
      this.BtnLeft.Click += new System.EventHandler(this.BtnLeft_Click);
      this.BtnRight.Click += new System.EventHandler(this.BtnRight_Click);
      this.Load += new System.EventHandler(this.Page_Load);
    }
		#endregion

    /// <summary>
    /// 下拉框绑定函数,初始化是绑定
    /// </summary>
    private void DropBind()       
    {
      // Initial fill of both sides. Each list box is queried right after its drop-down is bound,
      // using that drop-down's SelectedValue, which at this point is its first item, so each list
      // box starts on the first group of its drop-down.
      string strSql = "";
      string strDetail="";

      strSql="select * from t_comm_module where len(modulecode)<=2 ";
      
      DataTable dtTemp = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSql).Tables[0];
      
      this.drpleftmenu.DataSource = dtTemp;
      this.drpleftmenu.DataTextField = "moduledesc";
      this.drpleftmenu.DataValueField = "modulecode";
      this.drpleftmenu.DataBind();
      
      strDetail="select * from t_comm_module where len(modulecode)=4 " +
                " and toplevelid=@toplevelid" ;
      
      DataTable dtTemp1 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strDetail, new SqlParameter("@toplevelid", drpleftmenu.SelectedValue)).Tables[0];

      ListBoxLeft.DataSource = dtTemp1;
      ListBoxLeft.DataTextField = "moduledesc";
      ListBoxLeft.DataValueField = "modulecode";
      ListBoxLeft.DataBind();

      //右边
      string strSql1 = "";
      string strDetail2 = "";
      // The right drop-down keeps only top-level codes that compare above 20 once SQL Server
      // converts them to numbers; the two drop-downs exclude each other's choice only after a
      // change or a move.
      strSql1="select * from t_comm_module where len(modulecode)<=2 and left(modulecode,4)>20";
      
      DataTable dtTemp2 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSql1).Tables[0];
      
      this.drprightmenu.DataSource=dtTemp2;
      this.drprightmenu.DataTextField="moduledesc";
      this.drprightmenu.DataValueField="modulecode";
      this.drprightmenu.DataBind();

      strDetail2="select * from t_comm_module where len(modulecode)=4 "  +
                " and toplevelid=@toplevelid" ;
      
      DataTable dtTemp3 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strDetail2, new SqlParameter("@toplevelid", drprightmenu.SelectedValue)).Tables[0];

      ListboxRight.DataSource = dtTemp3;
      ListboxRight.DataTextField = "moduledesc";
      ListboxRight.DataValueField = "modulecode";
      ListboxRight.DataBind();
    }
    
    private void BtnLeft_Click(object sender, System.EventArgs e)
    {
      int i;
      string strSql="";
      string strSelValue="" ;
      string strMenu="";
      
      // Builds a comma-separated string of the selected values; for selected 0101 and 0103 it
      // builds "0101,0103,", and the trailing comma is cut before splitting into two codes.
      for(i=0;i<ListBoxLeft.Items.Count ;i++)
      {
        if(ListBoxLeft.Items[i].Selected)
          strSelValue+=ListBoxLeft.Items[i].Value.ToString()  + "," ;
      }
      // With nothing selected, a message is shown and the handler stops without touching the
      // database.
      if(strSelValue=="")
      {
        PageCtrl.ShowMessage(this,"请选择要要重组的功能项！");
        return; 
      }
      else    
      {
      strSelValue=strSelValue.Substring(0,strSelValue.Length -1);
      string[] strArr = strSelValue.Split(',');
      
      strMenu=drprightmenu.SelectedValue;
      // One UPDATE per selected module. The subquery reads toplevelid from the row whose
      // modulecode is the group chosen in the right drop-down, and the module takes that stored
      // value.
      for(i=0;i<strArr.Length;i++)
      {
      strSql="";
      strSql = strSql + "update t_comm_module set toplevelid=" ;
      strSql = strSql + "(select toplevelid from t_comm_module where modulecode=@menucode" ;
      strSql = strSql + ")";
      strSql = strSql + " where modulecode=@modulecode";
      SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, strSql,
        new SqlParameter("@menucode", drprightmenu.SelectedValue),
        new SqlParameter("@modulecode", strArr[i].ToString().Trim()));
      }
        PageCtrl.ShowMessage(this,"重组成功！");
        // Redraws both sides so the moved modules leave the left list and appear under the target
        // group, with both drop-down choices kept.
        BindData();
      }
    }

    /// <summary>
    /// 查询组合框发生改变时,查询数据
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>

    private void drpleftmenu_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      int i;
      string strSqlDetail="";
      string strSqlDetail2="";
      string strSql="";
      // The right choice is saved before the right drop-down is rebound, because DataBind replaces
      // its items and their selection.
      string strMenu= drprightmenu.SelectedValue;
      //重新绑定右边组合框
      strSql="select * from t_comm_module where len(modulecode)<=2 and modulecode<>@modulecode";
      
      // Rebinds the right drop-down without the group just picked on the left, so one group can't
      // be both source and target.
      DataTable dtTemp = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSql, new SqlParameter("@modulecode", drpleftmenu.SelectedValue)).Tables[0];
      
      this.drprightmenu.DataSource=dtTemp;
      this.drprightmenu.DataTextField="moduledesc";
      this.drprightmenu.DataValueField="modulecode";
      this.drprightmenu.DataBind();

      //重新绑定左边列表框
      strSqlDetail="select * from t_comm_module where len(modulecode)=4" + 
                   " and toplevelid=@toplevelid";
      
      DataTable dtTemp1 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSqlDetail, new SqlParameter("@toplevelid", drpleftmenu.SelectedValue)).Tables[0];

      ListBoxLeft.DataSource = dtTemp1;
      ListBoxLeft.DataTextField = "moduledesc";
      ListBoxLeft.DataValueField = "modulecode";
      ListBoxLeft.DataBind();
        

      // Restores the earlier right choice by value; if that was the group now excluded, nothing
      // matches and SelectedValue falls back to the first item.
      for(i=0;i<drprightmenu.Items.Count;i++)
      {
        if(drprightmenu.Items[i].Value == strMenu)
         drprightmenu.Items[i].Selected=true;
      }
      
      strSqlDetail2="select * from t_comm_module where len(modulecode)=4" + 
                   " and toplevelid=@toplevelid";
      
      // Queried only after the reselect loop, so the right list box follows the restored right
      // choice.
      DataTable dtTemp2 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSqlDetail2, new SqlParameter("@toplevelid", drprightmenu.SelectedValue)).Tables[0];

      ListboxRight.DataSource = dtTemp2;
      ListboxRight.DataTextField = "moduledesc";
      ListboxRight.DataValueField = "modulecode";
      ListboxRight.DataBind();
        
    }

    /// <summary>
    /// Mirror of the left handler: excludes the new right group from the left drop-down, reloads
    /// the right list box, restores the left choice saved in strMenu, then loads the left list box
    /// for it.
    /// </summary>
    private void drprightmenu_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      int i;
      string strSqlDetail2="";
      string strSql="";
      string strSqlDetail="";
      string strMenu = drpleftmenu.SelectedValue;

      strSql="select * from t_comm_module where len(modulecode)<=2 and modulecode<>@modulecode";
      
      DataTable dtTemp = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSql, new SqlParameter("@modulecode", drprightmenu.SelectedValue)).Tables[0];
      
      this.drpleftmenu.DataSource=dtTemp;
      this.drpleftmenu.DataTextField="moduledesc";
      this.drpleftmenu.DataValueField="modulecode";
      this.drpleftmenu.DataBind();
      
      strSqlDetail="select * from t_comm_module where len(modulecode)=4" +
                   " and toplevelid=@toplevelid";
      
      DataTable dtTemp1 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSqlDetail, new SqlParameter("@toplevelid", drprightmenu.SelectedValue)).Tables[0];

      ListboxRight.DataSource = dtTemp1;
      ListboxRight.DataTextField = "moduledesc";
      ListboxRight.DataValueField = "modulecode";
      ListboxRight.DataBind();
        
      
      for(i=0;i<drpleftmenu.Items.Count;i++)
      {
        if(drpleftmenu.Items[i].Value == strMenu )
        drpleftmenu.Items[i].Selected=true;
      }

      strSqlDetail2="select * from t_comm_module where len(modulecode)=4" +
                   " and toplevelid=@toplevelid";
      
      DataTable dtTemp2 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSqlDetail2, new SqlParameter("@toplevelid", drpleftmenu.SelectedValue)).Tables[0];

      ListBoxLeft.DataSource = dtTemp2;
      ListBoxLeft.DataTextField = "moduledesc";
      ListBoxLeft.DataValueField = "modulecode";
      ListBoxLeft.DataBind();
        
      
    }
    
    
    /// <summary>
    /// Mirror of BtnLeft_Click: moves the modules selected in the right list box under the group
    /// chosen in the left drop-down.
    /// </summary>
    private void BtnRight_Click(object sender, System.EventArgs e)
    {
      int i;
      string strSql="";
      string strSelValue="" ;
      string strMenu="";

      for(i=0;i<ListboxRight.Items.Count ;i++)
      {
        if(ListboxRight.Items[i].Selected)
          strSelValue+=ListboxRight.Items[i].Value.ToString()  + "," ;
      }

      if(strSelValue=="")
      {
        PageCtrl.ShowMessage(this,"请选择要要重组的功能项！");
        return; 
      }
      else    
      {strSelValue=strSelValue.Substring(0,strSelValue.Length -1);

      string[] strArr = strSelValue.Split(',');

      strMenu=drpleftmenu.SelectedValue;
        // Each code is trimmed and updated by its own call, with the same left group passed as
        // @menucode every time.
        for(i=0;i<strArr.Length;i++)
        {strSql="";
          strSql = strSql + "update t_comm_module set toplevelid=" ;
          strSql = strSql + "(select toplevelid from t_comm_module where modulecode=@menucode" ;
          strSql = strSql + ")";
          strSql = strSql + " where modulecode=@modulecode";
          SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, strSql,
            new SqlParameter("@menucode", drpleftmenu.SelectedValue),
            new SqlParameter("@modulecode", strArr[i].ToString().Trim()));
        }
        PageCtrl.ShowMessage(this,"重组成功！");
        BindData();
      }
    }
    /// <summary>
    /// 数据绑定函数
    /// </summary>
    private void BindData()       
    {
      // Rebuilds both sides after a move. Both current choices are read first. The left drop-down
      // is filtered against the old right choice, then the right one is filtered against the
      // restored left choice, so each excludes the other's group and both keep their values.
      int i;
      string strSql="";
      string strSqlDetail="";
      string strSqlDetail2="";
      string strSqlDetail3="";
      string strMenu= drpleftmenu.SelectedValue;
      string strMenu_right=this.drprightmenu.SelectedValue;
      
      strSql="select * from t_comm_module where len(modulecode)<=2 and modulecode<>@modulecode";
      
      DataTable dtTemp = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSql, new SqlParameter("@modulecode", drprightmenu.SelectedValue)).Tables[0];
      
      this.drpleftmenu.DataSource=dtTemp;
      this.drpleftmenu.DataTextField="moduledesc";
      this.drpleftmenu.DataValueField="modulecode";
      this.drpleftmenu.DataBind();

      // Reselects the saved left value; the left list box query below depends on it.
      for(i=0;i<drpleftmenu.Items.Count;i++)
      {
        if(drpleftmenu.Items[i].Value == strMenu )
         drpleftmenu.Items[i].Selected=true;
      }

      strSqlDetail="select * from t_comm_module where len(modulecode)=4" + 
                   " and toplevelid=@toplevelid";
      
      DataTable dtTemp1 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSqlDetail, new SqlParameter("@toplevelid", drpleftmenu.SelectedValue)).Tables[0];

      ListBoxLeft.DataSource = dtTemp1;
      ListBoxLeft.DataTextField = "moduledesc";
      ListBoxLeft.DataValueField = "modulecode";
      ListBoxLeft.DataBind();

      

      strSqlDetail2="select * from t_comm_module where len(modulecode)<=2 and modulecode<>@modulecode";
      
      DataTable dtTemp2 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSqlDetail2, new SqlParameter("@modulecode", drpleftmenu.SelectedValue)).Tables[0];
      
      this.drprightmenu.DataSource=dtTemp2;
      this.drprightmenu.DataTextField="moduledesc";
      this.drprightmenu.DataValueField="modulecode";
      this.drprightmenu.DataBind();

      // Reselects the saved right value before the right list box is loaded.
      for(i=0;i<drprightmenu.Items.Count;i++)
      {
        if(drprightmenu.Items[i].Value == strMenu_right )
          drprightmenu.Items[i].Selected=true;
      }

      
      strSqlDetail3="select * from t_comm_module where len(modulecode)=4" +
                   " and toplevelid=@toplevelid";
      
      // Queried last, after the right choice is restored, so it shows the target group including
      // the modules just moved.
      DataTable dtTemp3 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSqlDetail3, new SqlParameter("@toplevelid", drprightmenu.SelectedValue)).Tables[0];

      ListboxRight.DataSource = dtTemp3;
      ListboxRight.DataTextField = "moduledesc";
      ListboxRight.DataValueField = "modulecode";
      ListboxRight.DataBind();
        
    }
  }
}
