/*
 * Shows the detail list reached from wyxktj.aspx. It reads the semester, class key and cultivation
 * college that page stored in Session. It lists distinct xh, xm, nj and zymc of py_kkbj_xkjg rows
 * whose bjid belongs to matching py_kkbj classes, keeping only xh whose xj.yxsh is that
 * cultivation college. A second query fills the course and offering-college labels, and the export
 * button reruns the list query into a file.
 */
using Nsoft.Common;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using GmisData;

namespace Gmis.Scheduling
{
	public class WebCourseSelectionDetail : PageBase
	{
		protected Label lblNum;
		protected LinkButton cmdRefresh;
		protected LinkButton Linkbutton1;
		protected HyperLink lnkExit;
		protected Label lblCourse;
		protected Label lblOfferingCollege;
		protected LinkButton lnkToExcel;
		protected Label lblCultivationCollege;
		protected DataGrid dgData;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{
				BindData();
			}
		}

		
		#region 绑定数据表格dgData
		/// <summary>
		/// Runs on first load only, since the page has no filters and all of its input comes from
		/// Session.
		/// </summary>
		private void BindData()
		{
			
			DataView temp;

			// zymc is looked up in v_zy by the first character of xsfl joined to zydm. The later
			// b.xh filter drops any py_kkbj_xkjg row that has no xj match.
			string str0="select distinct a.xh,b.xm,b.nj,zymc=(select zymc from v_zy where id=left(b.xsfl,1)+b.zydm) from py_kkbj_xkjg a left join xj b on a.xh=b.xh where bjid in ";
			// @kcbj is compared with the concatenation, so kcbh "A01" with bjmc "2" matches the
			// key "A012".
			str0=str0+" (select id from py_kkbj where termcode=@xq and kcbh+bjmc=@kcbj)";
			str0=str0+" and b.xh in (select xh from xj where yxsh=@pyyx)";
			// Missing semester or class values become "", which match no class, so the grid is
			// empty rather than failing.
			SqlParameter[] param={
									 new SqlParameter("@xq",ts.IsNull(Session["xkxq_wyxk"],"").ToString()),
									 new SqlParameter("@kcbj",ts.IsNull(Session["kcbj_wyxk"],"").ToString()),
									 new SqlParameter("@pyyx",Session["pyyx_wyxk"].ToString())
								 };
			temp=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,str0,param).Tables[0].DefaultView;
			lblNum.Text="(共:"+temp.Table.Rows.Count.ToString()+"条记录)";
			dgData.DataSource=temp;
			dgData.DataBind();

			SqlParameter[] param1={
									  new SqlParameter("@xq",ts.IsNull(Session["xkxq_wyxk"],"").ToString()),
									  new SqlParameter("@kcbj",ts.IsNull(Session["kcbj_wyxk"],"").ToString())
								  };
			// Takes one class row to show kcbh+kcmc and the py_xs name of its yx. With no row the
			// three labels keep their markup text.
			DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select top 1 kcbh+kcmc kc,yx=(select xsmc from py_xs where xsbh=a.yx) from py_kkbj a where a.termcode=@xq and a.kcbh+a.bjmc=@kcbj",param1).Tables[0];
			if(dt.Rows.Count>0)
			{
				lblCourse.Text=dt.Rows[0]["kc"].ToString();
				lblOfferingCollege.Text=dt.Rows[0]["yx"].ToString();
				lblCultivationCollege.Text=Session["pyyxmc_wyxk"].ToString();
			}
			
		}
		#endregion 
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
			lnkToExcel.Click+=new System.EventHandler(lnkToExcel_Click); 
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region 导出EXCEL
		/// <summary>
		/// Repeats the BindData list query, so a change to one query has to be made in the other as
		/// well.
		/// </summary>
		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			string exportDir=Guid.NewGuid().ToString("N");
			System.IO.Directory.CreateDirectory(Server.MapPath("../out/"+exportDir+"/"));
			LogicLayer.DbFileMapDataSet ObjMDBFile= new LogicLayer.DbFileMapDataSet(Server.MapPath("../out/"+exportDir+"/"),"wyxkmx",LogicLayer.DbFileMapDataSet.TableType.Excel);
			string str0="select distinct a.xh,b.xm,b.nj,zymc=(select zymc from v_zy where id=left(b.xsfl,1)+b.zydm) from py_kkbj_xkjg a left join xj b on a.xh=b.xh where bjid in ";
			str0=str0+" (select id from py_kkbj where termcode=@xq and kcbh+bjmc=@kcbj)";
			str0=str0+" and b.xh in (select xh from xj where yxsh=@pyyx)";
			SqlParameter[] param={
									 new SqlParameter("@xq",ts.IsNull(Session["xkxq_wyxk"],"").ToString()),
									 new SqlParameter("@kcbj",ts.IsNull(Session["kcbj_wyxk"],"").ToString()),
									 new SqlParameter("@pyyx",Session["pyyx_wyxk"].ToString())
								 };
			DataSet ds1;
			ds1=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,str0,param);
			
			string msg="";
			if (ObjMDBFile.Convert(ds1))
			{
				// The file name in the link must match the "wyxkmx" name given to the converter
				// above.
				msg=PageBase.UrlBase+"/out/"+exportDir+"/wyxkmx.dbf";
				Response.Write("<script language=javascript>window.open('"+msg+"')</script>");
			}
			else
			{
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
			}
		}
		#endregion

   }
}
