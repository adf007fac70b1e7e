/*
 * Reviews one applicant's record. The first request takes the id from the query string into txtid
 * and shows the applicant's name. On submit with isPz checked, the supervisor number, date and
 * vote counts are validated. Then, in one transaction, the record's userid is changed from the id
 * to the entered supervisor number across ten xk_ssdssqb tables, the approval fields are written
 * and a row is copied into xk_dsxx. With isPz unchecked the record is only marked as not approved;
 * either path redirects to ssdssqbsh.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using LogicLayer;
using GmisData;
using Nsoft.Common;
using Nsoft;
using System.Data.SqlClient;
namespace Gmis.ProjectApplication.SummaryPrint
{
	public class ssdssqbshedit : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;   
		///	<summary>
		///	变量的定义
		///	</summary>	
		protected System.Web.UI.WebControls.TextBox txtdsxm;
		protected System.Web.UI.WebControls.CheckBox isPz;
		protected System.Web.UI.WebControls.TextBox txtbjrs;
		protected System.Web.UI.WebControls.TextBox txttyrs;
		protected System.Web.UI.WebControls.TextBox txtdsbh;
		protected System.Web.UI.WebControls.TextBox txtpzrq;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;
		protected System.Web.UI.WebControls.TextBox txtid;      
		protected System.Web.UI.WebControls.ValidationSummary valSum;
   
		///	<summary>
		///	页面初始化事件
		///	</summary>	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{

				// txtid carries the id across postbacks, and every statement in cmdAdd_Click is
				// keyed on it.
				txtid.Text = ts.IsNull(Request.QueryString["id"],"").ToString();
				BasicInfoDetails mydetails=new BasicInfoService().GetDetails(txtid.Text);
				txtdsxm.Text = mydetails.xm;

			}

		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// 设计器支持所必需的
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		///	<summary>
		///	设计器支持所需的方法 - 不要使用代码编辑器修改
		///	此方法的内容。
		///	</summary>
		private void InitializeComponent()
		{
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			if(isPz.Checked)
			{
			// HeaderText gathers error lines, each starting with the two characters backslash and
			// n rather than a newline character; any text here stops the save.
			valSum.HeaderText = "";
			if(txtdsbh.Text.Trim() == "") valSum.HeaderText += "\\n导师编号必须输入";
			if(txtpzrq.Text.Trim() == "") valSum.HeaderText += "\\n批准日期必须输入";
			if(txtbjrs.Text.Trim() == "") valSum.HeaderText += "\\n表决人数必须输入";
			if(txttyrs.Text.Trim() == "") valSum.HeaderText += "\\n同意人数必须输入";

			try
			{
				// An empty or non-numeric field makes Parse throw, and so does a zero bjrs in the
				// division; each of these adds the format message instead.
				decimal tyrs = decimal.Parse(txttyrs.Text);
				decimal bjrs = decimal.Parse(txtbjrs.Text);
				decimal t1 = decimal.Parse("2.00");
				decimal t2 = decimal.Parse("3.00");
				// Exactly two thirds passes: 6 of 9 gives 0.6666666666666666666666666667, equal to
				// 2/3, so no error is added, while 5 of 8 gives 0.625 and is rejected.
				if((tyrs/bjrs)< (t1/t2))
					valSum.HeaderText += "\\n同意人数必须占总表决人数的2/3以上才能批准通过";
			}catch
			{
				valSum.HeaderText += "\\n同意人数或表决人数格式不正确";
			}
			if(valSum.HeaderText !="")
            {
                PageCtrl.ShowMessage(this,valSum.HeaderText);
                return;
            }

				// The connection is opened by hand so that all eleven statements share one
				// transaction, and finally closes it on every path.
				SqlConnection conn = new SqlConnection(GmisData.DbConfig.GetSetting());
				conn.Open();
                SqlTransaction tran = conn.BeginTransaction();
				try
				{
					string sql = "";
					// Approves the main record and moves its userid from the txtid value to the
					// entered number; the child tables below get the same key change so their rows
					// stay linked to it.
					SqlData.ExecuteNonQuery(tran,CommandType.Text,"update xk_ssdssqb_jbxx set userid=@dsbh,pzzt='1',pzrq=@pzrq,fwhbjty=@tyrs,fwhbjrs=@bjrs  where userid=@id",
						new SqlParameter("@dsbh",txtdsbh.Text),new SqlParameter("@pzrq",txtpzrq.Text),new SqlParameter("@tyrs",txttyrs.Text),new SqlParameter("@bjrs",txtbjrs.Text),new SqlParameter("@id",txtid.Text));
					SqlData.ExecuteNonQuery(tran,CommandType.Text,"update xk_ssdssqb_cbzzjcqk set userid=@dsbh where userid=@id",new SqlParameter("@dsbh",txtdsbh.Text),new SqlParameter("@id",txtid.Text));
					SqlData.ExecuteNonQuery(tran,CommandType.Text,"update xk_ssdssqb_cghjqk set userid=@dsbh where userid=@id",new SqlParameter("@dsbh",txtdsbh.Text),new SqlParameter("@id",txtid.Text));
					SqlData.ExecuteNonQuery(tran,CommandType.Text,"update xk_ssdssqb_fblwqk set userid=@dsbh where userid=@id",new SqlParameter("@dsbh",txtdsbh.Text),new SqlParameter("@id",txtid.Text));
					SqlData.ExecuteNonQuery(tran,CommandType.Text,"update xk_ssdssqb_jsnqkhz set userid=@dsbh where userid=@id",new SqlParameter("@dsbh",txtdsbh.Text),new SqlParameter("@id",txtid.Text));
					SqlData.ExecuteNonQuery(tran,CommandType.Text,"update xk_ssdssqb_mqcdxm set userid=@dsbh where userid=@id",new SqlParameter("@dsbh",txtdsbh.Text),new SqlParameter("@id",txtid.Text));
					SqlData.ExecuteNonQuery(tran,CommandType.Text,"update xk_ssdssqb_xzry set userid=@dsbh where userid=@id",new SqlParameter("@dsbh",txtdsbh.Text),new SqlParameter("@id",txtid.Text));
					SqlData.ExecuteNonQuery(tran,CommandType.Text,"update xk_ssdssqb_zczdgcqk set userid=@dsbh where userid=@id",new SqlParameter("@dsbh",txtdsbh.Text),new SqlParameter("@id",txtid.Text));
					SqlData.ExecuteNonQuery(tran,CommandType.Text,"update xk_ssdssqb_zjkc set userid=@dsbh where userid=@id",new SqlParameter("@dsbh",txtdsbh.Text),new SqlParameter("@id",txtid.Text));
					SqlData.ExecuteNonQuery(tran,CommandType.Text,"update xk_ssdssqb_zyxlyjl set userid=@dsbh where userid=@id",new SqlParameter("@dsbh",txtdsbh.Text),new SqlParameter("@id",txtid.Text));
					// This must run after the renames because it selects the main row by the new
					// userid; dsbh and userid both receive that value, while dslbm, pzsdny, pzbdny
					// and sfzg get fixed values.
					sql = " insert into  xk_dsxx( dsbh,userid,dsxm,xbm,jszcm,gzzwm,jg,zzmmm,mzm,csrq,cszym,dwdh,zzdh,email,whcdm,xwm,hxwyx,hxlsj,sxzy,sgzny,dslbm,pzsdny,pzbdny,sfzg,yjxkdm)";
					sql +=" select userid,userid,xm,xbm,zyjszw,'',jg,zzmmm,mzm,csrq,'',dwdh,zzdh,email,'','',sydw,hdsj,'','','1','1',null,'0',yjxk ";
					sql += " from xk_ssdssqb_jbxx where userid=@dsbh";
					SqlData.ExecuteNonQuery(tran,CommandType.Text,sql,new SqlParameter("@dsbh",txtdsbh.Text));
                    tran.Commit();
					// Passing false lets the response continue instead of throwing
					// ThreadAbortException, which the catch below would otherwise receive after
					// the commit.
					Response.Redirect("ssdssqbsh.aspx",false);
				}
				catch
				{
                    // A failure in any statement undoes all earlier updates, so no table is left
                    // with the key only partly changed.
                    tran.Rollback();
					PageCtrl.ShowMessage(this,"保存出错!");
				}
				finally
				{
					conn.Close();
				}				
			}
			else
			{
				// Without isPz, validation and the transaction are skipped: a single update sets
				// pzzt to '0' and stamps pzrq with the database server's current time.
				SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text,"update xk_ssdssqb_jbxx set pzzt='0',pzrq=getdate() where userid=@id",new SqlParameter("@id",txtid.Text));
				Response.Redirect("ssdssqbsh.aspx",true);
			}			
		}
	}
}
