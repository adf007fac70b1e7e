/*
 * Lets the user pick one entry from xk_dsxx for the value chosen in drpPosition and copies its
 * code and text into txtempid and txtname. The first request fills drpPosition and then lstEmp
 * from its default selection; later, a drpPosition change refills lstEmp, cmdSeachEmp filters it
 * by a search term, and cmdAdd and cmdDel move entries into and out of lstSelEmp.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;

namespace Gmis.WebControl
{
	/// <summary>
	///		selDs 的摘要说明。
	/// </summary>
	public partial class selDs : PageBase
	{
		protected System.Web.UI.WebControls.ListBox lstEmp;
		protected System.Web.UI.WebControls.ListBox lstSelEmp;
		protected System.Web.UI.WebControls.Button cmdAdd;
		protected System.Web.UI.WebControls.Button cmdDel;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.LinkButton cmdSeachEmp;
		protected System.Web.UI.WebControls.TextBox txtSeach;
		protected System.Web.UI.WebControls.TextBox txtempid;
		protected System.Web.UI.WebControls.TextBox txttype;
		protected System.Web.UI.WebControls.TextBox txtname;
		protected System.Web.UI.WebControls.DropDownList drpPosition;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.ImageButton cmdCancel;


		private void Page_Load(object sender, System.EventArgs e)
		{
			
			// Added on every request; the button closes the window on the client side.
			cmdCancel.Attributes.Add("onclick","window.close()");
			// BindDrop must run before BindEmp, which filters by drpPosition.SelectedValue.
			// Double-clicking a list clicks cmdAdd or cmdDel through document.Form1.
			if( !Page.IsPostBack )
			{
				BindDrop();
				BindEmp();

				txttype.Text = ts.IsNull(Request.QueryString["type"],"").ToString();

				lstEmp.Attributes.Add("OnDblClick","document.Form1.cmdAdd.click()");
				lstSelEmp.Attributes.Add("OnDblClick","document.Form1.cmdDel.click()");
  
			}
		}


		/// <summary>
		/// 绑定下拉式
		/// </summary>
		private void BindDrop()
		{
			
			// The trailing % makes this a prefix match, so an empty session value lists every
			// py_xs row.
			drpPosition.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),System.Data.CommandType.Text,
				"select * from py_xs where xsbh like '"+Session["Gmis_LoginUserYx"].ToString()+"%' order by xsbh").Tables[0].DefaultView;
			drpPosition.DataTextField = "xsmc";
			drpPosition.DataValueField = "xsbh";
			drpPosition.DataBind();

			

		}

		private void BindEmp()
		{
			// Each item's text is the code and name joined by a space, so code 'A1' and name 'B'
			// give 'A1 B'.
			lstEmp.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),System.Data.CommandType.Text,
				"select dsbh,dsbh+' '+dsxm dsxm from xk_dsxx where yxsh='" + drpPosition.SelectedValue + "'  ").Tables[0].DefaultView;
			lstEmp.DataBind();
		}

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
			this.cmdDel.Click += new System.EventHandler(this.cmdDel_Click);
			this.drpPosition.SelectedIndexChanged += new System.EventHandler(this.drpPosition_SelectedIndexChanged);
			this.cmdSeachEmp.Click += new System.EventHandler(this.cmdSeachEmp_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void drpPosition_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindEmp();		
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			// Only one entry may sit in lstSelEmp; a valid pick is copied to txtempid and txtname
			// as well as added to the list. Both alerts register under key '1', and a click raises
			// at most one.
			if(lstSelEmp.Items.Count > 0)//导师只能选取一个
			  Page.RegisterStartupScript("1","<script language=javascript>alert('对不起，只能选取单个导师！')</script>");
			else if( lstEmp.SelectedIndex > -1 )
			{
				ListItem li = new ListItem() ;
				li.Value = lstEmp.SelectedValue ;
				li.Text = lstEmp.SelectedItem.Text ;
				
                txtempid.Text  =  lstEmp.SelectedValue ;
				txtname.Text = lstEmp.SelectedItem.Text ;
				lstSelEmp.Items.Add( li ) ;
			}
			else
				Page.RegisterStartupScript("1","<script language=javascript>alert('请选取导师！')</script>");
		}

		private void cmdDel_Click(object sender, System.EventArgs e)
		{
			// Removes the selected entry only; txtempid and txtname keep the values set by cmdAdd.
			if( lstSelEmp.SelectedIndex > -1 )
					lstSelEmp.Items.RemoveAt( lstSelEmp.SelectedIndex ) ;
		}

		private void cmdSeachEmp_Click(object sender, System.EventArgs e)
		{
			// A blank term leaves lstEmp as it is. Single quotes are doubled for the SQL literal;
			// the code match uses the trimmed term and the name match the untrimmed one, so ' ab '
			// searches dsbh for 'ab' and dsxm for ' ab '.
			if(txtSeach.Text.Trim() != "")
			{
				lstEmp.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),System.Data.CommandType.Text,
					"select dsbh,dsbh+' '+dsxm dsxm from xk_dsxx where yxsh='" + drpPosition.SelectedValue + "' " +" "+
					" and (dsbh like '%"+txtSeach.Text.Trim().Replace("'","''")+"%' or dsxm like '%"+txtSeach.Text.Replace("'","''")+"%') ").Tables[0].DefaultView;
				lstEmp.DataBind();
			}
		
		}
	}
}
