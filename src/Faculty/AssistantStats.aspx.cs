/*
 * Runs the stored procedure p_zjzgtj_proc with category "1" and the entered year, and shows its
 * first result table in a grid. Page_Load binds once on the first request, and the search button
 * rebinds with whatever the year box holds.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Wuqi.Webdiyer;
using Nsoft.Common;
using Gmis;
using GmisData;
using System.Data.SqlClient;
namespace Gmis.Faculty
{
	/// <summary>
	/// AssistantStats 的摘要说明。
	/// </summary>
	public class AssistantStats :PageBase
	{
        protected System.Web.UI.WebControls.ImageButton btnSearch;
        protected System.Web.UI.WebControls.HyperLink lnkExit;

        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.WebControls.LinkButton Linkbutton1;
        protected System.Web.UI.WebControls.DropDownList TermList;
        protected System.Web.UI.WebControls.DropDownList PostTypeList;
        protected System.Web.UI.WebControls.DropDownList MajorList;
        protected System.Web.UI.WebControls.TextBox YearText;
        protected System.Web.UI.WebControls.DropDownList CollegeList;

		private void Page_Load(object sender, System.EventArgs e)
		{
            // Only the first request binds automatically; later binds come from the search button.
            if (!this.Page.IsPostBack) BindData();			
		}

        private void BindData()
		{
            string strsql = "p_zjzgtj_proc";
            SqlParameter[] parms ={ new SqlParameter("@lb", SqlDbType.NVarChar),
                                        new SqlParameter("@nd", SqlDbType.NVarChar)
                                   };


            // Both parameters are NVarChar. @lb is fixed to "1", and @nd takes the year text
            // untrimmed, so an empty box sends an empty string.
            parms[0].Value = "1";
            parms[1].Value = this.YearText.Text;

            // Only the first table of the returned data set is shown.
            DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.StoredProcedure, strsql, parms).Tables[0].DefaultView;
		
			this.dgData.DataSource=dv;
			try
			{
				this.dgData.DataBind();
			}
			catch
			{
				// If binding throws, for example because the kept page index is beyond the new
				// result's pages, the grid retries on its last page.
				dgData.CurrentPageIndex = dgData.PageCount - 1;
				this.dgData.DataBind();
			}
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header and footer items have ItemIndex -1, so only data rows get the hover colours.
			if(e.Item.ItemIndex >= 0) 
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");					
			}
		}
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches the Load, ItemCreated and search handlers, so it must run
		/// before the page loads.
		/// </summary>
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
            this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
            this.Load += new System.EventHandler(this.Page_Load);
		}
        #endregion

        private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindData();
        }

    }
}
