/*
 * Lets staff assign exam card numbers (zkzh) in yytk_bxcj to students of one exam session chosen
 * in dlistxq, and clear or delete those assignments. Page_Load fills the filter lists once.
 * BindGrid then lists students filtered by session, campus, college and assigned or unassigned
 * state, and ends by calling GetMaxZjh9, which proposes the next free number in CardNumberText.
 * The assign handlers write CardNumberText to a row, raise it by one and rebind. Writes and
 * deletes on yytk_bxcj are keyed on both student number and the selected session, and values
 * pasted into SQL text go through SqlValue.
 */
using System;

using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using LogicLayer;
using Nsoft.Common;
using System.Text;

namespace Gmis.Scheduling
{
	public class DegreeEnglishCardAssignPage : Nsoft.Common.PageBase
    {
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.TextBox AssignedStudentIdText;
        protected System.Web.UI.WebControls.DropDownList DegreeTypeList;
        
        protected System.Web.UI.WebControls.DropDownList GradeList;

        protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
        protected System.Web.UI.WebControls.RadioButton rdoyp;
        protected System.Web.UI.WebControls.RadioButton rdowp;

        protected System.Web.UI.WebControls.LinkButton btnSave;

        protected System.Web.UI.WebControls.Button btnDel1;
        protected System.Web.UI.WebControls.Button btnDelXs1;
        protected System.Web.UI.WebControls.DropDownList CollegeList;
   
        protected System.Web.UI.WebControls.Button AutoAssignButton;
        protected System.Web.UI.WebControls.Button DeleteCardButton;
        protected System.Web.UI.WebControls.TextBox CardNumberText;
        protected System.Web.UI.WebControls.DropDownList dlistxq;
        protected System.Web.UI.WebControls.DropDownList CampusList;
        protected System.Web.UI.WebControls.ImageButton btnDelXs;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Lists are bound only on the first request; on postbacks their selections return from
			// view state. BindTerm must run before BindGrid, because BindGrid and GetMaxZjh9 read
			// dlistxq.SelectedValue, which defaults to the first session when no item is chosen.
			if (!this.Page.IsPostBack)
			{
                BindDrop();
                BindTerm();
                BindXq();
				BindGrid();
			}
		}
        #region 
        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. a'b
        /// becomes a''b; null is returned as null.
        /// </summary>
        private static string SqlValue(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }
        private void BindDrop()
        {
            // College code and name are derived per student through xj and py_xs, so only colleges
            // with at least one student in yytk_bxcj are offered; distinct collapses repeats.
            string sql = "select distinct yxdm=(select yxsh from xj where xh=a.xh),yxmc=(select xsmc from py_xs where xsbh=(select yxsh from xj where xh=a.xh)) from yytk_bxcj a ";
            DataTable dt= SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql).Tables[0];
            CollegeList.DataSource = dt;
            CollegeList.DataTextField = "yxmc";
            CollegeList.DataValueField = "yxdm";
            CollegeList.DataBind();
            // The blank first item means no college filter in BindGrid.
            CollegeList.Items.Insert(0,new ListItem("--请选择--",""));

            GradeList.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select distinct nj from xj order by nj");
            GradeList.DataTextField = "nj";
            GradeList.DataValueField = "nj";
            GradeList.DataBind();
            GradeList.Items.Insert(0, new ListItem("--请选择--", ""));

