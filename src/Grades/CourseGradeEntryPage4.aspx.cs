/*
 * Lets a user enter grades for the course typed into CourseCodeBox, for a filtered set of
 * students, and save them to py_cj. The first load binds the filter drop-downs and an empty grid.
 * The query button checks that a filter is set and that the course exists; BindData then runs
 * BuildSQL, applies paging and sorting from session values, and marks each row's drop-downs with
 * its stored values. The save button walks the grid rows and, inside one transaction, replaces
 * each student's record for the course and that row's chosen xxxq.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using GmisData;
using LogicLayer;
using Nsoft;
using Nsoft.Common;

namespace Gmis.Grades
{
	/// <summary>
	/// CourseGradeEntryPage4 的摘要说明。
	/// </summary>
	public class CourseGradeEntryPage4 : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton Linkbutton2;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.TextBox StudentIdBox;
		protected System.Web.UI.WebControls.Label GradeLabel;
		#region "服务器控件"

		#endregion

		#region "自定控件"
		#endregion
		protected Gmis.SearchNj SearchNj1;
		protected System.Web.UI.WebControls.TextBox StudentIdEndBox;
		protected System.Web.UI.WebControls.TextBox CourseCodeBox;
		protected System.Web.UI.WebControls.DropDownList ModeDropDown;
		protected System.Web.UI.WebControls.DropDownList TermDropDown;
		protected System.Web.UI.WebControls.Label CourseNameLabel;
		protected Gmis.SearchYxZy1 SearchYxZy1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(! this.Page.IsPostBack)
			{
				BindDrop();
				string sql;
				// Selecting named empty columns under a condition that never holds returns a table
				// with the grid's column names but no rows, so the grid can render its layout
				// before any search.
				sql="select '' xh,'' xm,'' dqxq,'' xsmc,'' zymc, '' bz,'' xxxq,'' cj";
				sql+=" from dm_xslb where 1=2";
				dgData.DataSource =SqlData.ExecuteDataset( DbConfig.GetSetting() ,CommandType.Text, sql);
				dgData.DataBind();
			}
		}
		private void BindDrop()
		{
			SearchYxZy1.BindDrop(true);
			SearchNj1.BindDrop(true);
			BindDropXq();

		}
		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. ab'c
		/// becomes ab''c; null becomes an empty string.
		/// </summary>
		private static string SqlString(string value)
		{
			if(value==null)
				return "";
			return value.Replace("'","''");
		}
		private void BindData()
		{
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, BuildSQL()).Tables[0].DefaultView;  
			lblNum.Text="(共:"+dv.Table.Rows.Count+"人)";
			
			//页数
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["page"],"0").ToString());
			
			//排序
			dv.Sort=ts.IsNull(this.Session["cjlrbjsort"],"").ToString();
		
			//每页记录数
			dgData.PageSize = int.Parse(sPageSize);
			dgData.DataSource=dv;
			// A page index kept in session can exceed the page count of a smaller result, and
			// DataGrid then throws while binding; the retry moves to the last page and binds
			// again.
			try
			{	  
				dgData.DataBind(); 
			}
			catch 
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();	
			}

			//循环绑定成绩来源 与 学期
			foreach (DataGridItem Item in dgData.Items )
			{	
			
				try
				{
					// ItemDataBound has already filled drokslx with options during DataBind, so
					// here the option whose value equals the row's lblkslx text is marked
					// selected; drpxq is matched the same way against Label2.
					DropDownList drokslx=(DropDownList)Item.FindControl("drokslx");
					Label lblkslx=(Label)Item.FindControl("lblkslx");
					if(drokslx != null && lblkslx!=null)
					{
						for(int i=0;i<drokslx.Items.Count;i++ )
							if(drokslx.Items[i].Value == lblkslx.Text) drokslx.Items[i].Selected=true;
					}
				
					DropDownList drpxq=(DropDownList)Item.FindControl("drpxq");
					Label xxxq=(Label)Item.FindControl("Label2");
					
					if(drpxq != null && xxxq!=null)
					{
						for(int i=0;i<drpxq.Items.Count;i++ )
							if(drpxq.Items[i].Value == xxxq.Text) drpxq.Items[i].Selected=true;
					}
				}
				catch(Exception err)
				{
					PageCtrl.ShowMessage(this, "分配出错，请与管理员联系"+err.Message);
				}
				
				// The course's sj value is read again for every grid row, but the result is the
				// same for all rows. When it is "1", column 9 is shown and column 8 is hidden,
				// otherwise the reverse. This matches the save, which reads drpCJ when sj is "1"
				// and the txtcj text box otherwise.
				string sj1=SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text, "select sj from py_kc where kcbh='"+SqlString(ts.IsNull(CourseCodeBox.Text.Trim(),"").ToString())+"'").ToString();
				if(sj1.ToString()=="1")
				{
					dgData.Columns[8].Visible=false;
					dgData.Columns[9].Visible=true;
				}
				else
				{
					dgData.Columns[8].Visible=true;
					dgData.Columns[9].Visible=false;			
				}
			}
		}
		private void BindDropXq()
		{
			// Terms are listed by descending termcode, so the first option, which SelectedValue
			// returns when nothing is chosen, is the highest termcode.
			string sql="select termcode,termname from py_tabterm  order by termcode desc ";
			TermDropDown.DataSource=SqlData.ExecuteDataset( DbConfig.GetSetting() ,CommandType.Text, sql).Tables[0].DefaultView;
			TermDropDown.DataTextField="termname";
			TermDropDown.DataValueField="termcode";
			TermDropDown.DataBind();
		}
		/// <summary>
		/// Joins xj to py_xs and v_zy and attaches py_cj rows for the course in CourseCodeBox
		/// through the *= join. Each non-empty filter adds one AND clause, with its value quoted
		/// through SqlString.
		/// </summary>
		public string BuildSQL()
		{
			string sql="select a.xh,a.xm,a.dqxq,b.xsmc,c.zymc zymc,d.bz,d.kslx,d.cj,d.xxxq ";
			sql+="from xj a ,py_xs b ,v_zy c,py_cj d where a.yxsh=b.xsbh and left(a.xsfl,1) +a.zydm=c.id and a.xh*=d.xh  ";
			sql+=@" and 1=1 and left(xsfl,1)='2' and d.kcbh='"+SqlString(CourseCodeBox.Text) +"'";
			if(this.SearchYxZy1.yxValue!="")
				sql+=" and a.yxsh='"+SqlString(this.SearchYxZy1.yxValue)+"'";
			if(this.SearchYxZy1.zyValue!="")
				sql+=" and a.zydm='"+SqlString(this.SearchYxZy1.zyValue)+"'";
			if(SearchNj1.njValue!="")
				sql+=" and a.nj='"+SqlString(SearchNj1.njValue)+"'";

			// With only a start ID the student must match it exactly; when the end box is filled
			// too, the match becomes an inclusive range between the two trimmed values.
			if(StudentIdBox.Text!="")
			{
				if(StudentIdEndBox.Text.Trim()=="")
					sql+=" and a.xh='" +SqlString(StudentIdBox.Text.Trim()) +"'";
				else
					sql+=" and a.xh >='" +SqlString(StudentIdBox.Text.Trim()) +"' and a.xh<='" +SqlString(StudentIdEndBox.Text.Trim()) +"'";
			}
			sql+=" order by a.xh";
			return sql;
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
			this.Linkbutton2.Click += new System.EventHandler(this.Linkbutton2_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion


		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have a negative ItemIndex, so only data rows get the
			// hover colour scripts.
			if(e.Item.ItemIndex<0)
				return;
			e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
			e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// At least one of yxValue, zyValue, njValue or the trimmed start ID must be non-empty;
			// otherwise an alert script is written and the grid is left as it was.
			if(this.SearchYxZy1.yxValue=="" && this.SearchYxZy1.zyValue=="" && SearchNj1.njValue=="" && StudentIdBox.Text.Trim()=="")
				Response.Write("<script>alert('请输入查询条件！');</script>");
			else
			{
				// A count of "0" in py_kc rejects the course code before anything is rebound.
				// Otherwise the course name is shown and BindData reloads the grid.
				string iszk=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text, "select count(*) from py_kc where kcbh='"+SqlString(CourseCodeBox.Text)+"' "),"").ToString();
				if(iszk=="0")
					Response.Write("<script>alert('课程编号输入不正确！');</script>");
				else
				{
					CourseNameLabel.Text=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, " select kcmc from py_kc where kcbh='"+SqlString(CourseCodeBox.Text)+"'"),"").ToString();
					BindData();
				}
			}



		}

		/// <summary>
		/// Saves every grid row in one transaction. For each row it deletes the student's py_cj
		/// record for this course and the row's drpxq value, then inserts a new one that takes its
		/// term and mode from the page-level drop-downs.
		/// </summary>
		private void Linkbutton2_Click(object sender, System.EventArgs e)
		{
			py_cjDetails mydetail=new py_cjDetails();
			Grade myobj=new Grade();
			
			int i=0;
			
			string droxqvalue=TermDropDown.SelectedValue;
			string drpxwkvalue=ModeDropDown.SelectedValue;
			// jd holds the course's kcxf, which is written only for passing grades. It and sj are
			// read through separate calls outside the transaction.
			string jd=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text, "select kcxf from py_kc where kcbh='"+SqlString(CourseCodeBox.Text)+"' "),"").ToString();


			SqlConnection conn = new SqlConnection(DbConfig.GetSetting());
			conn.Open();
			SqlTransaction myTrans = conn.BeginTransaction(); 

			string sj=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text, "select sj from py_kc where kcbh='"+SqlString(ts.IsNull(CourseCodeBox.Text.Trim(),"").ToString())+"'"),"").ToString();
			string wsobj="";
			try
			{
				for (i=0;i<dgData.Items.Count;i++)
				{
					TextBox txtsjcj=(TextBox)dgData.Items[i].FindControl("txtcj");
					DropDownList drpCJ=(DropDownList)dgData.Items[i].FindControl("drpCJ");
					DropDownList drpxq=(DropDownList)dgData.Items[i].FindControl("drpxq");
					DropDownList drokslx=(DropDownList)dgData.Items[i].FindControl("drokslx");

					// When sj is "1" the grade is the selected drpCJ value; otherwise it is the
					// trimmed txtcj text.
					if(sj.ToString()=="1")
						wsobj= drpCJ.SelectedValue;
					else
						wsobj= txtsjcj.Text.Trim() ;			
					
					//成绩来源要参照	select mc,lrcj from cjlrfs

					//更新成绩表
					SqlData.ExecuteNonQuery(myTrans, CommandType.Text,"delete py_cj where xh='"+SqlString(dgData.Items[i].Cells[2].Text)+"' and kcbh='"+SqlString(CourseCodeBox.Text)+"' and xxxq='"+SqlString(drpxq.SelectedValue)+"' ");					
					// The student ID comes from cell 2's text. The grade must parse as a decimal:
					// 75 stores jd as kcxf, while 59.5 stores "0". An empty or non-numeric grade
					// throws, which rolls back every row already written in this save.
					string sql="insert into py_cj(xh,termcode,xxxq,kcbh,bjid,cj,kcxf,cjsx,kslx,xwk) values('"+SqlString(dgData.Items[i].Cells[2].Text)+"','"+SqlString(droxqvalue)+"','"+SqlString(drpxq.SelectedValue)+"','"+SqlString(CourseCodeBox.Text)+"','0','"+SqlString(wsobj)+"','"+(decimal.Parse(wsobj)>=60? SqlString(jd):"0")+"','0','"+SqlString(drokslx.SelectedValue)+"','"+SqlString(drpxwkvalue)+"')";
					SqlData.ExecuteNonQuery(myTrans, CommandType.Text,sql);
				}
				// Rebinding after the commit reloads the saved values into the grid.
				myTrans.Commit();
				PageCtrl.ShowMessage(this,"保存成功");
				BindData();
			}
			catch(Exception err)
			{
				myTrans.Rollback();
				PageCtrl.ShowMessage(this,"保存出错!错误信息:"+err.Message);
			}
			finally
			{	
				conn.Close();
			}
			
		}

		/// <summary>
		/// Runs for every item as DataBind creates it, filling drokslx from dm_cjsx and drpCJ from
		/// cjlrfs with one query each per data row. It then selects the drpCJ option that matches
		/// cell 10's text.
		/// </summary>
		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			//考试类型
			DropDownList drokslx=(DropDownList)e.Item.FindControl("drokslx");
			DropDownList drpCJ=(DropDownList)e.Item.FindControl("drpCJ");
			if(drokslx != null)
			{
				//成绩类型
				drokslx.DataSource=SqlData.ExecuteDataset( DbConfig.GetSetting() ,CommandType.Text, "select cjsxm,cjsx from dm_cjsx").Tables[0].DefaultView;
				drokslx.DataTextField="cjsx";
				drokslx.DataValueField="cjsxm";
				drokslx.DataBind();
			}

			if(drpCJ != null)
			{
				string sql="select mc,lrcj from cjlrfs";
				drpCJ.DataSource=SqlData.ExecuteDataset( DbConfig.GetSetting() ,CommandType.Text, sql);
				drpCJ.DataTextField="mc";
				drpCJ.DataValueField="lrcj";
				drpCJ.DataBind();
			}
			// On items without drpCJ, such as the header, drpCJ is null and the loop throws; the
			// empty catch lets binding continue for those items.
			try
			{	
				for(int i=0;i<drpCJ.Items.Count;i++ )
					if(drpCJ.Items[i].Value == e.Item.Cells[10].Text  ) drpCJ.Items[i].Selected=true;
			}
			catch
			{}
		}
		
	}
}
