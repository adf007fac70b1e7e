/*
 * Lists rows of py_kkbj for one term and one yx value, switching between two grids: dgData for
 * rows whose sfjzpk is not '1' and dgData1 for rows where it is, chosen by the Rdybpk and Rdjzpk
 * radio buttons. Session keys carry the term index, kcbh filter, page index, sort expression and
 * mode across postbacks and across redirects to the edit pages, so the first load can restore
 * them. BindData runs BuildSQL and binds whichever grid matches the mode. After binding, a fixed
 * xxdm value in syspara triggers CheckXksz or CheckXksz1, which colour row links red. Other
 * handlers delete rows, open editors, or export the same query to a report or CSV.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Belbedor.Common;
using Microsoft.Web.UI.WebControls;
using BelbedorReport;
using System.Collections;
using GmisData;
namespace Gmis.Scheduling
{
	public class pk : PageBase
	{
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DropDownList drpxq;
		protected System.Web.UI.WebControls.CheckBox chkrs;
		protected System.Web.UI.WebControls.TextBox txtkcbh;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.LinkButton Linkbutton2;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.DataGrid dgData1;
		protected System.Web.UI.WebControls.LinkButton Linkbutton5;
		protected System.Web.UI.WebControls.RadioButton Rdybpk;
		protected System.Web.UI.WebControls.RadioButton Rdjzpk;
		/// <summary>
		/// User control that supplies the yx filter through yxValue and the name placed in the CSV
		/// export through yxText; its list is filled by BindDrop(true) on first load.
		/// </summary>
		protected SearchYx SearchYx1;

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
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.chkrs.CheckedChanged += new System.EventHandler(this.chkrs_CheckedChanged);
			this.Rdybpk.CheckedChanged += new System.EventHandler(this.Rdybpk_CheckedChanged);
			this.Rdjzpk.CheckedChanged += new System.EventHandler(this.Rdjzpk_CheckedChanged);
			cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.Linkbutton2.Click += new System.EventHandler(this.Linkbutton2_Click);
			this.Linkbutton5.Click += new System.EventHandler(this.Linkbutton5_Click);
			cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			dgData.ItemCreated += new DataGridItemEventHandler(dgData_ItemCreated);
			dgData.PageIndexChanged +=new DataGridPageChangedEventHandler(dgData_PageIndexChanged); 
			dgData.EditCommand +=new DataGridCommandEventHandler(dgData_EditCommand);
			dgData.SortCommand += new DataGridSortCommandEventHandler(this.dgData_SortCommand);
			dgData.UpdateCommand +=new DataGridCommandEventHandler(dgData_UpdateCommand);
			dgData.DeleteCommand +=new DataGridCommandEventHandler(dgData_DeleteCommand);
			dgData.ItemDataBound  +=new DataGridItemEventHandler(dgData_ItemDataBound);

			dgData1.ItemCreated += new DataGridItemEventHandler(dgData1_ItemCreated);
			dgData1.EditCommand +=new DataGridCommandEventHandler(dgData1_EditCommand);
			dgData1.SortCommand += new DataGridSortCommandEventHandler(this.dgData1_SortCommand);
			dgData1.UpdateCommand +=new DataGridCommandEventHandler(dgData1_UpdateCommand);
			dgData1.DeleteCommand +=new DataGridCommandEventHandler(dgData1_DeleteCommand);
			dgData1.ItemDataBound  +=new DataGridItemEventHandler(dgData1_ItemDataBound);

			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		
		#region 窗体装载
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
				// The index is set before BindDrop fills the list; a ListControl keeps a pending
				// SelectedIndex until its items exist and applies it after DataBind.
				this.drpxq.SelectedIndex=int.Parse(ts.IsNull(Session["pk_xqindex"],"0").ToString());
				this.txtkcbh.Text=ts.IsNull(Session["pk_kcbh"],"").ToString();
				BindDrop();
				
				// A missing pkkz or "0" selects Rdybpk, and any other value selects Rdjzpk;
				// cmdAdd_Click stores "0" and Linkbutton5_Click stores "1", so returning from
				// either editor reopens the same mode.
				if(ts.IsNull(Session["pkkz"],"0").ToString()=="0") this.Rdybpk.Checked=true; else this.Rdjzpk.Checked=true;
				if(this.Rdjzpk.Checked)
				{
					this.dgData.Visible=false;
					this.dgData1.Visible=true;
					this.cmdAdd.Visible=false;
					this.Linkbutton5.Visible=true;
				}
				else
				{
					this.dgData.Visible=true;
					this.dgData1.Visible=false;
					this.cmdAdd.Visible=true;
					this.Linkbutton5.Visible=false;
				}
				// Binding must come before CheckXksz/CheckXksz1, because those walk the grid Items
				// that DataBind creates.
				BindData();
				string strxxdm=SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xxdm from syspara").ToString();
				if(strxxdm=="10532") 
				{
					if(this.Rdjzpk.Checked)CheckXksz1();else CheckXksz();
				}
			}
		}
		#endregion
		
		#region 绑定下拉框
		private void BindDrop()
		{
			this.SearchYx1.BindDrop(true);

			DataView ListdvDrp;
			// Terms are sorted by termcode descending, so with no stored index (Session value "0")
			// the highest termcode is selected.
			string strSQL="select * from PY_tabTerm order by termcode desc ";
			ListdvDrp= SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSQL).Tables[0].DefaultView;
			this.drpxq.DataSource=ListdvDrp;
			this.drpxq.DataTextField="termname";this.drpxq.DataValueField="termcode";
			this.drpxq.DataBind();

		}
		#endregion

		#region 绑定引用数据
		private void BindData()
		{
			DataView ListdvData;
			
			ListdvData =SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0].DefaultView;
			// The count is for the whole result, not for the rows on the current page.
			this.lblNum.Text="(共:"+ListdvData.Table.Rows.Count+"条记录)";
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["page"],"0").ToString());
			// Both grids read the same Session["page"] value, so a page index set while viewing
			// dgData also applies to dgData1.
			dgData1.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["page"],"0").ToString());
			// An empty sort string leaves the view in the SQL "order by kcbh" order.
			ListdvData.Sort=ts.IsNull(Session["pksort"],"").ToString();
			if(Rdjzpk.Checked)
			{
				dgData1.DataSource=ListdvData;
				try
				{
					dgData1.DataBind();
				}
				catch
				{
					// DataBind throws when the stored page index is past the last page, for
					// example index 2 after a filter cuts three pages to one; the retry binds page
					// PageCount-1 = 0. Session["page"] keeps the old value, so the same fallback
					// runs on later binds.
					dgData1.CurrentPageIndex=dgData1.PageCount-1;
					dgData1.DataBind(); 
				}
			}
			else
			{
				dgData.DataSource=ListdvData;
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
		}
		#endregion

		#region 组织导出报表的SQL语句
		/// <summary>
		/// Shared by BindData and Linkbutton2_Click so the grid and the report show the same rows;
		/// single quotes in every inserted value are doubled before concatenation.
		/// </summary>
		public string BuildSQL()
		{
			string strSQL;
			if(this.Rdjzpk.Checked)
			{
				// kkfs '1' and '0' become the display strings '网上选课' and '人工安排', and any other
				// value becomes NULL; jsdz and zjjsmc each take the first matching row of their
				// lookup table.
				strSQL="select id,termcode,bjmc,kcbh,yx,kcmc,kccs,kcxf,kczxs,zjjsbh,fjjs,jsbh,case when kkfs='1' then '网上选课' when kkfs='0' then '人工安排' end kkfs,rnrs,rnbxrs,rnxxrs,xkrs,sksj,bz,";
				strSQL+="jsdz=(select top 1 dz from py_jsjbxx where jslbh=py_kkbj.jsbh),";
				strSQL+="  zjjsmc=(select top 1 jsxm from py_rkjs where jsbh=py_kkbj.zjjsbh ),sksj";
				strSQL+=" from py_kkbj";
				strSQL=strSQL+"  where termcode='"+ this.drpxq.SelectedValue.Replace("'","''")+ "' and sfjzpk='1'";
			}
			else
			{
				strSQL="select id,termcode,bjmc,kcbh,yx,kcmc,kccs,kcxf,kczxs,zjjsbh,fjjs,jsbh,case when kkfs='1' then '网上选课' when kkfs='0' then '人工安排' end kkfs,rnrs,rnbxrs,rnxxrs,xkrs,sksj,bz,";
				strSQL+="jsdz=(select top 1 dz from py_jsjbxx where jslbh=py_kkbj.jsbh),";
				strSQL+="  zjjsmc=(select top 1 jsxm from py_rkjs where jsbh=py_kkbj.zjjsbh ),sksj";
				strSQL+=" from py_kkbj";
				// This branch differs from the one above only here: isnull turns a NULL sfjzpk
				// into '' so that such rows fall into this mode.
				strSQL=strSQL+"  where termcode='"+ this.drpxq.SelectedValue.Replace("'","''")+ "' and isnull(sfjzpk,'')<>'1'";
			}
			// The yx condition is always added; an empty yxValue matches only rows whose yx is ''.
			strSQL=strSQL+" and yx='"+ ts.IsNull(this.SearchYx1.yxValue,"").ToString().Replace("'","''") +"'";
			// The kcbh condition is added only when the trimmed text is non-empty, and it is an
			// exact match.
			if(this.txtkcbh.Text.Trim()!="") strSQL=strSQL+" and kcbh='"+this.txtkcbh.Text.Replace("'","''")+"'";
			if(this.chkrs.Checked) strSQL+=" and  xkrs<=5";
			strSQL+=" order by kcbh ";
			return strSQL;
		}
		#endregion

		#region 刷新
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
			string strxxdm=SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xxdm from syspara").ToString();
			if(strxxdm=="10532") 
			{
				if(this.Rdjzpk.Checked)CheckXksz1();else CheckXksz();
			}
		}
		#endregion

		#region 增加排课
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			// PKList1.aspx gets the term through pk_xxxq, and pkkz "0" makes the next load of this
			// page open in the Rdybpk mode.
			Session["pk_xxxq"]=this.drpxq.SelectedValue;
			Session["pkkz"]="0";
			Response.Redirect("PKList1.aspx");		
		}
		#endregion

		#region 换页控制，重新绑定数据
		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// Only the stored index changes here; BindData reads it back as CurrentPageIndex.
			Session["page"] = e.NewPageIndex;
			BindData();
		}
		#endregion

		#region 显示鼠标滑动时高亮显示

		private void dgData_ItemCreated(Object sender, DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colour.
			if (e.Item.ItemIndex >=0) 
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}

			LinkButton linkCmd=(LinkButton) e.Item.FindControl("LinkButton1");
			// When the user cancels the browser confirm, the click returns false and no delete
			// postback is sent.
			if (linkCmd!=null) linkCmd.Attributes.Add("onclick", "return confirm('该课程的学生选课记录将同时被删除，确定要删除该记录吗?')"); 
			
		}
		#endregion
		
		#region 删除记录
		private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
		{
			// DataKeys holds the keys for the rows on the current page only, so ItemIndex gives
			// the id of the clicked row.
			string id = dgData.DataKeys[e.Item.ItemIndex].ToString();
			LogicLayer.ClassOfferingLogic py_kkbj=new LogicLayer.ClassOfferingLogic();
			
			py_kkbj.Delete(id);//删除班级信息

			//删除安排日程
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"delete from py_kkbj_xkjg where bjid='"+id+"' delete from py_kkbj_sj where bjid='"+id+"'");
			BindData();
		}
		#endregion

		#region 排序
		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice adds " desc". For example, kcmc goes "" → "kcmc" →
			// "kcmc desc", and a third click sets "kcmc" again because "kcmc desc" no longer
			// matches. Both grids share this key.
			if(ts.IsNull(Session["pksort"],"").ToString()==e.SortExpression) Session["pksort"]=e.SortExpression+" desc";else Session["pksort"]=e.SortExpression;
			BindData();
		}
		#endregion
		
		#region 查询服务端
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// These values are what Page_Load restores when the page is opened again without a
			// postback.
			this.Session["pk_xqindex"]=this.drpxq.SelectedIndex;
			this.Session["pk_kcbh"]=this.txtkcbh.Text.Trim();			
			if(this.Rdjzpk.Checked)
			{
				this.dgData.Visible=false;
				this.dgData1.Visible=true;
			}
			else
			{
				this.dgData.Visible=true;
				this.dgData1.Visible=false;
			}
			BindData();
			string strxxdm=SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xxdm from syspara").ToString();
			if(strxxdm=="10532") 
			{
				if(this.Rdjzpk.Checked)CheckXksz1();else CheckXksz();
			}
		}
		#endregion

		private void chkrs_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		#region 导出到报表
		private void Linkbutton2_Click(object sender, System.EventArgs e)
		{
			QueryDefBean vo = new QueryDefBean();
			ArrayList vRS=new ArrayList();
			ArrayList items=new ArrayList();
			// The query runs again here, so the report holds every matching row and not just the
			// current grid page.
			System.Data.DataTable ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0];
			vRS.Add(ds);

			// The widths are indexed by column position, so at most 10 columns can be described.
			int [] s=new int[10];
			s[0]=10;s[1]=10;
			s[2]=10;s[3]=30;s[4]=10;s[5]=10;s[6]=10;s[7]=10;s[8]=10;s[9]=10;

			//define data items
			for(int i=0;i<this.dgData.Columns.Count-4;i++)
			{
				QueryDataItemBean dataItem=new QueryDataItemBean();
				BoundColumn bc=(BoundColumn) this.dgData.Columns[i];
				dataItem.setItemID(0);
				dataItem.setItemName(bc.DataField);
				dataItem.setLabel(bc.HeaderText);
				Type thisType=ds.Columns[bc.DataField.ToString()].DataType;
				// The five numeric CLR types map to data type 2 and every other type maps to 12.
				switch(thisType.ToString())
				{
					case "System.Int16":dataItem.setDataType(2);break;
					case "System.Int32":dataItem.setDataType(2);break;
					case "System.Int64":dataItem.setDataType(2);break;
					case "System.Double":dataItem.setDataType(2);break;
					case "System.Decimal":dataItem.setDataType(2);break;
					default:dataItem.setDataType(12);break;
				}				
				dataItem.setDisplayWidth(s[i]);
				dataItem.setDisplayMask("");
				if(bc.DataField.Equals("GPICKLIST")) dataItem.setVisible(false);
				else dataItem.setVisible(true);
				items.Add(dataItem);
			}
			vo.setDataItems(items);
			vo.setResultSets(vRS);

			//set para and create query
			QueryModule module = new QueryModule();
			vo = module.dataToArray(vo);

			vo.setQueryName("院系排课情况");
			vo.setQueryType(1);
			vo.setPrintPara("1,45,true");
			vo.setFooterLeftText("");//页脚左端
			vo.setFooterCenterText("共&S页 第&P页 打印日期:&D"); //页脚中间
			vo.setFooterRightText(""); //页脚右端
			vo.setColNumber(0);
			vo.setPageSize(0);//每页显示记录数量
			vo.setBeginText("");//头部
			vo.setEndText("");//末尾
			//主查询按照记录集划分层
			vo.setReportType(0);
			vo.setGroupItems("");//分组指标
			vo.setRowItems("");
			vo.setColItems("");
			vo.setTempUrl("");   
			vo.setTitle("排课情况");
			// The session key must equal the reportID in the URL below, since the print page is
			// opened with that id.
			Session["pkqkReport"]=vo;
			Page.RegisterStartupScript("1","<script language=javascript>window.open('"+UrlBase+"/BelbedorReport/doPrint.aspx?reportID=pkqkReport')</script>");

			
		}
		#endregion

		#region 导到Excel
		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			BindData();           
			// The grid is rebound first so the export reflects the current filters; the column
			// range passed is 0 to Count-3.
			DataGrid dgExport=this.Rdjzpk.Checked?this.dgData1:this.dgData;
			Response.Write( PageCtrl.ExportDvToCsvFile(this,dgExport,0,dgExport.Columns.Count-3,this.SearchYx1.yxText));	
		}
		#endregion		

		#region 修改

		private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
		{
			string id = dgData.DataKeys[e.Item.ItemIndex].ToString(); 
			// Only the term is stored; pkkz is left as it was before the redirect.
			this.Session["pk_xxxq"]=this.drpxq.SelectedValue;
			Response.Redirect("PKList1.aspx?id=" + id);		
		}

		#endregion


		#region "摸板班排课"
		private void Linkbutton5_Click(object sender, System.EventArgs e)
		{
			Session["pk_xxxq"]=this.drpxq.SelectedValue;
			// "1" makes this page reopen in the Rdjzpk mode after returning from jzsk_pkedit.aspx.
			Session["pkkz"]="1";
			Response.Redirect("jzsk_pkedit.aspx");
		}

		private void dgData1_DeleteCommand(object source, DataGridCommandEventArgs e)
		{
			string id = dgData1.DataKeys[e.Item.ItemIndex].ToString();
			LogicLayer.ClassOfferingLogic py_kkbj=new LogicLayer.ClassOfferingLogic();
			
			py_kkbj.Delete(id);//删除班级信息

			//删除安排日程
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"delete from py_kkbj_xkjg where bjid='"+id+"' delete from py_kkbj_sj where bjid='"+id+"'");
			BindData();
		}

		private void dgData1_ItemCreated(Object sender, DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex >=0) 
			{
				// Same hover and delete-confirm setup as dgData_ItemCreated, applied to dgData1.
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}

			LinkButton linkCmd=(LinkButton) e.Item.FindControl("LinkButton1");
			if (linkCmd!=null) linkCmd.Attributes.Add("onclick", "return confirm('该课程的学生选课记录将同时被删除，确定要删除该记录吗?')"); 			
		}
		private void dgData1_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			if(ts.IsNull(Session["pksort"],"").ToString()==e.SortExpression) Session["pksort"]=e.SortExpression+" desc";else Session["pksort"]=e.SortExpression;
			BindData();
		}
		private void dgData1_UpdateCommand(object source, DataGridCommandEventArgs e)
		{
			string id = dgData1.DataKeys[e.Item.ItemIndex].ToString(); 
			this.Session["pk_xxxq"]=this.drpxq.SelectedValue;
			Response.Redirect("jzsk_pkedit.aspx?id=" + id);		
		}
		#endregion


		#region "摸板班排课"
		private void Rdybpk_CheckedChanged(object sender, System.EventArgs e)
		{
			// Switches to the dgData mode and rebinds, so the query takes the
			// isnull(sfjzpk,'')<>'1' branch.
			this.cmdAdd.Visible=true;
			this.Linkbutton5.Visible=false;
			this.dgData.Visible=true;
			this.dgData1.Visible=false;
			BindData();
			string strxxdm=SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xxdm from syspara").ToString();
			if(strxxdm=="10532") 
			{
				if(this.Rdjzpk.Checked)CheckXksz1();else CheckXksz();
			}
		}

		private void Rdjzpk_CheckedChanged(object sender, System.EventArgs e)
		{
			// Switches to the dgData1 mode; BuildSQL then selects rows with sfjzpk='1'.
			this.cmdAdd.Visible=false;
			this.Linkbutton5.Visible=true;
			this.dgData.Visible=false;
			this.dgData1.Visible=true;
			BindData();
			string strxxdm=SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xxdm from syspara").ToString();
			if(strxxdm=="10532") 
			{
				if(this.Rdjzpk.Checked)CheckXksz1();else CheckXksz();
			}
		}
		#endregion

		

		private void dgData_EditCommand(object source, DataGridCommandEventArgs e)
		{
			string id = dgData.DataKeys[e.Item.ItemIndex].ToString(); 
			string url="xkxzsz.aspx?bjid="+id;
			// Response.Write puts the script ahead of the page markup, and it opens xkxzsz.aspx
			// for the clicked row in a new window.
			Response.Write("<script language=javascript>window.open('"+url+"')</script>");
		}

		private void dgData1_EditCommand(object source, DataGridCommandEventArgs e)
		{
			string id = dgData1.DataKeys[e.Item.ItemIndex].ToString(); 
			string url="xkxzsz.aspx?bjid="+id;
			Response.Write("<script language=javascript>window.open('"+url+"')</script>");					
		}

		#region 检查选课条件设置
		private  void CheckXksz()
		{
			// Only the rows on the current page are checked, with one py_xkxz query per row.
			for(int i=0;i<this.dgData.Items.Count;i++)
			{
				LinkButton linkCmd=(LinkButton)this.dgData.Items[i].FindControl("Linkbutton7");
				// Cell 12 of each row is used as the bjid, so the column layout must keep the id
				// there.
				string strSql="select * from py_xkxz where bjid='"+this.dgData.Items[i].Cells[12].Text+"'";
				DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql).Tables[0];
				// Every data row must contain Linkbutton7. The colour is applied even when
				// dgData_ItemDataBound has hidden that link.
				if(dt.Rows.Count>0)linkCmd.BackColor=System.Drawing.Color.Red;
			}
		}

		#endregion

		#region 检查选课条件设置
		private  void CheckXksz1()
		{       
			
			for(int i=0;i<this.dgData1.Items.Count;i++)
			{
				// Same check as CheckXksz, but for dgData1 and its Linkbutton6.
				LinkButton linkCmd=(LinkButton)this.dgData1.Items[i].FindControl("Linkbutton6");
				string strSql="select * from py_xkxz where bjid='"+this.dgData1.Items[i].Cells[12].Text+"'";
				DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql).Tables[0];
				if(dt.Rows.Count>0)linkCmd.BackColor=System.Drawing.Color.Red;
			}
		}

		#endregion

		private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			LinkButton linkXksz=(LinkButton)e.Item.FindControl("Linkbutton7");
			if(linkXksz!=null) 
			{
				// The comparison is against the text BuildSQL produces for kkfs='1', so the link
				// is shown only for rows with that value.
				if(e.Item.Cells[9].Text=="网上选课") linkXksz.Visible=true;
				else linkXksz.Visible=false;
			}
		}

		private void dgData1_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
		}
		
   }
}
