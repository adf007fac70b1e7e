/*
 * A page for entering three assessment choices for each student, filtered by two search controls
 * and a student-number box. The query button runs BindData, which calls the stored procedure
 * P_YXY_SDKHLR_PROC and binds its rows to the grid. It then preselects each row's dropdowns from
 * the value held in a companion label. The save link walks the grid rows and replaces each
 * student's record in xw_yxysdkhjlb with the current selections, then rebinds. The grid page index
 * is read from the shared session key "page".
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Nsoft.Common;
using GmisData;

namespace Gmis.Grades
{
	public class CollegeAssessmentEntry : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton Linkbutton2;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.Label ScoreValueLabel;
		protected System.Web.UI.WebControls.TextBox StudentIdFilterBox;
		/// <summary>
		/// The two search controls supply yxValue and njValue, and an empty string means that no
		/// value was chosen.
		/// </summary>
		protected SearchYx SearchYx1;
		protected SearchNj SearchNj1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!this.Page.IsPostBack)
			{
				// Runs only on the first request, so a postback does not rebuild the search lists.
				BindDrop();
			}
		}

		private void BindDrop()
		{
			this.SearchYx1.BindDrop(true);
			this.SearchNj1.BindDrop(true);
		}
        

		private void BindData()
		{
			SqlParameter[] prams=new SqlParameter[3];
			prams[0]=new SqlParameter("@yxsh",SqlDbType.VarChar);
			prams[1]=new SqlParameter("@nj",SqlDbType.VarChar);
			prams[2]=new SqlParameter("@qsxh",SqlDbType.VarChar);
			// An empty filter is sent as "%" rather than as an empty string. For example, with no
			// year chosen the procedure receives @nj = "%".
			if(this.SearchYx1.yxValue!="")
				prams[0].Value=this.SearchYx1.yxValue;
			else
				prams[0].Value="%";
			if(this.SearchNj1.njValue!="")
				prams[1].Value=this.SearchNj1.njValue;
			else
				prams[1].Value="%";
			// Blank or whitespace-only text counts as no filter.
			if(this.StudentIdFilterBox.Text.Trim()!="")
				prams[2].Value=this.StudentIdFilterBox.Text;
			else
				prams[2].Value="%";
			DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.StoredProcedure, "P_YXY_SDKHLR_PROC",prams).Tables[0].DefaultView;
			
			// The count is taken from the whole result table, not from the current grid page.
			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"人)";
						
			// The session key "page" is also written by other pages' paging handlers, so the
			// stored index may exceed this grid's page count.
			dgData.CurrentPageIndex = int.Parse(ts.IsNull(this.Session["page"],"0").ToString());      
			dgData.PageSize = int.Parse(sPageSize);  
			
			dgData.DataSource = dv;
			// If binding throws, for example because the stored index is 5 but 45 rows at 20 per
			// page give only 3 pages, the grid moves to index 2 and binds again.
			try
			{
				dgData.DataBind();

			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
            DropDownList  dronlzk;
			Label lblnlzk;
			int i;
			DropDownList  drozhnl;
			Label lblzhnl;
			int j;
			DropDownList  drosxpd;
			Label lblsxpd;
			int k;
			// Each bound row's dropdowns show their first item until the loop selects the item
			// whose Value exactly equals the label text.
			foreach(DataGridItem dgi in dgData.Items)
			{
				// A failure in one row shows a message, and the loop continues with the next row.
				try
				{
					dronlzk=(DropDownList)dgi.FindControl("dronlzk");
					lblnlzk=(Label)dgi.FindControl("lblnlzk");
					if(dronlzk!=null && lblnlzk!=null)
					{
						for(i=0;i<dronlzk.Items.Count;i++)
							if(dronlzk.Items[i].Value==lblnlzk.Text)
								dronlzk.Items[i].Selected=true;
					}
					drozhnl=(DropDownList)dgi.FindControl("drozhnl");
					lblzhnl=(Label)dgi.FindControl("lblzhnl");
					if(drozhnl!=null && lblzhnl!=null)
					{
						for(j=0;j<drozhnl.Items.Count;j++)
							if(drozhnl.Items[j].Value==lblzhnl.Text)
								drozhnl.Items[j].Selected=true;
					} 
					drosxpd=(DropDownList)dgi.FindControl("drosxpd");
					lblsxpd=(Label)dgi.FindControl("lblsxpd"); 
					if(drosxpd!=null && lblsxpd!=null)
					{
						for(k=0;k<drosxpd.Items.Count;k++)
							if(drosxpd.Items[k].Value==lblsxpd.Text)
								drosxpd.Items[k].Selected=true;
					} 
				}
				catch(Exception err)
				{
					PageCtrl.ShowMessage(this,"分配出错，请与管理员联系"+err.Message);
				}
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
			this.Linkbutton2.Click += new System.EventHandler(this.Linkbutton2_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.cmdQuery.ServerClick+=new ImageClickEventHandler(cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// Header and footer items have ItemIndex -1, so only data rows get the hover
			// highlight.
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
		}

		private void cmdQuery_ServerClick(object sender, ImageClickEventArgs e)
		{
			BindData();
		}

		private void Linkbutton2_Click(object sender, System.EventArgs e)
		{
			int i=0;
			try
			{
				for(;i<this.dgData.Items.Count;i++)
				{
					DropDownList dronlzk=(DropDownList)dgData.Items[i].FindControl("dronlzk");
					DropDownList drozhnl=(DropDownList)dgData.Items[i].FindControl("drozhnl");
					DropDownList drosxpd=(DropDownList)dgData.Items[i].FindControl("drosxpd");
					// Rows that lack any of the three dropdowns are skipped and not saved.
					if(dronlzk!=null && drozhnl!=null && drosxpd!=null)
					{
						SqlParameter[] spm=new SqlParameter[4];
						// The student number is read from the text of cell index 2, so that column
						// must stay third in the grid.
						spm[0]=new SqlParameter("@xh",dgData.Items[i].Cells[2].Text);
						spm[1]=new SqlParameter("@nlzk",dronlzk.SelectedValue);
						spm[2]=new SqlParameter("@zhnl",drozhnl.SelectedValue);
						spm[3]=new SqlParameter("@sxpd",drosxpd.SelectedValue);
					  // A single batch deletes every existing row for the student and inserts one
					  // row with the four values, which leaves exactly one row per saved student.
					  SqlData.ExecuteNonQuery(DbConfig.GetSetting(),
                       CommandType.Text,"delete from xw_yxysdkhjlb where xh=@xh insert into xw_yxysdkhjlb select @xh,@nlzk,@zhnl,@sxpd ",spm);
					}
				}
				// This is reached only after all rows are saved. An exception stops the loop, and
				// rows already written stay written.
				PageCtrl.ShowMessage(this,"保存成功");
				BindData();
			}
			catch(Exception err)
			{
				PageCtrl.ShowMessage(this,"保存出错!错误信息:"+err.Message);
			}
		}


	}
}
