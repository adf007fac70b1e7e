/*
 * Shows, for one selected exam period, each room holding candidates in py_xwyykcap: its campus,
 * course, head count, address, first and last ticket numbers, and assigned staff. The list can be
 * narrowed by campus and sorted by column. The sort expression and page index are kept in Session
 * and reapplied by BindData. Page_Load fills the period and campus lists before the first bind,
 * because BiuldSQL reads their selected values. The print link collects the checked rows' room
 * numbers into Session["kcbh"] and opens ExamRoomPrintPage with the selected period in the query
 * string.
 */
using System;
using System.Collections;
using Nsoft.Common;
using GmisData;
using LogicLayer;
using ICSharpCode.SharpZipLib.Zip;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
namespace Gmis.Scheduling
{
	public class ExamRoomAssignmentPage : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.DropDownList dlistxq;
		protected System.Web.UI.WebControls.ImageButton BtnCancel;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.Label labnd;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected System.Web.UI.WebControls.DropDownList CampusFilter;

	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Order matters: dlistxq and CampusFilter must be filled before BindData, because
			// BiuldSQL reads dlistxq.SelectedValue. Before DataBind that value is empty.
			if(!IsPostBack)
			{
				BindTerm();
				drpksxq();
				dropxq();
				BindData();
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
		/// Designer 支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.BtnCancel.Click += new System.Web.UI.ImageClickEventHandler(this.BtnCancel_Click);
			this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		private void GetStudentInfo(string id)
		{
			// Fetches the student data into a local that is discarded.
			Hashtable STUDENTTABLE=DataQueryClass.GetaStudentForAll(id);
		}


		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			HtmlTable table =(HtmlTable)Page.FindControl("tbedit");
			table.Visible=false;
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			HtmlTable table =(HtmlTable)Page.FindControl("tbedit");
			table.Visible=true;
		}
		//绑定学期
		private void BindTerm()
		{
			// Takes the year from the first row of v_current_term; labnd is left unchanged when
			// the view is empty.
			string sql="select termname,year from v_current_term";
			DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql).Tables[0];
			if(dt.Rows.Count>0)
				labnd.Text=dt.Rows[0]["year"].ToString();
		}
		//绑定考区
		private void drpksxq()
		{
			// Option text is the period name (kqmc) and the value is its code (kqbh), which
			// BiuldSQL uses to filter.
			dlistxq.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from yytk_kq");
			dlistxq.DataTextField="kqmc";
			dlistxq.DataValueField="kqbh";
			dlistxq.DataBind();
		}
		//绑定校区
		private void dropxq()
		{
			CampusFilter.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_xq");
			CampusFilter.DataTextField="dmmc";
			CampusFilter.DataValueField="dm";
			CampusFilter.DataBind();
			// The empty-valued first item means "all campuses": BiuldSQL adds the campus condition
			// only for a non-empty value.
			CampusFilter.Items.Insert(0,new ListItem("--请选择--",""));
		}
		//行的鼠标悬停效果
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex >=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");		
			}	
		}
		//绑定数据
		private void BindData()
		{
			DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BiuldSQL()).Tables[0].DefaultView;
			lblNum.Text="记录数共有：("+dv.Count +")条";
			// Sorting is applied to the DataView after counting. When a sort is stored in the
			// session, it takes the place of the query's "order by kchm".
			dv.Sort=LogicLayer.DataQueryClass.IsNull(Session["sortxwyyjsbq"],"").ToString();
			dgData.CurrentPageIndex=int.Parse(LogicLayer.DataQueryClass.IsNull(Session["pagexwyyjsbq"],"0").ToString());		
			dgData.DataSource =dv; 
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// If the saved page index is past the last page, DataBind throws and the grid
				// falls back to the last page.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}
		//SQL字符串转义
		private static string SqlText(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}
		//建立sql语句		
		private string BiuldSQL()
		{
			string kqbh=SqlText(dlistxq.SelectedValue);
			string strSql="";
			// One row per py_jsjbxx room whose jslbh appears in py_xwyykcap for the selected
			// period. Every other column is a correlated subquery on that same period: rs counts
			// candidates, and kszh/jszh are the lowest and highest zkzh in the room.
			strSql="select a.jslbh,kq=(select kqmc from yytk_kq where kqbh='"+kqbh+"')," +
				"ksxq=(select dmmc from dm_xq where dm=a.xqdm),kchm=(select distinct kch from py_xwyykcap where jsbh=a.jslbh and kqbh='"+kqbh+"')," +
				"rs=(select count(xh) from py_xwyykcap where jsbh=a.jslbh and kqbh='"+kqbh+"'),a.dz," +        
				"kszh=(select min(zkzh) from py_xwyykcap where jsbh=a.jslbh and kqbh='"+kqbh+"')," +
				"jszh=(select max(zkzh) from py_xwyykcap where jsbh=a.jslbh and kqbh='"+kqbh+"'),";
			// jklsbh1-4 look up staff names in dm_jkry and jklsid1-4 look up the ids, one pair for
			// each of zkls, fjls, fjls1 and fjls2.
			strSql=strSql+"jklsbh1=(select xm from dm_jkry where id in(select distinct zkls from py_xwyykcap where jsbh=a.jslbh and kqbh='"
				+ kqbh + "'))," +
				"jklsbh2=(select xm from dm_jkry where id in(select distinct fjls from py_xwyykcap where jsbh=a.jslbh and kqbh='"
				+ kqbh + "'))," +
				"jklsbh3=(select xm from dm_jkry where id in(select distinct fjls1 from py_xwyykcap where jsbh=a.jslbh and kqbh='"
				+ kqbh + "'))," +
				"jklsbh4=(select xm from dm_jkry where id in(select distinct fjls2 from py_xwyykcap where jsbh=a.jslbh and kqbh='"
				+ kqbh + "'))," +
				"jklsid1=(select id from dm_jkry where id in(select distinct zkls from py_xwyykcap where jsbh=a.jslbh and kqbh='"
				+ kqbh + "'))," +
				"jklsid2=(select id from dm_jkry where id in(select distinct fjls from py_xwyykcap where jsbh=a.jslbh and kqbh='"
				+ kqbh + "'))," +
				"jklsid3=(select id from dm_jkry where id in(select distinct fjls1 from py_xwyykcap where jsbh=a.jslbh and kqbh='"
				+ kqbh + "'))," +
				"jklsid4=(select id from dm_jkry where id in(select distinct fjls2 from py_xwyykcap where jsbh=a.jslbh and kqbh='"
				+ kqbh + "'))";
			strSql=strSql+" from py_jsjbxx a  where a.jslbh in(select distinct jsbh from py_xwyykcap where kqbh='"+kqbh+"')";

			if(CampusFilter.SelectedValue !="")
			{
				strSql+=" and a.xqdm='" + SqlText(CampusFilter.SelectedValue) + "'";
			}
			return strSql += " order by kchm";
		}

		//排序
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column again toggles to descending: "kchm" becomes "kchm desc". A
			// third click no longer equals the stored "kchm desc", so it returns to ascending
			// "kchm".
			if(LogicLayer.DataQueryClass.IsNull(Session["sortxwyyjsbq"],"").ToString()== e.SortExpression)
			{
				Session["sortxwyyjsbq"]= e.SortExpression +" desc";
			}
			else
			{
				Session["sortxwyyjsbq"]= e.SortExpression;
			}
			BindData();


		}
		//翻页
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["pagexwyyjsbq"]=e.NewPageIndex;
			BindData();
		}

		//返回listbox的选中项
		int GetListIndex( DropDownList alist ,string sval)
		{

			// Returns the index of the first item whose trimmed value equals the trimmed sval.
			// When nothing matches it returns 0, which cannot be told apart from a match on the
			// first item.
			int iRet =0;
			for(int ifor=0;ifor<alist.Items.Count;ifor++)
			{
				if(alist.Items[ifor].Value.Trim() == sval.Trim())
				{
					iRet=ifor;
					break;
				}
			}
			return iRet;
		}





		//取消
		private void BtnCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{

			// Rebinds with the current list selections, leaving the session sort and page as they
			// are.
			BindData();
		}
		//编辑保存
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			foreach(DataGridItem dgi in dgData.Items)
			{
				// The grid's DataKeys entry for this row supplies the kcbh used in the WHERE
				// clause.
				string dgIndex = dgData.DataKeys[dgi.ItemIndex].ToString();
				TextBox jklsbh1 = (TextBox)dgi.FindControl("jkls1");
				TextBox jklsbh2 = (TextBox)dgi.FindControl("jkls2");
				TextBox jklsbh3 = (TextBox)dgi.FindControl("jkls3");
				
				if (jklsbh1 == null || jklsbh2 == null || jklsbh3==null)
				{
					PageCtrl.ShowMessage(this,"保存出错，请与管理员联系!");
					return;
				}
				// Rows are updated one at a time; if one fails, the loop stops and rows already
				// saved stay changed.
				try
				{
					string strSql="";
					strSql="update kcap set jklsbh1='"+SqlText(jklsbh1.Text)+"',jklsbh2='"+SqlText(jklsbh2.Text)+"',jklsbh3='"+SqlText(jklsbh3.Text)+"',kssj=''  " +
						"where kcbh='" + SqlText(dgIndex) + "'";
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strSql);
				}
				catch
				{
					PageCtrl.ShowMessage(this,"保存出错，请与管理员联系!");
					return;
				}
			}
		}
	

		private string GetChkID()
		{
			int i = 0;
			string strID ="";
			for(i=0;i<dgData.Items.Count;i++)	
			{
				DataGridItem dgi = dgData.Items[i];
				CheckBox cb=(CheckBox)dgi.FindControl("chkSel");
				if(cb.Checked)
				{
					// Uses the first cell's text as the row's id. For example, checking rows 101
					// and 205 builds "101,205,", and the trailing comma is cut below.
					strID+=dgi.Cells[0].Text + ",";
					
				}

			}
			if(strID != "")
				strID = strID.Substring(0,strID.Length-1);
			return strID;
		}
		//打印
		private void linkPrint_Click(object sender, System.EventArgs e)
		{
			string strID="";
			strID = GetChkID();
			if( strID == "")
			{
				Response.Write("<SCRIPT>alert('请选择要打印的项!')</SCRIPT>");
			}
			else
			{
                Session["kcbh"] = strID.ToString();
                // The print page reads the ids from Session["kcbh"] and the period from the xq
                // parameter, so both must be set before the window opens.
                Page.RegisterStartupScript("1", "<script language=javascript>window.open('ExamRoomPrintPage.aspx?xq=" + HttpUtility.UrlEncode(dlistxq.SelectedValue) + "')</script>");  
			}
			
		
		}
	}
}
