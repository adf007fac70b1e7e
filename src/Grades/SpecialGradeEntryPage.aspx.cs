/*
 * Lets a user view and save a grade under the fixed course code 1000 for students selected through
 * the SearchYxZy1 and SearchNj1 filters or a single student ID. BindData runs BuildSQL, applies
 * paging and sorting from session values, and marks each row's drosjhj drop-down with the row's
 * stored value. The save button rewrites each listed student's record for that course inside one
 * transaction, then rebinds.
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
	/// SpecialGradeEntryPage 的摘要说明。
	/// </summary>
	public class SpecialGradeEntryPage : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton Linkbutton2;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.TextBox StudentIdBox;
		protected System.Web.UI.WebControls.Label GradeLabel;
		#region "服务器控件"
		protected System.Web.UI.WebControls.Label ScoreLabel;
		#endregion

		#region "自定控件"
		#endregion
		protected Gmis.SearchNj SearchNj1;
		protected Gmis.SearchYxZy1 SearchYxZy1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(! this.Page.IsPostBack)
			{
				BindDrop();
				string sql;
				// A condition that never holds returns the grid's columns with no rows, so the
				// empty grid renders on first load.
				sql="select '' xh,'' xm,'' dqxq,'' xsmc,'' zymc, '' bz,'' cj";
				sql+=" from dm_xslb where 1=2";
				dgData.DataSource =SqlData.ExecuteDataset( DbConfig.GetSetting() ,CommandType.Text, sql);
				dgData.DataBind();
			}
		}
		private void BindDrop()
		{
			SearchYxZy1.BindDrop(true);
			SearchNj1.BindDrop(true);

		}
		private static string SqlString(string value)
		{
			// Doubles single quotes so the value fits inside a quoted SQL literal, e.g. ab'c
			// becomes ab''c; null becomes an empty string.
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
			
			// A session page index past the end of a smaller result makes DataBind throw; the
			// retry binds again on the last page.
			try
			{	  
				dgData.DataBind(); 
			}
			catch 
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();	
			}

			//循环绑定成绩来源
			foreach (DataGridItem Item in dgData.Items )
			{	
				try
				{
					// Marks as selected the drosjhj option whose value equals the row's lblcjv
					// text, so the drop-down shows the stored grade.
					DropDownList drosjhj=(DropDownList)Item.FindControl("drosjhj");
					Label lblcjv=(Label)Item.FindControl("lblcjv");
                   	if(drosjhj != null && lblcjv!=null)
					{
						for(int i=0;i<drosjhj.Items.Count;i++ )
							if(drosjhj.Items[i].Value == lblcjv.Text) drosjhj.Items[i].Selected=true;
					}
					
				}
				catch(Exception err)
				{
					PageCtrl.ShowMessage(this, "分配出错，请与管理员联系"+err.Message);
				}
			}
		}
		public string BuildSQL()
		{
			// The CASE expression reports a null cj, or a cj of 1, as '50'; any other stored value
			// is shown unchanged.
			string sql="select a.xh,a.xm,a.dqxq,b.xsmc,c.zymc zymc,d.bz,case when isnull(d.cj,1)=1 then '50' else d.cj end cj ";
			sql+="from xj a ,py_xs b ,v_zy c,py_cj d where a.yxsh=b.xsbh and left(a.xsfl,1) +a.zydm=c.id and a.xh*=d.xh and d.kcbh='1000'";
			sql+=" and 1=1 and left(xsfl,1)='2'";
			if(this.SearchYxZy1.yxValue!="")
				sql+=" and a.yxsh='"+SqlString(this.SearchYxZy1.yxValue)+"'";
			if(this.SearchYxZy1.zyValue!="")
				sql+=" and a.zydm='"+SqlString(this.SearchYxZy1.zyValue)+"'";
			if(SearchNj1.njValue!="")
				sql+=" and a.nj='"+SqlString(SearchNj1.njValue)+"'";
			// Only an exact student ID match is built here; this page has no ID range.
			if(StudentIdBox.Text.Trim() !="")
				sql+=" and a.xh='"+SqlString(StudentIdBox.Text) +"'";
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
			if(e.Item.ItemIndex<0)
				return;
			e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
			e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Without any filter, an alert script is written and nothing is queried. The course
			// needs no check because its code is fixed in the SQL.
			if(this.SearchYxZy1.yxValue=="" && this.SearchYxZy1.zyValue=="" && SearchNj1.njValue=="" && StudentIdBox.Text.Trim()=="")
				Response.Write("<script>alert('请输入查询条件！');</script>");
			else
				BindData();

		}

		/// <summary>
		/// Saves every grid row in one transaction. For each row it deletes all the student's
		/// course 1000 rows, whatever their term, then inserts one with termcode from xq, xxxq from
		/// Label2 and cj from drosjhj.
		/// </summary>
		private void Linkbutton2_Click(object sender, System.EventArgs e)
		{
			py_cjDetails mydetail=new py_cjDetails();
			Grade myobj=new Grade();
			
			int i=0;

			// xq becomes the termcode written into every inserted row; it is read before the
			// transaction starts.
			string xq=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select termcode,termName from py_tabterm where currentxq=1"),"").ToString();

			SqlConnection conn = new SqlConnection(DbConfig.GetSetting());
			conn.Open();
			SqlTransaction myTrans = conn.BeginTransaction(); 


			try
			{
				for (i=0;i<dgData.Items.Count;i++)
				{
					SqlData.ExecuteNonQuery(myTrans, CommandType.Text,"delete py_cj where xh='"+SqlString(dgData.Items[i].Cells[2].Text)+"' and kcbh='1000'");
					//成绩来源要参照	select mc,lrcj from cjlrfs
					
					DropDownList drosjhj=(DropDownList)dgData.Items[i].FindControl("drosjhj");
					TextBox txtBZ=(TextBox)dgData.Items[i].FindControl("txtBZ");
		    		Label Label2=(Label)dgData.Items[i].FindControl("Label2");
		    		
		    		//更新成绩表
					string sql;
					sql="insert into py_cj(xh,termcode,xxxq,kcbh,bjid,cj,kcxf,cjsx,kslx,xklx,gghcj,xwbj,bz,xwk) values('"+SqlString(dgData.Items[i].Cells[2].Text)+"','"+SqlString(xq)+"','"+SqlString(Label2.Text) +"','1000','','"+SqlString(drosjhj.SelectedValue)+"',";
					// A grade below 60 stores kcxf '0' and any other grade stores '2', so 55 gives
					// '0' and 60 gives '2'; the other literal values are the same either way. A
					// selection that does not parse as a decimal throws and rolls back the whole
					// save.
					if(decimal.Parse(drosjhj.SelectedValue)<60)
						sql+="'0','1','1','','0','1','"+SqlString(txtBZ.Text)+"','1')";
					else
						sql+="'2','1','1','','0','1','"+SqlString(txtBZ.Text)+"','1')";
					SqlData.ExecuteNonQuery(myTrans, CommandType.Text,sql);
				}	
				myTrans.Commit();
				PageCtrl.ShowMessage(this,"保存成功");
				BindData();
			}
			catch(Exception err)
			{
				// Rollback undoes every delete and insert made in this save, so py_cj is left as
				// it was before the click.
				myTrans.Rollback();
				PageCtrl.ShowMessage(this,"保存出错!错误信息:"+err.Message);
			}
			finally
			{	
				conn.Close();
			}
			
		}
		
	}
}
