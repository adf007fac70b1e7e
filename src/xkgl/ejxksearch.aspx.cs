/*
 * Lists rows from xk_xwzydm, optionally narrowed by a droMl choice and then by a droyjxk choice.
 * It can also export the same query to a DBF file. droMl is filled once on first load; changing it
 * shows droyjxk and fills it with the codes under that choice. BindData and lnkToExcel_Click both
 * build their query through BuildSQL, so the grid and the export use the same filters. The page
 * index and sort expression are kept in Session.
 */
namespace Gmis.xkgl
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Infragistics.WebUI.UltraWebGrid;
	using GmisData;
	using Belbedor.Common;
	using LogicLayer;

	/// <summary>
	///		ejxkSearch 的摘要说明。
	/// </summary>
	public class ejxkSearch : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.DropDownList droMl;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.DropDownList droyjxk;
		protected System.Web.UI.WebControls.Label lblmc;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.DataGrid dgData;


		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}

		private void BindDrop()
		{
			this.droMl.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select mldm,mlmc from xk_ml order by mldm").Tables[0].DefaultView;  
			this.droMl.DataTextField="mlmc";
			this.droMl.DataValueField="mldm";
			this.droMl.DataBind();
			// The "全部" item has an empty value, which BuildSQL treats as no filter.
			this.droMl.Items.Insert(0,new ListItem("全部",""));  
		}
		/// <summary>
		/// 绑定表格数据
		/// </summary>	
		private void BindData()
		{            
			// 取得数据
			DataTable dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,this.BuildSQL()).Tables[0]; 
			// The page index comes from the Session["page"] key used by the other list pages. An
			// out-of-range value is corrected by the catch below.
			this.dgData.CurrentPageIndex =int.Parse(ts.IsNull(this.Session["page"],"0").ToString());
			this.lblNum.Text="(共" + dv.Rows.Count.ToString() +"条)";  
			dv.DefaultView.Sort=ts.IsNull(this.Session["yjxksort"],"").ToString();
			this.dgData.DataSource =dv.DefaultView;				  

			try
			{  
				this.dgData.DataBind();
			}
			catch 
			{
				// On a page-index error the grid moves to its last page and binds again.
				this.dgData.CurrentPageIndex =this.dgData.PageCount-1; 
				this.dgData.DataBind();							 
			}
		}
		public string BuildSQL()
		{	
			string SQL;
			// isnull(bz,'') keeps jwzymc from turning null when bz is null, because + with a null
			// operand yields null in SQL Server by default.
			SQL="select jwzydm,jwzymc+' '+isnull(bz,'') jwzymc,xkjsxz from xk_xwzydm where 1=1";
			// Both filters compare code prefixes. With droMl "01" and droyjxk "0105", only jwzydm
			// values starting with "0105" remain. Until droMl changes, droyjxk has no items and
			// SelectedValue is "", so only the first filter can apply.
			if (this.droMl.SelectedValue !="")  SQL=SQL + " and left(jwzydm,2)='" + this.droMl.SelectedValue.Replace("'","''") + "'";
			if (this.droyjxk.SelectedValue !="") SQL= SQL + " and left(jwzydm,4)='" + this.droyjxk.SelectedValue.Replace("'","''") + "'";
			return SQL;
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
			this.droMl.SelectedIndexChanged += new System.EventHandler(this.droMl_SelectedIndexChanged);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.PageIndexChanged +=new DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			this.BindData();	
		}

		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			this.Session["page"]=e.NewPageIndex;			
			BindData();
		}

		/// <summary>
		/// dgData_ItemCreated HandleEvent
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// ItemIndex is -1 for header and footer items, so only data rows get the hover
			// attributes.
			if (e.Item.ItemIndex > -1)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}
		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			// Clicking the same column again toggles between "col" and "col desc"; any other
			// column starts ascending.
			if (ts.IsNull(this.Session["yjxksort"],"").ToString() == e.SortExpression)
				this.Session["yjxksort"]=e.SortExpression + " desc";
			else
				this.Session["yjxksort"]=e.SortExpression;

			BindData();
		}

		private void Button1_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.BindData();   
		}


		private void droMl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// droyjxk gets no blank item, so after this bind its first entry is selected and
			// BuildSQL applies its four-character filter straight away.
			lblmc.Visible =true;
			this.droyjxk.Visible =true;
			this.droyjxk.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select xkdm,xkmc from xk_yjxk where left(xkdm,2)='" + this.droMl.SelectedValue.Replace("'","''") + "'");
			this.droyjxk.DataTextField ="xkmc";
			this.droyjxk.DataValueField="xkdm";
			this.droyjxk.DataBind();   
		}
		/// <summary>
		/// 导出为Excel
		/// </summary>
		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			// Each export writes into a new directory named by a 32-hex-digit Guid ("N" format),
			// so exports from separate requests never share a file.
			string exportDir=Guid.NewGuid().ToString("N");
			System.IO.Directory.CreateDirectory(Server.MapPath("../out/"+exportDir+"/"));
			DbFileMapDataSet d =new DbFileMapDataSet(Server.MapPath("../out/"+exportDir+"/"),"ejxk",DbFileMapDataSet.TableType.dbf);
			DataSet ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,this.BuildSQL());	
			string UrlFile="";
			if (d.Convert(ds)) 
			{
				// The browser receives a script that opens the file under UrlBase. The path
				// repeats exportDir and the table name given to DbFileMapDataSet.
				UrlFile=UrlBase + "/out/" + exportDir + "/EJXK.DBF"; 
				Response.Write("<script language=javascript>window.open('" + UrlFile + "')</script>");							
			}
			else
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");

		}
	}
}
