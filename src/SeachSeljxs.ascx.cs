/*
 * Builds one filter condition as an " and xj_jxsjbxx.column ..." fragment. The user chooses a
 * column from the list BindField loads for TableName from common_table_field, and ViewSet shows
 * the operator list and value input for that column. QuerySql combines the visible inputs into the
 * fragment. Selection and restore use the cookies SeachSeljxs and SeachSeljxsAuto. BindField
 * writes the auto flag, QuerySql saves the current choice while that flag is True, and
 * BindField(true) restores it. Unlike the xxdd case elsewhere, this ViewSet has no xxdd case, so
 * xxdd would take the free-text default.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;

namespace Gmis
{
    /// <summary>
    /// Besides _TableName, all state sits in the child controls, which the properties read and
    /// write directly.
    /// </summary>
    public class SeachSeljxs : System.Web.UI.UserControl
    {
        #region "字段定义"
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.DropDownList drpField;
        protected System.Web.UI.WebControls.DropDownList drpCode;
        protected System.Web.UI.WebControls.DropDownList drpCode1;
        protected System.Web.UI.WebControls.DropDownList drpCode2;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.TextBox txtFDate;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.TextBox txtTDate;
        protected System.Web.UI.WebControls.DropDownList drpValue;
        protected System.Web.UI.WebControls.TextBox txtValue;
        protected System.Web.UI.HtmlControls.HtmlTable tblDate;
        /// <summary>
        /// Must be set through TableName before BindField, because it selects which
        /// common_table_field rows become columns.
        /// </summary>
        protected string _TableName;

        #endregion

        #region "页面事件"
        private void Page_Load(object sender, System.EventArgs e)
        {

        }
        #endregion

        #region "组件定义事件"
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // Handlers are attached before base.OnInit, so the Load and column-change events are
            // already wired when they fire.
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.drpField.SelectedIndexChanged += new System.EventHandler(this.drpField_SelectedIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        #region "公开属性"

        /// <summary>
        /// Reading this property can write a cookie: if the request's SeachSeljxsAuto flag is True,
        /// SaveSelCookie stores the current selection before the fragment is built.
        /// </summary>
        public string QuerySql//获取条件所生成的Sql（不含WHERE）
        {
            get
            {
                if (GetAutoCookie())
                    SaveSelCookie();
                string strSql = "";
                // The result is empty unless something was entered. A populated value list counts
                // even without a pick, text counts only when non-blank, and either date counts.
                if (drpValue.Items.Count > 0 || txtValue.Text.Trim() != "" || txtFDate.Text != "" || txtTDate.Text != "")
                {
                    if (drpField.SelectedValue != "")
                    {
                        
                        // The column id follows the xj_jxsjbxx alias; for example, column xh
                        // begins " and  xj_jxsjbxx.xh ".
                        strSql = " and  xj_jxsjbxx." + drpField.SelectedValue + " ";

                        if (tblDate.Visible)
                        {
                            // With a start date the result is ">='start'", plus a second "<=" test
                            // on the same column when an end date exists. Without a start date,
                            // only "<= 'end'" is added.
                            if (txtFDate.Text != "")
                            {
                                strSql = strSql + ">='" + DbConfig.SafeSql(txtFDate.Text) + "' ";
                                if (txtTDate.Text != "")
                                    strSql = strSql + " and   xj_jxsjbxx." + drpField.SelectedValue + " <='" + DbConfig.SafeSql(txtTDate.Text) + "' ";
                            }
                            else
                                strSql = strSql + " <= '" + DbConfig.SafeSql(txtTDate.Text) + "' ";

                        }
                        else
                        {
                            // At most one operator list is visible after ViewSet, so one operator
                            // is appended; its text comes from the list item value, such as "=".
                            if (drpCode.Visible)
                                strSql += drpCode.SelectedValue;
                            if (drpCode1.Visible)
                                strSql += drpCode1.SelectedValue;
                            if (drpCode2.Visible)
                                strSql += drpCode2.SelectedValue;

                            // An operator containing "like" makes the value a %...% pattern, which
                            // matches the value anywhere in the column.
                            if (strSql.IndexOf("like") > 0)
                            {
                                if (drpValue.Visible)
                                    strSql = strSql + " '%" + DbConfig.SafeSql(drpValue.SelectedValue) + "%' ";
                                else
                                    strSql = strSql + " '%" + DbConfig.SafeSql(txtValue.Text.Trim()) + "%' ";
                            }
                            else
                            {
                                // Exact comparison: "=" with text 42 gives " and  xj_jxsjbxx.xh =
                                // '42' ". drpValue is used in place of the text box whenever it is
                                // visible.
                                if (drpValue.Visible)
                                    strSql = strSql + " '" + DbConfig.SafeSql(drpValue.SelectedValue) + "' ";
                                else
                                    strSql = strSql + " '" + DbConfig.SafeSql(txtValue.Text) + "' ";
                            }
                        }

                    }
                }
                return strSql;
            }
        }
        /// <summary>
        /// An unmatched value keeps the current selection, but ViewSet still runs and clears the
        /// inputs, which is why AutoIni sets Field before the other properties.
        /// </summary>
        public string Field
        {
            get { return drpField.SelectedValue; }
            set
            {
                for (int i = 0; i < drpField.Items.Count; i++)
                    if (drpField.Items[i].Value == value)
                    {
                        drpField.ClearSelection();
                        drpField.Items[i].Selected = true;
                    }
                ViewSet();
            }
        }
        /// <summary>
        /// Returns the first visible operator list's index, checked in the order drpCode, drpCode1,
        /// drpCode2, or -1 when none is visible. The setter treats -1 as "leave unchanged".
        /// </summary>
        public int CodeIndex
        {
            get
            {
                if (drpCode.Visible)
                    return drpCode.SelectedIndex;
                else if (drpCode1.Visible)
                    return drpCode1.SelectedIndex;
                else if (drpCode2.Visible)
                    return drpCode2.SelectedIndex;
                else
                    return -1;
            }
            set
            {
                if (value != -1)
                {
                    if (drpCode.Visible)
                        drpCode.SelectedIndex = value;
                    if (drpCode1.Visible)
                        drpCode1.SelectedIndex = value;
                    if (drpCode2.Visible)
                        drpCode2.SelectedIndex = value;
                }
            }
        }
        /// <summary>
        /// Returns -1 unless drpValue is the visible input, and the setter skips -1 the same way.
        /// </summary>
        public int ValueIndex
        {
            get
            {
                if (drpValue.Visible)
                    return drpValue.SelectedIndex;
                else
                    return -1;
            }
            set
            {
                if (value != -1)
                    drpValue.SelectedIndex = value;
            }
        }
        /// <summary>
        /// ValueText and the date properties are direct accessors to the text boxes and do not
        /// trigger ViewSet.
        /// </summary>
        public string ValueText
        {
            get { return txtValue.Text; }
            set { txtValue.Text = value; }
        }
        public string ValueFDate
        {
            get { return txtFDate.Text; }
            set { txtFDate.Text = value; }
        }
        public string ValueTDate
        {
            get { return txtTDate.Text; }
            set { txtTDate.Text = value; }
        }
        public string TableName
        {
            get { return _TableName; }
            set { _TableName = value; }

        }
        #endregion


        #region "选择取值事件"
        /// <summary>
        /// A column change triggers ViewSet, so the previous column's inputs do not leak into the
        /// new condition.
        /// </summary>
        private void drpField_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ViewSet();
        }
        #endregion

        #region "视图设置"
        private void ViewSet()
        {
            // Everything is hidden and emptied first, so after any case at most one operator list
            // is visible.
            drpCode.Visible = false;
            drpCode1.Visible = false;
            drpCode2.Visible = false;
            txtValue.Visible = false;
            drpValue.Visible = false;
            tblDate.Visible = false;
            txtValue.Text = "";
            drpValue.Items.Clear();
            txtFDate.Text = "";
            txtTDate.Text = "";
            // The defaults are reset here because the xslb and pylbm cases rebind with their own
            // column names.
            drpValue.DataTextField = "name";
            drpValue.DataValueField = "id";

            // xh, byzh and xwzh use drpCode with text. xb, xbm, xslb and pylbm use drpCode2 with a
            // value list. csrq uses the date table, the empty placeholder uses nothing, and any
            // other id uses drpCode1 with text.
            switch (drpField.SelectedValue)
            {
                case "":
                    return;
                case "xh":
                    drpCode.Visible = true;
                    txtValue.Visible = true;
                    return;
                case "xb":
                    drpValue.Items.Clear();
                    drpValue.Items.Add(new ListItem("男", "男"));
                    drpValue.Items.Add(new ListItem("女", "女"));

                    drpValue.Visible = true;

                    drpCode2.Visible = true;
                    return;
                case "xbm":
                    drpValue.Items.Clear();
                    // The same two labels as the xb case, but stored with values 1 and 2 instead
                    // of the label text.
                    drpValue.Items.Add(new ListItem("男", "1"));
                    drpValue.Items.Add(new ListItem("女", "2"));
                    drpValue.Visible = true;

                    drpCode2.Visible = true;
                    return;
                case "xslb":
                    drpValue.Items.Clear();
                    // Lookup items are read from the database on each ViewSet call, with codes as
                    // values and names as text, ordered by code.
                    drpValue.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select xslbm,xslb from dm_xslb order by xslbm");
                    drpValue.DataTextField = "xslb";
                    drpValue.DataValueField = "xslbm";
                    drpValue.DataBind();
                    drpValue.Visible = true;

                    drpCode2.Visible = true;
                    return;
                case "csrq":
                    tblDate.Visible = true;
                    return;
                case "byzh":
                    drpCode.Visible = true;
                    txtValue.Visible = true;
                    return;
                case "xwzh":
                    drpCode.Visible = true;
                    txtValue.Visible = true;
                    return;
                case "pylbm":
                    drpValue.Items.Clear();
                    drpValue.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select LQLBM,LQLB from dm_lqlb order by LQLBM");
                    drpValue.DataTextField = "LQLB";
                    drpValue.DataValueField = "LQLBM";
                    drpValue.DataBind();
                    drpValue.Visible = true;

                    drpCode2.Visible = true;
                    return;

                default:
                    txtValue.Visible = true;

                    drpCode1.Visible = true;
                    return;
            }

        }
        #endregion

        #region "数据绑定"
        /// <summary>
        /// Clears and refills the column list with the placeholder followed by the qualifying
        /// common_table_field rows for TableName, then optionally restores the saved selection.
        /// </summary>
        public void BindField(bool bAutoIni)
        {
            ViewSet();
            drpField.Items.Clear();
            ListItem item;
            item = new ListItem();
            item.Value = "";
            item.Text = "---选择条件---";
            drpField.Items.Add(item);
            DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select fieldid,fieldname,bz from common_table_field where tableid='" + DbConfig.SafeSql(_TableName) + "' and isnull(fieldsel,'')='' and fieldtype='1'").Tables[0];
            foreach (DataRow dr in dt.Rows)
            {
                item = new ListItem(dr["fieldname"].ToString(), dr["fieldid"].ToString());
                drpField.Items.Add(item);
            }
            tblDate.Visible = false;
            // Restore must follow the fill, since Field can only select an existing item.
            if (bAutoIni)
                AutoIni();
            // Written on every call, so a bind with false turns off saving for later QuerySql
            // reads.
            SaveAutoCookie(bAutoIni);
        }
        /// <summary>
        /// Field is applied first because its ViewSet would clear anything set before it. Missing
        /// subkeys or non-numeric indexes throw.
        /// </summary>
        private void AutoIni()
        {
            HttpCookie cookie;
            cookie = Request.Cookies["SeachSeljxs"];
            if (cookie != null)
            {
                this.Field = cookie.Values["field"].ToString();
                this.CodeIndex = int.Parse(cookie.Values["codeindex"].ToString());
                this.ValueIndex = int.Parse(cookie.Values["valueindex"].ToString());
                this.ValueText = cookie.Values["valuetext"].ToString();
                this.ValueFDate = cookie.Values["valuefdate"].ToString();
                this.ValueTDate = cookie.Values["valuetdate"].ToString();
            }
        }
        private void SaveSelCookie()
        {
            // Index subkeys hold -1 for hidden lists, which the setters then ignore on restore.
            HttpCookie cookie = new HttpCookie("SeachSeljxs");
            cookie.Values.Add("field", this.Field);
            cookie.Values.Add("codeindex", this.CodeIndex.ToString());
            cookie.Values.Add("valueindex", this.ValueIndex.ToString());
            cookie.Values.Add("valuetext", this.ValueText);
            cookie.Values.Add("valuefdate", this.ValueFDate);
            cookie.Values.Add("valuetdate", this.ValueTDate);
            Response.AppendCookie(cookie);
        }
        private void SaveAutoCookie(bool bAutoIni)
        {
            HttpCookie cookie = new HttpCookie("SeachSeljxsAuto");
            cookie.Values.Add("auto", bAutoIni.ToString());
            Response.AppendCookie(cookie);
        }
        /// <summary>
        /// Returns false without an auto cookie. A malformed flag throws in bool.Parse.
        /// </summary>
        private bool GetAutoCookie()
        {
            HttpCookie cookie;
            cookie = Request.Cookies["SeachSeljxsAuto"];
            if (cookie != null)
                return bool.Parse(cookie.Values["auto"].ToString());
            return false;
        }
        #endregion

    }
}
