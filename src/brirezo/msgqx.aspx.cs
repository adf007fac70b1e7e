/*
 * Edits message settings kept as two rows of message_qx, one with lb='1' and one with lb='2', each
 * holding flag columns of "1" or "0". On first load, BindData copies the flags into checkboxes.
 * cmdAdd_Click writes every checkbox back: it updates both rows when the table already has data
 * and inserts both otherwise. The lb='1' row uses five checkboxes and the lb='2' row uses six, the
 * extra one being ckbnj for column nj.
 */
using System;
using System.Data;
using Nsoft.Common;
using GmisData;

namespace Gmis.brirezo
{
    public class msgqx : PageBase
    {
        protected System.Web.UI.WebControls.LinkButton cmdAdd;
        protected System.Web.UI.WebControls.CheckBox ckbsdxs1;
        protected System.Web.UI.WebControls.CheckBox ckbbyxxs1;
        protected System.Web.UI.WebControls.CheckBox ckbbyxjs1;
        protected System.Web.UI.WebControls.CheckBox ckbqtyxxs1;
        protected System.Web.UI.WebControls.CheckBox ckbqtyxjs1;
        protected System.Web.UI.WebControls.CheckBox ckbssdshbzyxs2;
        protected System.Web.UI.WebControls.CheckBox ckbbyxxs2;
        protected System.Web.UI.WebControls.CheckBox ckbbyxjs2;
        protected System.Web.UI.WebControls.CheckBox ckbqtyxxs2;
        protected System.Web.UI.WebControls.CheckBox ckbqtyxjs2;
        protected System.Web.UI.WebControls.CheckBox ckbnj;
        protected System.Web.UI.WebControls.HyperLink lnkExit;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Loading only on the first request keeps the posted checkbox states intact for
            // cmdAdd_Click to read.
            if (!Page.IsPostBack)
                BindData();
        }

