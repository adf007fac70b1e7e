/*
 * Lets an operator assign up to four invigilators to each exam room of the selected exam period
 * and campus, then save or clear those assignments. The main grid lists rooms with each slot's
 * invigilator name and id. Each row command opens a picker grid of invigilators not yet shown on
 * the page. The chosen slot and row are kept in Session between postbacks. The pick goes into the
 * row's text box and id label. Save writes every row's labels back in one transaction.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing.Printing;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LogicLayer;
using Nsoft.Common;
using GmisData;

namespace Gmis.Scheduling
{
	public class InvigilatorAssignmentPage :  Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.DropDownList dlistxq;
		protected System.Web.UI.WebControls.ImageButton BtnCancel;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.TextBox studentNumberBox;
		protected System.Web.UI.WebControls.Label labnd;
		protected System.Web.UI.WebControls.LinkButton btnSave;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.DropDownList campusList;
		protected System.Web.UI.WebControls.DataGrid invigilatorGrid;
		protected System.Web.UI.WebControls.ImageButton Imagebutton3;
		protected System.Web.UI.HtmlControls.HtmlTable invigilatorTable;
		protected System.Web.UI.WebControls.TextBox invigilatorSearchBox;
		protected System.Web.UI.WebControls.LinkButton Linkbutton4;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;

		/// <summary>
		/// Runs only on the first request. Later postbacks rely on the grids' view state rather
		/// than rebinding.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{
					// The invigilator picker stays hidden until a row command opens it.
					invigilatorTable.Visible=false;
					BindTerm();
					drpksxq();
					dropxq();
				// Both lists must be filled first, because the room query reads their selected
				// values as parameters.
				BindData();
				// Runs after BindData because it reads the id labels of the bound room rows to
				// leave out invigilators already placed.
				BindDatajkjs();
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
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_ItemCommand);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
			this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.Imagebutton3.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton3_Click);
			this.Linkbutton4.Click += new System.EventHandler(this.Linkbutton4_Click);
			this.invigilatorGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dtjkjs_PageIndexChanged);
			this.invigilatorGrid.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dtjkjs_UpdateCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		//获取学生信息
		private void GetStudentInfo(string id)
		{
			Hashtable ht;
			ht=DataQueryClass.GetaStudentForAll(id);
		}
		
		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			HtmlTable t;
			
			t=(HtmlTable)this.Page.FindControl("tbedit");
			t.Visible=false;
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			HtmlTable t;
			
			t=(HtmlTable)this.Page.FindControl("tbedit");
			t.Visible=true;
		}
		private void BindTerm()
		{
			string strsql;
			strsql="select termname,year from v_current_term";
			DataTable dt;
			// Shows the year of the first row of the current-term view. If the view returns no
			// rows, labnd keeps its markup text.
			dt = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strsql).Tables[0];
			if(dt.Rows.Count>0)
				labnd.Text=dt.Rows[0]["year"].ToString();
		}
		private void drpksxq()
		{
			// Sorting by kqbh descending makes the highest period number the first item, and so
			// the default selection.
			dlistxq.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from yytk_kq order by kqbh desc");
			dlistxq.DataTextField="kqmc";
			dlistxq.DataValueField="kqbh";
			dlistxq.DataBind();
		}
		#region 绑定校区
		private void dropxq()
		{
			campusList.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_xq");
			campusList.DataTextField="dmmc";
			campusList.DataValueField="dm";
			campusList.DataBind();
			// An empty-valued first item means "all campuses". BiuldSQL then omits the campus
			// filter.
			campusList.Items.Insert(0,new ListItem("--请选择--",""));
		}
		#endregion
		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			//MouseEvent
			if (e.Item.ItemIndex >= 0) 
			{
				// Header and footer items have ItemIndex -1, so only data rows get the hover
				// highlight.
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';"); 
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';"); 
			}
			//取消确认			
			LinkButton b=(LinkButton)e.Item.FindControl("LinkButton1"); 
			// Asks for confirmation only in rows whose template holds a control named LinkButton1.
			if(b!=null)b.Attributes.Add("onclick","return confirm('确定取消吗?')");
		}

		private void BindData()
		{
			string sqlsc;
			DataView Users;

			sqlsc=BiuldSQL();
			Users=GetExamData(sqlsc).Tables[0].DefaultView;
			// The count covers every returned room, not just the rows on the current page.
			lblNum.Text="共有："+"("+ Users.Count.ToString()+")"+"个考场";
			// Sort and page index persist in Session, so they survive rebinding after edits, saves
			// and cancels.
			Users.Sort= DataQueryClass.IsNull(Session["sortxwyyjklsap"],"").ToString();
			dgData.CurrentPageIndex=int.Parse(DataQueryClass.IsNull(Session["pagexwyyjklsap"],"0").ToString());
			dgData.DataSource=Users;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// DataBind throws when the stored page index is past the last page, for example
				// page 5 after a filter leaves 3 pages. The page then falls back to the last page
				// and binds again.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}
		private void BindDatajkjs()
		{
			string strsql;
			string id;
			strsql="";
			id="";
			// Builds the picker list from the invigilator table, with each invigilator's unit name
			// looked up per row.
			strsql+= "select a.xndm,ssdw=(select dmmc from dm_xndw where dm=a.xndm),";
			strsql+= "a.xm,a.id from dm_jkry a where 1=1";
			if(invigilatorSearchBox.Text!="")
				strsql=strsql+" and a.xndm in(select dm from dm_xndw where dmmc like '"+invigilatorSearchBox.Text.Replace("'","''")+"'+'%')";
			// dgData.Items holds only the current page's rows. So only invigilators shown on this
			// page are left out.
			foreach(DataGridItem item in dgData.Items)
			{
				Label lb;
				Label lb1;
				Label lb2;
				Label lb3;
				lb=(Label)item.FindControl("jklsid1");
				lb1=(Label)item.FindControl("jklsid2");
				lb2=(Label)item.FindControl("jklsid3");
				lb3=(Label)item.FindControl("jklsid4");
				if(lb!=null && lb1!=null && lb2!=null && lb3!=null)
				{
					if(lb.Text.Trim()!="")
						id=id+lb.Text+",";
					if(lb1.Text.Trim()!="")
						id=id+lb1.Text+",";
					if(lb2.Text.Trim()!="")
						id=id+lb2.Text+",";
					if(lb3.Text.Trim()!="")
						id=id+lb3.Text+",";
				}
			}
			if(id.Length>0)
			{
				// Drops the trailing comma, so "12,15," becomes "12,15" inside the not in(...)
				// filter.
				id=id.Substring(0,id.Length-1);
				strsql=strsql+" and a.id not in("+id+")";
			}
			DataView Users;
			Users=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strsql).Tables[0].DefaultView;
			Users.Sort= DataQueryClass.IsNull(Session["cert56"],"").ToString();
			// The picker has its own Session sort and page keys, separate from the room grid's.
			invigilatorGrid.CurrentPageIndex=int.Parse(DataQueryClass.IsNull(Session["page1xwyyjklsap"],"0").ToString());
			invigilatorGrid.DataSource=Users;
			try
			{
				invigilatorGrid.DataBind();
			}
			catch
			{
				invigilatorGrid.CurrentPageIndex=invigilatorGrid.PageCount-1;
				invigilatorGrid.DataBind();
			}
		}
		
		//构建sql查询语句
		private string BiuldSQL()
		{
			string sqlstr;
			// Lists every room used in the selected period, with its section, student count,
			// admission-number range and the four invigilator names and ids. Each name and id
			// subquery must find at most one distinct value per room. Otherwise SQL Server raises
			// an error for a subquery that returns more than one row.
			sqlstr="select a.jslbh,kq=(select kqmc from yytk_kq where kqbh=@kqbh"+
			"),ksxq=(select dmmc from dm_xq where dm=a.xqdm),kchm=(select distinct kch from py_xwyykcap where jsbh=a.jslbh and kqbh=@kqbh),"+
			"rs=(select count(xh) from py_xwyykcap where jsbh=a.jslbh and kqbh=@kqbh),a.dz,"+
				"kszh=(select min(zkzh) from py_xwyykcap where jsbh=a.jslbh and kqbh=@kqbh),"+
			"jszh=(select max(zkzh) from py_xwyykcap where jsbh=a.jslbh and kqbh=@kqbh),";
			sqlstr=sqlstr+"jklsbh1=(select xm from dm_jkry where id in(select distinct zkls from py_xwyykcap where jsbh=a.jslbh and kqbh=@kqbh)),"+
			"jklsbh2=(select xm from dm_jkry where id in(select distinct fjls from py_xwyykcap where jsbh=a.jslbh and kqbh=@kqbh)),"+
			"jklsbh3=(select xm from dm_jkry where id in(select distinct fjls1 from py_xwyykcap where jsbh=a.jslbh and kqbh=@kqbh)),"+
			"jklsbh4=(select xm from dm_jkry where id in(select distinct fjls2 from py_xwyykcap where jsbh=a.jslbh and kqbh=@kqbh)),";
			sqlstr=sqlstr+"ksrs=(select count(*) from py_xwyykcap where jsbh=a.jslbh and kqbh=@kqbh),"+
				"jklsid1=(select id from dm_jkry where id in(select distinct zkls from py_xwyykcap where jsbh=a.jslbh and kqbh=@kqbh)),"+
				"jklsid2=(select id from dm_jkry where id in(select distinct fjls from py_xwyykcap where jsbh=a.jslbh and kqbh=@kqbh)),"+
				"jklsid3=(select id from dm_jkry where id in(select distinct fjls1 from py_xwyykcap where jsbh=a.jslbh and kqbh=@kqbh)),"+
				"jklsid4=(select id from dm_jkry where id in(select distinct fjls2 from py_xwyykcap where jsbh=a.jslbh and kqbh=@kqbh))";
			sqlstr=sqlstr+" from py_jsjbxx a  where a.jslbh in(select distinct jsbh from py_xwyykcap where kqbh=@kqbh)";
			// The @xqdm parameter is always supplied by GetExamData, but it is referenced only
			// when a campus is chosen.
			if(campusList.SelectedValue!="")
				sqlstr=sqlstr+" and a.xqdm=@xqdm";
			sqlstr=sqlstr+" order by kchm";
			return sqlstr;
		}
		//按所选考期和校区执行查询
		private DataSet GetExamData(string sql)
		{
			using(SqlConnection conn=new SqlConnection(DbConfig.GetSetting()))
			{
				SqlCommand cmd=new SqlCommand(sql,conn);
				// Both the room list and the export run through this method. It fills in the
				// period and campus from the current dropdown selections.
				cmd.Parameters.Add(new SqlParameter("@kqbh",dlistxq.SelectedValue));
				cmd.Parameters.Add(new SqlParameter("@xqdm",campusList.SelectedValue));
				SqlDataAdapter da=new SqlDataAdapter(cmd);
				DataSet ds=new DataSet();
				da.Fill(ds);
				return ds;
			}
		}
		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			// Clicking the same column again adds " desc". A third click finds "col desc", which
			// no longer matches, so the order goes back to ascending.
			if( DataQueryClass.IsNull(Session["sortxwyyjklsap"],"").ToString()==e.SortExpression)
				Session["sortxwyyjklsap"]=e.SortExpression+" desc";
			else
				Session["sortxwyyjklsap"]=e.SortExpression;
			BindData();
		}

		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// The new page index is stored before rebinding, because BindData reads it from
			// Session.
			Session["pagexwyyjklsap"]= e.NewPageIndex;
			BindData();	
		}

		private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
		{
			using(SqlConnection conn=new SqlConnection(DbConfig.GetSetting()))
			{
				// Clears all four invigilator slots for every student row of this room in the
				// selected period, directly in the database.
				SqlCommand cmd=new SqlCommand("update py_xwyykcap set zkls=null,fjls=null,fjls1=null,fjls2=null where jsbh=@jsbh and kqbh=@kqbh",conn);
				cmd.Parameters.Add(new SqlParameter("@jsbh",e.Item.Cells[0].Text));
				cmd.Parameters.Add(new SqlParameter("@kqbh",dlistxq.SelectedValue));
				conn.Open();
				cmd.ExecuteNonQuery();
			}
			BindData();
			TextBox tb1;
			TextBox tb2;
			TextBox tb3;
			TextBox tb4;
			tb1=(TextBox)e.Item.FindControl("jkls1");
			tb2=(TextBox)e.Item.FindControl("jkls2");
			tb3=(TextBox)e.Item.FindControl("jkls3");
			tb4=(TextBox)e.Item.FindControl("jkls4");
			if(tb1!=null && tb2!=null && tb3!=null && tb4!=null)
			{
				tb1.Text="";
				tb2.Text="";
				tb3.Text="";
				tb4.Text="";
			}
			invigilatorTable.Visible=false;
			PageCtrl.ShowMessage(this,"取消成功!");
		}

		private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
		{
			// Each row command selects a slot: Edit means slot 1, Cancel slot 2, Delete slot 3,
			// and any other command slot 4. The DataGrid raises ItemCommand before the specific
			// command event, so the specific handler's slot number replaces the 4.
			invigilatorTable.Visible=true;
			BindDatajkjs();
			Session["jslb"]="3";
			Session["itemid"]= e.Item.ItemIndex;
		}
		#region 取数据列表框的索引
		/// <summary>
		/// Returns the position of the first item whose trimmed value matches sval, or 0 when none
		/// matches.
		/// </summary>
		private int GetListIndex(DropDownList alist,string sval)
		{
			int i=0;
			int index=0;
			for(i=0;i<alist.Items.Count;i++)
			{
				if(alist.Items[i].Value.Trim()==sval.Trim())
				{
					index=i;
					break;
				}
			}
			return index;
		}
		#endregion
		
	
		private void BtnCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}
		#region 导出到dbf文件
		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			string sqlsc;
			sqlsc="select kq=(select kqmc from yytk_kq where kqbh=@kqbh"+
			"),ksxq=(select dmmc from dm_xq where dm=a.xqdm),kchm=(select distinct kch from py_xwyykcap where jsbh=a.jslbh and kqbh=@kqbh),"+
			"a.dz,(select min(zkzh) from py_xwyykcap where jsbh=a.jslbh and kqbh=@kqbh)+'--'+(select max(zkzh) from py_xwyykcap where jsbh=a.jslbh and kqbh=@kqbh) as kszhjszh,";
			sqlsc=sqlsc+"jkls1=(select xm from dm_jkry where id in(select distinct zkls from py_xwyykcap where jsbh=a.jslbh and kqbh=@kqbh)),"+
			"jkls2=(select xm from dm_jkry where id in(select distinct fjls from py_xwyykcap where jsbh=a.jslbh and kqbh=@kqbh)),"+
			"jkls3=(select xm from dm_jkry where id in(select distinct fjls1 from py_xwyykcap where jsbh=a.jslbh and kqbh=@kqbh)),"+
			"jkls4=(select xm from dm_jkry where id in(select distinct fjls2 from py_xwyykcap where jsbh=a.jslbh and kqbh=@kqbh)),";
			sqlsc=sqlsc+"ksrs=(select count(*) from py_xwyykcap where jsbh=a.jslbh and kqbh=@kqbh)";
			sqlsc=sqlsc+" from py_jsjbxx a  where a.jslbh in(select distinct jsbh from py_xwyykcap where kqbh=@kqbh)";
			if(campusList.SelectedValue!="")
				sqlsc=sqlsc+" and a.xqdm=@xqdm";
			DbFileMapDataSet ds1;
			// A fresh directory per export, named by a 32-hex-digit GUID, keeps simultaneous
			// exports from overwriting each other's jsapb.dbf.
			string exportDir = Guid.NewGuid().ToString("N");
			System.IO.Directory.CreateDirectory(Server.MapPath("../out/" + exportDir + "/"));
			ds1=new DbFileMapDataSet(Server.MapPath("../out/" + exportDir + "/"),"jsapb", DbFileMapDataSet.TableType.JSApb );

			DataSet All;
			//取数据集
			All=GetExamData(sqlsc);

			string destfilename;
			destfilename="";

			// Convert reports failure by returning false. On success, a script opens the generated
			// .dbf in a new window for download.
			if( !ds1.Convert(All) )
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
			else
			{//生成下载文件路径
				destfilename= Nsoft.Common.PageBase.UrlBase + "/out/" + exportDir + "/jsapb.dbf";
				Response.Write("<script language=javascript>window.open('"+destfilename+"')</script>");
				return;
			}
		}
		#endregion
		//安排监考老师
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			string sqlsc;
			// Writes the ids currently held in each row's labels. That includes picks made in the
			// browser but not yet saved.
			sqlsc="update py_xwyykcap set zkls=@zkls,fjls=@fjls,fjls1=@fjls1,fjls2=@fjls2 where jsbh=@jsbh and kqbh=@kqbh";
			SqlConnection conn = new SqlConnection(DbConfig.GetSetting());
			conn.Open();
			// All rows update in one transaction, so a failure on any row leaves every room
			// unchanged.
			SqlTransaction objTx=conn.BeginTransaction();
			try
			{
				foreach(DataGridItem item in dgData.Items)
				{
					string jsbh;
					Label lb;
					Label lb1;
					Label lb2;
					Label lb3;
					jsbh=this.dgData.DataKeys[item.ItemIndex].ToString();
					lb=(Label)item.FindControl("jklsid1");
					lb1=(Label)item.FindControl("jklsid2");
					lb2=(Label)item.FindControl("jklsid3");
					lb3=(Label)item.FindControl("jklsid4");
					if(lb!=null && lb1!=null && lb2!=null && lb3!=null)
					{
						SqlCommand cmd=new SqlCommand(sqlsc,conn,objTx);
						cmd.Parameters.Add(new SqlParameter("@zkls",lb.Text));
						cmd.Parameters.Add(new SqlParameter("@fjls",lb1.Text));
						cmd.Parameters.Add(new SqlParameter("@fjls1",lb2.Text));
						cmd.Parameters.Add(new SqlParameter("@fjls2",lb3.Text));
						cmd.Parameters.Add(new SqlParameter("@jsbh",item.Cells[0].Text));
						cmd.Parameters.Add(new SqlParameter("@kqbh",dlistxq.SelectedValue));
						cmd.ExecuteNonQuery();
					}
				}
				
				objTx.Commit();
			}
			catch (Exception err)
			{
				// Rolls back the rows already updated and reports the database error text. The
				// early return stops the success message from showing.
				objTx.Rollback();
				PageCtrl.ShowMessage(this,"保存出错! "+err.Message);
				return;
			}
			finally
			{
				conn.Close();
			}
			PageCtrl.ShowMessage(this,"保存成功!");
		}
		//获取选中列表框中的内容
		private string GetChkID()
		{
			// Joins the first cell of each checked row with commas, for example "A101,A103". It
			// returns an empty string when nothing is checked.
			int i=0;
			DataGridItem dgr;
			CheckBox chk;
			string str="";
			for(i=0;i<dgData.Items.Count;i++)
			{
				dgr=dgData.Items[i];
				chk=(CheckBox)dgr.FindControl("chkSel");
				if(chk.Checked)
					str+=dgr.Cells[0].Text+",";
			}
			if(str!="") 
				str=str.Substring(0,str.Length-1);
			return str;
		}
	
		private void dtjkjs_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// The new page index is stored before rebinding, because BindDatajkjs reads it from
			// Session.
			Session["page1xwyyjklsap"]= e.NewPageIndex;
			BindDatajkjs();	
		}
		private void Imagebutton3_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			invigilatorTable.Visible=false;
		}

		private void dgData_EditCommand(object source, DataGridCommandEventArgs e)
		{
			invigilatorTable.Visible=true;
			BindDatajkjs();
			Session["jslb"]="1";
			Session["itemid"]= e.Item.ItemIndex;
		}

		private void dtjkjs_UpdateCommand(object source, DataGridCommandEventArgs e)
		{
			TextBox tb;
			Label id;
			string itemid;
			// itemid is the room row's index within dgData's current page, as stored by the row
			// command that opened the picker. jslb is the slot number from 1 to 4 chosen by that
			// command.
			itemid=Session["itemid"].ToString();
			string jslb;
			jslb=Session["jslb"].ToString();
			if(jslb=="1")
			{
				tb=(TextBox)dgData.Items[Convert.ToInt32(itemid)].FindControl("jkls1"); 
				id=(Label)dgData.Items[Convert.ToInt32(itemid)].FindControl("jklsid1"); 
				if(tb!=null && id!=null)
				{
					// The picker row's second cell supplies the shown name and its first cell the
					// id. Nothing is stored until Save.
					tb.Text=e.Item.Cells[1].Text;
					id.Text=e.Item.Cells[0].Text;
				}
			}
			if(jslb=="2")
			{
				tb=(TextBox)dgData.Items[Convert.ToInt32(itemid)].FindControl("jkls2"); 
				id=(Label)dgData.Items[Convert.ToInt32(itemid)].FindControl("jklsid2"); 
				if(tb!=null && id!=null)
				{
					tb.Text=e.Item.Cells[1].Text;
					id.Text=e.Item.Cells[0].Text;
				}
			}
			if(jslb=="3")
			{
				tb=(TextBox)dgData.Items[Convert.ToInt32(itemid)].FindControl("jkls3"); 
				id=(Label)dgData.Items[Convert.ToInt32(itemid)].FindControl("jklsid3"); 
				if(tb!=null && id!=null)
				{
					tb.Text=e.Item.Cells[1].Text;
					id.Text=e.Item.Cells[0].Text;
				}
			}
			if(jslb=="4")
			{
				tb=(TextBox)dgData.Items[Convert.ToInt32(itemid)].FindControl("jkls4"); 
				id=(Label)dgData.Items[Convert.ToInt32(itemid)].FindControl("jklsid4"); 
				if(tb!=null && id!=null)
				{
					tb.Text=e.Item.Cells[1].Text;
					id.Text=e.Item.Cells[0].Text;
				}
			}
			// The picker closes after a pick, whether or not a matching slot was filled.
			invigilatorTable.Visible=false;
		}

		private void dgData_CancelCommand(object source, DataGridCommandEventArgs e)
		{
			invigilatorTable.Visible=true;
			BindDatajkjs();
			// Slot 2 is used for the Cancel command.
			Session["jslb"]="2";
			Session["itemid"]= e.Item.ItemIndex;
		}

		private void Linkbutton4_Click(object sender, System.EventArgs e)
		{
			BindDatajkjs();

		}

		private void dgData_ItemCommand(object source, DataGridCommandEventArgs e)
		{
			// Ignores commands from header or footer items, whose ItemIndex is negative.
			if(e.Item.ItemIndex<0)
				return;
			invigilatorTable.Visible=true;
			BindDatajkjs();
			// Slot 4 is kept only for row commands that have no specific handler, such as custom
			// command names.
			Session["jslb"]="4";
			Session["itemid"]= e.Item.ItemIndex;

		}

		
	}
}
