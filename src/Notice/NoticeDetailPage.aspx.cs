/*
 * Shows one notice from tzgg, chosen by the id query-string value, on a page that can close its
 * own window. BindData fills the title, dates and body. It adds an attachment link when yjmc is
 * set and looks up the publishing department name in py_xs when yx is set. It binds only on the
 * first request and only when id is non-empty.
 */
using System;

namespace Gmis.Notice
{
using Nsoft.Common;
using GmisData;

public class NoticeDetailPage : Nsoft.Common.PageBase
{
	protected System.Web.UI.WebControls.Label lbltm;
	protected System.Web.UI.WebControls.Label lbljzsj;
	protected System.Web.UI.WebControls.Label lblfbsj;
	protected System.Web.UI.WebControls.Button Button1;
	protected System.Web.UI.WebControls.Label lblfbyx;
	protected System.Web.UI.HtmlControls.HtmlTableCell td1;

	private void Page_Load(object sender,System.EventArgs e) 
	{
	  if(!Page.IsPostBack)
		{
		  if(ts.IsNull(this.Request.QueryString["id"],"").ToString()!="") BindData();
		}
	}

	private void BindData()
	{
	  string sql="select * from tzgg where 1=1";
	  System.Collections.Generic.List<System.Data.SqlClient.SqlParameter> parms=new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter>();
	  // Page_Load has already checked id, so this condition always holds here and the query is
	  // filtered by that tzid.
	  if(ts.IsNull(this.Request.QueryString["id"],"").ToString()!="")
		{
		  sql=sql+" and tzid=@tzid";
		  parms.Add(new System.Data.SqlClient.SqlParameter("@tzid",ts.IsNull(this.Request.QueryString["id"],"").ToString()));
		}
	  System.Data.DataSet ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),System.Data.CommandType.Text,sql,parms.ToArray());
	  if(ds.Tables[0].Rows.Count==0) return;
	  // Rows[0] is read directly; an id that matches no notice leaves the labels blank.
	  this.lbltm.Text=ds.Tables[0].Rows[0]["tm"].ToString();
		this.lblfbsj.Text="发布日期:"+ds.Tables[0].Rows[0]["rq"].ToString()+" ";
	  this.lbljzsj.Text="截止日期:"+ds.Tables[0].Rows[0]["jzrq"].ToString();
	  this.td1.InnerHtml=ds.Tables[0].Rows[0]["nr"].ToString();
	  // The file name is HTML-encoded both in the link under ../../photo/ and in its visible text.
	  if (ds.Tables[0].Rows[0]["yjmc"].ToString()!="")
		this.td1.InnerHtml=this.td1.InnerHtml+"<br>附件:<a href='../../photo/"+Server.HtmlEncode(ds.Tables[0].Rows[0]["yjmc"].ToString())+"' target=_blank >"+Server.HtmlEncode(ds.Tables[0].Rows[0]["yjmc"].ToString())+"</a>";
	  /////发布学校
	  if(ds.Tables[0].Rows[0]["yx"].ToString()!="")
		{
		  // The notice's yx value is matched against py_xs.xsbh to fetch the xsmc shown after
		  // 发布院系.
		  System.Data.DataSet ds1=SqlData.ExecuteDataset(DbConfig.GetSetting(),System.Data.CommandType.Text,
			"select * from py_xs where xsbh=@xsbh",
			new System.Data.SqlClient.SqlParameter[]{new System.Data.SqlClient.SqlParameter("@xsbh",ds.Tables[0].Rows[0]["yx"].ToString())});
	  this.lblfbyx.Text="发布院系:"+ds1.Tables[0].Rows[0]["xsmc"].ToString();
		}
	}
	
	#region Web Form Designer generated code
	protected override void OnInit(EventArgs e)
	{
	  InitializeComponent();
	  base.OnInit (e);
	}
		
	/// <summary>
	///设计器支持所需的方法 - 不要使用代码编辑器修改
	///此方法的内容。
	/// </summary>
	private void InitializeComponent()
	{    
	  this.Button1.Click += new System.EventHandler(this.Button1_Click);
	  this.Load += new System.EventHandler(this.Page_Load);

	}
	#endregion

	private void Button1_Click(object sender, System.EventArgs e)
	{
	  // Writes a script that closes the browser window once the response loads.
	  Response.Write("<script>window.close();</script>");
	}
}
}
