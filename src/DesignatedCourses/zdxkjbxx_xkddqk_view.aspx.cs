/*
 * Lists every row of xk_xkxx_xkddqk whose xkdm equals the "id" query string, ordered by id, in a
 * DataGrid. A label shows the row count, and rows are highlighted on hover.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using GmisData;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;

namespace Gmis.DesignatedCourses
{
	public class zdxkjbxx_xkddqk_view : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.DataGrid dgData;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
				BindData();
		}
		
		private void BindData()
		{
			// The query-string id becomes @xkdm, so this lists one discipline's rows, not a single
			// record.
			DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, BuildSQL(), new SqlParameter("@xkdm", Request.QueryString["id"].ToString())).Tables[0].DefaultView;  
			// The count is the total number of rows returned, for example "(共:3条记录)" for three
			// rows.
			lblNum.Text = "(共:" + dv.Table.Rows.Count.ToString() + "条记录)";
			this.dgData.DataSource=dv;
			// If the first DataBind throws, it is retried once. A second failure propagates out of
			// BindData.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.DataBind();
			}
		}

		public string BuildSQL()
		{
            // Converting with style 120 into varchar(10) keeps only the yyyy-mm-dd part of csny.
            String SQL = "select id,xm,convert(varchar(10),csny,120) as csny,xlxw,xkdm,zc,";
            // "where 1=1" lets each later condition be appended with a leading " and".
            SQL += "yjfx,lxdh,email,ys,bd,sd,xkfzr,fxfzr,xkzjz,bz from xk_xkxx_xkddqk where 1=1";
            SQL += " and xkdm=@xkdm";
            SQL+=" order by id";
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
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header and footer items have ItemIndex -1. This check attaches the hover colours
			// only to data rows.
			if (e.Item.ItemIndex>=0)  
			{   
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");   
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");    
			}  
		}
	}

}
