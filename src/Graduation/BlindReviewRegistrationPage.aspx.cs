/*
 * Looks up one student by the number typed in StudentIdBox, shows that student in dgData together
 * with any rows already in xw_xwlwmsdjb, and lets the user register or delete those rows. Image2
 * reports whether the student is already registered and then calls BindData, which runs the query
 * from BiuldSQL. The update command requires the paid checkbox, then inserts numbered rows built
 * from p_lwbhsc. The delete command removes one number from two tables. The grid's page index
 * comes from Session "page" and its sort from Session "wsdwjbxxsort", a key that ReviewUnitPage's
 * sort handler also writes.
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
	public class BlindReviewRegistrationPage : PageBase
	{ 
		protected System.Web.UI.WebControls.Label lblRightID;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.TextBox StudentIdBox;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.DataGrid dgData;
	

		private void Page_Load(object sender, System.EventArgs e)
		{ 
			if(!Page.IsPostBack) BindData();
		}

		/// <summary>
		/// Doubles every single quote so the value can sit inside a '...' literal, and turns null
		/// into an empty string. For example, O'Neil becomes O''Neil.
		/// </summary>
		private static string SqlText(string value)
		{
			return value==null ? "" : value.Replace("'","''");
		}

		private void BindData()
		{ 
			DataTable myTable = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,this.BiuldSQL()).Tables[0];
			// The count covers every returned row, not just the rows on the current grid page.
			lblRightID.Text=" 信息共：("+myTable.Rows.Count+"条)";
			// Session "page" defaults to "0", and the grid index is used as is, without
			// subtracting one.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString());  	
		
			myTable.DefaultView.Sort=ts.IsNull(Session["wsdwjbxxsort"],"").ToString();

			dgData.DataSource=myTable;
			// If binding throws, for example because the stored page index points past the last
			// page, the grid falls back to its last page and binds again.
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
		private string BiuldSQL()
		{ 
			// zymc looks up v_zy by an id built from the first character of xsfl followed by zydm.
			string strSql="select yxmc=(select xsmc from py_xs where xsbh=b.yxsh),zymc=(select zymc from v_zy where id=left(b.xsfl,1)+b.zydm),a.mslb,";
			// zt is '1' when any row in xw_xwlwmsdjb exists for the typed number and '0'
			// otherwise, so every returned row carries the same value.
			strSql+="a.xh,b.xm,c.wslwbh,c.wslwdjrq,c.sfjf,case when (select count(*) from xw_xwlwmsdjb where xh='"+SqlText(StudentIdBox.Text)+"')>0 then '1' else '0' end zt";
			// In SQL Server, *= is the old outer-join form, so the student still appears with null
			// c columns when no registration exists. Only an exact match on a.xh is returned.
			strSql+=" from db_msxsxx a,xj b ,xw_xwlwmsdjb c where a.xh=b.xh and a.xh*=c.xh  and a.xh='"+SqlText(StudentIdBox.Text)+"'";
			 
			return strSql;
		}

	
		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit so that Page_Load is attached before the
			// Load event fires.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);


		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{ 
			BindData();
		}
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{ 
			// Stores the grid's zero-based index, which BindData reads back unchanged.
			Session["page"]=e.NewPageIndex;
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
			// FindControl returns null in rows without the delete link, so the confirm prompt is
			// added only where the link exists.
			if(l!=null) l.Attributes.Add("onclick","return confirm('该论文的盲审成绩也将被删除 确定删除吗?')");
			
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{ 
			BindData();
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{   
			CheckBox chkJF=(CheckBox)e.Item.FindControl("chkJf");
			// Cells[2] is taken as the student's xh. Its xsfl in xj decides how many numbered rows
			// are created.
			string xsfl=SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xsfl from xj where xh='"+SqlText(e.Item.Cells[2].Text)+"'").ToString(); 
			string sfjf="0";
		   //先判断是否已经交费
			if(!chkJF.Checked)
			{ 			
				PageCtrl.ShowMessage(this ,"该学生必须交费!");
				
				 return;
			}
			else
			{
				sfjf="1";
				string lwbh="";
				string lwbh1="";
				string lwbh2="";
				string lwbh3="";
				// Classes 10, 20, 30 and 12 get two rows. Every other class gets three. A base
				// number N from p_lwbhsc becomes N-1 and N-2, and also N-3 for the other classes.
				if(xsfl=="10"|| xsfl=="20" || xsfl=="30" || xsfl=="12")
				{ 
					SqlParameter[] myParms1=new SqlParameter[]{new SqlParameter("@xsfl",SqlDbType.NVarChar)};
					myParms1[0].Value=xsfl;
					// A null result from the procedure becomes "", which would give the numbers
					// "-1" and "-2".
					lwbh=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_lwbhsc",myParms1),"").ToString();
					lwbh1=lwbh+"-1";
					// Values are inserted by position: xh, the number, today's date as yyyy-MM-dd,
					// and sfjf '1'. They must therefore match the column order of xw_xwlwmsdjb.
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text , "insert into xw_xwlwmsdjb select '"+SqlText(e.Item.Cells[2].Text)+"','"+SqlText(lwbh1)+"','"+DateTime.Now.ToString("yyyy-MM-dd")+"','"+sfjf.ToString()+"'");

					lwbh2=lwbh+"-2";
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text , "insert into xw_xwlwmsdjb select '"+SqlText(e.Item.Cells[2].Text)+"','"+SqlText(lwbh2)+"','"+DateTime.Now.ToString("yyyy-MM-dd")+"','"+sfjf.ToString()+"'");

				}
				else
				{ 
					SqlParameter[] myParms=new SqlParameter[]{new SqlParameter("@xsfl",SqlDbType.NVarChar)};
					myParms[0].Value=xsfl;
					lwbh=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_lwbhsc",myParms),"").ToString();
					lwbh1=lwbh+"-1";
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text , "insert into xw_xwlwmsdjb select '"+SqlText(e.Item.Cells[2].Text)+"','"+SqlText(lwbh1)+"','"+DateTime.Now.ToString("yyyy-MM-dd")+"','"+sfjf.ToString()+"'");

					lwbh2=lwbh+"-2";
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text , "insert into xw_xwlwmsdjb select '"+SqlText(e.Item.Cells[2].Text)+"','"+SqlText(lwbh2)+"','"+DateTime.Now.ToString("yyyy-MM-dd")+"','"+sfjf.ToString()+"'");

					lwbh3=lwbh+"-3";
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text , "insert into xw_xwlwmsdjb select '"+SqlText(e.Item.Cells[2].Text)+"','"+SqlText(lwbh3)+"','"+DateTime.Now.ToString("yyyy-MM-dd")+"','"+sfjf.ToString()+"'");

				}

				this.BindData();
			}
		
		
		}

		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{ 
			//先检查该学生是否已经进行论文登记
			if(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select count(*) from xw_xwlwmsdjb where xh='"+SqlText(StudentIdBox.Text)+"'").ToString()!="0")
			{ 
				// The message is set either way, and BindData then runs in both cases, so the grid
				// always refreshes for the typed number.
				lblMessage.Text="该学生已登记";
			}
			else
			{ 
				lblMessage.Text="";
			}
			BindData();
		}

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			CheckBox chkjf=(CheckBox)e.Item.FindControl("chkjf");
			// These cell positions follow dgData's column layout. A "1" in Cells[8] or Cells[9]
			// checks the box, and a "1" in Cells[7] hides Cells[10] and locks the box.
			if(e.Item.Cells[8].Text=="1" && chkjf!=null)
			{ 
				chkjf.Checked=true;
			}

			if(e.Item.Cells[7].Text=="1")
			{ 
				e.Item.Cells[10].Visible=false;
				chkjf.Enabled=false;
			}
			if(e.Item.Cells[9].Text=="1")
			{ 
				chkjf.Checked=true;
			}
		}

		/// <summary>
		/// Only the number in Cells[4] of the clicked row is removed. Sibling numbers that share
		/// the same base stay in place.
		/// </summary>
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{   
			//先删除论文送审登记表
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"delete from xw_xwlwmsdjb where wslwbh='"+SqlText(e.Item.Cells[4].Text.Trim())+"'");
			// The same number is then removed from db_xswsjlb.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"delete from db_xswsjlb where wslwbh='"+SqlText(e.Item.Cells[4].Text.Trim())+"'");
			this.BindData();
		}
	}
}
