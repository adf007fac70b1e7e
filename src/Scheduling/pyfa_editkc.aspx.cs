/*
 * Edits the course list of one training plan, picked by the query-string values xslb, zydm, nd and
 * yxsh that every query here filters on. BindData loads the plan rows into a paged grid, and
 * dgData_ItemDataBound fills each row's dropdowns from code tables. Save, add, group and ungroup
 * handlers change py_pyfa rows and then rebind, so the grid always shows stored values. The page
 * index and sort expression are kept in session, so every rebind returns to the same page. When
 * xslbmc is "硕博连读", added and saved courses are also written to the matching rows with xsfl '13'.
 */
namespace Gmis.Scheduling
{
	#region 重用

	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	#endregion
	/// <summary>
	/// pyfa_editkc 的摘要说明.
	/// </summary>
	public class pyfa_editkc : Nsoft.Common.PageBase
	{
		#region 重用

		/// <summary>
		/// DataKeys on this grid are indexed by item position on the current page, and the key
		/// values are what PY_PYFA.GetDetails and Delete receive.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgData;
		/// <summary>
		/// ds1 to ds3 receive the dm_kclb, dm_skfs and dm_ksfs tables, which are reloaded for every
		/// bound item and bound into that row's dropdowns.
		/// </summary>
		protected System.Data.DataSet ds1;
		protected System.Data.DataSet ds2;
		protected System.Data.DataSet ds3;
		protected System.Data.DataSet ds4;              
		/// <summary>
		/// Takes one or more course codes separated by commas, such as "A01,B02", with or without a
		/// trailing comma.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtkcbh;
		protected System.Web.UI.WebControls.TextBox txtkcmc;
		/// <summary>
		/// Shows the number of rows in the whole result, not just the rows on the current page.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.Label lblminxf;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		/// <summary>
		/// TextBox1 is the lower count for a new group and TextBox4 the upper count; an empty
		/// TextBox4 is read as 0, which means no upper count.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox4;
		/// <summary>
		/// Its text is written to the sm column of every row in a new group.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtsm;
		protected System.Web.UI.WebControls.DropDownList drpkc;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected System.Web.UI.WebControls.ImageButton ImageButton2;
		protected System.Web.UI.WebControls.ImageButton ImageButton3;
		protected Gmis.WebControl.PageTitle PageTitle1;

		#endregion

		/// <summary>
		/// The title is set on every request, but data is bound only on the first one, so on
		/// postback the handlers read the values the user edited rather than freshly bound ones.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			PageTitle1.Title = "培养方案课程安排(学生类别:"+ts.IsNull(Request.QueryString["xslbmc"],"")+" 专业:"+ts.IsNull(Request.QueryString["zymc"],"")+")";

			if (!Page.IsPostBack)
			{
				BindData();
				//显示最低要求学分
				//本专业课程最低要求学分
				this.Label1.Text="本专业最低要求学分为:"+GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),CommandType.Text,"select zxf from py_pyfa_m where zydm=@zydm and xsfl=@xsfl and nd=@nd and yxsh=@yxsh",
					Param("@zydm",ts.IsNull(Request.QueryString["zydm"],"").ToString()),
					Param("@xsfl",ts.IsNull(Request.QueryString["xslb"],"").ToString()),
					Param("@nd",ts.IsNull(Request.QueryString["nd"],"").ToString()),
					Param("@yxsh",ts.IsNull(Request.QueryString["yxsh"],"").ToString()));
				

