/*
 * Lets staff place exam candidates of a chosen term into exam rooms, and remove those placements.
 * On the first request Page_Load fills the term, campus, building and filter lists. BindGrid then
 * queries candidates, either unplaced or placed depending on the two radio buttons, and rooms with
 * their placed counts. Each set goes into a 15-row paged grid whose page index is kept in Session.
 * Action handlers read the checked rows of the visible grid pages through GetChkID and GetJsChkID,
 * write to py_xwyykcap or yytk_bxcj, and call BindGrid so both grids and counts show the change.
 */
namespace Gmis.Scheduling
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Web.Security;
	using GmisData;
	using Belbedor.Common;
	using System.Data.SqlClient;
	using System.Text;
	using FreeTextBoxControls;

	public class ClassroomAllocationPage : Belbedor.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.TextBox txtfpxh;
		protected System.Web.UI.WebControls.DropDownList StudentCategoryList;
		protected System.Web.UI.WebControls.DropDownList GradeList;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.Button btnDel1;
		protected System.Web.UI.WebControls.Button btnDelXs1;
		protected System.Web.UI.WebControls.DropDownList CollegeList;
		protected System.Web.UI.WebControls.Button AutoArrangeButton;
		protected System.Web.UI.WebControls.Button RemoveSeatingButton;
		protected System.Web.UI.WebControls.TextBox ExamNumberTextBox;
		protected System.Web.UI.WebControls.DropDownList dlistxq;
		protected System.Web.UI.WebControls.DropDownList CampusList;
		/// <summary>
		/// RoomsGrid rows carry the room number in cell 0 and, in cell 5, the value the placement
		/// code uses as the room's limit.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid RoomsGrid;
		protected System.Web.UI.WebControls.DropDownList BuildingList;
		protected System.Web.UI.WebControls.Label RoomCountLabel;
		/// <summary>
		/// rdowp and rdoyp decide which candidates BindGrid lists for the selected term: those not
		/// yet placed, or those already placed.
		/// </summary>
		protected System.Web.UI.WebControls.RadioButton rdowp;
		protected System.Web.UI.WebControls.RadioButton rdoyp;
		protected System.Web.UI.WebControls.ImageButton Imagebutton3;
		protected System.Web.UI.WebControls.TextBox RoomSearchTextBox;
		protected System.Web.UI.WebControls.LinkButton Linkbutton4;
		protected System.Web.UI.HtmlControls.HtmlTable RoomsTable;
		protected System.Web.UI.WebControls.CheckBox SelectAllCheckBox;
		protected System.Web.UI.WebControls.ImageButton btnDelXs;


		/// <summary>
		/// Lists are bound only on the first request; on postbacks they keep their view-state items
		/// and selections. Order matters: BindXq must run before Bindjxl, whose query reads
		/// CampusList.SelectedValue, and every list must be filled before BindGrid reads its
		/// selected value.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if( !Page.IsPostBack )
			{
				BindDrop();
				BindTerm();
				BindXq();
                Bindjxl();
				BindGrid();
			}
		}
	

		private void BindDrop()
		{
			// The college list is built only from colleges of students who have rows in yytk_bxcj,
			// each resolved through xj and py_xs subqueries. College and grade get an empty
			// "--请选择--" first item so no filter is chosen by default; the category list gets none
			// and starts on its first row.
			string strsql="select distinct yxdm=(select yxsh from xj where xh=a.xh),yxmc=(select xsmc from py_xs where xsbh=(select yxsh from xj where xh=a.xh)) from yytk_bxcj a ";
			DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strsql).Tables[0];
				CollegeList.DataSource=dt;
				CollegeList.DataTextField="yxmc";
				CollegeList.DataValueField="yxdm";
				CollegeList.DataBind();
				CollegeList.Items.Insert(0,new ListItem("--请选择--",""));
				GradeList.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct nj from xj order by nj");
				GradeList.DataTextField="nj";
				GradeList.DataValueField="nj";
				GradeList.DataBind();
				GradeList.Items.Insert(0,new ListItem("--请选择--",""));
				StudentCategoryList.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_xslb where left(xsfl,1)='1'").Tables[0].DefaultView;
				StudentCategoryList.DataTextField="xslb";
				StudentCategoryList.DataValueField="xslbm";
				StudentCategoryList.DataBind();
		}

		private void BindTerm()
		{
			// Terms are sorted by kqbh descending and no empty item is added, so the highest kqbh
			// becomes the default term that BindGrid and the placement code filter by.
			dlistxq.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select kqbh,kqmc from yytk_kq order by kqbh desc");
			dlistxq.DataTextField="kqmc";
			dlistxq.DataValueField="kqbh";
			dlistxq.DataBind();
		}

		private void BindXq()
		{ 			
			CampusList.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_xq");
			CampusList.DataTextField="dmmc";
			CampusList.DataValueField="dm";
			CampusList.DataBind();
		}

		private void Bindjxl()
		{ 			
			// Buildings are limited to the campus selected at this moment; with no campus selected
			// the parameter is an empty string.
			BuildingList.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select dm,dmmc from dm_jxl where xqdm=@xqdm",new SqlParameter("@xqdm",CampusList.SelectedValue));
			BuildingList.DataTextField="dmmc";
			BuildingList.DataValueField="dm";
			BuildingList.DataBind();
		}

		/// <summary>
		/// A new array is built on each call because a SqlParameter can belong to only one
		/// command's parameter collection. All three parameters are always passed, even when the
		/// built SQL references only some of them.
		/// </summary>
		private SqlParameter[] FilterParams()
		{
			return new SqlParameter[]{
				new SqlParameter("@kqbh",dlistxq.SelectedValue),
				new SqlParameter("@xqdm",CampusList.SelectedValue),
				new SqlParameter("@jxldm",BuildingList.SelectedValue)};
		}

		/// <summary>
		/// Two queries are built from the same filters, candidates for dgData and rooms for
		/// RoomsGrid. Filter clauses are appended only for non-empty selections, which is why each
		/// query starts with "where 1=1".
		/// </summary>
		private void BindGrid()
		{
			StringBuilder strSql=new StringBuilder();
			// Rebinding replaces the row checkboxes that SelectAllCheckBox controlled, so it is
			// reset to match.
			SelectAllCheckBox.Checked=false;
			strSql.Append("select a.xh,a.xm,a.zkzh,");
			strSql.Append("jsdd=(select jsbh from py_xwyykcap where xh=a.xh and kqbh=a.kqbh),kch=(select kch from py_xwyykcap where xh=a.xh and kqbh=a.kqbh) from yytk_bxcj a where 1=1  ");
			if(dlistxq.SelectedValue!="")
				strSql.Append(" and a.kqbh=@kqbh");
			if(CampusList.SelectedValue!="")
				strSql.Append(" and a.ksdd=@xqdm");
			// With rdowp checked, only candidates without a py_xwyykcap row for the term are
			// listed, and only auto-placement is enabled. With rdoyp checked, placed candidates
			// are listed, optionally narrowed to rooms in the chosen building, and only removal is
			// enabled.
			if(rdowp.Checked)
			{
				strSql.Append(" and a.xh not in (select xh from py_xwyykcap where kqbh=@kqbh)");
				AutoArrangeButton.Enabled=true;
				RemoveSeatingButton.Enabled=false;
			}
			if(rdoyp.Checked)
			{
				if(BuildingList.SelectedValue!="")
					strSql.Append(" and a.xh in (select b.xh from py_xwyykcap b  where b.jsbh in(select jslbh from py_jsjbxx where jxldm=@jxldm))");
				strSql.Append(" and a.xh  in (select xh from py_xwyykcap where kqbh=@kqbh)");
				AutoArrangeButton.Enabled=false;
				RemoveSeatingButton.Enabled=true;
			}
			strSql.Append("  order by a.zkzh ");
			DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql.ToString(),FilterParams()).Tables[0];
			lblNum.Text="(共:"+dt.Rows.Count.ToString()+"人)";
			// The saved page index can exceed the page count after rows are placed or removed;
			// DataBind then throws and the catch moves to the last page. Example: 40 rows give 3
			// pages, so index 2 is valid. After 20 are placed, 20 rows give 2 pages, index 2 fails
			// and becomes 1.
			dgData.CurrentPageIndex =int.Parse(ts.IsNull(Session["page"],"0").ToString());
			dgData.PageSize = 15;
			dgData.DataSource = dt.DefaultView;
			try
			{				
				dgData.DataBind();
			}
			catch
			{
				this.dgData.CurrentPageIndex=dgData.PageCount-1;
				this.dgData.DataBind();
			}

			//查询教室相关数据
			StringBuilder jsSql=new StringBuilder();
			// Only rooms with a non-zero ksrl are listed. For each one, kchm is the kch already
			// given to that room in the term and ypxs counts candidates already placed there.
			jsSql.Append("select jslx=(select jslxmc from dm_jslx where jslxbm=a.jslxbm),a.jslbh,xq=(select dmmc from dm_xq where dm=a.xqdm),jxl=(select dmmc from dm_jxl where dm=a.jxldm),kchm=(select distinct kch from py_xwyykcap where jsbh=a.jslbh and kqbh=@kqbh),");
			jsSql.Append("a.dz,a.skrl,a.ksrl,ypxs=(select count(xh) from py_xwyykcap where jsbh=a.jslbh and kqbh=@kqbh) from py_jsjbxx a  where 1=1 and  isnull(a.ksrl,'0')<>'0'");
			if(CampusList.SelectedValue!="")
				jsSql.Append(" and a.xqdm=@xqdm");
			if(BuildingList.SelectedValue!="")
				jsSql.Append(" and a.jxldm=@jxldm");
			jsSql.Append(" order by jslbh");
			DataView dvjs=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,jsSql.ToString(),FilterParams()).Tables[0].DefaultView;
			RoomCountLabel.Text="(共:"+dvjs.Count.ToString()+"教室)";
			RoomsGrid.CurrentPageIndex =int.Parse(ts.IsNull(Session["page1"],"0").ToString());
			RoomsGrid.PageSize = 15;
			RoomsGrid.DataSource = dvjs;
			try
			{
				RoomsGrid.DataBind();
			}
			catch
			{
				this.RoomsGrid.CurrentPageIndex=RoomsGrid.PageCount-1;
				this.RoomsGrid.DataBind();
			}
		}

		private void GetMaxZjh9()
		{
			string zj="10286";
			
			try	
			{
				int i=9-zj.Length;
				int strZjh=int.Parse((string)SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select isnull(max(right(zkzh,"+i.ToString()+")),0) from yytk_bxcj where zkzh like '"+zj+"%' and kqbh=@kqbh",new SqlParameter("@kqbh",dlistxq.SelectedValue)));
				strZjh++;
				string strlastNum="000"+strZjh.ToString();
				zj+=strlastNum.Substring(strlastNum.Length-i,i);
				ExamNumberTextBox.Text=zj;
			}
			catch{}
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
		/// 此方法的内容。		///
		/// </summary>
		private void InitializeComponent()
		{    
			CampusList.SelectedIndexChanged += new System.EventHandler(this.drpxq_SelectedIndexChanged);
			BuildingList.SelectedIndexChanged += new System.EventHandler(this.drpjxl_SelectedIndexChanged);
			this.AutoArrangeButton.Click += new System.EventHandler(this.zdbpzh_Click);
			this.RemoveSeatingButton.Click += new System.EventHandler(this.sczkzh_Click);
			this.btnDelXs.Click += new System.Web.UI.ImageClickEventHandler(this.btnDelXs_Click);
			this.SelectAllCheckBox.CheckedChanged += new System.EventHandler(this.ChkSel_CheckedChanged);
			this.rdowp.CheckedChanged += new System.EventHandler(this.rdowp_CheckedChanged);
			this.rdoyp.CheckedChanged += new System.EventHandler(this.rdoyp_CheckedChanged);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.Linkbutton4.Click += new System.EventHandler(this.Linkbutton4_Click);
			this.RoomsGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.jsxx_PageIndexChanged);
			this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Re-runs both queries with the current filter selections.
		/// </summary>
		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindGrid();
		}

		private void dgData_ItemCreated(object sender,DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
			LinkButton lnk = (LinkButton)e.Item.FindControl("Linkbutton2");
			if (lnk != null)
				lnk.Attributes.Add("onclick", "return confirm('确定要删除该学生信息吗?')");
		}

		/// <summary>
		/// The only check is that no more than one room is checked; an empty selection splits into
		/// a single empty element and passes.
		/// </summary>
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string xh="";
			xh=GetJsChkID();
			string[] rows=xh.Split(new char[]{','});
			try
			{
				if(rows.Length>1)
				{
					PageCtrl.ShowMessage(this,"只允许选择一个教室！");
					return;
				}
			}
			catch
			{ 
				PageCtrl.ShowMessage(this, "分配出错，请与管理员联系!"); 
			}			
			
			BindGrid();
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,"delete from zs_xj where id=@id",new SqlParameter("@id",dgData.DataKeys[e.Item.ItemIndex]));
			BindGrid();
		}

		/// <summary>
		/// Joins cell 1 of each checked candidate row on the current page with commas, e.g.
		/// "A01,A02", and returns "" when nothing is checked. Callers test for "" because splitting
		/// "" still yields one element.
		/// </summary>
		private string GetChkID()
		{
			int i;
			string strlist="";
			for (i=0;i<dgData.Items.Count;i++)
			{
				DataGridItem ctrl=dgData.Items[i];
				CheckBox chkSel=(CheckBox)ctrl.FindControl("chkSel");
				if  (chkSel.Checked)
					strlist=strlist+ctrl.Cells[1].Text+",";
			}
			if (strlist!="")
				strlist=strlist.Substring(0,strlist.Length -1);
			return strlist;
		}

		/// <summary>
		/// Returns row positions within the current RoomsGrid page, e.g. "0,3", not room numbers.
		/// zdbpzh_Click indexes RoomsGrid.Items with them, so only rooms on the visible page can be
		/// chosen.
		/// </summary>
		private string GetJsChkID()
		{
			int i;
			string strlist="";
			for (i=0;i<RoomsGrid.Items.Count;i++)
			{
				DataGridItem ctrl=RoomsGrid.Items[i];
				CheckBox chkSel=(CheckBox)ctrl.FindControl("JSchkSel");
				if  (chkSel.Checked)
					strlist=strlist+ctrl.ItemIndex+",";
			}
			if (strlist!="")
				strlist=strlist.Substring(0,strlist.Length -1);
			return strlist;
		}

		/// <summary>
		/// Deletes each checked candidate's yytk_bxcj row for the selected term only; rows with the
		/// same xh in other terms stay.
		/// </summary>
		private void btnDelXs_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strlist="";
			strlist=GetChkID();
			string[] rows=strlist.Split(new char[]{','});
			int i;
			if(strlist=="")
				Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
			else
			{
				for (i = 0; i <rows.Length; i++)
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,"Delete from yytk_bxcj where xh=@xh and kqbh=@kqbh",new SqlParameter("@xh",rows[i]),new SqlParameter("@kqbh",dlistxq.SelectedValue));
			}
			BindGrid();
		}

		private void rdoyp_CheckedChanged(object sender, System.EventArgs e)
		{
			BindGrid();
			SelectAllCheckBox.Checked=false;
		}

		private void rdowp_CheckedChanged(object sender, System.EventArgs e)
		{
			BindGrid();
			SelectAllCheckBox.Checked=false;
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			PageCtrl.ShowMessage(this, "保存成功");
			BindGrid();
		}

		private void btnDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strlist="";
			strlist=GetChkID();
			string[] rows=strlist.Split(new char[]{','});
			int i;
			if(strlist=="")
				Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
			else
			{
				for (i = 0; i <rows.Length; i++)
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,"update zs_xj set xh='' where id=@id",new SqlParameter("@id",rows[i]));
			}
			BindGrid();
		}

		/// <summary>
		/// Places the checked candidates, in page order, into the checked rooms, in page order,
		/// inside one transaction. A failure therefore undoes every placement made by this click.
		/// </summary>
		private void zdbpzh_Click(object sender, System.EventArgs e)
		{
			SqlConnection conn = new SqlConnection(DbConfig.GetSetting());
			conn.Open();
			SqlTransaction trans = conn.BeginTransaction();
			try
			{
				int i=0;
				int j=0;
				int k=0;
				int beginnum=0;
				int iZkNum;
				string sqlSelectBegin="";

				DataTable dtBegin;
				
				// The starting kch is the highest kch among placed candidates of the selected
				// campus and term, plus one, or 1 when there are none. Example: a maximum of 7
				// gives 8.
				sqlSelectBegin="select  max(a.kch) as kch  from py_xwyykcap a where a.xh in(select xh from yytk_bxcj where ksdd=@xqdm and kqbh=@kqbh) and a.kqbh=@kqbh";
				
				dtBegin=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sqlSelectBegin,FilterParams()).Tables[0];
				
				if(dtBegin.Rows.Count>0)
					if(dtBegin.Rows[0]["kch"].ToString()!="")
						iZkNum=int.Parse(dtBegin.Rows[0]["kch"].ToString())+1;
					else
						iZkNum=1;
				else
					iZkNum=1;

				string chkJs,chkZk,ForZk,sqlJs;

				chkJs="";chkZk="";
				chkJs=GetJsChkID();
				chkZk=GetChkID();
				string[] rowsJs=chkJs.Split(new char[]{','});
				string[] rowsZk=chkZk.Split(new char[]{','});
				// These early returns still pass through finally, which closes the connection
				// without a commit.
				if(chkZk=="")
				{
					Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
					return ;
				}
				if(chkJs=="")
				{
					Response.Write("<SCRIPT>alert('请选择教室!')</SCRIPT>");
					return ;
				}

				// j walks the candidate list across all rooms, k counts candidates put into the
				// current room, and beginnum marks where the current room started in the list.
				for (i = 0; i <rowsJs.Length; i++)
				{
				
					// These counts run inside the transaction, so they include placements inserted
					// earlier in this same click.
					sqlJs="select count(*) as aprs from py_xwyykcap  where kqbh=@kqbh and jsbh=@jsbh";//已排人数
					DataTable dsJs=QueryInTrans(trans,sqlJs,
						new SqlParameter("@kqbh",dlistxq.SelectedValue),
						new SqlParameter("@jsbh",RoomsGrid.Items[System.Convert.ToInt32(rowsJs[i])].Cells[0].Text));
					string sqlJslbh="select distinct kch  as kchm from py_xwyykcap where kqbh=@kqbh and jsbh=@jsbh";
					DataTable dsJslbh=QueryInTrans(trans,sqlJslbh,
						new SqlParameter("@kqbh",dlistxq.SelectedValue),
						new SqlParameter("@jsbh",RoomsGrid.Items[System.Convert.ToInt32(rowsJs[i])].Cells[0].Text));

					// A room is skipped when its placed count already reaches the value in cell 5;
					// otherwise that value minus the count is its number of free places.
					if(System.Convert.ToInt32(dsJs.Rows[0]["aprs"].ToString())<int.Parse(RoomsGrid.Items[System.Convert.ToInt32(rowsJs[i])].Cells[5].Text))
					{
						for (; j <rowsZk.Length; j++)
						{
							// Example: a limit of 30 with 10 placed gives 20 free places, so
							// students j=0..19 are placed. At j=20 the else branch sets
							// beginnum=20, k=0, raises iZkNum, and the next room starts at j=20.
							// If the students run out first, later rooms do nothing because j is
							// already at the end.
							if(k<int.Parse(RoomsGrid.Items[System.Convert.ToInt32(rowsJs[i])].Cells[5].Text)-System.Convert.ToInt32(dsJs.Rows[0]["aprs"].ToString()))
							{
								
								ForZk=rowsZk[j].ToString().Trim();

								string SqlSelect="select zkzh from yytk_bxcj a where a.kqbh=@kqbh and a.xh=@xh";

								DataTable dtZK=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,SqlSelect,
									new SqlParameter("@kqbh",dlistxq.SelectedValue),
									new SqlParameter("@xh",ForZk)).Tables[0];

								// Deleting before inserting keeps at most one placement per
								// candidate and term, so re-placing a candidate moves them instead
								// of adding a second row.
								sqlSelectBegin="delete from py_xwyykcap  where xh=@xh and kqbh=@kqbh"
									+" insert into py_xwyykcap(kqbh,xh,zkzh,jsbh,kch) values(@kqbh,@xh,@zkzh,@jsbh,@kch)";

								// A room that already holds candidates this term keeps its
								// existing kch; otherwise it gets iZkNum, which rises by one each
								// time a room fills in this loop.
								if(dsJslbh.Rows.Count>0)
								{
									ExecInTrans(trans,sqlSelectBegin,
										new SqlParameter("@xh",ForZk),
										new SqlParameter("@kqbh",dlistxq.SelectedValue),
										new SqlParameter("@zkzh",dtZK.Rows[0]["zkzh"].ToString()),
										new SqlParameter("@jsbh",RoomsGrid.Items[System.Convert.ToInt32(rowsJs[i])].Cells[0].Text),
										new SqlParameter("@kch",dsJslbh.Rows[0]["kchm"].ToString()));
								}
								else
								{
									ExecInTrans(trans,sqlSelectBegin,
										new SqlParameter("@xh",ForZk),
										new SqlParameter("@kqbh",dlistxq.SelectedValue),
										new SqlParameter("@zkzh",dtZK.Rows[0]["zkzh"].ToString()),
										new SqlParameter("@jsbh",RoomsGrid.Items[System.Convert.ToInt32(rowsJs[i])].Cells[0].Text),
										new SqlParameter("@kch",iZkNum.ToString()));
								}
								k++;
							}
							else
							{
								j=beginnum+k;
								beginnum=beginnum+k;
								k=0;
								iZkNum=iZkNum+1;
								break;
							}
						}
					}
				}
				trans.Commit();
			}
			catch (Exception ex)
			{
				// Rolling back removes every delete and insert of this click; the exception text
				// is shown to the user.
				trans.Rollback();
				PageCtrl.ShowMessage(this, "保存出错! "+ex.Message); 
			}
			finally
			{	conn.Close();}
			BindGrid();
		}

		/// <summary>
		/// Commands get both the transaction's connection and the transaction itself, because a
		/// command run on a connection with a pending local transaction must have its Transaction
		/// set.
		/// </summary>
		private static DataTable QueryInTrans(SqlTransaction trans, string sql, params SqlParameter[] prms)
		{
			SqlCommand cmd = new SqlCommand(sql, trans.Connection, trans);
			foreach (SqlParameter p in prms)
				cmd.Parameters.Add(p);
			DataTable dt = new DataTable();
			new SqlDataAdapter(cmd).Fill(dt);
			return dt;
		}

		private static void ExecInTrans(SqlTransaction trans, string sql, params SqlParameter[] prms)
		{
			SqlCommand cmd = new SqlCommand(sql, trans.Connection, trans);
			foreach (SqlParameter p in prms)
				cmd.Parameters.Add(p);
			cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Removes the py_xwyykcap rows of the checked candidates for the selected term, which
		/// returns them to the unplaced list; their yytk_bxcj rows stay.
		/// </summary>
		private void sczkzh_Click(object sender, System.EventArgs e)
		{
			string strlist="";
			strlist=GetChkID();
			string[] rows=strlist.Split(new char[]{','});
			int i;
			if(strlist=="")
				Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
			else
			{
				for (i = 0; i <rows.Length; i++)
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,"delete from py_xwyykcap  where xh=@xh and kqbh=@kqbh",
						new SqlParameter("@xh",rows[i]),
						new SqlParameter("@kqbh",dlistxq.SelectedValue));
			}
			BindGrid();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The index is kept in Session because BindGrid, which every handler calls, restores
			// it from there; rooms use "page1" the same way.
			this.Session["page"]=e.NewPageIndex;
			BindGrid();
		}

		private void jsxx_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.Session["page1"]=e.NewPageIndex;
			BindGrid();
		}

		private void drpxq_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Buildings depend on the campus, so the building list is rebuilt before the grids are
			// re-queried with it.
			Bindjxl();
			BindGrid();
		}

		private void Linkbutton4_Click(object sender, System.EventArgs e)
		{

			// Searches rooms whose number starts with RoomSearchTextBox text within the selected
			// campus; empty text matches every room. Unlike BindGrid, the search ignores the
			// building and excludes rooms listed in py_kkbj for the term code from v_current_term.
			// Only RoomsGrid is rebound.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select a.jslbh,xq=(select dmmc from dm_xq where dm=a.xqdm),jxl=(select dmmc from dm_jxl where dm=a.jxldm),");
			strSql.Append("a.dz,a.skrl,a.ksrl,ypxs=(select count(xh) from py_xwyykcap where jsbh=a.jslbh and kqbh=@kqbh) from py_jsjbxx a  where 1=1 and  isnull(a.ksrl,'0')<>'0'and a.jslbh not in(select jsbh from py_kkbj where termcode=(select termcode from v_current_term ))");
			if(CampusList.SelectedValue!="")
				strSql.Append(" and a.xqdm=@xqdm");
			strSql.Append(" and a.jslbh like @jslbh+'%'");
			strSql.Append(" order by jslbh");
			DataView dvjs=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql.ToString(),
				new SqlParameter("@kqbh",dlistxq.SelectedValue),
				new SqlParameter("@xqdm",CampusList.SelectedValue),
				new SqlParameter("@jslbh",RoomSearchTextBox.Text)).Tables[0].DefaultView;
			RoomCountLabel.Text="(共:"+dvjs.Count.ToString()+"教室)";
			RoomsGrid.CurrentPageIndex =int.Parse(ts.IsNull(Session["page1"],"0").ToString());
			RoomsGrid.PageSize = 15;
			RoomsGrid.DataSource = dvjs;
			try
			{
				RoomsGrid.DataBind();
			}
			catch
			{
				this.RoomsGrid.CurrentPageIndex=RoomsGrid.PageCount-1;
				this.RoomsGrid.DataBind();
			}

		}

		private void drpjxl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindGrid();
		}

        //全选
		private void ChkSel_CheckedChanged(object sender, System.EventArgs e)
		{
			// Sets or clears each row checkbox on the current dgData page to match
			// SelectAllCheckBox, and stops with a message at the first row without a "chkSel"
			// control.
			int index;
			if(SelectAllCheckBox.Checked)
			{
				for(index=0;index<dgData.Items.Count;index++)
				{
					CheckBox chkselect=(CheckBox)dgData.Items[index].Cells[0].FindControl("chkSel");
					if (chkselect!=null)
						chkselect.Checked=true;
					else
					{
						PageCtrl.ShowMessage(this, "出现错误,请与管理员联系！");
						return;
					}
				}
			}
			else
			{
				for(index=0;index<dgData.Items.Count;index++)
				{
					CheckBox chkselect=(CheckBox)dgData.Items[index].Cells[0].FindControl("chkSel");
					if (chkselect!=null)
						chkselect.Checked=false;
					else
					{
						PageCtrl.ShowMessage(this, "出现错误,请与管理员联系！");
						return;
					}
				}
			}
		}
	}
}
