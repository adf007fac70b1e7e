using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Nsoft.Common;
using LogicLayer;
using GmisData;


namespace Gmis.Publication
{
	/// <summary>
	/// Page that lists the students of one class for a course number and term, lets scores be typed
	/// into the grid, and writes them back to py_cj_jxs in a single transaction.
	/// </summary>
	public class ScoreEntryPage : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton Linkbutton2;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.WebControls.TextBox txtkcbh;
		protected System.Web.UI.WebControls.Label lblkcmc;
		protected System.Web.UI.WebControls.DropDownList drpxxxq;
		protected System.Web.UI.WebControls.DropDownList drpxwk;
		protected System.Web.UI.WebControls.TextBox txtrkjs;
		protected System.Web.UI.WebControls.DropDownList drpbj;
		protected System.Web.UI.WebControls.DropDownList drpxq;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
	

	
		/// <summary>
		/// Lists and grid are filled only on the first request; on postbacks the controls keep
		/// their view state, and the event handlers rebind whatever they change.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
			 
				BindDropYx();
				BindData();
			}

		
		}
		#region 绑定菜单
		/// <summary>
		/// The py_xs rows for drpyx depend on the session value GMIS_LoginUserYx. If it is empty,
		/// every row except xsbh '990' is loaded. If it differs from its own xwhbh, only its own
		/// row is loaded. If it equals its xwhbh, every row whose xwhbh is that value is loaded,
		/// again without '990'.
		/// </summary>
		private void BindDropYx()
		{
			//判断是否为系院
			string xwhbh=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xwhbh from py_xs where xsbh='"+SqlText(Session["GMIS_LoginUserYx"].ToString())+"'"),"").ToString();
			if(Session["GMIS_LoginUserYx"].ToString()!="")
			{
				//系只能录入本系数据
				if(Session["GMIS_LoginUserYx"].ToString()!=xwhbh)
				{
					// With no % or _ in the value, this LIKE matches the exact xsbh.
					drpyx.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs where xsbh like '"+SqlText(Session["GMIS_LoginUserYx"].ToString())+"' order by xsbh").Tables[0].DefaultView;
					
					drpyx.DataTextField="xsmc";
					drpyx.DataValueField="xsbh";
					drpyx.DataBind();
				}
				else //系办可以录入所有数据
			
				{
					drpyx.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs where xsbh in (select xsbh from py_xs where xwhbh='"+SqlText(Session["GMIS_LoginUserYx"].ToString())+"' and xsbh<>'990')").Tables[0].DefaultView;
					drpyx.DataTextField="xsmc";
					drpyx.DataValueField="xsbh";
					drpyx.DataBind();
				}
			}
			else
			{
				//系办可以录入所有数据
			
				drpyx.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs where xsbh<>'990' order by xsbh").Tables[0].DefaultView;
				
				drpyx.DataTextField="xsmc";
				drpyx.DataValueField="xsbh";
				drpyx.DataBind();
			}

			// Runs after drpyx.DataBind, because BindDropBj filters classes by
			// drpyx.SelectedValue.
			BindDropXq();
			BindDropBj();
		}
		/// <summary>
		/// Lists classes whose ssyx equals the selected drpyx value. If drpyx has no items,
		/// SelectedValue is "", and that empty string is used as the filter. The DataSet is bound
		/// directly, so its first table supplies the items.
		/// </summary>
		private void BindDropBj()
		{ 
			drpbj.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select bjbh,bjmc from jxs_bjxx where ssyx='"+SqlText(drpyx.SelectedValue)+"' order by bjmc");
			drpbj.DataTextField="bjmc";
			drpbj.DataValueField="bjbh";
			drpbj.DataBind();
		}
		private void BindDropXq()
		{ 
		       
			// Sorted by termcode descending, so the highest termcode becomes the default
			// selection.
			drpxq.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select termcode,termname from py_tabterm order by termcode desc ").Tables[0].DefaultView;
			drpxq.DataTextField="termname";
			drpxq.DataValueField="termcode";
			drpxq.DataBind();
		}


		#endregion


	
		#region BindData()数据绑定
		/// <summary>
		/// Runs BuildSQL, shows the row count, binds the grid at the page index stored in Session
		/// "page", then colours the scores of the rows on that page.
		/// </summary>
		private void BindData()
		{ 
			
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0].DefaultView;
			//获取总记录数
			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"人)";
            
			// A missing session value falls back to page 0.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["page"],"0").ToString());			
			dgData.PageSize=int.Parse(sPageSize);
			dgData.DataSource=dv;
			// An out-of-range page index makes DataBind throw, and the retry uses the last page.
			// Example: 25 rows at page size 10 give 3 pages, so a stored index of 5 is retried as
			// index 2.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
			// A score strictly between 0 and 60 turns red, and anything else turns white. Example:
			// 59.5 is red, 60 is white. A score of "0" also shows 旷考 in red in cell 4.
			for(int i=0;i<dgData.Items.Count;i++)
			{
				TextBox txtcj=(TextBox)dgData.Items[i].FindControl("txtCJ");
				if(txtcj!=null&&txtcj.Text!="")
				{
					if(decimal.Parse(txtcj.Text)<60 && decimal.Parse(txtcj.Text)>0)
						txtcj.BackColor=Color.Red;
					else
						txtcj.BackColor=Color.White;

					//判断是否有学生为旷考， 旷考用红色表示
					if(txtcj.Text=="0"||txtcj.Text=="")
					{
						dgData.Items[i].Cells[4].ForeColor=Color.Red;
						dgData.Items[i].Cells[4].Text="旷考";
					}
				}
			}

			
		}
		
		#endregion
		#region 绑定SQL
		/// <summary>
		/// Calling this also saves the current selection cookie, so every grid bind rewrites the
		/// cookie. The *= operator is the legacy outer-join form that keeps rows from xj_jxsjbxx.
		/// </summary>
		public string BuildSQL()
		{
			SaveSelCookie();
			string strSql="select a.xh,a.xm,xsmc=(select xsmc from py_xs where xsbh=a.yxsh),";
			strSql=strSql+"zymc=(select zymc from jxs_zyxx where zydm=a.zydm),";
			strSql=strSql+"b.cj,cjsx=(select cjsx from dm_cjsx where cjsxm=b.kslx)";
			strSql=strSql+" from xj_jxsjbxx a,py_cj_jxs b ";
			strSql=strSql+" where a.xh*=b.xh";

			strSql=strSql+" and a.bjbh='"+SqlText(drpbj.SelectedValue)+"'";
			strSql=strSql+" and kcbh='"+SqlText(txtkcbh.Text)+ "'";
			// When no term is selected, the term filter is left out.
			if(drpxq.SelectedValue!="")
				strSql=strSql+" and b.termcode='"+SqlText(this.drpxq.SelectedValue)+"'";
			
			strSql=strSql+" order by a.xh";
			return strSql;
		}

		#endregion
		
		
		#region 定义dgData事件
		/// <summary>
		/// InitializeComponent runs before base.OnInit so that every handler, Page_Load included,
		/// is attached before the Load event fires.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.Linkbutton2.Click+= new System.EventHandler(this.Linkbutton2_Click);

			this.cmdQuery.ServerClick+=new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
											
			this.Load += new System.EventHandler(this.Page_Load);

		}
		

		
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colouring.
			if (e.Item.ItemIndex>=0)
			{
				//增加鼠标经过时row变色
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}
		#endregion	
		
		#region 查询
		/// <summary>
		/// The course number must be non-empty and exist in py_kc. Only then is its kcmc shown and
		/// the grid rebound.
		/// </summary>
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//报错课程编号是哪个科

			if(txtkcbh.Text.Trim()=="")
				PageCtrl.ShowMessage(this,"课程编号不可为空");
			else
				if(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"SELECT COUNT(kcbh) from py_kc where kcbh='"+SqlText(txtkcbh.Text)+"'").ToString()=="0" )
					PageCtrl.ShowMessage(this,"没有该课程，请确定后输入");
				else
				{
					lblkcmc.Text=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select kcmc from py_kc where kcbh='"+SqlText(txtkcbh.Text)+"'"),"").ToString();
					BindData();
				}
		}
		#endregion		
		
		#region 保存
		private void Linkbutton2_Click(object sender, System.EventArgs e)
		{
			///判断课程编号不可为空
			if(txtkcbh.Text.Trim()=="")
				PageCtrl.ShowMessage(this,"课程编号不可为空");
			else
				if(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"SELECT COUNT(kcbh) from py_kc where kcbh='"+SqlText(txtkcbh.Text)+"'").ToString()=="0" )
					PageCtrl.ShowMessage(this,"没有该课程，请确定后输入");
				else
                 {
					// Save path: validate the course, run CheckCj, then replace the stored scores
					// inside one transaction.
					int count=0;
					string kslx="";
   				    // CheckCj also turns blank scores into "0", so every score parsed below is
   				    // numeric and between 0 and 100.
   				    if(!CheckCj())
						return;
				    SqlConnection conn=new SqlConnection(DbConfig.GetSetting());
					conn.Open();
					SqlTransaction myTrans=conn.BeginTransaction();
					try
					{
						// Existing rows for this class, course and term are deleted first, so
						// saving again replaces rather than duplicates them. Because the delete is
						// in the same transaction, a failed insert restores the deleted rows.
						SqlData.ExecuteNonQuery(myTrans,CommandType.Text,"delete py_cj_jxs where bjid='"+SqlText(drpbj.SelectedValue)+"' and kcbh='"+SqlText(txtkcbh.Text.Trim())+"' and termcode='"+SqlText(drpxq.SelectedValue)+"'");
					
						
						// dgData.Items holds only the rows of the current page, so one save writes
						// only that page.
						for(;count<dgData.Items.Count;count++)
						{
							TextBox txtcj=(TextBox)dgData.Items[count].FindControl("txtCJ");
							// Example: "0" or "0.0" gives kslx "2", and 75 gives "1".
							kslx=decimal.Parse(txtcj.Text)==0?"2":"1";		//如果旷考标记补考，不是0表示正常为1
							string strkcxf;
							// This credit lookup passes the connection string rather than myTrans,
							// so it runs outside the transaction. Example: 60 receives kcxf, while
							// 59.9 receives "0".
							if(decimal.Parse(txtcj.Text)>=60)  //只有成绩大于60 才有学分 并且只有一门课
								strkcxf=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"SELECT kcxf FROM py_kc where kcbh='"+SqlText(txtkcbh.Text.Trim())+"'"),"0").ToString();
							else
								strkcxf="0";
							string sSql=" insert into "; 
							sSql=sSql+" py_cj_jxs(xh,termcode,xxxq,kcbh,bjid,cj,kcxf,cjsx,kslx,xklx,xwbj,xwk,bz) "; 
							sSql=sSql+" values ";
							// The student number is taken from the text of cell 2 of the grid row.
							sSql=sSql+" ('"+SqlText(dgData.Items[count].Cells[2].Text) +"',"; 
							sSql=sSql+"'"+SqlText(drpxq.SelectedValue)+"',";
							sSql=sSql+"'"+SqlText(drpxxxq.SelectedValue)+"',"; 
							sSql=sSql+"'"+SqlText(txtkcbh.Text)+"',";
							sSql=sSql+"'"+SqlText(drpbj.SelectedValue)+"',"; 
							// The score is inserted unquoted as a number, which relies on the
							// checks in CheckCj.
							sSql=sSql+txtcj.Text+","; 
							// The constants fill cjsx '0', then xklx '1' and xwbj '1'. The last
							// two values are drpxwk for xwk and txtrkjs for bz.
							sSql=sSql+strkcxf+",'0','"; 
							sSql=sSql+kslx+"','1','1','"; 
							sSql=sSql+SqlText(drpxwk.SelectedValue)+"','"+SqlText(txtrkjs.Text.Trim())+"'";
							sSql=sSql+")";
							SqlData.ExecuteNonQuery(myTrans,CommandType.Text,sSql);
						}
						myTrans.Commit();
						PageCtrl.ShowMessage(this,"保存成功");
					}
					catch(Exception err)
					{
						// Any exception rolls back both the delete and the inserts. The grid is
						// rebound afterwards whether the save succeeded or failed.
						myTrans.Rollback();
						PageCtrl.ShowMessage(this,"保存出错!错误信息:"+err.Message);	
					}
					finally
					{
						conn.Close();
					}
					BindData();
			 }

				
		}
		/// <summary>
		/// Returns true for any text decimal.Parse accepts, not only whole numbers. Example: "85.5"
		/// gives true and "abc" gives false. Null makes Parse throw, which is caught and gives
		/// false.
		/// </summary>
		public bool CtypeInt(string s)
		{
			decimal a=0;
			try
			{
				a=decimal.Parse(s);
				return true;
			}
			catch
			{
				return false;

			}

		}
		#endregion

		#region 表格添加change事件，实时聚焦到成绩单体并标示不及格成绩
		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			TextBox mytextbox=(TextBox)e.Item.FindControl("txtcj");
			if(mytextbox!=null)
			{
				// Rewrites key code 13 (Enter) to 9 (Tab), so Enter moves on to the next field.
				mytextbox.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");

				// Blank or non-numeric text throws in Parse, and the empty catch leaves that row
				// uncoloured.
				try
				{
					if(decimal.Parse(mytextbox.Text)<60&&decimal.Parse(mytextbox.Text)!=0)
						mytextbox.BackColor=Color.Red;
					// When cell 6 holds "3", the text of cell 4 is drawn in red.
					if(e.Item.Cells[6].Text=="3")
					{
                         e.Item.Cells[4].ForeColor=Color.Red;
					}
				}
				catch
				{
			    }
			}
		}
		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
			CheckCj();
		}
		/// <summary>
		/// Returns false on an empty grid, so a save does nothing and shows no message. A blank
		/// score becomes "0" and counts as 旷考. Valid scores run from 0 to 100 inclusive. The first
		/// invalid score is marked YellowGreen and stops the check. Example: "101", "-1" and "x"
		/// all fail.
		/// </summary>
		private bool CheckCj()
		{
			if(dgData.Items.Count<=0)
				return false;
			for(int i=0;i<dgData.Items.Count;i++)
			{
				TextBox txtcj=(TextBox)dgData.Items[i].FindControl("txtCJ");
				
				txtcj.Text=(txtcj.Text=="")?"0":txtcj.Text;
				TextBox mytextbox=(TextBox)dgData.Items[i].FindControl("txtCJ");
				
				if(!CtypeInt(mytextbox.Text) || decimal.Parse(mytextbox.Text)<0 ||decimal.Parse(mytextbox.Text)>100 )
				{
					mytextbox.BackColor=Color.YellowGreen;
					PageCtrl.ShowMessage(this,"考核成绩出现非法数据(绿色标记部分)，请修正!");
					return false;
					
				}

				if(decimal.Parse(mytextbox.Text)<60 &&decimal.Parse(mytextbox.Text)>0)
					mytextbox.BackColor=Color.Red;
				else
					mytextbox.BackColor=Color.White;
				//判断是否有学生为旷考， 旷考用红色表示
				if(mytextbox.Text=="0"||mytextbox.Text=="")
				{
					dgData.Items[i].Cells[4].ForeColor=Color.Red;
					dgData.Items[i].Cells[4].Text="旷考";
				}


			}
			return true;
		}
		/// <summary>
		/// The class list depends on the selected drpyx value, so it is rebuilt whenever that
		/// selection changes.
		/// </summary>
		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindDropBj();
		}
		private void drpkc_SelectedIndexChanged(object sender, System.EventArgs e)
		{
                BindDropBj();
				BindData();
		}
		#endregion
		/// <summary>
		/// The cookie jxs_cjlr_kc holds the subkeys yx, kc and bj. It has no Expires set, so it
		/// lasts for the browser session.
		/// </summary>
		private void SaveSelCookie()
		{
            HttpCookie mycookie=new HttpCookie("jxs_cjlr_kc");
			mycookie.Values.Add("yx",drpyx.SelectedValue);
			mycookie.Values.Add("kc",txtkcbh.Text.Trim());
			mycookie.Values.Add("bj",drpbj.SelectedValue);
			Response.AppendCookie(mycookie);
		}
		/// <summary>
		/// Doubles each single quote and returns "" for null. Example: a'b becomes a''b.
		/// </summary>
		private static string SqlText(string value)
		{
			return value==null ? "" : value.Replace("'","''");
		}
		



}
}
