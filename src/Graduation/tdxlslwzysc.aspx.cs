/*
 * Lists students from xj_dblwxxb joined to xj whose xsfl starts with '3' and whose bydbtg is '1',
 * showing title and abstract columns plus college and major names looked up by subqueries.
 * BindData runs on every request, first load and postback alike, and the refresh, search, paging
 * and sorting handlers call it again after updating session state, so a postback can bind twice.
 * The export link writes the grid's rows to a CSV file on the server and replies with a script
 * that opens a download page for it.
 */
namespace Gmis.Graduation
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	using Nsoft.Common;
	using GmisData;
	using System.Text;
	using System.IO;


	public class tdxlslwzysc :  System.Web.UI.Page
	{
		
		/// <summary>
		/// Turns missing session values into defaults in BindData and the sort handler.
		/// </summary>
		Tools ts = new Tools();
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

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack) 
			{
			
				BindDrop();
				BindData();
			}
			else
			{
				// On postback the data is bound here, before any event handler runs.
				BindData();
			}
		}

		#region DropData
		private void BindDrop()
		{
			this.SearchYxZy1.BindDrop(true);
			SearchNj1.BindDrop(true);
		}
		#endregion	

		#region BindData
		private void BindData()
		{
			DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0];
			lblNum.Text = "(共有" + dt.Rows.Count.ToString() + "人)";
			// Missing page or sort entries default to index 0 and no sort.
			dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["page"],"0").ToString());
			dt.DefaultView.Sort = ts.IsNull(Session["tdxlswzysxssort"],"").ToString();
            dgData.DataSource = dt.DefaultView;
			// A stored page index past the end makes DataBind throw; the grid then shows the last
			// page instead.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex = dgData.PageCount - 1;
				dgData.DataBind();
			}
         
		}
	    #endregion
		#region BuildSQL
		public string BuildSQL()
		{
			string strSQL = " select a.xh,b.xm,b.nj,";
				strSQL+=" zymc=(select mc from py_zy where zydm=b.zydm), ";
				strSQL+=" xsmc=(select xsmc from py_xs where xsbh=b.yxsh), ";
				strSQL+=" a.lwtm,a.lwztc,a.lwzy,a.ywlwtm,a.ywztc,a.ywzy  ";
				strSQL+=" from xj_dblwxxb a,xj b";
				// isnull turns a NULL bydbtg into '0', so such rows are excluded.
				strSQL+=" where a.xh=b.xh and b.xsfl like'3%' and isnull(a.bydbtg,'0')='1'";
			if(this.txtxhValue.Text!="")
			{
				// drpCode1 provides the operator; a value containing "like" gets % on both sides,
				// otherwise the text is just quoted.
				strSQL+=" and a.xh "+this.drpCode1.SelectedValue+(this.drpCode1.SelectedValue.IndexOf("like")>=0?" '%":" '")+this.txtxhValue.Text.Replace("'","''")+(this.drpCode1.SelectedValue.IndexOf("like")>=0?"%'":" '");
			}

			if (this.txtxmvalue.Text != "") 
			{
				strSQL += " and b.xm " + this.drpCode2.SelectedValue + (this.drpCode2.SelectedValue.IndexOf("like") >= 0 ? " '%" : " '") + this.txtxmvalue.Text.Replace("'","''") + (this.drpCode2.SelectedValue.IndexOf("like") >= 0 ? "%'" : " '"); 
			}
			if(this.SearchYxZy1.yxValue!="") strSQL+=" and b.yxsh='"+this.SearchYxZy1.yxValue.Replace("'","''")+"'";
			if(this.SearchYxZy1.zyValue!="") strSQL+=" and b.zydm='"+this.SearchYxZy1.zyValue.Replace("'","''")+"'";
			if(this.SearchNj1.njValue!="") strSQL+=" and b.nj='"+SearchNj1.njValue.Replace("'","''")+"'";
            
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
			this.Session["page"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Repeating the same column adds " desc"; a third click no longer matches and returns
			// to ascending.
			if(ts.IsNull(Session["tdxlswzysxssort"],"").ToString()==e.SortExpression)
				Session["tdxlswzysxssort"]=e.SortExpression+" desc";
			else
				Session["tdxlswzysxssort"]=e.SortExpression;
			BindData();
		}

		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			// Columns 0 through the last are exported, and the returned script tag is written into
			// the response so the browser opens the file.
			Response.Write(ExportDvToCsvFile(this.dgData,0,dgData.Columns.Count-1,"同等学力生学位论文摘要"));
		}

		#region ExportDvToCsvFile
		/// <summary>
		/// Writes columns iFromCol..iToCol as CSV and returns a script tag that opens it. When
		/// paging is on it is switched off and the grid rebound so Items holds every row, then
		/// restored at the end.
		/// </summary>
		public string ExportDvToCsvFile(System.Web.UI.WebControls.DataGrid dgdData,int iFromCol,int iToCol,string sFileName)
		{
			string FilePath="";
			string strline="";
			string FileToName="";
			bool isPaging=dgdData.AllowPaging;
			if(dgdData.AllowPaging)
			{
				dgdData.AllowPaging=false;
				dgdData.DataBind();
			}
			// Each call gets a fresh GUID folder; the path ends in /temp with no slash, so a name
			// X gives .../guid/tempX.csv.
			FilePath="/Gmis/Byyxwgl/uploadfiles/"+Guid.NewGuid().ToString("N")+"/temp";
			if(!System.IO.Directory.Exists(Server.MapPath(FilePath)))
				System.IO.Directory.CreateDirectory(Server.MapPath(FilePath));
			FilePath+=sFileName+".csv";
			//path
			FileToName=Server.MapPath(FilePath);
			//创建文件
			StreamWriter myWriter=new StreamWriter(FileToName,false,System.Text.Encoding.Default);
			// Encoding.Default writes in the server's ANSI code page.
			try
			{
				for(int i=iFromCol;i<=iToCol;i++)
				{
					strline+=dgdData.Columns[i].HeaderText+",";
				}
				// Drops the trailing comma; with iFromCol above iToCol the string is empty,
				// Substring throws and the empty catch leaves a file with no lines.
				strline=strline.Substring(0,strline.Length-1);
				myWriter.WriteLine(strline);
				for(int j=0;j<dgdData.Items.Count;j++)
				{
					strline="";
					for(int i=iFromCol;i<=iToCol;i++)
					{
						// Empty cells render as &nbsp; and become empty fields; commas in text
						// become full-width commas so they don't split a field.
						if(dgdData.Items[j].Cells[i].Text!="&nbsp;")
							strline+=dgdData.Items[j].Cells[i].Text.Replace(",","，")+",";
						else
							strline+=",";
					}
					strline=strline.Substring(0,strline.Length-1);
					myWriter.WriteLine(strline);
				}		
			}
			catch{}
			finally
			{
				//关闭文件
				myWriter.Close();
			}
			// The link passes the server-relative path and the file name to exportfile.aspx.
			FilePath="../Graduation/exportfile.aspx?url="+FilePath+"&filename="+sFileName+".csv";
			FilePath="<script language=javascript>window.open('"+FilePath+"')</script>";
			// Paging is turned back on only if it was on at entry.
			if(isPaging)
			{
				dgdData.AllowPaging=true;
				dgdData.DataBind();
			}
			return FilePath;
		}
		#endregion		
	}
}
