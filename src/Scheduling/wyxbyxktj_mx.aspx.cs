/*
 * Shows the rows behind one entry of the wyxbyxktj report, using the session keys xkxq_wyxk1,
 * kcbj_wyxk1, pyyx_wyxk1 and pyyxmc_wyxk1 that its update command sets before redirecting here.
 * BindData lists distinct xh values from py_kkbj_xkjg joined to xj, then fills the header labels
 * from the first matching py_kkbj row. The export handler runs the same list query and writes its
 * result to a DBF file.
 */
namespace Gmis.Scheduling
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		wyxbyxktj_mx 的摘要说明。
	/// </summary>
	public class wyxbyxktj_mx : Belbedor.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblkc;
		protected System.Web.UI.WebControls.Label lblpyyx;
		protected System.Web.UI.WebControls.Label lblkkyx;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Bound only on the first request; the data depends solely on session values, not on
			// any control.
			if(!Page.IsPostBack)
				BindData();
		}
		private void BindData()
		{ 
			string strGetNJ;
			// @kcbj is matched against the concatenation kcbh+bjmc, so the list page's session
			// value must use that same joined form. distinct removes repeats when one xh falls in
			// several matching py_kkbj ids.
			strGetNJ="select distinct a.xh,b.xm,b.nj,zymc=(select zymc from v_zy where id=left(b.xsfl,1)+b.zydm) from py_kkbj_xkjg a left join xj b on a.xh=b.xh where bjid in ";
			strGetNJ=strGetNJ+" (select id from py_kkbj where termcode=@xq and kcbh+bjmc=@kcbj)";
			strGetNJ=strGetNJ+" and b.xh in (select xh from xj where yxsh=@pyyx)";
			SqlParameter[] param=new SqlParameter[3];
			param[0]=new SqlParameter("@xq",ts.IsNull(Session["xkxq_wyxk1"],"").ToString());
			param[1]=new SqlParameter("@kcbj",ts.IsNull(Session["kcbj_wyxk1"],"").ToString());
			// This value is read straight from the session, so the list page must set pyyx_wyxk1
			// first; a missing key throws a NullReferenceException.
			param[2]=new SqlParameter("@pyyx",Session["pyyx_wyxk1"].ToString());

			DataView dv=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,strGetNJ,param).Tables[0].DefaultView;

			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"条记录)";
			dgData.DataSource=dv;
			dgData.DataBind();

			#region 课程信息
			// top 1 picks a single row when several py_kkbj rows share the term and concatenated
			// key. Its yx column is the xsmc of that row's yx.
			strGetNJ="select top 1 kcbh+kcmc kc,yx=(select xsmc from py_xs where xsbh=a.yx) from py_kkbj a where a.termcode=@xq and a.kcbh+a.bjmc=@kcbj";
			DataTable dtKC=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,strGetNJ,new SqlParameter("@xq",ts.IsNull(Session["xkxq_wyxk1"],"").ToString()),new SqlParameter("@kcbj",ts.IsNull(Session["kcbj_wyxk1"],"").ToString())).Tables[0];
			// With no matching row, all three labels keep their markup text, lblpyyx included,
			// even though its value comes from the session.
			if(dtKC.Rows.Count>0)
			{
				lblkc.Text=dtKC.Rows[0]["kc"].ToString();
				lblkkyx.Text = dtKC.Rows[0]["yx"].ToString();
				lblpyyx.Text = Session["pyyxmc_wyxk1"].ToString();
			}
			#endregion
		}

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
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			#region
			// This export repeats the grid query so the file matches the grid. Both copies must
			// stay in step.
			string exportDir=Guid.NewGuid().ToString("N");
			System.IO.Directory.CreateDirectory(Server.MapPath("../out/"+exportDir+"/"));
			LogicLayer.DbFileMapDataSet map = new LogicLayer.DbFileMapDataSet(Server.MapPath("../out/"+exportDir+"/"),"wyxkmx",LogicLayer.DbFileMapDataSet.TableType.Dbf);
			string strGetNJ;
			strGetNJ="select distinct a.xh,b.xm,b.nj,zymc=(select zymc from v_zy where id=left(b.xsfl,1)+b.zydm) from py_kkbj_xkjg a left join xj b on a.xh=b.xh where bjid in ";
			strGetNJ=strGetNJ+" (select id from py_kkbj where termcode=@xq and kcbh+bjmc=@kcbj)";
			strGetNJ=strGetNJ+" and b.xh in (select xh from xj where yxsh=@pyyx)";
			SqlParameter[] param=new SqlParameter[3];
			param[0]=new SqlParameter("@xq",ts.IsNull(Session["xkxq_wyxk1"],"").ToString());
			param[1]=new SqlParameter("@kcbj",ts.IsNull(Session["kcbj_wyxk1"],"").ToString());
			param[2]=new SqlParameter("@pyyx",Session["pyyx_wyxk1"].ToString());

			// Same query text and parameters as BindData. The file is named from "wyxkmx" given to
			// the map above plus ".dbf", so that name and the link below must agree.
			DataSet ds = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,strGetNJ,param);			
			string file="";
			if(map.Convert(ds))
			{
				file = Belbedor.Common.PageBase.UrlBase+"/out/"+exportDir+"/"+"wyxkmx.dbf";
				Response.Write("<script language=javascript>window.open('"+file+"')</script>");
			}
			else PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
			#endregion
		}
	}
}
