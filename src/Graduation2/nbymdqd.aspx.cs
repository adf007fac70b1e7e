/*
 * Lists students whose admission year is three years before the year in GraduationYearBox. The
 * list is filtered by whether each student already has a jy_jyxxb row for that year, by the xsfl
 * value chosen with MasterRadio, and optionally by an exact xh typed in txtSearch. The page can
 * add students to jy_jyxxb or remove them. Every handler that changes a filter or the data ends by
 * calling BindData, which runs BuildSQL and rebinds dgData. The grid's page index and sort
 * expression are kept in Session under nbymdqdpage and nbymdqdsort, so they last across postbacks.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using System.Data.SqlClient;

namespace Gmis.Graduation2
{
	public class GraduateListPage : Nsoft.Common.PageBase
	{
		/// <summary>
		/// Shows the row count of the whole query, not of the grid page on screen.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		/// <summary>
		/// BuildSQL reads only UnsignedRadio; whenever it is unchecked, the in branch and the
		/// visible column 8 apply.
		/// </summary>
		protected System.Web.UI.WebControls.RadioButton UnsignedRadio;
		protected System.Web.UI.WebControls.RadioButton SignedRadio;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image1;
		protected System.Web.UI.WebControls.TextBox GraduationYearBox;
		protected System.Web.UI.WebControls.TextBox StudentIdBox;
		protected System.Web.UI.WebControls.Button AddStudentButton;
		protected System.Web.UI.WebControls.TextBox txtSearch;
		protected System.Web.UI.WebControls.RadioButton MasterRadio;
		protected System.Web.UI.WebControls.RadioButton OtherTypeRadio;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected SearchStudentCategory SearchXlsXslb1;


		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack)
			{
				// Only runs on the first request; on postbacks the handlers call BindData
				// themselves, after the controls hold their posted values.
				BindData();
			}
		}

		private void BindData()
		{
			// The full result is fetched on every bind; paging and sorting are done in memory by
			// the DataView and the grid.
			DataTable dt=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,this.BuildSQL()).Tables[0]; 
			lblNum.Text="(共有"+dt.Rows.Count.ToString()+"人)";


			// Restores the zero-based page index that dgData_PageIndexChanged saved.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["nbymdqdpage"],"0").ToString());
			// Applies the sort saved by dgData_SortCommand, such as xm or xm desc, to the view the
			// grid binds to.
			dt.DefaultView.Sort=ts.IsNull(Session["nbymdqdsort"],"").ToString();
			dgData.DataSource=dt.DefaultView;
			// If the bind fails, for example because a filter change leaves fewer pages than the
			// saved index, the grid retries on its last page: with 2 pages it retries at index 1.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
			// Column 8 is hidden while the list shows students who have no jy_jyxxb row for the
			// year.
			if (UnsignedRadio.Checked)
				dgData.Columns[8].Visible=false;
			else
				dgData.Columns[8].Visible=true;


		}


		/// <summary>
		/// All filters come from the current control values, and single quotes in typed text are
		/// doubled before the text is placed into the string.
		/// </summary>
		public string BuildSQL()
		{
			string year=GraduationYearBox.Text.Replace("'","''");
			string strSQL="select a.xh,a.xm,a.xb,a.nj,mz=(select mz from dm_mz where mzm=a.mzm),";
			strSQL+="left(convert(varchar(10),a.rxrq,120),4) as rxnf,zy=(select mc from py_zy where zydm=a.zydm) ";
			// Trace: year 2024 keeps students whose rxrq, as yyyy-mm-dd text, starts with 2021.
			strSQL+="from xj a where left(convert(varchar(10),a.rxrq,120),4)=convert(int,'"+year+"')-3";
			// A jy_jyxxb row with nd equal to the year separates students already entered from
			// those not yet entered.
			if (UnsignedRadio.Checked)
				strSQL+=" and a.xh not in(select xh from jy_jyxxb where nd='"+year+"')";
			else
				strSQL+=" and a.xh in(select xh from jy_jyxxb where nd='"+year+"')";

			// Any state other than MasterRadio checked selects xsfl '11'.
			if (MasterRadio.Checked)
				strSQL+=" and a.xsfl='10'";
			else
				strSQL+=" and a.xsfl='11'";
			
			// A blank search box adds no filter; otherwise xh must match exactly.
			if(txtSearch.Text.Trim()!="")
				strSQL=strSQL+" and a.xh='"+this.txtSearch.Text.Replace("'","''")+"'";
			strSQL=strSQL+" order by a.xh";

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
			this.UnsignedRadio.CheckedChanged += new System.EventHandler(this.rdowqd_CheckedChanged);
			this.SignedRadio.CheckedChanged += new System.EventHandler(this.rdoyqd_CheckedChanged);
			this.MasterRadio.CheckedChanged += new System.EventHandler(this.rdoxsfl_CheckedChanged);
			this.OtherTypeRadio.CheckedChanged += new System.EventHandler(this.rdoxsfl1_CheckedChanged);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.AddStudentButton.Click += new System.EventHandler(this.btnnbymdqd_Click);
			this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.Image1.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image1_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header and footer items have ItemIndex -1, so only data rows get the hover colour.
			if (e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Stores the zero-based index that the grid reports; BindData reads it back before it
			// binds.
			Session["nbymdqdpage"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice turns xm into xm desc; a third click does not match
			// xm desc, so it goes back to xm.
			if(ts.IsNull(Session["nbymdqdsort"],"").ToString()==e.SortExpression)
				Session["nbymdqdsort"]=e.SortExpression+" desc";
			else
				Session["nbymdqdsort"]=e.SortExpression;
			BindData();
		}


		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (this.GraduationYearBox.Text.Trim()=="")
				Gmis.PageCtrl.ShowMessage(this,"请输入毕业时间！");
			else
			{
				// Reduces the typed year to four digits: 2024 becomes 2024-01-01 and parses back
				// to 2024.
				this.GraduationYearBox.Text=this.GraduationYearBox.Text.Trim()+"-01-01";
				try
				{
					this.GraduationYearBox.Text=DateTime.Parse(this.GraduationYearBox.Text).ToString("yyyy");
				}
				catch
				{
					// The box is emptied so the rejected text is not left for BuildSQL on a later
					// postback.
					this.GraduationYearBox.Text="";
					Gmis.PageCtrl.ShowMessage(this,"请输入正确的毕业时间！");
					return;
				}
				BindData();
			}
		}
		/// <summary>
		/// Returns the xh (cell 1) of each row whose chkSel is ticked on the grid page on screen,
		/// as quoted comma-separated values such as 'A1','B2'. Returns an empty string when no row
		/// is ticked.
		/// </summary>
		public static string GetChkID(System.Web.UI.WebControls.DataGrid dgData)
		{
			int i=0;
			string xhList="";
			//检查是否选择
			for(i=0;i<dgData.Items.Count;i++)
			{
				System.Web.UI.WebControls.DataGridItem item=dgData.Items[i];
				CheckBox chkSel=(CheckBox)item.FindControl("chkSel");
				if(chkSel.Checked)
				{
					xhList+="'"+item.Cells[1].Text.Replace("'","''")+"',";
				}
			}
			// Drops the trailing comma that the loop leaves.
			if(xhList!="")
				xhList=xhList.Substring(0,xhList.Length-1);
			return xhList;
		}
		private void Image1_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (this.GraduationYearBox.Text.Trim()=="")
				Gmis.PageCtrl.ShowMessage(this,"请输入毕业时间！");
			else
			{
				this.GraduationYearBox.Text=this.GraduationYearBox.Text.Trim()+"-01-01";
				try
				{
					this.GraduationYearBox.Text=DateTime.Parse(this.GraduationYearBox.Text).ToString("yyyy");
				}
				catch
				{
					this.GraduationYearBox.Text="";
					Gmis.PageCtrl.ShowMessage(this,"请输入正确的毕业时间！");
					return;
				}
				
				string xhList="";
				xhList=GetChkID(this.dgData);
				// Splitting 'A1','B2' on commas gives items that still carry their quotes, so each
				// one is placed straight after xh=.
				string [] tt=xhList.Split(',');
				if (xhList!="")
				{
					try
					{
						string strSql="";
						// Each statement copies the student's xj row, maps xsfl '10' to xlm '11'
						// and any other value to '01', and takes rxnf from rxrq. The not in clause
						// skips a student already entered for the year, so repeated clicks add no
						// second row.
						for(int i=0;i<tt.Length;i++)
						{
							strSql+=" Insert Into jy_jyxxb"+
								" (nd,xh,xm,xysh,pyfsm,xlm,syszdm,xz,rxnf,bysj,wpdxdw,wpdxdwszdm)"+
								" Select '"+this.GraduationYearBox.Text+"',xh,xm,null,null,case"+
								" when xsfl='10' then '11' else '01' end whcdm,xzqh,xz,left(convert(varchar(10),rxrq,120),4),"+
								" null,null,null from xj where xh="+tt[i].ToString()+
								" and xh not in(select xh from jy_jyxxb where nd='"+this.GraduationYearBox.Text.Trim()+"')";
							
						}
						// All the inserts run in one call; if it throws, the exception is caught,
						// and neither the message nor the rebind happens.
						GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text,strSql);
						PageCtrl.ShowMessage(this,"保存成功！");
						BindData();
					}
					catch{}
				}
				else
				{
					Response.Write("<script language=javascript>alert('请选择学生!');</script>");
				}
			}
		}
		/// <summary>
		/// Enters the single xh typed in StudentIdBox, after the same year check that the image
		/// buttons use. The insert adds nothing when the xh is missing from xj or is already
		/// entered for the year.
		/// </summary>
		private void btnnbymdqd_Click(object sender, System.EventArgs e)
		{
			if (this.StudentIdBox.Text.Trim()=="")
				PageCtrl.ShowMessage(this,"请输入学号!");
			else if (this.GraduationYearBox.Text.Trim()=="")
				Gmis.PageCtrl.ShowMessage(this,"请输入毕业时间！");
			else
			{
				this.GraduationYearBox.Text=this.GraduationYearBox.Text.Trim()+"-01-01";
				try
				{
					this.GraduationYearBox.Text=DateTime.Parse(this.GraduationYearBox.Text).ToString("yyyy");
				}
				catch
				{
					this.GraduationYearBox.Text="";
					Gmis.PageCtrl.ShowMessage(this,"请输入正确的毕业时间！");
					return;
				}
				string strSQL=" Insert Into jy_jyxxb"+
					" (nd,xh,xm,xysh,pyfsm,xlm,syszdm,xz,rxnf,bysj,wpdxdw,wpdxdwszdm)"+
					" Select '"+this.GraduationYearBox.Text+"',xh,xm,null,null,case"+
					" when xsfl='10' then '11' else '01' end whcdm,xzqh,xz,left(convert(varchar(10),rxrq,120),4),"+
					" null,null,null from xj where xh='"+this.StudentIdBox.Text.Trim().Replace("'","''")+"'"+
					" and xh not in(select xh from jy_jyxxb where nd='"+this.GraduationYearBox.Text.Trim()+"')";
				GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text,strSQL);
				PageCtrl.ShowMessage(this,"保存成功！");
				BindData();
			}
		}

		private void rdowqd_CheckedChanged(object sender, System.EventArgs e)
		{
			// The radios feed the filter in BuildSQL, so each change rebinds.
			BindData();
		}

		private void rdoyqd_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Deletes every jy_jyxxb row for the clicked row's xh, whatever its nd.
			GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,"Delete from jy_jyxxb where xh='"+e.Item.Cells[1].Text.Replace("'","''")+"'");
			BindData();
			Gmis.PageCtrl.ShowMessage(this,"撤消成功！");
		}

		private void rdoxsfl_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void rdoxsfl1_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void pager_PageChanged(object src,Wuqi.Webdiyer.PageChangedEventArgs e)
		{
		}
	}
}
