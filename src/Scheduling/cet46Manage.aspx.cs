/*
 * A web page that lists language exam registrations from py_cet46 joined with student records from
 * xj, filtered by term, the SearchYx1 department selector, language code and, for codes "10" and
 * "14", a level list. Each handler first writes its state to the controls or Session and then
 * calls BindData. BindData runs BiuldSQL, takes the page number from Session["cet46Managerpage"]
 * and the sort from Session["cert46"], and decides whether the level list is shown. Export and
 * print use BiuldSQL1, which returns plain columns without the HTML link: export writes a dBASE
 * file to a new folder, and print hands the SQL to cet46Print.aspx through Session.
 */
using System;
using System.Data;
using System.Text;
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;
using LogicLayer;

namespace Gmis.Scheduling
{
	/// <summary>
	/// cet46Manage 的摘要说明。
	/// </summary>
	public class cet46Manager : PageBase
	{   
		/// <summary>
		/// Term list; its selected value limits every query and every delete through xqbh.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList dlistxq;
		protected System.Web.UI.WebControls.ImageButton BtnCancel;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		/// <summary>
		/// Level filter, hidden on first load and shown by BindData only when the language is "10"
		/// or "14".
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList QualificationLevelList;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DropDownList LanguageList;
		protected System.Web.UI.WebControls.Label QualificationLabel;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		
		/// <summary>
		/// An empty yxValue means no department filter is added to the query.
		/// </summary>
		protected SearchYx SearchYx1;

		/// <summary>
		/// Only fills the filter lists on the first request. The grid stays empty here until a
		/// handler calls BindData; on postbacks the lists keep their items and selections.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!IsPostBack)
			{   
				BindTerm();
				BindYX();
				BindYzjb();
                BindYz();
				QualificationLevelList.Visible=false;
				QualificationLabel.Visible=false;
				
            }
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit so that Page_Load is attached before the
		/// Load event fires.
		/// </summary>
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
			this.LanguageList.SelectedIndexChanged += new System.EventHandler(this.drpyz_SelectedIndexChanged);
			this.BtnCancel.Click += new System.Web.UI.ImageClickEventHandler(this.BtnCancel_Click);
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// 获取学生基本信息
		/// </summary>
		/// <param name="id"></param>
		private void GetStudentInfo(string id)
		{
			Hashtable student = LogicLayer.DataQueryClass.GetaStudentForAll(id);
		}

		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			HtmlTable t = (HtmlTable) this.Page.FindControl("tbedit");
			t.Visible = false;
		}
		
		private void BindYX()
		{
			SearchYx1.BindDrop(true);
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			// Shows the edit table found on the page by the ID "tbedit".
			HtmlTable t = (HtmlTable) this.Page.FindControl("tbedit");
			t.Visible = true;
		}

		private void BindTerm()
		{
			// Terms are ordered by termCode descending, so the highest code is the first item and
			// the default selection.
			dlistxq.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select termCode,termName from py_tabterm order by termCode desc");
			dlistxq.DataTextField = "termName";
			dlistxq.DataValueField = "termCode";
			dlistxq.DataBind();
		}
		
		
		/// <summary>
		/// ItemIndex is -1 for header, footer and pager rows, so only data rows get the hover
		/// colour.
		/// </summary>
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{			
			if (e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			// When confirm returns false, the delete postback is cancelled.
			LinkButton lb=(LinkButton) e.Item.FindControl("LinkButton1");
			if(lb!=null)
				lb.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}
		
		private void BindYzjb()
		{
			// Compares the first character as a string, so codes starting with "0" or "1" are kept
			// and those starting with "2" are not. The blank first item has an empty value, which
			// BiuldSQL reads as no level filter.
			QualificationLevelList.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, "select yzjbbm,yzjb from  dm_yzjb where left(yzjbbm,1)<'2' order by yzjbbm");
			QualificationLevelList.DataTextField = "yzjb";
			QualificationLevelList.DataValueField = "yzjbbm";
			QualificationLevelList.DataBind();
            QualificationLevelList.Items.Insert(0, new ListItem("--请选择--",""));
		}