            // Only categories whose xsfl starts with '1' are offered, and no blank item is added,
            // so the first category is selected by default.
            DegreeTypeList.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from dm_xslb where left(xsfl,1)='1'").Tables[0].DefaultView;
            DegreeTypeList.DataTextField = "xslb";
            DegreeTypeList.DataValueField = "xslbm";
            DegreeTypeList.DataBind();
        }
        private void BindTerm()
        {
            // Newest kqbh first and no blank item, so when the table has rows the highest session
            // code is selected by default.
            dlistxq.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select kqbh,kqmc from yytk_kq order by kqbh desc");
            dlistxq.DataTextField = "kqmc";
            dlistxq.DataValueField = "kqbh";
            dlistxq.DataBind();
        }
        private void BindXq()
        {
            CampusList.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from dm_xq");
            CampusList.DataTextField = "dmmc";
            CampusList.DataValueField = "dm";
            CampusList.DataBind();
            CampusList.Items.Insert(0, new ListItem("--请选择--", ""));
        }
		private void BindGrid()
		{
            // Each filter whose selected value is empty is skipped, so with all filters blank
            // every yytk_bxcj row joined to xj is listed.
            StringBuilder sbuilder = new StringBuilder();
            sbuilder.Append("select a.xh,a.xm,a.zkzh,");
            sbuilder.Append("zymc=(select mc from py_zy where zydm=a.zydm),b.nj from yytk_bxcj a,xj b where 1=1 and b.xh=a.xh");
            if (dlistxq.SelectedValue != "")
                sbuilder.Append(" and a.kqbh='" + SqlValue(dlistxq.SelectedValue) + "'");
            if (CampusList.SelectedValue != "")
                sbuilder.Append(" and a.ksdd='" + SqlValue(CampusList.SelectedValue) + "'");
            if (CollegeList.SelectedValue != "")
                sbuilder.Append(" and b.yxsh='" + SqlValue(CollegeList.SelectedValue) + "'");
            // Unassigned lists rows without a card number and enables only auto-assign; assigned
            // below does the reverse and enables only card deletion. If neither is checked no zkzh
            // filter is added and both buttons keep their earlier state.
            if (rdowp.Checked)
            {
                sbuilder.Append(" and a.zkzh is null");
                AutoAssignButton.Enabled = true;
                DeleteCardButton.Enabled = false;
            }
            if (rdoyp.Checked)
            {
                sbuilder.Append(" and a.zkzh is not null");
                AutoAssignButton.Enabled = false;
                DeleteCardButton.Enabled = true;
            }
            sbuilder.Append("  order by a.sfzh ");
            

            DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sbuilder.ToString()).Tables[0];
            // The count is the number of rows the query returned.
            lblNum.Text = "(共:" + dt.Rows.Count.ToString() + "人)";
            dgData.DataSource = dt.DefaultView;
            dgData.DataBind();
            // Runs after every rebind, so CardNumberText is reset from the database whenever the
            // grid refreshes, replacing whatever a handler left in it.
            GetMaxZjh9();
		}
        //得到准考证自动分配号码
        private void GetMaxZjh9()
        {
            // Card numbers are nine characters: this fixed prefix followed by a zero-padded
            // counter filling the rest.
            string startnum = "10315";
            // If the query or the parse throws, the exception is swallowed and CardNumberText
            // keeps its previous text.
            try
            {
                // Counter width: 9 - 5 = 4 digits.
                int zzj = 9 - startnum.Length;
                // Takes the largest four-character tail among this session's cards that start with
                // the prefix, or 0 when there are none. Example: highest card 103150042 gives 42,
                // num becomes 43, snum is "00043", its last four characters "0043" and the
                // proposal 103150043. A session with no cards yet starts at 103150001.
                int num = int.Parse(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select isnull(max(right(zkzh," + zzj.ToString() + ")),0) from yytk_bxcj where zkzh like '" + startnum + "%' and kqbh='" + SqlValue(this.dlistxq.SelectedValue) + "'").ToString());
                num++;
                string snum = "000" + num.ToString();
                // Only the last four characters of snum are kept, so the counter always fills
                // exactly the four remaining positions.
                startnum = startnum + snum.Substring(snum.Length - zzj,zzj);
                CardNumberText.Text = startnum;
            }
            catch
            {
            }
        }
        
        #endregion 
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
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.AutoAssignButton.Click += new System.EventHandler(this.zdbpzh_Click);
            this.DeleteCardButton.Click += new System.EventHandler(this.sczkzh_Click);
            this.btnDelXs.Click += new System.Web.UI.ImageClickEventHandler(this.btnDelXs_Click);
            this.rdowp.CheckedChanged += new System.EventHandler(this.rdowp_CheckedChanged);
            this.rdoyp.CheckedChanged += new System.EventHandler(this.rdoyp_CheckedChanged);
            this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

        private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindGrid();
        }
        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // ItemIndex is -1 for header, footer and pager items, so only data rows get the hover
            // highlight.
            if (e.Item.ItemIndex >=0)
            {
                e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
            }    

            LinkButton cb;
            // Returning false from the browser confirm cancels the postback, so the delete command
            // fires only when the user agrees.
            cb = (LinkButton)e.Item.FindControl("Linkbutton2");
            if (cb!=null)
            cb.Attributes.Add("onclick","return confirm('确定要删除该学生信息吗?')");
        
        }
       /// <summary>
		/// 分配准考证号
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
            // The row's data key is the student number used in the WHERE clauses below.
            string id = dgData.DataKeys[e.Item.ItemIndex].ToString();
            try
            {
               

               // Refuses a number already held by any student in this session; the early return
               // skips the final BindGrid, so CardNumberText keeps the clashing value for the user
               // to correct.
               if (SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text,
                    "select count(zkzh) from yytk_bxcj where zkzh='"+SqlValue(this.CardNumberText.Text.Trim())+"' and kqbh='"+SqlValue(this.dlistxq.SelectedValue)+"'").ToString()!="0")
                {
                    PageCtrl.ShowMessage(this,"学号分配重复，请核对后重新分配");

                    return;
                }
                SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
                    "update yytk_bxcj set zkzh='"+ SqlValue(this.CardNumberText.Text)+"'"
                    + " where xh='" + SqlValue(id) + "' and kqbh='"+SqlValue(this.dlistxq.SelectedValue)+"'");
                // Shows the new number in the row's txtfpzjh box and hides LinkButton1 so the row
                // reads as assigned.
                TextBox tbxXh = (TextBox)e.Item.FindControl("txtfpzjh");
                tbxXh.Text = CardNumberText.Text;
                if (CardNumberText.Text=="")
                    CardNumberText.Text="";
                else
                {
                    // Advances the proposal by one, e.g. 103150043 to 103150044; a non-numeric
                    // value throws here and ends in the error message. BindGrid below then
                    // recomputes CardNumberText from the database.
                    decimal num = decimal.Parse(CardNumberText.Text) + 1;
                    CardNumberText.Text = num.ToString();
                }
                LinkButton lb = (LinkButton)e.Item.FindControl("LinkButton1");
                lb.Visible = false;    
            }
            catch
            {
                PageCtrl.ShowMessage(this,"分配出错，请与管理员联系!");
            }
            BindGrid();
		}

		/// <summary>
		/// 删除
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Removes only the yytk_bxcj row of the selected session; the same student's rows for
			// other sessions stay.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"delete from yytk_bxcj where xh='"+SqlValue(dgData.DataKeys[e.Item.ItemIndex].ToString())+"' and kqbh='"+SqlValue(this.dlistxq.SelectedValue)+"'");
			BindGrid();
		}
        /// <summary>
        /// Joins the second-cell text of each row whose chkSel is checked into a comma-separated
        /// list such as "a,b", trimming the trailing comma; returns an empty string when nothing is
        /// checked. Every data row must contain a chkSel check box.
        /// </summary>
        private string GetChkID()
        {
            int i = 0;
            string strID = "";
            for (i = 0; i < dgData.Items.Count; i++)
            {
                DataGridItem li = dgData.Items[i];
                CheckBox cb = (CheckBox)li.FindControl("chkSel");
                if (cb.Checked)
                    strID = strID + li.Cells[1].Text + ",";
            }
            if (strID != "")
                strID = strID.Substring(0, strID.Length - 1);
            return strID;
        }
        //删除
        private void btnDelXs_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            string strID = "";
            strID = GetChkID();
            // For an empty string Split yields one empty entry; the check below keeps that from
            // reaching the database.
            string[] arrBook = strID.Split(',');

            if (strID == "")
                Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
            else
            {
                // One delete per selected student, each limited to the selected session.
                for (int i = 0; i < arrBook.Length; i++)
                    SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "Delete from yytk_bxcj where xh='" + SqlValue(arrBook[i]) + "' and kqbh='" + SqlValue(this.dlistxq.SelectedValue) + "'");                
            }
            BindGrid();
        }
        //已分配准考证
        private void rdoyp_CheckedChanged(object sender, System.EventArgs e)
        {
            BindGrid();
        }
        //未分配准考证
        private void rdowp_CheckedChanged(object sender, System.EventArgs e)
        {
            BindGrid();
        }
        /// <summary>
        /// Writes nothing itself: it reports success and rebinds, while assignments are stored by
        /// the assign handlers as they are made.
        /// </summary>
        private void btnSave_Click(object sender, System.EventArgs e)
        {
            PageCtrl.ShowMessage(this,"保存成功");
            BindGrid();
        }

        /// <summary>
        /// Clears xh in zs_xj for each checked id, a different table from the other handlers, with
        /// no session filter.
        /// </summary>
        private void btnDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            string strID = "";
            strID = GetChkID();
            string[] arrBook = strID.Split(',');

            if (strID == "")
                Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
            else
            {
                for (int i = 0; i < arrBook.Length; i++)
                    SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "update zs_xj set xh='' where id='" + SqlValue(arrBook[i]) + "'");
            }
            BindGrid();
        }
        //自动编排准考证
        private void zdbpzh_Click(object sender, System.EventArgs e)
        {
            // Numbers rows consecutively in grid order, which is by sfzh, starting from
            // CardNumberText: e.g. 103150043, 103150044 and so on.
            foreach (DataGridItem dri in this.dgData.Items)
            {
                string id = dgData.DataKeys[dri.ItemIndex].ToString();
                try
                {
                    // A clash stops the whole run at that row; rows before it keep their numbers
                    // and, because of the return, BindGrid is not called.
                    if (SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,
                        "select count(zkzh) from yytk_bxcj where zkzh='" + SqlValue(this.CardNumberText.Text.Trim()) + "' and kqbh='" + SqlValue(this.dlistxq.SelectedValue) + "'").ToString() != "0")
                    {
                        PageCtrl.ShowMessage(this, "学号分配重复，请核对后重新分配");

                        return;
                    }
                    SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "update yytk_bxcj set zkzh='" + SqlValue(this.CardNumberText.Text) + "'"
                        + " where xh='" + SqlValue(id) + "' and kqbh='" + SqlValue(this.dlistxq.SelectedValue) + "'");
                    TextBox tbxXh = (TextBox)dri.FindControl("txtfpzjh");
                    tbxXh.Text = CardNumberText.Text;
                    if (CardNumberText.Text == "")
                        CardNumberText.Text = "";
                    else
                    {
                        decimal num = decimal.Parse(CardNumberText.Text) + 1;
                        CardNumberText.Text = num.ToString();
                    }
                    LinkButton lb = (LinkButton)dri.FindControl("LinkButton1");
                    lb.Visible = false;
                }
                catch
                {
                    // The error ends only this row's attempt; the loop continues with whatever
                    // CardNumberText holds at that point.
                    PageCtrl.ShowMessage(this, "分配出错，请与管理员联系!");
                }
            }
            BindGrid();

        }
        //删除准考证
        private void sczkzh_Click(object sender, EventArgs e)
        {
            string strID = "";
            strID = GetChkID();
            string[] arrBook = strID.Split(',');

            if (strID == "")
                Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
            else
            {
                // Each statement text is a two-statement batch: it clears the card number in
                // yytk_bxcj and deletes the student's py_xwyykcap rows, both for the selected
                // session.
                for (int i = 0; i < arrBook.Length; i++)
                    SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "update yytk_bxcj set zkzh=null where xh='" + SqlValue(arrBook[i]) + "' and kqbh='" + SqlValue(this.dlistxq.SelectedValue) + "' delete py_xwyykcap where xh='" + SqlValue(arrBook[i]) + "' and kqbh='" + SqlValue(this.dlistxq.SelectedValue) + "'");
            }
            BindGrid(); 
        }
		
	}
}
