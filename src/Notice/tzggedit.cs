/*
 * Edits or creates one notice in table tzgg: a non-empty id in the query string loads that row for
 * update, and no id leads to an insert. The first request defaults the deadline and fills the form
 * through BindData; cmdAdd_Click saves title, content, deadline, user, today's date and an
 * optional attachment under the photo folder. Whether txtfwyj holds a name decides between reading
 * a new upload and keeping the stored one, and LinkButton1 and LinkButton2 empty it.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Nsoft.Common;
using GmisData;
using LogicLayer;

namespace Gmis.Notice
{
    public class tzggedit : PageBase 
    {
        protected LinkButton cmdAdd;
        protected HyperLink lnkExit;
        protected RequiredFieldValidator ReqName;
        protected TextBox txtid;
        protected TextBox txtfwyj;
        protected LinkButton LinkButton1;
        protected LinkButton LinkButton2;
        protected HyperLink HyperLink2;
        protected System.Web.UI.HtmlControls.HtmlInputFile imgfile;
        protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtjzrq;
        protected TextBox txttm;
        protected ValidationSummary valSum;
        protected FreeTextBoxControls.FreeTextBox txtnr;
        protected FreeTextBoxControls.FreeTextBox txtContext;
        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // Parsing the short date string drops the time of day, so a request at 15:30
                // defaults the deadline to midnight of that day one month later.
                txtjzrq.Text = DateTime.Parse(DateTime.Now.ToShortDateString()).AddMonths(1).ToString();
                if (Request.QueryString["id"] != null && Request.QueryString["id"].ToString() != "")
                    BindData();
            }
        }
        private void BindData()
        {
            // Only the parsed integer reaches the SQL text, and int.Parse throws on a non-numeric
            // id; the lines below assume the row exists.
            DataSet ds=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from tzgg where tzid=" + int.Parse(Request.QueryString["id"].ToString()) + "");
            txttm.Text=ds.Tables[0].Rows[0]["tm"].ToString();
            txtnr.Text=ds.Tables[0].Rows[0]["nr"].ToString();
            txtjzrq.Text=ds.Tables[0].Rows[0]["jzrq"].ToString();
            // A stored attachment name hides the file input and shows the name, a link to the file
            // under photo and the two buttons that clear it.
            if (ds.Tables[0].Rows[0]["yjmc"].ToString() != "")
            {
                this.imgfile.Visible = false;
                this.txtfwyj.Visible = true;
                this.LinkButton2.Visible = true;
                this.LinkButton1.Visible = true;
                this.HyperLink2.Visible = true;
                this.HyperLink2.NavigateUrl = "../../photo/" + ds.Tables[0].Rows[0]["yjmc"].ToString() ;
                this.txtfwyj.Text = ds.Tables[0].Rows[0]["yjmc"].ToString();
            }
        }
        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }
        private void InitializeComponent()
        {
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            this.LinkButton1.Click += new System.EventHandler(this.LinkButton1_Click);
            this.LinkButton2.Click += new System.EventHandler(this.LinkButton2_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal; null passes
        /// through as null, which concatenates as an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        private void cmdAdd_Click(object sender, System.EventArgs e)
        {
            // Stays empty without an id; the Tables.Count check below relies on that.
            DataSet ds=new DataSet();
            if (Request.QueryString["id"] != null && Request.QueryString["id"].ToString() != "")
                ds = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from tzgg where tzid=" + int.Parse(Request.QueryString["id"].ToString()) + "");
            int i = 0;
            string upfilename="";
            string fwyjtype="";
            string strpath="";
            // An empty txtfwyj, meaning no stored attachment or one cleared by a link button,
            // reads a new upload; otherwise the row's saved name and type are kept.
            if (this.txtfwyj.Text == "")
            {
                if (this.imgfile.PostedFile.ContentLength > 0)
                {
                    upfilename = imgfile.PostedFile.FileName;
                    // Browsers may send a full client path; keeping the last backslash segment and
                    // then GetFileName turns C:\docs\a.doc into a.doc.
                    string[] pausefile =upfilename.Split(new Char[] { '\\'});
                    upfilename = pausefile[(pausefile.Length - 1)];
                    upfilename = System.IO.Path.GetFileName(upfilename);
                    fwyjtype = imgfile.PostedFile.ContentType;
                    strpath = "../../photo/";
                    strpath = Server.MapPath(strpath);
                    // Gives the folder exactly one trailing separator so StartsWith compares whole
                    // directory names.
                    string basePath = System.IO.Path.GetFullPath(strpath).TrimEnd('\\', '/') + System.IO.Path.DirectorySeparatorChar;
                    string savePath = System.IO.Path.GetFullPath(System.IO.Path.Combine(basePath, upfilename));
                    string[] blockedExt = { ".aspx", ".asp", ".asa", ".ashx", ".asmx", ".ascx", ".asax", ".axd", ".svc", ".config", ".cshtml", ".vbhtml", ".master", ".soap", ".rem", ".cer", ".cdx", ".shtml", ".shtm", ".stm", ".php", ".exe", ".dll", ".bat", ".cmd" };
                    // Trailing dots and spaces are trimmed before the extension is taken, so
                    // a.ASPX. yields .aspx and is matched against the lower-case list.
                    string saveExt = System.IO.Path.GetExtension(savePath.TrimEnd('.', ' ')).ToLowerInvariant();
                    // Rejects an empty name, a path that resolves outside the folder or to the
                    // folder itself, and any listed extension, ending the save with a message
                    // before anything is written.
                    if (upfilename == "" || !savePath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase) || savePath.Length <= basePath.Length || blockedExt.Contains(saveExt))
                    {
                        PageCtrl.ShowMessage(this.Page, "附件文件名无效!");
                        return;
                    }
                    // An existing file is kept; the new name gets a 32-hex-digit GUID prefix, and
                    // that prefixed name is what gets stored in yjmc.
                    if (System.IO.File.Exists(savePath))
                    {
                        upfilename = Guid.NewGuid().ToString("N") + "_" + upfilename;
                        savePath = System.IO.Path.Combine(basePath, upfilename);
                    }
                    imgfile.PostedFile.SaveAs(savePath);
                }
                else
                {
                    i = 0;
                    upfilename = "";
                    fwyjtype = "";
                }
            }
            else if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                upfilename = ds.Tables[0].Rows[0]["yjmc"].ToString();
                fwyjtype = ds.Tables[0].Rows[0]["fwyjtype"].ToString();
            }
            // The try covers only the database write; a missing login session value makes ToString
            // throw and is reported through the catch.
            try
            {
                if (Request.QueryString["id"] != null && Request.QueryString["id"].ToString() != "")
                {
                    // Rewrites the whole row from form and session, including author, today's date
                    // and the fixed values tzlb 1 and empty bz.
                    string updateStr = "update tzgg set tm='" + SqlText(txttm.Text) + "',nr='" + SqlText(txtnr.Text) + "',zt='" + SqlText(Session["Gmis_LoginUserName"].ToString()) + "',rq='" + DateTime.Now.ToShortDateString() + "',tzlb='1',bz='',yjlb=" + i + ",yjmc='" + SqlText(upfilename) + "',fwyjtype='" + SqlText(fwyjtype) + "',jzrq='" + this.txtjzrq.Date.ToShortDateString() + "',yx='" + SqlText(ts.IsNull(Session["yxvalue"], "").ToString()) + "' where tzid=" + int.Parse(Request.QueryString["id"].ToString()) + "";
                    SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, updateStr);
                    PageCtrl.ShowMessage(this.Page,"保存成功!");
                }
                else
                {
                    string addResume = "insert into tzgg(TM,NR,ZT,RQ,TZLB,BZ,Yjlb,Yjmc,fwyjtype,jzrq,yx) values('" + SqlText(this.txttm.Text) + "','" + SqlText(this.txtnr.Text) + "','" + SqlText(this.Session["Gmis_LoginUserName"].ToString()) + "','" + System.DateTime.Now.ToShortDateString() + "','1','',"+i+",'"+SqlText(upfilename)+"','"+SqlText(fwyjtype)+"','"+this.txtjzrq.Date.ToShortDateString()+"','"+ SqlText(ts.IsNull(Session["yxvalue"], "").ToString()) +"')";
                    SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, addResume);
                    PageCtrl.ShowMessage(this.Page,"保存成功!");
                }
            }
            catch (System.Exception ex)
            {
                PageCtrl.ShowMessage(this, ex.Message);
            }
        }
        /// <summary>
        /// Both buttons do the same thing: show the file input, hide the stored-name controls and
        /// empty txtfwyj so the next save takes the upload branch.
        /// </summary>
        private void LinkButton1_Click(object sender, System.EventArgs e)
        {
            imgfile.Visible = true;
            this.txtfwyj.Visible = false;
            this.LinkButton1.Visible = false;
            this.LinkButton2.Visible = false;
            this.HyperLink2.Visible = false;
            this.txtfwyj.Text = "";
        }
        private void LinkButton2_Click(object sender, System.EventArgs e)
        {
            imgfile.Visible = true;
            this.txtfwyj.Visible = false;
            this.LinkButton1.Visible = false;
            this.LinkButton2.Visible = false;
            this.HyperLink2.Visible = false;
            this.txtfwyj.Text = "";
        }
    }
}
