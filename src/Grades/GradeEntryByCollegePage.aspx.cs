/*
 * Lets a college edit the score of one fixed course, '1000', for students of xsfl '20', filtered
 * by college, grade and a student number or range of numbers. BindData runs the query built by
 * BuildSQL, pages the grid from session, and selects the stored score in each row's dropdown.
 * Saving walks the grid rows currently shown, deleting and reinserting each student's py_cj row
 * for course '1000' in one transaction, then rebinds.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace Gmis.Grades
{
	/// <summary>
	/// Summary description for GradeEntryByCollegePage.
	/// </summary>
	public class GradeEntryByCollegePage : Belbedor.Common.PageBase
	{
     protected System.Web.UI.WebControls.Label lblNum;
     protected System.Web.UI.WebControls.LinkButton Linkbutton2;
	   protected System.Web.UI.WebControls.HyperLink lnkExit;
			    

	   protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
     
	   protected System.Web.UI.WebControls.DataGrid dgData;
    
		
    
		
		
		
    
		protected SearchYx SearchYx1;
	
	
		
		protected System.Web.UI.WebControls.TextBox StudentIdFromTextBox;
		protected System.Web.UI.WebControls.Label ScoreValueLabel;
		protected System.Web.UI.WebControls.Label ScoreLabel;
		protected System.Web.UI.WebControls.TextBox StudentIdToTextBox;
		protected SearchNj SearchNj1;
    //加载
		private void Page_Load(object sender, System.EventArgs e)
		{

			
			if (!Page.IsPostBack)
			{
				
				BindDrop();


				
			}
		}
        //绑定下拉框
		private void BindDrop()
		{
			// Both selectors are filled on the first load only; no data is shown until a query or
			// save runs BindData.
			SearchYx1.BindDrop(true);
			SearchNj1.BindDrop(true);

		}
    //显示表中数据
		private void BindData()
		{		
			// Every parameter is supplied even when BuildSQL omits its clause, and null selector
			// values are sent as empty strings.
			DataView myDataView =GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),
				CommandType.Text,BuildSQL(),
				new SqlParameter("@yxsh",(object)SearchYx1.yxValue ?? ""),
				new SqlParameter("@nj",(object)SearchNj1.njValue ?? ""),
				new SqlParameter("@xh",StudentIdFromTextBox.Text.Trim()),
				new SqlParameter("@xh1",StudentIdToTextBox.Text)).Tables[0].DefaultView;

			lblNum.Text="(共:"+myDataView.Table.Rows.Count.ToString()+
				"人)";

			// The session key page holds a 0-based index and defaults to the first page.
			dgData.CurrentPageIndex = int.Parse(ts.IsNull(this.Session["page"],"0").ToString());
			myDataView.Sort=ts.IsNull(this.Session["cjlrbjsort"],"").ToString();
			dgData.PageSize = int.Parse(sPageSize);
		    dgData.DataSource=myDataView;
			// If the stored page lies beyond the data, for example after a narrower search,
			// DataBind throws and the grid falls back to its last page.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		
		    // Each row's score dropdown is set to the item whose value equals the score label's
		    // text; if none matches, the dropdown keeps its default selection.
		    foreach (DataGridItem myItem in dgData.Items )
			  {
				try
				{
					//给下拉框中的值赋值
					DropDownList myDrop1 =(DropDownList ) myItem.FindControl("drosjhj");
					Label mylblCjv=(Label) myItem.FindControl("lblcjv");
					if (myDrop1!=null&&mylblCjv!=null)
					{
						for (int j =0;j<myDrop1.Items.Count;j++)
							if (myDrop1.Items [j].Value ==mylblCjv.Text )
								myDrop1.Items [j].Selected =true;
					}
				}
				catch(Exception error)
				{
					PageCtrl.ShowMessage(this,"分配出错，请与管理员联系"+error.Message);
				}
			}
				
		}


		/// <summary>
		/// 构造查询语句
		/// </summary>
		/// <returns></returns>
		public string BuildSQL()
		{
			string strSQL="";
			// zymc is looked up in v_zy by the first character of xsfl joined to zydm, so xsfl
			// '20' and zydm '0501' give the id '20501'.
			strSQL =" select a.xh,a.xm ,a.dqxq,b.xsmc,zymc=(select zymc from v_zy where id=left(a.xsfl,1)+a.zydm ),c.bz,";
      // A missing score, or a stored value of 1, is shown as '50'.
      strSQL +=" case when isnull(c.cj,1)=1 then '50' else c.cj end cj";
			// *= is the T-SQL left outer join operator, which keeps students that have no py_cj
			// row.
			strSQL +=" from xj a,py_xs b, py_cj c where a.yxsh=b.xsbh and a.xh*=c.xh and kcbh='1000'";		
			strSQL +=" and a.xsfl='20'";

			if (SearchYx1.yxValue !="")
				strSQL +=" and a.yxsh=@yxsh" ;
			if (SearchNj1.njValue !="")
				strSQL +=" and a.nj=@nj" ;
			// The else pairs with the inner if: a start number alone matches exactly, a start and
			// an end give an inclusive range, and an end number alone adds no filter.
			if (StudentIdFromTextBox.Text.Trim() !="")
				if ( StudentIdToTextBox.Text.Trim()=="")
				strSQL +=" and a.xh =@xh" ;
			else
				strSQL +=" and a.xh >=@xh and a.xh<= @xh1" ;
			
			strSQL +=" order by a.xh";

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
			this.Linkbutton2.Click += new EventHandler(Linkbutton2_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		
		/// <summary>
		/// 数据绑定时，给每一行加上鼠标响应
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{

			if(e.Item.ItemIndex >= 0)
			{
				//鼠标移过得代码实现。
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
		}



		
    
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}


		//保存

		private void Linkbutton2_Click(object sender, EventArgs e)
		{
			LogicLayer.py_cjDetails  mydt=new LogicLayer.py_cjDetails ();
			LogicLayer.Grade mycj=new LogicLayer.Grade (); 
			int i=0;
			// ExecuteScalar returns the first column, termcode, of the term flagged as current;
			// when there is none, an empty string is saved.
			string termcode=ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text,"select termcode,termName from py_tabterm where currentxq=1"),"").ToString();
            
			SqlConnection myConn =new SqlConnection(GmisData.DbConfig.GetSetting());
			myConn.Open ();
			SqlTransaction myTran =myConn.BeginTransaction ();
			try
			{
				// All rows share one transaction, so one failing row, such as one with a
				// non-numeric score, rolls back every row saved in this click.
				for(;i<this.dgData.Items.Count;i++)
				{
					
					// Deleting before inserting keeps one row per student for course '1000'. The
					// student number is read from the third cell, so the grid's column order
					// matters.
					GmisData.SqlData.ExecuteNonQuery(myTran, CommandType.Text,"delete py_cj where xh=@xh and kcbh='1000'",new SqlParameter("@xh",this.dgData.Items[i].Cells[2].Text));

					DropDownList mydrop =(DropDownList )this.dgData.Items[i].FindControl("drosjhj");
					TextBox txtBZ=(TextBox ) this.dgData.Items[i].FindControl("txtBZ");
					Label lblBjid=(Label) this.dgData.Items[i].FindControl("Label2");
					
					string mysql;
					// @bjid carries Label2, the student's study term (dqxq): it goes to xxxq.
					mysql="insert into py_cj(xh,termcode,xxxq,kcbh,bjid,cj,kcxf,cjsx,kslx,xklx,gghcj,xwbj,bz,xwk) values(";
					// The fixed values are course '1000', an empty bjid, cjsx '1', kslx '1', an
					// empty xklx, gghcj '0', xwbj '1' and xwk '1'.
					mysql +="@xh,@termcode,@bjid,'1000','',@cj,";

					// A score below 60 writes credit (kcxf) '0' and a score of 60 or more writes
					// '2'; a non-numeric value throws and rolls back the save.
					if (decimal.Parse(mydrop.SelectedValue)<60)
						mysql +="'0','1','1','','0','1',@bz,'1')";
					else
						mysql +="'2','1','1','','0','1',@bz,'1')";
					

					
					GmisData.SqlData.ExecuteNonQuery(myTran,CommandType.Text,mysql,
						new SqlParameter("@xh",this.dgData.Items[i].Cells[2].Text),
						new SqlParameter("@termcode",termcode),
						new SqlParameter("@bjid",lblBjid.Text),
						new SqlParameter("@cj",mydrop.SelectedValue),
						new SqlParameter("@bz",txtBZ.Text));
				}
		
 
			
				myTran.Commit();
			
				PageCtrl.ShowMessage(this,"保存成功");
				// Rebinding after the commit reloads the saved scores into the dropdowns.
				BindData();
			}
			catch(Exception error)
			{
				myTran.Rollback();
				PageCtrl.ShowMessage(this,"保存出错!错误信息:"+error.Message);
			}
			finally
			{
				myConn.Close();
			}
		}

	}
}
