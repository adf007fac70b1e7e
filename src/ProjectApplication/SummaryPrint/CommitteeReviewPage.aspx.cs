/*
 * Lists thesis-supervisor applications for the selected committee (drpxwhdm) and optional
 * department (drpyx), and saves three per-row vote counts entered in grid text boxes. On first
 * load BindDrop fills both dropdowns and the committee total txtzrs, then BindData queries with
 * the text from BuildSQL. The dropdowns' selected values feed BindData's parameters, so the
 * dropdowns must be bound before the grid. Paging and sorting are kept in Session["page"] and
 * Session["ssdssqbfwhshsort"], which every rebind reads. cmdRefresh_Click writes all edited rows
 * in one transaction and sets status from the two-thirds rule.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace Gmis.ProjectApplication.SummaryPrint
{
	/// <summary>
	/// CommitteeReviewPage 的摘要说明。
	/// </summary>
	public class CommitteeReviewPage : Belbedor.Common.PageBase 
	{

		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		/// <summary>
		/// Holds the committee's zrs total; it is the cap for the vote sum and the denominator of
		/// the agree ratio in cmdRefresh_Click.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtzrs;
		protected System.Web.UI.WebControls.DropDownList drpxwhdm;
		/// <summary>
		/// Its first item has an empty value, which BuildSQL reads as all departments of the
		/// committee.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			//在此处放置用户代码以初始化页面

			if(!this.Page.IsPostBack)
			{
				// Must run before BindData, because BindData's parameters and BuildSQL read both
				// dropdowns' SelectedValue.
				BindDrop();	
				BindData();	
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
			this.drpxwhdm.SelectedIndexChanged += new System.EventHandler(this.drpxwhdm_SelectedIndexChanged);
			this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated+=new DataGridItemEventHandler(dgData_ItemCreated);
			this.dgData.SortCommand += new DataGridSortCommandEventHandler(dgData_SortCommand);
			this.dgData.PageIndexChanged += new DataGridPageChangedEventHandler(dgData_PageIndexChanged);
			this.dgData.ItemDataBound += new DataGridItemEventHandler(dgData_ItemDataBound);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>===========================================================
		/// BindDrop:绑定下拉框
		/// ===========================================================
		/// </summary>
		/// <returns>void</returns>
		private void BindDrop()
		{
			// With a non-empty Session["Gmis_LoginUserYx"], only enabled committees linked to that
			// value in xw_fwh_yx are offered; otherwise every enabled committee whose xwhbh does
			// not end in "00".
			if(ts.IsNull(Session["Gmis_LoginUserYx"],"").ToString()!="")
			{			
				drpxwhdm.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text, "select xwhbh,xwhmc from xk_xwh where qybz='1' and right(xwhbh,2)!='00' and xwhbh in(select fwhbh from xw_fwh_yx where yxsh=@yxsh)", new SqlParameter("@yxsh",ts.IsNull(Session["Gmis_LoginUserYx"],"").ToString()) );
				drpxwhdm.DataValueField ="xwhbh";
				drpxwhdm.DataTextField ="xwhmc";
				drpxwhdm.DataBind();				
				HttpCookie cookie=Request.Cookies ["XwhIndex"];	
				int xwhindex;
				// The saved index is applied only when it parses and lies within the item count,
				// so any other cookie value leaves the first item selected.
				if (cookie!=null && int.TryParse(cookie.Values["xwhselectindex"],out xwhindex) && xwhindex>=0 && xwhindex<drpxwhdm.Items.Count)
					drpxwhdm.SelectedIndex=xwhindex;
			}
			else
			{
				drpxwhdm.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text, "select xwhbh,xwhmc from xk_xwh where qybz='1' and right(xwhbh,2)!='00'" );
				drpxwhdm.DataValueField ="xwhbh";
				drpxwhdm.DataTextField ="xwhmc";
				drpxwhdm.DataBind();
			}		
	
			// Departments are loaded for the committee selected after the cookie restore, so they
			// match the committee shown.
			drpyx.DataSource =GmisData.SqlData.ExecuteDataset (GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from py_xs where xsbh in(select yxsh from xw_fwh_yx where fwhbh=@fwhbh) ",new SqlParameter("@fwhbh",drpxwhdm.SelectedValue)).Tables[0].DefaultView;		
			drpyx.DataTextField ="xsmc";
			drpyx.DataValueField ="xsbh";
			drpyx.DataBind();	

			drpyx.Items.Insert(0,new ListItem("--请选择--",""));
			// Refreshes txtzrs for the same committee; a null zrs is shown as 0.
			txtzrs.Text=ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),CommandType.Text,"select zrs from xk_xwh where xwhbh=@xwhbh",new SqlParameter("@xwhbh",drpxwhdm.SelectedValue)),"0").ToString();
		}

		/// <summary>===========================================================
		/// BindData:绑定数据列表
		/// ==========================================================
		/// </summary>
		/// <returns>void</returns>
		private void BindData()
		{            			            
			// Both parameters are always supplied, though the text from BuildSQL refers to only
			// one of them, depending on drpyx.
			DataView dv=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,BuildSQL(),new SqlParameter("@dw",drpyx.SelectedValue),new SqlParameter("@fwhbh",drpxwhdm.SelectedValue)).Tables [0].DefaultView;

			// Counts every matching row, not just the rows on the current page.
			lblNum.Text = "(共:"+dv.Table.Rows.Count.ToString()+"人)";

			//set page
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString());
			// An empty string leaves the view unsorted.
			dv.Sort =ts.IsNull(Session["ssdssqbfwhshsort"],"").ToString();//加上排序字段
			dgData.DataSource = dv;
			try
			{
				// A stored page index past the last page makes DataBind throw. For example,
				// Session["page"] of 4 with only 2 pages falls to the catch, which binds page
				// index 1. Session["page"] is not rewritten there.
				dgData.DataBind();	
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount -1;
				dgData.DataBind();	
			}
		}

		/// <summary>===========================================================
		/// BuildSQL:生成Query
		/// </summary>
		/// <returns>void</returns>
		public string BuildSQL()
		{
			//修改BuildSQL函数,添加status条件,根据status得选择程序
			string sql;
			// fwhbjty, fwhbjbty and fwhbjqq prefill the vote boxes in dgData_ItemDataBound; userid
			// is the key that cmdRefresh_Click updates by.
			sql="SELECT a.fwhbjty,a.fwhbjbty,a.fwhbjqq,a.fwhbjrs,a.userid,a.xm,xsmc=(select xsmc from py_xs where xsbh=a.dw) ,convert(varchar(10),sqrq,120) sqrq,a.sqxkzymc,";
			// xbm '1' gets one label; any other value, including null, gets the other.
			sql+="case a.xbm when '1' then '男' else '女' end xb,xw=(select xw from dm_zgxw where xwm=a.zgxw)";
			sql+="FROM xk_Ssdssqb_jbxx a ";
			
			//如果选择了院系			
			if(drpyx.SelectedValue!="")
			{
				// A chosen department filters on dw alone, with no pzzt or status condition.
				sql=sql+ " where dw=@dw";
			}			
			else
				//院系未选择，默认本分委会下面的所有院系，默认设置进入时加限制
			{
				// Without a department, rows must belong to one of the committee's departments,
				// have pzzt other than '1' (null counts as '0'), and have status null, '0' or '1'.
				sql=sql+" where isnull(a.pzzt,'0')<>'1' and dw in(select yxsh from xw_fwh_yx where fwhbh=@fwhbh) and (isnull(status,'0')='0' or status='1')";
			}
			return sql;
		}

		/// <summary>
		/// 绑定小委会条件变化
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void drpxwhdm_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Repeats BindDrop's department and total steps for the new committee, then rebinds.
			// Session["page"] is kept, and an out-of-range page is handled by BindData's catch.
			drpyx.DataSource =GmisData.SqlData.ExecuteDataset (GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from py_xs where xsbh in(select yxsh from xw_fwh_yx where fwhbh=@fwhbh) ",new SqlParameter("@fwhbh",drpxwhdm.SelectedValue)).Tables[0].DefaultView;		
			drpyx.DataTextField ="xsmc";
			drpyx.DataValueField ="xsbh";
			drpyx.DataBind();	
			drpyx.Items.Insert(0,new ListItem("--请选择--",""));
			txtzrs.Text=ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),CommandType.Text,"select zrs from xk_xwh where xwhbh=@xwhbh",new SqlParameter("@xwhbh",drpxwhdm.SelectedValue)),"0").ToString();
			BindData();
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// One connection and transaction cover every row, so a save commits either all rows or
			// none.
			SqlConnection myconn = new SqlConnection(GmisData.DbConfig.GetSetting());
			myconn.Open();			
			SqlTransaction sqlTran = myconn.BeginTransaction();
			try
			{			 
				TextBox td1,td2,td3;		
				foreach (DataGridItem item in dgData.Items)
				{		
					td1=(TextBox)item.FindControl("TextBox1"); 
					td2=(TextBox)item.FindControl("TextBox2"); 
					td3=(TextBox)item.FindControl("TextBox3"); 
							
					// Rows with a blank first box are skipped, so their stored votes stay
					// unchanged.
					if (td1!=null && td1.Text.Trim()!="")
					{
						string sID = dgData.DataKeys[item.ItemIndex].ToString();
						//判断票数相加是否超过总人数
						int cnt=int.Parse(td2.Text)+int.Parse(td3.Text)+int.Parse(td1.Text);
						// The sum of the three boxes may not exceed txtzrs. For example, with 9
						// members, 5+3+2=10 stops the whole save at this row. A blank second or
						// third box makes int.Parse throw, which rolls back the save.
						if(cnt>int.Parse(txtzrs.Text))
						{
							PageCtrl.ShowMessage (this,item.Cells[1].Text+"表决票数与分委会人数不符,请确定后保存!");
							return;
						}
						// Unlike the check above, this only shows a message and moves on to the
						// next row without writing it.
						if (int.Parse(td1.Text)>int.Parse(txtzrs.Text))	
						{
							PageCtrl.ShowMessage (this,item.Cells[1].Text+"同意人数不能大于总人数");							
						}
						else
						{
							// Example: 6 of 9 gives 0.6667, which passes the threshold and sets
							// status '1'. 5 of 9 gives 0.5556, which sets status '0'.
							double iBL=double.Parse(td1.Text)/double.Parse(txtzrs.Text) ;													

							// Rows set to status '1' are the ones SummaryReportPage lists, since
							// it selects status >= 1.
							if (iBL>0.666666)
							{						
								// fwhbjty and fwhbjrs are sent as integers; the other two counts
								// are sent as the box text.
								GmisData.SqlData.ExecuteNonQuery(sqlTran,CommandType.Text,"update xk_ssdssqb_jbxx set fwhbjty=@fwhbjty,fwhbjbty=@fwhbjbty,fwhbjqq=@fwhbjqq,fwhbjrs=@fwhbjrs,status='1' where userid=@userid",
									new SqlParameter("@fwhbjty",int.Parse(td1.Text)),
									new SqlParameter("@fwhbjbty",td2.Text),
									new SqlParameter("@fwhbjqq",td3.Text),
									new SqlParameter("@fwhbjrs",int.Parse(txtzrs.Text)),
									new SqlParameter("@userid",sID));							
							}
							else
							{
								GmisData.SqlData.ExecuteNonQuery(sqlTran,CommandType.Text,"update xk_ssdssqb_jbxx set fwhbjty=@fwhbjty,fwhbjbty=@fwhbjbty,fwhbjqq=@fwhbjqq,fwhbjrs=@fwhbjrs,status='0' where userid=@userid",
									new SqlParameter("@fwhbjty",int.Parse(td1.Text)),
									new SqlParameter("@fwhbjbty",td2.Text),
									new SqlParameter("@fwhbjqq",td3.Text),
									new SqlParameter("@fwhbjrs",int.Parse(txtzrs.Text)),
									new SqlParameter("@userid",sID));
							}
						}																		
					}			
				}		
				// Reached only after every non-blank row passed the checks.
				sqlTran.Commit ();
				PageCtrl.ShowMessage (this,"保存成功!");	
			}
			catch
			{
				// Any parse or database failure undoes every row written in this save.
				sqlTran.Rollback ();
				PageCtrl.ShowMessage (this,"保存出错,请检查录入的数据!");	
				return;
			}
			finally
			{
				// Runs on every path, including the early return inside the loop.
				myconn.Close();
			}

		}





		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// The same Session key is read by SummaryReportPage, so a page index can carry over
			// between the two pages.
			Session["page"]=e.NewPageIndex;
			BindData();	

		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			//鼠标经过时行变色
			if (e.Item.ItemIndex>-1)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';"); 
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");					 
			}
		}

		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			//排序
			if (ts.IsNull(Session["ssdssqbfwhshsort"],"").ToString()==e.SortExpression)
			{
				
				// A second click on the same column sorts it descending. A third click compares
				// "col desc" with "col", finds them different, and returns to ascending.
				Session["ssdssqbfwhshsort"] = e.SortExpression +" desc";
			}
			else
			{
				Session["ssdssqbfwhshsort"] = e.SortExpression;
			}

			BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem) 
			{
				TextBox txt=(TextBox)e.Item.FindControl("TextBox1"); 
				TextBox txt1=(TextBox)e.Item.FindControl("TextBox2"); 
				TextBox txt2=(TextBox)e.Item.FindControl("TextBox3"); 
				if(txt!=null)
				{
					txt.Text =  ((DataRowView)e.Item.DataItem)["fwhbjty"].ToString();
					// Turns Enter into Tab so entry moves to the next box instead of submitting;
					// ItemNumKeyPress is a client-side script function.
					txt.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");
					txt.Attributes.Add("OnkeyPress","ItemNumKeyPress()");
				}
				if(txt1!=null)
				{
					txt1.Text =  ((DataRowView)e.Item.DataItem)["fwhbjbty"].ToString();
					txt1.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");
					txt1.Attributes.Add("OnkeyPress","ItemNumKeyPress()");
				}
				if(txt2!=null)
				{
					txt2.Text =  ((DataRowView)e.Item.DataItem)["fwhbjqq"].ToString();
					txt2.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");
					txt2.Attributes.Add("OnkeyPress","ItemNumKeyPress()");
				}
			}
			
		}		


	}
}
