/*
 * Fills two linked drop-down lists from the database and can restore and remember their selections
 * through cookies. BindDrop fills drpyx with py_xs rows chosen by the session value
 * Gmis_LoginUserYx, then fills drpzy with codes linked to the drpyx selection, and a change of
 * drpyx refills drpzy. The SearchYxZyAuto cookie keeps the bAutoIni flag; while it reads True,
 * each property read writes both selections to the SearchYxZy cookie, which a later BindDrop(true)
 * reads back.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;

namespace Gmis
{
	/// <summary>
	///		SearchYxZy 的摘要说明。
	/// </summary>
	public partial class SearchYxZy : PageBaseWebControl
	{
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.WebControls.DropDownList drpzy;

		/// <summary>
		/// Reading has a side effect: if the request's SearchYxZyAuto cookie is True, the current
		/// drpyx and drpzy values are first written to the SearchYxZy response cookie.
		/// </summary>
		public string yxValue
		{
			get
			{
				if(GetAutoCookie())
					SaveSelCookie();
				return drpyx.SelectedValue ;
			}
			set
			{
				PageCtrl.SetDrpValue( drpyx, value ) ;		
			}
		}

		public string zyValue
		{
			get
			{
				if(GetAutoCookie())
					SaveSelCookie();
				return drpzy.SelectedValue ;
			}
			set
			{
				PageCtrl.SetDrpValue( drpzy, value ) ;				
			}
		}

		/// <summary>
		/// Throws when drpyx has no items, since SelectedItem is then null; drpyx gets no blank
		/// first item unless the session value is empty.
		/// </summary>
		public string yxText
		{
			get
			{
				if(GetAutoCookie())
					SaveSelCookie();
				return drpyx.SelectedItem.Text  ;
			}
			set
			{
				PageCtrl.SetDrpValue( drpyx, value ) ;		
			}
		}

		public string zyText
		{
			get
			{
				if(GetAutoCookie())
					SaveSelCookie();
				return drpzy.SelectedItem.Text  ;
			}
			set
			{
				PageCtrl.SetDrpValue( drpzy, value ) ;				
			}
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// 绑定下拉式
		/// </summary>
		public void BindDrop( bool bAutoIni )
		{

			//学院
			try
			{
				
				string userXx= ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),
					System.Data.CommandType.Text, "select xwhbh from py_xs where xsbh='"+Session["Gmis_LoginUserYx"].ToString()+"'"),"").ToString();

				// A non-empty value unequal to userXx is matched against xsbh with like and no
				// wildcard added; one equal to userXx lists the rows whose xwhbh is that value; an
				// empty one lists every row.
				if(Session["Gmis_LoginUserYx"].ToString() != "")//系管理员
					if(Session["Gmis_LoginUserYx"].ToString() != userXx)
					{

						drpyx.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),System.Data.CommandType.Text,
							"select * from py_xs where xsbh like '"+Session["Gmis_LoginUserYx"].ToString()+"' order by xsbh").Tables[0].DefaultView;
						drpyx.DataTextField = "xsmc";
						drpyx.DataValueField = "xsbh";
						drpyx.DataBind();

					
					}
					else//院长
					{

						drpyx.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),System.Data.CommandType.Text,
							"select * from py_xs where xsbh in (select xsbh from py_xs where xwhbh='"+Session["Gmis_LoginUserYx"].ToString()+"')").Tables[0].DefaultView;
						drpyx.DataTextField = "xsmc";
						drpyx.DataValueField = "xsbh";
						drpyx.DataBind();
					}
				else//主管理员
				{

					drpyx.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),System.Data.CommandType.Text,
						"select * from py_xs order by xsbh").Tables[0].DefaultView;
					drpyx.DataTextField = "xsmc";
					drpyx.DataValueField = "xsbh";
					drpyx.DataBind();

				}

				// Only the unrestricted list gets a blank first item, so in the other cases the
				// first bound row is the default selection.
				if(Session["Gmis_LoginUserYx"].ToString() == "")//主管理员
					drpyx.Items.Insert( 0, new ListItem("--请选择--", "") ) ;
			}
			catch
			{}

			// Reached even after a failure above, because the empty catch discards every
			// exception, including one from a missing session entry.
			if( bAutoIni )
				AutoYxIni();

			// When bAutoIni is true, AutoYxIni's inner BindDropZy(false) has already appended
			// SearchYxZyAuto as False; this append and the one in BindDropZy come after it and
			// carry the caller's flag.
			SaveAutoCookie( bAutoIni );

			//专业
			BindDropZy( bAutoIni );
		}

		/// <summary>
		/// 绑定专业下拉式
		/// </summary>
		/// <param name="bAutoIni"></param>
		private void BindDropZy( bool bAutoIni )
		{
			// Depends on drpyx being bound and set first; with drpyx empty its SelectedValue is an
			// empty string. Only links with xslb '0' are used.
			drpzy.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),System.Data.CommandType.Text,
				"select zydm,mc from py_zy where zydm in (select zydm from py_xs_zy where xsbh='"+drpyx.SelectedValue+"' and xslb='0') order by zydm").Tables[0].DefaultView;
			drpzy.DataTextField = "mc";
			drpzy.DataValueField = "zydm";
			drpzy.DataBind();
			drpzy.Items.Insert( 0, new ListItem("--请选择--", "") ) ;

			if( bAutoIni )
				AutoZyIni();

			SaveAutoCookie( bAutoIni );
		}

		/// <summary>
		/// 自动选择学院
		/// </summary>
		private void AutoYxIni()
		{

			HttpCookie cookie = Request.Cookies[ "SearchYxZy" ] ;
			if( cookie != null )
			{
				PageCtrl.SetDrpValue( this.drpyx, cookie.Values[ "yxid" ].ToString() ) ;
				// Passes false so drpzy is not restored here; BindDrop rebinds drpzy with the
				// caller's flag right after.
				BindDropZy( false ) ;
			}

		}

		/// <summary>
		/// 自动选择专业
		/// </summary>
		private void AutoZyIni()
		{
			HttpCookie cookie = Request.Cookies[ "SearchYxZy" ] ;
			if( cookie != null )
				PageCtrl.SetDrpValue( this.drpzy, cookie.Values[ "zyid" ].ToString() ) ;
		}

		/// <summary>
		/// 保存学院/专业的选择 Cookie
		/// </summary>
		private void SaveSelCookie()
		{
			HttpCookie cookie = new HttpCookie( "SearchYxZy" ) ;
			cookie.Values.Add( "yxid", this.drpyx.SelectedValue ) ;
			cookie.Values.Add( "zyid", this.drpzy.SelectedValue ) ;
			Response.AppendCookie( cookie );
		}

		/// <summary>
		/// 保存自动/接受选择 Cookie
		/// </summary>
		/// <param name="bAutoIni"></param>
		private void SaveAutoCookie( bool bAutoIni )
		{
			HttpCookie cookie = new HttpCookie( "SearchYxZyAuto" ) ;
			cookie.Values.Add( "auto", bAutoIni.ToString() ) ;
			Response.AppendCookie( cookie );
		}

		/// <summary>
		/// 获取自动/接受选择 Cookie
		/// </summary>
		private bool GetAutoCookie()
		{
			HttpCookie cookie = Request.Cookies[ "SearchYxZyAuto" ] ;
			if( cookie != null )
				return bool.Parse( cookie.Values[ "auto" ].ToString() ) ;

			return false;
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
			this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The flag comes from the request's cookie, so it is the one saved on an earlier
			// response.
			BindDropZy( GetAutoCookie()  );
		}
	}
}
