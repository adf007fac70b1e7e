/*
 * Renumbers students of a category whose byzh already carries the selected year's prefix, starting
 * from a serial typed in NumberSuffixBox. BindGrid lists those whose number has the prefix and is
 * at or above prefix plus suffix, ordered by byzh. Button1 then writes consecutive numbers to the
 * rows in that order. Button1 rebuilds the prefix from the current drop-downs, so the category and
 * year should not change between searching and assigning.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;
using Microsoft.Web.UI.WebControls;
using Nsoft.Common;
using LogicLayer;
using GmisData;

namespace Gmis.Graduation
{
	public class byzInfoListcp : PageBase
	{
		protected System.Web.UI.WebControls.DropDownList StudentCategoryDrop;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.DropDownList YearDrop;
		protected System.Web.UI.WebControls.TextBox DiplomaNumberBox;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		/// <summary>
		/// Starting serial. It is both the search's lower bound and the first serial written.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox NumberSuffixBox;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack) 
				BindDept();	
		}

		private static string SqlText(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}

		private void BindDept()
		{
			DateTime tNow = DateTime.Now; 
			for (int i=-10;i<=10; i++)
			{
				tNow = DateTime.Now.AddYears(i);
				// Years from ten before to ten after now; the value is the four-digit year used in
				// the template.
				YearDrop.Items.Add(new ListItem(tNow.ToString("yyyy年"), tNow.ToString("yyyy")));
			}
			YearDrop.SelectedValue=System.DateTime.Now.ToString("yyyy");
			
			StudentCategoryDrop.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_xslb where [by]='1'").Tables[0].DefaultView;
			StudentCategoryDrop.DataTextField="xslb";
			StudentCategoryDrop.DataValueField="xslbm";
			StudentCategoryDrop.DataBind();	
		}

		private void BindGrid()
		{
			StringBuilder strSearch = new StringBuilder();
			strSearch.Append("select a.xh,'<a href=# onclick=javascript:window.open(''"+UrlBase+"/StudentRecords/student_info1.aspx?studentid='+a.xh+'&Action=view'','''',''toolbar=yes,scrollbar=yes;status=yes,resizable=yes'') >'+replace(replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;'),'\"','&quot;')+'</a>' xm,a.xb,a.nj, ");
			strSearch.Append(" a.yxsh,a.zydm,bysj,byzh ");
			strSearch.Append(" from xj a    ");
			strSearch.Append(" where  isnull(a.byzh,'')<>'' ");
			strSearch.Append(" and xslb='"+SqlText(StudentCategoryDrop.SelectedValue)+"'");

			// Template prefix built as in GetMaxByzh: YYYY becomes the year, then YY becomes its
			// last two digits.
			string byzh = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select byzh from dm_xslb where xslbm='"+SqlText(StudentCategoryDrop.SelectedValue)+"'"),"").ToString();
			byzh=byzh.ToUpper().Replace("YYYY",YearDrop.SelectedValue);
			byzh=byzh.ToUpper().Replace("YY",DateTime.Parse(YearDrop.SelectedValue+"-1-1").ToString("yy"));
			
			int iLen =18-byzh.Length;
			
 
			// Lower bound by string comparison. Prefix "AB24" with suffix "0005" gives "AB240005".
			string str = byzh+NumberSuffixBox.Text.Trim();

			strSearch.Append(" and byzh>='"+SqlText(str)+"' and byzh like '"+ SqlText(byzh) +"%' ");
			
			// Ordering by byzh makes grid order follow the existing numbers, so renumbering keeps
			// their relative order.
			strSearch.Append("  order by a.byzh ");

			DataTable dt= SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSearch.ToString()).Tables[0];
			
			lblNum.Text="(共:"+dt.Rows.Count.ToString()+"人)";			
			dgData.DataSource=dt.DefaultView;
			dgData.DataBind();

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
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);		
		}
		#endregion
	

		private void Button1_Click(object sender, System.EventArgs e)
		{
			string id;
			string byzh="";

			string xh = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select byzh from dm_xslb where xslbm='"+SqlText(StudentCategoryDrop.SelectedValue)+"'"),"").ToString();
			xh=xh.ToUpper().Replace("YYYY",YearDrop.SelectedValue);
			xh=xh.ToUpper().Replace("YY",DateTime.Parse(YearDrop.SelectedValue+"-1-1").ToString("yy"));
			// byzh holds the serial text only; the prefix is added on each write.
			byzh=NumberSuffixBox.Text.Trim();
			
			foreach(DataGridItem Myitem in dgData.Items)
			{		
				id=dgData.DataKeys[Myitem.ItemIndex].ToString();						
				
				try
				{
						// Writes prefix plus serial for this row's xh.
						SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update xj set byzh='"+SqlText(xh+byzh)+"' where xh='"+SqlText(id)+"'");
						// Shows the new number in the row's last cell.
						Myitem.Cells[Myitem.Cells.Count-1].Text=xh+byzh;
						// A non-numeric suffix throws here. The catch reports it and stops the
						// loop.
						int bh=int.Parse(byzh)+1;
						int iLen =18-xh.Length;
						// Pads to the serial width, 18 minus the prefix length. The first row uses
						// the suffix exactly as typed, but later rows are full width: prefix
						// "AB24" with suffix "0005" gives AB240005, then AB2400000000000006.
						string s = bh.ToString().PadLeft(iLen, '0');
						byzh = s.Substring( s.Length-iLen , iLen );
						string str=xh+byzh;
						// After the loop, the box shows the number that would come next.
						DiplomaNumberBox.Text=str;
				}
				catch
				{
                    PageCtrl.ShowMessage(this, "分配出错，请与管理员联系!");
                    break;
				}
			}
			
		}

		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindGrid();
		}
	}
}