		private void BindYz()
		{
            LanguageList.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, " select * From dm_yzdmb order by dm");
			LanguageList.DataTextField = "dmmc";
			LanguageList.DataValueField = "dm";
			LanguageList.DataBind();
            // The empty-valued first item means all languages.
            LanguageList.Items.Insert(0, new ListItem("--请选择--",""));
		}

		private void BindData()
		{
            // Builds the list from BiuldSQL on every call, so the row count and the pager always
            // match the current filters.
            DataView dataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, BiuldSQL()).Tables[0].DefaultView;
			lblNum.Text="记录数共有：(" + dataSource.Count + ")条";

            //分组处理
            pager.PageSize = 14;
            pager.RecordCount = dataSource.Count;
            // Session holds a 1-based page number that defaults to 1. The pager shows it as
            // stored, and the grid below takes one less: a stored 3 gives grid index 2.
            pager.CurrentPageIndex =
                int.Parse(ts.IsNull(Session["cet46Managerpage"], "1").ToString());
            pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() +
                "</b></font>";
            pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() +
                "</b></font>";
            pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() +
                "</b></font>";
            pager.CustomInfoText += " 每页：<font color='blue'><b>" + pager.PageSize.ToString() +
                "</b></font>条记录";
           		
			// An empty sort keeps the SQL order of language, level and student number.
			dataSource.Sort=LogicLayer.DataQueryClass.IsNull(Session["cert46"],"").ToString();
			dgData.CurrentPageIndex=int.Parse(LogicLayer.DataQueryClass.IsNull(Session["cet46Managerpage"],"1").ToString())-1;
			dgData.DataSource=dataSource;

			// If the stored page is beyond the new row count, for example after a filter shrinks
			// the result, binding throws. The catch then moves to the last page and binds again.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
			// Visibility is recomputed on each bind, so changing the language away from 10 or 14
			// hides the level list again.
			if(LanguageList.SelectedValue=="10" || LanguageList.SelectedValue=="14")
			{
				QualificationLabel.Visible=true;
				QualificationLevelList.Visible=true;
			}
			else
			{
				QualificationLabel.Visible=false;
				QualificationLevelList.Visible=false;
			}
		}


        /// <summary>
        /// Returns the grid query. The name column becomes a link that opens cert46photo.aspx for
        /// the student. The name is HTML-escaped in SQL, with "&amp;" replaced first so the
        /// entities made by the later replacements are not escaped again.
        /// </summary>
        private string BiuldSQL()
        {
            string sql = "select a.bmrq,a.xh,'<a href=# onclick=javascript:window.open(''" + UrlBase + "/Scheduling/cert46photo.aspx?xh='+b.xh+'&Action=view'','''',''toolbar=yes,scrollbar=yes;status=yes,resizable=yes'') >'+replace(replace(replace(b.xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm,b.xb,b.nj,yxmc=(select xsmc from py_xs where xsbh=b.yxsh),zymc=(select zymc from v_zy where id=left(b.xsfl,1)+b.zydm),";
            sql += "+b.sfzh sfzh,yzmc=(select dmmc from dm_yzdmb where dm=a.yzdm),yzjb=(select yzjb from dm_yzjb where yzjbbm=a.yzjbm),a.bz";
            sql += " from py_cet46 a,xj b where a.xh=b.xh";
            // Each user value is passed through EscapeSqlLiteral before it is spliced into the
            // text.
            if (SearchYx1.yxValue != "") sql = sql + " and b.yxsh='" + EscapeSqlLiteral(SearchYx1.yxValue) + "'";
            sql = sql + " and a.xqbh='" + EscapeSqlLiteral(dlistxq.SelectedValue) + "'";
            if (LanguageList.SelectedValue != "")
                sql = sql + " and a.yzdm='" + EscapeSqlLiteral(LanguageList.SelectedValue) + "' ";
            // A level filter only applies with language 10 or 14. It keeps students who have a row
            // with that language and level in the same term; with any other language the selected
            // level adds nothing.
            if (QualificationLevelList.SelectedValue != "")
            {
                if (LanguageList.SelectedValue == "10")
                    sql = sql + " and a.xh in(select xh from py_cet46 where  yzdm='10' and yzjbm='" + EscapeSqlLiteral(QualificationLevelList.SelectedValue) + "' and xqbh='" + EscapeSqlLiteral(dlistxq.SelectedValue) + "')";
                if (LanguageList.SelectedValue == "14")
                    sql = sql + " and a.xh in(select xh from py_cet46 where  yzdm='14' and yzjbm='" + EscapeSqlLiteral(QualificationLevelList.SelectedValue) + "' and xqbh='" + EscapeSqlLiteral(dlistxq.SelectedValue) + "')";
            }
            return sql + " order by a.yzdm,a.yzjbm,a.xh";
        }

		/// <summary>
		/// Same filters and ordering as BiuldSQL, but returns the raw name plus b.yxsh and b.zydm,
		/// for export and print.
		/// </summary>
		private string BiuldSQL1()
		{
			string sql = "select a.bmrq,a.xh,b.xm,b.xb,b.nj,b.yxsh,yxmc=(select xsmc from py_xs where xsbh=b.yxsh),b.zydm,zymc=(select zymc from v_zy where id=left(b.xsfl,1)+b.zydm),";
			sql+="+b.sfzh sfzh,yzmc=(select dmmc from dm_yzdmb where dm=a.yzdm),yzjb=(select yzjb from dm_yzjb where yzjbbm=a.yzjbm),a.bz";
			sql+=" from py_cet46 a,xj b where a.xh=b.xh";
            if (SearchYx1.yxValue != "") sql = sql + " and b.yxsh='" + EscapeSqlLiteral(SearchYx1.yxValue) + "'";
			sql=sql+" and a.xqbh='" + EscapeSqlLiteral(dlistxq.SelectedValue) + "'";
			if(LanguageList.SelectedValue!="")
				sql=sql+" and a.yzdm='" + EscapeSqlLiteral(LanguageList.SelectedValue) + "' ";
			if(QualificationLevelList.SelectedValue!="")
			{
				if(LanguageList.SelectedValue=="10")
					sql=sql+" and a.xh in(select xh from py_cet46 where  yzdm='10' and yzjbm='"+EscapeSqlLiteral(QualificationLevelList.SelectedValue)+"' and xqbh='"+EscapeSqlLiteral(dlistxq.SelectedValue)+"')";
				if(LanguageList.SelectedValue=="14")
					sql=sql+" and a.xh in(select xh from py_cet46 where  yzdm='14' and yzjbm='"+EscapeSqlLiteral(QualificationLevelList.SelectedValue)+"' and xqbh='"+EscapeSqlLiteral(dlistxq.SelectedValue)+"')";
			}
			return sql+" order by a.yzdm,a.yzjbm,a.xh";
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking column "xh" stores "xh"; clicking it again stores "xh desc". A third click
			// no longer matches the stored value, so the sort returns to ascending.
			if (LogicLayer.DataQueryClass.IsNull(Session["cert46"],"").ToString()==e.SortExpression)
				Session["cert46"]=e.SortExpression + " desc";
			else
				Session["cert46"]=e.SortExpression;

			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["cet46Managerpage"] = e.NewPageIndex;
			BindData();
		}


		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{   

		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{   
			string strSql;
			// The student number is read from the row's first cell. Every row for that student in
			// the selected term is removed, whatever the language.
			strSql = "delete PY_CET46 where XH='" + EscapeSqlLiteral(e.Item.Cells[0].Text.Trim()) + "' and xqbh='" + EscapeSqlLiteral(dlistxq.SelectedValue) + "'";
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strSql);
			  
			BindData();
		}

		private static string EscapeSqlLiteral(string value)
		{
			// Null becomes an empty string, and each single quote is doubled, so O'Neil becomes
			// O''Neil.
			return value == null ? "" : value.Replace("'", "''");
		}


		/// <summary>
		/// Returns the index of the first item whose trimmed value equals the trimmed sval, or 0
		/// when none matches.
		/// </summary>
		private int GetListIndex(DropDownList alist,string sval)
		{
			int iIndex=0;
			for(int i=0;i<alist.Items.Count;i++)
			{
				if(alist.Items[i].Value.Trim()==sval.Trim())
				{
					iIndex=i;
					break;
				}    
			}
			return iIndex;
		}

		private void BtnCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}
		
		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
            // Refreshes the grid with the current filters before exporting.
            BindData();


            //导出dBASE文件
            DbFileMapDataSet convert;
            DataSet outDs;
            // A hyphen-free GUID gives each export its own folder under ../out, so exports that
            // run at the same time do not share one En46.dbf.
            string exportDir = Guid.NewGuid().ToString("N");
            System.IO.Directory.CreateDirectory(Server.MapPath("../out/" + exportDir + "/"));
            convert = new DbFileMapDataSet(Server.MapPath("../out/" + exportDir + "/"), "En46", DbFileMapDataSet.TableType.With57);
            string outFileUrl = "";
            outDs = SqlData.ExecuteDataset(DbConfig.GetSetting(), System.Data.CommandType.Text, BiuldSQL1());

            // On success, writes a script that opens the file URL and returns early. Otherwise it
            // shows a failure message.
            if (convert.Convert(outDs))
            {
                outFileUrl = "/out/" + exportDir + "/En46.dbf";
                outFileUrl = UrlBase + outFileUrl;
                Response.Write("<script language=javascript>window.open('" + outFileUrl + "')</script>");
                return;
            }
			PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
				
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// Stores the pager's new page so that BindData restores it.
			Session["cet46Managerpage"] = e.NewPageIndex;
			BindData();
		}

		/// <summary>
		/// Reloads the level list with codes starting with "1" for language 10 and "2" for language
		/// 14. These reloads add no blank item, so the first level becomes the active filter.
		/// </summary>
		private void drpyz_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(LanguageList.SelectedValue=="10")  //四级
			{
				QualificationLabel.Visible=true;
				QualificationLevelList.Visible=true;
				QualificationLevelList.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, "select yzjbbm,yzjb from dm_yzjb where left(yzjbbm,1)='1'").Tables[0].DefaultView;
				QualificationLevelList.DataTextField = "yzjb";
				QualificationLevelList.DataValueField = "yzjbbm";
				QualificationLevelList.DataBind();

			}
			if(LanguageList.SelectedValue=="14")  //六级
			{
				QualificationLabel.Visible=true;
				QualificationLevelList.Visible=true;
				QualificationLevelList.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, "select yzjbbm,yzjb from dm_yzjb where left(yzjbbm,1)='2'").Tables[0].DefaultView;
				QualificationLevelList.DataTextField = "yzjb";
				QualificationLevelList.DataValueField = "yzjbbm";
				QualificationLevelList.DataBind();
			}
			BindData();
		}

		private void linkPrint_Click(object sender, System.EventArgs e)
		{
		    // Saves the export query and the texts of the current selections in Session for the
		    // page opened below, which is shown in a new window through a written script.
		    Session["cet46sql"] = BiuldSQL1();
		    Session["cet46xq"] = dlistxq.SelectedItem.Text;
		    Session["cet46yx"] =SearchYx1.yxText;
		    Session["cet46yz"] =LanguageList.SelectedItem.Text;
		    Session["cet46jb"] =QualificationLevelList.SelectedItem.Text;
			String sUrl="cet46Print.aspx";
			Response.Write("<script language=javascript>window.open('"+ sUrl+"')</script>");
		}
	}
}
