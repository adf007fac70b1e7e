/*
 * Lists students that have rows in jy_jyxxb, joined to their xj record and filtered by the xsfl
 * value chosen with MasterRadio and by the nd picked in YearDropDown. It can also export that
 * year's entries to a DBF file. On the first request, BindDrop fills the year list from the
 * distinct nd values before BindData first runs; later handlers rebind from the current selection.
 * The page number is kept in Session under pqzgksbpage as a one-based value, written by both the
 * AspNetPager and the grid. The sort is kept under pqzgscsort. cmdAdd_Click writes the export and
 * opens it in a new window, and dgData_UpdateCommand passes the clicked xh to jyxxdjEdit.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using System.Data.SqlClient;
using System.Text;

namespace Gmis.Graduation2
{
	public class QualificationListPage : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		/// <summary>
		/// Its selection sets both the listed year and the export year.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList YearDropDown;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.RadioButton OtherTypeRadio;
		protected System.Web.UI.WebControls.RadioButton MasterRadio;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected SearchStudentCategory SearchXlsXslb1;



		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack)
			{
				// BindDrop has to run first, because BuildSQL reads the selected year; once the
				// list is bound, that is the first item, the newest nd.
				this.BindDrop();
				BindData();
			}
		}

		private void BindDrop()
		{
			// Sorting in descending order puts the latest year first, so it becomes the default
			// selection. If jy_jyxxb has no rows, the list is empty and BuildSQL applies no year
			// filter.
			this.YearDropDown.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select distinct nd from jy_jyxxb order by nd desc");
			this.YearDropDown.DataTextField="nd";
			this.YearDropDown.DataValueField="nd";
			this.YearDropDown.DataBind();
		}
		private void BindData()
		{
			DataTable dt=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,this.BuildSQL()).Tables[0]; 
			lblNum.Text="(共有"+dt.Rows.Count.ToString()+"人)";

			// The pager is given 15 rows per page and the full row count before its info text is
			// built, so the text shows the values for this bind.
			pager.PageSize=15;
			pager.RecordCount=dt.Rows.Count;
			// This session value is one-based for the pager; the grid reads the same value a few
			// lines below.
			pager.CurrentPageIndex=int.Parse(ts.IsNull(Session["pqzgksbpage"],"1").ToString());

			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			// The grid's index is zero-based, so 1 is subtracted: stored page 3 becomes grid index
			// 2.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["pqzgksbpage"],"1").ToString())-1;



			// Sorts the view in memory using the expression saved by dgData_SortCommand.
			dt.DefaultView.Sort=ts.IsNull(Session["pqzgscsort"],"").ToString();
			dgData.DataSource=dt.DefaultView;
			// If the stored page is beyond the result, the grid retries on its last page.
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
		/// The inner join on xh lists only entered students. With no year selected, a student
		/// entered in several years appears once for each year.
		/// </summary>
		public string BuildSQL()
		{
			string strSQL="select a.xh,a.xm,b.xysh,a.xb,a.nj,mz=(select mz from dm_mz where mzm=a.mzm),";
			strSQL+="left(convert(varchar(10),a.rxrq,120),4) as rxnf,zy=(select mc from py_zy where zydm=a.zydm)";
			strSQL+=",b.xysh from xj a,jy_jyxxb b where a.xh=b.xh";

			if (MasterRadio.Checked)
				strSQL+=" and a.xsfl='10'";
			else
				strSQL+=" and a.xsfl='11'";
			
			if(this.YearDropDown.SelectedValue!="")
				strSQL=strSQL+" and b.nd='"+this.YearDropDown.SelectedValue.Replace("'","''")+"'";
			
			// Rows are ordered by xysh rather than xh.
			strSQL=strSQL+" order by b.xysh";

			return strSQL;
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
			this.MasterRadio.CheckedChanged += new System.EventHandler(this.rdoxsfl_CheckedChanged);
			this.OtherTypeRadio.CheckedChanged += new System.EventHandler(this.rdoxsfl1_CheckedChanged);
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Only data rows, whose ItemIndex is 0 or more, get the hover colour.
			if (e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Adds 1 to the grid's zero-based index so the session value stays one-based like the
			// pager's: grid index 0 is stored as 1.
			Session["pqzgksbpage"]=e.NewPageIndex+1;
			BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Selecting the same column again switches between ascending and desc.
			if(ts.IsNull(Session["pqzgscsort"],"").ToString()==e.SortExpression)
				Session["pqzgscsort"]=e.SortExpression+" desc";
			else
				Session["pqzgscsort"]=e.SortExpression;
			BindData();
		}


		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Rebinds with the current year and radio selection.
			BindData();
		}
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			// The school code from syspara names the export file: "ss" plus the code for masters,
			// "bs" plus the code otherwise. For example, code 10001 gives ss10001.DBF. Every
			// export of the same branch uses that same name, in a new folder of its own under out.
			string xxdm=GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),CommandType.Text,"select xxdm from syspara").ToString();
			// The export uses the dropdown's year as it stands; when the list is empty, rows with
			// nd equal to an empty string are matched.
			string year=this.YearDropDown.SelectedValue.Replace("'","''");
			string strSQL="";
			string outFiles="";
			// The N format gives a 32-digit hex name with no hyphens, so each click gets a folder
			// name that no earlier export used.
			string exportDir = Guid.NewGuid().ToString("N");
			System.IO.Directory.CreateDirectory(Server.MapPath("../out/" + exportDir + "/"));

			// Each branch builds a query, maps its result to a DBF4 file through DbFileMapDataSet,
			// and on success writes a script that opens the file.
			if (MasterRadio.Checked)
			{
				// xbm is '1' when xb is '男' and '2' for any other value, including a null xb.
				// Because the where clause tests b.xslb, only entries that have a matching xj row
				// are exported.
				strSQL+="select a.xh,b.zkzh as ksh,b.zkzh,a.xm,case when b.xb='男' then '1' else '2' end  as xbm,b.xb,";
				strSQL+="b.mzm,(select mz from dm_mz where mzm=b.mzm) as mz,b.zzmmm,(select zzmm from dm_zzmm where zzmmm=b.zzmmm) as zzmm,";
				strSQL+="'11' as xlm,'硕士毕业' as 'xl',b.zydm,(select mc from py_zy where zydm=b.zydm) as zymc,a.pyfsm,";
				strSQL+="(select jylsfs from dm_jylsfs where jylsfsm=a.pyfsm) as pyfs,a.syszdm,(select dqmc from dm_xzqh where xzqh=a.syszdm) as syszd,";
				strSQL+="a.xz,a.rxnf,a.byqxdm,(select gxbyqx from dm_gxbyqx where gxbyqxm=a.byqxdm) as byqx,a.wpdxdw,a.wpdxdwszdm,";
				strSQL+="(select dqmc from dm_xzqh where xzqh=a.wpdxdwszdm) as wpdwszd,a.jsdw,a.jsdwlsbmdm,(select dmmc from dm_dwlsbm where dm=a.jsdwlsbmdm) as jsdwlsbm,";
				strSQL+="a.jsdwszddm,(select dqmc from dm_xzqh where xzqh=a.jsdwszddm) as jsdwszd,a.jsdwxzdm,";
				strSQL+="(select dwlb from dm_dwlb where dwlbm=a.jsdwxzdm) as jsdwxz,a.dwsbqzh,a.xysh,a.byzh,a.sf1cjy,a.sfcsjy,a.sfsflchjy,a.bz,";
				strSQL+="a.kz1,a.kz2,a.kz3,a.kz4,a.kz5,a.jxszlbdm,a.lqdwmc,a.zzcydwmc,a.gsdjzhhtbh,a.dwlxdh,a.byslxdh,a.lxhgzszghdw,a.xzjydwmc,";
				strSQL+="a.sfwpdxgp,a.wyyzdm,(select dmmc from dm_wyyzm where dm=a.wyyzdm) as wyyz,a.gzdwdzdm,";
				// Style 120 cut to 10 characters gives yyyy-mm-dd text such as 2024-07-01.
				strSQL+="(select dqmc from dm_xzqh where xzqh=a.gzdwdzdm) as gzdwdz,b.sfzh,convert(varchar(10),b.csrq,120) as csrq,a.dajyh,a.dafwdw,";
				strSQL+="a.sddwyb,a.sddwdz,a.dasffc,convert(varchar(10),a.jsxblsj,120) as jsxblsj,a.jsxdycs";
				strSQL=strSQL+" from jy_jyxxb a left join xj b on a.xh=b.xh where a.nd='"+year+"' and b.xslb='2' order by a.xh";
				// The DBF is written to a new folder under the out folder one level above this page,
				// and the link below opens the same path through UrlBase.
				LogicLayer.DbFileMapDataSet dbfMap = new LogicLayer.DbFileMapDataSet(Server.MapPath("../out/" + exportDir + "/"),"ss"+xxdm,LogicLayer.DbFileMapDataSet.TableType.Dbf4);
				// The whole DataSet is passed to Convert, and its boolean result alone decides
				// between opening the file and showing the failure message.
				System.Data.DataSet ds = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,strSQL);
				if (dbfMap.Convert(ds))
				{
					outFiles=UrlBase+"/out/" + exportDir + "/ss"+xxdm+".DBF";
					// The script is written into the response ahead of the page markup, so the
					// browser opens the file in a new window as it loads the reply.
					Response.Write("<script language=javascript>window.open('"+outFiles+"')</script>");
				}
				else
					PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
			}
			else
			{
				strSQL+="select a.xh,b.zkzh as ksh,b.zkzh,a.xm,case when b.xb='男' then '1' else '2' end  as xbm,b.xb,";
				strSQL+="b.mzm,(select mz from dm_mz where mzm=b.mzm) as mz,b.zzmmm,(select zzmm from dm_zzmm where zzmmm=b.zzmmm) as zzmm,";
				// This branch uses xlm '01', xl '博士毕业' and, in its where clause, b.xslb '9'. All other
				// columns match the masters export.
				strSQL+="'01' as xlm,'博士毕业' as 'xl',b.zydm,(select mc from py_zy where zydm=b.zydm) as zymc,a.pyfsm,";
				strSQL+="(select jylsfs from dm_jylsfs where jylsfsm=a.pyfsm) as pyfs,a.syszdm,(select dqmc from dm_xzqh where xzqh=a.syszdm) as syszd,";
				strSQL+="a.xz,a.rxnf,a.byqxdm,(select gxbyqx from dm_gxbyqx where gxbyqxm=a.byqxdm) as byqx,a.wpdxdw,a.wpdxdwszdm,";
				strSQL+="(select dqmc from dm_xzqh where xzqh=a.wpdxdwszdm) as wpdwszd,a.jsdw,a.jsdwlsbmdm,(select dmmc from dm_dwlsbm where dm=a.jsdwlsbmdm) as jsdwlsbm,";
				strSQL+="a.jsdwszddm,(select dqmc from dm_xzqh where xzqh=a.jsdwszddm) as jsdwszd,a.jsdwxzdm,";
				strSQL+="(select dwlb from dm_dwlb where dwlbm=a.jsdwxzdm) as jsdwxz,a.dwsbqzh,a.xysh,a.byzh,a.sf1cjy,a.sfcsjy,a.sfsflchjy,a.bz,";
				strSQL+="a.kz1,a.kz2,a.kz3,a.kz4,a.kz5,a.jxszlbdm,a.lqdwmc,a.zzcydwmc,a.gsdjzhhtbh,a.dwlxdh,a.byslxdh,a.lxhgzszghdw,a.xzjydwmc,";
				strSQL+="a.sfwpdxgp,a.wyyzdm,(select dmmc from dm_wyyzm where dm=a.wyyzdm) as wyyz,a.gzdwdzdm,";
				strSQL+="(select dqmc from dm_xzqh where xzqh=a.gzdwdzdm) as gzdwdz,b.sfzh,convert(varchar(10),b.csrq,120) as csrq,a.dajyh,a.dafwdw,";
				strSQL+="a.sddwyb,a.sddwdz,a.dasffc,convert(varchar(10),a.jsxblsj,120) as jsxblsj,a.jsxdycs";
				strSQL=strSQL+" from jy_jyxxb a left join xj b on a.xh=b.xh where a.nd='"+year+"' and b.xslb='9' order by a.xh";
				// Same mapping as the first branch, but with the bs prefix.
				LogicLayer.DbFileMapDataSet dbfMap = new LogicLayer.DbFileMapDataSet(Server.MapPath("../out/" + exportDir + "/"),"bs"+xxdm,LogicLayer.DbFileMapDataSet.TableType.Dbf4);
				System.Data.DataSet ds = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,strSQL);
				if (dbfMap.Convert(ds))
				{
					outFiles=UrlBase+"/out/" + exportDir + "/bs"+xxdm+".DBF";
					Response.Write("<script language=javascript>window.open('"+outFiles+"')</script>");
				}
				else
					PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
			}

		}

		private void rdoxsfl_CheckedChanged(object sender, System.EventArgs e)
		{
			// MasterRadio feeds the xsfl filter in BuildSQL, so a change rebinds.
			BindData();	
		}

		private void rdoxsfl1_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();	
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Cell 1 holds the xh, and returnvalue carries this page's name.
			Response.Redirect("jyxxdjEdit.aspx?xh="+e.Item.Cells[1].Text+"&returnvalue=pqzgksb.aspx");
		}

		private void pager_PageChanged(object src,Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager's NewPageIndex is stored unchanged as the one-based page; BindData then
			// sets both the pager and the grid from it.
			Session["pqzgksbpage"]=e.NewPageIndex;
			BindData();
		}
	}
}
