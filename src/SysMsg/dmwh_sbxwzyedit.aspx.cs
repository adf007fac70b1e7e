/*
 * Edits or creates one xk_sbxwzy record together with its links to rows of py_xs held in py_xs_zy
 * with xslb '1'. A non-empty "id" query string selects edit mode, which loads the record's details
 * and ticks the linked checkboxes. Save first adds or updates the record through the XK_SBXWZY
 * logic object. It then replaces the link rows inside a transaction and, on success, returns to
 * the list page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Nsoft.Common;
using LogicLayer;
using System.Data.SqlClient;

namespace Gmis.SysMsg
{
	/// <summary>
	/// dmwh_sbxwzyedit 的摘要说明。
	/// </summary>
	public class dmwh_sbxwzyedit : PageBase
	{
		#region Web 窗体设计器生成的代码

		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.TextBox txtzydm;
		protected System.Web.UI.WebControls.RequiredFieldValidator ReqName;
		protected System.Web.UI.WebControls.TextBox txtmc;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
		protected System.Web.UI.WebControls.TextBox txtjc;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator3;
		protected System.Web.UI.WebControls.TextBox txtywmc;
		protected System.Web.UI.WebControls.CheckBoxList chkxslb;
		protected System.Web.UI.WebControls.CheckBoxList chkyx;
		protected System.Web.UI.WebControls.ValidationSummary valSum;
		protected System.Web.UI.WebControls.DropDownList drplylb;
		protected System.Web.UI.WebControls.TextBox Txtjwzydm;
		protected System.Web.UI.WebControls.TextBox txtxz;
	
		#region Page_Load
		private void Page_Load(object sender, System.EventArgs e)
		{ 
			if(!Page.IsPostBack)
			{
				// The dropdown and checkbox list are filled first, because setting the dropdown
				// value and ticking boxes need their items to exist.
				BindDrop();
				#region 绑定数据
				if (ts.IsNull(Request.QueryString["id"],"").ToString()!="")
				{
					PageCtrl.EnterCtrl(this, ts.IsNull(Request.QueryString["Action"],"").ToString());
					LogicLayer.XK_SBXWZYDetails of = _xk_sbxwzy.GetDetails(ts.IsNull(Request.QueryString["id"],"").ToString()); 
					txtzydm.Text=of.XWZYDM;
					txtmc.Text=of.XWZYMC;
					PageCtrl.SetDrpValue(drplylb,of.lbdm );
					Txtjwzydm.Text=of.JWZYDM;
					txtjc.Text=of.jc;
					txtywmc.Text=of.ywmc;
					txtxz.Text=of.xz;
					// A null code is treated as empty, so the query simply finds no links.
					DataSet ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"Select * from py_xs_zy where xslb='1' and zydm='"+(of.XWZYDM ?? "").Replace("'","''")+"'");
					// Each checkbox is compared with every link row, and a box is ticked when its
					// value equals the row's xsbh.
					for(int i=0;i<chkyx.Items.Count;i++)
					{
						foreach(DataRow dr in ds.Tables[0].Rows)
						{
							if(chkyx.Items[i].Value==dr["xsbh"].ToString())
								chkyx.Items[i].Selected=true;
						}
					}
				} 
				#endregion
			}  
		}
		#endregion

		#region 绑定列表
		private void BindDrop()
		{   
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from xk_gclydm  order by dm").Tables[0].DefaultView;
			drplylb.DataSource = dv;
			drplylb.DataTextField="dmmc";
			drplylb.DataValueField="dm";
			drplylb.DataBind();
			dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs order by xsbh ").Tables[0].DefaultView;
			chkyx.DataSource=dv;
			chkyx.DataTextField="xsmc";
			chkyx.DataValueField="xsbh";
			chkyx.DataBind();
		}
		#endregion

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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		private XK_SBXWZY _xk_sbxwzy=new XK_SBXWZY();

		#region 增加按钮的Click事件
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
				LogicLayer.XK_SBXWZYDetails info = new LogicLayer.XK_SBXWZYDetails();
				info.XWZYDM = txtzydm.Text;
				info.XWZYMC = txtmc.Text;
				info.JWZYDM = Txtjwzydm.Text;
				info.jc = txtjc.Text;
				info.ywmc = txtywmc.Text;
				// Both credit fields are always saved as "0", whatever values the record had
				// before.
				info.zxf = "0";
				info.xwxf = "0";
				info.xz=txtxz.Text;
				info.lbdm=drplylb.SelectedValue;
				try
				{
					// With no id the record is added; otherwise it is updated. This happens before
					// and outside the transaction below.
					if (ts.IsNull(Request.QueryString["id"],"").ToString()=="")
						_xk_sbxwzy.Add(info);
					else
						_xk_sbxwzy.Update(info);

					SqlConnection conn=new SqlConnection(DbConfig.GetSetting()); 
					conn.Open();   
					SqlTransaction tran=conn.BeginTransaction();  
					try
					{						
						// All existing links for the code are deleted and the ticked ones
						// reinserted, so unticked boxes disappear. For example, boxes A and C
						// ticked give exactly two rows.
						SqlData.ExecuteNonQuery(tran,CommandType.Text,"delete py_xs_zy where xslb='1' and zydm='"+info.XWZYDM.Replace("'","''")+"'");
						for(int i=0;i<chkyx.Items.Count;i++)
						{
							if(chkyx.Items[i].Selected)							 
								SqlData.ExecuteNonQuery(tran,CommandType.Text,"insert into py_xs_zy(xslb,xsbh,zydm) values('1','"+chkyx.Items[i].Value.Replace("'","''")+"','"+info.XWZYDM.Replace("'","''")+"')");
						}  
						tran.Commit(); 
					}
					catch
					{   
						tran.Rollback();
						// After rolling back, the exception is rethrown so that the outer catch
						// shows the error and the redirect is skipped.
						throw;
					}   
					finally   
					{   
						// The connection is closed whether the commit succeeded or not.
						conn.Close(); 
					}
					Response.Redirect("dmwh_sbxwzy.aspx");
				}
				catch(Exception ex)
				{
					PageCtrl.ShowMessage(this,"保存出错!" + ex.Message);
				}
		}
		#endregion	
	}
}
