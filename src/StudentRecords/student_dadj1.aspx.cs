/*
 * Records which archive documents have been received for one or more students, whose ids come
 * comma-separated in the "xh" query value. Page_Load reads the admission type from "pylbm" and
 * shows either the two archive rows (type "11") or the directed-training row. cmdAdd_Click saves
 * the twelve checkbox states as '1'/'0' flags and leaves the submit fields null. Linkbutton1_Click
 * first insists on the required documents for that admission type, then writes the same flags plus
 * today's date and a submitted flag of '1'. Both handlers replace each student's row inside one
 * transaction, so either every listed student is written or none is.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient; 
using GmisData;

namespace Gmis.StudentRecords
{
	public class student_dadj1 : Nsoft.Common.PageBase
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
		protected System.Web.UI.HtmlControls.HtmlTableRow ArchiveRow;
		protected System.Web.UI.HtmlControls.HtmlTableRow ArchiveSecondaryRow;
		protected System.Web.UI.HtmlControls.HtmlTableRow DirectedRow;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.TextBox RemarkTextBox;
		protected System.Web.UI.WebControls.CheckBox CheckBox4;
		protected System.Web.UI.WebControls.HyperLink HyperLink1;
		/// <summary>
		/// Filled from the query string on every request rather than from view state, so postback
		/// handlers see the same value as the first load; empty when "pylbm" is absent.
		/// </summary>
		protected string AdmissionTypeCode;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			AdmissionTypeCode=ts.IsNull(Request.QueryString["pylbm"],"").ToString();
			if (!Page.IsPostBack)
			{
				// Client-side confirmation warning that submitted records cannot be changed;
				// returning false from it cancels the postback.
				Linkbutton1.Attributes.Add("onclick","return confirm('提交后不可以修改，确定吗？')");
				// Only "11" shows the archive rows; any other value, including empty, shows the
				// directed row instead, matching the checks in Linkbutton1_Click.
				if (AdmissionTypeCode=="11")
				{
					ArchiveRow.Visible=true;
					ArchiveSecondaryRow.Visible=true;
					DirectedRow.Visible=false;
				}
				else
				{
					ArchiveRow.Visible=false;
					ArchiveSecondaryRow.Visible=false;
					DirectedRow.Visible=true;
				}
			}
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			string strxh = Request.QueryString["xh"];
			// "a,b" yields two ids, and a trailing comma yields an empty id that still gets a row;
			// a missing "xh" throws here, before any connection opens.
			string[] strxh1 = strxh.Split(',');
			SqlConnection conn = new SqlConnection(DbConfig.GetSetting());
			conn.Open();
			// One transaction spans all students so a failure on any id undoes the rows already
			// written for earlier ids.
			SqlTransaction myTrans = conn.BeginTransaction();
			try
			{
				for(int i=0;i<strxh1.Length ;i++)
				{
					string sql="";
					// Delete-then-insert replaces any existing row for the student, so saving
					// twice leaves one row.
					sql = sql + "delete from xj_dadj where xh=@xh insert into xj_dadj(xh,lqdjb,xjclcl,jccl,rdtcl,cjd,syxwjds,dbwyhjy," ;
					sql = sql + "byyjsdjb,bdzcg,xwzs,byzs,fhbj,tjsj,tjbj,bz) select @xh," ;
					// Each box appends a quoted flag and comma in column order, so CheckBox1 fills
					// lqdjb and CheckBox12 fills fhbj.
					if (CheckBox1.Checked)
						sql= sql + "'1'," ;
					else
						sql= sql + "'0'," ;
					if (CheckBox2.Checked)
						sql =sql +"'1'," ;
					else
						sql =sql +"'0'," ;
					if (CheckBox3.Checked)
						sql =sql +"'1'," ;
					else
						sql =sql +"'0'," ;
					if (CheckBox4.Checked)
						sql =sql +"'1'," ;
					else
						sql =sql +"'0'," ;
					if (CheckBox5.Checked)
						sql =sql +"'1'," ;
					else
						sql =sql +"'0'," ;
					if (CheckBox6.Checked)
						sql =sql +"'1'," ;
					else
						sql =sql +"'0'," ;
					if (CheckBox7.Checked)
						sql =sql +"'1'," ;
					else
						sql =sql +"'0'," ;
					if (CheckBox8.Checked)
						sql =sql +"'1'," ;
					else
						sql =sql +"'0'," ;
					if (CheckBox9.Checked)
						sql =sql +"'1'," ;
					else
						sql =sql +"'0'," ;
					if (CheckBox10.Checked)
						sql =sql +"'1'," ;
					else
						sql =sql +"'0'," ;
					if (CheckBox11.Checked)
						sql =sql +"'1'," ;
					else
						sql =sql +"'0'," ;
					if (CheckBox12.Checked)
						sql =sql +"'1'," ;
					else
						sql =sql +"'0' ," ;
					// Null tjsj and tjbj leave the record as an unsubmitted save; the remark goes
					// in as a parameter.
					sql = sql + "null,null,@bz " ;
					SqlCommand cmd = new SqlCommand(sql, conn, myTrans);
					cmd.Parameters.Add(new SqlParameter("@xh", strxh1[i]));
					cmd.Parameters.Add(new SqlParameter("@bz", RemarkTextBox.Text));
					cmd.ExecuteNonQuery();
				}
				myTrans.Commit();
				PageCtrl.ShowMessage(this, "保存成功!");
			}
			catch(Exception ee)
			{
				// Rollback discards every student's change from this click, and the database error
				// text is shown to the user.
				myTrans.Rollback();
				PageCtrl.ShowMessage(this, ee.Message);
			}
			finally
			{
				conn.Close();
			}
		}

		private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(Request.QueryString["returnPage"]!=null )
			{
				string nextpage =Request.QueryString["returnPage"].ToString();
				// Redirects only when returnPage is present and local; otherwise the click does
				// nothing.
				if (IsLocalUrl(nextpage))
					Response.Redirect(nextpage,true);
			}
		
		}

		/// <summary>
		/// Rejects empty input, protocol-relative or backslash-led paths, and anything that parses
		/// as an absolute URI.
		/// </summary>
		private static bool IsLocalUrl(string url)
		{
			if (url == null || url.Trim().Length == 0)
				return false;
			url = url.Trim();
			if (url.StartsWith("//") || url.StartsWith("/\\") || url.StartsWith("\\"))
				return false;
			Uri absolute;
			if (Uri.TryCreate(url, UriKind.Absolute, out absolute))
				return false;
			// Because && binds tighter than ||, a URL passes if it has no colon, or if its first
			// colon comes after the first '/', '?' or '#'; "list.aspx?t=a:b" passes (colon 12, '?'
			// 9), while "x:y" fails since it has a colon but no separator.
			return url.IndexOf(':') < 0 || url.IndexOf(':') > url.IndexOfAny(new char[] { '/', '?', '#' }) && url.IndexOfAny(new char[] { '/', '?', '#' }) >= 0;
		}

		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
			string str="";
			string str1="";
			string str2="";
			// These six documents are required for every admission type; each missing one adds its
			// own line to the message.
			if (!CheckBox1.Checked)
				str=str + "录取登记表未接收\\n\\r";
			if (!CheckBox8.Checked)
				str=str+ "毕业研究生登记表未接收\\n\\r";
			if (!CheckBox7.Checked)
				str=str+"答辩委员会决议（复印件）未接收\\n\\r";
			if (!CheckBox5.Checked)
				str=str+"成绩单未接收\\n\\r";
			if (!CheckBox6.Checked)
				str=str+"授予学位决定书未接收\\n\\r";
			if (!CheckBox9.Checked)
				str=str+"报到证存根未接收\\n\\r";

			// Type "11" also needs CheckBox12, other types need CheckBox10 and CheckBox11;
			// CheckBox2 to CheckBox4 are never required.
			if (AdmissionTypeCode=="11")
			{
				if (!CheckBox12.Checked)
					str1="档案未接收\\n\\r";
			}
			else
			{
				if (!CheckBox10.Checked)
					str1="定向、委培研究生学位证（原件）未接收\\n\\r";
				if (!CheckBox11.Checked)
					str1=str1+"定向、委培研究生毕业证（原件）未接收\\n\\r";
			}
			str2=str+str1;
			// Any missing document blocks the whole submission, so no student in the list is
			// written.
			if (str2.Length>0)
				PageCtrl.ShowMessage(this, str2.ToString() +  "不可以提交！");
			else
			{
				string strxh = Request.QueryString["xh"];
				string[] strxh1 = strxh.Split(',');
				SqlConnection conn = new SqlConnection(DbConfig.GetSetting());
				conn.Open();
				SqlTransaction myTrans = conn.BeginTransaction();
				try
				{
					for(int i=0;i<strxh1.Length ;i++)
					{
						string sql="";
						sql = sql + "delete from xj_dadj where xh=@xh insert into xj_dadj(xh,lqdjb,xjclcl,jccl,rdtcl,cjd,syxwjds,dbwyhjy," ;
						sql = sql + "byyjsdjb,bdzcg,xwzs,byzs,fhbj,tjsj,tjbj,bz) select @xh," ;
						if (CheckBox1.Checked)
							sql= sql + "'1'," ;
						else
							sql= sql + "'0'," ;
						if (CheckBox2.Checked)
							sql =sql +"'1'," ;
						else
							sql =sql +"'0'," ;
						if (CheckBox3.Checked)
							sql =sql +"'1'," ;
						else
							sql =sql +"'0'," ;
						if (CheckBox4.Checked)
							sql =sql +"'1'," ;
						else
							sql =sql +"'0'," ;

						if (CheckBox5.Checked)
							sql =sql +"'1'," ;
						else
							sql =sql +"'0'," ;
						if (CheckBox6.Checked)
							sql =sql +"'1'," ;
						else
							sql =sql +"'0'," ;
						if (CheckBox7.Checked)
							sql =sql +"'1'," ;
						else
							sql =sql +"'0'," ;
						if (CheckBox8.Checked)
							sql =sql +"'1'," ;
						else
							sql =sql +"'0'," ;
						if (CheckBox9.Checked)
							sql =sql +"'1'," ;
						else
							sql =sql +"'0'," ;
						if (CheckBox10.Checked)
							sql =sql +"'1'," ;
						else
							sql =sql +"'0'," ;
						if (CheckBox11.Checked)
							sql =sql +"'1'," ;
						else
							sql =sql +"'0'," ;
						if (CheckBox12.Checked)
							sql =sql +"'1'," ;
						else
							sql =sql +"'0' ," ;
						// tjsj gets today's server date as yyyy-MM-dd and tjbj gets '1', marking
						// the record as submitted.
						sql = sql + "'" +System.DateTime.Now.ToString("yyyy-MM-dd")+"','1',@bz " ;
						SqlCommand cmd = new SqlCommand(sql, conn, myTrans);
						cmd.Parameters.Add(new SqlParameter("@xh", strxh1[i]));
						cmd.Parameters.Add(new SqlParameter("@bz", RemarkTextBox.Text));
						cmd.ExecuteNonQuery();
					}
					myTrans.Commit();
					PageCtrl.ShowMessage(this, "提交成功!");
				}
				catch(Exception ee)
				{
					myTrans.Rollback();
					PageCtrl.ShowMessage(this, ee.Message);
				}
				finally
				{
					conn.Close();
				}
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// Handlers are attached before base.OnInit so Page_Load and the click events are wired
			// before the page raises them.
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
	}
}
