/*
 * Shows the result of stored procedure p_tjbb_yjsdsqttj_proc in a paged DataGrid, with an export
 * through PageCtrl.ExportDvToCsvFile. Every request, postback or not, reruns the procedure in
 * BindData. The 0-based page index lives in Session["page"], a key shared with
 * CampusStudentOtherStats, so moving between the two keeps the same index.
 */
using System;

namespace Gmis.TjBbInfo
{
public class GraduateSupervisorStats : Nsoft.Common.PageBase
{
	protected System.Web.UI.WebControls.HyperLink lnkExit;
	protected System.Web.UI.WebControls.DataGrid dgData;
	protected System.Web.UI.WebControls.LinkButton Linkbutton1;
	protected System.Web.UI.WebControls.LinkButton lnkToExcel;
	private void Page_Load(object sender,System.EventArgs e) 
	{
	  BindData ();
	}

	private void BindData()
	{
	  System.Data.DataTable dt=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),
							   System.Data.CommandType.StoredProcedure,
							   "p_tjbb_yjsdsqttj_proc").Tables[0];
	  // A missing Session value means index 0, the first page.
	  this.dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["page"],"0").ToString());
	  this.dgData.DataSource=dt.DefaultView;
	  try
		{
		  this.dgData.DataBind ();
		}
	  catch
		{
		  // When the stored index is beyond the last page, DataBind throws; for example, index 5
		  // with three pages falls back to index 2 and binds again.
		  this.dgData.CurrentPageIndex=this.dgData.PageCount-1;
		  this.dgData.DataBind ();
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
	  this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
	  this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
	  this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
	  this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
	  this.Load += new System.EventHandler(this.Page_Load);

	}
	#endregion

	private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
	{
	  // The first bind in this request used the old index; the new one is saved and the grid is
	  // bound again to show it.
	  this.Session["page"]=e.NewPageIndex;
	  BindData();
	}
	private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
	{
	  if(e.Item.ItemIndex>=0)
		{
		  e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
		  e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
		}
	}	
  
	private void Button1_Click(object sender, System.EventArgs e)
	{
	  BindData();
	}
	private void Linkbutton1_Click(object sender, System.EventArgs e)
	{
	  
	}
	private void lnkToExcel_Click(object sender, System.EventArgs e)
	{
	  BindData();
	  // Exports grid columns 0 through Columns.Count-1 under the given title and writes the result
	  // into the response.
	  Response.Write(Gmis.PageCtrl.ExportDvToCsvFile(this,this.dgData,0,this.dgData.Columns.Count-1,"研究生指导教师情况"));
	}
}
}
