/*
 * Lists the student assignment rows in xg_ssgl_ssfpb for one dormitory and deletes the rows the
 * user checks. On the first request BindDrop fills drpssl and drpsslb, then fills drpss from their
 * values; each list's change handler rebuilds drpss. Image2 runs BindGrid, which joins xj to the
 * assignment rows for the chosen dormitory. btndel sends one delete per id from GetChkID and then
 * rebinds. The page index lives in Session["page"], under the same key the other dormitory pages
 * use.
 */
using Nsoft.Common;
using GmisData;
using System;
using System.Data;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Text;

namespace Gmis.ssgl
{
    /// <summary>
    /// 学生宿舍查询（按宿舍）
    /// </summary>
	public class StudentDormAssignedList : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.HyperLink lnkExit;

		protected System.Web.UI.WebControls.TextBox txtfpxh;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.DropDownList drpss;
		protected System.Web.UI.WebControls.DropDownList drpsslb;
		protected System.Web.UI.WebControls.DropDownList drpssl;
		protected System.Web.UI.WebControls.Button btndel;

		private void Page_Load(object sender, System.EventArgs e)
		{
            // Binding only on the first request keeps the chosen dormitory across postbacks.
            if (!this.Page.IsPostBack)
                BindDrop();
		}

		private void BindDrop()
		{
			this.drpssl.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select sslbh,sslmc from xg_ssgl_slw order by sslbh");
			this.drpssl.DataTextField = "sslmc";
			this.drpssl.DataValueField = "sslbh";
			this.drpssl.DataBind();

			this.drpsslb.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select sslb,sslbmc from xg_ssgl_sslb order by sslb");
			this.drpsslb.DataTextField = "sslbmc";
			this.drpsslb.DataValueField = "sslb";
			this.drpsslb.DataBind();
			// Depends on the values just bound into drpssl and drpsslb, so it must come after
			// them.
			this.drpss.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select id,ssbh+' '+ssdz ssmc from xg_ssgl_ssxx where sslbh='"+SqlText(this.drpssl.SelectedValue)+"' and sslb='"+SqlText(this.drpsslb.SelectedValue)+"' and isnull(qybj,'')='1'");
			this.drpss.DataTextField = "ssmc";
			this.drpss.DataValueField = "id";
			this.drpss.DataBind();
		}
		
		private void BindGrid()
		{			
			StringBuilder strSql = new StringBuilder();

			// b.id is the id of the assignment row; btndel_Click uses cell 1's text as this id in
			// its delete.
			strSql.Append("select b.id,a.xh,'<a href=# onclick=javascript:window.open(''"+UrlBase+"/xjgl/student_info1.aspx?studentid='+a.xh+'&Action=view'','''',''toolbar=yes,scrollbar=yes;status=yes,resizable=yes'') >'+replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm,a.nj, ");
			// Dates are converted with style 120 and cut to 10 characters, giving yyyy-mm-dd. fybz
			// and the ss text come from the dormitory record.
			strSql.Append(" a.yxsh,a.zydm,zymc=(select zymc from v_zy where id =left(a.xsfl,1)+a.zydm),ss=(select ssbh+' '+ssdz from xg_ssgl_ssxx where id=b.ssid),convert(varchar(10),b.ksrq,120) ksrq,convert(varchar(10),b.jzrq,120) jzrq,(select fybz from xg_ssgl_ssxx where id=b.ssid) fybz from xj a,xg_ssgl_ssfpb b where a.xh=b.xh ");

			//宿舍
			strSql.Append(" and b.ssid='"+SqlText(this.drpss.SelectedValue)+"'");

			// The dormitory condition above is always applied, so with no dormitory selected it
			// becomes ssid=''. Rows are ordered by start date, then student number.
			strSql.Append("  order by b.ksrq,a.xh ");

			DataTable MyDtData = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,strSql.ToString()).Tables[0] ;
			// Shows the total number of matching rows, not only those on the current page.
			this.lblNum.Text = "(共:"+MyDtData.Rows.Count.ToString()+"人)";
			
