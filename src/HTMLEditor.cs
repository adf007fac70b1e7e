/*
 * Holds a rich-text editor's settings as strings for its markup: text, height, button type and a
 * read-only flag stored as "1" or "0". On postback Page_Load reloads them from the request fields
 * message, eheight, etype and eRead, and keeps the old value when a field is missing or empty.
 */
using System;
using Nsoft.Common;
using System.Web;

namespace Gmis
{
    public abstract class HTMLEditor : PageBaseWebControl
    {
		protected string etext="";
		protected string eheight="100%";
		protected string etype="1";
		protected string eRead="0";
		public string Text
		{
			// Reads the posted message field, not etext, so it is null when nothing was posted.
			get {return Request.Params.Get("message");}
			set{ etext = value;}
		}
		public string Height
		{
			get{return eheight;}
			set{eheight = value;}
		}
		public string ButtonType
		{
			get{return etype;}
			set{etype = value;}
		}
		public string eReadOnly
		{
			get{return eRead;}
			// Only the exact string "true" gives "1"; "True" or anything else gives "0".
			set{eRead= value=="true"?"1":"0";}
		}
        private void Page_Load(object sender, System.EventArgs e)
        {
			if (this.Page.IsPostBack)
			{
				etext = Request.Params.Get("message")==null?"":Request.Params.Get("message");
				if (Request.Params.Get("eheight")!=null && Request.Params.Get("eheight")!="")
					eheight = Request.Params.Get("eheight")==null?"":Request.Params.Get("eheight");
				if (Request.Params.Get("etype")!=null && Request.Params.Get("etype")!="")
					etype = Request.Params.Get("etype")==null?"":Request.Params.Get("etype");
				if (Request.Params.Get("eRead")!=null && Request.Params.Get("eRead")!="")
					eRead = Request.Params.Get("eRead")==null?"false":Request.Params.Get("eRead")=="true"?"1":"0";
			}
        }
		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

	}
}
