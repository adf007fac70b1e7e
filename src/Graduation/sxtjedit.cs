/*
 * Edits the sxtjbxx row for the record whose key arrives in the xh query-string value. The first
 * request fills read-only labels from the registry query built by SQLData. It fills the text boxes
 * from the saved sxtjbxx row, or, when none exists, fills seven of them from session defaults zdy1
 * to zdy7. cmdAdd_Click replaces the saved row with the current text-box contents in one
 * transaction.
 */
using System; 
using System.Data; 
using System.Web; 
using System.Web.UI.WebControls; 
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;
	
namespace Gmis.Graduation 
{
	public class sxtjedit : PageBase
	{
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.Label bynj;
		protected System.Web.UI.WebControls.Label xxmc;
		protected System.Web.UI.WebControls.Label xxdm;
		protected System.Web.UI.WebControls.Label xh;
		protected System.Web.UI.WebControls.Label xm;
		protected System.Web.UI.WebControls.Label xb;
		protected System.Web.UI.WebControls.TextBox xl;
		protected System.Web.UI.WebControls.Label zy;
		protected System.Web.UI.WebControls.Label pyfs;
		protected System.Web.UI.WebControls.Label zzmm;
		protected System.Web.UI.WebControls.Label mz;
		protected System.Web.UI.WebControls.Label csny;
		protected System.Web.UI.WebControls.Label jtzz;
		protected System.Web.UI.WebControls.TextBox lxfs;
		protected System.Web.UI.WebControls.TextBox zwwyzl;
		protected System.Web.UI.WebControls.TextBox slcd;
		protected System.Web.UI.WebControls.TextBox jsjsp;
		protected System.Web.UI.WebControls.TextBox jkzk;
		protected System.Web.UI.WebControls.Label rxsj;
		protected System.Web.UI.WebControls.TextBox bysj;
		protected System.Web.UI.WebControls.Label sfzh;
		protected System.Web.UI.WebControls.TextBox zxzw;
		protected System.Web.UI.WebControls.TextBox tcah;
		protected System.Web.UI.WebControls.TextBox jcqk;
		protected System.Web.UI.WebControls.TextBox xxpy;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.Label sfsf;
		protected System.Web.UI.WebControls.Label mf;
		protected System.Web.UI.WebControls.TextBox xxtjyj;
	
		#region  Web 窗体设计器生成的代码 

		private void Page_Load(object sender, System.EventArgs e)
		{ 
			// Binding only on the first request keeps the user's posted edits; rebinding on
			// postback would overwrite the text boxes before cmdAdd_Click reads them.
			if(!Page.IsPostBack)
			{  
				string sqlex="";
				// All seven session entries must be set before the first request, even when a
				// saved row exists, since ToString on a missing entry throws
				// NullReferenceException.
				string field1=Session["zdy1"].ToString();
				string field2=Session["zdy2"].ToString();
				string field3=Session["zdy3"].ToString();
				string field4=Session["zdy4"].ToString();
				string field5=Session["zdy5"].ToString();
				string field6=Session["zdy6"].ToString();
				string field7=Session["zdy7"].ToString();

				// A missing xh query-string value throws here; single quotes in the value are
				// doubled so it stays inside the SQL literal.
				sqlex+="select c.zwwyzl,c.slcd,c.jsjsp,c.jkzt,c.jcqk,c.xxpy,c.xxtjyj,c.xl,c.lxfs,c.zxdrzw,c.tcah from sxtjbxx c where xh='"+Request.QueryString["xh"].ToString().Replace("'","''")+"'";
				DataTable dat=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sqlex).Tables[0];

				DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,SQLData()).Tables[0];
 
