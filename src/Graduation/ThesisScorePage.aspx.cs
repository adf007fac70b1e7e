/*
 * Shows rows that join db_xswsjlb to xj in a paged DataGrid and lets a row's wslwcj score, drpdbjl
 * choice and chkecss checkbox be saved. Clicking cmdQuery calls BindData, which runs the query
 * from BuildSQL, restores the grid page from the "page" session value and numbers the visible
 * rows. ItemCreated hooks each row's drpdbjl to a handler that re-derives the checkboxes.
 * ItemDataBound presets each row's controls from cells 8 and 9. UpdateCommand checks the score,
 * updates the row by wslwbh, then runs p_mscjgxmsjg_proc for the row's xh.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using GmisData;
using Infragistics.WebUI.UltraWebGrid;

namespace Gmis.Graduation
{
	public class ThesisScorePage : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected SearchYxZy SearchYxZy1;
		protected System.Web.UI.WebControls.TextBox txtxh;
		protected System.Web.UI.WebControls.Label lblcjv;
		protected System.Web.UI.WebControls.Label lblcj;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.TextBox txtSearchInfo;
		protected SearchNj SearchNj1;
	
		/// <summary>
		/// Binds nothing, so the grid stays empty until cmdQuery is clicked.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			
		}
		/// <summary>
		/// 绑定数据
		/// </summary>
		private  void BindData()
		{
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,this.BuildSQL()).Tables[0].DefaultView;
			// The count covers the whole result set, not just the rows on the current page.
			this.lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"人)";
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["page"],"0").ToString());
			dgData.PageSize=int.Parse(sPageSize);
			dgData.DataSource=dv;
			// DataGrid.DataBind throws when CurrentPageIndex is not below PageCount. For example,
			// a stored page 5 with 23 rows and PageSize 10 gives PageCount 3, so the catch moves
			// to index 2 and binds again.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
			// Cell 0 gets the row's position within the current page, so on page 2 the first row
			// shows 1 rather than 11.
			int j=0;
			//实现datagrid分页 从第一条开始的自动编号
			for (int i=0 ;i<dgData.Items.Count ;i++ )
			{
				j=i;  j=j+1;
				dgData.Items[i].Cells[0].Text=j.ToString();
			}				
			
		}

		public string BuildSQL()
		{
			// The wsdwmc subquery yields NULL when no unit matches, and SQL Server raises an error
			// if it matches more than one row.
			string strsql="select a.xh,b.xm,wsdwmc=(select dwmc from xk_wsdwjbxx where dwbz='2' and dwdm=a.wsdwdm),";
			strsql+="wslwcj,sftydb,sfzcss,wslwbh from db_xswsjlb a,xj b where a.xh=b.xh";
		
			// With a blank search box no filter is added and every joined row is listed. Doubling
			// quotes keeps the text inside the string literal.
			if(this.txtSearchInfo.Text.Trim()!="")
			{
				string searchInfo=this.txtSearchInfo.Text.Replace("'","''");
				strsql=strsql+" and (a.xh='"+searchInfo+"' or a.wslwbh='"+searchInfo+"')";
			}
			return strsql;
		}
		


		/// <summary>
		/// Handlers are attached before base.OnInit, so they are in place when Load and the
		/// postback events fire.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{   
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// Header, footer and pager items have ItemIndex -1, so they get no hover colours.
		/// ItemCreated runs on postbacks too, when the grid is rebuilt from view state, which is
		/// what lets the drpdbjl event reach its handler.
		/// </summary>
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex>=0)
			{ 
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			System.Web.UI.WebControls.DropDownList drpdbjl;
			drpdbjl=(System.Web.UI.WebControls.DropDownList)e.Item.FindControl("drpdbjl");
			if (drpdbjl!=null)
				drpdbjl.SelectedIndexChanged+=new EventHandler(drpdbjl_SelectedIndexChanged);
		
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			System.Web.UI.WebControls.DropDownList drpdbjl;
			System.Web.UI.WebControls.CheckBox chkecss;
		
			drpdbjl=(System.Web.UI.WebControls.DropDownList)e.Item.FindControl("drpdbjl");
			chkecss=(System.Web.UI.WebControls.CheckBox)e.Item.FindControl("chkecss");
			if (drpdbjl!=null && chkecss!=null)
			{
				// The dropdown item whose value equals cell 8's text is selected; if no value
				// matches, the first item stays selected.
				for (int i=0; i<drpdbjl.Items.Count; i++)
				{
					if (drpdbjl.Items[i].Value==e.Item.Cells[8].Text)
						drpdbjl.Items[i].Selected =true;
				}

				// Only the exact text "1" in cell 9 checks the box, and otherwise its default is
				// kept.
				if (e.Item.Cells[9].Text=="1")
					chkecss.Checked=true;
			}

		}
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			System.Web.UI.WebControls.TextBox txtCj;
			System.Web.UI.WebControls.DropDownList drpdbjl;
			System.Web.UI.WebControls.CheckBox chkecss;

			txtCj=(System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtcj");
			drpdbjl=(System.Web.UI.WebControls.DropDownList)e.Item.FindControl("drpdbjl");
			chkecss=(System.Web.UI.WebControls.CheckBox)e.Item.FindControl("chkecss");

			// Nothing happens unless the row is in edit mode with all three controls present.
			if (chkecss!=null && txtCj!=null && drpdbjl!=null)
			{
				string ecss,wcb;
				ecss="0";wcb="0";

				if (txtCj.Text.Trim()=="")
				{
					PageCtrl.ShowMessage(this,"成绩不可为空!"); 
				}
				else
				{
					// int.Parse serves only as a check; the stored value is the raw txtCj text.
					int score;
					try
					{
						score=int.Parse(txtCj.Text);
					}
					catch
					{
						PageCtrl.ShowMessage(this,"请输入正确的成绩数值!");   
						return ;
					}
					string xh=e.Item.Cells[1].Text.Replace("'","''");
					string xsfl=SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xsfl from xj where xh='"+xh+"'").ToString();
					string sysj=Convert.ToString(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select top 1 convert(varchar(10),wslwdjrq,120) from xw_xwlwmsdjb where xh='"+xh+"'"));
					
					// sfzcss and wcbj always get opposite flags: checked gives '1' and '0',
					// unchecked gives '0' and '1'.
					if (chkecss.Checked)
					{
						ecss="1";
						wcb="0";
					}
					else
					{
						ecss="0";
						wcb="1";
					}
					SqlParameter[] updatePara=new SqlParameter[3];
					updatePara[0]=new SqlParameter("@wslwcj",txtCj.Text);
					updatePara[1]=new SqlParameter("@sftydb",drpdbjl.SelectedValue);
					// Cell 3 supplies the wslwbh key that picks the row to update.
					updatePara[2]=new SqlParameter("@wslwbh",e.Item.Cells[3].Text);
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update db_xswsjlb set wslwcj=@wslwcj,sftydb=@sftydb,sfzcss='"+ecss+"',wcbj='"+wcb+"' where wslwbh=@wslwbh",updatePara);
					SqlParameter[] para=new SqlParameter[1];
					para[0]=new SqlParameter("@xh",System.Data.SqlDbType.VarChar);
					// The procedure runs after the update, keyed by the xh in cell 1.
					para[0].Value=e.Item.Cells[1].Text;
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_mscjgxmsjg_proc",para);
					
					PageCtrl.ShowMessage(this,"保存成功!");   
				}
			}
		}

		/// <summary>
		/// Every grid row is re-checked, not only the row whose dropdown changed. Values "0", "2"
		/// and "3" check the box, and any other value, such as "1", clears it.
		/// </summary>
		private void drpdbjl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			for (int i=0 ;i<dgData.Items.Count ;i++ )
			{
				System.Web.UI.WebControls.DropDownList drpdbjl;
				System.Web.UI.WebControls.CheckBox chkecss;
		
				drpdbjl=(System.Web.UI.WebControls.DropDownList)dgData.Items[i].FindControl("drpdbjl");
				chkecss=(System.Web.UI.WebControls.CheckBox)dgData.Items[i].FindControl("chkecss");
			
				if (drpdbjl!=null)
				{
					if(drpdbjl.SelectedValue=="2" || drpdbjl.SelectedValue=="3" || drpdbjl.SelectedValue=="0")
						chkecss.Checked=true;
					else
						chkecss.Checked=false;
				}
			}
		}
	}
}
