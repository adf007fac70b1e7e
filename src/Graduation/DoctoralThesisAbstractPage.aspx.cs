/*
 * Shows rows joining xj_dblwxxb to xj, limited to xsfl 11 or 13 and bydbtg equal to '1', filtered
 * by xh, xm, yxsh, zydm and nj, and exports the grid as a CSV download. Page_Load rebinds on every
 * request, so the grid already has its data source when a postback handler such as the export
 * runs, and the handlers then bind again. Paging uses the 0-based Session["page"] and sorting uses
 * Session["xlbslwzyscsort"].
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Data.SqlClient;
using System.IO;
using GmisData;
using Nsoft.Common;

namespace Gmis.Graduation
{
	/// <summary>
	/// 学历博士生学位论文摘要的查询与导出。
	/// </summary>
	public class DoctoralThesisAbstractPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DropDownList drpCode1;
		protected System.Web.UI.WebControls.TextBox txtxhValue;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected SearchYxZy SearchYxZy1;
		protected System.Web.UI.WebControls.DropDownList drpCode2;
		protected System.Web.UI.WebControls.TextBox txtxmvalue;
		protected SearchNj SearchNj1;
		/// <summary>
		/// Declared here because this page derives from Page directly, while the PageBase pages use
		/// an inherited ts.
		/// </summary>
		private Nsoft.Common.Tools ts = new Nsoft.Common.Tools();

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack)	
			{
				BindDrop();
				BindData();
			}
			else
				BindData();
		}

		private void BindDrop()
		{
			this.SearchYxZy1.BindDrop(true);
			SearchNj1.BindDrop(true);
		}

		private void BindData()
		{
			DataTable mydata = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,this.BuildSQL()).Tables[0];

			lblNum.Text="(共有"+mydata.Rows.Count.ToString()+"人)";
			// Session["page"] holds a 0-based grid index, and UnitDisciplinePage writes the same
			// key, so moving between the two pages in one session carries the page number over.
			dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["page"],"0").ToString());	
			// BuildSQL has no order by, so an empty sort leaves rows in whatever order the
			// database returns.
			mydata.DefaultView.Sort = ts.IsNull(Session["xlbslwzyscsort"],"").ToString();
			dgData.DataSource = mydata.DefaultView;
			try
			{
				dgData.DataBind();	
			}
			catch
			{
				// If the stored index is past the end, DataBind throws and the last page is shown
				// instead.
				dgData.CurrentPageIndex = (dgData.PageCount-1);
				dgData.DataBind();
			}
			
		}

		// 转义SQL字符串常量中的单引号
		private static string SqlText(string value)
		{
			return value == null ? "" : value.Replace("'","''");
		}

		public string BuildSQL()
		{
			string sql = " select a.xh,b.xm,b.nj,";

			sql += " zymc=(select mc from py_zy where zydm=b.zydm), ";
			sql += " xsmc=(select xsmc from py_xs where xsbh=b.yxsh), ";
			
			sql += " a.lwtm,a.lwztc,a.lwzy,a.ywlwtm,a.ywztc,a.ywzy  ";
			sql += " from xj_dblwxxb a,xj b";
			// isnull treats a missing bydbtg as '0', so only rows set to '1' appear.
			sql += " where a.xh=b.xh and (b.xsfl='11' or b.xsfl='13') and isnull(a.bydbtg,'0')='1'";

			// drpCode1's value is placed as the comparison operator; one containing like wraps the
			// escaped text in % wildcards, so like with 2019 gives a.xh like '%2019%', while =
			// gives a.xh = '2019 ', whose trailing space SQL Server's = comparison ignores.
			if(this.txtxhValue.Text!="")
				sql+=" and a.xh "+this.drpCode1.SelectedValue+ (this.drpCode1.SelectedValue.IndexOf("like")>=0?" '%":" '")+SqlText(txtxhValue.Text)+(this.drpCode1.SelectedValue.IndexOf("like")>=0?"%'":" '");
			// Same pattern for xm, with drpCode2 as the operator.
			if(this.txtxmvalue.Text!="")
				sql+=" and b.xm "+this.drpCode2.SelectedValue+ (this.drpCode2.SelectedValue.IndexOf("like")>=0?" '%":" '")+SqlText(txtxmvalue.Text)+(this.drpCode2.SelectedValue.IndexOf("like")>=0?"%'":" '");
			if(this.SearchYxZy1.yxValue!="")
				sql+=" and b.yxsh='"+SqlText(this.SearchYxZy1.yxValue)+"'";
			if(this.SearchYxZy1.zyValue!="")
				sql+=" and b.zydm='"+SqlText(this.SearchYxZy1.zyValue)+"'";
			if(SearchNj1.njValue!="")
				sql+=" and b.nj='"+SqlText(SearchNj1.njValue)+"'";

			return sql;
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
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged+= new DataGridPageChangedEventHandler(dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.Image2.ServerClick += new ImageClickEventHandler(Image2_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Page_Load already rebound on this postback; this binds again from the same control
			// values.
			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Stores the grid's 0-based index directly.
			Session["page"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// The same column twice switches to descending, and a third click returns to
			// ascending.
			if(ts.IsNull(Session["xlbslwzyscsort"],"").ToString()==e.SortExpression)
				Session["xlbslwzyscsort"]=e.SortExpression+" desc";
			else
				Session["xlbslwzyscsort"]=e.SortExpression;
			BindData();
		}

		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			// Exports every grid column, from 0 to Count-1, and writes the returned open-window
			// script into the response.
			this.Response.Write(this.ExportDvToCsvFile(this.dgData,0,this.dgData.Columns.Count-1,"学历博士生学位论文摘要"));
		}

		/// <summary>
		/// 将DataGrid中的数据导出为服务器上的CSV文件，并返回在新窗口中打开该文件的脚本
		/// </summary>
		/// <param name="dgdData">包含所操作数据的DataGrid</param>
		/// <param name="iFromCol">操作的起始列.int</param>
		/// <param name="iToCol">操作的结束列.int</param>
		/// <param name="sFileName">要保存的电子文件名字.String</param>
		/// <returns>打开导出文件的脚本</returns>
		public string ExportDvToCsvFile(DataGrid dgdData,int iFromCol,int iToCol,string sFileName)
		{
			StreamWriter streamWriter;
			string strToExcel = "", sURLFile, sUrlPath, sLocalFilePath;
			string strLine = "";
			int iCount, j;
			// Remembered so paging is turned back on only if it was on.
			bool bIsPaging = dgdData.AllowPaging;

			if (dgdData.AllowPaging)	//取消页面属性
			{
				// With paging off, rebinding the data source that Page_Load set on this postback
				// fills Items with every row instead of one page.
				dgdData.AllowPaging = false;
				dgdData.DataBind();
			}

			// A new GUID folder for each export keeps files with the same name from overwriting
			// each other.
			sUrlPath = "/Gmis/Byyxwgl/uploadfiles/temp/" + Guid.NewGuid().ToString("N");
			if(!Directory.Exists(Server.MapPath(sUrlPath)))
				Directory.CreateDirectory(Server.MapPath(sUrlPath));

			sURLFile = sUrlPath + "/" + sFileName + ".csv";	//将保存的路径和文件名
			sLocalFilePath = Server.MapPath(sURLFile);	//取得服务器保存路径
			// false truncates any existing file, and Encoding.Default is the server's ANSI code
			// page, not UTF-8.
			streamWriter = new StreamWriter(sLocalFilePath, false ,System.Text.Encoding.Default);
	
			try
			{
				//取得标题
				for (j=iFromCol;j<=iToCol;j++)	
					strLine += dgdData.Columns[j].HeaderText + ",";
				// Header texts are joined with commas and the trailing comma is cut, so "A,B,"
				// becomes "A,B".
				strLine = strLine.Substring(0,strLine.Length -1);	//去掉一个逗号
				streamWriter.WriteLine(strLine);
				//取得行信息
				for (iCount = 0; iCount < dgdData.Items.Count; iCount++)
				{
					strLine = "";
					for (j=iFromCol;j<=iToCol;j++)
					{
						// The grid renders an empty cell as &nbsp;, which becomes an empty field;
						// other text is quoted, with ASCII commas replaced by full-width commas
						// and quotes doubled, so a"b,c is written as "a""b，c".
						if(dgdData.Items[iCount].Cells[j].Text != "&nbsp;")
							strLine += "\"" + dgdData.Items[iCount].Cells[j].Text.Replace(",","，").Replace("\"","\"\"") + "\",";
						else
							strLine += ",";
					}
					strLine = strLine.Substring(0,strLine.Length -1);
					streamWriter.WriteLine(strLine);
				}
			}
			catch
			{}
			finally
			{
				// An exception while writing is swallowed; the writer is still closed and the link
				// still returned, so the file holds only the lines written so far.
				streamWriter.Close();
			}

			// The relative link to exportfile.aspx carries the server-relative file URL and the
			// download name.
			strToExcel = "../exportfile.aspx?url="+sURLFile+"&filename="+sFileName+".csv";
			strToExcel = "<script language=javascript>window.open('" + strToExcel + "')</script>";

			if (bIsPaging)		//恢复成打开时的状况
			{
				dgdData.AllowPaging = true;
				dgdData.DataBind();
			}
			
			return strToExcel;
		}
	}
}
