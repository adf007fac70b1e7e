/*
 * Lists rows of yytk_bxcj joined to student data in xj for one selected term, in a pageable and
 * sortable grid that can be narrowed by faculty and student ID, and lets the user delete a row or
 * export the result as a dBASE III file. On the first request the term, faculty and language lists
 * are filled from the database. The sort, paging, delete, cancel and export handlers each end in
 * BindData. BindData runs the text from BiuldSQL and reapplies the sort expression and page index
 * kept in session, so the grid follows the current list selections.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LogicLayer;
using Nsoft.Common;
using GmisData;

namespace Gmis.DegreeEnglish
{
	public class DegreeEnglishScoreQueryPage : PageBase
	{
		protected System.Web.UI.WebControls.DropDownList dlistxq;
		protected System.Web.UI.WebControls.ImageButton BtnCancel;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DropDownList LanguageList;
		protected System.Web.UI.WebControls.DropDownList FacultyList;
		protected System.Web.UI.WebControls.TextBox StudentIdBox;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
	
		/// <summary>
		/// Lists are filled only on the first request; on postbacks they keep their items and
		/// selections through view state, and BiuldSQL reads those selections.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!IsPostBack)
			{
				BindTerm();
				BindYX();
				BindYzjb();
			}
			
		}
		protected override void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
            
		}
		private void InitializeComponent()
		{
			// 
			// BtnCancel
			// 
			this.BtnCancel.Click += new System.Web.UI.ImageClickEventHandler(this.BtnCancel_Click);
			// 
			// cmdAdd
			// 
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			// 
			// lnkToExcel
			// 
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			// 
			// dgData
			// 
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			// 
			// Page
			// 
			this.Load += new System.EventHandler(this.Page_Load);

		}

		private void GetStudentInfo(string id)
		{
			Hashtable values=DataQueryClass.GetaStudentForAll(id);
		}

		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			HtmlTable  table1 = (HtmlTable)this.Page.FindControl("tbedit"); 
			table1.Visible=false;	
		}
		private void BindYX()
		{
			// Faculties come only from students who have rows in yytk_bxcj; distinct collapses the
			// repeats the per-row subqueries produce.
			string sql="select distinct yxdm=(select yxsh from xj where xh=a.xh),yxmc=(select xsmc from py_xs where xsbh=(select yxsh from xj where xh=a.xh)) from yytk_bxcj a ";
			DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql).Tables[0];
			FacultyList.DataSource=dt;
			FacultyList.DataTextField="yxmc";
			FacultyList.DataValueField="yxdm";
			this.FacultyList.DataBind();
			// The empty-valued item at index 0 makes BiuldSQL skip the faculty filter.
			FacultyList.Items.Insert (0,new ListItem ("--请选择--",""));
		}
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			HtmlTable  table1 = (HtmlTable)this.Page.FindControl("tbedit"); 
			table1.Visible=true;
		}

		// 绑定学期
		private void BindTerm()
		{
			// No placeholder is added, so the first term in descending kqbh order is selected by
			// default and BiuldSQL always has a term to filter on.
			dlistxq.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select kqbh,kqmc from yytk_kq order by kqbh desc");	
			dlistxq.DataTextField="kqmc";
			dlistxq.DataValueField="kqbh";
			this.dlistxq.DataBind();


			
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colours.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			// Returning false from the confirm cancels the postback, so dgData_DeleteCommand is
			// not reached when the user declines.
			LinkButton lnkedit = (LinkButton)e.Item.FindControl("LinkButton1");
			if(lnkedit!=null)
                lnkedit.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
	
		}
		private void BindYzjb()
		{
			LanguageList.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select yzjbbm,yzjb from  dm_yzjb where left(yzjbbm,1)<'2' order by yzjbbm");
			LanguageList.DataTextField="yzjb";
			LanguageList.DataValueField="yzjbbm";
            LanguageList.DataBind();
            // Appending 99 first and inserting the placeholder afterwards gives the order:
            // placeholder, codes whose first character is below 2, then 99.
            LanguageList.Items.Insert(LanguageList.Items.Count,new ListItem("其它语种","99"));
			LanguageList.Items.Insert (0,new ListItem ("--请选择--",""));
		}
		private void BindData()
		{
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BiuldSQL()).Tables[0].DefaultView;
			// The count is taken from the unsorted view; sorting does not change it.
			lblNum.Text="记录数共有：("+dv.Count+")条";
			// An empty sort string leaves the SQL order by a.xh in place.
			dv.Sort=DataQueryClass.IsNull(Session["xwyycjcxcert46"],"").ToString();
			this.dgData.CurrentPageIndex=int.Parse(DataQueryClass.IsNull(Session["xwyycjcxpage"],"0").ToString());
			dgData.DataSource=dv;
			//绑定数据/如果输入的值错误会等待时间过长		
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// A stored page index can lie past the end of a narrower result, for example index
				// 4 when a new filter leaves 2 pages; DataBind then throws, and this moves to the
				// last page and binds again.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}


		}
		
		private string BiuldSQL()
		{
			// The term filter is always added; the faculty and student ID filters are added only
			// when set, and each value has its single quotes doubled before it is placed in the
			// text.
			string sql="select a.xh,a.xm,b.xb,b.nj,yxmc=(select xsmc from py_xs where xsbh=b.yxsh),zymc=(select zymc from v_zy where id=left(b.xsfl,1)+b.zydm),";
			sql=sql+"+b.sfzh sfzh,a.zkzh,a.kscj,a.cxcj";
			sql=sql+" from yytk_bxcj a,xj b where b.xh=a.xh";
			if (FacultyList.SelectedValue!="")
				sql=sql+" and b.yxsh='"+FacultyList.SelectedValue.Replace("'","''")+"'";
			if (StudentIdBox.Text.Trim()!="")
				sql=sql+" and a.xh='"+this.StudentIdBox.Text.Trim().Replace("'","''")+"'";
			sql=sql+" and a.kqbh='"+dlistxq.SelectedValue.Replace("'","''")+"'";
			sql=sql+" order by a.xh";
			return sql;			

		}
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice toggles direction: "xh" becomes "xh desc", and a
			// third click compares "xh desc" with "xh", so it falls back to "xh".
			if(DataQueryClass.IsNull(Session["xwyycjcxcert46"],"").ToString()==e.SortExpression)
				Session["xwyycjcxcert46"]=e.SortExpression+" desc";  
			else
				Session["xwyycjcxcert46"]=e.SortExpression;  
			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			
			Session["xwyycjcxpage"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
		
												
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Cells[0] of the clicked row on the current page gives the student number; together
			// with the selected term, only that student's rows for that term are deleted.
			string sql="delete yytk_bxcj where XH='"+this.dgData.Items[e.Item.ItemIndex].Cells[0].Text.Replace("'","''")+"' and kqbh='"+dlistxq.SelectedValue.Replace("'","''")+"'";
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sql);
			BindData();
		}
		private int   GetListIndex(DropDownList alist,string sval)
		{
			// Returns the index of the first item whose trimmed value equals the trimmed sval;
			// with no match it returns 0, the same as a match on the first item.
			int x=0;
			for(int i	=0;i<alist.Items.Count;i++)
			{
				if(alist.Items[i].Value.Trim() ==sval.Trim())
				{
					x=i;
					break;
				}
			}
			return x;
		}
		private void BtnCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{

			// Rebinding with the current list and text box values makes this button act as the
			// search.
			BindData();
			
		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			BindData();
			// A new folder for each export keeps concurrent exports from writing to the same file.
			string exportDir = Guid.NewGuid().ToString("N");
			System.IO.Directory.CreateDirectory(Server.MapPath("../out/" + exportDir + "/"));
			DbFileMapDataSet filemap=new DbFileMapDataSet(Server.MapPath("../out/" + exportDir + "/"),"学位英语",DbFileMapDataSet.TableType.dBASEⅢ);
			// The file comes from a second run of the query ordered by a.xh; the session sort used
			// by the grid is not applied to it.
			DataSet ds =SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BiuldSQL());
			//转成功后把url地址打开
			string posturl="";
			// The script opens the file only when the conversion succeeds. Every export writes
			// into its own new folder under ../out.
			if(filemap.Convert(ds))
			{
				posturl=UrlBase+"/out/" + exportDir + "/学位英语.dbf";
				Response.Write("<script language=javascript>window.open('"+posturl+"')</script>");
			}
			else
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
		}

	}
}
