/*
 * Lists thesis abstract rows for students whose xsfl is '10' or '12' and whose bydbtg is '1',
 * narrowed by the search controls, in a pageable and sortable DataGrid. The grid can also be
 * exported to a CSV file. BuildSQL turns the text boxes, operator drop-downs and the SearchYxZy1
 * and SearchNj1 selections into one query. BindData runs that query and reapplies the page index
 * and sort order kept in Session["page"] and Session["xlsslwzyscsort"]. The paging and sort
 * handlers only update those session keys and rebind, so both settings survive postbacks and
 * refreshes.
 */
namespace Gmis.Graduation
{
	#region 引用命名空间

	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;	

	//本项目新加入
	using System.IO;
	using GmisData;

	#endregion

	/// <summary>
	/// 学历生学位论文摘要输出。
	/// </summary>
	public class ThesisAbstractListPage : System.Web.UI.Page
	{
		#region 定义变量、常量

		//系统工具
		private Belbedor.Common.Tools ts = new Belbedor.Common.Tools();

		//任意加入的
		protected System.Web.UI.WebControls.DropDownList drpCode1;
		protected System.Web.UI.WebControls.TextBox txtxhValue;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected SearchYxZy SearchYxZy1;
		protected System.Web.UI.WebControls.DropDownList drpCode2;
		protected System.Web.UI.WebControls.TextBox txtxmvalue;
		protected SearchNj SearchNj1;

		#endregion

		#region 导出Excel


		/// <summary>
		/// DataGrid导出CSV文件的方法。
		/// </summary>
		/// <param name="dgdData">要导出的DataGrid控件</param>
		/// <param name="iFromCol">要导出列的开始位置</param>
		/// <param name="iToCol">要导出列的结束位置</param>
		/// <param name="sFileName">要导出的文件名</param>
		public string ExportDvToCsvFile(System.Web.UI.WebControls.DataGrid dgdData, int iFromCol, int iToCol, string sFileName)
		{
			string sFilePath="";
			string sCsvText="";
			string sPath="";
			bool bOldPaging;

			System.IO.StreamWriter StrmWrtrExcelCsv;

			//将分页打开的状态存储。
			bOldPaging = dgdData.AllowPaging;
			//回发数据时，先将分页关闭，将导出成为全部数据，而不仅仅是一页数据。
			if (dgdData.AllowPaging) 
			{
				// Turning paging off and rebinding makes Items hold every row of the data source
				// instead of only the current page; the saved setting is restored and rebound
				// before returning.
				dgdData.AllowPaging = false;
				//重新绑定控件的数据源
				dgdData.DataBind();
			}

			//导出文件的存放目录
			sFilePath = @"/Gmis/Byyxwgl/uploadfiles/" + Guid.NewGuid().ToString("N") + "/temp";
			if (!System.IO.Directory.Exists(Server.MapPath(sFilePath))) 
			{
				System.IO.Directory.CreateDirectory(Server.MapPath(sFilePath));
			}
			// No separator is added, so with sFileName "X" the file is
			// ".../uploadfiles/<guid>/tempX.csv", which sits beside the created temp directory
			// rather than inside it.
			sFilePath = sFilePath + sFileName + ".csv";

			sPath=Server.MapPath(sFilePath);
			
			//写文件
			StrmWrtrExcelCsv = new System.IO.StreamWriter(sPath, false, System.Text.Encoding.Default);
			// The writer uses Encoding.Default, the server's ANSI code page, and the finally block
			// closes it even if writing stops partway.
			try
			{
				//写列表题头
				for (int iCol = iFromCol;iCol<=iToCol; iCol++) 
				{
					// Header texts are joined with commas and the trailing comma is cut off next;
					// an empty column range would leave an empty string and make Substring throw.
					sCsvText = sCsvText + @dgdData.Columns[iCol].HeaderText + ",";
				}
				sCsvText = sCsvText.Substring(0,sCsvText.Length-1);
				//写CSV队列
				StrmWrtrExcelCsv.WriteLine(sCsvText);
				//写CSV数据列表
				for (int iRow = 0;iRow<dgdData.Items.Count;iRow++) 
				{
					sCsvText = "";
					for (int iCol = iFromCol;iCol<=iToCol; iCol++) 
					{
						// DataGrid renders empty cells as "&nbsp;", so those become an empty
						// unquoted field.
						if (dgdData.Items[iRow].Cells[iCol].Text != "&nbsp;") 
						{
							// Each value is quoted, ASCII commas become full-width "，" and quotes
							// are doubled, so a cell a"b,c is written as "a""b，c".
							sCsvText = sCsvText + "\"" + (@dgdData.Items[iRow].Cells[iCol].Text).Replace(",","，").Replace("\"","\"\"") + "\",";
						}
						else
						{
							sCsvText += "" + ",";
						}
					}

					//去掉每行最后一个“，”符号，避免出现“空”列。
					sCsvText = sCsvText.Substring(0,sCsvText.Length-1);
					//写CSV队列
					StrmWrtrExcelCsv.WriteLine(sCsvText);
				}
			}
			catch 
			{
			}
			finally
			{
				StrmWrtrExcelCsv.Close();
			}

			// The caller writes this script into the response, and it opens exportfile.aspx with
			// the virtual path and download name in the query string.
			sPath="../exportfile.aspx?url=" + sFilePath + "&filename=" + sFileName + ".csv";
		
			sPath = "<script language=javascript>window.open('"+sPath+"')</script>";
			//恢复分页状态。
			if (bOldPaging) {
				dgdData.AllowPaging = true;
				//重新绑定控件的数据源
				dgdData.DataBind();
			}
			return sPath;
		}

