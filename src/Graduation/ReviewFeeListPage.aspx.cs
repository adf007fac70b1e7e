/*
 * Lists each unit that has db_xswsjlb rows whose wslwbh was registered between the start and end
 * dates, with a computed amount and fee per unit, and lets the user print or export the list.
 * BindData runs BuildSQL's query with the two date boxes as parameters, fills the grid and
 * renumbers the visible rows. The print link collects the checked unit codes from grid cell 8 into
 * Session["bydbmsjshprint"] and opens PrintSettlementPage with the dates. The export link binds
 * again before writing the CSV.
 */
using System;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using System.Data;
using System.Data.SqlClient;
using GmisData;
using Nsoft.Common;
using NsoftReport;


namespace Gmis.Graduation
{
	public class ReviewFeeListPage : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.Label ScoreTitleLabel;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.DropDownList UnitDropDown;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.TextBox StartDateTextBox;
		protected System.Web.UI.WebControls.TextBox EndDateTextBox;
		protected System.Web.UI.WebControls.DataGrid dgData;
			
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// On first load the date boxes hold their initial text, and that text is sent as @ksrq
			// and @jzrq.
			if (!Page.IsPostBack) this.BindData();
		}
	
		private void BindData()
		{
			DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,this.BuildSQL(),new SqlParameter[] {
				new SqlParameter("@ksrq",this.StartDateTextBox.Text),
				new SqlParameter("@jzrq",this.EndDateTextBox.Text)
			}).Tables[0].DefaultView;
			// The count shows every row returned, not just the rows on the current page.
			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"人)";
			
			// If the saved page index is past the last page, the catch below binds again at the
			// last page.
			dgData.CurrentPageIndex =int.Parse(ts.IsNull(Session["page"],"0").ToString()) ;
			dgData.PageSize =int.Parse(sPageSize);
			dgData.DataSource =dv;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}

		    // Cell 1 is overwritten with 1 to n for the rows on the current page, so numbering
		    // restarts on each page. For example, with a page size of 20, page 2 also shows 1 to
		    // 20.
		    int num = 0;
            for (int i = 0; i < this.dgData.Items.Count; i++)
            {
                num = i;
                num++;
                dgData.Items[i].Cells[1].Text = num.ToString();
            }
		}







		public string BuildSQL()
		{
			string Msql;
			// hkje is the count of matching students whose xsfl ends in '0' times psfbz+glfbz,
			// plus the count of those whose xsfl ends in '1' times bspsfbz+bsglfbz. hf is 5 when
			// hkje is at most 200, and otherwise round(hkje*0.01,1)+3. For example, 3×100 + 1×150
			// = 450 gives hf = 7.5. A missing rate row makes hkje NULL, and then hf is NULL as
			// well.
			Msql="select a.wsdwdm,b.dwmc,"
				+"(select count(xh) from db_xswsjlb where xh in(select xh from xj where right(xsfl,1)='0' and wsdwdm=a.wsdwdm   and wslwbh in(select wslwbh from xw_xwlwmsdjb where wslwdjrq between @ksrq and @jzrq) )"
		        +")*(select (psfbz+glfbz) from xk_wsdwjbxx where dwdm=a.wsdwdm and dwbz='2' )+"
                +"(select count(xh) from db_xswsjlb where xh in(select xh from xj where right(xsfl,1)='1' and wsdwdm=a.wsdwdm   and wslwbh in(select wslwbh from xw_xwlwmsdjb where wslwdjrq between @ksrq and @jzrq) )"
			  +")*(select (bspsfbz+bsglfbz) from xk_wsdwjbxx where dwdm=a.wsdwdm and dwbz='2' )  hkje,"
			  +"b.yzbm,b.skrxm,b.skrdz,"
			  +"case when "
              +"(select count(xh) from db_xswsjlb where xh in(select xh from xj where right(xsfl,1)='0' and wsdwdm=a.wsdwdm   and wslwbh in(select wslwbh from xw_xwlwmsdjb where wslwdjrq between @ksrq and @jzrq) )"
              +")*(select (psfbz+glfbz) from xk_wsdwjbxx where dwdm=a.wsdwdm and dwbz='2' )+"
              +"(select count(xh) from db_xswsjlb where xh in(select xh from xj where right(xsfl,1)='1' and wsdwdm=a.wsdwdm  and wslwbh in(select wslwbh from xw_xwlwmsdjb where wslwdjrq between @ksrq and @jzrq) )"
              +")*(select (bspsfbz+bsglfbz) from xk_wsdwjbxx where dwdm=a.wsdwdm and dwbz='2' )<=200 then 2+3 else "
              +"round(("
			+"(select count(xh) from db_xswsjlb where xh in(select xh from xj where right(xsfl,1)='0' and wsdwdm=a.wsdwdm   and wslwbh in(select wslwbh from xw_xwlwmsdjb where wslwdjrq between @ksrq and @jzrq) )"
              +")*(select (psfbz+glfbz) from xk_wsdwjbxx where dwdm=a.wsdwdm and dwbz='2' )+"
			+"(select count(xh) from db_xswsjlb where xh in(select xh from xj where right(xsfl,1)='1' and wsdwdm=a.wsdwdm  and wslwbh in(select wslwbh from xw_xwlwmsdjb where wslwdjrq between @ksrq and @jzrq) )"
      		+")*(select (bspsfbz+bsglfbz) from xk_wsdwjbxx where dwdm=a.wsdwdm and dwbz='2' ))*0.01,"
			+"1)+3 end hf "
			+"from db_xswsjlb a,xk_wsdwjbxx b where a.wsdwdm=b.dwdm and b.dwbz='2' "
			+"  and a.wslwbh in(select wslwbh from xw_xwlwmsdjb where wslwdjrq between @ksrq and @jzrq) ";
		    // Grouping by the unit columns gives one row per unit, ordered by unit code.
		    Msql+="group by a.wsdwdm,b.dwmc,b.yzbm,b.skrxm,b.skrdz"
			    +"  order by a.wsdwdm";

			return Msql;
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
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.Linkbutton1.Click+=new EventHandler(Linkbutton1_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			this.BindData();

		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex < 0)
			{		
				return;
			}
			e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
			e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.BindData();

		}
		private void Linkbutton1_Click(object sender, EventArgs e)
		{
			string returnValue="";
			returnValue=this.GetChkID();
			// GetChkID returns an empty string when no row is checked, and then only an alert is
			// written.
			if (returnValue=="")
				Response.Write("<SCRIPT>alert('请选择要打印的单位信息!')</SCRIPT>");
			else
			{
				//保存
				Session["bydbmsjshprint"]=returnValue;
				// The dates are URL-encoded first, then escaped for the quoted script string, so
				// they fit both inside the query string and inside window.open's argument.
				string time1=HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(StartDateTextBox.Text));
				string time2=HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(EndDateTextBox.Text));
				this.Page.RegisterStartupScript("1","<script language=javascript>window.open('PrintSettlementPage.aspx?time1="+time1+"&time2="+time2+"','','height=10;width=10;');</script>");
			}
		}
		/// <summary>
		/// Joins the cell 8 text of every checked row with commas. For example, two checked rows
		/// give "A,B". Each grid item must contain a chkSel checkbox, or the cast result is null
		/// and reading Checked throws.
		/// </summary>
		private string GetChkID()
		{
			int i=0;
			string s="";
			for (i=0;i<dgData.Items.Count;i++)
			{
				DataGridItem d=dgData.Items[i];
				CheckBox cb=(CheckBox)d.FindControl("chkSel");
				if (cb.Checked)
				{
					s=s+d.Cells[8].Text+",";//单位代码
				}
			}
			// The trailing comma is removed only when at least one row was checked.
			if (s!="")
				s=s.Substring(0,s.Length-1);
			return s;
		}
		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			// Binds again first, so the export reflects the current date boxes rather than the
			// last bound result.
			this.BindData();
			Response.Write(PageCtrl.ExportDvToCsvFile(this,this.dgData,1,this.dgData.Columns.Count-2,"外审单位汇费清单"));//去掉打印列
		}
	}
}
