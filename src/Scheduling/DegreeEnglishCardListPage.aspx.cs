/*
 * Lists exam card records from yytk_bxcj joined with student data in xj for the session picked in
 * ExamSessionList, narrowed by college, student number and a card-number range. The grid is filled
 * only through BindData, which sort, paging, delete, cancel and export actions call; it rebuilds
 * the query with BiuldSQL and restores the sort order and page index kept in Session. Checked rows
 * can be sent to a print page, records deleted together with their py_xwyykcap rows, and the full
 * result exported as a DBF file.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using LogicLayer;
using Nsoft.Common;

namespace Gmis.Scheduling
{
	public class DegreeEnglishCardListPage : Nsoft.Common.PageBase
	{
        protected System.Web.UI.WebControls.ImageButton BtnCancel;
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.WebControls.LinkButton cmdAdd;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.DataGrid dgData;

        protected System.Web.UI.WebControls.DropDownList LanguageList;
		protected System.Web.UI.WebControls.TextBox StudentIdText;
        protected System.Web.UI.WebControls.LinkButton linkPrint;
        protected System.Web.UI.WebControls.TextBox StartCardText;
        protected System.Web.UI.WebControls.TextBox EndCardText;
        protected System.Web.UI.WebControls.DropDownList ExamSessionList;
        protected System.Web.UI.WebControls.DropDownList CampusList;
        protected System.Web.UI.WebControls.DropDownList CollegeList;
        protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Only the filter lists are bound on first load; the grid stays empty until an action
			// calls BindData.
			if(!IsPostBack)
			{
                BindTerm();
                BindXQ();
                BindYX();
				BindYzjb();				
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
            this.BtnCancel.Click += new System.Web.UI.ImageClickEventHandler(this.BtnCancel_Click);
            this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
        #region 方法
        /// <summary>
        /// Doubles each single quote for use inside a quoted SQL literal; null is returned as null.
        /// </summary>
        private static string SqlValue(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }
		private void GetStudentInfo(string id)
		{
			Hashtable ht=DataQueryClass.GetaStudentForAll(id);

		}

		/// <summary>
		/// 隐藏编辑列表
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Hides the tbedit table that cmdAdd_Click makes visible; the page must contain a
			// table with that id.
			HtmlTable htbl=(HtmlTable)this.Page.FindControl("tbedit");
			htbl.Visible=false;
		}
		private void BindXQ()
        {
            string sql = "select dm,dmmc from dm_xq";
            DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql).Tables[0];
            CampusList.DataSource = dt;
            CampusList.DataTextField = "dmmc";
            CampusList.DataValueField = "dm";
            CampusList.DataBind();
            CampusList.Items.Insert(0, new ListItem("--请选择--", ""));
        }
        private void BindYX()
        {
            string sql = "select xsbh,xsmc from py_xs";
            DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql).Tables[0];
            CollegeList.DataSource = dt;
            CollegeList.DataTextField = "xsmc";
            CollegeList.DataValueField = "xsbh";
            CollegeList.DataBind();
            CollegeList.Items.Insert(0, new ListItem("--请选择--", ""));
        }

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			HtmlTable htbl=(HtmlTable)this.Page.FindControl("tbedit");
			htbl.Visible=true;
		}
        private void BindTerm()
        {
            // No blank item is added, so when sessions exist the highest kqbh is selected and
            // BiuldSQL's session filter has a value.
            ExamSessionList.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select kqbh,kqmc from yytk_kq order by kqbh desc");
            ExamSessionList.DataTextField = "kqmc";
            ExamSessionList.DataValueField = "kqbh";
            ExamSessionList.DataBind();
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
			cb=(LinkButton)e.Item.FindControl("LinkButton1");
			// The confirm returns false on cancel, which stops the delete postback.
			if (cb!=null)
				cb.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}
		private void BindYzjb()
		{
            // Keeps codes whose first character sorts below '2', then appends a fixed entry valued
            // 99 at the end and a blank at index 0, so the blank shows first.
            LanguageList.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, "select yzjbbm,yzjb from  dm_yzjb where left(yzjbbm,1)<'2' order by yzjbbm");
			LanguageList.DataTextField  = "yzjb";
			LanguageList.DataValueField = "yzjbbm";
			LanguageList.DataBind();
			LanguageList.Items.Insert(LanguageList.Items.Count,new ListItem("其它语种","99"));
			LanguageList.Items.Insert(0,new ListItem("--请选择--",""));
		}
		private void BindData()
		{
            // BiuldSQL is called anew each time, so the grid reflects the current filter boxes
            // rather than those of an earlier query.
            DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,this.BiuldSQL()).Tables[0].DefaultView;
			lblNum.Text="记录数共有：("+dv.Count+")条";

            // Sort and page come from Session keys set by the sort and paging handlers; an empty
            // sort leaves the SQL order by zkzh in place.
            dv.Sort = DataQueryClass.IsNull(Session["sortxwyyzkzlist"],"").ToString();
            dgData.CurrentPageIndex=int.Parse(DataQueryClass.IsNull(Session["pagexwyyzkzlist"],"0").ToString());
            dgData.DataSource=dv;
            // If the saved page index lies past the end, for instance page index 4 after a filter
            // leaves two pages, DataBind throws and the grid is rebound at PageCount-1, here 1.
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

		private string BiuldSQL()
		{
			string sql;
            // The major name is looked up by joining the first character of xsfl with zydm to form
            // the v_zy id.
            sql = "select a.xh,a.xm,b.xb,b.nj,yxmc=(select xsmc from py_xs where xsbh=b.yxsh),zymc=(select zymc from v_zy where id=left(b.xsfl,1)+b.zydm),";
            sql += " b.sfzh sfzh,a.zkzh";
			sql+=" from yytk_bxcj a,xj b where b.xh=a.xh";
			if (CollegeList.SelectedValue!="")        
                sql+=" and b.yxsh='"+SqlValue(CollegeList.SelectedValue)+ "'";
			if (StudentIdText.Text.Trim()!="")
				sql+=" and a.xh='"+SqlValue(StudentIdText.Text.Trim())+"'";
            // Card bounds are compared as strings, which matches numeric order only for numbers of
            // equal length, e.g. 103150001 to 103150050.
            if (StartCardText.Text != "")
                sql += " and a.zkzh>='" + SqlValue(StartCardText.Text.Trim()) + "'";
            if (EndCardText.Text != "")
                sql += " and a.zkzh<='" + SqlValue(EndCardText.Text.Trim()) + "'";
            // The session filter is added on every call, unlike the optional filters above.
            sql += " and a.kqbh='" + SqlValue(ExamSessionList.SelectedValue) + "'";
            return sql + " order by a.zkzh";
		}
      /// <summary>
      /// Joins the first-cell text, the student number in this grid, of each row whose chkSel is
      /// checked, comma-separated with the trailing comma trimmed; returns an empty string when
      /// none are checked.
      /// </summary>
      private string GetChkID()
				{
					int i=0;
					string strID="";
					for (i=0 ; i<dgData.Items.Count;i++)
					{
						DataGridItem li=dgData.Items[i];
						CheckBox cb=(CheckBox)li.FindControl("chkSel");
						if (cb.Checked)
							strID=strID+li.Cells[0].Text+",";
					}
					if (strID!="")
						strID=strID.Substring(0,strID.Length-1);
					return strID;
				}
		#endregion
		#region  事件

		/// <summary>
		/// 排序
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
            // Clicking the same column toggles: first click stores "zkzh", second "zkzh desc"; a
            // third compares "zkzh desc" with "zkzh", finds them unequal and returns to ascending.
            if (DataQueryClass.IsNull(Session["sortxwyyzkzlist"],"").ToString()==e.SortExpression)
                Session["sortxwyyzkzlist"]=e.SortExpression+" desc";
            else
                Session["sortxwyyzkzlist"]=e.SortExpression;
			BindData();
		}

		/// <summary>
		/// 翻页
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
            // The page index is kept in Session so later rebinds, such as after a delete, stay on
            // that page.
            Session["pagexwyyzkzlist"]=e.NewPageIndex;
			BindData();
		}
		/// <summary>
		/// 修改
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
		
		}

		/// <summary>
		/// 删除
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
           string sql;
            // The student number comes from the row's first cell; one batch deletes the yytk_bxcj
            // record and the student's py_xwyykcap rows for the selected session.
            sql = "delete yytk_bxcj where XH='" + SqlValue(((TableRow)e.Item).Cells[0].Text) + "' and kqbh='"+SqlValue(this.ExamSessionList.SelectedValue)+"' delete py_xwyykcap where XH='"
                + SqlValue(((TableRow)e.Item).Cells[0].Text) + "' and kqbh='" + SqlValue(this.ExamSessionList.SelectedValue) + "'";
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sql);
			BindData();
		}
        /// <summary>
        /// Returns the index of the first item whose trimmed value equals the trimmed sval, or 0
        /// when none matches, which looks the same as a match on the first item.
        /// </summary>
        private int GetListIndex(DropDownList alist, string sval)
        {
            int result = 0;
            for (int i = 0; i < alist.Items.Count; i++)
            {
                if (alist.Items[i].Value.Trim() == sval.Trim())
                {
                    result = i;
                    break;
                }
            }
            return result;
        }

        private void BtnCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Runs the query with the current filter values and fills the grid.
            this.BindData();
        }
        /// <summary>
        /// The DBF file is written with a fixed name into a new folder of its own under ../out,
        /// so exports do not share a file. The query is re-run so that the file holds every matching row, not just
        /// the current page.
        /// </summary>
        private void lnkToExcel_Click(object sender, System.EventArgs e)
        {
            this.BindData();
            string exportDir = Guid.NewGuid().ToString("N");
            System.IO.Directory.CreateDirectory(Server.MapPath("../out/" + exportDir + "/"));
            DbFileMapDataSet dbfConvert = new DbFileMapDataSet(Server.MapPath("../out/" + exportDir + "/"), "学位英语", DbFileMapDataSet.TableType.PyXwyyk);
            DataSet ds = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, this.BiuldSQL());
            string path = "";
            // Convert reports success as a bool; only then is a script written into the response
            // that opens the file's URL under PageBase.UrlBase.
            if (dbfConvert.Convert(ds))
            {
                path = PageBase.UrlBase + "/out/" + exportDir + "/学位英语.dbf";
                Response.Write("<script language=javascript>window.open('" + path + "')</script>");
            }
            else
                PageCtrl.ShowMessage(this, "导出失败，请联系管理员!");
        }
        private void linkPrint_Click(object sender, System.EventArgs e)
        {

            string strID = "";
            strID = GetChkID();

            if (strID == "")
                Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
            else
            {
                // The checked student numbers go to the print page through Session["xh"], while
                // the session code travels in the print window's query string.
                Session["xh"] = strID.ToString();
                this.Page.RegisterStartupScript("1","<script language=javascript>window.open('applyPrint_zkz.aspx?xq="+ExamSessionList.SelectedValue +"')</script>");
            }
           
        }

		#endregion
    }
}