		#endregion


		#region Load 及 绑定

		private void Page_Load(object sender, System.EventArgs e)
		{
			// On the first request the search controls are filled before BindData, because
			// BuildSQL reads their values; on postbacks BindData runs here and again in whichever
			// event handler fires.
			if (!this.Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
			else
			{
				BindData();
			}
		}

		private void BindDrop()
		{
			SearchYxZy1.BindDrop(true);
			SearchNj1.BindDrop(true);
		}

		private void BindData()
		{
			string strSQL = BuildSQL();
			DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSQL).Tables[0];

			lblNum.Text = "(共有"+dt.Rows.Count.ToString()+"人)";

			// Session["page"] is read through ts.IsNull with "0" as the fallback and becomes the
			// zero-based grid page.
			dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["page"], "0").ToString());
			dt.DefaultView.Sort=ts.IsNull(Session["xlsslwzyscsort"],"").ToString();
			dgData.DataSource = dt.DefaultView;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// DataBind throws when the stored page index is past the last page, for example
				// after a narrower search; the grid then falls back to its last page.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}

		}
		
		public string BuildSQL()
		{
			// Joins xj_dblwxxb to xj on xh and looks up zymc and xsmc with subqueries.
			string strSQL = " select a.xh,b.xm,b.nj,";
			strSQL += " zymc=(select mc from py_zy where zydm=b.zydm), ";
			strSQL += " xsmc=(select xsmc from py_xs where xsbh=b.yxsh), ";
			strSQL += " a.lwtm,a.lwztc,a.lwzy,a.ywlwtm,a.ywztc,a.ywzy  ";
			strSQL += " from xj_dblwxxb a,xj b";
			strSQL += " where a.xh=b.xh and (b.xsfl='10' or b.xsfl='12') and isnull(a.bydbtg,'0')='1'";

			if (txtxhValue.Text != "")
			{
				// drpCode1's value is the comparison operator: with "like" and text 2005 this
				// appends " and a.xh like '%2005%'", otherwise the text is simply quoted; single
				// quotes in the text are doubled.
				strSQL += " and a.xh " + drpCode1.SelectedValue + (drpCode1.SelectedValue.IndexOf("like")>=0?" '%":" '") + txtxhValue.Text.Replace("'", "''") + (drpCode1.SelectedValue.IndexOf("like")>=0?"%'":" '");
			}
			if (txtxmvalue.Text != "")
			{
				strSQL += " and b.xm " + drpCode2.SelectedValue + (drpCode2.SelectedValue.IndexOf("like")>=0?" '%":" '") + txtxmvalue.Text.Replace("'", "''") + (drpCode2.SelectedValue.IndexOf("like")>=0?"%'":" '");
			}
			// Each empty selection adds no condition, so an empty search returns every matching
			// student.
			if (SearchYxZy1.yxValue != "") strSQL += " and b.yxsh='"+ SearchYxZy1.yxValue.Replace("'", "''") +"'";
			if (SearchYxZy1.zyValue != "") strSQL += " and b.zydm='"+ SearchYxZy1.zyValue.Replace("'", "''") +"'";
			if (SearchNj1.njValue != "") strSQL += " and b.nj='"+ SearchNj1.njValue.Replace("'", "''") +"'";

			return strSQL;
		}

		#endregion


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
			cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["page"] = e.NewPageIndex ;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// highlight.
			if (e.Item.ItemIndex>=0) 
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			
			// Clicking the same column twice appends " desc"; a third click compares "xh desc"
			// with "xh", finds no match and returns to ascending.
			if (ts.IsNull(Session["xlsslwzyscsort"],"").ToString() == e.SortExpression) 
				Session["xlsslwzyscsort"] = e.SortExpression + " desc";
			else 
				Session["xlsslwzyscsort"] = e.SortExpression;
			BindData();
		}

		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			// Exports every column from 0 to Columns.Count-1.
			Response.Write(ExportDvToCsvFile(dgData,0,dgData.Columns.Count-1,"学历硕士生学位论文摘要"));
		}

	}
}
