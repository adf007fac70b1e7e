/*
 * Shows the table returned by stored procedure p_tjbb_zxsqtqktj_proc in a paged DataGrid and can
 * export it through PageCtrl.ExportDvToCsvFile. BindData runs on every request, postbacks
 * included. It takes its 0-based page index from Session["page"], the same key
 * GraduateSupervisorStats uses, so a page chosen on one page carries over to the other.
 */
using System;

namespace Gmis.TjBbInfo
{
public class CampusStudentOtherStats : Nsoft.Common.PageBase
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
							   "p_tjbb_zxsqtqktj_proc").Tables[0];
	  // With no stored value, index 0, the first page, is used.
	  this.dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["page"],"0").ToString());
	  this.dgData.DataSource=dt.DefaultView;
	  try
		{
		  this.dgData.DataBind ();
		}
	  catch
		{
		  // DataBind throws when the stored index is past the last page, such as an index carried
		  // over from a longer list; the grid then binds its last page instead.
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
	  // Page_Load has already bound the old page in this request; saving the new index and binding
	  // again shows the chosen page.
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
	  Response.Write(Gmis.PageCtrl.ExportDvToCsvFile(this,this.dgData,0,this.dgData.Columns.Count-1,"在校学生中其他情况统计"));
	}
}
}
