/*
 * Lists students in yytk_bxcj for one selected term, together with the exam room address and room
 * number from py_xwyykcap. The list can be narrowed by faculty, student ID and the ksdd value
 * chosen in CampusList, and the user can delete, export or print. The data flow follows the score
 * query page. The first request fills the term, faculty, language and CampusList lists. Sort,
 * paging, delete, cancel and export rebind through BindData with sort and page state kept in
 * session. The print link hands the current query text and term to a separate print page through
 * session.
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
	public class DegreeEnglishRegistrationPage : PageBase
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
		protected System.Web.UI.WebControls.LinkButton linkPrint;
        protected DropDownList CampusList;
        protected LinkButton lnkToExcel;

        /// <summary>
        /// Lists are bound only on the first request, so postbacks keep the user's selections for
        /// BiuldSQL.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!IsPostBack)
			{
				BindTerm();
				BindYX();
				BindYzjb();
                BindXq();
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
            // linkPrint
            // 
            this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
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
			// Only faculties with at least one student in yytk_bxcj are offered; xsmc is shown and
			// xsbh is the value that BiuldSQL compares with xj.yxsh.
			string sql="select * from py_xs where xsbh in(select yxsh from xj where xh in(select xh from yytk_bxcj)) ";
			DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql).Tables[0];
			FacultyList.DataSource=dt;
			FacultyList.DataTextField="xsmc";
			FacultyList.DataValueField="xsbh";
			this.FacultyList.DataBind();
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
			dlistxq.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select kqbh,kqmc from yytk_kq order by kqbh desc");	
			dlistxq.DataTextField="kqmc";
			dlistxq.DataValueField="kqbh";
			this.dlistxq.DataBind();


			
		}
        //绑定考寝地点
        private void BindXq()
        {
            // Every dm_xq row becomes a choice; the empty-valued placeholder at index 0 means
            // BiuldSQL adds no ksdd filter.
            CampusList.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from dm_xq");
            CampusList.DataTextField = "dmmc";
            CampusList.DataValueField = "dm";
            this.CampusList.DataBind();
            CampusList.Items.Insert(0, new ListItem("--请选择--", ""));
        }

        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Only data rows have ItemIndex 0 or more, so header, footer and pager items get no
			// hover colours.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			// The confirm returns false when the user declines, which stops the delete postback
			// before dgData_DeleteCommand.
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
            // The 99 entry goes after the bound codes, and the placeholder is then inserted in
            // front of all of them.
            LanguageList.Items.Insert(LanguageList.Items.Count,new ListItem("其它语种","99"));
			LanguageList.Items.Insert (0,new ListItem ("--请选择--",""));
		}
		private void BindData()
		{
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BiuldSQL()).Tables[0].DefaultView;
			lblNum.Text="记录数共有：("+dv.Count+")条";
			// These session keys differ from those of the score query page, so the two grids keep
			// separate sort and page state within one session.
			dv.Sort=DataQueryClass.IsNull(Session["sortxwyybmzzjg"],"").ToString();
			this.dgData.CurrentPageIndex=int.Parse(DataQueryClass.IsNull(Session["pagexwyybmzzjg"],"0").ToString());
			dgData.DataSource=dv;
			//绑定数据/如果输入的值错误会等待时间过长		
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// A page index saved under an earlier, larger result can be out of range; for
				// example, index 3 with only 2 pages left makes DataBind throw, so the grid moves
				// to the last page and binds again.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}


		}
		
		private string BiuldSQL()
		{
            string sql = "select a.xh,a.xm,b.xb,b.nj,yxmc=(select xsmc from py_xs where xsbh=b.yxsh),zymc=(select zymc from v_zy where id=left(b.xsfl,1)+b.zydm),";
			// Room address and room number come from py_xwyykcap by student ID. The py_xwyykcap.kqbh
			// condition ties them to the selected term, but each subquery must still return at
			// most one row per student, or the query fails.
			sql=sql+" b.sfzh sfzh,a.zkzh,kq=(select kqmc from yytk_kq where kqbh=a.kqbh),kcdz=(select dz from py_jsjbxx where jslbh=(select jsbh from py_xwyykcap where xh=a.xh and py_xwyykcap.kqbh='"+dlistxq.SelectedValue.Replace("'","''")+"')),";
            // Like the room address subquery, the room number lookup is tied to the selected term
            // through py_xwyykcap.kqbh.
            sql = sql + "kch=(select kch from py_xwyykcap where xh=a.xh and  py_xwyykcap.kqbh='" + dlistxq.SelectedValue.Replace("'","''") + "') from yytk_bxcj a,xj b where b.xh=a.xh";
			if (FacultyList.SelectedValue!="")
				sql=sql+" and b.yxsh='"+FacultyList.SelectedValue.Replace("'","''")+"'";
			if (StudentIdBox.Text.Trim()!="")
				sql=sql+" and a.xh='"+this.StudentIdBox.Text.Trim().Replace("'","''")+"'";
            // Campus narrows on a.ksdd only when something other than the placeholder is chosen;
            // all values are quote-doubled before being added.
            if (CampusList.SelectedValue != "")
                sql = sql + " and a.ksdd='" + CampusList.SelectedValue.Replace("'","''") + "'";
			sql=sql+" and a.kqbh='"+dlistxq.SelectedValue.Replace("'","''")+"'";
			// Rows are ordered by a.zkzh; a session sort applied in BindData changes only the grid
			// view, not this order.
			sql=sql+" order by a.zkzh";
			return sql;			

		}
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// A repeat click on the same column stores the expression with " desc"; the next click
			// no longer matches and resets it to ascending, as in "kch" to "kch desc" to "kch".
			if(DataQueryClass.IsNull(Session["sortxwyybmzzjg"],"").ToString()==e.SortExpression)
				Session["sortxwyybmzzjg"]=e.SortExpression+" desc";  
			else
				Session["sortxwyybmzzjg"]=e.SortExpression;  
			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			
			// Only the new index is stored; BindData reads it back and sets CurrentPageIndex from
			// it.
			Session["pagexwyybmzzjg"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
		
												
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Two deletes run in one batch: the yytk_bxcj row and the py_xwyykcap room arrangement
			// for the student in Cells[0] and the selected term.
			string sql="delete yytk_bxcj where XH='"+this.dgData.Items[e.Item.ItemIndex].Cells[0].Text.Replace("'","''")+"' and kqbh='"+dlistxq.SelectedValue.Replace("'","''")+"' delete py_xwyykcap where XH='"+this.dgData.Items[e.Item.ItemIndex].Cells[0].Text.Replace("'","''")+"' and kqbh='"+dlistxq.SelectedValue.Replace("'","''")+"'";
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sql);
			BindData();
		}
		private int   GetListIndex(DropDownList alist,string sval)
		{
			// Finds the first item whose trimmed value equals the trimmed sval; returns 0 both
			// when nothing matches and when the match is the first item.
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

			// Rebinding with the current filters makes this button work as the search.
			BindData();
			
		}

        private void lnkToExcel_Click(object sender, System.EventArgs e)
        {

            BindData();
            // The export is built from a fresh run of the same query as the grid. Every run writes
            // bkxxjg.dbf into a new folder of its own under ../out.
            string exportDir = Guid.NewGuid().ToString("N");
            System.IO.Directory.CreateDirectory(Server.MapPath("../out/" + exportDir + "/"));
            DbFileMapDataSet filemap = new DbFileMapDataSet(Server.MapPath("../out/" + exportDir + "/"), "bkxxjg", DbFileMapDataSet.TableType.dBASEⅢ);
            // The query runs again for the file, so the export ignores the grid's paging and
            // session sort and uses the SQL order by a.zkzh.
            DataSet ds = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, BiuldSQL());
            //转成功后把url地址打开
            string posturl = "";
            if (filemap.Convert(ds))
            {
                // The download link mirrors the folder path under UrlBase.
                posturl = UrlBase + "/out/" + exportDir + "/bkxxjg.dbf";
                Response.Write("<script language=javascript>window.open('" + posturl + "')</script>");
            }

            else
                PageCtrl.ShowMessage(this, "导出失败，请联系管理员!");
        }

        private void linkPrint_Click(object sender, System.EventArgs e)
		{
   
			// The print page gets the full query text, built from the current filters, and the
			// selected term through the session keys zmdysql and zmdykq; Session.Add replaces an
			// existing entry.
			this.Session.Add("zmdysql",BiuldSQL() );
			this.Session.Add("zmdykq",dlistxq.SelectedItem.Value);
			// The startup script opens the print page in a new browser window once this response
			// loads; the page's relative path assumes the site layout under ../DegreeEnglish.
			this.Page.RegisterStartupScript ("1","<script language=javascript>window.open('../DegreeEnglish/applyPrint_zmb.aspx')</script>");
		}
	}
}
