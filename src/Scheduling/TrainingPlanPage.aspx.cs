/*
 * A Web Forms page that shows and edits one student's course plan, chosen by the "id" query value.
 * Page_Load reads that student's record on every request and derives xsfl, zydm and nd, which the
 * add-course handler needs later. On first load it fills the plan grid and the department dropdown
 * and hides the course picker. The picker lists courses not yet in the plan. Adding or deleting a
 * course writes to the database and then rebinds the grids, while Session keeps each grid's page
 * index and sort across postbacks. Saving writes every shown plan row's edited type, term and note
 * in one transaction.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Nsoft.Common;

namespace Gmis.Scheduling
{
	public class TrainingPlanPage : PageBase
	{

		#region 声明
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.ImageButton Imagebutton2;
		protected System.Web.UI.WebControls.TextBox txtSeachkc;
		protected System.Web.UI.WebControls.LinkButton cmdSeachEmp;
		protected System.Web.UI.WebControls.DataGrid dgDatakc;
		protected System.Web.UI.WebControls.ValidationSummary valSum;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.LinkButton choosekc;
		protected System.Web.UI.WebControls.DropDownList txtYXSH;
		protected System.Web.UI.HtmlControls.HtmlTable CourseTable;
		/// <summary>
		/// These fields are filled afresh in each Page_Load, so every event handler depends on
		/// Page_Load having run first in the same request.
		/// </summary>
		string xh,xsfl,zydm,nd;
		#endregion

		#region 页面加载事件
		private void Page_Load(object sender, System.EventArgs e)
		{
			// If "id" is absent, xh becomes an empty string and GetDetails is called with it.
			xh=(ts.IsNull(Request.QueryString["id"],"")).ToString();
			detail=new LogicLayer.Student2().GetDetails(xh);
			xsfl=detail.xsfl;
			zydm=detail.zydm;
			// nd is the year part of rxrq when rxrq is non-empty, otherwise nj as stored; a
			// non-empty rxrq that DateTime.Parse cannot read throws here.
			nd=detail.rxrq==""?detail.nj:DateTime.Parse(detail.rxrq).Year.ToString();

			if(!this.Page.IsPostBack)
			{
				// LocalUrl turns any absolute or protocol-relative return address into an empty
				// string before it is used as the exit link.
				linkExit.NavigateUrl=LocalUrl((ts.IsNull(Request.QueryString["returnUrl"],"")).ToString());
				BindData();
				BindDrop();
				CourseTable.Visible=false;
				lblxh.Text="学号:<font color=red>"+detail.xh+"</font>";
				lblxm.Text="姓名:<font color=red>"+detail.xm+"</font>";
			}
		}

		private void BindData()
		{
			string strSql="select a.id,a.xh,a.kcbh,b.kcmc,a.xklx,isnull(b.kcxf,'0') kcxf,a.xxxq,a.bz,b.kczxs kcxs";
			strSql+=" from py_pyjh a left join py_kc b on a.kcbh=b.kcbh where xh='" + SqlEncode(xh) + "' order by xklx desc";

			DataView MyDataView=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql).Tables[0].DefaultView;
			// The page index and the sort come from Session, so rebinding after a postback keeps
			// the grid where the user left it.
			dgData.CurrentPageIndex=int.Parse((ts.IsNull(Session["page"],"0")).ToString());
			MyDataView.Sort=(ts.IsNull(Session["pyfa_jhzdsort"],"")).ToString();
			dgData.PageSize=int.Parse(sPageSize);
			dgData.DataSource=MyDataView;
			// A stored page index beyond the last page makes DataBind throw, and the catch rebinds
			// at the last page; e.g. 21 rows at page size 10 give 3 pages, and after one deletion
			// only 2 remain, so index 2 falls back to 1.
			try{dgData.DataBind();}
			catch{dgData.CurrentPageIndex=dgData.PageCount-1;dgData.DataBind();}
			// Each bound row preselects its dropdowns from hidden labels that hold the stored xklx
			// and xxxq; if no item matches, the dropdown keeps its default selection.
			foreach(DataGridItem td in dgData.Items)
			{
				//修课类型（必选课or选课）
				try
				{
					DropDownList droxklx=(DropDownList)td.FindControl("droxklx");
					Label xkxl=(Label)td.FindControl("xkxl");
					if(droxklx!=null && xkxl!=null)
					{
						for(int k=0;k<droxklx.Items.Count;k++)
							if(droxklx.Items[k].Value==xkxl.Text)
								droxklx.Items[k].Selected=true;
					}

					//开设学期处理
					DropDownList drpxq=(DropDownList)td.FindControl("drpxq");
					Label lblxxxq=(Label)td.FindControl("lblxxxq");
					if(drpxq!=null && lblxxxq!=null)
					{
						for(int k=0;k<drpxq.Items.Count;k++)
							if(drpxq.Items[k].Value==lblxxxq.Text)
								drpxq.Items[k].Selected=true;
					}

					//特定学校的院系用户不可修改学位课（程序控制）
					if(PageBase.xxdm()=="10488" && Session["Gmis_LoginUserYx"].ToString()!="")
					{
						droxklx.Enabled=false;
					}
				}
				catch(Exception msg)
				{
					// An error in one row shows a message, and the loop goes on with the next row.
					PageCtrl.ShowMessage(this,"请与管理员联系"+msg.Message);
				}
			}

			//学分统计
			decimal msgsxkc=0;
			decimal msgfsxkc=0;
			decimal msgsxxf=0;
			decimal msgfsxxf=0;

			int i=0;
			//修课类型（必选课or选课）
			if(ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xsfl from xj where xh='"+SqlEncode(xh)+"'"),"").ToString().Substring(1,1)=="1")
			{
				for(i=0;i<MyDataView.Table.Rows.Count;i++)
					if(MyDataView.Table.Rows[i]["xklx"].ToString()=="1" && SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select count(*) from py_bsyyxk where sbhkcbh='"+SqlEncode(MyDataView.Table.Rows[i]["kcbh"].ToString()) + "'").ToString()=="0")
					{
						msgsxkc++;
						msgsxxf+=decimal.Parse(MyDataView.Table.Rows[i]["kcxf"].ToString());
					}
					else if(MyDataView.Table.Rows[i]["xklx"].ToString()=="0" && MyDataView.Table.Rows[i]["kcbh"].ToString().Substring(0,1).ToUpper()!="T")
					{
						msgfsxkc++;
						msgfsxxf+=decimal.Parse(MyDataView.Table.Rows[i]["kcxf"].ToString());
					}
			}
			else
			{
				// Otherwise every row is counted: xklx "1" as a degree course and any other value
				// as non-degree.
				for(i=0;i<MyDataView.Table.Rows.Count;i++)
					if(MyDataView.Table.Rows[i]["xklx"].ToString()=="1")
					{
						msgsxkc++;
						msgsxxf+=decimal.Parse(MyDataView.Table.Rows[i]["kcxf"].ToString());
					}
					else
					{
						msgfsxkc++;
						msgfsxxf+=decimal.Parse(MyDataView.Table.Rows[i]["kcxf"].ToString());
					}
			}
			// The course total is the raw row count, while the credit total is the sum of the two
			// counted groups; under rule "1" a row like "T101" with xklx "0" adds to the course
			// total but to no credit.
			lblNum.Text="(共:"+MyDataView.Table.Rows.Count.ToString()+"门,"+(msgsxxf+msgfsxxf).ToString()+"分; 学位课:"+msgsxkc.ToString()+"门,"+msgsxxf+"分)";
			lbltitle.Text=" 非学位课:"+msgfsxkc.ToString()+"门,"+msgfsxxf+"学分";
			// The requirement lookup keys on nj, not the derived nd, and reads only the first
			// matching row; null fields display as 0 or as the no-limit text.
			string strCon="select * from py_pyfa_m where zydm='"+SqlEncode(detail.zydm)+"' and xsfl='"+SqlEncode(detail.xsfl)+"' and nd='"+SqlEncode(detail.nj)+"' and yxsh='"+SqlEncode(detail.yxsh)+"'";
			DataTable de=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strCon).Tables[0];
			if(de.Rows.Count>0)
				Label1.Text="本专业最低要求(学位分:"+(ts.IsNull(de.Rows[0]["xwxf"],"0")).ToString()+" 总学分:"+(ts.IsNull(de.Rows[0]["zxf"],"0")).ToString()+" 最高学分:"+(ts.IsNull(de.Rows[0]["zgxf"],"无限制")).ToString()+")";
			else
				Label1.Text="本专业最低要求(学位分:0 总学分:0)";
		}
		#endregion

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent must run before base.OnInit so that the Load event reaches
		/// Page_Load.
		/// </summary>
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
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.choosekc.Click += new System.EventHandler(this.choosekc_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.Imagebutton2.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton2_Click);
			this.txtYXSH.SelectedIndexChanged += new System.EventHandler(this.txtYXSH_SelectedIndexChanged);
			this.cmdSeachEmp.Click += new System.EventHandler(this.cmdSeachEmp_Click);
			this.dgDatakc.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgDatakc_PageIndexChanged);
			this.dgDatakc.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgDatakc_UpdateCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label lbltitle;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.Label lblxh;
		protected System.Web.UI.WebControls.Label lblxm;
		protected System.Web.UI.WebControls.HyperLink linkExit;
		private LogicLayer.xjDetails detail;

        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            // ItemIndex is -1 for header, footer and pager rows, so only data rows get the hover
            // colour.
            if (e.Item.ItemIndex >= 0)
            {
                //给每一行添加鼠标滑过事件
                e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
            }

            //为混合列(datagrid中可以写逻辑的列)写删除事件的提示语句
            LinkButton btn=(LinkButton)e.Item.FindControl("LinkButton1");
            // When confirm returns false, the onclick handler returns false and the delete
            // postback is cancelled.
            if(btn!=null)
                btn.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
        }

        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)  //排序事件
        {
            // Clicking the same column twice switches to descending order, and a third click
            // compares "x desc" with "x", finds no match and goes back to ascending.
            if((ts.IsNull(Session["pyfa_jhzdsort"],"")).ToString()==e.SortExpression)
                Session["pyfa_jhzdsort"]=e.SortExpression + " desc";
            else
                Session["pyfa_jhzdsort"]=e.SortExpression;
            BindData();
        }

		#region 选课数据处理
		/// <summary>
		/// The picker lists courses whose pybj is not '2', that are not already in this student's
		/// plan and that are allowed for the student's xslb. It can also filter by department and
		/// by a search text found in the code or the name. Because the plan is excluded in the
		/// query, a newly added course drops out of the list on the next rebind.
		/// </summary>
		private void BindDataKc()
		{
			string strSql="";

			strSql="select kcbh,kcmc,pybj, sj,kcxf,kczxs,kkjj,kkfs,jsbh,jsml,jsxm=(select jsxm from py_rkjs where jsbh=py_kc.jsbh)";
			strSql+=" from py_kc where pybj<>'2' ";
			strSql+=" and kcbh not in (select kcbh from py_pyjh where xh='"+SqlEncode(xh)+"')";
			strSql+=" and kcbh in(select kcbh from py_kc_xslb where xslb='"+SqlEncode(detail.xslb)+"')";
			if(txtYXSH.SelectedValue!="")
				strSql+=" and yxsh='"+SqlEncode(txtYXSH.SelectedValue)+"'";
			if(txtSeachkc.Text!="")
				strSql+=" and (kcbh like '%"+SqlEncode(txtSeachkc.Text) + "%' or kcmc like '%"+SqlEncode(txtSeachkc.Text)+"%') ";
			strSql+=" order by kcbh ";
			DataView MyDataView=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql).Tables[0].DefaultView;
			dgDatakc.CurrentPageIndex=int.Parse((ts.IsNull(Session["kcpage"],"0")).ToString());
			MyDataView.Sort=(ts.IsNull(Session["choosekcsort"],"")).ToString();
			dgDatakc.PageSize=int.Parse(sPageSize);
			dgDatakc.DataSource=MyDataView;
			try{dgDatakc.DataBind();}
			catch{dgDatakc.CurrentPageIndex=dgDatakc.PageCount-1;dgDatakc.DataBind();}
		}

		private void dgDatakc_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)  //页定位
		{
			CourseTable.Visible=true;
			// The new page index goes into Session so that later rebinds after search or insert
			// stay on this page.
			Session["kcpage"]=e.NewPageIndex;
			BindDataKc();
		}
		
		private void dgDatakc_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			CourseTable.Visible=true;
			if((ts.IsNull(Session["choosekcsort"],"")).ToString()==e.SortExpression)
				Session["choosekcsort"]=e.SortExpression + " desc";
			else
				Session["choosekcsort"]=e.SortExpression;
			BindDataKc();
		}

		private void cmdSeachEmp_Click(object sender, System.EventArgs e)
		{
			CourseTable.Visible=true;
			BindDataKc();
		}

		private void Imagebutton2_Click(object sender, System.Web.UI.ImageClickEventArgs e)  //关闭按钮
		{
			// This only hides the picker and does no rebind.
			CourseTable.Visible=false;
		}

		private void choosekc_Click(object sender, System.EventArgs e)  //选课按钮
		{
			CourseTable.Visible=true;
			// The picker opens filtered to the student's own department.
			PageCtrl.SetDrpValue(txtYXSH,detail.yxsh);
			BindDataKc();

		}
		#endregion
		
		#region 选课事件
		private void dgDatakc_UpdateCommand(object source, DataGridCommandEventArgs e)
		{
			// Cells[0] is taken as the course code of the clicked picker row.
			string ezydm=SqlEncode(zydm),exsfl=SqlEncode(xsfl),end=SqlEncode(nd),eyxsh=SqlEncode(detail.yxsh),ekcbh=SqlEncode(e.Item.Cells[0].Text);
			string strSql="insert into py_pyjh (xh,kcbh,xklx,kcxf,xxxq,bz,kclx)";
			// Copies one py_kc row into the plan, with xklx taken from py_pyfa.xwk and xxxq from
			// py_pyfa.kksj for the matching zydm, xsfl, nd, yxsh and course. If no py_pyfa row
			// matches, xklx becomes 0 and xxxq becomes 1. If the code is not in py_kc, nothing is
			// inserted.
			strSql+="select '" + SqlEncode(xh) + "' xh,kcbh, case when (select count(*) from py_pyfa where zydm='"+ezydm+"' and xsfl='"+exsfl+"' and nd='"+end+"' and yxsh='"+eyxsh+"' and kcbh='"+ekcbh+"')>0 then (select xwk from py_pyfa where zydm='"+ezydm+"' and xsfl='"+exsfl+"' and nd='"+end+"' and yxsh='"+eyxsh+"' and kcbh='"+ekcbh+"') else 0 end  xklx,kcxf,case when (select count(*) from py_pyfa where zydm='"+ezydm+"' and xsfl='"+exsfl+"' and nd='"+end+"' and yxsh='"+eyxsh+"' and kcbh='"+ekcbh+"')>0 then (select kksj from py_pyfa where zydm='"+ezydm+"' and xsfl='"+exsfl+"' and nd='"+end+"' and yxsh='"+eyxsh+"' and kcbh='"+ekcbh+"') else 1 end  xxxq,'' bz,kclbm kclx from py_kc where kcbh='"+ekcbh+"'";

			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strSql);

			// Both grids are rebound so that the plan shows the new course and the picker drops
			// it.
			BindData();
			BindDataKc();
		}

		private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)  //删除课程
		{
			// The course code comes from DataKeys, and every row with that code for this student
			// is removed from both py_pyjh and py_pyjh_tmp.
			string kcbh=dgData.DataKeys[e.Item.ItemIndex].ToString();
			string strSql="delete from py_pyjh where kcbh='" + SqlEncode(kcbh) + "' and xh='" + SqlEncode((ts.IsNull(Request.QueryString["id"],"")).ToString()) + "'";
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strSql);
			strSql="delete from py_pyjh_tmp where kcbh='" + SqlEncode(kcbh) + "' and xh='" + SqlEncode((ts.IsNull(Request.QueryString["id"],"")).ToString()) + "'";
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strSql);
			BindData();
		}
		#endregion

		#region 学生学院
		private void BindDrop()
		{
			DataView MyDataView=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs  order by xsbh ").Tables[0].DefaultView;
			txtYXSH.DataSource=MyDataView;
			txtYXSH.DataTextField="xsmc";
			txtYXSH.DataValueField="xsbh";
			txtYXSH.DataBind();
			// The blank first item has the value "", which BindDataKc treats as no department
			// filter.
			txtYXSH.Items.Insert(0,new ListItem("--请选择--",""));				
		}
		#endregion

		#region 保存
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			int i;
			SqlConnection conn=new SqlConnection(DbConfig.GetSetting());
			conn.Open();
			SqlTransaction trans=conn.BeginTransaction();
			try
			{
				// Only the rows on the current grid page are saved, each matched by course code
				// and student.
				for(i=0;i<dgData.Items.Count;i++)
				{
					DropDownList droxklx=(DropDownList)dgData.Items[i].FindControl("droxklx");					
					DropDownList drpxq=(DropDownList)dgData.Items[i].FindControl("drpxq");					
					TextBox txtbz=(TextBox)dgData.Items[i].FindControl("txtbz");					
					string strSql="update py_pyjh set xklx='"+SqlEncode(droxklx.SelectedValue)+"',xxxq='"+SqlEncode(drpxq.SelectedValue)+"',bz='"+SqlEncode(txtbz.Text)+"' where kcbh='"+SqlEncode(dgData.Items[i].Cells[0].Text)+"' and xh='"+SqlEncode((ts.IsNull(Request.QueryString["id"],"")).ToString())+"'";
					SqlData.ExecuteNonQuery(trans,CommandType.Text,strSql);
				}
				// All updates share one transaction, so a failure on any row rolls all of them
				// back; the grid is rebound only on success, and the connection is closed in every
				// case.
				trans.Commit();
				PageCtrl.ShowMessage(this,"保存成功");
				BindData();
			}
			catch(Exception Msg)
			{
				trans.Rollback();
				PageCtrl.ShowMessage(this,"保存出错!错误信息:"+ Msg.Message);
			}
			finally
			{
				conn.Close();
			}
		}
		#endregion

		private static string LocalUrl(string url)
		{
			// Returns "" for values that start with "//", "\" or "/\".
			if(url.StartsWith("//")||url.StartsWith("\\")||url.StartsWith("/\\"))
				return "";
			int q=url.IndexOfAny(new char[]{'?','#','/'});
			string head=q<0?url:url.Substring(0,q);
			return head.IndexOf(':')>=0?"":url;
		}

		private static string SqlEncode(string value)
		{
			// Doubles single quotes so the value can sit inside a quoted SQL literal; null gives
			// "".
			return value==null?"":value.Replace("'","''");
		}

		private void chkSel_CheckedChanged(object sender, System.EventArgs e)
		{

		}

		private void txtYXSH_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Changing the department shows the picker and refilters it at once.
			CourseTable.Visible=true;
			BindDataKc();
		}

		private void linkExit_Click(object sender, System.EventArgs e)
		{

		}

	}
}
