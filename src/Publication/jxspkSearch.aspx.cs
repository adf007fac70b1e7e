/*
 * Lists py_kkbj_jxs rows for the term chosen in drpxq in dgData, narrowed to one yx when
 * SearchYx1.yxValue is non-empty, with a row count shown in lblNum. BindData, the print link and
 * the CSV export all run the text from BuildSQL, so each one reflects the current selections.
 * Printing stores a report definition in the session for a page that a startup script opens.
 * Exporting writes a CSV file and returns script that opens it.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Nsoft.Common;
using System.IO;
using GmisData;

namespace Gmis.Publication
{
	/// <summary>
	/// jxspkSearch 的摘要说明。
	/// </summary>
	public class jxspkSearch : PageBase
	{
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DropDownList drpxq;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;

		protected SearchYx SearchYx1;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面

			if(!this.Page.IsPostBack)
			{
				// Must run before BindData, because BuildSQL reads drpxq.SelectedValue; with the
				// terms in descending termcode order, the first item (the highest code) is the
				// initial choice.
				this.BindDrop();
				this.BindData();
			}
		}
		
		private void BindDrop()
		{	
			
			this.SearchYx1.BindDrop(true);
				
			
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, "select * from PY_tabTerm order by termcode desc ").Tables[0].DefaultView;
			this.drpxq.DataSource=dv;
			this.drpxq.DataTextField="termname";      
			this.drpxq.DataValueField="termcode";
			this.drpxq.DataBind();


		}
		
		
		private void BindData()
		{
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,this.BuildSQL()).Tables[0].DefaultView;
			// The count covers every returned row, not just the rows on the visible grid page.
			this.lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"条记录)";
		
			this.dgData.DataSource=dv;
			try
			{
				this.dgData.DataBind();
			}
			catch
			{
				// After a postback, CurrentPageIndex can be past the pages of a smaller new
				// result, which makes DataBind throw; the retry moves the grid to the last page.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				this.dgData.DataBind();
			}
		}
		
		public string BuildSQL()
		{	
			string sql="select id,termcode,bjmc,kcbh,yx,kcmc,kccs,kcxf,kczxs,zjjsbh,fjjs,jsbh,rnrs,rnbxrs,rnxxrs,xkrs,sksj,bz,";
			// Each correlated subquery adds one column, so it must return at most one row for each
			// py_kkbj_jxs row, or SQL Server raises an error.
			sql=sql+"jsdz=(select dz from py_jsjbxx where jslbh=py_kkbj_jxs.jsbh),";
			sql=sql+"  zjjsmc=(select jsxm from py_rkjs where jsbh=py_kkbj_jxs.zjjsbh ),sksj";
			sql=sql+" from py_kkbj_jxs";
			
			// Single quotes in either value are doubled to keep it inside its literal. The yx
			// condition is added only when yxValue is non-empty, so an empty value lists every yx
			// for the term.
			sql=sql+"  where termcode='"+this.drpxq.SelectedValue.Replace("'","''")+"'";
			if(this.SearchYx1.yxValue!="")
				sql=sql+" and yx='"+this.SearchYx1.yxValue.Replace("'","''")+"'";
			sql+=" order by kcbh ";
			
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
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{			
			this.BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colours.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			
			this.BindData();
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.BindData();
		}

		private void chkrs_CheckedChanged(object sender, System.EventArgs e)
		{
			this.BindData();
		}

		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
			NsoftReport.QueryDefBean myqrydef = new NsoftReport.QueryDefBean();

			//new 数组对象
			System.Collections.ArrayList aResultSets = new System.Collections.ArrayList();

			System.Collections.ArrayList aDataItems = new System.Collections.ArrayList();

			//数据集
			System.Data.DataTable dt = GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, this.BuildSQL()).Tables[0];
			aResultSets.Add(dt);

			//显示格式
			int[] iDispLength ={10,10,10,30,10,10,10,10,10};
			// Every column but the last goes into the report. Each of these must be a BoundColumn
			// whose DataField exists in dt, and iDispLength holds widths for up to nine such
			// columns, using index i in both.
			for(int i = 0; i<dgData.Columns.Count-1; i++)
			{
				NsoftReport.QueryDataItemBean qrydef = new NsoftReport.QueryDataItemBean();
				System.Web.UI.WebControls.BoundColumn bc =(System.Web.UI.WebControls.BoundColumn)dgData.Columns[i];
				qrydef.setItemID( 0);
				qrydef.setItemName(bc.DataField);
				qrydef.setLabel(bc.HeaderText);
				System.Type dataType=dt.Columns[bc.DataField.ToString()].DataType;
				// Int16, Int32, Int64, Double and Decimal columns get data type 2, and every other
				// type gets 12.
				switch (dataType.ToString())
				{
					case "System.Int16":
						qrydef.setDataType(2);
						break;
					case "System.Int32":
						qrydef.setDataType(2);
						break;
					case "System.Int64":
						qrydef.setDataType(2);
						break;
					case "System.Double":
						qrydef.setDataType(2);
						break;
					case "System.Decimal":
						qrydef.setDataType(2);
						break;
					default:
						qrydef.setDataType(12);
						break;     
				}
				qrydef.setDisplayWidth(iDispLength[i]);
				qrydef.setDisplayMask("");

				if (bc.DataField.Equals("GPICKLIST"))
					qrydef.setVisible(false);
				else
					qrydef.setVisible(true);
				aDataItems.Add(qrydef);

			}

			myqrydef.setDataItems(aDataItems);
			myqrydef.setResultSets(aResultSets);
			NsoftReport.QueryModule QryModule = new NsoftReport.QueryModule();
			myqrydef = QryModule.dataToArray(myqrydef);

			myqrydef.setQueryName("进修生排课情况");//名称
			myqrydef.setQueryType(1);
			myqrydef.setPrintPara("1,45,true");
			myqrydef.setFooterLeftText("");
			myqrydef.setFooterCenterText("共&S页 第&P页 打印日期:&D");
			myqrydef.setFooterRightText("");
			myqrydef.setColNumber(0);
			myqrydef.setPageSize(0);
			myqrydef.setBeginText("");
			myqrydef.setEndText("");
			myqrydef.setReportType(0);
			myqrydef.setGroupItems("");
			myqrydef.setRowItems("");
			myqrydef.setColItems("");
			myqrydef.setTempUrl("");
			myqrydef.setTitle("进修生排课情况");
			// The session key matches the reportID passed in the URL that the startup script
			// opens.
			this.Session["jxspkqkReport"] = myqrydef;
			this.Page.RegisterStartupScript("1","<script language=javascript>window.open('"+UrlBase+"/NsoftReport/doPrint.aspx?reportID=jxspkqkReport')</script>");

		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			this.dgData.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,this.BuildSQL()).Tables[0].DefaultView;
			// The column range 0 to Count-1 is inclusive, so the CSV holds every grid column,
			// including the last one left out of the printed report. The returned script is
			// written straight into the response.
			Response.Write(this.ExportDvToCsvFile(this.dgData, 0, dgData.Columns.Count-1, "进修生课表信息"));//excel输出
		}

		/// <summary>
		/// 转换到csv文件
		/// </summary>
		/// <param name="dgdData"></param>
		/// <param name="iFromCol"></param>
		/// <param name="iToCol"></param>
		/// <param name="sFileName"></param>
		/// <returns></returns>
		public string ExportDvToCsvFile(System.Web.UI.WebControls.DataGrid dgdData, int iFromCol,int iToCol, string sFileName)
		{
			bool oldAllowPaging;
			oldAllowPaging=dgdData.AllowPaging;
			// Paging is switched off and the grid rebound so that Items holds every row rather
			// than one page; the old setting is restored and the grid rebound at the end.
			if(dgdData.AllowPaging)
			{
				dgdData.AllowPaging=false;
				dgdData.DataBind();
			}
			string url;

			string PrintToCsv;
			// Each call gets a new directory named by a GUID. The file name is appended to the
			// path ending in /temp, so a name abc gives .../<guid>/tempabc.csv beside the created
			// temp directory.
			url = @"/Gmis/Byyxwgl/uploadfiles/" + Guid.NewGuid().ToString("N") + "/temp";
			if(!Directory.Exists(Server.MapPath(url)))
			{
				Directory.CreateDirectory(Server.MapPath(url));
			}
			url = url + sFileName+".csv";
			string path = Server.MapPath(url);
			string sLine="";
			StreamWriter sw = new StreamWriter(path,false,System.Text.Encoding.Default);
			try
			{
				for(int j=iFromCol;j<=iToCol;j++)
					sLine=sLine+dgdData.Columns[j].HeaderText+",";
				// Substring drops the trailing comma. If iFromCol exceeds iToCol the line is
				// empty, Substring throws, and the empty catch leaves the file with no rows.
				sLine=sLine.Substring(0,sLine.Length-1);
				sw.WriteLine(sLine);
				for(int i=0;i<dgdData.Items.Count;i++)
				{
					sLine="";
					// Cells rendered as &nbsp; are written as empty fields, and commas in the text
					// become full-width commas so each cell stays one CSV field.
					for(int j=iFromCol;j<=iToCol;j++)
						if (dgdData.Items[i].Cells[j].Text!="&nbsp;")
							sLine=sLine+dgdData.Items[i].Cells[j].Text.Replace(",","，").ToString()+",";
						else
							sLine+=",";
					sLine=sLine.Substring(0,sLine.Length-1);
					sw.WriteLine(sLine);
				}
				
			}
			catch
			{}
			finally
			{			
				sw.Close();
			}
			url="../exportfile.aspx?url="+url+"&filename="+sFileName+".csv";
			PrintToCsv="<script language=javascript>window.open('"+url+"')</script>";
			if(oldAllowPaging)
			{
				dgdData.AllowPaging=true;
				dgdData.DataBind();
			}
			return(PrintToCsv);
		}
		
	}
}
