/*
 * Shows one survey for the signed-in user and saves their answers. On first load it reads the
 * survey header from dcmain by the dcid in the query string, and it may send a user who already
 * has a dcmaster row to SurveyDetail.aspx. Otherwise it binds the survey's dcdetail questions to a
 * DataList, and dltm_ItemDataBound builds a lettered radio or checkbox list for each question. On
 * submit, checkExam requires a choice in every visible list. Then one dcmaster row is inserted,
 * read back, and used to tag one dcdaan answer row per question.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;
namespace Gmis.dcpg
{
/// <summary>
/// dcindex 的摘要说明。
/// </summary>
public class dcindex : PageBase
{
   
    protected DataSet ds = new DataSet();
    protected System.Web.UI.WebControls.Label lblsjmc;
    protected System.Web.UI.WebControls.TextBox txtdcid;
    protected System.Web.UI.WebControls.DataList dltm;
    protected System.Web.UI.WebControls.Label lblksxm;
    protected System.Web.UI.WebControls.Label lblwarning;
    protected System.Web.UI.WebControls.Button btnSumbit;
  
  private void Page_Load(object sender, System.EventArgs e)
  {
   if(!this.Page.IsPostBack)
   {
    // A missing dcid becomes an empty string, which int.Parse rejects with an exception; parsing
    // also turns the value into plain integer text, so "007" becomes "7" before it goes into the
    // SQL.
    string dcid=ts.IsNull(Request.QueryString.Get("dcid"),"").ToString();
    dcid=int.Parse(dcid).ToString();
    string StrSql="select * from dcmain where dcid="+dcid+"";
   
    // Rows[0] below assumes the id matches a dcmain row; an unknown id throws an
    // IndexOutOfRangeException.
    DataSet ds =SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,StrSql);
    //判断调查表的参与策略
    if(ds.Tables[0].Rows[0]["dccs"].ToString()!="2")
    {
       string strsql;
       strsql="select * from dcmaster where dcrenid="+this.Session["Gmis_LoginUserId"].ToString()+" and dcid="+dcid;
       DataSet dsexam =SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strsql);
       // Unless dccs is "2", any existing dcmaster row for this user and survey sends them to the
       // detail page instead of the form.
       if((dsexam.Tables[0].Rows.Count)!=0)
       {
        Response.Redirect("SurveyDetail.aspx?dcid="+dcid);
        Response.End();
       }
    }
    
    // The submit handler reads the survey id back from this text box on postback, not from the
    // query string.
    this.txtdcid.Text=dcid;
    this.lblsjmc.Text=ds.Tables[0].Rows[0]["dcmc"].ToString();
    this.lblksxm.Text=this.Session["Gmis_LoginUserName"].ToString();

    StrSql="select * from dcdetail where dcid="+dcid+"";
    ds =SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,StrSql);
    // Binding raises dltm_ItemDataBound once per question row, which fills in that item's
    // controls.
    dltm.DataSource=ds.Tables[0].DefaultView;
    dltm.DataBind();
   }
  }

  #region Web 窗体设计器生成的代码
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
   this.dltm.ItemDataBound += new System.Web.UI.WebControls.DataListItemEventHandler(this.dltm_ItemDataBound);
   this.btnSumbit.Click += new System.EventHandler(this.btnSumbit_Click);
   this.Load += new System.EventHandler(this.Page_Load);

  }
  #endregion

  /// <summary>
  /// Builds each question item from its dcdetail row; the labels set here are read back on postback
  /// by checkExam and btnSumbit_Click.
  /// </summary>
  private void dltm_ItemDataBound(object sender, System.Web.UI.WebControls.DataListItemEventArgs e) 
  {
   if(e.Item.ItemType==ListItemType.AlternatingItem || e.Item.ItemType==ListItemType.Item)
   {
    // ItemIndex starts at 0, so the shown question number starts at 1.
    int i=e.Item.ItemIndex+1;
    DataRowView dt=(DataRowView) e.Item.DataItem;
    //问题序号
    Label lbltmxh=(Label)e.Item.FindControl("lbltmxh");
    //题目内容
    Label lbltmnr=(Label)e.Item.FindControl("lbltmnr");
    //题目类型
    Label lbltmlx=(Label)e.Item.FindControl("lbltmlx");
    Label lbltmid=(Label)e.Item.FindControl("lbltmid");
    lbltmxh.Text=i.ToString();
    lbltmnr.Text=dt["DCtmnr"].ToString();
    lbltmid.Text=dt["DCtmid"].ToString();
    lbltmlx.Text=dt["DCtmlx"].ToString();
    //是否需要附加题目
    Label lblfbjj=(Label)e.Item.FindControl("lblfbjj");
    TextBox txtda1=(TextBox)e.Item.FindControl("txtda1");
    // When dczdy is "1", the extra text box appears and its trimmed text is saved as the
    // additional answer.
    if(dt["dczdy"].ToString()=="1")
    {
     lblfbjj.Visible=true;
     txtda1.Visible=true;
    }
    //根据问题类型显示不同面板
    //　单项选择　　１
    //　多项选择　　２
    switch(dt["DCtmlx"].ToString())
    {
     case "1":
      string[] lgda;
      // Options are comma-separated, so "Red,Blue" gives items "a.Red" and "b.Blue" with values
      // "a" and "b"; an empty DCtmda still yields one empty option.
      lgda=dt["DCtmda"].ToString().Split(new char[]{','});
      RadioButtonList radlda=(RadioButtonList)e.Item.FindControl("radlda");
      radlda.Visible=true;
      for(int j=0;j<lgda.Length;j++)
      {
       char num=(char)(97+j);//a的ASCII码为:97;
       radlda.Items.Add(new ListItem(num+"."+lgda[j],num.ToString()) );
      }
      break;
     case "2":
      string[] sjda;
      sjda=dt["DCtmda"].ToString().Split(new char[]{','});
      CheckBoxList chklda=(CheckBoxList)e.Item.FindControl("chklda");
      chklda.Visible=true;
      for(int j=0;j<sjda.Length;j++)
      {
       char num=(char)(97+j);//a的ASCII码为:97;
       chklda.Items.Add(new ListItem(num+"."+sjda[j],num.ToString()) );
      }
      break;
     // Other types get no option list, so checkExam does not check them and their saved answer is
     // empty.
     default:
      break;    
    }
   }
  }


  /// <summary>
  /// Returns 1 when every visible list has a selection, or 0 at the first unanswered question after
  /// putting its number in lblwarning; it relies on the Visible flags set during binding.
  /// </summary>
  private int checkExam()
  {//检查用户是否每题都有答案
   for(int i=0;i<this.dltm.Items.Count;i++)
   {
    Label lbltmxh =(Label)dltm.Items[i].FindControl("lbltmxh");
    Label lbltmlx =(Label)dltm.Items[i].FindControl("lbltmlx");
    bool exam=false;
    //单选类型题试题
    RadioButtonList radlda=(RadioButtonList)dltm.Items[i].FindControl("radlda");
    if(radlda.Visible)
    {
     for(int j=0;j<radlda.Items.Count;j++)
     {
      // Setting j past Count ends the loop at the first selected item, so exam stays true; without
      // this, a later unselected item would reset it.
      exam =radlda.Items[j].Selected;
      if (exam)
       j=radlda.Items.Count+1;
     }//end for
     if(!exam)
     {
      this.lblwarning.Text=" 第"+lbltmxh.Text+"题还没有答";
      return 0;
     }
    }//end if
    int i1=0;
    //多选类型题试题
    CheckBoxList chklda =(CheckBoxList)dltm.Items[i].FindControl("chklda");
    if(chklda.Visible)
    {
     for(int j=0;j<chklda.Items.Count;j++)
      i1+=chklda.Items[j].Selected?(1):(0);
     if(i1==0)
     {
      this.lblwarning.Text=" 第"+lbltmxh.Text+"题还没有答";
      return 0;
     }
    }//end if
    
   }
   return 1;
  }

  private void btnSumbit_Click(object sender, System.EventArgs e)
  {
   if(checkExam()<=0)
   {
    return;
   }
   try 
   {
    DataSet ds;
    //保存主表数据
    String strSql="select * from dcdaan";
    ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql);
    strSql="select * from dcren";
    ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql);
    strSql="select * from dcmaster where dcid="+ int.Parse(txtdcid.Text)+"";
    ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql);
    strSql="";

    // Both time columns get today's short date, and DCbz is always '1'.
    strSql="insert into dcmaster(DCid,DCRenid,DCxm,DCcjsj,DCwcsj,DCip,DCbz) values("+
     int.Parse(txtdcid.Text)+
     ","+
     int.Parse(this.Session["Gmis_LoginUserId"].ToString())+
     ",'"+
     this.Session["Gmis_LoginUserName"].ToString().Replace("'","''")+
     "','"+
     DateTime.Now.ToShortDateString()+"','"+
     DateTime.Now.ToShortDateString()+"','"+
     Request.UserHostAddress.ToString().Replace("'","''")+ "','1')";
    SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strSql);

    // The new attempt is taken as this user's dcmaster row for this survey with the highest DCcjid.
    // Its dccjid and dcid tag every answer row below.
    ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dcmaster where dcrenid="+int.Parse(this.Session["Gmis_LoginUserId"].ToString())+" and dcid="+int.Parse(txtdcid.Text)+" order by DCcjid desc");
    string dccjid=ds.Tables[0].Rows[0]["dccjid"].ToString();
    string dcid=ds.Tables[0].Rows[0]["dcid"].ToString();
    for(int i=0;i<this.dltm.Items.Count;i++)
    {
     string strda="";//用户答案
     string zxda="";//用户填写的附加答案
     //用户附加答案
     TextBox txtda1=(TextBox)dltm.Items[i].FindControl("txtda1");
     //题目答案
     Label lbltmxh =(Label)dltm.Items[i].FindControl("lbltmxh");
     Label lbltmlx =(Label)dltm.Items[i].FindControl("lbltmlx");
     Label lbltmid =(Label)dltm.Items[i].FindControl("lbltmid");
     switch(lbltmlx.Text)
     {
        //单项选择
      case "1":
       RadioButtonList radlda=(RadioButtonList)dltm.Items[i].FindControl("radlda");
       // For radio lists, the value of the selected item is kept, for example "b".
       for(int j=0;j<radlda.Items.Count;j++)
        if(radlda.Items[j].Selected) 
         strda=radlda.Items[j].Value;
       if(txtda1.Text.Trim()!="")
        zxda=txtda1.Text.Trim();
       break;
        //多项选择
      case "2":
       CheckBoxList chklda=(CheckBoxList)dltm.Items[i].FindControl("chklda");
       // Checked values are joined with commas and the trailing comma is dropped, so a and c give
       // "a,c".
       for(int j=0;j<chklda.Items.Count;j++)
        if(chklda.Items[j].Selected) 
         strda +=chklda.Items[j].Value+",";
       if(strda.Length>0)
        strda=strda.Substring(0,strda.Length-1);
       if(txtda1.Text.Trim()!="")
        zxda=txtda1.Text.Trim();       
       break;
      default:
       break;
     }
     //插入一条
     string sql="";
       // One answer row is written per question, including questions of other types, which get
       // empty answer strings.
       sql ="insert into dcdaan(DCda,DCzxda,DCtmid,DCcjid,DCid) values ('"+
        strda.Replace("'","''")+"','"+zxda.Replace("'","''")+"',"+int.Parse(lbltmid.Text)+","+dccjid+","+dcid+")";
       SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sql);
    }
    

     try
     {
      Response.Redirect("SurveyDetail.aspx?dcid="+dcid.ToString());
     }
     catch(Exception ex)
     {
      this.lblwarning.Text=ex.Message+"<br> 提交时遇到故障,可能是因为网络繁忙!请过一会再提交!";
      return;
     }
   }
   catch(Exception E) 
   {
    // A failure shows the message and leaves the user on the page; rows inserted before the
    // failure are not removed here.
    this.lblwarning.Text=E.Message+"<br> 提交时遇到故障,可能是因为网络繁忙!请过一会再提交!";
    return;
   }
   this.btnSumbit.Visible =false;
  }

}
}
