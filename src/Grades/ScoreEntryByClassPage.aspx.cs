/*
 * Lets the user pick one of their current-term class offerings that has no recorded scores yet,
 * type a score for each enrolled student into the grid, check the entries and save them. BindDrop
 * fills the class list and BindData loads the selected class's students. CheckCj validates the
 * grid's text boxes and shows totals. Linkbutton2_Click calls CheckCj first, then writes one py_cj
 * row per grid row and runs a stored procedure, all inside one transaction.
 */
namespace Gmis.Grades
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;
	using System.Web.Security;
	using Nsoft.Common;
	using GmisData;
	using LogicLayer;

	public class ScoreEntryByClassPage : Nsoft.Common.PageBase
	{
	    protected System.Web.UI.WebControls.TextBox txtCJ;
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.DropDownList drobj;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.Label lblcj;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.LinkButton Linkbutton2;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.Label lblCtermname;
		protected System.Web.UI.WebControls.Label lblCtermcode;
		protected System.Web.UI.HtmlControls.HtmlTable tbl1, Table2;
        private LogicLayer.py_cjDetails details =new py_cjDetails ();
        private LogicLayer.Grade cj =new Grade ();

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Binding only on the first request lets typed scores survive postbacks through view
			// state, because rebinding would recreate the text boxes.
			if(!Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}

		}

		/// <summary>
		/// Doubles single quotes so a value can sit inside a quoted SQL literal; null becomes an
		/// empty string.
		/// </summary>
		private static string SqlText(string s)
		{
			return s == null ? "" : s.Replace("'", "''");
		}

		private void BindDrop()
		{
		    // Lists current-term offerings whose jsbh equals the logged-in user id and which have
		    // no py_cj row yet; a missing session id becomes an empty string.
		    string sql = " select id,bjmc from py_kkbj a,v_current_term b "
				+ " where a.termcode = b.termcode "
				+ " and jsbh='" + SqlText(ts.IsNull(Session["Gmis_LoginUserId"], "").ToString()) +"'"
				+ " and id not in(select bjid from py_cj where py_cj.bjid=a.id)";
			drobj.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text ,sql).Tables[0].DefaultView;
			drobj.DataTextField ="bjmc";
			drobj.DataValueField ="id";
			drobj.DataBind();
		}
		private void BindData()
		{
			DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0].DefaultView;
			lblNum.Text = "(共:"+dv.Table.Rows.Count.ToString()+"人)";
			// The page index comes from the "page" session key, which this page reads but never
			// writes; a missing key means 0.
			dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["page"],"0").ToString());
			dv.Sort = ts.IsNull(Session["cjlrbjsort"],"").ToString();
			dgData.PageSize = int.Parse(PageBase.sPageSize);
			dgData.DataSource = dv;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// A stored index past the last page makes DataBind throw, so the grid falls back
				// to the last page; for example, a stored index 4 with 3 pages binds index 2.
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}
		}
		public String BuildSQL()
		{
			// Returns the students enrolled in the selected offering, excluding those whose xsfl
			// starts with 1 or 2, ordered by xh.
			String sql = "select a.id,a.xh,b.xm,b.yxsh,b.zydm,a.lb,a.bjid from py_kkbj_xkjg a,xj b  ";
			sql += "where a.xh=b.xh ";
			sql += " and left(b.xsfl,1)<>1 and left(b.xsfl,1)<>2";
			sql += " and a.bjid='" + SqlText(this.drobj.SelectedValue) + "'";
			return sql + " order by a.xh";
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
			this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
			this.Linkbutton2.Click += new System.EventHandler(this.Linkbutton2_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have a negative ItemIndex, so only data rows get the
			// hover highlight.
			if (e.Item.ItemIndex >= 0)
			{				
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void Linkbutton2_Click(object sender, System.EventArgs e)
		{		
			int i = 0;
			
			string lb = "";
			string termcode = "";
			//读取当前学期
            DataTable dt2 = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from v_current_term").Tables[0];
			// If v_current_term returns no row, termcode stays an empty string.
			if(dt2.Rows.Count>0)
				termcode = dt2.Rows[0]["termcode"].ToString();
			// Nothing is written unless every score passes CheckCj. CheckCj also rejects an empty
			// grid, so the loop runs at least once and ics is set before the procedure parameters
			// read it.
			if(!CheckCj())  return;

			py_kkbjDetails ics = new py_kkbjDetails();
			ClassOfferingLogic ic = new ClassOfferingLogic();
			py_kkbj_xkjgDetails ico = new py_kkbj_xkjgDetails(); 
			xjDetails isz = new xjDetails();
			ClassEnrollmentLogic py = new ClassEnrollmentLogic();
			Student2 sz = new Student2();
			
			SqlConnection conn = new SqlConnection (DbConfig.GetSetting());

			conn.Open();
			// All inserts and the stored procedure share this transaction, so any exception rolls
			// all of them back together.
			SqlTransaction tran = conn.BeginTransaction();
			try
			{
				for(i =0;i<dgData.Items.Count;i ++)
				{
					// The seventh cell's text names the record whose xh, bjid and lb drive the
					// lookups below. The py_pyjh query is passed the transaction because it runs
					// on the same open connection.
					TextBox cj = (TextBox) dgData.Items[i].FindControl("txtCJ"); 
					// CheckCj has already replaced blanks with "0" and checked the 0–100 range, so
					// the conversion succeeds; a score of 0 gives lb "3" and any other score "1".
					lb  = Convert.ToInt32(cj.Text)==0?"3":"1";
					
					//获取公共选修课的详情
					ico  = py.GetDetails (dgData.Items[i].Cells[6].Text);
					
					//获取课程的课程详情
					ics  = ic.GetDetails (ico.bjid);
					
					//获取学生的学籍详情
					isz  = sz.GetDetails (ico.xh);
					
					//获取学生是否选修此课程
					DataTable dtpy = SqlData.ExecuteDataset(tran,CommandType.Text,"select * from py_pyjh where xh='"+ SqlText(ico.xh) +"' and kcbh='"+SqlText(ics.kcbh)+"'").Tables [0];

                    // Worked example: a score of 75 on a course with kcxf 2 stores kcxf 2, while
                    // 55 stores 0. xwbj is '1' whenever the course credit is above 0, whatever the
                    // score. xxxq and xwk come from the student's py_pyjh row (xwk takes its
                    // kclx), or fall back to 0.
                    String Insert = " insert into py_cj(xh,termcode,xxxq,kcbh,bjid,cj,kcxf,cjsx,kslx,xklx,xwbj,xwk) values ";
                    Insert += " ('" + SqlText(ico.xh) + "'," + termcode + "," + ((dtpy.Rows.Count > 0) ? dtpy.Rows[0]["xxxq"].ToString() : "0") + ",";
                    Insert += "'" + SqlText(ics.kcbh) + "'," + ico.bjid + "," + cj.Text + ",";
                    Insert += (int.Parse(cj.Text) >= 60?ics.kcxf:"0") + ",'0','";
                    Insert += lb + "','" + SqlText(ico.lb) + "','";
                    Insert += (decimal.Parse(ics.kcxf)>0 ?"1":"0") + "','";
                    Insert += ((dtpy.Rows.Count > 0) ? SqlText(dtpy.Rows[0]["kclx"].ToString()) : "0") + "'";
                    Insert += ")";

					SqlData.ExecuteNonQuery(tran,CommandType.Text,Insert);

                
				}

                // Runs once after the loop, using the course code of the last row processed.
                SqlParameter[] parms = new SqlParameter[]{new SqlParameter("@termcode",SqlDbType.Int),
                                                            new SqlParameter("@kcbh1",SqlDbType.VarChar)};
				parms[0].Value = termcode;
				parms[1].Value = ics.kcbh;
				SqlData.ExecuteNonQuery(tran,CommandType.StoredProcedure,"p_py_gghxfjs_kc",parms);

				tran.Commit ();
				PageCtrl.ShowMessage(this,"保存成功");
                // Rebinding the list after the commit drops the saved class, because it now has
                // py_cj rows; BindData then loads the new selection.
                BindDrop();
				BindData();
				
			}
			catch(Exception ex)
			{
				// The rollback discards every insert from this click, so a failing row leaves the
				// class with no scores and still in the list.
				tran.Rollback();
				PageCtrl.ShowMessage(this,"保存出错!错误信息:"+ex.Message);
			}
			finally
			{

				conn.Close();

			}
	

		}

		/// <summary>
		/// Reports whether Convert.ToInt32 accepts the text: "85" gives true, while "8.5" and ""
		/// give false; a null string converts to 0 and gives true.
		/// </summary>
		public bool CtypeInt(string s)
		{
			int i = 0;
			try
			{

				i = Convert.ToInt32(s);

				return true;				
			}
			catch
			{
				return false;
			}
		}

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{

			TextBox cjtxtbox = (TextBox)e.Item.FindControl("txtcj");
			// In the browser, Enter gets Tab's key code so focus moves on instead of submitting;
			// items without the text box, such as the header, are skipped.
			if(cjtxtbox!=null)
				cjtxtbox.Attributes.Add( "Onkeydown","if(event.keyCode==13){ event.keyCode=9}" );
		}

		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
			// Only validates and shows totals; nothing is saved.
			CheckCj();

		}

	    private bool CheckCj()
		{
			// An empty grid fails here, which also keeps the average below from dividing by zero.
			if(dgData.Items.Count<=0)return false;

			int zcj = 0;
			int pjcj = 0;
			for(int i =0;i<dgData.Items.Count;i ++)
			{
				TextBox cj = (TextBox) dgData.Items[i].FindControl("txtCJ"); 
				// Blank boxes are written back as "0", so they count as absent and are saved as 0.
				if(cj.Text == "")cj.Text = "0";
				
				zcj += CtypeInt(cj.Text) ? Convert.ToInt32 (cj.Text) : 0;
				TextBox txtcj = (TextBox) dgData.Items[i].FindControl("txtCJ");

				// The first box that is not an integer or lies outside 0–100 is marked and ends
				// the check; rows before it keep the colors just set.
				if(!CtypeInt(txtcj.Text) || Convert.ToInt32(txtcj.Text)<0||Convert.ToInt32(txtcj.Text)>100)
				{
					txtcj.BackColor = Color.YellowGreen;
					PageCtrl.ShowMessage(this,"考核成绩出现非法数据(绿色标记部分)，请修正!");
					return false;
				}
				// Scores from 1 to 59 are shown red; 0 and 60–100 are shown white.
				if(Convert.ToInt32(txtcj.Text) < 60 && Convert.ToInt32(txtcj.Text) > 0)
					txtcj.BackColor = Color.Red;
				else 
					txtcj.BackColor = Color.White;

				// A score of zero replaces the text of the row's fifth cell with the absence
				// marker in red.
				if(txtcj.Text == "0" || txtcj.Text == "")
				{
					dgData.Items[i].Cells[4].ForeColor = Color.Red;
					dgData.Items[i].Cells[4].Text = "旷考";
				}
			}

			lblcj.Text = "学生总成绩:" + zcj.ToString() + "分";
			// This is integer division over the grid's items, which are the current page's rows
			// only; for example, a total of 250 over 3 rows gives 83.
			pjcj = zcj / dgData.Items.Count;
			lblcj.Text += "    平均成绩:" + pjcj.ToString() + "分";

            return true;
		}

		
		
	}
}