        private void BindData()
        {
            string str = "select * from message_qx where lb='1'";
            DataSet pData = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, str);
            // Only the first returned row is read. An empty column leaves its checkbox as set in
            // markup, and any value other than "1" unchecks it.
            if (pData.Tables[0].Rows.Count != 0)
            {
                if (pData.Tables[0].Rows[0]["def_user"].ToString() != "")
                    ckbsdxs1.Checked = pData.Tables[0].Rows[0]["def_user"].ToString() == "1" ? true : false;
                if (pData.Tables[0].Rows[0]["byxxs"].ToString() != "")
                    ckbbyxxs1.Checked = pData.Tables[0].Rows[0]["byxxs"].ToString() == "1" ? true : false;
                if (pData.Tables[0].Rows[0]["byxjs"].ToString() != "")
                    ckbbyxjs1.Checked = pData.Tables[0].Rows[0]["byxjs"].ToString() == "1" ? true : false;
                if (pData.Tables[0].Rows[0]["qtyxxs"].ToString() != "")
                    ckbqtyxxs1.Checked = pData.Tables[0].Rows[0]["qtyxxs"].ToString() == "1" ? true : false;
                if (pData.Tables[0].Rows[0]["qtyxjs"].ToString() != "")
                    ckbqtyxjs1.Checked = pData.Tables[0].Rows[0]["qtyxjs"].ToString() == "1" ? true : false;
            } 
            // The lb='2' row fills the second set of checkboxes, with def_user going to
            // ckbssdshbzyxs2 and nj to ckbnj.
            str = "select * from message_qx where lb='2'";
            DataSet pData1 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, str);
            if (pData1.Tables[0].Rows.Count != 0)
            {
                if (pData1.Tables[0].Rows[0]["def_user"].ToString() != "")
                    ckbssdshbzyxs2.Checked = pData1.Tables[0].Rows[0]["def_user"].ToString() == "1" ? true : false;
                if (pData1.Tables[0].Rows[0]["byxxs"].ToString() != "")
                    ckbbyxxs2.Checked = pData1.Tables[0].Rows[0]["byxxs"].ToString() == "1" ? true : false;
                if (pData1.Tables[0].Rows[0]["byxjs"].ToString() != "")
                    ckbbyxjs2.Checked = pData1.Tables[0].Rows[0]["byxjs"].ToString() == "1" ? true : false;
                if (pData1.Tables[0].Rows[0]["qtyxxs"].ToString() != "")
                    ckbqtyxxs2.Checked = pData1.Tables[0].Rows[0]["qtyxxs"].ToString() == "1" ? true : false;
                if (pData1.Tables[0].Rows[0]["qtyxjs"].ToString() != "")
                    ckbqtyxjs2.Checked = pData1.Tables[0].Rows[0]["qtyxjs"].ToString() == "1" ? true : false;
                if (pData1.Tables[0].Rows[0]["nj"].ToString() != "")
                    ckbnj.Checked = pData1.Tables[0].Rows[0]["nj"].ToString() == "1" ? true : false;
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
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        private void cmdAdd_Click(object sender, System.EventArgs e)
        {
            string str="";
            // Every flag becomes the string "1" or "0", and these are the only values placed into
            // the SQL text below.
            string sdxs1=ckbsdxs1.Checked?"1":"0";
            string byxxs1=ckbbyxxs1.Checked?"1":"0";
            string byxjs1=ckbbyxjs1.Checked?"1":"0";
            string qtyxxs1=ckbqtyxxs1.Checked?"1":"0";
            string qtyxjs1=ckbqtyxjs1.Checked?"1":"0";
            string ssdshbzyxs2=ckbssdshbzyxs2.Checked?"1":"0";
            string byxxs2=ckbbyxxs2.Checked?"1":"0";
            string byxjs2=ckbbyxjs2.Checked?"1":"0";
            string qtyxxs2=ckbqtyxxs2.Checked?"1":"0";
            string qtyxjs2=ckbqtyxjs2.Checked?"1":"0";
            string nj=ckbnj.Checked?"1":"0";
            // Any existing row, of either lb, selects the update path. If only one of the two rows
            // exists, the update for the missing lb matches nothing and that row is not created.
            DataSet pData = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from message_qx");
            if (pData.Tables[0].Rows.Count != 0)
            {
                // The lb='1' row has no nj checkbox, so its nj is always written as '0'.
                str = "update message_qx set def_user='" + sdxs1 + "',byxxs='" + byxxs1 + "',byxjs='" + byxjs1 + "',qtyxxs='" + qtyxxs1 + "',qtyxjs='" + qtyxjs1 + "',nj='0' where lb='1'";
                SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, str);
                str = "update message_qx set def_user='" + ssdshbzyxs2 + "',byxxs='" + byxxs2 + "',byxjs='" + byxjs2 + "',qtyxxs='" + qtyxxs2 + "',qtyxjs='" + qtyxjs2 + "',nj='" + nj + "' where lb='2'";
                SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, str);
            }
            else
            {
                // On an empty table both rows are created in one pass, so every later save takes
                // the update path.
                str = "insert into message_qx(lb,def_user,byxxs,byxjs,qtyxxs,qtyxjs,nj) values('1','" + sdxs1 + "','" + byxxs1 + "','" + byxjs1 + "','" + qtyxxs1 + "','" + qtyxjs1 + "','0')";
                SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, str);
                str = "insert into message_qx(lb,def_user,byxxs,byxjs,qtyxxs,qtyxjs,nj) values('2','" + ssdshbzyxs2 + "','" + byxxs2 + "','" + byxjs2 + "','" + qtyxxs2 + "','" + qtyxjs2 + "','" + nj + "')";
                SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, str);
            }
            // The alert is written once the statements return; it does not check how many rows
            // they changed.
            Response.Write("<script>alert('保存信息成功!');</script>"); 
        }
    }
}
