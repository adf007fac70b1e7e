/*
 * Lists the students of one year (drpnf), batch (dropc) and degree type (droXWLX) who have passed
 * the xj_dblwxxb check and have no degree number yet, and writes sequential degree numbers with
 * the date from txtBYSJ into xj. BindDept fills the filters on first load. The image button runs
 * BindGrid, which binds the grid and puts the next free number into txtxwzh. dgData_UpdateCommand
 * numbers one row and Button2_Click numbers every row in grid order. Both read the serial back out
 * of txtxwzh and advance it after each write, so a query must run before any assignment.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;
using GmisData;
using Nsoft.Common;



namespace Gmis.Degree
{
	public class byzInfoList : Nsoft.Common.PageBase
	{
		#region 自动变量
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DropDownList drpnf;
		protected System.Web.UI.WebControls.DropDownList droXWLX;
		protected System.Web.UI.WebControls.TextBox txtBYSJ;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image1;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DropDownList dropc;
		/// <summary>
		/// Holds the next number to hand out. Its posted value survives postbacks, and both
		/// assignment handlers parse its trailing digits and write back the incremented number.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtxwzh; 
		#endregion
	
		private void Page_Load(object sender, EventArgs e)
		{
			// Filters and the default date are set only on the first request, so a postback keeps
			// what the user selected.
			if (!(Page.IsPostBack))
			{
				BindDept(); 
				txtBYSJ.Text = DateTime.Now.ToString("yyyy-MM-dd");
			}


		}
		/// <summary>
		/// The year list must be bound before the batch query, because that query uses
		/// drpnf.SelectedValue, which is the first year after DataBind. If there are no years, the
		/// value is empty and dropc gets no items.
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
			
			// Degree types show xwlx as text and carry xwlxm as the value. Every later query
			// filters on that value.
			DataSet ds = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select xwlxm,xwlx from dm_xwlx ");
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
			sb.Append(" a.yxsh,zymc=(select zymc from v_zy where id=left(a.xsfl,1)+a.zydm) ");
			sb.Append(" from xj a    ");
			// The correlated subquery keeps only students whose xj_dblwxxb row has xwtltg equal to
			// '1'. A null xwtltg counts as '0'.
			sb.Append(" where a.xh=(select xh from xj_dblwxxb where xh=a.xh and isnull(xwtltg,'0')='1') ");
			// A null xwzh and an empty xwzh both mean the student has not been numbered.
			sb.Append("   and isnull(a.xwzh,'')='' ");
            sb.Append(" and xslb in (select xslbm from dm_xslb where xwlx=@xwlx) ");
            sb.Append(" and xh in (select xh from xw_fwhxx where pc=@pc and synd=@synd )");

            // When syspara's xxdm matches this one code, rows are grouped by department and major
            // before student id. Otherwise they are sorted by id alone. Button2_Click hands out
            // numbers in this same row order.
            if (PageCtrl.ExecuteScalar(" select xxdm from syspara ") == "10058")
                sb.Append("  order by a.yxsh,a.zydm,a.xh ");
            else
                sb.Append("  order by a.xh ");

			DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,sb.ToString(),
				new SqlParameter("@xwlx",droXWLX.SelectedValue),
				new SqlParameter("@pc",dropc.SelectedValue),
				new SqlParameter("@synd",drpnf.SelectedValue)).Tables[0];
			// Names are replaced with link markup inside the DataTable before it is bound to the
			// grid.
			foreach (DataRow row in dt.Rows)
				row["xm"] = StudentLink(row["xh"], row["xm"]);
			lblNum.Text= "(共:"+dt.Rows.Count.ToString()+"人)";  
			dgData.DataSource = dt.DefaultView;
			dgData.DataBind();
			// Once the grid is bound, the next free number is proposed in txtxwzh, giving the
			// assignment handlers their starting value.
			if (SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select 16").ToString()=="16" ) 
				GetMaxxwzh16();

			#endregion
	    } 

		/// <summary>
		/// The id is URL-encoded, and apostrophes are escaped as well so the id cannot close the
		/// single-quoted JavaScript string. The whole script is attribute-encoded because it sits
		/// inside a double-quoted onclick, and the name is HTML-encoded.
		/// </summary>
		private static string StudentLink(object xh, object xm)
		{
			string url = PageBase.UrlBase + "/Student/student_info1.aspx?studentid=" + HttpUtility.UrlEncode(Convert.ToString(xh)).Replace("'", "%27") + "&Action=view";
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
			this.Button2.Click += new System.EventHandler(this.Button2_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.Image1.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image1_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}	
		#endregion


		/// <summary>
		/// Builds a 12-character number: the type's xwzhqz prefix with YYYY replaced by the year
		/// and any remaining YY replaced by its last two digits, followed by a zero-padded serial.
		/// Example: prefix "ABYY", year 2023 → "AB23", so lenth is 8. If the largest existing
		/// suffix is 41, the result is "AB2300000042".
		/// </summary>
		private void GetMaxxwzh12()
		{


			string xwzh=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xwzhqz from dm_xwlx where xwlxm=@xwlx",new SqlParameter("@xwlx",droXWLX.SelectedValue)),"").ToString();
			xwzh=xwzh.ToUpper().Replace("YYYY",drpnf.SelectedValue);
			xwzh=xwzh.ToUpper().Replace("YY",DateTime.Parse(drpnf.SelectedValue+"-1-1").ToString("yy")); 

			int lenth=12-xwzh.Length;
			// Takes the numeric maximum of the last lenth characters of existing numbers that
			// share the prefix and degree type. With no matches, isnull yields 0, so the serial
			// starts at 1.
			string sql="select isnull(max(right(xwzh,"+lenth.ToString()+")),0) from xj where xwzh like @prefix+'%' and xslb in(select xslbm from dm_xslb where xwlx=@xwlx)";
			int c=int.Parse(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,sql,
				new SqlParameter("@prefix",xwzh),
				new SqlParameter("@xwlx",droXWLX.SelectedValue)).ToString());
			c=c+1;
			string tmp="00000000"+c.ToString();
			xwzh=xwzh+tmp.Substring(tmp.Length-lenth,lenth);
			txtxwzh.Text=xwzh;
		}



		/// <summary>
		/// Same scheme for 14 characters with only YYYY replaced. Example: "AB2023" leaves 8
		/// digits, so a maximum of 7 yields "AB202300000008".
		/// </summary>
		private void GetMaxxwzh14()
		{


			string xwzh=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xwzhqz from dm_xwlx where xwlxm=@xwlx",new SqlParameter("@xwlx",droXWLX.SelectedValue)),"").ToString();
			xwzh=xwzh.ToUpper().Replace("YYYY",drpnf.SelectedValue);
			int lenth=14-xwzh.Length;
			string sql="select isnull(max(right(xwzh,"+lenth.ToString()+")),0) from xj where xwzh like @prefix+'%' and xslb in(select xslbm from dm_xslb where xwlx=@xwlx)";
			int c=int.Parse(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,sql,
				new SqlParameter("@prefix",xwzh),
				new SqlParameter("@xwlx",droXWLX.SelectedValue)).ToString());
			c=c+1;
			string tmp="0000000000"+c.ToString();
			xwzh=xwzh+tmp.Substring(tmp.Length-lenth,lenth);
			txtxwzh.Text=xwzh;
		}

  
		/// <summary>
		/// A message is shown instead of a number when both the year and the batch are empty.
		/// </summary>
		private void GetMaxxwzh16()
		{


            if (drpnf.SelectedValue == "" && dropc.SelectedValue == "") PageCtrl.ShowMessage(Page, "选定年度批次没有数据，不能进行学位证号编排！");
            else
            {
                string xwzh = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select xwzhqz from dm_xwlx where xwlxm=@xwlx", new SqlParameter("@xwlx", droXWLX.SelectedValue)), "").ToString();
                xwzh = xwzh.ToUpper().Replace("YYYY", drpnf.SelectedValue);
                // Example: prefix "ABYYYY" with year 2023 gives "AB2023", leaving 10 serial
                // digits. A largest existing suffix of 99 produces "AB20230000000100".
                int lenth = 16 - xwzh.Length;
                string sql = "select isnull(max(right(xwzh," + lenth.ToString() + ")),0)  from xj where xwzh like @prefix+'%' and xslb in(select xslbm from dm_xslb where xwlx=@xwlx)";
                int c = int.Parse(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, sql,
                    new SqlParameter("@prefix", xwzh),
                    new SqlParameter("@xwlx", droXWLX.SelectedValue)).ToString());
                c = c + 1;
                string tmp = c.ToString().PadLeft(lenth, '0');
                xwzh = xwzh + tmp.Substring(tmp.Length - lenth,lenth);
                txtxwzh.Text = xwzh;
            }
		}


		private void Image1_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindGrid();
		}

	
		#region dgSelet_ItemCreated 
		/// <summary>
		/// Header and footer items have ItemIndex -1, so only data rows get the hover colours.
		/// </summary>
		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex>=0)
			{ 
		 
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C6D7E7';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#F0F0E8';"); 

			}
		}
		#endregion


		#region dgData_UpdateCommand 
		/// <summary>
		/// Numbers the clicked row with the value in txtxwzh. The prefix is rebuilt from the
		/// current filters, and the serial is taken from txtxwzh's characters after the prefix, so
		/// txtxwzh must still start with that prefix.
		/// </summary>
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			  
				string xwzh=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xwzhqz from dm_xwlx where xwlxm=@xwlx",new SqlParameter("@xwlx",droXWLX.SelectedValue)),"").ToString();
				int lenth=0;
  
				string mlenth="";
				int n=0;
				if (SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select 12").ToString()=="16" )
				{
					xwzh=xwzh.ToUpper().Replace("YY",DateTime.Parse(drpnf.SelectedValue+"-1-1").ToString("yy")); 

					lenth=12-xwzh.Length;
					n=int.Parse(txtxwzh.Text.Substring(xwzh.Length,lenth));
					mlenth="00000000"+n.ToString();
				}
				else
				{
					xwzh=xwzh.ToUpper().Replace("YYYY",drpnf.SelectedValue);
					lenth=16-xwzh.Length;
					n=int.Parse(txtxwzh.Text.Substring(xwzh.Length,lenth));
					mlenth="0000000000"+n.ToString();
				}
 
				// The grid's data key for the row is used as the student id xh.
				string xh=dgData.DataKeys[e.Item.ItemIndex].ToString();  
				try
				{
						// If the number already exists, the method returns before updating, and
						// txtxwzh keeps the same proposed number.
						if (SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select count(xwzh) from xj where xwzh=@xwzh",new SqlParameter("@xwzh",txtxwzh.Text.Trim())).ToString()!="0")
						{
							PageCtrl.ShowMessage(this,"学位证号分配重复，请核对后重新分配");
							return;
						}

						string  sql= "update xj set sxwrq=@sxwrq,xwzh=@xwzh where xh=@xh";
						SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql,
							new SqlParameter("@sxwrq",txtBYSJ.Text),
							new SqlParameter("@xwzh",txtxwzh.Text),
							new SqlParameter("@xh",xh));


					// Shows the assigned number in the row's own textbox.
					TextBox txtxwzh_dg=(TextBox)e.Item.FindControl("txtxwzh");
					txtxwzh_dg.Text=txtxwzh.Text;

					// Advances the serial and re-pads it to lenth digits. Example: lenth 10, n 100
					// → "0000000101".
					n=n+1;
					mlenth="000000000000"+n.ToString();
					txtxwzh.Text=xwzh+mlenth.Substring(mlenth.Length-lenth,lenth);

				// Hides the row's LinkButton1 so the row cannot be numbered a second time in this
				// response.
				LinkButton ss=(LinkButton)e.Item.FindControl("LinkButton1");
				ss.Visible=false; 
				}
				catch
				{
					// On any failure an alert script is written to the response, and txtxwzh is
					// not advanced.
					Response.Write("<script language=javascript>alert('分配出错，请与管理员联系!');</script>");  
				}


		

			 
		}
		#endregion


		#region 自动分配学位证号 
		/// <summary>
		/// Numbers every listed row in grid order. The first row gets txtxwzh, and each successful
		/// write advances it by one.
		/// </summary>
		private void Button2_Click(object sender, System.EventArgs e)
		{  
			
			// An empty txtxwzh means no query has produced a starting number yet.
			if (txtxwzh.Text.Trim()=="")
			{ 
				PageCtrl.ShowMessage(Page,"请先查询，再自动编排！");
				return;
			}


			string xwzh=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xwzhqz from dm_xwlx where xwlxm=@xwlx",new SqlParameter("@xwlx",droXWLX.SelectedValue)),"").ToString();
			int lenth=0;
			string mlenth="";
			int n=0;
			if (xwzh!="")
			{
				if (SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select 12").ToString()=="16" )
				{
					xwzh=xwzh.ToUpper().Replace("YY",DateTime.Parse(drpnf.SelectedValue+"-1-1").ToString("yy")); 
					lenth=12-xwzh.Length;
					n=int.Parse(txtxwzh.Text.Substring(xwzh.Length,lenth));
					mlenth="00000000"+n.ToString();
				}
				else
				{
					xwzh=xwzh.ToUpper().Replace("YYYY",drpnf.SelectedValue);
					lenth=14-xwzh.Length;
					n=int.Parse(txtxwzh.Text.Substring(xwzh.Length,lenth));
					mlenth="0000000000"+n.ToString();
				}

				xwzh=xwzh.ToUpper().Replace("YYYY",drpnf.SelectedValue);
				lenth=16-xwzh.Length;
				n=int.Parse(txtxwzh.Text.Substring(xwzh.Length,lenth));
				mlenth="00000"+n.ToString(); 


				foreach(DataGridItem ss in dgData.Items)
				{
					string xh=dgData.DataKeys[ss.ItemIndex].ToString(); 
					try
					{
							// Rows that already hold a number keep it.
							if (ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xwzh from xj where xh=@xh",new SqlParameter("@xh",xh)),"").ToString().Trim()!="")
								continue;
							// Finding a duplicate stops the whole loop. Rows updated before it
							// keep their new numbers.
							if (SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select count(xwzh) from xj where xwzh=@xwzh",new SqlParameter("@xwzh",txtxwzh.Text.Trim())).ToString()!="0")
							{
								PageCtrl.ShowMessage(this,"学位证号分配重复，请核对后重新分配");
								return;
							}
							string sql= "update xj set sxwrq=@sxwrq,xwzh=@xwzh where xh=@xh";
							SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql,
								new SqlParameter("@sxwrq",txtBYSJ.Text),
								new SqlParameter("@xwzh",txtxwzh.Text),
								new SqlParameter("@xh",xh));
						TextBox txtxwzh_dg=(TextBox)ss.FindControl("txtxwzh");
						txtxwzh_dg.Text=txtxwzh.Text;

						// The serial advances only after a successful update, so when a row fails,
						// the next row tries the same number.
						n=n+1;
						mlenth="000000000000"+n.ToString();
						txtxwzh.Text=xwzh+mlenth.Substring(mlenth.Length-lenth,lenth);

						LinkButton bb=(LinkButton)ss.FindControl("LinkButton1");
						bb.Visible=false; 
					}
					catch
					{
						// An error in one row writes an alert and the loop goes on to the next
						// row.
						Response.Write("<script language=javascript>alert('分配出错，请与管理员联系!');</script>");  
					}


				}
			}
			 
	}
		#endregion

		/// <summary>
		/// Reloads the batch list for the new year. Clearing it first matters because DataBind runs
		/// only when batches exist, so a year without batches leaves dropc empty rather than
		/// showing the old year's batches.
		/// </summary>
		private void drpnf_SelectedIndexChanged(object sender, System.EventArgs e)
		{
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
