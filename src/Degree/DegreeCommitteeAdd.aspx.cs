/*
 * Edits one xk_xwh row and its links in xw_fwh_yx to py_xs rows. On first load listYx is filled
 * from py_xs. An id in the query string loads that record through DegreeUnitLogic, locks the code
 * and fills listYx1 with the linked py_xs rows; without an id only the code is pre-filled, from
 * MaxBH. Button1_Click and cmdDel_Click change listYx1 on the page alone. Nothing is stored until
 * cmdAdd_Click saves the record, rewrites its links and resets qybz by the code's first two
 * characters.
 */
namespace Gmis.Degree
{
	using System; 
	using System.Data;
	using System.Data.SqlClient;
	using System.Web.UI.WebControls;
	using LogicLayer;
	using GmisData;
	using Nsoft.Common;

	public class DegreeCommitteeAdd : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox txtMC;
		protected System.Web.UI.WebControls.TextBox txtZX;
		protected System.Web.UI.WebControls.TextBox txtZX1;
		protected System.Web.UI.WebControls.TextBox txtZX2;
		protected System.Web.UI.WebControls.TextBox txtZX3;
		protected System.Web.UI.WebControls.TextBox txtMS;
		protected System.Web.UI.WebControls.TextBox txtMS2;
		protected System.Web.UI.WebControls.TextBox txtDH2;
		protected System.Web.UI.WebControls.TextBox txtBZ;
		protected System.Web.UI.WebControls.ValidationSummary valSum;
		protected System.Web.UI.WebControls.TextBox txtBH;
		protected System.Web.UI.WebControls.TextBox txtZCRY;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.TextBox txtDH1;
		protected System.Web.UI.WebControls.TextBox txtqsnf;
		protected System.Web.UI.WebControls.TextBox txtjznf;
		protected System.Web.UI.WebControls.TextBox txtzrs;
		protected System.Web.UI.WebControls.Button cmdDel;
		protected System.Web.UI.WebControls.Button Button1;
		/// <summary>
		/// Both lists show py_xs rows as "xsbh xsmc" with xsbh as the value. The values left in
		/// listYx1 become the yxsh column of xw_fwh_yx on save.
		/// </summary>
		protected System.Web.UI.WebControls.ListBox listYx;
		protected System.Web.UI.WebControls.ListBox listYx1;
		protected System.Web.UI.WebControls.CheckBox enabledCheckBox;
		protected System.Web.UI.WebControls.Label enabledLabel;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;

