/*
 * Lists graduate employment records for one year and student group in a paged, sortable grid, and
 * exports that year's records to a DBF file that the browser then opens. BindDrop fills the year
 * list, and BindData queries with BuildSQL, whose filters come from the year list and the two
 * radio buttons. The grid, pager, radio and search handlers call BindData again; the paging and
 * sorting handlers first store their new state in Session. The two export handlers share one
 * pattern: read the school code, create a fresh folder, query, convert, then open the file's URL.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using LogicLayer;

namespace Gmis.Graduation2
{
	public class EmploymentExport : Nsoft.Common.PageBase {
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.DropDownList YearDropDown;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.RadioButton OtherStudentRadio;
		protected System.Web.UI.WebControls.RadioButton MasterStudentRadio;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected SearchStudentCategory XlsSearch;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Binding only on the first request keeps postbacks from rebinding the year list and
			// resetting its selection; later rebinds come from the event handlers.
			if (!this.Page.IsPostBack) 
			{
				// BindDrop must run before BindData because BuildSQL reads
				// YearDropDown.SelectedValue; after binding, the first and newest year is
				// selected, so the first view shows the latest year.
				this.BindDrop();
				this.BindData();
			}
		}
		private void BindDrop()
		{
			// Distinct years come newest first; if the table has no rows the list is empty,
			// SelectedValue is "" and BuildSQL leaves out the year filter.
			this.YearDropDown.DataSource = GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct nd from jy_jyxxb order by nd desc");
			this.YearDropDown.DataTextField = "nd";
			this.YearDropDown.DataValueField = "nd";
			this.YearDropDown.DataBind();
		}
		private void BindData()
		{
			// The whole result is loaded into memory and the grid pages the DataView itself, so
			// this row count is the full number of matches, not one page.
			DataTable dt=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,this.BuildSQL()).Tables[0];     //生成DATASET对象
			lblNum.Text="(共有"+dt.Rows.Count.ToString()+"人)";
			//设置分页控件
			pager.PageSize=15;
			// The pager derives its page count from RecordCount and PageSize, e.g. 31 rows at 15
			// per page give 3 pages.
			pager.RecordCount=dt.Rows.Count;
         //datagrid当前显示页索引值当前页大于实际页数时，显示最后一页
			pager.CurrentPageIndex=int.Parse(ts.IsNull(Session["jyxxdcpage"],"1").ToString());

			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";

			// Session holds a 1-based page number: the external pager uses it as is, and the
			// 0-based DataGrid index takes it minus one, e.g. a stored 3 shows pager page 3 and
			// grid index 2.
			this.dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["jyxxdcpage"],"1").ToString())-1;
			// Sorting the DataView overrides BuildSQL's order by b.xysh; an empty sort string
			// keeps the query order.
			dt.DefaultView.Sort=ts.IsNull(Session["pqzgscsort"],"").ToString();
			this.dgData.DataSource=dt.DefaultView;
			// DataBind throws when CurrentPageIndex is outside the new page range, e.g. a saved
			// page 5 after switching to a group that has only 2 pages; the retry binds the last
			// page instead.
			try
			{
				this.dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex = dgData.PageCount -1;
				this.dgData.DataBind();
			}
		}

		/// <summary>
		/// Joins xj and jy_jyxxb on xh and keeps one xsfl value: '10' when MasterStudentRadio is
		/// checked, and '11' in every other case, including when neither radio is checked.
		/// </summary>
		public string BuildSQL()
		{
			String ret ="select a.xh,a.xm,b.xysh,a.xb,a.nj,mz=(select mz from dm_mz where mzm=a.mzm),";
			// Style 120 renders rxrq as yyyy-mm-dd hh:mi:ss, and left(...,4) keeps only the year
			// as rxnf.
			ret +="left(convert(varchar(10),a.rxrq,120),4) as rxnf,zy=(select mc from py_zy where zydm=a.zydm)";
			ret += ",b.xysh from xj a,jy_jyxxb b where a.xh=b.xh";
			if (this.MasterStudentRadio.Checked)
				ret+=" and a.xsfl='10'";
			else
				ret+=" and a.xsfl='11'";
			// Doubling single quotes keeps a quote inside the value within the SQL string literal.
			if(this.YearDropDown.SelectedValue!="")
				ret+=" and b.nd='"+this.YearDropDown.SelectedValue.Replace("'","''")+"'";
			ret+=" order by b.xysh";
			return ret;
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// All handlers, including Page_Load through this.Load, are attached only by
			// InitializeComponent, so without this call no event on the page is handled.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.MasterStudentRadio.CheckedChanged += new System.EventHandler(this.rdoxsfl_CheckedChanged);
			this.OtherStudentRadio.CheckedChanged += new System.EventHandler(this.rdoxsfl1_CheckedChanged);
			this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		#endregion

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{        
			// Header, footer and pager rows have ItemIndex -1, so only data rows get the hover
			// highlight.
			if (e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// DataGrid's NewPageIndex is 0-based; adding one stores it in the same 1-based form
			// the external pager writes, e.g. grid page 0 is stored as 1.
			Session["jyxxdcpage"]=e.NewPageIndex+1;
			this.BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice toggles direction: "" becomes "xm", then "xm desc"; a
			// third click compares "xm desc" with "xm", finds them different and returns to
			// ascending.
			if (ts.IsNull(Session["pqzgscsort"],"").ToString()==e.SortExpression)
				Session["pqzgscsort"]=e.SortExpression+" desc";
			else
				Session["pqzgscsort"]=e.SortExpression;        
			this.BindData();
		}

		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            // Re-runs the query with the current year and radio selection, leaving the stored page
            // and sort as they are.
            this.BindData();
		}

		/// <summary>
		/// Exports the selected year's records with a reduced column set; the master radio picks
		/// file prefix "ss", xslb '2' and xldm '11', otherwise prefix "bs", xslb '9' and xldm '01'.
		/// </summary>
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			//导出时取得"研招办学校代码"   但统招和非统招要求不同的6位代码
			string xxdm=GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),CommandType.Text,"select xxdm from syspara").ToString();
            string sql="";
			// File names repeat for a given school code and group, so a new 32-hex-digit folder
			// per export ("N" format has no hyphens) keeps separate exports from overwriting each
			// other's file.
			string exportDir = Guid.NewGuid().ToString("N");
			System.IO.Directory.CreateDirectory(Server.MapPath("../out/" + exportDir + "/"));
			if(this.MasterStudentRadio.Checked)
			{

				sql+="select  (select xxdm from syspara) as yxdm,(select xxmc from syspara) as yxmc,";
				// The gender code is '1' only when b.xb equals '男'; any other value, including
				// null, gives '2'.
				sql+="b.zydm as zydm,zy=(select mc from py_zy where zydm=b.zydm),a.xm,case when b.xb='男' then '1' else '2' end xbdm,";
				sql+="'11' xldm,a.rxnf as rxny,a.bysj as byny,";
				sql+="a.pyfsm,a.syszdm,a.wpdxdw as  dxhwpdw,";
				sql+="a.jsdwlsbmdm as dwlsbmdm,a.jsdw as dwmc,";
				sql+="a.jsdwszddm as dwszddm,a.jsdwxzdm as dwxzdm,a.bz";
				// Unlike BuildSQL, this filters on b.xslb rather than a.xsfl and always applies
				// the year, so an empty year list produces a.nd=''.
				sql+=" from jy_jyxxb a left join xj b on a.xh=b.xh where a.nd='"+this.YearDropDown.SelectedValue.Replace("'","''")+"' and b.xslb='2' order by a.xh";

				// The converter receives the physical folder and a base name without an extension;
				// the URL below appends ".DBF" to the same base name.
				DbFileMapDataSet db = new DbFileMapDataSet(Server.MapPath("../out/" + exportDir + "/"),"ss"+xxdm,DbFileMapDataSet.TableType.ctDbf);			
				DataSet ds = GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql);
				string file ="";
				// The browser opens the file only when Convert reports success. The file's URL is
				// built from UrlBase and must match the physical folder under ../out/ passed to
				// DbFileMapDataSet.
				if(db.Convert(ds))
				{
					file=Nsoft.Common.PageBase.UrlBase+"/out/" + exportDir + "/ss"+xxdm+".DBF";
					// The script is written into the response of this postback, so the window
					// opens when the reloaded page reaches the browser.
					Response.Write("<script language=javascript>window.open('"+file+"')</script>");
				}
				else 
					PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");



			}
			else   //单证
			{
				// This query matches the branch above except for xldm '01' and xslb '9', and the
				// output name uses the "bs" prefix.
				sql+="select  (select xxdm from syspara) as yxdm,(select xxmc from syspara) as yxmc,";
				sql+="b.zydm as zydm,zy=(select mc from py_zy where zydm=b.zydm),a.xm,case when b.xb='男' then '1' else '2' end xbdm,";
				sql+="'01' xldm,a.rxnf as rxny,a.bysj as byny,";
				sql+="a.pyfsm,a.syszdm,a.wpdxdw as  dxhwpdw,";
				sql+="a.jsdwlsbmdm as dwlsbmdm,a.jsdw as dwmc,";
				sql+="a.jsdwszddm as dwszddm,a.jsdwxzdm as dwxzdm,a.bz";
				sql+=" from jy_jyxxb a left join xj b on a.xh=b.xh where a.nd='"+this.YearDropDown.SelectedValue.Replace("'","''")+"' and b.xslb='9' order by a.xh";
				DbFileMapDataSet db = new DbFileMapDataSet(Server.MapPath("../out/" + exportDir + "/"),"bs"+xxdm,DbFileMapDataSet.TableType.ctDbf);			
				DataSet ds = GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql);
				string file ="";
				if(db.Convert(ds))
				{
					file=Nsoft.Common.PageBase.UrlBase+"/out/" + exportDir + "/bs"+xxdm+".DBF";
					Response.Write("<script language=javascript>window.open('"+file+"')</script>");
				}
				else 
					PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");


			}		
		}

		/// <summary>
		/// Neither radio handler resets the stored page number, so after switching groups
		/// BindData's catch moves to the last page when the saved page no longer exists.
		/// </summary>
		private void rdoxsfl_CheckedChanged(object sender, System.EventArgs e)
		{
			this.BindData();		
		}

		private void rdoxsfl1_CheckedChanged(object sender, System.EventArgs e)
		{
		    this.BindData();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The external pager's NewPageIndex is already 1-based, so it is stored unchanged,
			// unlike dgData_PageIndexChanged, which adds one.
			Session["jyxxdcpage"]=e.NewPageIndex;
		    this.BindData();		
		}

		/// <summary>
		/// This export has the same structure and the same file names as cmdAdd_Click but carries
		/// the full column set; each export writes into a new folder of its own under ../out/.
		/// </summary>
		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
			//导出时取得"研招办学校代码"   但统招和非统招要求不同的6位代码
			string xxdm=GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),CommandType.Text,"select xxdm from syspara").ToString();
			string sql="";
			string exportDir = Guid.NewGuid().ToString("N");
			System.IO.Directory.CreateDirectory(Server.MapPath("../out/" + exportDir + "/"));
			if(this.MasterStudentRadio.Checked)
			{
				// Most code columns are paired with a name from a lookup subquery, e.g. mzm with
				// mz and syszdm with syszd; a code with no match gives a null name and does not
				// drop the row. b.zkzh is output twice, as ksh and as zkzh.
				sql+="select a.xh,b.zkzh as ksh,b.zkzh,a.xm,case when b.xb='男' then '1' else '2' end  as xbm,b.xb,";
				sql+="b.mzm,(select mz from dm_mz where mzm=b.mzm) as mz,b.zzmmm,(select zzmm from dm_zzmm where zzmmm=b.zzmmm) as zzmm,";
				sql+="'11' as xlm,'硕士毕业' as 'xl',b.zydm,(select mc from py_zy where zydm=b.zydm) as zymc,a.pyfsm,";
				sql+="(select jylsfs from dm_jylsfs where jylsfsm=a.pyfsm) as pyfs,a.syszdm,(select dqmc from dm_xzqh where xzqh=a.syszdm) as syszd,";
				sql+="a.xz,a.rxnf,a.byqxdm,(select gxbyqx from dm_gxbyqx where gxbyqxm=a.byqxdm) as byqx,a.wpdxdw,a.wpdxdwszdm,";
				sql+="(select dqmc from dm_xzqh where xzqh=a.wpdxdwszdm) as wpdwszd,a.jsdw,a.jsdwlsbmdm,(select dmmc from dm_dwlsbm where dm=a.jsdwlsbmdm) as jsdwlsbm,";
				sql+="a.jsdwszddm,(select dqmc from dm_xzqh where xzqh=a.jsdwszddm) as jsdwszd,a.jsdwxzdm,";
				sql+="(select dwlb from dm_dwlb where dwlbm=a.jsdwxzdm) as jsdwxz,a.dwsbqzh,a.xysh,a.byzh,a.sf1cjy,a.sfcsjy,a.sfsflchjy,a.bz,";
				sql+="a.kz1,a.kz2,a.kz3,a.kz4,a.kz5,a.jxszlbdm,a.lqdwmc,a.zzcydwmc,a.gsdjzhhtbh,a.dwlxdh,a.byslxdh,a.lxhgzszghdw,a.xzjydwmc,";
				sql+="a.sfwpdxgp,a.wyyzdm,(select dmmc from dm_wyyzm where dm=a.wyyzdm) as wyyz,a.gzdwdzdm,";
				// Style 120 cut to 10 characters gives yyyy-mm-dd, so csrq and jsxblsj carry dates
				// only.
				sql+="(select dqmc from dm_xzqh where xzqh=a.gzdwdzdm) as gzdwdz,b.sfzh,convert(varchar(10),b.csrq,120) as csrq,a.dajyh,a.dafwdw,";
				sql+="a.sddwyb,a.sddwdz,a.dasffc,convert(varchar(10),a.jsxblsj,120) as jsxblsj,a.jsxdycs";
				sql+=" from jy_jyxxb a left join xj b on a.xh=b.xh where a.nd='"+this.YearDropDown.SelectedValue.Replace("'","''")+"' and b.xslb='2' order by a.xh";

				DbFileMapDataSet db = new DbFileMapDataSet(Server.MapPath("../out/" + exportDir + "/"),"ss"+xxdm,DbFileMapDataSet.TableType.ctDbf);			
				DataSet ds = GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql);
				string file ="";
				if(db.Convert(ds))
				{
					file=Nsoft.Common.PageBase.UrlBase+"/out/" + exportDir + "/ss"+xxdm+".DBF";
					Response.Write("<script language=javascript>window.open('"+file+"')</script>");
				}
				else 
					PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");



			}
			else   //单证
			{

				// This branch mirrors the one above; only xlm '01', the xl label, xslb '9' and the
				// "bs" file prefix differ.
				sql+="select a.xh,b.zkzh as ksh,b.zkzh,a.xm,case when b.xb='男' then '1' else '2' end  as xbm,b.xb,";
				sql+="b.mzm,(select mz from dm_mz where mzm=b.mzm) as mz,b.zzmmm,(select zzmm from dm_zzmm where zzmmm=b.zzmmm) as zzmm,";
				sql+="'01' as xlm,'博士毕业' as 'xl',b.zydm,(select mc from py_zy where zydm=b.zydm) as zymc,a.pyfsm,";
				sql+="(select jylsfs from dm_jylsfs where jylsfsm=a.pyfsm) as pyfs,a.syszdm,(select dqmc from dm_xzqh where xzqh=a.syszdm) as syszd,";
				sql+="a.xz,a.rxnf,a.byqxdm,(select gxbyqx from dm_gxbyqx where gxbyqxm=a.byqxdm) as byqx,a.wpdxdw,a.wpdxdwszdm,";
				sql+="(select dqmc from dm_xzqh where xzqh=a.wpdxdwszdm) as wpdwszd,a.jsdw,a.jsdwlsbmdm,(select dmmc from dm_dwlsbm where dm=a.jsdwlsbmdm) as jsdwlsbm,";
				sql+="a.jsdwszddm,(select dqmc from dm_xzqh where xzqh=a.jsdwszddm) as jsdwszd,a.jsdwxzdm,";
				sql+="(select dwlb from dm_dwlb where dwlbm=a.jsdwxzdm) as jsdwxz,a.dwsbqzh,a.xysh,a.byzh,a.sf1cjy,a.sfcsjy,a.sfsflchjy,a.bz,";
				sql+="a.kz1,a.kz2,a.kz3,a.kz4,a.kz5,a.jxszlbdm,a.lqdwmc,a.zzcydwmc,a.gsdjzhhtbh,a.dwlxdh,a.byslxdh,a.lxhgzszghdw,a.xzjydwmc,";
				sql+="a.sfwpdxgp,a.wyyzdm,(select dmmc from dm_wyyzm where dm=a.wyyzdm) as wyyz,a.gzdwdzdm,";
				sql+="(select dqmc from dm_xzqh where xzqh=a.gzdwdzdm) as gzdwdz,b.sfzh,convert(varchar(10),b.csrq,120) as csrq,a.dajyh,a.dafwdw,";
				sql+="a.sddwyb,a.sddwdz,a.dasffc,convert(varchar(10),a.jsxblsj,120) as jsxblsj,a.jsxdycs";
				sql+=" from jy_jyxxb a left join xj b on a.xh=b.xh where a.nd='"+this.YearDropDown.SelectedValue.Replace("'","''")+"' and b.xslb='9' order by a.xh";
				DbFileMapDataSet db = new DbFileMapDataSet(Server.MapPath("../out/" + exportDir + "/"),"bs"+xxdm,DbFileMapDataSet.TableType.ctDbf);			
				DataSet ds = GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql);
				string file ="";
				if(db.Convert(ds))
				{
					file=Nsoft.Common.PageBase.UrlBase+"/out/" + exportDir + "/bs"+xxdm+".DBF";
					Response.Write("<script language=javascript>window.open('"+file+"')</script>");
				}
				else 
					PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");


			}	
		}
	}
}
