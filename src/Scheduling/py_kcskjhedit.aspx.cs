/*
 * Edits the schedule rows (py_kcskjh) of the logged-in teacher for one term. The term comes from
 * Session["py_kcskjh_xq"], which the list page sets before it redirects here, and the teacher
 * comes from Session["Gmis_LoginUserId"]. An optional kcbh query-string value preselects a course.
 * BindData reloads the grid and the course detail labels after every save, edit, delete, page move
 * or course switch. ItemDataBound fills the mode drop-downs and turns stored codes into names, and
 * EditCommand and UpdateCommand depend on those names and on the control ids in each row's
 * templates.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using Infragistics.WebUI.WebDataInput;
using GmisData;

namespace Gmis.Scheduling
{
	/// <summary>
	/// py_kcskjhedit 的摘要说明。
	/// </summary>
	public class py_kcskjhedit : PageBase
	{

    protected System.Web.UI.WebControls.LinkButton cmdAdd;
    protected System.Web.UI.WebControls.LinkButton lnkExit;
    protected System.Web.UI.WebControls.DataGrid dgData;
    /// <summary>
    /// The box sits outside the grid, so it supplies skdx both for the row being edited and for a
    /// new row; EditCommand loads it from the edited row.
    /// </summary>
    protected System.Web.UI.WebControls.TextBox txtskdx;
    /// <summary>
    /// Holds the term name looked up once on the first load and kept across postbacks by the
    /// label's view state.
    /// </summary>
    protected System.Web.UI.WebControls.Label lblxq;

    /// <summary>
    /// These four labels show the credit, hours, mode and reference fields of the chosen course;
    /// BindData fills or clears them at its end.
    /// </summary>
    protected System.Web.UI.WebControls.Label lblxf;
    protected System.Web.UI.WebControls.Label lblxs;
    protected System.Web.UI.WebControls.Label lblksfs;
    protected System.Web.UI.WebControls.Label lblskjcjcks;
    protected System.Web.UI.WebControls.DropDownList drpkcmc;
   
    private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
      {
        // The drop-down is bound before BindData because both the grid filter and the course
        // labels read its selected value.
        BindDrop();
        // Reads the first row, so the session term must exist in py_tabterm.
        DataSet ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_tabterm where termcode=@xq",
          new SqlParameter("@xq",Convert.ToString(Session["py_kcskjh_xq"])));
        lblxq.Text =ds.Tables[0].Rows[0]["termname"].ToString() ;
				BindData();
			}
		}
    private void BindDrop()
    { 

      drpkcmc.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select kcbh,kcmc from py_kc where jsbh=@jsbh",
        new SqlParameter("@jsbh",Convert.ToString(Session["Gmis_LoginUserId"])));	
       drpkcmc.DataTextField = "kcmc";
       drpkcmc.DataValueField = "kcbh";
       drpkcmc.DataBind();

      drpkcmc.Items.Insert(0,new ListItem("请选择课程",""));

      // A kcbh in the query string preselects that course; an empty or missing value leaves the
      // prompt item at index 0.
      if(ts.IsNull(Request.QueryString["kcbh"],"").ToString() !="")
      drpkcmc.SelectedValue =ts.IsNull(Request.QueryString["kcbh"],"").ToString() ;
    }
    /// <summary>
    /// 形成sql语句
    /// </summary>
    /// <returns></returns>
    public  string BuildSQL()
    {

      // Teacher and term always filter the rows, and the course clause is added when either the
      // query string or the drop-down holds a course. BindData passes @kcbh in every case, and the
      // parameter goes unused when no clause refers to it.
      string strSql="select * from py_kcskjh a where jsbh=@jsbh and xq=@xq and 1=1 ";
      if(ts.IsNull(Request.QueryString["kcbh"],"").ToString() !="")
      {
        strSql +=" and kcbh=@kcbh";
      }
      else 
      {
        if(drpkcmc.SelectedValue!="")
          strSql +=" and kcbh=@kcbh";
      }
    	return strSql;
    }
    private void BindData()
    {
      string strSql="";
       strSql =BuildSQL();
      //绑定数据   

      string querykcbh=ts.IsNull(Request.QueryString["kcbh"],"").ToString();
      // The drop-down wins over the query string: with kcbh=A in the URL and B picked later, the
      // grid shows B; with both empty, no course clause is built.
      string listkcbh=drpkcmc.SelectedValue!="" ? drpkcmc.SelectedValue : querykcbh;
     
      DataSet ds=new DataSet();
      ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql,
        new SqlParameter("@jsbh",Convert.ToString(Session["Gmis_LoginUserId"])),
        new SqlParameter("@xq",Convert.ToString(Session["py_kcskjh_xq"])),
        new SqlParameter("@kcbh",listkcbh));
     
      // The list page also reads and writes Session["page"], so the stored index can be larger
      // than this grid's page count.
      dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString());
   
      dgData.DataSource = ds.Tables[0].DefaultView;
 
      // DataGrid throws when CurrentPageIndex is past the available pages, and the retry moves to
      // the last page; a stored index of 3 with two pages becomes 1.
      try
      {
        dgData.DataBind();
      }
      catch
      {
        dgData.CurrentPageIndex=dgData.PageCount -1;
        dgData.DataBind();
      }

      // Course details for the labels: the drop-down course is used first, then the query-string
      // course; with neither, the labels are cleared.
      string ssql="select * from py_kc where 1=1";
      string coursekcbh="";

      if(querykcbh !="")
      {
        ssql=ssql+" and kcbh=@kcbh";
        coursekcbh=listkcbh;
      }
      else 
      {
        if(drpkcmc.SelectedValue!="")
        {
          ssql=ssql+" and kcbh=@kcbh";
          coursekcbh=drpkcmc.SelectedValue;
        }
        else
        {
          lblxf.Text ="";
          lblxs.Text ="";
          lblksfs.Text ="";
          lblskjcjcks.Text ="";
        }
      }


      // The lookup runs only when the drop-down has a value, and coursekcbh then equals that value
      // in both branches because listkcbh prefers the drop-down. It reads the first row, so the
      // course must exist in py_kc.
      if(drpkcmc.SelectedValue!="")
      {
        DataSet ds1=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,ssql,
          new SqlParameter("@kcbh",coursekcbh));

        lblxf.Text =ds1.Tables[0].Rows[0]["kcxf"].ToString();
        lblxs.Text =ds1.Tables[0].Rows[0]["kczxs"].ToString();
        lblksfs.Text =ds1.Tables[0].Rows[0]["kkfs"].ToString() ;
        lblskjcjcks.Text =ds1.Tables[0].Rows[0]["ckwx"].ToString();

      }


    }

    private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
    {
      // The grid is rebound so the row renders from its item template again.
      dgData.EditItemIndex = -1;
			BindData();
    }

    private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
    {
      // The rebind must come first so the row is rendered from its edit template and drpskfs1
      // exists when the loop below searches for it.
      dgData.EditItemIndex = e.Item.ItemIndex; 
			BindData();
      Label lblid=(Label)e.Item.FindControl("lblid");

      // The value goes into the page-level txtskdx, not into a grid control, and comes from the
      // first row with that id.
      DataSet ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select skdx from py_kcskjh where id=@id",
        new SqlParameter("@id",lblid.Text));

      txtskdx.Text =ds.Tables[0].Rows[0]["skdx"].ToString();

      DropDownList  drpskfs11;
      Label ckjsrq1;

      // Only the edited row contains drpskfs1. The option is matched by text because ItemDataBound
      // has already replaced the code in lblskfs with the mode name, and the selection is cleared
      // first so that only the matching option is marked.
      foreach (DataGridItem Item in dgData.Items) 
      {
        drpskfs11=(DropDownList)Item.FindControl("drpskfs1");
        ckjsrq1=(Label)e.Item.FindControl("lblskfs");
       if(drpskfs11!=null && ckjsrq1.Text!=null)
       {
         drpskfs11.SelectedIndex=-1;
          for(int i=0;i<drpskfs11.Items.Count;i++)
         {
           if(drpskfs11.Items[i].Text==ckjsrq1.Text)
             drpskfs11.Items[i].Selected=true;
         }
       }
      }
    }

    private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
    {
     
       
       Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtsksj;
      TextBox  txtss;
      TextBox  txtsknrzy;
      DropDownList  drpskfs;
      TextBox  txtkwyq;
      TextBox txtkckc;

      //编辑状态
      if(dgData.EditItemIndex>=0)
      {
        // While a row is being edited, a command from an item outside the current data items is
        // ignored. The controls with the suffix 1 come from the edit template.
        if(e.Item.ItemIndex < 0 || e.Item.ItemIndex >= (dgData.Items.Count))
        {
          return;
        }
        txtkckc=(TextBox)e.Item.FindControl("txtkckc1");
        txtsksj=(Infragistics.WebUI.WebDataInput.WebDateTimeEdit)e.Item.FindControl("txtsksj1");
        txtss=(TextBox)e.Item.FindControl("txtss1");
        txtsknrzy=(TextBox)e.Item.FindControl("txtsknrzy1");
        drpskfs=(DropDownList)e.Item.FindControl("drpskfs1");
        
        txtkwyq=(TextBox)e.Item.FindControl("txtkwyq1");
      }
      else
      {
        // With no row in edit mode, the command is an insert and reads the unsuffixed controls of
        // the row that raised it.
        txtkckc=(TextBox)e.Item.FindControl("txtkckc");
         txtsksj=(Infragistics.WebUI.WebDataInput.WebDateTimeEdit)e.Item.FindControl("txtsksj");
        txtss=(TextBox)e.Item.FindControl("txtss");
        txtsknrzy=(TextBox)e.Item.FindControl("txtsknrzy");
        drpskfs=(DropDownList)e.Item.FindControl("drpskfs");
        txtkwyq=(TextBox)e.Item.FindControl("txtkwyq");
      }

      // An empty kckc stops both the update and the insert before any database call.
      if(txtkckc.Text=="" )
      {
        PageCtrl.ShowMessage(this,"课次不可为空!"); 
        return;
      }
      
      try
      {
        string strSql="";

        if(dgData.EditItemIndex>=0)
        {
          Label lblid=(Label)e.Item.FindControl("lblid");
          // The update rewrites every editable column and also sets xq and jsbh to the current
          // session term and user; kcbh keeps its stored value.
          strSql ="update py_kcskjh set skdx=@skdx" ;
          strSql +=",kckc=@kckc" ;
          strSql +=",sksj=@sksj" ;
          strSql +=",ss=@ss" ;
          strSql +=",sknrzy=@sknrzy" ;
          strSql +=",skfs=@skfs" ;
          strSql +=",kwyq=@kwyq" ;
          strSql +=",xq=@xq" ;
          strSql +=",jsbh=@jsbh" ;
          
          strSql +=" where id=@id" ;

          SqlData.ExecuteNonQuery ( DbConfig.GetSetting() , CommandType.Text, strSql,
            new SqlParameter("@skdx",txtskdx.Text),
            new SqlParameter("@kckc",txtkckc.Text),
            new SqlParameter("@sksj",txtsksj.Text),
            new SqlParameter("@ss",txtss.Text),
            new SqlParameter("@sknrzy",txtsknrzy.Text),
            new SqlParameter("@skfs",drpskfs.SelectedValue),
            new SqlParameter("@kwyq",txtkwyq.Text),
            new SqlParameter("@xq",Session["py_kcskjh_xq"].ToString()),
            new SqlParameter("@jsbh",Session["Gmis_LoginUserId"].ToString()),
            new SqlParameter("@id",lblid.Text));

        }
        else
        {
          // A new row needs a course picked in the drop-down, even when the page was opened with
          // kcbh in the query string.
          if(drpkcmc.SelectedValue=="")
          {
            PageCtrl.ShowMessage(this,"请选择课程!"); 
            return;
          }
          strSql="insert into py_kcskjh(kcbh,skdx,kckc,sksj,ss,sknrzy,skfs,kwyq,xq,jsbh)" ;
          strSql +=" values(@kcbh,@skdx,@kckc,@sksj,@ss";
          strSql +=",@sknrzy,@skfs,@kwyq,@xq,@jsbh)" ;
          SqlData.ExecuteNonQuery ( DbConfig.GetSetting() , CommandType.Text, strSql,
            new SqlParameter("@kcbh",drpkcmc.SelectedValue),
            new SqlParameter("@skdx",txtskdx.Text),
            new SqlParameter("@kckc",txtkckc.Text),
            new SqlParameter("@sksj",txtsksj.Text),
            new SqlParameter("@ss",txtss.Text),
            new SqlParameter("@sknrzy",txtsknrzy.Text),
            new SqlParameter("@skfs",drpskfs.SelectedValue),
            new SqlParameter("@kwyq",txtkwyq.Text),
            new SqlParameter("@xq",Session["py_kcskjh_xq"].ToString()),
            new SqlParameter("@jsbh",Session["Gmis_LoginUserId"].ToString()));
        }

      }
      catch(Exception  ee)
      {
        // On a database error the message is shown and edit mode stays on, so the values entered
        // remain in the controls.
        PageCtrl.ShowMessage(this,ee.Message );  
        return ;
      }

      // Edit mode ends and the grid reloads only after a successful write.
      dgData.EditItemIndex = -1;
			BindData();
    }

    private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
    {

      // The id comes from the row's lblid label; the confirm added in ItemCreated runs in the
      // browser before this postback.
      Label lblid=(Label)e.Item.FindControl("lblid");
      string strSql="delete py_kcskjh where id=@id";

      SqlData.ExecuteNonQuery ( DbConfig.GetSetting() , CommandType.Text, strSql,
        new SqlParameter("@id",lblid.Text));
      
      BindData();
    }

    private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
    {
       //移动鼠标事件
      if (e.Item.ItemIndex >=0)
      {
        // ItemIndex is -1 for header, footer and pager rows, so only data rows get the hover
        // colours.
        e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
        e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
      }

      //为删除按钮赋予删除事件
			LinkButton cmdDelete=(LinkButton)e.Item.FindControl("LinkButton1");
			// When the user cancels the confirm, it returns false and the postback does not
			// happen.
			if(cmdDelete!=null) cmdDelete.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");	
    }
    private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
    {
      // The index is kept in the session so BindData and later loads reuse it.
      Session["page"]=e.NewPageIndex;
			BindData();
    }

    private void drpkcmc_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      BindData();
    }
   
    private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
    {
      // Both the item-template drpskfs and the edit-template drpskfs1 get the same list from
      // dm_ksfs, with the code ksfsm as value and the name ksfs as text; each bound row runs its
      // own query.
      DropDownList drpskfs=(DropDownList)e.Item.FindControl("drpskfs");

      string strSql="";
      DataSet ds=new DataSet();
      if(drpskfs !=null)
      {
        strSql="select ksfsm,ksfs from dm_ksfs";
        ds=SqlData.ExecuteDataset ( DbConfig.GetSetting() , CommandType.Text, strSql);
        drpskfs.DataSource=ds.Tables[0].DefaultView ;
        drpskfs.DataTextField="ksfs";
        drpskfs.DataValueField="ksfsm";
        drpskfs.DataBind();
       
      }

      drpskfs=(DropDownList)e.Item.FindControl("drpskfs1");

      if(drpskfs !=null)
      {
        strSql="select ksfsm,ksfs from dm_ksfs";
        ds=SqlData.ExecuteDataset ( DbConfig.GetSetting() , CommandType.Text, strSql);
        drpskfs.DataSource=ds.Tables[0].DefaultView ;
        drpskfs.DataTextField="ksfs";
        drpskfs.DataValueField="ksfsm";
        drpskfs.DataBind();
       
      }


      // Header, footer and edit rows skip these lookups. In data rows, lblkcbh and lblskfs hold
      // codes that are turned into names, and each lookup reads the first matching row.
      if(e.Item.ItemType==ListItemType.AlternatingItem || e.Item.ItemType==ListItemType.Item)
        {
          DataRowView rowview=(DataRowView)e.Item.DataItem;

          Label lblkcbh=(Label)e.Item.FindControl("lblkcbh");
          Label lblkcmc=(Label)e.Item.FindControl("lblkcmc");
          string strsql="select * from py_kc where kcbh=@kcbh";
          DataSet ds1=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strsql,
            new SqlParameter("@kcbh",lblkcbh.Text));
          lblkcmc.Text=ds1.Tables[0].Rows[0]["kcmc"].ToString();

          Label lblskfs=(Label)e.Item.FindControl("lblskfs");
          if (lblskfs.Text !="")
            lblskfs.Text =SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select ksfs from dm_ksfs where ksfsm=@ksfsm",
              new SqlParameter("@ksfsm",lblskfs.Text)).Tables[0].Rows[0]["ksfs"].ToString();

     
    }
    }

    private void lnkExit_Click(object sender, System.EventArgs e)
    {
      // Returns to the course list; the session term and page index stay set.
      Response.Redirect("py_kcskjhlist.aspx");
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


      this.lnkExit.Click += new System.EventHandler(this.lnkExit_Click);
      this.drpkcmc.SelectedIndexChanged += new System.EventHandler(this.drpkcmc_SelectedIndexChanged);

      this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
      this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
      this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
      this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
      this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
      this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
      this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
      this.Load += new System.EventHandler(this.Page_Load);

    }
		#endregion


	}
}
