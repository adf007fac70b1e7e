/*
 * Fills a single drop-down, drpzy, with every py_zy row plus a blank first item, and remembers its
 * value in the SearchZy cookie. BindDrop stores its flag in SearchZyAuto; while that reads True
 * each read of zyValue saves the current value, and BindDrop(true) restores the saved one.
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
	///		SearchZy 的摘要说明。
	/// </summary>
	public partial class SearchZy : PageBaseWebControl
	{
		protected System.Web.UI.WebControls.DropDownList drpzy;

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
				SetZyValue( value ) ;		
			}
		}



		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Selects the first item whose value equals id; setting intIndex to Items.Count ends the
		/// loop after a match. With no match the selection stays as it was, so id 'x' on items ''
		/// and 'a' changes nothing.
		/// </summary>
		private void SetZyValue( string id )
		{
			for ( int intIndex = 0 ; intIndex < drpzy.Items.Count ; intIndex ++ )
				if ( drpzy.Items[intIndex].Value == id )
				{
					drpzy.SelectedIndex = intIndex ;
					intIndex = drpzy.Items.Count ;					
				}

		}

		/// <summary>
		/// 绑定下拉式
		/// </summary>
		public void BindDrop( bool bAutoIni )
		{
	
			// Bind before setting zyValue, since the setter can only pick items already in the
			// list.
			drpzy.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),System.Data.CommandType.Text,
				"select * from py_zy order by zydm").Tables[0].DefaultView;
			drpzy.DataTextField = "mc";
			drpzy.DataValueField = "zydm";
			drpzy.DataBind();
			drpzy.Items.Insert( 0, new ListItem("--请选择--", "") ) ;

			if( bAutoIni )
				AutoIni();

			SaveAutoCookie( bAutoIni );
		}
	
		/// <summary>
		/// 自动选择专业
		/// </summary>
		private void AutoIni()
		{
			HttpCookie cookie = Request.Cookies[ "SearchZy" ] ;
			if( cookie != null )
				SetZyValue( cookie.Values[ "zyid" ].ToString() ) ;
		}

		/// <summary>
		/// 保存专业的选择 Cookie
		/// </summary>
		private void SaveSelCookie()
		{
			HttpCookie cookie = new HttpCookie( "SearchZy" ) ;
			cookie.Values.Add( "zyid", this.drpzy.SelectedValue ) ;
			Response.AppendCookie( cookie );
		}

		/// <summary>
		/// 保存自动/接受选择 Cookie
		/// </summary>
		/// <param name="bAutoIni"></param>
		private void SaveAutoCookie( bool bAutoIni )
		{
			HttpCookie cookie = new HttpCookie( "SearchZyAuto" ) ;
			cookie.Values.Add( "auto", bAutoIni.ToString() ) ;
			Response.AppendCookie( cookie );
		}

		/// <summary>
		/// 获取自动/接受选择 Cookie
		/// </summary>
		private bool GetAutoCookie()
		{
			HttpCookie cookie = Request.Cookies[ "SearchZyAuto" ] ;
			// bool.Parse accepts the True or False text SaveAutoCookie writes; other text throws.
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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

	}
}
