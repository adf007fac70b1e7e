/*
 * Lists dcmain rows whose dcfs is 3 with the same date filter, sort toggle and per-row delete as
 * the dcfs 2 list. It adds an AspNetPager, a delete-all command and a batch change of start and
 * end times for checked rows. BindData is the common refresh path: every handler that changes
 * data, page or sort calls it afterwards. The page is kept in Session "dcpglist1page" as the
 * pager's 1-based number, and the sort is kept in "dcpglist1sort". Each bound row triggers further
 * lookups into dclb, py_kc and dm_dclx.
 */
namespace Gmis.dcpg
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Nsoft.Common;
	using GmisData;

	public class dcpglist1 : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;//导出到EXCEL
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.TextBox kssj;
		protected System.Web.UI.WebControls.TextBox jssj;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.TextBox kssj1; 
		protected System.Web.UI.WebControls.TextBox jssj1; 
        protected System.Web.UI.WebControls.DataGrid dgData;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!this.Page.IsPostBack)
			{
				// Both prompts are attached only on the first request. Web control attributes are
				// kept in view state, so they stay on later postbacks while view state is enabled.
				cmdRefresh.Attributes.Add("onclick","return confirm('确定要全部删除该记录吗?')");
				Button1.Attributes.Add("onclick","return confirm('确定更新开始时间和结束时间吗?')"); 
				BindData();
			}
		}

		private static DataSet QueryDataset(string strSql, params SqlParameter[] parms)
		{
			DataSet ds=new DataSet();
			using(SqlConnection conn=new SqlConnection(DbConfig.GetSetting()))
			{
				SqlCommand cmd=new SqlCommand(strSql,conn);
				foreach(SqlParameter p in parms)
					cmd.Parameters.Add(p);
				SqlDataAdapter da=new SqlDataAdapter(cmd);
				da.Fill(ds);
			}
			return ds;
		}

		private void BindData()
		{
			string strSql="select * from dcmain where dcfs=3";
			if(kssj.Text!="")
				strSql=strSql + " and dckssj>=@kssj";
			if(jssj.Text!="")
				strSql=strSql + " and dcjssj<=@jssj";

			DataView dvMain;
			dvMain=QueryDataset(strSql,new SqlParameter("@kssj",kssj.Text),new SqlParameter("@jssj",jssj.Text)).Tables[0].DefaultView;
			//记录笔数
			lblNum.Text="(共:"+dvMain.Table.Rows.Count.ToString()+"条)";
			
			// The pager's page size is fixed at 14, while the grid takes its own size from
			// PageBase.sPageSize further down. The info text reads RecordCount, PageCount and
			// CurrentPageIndex, so it is built after those are set.
			pager.PageSize=14;
			pager.RecordCount = dvMain.Count;
			// Session holds a 1-based page number defaulting to "1". The grid index set below
			// subtracts one from the same value, so pager page 2 shows grid page 1.
			pager.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["dcpglist1page"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+ "</b></font>";
			pager.CustomInfoText+=  " 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=  " 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=  " 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";


			//每页记录数,放在web.config的appsettins节
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["dcpglist1page"],"1").ToString())-1;
			dvMain.Sort=ts.IsNull(this.Session["dcpglist1sort"],"").ToString(); 
			dgData.PageSize=int.Parse(PageBase.sPageSize);//每页记录数
			dgData.DataSource=dvMain;
			// A stored page beyond the last makes DataBind throw, and the catch rebinds on the
			// grid's last page.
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
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.Session["dcpglist1page"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex > 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			//添加删除确认框
			LinkButton lbtnDel=(LinkButton)e.Item.FindControl("linkDel");
			if (lbtnDel!=null)
			{
				lbtnDel.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')"); //删除确认
			}
		}

		private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
		{
            using (SqlConnection conn = new SqlConnection(DbConfig.GetSetting()))
            {
                // One batch removes the dcren, dcmaster and dcdetail rows sharing the clicked
                // row's dcid before its dcmain row.
                SqlCommand cmd = new SqlCommand("delete dcren where dcid=@dcid delete dcmaster where dcid=@dcid delete dcdetail where dcid=@dcid delete dcmain where dcid=@dcid", conn);
                cmd.Parameters.Add(new SqlParameter("@dcid", dgData.DataKeys[e.Item.ItemIndex].ToString()));
                conn.Open();
                cmd.ExecuteNonQuery();
            }
			BindData();
		}
		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType==ListItemType.AlternatingItem || e.Item.ItemType==ListItemType.Item)
			{
				LinkButton lbtnDel=(LinkButton)e.Item.FindControl("linkDel");
				DataRowView drv=(DataRowView)e.Item.DataItem;
				// Cells: 2 is the dclx name from dm_dclx, 3 is kcmc from py_kc, 4 is dccs as once
				// or unlimited, 5 is dclbmc from dclb, 6 is validity and 9 is DCsyxs as yes or no.
				e.Item.Cells[4].Text=drv["dccs"].ToString()=="1"?"一次":"不限";
				DataSet ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dclb where dclbid="+drv["DClbid"].ToString()+"");
				e.Item.Cells[5].Text=ds.Tables[0].Rows[0]["dclbmc"].ToString();
                // The row's dcmc value is matched against py_kc.kcbh, and kcmc of the first match
                // is shown.
                DataSet ds1 = QueryDataset("select * from py_kc where kcbh=@kcbh", new SqlParameter("@kcbh", drv["dcmc"].ToString()));
				e.Item.Cells[3].Text=ds1.Tables[0].Rows[0]["kcmc"].ToString();
				DataSet ds2=QueryDataset("select * from dm_dclx where dclxm=@dclxm",new SqlParameter("@dclxm",drv["dclx"].ToString()));
				// Cell 2 is replaced only when dm_dclx has a row for the dclx code; otherwise it
				// keeps its bound text.
				if(ds2.Tables[0].Rows.Count>0)
					e.Item.Cells[2].Text=ds2.Tables[0].Rows[0]["dclx"].ToString();

				// Valid only while now lies between DCkssj and DCjssj inclusive and DCsx is 1.
				// Cell 6 is coloured red in both cases.
				if(DateTime.Now<=(DateTime)(drv["DCjssj"]) && DateTime.Now >= (DateTime)(drv["DCkssj"]) && drv["DCsx"].ToString()=="1")
					e.Item.Cells[6].Text="有效";
				else
					e.Item.Cells[6].Text="无效";
				e.Item.Cells[9].Text=drv["DCsyxs"].ToString()=="1"?"是":"否";
				e.Item.Cells[6].ForeColor=Color.Red;
			}
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("dcpgedit1.aspx");
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// A repeat click on the same column appends " desc", and any other expression sets
			// plain ascending order.
			if (ts.IsNull(this.Session["dcpglist1sort"],"").ToString()==e.SortExpression) 
				this.Session["dcpglist1sort"]=e.SortExpression + " desc";
			else
				this.Session["dcpglist1sort"]=e.SortExpression;
			BindData();
		}

		private void cmdQuery_ServerClick(object sender,System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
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
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.DeleteCommand+=new DataGridCommandEventHandler(dgData_DeleteCommand);
			this.dgData.ItemDataBound+=new DataGridItemEventHandler(dgData_ItemDataBound);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(pager_PageChanged);
			this.cmdQuery.ServerClick +=new System.Web.UI.ImageClickEventHandler(cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
		}
		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager's NewPageIndex is 1-based and stored as is; BindData subtracts one for the
			// grid.
			this.Session["dcpglist1page"]=e.NewPageIndex;
			BindData();
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
            // For every dcmain row with dcfs '3', one batch deletes its dcren, dcmaster and
            // dcdetail rows and then the dcmain rows themselves. The client-side confirm set in
            // Page_Load guards it.
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "delete from dcren where dcid in (select dcid from dcmain where dcfs='3') delete from dcmaster where dcid in (select dcid from dcmain where dcfs='3')  delete from dcdetail where dcid in (select dcid from dcmain where dcfs='3') delete from dcmain where dcfs='3'");
			BindData();
		}
		//获取选择的记录的编号到字符串变量
		private string GetChkID()
		{
			int i;
			string strID;
			strID="";
			// Walks only the items on the current grid page. Each is expected to hold a chkSel
			// check box, and its id comes from the text of cell 0. With rows 12 and 15 checked the
			// loop builds "12,15," and the trailing comma is cut to "12,15".
			for(i=0;i<dgData.Items.Count;i++)
			{
				DataGridItem Item=dgData.Items[i];
				CheckBox chk =(CheckBox)Item.FindControl("chkSel");
				if (chk.Checked)
				{
					strID=strID + Item.Cells[0].Text + ",";
				}
			}
			if (strID!="") 
				strID=strID.Substring(0,strID.Length-1);

			return strID;
		}

		private void Button1_Click(object sender, System.EventArgs e) //批量更改开始时间和结束完成时间
		{
			// Both new times must be filled in before any record is touched.
			if (kssj1.Text==""||jssj1.Text=="")
			{
				PageCtrl.ShowMessage(this,"开始时间和结束时间不可为空!");

			}
			else
			{
			string Id_Lst="";
			Id_Lst =GetChkID();
			string [] strId = Id_Lst.Split(',');
			// Splitting "" gives one empty element, so this check is what stops an update when
			// nothing is selected.
			if (Id_Lst=="")
			{
				PageCtrl.ShowMessage(this,"请选择要更改的调查记录!");
			}
				else
			{
				SqlConnection objConn=new SqlConnection(DbConfig.GetSetting());
				objConn.Open();
				SqlTransaction objTrans=objConn.BeginTransaction();
				try
				{
					// One parameterised command is reused for every id, with only @dcid changing
					// per run. For "12,15" both updates commit together in one transaction, or any
					// exception rolls both back and shows its message.
					SqlCommand cmd=new SqlCommand("update dcmain set dckssj=@kssj,dcjssj=@jssj where dcid=@dcid",objConn,objTrans);
					cmd.Parameters.Add(new SqlParameter("@kssj",kssj1.Text));
					cmd.Parameters.Add(new SqlParameter("@jssj",jssj1.Text));
					SqlParameter pId=cmd.Parameters.Add(new SqlParameter("@dcid",SqlDbType.NVarChar));
					for (int i=0;i<strId.Length;i++)
					{
						pId.Value=strId[i];
						cmd.ExecuteNonQuery();
					}
					objTrans.Commit();
					BindData();
				}
				catch( Exception err )
				{
					objTrans.Rollback();
					PageCtrl.ShowMessage(this,err.Message);
				}
				finally
				{
					objConn.Close();	
				}
				}
			}
		}

	}
}
