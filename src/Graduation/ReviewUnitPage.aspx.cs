/*
 * Maintains the unit rows in xk_wsdwjbxx that have dwbz='2'. It lists them filtered by a search
 * text, edits, adds and deletes single rows, and can overwrite the four fee fields on all of them
 * at once. The search text persists in Session "dwInfo" and is restored on first load. The current
 * page is kept one-based in Session "bydbmsdwwhpage" and shared by the AspNetPager and the
 * DataGrid, and the sort expression lives in "wsdwjbxxsort". After any change, the handlers call
 * BindData so the grid is rebuilt from the database.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using System.Data.SqlClient;
using Nsoft.Common;
using GmisData;

namespace Gmis.Graduation
{
	public class ReviewUnitPage : PageBase
	{ 
	
		protected System.Web.UI.WebControls.Label lblRightID;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.TextBox UnitSearchBox;
		protected System.Web.UI.WebControls.TextBox MasterReviewFeeBox;
		protected System.Web.UI.WebControls.TextBox DoctorReviewFeeBox;
		protected System.Web.UI.WebControls.TextBox MasterAdminFeeBox;
		protected System.Web.UI.WebControls.TextBox DoctorAdminFeeBox;
		protected System.Web.UI.WebControls.ImageButton cmdUpDate;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DataGrid dgData;
	

		private void Page_Load(object sender, System.EventArgs e)
		{ 
			if(!Page.IsPostBack)
			{ 
				// Restores the last search so the filtered list survives leaving and returning to
				// the page.
				this.UnitSearchBox.Text=ts.IsNull(Session["dwInfo"],"").ToString();
				BindData();
			}
		}

		private static string SqlText(string value)
		{
			return value==null ? "" : value.Replace("'","''");
		}

		private void BindData()
		{ 
			string strSql="select * from xk_wsdwjbxx where dwbz='2'";
			
			// A blank or whitespace-only search shows all units. Otherwise the search matches a
			// substring of either dwdm or dwmc.
			if(this.UnitSearchBox.Text.Trim()!="") strSql+=" and (dwdm like '%"+SqlText(this.UnitSearchBox.Text)+"%' or dwmc like '%"+SqlText(this.UnitSearchBox.Text)+"%')";
			DataView myDataView=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql).Tables[0].DefaultView;
			lblRightID.Text=" 信息共：("+myDataView.Table.Rows.Count+"条)";
		
			pager.PageSize=15;
			pager.RecordCount=myDataView.Count;
			// The pager is one-based and defaults to page 1.
			pager.CurrentPageIndex=int.Parse(ts.IsNull(Session["bydbmsdwwhpage"],"1").ToString());  	
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			// PageCount is read after RecordCount is set. For example, 31 records at 15 per page
			// gives 3 pages.
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			// The DataGrid is zero-based, so a stored page of 3 becomes grid index 2.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["bydbmsdwwhpage"],"1").ToString())-1;  	
		
			myDataView.Sort=ts.IsNull(Session["wsdwjbxxsort"],"").ToString();

			dgData.DataSource=myDataView;
			// If the stored page exceeds the pages now available, for example after deletions,
			// binding is retried on the last page.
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

	
		#region Web Form Designer generated code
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
			this.cmdUpDate.Click += new System.Web.UI.ImageClickEventHandler(this.cmdUpDate_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
			this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);


		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{ 
			BindData();
		}
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{ 
			// Adds one so the session value stays one-based, as the pager expects.
			Session["bydbmsdwwhpage"]=e.NewPageIndex+1;
			BindData();
		}
	
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{ 
			//设置鼠标悬停在行上一种颜色。
			if (e.Item.ItemIndex >= 0)
			{    
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");   {
					e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");        
				}  

			} 
			LinkButton l=(LinkButton)e.Item.FindControl("LinkButton1");
			if(l!=null) l.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
			
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{   
			Label lbldwdm=(Label)e.Item.FindControl("lbldwdm");
			// The key comes from the row's lbldwdm label. If that label is absent, nothing is
			// deleted, but the grid still rebinds.
			if(lbldwdm!=null) SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"delete from xk_wsdwjbxx where dwbz='2' and dwdm='"+SqlText(lbldwdm.Text)+"' ");
			this.BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{   
			// Clicking the same column twice switches it to descending. A third click no longer
			// matches the stored "x desc", so the sort returns to ascending.
			if(ts.IsNull(Session["wsdwjbxxsort"],"").ToString()==e.SortExpression) Session["wsdwjbxxsort"]=e.SortExpression+" desc";
			else Session["wsdwjbxxsort"]=e.SortExpression;
			this.BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{ 
			BindData();
		}

		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{ 
			dgData.EditItemIndex=-1;
			this.BindData();
		}
		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{ 
			// Setting EditItemIndex and rebinding makes that row render its edit controls.
			dgData.EditItemIndex=e.Item.ItemIndex;
			BindData();
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{   
			TextBox txtdwdm,txtdwdmold,txtdwmc,txtskrxm,txtskrdz,txtyzbm,txtpsfbz,txtglfbz,txtbspsfbz,txtbsglfbz;
			// While a row is being edited, the controls ending in "1" are read and an UPDATE
			// follows. Otherwise the unsuffixed controls are read and an INSERT follows.
			if(dgData.EditItemIndex>=0)
			{ 
				// Rejects an item index outside the bound rows before any control is read.
				if(e.Item.ItemIndex<0 ||e.Item.ItemIndex>=dgData.Items.Count) return;
				 txtdwdm=(TextBox)e.Item.FindControl("txtdwdm1");
				 // txtdwdm11 holds the code as it was before editing. The UPDATE uses it as its
				 // key, so dwdm itself can be changed.
				 txtdwdmold=(TextBox)e.Item.FindControl("txtdwdm11");
				 txtdwmc=(TextBox)e.Item.FindControl("txtdwmc1");
				 txtyzbm=(TextBox)e.Item.FindControl("txtyzbm1");
				 txtskrxm=(TextBox)e.Item.FindControl("txtskrxm1");
				 txtskrdz=(TextBox)e.Item.FindControl("txtskrdz1");
				 txtpsfbz=(TextBox)e.Item.FindControl("txtpsfbz1");
				 txtglfbz=(TextBox)e.Item.FindControl("txtglfbz1");
				 txtbspsfbz=(TextBox)e.Item.FindControl("txtbspsfbz1");
				 txtbsglfbz=(TextBox)e.Item.FindControl("txtbsglfbz1");
			}
			else
			{ 
				 txtdwdm=(TextBox)e.Item.FindControl("txtdwdm");
				 txtdwdmold=(TextBox)e.Item.FindControl("txtdwdm11");
				 txtdwmc=(TextBox)e.Item.FindControl("txtdwmc");
				 txtyzbm=(TextBox)e.Item.FindControl("txtyzbm");
				 txtskrxm=(TextBox)e.Item.FindControl("txtskrxm");
				 txtskrdz=(TextBox)e.Item.FindControl("txtskrdz");
				 txtpsfbz=(TextBox)e.Item.FindControl("txtpsfbz");
				 txtglfbz=(TextBox)e.Item.FindControl("txtglfbz");
				 txtbspsfbz=(TextBox)e.Item.FindControl("txtbspsfbz");
				 txtbsglfbz=(TextBox)e.Item.FindControl("txtbsglfbz");
			}

			// The code is checked first, then the name. Only one message is shown per attempt.
			if(txtdwdm.Text.Trim()=="") PageCtrl.ShowMessage(this,"外审单位代码不可为空!");
			else if(txtdwmc.Text.Trim()=="") PageCtrl.ShowMessage(this,"单位名称不可为空!");
			else
			{ 
				try
				{ 
					// The parsed numbers are discarded. This step only checks that all four fee
					// texts are integers, and the texts themselves go into the SQL.
					int psf=int.Parse(txtpsfbz.Text);
					int glf=int.Parse(txtglfbz.Text);
					int bspsf=int.Parse(txtbspsfbz.Text);
					int bsglf=int.Parse(txtbsglfbz.Text);
				}
				catch
				{ 
					PageCtrl.ShowMessage(this ,"评审费,管理费请输入正确的数值!");
				
					return;
				}
				try
				{ 
				//修改
				if(dgData.EditItemIndex>=0)
				{ 
					string SQL="update xk_wsdwjbxx set dwdm='"+SqlText(txtdwdm.Text)+"',dwmc='"+SqlText(txtdwmc.Text)+"',yzbm='"+SqlText(txtyzbm.Text)+"',skrxm='"+SqlText(txtskrxm.Text)+"',skrdz='"+SqlText(txtskrdz.Text)+"',psfbz='"+txtpsfbz.Text+"',glfbz='"+txtglfbz.Text+"',bspsfbz='"+txtbspsfbz.Text+"',bsglfbz='"+txtbsglfbz.Text+"'";
					SQL+=" ,dwbz='2' where dwbz='2' and dwdm='"+SqlText(txtdwdmold.Text)+"'";

					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,SQL);
				}//添加
				else
				{ 
					//先判断是否存在重复的信息
					if(ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select dwdm from xk_wsdwjbxx Where dwbz='2' and dwdm='"+SqlText(txtdwdm.Text)+"'"),"").ToString()!="")
					{ 
						PageCtrl.ShowMessage(this ,"外审单位代码不可重复，请确定后输入!");
						return ;
					}
					else
					{ 
						// Columns are filled by position: the five text fields, the four fees as
						// bare numbers, dwbz 2, and a final null.
						string sql="Insert xk_wsdwjbxx select '"+SqlText(txtdwdm.Text)+"','"+SqlText(txtdwmc.Text)+"','"+SqlText(txtyzbm.Text)+"','"+SqlText(txtskrxm.Text)+"','"+SqlText(txtskrdz.Text)+"',"+txtpsfbz.Text+","+txtglfbz.Text+","+txtbspsfbz.Text+","+txtbsglfbz.Text+",2,null";
						SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sql);
					}
					
				}
				}
				catch(Exception ex)
				{ 
					// A database error is shown to the user, and the row stays in edit mode
					// because the method returns before EditItemIndex is reset.
					PageCtrl.ShowMessage(this,ex.Message);
					return;
				}
				dgData.EditItemIndex=-1;
				BindData();
			}
		}

		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{ 
			// Saving the search text lets Page_Load restore it on a later first visit.
			this.Session["dwInfo"]=this.UnitSearchBox.Text;
			this.BindData();
		}

		private void cmdUpDate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string sql="";
			int sfsslwpsf,sfssglf,sfbslwpsf,sfbsglf;
			try
			{ 
				// All four boxes must parse as integers before any row changes.
				sfsslwpsf=int.Parse(MasterReviewFeeBox.Text);
				sfssglf=int.Parse(MasterAdminFeeBox.Text);
				sfbslwpsf=int.Parse(DoctorReviewFeeBox.Text);
				sfbsglf=int.Parse(DoctorAdminFeeBox.Text);
			}
			catch
			{ 
				PageCtrl.ShowMessage(this ,"评审费,管理费请输入正确的数值!");
				return;
			}
			// Every dwbz='2' row gets the same four fee values. The search filter does not limit
			// this update.
			sql="update xk_wsdwjbxx set psfbz='"+MasterReviewFeeBox.Text+"',glfbz='"+MasterAdminFeeBox.Text+"',bspsfbz='"+DoctorReviewFeeBox.Text+"',bsglfbz='"+DoctorAdminFeeBox.Text+"',dwbz='2' where dwbz='2'";
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sql);
			BindData();
			PageCtrl.ShowMessage(this,"更新成功！");
			
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{ 

			// The pager's NewPageIndex is already one-based, so it is stored as is.
			Session["bydbmsdwwhpage"]=e.NewPageIndex;
			BindData();
		}
}
}
