/*
 * Lists failing score records through a filter form of college, student type, grade, course and a
 * retake check box, and hands the same result to a print report or a dBase file. On first load
 * BindDrop fills the filter lists, then calls BindKc, whose course list depends on the other three
 * choices, and the grid is bound once. Changing college, type or grade rebinds only the course
 * list. The retake box, sorting and paging rerun the stored procedure through BindData, and so
 * does the query button once a type and grade are chosen. Sort order and page index live in
 * session keys, so they survive postbacks. The print and export handlers each rebuild the same
 * five parameters as BindData.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Drawing.Drawing2D;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Nsoft.Common;
using LogicLayer;
using NsoftReport;
using Microsoft.Web.UI.WebControls;

namespace Gmis.Grades
{
	/// <summary>
	/// 不及格学生名单
	/// </summary>
	public class FailingStudentsPage : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.DropDownList CollegeList;
		protected System.Web.UI.WebControls.DropDownList StudentTypeList;
		protected System.Web.UI.WebControls.DropDownList GradeList;
		protected System.Web.UI.WebControls.CheckBox RetakeCheck;
		protected System.Web.UI.WebControls.DropDownList CourseList;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Rebinding the lists on a postback would replace their items and lose the user's
			// selections.
			if(!this.Page.IsPostBack)
			{		
				BindDrop();
				BindData();
			}
		}

		private void BindDrop()
		{
			// The blank item inserted below means no student-type filter in BindKc and an empty
			// @xslb in BindData.
			string sql="select * from DM_XSLB where xsfl like '1%' and xslbm<>'D'";
			StudentTypeList.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql).Tables[0].DefaultView;
			StudentTypeList.DataTextField="XSLB";
			StudentTypeList.DataValueField="XSLBM";
			StudentTypeList.DataBind();
			StudentTypeList.Items.Insert(0,new ListItem("--请选择--",""));

			sql="select distinct nj from xj order by nj desc";
			GradeList.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql).Tables[0].DefaultView;
			GradeList.DataTextField="nj";
			GradeList.DataValueField="nj";
			GradeList.DataBind();
			GradeList.Items.Insert(0,new ListItem("--请选择--",""));

			// Precondition: this session key must be set, because ToString on a missing value
			// throws. A non-empty value is used as a LIKE pattern and gets no blank item, so the
			// first matching college is preselected and every later query filters by a college.
			if(Session["Gmis_LoginUserYx"].ToString()!="")
			{
				SqlParameter[] yxParms = new SqlParameter[1];
				yxParms[0] = new SqlParameter("@yx",SqlDbType.VarChar);
				yxParms[0].Value = Session["Gmis_LoginUserYx"].ToString();
				CollegeList.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs where xsbh like @yx order by xsbh",yxParms).Tables[0].DefaultView;
			    CollegeList.DataTextField="xsmc";
			    CollegeList.DataValueField="xsbh";
			    CollegeList.DataBind();
			}
			else
			{
				CollegeList.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs order by xsbh").Tables[0].DefaultView;
				CollegeList.DataTextField="xsmc";
				CollegeList.DataValueField="xsbh";
				CollegeList.DataBind();
				CollegeList.Items.Insert(0,new ListItem("--请选择--",""));
			}
			// BindKc must run after all three lists are filled because it reads their
			// SelectedValue.
			BindKc();
		}

		private void BindKc()
		{
			ArrayList kcParms=new ArrayList();
			// Picks only courses with at least one failing record; the shown text joins code and
			// name, so code 0101 with name Maths shows as "0101 Maths".
			string sql=" select distinct a.kcbh ,a.kcbh+' '+b.kcmc as kcmc  from  py_cj a ";
			sql+=" left join py_kc b on a.kcbh=b.kcbh  ";
			sql+=" left join xj c on a.xh=c.xh ";
			// The pass mark is chosen per row: xwk '1' uses xwkjgcj, anything else uses fxwkjgcj.
			// A missing mark counts as 0, so such rows drop out: a score of 55 fails against a
			// mark of 60, but 55 < 0 is false when the mark is null.
			sql+=" where a.cj < case when a.xwk='1' then isnull(xwkjgcj,0) else isnull(fxwkjgcj,0) end ";
			sql+=" and left(c.xsfl,1)='1'and c.status='1' and b.pybj<>'2'";
			// Each filter clause is appended only for a non-blank pick, together with its
			// parameter, so the SQL and the parameter list always match.
			if(CollegeList.SelectedValue!="")
			{
				sql+=" and c.yxsh=@yx";
				kcParms.Add(new SqlParameter("@yx",CollegeList.SelectedValue));
			}
			if(StudentTypeList.SelectedValue!="")
			{
				sql+=" and c.xslb=@xslb";
				kcParms.Add(new SqlParameter("@xslb",StudentTypeList.SelectedValue));
			}
			if(GradeList.SelectedValue!="")
			{
				sql+=" and c.nj=@nj ";
				kcParms.Add(new SqlParameter("@nj",GradeList.SelectedValue));
			}
			sql+=" order by a.kcbh ";
			
			// With no filters picked the array is empty and the query runs unfiltered.
			CourseList.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql,(SqlParameter[])kcParms.ToArray(typeof(SqlParameter))).Tables[0].DefaultView;
			CourseList.DataTextField="kcmc";
			CourseList.DataValueField="kcbh";
			CourseList.DataBind();
			CourseList.Items.Insert(0,new ListItem("--请选择--",""));

		}

		private void BindData()
		{
			// Names and values must match what the stored procedure expects; the same five are
			// built again in Linkbutton1_Click and lnkToExcel_Click, so change all three together.
			SqlParameter[] parms = new SqlParameter[5];
			parms[0] = new SqlParameter("@xslb",SqlDbType.VarChar);
			parms[0].Value = StudentTypeList.SelectedValue;
			parms[1] = new SqlParameter("@nj",SqlDbType.VarChar);
			parms[1].Value = GradeList.SelectedValue;
			parms[2] = new SqlParameter("@yx",SqlDbType.VarChar);
			if(CollegeList.SelectedValue!="")
				parms[2].Value = CollegeList.SelectedValue;
			else
				parms[2].Value = "%";
			parms[3] = new SqlParameter("@kcbh",SqlDbType.VarChar);
			if(CourseList.SelectedValue.Equals(""))
				parms[3].Value = "%";
			else
				parms[3].Value = CourseList.SelectedValue;
			parms[4] = new SqlParameter("@bkbj",SqlDbType.VarChar);
			if(RetakeCheck.Checked)
				parms[4].Value = "1";
			else
				parms[4].Value = "0";

			DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"P_cj_bjgxsmx",parms).Tables[0].DefaultView;
			// Counts every row of the result, not just the visible page.
			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"人次)";
			// This page keeps a 0-based index in session, defaulting to the first page.
			dgData.CurrentPageIndex = int.Parse(PageBase.ts.IsNull(Session["xlsbjgxsmdpage"],"0").ToString());
			dv.Sort = PageBase.ts.IsNull(Session["xlsbjgxsmdsort"],"") .ToString();
			// sPageSize comes from the base page and must parse as an integer.
			dgData.PageSize=int.Parse(sPageSize);
			dgData.DataSource = dv;
			try
			{			
				dgData.DataBind();
			}
			catch
			{
				// A saved page index past the end, for example page 5 after new filters leave only
				// 2 pages, makes DataBind throw; the retry binds the last page instead.
				dgData.CurrentPageIndex = dgData.PageCount - 1;
				dgData.DataBind();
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
			this.CollegeList.SelectedIndexChanged += new System.EventHandler(this.CollegeList_SelectedIndexChanged);
			this.StudentTypeList.SelectedIndexChanged += new System.EventHandler(this.StudentTypeList_SelectedIndexChanged);
			this.GradeList.SelectedIndexChanged += new System.EventHandler(this.GradeList_SelectedIndexChanged);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.RetakeCheck.CheckedChanged += new System.EventHandler(this.RetakeCheck_CheckedChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Both type and grade are required. Otherwise the page alerts and reloads by URL,
			// which is a fresh request, so all filters reset.
			if (StudentTypeList.SelectedValue.Equals("") || GradeList.SelectedValue.Equals(""))
			{
				Response.Write("<script>alert('请选择学生类别和年级')</script>");
				Response.Write("<script>location.href='"+ Request.CurrentExecutionFilePath+"'</script>");
			}
			else
				BindData();
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			Response.Write("<script>location.href='"+ Request.CurrentExecutionFilePath+"'</script>");
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager rows have ItemIndex -1 and get no hover colouring.
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column again flips the order: "xh" becomes "xh desc". A third
			// click compares "xh desc" with "xh", finds no match and stores "xh" again.
			if(PageBase.ts.IsNull(Session["xlsbjgxsmdsort"],"").ToString()==e.SortExpression)
				Session["xlsbjgxsmdsort"]=e.SortExpression+" desc";
			else
				Session["xlsbjgxsmdsort"]=e.SortExpression;

			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// BindData overwrites CurrentPageIndex from this key, so the new index must be saved
			// here before rebinding.
			Session["xlsbjgxsmdpage"]=e.NewPageIndex;
			BindData();
		}

		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
			QueryDefBean qdb=new QueryDefBean();
			ArrayList arrayData=new ArrayList();
			ArrayList arrInfo=new ArrayList();

			SqlParameter[] parms = new SqlParameter[5];
			parms[0] = new SqlParameter("@xslb",SqlDbType.VarChar);
			parms[0].Value = StudentTypeList.SelectedValue;
			parms[1] = new SqlParameter("@nj",SqlDbType.VarChar);
			parms[1].Value = GradeList.SelectedValue;
			parms[2] = new SqlParameter("@yx",SqlDbType.VarChar);
			if(CollegeList.SelectedValue!="")
				parms[2].Value = CollegeList.SelectedValue;
			else
				parms[2].Value = "%";
			parms[3] = new SqlParameter("@kcbh",SqlDbType.VarChar);
			if(CourseList.SelectedValue.Equals(""))
				parms[3].Value = "%";
			else
				parms[3].Value = CourseList.SelectedValue;
			parms[4] = new SqlParameter("@bkbj",SqlDbType.VarChar);
			if(RetakeCheck.Checked)
				parms[4].Value = "1";
			else
				parms[4].Value = "0";

			DataTable ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"P_cj_bjgxsmx",parms).Tables[0];
			arrayData.Add(ds);


			// Report widths are taken by column position, so the grid may have at most nine
			// columns.
			int[] intw = new int[]{8,8,15,10,20,20,5,10,18};
			
			for(int i=0;i<dgData.Columns.Count;i++)
			{
				QueryDataItemBean qdib=new QueryDataItemBean();
				// Every grid column must be a BoundColumn, and its DataField must name a column in
				// the procedure's result, or the type lookup below fails.
				BoundColumn bcol=(BoundColumn)dgData.Columns[i];
				qdib.setItemID(0);
				qdib.setItemName(bcol.DataField);
				qdib.setLabel(bcol.HeaderText);
				// The numeric CLR types map to type code 2 and everything else to 12.
				switch(ds.Columns[bcol.DataField.ToString()].DataType.ToString())
				{  
					case "System.Int16":qdib.setDataType(2);break; 
					case "System.Int32":qdib.setDataType(2);break; 
					case "System.Int64":qdib.setDataType(2);break; 
					case "System.Double":qdib.setDataType(2);break; 
					case "System.Decimal":qdib.setDataType(2);break; 
					default:qdib.setDataType(12);break; 
				}
				qdib.setDisplayWidth(intw[i]);
				qdib.setDisplayMask("");

				
				if(bcol.DataField.Equals("GPICKLIST"))
					qdib.setVisible(false);
				else
					qdib.setVisible(true);

				arrInfo.Add(qdib);
			}

			qdb.setDataItems(arrInfo);
			qdb.setResultSets(arrayData);

			QueryModule qm =new NsoftReport.QueryModule();
			// The object returned by dataToArray replaces qdb, so the setters below apply to that
			// returned object.
			qdb=qm.dataToArray(qdb);
			qdb.setQueryName("不及格学生名单");
			qdb.setQueryType(1);

			qdb.setPrintPara("1,45,true");
			qdb.setHeaderLeftText("学生类别:"+StudentTypeList.SelectedItem.Text);
			qdb.setHeaderCenterText("年级:"+GradeList.SelectedValue);
			qdb.setFooterLeftText("");
			qdb.setFooterCenterText("共&S页 第&P页 打印日期:&D");
			qdb.setFooterRightText("");

			qdb.setColNumber(0);
			qdb.setPageSize(0);
			qdb.setBeginText("");
			qdb.setEndText("");
			qdb.setReportType(0);
			qdb.setGroupItems("");
			qdb.setRowItems("");
			qdb.setColItems("");
			qdb.setTempUrl("");
			qdb.setTitle("不及格学生名单");

			// The reportID in the URL is this session key; GraduationCreditFailPage writes the
			// same key, so the last page printed in a session wins.
			Session["wjxstjReport"]=qdb;
			this.Page.RegisterStartupScript("1","<script language=javascript>window.open('"+PageBase.UrlBase+"/NsoftReport/doPrint.aspx?reportID=wjxstjReport')</script>");

		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			// Every export writes its file into its own new folder under out.
			string exportDir = Guid.NewGuid().ToString("N");
			// The folder must exist before the dBase writer is pointed at it.
			System.IO.Directory.CreateDirectory(Server.MapPath("../out/" + exportDir + "/"));
			DbFileMapDataSet db=new DbFileMapDataSet(Server.MapPath("../out/" + exportDir + "/"),"bjgxsmd",DbFileMapDataSet.TableType.dBaseIII);
			SqlParameter[] parms = new SqlParameter[5];
			parms[0] = new SqlParameter("@xslb",SqlDbType.VarChar);
			parms[0].Value = StudentTypeList.SelectedValue;
			parms[1] = new SqlParameter("@nj",SqlDbType.VarChar);
			parms[1].Value = GradeList.SelectedValue;
			parms[2] = new SqlParameter("@yx",SqlDbType.VarChar);
			if(CollegeList.SelectedValue!="")
				parms[2].Value = CollegeList.SelectedValue;
			else
				parms[2].Value = "%";
			parms[3] = new SqlParameter("@kcbh",SqlDbType.VarChar);
			if(CourseList.SelectedValue.Equals(""))
				parms[3].Value = "%";
			else
				parms[3].Value = CourseList.SelectedValue;
			parms[4] = new SqlParameter("@bkbj",SqlDbType.VarChar);
			if(RetakeCheck.Checked)
				parms[4].Value = "1";
			else
				parms[4].Value = "0";

			DataSet ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"P_cj_bjgxsmx",parms);

			string sURL="";
			// The download URL is built from the same folder and the table name given to the
			// writer, plus the .DBF extension.
			if(db.Convert(ds))
			{
				sURL=UrlBase+"/out/" + exportDir + "/bjgxsmd.DBF";
				Response.Write("<script language=javascript>window.open('"+sURL+"')</script>");
			}
			else
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
		}

		/// <summary>
		/// Only the course list follows the new college; the grid keeps its old rows until the next
		/// query.
		/// </summary>
		private void CollegeList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindKc();
		}

		private void StudentTypeList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindKc();
		}

		private void GradeList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindKc();
		}

		private void RetakeCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			// Unlike the other filters, this one requeries the grid at once.
			BindData();
		}

	}
}
