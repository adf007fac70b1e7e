/*
 * Lists students of one year, batch and degree type who already have a degree number, whose sxwrq
 * equals the date in txtBYSJ and whose number is at or above a chosen start, ordered by number.
 * Button1 then rewrites the numbers of the listed rows consecutively from the value in txtxwzh.
 * BindGrid builds that start value from the type's prefix plus txtzh, so the grid must be bound
 * before renumbering.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;

using GmisData;
using LogicLayer;
using Nsoft.Common;



namespace Gmis.Degree
{
	public class byzInfoListcp : Nsoft.Common.PageBase
	{
		#region 自动变量
		protected System.Web.UI.WebControls.DropDownList droXWLX;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.DropDownList drpnf;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.TextBox txtxwzh;
		protected System.Web.UI.WebControls.TextBox txtBYSJ;
		protected System.Web.UI.WebControls.DropDownList dropc;
		protected System.Web.UI.WebControls.TextBox txtzh;
		protected System.Web.UI.WebControls.HyperLink lnkExit; 
		#endregion
	
		/// <summary>
		/// On first load the grid is bound with the default filter values.
		/// </summary>
		private void Page_Load(object sender, EventArgs e)
		{
			if (!(Page.IsPostBack))
			{
				BindDept();
				BindGrid();
			}


		}
		/// <summary>
		/// The year list is bound first, because the batch query reads drpnf.SelectedValue.
		/// </summary>
		private void BindDept()
		{

			drpnf.DataSource  = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select distinct synd from xw_fwhxx where synd<>'' order by synd");
			drpnf.DataValueField="synd";
			drpnf.DataTextField="synd";
			drpnf.DataBind();
			DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select distinct pc  from xw_fwhxx where synd=@synd",
				new SqlParameter("@synd",drpnf.SelectedValue)).Tables[0];
			if (dt.Rows.Count>0)
			{
				dropc.DataSource =dt.DefaultView;
				dropc.DataTextField="pc";
				dropc.DataValueField="pc";
				dropc.DataBind();
			}
			DataSet ds = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select xwlxm,xwlx from dm_xwlx  "); 
			DataView dv = ds.Tables[0].DefaultView;
			droXWLX.DataSource = dv;
			droXWLX.DataTextField = "xwlx";
			droXWLX.DataValueField = "xwlxm";
			droXWLX.DataBind();

			
		}

		
	 
		#region 绑定DataGrid
		private void BindGrid()
		{

		    
			#region SQL

		
			StringBuilder sb = new StringBuilder();
			sb.Append("select a.xh,xm,a.xb,a.nj, ");
			// bysj and xwzh are selected in addition to the columns of the unnumbered list, so
			// existing numbers can be shown.
			sb.Append(" a.yxsh,zymc=(select zymc from v_zy where id=left(a.xsfl,1)+a.zydm),bysj,xwzh ");
			sb.Append(" from xj a    ");
			sb.Append(" where  isnull(a.xwzh,'')<>'' ");
            sb.Append(" and xslb in (select xslbm from dm_xslb where xwlx=@xwlx) ");
            sb.Append(" and xh in (select xh from xw_fwhxx where pc=@pc and synd=@synd )");
			// The grant date must match txtBYSJ's text exactly.
			sb.Append(" and a.sxwrq=@sxwrq");

			string xwzh=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xwzhqz from dm_xwlx where xwlxm=@xwlx",new SqlParameter("@xwlx",droXWLX.SelectedValue)),"").ToString();
			xwzh=xwzh.ToUpper().Replace("YYYY",drpnf.SelectedValue);
			int lenth=16-xwzh.Length;

			// Example: prefix "ABYYYY", year 2023, txtzh "0000000100" → "AB20230000000100". This
			// value is both the lower bound of the query and the first number Button1 assigns.
			string maxxwzh=xwzh+txtzh.Text;
			txtxwzh.Text=maxxwzh;  

				// The comparison is between strings, so txtzh should be padded to the same width
				// as the stored suffixes.
				sb.Append(" and xwzh>=@maxxwzh and xwzh like @prefix+'%' ");
			sb.Append("  order by a.xwzh ");

			DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,sb.ToString(),
				new SqlParameter("@xwlx",droXWLX.SelectedValue),
				new SqlParameter("@pc",dropc.SelectedValue),
				new SqlParameter("@synd",drpnf.SelectedValue),
				new SqlParameter("@sxwrq",txtBYSJ.Text),
				new SqlParameter("@maxxwzh",maxxwzh),
				new SqlParameter("@prefix",xwzh)).Tables[0];
			foreach (DataRow row in dt.Rows)
				row["xm"] = StudentLink(row["xh"], row["xm"]);
			lblNum.Text= "(共:"+dt.Rows.Count.ToString()+"人)";  
			dgData.DataSource = dt.DefaultView;
			dgData.DataBind();

			#endregion
	    } 

		/// <summary>
		/// Same link building as the unnumbered list. The id and name are encoded for URL,
		/// JavaScript and HTML contexts.
		/// </summary>
		private static string StudentLink(object xh, object xm)
		{
			string url = PageBase.UrlBase + "/xjgl/student_info1.aspx?studentid=" + HttpUtility.UrlEncode(Convert.ToString(xh)).Replace("'", "%27") + "&Action=view";
			string script = "javascript:window.open('" + url + "','','toolbar=yes,scrollbar=yes;status=yes,resizable=yes')";
			return "<a href=# onclick=\"" + HttpUtility.HtmlAttributeEncode(script) + "\" >" + HttpUtility.HtmlEncode(Convert.ToString(xm)) + "</a>";
		}
		#endregion


		#region Web 窗体设计器生成的代码
		override protected void  OnInit(EventArgs e)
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
			this.drpnf.SelectedIndexChanged += new System.EventHandler(this.drpnf_SelectedIndexChanged);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}	
		#endregion


		#region 自动分配学位证号 
		/// <summary>
		/// Renumbers the rows in their displayed order, which is ascending by old number. Only xwzh
		/// is updated, and sxwrq stays as it is.
		/// </summary>
		private void Button1_Click(object sender, System.EventArgs e)
		{ 

					 String xwzh=ts.IsNull( SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xwzhqz from dm_xwlx where xwlxm=@xwlx",new SqlParameter("@xwlx",droXWLX.SelectedValue)),"").ToString();
		 
 
					xwzh=xwzh.ToUpper().Replace("YYYY",drpnf.SelectedValue);
					int lenth=16-xwzh.Length;
					
				
 
					foreach(DataGridItem ss in dgData.Items)
					{ 
					 	// The grid's data key for the row is taken as xh.
					 	string xh=dgData.DataKeys[ss.ItemIndex].ToString(); 
					try
					{
 

								 

						  		string sql="update xj set xwzh=@xwzh where xh=@xh";
								SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql,
									new SqlParameter("@xwzh",txtxwzh.Text),
									new SqlParameter("@xh",xh));
								TextBox txtxwzh_dg=(TextBox)ss.FindControl("txtxwzh");
								txtxwzh_dg.Text=txtxwzh.Text;

								// Reads the serial after the prefix. Example: prefix length 6,
								// lenth 10, "AB20230000000100" → 100 → next "AB20230000000101". A
								// txtxwzh shorter than 16 characters makes Substring throw, which
								// lands in the catch.
								int n=int.Parse(txtxwzh.Text.Substring(xwzh.Length,lenth));
								n=n+1;
								String mlenth="000000000000"+n.ToString();
								txtxwzh.Text=xwzh+mlenth.Substring(mlenth.Length-lenth,lenth);
 
					 
						}
					    catch( Exception ex)
						{
						     
							// The message includes the exception text. The loop continues and
							// txtxwzh is left unadvanced.
							PageCtrl.ShowMessage(this,"分配出错，请与管理员联系"+ex.Message );
						}

					}
		 
	}
		#endregion

		private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{

		}

		private void LinkButton1_Click(object sender, System.EventArgs e)
		{
		}



		/// <summary>
		/// Rebinding also resets txtxwzh to prefix plus txtzh.
		/// </summary>
		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindGrid();
		}

		private void drpnf_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The list is cleared because DataBind runs only when the new year has batches.
			dropc.Items.Clear();
			DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select distinct pc  from xw_fwhxx where synd=@synd",
				new SqlParameter("@synd",drpnf.SelectedValue)).Tables[0];
			if (dt.Rows.Count>0)
			{
				dropc.DataSource =dt.DefaultView;
				dropc.DataTextField="pc";
				dropc.DataValueField="pc";
				dropc.DataBind();
			}
		}
 

	}
}
