/*
 * Adds, edits or shows one student loan record in table xj_dkxxb, with the mode taken from the
 * Action query value. Action "0" clears the form for a new record; otherwise the record named by
 * the id query value is loaded, and webFace then locks fields for "1" or "2". On submit,
 * cmdAdd_Click requires the total amount to equal the sum of the three yearly amounts. It then
 * either checks that the student number exists in xj and inserts, or updates by id, and finally
 * redirects to student_lendmoney.aspx. Changing the student number looks up and shows the
 * student's name.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;
using LogicLayer;
using Infragistics.WebUI.WebDataInput;
namespace Gmis.StudentRecords
{
	public class student_lendtaskAction : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.TextBox txtxh;
		protected System.Web.UI.WebControls.TextBox txtxm;
		protected System.Web.UI.WebControls.DropDownList dlistdklx;
		protected System.Web.UI.WebControls.TextBox txtnd1;
		protected System.Web.UI.WebControls.TextBox txtnd2;
		protected System.Web.UI.WebControls.TextBox txtnd3;
		protected System.Web.UI.WebControls.TextBox txtbz;
		protected System.Web.UI.WebControls.TextBox txtyy;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtksrq;
		protected Infragistics.WebUI.WebDataInput.WebNumericEdit txtnd2je;
		protected Infragistics.WebUI.WebDataInput.WebNumericEdit txtnd3je;
		protected Infragistics.WebUI.WebDataInput.WebNumericEdit txtje;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator3;
		protected Infragistics.WebUI.WebDataInput.WebNumericEdit txtnd1je;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator5;
		protected System.Web.UI.WebControls.CompareValidator CompareValidator1;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtjzrq;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
		
			txtxh.Attributes.Add("onkeydown","if(event.keyCode==13) event.keyCode=9");
		
			if (!IsPostBack)
			{
				string vAction="";
				PageCtrl.EnterCtrl(this,ts.IsNull(Request.QueryString["Action"],"").ToString());
				//记录从什么地方导入到此页面
				if (Request.QueryString["Action"]!=null) vAction=Request.QueryString["Action"].ToString();
				
				string vId="";
				if (Request.QueryString["id"]!=null) vId=Request.QueryString["id"].ToString();
				// Insert mode ignores any id. With no Action "0" and no id, the form stays as
				// rendered.
				if (vAction=="0")     ClearTxt();
				else if(vId!="")      GetStudent_DKXX(vId);
				webFace(vAction);   //分配操作权限
			}
		}
		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.txtxh.TextChanged += new System.EventHandler(this.txtxh_TextChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		/// <summary>
		/// Only text fields are cleared; the drop-down and the amount and year fields keep their
		/// rendered values.
		/// </summary>
		private void ClearTxt()
		{
			this.txtxh.Text="";
			this.txtksrq.Text="";
			this.txtjzrq.Text="";

			this.txtxm.Text="";
			
			this.txtbz.Text="";
			this.txtyy.Text="";
		}
		
		private void webFace(string iAction)
		{
			// Action "1" locks only the student number, which the update statement does not write
			// anyway. Action "2" also locks the type, the dates, the name, the reason and the
			// note, but the year and amount fields stay editable. Any other value changes nothing.
			if(iAction=="0") return;
			else if(iAction=="1")
			{
				this.txtxh.ReadOnly=true;
			}
			else if(iAction=="2")
			{
				this.txtxh.ReadOnly=true;
				this.dlistdklx.Enabled=false;
				this.txtksrq.Enabled=false;
				this.txtjzrq.Enabled=false;
				this.txtxm.ReadOnly=true;
				this.txtyy.ReadOnly=true;
				this.txtbz.ReadOnly=true;
			}
			
		}

		private void GetStudent_DKXX(string id)
		{
			xj_dkxxb dkxxb = new xj_dkxxb();
			xj_dkxxbDetails dkxxbd;
			dkxxbd=dkxxb.GetDetails(id);
			// When no record is found, the fields stay as they are, but the name lookup below
			// still runs.
			if(dkxxbd!=null)
			{
				this.txtxh.Text=dkxxbd.xh;
				this.txtksrq.Text=dkxxbd.dkksrq;
				this.txtjzrq.Text=dkxxbd.dkjzrq;
				this.txtyy.Text=dkxxbd.dkyy;
				this.txtje.Text=dkxxbd.dkje;
				this.txtnd1.Text=dkxxbd.nd1;
				this.txtnd1je.Text=dkxxbd.nd1je;
				this.txtnd2.Text=dkxxbd.nd2;
				this.txtnd2je.Text=dkxxbd.nd2je;
				this.txtnd3.Text=dkxxbd.nd3;
				this.txtnd3je.Text=dkxxbd.nd3je;
				this.txtbz.Text=dkxxbd.bz;
				
				this.dlistdklx.SelectedIndex=GetListIndex(dlistdklx,dkxxbd.dklx);
			}
			// The lookup is keyed by the record id, not the student number. The name is set only
			// when the result holds a non-null "XM" entry.
			Hashtable al=DataQueryClass.GetaStudentForDK(id);
		
			if(al["XM"] != null) txtxm.Text=al["XM"].ToString();
		}
		
		private int GetListIndex(DropDownList alist,string sval)
		{
			// Returns the index of the first item whose trimmed value equals the trimmed sval, or
			// 0 when none matches, so an unknown dklx shows the first item.
			int retval=0;
			for(int i=0;i<alist.Items.Count;i++)
			{
				if(alist.Items[i].Value.Trim()==sval.Trim())
				{
					retval=i;
					break;
				}
			}
			return retval;
		}
		

		
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{	
			string vAction="";
			//记录从什么地方导入到此页面
			if (Request.QueryString["Action"]!=null) vAction=Request.QueryString["Action"].ToString();
			
			// Blank yearly amounts are set to "0" before they are read, so they count as zero in
			// the sum check and are stored as "0".
			if(this.txtnd1je.Text.Trim()=="") this.txtnd1je.Text="0";
			if(this.txtnd2je.Text.Trim()=="") this.txtnd2je.Text="0";
			if(this.txtnd3je.Text.Trim()=="") this.txtnd3je.Text="0";

			decimal dkje=txtje.ValueDecimal;
			decimal dknd1je=txtnd1je.ValueDecimal;
			decimal dknd2je=txtnd2je.ValueDecimal;
			decimal dknd3je=txtnd3je.ValueDecimal;
			// The amounts must add up exactly. A total of 6000 with 3000, 3000 and a blank passes
			// as 3000+3000+0, while a total of 5000 is rejected with an alert and nothing is
			// written.
			if(dkje!=(dknd1je+dknd2je+dknd3je))
			{
				Response.Write("<script>alert('输入的年度1金额、年度2金额、年度3金额与总金额不相等');</script>");
			}
			else
			{
				DataTable dt=null;
				if (vAction=="0")    //插入
				{
					// In insert mode the student number must match a row in xj. Otherwise an alert
					// is written and the method returns before the insert and the redirect.
					dt= SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,"SELECT xh FROM xj WHERE xh='"+SqlText(this.txtxh.Text.Trim())+"'").Tables[0];
					if (dt.Rows.Count<1)
					{
						Response.Write("<script language=javascript>alert('不存在该学号的在校生，请重新输入!');</script>");
						return;
					}
					
					// Every value, amounts included, is sent as a quoted string passed through
					// SqlText.
					string sql="insert into xj_dkxxb(xh,dklx,dkyy,dkksrq,dkjzrq,bz,dkje,nd1,nd1je,nd2,nd2je,nd3,nd3je) values('"+
							   SqlText(this.txtxh.Text.Trim())+
							   "','"+SqlText(this.dlistdklx.SelectedValue)+
							   "','"+SqlText(this.txtyy.Text)+
							   "','"+SqlText(this.txtksrq.Text)+
							   "','"+SqlText(this.txtjzrq.Text)+
							   "','"+SqlText(this.txtbz.Text)+
							   "','"+SqlText(this.txtje.Text)+
							   "','"+SqlText(this.txtnd1.Text)+
							   "','"+SqlText(this.txtnd1je.Text)+
							   "','"+SqlText(this.txtnd2.Text)+
							   "','"+SqlText(this.txtnd2je.Text)+
							   "','"+SqlText(this.txtnd3.Text)+
							   "','"+SqlText(this.txtnd3je.Text)+"')";
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,sql);
				}
				else       //修改
				{
					string vId="";
					// Without an id nothing is updated, yet the redirect below still runs.
					if (Request.QueryString["id"]!=null)
					{
						vId=Request.QueryString["id"].ToString();
						
						// The student number is not part of the update, so an edited record keeps
						// its student.
						string sql="update xj_dkxxb set dklx='"+SqlText(this.dlistdklx.SelectedValue)
									+"',dkje='"+SqlText(this.txtje.Text)
									+"',dkyy='"+SqlText(this.txtyy.Text)
									+"',dkksrq='"+SqlText(this.txtksrq.Text)
									+"',dkjzrq='"+SqlText(this.txtjzrq.Text)
									+"',bz='"+SqlText(this.txtbz.Text)
									+"',nd1='"+SqlText(this.txtnd1.Text)
									+"',nd1je='"+SqlText(this.txtnd1je.Text)
									+"',nd2='"+SqlText(this.txtnd2.Text)
									+"',nd2je='"+SqlText(this.txtnd2je.Text)
									+"',nd3='"+SqlText(this.txtnd3.Text)
									+"',nd3je='"+SqlText(this.txtnd3je.Text)
									+"' where id='"+SqlText(vId)
									+"'";
						SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,sql);
					}
				}
				// Passes the App_no query value, or an empty string, on to the list page.
				string id=DataQueryClass.IsNull(Request.QueryString["App_no"],"");
				Response.Redirect("student_lendmoney.aspx?App_no="+id);
			}
		}
		
		private void txtxh_TextChanged(object sender, System.EventArgs e)
		{
			// The lookup uses whatever is in the box, blanks included. A missing "XM" entry
			// produces an alert and leaves the previous name in place.
			Hashtable al=DataQueryClass.GetaStudentForAll(this.txtxh.Text);
		
			if(al["XM"] != null) 
			{
				this.txtxm.Text=al["XM"].ToString();
			}
			else
			{
				Response.Write("<script language=javascript>alert('不存在该学号的在校生，请重新输入!');</script>");
			}		
		}

		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted SQL literal; null becomes
		/// an empty string.
		/// </summary>
		private static string SqlText(string value)
		{
			if (value==null) return "";
			return value.Replace("'","''");
		}
	
	}
}
