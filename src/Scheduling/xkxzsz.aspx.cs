/*
 * Lets the user build a list of py_xs entries for the bjid in the query string and save it as
 * py_xkxz rows. On the first request BindEmp fills lstEmp with every py_xs row and lstSelEmp with
 * the rows already linked to bjid. Inti then shows their xsmc names in lblxzyxmc. cmdAdd and
 * cmdDel, also reached by double-clicking either list, change only lstSelEmp, whose items carry
 * across postbacks in view state. The database changes only when Linkbutton1 replaces the stored
 * rows with the current list and rebinds.
 */
namespace Gmis.Scheduling
{
    using GmisData;
    using Infragistics.WebUI.UltraWebGrid;
    using Infragistics.WebUI.WebDataInput;
    using Nsoft.Common;
    using System;
    using System.Data;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class ClassEnrollmentSettings : PageBase
    {
        protected ImageButton btnSave;
        protected string ClassId = "";
        protected Button cmdAdd;
        protected LinkButton cmdCancel;
        protected Button cmdDel;
        protected System.Web.UI.WebControls.Label Label5;
        protected System.Web.UI.WebControls.Label Label6;
        protected System.Web.UI.WebControls.LinkButton Linkbutton1;
        protected System.Web.UI.WebControls.Label lblxzyxmc;
        protected System.Web.UI.WebControls.ListBox lstEmp;
        protected System.Web.UI.WebControls.ListBox lstSelEmp;
        protected System.Web.UI.WebControls.TextBox txtempid;
        protected System.Web.UI.WebControls.TextBox txtname;
        protected System.Web.UI.WebControls.TextBox txttype;

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil; null becomes an empty string.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return (value == null) ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Rebinding lstSelEmp from the database drops any unsaved additions or removals. Expects
        /// bjid in the query string; without it the ToString call throws.
        /// </summary>
        private void BindEmp()
        {
            string cmdText = "";
            cmdText = "select xsbh,xsmc from py_xs";
            this.lstEmp.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, cmdText).Tables[0].DefaultView;
            this.lstEmp.DataBind();
            cmdText = "";
            // The entries already chosen are the py_xs rows whose xsbh appears as yxsh in py_xkxz
            // for this bjid.
            cmdText = "select xsbh,xsmc from py_xs where xsbh in (select yxsh from py_xkxz where bjid='" + EscapeSql(base.Request.QueryString["bjid"].ToString()) + "')";
            this.lstSelEmp.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, cmdText).Tables[0].DefaultView;
            this.lstSelEmp.DataBind();
        }

        /// <summary>
        /// There is no duplicate check, so adding the same item twice gives two entries and two
        /// inserted rows on save. txtempid and txtname are then rebuilt from the whole list as
        /// comma-terminated strings, e.g. values A and B give "A,B,".
        /// </summary>
        private void cmdAdd_Click(object sender, EventArgs e)
        {
            if (this.lstEmp.SelectedIndex > -1)
            {
                ListItem item = new ListItem();
                item.Value = this.lstEmp.SelectedValue;
                item.Text = this.lstEmp.SelectedItem.Text;
                this.lstSelEmp.Items.Add(item);
                this.txtempid.Text = "";
                this.txtname.Text = "";
                for (int i = 0; i < this.lstSelEmp.Items.Count; i++)
                {
                    this.txtempid.Text = this.txtempid.Text + this.lstSelEmp.Items[i].Value + ",";
                    this.txtname.Text = this.txtname.Text + this.lstSelEmp.Items[i].Text + ",";
                }
            }
            else
            {
                this.Page.RegisterStartupScript("1", "<script language=javascript>alert('请选取课程！')</script>");
            }
        }

        private void cmdDel_Click(object sender, EventArgs e)
        {
            if (this.lstSelEmp.SelectedIndex > -1)
            {
                this.lstSelEmp.Items.RemoveAt(this.lstSelEmp.SelectedIndex);
            }
        }

        /// <summary>
        /// Joins the linked xsmc names with a 、 after each, then cuts the last character, so names
        /// X and Y give "X、Y、" and then "X、Y". A missing bjid is read as an empty string instead of
        /// throwing.
        /// </summary>
        private void Inti()
        {
            string str = "";
            this.lblxzyxmc.Text = "";
            DataTable table = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select yxmc=(select xsmc from py_xs where xsbh=yxsh)  from py_xkxz where bjid='" + EscapeSql(PageBase.ts.IsNull(base.Request.QueryString["bjid"], "").ToString()) + "'").Tables[0];
            // With no rows the label stays empty, and Substring is never called with length -1 on
            // an empty string.
            if (table.Rows.Count > 0)
            {
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    str = str + table.Rows[i]["yxmc"].ToString() + "、";
                }
                this.lblxzyxmc.Text = str.Substring(0, str.Length - 1);
            }
        }

        private void InitializeComponent()
        {
            base.Load += new EventHandler(this.Page_Load);
            this.cmdAdd.Click += new EventHandler(this.cmdAdd_Click);
            this.cmdDel.Click += new EventHandler(this.cmdDel_Click);
            this.Linkbutton1.Click += new EventHandler(this.Linkbutton1_Click);
        }

        /// <summary>
        /// An empty list only shows a message and leaves the stored rows alone. Otherwise the
        /// statements run one at a time, so an exception partway leaves the delete and any earlier
        /// inserts in place.
        /// </summary>
        private void Linkbutton1_Click(object sender, EventArgs e)
        {
            if (this.lstSelEmp.Items.Count == 0)
            {
                PageCtrl.ShowMessage(this, "请选择院系");
            }
            else
            {
                // Deleting first makes the save replace the whole set for bjid instead of adding
                // to it.
                SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, " delete from py_xkxz where bjid='" + EscapeSql(base.Request.QueryString["bjid"].ToString()) + "'");
                for (int i = 0; i < this.lstSelEmp.Items.Count; i++)
                {
                    this.txtempid.Text = this.txtempid.Text + this.lstSelEmp.Items[i].Value + ",";
                    this.txtname.Text = this.txtname.Text + this.lstSelEmp.Items[i].Text + ",";
                    string cmdText = " insert into py_xkxz(bjid,yxsh) select '" + EscapeSql(base.Request.QueryString["bjid"].ToString()) + "','" + EscapeSql(this.lstSelEmp.Items[i].Value.ToString()) + "'";
                    SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, cmdText);
                }
                this.BindEmp();
                this.Inti();
            }
        }

        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// ClassId is set only on the first request; on postbacks it keeps its initial empty
        /// string.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            this.cmdCancel.Attributes.Add("onclick", "window.close()");
            if (!base.IsPostBack)
            {
                // If the user declines the confirm, the postback is cancelled and the save handler
                // does not run.
                this.Linkbutton1.Attributes.Add("onclick", "return confirm('确定保存吗?')");
                this.BindEmp();
                this.ClassId = PageBase.ts.IsNull(base.Request.QueryString["bjid"], "").ToString();
                this.lstEmp.Attributes.Add("OnDblClick", "document.Form1.cmdAdd.click()");
                this.lstSelEmp.Attributes.Add("OnDblClick", "document.Form1.cmdDel.click()");
                this.Inti();
            }
        }
    }
}
