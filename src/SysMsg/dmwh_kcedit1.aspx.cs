/*
 * Shows one course record at a time for editing and saves the edits back. BindData builds a
 * filtered query from the kckgl_* session values and sets up a pager of page size 1. It then binds
 * the matching row, and dgData_ItemDataBound fills each lookup list and selects the stored codes.
 * cmdAdd_Click reads the same controls from item 0, updates the course through CourseRepository,
 * and rewrites its student-category links in one transaction. The session keys pageIndex, status
 * and dmwh_kcpage pass the position between the pager, this page and the list page.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Wuqi.Webdiyer;
using LogicLayer;
using GmisData;
using Nsoft;
using Nsoft.Common; 
namespace Gmis.SysMsg {
  public class dmwh_kcedit1 : PageBase {
    protected Wuqi.Webdiyer.AspNetPager pager;
    protected System.Web.UI.WebControls.LinkButton LinkButton1;
    protected System.Web.UI.WebControls.LinkButton cmdAdd;
    protected System.Web.UI.WebControls.TextBox txtJSBH;
    protected System.Web.UI.WebControls.DataList dgData;
    /// <summary>
    /// Repository that saves the edited course in cmdAdd_Click.
    /// </summary>
    private CourseRepository _py_kc = new CourseRepository();
 
    private void Page_Load(object sender, System.EventArgs e) {
       // Binds only on the first request; postbacks keep the controls' posted values for
       // cmdAdd_Click to read.
       if (!this.Page.IsPostBack) {
        BindData();
      }
    }
    #region 绑定数据
    public void BindData() {
      CommonData comm = new CommonData();
      DataTable coll = new DataTable();
      coll = comm.GetDataTable (this.BiuldSQL());
      pager.RecordCount = coll.Rows.Count;
      // With one record per pager page, CurrentPageIndex is also the record number shown in the
      // info text.
      pager.PageSize=1;
      // status is set only by pager_PageChanged, so in that case pageIndex is already the record
      // number and is used as is.
      if(ts.IsNull(this.Session["status"],"").ToString()!="") {
       pager.CurrentPageIndex = int.Parse(ts.IsNull(this.Session["pageIndex"],"0").ToString());
      }
      else {
        // A missing dmwh_kcpage defaults to "1", which makes the offset below zero.
        if (ts.IsNull(this.Session["dmwh_kcpage"],"0").ToString() =="0") this.Session["dmwh_kcpage"] ="1";
       // 将当前是第几页转成真实的页码
        pager.CurrentPageIndex = int.Parse(ts.IsNull(this.Session["pageIndex"],"0").ToString())+ (int.Parse(ts.IsNull(this.Session["dmwh_kcpage"],"0").ToString())-1)*15;
      }
      // The flag is cleared after one use, so a later first load goes back to the offset formula.
      this.Session.Remove("status"); 
      pager.CustomInfoText="课程总数共：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>条";
      pager.CustomInfoText+=" 当前是第：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>条";
      coll.Clear();
      // Reruns the same SQL, this time with the pager size and index, to fetch the rows to bind.
      coll = comm.GetDataTable(this.BiuldSQL(),pager.PageSize,pager.CurrentPageIndex);
      dgData.DataSource =coll.DefaultView;
      dgData.DataBind();
    }
    //构建查询语句
    private string BiuldSQL() {
     // The "where 1=1" base lets each filter below be appended as " and ..." without checking
     // whether it is the first one.
     string strSql ="select * from py_kc where 1=1";
      // An empty or missing session value skips its filter.
      if (ts.IsNull (this.Session["kckgl_yxsh"],"").ToString()!="") {
        strSql+=" and yxsh='"+SqlText(this.Session["kckgl_yxsh"].ToString())+"'";
      }
      if (ts.IsNull (this.Session["kckgl_kcbh"],"").ToString()!="") {
        strSql+=" and kcbh='"+SqlText(this.Session["kckgl_kcbh"].ToString())+"'";
      }
      if (ts.IsNull (this.Session["kckgl_kcmc"],"").ToString()!="") {
        // The course name matches as a substring, so "数学" also finds "高等数学".
        strSql+=" and kcmc like'%"+SqlText(this.Session["kckgl_kcmc"].ToString())+"%'";
      }
      if (ts.IsNull (this.Session["kckgl_sfkk"],"").ToString()!="") {
        strSql+=" and pybj='"+SqlText(this.Session["kckgl_sfkk"].ToString())+"'";
      }
      // The fixed ordering keeps each record number pointing at the same course from one request
      // to the next.
      strSql += " order by pybj,kcbh";

       return strSql;
    }
    //转义SQL字符串中的单引号
    private static string SqlText(string value) {
      if (value == null) return "";
      // Doubles single quotes so a value stays inside its SQL string literal; for example, O'Neil
      // becomes O''Neil.
      return value.Replace("'", "''");
    }
    #endregion
    #region Web 窗体设计器生成的代码
    override protected void OnInit(EventArgs e) {
      InitializeComponent();
      base.OnInit(e);
    }
    private void InitializeComponent() {      
      this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler (this.pager_PageChanged);
      this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
      this.LinkButton1.Click += new System.EventHandler(this.LinkButton1_Click);
      this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataListItemEventHandler(this.dgData_ItemDataBound);
      this.Load += new System.EventHandler(this.Page_Load);
    }
    #endregion
   #region 分页控件
    /// <summary>
    /// Stores the chosen record number and raises the status flag so BindData uses it directly.
    /// </summary>
    private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e) {
       this.Session["pageIndex"] = e.NewPageIndex;
       this.Session["status"]="1";
      this.BindData();
    }
    #endregion

    /// <summary>
    /// Runs for each bound item and reruns every lookup query each time. Each editable list is
    /// bound to its code table, and the matching hidden label's text (the stored code) is then
    /// selected.
    /// </summary>
    private void dgData_ItemDataBound(object sender, DataListItemEventArgs e) {
      DropDownList txtyxsh;
      TextBox txtKCBH;
      Label lblyxsh;
      CheckBoxList chkxslb;
      //课程级别
      DropDownList txtkcjbm;
      Label lblkcjbm;
      //课程类别
      DropDownList txtkclbm;
      Label lblkclbm;
      //课程课核方式
      DropDownList txtkkfs;
      Label lblkkfs;
      //课程课核方式,
      DropDownList txtJLCS;
      Label lbljlcs;
      //课程课核方式,
      DropDownList txtkkjj;
      Label lblkkjj,lblpyjxk;
      DropDownList txtjslxbm;
      Label lbljslxbm;
      //教师编号
      TextBox txtjsbh;
      TextBox txtxm;
      //课程收费减免
      DropDownList txtsfkk;
      Label lblsfkk;
      CheckBox txtsj;
      Label lblsj;
      int i=0;
      DataView vs_zk;
      // Department list, reused as the source for txtYXSH.
      vs_zk =GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs order by xsbh ").Tables[0].DefaultView;
      txtyxsh=(DropDownList)e.Item.FindControl("txtYXSH");
      txtKCBH=(TextBox)e.Item.FindControl("txtKCBH");
      lblyxsh=(Label) e.Item.FindControl("lblyxsh"); 
      chkxslb=(CheckBoxList)e.Item.FindControl("chkxslb"); 
      txtkcjbm=(DropDownList) e.Item.FindControl("txtKCJBM");
      lblkcjbm=(Label)e.Item.FindControl("lblkcjbm");
      txtkclbm=(DropDownList) e.Item.FindControl("txtKCLBM");
      lblkclbm=(Label)e.Item.FindControl("lblkclbm");

      txtkkfs=(DropDownList) e.Item.FindControl("txtKKFS");
      lblkkfs=(Label)e.Item.FindControl("lblkkfs");
      txtJLCS=(DropDownList) e.Item.FindControl("txtJLCS");
      lbljlcs=(Label)e.Item.FindControl("lbljlcs");
      txtkkjj=(DropDownList) e.Item.FindControl("txtKKJJ");
      lblkkjj=(Label)e.Item.FindControl("lblkkjj");
      lblpyjxk=(Label)e.Item.FindControl("lblpyjxk");
      txtjslxbm=(DropDownList) e.Item.FindControl("txtJSLXBM");
      lbljslxbm=(Label)e.Item.FindControl("lbljslxbm");
      txtjsbh=(TextBox)e.Item.FindControl("txtJSBH");
      txtxm=(TextBox)e.Item.FindControl("txtJSXM");
      txtsfkk=(DropDownList)e.Item.FindControl("txtSFKK");
      lblsfkk=(Label)e.Item.FindControl("lblSFKK");
      txtsj=(CheckBox)e.Item.FindControl("txtsj");
      lblsj=(Label)e.Item.FindControl("lblsj");
       //绑定学生课程系（部）
      if (txtyxsh!=null) {
        txtyxsh.DataSource =vs_zk;
        txtyxsh.DataTextField ="xsmc";
        txtyxsh.DataValueField ="xsbh"; 
        txtyxsh.DataBind();
      }
      //选中
      if (txtyxsh!=null&&lblyxsh!=null) {
        // The current selection is cleared first, so that only the stored code ends up selected.
        PageCtrl.ClearDrpSelect (txtyxsh);
        PageCtrl.SetDrpValue (txtyxsh,lblyxsh.Text);
      }
      //学生类别
      if (chkxslb!=null) {
       vs_zk=GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_xslb order by xslbm ").Tables[0].DefaultView; 
        chkxslb.DataSource =vs_zk;
        chkxslb.DataTextField ="xslb";
        chkxslb.DataValueField ="xslbm"; 
        chkxslb.DataBind();
      }
      //已授学生类别
      DataSet ds=GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text ,"Select * from py_kc_xslb where kcbh='"+SqlText(txtKCBH .Text) +"'");
      i=0;
      // Unchecks every option, then checks each one whose value appears in the xslb column of the
      // linked rows.
      for (i=0;i<chkxslb.Items.Count;i++)  {
        if (chkxslb.Items[i].Selected) chkxslb.Items[i].Selected =false;
        foreach (DataRow drXs in ds.Tables[0].Rows) {
        if (chkxslb.Items[i].Value ==drXs["xslb"].ToString()) chkxslb.Items[i].Selected=true;
        }
      }
      
      //课程级别
      if (txtkcjbm!=null) {
        vs_zk=GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_kcjb order by kcjbm ").Tables[0].DefaultView; 
        txtkcjbm.DataSource =vs_zk;
        txtkcjbm.DataTextField ="kcjb";
        txtkcjbm.DataValueField ="kcjbm"; 
        txtkcjbm.DataBind();
        // Added after DataBind so the blank prompt stays at the top and maps to an empty code.
        txtkcjbm.Items.Insert(0,new ListItem("--请选择--",""));
      }
      //选中
      if (txtkcjbm!=null&&lblkcjbm!=null) {
        PageCtrl.ClearDrpSelect (txtkcjbm);
        PageCtrl.SetDrpValue (txtkcjbm,lblkcjbm.Text);
      }
      //课程类别
      if (txtkclbm!=null) {
       vs_zk=GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_kclb order by kclbm ").Tables[0].DefaultView; 
        txtkclbm.DataSource =vs_zk;
        txtkclbm.DataTextField ="kclb";
        txtkclbm.DataValueField ="kclbm"; 
        txtkclbm.DataBind();
      }
      //选中
      if (txtkclbm!=null&&lblkclbm!=null) {
        PageCtrl.ClearDrpSelect (txtkclbm);
        PageCtrl.SetDrpValue (txtkclbm,lblkclbm.Text);
      }
      //授课方式
      if (txtkkfs!=null) {
        vs_zk=GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_skfs order by skfsm ").Tables[0].DefaultView; 
        txtkkfs.DataSource =vs_zk;
        txtkkfs.DataTextField ="skfs";
        txtkkfs.DataValueField ="skfsm"; 
        txtkkfs.DataBind();
      }
      //选中
      if (txtkkfs!=null&&lblkkfs!=null) {
        PageCtrl.ClearDrpSelect (txtkkfs);
        PageCtrl.SetDrpValue (txtkkfs,lblkkfs.Text);
      }
      //按例次
      if (txtJLCS!=null&&lbljlcs!=null) {
        PageCtrl.ClearDrpSelect (txtJLCS);
        // The JLCS options are not bound here; the stored value is matched against the existing
        // items by a loop.
        for (i=0;i< txtJLCS.Items.Count ;i++) if (txtJLCS.Items[i].Value ==lbljlcs .Text) txtJLCS.Items[i].Selected =true;
      }
      //按节数
      if (txtkkjj!=null&&lblkkjj!=null) {
        PageCtrl.ClearDrpSelect (txtkkjj);
        for (i=0;i< txtkkjj.Items.Count ;i++)  if (txtkkjj.Items[i].Value ==lblkkjj .Text) txtkkjj.Items[i].Selected  =true;
      }

      //教师类别
      if (txtjslxbm!=null) {
       vs_zk=GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_jslx order by jslxbm ").Tables[0].DefaultView; 
        txtjslxbm.DataSource =vs_zk;
        txtjslxbm.DataTextField ="jslxmc";
        txtjslxbm.DataValueField ="jslxbm"; 
        txtjslxbm.DataBind();
      }
      //选中
      if (txtjslxbm!=null&&lbljslxbm!=null) {
        PageCtrl.ClearDrpSelect (txtjslxbm);
        PageCtrl.SetDrpValue (txtjslxbm,lbljslxbm.Text);
      }
      //教师职务
      if (txtjsbh!=null && txtxm!=null) txtxm.Text =ts.IsNull (GmisData.SqlData.ExecuteScalar (DbConfig.GetSetting (),CommandType.Text ,"select a.jsbh +' '+a.jsxm+' '+ b.zyjszw from py_rkjs a ,dm_zyjszw b where a.zcbm=b.zyjszwm and a.jsbh='"+ SqlText(txtjsbh.Text) +"'"),"").ToString();
      //收费减免
      if (txtsfkk!=null&&lblsfkk!=null) {
        PageCtrl.ClearDrpSelect (txtsfkk);
        PageCtrl.SetDrpValue (txtsfkk,lblsfkk.Text);
      }
      //双周
      if (txtsj!=null&&lblsj!=null) 
      {
        // The biweekly box is checked only when the label is "1", the same value that cmdAdd_Click
        // stores when it is checked.
        if (lblsj.Text=="1")
          txtsj.Checked =true;
        else
          txtsj.Checked =false;
      }
  }

    /// <summary>
    /// Saves the course currently shown on the page.
    /// </summary>
    private void cmdAdd_Click(object sender, System.EventArgs e) {
      int i=0;
       // i is 0 in every case, so every control below is read from the first item, which is the
       // only one a one-record page shows.
       if (ts.IsNull(this.Session["pageIndex"],"0").ToString()=="0") i=0;
      TextBox txtkcbh;
      PY_KCDetails deKC;
      TextBox txtkcmc,txtkcywmc,txtkcjj,txtkcyq,txtqxkc,txtckwx,txtBZ,txtjs;
      TextBox txtkcxf,txtkczxs,txtJSBH,txtJSML;
        //教材名称
      TextBox txtJCMC,txtskyy,txtkjdz,txtzy;
      TextBox txtxwkcj,txtfxwkcj;
      
      //课程课核方式
      DropDownList txtkkfs,txtyxsh,txtkcjbm,txtkclbm,txtkkjj,txtJLCS,txtjslxbm,drpyjxk;
      CheckBox txtsj;
      CheckBoxList chkxslb;
      DropDownList txtsfkk;
      
      txtkcbh =(TextBox)dgData.Items[i].FindControl("txtKCBH");
       // Loads the existing course by number, so any fields not set below keep their stored
       // values.
       deKC =new CourseRepository().GetDetails(txtkcbh.Text) ;
       txtkcmc=(TextBox)dgData.Items[i].FindControl("txtKCMC");
       txtkcywmc=(TextBox)dgData.Items[i].FindControl("txtKCYWMC");
      txtyxsh=(DropDownList)dgData.Items[i].FindControl("txtYXSH");
       txtkcjbm=(DropDownList)dgData.Items[i].FindControl("txtKCJBM");
       txtkclbm=(DropDownList)dgData.Items[i].FindControl("txtKCLBM");
       txtkcxf=(TextBox)dgData.Items[i].FindControl("txtKCXF");
       txtkczxs=(TextBox)dgData.Items[i].FindControl("txtKCZXS");
       txtJSBH=(TextBox)dgData.Items[i].FindControl("txtJSBH");
       txtJSML=(TextBox)dgData.Items[i].FindControl("txtJSML");
      txtkkfs=(DropDownList)dgData.Items[i].FindControl("txtKKFS");
      txtkkjj=(DropDownList)dgData.Items[i].FindControl("txtKKJJ");
      txtJLCS=(DropDownList)dgData.Items[i].FindControl("txtJLCS");
       txtkcjj=(TextBox)dgData.Items[i].FindControl("txtKCJJ");
       txtkcyq=(TextBox)dgData.Items[i].FindControl("txtKCYQ");
       txtqxkc=(TextBox)dgData.Items[i].FindControl("txtQXKC");
       txtjslxbm=(DropDownList)dgData.Items[i].FindControl("txtJSLXBM");
       txtckwx=(TextBox)dgData.Items[i].FindControl("txtckwx");
       txtBZ=(TextBox)dgData.Items[i].FindControl("txtBZ");
       txtjs=(TextBox)dgData.Items[i].FindControl("txtjs");
       txtskyy=(TextBox)dgData.Items[i].FindControl("txtskyy");
       txtkjdz=(TextBox)dgData.Items[i].FindControl("txtkjdz");
       txtsj=(CheckBox)dgData.Items[i].FindControl("txtsj");
       drpyjxk=(DropDownList)dgData.Items[i].FindControl("drpyjxk");
       txtzy=(TextBox)dgData.Items[i].FindControl("txtzy");
       chkxslb=(CheckBoxList)dgData.Items[i].FindControl("chkxslb");
       txtsfkk=(DropDownList)dgData.Items[i].FindControl("txtSFKK");
       txtxwkcj=(TextBox)dgData.Items[i].FindControl("txtxwkcj");
       txtfxwkcj=(TextBox)dgData.Items[i].FindControl("txtfxwkcj");
      deKC.KCBH = txtkcbh.Text ;
      deKC.KCMC = txtkcmc.Text;
      deKC.KCYWMC =txtkcywmc.Text ;
      deKC.YXSH= txtyxsh.SelectedValue  ;
      deKC.KCJBM = txtkcjbm.SelectedValue;
      deKC.KCLBM = txtkclbm.SelectedValue;
      deKC.KCXF = txtkcxf.Text ;
      deKC.KCZXS = txtkczxs.Text ;
      deKC.JSBH = txtJSBH.Text ;
      deKC.JSML = txtJSML.Text ;
      deKC.KKFS = txtkkfs.SelectedValue ;
      deKC.KKJJ = txtkkjj.SelectedValue ;
      deKC.JLCS = txtJLCS.SelectedValue ;
      deKC.KCJJ = txtkcjj.Text ;
      deKC.KCYQ = txtkcyq.Text ;
      deKC.QXKC = txtqxkc.Text ;
      deKC.JSLXBM = txtjslxbm.SelectedValue ;
      deKC.ckwx = txtckwx.Text ;
      deKC.BZ = txtBZ.Text ;
      deKC.syzxs=txtjs.Text ;
      deKC.skyy = txtskyy.Text ;
      deKC.kjdz = txtkjdz.Text ;
      deKC.sj = txtsj.Checked? "1":"0" ;
      deKC.ssyjxk = "";
      deKC.zy = txtzy.Text ;
      deKC.PYBJ = txtsfkk.SelectedValue ;
      deKC.xwkjgcj = txtxwkcj.Text ;
      deKC.fxwkjgcj = txtfxwkcj.Text;

      try {
        // The course row is saved before, and outside, the transaction, so a failure in the link
        // step rolls back only the py_kc_xslb changes.
        _py_kc.Update(deKC);
        SqlConnection conn =new SqlConnection (DbConfig.GetSetting ()); 
        conn.Open();
        // The category links are replaced by deleting and re-inserting them, and the transaction
        // commits all of it or none of it.
        SqlTransaction tran=conn.BeginTransaction ();
        try
        {
          //删除已授学生类别
          GmisData.SqlData.ExecuteNonQuery (tran,CommandType.Text ,"delete py_kc_xslb where kcbh='"+ SqlText(deKC.KCBH) +"'");
          //保存学生类别
          for (i=0;i<chkxslb.Items.Count;i++)  if (chkxslb.Items[i].Selected) GmisData.SqlData.ExecuteNonQuery (tran ,CommandType.Text ,"insert into py_kc_xslb(xslb,kcbh) values('"+SqlText(chkxslb.Items[i].Value) +"','"+ SqlText(deKC.KCBH) +"')");
          // Any error rolls the links back and is rethrown to the outer catch, which shows the
          // message.
          tran.Commit ();
        }catch 
        {tran.Rollback (); throw;}
        finally{ 
          // Closes the connection whether the commit succeeds or fails.
          conn.Close ();
        }
        Response.Write ("<script>alert('保存成功！');</script>");
      }catch(Exception ex) {
        // The success alert is only reached when both the update and the commit succeed.
        PageCtrl.ShowMessage(this,"保存出错!" +ex.Message );
        return;
      }
    }

    private void LinkButton1_Click(object sender, System.EventArgs e) {
      // Returns to the course list page.
      Response.Redirect ("dmwh_kc.aspx");
    }
}
}