		Tools ts=new Tools();
		#region 窗口加载事件
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				txtBH.Text=ts.IsNull(Request.QueryString["MaxBH"],"").ToString();
				BindList();
				if(ts.IsNull(Request.QueryString["id"],"").ToString()!="")
				{
					PageCtrl.EnterCtrl(this,ts.IsNull(Request.QueryString["Action"],"").ToString());
					// xwh is a field declared further down; field initializers run when the page
					// object is built, so it is ready here.
					XK_XWHDetails xkpdwyh=xwh.GetDetails(ts.IsNull(Request.QueryString["id"],"").ToString());
					txtBH.Text=xkpdwyh.XWHBH;
					// The code keys both the xk_xwh row and its xw_fwh_yx links, so it stays fixed
					// in edit mode.
					txtBH.Enabled=false;
					txtMC.Text=xkpdwyh.XWHMC;
					txtZX.Text=xkpdwyh.ZXXM;
					txtZX1.Text=xkpdwyh.FZXXM1;
					txtZX2.Text=xkpdwyh.FZXXM2;
					txtZX3.Text=xkpdwyh.FZXXM3;
					txtMS.Text=xkpdwyh.MSXM1;
					txtDH1.Text=xkpdwyh.MSXM1DH;
					txtMS2.Text=xkpdwyh.MSXM2;
					txtDH2.Text=xkpdwyh.MSXM2DH;
					txtZCRY.Text=xkpdwyh.zcry;
					txtBZ.Text=xkpdwyh.BZ;
					txtqsnf.Text=xkpdwyh.qsnf;
					txtjznf.Text=xkpdwyh.jznf;
					txtzrs.Text=xkpdwyh.zrs;

					listYx1.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select xsbh,+xsbh+' '+xsmc xsmc from py_xs where xsbh in(select yxsh from xw_fwh_yx where fwhbh=@fwhbh )", new SqlParameter("@fwhbh",txtBH.Text));
					listYx1.DataTextField="xsmc";
					listYx1.DataValueField="xsbh";
					listYx1.DataBind();

					// Characters three and four equal to "00" mark a head record, such as "0500",
					// and only then is the flag checkbox shown. Codes need at least four
					// characters for this Substring.
					if(txtBH.Text.Substring(2,2)=="00")
					{
						enabledCheckBox.Visible=true;
						enabledLabel.Visible=true;
					}
					else
					{
						enabledCheckBox.Visible=false;
						enabledLabel.Visible=false;
					}
					if(xkpdwyh.qybz=="1")
					  enabledCheckBox.Checked=true;
				}
			}
		}
		#endregion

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
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.cmdDel.Click += new System.EventHandler(this.cmdDel_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region 绑定院系列表
		private void BindList()
		{
			listYx.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select xsbh,xsbh+' '+xsmc as xsmc from py_xs");
			listYx.DataTextField="xsmc";
			listYx.DataValueField="xsbh";
			listYx.DataBind();
		}

		#endregion

		#region 新增修改学科评定委员会界
		DegreeUnitLogic  xwh = new DegreeUnitLogic();
		private void  cmdAdd_Click(object sender, System.EventArgs e)
		{

			XK_XWHDetails xkpdwyh=new XK_XWHDetails();
			xkpdwyh.XWHBH=txtBH.Text;
			xkpdwyh.XWHMC=txtMC.Text;
			xkpdwyh.ZXXM=txtZX.Text;
			xkpdwyh.FZXXM1=txtZX1.Text;
			xkpdwyh.FZXXM2=txtZX2.Text;
			xkpdwyh.FZXXM3=txtZX3.Text;
			xkpdwyh.MSXM1=txtMS.Text;
			xkpdwyh.MSXM1DH=txtDH1.Text;
			xkpdwyh.MSXM2=txtMS2.Text;
			xkpdwyh.MSXM2DH=txtDH2.Text;
			xkpdwyh.zcry=txtZCRY.Text;
			xkpdwyh.BZ=txtBZ.Text;
			xkpdwyh.qsnf=txtqsnf.Text;
			xkpdwyh.jznf=txtjznf.Text;
			xkpdwyh.zrs=txtzrs.Text;



			try
			{
				if(ts.IsNull(Request.QueryString["id"],"").ToString()=="")//新增
				{
					// Links are rewritten only when listYx1 has items: all rows for the code are
					// deleted, then one row is inserted per item. An empty list leaves the stored
					// links as they were, and an item added twice gives two rows.
					if(listYx1.Items.Count>0)
					{
						SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "delete from xw_fwh_yx where fwhbh=@fwhbh", new SqlParameter("@fwhbh",txtBH.Text));
						for(int i=0;i<listYx1.Items.Count;i++)
						{
							SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "insert into xw_fwh_yx values(@fwhbh,@yxsh)", new SqlParameter("@fwhbh",txtBH.Text), new SqlParameter("@yxsh",listYx1.Items[i].Value));
						}
					}
					// After the insert this prefix becomes the only active one. qybz goes to '0'
					// on every row, then to '1' on each row sharing the first two characters, so
					// saving "0503" marks all "05xx" rows. The checkbox is not read in this
					// branch.
					xwh.Add(xkpdwyh);
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "update xk_xwh set qybz='0' update xk_xwh set qybz='1' where left(xwhbh,2)=@prefix", new SqlParameter("@prefix",txtBH.Text.Substring(0,2)));
				}
				else//修改
				{ 
					if(listYx1.Items.Count>0)
					{
						SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "delete from xw_fwh_yx where fwhbh=@fwhbh", new SqlParameter("@fwhbh",txtBH.Text));
						for(int i=0;i<listYx1.Items.Count;i++)
						{
							SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "insert into xw_fwh_yx values(@fwhbh,@yxsh)", new SqlParameter("@fwhbh",txtBH.Text), new SqlParameter("@yxsh",listYx1.Items[i].Value));
						}
					}
					// For a head record, a ticked box clears qybz everywhere and then sets it for
					// the prefix's rows. An unticked box clears it for that prefix only.
					xwh.Update(xkpdwyh);
					// Only a term's head record (code ending in "00") changes the active flag, the
					// same check used when loading.
					if(txtBH.Text.Substring(2,2)=="00")
						if(enabledCheckBox.Checked)
							SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "update xk_xwh set qybz='0' update xk_xwh set qybz='1' where left(xwhbh,2)=@prefix", new SqlParameter("@prefix",txtBH.Text.Substring(0,2)));
						else
							SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "update xk_xwh set qybz='0' where left(xwhbh,2)=@prefix", new SqlParameter("@prefix",txtBH.Text.Substring(0,2)));

				}
				// Any exception above skips this redirect and is reported by the catch block as a
				// client-side alert.
				Response.Redirect("DegreeCommitteeInfo.aspx");
			}
			catch(Exception err)
			{
				Response.Write("<script language=javascript>alert('保存出错!"+ts.StringToAlert(err.Message)+ "');</script>");
			}
		}
		
		#endregion

		/// <summary>
		/// Copies the selected listYx item into listYx1 without removing it from listYx or checking
		/// for a duplicate; with nothing selected it shows an alert instead.
		/// </summary>
		private void Button1_Click(object sender, System.EventArgs e)
		{
			if(listYx.SelectedIndex>-1)
			{
				ListItem l=new ListItem();
				l.Value=listYx.SelectedValue;
				l.Text=listYx.SelectedItem.Text;
				listYx1.Items.Add(l);
			}
			else
				Page.RegisterStartupScript("1", "<script language=javascript>alert('请选取院系！')</script>");
		}

		/// <summary>
		/// Does nothing when no listYx1 item is selected.
		/// </summary>
		private void cmdDel_Click(object sender, System.EventArgs e)
		{
			if(listYx1.SelectedIndex>-1)
				listYx1.Items.RemoveAt(listYx1.SelectedIndex);
		}
	}
}
