using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;

using Nsoft.Common;
using GmisData;

namespace Gmis
{
	/// <summary>
	/// 系統Global檔
	/// </summary>
	public class Global : System.Web.HttpApplication
	{
		/// <summary>
		/// 系統工具類
		/// </summary>
		private Tools ts=new Tools();
		/// <summary> 
		/// 設計工具所需的變數。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// 預設化
		/// </summary>
		public Global()
		{
			// The designer container must exist before any component is added to it, so the
			// constructor creates it first.
			InitializeComponent();
		}	

		/// <summary>
		///  網站開始時呼叫
		/// </summary>
		protected void Application_Start(Object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Session開始時呼叫
		/// </summary>
		protected void Session_Start(Object sender, EventArgs e)
		{

		}

		/// <summary>
		/// 每次在要求開始時呼叫
		/// </summary>
		protected void Application_BeginRequest(Object sender, EventArgs e)
		{

		}

		/// <summary>
		/// 每次要求結束時呼叫
		/// </summary>
		protected void Application_EndRequest(Object sender, EventArgs e)
		{

		}

		/// <summary>
		/// 每次網站發生驗証時呼叫
		/// </summary>
		protected void Application_AuthenticateRequest(Object sender, EventArgs e)
		{

		}
		/// <summary>
		///  網站有錯誤時呼叫
		/// </summary>
		protected void Application_Error(Object sender, EventArgs e)
		{
			string mysender=Context.Request.Url.Host+Context.Request.ApplicationPath;
			string mysenderurl="http://"+mysender;
    }

		/// <summary>
		///  session結束時呼叫
		/// </summary>
		protected void Session_End(Object sender, EventArgs e)
		{
			// ASP.NET raises Session_End only for in-process session state; with other modes none
			// of this cleanup runs.
			Session.Clear();
			Session.Abandon();    //結束當前session

			// Clear and Abandon do not change SessionID, so the stored procedure still receives
			// the ID of the session that is ending.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),"ssCloseSession",Session.SessionID);   //系統戳記表中關閉session
		}

		/// <summary>
		///  網站關閉時呼叫
		/// </summary>
		protected void Application_End(Object sender, EventArgs e)
		{

		}
			

		#region Web Form 設計工具產生的程式碼
		/// <summary>
		/// 紀錄錯誤
		/// </summary>
		private void LogError(string message)
		{

		}

		/// <summary>
		/// 設計工具支援所必須的方法 - 請勿使用程式碼編輯器修改
		/// 這個方法的內容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
