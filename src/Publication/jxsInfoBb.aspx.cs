/*
 * Lists report rows from the "p_jxsndxxbb_proc" stored procedure in a paged grid and can export
 * the grid to a CSV file. The procedure is filtered by the value picked in the SearchYx1 control
 * and the year typed into txtnd. On the first request the search control is filled before the
 * first bind, and each later search or refresh rebinds through BindData. The export turns paging
 * off so every row is written, saves the file in a new folder, and sends back a script that opens
 * a download page.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using Nsoft.Common;
using GmisData;
namespace Gmis.Publication
{
	/// <summary>
	/// Summary description for jxsInfoBb.
	/// </summary>
	public class jxsInfoBb : PageBase
	{
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.TextBox txtnd;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected Gmis.SearchYx SearchYx1;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			if (!Page.IsPostBack)
			{
				SearchYx1.BindDrop(true);
				BindData();
			}
	
		}

		private void BindData()
		{
			// Both parameters are NVarChar, and an empty selection is sent as "%" rather than as
			// an empty string.
			SqlParameter[] param=new SqlParameter[2];
			param[0]=new SqlParameter("@yxsh",SqlDbType.NVarChar);
			param[1]=new SqlParameter("@nd",SqlDbType.NVarChar);

			if (SearchYx1.yxValue!="")
				param[0].Value=SearchYx1.yxValue;
			else
				param[0].Value="%";

			param[1].Value=txtnd.Text;
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_jxsndxxbb_proc",param).Tables[0].DefaultView;


			// The count comes from the whole returned table, not from the rows on the current
			// page.
			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"条记录)";
			dgData.DataSource=dv;
			try
			{
				// If the grid's current page is past the end of a smaller result, DataBind throws.
				// The retry moves to the last page: on page index 4 with a new result of 2 pages,
				// CurrentPageIndex becomes 1.
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}
		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent runs before base.OnInit so that the Load and click handlers are
		/// attached before those events fire.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colours.
			if (e.Item.ItemIndex>=0) 
			{
							
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void chkrs_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			// The returned script tag is written straight into the response and opens the download
			// window.
			Response.Write(ExportDvToCsvFile(dgData,0,dgData.Columns.Count-1,"进修生年度信息报表"));
		}
		
		
		//DataGrid转成CSV文件
		public string ExportDvToCsvFile(System.Web.UI.WebControls.DataGrid dgdData,int iFromCol,int iToCol, string sFileName)
		{
			bool tf;
			String sStringLine = "";
			StreamWriter swFile;
			String sCurrentFile;
			string reval;
			//----------打开Csv文件---------------
			tf=dgdData.AllowPaging;
			// Paging is switched off and the grid rebound so that Items holds every row, not just
			// one page; the old setting is kept in tf.
			if(dgdData.AllowPaging==true)
			{
				dgdData.AllowPaging=false;
				dgdData.DataBind();
			}
			// A new GUID folder per export lets repeated exports with the same file name avoid
			// overwriting each other.
			reval= "/Gmis/Graduation/uploadfiles/temp/"+Guid.NewGuid().ToString("N");
			if (!System.IO.Directory.Exists(this.Server.MapPath(reval)))
				System.IO.Directory.CreateDirectory(this.Server.MapPath(reval));			
			reval=reval+"/"+sFileName+".csv";
			sCurrentFile=this.Server.MapPath(reval);
			
			// The file is written in the system's default ANSI encoding, overwriting any file of
			// that name.
			swFile=new StreamWriter(sCurrentFile,false,System.Text.Encoding.Default);
			try
			{
				//加入页面列头
				int iitem;
				for(iitem=iFromCol;iitem<=iToCol;iitem++)
					sStringLine=sStringLine+dgdData.Columns[iitem].HeaderText+",";
				// Drops the trailing comma, so headers A and B give "A,B".
				sStringLine=sStringLine.Substring(0,sStringLine.Length-1);
				swFile.WriteLine(sStringLine);

				//加入页面内容
				for (int iRow=0;iRow <dgdData.Items.Count;iRow++)
				{
					sStringLine="";
					for (int iCol=iFromCol ; iCol <=iToCol ; iCol++)
					{
						// Empty cells render as "&nbsp;" and become empty fields. Commas inside
						// text are replaced with a full-width comma so they cannot split a field.
						if (dgdData.Items[iRow].Cells[iCol].Text.ToString()!="&nbsp;") 
							sStringLine=sStringLine + dgdData.Items[iRow].Cells[iCol].Text.Replace(",","，") + ",";
						else
							sStringLine += ",";
					}
					sStringLine=sStringLine.Substring(0,sStringLine.Length-1);
					swFile.WriteLine(sStringLine);
				}
			}
			catch
			{}
			finally
			{
				swFile.Close();
			}

			
			// The download page gets the file's virtual path and its display name in the query
			// string.
			reval="../Graduation/exportfile.aspx?url="+reval+"&filename="+sFileName+".csv";
			reval="<script language=javascript>window.open('"+reval+"')</script>";

			//恢复
			if(tf==true)
			{
				dgdData.AllowPaging=true;
				dgdData.DataBind();
			}
			return reval;
		}
	}
}
