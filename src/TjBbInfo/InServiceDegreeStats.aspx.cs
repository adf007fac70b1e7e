/*
 * Shows one year's result of a stored procedure as a paged DataGrid, with row highlighting and a
 * CSV export. Every request, postbacks included, rebinds through BindData, which reads the year
 * from YearInput and the page index from Session["page"]. The paging, query and export handlers
 * each rebind again before they act.
 */
using System;

namespace Gmis.TjBbInfo
{
public class InServiceDegreeStats : Nsoft.Common.PageBase
{
	protected System.Web.UI.WebControls.HyperLink lnkExit;
	protected System.Web.UI.WebControls.DataGrid dgData;
	protected System.Web.UI.WebControls.LinkButton Linkbutton1;
	protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
	protected System.Web.UI.WebControls.TextBox YearInput;
	protected System.Web.UI.WebControls.LinkButton lnkToExcel;
	private void Page_Load(object sender,System.EventArgs e) 
	{
	  BindData ();
	}

	private void BindData()
	{
	  System.Data.SqlClient.SqlParameter[] parms=new System.Data.SqlClient.SqlParameter[1];
	  parms[0]=new System.Data.SqlClient.SqlParameter("@nd",System.Data.SqlDbType.VarChar);
	  // The trimmed text goes to @nd as typed, even if it is empty or not a number.
	  parms[0].Value=YearInput.Text.Trim();
	  System.Data.DataTable dt=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),
							   System.Data.CommandType.StoredProcedure,
							   "p_tjbb_zyxwsfxktj_proc",
							   parms).Tables[0];
	  // The "page" session key is also used by the other report pages here, so a page index chosen
	  // on one page carries over to the next; with no value stored, page 0 is used.
	  this.dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["page"],"0").ToString());
	  this.dgData.DataSource=dt.DefaultView;
	  try
		{
		  this.dgData.DataBind ();
		}
	  catch
		{
		  // If binding throws, for example because the stored index is past the end, the grid
		  // falls back to its last page: with 3 pages and a stored 5, page index 2 is bound.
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
	  this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
	  this.Load += new System.EventHandler(this.Page_Load);

	}
	#endregion

	private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
	{
	  this.Session["page"]=e.NewPageIndex;
	  BindData();
	}
	private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
	{
	  // Header, footer and pager items have ItemIndex -1, so only data rows get the hover colour.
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
	  Response.Write(Gmis.PageCtrl.ExportDvToCsvFile(this,this.dgData,0,this.dgData.Columns.Count-1,"在职人员攻读博士,硕士学位分科学学生数"));
	}


	private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
	{
	  ///验证信息
	  try
		{
		  // The parsed year serves only as a check. A bad format, or any exception from BindData,
		  // shows the format message instead.
		  int nd=int.Parse(YearInput.Text.Trim());
		  BindData();
		}
	  catch
		{
		  PageCtrl.ShowMessage(this,"请输入正确的年度格式 如：2005");
		}
	  // Runs whether or not the check passed, so the grid reflects the text as typed.
	  BindData();
	}
}
}
