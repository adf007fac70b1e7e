/*
 * Lets staff set the course 1000 grade of each student with xsfl 10 or 11 from a drop-down and
 * save it. Filters are a college picker, a grade year picker, and either one student number or a
 * range of them. BindData runs BuildSQL, applies a sort kept in session and preselects each row's
 * stored grade. Saving deletes and reinserts the course 1000 row of each student on the current
 * grid page in one transaction. Unlike the xsfl 10/12 page, the query runs with no filter and the
 * first load leaves the grid unbound.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using LogicLayer;
using System.Data.SqlClient;
namespace Gmis.Grades
{
	/// <summary>
	/// web:输入成绩
	/// </summary>
	public class xls_cjlrsjk_yx : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton Linkbutton2;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected Gmis.SearchYx SearchYx1;
		protected System.Web.UI.WebControls.TextBox txtxh;
		protected System.Web.UI.WebControls.Label lblcjv;
		protected System.Web.UI.WebControls.Label lblcj;
		protected System.Web.UI.WebControls.TextBox txtxh1;
		protected Gmis.SearchNj SearchNj1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// The first load only fills the pickers; the grid stays empty until a query is run.
			if (this.Page.IsPostBack==false)
				BindDrop();
		}

		private void BindDrop()
		{
			this.SearchYx1.BindDrop(true);
			SearchNj1.BindDrop(true);
		}

		private static string EscapeSql(string s)
		{
			return s==null ? "" : s.Replace("'","''");
		}
		
		private void BindData()
		{
			DataView dv=SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0].DefaultView;
			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"人)";
			// An index past the last page makes DataBind throw; the catch retries on the last
			// page.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["page"],"0").ToString());
			// The sort expression comes from Session["cjlrbjsort"]; an empty value leaves the
			// query's order by a.xh.
			dv.Sort=ts.IsNull(this.Session["cjlrbjsort"],"").ToString();
			dgData.PageSize=int.Parse(sPageSize);
			dgData.DataSource=dv;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
			
			// Selects the drop-down item whose value equals the stored grade in lblcjv, so the
			// saved value reappears; rows lacking either control are skipped.
			foreach (System.Web.UI.WebControls.DataGridItem dgr in dgData.Items)
			{
				try
				{
					DropDownList drosjhj=(DropDownList)dgr.FindControl("drosjhj");
					Label lblcjv=(Label)dgr.FindControl("lblcjv");
					if (drosjhj!=null && lblcjv!=null)
					{
						for(int i=0;i<drosjhj.Items.Count;i++)
						{
							if (drosjhj.Items[i].Value==lblcjv.Text)
								drosjhj.Items[i].Selected=true;
						}
					}
				}
				catch (System.Exception err)
				{
					PageCtrl.ShowMessage(this,"分配出错，请与管理员联系"+err.Message);
				}
			}
		}

		public string BuildSQL()
		{
			// zymc is looked up in v_zy under a key made of xsfl's first character followed by
			// zydm, e.g. xsfl '11' and zydm '0801' give '10801'.
			string sql="select a.xh,a.xm,a.dqxq,b.xsmc,zymc=(select zymc from v_zy where id=left(a.xsfl,1)+a.zydm ),c.bz,";
			// A null grade, or a grade of 1, shows as '50', which becomes the default selection.
			sql=sql+"case when isnull(c.cj,1)=1 then '50' else c.cj end cj";
			// *= keeps students in xj that have no matching py_cj row.
			sql=sql+" from xj a,py_xs b, py_cj c where a.yxsh=b.xsbh and a.xh*=c.xh and kcbh='1000'";
			sql=sql+" and a.xsfl in ('10','11')";
			if (SearchYx1.yxValue!="")
				sql=sql+" and a.yxsh='"+SearchYx1.yxValue+"'";
			if (SearchNj1.njValue!="")
				sql=sql+" and a.nj='"+SearchNj1.njValue+"'";
			if (txtxh.Text.Trim()!="")
			{
				// With the second box filled, both bounds are inclusive and compared as strings,
				// so '2020001' to '2020050' takes every number sorting between them.
				if  (txtxh1.Text.Trim()=="")
					sql=sql +" and a.xh ='"+EscapeSql(txtxh.Text.Trim())+"'";
				else
					sql=sql +" and a.xh >='"+EscapeSql(txtxh.Text.Trim())+"' and a.xh<= '"+EscapeSql(txtxh1.Text)+"'";
			}
					
			sql += " order by a.xh";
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
private void dgData_ItemCreated(object sender,System.Web.UI.WebControls.DataGridItemEventArgs e)
{
	if (e.Item.ItemIndex >=0)
	{
		e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
		e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
	}
}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
				// No filter is required here; empty filters list every student matching the fixed
				// conditions.
				BindData();
		}

		private void Linkbutton2_Click(object sender, System.EventArgs e)
		{
			py_cjDetails d=new py_cjDetails();
			Grade cj=new Grade();
			int i=0;
			// The first column of the first current-term row is the termcode; "" is the fallback.
			string term=ts.IsNull(SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),CommandType.Text,"select termcode,termName from py_tabterm where currentxq=1"),"").ToString();
			SqlConnection conn=new SqlConnection(GmisData.DbConfig.GetSetting());
			conn.Open();
			// One transaction covers every row, so any failure undoes all rows written in this
			// click.
			SqlTransaction trans=conn.BeginTransaction();
			try
			{
				// Only the current grid page is saved, with the student number read from Cells[2].
				for (;i<dgData.Items.Count;i++)
				{
					SqlData.ExecuteNonQuery(trans,CommandType.Text,
						"delete py_cj where xh='"+dgData.Items[i].Cells[2].Text+"' and kcbh='1000'");
					DropDownList drocj=(DropDownList)dgData.Items[i].FindControl("drosjhj");
					TextBox bz=(TextBox)dgData.Items[i].FindControl("txtBZ");
					Label lblxn=(Label)dgData.Items[i].FindControl("Label2");
					string sql="insert into py_cj(xh,termcode,xxxq,kcbh,bjid,cj,kcxf,cjsx,kslx,xklx,gghcj,xwbj,bz,xwk) values('"+dgData.Items[i].Cells[2].Text+"','"+term+"','"+lblxn.Text+"'";
					sql=sql+",'1000','','"+drocj.SelectedValue+"',";
					// Below 60 stores kcxf '0' and otherwise '2', e.g. "59" gives '0' and "60"
					// gives '2'; a non-numeric selection throws and rolls back.
					if (Decimal.Parse(drocj.SelectedValue)<60)
						sql=sql+"'0','1','1','','0','1','"+EscapeSql(bz.Text)+"','1')";
					else
						sql=sql+"'2','1','1','','0','1','"+EscapeSql(bz.Text)+"','1')";
					SqlData.ExecuteNonQuery(trans,CommandType.Text,sql);
				}
				trans.Commit();
				PageCtrl.ShowMessage(this,"保存成功");
				BindData();
			}
			catch(Exception er)
			{
				trans.Rollback();
				PageCtrl.ShowMessage(this,"保存出错!错误信息:"+er.Message);
			}
			finally
			{
				// Runs after commit or rollback, so the connection is closed on both paths.
				conn.Close();
			}
		}


	}
}