				// Each known xslb code sets the exit link to its own list page; any other code
				// leaves NavigateUrl unchanged.
				switch (ts.IsNull(Request.QueryString["xslb"],"").ToString())
				{
					case "10":
						lnkExit.NavigateUrl="pyfa_xls.aspx";
						break;
					case "11":
						lnkExit.NavigateUrl="DoctoralPlanPage.aspx";
						break;
					case "12":
						lnkExit.NavigateUrl="DualDegreePlanPage.aspx";
						break;
					case "20":
						lnkExit.NavigateUrl="pyfa_zyxws.aspx";
						break;
					case "30":
						lnkExit.NavigateUrl="EquivalentDegreePlanPage.aspx";
						break;
					case "31":
						lnkExit.NavigateUrl="EquivalentDoctoratePlans.aspx";
						break;
					default:
						break;
				}
			}
		}

		#region 参数
		private static SqlParameter Param(string name, object value)
		{
			return new SqlParameter(name, value==null ? "" : value);
		}
		#endregion

		#region 数据绑定
		/// <summary>
		/// Rows are ordered by zu first, so ungrouped rows (empty zu) come before grouped ones and
		/// members of a group sit together; within a group, rows with xwk '1' come before '0'.
		/// </summary>
		private void BindData()
		{
			// kcmc comes from a subquery on py_kc and is null when the course code has no match
			// there.
			string strSql="select id,xsfl,zydm,kcbh,kcmc=(select kcmc from py_kc where kcbh=py_pyfa.kcbh),kclx,kcxs,kcxf,kksj,kkfs,ksfs,zu,zunum1,zunum2,bz,sm,xwk,yxsh  ";
			strSql+=" from py_pyfa where xsfl=@xsfl and zydm=@zydm";
			strSql+=" and nd=@nd and yxsh=@yxsh";

			strSql+=" order by zu,xwk desc,kclx,kcbh ";

			//前台记录数
			DataView DataList1= GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,strSql,
				Param("@xsfl",ts.IsNull(Request.QueryString["xslb"],"").ToString()),
				Param("@zydm",ts.IsNull(Request.QueryString["zydm"],"").ToString()),
				Param("@nd",ts.IsNull(Request.QueryString["nd"],"").ToString()),
				Param("@yxsh",ts.IsNull(Request.QueryString["yxsh"],"").ToString())).Tables[0].DefaultView;
			lblNum.Text="(共:"+DataList1.Table.Rows.Count.ToString()+"门课程)";

			

			// The session page index defaults to 0; a non-empty session sort expression reorders
			// the view and overrides the SQL order.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString());
			DataList1.Sort= ts.IsNull(Session["dmwh_zysort"],"").ToString();
			dgData.PageSize=int.Parse(sPageSize);
			dgData.DataSource=DataList1;
			// DataBind throws when the saved page index is past the last page. Example: 21 rows at
			// 10 per page, showing page index 2; after one deletion there are 20 rows and 2 pages,
			// so the catch moves to index 1 and binds again.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
			//在本专业查询最低学分


			
			this.lblminxf.Text=ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),"p_pyfa_minxf",ts.IsNull(Request.QueryString["xslb"],"").ToString(),ts.IsNull(Request.QueryString["zydm"],"").ToString(),ts.IsNull(Request.QueryString["nd"],"").ToString(),ts.IsNull(Request.QueryString["yxsh"],"").ToString()),"").ToString();
		}

		#endregion


		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so handlers, including Page_Load, are
		/// attached before any of those events fire.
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
			this.ImageButton1.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click);
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.ImageButton2.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton2_Click);
			this.ImageButton3.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton3_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	

		private void Button1_Click(object sender, System.EventArgs e)
		{
		}

		#region 分页

		/// <summary>
		/// The new index is stored in session so that the rebinds after save, add or delete stay on
		/// this page.
		/// </summary>
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["page"]=e.NewPageIndex;
			BindData();
		}

		#endregion

		#region 设置光标
		/// <summary>
		/// ItemCreated also runs when the grid is rebuilt from view state on postback, so these
		/// attributes are present on every request. Header, footer and pager items have a negative
		/// ItemIndex and get no hover colours.
		/// </summary>
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex >=0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
			System.Web.UI.WebControls.LinkButton lb=(System.Web.UI.WebControls.LinkButton)e.Item.FindControl("LinkButton1");
			// If the user declines the prompt, the onclick handler returns false and no delete
			// postback takes place.
			if (lb!=null) lb.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");
		}

		#endregion

		#region 删除
		/// <summary>
		/// A row that belongs to a group cannot be deleted; the group has to be cancelled first
		/// with ImageButton3, which clears zu for every member.
		/// </summary>
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			
			
			string id=dgData.DataKeys[e.Item.ItemIndex].ToString();
			LogicLayer.PY_PYFADetails tmodel;
			LogicLayer.PY_PYFA model=new LogicLayer.PY_PYFA();
			
			tmodel=model.GetDetails(id);

			if (ts.IsNull(tmodel.ZU,"").ToString()!="")
			{
				PageCtrl.ShowMessage(this,tmodel.kcbh+"已经设置了分组,请先取消该组,才能删除该数据!");
				return;
			}

			model.Delete(id);
			BindData();
		}
		#endregion

		#region 初始化数据
		/// <summary>
		/// Only data rows are filled; header and footer items skip the control lookups, which would
		/// find nothing there.
		/// </summary>
		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			ds1=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from dm_kclb");
			ds2=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from dm_skfs");
			ds3=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from dm_ksfs");
			if (e.Item.ItemType==ListItemType.Item || e.Item.ItemType==ListItemType.AlternatingItem)
			{
				DropDownList drpkclx=(DropDownList)e.Item.FindControl("drpkclx");
				DropDownList drpkkfs=(DropDownList)e.Item.FindControl("drpkkfs");
				DropDownList drpksfs=(DropDownList)e.Item.FindControl("drpksfs");                
				DropDownList drpkkxq=(DropDownList)e.Item.FindControl("drpkkxq");
				DropDownList drpxwk=(DropDownList)e.Item.FindControl("drpxwk");                
				Label kkxq=(Label)e.Item.FindControl("lblkkxq");
				Label lblzu=(Label)e.Item.FindControl("lblzu");
				Label lblxwk=(Label)e.Item.FindControl("lblxwk");
				TextBox txtbz=(TextBox)e.Item.FindControl("txtbz");
				txtbz.Text=((DataRowView)e.Item.DataItem)["bz"].ToString();


				//显示分组可选
				if (((DataRowView)e.Item.DataItem)["zu"].ToString()!="")
				{
					// Example: zu 2, zunum1 1, zunum2 3 gives "第2组,选1-3门"; with zunum2 0 or empty
					// it gives "第2组,选1门", and cell 15's text is then appended.
					lblzu.Text="第"+((DataRowView)e.Item.DataItem)["zu"].ToString()+"组,选"+((DataRowView)e.Item.DataItem)["zunum1"].ToString();
					if (((DataRowView)e.Item.DataItem)["zunum2"].ToString()!="0" && ((DataRowView)e.Item.DataItem)["zunum2"].ToString()!="")
						lblzu.Text=lblzu.Text+"-"+((DataRowView)e.Item.DataItem)["zunum2"].ToString();
					lblzu.Text=lblzu.Text+"门"+e.Item.Cells[15].Text;
				}

				drpkclx.DataSource=ds1.Tables[0].DefaultView;
				drpkclx.DataTextField="kclb";
				drpkclx.DataValueField="kclbm";
				drpkclx.DataBind();
				PageCtrl.SetDrpValue(drpkclx,((DataRowView)e.Item.DataItem)["kclx"].ToString());

				drpkkfs.DataSource=ds2.Tables[0].DefaultView;
				drpkkfs.DataTextField="skfs";
				drpkkfs.DataValueField="skfsm";
				drpkkfs.DataBind();
				PageCtrl.SetDrpValue(drpkkfs,((DataRowView)e.Item.DataItem)["kkfs"].ToString());

				drpksfs.DataSource=ds3.Tables[0].DefaultView;
				drpksfs.DataTextField="ksfs";
				drpksfs.DataValueField="ksfsm";
				drpksfs.DataBind();
				PageCtrl.SetDrpValue(drpksfs,((DataRowView)e.Item.DataItem)["ksfs"].ToString());

				// Term and xwk selections take their stored values from labels bound in the item
				// template, not from the DataItem.
				PageCtrl.SetDrpValue(drpkkxq,kkxq.Text);
				PageCtrl.SetDrpValue(drpxwk,lblxwk.Text);
			}
		}
		#endregion

		#region 保存课程设置

		/// <summary>
		/// Saves the grid, then deletes py_pyjh_tmp rows whose concatenated xh+kcbh has no match in
		/// py_pyjh.
		/// </summary>
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			cmdSbld();
			GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text,"delete from py_pyjh_tmp where xh+kcbh not in(select xh+kcbh from py_pyjh )");	
		
		}
		//单边滚动
		private void cmdSbld()
		{
			//保存修改
			//zu字段是排课是的分组字段,
			string tid;
			LogicLayer.PY_PYFADetails model;			
			LogicLayer.PY_PYFA bllpyfa=new LogicLayer.PY_PYFA();
			
			// Each row is reread with GetDetails, so fields the grid does not edit, such as zu and
			// zunum1, keep their stored values. Only the editable ones are overwritten. One
			// exception stops the loop; rows already updated stay updated.
			try
			{
				for (int i=0;i<dgData.Items.Count;i++)
				{
					if (dgData.Items[i].ItemType==ListItemType.Item || dgData.Items[i].ItemType==ListItemType.AlternatingItem)
					{
						// DataKeys[i] pairs with Items[i] because both are indexed by position on
						// the current page; rows on other pages are not saved.
						tid=dgData.DataKeys[i].ToString();
						model=bllpyfa.GetDetails(tid);
						model.kclx=((DropDownList)dgData.Items[i].FindControl("drpkclx")).SelectedValue;
						model.KKFS=((DropDownList)dgData.Items[i].FindControl("drpkkfs")).SelectedValue;
						model.KSFS=((DropDownList)dgData.Items[i].FindControl("drpksfs")).SelectedValue;
						model.BZ=((TextBox)dgData.Items[i].FindControl("txtbz")).Text;
						model.KKSJ=((DropDownList)dgData.Items[i].FindControl("drpkkxq")).SelectedValue;
						model.nd=ts.IsNull(Request.QueryString["nd"],"").ToString();
						model.xwk=((DropDownList)dgData.Items[i].FindControl("drpxwk")).SelectedValue;


						//无论是不是第一志愿都是同级专业
						bllpyfa.Update(model);
					
						//若为硕博连读,同时添加专升博
						if (ts.IsNull(Request.QueryString["xslbmc"],"").ToString()=="硕博连读")	
						{
							// The '13' rows are matched by course code, major, nd and yxsh, and
							// they receive the group fields too, so grouping and ungrouping carry
							// over to them.
							string sql;
							sql = "update py_pyfa set kclx=@kclx,kkfs=@kkfs,ksfs=@ksfs,bz=@bz,";
							sql +=" kksj=@kksj,nd=@nd,zu=@zu,zunum1=@zunum1,zunum2=@zunum2,xwk=@xwk";
							sql +=" where kcbh=@kcbh and zydm=@zydm and xsfl='13' and nd=@nd and yxsh=@yxsh";
							GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text,sql,
								Param("@kclx",model.kclx),
								Param("@kkfs",model.KKFS),
								Param("@ksfs",model.KSFS),
								Param("@bz",model.BZ),
								Param("@kksj",model.KKSJ),
								Param("@nd",model.nd),
								Param("@zu",model.ZU),
								Param("@zunum1",model.ZUNUM1),
								Param("@zunum2",model.zunum2),
								Param("@xwk",model.xwk),
								Param("@kcbh",model.kcbh),
								Param("@zydm",model.ZYDM),
								Param("@yxsh",model.yxsh));
					
						}

					}					
				}
				// The rebind reloads the grid from the database, so the user sees what was
				// actually stored.
				BindData();
				PageCtrl.ShowMessage(this,"保存成功!请按退出按钮返回");
				
			}
			catch(Exception ex)
			{
				PageCtrl.ShowMessage(this,"保存失败!"+ex.Message);
			}
				
		}
		#endregion

		#region 取ID
		/// <summary>
		/// Returns the keys of the checked rows on the current page, joined by commas with the
		/// trailing comma removed, for example "5,9". It returns "" when nothing is checked, so
		/// callers test that before trusting Split, which would yield one empty element.
		/// </summary>
		private string GetChkID()
		{
			int i=0;
			string str="";
			//选中的是哪一个?
			for (i=0;i<dgData.Items.Count;i++)
			{
				DataGridItem di=dgData.Items[i];
				CheckBox chk=(CheckBox)di.FindControl("chkSel");
				if (chk.Checked)
					str+=dgData.DataKeys[di.ItemIndex].ToString()+","; 
			}
			if (str !="") str=str.Substring(0,str.Length-1);
			return str; 
		}

		#endregion

		#region 添加课程
		private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The code list is first given a trailing comma and then has its last character cut
			// off, so "A01,B02" and "A01,B02," both split into A01 and B02.
			if (txtkcbh.Text.Trim()=="")
			{
				PageCtrl.ShowMessage(this,"请输入课程编号,或选选择课程！");				
				return;
			}
			if (!txtkcbh.Text.EndsWith(","))
				txtkcbh.Text+=",";

			int i=0;
			string kcbh=txtkcbh.Text.Substring(0,txtkcbh.Text.Length-1);			
			string[] tmp=kcbh.Split(',');
			//若该门课程永远不开课
			//防止从网页上直接输入的课程编号
			for (i=0;i<tmp.Length;i++)
			{
				// If any listed code is marked pybj '2' in py_kc, the whole add stops before any
				// row is inserted.
				if (GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),CommandType.Text,"select count(*) from py_kc where kcbh=@kcbh and pybj='2'",Param("@kcbh",tmp[i])).ToString()!="0")
				{
					PageCtrl.ShowMessage(this,"该课程永不开课");
					return;
				}
			}

			try
			{

				LogicLayer.PY_PYFADetails model;
			
				LogicLayer.PY_PYFA bllpyfa=new LogicLayer.PY_PYFA();

				LogicLayer.PY_KCDetails mm;
				string count;
				for (i=0;i<tmp.Length;i++)
				{
					//每个专业课程不能重复
					count=GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),CommandType.Text,"select count(id) from py_pyfa where nd=@nd and xsfl=@xsfl and zydm=@zydm and kcbh=@kcbh and yxsh=@yxsh ",
						Param("@nd",ts.IsNull(Request.QueryString["nd"],"").ToString()),
						Param("@xsfl",ts.IsNull(Request.QueryString["xslb"],"").ToString()),
						Param("@zydm",ts.IsNull(Request.QueryString["zydm"],"").ToString()),
						Param("@kcbh",tmp[i].ToString()),
						Param("@yxsh",ts.IsNull(Request.QueryString["yxsh"],"").ToString())).ToString();
					// Codes already in this plan are skipped, and so are codes that GetDetails
					// cannot find (KCBH null), with no message.
					if (count=="0")
					{
							
						model=new LogicLayer.PY_PYFADetails();
						LogicLayer.CourseRepository bllkc=new LogicLayer.CourseRepository();
						mm=bllkc.GetDetails(tmp[i]);
						if (mm.KCBH!=null)
						{
							model.xsfl=ts.IsNull(Request.QueryString["xslb"],"").ToString();
							model.ZYDM=ts.IsNull(Request.QueryString["zydm"],"").ToString();
							model.kcbh=mm.KCBH;
							model.kclx=mm.KCLBM;
							model.KCXF=mm.KCXF;
							model.KCXS=mm.KCZXS;
							model.KKFS=mm.KKFS;
							// Course category A, B or C (case-insensitive) gets xwk "1" and KSFS
							// "1"; any other category gets "0" and "3". KKJJ "1" maps to KKSJ "1";
							// everything else maps to "2".
							if (mm.KCLBM.ToUpper()=="A" || mm.KCLBM.ToUpper()=="B" || mm.KCLBM.ToUpper()=="C")
							{
								model.xwk="1";
								model.KSFS="1";
							}
							else
							{
								model.xwk="0";
								model.KSFS="3";
							}
							model.KKSJ=(mm.KKJJ=="1") ? "1" : "2";
							// A new course starts ungrouped, with ZUNUM1 "1".
							model.ZU="";
							model.ZUNUM1="1";
							model.nd=ts.IsNull(Request.QueryString["nd"],"").ToString();
							model.BZ="";
							model.yxsh=ts.IsNull(Request.QueryString["yxsh"],"").ToString();
							//无论是不是第一志愿都是同级专业
							bllpyfa.Add(model);
							//若为硕博连读,同时添加专升博
							if (ts.IsNull(Request.QueryString["xslbmc"],"").ToString()=="硕博连读")	
							{
								// The same details object is added a second time, with only xsfl
								// changed to '13'.
								model.xsfl="13";
								bllpyfa.Add(model);
							}
						}
					
					}
				
				}
				BindData();
				
			}
			catch(Exception ex)
			{				
				PageCtrl.ShowMessage(this,"添加失败!"+ex.Message);
				return;
			}
			// The inputs are cleared only after success; the catch returns early and keeps them
			// for correction.
			txtkcbh.Text="";
			txtkcmc.Text="";
		}

		#endregion

		#region 分组
		/// <summary>
		/// Makes the checked rows one group that requires num1 to num2 courses. Example with 4 rows
		/// checked: 2 and 3 pass; 3 and 3 are rejected because num1 &gt;= num2 when num2 &gt; 0; 5
		/// and 0 are rejected because 5 exceeds 4.
		/// </summary>
		private void ImageButton2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strid="";
			strid=GetChkID();
			string[] tid=strid.Split(',');

			if (strid=="")
			{
				PageCtrl.ShowMessage(this,"请选择要分组的课程!");
				return;
			}
			
			int num1;
			int num2;
			try
			{
				num1=int.Parse(TextBox1.Text);
				num2=int.Parse(this.TextBox4.Text.Trim()==""?"0":this.TextBox4.Text.Trim());
			}
			catch
			{
				PageCtrl.ShowMessage(this,"请输入正确的数值!");
				return;
			}
			if (num1<0)
			{
				PageCtrl.ShowMessage(this,"请输入正确的数值!");
				return;
			}
			else if (num1>=num2 && num2>0)
			{
				PageCtrl.ShowMessage(this,"组内可选课程错误!");
				return;
			}
			else if (num1>tid.Length || num2>tid.Length)
			{
				PageCtrl.ShowMessage(this,"可选课程不能大于等于组内的课程总数!");
				return;
			}

			LogicLayer.PY_PYFA model=new LogicLayer.PY_PYFA();			
			int i=0;
			LogicLayer.PY_PYFADetails mm;
			for (i=0;i<tid.Length;i++)
			{
				mm=model.GetDetails(tid[i]);
				// If any checked row is already grouped, nothing is changed.
				if (ts.IsNull(mm.ZU,"").ToString()!="")
				{
					PageCtrl.ShowMessage(this,mm.kcbh+"已经设置了分组,请先取消该组再重新进行分组!");
					return;
				}
			}

			

			
			SqlConnection myConnection =new SqlConnection(GmisData.DbConfig.GetSetting());

			myConnection.Open();
			SqlTransaction myTransaction=myConnection.BeginTransaction();

			//申请分组号
			//整体申请
			string sql="";
			// The new group number is one more than the largest numeric zu in this plan; in SQL
			// Server an empty zu converts to 0. Example: existing groups 1 and 3 give 4, and no
			// groups give 1.
			sql="select isnull(max(convert(int,zu)),0)+1 from py_pyfa where xsfl=@xsfl and zydm=@zydm and nd=@nd and yxsh=@yxsh";
			string newzu;
			newzu=ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),CommandType.Text,sql,
				Param("@xsfl",ts.IsNull(Request.QueryString["xslb"],"").ToString()),
				Param("@zydm",ts.IsNull(Request.QueryString["zydm"],"").ToString()),
				Param("@nd",ts.IsNull(Request.QueryString["nd"],"").ToString()),
				Param("@yxsh",ts.IsNull(Request.QueryString["yxsh"],"").ToString())),"").ToString();
			
			
			
			try
			{
				// Every row's update runs in one transaction, so any failure rolls back all of
				// them and no partial group is left.
				for (i=0;i<tid.Length;i++)
				{
					sql="update py_pyfa set zu=@zu,zunum1="+num1+",zunum2="+num2+",sm=@sm where id=@id";
					GmisData.SqlData.ExecuteNonQuery(myTransaction,CommandType.Text,sql,Param("@zu",newzu),Param("@sm",txtsm.Text),Param("@id",tid[i]));					
				}
				myTransaction.Commit();
				TextBox1.Text="";
				this.TextBox4.Text="";
				BindData();
			}
			catch(Exception ex)
			{
				myTransaction.Rollback();
				PageCtrl.ShowMessage(this,ex.Message);
			}
			finally
			{
				// The connection is closed whether the commit succeeded or failed.
				myConnection.Close();
			}


			// Saving afterwards stores any grid edits and, for "硕博连读", copies the new group fields
			// to the '13' rows.
			cmdSbld();
		}
		#endregion

		#region 取消分组
		/// <summary>
		/// One checked row is enough: ungrouping clears zu, zunum1 and zunum2 on every row of this
		/// plan that shares its group number.
		/// </summary>
		private void ImageButton3_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strid="";
			strid=GetChkID();
			string[] tid=strid.Split(',');

			if (strid=="")
			{
				PageCtrl.ShowMessage(this,"请选择要取消分组的课程!");
				return;
			}
			else if (tid.Length>1)
			{
				PageCtrl.ShowMessage(this,"请每次选择一门要取消分组的课程,系统自动取消本组的所有课程!");
				return;
			}

			LogicLayer.PY_PYFA bllpyfa=new LogicLayer.PY_PYFA();
			LogicLayer.PY_PYFADetails model;
			string sql;
			try
			{
				sql="";
				model=bllpyfa.GetDetails(tid[0]);
				// A row that has no group causes no update, but the grid is still saved below.
				if (model.ZU!="")
				{
					sql="update py_pyfa set zu='',zunum1=0,zunum2=0 where zu=@zu and zydm=@zydm and xsfl=@xsfl and nd=@nd and yxsh=@yxsh";
					GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text,sql,
						Param("@zu",model.ZU),
						Param("@zydm",ts.IsNull(Request.QueryString["zydm"],"").ToString()),
						Param("@xsfl",ts.IsNull(Request.QueryString["xslb"],"").ToString()),
						Param("@nd",ts.IsNull(Request.QueryString["nd"],"").ToString()),
						Param("@yxsh",ts.IsNull(Request.QueryString["yxsh"],"").ToString()));
				}

				TextBox1.Text="";
				this.TextBox4.Text="";
				
				// The save runs after ungrouping, so each row is reread with zu cleared and that
				// empty group is copied to the '13' rows.
				cmdSbld();
				BindData();
			}			
			catch(Exception ex)
			{
				PageCtrl.ShowMessage(this,ex.Message);
			}
		
			
		}

		#endregion

	}
}
