/*
 * Tracks which of twelve archive items have been received for one student, identified by the
 * studentid query value. On first load it reads a category code from table xj, keeps it in a field
 * and in ViewState, uses it to choose which table rows are shown, and then fills the checkboxes
 * and the remark box from the student's xj_dadj row. Both buttons rebuild that row with one
 * delete-then-insert SQL batch. cmdAdd saves with tjsj and tjbj left null. Linkbutton1 first
 * requires the mandatory items to be checked, then writes today's date and '1' into those two
 * columns.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
 
 
using Belbedor.Common;

namespace Gmis.StudentRecords
{
	public class student_dadj : PageBase
	{
		protected System.Web.UI.WebControls.CheckBox CheckBox1;
		protected System.Web.UI.WebControls.CheckBox CheckBox2;
		protected System.Web.UI.WebControls.CheckBox CheckBox3;
		protected System.Web.UI.WebControls.CheckBox CheckBox5;
		protected System.Web.UI.WebControls.CheckBox CheckBox6;
		protected System.Web.UI.WebControls.CheckBox CheckBox7;
		protected System.Web.UI.WebControls.CheckBox CheckBox8;
		protected System.Web.UI.WebControls.CheckBox CheckBox9;
		protected System.Web.UI.WebControls.CheckBox CheckBox10;
		protected System.Web.UI.WebControls.CheckBox CheckBox11;
		protected System.Web.UI.WebControls.CheckBox CheckBox12;
        /// <summary>
        /// fdx and fdx1 are shown, and dx hidden, only for category codes 11 and 24; every other
        /// code reverses this.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlTableRow fdx;
        protected System.Web.UI.HtmlControls.HtmlTableRow fdx1;
        protected System.Web.UI.HtmlControls.HtmlTableRow dx;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.TextBox txtbz;
        /// <summary>
        /// Set only on first load, so a postback handler must read it back from ViewState["pylbm"]
        /// before using it.
        /// </summary>
        protected string pylbm;
		protected System.Web.UI.WebControls.CheckBox CheckBox4;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink HyperLink1;  
		protected System.Web.UI.WebControls.HyperLink HyperLink2;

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

			this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion      

		/// <summary>
		/// Doubles each single quote so the value can sit inside a '...' SQL literal, e.g. a'b
		/// becomes a''b; null becomes an empty string.
		/// </summary>
		private static string EscapeSql(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!this.IsPostBack)
			{
                // Returning the confirm result cancels the postback when the user declines.
                Linkbutton1.Attributes.Add("onclick", "return confirm('提交后不可以修改，确定吗？')");
                // isnull turns a null category into 11, so such students get the same layout and
                // required items as code 11. A missing studentid query value makes ToString throw
                // here.
                pylbm = GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select  isnull(pylbm,11) from xj where xh='" + EscapeSql(Request.QueryString["studentid"].ToString()) + "' ").ToString();
                // Saved so Linkbutton1_Click can choose the same required items on a later
                // postback.
                ViewState["pylbm"] = pylbm;
                if (pylbm == "11" || pylbm=="24")
                {
                    fdx.Visible = true;
                    fdx1.Visible = true;
                    dx.Visible = false;
                }
                else
                {
                    fdx.Visible = false;
                    fdx1.Visible = false;
                    dx.Visible = true;
                }
				// Bound only on first load, so posted-back checkbox states are not overwritten by
				// the stored row.
				BindData();
			}
		}
		private void BindData()
		{
			string ssql="";
			ssql += "select * from xj_dadj where xh='" + EscapeSql(Request.QueryString["studentid"].ToString())+"'";
			
			// Only the first row is read. With no row, the controls keep their markup defaults.
			DataTable dt=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, ssql).Tables[0];
			if( dt.Rows.Count>0)
			{
				// A column value of "1" checks the box; any other value, including DBNull (which
				// gives an empty string), unchecks it.
				if (dt.Rows[0]["lqdjb"].ToString()=="1") CheckBox1.Checked=true; else CheckBox1.Checked=false;
				if (dt.Rows[0]["xjclcl"].ToString()=="1") CheckBox2.Checked=true; else CheckBox2.Checked=false;
				if (dt.Rows[0]["jccl"].ToString()=="1") CheckBox3.Checked=true; else CheckBox3.Checked=false;
				if (dt.Rows[0]["rdtcl"].ToString()=="1") CheckBox4.Checked=true; else CheckBox4.Checked=false;
				if (dt.Rows[0]["cjd"].ToString()=="1") CheckBox5.Checked=true; else CheckBox5.Checked=false;
				if (dt.Rows[0]["syxwjds"].ToString()=="1") CheckBox6.Checked=true; else CheckBox6.Checked=false;
				if (dt.Rows[0]["dbwyhjy"].ToString()=="1") CheckBox7.Checked=true; else CheckBox7.Checked=false;
				if (dt.Rows[0]["byyjsdjb"].ToString()=="1") CheckBox8.Checked=true; else CheckBox8.Checked=false;
				if (dt.Rows[0]["bdzcg"].ToString()=="1") CheckBox9.Checked=true; else CheckBox9.Checked=false;
				if (dt.Rows[0]["xwzs"].ToString()=="1") CheckBox10.Checked=true; else CheckBox10.Checked=false;
				if (dt.Rows[0]["byzs"].ToString()=="1") CheckBox11.Checked=true; else CheckBox11.Checked=false;
				if (dt.Rows[0]["fhbj"].ToString()=="1") CheckBox12.Checked=true; else CheckBox12.Checked=false;
				txtbz.Text=dt.Rows[0]["bz"].ToString();
			}

		}
		
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
		string ssql="";
		// The delete and insert run as one batch, so the student ends with exactly one row. The
		// column list must stay in step with the values appended below: xh, then CheckBox1 to
		// CheckBox12 in column order lqdjb through fhbj, then tjsj, tjbj and bz.
		ssql += "delete from xj_dadj where xh='"+ EscapeSql(Request.QueryString["studentid"]) +
			"' insert into xj_dadj(xh,lqdjb,xjclcl,jccl,rdtcl,cjd,syxwjds,dbwyhjy,";
		ssql += "byyjsdjb,bdzcg,xwzs,byzs,fhbj,tjsj,tjbj,bz) select '"+ EscapeSql(Request.QueryString["studentid"]) +"',";
		// Each flag adds '1' or '0' with a trailing comma, so the twelfth value's comma leads into
		// tjsj.
		if (CheckBox1.Checked) ssql +="'1',";else ssql +="'0',";
		if (CheckBox2.Checked) ssql +="'1',";else ssql +="'0',";
		if (CheckBox3.Checked) ssql +="'1',";else ssql +="'0',";
		if (CheckBox4.Checked) ssql +="'1',";else ssql +="'0',";
		if (CheckBox5.Checked) ssql +="'1',";else ssql +="'0',";
		if (CheckBox6.Checked) ssql +="'1',";else ssql +="'0',";
		if (CheckBox7.Checked) ssql +="'1',";else ssql +="'0',";
		if (CheckBox8.Checked) ssql +="'1',";else ssql +="'0',";
		if (CheckBox9.Checked) ssql +="'1',";else ssql +="'0',";
		if (CheckBox10.Checked) ssql +="'1',";else ssql +="'0',";
		if (CheckBox11.Checked) ssql +="'1',";else ssql +="'0',";
		if (CheckBox12.Checked) ssql +="'1',";else ssql +="'0' ,";
        // Plain saving leaves tjsj and tjbj null. Only Linkbutton1_Click fills them.
        ssql += "null,null,'" + EscapeSql(txtbz.Text) + "' " ;
		
		  // Any exception shows the generic failure message, and the exception detail is
		  // discarded.
		  try
                {
		            GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(), CommandType.Text, ssql);
                    PageCtrl.ShowMessage(this, "保存成功！");
                }

                catch
                {
                    PageCtrl.ShowMessage(this, "保存不成功，请联系管理员！");
                }
		}
		/// <summary>
		/// Redirects to the returnPage query value, ending the response, and does nothing when that
		/// value is absent.
		/// </summary>
		private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
		   if ( Request.QueryString["returnPage"] != null)
			{
				string returnPage = Request.QueryString["returnPage"].ToString();
                Response.Redirect(returnPage, true);
			}
  
		}

		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
            // Convert.ToString gives "" when ViewState holds nothing, and that takes the else
            // branch below.
            pylbm = Convert.ToString(ViewState["pylbm"]);
            string strtsinfo = "";
            string strtsinfo1 = "";
            string strtsinfo2 = "";
			// Each unchecked required item adds one message line. CheckBox2, CheckBox3 and
			// CheckBox4 are never required. The escaped \\n\\r puts the literal characters
			// backslash-n backslash-r into the C# string, not real line breaks.
			if (!CheckBox1.Checked) strtsinfo += "录取登记表未接收\\n\\r";
            if (!CheckBox8.Checked) strtsinfo += "毕业研究生登记表未接收\\n\\r";
            if (!CheckBox7.Checked) strtsinfo += "答辩委员会决议（复印件）未接收\\n\\r";
		    if (!CheckBox5.Checked) strtsinfo += "成绩单未接收\\n\\r";
			if (!CheckBox6.Checked) strtsinfo += "授予学位决定书未接收\\n\\r";
			if (!CheckBox9.Checked) strtsinfo += "报到证存根未接收\\n\\r";
            // Codes 11 and 24 also require CheckBox12. Every other code requires CheckBox10 and
            // CheckBox11 instead.
            if (pylbm == "11" || pylbm == "24")
            {
                if (!CheckBox12.Checked) strtsinfo1 = "档案未接收\\n\\r";
            }
            else
            {
                if (!CheckBox10.Checked) strtsinfo1 = "定向、委培研究生学位证（原件）未接收\\n\\r";
                if (!CheckBox11.Checked) strtsinfo1 += "定向、委培研究生毕业证（原件）未接收\\n\\r";
            }
            strtsinfo2 = strtsinfo + strtsinfo1;
			// Any single missing item blocks submission. For example, only CheckBox5 unchecked
			// yields one line followed by the refusal suffix, and nothing is written.
			if (strtsinfo2.Length>0)
				PageCtrl.ShowMessage(this, strtsinfo2.ToString()+"不可以提交！");
			else
			{
				string ssql="";
				ssql += "delete from xj_dadj where xh='"+ EscapeSql(Request.QueryString["studentid"]) +
					"' insert into xj_dadj(xh,lqdjb,xjclcl,jccl,rdtcl,cjd,syxwjds,dbwyhjy,";
				ssql += "byyjsdjb,bdzcg,xwzs,byzs,fhbj,tjsj,tjbj,bz) select '"+ EscapeSql(Request.QueryString["studentid"]) +"',";
				if (CheckBox1.Checked) ssql +="'1',";else ssql +="'0',";
				if (CheckBox2.Checked) ssql +="'1',";else ssql +="'0',";
				if (CheckBox3.Checked) ssql +="'1',";else ssql +="'0',";
				if (CheckBox4.Checked) ssql +="'1',";else ssql +="'0',";
				if (CheckBox5.Checked) ssql +="'1',";else ssql +="'0',";
				if (CheckBox6.Checked) ssql +="'1',";else ssql +="'0',";
				if (CheckBox7.Checked) ssql +="'1',";else ssql +="'0',";
				if (CheckBox8.Checked) ssql +="'1',";else ssql +="'0',";
				if (CheckBox9.Checked) ssql +="'1',";else ssql +="'0',";
				if (CheckBox10.Checked) ssql +="'1',";else ssql +="'0',";
				if (CheckBox11.Checked) ssql +="'1',";else ssql +="'0',";
				if (CheckBox12.Checked) ssql +="'1',";else ssql +="'0' ,";
				// Unlike cmdAdd_Click, this stamps tjsj with today's date as yyyy-MM-dd and sets
				// tjbj to '1'.
				ssql +=  "'"+System.DateTime.Now.ToString("yyyy-MM-dd")+"','1','"+EscapeSql(txtbz.Text)+"' " ;
              
				try
					{
						
					GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(), CommandType.Text, ssql);
                    PageCtrl.ShowMessage(this, "提交成功！");
					}

				catch
					{
                        PageCtrl.ShowMessage(this, "提交不成功，请联系管理员！");
					}
			}
		}
	}
}
