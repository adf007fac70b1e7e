/*
 * Lists rooms from xg_ssgl_ssxx with their building and category names, and offers prefix search,
 * column sorting, paging, deletion and export of the filtered rows to a file. BuildSQL is the one
 * place the query is built; BindData uses it for the grid and lnkToExcel_Click for the export, so
 * both follow the search box. Page index and sort order are held in Session["page"] (the key the
 * building page also uses) and Session["rkjstsort"], and each handler updates them before calling
 * BindData. Adding hands off to ssxxwhedit.aspx with no id, which that page treats as insert.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using  Nsoft.Common;
using GmisData;
namespace Gmis.ssgl
{
    /// <summary>
    /// DormitoryListPage 的摘要说明。
    /// </summary>
    public class DormitoryListPage : PageBase
    {
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.WebControls.LinkButton cmdAdd;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
        protected System.Web.UI.WebControls.LinkButton lnkToExcel;
        /// <summary>
        /// Search text matched by BuildSQL as a prefix of ssbh or ssdz.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtssbhdz;
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            if(!IsPostBack)
                BindData();
        }
        /// <summary>
        /// Builds the query, counts the full result, then applies the saved page index and sort
        /// before binding.
        /// </summary>
        private void BindData()
        {
            //构造sql语句
            string sql=this.BuildSQL();
            //通过sqldb类来得到数据
            DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql).Tables[0].DefaultView;
            //记数
            lblNum.Text = "(共:" + dv.Table.Rows.Count.ToString() + "人)";
            //设置当前页索引
            dgData.CurrentPageIndex= int.Parse(ts.IsNull(Session["page"],"0").ToString());
            //排序
            dv.Sort=ts.IsNull(Session["rkjstsort"],"").ToString();
            //绑定
            dgData.DataSource = dv;
            // The sort was set on the view above, so paging slices the sorted rows. If the saved
            // page lies past the end, DataBind throws and the catch rebinds on PageCount-1.
            try
            {
                dgData.DataBind();
            }
            catch
            {
                dgData.CurrentPageIndex = dgData.PageCount-1;
                dgData.DataBind();
            }
        }
        //设置查询sql语句
        public string BuildSQL()
        {
            // Left joins keep rooms whose sslbh or sslb has no match in the building or category
            // table, and those rooms come back with null names; sslbmc is aliased to sslb for the
            // grid.
            string sql="select a.id,ssbh,ssdz,fybz,rnrs,b.sslmc,ssdh,c.sslbmc sslb from xg_ssgl_ssxx a";
            sql+=" left join xg_ssgl_slw b on a.sslbh=b.sslbh ";
            sql+=" left join xg_ssgl_sslb c on a.sslb=c.sslb where 1=1";
            // The emptiness test trims, but the pattern uses the untrimmed text, so leading spaces
            // become part of the prefix; quotes are doubled.
            if(this.txtssbhdz.Text.Trim()!="")
                sql=sql+" and (a.ssbh like '"+this.txtssbhdz.Text.Replace("'","''")+"%' or a.ssdz like '"+this.txtssbhdz.Text.Replace("'","''")+"%') ";
            return sql;
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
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
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        /// <summary>
        /// Rebinds in place, keeping search text, page and sort.
        /// </summary>
        private void cmdRefresh_Click(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void cmdAdd_Click(object sender, System.EventArgs e)
        {
            // No id in the URL, so the edit page opens in insert mode.
            Response.Redirect("ssxxwhedit.aspx");
        }

        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            Session["page"]=e.NewPageIndex;
            BindData();
        }

        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            if(e.Item.ItemIndex>=0)
            {
                e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
            }
            LinkButton lb=(LinkButton)e.Item.FindControl("LinkButton1");
            if(lb!=null)
                lb.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
        }

        private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            //首先要获取主键id
            string id=dgData.DataKeys[e.Item.ItemIndex].ToString();
            // DataKeys is indexed by the item's position on the current page, so the key belongs
            // to the clicked row; quotes are doubled before use.
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "delete xg_ssgl_ssxx where id='"+id.Replace("'","''")+"'");
            //数据作了更新动作后，重新绑定
            BindData();

        }

        /// <summary>
        /// Clicking the same column toggles: stored name becomes name desc; a further click finds
        /// name desc differs from name, so it goes back to ascending. A different column always
        /// starts ascending.
        /// </summary>
        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if(ts.IsNull(Session["rkjstsort"],"").ToString() == e.SortExpression)
                this.Session["rkjstsort"]=e.SortExpression+" desc";
            else
                Session["rkjstsort"]=e.SortExpression;    //利用session传递排序值		
            BindData();
        }

        private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.BindData();
        }

        private void lnkToExcel_Click(object sender, System.EventArgs e)
        {
            //导出报表
            string exportDir=Guid.NewGuid().ToString("N");
            // A fresh 32-character GUID folder under ../out keeps each export separate from the
            // others.
            System.IO.Directory.CreateDirectory(Server.MapPath("../out/"+exportDir+"/"));
            LogicLayer.DbFileMapDataSet dbexcel=new LogicLayer.DbFileMapDataSet(Server.MapPath("../out/"+exportDir+"/"),"ssxxb",LogicLayer.DbFileMapDataSet.TableType.dBaseIII);
            //还得调出待导出的数据
            DataSet dsexcel=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, BuildSQL());

            // The export reruns BuildSQL, so it follows the search box but ignores paging and the
            // sort.
            string url="";
            //执行导出！
            if(dbexcel.Convert(dsexcel))
            {
                // The link points at ssxxb.dbf in the new folder under UrlBase, and a script opens
                // it in a new window; if the conversion fails, only a message is shown.
                url=UrlBase+"/out/"+exportDir+"/ssxxb.dbf";
                Response.Write("<script language=javascript>"+
                    "window.open('"+url+"')</script>");
            }
            else
                PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");

        }

    }
}