				// Only the first row is read, and the labels are left unchanged when no registry
				// row matches.
				if(dt.Rows.Count>0)
				{
					bynj.Text = dt.Rows[0]["nj"].ToString();
					xxmc.Text = dt.Rows[0]["xxmc"].ToString();
					xxdm.Text=dt.Rows[0]["xxdm"].ToString();
					xh.Text = dt.Rows[0]["xh"].ToString();
					xm.Text = dt.Rows[0]["xm"].ToString();
					xb.Text = dt.Rows[0]["xb"].ToString();
					zy.Text = dt.Rows[0]["zymc"].ToString();
					pyfs.Text = dt.Rows[0]["pyfs"].ToString();
					zzmm.Text = dt.Rows[0]["zzmm"].ToString();
					mz.Text = dt.Rows[0]["mz"].ToString();
					mf.Text = dt.Rows[0]["hy"].ToString();
					csny.Text = dt.Rows[0]["csrq"].ToString();
					jtzz.Text = dt.Rows[0]["jtdz"].ToString();
					rxsj.Text = dt.Rows[0]["rxrq"].ToString();
					sfzh.Text = dt.Rows[0]["sfzh"].ToString();		        
				}
				if(dat.Rows.Count>0)
				{    
					zwwyzl.Text = dat.Rows[0]["zwwyzl"].ToString();
					slcd.Text = dat.Rows[0]["slcd"].ToString();
					jsjsp.Text = dat.Rows[0]["jsjsp"].ToString();
					jkzk.Text  = dat.Rows[0]["jkzt"].ToString();
					jcqk.Text  = dat.Rows[0]["jcqk"].ToString();
					xxpy.Text  = dat.Rows[0]["xxpy"].ToString();
					xxtjyj.Text= dat.Rows[0]["xxtjyj"].ToString();
					xl.Text = dat.Rows[0]["xl"].ToString();
					lxfs.Text = dat.Rows[0]["lxfs"].ToString();
					zxzw.Text= dat.Rows[0]["zxdrzw"].ToString();
    				tcah.Text = dat.Rows[0]["tcah"].ToString();
                }
				else
				{
                    zwwyzl.Text = field1;
					slcd.Text = field2;
					jsjsp.Text = field3;
					jkzk.Text  = field4;
					jcqk.Text  = field5;
					xxpy.Text  = field6;
					xxtjyj.Text= field7;
				}
				 
			} 
		}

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
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}

		/// <summary>
		/// Builds the registry query for the current xh value. Style 120 formats dates as
		/// yyyy-mm-dd, so varchar(7) keeps 2005-09 of 2005-09-01 for csrq, while varchar(10) keeps
		/// the whole date for rxrq.
		/// </summary>
		private string SQLData()
		{
			string sqlex="";
            string xh=Request.QueryString["xh"].ToString().Replace("'","''"); 
			
			sqlex += "select a.nj,b.xxmc,b.xxdm,a.xh,a.xm,a.xb,xl=(select whcd from dm_whcd where whcdm=a.whcdm),zymc=(select mc from py_zy where zydm=a.zydm),";
			sqlex +="pyfs=(select lqlb from dm_lqlb where lqlbm=a.pylbm),zzmm=(select zzmm from dm_zzmm where zzmmm=a.zzmmm),mz=(select mz from dm_mz where mzm=a.mzm),";
			// hy takes the first literal only when hyzkm is exactly '0'; any other code, NULL
			// included, gives the second.
			sqlex +="case when a.hyzkm='0' then '是' else '否' end hy,convert(varchar(7),a.csrq,120) csrq,a.jtdz,a.lxdh,convert(varchar(10),a.rxrq,120) rxrq,a.sfzh,(a.tc+a.ah) tcah"; 
 		  
			// With no join condition the row is repeated once per syspara row, and Page_Load reads
			// only the first.
			sqlex = sqlex + " from xj a,syspara b" ; 
            sqlex=sqlex+"  where a.xh='"+xh+"'";  

			return sqlex; 
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
            string xh=Request.QueryString["xh"].ToString().Replace("'","''");
		    // With xact_abort on, a failing insert rolls back the delete too. Deleting first also
		    // means that saving twice leaves one row, not two.
		    string sqlexi="set xact_abort on;begin tran;delete from sxtjbxx where xh='"+xh+"'";

			string ad;
			// Every text-box value has its single quotes doubled before insertion, so a value such
			// as it's is stored exactly as typed.
			ad="insert into sxtjbxx(xh,zwwyzl,slcd,jsjsp,jkzt,jcqk,xxpy,xxtjyj,xl,lxfs,zxdrzw,tcah) values('"+xh+"','" +zwwyzl.Text.Replace("'","''")+"','"+slcd.Text.Replace("'","''")+"','"+jsjsp.Text.Replace("'","''")+"','"+jkzk.Text.Replace("'","''")+"','"+jcqk.Text.Replace("'","''")+"','"+xxpy.Text.Replace("'","''")+"','"+xxtjyj.Text.Replace("'","''")+"',";
			ad=ad+"'"+xl.Text.Replace("'","''")+"','"+lxfs.Text.Replace("'","''")+"','"+zxzw.Text.Replace("'","''")+"','"+tcah.Text.Replace("'","''")+"')"; 
			// The delete, insert and commit run as one batch; the ExecuteScalar result is ignored.
			SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,sqlexi+";"+ad+";commit tran;set xact_abort off"); 
 
			// The message is reached only if the batch did not throw.
			PageCtrl.ShowMessage(this,"保存成功!");  

		} 
		#endregion
	}
}
