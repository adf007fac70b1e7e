/*
 * Lists, filters, sorts, pages, edits, inserts, deletes and exports rows of PY_JSJBXX through two
 * DataGrids fed by one filter set. BindData is the single refresh path: it rebuilds both queries
 * from the SearchYx1, drpksxq and txtjscx filters, and restores the page index and sort order from
 * the Session keys "page" and "jsxxsort". Every grid command writes its SQL first and then calls
 * BindData, so the grids always show fresh data. dgData_ItemDataBound fills the dropdowns inside
 * template rows during binding, and dgData_EditCommand depends on that fill having happened before
 * it selects values.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using GmisData;
using Nsoft.Common;
namespace Gmis.SysMsg
{
	/// <summary>
	/// Page class built on PageBase; its event handlers are attached in InitializeComponent, which
	/// OnInit calls.
	/// </summary>
	public class ClassroomInfoPage : PageBase
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		/// <summary>
		/// Paged, sortable, editable grid bound to the plain PY_JSJBXX columns.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		/// <summary>
		/// Second grid bound to the joined query with looked-up names; it is the source for the
		/// Excel export.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgData1;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.Label lblNum;
		/// <summary>
		/// Filter on xqdm; an empty selected value means no filter.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList drpksxq;
		/// <summary>
		/// Prefix search text matched against JSLBH or DZ.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtjscx;
		protected Gmis.SearchYx SearchYx1;
		/// <summary>
		/// Binding happens only on the first request; on postbacks each handler calls BindData
		/// itself, and ViewState keeps the grids otherwise.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{
				// BindDrop must run first, because BindData reads drpksxq.SelectedValue and
				// SearchYx1.yxValue.
				BindDrop();
				BindData();
			}
		}
		#region 下拉列表绑定
		private void BindDrop()
		{
			SearchYx1.BindDrop(false);
			this.drpksxq.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select dm,dmmc from dm_xq").Tables[0];
			this.drpksxq.DataTextField = "dmmc";
			this.drpksxq.DataValueField = "dm";
			this.drpksxq.DataBind();
			// The placeholder goes at index 0 with an empty value, so BindData skips the xqdm
			// condition until a real item is chosen.
			drpksxq.Items.Insert(0,new ListItem("--请选择--",""));
		}
		#endregion
		#region 绑定数据表数据
		/// <summary>
		/// Both queries start with "where 1=1" so that each active filter can simply append " and
		/// ..."; the two queries get the same filters and so return the same rows.
		/// </summary>
		private void BindData()
		{
			//装入数据列表
			string strSql = "SELECT JSLBH,JSLXBM,YXSH,DZ,SKRL,KSRL,MJ,SB,XQDM,JXLDM FROM PY_JSJBXX where 1=1";
			// Same rows as strSql, but with names resolved by left joins and subqueries, so rows
			// whose codes have no match are still listed.
			string SqlDateSearch="SELECT a.JSLBH,a.JSLXBM,c.xsmc,a.DZ,a.SKRL,a.KSRL,a.MJ,a.SB,b.jslxmc,";
			SqlDateSearch += " xqmc=(select dmmc from dm_xq where dm=a.xqdm),";
			SqlDateSearch += "jxlmc=(select dmmc from dm_jxl where dm=a.jxldm) FROM PY_JSJBXX a left join dm_jslx b on a.jslxbm=b.jslxbm left join py_xs c on a.yxsh=c.xsbh where 1=1";
			if(SearchYx1.yxValue!="")
			{
				strSql = strSql+ " and  yxsh='"+SqlEscape(SearchYx1.yxValue)+"'";
				SqlDateSearch= SqlDateSearch + " and a.yxsh='"+SqlEscape(SearchYx1.yxValue)+"'";
			}
			if(this.drpksxq.SelectedValue!="")
			{
				strSql = strSql+ " and xqdm='"+SqlEscape(this.drpksxq.SelectedValue)+"'";
				SqlDateSearch= SqlDateSearch + " and a.xqdm='"+SqlEscape(this.drpksxq.SelectedValue)+"'";
			}
			if(this.txtjscx.Text!="")
			{
				// The prefix is joined with '%' inside SQL; for input "A1" any row whose JSLBH or
				// DZ starts with "A1" matches.
				strSql =strSql+ " and (jslbh like '"+SqlEscape(this.txtjscx.Text)+"'+'%' or dz like '"+SqlEscape(this.txtjscx.Text)+"'+'%')";
				SqlDateSearch= SqlDateSearch + " and (a.jslbh like '"+SqlEscape(this.txtjscx.Text)+"'+'%' or a.dz like '"+SqlEscape(this.txtjscx.Text)+"'+'%')";
			}
			DataView dv =SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSql).Tables[0].DefaultView;

			DataView ddv =SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,SqlDateSearch).Tables[0].DefaultView;
			// dv.Count is the total number of matching rows, not only the rows on the current
			// page.
			this.lblNum.Text="教室信息共有：("+dv.Count+")条";
			dgData.CurrentPageIndex =int.Parse(ts.IsNull(Session["page"],"0").ToString());
			// Only dgData is sorted; dgData1 keeps the order the query returns.
			dv.Sort=ts.IsNull(Session["jsxxsort"],"").ToString();
			dgData.DataSource = dv;
			dgData1.DataSource = ddv;
			// DataBind throws when the stored page index is past the last page, for example index
			// 4 when a narrower filter leaves 2 pages. The catch then moves to index PageCount-1 =
			// 1 and binds again; Session["page"] keeps the old value.
			try
			{
				dgData.DataBind();
				dgData1.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
				dgData1.DataBind();
			}

		}
		#endregion
		#region 刷新
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}
		#endregion
		#region 导出EXCEL
		/// <summary>
		/// Rebinding first makes dgData1 hold the current filtered rows. The column range passed
		/// runs from 0 to Columns.Count-2, and the returned text is written straight to the
		/// response.
		/// </summary>
		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			BindData();
			Response.Write(PageCtrl.ExportDvToCsvFile(this,dgData1,0,dgData1.Columns.Count-2 ,"教室信息表"));
		}
		#endregion
		#region 用户查询
		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}
		#endregion
		#region 效用函数
		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		private static string SqlEscape(string value)
		{
			if(value==null)
				return "";
			return value.Replace("'","''");
		}
		/// <summary>
		/// 根据下拉列表值返回名称
		/// </summary>
		/// <param name="yxsh"></param>
		public string ReturnYXMC(string yxsh)
		{
			string yxmc="";
			DropDownList jy=new DropDownList ();
			// A DataSet with no DataMember binds its first table.
			jy.DataSource = SqlData.ExecuteDataset ( DbConfig.GetSetting(),CommandType.Text,"select xsbh,xsmc from py_xs");
			jy.DataTextField = "xsmc";
			jy.DataValueField="xsbh";
			jy.DataBind ();
			for(int i=0;i<jy.Items.Count;i++)
			{
				if(ts.IsNull(yxsh,"").ToString()==jy.Items[i].Value)
				{
					yxmc=jy.Items[i].Text;
					break;
				}
			}
			return yxmc;
		}
		/// <summary>
		/// 根据下拉列表值返回名称
		/// </summary>
		/// <param name="jslx"></param>
		public string ReturnJSXX(string jslx)
		{
			string jslxmc="";
			DropDownList jy=new DropDownList ();
			jy.DataSource = SqlData.ExecuteDataset ( DbConfig.GetSetting(),CommandType.Text,"select jslxbm,jslxmc from dm_jslx");
			jy.DataTextField = "jslxmc";
			jy.DataValueField="jslxbm";
			jy.DataBind ();
			for(int i=0;i<jy.Items.Count;i++)
			{
				if(ts.IsNull(jslx,"").ToString()==jy.Items[i].Value)
				{
					jslxmc=jy.Items[i].Text;
					break;
				}
			}
			return jslxmc;
		}

		/// <summary>
		/// Any exception from the scalar query or from converting its result is swallowed, so a
		/// missing or failing lookup yields "".
		/// </summary>
		public string ReturnXQ(string xqdm)
		{
			string xqmc="";
			try
			{
				xqmc=SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select dmmc from dm_xq where dm='"+SqlEscape(xqdm)+"'").ToString();
			}
			catch
			{
				xqmc="";
			}
			return xqmc;
		}

		/// <summary>
		/// Same as ReturnXQ, against dm_jxl.
		/// </summary>
		public string ReturnJXL(string jxl)
		{
			string jxlmc="";
			try
			{
				jxlmc=SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select dmmc from dm_jxl where dm='"+SqlEscape(jxl)+"'").ToString();
			}
			catch
			{
				jxlmc="";
			}
			return jxlmc;
		}
		#endregion
		#region DataGrid 1
		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// highlight.
			if(e.Item.ItemIndex >=0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
			// FindControl returns null in rows without this button, so the delete confirmation is
			// attached only where the button exists.
			LinkButton lnkbtn =(LinkButton)e.Item.FindControl("LinkButton1");
			if(lnkbtn!=null)
				lnkbtn.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}
		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Setting -1 and rebinding renders every row back in item mode.
			dgData.EditItemIndex = -1;
			BindData();
		}

		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// BindData must run after EditItemIndex is set, so the edit template is created and
			// ItemDataBound fills its droSSYX1, droJSLX1, drpxq1 and drpjxl1 lists before the loop
			// below selects values in them.
			dgData.EditItemIndex = e.Item.ItemIndex;
			BindData();
			foreach(DataGridItem dr in dgData.Items)
			{
				#region 绑定控件
				DropDownList droSSYX1=(DropDownList)dr.FindControl("droSSYX1");
				Label lblSSYX1=(Label)dr.FindControl("lblSSYX1");
				// Each list is matched against the hidden label holding the row's stored code,
				// compared after trimming; a list with no equal value keeps its default selection.
				if(droSSYX1!=null && lblSSYX1!=null)
				{
					for(int i=0;i<droSSYX1.Items.Count;i++)
					{
						if(droSSYX1.Items[i].Value.Trim()==lblSSYX1.Text.Trim())
							droSSYX1.Items[i].Selected =true;
					}
				}
				DropDownList droJSLX1=(DropDownList)dr.FindControl("droJSLX1");
				Label lblJSLX1=(Label)dr.FindControl("lblJSLX1");
				if(droJSLX1!=null && lblJSLX1!=null)
				{
					for(int i=0;i<droJSLX1.Items.Count;i++)
					{
						if(droJSLX1.Items[i].Value.Trim()==lblJSLX1.Text.Trim())
							droJSLX1.Items[i].Selected =true;
					}
				}
				DropDownList droxq=(DropDownList)dr.FindControl("drpxq1");
				Label lblxq=(Label)dr.FindControl("lblxq1");
				if(droxq!=null && lblxq!=null)
				{
					for(int i=0;i<droxq.Items.Count;i++)
					{
						if(droxq.Items[i].Value.Trim()==lblxq.Text.Trim())
							droxq.Items[i].Selected =true;
					}
				}
				DropDownList drojxl=(DropDownList)dr.FindControl("drpjxl1");
				Label jxl=(Label)dr.FindControl("lbljxl1");
				if(drojxl!=null && jxl!=null)
				{
					for(int i=0;i<drojxl.Items.Count;i++)
					{
						if(drojxl.Items[i].Value.Trim()==jxl.Text.Trim())
							drojxl.Items[i].Selected =true;
					}
				}
				#endregion
		
			}
	
		}

		/// <summary>
		/// One handler serves two modes. When a row is in edit mode, it reads the "1"-suffixed
		/// template controls and runs an UPDATE keyed by lbldm1. Otherwise it reads the unsuffixed
		/// controls of the row that raised the command and runs an INSERT.
		/// </summary>
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			TextBox txtdm;
			TextBox txtDZ;
			TextBox txtSKRL;
			TextBox txtKSRL;
			TextBox txtMJ;
			Label lbldm;
			DropDownList droJSLX;
			DropDownList droSSYX;
			DropDownList droxq;
			DropDownList drojxl;
			// The inner range guard returns without writing when the item index is outside the
			// grid's current Items.
			if( dgData.EditItemIndex >=0 && e.Item.ItemIndex >=0 )
			{
				if( e.Item.ItemIndex < 0 || e.Item.ItemIndex >= dgData.Items.Count )
					return ;
				txtdm=(TextBox)e.Item.FindControl("txtdm");
				lbldm=(Label)e.Item.FindControl("lbldm1");
				droJSLX=(DropDownList)e.Item.FindControl("droJSLX1");
				droSSYX=(DropDownList)e.Item.FindControl("droSSYX1");
				droxq=(DropDownList)e.Item.FindControl("drpxq1");
				drojxl=(DropDownList)e.Item.FindControl("drpjxl1");
				txtDZ=(TextBox)e.Item.FindControl("txtDZ1");
				txtSKRL=(TextBox)e.Item.FindControl("txtSKRL1");
				txtKSRL=(TextBox)e.Item.FindControl("txtKSRL1");
				txtMJ=(TextBox)e.Item.FindControl("txtMJ1");
			}
			else
			{
				txtdm=(TextBox)e.Item.FindControl("txtdm");
				lbldm=(Label)e.Item.FindControl("lbldm");
				droJSLX=(DropDownList)e.Item.FindControl("droJSLX");
				droSSYX=(DropDownList)e.Item.FindControl("droSSYX");
				droxq=(DropDownList)e.Item.FindControl("drpxq");
				drojxl=(DropDownList)e.Item.FindControl("drpjxl");
				txtDZ=(TextBox)e.Item.FindControl("txtDZ");
				txtSKRL=(TextBox)e.Item.FindControl("txtSKRL");
				txtKSRL=(TextBox)e.Item.FindControl("txtKSRL");
				txtMJ=(TextBox)e.Item.FindControl("txtMJ");
				//判断教室编号不能为空
				if (txtdm.Text=="")
				{
					Response.Write ("<script language=javascript>alert('教室编码不可为空!');</script>");
					return;
				}
			}
			try
			{
				string SQL;
				if (dgData.EditItemIndex>=0 && e.Item.ItemIndex>=0)
				{
					 SQL = "update PY_JSJBXX set JSLXBM='"+SqlEscape(droJSLX.SelectedValue)+"',";
					 SQL += "YXSH='"+SqlEscape(droSSYX.SelectedValue)+"',DZ='"+SqlEscape(txtDZ.Text)+"',SKRL='"+SqlEscape(txtSKRL.Text)+"',";
					 SQL += "KSRL='"+SqlEscape(txtKSRL.Text)+"',SB='"+SqlEscape(txtMJ.Text)+"',xqdm='"+SqlEscape(droxq.SelectedValue)+"',jxldm='"+SqlEscape(drojxl.SelectedValue)+"' where JSLBH='"+SqlEscape(lbldm.Text)+"'";				
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text, SQL);
				}
				else
				{
					// An insert is refused when a row with the trimmed JSLBH already exists.
					DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"SELECT JSLBH FROM py_jsjbxx WHERE JSLBH='"+SqlEscape(txtdm.Text.Trim())+"'").Tables[0];
					if(dt.Rows.Count > 0)
					{
						Response.Write ("<script language=javascript>alert('教室编号不能重复，请重新输入!');</script>");
						return;
					}
					 SQL="Insert PY_JSJBXX(JSLBH,JSLXBM,YXSH,DZ,SKRL,KSRL,SB,xqdm,jxldm)";
					SQL += " values('"+SqlEscape(txtdm.Text)+"','"+SqlEscape(droJSLX.SelectedValue)+"','"+SqlEscape(droSSYX.SelectedValue)+"','"+SqlEscape(txtDZ.Text)+"','"+SqlEscape(txtSKRL.Text)+"',";
					SQL += "'"+SqlEscape(txtKSRL.Text)+"','"+SqlEscape(txtMJ.Text)+"','"+SqlEscape(droxq.SelectedValue)+"','"+SqlEscape(drojxl.SelectedValue)+"')";
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text, SQL);
				}

			}
			catch (Exception ex)
			{
				string s=ts.StringToAlert(ex.Message);
				Response.Write("<script language=javascript>alert('"+s+"');</script>");
				return ;
			}
			// Only a successful write leaves edit mode and refreshes the grid.
			dgData.EditItemIndex = -1;
			BindData();

		}
		//删除记录
		private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
		{
			
				// The delete key comes from the row's lbldm label; the browser-side confirmation
				// was attached in dgData_ItemCreated.
				Label lbldm = (Label)e.Item.FindControl("lbldm");
				string SQL = "delete PY_JSJBXX where JSLBH='"+SqlEscape(lbldm.Text)+"'";
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text, SQL);
				BindData();
		

		}
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The new index goes into Session because BindData restores the page from there on
			// every bind.
			Session["page"]=e.NewPageIndex;
			BindData( );
		}
		#region DATAGRID 2
		/// <summary>
		/// Runs for every bound item; FindControl returns null where a template lacks a control, so
		/// each block fills only the rows that contain it. The unsuffixed lists serve the insert
		/// row, the "1"-suffixed ones the edit row, and each fill issues its own query.
		/// </summary>
		private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			#region 编辑时绑定控件
			DropDownList droSSYX=(DropDownList)e.Item.FindControl("droSSYX");
			DropDownList drpxq=(DropDownList)e.Item.FindControl("drpxq");
			DropDownList drpjxl=(DropDownList)e.Item.FindControl("drpjxl");
			if(droSSYX!=null)
			{
				// The py_xs list is scoped by Session["Gmis_LoginUserYx"]. When it is empty, every
				// row is shown. When it differs from its own xwhbh, only rows whose xsbh is like
				// that value are shown. When it equals its xwhbh, every row whose xwhbh is that
				// value is shown: a value "01" with xwhbh "01" lists all py_xs rows with xwhbh
				// '01'.
				string xwhbh=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xwhbh from py_xs where xsbh='"+SqlEscape(Session["Gmis_LoginUserYx"].ToString())+"'"),"").ToString();
				if(Session["Gmis_LoginUserYx"].ToString() != "")
				{
					if(Session["Gmis_LoginUserYx"].ToString()!=xwhbh)
					{
						droSSYX.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from py_xs where xsbh like '"+SqlEscape(Session["Gmis_LoginUserYx"].ToString())+"' order by xsbh").Tables[0].DefaultView;
						droSSYX.DataTextField = "xsmc";
						droSSYX.DataValueField="xsbh";
						droSSYX.DataBind();
					}
					else
					{
						droSSYX.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from py_xs where xsbh in (select xsbh from py_xs where xwhbh='"+SqlEscape(Session["Gmis_LoginUserYx"].ToString())+"')").Tables[0].DefaultView;
						droSSYX.DataTextField = "xsmc";
						droSSYX.DataValueField="xsbh";
						droSSYX.DataBind();
					}
				}
				else
				{
					droSSYX.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from py_xs order by xsbh").Tables[0].DefaultView;
					droSSYX.DataTextField = "xsmc";
					droSSYX.DataValueField="xsbh";
					droSSYX.DataBind();
				}
			}
			if(drpxq!=null)
			{
				drpxq.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from dm_xq").Tables[0].DefaultView;
				drpxq.DataTextField = "dmmc";
				drpxq.DataValueField="dm";
				drpxq.DataBind();
			}
			if(drpjxl!=null)
			{
				drpjxl.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select dmmc,dm from dm_jxl").Tables[0].DefaultView;
				drpjxl.DataTextField = "dmmc";
				drpjxl.DataValueField="dm";
				drpjxl.DataBind();
			}
			DropDownList droSSYX1=(DropDownList)e.Item.FindControl("droSSYX1");
			DropDownList drpxq1=(DropDownList)e.Item.FindControl("drpxq1");
			DropDownList drpjxl1=(DropDownList)e.Item.FindControl("drpjxl1");
			if(droSSYX1!=null)
			{
				// Same scoping as the unsuffixed list above, applied to the edit row's list.
				string xwhbh=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xwhbh from py_xs where xsbh='"+SqlEscape(Session["Gmis_LoginUserYx"].ToString())+"'"),"").ToString();
				if(Session["Gmis_LoginUserYx"].ToString() != "")
				{
					if(Session["Gmis_LoginUserYx"].ToString()!=xwhbh)
					{
						droSSYX1.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from py_xs where xsbh like '"+SqlEscape(Session["Gmis_LoginUserYx"].ToString())+"' order by xsbh").Tables[0].DefaultView;
						droSSYX1.DataTextField = "xsmc";
						droSSYX1.DataValueField="xsbh";
						droSSYX1.DataBind();
					}
					else
					{
						droSSYX1.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from py_xs where xsbh in (select xsbh from py_xs where xwhbh='"+SqlEscape(Session["Gmis_LoginUserYx"].ToString())+"')").Tables[0].DefaultView;
						droSSYX1.DataTextField = "xsmc";
						droSSYX1.DataValueField="xsbh";
						droSSYX1.DataBind();
					}
				}
				else
				{
					droSSYX1.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from py_xs order by xsbh").Tables[0].DefaultView;
					droSSYX1.DataTextField = "xsmc";
					droSSYX1.DataValueField="xsbh";
					droSSYX1.DataBind();
				}
			}
			if(drpxq1!=null)
			{
				drpxq1.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from dm_xq").Tables[0].DefaultView;
				drpxq1.DataTextField = "dmmc";
				drpxq1.DataValueField="dm";
				drpxq1.DataBind();
			}
			if(drpjxl1!=null)
			{
				drpjxl1.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select dmmc,dm from dm_jxl").Tables[0].DefaultView;
				drpjxl1.DataTextField = "dmmc";
				drpjxl1.DataValueField="dm";
				drpjxl1.DataBind();
			}
			DropDownList droJSLX1=(DropDownList)e.Item.FindControl("droJSLX1");
			if(droJSLX1!=null)
			{
				droJSLX1.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select jslxbm,jslxmc from dm_jslx");
				droJSLX1.DataTextField = "jslxmc";
				droJSLX1.DataValueField="jslxbm";
				droJSLX1.DataBind();
			}
			// The variable is reused to fill the unsuffixed type list of the insert row.
			droJSLX1 =(DropDownList)e.Item.FindControl("droJSLX");
			if(droJSLX1!=null)
			{
				droJSLX1.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select jslxbm,jslxmc from dm_jslx");
				droJSLX1.DataTextField = "jslxmc";
				droJSLX1.DataValueField="jslxbm";
				droJSLX1.DataBind();
			}
			#endregion
		}
		#endregion
		#endregion

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column toggles the order: "DZ" becomes "DZ desc", and a further
			// click on DZ no longer equals the stored "DZ desc", so it goes back to "DZ".
			if(ts.IsNull(this.Session["jsxxsort"],"").ToString()==e.SortExpression)
				this.Session["jsxxsort"]=e.SortExpression+" desc";
			else
				this.Session["jsxxsort"]=e.SortExpression;

			BindData();
		}
		#region OnInit
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// Handlers are attached before base.OnInit runs, so Page_Load is registered before the
			// Load event fires.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
			this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

	}
}