			int pageIndex = int.Parse(ts.IsNull(Session["page"],"0").ToString());
			// Ceiling division, e.g. 11 rows with PageSize 10 give 2 pages.
			int pageCount = (MyDtData.Rows.Count + dgData.PageSize - 1) / dgData.PageSize;
			// Pulls a saved index back into range, e.g. 4 becomes 1 when 2 pages remain; with no
			// rows it is 0. The clamped value is not written back to the session.
			if (pageIndex >= pageCount) pageIndex = Math.Max(pageCount - 1, 0);
			dgData.CurrentPageIndex = pageIndex;

            dgData.DataSource = MyDtData.DefaultView;
            dgData.DataBind();
		}

		#region 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改此方法的内容。
		/// </summary>
		protected override void OnInit(EventArgs e)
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
			this.drpssl.SelectedIndexChanged += new System.EventHandler(this.drpssl_SelectedIndexChanged);
			this.drpsslb.SelectedIndexChanged += new System.EventHandler(this.drpsslb_SelectedIndexChanged);
			this.btndel.Click += new System.EventHandler(this.btndel_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindGrid();			
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{		
				// Only data rows have ItemIndex >= 0; the header, footer and pager items are
				// skipped.
				if (e.Item.ItemIndex >=0)
				{ 
			
					e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
					e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
				}
		}

		/// <summary>
		/// Reads only the rows shown on the current page and returns the checked rows' cell-1 texts
		/// joined by commas, or "" when none are checked.
		/// </summary>
		private string GetChkID()
		{
			//获取选定的ID
			int i =0;
			string strID="";
			for  (i =0;i<dgData.Items.Count;i++)
			{
				DataGridItem nDataGridItem = dgData.Items[i];
				CheckBox chkSel =(CheckBox)nDataGridItem.FindControl("chkSel");
				if(chkSel.Checked==true)
				{
					strID = strID+nDataGridItem.Cells[1].Text + ",";
				}
			}
			if(strID != "")
				strID = strID.Substring(0,strID.Length-1);
			return(strID);
		}

		/// <summary>
		/// Doubles single quotes for use inside a quoted SQL literal; null becomes "".
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Saved before BindGrid, which reads the index from the session.
			this.Session["page"] = e.NewPageIndex;
			BindGrid();
		}

		private void drpssl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Must match the query in BindDrop and drpsslb_SelectedIndexChanged, since the
			// dormitory list depends on both selections.
			this.drpss.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select id,ssbh+' '+ssdz ssmc from xg_ssgl_ssxx where sslbh='"+SqlText(this.drpssl.SelectedValue)+"' and sslb='"+SqlText(this.drpsslb.SelectedValue)+"' and isnull(qybj,'')='1'");
			this.drpss.DataTextField = "ssmc";
			this.drpss.DataValueField = "id";
			this.drpss.DataBind();
		}

		private void drpsslb_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.drpss.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select id,ssbh+' '+ssdz ssmc from xg_ssgl_ssxx where sslbh='"+SqlText(this.drpssl.SelectedValue)+"' and sslb='"+SqlText(this.drpsslb.SelectedValue)+"' and isnull(qybj,'')='1'");
			this.drpss.DataTextField = "ssmc";
			this.drpss.DataValueField = "id";
			this.drpss.DataBind();
		}

		private void btndel_Click(object sender, System.EventArgs e)
		{
			//获取选定的ID
			string strID="";
			strID = GetChkID();
			string[] ID;
			
			// Split("") returns one empty element, so the strID=="" test is what detects an empty
			// selection.
			ID = strID.Split(',');
			if(strID=="")
				PageCtrl.ShowMessage(this,"请选择学生！");
			else
			{
				// One delete statement per checked id, each run as its own ExecuteNonQuery call.
				for (int i=0;i<ID.Length;i++)
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"delete xg_ssgl_ssfpb where id='"+SqlText(ID[i].ToString())+"'");

				// Rebinding after the deletes also updates the count label and clamps the page
				// index if the last page emptied.
				BindGrid();
				PageCtrl.ShowMessage(this,"删除成功");
			}
		}
	}
}
