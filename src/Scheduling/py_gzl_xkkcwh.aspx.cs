/*
 * Lists the course-offering rows of one term that have a teacher, split into rows marked in
 * py_gzl_kcjqb with xkbj '1' and all the rest, and lets the user mark or unmark checked rows.
 * BuildSQL and BuildParams produce the query shared by the grid and the .dbf export. BindData
 * reruns that query on every filter, sort, page or radio change, reading the page and sort from
 * two session keys that the event handlers write. Button1 writes a marker row for each checked id
 * and Button2 deletes it, each inside one transaction, and the grid is then rebound. The checked
 * radio button drives the SQL filter, the visibility of column 6, and which action button is
 * shown.
 */
namespace Gmis.Scheduling
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using GmisData;
	using Belbedor.Common;
	using System.Data.SqlClient;
	using FreeTextBoxControls;

	public class py_gzl_xkkcwh : PageBase
	{
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DropDownList drpxq;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		/// <summary>
		/// When checked, the grid shows marked rows only and Button2 is the action offered.
		/// </summary>
		protected System.Web.UI.WebControls.RadioButton rdoyqd;
		protected System.Web.UI.WebControls.RadioButton rdowqd;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.Button Button1;
		protected SearchYx SearchYx1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				// The confirm prompts are added once; control attributes are kept in view state
				// across postbacks.
				this.Button1.Attributes.Add("onclick","return confirm('确定新开课吗？')");
				this.Button2.Attributes.Add("onclick","return confirm('确定撤消吗？')");
				BindDrop();
				BindData();
			}
		}

		private void BindDrop()
		{
			SearchYx1.BindDrop(true);
			DataView myview=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from PY_tabTerm order by termcode desc ").Tables[0].DefaultView;
			this.drpxq.DataSource=myview;
			this.drpxq.DataTextField="termname";
			this.drpxq.DataValueField="termcode";
			this.drpxq.DataBind();
		}

		private void BindData()
		{
			// Column 6 is shown only in the rdoyqd view.
			if(this.rdoyqd.Checked)
				dgData.Columns[6].Visible=true;
			else
				dgData.Columns[6].Visible=false;

			DataView myview=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL(),BuildParams()).Tables[0].DefaultView;
			lblNum.Text="(共:"+myview.Table.Rows.Count.ToString()+"条记录)";
						
			// Fourteen rows per page; RecordCount is set before PageCount is read for the info
			// text, e.g. 30 records give 3 pages.
			pager.PageSize=14;
			this.pager.RecordCount = myview.Count;
			pager.CurrentPageIndex=int.Parse(ts.IsNull(Session["py_gzl_xkkcwhpage"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
            pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
            pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			
			// The pager takes the session value as 1-based (default 1) while the grid is 0-based,
			// hence the minus one: a stored 3 puts the pager on page 3 and the grid on index 2.
			this.dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["py_gzl_xkkcwhpage"],"1").ToString())-1;
			
			// An empty sort leaves the view in the SQL order of teacher then course; a stored
			// expression such as kcbh desc reorders it before binding.
			myview.Sort=ts.IsNull(Session["py_gzl_xkkcwhsort"],"").ToString();
			dgData.DataSource =myview;

			// If the page index lies past the new page count, DataBind throws and the retry shows
			// the last page.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}


		/// <summary>
		/// Public, and shared with the export, so the grid and the file run the same query.
		/// </summary>
		public string  BuildSQL()
		{
			string sql="select a.id,a.termcode,a.bjmc,a.kcbh,a.kcmc,a.zjjsbh,";
			// The teacher name is looked up for each row from py_rkjs; sfxkk is a display column
			// that holds text only when xkbj is '1'.
			sql+="zjjsmc=(select jsxm from py_rkjs where jsbh=a.zjjsbh ),";
			sql+=" b.xkbj,case b.xkbj when '1' then'新开课' else '' end sfxkk ";
			// The left join keeps offerings that have no marker row; it pairs the offering's
			// zjjsbh with jsbh, the same pairing Button1 and Button2 write and delete by.
			sql+=" from py_kkbj a left join py_gzl_kcjqb b on a.termcode=b.termcode and a.kcbh=b.kcbh and a.zjjsbh=b.jsbh ";
			
			//按学期查询
			sql+="  where a.termcode=@termcode and a.zjjsbh!='' ";
			
			//按院系查询
			if(SearchYx1.yxValue!="")
				sql+=" and a.yx=@yx";

			// isnull turns a missing marker row into '0', so unmarked means no row or xkbj '0',
			// while marked needs xkbj exactly '1'.
			if(this.rdoyqd.Checked)
				sql+=" and isnull(b.xkbj,'0')='1' ";
			else
				sql+=" and isnull(b.xkbj,'0')='0' ";

			sql+=" order by a.zjjsbh,a.kcbh ";
			return sql;
		}

		private SqlParameter[] BuildParams()
		{
			SqlParameter [] parms=
				{
					new SqlParameter("@termcode",SqlDbType.VarChar),
					new SqlParameter("@yx",SqlDbType.VarChar)
				};
			parms[0].Value=drpxq.SelectedValue;
			// A null department value is sent as an empty string.
			parms[1].Value=SearchYx1.yxValue==null?"":SearchYx1.yxValue;
			return parms;
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}
		#region 事件

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Stored where BindData reads it on every rebind, so later sorts and refreshes stay on
			// this page.
			Session["py_gzl_xkkcwhpage"]=e.NewPageIndex;
			BindData();
		}
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice flips it to descending: kcbh, then kcbh desc, then
			// kcbh again, because kcbh desc no longer equals the clicked expression.
			if(ts.IsNull(Session["py_gzl_xkkcwhsort"],"").ToString()==e.SortExpression)
				Session["py_gzl_xkkcwhsort"]=e.SortExpression+" desc";
			else
				Session["py_gzl_xkkcwhsort"]=e.SortExpression;

			BindData();
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void chkrs_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}
		#endregion

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			// Each export writes its file into its own new folder under out, so exports do not
			// share a file.
			string exportDir=Guid.NewGuid().ToString("N");
			System.IO.Directory.CreateDirectory(Server.MapPath("../out/"+exportDir+"/"));
			LogicLayer.DbFileMapDataSet saveDbf=new LogicLayer.DbFileMapDataSet(Server.MapPath("../out/"+exportDir+"/"),"xkkcxx",LogicLayer.DbFileMapDataSet.TableType.Visual);
			// Runs BuildSQL with BuildParams directly, so the file holds every matching row in SQL
			// order, not just the current page or the session sort.
			DataSet mydataset=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL(),BuildParams());
			string filename="";
			bool b=saveDbf.Convert(mydataset);
			if(b)
			{
				filename = UrlBase +"/out/"+exportDir+"/xkkcxx.dbf";
				Response.Write ("<script language=javascript>window.open('" + filename +"')</script>");
			}
			else
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");

		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.rdoyqd.CheckedChanged += new System.EventHandler(this.rdoyqd_CheckedChanged);
			this.rdowqd.CheckedChanged += new System.EventHandler(this.rdowqd_CheckedChanged);
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Button2.Click += new System.EventHandler(this.Button2_Click);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			Session["py_gzl_xkkcwhpage"]=e.NewPageIndex;
			BindData();
		}

		private void rdowqd_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
			// Unmarked rows can only be marked, so Button1 is shown and Button2 hidden.
			this.Button2.Visible=false;
			this.Button1.Visible=true;
		}

		private void rdoyqd_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
			this.Button2.Visible=true;
			this.Button1.Visible=false;
		}

		private string GetChkID()
		{
			int i;
			DataGridItem myitem;
			string s="";
			System.Web.UI.WebControls.CheckBox chk;
			// Only items on the currently bound page are visited, so checks on other pages are not
			// collected.
			for(i=0;i<dgData.Items.Count;i++)
			{
				myitem=dgData.Items[i];
				chk=(System.Web.UI.WebControls.CheckBox) myitem.FindControl("chkSel");
				// Cells[1] is taken as the row's py_kkbj id; checked ids 12 and 15 give 12,15 once
				// the trailing comma is cut.
				if(chk.Checked==true)
					s+=myitem.Cells[1].Text+",";
			}	
			if(s!="")
				s=s.Substring(0,s.Length-1);

			return s; 
		}

		private void Button1_Click(object sender, System.EventArgs e)
		{
			string strchk="";
			strchk=GetChkID();
			string[] strvals=strchk.Split(',');
			// This test comes before strvals is used, since splitting an empty string yields one
			// empty id.
			if(strchk=="")
				PageCtrl.ShowMessage(this,"请选择新开课程信息!");
			else
			{

				SqlConnection myconn=new SqlConnection(DbConfig.GetSetting());
				myconn.Open();

				// One transaction covers every id, so a failure on any row also rolls back the
				// marks written for earlier rows.
				SqlTransaction myTrans=myconn.BeginTransaction();
				try
				{
					for(int i=0;i<strvals.Length;i++)
					{
						// These three lookups use the connection string rather than the
						// transaction; an id with no matching row yields empty strings.
						string termcode=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select termcode from py_kkbj where id=@id",new SqlParameter[]{new SqlParameter("@id",strvals[i])}),"").ToString();
						string kcbh=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select kcbh from py_kkbj where id=@id",new SqlParameter[]{new SqlParameter("@id",strvals[i])}),"").ToString();
						string zjjsbh=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select zjjsbh from py_kkbj where id=@id",new SqlParameter[]{new SqlParameter("@id",strvals[i])}),"").ToString();

						// Deleting first keeps at most one marker row per term, teacher and course
						// when a row is marked again.
						string sql=" delete from py_gzl_kcjqb where termcode=@termcode and jsbh=@jsbh and kcbh=@kcbh ";
						sql+=" insert into py_gzl_kcjqb(termcode,jsbh,kcbh,xkbj)";
						sql+=" select @termcode,@jsbh,@kcbh,'1' ";

						SqlData.ExecuteNonQuery(myTrans, CommandType.Text, sql, new SqlParameter[]{
																								new SqlParameter("@termcode",termcode),
																								new SqlParameter("@jsbh",zjjsbh),
																								new SqlParameter("@kcbh",kcbh)
																							});
					}
					myTrans.Commit();
					// Rebinding after the commit moves the newly marked rows out of the current
					// unmarked view.
					BindData();
				}
				catch(Exception ex)
				{
					myTrans.Rollback();
					PageCtrl.ShowMessage(this,ex.Message);
				}
				finally
				{
					// Closes the connection whether the loop committed or rolled back.
					myconn.Close();
				}
			}
		}

		private void Button2_Click(object sender, System.EventArgs e)
		{
			string strchk="";
			strchk=GetChkID();
			string[] strvals=strchk.Split(',');
			if(strchk=="")
				PageCtrl.ShowMessage(this,"请选择撤消新开课程信息!");
			else
			{

				SqlConnection myconn=new SqlConnection(DbConfig.GetSetting());
				myconn.Open();

				SqlTransaction myTrans=myconn.BeginTransaction();
				try
				{
					for(int i=0;i<strvals.Length;i++)
					{
						string termcode=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select termcode from py_kkbj where id=@id",new SqlParameter[]{new SqlParameter("@id",strvals[i])}),"").ToString();
						string kcbh=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select kcbh from py_kkbj where id=@id",new SqlParameter[]{new SqlParameter("@id",strvals[i])}),"").ToString();
						string zjjsbh=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select zjjsbh from py_kkbj where id=@id",new SqlParameter[]{new SqlParameter("@id",strvals[i])}),"").ToString();

						// Deleting the marker row is enough to unmark it, because BuildSQL treats
						// a missing row as xkbj '0'.
						string sql=" delete from py_gzl_kcjqb where termcode=@termcode and jsbh=@jsbh and kcbh=@kcbh ";

						SqlData.ExecuteNonQuery(myTrans, CommandType.Text, sql, new SqlParameter[]{
																								new SqlParameter("@termcode",termcode),
																								new SqlParameter("@jsbh",zjjsbh),
																								new SqlParameter("@kcbh",kcbh)
																							});
					}
					myTrans.Commit();
					BindData();
				}
				catch(Exception ex)
				{
					myTrans.Rollback();
					PageCtrl.ShowMessage(this,ex.Message);
				}
				finally
				{
					myconn.Close();
				}
			}
		}
	
	}
}
