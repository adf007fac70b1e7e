/*
 * A Web Forms page that lists students' rows from yytk_bxcj for the term chosen in dlistxq, joined
 * to xj and filtered by college, student number and the PassedOnlyCheckBox. On first load it fills
 * the term and college lists, and the grid is bound only when the query button is clicked.
 * BindData reapplies the sort expression and page index kept in Session keys xwyyzkzdy and
 * xwyyzkzdypage. BiuldSQL and BuildParameters are always used as a pair. ArrangeButton runs
 * xwyyzshbp_proc for the term. linkPrint hands kqbh and the checked ids to xwyyzkzdy_print.aspx
 * through Session.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Belbedor.Common;
using LogicLayer;
using System.Text;
using System.Data.SqlClient;

namespace Gmis.DegreeEnglish
{
	public class AdmissionTicketPage : Belbedor.Common.PageBase
	{
		protected System.Web.UI.WebControls.DropDownList dlistxq;
		protected System.Web.UI.WebControls.ImageButton BtnCancel;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DropDownList CollegeDropDown;
		protected System.Web.UI.WebControls.CheckBox PassedOnlyCheckBox;
		protected System.Web.UI.WebControls.Button ArrangeButton;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected System.Web.UI.WebControls.TextBox StudentIdTextBox;
	
		/// <summary>
		/// The lists are filled only on the first request. On postback ViewState keeps them and the
		/// user's selections, and rebinding here would reset the selections to the first item.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!IsPostBack)
			{
				BindTerm();
				BindYX();
			}
		}
		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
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
			this.ArrangeButton.Click += new System.EventHandler(this.ArrangeButton_Click);
			this.dgData.ItemCreated+=new DataGridItemEventHandler(dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand+=new DataGridCommandEventHandler(dgData_UpdateCommand);
			this.dgData.DeleteCommand += new DataGridCommandEventHandler(dgData_DeleteCommand);
			this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		private void GetStudentInfo(string id)
		{
			Hashtable ht;
			ht = LogicLayer.DataQueryClass.GetaStudentForAll(id);
		}
		
		//取消
		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			System.Web.UI.HtmlControls.HtmlTable b = (HtmlTable)Page.FindControl("tbedit");
			b.Visible=false;
		}

		private void BindYX()
		{
			// College options come only from students present in yytk_bxcj. For each row, yxdm is
			// the student's non-blank yxsh from xj and yxmc is that code's name in py_xs, and
			// distinct collapses the repeats. SQL Server raises an error if a scalar subquery
			// returns more than one row for an xh.
			string sql = "select distinct yxdm=(select yxsh from xj where xh=a.xh and isnull(yxsh,'')<>''),yxmc=(select xsmc from py_xs where xsbh=(select yxsh from xj where xh=a.xh and isnull(yxsh,'')<>'')) from yytk_bxcj a";
			DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,sql).Tables[0];
			CollegeDropDown.DataSource=dt;
			CollegeDropDown.DataTextField="yxmc";
			CollegeDropDown.DataValueField="yxdm";
			CollegeDropDown.DataBind();
			// The empty-valued first item means no college filter, because BiuldSQL adds the yxsh
			// condition only when SelectedValue is not "".
			CollegeDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			System.Web.UI.HtmlControls.HtmlTable b = (HtmlTable)Page.FindControl("tbedit");
			b.Visible=true;
		}
		private void BindTerm()
		{
			// Sorting by kqbh descending makes the highest kqbh the default selection. There is no
			// blank item, so every query is filtered by a term whenever yytk_kq has rows.
			string sql="select kqbh,kqmc from yytk_kq order by kqbh desc";
			DataSet ds=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,sql);
			dlistxq.DataSource=ds;
			dlistxq.DataTextField="kqmc";
			dlistxq.DataValueField="kqbh";
			dlistxq.DataBind();
		}
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colours.
			if(e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			//绑定相应属性
			LinkButton lk = (LinkButton)e.Item.FindControl("LinkButton1");
			if(lk != null)
				lk.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}
		//刷新列表
		private void BindData()
		{	
			
			DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, BiuldSQL(), BuildParameters()).Tables[0].DefaultView;
			// The count is taken before paging, so it is the total across all pages.
			lblNum.Text = "记录数共有："+"("+dv.Count.ToString()+")"+"条";			
			//排序
			dv.Sort = LogicLayer.DataQueryClass.IsNull(Session["xwyyzkzdy"],"").ToString();
			dgData.CurrentPageIndex=int.Parse(LogicLayer.DataQueryClass.IsNull(Session["xwyyzkzdypage"],"0").ToString());
			dgData.DataSource=dv;	
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// If the stored page index is beyond the last page, DataBind throws and the grid
				// falls back to the last page. For example, stored page 5 with only 3 pages gives
				// index 2.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();	
			}

		}
		//生成查询语句
		private string BiuldSQL()
		{
			// zymc is looked up in v_zy by the first character of xsfl followed by zydm. For
			// example, xsfl 'B…' with zydm '0101' looks up id 'B0101'.
			string str="select a.xh,a.xm,b.xb,b.nj,yxmc=(select xsmc from py_xs where xsbh=b.yxsh),zymc=(select zymc from v_zy where id=left(b.xsfl,1)+b.zydm),";
			str += "+b.sfzh sfzh,a.zkzh,a.kscj,a.cxcj,a.zsbh";
			str+=" from yytk_bxcj a,xj b where b.xh=a.xh";
			if(PassedOnlyCheckBox.Checked)
				str += " and a.cxcj>='60'";
			// Each optional filter adds its placeholder only when its control has a value. The
			// term condition is appended unconditionally.
			if(CollegeDropDown.SelectedValue != "")
			str += " and b.yxsh=@yxsh";
			if(StudentIdTextBox.Text.Trim() != "")
			str += " and a.xh=@xh";
			str +=" and a.kqbh=@kqbh";
			str += " order by a.xh";
			return str;
		}
		/// <summary>
		/// All three parameters are always supplied, including ones the text may not reference.
		/// Because they bind by name, their order does not matter.
		/// </summary>
		private SqlParameter[] BuildParameters()
		{
			return new SqlParameter[] {
				new SqlParameter("@yxsh",CollegeDropDown.SelectedValue),
				new SqlParameter("@xh",StudentIdTextBox.Text.Trim()),
				new SqlParameter("@kqbh",dlistxq.SelectedValue)};
		}
		//排序
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice flips it to descending. "xh" becomes "xh desc", and
			// clicking again compares "xh desc" with "xh", so it goes back to "xh".
			if(LogicLayer.DataQueryClass.IsNull(Session["xwyyzkzdy"],"").ToString() == e.SortExpression)
				Session["xwyyzkzdy"] = e.SortExpression +" desc";
			else
				Session["xwyyzkzdy"] = e.SortExpression;
			BindData();
		}


		//分页
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The index is stored in Session so that BindData, which reads it on every rebind,
			// keeps the page across sorts, deletes and queries.
			Session["xwyyzkzdypage"]=e.NewPageIndex;
			BindData();			
		}
		
		//更新
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
		}

		//删除
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			
			string strsql="delete yytk_bxcj where XH=@xh and kqbh=@kqbh";
			// The student number is read from the text of the item's first cell, so the grid's
			// first column must render xh as plain cell text. The delete applies to the currently
			// selected term.
			SqlParameter[] param = {
				new SqlParameter("@xh",((TableRow)e.Item).Cells[0].Text),
				new SqlParameter("@kqbh",dlistxq.SelectedValue)};
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,strsql,param);
			BindData();
		}
		/// <summary>
		/// Returns the index of the first item whose trimmed value equals the trimmed sval. It
		/// returns 0 when nothing matches, which looks the same as a match on the first item.
		/// </summary>
		private int GetListIndex(DropDownList alist,string sval)
		{
			int ss = 0;
			for(int i=0;i<alist.Items.Count;i++)
			{
				if(alist.Items[i].Value.Trim()==sval.Trim())
				{
					ss = i;
					break;
				}
			}
			return ss;
		}

		//查询
		private void BtnCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// This button acts as the query action: it rebinds with the current filters and the
			// Session sort and page.
			BindData();
		}
		//导出DBF
		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			// Exports the same filtered query to a DBF file in a new directory under ../out. The
			// directory is named by a GUID, so separate exports do not overwrite each other. On
			// success it opens the file's URL in a new window.
			BindData();
			string exportDir = Guid.NewGuid().ToString("N");
			System.IO.Directory.CreateDirectory(Server.MapPath("../out/" + exportDir + "/"));
			DbFileMapDataSet dbmap = new DbFileMapDataSet(Server.MapPath("../out/" + exportDir + "/"),"学位英语",DbFileMapDataSet.TableType.DBF);
			DataSet ds = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, BiuldSQL(), BuildParameters());//生成语句
			string url = "";
			if(dbmap.Convert(ds))
			{
				url = PageBase.UrlBase+"/out/" + exportDir + "/学位英语.dbf";
				Response.Write("<script language=javascript>window.open('"+url+"')</script>");
			}
			else
	
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
		}
		//编排
		private void ArrangeButton_Click(object sender, System.EventArgs e)
		{
			// The success message and the rebind run only if the procedure returns without an
			// exception.
			SqlParameter[] param = {new SqlParameter("@kqbh",SqlDbType.VarChar)};
			param[0].Value=dlistxq.SelectedValue;
			try
			{
	
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.StoredProcedure,"xwyyzshbp_proc",param);
				PageCtrl.ShowMessage(this,"编排成功");
				BindData();
			}catch
			{
				
			}
		}

		private void linkPrint_Click(object sender, System.EventArgs e)
		{
			string strxh = "";
			strxh = PageCtrl.GetChkID(dgData);
			string stmp = strxh.ToString();
			// The selection string is split on commas.
			string[] sxh = stmp.Split(',');
			string sRtn="";
			for(int i = 0; i<sxh.Length;i++)
			{
				if(strxh == "")
				{				
					PageCtrl.ShowMessage(this,"请选择要打印的学生!");
				}
				else
				{
					
					Session["kqbh"]=dlistxq.SelectedValue;
					Session["xwyyzsh"]=strxh;
					// Every pass registers the script under the same key "1", and ASP.NET emits a
					// startup script only once per key, so one window opens. The two Session
					// values set just above are what the print page reads on load.
					this.Page.RegisterStartupScript("1","<script language=javascript>window.open('xwyyzkzdy_print.aspx')</script>");
				}
			}

		}
	}
}
