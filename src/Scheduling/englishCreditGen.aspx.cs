/*
 * Lists the xj students whose xh appears in py_xsyymxmd and lets the user generate credits for one
 * nj or delete a student's records. BindData turns the filter controls into parameterized SQL
 * through BindSQL, then applies the sort and page index kept in the session keys "englistList" and
 * "page". Every handler that changes the list writes its state to the session or the database
 * first and then calls BindData. The generate button runs the stored procedure p_xwyymxxfsc_proc
 * for the selected nj.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;
using LogicLayer;

namespace Gmis.Scheduling
{
	public class englishCreditGen : PageBase
	{
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.DropDownList drpnj;
		protected System.Web.UI.WebControls.TextBox txtxh;
		protected System.Web.UI.WebControls.Button button1;
		protected System.Web.UI.WebControls.RadioButton rdoxls;
		protected System.Web.UI.WebControls.RadioButton rdofxls;
		protected SearchYx SearchYx1;
	
		/// <summary>
		/// Binds only on the first request; on postbacks the controls keep their view state, and
		/// each event handler rebinds itself.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			 if(!Page.IsPostBack)
			 {
				 this.BindDrop();
			     BindData();
			 }
		}


		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			// "InitializeComponent" 添加任何初始化
			// 请勿使用代码编辑器修改它。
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
			this.drpnj.SelectedIndexChanged += new System.EventHandler(this.drpnj_SelectedIndexChanged);
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.button1.Click += new System.EventHandler(this.button1_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
		     BindData();
		}
		/// <summary>
		/// The blank-valued item is inserted after DataBind because DataBind replaces the list's
		/// items. Its empty value makes BindSQL skip the nj filter.
		/// </summary>
		private void BindDrop()
		{
		    
			//年级
			drpnj.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"SELECT DISTINCT NJ  FROM XJ order by nj desc");
			drpnj.DataTextField = "nj";
			drpnj.DataValueField = "nj";
			drpnj.DataBind();
			drpnj.Items.Insert(0,new ListItem ("--请选择--",""));

		   this.SearchYx1.BindDrop(true);

		}
        /// <summary>
        /// lblNum shows the full row count before paging, not the count on the current page.
        /// </summary>
        private void BindData()
        {
            List<SqlParameter> prams=new List<SqlParameter>();
            string strSQL=BindSQL(prams);
            DataView myDView= SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSQL,prams.ToArray()).Tables[0].DefaultView;
            this.lblNum.Text="记录数共有：("+myDView.Count+")条";
            myDView.Sort=DataQueryClass.IsNull(this.Session["englistList"],"").ToString();
            this.dgData.CurrentPageIndex=int.Parse(DataQueryClass.IsNull(this.Session["page"],"0").ToString());
            dgData.DataSource=myDView;

			// If the stored page index is past the end of a smaller result, DataBind throws. The
			// retry then shows page 0.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=0;
				dgData.DataBind();
			}

			// Hides the fifth grid column and the generate button only when xxdm() returns "10351"
			// and Gmis_LoginUserYx is set.
			if(PageBase.xxdm().ToString()=="10351"&& ts.IsNull(this.Session["Gmis_LoginUserYx"],"").ToString()!="")   
			{
				this.dgData.Columns[4].Visible=false;
				this.button1.Visible=false;
			}
        }



		/// <summary>
		/// Appends one SQL condition and its parameter for each filter that has a value, so the SQL
		/// text and the caller's parameter list stay in step. An empty filter adds nothing.
		/// </summary>
		private string BindSQL(List<SqlParameter> prams)
		{
		    // The v_zy id is the first character of xsfl followed by zydm: an xsfl starting with
		    // "1" and a zydm of "0401" give "10401".
		    string strSQL="select a.xh,a.xm,yxmc=(select xsmc from py_xs where xsbh=a.yxsh),zymc=(select zymc from v_zy where id=(left(a.xsfl,1)+a.zydm)) from xj a where 1=1";
		    strSQL+="and a.xh  in (select xh from py_xsyymxmd)";
			if(this.drpnj.SelectedValue!="")
			{
				strSQL=strSQL+" and a.nj=@nj";
				prams.Add(new SqlParameter("@nj",this.drpnj.SelectedValue));
			}
		    if(this.SearchYx1.yxValue !="")
			{
			   strSQL=strSQL+" and a.yxsh=@yxsh";
			   prams.Add(new SqlParameter("@yxsh",this.SearchYx1.yxValue));
			}
		    if(txtxh.Text.Trim()!="")
			{
			   strSQL=strSQL+ " and a.xh=@xh";
			   prams.Add(new SqlParameter("@xh",txtxh.Text));
			}

			// When neither radio button is checked, the first character of xsfl is not filtered.
			if(this.rdoxls.Checked)
				strSQL+=" and left(a.xsfl,1)='1' ";
			if(this.rdofxls.Checked)
				strSQL+=" and left(a.xsfl,1)!='1' ";
		     
		    return strSQL;
		
		}
		/// <summary>
		/// Clicking a column once sorts it ascending, and a second click stores "col desc". A third
		/// click no longer equals the stored value, so the sort goes back to "col".
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
		    if(DataQueryClass.IsNull(this.Session["englistList"],"").ToString() == e.SortExpression)
				this.Session["englistList"] = e.SortExpression+" desc";
		    else
				this.Session["englistList"] = e.SortExpression;

		    BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
		    this.Session["page"] = e.NewPageIndex;
		    BindData();
		}

		/// <summary>
		/// Returns without a database call when no nj is selected. The grid is not rebound
		/// afterwards.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			if(drpnj.SelectedValue=="")
			{
				PageCtrl.ShowMessage(this.Page,"请选择年级");
				return ;
			}
		     SqlParameter[] prams={new SqlParameter("@nj",SqlDbType.VarChar)};
				prams[0].Value   = this.drpnj.SelectedValue;

			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_xwyymxxfsc_proc",prams);
		    
		    PageCtrl.ShowMessage(this,"学位英语免修学分生成完毕！");
		}

		private void drpnj_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		    BindData();
		}

		/// <summary>
		/// The xh comes from the row's lbluserid label. One batch deletes the student's py_xsyymxmd
		/// rows and the py_cj row whose kcbh equals syspara.yymxkcbh.
		/// </summary>
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			Label lblID = (Label) e.Item.FindControl("lbluserid");
			string sSql = " delete from py_xsyymxmd where xh=@xh delete from py_cj where xh=@xh and kcbh=(select yymxkcbh from syspara)";
			SqlParameter[] prams={new SqlParameter("@xh",lblID.Text.Trim())};
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sSql,prams);
			BindData();
		}

		/// <summary>
		/// ItemIndex is -1 for header, footer and pager rows, so only data rows get the hover
		/// colour. Returning false from confirm cancels the delete postback.
		/// </summary>
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex > -1) 
			{ 		
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
   
			}
			LinkButton cl=(LinkButton)e.Item.FindControl("LinkButton1"); 
			if (cl !=null) cl.Attributes.Add("onclick","return confirm('确定要删除吗?')");	
		}
	}
}
