/*
 * Code-behind for a settings page that edits the single configuration row of the syspara table
 * through text boxes, paired radio buttons and two HTML editors. On the first request Page_Load
 * copies the first syspara row into the controls. cmdAdd_Click turns the controls back into one
 * UPDATE, or an INSERT when the table is empty, and then runs the p_gmis_init stored procedure.
 * The notice texts take a separate path: sm_SelectedIndexChanged loads the column picked in
 * SectionDropDown into an editor, and savesm_Click writes it back. Each SQL statement is built by
 * string concatenation, and SqlText escapes every free-text value placed in it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;

using Nsoft.Common;


namespace Gmis.SysMsg{
	/// <summary>
	/// Page class whose events are wired in InitializeComponent; it keeps no state between requests
	/// beyond what the controls carry.
	/// </summary>
	public class SystemSetting : Nsoft.Common.PageBase
	{ 
    /// <summary>
    /// Saves every general setting at once through cmdAdd_Click; the notice texts are saved by
    /// savesm instead.
    /// </summary>
    protected System.Web.UI.WebControls.LinkButton cmdAdd;
    protected System.Web.UI.WebControls.TextBox txtshsjxf;
    protected System.Web.UI.WebControls.TextBox txtjxsjxf;
    protected System.Web.UI.WebControls.TextBox txtxsbgxf;
    protected System.Web.UI.WebControls.TextBox txtydbgxf;
    /// <summary>
    /// Radio buttons come in pairs. The button without the trailing 1 stands for the stored value
    /// "1", so cmdAdd_Click writes "1" only when that button is checked and "0" otherwise.
    /// </summary>
    protected System.Web.UI.WebControls.RadioButton rdoshsj1;
    protected System.Web.UI.WebControls.RadioButton rdoshsj;
    protected System.Web.UI.WebControls.RadioButton rdojxsj1;
    protected System.Web.UI.WebControls.RadioButton rdojxsj;
    protected System.Web.UI.WebControls.RadioButton rdoxshd1;
    protected System.Web.UI.WebControls.RadioButton rdoxshd;
    protected System.Web.UI.WebControls.RadioButton rdoxsbg1;
    protected System.Web.UI.WebControls.RadioButton rdoxsbg;
    protected System.Web.UI.WebControls.RadioButton rdowxbg1;
    protected System.Web.UI.WebControls.RadioButton rdowxbg;
    protected System.Web.UI.WebControls.RadioButton rdopyjh1;
    protected System.Web.UI.WebControls.RadioButton rdopyjh;
    protected System.Web.UI.WebControls.RadioButton rdoktsq1;
    protected System.Web.UI.WebControls.RadioButton rdoktsq;
    protected System.Web.UI.WebControls.RadioButton rdodbsq1;
    protected System.Web.UI.WebControls.RadioButton rdodbsq;
    protected System.Web.UI.WebControls.RadioButton rdozskh1;
    protected System.Web.UI.WebControls.RadioButton rdozskh;
    protected System.Web.UI.WebControls.RadioButton rdolwkycg1;
    protected System.Web.UI.WebControls.RadioButton rdolwkycg;
    protected System.Web.UI.WebControls.RadioButton Radiobutton1;
    protected System.Web.UI.WebControls.RadioButton Radiobutton2;
    protected System.Web.UI.WebControls.RadioButton Radiobutton3;
    protected System.Web.UI.WebControls.RadioButton Radiobutton4;
    protected System.Web.UI.WebControls.RadioButton Radiobutton5;
    protected System.Web.UI.WebControls.RadioButton Radiobutton6;
    protected System.Web.UI.WebControls.RadioButton Radiobutton7;
    protected System.Web.UI.WebControls.RadioButton Radiobutton8;
    protected System.Web.UI.WebControls.RadioButton Radiobutton9;
    protected System.Web.UI.WebControls.RadioButton Radiobutton10;
    protected System.Web.UI.WebControls.RadioButton Radiobutton11;
    protected System.Web.UI.WebControls.RadioButton Radiobutton12;
    protected System.Web.UI.WebControls.RadioButton Radiobutton13;
    protected System.Web.UI.WebControls.RadioButton Radiobutton14;
    protected System.Web.UI.WebControls.RadioButton Radiobutton15;
    protected System.Web.UI.WebControls.RadioButton Radiobutton16;
    protected System.Web.UI.WebControls.RadioButton Radiobutton17;
    protected System.Web.UI.WebControls.RadioButton Radiobutton18;
    protected System.Web.UI.WebControls.RadioButton Radiobutton19;
    protected System.Web.UI.WebControls.RadioButton Radiobutton20;
    /// <summary>
    /// Its item values "001", "002" and "003" choose which notice column the editors load and save.
    /// </summary>
    protected System.Web.UI.WebControls.DropDownList SectionDropDown;
    /// <summary>
    /// Holds the tjpyjhsm text for section "001"; ExamNoticeEditor is shared by sections "002" and
    /// "003".
    /// </summary>
    protected HTMLEditor PlanNoticeEditor;
    protected HTMLEditor ExamNoticeEditor;
    protected System.Web.UI.WebControls.TextBox txtxxdm;
    protected System.Web.UI.WebControls.TextBox txtxxmc;
    protected System.Web.UI.WebControls.TextBox txtbxlx;
    protected System.Web.UI.WebControls.TextBox txtxzxm;
    protected System.Web.UI.WebControls.TextBox txtxxdz;
    protected System.Web.UI.WebControls.TextBox txtxwhjs;
    protected System.Web.UI.WebControls.TextBox txtxwhmc;
    protected System.Web.UI.WebControls.RadioButton rdoyjscbxh;
    protected System.Web.UI.WebControls.RadioButton rdoyjscbxh1;
    protected System.Web.UI.WebControls.RadioButton rdosfejgl;
    protected System.Web.UI.WebControls.RadioButton rdosfejgl1;
    protected System.Web.UI.WebControls.TextBox txtxhzcd;
    protected System.Web.UI.WebControls.TextBox txtyymxkcbh;
    protected System.Web.UI.WebControls.RadioButton rdosfxscj;
    protected System.Web.UI.WebControls.RadioButton rdosfxscj1;
    protected System.Web.UI.WebControls.TextBox txtpscj;
    protected System.Web.UI.WebControls.TextBox txtqmcj;
    protected System.Web.UI.WebControls.RadioButton rdocjlr;
    protected System.Web.UI.WebControls.RadioButton rdocjlr1;
    protected System.Web.UI.WebControls.TextBox txtlwsm;
    /// <summary>
    /// Row index 9, the tenth row, is shown only when the stored xxdm equals "10759".
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlTable Table4;
    protected System.Web.UI.WebControls.Label Label1;
    protected System.Web.UI.WebControls.LinkButton savesm;
    protected System.Web.UI.WebControls.RadioButton rdocjxz;
    protected System.Web.UI.WebControls.RadioButton rdocjxz1;
    protected System.Web.UI.WebControls.HyperLink lnkExit;

		
    private void Page_Load(object sender, System.EventArgs e)
    {
      // Runs only on the first request, so the three list items are added once and later postbacks
      // keep the values the user typed.
      if(!Page.IsPostBack)
      {
          SectionDropDown.Items.Add(new ListItem("提交培养计划说明","001"));
          SectionDropDown.Items.Add(new ListItem("学生网上选课说明","002"));
          SectionDropDown.Items.Add(new ListItem("研究生入学考试初试成绩查询说明","003"));
          // Section "001" is the first item and is selected by default, so only the plan editor
          // starts out visible.
          ExamNoticeEditor.Visible=false;
         // count(xxdm) counts only rows whose xxdm is not null, so a table with no rows, or with
         // only null xxdm values, leaves every control blank.
         if(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select count(xxdm) from syspara").ToString()!="0")
             {
                  // ExecuteScalar returns the first column of the first row, so this compares only
                  // the first row's xxdm.
                  if(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xxdm from syspara").ToString()=="10759")
                        Table4.Rows[9].Visible =true;
                  else
                        Table4.Rows[9].Visible =false;
                    // Only row 0 is read, even if syspara holds several rows.
                    DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from syspara").Tables[0];
                    if(dt.Rows.Count>0)
                    {
                        txtxxdm.Text=dt.Rows[0]["xxdm"].ToString();
                        txtxxmc.Text=dt.Rows[0]["xxmc"].ToString();
                        txtbxlx.Text=dt.Rows[0]["bxlx"].ToString();
                        txtxzxm.Text=dt.Rows[0]["xzxm"].ToString();
                        txtxxdz.Text=dt.Rows[0]["xxdz"].ToString();
                        txtxwhjs.Text=dt.Rows[0]["xwhjs"].ToString();
                        txtxwhmc.Text=dt.Rows[0]["xwhmc"].ToString();
                      // The if guards only the next statement. Only lwsm depends on xxdm being
                      // "10759"; all the assignments after it run for every school.
                      if(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xxdm from syspara").ToString()=="10759")
                         txtlwsm.Text=dt.Rows[0]["lwsm"].ToString();
                         // SetCheckBox gets both buttons of a pair and the stored flag text, so
                         // one call sets the whole pair from one column.
                         PageCtrl.SetCheckBox(rdoyjscbxh,rdoyjscbxh1,dt.Rows[0]["sfbxh"].ToString());
                         PageCtrl.SetCheckBox(rdosfejgl,rdosfejgl1,dt.Rows[0]["sfejgl"].ToString());
                         txtxhzcd.Text=dt.Rows[0]["xhlen"].ToString();
                         txtyymxkcbh.Text=dt.Rows[0]["yymxkcbh"].ToString();
                         PageCtrl.SetCheckBox(rdosfxscj,rdosfxscj1,dt.Rows[0]["cjdsfxsbjg"].ToString());
                         txtpscj.Text=dt.Rows[0]["pscj"].ToString();//平时成绩所占比例
                         txtqmcj.Text=dt.Rows[0]["qmcj"].ToString();//期末成绩所占比例
                         PageCtrl.SetCheckBox(rdocjlr,rdocjlr1,dt.Rows[0]["cjlr"].ToString());
                        PageCtrl.SetCheckBox(rdocjxz,rdocjxz1,dt.Rows[0]["cjxz"].ToString());
                         txtshsjxf.Text=dt.Rows[0]["shsjxf"].ToString();
                         txtjxsjxf.Text=dt.Rows[0]["jxsjxf"].ToString();
                         txtxsbgxf.Text=dt.Rows[0]["zxsbgxf"].ToString();
                         txtydbgxf.Text=dt.Rows[0]["wxydbgxf"].ToString();
                         PageCtrl.SetCheckBox(rdoshsj,rdoshsj1,dt.Rows[0]["shsjdssh"].ToString());
                         PageCtrl.SetCheckBox(rdojxsj,rdojxsj1,dt.Rows[0]["jxsjdssh"].ToString());
                         PageCtrl.SetCheckBox(rdoxshd,rdoxshd1,dt.Rows[0]["cjxshddssh"].ToString());
                         PageCtrl.SetCheckBox(rdoxsbg,rdoxsbg1,dt.Rows[0]["zxsbgdssh"].ToString());
                         PageCtrl.SetCheckBox(rdowxbg,rdowxbg1,dt.Rows[0]["wxydbgdssh"].ToString());
                         PageCtrl.SetCheckBox(rdopyjh,rdopyjh1,dt.Rows[0]["pyjhdssh"].ToString());
                         PageCtrl.SetCheckBox(rdoktsq,rdoktsq1,dt.Rows[0]["ktsqdssh"].ToString());
                         PageCtrl.SetCheckBox(rdodbsq,rdodbsq1,dt.Rows[0]["dbsqdssh"].ToString());
                         PageCtrl.SetCheckBox(rdozskh,rdozskh1,dt.Rows[0]["zqkhdssh"].ToString());
                         PageCtrl.SetCheckBox(rdolwkycg,rdolwkycg1,dt.Rows[0]["lwjkydssh"].ToString());
                         // Only the "001" notice is loaded here; the other two are loaded when the
                         // dropdown selection changes.
                         PlanNoticeEditor.Text=dt.Rows[0]["tjpyjhsm"].ToString();

                    }
             }
      }

		}

    /// <summary>
    /// Makes text usable inside a single-quoted SQL literal by doubling each apostrophe. For
    /// example, it's becomes it''s. Null becomes an empty string, so a call never throws.
    /// </summary>
    private static string SqlText(string value)
    {
      if(value==null)
        return "";
      return value.Replace("'","''");
    }

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent must run before base.OnInit so that the Load and click handlers are
		/// attached before those events fire.
		/// </summary>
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
            this.SectionDropDown.SelectedIndexChanged +=new EventHandler(sm_SelectedIndexChanged);
            this.savesm.Click +=new EventHandler(savesm_Click);

			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion



    /// <summary>
    /// Builds and runs one statement from the current control values. The existing row count picks
    /// between UPDATE and INSERT.
    /// </summary>
    private void cmdAdd_Click(object sender, System.EventArgs e)
    {
               // The DataTable is read only to learn whether a row exists; none of its values are
               // used.
               DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from syspara").Tables[0];
                 // Every flag starts as "0" and becomes "1" only when its pair's first button is
                 // checked. Some local names differ from their columns: sfxczjjg is written to
                 // sfejgl, sfczzh to cjxz, sfxscj to cjdsfxsbjg and sfmr to cjlr.
                 string sfxczjjg="0";
                 string sfbxh="0";
                 string sfmr="0";
                 string shsjdssh="0";
                 string jxsjdssh="0";
                 string cjxshddssh="0";
                 string zxsbgdssh="0";
                 string wxydbgdssh="0";
                 string pyjhdssh="0";
                 string ktsqdssh="0";
                 string dbsqdssh="0";
                 string zqkhdssh="0";
                 string lwjkydssh="0";
                 string sfxscj="0";
                 string sfczzh="0";
                 string sql="";
                if(rdosfejgl.Checked)
                    sfxczjjg="1";
                if(rdoyjscbxh.Checked)
                    sfbxh="1";
                if(rdoshsj.Checked)
                    shsjdssh="1";
                if(rdojxsj.Checked)
                    jxsjdssh="1";
                if(rdoxshd.Checked)
                    cjxshddssh="1";
                if(rdoxsbg.Checked)
                    zxsbgdssh="1";
                if(rdowxbg.Checked)
                    wxydbgdssh="1";
                if(rdopyjh.Checked)
                    pyjhdssh="1";
                if(rdoktsq.Checked)
                    ktsqdssh="1";
                if(rdodbsq.Checked)
                    dbsqdssh="1";
                if(rdozskh.Checked)
                    zqkhdssh="1";
                if(rdolwkycg.Checked)
                    lwjkydssh="1";
                if(rdosfxscj.Checked)
                    sfxscj="1";
                if(rdocjxz.Checked)
                    sfczzh="1";
                // When this mode is on, both percentage boxes must be filled in. An empty box
                // shows a message and returns before any SQL runs, so p_gmis_init is skipped as
                // well.
                if(rdocjlr.Checked)
                 {
                    sfmr="1";
                    if(txtpscj.Text.Trim()=="")        //如果平时成绩所占百分比为空，提示信息 
                        {
                            PageCtrl.ShowMessage(this,"平时成绩所占百分比不能为空！");
                            return;
                        }
                    if(txtqmcj.Text.Trim()=="")        //如果期末成绩所占百分比为空，提示信息 
                        {
                            PageCtrl.ShowMessage(this,"期末成绩所占百分比不能为空！");
                            return;
                        }
                 }
                 else
                 {
                    // With the mode off, both percentages are forced to "0". The boxes are
                    // overwritten too, so the user sees the value that gets stored.
                    sfmr="0";
                    txtpscj.Text="0";
                    txtqmcj.Text="0";
                 }

                 // With at least one row present, an UPDATE is sent. It has no WHERE clause, so it
                 // changes every row in syspara.
                 if(dt.Rows.Count>0)
                 {
                       // Most text values are trimmed, but txtxxdz and txtjxsjxf are stored
                       // exactly as typed.
                       sql=sql+"Update syspara set xxdm='"+SqlText(txtxxdm.Text.Trim())+"',xxmc='"+SqlText(txtxxmc.Text.Trim())+"',";
                       sql=sql+"xxdz='"+SqlText(txtxxdz.Text)+"',";
                       sql=sql+"xzxm='"+SqlText(txtxzxm.Text.Trim())+"',bxlx='"+SqlText(txtbxlx.Text.Trim())+"',xwhjs='"+SqlText(txtxwhjs.Text.Trim())+"',";
                       sql=sql+"xwhmc='"+SqlText(txtxwhmc.Text.Trim())+"',sfejgl='"+sfxczjjg+"',sfbxh='"+sfbxh+"',xhlen='"+SqlText(txtxhzcd.Text.Trim())+"',";
                       sql=sql+"shsjxf='"+SqlText(txtshsjxf.Text.Trim())+"',jxsjxf='"+SqlText(txtjxsjxf.Text)+"',zxsbgxf='"+SqlText(txtxsbgxf.Text.Trim())+"',";
                       sql=sql+"wxydbgxf='"+SqlText(txtydbgxf.Text.Trim())+"',shsjdssh='"+shsjdssh+"',jxsjdssh='"+jxsjdssh+"',cjxshddssh='"+cjxshddssh+"',";
                       sql=sql+"zxsbgdssh='"+zxsbgdssh+"',wxydbgdssh='"+wxydbgdssh+"',pyjhdssh='"+pyjhdssh+"',cjxz='"+sfczzh+"',";
		               sql=sql+"ktsqdssh='"+ktsqdssh+"',dbsqdssh='"+dbsqdssh+"',zqkhdssh='"+zqkhdssh+"',lwjkydssh='"+lwjkydssh+"',";
		               // The UPDATE leaves tjpyjhsm, xswsxksm and rxkscscjsm untouched; those
		               // texts change only through savesm_Click.
		               sql=sql+"yymxkcbh='"+SqlText(txtyymxkcbh.Text.Trim())+"',cjdsfxsbjg='"+sfxscj+"',pscj='"+SqlText(txtpscj.Text.Trim())+"',qmcj='"+SqlText(txtqmcj.Text.Trim())+"',cjlr='"+sfmr+"'";
                       // The xxdm used here is the value already stored, not the one being saved.
                       // So a school code changed in this same request only affects lwsm on the
                       // next save.
                       if(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xxdm from syspara").ToString()=="10759")
                           sql=sql+",lwsm='"+SqlText(txtlwsm.Text)+"'";
                       SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sql);
                       PageCtrl.ShowMessage(this.Page,"保存成功!"); 
                 }
                 else
                 {
                       // The INSERT branch runs only when syspara is empty. It also seeds tjpyjhsm
                       // and rxkscscjsm from the two editors; xswsxksm is not in its column list.
                       sql=sql+" Insert Into syspara (xxdm,xxmc,xxdz,xzxm,bxlx,xwhjs,xwhmc,sfejgl,sfbxh,xhlen,shsjxf,jxsjxf,zxsbgxf,wxydbgxf,shsjdssh,jxsjdssh,cjxshddssh,zxsbgdssh,wxydbgdssh,pyjhdssh,ktsqdssh,dbsqdssh,zqkhdssh,lwjkydssh,yymxkcbh,cjdsfxsbjg,tjpyjhsm,rxkscscjsm,pscj,qmcj,cjlr,cjxz) select '"+SqlText(txtxxdm.Text.Trim())+"','"+SqlText(txtxxmc.Text.Trim())+"',";
                       sql=sql+"'"+SqlText(txtxxdz.Text)+"','"+SqlText(txtxzxm.Text.Trim())+"','"+SqlText(txtbxlx.Text.Trim())+"','"+SqlText(txtxwhjs.Text.Trim())+"',";
                       sql=sql+"'"+SqlText(txtxwhmc.Text.Trim())+"','"+sfxczjjg+"','"+sfbxh+"','"+SqlText(txtxhzcd.Text.Trim())+"',";
                       sql=sql+"'"+SqlText(txtshsjxf.Text.Trim())+"','"+SqlText(txtjxsjxf.Text)+"','"+SqlText(txtxsbgxf.Text.Trim())+"','"+SqlText(txtydbgxf.Text.Trim())+"',";
                       sql=sql+"'"+shsjdssh+"','"+jxsjdssh+"','"+cjxshddssh+"','"+zxsbgdssh+"','"+wxydbgdssh+"','"+pyjhdssh+"',";
 		               sql=sql+"'"+ktsqdssh+"','"+dbsqdssh+"','"+zqkhdssh+"','"+lwjkydssh+"','"+SqlText(txtyymxkcbh.Text.Trim())+"','"+sfxscj+"',";
		               sql=sql+"'"+SqlText(PlanNoticeEditor.Text)+"','"+SqlText(ExamNoticeEditor.Text)+"','"+SqlText(txtpscj.Text.Trim())+"','"+SqlText(txtqmcj.Text.Trim())+"','"+sfmr+"'";
                       if(ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xxdm from syspara"),"").ToString()=="10759")
                           sql=sql+",'"+SqlText(txtlwsm.Text)+"'";
                       // cjxz is the last column in the list, so its value is appended after the
                       // optional lwsm value.
                       sql=sql+",'"+sfczzh+"' ";
                       SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sql);
                       PageCtrl.ShowMessage(this.Page,"保存成功!"); 
                 }
                       // Runs after either branch, and only when the percentage check above has
                       // passed.
                       SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_gmis_init"); 
    }

        /// <summary>
        /// Shows the editor for the chosen section and reloads that section's text from the
        /// database. If syspara has no rows, the editor keeps whatever text it already had.
        /// </summary>
        private void sm_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only "001" uses PlanNoticeEditor. Any other value, including "003" and anything
            // unexpected, goes to ExamNoticeEditor.
            if(SectionDropDown.SelectedValue=="001") 
           {       
                PlanNoticeEditor.Visible=true;
                ExamNoticeEditor.Visible=false;
                DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select  tjpyjhsm from syspara").Tables[0];
                if(dt.Rows.Count>0)
                    PlanNoticeEditor.Text=dt.Rows[0]["tjpyjhsm"].ToString();
            }
            else
            {
              PlanNoticeEditor.Visible=false;
              ExamNoticeEditor.Visible=true; 
              DataTable dt;
              if(SectionDropDown.SelectedValue=="002") 
              {
                   dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select  xswsxksm from syspara").Tables[0];
                   if(dt.Rows.Count>0)
                       ExamNoticeEditor.Text=dt.Rows[0]["xswsxksm"].ToString();
              }
              else
              {
                   // Every value other than "001" and "002" reaches this branch and loads
                   // rxkscscjsm.
                   dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select  rxkscscjsm from syspara").Tables[0];
                   if(dt.Rows.Count>0)
                       ExamNoticeEditor.Text=dt.Rows[0]["rxkscscjsm"].ToString();
              }   
            }
        }
        /// <summary>
        /// Writes the visible editor's text to the column matching the current selection. The
        /// branches mirror sm_SelectedIndexChanged, so the text is saved to the column it was
        /// loaded from.
        /// </summary>
        private void savesm_Click(object sender, EventArgs e)
        {
             string sql="";
             if(SectionDropDown.SelectedValue=="001") 
             {
                 // With no WHERE clause this updates every row. When syspara is empty no row
                 // changes, yet the success message is still shown.
                 sql=sql+"Update syspara set tjpyjhsm='"+SqlText(PlanNoticeEditor.Text)+"'";
                 SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sql);
                 PageCtrl.ShowMessage(this.Page,"保存成功!");         
             }
             else
             {
                // "002" saves to xswsxksm, and every other value saves to rxkscscjsm. Both read
                // ExamNoticeEditor, which these two sections share.
                if(SectionDropDown.SelectedValue=="002") 
                   sql=sql+"Update syspara set xswsxksm='"+SqlText(ExamNoticeEditor.Text)+"' ";
                else
                   sql=sql+"Update syspara set rxkscscjsm='"+SqlText(ExamNoticeEditor.Text)+"'";
                SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sql);
                 PageCtrl.ShowMessage(this.Page,"保存成功!");         
             
             }
        }
         
	}


}
