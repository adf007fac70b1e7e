/*
 * Fills drpxslb from DM_XSLB rows whose xsfl starts with 2, 3 or 4, plus a blank first item, and
 * remembers the selection in the SearchZyxwsXslb cookie under zyxwsxslbid. BindDrop saves its flag
 * to SearchZyxwsXslbAuto; while that reads True, reading xslbValue or xslbText saves the current
 * value, and BindDrop(true) restores it.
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
	///		SearchZyxwsXslb 的摘要说明。
	/// </summary>
	public partial class SearchZyxwsXslb : PageBaseWebControl
	{
		protected System.Web.UI.WebControls.DropDownList drpxslb;

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		public string xslbValue
		{
			get
			{
				if(GetAutoCookie())
					SaveSelCookie();
				return drpxslb.SelectedValue ;
			}
			set
			{
				SetXslbValue( value ) ;		
			}
		}

		/// <summary>
		/// After BindDrop the list holds at least the blank item, so SelectedItem is set; on a list
		/// with no items this getter throws.
		/// </summary>
		public string xslbText
		{
			get
			{
				if(GetAutoCookie())
					SaveSelCookie();
				return drpxslb.SelectedItem.Text  ;
			}
			set
			{
				
			}
		}

		/// <summary>
		/// ClearSelection comes first because a DropDownList rejects more than one selected item
		/// when it renders; the first matching value wins and setting intIndex to Items.Count stops
		/// the loop. An unmatched id changes nothing.
		/// </summary>
		private void SetXslbValue( string id )
		{
			for ( int intIndex = 0 ; intIndex < drpxslb.Items.Count ; intIndex ++ )
				if ( drpxslb.Items[intIndex].Value == id )
				{
					drpxslb.ClearSelection() ;
					drpxslb.Items[intIndex].Selected = true ;
					intIndex = drpxslb.Items.Count ;					
				}

		}

		/// <summary>
		/// 自动选择学生类别
		/// </summary>
		private void AutoIni()
		{
			HttpCookie cookie = Request.Cookies[ "SearchZyxwsXslb" ] ;
			if( cookie != null )
				SetXslbValue( cookie.Values[ "zyxwsxslbid" ].ToString() ) ;
		}

		/// <summary>
		/// 保存学生类别的选择 Cookie
		/// </summary>
		private void SaveSelCookie()
		{
			HttpCookie cookie = new HttpCookie( "SearchZyxwsXslb" ) ;
			cookie.Values.Add( "zyxwsxslbid", this.drpxslb.SelectedValue ) ;
			Response.AppendCookie( cookie );
		}

		/// <summary>
		/// 保存自动/接受选择 Cookie
		/// </summary>
		/// <param name="bAutoIni"></param>
		private void SaveAutoCookie( bool bAutoIni )
		{
			HttpCookie cookie = new HttpCookie( "SearchZyxwsXslbAuto" ) ;
			cookie.Values.Add( "auto", bAutoIni.ToString() ) ;
			Response.AppendCookie( cookie );
		}

		/// <summary>
		/// 获取自动/接受选择 Cookie
		/// </summary>
		private bool GetAutoCookie()
		{
			HttpCookie cookie = Request.Cookies[ "SearchZyxwsXslbAuto" ] ;
			// Parses the True or False text from SaveAutoCookie; other text throws.
			if( cookie != null )
				return bool.Parse( cookie.Values[ "auto" ].ToString() ) ;

			return false;
		}

		/// <summary>
		/// 绑定下拉式
		/// </summary>
		public void BindDrop( bool bAutoIni )
		{
			// left(xsfl,1) takes the first character of xsfl, so '21' and '3' qualify and '12'
			// does not.
			string strSql = "select * from DM_XSLB where left(xsfl,1) in('2','3','4')" ;
						
			drpxslb.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),System.Data.CommandType.Text,
				strSql).Tables[0].DefaultView;
			drpxslb.DataTextField = "XSLB";
			drpxslb.DataValueField = "XSLBM";
			drpxslb.DataBind();
			
			drpxslb.Items.Insert( 0, new ListItem("--请选择--", "") ) ;

			if( bAutoIni )
				AutoIni();

			SaveAutoCookie( bAutoIni );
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
