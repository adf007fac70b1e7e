/*
 * Shows and saves one record of table xg_xsstglb through a form of text boxes and a date editor.
 * When the query string carries studentid, Page_Load fills the form from the row with that id and
 * cmdAdd_Click later writes it back with an UPDATE; without it the form starts blank and the same
 * button INSERTs a new row. Saving runs in its own transaction and, on success, redirects to
 * xsstgl.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using Nsoft.Common;
using GmisData;
using System.Data.SqlClient;

namespace Gmis.xggl
{
    public class xsstglInfo : Nsoft.Common.PageBase
    {
        protected System.Web.UI.WebControls.LinkButton cmdAdd;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.TextBox txtfzrxm;
        protected System.Web.UI.WebControls.TextBox txtlxfs;
        protected System.Web.UI.WebControls.TextBox txtgkyxbm;
        protected System.Web.UI.WebControls.TextBox txtlxrxm;
        protected System.Web.UI.WebControls.TextBox txtlxdh;
        protected System.Web.UI.WebControls.TextBox txtzdjs;
        protected System.Web.UI.WebControls.TextBox txtstmc;
        protected System.Web.UI.WebControls.TextBox txtstlx;
        protected System.Web.UI.WebControls.TextBox txthyrs;
        protected System.Web.UI.WebControls.TextBox txthfje;
        protected System.Web.UI.WebControls.TextBox txtbz;
        protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtclsj;

        protected void Page_Load(object sender, System.EventArgs e)
        {

            if (!Page.IsPostBack)
            {
                // A non-empty studentid selects edit mode: the row is loaded by id and the name
                // box is locked so the name cannot be changed.
                if (ts.IsNull(Request.QueryString["studentid"],"").ToString()!="")
                {
                    txtstmc.Enabled = false;
                    string strST = "";
                    // The selected columns map one to one onto the boxes filled below.
                    strST = "select stmc,stlx,fzrxm,lxfs,gkyxbm,lxrxm,lxdh,clsj,zdjs,hyrs,hfje,bz from xg_xsstglb where [id]=@id";
                    DataTable dataSQ = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strST, new SqlParameter("@id", Request.QueryString["studentid"].ToString())).Tables[0];
                    // With no matching row the boxes stay empty.
                    if(dataSQ.Rows.Count>0)
                    {
                        txtstmc.Text=dataSQ.Rows[0]["stmc"].ToString();
                        txtstlx.Text=dataSQ.Rows[0]["stlx"].ToString();
                        txtfzrxm.Text=dataSQ.Rows[0]["fzrxm"].ToString();
                        txtlxfs.Text=dataSQ.Rows[0]["lxfs"].ToString();
                        txtgkyxbm.Text=dataSQ.Rows[0]["gkyxbm"].ToString();
                        txtlxrxm.Text=dataSQ.Rows[0]["lxrxm"].ToString();
                        txtlxdh.Text=dataSQ.Rows[0]["lxdh"].ToString();
                        txtclsj.Text=dataSQ.Rows[0]["clsj"].ToString();
                        txtzdjs.Text=dataSQ.Rows[0]["zdjs"].ToString();
                        txthyrs.Text=dataSQ.Rows[0]["hyrs"].ToString();
                        txthfje.Text=dataSQ.Rows[0]["hfje"].ToString();
                        txtbz.Text=dataSQ.Rows[0]["bz"].ToString();
                    }
                }
            }
        }
		#region Web 窗体设计器生成的代码
		override protected void OnInit(System.EventArgs e)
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
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

        private void cmdAdd_Click(object sender, System.EventArgs e)
        {
            // The name is the one required field; this check returns before any connection is
            // opened.
            if (this.txtstmc.Text.Trim().ToString() == "")
            {
                PageCtrl.ShowMessage(this, "社团名称不能为空！");
                return;
            }
            
            SqlConnection conn = new SqlConnection(DbConfig.GetSetting());
            conn.Open();
            // The statement runs inside this transaction, which is committed or rolled back below
            // and whose connection the finally block closes.
            SqlTransaction tran = conn.BeginTransaction();
            string cmdText = "";
            // The same studentid test as in Page_Load chooses between UPDATE by id and INSERT.
            if (ts.IsNull(Request.QueryString["studentid"],"").ToString()!="")
            {
                    cmdText += "update xg_xsstglb set stmc=@stmc,stlx=@stlx,fzrxm=@fzrxm"
                            + ",";

                    cmdText += "lxfs=@lxfs,gkyxbm=@gkyxbm"
                            + ",lxrxm=@lxrxm,lxdh=@lxdh"
                            + ",";
                    cmdText += "clsj=@clsj,zdjs=@zdjs"
                                +",hyrs=@hyrs,hfje=@hfje,";
                    cmdText += "bz=@bz where [id]=@id";
                

            }
            else
            {
 
                // INSERT ... SELECT of parameters adds exactly one row; [id] is not in the column
                // list.
                cmdText += "insert into xg_xsstglb(stmc,stlx,fzrxm,lxfs,gkyxbm,lxrxm,lxdh,clsj,zdjs,hyrs,hfje,bz) ";
                cmdText += "select @stmc,@stlx,@fzrxm"
                        + ",";

                cmdText += "@lxfs,@gkyxbm"
                        + ",@lxrxm,@lxdh"
                        + ",";
                cmdText += "@clsj,@zdjs"
                            + ",@hyrs,@hfje,";
                cmdText += "@bz";

            }
            // One array serves both statements: @id is sent for the insert too, whose text does
            // not use it, and every text value is trimmed first.
            SqlParameter[] parms = new SqlParameter[]
            {
                new SqlParameter("@stmc", txtstmc.Text.Trim()),
                new SqlParameter("@stlx", txtstlx.Text.Trim()),
                new SqlParameter("@fzrxm", txtfzrxm.Text.Trim()),
                new SqlParameter("@lxfs", txtlxfs.Text.Trim()),
                new SqlParameter("@gkyxbm", txtgkyxbm.Text.Trim()),
                new SqlParameter("@lxrxm", txtlxrxm.Text.Trim()),
                new SqlParameter("@lxdh", txtlxdh.Text.Trim()),
                new SqlParameter("@clsj", txtclsj.Text.Trim()),
                new SqlParameter("@zdjs", txtzdjs.Text.Trim()),
                new SqlParameter("@hyrs", txthyrs.Text.Trim()),
                new SqlParameter("@hfje", txthfje.Text.Trim()),
                new SqlParameter("@bz", txtbz.Text.Trim()),
                new SqlParameter("@id", ts.IsNull(Request.QueryString["studentid"],"").ToString())
            };
            try
            {
                SqlData.ExecuteNonQuery(tran, CommandType.Text, cmdText, parms);
                tran.Commit();
                // Passing false does not end the response, so Redirect raises no
                // ThreadAbortException that the catch below would handle after the commit.
                Response.Redirect("xsstgl.aspx", false);
            }
            catch (Exception ex)
            {
                // On failure the save is rolled back and the database message is shown, leaving
                // the user on the form.
                tran.Rollback();
                PageCtrl.ShowMessage(this, "保存出错！出错信息：" + ex.Message);
            }
            finally
            {
                conn.Close();
            }
        }
    }
}
