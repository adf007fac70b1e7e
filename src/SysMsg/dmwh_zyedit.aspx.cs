/*
 * Edits or adds one major together with its college links and its intro text. On the first request
 * it fills the college checkbox list and, when an id is in the query string, loads that major into
 * the form and ticks its linked colleges. Saving writes the major through CultivationMajor, then
 * replaces its py_xs_zy links and its py_zy_zyjs intro in one transaction. On success it returns
 * to the list page; otherwise it shows the error in an alert.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using LogicLayer;
using GmisData;
using Nsoft.Common;

namespace Gmis.SysMsg
{
	public class dmwh_zyedit : PageBase
	{
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.RequiredFieldValidator ReqName;
		/// <summary>
		/// Business object used to load, add and update the major record.
		/// </summary>
		private CultivationMajor _py_zy=new CultivationMajor();
		protected System.Web.UI.WebControls.TextBox txtzydm;
		protected System.Web.UI.WebControls.TextBox txtjc;
		protected System.Web.UI.WebControls.TextBox txtywmc;
		protected System.Web.UI.WebControls.TextBox txtxz;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator3;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator7;
		protected System.Web.UI.WebControls.ValidationSummary valSum;
		protected System.Web.UI.WebControls.CheckBoxList chkxslb;
		protected System.Web.UI.WebControls.TextBox txtmc;
		protected System.Web.UI.WebControls.CheckBoxList chkyx;
		protected System.Web.UI.WebControls.TextBox txtjwzydm;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator4;
		protected System.Web.UI.WebControls.CheckBox chksfybsd;
		protected System.Web.UI.WebControls.TextBox txtbsxz;
		protected HTMLEditor txtnr1;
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
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private static string SqlText(string value)
		{
			return value==null ? "" : value.Replace("'","''");
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				BindDrop();
				// A non-empty id means edit mode; the same test in cmdAdd_Click picks Update over
				// Add, because a postback keeps the query string.
				if(ts.IsNull(Request.QueryString["id"],"").ToString()!="")
				{
					PageCtrl.EnterCtrl(this,ts.IsNull(Request.QueryString["Action"],"").ToString());
					PY_ZYDetails theite=_py_zy.GetDetails(ts.IsNull(Request.QueryString["id"],"").ToString());
					txtzydm.Text=theite.ZYDM;
					// The code is locked in edit mode so Update targets the record that was
					// loaded.
					txtzydm.ReadOnly =true;
					txtmc.Text=theite.MC;
					txtjwzydm.Text=theite.JWZYDM;
					txtjc.Text=theite.JC;
					txtywmc.Text=theite.YWMC;
					txtxz.Text=theite.XZ;
					// Only sfbszy "1" ticks the box; any other value leaves it clear.
					chksfybsd.Checked= theite.sfbszy=="1" ? true : false;
					txtbsxz.Text=theite.xzb;
					
					DataSet ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"Select * from py_xs_zy where xslb='0' and zydm='"+SqlText(theite.ZYDM)+"'");
					// Ticks each college whose code appears in one of the major's link rows with
					// xslb '0'; this depends on BindDrop having filled chkyx first.
					for(int i=0;i<chkyx.Items.Count;i++)
					{
						foreach(DataRow dr in ds.Tables[0].Rows)
							if(chkyx.Items[i].Value==dr["xsbh"].ToString())
								chkyx.Items[i].Selected=true;
					}

					DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"Select * from py_zy_zyjs where zydm='"+SqlText(theite.ZYDM)+"'").Tables[0];
					// Only the first intro row is shown; when there is none, the editor stays
					// empty.
					if(dt.Rows.Count>0)
						txtnr1.Text=dt.Rows[0]["zyjs"].ToString();
				}
			}			
		}
		private void BindDrop()
		{
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from XK_XWZYDM order by jwzydm").Tables[0].DefaultView;

			dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs order by xsbh ").Tables[0].DefaultView;
			// Each item shows the college name and carries its code, which is matched against xsbh
			// and later written to py_xs_zy.
			chkyx.DataSource=dv;
			chkyx.DataTextField="xsmc";
			chkyx.DataValueField="xsbh";
			chkyx.DataBind();			
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			PY_ZYDetails thedetail=new PY_ZYDetails();
			thedetail.ZYDM=txtzydm.Text;
			thedetail.MC=txtmc.Text;
			thedetail.JWZYDM=txtjwzydm.Text;
			thedetail.JC=txtjc.Text;
			thedetail.YWMC=txtywmc.Text;
			// ZXF and XWXF are always saved as "0" from this form.
			thedetail.ZXF="0";
			thedetail.XWXF="0";
			thedetail.XZ=txtxz.Text;
			// A blank value defaults to "3".
			if(txtbsxz.Text.Trim()=="")
				thedetail.xzb="3";
			else
				thedetail.xzb=txtbsxz.Text;
			if(chksfybsd.Checked)
				thedetail.sfbszy="1";
			else
				thedetail.sfbszy="0";

			try
			{
				// The major record is written before the transaction opens, so a rollback below
				// undoes only the links and intro, not this Add or Update.
				if(ts.IsNull(Request.QueryString["id"],"").ToString()=="")
					_py_zy.Add(thedetail);
				else
					_py_zy.Update(thedetail);

				SqlConnection con=new SqlConnection(DbConfig.GetSetting());
				con.Open();
				SqlTransaction tran=con.BeginTransaction();
				try
				{
					// Links are replaced rather than merged: all existing xslb '0' rows for the
					// major are deleted, then one row is inserted for each ticked college, so
					// ticking none leaves no links.
					SqlData.ExecuteNonQuery(tran,CommandType.Text,"delete py_xs_zy where xslb='0' and zydm='"+SqlText(thedetail.ZYDM)+"'");
					for(int i=0;i<chkyx.Items.Count;i++)
						if(chkyx.Items[i].Selected)
							SqlData.ExecuteNonQuery(tran,CommandType.Text,"insert into py_xs_zy(xslb,xsbh,zydm) values('0','"+SqlText(chkyx.Items[i].Value)+"','"+SqlText(thedetail.ZYDM)+"')");
					// The delete and insert run as one batch, so after commit the major has
					// exactly one intro row, even when the text is empty.
					SqlData.ExecuteNonQuery(tran,CommandType.Text,"delete from  py_zy_zyjs where zydm='"+SqlText(thedetail.ZYDM)+"' insert into py_zy_zyjs(zydm,zyjs) values('"+SqlText(thedetail.ZYDM)+"','"+SqlText(txtnr1.Text)+"')");
					tran.Commit();
				}
				catch
				{
					// Rolls back and rethrows so the outer catch reports the error, and the
					// redirect below is skipped.
					tran.Rollback();
					throw;
				}
				finally
				{
					con.Close();
				}
				// Reached only when the record, the links and the intro were all saved.
				Response.Redirect("dmwh_zy.aspx");
			}
			catch(Exception ex)
			{
				Response.Write("<script language=javascript>alert('保存出错!"+ts.StringToAlert(ex.Message)+"');</script>");
			}
		}
	}
}
