/*
 * Runs the query that hzgjpPrint left in Session["hzbjpPrint"], keeps the result in Data, and sets
 * lblTitle to the saved title plus a fixed suffix. The query key is removed after use, so
 * reloading the page leaves Data empty, while the title key stays in session.
 */
namespace Gmis.Degree
{
	using System;
	using Nsoft.Common;
	using System.Data;
	/// <summary>
	/// hzgjpPrint1 的摘要说明。
	/// </summary>
    public class hzgjpPrint1 : Nsoft.Common.PageBase
	{
        protected System.Web.UI.WebControls.Label lblTitle;
        protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label3;
		/// <summary>
		/// Starts as an empty DataSet so it is not null when no query is waiting.
		/// </summary>
		protected System.Data.DataSet Data = new DataSet();

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (PageBase.ts.IsNull(this.Session["hzbjpPrint"],"").ToString()!="")
			{
				this.lblTitle.Text=this.Session["hzbjpPrit_Title"].ToString()+"汇总表决票";
				Data=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,this.Session["hzbjpPrint"].ToString());
				this.Session.Remove("hzbjpPrint");
			}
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
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion




    }
}
