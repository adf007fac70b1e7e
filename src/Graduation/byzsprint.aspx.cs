/*
 * Searches xj rows that have a byzh, lets the user tick rows, and opens byzsprint1.aspx to print
 * the ticked rows. The first request binds nothing, because BindDrop is empty and BindData is not
 * called. Refresh, the search image, paging and sorting all bind through BuildSQL. Linkbutton1
 * gathers the ticked xh values into a quoted, comma-separated list, stores it in
 * Session["byzsprintsid"], and opens byzsprint1.aspx with the dromb selection as mblx.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using Gmis;
using System.Data.SqlClient;
using GmisData;
using Microsoft.Web.UI.WebControls;

namespace Gmis.Graduation
{
	public class byzsprint : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.DropDownList drpCode1;
		protected System.Web.UI.WebControls.TextBox txtxhValue;
		protected System.Web.UI.WebControls.DropDownList drpCode2;
		protected System.Web.UI.WebControls.TextBox NameSearchBox;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.TextBox CertStartBox;
		protected System.Web.UI.WebControls.TextBox CertEndBox;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.DropDownList dromb;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The grid stays empty until the user searches or refreshes.
			if (!Page.IsPostBack)
			{
				BindDrop();
			}
		}
		private void BindDrop()	
		{
		}
		
		private void BindData()
		{
			DataTable dtData=SqlData.ExecuteDataset(DbConfig.GetSetting() ,CommandType.Text,BuildSQL()).Tables[0];

			lblNum.Text = "(共有"+dtData.Rows.Count.ToString()+"人)";

			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString());
			// BuildSQL already orders by byzh, so the sort string stored in Session reorders the
			// view on top of that.
			dtData.DefaultView.Sort=ts.IsNull(Session["byzssort"],"").ToString();
			dgData.PageSize = int.Parse(sPageSize);
			dgData.DataSource = dtData.DefaultView;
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

		private static string EscapeSql(string value)
		{
			if (value == null) return "";
			return value.Replace("'", "''");
		}

		public string BuildSQL()
		{
			StringBuilder strSQL = new StringBuilder(1024);
			
			// The xm column is built in SQL as an HTML link that opens student_info1.aspx for the
			// row's xh. The name is HTML-encoded by the nested replaces, with & done first so the
			// entities added later are not encoded again. Each doubled '' inside the SQL literal
			// comes out as one quote in the JavaScript.
			strSQL.Append("select a.xh,'<a href=# onclick=javascript:window.open(''"+UrlBase+@"/xjgl/student_info1.aspx?studentid='+a.xh+'&Action=view'','''',''toolbar=yes,scrollbar=yes;status=yes,resizable=yes'') >'+replace(replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;'),'""','&quot;')+'</a>' xm,a.xb,a.nj, ");
			// xsmc and zymc come from correlated subqueries. The zymc key is the first character
			// of xsfl joined to zydm. Style 111 writes bysj as yyyy/mm/dd.
			strSQL.Append(@" xsmc=(select xsmc from py_xs where xsbh=a.yxsh),zymc=(select zymc from v_zy where id=left(a.xsfl,1)+a.zydm),convert(varchar,bysj,111) bysj,byzh ");
			strSQL.Append(@" from xj a    ");
				
			strSQL.Append(@" where isnull(a.byzh,'')<>'' ");

			if (txtxhValue.Text != "")
				strSQL.Append(" and a.xh "+drpCode1.SelectedValue + ((drpCode1.SelectedValue.IndexOf("like") >= 0) ? " '%" : " '")+ EscapeSql(txtxhValue.Text) +((drpCode1.SelectedValue.IndexOf("like") >= 0) ? "%'" : " '"));

			if (NameSearchBox.Text != "")
				strSQL.Append(" and a.xm "+drpCode2.SelectedValue + ((drpCode2.SelectedValue.IndexOf("like") >= 0) ? " '%" : " '")+ EscapeSql(NameSearchBox.Text) +((drpCode2.SelectedValue.IndexOf("like") >= 0) ? "%'" : " '"));
			
			
			// A start number alone matches that byzh exactly. Start and end together give an
			// inclusive string range. An end number without a start is ignored.
			if (CertStartBox.Text.Trim()!="")
				if(CertEndBox.Text.Trim()=="")
				{
					strSQL.Append(" and byzh ='"+EscapeSql(CertStartBox.Text.Trim())+"'");
				}
				else
				{
					strSQL.Append(" and byzh >='"+EscapeSql(CertStartBox.Text.Trim())+"' and byzh<= '"+EscapeSql(CertEndBox.Text)+"'");
				}
				
			strSQL.Append(" order by byzh ");
			
			return strSQL.ToString();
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
			this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["page"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut" , "javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			if (ts.IsNull(Session["byzssort"],"").ToString()==e.SortExpression) 
				Session["byzssort"]=e.SortExpression + " desc";
			else
				Session["byzssort"]=e.SortExpression;
			BindData();
		}

		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// 获取选择的ID
		/// </summary>
		/// <param name="dgData"></param>
		/// <returns></returns>
		public static string GetChkID(DataGrid dgData)
		{
			int i=0;
			string strId = "";
			for (i=0;i<dgData.Items.Count;i++)
			{
				DataGridItem di=dgData.Items[i] ;

				System.Web.UI.WebControls.CheckBox cb = (System.Web.UI.WebControls.CheckBox)di.FindControl("chkSel");
				if (cb.Checked)
					strId = strId + "'" + di.Cells[0].Text.Replace("'", "''") + "',";
			}

			if ( strId != "" )
				strId = strId.Substring(0,strId.Length-1);

			return strId;
		}

		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
			string strid="";
			strid=GetChkID(dgData);

			string[] sid=strid.Split(',');
			if (strid=="")
			
			Response.Write("<SCRIPT>alert('请选择要打印的学生信息!')</SCRIPT>");
			else
			{
				// 创建 Connection
				SqlConnection t_Connection=new SqlConnection(DbConfig.GetSetting());
				t_Connection.Open();
				// 开始读取一个事务
				SqlTransaction myTrans=t_Connection.BeginTransaction();
				// byzsprint1.aspx reads this list once and then removes it. The current time in
				// the URL makes each opened address different.
				Session["byzsprintsid"]=strid;
				Page.RegisterStartupScript("1","<script language=javascript>window.open('byzsprint1.aspx?time="+DateTime.Now.ToString()+"&mblx="+dromb.SelectedValue+"','','height=10;width=10;');</script>");
				t_Connection.Close();
			}
		}

	}
}
